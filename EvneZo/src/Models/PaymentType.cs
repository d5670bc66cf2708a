/*
 * Stores a payment type code with active flag, organization and creation and update dates.
 */
using System;

namespace EvneZo.Models
{
    public sealed class PaymentType
    {
        public int Id { get; set; }

        public int DeviceId { get; set; }

        public int OrganizationId { get; set; }

        public string Code { get; set; }

        public bool IsActive { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime LastUpdateDate { get; set; }
    }
}
