/*
 * Reads and writes booking admissions, booking types and several lookup tables (tables,
 * preparation areas, order numbering, retention taxes) through Dapper, and each method that
 * reaches the database opens its own connection with InitConnection(false) and disposes it before
 * returning. Rows are identified by an (Id, DeviceId) pair, and new rows take their DeviceId from
 * GetDeviceId and their Id from GetNextTableId. Several admission writes set a MarkToUpdate flag
 * that the GetAllToUpdate queries later read back. Removals either clear references before a hard
 * delete, soft-delete by setting Deleted, or refuse while dependent rows exist.
 */
using Dapper;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;

namespace EvneZo.Services.Database
{
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {
        #region BookingTypes

        /// <summary>
        /// Reports whether any BookingRoom default or any BookingAdmission still points at this
        /// booking type's (Id, DeviceId) pair, using the pair from the bookingType object as Dapper
        /// parameters.
        /// </summary>
        public bool CheckBookingTypeHaveAssociations(BookingType bookingType)
        {
            using (var connection = InitConnection(false))
            {
                // The room check runs first and returns early, so the admission count is only
                // queried when no room uses the type as its default.
                if (connection.ExecuteScalar<int>("SELECT COUNT(1) FROM BookingRoom WHERE DefaultBookingTypeId=@Id AND DefaultBookingTypeDeviceId=@DeviceId;", bookingType) > 0)
                {
                    return true;
                }
                return connection.ExecuteScalar<int>("SELECT COUNT(1) FROM BookingAdmission WHERE BookingTypeId=@Id AND BookingTypeDeviceId=@DeviceId;", bookingType) > 0;
            }
        }

        /// <summary>
        /// Unlinks a booking type from every admission and room that references it, then deletes
        /// the type row itself.
        /// </summary>
        public void DeleteBookingType(BookingType bookingType)
        {
            using (var connection = InitConnection(false))
            {
                // An Id of 0 or less skips all three statements, so calling this on a type that
                // has not been saved yet does nothing.
                if (bookingType.Id > 0)
                {
                    // The references are set to NULL before the DELETE so that no admission or
                    // room is left holding the (Id, DeviceId) of a type row that no longer exists.
                    connection.Execute("UPDATE BookingAdmission SET BookingTypeId=NULL,BookingTypeDeviceId=NULL WHERE BookingTypeId=@Id AND BookingTypeDeviceId=@DeviceId;", bookingType);
                    connection.Execute("UPDATE BookingRoom SET DefaultBookingTypeId=NULL,DefaultBookingTypeDeviceId=NULL WHERE DefaultBookingTypeId=@Id AND DefaultBookingTypeDeviceId=@DeviceId;", bookingType);
                    connection.Execute("DELETE FROM BookingType WHERE Id=@Id AND DeviceId=@DeviceId;", bookingType);
                }
            }
        }

        #endregion BookingTypes

        #region BookingAdmissions

        /// <summary>
        /// Returns the first non-deleted admission in the same room whose period overlaps this one,
        /// or null when the room is free for that period.
        /// </summary>
        public Task<BookingAdmission> CheckBookingAdmissionDateCollisionAsync(BookingAdmission bookingAdmission)
        {
            return Task.Run(() =>
            {
                using var connection = InitConnection(false);

                // The admission being checked is excluded by its own (Id, DeviceId), so editing an
                // existing booking does not collide with itself. The overlap test is inclusive: an
                // existing 10:00–12:00 booking against a new 12:00–14:00 gives Start > End false
                // (10 > 14) and End < Start false (12 < 12), so it counts as a collision.
                return connection.QueryFirstOrDefault<BookingAdmission>(
                @"SELECT * FROM BookingAdmission WHERE Deleted IS NULL AND RoomId=@RoomId AND RoomDeviceId=@RoomDeviceId " +
                @$" AND NOT (Id = @Id AND DeviceId = @DeviceId)" +
                @$"AND NOT (`Start` > @End OR `End` < @Start) ",
                new { bookingAdmission.RoomId, bookingAdmission.RoomDeviceId, bookingAdmission.Id, bookingAdmission.DeviceId, bookingAdmission.Start, bookingAdmission.End });
            });
        }

        /// <summary>
        /// Saves one admission, inserting it when Id is 0 and otherwise updating the row with the
        /// same (Id, DeviceId), and returns an empty string on both paths.
        /// </summary>
        public Task<string> BookingAdmissionUpdateAsync(BookingAdmission bookingAdmission)
        {
            return Task.Run(() =>
            {
                using var connection = InitConnection(false);
                #region Customer
                // An admission with no customer is assigned the first customer flagged
                // IsSystemOwned, and both halves of that customer's key are copied.
                if (bookingAdmission.CustomerId == 0)
                {
                    var customer = connection.QueryFirstOrDefault<Customer>("SELECT Id,DeviceId FROM Customer WHERE IsSystemOwned=1 LIMIT 1;");
                    bookingAdmission.CustomerId = customer.Id;
                    bookingAdmission.CustomerDeviceId = customer.DeviceId;
                }
                #endregion

                #region Organization
                // OrganizationId is overwritten with the current organization on every save,
                // whatever the caller set.
                var currentOrg = GetCurrentOrganization(connection);
                bookingAdmission.OrganizationId = currentOrg.Id;
                #endregion

                if (bookingAdmission != null && bookingAdmission.Id == 0)
                {
                    #region Insert
                    var deviceId = GetDeviceId();
                    // The value from GetNextTableId is incremented by one before use, and the new
                    // key pair, creation time and MarkToUpdate are written back onto the caller's
                    // object.
                    var id = GetNextTableId(connection, deviceId, "BookingAdmission"); id++;
                    bookingAdmission.Id = id;
                    bookingAdmission.DeviceId = deviceId;
                    bookingAdmission.CreationDate = DateTime.Now;
                    bookingAdmission.MarkToUpdate = true;
                    //Gravar
                    connection.Execute(
                        @"INSERT INTO BookingAdmission 
(CloseDate,CreationDate,CustomerDeviceId,CustomerId,Description,DeviceId,End,Id,RoomDeviceId,RoomId,Start,MarkToUpdate,CustomerName,OrganizationId,Deleted,Reason,BookingTypeId,BookingTypeDeviceId)
VALUES
(@CloseDate,@CreationDate,@CustomerDeviceId,@CustomerId,@Description,@DeviceId,@End,@Id,@RoomDeviceId,@RoomId,@Start,@MarkToUpdate,@CustomerName,@OrganizationId,@Deleted,@Reason,@BookingTypeId,@BookingTypeDeviceId);",
                        bookingAdmission);

                    return string.Empty;
                    #endregion
                }

                // The update writes Deleted=Deleted, so the stored soft-delete state is kept
                // whatever the object holds, and it always sets MarkToUpdate to 1.
                connection.Execute(
                    @"UPDATE BookingAdmission SET 
CloseDate=@CloseDate,CustomerDeviceId=@CustomerDeviceId,CustomerId=@CustomerId,
Description=@Description,End=@End,RoomDeviceId=@RoomDeviceId,RoomId=@RoomId,Start=@Start,MarkToUpdate=1,
CustomerName=@CustomerName,OrganizationId=@OrganizationId,
Deleted=Deleted,Reason=@Reason,BookingTypeId=@BookingTypeId,BookingTypeDeviceId=@BookingTypeDeviceId 
WHERE DeviceId=@DeviceId AND Id=@Id;",
                    bookingAdmission);

                return string.Empty;
            });
        }

        /// <summary>
        /// Bulk variant that decides per item between insert and update by checking which (Id,
        /// DeviceId) pairs already exist in the table, and keeps the Ids and DeviceIds the items
        /// already carry.
        /// </summary>
        public Task<string> BookingAdmissionUpdateAsync(IEnumerable<BookingAdmission> bookingAdmissions)
        {
            // A null or empty collection returns a completed task without opening a connection.
            if (bookingAdmissions == null || !bookingAdmissions.Any())
            {
                return Task.FromResult(string.Empty);
            }

            return Task.Run(() =>
            {
                using var connection = InitConnection(false);

                var needsInsert = new List<BookingAdmission>();
                var needsUpdate = new List<BookingAdmission>();

                // Items are grouped by DeviceId so each device needs one SELECT with an IN list of
                // its Ids rather than one query per item; for example, five items from two devices
                // give two lookups.
                var bokingAdmissionsGroupByDeviceId = bookingAdmissions.GroupBy(c => c.DeviceId);
                foreach (var bokingAdmissionsDeviceId in bokingAdmissionsGroupByDeviceId)
                {
                    var result = connection.Query<BookingAdmission>(
                        "SELECT Id,DeviceId FROM BookingAdmission WHERE DeviceId=@deviceId AND Id IN @ids;",
                        new { deviceId = bokingAdmissionsDeviceId.Key, ids = bokingAdmissionsDeviceId.Select(c => c.Id).ToArray() },
                        buffered: true);

                    foreach (var admission in bokingAdmissionsDeviceId)
                    {
                        var bookingAdmissionAlreadyExists = result.FirstOrDefault(c => c.Id == admission.Id && c.DeviceId == admission.DeviceId) != null;
                        if (!bookingAdmissionAlreadyExists)
                        {
                            needsInsert.Add(admission);
                        }
                        else
                        {
                            needsUpdate.Add(admission);
                        }
                    }
                }

                //Insert
                if (needsInsert.Count > 0)
                {
                    // Passing a list makes Dapper run the INSERT once per element. Unlike the
                    // single-item save, MarkToUpdate and Deleted are taken from each object as
                    // given.
                    connection.Execute("INSERT INTO BookingAdmission (CloseDate,CreationDate,CustomerDeviceId,CustomerId,Description,DeviceId,End,Id,RoomDeviceId,RoomId,Start,MarkToUpdate,CustomerName,OrganizationId,Deleted,Reason,BookingTypeId,BookingTypeDeviceId)VALUES(@CloseDate,@CreationDate,@CustomerDeviceId,@CustomerId,@Description,@DeviceId,@End,@Id,@RoomDeviceId,@RoomId,@Start,@MarkToUpdate,@CustomerName,@OrganizationId,@Deleted,@Reason,@BookingTypeId,@BookingTypeDeviceId);", needsInsert);
                }

                //Update
                if (needsUpdate.Count > 0)
                {
                    // The UPDATE also writes MarkToUpdate and Deleted straight from each object,
                    // so items can clear the flag or change the soft-delete state here.
                    connection.Execute("UPDATE BookingAdmission SET CloseDate=@CloseDate,CustomerDeviceId=@CustomerDeviceId,CustomerId=@CustomerId,Description=@Description,End=@End,RoomDeviceId=@RoomDeviceId,RoomId=@RoomId,Start=@Start,MarkToUpdate=@MarkToUpdate,CustomerName=@CustomerName,OrganizationId=@OrganizationId,Deleted=@Deleted,Reason=@Reason,BookingTypeId=@BookingTypeId,BookingTypeDeviceId=@BookingTypeDeviceId WHERE DeviceId=@DeviceId AND Id=@Id;", needsUpdate);
                }

                return string.Empty;
            });
        }

        /// <summary>
        /// Soft-deletes an admission and cancels the still-open pending documents of its room
        /// inside one transaction, so both updates are committed together.
        /// </summary>
        public Task BookingAdmissionDeleteAsync(BookingAdmission bookingAdmission)
        {
            return Task.Run(() =>
            {
                using var connection = InitConnection(false);
                // The connection is opened explicitly because BeginTransaction needs an open
                // connection; if either statement throws, Commit is never reached and disposing
                // the transaction rolls back.
                connection.Open();
                using var transaction = connection.BeginTransaction();
                // The admission row is kept and marked Deleted=1 with the caller's Reason, and
                // MarkToUpdate=1 flags it for the to-update query.
                connection.Execute(
                    @"UPDATE BookingAdmission SET Deleted=1,Reason=@Reason,MarkToUpdate=1 WHERE Id=@Id AND DeviceId=@DeviceId;",
                    new
                    {
                        bookingAdmission.Id,
                        bookingAdmission.DeviceId,
                        bookingAdmission.Reason
                    },
                    transaction: transaction);

                // Every pending document header for the same room with Status 1 and MarkAsClosed
                // null or 0 is set to Canceled, closed and flagged for update, with a fixed revoke
                // reason and the current time; documents are matched by room, not by admission.
                connection.Execute(@"UPDATE PendingDocumentHeader SET 
Status=@status, RevokeReason='Engano',SystemModifiedDate=@now,MarkAsClosed=1,MarkToUpdate=1 
WHERE RoomId=@RoomId AND RoomDeviceId=@RoomDeviceId AND COALESCE(MarkAsClosed, 0)=0 AND Status=1;",
                    new
                    {
                        bookingAdmission.RoomId,
                        bookingAdmission.RoomDeviceId,
                        status = DocumentStatus.Canceled,
                        now = DateTime.Now
                    },
                    transaction: transaction);
                transaction.Commit();
            });
        }

        /// <summary>
        /// Returns the open, non-deleted admission in the given room whose Start..End period
        /// contains the current local time, or null; BETWEEN is inclusive at both ends.
        /// </summary>
        public async Task<BookingAdmission> BookingAdmissionGetByRoomIdAsync(int id, int deviceId)
        {
            using var connection = InitConnection(false);
            return await connection.QueryFirstOrDefaultAsync<BookingAdmission>(
                @"    SELECT * FROM BookingAdmission 
    WHERE CloseDate IS NULL AND Deleted IS NULL 
    AND RoomId=@id AND RoomDeviceId=@deviceId 
    AND @Now BETWEEN Start AND End 
    LIMIT 1;",
                new { id, deviceId, Now = DateTime.Now }).ConfigureAwait(false);
        }

        /// <summary>
        /// Fetches every admission flagged MarkToUpdate=1; Dapper's Query buffers by default, so
        /// the rows are fully read before the connection is disposed.
        /// </summary>
        public Task<IEnumerable<BookingAdmission>> BookingAdmissionGetAllToUpdateAsync()
        {
            return Task.Run(() =>
            {
                using var connection = InitConnection(false);
                return connection.Query<BookingAdmission>(
                    "SELECT * FROM BookingAdmission WHERE MarkToUpdate = 1; ",
                    null, commandType: CommandType.Text);
            });
        }

        /// <summary>
        /// Same pattern as the admission query, for BookingRoom rows flagged MarkToUpdate=1.
        /// </summary>
        public Task<IEnumerable<BookingRoom>> BookingRoomGetAllToUpdateAsync()
        {
            return Task.Run(() =>
            {
                using var connection = InitConnection(false);
                return connection.Query<BookingRoom>(
                    "SELECT * FROM BookingRoom WHERE MarkToUpdate = 1; ",
                    null, commandType: CommandType.Text);
            });
        }

        /// <summary>
        /// Lists every admission of a room that is neither closed nor deleted, with no date
        /// restriction.
        /// </summary>
        public async Task<IEnumerable<BookingAdmission>> BookingAdmissionGetAllByRoomIdAsync(int id, int deviceId)
        {
            using var connection = InitConnection(false);
            var parameters = new DynamicParameters();
            parameters.Add("@id", id);
            parameters.Add("@deviceId", deviceId);

            return await connection.QueryAsync<BookingAdmission>(
              @"SELECT * FROM BookingAdmission WHERE CloseDate IS NULL AND Deleted IS NULL " +
              @"AND RoomId=@id AND RoomDeviceId=@deviceId; ",
              parameters).ConfigureAwait(false);
        }

        /// <summary>
        /// All open, non-deleted admissions across rooms, ordered by Start.
        /// </summary>
        public async Task<IEnumerable<BookingAdmission>> BookingAdmissionGetAllAsync()
        {
            using var connection = InitConnection(false);
            return await connection.QueryAsync<BookingAdmission>(
                "SELECT * FROM BookingAdmission WHERE CloseDate IS NULL AND Deleted IS NULL ORDER BY Start;").ConfigureAwait(false);
        }

        /// <summary>
        /// Lists a room's non-deleted admissions that touch the [start, end] window using the same
        /// inclusive overlap test as the collision check; closed admissions are included here.
        /// </summary>
        public IEnumerable<BookingAdmission> BookingAdmissionGetAll(DateTime start, DateTime end, int roomId, int roomDeviceId)
        {
            using var connection = InitConnection(false);
            var parameters = new DynamicParameters();
            parameters.Add("@start", start);
            parameters.Add("@end", end);
            parameters.Add("@roomId", roomId);
            parameters.Add("@roomDeviceId", roomDeviceId);

            return connection.Query<BookingAdmission>("SELECT * FROM BookingAdmission " +
                "WHERE RoomId=@roomId AND RoomDeviceId=@roomDeviceId " +
                "AND Deleted IS NULL " +
                "AND NOT (`Start` > @end OR `End` < @start) ORDER BY `Start`;", parameters, buffered: true);
        }

        #endregion BookingAdmissions

        #region TABLE

        /// <summary>
        /// An Id of 0 or less returns null without querying. Table is backquoted because TABLE is a
        /// reserved SQL word.
        /// </summary>
        public Table TableGet(int tableId, int deviceId)
        {
            if (tableId <= 0)
            {
                return null;
            }
            using var connection = InitConnection(false);
            return connection.QueryFirstOrDefault<Table>(
                "SELECT * FROM `Table` WHERE Id=@tableId AND DeviceId=@deviceId;"
                , new
                {
                    tableId,
                    deviceId
                });
        }

        #endregion

        #region AREA

        /// <summary>
        /// Returns null for an Id of 0 or less without opening a connection.
        /// </summary>
        public PreparationArea GetPreparationArea(int id, int deviceId)
        {
            if (id <= 0)
            {
                return null;
            }
            using var connection = InitConnection(false);
            return connection.QueryFirstOrDefault<PreparationArea>(
                "SELECT * FROM `PreparationArea` WHERE Id=@id AND DeviceId=@deviceId;"
                , new
                {
                    id,
                    deviceId
                });
        }

        /// <summary>
        /// Carrega lista de zonas de preparação
        /// </summary>
        /// <param name="onlyActive">Apenas preparação ativas</param>
        /// <param name="loadPrinters">Indica se é para carregar as impressoras da Area de Preparação</param>
        /// <returns></returns>
        public IEnumerable<PreparationArea> GetPreparationAreas(bool onlyActive, bool loadPrinters = false)
        {
            // With onlyActive false, the query has no WHERE clause and returns every area.
            using var connection = InitConnection(false);
            var query = "SELECT * FROM `PreparationArea` ";
            if (onlyActive)
            {
                query += "WHERE IsActive=1 ";
            }

            var preparationAreas = connection.Query<PreparationArea>(query,
                buffered: true);

            // Printers are loaded with one join query and matched to areas in memory by
            // RollPrinterId; an area whose printer is not found gets null. The join applies the
            // same IsActive filter, so only printers of the areas returned are fetched.
            if (loadPrinters && preparationAreas != null && preparationAreas.Any())
            {
                var query2 = "SELECT r.* FROM `RollPrinter` r INNER JOIN `PreparationArea` p ON p.RollPrinterId == r.Id ";
                if (onlyActive)
                {
                    query2 += "WHERE p.IsActive=1 ";
                }
                var printers = connection.Query<RollPrinter>(query2,
                    buffered: true);
                foreach (var preparationArea in preparationAreas)
                {
                    preparationArea.RollPrinter = printers?.FirstOrDefault(c => c.Id == preparationArea.RollPrinterId);
                }
            }
            return preparationAreas;
        }

        /// <summary>
        /// Inserts when Id is 0 and otherwise updates by (Id, DeviceId); a null argument is
        /// ignored.
        /// </summary>
        public void UpdatePreparationArea(PreparationArea preparationArea)
        {
            if (preparationArea == null)
            {
                return;
            }
            using var connection = InitConnection(false);
            if (preparationArea.Id == 0)
            {
                // For a new area, the key pair is assigned onto the caller's object before the
                // INSERT, so the caller sees the stored Id and DeviceId afterwards.
                preparationArea.DeviceId = GetDeviceId();
                preparationArea.Id = GetNextTableId(connection, preparationArea.DeviceId, "PreparationArea");
                connection.Execute(
                    "INSERT INTO `PreparationArea` " +
                    "(Id,DeviceId,Name,RollPrinterId,IsActive,PrintDoubleWidth,PrintDoubleHeight) VALUES " +
                    "(@Id,@DeviceId,@Name,@RollPrinterId,@IsActive,@PrintDoubleWidth,@PrintDoubleHeight)", preparationArea);
            }
            else
            {
                connection.Execute(
                    "UPDATE `PreparationArea` SET " +
                    "Name=@Name, RollPrinterId=@RollPrinterId, IsActive=@IsActive, PrintDoubleWidth=@PrintDoubleWidth, PrintDoubleHeight=@PrintDoubleHeight " +
                    "WHERE Id=@Id AND DeviceId=@DeviceId;", preparationArea);
            }
        }

        /// <summary>
        /// Returns a message when products still reference the area and the row is kept; an empty
        /// string means the row was deleted or the argument was null.
        /// </summary>
        public string DeletePreparationArea(PreparationArea preparationArea)
        {
            if (preparationArea == null)
            {
                return string.Empty;
            }
            using var connection = InitConnection(false);

            var existProduct = connection.ExecuteScalar<int>("SELECT COUNT(*) FROM Product WHERE PreparationAreaId = @Id AND PreparationAreaDeviceId = @DeviceId;", preparationArea) > 0;

            if (existProduct)
            {
                return "Existem produtos associados a esta zona de preparação";
            }
            else
            {
                connection.Execute(
                    "DELETE FROM `PreparationArea` WHERE Id=@Id AND DeviceId=@DeviceId;", preparationArea);
                return string.Empty;
            }
        }

        #endregion AREA

        #region OrderNumbering

        /// <summary>
        /// Predicts the next order number without storing it. With groups 1 and 2 and a highest
        /// number of 7 in group 2, it returns Group 2, Number 8; on an empty table Dapper turns the
        /// NULL maximums into 0, giving Group 0, Number 1.
        /// </summary>
        public OrderNumbering GetOrderNumbering()
        {
            using var connection = InitConnection(false);
            var lastGroup = connection.ExecuteScalar<int>("SELECT MAX(`Group`) FROM OrderNumbering;");
            var orderNumber = connection.ExecuteScalar<int>("SELECT MAX(`Number`) FROM OrderNumbering WHERE `Group` = @lastgroup;", new { lastgroup = lastGroup });
            return new OrderNumbering { Number = (orderNumber + 1), Group = lastGroup };
        }

        /// <summary>
        /// Number 0 returns the most recently entered row; otherwise it returns the newest row with
        /// that number, as the same number can recur in different groups.
        /// </summary>
        public OrderNumbering GetOrderNumberingByNumber(int number)
        {
            using var connection = InitConnection(false);
            if (number == 0)
            {
                return connection.QueryFirstOrDefault<OrderNumbering>("SELECT * FROM OrderNumbering ORDER BY SystemEntryDate DESC LIMIT 1;");
            }
            else
            {
                return connection.QueryFirstOrDefault<OrderNumbering>("SELECT * FROM OrderNumbering WHERE Number=@number ORDER BY SystemEntryDate DESC LIMIT 1;", new { number });
            }
        }

        /// <summary>
        /// Looks up the numbering row attached to a document by the document's (Id, DeviceId).
        /// </summary>
        public OrderNumbering GetOrderNumberingByDocument(int docId, int docDeviceId)
        {
            using var connection = InitConnection(false);
            var parameters = new { docId, docDeviceId };
            return connection.QueryFirstOrDefault<OrderNumbering>("SELECT * FROM OrderNumbering WHERE DocId=@docId AND DocDeviceId=@docDeviceId;", parameters);
        }

        /// <summary>
        /// Follows a numbering row's DocId and DocDeviceId to its DocumentHeader, or returns null
        /// when no matching header is found.
        /// </summary>
        public DocumentHeader GetOrderNumberingDocument(OrderNumbering orderNumbering)
        {
            using var connection = InitConnection(false);
            return connection.QueryFirstOrDefault<DocumentHeader>("SELECT h.* FROM DocumentHeader h INNER JOIN OrderNumbering o ON o.DocId=h.Id AND o.DocDeviceId=h.DeviceId WHERE o.Id=@Id AND o.DeviceId=@DeviceId;", orderNumbering);
        }

        /// <summary>
        /// Always inserts a new numbering row with a fresh key pair and returns the same object
        /// with Group and Number filled in.
        /// </summary>
        public OrderNumbering UpdateOrderNumbering(OrderNumbering orderNumbering)
        {
            using var connection = InitConnection(false);
            orderNumbering.DeviceId = GetDeviceId();
            orderNumbering.Id = GetNextTableId(connection, orderNumbering.DeviceId, "OrderNumbering");

            // A Group of 0 starts a new group one above the highest existing group; otherwise the
            // caller's group is kept.
            if (orderNumbering.Group == 0)
            {
                orderNumbering.Group = connection.ExecuteScalar<int>("SELECT MAX(`Group`) FROM OrderNumbering;");
                orderNumbering.Group += 1;
            }
            // Number becomes the highest number in the chosen group plus one, so a freshly started
            // group gets no rows, a maximum of 0 and Number 1.
            orderNumbering.Number = connection.ExecuteScalar<int>("SELECT MAX(`Number`) FROM OrderNumbering WHERE `Group` = @Group;", new { orderNumbering.Group });
            orderNumbering.Number += 1;
            connection.Execute("INSERT INTO OrderNumbering (Id,DeviceId,`Group`,Number,DocId,DocDeviceId) VALUES (@Id,@DeviceId,@Group,@Number,@DocId,@DocDeviceId);", orderNumbering);
            return orderNumbering;
        }

        #endregion OrderNumbering

        #region RETENTIONTAX

        /// <summary>
        /// With showOnlyActive false, every retention tax is returned.
        /// </summary>
        public IEnumerable<RetentionTax> RetentionTaxGetList(bool showOnlyActive)
        {
            using var connection = InitConnection(false);
            var query = "SELECT * FROM RetentionTax";
            if (showOnlyActive)
            {
                query += " WHERE IsActive = 1;";
            }
            return connection.Query<RetentionTax>(query, buffered: true);
        }

        /// <summary>
        /// Loads every RetentionTax row first, then passes the record, those rows and the
        /// still-open connection to the three-argument overload, which runs before the connection
        /// is disposed.
        /// </summary>
        public void UpdateRetentionTax(RetentionTax retentionTax)
        {
            using var connection = InitConnection(false);
            var db = connection.Query<RetentionTax>(
                "SELECT * FROM RetentionTax;", buffered: true);

            UpdateRetentionTax(retentionTax, db, connection);
        }

        #endregion RETENTIONTAX
    }
}
