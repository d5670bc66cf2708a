/*
 * Declares the calls made to an external web service through the EvneZo.AT.Client proxy types.
 * They cover transport documents, billing number series (register, revoke, end, query), invoices,
 * payments and work documents (register, delete, change status), and ETaxFree records (send,
 * cancel). Every call except GetStockMovement and SaveETaxFreeXml takes a log flag, and the
 * transport, invoice, payment and work calls also take a test flag.
 */
using EvneZo.AT.Client;
using EvneZo.Models;
using EvneZo.Models.WebServiceAT;
using TransportDocument = EvneZo.Models.WebServiceAT.TransportDocument;
using System;
using System.Threading.Tasks;

namespace EvneZo.Interfaces
{
    public interface IFiscalComunicationService
    {
        /// <summary>
        /// Synchronous, unlike the others. It returns the proxy's StockMovement from the same three
        /// inputs that SendTransportDocumentAsync takes, with no test or log flag.
        /// </summary>
        EvneZo.AT.Client.TransportWS.StockMovement GetStockMovement(DocumentHeader document, FiscalComunication fiscal, TransportDocument movement);
        Task<EvneZo.AT.Client.TransportWS.StockMovementResponse> SendTransportDocumentAsync(DocumentHeader document, FiscalComunication fiscal, TransportDocument movement, bool test, bool log);
        /// <summary>
        /// The series calls share a BillingNumber, a class string and the settings. Register adds
        /// an initial number, end adds a last number and a reason, and revoke takes neither.
        /// </summary>
        Task<EvneZo.AT.Client.SeriesWS.seriesResp> RegisterBillingNumberAsync(BillingNumber billingNumber, string billingNumberClass, string initialNumber, FiscalComunication fiscalComunication, bool log);
        Task<EvneZo.AT.Client.SeriesWS.seriesResp> RevokeBillingNumberAsync(BillingNumber billingNumber, string billingNumberClass, FiscalComunication fiscalComunication, bool log);
        Task<EvneZo.AT.Client.SeriesWS.seriesResp> EndBillingNumberAsync(BillingNumber billingNumber, string billingNumberClass, string lastNumber, string reason, FiscalComunication fiscalComunication, bool log);
        /// <summary>
        /// Queries by plain strings rather than a BillingNumber. from and until are nullable, so
        /// either may be passed as null.
        /// </summary>
        Task<EvneZo.AT.Client.SeriesWS.consultSeriesResp> GetBillingNumberStateAsync(string billingNumber, string billingNumberClass, string docType, string atCode, DateTime? from, DateTime? until, string state, FiscalComunication fiscalComunication, bool log);

        /// <summary>
        /// The nine calls below share one signature and differ only in operation (register, delete
        /// or change status) and document kind (invoice, payment or work). All of them return the
        /// proxy's ResponseType.
        /// </summary>
        Task<EvneZo.AT.Client.ResponseType> RegisterInvoiceAsync(DocumentHeader document, FiscalComunication fiscal, bool test, bool log);
        Task<EvneZo.AT.Client.ResponseType> RegisterPaymentAsync(DocumentHeader document, FiscalComunication fiscal, bool test, bool log);
        Task<EvneZo.AT.Client.ResponseType> RegisterWorkAsync(DocumentHeader document, FiscalComunication fiscal, bool test, bool log);
        Task<EvneZo.AT.Client.ResponseType> DeleteInvoiceAsync(DocumentHeader document, FiscalComunication fiscal, bool test, bool log);
        Task<EvneZo.AT.Client.ResponseType> DeletePaymentAsync(DocumentHeader document, FiscalComunication fiscal, bool test, bool log);
        Task<EvneZo.AT.Client.ResponseType> DeleteWorkAsync(DocumentHeader document, FiscalComunication fiscal, bool test, bool log);
        Task<EvneZo.AT.Client.ResponseType> ChangeInvoiceStatusAsync(DocumentHeader document, FiscalComunication fiscal, bool test, bool log);
        Task<EvneZo.AT.Client.ResponseType> ChangePaymentStatusAsync(DocumentHeader document, FiscalComunication fiscal, bool test, bool log);
        Task<EvneZo.AT.Client.ResponseType> ChangeWorkStatusAsync(DocumentHeader document, FiscalComunication fiscal, bool test, bool log);

        /// <summary>
        /// Send returns an ETaxFree model. Cancel also identifies the record by the requesterTaxID
        /// and taxFreeCommCode strings.
        /// </summary>
        Task<ETaxFree> SendETaxFreeAsync(FiscalComunication fiscalComunication, ETaxFree eTaxFree, DocumentHeader documentHeader, Organization organization, bool log);
        Task<ETaxFree> CancelETaxFreeAsync(FiscalComunication fiscalComunication, string requesterTaxID, string taxFreeCommCode, ETaxFree eTaxFree, bool log);
        /// <summary>
        /// Yields a string after writing the ETaxFree data, together with the header and
        /// organization, to the given filename.
        /// </summary>
        Task<string> SaveETaxFreeXml(ETaxFree eTaxFree, DocumentHeader documentHeader, Organization organization, string filename);
    }
}
