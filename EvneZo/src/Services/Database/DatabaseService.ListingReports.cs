/*
 * Database operations for a point-of-sale style store: saving transport document codes,
 * authenticating users, storing auth tokens and product barcodes, and building data for listing
 * reports of customers, products, stock alerts, loyalty cards and suppliers. Each method opens its
 * own connection through InitConnection and runs Dapper queries against it. Personal fields such
 * as names, tax ids and contact data are stored encrypted, so readers look up each row's key in
 * GetLocalSettings().Devices by the device id of the row that owns the field and decrypt with
 * CryptoString.Decrypt before using or sorting the values. Report builders fill a header with
 * organization details, from GetCurrentOrganization or cacheService.Organization, plus its lines.
 */
using Dapper;
using Humanizer;
using MimeKit;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Models.Saft;
using EvneZo.Reports.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        /// <summary>
        /// Writes the code returned for each transported document back to TransportDocument,
        /// matching documents by their printed number.
        /// </summary>
        public async Task UpdateTransporFileAsync(FileProcResult transportFile)
        {
            // Nothing to do without a file or without document entries, so the method returns
            // before opening a connection.
            if (transportFile == null || transportFile.DocumentInfo == null || transportFile.DocumentInfo.Length == 0) return;
            using var connection = InitConnection(true);
            // The query joins BillingDocumentType, which is filled on first use.
            InitBillingDocumentTypes(connection);
            // The printed number is the document type code, a space, the billing number code, a
            // slash and the sequence number; for example type "FT", series "A" and number 12 give
            // "FT A/12". The same expression is used in the WHERE clause so it can be matched
            // against the numbers in the file.
            var sql_query = "SELECT td.DocumentHeaderId AS 'Id', td.DocumentHeaderDeviceId AS 'DeviceId', CONCAT(dt.Code, ' ', bn.Code, '/', dh.Number) AS 'Number' \r\nFROM TransportDocument td \r\nINNER JOIN DocumentHeader dh ON td.DocumentHeaderId = dh.Id AND td.DocumentHeaderDeviceId = dh.DeviceId \r\nINNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId \r\nINNER JOIN BillingDocumentType dt ON dt.Id = dh.TypeId \r\nWHERE CONCAT(dt.Code, ' ', bn.Code, '/', dh.Number) IN @numbers;";
            // Dapper expands this array into the parameter list for the IN clause.
            var numbers = transportFile.DocumentInfo.Select(c => c.DocumentNumber).ToArray();
            var docs = await connection.QueryAsync<DocumentApiCode>(sql_query, new { numbers }).ConfigureAwait(false);
            foreach (var transport in docs)
            {
                // The database match depends on its own collation, while this lookup ignores case.
                // If the file lists the same number twice, only the first entry's code is used.
                var document = transportFile.DocumentInfo.FirstOrDefault(c => string.Equals(c.DocumentNumber, transport.Number, StringComparison.OrdinalIgnoreCase));
                if (document != null)
                {
                    // The row is addressed by the composite key (DocumentHeaderId,
                    // DocumentHeaderDeviceId) that the SELECT returned.
                    await connection.ExecuteAsync("UPDATE TransportDocument SET DocumentCode=@ATDocCodeID WHERE DocumentHeaderId=@Id AND DocumentHeaderDeviceId=@DeviceId;", new { document.ATDocCodeID, transport.Id, transport.DeviceId }).ConfigureAwait(false);
                }
            }
        }
        /// <summary>
        /// Runs VACUUM on a thread-pool thread so callers can await it. It uses a plain ADO.NET
        /// command, so the connection must be opened explicitly first.
        /// </summary>
        public Task Vacuum() => Task.Run(() =>
        {
            using var connection = InitConnection();
            connection.Open();
            var cmd = connection.CreateCommand();
            cmd.CommandText = "VACUUM;";
            cmd.ExecuteNonQuery();
        });

        /// <summary>
        /// Delegates to the static check on DataBaseMain so it can be reached through the
        /// repository interfaces.
        /// </summary>
        public bool ValidateTaxRegistrationNumber(string value, int countryId) => DataBaseMain.ValidateTaxRegistrationNumber(value, countryId);
        /// <summary>
        /// Treats an address as valid when MimeKit's MailboxAddress constructor accepts it. Blank
        /// input is rejected up front, and any exception from the constructor counts as invalid.
        /// </summary>
        public bool ValidateEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email)) return false;
            try
            {
                // The instance is built only to see whether construction throws.
                var addr = new MailboxAddress(null, email);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Looks up a user by name and checks the password on a thread-pool thread. It returns the
        /// user on success and null when the user is unknown or the check fails.
        /// </summary>
        public async Task<User> VerifyHashedPasswordAsync(string username, string password) => await Task.Run(() =>
        {
            using var connection = InitConnection(false);
            User user = connection.QueryFirstOrDefault<User>("SELECT * FROM `User` WHERE UserName=@username;", new { username });
            if (user == null)
            {
                log.LogInfo("No user found");
                return null;
            }
            // In training mode two fixed user ids are let in without checking the password. Those
            // users also skip the name decryption and the Order update below. Any other user falls
            // through to the normal check.
            if (IntrainingMode)
            {
                if (string.Equals(user.UserId, "00000000-0000-0000-0000-000000000000", StringComparison.OrdinalIgnoreCase) || string.Equals(user.UserId, "00000000-0000-0000-0000-000000000001", StringComparison.OrdinalIgnoreCase))
                {
                    return user;
                }
                log.LogInfo("In training mode, but the user is not correct");
            }
            bool passwordCheck = false;
            // A POS PIN hash, when present, replaces the password hash as the value the password
            // is checked against.
            if (!string.IsNullOrWhiteSpace(user.PosPinHash))
            {
                passwordCheck = VerifyHashedPassword(password, user.PosPinHash);
            }
            else
            {
                passwordCheck = VerifyHashedPassword(password, user.PasswordHash);
            }
            if (passwordCheck == true)
            {
                var settings = GetLocalSettings();
                // The stored name is encrypted with the first device entry's key, so it is decrypted
                // only after the password matches (the keys are device ids, so there may be no key 0).
                if (settings.Devices.Count > 0) user.Name = CryptoString.Decrypt(user.Name, settings.Devices.Values.First());
                // The two updates leave the user who just signed in with Order 1 and every other
                // user with 2.
                connection.Execute("UPDATE `User` SET `Order` = 2;");
                connection.Execute("UPDATE `User` SET `Order` = 1 WHERE UserName=@username;", new { username });
                return user;
            }

            return null;
        }).ConfigureAwait(false);
        /// <summary>
        /// Returns the stored token for this device. A device id of 0 means no device is set up, so
        /// it returns null without querying.
        /// </summary>
        public async Task<AuthToken> GetAuthTokenAsync()
        {
            var ctrl = GetDeviceId();
            if (ctrl == 0) return null;

            using var connection = InitConnection(false);
            return await connection.QueryFirstOrDefaultAsync<AuthToken>("SELECT * FROM AuthToken WHERE DeviceId=@deviceId;", new { deviceId = ctrl }).ConfigureAwait(false);
        }
        /// <summary>
        /// Upserts the token keyed by DeviceId: it inserts when no row exists for that device and
        /// otherwise overwrites every other column.
        /// </summary>
        public async Task SaveAuthTokenAsync(AuthToken authToken)
        {
            if (authToken == null) return;

            using var connection = InitConnection(false);
            var token = await connection.QueryFirstOrDefaultAsync<AuthToken>("SELECT * FROM AuthToken WHERE DeviceId=@DeviceId", new { authToken.DeviceId }).ConfigureAwait(false);

            if (token == null)
            {
                await connection.ExecuteAsync("INSERT INTO AuthToken(AccessToken,Created,DeviceId,Expiration,OrganizationId) VALUES (@AccessToken,@Created,@DeviceId,@Expiration,@OrganizationId);", authToken).ConfigureAwait(false);
            }
            else
            {
                await connection.ExecuteAsync("UPDATE AuthToken SET AccessToken=@AccessToken,Created=@Created,Expiration=@Expiration,OrganizationId=@OrganizationId WHERE DeviceId=@DeviceId;", authToken).ConfigureAwait(false);
            }
        }
        /// <summary>
        /// Returns all barcode rows as they are stored, with no decryption.
        /// </summary>
        public IEnumerable<ProductsBarCode> GetProductsBarCode()
        {
            using var connection = InitConnection(false);
            return connection.Query<ProductsBarCode>("SELECT * FROM ProductsBarCode;");
        }
        /// <summary>
        /// Replaces the whole ProductsBarCode table with the given list. The DELETE runs even when
        /// the list is null or empty, which leaves the table empty.
        /// </summary>
        public async Task UpdateProductsBarCodeAsync(IEnumerable<ProductsBarCode> productsBarCodes)
        {
            using var connection = InitConnection(false);
            await connection.ExecuteAsync("DELETE FROM ProductsBarCode;").ConfigureAwait(false);
            if (productsBarCodes != null && productsBarCodes.Any())
            {
                // Ids are renumbered from 1 on every call and all rows get the current device id.
                // The caller's objects are changed in place before they are inserted.
                int idCounter = 1;
                int deviceId = GetDeviceId();
                foreach (var item in productsBarCodes)
                {
                    item.Id = idCounter++;
                    item.DeviceId = deviceId;
                    item.SystemEntryDate = DateTime.Now;
                    // Barcodes are stored upper-cased using the current culture.
                    item.BarCode = item.BarCode.ToUpper(CultureInfo.CurrentCulture);
                }
                // Dapper runs the INSERT once for each item in the sequence.
                await connection.ExecuteAsync("INSERT INTO ProductsBarCode (Id,DeviceId,BarCode,SystemEntryDate) VALUES (@Id,@DeviceId,@BarCode,@SystemEntryDate);", productsBarCodes).ConfigureAwait(false);
            }
        }
        /// <summary>
        /// Builds the customer listing as a single-element array holding one header with every
        /// customer.
        /// </summary>
        public CustomersHeader[] GetCustomersReportHeader()
        {
            using var connection = InitConnection(true);
            var accName = GetCurrentOrganization(connection);
            var header = new CustomersHeader()
            {
                DocumentTypeName = "Listagem clientes",
                BusinessName = accName.BusinessName,
                OrganizationName = accName.Name,
                OrganizationTaxRegistrationNumber = accName.TaxID,
                OrganizationAddress = accName.FullAddress
            };
            // Customer, address and contact rows can each come from a different device, so their
            // device ids are selected separately. Each one picks the key needed for that row's
            // encrypted fields.
            var customers = connection.Query<CsvCustomerLine>("SELECT c.DeviceId, c.BillingAddressDeviceId AS 'AddressDeviceId', c.ContactDeviceId, \r\nc.Number, c.Name, c.TaxRegistrationNumber AS 'TaxID',c.DiscountPercent,c.MaxCurrentAccount, \r\nCONCAT(t.Code, ' ', t.BillingDetail) AS 'TaxExemption',\r\na.DetailAddress AS 'Address',\r\nct.Telephone, ct.Mobilephone AS 'MobilePhone', ct.Fax, ct.Email, ct.Website, ct.Name AS 'ContactName' \r\nFROM Customer c \r\nLEFT OUTER JOIN Address a ON a.Id = c.BillingAddressId AND a.DeviceId = c.BillingAddressDeviceId \r\nLEFT OUTER JOIN Contact ct ON ct.Id = c.ContactId AND ct.DeviceId = c.ContactDeviceId \r\nLEFT OUTER JOIN TaxExemption t ON t.Id=c.TaxExemptionId; ");
            List<Customers> customersList = new List<Customers>();
            if (customers != null && customers.Any())
            {
                var settings = GetLocalSettings();
                foreach (var item in customers)
                {
                    // Name and tax id use the customer's key, the address uses the address row's
                    // key, and all contact fields use the contact row's key.
                    item.Name = CryptoString.Decrypt(item.Name, settings.Devices[item.DeviceId]);
                    item.TaxID = CryptoString.Decrypt(item.TaxID, settings.Devices[item.DeviceId]);
                    item.Address = CryptoString.Decrypt(item.Address, settings.Devices[item.AddressDeviceId]);
                    item.Telephone = CryptoString.Decrypt(item.Telephone, settings.Devices[item.ContactDeviceId]);
                    item.Mobilephone = CryptoString.Decrypt(item.Mobilephone, settings.Devices[item.ContactDeviceId]);
                    item.Fax = CryptoString.Decrypt(item.Fax, settings.Devices[item.ContactDeviceId]);
                    item.Email = CryptoString.Decrypt(item.Email, settings.Devices[item.ContactDeviceId]);
                    item.Website = CryptoString.Decrypt(item.Website, settings.Devices[item.ContactDeviceId]);
                    item.ContactName = CryptoString.Decrypt(item.ContactName, settings.Devices[item.ContactDeviceId]);

                    customersList.Add(new Customers()
                    {
                        Address = item.Address,
                        Email = item.Email,
                        Fax = item.Fax,
                        MobilePhone = item.Mobilephone,
                        Telephone = item.Telephone,
                        Website = item.Website,
                        Name = item.Name,
                        Number = item.Number,
                        TaxID = item.TaxID,
                        ContactName = item.ContactName,
                        DiscountPercent = item.DiscountPercent,
                        MaxCurrentAccount = item.MaxCurrentAccount,
                        TaxExemption = string.IsNullOrWhiteSpace(item.TaxExemption) ? null : item.TaxExemption,
                        UsePrice = item.UsePrice == null ? null : item.UsePrice.ToString()
                    });
                }
            }
            header.Customers = customersList;
            return new[] { header };
        }
        /// <summary>
        /// Lists every product with its VAT code and exemption. Column aliases map the result onto
        /// Products properties, and no field needs decryption.
        /// </summary>
        public ProductsHeader[] GetProductsReportHeader()
        {
            using var connection = InitConnection(true);
            var accName = GetCurrentOrganization(connection);
            var header = new ProductsHeader()
            {
                DocumentTypeName = "Listagem produtos",
                BusinessName = accName.BusinessName,
                OrganizationName = accName.Name,
                OrganizationTaxRegistrationNumber = accName.TaxID,
                OrganizationAddress = accName.FullAddress
            };
            // Left joins keep products that have no VAT or no exemption row.
            string sql_cmd = "SELECT p.Code,p.Name,p.PurchasePrice,p.UnitPrice,p.CategoryCode AS 'Category',p.MainBarCode AS 'Barcode',p.StockQuantity AS 'Quantity',\r\nv.Code AS 'Vat', CONCAT(t.Code, ' ', t.BillingDetail) AS 'TaxExemption'\r\nFROM Product p \r\nLEFT OUTER JOIN Vat v ON v.Id = p.VatId\r\nLEFT OUTER JOIN TaxExemption t ON t.Id=p.TaxExemptionId;";
            header.Products = connection.Query<Products>(sql_cmd);
            return new[] { header };
        }
        /// <summary>
        /// Stock alert listing built the same way as the product listing, without the barcode, VAT
        /// and exemption columns.
        /// </summary>
        public ProductsHeader[] GetProductsStockWarningReportHeader()
        {
            using var connection = InitConnection(true);
            var accName = GetCurrentOrganization(connection);
            var header = new ProductsHeader()
            {
                DocumentTypeName = "Alertas stock",
                BusinessName = accName.BusinessName,
                OrganizationName = accName.Name,
                OrganizationTaxRegistrationNumber = accName.TaxID,
                OrganizationAddress = accName.FullAddress
            };
            // A product is included when its stock is at or below its minimum. For example,
            // minimum 5 and stock 5 is included, while stock 6 is not.
            string sql_cmd = "SELECT p.Code,p.Name,p.PurchasePrice,p.UnitPrice,p.CategoryCode AS 'Category',p.StockQuantity AS 'Quantity' \r\nFROM Product p WHERE p.MinStockQuantity >= p.StockQuantity;";
            header.Products = connection.Query<Products>(sql_cmd);
            return new[] { header };
        }

        /// <summary>
        /// Builds the loyalty card listing. Customers are decrypted, optionally sorted, and
        /// optionally given their movements, then copied into report entities under a header built
        /// from the cached organization.
        /// </summary>
        public async Task<LoyaltyCustomersHeader> GetLoyaltyCustomersAsync(DateTime start, DateTime end, string orderBy, bool loadDetails)
        {
            using var connection = InitConnection(false);
            var sql_cmd = "SELECT * FROM LoyaltyCustomer;";
            var sql_lines = "SELECT * FROM LoyaltyMovement;";
            var customers = await connection.QueryAsync<Models.LoyaltyCustomer>(sql_cmd).ConfigureAwait(false);
            if(customers != null && customers.Any())
            {
                var settings = GetLocalSettings();
                foreach(var it in customers)
                {
                    // Every loyalty customer field is encrypted with the key of the customer's own
                    // device.
                    it.Name = CryptoString.Decrypt(it.Name, settings.Devices[it.DeviceId]);
                    it.TaxNumber = CryptoString.Decrypt(it.TaxNumber, settings.Devices[it.DeviceId]);
                    it.AddressDetail = CryptoString.Decrypt(it.AddressDetail, settings.Devices[it.DeviceId]);
                    it.Email = CryptoString.Decrypt(it.Email, settings.Devices[it.DeviceId]);
                    it.MobilePhone = CryptoString.Decrypt(it.MobilePhone, settings.Devices[it.DeviceId]);
                    it.Phone = CryptoString.Decrypt(it.Phone, settings.Devices[it.DeviceId]);
                }
                // "Name" sorts A to Z ignoring case, and "Points" sorts highest balance first. Any
                // other value keeps the order the query returned. Sorting happens after decryption
                // so names compare as plain text.
                if (string.Equals(orderBy, "Name", StringComparison.OrdinalIgnoreCase))
                {
                    customers = customers.OrderBy(c => c.Name, StringComparer.OrdinalIgnoreCase);
                }
                if (string.Equals(orderBy, "Points", StringComparison.OrdinalIgnoreCase))
                {
                    customers = customers.OrderByDescending(c => c.TotalPoints);
                }
            }
            if (loadDetails)
            {
                // The start and end values are passed to a query that does not reference them, so
                // every movement is loaded.
                var lines = await connection.QueryAsync<Models.LoyaltyMovement>(sql_lines, new { start, end }).ConfigureAwait(false);
                foreach (var item in customers)
                {
                    // Movements are matched to a customer by both CustomerId and CustomerDeviceId,
                    // then ordered newest first.
                    item.Movements = lines.Where(c => c.CustomerId == item.Id && c.CustomerDeviceId == item.DeviceId).OrderByDescending(c => c.DateOfMovement).ToArray();
                }
            }
            var list = new List<Reports.Entities.LoyaltyCustomer>();
            foreach(var item in customers)
            {
                Reports.Entities.LoyaltyCustomer customer = new Reports.Entities.LoyaltyCustomer()
                {
                    AddressDetail = item.AddressDetail,
                    CardNumber = item.CardNumber,
                    DateOfBirth = item.DateOfBirth,
                    Email = item.Email,
                    MobilePhone = item.MobilePhone,
                    Name = item.Name,
                    Phone = item.Phone,
                    TaxNumber = item.TaxNumber,
                    TotalPoints = item.TotalPoints,
                };
                // Movements stay null unless details were loaded. In that case the report customer
                // gets no Movements array rather than an empty one.
                if (item.Movements != null)
                {
                    List<Reports.Entities.LoyaltyMovement> temp_list = new List<Reports.Entities.LoyaltyMovement>();
                    foreach (var line in item.Movements)
                    {
                        temp_list.Add(new Reports.Entities.LoyaltyMovement()
                        {
                            Balance = line.Balance,
                            DateOfMovement = line.DateOfMovement,
                            Description = line.Description,
                            InvoiceNumber = line.InvoiceNumber,
                            Points = line.Points,
                            Total = line.Total
                        });
                    }
                    customer.Movements = temp_list.ToArray();
                }
                list.Add(customer);
            }
            var header = new LoyaltyCustomersHeader()
            {
                Start = start,
                End = end
            };
            // Organization details come from cacheService instead of a database query.
            header.BusinessName = cacheService.Organization.BusinessName;
            header.OrganizationName = cacheService.Organization.Name;
            header.OrganizationTaxRegistrationNumber = cacheService.Organization.TaxID;
            header.OrganizationAddress = cacheService.Organization.FullAddress;
            header.DocumentTypeName = "Listagem - Cartão cliente";
            header.Customers = list.ToArray();
            return header;
        }

        /// <summary>
        /// Builds the supplier listing under a header filled from the cached organization.
        /// </summary>
        public async Task<SuppliersHeader> GetSuppliersReportDataAsync()
        {
            using var connection = InitConnection(false);
            var suppliers = await connection.QueryAsync<Supplier>("SELECT * FROM Supplier; ").ConfigureAwait(false);
            var listSuppliers = new List<Reports.Entities.Suppliers>();
            if (suppliers != null && suppliers.Any())
            {
                var settings = GetLocalSettings();
                foreach (var it in suppliers)
                {
                    // Name and tax id are decrypted with the key of the supplier's device.
                    it.Name = CryptoString.Decrypt(it.Name, settings.Devices[it.DeviceId]);
                    it.SupplierTaxID = CryptoString.Decrypt(it.SupplierTaxID, settings.Devices[it.DeviceId]);
                    listSuppliers.Add(new Reports.Entities.Suppliers()
                    {
                        Number = it.Number,
                        Name = it.Name,
                        TaxID = it.SupplierTaxID
                    });
                }
            }
            var data = new SuppliersHeader();
            data.BusinessName = cacheService.Organization.BusinessName;
            data.OrganizationName = cacheService.Organization.Name;
            data.OrganizationTaxRegistrationNumber = cacheService.Organization.TaxID;
            data.OrganizationAddress = cacheService.Organization.FullAddress;
            data.DocumentTypeName = "Listagem fornecedores";
            // Sorting is done here, after decryption, so it orders readable names ignoring case
            // rather than encrypted text.
            data.Suppliers = listSuppliers.OrderBy(c => c.Name, StringComparer.OrdinalIgnoreCase).ToArray();
            return data;
        }
    }
}
