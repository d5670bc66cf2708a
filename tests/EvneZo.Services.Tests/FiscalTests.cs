/*
 * Tests the fiscal communication service end to end against a local ATServer Stub process. xUnit
 * builds a new instance for each fact, so each test gets its own stub, started with the account
 * Nif/1 and password "segredo". The test and production addresses of all four ATSettings endpoints
 * point at that stub before the service is resolved, and Dispose stops it. The helper factories
 * build credentials, organisations, series, documents, movements and tax-free forms. Their random
 * codes keep repeated sends from clashing with what the stub already holds. The last test starts a
 * second stub for the demo organisation's account and redirects only the invoice endpoint to it.
 */
using System.Security.Cryptography;
using EvneZo.AT.Client;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.ViewModels;
using TransportDocument = EvneZo.Models.WebServiceAT.TransportDocument;
using TransporteAddress = EvneZo.Models.WebServiceAT.TransporteAddress;
using TransporteDocumentLine = EvneZo.Models.WebServiceAT.TransporteDocumentLine;
using Xunit;

namespace EvneZo.App.Tests;

/// <summary>
/// The tax authority's services (series, e-Fatura, transport documents, e-TaxFree) reached through
/// FiscalComunicationService, with the AT stand-in in their place.
/// </summary>
public sealed class FiscalTests : IDisposable
{
    /// <summary>
    /// This is the stub's account (with "/1"), the organisation TaxID and, through int.Parse, the
    /// movement's TaxRegistrationNumber, so it must stay all digits.
    /// </summary>
    private const string Nif = "599999993";
    private readonly Stub server;
    private readonly IFiscalComunicationService service;

    public FiscalTests()
    {
        // Only the getter's side effect matters here; it runs before ATSettings is set and
        // App.Resolve is called.
        _ = App.Instance;
        // The doubled braces leave a literal "{port}" in the arguments. User and password must
        // match the defaults in Fiscal().
        server = new Stub("ATServer", $"--urls http://127.0.0.1:{{port}} --user {Nif}/1 --password segredo");
        // Both the test and production addresses are set, so the calls reach the stub whichever
        // address the service picks.
        ATSettings.SeriesTest = ATSettings.SeriesProduction = server.Url + "/SeriesWSService";
        ATSettings.FaturasTest = ATSettings.FaturasProduction = server.Url + "/fews/faturas";
        ATSettings.TransportTest = ATSettings.TransportProduction = server.Url + "/sgdtws/documentosTransporte";
        ATSettings.ETaxFreeTest = ATSettings.ETaxFreeProduction = server.Url + "/eTaxFree/TaxFreeService";
        // This is resolved only after every address has been redirected.
        service = App.Resolve<IFiscalComunicationService>();
    }

    public void Dispose() => server.Dispose();

    /// <summary>
    /// The password is stored protected, as a saved configuration would hold it. Transport
    /// communication is on because GetStockMovement returns null without it, as the transport test
    /// shows. Passing another user lets a test log in with an account the stub rejects.
    /// </summary>
    private static FiscalComunication Fiscal(string user = Nif + "/1") => new()
    {
        UserID = user, UserPass = App.Resolve<IHashService>().ProtectString("segredo", false), ComunicateTransportDocuments = true,
    };

    private static Organization Organization(string nif = Nif) => new() { TaxID = nif, BusinessName = "Loja Teste, Lda" };

    /// <summary>
    /// The code is "S" plus 8 upper-case hex characters, new on each call, so every series is
    /// unknown to the stub. StartDate is a minute ahead.
    /// </summary>
    private static BillingNumber Series(DocumentType type) => new()
    {
        Code = "S" + Guid.NewGuid().ToString("N")[..8].ToUpperInvariant(), DocumentTypeId = (int)type, StartDate = DateTime.Now.AddMinutes(1),
    };

