using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using EvneZo.Models;
using EvneZo.Resources.Strings;

namespace EvneZo.ViewModels
{
    /// <summary>
    /// Billing series list: pages the series matching the search and saves the edited one. A new
    /// series (no AT validation code yet) is first registered at the AT when the fiscal settings
    /// communicate series; the code it returns is stored and goes into its documents' ATCUD.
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

        protected override async Task SaveRecordAsync(BillingNumber record)
        {
            FiscalComunication fiscal = await DatabaseRepository.GetFiscalComunicationAsync();
            if (string.IsNullOrWhiteSpace(record.ATCode) && fiscal != null && fiscal.ComunicateBillingNumbers)
            {
                string billingNumberClass = DatabaseRepository.GetBillingDocumentTypes().First(t => t.Id == record.DocumentTypeId).Class;
                string initialNumber = DatabaseRepository.GetNextDocumentNumber(record.Id).ToString(CultureInfo.InvariantCulture);
                var result = await FiscalComunicationService.RegisterBillingNumberAsync(record, billingNumberClass, initialNumber, fiscal, CacheService.LogATWebservice);
                record.ATCode = result.infoSerie?.codValidacaoSerie;
                if (string.IsNullOrWhiteSpace(record.ATCode))
                    MainWindow.ShowMessageBox(AppResources.Error, result.infoResultOper?.msgResultOper);
            }
            await Task.Run(() => DatabaseRepository.UpdateBillingNumber(record));
        }
    }
}
