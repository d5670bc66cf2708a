using System.Threading.Tasks;
using EvneZo.Models;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// Billing series list: pages the series matching the search and saves the edited one.
    /// </summary>
    public sealed class BillingNumbersPageViewModel : MasterDataPageViewModel<BillingNumber>
    {
        public BillingNumbersPageViewModel() : base(AppModule.ListBillingNumbers)
        {
        }

        public override Task<int> GetRecordsCountAsync()
        {
            return DatabaseRepository.GetBillingNumbersCountAsync(Search);
        }

        public override async Task GetRecordsPageAsync()
        {
            Records = await DatabaseRepository.GetBillingNumbersRangeAsync(Skip, Take, Search);
            await base.GetRecordsPageAsync();
        }

        protected override Task SaveRecordAsync(BillingNumber record)
        {
            return Task.Run(() => DatabaseRepository.UpdateBillingNumber(record));
        }
    }
}