    /// <summary>
    /// The totals agree: 10 at 23% gives 2.3 VAT and 12.3 in total. ATCUD stays "0" unless a test
    /// sets it, and HashString is 40 characters.
    /// </summary>
    private static DocumentHeader Document(DocumentType type, BillingNumber series, string customer = "999999990") => new()
    {
        TypeId = type, BillingNumber = series, Number = 1, ATCUD = "0", Status = DocumentStatus.Normal, Organization = Organization(),
        CustomerTaxID = customer, CustomerCountry = "PT", DocumentDate = DateTime.Today, SystemEntryDate = DateTime.Now, SystemModifiedDate = DateTime.Now,
        HashString = new string('h', 20) + new string('k', 20), Total = 12.3m, AffectedValue = 10, VATValue = 2.3m,
        DocumentLines = { new DocumentLine { LineDate = DateTime.Today, VatCode = "NOR", VatRegionId = 1, VATPercentage = 23, UnitPrice = 10, Quantity = 1 } },
    };

    /// <summary>
    /// DocumentNumber is "GT G", 6 random hex characters and "/1", so each movement is new. The
    /// start time is five minutes ahead, and one address serves all four roles.
    /// </summary>
    private static TransportDocument Movement(string customer)
    {
        TransporteAddress address = new() { AddressDetail = "Rua Nova 1", City = "Lisboa", PostalCode = "1000-001", Country = "PT" };
        return new TransportDocument
        {
            TaxRegistrationNumber = int.Parse(Nif), CompanyName = "Loja Teste, Lda", DocumentNumber = "GT G" + Guid.NewGuid().ToString("N")[..6] + "/1",
            MovementStatus = "N", MovementType = "GT", MovementDate = DateTime.Today, MovementStartTime = DateTime.Now.AddMinutes(5), CustomerTaxID = customer,
            CompanyAddress = address, AddressFrom = address, AddressTo = address, CustomerAddress = address,
            Lines = new TransporteDocumentLine[] { new() { ProductDescription = "Cadeira", Quantity = 2, UnitOfMeasure = "UN", UnitPrice = 15 } },
        };
    }

    /// <summary>
    /// The random card number makes each form new to the stub. Its one line is 23% of 100, giving
    /// 23.
    /// </summary>
    private static ETaxFree TaxFree() => new()
    {
        TravelerName = "John Smith", TravelerCardType = "PASSAPORTE", TravelerCardNumber = "P" + Guid.NewGuid().ToString("N")[..7], TravelerCardCountry = "US", TravelerResidenceCountry = "US",
        TravelerBirthdate = new DateTime(1980, 5, 1),
        Lines = new[] { new ETaxFreeLine { ProductClass = "VES", ProductDescription = "Casaco", Quantity = 1, TaxBaseTotal = 100, TaxPercentage = 23, TaxAmount = 23 } },
    };

    [Fact]
    public async Task A_new_series_saved_on_the_billing_numbers_page_is_registered_and_an_invoice_with_its_ATCUD_is_accepted()
    {
        // This test covers the whole path: database, sign-in, page save, then invoice
        // registration.
        var db = App.Resolve<IDatabaseRepository>();
        // An empty string from the demo seeding means it succeeded.
        Assert.Equal(string.Empty, await db.InitDatabaseTrainingModeAsync("demo:loja@pos-demo.example"));
        await new LoginPageViewModel { Username = "admin", Password = "x" }.LoginCommand.ExecuteAsync(null);
        FiscalComunication fiscal = Fiscal();
        (fiscal.Id, fiscal.OrganizationId, fiscal.ComunicateBillingNumbers) = (1, 1, true);
        // With ComunicateBillingNumbers on, saving the series on the page is expected to register
        // it and store the code the server returns.
        db.UpdateFiscalComunication(fiscal);
        // A new series as the server sends it, without a validation code; the user saves it on the page.
        BillingNumber series = Series(DocumentType.FT);
        (series.Id, series.DeviceId, series.OrganizationId, series.DemoMode, series.IsActive, series.EndDate) = (20, 1, 1, true, true, DateTime.Today.AddYears(1));
        // The series is loaded as billing data from the server would load it, and it has no ATCode
        // yet.
        await db.InitDbBillingDataAsync(new BillingData { BillingNumber = new[] { series } }, false);
        var page = new BillingNumbersPageViewModel();
        await page.OnInitAsync(null);
        page.SelectedRecord = page.Records.Single(b => b.Id == series.Id);
        await page.SaveCommand.ExecuteAsync(null);
        series = db.GetBillingNumber(series.Id);
        // The stored code is exactly 8 upper-case letters or digits.
        Assert.Matches("^[A-Z0-9]{8}$", series.ATCode);

        // An invoice of the series carries the code in its ATCUD (as saving sets it), which the AT matches to the series.
        DocumentHeader invoice = Document(DocumentType.FT, series);
        // The ATCUD is built from the series' registered code. The stub matches an invoice to its
        // series through it.
        invoice.ATCUD = invoice.GetATCUD();
        ResponseType sent = await service.RegisterInvoiceAsync(invoice, Fiscal(), false, false);
        // The stub's Mensagem is the failure text, so a refusal shows its reason.
        Assert.True(sent.CodigoResposta == 0, sent.Mensagem);
        // The same invoice a second time is refused as already registered.
        Assert.Equal(-3, (await service.RegisterInvoiceAsync(invoice, Fiscal(), false, false)).CodigoResposta);
    }

