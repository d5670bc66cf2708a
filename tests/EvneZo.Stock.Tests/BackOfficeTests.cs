/*
 * Drives the back-office view models the way the UI would, with the shell scripted to answer
 * dialogs, pickers and message boxes, and then checks what was stored and what the shell was asked
 * to do. Each test first awaits StartAsync, and all but the label test dispose the returned
 * printer at once. A test sets Shell.Answers for a shell method before running the command that
 * calls it. The answer often fills in the dialog and runs its save from inside the ShowDialog
 * call, so the command sees the saved result when the call returns. The assertions then read the
 * data back and inspect Shell.Pages and the recorded Shell.Calls.
 */
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.ViewDialogModels;
using EvneZo.ViewModels;
using FubarDev.FtpServer;
using FubarDev.FtpServer.FileSystem.DotNet;
using Microsoft.Extensions.DependencyInjection;
using SkiaSharp;
using Xunit;
using static EvneZo.App.Tests.StockTests;

namespace EvneZo.App.Tests;

/// <summary>
/// Loyalty, e-commerce and the admin pages and dialogs, each through its view model.
/// </summary>
public class BackOfficeTests
{
    /// <summary>
    /// Every test shares this one shell, so an answer set earlier keeps answering every later call
    /// to that method until the key is assigned again.
    /// </summary>
    private static Shell Shell => App.Instance.Shell;

    /// <summary>Runs the dialog's save as the user would, from inside the shell's ShowDialog.</summary>
    private static void SaveDialog(MVVM.BaseDialogViewModel dialog) => dialog.SaveDialogCommand.ExecuteAsync(null).GetAwaiter().GetResult();

