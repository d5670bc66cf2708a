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
        foreach (var earlier in till.Db.GetBillingDocumentsToPayRange(0, 1000, null, 0, 0, null, null, "", SortDirection.NONE))
            till.Db.SetBillingDocumentPayed(earlier.Id, earlier.DeviceId);
        var products = till.Products;
        var first = till.Document(DocumentType.FT, null, (products[0], 2));
        var second = till.Document(DocumentType.FT, null, (products[1], 1));
        var credit = till.Document(DocumentType.NC, first, (products[0], 1));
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
        vm.Take = 1;
        await vm.InitPaggerAsync();

        Assert.Equal(2, vm.NumberOfRecords);
        Assert.Equal(first.Id, Assert.Single(vm.Records).Id);
        vm.ExcelFileCommand.Execute(null);
        using (var book = new XLWorkbook(excel))
            Assert.Equal(first.Total, book.Worksheet(1).Cell(2, 3).GetValue<decimal>());
        vm.PdfFileCommand.Execute(null);
        Assert.StartsWith("%PDF", Assert.Single(till.Printed(1)));

        await vm.ViewAssociatedDocumentsCommand.ExecuteAsync(null);
        Assert.Equal(credit.Id, Assert.Single(associated.Documents).Id);
        associated.Document = associated.Documents.First();
        await associated.PrintCommand.ExecuteAsync(null);
        Assert.Equal(2, till.Printed(2).Length);

        await vm.LastPageCommand.ExecuteAsync(null);
        Assert.Equal(second.Id, Assert.Single(vm.Records).Id);
        await vm.SetInvoicePayedCommand.ExecuteAsync(null);
        Assert.Equal(1, vm.NumberOfRecords);
        Assert.Equal(first.Id, Assert.Single(vm.Records).Id);
    }
}
