/*
 * Lists e-tax-free records a page at a time and acts on the selected record: it can print it, send
 * it to the fiscal web service, save it as an XML file, or cancel it. GetRecordsCountAsync and
 * GetRecordsPageAsync supply the records, and InitAsync starts the base class's pager that calls
 * them. Sending and XML export first run Validate on the record. Sending and cancelling also need
 * fiscal communication settings that pass ValidateFiscalComunication. Before a send, print or
 * export, the record's lines are loaded if still null, and the billing document is fetched by
 * header id and device id.
 */
using CommunityToolkit.Mvvm.Input;
using EvneZo.Icons;
using EvneZo.Models;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;
using System;
using System.Threading.Tasks;

namespace EvneZo.ViewDialogModels
{
    /// <summary>
    /// SelectedRecord, Records, IsLoading, Take, Skip and NumberOfRecords come from
    /// DialogViewModelPaggedBase; this class only fills Records and acts on SelectedRecord.
    /// </summary>
    public sealed class DialogETaxFreeResumeViewModel : DialogViewModelPaggedBase<ETaxFree>
    {
        private string message;

        public DialogETaxFreeResumeViewModel()
        {
            // PrintCommand and PrintRollCommand both print on roll paper; only PrintA5Command
            // chooses A5.
            PrintCommand = new AsyncRelayCommand(OnPrint);
            PrintA5Command = new AsyncRelayCommand(OnPrintA5);
            PrintRollCommand = new AsyncRelayCommand(OnPrintRoll);
            WebServiceCommand = new AsyncRelayCommand(OnWebService);
            FileXmlCommand = new AsyncRelayCommand(OnFileXmlCommand);
            CancelCommand = new AsyncRelayCommand(OnCancel);
        }

        /// <summary>
        /// Must be awaited after construction before the list holds data; the pager setup takes its
        /// count from GetRecordsCountAsync.
        /// </summary>
        public async Task InitAsync()
        {
            await InitPaggerAsync();
        }

        /// <summary>
        /// Shown to the user; set by Validate and Print on failure and by the XML export with the
        /// service's result text.
        /// </summary>
        public string Message
        {
            get => message;
            set => SetProperty(ref message, value);
        }

        public AsyncRelayCommand PrintA5Command { get; private set; }
        private async Task OnPrintA5()
        {
            await Print(ReportPaperSizes.A5);
        }

        public AsyncRelayCommand PrintRollCommand { get; private set; }
        private async Task OnPrintRoll()
        {
            await Print(ReportPaperSizes.Roll);
        }

        public AsyncRelayCommand PrintCommand { get; private set; }
        private async Task OnPrint()
        {
            await Print(ReportPaperSizes.Roll);
        }

        public AsyncRelayCommand WebServiceCommand { get; private set; }
        /// <summary>
        /// Nothing is read from the database until the record passes Validate and the settings pass
        /// their check, and IsLoading is set only after both pass.
        /// </summary>
        private async Task OnWebService()
        {
            if (!Validate())
            {
                return;
            }

            var fiscalComunication = await DatabaseRepository.GetFiscalComunicationAsync();
            if (!ValidateFiscalComunication(fiscalComunication))
            {
                return;
            }

            IsLoading = true;
            var org = DatabaseRepository.GetCurrentOrganization();
            var document = await DatabaseRepository.GetBillingDocumentAsync(
                SelectedRecord.DocumentHeaderId,
                SelectedRecord.DocumentHeaderDeviceId);

            // The send service reads the record's lines, so they are fetched when still null; an
            // already loaded list, even an empty one, is kept.
            if (SelectedRecord.Lines == null)
            {
                SelectedRecord.Lines = await DatabaseRepository.GetETaxFreeLinesAsync(
                    SelectedRecord.DocumentHeaderId,
                    SelectedRecord.DocumentHeaderDeviceId);
            }

            // The record returned by the service replaces the document's e-tax-free data and is
            // stored, so the stored row reflects the service's answer.
            document.ETaxFree = await FiscalComunicationService.SendETaxFreeAsync(
                fiscalComunication,
                SelectedRecord,
                document,
                org,
                CacheService.LogATWebservice);

            await DatabaseRepository.UpdateETaxFreeAsync(document.ETaxFree);

            // Printing happens only when the returned record has a QR code; the paper size comes
            // from the billing number and falls back to Roll when that is null.
            if (!string.IsNullOrWhiteSpace(document.ETaxFree.QrCode))
            {
                PrintingService.PrintETaxFree(document, org, document.BillingNumber.PaperSize.GetValueOrDefault(ReportPaperSizes.Roll));
            }

            IsLoading = false;
            // The dialog closes after the send whether or not a QR code came back.
            MainWindow.CloseDialog();
        }

