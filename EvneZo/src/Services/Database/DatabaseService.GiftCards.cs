/*
 * Data-access methods for one part of DatabaseService: a filtered customer count, device and
 * license lookups, address text assembly with decryption, gift card paging and saving, POS PIN
 * changes, customer payments, label settings and the dates used to track synchronisation. Most
 * methods open their own connection through InitConnection and dispose it before returning; the
 * customer count instead runs on the shared cacheConnection. New gift cards and customer payments
 * get their Id from GetNextTableIdAsync for the current device and are stamped with GetDeviceId,
 * so the license must already be in cacheService or the device id falls back to 0. Writes set
 * MarkToInsert, MarkToUpdate or Deleted flags on rows rather than touching anything else.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Newtonsoft.Json;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        #region CacheConnection
        /// <summary>
        /// Counts customers matching a free-text filter plus optional per-column grid filters,
        /// building the WHERE clause piece by piece. It runs on cacheConnection, which this method
        /// does not dispose.
        /// </summary>
        public async Task<int> GetCustomersAllCountAsync(string filter, FilterDataGridCustomer filterDataGrid)
        {
            // "WHERE 1=1" lets every later clause start with "AND" whether or not an earlier one
            // was added.
            var query = "SELECT COUNT(1) FROM Customer WHERE 1=1 ";

            if (!string.IsNullOrWhiteSpace(filter))
            {
                // For filter "ab" the parameter filterLike becomes "%ab%", so Name or
                // TaxRegistrationNumber containing "ab" matches, while Number must equal "ab"
                // exactly.
                query += "AND (Name LIKE @filterLike OR TaxRegistrationNumber LIKE @filterLike OR Number=@filter) ";
            }

            // A null grid filter leaves only the free-text clause; its properties are still read
            // with ?. when the parameters are built, so they go in as null.
            if (filterDataGrid != null)
            {
                // A clause is added only when both a value is set and the filter kind is one of
                // the switch cases; any other kind adds nothing.
                if (filterDataGrid.IsActive != null)
                {
                    switch (filterDataGrid.IsActiveFilter)
                    {
                        case FilterTypeBool.Equal:
                            query += "AND IsActive=@IsActive ";
                            break;
                        case FilterTypeBool.NotEqual:
                            query += "AND IsActive<>@IsActive ";
                            break;
                    }
                }

                if (filterDataGrid.IsFavorite != null)
                {
                    switch (filterDataGrid.IsFavoriteFilter)
                    {
                        case FilterTypeBool.Equal:
                            query += "AND IsFavorite=@IsFavorite ";
                            break;
                        case FilterTypeBool.NotEqual:
                            query += "AND IsFavorite<>@IsFavorite ";
                            break;
                    }
                }

                // With Name "Jo", StartWidth gives LIKE 'Jo%', EndWidth '%Jo', Contains '%Jo%';
                // the wildcards are concatenated in SQL, so the value itself is passed unchanged.
                if (!string.IsNullOrWhiteSpace(filterDataGrid.Name))
                {
                    switch (filterDataGrid.NameFilter)
                    {
                        case FilterTypeString.StartWidth:
                            query += "AND Name LIKE CONCAT(@Name, '%') ";
                            break;
                        case FilterTypeString.EndWidth:
                            query += "AND Name LIKE CONCAT('%', @Name) ";
                            break;
                        case FilterTypeString.Contains:
                            query += "AND Name LIKE CONCAT('%', @Name, '%') ";
                            break;
                        case FilterTypeString.Equal:
                            query += "AND Name=@Name ";
                            break;
                        case FilterTypeString.NotEqual:
                            query += "AND Name<>@Name ";
                            break;
                    }
                }

                if (!string.IsNullOrWhiteSpace(filterDataGrid.TaxRegistrationNumber))
                {
                    switch (filterDataGrid.TaxRegistrationNumberFilter)
                    {
                        case FilterTypeString.StartWidth:
                            query += "AND TaxRegistrationNumber LIKE CONCAT(@TaxRegistrationNumber, '%') ";
                            break;
                        case FilterTypeString.EndWidth:
                            query += "AND TaxRegistrationNumber LIKE CONCAT('%', @TaxRegistrationNumber) ";
                            break;
                        case FilterTypeString.Contains:
                            query += "AND TaxRegistrationNumber LIKE CONCAT('%', @TaxRegistrationNumber, '%') ";
                            break;
                        case FilterTypeString.Equal:
                            query += "AND TaxRegistrationNumber=@TaxRegistrationNumber ";
                            break;
                        case FilterTypeString.NotEqual:
                            query += "AND TaxRegistrationNumber<>@TaxRegistrationNumber ";
                            break;
                    }
                }

                // Number is compared as text here, so StartWidth with "1" matches "1", "10" and
                // "105".
                if (!string.IsNullOrWhiteSpace(filterDataGrid.Number))
                {
                    switch (filterDataGrid.NumberFilter)
                    {
                        case FilterTypeString.StartWidth:
                            query += "AND Number LIKE CONCAT(@Number, '%') ";
                            break;
                        case FilterTypeString.EndWidth:
                            query += "AND Number LIKE CONCAT('%', @Number) ";
                            break;
                        case FilterTypeString.Contains:
                            query += "AND Number LIKE CONCAT('%', @Number, '%') ";
                            break;
                        case FilterTypeString.Equal:
                            query += "AND Number=@Number ";
                            break;
                        case FilterTypeString.NotEqual:
                            query += "AND Number<>@Number ";
                            break;
                    }
                }

                // Numeric comparisons use the same parameter name as the property, so each case
                // only changes the operator.
                if (filterDataGrid.MaxCurrentAccount != null)
                {
                    switch (filterDataGrid.MaxCurrentAccountFilter)
                    {
                        case FilterType.LessThan:
                            query += "AND MaxCurrentAccount < @MaxCurrentAccount ";
                            break;
                        case FilterType.LessOrEqualThan:
                            query += "AND MaxCurrentAccount <= @MaxCurrentAccount ";
                            break;
                        case FilterType.GreaterThan:
                            query += "AND MaxCurrentAccount > @MaxCurrentAccount ";
                            break;
                        case FilterType.GreaterOrEqualThan:
                            query += "AND MaxCurrentAccount >= @MaxCurrentAccount ";
                            break;
                        case FilterType.Equal:
                            query += "AND MaxCurrentAccount = @MaxCurrentAccount ";
                            break;
                        case FilterType.NotEqual:
                            query += "AND MaxCurrentAccount <> @MaxCurrentAccount ";
                            break;
                    }
                }

                if (filterDataGrid.DiscountPercent != null)
                {
                    switch (filterDataGrid.DiscountPercentFilter)
                    {
                        case FilterType.LessThan:
                            query += "AND DiscountPercent < @DiscountPercent ";
                            break;
                        case FilterType.LessOrEqualThan:
                            query += "AND DiscountPercent <= @DiscountPercent ";
                            break;
                        case FilterType.GreaterThan:
                            query += "AND DiscountPercent > @DiscountPercent ";
                            break;
                        case FilterType.GreaterOrEqualThan:
                            query += "AND DiscountPercent >= @DiscountPercent ";
                            break;
                        case FilterType.Equal:
                            query += "AND DiscountPercent = @DiscountPercent ";
                            break;
                        case FilterType.NotEqual:
                            query += "AND DiscountPercent <> @DiscountPercent ";
                            break;
                    }
                }
            }

            // Every property is passed whether or not its clause was added;
            // QueryFirstOrDefaultAsync<int> gives 0 if no row comes back.
            return await cacheConnection.QueryFirstOrDefaultAsync<int>(query, new
            {
                filter,
                filterLike = "%" + filter + "%",
                filterDataGrid?.IsActive,
                filterDataGrid?.IsFavorite,
                filterDataGrid?.Name,
                filterDataGrid?.TaxRegistrationNumber,
                filterDataGrid?.Number,
                filterDataGrid?.MaxCurrentAccount,
                filterDataGrid?.DiscountPercent
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Carregar customer do sistema.
        /// </summary>
        public Customer GetDefaultCustomer()
        {
            // Reads the single row flagged IsSystemOwned, then hands its Id and DeviceId to
            // DecryptCustomer, whose result is returned instead of the raw row.
            using (var connection = InitConnection(false, false))
            {
                var customer = connection.QueryFirstOrDefault<Customer>("SELECT * FROM Customer WHERE IsSystemOwned=1 LIMIT 1;");
                return DecryptCustomer(customer.Id, customer.DeviceId);
            }
        }

        /// <summary>
        /// Ir buscar o Id do dispositivo actual.
        /// </summary>
        public int GetDeviceId()
        {
            // Device id comes from the cached license, not the database; with no license cached it
            // is 0, which is what new rows would then be stamped with.
            return cacheService.License?.DeviceId ?? 0;
        }

        /// <summary>
        /// Get the name of this device registred in the server.
        /// </summary>
        public string GetDeviceName()
        {
            // Null when no license is cached.
            return cacheService.License?.AppLocalName;
        }

        /// <summary>
        /// Ir buscar a configuração de comuinicação com o estado
        /// </summary>
        public async Task<FiscalComunication> GetFiscalComunicationAsync()
        {
            // Reads the first row of FiscalComunication; null when the table is empty.
            using (var connection = InitConnection())
            {
                return await connection.QueryFirstOrDefaultAsync<FiscalComunication>("SELECT * FROM FiscalComunication;").ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Actualizar configutação de comunicação com o estado
        /// </summary>
        public void UpdateFiscalComunication(FiscalComunication fiscal)
        {
            // Delegates to the overload that takes a connection, passing null as its third
            // argument.
            using (var connection = InitConnection())
            {
                UpdateFiscalComunication(fiscal, connection, null);
            }
        }

        /// <summary>
        /// Ir buscar o full texto de um endereço.
        /// </summary>
        public async Task<string> AddressFullGetAsync(int addressId, int deviceId, bool formatForPrinting)
        {
            // Address rows are keyed by Id and DeviceId together, since ids are only unique per
            // device.
            using (var connection = InitConnection())
            {
                var address = await connection.QueryFirstOrDefaultAsync<Address>("SELECT * FROM Address WHERE Id=@addressId AND DeviceId=@deviceId;", new { addressId, deviceId }).ConfigureAwait(false);
                if (address == null)
                {
                    // Unknown address yields an empty string rather than null.
                    return string.Empty;
                }

                // The activation key of the device that created the address is the decryption key;
                // if local settings don't list that device, the address can't be read and an empty
                // string is returned.
                if (GetLocalSettings().Devices.TryGetValue(address.DeviceId, out var activationKey))
                {
                    // An encrypted free-text DetailAddress takes priority and is returned
                    // decrypted, skipping the zip code and country lookups.
                    if (!string.IsNullOrWhiteSpace(address.DetailAddress))
                    {
                        return CryptoString.Decrypt(address.DetailAddress, activationKey);
                    }

                    // The zip code id is stored either in plain form (ZipCodeId) or encrypted
                    // (ZipCodeIdEcp); the encrypted one, when present, wins.
                    if (string.IsNullOrWhiteSpace(address.ZipCodeIdEcp))
                    {
                        address.ZipCode = await connection.QueryFirstOrDefaultAsync<ZipCode>("SELECT * FROM ZipCode WHERE Id=@ZipCodeId;", new { address.ZipCodeId }).ConfigureAwait(false);
                    }
                    else
                    {
                        var id = CryptoString.Decrypt(address.ZipCodeIdEcp, activationKey);
                        address.ZipCode = await connection.QueryFirstOrDefaultAsync<ZipCode>("SELECT * FROM ZipCode WHERE Id=@id;", new { id }).ConfigureAwait(false);
                    }

                    // Country is looked up only when the zip code row exists, so
                    // GetAddressDescription must cope with a null ZipCode.
                    if (address.ZipCode != null)
                    {
                        address.ZipCode.Country = await connection.QueryFirstOrDefaultAsync<Country>("SELECT * FROM Country WHERE Id=@CountryId;", new { address.ZipCode.CountryId }).ConfigureAwait(false);
                    }

                    return GetAddressDescription(address, formatForPrinting);
                }

                return string.Empty;
            }
        }


        /// <summary>
        /// Methodo mais rapido para ir buscar o endereço.
        /// </summary>
        public string AddressFullGet(Address address, bool formatForPrinting)
        {
            // Works from an already loaded Address, so no lookups or decryption happen; the caller
            // must have filled ZipCode and Country.
            return GetAddressDescription(address, formatForPrinting);
        }

        /// <summary>
        /// Obter um giftcard pelo código.
        /// </summary>
        public async Task<GiftCard> GiftCardsGetAsync(string code)
        {
            // Exact code match; returns null when no card has that code.
            using (var connection = InitConnection())
            {
                const string query = "SELECT * FROM GiftCard WHERE Code=@code;";
                return await connection.QueryFirstOrDefaultAsync<GiftCard>(query, new { code })
                    .ConfigureAwait(false);
            }
        }


        /// <summary>
        /// Obter uma página de giftcards filtrados.
        /// </summary>
        public Task<GiftCard[]> GiftCardsGetRangeAsync(string code, bool loadOnlyActive, bool loadOnlyUnused, int skip, int take)
        {
            // The synchronous Dapper query is wrapped in Task.Run so the caller can await it
            // without blocking.
            return Task.Run(() =>
            {
                using (var connection = InitConnection())
                {
                    // Filters here must stay the same as in GiftCardsGetCountAsync so page counts
                    // agree with page contents.
                    var query = "SELECT * FROM GiftCard WHERE 1=1 ";

                    if (loadOnlyActive)
                    {
                        query += "AND IsActive=1 ";
                    }

                    if (loadOnlyUnused)
                    {
                        // "Unused" means nothing has been spent from the card yet.
                        query += "AND TotalUsed=0 ";
                    }

                    if (!string.IsNullOrWhiteSpace(code))
                    {
                        query += "AND Code=@code ";
                    }

                    // LIMIT offset,count: skip 20 and take 10 returns the 21st to 30th cards,
                    // newest first by CreatedDate.
                    query += "ORDER BY CreatedDate DESC LIMIT @skip,@take;";
                    // buffered: true loads all rows before the connection is disposed, and ToArray
                    // copies them out.
                    return connection.Query<GiftCard>(query, new { code, skip, take }, buffered: true).ToArray();
                }
            });
        }


        /// <summary>
        /// Contar os giftcards filtrados.
        /// </summary>
        public Task<int> GiftCardsGetCountAsync(string code, bool loadOnlyActive, bool loadOnlyUnused)
        {
            // Same filters as GiftCardsGetRangeAsync but counts rows, for computing the number of
            // pages.
            return Task.Run(() =>
            {
                using (var connection = InitConnection())
                {
                    var query = "SELECT COUNT(1) FROM GiftCard WHERE 1=1 ";

                    if (loadOnlyActive)
                    {
                        query += "AND IsActive=1 ";
                    }

                    if (loadOnlyUnused)
                    {
                        query += "AND TotalUsed=0 ";
                    }

                    if (!string.IsNullOrWhiteSpace(code))
                    {
                        query += "AND Code=@code ";
                    }

                    // ExecuteScalar<int> reads the single COUNT value.
                    return connection.ExecuteScalar<int>(query, new { code });
                }
            });
        }

        /// <summary>
        /// Actualiza ou insere um novo giftcard.
        /// </summary>
        /// <param name="giftCard"></param>
        public async Task GiftCardUpdateAsync(GiftCard giftCard)
        {
            // Id above zero means the card already exists and is updated; otherwise it is inserted
            // as a new card.
            using (var connection = InitConnection())
            {
                if (giftCard.Id > 0)
                {
                    await Task.Run(() =>
                    {
                        // The update sets MarkToUpdate=1 to flag the row for syncing, and leaves
                        // CreatedDate, OrganizationId and UserId as they were at insert.
                        connection.Execute("UPDATE GiftCard SET \r\nCode=@Code,Description=@Description,IsActive=@IsActive,MarkToUpdate=1,Total=@Total,TotalUsed=@TotalUsed,UsedDate=@UsedDate,\r\nValidUntil=@ValidUntil,Discount=@Discount,UsedTimes=@UsedTimes \r\nWHERE DeviceId=@DeviceId AND Id=@Id;", giftCard);
                    }).ConfigureAwait(false);
                    return;
                }
                // A single card goes through the same insert path as a batch, so it gets the same
                // id and ownership stamping.
                await GiftCardsInsert(connection, new[] { giftCard }).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Insere novos giftcards.
        /// </summary>
        public async Task GiftCardsInsertAsync(GiftCard[] giftCards)
        {
            using (var connection = InitConnection())
            {
                await GiftCardsInsert(connection, giftCards).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Inserts cards on the caller's connection, first overwriting id, device, organization,
        /// user, creation date and usage count on each object, so the caller sees the assigned
        /// values.
        /// </summary>
        private async Task GiftCardsInsert(DbConnection connection, params GiftCard[] giftCards)
        {
            var deviceId = GetDeviceId();
            // One next id is fetched for the whole batch and then incremented locally: if it is 7,
            // three cards get 7, 8 and 9.
            var id = await GetNextTableIdAsync(connection, deviceId, "GiftCard").ConfigureAwait(false);
            foreach (var giftCard in giftCards)
            {
                giftCard.Id = id++;
                giftCard.DeviceId = deviceId;
                giftCard.OrganizationId = cacheService.Organization.Id;
                giftCard.UserId = cacheService.CurrentUser.UserId;
                giftCard.CreatedDate = DateTime.Now;
                // A new card always starts with zero uses regardless of what the caller set.
                giftCard.UsedTimes = 0;
            }
            // MarkToInsert=1 and MarkToUpdate=0 are literals, flagging the row as new for syncing.
            const string query = "INSERT INTO GiftCard (Code,CreatedDate,Description,DeviceId,Id,IsActive,MarkToInsert,MarkToUpdate,OrganizationId,Total,TotalUsed,UserId,ValidUntil,Discount,UsedTimes)\r\nVALUES(@Code,@CreatedDate,@Description,@DeviceId,@Id,@IsActive,1,0,@OrganizationId,@Total,@TotalUsed,@UserId,@ValidUntil,@Discount,@UsedTimes);";
            // Passing the array makes Dapper run the INSERT once per card.
            await connection.ExecuteAsync(query, giftCards)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Elimina definitivamente um giftcard.
        /// </summary>
        /// <param name="giftCard"></param>
        public async Task GiftCardDeleteAsync(GiftCard giftCard)
        {
            // Removes the row outright, unlike customer payments, which are only flagged as
            // deleted.
            using (var connection = InitConnection())
            {
                const string query = "DELETE FROM GiftCard WHERE Id=@Id AND DeviceId=@DeviceId;";
                await connection.ExecuteAsync(query, giftCard)
                    .ConfigureAwait(false);
            }
        }


        /// <summary>
        /// Alterar o pin do POS de um utilizador.
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        public async Task ChangePosPinAsync(string username, string password)
        {
            using (var connection = InitConnection())
            {
                // Only a hash of the new PIN is stored; the plain value is not written.
                var hash = CreatePasswordHash(password);
                const string query = "UPDATE User SET PosPinHash=@pass WHERE UserName=@username;";
                // Rows are matched by UserName; an unknown user updates nothing and raises no
                // error.
                await connection.ExecuteAsync(query, new
                {
                    username,
                    pass = hash
                }).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Get costumer payment using id and device of it.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="deviceId"></param>
        public async Task<CustomerPayment> CustomerPaymentGetAsync(int id, int deviceId)
        {
            using (var connection = InitConnection())
            {
                // Payments are keyed by Id and DeviceId together; returns null when not found.
                const string query = "SELECT * FROM CustomerPayment WHERE Id=@id AND DeviceId=@deviceId;";
                return await connection.QueryFirstOrDefaultAsync<CustomerPayment>(query, new { id, deviceId })
                    .ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Delete customer payment.
        /// </summary>
        /// <param name="customerPayment"></param>
        public async Task<bool> CustomerPaymentDeleteAsync(CustomerPayment customerPayment)
        {
            using (var connection = InitConnection())
            {
                // A soft delete: the row stays, flagged Deleted and MarkToUpdate for syncing.
                const string query = "UPDATE CustomerPayment SET Deleted=1,MarkToUpdate=1 WHERE Id=@Id AND DeviceId=@DeviceId;";
                // True only when a matching row was flagged; false when the Id and DeviceId pair
                // does not exist.
                return await connection.ExecuteAsync(query, new
                {
                    customerPayment.Id,
                    customerPayment.DeviceId
                }).ConfigureAwait(false) > 0;
            }
        }

        /// <summary>
        /// Save customer payment.
        /// </summary>
        /// <param name="customerPayment"></param>
        public async Task<bool> CustomerPaymentSaveAsync(CustomerPayment customerPayment)
        {
            using (var connection = InitConnection())
            {
                // Id above zero updates the existing row; the caller's MarkToUpdate and Deleted
                // values are written as given.
                if (customerPayment.Id > 0)
                {
                    const string updateQuery =
                        "UPDATE CustomerPayment SET UserId=@UserId,CustomerId=@CustomerId,CustomerDeviceId=@CustomerDeviceId,Description=@Description,\r\nTotal=@Total,Date=@Date,MarkToUpdate=@MarkToUpdate,Deleted=@Deleted WHERE Id=@Id AND DeviceId=@DeviceId;";
                    return await connection.ExecuteAsync(updateQuery, customerPayment).ConfigureAwait(false) > 0;
                }
                // New payments take ownership from the cached organization and current user, and
                // their id from the next free id for this device.
                var organization = cacheService.Organization;
                var user = cacheService.CurrentUser;
                var deviceId = GetDeviceId();
                var id = await GetNextTableIdAsync(connection, deviceId, "CustomerPayment").ConfigureAwait(false);
                customerPayment.Id = id;
                customerPayment.DeviceId = deviceId;
                customerPayment.OrganizationId = organization.Id;
                customerPayment.UserId = user.UserId;

                const string query =
                    "INSERT INTO CustomerPayment (Id,DeviceId,OrganizationId,UserId,CustomerId,CustomerDeviceId,Description,Total,Date,MarkToUpdate,Deleted)\r\nVALUES(@Id,@DeviceId,@OrganizationId,@UserId,@CustomerId,@CustomerDeviceId,@Description,@Total,@Date,@MarkToUpdate,@Deleted);";
                // Returns true when the insert affected a row; the assigned Id and DeviceId stay
                // on the passed object.
                return await connection.ExecuteAsync(query, customerPayment).ConfigureAwait(false) > 0;
            }
        }

        /// <summary>
        /// Get label settings for one type.
        /// </summary>
        public async Task<LabelReportSettings> LabelReportSettingsGetAsync(LabelReportSettingsType type)
        {
            using (var connection = InitConnection())
            {
                // Several rows may exist for one type; the one with the highest Id is taken as
                // current.
                const string query = "SELECT * FROM LabelReportSettings WHERE TypeId=@type ORDER BY Id DESC LIMIT 1;";

                var localSettings = await connection.QueryFirstOrDefaultAsync<LabelReportSettings>(query, new { type })
                    .ConfigureAwait(false);
                // With no stored row, a fresh object carrying only the type is returned; it is not
                // saved here.
                if (localSettings == null)
                {
                    localSettings = new LabelReportSettings()
                    {
                        TypeId = type,
                    };
                }

                return localSettings;
            }
        }



        /// <summary>
        /// DateTime.MinValue stands for "never" when there is no current organization or no date
        /// recorded.
        /// </summary>
        public DateTime GetLastBillingIntegrationDate()
        {
            var org = GetCurrentOrganization();
            return org?.LastBillingIntegrationDate ?? DateTime.MinValue;
        }
        /// <summary>
        /// Takes the date of the document with the highest Number in the billing series; with no
        /// documents, QueryFirstOrDefault&lt;DateTime&gt; yields DateTime.MinValue.
        /// </summary>
        public DateTime GetLastDocumentDate(int billingNumberId)
        {
            using (var connection = InitConnection())
            {
                const string query = "SELECT DocumentDate FROM DocumentHeader WHERE BillingNumberId=@billingNumberId ORDER BY Number DESC LIMIT 1;";
                return connection.QueryFirstOrDefault<DateTime>(query, new { billingNumberId });
            }
        }
        /// <summary>
        /// Builds, for each device other than this one, the latest SystemModifiedDate among its
        /// pending documents.
        /// </summary>
        public IEnumerable<DocumentHeader> GetLastPendingDocumentDates()
        {
            using (var connection = InitConnection())
            {
                var deviceId = GetDeviceId();

                var devices = GetDevices();

                // One grouped query returns a row per device that has pending documents, reusing
                // DocumentHeader to carry just the date and device id.
                const string queryDocHeaders = "SELECT MAX(SystemModifiedDate) AS 'SystemModifiedDate', DeviceId FROM PendingDocumentHeader WHERE DeviceId <> @deviceId GROUP BY DeviceId; ";
                var docHeaders = connection.Query<DocumentHeader>(queryDocHeaders, new { deviceId });

                var resultDevices = new List<DocumentHeader>();

                // Devices are filtered on DeviceId but matched against the query rows by their Id.
                foreach (var device in devices.Where(a => a.DeviceId != deviceId))
                {
                    var docHeader = docHeaders.FirstOrDefault(a => a.DeviceId.Equals(device.Id));
                    if (docHeader != null)
                    {
                        resultDevices.Add(docHeader);
                    }
                    else
                    {
                        // Devices without pending documents still get an entry with
                        // DateTime.MinValue, so the result has one entry per device.
                        resultDevices.Add(new DocumentHeader
                        {
                            DeviceId = device.Id,
                            SystemModifiedDate = DateTime.MinValue
                        });
                    }
                }

                // The list is filled before the connection is disposed; Dapper's default buffered
                // Query has already read all rows.
                return resultDevices;
            }
        }

        public async Task<DocumentHeader> GetLastDocumentAsync()
        {
            using (var connection = InitConnection())
            {
                var deviceId = GetDeviceId();
                // Newest document for this device by SystemHashDate; null when the device has
                // none.
                const string queryDocHeaders = "SELECT * FROM DocumentHeader WHERE DeviceId=@deviceId ORDER BY SystemHashDate DESC LIMIT 1;";
                return await connection.QueryFirstOrDefaultAsync<DocumentHeader>(queryDocHeaders, new { deviceId }).ConfigureAwait(false);
            }
        }

        public async Task<int> GetLastGeneratedCustomerNumberAsync()
        {
            using (var connection = InitConnection())
            {
                // Ordering by the numeric cast puts "10" above "9", which text ordering would not;
                // returns 0 when there are no customers.
                const string queryNumber = "SELECT CAST(COALESCE(Number, 0) AS INT) FROM Customer ORDER BY CAST(Number AS INT) DESC LIMIT 1;";
                return await connection.QueryFirstOrDefaultAsync<int>(queryNumber).ConfigureAwait(false);
            }
        }

        public string GetNextSupplierNumber()
        {
            using (var connection = InitConnection())
            {
                connection.Open();
                // MAX over the numeric cast, with COALESCE giving 0 for an empty table, so the
                // first supplier number is "1".
                const string queryNumber = "SELECT COALESCE(MAX(CAST(Number AS INT)), 0) FROM Supplier;";
                var number = connection.ExecuteScalar<int>(queryNumber) + 1;
                // The next number is formatted with the current culture.
                return number.ToString(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Each date defaults to DateTime.MinValue when there is no organization or the value is
        /// null.
        /// </summary>
        public LastUpdateDates GetLastUpdateDate()
        {
            var org = GetCurrentOrganization();
            var result = new LastUpdateDates();
            if (org != null)
            {
                result.LastUpdateDate = org.LastUpdateDate ?? DateTime.MinValue;
                result.LastUpdateBillingDate = org.LastUpdateBillingDate ?? DateTime.MinValue;
                result.LastUpdateCustomerDate = org.LastUpdateCustomerDate ?? DateTime.MinValue;
                result.LastUpdateProductsDate = org.LastUpdateProductsDate ?? DateTime.MinValue;
                result.LastUpdateReportsDate = org.LastUpdateReportsDate ?? DateTime.MinValue;
            }
            return result;
        }

        /// <summary>
        /// Loads the License row only when cacheService has none, then keeps it there; if the table
        /// is empty the cache stays null and every call queries again.
        /// </summary>
        public License LicenseGetAsync()
        {
            if (cacheService.License == null)
            {
                using (var connection = InitConnection())
                {
                    cacheService.License = connection.QueryFirstOrDefault<License>("SELECT * FROM License;");
                }
            }
            return cacheService.License;
        }

        public LocalSettings LocalSettingsGet()
        {
            // Passes straight through to GetLocalSettings.
            return GetLocalSettings();
        }

        #endregion
    }
}
