using System.Reflection;
using EvneZo.Infrastructure;
using Microsoft.Data.Sqlite;
using UpgradeEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvneZo.App.Tests;

/// <summary>
/// The core started once for all tests, as the shell starts it: a HOME of its own whose databases
/// the update tool made from Scripts/evnezo.txt, and the shell stand-in.
/// </summary>
public sealed class App
{
    private static readonly Lazy<App> started = new(() => new App());

    public static App Instance => started.Value;

    public string Home { get; }

    public Shell Shell { get; } = new();

    private App()
    {
        Home = Directory.CreateTempSubdirectory("evnezo").FullName;
        Directory.CreateDirectory(Path.Combine(Home, "Documents"));
        Environment.SetEnvironmentVariable("HOME", Home);
        Environment.SetEnvironmentVariable("TMPDIR", Home);
        Environment.CurrentDirectory = AppContext.BaseDirectory;
        typeof(UpgradeMgr).Assembly.GetType("EvneZo.Erp.Mobile.DatabaseUpdate.Program")!
            .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)!
            .Invoke(null, new object[] { new[] { "prod" } });
        // The shell starts the core in training mode: the demo database in TMPDIR.
        new Services.LocalSettingsManager().SaveLocalSettings(new Models.LocalSettings { IntrainingMode = true });
        AppBootstrap.Start(Shell.Register);
    }

    public static T Resolve<T>() => started.Value is not null ? AppBootstrap.Resolve<T>() : default;

    /// <summary>
    /// Signs in through the login page as the user does (training mode lets its two users in with any
    /// password); the sign-in loads the session that the pages need.
    /// </summary>
    public static async Task SignInAsync(string username = "admin")
    {
        var login = new ViewModels.LoginPageViewModel { Username = username, Password = "x" };
        await login.LoginCommand.ExecuteAsync(null);
        Assert.IsType<ViewModels.MainPageViewModel>(Instance.Shell.Pages[^1]);
    }

    /// <summary>
    /// Saves this device's settings as its settings page does: its options, and a roll printer, scale
    /// or customer display saved and chosen for it (those not given stay as they are). The next sign-in
    /// loads the device's roll printer, scale and display.
    /// </summary>
    public static void SaveDevice(Action<Models.LocalDevice> options, Models.RollPrinter rollPrinter = null, Models.Scale scale = null, Models.CustomerDisplay display = null)
    {
        var db = Resolve<Interfaces.IDatabaseRepository>();
        var device = db.LocalDeviceGet();
        options?.Invoke(device);
        db.UpdateLocalRollPaper(rollPrinter);
        db.UpdateLocalScale(scale);
        db.UpdateLocalCustomerDisplay(display);
        if (rollPrinter is not null) device.RollPrinterId = db.LocalRollPrinterListGet().Max(p => p.Id);
        if (scale is not null) device.ScalesId = db.GetLocalScalesList().Max(s => s.Id);
        if (display is not null) device.CustomerDisplayId = db.GetLocalCustomerDisplayList().Max(d => d.Id);
        db.UpdateLocalDevice(device);
    }
}
