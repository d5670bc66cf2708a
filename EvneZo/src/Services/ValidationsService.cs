/*
 * Runs checks on a DocumentHeader before it is issued or revoked and warns the user through the
 * main window. Each check returns false, or a canceled flag, to tell the caller to stop. The
 * customer, simplified-invoice total and current-account checks are independent of each other.
 * RevokeDocument rejects unsuitable documents, confirms through a dialog, marks the document
 * canceled and reloads it. For transport document types it reports the document through the fiscal
 * communication service when that is configured, then starts background syncs. CheckForTransport
 * decides whether the transport dialog is needed, and ShowTransportDialog fills in the addresses
 * before showing it.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using EvneZo.ViewModels;
using EvneZo.ViewDialogModels;
using EvneZo.Icons;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace EvneZo.Services
{
    /// <summary>Definitions for document validations before issue</summary>
    public sealed class ValidationsService : IValidationsService
    {
        /// <summary>
        /// FT, FR and GT need a customer; all other document types pass unchecked.
        /// </summary>
        public bool CheckForCustomer(DocumentHeader document)
        {
            // FT, FR, GT
            if (document.TypeId is DocumentType.FT or DocumentType.FR or DocumentType.GT)
            {
                if (document.Customer == null)
                {
                    // The message box result is discarded; a missing customer always fails.
                    _ = mainWindow.ShowMessageBox(Resources.Strings.AppResources.Warning, Resources.Strings.AppResources.NoCustomer);
                    return false;
                }

                // A null IsSystemOwned counts as not system-owned, so such customers still need an
                // address.
                if (document.TypeId is DocumentType.FT or DocumentType.FR && (document.Customer.IsSystemOwned ?? false) is false)
                {
                    if (document.Customer.Address == null || string.IsNullOrWhiteSpace(document.Customer.FullAddress))
                    {
                        // A missing address does not fail outright: the message box's nullable
                        // answer is returned, and null becomes false.
                        return mainWindow.ShowMessageBox(Resources.Strings.AppResources.Warning, Resources.Strings.AppResources.NoCustomerAddress, true).GetValueOrDefault(false);
                    }
                }
            }

            return true;
        }

        /// <summary>Check document total invoice simplified</summary>
        public bool CheckDocumentTotal(DocumentHeader document, decimal fs_MaxTotal)
        {
            // Only simplified invoices (FS) have a total limit.
            if (document.TypeId != DocumentType.FS)
                return true;

            bool documentTotalOk = true;

            // A configured cap is compared with AffectedValue and the fallback of 100 with Total.
            // For example, a cap of 1000 with AffectedValue 1200 fails, and no cap with Total 150
            // fails against 100.
            if (fs_MaxTotal > 0 && document.AffectedValue > fs_MaxTotal)
                documentTotalOk = false;
            else if (fs_MaxTotal <= 0 && document.Total > 100)
                documentTotalOk = false;

            if (!documentTotalOk)
            {
                // The message shows whichever limit was applied above.
                decimal maxValue = fs_MaxTotal > 0 ? fs_MaxTotal : 100;
                _ = mainWindow.ShowMessageBox(Resources.Strings.AppResources.Warning, string.Format(Resources.Strings.AppResources.FSMaxValue, maxValue));
            }

            return documentTotalOk;
        }

        /// <summary>Check if max is set on current account for customer</summary>
        public async Task<bool> CheckMaxCurrentAccount(DocumentHeader document, Customer customer)
        {
            // Only for FT
            if (document.TypeId == DocumentType.FT && customer != null)
            {
                // A null MaxCurrentAccount means no limit; the check also runs only for FT with a
                // customer.
                if (customer.MaxCurrentAccount != null)
                {
                    decimal current = await this.databaseRepository.GetCustomerCurrentAccountBalanceAsync(customer.Id, customer.DeviceId, DateTime.Now);
                    // Existing balance plus this document is tested. For example, a limit of 500,
                    // a balance of 420 and a total of 100 give 520 > 500, which fails; exactly 500
                    // passes.
                    if (current + document.Total > customer.MaxCurrentAccount.Value)
                    {
                        _ = this.mainWindow.ShowMessageBox(Resources.Strings.AppResources.Warning,
                            string.Format("O máximo para este cliente é de {0:C} e já têm {1:C} em conta corrente", customer.MaxCurrentAccount, current));
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>Dialog to revoke the document return true if canceled false if have to cancel operation</summary>
        public async Task<(bool result, SaftViewPayload saftViewPayload)> RevokeDocument(DocumentHeader document)
        {
            // Rejections come in order: no document, already canceled, linked credit note, linked
            // receipt; each returns before the dialog opens.
            if (document == null)
            {
                _ = this.mainWindow.ShowMessageBox(new MessageBoxOptions() { Header = Resources.Strings.AppResources.Revoke, Message = "Escolha um documento para anular" });
                return (false, null);
            }

            if (document.Status == DocumentStatus.Canceled)
            {
                _ = this.mainWindow.ShowMessageBox(new MessageBoxOptions() { Header = Resources.Strings.AppResources.Revoke, Message = "O documento já está anulado" });
                return (false, null);
            }

            // o documento ja foi associado a uma nota de crédito
            if (document.CorrectiveTotal > 0)
            {
                _ = this.mainWindow.ShowMessageBox(new MessageBoxOptions() { Header = Resources.Strings.AppResources.Revoke, Message = "Não é possível anular, o documento está associado a uma nota de crédito" });
                return (false, null);
            }

            // o documento ja foi associado a um recibo
            if (document.ReceiptTotal > 0)
            {
                _ = this.mainWindow.ShowMessageBox(new MessageBoxOptions() { Header = Resources.Strings.AppResources.Revoke, Message = "Não é possível anular, o documento está associado a um recibo" });
                return (false, null);
            }

            DialogRevokeBillingDocViewModel vm = new();
            vm.Init(document);
            this.mainWindow.ShowDialog(vm);
            // Canceling the dialog returns before any change is made to the document.
            if (vm.DialogCanceled)
                return (false, null);

            // local var alter
            document.Status = DocumentStatus.Canceled;
            document.StatusString = string.Empty;

            // get full document when have open status does not load all lines and transport
            DocumentHeader tempDoc = await this.databaseRepository.GetBillingDocumentAsync(document.Id, document.DeviceId);
            document = tempDoc;

            // Do transport comunication only documents
            if (document.TypeId is DocumentType.GT or DocumentType.GR or DocumentType.GA or DocumentType.GC or DocumentType.GD)
            {
                FiscalComunication fiscal = await this.databaseRepository.GetFiscalComunicationAsync();
                // Reporting happens only when a fiscal configuration exists and its transport flag
                // is on.
                if (fiscal != null && fiscal.ComunicateTransportDocuments)
                {
                    // send to AT
                    Models.WebServiceAT.TransportDocument movement = await this.databaseRepository.GetTransportDocumentAsync(document.Id, document.DeviceId);
                    // The transport is fetched only when the reloaded document has none.
                    document.Transport ??= await this.databaseRepository.GetBillingTransportAsync(document.Id, document.DeviceId);
                    try
                    {
                        AT.Client.TransportWS.StockMovementResponse response = await this.fiscalComunicationService.SendTransportDocumentAsync(document, fiscal, movement, false, this.cacheService.LogATWebservice);
                        // The response is stored before its status is inspected, so failures
                        // returned by the service are logged too.
                        _ = await this.databaseRepository.UpdateStockMovementLog(response, document.Id, document.DeviceId);
                        if (response.ResponseStatus != null && response.ResponseStatus.Length != 0)
                        {
                            // Only the first status entry is shown, with its code, message, the
                            // document number and the AT code.
                            _ = mainWindow.ShowMessageBox(Resources.Strings.AppResources.Error, response.ResponseStatus[0].ReturnCode + ": " + response.ResponseStatus[0].ReturnMessage + Environment.NewLine + response.DocumentNumber + ": " + response.ATDocCodeID);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A send failure is shown and logged but does not stop the revocation,
                        // which still returns true.
                        _ = mainWindow.ShowMessageBox(Resources.Strings.AppResources.Error, Resources.Strings.AppResources.CannotSaveDocumentAT);
                        this.loggerService.LogException(ex);
                    }
                }
            }

            // schedule update billing documents
            this.dataSyncService.SyncBillingDocumentsEvneZo().SafeFireAndForget();
            // schedule update documents revoked
            this.dataSyncService.SyncRevokeDocumentAT(document.Id, document.DeviceId, document.TypeId).SafeFireAndForget();
            // schedule update customers
            this.dataSyncService.SyncCustomersEvneZo().SafeFireAndForget();

            // The three syncs above run in the background without being awaited, so this result
            // does not wait for them.
            return (true, vm.SaftViewPayload);

        }

        /// <summary>Transport document</summary>
        public async Task<(TransportDocument transportDocument, bool transportCanceled)> CheckForTransport(DocumentHeader document, TransportDocument transport, Customer customer)
        {
            // only these have the transport in header
            if (document.TypeId is not DocumentType.FT and not DocumentType.FR and not DocumentType.GT and not DocumentType.GR and not DocumentType.GA and not DocumentType.GC and not DocumentType.GD)
                return (null, false);

            // A transport passed in is returned unchanged with canceled false; the dialog is
            // considered only when none exists.
            if (transport == null)
            {
                // true for GT and GR
                bool showTransport = true;

                // false for FT and FR if config have not to show for only fixed assets
                if (document.TypeId is DocumentType.FT or DocumentType.FR)
                {
                    showTransport = false;
                    // FT and FR show the dialog only if some line is an Article or AssetsFixed
                    // product and the device setting allows it; lines with a null Product never
                    // match.
                    if (document.DocumentLines.Any(l => l.Product?.TypeId == (int)ProductType.Article || l.Product?.TypeId == (int)ProductType.AssetsFixed))
                    {
                        showTransport = this.cacheService.LocalDevice.ShowTransportBillingDocuments;
                    }
                }

                if (showTransport)
                {
                    // The dialog's result, including a user cancel, goes straight back to the
                    // caller.
                    return await this.ShowTransportDialog(transport, customer);
                }
            }
            return (transport, false); // no more actions
        }

        /// <summary>Do the transport dialog</summary>
        public async Task<(TransportDocument transportDocument, bool transportCanceled)> ShowTransportDialog(TransportDocument transport, Customer customer)
        {
            // A new transport defaults its cargo date to ten minutes from now.
            transport ??= new TransportDocument() { CargoDate = DateTime.Now.AddMinutes(10) };
            if (transport.ShipFromAddress == null)
            {
                // The favorite ship address wins; otherwise the organization address is loaded,
                // with null ids passed as 0.
                TransportAddressConfig configTransportAddresses = this.databaseRepository.GetTransportAddressFavorite();
                if (configTransportAddresses?.ShipAddress != null)
                {
                    this.SetTransportShipFrom(transport, configTransportAddresses.ShipAddress);
                }
                else
                {
                    Address address = await this.databaseRepository.AddressGetAsync(this.cacheService.Organization.AddressId ?? 0, (this.cacheService.Organization.AddressDeviceId ?? 0));
                    this.SetTransportShipFrom(transport, address);
                }
            }
            if (transport.ShipToAddress == null)
            {
                Address address = null;
                // The customer's ship-to address is tried first, and the billing address is used
                // if it is unset or not found.
                if (customer.ShipToAddressId != null)
                {
                    address = await this.databaseRepository.AddressGetAsync(customer.ShipToAddressId ?? 0, customer.ShipToAddressDeviceId ?? 0);
                }
                address ??= await this.databaseRepository.AddressGetAsync(customer.BillingAddressId ?? 0, customer.BillingAddressDeviceId ?? 0);
                this.SetTransportShipTo(transport, address);
            }

            DialogBillingTransportViewModel vm = new DialogBillingTransportViewModel();
            vm.Init(transport);
            this.mainWindow.ShowDialog(vm);
            // On cancel the transport is discarded and (null, true) is returned.
            return vm.DialogCanceled ? (null, true) : (vm.Transport, false);
        }

        /// <summary>
        /// Copies the address into a new Address so edits in the dialog do not touch the source; a
        /// null source yields empty fields, and FullAddress is built when missing.
        /// </summary>
        private void SetTransportShipFrom(TransportDocument transport, Address address)
        {
            address ??= new Address();
            transport.ShipFromAddress = new Address()
            {
                BuildingNumber = address.BuildingNumber,
                FloorNumber = address.FloorNumber,
                DetailAddress = address.DetailAddress,
                CountryId = address.CountryId,
                StreetName = address.StreetName,
                ZipCode = address.ZipCode,
                FullAddress = address.FullAddress ?? this.databaseRepository.AddressFullGet(address, true)
            };
        }

        /// <summary>
        /// Same copy as for ship-from, except ZipCodeId is also carried over.
        /// </summary>
        private void SetTransportShipTo(TransportDocument transport, Address address)
        {
            address ??= new Address();
            transport.ShipToAddress = new Address()
            {
                ZipCodeId = address.ZipCodeId,
                BuildingNumber = address.BuildingNumber,
                FloorNumber = address.FloorNumber,
                DetailAddress = address.DetailAddress,
                CountryId = address.CountryId,
                StreetName = address.StreetName,
                ZipCode = address.ZipCode,
                FullAddress = address.FullAddress ?? this.databaseRepository.AddressFullGet(address, true)
            };
        }

        #region Dependency Injection        
        /// <summary>
        /// These dependencies are resolved from AppBootstrap when the service is constructed, so
        /// the container must be ready by then.
        /// </summary>
        private readonly IMainWindow mainWindow = AppBootstrap.Resolve<IMainWindow>();

        private readonly IDatabaseRepository databaseRepository = AppBootstrap.Resolve<IDatabaseRepository>();

        private readonly ICacheService cacheService = AppBootstrap.Resolve<ICacheService>();

        private readonly IFiscalComunicationService fiscalComunicationService = AppBootstrap.Resolve<IFiscalComunicationService>();

        private readonly ILoggerService loggerService = AppBootstrap.Resolve<ILoggerService>();

        private readonly IDataSyncService dataSyncService = AppBootstrap.Resolve<IDataSyncService>();

        #endregion Dependency Injection
    }
}
