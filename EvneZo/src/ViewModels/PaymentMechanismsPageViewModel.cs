/*
 * Counts and pages payment mechanisms by loading the whole unfiltered list from the repository
 * each time, since Search is not passed. The base SetPage cuts the current page from that list.
 * Saving wraps the edited record in a one-element array for the repository's update.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvneZo.Models;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// Payment mechanisms list; the repository returns them whole, and saving writes the active flag.
    /// </summary>
    public sealed class PaymentMechanismsPageViewModel : MasterDataPageViewModel<PaymentMechanism>
    {
        public PaymentMechanismsPageViewModel() : base(AppModule.ListPaymentMechanisms)
        {
        }

        public override Task<int> GetRecordsCountAsync()
        {
            // Loads the whole list just to count it; GetRecordsPageAsync loads it again through
            // SetPage.
            return Task.Run(() => Load().Count());
        }

        public override async Task GetRecordsPageAsync()
        {
            SetPage(await Task.Run(Load));
            await base.GetRecordsPageAsync();
        }

        protected override Task SaveRecordAsync(PaymentMechanism record)
        {
            return Task.Run(() => DatabaseRepository.PaymentMechanismsUpdate(new[] { record }));
        }

        private IEnumerable<PaymentMechanism> Load() => DatabaseRepository.PaymentMechanismsGet();
    }
}
