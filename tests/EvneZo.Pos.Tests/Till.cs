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

    /// <summary>
    /// Reseeds the demo, saves the device's settings as its settings page does (pay button and tables,
    /// then the test's own; a roll printer, scale or display only when given; no print preview) and
    /// signs in as admin.
    /// </summary>
    public static async Task StartAsync(string demo = "demo:loja@pos-demo.example", Action<LocalDevice> options = null,
        RollPrinter rollPrinter = null, Scale scale = null, CustomerDisplay display = null)
    {
        _ = Key;
        Assert.Equal(string.Empty, await Db.InitDatabaseTrainingModeAsync(demo));
        App.Instance.Shell.Answers.Clear();
        App.SaveDevice(d => { d.ShowPayButton = d.UseTables = true; options?.Invoke(d); }, rollPrinter, scale, display);
        Db.UpdatePrintingConfiguration(new PrintConfiguration { ShowPrintPreview = false });
        await App.SignInAsync();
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