    /// <summary>
    /// Covers one loyalty customer from creation, through lookup and a duplicate card number, to
    /// options and point movements.
    /// </summary>
    [Fact]
    public async Task Loyalty_card_is_created_and_found_options_are_saved_and_movements_added_and_listed()
    {
        var (printer, _) = await StartAsync();
        printer.Dispose();
        DialogCustomerLoyaltyDetailsViewModel details = null;
        // Only a new customer (Id 0) is named and saved here; a customer opened by the edit
        // command is just captured, so its loaded name can be checked.
        Shell.Answers["ShowDialog"] = a =>
        {
            details = (DialogCustomerLoyaltyDetailsViewModel)a[0];
            if (details.Customer.Id == 0) { details.Customer.Name = "Ana Lima"; SaveDialog(details); }
            return true;
        };
        var page = new CustomerLoyaltyPageViewModel();
        await page.NewCustomerCommand.ExecuteAsync(null);
        // Keeps the number the saved customer holds, which the steps below use to edit, duplicate
        // and search the card.
        string card = details.Customer.CardNumber;
        Assert.NotNull(Db.GetCustomerLoyaltyFromCard(card));

        // Reset so the next assertion proves the edit command opened a dialog of its own, not the
        // one left over from creation.
        details = null;
        // Edit first asks for a card number, and this answer hands back the card just created.
        Shell.Answers["ShowMessageInput"] = a => card;
        await page.EditCustomerCommand.ExecuteAsync(null);
        Assert.Equal("Ana Lima", details.Customer.Name);
        // A number no card has leads to a message box whose second argument is the no-customer
        // text.
        Shell.Answers["ShowMessageInput"] = a => "999999";
        await page.EditCustomerCommand.ExecuteAsync(null);
        Assert.Contains(Shell.Calls, c => c.Method == "ShowMessageBox" && Equals(c.Args[1], Resources.Strings.AppResources.NoCustomerAssociatedToCard));

        // A second card can't take the first card's number; the cards list finds a card by its number.
        await page.NewCustomerCommand.ExecuteAsync(null);
        // The answer above has already named and saved this second customer once; giving it the
        // first card's number and saving again must be refused with a message naming that card.
        details.Customer.CardNumber = card;
        SaveDialog(details);
        Assert.Equal($"O cartão {card} já está atribuído a outro cliente", details.Message);
        var list = new CustomerLoyaltyListPageViewModel();
        await list.OnInitAsync(null);
        list.Search = card;
        await list.SearchRecordsCommand.ExecuteAsync(null);
        Assert.Equal(card, Assert.Single(list.Records).CardNumber);

        // Options: months of validity must be above zero.
        var options = new CustomerLoyaltyOptionsPageViewModel();
        options.OnInit(null);
        // Zero is refused with a message. Then 18 is stored and the page moves to the loyalty
        // start page.
        options.Options.ValidPointsInMonths = 0;
        await options.SaveCommand.ExecuteAsync(null);
        Assert.NotEmpty(options.Message);
        options.Options.ValidPointsInMonths = 18;
        await options.SaveCommand.ExecuteAsync(null);
        Assert.Equal(18, Db.GetLoyaltyOptions().ValidPointsInMonths);
        Assert.IsType<CustomerLoyaltyInitialPageViewModel>(Shell.Pages.Last());

        // The answer below captures this variable, so changing it before a command sets the points
        // of the next movement.
        decimal points = 50;
        Shell.Answers["ShowDialog"] = a =>
        {
            var movement = (DialogCustomerLoyaltyMovementViewModel)a[0];
            (movement.Points, movement.Description) = (points, "Oferta de abertura");
            SaveDialog(movement);
            return true;
        };
        // Reloaded by card number so the movements page gets the stored customer, with the Id and
        // DeviceId the total is later read by.
        var customer = Db.GetCustomerLoyaltyFromCard(card);
        var movements = new CustomerLoyaltyMovementsPageViewModel();
        await movements.OnInitAsync(customer);
        await movements.NewMovementCommand.ExecuteAsync(null);
        Assert.Equal((50, 1), (Assert.Single(movements.Records).Points, movements.NumberOfRecords));
        // One movement of 50 gives a total of 50, which is read back through the decrypt call.
        Assert.Equal(50, (await Db.DecryptLoyaltyCustomer(customer.Id, customer.DeviceId)).TotalPoints);
        // The movements sort by their points, both ways.
        points = 20;
        await movements.NewMovementCommand.ExecuteAsync(null);
        // With movements of 20 and 50 stored, ascending yields 20, 50 and descending yields 50,
        // 20, so each direction is shown to take effect.
        await movements.OnSorting(new DataGridSort { Column = nameof(LoyaltyMovement.Points), Sort = SortDirection.ASC });
        Assert.Equal(new[] { 20m, 50m }, movements.Records.Select(m => m.Points));
        await movements.OnSorting(new DataGridSort { Column = nameof(LoyaltyMovement.Points), Sort = SortDirection.DESC });
        Assert.Equal(new[] { 50m, 20m }, movements.Records.Select(m => m.Points));
    }

    /// <summary>
    /// Saves the shop settings through their dialog, pulls the product list from a stub shop, and
    /// loads its orders.
    /// </summary>
    [Fact]
    public async Task Ecommerce_settings_are_saved_products_refreshed_from_the_shop_and_orders_read()
    {
        var (printer, _) = await StartAsync();
        printer.Dispose();
        // The key given to the stub is the same one the settings answer saves below.
        using var shop = new Stub("ShopServer", "--urls http://127.0.0.1:{port} --key SHOPKEY");
        Shell.Answers["ShowDialog"] = a =>
        {
            var settings = (DialogEcommerceSettingsViewModel)a[0];
            (settings.Settings.Url, settings.Settings.ApiKey) = (shop.Url, "SHOPKEY");
            SaveDialog(settings);
            return true;
        };
        var vm = new EcommercePageViewModel();
        vm.OnInit(null);
        vm.EcommerceSettingsCommand.Execute(null);
        Assert.Equal(shop.Url, Db.GetStoreConfiguration().Url);

        // After the refresh the page must list exactly these two products, in this order.
        await vm.RefreshServerCommand.ExecuteAsync(null);
        Assert.Equal(new[] { "Caneca", "T-shirt" }, vm.Records.Select(p => p.Name));

        DialogEcommerceOrdersViewModel orders = null;
        // Only captures the orders dialog; the test then awaits LoadAsync on it directly.
        Shell.Answers["ShowDialog"] = a => { orders = (DialogEcommerceOrdersViewModel)a[0]; return true; };
        vm.ShowOrdersCommand.Execute(null);
        await orders.LoadAsync();
        Assert.Null(orders.Message);
        // A stored order count above zero shows that loading saved the orders as well as listing
        // them.
        Assert.True(Db.GetEcommerceOrdersCount(null) > 0);
        Assert.NotEmpty(orders.Records);
    }

