// ATServer: a stand-in for the web services of the Portuguese tax authority (Autoridade
// Tributária, AT), which can't be reached from here. It serves over plain HTTP the SOAP 1.1
// operations that EvneZo's AT client (EvneZo.AT.Client) calls, with the proxies' own element
// names and namespaces:
//   /SeriesWSService               registarSerie, finalizarSerie, anularSerie, consultarSeries
//   /fews/faturas                  Register/Delete/Change…Status of Invoice, Payment and Work
//   /sgdtws/documentosTransporte   envioDocumentoTransporte
//   /eTaxFree/TaxFreeService       TaxFreeSubmission, TaxFreeAnnulment
// Every request needs a WS-Security UsernameToken (user "NIF" or "NIF/n" with a valid NIF, a
// password, nonce and creation time); without one the answer is a SOAP fault. Only the user and
// password given at start are accepted; any other pair gets the WS-Security fault
// wsse:FailedAuthentication, as the AT answers wrong credentials. Requests are
// checked for mandatory fields and tax numbers (NIF check digit); what is registered (series,
// documents, transport movements, tax-free forms) is kept in memory for the life of the process
// and the answers come from it. The result codes are this stand-in's own:
//   0 done; -1 field missing or malformed; -2 invalid NIF; -3 already registered; -4 not found;
//   -5 the state doesn't allow it; -6 NIF isn't the authenticated user's; -7 ATCUD doesn't match
//   a registered series.
// Start: dotnet run --project stubs/ATServer -- --urls http://127.0.0.1:5090 --user 599999993/1 --password PASSWORD
// (port 0 picks a free port; the line "ATServer listening on <url>" is written once it listens).
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

int user = Array.IndexOf(args, "--user"), password = Array.IndexOf(args, "--password");
Soap.Accepted = (user >= 0 && user + 1 < args.Length ? args[user + 1] : null, password >= 0 && password + 1 < args.Length ? args[password + 1] : null);
WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"]))
{
    // With no --urls given, the server listens on loopback over HTTP. The AT endpoints it imitates
    // are HTTPS and ask the calling software for a client certificate. Nothing here sets up TLS or
    // requests or checks a certificate, so a client's certificate setup is never exercised against
    // this server.
    builder.WebHost.UseUrls("http://127.0.0.1:5090");
}

builder.Logging.SetMinimumLevel(LogLevel.Warning);
WebApplication app = builder.Build();
TaxAuthority at = new();
app.MapPost("/SeriesWSService", context => Soap.Serve(context, at.Series));
app.MapPost("/fews/faturas", context => Soap.Serve(context, at.Faturas));
app.MapPost("/sgdtws/documentosTransporte", context => Soap.Serve(context, at.Transport));
app.MapPost("/eTaxFree/TaxFreeService", context => Soap.Serve(context, at.TaxFree));
app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine("ATServer listening on " + string.Join(" ", app.Urls)));
app.Run();

/// <summary>The four services and what was registered with them.</summary>
internal sealed class TaxAuthority
{
    private static readonly XNamespace SeriesNs = "http://at.gov.pt/";
    private static readonly XNamespace FaturasNs = "http://factemi.at.min_financas.pt/documents";
    private static readonly XNamespace TransportNs = "https://servicos.portaldasfinancas.gov.pt/sgdtws/documentosTransporte/";
    private static readonly XNamespace TaxFreeNs = "http://servicos.portaldasfinancas.gov.pt/eTaxFree/TaxFreeService";
    private const string Letters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
    private static readonly Regex DocumentNo = new(@"^(\S+) ([^\s/]+)/(\d+)$");
    private static readonly Regex FaturasOperation = new("^(Register|Delete|Change)(Invoice|Payment|Work)(Status)?Request$");
    private static readonly HashSet<string> EuCountries = new("AT BE BG CY CZ DE DK EE EL ES FI FR GR HR HU IE IT LT LU LV MT NL PL PT RO SE SI SK".Split(' '));

    private static readonly Dictionary<string, string[]> ClassTypes = new()
    {
        ["SI"] = new[] { "FT", "FS", "FR", "ND", "NC" },
        ["MG"] = new[] { "GR", "GT", "GA", "GC", "GD" },
        ["WD"] = new[] { "CM", "CC", "FC", "FO", "NE", "OU", "OR", "PF" },
        ["PY"] = new[] { "RC", "RG" },
    };

