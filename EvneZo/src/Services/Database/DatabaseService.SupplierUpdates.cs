/*
 * Reads billing documents that still need fiscal communication and saves suppliers, stock-file
 * countings and migrated supplier documents, all through Dapper on connections from
 * InitConnection, scoped to the device id from GetDeviceId. The pending-document readers share one
 * filter: a header qualifies when its date is on or after the communication start date and either
 * it has no response row, its return code has no RegisterInvoiceCode row, or that code is 1000.
 * Related data (neighbouring hash, billing number, lines) is loaded in bulk and matched to headers
 * in memory. Supplier writes go first, unencrypted, to the optional cacheConnection and then,
 * after EncryptSupplierData, to the main connection. The migration moves type-5 supplier documents
 * into internal documents inside one transaction.
 */
using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;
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
        /// <summary>
        /// Runs on the thread pool with a read-only connection; the four queries share the
        /// parameter set p, so each applies the same response-code, date and device filter.
        /// </summary>
        public Task<IEnumerable<DocumentHeader>> GetPendingDocumentsToComunicate(FiscalComunication fiscalComunication)
        {
            // When communication is off or has no start date, an empty sequence is returned
            // without opening a connection.
            if (fiscalComunication == null || !fiscalComunication.ComunicateBillingDocuments || !fiscalComunication.ComunicateBillingDocumentsFrom.HasValue)
            {
                return Task.FromResult(Array.Empty<DocumentHeader>() as IEnumerable<DocumentHeader>);
            }

            return Task.Run(() =>
            {
                using (var connection = InitConnection(readOnly: true))
                {
                    var deviceId = GetDeviceId();
                    var p = new DynamicParameters();
                    p.Add("@deviceId", deviceId);
                    p.Add("@from", fiscalComunication.ComunicateBillingDocumentsFrom);
                    // The COALESCE turns a missing response or an unknown return code into 1000,
                    // so such headers pass; a response whose known code is anything other than
                    // 1000 excludes the header.
                    var documents = connection.Query<DocumentHeader>("SELECT h.* FROM PendingDocumentHeader h " +
                        "LEFT OUTER JOIN RegisterWorkResponse r ON r.DocumentId=h.Id AND r.DocumentDeviceId=h.DeviceId " +
                        "LEFT OUTER JOIN RegisterInvoiceCode rc ON rc.Code = r.ReturnCode " +
                        "WHERE COALESCE(rc.Code, 1000) = 1000 " +
                        "AND h.DocumentDate>=@from " +
                        "AND h.DeviceId=@deviceId;", p);
                    // A null or empty result is returned unchanged, which skips the three bulk
                    // queries below.
                    if (documents == null || !documents.Any())
                    {
                        return documents;
                    }

                    // Pairs each qualifying header h with the header p of the same series whose
                    // Number is one higher, and returns h's keys with p's HashString; for example,
                    // h numbered 7 is given the hash of number 8.
                    var allPrevious = connection.Query<DocumentHeader>("SELECT h.Id,h.DeviceId,p.HashString FROM PendingDocumentHeader p " +
                        "INNER JOIN PendingDocumentHeader h ON h.BillingNumberId = p.BillingNumberId AND h.Number + 1 = p.Number " +
                        "LEFT OUTER JOIN RegisterWorkResponse r ON r.DocumentId=h.Id AND r.DocumentDeviceId=h.DeviceId " +
                        "LEFT OUTER JOIN RegisterInvoiceCode rc ON rc.Code = r.ReturnCode " +
                        "WHERE COALESCE(rc.Code, 1000) = 1000 " +
                        "AND h.DocumentDate>=@from " +
                        "AND h.DeviceId=@deviceId;", p);
                    // Yields one BillingNumber row per qualifying header, so a series shared by
                    // several headers appears several times; the FirstOrDefault lookup below takes
                    // any one of them.
                    var allBillingNumber = connection.Query<BillingNumber>("SELECT bn.* FROM BillingNumber bn " +
                        "INNER JOIN PendingDocumentHeader h ON h.BillingNumberId = bn.Id " +
                        "LEFT OUTER JOIN RegisterWorkResponse r ON r.DocumentId=h.Id AND r.DocumentDeviceId=h.DeviceId " +
                        "LEFT OUTER JOIN RegisterInvoiceCode rc ON rc.Code = r.ReturnCode " +
                        "WHERE COALESCE(rc.Code, 1000) = 1000 " +
                        "AND h.DocumentDate>=@from " +
                        "AND h.DeviceId=@deviceId;", p);
                    // Loads the lines of every qualifying header in one query; they are split per
                    // document by DocumentId and DocumentDeviceId in the loop.
                    var allLines = connection.Query<DocumentLine>("SELECT l.* FROM PendingDocumentLine l " +
                        "INNER JOIN PendingDocumentHeader h ON h.Id=l.DocumentId AND h.DeviceId=l.DocumentDeviceId " +
                        "LEFT OUTER JOIN RegisterWorkResponse r ON r.DocumentId=h.Id AND r.DocumentDeviceId=h.DeviceId " +
                        "LEFT OUTER JOIN RegisterInvoiceCode rc ON rc.Code = r.ReturnCode " +
                        "WHERE COALESCE(rc.Code, 1000) = 1000 " +
                        "AND h.DocumentDate>=@from " +
                        "AND h.DeviceId=@deviceId;", p);

                    // Decrypts the loaded headers through an array of the same objects before they
                    // are enriched and returned.
                    DecryptDocuments(documents.ToArray(), false);

                    foreach (var doc in documents)
                    {
                        // A header without a matching row gets a null PreviousHashString.
                        var previousHeader = allPrevious.FirstOrDefault(d => d.Id == doc.Id && d.DeviceId == doc.DeviceId);
                        doc.PreviousHashString = previousHeader?.HashString;
                        doc.Organization = cacheService.Organization;
                        doc.BillingNumber = allBillingNumber.FirstOrDefault(b => b.Id == doc.BillingNumberId);
                        doc.DocumentLines = allLines.Where(l => l.DocumentId == doc.Id && l.DocumentDeviceId == doc.DeviceId).ToList();

                        // Issues one extra query per document on the same open connection, so cost
                        // grows with the number of pending documents.
                        var lineAssocs = GetBillingDocumentLinesAssociatedDocNames(doc.Id, doc.DeviceId, connection);

                        foreach (var line in doc.DocumentLines)
                        {
                            // When no association names come back, AssociatedDocName keeps
                            // whatever value the line was loaded with.
                            if (lineAssocs != null && lineAssocs.Any())
                            {
                                // Matches on both Id and DeviceId and takes the first name, giving
                                // null when the line has no association.
                                line.AssociatedDocName = lineAssocs.Where(l => l.Id == line.Id && l.DeviceId == line.DeviceId).Select(l => l.AssociatedDocName).FirstOrDefault();
                            }
                        }
                    }

                    return documents;
                }
            });
        }

        /// <summary>
        /// Returns 0 when communication is off; otherwise it counts qualifying rows in
        /// DocumentHeader and in PendingDocumentHeader separately and adds them.
        /// </summary>
        public async ValueTask<int> GetNumberDocumentsToComunicate(FiscalComunication fiscalComunication)
        {
            if (fiscalComunication == null || !fiscalComunication.ComunicateBillingDocuments || !fiscalComunication.ComunicateBillingDocumentsFrom.HasValue)
            {
                return 0;
            }

            using (var connection = InitConnection())
            {
                var deviceId = GetDeviceId();
                var p = new DynamicParameters();
                p.Add("@deviceId", deviceId);
                p.Add("@from", fiscalComunication.ComunicateBillingDocumentsFrom);
                // Regular documents are checked against RegisterInvoiceResponse, using the same
                // code-1000 and date filter as the pending ones.
                var documents = await connection.ExecuteScalarAsync<int>("SELECT COUNT(*) FROM DocumentHeader h " +
                    "LEFT OUTER JOIN RegisterInvoiceResponse r ON r.DocumentId=h.Id AND r.DocumentDeviceId=h.DeviceId " +
                    "LEFT OUTER JOIN RegisterInvoiceCode rc ON rc.Code = r.ReturnCode " +
                    "WHERE COALESCE(rc.Code, 1000) = 1000 " +
                    "AND h.DocumentDate>=@from " +
                    "AND h.DeviceId=@deviceId;", p).ConfigureAwait(false);
                // Pending documents are checked against RegisterWorkResponse instead.
                var pendingDocuments = await connection.ExecuteScalarAsync<int>("SELECT COUNT(*) FROM PendingDocumentHeader h " +
                    "LEFT OUTER JOIN RegisterWorkResponse r ON r.DocumentId=h.Id AND r.DocumentDeviceId=h.DeviceId " +
                    "LEFT OUTER JOIN RegisterInvoiceCode rc ON rc.Code = r.ReturnCode " +
                    "WHERE COALESCE(rc.Code, 1000) = 1000 " +
                    "AND h.DocumentDate>=@from " +
                    "AND h.DeviceId=@deviceId;", p).ConfigureAwait(false);
                // For example, 3 regular and 2 pending qualifying headers give 5.
                return documents + pendingDocuments;
            }
        }


        /// <summary>
        /// Loads a single header, plus its lines when loadLines is true; the table pair is chosen
        /// by type, and the device filter uses GetDeviceId().
        /// </summary>
        public Task<DocumentHeader> GetBillingDocumentToComunicate(int id, int deviceId, DocumentType type, FiscalComunication fiscalComunication, bool loadLines)
        {
            // When communication is off or has no start date, the task yields null and no
            // connection is opened.
            if (!fiscalComunication.ComunicateBillingDocuments || !fiscalComunication.ComunicateBillingDocumentsFrom.HasValue)
            {
                return Task.FromResult(default(DocumentHeader));
            }

            return Task.Run(() =>
            {
                using (var connection = InitConnection(readOnly: true))
                {
                    var cDeviceId = GetDeviceId();
                    var p = new DynamicParameters();
                    p.Add("@id", id);
                    p.Add("@deviceId", cDeviceId);
                    // DocumentType.CM reads PendingDocumentHeader and PendingDocumentLine; every
                    // other type reads DocumentHeader and DocumentLine.
                    var tableName = type == DocumentType.CM ? "PendingDocumentHeader" : "DocumentHeader";
                    var document = connection.QueryFirstOrDefault<DocumentHeader>($"SELECT * FROM {tableName} WHERE Id=@id AND DeviceId=@deviceId;", p);
                    // A missing header is returned as null before any further query runs.
                    if (document == null)
                    {
                        return document;
                    }

                    document.Organization = cacheService.Organization;
                    document.BillingNumber = connection.QueryFirstOrDefault<BillingNumber>("SELECT * FROM BillingNumber Where Id = @BillingNumberId;", new { document.BillingNumberId });
                    // Uses the same pairing as the list reader, returning the HashString of the
                    // same-series document numbered one higher; it is null when no such row
                    // exists.
                    document.PreviousHashString = connection.ExecuteScalar<string>($"SELECT p.HashString FROM {tableName} p " +
                        $"INNER JOIN {tableName} h ON h.BillingNumberId = p.BillingNumberId AND h.Number + 1 = p.Number " +
                        "WHERE h.Id=@id AND h.DeviceId=@deviceId;", p);
                    // Decryption runs after the extra fields are set and before the lines are
                    // loaded.
                    DecryptDocuments(document, false);

                    // With loadLines false, DocumentLines is left as loaded and no association
                    // query is made.
                    if (!loadLines)
                    {
                        return document;
                    }

                    var linesTableName = type == DocumentType.CM ? "PendingDocumentLine" : "DocumentLine";
                    var lines = connection.Query<DocumentLine>($"SELECT l.* FROM {linesTableName} l " +
                        $"INNER JOIN {tableName} h ON h.Id=l.DocumentId AND h.DeviceId=l.DocumentDeviceId " +
                        $"WHERE h.Id=@id AND h.DeviceId=@deviceId;", p);
                    document.DocumentLines = lines.ToList();

                    // Association names are resolved per line by Id and DeviceId, as in the list
                    // reader.
                    var lineAssocs = GetBillingDocumentLinesAssociatedDocNames(document.Id, document.DeviceId, connection);
                    foreach (var line in document.DocumentLines)
                    {
                        if (lineAssocs != null && lineAssocs.Any())
                        {
                            line.AssociatedDocName = lineAssocs.Where(l => l.Id == line.Id && l.DeviceId == line.DeviceId).Select(l => l.AssociatedDocName).FirstOrDefault();
                        }
                    }

                    return document;
                }
            });
        }

        /// <summary>
        /// Updates an existing supplier (Id above 0) or inserts a new one (Id equal to 0); a null
        /// supplier or a negative Id writes nothing.
        /// </summary>
        public void UpdateSupplier(Supplier supplier)
        {
            if (supplier == null)
            {
                return;
            }

            using (var connection = InitConnection())
            {
                var deviceId = GetDeviceId();

                if (supplier.Id > 0)
                {
                    // An address with Id 0 is new, so the keys returned by UpdateAddress are
                    // copied onto the supplier before the supplier row is written; an existing
                    // address is saved as is.
                    if (supplier.Address != null)
                    {
                        if (supplier.Address.Id == 0)
                        {
                            var address = UpdateAddress(connection, supplier.Address);
                            supplier.AddressId = address.Id;
                            supplier.AddressDeviceId = address.DeviceId;
                        }
                        else
                        {
                            UpdateAddress(connection, supplier.Address);
                        }
                    }

                    // Contacts follow the same rule as addresses, but only on the update path; the
                    // insert path below writes ContactId and ContactDeviceId exactly as given.
                    if (supplier.Contact != null)
                    {
                        if (supplier.Contact.Id == 0)
                        {
                            var contact = UpdateContact(supplier.Contact, connection);
                            supplier.ContactId = contact.Id;
                            supplier.ContactDeviceId = contact.DeviceId;
                        }
                        else
                        {
                            UpdateContact(supplier.Contact, connection);
                        }
                    }

                    // Skipped when cacheConnection is null; it runs before encryption, so the
                    // cache row holds the values as given and has no hash columns.
                    cacheConnection?.Execute("UPDATE Supplier SET " +
                        "Number=@Number,Name=@Name,SupplierTaxID=@SupplierTaxID,IsActive=@IsActive,AddressId=@AddressId,AddressDeviceId=@AddressDeviceId\r\n" +
                        ",ContactId=@ContactId,ContactDeviceId=@ContactDeviceId,SelfBillingIndicator=@SelfBillingIndicator " +
                        "WHERE Id=@Id AND DeviceId=@DeviceId;", supplier);

                    // The return value is not assigned here; the main write that follows also sets
                    // NameHash and SupplierTaxIDHash.
                    EncryptSupplierData(supplier);
                    connection.Execute("UPDATE Supplier SET " +
                        "Number=@Number,Name=@Name,NameHash=@NameHash,SupplierTaxID=@SupplierTaxID,SupplierTaxIDHash=@SupplierTaxIDHash,IsActive=@IsActive,AddressId=@AddressId,AddressDeviceId=@AddressDeviceId\r\n" +
                        ",ContactId=@ContactId,ContactDeviceId=@ContactDeviceId,SelfBillingIndicator=@SelfBillingIndicator\r\n" +
                        "WHERE Id=@Id AND DeviceId=@DeviceId;", supplier);
                }

                // Because the update branch runs first and leaves Id above 0, a supplier is never
                // both updated and inserted in one call.
                if (supplier.Id == 0)
                {
                    if (supplier.Address != null)
                    {
                        // The saved address keys are copied back onto Address, but AddressDeviceId
                        // is set to the current device id rather than to the value UpdateAddress
                        // returned.
                        var address = UpdateAddress(connection, supplier.Address);
                        supplier.Address.Id = address.Id;
                        supplier.Address.DeviceId = address.DeviceId;
                        supplier.AddressId = supplier.Address.Id;
                        supplier.AddressDeviceId = deviceId;
                    }

                    // The new key is allocated per device for the Supplier table before either
                    // insert, so the cache and main rows share Id and DeviceId.
                    supplier.Id = GetNextTableId(connection, deviceId, nameof(Supplier));
                    supplier.DeviceId = deviceId;
                    // Requires cacheService.Organization to be set, since its Id is read directly.
                    supplier.OrganizationId = cacheService.Organization.Id;

                    // The cache insert gets the values as given, before encryption.
                    cacheConnection?.Execute("INSERT INTO Supplier " +
                        "(Id,DeviceId,Number,Name,SupplierTaxID,IsActive,OrganizationId,AddressId,AddressDeviceId,ContactId,ContactDeviceId,SelfBillingIndicator) " +
                        "VALUES " +
                        "(@Id,@DeviceId,@Number,@Name,@SupplierTaxID,@IsActive,@OrganizationId,@AddressId,@AddressDeviceId,@ContactId,@ContactDeviceId,@SelfBillingIndicator);", supplier);

                    // supplier is replaced by the object EncryptSupplierData returns, and that
                    // object supplies the main-table insert values.
                    supplier = EncryptSupplierData(supplier);
                    connection.Execute("INSERT INTO Supplier " +
                        "(Id,DeviceId,Number,Name,NameHash,SupplierTaxID,SupplierTaxIDHash,IsActive,OrganizationId,AddressId,AddressDeviceId,ContactId,ContactDeviceId,SelfBillingIndicator) " +
                        "VALUES " +
                        "(@Id,@DeviceId,@Number,@Name,@NameHash,@SupplierTaxID,@SupplierTaxIDHash,@IsActive,@OrganizationId,@AddressId,@AddressDeviceId,@ContactId,@ContactDeviceId,@SelfBillingIndicator);", supplier);
                }
            }
        }

        /// <summary>
        /// A null counting completes without work; Id 0 inserts a new row and any other Id updates
        /// the existing one on the thread pool.
        /// </summary>
        public Task UpdateSupplierStockFileCountingAsync(StockFileCounting counting)
        {
            if (counting == null)
            {
                return Task.CompletedTask;
            }

            return Task.Run(() =>
            {
                using (var connection = InitConnection())
                {
                    if (counting.Id == 0)
                    {
                        var deviceId = GetDeviceId();
                        counting.Id = GetNextTableId(connection, deviceId, nameof(StockFileCounting));
                        counting.DeviceId = deviceId;
                        // SystemEntryDate is set only on insert, to local time; the update
                        // statement leaves it unchanged.
                        counting.SystemEntryDate = DateTime.Now;
                        connection.Execute("INSERT INTO StockFileCounting " +
                            "(Id,DeviceId,SupplierStockFileId,SupplierStockFileDeviceId,IsIntegrated,Description,CountingDate,SystemEntryDate) " +
                            "VALUES " +
                            "(@Id,@DeviceId,@SupplierStockFileId,@SupplierStockFileDeviceId,@IsIntegrated,@Description,@CountingDate,@SystemEntryDate);", counting);
                        // Ends the lambda so the update below does not run for a newly inserted
                        // row.
                        return;
                    }

                    connection.Execute("UPDATE StockFileCounting SET " +
                        "SupplierStockFileId=@SupplierStockFileId,SupplierStockFileDeviceId=@SupplierStockFileDeviceId,IsIntegrated=@IsIntegrated,\r\n" +
                        "Description=@Description,CountingDate=@CountingDate " +
                        "WHERE Id=@Id AND DeviceId=@DeviceId;", counting);
                }
            });
        }

        /// <summary>
        /// Converts every SupplierDocument of TypeId 5, with its lines, into internal documents
        /// numbered in the type-5 internal series, then deletes the sources, all in one
        /// transaction.
        /// </summary>
        public Task MigrateSupplierDocuments()
        {
            return Task.Run(() =>
            {
                using (var connection = InitConnection())
                {
                    // With no type-5 source rows, it returns before touching the cache or opening
                    // a transaction.
                    var any = connection.ExecuteScalar<int>("SELECT COUNT(1) FROM SupplierDocument WHERE TypeId = 5;") > 0;
                    if (!any)
                    {
                        return;
                    }
                    // Both cacheService.Organization and cacheService.CurrentUser must be set at
                    // this point, since their members are read directly.
                    var organizationId = cacheService.Organization.Id;
                    var userId = cacheService.CurrentUser.UserId;

                    if (connection.State != ConnectionState.Open)
                    {
                        // BeginTransaction needs an open connection, so it is opened here if
                        // needed.
                        connection.Open();
                    }
                    var transaction = connection.BeginTransaction();

                    try
                    {
                        var numberSeries = connection.QueryFirstOrDefault<InternalBillingNumber>("SELECT * FROM InternalBillingNumber WHERE DocumentTypeId = 5 LIMIT 1;", null, transaction);
                        // With no type-5 series, the return leaves the try; the finally block
                        // disposes the uncommitted transaction and nothing is written.
                        if (numberSeries == null)
                        {
                            return;
                        }

                        var deviceId = GetDeviceId();
                        // The value returned is pre-incremented before each use, so if it returns
                        // 10 the first migrated header gets Id 11; lineId works the same way.
                        var headerId = GetNextTableId(connection, deviceId, nameof(InternalDocumentHeader), transaction);
                        var lineId = GetNextTableId(connection, deviceId, nameof(InternalDocumentLine), transaction);

                        // Aliases map source columns to InternalDocumentHeader properties, for
                        // example Code to DocumentDescription.
                        IEnumerable<InternalDocumentHeader> documents = connection.Query<InternalDocumentHeader>(@"SELECT 
    Total, AffectedTotal AS 'AffectedValue', UserId AS 'CreatorUserId'
    , DocumentDate, Code AS 'DocumentDescription'
    , SupplierDeviceId, SupplierId
FROM SupplierDocument
WHERE TypeId = 5;", null, transaction);

                        // The inner joins keep only lines whose VatCode has a Vat row with an open
                        // VatHistory (EndDate null); DocumentId and DocumentDeviceId are copied
                        // from the source line as they stand.
                        IEnumerable<InternalDocumentLine> lines = connection.Query<InternalDocumentLine>(@"SELECT 
    l.Discount,l.DocumentDeviceId,l.DocumentId,h.DocumentDate AS 'LineDate'
    , l.ProductCode,l.ProductDeviceId,l.ProductId,l.ProductName,l.Quantity,l.UnitPrice
    , vh.Tax AS 'VATPercentage', vh.Id AS 'VatsHistoryId',h.UserId
FROM SupplierDocLine l
INNER JOIN SupplierDocument h ON h.Id = l.DocumentId AND h.DeviceId = l.DocumentDeviceId
INNER JOIN Vat v ON v.Code = l.VatCode
INNER JOIN VatHistory vh ON vh.VatId = v.Id AND vh.EndDate IS NULL
WHERE TypeId = 5;", null, transaction);
                        // Yields 0 when the series has no documents yet; if the last number is 41,
                        // the first migrated document becomes 42.
                        var documentNumber = connection.QueryFirstOrDefault<int>("SELECT Number FROM InternalDocumentHeader WHERE BillingNumberId=@Id ORDER BY Number DESC LIMIT 1;", new { numberSeries.Id }, transaction);
                        // Dapper's Query buffers by default, so the objects changed in these loops
                        // are the ones inserted below.
                        foreach (var d in documents)
                        {
                            d.DeviceId = deviceId;
                            d.Id = ++headerId;
                            d.BillingNumberId = numberSeries.Id;
                            d.OrganizationId = numberSeries.OrganizationId;
                            d.Status = DocumentStatus.Normal;
                            d.TypeId = InternalDocumentType.NC;
                            // For example, a Total of 123 with an AffectedValue of 100 gives a
                            // VATValue of 23.
                            d.VATValue = d.Total - d.AffectedValue;
                            d.Number = ++documentNumber;
                            d.IsTaxIncluded = numberSeries.IsTaxIncluded;
                        }
                        foreach (var l in lines)
                        {
                            l.DeviceId = deviceId;
                            l.Id = ++lineId;
                            // Lines whose source row has no user fall back to the current user.
                            if (string.IsNullOrWhiteSpace(l.UserId))
                            {
                                l.UserId = cacheService.CurrentUser.UserId;
                            }
                        }

                        // Dapper runs the insert once per element of documents; DecimalPlaces and
                        // Discount are fixed at 2 and 0.
                        connection.Execute("INSERT INTO InternalDocumentHeader " +
                            "(Id,DeviceId,BillingNumberId,DecimalPlaces,Discount,IsTaxIncluded,Number,OrganizationId,Status\r\n" +
                            ",SupplierDeviceId,SupplierId,Total,TypeId\r\n" +
                            ",AffectedValue,CreatorUserId,DocumentDate,DocumentDescription,VATValue)\r\n" +
                            "VALUES \r\n" +
                            "(@Id, @DeviceId, @BillingNumberId, 2, 0, @IsTaxIncluded, @Number, @OrganizationId, @Status\r\n" +
                            " , @SupplierDeviceId, @SupplierId, @Total, @TypeId\r\n" +
                            " , @AffectedValue, @CreatorUserId, @DocumentDate, @DocumentDescription, @VATValue);", documents, transaction);

                        connection.Execute("INSERT INTO InternalDocumentLine " +
                            "(Id,DeviceId,Discount,DocumentDeviceId,DocumentId,LineDate\r\n" +
                            ", ProductCode,ProductDeviceId,ProductId,ProductName,Quantity,UnitPrice\r\n" +
                            ", VATPercentage,VatsHistoryId,UserId) \r\n" +
                            "VALUES\r\n" +
                            "(@Id,@DeviceId,@Discount,@DocumentDeviceId,@DocumentId,@LineDate\r\n" +
                            ",@ProductCode,@ProductDeviceId,@ProductId,@ProductName,@Quantity,@UnitPrice\r\n" +
                            ",@VATPercentage,@VatsHistoryId,@UserId);", lines, transaction);

                        // The sources are deleted inside the same transaction, so they disappear
                        // only if the commit succeeds.
                        connection.Execute("DELETE FROM SupplierDocument WHERE TypeId = 5;", null, transaction);
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Any failure is logged and rolled back and is not rethrown, so the
                        // returned task still completes normally.
                        log.LogException(ex);
                        transaction.Rollback();
                    }
                    finally
                    {
                        // Disposal also runs after the early return above, when no commit has
                        // happened.
                        transaction.Dispose();
                    }
                }
            });
        }
    }
}
