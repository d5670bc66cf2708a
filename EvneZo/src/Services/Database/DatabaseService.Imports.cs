/*
 * Revokes billing documents and imports or updates customers, suppliers, products, categories and
 * addresses for the partial DatabaseService class, which also serves IDatabaseRepository and
 * ISaftRepository. Revocation runs in one transaction: it cancels the header, reworks the receipt
 * or credit totals of the documents its lines point to, and moves batch stock back. Each import
 * takes the next free id for each table once from GetNextTableId for the current device, then
 * hands out consecutive ids in memory, so one batch shares one id range. Addresses and contacts
 * are inserted before the customers or suppliers that refer to them. Customer updates write the
 * main database first and then copy decrypted values into the separate cacheConnection database,
 * while bulk customer and product imports call ResetCache afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Resources.Strings;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        //Returns an error message when the document cannot be revoked, null on success
        public Task<string> RevokeBillingDocumentAsync(int documentId, int deviceId, DocumentType documentType, string revokeReason)
        {
            // A null or empty reason ends the call before any connection is opened and returns
            // String.Empty, not null.
            if (string.IsNullOrEmpty(revokeReason))
                return Task.FromResult<string>(string.Empty);

            // The work runs on a thread-pool thread because every database call below is
            // synchronous.
            return Task.Run(() =>
            {
                using (var connection = InitConnection())
                {
                    // Opened here because BeginTransaction needs an open connection.
                    if (connection.State != ConnectionState.Open)
                        connection.Open();
                    // These two parameters are reused by the header, line and credit-note queries,
                    // which all read @id and @deviceId.
                    var parameters = new DynamicParameters();
                    parameters.Add("@id", documentId);
                    parameters.Add("@deviceId", deviceId);

                    // No Rollback call follows: any exception or early return leaves Commit
                    // uncalled, so disposing the transaction in the finally block discards
                    // whatever was written.
                    var transaction = connection.BeginTransaction();
                    try
                    {
                        // A document whose receipt total plus corrective total is above zero has
                        // already been paid or corrected, so it is refused before anything is
                        // written. For example, ReceiptTotal 0 and CorrectiveTotal 12.50 give
                        // 12.50 > 0, and the call returns CannotRevoke.
                        if (connection.ExecuteScalar<int>(@"SELECT COUNT(1) 
FROM DocumentHeader 
WHERE COALESCE(ReceiptTotal,0)+COALESCE(CorrectiveTotal,0) > 0 
AND Id=@id AND DeviceId=@deviceId;", parameters, transaction) > 0)
                        {
                            return AppResources.CannotRevoke;
                        }

                        //get the document we want to revoke
                        var document = connection.QueryFirstOrDefault<DocumentHeader>("SELECT * FROM DocumentHeader WHERE Id=@id AND DeviceId=@deviceId;", parameters, transaction);
                        // Loads the lines before the update, because the receipt, credit-note and
                        // stock steps all work from them.
                        document.DocumentLines = connection.Query<DocumentLine>("SELECT * FROM DocumentLine WHERE DocumentId=@id AND DocumentDeviceId=@deviceId;", parameters, transaction).ToList();
                        // The billing number is looked up by the header's own BillingNumberId, so
                        // it uses an anonymous parameter rather than the shared set.
                        document.BillingNumber = connection.QueryFirstOrDefault<BillingNumber>("SELECT * FROM BillingNumber WHERE Id=@BillingNumberId;", new { document.BillingNumberId }, transaction);
                        // Organization comes from cacheService and not from the database.
                        document.Organization = cacheService.Organization;

                        // The decrypted copy replaces the local document, and the UPDATE below
                        // binds its Id, DeviceId and new fields.
                        document = DecryptDocuments(document);

                        // Only these three fields and MarkToUpdate are written back; every other
                        // header column keeps its stored value.
                        document.RevokeReason = revokeReason;
                        document.Status = DocumentStatus.Canceled;
                        document.SystemModifiedDate = DateTime.Now;

                        //mark the document as revoked and needs to be updated
                        connection.Execute(@"UPDATE DocumentHeader SET 
    MarkToUpdate=1,RevokeReason=@RevokeReason,Status=@Status,SystemModifiedDate=@SystemModifiedDate
WHERE Id=@Id AND DeviceId=@DeviceId;", document, transaction);

                        //if the document is a receipt than we need to update the original document with the correct answers for the received
                        // remaining and paid amount
                        if (documentType == DocumentType.RG || documentType == DocumentType.RC)
                        {
                            // Each line's associated document gets its receipt total rebuilt from
                            // scratch. Several lines that point to the same document therefore
                            // give the same result each time.
                            foreach (var d in document.DocumentLines.Select(l => new { l.AssociatedDocId, l.AssociatedDocDeviceId }))
                            {
                                // The sum runs after the header UPDATE and inside the same
                                // transaction, so it already sees this document's new Status when
                                // it filters on Status = 1. Example: receipts of 30 and 20 against
                                // one invoice. Revoking the 20 receipt leaves 30 if only that
                                // receipt drops out of the filter.
                                var receiptTotal = connection.ExecuteScalar<decimal>(@"    SELECT SUM(l.UnitPrice)
    FROM DocumentHeader h
    INNER JOIN DocumentLine l ON l.DocumentId = h.Id AND l.DocumentDeviceId = h.DeviceId
    WHERE h.TypeId IN (12, 21) AND Status = 1
    AND l.AssociatedDocId = @AssociatedDocId AND l.AssociatedDocDeviceId = @AssociatedDocDeviceId;", new { d.AssociatedDocId, d.AssociatedDocDeviceId }, transaction);

                                // The currency copy is the receipt total times the stored exchange
                                // rate, or times 1 when no rate is stored. For example, 30 with a
                                // rate of 1.1 stores 33.
                                connection.Execute(@"UPDATE DocumentHeader SET 
    ReceiptTotal = @receiptTotal
    , ExtraProperties = json_set(ExtraProperties, '$.Currency.TotalReceipt', @receiptTotal * COALESCE(json_extract(ExtraProperties, '$.Currency.ExchangeRate'), 1)) 
WHERE Id=@AssociatedDocId AND DeviceId=@AssociatedDocDeviceId;", new { d.AssociatedDocId, d.AssociatedDocDeviceId, receiptTotal }, transaction);
                            }
                        }

                        //we are updating the original document credit used value if the document we are removing is a credit note
                        if (documentType == DocumentType.NC)
                        {
                            // Added to the shared parameter set, so the header UPDATE still binds
                            // @id and @deviceId next to these names.
                            parameters.Add("Total", document.Total);
                            // Only the first line's associated document is credited back. A credit
                            // note with no lines throws here, and disposing the transaction then
                            // discards the earlier header update.
                            parameters.Add("AssociatedDocId", document.DocumentLines[0].AssociatedDocId);
                            parameters.Add("AssociatedDocDeviceId", document.DocumentLines[0].AssociatedDocDeviceId);
                            // Subtracts the note total and rounds to two places. For example,
                            // CreditUsedValue 100 minus a Total of 40.004 gives ROUND(59.996, 2) =
                            // 60.00. A missing value counts as 0.
                            connection.Execute(@"UPDATE DocumentHeader SET 
    CreditUsedValue = ROUND(COALESCE(CreditUsedValue, 0) - @Total, 2)
    , CorrectiveTotal = ROUND(COALESCE(CorrectiveTotal, 0) - @Total, 2) 
    , ExtraProperties = json_set(ExtraProperties, '$.Currency.TotalCredit', json_extract(ExtraProperties, '$.Currency.TotalCredit') - @Total * COALESCE(json_extract(ExtraProperties, '$.Currency.ExchangeRate'), 1)) 
WHERE Id=@AssociatedDocId AND DeviceId=@AssociatedDocDeviceId;", parameters, transaction);
                            // Dapper runs this statement once per element of DocumentLines,
                            // binding that line's UnitPrice, Quantity, AssociatedDocLineId and
                            // AssociatedDocLineDeviceId. Each line therefore undoes its own
                            // correction on the original line it references.
                            connection.Execute(@"UPDATE DocumentLine SET 
    CorrectiveValue = ROUND(COALESCE(CorrectiveValue, 0) - @UnitPrice, 2)
    , CorrectiveQuantity = ROUND(COALESCE(CorrectiveQuantity, 0) - @Quantity, 2) 
WHERE Id=@AssociatedDocLineId AND DeviceId=@AssociatedDocLineDeviceId;", document.DocumentLines, transaction);
                        }

                        //we need to update the stock data
                        var lot = new List<ProductBatchLine>();
                        // Lines without a lot string are skipped and do not reach the batch stock
                        // move.
                        foreach (var l in document.DocumentLines.Where(l => !string.IsNullOrWhiteSpace(l.ProductLot)))
                        {
                            // One ProductLot string can hold several batch entries, and each
                            // becomes its own ProductBatchLine.
                            var lines = ProductBatchLine.Parse(l.ProductLot);
                            foreach (var ln in lines)
                            {
                                // The sign is flipped for every document type except NC. For
                                // example, 3 units of a lot on an invoice are passed as -3, while
                                // on a credit note they stay 3.
                                ln.Quantity = documentType == DocumentType.NC ? ln.Quantity : -ln.Quantity;
                                lot.Add(ln);
                            }
                        }
                        // Shares the open connection and transaction, so the stock change commits
                        // or is discarded together with the header and total changes.
                        ProductBatchMoveStock(lot, connection, transaction);

                        // Reached only after every step above has succeeded; the null return is
                        // the success value.
                        transaction.Commit();
                        return null;
                    }
                    finally
                    {
                        // The null-conditional is never needed here, because BeginTransaction has
                        // already assigned the variable before the try block starts.
                        transaction?.Dispose();
                    }
                }
            });
        }

        /// <summary>
        /// A null address skips all database access and yields a completed task with null.
        /// </summary>
        public Task<Address> UpdateAddressAsync(Address address)
        {
            if (address == null)
                return Task.FromResult<Address>(null);
            // Each call opens its own connection and disposes it once the address is saved.
            return Task.Run(() =>
            {
                using (var connection = InitConnection())
                {
                    return UpdateAddress(connection, address);
                }
            });
        }
        /// <summary>
        /// An Id above zero is taken to mean the row already exists and is updated in place. Any
        /// other Id gets a new id from GetNextTableId and the current device id before the insert.
        /// The same instance is returned with those values filled in.
        /// </summary>
        private Address UpdateAddress(DbConnection connection, Address address)
        {
            if (address.Id > 0)
            {
                ExecuteUpdateAddress(connection, address);
            }
            else
            {
                var deviceId = GetDeviceId();
                address.Id = GetNextTableId(connection, deviceId, nameof(Address));
                address.DeviceId = deviceId;
                ExecuteInsertAddress(connection, address);
            }

            return address;
        }
        /// <summary>
        /// Unlike UpdateAddress, this method keeps the caller's Id and DeviceId as they are and
        /// decides between insert and update by checking whether that exact pair already exists.
        /// </summary>
        private Address InsertOrUpdateAddress(DbConnection connection, Address address)
        {
            if (connection.ExecuteScalar<int>($"SELECT COUNT(1) FROM Address WHERE Id=@Id AND DeviceId=@DeviceId;", new { address.Id, address.DeviceId }) > 0)
            {
                ExecuteUpdateAddress(connection, address);
            }
            else
            {
                ExecuteInsertAddress(connection, address);
            }

            return address;
        }
        /// <summary>
        /// Binds the address properties to the statement from Address.SqlInsert and returns the
        /// affected row count. The transaction is optional and defaults to none.
        /// </summary>
        private int ExecuteInsertAddress(DbConnection connection, Address address, IDbTransaction transaction = null)
        {
            return connection.Execute(Address.SqlInsert(), address, transaction);
        }
        /// <summary>
        /// Mirrors ExecuteInsertAddress but uses Address.SqlUpdate.
        /// </summary>
        private int ExecuteUpdateAddress(DbConnection connection, Address address, IDbTransaction transaction = null)
        {
            return connection.Execute(Address.SqlUpdate(), address, transaction);
        }

        /// <summary>
        /// A null customer returns without touching either database.
        /// </summary>
        public async Task UpdateCustomerAsync(Customer customer, string taxID)
        {
            if (customer == null)
                return;

            // The stored tax number is read from the cache database before anything changes, and
            // only this earlier value is compared below.
            var existingTaxID = await cacheConnection.QueryFirstOrDefaultAsync<string>("SELECT TaxRegistrationNumber FROM Customer Where Id=@Id AND DeviceId=@DeviceId;", new { customer.Id, customer.DeviceId }).ConfigureAwait(false);

            // This statement sets every listed customer field except TaxRegistrationNumber and its
            // hash. A tax number therefore changes only through the conditional block further
            // down.
            using (var connection = InitConnection())
            {

                //customer models is directly serializable to the database fields
                await connection.ExecuteAsync(@"UPDATE Customer SET BillingAddressDeviceId=@BillingAddressDeviceId,BillingAddressId=@BillingAddressId,
ContactDeviceId=@ContactDeviceId,ContactId=@ContactId,DateOfBirth=@DateOfBirth,IsActive=@IsActive,Number=@Number,
ShipToAddressDeviceId=@ShipToAddressDeviceId,ShipToAddressId=@ShipToAddressId,
TaxExemptionId=@TaxExemptionId,RetentionTax=@RetentionTax,MarkToUpdate=1,IsFavorite=@IsFavorite,SellerId=@SellerId,
Name=@Name,NameHash=@NameHash,SelfBillingIndicator=@SelfBillingIndicator,TaxRegistrationNumberCountryId=@TaxRegistrationNumberCountryId,
UsePrice=@UsePrice,ComissionPercent=@ComissionPercent,DiscountPercent=@DiscountPercent,MaxCurrentAccount=@MaxCurrentAccount,
Currency=@Currency,InvoiceLanguage=@InvoiceLanguage,
LastUpdateDate=CURRENT_TIMESTAMP 
WHERE DeviceId=@DeviceId AND Id=@Id;", customer).ConfigureAwait(false);

                // Re-reads the saved row from the main database so the cache receives exactly what
                // was stored, not the caller's object.
                var model = await connection.QueryFirstOrDefaultAsync<CustomerViewModel>(CustomerViewModel.SqlSelect(true), new { customer.Id, customer.DeviceId }).ConfigureAwait(false);

                //we decrypt the data in the model and save it directly into the cache connection
                DecryptCustomers(new CustomerViewModel[] { model });
                // The cache copy is written only after DecryptCustomers has run on the re-read
                // model.
                await cacheConnection.ExecuteAsync(CustomerViewModel.SqlUpdate(), model).ConfigureAwait(false);

                // The tax number is rewritten only when three things hold: the customer is not
                // system-owned (null counts as not), the previously stored number equals
                // 999999990, and the new taxID does not. The taxID argument is used only for this
                // comparison; the value written comes from customer.TaxRegistrationNumber.
                if (!(customer.IsSystemOwned ?? false) && string.Equals(existingTaxID, "999999990", StringComparison.OrdinalIgnoreCase) &&
                    !string.Equals(taxID, "999999990", StringComparison.OrdinalIgnoreCase))
                {
                    await connection.ExecuteAsync(@"UPDATE Customer SET 
TaxRegistrationNumber=@TaxRegistrationNumber,TaxRegistrationNumberHash=@TaxRegistrationNumberHash,LastUpdateDate=CURRENT_TIMESTAMP 
WHERE Id=@Id AND DeviceId=@DeviceId;", customer).ConfigureAwait(false);
                    // A model that holds just the key and the tax number, so only that column is
                    // decrypted and copied to the cache.
                    var customerTaxId = new CustomerViewModel
                    {
                        Id = customer.Id,
                        DeviceId = customer.DeviceId,
                        TaxRegistrationNumber = customer.TaxRegistrationNumber
                    };
                    DecryptCustomers(new CustomerViewModel[] { customerTaxId });
                    await cacheConnection.ExecuteAsync(@"UPDATE Customer SET TaxRegistrationNumber=@TaxRegistrationNumber WHERE Id=@Id AND DeviceId=@DeviceId;", customerTaxId).ConfigureAwait(false);
                }
            }
        }
        /// <summary>
        /// A null array returns a completed task. An empty array still opens a connection and
        /// reaches ResetCache, and the insert calls get empty sequences.
        /// </summary>
        public Task ImportCustomersAsync(Customer[] customers)
        {
            if (customers == null)
                return Task.CompletedTask;
            return Task.Run(() =>
            {
                using (var connection = InitConnection())
                {
                    // Each next id is fetched once, and the loop then counts up locally. For
                    // example, with next customer id 50 and three customers, the ids become 50, 51
                    // and 52. Address and contact ids advance only for customers that have one.
                    var deviceId = GetDeviceId();
                    var customerId = GetNextTableId(connection, deviceId, nameof(Customer));
                    var addressId = GetNextTableId(connection, deviceId, nameof(Address));
                    var contactId = GetNextTableId(connection, deviceId, nameof(Contact));

                    for (int i = 0; i < customers.Length; i++)
                    {
                        customers[i].DeviceId = deviceId;
                        customers[i].Id = customerId++;
                        if (customers[i].Address != null)
                        {
                            customers[i].Address.Id = addressId++;
                            customers[i].Address.DeviceId = deviceId;
                            // The customer's billing address fields are set only when an address
                            // object is present. Customers without one keep the values they came
                            // with.
                            customers[i].BillingAddressId = customers[i].Address.Id;
                            customers[i].BillingAddressDeviceId = customers[i].Address.DeviceId;
                        }
                        if (customers[i].Contact != null)
                        {
                            customers[i].Contact.Id = contactId++;
                            customers[i].Contact.DeviceId = deviceId;
                            customers[i].ContactId = customers[i].Contact.Id;
                            customers[i].ContactDeviceId = customers[i].Contact.DeviceId;
                        }

                        //we encrypt the customer data if required
                        customers[i] = EncryptCustomerData(customers[i]);

                    }
                    // Dapper runs each insert once per element, and no transaction wraps these
                    // statements, so each row is written on its own. Addresses and contacts go
                    // first because customers refer to their ids.
                    connection.Execute(Address.SqlInsert(), customers.Where(c => c.Address != null).Select(c => c.Address));
                    connection.Execute(Contact.SqlInsert(), customers.Where(c => c.Contact != null).Select(c => c.Contact));

                    // MarkToUpdate is fixed at 1 for every imported customer, not taken from the
                    // object.
                    const string sqlInsertCustomer = @"INSERT INTO Customer (BillingAddressDeviceId,BillingAddressId,ContactDeviceId,ContactId,CreationDate,DateOfBirth,DeviceId,Id,
IsActive,IsSystemOwned,Name,Number,ShipToAddressDeviceId,ShipToAddressId,TaxExemptionId,TaxRegistrationNumber,TaxRegistrationNumberCountryId,
MarkToUpdate,IsFavorite,OrganizationId,SellerId,TaxRegistrationNumberHash,NameHash,Notes,UsePrice)
VALUES(@BillingAddressDeviceId,@BillingAddressId,@ContactDeviceId,@ContactId,@CreationDate,@DateOfBirth,@DeviceId,@Id,
@IsActive,@IsSystemOwned,@Name,@Number,@ShipToAddressDeviceId,@ShipToAddressId,@TaxExemptionId,@TaxRegistrationNumber,@TaxRegistrationNumberCountryId,
1,@IsFavorite,@OrganizationId,@SellerId,@TaxRegistrationNumberHash,@NameHash,@Notes,@UsePrice);";
                    connection.Execute(sqlInsertCustomer, customers);
                    // Runs after all inserts so the cache database is rebuilt with the new
                    // customers.
                    ResetCache();//reset the cache connection database
                }
            });
        }

        /// <summary>
        /// Follows the same id assignment and insert order as the customer import, but fills
        /// AddressId and AddressDeviceId and uses its own insert column list.
        /// </summary>
        public Task ImportSuppliersAsync(Supplier[] suppliers)
        {
            if (suppliers == null)
                return Task.CompletedTask;
            return Task.Run(() =>
            {
                using (var connection = InitConnection())
                {
                    var deviceId = GetDeviceId();
                    // Supplier ids start at the next free id for this device and count up by one
                    // per supplier.
                    var id = GetNextTableId(connection, deviceId, nameof(Supplier));
                    var addressId = GetNextTableId(connection, deviceId, nameof(Address));
                    var contactId = GetNextTableId(connection, deviceId, nameof(Contact));
                    for (int i = 0; i < suppliers.Length; i++)
                    {
                        suppliers[i].DeviceId = deviceId;
                        suppliers[i].Id = id++;
                        if (suppliers[i].Address != null)
                        {
                            suppliers[i].Address.Id = addressId++;
                            suppliers[i].Address.DeviceId = deviceId;
                            suppliers[i].AddressId = suppliers[i].Address.Id;
                            suppliers[i].AddressDeviceId = suppliers[i].Address.DeviceId;
                        }
                        if (suppliers[i].Contact != null)
                        {
                            suppliers[i].Contact.Id = contactId++;
                            suppliers[i].Contact.DeviceId = deviceId;
                            suppliers[i].ContactId = suppliers[i].Contact.Id;
                            suppliers[i].ContactDeviceId = suppliers[i].Contact.DeviceId;
                        }

                        //we encrypt the data if required
                        suppliers[i] = EncryptSupplierData(suppliers[i]);
                    }
                    // Only suppliers that carry an address or contact contribute a row here, and
                    // each row carries the id assigned in the loop.
                    connection.Execute(Address.SqlInsert(), suppliers.Where(c => c.Address != null).Select(c => c.Address));
                    connection.Execute(Contact.SqlInsert(), suppliers.Where(c => c.Contact != null).Select(c => c.Contact));
                    connection.Execute(@"INSERT INTO Supplier 
(AddressDeviceId,AddressId,ContactDeviceId,ContactId,DeviceId,Id,IsActive,Name,Number,
SupplierTaxID,OrganizationId,SupplierTaxIDHash,NameHash) VALUES
(@AddressDeviceId,@AddressId,@ContactDeviceId,@ContactId,@DeviceId,@Id,@IsActive,@Name,@Number,
@SupplierTaxID,@OrganizationId,@SupplierTaxIDHash,@NameHash);", suppliers);
                }
            });
        }

        /// <summary>
        /// The stockMovements flag decides whether each product's StockQuantity is also recorded as
        /// an opening stock movement.
        /// </summary>
        public Task ImportProductsAsync(Product[] products, bool stockMovements)
        {
            if (products == null)
                return Task.CompletedTask;
            return Task.Run(() =>
            {
                int id, deviceid;
                using (var connection = InitConnection())
                {
                    // Every product in the batch gets the current organization's id. The caller's
                    // OrganizationId, DeviceId, Id and SystemEntryDate values are overwritten.
                    var organization = GetCurrentOrganization(connection);
                    deviceid = GetDeviceId();
                    id = GetNextTableId(connection, deviceid, nameof(Product));

                    //assign the missing data
                    foreach (var p in products)
                    {
                        p.OrganizationId = organization.Id;
                        p.DeviceId = deviceid;
                        p.Id = id++;
                        p.SystemEntryDate = DateTime.Now;
                    }

                    //insert the products
                    connection.Execute(@"INSERT INTO Product (CategoryDeviceId,CategoryId,CategoryCode,Code,DeviceId,Id,AveragePrice,PurchasePrice,UnitPrice,PVP2,PVP3,PVP4,PVP5,PVP6,POSName,OrderPOS,
IsActive,MainBarCode,Name,VatId,OrganizationId,InitialQuantity,StockQuantity,SystemEntryDate,StockCalcType,ChangeStock,MeasureUnitId,MeasureUnitDeviceId,MeasureUnitCode) 
VALUES(@CategoryDeviceId,@CategoryId,@CategoryCode,@Code,@DeviceId,@Id,@AveragePrice,@PurchasePrice,@UnitPrice,@PVP2,@PVP3,@PVP4,@PVP5,@PVP6,@POSName,@OrderPOS,
@IsActive,@MainBarCode,@Name,@VatId,@OrganizationId,@InitialQuantity,@StockQuantity,@SystemEntryDate,@StockCalcType,@ChangeStock,@MeasureUnitId,@MeasureUnitDeviceId,@MeasureUnitCode);", products);

                    //sets the products initial stock as a movement
                    if (!stockMovements)
                    {
                        ResetCache();//reset the cache connection database
                        return;
                    }
                    // Movement ids come from their own table sequence, separate from the product
                    // ids used above.
                    id = GetNextTableId(connection, deviceid, nameof(ProductStockMovement));
                    // The Select is lazy: ids and DateTime.Now values are produced while Dapper
                    // enumerates it. Each pass would therefore advance id again, and the three
                    // timestamps can differ slightly between rows.
                    var movements = products.Select(p => new ProductStockMovement
                    {
                        Id = id++,
                        DeviceId = deviceid,
                        Date = DateTime.Now,
                        Description = "Stock inicial",
                        LastUpdate = DateTime.Now,
                        SystemDate = DateTime.Now,
                        MovementType = StockMovementType.Counting,
                        ProductCode = p.Code,
                        ProductId = p.Id,
                        ProductDeviceId = p.DeviceId,
                        PurchasePrice = p.PurchasePrice,
                        UserId = cacheService.CurrentUser.UserId,
                        StartStock = decimal.Zero,
                        Quantity = p.StockQuantity,
                        Stock = p.StockQuantity
                    });
                    connection.Execute(@"INSERT INTO ProductStockMovement 
(Id,DeviceId,Date,Description,LastUpdate,SystemDate,MovementType,ProductCode,ProductId,ProductDeviceId,PurchasePrice,UserId,StartStock,Quantity,Stock) 
VALUES 
(@Id,@DeviceId,@Date,@Description,@LastUpdate,@SystemDate,@MovementType,@ProductCode,@ProductId,@ProductDeviceId,@PurchasePrice,@UserId,@StartStock,@Quantity,@Stock);", movements);
                    ResetCache();//reset the cache connection database
                }
            });
        }

        /// <summary>
        /// Lines is not checked for null. Only lines whose CategoryId is 0 take part.
        /// </summary>
        public Task ImportCategoriesAsync(CsvProductLine[] lines)
        {
            return Task.Run(() =>
            {
                using (var connection = InitConnection())
                {
                    var organization = GetCurrentOrganization(connection);
                    var deviceId = GetDeviceId();
                    // The next category id is fetched even when the check below ends the call with
                    // nothing to insert.
                    var id = GetNextTableId(connection, deviceId, nameof(ProductCategories));

                    // Names are de-duplicated ignoring case, and Distinct keeps the first spelling
                    // seen. For example, Drinks, drinks and Food give two categories, Drinks and
                    // Food.
                    var noIdCategories = lines.Where(l => l.CategoryId == 0).Select(l => l.Category).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
                    if (noIdCategories == null || noIdCategories.Length == 0)
                        return;
                    var categories = new List<ProductCategories>();
                    foreach (var c in noIdCategories)
                    {
                        // The new ids are not written back onto the CSV lines, so those lines
                        // still hold CategoryId 0 after the import.
                        categories.Add(new ProductCategories
                        {
                            Code = c,
                            Id = id++,
                            DeviceId = deviceId,
                            IsActive = true,
                            IsPosVisible = true,
                            OrganizationId = organization.Id,
                            TypeId = 1
                        });
                    }
                    // Runs once per new category, and no cache reset follows.
                    connection.Execute(@"INSERT INTO ProductCategories (Id,DeviceId,OrganizationId,Code,IsActive,IsPosVisible,TypeId) 
VALUES (@Id,@DeviceId,@OrganizationId,@Code,@IsActive,@IsPosVisible,@TypeId);", categories);
                }
            });
        }
    }
}
