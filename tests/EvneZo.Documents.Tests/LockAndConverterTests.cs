/*
 * Checks the lock screen and the currency converter. The lock screen is driven through its login
 * command with an unknown user, then a known one. The converter's computed totals are checked
 * directly.
 */
using EvneZo.Models;
using EvneZo.Resources.Strings;
using EvneZo.ViewDialogModels;
using Xunit;

namespace EvneZo.App.Tests;

public class LockAndConverterTests
{
    [Fact]
    public async Task The_lock_screen_lets_only_a_known_user_back_in_and_then_closes()
    {
        using var till = new Till();
        User back = null;
        var vm = new PopupLockAppViewModel();
        vm.Init(user => back = user);
        Assert.Contains(vm.Users, u => u.UserName == "admin");

        vm.Username = "nobody";
        vm.Password = "1234";
        await vm.LoginCommand.ExecuteAsync(null);
        Assert.Null(back);
        // A failed login shows the failure message and does not call back.
        Assert.Contains(till.Shell.Calls, c => c.Method == "ShowMessageBox" && (string)c.Args[1] == AppResources.LoginFailed);

        vm.Username = "admin";
        vm.Password = "1234";
        await vm.LoginCommand.ExecuteAsync(null);
        Assert.Equal("admin", back.UserName);
        // The user handed back is the very instance set as current user.
        Assert.Same(back, till.Cache.CurrentUser);
        Assert.Equal(string.Empty, vm.Password);
        Assert.Contains(till.Shell.Calls, c => c.Method == "CloseFlyouts");
        Assert.False(vm.LoginCommand.CanExecute(null));
    }

    [Fact]
    public void The_currency_converter_divides_by_the_rate_and_clears_at_a_zero_rate()
    {
        var vm = new DialogCurrenciesCalculationViewModel();
        vm.Init(20m, "AOA");
        vm.ValueToConvert = 100m;
        // 100 at a rate of 20 gives 100 / 20 = 5.
        Assert.Equal(5m, vm.Total);
        Assert.Equal(5m.ToString("C"), vm.TotalCurrency);
        vm.ExchangeRate = 0m;
        // A zero rate gives 0 and an empty text rather than dividing by zero.
        Assert.Equal(0m, vm.Total);
        Assert.Equal(string.Empty, vm.TotalCurrency);
    }
}