    // Element names of e-Fatura's three document kinds.
    private static readonly Dictionary<string, Kind> Kinds = new()
    {
        ["Invoice"] = new("Invoice", "InvoiceData", "InvoiceNo", "InvoiceDate", "InvoiceType", "InvoiceStatus", "InvoiceHeader", "invoice", true),
        ["Payment"] = new("Payment", "PaymentData", "PaymentRefNo", "TransactionDate", "PaymentType", "PaymentStatus", "PaymentHeader", "payment", false),
        ["Work"] = new("Work", "WorkData", "DocumentNumber", "WorkDate", "WorkType", "WorkStatus", "WorkHeader", "work", true),
    };

    private readonly object gate = new();
    private readonly Dictionary<string, SeriesEntry> series = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, DocumentEntry> documents = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, string> movements = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, TaxFreeEntry> taxFree = new(StringComparer.OrdinalIgnoreCase);
    private int sequence;

    public XElement Series(string nif, XElement request)
    {
        string operation = request.Name.LocalName;
        if (request.Name.Namespace != SeriesNs || operation is not ("registarSerie" or "finalizarSerie" or "anularSerie" or "consultarSeries"))
        {
            throw Soap.Unknown(request);
        }

        string code = "0", message;
        List<SeriesEntry> found = new();
        lock (this.gate)
        {
            try
            {
                message = operation switch
                {
                    "registarSerie" => this.RegisterSeries(nif, request, found),
                    "finalizarSerie" => this.EndSeries(nif, request, found),
                    "anularSerie" => this.AnnulSeries(nif, request, found),
                    _ => this.QuerySeries(nif, request, found),
                };
            }
            catch (Refusal refusal)
            {
                (code, message) = (refusal.Code, refusal.Message);
                found.Clear();
            }

            return new XElement(SeriesNs + (operation + "Response"), new XElement(operation + "Resp",
                new XElement("infoResultOper", new XElement("codResultOper", code), new XElement("msgResultOper", message)),
                found.Select(s => s.ToXml())));
        }
    }

    public XElement Faturas(string nif, XElement request)
    {
        Match operation = FaturasOperation.Match(request.Name.LocalName);
        if (request.Name.Namespace != FaturasNs || !operation.Success || (operation.Groups[1].Value == "Change") != operation.Groups[3].Success)
        {
            throw Soap.Unknown(request);
        }

        Kind kind = Kinds[operation.Groups[2].Value];
        int code = 0;
        string message;
        lock (this.gate)
        {
            try
            {
                Need(request, "eFaturaMDVersion");
                Issuer(nif, request, "TaxRegistrationNumber");
                message = operation.Groups[1].Value switch
                {
                    "Register" => this.RegisterDocument(nif, request, kind),
                    "Delete" => this.DeleteDocuments(nif, request, kind),
                    _ => this.ChangeDocument(nif, request, kind),
                };
            }
            catch (Refusal refusal)
            {
                (code, message) = (int.Parse(refusal.Code, CultureInfo.InvariantCulture), refusal.Message);
            }
        }

        string name = request.Name.LocalName;
        return new XElement(FaturasNs + (name[..^"Request".Length] + "Response"), new XElement("Response",
            new XElement("CodigoResposta", code), new XElement("Mensagem", message), new XElement("DataOperacao", Now())));
    }

    public XElement Transport(string nif, XElement request)
    {
        if (request.Name != TransportNs + "envioDocumentoTransporteRequestElem")
        {
            throw Soap.Unknown(request);
        }

        string code = "0", message = "Documento de transporte registado com sucesso.", atDocCode = null;
        lock (this.gate)
        {
            try
            {
                atDocCode = this.RegisterMovement(nif, request);
            }
            catch (Refusal refusal)
            {
                (code, message) = (refusal.Code, refusal.Message);
            }
        }

        string number = request.V("DocumentNumber");
        return new XElement(TransportNs + "envioDocumentoTransporteResponseElem",
            new XElement("ResponseStatus", new XElement("ReturnCode", code), new XElement("ReturnMessage", message)),
            number == null ? null : new XElement("DocumentNumber", number),
            atDocCode == null ? null : new XElement("ATDocCodeID", atDocCode));
    }

