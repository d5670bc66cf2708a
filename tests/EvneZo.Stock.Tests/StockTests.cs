/*
 * Drives the stock pages' view models against the demo database and a PrinterServer Stub that
 * writes each job it receives to a .prn file. Each test calls StartAsync first: it reseeds, points
 * all four printer names at the stub's host and port, turns print preview off, signs in and clears
 * recorded shell calls. The test then disposes the returned stub. Jobs polls the stub's folder for
 * the expected number of non-empty PDF files. Navigation is checked through Shell.Pages and
 * Shell.Calls, and dialogs are scripted through Shell.Answers.
 */
using System.Text;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Models.Stocks.StocksFile;
using EvneZo.Models.Stocks.StocksFile.V2;
using EvneZo.ViewDialogModels;
using EvneZo.ViewModels;
using Xunit;

namespace EvneZo.App.Tests;

/// <summary>
/// Stock jobs through their pages: touch stock entry, stock count, manage stock counts.
/// </summary>
public class StockTests
{
    internal static Shell Shell => App.Instance.Shell;

    internal static IDatabaseRepository Db => App.Resolve<IDatabaseRepository>();

    /// <summary>Reseeds the shop demo, points every printer of the device at the printer stand-in (saved as its settings page saves them) and signs in.</summary>
    internal static async Task<(Stub Printer, string Folder)> StartAsync()
    {
        Assert.Equal(string.Empty, await Db.InitDatabaseTrainingModeAsync("demo:loja@pos-demo.example"));
        Shell.Answers.Clear();
        // Each test gets a new folder, so jobs from other tests never count.
        string folder = Directory.CreateTempSubdirectory("prn").FullName;
        // The doubled braces leave a literal "{port}". The printer name below is built from the
        // port the stub reports.
        var printer = new Stub("PrinterServer", $"--out {folder} --port {{port}}");
        string name = $"127.0.0.1:{printer.Port}";
        App.SaveDevice(d => d.PrinterNameA4 = d.PrinterNameA5 = d.PrinterNameRoll = d.PrinterNameLabels = name);
        // With preview off, print commands send straight to the printer.
        Db.UpdatePrintingConfiguration(new PrintConfiguration { ShowPrintPreview = false });
        await App.SignInAsync();
        // Clearing the calls after sign-in leaves only the test's own calls to assert on.
        Shell.Calls.Clear();
        return (printer, folder);
    }

    /// <summary>The jobs the printer stand-in kept, each one a PDF (the stand-in's start probe leaves an empty one).</summary>
    internal static string[] Jobs(string folder, int count)
    {
        // Empty files are skipped, so the probe file doesn't count as a job.
        string[] Printed() => Directory.GetFiles(folder, "*.prn").Where(f => new FileInfo(f).Length > 0).ToArray();
        // It polls every 100 ms for up to 30 seconds.
        var until = DateTime.Now.AddSeconds(30);
        while (Printed().Length < count && DateTime.Now < until) Thread.Sleep(100);
        // The extra 300 ms lets a surplus job or a file still being written show up before the
        // count and header checks.
        Thread.Sleep(300);
        var files = Printed();
        // On a mismatch, the message lists each file's name and size.
        Assert.True(count == files.Length, string.Join(", ", files.Select(f => $"{Path.GetFileName(f)}:{new FileInfo(f).Length}")));
        foreach (var file in files) Assert.StartsWith("%PDF", Encoding.ASCII.GetString(File.ReadAllBytes(file), 0, 4));
        return files;
    }

    /// <summary>
    /// Only the first 100 products are searched, and the call blocks on the task's Result.
    /// </summary>
    internal static Product Product(string code) => Db.ProductsGetAsync(0, 100, null, 0, 0, null).Result.Data.Single(p => p.Code == code);

