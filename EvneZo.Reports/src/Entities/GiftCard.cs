/*
 * Billing-style report data for printing a gift card. It holds the document date and number, logo
 * bytes, three printing messages, a barcode string for the document number and a gift message.
 */
using System;
using EvneZo.Reports.Entities;

namespace EvneZo.Reports.Entities
{
    public sealed class GiftCard : BillingReportBase
    {
        public DateTime DocumentDate { get; set; }
        public string DocumentNo { get; set; }
        public byte[] BillingLogo { get; set; }
        public string PrintingMessage { get; set; }
        public string PrintingMessage2 { get; set; }
        public string PrintingMessage3 { get; set; }
        public string DocumentNoBarCode { get; set; }
        public string GiftPrintingMessage { get; set; }
    }
}