    public XElement TaxFree(string nif, XElement request)
    {
        string operation = request.Name.LocalName;
        if (request.Name.Namespace != TaxFreeNs || operation is not ("TaxFreeSubmissionRequest" or "TaxFreeAnnulmentRequest"))
        {
            throw Soap.Unknown(request);
        }

        bool submission = operation == "TaxFreeSubmissionRequest";
        string code = "0", message;
        TaxFreeEntry entry = null;
        lock (this.gate)
        {
            try
            {
                entry = submission ? this.SubmitTaxFree(nif, request) : this.AnnulTaxFree(nif, request);
                message = submission ? "Comunicação e-TaxFree registada com sucesso." : "Comunicação e-TaxFree anulada com sucesso.";
            }
            catch (Refusal refusal)
            {
                (code, message, entry) = (refusal.Code, refusal.Message, null);
            }
        }

        XElement info = new("ReturnInfo", new XElement("ReturnCode", code), new XElement("ReturnMessage", message));
        return submission
            ? new XElement(TaxFreeNs + "TaxFreeSubmissionResponse", info, entry == null ? null : new XElement("TaxFreeCommRegistration", new XElement("TaxFreeCommCode", entry.Code), new XElement("QRCodeContent", entry.QrCode)))
            : new XElement(TaxFreeNs + "TaxFreeAnnulmentResponse", info, entry == null ? null : new XElement("AnnulmentDateTime", Xml(entry.Annulled.Value)));
    }

    private string RegisterSeries(string nif, XElement r, List<SeriesEntry> found)
    {
        Need(r, "serie", "tipoSerie", "classeDoc", "tipoDoc", "numInicialSeq", "dataInicioPrevUtiliz", "numCertSWFatur", "meioProcessamento");
        string id = r.V("serie"), docClass = r.V("classeDoc").ToUpperInvariant(), docType = r.V("tipoDoc").ToUpperInvariant();
        if (id.Length > 35 || !Regex.IsMatch(id, "^[A-Za-z0-9_.-]+$"))
        {
            throw new Refusal("-1", $"Identificador de série inválido: '{id}' (até 35 letras, algarismos, '_', '.' ou '-').");
        }

        if (r.V("tipoSerie") is not ("N" or "F" or "R"))
        {
            throw new Refusal("-1", $"Tipo de série inválido: {r.V("tipoSerie")} (N, F ou R).");
        }

        if (!ClassTypes.TryGetValue(docClass, out string[] types) || !types.Contains(docType))
        {
            throw new Refusal("-1", $"O tipo de documento {docType} não pertence à classe {docClass}.");
        }

        long first = Number(r, "numInicialSeq");
        DateTime start = Date(r, "dataInicioPrevUtiliz");
        if (first < 1 || start.Date < DateTime.Today)
        {
            throw new Refusal("-1", first < 1 ? "O número inicial da sequência tem de ser positivo." : "A data prevista de início de utilização não pode ser anterior à data atual.");
        }

        if (!r.V("numCertSWFatur").All(char.IsAsciiDigit) || r.V("meioProcessamento") is not ("PI" or "PF"))
        {
            throw new Refusal("-1", "Número de certificado do programa ou meio de processamento (PI ou PF) inválido.");
        }

        string key = $"{nif}|{id}|{docClass}|{docType}";
        if (this.series.TryGetValue(key, out SeriesEntry existing))
        {
            throw new Refusal("-3", $"A série {id} do tipo {docType} já está registada (código de validação {existing.Code}).");
        }

        SeriesEntry entry = new()
        {
            Nif = nif, Id = id, SeriesType = r.V("tipoSerie"), DocClass = docClass, DocType = docType, First = first, Start = start,
            Certificate = r.V("numCertSWFatur"), Processing = r.V("meioProcessamento"), Registered = DateTime.Now, State = "A",
            Code = Derive(key, 8, Letters),
        };
        this.series[key] = entry;
        found.Add(entry);
        return $"Série registada com sucesso. Código de validação: {entry.Code}.";
    }

    private string EndSeries(string nif, XElement r, List<SeriesEntry> found)
    {
        SeriesEntry entry = this.ActiveSeries(nif, r);
        Need(r, "seqUltimoDocEmitido");
        long last = Number(r, "seqUltimoDocEmitido");
        if (last < entry.First - 1 || this.documents.Values.Any(d => d.SeriesCode == entry.Code && d.Number > last))
        {
            throw new Refusal("-1", $"O último número emitido ({last}) é anterior ao início da série ou a documentos já comunicados.");
        }

        (entry.State, entry.Last, entry.Reason) = ("F", last, r.V("justificacao"));
        found.Add(entry);
        return $"Série {entry.Id} finalizada com sucesso.";
    }

    private string AnnulSeries(string nif, XElement r, List<SeriesEntry> found)
    {
        SeriesEntry entry = this.ActiveSeries(nif, r);
        Need(r, "motivo", "declaracaoNaoEmissao");
        if (r.V("declaracaoNaoEmissao") is not ("true" or "1"))
        {
            throw new Refusal("-1", "A anulação exige a declaração de que não foram emitidos documentos na série.");
        }

        if (this.documents.Values.Any(d => d.SeriesCode == entry.Code))
        {
            throw new Refusal("-5", $"A série {entry.Id} tem documentos comunicados: só pode ser finalizada.");
        }

        (entry.State, entry.Reason) = ("N", r.V("motivo"));
        found.Add(entry);
        return $"Série {entry.Id} anulada com sucesso.";
    }

