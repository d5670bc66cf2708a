/*
 * Settings for a supplier stock file. Besides names and supplier links, it stores a start and a
 * length for each of seven fields: internal code, code, name, purchase price, Pvp, barcode and
 * quantity. All are nullable, so any field can be left unset.
 */
using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace EvneZo.Models
{
    public sealed class SupplierStockFile
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// SupplierId/SupplierDeviceId and GlobalSupplierId are separate nullable links, and
        /// nothing shown requires either to be set.
        /// </summary>
        public int? SupplierId { get; set; }
        public int? SupplierDeviceId { get; set; }
        public int? GlobalSupplierId { get; set; }
        public bool? IsMainFile { get; set; }
        public string StockFileName { get; set; }
        public int? StartIntCode { get; set; }
        public int? IntCodeLength { get; set; }
        public int? StartCode { get; set; }
        public int? CodeLength { get; set; }
        public int? StartName { get; set; }
        public int? NameLength { get; set; }
        public int? StartPurchasePrice { get; set; }
        public int? PurchasePriceLength { get; set; }
        public int? StartPvp { get; set; }
        public int? PvpLength { get; set; }
        public int? StartBarcode { get; set; }
        public int? BarcodeLength { get; set; }
        public int? StartQuantity { get; set; }
        public int? QuantityLength { get; set; }
    }
}
