// Stand-in for the app's own server, which is not in the tree: the central server behind ApiService's
// named HttpClient "evnezo" (Bearer token from Account/Login, every POST body an ApiIntegrationWrapper
// {IntegrationData: FilterModel, Json: payload}) and the on-site server behind "local" (Basic auth
// "deviceId:LocalServerPwd", plain JSON bodies). One in-memory program on 127.0.0.1 serving only the
// endpoints ApiService calls: what a device uploads is kept per organisation and served back through the
// matching Count/Range/Get endpoints, so another device of the same organisation receives it.
// Licence decisions always refuse: no licence modules, no new device or account, document quota 0,
// IsDeviceAuth false. Start: see README.md.
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Text.Encodings.Web;
using System.Text.Json.Nodes;
using EvneZoServer;

var builder = WebApplication.CreateBuilder(args);
var urls = builder.Configuration["urls"] ?? "http://127.0.0.1:5080";
if (urls.Split(';').Any(u => !new Uri(u).IsLoopback))
{
    throw new ArgumentException("This stand-in listens on 127.0.0.1 only: " + urls);
}
builder.WebHost.UseUrls(urls);
var app = builder.Build();

var seed = Json.Parse(File.ReadAllText(builder.Configuration["Seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json")));
var global = Org.Load(0, seed?["Global"]);
var orgs = (seed?["Organizations"]?.AsArray() ?? new JsonArray()).OfType<JsonObject>().Select(o => Org.Load(Json.Int(o["Id"]), o)).ToList();
var tokens = new Dictionary<string, (Org Org, int DeviceId)>();
// The transport documents communicated to the tax authority: (organisation, document number) -> ATDocCodeID.
var movements = new Dictionary<(int Org, string Number), string>();
// Users sign in on a device with the PasswordHash they are synced with, made from the password the server holds.
foreach (var user in orgs.SelectMany(o => o.All("users")).Where(u => u["PasswordHash"] is null && Json.Str(u["Password"]) is not null))
{
    user["PasswordHash"] = Json.HashPassword(Json.Str(user["Password"]));
}
var gate = new object();
var jsonOptions = new JsonSerializerOptions { PropertyNamingPolicy = null, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

// ---- request plumbing: auth, body, filter, one lock around the store ----

async Task<IResult> Handle(HttpContext http, bool local, bool anonymous, Func<Call, object> handler)
{
    var body = http.Request.Method == "POST"
        ? Json.Parse(await new StreamReader(http.Request.Body, Encoding.UTF8).ReadToEndAsync())
        : null;
    var call = new Call { Query = http.Request.Query };
    var auth = http.Request.Headers.Authorization.ToString();
    lock (gate)
    {
        if (local)
        {
            // Basic base64("deviceId:LocalServerPwd") against the devices the server holds.
            var bytes = new byte[auth.Length];
            var pair = auth.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase) && Convert.TryFromBase64String(auth[6..].Trim(), bytes, out var n)
                ? Encoding.UTF8.GetString(bytes, 0, n).Split(':', 2) : null;
            var found = pair is null ? default : orgs.SelectMany(o => o.Of("devices").Select(d => (o, d.Data)))
                .FirstOrDefault(x => pair.Length == 2 && Json.Str(x.Data["Id"]) == pair[0] && Json.Str(x.Data["LocalServerPwd"]) is { } pwd && pwd == pair[1]);
            if (found.o is null)
            {
                return Results.Unauthorized();
            }
            (call.Org, call.DeviceId) = (found.o, Json.Int(found.Data["Id"]));
            call.Payload = body;
            call.Filter = Filter.From(body as JsonObject);
        }
        else
        {
            if (!anonymous)
            {
                var token = AuthenticationHeaderValue.TryParse(auth, out var h) && h.Scheme.Equals("Bearer", StringComparison.OrdinalIgnoreCase) ? h.Parameter : null;
                if (token is null || !tokens.TryGetValue(token, out var session))
                {
                    return Results.Unauthorized();
                }
                (call.Org, call.DeviceId) = session;
            }
            // Wrapped calls carry the payload as a JSON string; the login/registration calls post it bare.
            var wrapped = body is JsonObject o && (o.ContainsKey("IntegrationData") || o.ContainsKey("Json"));
            call.Payload = wrapped ? Json.Parse(Json.Str(body["Json"])) : body;
            call.Filter = Filter.From(wrapped ? body["IntegrationData"] : null);
        }
        var result = handler(call);
        return result as IResult ?? Results.Json(result, jsonOptions);
    }
}

