/*
 * Closes a cash desk opened with 50 through the operations popup, with the shell's dialog answer
 * acting as the counting dialog. It then checks the stored closing, the single printed report and
 * that the close command is disabled afterward.
 */
using EvneZo.ViewDialogModels;
using Xunit;

namespace EvneZo.App.Tests;

public class CashDeskTests
{
    [Fact]
    public async Task Closing_the_cash_desk_saves_the_count_and_prints_the_closing_report_on_the_roll()
    {
        using var till = new Till();
        var desk = await till.Db.WorkingCaskDeskAddAsync(50m);
        till.Shell.Answers["ShowDialog"] = a =>
        {
            var count = (DialogCloseCashDeskViewModel)a[0];
            // The closing balance is the sum of the counted lines, 120.5 + 30 = 150.5, as the
            // assertions below show.
            count.Payments[0].GrossTotalValue = 120.5m;
            count.Payments[1].GrossTotalValue = 30m;
            count.SaveDialogCommand.Execute(null);
            return true;
        };
        bool closed = false;
        var vm = new PopupWorkingCashDeskOperationsViewModel { WorkingCashDesk = desk, OnCashDeskClosed = () => closed = true };

        vm.SetAmountCommand.Execute(null);
        await vm.CloseWorkingCashDeskCommand.ExecuteAsync(null);

        Assert.True(closed);
        var saved = await till.Db.GetWorkingCashDeskAsync(desk.Id, desk.DeviceId);
        Assert.NotNull(saved.EndDate);
        Assert.Equal(150.5m, saved.ClosingBalance);
        // The count is kept as text alongside the balance.
        Assert.Contains("120.5", saved.CountingInfo);
        string report = Assert.Single(till.Printed(1));
        Assert.Contains("Fecho de Caixa", report);
        // The total is looked for formatted as currency in the current culture.
        Assert.Contains(150.5m.ToString("C"), report);
        Assert.False(vm.CloseWorkingCashDeskCommand.CanExecute(null));
    }
}