    /// <summary>
    /// Walks the database management page through backup, clean-up, an upload over FTP, device
    /// credentials and the organisation folder.
    /// </summary>
    [Fact]
    public async Task Database_management_keeps_the_backup_folder_backs_up_cleans_uploads_and_sets_devices_and_organisation_folder()
    {
        var (printer, _) = await StartAsync();
        printer.Dispose();
        var settings = App.Resolve<ILocalSettingsManager>();
        // A fresh folder, so the single-zip check after the backup counts only that backup.
        string backups = Directory.CreateTempSubdirectory("backups").FullName;
        var vm = new DbManagementPageViewModel();
        vm.OnInit(null);
        Shell.Answers["ChooseFolder"] = a => backups;
        vm.ChooseFolderForBackupsCommand.Execute(null);
        Assert.Equal(backups, settings.GetLocalSettings().DatabaseBackupFolder);

        // The backup asks for a folder through a dialog, which is saved as offered; the zip is
        // then expected in the chosen backups folder.
        Shell.Answers["ShowDialog"] = a => { SaveDialog((DialogChooseFolderViewModel)a[0]); return true; };
        vm.DoDatabseBackupCommand.Execute(null);
        string backup = Assert.Single(Directory.GetFiles(backups, "*.zip"));

        // Archives older than 30 days go, except the newest of them.
        for (int i = 0; i < 3; i++)
        {
            string old = Path.Combine(backups, $"old{i}.zip");
            File.WriteAllText(old, "x");
            // The stale archives date 40, 41 and 42 days back. With the fresh backup that makes
            // four zips; cleaning removes old1 and old2 and keeps old0, the newest stale one, so 2
            // remain.
            File.SetLastWriteTime(old, DateTime.Now.AddDays(-40 - i));
        }
        vm.ChooseFolderForBackupsCommand.Execute(null);
        await vm.CleanBackupFolderCommand.ExecuteAsync(null);
        Assert.Equal(2, Directory.GetFiles(backups, "*.zip").Length);
        Assert.True(File.Exists(backup));

        // Upload of a fresh backup to an FTP server.
        string ftpRoot = Directory.CreateTempSubdirectory("ftp").FullName;
        Directory.CreateDirectory(Path.Combine(ftpRoot, "copias"));
        // One port is shared by the in-process server options and the URL the dialog is given.
        int port = Stub.FreePort();
        var services = new ServiceCollection();
        services.Configure<DotNetFileSystemOptions>(o => o.RootPath = ftpRoot);
        services.Configure<FtpServerOptions>(o => (o.ServerAddress, o.Port) = ("127.0.0.1", port));
        // Anonymous authentication, matching the anonymous user name the dialog answer supplies.
        services.AddFtpServer(b => b.UseDotNetFileSystem().EnableAnonymousAuthentication());
        await using var provider = services.BuildServiceProvider();
        var ftp = provider.GetRequiredService<IFtpServerHost>();
        await ftp.StartAsync(CancellationToken.None);
        // The finally block stops the server even when an assertion inside fails.
        try
        {
            Shell.Answers["ShowDialog"] = a =>
            {
                var dialog = (DialogFTPViewModel)a[0];
                (dialog.URL, dialog.Username, dialog.Password) = ($"ftp://127.0.0.1:{port}/copias", "anonymous", "teste@example.com");
                SaveDialog(dialog);
                // Checked inside the answer, because the dialog is reachable only there; a null
                // message means the save reported no error.
                Assert.Null(dialog.Message);
                return true;
            };
            await vm.SaveBackupDatabaseCommand.ExecuteAsync(null);
            Assert.Single(Directory.GetFiles(Path.Combine(ftpRoot, "copias"), "*.zip"));
            // The URL used for the upload is also stored.
            Assert.Equal($"ftp://127.0.0.1:{port}/copias", Db.GetFTP().URL);
        }
        finally
        {
            await ftp.StopAsync(CancellationToken.None);
        }

        // Sets a password on the first listed device and saves it; the first stored device is then
        // expected to hold it.
        Shell.Answers["ShowDialog"] = a => { var d = (DialogDeviceLocalServiceViewModel)a[0]; d.Devices[0].LocalServerPwd = "segredo"; SaveDialog(d); return true; };
        vm.SetDeviceCredentialsCommand.Execute(null);
        Assert.Equal("segredo", Db.GetDevicesLocal().First().LocalServerPwd);

        // The organisation's database folder: the app's settings and empresas.config (008).
        string orgFolder = Directory.CreateTempSubdirectory("org").FullName;
        Shell.Answers["ChooseFolder"] = a => orgFolder;
        // Confirms every message box the organisation setup raises.
        Shell.Answers["ShowMessageBox"] = a => true;
        try
        {
            vm.ConfigMultiOrganizationCommand.Execute(null);
            Assert.Equal(orgFolder, settings.GetLocalSettings().DatabaseFolder);
            // For that organisation id the database path resolves to evnezo.db inside the chosen
            // folder.
            Assert.Equal(Path.Combine(orgFolder, "evnezo.db"), Service.Entities.LaunchSettings.GetConfig().GetOrganizationDatabasePath("999999990"));
        }
        finally
        {
            // The local settings and empresas.config outlive this test, so both are reset even
            // after a failure.
            var local = settings.GetLocalSettings();
            (local.DatabaseFolder, local.DatabaseBackupFolder) = (null, null);
            settings.SaveLocalSettings(local);
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvneZo ERP", "empresas.config"));
        }
    }

