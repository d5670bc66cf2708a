/*
 * Tests the SAF-T export page against a training database that Documents seeds once per run; the
 * first caller seeds it under a semaphore, and later callers get the cached list and self-billing
 * pair. Header and Line build documents dated now, OpenPage answers the shell's folder and dialog
 * prompts for a page set to today, ValidatedFile checks the written XML against the bundled
 * schema, and NoMessages scans the shell log for message boxes after a recorded call count. The
 * tests then compare the file's entries, section totals and resume dialog with the stored
 * documents, and cover the supplier-scoped, empty-period, printing and licence paths.
 */
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Services;
using EvneZo.ViewDialogModels;
using EvneZo.ViewModels;
using Xunit;

namespace EvneZo.App.Tests;

public class SaftTests
{
    /// <summary>
    /// Every element lookup in the generated XML must be qualified with this namespace; otherwise
    /// Element returns null.
    /// </summary>
    private static readonly XNamespace Saft = "urn:OECD:StandardAuditFile-Tax:PT_1.04_01";
    /// <summary>
    /// A SemaphoreSlim is used rather than lock because the guarded seeding awaits.
    /// </summary>
    private static readonly SemaphoreSlim setupLock = new(1, 1);
    /// <summary>
    /// Stays null until a seed completes, so a seed that throws leaves the next caller to seed
    /// again.
    /// </summary>
    private static List<DocumentHeader> issued;
    /// <summary>
    /// Filled by the same seed; the invoice is kept out of issued, so the period file must not
    /// contain it.
    /// </summary>
    private static (Supplier Supplier, DocumentHeader Invoice) selfBilling;

    private static IDatabaseRepository Db => App.Resolve<IDatabaseRepository>();

