/*
 * Stores loyalty data, builds search clauses for loyalty lists, and reads the rows for a SAF-T V4
 * export. Each save method inserts when the object has no Id yet, taking a new Id for the local
 * device from GetNextTableId, and otherwise updates the row keyed by DeviceId and Id. Customers
 * are written twice: first in plain form to cacheConnection when one exists, then through
 * EncryptLoyaltyCustomerData to the main connection along with hash columns. The export methods
 * open InitConnection(true), run named SQL from GetSqlCommand, and decrypt customer and supplier
 * fields with per-device keys taken from the local settings.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Common;
using Dapper;
using EvneZo.Models;
using EvneZo.Interfaces;
using EvneZo.Infrastructure;
using SaftV4 = EvneZo.Models.SaftV4;

#nullable disable

namespace EvneZo.Services.Database
{
	public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
	{
		#region LoyaltyDB
		/// <summary>
		/// Every row but the given customer's own counts.
		/// </summary>
		public bool IsCardNumberInUse(string cardNumber, int customerId, int customerDeviceId)
		{
			using DbConnection conn = InitConnection();
			// The NOT clause leaves out only the row whose Id and DeviceId both match, so a
			// customer saved again with its own card is no conflict. Ids that match no row make
			// every row with that card count, for example the Id 0 of a customer not yet saved.
			return conn.ExecuteScalar<int>("SELECT COUNT(*) FROM LoyaltyCustomer WHERE CardNumber=@cardNumber AND NOT (Id=@customerId AND DeviceId=@customerDeviceId);"
				, new { cardNumber, customerId, customerDeviceId }) > 0;
		}
		/// <summary>
		/// Any Id of 0 or below takes the insert branch. The other save methods here insert only
		/// when Id == 0.
		/// </summary>
		public void SaveCustomerLoyalty(LoyaltyCustomer customer)
		{
			using DbConnection conn = InitConnection();
			if (customer.Id > 0)
			{
				// Runs before encryption, so the cache gets plain values and no hash columns. It
				// is skipped when there is no cache connection.
				cacheConnection?.Execute("UPDATE LoyaltyCustomer SET \r\n" +
					"    AddressDetail=@AddressDetail,CardNumber=@CardNumber,DateOfBirth=@DateOfBirth,Email=@Email\r\n" +
					"    ,MobilePhone=@MobilePhone,Name=@Name,Phone=@Phone,TaxNumber=@TaxNumber\r\n" +
					"    ,TotalPoints=@TotalPoints,ZipCode=@ZipCode,ZipCodeLocality=@ZipCodeLocality \r\n" +
					"WHERE DeviceId=@DeviceId AND Id=@Id;", customer);

				// The encrypted object returned here supplies every parameter of the following
				// write, including the *Hash values used by hash-based searches.
				customer = EncryptLoyaltyCustomerData(customer);

				// DateOfCreation and OrganizationId are not in the SET list, so they keep the
				// values written at insert.
				conn.Execute("UPDATE LoyaltyCustomer SET \r\n" +
					"    AddressDetail=@AddressDetail,CardNumber=@CardNumber,DateOfBirth=@DateOfBirth,Email=@Email\r\n" +
					"    ,MobilePhone=@MobilePhone,Name=@Name,Phone=@Phone,TaxNumber=@TaxNumber\r\n" +
					"    ,TotalPoints=@TotalPoints,ZipCode=@ZipCode,ZipCodeLocality=@ZipCodeLocality\r\n" +
					"    ,EmailHash=@EmailHash,AddressDetailHash=@AddressDetailHash,MobilePhoneHash=@MobilePhoneHash\r\n" +
					"    ,NameHash=@NameHash,PhoneHash=@PhoneHash,TaxNumberHash=@TaxNumberHash,ZipCodeHash=@ZipCodeHash\r\n" +
					"    ,ZipCodeLocalityHash=@ZipCodeLocalityHash \r\n" +
					"WHERE DeviceId=@DeviceId AND Id=@Id;", customer);
			}
			else
			{
				// Get local device Id
				int localDeviceId = GetDeviceId();
				// Ids are numbered per device and table, so the pair (DeviceId, Id) is the row key
				// that every UPDATE in this class filters on.
				int localCustomerId = GetNextTableId(conn, localDeviceId, nameof(LoyaltyCustomer));
				// The key and metadata are set before both inserts so that the cache row and the
				// main row share the same (DeviceId, Id).
				customer.Id = localCustomerId;
				customer.DeviceId = localDeviceId;
				customer.DateOfCreation = DateTime.Now;
				// Reads the organization from cacheService, so that service must already have one
				// loaded or this line fails.
				customer.OrganizationId = cacheService.Organization.Id;

				// The cache row gets no DateOfCreation and no hash columns, only the plain fields
				// and the key.
				cacheConnection?.Execute("INSERT INTO LoyaltyCustomer\r\n" +
					"(AddressDetail,CardNumber,DateOfBirth,DeviceId,Email,Id,MobilePhone,Name,Phone,TaxNumber\r\n" +
					",TotalPoints,ZipCode,ZipCodeLocality,OrganizationId)\r\n" +
					"VALUES\r\n" +
					"(@AddressDetail,@CardNumber,@DateOfBirth,@DeviceId,@Email,@Id,@MobilePhone,@Name,@Phone,@TaxNumber\r\n" +
					",@TotalPoints,@ZipCode,@ZipCodeLocality,@OrganizationId);", customer);

				customer = EncryptLoyaltyCustomerData(customer);

				// Unlike the cache insert, this one also stores DateOfCreation and the hash
				// columns produced by encryption.
				conn.Execute("INSERT INTO LoyaltyCustomer \r\n" +
					"(AddressDetail,CardNumber,DateOfBirth,DateOfCreation,DeviceId,Email,Id,MobilePhone,Name,Phone,TaxNumber\r\n" +
					",TotalPoints,ZipCode,ZipCodeLocality,EmailHash,AddressDetailHash,MobilePhoneHash,NameHash,PhoneHash\r\n" +
					",TaxNumberHash,ZipCodeHash,ZipCodeLocalityHash,OrganizationId)\r\n" +
					"VALUES\r\n" +
					"(@AddressDetail,@CardNumber,@DateOfBirth,@DateOfCreation,@DeviceId,@Email,@Id,@MobilePhone,@Name,@Phone,@TaxNumber\r\n" +
					",@TotalPoints,@ZipCode,@ZipCodeLocality,@EmailHash,@AddressDetailHash,@MobilePhoneHash,@NameHash,@PhoneHash\r\n" +
					",@TaxNumberHash,@ZipCodeHash,@ZipCodeLocalityHash,@OrganizationId);", customer);
			}
		}
		/// <summary>
		/// App options follow the same insert-or-update rule but go only to the main connection.
		/// </summary>
		public void SaveLoyaltyAppOptions(LoyaltyAppOptions options)
		{
			using (DbConnection conn = InitConnection())
			{
				if (options.Id == 0)
				{
					// Get local device Id
					int localDeviceId = GetDeviceId();
					int id = GetNextTableId(conn, localDeviceId, nameof(LoyaltyAppOptions));
					options.Id = id;
					options.DeviceId = localDeviceId;

					conn.Execute("INSERT INTO LoyaltyAppOptions \r\n" +
						"(DeviceId,DocumentPrefix,Id,ShowWarningIfDocumentEmpty)\r\n" +
						"VALUES\r\n" +
						"(@DeviceId,@DocumentPrefix,@Id,@ShowWarningIfDocumentEmpty);", options);
				}
				else
				{
					conn.Execute("UPDATE LoyaltyAppOptions SET \r\n" +
						"    DocumentPrefix=@DocumentPrefix,ShowWarningIfDocumentEmpty=@ShowWarningIfDocumentEmpty \r\n" +
						"WHERE DeviceId=@DeviceId AND Id=@Id;", options);
				}
				// The _appOptions field is replaced only after Execute returns, so a failed write
				// leaves the previous options in place.
				_appOptions = options;
			}
		}
		/// <summary>
		/// Insert when Id is 0, otherwise update by DeviceId and Id. The whole settings object is
		/// written each time.
		/// </summary>
		public void SaveLoyaltyOptions(LoyaltyOptions options)
		{
			using (DbConnection conn = InitConnection())
			{
				if (options.Id == 0)
				{
					// Get local device Id
					int localDeviceId = GetDeviceId();
					int id = GetNextTableId(conn, localDeviceId, nameof(LoyaltyOptions));
					options.Id = id;
					options.DeviceId = localDeviceId;

					conn.Execute("INSERT INTO LoyaltyOptions \r\n" +
						"(BirthDateRacioDaysAfter,BirthDateRacioDaysBefore,DeviceId,DiscountInMultiplesOf,DiscountPercent\r\n" +
						",DiscountValue,Id,MinPointsToAllowDiscount,PointsRacio,PointsRacioBirthDate,RoundPointDecimals,ValidPointsInMonths)\r\n" +
						"VALUES\r\n" +
						"(@BirthDateRacioDaysAfter,@BirthDateRacioDaysBefore,@DeviceId,@DiscountInMultiplesOf,@DiscountPercent\r\n" +
						",@DiscountValue,@Id,@MinPointsToAllowDiscount,@PointsRacio,@PointsRacioBirthDate,@RoundPointDecimals,@ValidPointsInMonths);", options);
				}
				else
				{
					conn.Execute("UPDATE LoyaltyOptions SET \r\n" +
						"    BirthDateRacioDaysAfter=@BirthDateRacioDaysAfter,BirthDateRacioDaysBefore=@BirthDateRacioDaysBefore\r\n" +
						"    ,DiscountInMultiplesOf=@DiscountInMultiplesOf,DiscountPercent=@DiscountPercent,DiscountValue=@DiscountValue\r\n" +
						"    ,MinPointsToAllowDiscount=@MinPointsToAllowDiscount,PointsRacio=@PointsRacio,PointsRacioBirthDate=@PointsRacioBirthDate\r\n" +
						"    ,RoundPointDecimals=@RoundPointDecimals,ValidPointsInMonths=@ValidPointsInMonths\r\n" +
						"WHERE DeviceId=@DeviceId AND Id=@Id;", options);
				}
				// Same as _appOptions: the _options field changes only once the write has
				// succeeded.
				_options = options;
			}
		}
		/// <summary>
		/// A movement links a customer by (CustomerId, CustomerDeviceId) and a document by
		/// (DocumentId, DocumentDeviceId). It is written only to the main connection.
		/// </summary>
		public void SaveMovementLoyalty(LoyaltyMovement movement)
		{
			using DbConnection conn = InitConnection();
			if (movement.Id == 0)
			{
				// Get local device Id
				int localDeviceId = GetDeviceId();
				int id = GetNextTableId(conn, localDeviceId, nameof(LoyaltyMovement));
				movement.Id = id;
				movement.DeviceId = localDeviceId;

				conn.Execute("INSERT INTO LoyaltyMovement \r\n" +
					"(DeviceId,DocumentDeviceId,DocumentId,Id,Balance\r\n" +
					",CustomerDeviceId,CustomerId,DateOfMovement,Description,InvoiceNumber,Points,Total)\r\n" +
					"VALUES\r\n" +
					"(@DeviceId,@DocumentDeviceId,@DocumentId,@Id,@Balance\r\n" +
					",@CustomerDeviceId,@CustomerId,@DateOfMovement,@Description,@InvoiceNumber,@Points,@Total);", movement);
			}
			else
			{
				conn.Execute("UPDATE LoyaltyMovement SET \r\n" +
					"    Balance=@Balance,CustomerDeviceId=@CustomerDeviceId,CustomerId=@CustomerId\r\n" +
					"    ,DateOfMovement=@DateOfMovement,Description=@Description\r\n" +
					"    ,DocumentDeviceId=@DocumentDeviceId,DocumentId=@DocumentId\r\n" +
					"    ,InvoiceNumber=@InvoiceNumber,Points=@Points,Total=@Total \r\n" +
					"WHERE DeviceId=@DeviceId AND Id=@Id;", movement);
			}
		}
		#endregion

		#region LoyaltyDBQuery
		private static string CustomerLoyaltyMovementsSearchQuery(string sortByColumn, SortDirection sortDirection)
		{
			string query = "WHERE CustomerId=@customerId AND CustomerDeviceId=@customerDeviceId ";

			// Column names are matched case-insensitively, so "points" and "Points" sort the same.
			// Any direction other than ASC sorts DESC.
			if (string.Equals(sortByColumn, nameof(LoyaltyMovement.InvoiceNumber), StringComparison.OrdinalIgnoreCase))
			{
				if (sortDirection == SortDirection.ASC)
				{
					query += "ORDER BY InvoiceNumber ";
				}
				else
				{
					query += "ORDER BY InvoiceNumber DESC ";
				}
			}
			else if (string.Equals(sortByColumn, nameof(LoyaltyMovement.Points), StringComparison.OrdinalIgnoreCase))
			{
				if (sortDirection == SortDirection.ASC)
				{
					// The Points sort is qualified with the alias c, so the query this is appended
					// to must name its movement source c.
					query += "ORDER BY c.Points ";
				}
				else
				{
					query += "ORDER BY c.Points DESC ";
				}
			}
			else if (string.Equals(sortByColumn, nameof(LoyaltyMovement.DateOfMovement), StringComparison.OrdinalIgnoreCase))
			{
				if (sortDirection == SortDirection.ASC)
				{
					query += "ORDER BY DateOfMovement ";
				}
				else
				{
					query += "ORDER BY DateOfMovement DESC ";
				}
			}

			return query;
		}
		private string CustomersLoyaltySearchQuery(string filter, string sortByColumn, SortDirection sortDirection, DateTime? birthday)
		{
			// "1=1" is always true, so every optional filter below can start with AND, whichever
			// of them are added.
			string query = " WHERE 1=1 ";

			if (!string.IsNullOrWhiteSpace(filter) && cacheConnection is null)
			{
				// Without a cache connection, personal fields are searched only by exact hash
				// equality, because the main table holds them encrypted. Only CardNumber is
				// matched with LIKE.
				query += "AND (CardNumber LIKE @filter OR NameHash=@filterHash OR MobilePhoneHash=@filterHash OR PhoneHash=@filterHash OR TaxNumberHash=@filterHash OR EmailHash=@filterHash) ";
			}
			if (!string.IsNullOrWhiteSpace(filter) && cacheConnection is not null)
			{
				// With a cache connection, the plain columns there are searched with LIKE on
				// @filter, so partial matches work for all six fields.
				query += "AND (CardNumber LIKE @filter OR Name LIKE @filter OR MobilePhone LIKE @filter OR Phone LIKE @filter OR TaxNumber LIKE @filter OR Email LIKE @filter) ";
			}

			if (birthday.HasValue)
			{
				// strftime is an SQLite function. Only month and day are compared, so @birthday
				// must be bound as "MM-dd": 7 March in any year matches "03-07".
				query += "AND strftime('%m-%d', DateOfBirth)=@birthday ";
			}

			if (string.Equals(sortByColumn, nameof(LoyaltyCustomer.CardNumber), StringComparison.OrdinalIgnoreCase))
			{
				if (sortDirection == SortDirection.ASC)
				{
					// A numeric cast puts card "9" before "10", where a text sort would put "10"
					// first.
					query += "ORDER BY CAST(CardNumber AS INT) ";
				}
				else
				{
					query += "ORDER BY CAST(CardNumber AS INT) DESC ";
				}
			}
			else if (string.Equals(sortByColumn, nameof(LoyaltyCustomer.Name), StringComparison.OrdinalIgnoreCase))
			{
				if (sortDirection == SortDirection.ASC)
				{
					query += "ORDER BY Name ";
				}
				else
				{
					query += "ORDER BY Name DESC ";
				}
			}
			else if (string.Equals(sortByColumn, nameof(LoyaltyCustomer.TaxNumber), StringComparison.OrdinalIgnoreCase))
			{
				if (sortDirection == SortDirection.ASC)
				{
					query += "ORDER BY TaxNumber ";
				}
				else
				{
					query += "ORDER BY TaxNumber DESC ";
				}
			}
			else if (string.Equals(sortByColumn, nameof(LoyaltyCustomer.Email), StringComparison.OrdinalIgnoreCase))
			{
				if (sortDirection == SortDirection.ASC)
				{
					query += "ORDER BY Email ";
				}
				else
				{
					query += "ORDER BY Email DESC ";
				}
			}
			else if (string.Equals(sortByColumn, nameof(LoyaltyCustomer.TotalPoints), StringComparison.OrdinalIgnoreCase))
			{
				if (sortDirection == SortDirection.ASC)
				{
					query += "ORDER BY TotalPoints ";
				}
				else
				{
					query += "ORDER BY TotalPoints DESC ";
				}
			}

			return query;
		}
		#endregion

		#region Saft
		/// <summary>
		/// Builds the header from the current organization and its contact with accounting basis F.
		/// </summary>
		public SaftV4.Header SaftGetHeaderV4(DateTime start, DateTime end)
		{
			using DbConnection conn = InitConnection(true);
			Organization org = GetCurrentOrganization(conn);
			org.Contact = GetOrganizationContact(conn, org.ContactId, org.ContactDeviceId);
			return SaftBaseGetHeaderV4(start, end, org, SaftV4.TaxAccountingBasis.F);
		}
		/// <summary>
		/// Builds a header that treats the given customer as the issuing entity, using its tax
		/// number, name and contact, with basis S.
		/// </summary>
		public SaftV4.Header SaftGetHeaderV4(DateTime start, DateTime end, Customer customer)
		{
			using DbConnection conn = InitConnection(true);
			Organization org = new()
			{
				TaxID = customer.TaxRegistrationNumber,
				Name = customer.Name,
				Contact = customer.Contact
			};
			return SaftBaseGetHeaderV4(start, end, org, SaftV4.TaxAccountingBasis.S);
		}
		/// <summary>
		/// Uses the current organization but swaps in the supplier's contact, with basis S.
		/// </summary>
		public SaftV4.Header SaftGetHeaderV4(DateTime start, DateTime end, Supplier supplier)
		{
			using DbConnection conn = InitConnection(true);
			Organization org = GetCurrentOrganization(conn);
			org.Contact = supplier.Contact;
			return SaftBaseGetHeaderV4(start, end, org, SaftV4.TaxAccountingBasis.S);
		}
		/// <summary>
		/// Returns null when the organization has no address or its zip code id finds no ZipCode
		/// row.
		/// </summary>
		public SaftV4.AddressStructurePT SaftGetHeaderAddressV4()
		{
			using DbConnection conn = InitConnection(true);
			Organization org = GetCurrentOrganization(conn);
			Address address = org.Address;

			// With no address, the parameter binds as null, so the query finds no row and the
			// method returns null.
			ZipCode zipCode = conn.QueryFirstOrDefault<ZipCode>("SELECT * FROM ZipCode WHERE Id=@ZipCodeId;", new { ZipCodeId = address?.ZipCodeId });
			if (address is not null && zipCode is not null)
			{
				// District and county are loaded only for ids above 1. Id 1 is also the value left
				// in ZipCodeId by sync encryption, as noted in SaftGetCustomersV4.
				if (zipCode.Id > 1)
				{
					zipCode.District = conn.QueryFirstOrDefault<District>("SELECT * FROM District WHERE Id=@DistrictId;", new { zipCode.DistrictId });
					zipCode.County = conn.QueryFirstOrDefault<County>("SELECT * FROM County WHERE Id=@CountyId AND DistrictId=@DistrictId;", new { zipCode.CountyId, zipCode.DistrictId });
				}
				address.ZipCode = zipCode;
				return SaftBaseGetHeaderAddressV4(address);
			}
			return null;
		}
		/// <summary>
		/// Returns null instead of an empty array when the query yields nothing, or nothing with a
		/// non-blank CustomerID.
		/// </summary>
		public SaftV4.Customer[] SaftGetCustomersV4(DateTime start, DateTime end, int? deviceId)
		{
			using DbConnection conn = InitConnection(true);
			string query = GetSqlCommand("SaftCustomerV4");
			IEnumerable<SaftV4.Customer> customers = conn.Query<SaftV4.Customer>(query, new { start, end, deviceId });
			if (customers is null || !customers.Any())
			{
				return null;
			}
			// Distinct relies on the equality defined by SaftV4.Customer to remove repeated rows.
			customers = customers.Where(c => !string.IsNullOrWhiteSpace(c.CustomerID)).Distinct();
			if (customers is null || !customers.Any())
			{
				return null;
			}
			LocalSettings localSettings = GetLocalSettings();
			int deviceIdTemp = -1;
			string key = string.Empty;
			// Sorting by DeviceId keeps each device's rows together, so deviceIdTemp lets the key
			// from the last successful lookup be reused. For devices 2, 2, 5 the settings are
			// searched for 2, the key is reused for the second 2, and then 5 is searched. Rows
			// from a device with no key stay encrypted.
			foreach (var c in customers.OrderBy(x => x.DeviceId))
			{
				if (deviceIdTemp == c.DeviceId || localSettings.Devices.TryGetValue(c.DeviceId, out key))
				{
					deviceIdTemp = c.DeviceId;
					c.CompanyName = CryptoString.Decrypt(c.CompanyName, key);
					c.CustomerTaxID = CryptoString.Decrypt(c.CustomerTaxID, key);
				}
				// The billing address is encrypted with its own device's key: the detail, and the zip
				// code id of an address encrypted after a sync (its plain ZipCodeId is then 1).
				if (localSettings.Devices.TryGetValue(c.AddressDeviceId, out string addressKey))
				{
					string detail = CryptoString.Decrypt(c.AddressDetailEcp, addressKey);
					if (!string.IsNullOrWhiteSpace(detail))
						c.BillingAddressAddressDetail = detail.Substring(0, Math.Min(210, detail.Length));
					// The zip id is decrypted and parsed. A value that fails to parse, an id of 1
					// or lower, or a missing row leaves the postal code and city from the query
					// unchanged. On a match, PostalCode is Code-ZipCodeExtension, and City is the
					// district name or 'Desconhecido' when the LEFT JOIN finds no district.
					if (int.TryParse(CryptoString.Decrypt(c.ZipCodeIdEcp, addressKey), out int zipCodeId) && conn.QueryFirstOrDefault<SaftV4.AddressStructure>(
						"SELECT CONCAT(z.Code, '-', z.ZipCodeExtension) AS PostalCode, COALESCE(d.Name, 'Desconhecido') AS City FROM ZipCode z LEFT JOIN District d ON d.Id = z.DistrictId WHERE z.Id = @zipCodeId AND z.Id > 1;",
						new { zipCodeId }) is { } zipCode)
						(c.BillingAddressPostalCode, c.BillingAddressCity) = (zipCode.PostalCode, zipCode.City);
				}
			}

			return customers.ToArray();
		}
		/// <summary>
		/// Follows the customer path: null when empty, blank-id rows dropped, then per-device
		/// decryption of name and tax id with the same key reuse, but with no address step.
		/// </summary>
		public SaftV4.Supplier[] SaftGetSuppliersV4(DateTime start, DateTime end, int? deviceId)
		{
			using DbConnection conn = InitConnection(true);
			string query = GetSqlCommand("SaftSupplierV4");
			IEnumerable<SaftV4.Supplier> suppliers = conn.Query<SaftV4.Supplier>(query, new { start, end, deviceId });
			if (suppliers is null || !suppliers.Any())
			{
				return null;
			}
			suppliers = suppliers.Where(s => !string.IsNullOrWhiteSpace(s.SupplierID)).Distinct();
			if (suppliers is null || !suppliers.Any())
			{
				return null;
			}
			LocalSettings localSettings = GetLocalSettings();
			int deviceIdTemp = -1;
			string key = string.Empty;
			foreach (var s in suppliers.OrderBy(x => x.DeviceId))
			{
				if (deviceIdTemp == s.DeviceId || localSettings.Devices.TryGetValue(s.DeviceId, out key))
				{
					deviceIdTemp = s.DeviceId;
					s.CompanyName = CryptoString.Decrypt(s.CompanyName, key);
					s.SupplierTaxID = CryptoString.Decrypt(s.SupplierTaxID, key);
				}
			}

			return suppliers.ToArray();
		}
		public SaftV4.Product[] SaftGetProductsV4(DateTime start, DateTime end, int? deviceId)
		{
			using DbConnection conn = InitConnection(true);
			// Products come straight from the named command, with no decryption. An empty result
			// gives an empty array, not null.
			string query = GetSqlCommand("SaftProductV4");
			return conn.Query<SaftV4.Product>(query, new { start, end, deviceId }).ToArray();
		}
		public SaftV4.Product[] SaftGetProductsSelfBillingV4(DateTime start, DateTime end, int? deviceId)
		{
			using DbConnection conn = InitConnection(true);
			string query = GetSqlCommand("SaftProductSelfBillingV4");
			return conn.Query<SaftV4.Product>(query, new { start, end, deviceId }).ToArray();
		}
		public SaftV4.Product[] SaftGetProductsSelfBillingV4(DateTime start, DateTime end, int? deviceId, Customer customer)
		{
			using DbConnection conn = InitConnection(true);
			string query = GetSqlCommand("SaftProductSelfBillingCustomerV4");
			// Narrows the self-billing products to one customer by its (Id, DeviceId) key.
			return conn.Query<SaftV4.Product>(query, new { start, end, deviceId, customerId = customer.Id, customerDeviceId = customer.DeviceId }).ToArray();
		}
		public SaftV4.Product[] SaftGetProductsSelfBillingV4(DateTime start, DateTime end, int? deviceId, Supplier supplier)
		{
			using DbConnection conn = InitConnection(true);
			string query = GetSqlCommand("SaftProductSelfBillingSupplierV4");
			// Narrows the self-billing products to one supplier by its (Id, DeviceId) key.
			return conn.Query<SaftV4.Product>(query, new { start, end, deviceId, supplierId = supplier.Id, supplierDeviceId = supplier.DeviceId }).ToArray();
		}
		/// <summary>
		/// Builds one entry per VatHistory row whose Vat is active. History rows of inactive or
		/// missing rates are skipped, so one Vat can produce several entries, one per history row.
		/// </summary>
		public SaftV4.TaxTableEntry[] SaftGetTaxTableEntriesV4()
		{
			using DbConnection conn = InitConnection(true);
			var taxes = conn.Query<Vat>("SELECT * FROM Vat WHERE IsActive=1;");
			var taxHistories = conn.Query<VatHistory>("SELECT * FROM VatHistory;");
			var regions = conn.Query<CountryRegion>("SELECT * FROM CountryRegion;");
			List<SaftV4.TaxTableEntry> entries = new();
			foreach (var taxHistory in taxHistories)
			{
				var tax = taxes.FirstOrDefault(t => t.Id == taxHistory.VatId);
				if (tax is not null)
				{
					var region = regions.FirstOrDefault(r => r.Id == tax.RegionId);
					var entry = new SaftV4.TaxTableEntry
					{
						TaxType = string.Equals(tax.Code, "NS", StringComparison.OrdinalIgnoreCase)
							? SaftV4.TaxType.NS : SaftV4.TaxType.IVA,
						TaxId = taxHistory.Id,
						Description = string.IsNullOrEmpty(taxHistory.ExemptionDetails) ? tax.Description : "Isento de IVA",
						Item = taxHistory.Tax,
						TaxCode = tax.Code,
						TaxCountryRegion = region?.Region ?? "PT",
						ItemElementName = SaftV4.ItemChoiceType2.TaxPercentage
					};
					entries.Add(entry);
				}
			}
			return entries.ToArray();
		}
		public SaftV4.SourceDocumentsSalesInvoices SaftGetSourceDocumentsSalesInvoicesV4()
		{
			// Returns an empty container that callers fill. No database access happens here.
			return new SaftV4.SourceDocumentsSalesInvoices();
		}
		public SaftV4.SourceDocumentsMovementOfGoods SaftGetSourceDocumentsMovementOfGoodsV4()
		{
			return new SaftV4.SourceDocumentsMovementOfGoods();
		}
		public SaftV4.SourceDocumentsMovementOfGoods SaftGetTransportSourceDocumentsMovementOfGoodsV4(DateTime start, DateTime end, int? deviceId)
		{
			using DbConnection conn = InitConnection(true);
			string query = GetSqlCommand("SaftTransportMovementsGoodsTotalV4");
			// Reads a single totals row for transport movements. It returns null when the command
			// yields no row.
			return conn.QueryFirstOrDefault<SaftV4.SourceDocumentsMovementOfGoods>(query, new { start, end, deviceId });
		}
		public SaftV4.SourceDocumentsPayments SaftGetSourceDocumentsPaymentsV4()
		{
			return new SaftV4.SourceDocumentsPayments();
		}
		public SaftV4.SourceDocumentsWorkingDocuments SaftGetSourceDocumentsWorkingDocumentsV4()
		{
			return new SaftV4.SourceDocumentsWorkingDocuments();
		}
		public IEnumerable<SaftV4.SourceDocumentsSalesInvoicesInvoice> SaftGetSourceDocumentsSalesInvoicesInvoiceV4(DocumentType invoiceType, DateTime start, DateTime end, int? deviceId)
		{
			using DbConnection conn = InitConnection(true);
			// Loads billing document types on this connection before the invoice query runs.
			InitBillingDocumentTypes(conn);
			string query = GetSqlCommand("SaftInvoicesDocumentsV4");
			// The document type is bound as its integer value under the name @invoiceType.
			return conn.Query<SaftV4.SourceDocumentsSalesInvoicesInvoice>(query, new { start, end, deviceId, invoiceType = (int)invoiceType });
		}
		#endregion
	}
}
