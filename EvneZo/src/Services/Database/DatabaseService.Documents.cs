/*
 * Reads working-document totals for a date range and an optional device, running one stored SQL
 * text once for each of four document types and joining the rows into one array; a second method
 * compacts the database with VACUUM. Each method opens its own connection and disposes it when it
 * returns.
 */
using Dapper;
using EvneZo.Models;
using EvneZo.Models.SaftV4;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService
    {


        public SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals[] SaftGetSourceDocumentsWorkingDocumentsWorkDocumentDocumentTotalsV4(DateTime start, DateTime end, int? deviceId)
        {
            using var conn = InitConnection(true, false);
            // The same SQL text serves all four queries, and only the documentType parameter
            // changes between them.
            var sql = GetSqlCommand("SaftWorkingDocumentTotalsV4");
            var detailsListCm = conn.Query<SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals>(sql, new { start, end, deviceId, documentType = DocumentType.CM });
            var detailsListOr = conn.Query<SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals>(sql, new { start, end, deviceId, documentType = DocumentType.OR });
            var detailsListFc = conn.Query<SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals>(sql, new { start, end, deviceId, documentType = DocumentType.FC });
            var detailsListCc = conn.Query<SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals>(sql, new { start, end, deviceId, documentType = DocumentType.CC });
            // Rows are appended in a fixed order (CM, OR, FC, then CC). A type with no rows adds
            // nothing, so the result is an empty array when no query matches.
            var mergeList = new List<SourceDocumentsWorkingDocumentsWorkDocumentDocumentTotals>();
            if (detailsListCm != null && detailsListCm.Any())
            {
                mergeList.AddRange(detailsListCm);


            }
            if (detailsListOr != null && detailsListOr.Any())
            {
                mergeList.AddRange(detailsListOr);

            }

            if (detailsListFc != null && detailsListFc.Any())
            {
                mergeList.AddRange(detailsListFc);

            }
            if (detailsListCc != null && detailsListCc.Any())
            {
                mergeList.AddRange(detailsListCc);


            }

            return mergeList.ToArray();
        }

        private void VacuumDatabase()
        {
            using var conn = InitConnection(false, false);
            // Runs as plain text outside any transaction started here.
            conn.Execute("VACUUM;", commandType: System.Data.CommandType.Text);
        }
    }
}
