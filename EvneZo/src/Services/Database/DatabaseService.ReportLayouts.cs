using Dapper;
using EvneZo.AT;
using EvneZo.Extensions;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Reports.Entities;
using ETaxFree = EvneZo.Models.ETaxFree;
using EvneZo.SAFE;
using EvneZo.SAFE.Models;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using static Dapper.SqlMapper;

namespace EvneZo.Services.Database
{
    /// <summary>
    /// Represents a database interface for accessing and managing the EvneZo database.
    /// </summary>
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        #region ETaxFree

        /// <summary>
        /// Updates or inserts the e-Tax-free information in the specified connection and transaction.
        /// </summary>
        /// <param name="eTaxFree">The e-Tax-free object to be updated.</param>
        /// <param name="connection">The connection to the database.</param>
        /// <param name="transaction">The transaction for the update operation.</param>
        private void UpdateETaxFree(ETaxFree eTaxFree, DbConnection connection, DbTransaction transaction)
        {
            // A row counts as existing only when both DocumentHeaderId and DocumentHeaderDeviceId
            // match, so the same header id coming from two devices is stored as two separate
            // records.
            string query = "SELECT COUNT(1) FROM ETaxFree WHERE DocumentHeaderId=@DocumentHeaderId AND DocumentHeaderDeviceId=@DocumentHeaderDeviceId;";
            if (connection.ExecuteScalar<int>(query, eTaxFree, transaction) > 0)
            {
                // The update rewrites the header fields only. RegistryDate keeps its first value,
                // and ETaxFreeLine rows are not touched, so lines written at insert time stay as
                // they were.
                query = @"UPDATE ETaxFree SET QrCode=@QrCode,PreviousRegistryCode=@PreviousRegistryCode,RegistryCode=@RegistryCode,TravelerName=@TravelerName,
TravelerRegistryCode=@TravelerRegistryCode,TravelerCardNumber=@TravelerCardNumber,TravelerCardType=@TravelerCardType,TravelerResidenceCountry=@TravelerResidenceCountry,
TravelerCardCountry=@TravelerCardCountry,TravelerTaxID=@TravelerTaxID,TravelerBirthdate=@TravelerBirthdate,Refund=@Refund, 
ReturnCode=@ReturnCode,ReturnMessage=@ReturnMessage,TaxFreeCommCode=@TaxFreeCommCode,MarkToUpdate=@MarkToUpdate,
AnnulmentDateTime=@AnnulmentDateTime,AnnulmentReturnCode=@AnnulmentReturnCode,AnnulmentReturnMessage=@AnnulmentReturnMessage 
WHERE DocumentHeaderId=@DocumentHeaderId 
AND DocumentHeaderDeviceId=@DocumentHeaderDeviceId;";
                connection.Execute(query, eTaxFree, transaction);
            }
            else
            {
                // RegistryDate is stamped only when the record is first created. Any value already
                // on the object is overwritten here.
                eTaxFree.RegistryDate = DateTime.Now;
                query = @"INSERT INTO ETaxFree 
(DocumentHeaderId,DocumentHeaderDeviceId,QrCode,PreviousRegistryCode,RegistryCode,RegistryDate,TravelerName,TravelerRegistryCode,TravelerCardNumber,TravelerCardType,TravelerResidenceCountry,TravelerCardCountry,TravelerTaxID,TravelerBirthdate,Refund,ReturnCode,ReturnMessage,TaxFreeCommCode) VALUES 
(@DocumentHeaderId,@DocumentHeaderDeviceId,@QrCode,@PreviousRegistryCode,@RegistryCode,@RegistryDate,@TravelerName,@TravelerRegistryCode,@TravelerCardNumber,@TravelerCardType,@TravelerResidenceCountry,@TravelerCardCountry,@TravelerTaxID,@TravelerBirthdate,@Refund,@ReturnCode,@ReturnMessage,@TaxFreeCommCode);";
                connection.Execute(query, eTaxFree, transaction);

                //Local Table ETaxFreeLine
                if (eTaxFree.Lines != null)
                {
                    // Ids are taken per device from one starting value and then increased by one
                    // per line. For example, a start of 40 with three lines gives ids 40, 41 and
                    // 42.
                    int id = GetNextTableId(connection, eTaxFree.DocumentHeaderDeviceId, "ETaxFreeLine", transaction);
                    foreach (var line in eTaxFree.Lines)
                    {
                        // Each line takes the header's keys and device here, so values the caller
                        // set on the lines for these fields are replaced.
                        line.Id = id++;
                        line.DeviceId = eTaxFree.DocumentHeaderDeviceId;
                        line.DocumentHeaderId = eTaxFree.DocumentHeaderId;
                        line.DocumentHeaderDeviceId = eTaxFree.DocumentHeaderDeviceId;
                    }
                    query = @"INSERT INTO ETaxFreeLine 
(Id,DeviceId,DocumentHeaderId,DocumentHeaderDeviceId,ProductClass,ProductDescription,Quantity,TaxAmount,TaxBaseTotal,TaxPercentage,SerialNumbers) VALUES 
(@Id,@DeviceId,@DocumentHeaderId,@DocumentHeaderDeviceId,@ProductClass,@ProductDescription,@Quantity,@TaxAmount,@TaxBaseTotal,@TaxPercentage,@SerialNumbers);";
                    // Dapper runs the insert once per element of the collection. An empty list
                    // therefore inserts nothing.
                    connection.Execute(query, eTaxFree.Lines, transaction);
                }
            }
        }

