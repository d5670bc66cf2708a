using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using EvneZo.Models;
using EvneZo.ViewDialogModels;
using Xunit;

namespace EvneZo.App.Tests;

public class PosSaleTests
{
    /// <summary>
    /// A cashier's sale: one product by its code, one tapped twice, a customer chosen, paid in cash;
    /// the saved FS is numbered in the demo series, signed in the chain, and printed on the roll.
    /// </summary>
    [Fact]
    public async Task Cash_sale_is_saved_signed_in_its_series_and_printed_on_the_roll()
    {
        CultureInfo.CurrentCulture = new CultureInfo("pt-PT");
        string jobs = Directory.CreateTempSubdirectory("posjobs").FullName;
        using var printer = new Stub("PrinterServer", $"--out {jobs} --port {{port}}");
        await Till.StartAsync(rollPrinter: new RollPrinter { PrintPosLan = true, PrintRawInput = true, PosPrinterLanAddress = "127.0.0.1", PosPrinterLanPort = printer.Port, DoCutPaper = true });
        var customer = await Till.Db.CreateNewCustomer(175, new Customer { Name = "Ana Silva", TaxRegistrationNumber = "123456789", Address = new Address { DetailAddress = "Rua Direita 1" } });
        var pos = await Till.OpenAsync();

        // The first sale: one product by its code, one tapped twice, the customer from the dialog.
        await Till.AddAsync(pos, "ACE01");
        await Till.AddAsync(pos, "VES02");
        await Till.AddAsync(pos, "VES02");
        App.Instance.Shell.Answers["ShowDialog"] = a =>
        {
            var dialog = (DialogChooseCustomerViewModel)a[0];
            dialog.Search = "Ana";
            Task.Run(dialog.InitPaggerAsync).Wait();
            dialog.SelectedRecord = dialog.Records.Single();
            Task.Run(() => dialog.SaveDialogCommand.ExecuteAsync(null)).Wait();
            return true;
        };
        pos.ChangeCustomerCommand.Execute(null);
        int number = Till.Db.GetNextDocumentNumber(pos.BillingNumber.Id);
        var first = await PayCashAsync(pos, 100m);

        Assert.Equal((DocumentType.FS, "FSDEMO", number, "0"), (first.TypeId, first.BillingNumber.Code, first.Number, first.ATCUD));
        Assert.Equal((customer.Id, "123456789"), (first.CustomerId, first.CustomerTaxID));
        var lines = (await Till.Db.GetBillingDocumentLinesAsync(first.Id, first.DeviceId)).OrderBy(l => l.ProductCode)
            .Select(l => (l.ProductCode, l.Quantity, l.UnitPrice, l.VATPercentage, l.Total)).ToArray();
        Assert.Equal(new[] { ("ACE01", 1m, 9m, 23m, 9m), ("VES02", 2m, 25m, 23m, 50m) }, lines);
        Assert.Equal((59m, 11.03m, 100m, 1), (first.Total, first.VATValue, first.PaymentCustomer, first.PaymentMechanismCustomerId));

        // The next sale (default customer) follows it in the series, its hash chained to the first;
        // the line's quantity edited in the grid changes the total at once.
        await Till.AddAsync(pos, "VES01");
        await Till.AddAsync(pos, "VES01");
        Assert.Equal(24m, pos.Document.Total);
        pos.SelectedDocumentLine.Quantity = 1;
        pos.SelectedDocumentLine.EndEdit();
        Assert.Equal(12m, pos.Document.Total);
        var second = await PayCashAsync(pos, 12m);
        Assert.Equal((number + 1, 12m), (second.Number, second.Total));
        Assert.EndsWith($";FS FSDEMO/{number + 1};12.00;" + first.HashString, second.HashLog);
        Assert.True(Till.Key.VerifyData(Encoding.UTF8.GetBytes(second.HashLog), Convert.FromBase64String(second.HashString), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));

        // Each sale reached the roll printer as ESC/POS text, with its number and total.
        string printed = Till.PrinterJobs(jobs, printer.Port, $"FS FSDEMO/{number + 1}");
        Assert.Contains($"FS FSDEMO/{number}", printed);
        Assert.Contains($"FS FSDEMO/{number + 1}", printed);
        Assert.Contains("Ana Silva", printed);
        Assert.Contains("\x1b@", printed);
        // In code page 858, with the euro sign; the hash's four characters and the certified-program
        // line instead of the signature; the QR code of the document after the lines (GS ( k).
        string receipt = CodePagesEncodingProvider.Instance.GetEncoding(858)!.GetString(Encoding.Latin1.GetBytes(printed));
        Assert.Contains("\x1bt\x13", printed);
        Assert.Contains(12m.ToString("C"), receipt);
        Assert.Contains(second.GetHashStringCode() + "-Processado por programa certificado", receipt);
        Assert.DoesNotContain(second.HashString, receipt);
        Assert.Contains("1P0" + second.ATQrCode + "\x1d(k\x03\u00001Q0", printed);

        // A sale of 1000 or more, on an FR, writes its QR amounts without a thousands separator.
        App.Instance.Shell.Answers["ShowDialog"] = a =>
        {
            var dialog = (DialogBillingNumbersViewModel)a[0];
            dialog.SelectedBillingNumber = dialog.BillingNumbers.First(b => b.DocTypeId == DocumentType.FR);
            Task.Run(() => dialog.SaveDialogCommand.ExecuteAsync(null)).Wait();
            return true;
        };
        pos.ChangeBillingNumberCommand.Execute(null);
        await Till.AddAsync(pos, "VES02");
        pos.SelectedDocumentLine.Quantity = 40;
        pos.SelectedDocumentLine.EndEdit();
        var third = await PayCashAsync(pos, 1000m);
        Assert.Equal((DocumentType.FR, 1000m), (third.TypeId, third.Total));
        Assert.Contains("*I7:813.01*I8:186.99*N:186.99*O:1000.00*", third.ATQrCode);
    }

