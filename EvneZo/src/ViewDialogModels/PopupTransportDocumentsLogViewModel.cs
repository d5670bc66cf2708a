/*
 * Backs a dialog that lists transport-document communication logs and lets the user act on the
 * selected entry. From that entry the user can export a transport SAF-T file, set a document
 * number by hand, or send the document to the tax service directly or through ApiService. The
 * dialog can also run a test submission with sample data and import a processing-result XML.
 * InitAsync must run first, because it stores the license and the source document that every
 * command and the log reload read. Only the MicroAnual and InitialAnual license types may act, and
 * after each action GetLogs rebuilds the Logs collection without being awaited.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using EvneZo.AT.Client.TransportWS;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Models.Saft;
using EvneZo.Models.SaftV4;
using EvneZo.Models.WebServiceAT;
using TransportDocument = EvneZo.Models.WebServiceAT.TransportDocument;
using EvneZo.MVVM;
using EvneZo.Resources.Strings;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace EvneZo.ViewDialogModels
{
    public sealed partial class PopupTransportDocumentsLogViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// Source document whose own log GetLogs lists first; it stays null when InitAsync rejects
        /// the license, and then no logs are loaded at all.
        /// </summary>
        private DocumentHeader document;
        [ObservableProperty]
        private ObservableCollection<DocumentApiCode> logs;
        /// <summary>
        /// Changing the selection re-evaluates CanExecute of the three commands below, each of
        /// which needs a selected log.
        /// </summary>
        [ObservableProperty]
        [NotifyCanExecuteChangedFor(nameof(SendDocumentCommand))]
        [NotifyCanExecuteChangedFor(nameof(SetNumberCommand))]
        [NotifyCanExecuteChangedFor(nameof(SAFTTransportCommand))]
        private DocumentApiCode selectedLog;
        /// <summary>
        /// Bound status text; the send and test commands clear it at their start and set a failure
        /// text when their call throws.
        /// </summary>
        [ObservableProperty]
        private string message;
        /// <summary>
        /// Assigned only in InitAsync; every command reads LicenseType from it, so commands depend
        /// on InitAsync having run.
        /// </summary>
        private License license;

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="document"></param>
        public async Task InitAsync(DocumentHeader document)
        {
            license = DatabaseRepository.LicenseGetAsync();
            switch (license.LicenseType)
            {
                case LicenseType.MicroAnual:
                case LicenseType.InitialAnual:
                    // Stored before GetLogs so the reload can place this document's log at the top
                    // of the list.
                    this.document = document;
                    await GetLogs().DiscardContext();
                    return;
                default:
                    // Other license types leave Logs unset and only report the refusal through the
                    // bound message text.
                    Message = AppResources.LicenseNoPermission;
                    break;
            }
        }

        /// <summary>
        /// Builds a transport SAF-T file for the selected log's document by loading its header, its
        /// lines with products, its customer or supplier and its transport records, then writing
        /// the file into a folder the user picks.
        /// </summary>
        [RelayCommand(CanExecute = nameof(CanSAFTTransport))]
        private async Task OnSAFTTransport()
        {
            switch (license.LicenseType)
            {
                case LicenseType.MicroAnual:
                case LicenseType.InitialAnual:
                    DocumentHeader documentToComunicate = await DatabaseRepository.GetBillingDocumentAsync(SelectedLog.Id, SelectedLog.DeviceId).CaptureContext();
                    documentToComunicate.DocumentLines = await DatabaseRepository.GetBillingDocumentLinesAndProductsAsync(SelectedLog.Id, SelectedLog.DeviceId).CaptureContext();
                    if (documentToComunicate.CustomerId.HasValue)
                    {
                        // The device id is assumed to be set whenever the customer id is; the
                        // null-forgiving operator only silences the compiler warning and adds no
                        // runtime check.
                        documentToComunicate.Customer = DatabaseRepository.GetCustomerById(documentToComunicate.CustomerId.Value, documentToComunicate.CustomerDeviceId!.Value);
                    }

                    if (documentToComunicate.SupplierId.HasValue)
                    {
                        documentToComunicate.Supplier = DatabaseRepository.GetSupplier(documentToComunicate.SupplierId.Value, documentToComunicate.SupplierDeviceId!.Value);
                    }

                    documentToComunicate.Transport = await DatabaseRepository.GetBillingTransportAsync(SelectedLog.Id, SelectedLog.DeviceId).CaptureContext();
                    TransportDocument transport = await DatabaseRepository.GetTransportDocumentAsync(SelectedLog.Id, SelectedLog.DeviceId).CaptureContext();
                    string selectedFolder = FileService.ChooseFolder(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
                    // Start and end dates are both the log's document date, so the file covers
                    // that single day.
                    SaftPtFileV1_04_01 saftFile = new(SelectedLog.DocumentDate, SelectedLog.DocumentDate, null, null, SaftRepository, LoggerService, MainNotificationService, HashService);
                    string result = await saftFile.GenerateTransportSaftPtFile(true, null, selectedFolder, documentToComunicate, transport).CaptureContext();
                    // Success is judged by whether a file exists at the generator's FileName;
                    // otherwise the text returned by GenerateTransportSaftPtFile is shown to the
                    // user.
                    if (File.Exists(saftFile.FileName)) // does file exist
                    {
                        // Open file
                        FileService.OpenFileInFolder(saftFile.FileName);
                        // Open url
                        Process.Start(new ProcessStartInfo("https://faturas.portaldasfinancas.gov.pt/") { UseShellExecute = true });
                    }
                    else
                    {
                        MainWindow.ShowMessageBox(AppResources.Info, result);
                    }

                    return;
                default:
                    MainWindow.ShowMessageBox(AppResources.Info, AppResources.LicenseNoPermission);
                    break;
            }
        }

        private bool CanSAFTTransport()
        {
            // Shared rule for the SAF-T export: the command is enabled as soon as any log is
            // selected.
            return SelectedLog != null;
        }

        [RelayCommand(CanExecute = nameof(CanSetNumber))]
        private void OnSetNumber()
        {
            // Starts true so a document without a code goes straight to the number prompt without
            // a confirmation.
            bool save = true;
            switch (license.LicenseType)
            {
                case LicenseType.MicroAnual:
                case LicenseType.InitialAnual:
                    // Not changable if document has a code
                    if (!string.IsNullOrWhiteSpace(SelectedLog.DocumentCode))
                    {
                        // Comparing with true means only an explicit yes continues; a no or any
                        // other result cancels the change.
                        save = MainWindow.ShowMessageBox(AppResources.Code, AppResources.DocumentContainsCodeChangeQuestion, true) == true;
                    }

                    // Save
                    if (save)
                    {
                        string number = MainWindow.ShowMessageInput(AppResources.DocNumber, AppResources.DocNumber);
                        // Blank or cancelled input saves nothing and also skips the list reload.
                        if (!string.IsNullOrWhiteSpace(number))
                        {
                            // The code is saved, and the reload does not wait for it.
                            DatabaseRepository.UpdateTransportFile(number, SelectedLog.Id, SelectedLog.DeviceId);
                            GetLogs().SafeFireAndForget();
                        }
                    }

                    break;
                default:
                    MainWindow.ShowMessageBox(AppResources.Info, AppResources.LicenseNoPermission);
                    break;
            }
        }

        private bool CanSetNumber()
        {
            return SelectedLog != null;
        }

        [RelayCommand(CanExecute = nameof(CanSendDocument))]
        private async Task OnSendDocument()
        {
            // Determine what license
            switch (license.LicenseType)
            {
                case LicenseType.MicroAnual:
                case LicenseType.InitialAnual:
                    // Cleared first so a failure text from an earlier attempt does not linger
                    // after a new one.
                    Message = string.Empty;
                    // Not changable if document has a code
                    if (!string.IsNullOrWhiteSpace(SelectedLog.DocumentCode) && SelectedLog.Status == DocumentStatus.Normal)
                    {
                        // A document that already has a code and is in Normal status is not sent
                        // again; a coded document in any other status passes this check.
                        _ = MainWindow.ShowMessageBox(AppResources.Info, AppResources.DocumentContainsCode);
                        return;
                    }

                    // Get comunication fiscal
                    FiscalComunication fiscal = await DatabaseRepository.GetFiscalComunicationAsync().DiscardContext();
                    // Missing fiscal settings or disabled transport communication end the command
                    // silently, with no message shown.
                    if (fiscal == null || !fiscal.ComunicateTransportDocuments)
                    {
                        return;
                    }

                    DocumentHeader documentToComunicate = await DatabaseRepository.GetBillingDocumentAsync(SelectedLog.Id, SelectedLog.DeviceId).DiscardContext();
                    documentToComunicate.Transport = await DatabaseRepository.GetBillingTransportAsync(SelectedLog.Id, SelectedLog.DeviceId).DiscardContext();
                    TransportDocument transport = await DatabaseRepository.GetTransportDocumentAsync(SelectedLog.Id, SelectedLog.DeviceId).DiscardContext();
                    // Comunicate
                    try
                    {
                        // ServicePointManager.SecurityProtocol is process-wide, so this choice
                        // also applies to later connections made through that stack elsewhere in
                        // the app.
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11;
                        // The service's response is saved against the document's id and device id,
                        // so the refreshed list can show the returned code or status.
                        StockMovementResponse result = await FiscalComunicationService.SendTransportDocumentAsync(documentToComunicate, fiscal, transport, false, CacheService.LogATWebservice).DiscardContext();
                        _ = await DatabaseRepository.UpdateStockMovementLog(result, documentToComunicate.Id, documentToComunicate.DeviceId).DiscardContext();
                    }
                    catch (Exception ex)
                    {
                        // Log
                        LoggerService.LogException(ex);
                        // Show message
                        Message = AppResources.CannotConnectServerAT;
                    }

                    // Runs after both success and failure so the list reflects whatever was
                    // stored; it is not awaited.
                    GetLogs().SafeFireAndForget();
                    return;
                default:
                    MainWindow.ShowMessageBox(AppResources.Info, AppResources.LicenseNoPermission);
                    break;
            }
        }

        private bool CanSendDocument()
        {
            // Unlike the other two CanExecute checks, sending also requires the log list to be
            // loaded and non-empty.
            return Logs != null && Logs.Any() && SelectedLog != null;
        }

        /// <summary>
        /// Uses the same license, code and fiscal-setting guards as OnSendDocument, but builds the
        /// stock movement locally and sends it through ApiService instead of the direct web-service
        /// call. It sets no TLS protocol and shows a different failure text.
        /// </summary>
        [RelayCommand]
        private async Task OnSendDocumentEvnezoService()
        {
            // Determine what license
            switch (license.LicenseType)
            {
                case LicenseType.MicroAnual:
                case LicenseType.InitialAnual:
                    Message = string.Empty;
                    // Not changable if document has a code
                    if (!string.IsNullOrWhiteSpace(SelectedLog.DocumentCode) && SelectedLog.Status == DocumentStatus.Normal)
                    {
                        _ = MainWindow.ShowMessageBox(AppResources.Info, AppResources.DocumentContainsCode);
                        return;
                    }

                    // Get comunication fiscal
                    FiscalComunication fiscal = await DatabaseRepository.GetFiscalComunicationAsync().DiscardContext();
                    if (fiscal == null || !fiscal.ComunicateTransportDocuments)
                    {
                        return;
                    }

                    DocumentHeader documentToComunicate = await DatabaseRepository.GetBillingDocumentAsync(SelectedLog.Id, SelectedLog.DeviceId).DiscardContext();
                    documentToComunicate.Transport = await DatabaseRepository.GetBillingTransportAsync(SelectedLog.Id, SelectedLog.DeviceId).DiscardContext();
                    TransportDocument transport = await DatabaseRepository.GetTransportDocumentAsync(SelectedLog.Id, SelectedLog.DeviceId).DiscardContext();

                    // Comunicate
                    try
                    {
                        StockMovement document = FiscalComunicationService.GetStockMovement(documentToComunicate, fiscal, transport);
                        StockMovementResponse result = await ApiService.TransportDocumentComunicateAT(document).DiscardContext();
                        _ = await DatabaseRepository.UpdateStockMovementLog(result, documentToComunicate.Id, documentToComunicate.DeviceId).DiscardContext();
                    }
                    catch (Exception ex)
                    {
                        // Log
                        LoggerService.LogException(ex);
                        // Show message
                        Message = AppResources.CannotSaveDocument;
                    }

                    GetLogs().SafeFireAndForget();
                    return;
                default:
                    MainWindow.ShowMessageBox(AppResources.Info, AppResources.LicenseNoPermission);
                    break;
            }
        }

        /// <summary>
        /// Sends a fixed sample transport document to check communication with the tax service;
        /// nothing is taken from the selected log.
        /// </summary>
        [RelayCommand]
        private async Task OnTestATService()
        {
            switch (license.LicenseType)
            {
                case LicenseType.MicroAnual:
                case LicenseType.InitialAnual:
                    Message = string.Empty;
                    // Get comunication fiscal
                    FiscalComunication fiscal = await DatabaseRepository.GetFiscalComunicationAsync().CaptureContext();
                    if (fiscal == null || !fiscal.ComunicateTransportDocuments)
                    {
                        return;
                    }

                    DocumentHeader documentToComunicate = new()
                    {
                        Number = 1,
                        TypeId = DocumentType.GT,
                        ATCUD = "AAAAAAAA",
                        Transport = new Models.TransportDocument() { CargoDate = DateTime.Now, DocumentCode = "FT FT/1" }
                    };

                    // The only non-sample value is the organization tax id, parsed with int.Parse;
                    // this runs before the try block, so a non-numeric tax id throws out of the
                    // command instead of setting Message.
                    TransportDocument transport = new()
                    {
                        AddressFrom = new TransporteAddress() { AddressDetail = "Rua", City = "Lisboa", Country = "PT", PostalCode = "1400-206" },
                        AddressTo = new TransporteAddress() { AddressDetail = "Rua", City = "Lisboa", Country = "PT", PostalCode = "1150-060" },
                        CompanyAddress = new TransporteAddress() { AddressDetail = "Rua", City = "Lisboa", Country = "PT", PostalCode = "1400-206" },
                        CustomerAddress = new TransporteAddress() { AddressDetail = "Rua", City = "Lisboa", Country = "PT", PostalCode = "1150-060" },
                        CompanyName = "Empresa",
                        CustomerName = "Cliente",
                        DocumentNumber = "1",
                        CustomerTaxID = "999999990",
                        MovementDate = DateTime.Now,
                        MovementStartTime = DateTime.Now.AddMinutes(5),
                        MovementStatus = "N",
                        MovementType = "GT",
                        TaxRegistrationNumber = int.Parse(CacheService.Organization.TaxID, System.Globalization.CultureInfo.CurrentCulture),
                        Lines = new TransporteDocumentLine[] {
                        new()
                        {
                            ProductDescription = "Nome",
                            Quantity = 1,
                            UnitOfMeasure = "UN",
                            UnitPrice = 1
                        }
                    }
                    };

                    // Comunicate
                    try
                    {
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11;
                        StockMovementResponse result = await FiscalComunicationService.SendTransportDocumentAsync(documentToComunicate, fiscal, transport, true, true).CaptureContext();
                        // An empty response is reported in a dialog and returns before the log
                        // reload.
                        if (result == null)
                        {
                            _ = MainWindow.ShowMessageBox("Resposta", "Resposta vazia");
                            return;
                        }

                        // The header line holds the returned document number and AT code; for
                        // example, a response with two statuses adds two tab-indented "code:
                        // message" lines below it.
                        string message = $"Nº documento: {result.DocumentNumber} / Código AT: {result.ATDocCodeID}";
                        foreach (ResponseStatus status in result.ResponseStatus)
                        {
                            message += Environment.NewLine + "\t" + status.ReturnCode + ": " + status.ReturnMessage;
                        }

                        _ = MainWindow.ShowMessageBox("Resposta", message);
                    }
                    catch (Exception ex)
                    {
                        // Log
                        LoggerService.LogException(ex);
                        // Show message
                        Message = AppResources.CannotSaveDocument;
                    }

                    // Reloads the list even though this command stores nothing itself.
                    GetLogs().SafeFireAndForget();
                    return;
                default:
                    MainWindow.ShowMessageBox(AppResources.Info, AppResources.LicenseNoPermission);
                    break;
            }
        }

        /// <summary>
        /// Imports a processing-result XML chosen by the user, stores it through the repository,
        /// and reports any per-line errors it contains.
        /// </summary>
        [RelayCommand]
        private async Task OnImportSaft()
        {
            string result = FileService.ChooseFile(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "SAFT (*.xml)|*.xml", true);
            // A cancelled dialog or a path that no longer exists ends the import here.
            if (!File.Exists(result))
            {
                return;
            }

            // The whole file is read into memory before deserializing; XML that does not match
            // FileProcResult makes XmlSerializer.Deserialize throw.
            XmlSerializer xs = new(typeof(FileProcResult));
            using MemoryStream ms = new(File.ReadAllBytes(result));

            if ((FileProcResult)xs.Deserialize(ms) is not FileProcResult fileProcResult)
            {
                return;
            }

            // The result is stored before the errors are reported, so it is saved even when errors
            // are listed.
            await DatabaseRepository.UpdateTransporFileAsync(fileProcResult).CaptureContext();
            if (fileProcResult.Error != null && fileProcResult.Error.Length != 0)
            {
                string errorMessage = string.Empty;
                foreach (ErrorType error in fileProcResult.Error)
                {
                    errorMessage += string.Format(System.Globalization.CultureInfo.CurrentCulture, "Linha {0}: {1}{2}", error.LineNumber, error.ErrorMessage, Environment.NewLine);
                }

                // The error list is copied to the clipboard so the user can paste it elsewhere,
                // then it is shown in a dialog.
                await ClipboardService.SetTextAsync(errorMessage).CaptureContext();
                _ = MainWindow.ShowMessageBox(AppResources.Error, errorMessage);
            }

            // Refreshes whether or not errors were found, so the list shows the imported result.
            GetLogs().SafeFireAndForget();
        }

        /// <summary>
        /// Rebuilds Logs by putting the source document's log first when one is set, then appending
        /// every other transport log not yet present.
        /// </summary>
        private async Task GetLogs()
        {
            // The collection is created once and afterwards cleared and refilled, so bound views
            // keep the same instance.
            if (Logs == null)
            {
                Logs = new ObservableCollection<DocumentApiCode>();
            }
            else
            {
                Logs.Clear();
            }

            if (document != null)
            {
                // The repository lookup is synchronous; Task.Run moves it off the calling thread,
                // and a null result adds nothing.
                DocumentApiCode log = await Task.Run(() => DatabaseRepository.GetTransportDocumentLog(document.Id, document.DeviceId)).ConfigureAwait(false);
                if (log != null)
                {
                    Logs.Add(log);
                }
            }

            // The parameterless overload returns all transport logs. Entries matching an existing
            // Id and DeviceId pair are skipped: if the document log (5, 2) is already listed and
            // the query returns (5, 2) and (6, 2), only (6, 2) is added.
            foreach (DocumentApiCode log in await Task.Run(DatabaseRepository.GetTransportDocumentLog).ConfigureAwait(false))
            {
                if (!Logs.Any(c => c.Id == log.Id && c.DeviceId == log.DeviceId))
                {
                    Logs.Add(log);
                }
            }
        }
    }
}
