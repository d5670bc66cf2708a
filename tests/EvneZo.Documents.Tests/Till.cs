using System.Security.Cryptography;
using System.Text;
using EvneZo.Interfaces;
using EvneZo.Models;
using Xunit;

namespace EvneZo.App.Tests;

/// <summary>
/// A till for the document jobs: the demo database seeded afresh, a throwaway signing key, a
/// user at the till, and the page and roll printers on the printer stand-in.
/// </summary>
public sealed class Till : IDisposable
{
    public Stub Printer { get; }
    public string Jobs { get; }
    public IDatabaseRepository Db { get; } = App.Resolve<IDatabaseRepository>();
    public ICacheService Cache { get; } = App.Resolve<ICacheService>();
    public Shell Shell => App.Instance.Shell;

    public Till(string demo = "demo:restaurante@pos-demo.example", Action<LocalDevice> options = null)
    {
        string key = Path.Combine(App.Instance.Home, "Documents", "EvneZo ERP", "signature.key");
        if (!File.Exists(key))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(key)!);
            using var rsa = RSA.Create(1024);
            File.WriteAllText(key, rsa.ExportRSAPrivateKeyPem());
        }

        Assert.Equal(string.Empty, Db.InitDatabaseTrainingModeAsync(demo).Result);
        // The device registered with the server: its key encrypts the customer fields of documents.
        Db.InitDbDevices(new[] { new ApiDevice { Id = 1, DeviceLocalId = new Guid("6f1c2a3b-0d4e-4f5a-9b8c-7d6e5f4a3b2c"), Name = "POS 1" } });
        Jobs = Directory.CreateTempSubdirectory("jobs").FullName;
        Printer = new Stub("PrinterServer", $"--out {Jobs} --port {{port}}");
        // The device's page and roll printers saved as its settings page saves them, then the sign-in.
        App.SaveDevice(d => { d.PrinterNameA4 = d.PrinterNameA5 = $"127.0.0.1:{Printer.Port}"; options?.Invoke(d); },
            new RollPrinter { PrintPosLan = true, PrintRawInput = true, PosPrinterLanAddress = "127.0.0.1", PosPrinterLanPort = Printer.Port });
        Db.UpdatePrintingConfiguration(new PrintConfiguration { ShowPrintPreview = false });
        Task.Run(() => App.SignInAsync()).Wait();
        // A desk left open by an earlier test is closed: the till starts without one.
        if (Db.GetWorkingCashDeskOpened(Cache.CurrentUser.UserId) is WorkingCashDesk open) Db.CloseWorkingCaskDeskAsync(open).Wait();
        Shell.Answers.Clear();
        Shell.Calls.Clear();
    }

    /// <summary>A line of the product as the POS makes it, for the default customer.</summary>
    public DocumentLine Line(Product product, decimal quantity, DocumentType type = DocumentType.CM)
    {
        var line = new DocumentLine { LineDate = DateTime.Now, Quantity = quantity, UserId = Cache.CurrentUser.UserId };
        DocumentLine.GetProductBillingInfoForCustomer(ref line, Db.GetDefaultCustomer(), product, Db.GetVats(), Db.TaxExemptionsGet(), null, type);
        return line;
    }

    public IList<Product> Products => Db.ProductsGetAsync(0, 10, null, 0, 0, null).Result.Data;

    /// <summary>A table's (or booked room's) open bill saved as the POS saves it.</summary>
    public DocumentHeader TableBill(int tableId, params (Product Product, decimal Quantity)[] lines) => Bill(tableId, null, lines);

    public DocumentHeader Bill(int? tableId, int? roomId, params (Product Product, decimal Quantity)[] lines)
    {
        var customer = Db.GetDefaultCustomer();
        var bill = new DocumentHeader
        {
            TableId = tableId, TableDeviceId = 1, NumberOfPersonsTable = 2, RoomId = roomId, RoomDeviceId = roomId == null ? null : 1, Customer = customer, CustomerId = customer.Id, CustomerDeviceId = customer.DeviceId,
            CustomerName = customer.Name, CustomerTaxID = customer.TaxRegistrationNumber, IsTaxIncluded = true, DecimalPlaces = 2, DecimalPlacesTaxes = 2,
            Status = DocumentStatus.Normal, DocumentDate = DateTime.Now,
            DocumentLines = lines.Select(l => Line(l.Product, l.Quantity)).ToList(),
        };
        bill.UpdateTotalsSummary();
        Assert.Equal(string.Empty, Db.AddPendingDocumentAsync(bill).Result);
        return tableId is int table ? Db.GetTablePendingDocumentAsync(table, 1).Result.Single() : bill;
    }

    /// <summary>A billing document of the type saved as the POS saves it, for the default customer.</summary>
    public DocumentHeader Document(DocumentType type, DocumentHeader associated, params (Product Product, decimal Quantity)[] lines) => Save(NewDocument(type, associated, lines));

    public DocumentHeader Save(DocumentHeader document)
    {
        Assert.Equal(string.Empty, Db.AddBillingDocumentAsync(document).Result);
        return document;
    }

    public DocumentHeader NewDocument(DocumentType type, DocumentHeader associated, params (Product Product, decimal Quantity)[] lines)
    {
        var number = Db.GetBillingNumbersActive(type: type).First();
        var customer = Db.GetDefaultCustomer();
        var document = new DocumentHeader
        {
            TypeId = type, BillingNumber = number, BillingNumberId = number.Id, Customer = customer, CustomerId = customer.Id, CustomerDeviceId = customer.DeviceId,
            CustomerName = customer.Name, CustomerTaxID = customer.TaxRegistrationNumber, IsTaxIncluded = true, DecimalPlaces = 2, DecimalPlacesTaxes = 2,
            Status = DocumentStatus.Normal, DocumentDate = DateTime.Now,
            DocumentLines = lines.Select(l => Line(l.Product, l.Quantity, type)).ToList(),
        };
        foreach (var line in document.DocumentLines.Where(_ => associated != null))
        {
            line.AssociatedDocId = associated.Id;
            line.AssociatedDocDeviceId = associated.DeviceId;
        }
        document.UpdateTotalsSummary();
        return document;
    }

    /// <summary>The tax authority's stand-in, with the organization's credentials to it.</summary>
    public Stub TaxAuthority(bool transport = false, bool taxFree = false)
    {
        var at = new Stub("ATServer", $"--urls http://127.0.0.1:{{port}} --user {Cache.Organization.TaxID}/1 --password segredo");
        AT.Client.ATSettings.ETaxFreeTest = AT.Client.ATSettings.ETaxFreeProduction = at.Url + "/eTaxFree/TaxFreeService";
        AT.Client.ATSettings.TransportTest = AT.Client.ATSettings.TransportProduction = at.Url + "/sgdtws/documentosTransporte";
        Db.UpdateFiscalComunication(new FiscalComunication
        {
            Id = 1, OrganizationId = Cache.Organization.Id, ComunicateTransportDocuments = transport, ComunicateETaxFreeDocuments = taxFree,
            UserID = Cache.Organization.TaxID + "/1", UserPass = App.Resolve<IHashService>().ProtectString("segredo"),
        });
        return at;
    }

    /// <summary>The jobs the printer kept so far, as text (roll jobs are code page 858).</summary>
    public string[] Printed(int count, int seconds = 10)
    {
        var until = DateTime.Now.AddSeconds(seconds);
        string[] Jobs() => Directory.GetFiles(this.Jobs, "*.prn").Where(f => new FileInfo(f).Length > 0).OrderBy(f => f).ToArray();
        while (Jobs().Length < count && DateTime.Now < until) Thread.Sleep(50);
        Thread.Sleep(200);
        // The stand-in's readiness probe leaves an empty job.
        return Jobs().Select(f => CodePagesEncodingProvider.Instance.GetEncoding(858)!.GetString(File.ReadAllBytes(f))).ToArray();
    }

    public void Dispose()
    {
        Shell.Answers.Clear();
        Printer.Dispose();
    }
}
