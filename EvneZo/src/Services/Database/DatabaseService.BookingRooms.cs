/*
 * Reads and writes the local database rows for transport documents, pending documents tied to a
 * table, an admission or a room, and booking rooms and booking types. Each method uses Dapper on a
 * connection from InitConnection and disposes it before returning. GetTransportDocumentAsync
 * builds a TransportDocument in steps: a header query, separate queries for the company, origin
 * and destination addresses and the lines, then per-device decryption of customer fields and
 * postal codes taken from address text. The pending-document readers load headers, then lines and
 * products, and attach them in memory by matching Id and DeviceId pairs. Booking room saves sort
 * rooms into inserts and updates against the stored keys, and new rooms get ids from
 * GetNextTableId.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Dapper;
using EvneZo.Infrastructure;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Models.WebServiceAT;
using TransportDocument = EvneZo.Models.WebServiceAT.TransportDocument;

namespace EvneZo.Services.Database
{
    /// <summary>
    /// Serviço de acesso à Base de Dados local.
    /// </summary>
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        /// <summary>
        /// Returns null when no header matches the id pair together with its BillingNumber,
        /// BillingDocumentType, TransportDocument and Organization rows, since all four are inner
        /// joins. Past that point the document is returned even when an address query finds nothing
        /// (that address stays null) or there are no lines (Lines is an empty array).
        /// </summary>
        public async Task<TransportDocument> GetTransportDocumentAsync(int documentId, int documentDeviceId)
        {
            // The connection is disposed in the finally block, so it is released on the early null
            // return and when a query or decryption throws.
            DbConnection connection = InitConnection(true, false);
            try
            {
                // The organization id comes from the cache service, not from the header, so the
                // company address is that of the currently cached organization.
                int organizationId = this.cacheService.Organization.Id;

                // DocumentNumber joins the type code, series code and number, e.g. type "GT",
                // series "A", number 12 give "GT A/12". MovementStatus is 'N' only when Status
                // equals 1, and any other value gives 'A'. CustomerTaxID is set only when
                // CustomerId is positive and SupplierTaxID only when SupplierId is positive; each
                // comes from dh.CustomerTaxID.
                string sqlTransporteDocument = @"SELECT o.Name AS 'CompanyName',
dh.CustomerName AS 'CustomerName', 
CASE WHEN COALESCE(dh.CustomerId, 0) > 0 THEN dh.CustomerTaxID ELSE NULL END AS 'CustomerTaxID', 
CASE WHEN COALESCE(dh.SupplierId, 0) > 0 THEN dh.CustomerTaxID ELSE NULL END AS 'SupplierTaxID', 
CONCAT(dt.Code, ' ', bn.Code, '/', dh.Number) AS 'DocumentNumber', 
dh.DocumentDate AS 'MovementDate', 
t.CargoDate AS 'MovementStartTime', 
t.DischargeDate AS 'MovementEndTime', 
t.CargoDate AS 'MovementStartTime', 
CASE WHEN dh.Status = 1 THEN 'N' ELSE 'A' END AS 'MovementStatus', 
dh.ATCUD, 
dt.Code AS 'MovementType', 
o.TaxID AS 'TaxRegistrationNumber', 
t.VehicleID AS 'VehicleID', 
t.DocumentCode AS 'ATDocCodeID' 
FROM DocumentHeader dh 
INNER JOIN BillingNumber bn ON bn.Id = dh.BillingNumberId 
INNER JOIN BillingDocumentType dt ON dt.Id = dh.TypeId 
INNER JOIN TransportDocument t ON t.DocumentHeaderId = dh.Id AND t.DocumentHeaderDeviceId = dh.DeviceId 
INNER JOIN Organization o ON o.Id = dh.OrganizationId 
WHERE dh.Id=@documentId AND dh.DeviceId=@documentDeviceId";
                // The origin, destination and line queries reuse this object, since their SQL uses
                // the same @documentId and @documentDeviceId names.
                var parameters = new
                {
                    documentId,
                    documentDeviceId
                };

                var movement = await connection.QueryFirstOrDefaultAsync<TransportDocument>(sqlTransporteDocument, parameters).ConfigureAwait(false);
                if (movement == null)
                {
                    return null;
                }

                // Addressdetail is DetailAddress when not empty. Otherwise it is the street name,
                // or the zip code's DetailAddress when the street is empty, followed by " nº " and
                // the floor number, e.g. street "Rua X", floor 3 gives "Rua X nº 3". PostalCode is
                // code and extension joined by a hyphen, and Country is always the constant 'PT'.
                string sqlCompanyAddress = @"SELECT COALESCE(NULLIF(a.DetailAddress, ''), CONCAT(COALESCE(NULLIF(a.StreetName, ''), z.DetailAddress), COALESCE(CONCAT(' nº ', a.FloorNumber), ''))) AS 'Addressdetail', 
z.Name AS 'City', 'PT' AS 'Country', CONCAT(z.Code, '-', z.ZipCodeExtension) AS 'PostalCode' 
FROM Organization o 
INNER JOIN Address a ON a.Id = o.AddressId AND a.DeviceId = o.AddressDeviceId 
INNER JOIN ZipCode z ON z.Id = a.ZipCodeId 
WHERE o.Id=@organizationId; ";
                var parametersCompanyAddress = new
                {
                    organizationId
                };
                movement.CompanyAddress = await connection.QueryFirstOrDefaultAsync<TransporteAddress>(sqlCompanyAddress, parametersCompanyAddress).ConfigureAwait(false);

                // Same address shape as the company query, reached through the transport row's
                // ShipFromAddressId and ShipFromAddressDeviceId pair.
                string sqlTransporteAddressFrom = @"SELECT COALESCE(NULLIF(a.DetailAddress, ''), CONCAT(COALESCE(NULLIF(a.StreetName, ''), z.DetailAddress), COALESCE(CONCAT(' nº ', a.FloorNumber), ''))) AS 'Addressdetail', 
z.Name AS 'City', 'PT' AS 'Country', CONCAT(z.Code, '-', z.ZipCodeExtension) AS 'PostalCode' 
FROM TransportDocument t 
INNER JOIN Address a ON a.Id = t.ShipFromAddressId AND a.DeviceId = t.ShipFromAddressDeviceId 
INNER JOIN ZipCode z ON z.Id = a.ZipCodeId 
WHERE t.DocumentHeaderId=@documentId AND t.DocumentHeaderDeviceId=@documentDeviceId;";
                movement.AddressFrom = await connection.QueryFirstOrDefaultAsync<TransporteAddress>(sqlTransporteAddressFrom, parameters).ConfigureAwait(false);

                // Same shape again, through the ShipToAddressId and ShipToAddressDeviceId pair of
                // the same transport row.
                string sqlTransporteAddressTo = @"SELECT COALESCE(NULLIF(a.DetailAddress, ''), CONCAT(COALESCE(NULLIF(a.StreetName, ''), z.DetailAddress), COALESCE(CONCAT(' nº ', a.FloorNumber), ''))) AS 'Addressdetail', 
z.Name AS 'City', 'PT' AS 'Country', CONCAT(z.Code, '-', z.ZipCodeExtension) AS 'PostalCode' 
FROM TransportDocument t 
INNER JOIN Address a ON a.Id = t.ShipToAddressId AND a.DeviceId = t.ShipToAddressDeviceId 
INNER JOIN ZipCode z ON z.Id = a.ZipCodeId 
WHERE t.DocumentHeaderId=@documentId AND t.DocumentHeaderDeviceId=@documentDeviceId;";
                movement.AddressTo = await connection.QueryFirstOrDefaultAsync<TransporteAddress>(sqlTransporteAddressTo, parameters).ConfigureAwait(false);

                // ProductDescription is filled from the line's product code. The inner join on
                // Product drops lines whose product row is absent, and the left join gives 'UN'
                // when the product has no measure unit.
                string sqlTransporteDocumentLine = @"SELECT dl.ProductCode AS 'ProductDescription', 
dl.Quantity AS 'Quantity', 
dl.UnitPrice AS 'UnitPrice', 
COALESCE(m.Code, 'UN') AS 'UnitOfMeasure' 
FROM DocumentLine dl 
INNER JOIN Product p ON p.Id = dl.ProductId AND p.DeviceId = dl.ProductDeviceId 
LEFT OUTER JOIN MeasureUnit m ON m.Id = p.MeasureUnitId AND m.DeviceId = p.MeasureUnitDeviceId 
WHERE dl.DocumentId=@documentId AND dl.DocumentDeviceId=@documentDeviceId;";
                movement.Lines = (await connection.QueryAsync<TransporteDocumentLine>(sqlTransporteDocumentLine, parameters).ConfigureAwait(false)).ToArray();

                if (movement != null)
                {
                    // The decryption key is taken from LocalSettings.Devices with the document's
                    // device id, so all three fields use the key of the device that owns the
                    // header.
                    LocalSettings localSettings = this.GetLocalSettings();
                    movement.CustomerName = CryptoString.Decrypt(movement.CustomerName, localSettings.Devices[documentDeviceId]);
                    movement.CustomerTaxID = CryptoString.Decrypt(movement.CustomerTaxID, localSettings.Devices[documentDeviceId]);
                    movement.SupplierTaxID = CryptoString.Decrypt(movement.SupplierTaxID, localSettings.Devices[documentDeviceId]);

                    // When a supplier tax id is present but ValidateTaxRegistrationNumber rejects
                    // it, the supplier tax id and the customer name are both replaced by fixed
                    // values. An empty or whitespace supplier id is left as it is.
                    if (!string.IsNullOrWhiteSpace(movement.SupplierTaxID) && !this.ValidateTaxRegistrationNumber(movement.SupplierTaxID, 175))
                    {
                        movement.SupplierTaxID = "999999990";
                        movement.CustomerName = "Consumidor Final";
                    }
                }

                // The pattern finds four digits, a hyphen and three digits anywhere in the text,
                // e.g. "Rua X 1000-001 Lisboa" yields "1000-001". The timeout limits each match to
                // five seconds. The one instance serves all three addresses below.
                var regexCodigoPostal = new Regex(@"\d\d\d\d-\d\d\d", RegexOptions.IgnoreCase, TimeSpan.FromSeconds(5));

                // Codigo Postal para organização.
                if (movement.CompanyAddress != null && (string.IsNullOrWhiteSpace(movement.CompanyAddress.PostalCode) || string.Equals(movement.CompanyAddress.PostalCode, "0000-000", StringComparison.OrdinalIgnoreCase)))
                {
                    // Runs only when the queried postal code is blank or "0000-000". If the
                    // address text holds no match, the queried value is kept.
                    Match matchCodigoPostal = regexCodigoPostal.Match(movement.CompanyAddress.AddressDetail);
                    if (matchCodigoPostal.Success && !string.IsNullOrWhiteSpace(matchCodigoPostal.Value))
                    {
                        movement.CompanyAddress.PostalCode = matchCodigoPostal.Value;
                    }
                }

                // Codigo Postal para Origem
                if (movement.AddressFrom != null && (string.IsNullOrWhiteSpace(movement.AddressFrom.PostalCode) || string.Equals(movement.AddressFrom.PostalCode, "0000-000", StringComparison.OrdinalIgnoreCase)))
                {
                    // Same fallback for the origin address: a blank or "0000-000" code is replaced
                    // only when the address text contains a postal code.
                    Match matchCodigoPostal = regexCodigoPostal.Match(movement.AddressFrom.AddressDetail);
                    if (matchCodigoPostal.Success && !string.IsNullOrWhiteSpace(matchCodigoPostal.Value))
                    {
                        movement.AddressFrom.PostalCode = matchCodigoPostal.Value;
                    }
                }

                // Codigo Postal para Destino.
                if (movement.AddressTo != null)
                {
                    if (string.IsNullOrWhiteSpace(movement.AddressTo.PostalCode) || string.Equals(movement.AddressTo.PostalCode, "0000-000", StringComparison.OrdinalIgnoreCase))
                    {
                        // Same fallback for the destination address.
                        Match matchCodigoPostal = regexCodigoPostal.Match(movement.AddressTo.AddressDetail);
                        if (matchCodigoPostal.Success && !string.IsNullOrWhiteSpace(matchCodigoPostal.Value))
                        {
                            movement.AddressTo.PostalCode = matchCodigoPostal.Value;
                        }
                    }
                }

                return movement;
            }
            finally
            {
                connection?.Dispose();
            }
        }

        /// <summary>
        /// Loads the open pending documents of one table: Status 1 and MarkAsClosed null or 0. A
        /// null or empty result is returned at once, before any line or product query. Lines and
        /// products are each fetched in one query with the same filter and then spread over the
        /// headers in memory.
        /// </summary>
        public Task<IEnumerable<DocumentHeader>> GetTablePendingDocumentAsync(int tableId, int deviceId)
        {
            return Task.Run(() =>
            {
                using (DbConnection connection = InitConnection(false, false))
                {
                    var parameters = new DynamicParameters();
                    parameters.Add("@tableId", tableId);
                    parameters.Add("@deviceId", deviceId);

                    IEnumerable<DocumentHeader> documents = connection.Query<DocumentHeader>("SELECT * FROM PendingDocumentHeader WHERE Status=1 AND TableId=@tableId AND TableDeviceId=@deviceId AND COALESCE(MarkAsClosed, 0)=0;", parameters);
                    if (documents == null || !documents.Any())
                    {
                        return documents;
                    }

                    // The headers are decrypted before lines are attached, and the decrypted array
                    // replaces the sequence that is returned.
                    documents = DecryptDocuments(documents.ToArray(), false);

                    string sqlLines = @"SELECT l.* 
FROM PendingDocumentLine l 
INNER JOIN PendingDocumentHeader h ON h.Id=l.DocumentId AND h.DeviceId=l.DocumentDeviceId 
WHERE h.Status=1 AND h.TableId=@tableId AND h.TableDeviceId=@deviceId AND COALESCE(h.MarkAsClosed, 0)=0 ;";
                    IEnumerable<DocumentLine> lines = connection.Query<DocumentLine>(sqlLines, parameters);

                    string sqlProducts = @"SELECT p.* 
FROM PendingDocumentLine l 
INNER JOIN PendingDocumentHeader h ON h.Id=l.DocumentId AND h.DeviceId=l.DocumentDeviceId 
INNER JOIN Product p ON l.ProductId = p.Id AND l.ProductDeviceId = p.DeviceId 
WHERE h.Status=1 AND h.TableId=@tableId AND h.TableDeviceId=@deviceId AND COALESCE(h.MarkAsClosed, 0)=0 ;";
                    IEnumerable<Product> products = connection.Query<Product>(sqlProducts, parameters);

                    foreach (DocumentHeader docHeader in documents)
                    {
                        // Keys in these tables are Id and DeviceId pairs, so a line belongs to a
                        // header only when both DocumentId and DocumentDeviceId match.
                        docHeader.DocumentLines = lines.Where(l => l.DocumentId == docHeader.Id && l.DocumentDeviceId == docHeader.DeviceId).ToList();

                        if (docHeader.DocumentLines != null && docHeader.DocumentLines.Any() && products != null && products.Any())
                        {
                            foreach (DocumentLine line in docHeader.DocumentLines)
                            {
                                // Each line searches the product list in order. A line whose
                                // product is not in the list gets a null Product.
                                line.Product = products.FirstOrDefault(c => c.Id == line.ProductId && c.DeviceId == line.ProductDeviceId);
                            }
                        }
                    }

                    return documents;
                }
            });
        }

        /// <summary>
        /// Returns the first pending header for the admission that is not marked closed, with no
        /// Status filter, or null when there is none. Lines are loaded by the header's Id and
        /// DeviceId, and products only when lines exist.
        /// </summary>
        public Task<DocumentHeader> GetBookingAdmissionPendingDocumentAsync(int admissionId, int admissionDeviceId)
        {
            return Task.Run(() =>
            {
                using (DbConnection connection = InitConnection(false, false))
                {
                    DocumentHeader document = connection.QueryFirstOrDefault<DocumentHeader>("SELECT * FROM PendingDocumentHeader WHERE AdmissionId=@admissionId AND AdmissionDeviceId=@admissionDeviceId AND COALESCE(MarkAsClosed, 0)=0;", new { admissionId, admissionDeviceId });
                    if (document != null)
                    {
                        document.DocumentLines = connection.Query<DocumentLine>("SELECT * FROM PendingDocumentLine WHERE DocumentId=@Id AND DocumentDeviceId=@DeviceId;", new { document.Id, document.DeviceId }).ToList();

                        if (document.DocumentLines != null && document.DocumentLines.Any())
                        {
                            string sqlProducts = @"SELECT p.* 
FROM PendingDocumentLine pl 
INNER JOIN Product p ON pl.ProductId=p.Id AND pl.ProductDeviceId=p.DeviceId 
WHERE pl.DocumentId=@Id AND pl.DocumentDeviceId=@DeviceId;";
                            IEnumerable<Product> products = connection.Query<Product>(sqlProducts, new { document.Id, document.DeviceId });

                            if (products != null && products.Any())
                            {
                                foreach (DocumentLine line in document.DocumentLines)
                                {
                                    // Products are matched by Id and DeviceId, and a line with no
                                    // matching product keeps a null Product.
                                    line.Product = products.FirstOrDefault(c => c.Id == line.ProductId && c.DeviceId == line.ProductDeviceId);
                                }
                            }
                        }
                    }

                    return document;
                }
            });
        }

        /// <summary>
        /// Dapper's Query buffers rows by default, so the returned sequence is complete before the
        /// using block disposes the connection. Rows soft-deleted by BookingRoomDelete (Deleted=1)
        /// fail the IS NULL test.
        /// </summary>
        public IEnumerable<BookingRoom> BookingRoomsGet()
        {
            using (DbConnection connection = InitConnection(false, false))
            {
                return connection.Query<BookingRoom>("SELECT * FROM BookingRoom WHERE Deleted IS NULL;");
            }
        }

        /// <summary>
        /// Same as BookingRoomsGet, limited to rows with IsActive=1.
        /// </summary>
        public IEnumerable<BookingRoom> BookingRoomsGetActive()
        {
            using (DbConnection connection = InitConnection(false, false))
            {
                return connection.Query<BookingRoom>("SELECT * FROM BookingRoom WHERE IsActive=1 AND Deleted IS NULL;");
            }
        }

        /// <summary>
        /// Returns null when the room does not exist. Otherwise the room gets at most one admission
        /// that is open, not deleted and whose Start to End range contains the local time, plus the
        /// room's pending document that is not marked closed, decrypted. Either one is null when no
        /// row matches.
        /// </summary>
        public Task<BookingRoom> BookingRoomGetPropertiesAsync(int id, int deviceid)
        {
            return Task.Run(() =>
            {
                using (DbConnection connection = InitConnection(false, false))
                {
                    // BaseEntity serves only as the parameter object, supplying @Id and @DeviceId
                    // from its properties.
                    BookingRoom room = connection.QueryFirstOrDefault<BookingRoom>("SELECT * FROM BookingRoom WHERE Id=@Id AND DeviceId=@DeviceId;", new BaseEntity { Id = id, DeviceId = deviceid });
                    if (room != null)
                    {
                        string sqlAdmission = @"SELECT * 
FROM BookingAdmission 
WHERE RoomId=@id AND RoomDeviceId=@deviceId 
AND CloseDate IS NULL AND Deleted IS NULL 
AND @Now BETWEEN Start AND End 
LIMIT 1;";
                        room.BookingAdmission = connection.QueryFirstOrDefault<BookingAdmission>(sqlAdmission, new { id, deviceId = deviceid, Now = DateTime.Now });
                        room.PendingDocument = DecryptDocuments(connection.QueryFirstOrDefault<DocumentHeader>("SELECT * FROM PendingDocumentHeader WHERE RoomId=@Id AND RoomDeviceId=@DeviceId AND COALESCE(MarkAsClosed, 0)=0;", new BaseEntity { Id = id, DeviceId = deviceid }));
                    }

                    return room;
                }
            });
        }

        public Task<BookingRoom> BookingRoomGetByIdAsync(int id, int deviceid)
        {
            return Task.Run(() =>
            {
                using (DbConnection connection = InitConnection(false, false))
                {
                    return connection.QueryFirstOrDefault<BookingRoom>("SELECT * FROM BookingRoom WHERE Id=@Id AND DeviceId=@DeviceId;", new BaseEntity { Id = id, DeviceId = deviceid });
                }
            });
        }

        /// <summary>
        /// Returns false and changes nothing when the room still has a pending document not marked
        /// closed. Otherwise it soft-deletes the room by setting Deleted and MarkToUpdate, and
        /// returns true only when a row was updated.
        /// </summary>
        public bool BookingRoomDelete(BookingRoom bookingRoom)
        {
            using (DbConnection connection = InitConnection(false, false))
            {
                // não é possível apagar uma sala com documentos pendentes
                if (connection.ExecuteScalar<int>("SELECT * FROM PendingDocumentHeader WHERE COALESCE(MarkAsClosed, 0)=0 AND RoomId=@Id AND RoomDeviceId=@DeviceId;", new BaseEntity { Id = bookingRoom.Id, DeviceId = bookingRoom.DeviceId }) > 0)
                {
                    return false;
                }

                return connection.Execute("UPDATE BookingRoom SET Deleted=1,MarkToUpdate=1 WHERE Id=@Id AND DeviceId=@DeviceId;", new BaseEntity { Id = bookingRoom.Id, DeviceId = bookingRoom.DeviceId }) > 0;
            }
        }

        /// <summary>
        /// Null or empty input returns before a connection is opened. Otherwise the sequence is
        /// copied to an array and passed to the private worker.
        /// </summary>
        public void BookingRoomUpdate(IEnumerable<BookingRoom> bookingRooms)
        {
            if (bookingRooms == null || !bookingRooms.Any())
            {
                return;
            }

            using (DbConnection connection = InitConnection(false, false))
            {
                BookingRoomUpdate(connection, bookingRooms.ToArray());
            }
        }

        /// <summary>
        /// Wraps the single room in an array so both public overloads share the same insert and
        /// update path.
        /// </summary>
        public void BookingRoomUpdate(BookingRoom bookingRoom)
        {
            if (bookingRoom == null)
            {
                return;
            }

            using (DbConnection connection = InitConnection(false, false))
            {
                BookingRoomUpdate(connection, new BookingRoom[] { bookingRoom });
            }
        }

        /// <summary>
        /// Every room is stamped with the current organization id before it is sorted, so both
        /// inserts and updates write it.
        /// </summary>
        private void BookingRoomUpdate(DbConnection connection, params BookingRoom[] bookingRooms)
        {
            if (bookingRooms == null || bookingRooms.Length == 0)
            {
                return;
            }

            Organization organization = GetCurrentOrganization(connection);
            foreach (BookingRoom room in bookingRooms)
            {
                room.OrganizationId = organization.Id;
            }

            var roomsToInsert = new List<BookingRoom>();
            var roomsToUpdate = new List<BookingRoom>();

            // All stored keys are read once and compared in memory. A room whose Id and DeviceId
            // pair matches a stored row is updated, and any other room is inserted.
            IEnumerable<BookingRoom> existingRooms = connection.Query<BookingRoom>("SELECT Id,DeviceId FROM BookingRoom;");
            if (existingRooms != null)
            {
                foreach (BookingRoom room in bookingRooms)
                {
                    if (existingRooms.FirstOrDefault(c => c.Id == room.Id && c.DeviceId == room.DeviceId) != null)
                    {
                        roomsToUpdate.Add(room);
                    }
                    else
                    {
                        roomsToInsert.Add(room);
                    }
                }
            }
            else
            {
                // With no key list, every room is treated as new.
                roomsToInsert.AddRange(bookingRooms);
            }

            if (roomsToInsert != null && roomsToInsert.Any())
            {
                int deviceId = GetDeviceId();
                // New ids follow the value returned here, e.g. if it returns 7, two rooms with Id
                // 0 get 8 and 9.
                int nextId = GetNextTableId(connection, deviceId, "BookingRoom", null);

                foreach (BookingRoom room in roomsToInsert)
                {
                    // Only rooms with Id 0 get a new id, the local device id, the current time and
                    // MarkToUpdate. A room that arrives with a nonzero id not in the table is
                    // inserted with its own keys and fields unchanged.
                    if (room.Id == 0)
                    {
                        room.Id = ++nextId;
                        room.DeviceId = deviceId;
                        room.CreationDate = DateTime.Now;
                        room.MarkToUpdate = true;
                    }
                }

                // Given a list, Dapper runs the statement once per room, binding each room's
                // properties to the parameters.
                connection.Execute("INSERT INTO BookingRoom (CreationDate,DeviceId,Id,IsActive,IsWaitingCleaning,Name,DefaultStartHour,DefaultEndHour,MarkToUpdate,OrganizationId,Deleted,Minutes,DefaultBookingTypeId,DefaultBookingTypeDeviceId,DefaultProductId,DefaultProductDeviceId)VALUES(@CreationDate,@DeviceId,@Id,@IsActive,@IsWaitingCleaning,@Name,@DefaultStartHour,@DefaultEndHour,@MarkToUpdate,@OrganizationId,@Deleted,@Minutes,@DefaultBookingTypeId,@DefaultBookingTypeDeviceId,@DefaultProductId,@DefaultProductDeviceId);", roomsToInsert);
            }

            if (roomsToUpdate.Any())
            {
                // CreationDate is not in the SET list, so an update keeps the stored creation
                // time. Rows are matched on DeviceId and Id.
                connection.Execute("UPDATE BookingRoom SET IsActive=@IsActive,IsWaitingCleaning=@IsWaitingCleaning,Name=@Name,DefaultStartHour=@DefaultStartHour,DefaultEndHour=@DefaultEndHour,MarkToUpdate=@MarkToUpdate,OrganizationId=@OrganizationId,Deleted=@Deleted, Minutes=@Minutes,DefaultBookingTypeId=@DefaultBookingTypeId,DefaultBookingTypeDeviceId=@DefaultBookingTypeDeviceId,DefaultProductId=@DefaultProductId,DefaultProductDeviceId=@DefaultProductDeviceId WHERE DeviceId=@DeviceId AND Id=@Id;", roomsToUpdate);
            }
        }

        public IEnumerable<BookingType> GetBookingTypes()
        {
            using (DbConnection connection = InitConnection(false, false))
            {
                return connection.Query<BookingType>("SELECT * FROM BookingType;");
            }
        }

        /// <summary>
        /// Returns null when no booking type has this Id and DeviceId pair.
        /// </summary>
        public BookingType GetBookingType(int id, int deviceId)
        {
            using (DbConnection connection = InitConnection(false, false))
            {
                return connection.QueryFirstOrDefault<BookingType>("SELECT * FROM BookingType WHERE Id=@Id AND DeviceId=@DeviceId;", new BaseEntity { Id = id, DeviceId = deviceId });
            }
        }

        /// <summary>
        /// A positive Id updates the stored row and sets MarkToUpdate. Any other Id creates a row
        /// with the current organization, the local device id and the id from GetNextTableId, with
        /// MarkToUpdate written as 1 in the SQL.
        /// </summary>
        public void SaveBookingType(BookingType bookingType)
        {
            using (DbConnection connection = InitConnection(false, false))
            {
                if (bookingType.Id > 0)
                {
                    connection.Execute("UPDATE BookingType SET MarkToUpdate=1, Name=@Name, Duration=@Duration, Color=@Color, DefaultProductId=@DefaultProductId, DefaultProductDeviceId=@DefaultProductDeviceId WHERE Id=@Id AND DeviceId=@DeviceId;", bookingType);
                    return;
                }

                bookingType.OrganizationId = GetCurrentOrganization().Id;
                bookingType.DeviceId = GetDeviceId();
                // The id is assigned to the object before the insert, so the caller's instance
                // carries its new key once the method returns.
                bookingType.Id = GetNextTableId(connection, bookingType.DeviceId, "BookingType", null);

                connection.Execute("INSERT INTO BookingType (Id,DeviceId,Name,Duration,Color,OrganizationId,MarkToUpdate,DefaultProductId,DefaultProductDeviceId) VALUES (@Id,@DeviceId,@Name,@Duration,@Color,@OrganizationId,1,@DefaultProductId,@DefaultProductDeviceId);", bookingType);
            }
        }
    }
}
