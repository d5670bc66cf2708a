/*
 * Writes billing data to the local database through Dapper, and each method opens its own
 * connection from InitConnection and disposes it at the end. Credit notes and receipts push their
 * amounts back onto the document they refer to. They add to running corrective and receipt totals
 * and to currency totals kept inside the ExtraProperties JSON, so applying the same document twice
 * counts it twice. Contacts are saved by Id and DeviceId, while annulment reasons are replaced as
 * a whole.
 */
using Dapper;
using EvneZo.Models;
using EvneZo.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
    partial class DatabaseService
    {
        /// <summary>
        /// Writes only the ExtraProperties JSON and raises MarkToUpdate; the row is matched on both
        /// Id and DeviceId, so both must be set on header.
        /// </summary>
        public void UpdateDocumentHeaderExtraProperties(DocumentHeader header)
        {
            using (IDbConnection connection = InitConnection(withForeignKeys: false))
            {
                connection.Execute("UPDATE DocumentHeader SET ExtraProperties=@ExtraProperties, MarkToUpdate=1 WHERE Id=@Id AND DeviceId=@DeviceId;", header);
            }
        }

        /// <summary>
        /// Applies a credit note (NC) or a receipt (RC or RG) to the documents it references; any
        /// other document type leads to no write at all.
        /// </summary>
        public void UpdateDocumentCurrencyProperties(DocumentHeader document)
        {
            using (IDbConnection connection = InitConnection(withForeignKeys: false))
            {
                var linesToUpdate = new List<DocumentLine>();

                // The referenced document is taken from the first line that carries an
                // AssociatedDocId, and only that document's lines are loaded, so every credit line
                // is looked up among them.
                if (document.TypeId == DocumentType.NC)
                {
                    var associatedDocInfo = document.DocumentLines.Where(p => p.AssociatedDocId.HasValue)
                                                                  .Select(p => new { AssociatedDocumentId = p.AssociatedDocId, AssociatedDocumentDeviceId = p.AssociatedDocDeviceId })
                                                                  .FirstOrDefault();
                    // A credit note with no line pointing at another document leaves the database
                    // untouched.
                    if (associatedDocInfo == null) { return; }

                    var associatedDocLines = connection.Query<DocumentLine>(
                        "SELECT * FROM DocumentLine WHERE DocumentId=@Id AND DocumentDeviceId=@DeviceId;"
                        , new BaseEntity { Id = associatedDocInfo.AssociatedDocumentId.GetValueOrDefault(), DeviceId = associatedDocInfo.AssociatedDocumentDeviceId.GetValueOrDefault() }
                        );
                    foreach (var docLine in document.DocumentLines)
                    {
                        // Credit lines are matched to the original lines by the line they reference.
                        var assDocLine = associatedDocLines
                            .FirstOrDefault(p => p.Id == docLine.AssociatedDocLineId && p.DeviceId == docLine.AssociatedDocLineDeviceId);
                        // Amounts accumulate: a line already corrected by 2 units, credited again
                        // for 1 unit at price 5, ends with CorrectiveQuantity 3 and
                        // CorrectiveValue raised by 5, the unit price and not price times
                        // quantity.
                        assDocLine.CorrectiveValue += docLine.UnitPrice;
                        assDocLine.CorrectiveQuantity += docLine.Quantity;
                        linesToUpdate.Add(assDocLine);
                    }

                    BillingDocumentExtraProperties docExtraProperties = BillingDocumentExtraProperties.Parse(document.ExtraProperties);
                    // The referenced header gains this document's Total in CorrectiveTotal and the
                    // currency total in Currency.TotalCredit. COALESCE starts a missing JSON value
                    // at 0, so credits of 5 and then 3 leave 8. The header is found through the
                    // document's own AssociatedDocumentId, not the line values used above.
                    connection.Execute(
                            @"UPDATE DocumentHeader SET 
    MarkToUpdate=1
    , CorrectiveTotal=CorrectiveTotal + @Total
    , ExtraProperties = json_set(ExtraProperties, '$.Currency.TotalCredit', COALESCE(json_extract(ExtraProperties, '$.Currency.TotalCredit'), 0) + @currencyTotal)
    WHERE Id=@AssociatedDocumentId AND DeviceId=@AssociatedDocumentDeviceId;",
                        new { AssociatedDocumentId = document.AssociatedDocumentId, AssociatedDocumentDeviceId = document.AssociatedDocumentDeviceId, Total = document.Total, currencyTotal = docExtraProperties?.Currency?.Total });
                    // Dapper runs this statement once per collected line.
                    connection.Execute("UPDATE DocumentLine SET CorrectiveValue=@CorrectiveValue,CorrectiveQuantity=@CorrectiveQuantity WHERE Id=@Id AND DeviceId=@DeviceId;", linesToUpdate);
                }
                // Each receipt line settles one document, so the header update below runs once per
                // line against that line's associated document.
                if (document.TypeId == DocumentType.RC || document.TypeId == DocumentType.RG)
                {
                    BillingDocumentExtraProperties docExtraProperties = BillingDocumentExtraProperties.Parse(document.ExtraProperties);
                    // The second-currency amount is the unit price times GetSignal, or the plain
                    // price when ExtraProperties parses to null; a price of 10 with a signal of -1
                    // lowers TotalReceipt by 10.
                    var updatedLines = document.DocumentLines.Select(d => new
                    {
                        UnitPrice = d.UnitPrice,
                        AssociatedDocId = d.AssociatedDocId,
                        AssociatedDocDeviceId = d.AssociatedDocDeviceId,
                        UnitPriceSecondCurrency = d.UnitPrice * (docExtraProperties?.GetSignal() ?? 1)
                    });
                    // Lines pointing at the same document each add their price, so lines of 10 and
                    // 15 raise its ReceiptTotal by 25.
                    connection.Execute(
                            @"UPDATE DocumentHeader SET 
    ReceiptTotal=ReceiptTotal+@UnitPrice,MarkToUpdate=1
    , ExtraProperties = json_set(ExtraProperties, '$.Currency.TotalReceipt', COALESCE(json_extract(ExtraProperties, '$.Currency.TotalReceipt'), 0) + @UnitPriceSecondCurrency)
WHERE Id=@AssociatedDocId AND DeviceId=@AssociatedDocDeviceId;",
                        updatedLines);
                }
            }
        }

        /// <summary>
        /// A null contact yields an already completed task; otherwise the save runs on the thread
        /// pool with its own connection.
        /// </summary>
        public Task UpdateContactAsync(Contact contact)
        {
            if (contact == null) return Task.CompletedTask;
            return Task.Run(
                () =>
                {
                    using (DbConnection connection = InitConnection(false))
                    {
                        UpdateContact(contact, connection);
                    };
                }
                );
        }
        /// <summary>
        /// A positive Id means the row exists and is updated. Otherwise the contact gets this
        /// device's id and the next Id for the Contact table before insertion, and the same
        /// instance comes back with those keys set.
        /// </summary>
        private Contact UpdateContact(Contact contact, DbConnection connection)
        {
            if (contact.Id > 0)
            {
                ExecuteUpdateContact(contact, connection);
            }
            else
            {
                int deviceid = GetDeviceId();
                contact.Id = GetNextTableId(connection, deviceid, "Contact");
                contact.DeviceId = deviceid;
                ExecuteInsertContact(contact, connection);
            }
            return contact;
        }
        /// <summary>
        /// Keeps the keys already on the contact and picks update or insert by whether a row with
        /// that Id and DeviceId exists.
        /// </summary>
        private void InsertOrUpdateContact(Contact contact, DbConnection connection)
        {
            if (connection.ExecuteScalar<int>("SELECT COUNT(1) FROM Contact WHERE Id=@Id AND DeviceId=@DeviceId;"
                    ,
                    new { contact.Id, contact.DeviceId }
                    ) > 0)
            {
                ExecuteUpdateContact(contact, connection);
            }
            else
            {
                ExecuteInsertContact(contact, connection);
            }
        }

        /// <summary>
        /// Both helpers run the SQL text supplied by Contact with the contact's properties as
        /// parameters and return the affected row count.
        /// </summary>
        private int ExecuteInsertContact(Contact contact, DbConnection connection, IDbTransaction transaction = null)
        {
            return connection.Execute(Contact.SqlInsert(), contact, transaction: transaction);
        }
        private int ExecuteUpdateContact(Contact contact, DbConnection connection, IDbTransaction transaction = null)
        {
            return connection.Execute(Contact.SqlUpdate(), contact, transaction: transaction);
        }

        /// <summary>
        /// Only documents with MarkToUpdate set are written, each matched by Id and DeviceId.
        /// </summary>
        public async Task UpdateBillingCorrectiveValuesAsync(IEnumerable<DocumentHeader> correctiveDocuments)
        {
            if (correctiveDocuments == null || !correctiveDocuments.Any()) return;

            using var connection = InitConnection();
            await connection.ExecuteAsync(
                "UPDATE DocumentHeader SET CreditUsedValue=@CreditUsedValue,MarkToUpdate=1 WHERE Id=@Id AND DeviceId=@DeviceId;", correctiveDocuments.Where(c => c.MarkToUpdate).Select(d => new
                {
                    d.Id,
                    d.DeviceId,
                    d.CreditUsedValue,
                })
                ).ConfigureAwait(false);
        }

        /// <summary>
        /// A null or empty list returns before the delete, so the existing annulments stay.
        /// </summary>
        public void UpdateBillingDocumentAnnulments(IEnumerable<BillingDocumentAnnulment> docAnnulments)
        {
            if (docAnnulments == null || !docAnnulments.Any()) return;
            using (IDbConnection connection = InitConnection())
            {
                connection.Execute("DELETE FROM BillingDocumentAnnulment;");
                if (docAnnulments != null && docAnnulments.Any())
                {
                    int deviceId = GetDeviceId();
                    // Ids restart on every call: lastId starts at 1 and is pre-incremented, so
                    // three annulments get Ids 2, 3 and 4; the objects passed in are changed in
                    // place.
                    int lastId = 1;
                    foreach (var doc in docAnnulments)
                    {
                        doc.Id = ++lastId;
                        doc.DeviceId = deviceId;
                    }
                    connection.Execute(
                        "INSERT INTO BillingDocumentAnnulment (Id,DeviceId,Reason) VALUES(@Id,@DeviceId,@Reason);",
                        docAnnulments
                    );
                }
            }
        }

        /// <summary>
        /// Matches on Id alone and overwrites the listed columns with the values on bn.
        /// </summary>
        public void UpdateBillingNumber(BillingNumber bn)
        {
            using (IDbConnection connection = InitConnection(withForeignKeys: false))
            {
                //UPDATE
                connection.Execute(@"UPDATE BillingNumber SET ATCode=@ATCode,CopyNumber=@CopyNumber,PaperSizeId=@PaperSizeId,
IsActive=@IsActive,EndDate=@EndDate,IsTaxIncluded=@IsTaxIncluded,CanUseDefaultCustomer=@CanUseDefaultCustomer,
DefaultPaymentMechanismId=@DefaultPaymentMechanismId,SelfBillingIndicator=@SelfBillingIndicator,SelfBillingCustomerId=@SelfBillingCustomerId, 
SelfBillingCustomerDeviceId=@SelfBillingCustomerDeviceId,SelfBillingSupplierId=@SelfBillingSupplierId,SelfBillingSupplierDeviceId=@SelfBillingSupplierDeviceId,
ManualDocuments=@ManualDocuments,DuplicatedDocuments=@DuplicatedDocuments 
WHERE Id=@Id;",
                    bn
                    );
            }
        }
        /// <summary>
        /// Only Id, DeviceId and Code are selected, so other properties keep their defaults; the
        /// result is null when no row has that AT code.
        /// </summary>
        public BillingNumber GetBillingNumberByATCode(string atCode)
        {
            using (IDbConnection connection = InitConnection())
            {
                return connection.QueryFirstOrDefault<BillingNumber>(
                    "SELECT Id,DeviceId,Code FROM BillingNumber WHERE ATCode=@atCode",
                    new { atCode });
            }
        }
        /// <summary>
        /// Returns one AT code shared by more than one billing number, or null when all non-null
        /// codes are distinct.
        /// </summary>
        public string GetBillingNumberATCodeDuplicated()
        {
            using (IDbConnection connection = InitConnection())
            {
                return connection.QueryFirstOrDefault<string>(
                    "SELECT ATCode FROM BillingNumber WHERE ATCode IS NOT NULL GROUP BY ATCode HAVING COUNT(1) > 1");
            }
        }

        /// <summary>
        /// Counts headers from every device, since only BillingNumberId is filtered.
        /// </summary>
        public int GetDocumentsCountByBillingNumber(int billingNumberId)
        {
            using (IDbConnection connection = InitConnection())
            {
                return connection.ExecuteScalar<int>("SELECT COUNT(1) FROM DocumentHeader WHERE BillingNumberId=@billingNumberId;", new { billingNumberId });
            }
        }
    }
}
