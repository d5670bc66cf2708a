/*
 * Creates and seeds a demo database, and answers supplier and cash-desk queries for the partial
 * DatabaseService. InitDemoDb switches the settings to training mode and writes a fixed local
 * device. It then runs the shared table script and one business-type script from the resources,
 * and fills product images, all inside one transaction, before updating the cache service and the
 * saved local settings. The two supplier methods build the same dynamic filter SQL and run it
 * against the in-memory cache connection, which InitCache must prepare first. Contacts are then
 * read from the database and decrypted with the per-device keys kept in the local settings. The
 * cash-desk method adds the opening balance of a user's open desk to the totals of the documents
 * issued since it opened.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Properties;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        /// <summary>
        /// Seeds the demo data for the given username and returns an empty string on success or
        /// when nothing needs seeding, and the resource key "ErrorUpdateDemoDb" when any step
        /// throws.
        /// </summary>
        public Task<string> InitDemoDb(string username)
        {
            // All the database work is synchronous, so it runs on a pool thread and the caller
            // only awaits the resulting string.
            return Task.Run(() =>
            {
                LocalSettings localSettings = LocalSettingsGet();

                // Runs before the connection is created, and the same localSettings object later
                // receives the demo device key and is saved.
                SetDbTrainingMode(localSettings);

                using (var _connection = InitConnection(asyncConnection: false))
                {
                    _connection.Open();
                    // Every write below shares this transaction, so a throw anywhere before Commit
                    // leaves it uncommitted and disposing it rolls back, leaving no partly seeded
                    // demo data.
                    using (var transaction = _connection.BeginTransaction())
                    {
                        try
                        {
                            Organization org = _connection.QueryFirstOrDefault<Organization>("SELECT * FROM Organization;", transaction: transaction);
                            // A database with no organization, or whose organization has this
                            // TaxID, is seeded (again). Any other organization means real data, so
                            // the method returns without writing anything.
                            if (org is not null && !string.Equals(org.TaxID, "999999990", StringComparison.OrdinalIgnoreCase))
                            {
                                return string.Empty;
                            }

                            // The device has the fixed Id and DeviceId 1. The same DeviceId later
                            // becomes the key under which a demo encryption key is stored in the
                            // local settings.
                            var localDevice = new LocalDevice
                            {
                                AppServerCode = "00000000-0000-0000-0000-000000000000",
                                CacheProducts = true,
                                HideProductCode = true,
                                ShowSimplifiedLogin = true,
                                CanEditProductsOnPOS = true,
                                ConfirmBeforePrintBillingDoc = false,
                                CreateDatabaseBackups = false,
                                DatabaseBackupFolder = null,
                                DatabaseFolder = null,
                                DatabaseFolderTrainingMode = null,
                                DeviceId = 1,
                                Id = 1,
                                IsDeviceAuth = true,
                                License = null,
                                ListItemHeight = 140,
                                ListItemWidth = 140,
                                CategoryItemHeight=80,
                                CategoryItemWidth = 90,
                                LoadOnFullScreen = false,
                                NumMaxDocuments = 1000,
                                NumProductsPagging = 10,
                                NumColumnsProductsPOS = 5,
                                NumRowsProductsPOS = 5,
                                NumColumnsCategoriesPOS = 5,
                                NumColumnsSubCategoriesPOS = 5,
                                NumColumnsFavoriteProductsPOS = 5,
                                FavoriteProductsHeightPOS = 100,
                                PosLinesWidth = 400,
                                OptimizeForTouch = true,
                                UseCashDrawer = false,
                                UseCustomerDisplay = false,
                                UserCanAlterConfiguration = true,
                                UseScale = false,
                                UseScheduler = false
                            };

                            // REPLACE INTO overwrites the row with Id 1, so reseeding keeps a
                            // single settings row instead of failing or adding a second one.
                            _connection.Execute("REPLACE INTO `AppSettings` (Id, `JSON`) VALUES (1, @json);", new { json = JsonConverter.Serialize(localDevice) }, transaction: transaction);

                            // Statements are split on every ';', so the script must not contain
                            // semicolons inside string literals or compound statements, or a
                            // statement would be cut in two.
                            foreach (string sql in Properties.Resources.InitialTables.Split(';'))
                            {
                                if (string.IsNullOrWhiteSpace(sql))
                                    continue;
                                // A chunk that starts with a comment is skipped as a whole. For
                                // example "A;\r\n-- note\r\nB;" yields the chunk "\r\n--
                                // note\r\nB", which the next check drops together with B, so
                                // comments need their own ';'-terminated chunk.
                                if (sql.StartsWith("--", StringComparison.OrdinalIgnoreCase))
                                    continue;
                                if (sql.StartsWith(Environment.NewLine + "--", StringComparison.OrdinalIgnoreCase))
                                    continue;

                                // Each statement is logged before it runs, so after a failure the
                                // last logged statement is the one that threw.
                                log.LogInfo(sql);
                                _connection.Execute(sql, commandType: CommandType.Text, transaction: transaction);

                            }
                            // Every check is evaluated, but the if/else chain below uses only the
                            // first match, in the order restaurant, bar, store, frutaria, padaria,
                            // peixaria, talho, services.
                            bool isRestaurant = CurrentUser.IsUserNameRestaurante(username);
                            bool isBar = CurrentUser.IsUserNameBar(username);
                            bool isStore = CurrentUser.IsUserNameStore(username);
                            bool isFrutaria = CurrentUser.IsUserNameFrutaria(username);
                            bool isPadaria = CurrentUser.IsUserNamePadaria(username);
                            bool isPeixaria = CurrentUser.IsUserNamePeixaria(username);
                            bool isTalho = CurrentUser.IsUserNameTalho(username);
                            bool isServices = CurrentUser.IsUserNameServices(username);
                            string[] commands = null;
                            if (isRestaurant)
                            {
                                commands = Properties.Resources.restaurante.Split(';');
                            }
                            else if (isBar)
                            {
                                commands = Properties.Resources.bar.Split(';');
                            }
                            else if (isStore)
                            {
                                commands = Properties.Resources.loja.Split(';');
                            }
                            else if (isFrutaria)
                            {
                                commands = Properties.Resources.frutaria.Split(';');
                            }
                            else if (isPadaria)
                            {
                                commands = Properties.Resources.padaria.Split(';');
                            }
                            else if (isPeixaria)
                            {
                                commands = Properties.Resources.peixaria.Split(';');
                            }
                            else if (isTalho)
                            {
                                commands = Properties.Resources.talho.Split(';');
                            }
                            else if (isServices)
                            {
                                commands = Properties.Resources.servicos.Split(';');
                            }                       
                            // The business-type script runs after the tables script, inside the
                            // same transaction, and uses the same chunk filtering rules.
                            foreach (string sql in commands)
                            {
                                if (string.IsNullOrWhiteSpace(sql))
                                    continue;
                                if (sql.StartsWith("--", StringComparison.OrdinalIgnoreCase))
                                    continue;
                                if (sql.StartsWith(Environment.NewLine + "--", StringComparison.OrdinalIgnoreCase))
                                    continue;

                                log.LogInfo(sql);
                                _connection.Execute(sql, commandType: CommandType.Text, transaction: transaction);

                            }

                            // buffered: true materializes the list, which is needed because the
                            // sequence is enumerated by Any, by the foreach and again by Execute,
                            // and the Image values set in the loop must be on the same objects
                            // that Execute receives.
                            var prods = _connection.Query<Product>("SELECT Id,DeviceId,ImagePath FROM Product WHERE ImagePath IS NOT NULL;", transaction: transaction, buffered: true);
                            if (prods is not null && prods.Any())
                            {
                                foreach (Product prod in prods)
                                {
                                    // Loads the image data from the path that the seed script
                                    // stored in ImagePath.
                                    prod.Image = GetImage(prod.ImagePath);
                                }
                                // Given a sequence, Dapper runs the UPDATE once per product and
                                // binds Image, Id and DeviceId from each one. The composite key
                                // matches the table's Id and DeviceId pair.
                                _connection.Execute("UPDATE Product SET Image=@Image WHERE Id=@Id AND DeviceId=@DeviceId;", prods, transaction: transaction);
                            }

                            // The cache and local-settings updates come after Commit, so they only
                            // ever describe data that was actually saved.
                            transaction.Commit();

                            cacheService.License = null;
                            cacheService.LocalDevice = localDevice;
                            // Customers and documents are encrypted with their device's key: the
                            // demo device gets one unless a registered device already holds its id.
                            if (localSettings.Devices.TryAdd(localDevice.DeviceId, Guid.NewGuid().ToString("N")))
                                SaveLocalSettings(localSettings);

                            LicenseGetAsync();
                        }
                        catch (Exception ex)
                        {
                            // DbPath is logged so the failing database file can be identified.
                            // Returning the error key here, instead of rethrowing, leaves the
                            // transaction uncommitted.
                            log.LogInfo("Error init demo db: " + DbPath);
                            log.LogException(ex);
                            return "ErrorUpdateDemoDb";
                        }

                        // Also reached after the demo data was committed, so an empty string means
                        // success.
                        return string.Empty;
                    }
                }
            });
        }

        /// <summary>
        /// Counts the suppliers that match the same search and grid filters as
        /// GetSuppliersPaggedAsync. The two filter blocks must stay identical, or the page count
        /// will not match the pages returned.
        /// </summary>
        public async Task<int> GetSuppliersCountAsync
            (string search, bool getOnlyActive, FilterDataGridSupplier filterDataGrid)
        {
            using (var _connection = InitConnection(asyncConnection: false))
            {
                // "WHERE 1=1" lets every optional condition below start with AND, whichever of
                // them are present.
                var sql = "SELECT COUNT(1) FROM Supplier WHERE 1=1 ";
                var parameters = new DynamicParameters();
                // The quick search matches Number exactly, or Name or SupplierTaxID by substring.
                // For example, "12" matches Number '12', the Name 'Loja 123' and a tax ID
                // containing '12'.
                if (!string.IsNullOrWhiteSpace(search))
                {
                    sql += "AND (Number=@search OR Name LIKE @searchLike OR SupplierTaxID LIKE @searchLike)";
                    parameters.Add("@search", search);
                    parameters.Add("@searchLike", $"%{search}%");
                }

                if (getOnlyActive)
                {
                    sql += "AND IsActive = 1 ";
                }

                // The filter is applied only when the grid filter has a value. If IsActiveFilter
                // is neither Equal nor NotEqual, no condition is added, even though the parameter
                // is still bound.
                if (filterDataGrid != null && filterDataGrid.IsActive.HasValue)
                {
                    switch (filterDataGrid.IsActiveFilter)
                    {
                        case FilterTypeBool.Equal: sql += "AND IsActive=@IsActive "; break;
                        case FilterTypeBool.NotEqual: sql += "AND IsActive<>@IsActive "; break;
                    }
                    parameters.Add("@IsActive", filterDataGrid.IsActive);
                }

                // The five string modes wrap the value with '%' as needed. For example, Name "Ana"
                // with StartWidth becomes LIKE 'Ana%', and with Contains it becomes LIKE '%Ana%'.
                if (!string.IsNullOrWhiteSpace(filterDataGrid?.Name))
                {
                    switch (filterDataGrid.NameFilter)
                    {
                        case FilterTypeString.StartWidth: sql += "AND Name LIKE CONCAT(@Name, '%') "; break;
                        case FilterTypeString.EndWidth: sql += "AND Name LIKE CONCAT('%', @Name) "; break;
                        case FilterTypeString.Contains: sql += "AND Name LIKE CONCAT('%', @Name, '%') "; break;
                        case FilterTypeString.Equal: sql += "AND Name=@Name "; break;
                        case FilterTypeString.NotEqual: sql += "AND Name<>@Name "; break;
                    }
                    parameters.Add("@Name", filterDataGrid.Name);
                }
                if (!string.IsNullOrWhiteSpace(filterDataGrid?.TaxRegistrationNumber))
                {
                    switch (filterDataGrid.TaxRegistrationNumberFilter)
                    {
                        case FilterTypeString.StartWidth: sql += "AND SupplierTaxID LIKE CONCAT(@TaxRegistrationNumber, '%') "; break;
                        case FilterTypeString.EndWidth: sql += "AND SupplierTaxID LIKE CONCAT('%', @TaxRegistrationNumber) "; break;
                        case FilterTypeString.Contains: sql += "AND SupplierTaxID LIKE CONCAT('%', @TaxRegistrationNumber, '%') "; break;
                        case FilterTypeString.Equal: sql += "AND SupplierTaxID=@TaxRegistrationNumber "; break;
                        case FilterTypeString.NotEqual: sql += "AND SupplierTaxID<>@TaxRegistrationNumber "; break;
                    }
                    parameters.Add("@TaxRegistrationNumber", filterDataGrid.TaxRegistrationNumber);
                }

                // Number is compared as text in every mode, so StartWidth with "1" matches both
                // "1" and "10".
                if (!string.IsNullOrWhiteSpace(filterDataGrid?.Number))
                {
                    switch (filterDataGrid.NumberFilter)
                    {
                        case FilterTypeString.StartWidth: sql += "AND Number LIKE CONCAT(@Number, '%') "; break;
                        case FilterTypeString.EndWidth: sql += "AND Number LIKE CONCAT('%', @Number) "; break;
                        case FilterTypeString.Contains: sql += "AND Number LIKE CONCAT('%', @Number, '%') "; break;
                        case FilterTypeString.Equal: sql += "AND Number=@Number "; break;
                        case FilterTypeString.NotEqual: sql += "AND Number<>@Number "; break;
                    }
                    parameters.Add("@Number", filterDataGrid.Number);
                }
                // Suppliers are searched in the decrypted in-memory cache, built here if not yet.
                InitCache(true, cacheService.LocalDevice.CacheProducts);
                // COUNT(1) always yields one row, and QueryFirstOrDefaultAsync<int> returns its
                // value.
                return await cacheConnection.QueryFirstOrDefaultAsync<int>(sql, parameters).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Returns one page of suppliers with the same filters as GetSuppliersCountAsync, and
        /// attaches each supplier's decrypted Contact from the database.
        /// </summary>
        public async Task<IList<Supplier>> GetSuppliersPaggedAsync
            (int skip, int take, string search, bool getOnlyActive, FilterDataGridSupplier filterDataGrid,
             SortDirection sortDirection, string sortColumn)
        {
            using (var _connection = InitConnection(asyncConnection: false))
            {
                string sql = "SELECT * FROM Supplier WHERE 1=1 ";
                var parameters = new DynamicParameters();
                // skip is the number of rows to pass over and take is the page size. They are
                // consumed by the LIMIT clause built at the end.
                parameters.Add("@skip", skip);
                parameters.Add("@take", take);
                if (!string.IsNullOrWhiteSpace(search))
                {
                    sql += "AND (Number=@search OR Name LIKE @searchLike OR SupplierTaxID LIKE @searchLike)";
                    parameters.Add("@search", search);
                    parameters.Add("@searchLike", $"%{search}%");
                }

                if (getOnlyActive)
                {
                    sql += "AND IsActive = 1 ";
                }

                if (filterDataGrid != null && filterDataGrid.IsActive.HasValue)
                {
                    switch (filterDataGrid.IsActiveFilter)
                    {
                        case FilterTypeBool.Equal: sql += "AND IsActive=@IsActive "; break;
                        case FilterTypeBool.NotEqual: sql += "AND IsActive<>@IsActive "; break;
                    }
                    parameters.Add("@IsActive", filterDataGrid.IsActive);
                }

                if (!string.IsNullOrWhiteSpace(filterDataGrid?.Name))
                {
                    switch (filterDataGrid.NameFilter)
                    {
                        case FilterTypeString.StartWidth: sql += "AND Name LIKE CONCAT(@Name, '%') "; break;
                        case FilterTypeString.EndWidth: sql += "AND Name LIKE CONCAT('%', @Name) "; break;
                        case FilterTypeString.Contains: sql += "AND Name LIKE CONCAT('%', @Name, '%') "; break;
                        case FilterTypeString.Equal: sql += "AND Name=@Name "; break;
                        case FilterTypeString.NotEqual: sql += "AND Name<>@Name "; break;
                    }
                    parameters.Add("@Name", filterDataGrid.Name);
                }
                if (!string.IsNullOrWhiteSpace(filterDataGrid?.TaxRegistrationNumber))
                {
                    switch (filterDataGrid.TaxRegistrationNumberFilter)
                    {
                        case FilterTypeString.StartWidth: sql += "AND SupplierTaxID LIKE CONCAT(@TaxRegistrationNumber, '%') "; break;
                        case FilterTypeString.EndWidth: sql += "AND SupplierTaxID LIKE CONCAT('%', @TaxRegistrationNumber) "; break;
                        case FilterTypeString.Contains: sql += "AND SupplierTaxID LIKE CONCAT('%', @TaxRegistrationNumber, '%') "; break;
                        case FilterTypeString.Equal: sql += "AND SupplierTaxID=@TaxRegistrationNumber "; break;
                        case FilterTypeString.NotEqual: sql += "AND SupplierTaxID<>@TaxRegistrationNumber "; break;
                    }
                    parameters.Add("@TaxRegistrationNumber", filterDataGrid.TaxRegistrationNumber);
                }

                if (!string.IsNullOrWhiteSpace(filterDataGrid?.Number))
                {
                    switch (filterDataGrid.NumberFilter)
                    {
                        case FilterTypeString.StartWidth: sql += "AND Number LIKE CONCAT(@Number, '%') "; break;
                        case FilterTypeString.EndWidth: sql += "AND Number LIKE CONCAT('%', @Number) "; break;
                        case FilterTypeString.Contains: sql += "AND Number LIKE CONCAT('%', @Number, '%') "; break;
                        case FilterTypeString.Equal: sql += "AND Number=@Number "; break;
                        case FilterTypeString.NotEqual: sql += "AND Number<>@Number "; break;
                    }
                    parameters.Add("@Number", filterDataGrid.Number);
                }
                // sortColumn is placed in the SQL text as is, so it is accepted only when it
                // consists solely of letters, digits and '_'. Anything else, or
                // SortDirection.NONE, falls back to the default order.
                if (sortDirection != SortDirection.NONE && !string.IsNullOrWhiteSpace(sortColumn)
                    && sortColumn.All(ch => char.IsLetterOrDigit(ch) || ch == '_'))
                {
                    sql = sql + "ORDER BY " + sortColumn + " ";
                    if (sortDirection == SortDirection.DESC)
                    {
                        // Only DESC adds a keyword, and any other direction sorts ascending by SQL
                        // default.
                        sql += "DESC ";
                    }
                }
                else
                {
                    // Ordering by Number and then Name gives a stable order when no column is
                    // chosen, so consecutive pages do not overlap.
                    sql += "ORDER BY Number,Name ";
                }

                // "LIMIT offset,count": skip 20 and take 10 return the 21st to 30th matching rows.
                sql += "LIMIT @skip,@take;";

                InitCache(true, cacheService.LocalDevice.CacheProducts);
                // The supplier rows come from the cache connection, which InitCache has just made
                // sure exists.
                var erg = await cacheConnection.QueryAsync<Supplier>(sql, parameters).ConfigureAwait(false);
                if (erg is not null && erg.Any())
                {
                    // The settings, which hold the per-device keys, are read once and reused for
                    // every contact decrypted below.
                    LocalSettings localSettings = GetLocalSettings();

                    // Contacts are keyed by Id and DeviceId, so they are grouped by the
                    // suppliers' ContactDeviceId and loaded in one query per device.
                    foreach (var grp in erg.GroupBy(it => it.ContactDeviceId))
                    {
                        // Suppliers without a contact have ContactId 0 or less and are left out,
                        // and a device group in which no supplier has a contact runs no query.
                        var contactids = grp.Where(it => it.ContactId > 0).Select(it => it.ContactId).ToArray();
                        if (contactids is not null && contactids.Length > 0)
                        {
                            // Dapper expands "IN @ids" into one parameter per array element.
                            // Contacts are read from the database connection, not from the cache.
                            foreach (var contact in _connection.Query<Contact>("SELECT * FROM Contact WHERE DeviceId=@deviceId AND Id IN @ids", new { ids = contactids, deviceId = grp.Key }, buffered: true))
                            {
                                // Several suppliers in the group may reference the same contact,
                                // and each of them gets its own DecryptContact result.
                                foreach (var sup in grp.Where(it => it.ContactId == contact.Id))
                                {
                                    sup.Contact = DecryptContact(contact, localSettings);
                                }
                            }
                        }
                    }

                }
                return erg.ToList();
            }
        }

        /// <summary>
        /// Returns the current balance of the user's open cash desk, or -1 when the user has no
        /// open desk.
        /// </summary>
        public async Task<decimal> GetWorkingCashDeskCurrentBalance(string userId)
        {
            using (var _connection = InitConnection(asyncConnection: false))
            {
                // An open desk is one with no EndDate. If several match, the first row returned is
                // used, since the query has no ORDER BY.
                const string sql = @"SELECT * FROM WorkingCashDesk WHERE EndDate IS NULL AND UserId=@userId;";

                var _parameters = new DynamicParameters();
                _parameters.Add("@userId", userId);

                WorkingCashDesk workingCashDesk = await _connection.QueryFirstOrDefaultAsync<WorkingCashDesk>(sql, _parameters).ConfigureAwait(false);
                if (workingCashDesk is null)
                {
                    return -1;
                }

                // COALESCE turns the NULL that SUM yields over no rows into 0, so a desk with no
                // documents yet returns its opening balance.
                var sql3 = "SELECT COALESCE(SUM(Total), 0) AS Total FROM DocumentHeader";
                sql3 += @" WHERE DeviceId=@deviceId AND (Status = 1 OR Status IS NULL)
                     AND @workingCashDeskStartDate <= DocumentDate AND @workingCashDeskClosingDate >= DocumentDate
                     AND TypeId IN @notTender";

                // Documents are counted from the desk's StartDate up to the current time, on the
                // desk's device, with Status 1 or NULL, and only for the types listed in
                // DocumentNotTender.
                var decToReturn = await _connection.QueryFirstOrDefaultAsync<decimal>(sql3,
                    new
                    {
                        deviceId = workingCashDesk?.DeviceId,
                        workingCashDeskStartDate = workingCashDesk?.StartDate,
                        workingCashDeskClosingDate = DateTime.Now,
                        notTender = DocumentNotTender,
                    }).ConfigureAwait(false);

                // Balance is the opening value plus the documents' total, for example 100 + 80 = 180
                // (movements are counted by GetWorkingCashDeskOpenBalanceAsync).
                return (decimal)(workingCashDesk?.OpeningBalance + decToReturn);
            }
        }
    }
}