// Cast to Delegate, so that the returned IResult is written (a bare HttpContext lambda would be a RequestDelegate).
Delegate To(bool local, bool anonymous, Func<Call, object> h) => (Func<HttpContext, Task<IResult>>)(c => Handle(c, local, anonymous, h));
void Cloud(string path, Func<Call, object> h) => app.MapPost(path, To(false, false, h));
void CloudGet(string path, Func<Call, object> h) => app.MapGet(path, To(false, false, h));
void Anonymous(string path, Func<Call, object> h) => app.MapMethods(path, new[] { "GET", "POST" }, To(false, true, h));
void Local(string path, Func<Call, object> h) => app.MapMethods(path, new[] { "GET", "POST" }, To(true, false, h));

// Count / Range pairs over a collection, filtered by LastUpdateDate; Range wrapped in an ApiStocks part when named.
void CountRange(string prefix, string name, string collection, string stocksPart = null, bool local = false)
{
    var add = local ? (Action<string, Func<Call, object>>)Local : Cloud;
    add($"{prefix}/Get{name}Count", c => c.Org.Since(collection, c.Filter).Count());
    add($"{prefix}/Get{name}Range", c =>
    {
        var page = c.Filter.Page(c.Org.Since(collection, c.Filter));
        return stocksPart is null ? page : Stocks(stocksPart, page);
    });
}

static Dictionary<string, object> Stocks(string part, object items) => new() { [part] = items };

Dictionary<string, object> StocksOf(Call c, params string[] parts) =>
    parts.ToDictionary(p => p, p => (object)c.Org.Since(p, c.Filter).Select(r => r.Data).ToList());

object Refuse(string message, int status) => Results.Text(message, statusCode: status);

// ---- account (anonymous) ----

Anonymous("Account/Login", c =>
{
    // {deviceLocalId, deviceServerId} against the devices held: DeviceLocalId and DeviceUniqueId.
    var localId = Json.Guid(c.Payload?["deviceLocalId"]);
    var serverId = Json.Guid(c.Payload?["deviceServerId"]);
    foreach (var org in orgs)
    {
        var device = org.All("devices").FirstOrDefault(d => Json.Guid(d["DeviceLocalId"]) == localId && Json.Guid(d["DeviceUniqueId"]) == serverId
            && localId != Guid.Empty && d["IsActive"]?.GetValue<bool>() != false && d["Canceled"]?.GetValue<bool>() != true);
        if (device is not null)
        {
            var token = Guid.NewGuid().ToString("N");
            tokens[token] = (org, Json.Int(device["Id"]));
            return new
            {
                Id = tokens.Count, DeviceId = Json.Int(device["Id"]), OrganizationId = org.Id, Created = DateTime.UtcNow,
                Expiration = DateTime.UtcNow.AddHours(8), AccessToken = token, RefreshToken = Guid.NewGuid().ToString("N"),
                Authenticated = true, Message = ""
            };
        }
    }
    return Results.Json(new { Authenticated = false, Message = "LoginFailed" }, jsonOptions, statusCode: 401);
});
Anonymous("account/ZipCode", c => global.All("zipcodes").Where(z => (Json.Str(z["Code"]) ?? "").StartsWith(c.Query["code"].ToString())).ToList());
Anonymous("account/RegisterAccountData", c => global.Single("registeraccountdata"));
// A new account or device would be a licence grant: refused. The user's credentials are still checked first.
Anonymous("web/users/Register", c => Results.Json(new { Success = false, Message = "DeviceNotAuth" }, jsonOptions, statusCode: 403));
Anonymous("Billing/RegisterDevice", c =>
{
    var known = orgs.Any(o => o.All("users").Any(u => string.Equals(Json.Str(u["UserName"]), Json.Str(c.Payload?["Username"]), StringComparison.OrdinalIgnoreCase)
        && Json.Str(u["Password"]) is { } pwd && pwd == Json.Str(c.Payload?["Password"])));
    return known ? Refuse("DeviceNotAuth", 403) : Refuse("LoginFailed", 401);
});
Anonymous("admin/GetLatestMobileAppVersion", c =>
{
    var version = global.Single("latestversion")?.DeepClone() ?? new JsonObject();
    version["ProductVersion"] = builder.Configuration["LatestVersion"] ?? Json.Str(version["ProductVersion"]) ?? "1.0.0.0";
    version["DownloadLink"] = builder.Configuration["LatestVersionLink"] ?? Json.Str(version["DownloadLink"]) ?? "";
    version["DownloadFileName"] = builder.Configuration["LatestVersionFile"] ?? Json.Str(version["DownloadFileName"]) ?? "";
    return version;
});