        #endregion ETaxFree

        #region Reports

        /// <summary>
        /// Gets the report layout by 'ID' and 'SelfBilling' from the database
        /// </summary>
        /// <param name="id">The ID of the report layout.</param>
        /// <param name="selfbilling">An indicator of self-billing SelfBilling = 1</param>
        /// <returns>The report layout with the specified ID.</returns>
        public ReportLayout GetReportById(int id, bool selfbilling)
        {
            using var conn = InitConnection(false, false);

            return conn.QueryFirstOrDefault<ReportLayout>("SELECT * FROM ReportLayout WHERE Id=@id AND SelfBilling=@selfbilling;", new { id, selfbilling });
        }

        /// <summary>
        /// Gets the reports from the database.
        /// </summary>
        /// <returns>An enumerable collection of ReportLayout objects.</returns>
        public IEnumerable<ReportLayout> GetReports()
        {
            using var conn = InitConnection(false, false);
            // Only Id, Code and BillingReportTypeId are loaded. The other properties keep their
            // defaults.
            return conn.Query<ReportLayout>("SELECT Id,Code,BillingReportTypeId FROM ReportLayout;", buffered: true);
        }

        /// <summary>
        /// Gets the report from the ReportLayoutLocal table by id.
        /// </summary>
        /// <param name="id">The id of the report.</param>
        /// <returns>The ReportLayoutLocal object.</returns>
        public ReportLayoutLocal GetReportLocal(int id)
        {
            // Ids of zero or below return null without opening a connection.
            if (id <= 0)
            {
                return null;
            }
            using var conn = InitConnection(false, false);
            return conn.QueryFirstOrDefault<ReportLayoutLocal>("SELECT * FROM ReportLayoutLocal WHERE Id=@id;", new { id });
        }

        /// <summary>
        /// Gets the report layout from the ReportLayoutLocal table using the specified code.
        /// </summary>
        /// <param name="code">The code of the report layout.</param>
        /// <returns>The report layout matching the specified code.</returns>
        public ReportLayoutLocal GetReportLocal(string code)
        {
            // Null, empty or whitespace codes return null without querying.
            if (string.IsNullOrWhiteSpace(code))
            {
                return null;
            }
            using var conn = InitConnection(false, false);
            // Only active layouts are returned. An inactive layout with this code yields null.
            return conn.QueryFirstOrDefault<ReportLayoutLocal>("SELECT * FROM ReportLayoutLocal WHERE IsActive=1 AND Code=@code;", new { code });
        }

