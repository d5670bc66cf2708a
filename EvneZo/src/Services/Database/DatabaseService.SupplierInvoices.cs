/*
 * Saves supplier stock invoices and several other records through Dapper, and deletes and
 * integrates them too. Each public method opens its own connection from InitConnection, and most
 * wrap blocking work in Task.Run. A new row gets its Id from GetNextTableId, keyed by the current
 * device id and the table name, and takes GetDeviceId as its DeviceId, so rows are found by the
 * (Id, DeviceId) pair. A supplier invoice is first saved with its lines by
 * UpdateSupplierStockInvoiceAsync. IntegrateSupplierStockInvoiceAsync later turns it into
 * products, stock movements and stock quantities, then sets Integrated. Multi-statement writes
 * share one transaction that is rolled back and logged on error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Microsoft.Data.Sqlite;
using EvneZo.Interfaces;
using EvneZo.Models;

// ReSharper disable AssignNullToNotNullAttribute
namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        /// <summary>
        /// Inserts or updates one supplier document and its lines in a single transaction. A
        /// document or line with Id 0 counts as new. Returns false at once for a null document,
        /// true after commit, and false after a logged rollback. On failure it resets the Ids
        /// handed out in this call, so the same objects can be saved again as new.
        /// </summary>
        public Task<bool> UpdateSupplierStockInvoiceAsync(SupplierDocument doc, IEnumerable<SupplierDocLine> lines)
        {
            // No database work is done for a null document. A null lines sequence is not checked
            // here, but it throws inside the try below, so that case rolls back and returns false.
            if (doc is null)
            {
                return Task.FromResult(false);
            }

            return Task.Run(() =>
            {
                using (var connection = InitConnection())
                {
                    connection.Open();
                    var transaction = connection.BeginTransaction();
                    // Captured before Id is assigned, so the catch block knows whether doc.Id was
                    // set by this call and must go back to 0.
                    var isNewDoc = doc.Id == 0;
                    // Declared outside the try so the catch block can reach the lines that
                    // received fresh Ids and reset them.
                    var linesToInsert = new List<SupplierDocLine>();

                    try
                    {
                        var deviceId = GetDeviceId();
                        int nextId;

                        // The organization, new Id and DeviceId are set only for new documents.
                        // The UPDATE branch leaves Id, DeviceId, TypeId, OrganizationId and
                        // Description as stored.
                        if (doc.Id == 0)
                        {
                            var org = GetCurrentOrganization(connection);
                            doc.OrganizationId = org.Id;

                            // The transaction is passed so the Id lookup runs on the same
                            // connection as the inserts that follow.
                            doc.Id = GetNextTableId(connection, deviceId, nameof(SupplierDocument), transaction);
                            doc.DeviceId = deviceId;
                            connection.Execute(
                                @"INSERT INTO SupplierDocument 
(Id,DeviceId,TypeId,SupplierId,SupplierDeviceId,DocumentDate,Code,Total,AffectedTotal,Integrated,TaxFree,OrganizationId,UserId,TransportTotal,Description) 
VALUES 
(@Id,@DeviceId,@TypeId,@SupplierId,@SupplierDeviceId,@DocumentDate,@Code,@Total,@AffectedTotal,@Integrated,@TaxFree,@OrganizationId,@UserId,@TransportTotal,@Description);",
                                doc, transaction);
                        }
                        else
                        {
                            connection.Execute(
                                @"UPDATE SupplierDocument SET 
    SupplierId=@SupplierId,SupplierDeviceId=@SupplierDeviceId,DocumentDate=@DocumentDate,Code=@Code,Total=@Total,AffectedTotal=@AffectedTotal,
    Integrated=@Integrated,TaxFree=@TaxFree,UserId=@UserId,TransportTotal=@TransportTotal 
WHERE Id=@Id AND DeviceId=@DeviceId;", doc, transaction);
                        }

                        // Fetched once per save. New lines take consecutive values from it: if it
                        // returns 50, three new lines get Ids 50, 51 and 52.
                        nextId = GetNextTableId(connection, deviceId, nameof(SupplierDocLine), transaction);

                        var linesToUpdate = new List<SupplierDocLine>();

                        foreach (var line in lines)
                        {
                            // Lines with a blank ProductCode are skipped completely: they are
                            // neither inserted nor updated.
                            if (!string.IsNullOrWhiteSpace(line.ProductCode))
                            {
                                // Every kept line, existing ones included, is re-pointed at this
                                // document's key, so the line UPDATE also rewrites its DocumentId
                                // and DocumentDeviceId.
                                line.DocumentId = doc.Id;
                                line.DocumentDeviceId = doc.DeviceId;

                                // Only new lines get the current device as DeviceId. Existing
                                // lines keep their own DeviceId, because the UPDATE matches on it.
                                if (line.Id == 0)
                                {
                                    line.Id = nextId++;
                                    line.DeviceId = deviceId;

                                    linesToInsert.Add(line);
                                }
                                else
                                {
                                    linesToUpdate.Add(line);
                                }
                            }
                        }

                        if (linesToInsert.Count > 0)
                        {
                            // Dapper runs the statement once for each element of the list, all
                            // inside the same transaction.
                            connection.Execute(
                                @"INSERT INTO SupplierDocLine 
(Id,DeviceId,DocumentId,DocumentDeviceId,Quantity,Discount,SellingPrice,UnitPrice,VatCode,ProductCode,ProductName,ProductBarcode,
CategoryCode,CategoryId,CategoryDeviceId,ProductId,ProductDeviceId,ProductSerialNumber,LineStockMovementType) 
VALUES 
(@Id,@DeviceId,@DocumentId,@DocumentDeviceId,@Quantity,@Discount,@SellingPrice,@UnitPrice,@VatCode,@ProductCode,@ProductName,@ProductBarcode,
@CategoryCode,@CategoryId,@CategoryDeviceId,@ProductId,@ProductDeviceId,@ProductSerialNumber,@LineStockMovementType);",
                                linesToInsert, transaction);
                        }

                        if (linesToUpdate.Count > 0)
                        {
                            connection.Execute(
                                @"UPDATE SupplierDocLine SET 
    DocumentId=@DocumentId,DocumentDeviceId=@DocumentDeviceId,Quantity=@Quantity,Discount=@Discount,SellingPrice=@SellingPrice,
    UnitPrice=@UnitPrice,VatCode=@VatCode,ProductCode=@ProductCode,ProductName=@ProductName,ProductBarcode=@ProductBarcode,
    CategoryCode=@CategoryCode,CategoryId=@CategoryId,CategoryDeviceId=@CategoryDeviceId,ProductId=@ProductId,ProductDeviceId=@ProductDeviceId,
    ProductSerialNumber=@ProductSerialNumber,LineStockMovementType=@LineStockMovementType 
WHERE Id=@Id AND DeviceId=@DeviceId;", 
                                linesToUpdate, transaction);
                        }

                        transaction.Commit();

                        return true;
                    }
                    catch (Exception e)
                    {
                        // On error the transaction is rolled back, and the in-memory Ids are
                        // undone. A new document and every newly numbered line go back to Id 0,
                        // while existing lines keep their Ids.
                        log.LogException(e);
                        transaction.Rollback();
                        if (isNewDoc)
                        {
                            doc.Id = 0;
                        }

                        foreach (var line in linesToInsert)
                        {
                            line.Id = 0;
                        }
                    }
                }

                // Reached only after the catch block, so the method returns false for any
                // exception.
                return false;
            });
        }

        /// <summary>
        /// Deletes an internal document header, its lines and the current-account payments linked
        /// to it, all in one transaction. A null document or an Id of zero or less returns a
        /// completed task without touching the database. Errors are logged and rolled back but not
        /// rethrown, so the returned task still completes normally.
        /// </summary>
        public Task DeleteInternalDocument(InternalDocumentHeader doc)
        {
            if (doc == null || doc.Id <= 0)
            {
                return Task.CompletedTask;
            }

            return Task.Run(() =>
            {
                using (var connection = InitConnection())
                {
                    // Opens the connection only when it is not already open, because
                    // BeginTransaction needs an open connection.
                    if (connection.State != ConnectionState.Open)
                    {
                        connection.Open();
                    }

                    using (var transaction = connection.BeginTransaction())
                    {
                        try
                        {
                            // One parameter set is shared by all three deletes. @Id and @DeviceId
                            // are matched against a different pair of key columns in each table.
                            var parameters = new DynamicParameters();

                            parameters.Add("@Id", doc.Id, null);
                            parameters.Add("@DeviceId", doc.DeviceId, null);

                            connection.Execute(
                                @"DELETE FROM InternalDocumentHeader WHERE Id=@Id AND DeviceId=@DeviceId;",
                                parameters,
                                transaction);

                            connection.Execute(
                                @"DELETE FROM InternalDocumentLine WHERE DocumentId=@Id AND DocumentDeviceId=@DeviceId;",
                                parameters,
                                transaction);

                            // Delete payment
                            connection.Execute(
                                @"DELETE FROM CurrentAccountPayment WHERE SupplierReceiptDocId=@Id AND SupplierReceiptDocDeviceId=@DeviceId;",
                                parameters,
                                transaction);

                            transaction.Commit();
                        }
                        catch (Exception e)
                        {
                            log.LogException(e);
                            transaction.Rollback();
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Deletes a supplier document header and its lines in one transaction. Null input or a
        /// non-positive Id does nothing. Errors are logged and rolled back, and the returned task
        /// still completes normally.
        /// </summary>
        public Task DeleteSupplierStockInvoice(SupplierDocument invoice)
        {
            if (invoice == null || invoice.Id <= 0)
            {
                return Task.CompletedTask;
            }

            return Task.Run(() =>
            {
                using (var connection = InitConnection())
                {
                    if (connection.State != ConnectionState.Open)
                    {
                        connection.Open();
                    }

                    using (var transaction = connection.BeginTransaction())
                    {
                        try
                        {
                            // The anonymous object supplies properties named Id and DeviceId,
                            // which Dapper binds to @Id and @DeviceId in both statements.
                            connection.Execute(
                                @"DELETE FROM SupplierDocument WHERE Id=@Id AND DeviceId=@DeviceId;",
                                new
                                {
                                    invoice.Id,
                                    invoice.DeviceId
                                },
                                transaction);

                            connection.Execute(
                                @"DELETE FROM SupplierDocLine WHERE DocumentId=@Id AND DocumentDeviceId=@DeviceId;",
                                new
                                {
                                    invoice.Id,
                                    invoice.DeviceId
                                },
                                transaction);

                            transaction.Commit();
                        }
                        catch (Exception e)
                        {
                            log.LogException(e);
                            transaction.Rollback();
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Deletes a single supplier document line by its (Id, DeviceId) key, without a transaction
        /// or Task.Run. It does nothing for null input or a non-positive Id. Exceptions are not
        /// caught, so they reach whoever awaits the task.
        /// </summary>
        public async Task DeleteSupplierStockInvoiceLineAsync(SupplierDocLine line)
        {
            if (line == null || line.Id <= 0)
            {
                return;
            }

            using (var connection = InitConnection())
            {
                // The connection is not opened explicitly; Dapper opens a closed connection for
                // the call and closes it again afterwards.
                await connection.ExecuteAsync(
                    @"DELETE FROM SupplierDocLine WHERE Id=@Id AND DeviceId=@DeviceId;",
                    new
                    {
                        line.Id,
                        line.DeviceId
                    }).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Applies an already saved supplier document to stock. Lines whose product code has no
        /// product create new products. Lines matching stock-tracked products produce movements and
        /// new stock quantities. Lines with a ProductId go to UpdateProductStock. Finally the
        /// document is marked Integrated. Returns false for a null document or any failure, true
        /// otherwise.
        /// </summary>
        public Task<bool> IntegrateSupplierStockInvoiceAsync(SupplierDocument doc)
        {
            if (doc == null)
            {
                return Task.FromResult(false);
            }

            return Task.Run(() =>
            {
                using (var connection = InitConnection())
                {
                    try
                    {
                        // Reads one row per line whose product code matches a product and whose
                        // ChangeStock flag is 1. The product's own flag is used when it is not
                        // null, otherwise its category's flag. A null stock reads as 0. These rows
                        // supply the product keys and the starting stock for the movements below.
                        var docStockMovement = connection.Query<BillingDocumentStockMovement>(
                            @"SELECT dh.Id, dh.DeviceId, dh.Code AS 'DocCode', dh.DocumentDate, dl.ProductCode, 
p.Id AS 'ProductId', p.DeviceId AS 'ProductDeviceId', dl.SellingPrice, dl.Quantity, dl.UnitPrice * (1 - dl.Discount * 0.01), 
COALESCE(p.StockQuantity, 0) AS 'StockQuantity' 
FROM SupplierDocument dh 
INNER JOIN SupplierDocLine dl ON dl.DocumentId = dh.Id AND dl.DocumentDeviceId = dh.DeviceId 
INNER JOIN Product p ON p.Code = dl.ProductCode 
INNER JOIN ProductCategories pc ON pc.Code = p.CategoryCode 
WHERE dl.DocumentId=@Id AND dl.DocumentDeviceId=@DeviceId AND 
COALESCE(p.ChangeStock, pc.ChangeStock) = 1; ",
                            new { doc.Id, doc.DeviceId }).AsList();

                        // Lines whose code matches any product, whether or not that product tracks
                        // stock. Lines without a matching row in docStockMovement are skipped
                        // later.
                        var existingProductLines = connection.Query<SupplierDocLine>(
                            @"SELECT l.* 
FROM SupplierDocLine l 
INNER JOIN Product p ON p.Code = l.ProductCode 
WHERE l.DocumentId=@Id AND l.DocumentDeviceId=@DeviceId;",
                            new { doc.Id, doc.DeviceId }).AsList();

                        // The left join with p.Id IS NULL keeps only lines whose product code
                        // exists in no product, so these lines and existingProductLines never
                        // overlap.
                        var linesToCreateProducts = connection.Query<SupplierDocLine>(
                            @"SELECT l.* 
FROM SupplierDocLine l 
LEFT OUTER JOIN Product p ON p.Code = l.ProductCode 
WHERE p.Id IS NULL AND l.DocumentId=@Id AND l.DocumentDeviceId=@DeviceId;",
                            new { doc.Id, doc.DeviceId }).AsList();

                        var vatAllList = connection.Query<Vat>("SELECT * FROM Vat;").AsList();
                        var org = GetCurrentOrganization(connection);
                        var deviceId = GetDeviceId();

                        // Both starting Ids are read once. The loops below number products and
                        // movements consecutively from them.
                        var nextProductId = GetNextTableId(connection, deviceId, nameof(Product));
                        var nextStockMovementId = GetNextTableId(connection, deviceId, nameof(ProductStockMovement));
                        // Dapper closes a connection it opened itself after each query, so the
                        // connection can be closed here. BeginTransaction needs it open.
                        if (connection.State == ConnectionState.Closed)
                        {
                            connection.Open();
                        }

                        using (var transaction = connection.BeginTransaction())
                        {
                            try
                            {
                                // Insert new products
                                if (linesToCreateProducts != null && linesToCreateProducts.Any())
                                {
                                    var productsToInsert = new List<Product>();
                                    var stockMovementToInsertInNewProducts = new List<ProductStockMovement>();

                                    // Create products
                                    foreach (var line in linesToCreateProducts)
                                    {
                                        // VAT is matched to the line's VatCode case-insensitively
                                        // and stays null if no code matches. It is assigned before
                                        // GetProduct, which receives the line.
                                        line.Vat = vatAllList.FirstOrDefault(v =>
                                            string.Equals(v.Code, line.VatCode, StringComparison.OrdinalIgnoreCase));
                                        productsToInsert.Add(line.GetProduct(nextProductId, deviceId, org.Id));

                                        // Only lines of type EntradaDeStock get a movement for
                                        // their new product. It starts from 0 stock and ends at
                                        // the line quantity. The movement type is In for an FT
                                        // document and Out for any other type.
                                        if (line.LineStockMovementType == LineStockMovementType.EntradaDeStock)
                                        {
                                            stockMovementToInsertInNewProducts.Add(new ProductStockMovement
                                            {
                                                BillingDocCode = doc.Code,
                                                Date = doc.DocumentDate,
                                                DeviceId = deviceId,
                                                Id = nextStockMovementId++,
                                                UserId = doc.UserId,
                                                SupplierDocumentId = doc.Id,
                                                SupplierDocumentDeviceId = doc.DeviceId,
                                                SupplierDocLineId = line.Id,
                                                SupplierDocLineDeviceId = line.DeviceId,
                                                ProductDeviceId = deviceId,
                                                ProductId = nextProductId,
                                                ProductCode = line.ProductCode,
                                                Quantity = line.Quantity,
                                                PurchasePrice = line.UnitPrice,
                                                SellingPrice = line.SellingPrice,
                                                StartStock = 0,
                                                Stock = line.Quantity,
                                                SystemDate = DateTime.Now,
                                                MovementType = doc.TypeId == DocumentType.FT
                                                    ? StockMovementType.In
                                                    : StockMovementType.Out
                                            });
                                        }

                                        // Incremented for every line, with or without a movement,
                                        // so each movement's ProductId equals the Id given to the
                                        // product built from the same line. With a start of 7, the
                                        // first two lines create products 7 and 8.
                                        nextProductId++;
                                    }

                                    // The AveragePrice column is filled from @PurchasePrice, so a
                                    // new product starts with an average equal to its purchase
                                    // price.
                                    connection.Execute(
                                        @"INSERT INTO Product 
(Id,DeviceId,OrganizationId,Name,Code,MainBarCode,PurchasePrice,UnitPrice,VatId,CategoryId,CategoryDeviceId,StockQuantity,
IsActive,ChangeStock,AveragePrice,SystemEntryDate) 
VALUES 
(@Id,@DeviceId,@OrganizationId,@Name,@Code,@MainBarCode,@PurchasePrice,@UnitPrice,@VatId,@CategoryId,@CategoryDeviceId,@StockQuantity,
@IsActive,@ChangeStock,@PurchasePrice,CURRENT_TIMESTAMP);", productsToInsert, transaction);

                                    connection.Execute(
                                        @"INSERT INTO ProductStockMovement 
(BillingDocCode,SupplierDocumentId,SupplierDocumentDeviceId,SupplierDocLineId,SupplierDocLineDeviceId,Date,DeviceId,Id,
ProductCode,ProductDeviceId,ProductId,Quantity,PurchasePrice,SellingPrice,StartStock,Stock,SystemDate,MovementType,UserId) 
VALUES 
(@BillingDocCode,@SupplierDocumentId,@SupplierDocumentDeviceId,@SupplierDocLineId,@SupplierDocLineDeviceId,@Date,@DeviceId,@Id,
@ProductCode,@ProductDeviceId,@ProductId,@Quantity,@PurchasePrice,@SellingPrice,@StartStock,@Stock,@SystemDate,@MovementType,@UserId);",
                                        stockMovementToInsertInNewProducts,
                                        transaction);
                                }

                                // Insert existing stock movements
                                if (existingProductLines != null && existingProductLines.Any())
                                {
                                    var productStockMovements = new List<ProductStockMovement>();

                                    // Update stock
                                    foreach (var line in existingProductLines)
                                    {
                                        // Takes the first stock-tracked row with the same product
                                        // code, compared case-insensitively. A line with no such
                                        // row gets no movement.
                                        var stockMovement = docStockMovement.FirstOrDefault(m =>
                                            string.Equals(m.ProductCode, line.ProductCode,
                                                StringComparison.OrdinalIgnoreCase));
                                        if (stockMovement != null)
                                        {
                                            // The new stock is the current stock plus the line
                                            // quantity, or minus it for an NC document. With
                                            // StockQuantity 10 and Quantity 3 this gives 13, or 7
                                            // for NC.
                                            decimal stock = stockMovement.StockQuantity + line.Quantity;

                                            if (doc.TypeId == DocumentType.NC)
                                            {
                                                stock = stockMovement.StockQuantity - line.Quantity;
                                            }

                                            // Create stock movement
                                            productStockMovements.Add(new ProductStockMovement
                                            {
                                                BillingDocCode = doc.Code,
                                                Date = doc.DocumentDate,
                                                DeviceId = deviceId,
                                                Id = nextStockMovementId++,
                                                UserId = doc.UserId,
                                                SupplierDocumentId = doc.Id,
                                                SupplierDocumentDeviceId = doc.DeviceId,
                                                SupplierDocLineId = line.Id,
                                                SupplierDocLineDeviceId = line.DeviceId,
                                                ProductDeviceId = stockMovement.ProductDeviceId,
                                                ProductId = stockMovement.ProductId,
                                                ProductCode = stockMovement.ProductCode,
                                                Quantity = line.Quantity,
                                                PurchasePrice = line.UnitPrice,
                                                SellingPrice = line.SellingPrice,
                                                StartStock = stockMovement.StockQuantity,
                                                Stock = stock,
                                                SystemDate = DateTime.Now,
                                                MovementType = doc.TypeId == DocumentType.FT
                                                    ? StockMovementType.In
                                                    : StockMovementType.Out
                                            });
                                            // Writes the result back into the shared row, so a
                                            // later line for the same product starts from it. With
                                            // stock 10 and two lines of 3 and 2, the movements run
                                            // 10→13 and 13→15.
                                            stockMovement.StockQuantity = stock;
                                        }
                                    }

                                    // Both statements run once per movement. The product UPDATE
                                    // matches by Code and sets each movement's Stock in turn, so
                                    // the last movement for a code leaves its running total as the
                                    // product's StockQuantity.
                                    if (productStockMovements.Count > 0)
                                    {
                                        connection.Execute(
                                            @"INSERT INTO ProductStockMovement 
(BillingDocCode,SupplierDocumentId,SupplierDocumentDeviceId,SupplierDocLineId,SupplierDocLineDeviceId,Date,DeviceId,Id,
ProductCode,ProductDeviceId,ProductId,Quantity,PurchasePrice,SellingPrice,StartStock,Stock,SystemDate,MovementType,UserId) 
VALUES 
(@BillingDocCode,@SupplierDocumentId,@SupplierDocumentDeviceId,@SupplierDocLineId,@SupplierDocLineDeviceId,@Date,@DeviceId,@Id,
@ProductCode,@ProductDeviceId,@ProductId,@Quantity,@PurchasePrice,@SellingPrice,@StartStock,@Stock,@SystemDate,@MovementType,@UserId);",
                                            productStockMovements, transaction);

                                        // stock
                                        connection.Execute(
                                            @"UPDATE Product SET StockQuantity=@Stock,LastUpdateDate=CURRENT_TIMESTAMP WHERE Code=@ProductCode;",
                                            productStockMovements, transaction);
                                    }
                                }

                                // Update price
                                var productIds = connection.Query<SupplierDocLine>(
                                    @"SELECT l.ProductId, l.ProductDeviceId, l.SellingPrice FROM SupplierDocLine l WHERE l.DocumentId=@Id AND l.DocumentDeviceId=@DeviceId;",
                                    new { doc.Id, doc.DeviceId }, transaction).AsList();

                                // Only lines with a positive ProductId are passed on.
                                // UpdateProductStock receives the line's selling price, the flag
                                // true, and the open connection and transaction, so its work
                                // commits or rolls back with the rest.
                                foreach (var p in productIds)
                                {
                                    if (p.ProductId > 0)
                                    {
                                        UpdateProductStock(p.ProductId, p.ProductDeviceId, p.SellingPrice, true, connection, transaction);
                                    }
                                }

                                // Set last, inside the same transaction, so the document counts as
                                // integrated only if every earlier step commits.
                                connection.Execute(
                                    "UPDATE SupplierDocument SET Integrated=1 WHERE Id=@Id AND DeviceId=@DeviceId;",
                                    new { doc.Id, doc.DeviceId }, transaction);

                                transaction.Commit();
                            }
                            catch (Exception e)
                            {
                                log.LogException(e);
                                transaction.Rollback();
                                // Rethrown after the rollback, so the outer catch logs the
                                // exception a second time and returns false.
                                throw;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        log.LogException(e);
                        return false;
                    }

                    return true;
                }
            });
        }

        /// <summary>
        /// Updates stock-count product rows that already have a positive Id, then inserts the rows
        /// with Id 0 under new Ids. The two steps are not in a transaction. Rows with a negative Id
        /// are neither updated nor inserted. The sequence is enumerated more than once, so it
        /// should yield the same items each time.
        /// </summary>
        public async Task UpdateSupplierStockFileCountingProductsAsync(IEnumerable<StockFileCountingProducts> products)
        {
            using (var connection = InitConnection())
            {
                await connection.ExecuteAsync(@"UPDATE StockFileCountingProducts SET 
StockFileCountingId=@StockFileCountingId,StockFileCountingDeviceId=@StockFileCountingDeviceId,ProductId=@ProductId,ProductDeviceId=@ProductDeviceId,
Name=@Name,IntCode=@IntCode,Code=@Code,MainBarCode=@MainBarCode,PurchasePrice=@PurchasePrice,UnitPrice=@UnitPrice,VatId=@VatId,
CategoryCode=@CategoryCode,CategoryId=@CategoryId,CategoryDeviceId=@CategoryDeviceId,Quantity=@Quantity,CountingQuantity=@CountingQuantity,
Image=@Image,IsActive=@IsActive,IsCreatedFromSupplierFile=@IsCreatedFromSupplierFile,AveragePrice=@AveragePrice 
WHERE Id=@Id AND DeviceId=@DeviceId;", products.Where(c => c.Id > 0).ToArray()).ConfigureAwait(false);

                // Selected before any Id is assigned, so rows just updated are never inserted as
                // well.
                var productsToInsert = products.Where(c => c.Id == 0).ToArray();
                if (productsToInsert != null && productsToInsert.Any())
                {
                    var deviceId = GetDeviceId();
                    var nextId = await GetNextTableIdAsync(connection, deviceId, nameof(StockFileCountingProducts)).ConfigureAwait(false);
                    foreach (var p in productsToInsert)
                    {
                        // The pre-increment means the first new row gets the returned value plus
                        // one: if GetNextTableId returns 20, two new rows get 21 and 22.
                        p.Id = ++nextId;
                        p.DeviceId = deviceId;
                    }

                    await connection.ExecuteAsync(@"INSERT INTO StockFileCountingProducts 
(Id,DeviceId,StockFileCountingId,StockFileCountingDeviceId,ProductId,ProductDeviceId,Name,IntCode,Code,MainBarCode,PurchasePrice,
UnitPrice,VatId,CategoryCode,CategoryId,CategoryDeviceId,Quantity,CountingQuantity,Image,IsActive,IsCreatedFromSupplierFile,AveragePrice)
VALUES 
(@Id,@DeviceId,@StockFileCountingId,@StockFileCountingDeviceId,@ProductId,@ProductDeviceId,@Name,@IntCode,@Code,@MainBarCode,@PurchasePrice,
@UnitPrice,@VatId,@CategoryCode,@CategoryId,@CategoryDeviceId,@Quantity,@CountingQuantity,@Image,@IsActive,@IsCreatedFromSupplierFile,@AveragePrice);",
                        productsToInsert).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Inserts a room with Id 0 or updates any other room, using SQL text from Room.SqlInsert
        /// and Room.SqlUpdate. A null room does nothing. A new room gets the returned Id plus one,
        /// the current DeviceId and CreationDate set to the local current time.
        /// </summary>
        public Task UpdateRoomAsync(Room room)
        {
            if (room == null)
            {
                return Task.CompletedTask;
            }

            return Task.Run(() =>
            {
                using (var connection = InitConnection())
                {
                    if (room.Id == 0)
                    {
                        var deviceId = GetDeviceId();
                        var nextId = GetNextTableId(connection, deviceId, nameof(Room));
                        room.Id = ++nextId;
                        room.DeviceId = deviceId;
                        room.CreationDate = DateTime.Now;

                        connection.Execute(Room.SqlInsert(), room);
                    }
                    else
                    {
                        connection.Execute(Room.SqlUpdate(), room);
                    }
                }
            });
        }

        /// <summary>
        /// Replaces a user's denied modules: it deletes every row for userId, then inserts the
        /// given modules as two separate statements without a transaction. Null or empty modules
        /// just clear the user's rows. Each inserted row takes UserId from its own module object,
        /// not from the userId argument.
        /// </summary>
        public Task UpdateUserDeniedModulesAsync(string userId, IEnumerable<UserDeniedModule> modules)
        {
            return Task.Run(() =>
            {
                using (var connection = InitConnection())
                {
                    connection.Execute(@"DELETE FROM UserDeniedModule WHERE UserId=@userId;", new { userId });
                    if (modules != null && modules.Any())
                    {
                        connection.Execute(@"INSERT INTO UserDeniedModule (DeniedModule,UserId)VALUES(@DeniedModule,@UserId);", modules);
                    }
                }
            });
        }
        /// <summary>
        /// Inserts a table with Id 0 or updates any other table, using Table.SqlInsert and
        /// Table.SqlUpdate. A null table does nothing. A new table gets the returned Id plus one,
        /// the current DeviceId and the current organization's Id.
        /// </summary>
        public Task TableUpdateAsync(Table table)
        {
            if (table == null)
            {
                return Task.CompletedTask;
            }
            return Task.Run(() =>
            {
                using (var connection = InitConnection())
                {
                    if (table.Id == 0)
                    {
                        var deviceId = GetDeviceId();
                        var nextId = GetNextTableId(connection, deviceId, nameof(Table));
                        var org = GetCurrentOrganization(connection);

                        table.Id = ++nextId;
                        table.DeviceId = deviceId;
                        table.OrganizationId = org.Id;

                        connection.Execute(Table.SqlInsert(), table);
                    }
                    else
                    {
                        connection.Execute(Table.SqlUpdate(), table);
                    }
                }
            });
        }
        /// <summary>
        /// Counts active tables synchronously. The table name is backtick-quoted because Table is a
        /// reserved word in SQL.
        /// </summary>
        public int GetNumberOfTables()
        {
            using (var connection = InitConnection())
            {
                return connection.ExecuteScalar<int>(@"SELECT COUNT(1) FROM `Table` WHERE IsActive=1;");
            }
        }

        public void UpdateTransportFile(string atDocCodeID, int id, int deviceid)
        {
            using (var connection = InitConnection())
            {
                connection.Execute(@"UPDATE TransportDocument SET DocumentCode=@atDocCodeID WHERE DocumentHeaderId=@id AND DocumentHeaderDeviceId=@deviceid;",
                    new { atDocCodeID, id, deviceid });
                connection.Execute(@"UPDATE DocumentHeader SET MarkToUpdate=1 WHERE Id=@id AND DeviceId=@deviceid;", new { id, deviceid });
            }
        }
    }
}
