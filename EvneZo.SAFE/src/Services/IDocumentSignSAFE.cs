/*
 * Async contract for signing a document and for the account lifecycle: build the account URL,
 * parse the OAuth result, send the create request, read the account and cancel it.
 */
using System.IO;
using System.Threading.Tasks;
using EvneZo.SAFE.Models;

namespace EvneZo.SAFE.Services;

public interface IDocumentSignSAFE
{
    Task<byte[]> SignDocument(Stream source, string filename, Config config);

    Task<string> GetCredentialID(Config config);

    string CreateAccountUrl(AccountCreationRequest creationRequest);

    MessageResult ParseOauthResult(string url);

    /// <summary>
    /// Its AttributeManagerResult is the argument of ReadAccount, so this call comes first.
    /// </summary>
    Task<AttributeManagerResult> SendCreateAccountRequest(string token);

    Task<AccountCreationResult> ReadAccount(AttributeManagerResult attribute);

    Task<string> CancelAccount(Config config, System.Threading.CancellationToken cancellationToken);
}
