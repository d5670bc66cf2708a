/*
 * Reads suppliers, supplier stock invoices, stock countings, categories and product stock
 * movements from the database with Dapper. Each method opens its own connection through
 * InitConnection and disposes it on return. Most records are keyed by an Id plus DeviceId pair, so
 * lookups and joins match on both columns. Paged lists come in pairs: a Range method that adds
 * LIMIT @skip,@take and a Count method that builds the same WHERE conditions without paging, so a
 * grid can show one page and the total. Supplier rows pass through DecryptSupplier, and invoice
 * reads attach their Supplier through cacheConnection.
 */
using ClosedXML.Excel;
using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        #region Subcategories

        /// <summary>
        /// Returns only subcategories that are both active and visible on the POS, sorted by
        /// OrderPOS with Code breaking ties.
        /// </summary>
        public IEnumerable<SubCategories> GetSubCategoriesActive()
        {
            using DbConnection connection = InitConnection();
            string query = "SELECT * FROM SubCategories WHERE IsActive=1 AND IsPosVisible=1 ORDER BY OrderPOS, Code;";
            var result = connection.Query<SubCategories>(query);
            return result;
        }
        #endregion Subcategories

        /// <summary>
        /// A supplier is found by its Id together with the DeviceId it was created on, because Id
        /// alone is not unique across devices.
        /// </summary>
        public Supplier GetSupplier(int id, int deviceId)
        {
            string query = "SELECT * FROM Supplier WHERE Id=@id AND DeviceId=@deviceId;";
            object parameters = new { id, deviceId };
            using DbConnection connection = InitConnection();

            // QueryFirstOrDefault yields null when no row matches, and that null goes straight
            // into DecryptSupplier.
            Supplier supplier = connection.QueryFirstOrDefault<Supplier>(query, parameters);
            return DecryptSupplier(supplier);
        }

        /// <summary>
        /// Gives the total for the supplier grid, so its conditions must stay in step with those
        /// GetSuppliersRangeAsync applies, or page counts will not match the rows shown.
        /// </summary>
        public async Task<int> GetSuppliersCountAsync(bool getOnlyActive, string search, FilterDataGridSupplier filterDataGrid)
        {
            DynamicParameters parameters = new DynamicParameters();

            // The WHERE 1=1 lets every optional condition below begin with AND, whichever of them
            // are present.
            string query = "SELECT COUNT(Id) FROM Supplier WHERE 1=1 ";
            string condActivation = string.Empty;
            if (getOnlyActive)
                condActivation = "AND IsActive=1 ";
            string condSearch = string.Empty;
            if (!string.IsNullOrEmpty(search))
            {
                // Search goes through a full-text MATCH on sss_Supplier and keeps the matching
                // Ids, rather than using LIKE on Supplier columns.
                condSearch = "AND Id IN (SELECT Id FROM sss_Supplier WHERE sss_Supplier MATCH @search) ";
                // The trailing asterisk makes this a prefix search, so a search of "cafe" is sent
                // as "cafe*" and matches words that start with cafe.
                parameters.Add("@search", $"{search}*");
            }

            // The grid filter adds its own values into the same parameters object, so it has to be
            // built before the query runs.
            string condFilter = GetConditionFilterSupplier(filterDataGrid, parameters);

            query = query + condActivation + condSearch + condFilter;
            using DbConnection connection = InitConnection();
            var result = (await connection.QueryAsync<int>(query, parameters).ConfigureAwait(false)).AsList();
            // An empty result list falls back to 0 instead of throwing.
            if (result != null && result.Count > 0)
                return result[0];
            return 0;
        }

        public async Task<IList<Supplier>> GetSuppliersRangeAsync(bool getOnlyActive, string search, int skip, int take,
            string sortColumn, SortDirection sortDirection, FilterDataGridSupplier filterDataGrid)
        {
            DynamicParameters parameters = new DynamicParameters();
            // The select text and the activation and search conditions come back separately, so
            // the sort and paging clauses can be appended after them.
            string query = GetQuerySelectSuppliers(getOnlyActive, search, out string condActivation, out string condSearch);
            string condFilter = GetConditionFilterSupplier(filterDataGrid, parameters);

            parameters.Add("@skip", skip);
            parameters.Add("@take", take);

            // @search is added only when a search condition was produced, which keeps the
            // parameter set in line with the SQL text.
            if (!string.IsNullOrWhiteSpace(condSearch))
                parameters.Add("@search", $"{search}*");

            // The ORDER BY goes before the LIMIT, so each page is cut from the sorted rows.
            string sort = GetOrderQuerySupplier(sortColumn, sortDirection);

            query = query + condActivation + condSearch + condFilter + sort;
            using DbConnection connection = InitConnection();
            var result = (await connection.QueryAsync<Supplier>(query, parameters).ConfigureAwait(false)).AsList();
            // Each supplier row is passed through DecryptSupplier before the list is returned.
            result.ForEach(s => DecryptSupplier(s));

            return result;
        }

        public async Task<IEnumerable<StockFileCounting>> GetStockCountingsRangeAsync(int skip, int take, string filter, ProductFilter filterType)
        {
            using DbConnection connection = InitConnection();

            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@skip", skip);
            parameters.Add("@take", take);

            // With no filter, countings are paged newest first by SystemEntryDate, without
            // touching the product table.
            if (string.IsNullOrWhiteSpace(filter))
            {
                string query = "SELECT * FROM StockFileCounting ORDER BY SystemEntryDate DESC LIMIT @skip,@take;";

                return await connection.QueryAsync<StockFileCounting>(query, parameters).ConfigureAwait(false);
            }
            // The filter is wrapped in wildcards for a contains match, so "12" matches codes such
            // as "A123" and "912".
            parameters.Add("@filter", "%" + filter + "%");
            string condition = null;
            switch (filterType)
            {
                case ProductFilter.Code:
                    // DISTINCT keeps a counting that has several matching products from showing up
                    // once per product on the page.
                    condition = "SELECT DISTINCT c.* FROM StockFileCounting c INNER JOIN StockFileCountingProducts p ON p.StockFileCountingId = c.Id AND p.StockFileCountingDeviceId = c.DeviceId WHERE p.Code LIKE @filter LIMIT @skip,@take;";
                    break;
                case ProductFilter.Name:
                    condition = "SELECT DISTINCT c.* FROM StockFileCounting c INNER JOIN StockFileCountingProducts p ON p.StockFileCountingId = c.Id AND p.StockFileCountingDeviceId = c.DeviceId WHERE p.Name LIKE @filter LIMIT @skip,@take;";
                    break;
                case ProductFilter.Barcode:
                    condition = "SELECT DISTINCT c.* FROM StockFileCounting c INNER JOIN StockFileCountingProducts p ON p.StockFileCountingId = c.Id AND p.StockFileCountingDeviceId = c.DeviceId WHERE p.MainBarCode LIKE @filter LIMIT @skip,@take;";
                    break;
            }
            if (!string.IsNullOrWhiteSpace(condition))
                return await connection.QueryAsync<StockFileCounting>(condition, parameters).ConfigureAwait(false);
            // A filter type other than Code, Name or Barcode produces no query and yields an empty
            // result.
            return await Task.FromResult(Array.Empty<StockFileCounting>()).ConfigureAwait(false);
        }

        /// <summary>
        /// Mirrors GetStockCountingsRangeAsync: the same three filter types and the same contains
        /// match, counting distinct counting Ids instead of returning rows.
        /// </summary>
        public async Task<Int32> GetStockCountingsCountAsync(string filter, ProductFilter filterType)
        {
            using DbConnection connection = InitConnection();
            if (string.IsNullOrWhiteSpace(filter))
            {
                string query = "SELECT COUNT(1) FROM StockFileCounting;";
                return await connection.ExecuteScalarAsync<int>(query).ConfigureAwait(false);
            }
            string condition = null;
            switch (filterType)
            {
                case ProductFilter.Code:
                    condition = "SELECT COUNT(DISTINCT c.Id) FROM StockFileCounting c INNER JOIN StockFileCountingProducts p ON p.StockFileCountingId = c.Id AND p.StockFileCountingDeviceId = c.DeviceId WHERE p.Code LIKE @filter;";
                    break;
                case ProductFilter.Name:
                    condition = "SELECT COUNT(DISTINCT c.Id) FROM StockFileCounting c INNER JOIN StockFileCountingProducts p ON p.StockFileCountingId = c.Id AND p.StockFileCountingDeviceId = c.DeviceId WHERE p.Name LIKE @filter;";
                    break;
                case ProductFilter.Barcode:
                    condition = "SELECT COUNT(DISTINCT c.Id) FROM StockFileCounting c INNER JOIN StockFileCountingProducts p ON p.StockFileCountingId = c.Id AND p.StockFileCountingDeviceId = c.DeviceId WHERE p.MainBarCode LIKE @filter;";
                    break;
            }
            if (!string.IsNullOrWhiteSpace(condition))
                return await connection.ExecuteScalarAsync<int>(condition, new { filter = "%" + filter + "%" }).ConfigureAwait(false); ;
            // An unhandled filter type counts as zero, in line with the empty list the range query
            // gives for it.
            return 0;
        }

        public Task<IList<SupplierDocument>> GetSupplierStockInvoiceRangeAsync(int skip, int take, string filter, string number, Supplier supplier, Product product)
        {
            // The Dapper calls inside are synchronous, so the whole query and supplier preload run
            // on a thread-pool thread.
            return Task.Run<IList<SupplierDocument>>(() =>
            {
                using DbConnection connection = InitConnection();

                string query = "SELECT d.* FROM SupplierDocument d  ";
                string conditioin = " WHERE 1=1 ";

                DynamicParameters parameters = new DynamicParameters();

                parameters.Add("@skip", skip);
                parameters.Add("@take", take);

                if (!string.IsNullOrWhiteSpace(filter))
                {
                    conditioin += " AND d.Code LIKE @filter ";
                    parameters.Add("@filter", "%" + filter + "%");
                }
                if (!string.IsNullOrWhiteSpace(number))
                {
                    // The number filter is also matched against d.Code, so when both filter and
                    // number are given, the code must contain both texts.
                    conditioin += " AND d.Code LIKE @number ";
                    parameters.Add("@number", "%" + number + "%");
                }
                if (supplier is not null)
                {
                    conditioin += " AND d.SupplierId = @supplierId AND d.SupplierDeviceId = @supplierDeviceId ";
                    parameters.Add("@supplierId", supplier.Id);
                    parameters.Add("@supplierDeviceId", supplier.DeviceId);
                }
                if (product is not null)
                {
                    // The subquery lists each document at most once per product through DISTINCT,
                    // so a document with several lines for the product is not repeated by the
                    // join.
                    query += "INNER JOIN (\r\n    SELECT DISTINCT l.DocumentId, l.DocumentDeviceId\r\n    FROM SupplierDocLine l\r\n    WHERE l.ProductId = @productId AND l.ProductDeviceId = @productDeviceId\r\n) l ON l.DocumentId = d.Id AND l.DocumentDeviceId = d.DeviceId ";
                    parameters.Add("@productId", product.Id);
                    parameters.Add("@productDeviceId", product.DeviceId);
                }

                string order = " ORDER BY d.DocumentDate DESC LIMIT @skip,@take;";

                // Conditions and the join are assembled first, and the ORDER BY with paging is
                // appended last so LIMIT applies to the sorted rows.
                var result = connection.Query<SupplierDocument>(query + conditioin + order, parameters).AsList();
                //preload suppliers grouped by device id
                if (result != null && result.Count > 0)
                {
                    // Documents are grouped by supplier device so that one IN query per device
                    // fetches all their suppliers. For example, a page from devices 1, 1 and 2
                    // issues two queries.
                    var supplierGrouped = result.GroupBy(d => d.SupplierDeviceId);
                    List<Supplier> suppliers = new List<Supplier>();
                    foreach (var supplierGroup in supplierGrouped)
                    {
                        // Dapper expands the ids array into an IN list, and these supplier rows
                        // are read through cacheConnection, not the connection opened above.
                        var supplierResult = cacheConnection.Query<Supplier>("SELECT * FROM Supplier WHERE DeviceId=@deviceId AND Id IN @ids;",
                            new { deviceId = supplierGroup.Key, ids = supplierGroup.Select(g => g.SupplierId).ToArray() });
                        suppliers.AddRange(supplierResult);
                    }
                    foreach (var doc in result)
                    {
                        // A match needs both Id and DeviceId, and a document whose supplier was
                        // not found keeps a null Supplier.
                        doc.Supplier = suppliers.Find(s => s.Id == doc.SupplierId && s.DeviceId == doc.SupplierDeviceId);
                    }
                }
                return result;
            });
            
        }

        /// <summary>
        /// Must build the same join and conditions as GetSupplierStockInvoiceRangeAsync so the
        /// total agrees with the pages it returns.
        /// </summary>
        public async Task<int> GetSupplierStockInvoiceCountAsync(string filter, string number, Supplier supplier, Product product)
        {
            using DbConnection connection = InitConnection();

            string query = "SELECT COUNT(1) FROM SupplierDocument d ";
            string conditioin = " WHERE 1=1 ";

            DynamicParameters parameters = new DynamicParameters();

            if (!string.IsNullOrWhiteSpace(filter))
            {
                conditioin += " AND d.Code LIKE @filter ";
                parameters.Add("@filter", "%" + filter + "%");
            }
            if (!string.IsNullOrWhiteSpace(number))
            {
                conditioin += " AND d.Code LIKE @number ";
                parameters.Add("@number", "%" + number + "%");
            }
            if (supplier is not null)
            {
                conditioin += " AND d.SupplierId = @supplierId AND d.SupplierDeviceId = @supplierDeviceId ";
                parameters.Add("@supplierId", supplier.Id);
                parameters.Add("@supplierDeviceId", supplier.DeviceId);
            }
            if (product is not null)
            {
                query += "INNER JOIN (\r\n    SELECT DISTINCT l.DocumentId, l.DocumentDeviceId\r\n    FROM SupplierDocLine l\r\n    WHERE l.ProductId = @productId AND l.ProductDeviceId = @productDeviceId\r\n) l ON l.DocumentId = d.Id AND l.DocumentDeviceId = d.DeviceId ";
                parameters.Add("@productId", product.Id);
                parameters.Add("@productDeviceId", product.DeviceId);
            }            

            // No paging or ordering is appended, because only the count is wanted.
            return await connection.ExecuteScalarAsync<int>(query + conditioin, parameters).ConfigureAwait(false);

        }

        public Task<SupplierDocument> GetSupplierDocumentAsync(int id, int deviceId)
        {
            return Task.Run(() =>
            {
                using DbConnection connection = InitConnection();
                DynamicParameters parameters = new DynamicParameters();
                parameters.Add("@id", id);
                parameters.Add("@deviceId", deviceId);

                string query = "SELECT * FROM SupplierDocument WHERE Id = @id AND DeviceId = @deviceId ";

                SupplierDocument result = connection.QueryFirstOrDefault<SupplierDocument>(query, parameters);
                // A missing document returns null before any lines, supplier or totals are loaded.
                if (result == null) return null;

                // The same @id and @deviceId parameters are reused, here matched against the
                // line's DocumentId and DocumentDeviceId.
                result.Lines = connection.Query<SupplierDocLine>("SELECT * FROM SupplierDocLine WHERE DocumentId=@id AND DocumentDeviceId = @deviceId;", parameters).ToArray();
                // The supplier comes from cacheConnection and is keyed by the document's
                // SupplierId and SupplierDeviceId.
                result.Supplier = cacheConnection.QueryFirstOrDefault<Supplier>("SELECT * FROM Supplier WHERE DeviceId=@deviceId AND Id = @id;",
                    new { deviceId = result.SupplierDeviceId, id = result.SupplierId});

                //fetch credits & receipts
                result.CreditTotal = connection.ExecuteScalar<decimal>(
                    "SELECT SUM(l.UnitPrice * l.Quantity) AS 'Total'\r\nFROM InternalDocumentHeader h\r\nINNER JOIN InternalDocumentLine l ON l.DocumentId = h.Id AND l.documentDeviceId = h.DeviceId\r\nWHERE h.Status = 1 AND h.TypeId = 5\r\n    AND l.AssociatedSupplierDocId = @id \r\n    AND l.AssociatedSupplierDocDeviceId = @deviceId;", parameters);
                // Works the same way as the credit total but sums lines under TypeId 3 headers.
                // Both totals count only headers with Status 1, and only lines linked back to this
                // supplier document.
                result.ReceiptTotal = connection.ExecuteScalar<decimal>(
                    "SELECT SUM(l.UnitPrice * l.Quantity) AS 'Total'\r\nFROM InternalDocumentHeader h\r\nINNER JOIN InternalDocumentLine l ON l.DocumentId = h.Id AND l.documentDeviceId = h.DeviceId\r\nWHERE h.Status = 1 AND h.TypeId = 3\r\n    AND l.AssociatedSupplierDocId = @id \r\n    AND l.AssociatedSupplierDocDeviceId = @deviceId;", parameters);

                return result;
            });
        }

        /// <summary>
        /// Loads only the lines of one supplier document, in whatever order the database returns
        /// them.
        /// </summary>
        public async Task<IEnumerable<SupplierDocLine>> GetSupplierStockInvoiceLinesAsync(int docId, int docDeviceId)
        {
            using DbConnection connection = InitConnection();
            var query = "SELECT * \r\nFROM SupplierDocLine \r\nWHERE DocumentId=@docId AND DocumentDeviceId=@docDeviceId;";
            return await connection.QueryAsync<SupplierDocLine>(query, new { docId, docDeviceId }).ConfigureAwait(false);
        }

        #region StocksCategories

        public IEnumerable<StocksCategories> GetStocksCategories()
        {
            using var connection = InitConnection();
            var result = connection.Query<StocksCategories>("SELECT * FROM StocksCategories;");
            return result;
        }
        #endregion StocksCategories

        /// <summary>
        /// Products of one counting are sorted by Code, and matched on both counting Id and
        /// DeviceId.
        /// </summary>
        public async Task<IEnumerable<StockFileCountingProducts>> GetStockCountingProductsAsync(int countingId, int deviceId)
        {
            using var connection = InitConnection();
            var query = "SELECT * \r\nFROM StockFileCountingProducts \r\nWHERE StockFileCountingId=@countingId AND StockFileCountingDeviceId=@deviceId \r\nORDER BY Code;";
            return await connection.QueryAsync<StockFileCountingProducts>(query, new { countingId, deviceId }).ConfigureAwait(false);
        }

        /// <summary>
        /// Movements are selected by ProductCode, not by an Id and DeviceId pair, and are paged
        /// newest first.
        /// </summary>
        public async Task<ProductStockMovement[]> GetStockMovementsRangeAsync(string productCode, StockMovementType? movementType, int skip, int take)
        {
            using var connection = InitConnection();

            var query = "SELECT * FROM ProductStockMovement WHERE ProductCode=@productCode ";
            // A null movementType adds no type condition, so every movement type for the product
            // is returned.
            if (movementType != null)
                query += "AND MovementType=@movementType ";
            query += "ORDER BY Date DESC LIMIT @skip,@take;";
            return (await connection.QueryAsync<ProductStockMovement>(query, new {productCode, movementType, skip, take}).ConfigureAwait(false))?.ToArray();
        }

        /// <summary>
        /// Applies the same optional movementType condition as GetStockMovementsRangeAsync, without
        /// ordering or paging, so both agree.
        /// </summary>
        public async Task<int> GetStockMovementsCountAsync(string productCode, StockMovementType? movementType)
        {
            using var connection = InitConnection();

            var query = "SELECT COUNT(1) FROM ProductStockMovement WHERE ProductCode=@productCode ";
            if (movementType != null)
                query += "AND MovementType=@movementType ";
            return await connection.ExecuteScalarAsync<int>(query, new { productCode, movementType }).ConfigureAwait(false);
        }
    }
}
