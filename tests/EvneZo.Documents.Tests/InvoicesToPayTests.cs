/*
 * Walks the unpaid-invoices dialog: paging one record at a time, exporting to Excel and PDF,
 * viewing and reprinting the credit note tied to an invoice, and marking an invoice paid. The
 * shell's answers give a fixed path for the Excel file and accept message boxes. They also keep
 * the associated-documents list and confirm any copy dialog.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using ClosedXML.Excel;
using EvneZo.Infrastructure;
using EvneZo.Models;
using EvneZo.ViewDialogModels;
using Xunit;

namespace EvneZo.App.Tests;

public class InvoicesToPayTests
{
    [Fact]
    public async Task Unpaid_invoices_are_paged_exported_marked_paid_and_their_credit_note_reprinted()
    {
        using var till = new Till();
        // Unpaid documents left in the database are marked paid first, so only the two invoices
        // made here are counted.
        foreach (var earlier in till.Db.GetBillingDocumentsToPayRange(0, 1000, null, 0, 0, null, null, "", SortDirection.NONE))
            till.Db.SetBillingDocumentPayed(earlier.Id, earlier.DeviceId);
        var products = till.Products;
        // The first invoice, its total to pay set as the payment saves it, is corrected in part by
        // a credit note on its line.
        var first = till.NewDocument(DocumentType.FT, null, (products[0], 2));
        first.TotalToPay = first.Total;
        till.Save(first);
        var second = till.Document(DocumentType.FT, null, (products[1], 1));
        // The note is made from the first invoice and linked to it both on the header and on its
        // line, each by id and device id.
        var note = till.NewDocument(DocumentType.NC, first, (products[0], 1));
        (note.AssociatedDocumentId, note.AssociatedDocumentDeviceId) = (first.Id, first.DeviceId);
        (note.DocumentLines[0].AssociatedDocLineId, note.DocumentLines[0].AssociatedDocLineDeviceId) = (first.DocumentLines[0].Id, first.DocumentLines[0].DeviceId);
        var credit = till.Save(note);
        string excel = Path.Combine(App.Instance.Home, "unpaid.xlsx");
        DialogInvoicesListViewModel associated = null;
        till.Shell.Answers["SaveFile"] = a => excel;
        till.Shell.Answers["ShowMessageBox"] = a => true;
        till.Shell.Answers["ShowDialog"] = a =>
        {
            if (a[0] is DialogInvoicesListViewModel list) associated = list;
            if (a[0] is DialogPrintBillingDocCopyViewModel copy) copy.SaveDialogCommand.Execute(null);
            return true;
        };
        var vm = new DialogInvoicesToPayViewModel();
        vm.Init();
        // One record per page, so the first page holds the first invoice and the last page the
        // second.
        vm.Take = 1;
        await vm.InitPaggerAsync();

        // Two records: the credit note itself is not one to pay.
        Assert.Equal(2, vm.NumberOfRecords);
        Assert.Equal(first.Id, Assert.Single(vm.Records).Id);
        vm.ExcelFileCommand.Execute(null);
        using (var book = new XLWorkbook(excel))
            Assert.Equal(first.Total, book.Worksheet(1).Cell(2, 3).GetValue<decimal>());
        vm.PdfFileCommand.Execute(null);
        string pdf = Assert.Single(till.Printed(1));
        Assert.StartsWith("%PDF", pdf);
        Assert.Contains($"Number: FT {first.BillingNumber.Code}/{first.Number}", pdf);
        // The PDF's amount to pay is the invoice total less the credit note. It is parsed with the
        // invariant culture because it uses a point.
        Assert.Equal(first.Total - credit.Total, decimal.Parse(Regex.Match(pdf, @"TotalToPay: ([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture));

        await vm.ViewAssociatedDocumentsCommand.ExecuteAsync(null);
        Assert.Equal(credit.Id, Assert.Single(associated.Documents).Id);
        associated.Document = associated.Documents.First();
        await associated.PrintCommand.ExecuteAsync(null);
        // The copy goes to its series' paper (A4), numbered in its series, the customer's name in clear.
        string copy = till.Printed(2)[1];
        Assert.StartsWith("%PDF", copy);
        Assert.Contains($"NC {credit.BillingNumber.Code}/{credit.Number}", copy);
        Assert.Contains($"CustomerName: {till.Db.GetDefaultCustomer().Name}", copy);
        // It prints its line, its tax table and the invoice the line corrects.
        Assert.Contains($"ProductCode: {products[0].Code}", copy);
        Assert.Contains($"AssociatedDocument: FT {first.BillingNumber.Code}/{first.Number}", copy);
        Assert.Contains("TaxAmount: ", copy);

        await vm.LastPageCommand.ExecuteAsync(null);
        Assert.Equal(second.Id, Assert.Single(vm.Records).Id);
        // Pays the invoice on the current page, the second, leaving only the first to pay.
        await vm.SetInvoicePayedCommand.ExecuteAsync(null);
        Assert.Equal(1, vm.NumberOfRecords);
        Assert.Equal(first.Id, Assert.Single(vm.Records).Id);
    }
}
