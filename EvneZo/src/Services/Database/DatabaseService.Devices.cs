/*
 * Reads and writes this device's license, peripherals, pending orders, measure units and mail
 * settings in the local database through Dapper, opening a new connection from InitConnection in
 * each method and disposing it before returning. Several methods share state through cacheService:
 * LicenseUpdate stores the license and its checked status there, and LocalDeviceGet answers from
 * the cached LocalDevice before it touches the database. Mail settings pass through
 * EncryptMailCredentials before they are saved and through DecryptEmailConfig after they are
 * loaded, and both take their key from the first Devices entry of GetLocalSettings, so saving and
 * loading must see the same entry. The order queries build their SQL by appending clauses, and
 * each count method repeats the filters of its paged counterpart.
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
    // ReSharper disable once InconsistentNaming
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        #region License
        /// <summary>
        /// Keeps License as a single logical row. When any row exists, the UPDATE has no WHERE
        /// clause and overwrites every row with the given values; otherwise one row is inserted.
        /// </summary>
        public void LicenseUpdate(License license)
        {
            using var connection = InitConnection();
            if (connection.ExecuteScalar<int>("SELECT COUNT(1) FROM License;") > 0)
            {
                connection.Execute(
                    @"UPDATE License SET 
OrganizationName=@OrganizationName,OrganizationTaxID=@OrganizationTaxID,AppLocalCode=@AppLocalCode,AppLocalName=@AppLocalName,Start=@Start,
`End`=@End,MaxBillingDocuments=@MaxBillingDocuments,PricePlanId=@PricePlanId,HashSerialized=@HashSerialized,HashCheck=@HashCheck,DeviceId=@DeviceId,
Support=@Support,OfflineStorage=@OfflineStorage,Trial=@Trial;",
                    license);
            }
            else
            {
                connection.Execute(
                    @"INSERT INTO License 
(OrganizationName,OrganizationTaxID,AppLocalCode,AppLocalName,Start,End,MaxBillingDocuments,
PricePlanId,HashSerialized,HashCheck,DeviceId,Support,OfflineStorage,Trial) 
VALUES
(@OrganizationName,@OrganizationTaxID,@AppLocalCode,@AppLocalName,@Start,@End,@MaxBillingDocuments,
@PricePlanId,@HashSerialized,@HashCheck,@DeviceId,@Support,@OfflineStorage,@Trial);",
                    license);
            }


            // The cache is replaced only after the write returns, so an exception from Execute
            // leaves the previously cached license in place.
            cacheService.License = license;
            // CheckLicense is called after cacheService.License has been replaced, and its result
            // is cached next to the new license.
            cacheService.LicenseStatus = CheckLicense();
        }
        #endregion

        #region LocalDevice
        /// <summary>
        /// Returns the cached device when one is cached. Otherwise it loads the JSON settings, or
        /// falls back to the LocalDevice table when no settings text exists. Exceptions are logged
        /// and not rethrown.
        /// </summary>
        public LocalDevice LocalDeviceGet()
        {
            if (cacheService.LocalDevice != null)
            {
                return cacheService.LocalDevice;
            }

            try
            {
                using var connection = InitConnection();
                var settingsJson = connection.QueryFirstOrDefault<string>("SELECT `JSON` FROM `AppSettings`");
                if (string.IsNullOrWhiteSpace(settingsJson))
                {
                    //Retrive LocalDevice Old version
                    cacheService.LocalDevice = connection.QueryFirstOrDefault<LocalDevice>("SELECT * FROM LocalDevice;");
                    // The row from the LocalDevice table is passed to UpdateLocalDevice. It is
                    // null when that table is empty.
                    UpdateLocalDevice(cacheService.LocalDevice);
                }
                else
                {
                    cacheService.LocalDevice = JsonConverter.Deserialize<LocalDevice>(settingsJson);
                }
            }
            catch (Exception e)
            {
                log.LogException(e);
            }

            // When nothing could be loaded, an empty LocalDevice is created and cached. Later
            // calls return that instance without querying again, even if loading failed.
            return cacheService.LocalDevice ??= new LocalDevice();
        }

        /// <summary>
        /// Ids of zero or below return null without opening a connection. Otherwise it returns the
        /// first row with that Id, or null when there is none. The other single-item getters below
        /// follow the same pattern.
        /// </summary>
        public RollPrinter? LocalRollPrinterGet(int rollPrinterId)
        {
            if (rollPrinterId <= 0)
            {
                return default;
            }

            using var connection = InitConnection();
            return connection.QueryFirstOrDefault<RollPrinter>("SELECT * FROM RollPrinter WHERE Id=@rollPrinterId;", new {rollPrinterId});
        }

        /// <summary>
        /// Dapper's Query buffers results by default, so the returned sequence can be enumerated
        /// after the connection is disposed at the end of the method.
        /// </summary>
        public IEnumerable<RollPrinter> LocalRollPrinterListGet()
        {
            using var connection = InitConnection();
            return connection.Query<RollPrinter>("SELECT * FROM RollPrinter;");
        }

        public CustomerDisplay? GetLocalCustomerDisplay(int customerDisplayId)
        {
            if (customerDisplayId <= 0)
            {
                return default;
            }

            using var connection = InitConnection();
            return connection.QueryFirstOrDefault<CustomerDisplay>("SELECT * FROM CustomerDisplay WHERE Id=@customerDisplayId;", new {customerDisplayId});
        }

        public IEnumerable<CustomerDisplay> GetLocalCustomerDisplayList()
        {
            using var connection = InitConnection();
            return connection.Query<CustomerDisplay>("SELECT * FROM CustomerDisplay;");
        }

        public SecondScreenConfig? GetSecondScreenConfig()
        {
            using var connection = InitConnection();
            return connection.QueryFirstOrDefault<SecondScreenConfig>("SELECT * FROM SecondScreenConfig;");
        }

        public Scale? GetLocalScale(int scaleId)
        {
            if (scaleId <= 0)
            {
                return default;
            }

            using var connection = InitConnection();
            return connection.QueryFirstOrDefault<Scale>("SELECT * FROM Scales WHERE Id=@scaleId;", new {scaleId});
        }

        public IEnumerable<Scale> GetLocalScalesList()
        {
            using var connection = InitConnection();
            return connection.Query<Scale>("SELECT * FROM Scales;");
        }

        public CashDrawer? GetLocalCashDrawer(int id)
        {
            if (id <= 0)
            {
                return default;
            }

            using var connection = InitConnection();
            return connection.QueryFirstOrDefault<CashDrawer>("SELECT * FROM CashDrawer WHERE Id=@id;", new {id});
        }

        public IEnumerable<CashDrawer> GetLocalCashDrawerList()
        {
            using var connection = InitConnection();
            return connection.Query<CashDrawer>("SELECT * FROM CashDrawer;");
        }
        #endregion

        #region Device
        /// <summary>
        /// Returns every device, including those with Id of zero or below, and fills only Id and
        /// Name. A NULL or empty Name becomes 'Online', so a row with Name '' is listed as
        /// 'Online'.
        /// </summary>
        public IList<Device> GetDevices()
        {
            using var connection = InitConnection();
            return connection.Query<Device>("SELECT Id, COALESCE(NULLIF(Name, ''), 'Online') AS 'Name' FROM Device;").ToList();
        }

        /// <summary>
        /// Unlike GetDevices, this method skips rows with Id of zero or below and loads all
        /// columns.
        /// </summary>
        public IEnumerable<Device> GetDevicesLocal()
        {
            using var connection = InitConnection();
            return connection.Query<Device>("SELECT * FROM Device WHERE Id > 0;");
        }

        /// <summary>
        /// Loads only Id and LocalServerPwd for the id returned by GetDeviceId. The other Device
        /// properties keep their defaults.
        /// </summary>
        public Device? GetDevice()
        {
            using var connection = InitConnection();
            var deviceId = GetDeviceId();
            return connection.QueryFirstOrDefault<Device>("SELECT Id, LocalServerPwd FROM Device WHERE Id=@deviceId;", new {deviceId});
        }

        /// <summary>
        /// Dapper runs the UPDATE once for each element of devices. Only LocalServerPwd changes,
        /// and an element whose Id has no row updates nothing.
        /// </summary>
        public void UpdateDevices(IEnumerable<Device> devices)
        {
            using var connection = InitConnection();
            connection.Execute(
                @"UPDATE Device SET LocalServerPwd=@LocalServerPwd WHERE Id=@Id;",
                devices);
        }
        #endregion

        #region Organization
        public string[] GetOrganizationEACCodes()
        {
            var org = GetCurrentOrganization();
            // Always returns four entries in this fixed order, with the principal code first.
            return new[] {org.EacCodePrincipal, org.EacCodeSecondary1, org.EacCodeSecondary2, org.EacCodeSecondary3};
        }
        #endregion

        #region Document
        public async Task<IEnumerable<DocumentHeader>> GetOrdersAsync(string filter, int customerId, int customerDeviceId, bool activeOrders, int skip, int take)
        {
            var connection = InitConnection();
            try
            {
                var query = @"SELECT * FROM PendingDocumentHeader WHERE IsActive=@activeOrders ";
                if (customerId > 0)
                {
                    query += @"AND CustomerId=@customerId AND CustomerDeviceId=@customerDeviceId ";
                }

                if (!string.IsNullOrWhiteSpace(filter))
                {
                    query += @"AND (CustomerTaxID LIKE @filter OR CustomerName LIKE @filter) ";
                }

                query += @"ORDER BY DocumentDate DESC LIMIT @skip,@take;";
                // The filter is wrapped in % so that it matches anywhere in the column, and every
                // parameter is bound even when its clause was not appended.
                return await connection.QueryAsync<DocumentHeader>(query, new {activeOrders, customerId, customerDeviceId, filter = $"%{filter}%", skip, take}).ConfigureAwait(false);
            }
            finally
            {
                // The finally block runs only after the awaited query completes, so the connection
                // is still open while the rows are read.
                connection?.Dispose();
            }
        }

        /// <summary>
        /// Builds the same WHERE clause as GetOrdersAsync without ORDER BY and LIMIT, so its result
        /// is the total number of rows the paging walks through. Changes to one filter have to be
        /// made in both methods.
        /// </summary>
        public async Task<int> GetOrdersCountAsync(string filter, int customerId, int customerDeviceId, bool activeOrders)
        {
            var connection = InitConnection();
            try
            {
                var query = @"SELECT COUNT(1) FROM PendingDocumentHeader WHERE IsActive=@activeOrders ";
                if (customerId > 0)
                {
                    query += @"AND CustomerId=@customerId AND CustomerDeviceId=@customerDeviceId ";
                }

                if (!string.IsNullOrWhiteSpace(filter))
                {
                    query += @"AND (CustomerTaxID LIKE @filter OR CustomerName LIKE @filter) ";
                }

                return await connection.ExecuteScalarAsync<int>(query, new {activeOrders, customerId, customerDeviceId, filter = $"%{filter}%"}).ConfigureAwait(false);
            }
            finally
            {
                connection?.Dispose();
            }
        }

        /// <summary>
        /// Returns one page of an order's lines ordered by Id. The page is selected with the same
        /// offset and count semantics as GetOrdersAsync.
        /// </summary>
        public async Task<IEnumerable<DocumentLine>> GetOrderLinesAsync(int orderId, int orderDeviceId, int skip, int take)
        {
            var connection = InitConnection();
            try
            {
                return await connection.QueryAsync<DocumentLine>(
                    @"SELECT * 
FROM PendingDocumentLine 
WHERE DocumentId=@orderId AND DocumentDeviceId=@orderDeviceId 
ORDER BY Id LIMIT @skip,@take;",
                    new {orderId, orderDeviceId, skip, take}
                ).ConfigureAwait(false);
            }
            finally
            {
                connection?.Dispose();
            }
        }

        /// <summary>
        /// Counts every line of the order, matched by both DocumentId and DocumentDeviceId, to go
        /// with the paged GetOrderLinesAsync.
        /// </summary>
        public async Task<int> GetOrderLinesCountAsync(int orderId, int orderDeviceId)
        {
            var connection = InitConnection();
            try
            {
                return await connection.ExecuteScalarAsync<int>("SELECT COUNT(1) FROM PendingDocumentLine WHERE DocumentId=@orderId AND DocumentDeviceId=@orderDeviceId;",
                    new
                    {
                        orderId, orderDeviceId
                    }).ConfigureAwait(false);
            }
            finally
            {
                connection?.Dispose();
            }
        }
        #endregion Documents

        #region Contact
        /// <summary>
        /// The UPDATE has no WHERE clause, so every Organization row gets the contact's Id and
        /// DeviceId.
        /// </summary>
        public void UpdateOrganizationContact(Contact contact)
        {
            using var connection = InitConnection();
            connection.Execute("UPDATE Organization SET ContactId=@Id, ContactDeviceId=@DeviceId;", contact);
        }

        /// <summary>
        /// A null contactId returns null without starting a task. Otherwise the synchronous lookup
        /// runs on the thread pool through Task.Run, on its own connection.
        /// </summary>
        public async Task<Contact?> GetOrganizationContactAsync(int? contactId, int? deviceId)
        {
            if (contactId == null)
            {
                return default;
            }

            return await Task.Run(() =>
            {
                using var connection = InitConnection();

                var result = GetOrganizationContact(connection, contactId, deviceId);
                return result;
            });
        }

        /// <summary>
        /// Takes an open connection from the caller and matches the contact on both Id and
        /// DeviceId, because an Id alone is not enough to identify one contact.
        /// </summary>
        private Contact? GetOrganizationContact(DbConnection connection, int? contactId, int? deviceId)
        {
            if (contactId == null)
            {
                return default;
            }

            return connection.QueryFirstOrDefault<Contact>("SELECT * FROM Contact WHERE Id=@Id AND DeviceId = @DeviceId;", new
            {
                Id = contactId.Value, deviceId = deviceId.Value
            });
        }
        #endregion

        #region DocumentHeader
        /// <summary>
        /// Counts billing documents flagged for insert or update. A row with both flags set is
        /// counted once.
        /// </summary>
        public async Task<int> GetNumberBillingDocumentPendingIntegration()
        {
            var number = await Task.Run(() =>
            {
                using var connection = InitConnection();
                return connection.ExecuteScalar<int>("SELECT COUNT(1) FROM DocumentHeader WHERE MarkToInsert=1 OR MarkToUpdate=1;");
            });
            return number;
        }
        #endregion

        #region MeasureUnit
        /// <summary>
        /// Returns only the units with IsActive=1, while GetMeasureUnits below returns all of them.
        /// </summary>
        public IEnumerable<MeasureUnit> GetMeasureUnitsActive()
        {
            using var connection = InitConnection();
            return connection.Query<MeasureUnit>("SELECT * FROM MeasureUnit WHERE IsActive=1;");
        }

        public IEnumerable<MeasureUnit> GetMeasureUnits()
        {
            using var connection = InitConnection();
            return connection.Query<MeasureUnit>("SELECT * FROM MeasureUnit;");
        }

        /// <summary>
        /// Null or empty input returns without opening a connection. Incoming units that match a
        /// local row by Id and DeviceId overwrite that row's editable fields. Incoming units with
        /// Id 0 are inserted as new rows on this device.
        /// </summary>
        public void UpdateMeasureUnits(IEnumerable<MeasureUnit> measureUnits)
        {
            if (measureUnits == null || !measureUnits.Any())
            {
                return;
            }

            using var connection = InitConnection();

            var localUnits = connection.Query<MeasureUnit>("SELECT * FROM MeasureUnit;");
            // The local units are changed in memory here and then written back. Dapper's buffered
            // result holds these same objects, so the edits reach both UPDATE statements below.
            foreach (var mu in localUnits)
            {
                var nmu = measureUnits.FirstOrDefault(c => c.Id == mu.Id && c.DeviceId == mu.DeviceId);
                if (nmu != null)
                {
                    mu.IsActive = nmu.IsActive;
                    mu.AskForValue = nmu.AskForValue;
                    mu.Description = nmu.Description;
                    mu.Code = nmu.Code;
                }
            }

            // Every local unit is written back and flagged with MarkToUpdate=1, not only the units
            // that matched an incoming one.
            connection.Execute(
                @"UPDATE MeasureUnit SET AskForValue=@AskForValue,Code=@Code,Description=@Description,IsActive=@IsActive,MarkToUpdate=1 
WHERE DeviceId=@DeviceId AND Id=@Id;",
                localUnits);
            // Copies each unit's current Code into the products that use it and refreshes their
            // LastUpdateDate, so products follow a renamed code.
            connection.Execute(
                @"UPDATE Product SET MeasureUnitCode=@Code,LastUpdateDate=CURRENT_TIMESTAMP 
WHERE MeasureUnitId=@Id AND MeasureUnitDeviceId=@DeviceId;",
                localUnits);

            var missingUnits = measureUnits.Where(c => c.Id == 0).ToArray();
            if (missingUnits == null || missingUnits.Length == 0)
            {
                return;
            }

            var deviceId = GetDeviceId();
            // The value from GetNextTableId is used for the first new unit and increased by one
            // for each unit after it. For example, 12 with two new units gives Ids 12 and 13.
            var id = GetNextTableId(connection, deviceId, nameof(MeasureUnit));
            // The organization comes from the cache, and its Id is stamped on each new unit.
            var organization = cacheService.Organization;
            foreach (var mu in missingUnits)
            {
                mu.Id = id++;
                mu.DeviceId = deviceId;
                mu.OrganizationId = organization.Id;
            }

            connection.Execute(
                @"INSERT INTO MeasureUnit 
(Id,DeviceId,AskForValue,Code,Description,IsActive,OrganizationId,MarkToUpdate) VALUES 
(@Id,@DeviceId,@AskForValue,@Code,@Description,@IsActive,@OrganizationId,1);",
                missingUnits);
        }
        #endregion

        #region Product
        #region Class
        /// <summary>
        /// Task.Run moves the synchronous query off the caller's thread. ConfigureAwait(false)
        /// means the code after the await does not return to the caller's context.
        /// </summary>
        public async Task<IEnumerable<ETaxFreeProductClass>> GetProductClasses()
        {
            return await Task.Run(() =>
            {
                using var connection = InitConnection();
                return connection.Query<ETaxFreeProductClass>("SELECT * FROM ETaxFreeProductClass;");
            }).ConfigureAwait(false);
        }

        public async Task<IEnumerable<StocksMovementsCategories>> GetStocksMovementsCategories()
        {
            return await Task.Run(() =>
            {
                using var connection = InitConnection();
                return connection.Query<StocksMovementsCategories>("SELECT * FROM StocksMovementsCategories;");
            }).ConfigureAwait(false);
        }
        #endregion
        #endregion

        #region EmailConfig
        /// <summary>
        /// Returns the first EmailConfig row with its protected fields decrypted, or null when the
        /// table is empty.
        /// </summary>
        public EmailConfig? GetMailCredentials()
        {
            using var connection = InitConnection();
            var credentials = connection.QueryFirstOrDefault<EmailConfig>("SELECT * FROM EmailConfig;");
            return credentials != null ? DecryptEmailConfig(credentials) : credentials!;
        }

        public EmailConfig? DecryptEmailConfig(EmailConfig emailConfig)
        {
            // The device's key (the first device entry) protects the mail settings. Without that
            // key, the stored values are returned unchanged.
            if (GetLocalSettings().Devices.Values.FirstOrDefault() is not string key)
            {
                return emailConfig;
            }

            // Only Email, EmailAccount, SmtpUsername and SmtpPassword are decrypted, which are the
            // four fields EncryptMailCredentials encrypts. The object passed in is changed in
            // place and returned.
            emailConfig.Email = CryptoString.Decrypt(emailConfig.Email, key);
            emailConfig.EmailAccount = CryptoString.Decrypt(emailConfig.EmailAccount, key);
            emailConfig.SmtpUsername = CryptoString.Decrypt(emailConfig.SmtpUsername, key);
            emailConfig.SmtpPassword= CryptoString.Decrypt(emailConfig.SmtpPassword, key);
            return emailConfig;
        }

        public void UpdateMailCredentials(EmailConfig mailCredentials)
        {
            using var connection = InitConnection();
            //Check if exists
            mailCredentials = EncryptMailCredentials(mailCredentials)!;
            // An Id of zero or below means the settings have not been saved yet, so a new row is
            // inserted. Any other Id updates that row.
            if (mailCredentials.Id <= 0)
            {
                connection.Execute(
                    @"INSERT INTO EmailConfig
(Name,Email,EmailAccount,TemplateSAFT,TemplateDocument,SmtpHost,SmtpPort,UseSsl,StartTls,SmtpUsername,SmtpPassword,SystemDefaultCredentials) VALUES
(@Name,@Email,@EmailAccount,@TemplateSAFT,@TemplateDocument,@SmtpHost,@SmtpPort,@UseSSL,@StartTls,@SmtpUsername,@SmtpPassword,@SystemDefaultCredentials);", mailCredentials);
            }
            else
            {
                connection.Execute(
                    @"UPDATE EmailConfig SET 
SmtpHost=@SmtpHost,SmtpPort=@SmtpPort,UseSsl=@UseSSL,StartTls=@StartTls,
SmtpUsername=@SmtpUsername,SmtpPassword=@SmtpPassword,
Name=@Name,Email=@Email,EmailAccount=@EmailAccount,
TemplateDocument=@TemplateDocument,TemplateSAFT=@TemplateSAFT,
SystemDefaultCredentials=@SystemDefaultCredentials
WHERE Id=@Id;", mailCredentials);
            }
        }

        /// <summary>
        /// A null input returns null. Otherwise the same four fields that DecryptEmailConfig
        /// decrypts are encrypted in place.
        /// </summary>
        private EmailConfig? EncryptMailCredentials(EmailConfig credentials)
        {
            if (credentials == null)
            {
                return default;
            }

            // Without a device key the credentials are saved as they are, and reading them back
            // returns them as they are.
            if (GetLocalSettings().Devices.Values.FirstOrDefault() is not string key)
            {
                return credentials;
            }

            credentials.Email = CryptoString.Encrypt(credentials.Email, key);
            credentials.EmailAccount = CryptoString.Encrypt(credentials.EmailAccount, key);
            credentials.SmtpUsername = CryptoString.Encrypt(credentials.SmtpUsername, key);
            credentials.SmtpPassword = CryptoString.Encrypt(credentials.SmtpPassword, key);

            return credentials;
        }
        #endregion

        #region EmailTemplate
        /// <summary>
        /// Replaces all templates by deleting every row and then inserting the given ones. Null or
        /// empty input returns early and keeps the existing rows.
        /// </summary>
        public void UpdateEmailTemplates(IEnumerable<EmailTemplate> templates)
        {
            if (templates == null || !templates.Any())
            {
                return;
            }

            using var connection = InitConnection();
            connection.Execute("DELETE FROM EmailTemplate");
            connection.Execute(
                @"INSERT INTO EmailTemplate (Code,Template,TemplateText,Subject)
VALUES (@Code,@Template,@TemplateText,@Subject);", templates);
        }

        /// <summary>
        /// A blank code returns null without a query. Otherwise it returns the first template with
        /// that code, or null when there is none.
        /// </summary>
        public EmailTemplate? GetEmailTemplate(string code)
        {
            if (string.IsNullOrWhiteSpace(code))
            {
                return default;
            }

            using var connection = InitConnection();
            return connection.QueryFirstOrDefault<EmailTemplate>("SELECT * FROM EmailTemplate WHERE Code = @code", new
            {
                code
            });
        }
        #endregion

        #region EmailContatcts
        /// <summary>
        /// Returns an empty array when there are no contacts. Otherwise each contact's Email and
        /// Name are decrypted with the Devices entry for that contact's own DeviceId, unlike mail
        /// settings, which always use the first entry.
        /// </summary>
        public IEnumerable<MailContacts>? GetMailContacts()
        {
            using var connection = InitConnection();
            var contacts = connection.Query<MailContacts>("SELECT * FROM MailContacts;");
            if (contacts == null || !contacts.Any())
            {
                return Array.Empty<MailContacts>();
            }

            var legacyKey = GetLocalSettings();
            foreach (var cont in contacts)
            {
                cont.Email = CryptoString.Decrypt(cont.Email, legacyKey.Devices[cont.DeviceId]);
                cont.Name = CryptoString.Decrypt(cont.Name, legacyKey.Devices[cont.DeviceId]);
            }

            // The returned objects are the ones decrypted in the loop, because Dapper's buffered
            // result holds the same instances.
            return contacts;
        }
        #endregion
    }
}
