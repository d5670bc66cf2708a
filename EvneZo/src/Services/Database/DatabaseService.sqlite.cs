/*
 * Implements the SQLite side of DatabaseService: billing document types, e-commerce sync data,
 * loyalty customers and movements, plus helpers for per-device ids and stored SQL.
 * GetBillingDocumentTypes first calls InitBillingDocumentTypes so the table is seeded or brought
 * in line with BillingDocumentType.GenerateData, then keeps the rows in cacheService.DocumentTypes
 * until that is replaced. The e-commerce writers replace rows by Id inside a transaction and stamp
 * the matching last-update column in Ecommerce_StoreConfiguration, which later reads and the stock
 * sync depend on. Loyalty options are memoized in _options and _appOptions, and customer lookups
 * go to cacheConnection, falling back to a fresh connection where the code checks for null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Dapper;
using Humanizer;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Models.Ecommerce;
// Product in this file is always the e-commerce one.
using Product = EvneZo.Models.Ecommerce.Product;
using EvneZo.Models.Messenger;
using EvneZo.SAFE;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        #region Procedures

        private static void InitBillingDocumentTypes(DbConnection connection)
        {
            // Existing rows are read once up front; each seed item is then matched against this
            // list by Id, not re-queried.
            var docTypes = connection.Query<BillingDocumentType>("SELECT * FROM BillingDocumentType;");
            var inits = BillingDocumentType.GenerateData();

            // With an empty table, all seed rows go in through one Execute call, which Dapper runs
            // once per item.
            if (docTypes == null || !docTypes.Any())
            {
                connection.Execute(
                    @"INSERT INTO BillingDocumentType
(Id,Code,Name,Description,IsActive,Class) 
VALUES 
(@Id,@Code,@Name,@Description,@IsActive,@Class);",
                    inits);
            }
            else
            {
                foreach (var item in inits)
                {
                    var docType = docTypes.FirstOrDefault(o => o.Id == item.Id);
                    if (docType == null)
                    {
                        connection.Execute(
                            @"INSERT INTO BillingDocumentType
(Id,Code,Name,Description,IsActive,Class) 
VALUES 
(@Id,@Code,@Name,@Description,@IsActive,@Class);",
                            item);
                    }
                    else
                    {
                        // Only Description, IsActive, Name and Code are compared, and text is
                        // compared case-insensitively, so a stored Name "invoice" against a seed
                        // "Invoice" triggers no update. Class is written when an update does run,
                        // but a change to Class alone does not cause one.
                        if (!string.Equals(docType.Description, item.Description,
                                StringComparison.OrdinalIgnoreCase) ||
                            docType.IsActive != item.IsActive ||
                            !string.Equals(docType.Name, item.Name, StringComparison.OrdinalIgnoreCase) ||
                            !string.Equals(docType.Code, item.Code, StringComparison.OrdinalIgnoreCase))
                            connection.Execute(
                                @"UPDATE BillingDocumentType SET 
    Description=@Description,IsActive=@IsActive,Name=@Name,Code=@Code,Class=@Class 
WHERE Id=@Id;",
                                item);
                    }
                }
            }
        }

        #endregion

        #region Other

        /// <summary>
        /// Retrieves the billing types
        /// </summary>
        /// <returns>The billing types</returns>
        public IEnumerable<BillingDocumentType> GetBillingDocumentTypes()
        {
            // Seeding and the database read happen only while the cache is empty; after that every
            // call returns the cached collection.
            if (cacheService.DocumentTypes == null)
            {
                using (var connection = InitConnection())
                {
                    InitBillingDocumentTypes(connection);

                    // Reads the table again after seeding so the cache holds the persisted rows,
                    // including any columns the seed list does not set.
                    var rep = connection.Query<BillingDocumentType>("SELECT * FROM BillingDocumentType;");

                    cacheService.DocumentTypes = rep; // to cache document types persisted data
                }
            }

            return cacheService.DocumentTypes;
        }

        public void UpdateBillingDocumentTypesLegalNotes(IEnumerable<BillingDocumentType> documentTypes)
        {
            using (var connection = InitConnection())
            {
                // Rows are matched by Code, not Id; Dapper runs the statement once per element of
                // documentTypes.
                connection.Execute(
                    @$"UPDATE BillingDocumentType SET LegalNotes=@LegalNotes,`MaxValue`=@MaxValue WHERE Code=@Code;", documentTypes);
                // The cache is replaced by the caller's collection itself, so later
                // GetBillingDocumentTypes calls return exactly those objects.
                cacheService.DocumentTypes = documentTypes;// to cache document types persisted data
            }
        }

        public decimal GetBillingDocumentMaxValue(DocumentType documentType)
        {
            using (var connection = InitConnection())
            {
                // COALESCE turns a NULL MaxValue into 0, and when no row matches, ExecuteScalar
                // yields default(decimal), which is also 0.
                return connection.ExecuteScalar<decimal>(
                    "SELECT COALESCE(`MaxValue`, 0) FROM BillingDocumentType WHERE Id=@documentType;",
                    new { documentType });
            }
        }

        #endregion

        #region TRAINING MODE

        public void SetDbTrainingMode(LocalSettings settings)
        {
            // The in-memory flag and the settings object are both set before saving, so the
            // service reflects training mode even while SaveLocalSettings runs.
            IntrainingMode = true;
            settings.IntrainingMode = true;
            SaveLocalSettings(settings);
        }

        #endregion

        #region Utility

        private static byte[] GetImage(string name)
        {
            // Blank or null names return null instead of building a path to the Images folder
            // itself.
            if (string.IsNullOrWhiteSpace(name))
                return null;
            // Resolves relative to the application base directory; File.ReadAllBytes throws if the
            // file is absent.
            return File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images", name));
        }

        private string GetSqlCommand(string code)
        {
            // Opens its own SqliteConnection on DbSqlPath rather than InitConnection, so the
            // command text is read from that file.
            using (var connection = new SqliteConnection($"Data Source={DbSqlPath}"))
            {
                // Codes are stored with a "SQLite." prefix: code "X" is looked up as "SQLite.X".
                // With no match the result is null.
                return connection.ExecuteScalar<string>("SELECT Sql FROM SqlCommand WHERE Code=@code;",
                    new { code = $"SQLite.{code}" });
            }
        }

        private static Task<int> GetNextTableIdAsync(DbConnection connection, int deviceId, string table,
            DbTransaction transaction = null)
        {
            // Runs the synchronous lookup on the thread pool; the connection and transaction
            // passed in are used from that thread.
            return Task.Run(() =>
            {
                return GetNextTableId(connection, deviceId, table, transaction);
            });
        }

        private static int GetNextTableId(DbConnection connection, int deviceId, string table,
            DbTransaction transaction = null)
        {
            // Opens the connection only when it is not already open, so a caller's open connection
            // and transaction stay usable.
            if (connection.State != ConnectionState.Open) connection.Open();

            // Ids are numbered per device: only rows with the given DeviceId count, and the
            // highest one is taken.
            var sqlQuery = $"SELECT Id FROM `{table}` WHERE DeviceId = @deviceId ORDER BY Id DESC LIMIT 1;";

            // With no rows for the device ExecuteScalar returns 0, so the first id is 1; if the
            // last Id is 41 the result is 42.
            return connection.ExecuteScalar<int>(sqlQuery, new { deviceId }, transaction: transaction) + 1;
        }

        #endregion

        #region ECOMMERCE

        public StoreConfiguration GetStoreConfiguration()
        {
            using (var connection = InitConnection())
            {
                // The table is treated as holding one row; the first one found is returned, or
                // null when it is empty.
                return connection.QueryFirstOrDefault<StoreConfiguration>(
                    "SELECT * FROM Ecommerce_StoreConfiguration;");
            }
        }

        public bool UpdateStoreConfiguration(StoreConfiguration configuration)
        {
            using (var connection = InitConnection())
            {
                // The row count decides between updating the existing configuration and inserting
                // the first one.
                var ecommerceConfigCount = connection.ExecuteScalar<int>("SELECT COUNT(*) FROM Ecommerce_StoreConfiguration;");

                var linesAffected = 0;
                if (ecommerceConfigCount > 0)
                {
                    // The UPDATE has no WHERE clause, so it rewrites every row in the table and
                    // leaves the last-update timestamps as they are.
                    linesAffected = connection.Execute(
                        "UPDATE Ecommerce_StoreConfiguration SET Url=@Url,ApiKey=@ApiKey,ShippingProduct=@ShippingProduct;", configuration);
                }
                else
                {
                    // The first insert also stores the three last-update values taken from the
                    // configuration object.
                    linesAffected = connection.Execute(
                        @"INSERT INTO Ecommerce_StoreConfiguration 
(Url,ApiKey,ShippingProduct,CategoriesLastUpdate,ProductsLastUpdate,OrdersLastUpdate)
VALUES 
(@Url,@ApiKey,@ShippingProduct,@CategoriesLastUpdate,@ProductsLastUpdate,@OrdersLastUpdate);", configuration);
                }
                // True when at least one row was updated or inserted.
                return linesAffected > 0;
            }
        }

        public void UpdateEcommerceProducts(IEnumerable<Product> products)
        {
            // A null or empty list returns at once, so no transaction is opened and
            // ProductsLastUpdate is not stamped.
            if (products == null || !products.Any()) return;
            using (var connection = InitConnection())
            {
                connection.Open();
                // Delete, insert and timestamp run in one transaction, so a failure leaves the old
                // products and the old timestamp in place.
                var transaction = connection.BeginTransaction();
                try
                {
                    // Deleting by the incoming Ids before inserting makes the pair act as an
                    // upsert; Dapper expands the array into an IN list.
                    connection.Execute("DELETE FROM Ecommerce_Products WHERE Id IN @ids;",
                        new { ids = products.Select(o => o.Id).ToArray() }, transaction);
                    
                    connection.Execute(
                        @"INSERT INTO Ecommerce_Products 
(Id,Name,Type,Reference,EAN13,Price,Active,Created,Updated,CategoryDefaultId,State,AvailableForOrder,ManufacturerId,TaxRulesGroupId)
VALUES 
(@Id,@Name,@Type,@Reference,@EAN13,@Price,@Active,@Created,@Updated,@CategoryDefaultId,@State,@AvailableForOrder,@ManufacturerId,@TaxRulesGroupId);", products, transaction);
                    // Stamped inside the same transaction, so the time is recorded only if the
                    // product rows were committed.
                    connection.Execute(
                        "UPDATE Ecommerce_StoreConfiguration SET ProductsLastUpdate=CURRENT_TIMESTAMP;", transaction: transaction);
                    transaction.Commit();
                } catch
                {
                    // Any exception rolls back all three steps and is not rethrown, so the caller
                    // gets no signal that the sync failed.
                    transaction.Rollback();
                }
            }
        }

        public int GetEcommerceProductsCount(string filter)
        {
            using (var connection = InitConnection())
            {
                // "WHERE 1=1" lets the optional filter be appended with a leading AND whether or
                // not it is present.
                var sqlQuery = "SELECT COUNT(1) FROM Ecommerce_Products WHERE 1=1 ";
                if (!string.IsNullOrWhiteSpace(filter))
                {
                    sqlQuery += "AND Reference LIKE @filter OR Name LIKE @filter ";
                }

                // The filter is wrapped in % for a substring match: "abc" becomes "%abc%". With no
                // filter the parameter is sent but unused.
                return connection.ExecuteScalar<int>(sqlQuery, new { filter = "%" + filter + "%" });
            }
        }

        public IList<Product> GetEcommerceProductsRange(string filter, int skip, int take)
        {
            using (var connection = InitConnection())
            {
                var sqlQuery = "SELECT * FROM Ecommerce_Products WHERE 1=1 ";
                if (!string.IsNullOrWhiteSpace(filter))
                {
                    sqlQuery += "AND Reference LIKE @filter OR Name LIKE @filter ";
                }

                // SQLite reads LIMIT a,b as offset then count: skip 20, take 10 returns rows 21 to
                // 30 in Name order.
                sqlQuery += "ORDER BY Name LIMIT @skip,@take;";

                return connection.Query<Product>(sqlQuery,
                    new { filter = "%" + filter + "%", skip, take }).ToList();
            }
        }

        /// <summary>
        /// Same delete-then-insert replacement as UpdateEcommerceProducts, but it reports the
        /// outcome to the caller.
        /// </summary>
        public bool UpdateEcommerceOrders(IEnumerable<Order> orders)
        {
            // Returns false without touching the database when there is nothing to store.
            if (orders == null || !orders.Any()) return false;
            using (var connection = InitConnection())
            {
                connection.Open();
                var transaction = connection.BeginTransaction();
                try
                {
                    connection.Execute("DELETE FROM Ecommerce_Orders WHERE Id IN @ids;", new { ids = orders.Select(o => o.Id).ToArray() }, transaction);
                    connection.Execute(
                        @"INSERT INTO Ecommerce_Orders 
(Id,CurrentState,Valid,Created,Updated,SecureKey,Payment,Total,TotalPaid,TotalShipping,Reference,AddressDeliveryId,AddressInvoiceId,CustomerId) 
VALUES 
(@Id,@CurrentState,@Valid,@Created,@Updated,@SecureKey,@Payment,@Total,@TotalPaid,@TotalShipping,@Reference,@AddressDeliveryId,@AddressInvoiceId,@CustomerId);", orders, transaction);

                    // OrdersLastUpdate is stamped only within the committed transaction.
                    connection.Execute(
                        "UPDATE Ecommerce_StoreConfiguration SET OrdersLastUpdate=CURRENT_TIMESTAMP;", transaction: transaction);
                    transaction.Commit();
                    return true;
                }
                catch
                {
                    // After rollback the exception is swallowed and control falls through to
                    // return false.
                    transaction.Rollback();
                }

                return false;
            }
        }

        public DateTime GetLastOrderUpdate()
        {
            using (var connection = InitConnection())
            {
                // Takes the newest Updated value among stored orders; with no orders the result is
                // default(DateTime).
                return connection.QueryFirstOrDefault<DateTime>("SELECT Updated FROM Ecommerce_Orders ORDER BY Updated DESC LIMIT 1;");
            }
        }

        public int GetEcommerceOrdersCount(string filter)
        {
            using (var connection = InitConnection())
            {
                var sqlQuery = "SELECT COUNT(1) FROM Ecommerce_Orders WHERE 1=1 ";
                if (!string.IsNullOrWhiteSpace(filter))
                {
                    sqlQuery += "AND Reference LIKE @filter ";
                }

                // The count uses the same Reference filter as GetEcommerceOrdersRange, so both
                // agree on the total used for paging.
                return connection.ExecuteScalar<int>(sqlQuery, new { filter = "%" + filter + "%" });
            }
        }

        public IList<Order> GetEcommerceOrdersRange(int skip, int take, string filter)
        {
            using (var connection = InitConnection())
            {
                var sqlQuery = "SELECT * FROM Ecommerce_Orders o WHERE 1=1 ";
                if (!string.IsNullOrWhiteSpace(filter))
                {
                    sqlQuery += "AND o.Reference LIKE @filter ";
                }

                // Newest orders come first; skip and take are applied after that ordering.
                sqlQuery += "ORDER BY o.Updated DESC LIMIT @skip,@take;";

                return connection.Query<Order>(sqlQuery,
                    new {filter = "%" + filter + "%", skip, take}).ToList();
            }
        }

        public Task<IEnumerable<StockUpdate>> GetEcommerceStockMovementsToUpdate()
        {
            return Task.Run(() =>
            {
                using (var connection = InitConnection())
                {
                    // The last stock sync time stored in the configuration sets the lower bound
                    // for changed products.
                    var lastUpdateDate = connection.ExecuteScalar<DateTime>("SELECT StocksLastUpdate FROM Ecommerce_StoreConfiguration;");
                    // Uses >=, so a product updated at exactly the stored time is sent again.
                    // Dapper buffers rows by default, so they are read before the connection is
                    // disposed.
                    return connection.Query<StockUpdate>(
                        "SELECT DISTINCT Code, StockQuantity FROM Product WHERE LastUpdateDate >= @lastStockUpdate;",
                        new { lastStockUpdate = lastUpdateDate });
                }
            });
        }

        public void UpdateEcommerceStockLastUpdate()
        {
            using (var connection = InitConnection())
            {
                // Moves the stock sync window forward; calling it before the changes are pushed
                // would exclude them from the next GetEcommerceStockMovementsToUpdate.
                connection.Execute("UPDATE Ecommerce_StoreConfiguration SET StocksLastUpdate=CURRENT_TIMESTAMP;");
            }
        }

        #endregion

        #region LOYALTY

        public void DeleteCustomerLoyalty(int customerId, int customerDeviceId)
        {
            using (var connection = InitConnection())
            {
                // One object supplies @Id and @DeviceId to all three statements.
                var obj = new BaseEntity {Id = customerId, DeviceId = customerDeviceId};
                // Movements are removed before the customer row, and the statements are not in a
                // transaction, so a failure can leave movements deleted while the customer
                // remains.
                connection.Execute(@"DELETE FROM LoyaltyMovement WHERE CustomerId=@Id AND CustomerDeviceId=@DeviceId;", obj);
                connection.Execute(@"DELETE FROM LoyaltyCustomer WHERE Id=@Id AND DeviceId=@DeviceId;", obj);
                // Only the customer row is removed from cacheConnection; the step is skipped when
                // cacheConnection is null.
                cacheConnection?.Execute(@"DELETE FROM LoyaltyCustomer WHERE Id=@Id AND DeviceId=@DeviceId;", obj);

            }
        }

        public LoyaltyCustomer GetCustomerLoyaltyFromCard(string cardNumber)
        {
            // Reads only from cacheConnection, with no null check, so it depends on that
            // connection being set.
            return cacheConnection.QueryFirstOrDefault<LoyaltyCustomer>(
                "SELECT * FROM LoyaltyCustomer WHERE CardNumber=@cardNumber;",
                new {cardNumber});
        }

        public LoyaltyCustomer GetCustomerLoyaltyFromTaxID(string taxId)
        {
            // Like the card lookup, this queries cacheConnection only; with no match the result is
            // null.
            return cacheConnection.QueryFirstOrDefault<LoyaltyCustomer>(
                "SELECT * FROM LoyaltyCustomer WHERE TaxNumber=@taxId;",
                new { taxId });
        }

        public int GetNextCardNumber()
        {
            using (var connection = InitConnection())
            {
                // Card numbers are cast to integers before MAX: stored "0007" and "12" give 13,
                // and an empty table gives 1.
                return connection.ExecuteScalar<int>("SELECT COALESCE(MAX(CAST(CardNumber AS INT)), 0) + 1 FROM LoyaltyCustomer;");
            }
        }

        /// <summary>
        /// Retrieve loyalty options
        /// </summary>
        /// <returns></returns>
        public LoyaltyAppOptions GetLoyaltyAppOptions()
        {
            // Options are read once and kept in _appOptions; rows added later are not seen while
            // the field stays set.
            if (_appOptions != null)
                return _appOptions;
            using (var connection = InitConnection())
            {
                _appOptions = connection.QueryFirstOrDefault<LoyaltyAppOptions>("SELECT * FROM LoyaltyAppOptions;");
                // An empty table yields a default LoyaltyAppOptions, which is also cached.
                if (_appOptions == null)
                {
                    _appOptions = new LoyaltyAppOptions();
                }
                return _appOptions;
            }
        }

        /// <summary>
        /// Retrieve loyalty options
        /// </summary>
        /// <returns></returns>
        public LoyaltyOptions GetLoyaltyOptions()
        {
            // Memoized in _options in the same way; the point formatting in the movement and
            // customer methods reads from here.
            if (_options != null)
                return _options;
            using (var connection = InitConnection())
            {
                _options = connection.QueryFirstOrDefault<LoyaltyOptions>("SELECT * FROM LoyaltyOptions;");
                if (_options == null)
                {
                    _options = new LoyaltyOptions();
                }
                return _options;
            }
        }

        public int GetCustomerLoyaltyMovementsCount(int customerId, int customerDeviceId)
        {
            using (var connection = InitConnection())
            {
                // An empty sort column and SortDirection.NONE ask
                // CustomerLoyaltyMovementsSearchQuery for just the filter part, and customerId and
                // customerDeviceId are supplied as parameters for it.
                var sqlQuery = "SELECT COUNT(1) FROM LoyaltyMovement " +
                               CustomerLoyaltyMovementsSearchQuery("", SortDirection.NONE);
                return connection.ExecuteScalar<int>(sqlQuery, new {customerId, customerDeviceId});
            }
        }

        public LoyaltyMovement[] GetCustomerLoyaltyMovementsRange(int customerId, int customerDeviceId, string sortByColumn, SortDirection sortDirection, int skip, int take)
        {
            var sqlQuery = "SELECT * FROM LoyaltyMovement c " +
                           CustomerLoyaltyMovementsSearchQuery(sortByColumn, sortDirection);
            // Without a sort column, newest movements come first.
            if (string.IsNullOrWhiteSpace(sortByColumn))
                sqlQuery += "ORDER BY DateOfMovement DESC ";

            sqlQuery += "LIMIT @skip,@take;";
            using (var connection = InitConnection())
            {
                var result = connection.Query<LoyaltyMovement>(sqlQuery,
                    new {customerId, customerDeviceId, skip, take});
                if (result != null && result.Any())
                {
                    var loyaltyOptions = GetLoyaltyOptions();
                    // RoundPointDecimals sets the decimals of the N format: with 2, a balance of
                    // 1234.5 shows as "1,234.50" under an en-US culture.
                    var stringFormat = "N" + loyaltyOptions.RoundPointDecimals;
                    foreach (var item in result)
                    {
                        item.BalanceString = item.Balance.ToString(stringFormat, CultureInfo.CurrentCulture);
                        item.TotalString = item.Total.ToString(stringFormat, CultureInfo.CurrentCulture);
                        item.PointsString = item.Points.ToString(stringFormat, CultureInfo.CurrentCulture);
                    }
                }

                // Returns an empty array when no movements match.
                return result.ToArray();
            }
        }

        public int GetCustomersLoyaltyCount(DateTime? birthday)
        {
            var sqlQuery = "SELECT COUNT(1) FROM LoyaltyCustomer ";
            // Birthdays match on month and day only, so the year of birth is ignored.
            if (birthday.HasValue)
                sqlQuery += "WHERE strftime('%m-%d', DateOfBirth)=@birthday ";

            // Today's date fills the parameter when none was given; the SQL then has no clause
            // that reads it.
            if (!birthday.HasValue)
                birthday = DateTime.Today;

            // cacheConnection is preferred when set; otherwise a fresh connection is opened.
            if (cacheConnection != null)
                return cacheConnection.ExecuteScalar<int>(sqlQuery, new { birthday = birthday.Value.ToString("MM-dd", CultureInfo.CurrentCulture) });

            using (var connection = InitConnection())
            {
                return connection.ExecuteScalar<int>(sqlQuery, new { birthday = birthday.Value.ToString("MM-dd", CultureInfo.CurrentCulture) });
            }
        }

        public IEnumerable<LoyaltyCustomer> GetCustomersLoyaltyRange(string filter, DateTime? birthday, string sortByColumn, SortDirection sortDirection, int skip = 0, int take = 10)
        {
            // Filter, birthday and sort clauses all come from CustomersLoyaltySearchQuery; the
            // default order below is added only when no column is given.
            var sqlQuery = "SELECT * FROM LoyaltyCustomer " + CustomersLoyaltySearchQuery(filter, sortByColumn, sortDirection, birthday);
            if (string.IsNullOrWhiteSpace(sortByColumn))
                sqlQuery += "ORDER BY CardNumber ";
            if (!birthday.HasValue)
                birthday = DateTime.Today;
            sqlQuery += "LIMIT @skip,@take;";

            // The cache path sends the filter as "%filter%" and no filterHash, while the database
            // path sends the raw filter plus filterHash.
            if (cacheConnection != null)
                return cacheConnection.Query<LoyaltyCustomer>(sqlQuery,
                    new { skip, take, filter = $"%{filter}%", birthday = birthday.Value.ToString("MM-dd", CultureInfo.CurrentCulture) });


            var hashedFilter = string.Empty;
            if (!string.IsNullOrWhiteSpace(filter))
            {
                // Only the first space-separated word is hashed: "Ana Silva" is hashed as "Ana".
                hashedFilter = CryptoString.HashText(filter.Split(' ')[0]);
            }

            using (var connection = InitConnection())
            {
                return connection.Query<LoyaltyCustomer>(sqlQuery,
                    new { filter, filterHash = hashedFilter, birthday = birthday.Value.ToString("MM-dd", CultureInfo.CurrentCulture), skip, take });

            }
        }

        public LoyaltyCustomer GetLoyaltyCustomerFromBillingDocument(int documentId, int documentDeviceId)
        {
            using (var connection = InitConnection())
            {
                
                // The first movement tied to the billing document identifies the customer.
                var loyaltyMovement = connection.QueryFirstOrDefault<LoyaltyMovement>(
                    "SELECT * FROM LoyaltyMovement WHERE DocumentId=@documentId AND DocumentDeviceId=@documentDeviceId;",
                    new { documentId, documentDeviceId });
                // Returns null when the document has no loyalty movement or the linked customer
                // row is missing.
                if (loyaltyMovement != null)
                {
                    var result = connection.QueryFirstOrDefault<LoyaltyCustomer>(
                        "SELECT * FROM LoyaltyCustomer WHERE Id=@CustomerId AND DeviceId=@CustomerDeviceId;",
                        new { loyaltyMovement.CustomerId, loyaltyMovement.CustomerDeviceId });
                    if (result != null)
                    {
                        var loyaltyOptions = GetLoyaltyOptions();

                        // Points come from that movement's Balance, so they reflect the balance
                        // after the document, not necessarily the current total.
                        result.TotalPoints = loyaltyMovement.Balance;
                        result.PointsLastMovementString = loyaltyMovement.Points.ToString("N" + loyaltyOptions.RoundPointDecimals, CultureInfo.CurrentCulture);
                        result.TotalPointsString = loyaltyMovement.Balance.ToString("N" + loyaltyOptions.RoundPointDecimals, CultureInfo.CurrentCulture);
                    }

                    return result;
                }

                return null;
            }
        }

        #endregion
    }
}
