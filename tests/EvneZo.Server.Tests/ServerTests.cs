using System.Reflection;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Services;
using EvneZo.Services.Database;
using EvneZo.ViewModels;
using Xunit;

namespace EvneZo.App.Tests;

/// <summary>
/// Jobs that talk to the app's server (stubs/EvneZoServer). Training mode skips the server, so each
/// device here is a database of its own, out of training mode, with the settings of a seed device.
/// </summary>
public class ServerTests
{
    private static readonly string Seed = "--urls http://127.0.0.1:{port}";

    private sealed record Device(LocalSettingsManager Settings, DatabaseService Db, ApiService Api);

    /// <summary>
    /// Seed device n ("aaaa…"/"1111…", "bbbb…"/"2222…") over a copy of the database given, or of an empty one (the update tool's).
    /// </summary>
    private static Device NewDevice(int n, Stub server, bool local = false, string database = null)
    {
        _ = App.Instance;
        string folder = Directory.CreateTempSubdirectory("device").FullName;
        File.Copy(database ?? Path.Combine(App.Instance.Home, "Documents", "EvneZo ERP", "SQLite", "evnezo.db"), Path.Combine(folder, "evnezo.db"));
        char l = n == 1 ? 'a' : 'b', s = n == 1 ? '1' : '2';
        var settings = new LocalSettingsManager(folder);
        settings.SaveLocalSettings(new LocalSettings
        {
            DatabaseFolder = folder,
            AppLocalCode = Convert.ToBase64String(Guid.Parse(new string(l, 32)).ToByteArray()),
            AppServerCode = Guid.Parse(new string(s, 32)).ToString(),
            Devices = { [n] = new string(l, 32) }, // its own key: its local id, as the device list gives it
        });
        var cache = new CacheService();
        var db = new DatabaseService(App.Resolve<IHashGenerator>(), settings, App.Resolve<ILoggerService>(), cache,
            App.Resolve<IMainNotificationService>(), Infrastructure.DatabaseNames.EvneZo);
        db.UpdateLocalDevice(new LocalDevice()); // the shell's first start saves the device's settings
        cache.CurrentUser = new User { UserName = "admin" }; // signed in, as the pages are reached
        db.CheckLicense(); // the start's licence check, which loads the device's id from its licence row (refused out of training)
        // The named clients take their addresses from the core's ApiService.
        App.Resolve<IApiService>().ServerUrl = server.Url;
        App.Resolve<IApiService>().LocalServerUrl = server.Url;
        var api = new ApiService(App.Resolve<System.Net.Http.IHttpClientFactory>(), db, settings, App.Resolve<ILoggerService>(), cache,
            App.Resolve<IMainNotificationService>(), App.Resolve<AppSettings>()) { ServerUrl = server.Url, LocalServerUrl = local ? server.Url : null };
        return new Device(settings, db, api);
    }

    /// <summary>A page of this device: its services in place of the core's.</summary>
    private static T On<T>(Device device, T page) where T : MVVM.BaseViewModel
    {
        foreach (var (field, value) in new (string, object)[] { ("apiService", device.Api), ("databaseRepository", device.Db), ("localSettingsManager", device.Settings) })
            typeof(MVVM.BaseViewModel).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(page, value);
        return page;
    }

    [Fact]
    public async Task Sync_fills_an_empty_database_from_the_server()
    {
        using var server = new Stub("EvneZoServer", Seed);
        var device = NewDevice(1, server);
        Assert.Null(device.Db.GetCurrentOrganization());

        var page = On(device, new SyncronizePageViewModel { SyncOrganization = true, SyncCustomers = true, SyncProducts = true, SyncBilling = true, ForceUpdate = true });
        await page.SyncronizeCommand.ExecuteAsync(null);
        Assert.Equal(("ShowInfo", Resources.Strings.AppResources.UpdateOk), App.Instance.Shell.Calls.Where(c => c.Method.StartsWith("Show")).Select(c => (c.Method, c.Args[0])).Last());

        Assert.Equal("999999990", device.Db.GetCurrentOrganization().TaxID);
        Assert.Contains(device.Db.GetVatsAll(), v => v.Code == "NOR");
        Assert.Contains(device.Db.GetUsersAll(), u => u.UserName == "admin");
        Assert.Equal(new[] { 1, 2 }, device.Db.GetDevices().Select(d => d.Id).Order());
        // The server's currencies are stored and listed.
        Assert.Equal(string.Empty, await device.Api.GetCurrencies());
        Assert.Equal("EUR", Assert.Single(device.Db.GetCurrencies(null, false)).Code);
    }

