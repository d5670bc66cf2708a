using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using EvneZo.Infrastructure;
using EvneZo.Models.SAFE;
using EvneZo.SAFE.Models;
using EvneZo.SAFE.Services;

namespace EvneZo.Services;

/// <summary>
/// Client of the SAFE remote signature (Assinatura Autenticada de Forma Segura). An account is
/// opened through the sign-in service: the user logs in on the page of CreateAccountUrl, which
/// returns to the "/Authorized#access_token=..." page; that token goes to the attribute manager,
/// which is then read until the account's tokens are ready. The signing service is called with the
/// program's Basic credentials plus the account's access token (header SAFEAuthorization).
/// Addresses and credentials are in SAFESettings.
/// </summary>
public sealed class DocumentSignSAFE : IDocumentSignSAFE
{
    private static readonly HttpClient client = new();

    public string CreateAccountUrl(AccountCreationRequest creationRequest)
    {
        // The account data travels with the login as base64url JSON.
        var account = Convert.ToBase64String(JsonSerializer.SerializeToUtf8Bytes(creationRequest))
            .TrimEnd('=').Replace('+', '-').Replace('/', '_');
        return $"{SAFESettings.AuthorizeAddress}?client_id={Uri.EscapeDataString(SAFESettings.ClientId)}"
               + $"&response_type=token&scope={Uri.EscapeDataString(SAFESettings.CreateAccountAttribute)}"
               + $"&redirect_uri={Uri.EscapeDataString(SAFESettings.RedirectAddress)}&account={account}";
    }

    /// <summary>
    /// Success with the access token as Message, or failure with the error the login returned.
    /// </summary>
    public MessageResult ParseOauthResult(string url)
    {
        var index = url?.IndexOf('#') ?? -1;
        if (index < 0)
        {
            return new MessageResult { Success = false, Message = "Resposta de autenticação inválida" };
        }

        var values = url[(index + 1)..].Split('&', StringSplitOptions.RemoveEmptyEntries)
            .Select(p => p.Split('=', 2))
            .GroupBy(p => p[0])
            .ToDictionary(g => g.Key, g => Uri.UnescapeDataString((g.First().ElementAtOrDefault(1) ?? string.Empty).Replace('+', ' ')));

        if (values.TryGetValue("access_token", out var token) && !string.IsNullOrWhiteSpace(token))
        {
            return new MessageResult { Success = true, Message = token };
        }

        values.TryGetValue("error_description", out var description);
        values.TryGetValue("error", out var error);
        return new MessageResult { Success = false, Message = description ?? error ?? "Autenticação sem token de acesso" };
    }

    public async Task<AttributeManagerResult> SendCreateAccountRequest(string token)
    {
        var request = new AttributeManagerRequest { Token = token, AttributesName = new[] { SAFESettings.CreateAccountAttribute } };
        using var response = await client.PostAsJsonAsync(SAFESettings.AttributeManagerAddress, request).DiscardContext();
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<AttributeManagerResult>().DiscardContext();
    }

    /// <summary>
    /// An account still being made gives an empty result (no tokens, no error), so the caller asks
    /// again.
    /// </summary>
    public async Task<AccountCreationResult> ReadAccount(AttributeManagerResult attribute)
    {
        var address = $"{SAFESettings.AttributeManagerAddress}?token={Uri.EscapeDataString(attribute.Token)}"
                      + $"&authenticationContextId={Uri.EscapeDataString(attribute.AuthenticationContextId)}";
        using var response = await client.GetAsync(address).DiscardContext();
        if (response.StatusCode == System.Net.HttpStatusCode.Accepted)
        {
            return new AccountCreationResult();
        }

        return await response.Content.ReadFromJsonAsync<AccountCreationResult>().DiscardContext();
    }

    /// <summary>
    /// The account's first credential.
    /// </summary>
    public async Task<string> GetCredentialID(Config config)
    {
        var list = await PostAsync<CredentialsListRequestDto, CredentialsListResponseDto>("credentials/list",
            new CredentialsListRequestDto { ClientData = ClientData() }, config, CancellationToken.None).DiscardContext();
        return list?.CredentialIDs?.FirstOrDefault();
    }

    /// <summary>
    /// Signs the document's SHA-256 hash with the account's key: the hash is authorised first (the
    /// reply's SAD), then signed. Returns the signature value (RSA PKCS#1 v1.5 over SHA-256).
    /// </summary>
    public async Task<byte[]> SignDocument(Stream source, string filename, Config config)
    {
        var hash = Convert.ToBase64String(await SHA256.HashDataAsync(source).ConfigureAwait(false));
        var clientData = ClientData();
        var authorization = await PostAsync<SignHashAuthorizationRequestDto, SignHashAuthorizationResponseDto>("credentials/authorize",
            new SignHashAuthorizationRequestDto
            {
                NumSignatures = 1,
                CredentialID = config.CredentialID,
                Hashes = { hash },
                ClientData = new SignHashAuthorizationClientDataRequestDto
                {
                    ProcessId = clientData.ProcessId, ClientName = clientData.ClientName, DocumentNames = { filename }
                }
            }, config, CancellationToken.None).DiscardContext();

        var signed = await PostAsync<object, JsonElement>("signatures/signHash",
            new { sad = authorization.Sad, credentialID = config.CredentialID, hashes = new[] { hash }, clientData },
            config, CancellationToken.None).DiscardContext();
        return Convert.FromBase64String(signed.GetProperty("signatures")[0].GetString());
    }