        public AsyncRelayCommand FileXmlCommand { get; private set; }
        /// <summary>
        /// Unlike sending, export needs no fiscal communication settings; it only needs a selected
        /// record that passes Validate.
        /// </summary>
        private async Task OnFileXmlCommand()
        {
            if (SelectedRecord == null)
            {
                return;
            }

            if (!Validate())
            {
                return;
            }

            if (SelectedRecord.Lines == null)
            {
                SelectedRecord.Lines = await DatabaseRepository.GetETaxFreeLinesAsync(
                    SelectedRecord.DocumentHeaderId,
                    SelectedRecord.DocumentHeaderDeviceId);
            }

            var org = DatabaseRepository.GetCurrentOrganization();
            var document = await DatabaseRepository.GetBillingDocumentAsync(
                SelectedRecord.DocumentHeaderId,
                SelectedRecord.DocumentHeaderDeviceId);

            // The file goes to the user's Desktop, named from the document type and number; for
            // example TypeId FR and Number 12 give FR_12_eTaxFree.xml, and a later export of the
            // same document reuses the name.
            var filename = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), $"{document.TypeId}_{document.Number}_eTaxFree.xml");
            Message = await FiscalComunicationService.SaveETaxFreeXml(
                SelectedRecord, 
                document, 
                org, 
                filename);

