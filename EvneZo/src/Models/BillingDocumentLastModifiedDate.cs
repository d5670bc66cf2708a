using System;

namespace EvneZo.Models
{
    /// <summary>
    /// Data da última alteração efectuada a cada documento
    /// </summary>
    public sealed class BillingDocumentLastModifiedDate
    {
        /// <summary>
        /// Keyed only by BillingNumberId, without a DeviceId, unlike the other models.
        /// </summary>
        public int BillingNumberId { get; set; }
        public DateTime LastModifiedDate { get; set; }
    }
}