    /// <summary>A simplified invoice saved by the core in training mode (where the licence rule lets it save).</summary>
    private static async Task<DocumentHeader> SaveTrainingDocumentAsync()
    {
        var db = App.Resolve<IDatabaseRepository>();
        if (!File.Exists(HashGenerator.DefaultKeyPath))
        {
            // The installation's signing key (the app signs every document with it).
            using var rsa = System.Security.Cryptography.RSA.Create(1024);
            Directory.CreateDirectory(Path.GetDirectoryName(HashGenerator.DefaultKeyPath)!);
            File.WriteAllText(HashGenerator.DefaultKeyPath, rsa.ExportRSAPrivateKeyPem());
        }
        // Saved as device 1, whose customer data is encrypted with its key (its local id).
        var settings = App.Resolve<ILocalSettingsManager>().GetLocalSettings();
        settings.Devices[1] = new string('a', 32);
        App.Resolve<ILocalSettingsManager>().SaveLocalSettings(settings);
        await App.SignInAsync();
        Assert.NotNull(db.GetCurrentOrganization());
        var series = db.GetBillingNumber("FSDEMO", (int)DocumentType.FS);
        var document = new DocumentHeader
        {
            TypeId = DocumentType.FS, BillingNumberId = series.Id, BillingNumber = series, DocumentDate = DateTime.Now,
            CustomerId = 1, CustomerDeviceId = 1, CustomerName = "Consumidor final", CustomerTaxID = "999999990", CustomerCountry = "PT",
            IsTaxIncluded = true, DecimalPlaces = 2, DecimalPlacesTaxes = 2,
            DocumentLines = { new DocumentLine { ProductId = 1, ProductDeviceId = 1, ProductCode = "P1", Description = "Artigo", Quantity = 1, UnitPrice = 2.5m,
                VATPercentage = 23, VatCode = "NOR", VatsHistoryId = 1, LineDate = DateTime.Now } },
        };
        document.UpdateTotalsSummary();
        Assert.Equal(string.Empty, await db.AddBillingDocumentAsync(document));
        return document;
    }

    [Fact]
    public async Task Integrate_billing_data_sends_a_saved_document_that_a_second_device_receives_through_the_cloud_and_the_local_server()
    {
        using var server = new Stub("EvneZoServer", Seed);
        var training = App.Resolve<IDatabaseRepository>();
        Assert.Equal(string.Empty, await training.InitDatabaseTrainingModeAsync("demo:loja@pos-demo.example"));
        string trainingFile = new LocalSettings().DatabaseFolderTrainingMode;

        // Device 1 (its database holds a saved document) sends it to the cloud.
        var first = await SaveTrainingDocumentAsync();
        var cloud1 = NewDevice(1, server, database: trainingFile);
        await On(cloud1, new SyncronizePageViewModel()).IntegrateBillingDataCommand.ExecuteAsync(null);
        Assert.Empty(await cloud1.Db.IntegrateBillingDocumentsInserts());

        // Device 2, new, receives it from the cloud with its billing data.
        var device2 = NewDevice(2, server);
        await On(device2, new SyncronizePageViewModel { SyncOrganization = true, SyncBilling = true }).SyncronizeCommand.ExecuteAsync(null);
        Assert.Equal(first.Number, (await device2.Db.GetBillingDocumentAsync(first.Id, 1))?.Number);

        // Through the on-site server: device 1 sends a second document, device 2 (not the main one) receives it.
        var second = await SaveTrainingDocumentAsync();
        var local1 = NewDevice(1, server, local: true, database: trainingFile);
        local1.Db.UpdateDevices(new[] { new Models.Device { Id = 1, LocalServerPwd = "local1" } });
        await On(local1, new SyncronizePageViewModel()).IntegrateBillingDataCommand.ExecuteAsync(null);
        // The device id is its licence row's; this unsigned row grants nothing (the check still refuses).
        device2.Db.LicenseUpdate(new License { DeviceId = 2, OrganizationTaxID = "999999990" });
        Assert.Equal(LicenseStatus.Invalid, device2.Db.CheckLicense());
        device2.Db.UpdateDevices(new[] { new Models.Device { Id = 2, LocalServerPwd = "local2" } });
        device2.Api.LocalServerUrl = server.Url;
        await On(device2, new SyncronizePageViewModel()).IntegrateBillingDataCommand.ExecuteAsync(null);
        Assert.Equal(second.Number, (await device2.Db.GetBillingDocumentAsync(second.Id, 1))?.Number);
    }

