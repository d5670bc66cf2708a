/*
 * Each test starts from StartAsync, which reseeds the training database and signs in, so counts,
 * numbers and stock begin from the demo data. The signing key is made once per run and written to
 * HashGenerator.DefaultKeyPath; the tests keep it to verify the stored signatures. Two tests also
 * open a copy of the database outside training mode to show that the licence check then refuses
 * writes.
 */
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Resources.Strings;
using EvneZo.Services;
using Microsoft.Data.Sqlite;
using Xunit;

namespace EvneZo.Data.Tests;

using App = EvneZo.App.Tests.App;

/// <summary>
/// The data rules that the jobs rest on, through the core's IDatabaseRepository on the training
/// database that the update tool made from Scripts/evnezo.txt, seeded with the restaurant demo.
/// </summary>
public class DataRulesTests
{
    /// <summary>
    /// Made once by the static initializer. StartAsync reads it so that the key file exists before
    /// any document is signed.
    /// </summary>
    private static readonly RSA Key = MakeKey();

    private static IDatabaseRepository Db => App.Resolve<IDatabaseRepository>();

    private static ICacheService Cache => App.Resolve<ICacheService>();

    /// <summary>A throwaway signing key where HashGenerator looks for it, written before the first signature.</summary>
    private static RSA MakeKey()
    {
        // The app instance is read before the key is written; its value is discarded.
        _ = App.Instance;
        var rsa = RSA.Create(1024);
        // WriteAllText fails when the folder is missing, so the folder is created first.
        Directory.CreateDirectory(Path.GetDirectoryName(HashGenerator.DefaultKeyPath)!);
        File.WriteAllText(HashGenerator.DefaultKeyPath, rsa.ExportRSAPrivateKeyPem());
        return rsa;
    }

    /// <summary>Reseeds the restaurant demo and signs in as its admin, as the login does.</summary>
    private static async Task StartAsync()
    {
        _ = Key;
        // The devices' encryption keys, as the login's sync saves them (user names are read with key 0).
        var settings = App.Resolve<ILocalSettingsManager>();
        var local = settings.GetLocalSettings();
        local.Devices[0] = local.Devices[1] = "00112233445566778899aabbccddeeff";
        settings.SaveLocalSettings(local);
        // Reseeding on every test keeps each test independent of the documents and movements
        // others have saved.
        Assert.Equal(string.Empty, await Db.InitDatabaseTrainingModeAsync("demo:restaurante@pos-demo.example"));
        // The stock test reads Cache.CurrentUser after this step.
        await App.SignInAsync();
    }

    /// <summary>
    /// A 0 % line gets VatsHistoryId 4 and code ISE, any other rate 2 and INT. With no exemption
    /// argument, Line(x, 0) carries no exemption code, which the refusal test relies on.
    /// </summary>
    private static DocumentLine Line(decimal unitPrice, decimal vat = 13, string exemption = null) => new()
    {
        ProductId = 1, ProductDeviceId = 1, ProductCode = "ENT01", ProductName = "Pão e manteiga", Description = "Pão e manteiga",
        Quantity = 1, UnitPrice = unitPrice, VATPercentage = vat, VatExceptionCode = exemption, VatsHistoryId = vat == 0 ? 4 : 2,
        VatCode = vat == 0 ? "ISE" : "INT", LineDate = DateTime.Now,
    };

    /// <summary>
    /// A null series leaves BillingNumberId at 0. This is used both for the invalid-series case and
    /// for the pending table document.
    /// </summary>
    private static DocumentHeader Simplified(BillingNumber series, params DocumentLine[] lines)
    {
        var document = new DocumentHeader
        {
            TypeId = DocumentType.FS, BillingNumberId = series?.Id ?? 0, BillingNumber = series, DocumentDate = DateTime.Now,
            CustomerId = 1, CustomerDeviceId = 1, CustomerName = "Consumidor final", CustomerTaxID = "999999990", CustomerCountry = "PT",
            IsTaxIncluded = true, DecimalPlaces = 2, DecimalPlacesTaxes = 2, DocumentLines = lines.ToList(),
        };
        // Totals are computed from the lines here. For lines of 2 and 1.5, Total is 3.5.
        document.UpdateTotalsSummary();
        return document;
    }

