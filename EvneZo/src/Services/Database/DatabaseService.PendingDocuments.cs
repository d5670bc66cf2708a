/*
 * Reads and writes the local database for sellers, pending documents, key/value preferences and
 * the documents linked to a document. Public methods open their own connection through
 * InitConnection and dispose of it before returning. AddPendingDocumentAsync is the main path. It
 * validates the document and picks the billing series for the current mode. It takes the last
 * document in that series to get the next number and the previous hash. Then it fills in the
 * header and inserts the header and lines in one transaction. Preferences are stored as strings in
 * the Preferences table, either raw or as JSON, and each reader pairs with its own writer.
 */
using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Resources.Strings;
using EvneZo.Sql;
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
        /// <summary>
        /// Reads the JSON row cached for the user and parses it into document headers. A missing,
        /// empty or whitespace value gives an empty array rather than null. The connection belongs
        /// to the caller and is not disposed here.
        /// </summary>
        private IEnumerable<DocumentHeader> GetCachedDocuments(string userId, DbConnection connection)
        {
            DynamicParameters parameters = new();

            parameters.Add("@userId", userId);

            string json = connection.QueryFirstOrDefault<string>("SELECT JSON FROM CacheDocument WHERE UserId=@userId;", parameters);

            if (string.IsNullOrWhiteSpace(json))
            {
                return Array.Empty<DocumentHeader>();
            }

            return CacheDocument.Parse(json);
        }

        /// <summary>
        /// Returns every seller, active or not, ordered by Number.
        /// </summary>
        public IEnumerable<Seller> GetSellers()
        {
            using var connection = InitConnection(false, false);

            return connection.Query<Seller>("SELECT * FROM Seller ORDER BY Number;");
        }

        /// <summary>
        /// Makes sure at least as many seller rows exist as the device has seller buttons, then
        /// returns only the active ones. Inactive rows count toward the total, so fewer than
        /// NumberOfSellersButtons sellers can be returned.
        /// </summary>
        public IEnumerable<Seller> GetSellersActive()
        {
            using var connection = InitConnection(false, false);

            var sellers = connection.Query<Seller>("SELECT * FROM Seller ORDER BY Number;");

            int count = sellers.Count();

            // Example: 5 buttons and 3 rows whose highest Number is 7 gives two new active
            // sellers, numbered 8 and 9. With no rows at all, numbering starts at 1.
            if (cacheService.LocalDevice.NumberOfSellersButtons > count)
            {
                List<Seller> newItems = new();

                int n = 1;

                if (sellers.Any())
                {
                    n = sellers.Max(s => s.Number) + 1;
                }

                for (int i = count; i < cacheService.LocalDevice.NumberOfSellersButtons; i++)
                {
                    newItems.Add(new Seller
                    {
                        Id = Guid.NewGuid().ToString(),
                        DocumentType = DocumentType.FS,
                        IsActive = true,
                        Number = n++,
                        SystemEntryDate = DateTime.Now
                    });
                }

                // Dapper runs this insert once for each seller in the list.
                connection.Execute(@"INSERT INTO Seller (Id,DocumentType,IsActive,Number,SystemEntryDate) VALUES (@Id,@DocumentType,@IsActive,@Number,@SystemEntryDate);", newItems);

                // Re-reads the table so the returned sequence includes the rows just inserted.
                sellers = connection.Query<Seller>("SELECT * FROM Seller ORDER BY Number;");
            }

            return sellers.Where(s => s.IsActive);
        }

        /// <summary>
        /// An empty or whitespace Id means a new seller: it gets a generated Id and an entry date
        /// and is inserted. Otherwise the row with that Id is updated, and SystemEntryDate is left
        /// as stored. If no row has that Id, nothing changes.
        /// </summary>
        public void UpdateSeller(Seller seller)
        {
            using var connection = InitConnection(false, false);

            if (string.IsNullOrWhiteSpace(seller.Id))
            {
                seller.Id = Guid.NewGuid().ToString();
                seller.SystemEntryDate = DateTime.Now;
                connection.Execute(@"INSERT INTO Seller 
(Id,DocumentType,IsActive,Name,Number,SystemEntryDate) 
VALUES 
(@Id,@DocumentType,@IsActive,@Name,@Number,@SystemEntryDate);", seller);
            }
            else
            {
                connection.Execute("UPDATE Seller SET DocumentType=@DocumentType,IsActive=@IsActive,Name=@Name,Number=@Number WHERE Id=@Id;", seller);
            }
        }

        /// <summary>
        /// Returns an empty string on success, or a localized message saying why the document was
        /// not saved. The document passed in is modified: ids, number, dates, hash and line fields
        /// are all assigned on it.
        /// </summary>
        public async Task<string> AddPendingDocumentAsync(DocumentHeader newdoc)
        {

            // Rejects a null document, a document with no lines, and a total of zero or less.
            if (newdoc == null || newdoc.DocumentLines == null || !newdoc.DocumentLines.Any() || newdoc.Total <= 0)
            {
                return AppResources.EmptyDocument;
            }

            // Any line with 0% VAT must carry a VAT exception code.
            if (newdoc.DocumentLines.Any(c => c.VATPercentage == 0 && string.IsNullOrWhiteSpace(c.VatExceptionCode)))
            {
                return AppResources.LineNoVatExceptionCode;
            }

            // The connection is disposed in the finally block because several validation paths
            // return from inside the try.
            DbConnection connection = InitConnection(openPendingInvoices: false, openReadOnly: false);

            try
            {
                var localDeviceId = GetDeviceId();

                BillingNumber? billingNumber = null;

                string query = "SELECT * FROM BillingNumber WHERE DocumentTypeId=@docType ";

                // Normal mode needs an active, non-demo series for this device whose start and end
                // dates include the current time. Training mode takes any demo series. Both query
                // document type 14.
                if (!IntrainingMode)
                {
                    billingNumber = await connection
                      .QueryFirstOrDefaultAsync<BillingNumber>($"{query}AND COALESCE(DemoMode, 0)=0 AND DeviceId=@deviceId AND IsActive=1 AND StartDate <= CURRENT_TIMESTAMP AND EndDate >= CURRENT_TIMESTAMP;", new
                      {
                          deviceId = localDeviceId,
                          docType = 14
                      })
                      .ConfigureAwait(false);
                }
                else
                {
                    billingNumber = await connection
                      .QueryFirstOrDefaultAsync<BillingNumber>($"{query}AND DemoMode=1;", new
                      {
                          docType = 14
                      })
                      .ConfigureAwait(false);
                }

                if (billingNumber == null)
                {
                    return AppResources.MissingBillingNumbers;
                }

                // These must be set before the last-document query, which filters on
                // BillingNumberId, and before the existing-document lookup, which uses DeviceId.
                newdoc.BillingNumberId = billingNumber.Id;

                newdoc.BillingNumber = billingNumber;

                newdoc.DeviceId = localDeviceId;

                // The highest-numbered document in the same series supplies the previous number
                // and the previous hash for chaining.
                var lastDoc = await connection
                      .QueryFirstOrDefaultAsync<DocumentHeader>("SELECT DocumentDate,Number,HashString FROM PendingDocumentHeader WHERE BillingNumberId=@BillingNumberId ORDER BY Number DESC LIMIT 1;", new { newdoc.BillingNumberId })
                      .ConfigureAwait(false);

                // With no previous document the chain starts from number 0 and an empty hash, so
                // the first document gets number 1.
                if (lastDoc == null)
                {
                    lastDoc = new DocumentHeader
                    {
                        Number = 0,
                        HashString = ""
                    };
                }

                // Compares against the dates that came in with the document, before they are
                // replaced with the current time inside the transaction. The message shows the
                // later stored date.
                if (lastDoc.DocumentDate > newdoc.DocumentDate)
                {
                    return string.Format(CultureInfo.CurrentCulture, AppResources.MinDocumentDate, lastDoc.DocumentDate);
                }

                if (lastDoc.SystemEntryDate > newdoc.SystemEntryDate)
                {
                    return string.Format(CultureInfo.CurrentCulture, AppResources.MinDocumentDate, lastDoc.SystemEntryDate);
                }

                var user = cacheService.CurrentUser;

                DocumentHeader? existingDoc = null;

                // Caso seja a promoção a documento de um documento pendente
                if (newdoc.Id > 0)
                {
                    // The incoming Id is read here, before it is replaced with a freshly allocated
                    // id.
                    existingDoc = await connection
                     .QueryFirstOrDefaultAsync<DocumentHeader>($"SELECT * FROM PendingDocumentHeader WHERE Id=@Id AND DeviceId=@DeviceId;", new BaseEntity { Id = newdoc.Id, DeviceId = newdoc.DeviceId })
                     .ConfigureAwait(false);
                }

                newdoc.Id = await GetNextTableIdAsync(connection, localDeviceId, table: "PendingDocumentHeader").ConfigureAwait(false);

                // Each line gets ++lineId, so the lines are numbered from one above this value.
                // For example, 40 gives three lines the ids 41, 42 and 43.
                int lineId = await GetNextTableIdAsync(connection, localDeviceId, table: "PendingDocumentLine").ConfigureAwait(false);

                // BeginTransaction needs an open connection, while the earlier Dapper calls could
                // run on a closed one.
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    await connection.OpenAsync().ConfigureAwait(false);
                }

                using (var transaction = connection.BeginTransaction())
                {
                    newdoc.TypeId = DocumentType.CM;
                    newdoc.DocumentDate = DateTime.Now;
                    newdoc.SystemEntryDate = DateTime.Now;
                    newdoc.SystemHashDate = newdoc.SystemEntryDate;
                    newdoc.SystemModifiedDate = newdoc.SystemEntryDate;
                    newdoc.Status = DocumentStatus.Normal;
                    // Numbering is sequential within the billing series: the previous number plus
                    // one.
                    newdoc.Number = lastDoc.Number + 1;
                    newdoc.HashVersion = "1";
                    newdoc.MarkToInsert = true;
                    newdoc.MarkToUpdate = false;
                    newdoc.Organization = cacheService.Organization;
                    newdoc.OrganizationId = user.OrganizationId;
                    newdoc.WorkingOrganizationId = user.WorkingOrganizationId ?? user.OrganizationId;
                    newdoc.IssuerUserId = user.UserId;
                    newdoc.CreatorUserId = user.UserId;

                    // Totals are recomputed before hashing because Total is one of the hash
                    // inputs.
                    newdoc.UpdateTotalsSummary();

                    // The hash uses the type, dates, number, series code, total and previous hash,
                    // so all of them must be final at this point. Changing any of them afterwards
                    // would break the chain with the next document.
                    newdoc.HashString = hashGenerator.GenerateHash(newdoc.TypeId, newdoc.DocumentDate, newdoc.SystemHashDate, newdoc.Number, newdoc.BillingNumber.Code, newdoc.Total, lastDoc.HashString, out string hashLog);

                    newdoc.HashLog = hashLog;

                    // ATCUD and the QR code are built after the number and hash are set.
                    newdoc.ATCUD = newdoc.GetATCUD();

                    newdoc.ATQrCode = newdoc.GetATQrCode();

                    // Continues with the object that EncryptDocumentData returns, so later inserts
                    // use that instance.
                    newdoc = EncryptDocumentData(newdoc);

                    if (existingDoc != null) // Caso seja a promoção a documento de um documento pendente
                    {
                        // Links the new document to the pending one it replaces, through both
                        // pairs of association fields.
                        newdoc.AssociatedDocumentId = existingDoc.Id;
                        newdoc.AssociatedDocumentDeviceId = existingDoc.DeviceId;
                        newdoc.AssociatedDocId = existingDoc.Id;
                        newdoc.AssociatedDocDeviceId = existingDoc.DeviceId;

                        // The pending document is marked closed inside the same transaction, so it
                        // is closed only if the new document is saved too.
                        existingDoc.SystemModifiedDate = DateTime.Now;
                        existingDoc.MarkAsClosed = true;
                        existingDoc.MarkToUpdate = true;

                        await connection
                          .ExecuteAsync("UPDATE PendingDocumentHeader SET MarkAsClosed=1,MarkToUpdate=1,SystemModifiedDate=@SystemModifiedDate WHERE Id=@Id AND DeviceId=@DeviceId;", existingDoc, transaction)
                          .ConfigureAwait(false);

                        // Moves any open table that pointed at the old pending document over to
                        // the new one, matching on the association fields set above.
                        await connection
                          .ExecuteAsync("UPDATE `OpenTable` SET DocId=@Id, DocDeviceId=@DeviceId WHERE DocId=@AssociatedDocId AND DocDeviceId=@AssociatedDocDeviceId;", newdoc, transaction)
                          .ConfigureAwait(false);
                    }
                    else if (newdoc.TableId != null && newdoc.TableId > 0 && newdoc.NumberOfPersonsTable != null && newdoc.NumberOfPersonsTable > 0)
                    {
                        // Opens a table for a fresh document only when both a table id and a
                        // person count above zero are given.
                        await connection
                                .ExecuteAsync(@"INSERT INTO `OpenTable` (TableId,TableDeviceId,DocId,DocDeviceId,NumberOfPersons,UserId,OpenAt) 
VALUES (@TableId,@TableDeviceId,@DocId,@DocDeviceId,@NumberOfPersons,@UserId,@OpenAt);", new OpenTable
                                {
                                    TableId = newdoc.TableId.GetValueOrDefault(),
                                    TableDeviceId = newdoc.TableDeviceId.GetValueOrDefault(),
                                    OpenAt = DateTime.Now,
                                    UserId = user.UserId,
                                    NumberOfPersons = newdoc.NumberOfPersonsTable.GetValueOrDefault(),
                                    DocId = newdoc.Id,
                                    DocDeviceId = newdoc.DeviceId
                                }, transaction)
                                .ConfigureAwait(false);
                    }

                    // Zero affected rows on the header insert rolls back everything done in the
                    // transaction, including the table and pending-document updates.
                    if (await connection.ExecuteAsync(Commands.InsertPendingDocumentHeader(), newdoc, transaction).ConfigureAwait(false) <= 0)
                    {
                        transaction.Rollback();

                        return AppResources.ErrorSavingDocument;
                    }

                    // Stamps each line with its new id, the parent document keys and the user, and
                    // copies product and VAT history references into their id columns.
                    foreach (var line in newdoc.DocumentLines)
                    {
                        line.Id = ++lineId;
                        line.DeviceId = localDeviceId;
                        line.DocumentId = newdoc.Id;
                        line.DocumentDeviceId = localDeviceId;
                        line.UserId = user.UserId;

                        if (line.Product != null)
                        {
                            line.ProductId = line.Product.Id;
                            line.ProductDeviceId = line.Product.DeviceId;
                        }

                        if (line.VatHistory != null)
                        {
                            line.VatsHistoryId = line.VatHistory.Id;
                        }
                    }

                    // Because the lines are inserted as one batch, a return of zero means none
                    // were written, and the whole save is rolled back.
                    if (await AddPendingDocumentLine(newdoc.DocumentLines, connection, transaction).ConfigureAwait(false) <= 0)
                    {
                        transaction.Rollback();

                        return AppResources.ErrorSavingDocument;
                    }

                    transaction.Commit();
                }

                // An empty string is the success signal for callers.
                return string.Empty;
            }
            finally
            {
                connection?.Dispose();
            }
        }

        /// <summary>
        /// Marks a pending document closed and flagged for update. SystemModifiedDate is taken from
        /// the document as passed in, not set here.
        /// </summary>
        public void ClosePendingDocument(DocumentHeader document)
        {
            using (var connection = InitConnection(false, false))
            {
                connection.Execute("UPDATE PendingDocumentHeader SET MarkAsClosed=1,MarkToUpdate=1,SystemModifiedDate=@SystemModifiedDate WHERE Id=@Id AND DeviceId=@DeviceId;", document);
            }
        }

        /// <summary>
        /// Dapper runs the insert once for each line and returns the sum of affected rows.
        /// </summary>
        private async Task<int> AddPendingDocumentLine(IEnumerable<DocumentLine> lines, DbConnection connection, DbTransaction transaction)
        {
            string query = Commands.InsertPendingDocumentLine();

            return await connection.ExecuteAsync(query, lines, transaction).ConfigureAwait(false);
        }

        /// <summary>
        /// Ids of zero or less are ignored without touching the database.
        /// </summary>
        public void ChangeDocumentAddress(int docId, int docDeviceId, string address)
        {
            if (docId <= 0)
            {
                return;
            }

            using var connection = InitConnection(false, false);

            connection.Execute("UPDATE DocumentHeader SET CustomerAddress=@address WHERE Id=@docId AND DeviceId=@docDeviceId;", new { docId, docDeviceId, address });
        }

        /// <summary>
        /// Reads the raw stored string and lets Preferences.Cast turn it into T, passing the
        /// default and the logger along. Pairs with UpdatePreferences.
        /// </summary>
        public T GetPreferences<T>(string key, T defaultValue)
        {
            using (var connection = InitConnection(false, false))
            {
                return Preferences.Cast<T>(connection
                                        .QueryFirstOrDefault<string>("SELECT `Value` FROM Preferences WHERE `Key`=@key;", new { key }),
                                        defaultValue,
                                        log);
            }
        }

        /// <summary>
        /// A blank key is ignored. A null value deletes the key. Any other value is inserted, or
        /// replaces the existing row with REPLACE.
        /// </summary>
        public void UpdatePreferences(string key, object value)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                return;
            }

            using (var connection = InitConnection(false, false))
            {
                if (value == null) // Delete value
                {
                    connection.Execute("DELETE FROM Preferences WHERE Key=@key;", new { key, value });
                }
                else // Add or replace value
                {
                    connection.Execute("REPLACE INTO Preferences(Key,Value) VALUES(@key, @value);", new { key, value });
                }
            }
        }

        /// <summary>
        /// A missing or blank value gives the default. Any exception, from the connection or from
        /// JSON deserialization, is logged and also gives the default.
        /// </summary>
        public T GetJsonPreferences<T>(string key, T defaultValue)
        {
            try
            {
                using (var connection = InitConnection(false, false))
                {
                    string? data = connection.QueryFirstOrDefault<string>("SELECT `Value` FROM Preferences WHERE `Key`=@key;", new { key });

                    if (string.IsNullOrWhiteSpace(data))
                    {
                        return defaultValue;
                    }
                    else
                    {
                        return System.Text.Json.JsonSerializer.Deserialize<T>(data);
                    }
                }
            }
            catch (Exception ex)
            {
                log.LogException(ex);
            }

            return defaultValue;
        }

        /// <summary>
        /// Same rules as UpdatePreferences, but the value is stored as JSON so that
        /// GetJsonPreferences can read it back.
        /// </summary>
        public void UpdateJsonPreferences(string key, object value)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                return;
            }

            using (var connection = InitConnection(false, false))
            {
                if (value == null) // Delete value
                {
                    connection.Execute("DELETE FROM Preferences WHERE Key=@key;", new { key, value });
                }
                else // Add or replace value
                {
                    connection.Execute("REPLACE INTO Preferences(Key,Value) VALUES(@key, @value);", new { key, value = System.Text.Json.JsonSerializer.Serialize(value) });
                }
            }
        }

        /// <summary>
        /// Deletes the key as given, with no blank-key check.
        /// </summary>
        public void DeletePreferences(string key)
        {
            using (var connection = InitConnection(false, false))
            {
                connection.Execute("DELETE FROM Preferences WHERE Key = @key;", new { key });
            }
        }

        /// <summary>
        /// Loads only the headers of the linked documents, passing false for loadProperties, and
        /// shares one connection across the four lookups.
        /// </summary>
        public void FillDocumentAssociatedDocuments(DocumentHeader document)
        {
            using (var connection = InitConnection(true, false))
            {
                FillDocumentAssociatedCreditNotes(document, false, connection);

                FillDocumentAssociatedDebitNotes(document, false, connection);

                FillDocumentAssociatedReceipts(document, false, connection);

                FillDocumentAssociatedTransports(document, false, connection);
            }
        }

        /// <summary>
        /// Finds headers of type 5 that have at least one line pointing at the given document.
        /// DISTINCT keeps a header from repeating when several of its lines match. When nothing
        /// matches, AssociatedCreditNotes is left unchanged rather than cleared.
        /// </summary>
        private void FillDocumentAssociatedCreditNotes(DocumentHeader document, bool loadProperties, DbConnection connection, DbTransaction? transaction = null)
        {
            string query = @"SELECT DISTINCT dh.* FROM DocumentHeader dh 
INNER JOIN DocumentLine dl ON dl.DocumentId=dh.Id AND dl.DocumentDeviceId=dh.DeviceId 
WHERE dl.AssociatedDocId=@Id AND dl.AssociatedDocDeviceId=@DeviceId AND dh.TypeId = 5;";

            DynamicParameters parameters = new();

            parameters.Add("@Id", document.Id);

            parameters.Add("@DeviceId", document.DeviceId);

            IEnumerable<DocumentHeader> docs = connection.Query<DocumentHeader>(query, parameters, transaction);

            if (docs == null || !docs.Any())
            {
                return;
            }

            document.AssociatedCreditNotes = DecryptDocuments(docs.ToArray());

            if (!loadProperties)
            {
                return;
            }

            // Reuses the same parameters to fetch the matching lines, then groups them onto each
            // header by document id and device id.
            query = @"SELECT DISTINCT dl.* 
FROM DocumentHeader dh 
INNER JOIN DocumentLine dl ON dl.DocumentId=dh.Id AND dl.DocumentDeviceId=dh.DeviceId 
WHERE dl.AssociatedDocId=@Id AND dl.AssociatedDocDeviceId=@DeviceId AND dh.TypeId = 5;";

            IEnumerable<DocumentLine> lines = connection.Query<DocumentLine>(query, parameters, transaction);

            foreach (DocumentHeader doc in docs)
            {
                doc.DocumentLines = lines.Where(l => l.DocumentId == doc.Id && l.DocumentDeviceId == doc.DeviceId).ToList();
            }
        }

        /// <summary>
        /// Same steps as the credit-note lookup, but for headers of type 4, stored in
        /// AssociatedDebitNotes. When nothing matches, AssociatedDebitNotes is left unchanged.
        /// </summary>
        private void FillDocumentAssociatedDebitNotes(DocumentHeader document, bool loadProperties, DbConnection connection, DbTransaction? transaction = null)
        {
            string query = @"SELECT DISTINCT dh.* 
FROM DocumentHeader dh 
INNER JOIN DocumentLine dl ON dl.DocumentId=dh.Id AND dl.DocumentDeviceId=dh.DeviceId 
WHERE dl.AssociatedDocId=@Id AND dl.AssociatedDocDeviceId=@DeviceId AND dh.TypeId = 4;";

            DynamicParameters parameters = new();

            parameters.Add("@Id", document.Id);

            parameters.Add("@DeviceId", document.DeviceId);

            IEnumerable<DocumentHeader> docs = connection.Query<DocumentHeader>(query, parameters, transaction);

            if (docs == null || !docs.Any())
            {
                return;
            }

            document.AssociatedDebitNotes = DecryptDocuments(docs.ToArray());

            if (!loadProperties)
            {
                return;
            }

            query = @"SELECT DISTINCT dl.* 
FROM DocumentHeader dh 
INNER JOIN DocumentLine dl ON dl.DocumentId=dh.Id AND dl.DocumentDeviceId=dh.DeviceId 
WHERE dl.AssociatedDocId=@Id AND dl.AssociatedDocDeviceId=@DeviceId AND dh.TypeId = 4;";

            // Lines are assigned to the headers returned by the query, grouped by document id and
            // device id.
            IEnumerable<DocumentLine> lines = connection.Query<DocumentLine>(query, parameters, transaction);

            foreach (DocumentHeader doc in docs)
            {
                doc.DocumentLines = lines.Where(l => l.DocumentId == doc.Id && l.DocumentDeviceId == doc.DeviceId).ToList();
            }
        }
    }
}
