/*
 * Transport details tied to a document header by Id and DeviceId: cargo and discharge dates,
 * vehicle id, ship-from and ship-to addresses, and static SQL to store them. TransportDocumentLog
 * holds an error code, message and Line text per header, and DocumentApiCode holds a document's
 * number, status, vehicle, dates and error fields.
 */
using Newtonsoft.Json;
using System;
using System.Text.Json.Serialization;

namespace EvneZo.Models
{
    public sealed class TransportDocument : MVVM.NotifyPropertyChanged
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int DocumentHeaderId { get; set; }
        public int DocumentHeaderDeviceId { get; set; }
        public string DocumentCode { get; set; }
        DateTime cargoDate;
        public DateTime CargoDate { get { return cargoDate; } set { SetProperty(ref cargoDate, value); } }
        DateTime? dischargeDate;
        public DateTime? DischargeDate { get { return dischargeDate; } set { SetProperty(ref dischargeDate, value); } }
        string vehicleId;
        public string VehicleID { get { return vehicleId; } set { SetProperty(ref vehicleId, value); } }

        public int ShipToAddressId { get; set; }
        public int ShipToAddressDeviceId { get; set; }
        /// <summary>
        /// Ship-from is optional, unlike ship-to, whose Id pair is not nullable.
        /// </summary>
        public int? ShipFromAddressId { get; set; }
        public int? ShipFromAddressDeviceId { get; set; }
        Address shipToAddress;
        public Address ShipToAddress { get { return shipToAddress; } set { SetProperty(ref shipToAddress, value); } }
        Address shipFromAddress;
        public Address ShipFromAddress { get { return shipFromAddress; } set { SetProperty(ref shipFromAddress, value); } }

        /// <summary>
        /// Writes all twelve stored columns; the loaded Address objects are not stored here, only
        /// their Id/DeviceId pairs.
        /// </summary>
        public static string SqlInsert()
        {
            return @"INSERT INTO TransportDocument 
(CargoDate,DeviceId,DocumentCode,DocumentHeaderDeviceId,DocumentHeaderId,
Id,ShipFromAddressDeviceId,ShipFromAddressId,ShipToAddressDeviceId,ShipToAddressId,VehicleID,DischargeDate)
VALUES
(@CargoDate,@DeviceId,@DocumentCode,@DocumentHeaderDeviceId,@DocumentHeaderId,
@Id,@ShipFromAddressDeviceId,@ShipFromAddressId,@ShipToAddressDeviceId,@ShipToAddressId,@VehicleID,@DischargeDate);";
        }

        /// <summary>
        /// Only CargoDate, VehicleID and DischargeDate change after insert; the header link, code
        /// and address ids keep their inserted values.
        /// </summary>
        public static string SqlUpdate()
        {
            return @"UPDATE TransportDocument SET 
    CargoDate=@CargoDate,VehicleID=@VehicleID,DischargeDate=@DischargeDate 
WHERE Id=@Id AND DeviceId=@DeviceId;";
        }
    }

    public class TransportDocumentLog
    {
        public int Id { get; set; }
        public int DocumentHeaderId { get; set; }
        public int DocumentHeaderDeviceId { get; set; }
        public string DocumentNo { get; set; }
        public string DocumentCode { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public string Line { get; set; }
        public DateTime SystemEntryDate { get; set; }
    }

    public class DocumentApiCode
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public string Number { get; set; }
        public DocumentStatus Status { get; set; }
        public string VehicleID { get; set; }
        public DateTime CargoDate { get; set; }
        public DateTime DocumentDate { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public string DocumentCode { get; set; }
    }
}