    [Fact]
    public async Task A_transport_document_gets_its_AT_code()
    {
        DocumentHeader document = Document(DocumentType.GT, Series(DocumentType.GT));
        // This sets the model's own TransportDocument, not the WebServiceAT type aliased at the
        // top.
        document.Transport = new Models.TransportDocument();
        TransportDocument movement = Movement("999999990");
        var answer = await service.SendTransportDocumentAsync(document, Fiscal(), movement, false, false);
        // ReturnCode "0" is success, and the AT code that comes back is nine digits.
        Assert.Equal("0", answer.ResponseStatus[0].ReturnCode);
        Assert.Matches("^\\d{9}$", answer.ATDocCodeID);
        // Without transport communication turned on, no movement is built and nothing is sent.
        var off = Fiscal();
        off.ComunicateTransportDocuments = false;
        // GetStockMovement is called on the concrete service with the same document and movement,
        // but with transport communication off.
        Assert.Null(((Services.FiscalComunicationService)service).GetStockMovement(document, off, movement));
    }

    [Fact]
    public async Task An_eTaxFree_form_is_registered_and_keeps_its_code_and_QR_code()
    {
        ETaxFree form = TaxFree();
        // The document and organisation are new builds. Only the form's random card number keeps
        // it unseen by the stub.
        ETaxFree answer = await service.SendETaxFreeAsync(Fiscal(), form, Document(DocumentType.FT, Series(DocumentType.FT)), Organization(), false);
        Assert.True(answer.ReturnCode == "0", answer.ReturnMessage);
        Assert.StartsWith("TF", answer.TaxFreeCommCode);
        // The QR code must carry the communication code after "B:".
        Assert.Contains("B:" + answer.TaxFreeCommCode, answer.QrCode);
        // A form with a QR code was already registered: it is returned as it is, not sent again.
        answer.ReturnCode = "unchanged";
        // Resending the answered form with a null document returns its own values. The changed
        // ReturnCode coming back shows no new answer replaced it.
        Assert.Equal("unchanged", (await service.SendETaxFreeAsync(Fiscal(), answer, null, Organization(), false)).ReturnCode);
    }

    [Fact]
    public async Task An_invalid_tax_number_gets_the_AT_error_answer()
    {
        // The account's NIF part is 123456780, and the stub refuses the login with a message
        // starting "Utilizador inválido".
        var series = await service.RegisterBillingNumberAsync(Series(DocumentType.FT), "SI", "1", Fiscal("123456780/1"), false);
        Assert.StartsWith("Utilizador inválido", series.infoResultOper.msgResultOper);

        // Here the login is valid and only the customer's tax number is bad. RegisterInvoiceAsync
        // gives -2.
        Assert.Equal(-2, (await service.RegisterInvoiceAsync(Document(DocumentType.FT, Series(DocumentType.FT), "123456780"), Fiscal(), false, false)).CodigoResposta);

        DocumentHeader document = Document(DocumentType.GT, Series(DocumentType.GT));
        document.Transport = new Models.TransportDocument();
        // The bad number is the movement's customer, and transport gives the same -2, as a string.
        Assert.Equal("-2", (await service.SendTransportDocumentAsync(document, Fiscal(), Movement("123456780"), false, false)).ResponseStatus[0].ReturnCode);

        ETaxFree form = await service.SendETaxFreeAsync(Fiscal(), TaxFree(), Document(DocumentType.FT, Series(DocumentType.FT)), Organization("123456780"), false);
        // Here it is the organisation's tax number. A refused form keeps no communication code.
        Assert.Equal("-2", form.ReturnCode);
        Assert.Null(form.TaxFreeCommCode);
    }

