/*
 * Checks three model rules without the app running: how a notice's next billing date is counted,
 * how a text lot is read into batch lines, and the customer cache table. The cache test runs the
 * model's own SQL strings against an in-memory SQLite database through Dapper, so the table and
 * its statements are tested together.
 */
using Dapper;
using EvneZo.Models;
using Microsoft.Data.Sqlite;
using Xunit;

namespace EvneZo.Data.Tests;

/// <summary>Rules of the model classes that the jobs rest on.</summary>
public class ModelRulesTests
{
    [Fact]
    public void A_notice_is_billed_again_its_revenue_days_after_the_day_of_its_date()
    {
        // The time of day is dropped before the days are added, so 30 days from an evening time
        // lands on midnight, not at 18:45.
        Assert.Equal(new DateTime(2026, 3, 1), InternalDocumentHeader.CalculateNextBillingDate(30, new DateTime(2026, 1, 30, 18, 45, 0)));
        // One second before midnight still counts from its own day, so one day reaches the leap
        // day instead of skipping it.
        Assert.Equal(new DateTime(2024, 2, 29), InternalDocumentHeader.CalculateNextBillingDate(1, new DateTime(2024, 2, 28, 23, 59, 59)));
    }

    [Fact]
    public void A_product_lot_is_read_as_the_batches_it_takes_and_a_bad_one_moves_nothing()
    {
        var lines = ProductBatchLine.Parse("""[{"BatchId":3,"BatchDeviceId":1,"Quantity":2.5},{"BatchId":4,"BatchDeviceId":2,"Quantity":1}]""")!.ToList();
        Assert.Equal(new[] { (3, 1, 2.5m), (4, 2, 1m) }, lines.Select(l => (l.BatchId, l.BatchDeviceId, l.Quantity)));
        // Blank input gives null, while text that is not a batch list gives an empty list.
        Assert.Null(ProductBatchLine.Parse(" "));
        Assert.Empty(ProductBatchLine.Parse("lote 12")!);
    }

    [Fact]
    public void The_customer_cache_table_takes_its_rows_and_updates_one_device_s_customer()
    {
        using var cache = new SqliteConnection("Data Source=:memory:");
        cache.Open();
        cache.Execute(CustomerViewModel.Sql());
        var customer = new CustomerViewModel { Id = 5, DeviceId = 1, Number = "10", Name = "Ana", TaxRegistrationNumber = "123456789", IsActive = true, Email = "ana@example.com" };
        cache.Execute(CustomerViewModel.SqlInsert(), new[] { customer, new CustomerViewModel { Id = 5, DeviceId = 2, Number = "9", Name = "Rui" } });
        // A repeat of the same Id and DeviceId is refused, but the second row above shared Id 5
        // and was taken because its DeviceId differs.
        Assert.Throws<SqliteException>(() => cache.Execute(CustomerViewModel.SqlInsert(), customer));

        customer.Name = "Ana Maria";
        customer.MaxCurrentAccount = 150.5m;
        // The update matches exactly one row by the Id and DeviceId pair, leaving the other
        // device's customer alone.
        Assert.Equal(1, cache.Execute(CustomerViewModel.SqlUpdate(), customer));

        // Number is stored as text, so it is cast to sort 9 before 10.
        var rows = cache.Query<CustomerViewModel>("SELECT * FROM Customer ORDER BY CAST(Number AS INT);").ToList();
        Assert.Equal(new[] { "Rui", "Ana Maria" }, rows.Select(r => r.Name));
        Assert.Equal((150.5m, "ana@example.com", true), (rows[1].MaxCurrentAccount.Value, rows[1].Email, rows[1].IsActive));
    }
}