    /// <summary>
    /// Checks that each hub command opens its page, and that each one is refused once its module is
    /// denied.
    /// </summary>
    [Fact]
    public async Task Master_data_hub_reaches_each_page_and_refuses_without_the_permission()
    {
        var (printer, _) = await StartAsync();
        printer.Dispose();
        var hub = new DbTablesPageViewModel();
        // Each hub command, the page it should push, and the module that guards it; currencies are
        // guarded by Admin and retention taxes by ListVats.
        var targets = new (CommunityToolkit.Mvvm.Input.IRelayCommand Command, Type Page, AppModule Module)[]
        {
            (hub.GoToProductsCommand, typeof(ProductsPageViewModel), AppModule.ListProducts),
            (hub.GoToCustomersCommand, typeof(CustomersPageViewModel), AppModule.ListCustomers),
            (hub.GoToSuppliersCommand, typeof(SuppliersPageViewModel), AppModule.ListSuppliers),
            (hub.GoToBillingNumbersCommand, typeof(BillingNumbersPageViewModel), AppModule.ListBillingNumbers),
            (hub.GoToPaymentMechanismsCommand, typeof(PaymentMechanismsPageViewModel), AppModule.ListPaymentMechanisms),
            (hub.GoToCurrencyCommand, typeof(CurrenciesPageViewModel), AppModule.Admin),
            (hub.GoToVatsCommand, typeof(VatsPageViewModel), AppModule.ListVats),
            (hub.GoToRetentionTaxesCommand, typeof(RetentionTaxesPageViewModel), AppModule.ListVats),
            (hub.GoToUsersCommand, typeof(UsersPageViewModel), AppModule.ListUsers),
            (hub.GoToReportsCommand, typeof(ReportsPageViewModel), AppModule.ListReports),
            (hub.GoToEcommerceCommand, typeof(EcommercePageViewModel), AppModule.ListEcommerce),
        };
        foreach (var (command, page, _) in targets)
        {
            command.Execute(null);
            // Checked after each command, so each one must push its own page on top.
            Assert.IsType(page, Shell.Pages.Last());
        }

        // The operator, denied one module at a time as the user dialog saves it, is refused its page.
        const string operador = "00000000-0000-0000-0000-000000000001";
        try
        {
            foreach (var (command, _, module) in targets)
            {
                // Replaces the operator's denied list with this one module and signs in again
                // before trying the command. A refused command pushes no page, and the last shell
                // call is a message box.
                await Db.UpdateUserDeniedModulesAsync(operador, new[] { new UserDeniedModule { UserId = operador, DeniedModule = module } });
                await App.SignInAsync("operador");
                int pages = Shell.Pages.Count;
                command.Execute(null);
                Assert.Equal(pages, Shell.Pages.Count);
                Assert.Equal("ShowMessageBox", Shell.Calls.Last().Method);
            }
        }
        finally
        {
            // Runs even when an assertion fails, so the denial left by the loop does not carry
            // into other tests.
            await Db.UpdateUserDeniedModulesAsync(operador, null);
        }
    }