    [Fact]
    public async Task Touch_stock_entry_adds_the_quantity_saves_the_supplier_document_prints_it_and_goes_to_selling()
    {
        var (printer, folder) = await StartAsync();
        using var _ = printer;
        // Every dialog in this test is taken to be the keypad and answers 4, the quantity asked
        // for the product found.
        Shell.Answers["ShowDialog"] = a => { ((DialogKeypadPageViewModel)a[0]).Value = 4; return true; };
        var vm = new PosStocksTouchPageViewModel();
        await vm.OnInitAsync(null);

        // A code typed in the search that finds one product adds it, asking the quantity.
        vm.SearchProducts = "VES01";
        await vm.SearchProductsCommand.ExecuteAsync(null);
        vm.Supplier = new Supplier { Id = 7, DeviceId = 1, Name = "Fornecedor Lda" };
        await vm.SaveDocumentCommand.ExecuteAsync(null);

        // The stock is 24 after adding 4, so VES01 starts at 20 in the demo data.
        Assert.Equal(24, Product("VES01").StockQuantity);
        var saved = await Db.GetSupplierDocumentAsync(vm.Document.Id, vm.Document.DeviceId);
        Assert.Equal((7, 1), (saved.SupplierId, saved.SupplierDeviceId));
        // It is read back with its total and its line at the purchase price.
        decimal price = Product("VES01").PurchasePrice.Value;
        var line = Assert.Single(saved.Lines);
        // With 4 at the purchase price p, the total is 4 × p and the line is (4, p).
        Assert.Equal((4 * price, 4m, price), (saved.Total, line.Quantity, line.UnitPrice));
        Jobs(folder, 1);
        // After printing, the page goes on to selling.
        Assert.IsType<PosSellingPageViewModel>(Shell.Pages.Last());
    }

