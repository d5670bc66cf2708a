/*
 * Serves product data to point-of-sale screens and back-office tools: filtered product counts,
 * lookups by code or barcode, subcategory paging, composed-product (menu) definitions, next-code
 * and display-order values, and a stock listing report. Each method opens its own connection
 * through InitConnection(false, false) inside a using block, so the connection is disposed when
 * the call ends. ProductsCountPOSAsync is the exception: it may use the shared cacheConnection
 * when the local device caches products. CheckProductsIntegrity and FixProductsIntegrity work as a
 * pair, testing the same four null-code conditions that the fix then fills in from related tables.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;
using Dapper;
using Humanizer;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Reports.Entities;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        #region PRODUTOS

        public Task<int> ProductsCountPOSAsync(string filter, int categoryId, int categoryDeviceId, bool hideProductsNoStock, ProductFilter filterType)
        {
            // Task.Run moves the synchronous Dapper call onto the thread pool, so the caller can
            // await it.
            return Task.Run(() =>
            {
                var parameters = new DynamicParameters();
                parameters.Add("@barcode", filter);
                parameters.Add("@filter", $"%{filter}%");
                parameters.Add("@categoryId", categoryId);
                parameters.Add("@categoryDeviceId", categoryDeviceId);

                var sql = $@"SELECT COUNT(1) FROM Product WHERE IsActive=1 AND IsPosVisible=1 ";

                // The category restriction is skipped for Barcode, ProductBarcode and All, so
                // these search every category, while AllWithCategory keeps it. A categoryId of 0
                // or less also means no category restriction.
                if (categoryId > 0 && filterType != ProductFilter.Barcode && filterType != ProductFilter.All && filterType != ProductFilter.ProductBarcode)
                {
                    sql += "AND CategoryId=@categoryId AND CategoryDeviceId=@categoryDeviceId ";
                }

                if (hideProductsNoStock)
                {
                    sql += "AND StockQuantity > 0 ";
                }

                // A null or empty filter adds no text condition, so the count covers every visible
                // product that passes the category and stock clauses. Enum values not listed fall
                // to default and add nothing either.
                if (!string.IsNullOrEmpty(filter))
                {
                    switch (filterType)
                    {
                        case ProductFilter.Code:
                            sql += "AND Code LIKE @filter ";
                            break;
                        case ProductFilter.ProductBarcode:
                            sql += "AND Code = @barcode ";
                            break;
                        case ProductFilter.CodeOrBarcode:
                            sql += "AND (Code = @barcode OR MainBarCode = @barcode) ";
                            break;
                        case ProductFilter.Name:
                            sql += "AND Name LIKE @filter ";
                            break;
                        case ProductFilter.Barcode:
                            sql += "AND MainBarCode = @barcode ";
                            break;
                        case ProductFilter.All:
                        case ProductFilter.AllWithCategory:
                            // Code and both names match partially, but the barcode must match
                            // exactly.
                            sql += "AND (Code LIKE @filter OR Name LIKE @filter OR POSName LIKE @filter OR MainBarCode = @barcode) ";
                            break;
                        default:
                            break;
                    }
                }

                // The cache connection is used as is and not disposed here; the other branch opens
                // a fresh connection and disposes it after the scalar is read.
                if (cacheConnection != null && cacheService.LocalDevice.CacheProducts)
                {
                    return cacheConnection.ExecuteScalar<int>(sql, parameters);
                }
                else
                {
                    using (var connection = InitConnection(false, false))
                    {
                        return connection.ExecuteScalar<int>(sql, parameters);
                    }
                }
            });
        }

        /// <summary>
        /// Each UPDATE fills a missing code with a correlated subquery that matches the referenced
        /// row on both Id and DeviceId. If no row matches, the subquery yields NULL and the row
        /// stays unfixed. Only Product rows get LastUpdateDate bumped. The four statements run
        /// separately, outside a transaction.
        /// </summary>
        public void FixProductsIntegrity()
        {
            using (var connection = InitConnection(false, false))
            {
                connection.Execute(@"UPDATE Product SET 
LastUpdateDate=CURRENT_TIMESTAMP,
CategoryCode = (SELECT c.Code FROM ProductCategories c WHERE Product.CategoryId = c.Id AND Product.CategoryDeviceId = c.DeviceId)
WHERE CategoryCode IS NULL;");
                // Products with MeasureUnitId of 0 or less are left alone, matching the condition
                // that CheckProductsIntegrity counts.
                connection.Execute(@"UPDATE Product SET 
LastUpdateDate=CURRENT_TIMESTAMP,
MeasureUnitCode = (SELECT c.Code FROM MeasureUnit c WHERE Product.MeasureUnitId = c.Id AND Product.MeasureUnitDeviceId = c.DeviceId)
WHERE MeasureUnitCode IS NULL AND MeasureUnitId > 0;");
                connection.Execute(@"UPDATE ProductStockMovement SET 
ProductCode = (SELECT p.Code FROM Product p WHERE ProductStockMovement.ProductId = p.Id AND ProductStockMovement.ProductDeviceId = p.DeviceId)
WHERE ProductCode IS NULL;");
                connection.Execute(@"UPDATE CovenantLine SET 
ProductCode = (SELECT p.Code FROM Product p WHERE CovenantLine.ProductId = p.Id AND CovenantLine.ProductDeviceId = p.DeviceId)
WHERE ProductCode IS NULL;");
            }
        }

        /// <summary>
        /// Sums four counts whose WHERE clauses mirror FixProductsIntegrity and returns true when
        /// any row needs repair. For example, counts of 2, 0, 5 and 0 give 7, so the result is
        /// true.
        /// </summary>
        public bool CheckProductsIntegrity()
        {
            using (var connection = InitConnection(false, false))
            {
                try
                {
                    var productsCount = connection.ExecuteScalar<int>("SELECT COUNT(1) FROM Product WHERE CategoryCode IS NULL;");
                    productsCount += connection.ExecuteScalar<int>("SELECT COUNT(1) FROM Product WHERE MeasureUnitCode IS NULL AND MeasureUnitId > 0;");
                    productsCount += connection.ExecuteScalar<int>("SELECT COUNT(1) FROM ProductStockMovement WHERE ProductCode IS NULL;");
                    productsCount += connection.ExecuteScalar<int>("SELECT COUNT(1) FROM CovenantLine WHERE ProductCode IS NULL;");

                    return productsCount > 0;
                }
                catch { } // Não existem colunas, abortar correção

                return false;
            }
        }

        public async Task<Product?> ProductsGetFirstActiveByCodeAsync(string filter)
        {
            // A blank or whitespace filter returns null without opening a connection.
            if (string.IsNullOrWhiteSpace(filter)) return await Task.FromResult<Product?>(null);

            using (var connection = InitConnection(false, false))
            {
                // The LIKE with %filter% makes this a partial code match. With no ORDER BY, the
                // query does not fix which of several matching products comes back first.
                return await connection
                    .QueryFirstOrDefaultAsync<Product>("SELECT * FROM Product WHERE IsActive=1 AND Code LIKE @filter;", new { filter = $"%{filter}%" })
                    .ConfigureAwait(false);
            }
        }

        public async Task<Product?> ProductsGetFirstActiveByBarcodeAsync(string filter)
        {
            if (string.IsNullOrWhiteSpace(filter)) return await Task.FromResult<Product?>(null);

            using (var connection = InitConnection(false, false))
            {
                // Unlike the code lookup, this one needs an exact MainBarCode match.
                return await connection
                    .QueryFirstOrDefaultAsync<Product>("SELECT * FROM Product WHERE IsActive=1 AND MainBarCode=@filter;", new { filter })
                    .ConfigureAwait(false);
            }
        }

        public async Task<IEnumerable<Product>> GetProductsBySubCategoryAsync(int skip, int take, SubCategories subcategory)
        {
            using (var connection = InitConnection(false, false))
            {
                var sql = @"SELECT p.* 
FROM Product p 
INNER JOIN ProductsSubCategories sc ON sc.ProductId = p.Id AND p.DeviceId = sc.ProductDeviceId 
WHERE p.IsActive = 1 
AND p.IsPosVisible=1 
AND sc.SubCategoryId=@Id 
AND sc.SubCategoryDeviceId=@DeviceId 
ORDER BY `OrderPOS`, Code LIMIT @skip,@take;";

                return await connection.QueryAsync<Product>(sql, new
                {
                    subcategory.Id,
                    subcategory.DeviceId,
                    skip,
                    take
                }).ConfigureAwait(false);
            }
        }

        public ProductsSubCategories? GetProductsSubCategory(Product product)
        {
            using (var connection = InitConnection(false, false))
            {
                // A product linked to several subcategories yields only the first link row the
                // database returns.
                return connection.QueryFirstOrDefault<ProductsSubCategories>("SELECT * FROM ProductsSubCategories WHERE ProductId=@Id AND ProductDeviceId=@DeviceId;", new
                {
                    product.Id,
                    product.DeviceId
                });
            }
        }

        public Task<IEnumerable<ProductsComposed>> GetProductsComposedAsync()
        {
            return Task.Run(() =>
            {
                using (var connection = InitConnection(false, false))
                {
                    // Returns every composition row, across all parents, with no joins.
                    return connection.Query<ProductsComposed>("SELECT * FROM ProductsComposed;");
                }
            });
        }

        public Task<IEnumerable<ProductsComposed>> GetProductsComposedAsync(int parentId, int parentDeviceId)
        {
            return Task.Run(() =>
            {
                using (var connection = InitConnection(false, false))
                {
                    // The parent is inner-joined, so composition rows whose parent product no
                    // longer exists drop out. The child, category and subcategory are
                    // outer-joined, so a row can point to just a category or subcategory, and the
                    // columns for the missing side come back null.
                    return connection.Query<ProductsComposed>(@"SELECT ps.*, p.Code AS 'ParentCode', p.Name AS 'ParentName', p.UnitPrice AS 'ParentPrice', p.VatId AS 'ParentVatId', 
ch.Code AS 'ChildCode', ch.Name AS 'ChildName', ch.UnitPrice AS 'ChildPrice', ch.VatId AS 'ChildVatId', 
c.Code AS 'CategoryCode', sc.Code AS 'SubCategoryCode' 
FROM ProductsComposed ps 
INNER JOIN Product p ON p.Id = ps.ParentId AND p.DeviceId = ps.ParentDeviceId 
LEFT OUTER JOIN Product ch ON ch.Id = ps.ChildId AND ch.DeviceId = ps.ChildDeviceId 
LEFT OUTER JOIN ProductCategories c ON c.Id = ps.CategoryId AND c.DeviceId = ps.CategoryDeviceId 
LEFT OUTER JOIN SubCategories sc ON sc.Id = ps.SubCategoryId AND sc.DeviceId = ps.SubCategoryDeviceId 
WHERE ps.ParentId=@parentId AND ps.ParentDeviceId=@parentDeviceId;",
                        new { parentId, parentDeviceId });
                }
            });
        }

        /// <summary>
        /// Replaces a parent's whole composition: it deletes the existing rows, then inserts each
        /// item. Dapper runs the REPLACE once per element of products. An empty sequence leaves the
        /// parent with no composition.
        /// </summary>
        public async Task UpdateProductsComposedAsync(IEnumerable<ProductsComposed> products, Product parent)
        {
            using (var connection = InitConnection(false, false))
            {
                // The connection must be open before BeginTransaction can start a transaction on
                // it.
                await connection.OpenAsync().ConfigureAwait(false);
                using (var transaction = connection.BeginTransaction())
                {
                    await connection.ExecuteAsync("DELETE FROM ProductsComposed WHERE ParentId=@Id AND ParentDeviceId=@DeviceId;", new
                    {
                        parent.Id,
                        parent.DeviceId
                    }, transaction).ConfigureAwait(false);

                    await connection.ExecuteAsync("REPLACE INTO ProductsComposed (ParentId,ParentDeviceId,ChildId,ChildDeviceId,CategoryId,CategoryDeviceId,SubCategoryId,SubCategoryDeviceId,Price) VALUES(@ParentId,@ParentDeviceId,@ChildId,@ChildDeviceId,@CategoryId,@CategoryDeviceId,@SubCategoryId,@SubCategoryDeviceId,@Price);", products, transaction).ConfigureAwait(false);

                    // If a statement throws before Commit, the transaction is disposed uncommitted
                    // and ADO.NET rolls it back, so the delete is not kept.
                    transaction.Commit();
                }
            }
        }

        public MenuCombo? GetProductsComposedChild(int parentId, int parentDeviceId)
        {
            using (var connection = InitConnection(false, false))
            {
                // Four SELECTs sent as one batch: child products, categories, subcategories, then
                // the raw composition rows, all filtered by the same parent pair.
                var sql = "SELECT p.* FROM ProductsComposed pc INNER JOIN Product p ON p.Id = pc.ChildId AND p.DeviceId = pc.ChildDeviceId WHERE pc.ParentId=@parentId AND pc.ParentDeviceId=@parentDeviceId; SELECT c.* FROM ProductsComposed pc INNER JOIN ProductCategories c ON c.Id = pc.CategoryId AND c.DeviceId = pc.CategoryDeviceId WHERE pc.ParentId=@parentId AND pc.ParentDeviceId=@parentDeviceId; SELECT s.* FROM ProductsComposed pc INNER JOIN SubCategories s ON s.Id = pc.SubCategoryId AND s.DeviceId = pc.SubCategoryDeviceId WHERE pc.ParentId=@parentId AND pc.ParentDeviceId=@parentDeviceId; SELECT * FROM ProductsComposed WHERE ParentId=@parentId AND ParentDeviceId=@parentDeviceId;";

                using (var reader = connection.QueryMultiple(sql, new
                {
                    parentId,
                    parentDeviceId
                }))
                {
                    // The Read calls must follow the order of the SELECTs in the batch, because
                    // each one consumes the next result set.
                    var products = reader.Read<Product>();
                    var categories = reader.Read<ProductCategories>();
                    var subcategories = reader.Read<SubCategories>();
                    var composition = reader.Read<ProductsComposed>();

                    // A MenuCombo is built even when the parent has no composition; its four
                    // sequences are then empty.
                    return new MenuCombo
                    {
                        Products = products,
                        ProductCategories = categories,
                        SubCategories = subcategories,
                        ProductsComposed = composition,
                    };
                }
            }
        }

        public async Task<int> GetProductsBySubCategoryCountAsync(SubCategories subcategory)
        {
            using (var connection = InitConnection(false, false))
            {
                // Applies the same join and filters as GetProductsBySubCategoryAsync, so the count
                // matches the pages. For example, 45 rows with take 20 give 3 pages.
                var sql = @"SELECT COUNT(1) 
FROM Product p 
INNER JOIN ProductsSubCategories sc ON sc.ProductId = p.Id AND sc.ProductDeviceId = p.DeviceId 
WHERE p.IsActive = 1 
AND p.IsPosVisible=1 
AND sc.SubCategoryId=@Id AND sc.SubCategoryDeviceId=@DeviceId;";

                return await connection.ExecuteScalarAsync<int>(sql, new
                {
                    subcategory.Id,
                    subcategory.DeviceId
                }).ConfigureAwait(false);
            }
        }

        public string GetProductNextCode()
        {
            using (var connection = InitConnection(false, false))
            {
                // Sorts codes numerically through CAST so that "100" ranks above "99", then parses
                // the highest one.
                if (int.TryParse(connection.QueryFirstOrDefault<string>("SELECT p.Code FROM Product p WHERE p.Code IS NOT NULL ORDER BY CAST(p.Code AS INT) DESC LIMIT 1;"), out var code))
                {
                    // Adds one and pads to at least three digits: "041" becomes 42, which becomes
                    // "042". PadLeft never truncates, so 999 becomes "1000".
                    return $"{code + 1}".PadLeft(3, '0');
                }
            }

            // Reached when no product has a code, or when the highest code is not an integer.
            return "001";
        }

        public int GetProductOrder(int categoryId, int categoryDeviceId)
        {
            using (var connection = InitConnection(false, false))
            {
                // Order is scoped to one category pair. A category whose highest OrderPOS is 4
                // gives 5.
                return connection.ExecuteScalar<int>("SELECT MAX(p.OrderPOS) + 1 FROM Product p WHERE p.CategoryId=@id AND p.CategoryDeviceId=@deviceId;", new
                {
                    id = categoryId,
                    deviceId = categoryDeviceId
                });
            }
        }

        public int GetCategoryOrder()
        {
            using (var connection = InitConnection(false, false))
            {
                // COALESCE turns the MAX of an empty table into 0, so the first category gets 1.
                // With an existing maximum of 7, the result is 8.
                return connection.ExecuteScalar<int>("SELECT COALESCE(MAX(OrderPOS), 0) + 1 FROM ProductCategories;");
            }
        }

        public int GetTableOrder(int roomId, int roomDeviceId)
        {
            using (var connection = InitConnection(false, false))
            {
                // Table is a reserved SQL word, so it needs backticks. The order is scoped to one
                // room pair, just as product order is scoped to a category.
                return connection.ExecuteScalar<int>("SELECT MAX(p.OrderPOS) + 1 FROM `Table` p WHERE p.RoomId=@id AND p.RoomDeviceId=@deviceId;", new
                {
                    id = roomId,
                    deviceId = roomDeviceId
                });
            }
        }

        public int GetRoomOrder()
        {
            using (var connection = InitConnection(false, false))
            {
                // Same COALESCE pattern as categories: an empty Room table gives 1.
                return connection.ExecuteScalar<int>("SELECT COALESCE(MAX(OrderPOS), 0) + 1 FROM `Room`;");
            }
        }

        /// <summary>
        /// Returns a single report header that carries every product line. The date only appears in
        /// the subheader text. The query reads current StockQuantity and does not filter by date.
        /// </summary>
        public async Task<IEnumerable<StockHeader>> GetProductsStockLinesAsync(DateTime date)
        {
            using (var connection = InitConnection(false, false))
            {
                // Organization details come from the cache service rather than from this query.
                var org = cacheService.Organization;

                var header = new StockHeader
                {
                    Header = "Produtos em stock",
                    SubHeader = "Listagem de produtos: " + date.ToShortDateString(),
                    OrganizationName = "Empresa: " + org.Name,
                    TaxID = "NIF: " + org.TaxID,
                    BusinessName = org.BusinessName,
                };

                // Null quantity and purchase price count as 0, so Value is purchase price times
                // quantity; for example, 2.50 × 4 gives 10.00. The inner join leaves out products
                // whose category pair has no match.
                var sql = @"SELECT DISTINCT 
c.Code AS 'CategoryCode', 
c.Id AS 'CategoryId', 
c.DeviceId AS 'CategoryDeviceId', 
p.Code AS 'Code', 
p.Name AS 'Name', 
COALESCE(p.StockQuantity, 0.0) AS 'Quantity', 
COALESCE(p.PurchasePrice, 0.0) AS 'PurchasePrice', 
p.UnitPrice AS 'UnitPrice', 
COALESCE(p.PurchasePrice, 0.0) * COALESCE(p.StockQuantity, 0.0) AS 'Value' 
FROM Product p 
INNER JOIN ProductCategories c ON c.Id = p.CategoryId AND c.DeviceId = p.CategoryDeviceId 
ORDER BY c.Code, p.Code; ";

                header.Products = await connection.QueryAsync<StockLines>(sql).ConfigureAwait(false);

                // Wrapped in a one-element array to fit the report's collection-of-headers shape.
                return new[] { header };
            }
        }
        #endregion
    }
}
