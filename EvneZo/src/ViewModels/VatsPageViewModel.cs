/*
 * Loads all VAT rates on a thread-pool thread, both for the count and for the page. Saving goes
 * through the VAT history update off the UI thread.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvneZo.Models;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// VAT rates list; saving writes the active flag of the edited rate.
    /// </summary>
    public sealed class VatsPageViewModel : MasterDataPageViewModel<Vat>
    {
        public VatsPageViewModel() : base(AppModule.ListVats)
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

        protected override Task SaveRecordAsync(Vat record)
        {
            // The single edited rate is wrapped in a one-element array because UpdateVatHistory
            // takes a collection.
            return Task.Run(() => DatabaseRepository.UpdateVatHistory(new[] { record }));
        }

        private IEnumerable<Vat> Load() => DatabaseRepository.GetVatsAll();
    }
}