    [Fact]
    public async Task Registering_a_device_reaches_the_server_and_is_refused_by_the_licence_rule()
    {
        using var server = new Stub("EvneZoServer", Seed);
        var shell = App.Instance.Shell;
        shell.Answers["ShowMessageBox"] = a => true;
        try
        {
            // A device with its company's data (the training database's), not registered on the server yet.
            Assert.Equal(string.Empty, await App.Resolve<IDatabaseRepository>().InitDatabaseTrainingModeAsync("demo:loja@pos-demo.example"));
            var device = NewDevice(2, server, database: new LocalSettings().DatabaseFolderTrainingMode);
            var settings = device.Settings.GetLocalSettings();
            settings.AppServerCode = null;
            device.Settings.SaveLocalSettings(settings);

            // Not registered yet: the device cannot sign in to the server, and says so (instead of throwing).
            await On(device, new SyncronizePageViewModel()).IntegrateBillingDataCommand.ExecuteAsync(null);
            Assert.Contains(shell.Calls, c => c.Method == "ShowError" && Equals(c.Args[0], Resources.Strings.Languages.GetTranslation("LoginLocalFailed")));

            foreach (var (password, refusal) in new[] { ("wrong", "LoginFailed"), ("admin", "DeviceNotAuth") })
            {
                var page = On(device, new AppRegisterDevicePageViewModel { DeviceName = "Caixa 3" });
                page.OnInit(new UserAuth { Username = "admin", Password = password });
                int pages = shell.Pages.Count;
                await page.RegisterCommand.ExecuteAsync(null);
                Assert.Equal(Resources.Strings.Languages.GetTranslation(refusal), shell.Calls.Last(c => c.Method == "ShowMessageBox").Args[1]);
                Assert.Equal(pages, shell.Pages.Count);
                Assert.Null(device.Settings.GetLocalSettings().AppServerCode);
                Assert.True(page.RegisterCommand.CanExecute(null));
            }
        }
        finally
        {
            shell.Answers.Remove("ShowMessageBox");
        }
    }

    [Fact]
    public async Task The_update_check_reads_the_latest_version_and_the_update_stays_behind_the_licence()
    {
        using var server = new Stub("EvneZoServer", Seed + " --LatestVersion 99.1.2.3 --LatestVersionLink http://127.0.0.1:1/update.zip --LatestVersionFile update.zip");
        var db = App.Resolve<IDatabaseRepository>();
        Assert.Equal(string.Empty, await db.InitDatabaseTrainingModeAsync("demo:loja@pos-demo.example"));
        var api = App.Resolve<IApiService>();
        api.ServerUrl = server.Url;
        Assert.Equal("99.1.2.3", (await api.CheckForUpdatesAsync()).ProductVersion);

        // Training mode's licence is a trial: the updater finds nothing to install.
        Assert.Equal(LicenseStatus.Trial, db.CheckLicense());
        Assert.True(api.IsNetworkAvailable());
        var popup = new ViewDialogModels.PopupUpdaterViewModel();
        await popup.CheckForUpdatesCommand.ExecuteAsync(null);
        Assert.Null(popup.DevicesVersion);
        Assert.False(popup.UpdateCommand.CanExecute(null));
        Assert.Equal(Resources.Strings.AppResources.NoUpdatesFound, popup.UpdateMessage);
    }
}