    private string QuerySeries(string nif, XElement r, List<SeriesEntry> found)
    {
        DateTime? from = r.V("dataRegistoDe") == null ? null : Date(r, "dataRegistoDe");
        DateTime? until = r.V("dataRegistoAte") == null ? null : Date(r, "dataRegistoAte");
        found.AddRange(this.series.Values.Where(s => s.Nif == nif
            && Matches(r, "serie", s.Id) && Matches(r, "tipoSerie", s.SeriesType) && Matches(r, "classeDoc", s.DocClass) && Matches(r, "tipoDoc", s.DocType)
            && Matches(r, "codValidacaoSerie", s.Code) && Matches(r, "estado", s.State) && Matches(r, "meioProcessamento", s.Processing)
            && (from == null || s.Registered.Date >= from.Value.Date) && (until == null || s.Registered.Date <= until.Value.Date)));
        return $"Foram encontradas {found.Count} séries.";
    }

    private SeriesEntry ActiveSeries(string nif, XElement r)
    {
        Need(r, "serie", "classeDoc", "tipoDoc", "codValidacaoSerie");
        if (!this.series.TryGetValue($"{nif}|{r.V("serie")}|{r.V("classeDoc")}|{r.V("tipoDoc")}", out SeriesEntry entry) || !Same(entry.Code, r.V("codValidacaoSerie")))
        {
            throw new Refusal("-4", $"Não existe a série {r.V("serie")} do tipo {r.V("tipoDoc")} com o código de validação {r.V("codValidacaoSerie")} para o NIF {nif}.");
        }

        return entry.State == "A" ? entry : throw new Refusal("-5", $"A série {entry.Id} já está {(entry.State == "F" ? "finalizada" : "anulada")}.");
    }

    private string RegisterDocument(string nif, XElement r, Kind kind)
    {
        Need(r, "AuditFileVersion", "TaxEntity", "SoftwareCertificateNumber", kind.Data);
        XElement data = r.C(kind.Data);
        Need(data, kind.No, "ATCUD", kind.Date, kind.Type, "CustomerTaxID", "CustomerTaxIDCountry", "DocumentStatus", "SystemEntryDate", "LineSummary", "DocumentTotals");
        Need(data, kind.Hash ? new[] { "HashCharacters" } : Array.Empty<string>());
        Need(data.C("DocumentStatus"), kind.Status, kind.Status + "Date");
        Need(data.C("DocumentTotals"), "TaxPayable", "NetTotal", "GrossTotal");
        foreach (XElement line in data.Elements("LineSummary"))
        {
            Need(line, "DebitCreditIndicator", "Tax");
            Need(line.C("Tax"), "TaxType", "TaxCountryRegion", "TaxCode");
        }

        if (Same(data.V("CustomerTaxIDCountry"), "PT") && !Nif.Valid(data.V("CustomerTaxID")))
        {
            throw new Refusal("-2", $"NIF do adquirente inválido: {data.V("CustomerTaxID")}.");
        }

        string number = data.V(kind.No), key = $"{nif}|{kind.Name}|{number}";
        (string seriesId, long sequenceNo) = ParseNumber(number);
        string seriesCode = this.CheckAtcud(nif, data.V("ATCUD"), data.V(kind.Type), seriesId, sequenceNo);
        if (this.documents.ContainsKey(key))
        {
            throw new Refusal("-3", $"O documento {number} já está registado.");
        }

        this.documents[key] = new DocumentEntry
        {
            Number = sequenceNo, Date = data.V(kind.Date), Type = data.V(kind.Type), SeriesCode = seriesCode,
            Status = data.C("DocumentStatus").V(kind.Status),
        };
        return $"Documento {number} registado com sucesso.";
    }

    private string DeleteDocuments(string nif, XElement r, Kind kind)
    {
        Need(r, "documentsList", "reason");
        List<XElement> headers = r.C("documentsList").Elements(kind.Item).ToList();
        if (headers.Count == 0)
        {
            throw new Refusal("-1", $"A lista de documentos não tem nenhum elemento {kind.Item}.");
        }

        List<string> keys = headers.Select(h => this.RegisteredDocument(nif, h, kind).Key).ToList();
        keys.ForEach(k => this.documents.Remove(k));
        return $"{keys.Count} documento(s) eliminado(s) com sucesso.";
    }

