/*
 * Writes data received from elsewhere into the local database through Dapper, and each method
 * opens its own connection from InitConnection. Working documents, report layouts and users are
 * first checked against rows already stored, then split into update and insert lists. Document
 * lines and local reference files are written inside one transaction that is logged and rolled
 * back on any exception. Reports, users and the organization are written without an explicit
 * transaction. Organization sync writes the organization row, then its address and contact, then
 * reloads the cached organization and applies the license, so the cache reflects what was just
 * stored.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvneZo.Models;
using EvneZo.Sql;
using EvneZo.Interfaces;
using Dapper;
using System.Data.Common;

namespace EvneZo.Services.Database
{
    /// <summary>
    /// Implements the <see cref="DataBaseMain" />,
    /// <see cref="IDatabaseRepository" /> and <see cref="ISaftRepository" />
    /// </summary>
    /// <seealso cref="DataBaseMain" />
    /// <seealso cref="IDatabaseRepository" />
    /// <seealso cref="ISaftRepository" />
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        #region INIT LOCAL STORAGE DATA

        /// <summary>
        /// Inits the database pending working documents asynchronous
        /// </summary>
        /// <param name="documents">The documents.</param>
        /// <returns></returns>
        public Task InitDbWorkingDocumentsAsync(IEnumerable<DocumentHeader> documents)
        {
            // Null or empty input returns a completed task and touches no database. The sequence
            // is enumerated several times below (Any, GroupBy, SelectMany), so it must yield the
            // same items on each pass.
            if (documents == null || !documents.Any())
                return Task.CompletedTask;

            // Failures inside the try are logged and rolled back, so the task still completes
            // normally. A failure while opening the connection or beginning the transaction
            // happens outside the try and faults the returned task.
            return Task.Run(() =>
            {
                using var connection = InitConnection();

                // The connection is opened explicitly because BeginTransaction needs an open
                // connection, and every command below joins that transaction.
                connection.Open();
                using var transaction = connection.BeginTransaction();
                try
                {
                    // Pending Document Headers
                    if (documents != null && documents.Any())
                    {
                        // Headers are grouped by DeviceId so one query per device fetches the
                        // stored rows. For example, headers (A,1), (A,2) and (B,1) produce two
                        // queries: device A with ids [1,2] and device B with ids [1].
                        foreach (var docs in documents.GroupBy(c => c.DeviceId).ToArray())
                        {
                            // get pending documents headers
                            var pendinDocumentHeaders = connection.Query<DocumentHeader>("SELECT * FROM PendingDocumentHeader WHERE DeviceId=@deviceId AND Id IN @ids;", new
                            {
                                deviceId = docs.Key,
                                ids = docs.Select(c => c.Id).ToArray()
                            }, transaction);

                            // prepare lists to update and insert
                            var updateList = new List<DocumentHeader>();
                            // Headers already stored are overwritten with the incoming values, and
                            // the rest are inserted.
                            var insertList = new List<DocumentHeader>();

                            // update and insert lists to update and insert
                            foreach (var doc in docs)
                            {
                                // A header counts as stored only when both Id and DeviceId match a
                                // fetched row. Each incoming header is compared against every
                                // fetched row.
                                if (pendinDocumentHeaders.FirstOrDefault(c => c.Id == doc.Id && c.DeviceId == doc.DeviceId) == null)
                                    insertList.Add(doc);
                                else
                                    updateList.Add(doc);
                            }

                            // Dapper runs the command once for each list element, binding that
                            // element's properties to the SQL parameters.
                            if (updateList.Count > 0)
                                connection.Execute(Commands.UpdatePendingDocumentHeader(), updateList, transaction);

                            if (insertList.Count > 0)
                                connection.Execute(Commands.InsertPendingDocumentHeader(), insertList, transaction);
                        }
                    }

                    // Pending Document Lines
                    if (documents != null && documents.Any() && documents.SelectMany(c => c.DocumentLines).Any())
                    {
                        // Lines from all headers are flattened and regrouped by the line's own
                        // DeviceId, not the header's. If a header has a null DocumentLines,
                        // SelectMany throws inside the try, and the whole batch is rolled back,
                        // headers included.
                        foreach (var lines in documents.SelectMany(c => c.DocumentLines).GroupBy(c=> c.DeviceId).ToArray())
                        {
                            // get pending documents lines
                            var pendinDocumentLines = connection.Query<DocumentLine>("SELECT * FROM PendingDocumentLine WHERE DeviceId=@deviceId AND Id IN @ids;", new
                            {
                                deviceId = lines.Key,
                                ids = lines.Select(c => c.Id).ToArray()
                            }, transaction);

                            // prepare list to insert
                            var insertList = new List<DocumentLine>();

                            // only lines not yet stored are inserted
                            foreach (var doc in lines)
                            {
                                // Lines that are already stored are skipped. There is no update
                                // path for lines, so changed content of a stored line is not
                                // written.
                                if (pendinDocumentLines.FirstOrDefault(c => c.Id == doc.Id && c.DeviceId == doc.DeviceId) == null)
                                    insertList.Add(doc);
                            }

                            if (insertList.Count > 0)
                                connection.Execute(Commands.InsertPendingDocumentLine(), insertList, transaction);
                        }
                    }

                    // The commit happens only after headers and lines for every device are
                    // written, so the whole call is stored all-or-nothing.
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // The exception is logged and not rethrown, so the caller cannot tell from the
                    // task that nothing was saved.
                    log.LogException(ex);
                    transaction.Rollback();
                }
            });
        }

        #endregion

        #region LOCAL STORAGE

        /// <summary>
        /// Inits the database reports asynchronous
        /// </summary>
        /// <param name="reports">The reports.</param>
        /// <returns></returns>
        public Task InitDbReportsAsync(IEnumerable<ReportLayout> reports)
        {
            // Null or empty input returns at once, and LastUpdateReportsDate is left unchanged.
            if (reports == null || !reports.Any())
                return Task.CompletedTask;

            return Task.Run(() =>
            {
                // There is no transaction and no try. Each Execute runs on its own, so rows
                // inserted before a failing update stay stored, and any exception faults the
                // returned task.
                using var connection = InitConnection();

                // insert or update new ReportLayouts
                var insertData = new List<ReportLayout>();
                // Reports are split by whether a local row with the same Id exists.
                var updateData = new List<ReportLayout>();

                // get local report layouts 
                var localReports = connection.Query<ReportLayout>("SELECT * FROM ReportLayout;", buffered: true);
                
                if (localReports == null)
                    insertData.AddRange(reports);
                else
                {
                    foreach (var report in reports)
                    {
                        // Reports are matched by Id only, with each incoming report compared
                        // against every local row.
                        if (localReports.FirstOrDefault(r => r.Id == report.Id) == null)
                            insertData.Add(report);
                        else
                            updateData.Add(report);
                    }
                }

                if (insertData.Count > 0)
                    connection.Execute(@"INSERT INTO ReportLayout (BillingReportTypeId,HashCheck,Id,LastModifiedDate,OrganizationId,ReportDefinition,SystemEntryDate,Code,SelfBilling)
VALUES(@BillingReportTypeId,@HashCheck,@Id,@LastModifiedDate,@OrganizationId,@ReportDefinition,@SystemEntryDate,@Code,@SelfBilling);", insertData);
                // The UPDATE leaves OrganizationId and SystemEntryDate out, so stored rows keep
                // their original values for those columns.
                if (updateData.Count > 0)
                    connection.Execute(@"UPDATE ReportLayout SET 
BillingReportTypeId=@BillingReportTypeId,HashCheck=@HashCheck,LastModifiedDate=@LastModifiedDate,ReportDefinition=@ReportDefinition,
Code=@Code,SelfBilling=@SelfBilling 
WHERE Id=@Id;", updateData);

                // With no WHERE clause, every Organization row gets the local DateTime.Now. This
                // runs after the report writes succeed.
                connection.Execute(@"UPDATE Organization SET LastUpdateReportsDate=@now;", new { now = DateTime.Now });
            });
        }

        /// <summary>
        /// Inits the database local files asynchronous
        /// </summary>
        /// <param name="recreateFiles">if set to <c>true</c> [recreate files].</param>
        /// <returns></returns>
        /// <inheritdoc cref="IDatabaseRepository.InitDbLocalFilesAsync(bool)" />
        public Task InitDbLocalFilesAsync(bool recreateFiles)
        {
            // This method has no early return and always opens a transaction, even when nothing
            // ends up written.
            return Task.Run(() =>
            {
                using var connection = InitConnection();

                // The explicit Open is needed for BeginTransaction, so deletes and inserts commit
                // or roll back together.
                connection.Open();
                using var transaction = connection.BeginTransaction();
                try
                {
                    // When files are not recreated, data loads only if ZipCode is empty; the
                    // Country, District and County counts are not checked. When they are
                    // recreated, create stays true, so all four tables are reloaded right after
                    // being cleared.
                    bool create = true;
                    // clear old data
                    if (!recreateFiles)
                        create = connection.ExecuteScalar<int>("SELECT COUNT(1) FROM ZipCode;", transaction: transaction) == 0;
                    else
                    {
                        // All four tables are emptied before reloading, so the inserts below do
                        // not meet existing Ids.
                        connection.Execute("DELETE FROM ZipCode;", transaction: transaction);
                        connection.Execute("DELETE FROM Country;", transaction: transaction);
                        connection.Execute("DELETE FROM District;", transaction: transaction);
                        connection.Execute("DELETE FROM County;", transaction: transaction);
                    }

                    // All four inserts share the transaction, so a failure in any table also
                    // undoes the deletes above.
                    if (create)
                    {
                        // INSERT Data
                        // load files
                        connection.Execute(@"INSERT INTO ZipCode 
(Code,CountryId,CountyId,DetailAddress,DistrictId,Id,Name,ZipCodeDesignation,ZipCodeExtension)
VALUES
(@Code,@CountryId,@CountyId,@DetailAddress,@DistrictId,@Id,@Name,@ZipCodeDesignation,@ZipCodeExtension);", LocalFilesDataProvider.GetZipCodesAsync(), transaction: transaction);

                        connection.Execute(@"INSERT INTO Country (Code,Id,Name,NamePT)VALUES(@Code,@Id,@Name,@NamePT);", LocalFilesDataProvider.GetCountriesAsync(), transaction: transaction);

                        connection.Execute(@"INSERT INTO District (CountryId,Id,Name)VALUES(@CountryId,@Id,@Name);", LocalFilesDataProvider.GetDistrictsAsync(), transaction: transaction);

                        connection.Execute(@"INSERT INTO County (DistrictId,Id,Name)VALUES(@DistrictId,@Id,@Name);", LocalFilesDataProvider.GetCountiesAsync(), transaction: transaction);
                    }

                    // The commit makes the cleared-and-reloaded reference data visible at once.
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // The exception is logged and rolled back without rethrowing, so the previous
                    // reference data stays in place.
                    log.LogException(ex);
                    transaction.Rollback();
                }
            });
        }

        /// <summary>
        /// Inits the database organization users asynchronous
        /// </summary>
        /// <param name="users">The users.</param>
        /// <returns></returns>
        /// <inheritdoc cref="IDatabaseRepository.InitDbOrganizationUsersAsync(IEnumerable{User})" />
        public Task InitDbOrganizationUsersAsync(IEnumerable<User> users)
        {
            // Null or empty input returns at once, and cacheService.CurrentUser is left as it is.
            if (users == null || !users.Any())
                return Task.CompletedTask;

            return Task.Run(() =>
            {
                // Each command below opens and closes the connection on its own, with no shared
                // transaction.
                using var connection = InitConnection();

                // Every stored user is read once, so matching happens in memory.
                var usersDb = connection.Query<User>("SELECT * FROM User;", buffered: true);

                var insertList = new List<User>();
                var updateList = new List<User>();

                User usrdb;
                foreach (var user in users)
                {
                    // UserId is compared case-insensitively, so "ab1" and "AB1" count as the same
                    // user.
                    usrdb = usersDb.FirstOrDefault(c => string.Equals(c.UserId, user.UserId, StringComparison.OrdinalIgnoreCase));
                    if (usrdb == null)
                        insertList.Add(user);
                    else
                    {
                        // Only these seven fields come from the incoming user. The stored row's
                        // other values, such as WorkingOrganizationId, PosPinHash and Logo, are
                        // written back unchanged by the UPDATE.
                        usrdb.Name = user.Name;
                        usrdb.PasswordHash = user.PasswordHash;
                        usrdb.PasswordReset = user.PasswordReset;
                        usrdb.Commission = user.Commission;
                        usrdb.UserName = user.UserName;
                        usrdb.BlindCashDesk = user.BlindCashDesk;
                        usrdb.IsActive = user.IsActive;
                        updateList.Add(usrdb);
                    }
                }

                if (updateList.Count > 0)
                    connection.Execute(@"UPDATE User SET 
Name=@Name,PasswordHash=@PasswordHash,PasswordReset=@PasswordReset,UserName=@UserName,
WorkingOrganizationId=@WorkingOrganizationId,PosPinHash=@PosPinHash,Logo=@Logo,Commission=@Commission,
BlindCashDesk=@BlindCashDesk,IsActive=@IsActive 
WHERE UserId=@UserId;", updateList);

                // New users are inserted with every column taken from the incoming object.
                if (insertList.Count > 0)
                    connection.Execute(@"INSERT INTO User 
(DeviceId,Id,Name,OrganizationId,PasswordHash,PasswordReset,UserId,UserName,WorkingOrganizationId,PosPinHash,Logo,Commission,BlindCashDesk,IsActive) VALUES
(@DeviceId,@Id,@Name,@OrganizationId,@PasswordHash,@PasswordReset,@UserId,@UserName,@WorkingOrganizationId,@PosPinHash,@Logo,@Commission,@BlindCashDesk,@IsActive);", insertList);

                // cacheService.CurrentUser must be non-null here, or the task faults. The match is
                // by UserName, not UserId, and the cache receives the incoming object rather than
                // the merged stored row.
                var usr = users.FirstOrDefault(c => string.Equals(c.UserName, cacheService.CurrentUser.UserName, StringComparison.OrdinalIgnoreCase));
                if (usr != null)
                    cacheService.CurrentUser = usr;
            });
        }

        /// <summary>
        /// Updates the user properties.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <inheritdoc cref="IDatabaseRepository.UpdateUserProperties(User)" />
        public void UpdateUserProperties(User user)
        {
            // Only the two cash-desk flags are written, for the row whose UserId matches.
            using var connection = InitConnection();

            connection.Execute(@"UPDATE User SET 
BlindCashDesk=@BlindCashDesk,SimpleOpenCloseCashDesk=@SimpleOpenCloseCashDesk 
WHERE UserId=@UserId;", user);
        }

        /// <summary>
        /// Changes the organization business name.
        /// </summary>
        /// <param name="organization">The organization.</param>
        /// <inheritdoc cref="IDatabaseRepository.ChangeOrganizationBusinessName(Organization)" />
        public void ChangeOrganizationBusinessName(Organization organization)
        {
            using var connection = InitConnection();

            // With no WHERE clause, every Organization row receives this BusinessName.
            connection.Execute("UPDATE Organization SET BusinessName=@BusinessName; ", organization);
        }

        /// <summary>
        /// Initializes the database organization asynchronous.
        /// </summary>
        /// <param name="org">The org.</param>
        /// <returns></returns>
        /// <inheritdoc cref="IDatabaseRepository.InitDbOrganizationAsync(ApiOrganization)" />
        [SuppressMessage("Usage", "VSTHRD110:Observe result of async calls", Justification = "<Pending>")]
        public async Task InitDbOrganizationAsync(ApiOrganization org)
        {
            // The connection is disposed in the finally block, which also covers the early return
            // below.
            var connection = InitConnection();

            try
            {
                // Without a current user, nothing is written, including the address, contact,
                // cache and license.
                if (cacheService.CurrentUser == null)
                    return;

                // insert or update organizatio if apply
                var orgDbCount = await connection.ExecuteScalarAsync<int>("SELECT COUNT(1) FROM Organization WHERE Id=@Id;", new { Id = org.Id }).ConfigureAwait(false);
                // The organization row is written only when Id is positive and LastUpdateDate is
                // set. Otherwise only the address, contact, cache refresh and license steps run.
                if (org.Id > 0 && org.LastUpdateDate > DateTime.MinValue)
                {
                    // UPDATE ORGANIZATION
                    if (orgDbCount > 0)
                    {
                        // The update binds the ApiOrganization directly, while the insert binds
                        // org.GetOrganization(). With no WHERE clause, every Organization row is
                        // overwritten.
                        await connection.ExecuteAsync(@"UPDATE Organization SET BillingLogo=@BillingLogo,CashVatSchema=@CashVatSchema,UseWithHoldingTax=@UseWithHoldingTax,
DecimalPlaces=@DecimalPlaces,LastUpdateDate=@LastUpdateDate,BusinessName=@BusinessName,Name=@Name,TaxID=@TaxID,
EacCodePrincipal=@EacCodePrincipal,EacCodeSecondary1=@EacCodeSecondary1,EacCodeSecondary2=@EacCodeSecondary2,EacCodeSecondary3=@EacCodeSecondary3,
UseOfflineStorage=@UseOfflineStorage,RegistryOffice=@RegistryOffice,CommercialRegister=@CommercialRegister,JointStock=@JointStock,
AddressId=@AddressId,AddressDeviceId=@AddressDeviceId,ContactId=@ContactId,ContactDeviceId=@ContactDeviceId; ", org).ConfigureAwait(false);

                    }
                    // INSERT ORGANIZATION
                    else
                        await connection.ExecuteAsync(@"INSERT INTO Organization 
(Id,Name,TaxID,BusinessName,RegistryOffice,CommercialRegister,JointStock,DecimalPlaces,AddressId,AddressDeviceId,ContactId,ContactDeviceId,
BillingLogo,CashVatSchema,CountryId,EacCodePrincipal,EacCodeSecondary1,EacCodeSecondary2,EacCodeSecondary3,
UseWithHoldingTax,LastUpdateDate,UseOfflineStorage) VALUES
(@Id,@Name,@TaxID,@BusinessName,@RegistryOffice,@CommercialRegister,@JointStock,@DecimalPlaces,@AddressId,@AddressDeviceId,@ContactId,@ContactDeviceId,
@BillingLogo,@CashVatSchema,@CountryId,@EacCodePrincipal,@EacCodeSecondary1,@EacCodeSecondary2,@EacCodeSecondary3,
@UseWithHoldingTax,@LastUpdateDate,@UseOfflineStorage);", org.GetOrganization()).ConfigureAwait(false);
                }

                // Process ADDRESS
                if (org.Address != null)
                    InsertOrUpdateAddress(connection, org.Address);

                // Process CONTACT
                if (org.Contact != null)
                    InsertOrUpdateContact(org.Contact, connection);

                // refresh cached organization
                cacheService.Organization = null;
                // The organization is reloaded on the same connection, so the cache reflects the
                // rows just written.
                cacheService.Organization = GetCurrentOrganization(connection);

                // SET / UPDATE LICENSE ORGANIZATION (if apply)
                if (org.License != null)
                    LicenseUpdate(org.License);
            }
            finally
            {
                // The null-conditional dispose also runs when an exception leaves the try block.
                connection?.Dispose();
            }
        }
        #endregion
    }
}