    /// <summary>
    /// Covers the operator's picture (set, exported, deleted) and a denied module, both stored and
    /// applied to the signed-in user.
    /// </summary>
    [Fact]
    public async Task User_properties_deny_modules_and_store_export_and_delete_the_picture()
    {
        var (printer, _) = await StartAsync();
        printer.Dispose();
        await App.SignInAsync("operador");
        var cache = App.Resolve<ICacheService>();
        var operador = Db.UserGetById("00000000-0000-0000-0000-000000000001");
        string picture = Path.Combine(Directory.CreateTempSubdirectory("pic").FullName, "foto.png");
        // A blank 300 by 150 PNG is written as the file to choose.
        using (var bitmap = new SKBitmap(300, 150))
        using (var image = SKImage.FromBitmap(bitmap))
        using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
            File.WriteAllBytes(picture, data.ToArray());

        var vm = new DialogUserPropertiesViewModel();
        vm.Init(operador);
        Shell.Answers["ChooseFile"] = a => picture;
        await vm.EditUserImageCommand.ExecuteAsync(null);
        // The image goes in 300 wide and is stored 100 wide, so the stored logo is a resized
        // image, not the chosen file's bytes.
        Assert.Equal(100, SKBitmap.Decode(Db.UserGetById(operador.UserId).Logo).Width);

        string export = picture + ".copia.png";
        Shell.Answers["SaveFile"] = a => export;
        vm.ExportUserImageCommand.Execute(null);
        // The exported file must hold exactly the logo bytes the view model keeps.
        Assert.Equal(vm.User.Logo, File.ReadAllBytes(export));

        await vm.DeleteUserImageCommand.ExecuteAsync(null);
        Assert.Null(Db.UserGetById(operador.UserId).Logo);

        // Turning off only SAFT must store exactly one denial. Because the operator is the
        // signed-in user, the cache then refuses SAFT as well.
        vm.Modules.Single(m => m.Module == AppModule.SAFT).IsOn = false;
        await vm.SaveDialogCommand.ExecuteAsync(null);
        // Checked again after the save: the deleted logo is still null.
        Assert.Null(Db.UserGetById(operador.UserId).Logo);
        Assert.Equal(AppModule.SAFT, Assert.Single(Db.GetUserDeniedModules(operador.UserId)).DeniedModule);
        Assert.False(cache.HavePermission(AppModule.SAFT));

        // Saving another user's permissions leaves the signed-in user's own in force.
        var admin = new DialogUserPropertiesViewModel();
        // The admin's dialog is saved unchanged, and the cache still refuses SAFT to the signed-in
        // operator.
        admin.Init(Db.UserGetByUsername("admin"));
        await admin.SaveDialogCommand.ExecuteAsync(null);
        Assert.False(cache.HavePermission(AppModule.SAFT));
    }

