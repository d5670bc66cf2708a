// Stand-in for the e-invoice broker that 001's ElectronicBillingService calls (REST/JSON; the
// address, tax id and key are the ILINK settings of the stored EletronicBillingBrokers row).
// POST /authentications?nif=&key= signs in and answers a token; DELETE /authentications (header
// "entity" = key) signs out; POST /documentsUBL (Bearer token + "entity" header, multipart field
// "document" holding a UBL 2.1 Invoice or CreditNote) checks that the document parses, has its
// cbc:ID and cbc:IssueDate, and answers the id the broker gives it. Documents are kept in memory.
// Start: dotnet run --project stubs/EInvoiceBroker -- --urls http://127.0.0.1:5084 [--nif 123456789 --key BROKERKEY]
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Xml.Linq;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var nif = builder.Configuration["nif"] ?? "123456789";
var key = builder.Configuration["key"] ?? "BROKERKEY";
XNamespace cbc = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2";
var roots = new Dictionary<XName, string>
{
    [XName.Get("Invoice", "urn:oasis:names:specification:ubl:schema:xsd:Invoice-2")] = "Invoice",
    [XName.Get("CreditNote", "urn:oasis:names:specification:ubl:schema:xsd:CreditNote-2")] = "CreditNote",
};
var tokens = new ConcurrentDictionary<string, byte>();
var documents = new ConcurrentDictionary<int, XDocument>();
var lastId = 0;

app.MapPost("/authentications", (HttpRequest request) =>
{
    if (request.Query["nif"] != nif || request.Query["key"] != key)
        return Results.Json(new { status = "error", message = "NIF ou chave inválidos" }, statusCode: 401);
    var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(20));
    tokens[token] = 0;
    return Results.Json(new { status = "ok", token });
});

app.MapDelete("/authentications", (HttpRequest request) =>
{
    if (request.Headers["entity"] != key) return Results.Json(new { status = "error", message = "Entidade desconhecida" }, statusCode: 401);
    if (TokenOf(request) is { } token) tokens.TryRemove(token, out _);
    return Results.Json(new { status = "ok" });
});

app.MapPost("/documentsUBL", async (HttpRequest request) =>
{
    if (request.Headers["entity"] != key || TokenOf(request) is not { } token || !tokens.ContainsKey(token))
        return Results.Json(new { status = "error", message = "Sem autenticação" }, statusCode: 401);
    if (!request.HasFormContentType || (await request.ReadFormAsync()).Files["document"] is not { } file)
        return Results.Json(new { status = "error", message = "Campo document em falta" }, statusCode: 400);

    XDocument ubl;
    try
    {
        await using var stream = file.OpenReadStream();
        ubl = await XDocument.LoadAsync(stream, LoadOptions.None, default);
    }
    catch (System.Xml.XmlException ex)
    {
        return Results.Json(new { status = "error", message = "XML inválido: " + ex.Message }, statusCode: 422);
    }

    var number = (string)ubl.Root!.Element(cbc + "ID");
    if (!roots.TryGetValue(ubl.Root.Name, out var type) || string.IsNullOrWhiteSpace(number) || ubl.Root.Element(cbc + "IssueDate") is null)
        return Results.Json(new { status = "error", message = "Não é um documento UBL Invoice/CreditNote com ID e IssueDate" }, statusCode: 422);

    var id = Interlocked.Increment(ref lastId);
    documents[id] = ubl;
    return Results.Json(new { status = "ok", id, document = number, type });
});

app.Run();

static string TokenOf(HttpRequest request) =>
    request.Headers.Authorization.ToString() is var h && h.StartsWith("Bearer ") ? h[7..] : null;