    /// <summary>
    /// Once per run: the shop's training database, a throwaway signing key, the admin logged in, and
    /// the documents of one period made as the POS makes them: FT, FS, FR, a credit note of the FT,
    /// a receipt of the FT, a transport document and a quotation; then a self-billing invoice in a
    /// self-billing series of a supplier.
    /// </summary>
    private static async Task<List<DocumentHeader>> Documents()
    {
        await setupLock.WaitAsync();
        try
        {
            // Checked inside the lock, so a caller that waited while another seeded returns the
            // cached list instead of reseeding.
            if (issued != null) return issued;
            // App.Instance is read only for its side effect, before any path or service below is
            // used.
            _ = App.Instance;
            Directory.CreateDirectory(Path.GetDirectoryName(HashGenerator.DefaultKeyPath)!);
            // A fresh 1024-bit key is written as PEM to the default key path and used to sign the
            // documents; only the file remains after the key object is disposed, and the
            // validation case at the end of the first test relies on it not matching the product's
            // public key.
            using (var rsa = RSA.Create(1024))
                File.WriteAllText(HashGenerator.DefaultKeyPath, rsa.ExportRSAPrivateKeyPem());
            // An empty string means success, the same convention AddBillingDocumentAsync follows
            // below.
            Assert.Equal(string.Empty, await Db.InitDatabaseTrainingModeAsync("demo:loja@pos-demo.example"));
            await App.SignInAsync();
            Db.LicenseGetAsync();

            // The first two products are taken; the default lines and the self-billing invoice use
            // both.
            var products = (await Db.ProductsGetAsync(0, 2, null, 0, 0, null)).Data.ToList();
            var docs = new List<DocumentHeader>();
            // Without explicit lines, a document gets 2 × 12.30 of the first product and 1 × 6.15
            // of the second; more sets type-specific fields, totals are computed only after it
            // runs, and the document joins docs only once it has been stored.
            async Task<DocumentHeader> Add(DocumentType type, int series, Action<DocumentHeader> more = null, params DocumentLine[] lines)
            {
                var doc = Header(type, series, lines.Length > 0 ? lines : new[] { Line(products[0], 2, 12.30m), Line(products[1], 1, 6.15m) });
                more?.Invoke(doc);
                doc.UpdateTotalsSummary();
                Assert.Equal(string.Empty, await Db.AddBillingDocumentAsync(doc));
                docs.Add(doc);
                return doc;
            }

            var ft = await Add(DocumentType.FT, 1);
            await Add(DocumentType.FS, 2, d => d.PaymentMechanismCustomerId = 1);
            await Add(DocumentType.FR, 3, d => d.PaymentMechanismCustomerId = 1);
            // The credit line points at the FT's first line by both id and device id, and its
            // header points at the FT document, with a reason.
            var creditLine = Line(products[0], 1, 12.30m);
            creditLine.AssociatedDocId = ft.Id;
            creditLine.AssociatedDocDeviceId = ft.DeviceId;
            creditLine.AssociatedDocLineId = ft.DocumentLines[0].Id;
            creditLine.AssociatedDocLineDeviceId = ft.DocumentLines[0].DeviceId;
            creditLine.Reason = "Devolução";
            await Add(DocumentType.NC, 4, d => { d.AssociatedDocumentId = ft.Id; d.AssociatedDocumentDeviceId = ft.DeviceId; d.AssociatedDocumentType = DocumentType.FT; }, creditLine);
            // The receipt line is linked to the FT document but not to any of its lines.
            var paid = Line(products[0], 1, 18.45m);
            paid.AssociatedDocId = ft.Id;
            paid.AssociatedDocDeviceId = ft.DeviceId;
            await Add(DocumentType.RG, 7, d => { d.AssociatedDocumentId = ft.Id; d.AssociatedDocumentDeviceId = ft.DeviceId; d.AssociatedDocumentType = DocumentType.FT; d.PaymentMechanismCustomerId = 1; }, paid);
            // The transport document gets a cargo date five minutes ahead of now.
            await Add(DocumentType.GT, 6, d => d.Transport = new TransportDocument { CargoDate = DateTime.Now.AddMinutes(5) });
            await Add(DocumentType.OR, 5);

            // A self-billing series (as the server sends it) for one supplier, and an invoice in it.
            var supplier = new Supplier { Name = "Fornecedor Autofaturação", Number = "1", SupplierTaxID = "503504564", IsActive = true, SelfBillingIndicator = true };
            // The supplier is saved first, so its Id and DeviceId exist when the series below
            // refers to them.
            Db.UpdateSupplier(supplier);
            var series = new BillingNumber
            {
                Id = 9, DeviceId = 1, OrganizationId = 1, DocumentTypeId = (int)DocumentType.FT, Code = "AFDEMO", Description = "Autofaturação", ATCode = "0",
                DemoMode = true, IsActive = true, IsTaxIncluded = true, CopyNumber = 1, PaperSizeId = 1, SelfBillingIndicator = true,
                StartDate = new DateTime(2000, 1, 1), EndDate = new DateTime(2099, 12, 31),
                SelfBillingCustomerId = 1, SelfBillingCustomerDeviceId = 1, SelfBillingSupplierId = supplier.Id, SelfBillingSupplierDeviceId = supplier.DeviceId,
            };
            // The series goes in through the billing-data import and is then saved with
            // UpdateBillingNumber.
            await Db.InitDbBillingDataAsync(new BillingData { BillingNumber = new[] { series } }, false);
            Db.UpdateBillingNumber(series);
            // Four units of the second product in series 9, tied to the supplier; it is not added
            // to docs.
            var invoice = Header(DocumentType.FT, 9, new[] { Line(products[1], 4, 6.15m) });
            invoice.SupplierId = supplier.Id;
            invoice.SupplierDeviceId = supplier.DeviceId;
            invoice.UpdateTotalsSummary();
            Assert.Equal(string.Empty, await Db.AddBillingDocumentAsync(invoice));
            selfBilling = (supplier, invoice);
            // The customers and suppliers changed: signing in again rebuilds the lists' cache.
            await App.SignInAsync();
            // Assigning issued here caches the list, so later callers return early.
            return issued = docs;
        }
        finally
        {
            // Released in finally, so a failed seed does not block the other tests waiting on the
            // lock.
            setupLock.Release();
        }
    }

    /// <summary>
    /// Every document goes to customer 1, includes tax, and is dated now, so it falls inside the
    /// today-to-today period that OpenPage sets.
    /// </summary>
    private static DocumentHeader Header(DocumentType type, int series, DocumentLine[] lines) => new()
    {
        Status = DocumentStatus.Normal,
        TypeId = type,
        BillingNumberId = series,
        BillingNumber = Db.GetBillingNumber(series),
        IsTaxIncluded = true,
        DecimalPlaces = 2,
        DecimalPlacesTaxes = 2,
        DocumentDate = DateTime.Now,
        CreatorUserId = App.Resolve<ICacheService>().CurrentUser.UserId,
        CustomerId = 1,
        CustomerDeviceId = 1,
        CustomerName = "Consumidor final",
        CustomerTaxID = "999999990",
        CustomerCountry = "PT",
        DocumentLines = lines.ToList(),
    };