        /// <summary>
        /// Gets the list of report layouts from the ReportLayoutLocal table.
        /// </summary>
        /// <param name="code">The code of the report layout to retrieve.</param>
        /// <returns>An IEnumerable of ReportLayoutLocal objects.</returns>
        public IEnumerable<ReportLayoutLocal> GetReportsLocal(string code)
        {
            using var conn = InitConnection(false, false);
            // This is a prefix match. A null code becomes "%" and matches every active layout. Any
            // % or _ inside the code also acts as a wildcard.
            return conn.Query<ReportLayoutLocal>("SELECT * FROM ReportLayoutLocal WHERE IsActive=1 AND Code LIKE @code ORDER BY Code;", new { code = code + "%" }, buffered: true);
        }

        /// <summary>
        /// Retrieves a list of report layouts from the database.
        /// </summary>
        /// <returns>An IEnumerable collection of ReportLayoutLocal objects containing the report layouts.</returns>
        public IEnumerable<ReportLayoutLocal> GetReportsLocal()
        {
            using var conn = InitConnection(false, false);
            // ReportDefinition is not selected, so the layouts in this list cannot be rendered
            // without loading them again by id.
            return conn.Query<ReportLayoutLocal>("SELECT Id,Code,DisplayName,LastModifiedDate,IsActive FROM ReportLayoutLocal ORDER BY Code;", buffered: true);
        }

        /// <summary>
        /// Deletes a local report from the database.
        /// </summary>
        /// <param name="id">The ID of the report to be deleted.</param>
        public void DeleteReportLocal(int id)
        {
            using var conn = InitConnection(false, false);
            conn.Execute("DELETE FROM ReportLayoutLocal WHERE Id=@id;", new { id });
        }

        /// <summary>
        /// Updates the code of a local report in the database.
        /// </summary>
        /// <param name="id">The ID of the report to be updated.</param>
        /// <param name="code">The new code for the report.</param>
        public void UpdateReportLocalCode(int id, string code)
        {
            using var conn = InitConnection(false, false);
            conn.Execute("UPDATE ReportLayoutLocal SET Code=@code WHERE Id=@id;", new { id, code });
        }

        /// <summary>
        /// Updates the name of a local report layout in the database.
        /// </summary>
        /// <param name="id">The ID of the report layout to update.</param>
        /// <param name="name">The new name for the report layout.</param>
        public void UpdateReportLocalName(int id, string name)
        {
            using var conn = InitConnection(false, false);
            conn.Execute("UPDATE ReportLayoutLocal SET DisplayName=@name WHERE Id=@id;", new { id, name });
        }

        /// <summary>
        /// Updates the active status of a local report.
        /// </summary>
        /// <param name="id">The ID of the local report.</param>
        /// <param name="isActive">A boolean indicating whether the report is active or not.</param>
        public void UpdateReportLocalActive(int id, bool isActive)
        {
            using var conn = InitConnection(false, false);
            conn.Execute("UPDATE ReportLayoutLocal SET IsActive=@isActive WHERE Id=@id;", new { id, isActive });
        }

        /// <summary>
        /// Updates the report layout in the specified local record.
        /// </summary>
        /// <param name="localReport">The ReportLayoutLocal object to be updated.</param>
        public void UpdateReportLocal(ReportLayoutLocal localReport)
        {
            using var conn = InitConnection(false, false);
            // The lookup is by Code, not Id. When a layout with this code already exists, only
            // ReportDefinition is taken from the argument. The stored Id, DisplayName and Code are
            // kept, and the argument is replaced by the stored row.
            var dblocalReport = conn.QueryFirstOrDefault<ReportLayoutLocal>("SELECT * FROM ReportLayoutLocal WHERE Code = @Code;", localReport);
            if (dblocalReport != null)
            {
                dblocalReport.ReportDefinition = localReport.ReportDefinition;
                localReport = dblocalReport;
            }
            // If no row has this code but the argument carries an Id, that row is updated in
            // place, which also writes the new Code onto it.
            if (localReport.Id > 0)
            {
                localReport.LastModifiedDate = DateTime.Now;
                conn.Execute("UPDATE ReportLayoutLocal SET Code=@Code,DisplayName=@DisplayName,ReportDefinition=@ReportDefinition,LastModifiedDate=@LastModifiedDate WHERE Id=@Id;", localReport);
            }
            else
            {
                localReport.LastModifiedDate = DateTime.Now;
                localReport.SystemEntryDate = DateTime.Now;
                // IsActive is not part of the insert, so a new layout gets whatever the table
                // supplies for that column.
                conn.Execute("INSERT INTO ReportLayoutLocal (Code,DisplayName,ReportDefinition,LastModifiedDate,SystemEntryDate)VALUES (@Code,@DisplayName,@ReportDefinition,@LastModifiedDate,@SystemEntryDate);", localReport);
            }
        }

