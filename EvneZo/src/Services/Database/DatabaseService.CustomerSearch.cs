/*
 * Reads customer and supplier data: current-account balances before a date, a dated supplier
 * statement, customer and supplier lookups, self-billing lists, a decrypted supplier CSV export,
 * and a filtered, sorted, paged customer grid. The methods share no state beyond the class's
 * connections and do not call one another. Some open their own connection through InitConnection,
 * and the using declaration disposes it when the method ends. Others, including every customer
 * lookup and the grid query, run on the shared cacheConnection field. The two balance methods run
 * several scalar SUM queries one after another on a single connection and combine the totals by
 * subtraction.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using EvneZo.Interfaces;
using EvneZo.Models;
using Dapper;
using EvneZo.Infrastructure;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        #region current account
        /// <summary>
        /// Returns the balance of an associate.
        /// </summary>
        /// <param name="customerId">Customer Id</param>
        /// <param name="deviceId">Device id</param>
        /// <param name="start">Initial date</param>
        /// <returns>Decimal value of the associated's balance</returns>
        public async Task<decimal> GetCustomerCurrentAccountBalanceAsync(int customerId, int deviceId, DateTime start)
        {
            using DbConnection connection = InitConnection();
            // The first query adds up Total minus WithholdingValue (a null withholding counts as
            // 0) for the customer's TypeId 1 headers with Status 1, dated strictly before start,
            // whose billing number has SelfBillingIndicator 0. The outer COALESCE turns an empty
            // set into 0 rather than NULL.
            try
            {
                //balance before start date
                const string cmdInvoices = @"SELECT COALESCE(SUM(dh.Total - COALESCE(dh.WithholdingValue, 0)), 0) 
FROM DocumentHeader dh 
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId 
WHERE dh.CustomerId = @customerId AND dh.CustomerDeviceId = @deviceId AND bn.SelfBillingIndicator = 0 
AND dh.Status = 1 AND dh.TypeId = 1 AND dh.DocumentDate < @start;";
                // This sums TypeId 5 headers under the same customer, status, date and
                // self-billing rules. The inner join keeps only those with at least one line whose
                // AssociatedDocLineId points into a TypeId 1 document. DISTINCT in the subquery
                // yields each header once, so a header with several such lines is not multiplied
                // in the SUM. Withholding is not subtracted here.
                const string cmdCredits = @"SELECT COALESCE(SUM(dh.Total), 0) 
FROM DocumentHeader dh 
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId 
INNER JOIN ( 
    SELECT DISTINCT dh.Id, dh.DeviceId 
    FROM DocumentHeader dh 
    INNER JOIN DocumentLine dl ON dl.DocumentId = dh.Id AND dl.DocumentDeviceId = dh.DeviceId 
    INNER JOIN DocumentLine adl ON adl.Id = dl.AssociatedDocLineId AND adl.DeviceId = dl.AssociatedDocLineDeviceId 
    INNER JOIN DocumentHeader adh ON adh.Id = adl.DocumentId AND adh.DeviceId = adl.DocumentDeviceId 
    WHERE dh.CustomerId = @customerId AND dh.CustomerDeviceId = @deviceId 
    AND dh.DocumentDate < @start 
    AND dh.[Status] = 1 AND dh.TypeId = 5 
    AND adh.TypeId = 1 
) ad ON ad.Id = dh.Id AND ad.DeviceId = dh.DeviceId
WHERE dh.CustomerId = @customerId AND dh.CustomerDeviceId = @deviceId AND bn.SelfBillingIndicator = 0 
AND dh.Status = 1 AND dh.TypeId = 5 AND dh.DocumentDate < @start;";
                // TypeId 12 and 21 headers are summed net of withholding. There is no
                // BillingNumber join, so the SelfBillingIndicator filter does not apply to them.
                const string cmdReceipts = @"SELECT COALESCE(SUM(dh.Total - COALESCE(dh.WithholdingValue, 0)), 0) 
FROM DocumentHeader dh 
WHERE dh.CustomerId = @customerId AND dh.CustomerDeviceId = @deviceId 
AND dh.Status = 1 AND dh.TypeId IN (12, 21) AND dh.DocumentDate < @start;";
                // Payments come from CustomerPayment rather than DocumentHeader and skip rows
                // flagged Deleted. The date column is compared with the same strict "< @start".
                const string cmdPayments = @"SELECT COALESCE(SUM(cp.Total), 0) 
FROM CustomerPayment cp 
WHERE cp.CustomerId = @customerId AND cp.CustomerDeviceId = @deviceId AND cp.Deleted = 0 
AND cp.`Date` < @start;";
                // The four scalars run in sequence on the one connection, each awaited before the
                // next starts. Every query receives the same anonymous parameter object.
                decimal totalInvoices = await connection.ExecuteScalarAsync<decimal>(cmdInvoices, new { customerId, deviceId, start }).ConfigureAwait(false);
                decimal totalCredits = await connection.ExecuteScalarAsync<decimal>(cmdCredits, new { customerId, deviceId, start }).ConfigureAwait(false);
                decimal totalReceipts = await connection.ExecuteScalarAsync<decimal>(cmdReceipts, new { customerId, deviceId, start }).ConfigureAwait(false);
                decimal totalPayments = await connection.ExecuteScalarAsync<decimal>(cmdPayments, new { customerId, deviceId, start }).ConfigureAwait(false);
                // Example: totals of 500 from the first query, 120 from the second, 200 from the
                // third and 50 from the fourth give 500 - 120 - 200 - 50 = 130.
                return totalInvoices - totalCredits - totalReceipts - totalPayments;
            }
            catch (Exception ex)
            {
                // Any failure in the queries is logged here rather than thrown to the caller.
                log.LogException(ex);
                // default(decimal) is 0, the same result as a customer with no movements before
                // start.
                return default;
            }
        }

        /// <summary>
        /// Returns the Respective Current Account for a specific supplier.
        /// </summary>
        /// <param name="supplierId">Supplier Id</param>
        /// <param name="deviceId">Device id</param>
        /// <param name="start">Initial date</param>
        /// <param name="end">Final date</param>
        /// <returns>Collection of objects that represents the respective current account</returns>
        public async Task<IEnumerable<SupplierBalance>> GetSupplierCurrentAccountAsync(int supplierId, int deviceId, DateTime start, DateTime end)
        {
            using DbConnection connection = InitConnection(true);
            // The statement is built from two row sources joined by UNION, covering both ends
            // inclusively through BETWEEN @start AND @end. Each row fills either Debit or Credit
            // and sets 0 in the other.
            try
            {
                const string cmd = @"SELECT dh.DocumentDate AS 'Date', dh.TypeId
    , CONCAT(bn.Code, '/', dh.Number) AS 'Number'
    , 0.0 AS 'Debit'
    , dh.Total AS 'Credit'
    , dh.Id AS 'InternalDocId'
    , dh.DeviceId AS 'InternalDocDeviceId'
    , 0 AS 'SupplierDocId'
    , 0 AS 'SupplierDocDeviceId'
    , 0.0 AS 'MissingPayment'
FROM InternalDocumentHeader dh 
INNER JOIN InternalBillingNumber bn ON bn.Id = dh.BillingNumberId 
WHERE dh.SupplierId = @supplierId AND dh.SupplierDeviceId = @deviceId 
AND dh.Status = 1 AND dh.TypeId IN (3, 5) 
AND dh.DocumentDate BETWEEN @start AND @end
UNION
SELECT dh.DocumentDate AS 'Date', 0 AS 'TypeId'
    , dh.Code AS 'Number'
    , dh.Total AS 'Debit'
    , 0.0 AS 'Credit'
    , 0 AS 'InternalDocId'
    , 0 AS 'InternalDocDeviceId'
    , dh.Id AS 'SupplierDocId'
    , dh.DeviceId AS 'SupplierDocDeviceId'
    , dh.Total - COALESCE(ih.Total, 0) AS 'MissingPayment'
FROM SupplierDocument dh 
LEFT OUTER JOIN (
    SELECT l.AssociatedSupplierDocId, l.AssociatedSupplierDocDeviceId, SUM(l.UnitPrice * l.Quantity) AS 'Total'
    FROM InternalDocumentHeader h
    INNER JOIN InternalDocumentLine l ON l.DocumentId = h.Id AND l.documentDeviceId = h.DeviceId
    WHERE h.Status = 1
    GROUP BY l.AssociatedSupplierDocId, l.AssociatedSupplierDocDeviceId
) ih ON ih.AssociatedSupplierDocId = dh.Id AND ih.AssociatedSupplierDocDeviceId = dh.DeviceId
WHERE dh.SupplierId = @supplierId AND dh.SupplierDeviceId = @deviceId 
AND dh.Status = 1 AND dh.TypeId = 1 
AND dh.DocumentDate BETWEEN @start AND @end
; ";


                // The rows are ordered by Date in memory, after the query returns. UNION without
                // ALL drops rows that are identical in every column.
                return (await connection.QueryAsync<SupplierBalance>(cmd, new { supplierId, deviceId, start, end }).ConfigureAwait(false)).OrderBy(c => c.Date);
            }
            catch (Exception ex)
            {
                log.LogException(ex);
                // Unlike the balance methods, a failure here yields null, so callers must check
                // for null and not only for an empty sequence.
                return null;
            }
        }

        /// <summary>
        /// Returns the balance of an supplier.
        /// </summary>
        /// <param name="supplierId">Supplier Id</param>
        /// <param name="deviceId">Device id</param>
        /// <param name="start">Initial date</param>
        /// <returns>Decimal value of the associated's balance</returns>
        public async Task<decimal> GetSupplierCurrentAccountBalanceAsync(int supplierId, int deviceId, DateTime start)
        {
            using DbConnection connection = InitConnection();
            // The supplier balance before start is the SupplierDocument TypeId 1 total, minus the
            // InternalDocumentHeader TypeId 5 total, minus the InternalDocumentHeader TypeId 3
            // total. Every query requires Status 1 and a date strictly before start. No
            // withholding or self-billing filter is applied.
            try
            {
                //balance before start date
                const string cmdInvoices = @"SELECT COALESCE(SUM(dh.Total), 0) 
FROM SupplierDocument dh 
WHERE dh.SupplierId = @supplierId AND dh.SupplierDeviceId = @deviceId
AND dh.Status = 1 AND dh.TypeId = 1 AND dh.DocumentDate < @start;";
                const string cmdCredits = @"SELECT COALESCE(SUM(dh.Total), 0) 
FROM InternalDocumentHeader dh 
WHERE dh.SupplierId = @supplierId AND dh.SupplierDeviceId = @deviceId 
AND dh.Status = 1 AND dh.TypeId = 5 AND dh.DocumentDate < @start;";
                const string cmdReceipts = @"SELECT COALESCE(SUM(dh.Total), 0) 
FROM InternalDocumentHeader dh 
WHERE dh.SupplierId = @supplierId AND dh.SupplierDeviceId = @deviceId 
AND dh.Status = 1 AND dh.TypeId = 3 AND dh.DocumentDate < @start;";
                decimal totalInvoices = await connection.ExecuteScalarAsync<decimal>(cmdInvoices, new { supplierId, deviceId, start }).ConfigureAwait(false);
                decimal totalCredits = await connection.ExecuteScalarAsync<decimal>(cmdCredits, new { supplierId, deviceId, start }).ConfigureAwait(false);
                decimal totalReceipts = await connection.ExecuteScalarAsync<decimal>(cmdReceipts, new { supplierId, deviceId, start }).ConfigureAwait(false);
                // Example: 800 - 100 - 300 = 400. A negative value means the two internal totals
                // exceed the supplier documents.
                return totalInvoices - totalCredits - totalReceipts;
            }
            catch (Exception ex)
            {
                log.LogException(ex);
                // As in the customer balance, an error is logged and 0 is returned.
                return default;
            }
        }
        #endregion
        /// <summary>
        /// The whole lookup is delegated to DecryptCustomer with the same Id and DeviceId pair.
        /// </summary>
        public Customer GetCustomerById(int customerId, int deviceId) => DecryptCustomer(customerId, deviceId);
        /// <summary>
        /// Returns the customer represented by the tax Id encrypted.
        /// </summary>
        /// <param name="taxID">Encrypted tax Identification as the customers TaxRegistration property</param>
        /// <returns>Associated object</returns>
        public Customer GetCustomerByTaxId(string taxID)
        {
            // The argument is compared for exact equality with the stored TaxRegistrationNumber
            // and is not transformed first. Only active customers match. If none match,
            // QueryFirstOrDefault returns null, and if several match, the first row is returned.
            return cacheConnection.QueryFirstOrDefault<Customer>(@"SELECT * FROM Customer WHERE IsActive = 1 AND TaxRegistrationNumber=@taxID;", new { taxID });
        }
        public IEnumerable<Customer> GetCustomerByNumber(string number)
        {
            // Number is not treated as unique here: every active customer with that Number is
            // returned, and buffered: true materialises them before returning.
            return cacheConnection.Query<Customer>(@"SELECT * FROM Customer WHERE IsActive = 1 AND Number=@number;", new { number }, buffered: true);
        }

        public IEnumerable<Customer> GetCustomersBySelfBillingIndicator()
        {
            // Inactive customers are included, because no IsActive condition is applied.
            return cacheConnection.Query<Customer>(@"SELECT * FROM Customer WHERE SelfBillingIndicator = 1;", null, buffered: true);
        }
        public IEnumerable<Customer> GetCustomersBySelfBillingIndicator(DateTime start, DateTime end)
        {
            using DbConnection connection = InitConnection();
            // The customer list comes from cacheConnection, while the document query runs on the
            // connection opened above. The document query yields distinct Id and DeviceId pairs of
            // customers on self-billing series dated between start and end inclusive.
            IEnumerable<Customer> res = cacheConnection.Query<Customer>(@"SELECT * FROM Customer WHERE SelfBillingIndicator = 1;", null, buffered: true);
            IEnumerable<Customer> invoviceCustomers = connection.Query<Customer>(@"SELECT DISTINCT h.CustomerId AS 'Id', h.CustomerDeviceId AS 'DeviceId'
FROM DocumentHeader h 
INNER JOIN BillingNumber b ON b.Id = h.BillingNumberId
WHERE b.SelfBillingIndicator = 1
AND h.DocumentDate BETWEEN @start AND @end;", new { start, end }, buffered: true);
            // If no self-billing customer exists, res itself is returned, which may be empty. If
            // customers exist but no such documents fall in the range, an empty array is returned.
            if (res == null || !res.Any())
                return res;
            if (invoviceCustomers == null || !invoviceCustomers.Any())
                return Array.Empty<Customer>();

            List<Customer> result = new();
            foreach (Customer item in res)
            {
                // A customer is kept only when both Id and DeviceId match a document pair.
                // Example: customers (1,1) and (2,1) with document pairs (2,1) and (2,2) give just
                // (2,1). Each customer scans the whole document list.
                if (invoviceCustomers.Any(cd => cd.Id == item.Id && cd.DeviceId == item.DeviceId))
                    result.Add(item);
            }
            return result;
        }

        public IEnumerable<Supplier> GetSuppliersBySelfBillingIndicator()
        {
            // As with customers, this has no IsActive filter and returns every supplier flagged
            // for self-billing.
            return cacheConnection.Query<Supplier>(@"SELECT * FROM Supplier WHERE SelfBillingIndicator = 1;", null, buffered: true);
        }

        public async Task<IEnumerable<CsvSupplierLine>> GetCsvSupplierLineAsync()
        {
            using DbConnection connection = InitConnection();
            // The outer joins keep suppliers that have no Address or Contact row, leaving those
            // columns null. SupplierTaxID and Mobilephone are aliased to the names the row type
            // expects.
            IEnumerable<CsvSupplierLine> res = await connection.QueryAsync<CsvSupplierLine>(@"SELECT c.DeviceId, c.AddressDeviceId, c.Number, c.Name, c.SupplierTaxID AS 'TaxID',
a.DetailAddress AS 'Address', ct.Telephone, ct.Mobilephone AS 'MobilePhone', ct.Fax, ct.Email 
FROM Supplier c 
LEFT OUTER JOIN Address a ON a.Id = c.AddressId AND a.DeviceId = c.AddressDeviceId 
LEFT OUTER JOIN Contact ct ON ct.Id = c.ContactId AND ct.DeviceId = c.ContactDeviceId; ").ConfigureAwait(false);
            if (res != null && res.Any())
            {
                // The local settings are read once for the whole list. Devices maps a device id to
                // the password used to decrypt that device's data.
                LocalSettings localSettings = GetLocalSettings();
                foreach (var item in res)
                {
                    // Name and TaxID are decrypted with the password of the supplier's own
                    // DeviceId. If that device is unknown, the row is returned exactly as stored,
                    // including its address and contact fields.
                    if (localSettings.Devices.TryGetValue(item.DeviceId, out string devicePass))
                    {
                        item.Name = CryptoString.Decrypt(item.Name, devicePass);
                        item.TaxID = CryptoString.Decrypt(item.TaxID, devicePass);

                        // The address and the contact columns are all decrypted with the password
                        // found for AddressDeviceId. If that lookup fails, they stay as stored
                        // while Name and TaxID are already decrypted.
                        if (localSettings.Devices.TryGetValue(item.AddressDeviceId, out devicePass))
                        {
                            item.Address = CryptoString.Decrypt(item.Address, devicePass);
                            item.Telephone = CryptoString.Decrypt(item.Telephone, devicePass);
                            item.Mobilephone = CryptoString.Decrypt(item.Mobilephone, devicePass);
                            item.Fax = CryptoString.Decrypt(item.Fax, devicePass);
                            item.Email = CryptoString.Decrypt(item.Email, devicePass);
                        }
                    }
                }
            }
            // The same objects that were returned by QueryAsync are modified in place and
            // returned. An empty or null result skips decryption entirely.
            return res;
        }

        /// <summary>
        /// Collection of associated within device and range.
        /// </summary>
        /// <param name="filter">Any value to filter</param>
        /// <param name="skip">Start</param>
        /// <param name="take">End</param>
        /// <param name="filterDataGrid">Extra filters</param>
        /// <returns>Collection of associated</returns>
        public async Task<IList<CustomerViewModel>> GetCustomersAllAsync(string filter, int skip, int take, FilterDataGridCustomer filterDataGrid, string sortColumn, SortDirection sortDirection)
        {
            // The "1=1" condition lets every optional filter below be appended as "AND ..."
            // whether or not another filter came before it. Every appended fragment ends with a
            // space, so the next clause can follow directly.
            string cmd = @"SELECT * FROM Customer WHERE 1=1 ";
            // The free-text filter matches Name or TaxRegistrationNumber anywhere through
            // filterLike, or matches Number exactly. Example: "12" binds filterLike as "%12%" and
            // filter as "12".
            if (!string.IsNullOrWhiteSpace(filter)) cmd += @"AND (Name LIKE @filterLike OR TaxRegistrationNumber LIKE @filterLike OR Number=@filter) ";
            if (filterDataGrid is not null)
            {
                // A boolean column filter is added only when its value is set and its operator is
                // Equal or NotEqual. Any other operator value adds nothing.
                if (filterDataGrid.IsActive.HasValue)
                    switch (filterDataGrid.IsActiveFilter)
                    {
                        case FilterTypeBool.Equal:
                            cmd += @"AND IsActive=@IsActive ";
                            break;
                        case FilterTypeBool.NotEqual:
                            cmd += @"AND IsActive<>@IsActive ";
                            break;
                        default:
                            break;
                    }

                if (filterDataGrid.IsFavorite.HasValue)
                    switch (filterDataGrid.IsFavoriteFilter)
                    {
                        case FilterTypeBool.Equal:
                            cmd += @"AND IsFavorite=@IsFavorite ";
                            break;
                        case FilterTypeBool.NotEqual:
                            cmd += @"AND IsFavorite<>@IsFavorite ";
                            break;
                        default:
                            break;
                    }
                // Each text column filter is skipped when its value is blank. StartWidth, EndWidth
                // and Contains wrap the bound value with '%' in SQL through CONCAT, so the value
                // itself stays a parameter. Equal and NotEqual compare it directly, and any other
                // operator adds nothing.
                if (!string.IsNullOrWhiteSpace(filterDataGrid.Name))
                    switch (filterDataGrid.NameFilter)
                    {
                        case FilterTypeString.StartWidth:
                            cmd += @"AND Name LIKE CONCAT(@Name, '%') ";
                            break;
                        case FilterTypeString.EndWidth:
                            cmd += @"AND Name LIKE CONCAT('%', @Name) ";
                            break;
                        case FilterTypeString.Contains:
                            cmd += @"AND Name LIKE CONCAT('%', @Name, '%') ";
                            break;
                        case FilterTypeString.Equal:
                            cmd += @"AND Name=@Name ";
                            break;
                        case FilterTypeString.NotEqual:
                            cmd += @"AND Name<>@Name ";
                            break;
                        default:
                            break;
                    }

                if (!string.IsNullOrWhiteSpace(filterDataGrid.TaxRegistrationNumber))
                    switch (filterDataGrid.TaxRegistrationNumberFilter)
                    {
                        case FilterTypeString.StartWidth:
                            cmd += @"AND TaxRegistrationNumber LIKE CONCAT(@TaxRegistrationNumber, '%') ";
                            break;
                        case FilterTypeString.EndWidth:
                            cmd += @"AND TaxRegistrationNumber LIKE CONCAT('%', @TaxRegistrationNumber) ";
                            break;
                        case FilterTypeString.Contains:
                            cmd += @"AND TaxRegistrationNumber LIKE CONCAT('%', @TaxRegistrationNumber, '%') ";
                            break;
                        case FilterTypeString.Equal:
                            cmd += @"AND TaxRegistrationNumber=@TaxRegistrationNumber ";
                            break;
                        case FilterTypeString.NotEqual:
                            cmd += @"AND TaxRegistrationNumber<>@TaxRegistrationNumber ";
                            break;
                        default:
                            break;
                    }
                if (!string.IsNullOrWhiteSpace(filterDataGrid.Number))
                    switch (filterDataGrid.NumberFilter)
                    {
                        case FilterTypeString.StartWidth:
                            cmd += @"AND Number LIKE CONCAT(@Number, '%') ";
                            break;
                        case FilterTypeString.EndWidth:
                            cmd += @"AND Number LIKE CONCAT('%', @Number) ";
                            break;
                        case FilterTypeString.Contains:
                            cmd += @"AND Number LIKE CONCAT('%', @Number, '%') ";
                            break;
                        case FilterTypeString.Equal:
                            cmd += @"AND Number=@Number ";
                            break;
                        case FilterTypeString.NotEqual:
                            cmd += @"AND Number<>@Number ";
                            break;
                        default:
                            break;
                    }

                if (!string.IsNullOrWhiteSpace(filterDataGrid.Email))
                    switch (filterDataGrid.EmailFilter)
                    {
                        case FilterTypeString.StartWidth:
                            cmd += @"AND Email LIKE CONCAT(@Email, '%') ";
                            break;
                        case FilterTypeString.EndWidth:
                            cmd += @"AND Email LIKE CONCAT('%', @Email) ";
                            break;
                        case FilterTypeString.Contains:
                            cmd += @"AND Email LIKE CONCAT('%', @Email, '%') ";
                            break;
                        case FilterTypeString.Equal:
                            cmd += @"AND Email=@Email ";
                            break;
                        case FilterTypeString.NotEqual:
                            cmd += @"AND Email<>@Email ";
                            break;
                        default:
                            break;
                    }

                if (!string.IsNullOrWhiteSpace(filterDataGrid.MobilePhone))
                    switch (filterDataGrid.MobilePhoneFilter)
                    {
                        case FilterTypeString.StartWidth:
                            cmd += @"AND MobilePhone LIKE CONCAT(@MobilePhone, '%') ";
                            break;
                        case FilterTypeString.EndWidth:
                            cmd += @"AND MobilePhone LIKE CONCAT('%', @MobilePhone) ";
                            break;
                        case FilterTypeString.Contains:
                            cmd += @"AND MobilePhone LIKE CONCAT('%', @MobilePhone, '%') ";
                            break;
                        case FilterTypeString.Equal:
                            cmd += @"AND MobilePhone=@MobilePhone ";
                            break;
                        case FilterTypeString.NotEqual:
                            cmd += @"AND MobilePhone<>@MobilePhone ";
                            break;
                        default:
                            break;
                    }

                if (!string.IsNullOrWhiteSpace(filterDataGrid.Telephone))
                    switch (filterDataGrid.TelephoneFilter)
                    {
                        case FilterTypeString.StartWidth:
                            cmd += @"AND Telephone LIKE CONCAT(@Telephone, '%') ";
                            break;
                        case FilterTypeString.EndWidth:
                            cmd += @"AND Telephone LIKE CONCAT('%', @Telephone) ";
                            break;
                        case FilterTypeString.Contains:
                            cmd += @"AND Telephone LIKE CONCAT('%', @Telephone, '%') ";
                            break;
                        case FilterTypeString.Equal:
                            cmd += @"AND Telephone=@Telephone ";
                            break;
                        case FilterTypeString.NotEqual:
                            cmd += @"AND Telephone<>@Telephone ";
                            break;
                        default:
                            break;
                    }

                // Numeric filters apply only when a value is present. The operator picks one of
                // the six comparisons against the bound parameter, and any other operator adds
                // nothing.
                if (filterDataGrid.MaxCurrentAccount.HasValue)
                    switch (filterDataGrid.MaxCurrentAccountFilter)
                    {
                        case FilterType.LessThan:
                            cmd += $@"AND MaxCurrentAccount < @MaxCurrentAccount ";
                            break;
                        case FilterType.LessOrEqualThan:
                            cmd += $@"AND MaxCurrentAccount <= @MaxCurrentAccount ";
                            break;
                        case FilterType.GreaterThan:
                            cmd += $@"AND MaxCurrentAccount > @MaxCurrentAccount ";
                            break;
                        case FilterType.GreaterOrEqualThan:
                            cmd += $@"AND MaxCurrentAccount >= @MaxCurrentAccount ";
                            break;
                        case FilterType.Equal:
                            cmd += $@"AND MaxCurrentAccount = @MaxCurrentAccount ";
                            break;
                        case FilterType.NotEqual:
                            cmd += $@"AND MaxCurrentAccount <> @MaxCurrentAccount ";
                            break;
                        default:
                            break;
                    }

                if (filterDataGrid.DiscountPercent.HasValue)
                    switch (filterDataGrid.DiscountPercentFilter)
                    {
                        case FilterType.LessThan:
                            cmd += $@"AND DiscountPercent < @DiscountPercent ";
                            break;
                        case FilterType.LessOrEqualThan:
                            cmd += $@"AND DiscountPercent <= @DiscountPercent ";
                            break;
                        case FilterType.GreaterThan:
                            cmd += $@"AND DiscountPercent > @DiscountPercent ";
                            break;
                        case FilterType.GreaterOrEqualThan:
                            cmd += $@"AND DiscountPercent >= @DiscountPercent ";
                            break;
                        case FilterType.Equal:
                            cmd += $@"AND DiscountPercent = @DiscountPercent ";
                            break;
                        case FilterType.NotEqual:
                            cmd += $@"AND DiscountPercent <> @DiscountPercent ";
                            break;
                        default:
                            break;
                    }
            }
            // sortColumn is pasted into the SQL text, so it is used only when the direction is not
            // NONE and every character is a letter, digit or underscore. Any other input falls
            // back to the default ordering below.
            if (sortDirection != SortDirection.NONE && !string.IsNullOrWhiteSpace(sortColumn) && sortColumn.All(ch => char.IsLetterOrDigit(ch) || ch == '_'))
            {
                // When OrderNumberAsInt is set, Number is cast to an integer for sorting. Example:
                // text order gives "1", "10", "2", while the cast gives 1, 2, 10. This applies
                // only when the requested column is Number, compared case-insensitively.
                if (filterDataGrid?.OrderNumberAsInt == true && sortColumn.Equals("Number", StringComparison.OrdinalIgnoreCase))
                    cmd += "ORDER BY CAST(Number AS INT) ";
                else cmd += $"ORDER BY {sortColumn} ";

                // Only DESC is written out, so every other direction sorts ascending by default.
                if (sortDirection == SortDirection.DESC)
                    cmd += "DESC ";
            }
            else
            {
                // With no usable sort, favourites come first (IsFavorite DESC), then Number,
                // optionally cast to an integer as above, then Name as a tiebreaker.
                if (filterDataGrid?.OrderNumberAsInt == true)
                    cmd += "ORDER BY IsFavorite DESC, CAST(Number AS INT),Name ";
                else cmd += "ORDER BY IsFavorite DESC,Number,Name ";
            }


            // "LIMIT @skip,@take" skips skip rows and returns at most take rows. Example: skip 20
            // and take 10 return rows 21 to 30 of the ordered result.
            cmd += @"LIMIT @skip,@take;";

            // Every parameter the builder might reference is supplied. Values come from
            // filterDataGrid through null-conditional access, so a null grid binds nulls that no
            // appended clause uses. AsList returns the buffered rows as an IList.
            return (await cacheConnection.QueryAsync<CustomerViewModel>(cmd, new
            {
                filter,
                filterLike = $"%{filter}%",
                IsActive = filterDataGrid?.IsActive,
                IsFavorite = filterDataGrid?.IsFavorite,
                Name = filterDataGrid?.Name,
                TaxRegistrationNumber = filterDataGrid?.TaxRegistrationNumber,
                Number = filterDataGrid?.Number,
                MaxCurrentAccount = filterDataGrid?.MaxCurrentAccount,
                DiscountPercent = filterDataGrid?.DiscountPercent,
                Email = filterDataGrid?.Email,
                MobilePhone = filterDataGrid?.MobilePhone,
                Telephone = filterDataGrid?.Telephone,
                skip,
                take
            }).ConfigureAwait(false)).AsList();
        }
    }
}
