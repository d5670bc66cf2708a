/*
 * Data-access operations on the local database: applying a stock count to product stock, storing
 * tax-authority credentials, opening and closing cash-desk shifts and their movements, cancelling
 * or moving pending table documents, license and billing-readiness checks, backups, and covenant
 * lookups. Each method opens its own connection through InitConnection and disposes it before
 * returning. New rows get their Id from GetNextTableId for the current device, so every key is an
 * Id plus DeviceId pair. Shared state comes from cacheService (organization, current user, cached
 * license) and from the IntrainingMode flag, which short-circuits several checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;

namespace EvneZo.Services.Database {
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository {
        /// <summary>
        /// Runs on a worker thread and returns true only when the whole count is applied and
        /// committed; any exception rolls back every write, is logged, and yields false. The count
        /// is marked integrated even when no line differs.
        /// </summary>
        public Task<bool> UpdateStocksFromCountingAsync(StockFileCounting stockFile) {
            return Task.Run(() => {
                using var connection = InitConnection();
                // BeginTransaction needs an open connection, so the connection is opened here if
                // InitConnection returned it closed.
                if(connection.State == System.Data.ConnectionState.Closed)
                    connection.Open();

                var org = cacheService.Organization;
                using var transaction = connection.BeginTransaction();
                try {
                    var device_id = GetDeviceId();
                    // Reads the last used movement Id inside the transaction; each new movement
                    // takes the next value, e.g. nextId 10 with two lines gives Ids 11 and 12.
                    var nextId = GetNextTableId(connection, device_id, nameof(ProductStockMovement), transaction);

                    // get lines which have different quantities
                    var countingLines = connection.Query<StockFileCountingProducts>(@"SELECT cp.* FROM StockFileCountingProducts cp 
INNER JOIN Product p ON p.Code = cp.Code 
INNER JOIN ProductCategories pc ON pc.Id=p.CategoryId AND pc.DeviceId=p.CategoryDeviceId 
WHERE COALESCE(p.ChangeStock, pc.ChangeStock, 0) = 1 
AND cp.StockFileCountingId = @Id AND cp.StockFileCountingDeviceId = @DeviceId AND cp.CountingQuantity <> Quantity;"
                        , new { stockFile.Id, stockFile.DeviceId }, transaction);

                    // The query keeps only lines whose counted quantity differs from the recorded
                    // one and whose product changes stock. The product's ChangeStock flag wins
                    // over its category's, and a null in both counts as 0.
                    if (countingLines != null && countingLines.Any()) {
                        var movements = new List<ProductStockMovement>(); //  stock movements to add
                        var movements2 = new List<ProductStockMovement>(); // products to update stock

                        foreach (var line in countingLines) {
                            // Movements are built only when the organization uses offline storage;
                            // otherwise both lists stay empty and only the integrated flag is
                            // written.
                            if(org.UseOfflineStorage) {
                                // A counting movement records the counted quantity as both
                                // Quantity and resulting Stock, with StartStock fixed at 0.
                                movements.Add(new ProductStockMovement {
                                    Id = (nextId += 1),
                                    DeviceId = device_id,
                                    Description = "Acerto contagem de stock",
                                    Date = stockFile.CountingDate,
                                    ProductId = line.ProductId,
                                    ProductDeviceId = line.ProductDeviceId,
                                    ProductCode = line.Code,
                                    SellingPrice = line.UnitPrice,
                                    StartStock = 0,
                                    Quantity = line.CountingQuantity,
                                    Stock = line.CountingQuantity,
                                    SystemDate = DateTime.Now,
                                    MovementType = StockMovementType.Counting
                                });
                                // Only ProductId and ProductDeviceId of these entries are read
                                // below, to pick which products get their stock updated.
                                movements2.Add(new ProductStockMovement {
                                    Date = stockFile.CountingDate,
                                    ProductId = line.ProductId,
                                    ProductDeviceId = line.ProductDeviceId,
                                    Stock = line.CountingQuantity,
                                    Quantity = line.Quantity
                                }); // to update stock
                            }
                        }
                        // insert stock movements
                        if (movements.Count > 0) {
                            // Dapper runs the INSERT once per element of the list, all inside the
                            // same transaction.
                            connection.Execute(@"INSERT INTO ProductStockMovement 
(Id,DeviceId,Description,Date,ProductCode,ProductId,ProductDeviceId,SellingPrice,StartStock,Quantity,Stock,SystemDate,MovementType) 
VALUES 
(@Id,@DeviceId,@Description,@Date,@ProductCode,@ProductId,@ProductDeviceId,@SellingPrice,0,@Quantity,@Stock,@SystemDate,@MovementType);"
                            , movements, transaction);

                            // update products stock
                            foreach(var mov in movements2) {
                                // update products stock
                                UpdateProductStock(mov.ProductId, mov.ProductDeviceId, null, true, connection, transaction);
                            }
                        }
                    }
                    //updates stock file counting 
                    connection.Execute("UPDATE StockFileCounting SET IsIntegrated = 1 WHERE Id=@Id AND DeviceId = @DeviceId;", new { stockFile.Id, stockFile.DeviceId }, transaction);

                    // Commit comes after the integrated flag is set, so the movements, the stock
                    // updates and the flag are saved together or not at all.
                    transaction.Commit();
                    return true;
                }
                catch (Exception exDb) {
                    transaction.Rollback();
                    log.LogException(exDb);
                }
                return false;
            });
        }

        /// <summary>
        /// Returns the first row of ATCredentials, or null when the table is empty.
        /// </summary>
        public  ATCredentials GetATCredentials() {
            using var connection = InitConnection();
            return  connection.QueryFirstOrDefault<ATCredentials>("SELECT * FROM ATCredentials;");
        }

        /// <summary>
        /// An Id of 0 marks credentials not yet stored. They get the current DeviceId and the next
        /// Id and are inserted. Otherwise the existing row is updated, matched by Id alone.
        /// </summary>
        public void UpdateATCredentials(ATCredentials credentials) {
            using var connection = InitConnection();
            if (credentials.Id == 0) {
                credentials.DeviceId = GetDeviceId();
                // The generated Id is written back onto the passed object, so a later call with
                // the same object takes the update branch.
                credentials.Id = GetNextTableId(connection, credentials.DeviceId, nameof(ATCredentials), null);
                connection.QueryFirstOrDefault<ATCredentials>(@"INSERT INTO ATCredentials 
(Id,DeviceId,Password,SavePassword,CommandTemplate) VALUES 
(@Id,@DeviceId,@Password,@SavePassword,@CommandTemplate);", credentials);
            }
            else {
                connection.QueryFirstOrDefault<ATCredentials>(@"UPDATE ATCredentials 
SET Password=@Password,SavePassword=@SavePassword,CommandTemplate=@CommandTemplate 
WHERE Id=@Id;", credentials);
            }
        }

        /// <summary>
        /// Opens a new cash-desk shift for the current user and returns it, or returns null while
        /// that user's most recent shift (by StartDate) has no EndDate.
        /// </summary>
        public Task<WorkingCashDesk> WorkingCaskDeskAddAsync(decimal openBalance) {
            return Task.Run(() => {
                using var connection = InitConnection();
                var user = cacheService.CurrentUser;
                var device_id = GetDeviceId();

                // check if last cash desk was opened and still not closed
                var last = connection.QueryFirstOrDefault<WorkingCashDesk>("SELECT StartDate,EndDate,Number FROM WorkingCashDesk WHERE UserId=@UserId ORDER BY StartDate DESC LIMIT 1;", new { UserId = user.UserId });
                if (last != null) {
                    if (last.EndDate == null) {
                        // return null if last one is not closed
                        return null;
                    }
                }

                // prepare new one
                var workingCaskDesk = new WorkingCashDesk {
                    Id = GetNextTableId(connection, device_id, nameof(WorkingCashDesk)),
                    DeviceId = device_id,
                    StartDate = DateTime.Now,
                    OpeningBalance = openBalance,
                    UserId = user.UserId
                };
                // The shift number runs per user within a calendar year. If the last shift is
                // number 7 and started this year, the new one is 8. If it started in an earlier
                // year, or there is no previous shift, numbering restarts at 1.
                if(last != null) {
                    if(last.StartDate.Year == DateTime.Now.Year) {
                        workingCaskDesk.Number = last.Number + 1;
                    }
                    else {
                        // new year; reset number
                        workingCaskDesk.Number = 1;
                    }
                }
                else {
                    workingCaskDesk.Number = 1;
                }

                // insert to database table
                connection.Execute(@"INSERT INTO WorkingCashDesk (Id,DeviceId,StartDate,OpeningBalance,UserId,Number) 
VALUES (@Id,@DeviceId,@StartDate,@OpeningBalance,@UserId,@Number);", workingCaskDesk);

                // The returned object carries the Id, DeviceId and Number that were inserted.
                return workingCaskDesk;
            });
        }

        /// <summary>
        /// Fills the movement's Id, DeviceId and SystemEntryDate on the passed object, then inserts
        /// it. Returns true when a row was written.
        /// </summary>
        public  bool WorkingCaskDeskMovementAdd(WorkingCashDeskMovements movement) {
            using var connection = InitConnection();
            var device_id = GetDeviceId();
            movement.Id = GetNextTableId(connection, device_id, nameof(WorkingCashDeskMovements));
            movement.DeviceId = device_id;
            movement.SystemEntryDate = DateTime.Now;
            return connection.Execute(@"INSERT INTO WorkingCashDeskMovements 
(Id,DeviceId,SystemEntryDate,WorkingCashDeskId,WorkingCashDeskDeviceId,Quantity,MovementType,Description) 
VALUES 
(@Id,@DeviceId,@SystemEntryDate,@WorkingCashDeskId,@WorkingCashDeskDeviceId,@Quantity,@MovementType,@Description);", movement) > 0;
        }

        /// <summary>
        /// Only Quantity, Description and MovementType change; the row is matched by Id and
        /// DeviceId. Returns false when no row matches.
        /// </summary>
        public  bool WorkingCaskDeskMovementUpdate(WorkingCashDeskMovements movement) {
            using var connection = InitConnection();
            return connection.Execute("UPDATE WorkingCashDeskMovements SET Quantity=@Quantity,Description=@Description,MovementType=@MovementType WHERE Id=@Id AND DeviceId=@DeviceId;", movement) > 0;
        }

        /// <summary>
        /// Deletes by Id and DeviceId and returns false when nothing matched.
        /// </summary>
        public  bool WorkingCaskDeskMovementDelete(WorkingCashDeskMovements movement ) {
            using var connection = InitConnection();
            return connection.Execute("DELETE FROM WorkingCashDeskMovements WHERE Id=@Id AND DeviceId=@DeviceId;", movement) > 0;
        }

        public  string BackupDatabase(string path = "") { 
            int deviceId = GetDeviceId();
            // With no cached organization an empty tax ID is passed. The device id is passed as
            // text, along with the optional target path.
            return BackupDatabase(DbPath, cacheService.Organization?.TaxID ?? string.Empty, $"{deviceId}", path);
        }

        public long GetDbSize() {
            return GetFileSize(DbPath); // return db size in byte(s)
        }

        /// <summary>
        /// Integer division truncates: 1,610,612,736 bytes (1.5 GiB) gives 1, and anything under 1
        /// GiB gives 0.
        /// </summary>
        public int ConvertByteToGigabyte(long bytes) {
            return (int)(bytes / (1024 * 1024 * 1024));
        }

        /// <summary>
        /// Divides by 1,048,576 and truncates, so 5,000,000 bytes gives 4.
        /// </summary>
        public int ConvertByteToMegabyte(long bytes) {
            return (int)(bytes / (1024 * 1024));
        }

        /// <summary>
        /// Cancels a pending document and frees its table in one transaction. Returns true when the
        /// header row was updated, and false when it was not found or an exception caused a
        /// rollback.
        /// </summary>
        public async Task<bool> CancelPendingDocumentAsync(DocumentHeader doc) {
            using var connection = InitConnection();

            await connection.OpenAsync().ConfigureAwait(false); // open connection
            using var transaction = connection.BeginTransaction();

            // These values are set on the caller's object before the update runs, so the object
            // shows Canceled even if the transaction is rolled back.
            doc.Status = DocumentStatus.Canceled;
            doc.SystemModifiedDate = DateTime.Now;

            try {
                // MarkAsClosed=1 removes the document from the open-document queries below.
                // MarkToUpdate=1 is set alongside the cancellation.
                var result = await connection.ExecuteAsync(@"UPDATE PendingDocumentHeader SET 
RevokeReason=@RevokeReason,Status=@Status,SystemModifiedDate=@SystemModifiedDate,MarkAsClosed=1,MarkToUpdate=1 
WHERE Id=@Id AND DeviceId=@DeviceId;", 
                    new { 
                        doc.Id, doc.DeviceId, doc.Status, doc.SystemModifiedDate, doc.RevokeReason
                    }, transaction).ConfigureAwait(false);

                // remove from open tables
                await connection.ExecuteAsync("DELETE FROM `OpenTable` WHERE DocId=@Id AND DocDeviceId=@DeviceId;", new { 
                    Id = doc.Id, DeviceId = doc.DeviceId 
                }, transaction).ConfigureAwait(false);

                // Commits even when no header row matched; the result count then makes the method
                // return false.
                transaction.Commit();
                return result > 0;
            }
            catch (Exception exDb) {
                log.LogException(exDb);
                transaction.Rollback();
            }
            return false;
        }

        /// <summary>
        /// Moves a pending document to another table. If the target table has no open document, the
        /// document's table reference is rewritten. If the target already holds this same document,
        /// nothing happens. If it holds a different open document, the moving document's lines are
        /// merged into it.
        /// </summary>
        public async Task ChangeDocumentTableAsync(int documentId, int documentDeviceId, int tableId, int tableDeviceId) {
            using var connection = InitConnection();
            var existing_doc = await connection.QueryFirstOrDefaultAsync<DocumentHeader>(@"SELECT * 
FROM PendingDocumentHeader h 
WHERE TableId=@Id AND TableDeviceId=@DeviceId AND COALESCE(MarkAsClosed, 0)=0;", new BaseEntity { 
                Id = tableId, DeviceId = tableDeviceId 
            }).ConfigureAwait(false);
            if (existing_doc != null) {
                if (existing_doc.Id == documentId && existing_doc.DeviceId == documentDeviceId) {
                    return;
                }

                // get existing lines
                var existing_lines = await connection.QueryAsync<DocumentLine>(@"SELECT * FROM PendingDocumentLine 
WHERE DocumentId=@Id AND DocumentDeviceId=@DeviceId;", new BaseEntity { 
                    Id = existing_doc.Id, DeviceId = existing_doc.DeviceId 
                }).ConfigureAwait(false);

                // Lines of the document being moved. They are loaded before any Ids change, so
                // their values still point at the source document.
                var doc = await connection.QueryAsync<DocumentLine>(@"SELECT * FROM PendingDocumentLine 
WHERE DocumentId=@Id AND DocumentDeviceId=@DeviceId;", new BaseEntity {
                    Id = documentId, DeviceId = documentDeviceId
                }).ConfigureAwait(false);
                if (doc != null) {
                    var device_id = GetDeviceId();
                    var nextId = GetNextTableId(connection, device_id, "PendingDocumentLine");

                    // update items ids for existing document
                    foreach(var line in doc) {
                        // Each moved line gets a fresh Id from the device's PendingDocumentLine
                        // sequence, e.g. nextId 40 and three lines give 41, 42 and 43, and is
                        // re-parented to the target document.
                        line.Id = ++nextId;
                        line.DeviceId = device_id;
                        line.DocumentId = existing_doc.Id;
                        line.DocumentDeviceId = existing_doc.DeviceId;
                    }

                    // combine all lines
                    existing_doc.DocumentLines = existing_lines.Concat(doc).ToList();
                    // Totals are recomputed over the existing lines plus the moved ones, so the
                    // header update below stores the merged Total, VATValue and AffectedValue.
                    existing_doc.UpdateTotalsSummary();

                    // Inserts the re-keyed copies without a transaction, so each of these writes
                    // stands on its own.
                    await AddPendingDocumentLine(doc, connection, null).ConfigureAwait(false); // add lines to the new table

                    // update pending document header
                    await connection.ExecuteAsync(@"UPDATE PendingDocumentHeader SET Total=@Total,VATValue=@VATValue,AffectedValue=@AffectedValue WHERE Id=@Id AND DeviceId=@DeviceId;", 
                        new {
                            existing_doc.Id, existing_doc.DeviceId, existing_doc.Total, existing_doc.VATValue, existing_doc.AffectedValue
                        }).ConfigureAwait(false);

                    // update current document
                    await connection.ExecuteAsync("UPDATE PendingDocumentHeader SET MarkAsClosed=1 WHERE Id=@Id AND DeviceId=@DeviceId;", new BaseEntity { 
                        Id = documentId, DeviceId = documentDeviceId 
                    }).ConfigureAwait(false);

                    // After merging, the source document is marked closed, so it no longer counts
                    // as open on any table.
                    return;
                }
            }
            else {
                // With no open document on the target table, only the table reference changes, and
                // MarkToUpdate is set.
                await connection.ExecuteAsync(@"UPDATE PendingDocumentHeader 
SET TableId=@tableId,TableDeviceId=@tableDeviceId,MarkToUpdate=1 
WHERE Id=@documentId AND DeviceId=@documentDeviceId;", new { 
    documentId, documentDeviceId, tableId, tableDeviceId 
}).ConfigureAwait(false);
            }
        }

        public IEnumerable<LicenseModule> GetLicenseModules() {
            using var connection = InitConnection();
            return connection.Query<LicenseModule>("SELECT * FROM LicenseModule;");
        }

        public LicenseStatus CheckLicenseModule(LicenceModuleType moduleType) {
            using var connection = InitConnection();
            // Takes the module row with the latest End value; module is null when the module type
            // has no row.
            var module = connection.QueryFirstOrDefault<LicenseModule>("SELECT * FROM LicenseModule WHERE ModuleId=@moduleType ORDER BY `End` DESC LIMIT 1;", new { moduleType });

            var org = GetCurrentOrganization(connection);
            // Without an organization, or with no license in the cache, every module is Invalid.
            // This overload reads the cache but never fills it.
            if (org == null || cacheService.License == null) {
                return LicenseStatus.Invalid;
            }

            // In training mode with this fixed tax ID, the module check returns Valid and skips
            // the delegated check.
            if (IntrainingMode && string.Equals(org.TaxID, "999999990")) {
                return LicenseStatus.Valid;
            }

            return CheckLicense(module, org);
        }

        public LicenseStatus CheckLicense() {
            using var connection = InitConnection();
            // Loads the license from the database only when the cache is empty and stores it in
            // the cache for later calls.
            cacheService.License ??= connection.QueryFirstOrDefault<License>("SELECT * FROM License;"); // sets license data to cache
            var org = GetCurrentOrganization(connection);
            if (org == null || cacheService.License == null) {
                return LicenseStatus.Invalid;
            }

            // The same training case yields Trial here, while the module check and the explicit
            // overload return Valid.
            if(IntrainingMode && string.Equals(org.TaxID, "999999990")) {
                return LicenseStatus.Trial;
            }

            LocalSettings localSettings = LocalSettingsGet(); // get saved install settings
            return CheckLicense(cacheService.License, org, localSettings);
        }

        /// <summary>
        /// Has no null checks of its own. The training shortcut reads organization.TaxID before
        /// delegating with the supplied license and settings.
        /// </summary>
        public LicenseStatus CheckLicense(Organization organization, License license, LocalSettings localSettings) {
            if (IntrainingMode && string.Equals(organization.TaxID, "999999990")) {
                return LicenseStatus.Valid;
            }

            return CheckLicense(license, organization, localSettings);
        }

        public bool CheckHash(string originalContent, string hash) {
            return VerifyHash(originalContent, hash);
        }

        /// <summary>
        /// Returns an empty string when billing can proceed, and otherwise a fixed error code
        /// naming the first unmet requirement.
        /// </summary>
        public  Task<string> CheckBillingRequirementsAsync(int numMaxDoc) {
            return Task.Run(() => {
                using var connection = InitConnection();
                var organization = connection.Query<Organization>("SELECT * FROM Organization;");
                if(organization == null) {
                    return "InvalidOrgnization";
                }
                // Take(2) stops after two rows: zero rows gives a count of 0 and several give 2,
                // and both fail without counting the whole table.
                if(organization.Take(2).Count() != 1) {
                    // one and only one organization should exist
                    return "InvalidNumberOfOrganizations";
                }

                var taxNumber = organization.FirstOrDefault().TaxID;
                if(!ValidateTaxRegistrationNumber(taxNumber, 175)) {
                    return "InvalidTaxRegistrationNumber";
                }

                // Training mode skips the billing-number checks, so only the organization and tax
                // number are validated there.
                if (!IntrainingMode) {
                    // check active national billing numbers
                    var billingNos = connection.Query<BillingNumber>(@"SELECT * FROM BillingNumber bn WHERE COALESCE(bn.DemoMode, 0) = 0 AND bn.IsActive = 1;");
                    if (billingNos == null || !billingNos.Any()) {
                        return "MissingBillingNumbers";
                    }
                    // At least one active, non-demo billing number must have a DocumentTypeId of 3
                    // or less; numbers for other types alone do not qualify.
                    if(!billingNos.Any(c => c.DocumentTypeId <= 3)) {
                        return "MissingBillingNumbers";
                    }
                }

                return string.Empty;
            });
        }

        /// <summary>
        /// In training mode the result is an already completed true, and no query runs.
        /// </summary>
        public Task<bool> CheckLastBillingDocumentAsync() {
            if (IntrainingMode) {
                return Task.FromResult(true);
            }
            return Task.Run(() => {
                using var connection = InitConnection();
                // get all billing numbers
                var billingNos = connection.Query<BillingNumber>(@"SELECT * FROM BillingNumber;");
                // For every billing number with a recorded last-document hash, that hash must
                // match some DocumentHeader.HashString. The first one with no match returns false;
                // numbers without a hash are skipped.
                foreach(var bill in billingNos) {
                    // get last document hash string
                    var hash = GetTheLastBillingDocumentHash(bill.Id);
                    if (!string.IsNullOrEmpty(hash)) {
                        // check if it exists in database
                        var count = connection.ExecuteScalar<int>("SELECT COUNT(*) FROM DocumentHeader WHERE HashString=@lastDocHash;", new { lastDocHash = hash });
                        if (count <= 0) {
                            return false; // tampered
                        }
                    }
                }
                return true;
            });
        }

        /// <summary>
        /// Counts documents on the table whose MarkAsClosed is 0 or null; canceled and merged
        /// documents have it set to 1 and are excluded.
        /// </summary>
        public async Task<bool> CheckTableHaveDocumentsAsync(int id, int deviceId) {
            using var connection = InitConnection();
            var count = await connection.ExecuteScalarAsync<int>(@"SELECT COUNT(1) FROM PendingDocumentHeader WHERE COALESCE(MarkAsClosed, 0) = 0 AND TableId=@id AND TableDeviceId=@deviceId;", new {
                id,
                deviceId
            }).ConfigureAwait(false);
            return count > 0;
        }

        /// <summary>
        /// Same open-document test as for one table, applied to every table whose RoomId and
        /// RoomDeviceId match; true when any table in the room has one.
        /// </summary>
        public async Task<bool> CheckRoomTablesHaveDocumentsAsync(int id, int deviceId) {
            using var connection = InitConnection();
            var count = await connection.ExecuteScalarAsync<int>(@"SELECT COUNT(1) FROM `Table` t 
INNER JOIN PendingDocumentHeader d ON d.TableId = t.Id AND d.TableDeviceId = t.DeviceId 
WHERE COALESCE(MarkAsClosed, 0) = 0 
AND t.RoomId = @id 
AND t.RoomDeviceId = @deviceId;", new {
    id,
    deviceId
}).ConfigureAwait(false);
            return count > 0;
        }

        /// <summary>
        /// Returns false when no user is cached. Returns true when the user's organization exists.
        /// When it does not, returns false only if the first user found with a different
        /// OrganizationId points at an organization that exists; otherwise true.
        /// </summary>
        public bool CheckUserOrganization() {
            var user = cacheService.CurrentUser;
            if (user == null)
                return false;
            using (var connection = InitConnection()) {
                var org = connection.QueryFirstOrDefault<Organization>("SELECT * FROM Organization WHERE Id=@id;", new { id = user.OrganizationId });
                if (org == null) {
                    // check if user have another organization
                    var org2 = connection.QueryFirstOrDefault<User>("SELECT * FROM User WHERE OrganizationId!=@id;", new { id = user.OrganizationId });
                    if (org2 != null) {
                        // check it exists
                        var count = connection.ExecuteScalar<int>("SELECT COUNT(1) FROM Organization WHERE Id=@id;", new { id = org2.OrganizationId });
                        if(count > 0) {
                            return false; // not allowed
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Closes a shift only once. A null shift or one that already has an EndDate gives false
        /// without touching the database. Otherwise EndDate is set to now on the passed object and
        /// the closing fields are saved.
        /// </summary>
        public async Task<bool> CloseWorkingCaskDeskAsync(WorkingCashDesk workingCashDesk) {
            if (workingCashDesk != null) {
                if (workingCashDesk.EndDate == null) {
                    // close shift
                    using var connection = InitConnection();
                    workingCashDesk.EndDate = DateTime.Now;
                    return await connection.ExecuteAsync(@"UPDATE WorkingCashDesk SET 
ClosingBalance=@ClosingBalance,Description=@Description,ProposedClosedBalance=@ProposedClosedBalance,EndDate=@EndDate,CountingInfo=@CountingInfo 
WHERE Id=@Id AND DeviceId=@DeviceId;", workingCashDesk).ConfigureAwait(false) > 0;
                }
            }

            return false;
        }

        public Guid ConvertAppCodeToGuid(string appCode) {
            // Convert.FromBase64String throws FormatException on invalid Base64, and the Guid
            // constructor throws ArgumentException unless the decoded array is exactly 16 bytes.
            return new Guid(Convert.FromBase64String(appCode));
        }

        /// <summary>
        /// Matches invoices by the covenant key stored inside the ExtraProperties JSON, using
        /// SQLite's json_extract on the Covenant.Id and Covenant.DeviceId paths.
        /// </summary>
        public IEnumerable<DocumentHeader> GetCovenantInvoices(int covenantId, int covenantDeviceId) {
            using var connection = InitConnection(false, true);
            return connection.Query<DocumentHeader>(@"SELECT * FROM DocumentHeader 
WHERE json_extract(ExtraProperties, '$.Covenant.Id') = @covenantId 
AND json_extract(ExtraProperties, '$.Covenant.DeviceId') = @covenantDeviceId;", new {
                covenantId,
                covenantDeviceId
            });
        }

        /// <summary>
        /// Joins the covenant's lines to products by product code, so a product listed on several
        /// lines of the covenant appears once per line.
        /// </summary>
        public async Task<IEnumerable<Product>> CovenantGetProductsListAsync(int covenantId, int covenantDeviceId) {
            using var connection = InitConnection();
            return await connection.QueryAsync<Product>(@"SELECT p.* FROM CovenantLine cl 
INNER JOIN Product p ON p.Code = cl.ProductCode 
WHERE cl.DocumentId=@covenantId AND cl.DocumentDeviceId=@covenantDeviceId;", new {
                covenantId,
                covenantDeviceId
            }).ConfigureAwait(false);
        }
    }
}
