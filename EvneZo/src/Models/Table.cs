/*
 * Table record whose IsActive, UsePrice, Name and Number setters flag IsDirty when the value
 * actually changes. PosDisplayName builds a display label, and two static methods return
 * parameterized SQL that inserts a row or updates it by Id and DeviceId.
 */
using System;
using System.Text.Json.Serialization;
using Newtonsoft.Json;

namespace EvneZo.Models
{
    public sealed class Table : MVVM.NotifyPropertyChanged
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int? RoomId { get; set; }
        public int? RoomDeviceId { get; set; }
        public int OrganizationId { get; set; }
        bool isactive;
        /// <summary>
        /// IsDirty is set before SetProperty and only when the value differs; none of these setters
        /// clear it.
        /// </summary>
        public bool IsActive { get { return isactive; } set { if (isactive != value) IsDirty = true; SetProperty(ref isactive, value); } }

        ProductPrice usePrice;
        public ProductPrice UsePrice { get { return usePrice; } set { if (usePrice != value) IsDirty = true; SetProperty(ref usePrice, value); } }
        string name;
        public string Name { get { return name; } set { if (name != value) IsDirty = true; SetProperty(ref name, value); } }
        string number;
        public string Number { get { return number; } set { if (number != value) IsDirty = true; SetProperty(ref number, value); } }
        string total;
        public string Total { get { return total; } set { SetProperty(ref total, value); } }
        bool isDirty;
        public bool IsDirty { get { return isDirty; } set { SetProperty(ref isDirty, value); } }
        bool containsDocument;
        public bool ContainsDocument { get { return containsDocument; } set { SetProperty(ref containsDocument, value); } }
        /// <summary>
        /// Computed on every read: Name "Bar" with Number "4" gives "Bar 4", and a null, empty or
        /// blank Name gives "Mesa 4". The setters raise no notification for it.
        /// </summary>
        public string PosDisplayName
        {
            get
            {
                if (String.IsNullOrWhiteSpace(Name) == false)
                    return Name + " " + Number;
                else
                    return "Mesa " + Number;
            }
        }
        public string UserId { get; set; }
        public string Color { get; set; }
        public int OrderPOS { get; set; }
        public int FontSize { get; set; }
        byte[] logo;
        public byte[] Logo { get { return logo; } set { SetProperty(ref logo, value); } }
        public string ImagePath { get; set; }
        public bool ContainsMultipleDocuments { get; set; }
        public string Schema { get; set; }
        public int NumberOfPersons { get; set; }
        /// <summary>
        /// Backticks quote Table because it is an SQL keyword, and parameter names match property
        /// names. Properties such as OrganizationId, UserId, ImagePath and NumberOfPersons are not
        /// among the columns written.
        /// </summary>
        public static string SqlInsert()
        {
            return "INSERT INTO `Table` (Id,DeviceId,RoomId,RoomDeviceId,IsActive,UsePrice,Name,Number,Color,OrderPOS,FontSize,Logo) " +
                "VALUES (@Id,@DeviceId,@RoomId,@RoomDeviceId,@IsActive,@UsePrice,@Name,@Number,@Color,@OrderPOS,@FontSize,@Logo);";
        }

        /// <summary>
        /// Changes every inserted column except the Id and DeviceId pair, which together pick the
        /// row.
        /// </summary>
        public static string SqlUpdate()
        {
            return "UPDATE `Table` SET IsActive=@IsActive,UsePrice=@UsePrice,Name=@Name,Number=@Number,Color=@Color,OrderPOS=@OrderPOS,FontSize=@FontSize,Logo=@Logo,RoomId=@RoomId,RoomDeviceId=@RoomDeviceId " +
                "WHERE Id=@Id AND DeviceId=@DeviceId;";
        }
    }
}
