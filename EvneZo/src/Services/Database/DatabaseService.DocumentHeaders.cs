/*
 * Handles document headers and the rows that hang off them. It assigns the QR code and ATCUD to
 * documents, replaces ATM payment references and reads the next document number of each billing
 * series. It creates a customer with its address and contact in one transaction and builds an
 * in-memory SQLite cache of customers, loyalty cards, suppliers and, optionally, products. It also
 * keeps the print log of an open table and a per-user list of cached documents. The
 * cacheConnection field is shared state: InitCache creates it only while it is null, ResetCache
 * disposes it and sets it back to null before rebuilding, and AddCustomerWithBillingAddressAsync
 * writes into it when it exists.
 */
using Dapper;
using Microsoft.Data.Sqlite;
using EvneZo.Extensions;
using Humanizer;
using EvneZo.Interfaces;
using EvneZo.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        /// <summary>
        /// Does nothing unless the QR code is blank and the document year is 2022 or later. For
        /// example, a 2021 document with no QR code comes back unchanged and the database is not
        /// touched. Otherwise the ATCUD and the QR code are computed in the same pass, the
        /// self-billing series flag chooses the QR variant, and the row is flagged MarkToUpdate=1.
        /// The same object is returned with its fields changed in place.
        /// </summary>
        public DocumentHeader UpdateDocumentQrCode(DocumentHeader document)
        {
            if (string.IsNullOrWhiteSpace(document.ATQrCode))
            {
                if (document.DocumentDate.Year >= 2022)
                {
                    document.ATCUD = document.GetATCUD();
                    if (document.BillingNumber.SelfBillingIndicator)
                    {
                        document.ATQrCode = document.GetSelfBillingATQrCode();
                    }
                    else
                    {
                        document.ATQrCode = document.GetATQrCode();
                    }
                    using (DbConnection connection = InitConnection())
                    {
                        connection.Execute("UPDATE DocumentHeader SET ATQrCode=@ATQrCode,ATCUD=@ATCUD,MarkToUpdate=1 WHERE Id=@Id AND DeviceId=@DeviceId;", document);
                    }
                }
            }
            return document;
        }

        /// <summary>
        /// Writes a row only when Reference is not blank, so a payment with an empty reference
        /// inserts nothing. It joins the caller's transaction when one is passed.
        /// </summary>
        private void InsertAtmPayment(AtmReferencesPayment atmPayment, DbConnection connection, DbTransaction transaction = null)
        {
            if (atmPayment == null)
            {
                return;
            }
            if (!string.IsNullOrWhiteSpace(atmPayment?.Reference))
            {
                _ = connection.Execute(@"INSERT INTO AtmReferencesPayment
(DocumentId,DocumentDeviceId,Entity,Reference,Total) 
VALUES 
(@DocumentId,@DocumentDeviceId,@Entity,@Reference,@Total);",
                    atmPayment,
                    commandType: System.Data.CommandType.Text,
                    transaction: transaction);
            }
        }

        /// <summary>
        /// Deletes every reference row of the document, keyed by DocumentId and DocumentDeviceId,
        /// whatever its Reference holds. It runs outside any transaction.
        /// </summary>
        private void DeleteAtmPayment(AtmReferencesPayment atmPayment, DbConnection connection)
        {
            if (atmPayment == null)
            {
                return;
            }
            _ = connection.Execute($"DELETE FROM {nameof(AtmReferencesPayment)} WHERE DocumentId=@DocumentId AND DocumentDeviceId=@DocumentDeviceId;",
                atmPayment,
                commandType: System.Data.CommandType.Text);
        }

        /// <summary>
        /// Replaces the document's reference: the delete runs first, so after the call the document
        /// holds at most this one reference. The header is then flagged MarkToUpdate=1 even when
        /// the reference was blank and nothing was inserted. Because the three statements run
        /// without a shared transaction, each one takes effect on its own.
        /// </summary>
        public void InsertAtmPayment(AtmReferencesPayment atmPayment)
        {
            if (atmPayment == null)
            {
                return;
            }
            using (DbConnection connection = InitConnection())
            {
                DeleteAtmPayment(atmPayment, connection);
                InsertAtmPayment(atmPayment, connection);
                _ = connection.Execute("UPDATE DocumentHeader SET MarkToUpdate=1 WHERE Id=@DocumentId AND DeviceId=@DocumentDeviceId;", atmPayment);
            }
        }

        /// <summary>
        /// A null payment reaches the private overload, which returns without touching the
        /// database.
        /// </summary>
        public void DeleteAtmPayment(AtmReferencesPayment atmPayment)
        {
            using (DbConnection connection = InitConnection())
            {
                DeleteAtmPayment(atmPayment, connection);
            }
        }

        public AtmReferencesPayment GetAtmPayment(int docId, int docDeviceId)
        {
            using DbConnection connection = InitConnection();
            return connection.QueryFirstOrDefault<AtmReferencesPayment>($"SELECT * FROM {nameof(AtmReferencesPayment)} WHERE DocumentId=@Id AND DocumentDeviceId=@DeviceId;", new BaseEntity() { Id = docId, DeviceId = docDeviceId });
        }

        /// <summary>
        /// COALESCE turns an empty series into 1; a series whose highest Number is 7 gives 8. The
        /// number is only read here and nothing reserves it, so it stays the next one only until a
        /// document with that number is inserted.
        /// </summary>
        public int GetNextDocumentNumber(int billingnumberId)
        {
            using DbConnection connection = InitConnection();
            return connection.ExecuteScalar<int>(@$"SELECT COALESCE(MAX(Number), 0) + 1 FROM DocumentHeader WHERE BillingNumberId=@billingnumberId;", new { billingnumberId });
        }

        /// <summary>
        /// The columns are aliased Key and Value so Dapper can map each row onto KeyValuePair. A
        /// series that has no documents yet has no entry in the dictionary, so the caller must
        /// treat a missing key as number 1.
        /// </summary>
        public Dictionary<int, int> GetNextDocumentNumberByBillingNumbers()
        {
            using DbConnection connection = InitConnection();
            return connection.Query<KeyValuePair<int, int>>(@"SELECT BillingNumberId AS 'Key', COALESCE(MAX(Number), 0) + 1 AS 'Value' FROM DocumentHeader 
GROUP BY BillingNumberId;").ToDictionary(row => row.Key, row => row.Value);
        }

        /// <summary>
        /// Copies only the tax number, name, birth date, detail address and email from the given
        /// customer. A missing name becomes "Desconhecido", the postal code id is fixed at 1 and
        /// the building number is left empty. The returned flag of the add is discarded; success is
        /// judged by the Id the add step assigns, and null is returned when that Id is not
        /// positive.
        /// </summary>
        public async Task<Customer> CreateNewCustomer(int countryId, Customer customer)
        {
            Customer newCustomer = new()
            {
                TaxRegistrationNumber = customer.TaxRegistrationNumber,
                Name = customer.Name ?? "Desconhecido",
                OrganizationId = cacheService.Organization.Id,
                DateOfBirth = customer.DateOfBirth,
                IsActive = true,
                IsFavorite = false,
                CreationDate = DateTime.Now,
                Address = new Address
                {
                    BuildingNumber = "",
                    CountryId = countryId,
                    PostalCodeId = 1,
                    DetailAddress = customer.Address?.DetailAddress
                },
                Contact = new Contact
                {
                    Email = customer.Contact?.Email
                }
            };
            _ = await AddCustomerWithBillingAddressAsync(newCustomer).ConfigureAwait(false);
            newCustomer = DecryptCustomer(newCustomer);
            return newCustomer.Id > 0 ? newCustomer : null;
        }

        /// <summary>
        /// Runs on the thread pool. It stamps the device id on every row and takes a new Id for
        /// each table from GetNextTableId, then inserts address, contact and customer in one
        /// transaction. Address is required: its DeviceId is set without a null check, while
        /// Contact is optional. The Customer row is always written with MarkToUpdate=1.
        /// </summary>
        public Task<bool> AddCustomerWithBillingAddressAsync(Customer newCustomer)
        {
            return Task.Run(() =>
            {
                using DbConnection connection = InitConnection();
                int devId = GetDeviceId();
                newCustomer.DeviceId = devId;
                newCustomer.Address.DeviceId = devId;
                if (newCustomer.Contact != null)
                {
                    newCustomer.Contact.DeviceId = devId;
                }

                //get ids
                newCustomer.Id = GetNextTableId(connection, devId, "Customer");
                if (newCustomer.Contact != null)
                {
                    newCustomer.Contact.Id = GetNextTableId(connection, devId, "Contact");
                }
                if (newCustomer.Address != null)
                {
                    newCustomer.Address.Id = GetNextTableId(connection, devId, "Address");
                }

                // An empty hash is taken as meaning the data is not yet encrypted, so a customer
                // that already carries a hash is stored as it is.
                if (string.IsNullOrWhiteSpace(newCustomer.TaxRegistrationNumberHash))
                {
                    newCustomer = EncryptCustomerData(newCustomer);
                }
                int result = 0;
                // BeginTransaction needs an open connection, so a closed one is opened here first.
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                using (DbTransaction transaction = connection.BeginTransaction())
                {
                    ExecuteInsertAddress(connection, newCustomer.Address, transaction);
                    if (newCustomer.Contact != null)
                    {
                        ExecuteInsertContact(newCustomer.Contact, connection, transaction);
                    }

                    // The foreign keys are set only here because the child Ids were assigned
                    // before the transaction began; the insert below then links the customer to
                    // the rows just written.
                    newCustomer.BillingAddressId = newCustomer.Address.Id;
                    newCustomer.BillingAddressDeviceId = devId;
                    if (newCustomer.Contact != null)
                    {
                        newCustomer.ContactId = newCustomer.Contact.Id;
                        newCustomer.ContactDeviceId = devId;
                    }

                    result = connection.Execute(@"INSERT INTO Customer 
(BillingAddressDeviceId,BillingAddressId,ContactDeviceId,ContactId,CreationDate,DateOfBirth,DeviceId,Id,IsActive,IsSystemOwned,
Name,Number,ShipToAddressDeviceId,ShipToAddressId,TaxExemptionId,TaxRegistrationNumber,TaxRegistrationNumberCountryId,
RetentionTax,MarkToUpdate,IsFavorite,OrganizationId,SellerId,TaxRegistrationNumberHash,NameHash,UsePrice,
ComissionPercent,DiscountPercent,MaxCurrentAccount,Notes,SelfBillingIndicator,Currency,InvoiceLanguage)
VALUES
(@BillingAddressDeviceId,@BillingAddressId,@ContactDeviceId,@ContactId,@CreationDate,@DateOfBirth,@DeviceId,@Id,@IsActive,@IsSystemOwned,
@Name,@Number,@ShipToAddressDeviceId,@ShipToAddressId,@TaxExemptionId,@TaxRegistrationNumber,@TaxRegistrationNumberCountryId,
@RetentionTax,1,@IsFavorite,@OrganizationId,@SellerId,@TaxRegistrationNumberHash,@NameHash,@UsePrice,
@ComissionPercent,@DiscountPercent,@MaxCurrentAccount,@Notes,@SelfBillingIndicator,@Currency,@InvoiceLanguage);", newCustomer, transaction: transaction);

                    // The transaction is passed so that the read sees the customer row that has
                    // not been committed yet.
                    CustomerViewModel customer = connection.QueryFirstOrDefault<CustomerViewModel>(CustomerViewModel.SqlSelect(true), new BaseEntity { Id = newCustomer.Id, DeviceId = newCustomer.DeviceId }, transaction: transaction);
                    DecryptCustomers(new[] { customer });

                    // The cache row is written with the already decrypted view model on the
                    // separate in-memory connection, before the commit on the main connection, so
                    // the cache gets the new customer in the same step as the database. A cache not
                    // built yet gets it when it is built.
                    _ = cacheConnection?.Execute(CustomerViewModel.SqlInsert(), customer);//update cache
                    transaction.Commit();
                }
                // Reflects only the Customer insert; the address and contact row counts are not
                // checked.
                return result > 0;
            });
        }

        public Task ResetCacheAsync()
        {
            return Task.Run(ResetCache);
        }

        /// <summary>
        /// InitCache returns at once while a cache connection exists, so the old connection has to
        /// be closed and nulled before it can be rebuilt. Customers are always requested, and
        /// products follow the local device setting.
        /// </summary>
        public void ResetCache()
        {
            if (cacheConnection != null)
            {
                cacheConnection.Close();
                cacheConnection.Dispose();
                cacheConnection = null;
            }
            InitCache(true, cacheService.LocalDevice.CacheProducts);
        }

        /// <summary>
        /// Returns when both flags are false; past that point the customers flag plays no further
        /// part. The table schemas are copied from sqlite_master of the main database, so the cache
        /// tables match the real ones. Only the tables that exist there are created and filled.
        /// Product, ProductCategories and Vat are requested only when products is true.
        /// </summary>
        private void InitCache(bool customers, bool products)
        {
            if (!customers && !products)
            {
                return;
            }

            if (cacheConnection != null)
            {
                return;
            }

            if (cacheConnection != null)
            {
                return;
            }
            mainNotificationService.SetStatusMessage("Iniciar a cache dos clientes");
            using DbConnection connection = InitConnection();

            // Two main-database connections are used: this one for the schema and for the column
            // lists in GetInsertSqlInMemory, and dbFromConnection for the row reads.
            connection.Open();
            //create cache.
            string sql = "SELECT name AS 'Key', sql AS 'Value' FROM sqlite_master where type = 'table' AND name IN ('LoyaltyCustomer', 'Supplier'";//customers
            if (products)
            {
                sql += ", 'Product', 'ProductCategories', 'Vat' ";
            }
            sql += ");";
            // The comparer ignores case, so the ContainsKey checks below match the table names
            // however sqlite_master stores them.
            IDictionary<string, string> tablesSql = connection.Query<KeyValuePair<string, string>>(sql).ToDictionary(pair => pair.Key, pair => pair.Value, StringComparer.OrdinalIgnoreCase);
            // Each ":memory:" connection has its own private database that lasts only while that
            // connection is open, so every cache read and write must go through this same
            // connection.
            cacheConnection = new SqliteConnection("Data Source=:memory:");
            BindFunction(cacheConnection as SqliteConnection);

            // The customer view-model table comes from CustomerViewModel rather than from
            // sqlite_master, since its shape is a joined view and not a stored table.
            _ = cacheConnection.Execute(CustomerViewModel.Sql());
            //create the tables
            foreach (KeyValuePair<string, string> item in tablesSql)
            {
                _ = cacheConnection.Execute(item.Value);
            }

            //populate
            using DbConnection dbFromConnection = InitConnection();
            //customers
            IEnumerable<CustomerViewModel> customers1 = dbFromConnection.Query<CustomerViewModel>(CustomerViewModel.SqlSelect(false));
            if (customers1 != null && customers1.Any())
            {
                mainNotificationService.SetStatusMessage("A colocar {0} cliente(s) em cache".FormatWith(customers1.Count()));
                // Decrypted before insertion, so the cache holds plain values that can be searched
                // directly.
                DecryptCustomers(customers1.ToArray());
                _ = cacheConnection.Execute(CustomerViewModel.SqlInsert(), customers1);
                mainNotificationService.SetStatusMessage("Cache dos clientes terminada");
            }

            //loyalty
            if (tablesSql.ContainsKey("LoyaltyCustomer"))
            {
                IEnumerable<LoyaltyCustomer> loyalties = dbFromConnection.Query<LoyaltyCustomer>("SELECT * FROM LoyaltyCustomer;");
                if (loyalties != null && loyalties.Any())
                {
                    mainNotificationService.SetStatusMessage("A colocar {0} cartões(s) em cache".FormatWith(loyalties.Count()));
                    loyalties = DecryptLoyaltyCustomers(loyalties.ToArray(), false);
                    // The insert text is built from the main table's columns with the hash columns
                    // left out, so the cache tables keep those columns unfilled.
                    _ = cacheConnection.Execute(GetInsertSqlInMemory("LoyaltyCustomer", connection), loyalties);
                    mainNotificationService.SetStatusMessage("Cache dos cartões terminada");
                }
            }

            //suppliers
            if (tablesSql.ContainsKey("Supplier"))
            {
                IEnumerable<Supplier> suppliers = dbFromConnection.Query<Supplier>("SELECT * FROM Supplier;");
                if (suppliers != null && suppliers.Any())
                {
                    mainNotificationService.SetStatusMessage("A colocar {0} fornecedor(s) em cache".FormatWith(suppliers.Count()));
                    suppliers = DecryptSuppliers(suppliers.ToArray());
                    _ = cacheConnection.Execute(GetInsertSqlInMemory("Supplier", connection), suppliers);
                    mainNotificationService.SetStatusMessage("Cache dos fornecedores terminada");
                }
            }

            //products
            if (tablesSql.ContainsKey("Product"))
            {
                // Products, categories and taxes are copied without any decrypt step.
                IEnumerable<Product> products1 = dbFromConnection.Query<Product>("SELECT * FROM Product;");
                if (products1 != null && products1.Any())
                {
                    mainNotificationService.SetStatusMessage("A colocar {0} produtos(s) em cache".FormatWith(products1.Count()));
                    _ = cacheConnection.Execute(GetInsertSqlInMemory("Product", connection), products1);
                    mainNotificationService.SetStatusMessage("Cache dos produtos terminada");
                }
            }
            //category
            if (tablesSql.ContainsKey("ProductCategories"))
            {
                IEnumerable<ProductCategories> productCategories = dbFromConnection.Query<ProductCategories>("SELECT * FROM ProductCategories;");
                if (productCategories != null && productCategories.Any())
                {
                    mainNotificationService.SetStatusMessage("A colocar {0} categorias(s) em cache".FormatWith(productCategories.Count()));
                    _ = cacheConnection.Execute(GetInsertSqlInMemory("ProductCategories", connection), productCategories);
                    mainNotificationService.SetStatusMessage("Cache dos produtos terminada");
                }
            }

            //vat
            if (tablesSql.ContainsKey("Vat"))
            {
                IEnumerable<Vat> vats = dbFromConnection.Query<Vat>("SELECT * FROM Vat;");
                if (vats != null && vats.Any())
                {
                    mainNotificationService.SetStatusMessage("A colocar {0} impostos(s) em cache".FormatWith(vats.Count()));
                    _ = cacheConnection.Execute(GetInsertSqlInMemory("Vat", connection), vats);
                    mainNotificationService.SetStatusMessage("Cache dos impostos terminada");
                }
            }
        }

        private string GetInsertSqlInMemory(string table_name, DbConnection dbFromConnection)
        {
            string[] columns = dbFromConnection.Query<string>("SELECT name FROM pragma_table_info(@table_name) where name not like '%Hash';", new { table_name }).ToArray();
            StringBuilder builder1 = new StringBuilder();
            StringBuilder builder2 = new StringBuilder();

            _ = builder1.AppendFormat(CultureInfo.CurrentCulture, "INSERT INTO `{0}` (`{1}`", table_name, columns[0]);
            _ = builder2.AppendFormat(CultureInfo.CurrentCulture, "VALUES (@{0}", columns[0]);
            for (int i = 1; i < columns.Length; i++)
            {
                _ = builder1.AppendFormat(CultureInfo.CurrentCulture, ",`{0}`", columns[i]);
                _ = builder2.AppendFormat(CultureInfo.CurrentCulture, ",@{0}", columns[i]);
            }
            return "{0}) {1});".FormatWith(builder1, builder2);
        }

        public OpenTable GetOpenTable(Table table)
        {
            using DbConnection connection = InitConnection();
            OpenTable openTable = connection.QueryFirstOrDefault<OpenTable>("SELECT * FROM `OpenTable` WHERE TableId=@Id AND TableDeviceId=@DeviceId AND CloseAt IS NULL;", table);
            if (!string.IsNullOrWhiteSpace(openTable?.PrintLog))
            {
                openTable.PrintedLines = JsonSerializer.Deserialize<IEnumerable<DocumentLine>>(openTable.PrintLog);
            }
            return openTable;
        }

        /// <summary>
        /// Keeps lines with positive quantity, no PrintStatus and not marked as surcharge, where a
        /// null IsSurcharge counts as not a surcharge. Only quantity and product identity are kept.
        /// The log is overwritten rather than appended, and openTable.PrintLog is also updated in
        /// memory.
        /// </summary>
        public void UpdateOpenTablePrintLog(OpenTable openTable, IEnumerable<DocumentLine> lines)
        {
            using (DbConnection connection = InitConnection())
            {
                //only slim the lines to just the ones that must be printed,
                //without the surcharge products and without the ones already printed.
                openTable.PrintLog = JsonSerializer.Serialize(lines.Where(l=>l.Quantity>0 && string.IsNullOrWhiteSpace(l.PrintStatus) && !(l.IsSurcharge??false)).Select(l => new DocumentLine
                {
                    Quantity = l.Quantity,
                    ProductId = l.ProductId,
                    ProductDeviceId = l.ProductDeviceId,
                    ProductCode = l.ProductCode
                }));
                _ = connection.Execute($"UPDATE `OpenTable` SET PrintLog=@PrintLog WHERE Id=@Id AND DeviceId=@DeviceId;", openTable);
            }
        }

        public void AddCacheDocuments(IEnumerable<DocumentHeader> documents, string userId)
        {
            using DbConnection connection = InitConnection();
            DynamicParameters par = new();
            par.Add("@userId", userId);
            //1st remove
            _ = connection.Execute("DELETE FROM CacheDocument WHERE UserId=@userId;", par);

            if (documents == null)
            {
                return;
            }

            IEnumerable<DocumentHeader> docs = documents.Where(d => d.Total > 0);
            if (!docs.Any())
            {
                return;
            }

            var json = CacheDocument.Stringify(docs);

            par.Add("@JSON", json);
            _ = connection.Execute("INSERT INTO CacheDocument (UserId,JSON) VALUES (@userId,@JSON);", par);//2nd insert the new one.
        }

        /// <summary>
        /// Reads the current list, deletes the row and writes it back with the new document
        /// appended. There is no total filter and no duplicate check here, unlike the bulk replace.
        /// </summary>
        public void AddCacheDocument(DocumentHeader document, string userId)
        {
            using DbConnection connection = InitConnection();
            DynamicParameters par = new();
            par.Add("@userId", userId);

            IEnumerable<DocumentHeader> old = GetCachedDocuments(userId, connection);
            _ = connection.Execute("DELETE FROM CacheDocument WHERE UserId=@userId;", par);//1st remove
            List<DocumentHeader> docs = old.ToList();
            docs.Add(document);

            var json = CacheDocument.Stringify(docs);

            par.Add("@JSON", json);
            _ = connection.Execute("INSERT INTO CacheDocument (UserId,JSON) VALUES (@userId,@JSON);", par);//2nd insert the new one.
        }

        /// <summary>
        /// Drops every cached document with the given CacheId. A row is written back even when no
        /// documents remain.
        /// </summary>
        public void DeleteCacheDocument(Guid cacheId, string userId)
        {
            using DbConnection connection = InitConnection();
            DynamicParameters par = new();
            par.Add("@userId", userId);

            IEnumerable<DocumentHeader> old = GetCachedDocuments(userId, connection);
            _ = connection.Execute("DELETE FROM CacheDocument WHERE UserId=@userId;", par);//1st remove
            IEnumerable<DocumentHeader> docs = old.Where(d => d.CacheId != cacheId);

            var json = CacheDocument.Stringify(docs);

            par.Add("@JSON", json);

            _ = connection.Execute("INSERT INTO CacheDocument (UserId,JSON) VALUES (@userId,@JSON);", par);//2nd insert the new one.
        }

        public IEnumerable<DocumentHeader> GetCachedDocuments(string userId)
        {
            using DbConnection connection = InitConnection();
            return GetCachedDocuments(userId, connection);
        }

        /// <summary>
        /// Returns an empty array when nothing is cached; otherwise it returns a lazily filtered
        /// sequence of the documents of the requested type.
        /// </summary>
        public IEnumerable<DocumentHeader> GetCachedDocuments(string userId, DocumentType documentType)
        {
            using DbConnection connection = InitConnection();
            IEnumerable<DocumentHeader> res = GetCachedDocuments(userId, connection);
            if (res == null || !res.Any())
            {
                return Array.Empty<DocumentHeader>();
            }

            return res.Where(d => d.TypeId == documentType);
        }
    }
}
