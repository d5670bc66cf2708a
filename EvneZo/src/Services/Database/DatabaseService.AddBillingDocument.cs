/*
 * Saves a new billing document in one SQLite transaction, then runs the follow-up work that needs
 * the committed document. The method first checks the lines, series, VAT exemptions, license,
 * device id and self-billing parties, and reports any problem by returning a message string; an
 * empty string means success. On a thread-pool task it assigns device-scoped ids and takes the
 * next number and the previous hash from the series' last row. It then chains the new hash,
 * encrypts the header, inserts the header, lines and related rows, and updates the documents the
 * new one came from. After commit the document is decrypted, and stock, product batches and the
 * stored series hash are updated; failures at that stage are logged but still return an empty
 * string.
 */
using Dapper;
using DevExpress.XtraReports.UI;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Http;
using EvneZo.AT;
using EvneZo.Models;
using EvneZo.Reports;
using EvneZo.Resources.Strings;
using EvneZo.Sql;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using ZXing;

#pragma warning disable VSTHRD002
namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService
    {

        //INPUTS
        public async Task<string> AddBillingDocumentAsync(DocumentHeader document, string? sellerId = null)
        {
            // Device id stamped on every row written below; a value of 0 after GetDeviceId means
            // no device, and the save stops.
            int deviceId = 0;
            // Set only once the transaction has committed. The outer catch uses it to tell a
            // failed save, which returns an error message, from a failure in the post-commit
            // steps, which is logged and returns an empty string.
            bool saved = false;
            try
            {
                // The method reports failure by returning a non-empty message rather than
                // throwing, so every early exit before the transaction returns a resource string.
                if (document.DocumentLines is null || !document.DocumentLines.Any()) return AppResources.EmptyDocument;
                // For the types listed here the priced-line check is skipped, so such documents
                // may hold only zero-price lines; every other type needs at least one line with
                // UnitPrice above 0.
                if (document.TypeId != DocumentType.GA && document.TypeId != DocumentType.GC && document.TypeId != DocumentType.GD && document.TypeId != DocumentType.GR && document.TypeId != DocumentType.GT)
                {
                    if (!document.DocumentLines.Any(l => l.UnitPrice > 0)) return AppResources.EmptyDocument;
                }
                // The series must be present with a positive id, because its code, self-billing
                // flags and last number are all read from it later.
                if (document.BillingNumberId <= 0 || document.BillingNumber is null) return AppResources.InvalidBillingNumber;

                // A line at 0% VAT that moves quantity must carry an exemption code; lines with
                // zero or negative quantity are not checked. For example, VATPercentage 0,
                // Quantity 2 and no code rejects the whole document.
                if (document.DocumentLines.Any(c => c.VATPercentage == 0 && string.IsNullOrWhiteSpace(c.VatExceptionCode) && c.Quantity > 0))
                {
                    return AppResources.LineNoVatExceptionCode;
                }

                // The license is checked before any database write, and only the Invalid and
                // InvalidApp results block the save.
                var lic = CheckLicense();

                if (lic == LicenseStatus.Invalid || lic == LicenseStatus.InvalidApp)
                {
                    log.LogInfo($"Check license on creating new document: {lic}.");
                    // The enum name itself becomes the returned message, for example InvalidApp.
                    return lic.ToString();
                }

                // Generated keys are scoped by device, so every row written here carries this
                // device id beside its Id.
                deviceId = GetDeviceId();
                if (deviceId == 0)
                {
                    log.LogInfo($"Check device id: Device id invalid.");
                    return AppResources.EmptyDeviceId;
                }

                // Documento de auto-faturação
                if (document.BillingNumber.SelfBillingIndicator)
                {
                    // Validate supplier and customer ids 
                    if (document.BillingNumber.SelfBillingCustomerId != document.CustomerId || document.BillingNumber.SelfBillingCustomerDeviceId != document.CustomerDeviceId)
                        return AppResources.SelfBillingWrongCustomer;

                    // The supplier is checked only after the customer matches, so a document that
                    // is wrong on both reports the customer error.
                    if (document.BillingNumber.SelfBillingSupplierId != document.SupplierId || document.BillingNumber.SelfBillingSupplierDeviceId != document.SupplierDeviceId)
                        return AppResources.SelfBillingWrongSupplier;
                }

                // All SQL work runs synchronously on a thread-pool thread; the lambda returns
                // either an error message or an empty string, which becomes ret.
                var ret = await Task.Run(() =>
                {
                    // The connection and transaction are disposed on every exit from the lambda,
                    // so an early return below leaves the transaction uncommitted and keeps none
                    // of its writes.
                    using var cnn = InitConnection(useConnectionWithTriggers: false);
                    // Opened only when closed, in case InitConnection hands back a connection that
                    // is already open.
                    if (cnn.State == System.Data.ConnectionState.Closed) cnn.Open();
                    using DbTransaction trans = cnn.BeginTransaction();
                    {
                        // Any exception in this block rolls the transaction back in the catch
                        // below and turns into the generic save error.
                        try
                        {
                            // gets next table key id
                            document.Id = GetNextTableId(cnn, deviceId, "DocumentHeader", trans);
                            // Line ids are handed out with a pre-increment further down, so if
                            // this returns 10 the first line gets 11, the second 12, and so on.
                            int lineAcc = GetNextTableId(cnn, deviceId, "DocumentLine", trans); //ignoring the inserted +1

                            document.DeviceId = deviceId;
                            // A caller-supplied document date is kept; only an unset (MinValue)
                            // date defaults to now.
                            if (document.DocumentDate == DateTime.MinValue) document.DocumentDate = DateTime.Now;


                            // SystemHashDate is copied from the entry time, so the timestamp fed
                            // to the hash is the same one stored on the row.
                            document.SystemEntryDate = DateTime.Now;
                            document.SystemHashDate = document.SystemEntryDate;
                            document.SystemModifiedDate = DateTime.Now;

                            //gets last doc number and hash by series
                            var lastDocument = cnn.QueryFirstOrDefault<DocumentHeader>(@"SELECT DocumentDate,SystemEntryDate,Number,HashString FROM DocumentHeader WHERE BillingNumberId=@BillingNumberId ORDER BY Number DESC LIMIT 1;", new { BillingNumberId = document.BillingNumberId }, transaction: trans);

                            // With no earlier row the series is new: numbering starts at 1 and the
                            // hash chain starts from an empty previous hash.
                            if (lastDocument == null)
                                lastDocument = new DocumentHeader { Number = 0, HashString = "" }; // brand new series

                            // Dates within a series must not go backwards. A document dated before
                            // the series' last one is refused, and the message shows the last
                            // date; because the transaction is never committed, nothing is
                            // written.
                            if (lastDocument.DocumentDate > document.DocumentDate)
                                return string.Format(CultureInfo.CurrentCulture, AppResources.MinDocumentDate, lastDocument.DocumentDate);

                            // The same rule applies to the system entry time, so a save is refused
                            // if the clock reads earlier than the last document's entry time.
                            if (lastDocument.SystemEntryDate > document.SystemEntryDate)
                                return string.Format(CultureInfo.CurrentCulture, AppResources.MinDocumentDate, lastDocument.SystemEntryDate);

                            // User and organization come from the cache. A null user fails at the
                            // dereference further down and ends in the rollback path.
                            var user = cacheService.CurrentUser;
                            var organization = cacheService.Organization;

                            // Transport ids are assigned before the header insert because the
                            // transport row and its addresses point at the header's Id and
                            // DeviceId. The rows themselves are inserted only after the lines are
                            // saved.
                            if (document.Transport != null)
                            {
                                document.Transport.Id = GetNextTableId(cnn, document.DeviceId, "TransportDocument", trans);
                                document.Transport.DeviceId = document.DeviceId;

                                document.Transport.DocumentHeaderId = document.Id;
                                document.Transport.DocumentHeaderDeviceId = document.DeviceId;

                                // One id request covers both addresses: ShipFrom takes the
                                // returned id and ShipTo the next one, for example 40 and 41. When
                                // there is no ShipFrom, ShipTo takes 40 itself.
                                var addressId = GetNextTableId(cnn, document.DeviceId, "Address", trans);
                                if (document.Transport.ShipFromAddress != null)
                                {
                                    document.Transport.ShipFromAddress.Id = addressId++;
                                    document.Transport.ShipFromAddress.DeviceId = document.DeviceId;

                                    document.Transport.ShipFromAddressId = document.Transport.ShipFromAddress.Id;
                                    document.Transport.ShipFromAddressDeviceId = document.Transport.ShipFromAddress.DeviceId;
                                }

                                if (document.Transport.ShipToAddress != null)
                                {
                                    document.Transport.ShipToAddress.Id = addressId;
                                    document.Transport.ShipToAddress.DeviceId = document.DeviceId;

                                    document.Transport.ShipToAddressId = document.Transport.ShipToAddress.Id;
                                    document.Transport.ShipToAddressDeviceId = document.Transport.ShipToAddress.DeviceId;
                                }
                            }

                            // The address text is built from the zip code only when the caller
                            // left it blank and the zip id is above 1; ids 0 and 1 leave it blank.
                            if (string.IsNullOrWhiteSpace(document.CustomerAddress) && document.CustomerZipCodeId.GetValueOrDefault() > 1)
                            {
                                document.CustomerAddress = GetBillingFullAddress((int)document.CustomerZipCodeId!, document.CustomerBuildingNr, document.CustomerFloorNr, cnn, trans);
                            }

                            List<DocumentLine>? docLinesToUpdate = null;

                            // The number follows the highest stored Number in this series, read in
                            // the same transaction as the insert; a last number of 57 gives 58.
                            document.Number = lastDocument.Number + 1; // next document number LAST +1
                            // An empty hash version defaults to "1"; a version set by the caller
                            // is kept.
                            if (string.IsNullOrWhiteSpace(document.HashVersion)) document.HashVersion = "1";

                            document.MarkToInsert = true;
                            document.MarkToUpdate = false;

                            // WorkingOrganizationId falls back to the user's own organization when
                            // no working organization is set.
                            document.OrganizationId = user!.OrganizationId;
                            document.Organization = cacheService.Organization;
                            document.WorkingOrganizationId = user.WorkingOrganizationId ?? user.OrganizationId;

                            document.CashVatSchema = organization.CashVatSchema;
                            document.IssuerUserId = user.UserId;
                            document.CreatorUserId = user.UserId;

                            // The previous document's HashString is one of the inputs, which links
                            // each document to the one before it in its series. The hash also
                            // covers the type, both dates, number, series code and total, and the
                            // out parameter receives the log stored on the header.
                            document.HashString = hashGenerator.GenerateHash(document.TypeId
                                                                        , document.DocumentDate
                                                                        , document.SystemHashDate
                                                                        , document.Number
                                                                        , document.BillingNumber.Code
                                                                        , document.Total
                                                                        , lastDocument.HashString
                                                                        , out string hashLog);

                            document.HashLog = hashLog;
                            // ATCUD and the QR code are built after Number and HashString are set,
                            // so the document's own methods read their final values.
                            document.ATCUD = document.GetATCUD();

                            // Self-billing series use their own QR code variant.
                            if (document.BillingNumber.SelfBillingIndicator)
                                document.ATQrCode = document.GetSelfBillingATQrCode();
                            else document.ATQrCode = document.GetATQrCode();

                            // The encrypted copy is what gets inserted; from here until the
                            // post-commit decrypt, document holds the encrypted field values.
                            document = EncryptDocumentData(document);

                            // A row count of zero skips every child insert and falls through to
                            // the rollback after this block.
                            if (cnn.Execute(Commands.InsertDocumentHeader(), document, trans) > 0)
                            {
                                // The seller link is optional; a null or blank sellerId writes
                                // nothing.
                                if (!string.IsNullOrWhiteSpace(sellerId))
                                {
                                    // Adds to sellers table
                                    cnn.Execute("INSERT INTO `SellerDocuments` (DocumentId,DocumentDeviceId,SellerId) VALUES (@Id,@DeviceId,@sellerId);", new { document.Id, document.DeviceId, sellerId }, transaction: trans);
                                }

                                //Document Lines
                                foreach (var docLine in document.DocumentLines)
                                {
                                    // Ids continue from lineAcc, and each line is tied to the new
                                    // header through DocumentId and DocumentDeviceId.
                                    docLine.Id = ++lineAcc;
                                    docLine.DeviceId = deviceId;
                                    docLine.DocumentId = document.Id;
                                    docLine.DocumentDeviceId = deviceId;
                                    docLine.UserId = user?.UserId;

                                    // Lines without their own date take the document date.
                                    if (docLine.LineDate == DateTime.MinValue) docLine.LineDate = document.DocumentDate;
                                }

                                // Dapper runs the insert once per line and sums the affected rows,
                                // so this branch runs when at least one line was written.
                                if (cnn.Execute(Commands.InsertDocumentLine(), document.DocumentLines, trans) > 0)
                                {
                                    //AtmPayment
                                    if (document.AtmPayment != null)
                                    {
                                        // The payment row is linked to the new header before it is
                                        // inserted.
                                        document.AtmPayment.DocumentId = document.Id;
                                        document.AtmPayment.DocumentDeviceId = document.DeviceId;
                                        InsertAtmPayment(document.AtmPayment, cnn, trans);
                                    }

                                    //Transport
                                    if (document.Transport != null)
                                    {
                                        // The transport row is inserted before its addresses; both
                                        // addresses already carry the ids reserved earlier.
                                        InsertBillingTransport(document.Transport, cnn, trans);

                                        if (document.Transport.ShipFromAddress != null)
                                            ExecuteInsertAddress(cnn, document.Transport.ShipFromAddress, trans);
                                        if (document.Transport.ShipToAddress != null)
                                            ExecuteInsertAddress(cnn, document.Transport.ShipToAddress, trans);
                                    }

                                    //Faturas
                                    if (document.TypeId == DocumentType.FT && document.AssociatedDocumentId is > 0 && document.DocumentLines.Any(l => l.AssociatedDocLineId is > 0))
                                    {
                                        //has associated document lines for further validation

                                        var associatedDocDocLines = cnn.Query<DocumentLine>("SELECT * FROM DocumentLine WHERE DocumentId=@Id AND DocumentDeviceId=@DeviceId;", new { Id = document.AssociatedDocumentId.GetValueOrDefault(), DeviceId = document.AssociatedDocumentDeviceId.GetValueOrDefault() }, transaction: trans, buffered: true);
                                        // The source lines were read with buffered: true, so
                                        // FirstOrDefault returns the same object each time. Two
                                        // new lines that point to one source line both add to it;
                                        // for example, a BilliedQuantity of 2 plus new quantities
                                        // 3 and 1 ends at 6.
                                        docLinesToUpdate = [];

                                        foreach (var docLine in document.DocumentLines)
                                        {
                                            var lineUpdate = associatedDocDocLines.FirstOrDefault(l => l.Id == docLine.AssociatedDocLineId &&
                                                      l.DeviceId == docLine.AssociatedDocLineDeviceId);
                                            // A new line with no matching source line is skipped
                                            // and changes nothing on the source document.
                                            if (lineUpdate is null) continue;
                                            lineUpdate.BilliedQuantity += docLine.Quantity;
                                            docLinesToUpdate.Add(lineUpdate);
                                        }

                                        // The source header is flagged for update even when no
                                        // line matched.
                                        cnn.Execute("UPDATE DocumentHeader SET MarkToUpdate=1 WHERE Id=@Id AND DeviceId=@DeviceId;", new { Id = document.AssociatedDocumentId.GetValueOrDefault(), DeviceId = document.AssociatedDocumentDeviceId.GetValueOrDefault() }, transaction: trans);
                                        // Dapper runs the update once per list item, writing each
                                        // accumulated BilliedQuantity back by the source line's Id
                                        // and DeviceId.
                                        cnn.Execute("UPDATE DocumentLine SET BilliedQuantity=@BilliedQuantity WHERE Id=@Id AND DeviceId=@DeviceId;", docLinesToUpdate, transaction: trans);
                                    }

                                    //Notas de Crédito
                                    if (document.TypeId == DocumentType.NC && document.AssociatedDocumentId is > 0)
                                    {
                                        // A credit note adjusts the document it corrects. Each
                                        // matched source line adds up the credited unit price and
                                        // quantity, and shares objects the same way as the invoice
                                        // case above.
                                        var assocDocLines = cnn.Query<DocumentLine>("SELECT * FROM DocumentLine WHERE DocumentId=@Id AND DocumentDeviceId=@DeviceId;", new { Id = document.AssociatedDocumentId.GetValueOrDefault(), DeviceId = document.AssociatedDocumentDeviceId.GetValueOrDefault() }, transaction: trans, buffered: true);
                                        docLinesToUpdate = [];

                                        foreach (var docLine in document.DocumentLines)
                                        {
                                            var lineUpdate = assocDocLines.FirstOrDefault(l =>
                                                                               l.Id == docLine.AssociatedDocLineId &&
                                                                               l.DeviceId == docLine.AssociatedDocLineDeviceId);
                                            if (lineUpdate is null) continue;
                                            // For example, a source line with CorrectiveValue 0,
                                            // credited by a line with UnitPrice 20 and Quantity 1,
                                            // ends with 20 and 1.
                                            lineUpdate.CorrectiveValue += docLine.UnitPrice;
                                            lineUpdate.CorrectiveQuantity += docLine.Quantity;
                                            docLinesToUpdate.Add(lineUpdate);
                                        }

                                        // The credit note's own currency total, if it has one, is
                                        // read from its ExtraProperties JSON for the header
                                        // update.
                                        BillingDocumentExtraProperties? docExtraProperties = BillingDocumentExtraProperties.Parse(document.ExtraProperties);

                                        // The source header's CorrectiveTotal grows by this note's
                                        // Total, and the JSON path Currency.TotalCredit grows by
                                        // the currency total. COALESCE treats a missing path as 0,
                                        // so the first credit note starts the sum.
                                        cnn.Execute(@"UPDATE DocumentHeader SET 
    MarkToUpdate=1
    , CorrectiveTotal=CorrectiveTotal + @Total
    , ExtraProperties = json_set(ExtraProperties, '$.Currency.TotalCredit', COALESCE(json_extract(ExtraProperties, '$.Currency.TotalCredit'), 0) + @currencyTotal)
    WHERE Id=@AssociatedDocumentId AND DeviceId=@AssociatedDocumentDeviceId;",
                                                                                                                                                                            new
                                                                                                                                                                            {
                                                                                                                                                                                document.AssociatedDocumentId,
                                                                                                                                                                                document.AssociatedDocumentDeviceId,
                                                                                                                                                                                document.Total,
                                                                                                                                                                                currencyTotal = docExtraProperties?.Currency?.Total
                                                                                                                                                                            }, transaction: trans);

                                        // Line corrections are written after the header update,
                                        // inside the same transaction.
                                        cnn.Execute("UPDATE DocumentLine SET CorrectiveValue=@CorrectiveValue,CorrectiveQuantity=@CorrectiveQuantity WHERE Id=@Id AND DeviceId=@DeviceId;", docLinesToUpdate, transaction: trans);
                                    }

                                    //Recibos
                                    if ((document.TypeId == DocumentType.RC || document.TypeId == DocumentType.RG) && document.AssociatedDocumentId is > 0)
                                    {
                                        // with associated document
                                        BillingDocumentExtraProperties docExtraProperties = BillingDocumentExtraProperties.Parse(document.ExtraProperties);

                                        // Each receipt line gives one update, aimed at the
                                        // document that line pays. The currency amount is
                                        // UnitPrice times the exchange rate; since ?? binds more
                                        // loosely than *, a missing rate makes the product null
                                        // and 0 is used. For example, 100 at rate 1.1 adds 110,
                                        // and with no rate it adds 0.
                                        var assocDocLines = document.DocumentLines.Select(l => new { l.UnitPrice, l.AssociatedDocId, l.AssociatedDocDeviceId, UnitPriceSecondCurrency = l.UnitPrice * docExtraProperties?.Currency?.ExchangeRate ?? 0 });
                                        // ReceiptTotal on each paid document grows by the line's
                                        // UnitPrice. The header's AssociatedDocumentId only
                                        // decides whether this block runs; rows are matched by
                                        // each line's own AssociatedDocId, and a line without one
                                        // matches no row because Id=NULL is never true in SQL.
                                        cnn.Execute(@"UPDATE DocumentHeader SET 
    ReceiptTotal=ReceiptTotal+@UnitPrice,MarkToUpdate=1
    , ExtraProperties = json_set(ExtraProperties, '$.Currency.TotalReceipt', COALESCE(json_extract(ExtraProperties, '$.Currency.TotalReceipt'), 0) + @UnitPriceSecondCurrency)
WHERE Id=@AssociatedDocId AND DeviceId=@AssociatedDocDeviceId;",
                                                                                                                                                   assocDocLines, transaction: trans);
                                    }

                                    // Faz guia associada de origem como arquivada
                                    if (document.TypeId == DocumentType.OR && document.AssociatedDocumentId is > 0)
                                    {
                                        // The new quote's time becomes the replaced quote's
                                        // SystemModifiedDate. Canceled documents are excluded by
                                        // Status<>@status, so only non-canceled ones move to
                                        // Archive with the fixed revoke reason; the parameter
                                        // named cancelStatus carries the Archive value.
                                        document.SystemModifiedDate = DateTime.Now;
                                        cnn.Execute("UPDATE DocumentHeader SET \r\n    Status=@cancelStatus,SystemModifiedDate=@SystemModifiedDate,RevokeReason='Criado novo orçamento' \r\nWHERE Status<>@status AND Id=@AssociatedDocumentId AND DeviceId=@AssociatedDocumentDeviceId;",
                                                     new
                                                     {
                                                         status = (int)DocumentStatus.Canceled,
                                                         cancelStatus = (int)DocumentStatus.Archive,
                                                         document.AssociatedDocumentId,
                                                         document.AssociatedDocumentDeviceId,
                                                         document.SystemModifiedDate
                                                     }, transaction: trans);
                                    }

                                    // Faz encomenda associada de origem como arquivada
                                    if (document.TypeId == DocumentType.NE && document.AssociatedDocumentId is > 0)
                                    {
                                        // The same archiving rule applies to an order replaced by
                                        // a new order.
                                        document.SystemModifiedDate = DateTime.Now;
                                        cnn.Execute("UPDATE DocumentHeader SET Status=@cancelStatus,SystemModifiedDate=@SystemModifiedDate,RevokeReason='Criado nova encomenda' \r\nWHERE Status<>@status AND Id=@AssociatedDocumentId AND DeviceId=@AssociatedDocumentDeviceId;",
                                                     new
                                                     {
                                                         status = (int)DocumentStatus.Canceled,
                                                         cancelStatus = (int)DocumentStatus.Archive,
                                                         document.AssociatedDocumentId,
                                                         document.AssociatedDocumentDeviceId,
                                                         document.SystemModifiedDate
                                                     }, transaction: trans);
                                    }

                                    // Marca o orçamento de origem como faturado
                                    if (document.AssociatedDocumentType == DocumentType.OR && (document.TypeId == DocumentType.FT || document.TypeId == DocumentType.FS || document.TypeId == DocumentType.FR) && document.AssociatedDocumentId is > 0)
                                    {
                                        // An FT, FS or FR created from a quote marks that quote
                                        // Billed and flags it for update. Unlike the archive
                                        // updates, this one has no status filter.
                                        document.SystemModifiedDate = DateTime.Now;
                                        cnn.Execute("UPDATE DocumentHeader SET MarkToUpdate=1,Status=@newStatus,SystemModifiedDate=@SystemModifiedDate \r\nWHERE Id=@AssociatedDocumentId AND DeviceId=@AssociatedDocumentDeviceId;",
                                                     new
                                                     {
                                                         newStatus = (int)DocumentStatus.Billed,
                                                         document.AssociatedDocumentId,
                                                         document.AssociatedDocumentDeviceId,
                                                         document.SystemModifiedDate

                                                     }, transaction: trans);
                                    }

                                    // Marca a encomenda de origem como faturada
                                    if (document.AssociatedDocumentType == DocumentType.NE && (document.TypeId == DocumentType.FT || document.TypeId == DocumentType.FS || document.TypeId == DocumentType.FR) && document.AssociatedDocumentId is > 0)
                                    {
                                        // The same Billed marking applies to an order that was
                                        // invoiced.
                                        document.SystemModifiedDate = DateTime.Now;
                                        cnn.Execute("UPDATE DocumentHeader SET MarkToUpdate=1,Status=@newStatus,SystemModifiedDate=@SystemModifiedDate \r\nWHERE Id=@AssociatedDocumentId AND DeviceId=@AssociatedDocumentDeviceId;",
                                                     new
                                                     {
                                                         newStatus = (int)DocumentStatus.Billed,
                                                         document.AssociatedDocumentId,
                                                         document.AssociatedDocumentDeviceId,
                                                         document.SystemModifiedDate
                                                     }, transaction: trans);
                                    }

                                    // Fecha Documento Pendente caso exista em origem para evitar aparecer na lista do abrir documento original da tela de entrada
                                    // Mas somente depois de tudo ocorrer certo
                                    if (document.PendingDocumentId.GetValueOrDefault(0) > 0)
                                    {
                                        // Both updates belong to the outer transaction. An
                                        // exception here, including PendingDocumentDeviceId!.Value
                                        // on a null value, is logged and rethrown, so the outer
                                        // catch rolls back the whole save, billing document
                                        // included.
                                        try
                                        {
                                            document.SystemModifiedDate = DateTime.Now;
                                            // The pending document records which billing document
                                            // closed it, and it is marked closed and flagged for
                                            // update.
                                            cnn.Execute(@"UPDATE PendingDocumentHeader SET 
    AssociatedBillingDocId=@AssociatedBillingDocId
    , AssociatedBillingDocDeviceId=@AssociatedBillingDocDeviceId
    , SystemModifiedDate=@SystemModifiedDate
    , MarkAsClosed=1
    , MarkToUpdate=1 
WHERE Id=@Id AND DeviceId=@DeviceId;",
                                                         new
                                                         {
                                                             Id = document.PendingDocumentId!.Value,
                                                             DeviceId = document.PendingDocumentDeviceId!.Value,
                                                             AssociatedBillingDocId = document.Id,
                                                             AssociatedBillingDocDeviceId = document.DeviceId,
                                                             document.SystemModifiedDate
                                                         }, transaction: trans);

                                            // Marca a mesa como fechada

                                            cnn.Execute($@"UPDATE `OpenTable` SET CloseAt=@now WHERE DocId=@Id AND DocDeviceId=@DeviceId;",
                                                        new
                                                        {
                                                            Id = document.PendingDocumentId!.Value,
                                                            DeviceId = document.PendingDocumentDeviceId!.Value,
                                                            now = DateTime.Now
                                                        }, transaction: trans);
                                        }
                                        catch (Exception ex) { log.LogException(ex); throw; }
                                    }

                                    //Tax Free
                                    if (document.AffectedValue >= 50M && document.ETaxFree != null && document.ETaxFree.Lines != null)
                                    {
                                        // Only documents with an AffectedValue of at least 50 and
                                        // tax-free data that has a Lines list are handled here. At
                                        // 49.99, for example, any tax-free data is ignored.
                                        document.ETaxFree.DocumentHeaderId = document.Id;
                                        document.ETaxFree.DocumentHeaderDeviceId = document.DeviceId;
                                        UpdateETaxFree(document.ETaxFree, cnn, trans);

                                        // Each tax-free line rewrites the ProductClass of its
                                        // product; an empty Lines list skips the product update.
                                        List<object> lines = [];
                                        foreach (var etfLine in document.ETaxFree.Lines)
                                        {
                                            lines.Add(new { etfLine.ProductId, etfLine.ProductDeviceId, etfLine.ProductClass });
                                        }

                                        if (lines.Count > 0)
                                        {
                                            // Product Class Update
                                            cnn.Execute("UPDATE Product SET ProductClass=@ProductClass, LastUpdateDate=CURRENT_TIMESTAMP WHERE Id=@ProductId AND DeviceId=@ProductDeviceId;", lines, transaction: trans);
                                        }
                                    }

                                    //Workshop Plate
                                    if (document.Workshop != null)
                                    {
                                        // The workshop row is linked to the new header and stamped
                                        // with the document's device.
                                        document.Workshop.DocumentId = document.Id;
                                        document.Workshop.DocumentDeviceId = document.DeviceId;
                                        document.Workshop.DeviceId = document.DeviceId;
                                        document.Workshop.Id = GetNextTableId(cnn, document.DeviceId, "Workshop");

                                        var result = cnn.Execute("INSERT INTO Workshop (Id,DeviceId,DocumentId,DocumentDeviceId,Registration,Mileage,InsurancePolicy) VALUES (@Id,@DeviceId,@DocumentId,@DocumentDeviceId,@Registration,@Mileage,@InsurancePolicy);", document.Workshop, transaction: trans);
                                    }

                                    // Update  Ecommerce Order
                                    if (document.Order != null)
                                    {
                                        // The e-commerce order is matched by its Id alone and
                                        // receives the new document's Id and DeviceId.
                                        cnn.Execute("UPDATE Ecommerce_Orders SET DocId=@Id, DocDeviceId=@DeviceId WHERE Id=@OrderId;", new { document.Id, DeviceId = document.DeviceId, OrderId = document.Order.Id }, transaction: trans);
                                    }

                                    if (document.DocumentLines is null || !document.DocumentLines.Any())
                                        trans.Rollback();
                                    // Commit makes every write above durable together, and the
                                    // empty string returned signals success.
                                    trans.Commit();

                                    return string.Empty;
                                }
                            }
                            // Reached when the header or line insert reported zero rows; the
                            // lambda then returns the generic save error.
                            trans.Rollback();
                        }
                        catch (Exception ex)
                        {
                            // Any exception in the transaction is rolled back and logged, and the
                            // lambda returns the generic save error instead of throwing.
                            trans.Rollback();
                            log.LogException(ex);
                        }
                        return AppResources.ErrorSavingDocument;
                    }
                }).ConfigureAwait(false);


                // A non-empty result from the transaction, either a validation message or a save
                // error, is returned unchanged, and none of the post-commit steps run.
                if (!string.IsNullOrWhiteSpace(ret))
                {
                    return ret;
                }
                // From here on the document is committed, so later exceptions are logged without
                // reporting failure.
                saved = true;

                // The caller's document was encrypted in place for the insert; it goes back
                // readable, since the caller prints it next.
                document = DecryptDocuments(document);

                // Stock movements run after commit and outside the transaction, on the decrypted
                // document, using the cached organization and license type.
                AddStockMovementByBillingDocument(document, cacheService.Organization, cacheService.License!.LicenseType);

                // In training mode the base-class call is skipped.
                if (!IntrainingMode)
                    base.AddBillingDocumentAsync(document);

                //Document completed, updates productbatch stack
                ProductBatchMoveStock(document.DocumentLines.Where(l => !string.IsNullOrWhiteSpace(l.ProductLot)).SelectMany(l => ProductBatchLine.Parse(l.ProductLot)!));
                // The new hash is stored for its series only if the earlier post-commit steps did
                // not throw; if one did, this call is skipped but the method still returns an
                // empty string.
                SaveBillingHash(document.BillingNumberId, document.HashString);
            }
            catch (Exception ex)
            {
                log.LogException(ex);
                // Before saved is set, a failure returns the generic save error; after it, the
                // catch falls through to the empty string below.
                if (!saved) return AppResources.ErrorSavingDocument;
            }
            return string.Empty;
        }
    }
}
