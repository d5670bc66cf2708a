/*
 * Gathers and reshapes data about internal documents, supplier-document credits and settlements,
 * internal billing numbers and open customer invoices, using Dapper queries. Each method opens its
 * own connection through InitConnection and disposes it when it returns, so no connection or state
 * is shared between calls. GetInternalDocumentReportData turns a header and its lines into
 * formatted strings for printing, then adds either a VAT summary or a payment list depending on
 * the document type. Billing numbers are replaced as a whole set, and
 * UpdateInvoicesReceiptTotalNoVat writes back a ReceiptTotal for every open invoice.
 */
using Dapper;
using EvneZo.Extensions;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Reports.Entities;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
    /// <summary>
    /// Representa o serviço da base de dados
    /// </summary>
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        /// <summary>
        /// Obtém os dados para impressão do documento interno
        /// </summary>
        /// <param name="documentHeader">Documento interno</param>
        public ReportBillingDocumentHeader? GetInternalDocumentReportData(InternalDocumentHeader? documentHeader)
        {
            using DbConnection connection = InitConnection();

            // A null header yields null; the connection opened above is still disposed because of
            // the using declaration.
            if (documentHeader == null)
            {
                return null;
            }

            // The organization's name, business name, tax ID and logo are copied into the report
            // header below.
            Organization? organization = GetCurrentOrganization();

            // Header amounts are formatted as currency and line amounts as two-decimal numbers,
            // both in the current culture. Each line also keeps its raw decimals in the ...Value
            // properties. Value is the gross amount before discount, e.g. 2.5 × 4 = 10. Supplier
            // fields take priority over customer fields, and CustomerDeviceId falls back to 0 when
            // neither party is set. DocumentNo joins type, code and number as "{type}
            // {code}/{number}", so code A and number 12 end in "A/12".
            var result = new ReportBillingDocumentHeader()
            {
                DocumentDate = documentHeader.DocumentDate,
                Number = documentHeader.Number.ToString(CultureInfo.CurrentCulture),
                TypeId = (int)documentHeader.TypeId,
                BillingNumber = documentHeader.Number.ToString(CultureInfo.CurrentCulture),
                DocumentNo = string.Format(CultureInfo.CurrentCulture, "{0} {1}/{2}", documentHeader.TypeId, documentHeader.BillingNumber.Code, documentHeader.Number),
                DocumentTypeName = documentHeader.BillingNumber.GetFullName(),
                Total = documentHeader.Total.ToString("C", CultureInfo.CurrentCulture),
                VATValue = documentHeader.VATValue.ToString("C", CultureInfo.CurrentCulture),
                AffectedValue = documentHeader.AffectedValue.ToString("C", CultureInfo.CurrentCulture),
                Discount = documentHeader.Discount.ToString("C", CultureInfo.CurrentCulture),
                Status = (int)documentHeader.Status,
                DocumentDescription = documentHeader.DocumentDescription,

                OrganizationName = organization.Name,
                BusinessName = organization.BusinessName,
                OrganizationTaxRegistrationNumber = organization.TaxID,
                BillingLogo = organization.BillingLogo,
                CustomerName = documentHeader.Supplier?.Name ?? documentHeader.Customer?.Name ?? null,
                CustomerTaxID = documentHeader.Supplier?.SupplierTaxID ?? documentHeader.Customer?.TaxRegistrationNumber ?? null,
                CustomerNumber = documentHeader.Supplier?.Number ?? documentHeader.Customer?.Number ?? null,
                CustomerDeviceId = documentHeader.Supplier?.DeviceId ?? documentHeader.Customer?.DeviceId ?? 0,
                Lines = documentHeader.Lines.Select(l => new ReportBillingDocumentLines
                {
                    LineDate = l.LineDate,
                    VATPercentage = l.VATPercentage.ToString("N2", CultureInfo.CurrentCulture),
                    UnitPrice = l.UnitPrice.ToString("N2", CultureInfo.CurrentCulture),
                    Quantity = l.Quantity.ToString("N2", CultureInfo.CurrentCulture),
                    Discount = l.Discount.ToString("N2", CultureInfo.CurrentCulture),
                    Total = l.Total.ToString("N2", CultureInfo.CurrentCulture),

                    VATPercentageValue = l.VATPercentage,
                    UnitPriceValue = l.UnitPrice,
                    QuantityValue = l.Quantity,
                    DiscountValue = l.Discount,
                    TotalValue = l.Total,
                    Value = l.UnitPrice * l.Quantity,
                    ProductName = l.ProductName,
                    ProductCode = l.ProductCode,
                    ProductSerialNumber = l.ProductSerialNumber,
                    Description = l.Description,
                    AssociatedDocument = l.AssociatedDocName,
                }).ToList(),
            };

            // Types 1 and 5 get a VAT summary grouped by rate. Net is price × quantity × (1 −
            // discount%), and tax is net × VAT%. For example, price 10, quantity 3, discount 10
            // and VAT 23 give net 27 and tax 6.21. Lines with quantity ≤ 0 are left out, and a
            // header whose Number is ≤ 0 returns no rows.
            if (result.TypeId == 1 || result.TypeId == 5)
            {
                var taxesQuery = @"SELECT dl.VATPercentage
, SUM(dl.UnitPrice * dl.Quantity * (1 - dl.Discount * 0.01)) AS 'NetTotal'
, SUM(dl.UnitPrice * dl.Quantity * (1 - dl.Discount * 0.01) * dl.VATPercentage * 0.01) AS 'TaxAmount'
FROM InternalDocumentLine dl
INNER JOIN InternalDocumentHeader dh ON dh.Id = dl.DocumentId AND dh.DeviceId = dl.DocumentDeviceId
WHERE dl.DocumentId = @Id AND dl.DocumentDeviceId = @DeviceId 
AND dl.Quantity > 0
AND dh.Number > 0
GROUP BY dl.VATPercentage, dh.DecimalPlaces;";

                // Dapper fills @Id and @DeviceId from the header object's properties of the same
                // names.
                result.Taxes = connection.Query<ReportBillingDocumentTaxes>(taxesQuery, documentHeader);
            }

            // Type 3 lists the payments recorded against this receipt. Bank and payment type are
            // outer-joined, so a payment without them still appears with null columns.
            if (result.TypeId == 3)
            {
                var paymentQuery = @"SELECT b.Name AS 'Bank', pt.Code AS 'PaymentType', p.Description, p.PaymentDate, p.DoneDate, p.Total
FROM CurrentAccountPayment p
INNER JOIN InternalDocumentHeader dh ON dh.Id = p.SupplierReceiptDocId AND dh.DeviceId = p.SupplierReceiptDocDeviceId
LEFT OUTER JOIN Bank b ON b.Id = p.BankId AND b.DeviceId = p.BankDeviceId
LEFT OUTER JOIN PaymentType pt ON pt.Id = p.PaymentTypeId AND pt.DeviceId = p.PaymentTypeDeviceId
WHERE p.SupplierReceiptDocId = @Id AND p.SupplierReceiptDocDeviceId = @DeviceId;";

                result.Payments = connection.Query<ReportBillingDocumentPayments>(paymentQuery, documentHeader);

                if (result.Lines.Any())
                {
                    foreach (var line in result.Lines)
                    {
                        // The description is cleared when the associated document name already
                        // contains it (case-insensitive), which keeps the printed line from
                        // repeating that text.
                        if (!string.IsNullOrWhiteSpace(line.Description) && !string.IsNullOrWhiteSpace(line.AssociatedDocument) && line.AssociatedDocument.Contains(line.Description, StringComparison.InvariantCultureIgnoreCase))
                        {
                            line.Description = null;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns every line of one internal document, keyed by the document's id and device id.
        /// </summary>
        public async Task<IEnumerable<InternalDocumentLine>?> GetInternalDocLinesAsync(int id, int deviceId)
        {
            using DbConnection connection = InitConnection();

            return await connection.QueryAsync<InternalDocumentLine>("SELECT * FROM InternalDocumentLine WHERE DocumentId=@id AND DocumentDeviceId=@deviceId;", new { id, deviceId }).ConfigureAwait(false);
        }

        /// <summary>
        /// Builds candidate credit lines from a supplier document. Each line's quantity is reduced
        /// by what active credit documents have already credited against it.
        /// </summary>
        public async Task<IEnumerable<InternalDocumentLine>?> GetInternalDocLinesForCreditAsync(int id, int deviceId, DateTime supplierDocumentDate)
        {
            using DbConnection connection = InitConnection();

            // When the supplier document is tax-free, every resulting line gets a 0% VAT rate.
            var supplierDocTaxFree = await connection.ExecuteScalarAsync<bool>("SELECT TaxFree FROM SupplierDocument WHERE Id=@id AND DeviceId=@deviceId;", new { id, deviceId }).ConfigureAwait(false);
            var supplierLines = await connection.QueryAsync<SupplierDocLine>(@"SELECT * 
FROM SupplierDocLine
WHERE DocumentId=@id AND DocumentDeviceId=@deviceId;", new { id, deviceId }).ConfigureAwait(false);
            // Collects lines of active (Status 1) type 5 documents that point at this supplier
            // document; these are the quantities already credited.
            var creditLines = await connection.QueryAsync<InternalDocumentLine>(@"SELECT l.* 
FROM InternalDocumentLine l 
INNER JOIN InternalDocumentHeader h ON h.Id = l.documentId AND h.DeviceId = l.DocumentDeviceId 
WHERE 
    h.TypeId=5 
    AND h.Status = 1 
    AND l.AssociatedSupplierDocId = @id AND l.AssociatedSupplierDocDeviceId = @deviceId;", new { id, deviceId }).ConfigureAwait(false);

            // VAT rates are those valid at the supplier document's date. Each line's VatCode is
            // matched case-insensitively, and an unmatched code gives 0% with a null
            // VatsHistoryId.
            var vats = GetVatValues(supplierDocumentDate);
            var lines = new List<InternalDocumentLine>();

            foreach (var line in supplierLines)
            {
                var vat = vats.FirstOrDefault(v => string.Equals(v.Code, line.VatCode, StringComparison.OrdinalIgnoreCase));
                var newLine = new InternalDocumentLine
                {
                    VATPercentage = supplierDocTaxFree || vat == null ? decimal.Zero : vat.Tax,
                    VatsHistoryId = vat?.Id,
                    AssociatedSupplierDocId = id,
                    AssociatedSupplierDocDeviceId = deviceId,
                    AssociatedSupplierLineId = line.Id,
                    AssociatedSupplierLineDeviceId = line.DeviceId,
                    Quantity = line.Quantity,
                    UnitPrice = line.UnitPrice,
                    ProductCode = line.ProductCode,
                    ProductName = line.ProductName,
                    ProductId = line.ProductId,
                    ProductDeviceId = line.ProductDeviceId,
                };

                // Credits are matched per supplier line by id and device id. For example, quantity
                // 10 with credits of 3 and 2 leaves 5, which also becomes MaxQuantity.
                var lineCredits = creditLines?.Where(l => l.AssociatedSupplierLineId == line.Id && l.AssociatedSupplierLineDeviceId == line.DeviceId);

                if (lineCredits != null && lineCredits.Any())
                {
                    foreach (var credit in lineCredits)
                    {
                        newLine.Quantity -= credit.Quantity;
                    }
                }

                newLine.MaxQuantity = newLine.Quantity;
                // MaxUnitPrice keeps the supplier's unit price as the upper limit for the credit
                // line.
                newLine.MaxUnitPrice = newLine.UnitPrice;

                // Lines already fully credited (remaining quantity ≤ 0) are dropped from the
                // result.
                if (newLine.Quantity <= decimal.Zero)
                {
                    continue;
                }

                lines.Add(newLine);
            }

            return lines;
        }

        /// <summary>
        /// Adds the totals of active receipts (type 3) and credits (type 5) that have at least one
        /// line pointing at the supplier document. The DISTINCT subquery counts each document once
        /// even when several of its lines reference it. For example, a receipt of 100 and a credit
        /// of 20 return 120.
        /// </summary>
        public async Task<decimal> GetSupplierDocumentMissingPayment(int documentId, int deviceId)
        {
            using DbConnection connection = InitConnection(true);

            var partialPaymentsQuery = @"SELECT h.Total
FROM InternalDocumentHeader h
INNER JOIN (
    SELECT DISTINCT l.DocumentId, l.DocumentDeviceId
    FROM InternalDocumentLine l
    WHERE l.AssociatedSupplierDocId = @id AND l.AssociatedSupplierDocDeviceId = @deviceId
) l ON l.DocumentId = h.Id AND l.DocumentDeviceId = h.DeviceId
WHERE h.Status = 1 AND h.TypeId = 3; ";

            var partialCreditsQuery = @"SELECT h.Total
FROM InternalDocumentHeader h
INNER JOIN (
    SELECT DISTINCT l.DocumentId, l.DocumentDeviceId
    FROM InternalDocumentLine l
    WHERE l.AssociatedSupplierDocId = @id AND l.AssociatedSupplierDocDeviceId = @deviceId
) l ON l.DocumentId = h.Id AND l.DocumentDeviceId = h.DeviceId
WHERE h.Status = 1 AND h.TypeId = 5; ";

            var partialPayments = await connection.QueryAsync<InternalDocumentHeader>(partialPaymentsQuery, new { id = documentId, deviceId }).ConfigureAwait(false);
            var partialCredits = await connection.QueryAsync<InternalDocumentHeader>(partialCreditsQuery, new { id = documentId, deviceId }).ConfigureAwait(false);

            return partialPayments.Sum(d => d.Total) + partialCredits.Sum(d => d.Total);
        }

        /// <summary>
        /// Returns only active billing numbers for this device and document type whose EndDate has
        /// not yet passed.
        /// </summary>
        public async Task<IEnumerable<InternalBillingNumber>?> GetInternalBillingNumbersAsync(InternalDocumentType documentType)
        {
            using DbConnection connection = InitConnection();

            var deviceId = GetDeviceId();

            return await connection.QueryAsync<InternalBillingNumber>("SELECT * FROM InternalBillingNumber WHERE IsActive=1 AND DeviceId=@deviceId AND DocumentTypeId=@documentType AND EndDate >= CURRENT_TIMESTAMP;", new { documentType, deviceId }).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns every billing number of this device, including inactive or expired ones.
        /// </summary>
        public async Task<IEnumerable<InternalBillingNumber>?> GetInternalBillingNumbersAsync()
        {
            using DbConnection connection = InitConnection();

            var deviceId = GetDeviceId();

            return await connection.QueryAsync<InternalBillingNumber>("SELECT * FROM InternalBillingNumber WHERE DeviceId=@deviceId;", new { deviceId }).ConfigureAwait(false);
        }

        public InternalBillingNumber? GetInternalBillingNumber(int id)
        {
            using DbConnection connection = InitConnection();

            return connection.QueryFirstOrDefault<InternalBillingNumber>("SELECT * FROM InternalBillingNumber WHERE Id=@id;", new { id });
        }

        /// <summary>
        /// Runs on the thread pool. The DELETE has no WHERE clause, so rows of every device are
        /// removed before the given set is inserted, one execute per item. Both timestamps are set
        /// to the database's current time.
        /// </summary>
        public Task UpdateInternalBillingNumber(IEnumerable<InternalBillingNumber> billingNumbers)
        {
            return Task.Run(() =>
            {
                using DbConnection connection = InitConnection();

                connection.Execute("DELETE FROM InternalBillingNumber;");

                foreach (var b in billingNumbers)
                {
                    connection.Execute(@"INSERT INTO InternalBillingNumber 
(Id,DeviceId,OrganizationId,Code,Description,IsActive,DocumentTypeId,StartDate,EndDate,CopyNumber,IsTaxIncluded,
PaperSizeId,SystemEntryDate,LastUpdateDate)
VALUES
(@Id,@DeviceId,@OrganizationId,@Code,@Description,@IsActive,@DocumentTypeId,@StartDate,@EndDate,@CopyNumber,@IsTaxIncluded,
@PaperSizeId,CURRENT_TIMESTAMP,CURRENT_TIMESTAMP);", b);
                }
            });
        }

        /// <summary>
        /// Recomputes ReceiptTotal for each open invoice (type 1, Status 1) from the lines of
        /// active type 12 and 21 documents that reference it.
        /// </summary>
        public Task UpdateInvoicesReceiptTotalNoVat()
        {
            return Task.Run(() =>
            {
                using DbConnection connection = InitConnection(true);

                var docs = connection.Query<DocumentHeader>(@"SELECT Id, DeviceId, Total, ReceiptTotal 
FROM DocumentHeader 
WHERE TypeId = 1 AND Status = 1; ");

                // With no open invoices there is nothing to update.
                if (docs.IsNullOrEmpty())
                {
                    return;
                }

                foreach (var doc in docs)
                {
                    // Each receipt line counts at its VAT-inclusive price. When the receipt is not
                    // tax-included, the price is grossed up and rounded, e.g. 100 at 23% gives
                    // 123.
                    var receiptQuery = @"    SELECT CASE WHEN h.IsTaxIncluded = 1 THEN l.UnitPrice ELSE ROUND(l.UnitPrice * (1 + 0.01 * l.VatPercentage), 2) END AS 'Total' 
    FROM DocumentLine l 
    INNER JOIN DocumentHeader h ON h.Id = l.DocumentId AND h.DeviceId = l.DocumentDeviceId 
    WHERE h.Status = 1 AND h.TypeId IN (12, 21) AND l.AssociatedDocId = @Id AND l.AssociatedDocDeviceId = @DeviceId; ";

                    var receiptLines = connection.Query<ReceiptLine>(receiptQuery, new { doc.Id, doc.DeviceId });

                    if (receiptLines != null && receiptLines.Any())
                    {
                        // The sum is capped at the invoice total, so receipts of 123 against a
                        // total of 120 store 120.
                        doc.ReceiptTotal = Math.Min(doc.Total, receiptLines.Sum(d => d.Total));
                    }
                }

                var sql = @"UPDATE DocumentHeader SET ReceiptTotal=@ReceiptTotal WHERE Id=@Id AND DeviceId=@DeviceId;";
                // Dapper runs the UPDATE once per document. Documents without receipt lines write
                // back the ReceiptTotal they were read with.
                connection.Execute(sql, docs);
            });
        }

        /// <summary>
        /// Returns the settlement rows recorded for one billing document.
        /// </summary>
        public async Task<IEnumerable<BillingDocumentSettlement>?> GetBillingDocumentSettlementsAsync(int documentId, int deviceId)
        {
            using DbConnection connection = InitConnection();

            var sql = @"SELECT * 
FROM BillingDocumentSettlement 
WHERE DocumentHeaderId=@documentId AND DocumentHeaderDeviceId=@deviceId;";

            return await connection.QueryAsync<BillingDocumentSettlement>(sql, new { documentId, deviceId }).ConfigureAwait(false);
        }

        /// <summary>
        /// Selects open invoices that still have a balance within the inclusive date range, oldest
        /// SystemHashDate first. The balance is Total (or AffectedValue when not tax-included)
        /// minus the rounded CorrectiveTotal and ReceiptTotal, with nulls treated as 0. For
        /// example, 100 − 20 − 80 = 0 is excluded.
        /// </summary>
        public async Task<IEnumerable<DocumentHeader>> GetBillingDocumentsToPayByDateAsync(DateTime start, DateTime end)
        {
            using DbConnection connection = InitConnection();

            var query = @"SELECT * 
FROM DocumentHeader 
WHERE TypeId = 1 AND Status = 1 
AND CASE WHEN IsTaxIncluded = 1 THEN Total ELSE AffectedValue END - COALESCE(ROUND(CorrectiveTotal, 2), 0) - COALESCE(ROUND(ReceiptTotal, 2), 0) > 0 
AND DocumentDate >= @start AND DocumentDate <= @end 
ORDER BY SystemHashDate;";

            var documents = await connection.QueryAsync<DocumentHeader>(query, new { start = start, end = end }).ConfigureAwait(false);

            if (documents != null && documents.Any())
            {
                // The referenced billing numbers are loaded in a single query, with Dapper
                // expanding the array into the IN list, and then attached to their documents.
                var ids = documents.Select(d => d.BillingNumberId).Distinct().ToArray();
                var billingNumbers = await connection.QueryAsync<BillingNumber>("SELECT * FROM BillingNumber WHERE Id IN @ids;", new { ids }).ConfigureAwait(false);

                if (billingNumbers != null && billingNumbers.Any())
                {
                    foreach (var doc in documents)
                    {
                        doc.BillingNumber = billingNumbers.FirstOrDefault(b => b.Id == doc.BillingNumberId);
                    }
                }
            }

            // The documents are passed through DecryptDocuments before being returned.
            return DecryptDocuments(documents.ToArray(), false);
        }
    }
}
