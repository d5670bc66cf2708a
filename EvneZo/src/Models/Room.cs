/*
 * Table-service room settings with display order, font size, color and an optional logo image,
 * plus SQL text for inserting and updating a Room row. Only Logo routes its setter through the
 * base class's SetProperty; the rest are plain auto-properties.
 */
using EvneZo.MVVM;
using System;

namespace EvneZo.Models 
{
    public sealed class Room : NotifyPropertyChanged
    {
        private byte[] logo;
        public int Id { get; set; }
        public int DeviceId { get; set; }

        public string Name { get; set; }
        public bool IsActive { get; set; }
        public string Color { get; set; }
        public int OrderPOS { get; set; }
        public int FontSize { get; set; }

        public byte[] Logo 
        { 
            get => logo; 
            set => SetProperty(ref logo, value); 
        }

        public string ImagePath { get; set; }

        public bool AskNumberPersonsPerTable { get; set; }

        public bool LockTableByOperator { get; set; }

        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Parameter names match the property names one to one, so values are supplied under those
        /// names. ImagePath has no column in either statement.
        /// </summary>
        public static string SqlInsert()
        {
            return @"INSERT INTO Room (Id,DeviceId,Name,IsActive,OrderPOS,FontSize,Logo,Color,CreationDate,AskNumberPersonsPerTable,LockTableByOperator) VALUES (@Id,@DeviceId,@Name,@IsActive,@OrderPOS,@FontSize,@Logo,@Color,@CreationDate,@AskNumberPersonsPerTable,@LockTableByOperator);";
        }

        /// <summary>
        /// Matches rows on the Id and DeviceId pair and leaves Id, DeviceId and CreationDate as
        /// first inserted.
        /// </summary>
        public static string SqlUpdate()
        {
            return @"UPDATE Room SET Name=@Name,IsActive=@IsActive,OrderPOS=@OrderPOS,FontSize=@FontSize,Logo=@Logo,Color=@Color,AskNumberPersonsPerTable=@AskNumberPersonsPerTable,LockTableByOperator=@LockTableByOperator WHERE Id=@Id AND DeviceId=@DeviceId;";
        }
    }
}