// ---- licence decisions: a server that grants nothing ----

Cloud("admin/GetDeviceLicenseModules", c => Array.Empty<object>());
// The new device is not added: the organisation's device list comes back as it was.
Cloud("admin/CreateAppDevice", c => c.Org.All("devices").Select(d => Json.Without(d, "LocalServerPwd")).ToList());
Cloud("billing/GetBillingConfiguration", c =>
{
    var data = c.Org.Single("billingconfiguration")?.DeepClone().AsObject() ?? new JsonObject();
    foreach (var (part, collection) in new[] { ("BillingNumber", "billingnumbers"), ("Vats", "vats"), ("PaymentMechanisms", "paymentmechanisms"),
        ("RetentionTaxes", "retentiontaxes"), ("Currencies", "currencies") })
    {
        if (c.Org.Of(collection).Count > 0)
        {
            data[part] = JsonSerializer.SerializeToNode(c.Org.All(collection));
        }
    }
    data["Fiscal"] ??= c.Org.Single("fiscal")?.DeepClone();
    data["NumMaxDocuments"] = 0;
    data["IsDeviceAuth"] = false;
    return data;
});

// ---- admin ----

Cloud("admin/GetDevices", c => c.Org.All("devices").Select(d => Json.Without(d, "LocalServerPwd")).ToList());
Cloud("admin/GetOrganizationInfo", c => c.Org.Single("organization"));
Cloud("admin/GetOrganizationUsers", c => c.Org.All("users").Select(u => Json.Without(u, "Password")).ToList());
Cloud("admin/UpdateOrganizationUser", c =>
{
    // The password the server holds stays; the rest is replaced by what the device sent.
    var user = c.Payload?.AsObject();
    var old = user is null ? null : c.Org.All("users").FirstOrDefault(u => Json.KeyOf(u) == Json.KeyOf(user));
    if (user is not null && old?["Password"] is { } pwd)
    {
        user["Password"] = pwd.DeepClone();
    }
    c.Org.Save("users", user);
    return new { Error = user is null, Message = "" };
});
CountRange("admin", "Reports", "reports");
Cloud("admin/GetCustomersCount", c => c.Org.Since("customers", c.Filter).Count());
Cloud("admin/GetCustomersRange", c => c.Org.CustomersModel(c.Filter.Page(c.Org.Since("customers", c.Filter))));
CloudGet("admin/GetSystemEmailConfig", c => c.Org.Single("systememailconfig"));
CloudGet("admin/CheckEmailConfig", c => c.Org.Single("emailconfiguration"));
CloudGet("admin/EmailTemplates", c => c.Org.All("emailtemplates"));
CloudGet("admin/GetGlobalCurrencies", c => global.All("currencies"));
Cloud("admin/UpdateOrganizationAddress", c => c.Org.Save("addresses", c.Payload).Count > 0);
Cloud("admin/UpdateOrganizationContact", c => c.Org.Save("contacts", c.Payload).Count > 0);
Cloud("admin/UpdateRoom", c => c.Org.Save("bookingrooms", c.Payload) is not null);
Cloud("admin/GetRooms", c => c.Org.Since("bookingrooms", c.Filter).Select(r => r.Data).ToList());
Cloud("admin/BookingRoom", c => c.Org.Remove("bookingrooms", c.Payload));
Cloud("admin/UpdateBookingAdmission", c => c.Org.Save("bookingadmissions", c.Payload).Count > 0);
Cloud("admin/DeleteBookingAdmission", c => c.Org.Remove("bookingadmissions", c.Payload));
CountRange("admin", "BookingAdmissions", "bookingadmissions");

// ---- billing ----

