using System;

namespace EvneZo.Models
{
    /// <summary>
    /// A payment on account by a customer (table CustomerPayment); deleting only sets Deleted.
    /// </summary>
    public sealed class CustomerPayment
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int OrganizationId { get; set; }
        public string UserId { get; set; }
        public int CustomerId { get; set; }
        public int CustomerDeviceId { get; set; }
        public string Description { get; set; }
        public decimal Total { get; set; }
        public DateTime Date { get; set; }
        public bool MarkToUpdate { get; set; }
        public bool Deleted { get; set; }
    }
}
