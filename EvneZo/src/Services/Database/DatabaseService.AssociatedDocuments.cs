/*
 * Reads and writes the links between documents, and the stock data tied to them, through Dapper
 * queries on a DbConnection from InitConnection. Document, line, product and supplier rows are
 * keyed by an Id plus DeviceId pair, and joins on them match both columns. Linked-document lookups
 * either follow a document's lines out to the documents they reference, or search for documents
 * whose lines point back at it. Header rows then pass through DecryptDocuments, and names in
 * product history are decrypted with a per-device key from the local settings. The write methods
 * make their row changes and the matching product stock update inside one transaction per call.
 */
using Dapper;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using EvneZo.Infrastructure;
using EvneZo.Models;
using EvneZo.Interfaces;
using System;

namespace EvneZo.Services.Database;

/// <inheritdoc cref="IDatabaseRepository"/>
/// <inheritdoc cref="ISaftRepository"/>
public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
{
    #region Métodos privados

    /// <summary>
    /// Preenche as propriedades AssociatedReceipts de um documento.
    /// </summary>
    /// <param name="document">Entidade do tipo <see cref="DocumentHeader"/> já preenchida.</param>
    /// <param name="loadProperties">Define se deve preencher todas as propriedades.</param>
    /// <param name="connection">A conexão ao repositório de dados.</param>
    /// <param name="transaction">Transação de um repositório de dados.</param>
        void FillDocumentAssociatedReceipts(DocumentHeader document, bool loadProperties, DbConnection connection, DbTransaction transaction = null)
    {
        // Starts from lines of other documents that point back at this one through AssociatedDocId
        // and AssociatedDocDeviceId, keeping only headers of type 12 or 21; DISTINCT stops a
        // header from appearing once per matching line.
        const string sqlDocuments =
            "SELECT DISTINCT dh.* \r\nFROM DocumentHeader dh \r\nINNER JOIN DocumentLine dl ON dl.DocumentId=dh.Id AND dl.DocumentDeviceId=dh.DeviceId \r\nWHERE dl.AssociatedDocId=@Id AND dl.AssociatedDocDeviceId=@DeviceId AND dh.TypeId IN (12,21);";
        DynamicParameters param = new DynamicParameters();
        param.Add("@Id", document.Id);
        param.Add("@DeviceId", document.DeviceId);
        IEnumerable<DocumentHeader> docs = connection.Query<DocumentHeader>(sqlDocuments, param, transaction, true);
        // With no match the method returns before touching AssociatedReceipts, so the property
        // keeps whatever value it already had and the line query is skipped.
        if (docs == null || !docs.Any()) return;
        document.AssociatedReceipts = DecryptDocuments(docs.ToArray(), false);
        if(!loadProperties) return;
        // Reuses the same join and filter, so each receipt gets only its lines that reference this
        // document, not all of its lines.
        const string sqlLines =
            "SELECT DISTINCT dl.* \r\nFROM DocumentHeader dh \r\nINNER JOIN DocumentLine dl ON dl.DocumentId=dh.Id AND dl.DocumentDeviceId=dh.DeviceId \r\nWHERE dl.AssociatedDocId=@Id AND dl.AssociatedDocDeviceId=@DeviceId AND dh.TypeId IN (12,21);";
        IEnumerable<DocumentLine> lines = connection.Query<DocumentLine>(sqlLines, param, transaction, true);
        // Lines go to the headers from the first query, matched on both DocumentId and
        // DocumentDeviceId because the two columns together form the header key.
        foreach(DocumentHeader doc in docs) doc.DocumentLines = lines.Where(l => l.DocumentId == doc.Id && l.DocumentDeviceId == doc.DeviceId).ToList();
    }

    /// <summary>
    /// Preenche as propriedades AssociatedTransports de um documento.
    /// </summary>
    /// <param name="document">Entidade do tipo <see cref="DocumentHeader"/> já preenchida.</param>
    /// <param name="loadProperties">Define se deve preencher todas as propriedades.</param>
    /// <param name="connection">A conexão ao repositório de dados.</param>
    /// <param name="transaction">Transação de um repositório de dados.</param>
        void FillDocumentAssociatedTransports(DocumentHeader document, bool loadProperties, DbConnection connection, DbTransaction transaction = null)
    {
        // Types 7 to 11 pick transport documents.
        const string sqlDocuments =
            "SELECT DISTINCT dh.* \r\nFROM DocumentHeader dh \r\nINNER JOIN DocumentLine dl ON dl.DocumentId=dh.Id AND dl.DocumentDeviceId=dh.DeviceId \r\nWHERE dl.AssociatedDocId=@Id AND dl.AssociatedDocDeviceId=@DeviceId AND dh.TypeId IN (7,8,9,10,11);";
        DynamicParameters param = new DynamicParameters();
        param.Add("@Id", document.Id);
        param.Add("@DeviceId", document.DeviceId);
        IEnumerable<DocumentHeader> docs = connection.Query<DocumentHeader>(sqlDocuments, param, transaction, true);
        // As with receipts, finding no linked transport document leaves AssociatedTransports
        // unchanged and skips the line and billing number queries.
        if (docs == null || !docs.Any()) return;
        document.AssociatedTransports = DecryptDocuments(docs.ToArray(), false);
        if (!loadProperties) return;
        const string sqlLines =
            "SELECT DISTINCT dl.* \r\nFROM DocumentHeader dh \r\nINNER JOIN DocumentLine dl ON dl.DocumentId=dh.Id AND dl.DocumentDeviceId=dh.DeviceId \r\nWHERE dl.AssociatedDocId=@Id AND dl.AssociatedDocDeviceId=@DeviceId AND dh.TypeId IN (7,8,9,10,11);";
        // Loads the billing number rows of all those transport headers in one query, joined on
        // BillingNumberId alone, so each header can pick its own in the loop below.
        const string sqlBillingNumbers =
            "SELECT DISTINCT bn.* \r\nFROM DocumentHeader dh \r\nINNER JOIN DocumentLine dl ON dl.DocumentId=dh.Id AND dl.DocumentDeviceId=dh.DeviceId \r\nINNER JOIN BillingNumber bn ON bn.Id=dh.BillingNumberId \r\nWHERE dl.AssociatedDocId=@Id AND dl.AssociatedDocDeviceId=@DeviceId AND dh.TypeId IN (7,8,9,10,11);";
        IEnumerable<DocumentLine> lines = connection.Query<DocumentLine>(sqlLines, param, transaction, true);
        IEnumerable<BillingNumber> billings = connection.Query<BillingNumber>(sqlBillingNumbers, param, transaction);
        foreach(DocumentHeader doc in docs)
        {
            doc.DocumentLines = lines.Where(l => l.DocumentId == doc.Id && l.DocumentDeviceId == doc.DeviceId).ToList();
            // FirstOrDefault gives null when a header's BillingNumberId has no row in the result.
            doc.BillingNumber = billings.FirstOrDefault(b => b.Id == doc.BillingNumberId);
        }
    }

    #endregion

    #region Métodos ao repositório

    /// <inheritdoc />
    public (IEnumerable<DocumentHeader> referencedDocs, IEnumerable<DocumentHeader> assocDocs) GetBillingAssociatedDocuments(int docId, int docDeviceId)
    {
        using DbConnection conn = InitConnection(false, false);
        // Follows the given document's own lines through AssociatedDocId and AssociatedDocDeviceId
        // to the headers they point at.
        const string sqlReferences =
            "SELECT DISTINCT ah.* \r\nFROM DocumentHeader h \r\nINNER JOIN DocumentLine l ON l.DocumentId = h.Id AND l.DocumentDeviceId = h.DeviceId \r\nINNER JOIN DocumentHeader ah ON ah.Id = l.AssociatedDocId AND ah.DeviceId = l.AssociatedDocDeviceId \r\nWHERE h.Id = @docId AND h.DeviceId = @docDeviceId";
        // Reverse direction with no type filter: headers whose lines point back at the given
        // document.
        const string sqlAssociated =
            "SELECT DISTINCT dh.* \r\nFROM DocumentHeader dh \r\nINNER JOIN DocumentLine dl ON dl.DocumentId=dh.Id AND dl.DocumentDeviceId=dh.DeviceId \r\nWHERE dl.AssociatedDocId=@docId AND dl.AssociatedDocDeviceId=@docDeviceId ";
        // The local assocDocs holds the sqlReferences result and becomes the tuple's
        // referencedDocs item, while assocTDocs, the documents pointing back, becomes its
        // assocDocs item.
        IEnumerable<DocumentHeader> assocDocs = conn.Query<DocumentHeader>(sqlReferences, new { docId, docDeviceId });
        IEnumerable<DocumentHeader> assocTDocs = conn.Query<DocumentHeader>(sqlAssociated, new { docId, docDeviceId });
        DecryptDocuments(assocDocs.ToArray(), false);
        DecryptDocuments(assocTDocs.ToArray(), false);
        return (assocDocs, assocTDocs);
    }

    /// <inheritdoc />
    public IEnumerable<DocumentReferences> GetSupplierDocumentAssociatedDocuments(int docId, int docDeviceId)
    {
        using DbConnection conn = InitConnection(false, false);
        // Finds internal documents whose lines reference the given supplier document, aliasing
        // TypeId to InternalDocumentType so rows map onto DocumentReferences.
        const string sqlAssociated =
            "SELECT DISTINCT dh.TypeId AS 'InternalDocumentType', dh.DocumentDate, dh.Number, dh.Total\r\nFROM InternalDocumentHeader dh \r\nINNER JOIN InternalDocumentLine dl ON dl.DocumentId=dh.Id AND dl.DocumentDeviceId=dh.DeviceId \r\nWHERE dl.AssociatedSupplierDocId=@docId AND dl.AssociatedSupplierDocDeviceId=@docDeviceId ";
        return conn.Query<DocumentReferences>(sqlAssociated, new { docId, docDeviceId });
    }

    /// <inheritdoc />
    public IEnumerable<DocumentReferences> GetInternalAssociatedDocuments(int docId, int docDeviceId)
    {
        using DbConnection conn = InitConnection(false, false);
        // Opposite direction to the method above, from the given internal document's lines to the
        // supplier documents they reference; TypeId is the literal 'FT' on every row and the
        // supplier document Code is returned as Number.
        const string sqlReferences =
            "SELECT DISTINCT 'FT' AS 'TypeId', ah.DocumentDate, ah.Code AS 'Number', ah.Total\r\nFROM InternalDocumentHeader h \r\nINNER JOIN InternalDocumentLine l ON l.DocumentId = h.Id AND l.DocumentDeviceId = h.DeviceId \r\nINNER JOIN SupplierDocument ah ON ah.Id = l.AssociatedSupplierDocId AND ah.DeviceId = l.AssociatedSupplierDocDeviceId\r\nWHERE h.Id = @docId AND h.DeviceId = @docDeviceId";
        return conn.Query<DocumentReferences>(sqlReferences, new { docId, docDeviceId });
    }

    /// <inheritdoc />
    public IEnumerable<ProductDocument> GetSellingDocumentsByProduct(string code)
    {
        using DbConnection conn = InitConnection(true, false);
        // DocNumber joins type code, a space, billing number code, a slash and the number, so type
        // code X, series S and number 7 give 'X S/7'; only lines with the given product code on
        // headers with TypeId at most 5 are kept, newest first.
        const string sql = "SELECT dh.DeviceId, CONCAT(dt.Code, ' ', bn.Code, '/', dh.Number) AS 'DocNumber', dh.DocumentDate AS 'DocDate', dh.CustomerName, dl.Quantity, dl.UnitPrice, dl.Discount \r\nFROM DocumentHeader dh \r\nINNER JOIN DocumentLine dl ON dl.DocumentId=dh.Id AND dl.DocumentDeviceId=dh.DeviceId \r\nINNER JOIN BillingDocumentType dt ON dt.Id = dh.TypeId \r\nINNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId \r\nWHERE dl.ProductCode=@code AND dh.TypeId <= 5 \r\nORDER BY dh.DocumentDate DESC;";
        IEnumerable<ProductDocument> docs = conn.Query<ProductDocument>(sql, new { code });
        // A null or empty result is returned as it is, before the settings are loaded.
        if (docs == null || !docs.Any()) return docs;
        LocalSettings settings = GetLocalSettings();
        int deviceId = -1;
        string key = null;
        // Sorting by DeviceId groups rows per device, so the key lookup runs only when the device
        // changes: for devices 1, 1, 2 it looks up 1, reuses that key, then looks up 2.
        foreach (ProductDocument doc in docs.OrderBy(d => d.DeviceId))
        {
            // If the device has no key, the row keeps its encrypted name and deviceId is not
            // advanced, so the next row from that device tries the lookup again.
            if (deviceId != doc.DeviceId && !settings.Devices.TryGetValue(doc.DeviceId, out key)) continue;
            deviceId = doc.DeviceId;
            doc.CustomerName = CryptoString.Decrypt(doc.CustomerName, key);
        }
        // The sort only drives the loop; the returned sequence is the buffered query result in its
        // date order.
        return docs;
    }

    /// <inheritdoc />
    public IEnumerable<Product> GetSellingDocumentProducts(int docId, int deviceId)
    {
        using DbConnection conn = InitConnection(false, false);
        // DISTINCT returns each product once even when several lines of the document carry it.
        const string sql = "SELECT DISTINCT p.* \r\nFROM Product p \r\nINNER JOIN DocumentLine dl ON dl.ProductId=p.Id AND dl.ProductDeviceId=p.DeviceId \r\nWHERE dl.DocumentId=@docId AND dl.DocumentDeviceId=@deviceId;";
        return conn.Query<Product>(sql, new { docId, deviceId });
    }

    /// <inheritdoc />
    public IEnumerable<Product> GetSupplierDocumentProducts(int docId, int deviceId)
    {
        using DbConnection conn = InitConnection(false, false);
        // Same as the selling version, but the products are reached through supplier document
        // lines.
        const string sql = "SELECT DISTINCT p.* \r\nFROM Product p \r\nINNER JOIN SupplierDocLine dl ON dl.ProductId=p.Id AND dl.ProductDeviceId=p.DeviceId \r\nWHERE dl.DocumentId=@docId AND dl.DocumentDeviceId=@deviceId;";
        return conn.Query<Product>(sql, new { docId, deviceId });
    }

    /// <inheritdoc />
    public IEnumerable<ProductDocument> GetPurchasesDocumentsByProduct(string code)
    {
        using DbConnection conn = InitConnection(false, false);
        // The supplier's name is aliased to CustomerName and the supplier's DeviceId is returned,
        // so the shared ProductDocument shape and the decryption loop work unchanged, with the key
        // picked by the supplier's device.
        const string sql = "SELECT s.DeviceId, dh.Code AS 'DocNumber', dh.DocumentDate AS 'DocDate', s.Name AS 'CustomerName', dl.Quantity, dl.UnitPrice, dl.Discount \r\nFROM SupplierDocument dh \r\nINNER JOIN SupplierDocLine dl ON dl.DocumentId=dh.Id AND dl.DocumentDeviceId=dh.DeviceId \r\nINNER JOIN Supplier s ON s.Id = dh.SupplierId AND s.DeviceId = dh.SupplierDeviceId \r\nWHERE dl.ProductCode=@code \r\nORDER BY dh.DocumentDate DESC;";
        IEnumerable<ProductDocument> docs = conn.Query<ProductDocument>(sql, new { code });
        if (docs == null || !docs.Any()) return docs;
        LocalSettings settings = GetLocalSettings();
        int deviceId = -1;
        string key = null;
        foreach (ProductDocument doc in docs.OrderBy(d => d.DeviceId))
        {
            if (deviceId != doc.DeviceId && !settings.Devices.TryGetValue(doc.DeviceId, out key)) continue;
            deviceId = doc.DeviceId;
            doc.CustomerName = CryptoString.Decrypt(doc.CustomerName, key);
        }
        return docs;
    }

    /// <inheritdoc />
    public async Task<bool> UpdateProductStocksAsync(SupplierDocument doc, IEnumerable<SupplierDocLine> lines)
    {
        using DbConnection conn = InitConnection(false, false);
        // The connection is opened before BeginTransaction further down, which needs an open
        // connection.
        if (conn.State == ConnectionState.Closed) await conn.OpenAsync().ConfigureAwait(false);
        // Date and device are overwritten here, so any values the caller set on them are replaced.
        doc.DocumentDate = DateTime.Now;
        doc.DeviceId = GetDeviceId();
        doc.Id = await GetNextTableIdAsync(conn, doc.DeviceId, "SupplierDocument").ConfigureAwait(false);
        // Line ids start at the next free SupplierDocLine id and rise by one per line: a start of
        // 40 with three lines gives 40, 41 and 42.
        int id = await GetNextTableIdAsync(conn, doc.DeviceId, "SupplierDocLine").ConfigureAwait(false);
        foreach (SupplierDocLine line in lines)
        {
            line.Id = id++;
            line.DeviceId = doc.DeviceId;
            // Every line takes the new document's Id and DeviceId as its parent key.
            line.DocumentId = doc.Id;
            line.DocumentDeviceId = doc.DeviceId;
        }
        using DbTransaction transaction = conn.BeginTransaction();
        try
        {
            const string docSql = "INSERT INTO SupplierDocument(Id,DeviceId,DocumentDate,TaxFree,SupplierId,SupplierDeviceId,Total,AffectedTotal,TypeId) \r\nVALUES (@Id,@DeviceId,@DocumentDate,@TaxFree,@SupplierId,@SupplierDeviceId,@Total,@AffectedTotal,@TypeId);";
            const string lineSql =
                "INSERT INTO SupplierDocLine(Id,DeviceId,DocumentId,DocumentDeviceId,ProductCode,ProductName,Quantity,UnitPrice,ProductId,ProductDeviceId) \r\nVALUES (@Id,@DeviceId,@DocumentId,@DocumentDeviceId,@ProductCode,@ProductName,@Quantity,@UnitPrice,@ProductId,@ProductDeviceId);";
            // COALESCE counts a null stock as zero, so a product with no stock and a line quantity
            // of 5 ends at 5; each line adds its own Quantity.
            const string stockSql = "UPDATE Product SET StockQuantity=COALESCE(StockQuantity, 0)+@Quantity,LastUpdateDate=CURRENT_TIMESTAMP \r\nWHERE Id=@ProductId AND DeviceId=@ProductDeviceId;";
            await conn.ExecuteAsync(docSql, doc, transaction).ConfigureAwait(false);
            // Dapper runs lineSql and stockSql once per element of lines, and all three commands
            // share the transaction so they commit or roll back together.
            await conn.ExecuteAsync(lineSql, lines, transaction).ConfigureAwait(false);
            await conn.ExecuteAsync(stockSql, lines, transaction).ConfigureAwait(false);
            transaction.Commit();
        }
        catch (Exception e)
        {
            // On failure the exception is logged, the inserts and stock changes are rolled back
            // and the caller gets false; the ids already written into doc and lines stay on those
            // objects.
            log.LogException(e);
            transaction.Rollback();
            return false;
        }
        return true;
    }

    /// <inheritdoc />
    public Task<bool> UpdateStockMovement(ProductStockMovement movement)
    {
        // The blocking Dapper calls run on a thread-pool thread through Task.Run, and the task
        // result tells whether a row was written.
        return Task.Run(() =>
        {
            using DbConnection conn = InitConnection(false, false);
            if (conn.State == ConnectionState.Closed) conn.Open();
            // Non-counting movements dated on or before the product's latest ClosingYear movement
            // are refused: with a closing at date D, a movement at D or earlier returns false and
            // nothing is written.
            if (movement.MovementType != StockMovementType.Counting)
            {
                const string sqlQuery = "SELECT Date FROM ProductStockMovement \r\nWHERE ProductId=@ProductId AND ProductDeviceId=@ProductDeviceId AND MovementType=@closingMovement \r\nORDER BY Date DESC LIMIT 1;";
                ProductStockMovement lastMov = conn.QueryFirstOrDefault<ProductStockMovement>(sqlQuery, new { movement.ProductId, movement.ProductDeviceId, closingMovement = (int)StockMovementType.ClosingYear });
                if (lastMov != null && lastMov.Date >= movement.Date) return false;
            }
            // A counting movement whose date equals that of an existing ClosingYear movement takes
            // over that row's Id and DeviceId, so the code below updates that row rather than
            // adding a second one.
            if (movement.MovementType == StockMovementType.Counting)
            {
                const string sqlQuery = "SELECT Id,DeviceId FROM ProductStockMovement \r\nWHERE ProductId=@ProductId AND ProductDeviceId=@ProductDeviceId AND MovementType=@closingMovement AND Date=@Date \r\nORDER BY Date DESC LIMIT 1;";
                ProductStockMovement lastMov = conn.QueryFirstOrDefault<ProductStockMovement>(sqlQuery, new { movement.ProductId, movement.ProductDeviceId, movement.Date, closingMovement = (int)StockMovementType.ClosingYear });
                if (lastMov != null)
                {
                    movement.Id = lastMov.Id;
                    movement.DeviceId = lastMov.DeviceId;
                }
            }
            using DbTransaction transaction = conn.BeginTransaction();
            string sql = null;
            // An Id of zero or below marks a new row; its next id is drawn inside the transaction
            // for the current device.
            if (movement.Id <= 0)
            {
                sql =
                    "INSERT INTO ProductStockMovement \r\n(Id,DeviceId,BillingDocCode,BillingDocumentDeviceId,BillingDocumentId,Date,Description,MeasureUnitId,ProductCode,ProductId,ProductDeviceId,PurchasePrice,Quantity,SellingPrice,StartStock,Stock,UserId,MovementType) VALUES \r\n(@Id,@DeviceId,@BillingDocCode,@BillingDocumentDeviceId,@BillingDocumentId,@Date,@Description,@MeasureUnitId,@ProductCode,@ProductId,@ProductDeviceId,@PurchasePrice,@Quantity,@SellingPrice,@StartStock,@Stock,@UserId,@MovementType);";
                int deviceId = GetDeviceId();
                movement.Id = GetNextTableId(conn, deviceId, "ProductStockMovement", transaction);
                movement.DeviceId = deviceId;
            }
            else
            {
                // Updates leave Id, DeviceId and the product, measure unit and billing-document
                // links as they are, and set MarkToUpdate to 1.
                sql =
                    "UPDATE ProductStockMovement SET \r\nBillingDocCode=@BillingDocCode,Date=@Date,Description=@Description,PurchasePrice=@PurchasePrice,Quantity=@Quantity,SellingPrice=@SellingPrice,StartStock=@StartStock,Stock=@Stock,UserId=@UserId,MovementType=@MovementType,\r\nMarkToUpdate=1,LastUpdate=CURRENT_TIMESTAMP \r\nWHERE Id=@Id AND DeviceId=@DeviceId;";
            }
            int res = conn.Execute(sql, movement, transaction);
            // UpdateProductStock runs in the same transaction with the movement's SellingPrice, so
            // the movement change and the product update commit together.
            UpdateProductStock(movement.ProductId, movement.ProductDeviceId, movement.SellingPrice, true, conn, transaction);
            transaction.Commit();
            // Returns true when the insert or update touched at least one row; an update whose Id
            // and DeviceId match nothing gives false, though the transaction still commits.
            return res > 0;
        });
    }

    /// <inheritdoc />
    public void DeleteStockMovement(ProductStockMovement movement)
    {
        // A null movement, or one with an Id of zero or below, returns without opening a
        // connection.
        if (movement == null || movement.Id <= 0) return;
        using DbConnection conn = InitConnection(false, false);
        if (conn.State == ConnectionState.Closed) conn.Open();
        using DbTransaction transaction = conn.BeginTransaction();
        conn.Execute("DELETE FROM ProductStockMovement WHERE Id=@Id AND DeviceId=@DeviceId;", movement, transaction);
        // The product update follows the delete in the same transaction and passes no selling
        // price.
        UpdateProductStock(movement.ProductId, movement.ProductDeviceId, default(decimal?), true, conn, transaction);
        transaction.Commit();
    }

    #endregion
}
