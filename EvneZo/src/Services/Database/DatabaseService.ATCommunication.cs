/*
 * These DatabaseService members store stock year-closing results and tax-authority communication
 * state in the local database through Dapper. Year closing reads the counted products of a stock
 * file counting, turns each into a counting movement, and in one transaction sets product stock
 * and inserts the movements. Stock reporting rebuilds each stock-tracked product's quantity and
 * average price from its movements up to a date. The remaining methods record web-service
 * responses for transport and billing documents, read them back as tuples, and gather the billing
 * documents still to be communicated, with lines, previous hash, billing number and organization
 * attached. Each method opens its own connection, and most run synchronous Dapper calls inside
 * Task.Run.
 */
using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Models.WebServiceAT;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using ResponseStatus = EvneZo.AT.Client.TransportWS.ResponseStatus;
using StockMovementRequest = EvneZo.AT.Client.TransportWS.StockMovementRequest;
using StockMovementResponse = EvneZo.AT.Client.TransportWS.StockMovementResponse;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        #region Fecho de Ano

        /// <summary>
        /// Returns true after commit, or false after logging and rolling back on any exception, so
        /// callers see either every counted product closed or none.
        /// </summary>
        public Task<bool> CloseYearAsync(StockFileCounting fileCounting)
        {
            return Task.Run(() =>
            {
                using var connection = InitConnection();
                // BeginTransaction needs an open connection, so the connection is opened here
                // unless InitConnection already returned it open.
                if (connection.State != System.Data.ConnectionState.Open) connection.Open();

                using var transaction = connection.BeginTransaction();

                try
                {
                    var deviceId = GetDeviceId();

                    // Only the first id is fetched and then incremented per movement, so with a
                    // first id of 10 and three counted products the movements get ids 10, 11 and
                    // 12.
                    var id = GetNextTableId(connection, deviceId, "ProductStockMovement", transaction);

                    const string selectQuery = @"SELECT ProductId,ProductDeviceId,Code,CountingQuantity,AveragePrice,UnitPrice FROM StockFileCountingProducts WHERE StockFileCountingId=@Id AND StockFileCountingDeviceId=@DeviceId;";

                    var products = connection.Query<StockFileCountingProducts>(selectQuery, new { Id = fileCounting.Id, DeviceId = fileCounting.DeviceId }, transaction);

                    var productsStockMovements = new List<ProductStockMovement>();

                    foreach (var product in products)
                    {
                        // StartStock 0 with Stock equal to the counted quantity makes each
                        // movement set an absolute stock level rather than adjust it.
                        // PurchasePrice takes the counted AveragePrice, and the update below
                        // writes that value into Product.PurchasePrice.
                        var movement = new ProductStockMovement
                        {
                            BillingDocCode = "Fecho Ano",
                            Date = fileCounting.CountingDate,
                            DeviceId = deviceId,
                            Id = id++,
                            ProductDeviceId = product.ProductDeviceId,
                            ProductId = product.ProductId,
                            ProductCode = product.Code,
                            Quantity = product.CountingQuantity,
                            PurchasePrice = product.AveragePrice,
                            SellingPrice = product.UnitPrice,
                            StartStock = 0,
                            Stock = product.CountingQuantity,
                            SystemDate = DateTime.Now,
                            MovementType = StockMovementType.Counting
                        };
                        productsStockMovements.Add(movement);
                    }

                    const string updateQuery = "UPDATE Product SET StockQuantity=@Stock,PurchasePrice=@PurchasePrice WHERE Id=@ProductId AND DeviceId=@ProductDeviceId;";
                    const string insertQuery = "INSERT INTO ProductStockMovement (Id,DeviceId,BillingDocCode,BillingDocumentId,BillingDocumentDeviceId,Date,ProductCode,ProductId,ProductDeviceId,SellingPrice,PurchasePrice,Quantity,StartStock,Stock,SystemDate,MovementType) VALUES (@Id,@DeviceId,@BillingDocCode,@BillingDocumentId,@BillingDocumentDeviceId,@Date,@ProductCode,@ProductId,@ProductDeviceId,@SellingPrice,@PurchasePrice,@Quantity,@StartStock,@Stock,@SystemDate,@MovementType);";

                    // Dapper runs the statement once per element of the list, binding each
                    // movement's Stock, PurchasePrice, ProductId and ProductDeviceId. With no
                    // counted products nothing runs and the empty commit still returns true.
                    connection.Execute(sql: updateQuery, param: productsStockMovements, transaction: transaction);
                    // Insert uses the same list; because both statements share the transaction, a
                    // failure in either undoes both.
                    connection.Execute(sql: insertQuery, param: productsStockMovements, transaction: transaction);

                    transaction.Commit();
                    return true;
                }
                catch (Exception ex)
                {
                    log.LogException(ex);
                    transaction.Rollback();
                    return false;
                }
            });
        }

        /// <summary>
        /// Deactivates tracked products with zero or negative stock. Tracking comes from the
        /// product's ChangeStock, then the category's, else 0. Rows are matched by Code, so every
        /// product row sharing a matching code is deactivated.
        /// </summary>
        public async Task UpdateProductsNoStockAsync()
        {
            using var connection = InitConnection();

            await connection.ExecuteAsync(@"UPDATE Product SET 
IsActive = 0, LastUpdateDate=CURRENT_TIMESTAMP 
WHERE Code IN (
    SELECT p.Code FROM Product p INNER JOIN ProductCategories c on c.Code = p.CategoryCode 
    WHERE COALESCE(p.ChangeStock, c.ChangeStock, 0) = 1 AND p.StockQuantity <= 0); ").ConfigureAwait(false);
        }

        /// <summary>
        /// For each stock-tracked product, recomputes quantity and average price from its movements
        /// up to endDate, overwriting the stored values only in the returned objects, not in the
        /// database. StockCalcType falls back from product to category to 3.
        /// </summary>
        public Task<Product[]> GetProductsStocksAsync(DateTime endDate)
        {
            return Task.Run(() =>
            {
                using var connection = InitConnection();
                if (connection.State != System.Data.ConnectionState.Open) connection.Open();

                // The transaction lets every per-product movement query below share the
                // connection; it is only read through and never committed.
                using var transaction = connection.BeginTransaction();

                var products = connection.Query<Product>(@"SELECT p.Id, p.DeviceId, p.Code, p.Name, p.StockQuantity, p.PurchasePrice, p.AveragePrice, p.MainBarcode, COALESCE(p.StockCalcType,c.StockCalcType, 3) AS 'StockCalcType',p.StockTypeId,p.MeasureUnitId,p.MeasureUnitDeviceId FROM Product p INNER JOIN ProductCategories c ON c.Id = p.CategoryId AND c.DeviceId = p.CategoryDeviceId WHERE COALESCE(p.ChangeStock,c.ChangeStock,0) = 1;", new { Date = endDate }, transaction);

                if (products != null && products.Any())
                {
                    foreach (var product in products)
                    {
                        // One movement query runs per product, so the cost grows with the number
                        // of tracked products.
                        var movements = GetProductStockMovements(product.Id, product.DeviceId, endDate, product.StockCalcType, connection, transaction);

                        if (movements != null && movements.Any())
                        {
                            product.AveragePrice = CalculateProductAveragePrice(movements, product.StockCalcType);
                            // The quantity is the Stock of the last movement returned, which is
                            // the running balance at endDate.
                            product.StockQuantity = movements.Last().Stock;
                        }
                        else
                        {
                            // A product with no movements up to endDate reports zero quantity and
                            // zero average price, whatever its stored StockQuantity.
                            product.AveragePrice = 0;
                            product.StockQuantity = 0;
                        }
                    }
                }

                return products.ToArray();
            });
        }

        #endregion

        /// <summary>
        /// Replaces the product's subcategory link: all existing rows are deleted, then at most one
        /// is inserted. A null subCategory just clears them. The two statements are not in a
        /// transaction, so a failed insert leaves the product with no subcategory.
        /// </summary>
        public void UpdateProductSubCategoriesAssociated(SubCategories subCategory, int productId, int productDeviceId)
        {
            using var connection = InitConnection();

            connection.Execute("DELETE FROM ProductsSubCategories WHERE ProductId=@productId AND ProductDeviceId=@productDeviceId;", new { productId, productDeviceId });

            if (subCategory != null)
                connection.Execute("INSERT INTO ProductsSubCategories (ProductId,ProductDeviceId,SubCategoryId,SubCategoryDeviceId) VALUES (@productId,@productDeviceId,@Id,@DeviceId);", new { subCategory.Id, subCategory.DeviceId, productId, productDeviceId });
        }

        public async Task UpdateProductAllergenicLabelAsync(Product product)
        {
            // A null product is a no-op rather than an error.
            if (product == null) return;

            using var connection = InitConnection();

            await connection.ExecuteAsync("UPDATE Product SET AllergenicBlob=@AllergenicBlob, LastUpdateDate=CURRENT_TIMESTAMP WHERE Id=@Id AND DeviceId=@DeviceId;", new { product.AllergenicBlob, product.Id, product.DeviceId }).ConfigureAwait(false);
        }

        /// <summary>
        /// A null response counts as success. Every path that completes returns true, so the result
        /// never signals a failed response.
        /// </summary>
        public Task<bool> UpdateStockMovementLog(StockMovementResponse movement, int docId, int docDeviceId)
        {
            if (movement == null) return Task.FromResult(true);

            return Task.Run(() =>
            {
                using var connection = InitConnection();

                // A returned code means the movement was accepted: the code becomes the transport
                // document's DocumentCode and the header is flagged MarkToUpdate, while the error
                // log is left as it was.
                if (!string.IsNullOrWhiteSpace(movement.ATDocCodeID))
                {
                    connection.Execute("UPDATE TransportDocument SET DocumentCode=@ATDocCodeID WHERE DocumentHeaderId=@docId AND DocumentHeaderDeviceId=@docDeviceId;", new { movement.ATDocCodeID, docId, docDeviceId });
                    connection.Execute("UPDATE DocumentHeader SET MarkToUpdate = 1 WHERE Id=@docId AND DeviceId=@docDeviceId;", new { docId, docDeviceId });
                    return true;
                }

                // The count decides between update and insert, keeping one log row per document
                // that always holds the latest error.
                var count = connection.QueryFirstOrDefault<int>("SELECT COUNT(1) FROM TransportDocumentLog WHERE DocumentHeaderId=@docId AND DocumentHeaderDeviceId=@docDeviceId;", new { docId, docDeviceId });
                // Only the first status is stored; a null or empty status list is logged with the
                // placeholder code "--".
                var responseStatus = movement.ResponseStatus?.FirstOrDefault() ?? new ResponseStatus() { ReturnCode = "--", ReturnMessage = "responseStatus is empty" };
                if (count > 0)
                    connection.Execute("UPDATE TransportDocumentLog SET ErrorCode=@ReturnCode,ErrorMessage=@ReturnMessage WHERE DocumentHeaderId=@docId AND DocumentHeaderDeviceId=@docDeviceId;", new { responseStatus.ReturnCode, responseStatus.ReturnMessage, docId, docDeviceId });
                else
                    connection.Execute("INSERT INTO TransportDocumentLog (DocumentHeaderId,DocumentHeaderDeviceId,SystemEntryDate,ErrorCode,ErrorMessage) VALUES (@docId,@docDeviceId,@now,@ReturnCode,@ReturnMessage);", new { docId, docDeviceId, responseStatus.ReturnCode, responseStatus.ReturnMessage, now = DateTime.Now });

                return true;
            });
        }

        /// <summary>
        /// Type CM writes to RegisterWorkResponse, any other type to RegisterInvoiceResponse; both
        /// map into RegisterInvoiceResponse. changeStatus picks the ChangeStatus columns or the
        /// plain Return columns of an existing row.
        /// </summary>
        public Task UpdateBillingDocument(AT.Client.ResponseType response, int docId, int docDeviceId, DocumentType type, bool changeStatus)
        {
            if (response == null) return Task.CompletedTask;

            return Task.Run(() =>
            {
                using var connection = InitConnection();
                string table = type == DocumentType.CM ? "RegisterWorkResponse" : "RegisterInvoiceResponse";
                // The table name is concatenated only from the two constants above; the document
                // keys stay parameters.
                var register = connection.QueryFirstOrDefault<RegisterInvoiceResponse>("SELECT * FROM " + table + " WHERE DocumentId=@docId AND DocumentDeviceId=@docDeviceId;", new { docId, docDeviceId });

                if (register != null)
                {
                    if (changeStatus)
                    {
                        // The stored code is overwritten only while it is nonzero, so once it is 0
                        // it stays 0: stored 5 with response 0 becomes 0, but stored 0 with
                        // response 5 stays 0.
                        if (register.ChangeStatusReturnCode != 0)
                            register.ChangeStatusReturnCode = response.CodigoResposta;
                        // Messages are prepended, newest first, each as "yyyy-MM-dd HH:mm:ss ->
                        // message" and separated by a blank line, so the column keeps the full
                        // response history.
                        register.ChangeStatusReturnMessage = $"{response.DataOperacao:yyyy-MM-dd HH:mm:ss} -> {response.Mensagem}{Environment.NewLine}{Environment.NewLine}{register.ChangeStatusReturnMessage}";
                        register.ChangeStatusReturnDate = response.DataOperacao;
                        connection.Execute($"UPDATE {table} SET ChangeStatusReturnCode=@ChangeStatusReturnCode,ChangeStatusReturnMessage=@ChangeStatusReturnMessage,ChangeStatusReturnDate=@ChangeStatusReturnDate WHERE DocumentId=@DocumentId AND DocumentDeviceId=@DocumentDeviceId;", register);
                    }
                    else
                    {
                        // Same rule as the change-status branch: a stored 0 is never replaced by a
                        // later code.
                        if (register.ReturnCode != 0)
                            register.ReturnCode = response.CodigoResposta;
                        register.ReturnMessage = $"{response.DataOperacao:yyyy-MM-dd HH:mm:ss} -> {response.Mensagem}{Environment.NewLine}{Environment.NewLine}{register.ReturnMessage}";
                        register.ReturnDate = response.DataOperacao;
                        connection.Execute($"UPDATE {table} SET ReturnCode=@ReturnCode,ReturnMessage=@ReturnMessage,ReturnDate=@ReturnDate WHERE DocumentId=@DocumentId AND DocumentDeviceId=@DocumentDeviceId;", register);
                    }
                }
                else
                {
                    // With no row yet, the first response always fills the Return fields, even
                    // when changeStatus is true.
                    register = new RegisterInvoiceResponse
                    {
                        DocumentId = docId,
                        DocumentDeviceId = docDeviceId,
                        ReturnCode = response.CodigoResposta,
                        ReturnMessage = $"{response.DataOperacao:yyyy-MM-dd HH:mm:ss} -> {response.Mensagem}",
                        ReturnDate = response.DataOperacao
                    };
                    // SystemEntryDate is set by the database clock, not by DateTime.Now.
                    connection.Execute($"INSERT INTO {table} (DocumentId,DocumentDeviceId,ReturnCode,ReturnMessage,ReturnDate,SystemEntryDate) VALUES (@DocumentId,@DocumentDeviceId,@ReturnCode,@ReturnMessage,@ReturnDate,CURRENT_TIMESTAMP); ", register);
                }
            });
        }

        /// <summary>
        /// Documents issued on another device are rejected before any query with code -1, false and
        /// a fixed message. Only RegisterInvoiceResponse is read, never RegisterWorkResponse.
        /// </summary>
        public Task<(int returnCode, bool returnCodeOk, string returnMessage, DateTime returnDate)> GetRegisterInvoiceResponse(int docId, int docDeviceId)
        {
            return Task.Run(() =>
            {
                using var connection = InitConnection();
                if (GetDeviceId() != docDeviceId) return (-1, false, "Este documento não foi emitido por este posto", DateTime.MinValue);

                // ReturnCodeOk is 1 when the stored ReturnCode appears in RegisterInvoiceCode,
                // else 0.
                var response = connection.QueryFirstOrDefault<RegisterInvoiceResponse>("SELECT r.*, CASE WHEN c.Code IS NOT NULL THEN 1 ELSE 0 END AS 'ReturnCodeOk' FROM RegisterInvoiceResponse r LEFT OUTER JOIN RegisterInvoiceCode c ON c.Code = r.ReturnCode WHERE r.DocumentId=@docId AND r.DocumentDeviceId=@docDeviceId;", new { docId, docDeviceId });
                // A document with no stored response also yields -1 and false, with a different
                // fixed message.
                if (response == null) return (-1, false, "Este documento não foi comunicado", DateTime.MinValue);

                return (response.ReturnCode, response.ReturnCodeOk, response.ReturnMessage, response.ReturnDate);
            });
        }

        /// <summary>
        /// Same checks as GetRegisterInvoiceResponse, but codes and the OK flag come from the
        /// change-status columns.
        /// </summary>
        public Task<(int? changeStatusReturnCode, bool changeStatusReturnCodeOk, string changeStatusReturnMessage, DateTime changeStatusReturnDate)> GetRegisterInvoiceResponseChangestatus(int docId, int docDeviceId)
        {
            return Task.Run(() =>
            {
                using var connection = InitConnection();
                if (GetDeviceId() != docDeviceId) return (-1, false, "Este documento não foi emitido por este posto", DateTime.MinValue);

                var response = connection.QueryFirstOrDefault<RegisterInvoiceResponse>("SELECT r.*, CASE WHEN s.Code IS NOT NULL THEN 1 ELSE 0 END AS 'ChangeStatusReturnCodeOk' FROM RegisterInvoiceResponse r LEFT OUTER JOIN RegisterInvoiceCode s ON s.Code = r.ChangeStatusReturnCode WHERE r.DocumentId=@docId AND r.DocumentDeviceId=@docDeviceId;", new { docId, docDeviceId });
                if (response == null) return (-1, false, "Este documento não foi comunicado", DateTime.MinValue);

                // A missing change-status date is reported as the current time, unlike the
                // MinValue used in the early returns.
                return (response.ChangeStatusReturnCode, response.ChangeStatusReturnCodeOk, response.ChangeStatusReturnMessage, response.ChangeStatusReturnDate ?? DateTime.Now);
            });
        }

        public Task<IEnumerable<DocumentHeader>> GetBillingDocumentsToComunicate(FiscalComunication fiscalComunication)
        {
            // Returns an empty sequence without opening a connection when communication is off or
            // has no start date.
            if (fiscalComunication is null || !fiscalComunication.ComunicateBillingDocuments || !fiscalComunication.ComunicateBillingDocumentsFrom.HasValue)
                return Task.FromResult(Array.Empty<DocumentHeader>().AsEnumerable());

            return Task.Run(() =>
            {
                using var connection = InitConnection(true);
                var deviceId = GetDeviceId();

                // The four queries share these parameters and the same filter, so they describe
                // one set of pending documents.
                var parameters = new DynamicParameters();
                parameters.Add("@deviceId", deviceId);
                parameters.Add("@from", fiscalComunication.ComunicateBillingDocumentsFrom);
                // COALESCE keeps documents with no response row, with a stored code absent from
                // RegisterInvoiceCode, or with code 1000 in it; a known code other than 1000
                // excludes the document.
                const string selectDocumentsQuery =
                    @"SELECT h.* 
FROM DocumentHeader h 
LEFT OUTER JOIN RegisterInvoiceResponse r ON r.DocumentId=h.Id AND r.DocumentDeviceId=h.DeviceId 
LEFT OUTER JOIN RegisterInvoiceCode rc ON rc.Code = r.ReturnCode 
WHERE COALESCE(rc.Code, 1000) = 1000 
AND h.DocumentDate>=@from 
AND h.DeviceId=@deviceId;";

                // Pairs each pending document with the document one Number earlier in the same
                // billing series and returns the earlier one's HashString under the later one's
                // Id. The first document of a series has no pair, so its PreviousHashString stays
                // null.
                const string selectHashQuery =
                    @"SELECT h.Id,h.DeviceId,p.HashString 
FROM DocumentHeader h 
INNER JOIN DocumentHeader p ON h.BillingNumberId = p.BillingNumberId AND (h.Number - 1) = p.Number 
LEFT OUTER JOIN RegisterInvoiceResponse r ON r.DocumentId=h.Id AND r.DocumentDeviceId=h.DeviceId 
LEFT OUTER JOIN RegisterInvoiceCode rc ON rc.Code = r.ReturnCode 
WHERE COALESCE(rc.Code, 1000) = 1000 
AND h.DocumentDate>=@from 
AND h.DeviceId=@deviceId;";

                // One billing number row comes back per pending document, so duplicates occur; the
                // lookup below takes the first match.
                const string selectBillingNumberQuery =
                    @"SELECT bn.* 
FROM BillingNumber bn 
INNER JOIN DocumentHeader h ON h.BillingNumberId = bn.Id 
LEFT OUTER JOIN RegisterInvoiceResponse r ON r.DocumentId=h.Id AND r.DocumentDeviceId=h.DeviceId 
LEFT OUTER JOIN RegisterInvoiceCode rc ON rc.Code = r.ReturnCode 
WHERE COALESCE(rc.Code, 1000) = 1000 
AND h.DocumentDate>=@from 
AND h.DeviceId=@deviceId;";

                // Saved lines carry no VatRegionId: it comes from the line's VAT, as in the other
                // line readers, since the tax authority needs each line's tax region.
                const string selectDocumentLinesQuery =
                    @"SELECT l.*, COALESCE(l.VatRegionId, v.RegionId) AS 'VatRegionId' 
FROM DocumentLine l 
INNER JOIN DocumentHeader h ON h.Id=l.DocumentId AND h.DeviceId=l.DocumentDeviceId 
LEFT OUTER JOIN VatHistory vh ON vh.Id = l.VatsHistoryId 
LEFT OUTER JOIN Vat v ON v.Id = vh.VatId 
LEFT OUTER JOIN RegisterInvoiceResponse r ON r.DocumentId=h.Id AND r.DocumentDeviceId=h.DeviceId 
LEFT OUTER JOIN RegisterInvoiceCode rc ON rc.Code = r.ReturnCode 
WHERE COALESCE(rc.Code, 1000) = 1000 
AND h.DocumentDate>=@from 
AND h.DeviceId=@deviceId;";

                var documents = connection.Query<DocumentHeader>(selectDocumentsQuery, parameters);

                // With nothing pending, the other three queries are skipped.
                if (documents is null || !documents.Any()) return documents;

                var documentsHash = connection.Query<DocumentHeader>(selectHashQuery, parameters);
                var billingNumbers = connection.Query<BillingNumber>(selectBillingNumberQuery, parameters);
                var billingDocumentLines = connection.Query<DocumentLine>(selectDocumentLinesQuery, parameters);

                // ToArray copies references to the same buffered DocumentHeader objects, so
                // decryption is visible in the loop below.
                DecryptDocuments(documents.ToArray());

                foreach (var doc in documents)
                {
                    // Each lookup scans the whole result list, so matching costs grow with
                    // documents times rows.
                    doc.PreviousHashString = documentsHash.FirstOrDefault(d => d.Id == doc.Id && d.DeviceId == doc.DeviceId)?.HashString;
                    doc.Organization = cacheService.Organization;
                    doc.BillingNumber = billingNumbers.FirstOrDefault(b => b.Id == doc.BillingNumberId);
                    doc.DocumentLines = billingDocumentLines.Where(l => l.DocumentId == doc.Id && l.DocumentDeviceId == doc.DeviceId).ToList();

                    // Associated document names are queried once per document on the same
                    // connection.
                    var associatedDocuments = GetBillingDocumentLinesAssociatedDocNames(doc.Id, doc.DeviceId, connection);
                    foreach (var line in doc.DocumentLines)
                    {
                        // Lines with no matching associated entry keep whatever AssociatedDocName
                        // and AssociatedDocDate they were loaded with.
                        if (associatedDocuments is not null && associatedDocuments.Any())
                        {
                            var data = associatedDocuments.FirstOrDefault(l => l.Id == line.Id && l.DeviceId == line.DeviceId);
                            if (data is not null)
                            {
                                line.AssociatedDocName = data.AssociatedDocName;
                                line.AssociatedDocDate = data.DocumentDate;
                            }
                        }
                    }
                }

                return documents;
            });
        }
    }
}
