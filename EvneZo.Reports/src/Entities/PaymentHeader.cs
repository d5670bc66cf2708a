/*
 * Report data for a payment document: logo bytes, the document type name, issuer and customer
 * identity, a preformatted total and the payment lines. It repeats several BillingReportBase
 * fields instead of deriving from that class. It extends ReportBase directly, so it has no store
 * address or contact fields.
 */
using System.Collections.Generic;
using EvneZo.Reports.Entities;

namespace EvneZo.Reports.Entities
{
    public sealed class PaymentHeader : ReportBase
    {
        public byte[] BillingLogo { get; set; }

        public string DocumentTypeName { get; set; }

        public string BusinessName { get; set; }
        public string OrganizationName { get; set; }
        public string OrganizationTaxRegistrationNumber { get; set; }
        public string OrganizationAddress { get; set; }

        public string CustomerName { get; set; }
        public string CustomerTaxID { get; set; }
        public string CustomerAddress { get; set; }
        public string CustomerNumber { get; set; }
        public int CustomerDeviceId { get; set; }

        public string Total { get; set; }

        public IEnumerable<PaymentLine> Lines { get; set; }
    }
}
