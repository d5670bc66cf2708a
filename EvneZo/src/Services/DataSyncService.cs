/*
 * Runs the background synchronisations: billing documents and customers with the API or a local
 * server, sending billing documents through the fiscal communication service, and e-commerce stock
 * updates. The methods that sync whole sets guard themselves with a private boolean flag, so a
 * call made while the same sync is running returns at once; they catch and log their exceptions
 * instead of rethrowing. Document sends need fiscal communication to be enabled with a start date
 * set. They pick the register, change-status or delete operation by document type, and store the
 * response through UpdateBillingDocument.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvneZo.AT.Client;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;

namespace EvneZo.Services
{
	public sealed class DataSyncService : IDataSyncService
	{
		private readonly IApiService apiService;
		private readonly ILoggerService log;
		private readonly IEcommerceService ecommerceService;
		private readonly IDatabaseRepository databaseRepository;
		private readonly IFiscalComunicationService fiscalComunicationService;
		private readonly IHashService hashService;
		private readonly ICacheService cacheService;
		/// <summary>
		/// Each flag marks one sync as running and is cleared on every exit path. onEcommerceSync
		/// is shared by both stock methods, so neither starts while the other runs.
		/// </summary>
		private bool onDocumentsSync;
		private bool onATBillingSync;
		private bool onCustomersSync;
		private bool onEcommerceSync;

		public DataSyncService(IApiService apiService, ILoggerService log, IEcommerceService ecommerceService, IDatabaseRepository databaseRepository, IFiscalComunicationService fiscalComunicationService, IHashService hashService, ICacheService cacheService)
		{
			this.apiService = apiService;
			this.log = log;
			this.ecommerceService = ecommerceService;
			this.databaseRepository = databaseRepository;
			this.fiscalComunicationService = fiscalComunicationService;
			this.hashService = hashService;
			this.cacheService = cacheService;
		}

		public async Task SyncBillingDocumentsEvneZo()
		{
			if (onDocumentsSync)
			{
				return;
			}

			onDocumentsSync = true;
			try
			{
				// A device with a local server URL that is not the main device exchanges data with
				// that server instead of calling the integration API.
				if (!string.IsNullOrWhiteSpace(apiService.LocalServerUrl) && !apiService.MainDevice)
				{
					// The last-update dates are read before the uploads, so each download asks for
					// changes since the dates stored when this run began.
					LastUpdateDates dates = databaseRepository.GetLastUpdateDate();
					await apiService.SyncLocalDocumentsUpload().DiscardContext();
					await apiService.SyncLocalWorkingDocumentsUpload().DiscardContext();
					await apiService.SyncLocalProductsDownload(dates.LastUpdateProductsDate).DiscardContext();
					await apiService.SyncLocalDocumentsDownload(dates.LastUpdateBillingDate).DiscardContext();
					await apiService.SyncLocalCustomersDownload(dates.LastUpdateCustomerDate).DiscardContext();
					// Cleared here because this return skips the reset at the end of the method.
					onDocumentsSync = false;
					return;
				}

				await apiService.IntegrateBillingDataAsync().DiscardContext();
			}
			catch (Exception ex)
			{
				log.LogInfo("Error on documents integration");
				log.LogException(ex);
			}

			onDocumentsSync = false;
		}

		/// <summary>
		/// Sends every pending billing and working document in turn. Progress is reported as the
		/// fraction of documents started, and cancellation stops the loop between documents without
		/// throwing.
		/// </summary>
		public async Task SyncBillingDocumentsAT(IProgress<double> progress = null, CancellationToken cancellationToken = default(CancellationToken))
		{
			if (onATBillingSync)
			{
				return;
			}

			onATBillingSync = true;
			try
			{
				FiscalComunication fiscal = await databaseRepository.GetFiscalComunicationAsync().DiscardContext();
				var documents = await databaseRepository.GetBillingDocumentsToComunicate(fiscal).DiscardContext();
				var workDocuments = await databaseRepository.GetPendingDocumentsToComunicate(fiscal).DiscardContext();
				var jointDocs = documents.Concat(workDocuments);
				// Clears the flag itself because this return bypasses the reset after the catch.
				if (!jointDocs.Any())
				{
					onATBillingSync = false;
					return;
				}

				int total = jointDocs.Count();
				int docNumber = 0;
				foreach (var doc in jointDocs)
				{
					if (cancellationToken.IsCancellationRequested)
					{
						break;
					}

					// The pre-increment makes the first report 1/total. With 4 documents the
					// reports are 0.25, 0.5, 0.75 and 1.0, each sent before its document is
					// processed.
					progress?.Report((double)++docNumber / total);
					await SyncBillingDocumentATAsync(doc, fiscal).DiscardContext();
				}
			}
			catch (Exception ex)
			{
				// An exception from any document ends the whole batch, so the documents after it
				// wait for the next run.
				log.LogException(ex);
			}

			onATBillingSync = false;
		}

		/// <summary>
		/// Sends one document with no running flag and no catch, so exceptions reach the caller.
		/// Checking whether fiscal communication is enabled is left to SyncBillingDocumentATAsync.
		/// </summary>
		public async Task SyncBillingDocumentAT(DocumentHeader doc)
		{
			FiscalComunication fiscal = await databaseRepository.GetFiscalComunicationAsync().DiscardContext();
			await SyncBillingDocumentATAsync(doc, fiscal).DiscardContext();
		}

		public async Task SyncRevokeDocumentAT(int id, int deviceId, DocumentType type)
		{
			FiscalComunication fiscal = await databaseRepository.GetFiscalComunicationAsync().DiscardContext();
			if (fiscal == null || !fiscal.ComunicateBillingDocuments || !fiscal.ComunicateBillingDocumentsFrom.HasValue)
			{
				return;
			}

			// When the second value is false, the document is loaded with its lines and sent
			// through the normal register path instead of a status change.
			var (_, pa, _, _) = await databaseRepository.GetRegisterInvoiceResponse(id, deviceId).DiscardContext();
			if (!pa)
			{
				var document = await databaseRepository.GetBillingDocumentToComunicate(id, deviceId, type, fiscal, loadLines: true).DiscardContext();
				if (document == null)
				{
					return;
				}

				await SyncBillingDocumentATAsync(document, fiscal).DiscardContext();
				return;
			}
			else
			{
				DocumentHeader doc = await databaseRepository.GetBillingDocumentToComunicate(id, deviceId, type, fiscal, loadLines: false).DiscardContext();
				if (doc == null)
				{
					return;
				}

				ResponseType atResult = null;
				// The hash chain is checked before any web service call. On failure the validation
				// message is stored as a response with code -1 and changeStatus false, and nothing
				// is sent.
				string validationResult = hashService.ValidateSaftHash(doc, doc.PreviousHashString);
				if (!string.IsNullOrWhiteSpace(validationResult))
				{
					atResult = new ResponseType
					{
						CodigoResposta = -1,
						DataOperacao = DateTime.Now,
						Mensagem = validationResult
					};

					await databaseRepository.UpdateBillingDocument(atResult, doc.Id, doc.DeviceId, doc.TypeId, false).DiscardContext();
					return;
				}

				// Types outside these three groups leave atResult null, so the method returns
				// below without writing anything.
				if (doc.TypeId == DocumentType.FT || doc.TypeId == DocumentType.FR || doc.TypeId == DocumentType.NC || doc.TypeId == DocumentType.ND || doc.TypeId == DocumentType.FS)
				{
					atResult = await fiscalComunicationService.ChangeInvoiceStatusAsync(doc, fiscal, test: false, cacheService.LogATWebservice).DiscardContext();
				}
				else if (doc.TypeId == DocumentType.RG || doc.TypeId == DocumentType.RC)
				{
					atResult = await fiscalComunicationService.ChangePaymentStatusAsync(doc, fiscal, test: false, cacheService.LogATWebservice).DiscardContext();
				}
				else if (doc.TypeId == DocumentType.OR || doc.TypeId == DocumentType.CM || doc.TypeId == DocumentType.CC || doc.TypeId == DocumentType.NE || doc.TypeId == DocumentType.FC)
				{
					atResult = await fiscalComunicationService.ChangeWorkStatusAsync(doc, fiscal, test: false, cacheService.LogATWebservice).DiscardContext();
				}

				if (atResult == null)
				{
					return;
				}

				// The result is stored with the method's own id, device and type, and the
				// document's status changes with it.
				await databaseRepository.UpdateBillingDocument(atResult, id, deviceId, type, changeStatus: true).DiscardContext();
			}
		}

		/// <summary>
		/// Unlike revoke, this path runs no hash check and always loads the document without its
		/// lines before choosing the delete operation.
		/// </summary>
		public async Task SyncDeleteDocumentAT(int id, int deviceId, DocumentType type)
		{
			FiscalComunication fiscal = await databaseRepository.GetFiscalComunicationAsync().DiscardContext();
			if (fiscal == null || !fiscal.ComunicateBillingDocuments || !fiscal.ComunicateBillingDocumentsFrom.HasValue)
			{
				return;
			}

			DocumentHeader doc = await databaseRepository.GetBillingDocumentToComunicate(id, deviceId, type, fiscal, loadLines: false).DiscardContext();
			if (doc == null)
			{
				return;
			}

			ResponseType atResult = null;
			if (doc.TypeId == DocumentType.FT || doc.TypeId == DocumentType.FR || doc.TypeId == DocumentType.NC || doc.TypeId == DocumentType.ND || doc.TypeId == DocumentType.FS)
			{
				atResult = await fiscalComunicationService.DeleteInvoiceAsync(doc, fiscal, test: false, cacheService.LogATWebservice).DiscardContext();
			}
			else if (doc.TypeId == DocumentType.RG || doc.TypeId == DocumentType.RC)
			{
				atResult = await fiscalComunicationService.DeletePaymentAsync(doc, fiscal, test: false, cacheService.LogATWebservice).DiscardContext();
			}
			else if (doc.TypeId == DocumentType.OR || doc.TypeId == DocumentType.CM || doc.TypeId == DocumentType.CC || doc.TypeId == DocumentType.NE || doc.TypeId == DocumentType.FC)
			{
				atResult = await fiscalComunicationService.DeleteWorkAsync(doc, fiscal, test: false, cacheService.LogATWebservice).DiscardContext();
			}

			if (atResult == null)
			{
				return;
			}

			// The response is stored under the arguments' id, device and type with changeStatus
			// true, as in the revoke path.
			await databaseRepository.UpdateBillingDocument(atResult, id, deviceId, type, changeStatus: true).DiscardContext();
		}

		/// <summary>
		/// Returns without sending or storing anything when fiscal communication is off or has no
		/// start date. A failed hash check stores a -1 response instead of sending. A successful
		/// call stores the response under the document's own keys with changeStatus false.
		/// </summary>
		private async Task SyncBillingDocumentATAsync(DocumentHeader doc, FiscalComunication fiscal)
		{
			if (fiscal == null || !fiscal.ComunicateBillingDocuments || !fiscal.ComunicateBillingDocumentsFrom.HasValue)
			{
				return;
			}

			ResponseType atResult = null;
			string validationResult = hashService.ValidateSaftHash(doc, doc.PreviousHashString);
			if (!string.IsNullOrWhiteSpace(validationResult))
			{
				atResult = new ResponseType
				{
					CodigoResposta = -1,
					DataOperacao = DateTime.Now,
					Mensagem = validationResult
				};

				await databaseRepository.UpdateBillingDocument(atResult, doc.Id, doc.DeviceId, doc.TypeId, false).DiscardContext();
				return;
			}

			if (doc.TypeId == DocumentType.FT || doc.TypeId == DocumentType.FR || doc.TypeId == DocumentType.NC || doc.TypeId == DocumentType.ND || doc.TypeId == DocumentType.FS)
			{
				atResult = await fiscalComunicationService.RegisterInvoiceAsync(doc, fiscal, false, cacheService.LogATWebservice).DiscardContext();
			}
			else if (doc.TypeId == DocumentType.RG || doc.TypeId == DocumentType.RC)
			{
				atResult = await fiscalComunicationService.RegisterPaymentAsync(doc, fiscal, false, cacheService.LogATWebservice).DiscardContext();
			}
			else if (doc.TypeId == DocumentType.OR || doc.TypeId == DocumentType.CM || doc.TypeId == DocumentType.CC || doc.TypeId == DocumentType.NE || doc.TypeId == DocumentType.FC)
			{
				atResult = await fiscalComunicationService.RegisterWorkAsync(doc, fiscal, false, cacheService.LogATWebservice).DiscardContext();
			}

			if (atResult == null)
			{
				return;
			}

			await databaseRepository.UpdateBillingDocument(atResult, doc.Id, doc.DeviceId, doc.TypeId, false).DiscardContext();
		}

		public async Task SyncCustomersEvneZo()
		{
			if (onCustomersSync)
			{
				return;
			}

			onCustomersSync = true;
			try
			{
				await apiService.IntegrateCustomersDataAsync().DiscardContext();
			}
			catch (Exception ex)
			{
				log.LogInfo("Error on customer integration");
				log.LogException(ex);
			}

			onCustomersSync = false;
		}

		public async Task SyncStocksEcommerce()
		{
			// The comparison with true also covers a null service, because
			// ecommerceService?.CanUseService() then yields null. The service is checked before
			// the running flag is looked at.
			if (ecommerceService?.CanUseService() != true)
			{
				return;
			}

			if (onEcommerceSync)
			{
				return;
			}

			onEcommerceSync = true;
			try
			{
				// Null means no progress callback for the background run.
				await ecommerceService.UpdateStocks(null).DiscardContext();
			}
			catch (Exception ex)
			{
				log.LogInfo("Error on ecommerce stocks update");
				log.LogException(ex);
			}

			onEcommerceSync = false;
		}

		/// <summary>
		/// Returns an empty string both when the update succeeds and when another stock sync is
		/// already running. It returns a fixed message when the service is unavailable, and the
		/// exception message when the update fails.
		/// </summary>
		public async Task<string> SyncStocksEcommerceAsync(Action<string> progress)
		{
			if (ecommerceService == null || !ecommerceService.CanUseService())
			{
				return "Sem autorização para aceder a este módulo";
			}

			if (onEcommerceSync)
			{
				return string.Empty;
			}

			onEcommerceSync = true;
			try
			{
				await ecommerceService.UpdateStocks(progress).DiscardContext();
			}
			catch (Exception ex)
			{
				log.LogInfo("Error on ecommerce stocks update");
				log.LogException(ex);
				// Reset inside the catch because the return below skips the reset after it.
				onEcommerceSync = false;
				return ex.Message;
			}

			onEcommerceSync = false;
			return string.Empty;
		}
	}
}
