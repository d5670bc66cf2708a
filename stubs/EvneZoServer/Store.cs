// Stand-in for the app's own server (see Program.cs): the in-memory store behind it.
// One Org per organisation holds named collections of JSON records (as ApiService sends them, Newtonsoft
// PascalCase) and a few single objects. A record is replaced by its key (Id + DeviceId, or the *Id fields
// of a link row, or Code) and carries the server time it was stored, which the LastUpdateDate filters use.
using System.Globalization;
using System.Security.Cryptography;
using System.Text.Json.Nodes;

namespace EvneZoServer;

sealed class Rec
{
    public string Key;
    public DateTime Stamp;
    public JsonObject Data;
}

sealed class Org
{
    public int Id;
    public readonly Dictionary<string, List<Rec>> Collections = new(StringComparer.OrdinalIgnoreCase);
    public readonly Dictionary<string, JsonNode> Singles = new(StringComparer.OrdinalIgnoreCase);

    public List<Rec> Of(string name)
    {
        if (!Collections.TryGetValue(name, out var list))
        {
            Collections[name] = list = new List<Rec>();
        }
        return list;
    }

    public List<JsonObject> All(string name) => Of(name).Select(r => r.Data).ToList();

    public JsonNode Single(string name) => Singles.TryGetValue(name, out var node) ? node : null;

    /// <summary>Stores one object or each object of an array; returns what was stored.</summary>
    public List<JsonObject> Save(string name, JsonNode item)
    {
        var saved = new List<JsonObject>();
        foreach (var o in Json.Items(item))
        {
            var data = o.DeepClone().AsObject();
            var key = Json.KeyOf(data);
            var list = Of(name);
            var i = list.FindIndex(r => r.Key == key);
            var rec = new Rec { Key = key, Stamp = DateTime.Now, Data = data };
            if (i >= 0)
            {
                list[i] = rec;
            }
            else
            {
                list.Add(rec);
            }
            saved.Add(data);
        }
        return saved;
    }

    public bool Remove(string name, JsonNode item)
    {
        return Json.Items(item).Select(Json.KeyOf).ToList().Sum(k => Of(name).RemoveAll(r => r.Key == k)) > 0;
    }

    /// <summary>Records stored after the filter's LastUpdateDate.</summary>
    public IEnumerable<Rec> Since(string name, Filter f) => Of(name).Where(r => r.Stamp > f.LastUpdateDate);

    /// <summary>
    /// Documents: with a BillingDocumentsFilter, a document is sent when its series is not in the filter or
    /// its SystemModifiedDate is newer than the one given for its series; without one, by LastUpdateDate.
    /// </summary>
    public IEnumerable<Rec> Documents(string name, Filter f)
    {
        if (f.Documents is null)
        {
            return Since(name, f);
        }
        return Of(name).Where(r => !f.Documents.TryGetValue(Json.Int(r.Data["BillingNumberId"]), out var date)
            || Json.Date(r.Data["SystemModifiedDate"]) > date);
    }

    /// <summary>An ApiCustomersModel: the customers with the addresses and contacts they refer to.</summary>
    public Dictionary<string, object> CustomersModel(List<JsonObject> customers)
    {
        var addresses = customers.SelectMany(c => new[] { Json.Pair(c, "BillingAddressId", "BillingAddressDeviceId"),
            Json.Pair(c, "ShipToAddressId", "ShipToAddressDeviceId") }).ToHashSet();
        var contacts = customers.Select(c => Json.Pair(c, "ContactId", "ContactDeviceId")).ToHashSet();
        return new()
        {
            ["Customers"] = customers,
            ["CustomersAddress"] = Of("addresses").Where(r => addresses.Contains(r.Key)).Select(r => r.Data).ToList(),
            ["CustomersContacts"] = Of("contacts").Where(r => contacts.Contains(r.Key)).Select(r => r.Data).ToList()
        };
    }

    /// <summary>Customers as the local server gets them: Address and Contact inside each customer.</summary>
    public List<JsonObject> SaveCustomers(JsonNode customers)
    {
        foreach (var c in Json.Items(customers))
        {
            Save("addresses", c["Address"]);
            Save("contacts", c["Contact"]);
        }
        return Save("customers", customers);
    }

    /// <summary>Documents are read back with their lines; a header sent without lines gets an empty list.</summary>
    public List<JsonObject> SaveDocuments(string name, JsonNode documents)
    {
        var saved = Save(name, documents);
        foreach (var d in saved)
        {
            d["DocumentLines"] ??= new JsonArray();
        }
        return saved;
    }

    /// <summary>Every collection of an ApiStocks payload, under the same names.</summary>
    public static readonly string[] StocksParts = { "Products", "Categories", "SubCategories", "ProductsSubCategories",
        "ProductsColors", "ProductsSizes", "ProductsComposed", "MeasureUnits", "Colors", "Sizes" };

    public void SaveStocks(JsonNode apiStocks)
    {
        foreach (var part in StocksParts)
        {
            Save(part, apiStocks?[part]);
        }
    }

