using System;

namespace EvneZo.Models
{
    /// <summary>
    /// One access to a person's private data (RGPD log).
    /// </summary>
    public sealed class DataProtetionAccessLog
    {
        public int? CustomerId { get; set; }
        public int? CustomerDeviceId { get; set; }
        public int? LoyaltyCustomerId { get; set; }
        public int? LoyaltyCustomerDeviceId { get; set; }
        public int? SupplierId { get; set; }
        public int? SupplierDeviceId { get; set; }
        public string UserId { get; set; }
        public DateTime SystemEntryDate { get; set; }
    }
}