    [Fact]
    public async Task Stock_count_imports_csv_and_both_xml_versions_saves_prints_and_integrates()
    {
        var (printer, folder) = await StartAsync();
        using var _ = printer;
        var vm = new StocksCountingPageViewModel();
        await vm.OnInitAsync(null);

        // The import files, made by the stock-file writers and valid against their schemas.
        var org = Db.GetCurrentOrganization();
        var units = Db.GetMeasureUnits();
        var categories = await Db.GetStocksMovementsCategories();
        var products = (await Db.ProductsGetAsync(0, 100, null, 0, 0, null)).Data.ToList();
        // The writer writes into its own new folder. It must report no validation errors and leave
        // exactly one file there.
        string Made(Func<string, StocksFileBase> write)
        {
            string dir = Directory.CreateTempSubdirectory("stock").FullName;
            var file = write(dir);
            Assert.True(file.ValidationsErrors.Length == 0, file.ValidationsErrors.ToString());
            return Directory.GetFiles(dir).Single();
        }
        // This sets StockQuantity on the shared product list. Codes not named get 0, since
        // FirstOrDefault gives a default tuple. So Counts(("VES03", 5)) also sets VES01 and VES02
        // back to 0.
        void Counts(params (string Code, decimal Qt)[] counts)
        {
            foreach (var p in products) p.StockQuantity = counts.FirstOrDefault(c => c.Code == p.Code).Qt;
        }
        Counts(("VES01", 3), ("VES02", 4));
        // The V1.2 file counts VES01 = 3 and VES02 = 4.
        string v1 = Made(dir => { var f = new StocksFileV1_2(); f.Init(true, dir, new DateTime(2025, 12, 31), org, products, units, categories, null); Assert.NotNull(f.GenerateStockFileXml()); return f; });
        Counts(("VES03", 5));
        // The V2.1 file counts VES03 = 5 with VES01 and VES02 at 0. The later assertion requires
        // VES01 to still read 3 after this file is imported.
        string v2 = Made(dir => { var f = new StocksFileV2_1(); f.Init(true, dir, new DateTime(2025, 12, 31), org, products, units, categories, null); Assert.NotNull(f.GenerateStockFileXml()); return f; });
        string csv = Path.Combine(Directory.CreateTempSubdirectory("stock").FullName, "contagem.csv");
        // The CSV is split by semicolons with quoted fields. CAL01 uses a dot decimal, and ACE03
        // has a semicolon inside its quotes and a comma decimal; they must read as 7.5 and 2.5.
        // NOPE matches no product, and the file ends with an empty line.
        File.WriteAllLines(csv, new[] { "ProductCategory;ProductCode;ProductDescription;ProductNumberCode;ClosingStockQuantity;UnitOfMeasure", "M;\"CAL01\";\"Sapatilhas\";\"\";7.5;UN", "M;\"NOPE\";\"\";\"\";1;UN",
            "M;\"ACE03\";\"Meias; par\";\"\";2,5;UN", "" });

        // Each file is chosen in turn through the ChooseFile answer and imported into the same
        // count.
        foreach (var file in new[] { v1, v2, csv })
        {
            Shell.Answers["ChooseFile"] = a => file;
            vm.OpenStockFileCommand.Execute(null);
        }
        decimal Counted(string code) => vm.Products.Single(p => p.Code == code).CountingQuantity;
        Assert.Equal(new[] { 3m, 4m, 5m, 7.5m, 2.5m }, new[] { Counted("VES01"), Counted("VES02"), Counted("VES03"), Counted("CAL01"), Counted("ACE03") });
        // The unknown code is reported through ShowError naming it.
        Assert.Contains(Shell.Calls, c => c.Method == "ShowError" && ((string)c.Args[0]).Contains("NOPE"));

        await vm.SaveProductsCommand.ExecuteAsync(null);
        // Saving gives the count an Id, and its lines are read back from the database.
        Assert.True(vm.StockFile.Id > 0);
        Assert.Equal(7.5m, (await Db.GetStockCountingProductsAsync(vm.StockFile.Id, vm.StockFile.DeviceId)).Single(p => p.Code == "CAL01").CountingQuantity);

        // A product made after the count began is added to it, the counted ones not twice.
        Assert.True(await Db.UpdateProductInsert(new Product { Code = "VES09", Name = "Casaco", CategoryId = 1, CategoryDeviceId = 1, VatId = 1, IsActive = true, StockQuantity = 2 }));
        // Any confirmation box is answered yes.
        Shell.Answers["ShowMessageBox"] = a => true;
        int listed = vm.Products.Count;
        // The cast is to IAsyncRelayCommand so the search can be awaited.
        await ((CommunityToolkit.Mvvm.Input.IAsyncRelayCommand)vm.SearchNewProductsCommand).ExecuteAsync(null);
        // Only the new product is added, at the end.
        Assert.Equal((listed + 1, "VES09"), (vm.Products.Count, vm.Products.Last().Code));

        vm.PrintReportCommand.Execute(null);
        // The count report prints as one PDF job.
        Jobs(folder, 1);

        // Integration applies the counts as stock for organisations keeping stock movements, as the
        // server's organisation data says.
        var keeping = Newtonsoft.Json.Linq.JObject.FromObject(org, new() { NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore }).ToObject<ApiOrganization>();
        (keeping.UseOfflineStorage, keeping.LastUpdateDate) = (true, DateTime.Now);
        // The copy made through JObject skips null values. With UseOfflineStorage on and a current
        // LastUpdateDate, it is stored as the organisation.
        await Db.InitDbOrganizationAsync(keeping);
        await vm.IntegrateCommand.ExecuteAsync(null);
        // Integration sets stock to the counted quantities: 7.5 from the CSV and 3 from the V1.2
        // file.
        Assert.Equal(7.5m, Product("CAL01").StockQuantity);
        Assert.Equal(3m, Product("VES01").StockQuantity);
        // Afterwards the app goes to the stock manager page.
        Assert.IsType<StocksManagerPageViewModel>(Shell.Pages.Last());
    }

