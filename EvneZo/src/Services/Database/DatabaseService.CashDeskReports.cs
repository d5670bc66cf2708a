/*
 * Builds the cash desk reports for a shift. Five methods take document headers already loaded by
 * the caller, keep normal documents with a positive number, total them in TotalsByDoc rows, and
 * then turn each row into a report entity whose amounts are strings formatted with the current
 * culture. Product, product-type and category totals are recalculated rather than read from the
 * stored document totals: each document's tax settings are copied onto a scratch DocumentHeader,
 * which is given a subset of lines before UpdateTotalsSummary is called. The payment, movement,
 * resume and shift lookups read the database through InitConnection with Dapper. The resume can
 * also find the user's open shift on this device when no shift id is given.
 */
using Dapper;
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
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        #region ReportsForCashDeskWorking

        /// <summary>
        /// Retrieves the working cash desk totals by billing number.
        /// </summary>
        /// <param name="documents">The documents.</param>
        public IEnumerable<WorkingCashDeskTotalsByDoc> GetWorkingCashDeskTotalsByBillingNumber(IEnumerable<DocumentHeader> documents)
        {
            // No type filter is applied here, so every normal document with a positive number
            // counts. Rows are grouped by type and billing number code together, and the row name
            // puts the type in parentheses before the code. The query is lazy and runs each time
            // it is enumerated.
            var reportLines = documents
                .Where(d => d.Status == DocumentStatus.Normal && d.Number > 0)
                .GroupBy(d => new { d.TypeId, d.BillingNumber.Code })
                .Select(g => new TotalsByDoc
                {
                    Name = string.Format("({0}) {1}", g.Key.TypeId, g.Key.Code),
                    GrossTotal = g.Sum(c => c.Total),
                    NetTotal = g.Sum(c => c.AffectedValue),
                    TaxTotal = g.Sum(c => c.VATValue)
                });

            List<WorkingCashDeskTotalsByDoc> reportFinalLines = new List<WorkingCashDeskTotalsByDoc>();

            // reportLines is never null. Any() runs the grouping once and the foreach runs it
            // again, so the source documents are enumerated twice.
            if (reportLines != null && reportLines.Any())
            {
                foreach (TotalsByDoc line in reportLines)
                {
                    reportFinalLines.Add(new WorkingCashDeskTotalsByDoc
                    {
                        Name = line.Name,
                        GrossTotal = line.GrossTotal.ToString("N", CultureInfo.CurrentCulture),
                        NetTotal = line.NetTotal.ToString("N", CultureInfo.CurrentCulture),
                        TaxTotal = line.TaxTotal.ToString("N", CultureInfo.CurrentCulture)
                    });
                }
            }

            // The caller gets an array copy, and an empty input gives an empty array rather than
            // null.
            return reportFinalLines.ToArray();
        }

        /// <summary>
        /// Retrieves the total values and quantity by product.
        /// </summary>
        /// <param name="documents">The documents.</param>
        public IEnumerable<WorkingCashDeskTotalsByProduct> GetWorkingCashDeskTotalsByProduct(IEnumerable<DocumentHeader> documents)
        {
            // Only types whose numeric value is 3 or less are totalled, under the same
            // normal-status and positive-number rules as the billing-number report.
            var filteredDocuments = documents.Where(d => (int)d.TypeId <= 3 && d.Status == DocumentStatus.Normal && d.Number > 0);
            var reportLines = new List<TotalsByDoc>();
            var lines = new List<DocumentLine>();
            // GroupLineByCodeOrName supplies the grouping key as a DocumentLine, so which lines
            // share a group depends on that method and on DocumentLine's equality.
            var groupLines = new Func<DocumentLine, DocumentLine>(GroupLineByCodeOrName);
            foreach (var doc in filteredDocuments)
            {
                var documentHeaders = doc.DocumentLines.GroupBy(groupLines);
                // The scratch header copies the tax-inclusion flag and both decimal-place
                // settings, so the recalculation below uses this document's tax mode and rounding.
                var header = new DocumentHeader
                {
                    IsTaxIncluded = doc.IsTaxIncluded,
                    DecimalPlaces = doc.DecimalPlaces,
                    DecimalPlacesTaxes = doc.DecimalPlacesTaxes,
                };
                lines.Clear();
                foreach (var line in documentHeaders)
                {
                    // Each group becomes one synthetic line built only from the key line's fields
                    // (quantity, unit price, VAT rate and both discounts) plus the document's
                    // decimal places.
                    lines.Add(new DocumentLine
                    {
                        ProductCode = line.Key.ProductCode,
                        Quantity = line.Key.Quantity,
                        UnitPrice = line.Key.UnitPrice,
                        VATPercentage = line.Key.VATPercentage,
                        Discount = line.Key.Discount,
                        Discount2 = line.Key.Discount2,
                        DecimalPlaces = doc.DecimalPlaces,
                    });
                    // The header holds a reference to the shared lines list, which holds exactly
                    // this one line at this point. UpdateTotalsSummary is called before Total,
                    // AffectedValue and VATValue are read, so those values belong to this group
                    // within this document.
                    header.DocumentLines = lines;
                    header.UpdateTotalsSummary();

                    // Rows are matched across all documents by product code, ignoring case, with a
                    // linear search. A code seen again adds its total, net, tax and key quantity
                    // to the existing row; for example, a gross of 10.00 and then 5.50 gives
                    // 15.50.
                    var currentLine = reportLines?.FirstOrDefault(c => c.Name.Equals(line.Key.ProductCode, StringComparison.OrdinalIgnoreCase));
                    if (currentLine != null)
                    {
                        currentLine.GrossTotal += header.Total;
                        currentLine.NetTotal += header.AffectedValue;
                        currentLine.TaxTotal += header.VATValue;
                        currentLine.Qt += line.Key.Quantity;
                    }
                    else
                    {
                        reportLines.Add(new TotalsByDoc
                        {
                            Name = line.Key.ProductCode,
                            GrossTotal = header.Total,
                            NetTotal = header.AffectedValue,
                            TaxTotal = header.VATValue,
                            Qt = line.Key.Quantity
                        });
                    }

                    // The header still points at this same list, so emptying it here keeps the
                    // next group from being totalled together with this one.
                    lines.Clear();
                }
            }

            // Each row is converted to strings, and the quantity also uses the N format, which
            // applies the culture's default number of decimals.
            var reportFinalLines = new List<WorkingCashDeskTotalsByProduct>();
            if (reportLines != null && reportLines.Count > 0)
            {
                foreach (var line in reportLines)
                {
                    reportFinalLines.Add(new WorkingCashDeskTotalsByProduct
                    {
                        Code = line.Name,
                        GrossTotal = line.GrossTotal.ToString("N", CultureInfo.CurrentCulture),
                        NetTotal = line.NetTotal.ToString("N", CultureInfo.CurrentCulture),
                        TaxTotal = line.TaxTotal.ToString("N", CultureInfo.CurrentCulture),
                        Qt = line.Qt.ToString("N", CultureInfo.CurrentCulture)
                    });
                }
            }

            return reportFinalLines.ToArray();
        }

        /// <summary>
        /// Retrieves the total values and quantity by product type
        /// </summary>
        /// <param name="documents">The documents.</param>
        public IEnumerable<WorkingCashDeskTotalsByProduct> GetWorkingCashDeskTotalsByProductType(IEnumerable<DocumentHeader> documents)
        {
            var filteredDocuments = documents.Where(d => (int)d.TypeId <= 3 && d.Status == DocumentStatus.Normal && d.Number > 0);
            var reportLines = new List<TotalsByDoc>();
            var lines = new List<DocumentLine>();
            // Follows the per-product flow, but the key comes from GroupLineByCodeNameProductType
            // and the synthetic line also carries the group name and product type.
            var groupLines = new Func<DocumentLine, DocumentLine>(GroupLineByCodeNameProductType);
            foreach (var doc in filteredDocuments)
            {
                var documentHeaders = doc.DocumentLines.GroupBy(groupLines);
                var header = new DocumentHeader
                {
                    IsTaxIncluded = doc.IsTaxIncluded,
                    DecimalPlaces = doc.DecimalPlaces,
                    DecimalPlacesTaxes = doc.DecimalPlacesTaxes,
                };
                lines.Clear();
                foreach (var line in documentHeaders)
                {
                    lines.Add(new DocumentLine
                    {
                        ProductCode = line.Key.ProductCode,
                        Quantity = line.Key.Quantity,
                        UnitPrice = line.Key.UnitPrice,
                        VATPercentage = line.Key.VATPercentage,
                        Discount = line.Key.Discount,
                        Discount2 = line.Key.Discount2,
                        GroupName = line.Key.GroupName,
                        ProductType = line.Key.ProductType,
                        DecimalPlaces = doc.DecimalPlaces,
                    });
                    header.DocumentLines = lines;
                    header.UpdateTotalsSummary();

                    // Matching is still by product code only. If one code turns up with different
                    // product types, all its amounts go into the first row created, which keeps
                    // the first product type seen.
                    var currentLine = reportLines?.FirstOrDefault(c => c.Name.Equals(line.Key.ProductCode, StringComparison.OrdinalIgnoreCase));
                    if (currentLine != null)
                    {
                        currentLine.GrossTotal += header.Total;
                        currentLine.NetTotal += header.AffectedValue;
                        currentLine.TaxTotal += header.VATValue;
                        currentLine.Qt += line.Key.Quantity;
                    }
                    else
                    {
                        reportLines.Add(new TotalsByDoc
                        {
                            Group = line.Key.ProductType,
                            Name = line.Key.ProductCode,
                            GrossTotal = header.Total,
                            NetTotal = header.AffectedValue,
                            TaxTotal = header.VATValue,
                            Qt = line.Key.Quantity
                        });
                    }

                    lines.Clear();
                }
            }

            var reportFinalLines = new List<WorkingCashDeskTotalsByProduct>();
            if (reportLines != null && reportLines.Count > 0)
            {
                foreach (var line in reportLines)
                {
                    // Besides the formatted strings, the unformatted totals and quantity are kept
                    // in the Value properties.
                    reportFinalLines.Add(new WorkingCashDeskTotalsByProduct
                    {
                        ProductType = line.Group,
                        Code = line.Name,
                        GrossTotal = line.GrossTotal.ToString("N", CultureInfo.CurrentCulture),
                        NetTotal = line.NetTotal.ToString("N", CultureInfo.CurrentCulture),
                        TaxTotal = line.TaxTotal.ToString("N", CultureInfo.CurrentCulture),
                        Qt = line.Qt.ToString("N", CultureInfo.CurrentCulture),
                        GrossTotalValue = line.GrossTotal,
                        NetTotalValue = line.NetTotal,
                        TaxTotalValue = line.TaxTotal,
                        QtValue = line.Qt
                    });
                }
            }

            return reportFinalLines.ToArray();
        }

        /// <summary>
        /// Retrieves the total values and quantity by payment mechanism.
        /// </summary>
        /// <param name="documents">The documents.</param>
        public IEnumerable<EvneZo.Reports.Entities.WorkingCashDeskTotalsByPayments> GetWorkingCashDeskTotalsByPayments(IEnumerable<DocumentHeader> documents)
        {
            // Uses the same document filter as the product reports: types numbered 3 or less,
            // normal status, positive number.
            var filteredDocuments = documents.Where(d => (int)d.TypeId <= 3 && d.Status == DocumentStatus.Normal && d.Number > 0);
            IEnumerable<PaymentMechanism> pm;
            // Dapper opens the closed connection for the query and buffers the rows by default, so
            // pm is already a full list when the using statement disposes the connection. The lazy
            // grouping below reads pm later without any connection.
            using (var conn = InitConnection())
                pm = conn.Query<PaymentMechanism>("SELECT * FROM PaymentMechanism;");
            // Documents are grouped by the customer payment mechanism id, and each group's name is
            // looked up among the loaded mechanisms as "Code - Description". An id with no match
            // yields a null name.
            var reportLines = filteredDocuments
                .GroupBy(d => d.PaymentMechanismCustomerId)
                .Select(g => new TotalsByDoc
                {
                    Name = pm.Where(p => p.Id == g.Key).Select(p => p.Code + " - " + p.Description).FirstOrDefault(),
                    GrossTotal = g.Sum(c => c.Total),
                    NetTotal = g.Sum(c => c.AffectedValue),
                    TaxTotal = g.Sum(c => c.VATValue)
                });

            List<EvneZo.Reports.Entities.WorkingCashDeskTotalsByPayments> reportFinalLines = new List<EvneZo.Reports.Entities.WorkingCashDeskTotalsByPayments>();

            if (reportLines != null && reportLines.Any())
            {
                foreach (TotalsByDoc line in reportLines)
                {
                    // A null name, coming from an unmatched or missing mechanism id, is shown as
                    // "Desconhecido".
                    reportFinalLines.Add(new EvneZo.Reports.Entities.WorkingCashDeskTotalsByPayments
                    {
                        Code = line.Name ?? "Desconhecido",
                        GrossTotal = line.GrossTotal.ToString("N", CultureInfo.CurrentCulture),
                        NetTotal = line.NetTotal.ToString("N", CultureInfo.CurrentCulture),
                        TaxTotal = line.TaxTotal.ToString("N", CultureInfo.CurrentCulture)
                    });
                }
            }

            return reportFinalLines.ToArray();
        }

        /// <summary>
        /// Retrieves the total values and quantity by category
        /// </summary>
        /// <param name="documents">The documents.</param>
        public IEnumerable<WorkingCashDeskTotalsByCategory> GetWorkingCashDeskTotalsByCategory(IEnumerable<DocumentHeader> documents)
        {
            // Uses the same document filter as the product reports.
            var filteredDocuments = documents.Where(d => (int)d.TypeId <= 3 && d.Status == DocumentStatus.Normal && d.Number > 0);
            var reportLines = new List<TotalsByDoc>();
            foreach (var doc in filteredDocuments)
            {
                // Categories are the distinct group names in this document compared without regard
                // to case, so "Food" and "FOOD" form one category spelled as first met.
                var documentHeaders = doc.DocumentLines.Select(l => l.GroupName).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
                var header = new DocumentHeader
                {
                    IsTaxIncluded = doc.IsTaxIncluded,
                    DecimalPlaces = doc.DecimalPlaces,
                    DecimalPlacesTaxes = doc.DecimalPlacesTaxes,
                };
                foreach (var category in documentHeaders)
                {
                    // The scratch header gets only this category's lines. ToArray takes a copy, so
                    // the header is not tied to the lazy query.
                    header.DocumentLines = doc.DocumentLines.Where(c => string.Equals(c.GroupName, category, StringComparison.OrdinalIgnoreCase)).ToArray();
                    // This report uses the value returned by UpdateTotalsSummary rather than the
                    // header's totals: one entry per tax, each with a code, a taxable base and a
                    // tax amount.
                    var summary = header.UpdateTotalsSummary();
                    foreach (var tax in summary)
                    {
                        // Rows are keyed by tax code and category name together, so one category
                        // sold at two VAT rates gives two rows. The tax code is stored in
                        // VATPercentage, only net and tax are summed, and GrossTotal stays zero.
                        var currentLine = reportLines?.FirstOrDefault(c => c.VATPercentage == tax.TaxCode && c.Name.Equals(category, StringComparison.OrdinalIgnoreCase));
                        if (currentLine != null)
                        {
                            currentLine.NetTotal += tax.TaxBase;
                            currentLine.TaxTotal += tax.TaxAmount;
                        }
                        else
                        {
                            reportLines.Add(new TotalsByDoc
                            {
                                Name = category,
                                NetTotal = tax.TaxBase,
                                TaxTotal = tax.TaxAmount,
                                VATPercentage = tax.TaxCode
                            });
                        }
                    }
                }
            }

            var reportFinalLines = new List<WorkingCashDeskTotalsByCategory>();
            if (reportLines != null && reportLines.Count > 0)
            {
                foreach (var line in reportLines)
                {
                    // VatTax is the tax code formatted with N; for example, 23 becomes "23.00" in
                    // an English culture.
                    reportFinalLines.Add(new WorkingCashDeskTotalsByCategory
                    {
                        Code = line.Name,
                        VatTax = line.VATPercentage.ToString("N", CultureInfo.CurrentCulture),
                        NetTotal = line.NetTotal.ToString("N", CultureInfo.CurrentCulture),
                        TaxTotal = line.TaxTotal.ToString("N", CultureInfo.CurrentCulture),
                    });
                }
            }

            return reportFinalLines.ToArray();
        }

        /// <summary>
        /// Retrieves the working cash desk movements report
        /// </summary>
        /// <param name="workingCashDeskId">The current working cash desk identifier.</param>
        /// <param name="workingCashDeskDeviceId">The current working cash desk device identifier.</param>
        public IEnumerable<EvneZo.Reports.Entities.WorkingCashDeskMovements> GetWorkingCashDeskMovementsReport(int workingCashDeskId, int workingCashDeskDeviceId)
        {
            var reportLines = new List<EvneZo.Reports.Entities.WorkingCashDeskMovements>();
            var organization = cacheService.Organization;
            using (var conn = InitConnection())
            {
                // This query opens the connection explicitly, while the other queries in this file
                // leave opening to Dapper.
                conn.Open();

                // Only three columns are read, filtered by both shift id and device id, the same
                // pair used to look up a shift elsewhere in this file.
                var movements = conn.Query<EvneZo.Models.WorkingCashDeskMovements>("SELECT Description,MovementType,Quantity FROM WorkingCashDeskMovements WHERE WorkingCashDeskId = @id AND WorkingCashDeskDeviceId = @deviceid;", new { id = workingCashDeskId, deviceid = workingCashDeskDeviceId });
                if (movements != null && movements.Any())
                {
                    foreach (var line in movements)
                    {
                        // The report's MovementType takes the model's MovementDescription, which
                        // is not one of the selected columns. A null description or movement
                        // description prints as "-". Quantity uses N plus the organization's
                        // decimal places from cacheService; for example, 3 gives "N3", and 2.5
                        // prints as "2.500" in an English culture.
                        reportLines.Add(new EvneZo.Reports.Entities.WorkingCashDeskMovements
                        {
                            Description = line.Description ?? "-",
                            MovementType = line.MovementDescription ?? "-",
                            Quantity = line.Quantity.ToString("N" + organization.DecimalPlaces.ToString(), CultureInfo.CurrentCulture)
                        });
                    }
                }

                // The list itself is returned, and it may be empty but is never null.
                return reportLines;
            }
        }
        #endregion

        /// <summary>
        /// Retrieves the sales totals based on all received documents for the current working cash desk.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="workingCashDeskId">The current working cash desk identifier.</param>
        /// <param name="workingCashDeskDeviceId">The current working cash desk device identifier.</param>
        public IList<EvneZo.Models.WorkingCashDeskTotalsByPayments> GetWorkingCashDeskTotalResume(string userId, int workingCashDeskId = 0, int workingCashDeskDeviceId = 0)
        {
            using (var conn = InitConnection(readOnly: true))
            {
                // A shift id of 0 means the current shift. The device id argument is replaced by
                // this device's id, and the newest shift on it with no end date for this user is
                // chosen.
                if (workingCashDeskId == 0)
                {
                    workingCashDeskDeviceId = GetDeviceId();
                    // When no open shift matches, Dapper returns the scalar as the default 0,
                    // which the next check turns into a null result.
                    workingCashDeskId = conn.ExecuteScalar<int>("SELECT Id FROM WorkingCashDesk WHERE EndDate IS NULL AND DeviceId=@workingCashDeskDeviceId AND UserId=@userId ORDER BY StartDate DESC LIMIT 1;", new { workingCashDeskDeviceId, userId });
                }

                // Callers must handle null here, which differs from an empty list, meaning the
                // shift exists but has no matching documents.
                if (workingCashDeskId == 0)
                    return null;

                // Totals are summed per payment mechanism for documents issued by the shift's user
                // since the shift started, up to its end date, or now while it is open. The filters keep types up to 6, status 1 and
                // a positive number. The condition on dh in WHERE drops shifts that have no
                // documents. Documents without a mechanism are grouped as "Indefinido".
                string query = "SELECT COALESCE(CONCAT(pm.Code, ' - ', pm.Description), 'Indefinido') AS Name, pm.Id, SUM(dh.Total) AS GrossTotal \r\n" +
                    "FROM WorkingCashDesk wcd \r\nLEFT OUTER JOIN DocumentHeader dh ON dh.IssuerUserId = wcd.UserId \r\n" +
                    "LEFT OUTER JOIN PaymentMechanism pm ON pm.Id = dh.PaymentMechanismCustomerId \r\nWHERE wcd.Id = @id AND wcd.DeviceId = @deviceid \r\n" +
                    "AND dh.SystemEntryDate BETWEEN wcd.StartDate AND COALESCE(wcd.EndDate, @now) \r\n" +
                    "AND dh.TypeId <= 6 \r\n" +
                    "AND dh.Status = 1 AND dh.Number > 0 \r\n" +
                    "GROUP BY COALESCE(CONCAT(pm.Code, ' - ', pm.Description), 'Indefinido'), pm.Id; ";

                // For an open shift the upper bound is local DateTime.Now, so it has to be in the same clock as
                // SystemEntryDate. NetTotal and TaxTotal are not selected, so they stay zero in
                // every row.
                var dbMovements = conn.Query<TotalsByDoc>(query, new { id = workingCashDeskId, deviceid = workingCashDeskDeviceId, now = DateTime.Now });
                List<EvneZo.Models.WorkingCashDeskTotalsByPayments> paymentByPaymentMechanism = new List<EvneZo.Models.WorkingCashDeskTotalsByPayments>();
                if (dbMovements != null && dbMovements.Any())
                {
                    foreach (var line in dbMovements)
                    {
                        // Amounts use the C format, so they carry the current culture's currency
                        // symbol, and the raw decimal values are kept alongside them.
                        paymentByPaymentMechanism.Add(new EvneZo.Models.WorkingCashDeskTotalsByPayments
                        {
                            Id = line.Id,
                            Code = line.Name,
                            GrossTotal = line.GrossTotal.ToString("C", CultureInfo.CurrentCulture),
                            NetTotal = line.NetTotal.ToString("C", CultureInfo.CurrentCulture),
                            TaxTotal = line.TaxTotal.ToString("C", CultureInfo.CurrentCulture),
                            GrossTotalValue = line.GrossTotal,
                            NetTotalValue = line.NetTotal,
                            TaxTotalValue = line.TaxTotal
                        });
                    }
                }

                return paymentByPaymentMechanism;
            }
        }

        /// <summary>
        /// Retrieves the current working cash desk information
        /// </summary>
        public async Task<WorkingCashDesk> GetWorkingCashDeskAsync(int workingCashDeskId, int workingCashDeskDeviceId)
        {
            using (var conn = InitConnection())
            {
                // The query is awaited inside the using block, so the connection is disposed only
                // after it completes; returning the task unawaited would dispose it first. With no
                // matching row the result is null, and ConfigureAwait(false) lets the rest run
                // without the caller's synchronization context.
                return await conn.QueryFirstOrDefaultAsync<WorkingCashDesk>("SELECT * FROM WorkingCashDesk WHERE Id=@workingCashDeskId AND DeviceId=@workingCashDeskDeviceId;",
                                      new { workingCashDeskId, workingCashDeskDeviceId }).ConfigureAwait(false);
            }
        }
    }
}