    /// <summary>
    /// Returns an empty string when the service cancelled the account, otherwise its reply.
    /// </summary>
    public async Task<string> CancelAccount(Config config, CancellationToken cancellationToken)
    {
        using var response = await SendAsync("accounts/cancel",
            new CancelCitizenAccountRequestDto { CredentialID = config.CredentialID, ClientData = ClientData() }, config, cancellationToken).DiscardContext();
        if (response.IsSuccessStatusCode)
        {
            return string.Empty;
        }

        var reply = await response.Content.ReadAsStringAsync(cancellationToken).DiscardContext();
        return string.IsNullOrWhiteSpace(reply) ? $"{(int)response.StatusCode} {response.ReasonPhrase}" : reply;
    }

    private static ClientDataRequestBaseDto ClientData() => new()
    {
        ProcessId = Guid.NewGuid().ToString(),
        ClientName = SAFESettings.Credentials.ClientName
    };

    private static async Task<TResult> PostAsync<TRequest, TResult>(string path, TRequest body, Config config, CancellationToken cancellationToken)
    {
        using var response = await SendAsync(path, body, config, cancellationToken).DiscardContext();
        if (!response.IsSuccessStatusCode)
        {
            throw new HttpRequestException($"SAFE {path}: {(int)response.StatusCode} {await response.Content.ReadAsStringAsync(cancellationToken).DiscardContext()}");
        }

        return await response.Content.ReadFromJsonAsync<TResult>(cancellationToken).DiscardContext();
    }

    private static Task<HttpResponseMessage> SendAsync<TRequest>(string path, TRequest body, Config config, CancellationToken cancellationToken)
    {
        var credentials = SAFESettings.Credentials;
        var request = new HttpRequestMessage(HttpMethod.Post, $"{SAFESettings.ServiceAddress.TrimEnd('/')}/{path}")
        {
            Content = JsonContent.Create(body)
        };
        request.Headers.Authorization = new AuthenticationHeaderValue("Basic",
            Convert.ToBase64String(Encoding.UTF8.GetBytes($"{credentials.Username}:{credentials.Password}")));
        request.Headers.Add("SAFEAuthorization", $"Bearer {config.AccessToken}");
        return client.SendAsync(request, cancellationToken);
    }
}

/// <summary>
/// Addresses of the sign-in and SAFE services and the program's SAFE credentials. Each value
/// starts from the environment variable named beside it when that is set, and can be changed at
/// run time.
/// </summary>
public static class SAFESettings
{
    public static string AuthorizeAddress { get; set; } = Read("EVNEZO_SAFE_AUTHORIZE", "https://autenticacao.gov.pt/oauth/askauthorization");

    /// <summary>
    /// The page the login returns to; DialogSAFEViewModel waits for a URL with "/Authorized#".
    /// </summary>
    public static string RedirectAddress { get; set; } = Read("EVNEZO_SAFE_REDIRECT", "https://autenticacao.gov.pt/OAuth/Authorized");

    public static string AttributeManagerAddress { get; set; } = Read("EVNEZO_SAFE_ATTRIBUTE_MANAGER", "https://autenticacao.gov.pt/oauthresourceserver/api/AttributeManager");

    public static string ServiceAddress { get; set; } = Read("EVNEZO_SAFE_SERVICE", "https://pprsafe.autenticacao.gov.pt/signatureAccount");

    public static string CreateAccountAttribute { get; set; } = Read("EVNEZO_SAFE_ATTRIBUTE", "http://interop.gov.pt/SAFE/createSignatureAccount");

    public static string ClientId { get; set; } = Read("EVNEZO_SAFE_CLIENT_ID", string.Empty);

    public static BasicAuth Credentials { get; set; } = new()
    {
        ClientName = Read("EVNEZO_SAFE_CLIENT_NAME", "EvneZo ERP"),
        Username = Read("EVNEZO_SAFE_USERNAME", string.Empty),
        Password = Read("EVNEZO_SAFE_PASSWORD", string.Empty)
    };

    private static string Read(string variable, string defaultValue)
    {
        var value = Environment.GetEnvironmentVariable(variable);
        return string.IsNullOrWhiteSpace(value) ? defaultValue : value;
    }
}
