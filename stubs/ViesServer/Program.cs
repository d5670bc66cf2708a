// Stand-in for the EU VIES VAT-number check (SOAP 1.1 operation checkVat of
// urn:ec.europa.eu:taxud:vies:services:checkVat), as called by 001's ServiceVies.checkVatPortTypeClient.
// It answers from a register it keeps: a number in the register is valid (with its name and
// address), any other well-formed number is not valid; a number whose format does not fit its
// country, or an unknown country, gets the fault INVALID_INPUT. Any POST path is the endpoint.
// Start: dotnet run --project stubs/ViesServer -- --urls http://127.0.0.1:5082 [--register file]
// (register file: one "CC;number;name;address" a line, replacing the built-in entries)
using System.Text.RegularExpressions;
using System.Xml.Linq;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
XNamespace types = "urn:ec.europa.eu:taxud:vies:services:checkVat:types";

// Number formats of the member states (without the country prefix).
var formats = new Dictionary<string, string>
{
    ["AT"] = @"U\d{8}", ["BE"] = @"[01]\d{9}", ["BG"] = @"\d{9,10}", ["CY"] = @"\d{8}[A-Z]", ["CZ"] = @"\d{8,10}",
    ["DE"] = @"\d{9}", ["DK"] = @"\d{8}", ["EE"] = @"\d{9}", ["EL"] = @"\d{9}", ["ES"] = @"[A-Z0-9]\d{7}[A-Z0-9]",
    ["FI"] = @"\d{8}", ["FR"] = @"[A-HJ-NP-Z0-9]{2}\d{9}", ["HR"] = @"\d{11}", ["HU"] = @"\d{8}", ["IE"] = @"\d{7}[A-W][A-I]?|\d[A-Z+*]\d{5}[A-W]",
    ["IT"] = @"\d{11}", ["LT"] = @"\d{9}|\d{12}", ["LU"] = @"\d{8}", ["LV"] = @"\d{11}", ["MT"] = @"\d{8}",
    ["NL"] = @"\d{9}B\d{2}", ["PL"] = @"\d{10}", ["PT"] = @"\d{9}", ["RO"] = @"\d{2,10}", ["SE"] = @"\d{10}01",
    ["SI"] = @"\d{8}", ["SK"] = @"\d{10}", ["XI"] = @"\d{9}|\d{12}|GD\d{3}|HA\d{3}",
};

var registerFile = builder.Configuration["register"];
var register = (registerFile is null
        ? new[] { "PT;123456789;EMPRESA EXEMPLO LDA;RUA DIREITA 1\n1000-001 LISBOA", "ES;B12345678;EJEMPLO SL;CALLE MAYOR 1\n28001 MADRID", "DE;123456789;---;---" }
        : File.ReadAllLines(registerFile))
    .Select(l => l.Split(';')).Where(p => p.Length >= 4)
    .ToDictionary(p => (p[0].Trim().ToUpperInvariant(), p[1].Trim().ToUpperInvariant()), p => (Name: p[2], Address: p[3].Replace("\\n", "\n")));

app.MapPost("/{**path}", async (HttpRequest request) =>
{
    XElement body;
    try { body = (await XDocument.LoadAsync(request.Body, LoadOptions.None, default)).Root?.Element(soap + "Body"); }
    catch (System.Xml.XmlException) { return Fault("soap:Client", "INVALID_INPUT"); }

    var check = body?.Element(types + "checkVat");
    if (check is null) return Fault("soap:Client", "INVALID_REQUEST");

    var country = ((string)check.Element(types + "countryCode") ?? string.Empty).Trim().ToUpperInvariant();
    var number = Regex.Replace((string)check.Element(types + "vatNumber") ?? string.Empty, @"[\s.\-]", string.Empty).ToUpperInvariant();
    if (number.StartsWith(country)) number = number[country.Length..];
    if (!formats.TryGetValue(country, out var format) || !Regex.IsMatch(number, $"^(?:{format})$")) return Fault("soap:Server", "INVALID_INPUT");

    var found = register.TryGetValue((country, number), out var entry);
    return Soap(new XElement(types + "checkVatResponse",
        new XElement(types + "countryCode", country),
        new XElement(types + "vatNumber", number),
        new XElement(types + "requestDate", DateTime.Today.ToString("yyyy-MM-dd")),
        new XElement(types + "valid", found ? "true" : "false"),
        new XElement(types + "name", found ? entry.Name : "---"),
        new XElement(types + "address", found ? entry.Address : "---")), 200);
});

app.Run();

IResult Soap(XElement content, int status) => Results.Text(
    new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", content)).ToString(),
    "text/xml; charset=utf-8", null, status);

IResult Fault(string code, string text) => Soap(new XElement(soap + "Fault", new XElement("faultcode", code), new XElement("faultstring", text)), 500);
