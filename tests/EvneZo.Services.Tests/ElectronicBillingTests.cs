/*
 * Sends a newly saved invoice out as CIUS-PT UBL. A signing key is made if missing, a broker
 * process is started on a local port, and the training database is signed into and given a broker
 * link to that process. An FT invoice is built from the first active series, the default customer
 * and the first product. It is saved, then written to an XML file and posted. The id in the XML
 * and the document named in the broker's reply must both equal the invoice's SAF-T id.
 */
using System.Security.Cryptography;
using System.Xml.Linq;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Models.CIUS_PT;
using Xunit;

namespace EvneZo.App.Tests;

/// <summary>A saved invoice sent as CIUS-PT UBL to the e-invoice broker stand-in.</summary>
public sealed class ElectronicBillingTests
{
    [Fact]
    public async Task A_saved_invoice_goes_out_to_the_broker_as_UBL()
    {
        // A throwaway signing key: saved documents are signed in the hash chain.
        string key = Path.Combine(App.Instance.Home, "Documents", "EvneZo ERP", "signature.key");
        // The key is made only when the file is missing, so later runs reuse it.
        if (!File.Exists(key))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(key)!);
            using var rsa = RSA.Create(1024);
            File.WriteAllText(key, rsa.ExportRSAPrivateKeyPem());
        }

        // The nif and key passed to the broker process match the TaxID and ApiKey saved in the
        // link below.
        using var broker = new Stub("EInvoiceBroker", "--urls http://127.0.0.1:{port} --nif 123456789 --key BROKERKEY");
        var db = App.Resolve<IDatabaseRepository>();
        var cache = App.Resolve<ICacheService>();
        Assert.Equal(string.Empty, await db.InitDatabaseTrainingModeAsync("demo:loja@pos-demo.example"));
        await App.SignInAsync();
        var link = new EletronicBillingBrokers { Name = "ILINK" };
        link.SaveILINK(new ILINK { ApiAddress = broker.Url, TaxID = "123456789", ApiKey = "BROKERKEY" });
        db.InitDbEletronicBillingBrokers(new[] { link });

        // Uses the first active FT series; First throws if the training data has none.
        var number = db.GetBillingNumbersActive(type: DocumentType.FT).First();
        var customer = db.GetDefaultCustomer();
        var product = (await db.ProductsGetAsync(0, 10, null, 0, 0, null)).Data.First();
        var line = new DocumentLine { LineDate = DateTime.Now, Quantity = 2, UserId = cache.CurrentUser.UserId };
        // line is passed by ref, so the helper sets its product, VAT and exemption fields in place
        // before the header uses it.
        DocumentLine.GetProductBillingInfoForCustomer(ref line, customer, product, db.GetVats(), db.TaxExemptionsGet(), null, DocumentType.FT);
        var invoice = new DocumentHeader
        {
            TypeId = DocumentType.FT, BillingNumber = number, BillingNumberId = number.Id, Customer = customer, CustomerId = customer.Id, CustomerDeviceId = customer.DeviceId,
            CustomerName = customer.Name, CustomerTaxID = customer.TaxRegistrationNumber, IsTaxIncluded = true, DecimalPlaces = 2, DecimalPlacesTaxes = 2,
            Status = DocumentStatus.Normal, DocumentDate = DateTime.Now, DocumentLines = { line },
        };
        // Totals are computed before the save, which stores them with the document.
        invoice.UpdateTotalsSummary();
        Assert.Equal(string.Empty, await db.AddBillingDocumentAsync(invoice));

        // The organisation is set only after the save, for the UBL built below.
        invoice.Organization = cache.Organization;
        // The demo address has a zip code without its district and county, which the UBL's city names come from.
        var zip = cache.Organization.Address.ZipCode;
        zip.District ??= new District { Name = "Lisboa" };
        zip.County ??= new County { Name = "Lisboa" };
        zip.Country ??= new Country { Code = "PT" };
        // A customer with no address takes the organisation's, so the UBL has one for both
        // parties.
        customer.Address ??= cache.Organization.Address;
        invoice.EletronicBillingInfo = new EletronicBillingInfo { DueDate = DateTime.Today.AddDays(30) };
        // Slashes and spaces in the SAF-T id become underscores, so an id like "FT A/1" gives the
        // file name FT_A_1.xml.
        string file = Path.Combine(App.Instance.Home, invoice.GetSaftID().Replace('/', '_').Replace(' ', '_') + ".xml");
        CIUSPT.CreateXmlFile(CIUSPT.FillInvoice(invoice, null), file);
        XNamespace cbc = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2";
        // The root's cbc:ID element holds the document's SAF-T id.
        Assert.Equal(invoice.GetSaftID(), XDocument.Load(file).Root!.Element(cbc + "ID")!.Value);

        var service = App.Resolve<IElectronicBillingService>();
        // Authentication runs first and must return a non-empty token; the post comes after it.
        Assert.False(string.IsNullOrEmpty((await service.PostAuthenticationsAsync()).Token));
        Root sent = await service.PostDocumentUbl(file);
        // The broker's message is shown if the returned id is not positive.
        Assert.True(sent.Id > 0, sent.Message);
        Assert.Equal(invoice.GetSaftID(), sent.Document);
    }
}