    [Fact]
    public async Task Billing_documents_are_numbered_in_their_series_and_chained_by_hash()
    {
        await StartAsync();
        var series = Db.GetBillingNumber("FSDEMO", (int)DocumentType.FS);

        var first = Simplified(series, Line(1.5m));
        // An empty string means the document was saved. The save also fills Id and DeviceId on the
        // object, which are then used to read it back.
        Assert.Equal(string.Empty, await Db.AddBillingDocumentAsync(first));
        var second = Simplified(series, Line(2m), Line(1.5m));
        Assert.Equal(string.Empty, await Db.AddBillingDocumentAsync(second));

        var saved1 = await Db.GetBillingDocumentAsync(first.Id, first.DeviceId);
        var saved2 = await Db.GetBillingDocumentAsync(second.Id, second.DeviceId);
        // Documents in the same series take consecutive numbers.
        Assert.Equal(saved1.Number + 1, saved2.Number);
        Assert.Equal(series.Id, saved2.BillingNumberId);
        Assert.Equal(3.5m, saved2.Total);
        Assert.Equal(2, (await Db.GetBillingDocumentLinesAsync(second.Id, second.DeviceId)).Count);
        // The second signs "…;FS FSDEMO/n;3.50;<first hash>", verifiable with the key.
        Assert.EndsWith($";FS FSDEMO/{saved2.Number};3.50;{saved1.HashString}", saved2.HashLog);
        // The stored HashLog is the exact text signed; it is checked with SHA1 and PKCS#1 v1.5
        // padding.
        Assert.True(Key.VerifyData(Encoding.UTF8.GetBytes(saved2.HashLog), Convert.FromBase64String(saved2.HashString), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
    }

    [Fact]
    public async Task Billing_documents_that_break_a_rule_are_refused_with_its_message()
    {
        await StartAsync();
        var series = Db.GetBillingNumber("FSDEMO", (int)DocumentType.FS);
        // Taken before the failing adds and compared after them, to prove that no refused document
        // was saved.
        int count = Db.GetDocumentsCountByBillingNumber(series.Id);

        Assert.Equal(AppResources.EmptyDocument, await Db.AddBillingDocumentAsync(Simplified(series)));
        // A line priced 0 counts as empty, just like no lines at all.
        Assert.Equal(AppResources.EmptyDocument, await Db.AddBillingDocumentAsync(Simplified(series, Line(0))));
        Assert.Equal(AppResources.InvalidBillingNumber, await Db.AddBillingDocumentAsync(Simplified(null, Line(1.5m))));
        Assert.Equal(AppResources.LineNoVatExceptionCode, await Db.AddBillingDocumentAsync(Simplified(series, Line(1.5m, 0))));
        Assert.Equal(count, Db.GetDocumentsCountByBillingNumber(series.Id));
        // An exemption code makes the same 0 % line acceptable.
        Assert.Equal(string.Empty, await Db.AddBillingDocumentAsync(Simplified(series, Line(1.5m, 0, "M07"))));

        // Outside training mode the licence row of the same database is checked for real.
        string folder = Directory.CreateDirectory(Path.Combine(App.Instance.Home, "unlicensed")).FullName;
        // Overwrite is allowed, so a rerun with a leftover copy does not throw.
        File.Copy(new LocalSettings().DatabaseFolderTrainingMode, Path.Combine(folder, "evnezo.db"), true);
        var settings = new LocalSettingsManager(folder);
        settings.SaveLocalSettings(new LocalSettings { DatabaseFolder = folder });
        var real = new Services.Database.DatabaseService(App.Resolve<IHashGenerator>(), settings, App.Resolve<ILoggerService>(),
            new CacheService(), App.Resolve<IMainNotificationService>(), Infrastructure.DatabaseNames.EvneZo);
        // Here the refusal is the enum name "Invalid" rather than a resource message.
        Assert.Equal(nameof(LicenseStatus.Invalid), await real.AddBillingDocumentAsync(Simplified(series, Line(1.5m))));
    }

    [Fact]
    public async Task A_table_document_is_kept_pending_with_its_lines()
    {
        await StartAsync();
        var document = Simplified(null, Line(1.5m), Line(2m));
        // The table is identified by its Id and DeviceId pair.
        document.TableId = 3;
        document.TableDeviceId = 1;

        Assert.Equal(string.Empty, await Db.AddPendingDocumentAsync(document));

        var pending = Assert.Single(await Db.GetTablePendingDocumentAsync(3, 1));
        // Though built as FS, the pending document is stored as CM.
        Assert.Equal(DocumentType.CM, pending.TypeId);
        Assert.Equal(3.5m, pending.Total);
        // Pending documents are signed as well.
        Assert.False(string.IsNullOrEmpty(pending.HashString));
        // Sorted first, because the lines are not read back in a fixed order.
        Assert.Equal(new[] { 1.5m, 2m }, Db.GetPendingDocumentLines(pending.Id, pending.DeviceId).Select(l => l.UnitPrice).Order());
    }

    [Fact]
    public async Task A_stock_movement_is_saved_and_moves_the_product_stock_unless_a_closing_came_after()
    {
        await StartAsync();
        // Product 1/1 comes from the demo seed; its stock is read before the movement.
        var product = Db.GetProductActiveById(1, 1);
        var entry = new ProductStockMovement
        {
            ProductId = 1, ProductDeviceId = 1, ProductCode = product.Code, MovementType = StockMovementType.In, Quantity = 5,
            Date = DateTime.Now, Description = "Entrada", UserId = Cache.CurrentUser.UserId, SellingPrice = product.UnitPrice,
        };

        // Returns false when a movement is refused.
        Assert.True(await Db.UpdateStockMovement(entry));

        var saved = Assert.Single(await Db.GetStockMovementsRangeAsync(product.Code, StockMovementType.In, 0, 10));
        Assert.Equal(5, saved.Quantity);
        // The entry of 5 is added to the stock read before it.
        Assert.Equal(product.StockQuantity + 5, Db.GetProductActiveById(1, 1).StockQuantity);

        // A closing of the year later than a movement refuses it.
        Assert.True(await Db.UpdateStockMovement(new ProductStockMovement { ProductId = 1, ProductDeviceId = 1, ProductCode = product.Code, MovementType = StockMovementType.ClosingYear, Date = DateTime.Now }));
        // A movement dated a day before the closing just saved is refused.
        Assert.False(await Db.UpdateStockMovement(new ProductStockMovement { ProductId = 1, ProductDeviceId = 1, ProductCode = product.Code, MovementType = StockMovementType.Out, Quantity = 1, Date = DateTime.Now.AddDays(-1) }));
    }

    [Fact]
    public async Task A_customer_is_stored_encrypted_and_read_back_in_clear()
    {
        await StartAsync();
        var customer = new Customer
        {
            Name = "Maria Silva", TaxRegistrationNumber = "123456789", TaxRegistrationNumberCountryId = 175, IsActive = true,
            CreationDate = DateTime.Now, OrganizationId = 1, Number = "7",
            Address = new Address { DetailAddress = "Rua das Flores 1", CountryId = 175, PostalCodeId = 1, BuildingNumber = "" },
            Contact = new Contact { Email = "maria@example.com" },
        };

        Assert.True(await Db.AddCustomerWithBillingAddressAsync(customer));

        // The row on disk holds cipher text and the search hashes.
        using (var file = new SqliteConnection($"Data Source={new LocalSettings().DatabaseFolderTrainingMode};Pooling=False"))
        {
            // Read straight from the file, bypassing the repository, to see the raw column values.
            var row = file.QuerySingle("SELECT Name, TaxRegistrationNumber, NameHash FROM Customer WHERE Id=@Id AND DeviceId=@DeviceId;", new { customer.Id, customer.DeviceId });
            Assert.DoesNotContain("Maria", (string)row.Name);
            Assert.NotEqual("123456789", (string)row.TaxRegistrationNumber);
            // NameHash is the hash of the word "Maria" alone, not of the full name.
            Assert.Equal(Infrastructure.CryptoString.HashText("Maria"), (string)row.NameHash);
        }
        var read = Db.GetCustomerById(customer.Id, customer.DeviceId);
        Assert.Equal("Maria Silva", read.Name);
        Assert.Equal("123456789", read.TaxRegistrationNumber);
        Assert.Equal("Rua das Flores 1", read.Address.DetailAddress);
        Assert.Equal("maria@example.com", read.Contact.Email);
        // The customer grid searches the in-memory cache, which holds the clear text.
        var found = Assert.Single(await Db.GetCustomersAllAsync("Silva", 0, 10, new FilterDataGridCustomer(), null, SortDirection.NONE));
        Assert.Equal(("123456789", "Rua das Flores 1", "maria@example.com"), (found.TaxRegistrationNumber, found.AddressFull, found.Email));
    }

    [Fact]
    public async Task A_backup_is_a_zip_holding_the_database()
    {
        await StartAsync();
        string folder = Directory.CreateDirectory(Path.Combine(App.Instance.Home, "backups")).FullName;
        // Returns the path of the zip file it wrote.
        string zip = Db.BackupDatabase(folder);

        Assert.Equal(folder, Path.GetDirectoryName(zip));
        using var archive = ZipFile.OpenRead(zip);
        var entry = archive.GetEntry("evnezo.db");
        Assert.NotNull(entry);
        using var header = new BinaryReader(entry.Open());
        // The first 16 bytes of an SQLite database file are this fixed header.
        Assert.Equal("SQLite format 3\0", Encoding.ASCII.GetString(header.ReadBytes(16)));
        // The installation's .aps file, which the update tool puts beside the database, goes in too.
        Assert.NotNull(archive.GetEntry("evnezo.aps"));
        // The temporary copy the zip was made from is gone.
        Assert.Equal(zip, Assert.Single(Directory.GetFiles(folder)));
    }
}
