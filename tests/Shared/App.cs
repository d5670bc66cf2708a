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
}