    /// <summary>
    /// Devolution: the typed document's lines come back on a credit note; the line not returned is
    /// removed and the note is saved in the credit-note series, linked to the original line.
    /// </summary>
    [Fact]
    public async Task Devolution_of_one_line_saves_a_credit_note_linked_to_the_sale()
    {
        await Till.StartAsync();
        var pos = await Till.OpenAsync();
        await Till.AddAsync(pos, "ACE01");
        await Till.AddAsync(pos, "VES02");
        var sale = await PayCashAsync(pos, 34m);
        string jobs = Directory.CreateTempSubdirectory("posjobs").FullName;
        using var printer = new Stub("PrinterServer", $"--out {jobs} --port {{port}}");
        App.SaveDevice(d => d.PrinterNameA4 = $"127.0.0.1:{printer.Port}");

        App.Instance.Shell.Answers["ShowMessageInput"] = a => sale.Number.ToString();
        pos.DevolutionCommand.Execute(null);
        Assert.Equal(DocumentType.NC, pos.Document.TypeId);
        pos.SelectedDocumentLine = pos.DocumentLines.Single(l => l.ProductCode == "VES02");
        pos.RemoveLineCommand.Execute(null);
        var popup = Till.Pay(pos);
        await popup.PrintDocumentCommand.ExecuteAsync(null);

        var note = await Till.Db.GetBillingDocumentAsync(popup.Document.Id, popup.Document.DeviceId);
        Assert.Equal((DocumentType.NC, "NCDEMO", 9m), (note.TypeId, note.BillingNumber.Code, note.Total));
        var line = Assert.Single(await Till.Db.GetBillingDocumentLinesAsync(note.Id, note.DeviceId));
        var original = (await Till.Db.GetBillingDocumentLinesAsync(sale.Id, sale.DeviceId)).Single(l => l.ProductCode == "ACE01");
        Assert.Equal(("ACE01", 1m, sale.Id, original.Id), (line.ProductCode, line.Quantity, line.AssociatedDocId, line.AssociatedDocLineId));
        // Its QR code names the tax region of its line's VAT, and the printed note (A4) names the sale.
        Assert.Contains("*I1:PT*", note.ATQrCode);
        Assert.Contains($"FS FSDEMO/{sale.Number}", Till.PrinterJobs(jobs, printer.Port, "%%EOF"));

        // Reprinted from the POS after a new start, the note is read back with its line and still names the sale.
        foreach (string job in Directory.GetFiles(jobs)) File.Delete(job);
        await (await Till.OpenAsync()).OpenLastDocumentChangeCommand.ExecuteAsync(null);
        var change = App.Instance.Shell.Calls.Select(c => c.Args.FirstOrDefault()).OfType<PopupDocumentTotalChangeViewModel>().Last();
        await change.PrintLastDocumentCommand.ExecuteAsync(null);
        Assert.Contains($"FS FSDEMO/{sale.Number}", Till.PrinterJobs(jobs, printer.Port, "%%EOF"));
    }

    /// <summary>
    /// A table's order is kept as its pending document and comes back when the table is opened
    /// again; paying it closes the pending document.
    /// </summary>
    [Fact]
    public async Task Table_order_saved_as_pending_reopens_on_the_table_and_closes_when_paid()
    {
        await Till.StartAsync("demo:restaurante@pos-demo.example");
        var table = Till.Db.TableGet(1, 1);
        var pos = await Till.OpenAsync(table);
        await Till.AddAsync(pos, "ENT01");
        await Till.AddAsync(pos, "ENT01");
        await Till.AddAsync(pos, "PRA01");
        await pos.SaveDocumentAsPendingCommand.ExecuteAsync(null);
        Assert.IsType<ViewModels.TablesPageViewModel>(App.Instance.Shell.Pages.Last());
        var pending = Assert.Single(await Till.Db.GetTablePendingDocumentAsync(table.Id, table.DeviceId));

        var reopened = await Till.OpenAsync(table);
        Assert.Equal((pending.Id, 15.5m), (reopened.Document.PendingDocumentId, reopened.Document.Total));
        Assert.Equal(new[] { ("ENT01", 2m), ("PRA01", 1m) }, reopened.DocumentLines.OrderBy(l => l.ProductCode).Select(l => (l.ProductCode, l.Quantity)));
        var bill = await PayCashAsync(reopened, 20m);
        Assert.Equal((DocumentType.FS, 15.5m), (bill.TypeId, bill.Total));
        Assert.Empty(await Till.Db.GetTablePendingDocumentAsync(table.Id, table.DeviceId) ?? []);
    }

    internal static async Task<DocumentHeader> PayCashAsync(ViewModels.PosSellingPageViewModel pos, decimal given)
    {
        var popup = Till.Pay(pos);
        Assert.Equal("NU", popup.PaymentMechanism.Code);
        popup.PaymentAmount = given;
        await popup.PrintDocumentCommand.ExecuteAsync(null);
        return await Till.Db.GetBillingDocumentAsync(popup.Document.Id, popup.Document.DeviceId);
    }
}