    private string ChangeDocument(string nif, XElement r, Kind kind)
    {
        Need(r, kind.Header, kind.Status);
        Need(r.C(kind.Status), kind.Status, kind.Status + "Date");
        DocumentEntry entry = this.RegisteredDocument(nif, r.C(kind.Header), kind).Entry;
        string status = r.C(kind.Status).V(kind.Status);
        if (entry.Status == status)
        {
            throw new Refusal("-5", $"O documento {r.C(kind.Header).V(kind.No)} já tem o estado {status}.");
        }

        entry.Status = status;
        return $"Estado do documento {r.C(kind.Header).V(kind.No)} alterado para {status}.";
    }

    private (string Key, DocumentEntry Entry) RegisteredDocument(string nif, XElement header, Kind kind)
    {
        Need(header, kind.No, kind.Date, kind.Type);
        string key = $"{nif}|{kind.Name}|{header.V(kind.No)}";
        if (!this.documents.TryGetValue(key, out DocumentEntry entry) || entry.Date != header.V(kind.Date) || entry.Type != header.V(kind.Type))
        {
            throw new Refusal("-4", $"Não está registado o documento {header.V(kind.No)} de {header.V(kind.Date)} do tipo {header.V(kind.Type)}.");
        }

        return (key, entry);
    }

    // "0" is accepted as the ATCUD of a document outside a communicated series; any other ATCUD is
    // "<validation code>-<number>" of an active series of this NIF, type and series identifier.
    private string CheckAtcud(string nif, string atcud, string docType, string seriesId, long number)
    {
        if (atcud == "0")
        {
            return null;
        }

        int dash = atcud.LastIndexOf('-');
        SeriesEntry entry = dash < 1 ? null : this.series.Values.FirstOrDefault(s => s.Nif == nif && Same(s.Code, atcud[..dash]));
        if (entry == null || atcud[(dash + 1)..] != number.ToString(CultureInfo.InvariantCulture) || !Same(entry.Id, seriesId) || !Same(entry.DocType, docType)
            || entry.State == "N" || number < entry.First || (entry.State == "F" && number > entry.Last))
        {
            throw new Refusal("-7", $"O ATCUD {atcud} não corresponde ao documento {docType} {seriesId}/{number} de uma série registada e ativa.");
        }

        return entry.Code;
    }

    private string RegisterMovement(string nif, XElement r)
    {
        Need(r, "TaxRegistrationNumber", "CompanyName", "CompanyAddress", "DocumentNumber", "MovementStatus", "MovementDate", "MovementType", "AddressFrom", "MovementStartTime", "Line");
        Issuer(nif, r, "TaxRegistrationNumber");
        foreach (XElement address in new[] { r.C("CompanyAddress"), r.C("AddressFrom"), r.C("AddressTo"), r.C("CustomerAddress") }.Where(a => a != null))
        {
            Need(address, "Addressdetail", "City", "PostalCode", "Country");
        }

        string party = r.V("CustomerTaxID") ?? r.V("SupplierTaxID");
        if (party == null)
        {
            throw new Refusal("-1", "Campo obrigatório em falta: CustomerTaxID ou SupplierTaxID.");
        }

        if (Same(r.C("CustomerAddress").V("Country") ?? "PT", "PT") && !Nif.Valid(party))
        {
            throw new Refusal("-2", $"NIF do destinatário inválido: {party}.");
        }

        string number = r.V("DocumentNumber");
        _ = ParseNumber(number);
        DateTime start = Date(r, "MovementStartTime");
        if (start < DateTime.Now.AddMinutes(-10) || (r.V("MovementEndTime") != null && Date(r, "MovementEndTime") < start))
        {
            throw new Refusal("-1", "O início do transporte não pode ser anterior à comunicação, nem o fim anterior ao início.");
        }

        foreach (XElement line in r.Elements("Line"))
        {
            Need(line, "ProductDescription", "Quantity", "UnitOfMeasure", "UnitPrice");
        }

        string key = $"{nif}|{number}";
        if (this.movements.TryGetValue(key, out string existing))
        {
            throw new Refusal("-3", $"O documento {number} já foi comunicado (código {existing}).");
        }

        return this.movements[key] = Derive($"{key}|{++this.sequence}", 9, "0123456789");
    }

