/*
 * Reads billing documents from DocumentHeader for listings, a per-organization summary report and
 * the links between documents. Each public method opens its own connection with InitConnection.
 * The date queries build SQL by appending optional filters and binding their values through Dapper
 * parameters, then load the BillingNumber rows in a second query and attach them to the headers by
 * id. Customer names and tax ids are decrypted either through DecryptDocuments or, in the summary,
 * through CryptoString.Decrypt with per-device keys from the local settings. The document-link
 * methods follow DocumentLine.AssociatedDoc columns in both directions, so the given document can
 * be the one referenced or the one referencing.
 */
using Dapper;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Reports.Entities;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.Services.Database;

public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
{
    /// <summary>
    /// Both date bounds are inclusive. A null deviceId searches every device, and selfbilling false
    /// adds no filter rather than excluding self-billing numbers. Customer and supplier filters,
    /// when both are given, must both match.
    /// </summary>
    public async Task<IEnumerable<DocumentHeader>> GetBillingDocumentsByDateAsync(DateTime start, DateTime end, int? deviceId, bool selfbilling, Customer customer, Supplier supplier)
    {
        using var _ = InitConnection(false, false);
        // The inner join drops any header whose BillingNumberId has no BillingNumber row, so every
        // returned header can be matched in the second query below.
        var sqlSelect = "SELECT h.* \r\n" +
                        "FROM DocumentHeader h \r\n" +
                        "INNER JOIN BillingNumber bn ON bn.Id = h.BillingNumberId \r\n" +
                        "WHERE h.DocumentDate >= @start AND h.DocumentDate <= @end ";
        DynamicParameters parameters = new();
        parameters.Add("@start", start);
        parameters.Add("@end", end);
        // Each added fragment starts with AND and ends with a space so the pieces join into valid
        // SQL; values always go through parameters, never into the text.
        if (deviceId != null)
        {
            parameters.Add("@deviceId", deviceId);
            sqlSelect += "AND h.DeviceId = @deviceId ";
        }
        if (selfbilling)
        {
            sqlSelect += "AND bn.SelfBillingIndicator = 1 ";
        }
        if (customer != null)
        {
            sqlSelect += "AND h.CustomerId=@customerId AND h.CustomerDeviceId=@customerDeviceId ";
            parameters.Add("@customerId", customer.Id);
            parameters.Add("@customerDeviceId", customer.DeviceId);
        }
        if (supplier != null)
        {
            sqlSelect += "AND h.SupplierId=@supplierId AND h.SupplierDeviceId=@supplierDeviceId ";
            parameters.Add("@supplierId", supplier.Id);
            parameters.Add("@supplierDeviceId", supplier.DeviceId);
        }
        var documents = await _.QueryAsync<DocumentHeader>(sqlSelect, parameters).ConfigureAwait(false);
        if (documents != null && documents.Any())
        {
            // Dapper expands the array into an IN list. Distinct keeps it short: headers with
            // BillingNumberId 4, 4 and 7 query with ids [4, 7].
            var billingNumbers = await _.QueryAsync<BillingNumber>("SELECT * FROM BillingNumber WHERE Id IN @ids;", new { ids = documents.Select(d => d.BillingNumberId).Distinct().ToArray() }).ConfigureAwait(false);
            if (billingNumbers != null && billingNumbers.Any())
            {
                foreach (var doc in documents)
                {
                    // Each header gets the matching row by id, or null if none was returned.
                    doc.BillingNumber = billingNumbers.FirstOrDefault(b => b.Id == doc.BillingNumberId);
                }
            }
        }
        return DecryptDocuments(documents.ToArray(), false);
    }

    /// <summary>
    /// Builds one summary for an organization over an inclusive date range. Passing a customer or a
    /// supplier limits results to self-billing numbers of that party; passing both requires both.
    /// </summary>
    public async Task<IEnumerable<ReportSAFT>> GetBillingDocumentsResumeAsync(int organizationId, DateTime startDate, DateTime endDate, Customer customer, Supplier supplier)
    {
        using var _ = InitConnection(false, false);
        var parameters = new DynamicParameters();
        parameters.Add("@organizationId", organizationId);
        parameters.Add("@startDate", startDate);
        parameters.Add("@endDate", endDate);
        // The organization fields are copied from the cache as stored and are decrypted further
        // down only when local settings exist.
        var resume = new ReportSAFT()
        {
            Name = cacheService.Organization.Name,
            TaxID = cacheService.Organization.TaxID,
            BusinessName = cacheService.Organization.BusinessName
        };
        var sqlSelect = "SELECT h.* \r\n" +
                        "FROM DocumentHeader h \r\n" +
                        "INNER JOIN BillingNumber bn ON bn.Id = h.BillingNumberId \r\n" +
                        "WHERE h.OrganizationId=@organizationId \r\n" +
                        "AND h.DocumentDate BETWEEN @startDate AND @endDate ";
        if (customer != null)
        {
            sqlSelect += "AND bn.SelfBillingIndicator = 1 AND h.CustomerId=@customerId AND h.CustomerDeviceId=@customerDeviceId ";
            parameters.Add("@customerId", customer.Id);
            parameters.Add("@customerDeviceId", customer.DeviceId);
        }
        if (supplier != null)
        {
            sqlSelect += "AND bn.SelfBillingIndicator = 1 AND h.SupplierId=@supplierId AND h.SupplierDeviceId=@supplierDeviceId ";
            parameters.Add("@supplierId", supplier.Id);
            parameters.Add("@supplierDeviceId", supplier.DeviceId);
        }
        var documents = await _.QueryAsync<DocumentHeader>(sqlSelect, parameters).ConfigureAwait(false);
        // Used to turn each TypeId into its type code; First throws if a document has a TypeId
        // with no entry here.
        var documentTypes = BillingDocumentType.GenerateData();
        if (documents != null && documents.Any())
        {
            var billingNumbers = await _.QueryAsync<BillingNumber>("SELECT * FROM BillingNumber WHERE Id IN @ids;", new { ids = documents.Select(d => d.BillingNumberId).Distinct().ToArray() }).ConfigureAwait(false);
            if (billingNumbers != null && billingNumbers.Any())
            {
                foreach (var doc in documents)
                {
                    doc.BillingNumber = billingNumbers.FirstOrDefault(b => b.Id == doc.BillingNumberId);
                }
            }
        }
        var localSettings = GetLocalSettings();
        if (localSettings != null)
        {
            // Organization fields are decrypted with the key of device 0, when there is one (a
            // training database has only its own device). Without local settings every field stays
            // encrypted and is printed as stored.
            resume.BusinessName = CryptoString.Decrypt(resume.BusinessName, localSettings.Devices.GetValueOrDefault(0));
            resume.Name = CryptoString.Decrypt(resume.Name, localSettings.Devices.GetValueOrDefault(0));
            resume.TaxID = CryptoString.Decrypt(resume.TaxID, localSettings.Devices.GetValueOrDefault(0));
            if (documents != null && documents.Any())
            {
                foreach (var d in documents)
                {
                    // Customer fields use the key of the document's own device, looked up with the
                    // indexer, so unlike device 0 above a missing device id is not defaulted.
                    d.CustomerName = CryptoString.Decrypt(d.CustomerName, localSettings.Devices[d.DeviceId]);
                    d.CustomerTaxID = CryptoString.Decrypt(d.CustomerTaxID, localSettings.Devices[d.DeviceId]);
                }
            }
        }
        // The four sections are selected by TypeId ranges and lists and stay lazy LINQ queries, so
        // each Any or Count below runs the filter again. Sorting compares type code then number as
        // strings, so "A/10" sorts before "A/9".
        resume.Documents = documents.Where(d => (int)d.TypeId <= 5).Select(d => new ReportSAFTBillingDocument()
        {
            DeviceId = d.DeviceId,
            ATCUD = d.ATCUD,
            Type = documentTypes.First(t => t.Id == (int)d.TypeId).Code,
            Number = $"{d.BillingNumber.Code}/{d.Number}",
            Data = d.DocumentDate.ToString("yyyy-MM-dd", CultureInfo.CurrentCulture),
            Customer = d.CustomerName,
            CustomerTaxID = d.CustomerTaxID,
            Status = BillingDocumentStatus.GetCode(d.Status),
            Reason = d.RevokeReason,
            GrossTotal = d.Total.ToString("N2", CultureInfo.CurrentCulture),
            TaxTotal = d.VATValue.ToString("N2", CultureInfo.CurrentCulture),
            NetTotal = d.AffectedValue.ToString("N2", CultureInfo.CurrentCulture),
        }).OrderBy(d => d.Type, StringComparer.OrdinalIgnoreCase).ThenBy(d => d.Number, StringComparer.OrdinalIgnoreCase);
        // Receipts hold only the RC and RG types.
        resume.Receipts = documents.Where(d => d.TypeId == DocumentType.RC || d.TypeId == DocumentType.RG).Select(d => new ReportSAFTReceipt()
        {
            DeviceId = d.DeviceId,
            ATCUD = d.ATCUD,
            Type = documentTypes.First(t => t.Id == (int)d.TypeId).Code,
            Number = $"{d.BillingNumber.Code}/{d.Number}",
            Data = d.DocumentDate.ToString("yyyy-MM-dd", CultureInfo.CurrentCulture),
            Customer = d.CustomerName,
            CustomerTaxID = d.CustomerTaxID,
            Status = BillingDocumentStatus.GetCode(d.Status),
            Reason = d.RevokeReason,
            GrossTotal = d.Total.ToString("N2", CultureInfo.CurrentCulture),
            TaxTotal = d.VATValue.ToString("N2", CultureInfo.CurrentCulture),
            NetTotal = d.AffectedValue.ToString("N2", CultureInfo.CurrentCulture),
        }).OrderBy(d => d.Type, StringComparer.OrdinalIgnoreCase).ThenBy(d => d.Number, StringComparer.OrdinalIgnoreCase);
        // Movements take TypeId 7 to 11 inclusive.
        resume.Movements = documents.Where(d => (int)d.TypeId >= 7 && (int)d.TypeId <= 11).Select(d => new ReportSAFTMovementsGoods()
        {
            DeviceId = d.DeviceId,
            ATCUD = d.ATCUD,
            Type = documentTypes.First(t => t.Id == (int)d.TypeId).Code,
            Number = $"{d.BillingNumber.Code}/{d.Number}",
            Data = d.DocumentDate.ToString("yyyy-MM-dd", CultureInfo.CurrentCulture),
            Customer = d.CustomerName,
            CustomerTaxID = d.CustomerTaxID,
            Status = BillingDocumentStatus.GetCode(d.Status),
            Reason = d.RevokeReason,
            GrossTotal = d.Total.ToString("N2", CultureInfo.CurrentCulture),
            TaxTotal = d.VATValue.ToString("N2", CultureInfo.CurrentCulture),
            NetTotal = d.AffectedValue.ToString("N2", CultureInfo.CurrentCulture),
        }).OrderBy(d => d.Type, StringComparer.OrdinalIgnoreCase).ThenBy(d => d.Number, StringComparer.OrdinalIgnoreCase);
        // Working documents take the OR, CM, NE, FC and CC types plus TypeId 18.
        resume.WorkingDocuments = documents.Where(d => d.TypeId == DocumentType.OR || d.TypeId == DocumentType.CM || d.TypeId == DocumentType.NE || d.TypeId == DocumentType.FC || d.TypeId == DocumentType.CC || (int)d.TypeId == 18).Select(d => new ReportSAFTWorkingDocument()
        {
            DeviceId = d.DeviceId,
            ATCUD = d.ATCUD,
            Type = documentTypes.First(t => t.Id == (int)d.TypeId).Code,
            Number = $"{d.BillingNumber.Code}/{d.Number}",
            Data = d.DocumentDate.ToString("yyyy-MM-dd", CultureInfo.CurrentCulture),
            Customer = d.CustomerName,
            CustomerTaxID = d.CustomerTaxID,
            Status = BillingDocumentStatus.GetCode(d.Status),
            Reason = d.RevokeReason,
            GrossTotal = d.Total.ToString("N2", CultureInfo.CurrentCulture),
            TaxTotal = d.VATValue.ToString("N2", CultureInfo.CurrentCulture),
            NetTotal = d.AffectedValue.ToString("N2", CultureInfo.CurrentCulture),
        }).OrderBy(d => d.Type, StringComparer.OrdinalIgnoreCase).ThenBy(d => d.Number, StringComparer.OrdinalIgnoreCase);
        resume.Start = startDate.ToString("yyyy-MM-dd", CultureInfo.CurrentCulture);
        resume.End = endDate.ToString("yyyy-MM-dd", CultureInfo.CurrentCulture);
        // A count is set only for a non-empty section; otherwise the property keeps its default.
        // Movements get no count.
        if (resume.Documents != null && resume.Documents.Any())
        {
            resume.NumberInvoices = resume.Documents.Count().ToString();
        }
        if (resume.Receipts != null && resume.Receipts.Any())
        {
            resume.NumberPayments = resume.Receipts.Count().ToString();
        }
        if (resume.WorkingDocuments != null && resume.WorkingDocuments.Any())
        {
            resume.NumberWorkingDocuments = resume.WorkingDocuments.Count().ToString();
        }
        // The single summary is wrapped in a one-element array to fit the IEnumerable return type.
        return new[] { resume };
    }

    /// <summary>
    /// Returns the documents that have a line pointing at the given document, each with its own
    /// lines and billing number loaded.
    /// </summary>
    public IEnumerable<DocumentHeader> GetDocumentAssociatedDocuments(int documentId, int deviceId)
    {
        using var _ = InitConnection(false, false);
        // The query joins BillingDocumentType, which is filled on first use.
        InitBillingDocumentTypes(_);
        // h is the given document, l are lines whose associated document is h, and adh is the
        // document that owns each such line.
        var documents = _.Query<DocumentHeader>("SELECT adh.* \r\n" +
                                                "FROM DocumentHeader h \r\n" +
                                                "INNER JOIN DocumentLine l ON h.Id = l.AssociatedDocId AND h.DeviceId = l.AssociatedDocDeviceId \r\n" +
                                                "INNER JOIN DocumentHeader adh ON adh.Id = l.DocumentId AND adh.DeviceId = l.DocumentDeviceId \r\n" +
                                                "INNER JOIN BillingDocumentType bdt ON bdt.Id = adh.TypeId \r\n" +
                                                "INNER JOIN BillingNumber bn ON bn.Id = adh.BillingNumberId \r\n" +
                                                "WHERE h.Id=@documentId AND h.DeviceId=@deviceId", new { documentId, deviceId });
        if (documents != null && documents.Any())
        {
            // Line ids are matched together with a device id, so lines are fetched with one query
            // per device, covering all that device's documents at once.
            foreach (var group in documents.GroupBy(d => d.DeviceId))
            {
                var details = _.Query<DocumentLine>("SELECT * FROM DocumentLine WHERE DocumentDeviceId=@deviceId AND DocumentId IN @ids;", new { deviceId = group.Key, ids = group.Select(d => d.Id).ToArray() });
                foreach (var doc in group)
                {
                    // The device query already fixes the device, but the filter still checks both
                    // keys so each document only receives its own lines.
                    doc.DocumentLines = details.Where(l => l.DocumentId == doc.Id && l.DocumentDeviceId == doc.DeviceId).ToArray();
                    // Each document looks up its billing number separately through
                    // GetBillingNumber.
                    doc.BillingNumber = GetBillingNumber(doc.BillingNumberId);
                }
            }
        }
        return DecryptDocuments(documents, false);
    }

    /// <summary>
    /// True when at least one document with Status 1 and TypeId 3 or lower has a line referencing
    /// the given document; a count of 0 gives false.
    /// </summary>
    public bool IsDocumentBilled(int documentId, int deviceId)
    {
        using var _ = InitConnection(false, false);
        return _.ExecuteScalar<int>("SELECT COUNT(1) \r\n" +
                                    "FROM DocumentLine l \r\n" +
                                    "INNER JOIN DocumentHeader h ON h.Id = l.DocumentId AND h.DeviceId = l.DocumentDeviceId \r\n" +
                                    "WHERE l.AssociatedDocId=@documentId AND l.AssociatedDocDeviceId=@deviceId \r\n" +
                                    "AND h.Status = 1 \r\n" +
                                    "AND h.TypeId <= 3;", new { documentId, deviceId }) > 0;
    }

    /// <summary>
    /// Lists, for each line of the given document, the name of the document that line references.
    /// </summary>
    public IEnumerable<AssociatedDocuments> GetBillingDocumentLinesAssociatedDocName(int documentId, int deviceId)
    {
        using var _ = InitConnection(true, false);
        InitBillingDocumentTypes(_);
        return GetBillingDocumentLinesAssociatedDocNames(documentId, deviceId, _);
    }

    /// <summary>
    /// Takes an open connection from the caller, who must already have filled BillingDocumentType,
    /// since the query joins it.
    /// </summary>
    private IEnumerable<AssociatedDocuments> GetBillingDocumentLinesAssociatedDocNames(int documentId, int deviceId, DbConnection connection)
    {
        // The name joins type code, a space, series code, a slash and the number, so type FT,
        // series A and number 12 give "FT A/12". The inner joins drop lines with no associated
        // document.
        var sqlSelect = "SELECT dl.Id, dl.DeviceId, CONCAT(bdt.Code, ' ', bn.Code, '/', adh.Number) AS 'AssociatedDocName', adh.DocumentDate \r\n" +
                        "FROM DocumentLine dl \r\n" +
                        "INNER JOIN DocumentHeader adh ON adh.Id = dl.AssociatedDocId AND adh.DeviceId = dl.AssociatedDocDeviceId \r\n" +
                        "INNER JOIN BillingDocumentType bdt ON bdt.Id = adh.TypeId \r\n" +
                        "INNER JOIN BillingNumber bn ON bn.Id = adh.BillingNumberId \r\n" +
                        "WHERE dl.DocumentId=@documentId AND dl.DocumentDeviceId=@deviceId; ";
        // buffered: true reads all rows before returning, which matters because the public caller
        // disposes the connection as soon as it returns.
        return connection.Query<AssociatedDocuments>(sqlSelect, new { documentId, deviceId }, buffered: true);
    }
}
