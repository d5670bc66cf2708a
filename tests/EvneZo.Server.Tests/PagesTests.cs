/*
 * Drives view models through the test App's shell instead of a UI: the shell records pushed pages
 * in Pages and calls in Calls, and returns canned results from Answers. Each test first sets up
 * the training database. The first test saves settings before signing in and checks what the login
 * loads into the cache. It then follows the menu to two pages and checks a second user's PIN and
 * denied modules. Its finally block removes the message-box answer and signs in again, so later
 * tests start signed in. The second test edits one record on a list page.
 */
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.ViewModels;
using Xunit;

namespace EvneZo.App.Tests;

public class PagesTests
{
    [Fact]
    public async Task Login_opens_the_main_page_whose_menu_reaches_saft_and_products_and_a_wrong_password_is_refused()
    {
        var shell = App.Instance.Shell;
        var db = App.Resolve<IDatabaseRepository>();
        // An empty string is success here, as for the other repository calls asserted below.
        Assert.Equal(string.Empty, await db.InitDatabaseTrainingModeAsync("demo:loja@pos-demo.example"));
        // Saved before the sign-in, which loads them: the organisation's new business name, and the roll
        // printer, scale and customer display chosen in the device's settings.
        db.ChangeOrganizationBusinessName(new Organization { BusinessName = "Loja Nova Lda" });
        App.SaveDevice(null, new RollPrinter { Name = "Balcão" }, new Scale { Name = "Balança" }, new CustomerDisplay { Name = "Visor" });
        // Every message box answers true, so a confirmation during sign-in goes ahead instead of
        // blocking.
        shell.Answers["ShowMessageBox"] = a => true;
        try
        {
            var login = new LoginPageViewModel { Username = "admin", Password = "x" };
            await login.LoginCommand.ExecuteAsync(null);
            // Pages[^1] is the page pushed last, so this checks that the login navigated to the
            // main page.
            var main = Assert.IsType<MainPageViewModel>(shell.Pages[^1]);
            await main.OnInitAsync(null);
            var cache = App.Resolve<ICacheService>();
            // The cache holds the business name saved before the login, which shows the sign-in
            // read it from the database.
            Assert.Equal(("Loja Nova Lda", 1), (cache.Organization.BusinessName, cache.LocalDevice.DeviceId));
            Assert.Equal(("Balcão", "Balança", "Visor"), (cache.RollPrinter?.Name, cache.Scale?.Name, cache.CustomerDisplay?.Name));
            Assert.NotEmpty(cache.DocumentTypes);
            // A customer as the server's sync stores it (from a device whose data needs no key here):
            // the Customers page lists it after the next sign-in.
            await db.InitDbCustomersAsync(new ApiCustomersModel { Customers = new[] { new Customer { Id = 1, DeviceId = 77, OrganizationId = 1, Name = "Cliente da nuvem", IsActive = true } } });

            foreach (var (id, type) in new[] { ("SaftPageViewModel", typeof(SaftPageViewModel)), ("ProductsPageViewModel", typeof(ProductsPageViewModel)) })
            {
                // The menu item is found by UniqueId, which here is the view model's type name.
                // Assert.Single fails if the id is missing or appears twice.
                main.OpenMenuItemCommand.Execute(Assert.Single(main.MenuItems, m => m.UniqueId == id));
                Assert.IsType(type, shell.Pages[^1]);
            }
            // The loop ends with the products page on top of the shell.
            var products = (ProductsPageViewModel)shell.Pages[^1];
            await products.OnInitAsync(null);
            Assert.NotEmpty(products.Records);

            // A user outside the two training users is checked against its hash (here its POS PIN),
            // and its menu leaves out the modules denied to it.
            string userId = Guid.NewGuid().ToString();
            await db.InitDbOrganizationUsersAsync(new[] { new User { Id = 3, DeviceId = 1, OrganizationId = 1, UserId = userId, UserName = "caixa", IsActive = true } });
            await db.ChangePosPinAsync("caixa", "1234");
            await db.UpdateUserDeniedModulesAsync(userId, new[] { new UserDeniedModule { UserId = userId, DeniedModule = AppModule.SAFT } });
            // The count is taken before the failed login; the same count afterwards shows that no
            // page was pushed.
            int pages = shell.Pages.Count;
            // 4321 is not the PIN set above, so the login fails and LoginFailed is the message
            // box's second argument.
            var caixa = new LoginPageViewModel { Username = "caixa", Password = "4321" };
            await caixa.LoginCommand.ExecuteAsync(null);
            Assert.Equal(pages, shell.Pages.Count);
            Assert.Contains(shell.Calls, c => c.Method == "ShowMessageBox" && Equals(c.Args[1], Resources.Strings.AppResources.LoginFailed));

            caixa.Password = "1234";
            await caixa.LoginCommand.ExecuteAsync(null);
            main = Assert.IsType<MainPageViewModel>(shell.Pages[^1]);
            await main.OnInitAsync(null);
            // SAFT is gone because of the denied-module row saved for this user, while products,
            // which are not denied, stay.
            Assert.DoesNotContain(main.MenuItems, m => m.UniqueId == "SaftPageViewModel");
            Assert.Contains(main.MenuItems, m => m.UniqueId == "ProductsPageViewModel");
            var customers = new CustomersPageViewModel();
            await customers.OnInitAsync(null);
            Assert.Contains(customers.Records, c => c.Name == "Cliente da nuvem");
        }
        finally
        {
            shell.Answers.Remove("ShowMessageBox");
            // Signs in through the App again, so the test does not leave the caixa session in
            // place.
            await App.SignInAsync();
        }
    }

    [Fact]
    public async Task A_master_data_page_lists_its_records_and_saves_the_edited_one()
    {
        var db = App.Resolve<IDatabaseRepository>();
        Assert.Equal(string.Empty, await db.InitDatabaseTrainingModeAsync("demo:loja@pos-demo.example"));
        var page = new VatsPageViewModel();
        await page.OnInitAsync(null);
        // NumberOfRecords equals the count of all VATs, inactive ones included.
        Assert.Equal(db.GetVatsAll().Count(), page.NumberOfRecords);
        // An active VAT is picked so that clearing IsActive is a real change; First throws if none
        // is active.
        var vat = page.Records.First(v => v.IsActive);
        vat.IsActive = false;
        page.SelectedRecord = vat;
        await page.SaveCommand.ExecuteAsync(null);
        // The change must reach both the database and the page's own list after the save.
        Assert.False(db.GetVatsAll().Single(v => v.Id == vat.Id).IsActive);
        Assert.False(page.Records.Single(v => v.Id == vat.Id).IsActive);
    }
}
