/*
 * Reads supplier billing documents and, per customer, the status-1 transport documents of TypeId 7
 * and 8 that are still to be billed, through Dapper queries on connections each method opens and
 * disposes itself. Billing progress is not stored on the transports but worked out from other
 * document lines that point back at transport documents and lines through their AssociatedDoc
 * columns. Some methods subtract quantities invoiced by TypeId 1, 2 and 3, while others hide or
 * deduct any referenced line. Range and Count methods share their filters, so a caller can page
 * with one and size the pager with the other. The range summary decrypts customer names and tax
 * IDs with per-device keys from local settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Sqlite;
using Dapper;
using Newtonsoft.Json;
using System.Data;
using System.Collections.Concurrent;
using EvneZo.Resources;
using EvneZo.Services;
using System.Security.Cryptography;
using EvneZo.Infrastructure;
using EvneZo.Models;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService
    {
        #region Get Billing Documents

        /// <summary>
        /// Returns one page of supplier documents with the given Status, then fills each document's
        /// Lines and Supplier. The supplier and device filter applies only when supplierId is above
        /// zero, and the Code filter only when number has text. Lines are fetched with one query
        /// per document DeviceId and suppliers with one query per SupplierDeviceId, so a page
        /// spanning two devices costs two queries of each kind rather than one per document.
        /// </summary>
        public IList<SupplierDocument> GetBillingDocumentsBySupplierRange(int skip, int take, string number, int docStatus, int supplierId, int supplierDeviceId
            , string sortColumn, SortDirection sortDirection)
        {
            using (var cn = InitConnection(false, false))
            {
                var query = "SELECT * FROM SupplierDocument WHERE Status = @docStatus ";
                if (supplierId > 0)
                    query += "AND SupplierId = @supplierId AND SupplierDeviceId=@supplierDeviceId ";
                if (!string.IsNullOrWhiteSpace(number))
                    query += "AND Code = @number ";

                // The sort column is spliced into the SQL as a backtick-quoted identifier, with
                // any backtick doubled so the name cannot close the quote; the direction is the
                // enum's name. Unless there is both a direction other than NONE and a column, rows
                // fall back to SystemEntryDate order.
                if (sortDirection != SortDirection.NONE && !string.IsNullOrWhiteSpace(sortColumn))
                    query += $"ORDER BY `{sortColumn.Replace("`", "``")}` {sortDirection} ";
                else
                    query += "ORDER BY SystemEntryDate ";

                // SQLite's LIMIT offset,count form: skip 20 and take 10 return rows 21 to 30.
                query += "LIMIT @skip,@take;";

                var result = cn.Query<SupplierDocument>(query
                    , new { number, docStatus, supplierId, supplierDeviceId, skip, take });

                #region DocLines
                foreach (var group in result.GroupBy(x => x.DeviceId))
                {
                    var linesGroup = cn.Query<SupplierDocLine>("SELECT * FROM SupplierDocLine WHERE DocumentDeviceId=@device AND DocumentId IN @ids"
                        , new { device = group.Key, ids = group.Select(x => x.Id).ToArray() });

                    // A document whose lines query matched nothing gets an empty array, not null.
                    foreach (var doc in result.Where(x => x.DeviceId == group.Key))
                        doc.Lines = linesGroup.Where(x => x.DocumentId == doc.Id).ToArray();
                }
                #endregion

                #region Supplier
                foreach (var group in result.GroupBy(x => x.SupplierDeviceId))
                {
                    // Suppliers are read through cacheConnection, not cn; a document whose
                    // supplier row is not found keeps a null Supplier.
                    var supplierGroup = cacheConnection.Query<Supplier>("SELECT * FROM Supplier WHERE DeviceId=@device AND Id IN @ids"
                        , new { device = group.Key, ids = group.Select(x => x.SupplierId).ToArray() });

                    foreach (var doc in result.Where(x => x.SupplierDeviceId == group.Key))
                        doc.Supplier = supplierGroup.FirstOrDefault(x => x.Id == doc.SupplierId);
                }
                #endregion

                return result == null ? null : result.ToList();
            }
        }

        public int GetBillingDocumentsBySupplierCount(string number, int docStatus, int customerId, int customerDeviceId)
        {
            using (var cn = InitConnection())
            {
                var query = "SELECT COUNT(1) FROM SupplierDocument WHERE Status = @docStatus ";
                if (customerId > 0)
                    query += "AND SupplierId = @supplierId AND SupplierDeviceId=@supplierDeviceId ";
                if (!string.IsNullOrWhiteSpace(number))
                    query += "AND Code = @number ";

                return cn.ExecuteScalar<int>(query, new { number, docStatus, supplierId = customerId, supplierDeviceId = customerDeviceId });
            }
        }

        /// <summary>
        /// Lists the customer's status-1 transport headers of TypeId 7 or 8 dated from start to
        /// end, both ends included by BETWEEN. Each Total is set to the quantity still unbilled:
        /// its own line quantities minus the quantities on status-1 invoice lines of TypeId 1, 2 or
        /// 3 that name it as AssociatedDoc.
        /// </summary>
        public IEnumerable<DocumentHeader> GetTransportsToBill(int customerId, int customerDeviceId, DateTime start, DateTime end)
        {
            using (var cn = InitConnection())
            {
                // One parameter set serves all three queries, which share the customer and date
                // filters.
                var dParam = new DynamicParameters();
                dParam.Add("@customerId", customerId);
                dParam.Add("@customerDeviceId", customerDeviceId);
                dParam.Add("@start", start);
                dParam.Add("@end", end);

                var query = "SELECT dh.Id, dh.DeviceId, dh.CustomerId, dh.CustomerDeviceId, dh.TypeId, dh.Number, dh.DocumentDate, dh.CustomerName, dh.CustomerTaxID, dh.BillingNumberId " +
                    "FROM DocumentHeader dh " +
                    "WHERE dh.Status = 1 AND dh.TypeId >= 7 AND dh.TypeId <= 8 AND dh.DocumentDate BETWEEN @start AND @end " +
                    "AND dh.CustomerId=@customerId AND dh.CustomerDeviceId=@customerDeviceId " +
                    "ORDER BY dh.SystemHashDate;";
                var result = cn.Query<DocumentHeader>(query, dParam);

                // Lines of every matching header are loaded in one query and matched to headers in
                // memory by DocumentId and DocumentDeviceId.
                var queryD = "SELECT dl.DocumentId, dl.DocumentDeviceId, dl.Quantity " +
                    "FROM DocumentHeader dh " +
                    "INNER JOIN DocumentLine dl ON dl.DocumentId = dh.Id AND dl.DocumentDeviceId = dh.DeviceId " +
                    "WHERE dh.Status = 1 " +
                    "AND dh.TypeId >= 7 AND dh.TypeId <= 8 " +
                    "AND dh.DocumentDate BETWEEN @start AND @end " +
                    "AND dh.CustomerId=@customerId AND dh.CustomerDeviceId=@customerDeviceId ";
                var documentLines = cn.Query<DocumentLine>(queryD, dParam);

                // With no headers, the method returns before decrypting and before the invoice
                // query.
                if (result == null || !result.Any())
                    return result;

                result = DecryptDocuments(result);

                // The header filters are applied to the transport side th, so only invoices of
                // transports in this same set are counted.
                query = "SELECT dl.AssociatedDocId, dl.AssociatedDocDeviceId, dl.Quantity " +
                    "FROM DocumentLine dl " +
                    "INNER JOIN DocumentHeader dh ON dh.Id = dl.DocumentId AND dh.DeviceId = dl.DocumentDeviceId " +
                    "INNER JOIN DocumentHeader th ON th.Id = dl.AssociatedDocId AND th.DeviceId = dl.AssociatedDocDeviceId " +
                    "WHERE dh.Status = 1 AND dh.TypeId IN (1, 2, 3) " +
                    "AND th.Status = 1 " +
                    "AND th.TypeId >= 7 AND th.TypeId <= 8 " +
                    "AND th.DocumentDate BETWEEN @start AND @end " +
                    "AND th.CustomerId=@customerId AND th.CustomerDeviceId=@customerDeviceId;";
                var linesDocRefs = cn.Query<DocumentLine>(query, dParam);

                // Example: a transport with lines of 5 and 3 units, of which invoices took 2, gets
                // Total 8 - 2 = 6; with no invoice it keeps 8. Total here holds a quantity, not an
                // amount.
                foreach (var doc in result)
                    doc.Total = documentLines.Where(l => l.DocumentId == doc.Id && l.DocumentDeviceId == doc.DeviceId).Sum(l => l.Quantity)
                        - linesDocRefs.Where(l => l.AssociatedDocId == doc.Id && l.AssociatedDocDeviceId == doc.DeviceId).Sum(l => l.Quantity);

                return result;
            }
        }

        /// <summary>
        /// Returns the lines of one transport document with each Quantity reduced by what invoices
        /// of types 1, 2 and 3 already took from that line. Lines reduced to zero or below
        /// are dropped. When no such invoice exists, every line comes back with its full quantity,
        /// including zero-quantity lines.
        /// </summary>
        public IList<DocumentLine> GetTransportLinesToBill(int docId, int docDeviceId)
        {
            using (var cn = InitConnection())
            {
                var query = "SELECT * FROM DocumentLine WHERE DocumentId = @docId AND DocumentDeviceId = @docDeviceId;";        // Lines
                var dParam = new DynamicParameters();
                dParam.Add("@docId", docId);
                dParam.Add("@docDeviceId", docDeviceId);

                var documentLines = cn.Query<DocumentLine>(query, dParam);
                // A document without lines yields an empty list rather than null.
                if (documentLines == null || !documentLines.Any())
                    return Array.Empty<DocumentLine>();

                // Invoiced quantities are summed per transport line they reference, so a product
                // on two lines of the transport document is reduced on each line by its own part.
                query = "SELECT dl.AssociatedDocLineId, dl.AssociatedDocLineDeviceId, SUM(dl.Quantity) AS 'Quantity' " +
                    "FROM DocumentLine dl " +
                    "INNER JOIN DocumentHeader dh ON dh.Id = dl.DocumentId AND dh.DeviceId = dl.DocumentDeviceId " +
                    "WHERE dh.Status = 1 " +
                    "AND dh.TypeId IN (1, 2, 3) " +
                    "AND dl.AssociatedDocId = @docId AND dl.AssociatedDocDeviceId = @docDeviceId " +
                    "GROUP BY dl.AssociatedDocLineId, dl.AssociatedDocLineDeviceId;";
                var linesDocRefs = cn.Query<DocumentLine>(query, dParam);
                if (linesDocRefs != null && linesDocRefs.Any())
                {
                    // Example: a line of 10 units with 4 invoiced drops to 6 and stays, while one
                    // with 10 invoiced drops to 0 and is filtered out below. Lines with no
                    // matching reference subtract an empty sum of zero.
                    foreach (var line in documentLines)
                        line.Quantity -= linesDocRefs.Where(l => l.AssociatedDocLineId == line.Id && l.AssociatedDocLineDeviceId == line.DeviceId).Sum(l => l.Quantity);

                    return documentLines.Where(l => l.Quantity > 0).ToList();
                }

                return documentLines.ToList();
            }
        }

        /// <summary>
        /// Returns one page of summaries, one per customer, customer device and TypeId, for
        /// status-1 transports of TypeId 7 or 8 dated in the range, with the summed header Total
        /// and the document count. The customer filter applies only when customerId is above zero.
        /// When allLines is false, each summary's Total is lowered by the part of its documents
        /// that other lines already reference.
        /// </summary>
        public IEnumerable<TransportToBill> GetTransportsToBillRange(int skip, int take, int customerId, int customerDeviceId
            , DateTime start, DateTime end, bool allLines)
        {
            using (var cn = InitConnection())
            {
                // Name and tax ID come from the joined Customer row; MAX only picks one value per
                // group, since every row of a group has the same customer.
                var query = "SELECT dh.CustomerId, dh.CustomerDeviceId, dh.TypeId, SUM(dh.Total) AS 'Total', COUNT(1) AS 'NumberDocuments', " +
                    "MAX(c.Name) AS 'CustomerName', MAX(c.TaxRegistrationNumber) AS 'CustomerTaxID'" +
                    "FROM DocumentHeader dh " +
                    "INNER JOIN Customer c ON c.Id=dh.CustomerId AND c.DeviceId=dh.CustomerDeviceId " +
                    "WHERE dh.Status = 1 AND dh.TypeId >= 7 AND dh.TypeId <= 8 AND dh.DocumentDate BETWEEN @start AND @end ";
                if (customerId > 0)
                    query += "AND dh.CustomerId=@customerId AND dh.CustomerDeviceId=@customerDeviceId ";
                query += "GROUP BY dh.CustomerId, dh.CustomerDeviceId, dh.TypeId " +
                    "ORDER BY dh.SystemHashDate LIMIT @skip,@take;";

                var dParam = new DynamicParameters();
                dParam.Add("@customerId", customerId);
                dParam.Add("@customerDeviceId", customerDeviceId);
                dParam.Add("@start", start);
                dParam.Add("@end", end);
                dParam.Add("@skip", skip);
                dParam.Add("@take", take);

                var result = cn.Query<TransportToBill>(query, dParam);
                if(result != null && result.Any())
                {
                    // Name and tax ID are decrypted with the key stored for the customer's device;
                    // for a device with no key, both stay as read.
                    var decryption = GetLocalSettings();
                    foreach(var doc in result)
                    {
                        if (decryption.Devices.TryGetValue(doc.CustomerDeviceId, out string key))
                        {
                            doc.CustomerTaxID = CryptoString.Decrypt(doc.CustomerTaxID, key);
                            doc.CustomerName = CryptoString.Decrypt(doc.CustomerName, key);
                        }
                    }
                }

                // The queries below pick transport documents with at least one line that some
                // other line references through AssociatedDocLineId, whatever that referencing
                // line's type or status.
                if (!allLines)
                {
                    //documentos que já foram facturados nas suas linhas, não serão mostrados
                    query = "SELECT DISTINCT dh.Id, dh.DeviceId, dh.CustomerId, dh.CustomerDeviceId, dh.DecimalPlaces, dh.DecimalPlacesTaxes, dh.IsTaxIncluded, dh.TypeId " +
                            "FROM DocumentHeader dh " +
                            "INNER JOIN DocumentLine dl ON dl.DocumentId=dh.Id AND dl.DocumentDeviceId=dh.DeviceId " +
                            "LEFT OUTER JOIN DocumentLine adl ON adl.AssociatedDocLineId=dl.Id AND adl.AssociatedDocLineDeviceId=dl.DeviceId " +
                            "WHERE adl.Id IS NOT NULL AND dh.TypeId >= 7 AND dh.TypeId <= 8 " +
                            "AND dh.DocumentDate BETWEEN @start AND @end ";
                    if (customerId > 0)
                        query += "AND dh.CustomerId=@customerId AND dh.CustomerDeviceId=@customerDeviceId ";

                    var linesDocs = cn.Query<DocumentHeader>(query, dParam);

                    if (linesDocs != null && linesDocs.Any())
                    {
                        // DISTINCT collapses the rows the outer join repeats when several lines
                        // reference the same transport line, so each referenced line is counted
                        // once.
                        query = "SELECT DISTINCT dl.Id, dl.DeviceId, dl.DocumentId, dl.DocumentDeviceId, dl.AssociatedDocLineId, dl.AssociatedDocLineDeviceId, " +
                            "dl.Discount,dl.Discount2,dl.Quantity,dl.UnitPrice,dl.VATPercentage " +
                            "FROM DocumentHeader dh " +
                            "INNER JOIN DocumentLine dl ON dl.DocumentId=dh.Id AND dl.DocumentDeviceId=dh.DeviceId " +
                            "LEFT OUTER JOIN DocumentLine adl ON adl.AssociatedDocLineId=dl.Id AND adl.AssociatedDocLineDeviceId=dl.DeviceId " +
                            "WHERE adl.Id IS NOT NULL AND dh.TypeId >= 7 AND dh.TypeId <= 8 " +
                            "AND dh.DocumentDate BETWEEN @start AND @end ";
                        if (customerId > 0)
                            query += "AND dh.CustomerId=@customerId AND dh.CustomerDeviceId=@customerDeviceId ";
                        
                        var linesDocLines = cn.Query<DocumentLine>(query, dParam);

                        // Each document gets only its referenced lines before UpdateTotalsSummary
                        // runs, and the rounding, tax and price columns selected above are the
                        // ones loaded for it.
                        foreach (var doc in linesDocs)
                        {
                            doc.DocumentLines = linesDocLines.Where(l => l.DocumentId == doc.Id && l.DocumentDeviceId == doc.DeviceId).ToArray();
                            doc.UpdateTotalsSummary();
                        }

                        if (linesDocs != null && linesDocs.Any())
                        {
                            foreach (var docBilled in linesDocs)
                            {
                                // The billed part is taken off the summary with the same customer,
                                // device and type. Example: a group Total of 100 holding a
                                // transport whose referenced lines total 30 becomes 70. A document
                                // whose group is not on this page is skipped.
                                var trxToBill = result.FirstOrDefault(c => c.CustomerId == docBilled.CustomerId && c.CustomerDeviceId == docBilled.CustomerDeviceId
                                    && c.TypeId == (int)docBilled.TypeId);

                                if (trxToBill != null)
                                    trxToBill.Total -= docBilled.Total;
                            }
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Counts the rows the range query returns: one per customer, customer device and TypeId.
        /// </summary>
        public int GetTransportsToBillCount(int customerId, int customerDeviceId, DateTime start, DateTime end)
        {
            using (var cn = InitConnection())
            {
                // Customer, device and type are joined with '-' so that distinct triples cannot
                // merge into one string: (1, 23, 7) and (12, 3, 7) give '1-23-7' and '12-3-7', not
                // '1237' twice.
                var query = "SELECT COUNT(DISTINCT dh.CustomerId || '-' || dh.CustomerDeviceId || '-' || dh.TypeId) " +
                    "FROM DocumentHeader dh " +
                    "WHERE dh.Status = 1 " +
                    "AND dh.TypeId >= 7 AND dh.TypeId <= 8 " +
                    "AND dh.DocumentDate BETWEEN @start AND @end ";
                if (customerId > 0)
                    query += "AND dh.CustomerId=@customerId AND dh.CustomerDeviceId=@customerDeviceId ";

                var dParam = new DynamicParameters();
                dParam.Add("@customerId", customerId);
                dParam.Add("@customerDeviceId", customerDeviceId);
                dParam.Add("@start", start);
                dParam.Add("@end", end);

                return cn.ExecuteScalar<int>(query, dParam);
            }
        }

        /// <summary>
        /// Returns the customer's lines from status-1 transports of TypeId 7 or 8 dated in the
        /// range, ordered by LineDate. Each line is tagged with a GroupName built from the type
        /// code, a space, the billing number code, a slash and the document number, so type GT,
        /// series A and number 12 give 'GT A/12'.
        /// </summary>
        public IEnumerable<DocumentLine> GetTransportDocumentLines(int customerId, int customerDeviceId, DateTime start, DateTime end, bool allLines)
        {
            using (var cn = InitConnection(attach: true))
            {
                // Runs on this connection before either query, since both join
                // BillingDocumentType.
                InitBillingDocumentTypes(cn);

                var dParam = new DynamicParameters();
                dParam.Add("@customerId", customerId);
                dParam.Add("@customerDeviceId", customerDeviceId);
                dParam.Add("@start", start);
                dParam.Add("@end", end);

                string query;
                if (allLines)
                {
                    query = "SELECT dl.*, CONCAT(dt.Code, ' ', bn.Code, '/', dh.Number) AS 'GroupName' " +
                        "FROM DocumentHeader dh " +
                        "INNER JOIN DocumentLine dl ON dl.DocumentId=dh.Id AND dl.DocumentDeviceId=dh.DeviceId " +
                        "INNER JOIN BillingNumber bn ON bn.Id=dh.BillingNumberId " +
                        "INNER JOIN BillingDocumentType dt ON dt.Id=dh.TypeId " +
                        "WHERE dh.Status = 1 AND dh.TypeId >= 7 AND dh.TypeId <= 8 " +
                        "AND dh.CustomerId=@customerId AND dh.CustomerDeviceId=@customerDeviceId " +
                        "AND dh.DocumentDate BETWEEN @start AND @end " +
                        "ORDER BY dl.LineDate";
                }
                else
                {
                    // The outer join with adl.Id IS NULL keeps only lines that no other line
                    // references, so a line is left out even when only part of its quantity was
                    // billed.
                    query = "SELECT CONCAT(dt.Code, ' ', bn.Code, '/', dh.Number) AS 'GroupName', dl.* " +
                        "FROM DocumentHeader dh " +
                        "INNER JOIN DocumentLine dl ON dl.DocumentId=dh.Id AND dl.DocumentDeviceId=dh.DeviceId " +
                        "INNER JOIN BillingNumber bn ON bn.Id=dh.BillingNumberId " +
                        "INNER JOIN BillingDocumentType dt ON dt.Id=dh.TypeId " +
                        "LEFT OUTER JOIN DocumentLine adl ON adl.AssociatedDocLineId=dl.Id AND adl.AssociatedDocLineDeviceId=dl.DeviceId " +
                        "WHERE adl.Id IS NULL " +
                        "AND dh.Status = 1 " +
                        "AND dh.TypeId >= 7 AND dh.TypeId <= 8 " +
                        "AND dh.CustomerId=@customerId AND dh.CustomerDeviceId=@customerDeviceId " +
                        "AND dh.DocumentDate BETWEEN @start AND @end " +
                        "ORDER BY dl.LineDate";
                }
                return cn.Query<DocumentLine>(query, dParam);
            }
        }

        #endregion
    }
}