    /// <summary>
    /// Edits the vehicle categories twice, then saves a vehicle with a chosen customer, reads it
    /// back and deletes it.
    /// </summary>
    [Fact]
    public async Task Vehicle_is_saved_with_its_customer_and_deleted_and_its_categories_saved()
    {
        var (printer, _) = await StartAsync();
        printer.Dispose();
        Shell.Answers["ShowDialog"] = a =>
        {
            var categories = (DialogVehicleCategoriesViewModel)a[0];
            (categories.Brands, categories.Models, categories.Fuels, categories.Colors) = ("Renault\nAudi", "Clio", "Gasóleo", "Azul");
            // Saved synchronously because the answer has to return its value at once.
            categories.SaveCommand.ExecuteAsync(null).GetAwaiter().GetResult();
            return true;
        };
        var vm = new DialogVehicleEditViewModel();
        vm.Init(null);
        await vm.ShowVehicleCategoriesCommand.ExecuteAsync(null);
        // Brands typed as Renault then Audi come back as Audi, Renault, so the brand list is
        // returned sorted.
        Assert.Equal(new[] { "Audi", "Renault" }, vm.Brands);
        Assert.Equal(new[] { "Clio", "Gasóleo", "Azul" }, vm.Models.Concat(vm.Fuels).Concat(vm.Colors));

        // A second edit replaces a list; an emptied list is saved empty.
        Shell.Answers["ShowDialog"] = a =>
        {
            var categories = (DialogVehicleCategoriesViewModel)a[0];
            (categories.Brands, categories.Fuels) = ("Seat", null);
            categories.SaveCommand.ExecuteAsync(null).GetAwaiter().GetResult();
            return true;
        };
        await vm.ShowVehicleCategoriesCommand.ExecuteAsync(null);
        Assert.Equal(new[] { "Seat" }, vm.Brands);
        Assert.Empty(vm.Fuels);

        Shell.Answers["ShowDialog"] = a =>
        {
            var choose = (DialogChooseCustomerViewModel)a[0];
            // The pager is initialised by hand so Records has rows; the first customer is selected
            // and the dialog saved.
            choose.InitPaggerAsync().GetAwaiter().GetResult();
            choose.SelectedRecord = choose.Records.First();
            SaveDialog(choose);
            return true;
        };
        vm.SearchCustomerCommand.Execute(null);
        Assert.NotNull(vm.Customer);
        (vm.Vehicle.Registration, vm.Vehicle.Brand) = ("AA-00-BB", "Audi");
        vm.SaveCommand.Execute(null);
        var saved = Db.GetVehicle("AA-00-BB");
        // The stored vehicle carries the chosen customer's Id and DeviceId together with the
        // brand.
        Assert.Equal((vm.Customer.Id, vm.Customer.DeviceId, "Audi"), (saved.CustomerId, saved.CustomerDeviceId, saved.Brand));
        Assert.Equal(1, Db.GetVehiclesCount(null, vm.Customer.Id, vm.Customer.DeviceId));
        // The first page of ten, with no search text and no sort, holds only this vehicle.
        Assert.Equal("AA-00-BB", Assert.Single(Db.GetVehiclesRange(0, 10, null, vm.Customer.Id, vm.Customer.DeviceId, null, SortDirection.NONE)).Registration);
        // The list sorted by a column pages the same vehicle.
        Assert.Equal("AA-00-BB", Assert.Single(Db.GetVehiclesRange(0, 10, null, vm.Customer.Id, vm.Customer.DeviceId, "Registration", SortDirection.DESC)).Registration);

        // Deletes the vehicle the dialog holds, so the registration no longer finds one.
        vm.DeleteCommand.Execute(null);
        Assert.Null(Db.GetVehicle("AA-00-BB"));
    }

