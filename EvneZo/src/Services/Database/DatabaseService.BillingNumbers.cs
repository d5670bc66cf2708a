/*
 * Reads and writes billing data with Dapper queries. Every method opens its own connection through
 * InitConnection and disposes it when it returns. Document lines get product barcodes, products or
 * associated document names attached in memory, by matching Id and DeviceId pairs against a second
 * query on the same connection. Billing number series are filtered by training mode, device,
 * validity dates and series flags. Settlements are inserted, updated or deleted in batches.
 * Transport documents are loaded with their addresses resolved. Several read methods run
 * synchronous queries inside Task.Run.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using EvneZo.Resources.Strings;
using EvneZo.Interfaces;
using EvneZo.Models;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        #region Billing Documents Lines

        /// <summary>
        /// Loads every line of the document keyed by (documentId, deviceId). Only when some line
        /// has an AssociatedDocId above zero does it fill AssociatedDocName, from
        /// GetBillingDocumentLinesAssociatedDocNames on the same open connection, matching on line
        /// Id and DeviceId. A null AssociatedDocId counts as 0, so such lines are left alone.
        /// </summary>
        public async Task<IList<DocumentLine>> GetBillingDocumentLinesAsync(int documentId, int deviceId)
        {
            using var connection = InitConnection(true, false);
            var lines = await connection.QueryAsync<DocumentLine>("SELECT * FROM DocumentLine WHERE DocumentId=@documentId AND DocumentDeviceId=@deviceId;",
                new { documentId, deviceId }).ConfigureAwait(false);
            // This is a deferred filter over the same DocumentLine objects, so names set in the
            // loop show up in the list built from lines at the end.
            var linesWithAssociatedDocs = lines?.Where(c => (c.AssociatedDocId ?? 0) > 0);
            if (linesWithAssociatedDocs is null || !linesWithAssociatedDocs.Any())
                return lines.ToList();
            // The associated names are fetched once for the whole document, not once per line.
            var associateds = GetBillingDocumentLinesAssociatedDocNames(documentId, deviceId, connection);
            foreach (var line in linesWithAssociatedDocs)
                if (associateds is not null && associateds.Any())
                    line.AssociatedDocName = associateds.Where(l => l.Id == line.Id && l.DeviceId == line.DeviceId).Select(l => l.AssociatedDocName).FirstOrDefault();
            return lines.ToList();
        }
        /// <summary>
        /// Runs the synchronous queries on a thread-pool thread. Each line whose product exists
        /// gets ProductBarcode and a partial Product holding only Id, DeviceId, MainBarCode and
        /// VatId. Lines without a matching product keep their Product as it was loaded.
        /// </summary>
        public Task<IList<DocumentLine>> GetBillingDocumentLinesAndProductsAsync(int documentId, int deviceId)
            => Task.Run<IList<DocumentLine>>(() =>
            {
                using var connection = InitConnection(false);
                var lines = connection.Query<DocumentLine>("SELECT * FROM DocumentLine WHERE DocumentId=@documentId AND DocumentDeviceId=@deviceId;",
                    new { documentId, deviceId }, buffered: true).ToList();
                if (lines != null && lines.Any())
                {
                    // The INNER JOIN drops lines whose product row is missing. A product used on
                    // several lines appears several times, and FirstOrDefault takes the first
                    // copy.
                    const string sql = "SELECT p.Id, p.DeviceId, p.MainBarCode, p.VatId FROM DocumentLine dl " +
                        "INNER JOIN Product p ON p.Id = dl.ProductId AND p.DeviceId = dl.ProductDeviceId " +
                        "WHERE dl.DocumentId = @documentId AND dl.DocumentDeviceId = @deviceId;";
                    var products = connection.Query<Product>(sql, new { documentId, deviceId }, buffered: true);
                    if (products != null && products.Any())
                        foreach (var line in lines)
                        {
                            var product = products.FirstOrDefault(c => c.Id == line.ProductId && c.DeviceId == line.ProductDeviceId);
                            if (product is not null)
                            {
                                line.ProductBarcode = product.MainBarCode;
                                line.Product = product;
                            }
                        }
                }
                return lines;
            });
        /// <summary>
        /// Returns only lines that can still be corrected: UnitPrice above CorrectiveValue, or
        /// Quantity above CorrectiveQuantity. For example, Quantity 5 with CorrectiveQuantity 2 is
        /// included even if the price is already fully corrected. The VAT code, country and region
        /// come from the line when set and otherwise from the Vat reached through VatHistory. Lines
        /// without those rows are excluded by the joins.
        /// </summary>
        public async Task<IList<DocumentLine>> GetBillingDocumentToCorrectLinesAsync(int documentId, int deviceId)
        {
            using var connection = InitConnection(false, false);

            // Get master
            const string sqlMaster = "SELECT l.Id, l.DeviceId, l.Description, l.UnitPrice, l.Quantity, l.CorrectiveQuantity, l.DecimalPlaces, l.ProductId, l.ProductDeviceId, l.ProductCode, l.ProductName, " +
                "l.ProductSerialNumber, l.ProductLot, l.Discount, l.Discount2, l.VatExceptionReason, l.VatExceptionCode, l.VATPercentage, l.VatsHistoryId, COALESCE(l.VatCode, v.Code) AS 'VatCode', " +
                "COALESCE(l.VatCountryId, v.CountryId) AS 'VatCountryId', COALESCE(l.VatRegionId, v.RegionId) AS 'VatRegionId', l.Retention, l.RetentionCode, l.RetentionType, l.RetentionValue " +
                "FROM DocumentLine l " +
                "INNER JOIN VatHistory vh ON vh.Id = l.VatsHistoryId " +
                "INNER JOIN Vat v ON v.Id = vh.VatId " +
                "WHERE l.DocumentId=@documentId AND l.DocumentDeviceId=@deviceId AND (l.UnitPrice > l.CorrectiveValue OR l.Quantity > l.CorrectiveQuantity);";
            var lines = await connection.QueryAsync<DocumentLine>(sqlMaster, new { documentId, deviceId }).ConfigureAwait(false);
            if (lines == null || !lines.Any())
                return Array.Empty<DocumentLine>();

            // Get product(s)
            const string sqlProduct = "SELECT p.Id, p.DeviceId, p.MainBarCode " +
                "FROM DocumentLine dl " +
                "INNER JOIN Product p ON p.Id = dl.ProductId AND p.DeviceId = dl.ProductDeviceId " +
                "WHERE dl.DocumentId = @documentId AND dl.DocumentDeviceId = @deviceId;";
            // Only barcodes are needed here, so the product query selects three columns and the
            // match is done in memory.
            var products = await connection.QueryAsync<Product>(sqlProduct, new { documentId, deviceId }).ConfigureAwait(false);
            if (products != null && products.Any())
                foreach (var line in lines)
                {
                    var product = products.FirstOrDefault(c => c.Id == line.ProductId && c.DeviceId == line.ProductDeviceId);
                    if (product is not null)
                        line.ProductBarcode = product.MainBarCode;
                }

            return lines.ToList();
        }
        /// <summary>
        /// Counts documents with TypeId up to 3 whose Total still exceeds CorrectiveTotal and that
        /// have a line whose product code, product name or product main barcode contains filter. A
        /// null filter concatenates to "%%", which matches any non-null value.
        /// </summary>
        public async Task<int> GetBillingDocumentLinesToCorrectFilteredCountAsync(string filter)
        {
            using var connection = InitConnection(false);
            const string sql = "SELECT COUNT(1) FROM (SELECT dh.Id, dh.DeviceId " +
                "FROM DocumentHeader dh " +
                "INNER JOIN DocumentLine dl ON dl.DocumentId = dh.Id AND dl.DocumentDeviceId = dh.DeviceId " +
                "WHERE dh.TypeId <= 3 AND dh.Total > dh.CorrectiveTotal AND dl.ProductCode LIKE @filter\r\n UNION " +
                "SELECT dh.Id, dh.DeviceId " +
                "FROM DocumentHeader dh " +
                "INNER JOIN DocumentLine dl ON dl.DocumentId = dh.Id AND dl.DocumentDeviceId = dh.DeviceId " +
                "WHERE dh.TypeId <= 3 AND dh.Total > dh.CorrectiveTotal AND dl.ProductName LIKE @filter \r\n UNION " +
                "SELECT dh.Id, dh.DeviceId " +
                "FROM DocumentHeader dh " +
                "INNER JOIN DocumentLine dl ON dl.DocumentId = dh.Id AND dl.DocumentDeviceId = dh.DeviceId " +
                "INNER JOIN Product p ON p.Id = dl.ProductId AND p.DeviceId = dl.ProductDeviceId " +
                "WHERE dh.TypeId <= 3 AND dh.Total > dh.CorrectiveTotal AND p.MainBarCode LIKE @filter);";
            // The three selections are joined with UNION, so a document matching on code, name
            // and barcode, or through several lines, is counted once, as in the paged range
            // query.
            return await connection.ExecuteScalarAsync<int>(sql, new { filter = "%" + filter + "%" }).ConfigureAwait(false);
        }
        /// <summary>
        /// Uses the same three conditions as the count query, so paging agrees with it. UNION
        /// removes duplicate header rows. ORDER BY and LIMIT apply to the combined result, and
        /// LIMIT skip,take means offset then count: skip 20, take 10 returns rows 21 to 30. Results
        /// pass through DecryptDocuments before being listed.
        /// </summary>
        public Task<IList<DocumentHeader>> GetBillingDocumentLinesToCorrectFilteredRangeAsync(int skip, int take, string filter)
            => Task.Run<IList<DocumentHeader>>(() =>
            {
                using var connection = InitConnection(false);
                const string sql = "SELECT dh.* " +
                    "FROM DocumentHeader dh " +
                    "INNER JOIN DocumentLine dl ON dl.DocumentId = dh.Id AND dl.DocumentDeviceId = dh.DeviceId " +
                    "WHERE dh.TypeId <= 3 AND dh.Total > dh.CorrectiveTotal AND dl.ProductCode LIKE @filter \r\n UNION " +
                    "SELECT dh.* " +
                    "FROM DocumentHeader dh " +
                    "INNER JOIN DocumentLine dl ON dl.DocumentId = dh.Id AND dl.DocumentDeviceId = dh.DeviceId " +
                    "WHERE dh.TypeId <= 3 AND dh.Total > dh.CorrectiveTotal AND dl.ProductName LIKE @filter \r\n UNION " +
                    "SELECT dh.* " +
                    "FROM DocumentHeader dh " +
                    "INNER JOIN DocumentLine dl ON dl.DocumentId = dh.Id AND dl.DocumentDeviceId = dh.DeviceId " +
                    "INNER JOIN Product p ON p.Id = dl.ProductId AND p.DeviceId = dl.ProductDeviceId " +
                    "WHERE dh.TypeId <= 3 AND dh.Total > dh.CorrectiveTotal AND p.MainBarCode LIKE @filter " +
                    "ORDER BY dh.Number DESC LIMIT @skip,@take;";
                var items = connection.Query<DocumentHeader>(sql, new { filter = "%" + filter + "%", skip, take }, buffered: true);
                items = DecryptDocuments(items, false);

                // Returns null instead of an empty list when DecryptDocuments yields null.
                return items != null ? items.ToList() : null;
            });
        #endregion

        #region Billing Address

        /// <summary>
        /// Opens its own connection and delegates to the private overload, which also accepts a
        /// transaction for callers already inside one.
        /// </summary>
        public Task<string> GetBillingFullAddressAsync(int zipCodeId, string buildingNumber, string floorNumber)
            => Task.Run(() =>
            {
                using var connection = InitConnection(false);
                return GetBillingFullAddress(zipCodeId, buildingNumber, floorNumber, connection);
            });
        /// <summary>
        /// Zip code id 1 returns AppResources.Unknown without querying. Otherwise it formats two
        /// lines. For example, DetailAddress "Rua A", building "12", floor "2", Code "1000",
        /// extension "001", designation "Centro" and country "Portugal" give "Rua A nº 12 2,
        /// 1000-001 Centro", a newline, then "Portugal".
        /// </summary>
        private string GetBillingFullAddress(int zipCodeId, string buildingNumber, string floorNumber, DbConnection connection, DbTransaction transaction = null)
        {
            if (zipCodeId == 1)
                return AppResources.Unknown;

            const string sql = "SELECT * FROM ZipCode WHERE Id=@zipCodeId;";
            var address = connection.QueryFirstOrDefault<ZipCode>(sql, new { zipCodeId }, transaction);
            const string sqlCountry = "SELECT * FROM Country WHERE Id=@CountryId;";
            address.Country = connection.QueryFirstOrDefault<Country>(sqlCountry, new { address.CountryId }, transaction);
            var fullAddress = string.Format(CultureInfo.CurrentCulture, "{1}{5} {6}, {2}-{3} {4}{0}{7}", Environment.NewLine, address.DetailAddress,
                address.Code, address.ZipCodeExtension, address.ZipCodeDesignation,
                string.IsNullOrWhiteSpace(buildingNumber) ? "" : $" nº {buildingNumber}",
                floorNumber, address.Country is null ? "" : address.Country.Name);
            return fullAddress;
        }
        #endregion

        #region Billing numbers
        /// <summary>
        /// Returns null when no series has this Id.
        /// </summary>
        public BillingNumber GetBillingNumber(int billingNumberId)
        {
            using var connection = InitConnection(false);
            const string sql = "SELECT * FROM BillingNumber WHERE Id=@billingNumberId;";
            return connection.QueryFirstOrDefault<BillingNumber>(sql, new { billingNumberId });
        }
        /// <summary>
        /// code must be non-null because it is uppercased before binding; the NOCASE collation also
        /// makes the match case-insensitive in SQL.
        /// </summary>
        public BillingNumber GetBillingNumber(string code, int docTypeId)
        {
            using var connection = InitConnection(false);
            const string sql = "SELECT * FROM BillingNumber WHERE DocumentTypeId=@docTypeId AND Code=@code COLLATE NOCASE;";
            return connection.QueryFirstOrDefault<BillingNumber>(sql, new { docTypeId, code = code.ToUpper(CultureInfo.CurrentCulture) });
        }
        /// <summary>
        /// Returns every series regardless of device, demo mode or active flag.
        /// </summary>
        public BillingNumber[] GetBillingNumbers()
        {
            using var connection = InitConnection(false);
            const string sql = "SELECT * FROM BillingNumber;";
            return connection.Query<BillingNumber>(sql, buffered: true).ToArray();
        }
        /// <summary>
        /// Takes the document with the latest SystemEntryDate for the series, or null if the series
        /// has none.
        /// </summary>
        public async Task<DocumentHeader> GetLastDocumentByBillingNumberAsync(int billingNumberId)
        {
            using var connection = InitConnection(false);
            const string sql = "SELECT * FROM DocumentHeader WHERE BillingNumberId = @billingNumberId ORDER BY SystemEntryDate DESC LIMIT 1;";
            return await connection.QueryFirstOrDefaultAsync<DocumentHeader>(sql, new { billingNumberId }).ConfigureAwait(false);
        }
        /// <summary>
        /// Lists series usable for new documents: active, and neither manual nor duplicated.
        /// Outside training mode it also requires an ATCode from 2023 on, IsPosVisible when pos is
        /// set, non-demo rows, this device, and a date strictly between StartDate and EndDate. In
        /// training mode only DemoMode=1 is added, so device and dates are not checked.
        /// </summary>
        public IEnumerable<BillingNumber> GetBillingNumbersActive(DateTime? date = null, DocumentType? type = null, bool pos = false)
        {
            using var connection = InitConnection(false);

            // When no date is passed, the local current time is used for both the validity window
            // and the 2023 check.
            var dtNow = date ?? DateTime.Now;
            var deviceId = GetDeviceId();

            var p = new DynamicParameters();
            p.Add("@deviceId", deviceId);
            p.Add("@date", dtNow);
            var sql = "SELECT * FROM BillingNumber WHERE IsActive=1 AND ManualDocuments=0 AND DuplicatedDocuments=0 ";
            if (type.HasValue)
            {
                sql += "AND DocumentTypeId=@type ";
                p.Add("@type", type.Value);
            }
            if (!IntrainingMode && dtNow.Year >= 2023)
                sql += "AND ATCode IS NOT NULL ";
            if (!IntrainingMode && pos) sql += "AND IsPosVisible=1 ";
            // A NULL DemoMode counts as non-demo here. The strict comparisons exclude a series
            // whose StartDate or EndDate equals the date exactly.
            if (!IntrainingMode)
                sql += "AND COALESCE(DemoMode, 0)=0 AND StartDate < @date AND EndDate > @date AND DeviceId=@deviceId;";
            else
                sql += "AND DemoMode=1";

            // The buffered query reads all rows before the connection is disposed at return, so
            // the returned sequence stays usable.
            return connection.Query<BillingNumber>(sql, p, buffered: true);
        }
        /// <summary>
        /// Lists series for recovering documents, and unlike GetBillingNumbersActive it does not
        /// exclude manual or duplicated series. When both flags are true, only the manualDocuments
        /// condition is applied. The ATCode requirement from 2023 applies in training mode too, and
        /// there is no IsPosVisible filter.
        /// </summary>
        public IEnumerable<BillingNumber> GetBillingNumbersRecoverActive(
            DateTime? date = null, DocumentType? type = null, bool manualDocuments = false, bool duplicatedDocuments = false)
        {
            using var connection = InitConnection(false);

            var dtNow = date ?? DateTime.Now;
            var deviceId = GetDeviceId();

            var p = new DynamicParameters();
            p.Add("@deviceId", deviceId);
            p.Add("@date", dtNow);
            var sql = "SELECT * FROM BillingNumber WHERE IsActive=1 ";
            if (manualDocuments)
                sql += "AND ManualDocuments=1 ";
            else if (duplicatedDocuments)
                sql += "AND DuplicatedDocuments=1 ";
            if (type.HasValue)
            {
                sql += "AND DocumentTypeId=@type ";
                p.Add("@type", type.Value);
            }
            if (dtNow.Year >= 2023)
                sql += "AND ATCode IS NOT NULL ";
            if (!IntrainingMode)
                sql += "AND COALESCE(DemoMode, 0)=0 AND StartDate < @date AND EndDate > @date AND DeviceId=@deviceId;";
            else
                sql += "AND DemoMode=1";

            return connection.Query<BillingNumber>(sql, p, buffered: true);
        }
        /// <summary>
        /// Counts this device's series, demo ones only in training mode. A null or empty filter
        /// adds no condition, so the "%%" parameter goes unused.
        /// </summary>
        public async Task<int> GetBillingNumbersCountAsync(string filter)
        {
            using var connection = InitConnection(false);
            var deviceId = GetDeviceId();
            var sql = "SELECT COUNT(1) FROM BillingNumber WHERE DeviceId=@deviceId ";
            if (!IntrainingMode)
                sql += "AND COALESCE(DemoMode, 0)=0 ";
            else
                sql += "AND DemoMode=1 ";
            if (!string.IsNullOrEmpty(filter))
                sql += "AND (Code LIKE @filter OR Description LIKE @filter)";
            return await connection.ExecuteScalarAsync<int>(sql, new { deviceId, filter = "%" + filter + "%" }).ConfigureAwait(false);
        }
        /// <summary>
        /// Uses the same WHERE clause as GetBillingNumbersCountAsync, so pages add up to the count.
        /// skip and take are integers formatted into the SQL text rather than bound as parameters.
        /// </summary>
        public Task<IList<BillingNumber>> GetBillingNumbersRangeAsync(int skip, int take, string filter)
            => Task.Run<IList<BillingNumber>>(() =>
            {
                using var connection = InitConnection(false);
                var deviceId = GetDeviceId();
                var sql = "SELECT * FROM BillingNumber WHERE DeviceId=@deviceId ";
                if (!IntrainingMode)
                    sql += "AND COALESCE(DemoMode, 0)=0 ";
                else
                    sql += "AND DemoMode=1 ";
                if (!string.IsNullOrEmpty(filter))
                    sql += "AND (Code LIKE @filter OR Description LIKE @filter)";
                sql += string.Format(CultureInfo.CurrentCulture, "ORDER BY EndDate DESC, Code LIMIT {0},{1};", skip, take);
                return connection.Query<BillingNumber>(
                    sql, new { deviceId, filter = "%" + filter + "%" }, buffered: true)?.ToList();
            });
        #endregion

        #region Billing settlements
        /// <summary>
        /// Returns every settlement for all devices, buffered so it remains readable after the
        /// connection closes.
        /// </summary>
        public IEnumerable<BillingSettlement> GetBillingSettlements()
        {
            using var connection = InitConnection(false);
            const string sql = "SELECT * FROM BillingSettlement;";
            return connection.Query<BillingSettlement>(sql, buffered: true);
        }
        /// <summary>
        /// Rows with Id above zero are updated by (Id, DeviceId). Rows with Id 0 get consecutive
        /// Ids starting at the next table id, plus this device and the current organization, and
        /// are then inserted. For example, next id 7 and three new rows give Ids 7, 8 and 9. The
        /// passed objects are changed, so callers see the assigned Ids. Rows with negative Ids fall
        /// into neither batch.
        /// </summary>
        public async Task UpdateBillingSettlements(IEnumerable<BillingSettlement> billingSettlements)
        {
            if (billingSettlements is null || !billingSettlements.Any())
                return;
            using var connection = InitConnection(false);

            const string sqlUpdate = "UPDATE BillingSettlement SET Code=@Code,PaymentInDays=@PaymentInDays,Discount=@Discount WHERE Id=@Id AND DeviceId=@DeviceId;";
            // Materialized before any Id is assigned. A deferred filter would be re-evaluated
            // after the loop and drop the new rows once their Id is no longer 0; the same holds
            // for the update set.
            var bsUpdate = billingSettlements.Where(c => c.Id > 0).ToArray();
            // Dapper runs the statement once per array element, so an empty array executes
            // nothing.
            await connection.ExecuteAsync(sqlUpdate, bsUpdate).ConfigureAwait(false);

            const string sqlInsert = "INSERT INTO BillingSettlement(Id,DeviceId,Code,PaymentInDays,Discount,OrganizationId) VALUES (@Id,@DeviceId,@Code,@PaymentInDays,@Discount,@OrganizationId);";
            var bsInsert = billingSettlements.Where(c => c.Id == 0).ToArray();
            if (bsInsert is not null && bsInsert.Length > 0)
            {
                var deviceId = GetDeviceId();
                var id = await GetNextTableIdAsync(connection, deviceId, "BillingSettlement", null).ConfigureAwait(false);
                var organization = GetCurrentOrganization(connection);
                foreach (var billingSettlement in bsInsert)
                {
                    billingSettlement.Id = id++;
                    billingSettlement.DeviceId = deviceId;
                    billingSettlement.OrganizationId = organization.Id;
                }
                await connection.ExecuteAsync(sqlInsert, bsInsert).ConfigureAwait(false);
            }
        }
        /// <summary>
        /// Returns early only when no item has an Id above zero. Otherwise every passed item,
        /// including those with Id 0, is sent to the delete by (Id, DeviceId).
        /// </summary>
        public async Task DeleteBillingSettlements(IEnumerable<BillingSettlement> billingSettlements)
        {
            if (billingSettlements is null || !billingSettlements.Any(c => c.Id > 0))
                return;
            using var connection = InitConnection(false);
            const string sql = "DELETE FROM BillingSettlement WHERE Id=@Id AND DeviceId=@DeviceId;";
            await connection.ExecuteAsync(sql, billingSettlements).ConfigureAwait(false);
        }
        #endregion

        #region Billing Transport
        /// <summary>
        /// Returns null when the document has no transport record. The ship-from address is loaded
        /// only when both its nullable ids have values, while the ship-to address is always loaded.
        /// Each loaded address gets its FullAddress built by AddressFullGet with true.
        /// </summary>
        public async Task<TransportDocument> GetBillingTransportAsync(int documentId, int documentDeviceId)
        {
            using var connection = InitConnection(false);
            const string sql = "SELECT * FROM TransportDocument WHERE DocumentHeaderId=@documentId AND DocumentHeaderDeviceId=@documentDeviceId";
            var transportDocument = await connection.QueryFirstOrDefaultAsync<TransportDocument>(sql, new { documentId, documentDeviceId }).ConfigureAwait(false);
            if (transportDocument is not null)
            {
                if (transportDocument.ShipFromAddressId.HasValue && transportDocument.ShipFromAddressDeviceId.HasValue)
                    transportDocument.ShipFromAddress = AddressGet(connection, transportDocument.ShipFromAddressId.Value, transportDocument.ShipFromAddressDeviceId.Value);
                transportDocument.ShipToAddress = AddressGet(connection, transportDocument.ShipToAddressId, transportDocument.ShipToAddressDeviceId);
                if (transportDocument.ShipFromAddress is not null)
                    transportDocument.ShipFromAddress.FullAddress = AddressFullGet(transportDocument.ShipFromAddress, true);
                transportDocument.ShipToAddress.FullAddress = AddressFullGet(transportDocument.ShipToAddress, true);
            }
            return transportDocument;
        }
        #endregion
    }
}
