/*
 * Declares sync operations that send billing documents and customers to the EvneZo server and
 * update e-commerce stocks. There are AT variants for a batch of billing documents, a single
 * document, a revocation and a deletion.
 */
using EvneZo.Models;

namespace EvneZo.Interfaces
{
    public interface IDataSyncService
    {
        /// <summary>
        /// Envia facturação EvneZo para o servidor.
        /// </summary>
        Task SyncBillingDocumentsEvneZo();
        /// <summary>
        /// Progress and cancellation are optional; the default token can never be cancelled.
        /// </summary>
        Task SyncBillingDocumentsAT(IProgress<double>? progress = null, CancellationToken cancellationToken = default);
        Task SyncBillingDocumentAT(DocumentHeader doc);
        Task SyncRevokeDocumentAT(int id, int deviceId, DocumentType type);
        Task SyncDeleteDocumentAT(int id, int deviceId, DocumentType type);

        Task SyncCustomersEvneZo();
        Task SyncStocksEcommerce();
        /// <summary>
        /// Reports progress text through the callback and returns a result string.
        /// </summary>
        Task<string> SyncStocksEcommerceAsync(Action<string> progress);
    }
}
