// Stand-in for the online shop's web service (a PrestaShop-style host program that no registry
// serves), as called by 001's EcommerceService. It answers /api/{resource} from data it keeps in
// memory (products, categories, combinations, stock, orders and their lines, order states,
// customers, addresses, employees, option values), in the "prestashop" XML envelope that 001's
// Models/Ecommerce serialize: GET list (display=full, filter[field]=[a|b] or >[v] / <[v]),
// GET one (/api/{resource}/{id}), PUT one (stock updates are applied and kept).
// The API key is the Basic-authentication user name (password empty).
// Start: dotnet run --project stubs/ShopServer -- --urls http://127.0.0.1:5081 [--key SHOPKEY]
using System.Globalization;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using EvneZo.Models.Ecommerce;

// Serves the shop's XML API from in-memory item lists. Every request first passes the
// Basic-authentication key check. The GET routes filter items, or find one by its id element, and
// wrap each under the resource's single-item element name. The PUT route runs the sent item
// through its model type and then replaces the stored item under a lock.
var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var apiKey = builder.Configuration["key"] ?? "SHOPKEY";

// resource -> (element name of one item, its type)
var resources = new Dictionary<string, (string Single, Type Type)>
{
    ["products"] = ("product", typeof(Product)),
    ["categories"] = ("category", typeof(Categories)),
    ["combinations"] = ("combination", typeof(Combinations)),
    ["stock_availables"] = ("stock_available", typeof(StockAvailable)),
    ["orders"] = ("order", typeof(Order)),
    ["order_details"] = ("order_detail", typeof(OrderDetail)),
    ["order_states"] = ("order_state", typeof(OrderState)),
    ["customers"] = ("customer", typeof(Customer)),
    ["addresses"] = ("address", typeof(Address)),
    ["employees"] = ("employee", typeof(Employee)),
    ["product_option_values"] = ("product_option_value", typeof(ProductOptionValues)),
};

var day = new DateTime(2024, 5, 2, 10, 0, 0);
var store = new Dictionary<string, List<XElement>>();
void Seed(string resource, params object[] items) => store[resource] = items.Select(i => ToElement(i, resource)).ToList();
Seed("categories",
    new Categories { Id = 1, Name = "Início", ParentId = 0, Active = true, LinkRewrite = "inicio" },
    new Categories { Id = 2, Name = "Roupa", ParentId = 1, Active = true, LinkRewrite = "roupa" },
    new Categories { Id = 3, Name = "Casa", ParentId = 1, Active = true, LinkRewrite = "casa" });
Seed("products",
    new Product { Id = 1, Name = "T-shirt", Type = "simple", Reference = "TSHIRT", EAN13 = "5601234000011", Price = 12.5m, Active = true, State = true, AvailableForOrder = true, Created = day, Updated = day, CategoryDefaultId = 2, TaxRulesGroupId = 1 },
    new Product { Id = 2, Name = "Caneca", Type = "simple", Reference = "CANECA", EAN13 = "5601234000028", Price = 6m, Active = true, State = true, AvailableForOrder = true, Created = day, Updated = day, CategoryDefaultId = 3, TaxRulesGroupId = 1 });
Seed("product_option_values",
    new ProductOptionValues { Id = 1, Name = "M" },
    new ProductOptionValues { Id = 2, Name = "L" });
Seed("combinations",
    new Combinations { Id = 1, ProductId = 1, Reference = "TSHIRT-M", EAN13 = "5601234000035" },
    new Combinations { Id = 2, ProductId = 1, Reference = "TSHIRT-L", EAN13 = "5601234000042" });
Seed("stock_availables",
    new StockAvailable { Id = 1, ProductId = 1, ProductAttributeId = 0, Quantity = 10, ShopId = 1 },
    new StockAvailable { Id = 2, ProductId = 1, ProductAttributeId = 1, Quantity = 4, ShopId = 1 },
    new StockAvailable { Id = 3, ProductId = 1, ProductAttributeId = 2, Quantity = 6, ShopId = 1 },
    new StockAvailable { Id = 4, ProductId = 2, ProductAttributeId = 0, Quantity = 20, ShopId = 1 });
Seed("order_states",
    new OrderState { Id = 1, Name = "Pagamento aceite", Paid = true, Invoice = true },
    new OrderState { Id = 2, Name = "Enviado", Paid = true, Invoice = true, Shipped = true });
Seed("customers",
    new Customer { Id = 1, Firstname = "Ana", Lastname = "Silva", Email = "ana@example.com", Birthday = new DateTime(1990, 1, 1), Active = true, Created = day, Updated = day });
Seed("addresses",
    new Address { Id = 1, CustomerId = 1, Alias = "Casa", Firstname = "Ana", Lastname = "Silva", VatNumber = "123456789", Address1 = "Rua Direita 1", PostalCode = "1000-001", City = "Lisboa", Created = day, Updated = day });
Seed("employees",
    new Employee { Id = 1, Firstname = "Rui", Lastname = "Costa" });
Seed("orders",
    new Order { Id = 1, Reference = "ORD000001", CurrentState = 1, Valid = true, Created = day, Updated = day, SecureKey = "k1", Payment = "Transferência", Total = 31m, TotalPaid = 31m, TotalShipping = 0m, CustomerId = 1, AddressDeliveryId = 1, AddressInvoiceId = 1 },
    new Order { Id = 2, Reference = "ORD000002", CurrentState = 2, Valid = true, Created = day.AddDays(1), Updated = day.AddDays(2), SecureKey = "k2", Payment = "Cartão", Total = 6m, TotalPaid = 6m, TotalShipping = 0m, CustomerId = 1, AddressDeliveryId = 1, AddressInvoiceId = 1 });