    private TaxFreeEntry SubmitTaxFree(string nif, XElement r)
    {
        Need(r, "RequestHeader", "TaxFreeComm");
        XElement header = r.C("RequestHeader"), comm = r.C("TaxFreeComm");
        Need(header, "SoftwareProvider", "RequesterTaxID");
        Need(header.C("SoftwareProvider"), "ProductCompanyTaxID", "SoftwareCertificateNumber");
        Issuer(nif, header, "RequesterTaxID");
        Need(comm, "Seller", "Invoices", "Refund");
        Need(comm.C("Seller"), "TaxRegistrationNumber", "BusinessName");
        Need(comm.C("Refund"), "CalculatedTaxTotal");
        string seller = comm.C("Seller").V("TaxRegistrationNumber");
        if (!Nif.Valid(seller))
        {
            throw new Refusal("-2", $"NIF do vendedor inválido: {seller}.");
        }

        string buyerDocument;
        if (comm.C("Buyer") is XElement buyer)
        {
            Need(buyer, "Name", "IdentityDoc", "ResidenceCountryCode", "BirthDate");
            Need(buyer.C("IdentityDoc"), "Type", "Number", "CountryCode");
            if (EuCountries.Contains(buyer.V("ResidenceCountryCode").ToUpperInvariant()))
            {
                throw new Refusal("-1", $"O viajante tem de residir fora da União Europeia (país de residência {buyer.V("ResidenceCountryCode")}).");
            }

            buyerDocument = buyer.C("IdentityDoc").V("Number");
        }
        else
        {
            XElement previous = comm.C("PreviousTaxFreeComm") ?? throw new Refusal("-1", "Campo obrigatório em falta: Buyer ou PreviousTaxFreeComm.");
            Need(previous, "TaxFreeCommCode", "IdentityDocNumber");
            if (!this.taxFree.TryGetValue(previous.V("TaxFreeCommCode"), out TaxFreeEntry earlier) || earlier.BuyerDocument != previous.V("IdentityDocNumber"))
            {
                throw new Refusal("-4", $"Não existe a comunicação {previous.V("TaxFreeCommCode")} do viajante com o documento {previous.V("IdentityDocNumber")}.");
            }

            buyerDocument = earlier.BuyerDocument;
        }

        Need(comm.C("Invoices"), "NumberOfEntries", "InvoicesList");
        List<XElement> invoices = comm.C("Invoices").C("InvoicesList").Elements("Invoice").ToList();
        if (invoices.Count == 0 || comm.C("Invoices").V("NumberOfEntries") != invoices.Count.ToString(CultureInfo.InvariantCulture))
        {
            throw new Refusal("-1", $"NumberOfEntries ({comm.C("Invoices").V("NumberOfEntries")}) não corresponde às {invoices.Count} faturas enviadas.");
        }

        List<string> numbers = new();
        foreach (XElement invoice in invoices)
        {
            Need(invoice, "InvoiceIdentifiers", "InvoiceType", "InvoiceDate", "GrossTotal", "InvoiceLinesList");
            Need(invoice.C("InvoiceIdentifiers"), "InvoiceNo");
            List<XElement> lines = invoice.C("InvoiceLinesList").Elements("InvoiceLine").ToList();
            lines.ForEach(line => Need(line, "ProductClass", "ProductDescription", "Quantity", "TaxBaseTotal"));
            string number = invoice.C("InvoiceIdentifiers").V("InvoiceNo");
            TaxFreeEntry other = this.taxFree.Values.FirstOrDefault(t => t.Seller == seller && t.Annulled == null && t.Invoices.Contains(number));
            if (lines.Count == 0 || other != null)
            {
                throw new Refusal(other == null ? "-1" : "-3", other == null ? $"A fatura {number} não tem linhas." : $"A fatura {number} já consta da comunicação {other.Code}.");
            }

            numbers.Add(number);
        }

        string code = "TF" + Derive($"{seller}|{string.Join(",", numbers)}|{++this.sequence}", 10, Letters);
        TaxFreeEntry entry = new()
        {
            Code = code, Requester = nif, Seller = seller, BuyerDocument = buyerDocument, Invoices = numbers,
            QrCode = $"A:{seller}*B:{code}*C:{buyerDocument}*D:{DateTime.Now:yyyyMMdd}*E:{comm.C("Refund").V("CalculatedTaxTotal")}",
        };
        return this.taxFree[code] = entry;
    }

    private TaxFreeEntry AnnulTaxFree(string nif, XElement r)
    {
        Need(r, "RequesterTaxID", "TaxFreeCommCode");
        Issuer(nif, r, "RequesterTaxID");
        if (!this.taxFree.TryGetValue(r.V("TaxFreeCommCode"), out TaxFreeEntry entry) || entry.Requester != nif)
        {
            throw new Refusal("-4", $"Não existe a comunicação {r.V("TaxFreeCommCode")} do NIF {nif}.");
        }

        entry.Annulled = entry.Annulled == null ? DateTime.Now : throw new Refusal("-5", $"A comunicação {entry.Code} já foi anulada.");
        return entry;
    }

