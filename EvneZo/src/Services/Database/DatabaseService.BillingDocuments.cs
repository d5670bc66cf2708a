/*
 * Reads billing documents from the database through a connection opened per call by
 * InitConnection. It serves a semicolon-separated export of a document's lines, lookups of type-5
 * headers with unused value, a filtered and paged listing, the correction candidates (count and
 * page), per-series modification dates from other devices, and the amounts already settled against
 * a document. Header rows returned by the lookup, listing and correction queries pass through
 * DecryptDocuments before they leave. The settlement methods work in two steps: they read the
 * document's own lines, then subtract or add totals from headers whose lines point back at it
 * through AssociatedDocId and AssociatedDocDeviceId.
 */
using Dapper;
using Humanizer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EvneZo.Extensions;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        /// <summary>
        /// Writes one text row per line of the given document with five fields separated by ';':
        /// product code, name, quantity, discounted unit price and main barcode. There is no header
        /// row, and a document with no lines gives an empty string.
        /// </summary>
        public string GetBillingDocumentAsCsv(int documentId, int deviceId)
        {
            using var connection = InitConnection(true);
            StringBuilder builder = new();
            using (var command = connection.CreateCommand())
            {
                // Size and Color are appended to the name only when present, because CONCAT with a
                // NULL yields NULL and COALESCE turns that into ''. The price applies both
                // discounts in turn: UnitPrice 10, Discount 10 and Discount2 5 give 10 × 0.9 ×
                // 0.95 = 8.55. The inner join drops lines whose product row no longer matches.
                command.CommandText = @"SELECT dl.ProductCode, CONCAT(dl.ProductName, COALESCE(CONCAT(' ', dl.Size), ''), COALESCE(CONCAT(' ', dl.Color),'')) AS 'ProductName', 
dl.Quantity, dl.UnitPrice * (1 - dl.Discount*0.01) * (1 - COALESCE(dl.Discount2, 0)*0.01) AS 'UnitPrice', p.MainBarcode AS 'ProductBarcode' 
FROM DocumentLine dl 
INNER JOIN Product p ON p.Id=dl.ProductId AND p.DeviceId=dl.ProductDeviceId 
WHERE dl.DocumentId=@id AND dl.DocumentDeviceId=@deviceid;";
                command.AddParameterWithValue("@id", documentId);
                command.AddParameterWithValue("@deviceid", deviceId);

                using var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // StringBuilder.Append(decimal) formats with the current culture, so the
                    // decimal separator in quantity and price follows the thread's culture
                    // settings.
                    _ = builder.Append(reader.GetStringOrDefault(0)).Append(';').Append(reader.GetStringOrDefault(1)).Append(';')
                        .Append(reader.GetDecimalOrDefault(2)).Append(';').Append(reader.GetDecimalOrDefault(3)).Append(';')
                        .Append(reader.GetStringOrDefault(4)).AppendLine();
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Finds type-5 headers whose Total is still above CreditUsedValue, where a NULL counts as
        /// 0, newest DocumentDate first. A numeric filter such as "12" matches Number alone, so it
        /// can return headers from every series.
        /// </summary>
        public IEnumerable<DocumentHeader> GetBillingDocumentsCorrective(string filter)
        {
            using var connection = InitConnection(true);

            IEnumerable<DocumentHeader> headers = null;

            if (int.TryParse(filter, out int number))
            {
                string query = @"SELECT dh.* 
FROM DocumentHeader dh 
WHERE dh.TypeId = 5 
AND dh.Total > COALESCE(dh.CreditUsedValue, 0) 
AND dh.Number = @number 
ORDER BY DocumentDate DESC;";

                headers = connection.Query<DocumentHeader>(query, new { number });
            }
            else
            {
                // A non-numeric filter must equal the full composed label. For example, type code
                // "AB", series code "S1" and number 12 give "BD:AB S1/12".
                string query = @"SELECT dh.* FROM DocumentHeader dh 
INNER JOIN BillingDocumentType bdt ON bdt.Id = dh.TypeId 
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId 
WHERE dh.TypeId = 5 
AND dh.Total > COALESCE(dh.CreditUsedValue, 0) 
AND CONCAT('BD:', bdt.Code, ' ', bn.Code, '/', dh.Number) = @number 
ORDER BY DocumentDate DESC; ";
                headers = connection.Query<DocumentHeader>(query, new
                {
                    number = filter
                });
            }

            // Both branches assign headers, so ToArray always has a sequence to read.
            return DecryptDocuments(headers.ToArray(), false);
        }

        /// <summary>
        /// Builds the count query and the page query from the same joins and WHERE clause, so
        /// NumberOfRows is the total before paging. Text filters hold several values separated by
        /// ';', and a value of 0 or less in customerId, documentType or documentStatus leaves that
        /// filter out.
        /// </summary>
        public PaggedData<DocumentHeader> GetBillingDocumentsRange(int skip, int take, string filterNumber, string filterBillingNumber, string filterProducts, int customerId
            , int customerDeviceId, int documentType, int documentStatus, bool loadLines, string sortColumn, SortDirection sortDirection)
        {
            var result = new PaggedData<DocumentHeader>();
            var parameters = new DynamicParameters();
            parameters.Add("@skip", skip);
            parameters.Add("@take", take);

            using var connection = InitConnection();
            string query = "SELECT dh.* FROM DocumentHeader dh ";
            string queryCount = "SELECT COUNT(1) FROM DocumentHeader dh ";
            string innerJoins = string.Empty;
            string whereClause = "WHERE 1=1 ";


            if (!string.IsNullOrWhiteSpace(filterNumber))
            {
                // Each value gets its own numbered parameter inside one OR group. "10;11" becomes
                // (dh.Number = @filterNumber0 OR dh.Number = @filterNumber1 ). An empty piece, as
                // in "10;", is still compared as an empty string.
                string[] filterNumbers = filterNumber.Split(';');

                whereClause += "AND (dh.Number = @filterNumber0 ";
                parameters.Add("@filterNumber0", filterNumbers[0]);

                if (filterNumbers.Length > 1)
                {
                    for (int i = 1; i < filterNumbers.Length; i++)
                    {
                        whereClause += $"OR dh.Number = @filterNumber{i} ";
                        parameters.Add($"@filterNumber{i}", filterNumbers[i]);
                    }
                }

                whereClause += ")";
            }

            if (!string.IsNullOrWhiteSpace(filterBillingNumber))
            {
                // Billing numbers match by prefix, because '%' is appended to each value. "A;B"
                // matches codes that start with A or B, and a '%' or '_' typed in a value also
                // acts as a LIKE wildcard.
                string[] filterBillingNumbers = filterBillingNumber.Split(';');

                innerJoins += "INNER JOIN BillingNumber b ON b.Id = dh.BillingNumberId ";
                whereClause += "AND (b.Code LIKE @filterBillingNumber0 ";
                parameters.Add("@filterBillingNumber0", filterBillingNumbers[0] + '%');

                if (filterBillingNumbers.Length > 1)
                {
                    for (int i = 1; i < filterBillingNumbers.Length; i++)
                    {
                        whereClause += $"OR b.Code LIKE @filterBillingNumber{i} ";
                        parameters.Add($"@filterBillingNumber{i}", filterBillingNumbers[i] + '%');
                    }
                }

                whereClause += ")";
            }

            if (!string.IsNullOrWhiteSpace(filterProducts))
            {
                innerJoins += "INNER JOIN DocumentLine dl ON dl.DocumentId = dh.Id AND dl.DocumentDeviceId = dh.DeviceId ";
                whereClause += "AND dl.ProductCode = @filterProducts ";
                parameters.Add("@filterProducts", filterProducts);
            }

            // customerDeviceId only takes effect together with a positive customerId, because a
            // customer is identified by the pair.
            if (customerId > 0)
            {
                whereClause += "AND dh.CustomerId = @customerId AND dh.CustomerDeviceId = @customerDeviceId ";
                parameters.Add("@customerId", customerId);
                parameters.Add("@customerDeviceId", customerDeviceId);
            }

            if (documentType > 0)
            {
                whereClause += "AND dh.TypeId = @documentType ";
                parameters.Add("@documentType", documentType);
            }

            if (documentStatus > 0)
            {
                whereClause += " AND dh.Status = @documentStatus ";
                parameters.Add("@documentStatus", documentStatus);
            }

            query += innerJoins + whereClause;
            queryCount += innerJoins + whereClause;

            // The column name is concatenated into the SQL, so it is used only when every
            // character is a letter, digit, '_' or '.'. "dh.Total" passes, while anything with a
            // space or ';' falls back to dh.SystemEntryDate DESC. Any direction other than DESC
            // sorts ascending.
            if (sortDirection != SortDirection.NONE && !string.IsNullOrWhiteSpace(sortColumn)
                && sortColumn.All(ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == '.'))
            {
                query += "ORDER BY " + sortColumn + " ";
                if (sortDirection == SortDirection.DESC)
                {
                    query += "DESC ";
                }
            }
            else
            {
                query += "ORDER BY dh.SystemEntryDate DESC ";
            }

            // LIMIT offset,count: skip rows are passed over and at most take rows come back. This
            // clause is appended only to the page query and never to the count query.
            query += "LIMIT @skip,@take; ";

            // The count runs first, and the page is fetched only when it is above zero. Otherwise
            // Data keeps whatever PaggedData sets as its default.
            result.NumberOfRows = connection.ExecuteScalar<int>(queryCount, parameters);

            if (result.NumberOfRows > 0)
            {
                result.Data = connection.Query<DocumentHeader>(query, parameters).ToList();

                // decipher documents
                _ = DecryptDocuments(result.Data.ToArray(), false);

                // loadLines brings each document's lines with it.
                if (loadLines)
                {
                    // Lines are read with one extra query per header on the same open connection,
                    // so the cost grows with take.
                    foreach (var document in result.Data)
                    {
                        // Saved lines carry no VatRegionId: it comes from the line's VAT, as in the
                        // other line readers.
                        document.DocumentLines = connection.Query<DocumentLine>("SELECT l.*, COALESCE(l.VatRegionId, v.RegionId) AS 'VatRegionId' FROM DocumentLine l " +
                            "LEFT OUTER JOIN VatHistory vh ON vh.Id = l.VatsHistoryId LEFT OUTER JOIN Vat v ON v.Id = vh.VatId " +
                            "WHERE l.DocumentId=@Id AND l.DocumentDeviceId=@DeviceId;", new { document.Id, document.DeviceId }).ToList();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Counts the rows that GetBillingDocumentsToCorrectRange pages through. The two methods
        /// must keep identical filters, or the page count will not match the data.
        /// </summary>
        public int GetBillingDocumentsToCorrectCount(string filter, DateTime start, DateTime end, bool? filterTax = null)
        {
            using var connection = InitConnection(false);

            // Only headers with Status 1 and TypeId up to 3 qualify, and only while Total exceeds
            // CorrectiveTotal. A NULL CorrectiveTotal makes that comparison unknown, so the row is
            // left out.
            string query = @"SELECT COUNT(1) FROM DocumentHeader dh WHERE dh.Status = 1 AND dh.TypeId <= 3 AND dh.Total > dh.CorrectiveTotal ";
            var parameters = new DynamicParameters();

            if (!string.IsNullOrWhiteSpace(filter))
            {
                query += "AND dh.Number = @filter ";
                parameters.Add("@filter", filter);
            }

            // A null filterTax applies no VAT filter. true keeps headers with VAT above zero, and
            // false keeps headers whose VAT is exactly zero.
            if (filterTax.HasValue)
            {
                if (filterTax == true)
                {
                    query += "AND dh.VATValue > 0 ";
                }

                if (filterTax == false)
                {
                    query += "AND dh.VATValue = 0 ";
                }
            }

            // The date range applies only when both bounds are set. If either is left at
            // default(DateTime), the dates are not filtered at all. BETWEEN includes both ends.
            if (start > DateTime.MinValue && end > DateTime.MinValue)
            {
                query += "AND dh.DocumentDate BETWEEN @start AND @end ";
                parameters.Add("@start", start);
                parameters.Add("@end", end);
            }

            return connection.ExecuteScalar<int>(query, parameters);
        }

        /// <summary>
        /// Returns one page of correction candidates, newest DocumentDate first, with each header's
        /// BillingNumber attached. It is never null, and an empty page is an empty list.
        /// </summary>
        public IList<DocumentHeader> GetBillingDocumentsToCorrectRange(int skip, int take, string filter, DateTime start, DateTime end, bool? filterTax = null)
        {
            using var connection = InitConnection(false);

            string query = @"SELECT dh.* FROM DocumentHeader dh WHERE dh.Status = 1 AND dh.TypeId <= 3 AND dh.Total > dh.CorrectiveTotal ";
            var parameters = new DynamicParameters();
            parameters.Add("@skip", skip);
            parameters.Add("@take", take);

            if (!string.IsNullOrWhiteSpace(filter))
            {
                query += "AND dh.Number = @filter ";
                parameters.Add("@filter", filter);
            }

            if (filterTax.HasValue)
            {
                if (filterTax == true)
                {
                    query += "AND dh.VATValue > 0 ";
                }

                if (filterTax == false)
                {
                    query += "AND dh.VATValue = 0 ";
                }
            }

            if (start > DateTime.MinValue && end > DateTime.MinValue)
            {
                query += "AND dh.DocumentDate BETWEEN @start AND @end ";
                parameters.Add("@start", start);
                parameters.Add("@end", end);
            }

            query += "ORDER BY dh.DocumentDate DESC LIMIT @skip,@take;";

            // Dapper's Query buffers its rows by default, so headers can be enumerated more than
            // once below.
            var headers = connection.Query<DocumentHeader>(query, parameters);
            if (headers != null && headers.Any())
            {
                // The whole BillingNumber table is loaded once per page and matched in memory,
                // instead of one query per header. A header without a match gets a null
                // BillingNumber.
                var billingNumbers = connection.Query<BillingNumber>("SELECT * FROM BillingNumber;");
                foreach (var doc in headers)
                {
                    doc.BillingNumber = billingNumbers.FirstOrDefault(b => b.Id == doc.BillingNumberId);
                }
            }

            headers = DecryptDocuments(headers, false);
            return headers == null ? Array.Empty<DocumentHeader>() : headers.ToList();
        }

        /// <summary>
        /// Returns one row per BillingNumberId with a modification date, read only from headers
        /// created on other devices. Rows whose DeviceId equals GetDeviceId() are excluded.
        /// </summary>
        public async Task<IEnumerable<BillingDocumentLastModifiedDate>> GetBillingDocumentLastModifiedDate()
        {
            using var source = InitConnection();

            int deviceId = GetDeviceId();
            return await source.QueryAsync<BillingDocumentLastModifiedDate>(@"SELECT dh.BillingNumberId, dh.SystemModifiedDate AS 'LastModifiedDate' FROM DocumentHeader dh WHERE dh.DeviceId <> @deviceId GROUP BY dh.BillingNumberId;",
                new { deviceId }).ConfigureAwait(false);
        }

        /// <summary>
        /// Same as the previous method, but it reads PendingDocumentHeader instead of
        /// DocumentHeader.
        /// </summary>
        public async Task<IEnumerable<BillingDocumentLastModifiedDate>> GetBillingWorkingDocumentLastModifiedDate()
        {
            using var source = InitConnection();

            int deviceId = GetDeviceId();
            return await source.QueryAsync<BillingDocumentLastModifiedDate>(@"SELECT dh.BillingNumberId, dh.SystemModifiedDate AS 'LastModifiedDate' FROM PendingDocumentHeader dh WHERE dh.DeviceId <> @deviceId GROUP BY dh.BillingNumberId;",
                new { deviceId }).ConfigureAwait(false);
        }

        /// <summary>
        /// Turns a document into one synthetic line per VAT and retention group. Each line has
        /// Quantity 1 and a UnitPrice equal to the group's amount still open. Example: a group
        /// totalling 100, with 30 in linked receipts and 20 in linked type-5 documents, yields
        /// UnitPrice 50.
        /// </summary>
        public async Task<IEnumerable<DocumentLine>> GetBillingDocumentPartialPayments(int documentId, int deviceId)
        {
            using var connection = InitConnection(true);

            InitBillingDocumentTypes(connection);

            // Only lines with positive quantity are read, and only from headers that have a Number
            // above zero and a HashString. When the price includes tax, each line is rounded to
            // one extra decimal place before summing. VAT code, country and region fall back to
            // the Vat row reached through VatHistory.
            string query = @"SELECT dl.VATPercentage, COALESCE(dl.VatExceptionReason, '') AS 'VatExceptionReason', COALESCE(dl.VatExceptionCode, '') AS 'VatExceptionCode', dl.VatsHistoryId, COALESCE(dl.VatCode, v.Code) AS 'VatCode'
, COALESCE(dl.VatCountryId, v.CountryId) AS 'VatCountryId', COALESCE(dl.VatRegionId, v.RegionId) AS 'VatRegionId' 
, ROUND_ACCOUNTING(SUM(CASE WHEN dh.IsTaxIncluded = 0 THEN dl.UnitPrice * dl.Quantity * (1 - dl.Discount * 0.01) * (1 - COALESCE(dl.Discount2, 0)*0.01) ELSE ROUND_ACCOUNTING(dl.UnitPrice * dl.Quantity * (1 - dl.Discount * 0.01) * (1 - COALESCE(dl.Discount2, 0)*0.01), dh.DecimalPlaces+1) END ), dh.DecimalPlaces) AS 'Total' 
, CONCAT(dt.Code, ' ', bn.Code, '/', dh.Number) AS 'DocumentNo', dl.Retention, dl.RetentionCode, dl.RetentionType 
FROM DocumentLine dl 
INNER JOIN DocumentHeader dh ON dh.Id = dl.DocumentId AND dh.DeviceId = dl.DocumentDeviceId 
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId 
INNER JOIN BillingDocumentType dt ON dt.Id = dh.TypeId 
INNER JOIN VatHistory vh ON vh.Id = dl.VatsHistoryId 
INNER JOIN Vat v ON v.Id = vh.VatId 
WHERE dl.DocumentId = @id AND dl.DocumentDeviceId = @deviceId 
AND dl.Quantity > 0 
AND dh.Number > 0 
AND dh.HashString IS NOT NULL 
GROUP BY dl.VATPercentage, dl.Retention, dl.RetentionCode, dl.RetentionType, dl.VatExceptionReason, dl.VatExceptionCode, dl.VatsHistoryId, dh.DecimalPlaces; ";

            var receiptLines = await connection.QueryAsync<ReceiptLine>(query, new { id = documentId, deviceId }).ConfigureAwait(false);

            // Gathers the linked headers of types 12 and 21 with Status 1. Grouping includes the
            // header key, so there is one row per linked header and VAT group, and these rows are
            // summed in C# below.
            string queryPartialPayment = @"SELECT dl.VATPercentage, dl.VatsHistoryId 
, ROUND_ACCOUNTING(SUM(CASE WHEN dh.IsTaxIncluded = 0 THEN dl.UnitPrice * dl.Quantity * (1 - dl.Discount * 0.01) * (1 - COALESCE(dl.Discount2, 0)*0.01) ELSE ROUND_ACCOUNTING(dl.UnitPrice * dl.Quantity * (1 - dl.Discount * 0.01) * (1 - COALESCE(dl.Discount2, 0)*0.01), dh.DecimalPlaces) END ), dh.DecimalPlaces) AS 'Total' 
FROM DocumentLine dl 
INNER JOIN DocumentHeader dh ON dh.Id = dl.DocumentId AND dh.DeviceId = dl.DocumentDeviceId 
WHERE dh.Status = 1 
AND dh.TypeId IN (12, 21) 
AND dl.AssociatedDocId = @id AND dl.AssociatedDocDeviceId = @deviceId 
AND dl.Quantity > 0 
GROUP BY dl.VATPercentage, dl.VatsHistoryId, dh.DecimalPlaces, dh.Id, dh.DeviceId; ";

            // Same grouping as the previous query, but for linked headers of type 5 with Status 1.
            string partialCreditsQuery = @"SELECT dl.VATPercentage, dl.VatsHistoryId 
, ROUND_ACCOUNTING(SUM(CASE WHEN dh.IsTaxIncluded = 0 THEN dl.UnitPrice * dl.Quantity * (1 - dl.Discount * 0.01) * (1 - COALESCE(dl.Discount2, 0)*0.01) ELSE ROUND_ACCOUNTING(dl.UnitPrice * dl.Quantity * (1 - dl.Discount * 0.01) * (1 - COALESCE(dl.Discount2, 0)*0.01), dh.DecimalPlaces) END ), dh.DecimalPlaces) AS 'Total' 
FROM DocumentLine dl 
INNER JOIN DocumentHeader dh ON dh.Id = dl.DocumentId AND dh.DeviceId = dl.DocumentDeviceId 
WHERE dh.Status = 1 
AND dh.TypeId = 5 
AND dl.AssociatedDocId = @id AND dl.AssociatedDocDeviceId = @deviceId 
AND dl.Quantity > 0 
GROUP BY dl.VATPercentage, dl.VatsHistoryId, dh.DecimalPlaces, dh.Id, dh.DeviceId; ";

            var partialPayments = await connection.QueryAsync<ReceiptLine>(queryPartialPayment, new { id = documentId, deviceId }).ConfigureAwait(false);
            var partialCredits = await connection.QueryAsync<ReceiptLine>(partialCreditsQuery, new { id = documentId, deviceId }).ConfigureAwait(false);
            List<DocumentLine> lines = [];

            // A document with no qualifying lines returns an empty list.
            if (receiptLines != null && receiptLines.Any())
            {
                foreach (ReceiptLine line in receiptLines)
                {
                    // A linked amount counts against a group only when VatsHistoryId,
                    // VATPercentage and Retention are equal and RetentionCode matches with case
                    // ignored. If nothing matches, the sum is 0.
                    decimal partialPaymentTotal = partialPayments.Where(c => c.VatsHistoryId == line.VatsHistoryId && c.VATPercentage == line.VATPercentage && c.Retention == line.Retention && string.Equals(c.RetentionCode, line.RetentionCode, StringComparison.OrdinalIgnoreCase)).Sum(c => c.Total);
                    decimal partialCreditTotal = partialCredits.Where(c => c.VatsHistoryId == line.VatsHistoryId && c.VATPercentage == line.VATPercentage && c.Retention == line.Retention && string.Equals(c.RetentionCode, line.RetentionCode, StringComparison.OrdinalIgnoreCase)).Sum(c => c.Total);

                    // GetNullIfWhiteSpace turns the '' that the SQL put in place of NULL back into
                    // null. Description carries the document label "type code, series
                    // code/number".
                    lines.Add(new DocumentLine
                    {
                        Quantity = 1,
                        VatsHistoryId = line.VatsHistoryId,
                        VATPercentage = line.VATPercentage,
                        VatExceptionReason = line.VatExceptionReason.GetNullIfWhiteSpace(),
                        VatExceptionCode = line.VatExceptionCode.GetNullIfWhiteSpace(),
                        VatCode = line.VatCode,
                        VatCountryId = line.VatCountryId,
                        VatRegionId = line.VatRegionId,
                        UnitPrice = line.Total - partialCreditTotal - partialPaymentTotal,
                        Retention = line.Retention,
                        RetentionCode = line.RetentionCode,
                        RetentionType = line.RetentionType,
                        Description = line.DocumentNo,
                        AssociatedDocId = documentId,
                        AssociatedDocDeviceId = deviceId
                    });
                }
            }

            return lines;
        }

        /// <summary>
        /// Returns the amount already covered for a document: receipt-line amounts plus the totals
        /// of linked type-5 headers. If nothing is linked, both Sum calls give 0.
        /// </summary>
        public async Task<decimal> GetBillingDocumentMissingPayment(int documentId, int deviceId)
        {
            using var connection = InitConnection(true);

            InitBillingDocumentTypes(connection);

            // Receipt lines hold the full amount in UnitPrice and the quantity is not used. When
            // the price excludes tax, VAT is added and the result is rounded: 100 at 23% with 2
            // decimal places gives 123.00.
            string partialReceiptsQuery = @"SELECT CASE WHEN h.IsTaxIncluded = 1 THEN l.UnitPrice ELSE ROUND(l.UnitPrice * (1 + 0.01 * l.VatPercentage), h.DecimalPlaces) END AS 'Total' 
FROM DocumentLine l 
INNER JOIN DocumentHeader h ON h.Id = l.DocumentId AND h.DeviceId = l.DocumentDeviceId 
WHERE h.Status = 1 AND h.TypeId IN (12, 21) AND l.AssociatedDocId = @id AND l.AssociatedDocDeviceId = @deviceId; ";

            // DISTINCT counts each linked header once, even when several of its lines point at the
            // document. Only lines with positive quantity create the link.
            string partialCreditsQuery = @"SELECT DISTINCT dh.Id, dh.DeviceId, dh.Total 
FROM DocumentHeader dh 
INNER JOIN DocumentLine dl ON dh.Id = dl.DocumentId AND dh.DeviceId = dl.DocumentDeviceId 
WHERE dh.Status = 1 AND dh.TypeId = 5 AND dl.AssociatedDocId = @id AND dl.AssociatedDocDeviceId = @deviceId 
AND dl.Quantity > 0 ; ";

            var partialReceipts = await connection.QueryAsync<ReceiptLine>(partialReceiptsQuery, new { id = documentId, deviceId }).ConfigureAwait(false);
            var partialCredits = await connection.QueryAsync<DocumentHeader>(partialCreditsQuery, new { id = documentId, deviceId }).ConfigureAwait(false);

            return partialReceipts.Sum(d => d.Total) + partialCredits.Sum(d => d.Total);
        }
    }
}