    /// <summary>
    /// Prints product cards and food labels through their popups, checks the stored settings and
    /// printed text, then opens both designers.
    /// </summary>
    [Fact]
    public async Task Label_settings_are_saved_labels_printed_and_the_designer_opens_in_the_shell()
    {
        var (printer, folder) = await StartAsync();
        // Kept until the end of the test, because the printed jobs are read from its folder.
        using var _ = printer;
        var products = new[] { Product("VES01"), Product("VES02") };
        var print = App.Resolve<IPrintingService>();

        // The products page (the caller) prints what the popup hands back.
        var cards = new PopupPrintProductsCardsViewModel();
        // The callback stands in for the products page: it prints the slice of products picked by
        // the popup's skip and take, with the popup's settings and report.
        cards.Init(new PrintProductsPubSub { MaxProducts = 2 }, c => print.PrintProductsLabelReport(products.Skip(c.SkipProducts).Take(c.TakeProducts), c.ReportSettings, c.ReportId).GetAwaiter().GetResult());
        // Shop and product names on, code and price off; a second print updates the settings saved by the first.
        (cards.ReportSettings.DisplayName, cards.ReportSettings.PrintName, cards.ReportSettings.PrintProductName) = ("Loja Centro", true, true);
        cards.PrintCommand.Execute(null);
        cards.ReportSettings.DisplayName = "Loja Sul";
        // A second print with the same settings Id; the stored row keeps that Id and takes the new
        // display name.
        cards.PrintCommand.Execute(null);
        var stored = await Db.LabelReportSettingsGetAsync(LabelReportSettingsType.ProductIdentification);
        Assert.Equal((cards.ReportSettings.Id, "Loja Sul"), (stored.Id, stored.DisplayName));

        var food = new PopupPrintFoodReportsViewModel();
        food.Init(new PrintProductsPubSub { Organization = Db.GetCurrentOrganization() }, c => print.PrintFoodReportAsync(products, c.ReportSettings, c.ReportId).GetAwaiter().GetResult());
        var date = new DateTime(2026, 3, 1);
        (food.Lote, food.Peso, food.Data) = ("L-7", 1.25m.ToString(), date.ToShortDateString());
        food.PrintCommand.Execute(null);
        Assert.Equal("EvneZo Formação", (await Db.LabelReportSettingsGetAsync(LabelReportSettingsType.Food)).DisplayName);
        // Takes the files Jobs returns for three prints (two card prints and one food print),
        // decodes them as Latin-1 and joins them, so each check covers every print.
        string printed = string.Concat(Jobs(folder, 3).Select(f => System.Text.Encoding.Latin1.GetString(File.ReadAllBytes(f))));
        Assert.Contains("Loja Sul", printed);
        Assert.Contains("T-shirt", printed);
        // With code and price turned off, neither the product code nor its price in currency
        // format may appear.
        Assert.DoesNotContain("VES01", printed);
        Assert.DoesNotContain(products[0].UnitPrice.ToString("C"), printed);
        Assert.Contains("Batch: L-7", printed);
        Assert.Contains("Quantity: " + 1.25m, printed);
        Assert.Contains("ExpirationDate: " + date, printed);

        cards.OpenDesignerCommand.Execute(null);
        food.OpenDesignerCommand.Execute(null);
        // The third argument of EditReport names the report; the cards designer comes first and
        // the food designer second, in call order.
        Assert.Equal(new object[] { "PosLabelsReport", "PosProductLabelsReport" },
            Shell.Calls.Where(c => c.Method == "EditReport").Select(c => c.Args[2]));
    }

    /// <summary>
    /// A refused navigation keeps the current page's load callback; an accepted one installs the
    /// callback of the new page.
    /// </summary>
    [Fact]
    public async Task A_refused_navigation_leaves_the_load_callback_with_the_page_that_stays()
    {
        var (printer, _) = await StartAsync();
        printer.Dispose();
        // Gives the object behind the delegate last passed to the shell's LoadComplete setter,
        // which is the view model whose callback is installed.
        object LoadCallbackTarget() => ((Action<object>)Shell.Calls.Last(c => c.Method == "set_LoadComplete").Args[0]).Target;
        var order = new BackofficePurchaseOrderPageViewModel();
        // A document with a total of 10; since the message box answers false, the navigation below
        // is refused.
        order.Document = new DocumentHeader { Total = 10 };
        Shell.Answers["ShowMessageBox"] = a => false;

        order.Navigate(new MainPageViewModel());
        // No page is pushed, and the callback still belongs to the order page.
        Assert.Empty(Shell.Pages);
        Assert.Same(order, LoadCallbackTarget());

        Shell.Answers["ShowMessageBox"] = a => true;
        var main = new MainPageViewModel();
        // This time the message box confirms, so main becomes the only page and its callback
        // replaces the order page's.
        order.Navigate(main);
        Assert.Same(main, Shell.Pages.Single());
        Assert.Same(main, LoadCallbackTarget());
    }
}