CloudGet("billing/GetServerRequest", c => null);
Cloud("billing/UploadServerRequest", c => c.Org.SaveDocuments("documents", c.Payload).Count > 0);
Cloud("Billing/UpdateCustomers", c =>
{
    c.Org.Save("addresses", c.Payload?["CustomersAddress"]);
    c.Org.Save("contacts", c.Payload?["CustomersContacts"]);
    return c.Org.Save("customers", c.Payload?["Customers"]);
});
Cloud("billing/CreateBillingDocuments", c => c.Org.SaveDocuments("documents", c.Payload));
Cloud("billing/UpdateBillingDocuments", c => c.Org.SaveDocuments("documents", c.Payload));
Cloud("billing/CreateBillingWorkingDocuments", c => c.Org.SaveDocuments("workingdocuments", c.Payload));
Cloud("billing/UpdateBillingWorkingDocuments", c => c.Org.SaveDocuments("workingdocuments", c.Payload));
Cloud("billing/UpdateCustomerPayments", c => c.Org.Save("customerpayments", c.Payload));
// An empty reply: the device goes on to download.
Cloud("Billing/EndBillingDocumentsIntegration", c => "");
Cloud("billing/GetBillingDocumentsCount", c => c.Org.Documents("documents", c.Filter).Count());
Cloud("billing/GetBillingDocumentsRange", c => c.Filter.Page(c.Org.Documents("documents", c.Filter)));
Cloud("billing/GetBillingWorkingDocumentsCount", c => c.Org.Documents("workingdocuments", c.Filter).Count());
Cloud("billing/GetBillingWorkingDocumentsRange", c => c.Filter.Page(c.Org.Documents("workingdocuments", c.Filter)));
CountRange("billing", "CustomerPayments", "customerpayments");
Cloud("billing/GetEletronicBillingBrokers", c => c.Org.All("brokers"));
Cloud("billing/GetTaxExemptions", c => c.Org.All("taxexemptions"));
Cloud("billing/UpdatePaymentMechanisms", c => { c.Org.Save("paymentmechanisms", c.Payload); return c.Org.All("paymentmechanisms"); });
Cloud("billing/UpdatetVats", c => { c.Org.Save("vats", c.Payload); return new { Vats = c.Org.All("vats") }; });
Cloud("billing/UpdatetRetentionTaxes", c => { c.Org.Save("retentiontaxes", c.Payload); return new { RetentionTaxes = c.Org.All("retentiontaxes") }; });
CloudGet("billing/GetBillingNumbers", c => c.Org.All("billingnumbers"));
CloudGet("billing/InternalBillingNumbers", c => c.Org.All("internalbillingnumbers"));
Cloud("billing/UpdateBillingNumberV2", c => new { Error = false, Message = "", Data = c.Org.Save("billingnumbers", c.Payload).FirstOrDefault() });
Cloud("billing/UpdateInternalBillingNumber", c => new { Error = false, Message = "", Data = c.Org.Save("internalbillingnumbers", c.Payload).FirstOrDefault() });
// The server communicates the movement to the tax authority for the organisation; here it checks and
// registers it itself, in AT's response shape: 0 with a new ATDocCodeID, -1 a field missing, -2 an invalid
// NIF, -3 a document number already communicated (with the code it got).
Cloud("billing/TransportDocumentComunicateAT", c =>
{
    var number = Json.Str(c.Payload?["DocumentNumber"]);
    var lines = c.Payload?["Line"] as JsonArray;
    var (code, message) = ("0", "Documento de transporte registado com sucesso.");
    var missing = new[] { "TaxRegistrationNumber", "CompanyName", "DocumentNumber", "MovementStartTime", "Item" }
        .FirstOrDefault(f => string.IsNullOrWhiteSpace(Json.Str(c.Payload?[f])));
    if (missing is not null || lines is null || lines.Count == 0)
    {
        (code, message) = ("-1", $"Campo obrigatório em falta: {missing ?? "Line"}.");
    }
    else if (!Json.Nif(Json.Str(c.Payload["TaxRegistrationNumber"]))
        || ((Json.Str(c.Payload["CustomerAddress"]?["Country"]) ?? "PT") == "PT" && !Json.Nif(Json.Str(c.Payload["Item"]))))
    {
        (code, message) = ("-2", "NIF do emitente ou do destinatário inválido.");
    }
    else if (movements.TryGetValue((c.Org.Id, number), out var existing))
    {
        (code, message) = ("-3", $"O documento {number} já foi comunicado (código {existing}).");
    }
    else
    {
        movements[(c.Org.Id, number)] = Random.Shared.Next(100000000, 1000000000).ToString();
    }
    return new
    {
        ResponseStatus = new[] { new { ReturnCode = code, ReturnMessage = message } },
        DocumentNumber = number,
        ATDocCodeID = code == "0" ? movements[(c.Org.Id, number)] : null
    };
});