    /// <summary>
    /// All lines share one VAT setup at 23%, so each document's tax comes from a single rate.
    /// </summary>
    private static DocumentLine Line(Product product, decimal quantity, decimal price) => new()
    {
        ProductId = product.Id,
        ProductDeviceId = product.DeviceId,
        ProductCode = product.Code,
        ProductName = product.Name,
        Quantity = quantity,
        UnitPrice = price,
        VATPercentage = 23,
        VatsHistoryId = 1,
        VatCode = "NOR",
        VatCountryId = 175,
        VatRegionId = 1,
        LineDate = DateTime.Now,
    };

    /// <summary>The page as the menu opens it, with the folder choice answered by the shell.</summary>
    private static (SaftPageViewModel Page, string Folder) OpenPage(SaftViewPayload payload = null)
    {
        // A fresh folder per call, so ValidatedFile finds exactly this run's file.
        string folder = Directory.CreateTempSubdirectory("saft").FullName;
        var shell = App.Instance.Shell;
        shell.Answers["ChooseFolder"] = _ => folder;
        // Every dialog, including the resume dialog shown after generation, is answered with true.
        shell.Answers["ShowDialog"] = _ => true;
        var page = new SaftPageViewModel();
        page.OnInit(payload);
        // Clearing SaftFolder after OnInit makes the page take its folder from the ChooseFolder
        // answer above.
        page.SaftFolder = null;
        page.StartDate = DateTime.Today;
        page.EndDate = DateTime.Today;
        return (page, folder);
    }

    private static XDocument ValidatedFile(string folder)
    {
        // Exactly one XML file must have been written into the folder.
        string file = Assert.Single(Directory.GetFiles(folder, "*.xml"));
        var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
        // The schema comes from the embedded resource text.
        settings.Schemas.Add(XmlSchema.Read(new StringReader(Properties.Resources.SAFTPT1_04_01), null)!);
        var errors = new List<string>();
        // With a handler attached, schema errors are reported to it rather than thrown, so every
        // error is collected.
        settings.ValidationEventHandler += (_, e) => errors.Add(e.Message);
        // Validation happens as the reader advances, so the empty loop reads the whole file to run
        // it.
        using (var reader = XmlReader.Create(file, settings))
            while (reader.Read()) { }
        Assert.Empty(errors);
        return XDocument.Load(file);
    }

    /// <summary>No message box since the call numbered <paramref name="calls"/> (validation errors come as one).</summary>
    private static void NoMessages(int calls)
    {
        // Args[1] is the message text; the texts are joined so a failure shows every message.
        string messages = string.Join("\n", App.Instance.Shell.Calls.Skip(calls).Where(c => c.Method == "ShowMessageBox").Select(c => c.Args[1]));
        Assert.True(messages == "", messages);
    }

    /// <summary>
    /// InvariantCulture, because SAF-T amounts use a dot as the decimal separator whatever the test
    /// culture is.
    /// </summary>
    private static decimal Value(XElement parent, string name) => decimal.Parse(parent.Element(Saft + name)!.Value, CultureInfo.InvariantCulture);

    /// <summary>
    /// The number as the file writes it: an FT numbered 1 in series FTCLI gives "FT FTCLI/1".
    /// </summary>
    private static string No(DocumentHeader d) => $"{d.TypeId} {d.BillingNumber.Code}/{d.Number}";

