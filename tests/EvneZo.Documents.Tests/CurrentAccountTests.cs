/*
 * Works through a customer's current account page: the balance of a period and its printed report,
 * a part payment followed by settling the difference, and marking a document paid. The shell's
 * dialog answer keeps the payment dialog for the test to fill, and answers any keypad with 0.05,
 * confirmed.
 */
using System.Collections;
using DevExpress.XtraReports.UI;
using EvneZo.Models;
using EvneZo.Reports.Entities;
using EvneZo.ViewDialogModels;
using Xunit;

namespace EvneZo.App.Tests;

public class CurrentAccountTests
{
    [Fact]
    public async Task Current_account_prints_the_opening_balance_pays_a_document_and_settles_small_differences()
    {
        using var till = new Till();
        // With preview on, the balance print goes to the report viewer, where the test picks up
        // the report.
        till.Db.UpdatePrintingConfiguration(new PrintConfiguration { ShowPrintPreview = true });
        var products = till.Products;
        var before = till.Document(DocumentType.FT, null, (products[0], 2));
        // The pause puts the first invoice clearly before start, so it counts only in the opening
        // balance.
        Thread.Sleep(1100);
        DateTime start = DateTime.Now;
        decimal opening = await till.Db.GetCustomerCurrentAccountBalanceAsync(before.CustomerId!.Value, before.CustomerDeviceId!.Value, start);
        var owed = till.Document(DocumentType.FT, null, (products[1], 3));
        var other = till.Document(DocumentType.FT, null, (products[0], 1));
        DialogPayDocumentPageViewModel pay = null;
        till.Shell.Answers["ShowMessageBox"] = a => true;
        till.Shell.Answers["ShowDialog"] = a =>
        {
            if (a[0] is DialogPayDocumentPageViewModel p) pay = p;
            if (a[0] is DialogKeypadPageViewModel keypad) { keypad.Value = 0.05m; keypad.DialogCanceled = false; }
            return true;
        };
        var vm = new DialogCustomerCurrentAccountPageViewModel();
        vm.Init(owed.CustomerId!.Value, owed.CustomerDeviceId!.Value);
        vm.Start = start;
        await vm.SearchDocumentsCommand.ExecuteAsync(null);

        // Opening balance plus the two invoices made after start, as text with two decimals.
        Assert.Equal((opening + owed.Total + other.Total).ToString("N2"), vm.Balance);
        vm.PrintBalanceCommand.Execute(null);
        var report = (XtraReport)till.Shell.Calls.Last(c => c.Method == "ShowReportViewerDialog").Args[0];
        // The report's data source holds exactly one balance header.
        var printed = ((IEnumerable)report.DataSource).Cast<ReportBalanceHeader>().Single();
        Assert.Equal(opening.ToString("N2"), printed.StartBalance);
        Assert.Equal(vm.Balance, printed.Balance);

        // The invoice paid but for two cents, then the difference settled.
        vm.SelectedAccountData = vm.AccountData.Single(a => a.DocumentId == owed.Id);
        await vm.PayBillingDocumentCommand.ExecuteAsync(null);
        // Two cents short of the invoice total.
        pay.Amount = owed.Total - 0.02m;
        await pay.SaveDialogCommand.ExecuteAsync(null);
        Assert.Null(pay.Message);
        Assert.Equal(owed.Total - 0.02m, (await till.Db.GetBillingDocumentAsync(owed.Id, owed.DeviceId)).ReceiptTotal);
        // Settling differences closes the two-cent gap, so the received total becomes the invoice
        // total.
        await vm.ResolveDiferencesCommand.ExecuteAsync(null);
        Assert.Equal(owed.Total, (await till.Db.GetBillingDocumentAsync(owed.Id, owed.DeviceId)).ReceiptTotal);

        vm.SelectedAccountData = vm.AccountData.Single(a => a.DocumentId == other.Id);
        // Marking the document paid records its whole total as received.
        vm.SetDocumentAsPaidCommand.Execute(null);
        Assert.Equal(other.Total, (await till.Db.GetBillingDocumentAsync(other.Id, other.DeviceId)).ReceiptTotal);
    }
}