// ---- AtWebservice ----

CloudGet("AtWebservice/GetFiscalComunication", c => c.Org.Single("fiscal"));
Cloud("AtWebservice/UpdateFiscalComunication", c => c.Org.Singles["fiscal"] = c.Payload?.DeepClone());

// ---- stocks ----

Cloud("Stocks/UpdateProducts", c => { c.Org.SaveStocks(c.Payload); return c.Payload; });
Cloud("stocks/UpdateProductsCounting", c => { c.Org.Save("productscounting", c.Payload); return ""; });
Cloud("stocks/DeleteProductCategory", c => { c.Org.Remove("Categories", c.Payload); return ""; });
Cloud("stocks/DeleteProductSubCategory", c => { c.Org.Remove("SubCategories", c.Payload); return ""; });
Cloud("stocks/GetCategories", c => StocksOf(c, "Categories"));
Cloud("stocks/GetSubCategories", c => StocksOf(c, "SubCategories"));
Cloud("stocks/GetMeasureUnits", c => StocksOf(c, "MeasureUnits"));
Cloud("stocks/GetColorsSizes", c => StocksOf(c, "Colors", "Sizes"));
CountRange("stocks", "Products", "Products", "Products");
CountRange("stocks", "ProductsColors", "ProductsColors", "ProductsColors");
CountRange("stocks", "ProductsSizes", "ProductsSizes", "ProductsSizes");
CountRange("stocks", "ProductsSubCategories", "ProductsSubCategories", "ProductsSubCategories");
CountRange("stocks", "ProductsComposed", "ProductsComposed", "ProductsComposed");

// ---- the on-site server ("local" client: Basic auth, plain bodies, FilterModel as the body) ----

Local("billing/UpdateCustomer", c => c.Org.SaveCustomers(c.Payload));
Local("billing/UpdateProducts", c => { c.Org.SaveStocks(c.Payload); return Json.Items(c.Payload?["Products"]).ToList(); });
Local("billing/UpdateProductCategories", c => { c.Org.SaveStocks(c.Payload); return true; });
Local("billing/UpdateSuppliers", c => c.Org.Save("suppliers", c.Payload));
Local("billing/UpdateDocument", c => c.Org.SaveDocuments("documents", c.Payload));
Local("billing/UpdateWorkingDocument", c => c.Org.SaveDocuments("workingdocuments", c.Payload));
CountRange("billing", "Products", "Products", local: true);
CountRange("billing", "Documents", "documents", local: true);
Local("billing/GetCustomersCount", c => c.Org.Since("customers", c.Filter).Count());
Local("billing/GetCustomersRange", c => c.Org.CustomersModel(c.Filter.Page(c.Org.Since("customers", c.Filter))));
Local("billing/GetProductsCategories", c => StocksOf(c, "Categories", "SubCategories", "MeasureUnits", "ProductsSubCategories"));
Local("billing/GetTables", c => c.Org.All("tables"));
Local("billing/GetRooms", c => c.Org.All("rooms"));
Local("billing/GetPendingDocuments", c =>
{
    // [{SystemModifiedDate, DeviceId}] for the other devices: their working documents newer than that date,
    // and those of unlisted devices other than the caller.
    var known = Json.Items(c.Payload).ToDictionary(d => Json.Int(d["DeviceId"]), d => Json.Date(d["SystemModifiedDate"]));
    return c.Org.All("workingdocuments").Where(d => known.TryGetValue(Json.Int(d["DeviceId"]), out var date)
        ? Json.Date(d["SystemModifiedDate"]) > date : Json.Int(d["DeviceId"]) != c.DeviceId).ToList();
});

app.Run();

sealed class Call
{
    public Org Org;
    public int DeviceId;
    public JsonNode Payload;
    public Filter Filter;
    public IQueryCollection Query;
}
