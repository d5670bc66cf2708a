/*
 * Reads locally flagged rows for synchronization and, once a caller hands back the integrated
 * items, clears those flags. IntegrateStocksTables first repairs category, subcategory and unit
 * rows and removes duplicate product-subcategory links, then reads what is flagged.
 * IntegrateProducts clears the stock flags. The billing readers load pending document headers and
 * attach their lines in memory, and the UpdateLocal methods reset the flags in a transaction and
 * record a timestamp. Rows stay flagged, and are read again on every call, until the matching
 * clearing method receives them.
 */
using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Models.WebServiceAT;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {

        #region ISyncStocks
        /// <summary>
        /// Returns the categories, subcategories and units with MarkToUpdate=1, every composed
        /// product, and the links touched by a flagged product or subcategory. The connection is
        /// never opened here; Dapper opens and closes a closed connection around each call.
        /// </summary>
        public ApiStocks IntegrateStocksTables()
        {
            using (DbConnection conn = InitConnection())
            {
                Organization organization = cacheService.Organization;

                // Fills a missing Description from Code so that every category read below has a
                // description.
                conn.Execute("UPDATE ProductCategories SET Description=Code WHERE Description IS NULL;");
                // COALESCE turns NULL into 0, so rows with NULL and rows with 0 both get the
                // cached organization's Id. A row with OrganizationId 5 is left alone.
                conn.Execute("UPDATE ProductCategories SET OrganizationId=@Id WHERE COALESCE(OrganizationId, 0) = 0;", new { Id = organization.Id });
                conn.Execute("UPDATE SubCategories SET OrganizationId=@Id WHERE COALESCE(OrganizationId, 0) = 0;", new { Id = organization.Id });
                conn.Execute("UPDATE MeasureUnit SET OrganizationId=@Id WHERE COALESCE(OrganizationId, 0) = 0;", new { Id = organization.Id });
                // Keeps only the lowest-rowid copy of each identical link. For copies with rowids
                // 4, 7 and 9, rows 7 and 9 each have a lower twin and are deleted, and 4 stays.
                // Rows whose key columns are NULL never compare equal, so they are kept.
                conn.Execute(@"DELETE FROM ProductsSubCategories
WHERE EXISTS (
  SELECT 1 FROM ProductsSubCategories p2 
  WHERE ProductsSubCategories.ProductId = p2.ProductId
  AND ProductsSubCategories.ProductDeviceId = p2.ProductDeviceId
  AND ProductsSubCategories.SubCategoryId = p2.SubCategoryId
  AND ProductsSubCategories.SubCategoryDeviceId = p2.SubCategoryDeviceId
  AND ProductsSubCategories.rowid > p2.rowid
);");
                // The true argument is Dapper's buffered flag, so the rows are fully read into
                // memory before the connection is disposed.
                IEnumerable<ProductCategories> categories = conn.Query<ProductCategories>("SELECT * FROM ProductCategories WHERE MarkToUpdate=1;", null, null, true, null, null);
                IEnumerable<SubCategories> subCategories = conn.Query<SubCategories>("SELECT * FROM SubCategories WHERE MarkToUpdate=1;", null, null, true, null, null);
                IEnumerable<MeasureUnit> measureUnits = conn.Query<MeasureUnit>("SELECT * FROM MeasureUnit WHERE MarkToUpdate=1;", null, null, true, null, null);
                // This query has no flag filter, so the whole table is sent on every call.
                IEnumerable<ProductsComposed> productsComposed = conn.Query<ProductsComposed>("SELECT * FROM ProductsComposed", null, null, true, null, null);
                // The inner joins drop links whose product or subcategory row no longer exists. A
                // link qualifies when either side is flagged.
                IEnumerable<ProductsSubCategories> productsSubCategories = conn.Query<ProductsSubCategories>(@"SELECT pc.* 
FROM ProductsSubCategories pc 
INNER JOIN Product p ON p.Id=pc.ProductId AND p.DeviceId=pc.ProductDeviceId 
INNER JOIN SubCategories sc ON sc.Id=pc.SubCategoryId AND sc.DeviceId=pc.SubCategoryDeviceId 
WHERE p.MarkToUpdate=1 OR sc.MarkToUpdate=1;", null, null, true, null, null);

                // Products is not set here, so it keeps the ApiStocks default.
                return new ApiStocks
                {
                    Categories = categories,
                    SubCategories = subCategories,
                    ProductsSubCategories = productsSubCategories,
                    ProductsComposed = productsComposed,
                    MeasureUnits = measureUnits
                };
            }
        }

        /// <summary>
        /// Clears MarkToUpdate for each item in apiStocks. A null or empty collection is skipped,
        /// and a null apiStocks does nothing. Categories, subcategories and units match on Code
        /// alone, so every row sharing that Code is cleared.
        /// </summary>
        public void IntegrateProducts(ApiStocks apiStocks)
        {
            if (apiStocks == null)
                return;

            using (DbConnection conn = InitConnection())
            {
                // BeginTransaction needs an open connection, so unlike the read methods this one
                // opens it explicitly.
                conn.Open();

                using (DbTransaction transaction = conn.BeginTransaction())
                {
                    // Given a collection, Dapper runs the statement once per element and binds Id
                    // and DeviceId from each element.
                    if (apiStocks.Products != null && apiStocks.Products.Any())
                        conn.Execute("UPDATE Product SET MarkToUpdate=0 WHERE Id=@Id AND DeviceId=@DeviceId;", apiStocks.Products, transaction);
                    if (apiStocks.Categories != null && apiStocks.Categories.Any())
                        conn.Execute("UPDATE ProductCategories SET MarkToUpdate=0 WHERE Code=@Code;", apiStocks.Categories, transaction);
                    if (apiStocks.SubCategories != null && apiStocks.SubCategories.Any())
                        conn.Execute("UPDATE SubCategories SET MarkToUpdate=0 WHERE Code=@Code;", apiStocks.SubCategories, transaction);
                    if (apiStocks.MeasureUnits != null && apiStocks.MeasureUnits.Any())
                        conn.Execute("UPDATE MeasureUnit SET MarkToUpdate=0 WHERE Code=@Code;", apiStocks.MeasureUnits, transaction);

                    // If any update throws, Commit is never reached, and disposing the transaction
                    // discards the earlier updates.
                    transaction.Commit();
                }
            }
        }
        #endregion

        #region ISyncBilling
        /// <summary>
        /// Uses three set-based queries instead of one per header. Headers come newest
        /// SystemEntryDate first; lines and register responses are then matched in memory on the
        /// composite key (Id, DeviceId).
        /// </summary>
        public async Task<IEnumerable<DocumentHeader>> IntegrateBillingPendingDocumentsInserts()
        {
            using (DbConnection conn = InitConnection())
            {
                IEnumerable<DocumentHeader> documents = await conn.QueryAsync<DocumentHeader>("SELECT * FROM PendingDocumentHeader WHERE MarkToInsert=1 ORDER BY SystemEntryDate DESC;").ConfigureAwait(false);
                IEnumerable<DocumentLine> documentLines = await conn.QueryAsync<DocumentLine>("SELECT dl.* FROM PendingDocumentLine dl INNER JOIN PendingDocumentHeader dh ON dh.Id=dl.DocumentId AND dh.DeviceId=dl.DocumentDeviceId WHERE dh.MarkToInsert=1;").ConfigureAwait(false);
                IEnumerable<RegisterInvoiceResponse> registerInvoiceResponses = await conn.QueryAsync<RegisterInvoiceResponse>("SELECT r.* FROM RegisterWorkResponse r INNER JOIN PendingDocumentHeader h ON h.Id = r.DocumentId AND h.DeviceId=r.DocumentDeviceId WHERE h.MarkToInsert=1;").ConfigureAwait(false);

                foreach (DocumentHeader doc in documents)
                {
                    // Takes the first matching response; a header with none gets null.
                    doc.RegisterInvoiceResponse = registerInvoiceResponses.FirstOrDefault(c => c.DocumentId == doc.Id && c.DocumentDeviceId == doc.DeviceId);
                    // ToArray materializes each header's lines. The matching scans all lines once
                    // per header.
                    doc.DocumentLines = documentLines.Where(c => c.DocumentId == doc.Id && c.DocumentDeviceId == doc.DeviceId).ToArray();
                }

                return documents;
            }
        }

        /// <summary>
        /// Same as the insert reader but keyed on MarkToUpdate, and no register responses are
        /// attached.
        /// </summary>
        public async Task<IEnumerable<DocumentHeader>> IntegrateBillingPendingDocumentsUpdates()
        {
            using (DbConnection conn = InitConnection())
            {
                IEnumerable<DocumentHeader> documents = await conn.QueryAsync<DocumentHeader>("SELECT * FROM PendingDocumentHeader WHERE MarkToUpdate=1 ORDER BY SystemEntryDate DESC;").ConfigureAwait(false);
                IEnumerable<DocumentLine> documentLines = await conn.QueryAsync<DocumentLine>("SELECT dl.* FROM PendingDocumentLine dl INNER JOIN PendingDocumentHeader dh ON dh.Id=dl.DocumentId AND dh.DeviceId=dl.DocumentDeviceId WHERE dh.MarkToUpdate=1;").ConfigureAwait(false);

                foreach (DocumentHeader doc in documents)
                    doc.DocumentLines = documentLines.Where(c => c.DocumentId == doc.Id && c.DocumentDeviceId == doc.DeviceId).ToArray();

                return documents;
            }
        }

        public async Task<IEnumerable<CustomerPayment>> IntegrateCustomerPaymentsUpdates()
        {
            using (DbConnection conn = InitConnection())
            {
                return await conn.QueryAsync<CustomerPayment>("SELECT * FROM CustomerPayment WHERE MarkToUpdate=1;").ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Clears flags on DocumentHeader, not PendingDocumentHeader, and commits everything as one
        /// unit.
        /// </summary>
        public async Task IntegrateBillingDocumentsUpdateLocalDocuments(IEnumerable<DocumentHeader> insertedDocuments, IEnumerable<DocumentHeader> updatedDocuments)
        {
            using (DbConnection conn = InitConnection())
            {
                await conn.OpenAsync().ConfigureAwait(false);

                using (DbTransaction transaction = conn.BeginTransaction())
                {
                    // Projects each document to Id and DeviceId only, so Dapper binds just those
                    // two parameters.
                    if (insertedDocuments != null && insertedDocuments.Any())
                        await conn.ExecuteAsync("UPDATE DocumentHeader SET MarkToInsert=0 WHERE Id=@Id AND DeviceId=@DeviceId;", insertedDocuments.Select(c => new { Id = c.Id, DeviceId = c.DeviceId }), transaction).ConfigureAwait(false);
                    if (updatedDocuments != null && updatedDocuments.Any())
                        await conn.ExecuteAsync("UPDATE DocumentHeader SET MarkToUpdate=0 WHERE Id=@Id AND DeviceId=@DeviceId;", updatedDocuments.Select(c => new { Id = c.Id, DeviceId = c.DeviceId }), transaction).ConfigureAwait(false);

                    // Stamps local time only when at least one list had items; when both are null
                    // or empty, the commit changes nothing. The update has no WHERE clause, so
                    // every Organization row is stamped.
                    if ((insertedDocuments != null && insertedDocuments.Any()) || (updatedDocuments != null && updatedDocuments.Any()))
                        await conn.ExecuteAsync("UPDATE Organization SET LastBillingIntegrationDate=@now;", new { now = DateTime.Now }, transaction).ConfigureAwait(false);

                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Runs without a transaction; each customer's update is committed independently.
        /// </summary>
        public async Task IntegrateCustomerUpdateLocal(IEnumerable<Customer> updatedCustomers)
        {
            using (DbConnection conn = InitConnection())
            {
                if (updatedCustomers != null && updatedCustomers.Any())
                    await conn.ExecuteAsync("UPDATE Customer SET MarkToUpdate=0 WHERE Id=@Id AND DeviceId=@DeviceId;", updatedCustomers.Select(c => new { Id = c.Id, DeviceId = c.DeviceId })).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Counterpart for the pending tables. It records the time in Preferences instead of on
        /// Organization.
        /// </summary>
        public async Task IntegrateBillingPendingDocumentsUpdateLocalDocuments(IEnumerable<DocumentHeader> insertedDocuments, IEnumerable<DocumentHeader> updatedDocuments)
        {
            using (DbConnection conn = InitConnection())
            {
                await conn.OpenAsync().ConfigureAwait(false);

                using (DbTransaction transaction = conn.BeginTransaction())
                {
                    if (insertedDocuments != null && insertedDocuments.Any())
                        await conn.ExecuteAsync("UPDATE PendingDocumentHeader SET MarkToInsert=0 WHERE Id=@Id AND DeviceId=@DeviceId;", insertedDocuments.Select(c => new { Id = c.Id, DeviceId = c.DeviceId }), transaction).ConfigureAwait(false);
                    if (updatedDocuments != null && updatedDocuments.Any())
                        await conn.ExecuteAsync("UPDATE PendingDocumentHeader SET MarkToUpdate=0 WHERE Id=@Id AND DeviceId=@DeviceId;", updatedDocuments.Select(c => new { Id = c.Id, DeviceId = c.DeviceId }), transaction).ConfigureAwait(false);

                    // REPLACE INTO overwrites a row that conflicts on a unique key and otherwise
                    // inserts, so calling it again refreshes WorkingDocLastUpdate.
                    if ((insertedDocuments != null && insertedDocuments.Any()) || (updatedDocuments != null && updatedDocuments.Any()))
                        await conn.ExecuteAsync("REPLACE INTO Preferences(Key,Value) VALUES(@key, @value);", new { key = "WorkingDocLastUpdate", value = DateTime.Now }, transaction).ConfigureAwait(false);

                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Returns before opening a connection when there is nothing to clear. Each payment is
        /// reduced to a BaseEntity carrying only Id and DeviceId for binding.
        /// </summary>
        public async Task IntegrateCustomerPaymentsLocal(IEnumerable<CustomerPayment> customerPayments)
        {
            if (customerPayments == null || !customerPayments.Any())
                return;

            using (DbConnection conn = InitConnection())
            {
                await conn.ExecuteAsync("UPDATE CustomerPayment SET MarkToUpdate=0 WHERE Id=@Id AND DeviceId=@DeviceId;", customerPayments.Select(c => new BaseEntity { Id = c.Id, DeviceId = c.DeviceId })).ConfigureAwait(false);
            }
        }
        #endregion
    }
}
