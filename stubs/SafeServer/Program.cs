// Stand-in for the SAFE remote signature and the sign-in service in front of it, as called by 001's
// DocumentSignSAFE. It is plain: there is no login page. GET /authorize sends the browser straight
// back to redirect_uri#access_token=...; /AttributeManager turns that token into an account (tokens,
// expiry, one credential with an RSA key and a self-signed certificate made here); under
// /signatureAccount the program's Basic credentials and the account's token (SAFEAuthorization:
// Bearer ...) give credentials/list, credentials/authorize (SAD), signatures/signHash and
// accounts/cancel. Everything is kept in memory.
// Start: dotnet run --project stubs/SafeServer -- --urls http://127.0.0.1:5083 [--user evnezo --password evnezo]
// Client settings (SAFESettings): AuthorizeAddress=<base>/authorize, RedirectAddress=<base>/Authorized,
// AttributeManagerAddress=<base>/AttributeManager, ServiceAddress=<base>/signatureAccount.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var basic = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes($"{builder.Configuration["user"] ?? "evnezo"}:{builder.Configuration["password"] ?? "evnezo"}"));

var logins = new ConcurrentDictionary<string, JsonElement>();          // login token -> account data
var contexts = new ConcurrentDictionary<string, string>();             // authenticationContextId -> login token
var accounts = new ConcurrentDictionary<string, Account>();            // access token -> account
var sads = new ConcurrentDictionary<string, (Account Account, string[] Hashes)>();
string NewId() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16));

app.MapGet("/authorize", (string redirect_uri, string account) =>
{
    try
    {
        var json = Convert.FromBase64String(account.Replace('-', '+').Replace('_', '/').PadRight((account.Length + 3) / 4 * 4, '='));
        var token = NewId();
        logins[token] = JsonDocument.Parse(json).RootElement.Clone();
        return Results.Redirect($"{redirect_uri}#access_token={token}&token_type=bearer&expires_in=3600");
    }
    catch (Exception ex) when (ex is FormatException or JsonException or ArgumentNullException)
    {
        return Results.Redirect($"{redirect_uri}#error=invalid_request&error_description={Uri.EscapeDataString("Dados da conta inválidos")}");
    }
});

app.MapGet("/Authorized", () => Results.Text("Autorizado"));

app.MapPost("/AttributeManager", (JsonElement body) =>
{
    var token = body.GetProperty("token").GetString();
    if (token is null || !logins.ContainsKey(token)) return Results.Unauthorized();
    var context = NewId();
    contexts[context] = token;
    return Results.Json(new { token, authenticationContextId = context });
});

app.MapGet("/AttributeManager", (string token, string authenticationContextId) =>
{
    if (!contexts.TryRemove(authenticationContextId, out var login) || login != token || !logins.TryRemove(token, out var data))
        return Results.Json(new { error = "invalid_token", error_description = "Autenticação desconhecida ou já usada" });

    var nif = data.TryGetProperty("nif", out var n) ? n.GetString() : null;
    if (string.IsNullOrWhiteSpace(nif)) return Results.Json(new { error = "invalid_request", error_description = "NIF em falta" });
    var validUntil = DateTime.TryParse(data.TryGetProperty("valid", out var v) ? v.GetString() : null, out var d) ? d : DateTime.Today.AddYears(1);

    var key = RSA.Create(2048);
    var request = new CertificateRequest($"CN=SAFE {nif}, SERIALNUMBER=PT{nif}", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
    var account = new Account(NewId(), NewId(), key, request.CreateSelfSigned(DateTimeOffset.Now, validUntil));
    accounts[account.AccessToken] = account;
    return Results.Json(new { accessToken = account.AccessToken, refreshToken = NewId(), oauthToken = token, accountExpirationDate = validUntil });
});

var service = app.MapGroup("/signatureAccount");
service.AddEndpointFilter(async (context, next) =>
{
    var headers = context.HttpContext.Request.Headers;
    var bearer = headers["SAFEAuthorization"].ToString();
    if (headers.Authorization.ToString() != basic || !bearer.StartsWith("Bearer ") || !accounts.TryGetValue(bearer[7..], out var account))
        return Results.Unauthorized();
    context.HttpContext.Items["account"] = account;
    return await next(context);
});
Account Current(HttpContext http) => (Account)http.Items["account"]!;

service.MapPost("/credentials/list", (HttpContext http) => Results.Json(new { credentialIDs = new[] { Current(http).CredentialID } }));

service.MapPost("/credentials/authorize", (HttpContext http, JsonElement body) =>
{
    var account = Current(http);
    if (body.GetProperty("credentialID").GetString() != account.CredentialID) return Results.BadRequest("credentialID desconhecido");
    var hashes = body.GetProperty("hashes").EnumerateArray().Select(h => h.GetString()!).ToArray();
    if (hashes.Length == 0 || hashes.Length != body.GetProperty("numSignatures").GetInt32()) return Results.BadRequest("numSignatures não corresponde às hashes");
    var sad = NewId();
    sads[sad] = (account, hashes);
    return Results.Json(new { sad });
});

service.MapPost("/signatures/signHash", (HttpContext http, JsonElement body) =>
{
    var account = Current(http);
    if (!sads.TryRemove(body.GetProperty("sad").GetString() ?? string.Empty, out var authorized) || authorized.Account != account)
        return Results.BadRequest("SAD inválido");
    var hashes = body.GetProperty("hashes").EnumerateArray().Select(h => h.GetString()!).ToArray();
    if (!hashes.SequenceEqual(authorized.Hashes)) return Results.BadRequest("Hashes não autorizadas");
    var signatures = hashes.Select(h => Convert.ToBase64String(account.Key.SignHash(Convert.FromBase64String(h), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)));
    return Results.Json(new { signatures, certificate = Convert.ToBase64String(account.Certificate.RawData) });
});

service.MapPost("/accounts/cancel", (HttpContext http, JsonElement body) =>
{
    var account = Current(http);
    if (body.GetProperty("credentialID").GetString() != account.CredentialID) return Results.BadRequest("credentialID desconhecido");
    accounts.TryRemove(account.AccessToken, out _);
    return Results.Ok();
});

app.Run();

record Account(string AccessToken, string CredentialID, RSA Key, X509Certificate2 Certificate);