    [Fact]
    public async Task An_issued_invoice_signed_with_another_key_is_kept_back_with_the_hash_error()
    {
        // A throwaway signing key: it doesn't match the product's public key, so the hash check fails.
        string key = Path.Combine(App.Instance.Home, "Documents", "EvneZo ERP", "signature.key");
        // The key file is only written when missing. An existing key at that path is reused.
        if (!File.Exists(key))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(key)!);
            using var rsa = RSA.Create(1024);
            File.WriteAllText(key, rsa.ExportRSAPrivateKeyPem());
        }
        var db = App.Resolve<IDatabaseRepository>();
        var cache = App.Resolve<ICacheService>();
        Assert.Equal(string.Empty, await db.InitDatabaseTrainingModeAsync("demo:loja@pos-demo.example"));
        // Unlike the first test, this one signs in through App.SignInAsync and takes the
        // organisation and user from the cache.
        await App.SignInAsync();
        // ComunicateBillingDocumentsFrom is one second back, so the invoice added below falls
        // inside the window the sync sends. ProtectString is called here without its second
        // argument, unlike in Fiscal().
        var fiscal = new FiscalComunication
        {
            Id = 1, OrganizationId = cache.Organization.Id, ComunicateBillingDocuments = true, ComunicateBillingDocumentsFrom = DateTime.Now.AddSeconds(-1),
            UserID = cache.Organization.TaxID + "/1", UserPass = App.Resolve<IHashService>().ProtectString("segredo"),
        };
        db.UpdateFiscalComunication(fiscal);
        // The demo organisation's own AT account.
        using var at = new Stub("ATServer", $"--urls http://127.0.0.1:{{port}} --user {fiscal.UserID} --password segredo");
        // Only the invoice endpoints move to this stub.
        ATSettings.FaturasTest = ATSettings.FaturasProduction = at.Url + "/fews/faturas";

        var number = db.GetBillingNumbersActive(type: DocumentType.FT).First();
        var customer = db.GetDefaultCustomer();
        var line = new DocumentLine { LineDate = DateTime.Now, Quantity = 1, UserId = cache.CurrentUser.UserId };
        // The line is filled by ref from the first product, the VAT rates and the tax exemptions,
        // priced for the default customer.
        DocumentLine.GetProductBillingInfoForCustomer(ref line, customer, (await db.ProductsGetAsync(0, 1, null, 0, 0, null)).Data.First(), db.GetVats(), db.TaxExemptionsGet(), null, DocumentType.FT);
        var invoice = new DocumentHeader
        {
            TypeId = DocumentType.FT, BillingNumber = number, BillingNumberId = number.Id, Customer = customer, CustomerId = customer.Id, CustomerDeviceId = customer.DeviceId,
            CustomerName = customer.Name, CustomerTaxID = customer.TaxRegistrationNumber, CustomerCountry = "PT", IsTaxIncluded = true, DecimalPlaces = 2, DecimalPlacesTaxes = 2,
            Status = DocumentStatus.Normal, DocumentDate = DateTime.Now, DocumentLines = { line },
        };
        // Totals are computed before saving. AddBillingDocumentAsync returns an empty string on
        // success.
        invoice.UpdateTotalsSummary();
        Assert.Equal(string.Empty, await db.AddBillingDocumentAsync(invoice));

        // The sync refuses the invoice on its signature check and stores the answer with code -1.
        // Its message ends with the document's series code and number.
        await App.Resolve<IDataSyncService>().SyncBillingDocumentsAT();
        var (code, _, message, _) = await db.GetRegisterInvoiceResponse(invoice.Id, invoice.DeviceId);
        Assert.Equal(-1, code);
        Assert.EndsWith($" -> Erro dados: A assinatura do documento FT {number.Code}/{invoice.Number} é inválida.", message);
        // The stand-in never got it: the same invoice sent to it now is registered as new.
        var pending = (await db.GetBillingDocumentsToComunicate(fiscal)).Single(d => d.Id == invoice.Id && d.DeviceId == invoice.DeviceId);
        // Sent directly, without the sync's signature check, it is accepted as new, so the sync
        // never sent it.
        var sent = await service.RegisterInvoiceAsync(pending, fiscal, false, false);
        Assert.True(sent.CodigoResposta == 0, sent.Mensagem);
    }
}
