/*
 * Reads and writes transport vehicles, transport address configurations, transport documents and
 * the FTP settings, and builds the aggregate rows behind the billing, tax, cash desk and top
 * category charts. Every public method opens its own connection through InitConnection and
 * disposes it before returning, so no connection or transaction is shared between calls. Transport
 * records are keyed by the pair Id and DeviceId: the transport save methods treat Id 0 as new,
 * take DeviceId from GetDeviceId and Id from GetNextTableId, and write both back onto the passed
 * object. Edits to document descriptions and transport data also set MarkToUpdate=1 on the owning
 * DocumentHeader. The chart queries share one filter pattern: Status = 1, TypeId <= 5, plus
 * optional user and device conditions.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using EvneZo.Extensions;
using EvneZo.Interfaces;
using EvneZo.Models;
using EvneZo.Reports.Entities;

namespace EvneZo.Services.Database
{
    /// <summary>
    /// Serviço de acesso a dados da aplicação.
    /// </summary>
    public sealed partial class DatabaseService : DataBaseMain, IDatabaseRepository, ISaftRepository
    {

       /// <summary>
       /// Devolve os veículos de transporte.
       /// </summary>
       /// <returns></returns>
       public IEnumerable<TransportVehicle> GetTransportVehicles()
       {
            using (DbConnection connection = InitConnection(false))
            {
                // Returns every row with no ordering or device filter, so vehicles from all
                // devices appear together.
                return connection.Query<TransportVehicle>("SELECT * FROM TransportVehicle");
            }
        }

        /// <summary>
        /// Devolve o veículo de transporte identificado.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public TransportVehicle GetTransportVehicle(int id, int deviceId)
        {
            using (DbConnection connection = InitConnection(false))
            {
                // Both parts of the composite key are required; an Id that exists only under
                // another DeviceId yields null.
                return connection.QueryFirstOrDefault<TransportVehicle>("SELECT * FROM TransportVehicle WHERE Id=@id AND DeviceId=@deviceId;", new { id, deviceId});
            }
        }

        /// <summary>
        /// Atualiza/inserere um veículo de transporte conforme os dados indicados.
        /// </summary>
        /// <param name="transportVehicle"></param>
        public void UpdateTransportVehicle(TransportVehicle transportVehicle)
        {
            using (DbConnection connection = InitConnection(false))
            {
                string sql;
                // Id 0 marks an unsaved vehicle; any other value is taken as an existing row to
                // update.
                if (transportVehicle.Id == 0)
                {
                    // DeviceId is overwritten with the current device even if the caller set one,
                    // so new rows always belong to this device.
                    transportVehicle.DeviceId = GetDeviceId();
                    // The new Id is written back onto the passed object, so after the call the
                    // caller holds the key of the inserted row.
                    transportVehicle.Id = GetNextTableId(connection, transportVehicle.DeviceId, "TransportVehicle");
                    // The UPDATE branch below changes only VehicleID and Name, never the key
                    // columns.
                    sql = "INSERT INTO TransportVehicle (Id,DeviceId,Name,VehicleID) VALUES (@Id,@DeviceId,@Name,@VehicleID);";
                }
                else sql = "UPDATE TransportVehicle SET VehicleID=@VehicleID, Name=@Name WHERE Id=@Id AND DeviceId=@DeviceId;";

                // Dapper binds the @-parameters by name from the object's properties, so the same
                // object serves both the INSERT and the UPDATE.
                connection.Execute(sql, transportVehicle);
            }
        }

        /// <summary>
        /// Elimina o veículo de transporte da base de dados.
        /// </summary>
        /// <param name="transportVehicle"></param>
        public void DeleteTransportVehicle(TransportVehicle transportVehicle)
        {
            // A null vehicle or one never saved (Id 0) has no row to delete, so the call returns
            // without opening a connection.
            if (transportVehicle == null || transportVehicle.Id == 0)
                return;
            using (DbConnection connection = InitConnection(false))
            {
                string sql = "DELETE FROM TransportVehicle WHERE Id=@Id AND DeviceId=@DeviceId;";
                connection.Execute(sql, transportVehicle);
            }
        }


        /// <summary>
        /// Devolve os endereços de transporte configurados.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<TransportAddressConfig> GetTransportAddresses()
        {
            using (DbConnection connection = InitConnection(false))
            {
                IEnumerable<TransportAddressConfig> list = connection.Query<TransportAddressConfig>("SELECT * FROM TransportAddressConfig;");
                // An empty result is returned as is, skipping the per-item address loading.
                if(list == null || !list.Any()) return list;

                // Each item costs one extra AddressGet call on the same open connection, so N
                // configurations mean N further lookups.
                foreach (TransportAddressConfig item in list)
                {
                    // Only the ship address is loaded here; Vehicle stays unset in this list,
                    // unlike in GetTransportAddress.
                    item.ShipAddress = AddressGet(connection, item.AddressId, item.AddressDeviceId);
                    // FullAddress is filled only when the address was found; GetTransportAddress
                    // and GetTransportAddressFavorite do not set it.
                    if (item.ShipAddress != null) item.ShipAddress.FullAddress = GetAddressDescription(item.ShipAddress, true);
                }

                return list;
            }
        }

        /// <summary>
        /// Devolve os dados de configuração do endereço de transporte identificado.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public TransportAddressConfig GetTransportAddress(int id, int deviceId)
        {
            using (DbConnection connection = InitConnection(false))
            {
                TransportAddressConfig config = connection.QueryFirstOrDefault<TransportAddressConfig>("SELECT * FROM TransportAddressConfig WHERE Id=@id AND DeviceId=@deviceId;", new { id, deviceId });
                // A missing configuration returns null before any related lookups run.
                if (config == null) return config;

                // The vehicle is looked up only when TransportVehicleId is above 0; 0 means no
                // vehicle, so Vehicle stays unset.
                if (config.TransportVehicleId > 0) config.Vehicle = connection.QueryFirstOrDefault<TransportVehicle>("SELECT * FROM TransportVehicle WHERE Id=@Id AND DeviceId=@DeviceId;", new { Id = config.TransportVehicleId, DeviceId = config.TransportVehicleDeviceId });
                // Same rule for the address: AddressId 0 leaves ShipAddress unset.
                if (config.AddressId > 0) config.ShipAddress = AddressGet(connection, config.AddressId, config.AddressDeviceId);

                return config;
            }
        }

        /// <summary>
        /// Devolve os dados de configuração do endereço de transporte favorito.
        /// </summary>
        /// <returns></returns>
        public TransportAddressConfig GetTransportAddressFavorite()
        {
            using (DbConnection connection = InitConnection(false))
            {
                // A row flagged IsFavorite=1 wins; when several are flagged, QueryFirstOrDefault
                // takes whichever the database returns first.
                TransportAddressConfig config = connection.QueryFirstOrDefault<TransportAddressConfig>("SELECT * FROM TransportAddressConfig WHERE IsFavorite=1;");
                // Without a favorite any single configuration is used, so the result is null only
                // when the table is empty.
                if (config == null) config = connection.QueryFirstOrDefault<TransportAddressConfig>("SELECT * FROM TransportAddressConfig LIMIT 1;");
                if (config == null) return config;

                // Loads the linked vehicle and address under the same rules as
                // GetTransportAddress.
                if (config.TransportVehicleId > 0) config.Vehicle = connection.QueryFirstOrDefault<TransportVehicle>("SELECT * FROM TransportVehicle WHERE Id=@Id AND DeviceId=@DeviceId;", new { Id = config.TransportVehicleId, DeviceId = config.TransportVehicleDeviceId });
                if (config.AddressId > 0) config.ShipAddress = AddressGet(connection, config.AddressId, config.AddressDeviceId);

                return config;
            }
        }

        /// <summary>
        /// Atualiza/inserere uma configuração do endereço de transporte conforme os dados indicados.
        /// </summary>
        /// <param name="addressConfig"></param>
        public void UpdateTransportAddressConfig(TransportAddressConfig addressConfig)
        {
            using (DbConnection connection = InitConnection(false))
            {
                string sql;
                // Id 0 means a new configuration; DeviceId and Id are then assigned and written
                // back onto addressConfig before the INSERT.
                if (addressConfig.Id == 0)
                {
                    addressConfig.DeviceId = GetDeviceId();
                    addressConfig.Id = GetNextTableId(connection, addressConfig.DeviceId, "TransportAddressConfig");
                    // The INSERT stores the full key pairs of the linked address and vehicle,
                    // which the readers above use to resolve ShipAddress and Vehicle.
                    sql = @"INSERT INTO TransportAddressConfig 
(Id,DeviceId,Name,IsFavorite,AddressId,AddressDeviceId,TransportVehicleId,TransportVehicleDeviceId) VALUES 
(@Id,@DeviceId,@Name,@IsFavorite,@AddressId,@AddressDeviceId,@TransportVehicleId,@TransportVehicleDeviceId);";
                }

                else sql = @"UPDATE TransportAddressConfig SET 
Name=@Name, IsFavorite=@IsFavorite, AddressId=@AddressId, AddressDeviceId=@AddressDeviceId, 
TransportVehicleId=@TransportVehicleId, TransportVehicleDeviceId=@TransportVehicleDeviceId 
WHERE Id=@Id AND DeviceId=@DeviceId;";

                // The UPDATE keys on Id and DeviceId, so a configuration from another device is
                // updated only when its own DeviceId is kept on the object.
                connection.Execute(sql, addressConfig);
            }
        }

        /// <summary>
        /// Elimina o registo de configurações da base de dados.
        /// </summary>
        /// <param name="addressConfig"></param>
        public void DeleteTransportAddressConfig(TransportAddressConfig addressConfig)
        {
            // Null or unsaved configurations are ignored; only the configuration row is removed,
            // its linked address and vehicle rows are left alone.
            if (addressConfig == null || addressConfig.Id == 0)
                return;
            using (DbConnection connection = InitConnection(false))
            {
                string sql = "DELETE FROM TransportAddressConfig WHERE Id=@Id AND DeviceId=@DeviceId;";
                connection.Execute(sql, addressConfig);
            }
        }

        /// <summary>
        /// Atualiza a descrição do cabeçalho indicado na base de dados.
        /// </summary>
        /// <param name="header"></param>
        public void UpdateDocumentDescription(DocumentHeader header)
        {
            // A null header is ignored without opening a connection.
            if (header == null) return;
            using (DbConnection connection = InitConnection(false))
            {
               // Setting MarkToUpdate=1 in the same statement flags the header whenever its
               // description changes.
               connection.Execute("UPDATE DocumentHeader SET DocumentDescription=@DocumentDescription,MarkToUpdate=1 WHERE Id=@Id AND DeviceId=@DeviceId;",
                    new { header.DocumentDescription, header.Id, header.DeviceId});
            }
        }

        /// <summary>
        /// Atualiza a descrição da linha indicada na base de dados.
        /// </summary>
        /// <param name="line"></param>
        public void UpdateDocumentLineDescription(DocumentLine line)
        {
            // A null line is ignored without opening a connection.
            if (line == null) return;
            using (DbConnection connection = InitConnection(false))
            {
                // The line is found by its own Id and DeviceId pair.
                connection.Execute("UPDATE DocumentLine SET Description=@Description WHERE Id=@Id AND DeviceId=@DeviceId;",
                    new { line.Description, line.Id, line.DeviceId });
                // The parent header is found through the line's DocumentId and DocumentDeviceId
                // and flagged with MarkToUpdate=1, as a header description edit would be.
                connection.Execute("UPDATE DocumentHeader SET MarkToUpdate=1 WHERE Id=@DocumentId AND DeviceId=@DocumentDeviceId;",
                    new { line.DocumentId, line.DocumentDeviceId });
            }
        }

        /// <summary>
        /// Atualiza os dados de transporte indicados na base de dados.
        /// </summary>
        /// <param name="transport"></param>
        public void UpdateBillingTransport(TransportDocument transport)
        {
            // A null transport is ignored; otherwise Id 0 chooses insert and any other Id chooses
            // update.
            if (transport == null) return;
            using (DbConnection connection = InitConnection(false))
            {
                if (transport.Id == 0)
                {
                    int deviceId = GetDeviceId();
                    // The transport's Id and DeviceId are assigned before the addresses so all new
                    // keys share the same device.
                    transport.Id = GetNextTableId(connection, deviceId, "TransportDocument");
                    transport.DeviceId = deviceId;

                    // A single Id is fetched for the Address table and incremented locally: if
                    // GetNextTableId returns 40, ship-from gets 40 and ship-to 41; with no
                    // ship-from, ship-to gets 40.
                    int addressId = GetNextTableId(connection, deviceId, "Address");
                    if(transport.ShipFromAddress != null)
                    {
                        // Post-increment: ship-from takes the current value and leaves the next
                        // one for ship-to.
                        transport.ShipFromAddress.Id = addressId++;
                        transport.ShipFromAddress.DeviceId = deviceId;

                        // The foreign key columns on the transport are copied from the address so
                        // the inserted transport row points at the address rows written below.
                        transport.ShipFromAddressId = transport.ShipFromAddress.Id;
                        transport.ShipFromAddressDeviceId = transport.ShipFromAddress.DeviceId;
                    }
                    if (transport.ShipToAddress != null)
                    {
                        // No increment here, since ship-to is the last address to need an Id.
                        transport.ShipToAddress.Id = addressId;
                        transport.ShipToAddress.DeviceId = deviceId;

                        transport.ShipToAddressId = transport.ShipToAddress.Id;
                        transport.ShipToAddressDeviceId = transport.ShipToAddress.DeviceId;
                    }

                    // The transport row is written before the address rows; its address keys were
                    // assigned above.
                    InsertBillingTransport(transport, connection, null);
                }
                else UpdateBillingTransport(transport, connection, null);

                // Addresses are written after the transport row in both branches, so an edited
                // transport also updates its existing address rows.
                if (transport.ShipFromAddress != null) InsertOrUpdateAddress(connection, transport.ShipFromAddress);
                if (transport.ShipToAddress != null) InsertOrUpdateAddress(connection, transport.ShipToAddress);

                // The owning document header is flagged with MarkToUpdate=1 after the transport
                // and addresses have been saved.
                connection.Execute("UPDATE DocumentHeader SET MarkToUpdate=1 WHERE Id=@DocumentHeaderId AND DeviceId=@DocumentHeaderDeviceId;",
                   new { transport.DocumentHeaderId, transport.DocumentHeaderDeviceId });
            }


        }

        /// <summary>
        /// Insere uma transporte na base de dados.
        /// </summary>
        /// <param name="transport"></param>
        /// <param name="connection"></param>
        /// <param name="transaction"></param>
        private void InsertBillingTransport(TransportDocument transport, DbConnection connection, DbTransaction transaction)
        {
            // The statement comes from TransportDocument.SqlInsert and binds the transport's
            // properties by name; this file passes a null transaction.
            connection.Execute(TransportDocument.SqlInsert(), transport, transaction);
        }

        /// <summary>
        /// Atualiza uma transporte na base de dados.
        /// </summary>
        /// <param name="transport"></param>
        /// <param name="connection"></param>
        /// <param name="transaction"></param>
        private void UpdateBillingTransport(TransportDocument transport, DbConnection connection, DbTransaction transaction)
        {
            // Same as the insert helper, using TransportDocument.SqlUpdate.
            connection.Execute(TransportDocument.SqlUpdate(), transport, transaction);
        }

        /// <summary>
        /// Devolve o código da última matrícula da viatura utilizada em documento de transporte ou configuração de endereço de transporte.
        /// </summary>
        /// <returns></returns>
        public async Task<string> GetLastBillingTransportVehicleIDAsync()
        {
            using (DbConnection connection = InitConnection(false))
            {
                // First choice is the VehicleID of the transport document with the highest Id.
                string vehicleId = await connection.ExecuteScalarAsync<string>("SELECT VehicleID FROM TransportDocument ORDER BY Id DESC LIMIT 1;").ConfigureAwait(false);
                // Null, empty or whitespace-only values count as missing and move on to the next
                // source.
                if (!string.IsNullOrWhiteSpace(vehicleId)) return vehicleId;

                // Second choice is a vehicle linked to a transport address configuration, matched
                // on both key columns; no ORDER BY is given, so it is whichever joined row comes
                // first.
                vehicleId = await connection.ExecuteScalarAsync<string>("SELECT tv.VehicleID\r\nFROM TransportAddressConfig c\r\nINNER JOIN TransportVehicle tv ON c.TransportVehicleId = tv.Id AND c.TransportVehicleDeviceId = tv.DeviceId;").ConfigureAwait(false);
                if (!string.IsNullOrWhiteSpace(vehicleId)) return vehicleId;

                // Last choice is any vehicle; the result can be null when all three sources yield
                // nothing.
                return await connection.ExecuteScalarAsync<string>("SELECT VehicleID FROM TransportVehicle LIMIT 1;").ConfigureAwait(false);
            }
        }


        /// <summary>
        /// Devolve os dados das configurações do FTP para partilha dos dados.
        /// </summary>
        /// <returns></returns>
        public FTP GetFTP()
        {
            using (DbConnection connection = InitConnection(false))
            {
                // Returns the first FTP row, or null when the table is empty.
                return connection.QueryFirstOrDefault<FTP>("SELECT * FROM FTP;");
            }
        }

        /// <summary>
        /// Atualiza/inserere as configurações do FTP conforme os dados indicados.
        /// </summary>
        /// <param name="ftp"></param>
        public void UpdateFTP(FTP ftp)
        {
            using (DbConnection connection = InitConnection(false))
            {
                // ftp.Id only selects INSERT or UPDATE; the INSERT does not write an Id column.
                if(ftp.Id == 0)
                {
                    connection.Execute("INSERT INTO FTP (Username,Password,URL) VALUES (@Username,@Password,@URL);", ftp);
                }
                else
                {
                    // The UPDATE has no WHERE clause, so it writes Username, Password and URL to
                    // every FTP row.
                    connection.Execute("UPDATE FTP SET Username=@Username,Password=@Password,URL=@URL;", ftp);
                }
            }
        }

        /// <summary>
        /// Devolve os dados para apresentação do gráfico de faturação (vendedas).
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="userId"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public IEnumerable<ChartDataBilling> GetChartSellingResumeData(DateTime start, DateTime end, string userId, int? deviceId)
        {
            using (DbConnection connection = InitConnection(false))
            {
                // Groups by calendar day; rows of TypeId 5 subtract both Total and VATValue, so a
                // day with 100 sold and 30 under TypeId 5 shows 70.
                string sql = @"SELECT date(dh.DocumentDate) Day, sum(CASE WHEN dh.TypeId = 5 THEN -dh.Total ELSE dh.Total END) Total, sum(CASE WHEN dh.TypeId = 5 THEN -dh.VATValue ELSE dh.VATValue END) Tax 
FROM DocumentHeader dh 
WHERE dh.Status = 1 AND dh.TypeId <= 5 AND date(dh.DocumentDate) >= @start AND date(dh.DocumentDate) <= @end ";

                // A blank or whitespace userId adds no user filter; the parameter is still passed
                // and simply unused.
                if (!string.IsNullOrWhiteSpace(userId)) sql += "AND dh.IssuerUserId = @userId ";
                // A null deviceId means all devices.
                if (deviceId != null) sql += "AND dh.DeviceId=@deviceId ";

                sql += "GROUP BY date(dh.DocumentDate);";

                // start and end are inclusive at day level because both sides are compared with
                // date().
                return connection.Query<ChartDataBilling>(sql, new { start, end, userId, deviceId });
            }
        }

        /// <summary>
        /// Devolve os dados para apresentação do gráfico de faturação por mês.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="userId"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public IEnumerable<ChartDataBillingMonth> GetChartSellingMonthResumeData(int start, int end, string userId, int? deviceId)
        {
            using (DbConnection connection = InitConnection(true))
            {
                // strftime returns zero-padded text such as '03' for the month, and the year range
                // is matched as an inclusive integer BETWEEN.
                string sql = @"SELECT strftime('%m', dh.DocumentDate) Month, strftime('%Y', dh.DocumentDate) Year 
, SUM(CASE WHEN dh.TypeId = 5 THEN -dh.Total ELSE dh.Total END) Total 
, sum(CASE WHEN dh.TypeId = 5 THEN -dh.VATValue ELSE dh.VATValue END) Tax 
FROM DocumentHeader dh 
WHERE dh.Status = 1 AND dh.TypeId <= 5 AND CAST(strftime('%Y', dh.DocumentDate) AS INTEGER) BETWEEN @start AND @end ";

                if (!string.IsNullOrWhiteSpace(userId)) sql += "AND dh.IssuerUserId = @userId ";
                if (deviceId != null) sql += "AND dh.DeviceId=@deviceId ";

                // Years come newest first and months in ascending order within each year.
                sql += @"GROUP BY strftime('%m', dh.DocumentDate), strftime('%Y', dh.DocumentDate) 
ORDER BY strftime('%Y', dh.DocumentDate) DESC, strftime('%m', dh.DocumentDate); ";

                return connection.Query<ChartDataBillingMonth>(sql, new { start, end, userId, deviceId });
            }
        }

        /// <summary>
        /// Devolve os dados para apresentação do gráfico de faturação por trimestre.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="userId"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public IEnumerable<ChartDataBillingQuarter> GetChartSellingQuarterResumeData(int start, int end, string userId, int? deviceId)
        {
            using (DbConnection connection = InitConnection(true))
            {
                // Integer division maps months to quarters: (1+2)/3 = 1, (3+2)/3 = 1, (4+2)/3 = 2,
                // (12+2)/3 = 4.
                string sql = @"SELECT (cast(strftime('%m', dh.DocumentDate) as integer) + 2) / 3 Quarter, strftime('%Y', dh.DocumentDate) Year 
, sum(CASE WHEN dh.TypeId = 5 THEN -dh.Total ELSE dh.Total END) Total
, sum(CASE WHEN dh.TypeId = 5 THEN -dh.VATValue ELSE dh.VATValue END) Tax 
FROM DocumentHeader dh 
WHERE dh.Status = 1 AND dh.TypeId <= 5 AND CAST(strftime('%Y', dh.DocumentDate) AS INTEGER) BETWEEN @start AND @end ";

                if (!string.IsNullOrWhiteSpace(userId)) sql += "AND dh.IssuerUserId = @userId ";
                if (deviceId != null) sql += "AND dh.DeviceId=@deviceId ";

                // The same quarter expression is repeated in GROUP BY and ORDER BY so grouping and
                // sorting use the quarter, not the raw month.
                sql += @"GROUP BY (cast(strftime('%m', dh.DocumentDate) as integer) + 2) / 3, strftime('%Y', dh.DocumentDate) 
ORDER BY strftime('%Y', dh.DocumentDate) DESC, (cast(strftime('%m', dh.DocumentDate) as integer) + 2) / 3; ";


                return connection.Query<ChartDataBillingQuarter>(sql, new { start, end, userId, deviceId });
            }
        }

        /// <summary>
        /// Devolve os dados para apresentação do gráfico de faturação por semestre.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="userId"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public IEnumerable<ChartDataBillingSemester> GetChartSellingSemesterResumeData(int start, int end, string userId, int? deviceId)
        {
            using (DbConnection connection = InitConnection(true))
            {
                // Months 1 to 6 form semester 1 and months 7 to 12 semester 2, with totals and tax
                // negated for TypeId 5 as in the other charts.
                string sql = @"SELECT CASE WHEN cast(strftime('%m', dh.DocumentDate) as integer) <= 6 THEN 1 ELSE 2 END Semester, strftime('%Y', dh.DocumentDate) Year 
, SUM(CASE WHEN dh.TypeId = 5 THEN - dh.Total ELSE dh.Total END) Total 
, sum(CASE WHEN dh.TypeId = 5 THEN -dh.VATValue ELSE dh.VATValue END) Tax 
FROM DocumentHeader dh 
WHERE dh.Status = 1 AND dh.TypeId <= 5 AND CAST(strftime('%Y', dh.DocumentDate) AS INTEGER) BETWEEN @start AND @end ";

                if (!string.IsNullOrWhiteSpace(userId)) sql += "AND dh.IssuerUserId = @userId ";
                if (deviceId != null) sql += "AND dh.DeviceId=@deviceId ";

                // Rows are grouped by semester and year; this query has no ORDER BY clause.
                sql += @"GROUP BY CASE WHEN cast(strftime('%m', dh.DocumentDate) as integer) <=6 THEN 1 ELSE 2 END, strftime('%Y', dh.DocumentDate); ";

                return connection.Query<ChartDataBillingSemester>(sql, new { start, end, userId, deviceId });
            }
        }

        /// <summary>
        /// Devolve os resumos dos valores de impostos em documentos para apresentação de gráfico.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="userId"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public IEnumerable<ChartDataTaxesTotals> GetChartTaxesResumeData(DateTime start, DateTime end, string userId, int? deviceId)
        {
            using (DbConnection connection = InitConnection(false))
            {
                // Header fields needed by GetTaxSummary are loaded here, with DocumentDate
                // compared directly rather than through date().
                string sqlHeader = @"SELECT Id,DeviceId,DecimalPlaces,IsTaxIncluded,TypeId 
FROM DocumentHeader 
WHERE Status=1 AND TypeId <= 5 AND DocumentDate BETWEEN @start AND @end ";

                // Lines are loaded in one query under the same filters as the headers, instead of
                // one query per header.
                string sqlLines = @"SELECT l.DocumentId,l.DocumentDeviceId,l.DecimalPlaces,l.Quantity,l.UnitPrice,l.Discount,l.Discount2,l.VATPercentage 
FROM DocumentLine l 
INNER JOIN DocumentHeader h ON h.Id=l.DocumentId AND h.DeviceId=l.DocumentDeviceId 
WHERE h.Status=1 AND h.TypeId <= 5 AND h.DocumentDate BETWEEN @start AND @end ";

                // Both queries receive the same extra filters so each header's lines come from the
                // same document set.
                if (!string.IsNullOrWhiteSpace(userId))
                {
                    sqlHeader += "AND IssuerUserId = @userId ";
                    sqlLines += "AND h.IssuerUserId = @userId ";
                }
                if (deviceId != null)
                {
                    // These are the last clauses appended, so no trailing space is needed.
                    sqlHeader += "AND DeviceId=@deviceId";
                    sqlLines += "AND h.DeviceId=@deviceId";
                }

                IEnumerable<DocumentHeader> headers = connection.Query<DocumentHeader>(sqlHeader, new { start, end, userId, deviceId });
                IEnumerable<DocumentLine> lines = connection.Query<DocumentLine>(sqlLines, new { start, end, userId, deviceId });

                if (headers != null)
                {
                    List<ChartDataTaxesTotals> totals = new List<ChartDataTaxesTotals>();
                    foreach (DocumentHeader doc in headers)
                    {
                        // Lines are attached to their header in memory by DocumentId and
                        // DocumentDeviceId before the tax summary is computed.
                        doc.DocumentLines = lines.Where(l => l.DocumentId == doc.Id && l.DocumentDeviceId == doc.DeviceId).ToArray();

                        // GetTaxSummary works from the attached lines and the header fields loaded
                        // above; each entry gives a TaxCode and a TaxAmount.
                        var docTaxes = doc.GetTaxSummary();
                        for (int j = 0; j < docTaxes.Length; j++)
                        {
                            var docTax = docTaxes[j];

                            // Totals are keyed by TaxCode formatted with two decimals in the
                            // current culture, so 23 becomes "23.00" or "23,00" and equal codes
                            // from different documents merge; the list is searched linearly.
                            var total = totals.FirstOrDefault(t => string.Equals(t.Name, docTax.TaxCode.ToString("N2", CultureInfo.CurrentCulture), StringComparison.OrdinalIgnoreCase));
                            // The first sighting of a code adds a new total; later ones add to or
                            // subtract from it.
                            if (total == null)
                            {
                                totals.Add(new ChartDataTaxesTotals
                                {
                                    Name = docTax.TaxCode.ToString("N2", CultureInfo.CurrentCulture),
                                    Total = doc.TypeId == DocumentType.NC ? -docTax.TaxAmount : docTax.TaxAmount
                                });
                            }
                            else
                            {
                                // Documents of type DocumentType.NC subtract their tax amount, so
                                // 50 in one document and 10 in an NC document give 40.
                                if (doc.TypeId == DocumentType.NC) total.Total -= docTax.TaxAmount;
                                else total.Total += docTax.TaxAmount;
                            }
                        }

                    }
                    // With no matching headers the result is an empty list; null comes back only
                    // when headers itself is null.
                    return totals;
                }
                else return null;
            }
        }


        /// <summary>
        /// Devolve os dados para apresentação do gráfico das caixas.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public IEnumerable<ChartDataCashDeskTotals> GetChartCashDeskResumeData(string userId, int? deviceId)
        {
            using (DbConnection connection = InitConnection(false))
            {
                // WHERE 1=1 lets each optional filter be appended with a leading AND.
                string sql = "SELECT * FROM WorkingCashDesk WHERE 1=1 ";

                if (!string.IsNullOrWhiteSpace(userId)) sql += "AND UserId=@userId ";
                if (deviceId != null) sql += "AND DeviceId=@deviceId ";
                // Only the cash desk with the highest Id among the matches is used.
                sql += "ORDER BY Id DESC LIMIT 1;";

                WorkingCashDesk wCD = connection.QueryFirstOrDefault<WorkingCashDesk>(sql, new { deviceId, userId });
                // No matching cash desk returns null rather than an empty list.
                if (wCD == null) return null;

                // Documents are matched by date from StartDate to EndDate, using the current time
                // when EndDate is null; totals are grouped by payment mechanism, named 'Sem desc.'
                // when none is found, and taken as absolute values, so 100 sold minus 30 under
                // TypeId 5 shows 70.
                return connection.Query<ChartDataCashDeskTotals>(@"SELECT COALESCE(pm.Description, 'Sem desc.') Name, abs(sum(CASE WHEN dh.TypeId =5 THEN -dh.Total ELSE dh.Total END)) Total 
FROM WorkingCashDesk wcd 
LEFT OUTER JOIN DocumentHeader dh ON dh.DocumentDate BETWEEN wcd.StartDate AND COALESCE(wcd.EndDate, @now) 
LEFT OUTER JOIN PaymentMechanism pm ON pm.Id = dh.PaymentMechanismCustomerId 
WHERE wcd.Id=@Id AND wcd.DeviceId=@DeviceId AND dh.Status = 1 AND dh.TypeId <= 5 
GROUP BY dh.PaymentMechanismCustomerId; ", new { wCD.Id, wCD.DeviceId, now = DateTime.Now });
            }
        }

        /// <summary>
        /// Devolve os dados para apresentação do gráfico de top categorias, anuais.
        /// </summary>
        /// <param name="max"></param>
        /// <param name="userId"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public IEnumerable<ChartDataTopCategories> GetChartTopCategoriesResumeData(int max, string userId, int? deviceId)
        {
            using (DbConnection connection = InitConnection(false))
            {
                // The period is always the current year, bounded by the StartOfYear and EndOfYear
                // extensions, whatever the caller passes.
                DateTime start = DateTime.Now.StartOfYear(), end = DateTime.Now.EndOfYear();
                // Lines of TypeId 5 subtract the discounted line amount, price times quantity with
                // discounts, so a credit line of 3 units at 10 lowers the category by 30.
                string sql = @"SELECT pc.Description Name, 
sum(CASE WHEN dh.TypeId =5 THEN -Round(dl.UnitPrice*dl.Quantity*(1-dl.Discount*0.01)*(1 - COALESCE(dl.Discount2, 0)*0.01), dh.DecimalPlaces) ELSE Round(dl.UnitPrice*dl.Quantity*(1-dl.Discount*0.01)*(1 - COALESCE(dl.Discount2, 0)*0.01), dh.DecimalPlaces) END) Total 
FROM DocumentHeader dh 
INNER JOIN DocumentLine dl ON dl.DocumentId = dh.Id AND dl.DocumentDeviceId = dh.DeviceId 
INNER JOIN Product p ON p.Id = dl.ProductId AND p.DeviceId = dl.ProductDeviceId 
INNER JOIN ProductCategories pc ON pc.Id = p.CategoryId AND pc.DeviceId = p.CategoryDeviceId 
WHERE dh.Status = 1 AND dh.TypeId <= 5 AND date(dh.DocumentDate) >= @start AND date(dh.DocumentDate) <= @end ";

                // Optional user and device filters follow the same rules as the other charts.
                if (!string.IsNullOrWhiteSpace(userId)) sql += "AND dh.IssuerUserId=@userId ";
                if (deviceId != null) sql += "AND dh.DeviceId=@deviceId ";

                // The ordering uses the category total in the select list, so the top categories
                // follow the sum of their line amounts.
                sql += @"GROUP BY pc.Description 
ORDER BY sum(CASE WHEN dh.TypeId =5 THEN -Round(dl.UnitPrice*dl.Quantity*(1-dl.Discount*0.01)*(1 - COALESCE(dl.Discount2, 0)*0.01), dh.DecimalPlaces) ELSE Round(dl.UnitPrice*dl.Quantity*(1-dl.Discount*0.01)*(1 - COALESCE(dl.Discount2, 0)*0.01), dh.DecimalPlaces) END) DESC 
LIMIT @max";

                // Categories are grouped by Description, so categories sharing one description are
                // counted as one; for a line of 3 at 10 with 10% and 5% discounts the amount is
                // 30*0.9*0.95 = 25.65, and LIMIT @max caps the rows returned.
                return connection.Query<ChartDataTopCategories>(sql, new { start, end, userId, deviceId, max });
            }
        }


    }
}
