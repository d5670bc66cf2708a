/*
 * Reads dashboard chart totals, countries, currencies, the organization record and customer data
 * from the database with Dapper. Each public method opens its own connection through
 * InitConnection and disposes it before returning. Text stored encrypted is decrypted with a
 * per-device key looked up in GetLocalSettings().Devices, and rows whose DeviceId has no key are
 * returned as stored. The organization is kept in cacheService and its address and contact are
 * filled in when first missing. The customer current account merges payments and billing documents
 * into one list ordered by date, and cacheService.UseReceiptVatReport chooses which of two SQL
 * paths builds it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using EvneZo.Extensions;
using EvneZo.Infrastructure;
using EvneZo.Models;
using EvneZo.Reports.Entities;

namespace EvneZo.Services.Database
{
    public partial class DatabaseService
    {
        #region "Charts"

        /// <summary>
        /// Sums document totals per customer for the current year, counting only Status 1 and
        /// TypeId up to 5, with TypeId 5 subtracted. It returns at most max rows, highest total
        /// first. For example, invoices of 100 and 50 and a TypeId 5 document of 30 for one
        /// customer give 120.
        /// </summary>
        public IEnumerable<ChartDataTopClients> GetChartTopClientsResumeData(int max, string userId, int? deviceId)
        {
            using var connection = InitConnection(false, false);
            // The year bounds come from the StartOfYear and EndOfYear extensions on the local
            // clock. The SQL compares them with date(dh.DocumentDate), so only the date part of
            // each document is tested.
            var dateStart = DateTime.Now.StartOfYear();
            var dateEnd = DateTime.Now.EndOfYear();
            // Grouping is by customer id, customer device and issuing DeviceId, so a customer with
            // documents from two issuing devices yields two rows. max(dh.CustomerName) picks one
            // still-encrypted name per group. Keeping DeviceId per row lets each name be decrypted
            // with its own device key below.
            var sql = "SELECT max(dh.CustomerName) AS 'Name', dh.DeviceId, sum(CASE WHEN dh.TypeId =5 THEN -dh.Total ELSE dh.Total END) Total " +
                "\r\nFROM DocumentHeader dh " +
                "\r\nWHERE dh.Status = 1 AND dh.TypeId <= 5 AND date(dh.DocumentDate) >= @start AND date(dh.DocumentDate) <= @end ";

            // The optional filters are appended before GROUP BY. A null or whitespace userId and a
            // null deviceId add no condition.
            if (!string.IsNullOrWhiteSpace(userId)) sql += "AND dh.IssuerUserId=@userId ";
            if (deviceId.HasValue) sql += "AND dh.DeviceId=@deviceId ";

            sql += "GROUP BY dh.CustomerId, dh.CustomerDeviceId, dh.DeviceId " +
                "\r\nORDER BY sum(CASE WHEN dh.TypeId = 5 THEN - dh.Total ELSE dh.Total END) DESC " +
                "\r\nLIMIT @max;";

            // Dapper's Query buffers rows by default, so the names changed in the loop below stay
            // on the same objects that are returned.
            var result = Dapper.SqlMapper.Query<ChartDataTopClients>(connection, sql, new { start = dateStart, end = dateEnd, userId, deviceId, max });

            if (result != null && result.Any())
            {
                // Settings are read only when there is at least one row to decrypt.
                var settings = GetLocalSettings();
                foreach (var item in result)
                {
                    // Each name is decrypted with the key of the device that issued the document.
                    // A DeviceId missing from Devices leaves the name as stored.
                    if (settings.Devices.TryGetValue(item.DeviceId, out var key))
                        item.Name = CryptoString.Decrypt(item.Name, key);
                }
            }

            return result;
        }

        /// <summary>
        /// Ranks products by net sales value for the current year, using the same status, type,
        /// date and optional user and device filters as the clients chart. It returns at most max
        /// rows of name and total, and product names are not decrypted.
        /// </summary>
        public IEnumerable<ChartDataTopProducts> GetChartTopProductsResumeData(int max, string userId, int? deviceId)
        {
            using var connection = InitConnection(false, false);
            var dateStart = DateTime.Now.StartOfYear();
            var dateEnd = DateTime.Now.EndOfYear();
            // Sales lines are net of both line discounts and rounded to the document's decimal
            // places. For example, 10 × 2 with 10% and 5% discounts gives 20 × 0.9 × 0.95 = 17.1.
            // For TypeId 5 the same line value is subtracted.
            var sql = "SELECT p.Name, " +
                "\r\nsum(CASE WHEN dh.TypeId =5 THEN -1 ELSE 1 END * round(dl.UnitPrice*dl.Quantity*(1-dl.Discount*0.01)*(1 - COALESCE(dl.Discount2, 0)*0.01), dh.DecimalPlaces)) Total " +
                "\r\nFROM DocumentHeader dh " +
                "\r\nINNER JOIN DocumentLine dl ON dl.DocumentId = dh.Id AND dl.DocumentDeviceId = dh.DeviceId " +
                "\r\nINNER JOIN Product p ON p.Id = dl.ProductId AND p.DeviceId = dl.ProductDeviceId " +
                "\r\nWHERE dh.Status = 1 AND dh.TypeId <= 5 AND date(dh.DocumentDate) >= @start AND date(dh.DocumentDate) <= @end ";

            if (!string.IsNullOrWhiteSpace(userId)) sql += "AND dh.IssuerUserId=@userId ";
            if (deviceId.HasValue) sql += "AND dh.DeviceId=@deviceId ";

            // Grouping is by product name, so distinct products sharing a name are summed
            // together. The ORDER BY ranks by the line-based Total above.
            sql += "GROUP BY p.Name " +
                "\r\nORDER BY sum(CASE WHEN dh.TypeId =5 THEN -1 ELSE 1 END * round(dl.UnitPrice*dl.Quantity*(1-dl.Discount*0.01)*(1 - COALESCE(dl.Discount2, 0)*0.01), dh.DecimalPlaces)) DESC " +
                "\r\nLIMIT @max;";

            var result = Dapper.SqlMapper.Query<ChartDataTopProducts>(connection, sql, new { start = dateStart, end = dateEnd, userId, deviceId, max });

            return result;
        }
        #endregion "Charts"

        #region "Countries"

        /// <summary>
        /// The synchronous query runs on a thread-pool thread. The connection is opened and
        /// disposed inside the lambda, so it never outlives the task.
        /// </summary>
        public Task<IEnumerable<Country>> GetCountriesAsync()
            => Task.Run(() =>
            {
                using var connection = InitConnection(false, false);
                var sql = "SELECT * FROM Country ORDER BY NamePT;";
                var result = Dapper.SqlMapper.Query<Country>(connection, sql, null);
                return result;
            });

        /// <summary>
        /// Returns null when no Country row has the given id.
        /// </summary>
        public Country GetCountry(int countryId)
        {
            using var connection = InitConnection(false, false);
            var sql = "SELECT * FROM Country WHERE Id=@countryId;";
            var result = Dapper.SqlMapper.QueryFirstOrDefault<Country>(connection, sql, new { countryId });

            return result;
        }

        /// <summary>
        /// Yields the code of the country linked through the customer's
        /// TaxRegistrationNumberCountryId. It yields 'PT' when the customer exists but the LEFT
        /// JOIN finds no country. It yields null when no customer matches the id and device pair.
        /// </summary>
        public Task<string> GetCountryByCustomerAsync(int customerId, int customerDeviceId)
            => Task.Run(() =>
            {
                using var connection = InitConnection(false, false);
                var sql = @"    SELECT COALESCE(ct.Code, 'PT') 
    FROM Customer c 
    LEFT OUTER JOIN Country ct ON ct.Id=TaxRegistrationNumberCountryId 
    WHERE c.Id=@customerId AND c.DeviceId=@customerDeviceId;";
                var result = Dapper.SqlMapper.QueryFirstOrDefault<string>(connection, sql, new { customerId, customerDeviceId });

                return result;
            });

        #endregion "Countries"

        #region "Currencies"

        /// <summary>
        /// Obter lista de moedas
        /// </summary>
        /// <param name="code">Texto de pesquisa</param>
        /// <param name="onlyAtive">Apenas moedas ativas</param>
        public IEnumerable<Currency> GetCurrencies(string code, bool onlyAtive)
        {
            // Every code in Global_Currency is listed. A Currency row with the same code overrides
            // each field it has a non-null value for, while LastUpdate always comes from
            // Global_Currency.
            using var connection = InitConnection(false, false);
            var sql = @"SELECT gc.Code, 
    COALESCE(c.Description, gc.Description) AS 'Description', 
    COALESCE(c.DecimalPlaces, gc.DecimalPlaces) AS 'DecimalPlaces',
    COALESCE(c.ExchangeRate, gc.ExchangeRate) AS 'ExchangeRate',
    COALESCE(c.IsActive, gc.IsActive) AS 'IsActive',
    gc.LastUpdate
FROM Global_Currency gc
LEFT OUTER JOIN Currency c ON c.Code = gc.Code
WHERE 1=1";
            // The search text binds twice: as a prefix match ("code%") against the code, and as a
            // substring match ("%code%") against the effective description. For example, "EU"
            // matches code EUR and any description containing "EU".
            if (!string.IsNullOrWhiteSpace(code))
                sql += " AND (gc.Code LIKE @code OR COALESCE(c.Description, gc.Description) LIKE @filter) ";

            // Active status is tested after the override, so a local IsActive of 0 hides a
            // currency that is active globally.
            if (onlyAtive)
                sql += " AND COALESCE(c.IsActive, gc.IsActive) = 1 ";

            sql += " ORDER BY gc.Code; ";

            // When code is empty the prefix and substring parameters are still built, but the SQL
            // does not refer to them.
            var result = Dapper.SqlMapper.Query<Currency>(connection, sql, new { code = code + "%", filter = "%" + code + "%" });

            return result;
        }

        /// <summary>
        /// Obter moeda
        /// </summary>
        /// <param name="code">Código da Moeda</param>
        public Currency GetCurrency(string code)
        {
            // Uses the same merge of Global_Currency and Currency as GetCurrencies. It returns
            // null when the code is unknown or the currency is inactive after the override.
            using var connection = InitConnection(false, false);
            var sql = @"SELECT gc.Code, 
    COALESCE(c.Description, gc.Description) AS 'Description', 
    COALESCE(c.DecimalPlaces, gc.DecimalPlaces) AS 'DecimalPlaces',
    COALESCE(c.ExchangeRate, gc.ExchangeRate) AS 'ExchangeRate',
    COALESCE(c.IsActive, gc.IsActive) AS 'IsActive',
    gc.LastUpdate
FROM Global_Currency gc
LEFT OUTER JOIN Currency c ON c.Code = gc.Code
WHERE gc.Code = @code AND COALESCE(c.IsActive, gc.IsActive) = 1;";

            var result = Dapper.SqlMapper.QueryFirstOrDefault<Currency>(connection, sql, new { code });

            return result;
        }

        /// <summary>
        /// Atualizar taxa de cambio e moeda
        /// </summary>
        /// <param name="currency">Moeda</param>
        public void UpdateCurrency(Currency currency)
        {
            // Writes only to the local Currency table, updating the row with the same Code or
            // inserting a new one. Because reads apply COALESCE over Global_Currency, values saved
            // here take precedence there.
            using var connection = InitConnection(false, false);
            var sql = "SELECT * FROM Currency WHERE Code = @Code;";

            // The currency object itself is the parameter source, so Dapper binds @Code from its
            // Code property. The same object supplies every column of the UPDATE or INSERT.
            var lc = Dapper.SqlMapper.QueryFirstOrDefault<Currency>(connection, sql, currency);

            if (lc is not null)
            {
                sql = @"UPDATE Currency SET
Description=@Description,DecimalPlaces=@DecimalPlaces,ExchangeRate=@ExchangeRate,IsActive=@IsActive 
WHERE Code=@Code;";
                Dapper.SqlMapper.Execute(connection, sql, currency);

                return;
            }

            sql = @"    INSERT INTO Currency (Code,Description,DecimalPlaces,ExchangeRate,IsActive) 
    VALUES (@Code,@Description,@DecimalPlaces,@ExchangeRate,@IsActive);";

            Dapper.SqlMapper.Execute(connection, sql, currency);
        }

        #endregion "Currencies"

        #region "Organization"

        /// <summary>
        /// A cached organization is returned without opening a connection. Otherwise the private
        /// overload loads it and fills the cache.
        /// </summary>
        public Organization GetCurrentOrganization()
        {
            if (cacheService.Organization is not null)
            {
                return cacheService.Organization;
            }

            using var connection = InitConnection(false, false);
            return GetCurrentOrganization(connection);
        }

        /// <summary>
        /// Loads the first Organization row into cacheService once. On each call it then fills
        /// Address, Contact and FullAddress only while they are still missing. AddressDeviceId and
        /// ContactDeviceId must have values whenever AddressId or ContactId is above zero, because
        /// .Value is read on them.
        /// </summary>
        private Organization GetCurrentOrganization(DbConnection connection)
        {
            if (cacheService.Organization is null)
                cacheService.Organization = Dapper.SqlMapper.QueryFirstOrDefault<Organization>(connection, "SELECT * FROM Organization;");

            if (cacheService.Organization is not null)
            {
                if (cacheService.Organization.Address is null && (cacheService.Organization.AddressId ?? 0) > 0)
                {
                    cacheService.Organization.Address = this.AddressGet(connection, cacheService.Organization.AddressId.Value, cacheService.Organization.AddressDeviceId.Value);
                }

                if (cacheService.Organization.Contact is null && (cacheService.Organization.ContactId ?? 0) > 0)
                {
                    cacheService.Organization.Contact = this.GetOrganizationContact(connection, cacheService.Organization.ContactId.Value, cacheService.Organization.ContactDeviceId.Value);
                }

                if (string.IsNullOrWhiteSpace(cacheService.Organization.FullAddress))
                {
                    if ((cacheService.Organization.AddressId ?? 0) > 0)
                        cacheService.Organization.FullAddress = AddressFullGet(cacheService.Organization.Address, true);
                }

                // In training mode TaxID is overwritten with a fixed value on the cached instance
                // itself, so every later reader of cacheService.Organization sees that value.
                if (this.IntrainingMode)
                {
                    cacheService.Organization.TaxID = "999999990";
                }
            }

            return cacheService.Organization;
        }
        #endregion "Organization"

        #region "Customers"

        /// <summary>
        /// Reaches the address through the customer's BillingAddressId and BillingAddressDeviceId
        /// pair. It returns null when the customer or its address row is absent.
        /// </summary>
        public Address GetCustomerBillingAddress(int customerId, int deviceId)
        {
            using var connection = InitConnection(false, false);
            var sql = @"SELECT a.* 
FROM Customer c 
INNER JOIN Address a ON c.BillingAddressId=a.Id AND c.BillingAddressDeviceId=a.DeviceId 
WHERE c.Id=@customerId AND c.DeviceId=@deviceId;";
            var result = Dapper.SqlMapper.QueryFirstOrDefault<Address>(connection, sql, new { customerId, deviceId });

            if (result is null) return result;

            // When the address's device has no key, the address is returned as stored, with
            // DetailAddress undecrypted and ZipCode not loaded.
            if (!GetLocalSettings().Devices.TryGetValue(result.DeviceId, out var key))
                return result;

            // DetailAddress is decrypted when needed, and ZipCode is always loaded. The zip id is
            // taken from the encrypted field when present,
            // or else from the plain ZipCodeId.
            if (!string.IsNullOrWhiteSpace(result.DetailAddress) && result.DetailAddressEcp)
            {
                result.DetailAddress = CryptoString.Decrypt(result.DetailAddress, key);
            }
            if (!string.IsNullOrWhiteSpace(result.ZipCodeIdEcp))
            {
                // The decrypted text is bound as @Id. A missing zip row leaves ZipCode null.
                result.ZipCode = Dapper.SqlMapper.QueryFirstOrDefault<ZipCode>(connection, "SELECT * FROM ZipCode WHERE Id=@Id;", new { Id = CryptoString.Decrypt(result.ZipCodeIdEcp, key) });
            }
            else
            {
                result.ZipCode = Dapper.SqlMapper.QueryFirstOrDefault<ZipCode>(connection, "SELECT * FROM ZipCode WHERE Id=@ZipCodeId;", new { result.ZipCodeId });
            }

            return result;
        }

        /// <summary>
        /// Returns every BillingSettlement linked to the customer through
        /// CustomerBillingSettlements, matched on both id and device. It returns an empty sequence
        /// when there are none.
        /// </summary>
        public IEnumerable<BillingSettlement> GetCustomerActiveBillingSettlements(int customerId, int deviceId)
        {
            using var connection = InitConnection(false, false);
            var sql = @"SELECT b.* 
FROM BillingSettlement b 
INNER JOIN CustomerBillingSettlements c ON b.Id = c.BillingSettlementId AND b.DeviceId = c.BillingSettlementDeviceId 
WHERE c.CustomerId=@customerId AND c.CustomerDeviceId=@deviceId;";
            var result = Dapper.SqlMapper.Query<BillingSettlement>(connection, sql, new { customerId, deviceId });

            return result;
        }

        public Contact GetContact(int contactId, int contactDeviceId)
        {
            // A contactId of 0 returns null before any connection is opened.
            if (contactId == 0) return null;

            using var connection = InitConnection(false, false);
            var sql = "SELECT * FROM Contact WHERE Id=@contactId AND DeviceId=@contactDeviceId;";
            var result = Dapper.SqlMapper.QueryFirstOrDefault<Contact>(connection, sql, new { contactId, contactDeviceId });

            if (result is null) return result;

            // The key is chosen by the contact row's own DeviceId, not by the contactDeviceId
            // argument passed in.
            if (!GetLocalSettings().Devices.TryGetValue(result.DeviceId, out var key))
                return result;

            // All six text fields are passed to CryptoString.Decrypt with the same key.
            result.Email = CryptoString.Decrypt(result.Email, key);
            result.Fax = CryptoString.Decrypt(result.Fax, key);
            result.MobilePhone = CryptoString.Decrypt(result.MobilePhone, key);
            result.Name = CryptoString.Decrypt(result.Name, key);
            result.Telephone = CryptoString.Decrypt(result.Telephone, key);
            result.Website = CryptoString.Decrypt(result.Website, key);

            return result;
        }

        /// <summary>
        /// Same decryption as GetContact, but the contact is reached through the customer's
        /// ContactId and ContactDeviceId. It returns null when the customer has no matching
        /// contact.
        /// </summary>
        public Contact GetCustomerContact(int customerId, int deviceId)
        {
            using var connection = InitConnection(false, false);
            var sql = @"SELECT c.* 
FROM Customer ct 
INNER JOIN Contact c ON c.Id = ct.ContactId AND c.DeviceId = ct.ContactDeviceId 
WHERE ct.Id=@customerId AND ct.DeviceId=@deviceId;";
            var result = Dapper.SqlMapper.QueryFirstOrDefault<Contact>(connection, sql, new { customerId, deviceId });

            if (result is null) return result;

            if (!GetLocalSettings().Devices.TryGetValue(result.DeviceId, out var key))
                return result;

            result.Email = CryptoString.Decrypt(result.Email, key);
            result.Fax = CryptoString.Decrypt(result.Fax, key);
            result.MobilePhone = CryptoString.Decrypt(result.MobilePhone, key);
            result.Name = CryptoString.Decrypt(result.Name, key);
            result.Telephone = CryptoString.Decrypt(result.Telephone, key);
            result.Website = CryptoString.Decrypt(result.Website, key);

            return result;
        }

        /// <summary>
        /// Extrato da conta corrente do cliente
        /// </summary>
        /// <param name="customerId">ID Cliente</param>
        /// <param name="deviceId">ID Dispositivo</param>
        /// <param name="start">Data inicio</param>
        /// <param name="end">Data fim</param>
        public async Task<IEnumerable<CustomerBalance>> GetCustomerCurrentAccountAsync(int customerId, int deviceId, DateTime start, DateTime end)
        {
            // The connection is disposed in the finally block, so it is closed on both the return
            // path and the error path.
            var connection = InitConnection(true, false);

            try
            {
                InitBillingDocumentTypes(connection);

                var sql = string.Empty;

                // This path uses one UNION query with four parts. Payments count as credits.
                // TypeId 1 documents count as debits and carry their unpaid amount. TypeId 12 and
                // 21 documents count as credits that include their discount. TypeId 5 documents
                // count as credits only when a line refers to a line of a TypeId 1 document.
                // Documents from self-billing numbers are left out, and UNION drops rows that are
                // fully identical.
                if (cacheService.UseReceiptVatReport)
                {
                    // For TypeId 1, MissingPayment is Total when tax is included, otherwise
                    // AffectedValue, minus CorrectiveTotal and ReceiptTotal. For example, a Total
                    // of 100 with 20 corrected and 30 received leaves 50.
                    sql = @"SELECT cc.Number, cc.Id AS 'PaymentId', cc.DeviceId AS 'PaymentDeviceId', cc.DocId AS 'DocumentId', cc.DocDeviceId AS 'DocumentDeviceId', 
cc.Date, cc.TypeId, cc.Description, CAST(cc.Debit AS DECIMAL(18, 6)) AS 'Debit', CAST(cc.Credit AS DECIMAL(18, 6)) AS 'Credit', 
CAST(cc.MissingPayment AS DECIMAL(18, 6)) AS 'MissingPayment', cc.Retention 
FROM( 
   SELECT 0 AS 'Number', cp.Id, cp.DeviceId, 0 AS 'DocId', 0 AS 'DocDeviceId', cp.`Date` AS 'Date', 0 AS 'TypeId', cp.Description AS 'Description', 
   0.0 AS 'Debit', CAST(cp.Total AS DECIMAL(18, 6)) AS 'Credit', 0.0 AS 'MissingPayment', 0.0 AS 'Retention' 
   FROM CustomerPayment cp 
   WHERE cp.CustomerId = @customerId AND cp.CustomerDeviceId = @deviceId AND cp.Deleted = 0 
   AND cp.Date BETWEEN @start AND @end 
   UNION 
   SELECT dh.Number, 0 AS Id, 0 AS DeviceId, dh.Id AS 'DocId', dh.DeviceId AS 'DocDeviceId', dh.DocumentDate AS 'Date', dh.TypeId, 
   CONCAT(dt.Code, ' ', bn.Code, '/', dh.Number) AS 'Description', 
   CAST(dh.Total AS DECIMAL(18, 6)) AS 'Debit', 
   0.0 AS 'Credit', 
   CAST(CASE WHEN dh.IsTaxIncluded=1 THEN dh.Total ELSE dh.AffectedValue END - dh.CorrectiveTotal - COALESCE(dh.ReceiptTotal, 0.0) AS DECIMAL(18, 6)) AS 'MissingPayment', 
   COALESCE(dh.WithholdingValue, 0.0) AS 'Retention' 
   FROM DocumentHeader dh 
   INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId 
   INNER JOIN BillingDocumentType dt ON dt.Id = dh.TypeId 
   WHERE dh.CustomerId = @customerId AND dh.CustomerDeviceId = @deviceId 
   AND dh.Status = 1 AND dh.TypeId = 1 AND bn.SelfBillingIndicator = 0 
   AND dh.DocumentDate BETWEEN @start AND @end 
   UNION 
   SELECT dh.Number, 0 AS Id, 0 AS DeviceId, dh.Id AS 'DocId', dh.DeviceId AS 'DocDeviceId', dh.DocumentDate AS 'Date', dh.TypeId, 
   CONCAT(dt.Code, ' ', bn.Code, '/', dh.Number) AS 'Description', 
   0.0 AS 'Debit', 
   CAST(dh.Total + COALESCE(dh.Discount, 0.0) AS DECIMAL(18, 6)) AS 'Credit', 
   0.0 AS 'MissingPayment', 
   COALESCE(dh.WithholdingValue, 0.0) AS 'Retention' 
   FROM DocumentHeader dh 
   INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId 
   INNER JOIN BillingDocumentType dt ON dt.Id = dh.TypeId 
   WHERE dh.CustomerId = @customerId AND dh.CustomerDeviceId = @deviceId 
   AND dh.Status = 1 AND dh.TypeId IN(12, 21) AND bn.SelfBillingIndicator = 0 
   AND dh.DocumentDate BETWEEN @start AND @end 
   UNION 
   SELECT dh.Number, 0 AS Id, 0 AS DeviceId, dh.Id AS 'DocId', dh.DeviceId AS 'DocDeviceId', dh.DocumentDate AS 'Date', dh.TypeId, 
   CONCAT(dt.Code, ' ', bn.Code, '/', dh.Number) AS 'Description', 
   0.0 AS 'Debit', 
   CAST(dh.Total + COALESCE(dh.Discount, 0.0) AS DECIMAL(18, 6)) AS 'Credit', 
   0.0 AS 'MissingPayment', 
   COALESCE(dh.WithholdingValue, 0) AS 'Retention' 
   FROM DocumentHeader dh 
   INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId 
   INNER JOIN BillingDocumentType dt ON dt.Id = dh.TypeId 
   INNER JOIN ( 
       SELECT DISTINCT dh.Id, dh.DeviceId 
       FROM DocumentHeader dh 
       INNER JOIN DocumentLine dl ON dl.DocumentId = dh.Id AND dl.DocumentDeviceId = dh.DeviceId 
       INNER JOIN DocumentLine adl ON adl.Id = dl.AssociatedDocLineId AND adl.DeviceId = dl.AssociatedDocLineDeviceId 
       INNER JOIN DocumentHeader adh ON adh.Id = adl.DocumentId AND adh.DeviceId = adl.DocumentDeviceId 
       WHERE dh.CustomerId = @customerId AND dh.CustomerDeviceId = @deviceId 
       AND dh.DocumentDate BETWEEN @start AND @end 
       AND dh.[Status] = 1 AND dh.TypeId = 5 
       AND adh.TypeId = 1 
   ) ad ON ad.Id = dh.Id AND ad.DeviceId = dh.DeviceId
   WHERE dh.CustomerId = @customerId AND dh.CustomerDeviceId = @deviceId 
   AND dh.Status = 1 AND dh.TypeId = 5 AND bn.SelfBillingIndicator = 0 
   AND dh.DocumentDate BETWEEN @start AND @end 
) AS cc 
ORDER BY cc.Date";

                    // Rows from this path have no DebitSecondCurrency, CreditSecondCurrency,
                    // CurrencyExchangeRate or Currency columns, so those properties keep their
                    // defaults.
                    return await Dapper.SqlMapper.QueryAsync<CustomerBalance>(connection, sql, new { customerId, deviceId, start, end }).ConfigureAwait(false);
                }

                // On the other path, payments and documents are read by two queries and merged in
                // memory. Payment rows carry zero debit, zero second-currency amounts and zero
                // MissingPayment.
                sql = @"SELECT 0 AS 'Number', cp.Id AS 'PaymentId', cp.DeviceId AS 'PaymentDeviceId', 0 AS 'DocumentId', 0 AS 'DocumentDeviceId'
, cp.`Date` AS 'Date', 0 AS 'TypeId', cp.Description AS 'Description'
, 0.0 AS 'Debit', CAST(cp.Total AS DECIMAL(18, 6)) AS 'Credit'
, 0.0 AS 'DebitSecondCurrency', 0.0 AS 'CreditSecondCurrency'
, 0.0 AS 'MissingPayment', 0.0 AS 'Retention' 
FROM CustomerPayment cp 
WHERE cp.CustomerId = @customerId AND cp.CustomerDeviceId = @deviceId AND cp.Deleted = 0 
AND cp.Date BETWEEN @start AND @end ";

                // Amounts prefer the values stored in ExtraProperties under $.Currency and fall
                // back to the header columns. The header discount is scaled by the stored exchange
                // rate, which defaults to 1. For example, a currency total of 99, a discount of 10
                // and a rate of 1.1 give a credit of 99 + 11 = 110. Here every TypeId 5 document
                // counts, whether or not it refers to an invoice.
                var documentsSql = @"SELECT dh.Number, 0 AS 'PaymentId', 0 AS PaymentDeviceId, dh.Id AS 'DocumentId', dh.DeviceId AS 'DocumentDeviceId', dh.DocumentDate AS 'Date', dh.TypeId
    , CONCAT(dt.Code, ' ', bn.Code, '/', dh.Number) AS 'Description'
    , CASE WHEN dh.TypeId = 1 THEN CAST(COALESCE(json_extract(ExtraProperties, '$.Currency.Total'), dh.Total) AS DECIMAL(18, 6)) ELSE 0.0 END AS 'Debit'
    , CASE WHEN dh.TypeId IN (5, 12, 21) THEN CAST(COALESCE(json_extract(ExtraProperties, '$.Currency.Total'), dh.Total) + COALESCE(dh.Discount * COALESCE(json_extract(ExtraProperties, '$.Currency.ExchangeRate'), 1), 0) AS DECIMAL(18, 6)) ELSE 0.0 END AS 'Credit'
    , CASE WHEN dh.TypeId = 1 THEN CAST(COALESCE(json_extract(ExtraProperties, '$.Currency.Total'), dh.Total) - COALESCE(json_extract(ExtraProperties, '$.Currency.TotalCredit'), dh.CorrectiveTotal) - COALESCE(json_extract(ExtraProperties, '$.Currency.TotalReceipt'), dh.ReceiptTotal, 0) AS DECIMAL(18, 6)) ELSE 0.0 END AS 'MissingPayment'
    , COALESCE(dh.WithholdingValue, 0.0) AS 'Retention' 
    , CAST(COALESCE(json_extract(ExtraProperties, '$.Currency.ExchangeRate'), 1.0) AS DOUBLE) AS 'CurrencyExchangeRate'
    , COALESCE(json_extract(ExtraProperties, '$.Currency.Code'), 'EUR') AS 'Currency'
FROM DocumentHeader dh 
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId 
INNER JOIN BillingDocumentType dt ON dt.Id = dh.TypeId 
WHERE dh.CustomerId = @customerId AND dh.CustomerDeviceId = @deviceId 
AND dh.Status = 1 AND dh.TypeId IN(1, 5, 12, 21) AND bn.SelfBillingIndicator = 0 
AND dh.DocumentDate BETWEEN @start AND @end; ";

                // Both queries run one after the other on the same connection. Each is awaited
                // before the next starts.
                var payments = await Dapper.SqlMapper.QueryAsync<CustomerBalance>(connection, sql, new { customerId, deviceId, start, end }).ConfigureAwait(false);
                var documents = await Dapper.SqlMapper.QueryAsync<CustomerBalance>(connection, documentsSql, new { customerId, deviceId, start, end }).ConfigureAwait(false);

                // Documents come first in the concatenation, and LINQ's OrderBy is stable. So on
                // equal dates, documents stay ahead of payments.
                return documents.Concat(payments).OrderBy(c => c.Date);
            }
            catch (Exception ex)
            {
                log.LogException(ex);

                // Any failure is logged and gives null rather than an empty sequence, so callers
                // must handle both.
                return null;
            }
            finally
            {
                connection?.Dispose();
            }
        }
        #endregion "Customers"
    }
}
