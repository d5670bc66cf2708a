/*
 * Stored report layout for an organization and a billing report type, holding the definition text
 * and a HashCheck value, with ToString giving its display label.
 */
using System;

namespace EvneZo.Models
{
    public sealed class ReportLayout
    {
        public int Id { get; set; }

        public int OrganizationId { get; set; }

        public int BillingReportTypeId { get; set; }

        public string Code { get; set; }

        public string ReportDefinition { get; set; }

        public bool SelfBilling { get; set; }

        public DateTime LastModifiedDate { get; set; }

        public DateTime SystemEntryDate { get; set; }

        public string HashCheck { get; set; }

        /// <summary>
        /// With SelfBilling set, the suffix is appended, so Code "FT" shows as "FT -
        /// Autofaturação". Otherwise Code is returned as is, null included.
        /// </summary>
        public override string ToString()
        {
            if (SelfBilling == true)
                return Code + " - Autofaturação";

            return Code;
        }
    }
}
