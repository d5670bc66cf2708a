/*
 * Holds a supplier document for a report: type, code, date, logo, organisation and supplier
 * identity, status with revoke reason and description, and decimal totals. Its lines and the
 * payments linked to it are separate sequences, null until assigned.
 */
using System;
using System.Collections.Generic;

namespace EvneZo.Reports.Entities
{
    public sealed class ReportSupplierDocHeader :ReportBase
    {
        public string DocumentTypeName { get; set; }
        public string DocCode { get; set; }
        public DateTime DocumentDate { get; set; }
       
        public byte[] BillingLogo { get; set; }

        /// <summary>
        /// Totals here are decimals, unlike the string totals of the billing report types.
        /// </summary>
        public decimal Total { get; set; }
        public decimal TaxTotal { get; set; }
        public decimal AffectedTotal { get; set; }

        public string OrgName { get; set; }
        public string OrgBusinessName { get; set; }
        public string OrgTaxRegistrationNumber { get; set; }

        public string SupplierName { get; set; }
        public string SupplierTaxID { get; set; }
        public int SupplierDeviceId { get; set; }
        public string Status { get; set; }
        public string RevokeReason { get; set; }
        public string Description { get; set; }
        public IEnumerable<ReportSupplierDocLine> ReportSupplierDocLines { get; set; }
        public IEnumerable<SupplierPaymentsLines> Payments { get; set; }
    }
}
