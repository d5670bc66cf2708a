/*
 * Declares validations over a DocumentHeader: customer presence, a caller-given total limit, a
 * customer account ceiling, revocation and transport checks. Several are asynchronous and return
 * extra data in tuples.
 */
using System.Threading.Tasks;
using EvneZo.Models;
using EvneZo.ViewModels;

namespace EvneZo.Interfaces
{
    public interface IValidationsService
    {
        bool CheckForCustomer(DocumentHeader document);
        bool CheckDocumentTotal(DocumentHeader document, decimal fs_MaxTotal);
        Task<bool> CheckMaxCurrentAccount(DocumentHeader document, Customer customer);
        Task<(bool result, SaftViewPayload saftViewPayload)> RevokeDocument(DocumentHeader document);
        /// <summary>
        /// The tuple pairs the resulting transport document with a cancellation flag, so callers
        /// must read both.
        /// </summary>
        Task<(TransportDocument transportDocument, bool transportCanceled)> CheckForTransport(DocumentHeader document, TransportDocument transport, Customer customer);
        Task<(TransportDocument transportDocument, bool transportCanceled)> ShowTransportDialog(TransportDocument transport, Customer customer);
    }
}
