/*
 * Gathers a supplier payments report: document type name, logo, a date string and the sequence of
 * payment lines.
 */
using System.Collections.Generic;

namespace EvneZo.Reports.Entities
{
    public sealed class SupplierPaymentsHeader :ReportBase
    {
        public string DocumentTypeName { get; set; }
        public byte[] BillingLogo { get; set; }
        public string Date { get; set; }
    
        public IEnumerable<SupplierPaymentsLines> Payments { get; set; }
    }
}
