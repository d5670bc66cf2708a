/*
 * Exercises three outside integrations: the VIES VAT lookup, the e-commerce shop and the SAFE
 * signature account. Each runs against its own Stub process that the test starts and disposes with
 * using. The static settings addresses are pointed at the stub's URL before the API, page or
 * dialog uses them. Seed reinitialises the demo training database, signs in and clears the
 * scripted shell answers. The shop and SAFE tests call it only after their stub is running. The
 * SAFE test scripts the dialog answer and follows the sign-in redirect itself.
 */
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Models.Ecommerce;
using EvneZo.SAFE.Models;
using EvneZo.SAFE.Services;
using EvneZo.Services;
using EvneZo.ViewDialogModels;
using EvneZo.ViewModels;
using Xunit;

namespace EvneZo.App.Tests;

/// <summary>The shop, the VIES VAT check and the SAFE remote signature, each with its stand-in.</summary>
public sealed class OutsideServicesTests
{
    private readonly IDatabaseRepository db = App.Resolve<IDatabaseRepository>();
    private readonly ICacheService cache = App.Resolve<ICacheService>();

    /// <summary>
    /// Seed is synchronous, so it waits on the seeding task's Result and on SignInAsync run through
    /// Task.Run.
    /// </summary>
    private void Seed(string demo = "demo:loja@pos-demo.example")
    {
        Assert.Equal(string.Empty, db.InitDatabaseTrainingModeAsync(demo).Result);
        Task.Run(() => App.SignInAsync()).Wait();
        // Clearing the answers keeps scripted dialog replies left by earlier tests from answering
        // this one.
        App.Instance.Shell.Answers.Clear();
    }

    [Fact]
    public async Task The_VAT_check_tells_a_registered_number_from_an_unknown_or_malformed_one()
    {
        using var vies = new Stub("ViesServer", "--urls http://127.0.0.1:{port}");
        ServiceVies.ViesSettings.CheckVatAddress = vies.Url + "/";
        var api = App.Resolve<IApiService>();

        // The stub knows 123456789 as a registered number with that name, and 987654321 only as a
        // number not registered.
        ViesData valid = await api.GetViesData("123456789", "PT");
        Assert.True(valid.Valid);
        Assert.Equal("EMPRESA EXEMPLO LDA", valid.Name);
        Assert.False((await api.GetViesData("987654321", "PT")).Valid);
        // A number whose format doesn't fit its country gets a fault: not valid, and no name.
        ViesData malformed = await api.GetViesData("12AB", "PT");
        Assert.False(malformed.Valid);
        Assert.Null(malformed.Name);
    }

    [Fact]
    public async Task The_shop_products_and_orders_come_into_the_database_and_a_stock_change_goes_out()
    {
        // The stub accepts only the key SHOPKEY, and the saved configuration uses the same key.
        using var shop = new Stub("ShopServer", "--urls http://127.0.0.1:{port} --key SHOPKEY");
        Seed();
        db.UpdateStoreConfiguration(new StoreConfiguration { Url = shop.Url, ApiKey = "SHOPKEY" });

        var page = new EcommercePageViewModel();
        page.OnInit(null);
        // The refresh must bring exactly the stub's two products into the local table.
        await page.RefreshServerCommand.ExecuteAsync(null);
        Assert.Equal(new[] { "Caneca", "T-shirt" }, db.GetEcommerceProductsRange(null, 0, 10).Select(p => p.Name).OrderBy(n => n));

        var orders = new DialogEcommerceOrdersViewModel();
        await orders.LoadAsync();
        // A null Message means the order load raised no error.
        Assert.Null(orders.Message);
        Assert.Equal(new[] { "ORD000001", "ORD000002" }, db.GetEcommerceOrdersRange(0, 10, null).Select(o => o.Reference).OrderBy(r => r));

        // A delivery of the shop's product moves the local stock; the sync pushes it to the shop.
        var product = new Models.Product { Code = "CANECA", Name = "Caneca", IsActive = true };
        Assert.True(await db.UpdateProductInsert(product), product.ValidationMessage);
        // A supplier delivery of 7 for the local product CANECA moves its stock, with an empty
        // SupplierDocument as the header.
        Assert.True(await db.UpdateProductStocksAsync(new SupplierDocument(), new[] { new SupplierDocLine { ProductId = product.Id, ProductDeviceId = product.DeviceId, ProductCode = "CANECA", Quantity = 7 } }));
        // An empty string from the stock sync means it succeeded.
        Assert.Equal(string.Empty, await App.Resolve<IDataSyncService>().SyncStocksEcommerceAsync(null));
        // The shop's stock entry with ProductAttributeId 0 must now read 7.
        Assert.Equal(7, (await App.Resolve<IEcommerceService>().GetStockAvailables(2)).Single(s => s.ProductAttributeId == 0).Quantity);

        // A wrong key is refused by the shop and the refresh fails instead of emptying the list.
        db.UpdateStoreConfiguration(new StoreConfiguration { Url = shop.Url, ApiKey = "WRONG" });
        // OnInit runs again after the key is changed to "WRONG".
        page.OnInit(null);
        await Assert.ThrowsAsync<HttpRequestException>(() => page.RefreshServerCommand.ExecuteAsync(null));
        // After the failed refresh, the two products from before are still stored.
        Assert.Equal(2, db.GetEcommerceProductsCount(null));
    }

