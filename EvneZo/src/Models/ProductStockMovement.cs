/*
 * Stock movement row for one product, referenced both by its Id/DeviceId pair and by ProductCode.
 * Optional links point at a composed product, a child product, and a billing or supplier document
 * and line. Each link is a nullable Id/DeviceId pair, where null means no link. The class only
 * holds values; quantities, stock figures and dates are set by whoever creates it.
 */
using System;

namespace EvneZo.Models
{
    public sealed class ProductStockMovement
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }

        public int ProductId { get; set; }
        public int ProductDeviceId { get; set; }
        public string ProductCode { get; set; }

        public int? ProductComposedId { get; set; }
        public int? ProductComposedDeviceId { get; set; }

        public int? ProductChildId { get; set; }
        public int? ProductChildDeviceId { get; set; }

        public DateTime Date { get; set; }
        public DateTime SystemDate { get; set; }

        public decimal Quantity { get; set; }
        public int? MeasureUnitId { get; set; }

        /// <summary>
        /// StartStock and Stock are stored alongside Quantity; nothing here derives one from the
        /// others, so callers keep them consistent.
        /// </summary>
        public decimal StartStock { get; set; }
        public decimal Stock { get; set; }

        public decimal? SellingPrice { get; set; }
        public decimal? PurchasePrice { get; set; }

        public int? BillingDocumentId { get; set; }
        public int? BillingDocumentDeviceId { get; set; }

        public int? BillingDocLineId { get; set; }
        public int? BillingDocLineDeviceId { get; set; }

        public int? SupplierDocumentId { get; set; }
        public int? SupplierDocumentDeviceId { get; set; }

        public int? SupplierDocLineId { get; set; }
        public int? SupplierDocLineDeviceId { get; set; }

        public string BillingDocCode { get; set; }

        public string UserId { get; set; }
        public string Description { get; set; }

        public StockMovementType MovementType { get; set; }

        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// Plain flag that nothing in this class sets or clears.
        /// </summary>
        public bool MarkToUpdate { get; set; }
    }
}
