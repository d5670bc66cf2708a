/*
 * Two tests run the table-divide page model against a till seeded afresh, each on a pending table
 * bill saved by Till.TableBill. The shell's scripted answers stand in for the user, and the keypad
 * dialog returns the count of parts or persons. After the page saves, each test reads the table's
 * pending bills back. It then checks that their totals add up to the first bill's total and what
 * quantity each line holds.
 */
using EvneZo.Models;
using EvneZo.ViewDialogModels;
using EvneZo.ViewModels;
using Xunit;

namespace EvneZo.App.Tests;

public class TableBillTests
{
    [Fact]
    public async Task Splitting_a_table_bill_by_moving_lines_saves_two_bills_that_share_the_original_total()
    {
        using var till = new Till();
        var products = till.Products;
        var bill = till.TableBill(2, (products[0], 2), (products[1], 1));
        decimal total = bill.Total;
        till.Shell.Answers["ShowMessageBox"] = a => true;
        // The keypad is answered with 2 and not canceled, so dividing the one-unit line below
        // gives two lines of 0.5.
        till.Shell.Answers["ShowDialog"] = a => { ((DialogKeypadPageViewModel)a[0]).Value = 2; ((DialogKeypadPageViewModel)a[0]).DialogCanceled = false; return true; };
        var vm = new TableDivideDocumentPageViewModel();
        vm.OnInit(bill);

        // The second product is shared by two: two half lines, the bill unchanged.
        vm.SelectedDocumentLine = vm.DocumentLines!.Single(l => l.ProductId == products[1].Id);
        vm.DivideIntoMultipleLinesCommand.Execute(null);
        // The two-unit line plus the two halves make three lines.
        Assert.Equal(3, vm.Document!.DocumentLines.Count);
        Assert.Equal(total, vm.Document.Total);

        vm.SelectedDocumentLine = vm.DocumentLines.Last();
        vm.AddToNewDocumentCommand.Execute(null);
        // Each saved bill must end with one of the first product, so this move takes one of the
        // line's two units.
        vm.SelectedDocumentLine = vm.DocumentLines.Single(l => l.ProductId == products[0].Id);
        vm.AddToNewDocumentCommand.Execute(null);
        await vm.SaveDocumentCommand.ExecuteAsync(null);

        var bills = (await till.Db.GetTablePendingDocumentAsync(2, 1)).OrderBy(b => b.Id).ToList();
        Assert.Equal(2, bills.Count);
        Assert.Equal(total, bills.Sum(b => b.Total));
        foreach (var saved in bills)
        {
            var lines = till.Db.GetPendingDocumentLines(saved.Id, saved.DeviceId);
            // Ordering by the bool puts false first: the first product's line, then the half.
            Assert.Equal(new[] { 1m, 0.5m }, lines.OrderBy(l => l.ProductId == products[1].Id).Select(l => l.Quantity));
        }
        Assert.IsType<PosSellingPageViewModel>(till.Shell.Pages.Last());
    }

    [Fact]
    public async Task Splitting_a_table_bill_by_persons_saves_one_bill_per_person_the_last_taking_what_is_left()
    {
        using var till = new Till();
        var products = till.Products;
        var shared = products.Single(p => p.Code == "PRA01");
        var bill = till.TableBill(3, (products[0], 3), (shared, 1));
        decimal total = bill.Total;
        till.Shell.Answers["ShowDialog"] = a => { ((DialogKeypadPageViewModel)a[0]).Value = 3; ((DialogKeypadPageViewModel)a[0]).DialogCanceled = false; return true; };
        var vm = new TableDivideDocumentPageViewModel();
        vm.OnInit(bill);
        // A line moved to the new bill first is divided with the rest, not lost.
        vm.SelectedDocumentLine = vm.DocumentLines!.Single(l => l.ProductId == shared.Id);
        vm.AddToNewDocumentCommand.Execute(null);

        await vm.DivideNumberPersonsCommand.ExecuteAsync(null);

        var bills = (await till.Db.GetTablePendingDocumentAsync(3, 1)).OrderBy(b => b.Id).ToList();
        Assert.Equal(3, bills.Count);
        Assert.Equal(total, bills.Sum(b => b.Total));
        var lines = bills.Select(b => till.Db.GetPendingDocumentLines(b.Id, b.DeviceId).OrderBy(l => l.ProductId == shared.Id).Select(l => l.Quantity));
        // With three persons, the first two bills get 0.333 each and the last takes 1 - 0.666 =
        // 0.334, so the shared line still sums to 1.
        Assert.Equal(new[] { new[] { 1m, 0.333m }, new[] { 1m, 0.333m }, new[] { 1m, 0.334m } }, lines);
    }
}
