/*
 * Encrypts personal data stored in the database and in single model objects. Each record's
 * DeviceId picks its key from the Devices map in the local settings. Before encrypting, short
 * prefixes or whole values are stored as hashes, so rows stay searchable without decrypting.
 * EncryptPrivateDataAsync works through the customer, address, contact, supplier, document,
 * pending-document and loyalty tables until no row is left without a hash. The EncryptXxxData
 * methods apply the same rules to one object before it is saved, and return null when no key can
 * be found.
 */
using Dapper;
using EvneZo.Extensions;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Resources.Strings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;

namespace EvneZo.Services.Database
{
	public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
	{

		/// <summary>
		/// Runs synchronously despite its name and returns true only after every batch has been
		/// written. Returns false on an empty device map, an unknown DeviceId or a failed write.
		/// Batches committed before a failure stay committed, so a later call resumes from the rows
		/// that still have no hash.
		/// </summary>
		public bool EncryptPrivateDataAsync()
		{
			// In training mode nothing is encrypted and the call reports success.
			if (IntrainingMode)
				return true;

			LocalSettings localSettings = GetLocalSettings();
			// With no device keys at all, no record could be encrypted, so the method fails before
			// opening a connection.
			if (localSettings.Devices.Count <= 0)
				return false;

			using (DbConnection dbConnection = InitConnection())
			{
				IEnumerable<Customer> customers = null;
				// Each pass takes the next ten customers whose TaxRegistrationNumberHash is NULL.
				// Once a pass commits, those rows carry a hash and drop out of the filter, so the
				// next pass sees the following ten. The loop ends when the customer query returns
				// nothing.
				do
				{
					customers = dbConnection.Query<Customer>("SELECT Id,DeviceId,Name,TaxRegistrationNumber,TaxRegistrationNumberHash FROM Customer WHERE TaxRegistrationNumberHash IS NULL ORDER BY Id,DeviceId LIMIT 10;");
					// The join reuses the exact customer subquery, with the same filter, order and
					// limit. That makes these the billing addresses of the same ten customers
					// loaded above.
					IEnumerable<Address> addresses = dbConnection.Query<Address>("SELECT a.Id, a.DeviceId, a.DetailAddress, a.ZipCodeId FROM Address a INNER JOIN( SELECT BillingAddressId, BillingAddressDeviceId FROM Customer WHERE TaxRegistrationNumberHash IS NULL ORDER BY Id,DeviceId LIMIT 10) c ON c.BillingAddressId = a.Id AND c.BillingAddressDeviceId = a.DeviceId;");
					// Same subquery as the address join, so these are the contacts of the current
					// ten customers.
					IEnumerable<Contact> contacts = dbConnection.Query<Contact>("SELECT a.Id, a.DeviceId, a.Name, a.Telephone, a.MobilePhone, a.Fax, a.Email, a.Website FROM Contact a INNER JOIN( SELECT ContactId, ContactDeviceId FROM Customer WHERE TaxRegistrationNumberHash IS NULL ORDER BY Id,DeviceId LIMIT 10) c ON c.ContactId = a.Id AND c.ContactDeviceId = a.DeviceId;");

					// Suppliers and both document tables have no LIMIT, so the first pass loads
					// all of their unhashed rows. After that pass commits, later passes find none.
					IEnumerable<Supplier> suppliers = dbConnection.Query<Supplier>("SELECT s.Id,s.DeviceId,s.Name,s.SupplierTaxID,s.NameHash,s.SupplierTaxIDHash FROM Supplier s WHERE s.NameHash IS NULL;");

					IEnumerable<DocumentHeader> documentHeaders = dbConnection.Query<DocumentHeader>("SELECT dh.Id,dh.DeviceId,dh.CustomerName,dh.CustomerTaxID,dh.CustomerAddress FROM DocumentHeader dh WHERE dh.CustomerTaxIDHash IS NULL;");
					IEnumerable<DocumentHeader> pendingDocumentHeaders = dbConnection.Query<DocumentHeader>("SELECT dh.Id,dh.DeviceId,dh.CustomerName,dh.CustomerTaxID FROM PendingDocumentHeader dh WHERE dh.CustomerTaxIDHash IS NULL;");

					List<Customer> customerToUpdate = new List<Customer>();
					List<Address> addressToUpdate = new List<Address>();
					List<Contact> contactToUpdate = new List<Contact>();
					List<Supplier> supplierToUpdate = new List<Supplier>();
					List<DocumentHeader> documentHeaderToUpdate = new List<DocumentHeader>();
					List<DocumentHeader> pendingDocumentHeaderToUpdate = new List<DocumentHeader>();

					// The key lookup is cached across consecutive rows with the same DeviceId.
					// Starting at -1 forces a lookup on the first row.
					int lastDeviceId = -1;
					string lastDeviceIdEncryptionKey = string.Empty;
					if (customers != null && customers.Any())
					{
						// Rows are re-sorted by DeviceId so equal devices are adjacent and the
						// dictionary is read once per run. For example, devices 2,1,2 become 1,2,2
						// and need two lookups instead of three.
						foreach (Customer customer in customers.OrderBy(c => c.DeviceId))
						{
							// The lookup runs only when the device changes. If the key is missing,
							// the whole method stops, and nothing from this pass has been written
							// yet.
							if (lastDeviceId != customer.DeviceId && !localSettings.Devices.TryGetValue(customer.DeviceId, out lastDeviceIdEncryptionKey))
							{
								log.LogInfo($"Found customer deviceId not in devices list: {customer.Id},{customer.DeviceId};");
								return false;
							}
							lastDeviceId = customer.DeviceId;
							// Only the first three characters of the tax number are hashed, so the
							// column can match on that prefix. For example, "123456789" is stored
							// as the hash of "123". Substring(0, 3) requires the value to have at
							// least three characters.
							customer.TaxRegistrationNumberHash = CryptoString.HashText(customer.TaxRegistrationNumber.Substring(0, 3));
							// The name hash covers only the text before the first space. For
							// example, "Ana Silva" hashes "Ana".
							customer.NameHash = CryptoString.HashText(customer.Name.Split(' ')[0]);
							// Hashes are taken from the plain values first, because these two
							// lines overwrite the plain values with ciphertext.
							customer.TaxRegistrationNumber = CryptoString.Encrypt(customer.TaxRegistrationNumber, lastDeviceIdEncryptionKey);
							customer.Name = CryptoString.Encrypt(customer.Name, lastDeviceIdEncryptionKey);
							customerToUpdate.Add(customer);
						}
					}

					if (addresses != null && addresses.Any())
					{
						// The cache is reset for each table, because the key held in
						// lastDeviceIdEncryptionKey belongs to the device of the previous table's
						// last row.
						lastDeviceId = -1;
						foreach (Address address in addresses.OrderBy(c => c.DeviceId))
						{
							if (lastDeviceId != address.DeviceId && !localSettings.Devices.TryGetValue(address.DeviceId, out lastDeviceIdEncryptionKey))
							{
								log.LogInfo($"Found address deviceId not in devices list: {address.Id},{address.DeviceId};");
								return false;
							}
							lastDeviceId = address.DeviceId;
							// A ZipCodeId above 1 is encrypted as text into ZipCodeIdEcp. For
							// example, 57 becomes Encrypt("57", key). The address UPDATE then sets
							// ZipCodeId to 1 for every row. For ids of 1 or less, ZipCodeIdEcp
							// keeps the model's value, since the query does not select that
							// column.
							if (address.ZipCodeId > 1)
								address.ZipCodeIdEcp = CryptoString.Encrypt($"{address.ZipCodeId}", lastDeviceIdEncryptionKey);
							// Blank detail addresses are written back unchanged, but the UPDATE
							// still sets DetailAddressEcp to 1.
							if (!string.IsNullOrWhiteSpace(address.DetailAddress))
								address.DetailAddress = CryptoString.Encrypt(address.DetailAddress, lastDeviceIdEncryptionKey);
							addressToUpdate.Add(address);
						}
					}

					if (contacts != null && contacts.Any())
					{
						lastDeviceId = -1;
						foreach (Contact contact in contacts.OrderBy(c => c.DeviceId))
						{
							if (lastDeviceId != contact.DeviceId && !localSettings.Devices.TryGetValue(contact.DeviceId, out lastDeviceIdEncryptionKey))
							{
								log.LogInfo($"Found contact deviceId not in devices list: {contact.Id},{contact.DeviceId};");
								return false;
							}
							lastDeviceId = contact.DeviceId;
							// Each contact field is encrypted only when it has text, so empty or
							// whitespace fields remain plain in the row.
							if (!string.IsNullOrWhiteSpace(contact.Email))
								contact.Email = CryptoString.Encrypt(contact.Email, lastDeviceIdEncryptionKey);
							if (!string.IsNullOrWhiteSpace(contact.Fax))
								contact.Fax = CryptoString.Encrypt(contact.Fax, lastDeviceIdEncryptionKey);
							if (!string.IsNullOrWhiteSpace(contact.MobilePhone))
								contact.MobilePhone = CryptoString.Encrypt(contact.MobilePhone, lastDeviceIdEncryptionKey);
							if (!string.IsNullOrWhiteSpace(contact.Name))
								contact.Name = CryptoString.Encrypt(contact.Name, lastDeviceIdEncryptionKey);
							if (!string.IsNullOrWhiteSpace(contact.Telephone))
								contact.Telephone = CryptoString.Encrypt(contact.Telephone, lastDeviceIdEncryptionKey);
							if (!string.IsNullOrWhiteSpace(contact.Website))
								contact.Website = CryptoString.Encrypt(contact.Website, lastDeviceIdEncryptionKey);
							contactToUpdate.Add(contact);
						}
					}

					if (suppliers != null && suppliers.Any())
					{
						lastDeviceId = -1;
						foreach (Supplier supplier in suppliers.OrderBy(c => c.DeviceId))
						{
							if (lastDeviceId != supplier.DeviceId && !localSettings.Devices.TryGetValue(supplier.DeviceId, out lastDeviceIdEncryptionKey))
							{
								log.LogInfo($"Found supplier deviceId not in devices list: {supplier.Id},{supplier.DeviceId};");
								return false;
							}
							lastDeviceId = supplier.DeviceId;
							// Same prefix and first-word hashing as customers, applied to supplier
							// tax ID and name.
							supplier.SupplierTaxIDHash = CryptoString.HashText(supplier.SupplierTaxID.Substring(0, 3));
							supplier.NameHash = CryptoString.HashText(supplier.Name.Split(' ')[0]);
							supplier.SupplierTaxID = CryptoString.Encrypt(supplier.SupplierTaxID, lastDeviceIdEncryptionKey);
							supplier.Name = CryptoString.Encrypt(supplier.Name, lastDeviceIdEncryptionKey);
							supplierToUpdate.Add(supplier);
						}
					}

					if (documentHeaders != null && documentHeaders.Any())
					{
						lastDeviceId = -1;
						foreach (DocumentHeader documentHeader in documentHeaders.OrderBy(c => c.DeviceId))
						{
							if (lastDeviceId != documentHeader.DeviceId && !localSettings.Devices.TryGetValue(documentHeader.DeviceId, out lastDeviceIdEncryptionKey))
							{
								log.LogInfo($"Found document deviceId not in devices list: {documentHeader.Id},{documentHeader.DeviceId};");
								return false;
							}
							lastDeviceId = documentHeader.DeviceId;
							// Document headers get the same customer tax ID prefix hash and
							// first-word name hash. CustomerAddress is encrypted but not hashed.
							documentHeader.CustomerTaxIDHash = CryptoString.HashText(documentHeader.CustomerTaxID.Substring(0, 3));
							documentHeader.CustomerNameHash = CryptoString.HashText(documentHeader.CustomerName.Split(' ')[0]);
							documentHeader.CustomerTaxID = CryptoString.Encrypt(documentHeader.CustomerTaxID, lastDeviceIdEncryptionKey);
							documentHeader.CustomerName = CryptoString.Encrypt(documentHeader.CustomerName, lastDeviceIdEncryptionKey);
							documentHeader.CustomerAddress = CryptoString.Encrypt(documentHeader.CustomerAddress, lastDeviceIdEncryptionKey);
							documentHeaderToUpdate.Add(documentHeader);
						}
					}

					if (pendingDocumentHeaders != null && pendingDocumentHeaders.Any())
					{
						lastDeviceId = -1;
						foreach (DocumentHeader pendingDocumentHeader in pendingDocumentHeaders.OrderBy(c => c.DeviceId))
						{
							if (lastDeviceId != pendingDocumentHeader.DeviceId && !localSettings.Devices.TryGetValue(pendingDocumentHeader.DeviceId, out lastDeviceIdEncryptionKey))
							{
								log.LogInfo($"Found work document deviceId not in devices list: {pendingDocumentHeader.Id},{pendingDocumentHeader.DeviceId};");
								return false;
							}
							// Pending headers are handled like document headers, except that
							// CustomerAddress is neither selected nor encrypted here.
							pendingDocumentHeader.CustomerTaxIDHash = CryptoString.HashText(pendingDocumentHeader.CustomerTaxID.Substring(0, 3));
							pendingDocumentHeader.CustomerNameHash = CryptoString.HashText(pendingDocumentHeader.CustomerName.Split(' ')[0]);
							pendingDocumentHeader.CustomerTaxID = CryptoString.Encrypt(pendingDocumentHeader.CustomerTaxID, lastDeviceIdEncryptionKey);
							pendingDocumentHeader.CustomerName = CryptoString.Encrypt(pendingDocumentHeader.CustomerName, lastDeviceIdEncryptionKey);
							pendingDocumentHeaderToUpdate.Add(pendingDocumentHeader);
						}
					}

					// Dapper opens and closes a closed connection around each Query.
					// BeginTransaction, though, needs the connection open itself.
					if (dbConnection.State == ConnectionState.Closed)
						dbConnection.Open();

					// All six table updates of one pass commit or roll back together. A failure
					// therefore never leaves a customer encrypted while its address or contact
					// stays plain.
					using (DbTransaction transaction = dbConnection.BeginTransaction())
					{
						try
						{
							// Passing a list to Execute runs the statement once per element,
							// binding @Id, @DeviceId and the other parameters from each object's
							// properties. MarkToUpdate and LastUpdateDate are set only for
							// customers.
							if (customerToUpdate.Count > 0)
								dbConnection.Execute("UPDATE Customer SET Name=@Name,TaxRegistrationNumber=@TaxRegistrationNumber,TaxRegistrationNumberHash=@TaxRegistrationNumberHash,NameHash=@NameHash,MarkToUpdate=1,LastUpdateDate=CURRENT_TIMESTAMP WHERE Id=@Id AND DeviceId=@DeviceId;", customerToUpdate, transaction);

							if (addressToUpdate.Count > 0)
								dbConnection.Execute("UPDATE Address SET DetailAddress=@DetailAddress,DetailAddressEcp=1,ZipCodeId=1,ZipCodeIdEcp=@ZipCodeIdEcp WHERE Id=@Id AND DeviceId=@DeviceId;", addressToUpdate, transaction);

							if (contactToUpdate.Count > 0)
								dbConnection.Execute("UPDATE Contact SET Name=@Name,Telephone=@Telephone,MobilePhone=@MobilePhone,Fax=@Fax,Email=@Email,Website=@Website WHERE Id=@Id AND DeviceId=@DeviceId;", contactToUpdate, transaction);

							if (supplierToUpdate.Count > 0)
								dbConnection.Execute("UPDATE Supplier SET Name=@Name,SupplierTaxID=@SupplierTaxID,SupplierTaxIDHash=@SupplierTaxIDHash,NameHash=@NameHash WHERE Id=@Id AND DeviceId=@DeviceId;", supplierToUpdate, transaction);

							if (documentHeaderToUpdate.Count > 0)
								dbConnection.Execute("UPDATE DocumentHeader SET CustomerName=@CustomerName,CustomerNameHash=@CustomerNameHash,CustomerTaxID=@CustomerTaxID,CustomerTaxIDHash=@CustomerTaxIDHash,CustomerAddress=@CustomerAddress WHERE Id=@Id AND DeviceId=@DeviceId;", documentHeaderToUpdate, transaction);

							if (pendingDocumentHeaderToUpdate.Count > 0)
								dbConnection.Execute("UPDATE PendingDocumentHeader SET CustomerName=@CustomerName,CustomerNameHash=@CustomerNameHash,CustomerTaxID=@CustomerTaxID,CustomerTaxIDHash=@CustomerTaxIDHash WHERE Id=@Id AND DeviceId=@DeviceId;", pendingDocumentHeaderToUpdate, transaction);
						}
						catch (Exception ex)
						{
							log.LogException(ex);
							transaction.Rollback();
							return false;
						}

						transaction.Commit();
					}

				} while (customers != null && customers.Any());


				// The second phase handles loyalty customers in batches of ten, using NameHash IS
				// NULL as the pending marker. It does not depend on the customer phase beyond
				// sharing the connection and device map.
				IEnumerable<LoyaltyCustomer> loyaltyCustomers = null;
				do
				{
					loyaltyCustomers = dbConnection.Query<LoyaltyCustomer>("SELECT Id,DeviceId,Email,AddressDetail,MobilePhone,Name,Phone,TaxNumber,ZipCode,ZipCode,ZipCodeLocality FROM LoyaltyCustomer WHERE NameHash IS NULL ORDER BY Id,DeviceId LIMIT 10;");
					List<LoyaltyCustomer> loyaltyCustomerToUpdate = new List<LoyaltyCustomer>();
					if (loyaltyCustomers != null && loyaltyCustomers.Any())
					{
						// The key cache is declared inside the batch, so each batch starts with
						// fresh lookups.
						string lastDeviceIdEncryptionKey = string.Empty;
						int lastDeviceId = -1;
						foreach (LoyaltyCustomer loyaltyCustomer in loyaltyCustomers.OrderBy(c => c.DeviceId))
						{
							if (lastDeviceId != loyaltyCustomer.DeviceId && !localSettings.Devices.TryGetValue(loyaltyCustomer.DeviceId, out lastDeviceIdEncryptionKey))
							{
								log.LogInfo($"Found loyaltyCustomer deviceId not in devices list: {loyaltyCustomer.Id},{loyaltyCustomer.DeviceId};");
								return false;
							}
							lastDeviceId = loyaltyCustomer.DeviceId;
							// A blank name is replaced by the localized "unknown" text before
							// hashing. This guarantees the name hash and the NULL filter can
							// change for every row, so the loop cannot select the same row
							// forever.
							if (string.IsNullOrWhiteSpace(loyaltyCustomer.Name))
								loyaltyCustomer.Name = AppResources.Unknown;
							// Email, address detail, zip code and locality are hashed in full.
							// Mobile phone, phone and tax number hash only their first three
							// characters. SafeSubstring is used for those, whereas customers,
							// suppliers and documents use Substring.
							loyaltyCustomer.EmailHash = CryptoString.HashText(loyaltyCustomer.Email);
							loyaltyCustomer.AddressDetailHash = CryptoString.HashText(loyaltyCustomer.AddressDetail);
							loyaltyCustomer.MobilePhoneHash = CryptoString.HashText(loyaltyCustomer.MobilePhone.SafeSubstring(0, 3));
							loyaltyCustomer.NameHash = CryptoString.HashText(loyaltyCustomer.Name.Split(' ')[0]);
							loyaltyCustomer.PhoneHash = CryptoString.HashText(loyaltyCustomer.Phone.SafeSubstring(0, 3));
							loyaltyCustomer.TaxNumberHash = CryptoString.HashText(loyaltyCustomer.TaxNumber.SafeSubstring(0, 3));
							loyaltyCustomer.ZipCodeHash = CryptoString.HashText(loyaltyCustomer.ZipCode);
							loyaltyCustomer.ZipCodeLocalityHash = CryptoString.HashText(loyaltyCustomer.ZipCodeLocality);
							loyaltyCustomer.Email = CryptoString.Encrypt(loyaltyCustomer.Email, lastDeviceIdEncryptionKey);
							loyaltyCustomer.AddressDetail = CryptoString.Encrypt(loyaltyCustomer.AddressDetail, lastDeviceIdEncryptionKey);
							loyaltyCustomer.MobilePhone = CryptoString.Encrypt(loyaltyCustomer.MobilePhone, lastDeviceIdEncryptionKey);
							loyaltyCustomer.Name = CryptoString.Encrypt(loyaltyCustomer.Name, lastDeviceIdEncryptionKey);
							loyaltyCustomer.Phone = CryptoString.Encrypt(loyaltyCustomer.Phone, lastDeviceIdEncryptionKey);
							loyaltyCustomer.TaxNumber = CryptoString.Encrypt(loyaltyCustomer.TaxNumber, lastDeviceIdEncryptionKey);
							loyaltyCustomer.ZipCode = CryptoString.Encrypt(loyaltyCustomer.ZipCode, lastDeviceIdEncryptionKey);
							loyaltyCustomer.ZipCodeLocality = CryptoString.Encrypt(loyaltyCustomer.ZipCodeLocality, lastDeviceIdEncryptionKey);
							loyaltyCustomerToUpdate.Add(loyaltyCustomer);
						}
					}
					// The loyalty update runs without an explicit transaction. On failure it logs
					// and returns false, and the rows updated in earlier batches stay encrypted.
					try
					{
						if (loyaltyCustomerToUpdate.Count > 0)
							dbConnection.Execute(string.Concat("UPDATE LoyaltyCustomer SET \r\nEmail=@Email,AddressDetail=@AddressDetail,AddressDetailHash=@AddressDetailHash,MobilePhone=@MobilePhone,MobilePhoneHash=@MobilePhoneHash, \r\nName=@Name,NameHash=@NameHash,Phone=@Phone,PhoneHash=@PhoneHash,TaxNumber=@TaxNumber,TaxNumberHash=@TaxNumberHash,\r\nZipCode=@ZipCode,ZipCodeHash=@ZipCodeHash,ZipCodeLocality=@ZipCodeLocality,ZipCodeLocalityHash=@ZipCodeLocalityHash \r\nWHERE Id=@Id AND DeviceId=@DeviceId;"), loyaltyCustomerToUpdate);
					}
					catch (Exception ex)
					{
						log.LogException(ex);
						return false;
					}
				} while (loyaltyCustomers != null && loyaltyCustomers.Any());
				// Reached only when both phases have found no more rows to process.
				return true;
			}
		}

		/// <summary>
		/// Encrypts one customer object in memory and writes nothing to the database. It returns
		/// the same instance after mutating it, or null when no device key is available.
		/// </summary>
		public Customer EncryptCustomerData(Customer customer)
		{
			LocalSettings localSettings = GetLocalSettings();
			if (localSettings.Devices.Count <= 0)
				return null;

			string deviceEncryptionKey;
			// Customer, address and contact each look up the key for their own DeviceId, so they
			// may be encrypted with different keys.
			if (!localSettings.Devices.TryGetValue(customer.DeviceId, out deviceEncryptionKey))
			{
				log.LogInfo($"Found customer deviceId not in devices list: {customer.Id},{customer.DeviceId};");
				return null;
			}

			// Uses the same three-character tax prefix and first-word name hashing as the bulk
			// customer pass, so hashes from both paths match.
			customer.TaxRegistrationNumberHash = CryptoString.HashText(customer.TaxRegistrationNumber.Substring(0, 3));
			customer.NameHash = CryptoString.HashText(customer.Name.Split(' ')[0]);
			customer.TaxRegistrationNumber = CryptoString.Encrypt(customer.TaxRegistrationNumber, deviceEncryptionKey);
			customer.Name = CryptoString.Encrypt(customer.Name, deviceEncryptionKey);

			// If the address or contact device is unknown, the method returns null. Fields already
			// encrypted on the customer object stay encrypted.
			if (customer.Address != null)
			{
				if (!localSettings.Devices.TryGetValue(customer.Address.DeviceId, out deviceEncryptionKey))
				{
					log.LogInfo($"Found address deviceId not in devices list: {customer.Address.Id},{customer.Address.DeviceId};");
					return null;
				}
				// The address is encrypted unconditionally. DetailAddressEcp is set only when the
				// resulting value is not blank.
				customer.Address.DetailAddress = CryptoString.Encrypt(customer.Address.DetailAddress, deviceEncryptionKey);
				if (!string.IsNullOrWhiteSpace(customer.Address.DetailAddress))
					customer.Address.DetailAddressEcp = true;
			}

			if (customer.Contact != null)
			{
				if (!localSettings.Devices.TryGetValue(customer.Contact.DeviceId, out deviceEncryptionKey))
				{
					log.LogInfo($"Found contact deviceId not in devices list: {customer.Contact.Id},{customer.Contact.DeviceId};");
					return null;
				}
				// Unlike the bulk pass, all six contact fields are passed to Encrypt whether or
				// not they are blank.
				customer.Contact.Email = CryptoString.Encrypt(customer.Contact.Email, deviceEncryptionKey);
				customer.Contact.Fax = CryptoString.Encrypt(customer.Contact.Fax, deviceEncryptionKey);
				customer.Contact.MobilePhone = CryptoString.Encrypt(customer.Contact.MobilePhone, deviceEncryptionKey);
				customer.Contact.Name = CryptoString.Encrypt(customer.Contact.Name, deviceEncryptionKey);
				customer.Contact.Telephone = CryptoString.Encrypt(customer.Contact.Telephone, deviceEncryptionKey);
				customer.Contact.Website = CryptoString.Encrypt(customer.Contact.Website, deviceEncryptionKey);
			}
			return customer;
		}

		/// <summary>
		/// Applies the bulk loyalty rules to one object: the blank-name replacement, full hashes of
		/// email, address, zip and locality, and three-character hashes of phones and tax number.
		/// Returns the mutated instance, or null when no key is found.
		/// </summary>
		public LoyaltyCustomer EncryptLoyaltyCustomerData(LoyaltyCustomer loyaltyCustomer)
		{
			LocalSettings localSettings = GetLocalSettings();
			if (localSettings.Devices.Count <= 0)
				return null;

			string deviceEncryptionKey;
			if (!localSettings.Devices.TryGetValue(loyaltyCustomer.DeviceId, out deviceEncryptionKey))
			{
				log.LogInfo($"Found loyalty customer deviceId not in devices list: {loyaltyCustomer.Id},{loyaltyCustomer.DeviceId};");
				return null;
			}
			// The placeholder name must be set before NameHash is computed, so the hash matches
			// what the bulk pass would store.
			if (string.IsNullOrWhiteSpace(loyaltyCustomer.Name))
				loyaltyCustomer.Name = AppResources.Unknown;
			loyaltyCustomer.EmailHash = CryptoString.HashText(loyaltyCustomer.Email);
			loyaltyCustomer.AddressDetailHash = CryptoString.HashText(loyaltyCustomer.AddressDetail);
			loyaltyCustomer.MobilePhoneHash = CryptoString.HashText(loyaltyCustomer.MobilePhone.SafeSubstring(0, 3));
			loyaltyCustomer.NameHash = CryptoString.HashText(loyaltyCustomer.Name.Split(' ')[0]);
			loyaltyCustomer.PhoneHash = CryptoString.HashText(loyaltyCustomer.Phone.SafeSubstring(0, 3));
			loyaltyCustomer.TaxNumberHash = CryptoString.HashText(loyaltyCustomer.TaxNumber.SafeSubstring(0, 3));
			loyaltyCustomer.ZipCodeHash = CryptoString.HashText(loyaltyCustomer.ZipCode);
			loyaltyCustomer.ZipCodeLocalityHash = CryptoString.HashText(loyaltyCustomer.ZipCodeLocality);
			loyaltyCustomer.Email = CryptoString.Encrypt(loyaltyCustomer.Email, deviceEncryptionKey);
			loyaltyCustomer.AddressDetail = CryptoString.Encrypt(loyaltyCustomer.AddressDetail, deviceEncryptionKey);
			loyaltyCustomer.MobilePhone = CryptoString.Encrypt(loyaltyCustomer.MobilePhone, deviceEncryptionKey);
			loyaltyCustomer.Name = CryptoString.Encrypt(loyaltyCustomer.Name, deviceEncryptionKey);
			loyaltyCustomer.Phone = CryptoString.Encrypt(loyaltyCustomer.Phone, deviceEncryptionKey);
			loyaltyCustomer.TaxNumber = CryptoString.Encrypt(loyaltyCustomer.TaxNumber, deviceEncryptionKey);
			loyaltyCustomer.ZipCode = CryptoString.Encrypt(loyaltyCustomer.ZipCode, deviceEncryptionKey);
			loyaltyCustomer.ZipCodeLocality = CryptoString.Encrypt(loyaltyCustomer.ZipCodeLocality, deviceEncryptionKey);
			return loyaltyCustomer;
		}

		/// <summary>
		/// Encrypts one supplier and, when present, its address, each with the key of its own
		/// DeviceId. Returns null as soon as a key lookup fails.
		/// </summary>
		public Supplier EncryptSupplierData(Supplier supplier)
		{
			LocalSettings localSettings = GetLocalSettings();
			if (localSettings.Devices.Count <= 0)
				return null;

			string deviceEncryptionKey;
			if (!localSettings.Devices.TryGetValue(supplier.DeviceId, out deviceEncryptionKey))
			{
				log.LogInfo($"Found customer deviceId not in devices list: {supplier.Id},{supplier.DeviceId};");
				return null;
			}

			supplier.SupplierTaxIDHash = CryptoString.HashText(supplier.SupplierTaxID.Substring(0, 3));
			supplier.NameHash = CryptoString.HashText(supplier.Name.Split(' ')[0]);
			supplier.SupplierTaxID = CryptoString.Encrypt(supplier.SupplierTaxID, deviceEncryptionKey);
			supplier.Name = CryptoString.Encrypt(supplier.Name, deviceEncryptionKey);

			if (supplier.Address != null)
			{
				if (!localSettings.Devices.TryGetValue(supplier.Address.DeviceId, out deviceEncryptionKey))
				{
					log.LogInfo($"Found address deviceId not in devices list: {supplier.Address.Id},{supplier.Address.DeviceId};");
					return null;
				}
				supplier.Address.DetailAddress = CryptoString.Encrypt(supplier.Address.DetailAddress, deviceEncryptionKey);
				// Here DetailAddressEcp is set whenever an address is present, without checking
				// the encrypted value as the customer version does.
				supplier.Address.DetailAddressEcp = true;
			}
			return supplier;
		}

		/// <summary>
		/// Encrypts each supplier in order with the single-item overload. The result has one entry
		/// per input, and an entry is null wherever that supplier's key lookup failed.
		/// </summary>
		public Supplier[] EncryptSupplierData(Supplier[] suppliers)
		{
			List<Supplier> newSuppliers = [];
			foreach (Supplier supplier in suppliers)
				newSuppliers.Add(EncryptSupplierData(supplier));
			return [.. newSuppliers];
		}

		/// <summary>
		/// Applies the bulk document-header rules to one header: tax ID prefix hash, first-word
		/// name hash, and encryption of tax ID, name and address. Returns the same mutated
		/// instance, or null if the device key is missing.
		/// </summary>
		public DocumentHeader EncryptDocumentData(DocumentHeader doc)
		{
			LocalSettings localSettings = GetLocalSettings();
			if (localSettings.Devices.Count <= 0)
				return null;

			string deviceEncryptionKey;
			if (!localSettings.Devices.TryGetValue(doc.DeviceId, out deviceEncryptionKey))
			{
				log.LogInfo(string.Format(CultureInfo.CurrentCulture, "Found document deviceId not in devices list: {0}, {1};", doc.Id, doc.DeviceId));
				return null;
			}

			// As elsewhere, hashes are taken before encryption replaces the plain values, and the
			// tax ID needs at least three characters.
			doc.CustomerTaxIDHash = CryptoString.HashText(doc.CustomerTaxID.Substring(0, 3));
			doc.CustomerNameHash = CryptoString.HashText(doc.CustomerName.Split(' ')[0]);
			doc.CustomerTaxID = CryptoString.Encrypt(doc.CustomerTaxID, deviceEncryptionKey);
			doc.CustomerName = CryptoString.Encrypt(doc.CustomerName, deviceEncryptionKey);
			doc.CustomerAddress = CryptoString.Encrypt(doc.CustomerAddress, deviceEncryptionKey);
			return doc;
		}
	}
}
