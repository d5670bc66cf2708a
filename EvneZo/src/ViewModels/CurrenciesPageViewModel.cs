using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvneZo.Models;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// Currencies list, filtered by the search (only the active ones when ShowActive is set); saves the edited currency.
    /// </summary>
    public sealed class CurrenciesPageViewModel : MasterDataPageViewModel<Currency>
    {
        public CurrenciesPageViewModel() : base(AppModule.Admin)
        {
        }

        public override Task<int> GetRecordsCountAsync()
        {
            return Task.Run(() => Load().Count());
        }

        public override async Task GetRecordsPageAsync()
        {
            SetPage(await Task.Run(Load));
            await base.GetRecordsPageAsync();
        }

        protected override Task SaveRecordAsync(Currency record)
        {
            return Task.Run(() => DatabaseRepository.UpdateCurrency(record));
        }

        private IEnumerable<Currency> Load() => DatabaseRepository.GetCurrencies(Search, ShowActive);
    }
}
