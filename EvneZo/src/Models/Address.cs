/*
 * An address record whose text fields raise change notifications for binding, and whose static SQL
 * maps it to an Address table. The scalar keys Id, DeviceId, ZipCodeId and CountryId are plain
 * auto-properties with no notification. The ZipCode object and FullAddress are skipped by both
 * Newtonsoft and System.Text.Json serialization. The SQL parameters use @Name placeholders named
 * after this class's properties.
 */
using MVVM = EvneZo.MVVM;
using nts = Newtonsoft.Json;
using sts = System.Text.Json.Serialization;

namespace EvneZo.Models
{
    public sealed class Address : MVVM.NotifyPropertyChanged
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int ZipCodeId { get; set; }
        public int CountryId { get; set; }
        /// <summary>
        /// This is an alias: reading or writing it goes straight to ZipCodeId, so the two always
        /// hold the same value.
        /// </summary>
        public int PostalCodeId { get => ZipCodeId; set => ZipCodeId = value; }

        private string buildingNumber;
        public string BuildingNumber { get => buildingNumber; set => SetProperty(ref buildingNumber, value); }

        private string floorNumber;
        public string FloorNumber { get => floorNumber; set => SetProperty(ref floorNumber, value); }

        private string streetName;
        public string StreetName { get => streetName; set => SetProperty(ref streetName, value); }

        private ZipCode? zipCode;
        /// <summary>
        /// Setting ZipCode copies its Id into ZipCodeId when they differ; null leaves ZipCodeId as
        /// it was. Example: ZipCodeId 7, assign a ZipCode with Id 42, and ZipCodeId becomes 42
        /// without any event for it.
        /// </summary>
        [nts.JsonIgnore]
        [sts.JsonIgnore]
        public ZipCode? ZipCode { get => zipCode; set { SetProperty(ref zipCode, value); if (zipCode != null && ZipCodeId != zipCode.Id) { ZipCodeId = zipCode.Id; } } }

        private string detailAddress;
        public string DetailAddress { get => detailAddress; set => SetProperty(ref detailAddress, value); }

        public bool DetailAddressEcp { get; set; }
        public string? ZipCodeIdEcp { get; set; }

        private string? fullAddress;
        [nts.JsonIgnore]
        [sts.JsonIgnore]
        public string? FullAddress { get => fullAddress; set => SetProperty(ref fullAddress, value); }

        /// <summary>
        /// Id and DeviceId are inserted as given, so the caller supplies the key. ZipCodeIdEcp and
        /// FullAddress are not stored.
        /// </summary>
        public static string SqlInsert()
        {
            return @"INSERT INTO Address 
(Id,DeviceId,ZipCodeId,CountryId,BuildingNumber,FloorNumber,StreetName,DetailAddress,DetailAddressEcp)
VALUES 
(@Id,@DeviceId,@ZipCodeId,@CountryId,@BuildingNumber,@FloorNumber,@StreetName,@DetailAddress,@DetailAddressEcp);";
        }

        /// <summary>
        /// The row is matched on Id together with DeviceId, and neither key column is changed.
        /// </summary>
        public static string SqlUpdate()
        {
            return @"UPDATE Address SET 
    ZipCodeId=@ZipCodeId,CountryId=@CountryId,BuildingNumber=@BuildingNumber,FloorNumber=@FloorNumber,
    StreetName=@StreetName,DetailAddress=@DetailAddress,DetailAddressEcp=@DetailAddressEcp 
WHERE Id=@Id AND DeviceId=@DeviceId;";
        }
    }
}
