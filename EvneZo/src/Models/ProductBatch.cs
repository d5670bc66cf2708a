using System;

namespace EvneZo.Models
{
    /// <summary>
    /// A batch (lot) of a product with its own stock (table ProductBatch). Revoking sets
    /// RevokeDate/RevokeReason and deactivates it.
    /// </summary>
    public sealed class ProductBatch
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int ProductId { get; set; }
        public int ProductDeviceId { get; set; }
        public string Code { get; set; }
        public decimal Quantity { get; set; }
        public bool IsActive { get; set; }
        public string FeatureAddOn { get; set; }
        public DateTime Date { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public DateTime? LastUpdateDate { get; set; }
        public DateTime SystemEntryDate { get; set; }
        public DateTime? RevokeDate { get; set; }
        public string RevokeReason { get; set; }
    }
}
