/*
 * Stores a point-of-sale configuration whose default category and default customer are each
 * optional id and device-id pairs.
 */
using System;

namespace EvneZo.Models
{
    public sealed class PosConfiguration
    {
        public int Id { get; set; }

        public int DeviceId { get; set; }

        public int OrganizationId { get; set; }

        public int? DefaultCategoryId { get; set; }

        public int? DefaultCustomerId { get; set; }

        public int? DefaultCategoryDeviceId { get; set; }

        public int? DefaultCustomerDeviceId { get; set; }

        public DateTime LastUpdateDate { get; set; }
    }
}
