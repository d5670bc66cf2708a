using System.Security.Cryptography;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.ViewDialogModels;
using EvneZo.ViewModels;
using Xunit;

namespace EvneZo.App.Tests;

/// <summary>
/// The till as the shell opens it after a training-mode login: a reseeded demo database, the
/// signed-in user, this device's settings and a throwaway signing key.
/// </summary>
internal static class Till
{
    public static readonly RSA Key = MakeKey();

    public static IDatabaseRepository Db => App.Resolve<IDatabaseRepository>();

    public static ICacheService Cache => App.Resolve<ICacheService>();

    /// <summary>Reseeds the demo, signs in as admin and sets the device; no printers, scale or display.</summary>
    public static async Task<LocalDevice> StartAsync(string demo = "demo:loja@pos-demo.example")
    {
        _ = Key;
        Assert.Equal(string.Empty, await Db.InitDatabaseTrainingModeAsync(demo));
        App.Instance.Shell.Answers.Clear();
        // The customer cache is rebuilt after the data changed, as after a database update.
        Cache.LocalDevice ??= new LocalDevice();
        await Db.ResetCacheAsync();
        Assert.True(await App.Resolve<IApiService>().AuthenticateLocalAsync("admin", string.Empty));
        Cache.Organization = Db.GetCurrentOrganization();
        Cache.PrintConfiguration = new PrintConfiguration { ShowPrintPreview = false };
        Cache.RollPrinter = null;
        Cache.Scale = null;
        Cache.CustomerDisplay = null;
        Cache.OpenCashDrawerOnDocumentSave = null;
        Cache.LocalDevice = new LocalDevice { ShowPayButton = true, UseTables = true };
        return Cache.LocalDevice;
    }

    public static async Task<PosSellingPageViewModel> OpenAsync(object data = null)
    {
        var pos = new PosSellingPageViewModel();
        await pos.OnInitAsync(data);
        return pos;
    }

    public static async Task AddAsync(PosSellingPageViewModel pos, string code)
    {
        if (pos.Products?.FirstOrDefault(p => p.Product?.Code == code) is not { } item)
        {
            pos.SearchProducts = code;
            await pos.SearchProductsCommand.ExecuteAsync(null);
            return;
        }

        await pos.AddToDocumentCommand.ExecuteAsync(item);
    }

    /// <summary>Pay: the payment popup that the Pay button opens, as the shell would show it.</summary>
    public static PopupPrintBillingDocumentViewModel Pay(PosSellingPageViewModel pos)
    {
        PopupPrintBillingDocumentViewModel popup = null;
        App.Instance.Shell.Answers["ShowFlyout"] = a =>
        {
            popup ??= a[0] as PopupPrintBillingDocumentViewModel;
            return null;
        };
        pos.SaveDocumentCommand.Execute(null);
        App.Instance.Shell.Answers.Remove("ShowFlyout");
        Assert.NotNull(popup);
        return popup;
    }

    public static string PrinterJobs(string folder, int port, string text, int seconds = 15)
    {
        var until = DateTime.Now.AddSeconds(seconds);
        while (true)
        {
            string all = string.Concat(Directory.GetFiles(folder, port + "-*.prn").Order().Select(f => System.Text.Encoding.Latin1.GetString(File.ReadAllBytes(f))));
            if (all.Contains(text) || DateTime.Now > until) return all;
            Thread.Sleep(100);
        }
    }

    private static RSA MakeKey()
    {
        var rsa = RSA.Create(1024);
        _ = App.Instance;
        string keyFile = Services.HashGenerator.DefaultKeyPath;
        Directory.CreateDirectory(Path.GetDirectoryName(keyFile)!);
        File.WriteAllText(keyFile, rsa.ExportRSAPrivateKeyPem());
        return rsa;
    }
}
