/*
 * Builds two sales summary reports and reads or writes the RGPD settings row. Both report methods
 * run aggregate SQL over DocumentLine joined to DocumentHeader for documents with Status 1 and
 * type 1, 2, 3 or 5 inside a date range, optionally limited to one device. They format totals with
 * the current culture and split the rows into sales (types up to 3) and credits (type 5). The
 * customer report decrypts names and tax IDs with per-device keys and sorts in memory, while the
 * product report sorts in SQL and computes net totals as sales minus credits.
 */
using Dapper;
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, Interfaces.IDatabaseRepository, Interfaces.ISaftRepository
    {
        /// <summary>
        /// Get Customer sell
        /// </summary>
        /// <returns>Customer list</returns>
        public async Task<Reports.Entities.CustomersSellHeader> GetCustomersSellAsync(DateTime start, DateTime end, int? deviceId, string name, string orderBy, bool loadDetails)
        {
            // The connection is opened before the try and disposed in the finally, so it is
            // released even when a query or a decryption throws.
            var connection = InitConnection();

            try
            {
                // The value sums quantity times price with the two percentage discounts applied
                // one after the other, and a null Discount2 counts as 0. For example, quantity 2,
                // price 10, Discount 10 and Discount2 5 give 20 × 0.9 × 0.95 = 17.10. BETWEEN
                // includes both dates, and grouping by TypeId gives one row per customer and
                // document type.
                string sql_head = "SELECT c.Id, c.DeviceId, c.TaxRegistrationNumber AS 'TaxID', c.Name, h.TypeId AS 'DocumentType', \r\n" +
                                  "SUM(l.Quantity) AS 'QuantityValue', SUM(l.Quantity * l.UnitPrice * (1 - l.Discount * 0.01)*(1 - COALESCE(l.Discount2, 0)*0.01)) AS 'UnitPriceValue' \r\n" +
                                  "FROM DocumentLine l \r\n" +
                                  "INNER JOIN DocumentHeader h ON h.Id = l.DocumentId AND h.DeviceId = l.DocumentDeviceId \r\n" +
                                  "INNER JOIN Customer c ON c.Id=h.CustomerId AND c.DeviceId=h.CustomerDeviceId \r\n" +
                                  "WHERE h.Status = 1 AND h.TypeId IN (1, 2, 3, 5) AND h.DocumentDate BETWEEN @start AND @end ";

                // Lines are grouped by customer, product and document type, so a product's
                // quantity and value are kept per document type, like the header rows.
                string sql_lines = "SELECT h.CustomerId AS 'Id', h.CustomerDeviceId AS 'DeviceId', l.ProductCode AS 'Code', l.ProductName AS 'Name', h.TypeId AS 'DocumentType', \r\n" +
                                   "SUM(l.Quantity) AS 'QuantityValue', SUM(l.Quantity * l.UnitPrice * (1 - l.Discount * 0.01)*(1 - COALESCE(l.Discount2, 0)*0.01)) AS 'UnitPriceValue' \r\n" +
                                   "FROM DocumentLine l \r\n" +
                                   "INNER JOIN DocumentHeader h ON h.Id = l.DocumentId AND h.DeviceId = l.DocumentDeviceId \r\n" +
                                   "WHERE h.Status = 1 AND h.TypeId IN (1, 2, 3, 5) AND h.DocumentDate BETWEEN @start AND @end ";

                // The same device filter is added to both queries so the header rows and the
                // detail lines cover the same documents. deviceId is always passed as a parameter
                // but is only used by the SQL when this clause is added.
                if (deviceId.HasValue)
                {
                    sql_head += "AND h.DeviceId=@deviceId ";
                    sql_lines += "AND h.DeviceId=@deviceId ";
                }

                // GROUP BY is appended last because it must follow every WHERE condition,
                // including the optional device filter.
                sql_head += "GROUP BY c.Id, c.DeviceId, c.TaxRegistrationNumber, c.Name, h.TypeId;";
                sql_lines += "GROUP BY h.CustomerId, h.CustomerDeviceId, l.ProductCode, l.ProductName, h.TypeId;";

                // Dapper maps each column onto CustomersSellProducts by its alias, so the aliases
                // must match the property names.
                var customers = await connection.QueryAsync<Reports.Entities.CustomersSellProducts>(sql_head, new { start, end, deviceId })
                                                .ConfigureAwait(false);
                // Decryption and sorting run only when the query returned rows.
                if (customers is not null && customers.Any())
                {
                    var settings = GetLocalSettings();

                    foreach (var customer in customers)
                    {
                        // Name and tax ID are stored encrypted, with the key taken from
                        // settings.Devices for the row's DeviceId. Decryption must happen before
                        // sorting, or the Name order would follow the encrypted text.
                        customer.Name = Infrastructure.CryptoString.Decrypt(customer.Name, settings.Devices[customer.DeviceId]);
                        customer.TaxID = Infrastructure.CryptoString.Decrypt(customer.TaxID, settings.Devices[customer.DeviceId]);
                    }

                    // The three checks are separate, but the values are distinct, so at most one
                    // sort applies. Any other orderBy leaves the rows in the order the database
                    // returned. These LINQ sorts are deferred and run again each time customers is
                    // enumerated.
                    if (string.Equals(orderBy, "Name", StringComparison.OrdinalIgnoreCase))
                    {
                        customers = customers.OrderBy(c => c.Name, StringComparer.OrdinalIgnoreCase);
                    }

                    if (string.Equals(orderBy, "Qt", StringComparison.OrdinalIgnoreCase))
                    {
                        customers = customers.OrderByDescending(c => c.QuantityValue);
                    }

                    if (string.Equals(orderBy, "Value", StringComparison.OrdinalIgnoreCase))
                    {
                        customers = customers.OrderByDescending(c => c.UnitPriceValue);
                    }
                }

                // The organization details come from cacheService, and the caller's name is shown
                // as the device name.
                var header = new Reports.Entities.CustomersSellHeader
                {
                    StartDate = start,
                    EndDate = end,
                    BillingLogo = cacheService.Organization.BillingLogo,
                    BusinessName = cacheService.Organization.BusinessName,
                    OrganizationName = cacheService.Organization.Name,
                    OrganizationTaxRegistrationNumber = cacheService.Organization.TaxID,
                    OrganizationAddress = cacheService.Organization.FullAddress,
                    DocumentTypeName = "Resumo faturação - Clientes",
                    DeviceName = name
                };

                // cálculo dos totais
                foreach (var c in customers)
                {
                    // The numeric values are kept for sorting and splitting, and only the strings
                    // are for display. "N2" with the current culture turns 1234.5 into "1,234.50"
                    // under en-US.
                    c.Quantity = c.QuantityValue.ToString("N2", CultureInfo.CurrentCulture);
                    c.UnitPrice = c.UnitPriceValue.ToString("N2", CultureInfo.CurrentCulture);
                }

                // Detail lines are queried only on request; otherwise each customer's Products is
                // left as it was.
                if (loadDetails)
                {
                    var lines = await connection.QueryAsync<Reports.Entities.ProductsSellProducts>(sql_lines, new { start, end, deviceId })
                        .ConfigureAwait(false);

                    // cálculo dos totais
                    foreach (var l in lines)
                    {
                        l.Quantity = l.QuantityValue.ToString("N2", CultureInfo.CurrentCulture);
                        l.UnitPrice = l.UnitPriceValue.ToString("N2", CultureInfo.CurrentCulture);
                    }

                    // Products are matched on Id and DeviceId because a customer is identified by
                    // the pair, and on document type because header rows are split by type. If
                    // orderBy matches none of the three keys, Products
                    // is never assigned.
                    foreach (var customer in customers)
                    {
                        if (string.Equals(orderBy, "Name", StringComparison.OrdinalIgnoreCase))
                        {
                            // Each customer filters the full list of lines, so the work grows with
                            // customers times lines. The products follow the same key as the
                            // customers: name ascending, or quantity or value descending.
                            customer.Products = [.. lines.Where(c => c.Id == customer.Id && c.DeviceId == customer.DeviceId && c.DocumentType == customer.DocumentType).OrderBy(c => c.Name, StringComparer.OrdinalIgnoreCase)];
                        }

                        if (string.Equals(orderBy, "Qt", StringComparison.OrdinalIgnoreCase))
                        {
                            customer.Products = [.. lines.Where(c => c.Id == customer.Id && c.DeviceId == customer.DeviceId && c.DocumentType == customer.DocumentType).OrderByDescending(c => c.QuantityValue)];
                        }

                        if (string.Equals(orderBy, "Value", StringComparison.OrdinalIgnoreCase))
                        {
                            customer.Products = [.. lines.Where(c => c.Id == customer.Id && c.DeviceId == customer.DeviceId && c.DocumentType == customer.DocumentType).OrderByDescending(c => c.UnitPriceValue)];
                        }
                    }
                }

                // The query only returns types 1, 2, 3 and 5, so each row lands in exactly one of
                // the two lists. A customer with both sales and credits appears in both.
                header.CustomersSell = [.. customers.Where(l => l.DocumentType <= 3)];

                header.CustomersCredit = [.. customers.Where(l => l.DocumentType == 5)];

                return header;
            }
            finally
            {
                connection?.Dispose();
            }
        }

        /// <summary>
        /// Get Product sell
        /// </summary>
        /// <returns>Product list</returns>
        public async Task<Reports.Entities.ProductsSellHeader> GetProductsSellAsync(DateTime start, DateTime end, int? deviceId, string name, string orderBy)
        {
            // This uses the same open-then-dispose-in-finally pattern as the customer report.
            var connection = InitConnection();

            try
            {
                // There is no customer join, so totals cover all customers. Grouping by code, name
                // and type means one code with two different names gives two rows.
                string sql = "SELECT l.ProductCode AS 'Code', l.ProductName AS 'Name', h.TypeId AS 'DocumentType', \r\n" +
                             "SUM(l.Quantity) AS 'QuantityValue', SUM(l.Quantity * l.UnitPrice * (1 - l.Discount * 0.01)*(1 - COALESCE(l.Discount2, 0)*0.01)) AS 'UnitPriceValue' \r\n" +
                             "FROM DocumentLine l \r\n" +
                             "INNER JOIN DocumentHeader h ON h.Id = l.DocumentId AND h.DeviceId = l.DocumentDeviceId \r\n" +
                             "WHERE h.Status = 1 AND h.TypeId IN (1, 2, 3, 5) AND h.DocumentDate BETWEEN @start AND @end ";

                if (deviceId.HasValue)
                {
                    sql += "AND h.DeviceId=@deviceId ";
                }

                sql += "GROUP BY l.ProductCode, l.ProductName, h.TypeId ";

                // ORDER BY is appended after GROUP BY. Unlike the customer report, "Code" is
                // accepted here, and an unmatched orderBy adds no ORDER BY clause.
                if (string.Equals(orderBy, "Code", StringComparison.OrdinalIgnoreCase))
                {
                    sql += "ORDER BY l.ProductCode ";
                }
                if (string.Equals(orderBy, "Name", StringComparison.OrdinalIgnoreCase))
                {
                    sql += "ORDER BY l.ProductName ";
                }
                if (string.Equals(orderBy, "Qt", StringComparison.OrdinalIgnoreCase))
                {
                    // ORDER BY uses the aggregated totals, so groups sort by the values shown.
                    // The checks are separate ifs, so only one matching value adds an ORDER BY.
                    sql += "ORDER BY SUM(l.Quantity) DESC ";
                }
                if (string.Equals(orderBy, "Value", StringComparison.OrdinalIgnoreCase))
                {
                    sql += "ORDER BY SUM(l.UnitPrice * l.Quantity * (1 - l.Discount * 0.01) * (1 - COALESCE(l.Discount2, 0) * 0.01)) DESC ";
                }

                // The rows come back already sorted by SQL, and the Where filters below keep that
                // order within each list.
                var products = await connection.QueryAsync<Reports.Entities.ProductsSellProducts>(sql, new { start, end, deviceId }).ConfigureAwait(false);

                var header = new Reports.Entities.ProductsSellHeader
                {
                    StartDate = start,
                    EndDate = end,
                    BillingLogo = cacheService.Organization.BillingLogo,
                    BusinessName = cacheService.Organization.BusinessName,
                    OrganizationName = cacheService.Organization.Name,
                    OrganizationTaxRegistrationNumber = cacheService.Organization.TaxID,
                    OrganizationAddress = cacheService.Organization.FullAddress,
                    DocumentTypeName = "Resumo faturação - Produtos",
                    DeviceName = name
                };

                // cálculo dos totais
                foreach (var p in products)
                {
                    p.Quantity = p.QuantityValue.ToString("N2", CultureInfo.CurrentCulture);
                    p.UnitPrice = p.UnitPriceValue.ToString("N2", CultureInfo.CurrentCulture);
                }

                // Type 1 to 3 rows are sales and type 5 rows are credits. A product sold and
                // credited appears in both lists.
                header.ProductsSell = [.. products.Where(l => l.DocumentType <= 3)];

                header.ProductsCredit = [.. products.Where(l => l.DocumentType == 5)];

                // Credit rows are subtracted from sales to give net totals. For example, sales of
                // 100.00 and credits of 15.00 give 85.00, and the same applies to quantities.
                header.TotalQtProductsValue = header.ProductsSell.Sum(l => l.QuantityValue) - header.ProductsCredit.Sum(l => l.QuantityValue);
                header.TotalProductsValue = header.ProductsSell.Sum(l => l.UnitPriceValue) - header.ProductsCredit.Sum(l => l.UnitPriceValue);

                // The formatted totals use the same "N2" current-culture format as the rows.
                header.TotalQtProducts = header.TotalQtProductsValue.ToString("N2", CultureInfo.CurrentCulture);
                header.TotalProducts = header.TotalProductsValue.ToString("N2", CultureInfo.CurrentCulture);

                return header;
            }
            finally
            {
                connection?.Dispose();
            }
        }

        /// <summary>
        /// Get the configured RGPD
        /// </summary>
        /// <returns>RGPD data</returns>
        public EvneZo.Models.RGPD GetRGPD()
        {
            // The using block disposes the connection once the single query returns.
            using (var connection = InitConnection())
            {
                // Returns the first row, or the type's default when the table is empty, so callers
                // must handle a missing result.
                return connection.QueryFirstOrDefault<Models.RGPD>("SELECT * FROM RGPD;");
            }
        }

        /// <summary>
        /// Update the RGPD
        /// </summary>
        public void UpdateRGPD(EvneZo.Models.RGPD rgpd)
        {
            using (var connection = InitConnection())
            {
                // An Id above zero is taken to mean a row already exists. The UPDATE has no WHERE
                // clause, so it sets both flags on every row of RGPD, and Id only chooses between
                // updating and inserting.
                if (rgpd.Id > 0)
                {
                    connection.Execute("UPDATE RGPD SET LogPrivateDataAccess=@LogPrivateDataAccess,FillReasonForPrivateDataAccess=@FillReasonForPrivateDataAccess;", rgpd);
                }
                else
                {
                    // An Id of zero or less inserts a new row with both flags taken from the given
                    // object.
                    connection.Execute("INSERT INTO RGPD (LogPrivateDataAccess,FillReasonForPrivateDataAccess) VALUES (@LogPrivateDataAccess,@FillReasonForPrivateDataAccess);", rgpd);
                }
            }
        }
    }
}