        /// <summary>
        /// Retrieves document headers based on the organization ID, start date, end date, and device ID.
        /// </summary>
        /// <param name="organizationId">The organization ID.</param>
        /// <param name="startDate">The start date.</param>
        /// <param name="endDate">The end date.</param>
        /// <param name="deviceId">The device ID (optional).</param>
        /// <returns>An enumerable collection of document headers.</returns>
        /// <remarks>
        /// This method retrieves document headers from the database based on the specified parameters.
        /// It filters the document headers based on the organization ID, date range, and device ID (if provided).
        /// Only documents with a non-self-billing indicator are included in the result.
        /// The document headers are then populated with their corresponding document lines and billing number.
        /// </remarks>
        public IEnumerable<DocumentHeader> GetDocumentHeaders(int organizationId, DateTime startDate, DateTime endDate, int? deviceId)
        {
            using var conn = InitConnection(false, false);

            var param = new DynamicParameters();
            param.Add("@organizationId", organizationId);
            param.Add("@startDate", startDate);
            param.Add("@endDate", endDate);
            // deviceId is always added, even when null. It is only referenced by SQL text appended
            // when it has a value.
            param.Add("@deviceId", deviceId);

            string sql;
            // BETWEEN includes both endpoints. Self-billing series are left out by the join on
            // BillingNumber.
            sql = @"SELECT h.Id,h.DeviceId,h.Total,h.AffectedValue,h.VATValue,h.Status,h.TypeId,h.Number,h.DecimalPlaces,h.DecimalPlacesTaxes,
h.BillingNumberId,h.IsTaxIncluded,h.PaymentMechanismCustomerId,h.CustomerTaxID,h.CustomerTaxIDHash,h.DocumentDate 
FROM DocumentHeader h 
INNER JOIN BillingNumber bn ON bn.Id = h.BillingNumberId 
WHERE h.OrganizationId = @organizationId 
AND h.DocumentDate BETWEEN @startDate AND @endDate 
AND bn.SelfBillingIndicator = 0 ";
            // The header, line and billing-number queries must keep the same filters. Otherwise
            // lines or series could be loaded for headers that are not in the result.
            if (deviceId.HasValue)
            {
                sql += "AND h.DeviceId=@deviceId ";
            }

            var valuesHeader = conn.Query<DocumentHeader>(sql, param, buffered: true);
            // With no headers, the line and series queries are skipped and the empty result is
            // returned.
            if (valuesHeader != null && valuesHeader.Any())
            {
                // The inner joins to Product and ProductCategories drop any line whose product or
                // category row is missing. ProductType falls back from the product's type, to the
                // category's type, to "---".
                sql = @"SELECT dl.Id, dl.DeviceId, dl.DocumentId,dl.DocumentDeviceId,dl.UnitPrice,dl.Quantity,dl.Discount,dl.Discount2,dl.DecimalPlaces,
dl.VATPercentage,dl.ProductCode,dl.ProductName, c.Code AS 'GroupName', COALESCE(sc.Name, scc.Name, '---') AS 'ProductType'
FROM DocumentLine dl 
INNER JOIN DocumentHeader dh ON dl.DocumentId=dh.Id AND dl.DocumentDeviceId=dh.DeviceId 
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId 
INNER JOIN Product p ON p.Id = dl.ProductId AND p.DeviceId = dl.ProductDeviceId 
INNER JOIN ProductCategories c ON c.Id = p.CategoryId AND c.DeviceId = p.CategoryDeviceId 
LEFT OUTER JOIN StocksCategories sc ON sc.Id = p.TypeId
LEFT OUTER JOIN StocksCategories scc ON scc.Id = c.TypeId
WHERE dh.OrganizationId = @organizationId 
AND dh.DocumentDate BETWEEN @startDate AND @endDate 
AND bn.SelfBillingIndicator = 0 ";
                if (deviceId.HasValue)
                {
                    sql += "AND dh.DeviceId=@deviceId ";
                }
                var valuesLine = conn.Query<DocumentLine>(sql, param, buffered: true);

                sql = @"SELECT DISTINCT bn.* 
FROM BillingNumber bn 
INNER JOIN DocumentHeader dh ON bn.Id = dh.BillingNumberId 
WHERE dh.OrganizationId = @organizationId 
AND dh.DocumentDate BETWEEN @startDate AND @endDate 
AND bn.SelfBillingIndicator = 0 ";
                if (deviceId.HasValue)
                {
                    sql += "AND dh.DeviceId=@deviceId ";
                }
                var valueBilNumber = conn.Query<BillingNumber>(sql, param, buffered: true);
                foreach (DocumentHeader doc in valuesHeader)
                {
                    // Lines are matched to headers on both id and device id, because ids are only
                    // unique per device.
                    var documentLines = valuesLine.Where(l => (l.DocumentId == doc.Id) && (l.DocumentDeviceId == doc.DeviceId)).ToList();
                    // A line DecimalPlaces of 0 is read as unset and takes the header's value.
                    foreach (DocumentLine item in documentLines.Where(c => c.DecimalPlaces == 0))
                    {
                        item.DecimalPlaces = doc.DecimalPlaces;
                    }
                    doc.DocumentLines = documentLines;
                    // Every header has a BillingNumber row through the inner join, and the series
                    // query uses the same filters, so a match is expected here.
                    doc.BillingNumber = valueBilNumber.FirstOrDefault(b => b.Id == doc.BillingNumberId);
                }
            }
            return valuesHeader;
        }