    [Fact]
    public async Task GenerateSaft_writes_the_period_file_that_the_schema_validates_with_the_stored_totals_and_hashes()
    {
        var docs = await Documents();
        var shell = App.Instance.Shell;
        // The call count taken before generating limits the later checks to calls made by this
        // run.
        int calls = shell.Calls.Count;
        var (page, folder) = OpenPage();
        // Each series' first document is checked against the product's public key, which the throwaway key
        // doesn't match (see the end of this test), so the page's own validation is off here.
        page.ValidateFile = false;

        await page.GenerateSaftCommand.ExecuteAsync(null);

        NoMessages(calls);
        var xml = ValidatedFile(folder);
        // Each element with a DocumentTotals child is one document, keyed by whichever number
        // element its section uses; ToDictionary throws on a repeated number.
        var entries = xml.Descendants().Where(e => e.Element(Saft + "DocumentTotals") != null).ToDictionary(e =>
            (e.Element(Saft + "InvoiceNo") ?? e.Element(Saft + "DocumentNumber") ?? e.Element(Saft + "PaymentRefNo"))!.Value);
        // One entry per issued document; the self-billing invoice is not in docs, and the AFDEMO
        // check below shows it is not in the file either.
        Assert.Equal(docs.Count, entries.Count);
        foreach (var doc in docs)
        {
            var stored = await Db.GetBillingDocumentAsync(doc.Id, doc.DeviceId);
            var entry = entries[No(doc)];
            var totals = entry.Element(Saft + "DocumentTotals")!;
            Assert.Equal(stored.Total, Value(totals, "GrossTotal"));
            Assert.Equal(stored.AffectedValue, Value(totals, "NetTotal"));
            Assert.Equal(stored.VATValue, Value(totals, "TaxPayable"));
            // Receipts are left out of the hash check.
            if (doc.TypeId != DocumentType.RG)
                Assert.Equal(stored.HashString, entry.Element(Saft + "Hash")!.Value);
        }

        // The section totals are the lines' net amounts: FT/FS/FR credit, the credit note debit.
        var sales = xml.Descendants(Saft + "SalesInvoices").Single();
        // Four sales entries: the FT, FS and FR plus the credit note.
        Assert.Equal("4", sales.Element(Saft + "NumberOfEntries")!.Value);
        Assert.Equal(docs.Where(d => d.TypeId is DocumentType.FT or DocumentType.FS or DocumentType.FR).Sum(d => d.AffectedValue), Value(sales, "TotalCredit"));
        Assert.Equal(docs.Single(d => d.TypeId == DocumentType.NC).AffectedValue, Value(sales, "TotalDebit"));

        // The folder holding the file is opened, and the resume dialog shows the same counts and totals.
        Assert.Contains(shell.Calls.Skip(calls), c => c.Method == "OpenFileInFolder");
        // The resume dialog is found among the shell call arguments; ServerResult stays null.
        var resume = shell.Calls.Skip(calls).Select(c => c.Args.FirstOrDefault()).OfType<DialogSAFTResumeViewModel>().Single();
        Assert.Null(resume.ServerResult);
        var invoices = resume.Lines.Single(l => l.Name == "Documentos de faturação");
        Assert.Equal((4, Value(sales, "TotalDebit"), Value(sales, "TotalCredit")), (invoices.Entries, invoices.TotalDebit, invoices.TotalCredit));
        Assert.Equal(1, resume.Lines.Single(l => l.Name == "Recibos").Entries);
        Assert.Equal(1, resume.Lines.Single(l => l.Name == "Documentos de conferência").Entries);
        Assert.Equal((2, 3m), resume.Lines.Where(l => l.Name == "Documentos de transporte").Select(l => (l.Entries, l.TotalDebit)).Single());
        // Invoices in the self-billing series stay out of the ordinary period file.
        Assert.DoesNotContain(xml.Descendants(Saft + "InvoiceNo"), n => n.Value.Contains("AFDEMO"));

        // A customer made in the customer dialog with its address, invoiced twice in a month of its own (in a
        // series of its own, as the server sends it): that month's file carries the customer's billing address.
        var form = new DialogCustomerEditViewModel();
        await form.InitAsync(null);
        form.Record.Name = "Ana Costa";
        form.Record.TaxRegistrationNumber = "123456789";
        form.Record.Address = new Address { DetailAddress = "Rua das Flores 12" };
        // Saving through the dialog leaves the stored record, with its ids, in form.Customer.
        await form.SaveDialogCommand.ExecuteAsync(null);
        var customer = form.Customer;
        var product = (await Db.ProductsGetAsync(0, 1, null, 0, 0, null)).Data.First();
        // A series of its own numbers these invoices from 1, which is why the messages below name
        // FTCLI/1 and FTCLI/2.
        await Db.InitDbBillingDataAsync(new BillingData { BillingNumber = new[] { new BillingNumber
        {
            Id = 10, DeviceId = 1, OrganizationId = 1, DocumentTypeId = (int)DocumentType.FT, Code = "FTCLI", Description = "Fatura", ATCode = "0", DemoMode = true, IsActive = true,
            IsTaxIncluded = true, CopyNumber = 1, PaperSizeId = 1, StartDate = new DateTime(2000, 1, 1), EndDate = new DateTime(2099, 12, 31),
        } } }, false);
        foreach (int day in new[] { 10, 11 })
        {
            var invoice = Header(DocumentType.FT, 10, new[] { Line(product, 1, 12.30m) });
            (invoice.CustomerId, invoice.CustomerDeviceId, invoice.CustomerName, invoice.CustomerTaxID) = (customer.Id, customer.DeviceId, customer.Name, customer.TaxRegistrationNumber);
            // Dating them in March 2001 puts the pair alone in that month, away from the seeded
            // documents dated today.
            invoice.DocumentDate = new DateTime(2001, 3, day);
            invoice.UpdateTotalsSummary();
            Assert.Equal(string.Empty, await Db.AddBillingDocumentAsync(invoice));
        }
        (page, folder) = OpenPage();
        (page.StartDate, page.EndDate, page.ValidateFile) = (new DateTime(2001, 3, 1), new DateTime(2001, 3, 31), false);
        await page.GenerateSaftCommand.ExecuteAsync(null);
        // The file's CustomerID is the device id followed by the id: device 1 and id 23 give
        // "123".
        var saftCustomer = ValidatedFile(folder).Descendants(Saft + "Customer").Single(c => c.Element(Saft + "CustomerID")!.Value == $"{customer.DeviceId}{customer.Id}");
        Assert.Equal(("Ana Costa", "Rua das Flores 12"), (saftCustomer.Element(Saft + "CompanyName")!.Value, saftCustomer.Element(Saft + "BillingAddress")!.Element(Saft + "AddressDetail")!.Value));

        // With validation on, both invoices' signatures are checked against the product's public key, the first
        // one's without a previous hash; the throwaway key doesn't match it: the page shows the errors and writes no file.
        calls = shell.Calls.Count;
        (page, folder) = OpenPage();
        (page.StartDate, page.EndDate) = (new DateTime(2001, 3, 1), new DateTime(2001, 3, 31));
        // A fresh page has validation on by default.
        Assert.True(page.ValidateFile);
        await page.GenerateSaftCommand.ExecuteAsync(null);
        // Both invalid signatures appear in the same message box, since validation errors come as
        // one.
        Assert.Contains(shell.Calls.Skip(calls), c => c.Method == "ShowMessageBox" && ((string)c.Args[1]).Contains("A assinatura do documento FT FTCLI/1 é inválida")
            && ((string)c.Args[1]).Contains("A assinatura do documento FT FTCLI/2 é inválida"));
        // When validation fails, the folder stays empty.
        Assert.Empty(Directory.GetFiles(folder));
    }

