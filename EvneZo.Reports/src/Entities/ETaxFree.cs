/*
 * Data for an e-tax-free registration report: the registry code, registry date and QR code text,
 * the traveler's name and card, the shop's name and email, and the invoices covered. Each
 * ETaxFreeInvoice row holds its number, date and refund as preformatted strings.
 */
using System.Collections.Generic;
using EvneZo.Reports.Entities;

namespace EvneZo.Reports.Entities
{
    public sealed class ETaxFree : ReportBase
    {
        public string RegistryCode { get; set; }
        public string RegistryDate { get; set; }
        public string QrCode { get; set; }

        public string TravelerName { get; set; }
        public string TravelerCardNumber { get; set; }
        public string TravelerCardType { get; set; }

        public string ShopName { get; set; }
        public string ShopEmail { get; set; }

        public IEnumerable<ETaxFreeInvoice> Invoices { get; set; }
    }

    public sealed class ETaxFreeInvoice
    {
        public string Number { get; set; }
        public string Date { get; set; }
        public string Refund { get; set; }
    }
}
