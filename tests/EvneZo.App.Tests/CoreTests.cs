/*
 * Checks three things. First, the app's container resolves each listed service. Second, training
 * mode builds a demo database whose licence counts as trial, while the same file opened as an
 * ordinary database is refused. Third, HashGenerator signs documents so that each signature
 * carries the previous one and verifies against the RSA public key.
 */
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Services;
using Xunit;

namespace EvneZo.App.Tests;

public class CoreTests
{
    [Fact]
    public async Task Core_starts_with_every_service_and_training_mode_builds_the_demo_database_under_the_licence_rule()
    {
        // Kept for its Home folder, under which the non-training copy of the database is made.
        var app = App.Instance;
        // Resolve is generic, so reflection closes it over each Type and invokes it statically. A
        // null result or a thrown exception fails the test.
        foreach (var type in new[] { typeof(IApiService), typeof(ICacheService), typeof(IDataSyncService), typeof(IDatabaseRepository),
                     typeof(IEcommerceService), typeof(IElectronicBillingService), typeof(IEmailService), typeof(IImageService), typeof(IFileService),
                     typeof(IFiscalComunicationService), typeof(IHashService), typeof(ILocalSettingsManager), typeof(ILoggerService), typeof(IMenuCache),
                     typeof(IPrintingService), typeof(ISaftRepository), typeof(IUpdater), typeof(IWeightScaleService), typeof(ICustomerDisplayService),
                     typeof(IPrinterService), typeof(IValidationsService), typeof(ICertificateService), typeof(ICoinerMachine),
                     typeof(SAFE.Services.IDocumentSignSAFE), typeof(SAFE.Services.IDatabaseService) })
            Assert.NotNull(typeof(App).GetMethod(nameof(App.Resolve))!.MakeGenericMethod(type).Invoke(null, null));

        var db = App.Resolve<IDatabaseRepository>();
        // Success is reported as an empty string, so any message from the seeding fails here.
        Assert.Equal(string.Empty, await db.InitDatabaseTrainingModeAsync("demo:restaurante@pos-demo.example"));
        Assert.True(db.IntrainingMode);
        Assert.Equal("999999990", db.GetCurrentOrganization().TaxID);
        Assert.True((await db.ProductsGetAsync(0, 10, null, 0, 0, null)).NumberOfRows > 0);
        Assert.Equal(LicenseStatus.Trial, db.CheckLicense());

        // Outside training mode the same database and licence row are checked for real, and refused.
        string folder = Directory.CreateDirectory(Path.Combine(app.Home, "real")).FullName;
        // DatabaseFolderTrainingMode is the path of the training database file itself. Without the
        // overwrite flag, this copy throws if "real" already holds an evnezo.db.
        File.Copy(new Models.LocalSettings().DatabaseFolderTrainingMode, Path.Combine(folder, "evnezo.db"));
        var settings = new LocalSettingsManager(folder);
        settings.SaveLocalSettings(new LocalSettings { DatabaseFolder = folder });
        // Built by hand rather than resolved, so it reads the settings whose DatabaseFolder is the
        // copy; that is why IntrainingMode is false below.
        var real = new Services.Database.DatabaseService(App.Resolve<IHashGenerator>(), settings, App.Resolve<ILoggerService>(),
            new CacheService(), App.Resolve<IMainNotificationService>(), Infrastructure.DatabaseNames.EvneZo);
        Assert.False(real.IntrainingMode);
        Assert.Equal(LicenseStatus.Invalid, real.CheckLicense());
    }

    [Fact]
    public void Documents_are_signed_in_a_chain_that_the_hash_rule_verifies()
    {
        // A fresh 1024-bit key, written as PEM to a temporary file for HashGenerator to load.
        using var rsa = RSA.Create(1024);
        string keyFile = Path.GetTempFileName();
        File.WriteAllText(keyFile, rsa.ExportRSAPrivateKeyPem());
        var generator = new HashGenerator(keyFile);
        var date = new DateTime(2026, 3, 1, 10, 15, 30);

        // The first document has no previous hash (null); the second passes the first's signature
        // as its previous hash, which forms the chain.
        string first = generator.GenerateHash(DocumentType.FS, date, date, 1, "A", 12.3m, null, out string firstText);
        string second = generator.GenerateHash(DocumentType.FS, date, date.AddMinutes(1), 2, "A", 4m, first, out string secondText);

        // HashService rebuilds "date;systemEntryDate;type series/number;gross total;previous hash".
        Assert.Equal(string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd};{1:yyyy-MM-ddTHH:mm:ss};{2};{3:0.00};{4}", date, date.AddMinutes(1), "FS A/2", 4m, first), secondText);
        // For the first document, the gross total 12.3 is written as "12.30", followed by an empty
        // previous-hash field.
        Assert.EndsWith(";12.30;", firstText);
        foreach (var (text, hash) in new[] { (firstText, first), (secondText, second) })
            Assert.True(rsa.VerifyData(Encoding.UTF8.GetBytes(text), Convert.FromBase64String(hash), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
        // A key path that does not exist makes signing throw InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => new HashGenerator(keyFile + ".missing").GenerateHash(DocumentType.FS, date, date, 1, "A", 1, null, out _));
    }
}