    // The NIF named in the request must be valid and be the authenticated user's.
    private static void Issuer(string nif, XElement parent, string field)
    {
        Need(parent, field);
        string value = parent.V(field);
        if (!Nif.Valid(value))
        {
            throw new Refusal("-2", $"NIF inválido em {field}: {value}.");
        }

        if (value != nif)
        {
            throw new Refusal("-6", $"O NIF {value} não é o do utilizador autenticado ({nif}).");
        }
    }

    private static (string Series, long Number) ParseNumber(string number)
    {
        Match match = DocumentNo.Match(number);
        return match.Success
            ? (match.Groups[2].Value, long.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture))
            : throw new Refusal("-1", $"Número de documento inválido: '{number}' (esperado 'TIPO SÉRIE/NÚMERO').");
    }

    private static void Need(XElement parent, params string[] names)
    {
        foreach (string name in names)
        {
            XElement child = parent.C(name);
            if (child == null || (!child.HasElements && string.IsNullOrWhiteSpace(child.Value)))
            {
                throw new Refusal("-1", $"Campo obrigatório em falta: {parent?.Name.LocalName}/{name}.");
            }
        }
    }

    private static long Number(XElement parent, string name)
    {
        return long.TryParse(parent.V(name), NumberStyles.None, CultureInfo.InvariantCulture, out long value) ? value : throw new Refusal("-1", $"Número inválido em {name}: {parent.V(name)}.");
    }

    private static DateTime Date(XElement parent, string name)
    {
        try
        {
            return XmlConvert.ToDateTime(parent.V(name), XmlDateTimeSerializationMode.Local);
        }
        catch (FormatException)
        {
            throw new Refusal("-1", $"Data inválida em {name}: {parent.V(name)}.");
        }
    }

    private static bool Matches(XElement filter, string name, string value) => filter.V(name) == null || Same(filter.V(name), value);

    private static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    private static string Now() => Xml(DateTime.Now);

    private static string Xml(DateTime time) => time.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);

    private static string Derive(string text, int length, string alphabet)
    {
        return new string(SHA256.HashData(Encoding.UTF8.GetBytes(text)).Take(length).Select(b => alphabet[b % alphabet.Length]).ToArray());
    }

    private sealed record Kind(string Name, string Data, string No, string Date, string Type, string Status, string Header, string Item, bool Hash);

    private sealed class SeriesEntry
    {
        public string Nif, Id, SeriesType, DocClass, DocType, Certificate, Processing, Code, State, Reason;
        public long First;
        public long? Last;
        public DateTime Start, Registered;

        public XElement ToXml() => new("infoSerie",
            new XElement("serie", this.Id), new XElement("tipoSerie", this.SeriesType), new XElement("classeDoc", this.DocClass),
            new XElement("tipoDoc", this.DocType), new XElement("numInicialSeq", this.First), new XElement("dataInicioPrevUtiliz", this.Start.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)),
            this.Last == null ? null : new XElement("seqUltimoDocEmitido", this.Last), new XElement("codValidacaoSerie", this.Code),
            new XElement("dataRegisto", Xml(this.Registered)), new XElement("estado", this.State), new XElement("numCertSWFatur", this.Certificate),
            new XElement("meioProcessamento", this.Processing), this.Reason == null ? null : new XElement("justificacao", this.Reason));
    }

    private sealed class DocumentEntry
    {
        public string Date, Type, Status, SeriesCode;
        public long Number;
    }

    private sealed class TaxFreeEntry
    {
        public string Code, Requester, Seller, BuyerDocument, QrCode;
        public List<string> Invoices;
        public DateTime? Annulled;
    }
}

/// <summary>A request the service answers with an error code and message instead of a result.</summary>
internal sealed class Refusal(string code, string message) : Exception(message)
{
    public string Code { get; } = code;
}

/// <summary>A request the service answers with a SOAP fault.</summary>
internal sealed class SoapFault(XName code, string message) : Exception(message)
{
    public XName FaultCode { get; } = code;
}

internal static class Soap
{
    public static readonly XNamespace Envelope = "http://schemas.xmlsoap.org/soap/envelope/";
    private static readonly XNamespace Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
    private static readonly XNamespace Wsu = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";

    /// <summary>The one user and password the services accept (given at start); null accepts none.</summary>
    public static (string User, string Password) Accepted;