        /// <summary>
        /// Retrieves a collection of report billing resume documents based on the provided documents.
        /// </summary>
        /// <param name="documents">The collection of documents to process.</param>
        /// <returns>A collection of report billing resume documents.</returns>
        public IEnumerable<ReportBillingResumeDocuments> GetResumeDocuments(IEnumerable<DocumentHeader> documents)
        {
            // Each group is one document type within one series. Groups are ordered by series code
            // only, so two types sharing a code keep their grouping order. All statuses are
            // included here, unlike the totals.
            var values = documents
                .GroupBy(d => (d.TypeId, d.BillingNumber.Code))
                .OrderBy(start => start.Key.Code);

            var docTypes = BillingDocumentType.GenerateData();

            var list = new List<ReportBillingResumeDocuments>();
            foreach (var item in values)
            {
                list.Add(new ReportBillingResumeDocuments
                {
                    Name = docTypes.First(d => d.Id == (int)item.Key.TypeId).Name,
                    InitialDocNo = item.Key.Code + "/" + item.Min(d => d.Number),
                    EndDocNo = item.Key.Code + "/" + item.Max(d => d.Number)
                });
            }
            return list;
        }

        /// <summary>
        /// Retrieves the resume totals for a collection of DocumentHeader objects.
        /// </summary>
        /// <param name="documents">The collection of DocumentHeader objects.</param>
        /// <returns>The ReportBillingResumeTotals object containing the resume totals.</returns>
        public ReportBillingResumeTotals GetResumeTotals(IEnumerable<DocumentHeader> documents)
        {
            // Only documents with Normal status and a number above zero count toward the totals.
            var cloneDocs = documents.Where(d => d.Status == DocumentStatus.Normal && d.Number > 0);

            // Types with a value of 3 or less are added together with ND, and NC is subtracted.
            // Any other type is left out. For example, invoices of 100, an ND of 20 and an NC of
            // 30 give a gross total of 90.
            var f = cloneDocs.Where(d => (int)d.TypeId <= 3)
                .Select(d => new DocumentTotals
                {
                    Total = d.Total,
                    AffectedValue = d.AffectedValue,
                    VATValue = d.VATValue
                });
            // The same Where query is enumerated again by Any and by foreach, so the filter runs
            // more than once on each collection.
            var gs = cloneDocs.Where(d => d.TypeId == DocumentType.ND)
                .Select(d => new DocumentTotals
                {
                    Total = d.Total,
                    AffectedValue = d.AffectedValue,
                    VATValue = d.VATValue
                });
            var l = cloneDocs.Where(d => d.TypeId == DocumentType.NC)
                .Select(d => new DocumentTotals
                {
                    Total = d.Total,
                    AffectedValue = d.AffectedValue,
                    VATValue = d.VATValue
                });

            decimal total = 0;
            decimal taxes = 0;
            decimal net = 0;
            if (f != null && f.Any())
            {
                foreach (DocumentTotals item in f)
                {
                    total += item.Total;
                    taxes += item.VATValue;
                    net += item.AffectedValue;
                }
            }
            if (gs != null && gs.Any())
            {
                foreach (DocumentTotals item in gs)
                {
                    total += item.Total;
                    taxes += item.VATValue;
                    net += item.AffectedValue;
                }
            }
            if (l != null && l.Any())
            {
                foreach (DocumentTotals item in l)
                {
                    total -= item.Total;
                    taxes -= item.VATValue;
                    net -= item.AffectedValue;
                }
            }

            // The "C" format uses the current culture's currency symbol and rounding, so the
            // strings differ from machine to machine.
            return new ReportBillingResumeTotals()
            {
                GrossTotal = total.ToString("C", CultureInfo.CurrentCulture),
                NetTotal = net.ToString("C", CultureInfo.CurrentCulture),
                TaxTotal = taxes.ToString("C", CultureInfo.CurrentCulture)
            };
        }

