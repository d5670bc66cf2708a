/*
 * Payment total recorded against a seller through the string SellerId, with organization, user and
 * description. Deleted and MarkToUpdate are plain flags that this class never sets.
 */
using System;

namespace EvneZo.Models
{
    public sealed class SellerPayment
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int OrganizationId { get; set; }

        public string SellerId { get; set; }

        public string UserId { get; set; }
        public string Description { get; set; }

        public decimal Total { get; set; }

        public DateTime Date { get; set; }

        public bool MarkToUpdate { get; set; }

        public bool Deleted { get; set; }
    }
}