    [Fact]
    public async Task GenerateSaft_for_a_self_billing_supplier_writes_only_its_invoices()
    {
        await Documents();
        var (supplier, invoice) = selfBilling;
        int calls = App.Instance.Shell.Calls.Count;
        // The SelfBilling payload opens the page in supplier mode, which fills page.Suppliers.
        var (page, folder) = OpenPage(new SaftViewPayload { SelfBilling = true });
        // The user picks the supplier from the page's list of self-billing suppliers.
        page.Supplier = page.Suppliers.Single(s => s.Id == supplier.Id && s.DeviceId == supplier.DeviceId);
        page.ValidateFile = false;

        await page.GenerateSaftCommand.ExecuteAsync(null);

        NoMessages(calls);
        var xml = ValidatedFile(folder);
        // The file name begins with the supplier's tax ID.
        Assert.StartsWith("SAFT_503504564_", Path.GetFileName(Directory.GetFiles(folder).Single()));
        var entry = xml.Descendants(Saft + "Invoice").Single();
        Assert.Equal(No(invoice), entry.Element(Saft + "InvoiceNo")!.Value);
        Assert.Equal(invoice.HashString, entry.Element(Saft + "Hash")!.Value);
        Assert.Equal(invoice.Total, Value(entry.Element(Saft + "DocumentTotals")!, "GrossTotal"));
        // The file's only customer carries SelfBillingIndicator set to 1.
        Assert.Equal("1", xml.Descendants(Saft + "Customer").Single().Element(Saft + "SelfBillingIndicator")!.Value);
    }