        /// <summary>
        /// Retrieves the resume totals by document type from a collection of DocumentHeader objects.
        /// </summary>
        /// <param name="documents">The collection of DocumentHeader objects.</param>
        /// <returns>An enumerable collection of ReportBillingResumeTotalsByDoc objects containing the resume totals.</returns>
        public IEnumerable<ReportBillingResumeTotalsByDoc> GetResumeTotalsByDoc(IEnumerable<DocumentHeader> documents)
        {
            // The same Normal status and positive number filter is used as in GetResumeTotals.
            // Here, however, NC totals stay positive under their own type rather than being
            // subtracted.
            var cloneDocs = documents.Where(d => d.Status == DocumentStatus.Normal && d.Number > 0);
            var docTypes = BillingDocumentType.GenerateData();
            var values = cloneDocs.GroupBy(d => d.TypeId)
                .Select(g => new TotalsByDoc
                {
                    Name = docTypes.FirstOrDefault(t => t.Id == (int)g.Key).Name,
                    GrossTotal = g.Sum(c => c.Total),
                    NetTotal = g.Sum(c => c.AffectedValue),
                    TaxTotal = g.Sum(c => c.VATValue)
                });

            var list = new List<ReportBillingResumeTotalsByDoc>();
            if (values != null && values.Any())
            {
                foreach (var item in values)
                {
                    list.Add(new ReportBillingResumeTotalsByDoc
                    {
                        Name = item.Name,
                        GrossTotal = item.GrossTotal.ToString("N", CultureInfo.CurrentCulture),
                        NetTotal = item.NetTotal.ToString("N", CultureInfo.CurrentCulture),
                        TaxTotal = item.TaxTotal.ToString("N", CultureInfo.CurrentCulture)
                    });
                }
            }
            // Rows come out in the order each type is first met in the input.
            return list.ToArray();
        }

        #endregion Reports
    }
}