    /// <summary>Reads the envelope, checks the UsernameToken, and writes the operation's answer or a fault.</summary>
    public static async Task Serve(HttpContext context, Func<string, XElement, XElement> operation)
    {
        XElement answer;
        try
        {
            XDocument request = await XDocument.LoadAsync(context.Request.Body, LoadOptions.None, context.RequestAborted);
            XElement body = request.Root?.Name == Envelope + "Envelope" ? request.Root.Element(Envelope + "Body")?.Elements().FirstOrDefault() : null;
            answer = operation(Authenticate(request.Root?.Element(Envelope + "Header")), body ?? throw new SoapFault(Envelope + "Client", "O pedido não é um envelope SOAP 1.1 com corpo."));
            context.Response.StatusCode = 200;
        }
        catch (Exception exception) when (exception is SoapFault or XmlException)
        {
            XName code = (exception as SoapFault)?.FaultCode ?? Envelope + "Client";
            string prefix = code.Namespace == Wsse ? "wsse" : "soap";
            answer = new XElement(Envelope + "Fault", new XAttribute(XNamespace.Xmlns + "wsse", Wsse),
                new XElement("faultcode", prefix + ":" + code.LocalName), new XElement("faultstring", (exception is XmlException ? "XML inválido: " : string.Empty) + exception.Message));
            context.Response.StatusCode = 500;
        }

        context.Response.ContentType = "text/xml; charset=utf-8";
        XElement envelope = new(Envelope + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Envelope), new XElement(Envelope + "Body", answer));
        await context.Response.WriteAsync(envelope.ToString(SaveOptions.DisableFormatting), context.RequestAborted);
    }

    public static SoapFault Unknown(XElement request) => new(Envelope + "Client", $"Operação desconhecida neste serviço: {request.Name}.");

    /// <summary>Returns the NIF of the user named in the wsse:UsernameToken ("NIF" or "NIF/subuser").</summary>
    private static string Authenticate(XElement header)
    {
        XElement token = header?.Element(Wsse + "Security")?.Element(Wsse + "UsernameToken");
        string user = token?.Element(Wsse + "Username")?.Value.Trim();
        // Only the presence of Nonce and Created is checked here. In the AT's own scheme, the
        // Nonce carries a per-request symmetric key encrypted with the AT public key, and Password
        // and Created are encrypted with that key. This stub neither decrypts those values nor
        // checks how recent Created is.
        if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(token.Element(Wsse + "Password")?.Value)
            || string.IsNullOrEmpty(token.Element(Wsse + "Nonce")?.Value) || string.IsNullOrEmpty(token.Element(Wsu + "Created")?.Value))
        {
            throw new SoapFault(Wsse + "FailedAuthentication", "Credenciais em falta: o pedido tem de trazer wsse:UsernameToken com utilizador, senha, nonce e data de criação.");
        }

        string[] parts = user.Split('/');
        if (parts.Length > 2 || !Nif.Valid(parts[0]) || (parts.Length == 2 && (parts[1].Length == 0 || !parts[1].All(char.IsAsciiDigit))))
        {
            throw new SoapFault(Wsse + "FailedAuthentication", $"Utilizador inválido: '{user}' (NIF ou NIF/subutilizador).");
        }

        // The password is compared as plain text with the --password value. A client that encrypts
        // the password per request, as the AT receives it, sends different text each time, so it
        // gets FailedAuthentication here.
        if (Accepted.User == null || user != Accepted.User || token.Element(Wsse + "Password").Value != Accepted.Password)
        {
            throw new SoapFault(Wsse + "FailedAuthentication", "The security token could not be authenticated or authorized");
        }

        return parts[0];
    }
}

internal static class Nif
{
    /// <summary>Nine digits, a known first digit (not 0, nor 4 other than 45) and the modulo-11 check digit.</summary>
    public static bool Valid(string nif)
    {
        if (nif == null || nif.Length != 9 || !nif.All(char.IsAsciiDigit) || nif[0] == '0' || (nif[0] == '4' && nif[1] != '5'))
        {
            return false;
        }

        int sum = 0;
        for (int i = 0; i < 8; i++)
        {
            sum += (nif[i] - '0') * (9 - i);
        }

        int check = 11 - (sum % 11);
        return nif[8] - '0' == (check >= 10 ? 0 : check);
    }
}

internal static class XmlReading
{
    /// <summary>The child of that local name (the proxies send children unqualified).</summary>
    public static XElement C(this XElement parent, string name) => parent?.Elements().FirstOrDefault(e => e.Name.LocalName == name);

    /// <summary>The trimmed text of that child, or null when it is absent or empty.</summary>
    public static string V(this XElement parent, string name)
    {
        string value = parent.C(name)?.Value.Trim();
        return string.IsNullOrEmpty(value) ? null : value;
    }
}
