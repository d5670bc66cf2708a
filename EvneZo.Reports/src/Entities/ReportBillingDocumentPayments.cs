/*
 * Holds one payment shown on a billing document, with bank, type, description, the two dates and a
 * decimal total.
 */
using System;

namespace EvneZo.Reports.Entities
{
    public sealed class ReportBillingDocumentPayments : ReportBase
    {
        public string Bank { get; set; }
        public string PaymentType { get; set; }
        public string Description { get; set; }
        public DateTime PaymentDate { get; set; }
        public DateTime DoneDate { get; set; }

        public decimal Total { get; set; }


    }
}
