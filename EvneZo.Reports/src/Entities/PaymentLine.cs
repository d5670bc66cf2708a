/*
 * One payment row: a DateTime, description, document reference, bank and payment type, with the
 * total already formatted as text.
 */
using System;

namespace EvneZo.Reports.Entities
{
    public sealed class PaymentLine
    {
        public DateTime Date { get; set; }
        public string Description { get; set; }
        public string Document { get; set; }
        public string PaymentBank { get; set; }
        public string PaymentType { get; set; }
        public string Total { get; set; }
    }
}