    [Fact]
    public async Task GenerateSaft_of_a_period_without_documents_writes_a_valid_file_without_source_documents()
    {
        await Documents();
        int calls = App.Instance.Shell.Calls.Count;
        // Validation is left on here: the period holds no documents, so no signature is checked
        // and no message is expected.
        var (page, folder) = OpenPage();
        page.StartDate = new DateTime(2001, 2, 1);
        page.EndDate = new DateTime(2001, 2, 28);

        await page.GenerateSaftCommand.ExecuteAsync(null);

        NoMessages(calls);
        var xml = ValidatedFile(folder);
        // The period start is written as an ISO date.
        Assert.Equal("2001-02-01", xml.Descendants(Saft + "StartDate").Single().Value);
        Assert.Empty(xml.Descendants(Saft + "Invoice"));
        Assert.Empty(xml.Descendants(Saft + "StockMovement"));
        Assert.Empty(xml.Descendants(Saft + "Payment"));
        Assert.Empty(xml.Descendants(Saft + "WorkDocument"));
    }

    [Fact]
    public async Task Saft_reports_reach_the_page_printer_and_AT_credentials_follow_the_licence()
    {
        var docs = await Documents();
        string jobs = Directory.CreateTempSubdirectory("jobs").FullName;
        using var printer = new Stub("PrinterServer", $"--out {jobs} --port {{port}}");
        // With the preview off, the report commands print straight to the printer.
        Db.UpdatePrintingConfiguration(new PrintConfiguration { ShowPrintPreview = false });
        App.SaveDevice(d => d.PrinterNameA4 = $"127.0.0.1:{printer.Port}");
        var (page, _) = OpenPage();
        page.ChooseFolderCommand.Execute(null);

        await page.SAFTA4ReportCommand.ExecuteAsync(null);
        await page.PrintSAFTDocumentsReportCommand.ExecuteAsync(null);
        await page.PrintBillingDocumentsReportCommand.ExecuteAsync(null);
        await page.PrintMonthResumeA4Command.ExecuteAsync(null);

        // Waits up to ten seconds for at least five "job " markers in the printer's output, which
        // is the empty check connection plus the four reports.
        for (int i = 0; i < 100 && printer.Output.Split("job ").Length < 6; i++) Thread.Sleep(100);
        // (The stand-in's first job is the empty connection that checked it was listening.)
        var files = Directory.GetFiles(jobs, $"{printer.Port}-*.prn").Where(f => new FileInfo(f).Length > 0).ToArray();
        // Only non-empty files count: one PDF per report command.
        Assert.Equal(4, files.Length);
        Assert.All(files, f => Assert.StartsWith("%PDF", Encoding.ASCII.GetString(File.ReadAllBytes(f), 0, 4)));
        // The period ends with the chosen day (today): the SAF-T summary, the documents report and the documents
        // list hold today's invoice, and the resume its totals.
        string[] texts = files.Select(f => Encoding.Latin1.GetString(File.ReadAllBytes(f))).ToArray();
        var ft = docs.Single(d => d.TypeId == DocumentType.FT);
        // Three of the four printouts name the FT.
        Assert.Equal(3, texts.Count(t => t.Contains($"{ft.BillingNumber.Code}/{ft.Number}")));
        decimal net = docs.Where(d => d.TypeId is DocumentType.FT or DocumentType.FS or DocumentType.FR).Sum(d => d.AffectedValue) - docs.Single(d => d.TypeId == DocumentType.NC).AffectedValue;
        // The expected net is the FT, FS and FR net amounts minus the credit note's, formatted as
        // currency in the current culture; only the resume shows it.
        Assert.Single(texts, t => t.Contains("Totals.NetTotal: " + net.ToString("C", CultureInfo.CurrentCulture)));
        // The resume as bytes (the SAF-T mail's attachment) is the same PDF without a print job.
        var pdf = await App.Resolve<IPrintingService>().PrintResume(page.StartDate, page.EndDate, null, null, false, false, true);
        Assert.StartsWith("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
        // Five files, the empty check connection plus the four reports, show that the byte call
        // added no print job.
        Assert.Equal(5, Directory.GetFiles(jobs).Length);

        // The training licence is no annual Initial/Micro plan: the AT credentials are refused with a message.
        var shell = App.Instance.Shell;
        int calls = shell.Calls.Count;
        // ATCredentialsCommand must not open the credentials dialog; it shows the licence message
        // instead.
        await page.ATCredentialsCommand.ExecuteAsync(null);
        Assert.DoesNotContain(shell.Calls.Skip(calls), c => c.Args.FirstOrDefault() is DialogATCredentialsViewModel);
        Assert.Contains(shell.Calls.Skip(calls), c => c.Method == "ShowMessageBox" && (string)c.Args[1] == Resources.Strings.AppResources.NotAvailableCurrentLicense);
    }
}