    [Fact]
    public async Task Managing_counts_continues_exports_recounts_after_filters_prints_and_closes_the_year()
    {
        var (printer, folder) = await StartAsync();
        using var _ = printer;
        // Two counts: one open, one integrated.
        async Task<StockFileCounting> Count(string description, bool integrate)
        {
            // Each count takes all active products, with VES01 counted at 2 and the rest at 0.
            // Integration applies it through UpdateStocksFromCountingAsync.
            var file = new StockFileCounting { Description = description, CountingDate = new DateTime(2025, 12, 31) };
            await Db.UpdateSupplierStockFileCountingAsync(file);
            var lines = StockFileCountingProducts.ParseProducts(await Db.GetProductsActiveForStockCountingAsync(), null).ToList();
            foreach (var line in lines) (line.StockFileCountingId, line.StockFileCountingDeviceId, line.CountingQuantity) = (file.Id, file.DeviceId, line.Code == "VES01" ? 2 : 0);
            await Db.UpdateSupplierStockFileCountingProductsAsync(lines);
            if (integrate) Assert.True(await Db.UpdateStocksFromCountingAsync(file));
            return file;
        }
        var open = await Count("aberta", false);
        await Count("integrada", true);

        var vm = new StocksManagerPageViewModel();
        await vm.OnInitAsync(null);
        // Both counts are listed, the open one and the integrated one.
        Assert.Equal(2, vm.NumberOfRecords);

        vm.SelectedRecord = vm.Records.Single(r => r.Id == open.Id);
        // Continuing is checked through the recorded Navigate call: the counting page and the
        // selected count are its arguments.
        vm.ContinueCountingCommand.Execute(null);
        var navigation = Shell.Calls.Last(c => c.Method == "Navigate");
        Assert.IsType<StocksCountingPageViewModel>(navigation.Args[0]);
        Assert.Equal(open.Id, ((StockFileCounting)navigation.Args[1]).Id);

        string exportFolder = Directory.CreateTempSubdirectory("export").FullName;
        Shell.Answers["ChooseFolder"] = a => exportFolder;
        await vm.ExportReportCommand.ExecuteAsync(null);
        var vesLine = Product("VES01");
        // The export must hold just the VES01 line, as "Id;DeviceId;VES01;2".
        Assert.Equal($"{vesLine.Id};{vesLine.DeviceId};VES01;2", File.ReadAllText(Path.Combine(exportFolder, "stocks.csv")).Trim());

        // The pager total follows the filter and its clearing.
        vm.SearchProduct = "no such product";
        await vm.FilterCommand.ExecuteAsync(null);
        // With no match, the total is 0 and Records is null, not empty.
        Assert.Equal((0, null), (vm.NumberOfRecords, vm.Records));
        // A code that several lines of each count match lists each count once.
        vm.SearchProduct = "VES";
        await vm.FilterCommand.ExecuteAsync(null);
        // Both counts have several VES lines, yet each is listed once, giving 2 records.
        Assert.Equal((2, 2), (vm.NumberOfRecords, vm.Records.Count()));
        await vm.FilterClearCommand.ExecuteAsync(null);
        Assert.Equal(2, vm.NumberOfRecords);

        // The integrated count is printed as one PDF job.
        vm.SelectedRecord = vm.Records.Single(r => r.IsIntegrated);
        vm.PdfFileCommand.Execute(null);
        Jobs(folder, 1);

        // Closing the year makes the counted quantity the stock.
        Assert.NotEqual(2, Product("VES01").StockQuantity);
        // The year closing's confirmation is answered yes.
        Shell.Answers["ShowMessageBox"] = a => true;
        await vm.CloseYearCommand.ExecuteAsync(null);
        Assert.IsType<ProductsPageViewModel>(Shell.Pages.Last());
        // VES01's stock becomes the counted 2, and the app goes to the products page.
        Assert.Equal(2, Product("VES01").StockQuantity);

        // A new count opens the counting page.
        vm.NewCountingCommand.Execute(null);
        Assert.IsType<StocksCountingPageViewModel>(Shell.Pages.Last());
    }
}
