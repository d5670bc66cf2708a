/*
 * Reads and writes banks, payment types, supplier current-account payments and internal documents
 * with Dapper, and each method opens its own connection through InitConnection. Rows are
 * identified by Id together with DeviceId. An Id of 0 marks a new record, which gets this device's
 * id and the next id from GetNextTableId for its table before it is inserted; banks, payment types
 * and payments also get the cached organization. The paged readers build one SQL template and
 * format it twice: once for the total count and once for the ordered, limited page.
 * UpdateInternalDocumentAsync saves and numbers internal documents, UpdateInternalDocumentPayAsync
 * links them to supplier documents and payments, and MoveStockInternalDocument turns them into
 * stock movements, which requires Status 1 and Integrated 0.
 */
using Dapper;
using Microsoft.Data.Sqlite;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Resources.Strings;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        #region Banks

        /// <summary>
        /// Id 0 marks a new bank: it is inserted with this device's id, the next free Bank id and
        /// the cached organization, and these values are written back onto the passed object so the
        /// caller sees the new key. Any other Id updates the row matching both Id and DeviceId.
        /// OrganizationId and DeviceId keep their stored values, and SQLite sets LastUpdateDate.
        /// </summary>
        public void UpdateBank(Bank bank)
        {
            using DbConnection connection = InitConnection();

            if (bank.Id == 0)
            {
                bank.DeviceId = GetDeviceId();
                bank.Id = GetNextTableId(connection, bank.DeviceId, "Bank");
                bank.OrganizationId = cacheService.Organization.Id;
                _ = connection.Execute(@"INSERT INTO Bank
(Id, DeviceId, OrganizationId, Name, IBAN, BIC_SWIFT, IsActive) 
VALUES 
(@Id, @DeviceId, @OrganizationId, @Name, @IBAN, @BIC_SWIFT, @IsActive);", bank);
            }
            else
            {
                _ = connection.Execute($@"UPDATE Bank SET
Name=@Name, IBAN=@IBAN, BIC_SWIFT=@BIC_SWIFT, IsActive=@IsActive, LastUpdateDate=CURRENT_TIMESTAMP
WHERE Id = @Id AND DeviceId = @DeviceId;", bank);
            }
        }

        /// <summary>
        /// No OrganizationId filter is applied, so banks of every organization are returned;
        /// onlyActive adds IsActive=1. Dapper's Query buffers rows by default, so the result stays
        /// usable after the connection is disposed at the end of the method.
        /// </summary>
        public IEnumerable<Bank> GetBanks(bool onlyActive)
        {
            using DbConnection connection = InitConnection();

            var sql = $"SELECT * FROM Bank ";
            if (onlyActive)
            {
                sql += $" WHERE IsActive=1 ";
            }

            return connection.Query<Bank>(sql);
        }

        #endregion Banks

        #region PaymentTypes

        /// <summary>
        /// Uses the same insert-or-update rule as UpdateBank. Id 0 gets the device id, the next
        /// PaymentType id and the cached organization before the insert; otherwise only Code and
        /// IsActive change on the row keyed by Id and DeviceId.
        /// </summary>
        public void UpdatePaymentType(PaymentType paymentType)
        {
            using DbConnection connection = InitConnection();

            if (paymentType.Id == 0)
            {
                paymentType.DeviceId = GetDeviceId();
                paymentType.Id = GetNextTableId(connection, paymentType.DeviceId, "PaymentType");
                paymentType.OrganizationId = cacheService.Organization.Id;
                _ = connection.Execute(@"INSERT INTO PaymentType
(Id, DeviceId, OrganizationId, Code, IsActive) 
VALUES 
(@Id, @DeviceId, @OrganizationId, @Code, @IsActive);", paymentType);
            }
            else
            {
                _ = connection.Execute($@"UPDATE PaymentType SET
Code=@Code, IsActive=@IsActive, LastUpdateDate=CURRENT_TIMESTAMP
WHERE Id = @Id AND DeviceId = @DeviceId;", paymentType);
            }
        }

        /// <summary>
        /// Works like GetBanks for payment types: there is no organization filter, and onlyActive
        /// keeps only rows with IsActive=1.
        /// </summary>
        public IEnumerable<PaymentType> GetPaymentType(bool onlyActive)
        {
            using DbConnection connection = InitConnection();

            var sql = $"SELECT * FROM PaymentType ";
            if (onlyActive)
            {
                sql += $" WHERE IsActive=1 ";
            }

            return connection.Query<PaymentType>(sql);
        }

        #endregion PaymentTypes

        #region CurrentAccount

        /// <summary>
        /// Id 0 inserts the payment with a new key from this device's CurrentAccountPayment
        /// sequence and the cached organization. Otherwise every column except the key and
        /// OrganizationId is overwritten, so the caller must pass the full current state; null
        /// properties are written as NULL.
        /// </summary>
        public void UpdateCurrentAccountPayment(CurrentAccountPayment currentAccountPayment)
        {
            using var connection = InitConnection();

            if (currentAccountPayment.Id == 0)
            {
                currentAccountPayment.DeviceId = GetDeviceId();
                currentAccountPayment.Id = GetNextTableId(connection, currentAccountPayment.DeviceId, "CurrentAccountPayment");
                currentAccountPayment.OrganizationId = cacheService.Organization.Id;

                _ = connection.Execute(@"INSERT INTO CurrentAccountPayment
(Id, DeviceId, OrganizationId, CustomerId, CustomerDeviceId, SupplierId, SupplierDeviceId, Description, Direction, Total
, Done, DoneDate, Document, DocumentDate, PaymentDate, BankId, BankDeviceId, PaymentTypeId, PaymentTypeDeviceId
, SupplierDocId, SupplierDocDeviceId, SupplierReceiptDocId, SupplierReceiptDocDeviceId) 
VALUES 
(@Id, @DeviceId, @OrganizationId, @CustomerId, @CustomerDeviceId, @SupplierId, @SupplierDeviceId, @Description, @Direction, @Total
, @Done, @DoneDate, @Document, @DocumentDate, @PaymentDate, @BankId, @BankDeviceId, @PaymentTypeId, @PaymentTypeDeviceId
, @SupplierDocId, @SupplierDocDeviceId, @SupplierReceiptDocId, @SupplierReceiptDocDeviceId);", currentAccountPayment);
            }
            else
            {
                _ = connection.Execute(@"UPDATE CurrentAccountPayment SET
CustomerId=@CustomerId, CustomerDeviceId=@CustomerDeviceId, SupplierId=@SupplierId, SupplierDeviceId=@SupplierDeviceId
, Description=@Description, Direction=@Direction, Total=@Total, Done=@Done, DoneDate=@DoneDate, Document=@Document
, DocumentDate=@DocumentDate, PaymentDate=@PaymentDate, BankId=@BankId, BankDeviceId=@BankDeviceId, PaymentTypeId=@PaymentTypeId
, PaymentTypeDeviceId=@PaymentTypeDeviceId, SupplierDocId=@SupplierDocId, SupplierDocDeviceId=@SupplierDocDeviceId
, SupplierReceiptDocId=@SupplierReceiptDocId, SupplierReceiptDocDeviceId=@SupplierReceiptDocDeviceId
, LastUpdateDate=CURRENT_TIMESTAMP
WHERE Id = @Id AND DeviceId = @DeviceId;", currentAccountPayment);
            }
        }

        /// <summary>
        /// Removes only the row keyed by Id and DeviceId. If no row matches, nothing changes and no
        /// error is raised.
        /// </summary>
        public void DeleteCurrentAccountPayment(CurrentAccountPayment payment)
        {
            using var connection = InitConnection();

            _ = connection.Execute("DELETE FROM CurrentAccountPayment WHERE Id=@Id AND DeviceId=@DeviceId;", payment);
        }

        /// <summary>
        /// Lists one supplier's outgoing payments that are still open (Done = 0) and not yet linked
        /// to a supplier receipt document, oldest PaymentDate first. Dapper sends Direction.Out as
        /// its underlying enum value.
        /// </summary>
        public IEnumerable<CurrentAccountPayment> GetCurrentAccountPayments(int supplierId, int supplierDeviceId)
        {
            using var connection = InitConnection();

            var sql = $@"SELECT * 
FROM CurrentAccountPayment 
WHERE 
    Direction=@direction 
    AND SupplierId=@supplierId AND SupplierDeviceId=@supplierDeviceId 
    AND Done = 0 
    AND SupplierReceiptDocId IS NULL 
ORDER BY PaymentDate ASC;";

            var parms = new DynamicParameters();
            parms.Add("@supplierId", supplierId);
            parms.Add("@supplierDeviceId", supplierDeviceId);
            parms.Add("@direction", Direction.Out);

            return connection.Query<CurrentAccountPayment>(sql, parms);
        }

        /// <summary>
        /// Runs on the thread pool and returns one page together with the total count for the same
        /// filter. The total comes from the template formatted with Count(Id) and empty blocks. The
        /// page comes from the template formatted with the column list and the blocks from
        /// CreateOrderByBlock, CreateSortBlock and CreateLimitOffsetBlock.
        /// </summary>
        public Task<PaggedData<CurrentAccountPayment>> GetCurrentAccountPayment(int skip, int take, FilterDataGridCurrentAccountPayment filter, string sortColumn = "", SortDirection sortDirection = SortDirection.NONE)
        {
            return Task.Run(() =>
            {
                using var connection = InitConnection();

                // The doubled braces survive interpolation as {0} to {3}, which string.Format
                // fills later. The supplier-document condition is decided here from the filter, so
                // the count query and the page query share it.
                var sql = $@"SELECT {{0}} 
FROM CurrentAccountPayment 
WHERE (PaymentDate BETWEEN @DateFrom AND @DateTo) 
    AND (Done IN @doneValues)
    {(filter.OnlyWithoutSupplierDocument ? " AND SupplierReceiptDocId IS NULL " : "")}
    {{1}} {{2}} {{3}};";

                var parms = new DynamicParameters();
                parms.Add("@SortColumn", sortColumn);
                parms.Add("@DateFrom", filter.BeginDate.Date);
                // BeginDate is cut to midnight and the end date is moved to 23:59 of its day. For
                // example, an end of 15:30 becomes 23:59:00 on the same day, so payments later on
                // the end date are included.
                parms.Add("@DateTo", filter.EndDate.Date.AddHours(23).AddMinutes(59));

                // Index 0 of YesNoTristateValues keeps both Done values, index 1 keeps only 0, and
                // any other selection keeps only 1. Dapper expands the int array into the IN list.
                if (filter.SelectedDoneValue == Datasource.Datasource.YesNoTristateValues[0])
                {
                    parms.Add("@doneValues", new int[] { 0, 1 });
                }
                else if (filter.SelectedDoneValue == Datasource.Datasource.YesNoTristateValues[1])
                {
                    parms.Add("@doneValues", new int[] { 0 });
                }
                else
                {
                    parms.Add("@doneValues", new int[] { 1 });
                }

                // The count is run without the limit block, so NumberOfRows covers every matching
                // row, not just the page of size take.
                var countSql = string.Format(sql, "Count(Id)", "", "", "");
                var total = connection.ExecuteScalar<int>(countSql, parms);

                sql = string.Format(sql, "Id,DeviceId,SupplierId,SupplierDeviceId,Total,Description,Document,DocumentDate,PaymentDate,BankId,BankDeviceId,\r\n" +
                    "PaymentTypeId,PaymentTypeDeviceId,SupplierDocId,SupplierDocDeviceId,SupplierReceiptDocId,SupplierReceiptDocDeviceId",
                    CreateOrderByBlock(sortDirection), CreateSortBlock(sortColumn, sortDirection), CreateLimitOffsetBlock(take, skip));
                var payments = connection.Query<CurrentAccountPayment>(sql, parms);

                return new PaggedData<CurrentAccountPayment> { NumberOfRows = total, Data = payments.ToList() };
            });
        }

        #endregion CurrentAccount

        #region InternalDocuments

        /// <summary>
        /// Returns a paged header list with the customer code and name, the user name and the
        /// billing number code. The inner join drops headers that have no matching
        /// InternalBillingNumber row, while a missing customer or user only leaves those names
        /// null.
        /// </summary>
        public Task<PaggedData<InternalDocumentHeader>> GetInternalDocumentHeaders(int skip
            , int take, FilterDataGridInternalDocument filter, string sortColumn = "", SortDirection sortDirection = SortDirection.NONE)
        {
            return Task.Run(() =>
            {
                using var connection = InitConnection();

                // Template positions: {0} takes the where conditions built below, {1} the select
                // list, and {2} to {4} the ordering and limit blocks. The status and integration
                // conditions are fixed at interpolation time; if both integration flags are set,
                // both conditions apply and no row can match.
                var baseSql = $@"SELECT {{1}}
FROM InternalDocumentHeader h
LEFT JOIN Customer c ON h.CustomerId=c.Id AND h.CustomerDeviceId=c.DeviceId
LEFT JOIN User u ON u.Id=h.CreatorUserId
INNER JOIN InternalBillingNumber i ON i.Id=h.BillingNumberId
WHERE 1=1 {{0}}
{(filter.showStatusOpen || filter.showStatusClosed || filter.showStatusCanceled ? " AND h.Status IN @Status " : "")}
{(filter.showOnlyIntegrated ? " AND h.Integrated=1 " : "")}
{(filter.showOnlyNotIntegrated ? " AND h.Integrated=0 " : "")}
{{2}} {{3}} {{4}}";

                var parms = new DynamicParameters();
                parms.Add("@SortColumn", sortColumn);
                var whereClause = string.Empty;

                // ClearDocumentNumber runs before DocumentNumber is read, and its return value is
                // discarded. An empty number adds no number condition.
                _ = filter.ClearDocumentNumber();

                if (!string.IsNullOrEmpty(filter.DocumentNumber))
                {
                    parms.Add("@number", filter.DocumentNumber);
                    whereClause += $" AND h.Number=@number ";
                }

                whereClause += $" AND h.DocumentDate BETWEEN @DateFrom AND @DateTo ";
                parms.Add("@DateFrom", filter.BeginDate.Date);
                parms.Add("@DateTo", filter.EndDate.Date.AddHours(23).AddMinutes(59));

                // Each status flag adds one code: showStatusOpen adds 0, showStatusClosed adds 1
                // and showStatusCanceled adds 2. @Status is added only when the list is non-empty,
                // matching the template, which has h.Status IN @Status only when one of these
                // flags is set.
                var status = new List<int>();

                if (filter.showStatusOpen)
                {
                    status.Add(0);
                }

                if (filter.showStatusClosed)
                {
                    status.Add(1);
                }

                if (filter.showStatusCanceled)
                {
                    status.Add(2);
                }

                if (status.Count > 0)
                {
                    parms.Add("@Status", status);
                }

                // Both queries use the same where clause and parameters, so the total matches the
                // set the page is taken from.
                var countSql = string.Format(baseSql, whereClause, "Count(h.Id) AS 'Total'", "", "", "");
                var total = connection.ExecuteScalar<int>(countSql, parms);

                var sql = string.Format(baseSql, whereClause, "h.*,c.Code AS 'CustomerCode',c.Name AS 'CustomerName',u.Name as 'UserName',i.Code AS 'BillingNumberCode'", 
                    CreateOrderByBlock(sortDirection), CreateSortBlock(sortColumn, sortDirection), CreateLimitOffsetBlock(take, skip));
                // Debug.WriteLine is compiled only into debug builds, so the page SQL is printed
                // there and not in release builds.
                System.Diagnostics.Debug.WriteLine(sql);

                return new PaggedData<InternalDocumentHeader> { NumberOfRows = total, Data = connection.Query<InternalDocumentHeader>(sql, parms).ToList() };
            });
        }

        /// <summary>
        /// Returns null when no header has this Id and DeviceId; otherwise it attaches the header's
        /// lines and its supplier. The supplier is read through cacheConnection, not the connection
        /// opened here, using the header's SupplierId and SupplierDeviceId.
        /// </summary>
        public Task<InternalDocumentHeader?> GetInternalDocumentHeader(int id, int deviceId)
        {
            return Task.Run<InternalDocumentHeader?>(() =>
            {
                using var connection = InitConnection();

                var sql = "SELECT * FROM InternalDocumentHeader WHERE Id = @id AND DeviceId = @deviceId; ";
                var header = connection.QueryFirstOrDefault<InternalDocumentHeader>(sql, new { id, deviceId });
                if (header is null)
                {
                    return header;
                }

                header.Lines = connection.Query<InternalDocumentLine>("SELECT * FROM InternalDocumentLine WHERE DocumentId = @id AND DocumentDeviceId = @deviceId;"
                    , new { id, deviceId });
                header.Supplier = cacheConnection.QueryFirstOrDefault<Supplier>("SELECT * FROM Supplier WHERE DeviceId = @deviceId AND Id = @id;"
                    , new { deviceId = header.SupplierDeviceId, id = header.SupplierId });
                return header;
            });
        }


        /// <summary>
        /// Saves a document and its lines in one transaction. It returns an empty string on success
        /// and a localized message otherwise. Id above 0 updates the existing header and lines by
        /// key; otherwise the document is numbered and inserted, and any exception rolls back every
        /// statement together.
        /// </summary>
        public async Task<string> UpdateInternalDocumentAsync(InternalDocumentHeader document)
        {
            using var connection = InitConnection();

            // The connection must be open before BeginTransaction can be called.
            await connection.OpenAsync().ConfigureAwait(false);

            using var transaction = connection.BeginTransaction();

            try
            {
                //calculate next billing date
                if (document.BillingNumber.DocumentTypeId == InternalDocumentType.AV && document.RevenueDays > 0)
                {
                    // NextBillingDate is computed only for AV documents with positive RevenueDays;
                    // other documents keep the value they already carry.
                    document.NextBillingDate = InternalDocumentHeader.CalculateNextBillingDate(document.RevenueDays, document.DocumentDate);                        
                }

                if (document.Id > 0)
                {
                    await connection.ExecuteAsync(@"UPDATE InternalDocumentHeader SET 
    AffectedValue=@AffectedValue,CustomerDeviceId=@CustomerDeviceId,CustomerId=@CustomerId,DecimalPlaces=@DecimalPlaces,Discount=@Discount
    , DocumentDate=@DocumentDate,DocumentDescription=@DocumentDescription,IsTaxIncluded=@IsTaxIncluded,Number=@Number,Status=@Status
    , SupplierDeviceId=@SupplierDeviceId,SupplierId=@SupplierId,Total=@Total,VATValue=@VATValue,RevenueDays=@RevenueDays
WHERE Id=@Id AND DeviceId=@DeviceId;", document, transaction).ConfigureAwait(false);

                    // Dapper runs this statement once for each item in document.Lines, matching
                    // each line by its own Id and DeviceId inside the transaction. A line with no
                    // stored row updates nothing.
                    await connection.ExecuteAsync(@"UPDATE InternalDocumentLine SET 
    Description=@Description,Discount=@Discount,Discount2=@Discount2,DocumentDeviceId=@DocumentDeviceId,DocumentId=@DocumentId
    , LineDate=@LineDate,ProductCode=@ProductCode,ProductDeviceId=@ProductDeviceId,ProductId=@ProductId,ProductName=@ProductName
    , Quantity=@Quantity,UnitPrice=@UnitPrice,VATPercentage=@VATPercentage,VatsHistoryId=@VatsHistoryId
    , AssociatedSupplierDocId=@AssociatedSupplierDocId,AssociatedSupplierDocDeviceId=@AssociatedSupplierDocDeviceId
WHERE Id=@Id AND DeviceId=@DeviceId;", document.Lines, transaction).ConfigureAwait(false);
                }
                else
                {
                    // SystemEntryDate is stamped before the last-document check so that it can be
                    // compared with the previous document's entry time.
                    document.SystemEntryDate = DateTime.Now;

                    // Reads the highest-numbered document of the same billing number inside the
                    // transaction. Its number, document date and entry time decide the new number
                    // and whether the save is allowed.
                    var last = await connection.QueryFirstOrDefaultAsync<InternalDocumentHeader>(
                        "SELECT DocumentDate,SystemEntryDate,Number " +
                        "FROM InternalDocumentHeader " +
                        "WHERE BillingNumberId=@BillingNumberId " +
                        "ORDER BY Number DESC LIMIT 1;"
                        , new { document.BillingNumberId }, transaction).ConfigureAwait(false);
                    // When the series has no previous document, a placeholder with Number 0 is
                    // used, so the first document of a billing number gets number 1.
                    if(last == null)
                    {
                        last = new()
                        {
                            Number = 0
                        };
                    }

                    // A new document may not be dated before the last one in its series, nor
                    // entered earlier than it; either case returns a message carrying the blocking
                    // date. Nothing has been written yet, so returning here leaves the database
                    // unchanged.
                    if (last.DocumentDate > document.DocumentDate)
                    {
                        return string.Format(CultureInfo.CurrentCulture, AppResources.MinDocumentDate, last.DocumentDate);
                    }

                    if (last.SystemEntryDate > document.SystemEntryDate)
                    {
                        return string.Format(CultureInfo.CurrentCulture, AppResources.MinDocumentDate, last.SystemEntryDate);
                    }

                    // The number follows the last one in the series: if the last document is 41,
                    // this one becomes 42.
                    document.Number = last.Number + 1;
                    document.CreatorUserId = cacheService.CurrentUser.UserId;

                    document.DeviceId = GetDeviceId();
                    // The header key is taken inside the transaction from this device's
                    // InternalDocumentHeader sequence.
                    document.Id = await GetNextTableIdAsync(connection, document.DeviceId, "InternalDocumentHeader", transaction).ConfigureAwait(false);

                    // Lines get consecutive ids starting at the value returned for
                    // InternalDocumentLine: the first line takes that value itself, the next one
                    // that value plus 1, and so on. Each line also takes the header key, creator,
                    // device and document date.
                    var lineId = await GetNextTableIdAsync(connection, document.DeviceId, "InternalDocumentLine", transaction).ConfigureAwait(false);
                    foreach (var line in document.Lines)
                    {
                        line.DocumentId = document.Id;
                        line.DocumentDeviceId = document.DeviceId;
                        line.UserId = document.CreatorUserId;
                        line.DeviceId = document.DeviceId;
                        line.Id = lineId++;
                        line.LineDate = document.DocumentDate;
                    }

                    // The header is inserted before its lines, and both inserts run in the
                    // transaction, so a failure in either leaves neither in the database. Dapper
                    // inserts one row per line.
                    await connection.ExecuteAsync(@"INSERT INTO InternalDocumentHeader 
(Id,DeviceId,AffectedValue,BillingNumberId,CreatorUserId,CustomerDeviceId,CustomerId,DecimalPlaces,Discount
,DocumentDate,DocumentDescription,IsTaxIncluded,Number,OrganizationId,Status
,SupplierDeviceId,SupplierId,Total,TypeId,VATValue,RevenueDays) 
VALUES 
(@Id,@DeviceId,@AffectedValue,@BillingNumberId,@CreatorUserId,@CustomerDeviceId,@CustomerId,@DecimalPlaces,@Discount
,@DocumentDate,@DocumentDescription,@IsTaxIncluded,@Number,@OrganizationId,@Status
,@SupplierDeviceId,@SupplierId,@Total,@TypeId,@VATValue,@RevenueDays);", document, transaction).ConfigureAwait(false);

                    await connection.ExecuteAsync(@"INSERT INTO InternalDocumentLine 
(Id,DeviceId,Description,Discount,Discount2,DocumentDeviceId,DocumentId,LineDate
, ProductCode,ProductDeviceId,ProductId,ProductName,Quantity,UnitPrice
, VATPercentage,VatsHistoryId,UserId
, AssociatedSupplierDocId,AssociatedSupplierDocDeviceId) 
VALUES 
(@Id,@DeviceId,@Description,@Discount,@Discount2,@DocumentDeviceId,@DocumentId,@LineDate
, @ProductCode,@ProductDeviceId,@ProductId,@ProductName,@Quantity,@UnitPrice
, @VATPercentage,@VatsHistoryId,@UserId
, @AssociatedSupplierDocId,@AssociatedSupplierDocDeviceId);", document.Lines, transaction).ConfigureAwait(false);
                }

                transaction.Commit();

                return string.Empty;
            }
            catch (Exception ex)
            {
                // Any exception is logged and the transaction rolled back. The method then falls
                // through to return CannotSaveDocument instead of rethrowing.
                log.LogException(ex);
                transaction.Rollback();
            }

            return AppResources.CannotSaveDocument;
        }

        /// <summary>
        /// Applies internal document lines to their supplier documents and marks payments as done,
        /// all in one transaction. Errors are logged and rolled back but not rethrown, so the
        /// method completes normally either way.
        /// </summary>
        public async Task UpdateInternalDocumentPayAsync(IEnumerable<InternalDocumentLine> lines, IEnumerable<CurrentAccountPayment> payments)
        {
            using var connection = InitConnection();

            await connection.OpenAsync().ConfigureAwait(false);

            using var transaction = connection.BeginTransaction();

            try
            {
                foreach (var line in lines)
                {
                    // Only lines linked to a supplier document change it. ReceiptTotal grows by
                    // the line's UnitPrice less its Discount percentage; for example, UnitPrice
                    // 100 with Discount 10 adds 100 × 0.9 = 90.
                    if (line.AssociatedSupplierDocId > 0)
                    {
                        await connection.ExecuteAsync("UPDATE SupplierDocument SET ReceiptTotal=ReceiptTotal + @UnitPrice * (1 - @Discount * 0.01) WHERE Id=@id AND DeviceId=@deviceId;",
                            new { id = line.AssociatedSupplierDocId, deviceId = line.AssociatedSupplierDocDeviceId, line.UnitPrice, line.Discount }, transaction).ConfigureAwait(false);
                    }
                }

                // Null or empty payments skip this step. Otherwise each payment row keyed by Id
                // and DeviceId gets its receipt document key and DoneDate from the object and Done
                // set to 1, which removes it from GetCurrentAccountPayments results.
                if (payments != null && payments.Any())
                {
                    _ = await connection.ExecuteAsync(@"UPDATE CurrentAccountPayment SET 
    SupplierReceiptDocId=@SupplierReceiptDocId, SupplierReceiptDocDeviceId=@SupplierReceiptDocDeviceId, Done = 1, DoneDate=@DoneDate 
WHERE Id=@Id AND DeviceId=@DeviceId;", payments, transaction).ConfigureAwait(false);
                }

                transaction.Commit();
            }
            catch (Exception ex)
            {
                log.LogException(ex);
                transaction.Rollback();
            }
        }

        /// <summary>
        /// Qualifies a document only when its header has Status 1 and Integrated 0 and at least one
        /// line has positive quantity. The transaction that saves the movements also sets
        /// Integrated to 1, so a repeated call finds no lines and does nothing.
        /// </summary>
        public async Task MoveStockInternalDocument(int id, int deviceId)
        {
            using var connection = InitConnection();

            var lines = await connection.QueryAsync<InternalDocumentLine>(@"SELECT l.* 
FROM InternalDocumentHeader h 
INNER JOIN InternalDocumentLine l ON h.Id=l.DocumentId AND h.DeviceId=l.DocumentDeviceId 
WHERE 
    h.Status = 1 
    AND h.Integrated = 0 
    AND h.Id=@id 
    AND h.DeviceId=@deviceId 
    AND l.Quantity > 0;", new { id, deviceId }).ConfigureAwait(false);

            if (lines != null && lines.Any())
            {
                // The header and its billing number are loaded to build each movement's document
                // code, date and user.
                var header = await connection.QueryFirstOrDefaultAsync<InternalDocumentHeader>("SELECT * FROM InternalDocumentHeader WHERE Id=@id AND DeviceId=@deviceId;", new { id, deviceId }).ConfigureAwait(false);
                header.BillingNumber = await connection.QueryFirstOrDefaultAsync<InternalBillingNumber>("SELECT * FROM InternalBillingNumber WHERE Id=@BillingNumberId;", new { header.BillingNumberId }).ConfigureAwait(false);

                // The net unit price applies both line discounts in turn, with a null Discount2
                // counted as 0: UnitPrice 100, Discount 10 and Discount2 5 give 100 × 0.9 × 0.95 =
                // 85.5. Only products whose own ChangeStock equals 1, or whose category's does
                // when the product's is null, produce movements.
                var data = connection.Query<BillingDocumentStockMovement>(@"SELECT p.MeasureUnitId, p.Id AS 'ProductId', p.DeviceId AS 'ProductDeviceId', dl.ProductCode, p.PurchasePrice,
dl.Quantity, dl.UnitPrice * (1 - dl.Discount * 0.01) * (1 - COALESCE(dl.Discount2, 0) * 0.01) AS 'UnitPrice', 
COALESCE(p.StockQuantity, 0) AS 'StockQuantity', p.ComposedStock 
FROM InternalDocumentHeader dh 
INNER JOIN InternalDocumentLine dl ON dl.DocumentId = dh.Id AND dl.DocumentDeviceId = dh.DeviceId 
INNER JOIN Product p ON p.Id=dl.ProductId AND p.DeviceId=dl.ProductDeviceId 
INNER JOIN ProductCategories pc ON pc.Id=p.CategoryId AND pc.DeviceId=p.CategoryDeviceId 
WHERE dh.Id > 0 AND dh.Id = @Id AND dh.DeviceId = @DeviceId AND dl.Quantity > 0 
AND COALESCE(p.ChangeStock, pc.ChangeStock) = 1;"
            , new BaseEntity() { Id = header.Id, DeviceId = header.DeviceId });

                // Movement ids continue from this document's deviceId sequence for
                // ProductStockMovement. The pre-increment below gives the first movement the
                // returned value plus 1.
                var lineId = GetNextTableId(connection, deviceId, "ProductStockMovement");
                var movements = new List<ProductStockMovement>();
                // data is a buffered list from Query, so lowering StockQuantity on later entries
                // carries into their own iterations. With stock 10 and two lines of 3 and 2 for
                // one product, the movements run from 10 to 7 and then from 7 to 5.
                foreach (var d in data)
                {
                    movements.Add(new ProductStockMovement()
                    {
                        Id = ++lineId,
                        DeviceId = deviceId,
                        BillingDocCode = $"{header.BillingNumber.Code} {header.TypeId}/{header.Number}",
                        Description = "Documento interno",
                        Date = header.DocumentDate,
                        ProductId = d.ProductId,
                        ProductDeviceId = d.ProductDeviceId,
                        ProductCode = d.ProductCode,
                        Quantity = d.Quantity,
                        SellingPrice = d.UnitPrice,
                        StartStock = d.StockQuantity,
                        Stock = d.StockQuantity - d.Quantity,
                        SystemDate = DateTime.Now,
                        UserId = header.CreatorUserId,
                        MovementType = StockMovementType.Out
                    });
                    // Later lines of the same product start from this line's result.
                    foreach (var same in data.Where(l => l.ProductId == d.ProductId && l.ProductDeviceId == d.ProductDeviceId)) same.StockQuantity -= d.Quantity;
                }

                // Dapper opens a closed connection only for the length of each call, but
                // BeginTransaction needs an open one, so the connection is opened here if needed.
                if (connection.State != System.Data.ConnectionState.Open)
                {
                    await connection.OpenAsync().ConfigureAwait(false);
                }
                var transaction = connection.BeginTransaction();
                // The movements and the Integrated flag are written in one transaction and
                // committed together.
                SaveStockMovements(movements, cacheService.Organization, connection, transaction);
                await connection.ExecuteAsync("UPDATE InternalDocumentHeader SET Integrated=1 WHERE Id=@id AND DeviceId=@deviceId;"
                    , new { id, deviceId }, transaction).ConfigureAwait(false);
                transaction.Commit();
            }
        }

        /// <summary>
        /// A customerId above 0 limits the result to that customer's headers by CustomerId and
        /// CustomerDeviceId. Zero or a negative value returns every header.
        /// </summary>
        public async Task<IEnumerable<InternalDocumentHeader>> GetInternalDocuments(int customerId, int customerDeviceId)
        {
            using var connection = InitConnection();

            var sql = "SELECT * FROM InternalDocumentHeader ";
            if (customerId > 0)
            {
                sql += "WHERE CustomerId=@customerId AND CustomerDeviceId=@customerDeviceId ";
            }
            return await connection.QueryAsync<InternalDocumentHeader>(sql, new { customerId, customerDeviceId }).ConfigureAwait(false);
        }

        #endregion InternalDocuments
    }
}