Seed("order_details",
    new OrderDetail { Id = 1, OrderId = 1, ProductId = 1, ProductName = "T-shirt - M", ProductReference = "TSHIRT-M", ProductQuantity = 2, ProductPrice = 12.5m, TaxRulesGroup = 1 },
    new OrderDetail { Id = 2, OrderId = 1, ProductId = 2, ProductName = "Caneca", ProductReference = "CANECA", ProductQuantity = 1, ProductPrice = 6m, TaxRulesGroup = 1 },
    new OrderDetail { Id = 3, OrderId = 2, ProductId = 2, ProductName = "Caneca", ProductReference = "CANECA", ProductQuantity = 1, ProductPrice = 6m, TaxRulesGroup = 1 });

app.Use(async (context, next) =>
{
    var header = context.Request.Headers.Authorization.ToString();
    string user = null;
    if (header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
    {
        try { user = Encoding.UTF8.GetString(Convert.FromBase64String(header[6..].Trim())).Split(':')[0]; } catch (FormatException) { }
    }

    if (user != apiKey)
    {
        context.Response.StatusCode = 401;
        context.Response.Headers.WWWAuthenticate = "Basic realm=\"Shop Webservice\"";
        return;
    }

    await next();
});

app.MapGet("/api/{resource}", (string resource, HttpRequest request) =>
{
    if (!store.TryGetValue(resource, out var items)) return Results.NotFound();
    var filters = request.Query.Where(q => q.Key.StartsWith("filter[") && q.Key.EndsWith(']'))
        .Select(q => (Field: q.Key[7..^1], Value: q.Value.ToString())).ToList();
    lock (store)
    {
        // A filter on a field that an item lacks is matched against an empty string instead of
        // being refused, whereas the PrestaShop webservice answers a filter on an unknown field
        // with an error.
        var selected = items.Where(i => filters.All(f => Matches(i.Element(f.Field)?.Value ?? string.Empty, f.Value)));
        // The display parameter is ignored, so a list always carries every field of each item; the
        // PrestaShop webservice, without display=full, lists only each item's id and link.
        return Xml(new XElement("prestashop", new XElement(resource, selected.Select(i => Rename(i, resources[resource].Single)))));
    }
});

app.MapGet("/api/{resource}/{id:long}", (string resource, long id) =>
{
    if (!store.TryGetValue(resource, out var items)) return Results.NotFound();
    lock (store)
    {
        var item = items.FirstOrDefault(i => (string)i.Element("id") == id.ToString(CultureInfo.InvariantCulture));
        return item is null ? Results.NotFound() : Xml(new XElement("prestashop", Rename(item, resources[resource].Single)));
    }
});

// Replaces one item with the one sent in the envelope, after checking it reads as its type.
app.MapPut("/api/{resource}/{id:long}", async (string resource, long id, HttpRequest request) =>
{
    if (!store.TryGetValue(resource, out var items)) return Results.NotFound();
    var (single, type) = resources[resource];
    XElement sent;
    try
    {
        sent = (await XDocument.LoadAsync(request.Body, LoadOptions.None, default)).Root?.Element(single);
        if (sent is null) return Results.BadRequest($"<{single}> em falta");
        var value = new XmlSerializer(type, new XmlRootAttribute(single)).Deserialize(sent.CreateReader());
        sent = ToElement(value, resource);
    }
    catch (Exception ex) when (ex is System.Xml.XmlException or InvalidOperationException)
    {
        return Results.BadRequest(ex.Message);
    }

    sent.SetElementValue("id", id);
    lock (store)
    {
        var index = items.FindIndex(i => (string)i.Element("id") == id.ToString(CultureInfo.InvariantCulture));
        if (index < 0) return Results.NotFound();
        items[index] = sent;
    }

    return Xml(new XElement("prestashop", Rename(sent, single)));
});

app.Run();

// [a|b|c] = one of the values; >[v] / <[v] = after / before (numbers, dates or text).
static bool Matches(string actual, string filter)
{
    if (filter.StartsWith(">[")) return Compare(actual, filter[2..].TrimEnd(']')) > 0;
    if (filter.StartsWith("<[")) return Compare(actual, filter[2..].TrimEnd(']')) < 0;
    return filter.Trim('[', ']').Split('|').Any(v => Compare(actual, v) == 0);
}

static int Compare(string a, string b)
{
    var inv = CultureInfo.InvariantCulture;
    if (decimal.TryParse(a, NumberStyles.Number, inv, out var x) && decimal.TryParse(b, NumberStyles.Number, inv, out var y)) return x.CompareTo(y);
    if (DateTime.TryParse(a, inv, DateTimeStyles.None, out var d1) && DateTime.TryParse(b, inv, DateTimeStyles.None, out var d2)) return d1.CompareTo(d2);
    return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
}

static XElement ToElement(object value, string name)
{
    var document = new XDocument();
    using (var writer = document.CreateWriter())
    {
        var ns = new XmlSerializerNamespaces();
        ns.Add(string.Empty, string.Empty);
        new XmlSerializer(value.GetType(), new XmlRootAttribute(name)).Serialize(writer, value, ns);
    }

    return document.Root!;
}

static XElement Rename(XElement item, string name) => new(name, item.Elements());

static IResult Xml(XElement root) => Results.Text(root.ToString(), "text/xml", Encoding.UTF8);