    public static Org Load(int id, JsonNode node)
    {
        var org = new Org { Id = id };
        foreach (var (name, items) in node?["Collections"]?.AsObject() ?? new JsonObject())
        {
            org.Save(name, items);
        }
        foreach (var (name, value) in node?["Singles"]?.AsObject() ?? new JsonObject())
        {
            org.Singles[name] = value?.DeepClone();
        }
        return org;
    }
}

/// <summary>The FilterModel that ApiService sends (inside the wrapper for the cloud, as the body for the local server).</summary>
sealed class Filter
{
    public DateTime LastUpdateDate;
    public int Skip;
    public int Take;
    public Dictionary<int, DateTime> Documents;

    public static Filter From(JsonNode node)
    {
        var f = new Filter
        {
            LastUpdateDate = Json.Date(node?["LastUpdateDate"]),
            Skip = Json.Int(node?["Skip"]),
            Take = Json.Int(node?["Take"])
        };
        if (node?["BillingDocumentsFilter"] is JsonArray docs)
        {
            f.Documents = new Dictionary<int, DateTime>();
            foreach (var d in docs.OfType<JsonObject>())
            {
                f.Documents[Json.Int(d["BillingNumberId"])] = Json.Date(d["LastModifiedDate"]);
            }
        }
        return f;
    }

    /// <summary>One page; Take 0 means all.</summary>
    public List<JsonObject> Page(IEnumerable<Rec> records) =>
        records.Skip(Skip).Take(Take > 0 ? Take : int.MaxValue).Select(r => r.Data).ToList();
}

static class Json
{
    public static readonly JsonNodeOptions Options = new() { PropertyNameCaseInsensitive = true };

    public static JsonNode Parse(string text) => string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text, Options);

    public static IEnumerable<JsonObject> Items(JsonNode node) => node switch
    {
        JsonArray a => a.OfType<JsonObject>(),
        JsonObject o => new[] { o },
        _ => Array.Empty<JsonObject>()
    };

    public static string Str(JsonNode n) => n is JsonValue v && v.TryGetValue<string>(out var s) ? s : n?.ToJsonString();

    public static int Int(JsonNode n) => n is JsonValue v && v.TryGetValue<int>(out var i) ? i : int.TryParse(Str(n), out i) ? i : 0;

    public static Guid Guid(JsonNode n) => System.Guid.TryParse(Str(n), out var g) ? g : System.Guid.Empty;

    /// <summary>Dates as the app writes them (local wall-clock time); missing or unreadable ones are MinValue.</summary>
    public static DateTime Date(JsonNode n)
    {
        if (!DateTime.TryParse(Str(n), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var d))
        {
            return DateTime.MinValue;
        }
        return d.Kind == DateTimeKind.Utc ? d.ToLocalTime() : d;
    }

    public static string Pair(JsonObject o, string id, string deviceId) =>
        o[id] is null ? null : o[id].ToJsonString() + "|" + o[deviceId]?.ToJsonString();

    /// <summary>Id|DeviceId as the app keys its rows; link rows by all their *Id fields; else Code.</summary>
    public static string KeyOf(JsonObject o)
    {
        if (o["Id"] is not null)
        {
            return o["DeviceId"] is null ? o["Id"].ToJsonString() : Pair(o, "Id", "DeviceId");
        }
        var ids = o.Where(p => p.Key.EndsWith("Id", StringComparison.Ordinal) && p.Value is JsonValue)
            .Select(p => p.Key + "=" + p.Value.ToJsonString()).ToArray();
        if (ids.Length > 0)
        {
            return string.Join("|", ids);
        }
        return Str(o["Code"]) ?? System.Guid.NewGuid().ToString("N");
    }

    /// <summary>A Portuguese tax number: nine digits, the last the modulo-11 check digit of the others.</summary>
    public static bool Nif(string nif)
    {
        if (nif is null || nif.Length != 9 || !nif.All(char.IsAsciiDigit))
        {
            return false;
        }
        int check = 11 - Enumerable.Range(0, 8).Sum(i => (nif[i] - '0') * (9 - i)) % 11;
        return nif[8] - '0' == (check >= 10 ? 0 : check);
    }

    /// <summary>The app's password hash: base64 of 0x00, a 16-byte salt and the PBKDF2-HMAC-SHA1 subkey (1000 rounds, 32 bytes).</summary>
    public static string HashPassword(string password)
    {
        var output = new byte[1 + 16 + 32];
        RandomNumberGenerator.Fill(output.AsSpan(1, 16));
        Rfc2898DeriveBytes.Pbkdf2(password, output.AsSpan(1, 16).ToArray(), 1000, HashAlgorithmName.SHA1, 32).CopyTo(output, 17);
        return Convert.ToBase64String(output);
    }

    /// <summary>A copy without the fields only the server may see (passwords).</summary>
    public static JsonObject Without(JsonObject o, params string[] names)
    {
        var copy = o.DeepClone().AsObject();
        foreach (var name in names)
        {
            copy.Remove(name);
        }
        return copy;
    }
}
