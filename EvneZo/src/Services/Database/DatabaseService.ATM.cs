/*
 * Reads and writes stock, product, ATM reference and tax-free data with Dapper for the
 * DatabaseService partial class. Every method that reaches the database opens its own connection
 * with InitConnection and disposes it before returning. Some methods await QueryAsync directly,
 * while others wrap synchronous Dapper calls in Task.Run so callers still get a Task. Records are
 * keyed by an (Id, DeviceId) pair. In the upsert methods, an Id of 0 means a new row, whose
 * DeviceId comes from GetDeviceId and whose Id comes from GetNextTableId on the same connection.
 */
using Dapper;
using EvneZo.Models;
using EvneZo.Reports.Entities;
using ETaxFree = EvneZo.Models.ETaxFree;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService
    {
        /// <summary>
        /// Builds a single report header and fills its Products from one of four queries. The flags
        /// are checked in the order positive, negative, zero, minimum stock, and the first true
        /// flag picks the query. The result is wrapped in a one-element array.
        /// </summary>
        public async Task<IEnumerable<StockHeader>> GetProductsStocksAsync(
            DateTime date, bool showPositiveStock, bool showNegativeStock, bool showZeroStock,
            bool minStock, int? categoryId, int? categoryDeviceId)
        {
            using DbConnection connection = InitConnection(true);

            // The organization comes from the cache service, not the database, and supplies the
            // company name, tax ID and business name shown in the header.
            Organization org = cacheService.Organization;

            StockHeader header = new()
            {
                Header = "Productos em stock",
                SubHeader = $"Listagem de produtos: {date.ToShortDateString()}",
                OrganizationName = $"Empresa: {org.Name}",
                TaxID = $"NIF: {org.TaxID}",
                BusinessName = org.BusinessName
            };

            string sql = string.Empty;
            // This first column is shared by every variant. It joins the category code with the
            // VAT code, and the literal fallback is used when the product has no matching Vat row,
            // because the left join then yields null. For example, category "A1" with VAT "N"
            // gives "A1: N". DISTINCT applies to the whole selected row.
            string partialSQL = "SELECT DISTINCT CONCAT(c.Code, ': ', COALESCE(v.Code, 'INDEFINIDO')) AS 'CategoryCode', ";

            // The category filter is used only when both ids are present and categoryId is
            // positive. For example, categoryId 0 with categoryDeviceId 5 falls through to the
            // all-category queries.
            if (categoryId != null && categoryDeviceId != null && categoryId.Value > 0)
            {
                // The sm subquery keeps, per product, the latest movement dated on or before
                // @date, with ties broken by the highest rowid. COALESCE falls back to
                // Product.StockQuantity when no such movement exists. For example, movements of 10
                // on day 1 and 7 on day 5, queried for day 3, give a Quantity of 10; at a purchase
                // price of 2.5 that gives a Value of 25. The four variants differ only in the
                // stock test: > 0, < 0, = 0, or MinStockQuantity > 0 with quantity <=
                // MinStockQuantity.
                if (showPositiveStock)
                    sql = $@"{partialSQL}c.Id AS 'CategoryId',  
c.DeviceId AS 'CategoryDeviceId', 
p.Code AS 'Code', 
p.Name AS 'Name', 
p.IsActive AS 'IsActive', 
COALESCE(sm.Stock, p.StockQuantity) AS 'Quantity', 
p.PurchasePrice AS 'PurchasePrice', 
p.PurchasePrice* COALESCE(sm.Stock, p.StockQuantity) AS 'Value' 
FROM Product p 
INNER JOIN ProductCategories c ON c.Id = p.CategoryId AND c.DeviceId = p.CategoryDeviceId 
LEFT OUTER JOIN Vat v ON v.Id = p.VatId 
LEFT OUTER JOIN( 
SELECT psm.Stock, psm.ProductId, psm.ProductDeviceId 
FROM ProductStockMovement psm 
WHERE psm.rowid = (SELECT x.rowid FROM ProductStockMovement x WHERE x.ProductId = psm.ProductId AND x.ProductDeviceId = psm.ProductDeviceId AND x.Date <= @date ORDER BY x.Date DESC, x.rowid DESC LIMIT 1) 
) sm ON sm.ProductId = p.Id AND sm.ProductDeviceId = p.DeviceId 
WHERE p.CategoryId = @categoryId AND p.CategoryDeviceId = @categoryDeviceId 
AND COALESCE(sm.Stock, p.StockQuantity) > 0 
AND COALESCE(p.ChangeStock, c.ChangeStock, 0) = 1 
AND p.SystemEntryDate <= @date 
ORDER BY c.Code, p.Code;";
                else if (showNegativeStock)
                    sql = $@"{partialSQL}c.Id AS 'CategoryId', 
c.DeviceId AS 'CategoryDeviceId', 
p.Code AS 'Code', 
p.Name AS 'Name', 
p.IsActive AS 'IsActive', 
COALESCE(sm.Stock, p.StockQuantity) AS 'Quantity', 
p.PurchasePrice AS 'PurchasePrice', 
p.PurchasePrice * COALESCE(sm.Stock, p.StockQuantity) AS 'Value' 
FROM Product p 
INNER JOIN ProductCategories c ON c.Id = p.CategoryId AND c.DeviceId = p.CategoryDeviceId 
LEFT OUTER JOIN Vat v ON v.Id = p.VatId 
LEFT OUTER JOIN( 
SELECT psm.Stock, psm.ProductId, psm.ProductDeviceId 
FROM ProductStockMovement psm 
WHERE psm.rowid = (SELECT x.rowid FROM ProductStockMovement x WHERE x.ProductId = psm.ProductId AND x.ProductDeviceId = psm.ProductDeviceId AND x.Date <= @date ORDER BY x.Date DESC, x.rowid DESC LIMIT 1) 
) sm ON sm.ProductId = p.Id AND sm.ProductDeviceId = p.DeviceId 
WHERE p.CategoryId = @categoryId AND p.CategoryDeviceId = @categoryDeviceId 
AND COALESCE(sm.Stock, p.StockQuantity) < 0 
AND COALESCE(p.ChangeStock, c.ChangeStock, 0) = 1 
AND p.SystemEntryDate <= @date 
ORDER BY c.Code, p.Code; ";
                else if (showZeroStock)
                    sql = $@"{partialSQL}c.Id AS 'CategoryId', 
c.DeviceId AS 'CategoryDeviceId', 
p.Code AS 'Code', 
p.Name AS 'Name', 
p.IsActive AS 'IsActive', 
COALESCE(sm.Stock, p.StockQuantity) AS 'Quantity', 
p.PurchasePrice AS 'PurchasePrice', 
p.PurchasePrice* COALESCE(sm.Stock, p.StockQuantity) AS 'Value' 
FROM Product p 
INNER JOIN ProductCategories c ON c.Id = p.CategoryId AND c.DeviceId = p.CategoryDeviceId 
LEFT OUTER JOIN Vat v ON v.Id = p.VatId 
LEFT OUTER JOIN(
SELECT psm.Stock, psm.ProductId, psm.ProductDeviceId 
FROM ProductStockMovement psm 
WHERE psm.rowid = (SELECT x.rowid FROM ProductStockMovement x WHERE x.ProductId = psm.ProductId AND x.ProductDeviceId = psm.ProductDeviceId AND x.Date <= @date ORDER BY x.Date DESC, x.rowid DESC LIMIT 1) 
) sm ON sm.ProductId = p.Id AND sm.ProductDeviceId = p.DeviceId 
WHERE p.CategoryId = @categoryId AND p.CategoryDeviceId = @categoryDeviceId 
AND COALESCE(sm.Stock, p.StockQuantity) = 0 
AND COALESCE(p.ChangeStock, c.ChangeStock, 0) = 1 
AND p.SystemEntryDate <= @date 
ORDER BY c.Code, p.Code;";
                else if (minStock)
                    sql = $@"{partialSQL}c.Id AS 'CategoryId', 
c.DeviceId AS 'CategoryDeviceId', 
p.Code AS 'Code', 
p.Name AS 'Name', 
p.IsActive AS 'IsActive', 
COALESCE(sm.Stock, p.StockQuantity) AS 'Quantity', 
p.PurchasePrice AS 'PurchasePrice', 
p.PurchasePrice* COALESCE(sm.Stock, p.StockQuantity) AS 'Value' 
FROM Product p 
INNER JOIN ProductCategories c ON c.Id = p.CategoryId AND c.DeviceId = p.CategoryDeviceId 
LEFT OUTER JOIN Vat v ON v.Id = p.VatId 
LEFT OUTER JOIN(
SELECT psm.Stock, psm.ProductId, psm.ProductDeviceId 
FROM ProductStockMovement psm 
WHERE psm.rowid = (SELECT x.rowid FROM ProductStockMovement x WHERE x.ProductId = psm.ProductId AND x.ProductDeviceId = psm.ProductDeviceId AND x.Date <= @date ORDER BY x.Date DESC, x.rowid DESC LIMIT 1) 
) sm ON sm.ProductId = p.Id AND sm.ProductDeviceId = p.DeviceId 
WHERE p.CategoryId = @categoryId AND p.CategoryDeviceId = @categoryDeviceId 
AND p.MinStockQuantity > 0 
AND COALESCE(sm.Stock, p.StockQuantity) <= p.MinStockQuantity 
AND COALESCE(p.ChangeStock, c.ChangeStock, 0) = 1 
AND p.SystemEntryDate <= @date 
ORDER BY c.Code, p.Code;";

                // Dapper binds @date, @categoryId and @categoryDeviceId by the anonymous object's
                // member names. The earlier check guarantees both nullable ids hold values here.
                header.Products = await connection.QueryAsync<StockLines>(
                    sql, new { date, categoryId, categoryDeviceId }).ConfigureAwait(false);
            }
            else
            {
                // These all-category variants drop the category WHERE clause and also do not
                // select IsActive. StockLines rows from them therefore keep whatever default that
                // property has.
                if (showPositiveStock)
                    sql = $@"{partialSQL}c.Id AS 'CategoryId', 
c.DeviceId AS 'CategoryDeviceId', 
p.Code AS 'Code', 
p.Name AS 'Name', 
COALESCE(sm.Stock, p.StockQuantity) AS 'Quantity', 
p.PurchasePrice AS 'PurchasePrice', 
p.PurchasePrice * COALESCE(sm.Stock, p.StockQuantity) AS 'Value' 
FROM Product p 
INNER JOIN ProductCategories c ON c.Id = p.CategoryId AND c.DeviceId = p.CategoryDeviceId 
LEFT OUTER JOIN Vat v ON v.Id = p.VatId 
LEFT OUTER JOIN( 
SELECT psm.Stock, psm.ProductId, psm.ProductDeviceId 
FROM ProductStockMovement psm 
WHERE psm.rowid = (SELECT x.rowid FROM ProductStockMovement x WHERE x.ProductId = psm.ProductId AND x.ProductDeviceId = psm.ProductDeviceId AND x.Date <= @date ORDER BY x.Date DESC, x.rowid DESC LIMIT 1) 
) sm ON sm.ProductId = p.Id AND sm.ProductDeviceId = p.DeviceId 
WHERE COALESCE(sm.Stock, p.StockQuantity) > 0 
AND COALESCE(p.ChangeStock, c.ChangeStock, 0) = 1 
AND p.SystemEntryDate <= @date 
ORDER BY c.Code, p.Code; ";
                else if (showNegativeStock)
                    sql = $@"{partialSQL}c.Id AS 'CategoryId', 
c.DeviceId AS 'CategoryDeviceId', 
p.Code AS 'Code', 
p.Name AS 'Name', 
COALESCE(sm.Stock, p.StockQuantity) AS 'Quantity', 
p.PurchasePrice AS 'PurchasePrice', 
p.PurchasePrice* COALESCE(sm.Stock, p.StockQuantity) AS 'Value' 
FROM Product p 
INNER JOIN ProductCategories c ON c.Id = p.CategoryId AND c.DeviceId = p.CategoryDeviceId 
LEFT OUTER JOIN Vat v ON v.Id = p.VatId 
LEFT OUTER JOIN( 
SELECT psm.Stock, psm.ProductId, psm.ProductDeviceId 
FROM ProductStockMovement psm 
WHERE psm.rowid = (SELECT x.rowid FROM ProductStockMovement x WHERE x.ProductId = psm.ProductId AND x.ProductDeviceId = psm.ProductDeviceId AND x.Date <= @date ORDER BY x.Date DESC, x.rowid DESC LIMIT 1) 
) sm ON sm.ProductId = p.Id AND sm.ProductDeviceId = p.DeviceId 
WHERE COALESCE(sm.Stock, p.StockQuantity) < 0 
AND COALESCE(p.ChangeStock, c.ChangeStock, 0) = 1 
AND p.SystemEntryDate <= @date 
ORDER BY c.Code, p.Code; ";
                else if (showZeroStock)
                    sql = $@"{partialSQL}c.Id AS 'CategoryId', 
c.DeviceId AS 'CategoryDeviceId', 
p.Code AS 'Code', 
p.Name AS 'Name', 
COALESCE(sm.Stock, p.StockQuantity) AS 'Quantity', 
p.PurchasePrice AS 'PurchasePrice', 
p.PurchasePrice* COALESCE(sm.Stock, p.StockQuantity) AS 'Value' 
FROM Product p 
INNER JOIN ProductCategories c ON c.Id = p.CategoryId AND c.DeviceId = p.CategoryDeviceId 
LEFT OUTER JOIN Vat v ON v.Id = p.VatId 
LEFT OUTER JOIN( 
SELECT psm.Stock, psm.ProductId, psm.ProductDeviceId 
FROM ProductStockMovement psm 
WHERE psm.rowid = (SELECT x.rowid FROM ProductStockMovement x WHERE x.ProductId = psm.ProductId AND x.ProductDeviceId = psm.ProductDeviceId AND x.Date <= @date ORDER BY x.Date DESC, x.rowid DESC LIMIT 1) 
) sm ON sm.ProductId = p.Id AND sm.ProductDeviceId = p.DeviceId 
WHERE COALESCE(sm.Stock, p.StockQuantity) = 0 
AND COALESCE(p.ChangeStock, c.ChangeStock, 0) = 1 
AND p.SystemEntryDate <= @date 
ORDER BY c.Code, p.Code; ";
                else if (minStock)
                    sql = $@"{partialSQL}c.Id AS 'CategoryId', 
c.DeviceId AS 'CategoryDeviceId', 
p.Code AS 'Code', 
p.Name AS 'Name', 
COALESCE(sm.Stock, p.StockQuantity) AS 'Quantity', 
p.PurchasePrice AS 'PurchasePrice', 
p.PurchasePrice* COALESCE(sm.Stock, p.StockQuantity) AS 'Value' 
FROM Product p 
INNER JOIN ProductCategories c ON c.Id = p.CategoryId AND c.DeviceId = p.CategoryDeviceId 
LEFT OUTER JOIN Vat v ON v.Id = p.VatId 
LEFT OUTER JOIN( 
SELECT psm.Stock, psm.ProductId, psm.ProductDeviceId 
FROM ProductStockMovement psm 
WHERE psm.rowid = (SELECT x.rowid FROM ProductStockMovement x WHERE x.ProductId = psm.ProductId AND x.ProductDeviceId = psm.ProductDeviceId AND x.Date <= @date ORDER BY x.Date DESC, x.rowid DESC LIMIT 1) 
) sm ON sm.ProductId = p.Id AND sm.ProductDeviceId = p.DeviceId 
WHERE p.MinStockQuantity > 0 
AND COALESCE(sm.Stock, p.StockQuantity) <= p.MinStockQuantity 
AND COALESCE(p.ChangeStock, c.ChangeStock, 0) = 1 
AND p.SystemEntryDate <= @date 
ORDER BY c.Code, p.Code; ";

                // Only @date is bound, because these queries do not reference the category
                // parameters.
                header.Products = await connection.QueryAsync<StockLines>(
                    sql, new { date }).ConfigureAwait(false);
            }

            // The header travels as a one-element sequence, so callers receive a collection even
            // though there is only ever one header.
            return new StockHeader[] { header };
        }

        /// <summary>
        /// Lists active products whose effective ChangeStock equals 1, ordered by code. The
        /// product's own value wins, then the category's, and null on both counts as 0, which
        /// excludes the product. The inner join drops products whose (CategoryId, CategoryDeviceId)
        /// pair has no category row.
        /// </summary>
        public Task<IEnumerable<Product>> GetProductsActiveForStockCountingAsync()
        {
            return Task.Run(() =>
            {
                using DbConnection connection = InitConnection(false);

                string sql = @"SELECT p.Id, p.DeviceId, p.Code, p.Name, p.MainBarCode, p.UnitPrice, p.PurchasePrice, p.AveragePrice, p.StockQuantity, p.CategoryId, p.CategoryDeviceId, p.CategoryCode 
FROM Product p 
INNER JOIN ProductCategories pc ON pc.Id = p.CategoryId AND pc.DeviceId = p.CategoryDeviceId 
WHERE p.IsActive=1 AND COALESCE(p.ChangeStock, pc.ChangeStock, 0) = 1 
ORDER BY p.Code;";

                return connection.Query<Product>(sql);
            });
        }

        /// <summary>
        /// Finds active, stock-tracked products not yet listed in the given counting file. It
        /// left-joins that file's product rows and keeps only products with no match (fc.Id IS
        /// NULL). A null or unsaved file (Id 0) returns a completed empty result without opening a
        /// connection.
        /// </summary>
        public Task<IEnumerable<Product>> SearchNewProductsForCounting(StockFileCounting fileCounting)
        {
            if (fileCounting == null || fileCounting.Id == 0)
                return Task.FromResult(Array.Empty<Product>() as IEnumerable<Product>);

            return Task.Run(() =>
            {
                using DbConnection connection = InitConnection(false);

                string sql = @"SELECT p.Id, p.DeviceId, p.Code, p.Name, p.MainBarCode, p.UnitPrice, p.PurchasePrice, p.StockQuantity, p.CategoryId, p.CategoryDeviceId 
FROM Product p 
INNER JOIN ProductCategories pc ON pc.Id = p.CategoryId AND pc.DeviceId = p.CategoryDeviceId 
LEFT OUTER JOIN (
  SELECT Id, ProductId, ProductDeviceId 
  FROM StockFileCountingProducts 
  WHERE StockFileCountingId=@Id AND StockFileCountingDeviceId=@DeviceId 
) fc ON p.Id = fc.ProductId AND p.DeviceId = fc.ProductDeviceId 
WHERE fc.Id IS NULL AND p.IsActive=1 AND COALESCE(p.ChangeStock, pc.ChangeStock, 0) = 1 
ORDER BY p.Code;";

                // The anonymous members Id and DeviceId match @Id and @DeviceId in the subquery,
                // which restricts the join to this one counting file.
                return connection.Query<Product>(sql, new { fileCounting.Id, fileCounting.DeviceId });
            });
        }

        public async Task<IEnumerable<Product>> GetProductsActiveByCodesAsync(string[] codes)
        {
            using DbConnection connection = InitConnection(false);

            string sql = "SELECT * FROM Product WHERE IsActive=1 AND Code IN @codes;";

            return await connection.QueryAsync<Product>(sql, new { codes }).ConfigureAwait(false);
        }

        /// <summary>
        /// Both key parts must match and the product must be active. Otherwise QueryFirstOrDefault
        /// returns the type's default.
        /// </summary>
        public Product GetProductActiveById(int id, int deviceId)
        {
            using DbConnection connection = InitConnection(false);

            string sql = "SELECT * FROM Product WHERE IsActive=1 AND Id=@Id AND DeviceId=@DeviceId;";

            return connection.QueryFirstOrDefault<Product>(sql, new { Id = id, DeviceId = deviceId });
        }

        /// <summary>
        /// The base SQL ends with a space so the WHERE clause can be appended. With onlyActive
        /// false, every provider row is returned.
        /// </summary>
        public IEnumerable<AtmReferencesProvider> GetAtmReferencesProvider(bool onlyActive)
        {
            using DbConnection connection = InitConnection(false);

            string sql = "SELECT * FROM AtmReferencesProvider ";
            if (onlyActive)
                sql += "WHERE IsActive=1;";

            return connection.Query<AtmReferencesProvider>(sql);
        }

        /// <summary>
        /// Inserts or updates one provider, depending on whether its Id is 0.
        /// </summary>
        public void UpdateAtmReferencesProvider(AtmReferencesProvider provider)
        {
            // A null SubEntity becomes an empty string before validation, so the database receives
            // an empty value rather than null. SubEntity is not required, unlike Code and Entity.
            if (provider != null && provider.SubEntity == null)
                provider.SubEntity = string.Empty;

            // A null provider, or a blank Code or Entity, returns silently with nothing written.
            if (provider == null || string.IsNullOrWhiteSpace(provider.Code) || string.IsNullOrWhiteSpace(provider.Entity))
                return;

            using DbConnection connection = InitConnection(false);

            // An Id of 0 marks a provider not yet stored.
            if (provider.Id == 0)
            {
                // The new keys are written back onto the passed object, so after the call the
                // caller holds the (Id, DeviceId) of the inserted row. GetNextTableId runs on the
                // same connection that then executes the insert.
                provider.DeviceId = GetDeviceId();
                provider.Id = GetNextTableId(connection, provider.DeviceId, "AtmReferencesProvider");

                string sql = @$"INSERT INTO AtmReferencesProvider (Id,DeviceId,IsActive,Code,Entity,SubEntity) VALUES (@Id,@DeviceId,@IsActive,@Code,@Entity,@SubEntity);";

                connection.Execute(sql, provider);
            }
            else
            {
                // Id and DeviceId appear only in the WHERE clause, so an update never changes a
                // row's keys. A pair that matches no row updates nothing.
                string sql = @"UPDATE AtmReferencesProvider SET 
IsActive=@IsActive,Code=@Code,Entity=@Entity,SubEntity=@SubEntity 
WHERE Id=@Id AND DeviceId=@DeviceId;";

                connection.Execute(sql, provider);
            }
        }

        public IEnumerable<AtmReferences> GetAtmReferences()
        {
            using DbConnection connection = InitConnection(false);

            string sql = "SELECT * FROM AtmReferences;";

            return connection.Query<AtmReferences>(sql);
        }

        /// <summary>
        /// Uses the same upsert pattern as UpdateAtmReferencesProvider, but without the
        /// normalization and field checks before writing.
        /// </summary>
        public void UpdateAtmReferences(AtmReferences references)
        {
            using DbConnection connection = InitConnection(false);

            if (references.Id == 0)
            {
                references.DeviceId = GetDeviceId();
                references.Id = GetNextTableId(connection, references.DeviceId, "AtmReferences");

                string sql = @$"INSERT INTO AtmReferences (Id,DeviceId,Entity,Reference,Value) VALUES (@Id,@DeviceId,@Entity,@Reference,@Value);";

                connection.Execute(sql, references);
            }
            else
            {
                string sql = @"UPDATE AtmReferences SET 
Entity=@Entity,Reference=@Reference,Value=@Value 
WHERE Id=@Id AND DeviceId=@DeviceId;";

                connection.Execute(sql, references);
            }
        }

        /// <summary>
        /// Returns distinct traveler identity rows from ETaxFree. "1=1" lets every optional clause
        /// start with AND. Each non-blank argument adds a LIKE with wildcards on both sides, so
        /// "Ana" becomes "%Ana%" and matches anywhere in the name. With all three blank, every
        /// distinct traveler is returned.
        /// </summary>
        public Task<IEnumerable<ETaxFree>> GetETaxFreeAsync(string name, string number, string taxID)
        {
            return Task.Run(() =>
            {
                using DbConnection connection = InitConnection(false);

                string sql = "SELECT DISTINCT TravelerName,TravelerCardType,TravelerCardNumber,TravelerBirthdate,TravelerTaxID,TravelerResidenceCountry,TravelerCardCountry FROM ETaxFree WHERE 1=1 ";

                if (!string.IsNullOrWhiteSpace(name))
                    sql += "AND TravelerName LIKE @name ";
                if (!string.IsNullOrWhiteSpace(number))
                    sql += "AND TravelerCardNumber LIKE @number ";
                if (!string.IsNullOrWhiteSpace(taxID))
                    sql += "AND TravelerTaxID LIKE @taxID ";

                // All three parameters are always passed, and unused ones are ignored by the SQL.
                // A blank filter becomes "%%" but has no effect because its clause was not
                // appended.
                return connection.Query<ETaxFree>(sql, new { name = $"%{name}%", number = $"%{number}%", taxID = $"%{taxID}%" });
            });
        }

        /// <summary>
        /// Counts every ETaxFree row, with no filters applied.
        /// </summary>
        public Task<int> GetETaxFreeCountAsync()
        {
            return Task.Run(() =>
            {
                using DbConnection connection = InitConnection(false);

                string sql = "SELECT COUNT(1) FROM ETaxFree;";

                return connection.ExecuteScalar<int>(sql);
            });
        }

        public Task<IList<ETaxFree>> GetETaxFreeRangeAsync(int take, int skip)
        {
            return Task.Run(() =>
            {
                using DbConnection connection = InitConnection(true);
                // The query joins BillingDocumentType, which is filled on first use.
                InitBillingDocumentTypes(connection);

                // Invoice is built as type code, space, billing number code, slash, document
                // number. For example, "FT", "A" and 12 give "FT A/12". The e.* columns follow it,
                // so the remaining ETaxFree properties map from the record itself.
                string sql = @"SELECT CONCAT(dt.Code, ' ', bn.Code, '/', d.Number) AS 'Invoice', e.* 
FROM ETaxFree e 
INNER JOIN DocumentHeader d ON d.Id = e.DocumentHeaderId AND d.DeviceId = e.DocumentHeaderDeviceId 
INNER JOIN BillingDocumentType dt ON dt.Id = d.TypeId 
INNER JOIN BillingNumber bn ON bn.Id = d.BillingNumberId 
ORDER BY e.RegistryDate DESC LIMIT @skip,@take;";

                var parameters = new DynamicParameters();
                parameters.Add("@skip", skip);
                parameters.Add("@take", take);

                // AsList supplies the List that is returned as IList.
                return (IList<ETaxFree>)connection.Query<ETaxFree>(sql, param: parameters).AsList();
            });
        }

        /// <summary>
        /// Returns the lines belonging to one tax-free document, matched on both parts of its
        /// header key.
        /// </summary>
        public Task<IEnumerable<ETaxFreeLine>> GetETaxFreeLinesAsync(int docId, int docDeviceId)
        {
            return Task.Run(() =>
            {
                using DbConnection connection = InitConnection(false);

                string sql = "SELECT * FROM ETaxFreeLine WHERE DocumentHeaderId=@docId AND DocumentHeaderDeviceId=@docDeviceId;";

                return connection.Query<ETaxFreeLine>(sql, new { docId, docDeviceId });
            });
        }

        /// <summary>
        /// Runs UpdateETaxFree on the thread pool with a fresh connection. That connection is
        /// disposed as soon as UpdateETaxFree returns, so all of its database work must finish
        /// inside that call.
        /// </summary>
        public Task UpdateETaxFreeAsync(ETaxFree eTaxFree)
        {
            return Task.Run(() =>
            {
                using DbConnection connection = InitConnection(false);
                UpdateETaxFree(eTaxFree, connection, null);
            });
        }
    }
}