            // The folder opens only when the file exists afterwards, so a failed save leaves just
            // the returned Message.
            if (System.IO.File.Exists(filename))
            {
                FileService.OpenFileInFolder(filename);
            }
        }

        public AsyncRelayCommand CancelCommand { get; private set; }
        /// <summary>
        /// No Validate call here: cancelling needs only a selected record, the fiscal
        /// settings and the selected record's TaxFreeCommCode.
        /// </summary>
        private async Task OnCancel()
        {
            if (SelectedRecord == null)
            {
                return;
            }

            var fiscalComunication = await DatabaseRepository.GetFiscalComunicationAsync();
            if (!ValidateFiscalComunication(fiscalComunication))
            {
                return;
            }

            // The cancel request takes the organization's tax ID and the record's TaxFreeCommCode
            // alongside the record itself.
            IsLoading = true;
            var org = DatabaseRepository.GetCurrentOrganization();
            var cancelRequestReult = await FiscalComunicationService.CancelETaxFreeAsync(
                fiscalComunication,
                org.TaxID,
                SelectedRecord.TaxFreeCommCode,
                SelectedRecord,
                CacheService.LogATWebservice
                );

            // The service's result is stored, and the current page is then reloaded so the list
            // shows the updated state.
            await DatabaseRepository.UpdateETaxFreeAsync(cancelRequestReult);
            await GetRecordsPageAsync();
            IsLoading = false;
        }

        public override async Task<int> GetRecordsCountAsync()
        {
            // The count is returned: InitPaggerAsync sets NumberOfRecords from it.
            NumberOfRecords = await DatabaseRepository.GetETaxFreeCountAsync();
            return NumberOfRecords;
        }

        public override async Task GetRecordsPageAsync()
        {
            // Take and Skip from the pager select the current page; Records is set before the base
            // method runs.
            Records = await DatabaseRepository.GetETaxFreeRangeAsync(Take, Skip);
            await base.GetRecordsPageAsync();
        }

        /// <summary>
        /// Two rule sets: a record with a PreviousRegistryCode needs only card number and card
        /// type, while any other record needs every traveler field. The first failing check sets
        /// Message and returns false; a null selection fails without a message.
        /// </summary>
        private bool Validate()
        {
            if (SelectedRecord == null)
            {
                return false;
            }

            if (!string.IsNullOrWhiteSpace(SelectedRecord.PreviousRegistryCode))
            {
                if (string.IsNullOrWhiteSpace(SelectedRecord.TravelerCardNumber))
                {
                    Message = AppResources.CardNumberNotDefined;
                    return false;
                }

                if (string.IsNullOrWhiteSpace(SelectedRecord.TravelerCardType))
                {
                    Message = AppResources.CardTypeNotDefined;
                    return false;
                }
            }
            else
            {
                if (string.IsNullOrWhiteSpace(SelectedRecord.TravelerName))
                {
                    Message = AppResources.NameNotDefined;
                    return false;
                }

                if (string.IsNullOrWhiteSpace(SelectedRecord.TravelerCardNumber))
                {
                    Message = AppResources.CardNumberNotDefined;
                    return false;
                }

                if (string.IsNullOrWhiteSpace(SelectedRecord.TravelerCardType))
                {
                    Message = AppResources.CardTypeNotDefined;
                    return false;
                }

                if (string.IsNullOrWhiteSpace(SelectedRecord.TravelerCardCountry))
                {
                    Message = AppResources.CardCountryNotDefined;
                    return false;
                }

                if (string.IsNullOrWhiteSpace(SelectedRecord.TravelerResidenceCountry))
                {
                    Message = AppResources.ResidenceCountryNotDefined;
                    return false;
                }

                // An empty tax ID is allowed; a tax ID that is present must pass
                // ValidateTaxRegistrationNumber with 175.
                if (!string.IsNullOrWhiteSpace(SelectedRecord.TravelerTaxID) && 
                    !DatabaseRepository.ValidateTaxRegistrationNumber(SelectedRecord.TravelerTaxID, 175))
                {
                    Message = AppResources.TravelerTaxIDNotValid;
                    return false;
                }

                // The default DateTime value (MinValue) counts as unset and is rejected, as is any
                // future date; a date earlier today passes.
                if (SelectedRecord.TravelerBirthdate == DateTime.MinValue || SelectedRecord.TravelerBirthdate > DateTime.Now)
                {
                    Message = AppResources.BirthdateNotValid;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Settings are rejected when missing, when e-tax-free communication is switched off, or
        /// when the user id or password is blank; each case shows the same information box.
        /// </summary>
        private bool ValidateFiscalComunication(FiscalComunication fiscalComunication)
        {
            if (fiscalComunication == null)
            {
                MainWindow.ShowMessageBox(AppResources.Info, AppResources.FiscalComunicationNotDefined, true, 20, PackIconMaterialKind.InformationOutline, AlertType.Info);
                return false;
            }

            if (!fiscalComunication.ComunicateETaxFreeDocuments || string.IsNullOrWhiteSpace(fiscalComunication.UserID) || string.IsNullOrWhiteSpace(fiscalComunication.UserPass))
            {
                MainWindow.ShowMessageBox(AppResources.Info, AppResources.FiscalComunicationNotDefined, true, 20, PackIconMaterialKind.InformationOutline, AlertType.Info);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Printing needs a QR code on the selected record; without one only Message is set and
        /// nothing is fetched.
        /// </summary>
        private async Task Print(ReportPaperSizes report)
        {
            if (SelectedRecord == null)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(SelectedRecord.QrCode))
            {
                Message = AppResources.ETaxFreeNoQrCode;
                return;
            }

            var document = await DatabaseRepository.GetBillingDocumentAsync(SelectedRecord.DocumentHeaderId, SelectedRecord.DocumentHeaderDeviceId);

            if (SelectedRecord.Lines == null)
            {
                SelectedRecord.Lines = await DatabaseRepository.GetETaxFreeLinesAsync(SelectedRecord.DocumentHeaderId, SelectedRecord.DocumentHeaderDeviceId);
            }

            var org = DatabaseRepository.GetCurrentOrganization();
            // The selected record, with its lines loaded, is attached to the fetched document, so
            // the printout uses the list's record.
            document.ETaxFree = SelectedRecord;
            PrintingService.PrintETaxFree(document, org, report);
        }

    }
}
