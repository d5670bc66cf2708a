using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvneZo.Models;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// Retention taxes list (only the active ones when ShowActive is set); saves the edited tax. Gated by the VAT list permission, as in the tables page.
    /// </summary>
    public sealed class RetentionTaxesPageViewModel : MasterDataPageViewModel<RetentionTax>
    {
        public RetentionTaxesPageViewModel() : base(AppModule.ListVats)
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

        protected override Task SaveRecordAsync(RetentionTax record)
        {
            return Task.Run(() => DatabaseRepository.UpdateRetentionTax(record));
        }

        private IEnumerable<RetentionTax> Load() => DatabaseRepository.RetentionTaxGetList(ShowActive);
    }
}
