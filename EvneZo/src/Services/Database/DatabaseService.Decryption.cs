/*
 * Decrypts the protected personal fields of documents, customers, contacts, loyalty customers and
 * suppliers, using a per-device key from the local settings, and records who viewed them in the
 * DataProtetionAccessLog table. The batch methods sort items by DeviceId and look up a key only
 * when the device changes, so items of the same device share one lookup; items whose device has no
 * key are skipped. Several methods treat a non-blank hash field as the sign that a record's values
 * are encrypted and leave other records alone. The single-record methods also load the linked
 * address, zip code and contact rows and decrypt each with the key of its own device. Access rows
 * are gathered during the loop and inserted once it ends, so an exception inside the loop leaves
 * nothing logged.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        /// <summary>
        /// Decrypts each document's customer tax ID, name and address in place with its device's
        /// key and clears the two hash fields. Every document is decrypted: no hash check selects
        /// which ones. The sequence returned is the one passed in, not a copy, and documents whose
        /// device has no key come back unchanged.
        /// </summary>
        public IEnumerable<DocumentHeader> DecryptDocuments(IEnumerable<DocumentHeader> documents, bool logDataAccess = false)
        {
            if (documents == null)
            {
                return null;
            }

            // Devices maps a DeviceId to that device's decryption key; the settings are read once
            // and used for every document.
            var localSettings = GetLocalSettings();
            var access = new List<DataProtetionAccessLog>();

            // currentDeviceId names the device whose key sits in currentDeviceKey; -1 means no key
            // has been loaded yet, so the first document normally triggers a lookup.
            string currentDeviceKey = string.Empty;
            int currentDeviceId = -1;

            // Sorting by DeviceId groups each device's documents together, so the key is looked up
            // once per run of a device instead of once per document.
            foreach (var document in documents.OrderBy(c => c.DeviceId))
            {
                // A lookup runs only when the device changes. For devices 2, 2, 5, the first 2
                // differs from -1 and loads the key, and the second 2 reuses it. Device 5 triggers
                // a new lookup; if 5 has no key, the document is skipped and currentDeviceId stays
                // 2, so each later device-5 document repeats the failed lookup and is skipped too.
                if (currentDeviceId != document.DeviceId && !localSettings.Devices.TryGetValue(document.DeviceId, out currentDeviceKey))
                {
                    continue;
                }

                // Set only after a successful lookup, so currentDeviceId never names a device
                // whose key wasn't found.
                currentDeviceId = document.DeviceId;

                document.CustomerTaxID = CryptoString.Decrypt(document.CustomerTaxID, currentDeviceKey);
                document.CustomerName = CryptoString.Decrypt(document.CustomerName, currentDeviceKey);
                document.CustomerAddress = CryptoString.Decrypt(document.CustomerAddress, currentDeviceKey);
                // The hashes are cleared once the plaintext is set, so the returned documents
                // carry no hash values alongside the decrypted ones.
                document.CustomerTaxIDHash = null;
                document.CustomerNameHash = null;
                if (logDataAccess)
                {
                    // The log row stores the document's own Id and DeviceId in the CustomerId and
                    // CustomerDeviceId columns, with the current user and local time.
                    access.Add(new DataProtetionAccessLog()
                    {
                        CustomerId = document.Id,
                        CustomerDeviceId = document.DeviceId,
                        UserId = cacheService.CurrentUser.UserId,
                        SystemEntryDate = DateTime.Now
                    });
                }
            }

            // Rows are written only after the whole loop, and only when logging was asked for and
            // at least one document was decrypted. Dapper runs the INSERT once for each list
            // element.
            if (access.Count > 0)
            {
                using (var connection = InitConnection(false, false))
                {
                    connection.Execute(@"INSERT INTO DataProtetionAccessLog 
(CustomerId,CustomerDeviceId,UserId,SystemEntryDate) 
VALUES 
(@CustomerId,@CustomerDeviceId,@UserId,@SystemEntryDate);", access);
                }
            }

            return documents;
        }

        /// <summary>
        /// Wraps the document in an array and reuses the batch method. The batch returns the same
        /// sequence, so FirstOrDefault yields the same object: decrypted, or unchanged when its
        /// device has no key.
        /// </summary>
        public DocumentHeader DecryptDocuments(DocumentHeader document, bool logDataAccess = false)
        {
            if (document == null)
            {
                return null;
            }

            return DecryptDocuments(new[] { document }, logDataAccess).FirstOrDefault();
        }

        /// <summary>
        /// Decrypts nine contact and address fields of each view model in place, with the same
        /// per-device key caching as DecryptDocuments. It checks no hash fields and writes no
        /// access log, and a null array does nothing. View models whose device has no key stay as
        /// they were.
        /// </summary>
        private void DecryptCustomers(params CustomerViewModel[] customers)
        {
            if (customers != null)
            {
                var localSettings = GetLocalSettings();
                int currentDeviceId = -1;
                string currentDeviceKey = string.Empty;
                foreach (var customer in customers.OrderBy(c => c.DeviceId))
                {
                    if (currentDeviceId != customer.DeviceId && !localSettings.Devices.TryGetValue(customer.DeviceId, out currentDeviceKey))
                    {
                        continue;
                    }

                    currentDeviceId = customer.DeviceId;

                    customer.TaxRegistrationNumber = CryptoString.Decrypt(customer.TaxRegistrationNumber, currentDeviceKey);
                    customer.Name = CryptoString.Decrypt(customer.Name, currentDeviceKey);
                    customer.Email = CryptoString.Decrypt(customer.Email, currentDeviceKey);
                    customer.Fax = CryptoString.Decrypt(customer.Fax, currentDeviceKey);
                    customer.MobilePhone = CryptoString.Decrypt(customer.MobilePhone, currentDeviceKey);
                    customer.Telephone = CryptoString.Decrypt(customer.Telephone, currentDeviceKey);
                    customer.ContactName = CryptoString.Decrypt(customer.ContactName, currentDeviceKey);
                    customer.Website = CryptoString.Decrypt(customer.Website, currentDeviceKey);
                    customer.AddressFull = CryptoString.Decrypt(customer.AddressFull, currentDeviceKey);
                }
            }
        }

        /// <summary>
        /// Decrypts only TaxRegistrationNumber and Name, and only for customers whose
        /// TaxRegistrationNumberHash is non-blank. The input array is returned with those entries
        /// changed in place; plain entries, and entries whose device has no key, keep their stored
        /// values. When no entry has a hash, the method returns before reading the local settings
        /// and logs nothing.
        /// </summary>
        public async Task<Customer[]> DecryptCustomers(Customer[] customers, bool logDataAccess)
        {
            if (customers == null)
            {
                return null;
            }

            if (!customers.Any(c => !string.IsNullOrWhiteSpace(c.TaxRegistrationNumberHash)))
            {
                return customers;
            }

            var localSettings = GetLocalSettings();
            var access = new List<DataProtetionAccessLog>();

            int currentDeviceId = -1;
            string currentDeviceKey = string.Empty;

            // Filtering before sorting keeps plain customers out of both the decryption and the
            // access log.
            foreach (var customer in customers.Where(c => !string.IsNullOrWhiteSpace(c.TaxRegistrationNumberHash))
                .OrderBy(c => c.DeviceId))
            {
                if (currentDeviceId != customer.DeviceId && !localSettings.Devices.TryGetValue(customer.DeviceId, out currentDeviceKey))
                {
                    continue;
                }

                currentDeviceId = customer.DeviceId;

                customer.TaxRegistrationNumber = CryptoString.Decrypt(customer.TaxRegistrationNumber, currentDeviceKey);
                customer.Name = CryptoString.Decrypt(customer.Name, currentDeviceKey);

                if (logDataAccess)
                {
                    access.Add(new DataProtetionAccessLog()
                    {
                        CustomerId = customer.Id,
                        CustomerDeviceId = customer.DeviceId,
                        UserId = cacheService.CurrentUser.UserId,
                        SystemEntryDate = DateTime.Now
                    });
                }
            }

            // The logged customers are inserted after the loop through the asynchronous Dapper
            // call; ConfigureAwait(false) lets the rest of the method resume on any thread.
            if (access.Count > 0)
            {
                using (var connection = InitConnection(false, false)) 
                {
                    await connection.ExecuteAsync(@"INSERT INTO DataProtetionAccessLog (CustomerId,CustomerDeviceId,UserId,SystemEntryDate) 
VALUES (@CustomerId,@CustomerDeviceId,@UserId,@SystemEntryDate);", access).ConfigureAwait(false);

                }
            }

            return customers;
        }

        /// <summary>
        /// Loads one customer by Id and DeviceId and hands it to the object overload. An id of zero
        /// or less, or no matching row, gives null, because that overload returns null for a null
        /// customer.
        /// </summary>
        public Customer DecryptCustomer(int id, int deviceId)
        {
            if (id <= 0)
            {
                return null;
            }

            Customer customerFound = null;

            using (var connection = InitConnection(false, false))
            {
                customerFound = connection.QueryFirstOrDefault<Customer>(@"SELECT * FROM Customer WHERE Id=@id AND DeviceId=@deviceId;", new { id, deviceId });
            }

            return DecryptCustomer(customerFound);
        }

        /// <summary>
        /// Fills in the customer's billing address, zip code and contact when they aren't loaded,
        /// then decrypts the customer, the address and the contact, each with the key of its own
        /// device. Unlike the batch methods it has no logging flag: an access row is written
        /// whenever the customer's device key is found and the customer isn't system-owned. A
        /// customer whose device has no key gets only its related rows loaded, with nothing
        /// decrypted and nothing logged.
        /// </summary>
        public Customer DecryptCustomer(Customer customer)
        {
            if (customer == null || customer.Id <= 0)
            {
                return null;
            }

            var localSettings = GetLocalSettings();

            DataProtetionAccessLog access = null;
            string currentDeviceKey = string.Empty;

            // Fetched only when absent, so an address the caller already attached is kept.
            if (customer.Address == null && customer.BillingAddressId > 0)
            {
                customer.Address = GetCustomerBillingAddress(customer.Id, customer.DeviceId);
            }

            // The plain ZipCodeId is used only when no encrypted id (ZipCodeIdEcp) is stored; an
            // id of zero or less means there is no zip code.
            if (customer.Address != null && string.IsNullOrWhiteSpace(customer.Address.ZipCodeIdEcp) && customer.Address.ZipCodeId > 0)
            {
                customer.Address.ZipCode = GetZipCode(customer.Address.ZipCodeId);
            }

            // The encrypted zip code id is decrypted with the address's device key and must parse
            // as an int. If the key is missing or the text isn't a number, ZipCode stays as it
            // was. This step runs even when the customer's own device has no key.
            if (customer.Address != null && !string.IsNullOrWhiteSpace(customer.Address.ZipCodeIdEcp))
            {
                if (localSettings.Devices.TryGetValue(customer.Address.DeviceId, out currentDeviceKey) && int.TryParse(
                    CryptoString.Decrypt(customer.Address.ZipCodeIdEcp,
                    currentDeviceKey), out int zipCodeId))
                {
                    customer.Address.ZipCode = GetZipCode(zipCodeId);
                }
            }

            if (customer.Contact == null && customer.ContactId > 0)
            {
                customer.Contact = GetCustomerContact(customer.Id, customer.DeviceId);
            }

            // The out variable is reused for several lookups; after the address lookup below it
            // holds the address's key, not the customer's.
            if (localSettings.Devices.TryGetValue(customer.DeviceId, out currentDeviceKey))
            {
                // Each field is decrypted only when its own hash is present, so a customer can
                // have an encrypted tax number and a plain name, or the reverse.
                if (!string.IsNullOrWhiteSpace(customer.TaxRegistrationNumberHash))
                {
                    customer.TaxRegistrationNumber = CryptoString.Decrypt(customer.TaxRegistrationNumber, currentDeviceKey);
                }

                if (!string.IsNullOrWhiteSpace(customer.NameHash))
                {
                    customer.Name = CryptoString.Decrypt(customer.Name, currentDeviceKey);
                }

                // Only an explicit true skips the log row, and the row is created even when
                // neither field above had a hash.
                if (customer.IsSystemOwned != true)
                {
                    access = new DataProtetionAccessLog()
                    {
                        CustomerId = customer.Id,
                        CustomerDeviceId = customer.DeviceId,
                        UserId = cacheService.CurrentUser.UserId,
                        SystemEntryDate = DateTime.Now
                    };
                }

                // The detail address is decrypted with the key of the address's device, which can
                // differ from the customer's; without that key it stays encrypted.
                if (customer.Address != null && !string.IsNullOrWhiteSpace(customer.Address.DetailAddress))
                {
                    if (localSettings.Devices.TryGetValue(customer.Address.DeviceId, out currentDeviceKey))
                    {
                        customer.Address.DetailAddress = CryptoString.Decrypt(customer.Address.DetailAddress, currentDeviceKey);
                    }
                }

                // Built after the zip code lookup and the detail decryption, so the description
                // receives the looked-up zip code and the decrypted detail address.
                if (customer.Address != null)
                {
                    customer.FullAddress = GetAddressDescription(customer.Address, false);
                }

                if (customer.Contact != null)
                {
                    // DecryptContact looks up the contact's own device key and returns the contact
                    // unchanged when that device has none.
                    customer.Contact = DecryptContact(customer.Contact, localSettings);
                }
            }

            // A single row is inserted, after all decryption has finished.
            if (access != null)
            {
                using (var connection = InitConnection(false, false))
                {
                    connection.Execute(@"INSERT INTO DataProtetionAccessLog (CustomerId,CustomerDeviceId,UserId,SystemEntryDate) 
VALUES (@CustomerId,@CustomerDeviceId,@UserId,@SystemEntryDate);", access);

                }
            }

            return customer;
        }

        /// <summary>
        /// Decrypts six contact fields in place with the key of the contact's device. A null
        /// contact, an Id of zero or less, or a device without a key returns the contact as given.
        /// Being static, it uses only the settings passed in, so DecryptCustomer can reuse the
        /// settings it already loaded.
        /// </summary>
        private static Contact DecryptContact(Contact contact, LocalSettings localSettings)
        {
            if (contact == null || contact.Id <= 0)
            {
                return contact;
            }

            if (!localSettings.Devices.TryGetValue(contact.DeviceId, out string currentDeviceKey))
            {
                return contact;
            }

            contact.Email = CryptoString.Decrypt(contact.Email, currentDeviceKey);
            contact.Fax = CryptoString.Decrypt(contact.Fax, currentDeviceKey);
            contact.MobilePhone = CryptoString.Decrypt(contact.MobilePhone, currentDeviceKey);
            contact.Name = CryptoString.Decrypt(contact.Name, currentDeviceKey);
            contact.Telephone = CryptoString.Decrypt(contact.Telephone, currentDeviceKey);
            contact.Website = CryptoString.Decrypt(contact.Website, currentDeviceKey);

            return contact;
        }

        /// <summary>
        /// Unlike the Customer overload, it builds new LoyaltyCustomer objects and returns only
        /// those. Input entries without a NameHash or a device key are left out of the result, and
        /// the input objects aren't changed. The result follows DeviceId order, and the sort is
        /// stable: devices 3, 1, 3 give the device-1 customer first, then the two device-3
        /// customers in input order. With no NameHash anywhere, the input array itself comes back.
        /// </summary>
        public LoyaltyCustomer[] DecryptLoyaltyCustomers(LoyaltyCustomer[] customers, bool logDataAccess)
        {
            if (customers == null)
            {
                return null;
            }

            if (!customers.Any(c => !string.IsNullOrWhiteSpace(c.NameHash)))
            {
                return customers;
            }

            var localSettings = GetLocalSettings();
            var customersSelected = new List<LoyaltyCustomer>();
            var access = new List<DataProtetionAccessLog>();

            int currentDeviceId = -1;
            string currentDeviceKey = string.Empty;

            foreach (var customer in customers.Where(c => !string.IsNullOrWhiteSpace(c.NameHash))
                .OrderBy(c => c.DeviceId))
            {
                if (currentDeviceId != customer.DeviceId && !localSettings.Devices.TryGetValue(customer.DeviceId, out currentDeviceKey))
                {
                    continue;
                }

                currentDeviceId = customer.DeviceId;

                // Only the properties listed here are carried to the copy; any other property,
                // NameHash included, isn't set here.
                var customerItem = new LoyaltyCustomer()
                {
                    Id = customer.Id,
                    DeviceId = customer.DeviceId,
                    CardNumber = customer.CardNumber,
                    TotalPoints = customer.TotalPoints,
                    DateOfBirth = customer.DateOfBirth,
                    DateOfCreation = customer.DateOfCreation,
                    Name = CryptoString.Decrypt(customer.Name, currentDeviceKey),
                    TaxNumber = CryptoString.Decrypt(customer.TaxNumber, currentDeviceKey),
                    MobilePhone = CryptoString.Decrypt(customer.MobilePhone, currentDeviceKey),
                    Phone = CryptoString.Decrypt(customer.Phone, currentDeviceKey),
                    Email = CryptoString.Decrypt(customer.Email, currentDeviceKey),
                    AddressDetail = CryptoString.Decrypt(customer.AddressDetail, currentDeviceKey),
                    ZipCode = CryptoString.Decrypt(customer.ZipCode, currentDeviceKey),
                    ZipCodeLocality = CryptoString.Decrypt(customer.ZipCodeLocality, currentDeviceKey)
                };

                customersSelected.Add(customerItem);

                if (logDataAccess)
                {
                    // The log row uses the loyalty columns, with the Id and DeviceId of the input
                    // entry.
                    access.Add(new DataProtetionAccessLog()
                    {
                        LoyaltyCustomerId = customer.Id,
                        LoyaltyCustomerDeviceId = customer.DeviceId,
                        UserId = cacheService.CurrentUser.UserId,
                        SystemEntryDate = DateTime.Now
                    });
                }
            }

            if (access.Count > 0)
            {
                using (var connection = InitConnection(false, false))
                {
                    connection.Execute(@"INSERT INTO DataProtetionAccessLog (LoyaltyCustomerId,LoyaltyCustomerDeviceId,UserId,SystemEntryDate) 
VALUES (@LoyaltyCustomerId,@LoyaltyCustomerDeviceId,@UserId,@SystemEntryDate);", access);

                }
            }

            return customersSelected.ToArray();
        }

        /// <summary>
        /// Returns a completed null task for an id of zero or less; otherwise the query, decryption
        /// and logging run on the thread pool through Task.Run. A missing row gives null. A row
        /// without a NameHash, or whose device has no key, is returned as stored and isn't logged.
        /// A decrypted row is always logged, with no flag to turn that off.
        /// </summary>
        public Task<LoyaltyCustomer> DecryptLoyaltyCustomer(int id, int deviceId)
        {
            if (id <= 0)
            {
                return Task.FromResult<LoyaltyCustomer>(null);
            }


            return Task.Run(() =>
            {
                LoyaltyCustomer customerFound = null;

                using (var connection = InitConnection(false, false))
                {
                    customerFound = connection.QueryFirstOrDefault<LoyaltyCustomer>(@"SELECT * FROM LoyaltyCustomer WHERE Id=@id AND DeviceId=@deviceId;", new { id, deviceId });

                    if (customerFound == null)
                    {
                        return null;
                    }

                    if (string.IsNullOrWhiteSpace(customerFound.NameHash))
                    {
                        return customerFound;
                    }

                    var localSettings = GetLocalSettings();

                    DataProtetionAccessLog access = null;
                    string currentDeviceKey = string.Empty;


                    if (!localSettings.Devices.TryGetValue(customerFound.DeviceId, out currentDeviceKey))
                    {
                        return customerFound;
                    }

                    customerFound.Name = CryptoString.Decrypt(customerFound.Name, currentDeviceKey);
                    customerFound.TaxNumber = CryptoString.Decrypt(customerFound.TaxNumber, currentDeviceKey);
                    customerFound.MobilePhone = CryptoString.Decrypt(customerFound.MobilePhone, currentDeviceKey);
                    customerFound.Phone = CryptoString.Decrypt(customerFound.Phone, currentDeviceKey);
                    customerFound.Email = CryptoString.Decrypt(customerFound.Email, currentDeviceKey);
                    customerFound.AddressDetail = CryptoString.Decrypt(customerFound.AddressDetail, currentDeviceKey);
                    customerFound.ZipCode = CryptoString.Decrypt(customerFound.ZipCode, currentDeviceKey);
                    customerFound.ZipCodeLocality = CryptoString.Decrypt(customerFound.ZipCodeLocality, currentDeviceKey);

                    access = new DataProtetionAccessLog()
                    {
                        LoyaltyCustomerId = customerFound.Id,
                        LoyaltyCustomerDeviceId = customerFound.DeviceId,
                        UserId = cacheService.CurrentUser.UserId,
                        SystemEntryDate = DateTime.Now
                    };

                    // The access row is inserted through the same connection that loaded the
                    // customer, before the using block disposes it.
                    connection.Execute(@"INSERT INTO DataProtetionAccessLog (LoyaltyCustomerId,LoyaltyCustomerDeviceId,UserId,SystemEntryDate) 
VALUES (@LoyaltyCustomerId,@LoyaltyCustomerDeviceId,@UserId,@SystemEntryDate);", access);
                }


                return customerFound;
            });
        }


        /// <summary>
        /// Decrypts Name, FullAddress and SupplierTaxID in place for suppliers with a NameHash,
        /// then reloads each one's address and zip code and decrypts the address detail with the
        /// address device's key. The result holds only the processed suppliers, in DeviceId order;
        /// suppliers with no NameHash or no device key are left out.
        /// </summary>
        public async Task<Supplier[]> DecryptSuppliers(Supplier[] suppliers, bool logDataAccess)
        {
            if (suppliers == null)
            {
                return null;
            }

            if (!suppliers.Any(c => !string.IsNullOrWhiteSpace(c.NameHash)))
            {
                return suppliers;
            }

            var localSettings = GetLocalSettings();
            var customersDecrypted = new List<Supplier>();
            var logAccess = new List<DataProtetionAccessLog>();

            string currentDeviceKey = string.Empty;
            int currentDeviceId = -1;

            foreach (var supplier in suppliers.Where(c => !string.IsNullOrWhiteSpace(c.NameHash))
                .OrderBy(c => c.DeviceId))
            {
                if (currentDeviceId != supplier.DeviceId && !localSettings.Devices.TryGetValue(supplier.DeviceId, out currentDeviceKey))
                {
                    continue;
                }

                currentDeviceId = supplier.DeviceId;


                // The indexer finds the same key as currentDeviceKey, because currentDeviceId only
                // ever holds a device whose lookup succeeded.
                supplier.Name = CryptoString.Decrypt(supplier.Name, localSettings.Devices[supplier.DeviceId]);
                supplier.FullAddress = CryptoString.Decrypt(supplier.FullAddress, localSettings.Devices[supplier.DeviceId]);
                supplier.SupplierTaxID = CryptoString.Decrypt(supplier.SupplierTaxID, localSettings.Devices[supplier.DeviceId]);

                // A connection is opened and disposed for each supplier, so n suppliers cause n
                // address queries plus up to n zip code queries.
                using (var connection = InitConnection(false, false))
                {
                    // The address is always reloaded by AddressId and AddressDeviceId, replacing
                    // any attached value. No matching row leaves Address null, and the supplier is
                    // still kept.
                    supplier.Address = await connection.QueryFirstOrDefaultAsync<Address>(@"SELECT * FROM Address WHERE Id=@AddressId AND DeviceId=@AddressDeviceId;", new { supplier.AddressId, supplier.AddressDeviceId }).ConfigureAwait(false);


                    if (supplier.Address != null)
                    {
                        // When the address's device has no key, continue skips the rest of this
                        // iteration. The supplier, already decrypted in place, is left out of the
                        // result and gets no log row.
                        if (!localSettings.Devices.TryGetValue(supplier.Address.DeviceId, out string addressKey))
                        {
                            continue;
                        }

                        if (!string.IsNullOrWhiteSpace(supplier.Address.ZipCodeIdEcp))
                        {
                            // The decrypted zip code id is sent as the Id parameter without being
                            // parsed into a number; when no encrypted id is stored, the plain
                            // ZipCodeId is used instead.
                            supplier.Address.ZipCode = await connection.QueryFirstOrDefaultAsync<ZipCode>(@"SELECT * FROM ZipCode WHERE Id=@Id;", new { Id = CryptoString.Decrypt(supplier.Address.ZipCodeIdEcp, addressKey) }).ConfigureAwait(false);
                        }
                        else
                        {
                            supplier.Address.ZipCode = await connection.QueryFirstOrDefaultAsync<ZipCode>(@"SELECT * FROM ZipCode WHERE Id=@ZipCodeId;", new { supplier.Address.ZipCodeId }).ConfigureAwait(false);
                        }

                        supplier.Address.DetailAddress = CryptoString.Decrypt(supplier.Address.DetailAddress, addressKey);
                    }
                }

                customersDecrypted.Add(supplier);

                if (logDataAccess)
                {
                    logAccess.Add(new DataProtetionAccessLog()
                    {
                        SupplierId = supplier.Id,
                        SupplierDeviceId = supplier.DeviceId,
                        UserId = cacheService.CurrentUser.UserId,
                        SystemEntryDate = DateTime.Now
                    });
                }
            }

            // Logging happens once after the loop, only when it was requested and at least one
            // supplier reached the end of its iteration.
            if (logAccess.Count > 0)
            {
                using (var connection = InitConnection(false, false))
                {
                    await connection.ExecuteAsync(@"INSERT INTO DataProtetionAccessLog (SupplierId,SupplierDeviceId,UserId,SystemEntryDate) 
VALUES (@SupplierId,@SupplierDeviceId,@UserId,@SystemEntryDate);", logAccess).ConfigureAwait(false);

                }
            }

            return customersDecrypted.ToArray();
        }


        /// <summary>
        /// Same selection and ordering as the async overload, but it decrypts only the three
        /// supplier fields: no address or zip code is loaded and nothing is logged. Suppliers
        /// without a NameHash or a device key are dropped from the returned array.
        /// </summary>
        public Supplier[] DecryptSuppliers(Supplier[] suppliers)
        {
            if (suppliers == null)
            {
                return null;
            }

            if (!suppliers.Any(c => !string.IsNullOrWhiteSpace(c.NameHash)))
            {
                return suppliers;
            }

            var localSettings = GetLocalSettings();
            var customersDecrypted = new List<Supplier>();

            string currentDeviceKey = string.Empty;
            int currentDeviceId = -1;

            foreach (var supplier in suppliers.Where(c => !string.IsNullOrWhiteSpace(c.NameHash))
                .OrderBy(c => c.DeviceId))
            {
                if (currentDeviceId != supplier.DeviceId && !localSettings.Devices.TryGetValue(supplier.DeviceId, out currentDeviceKey))
                {
                    continue;
                }

                currentDeviceId = supplier.DeviceId;

                supplier.Name = CryptoString.Decrypt(supplier.Name, currentDeviceKey);
                supplier.FullAddress = CryptoString.Decrypt(supplier.FullAddress, currentDeviceKey);
                supplier.SupplierTaxID = CryptoString.Decrypt(supplier.SupplierTaxID, currentDeviceKey);
                customersDecrypted.Add(supplier);
            }


            return customersDecrypted.ToArray();
        }


        /// <summary>
        /// Single-supplier form of the async overload, without logging. It returns the supplier as
        /// given when it is null, has no NameHash, or its device has no key. Otherwise it decrypts
        /// the three fields and reloads the address; if the address's device has a key, it also
        /// loads the zip code and decrypts the detail address.
        /// </summary>
        private Supplier DecryptSupplier(Supplier supplier)
        {
            if (supplier == null || string.IsNullOrWhiteSpace(supplier.NameHash))
            {
                return supplier;
            }

            var localSettings = GetLocalSettings();

            if (!localSettings.Devices.TryGetValue(supplier.DeviceId, out string currentDeviceKey))
            {
                return supplier;
            }

            supplier.Name = CryptoString.Decrypt(supplier.Name, currentDeviceKey);
            supplier.FullAddress = CryptoString.Decrypt(supplier.FullAddress, currentDeviceKey);
            supplier.SupplierTaxID = CryptoString.Decrypt(supplier.SupplierTaxID, currentDeviceKey);

            using (var connection = InitConnection(false, false))
            {
                supplier.Address = connection.QueryFirstOrDefault<Address>(@"SELECT * FROM Address WHERE Id=@AddressId AND DeviceId=@AddressDeviceId;", new { supplier.AddressId, supplier.AddressDeviceId });

                // The supplier fields are already decrypted here, so both early returns still hand
                // back a decrypted supplier; only the address part is left null or encrypted.
                if (supplier.Address == null)
                {
                    return supplier;
                }

                if (!localSettings.Devices.TryGetValue(supplier.Address.DeviceId, out string addressKey))
                {
                    return supplier;
                }

                if (!string.IsNullOrWhiteSpace(supplier.Address.ZipCodeIdEcp))
                {
                    supplier.Address.ZipCode = connection.QueryFirstOrDefault<ZipCode>(@"SELECT * FROM ZipCode WHERE Id=@Id;", new { Id = CryptoString.Decrypt(supplier.Address.ZipCodeIdEcp, addressKey) });
                }
                else
                {
                    supplier.Address.ZipCode = connection.QueryFirstOrDefault<ZipCode>(@"SELECT * FROM ZipCode WHERE Id=@ZipCodeId;", new { supplier.Address.ZipCodeId });
                }

                supplier.Address.DetailAddress = CryptoString.Decrypt(supplier.Address.DetailAddress, addressKey);
            }

            return supplier;
        }
    }
}
