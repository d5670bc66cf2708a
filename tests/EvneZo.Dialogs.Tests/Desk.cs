/*
 * Prepares the app before each dialog test. It makes sure a signing key file exists, reseeds the
 * training database from the demo, registers one device, signs in and clears what the shell
 * recorded during setup. Invoice builds, totals and saves an invoice from product codes for the
 * default customer. Dispose clears the shell's scripted answers so one test's answers don't carry
 * into the next.
 */
using System.Security.Cryptography;
using EvneZo.Interfaces;
using EvneZo.Models;
using Xunit;

namespace EvneZo.App.Tests;

/// <summary>
/// The back office for the dialog tests: the restaurant demo seeded afresh, a throwaway signing
/// key, the registered device and a user, and documents saved as the POS saves them.
/// </summary>
public sealed class Desk : IDisposable
{
    public IDatabaseRepository Db { get; } = App.Resolve<IDatabaseRepository>();
    public ICacheService Cache { get; } = App.Resolve<ICacheService>();
    public Shell Shell => App.Instance.Shell;

    public Desk()
    {
        // The key is written only when the file is missing, so a key from an earlier run is
        // reused.
        string key = Path.Combine(App.Instance.Home, "Documents", "EvneZo ERP", "signature.key");
        if (!File.Exists(key))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(key)!);
            using var rsa = RSA.Create(1024);
            File.WriteAllText(key, rsa.ExportRSAPrivateKeyPem());
        }
        // Success comes back as an empty string, so any error text fails the test here.
        Assert.Equal(string.Empty, Db.InitDatabaseTrainingModeAsync("demo:restaurante@pos-demo.example").Result);
        Db.InitDbDevices(new[] { new ApiDevice { Id = 1, DeviceLocalId = new Guid("6f1c2a3b-0d4e-4f5a-9b8c-7d6e5f4a3b2c"), Name = "POS 1" } });
        // Sign-in runs on the thread pool before the wait, so its continuations don't need the
        // thread that Wait blocks.
        Task.Run(() => App.SignInAsync()).Wait();
        // Calls and answers made during setup are dropped, so each test sees only its own.
        Shell.Answers.Clear();
        Shell.Calls.Clear();
    }

    /// <summary>A signed invoice of the products (by code) for the default customer.</summary>
    public DocumentHeader Invoice(params (string Code, decimal Quantity)[] lines)
    {
        // Only the first 50 products are loaded, and each code passed must match exactly one of
        // them, or Single throws.
        var products = Db.ProductsGetAsync(0, 50, null, 0, 0, null).Result.Data;
        var number = Db.GetBillingNumbersActive(type: DocumentType.FT).First();
        var customer = Db.GetDefaultCustomer();
        var document = new DocumentHeader
        {
            TypeId = DocumentType.FT, BillingNumber = number, BillingNumberId = number.Id, Customer = customer, CustomerId = customer.Id, CustomerDeviceId = customer.DeviceId,
            CustomerName = customer.Name, CustomerTaxID = customer.TaxRegistrationNumber, IsTaxIncluded = true, DecimalPlaces = 2, DecimalPlacesTaxes = 2,
            Status = DocumentStatus.Normal, DocumentDate = DateTime.Now,
            DocumentLines = lines.Select(l =>
            {
                var line = new DocumentLine { LineDate = DateTime.Now, Quantity = l.Quantity, UserId = Cache.CurrentUser.UserId };
                // The line is passed by ref, and its price, VAT and exemption are filled for this
                // product and customer.
                DocumentLine.GetProductBillingInfoForCustomer(ref line, customer, products.Single(p => p.Code == l.Code), Db.GetVats(), Db.TaxExemptionsGet(), null, DocumentType.FT);
                return line;
            }).ToList(),
        };
        // Totals are summed from the lines before saving, so the stored header agrees with them.
        document.UpdateTotalsSummary();
        Assert.Equal(string.Empty, Db.AddBillingDocumentAsync(document).Result);
        return document;
    }

    public void Dispose() => Shell.Answers.Clear();
}
