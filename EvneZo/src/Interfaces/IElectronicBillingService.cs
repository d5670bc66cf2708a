/*
 * Declares async calls that authenticate, remove the authentication and post a UBL document, each
 * returning a Root model.
 */
using EvneZo.Models.CIUS_PT;
using System.Threading.Tasks;

namespace EvneZo.Interfaces
{
    public interface IElectronicBillingService
    {
        Task<Root> PostAuthenticationsAsync();
        Task<Root> DeleteAuthenticationsHttpAsync();
        Task<Root> PostDocumentUbl(string file);
    }
}