    [Fact]
    public async Task A_SAFE_signature_account_is_created_read_and_cancelled()
    {
        // The stub's user and password match the Credentials set below.
        using var safe = new Stub("SafeServer", "--urls http://127.0.0.1:{port} --user evnezo --password evnezo");
        SAFESettings.AuthorizeAddress = safe.Url + "/authorize";
        SAFESettings.RedirectAddress = safe.Url + "/Authorized";
        SAFESettings.AttributeManagerAddress = safe.Url + "/AttributeManager";
        SAFESettings.ServiceAddress = safe.Url + "/signatureAccount";
        SAFESettings.Credentials = new Models.SAFE.BasicAuth { ClientName = "EvneZo ERP", Username = "evnezo", Password = "evnezo" };
        Seed();
        var store = App.Resolve<IDatabaseService>();
        DialogWebBrowserViewModel browser = null;
        // Every ShowDialog is answered true, and the browser view model it opens is captured for
        // the redirect step below.
        App.Instance.Shell.Answers["ShowDialog"] = a => { browser = a[0] as DialogWebBrowserViewModel; return (bool?)true; };

        var dialog = new DialogSAFEViewModel();
        await dialog.Init();
        dialog.Email = "geral@example.pt";
        // Creating the account opens the browser dialog through the ShowDialog answer.
        dialog.CreateAccountSAFECommand.Execute(null);
        // The browser follows the sign-in page to the address it sends back to.
        using var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        using var signIn = await http.GetAsync(browser.Url);
        // Handing the redirect address to NavigatedAsync completes the authorisation and stores
        // the account.
        await browser.NavigatedAsync(signIn.Headers.Location!.ToString());

        // The account is stored and read back with the device's key.
        Config config = await store.GetSafeConfig(cache.Organization.Id);
        // The null-conditional makes a missing config fail this assertion rather than throw.
        Assert.False(string.IsNullOrEmpty(config?.AccessToken));
        Assert.False(string.IsNullOrEmpty(config.CredentialID));
        Assert.False(string.IsNullOrEmpty(dialog.ValidUntil));

        await dialog.CancelAccountSAFECommand.ExecuteAsync(null);
        // After cancelling, the organisation has no stored SAFE config, and no message box was
        // shown.
        Assert.Null(await store.GetSafeConfig(cache.Organization.Id));
        Assert.DoesNotContain(App.Instance.Shell.Calls, c => c.Method == "ShowMessageBox");
        // Cancelled at SAFE too: the account's token no longer reads its credentials.
        await Assert.ThrowsAnyAsync<Exception>(() => App.Resolve<IDocumentSignSAFE>().GetCredentialID(config));
        // The ShowDialog answer is removed so it cannot answer dialogs in later tests.
        App.Instance.Shell.Answers.Clear();
    }
}
