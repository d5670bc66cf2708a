/*
 * Data for an account balance report. It holds the organization, the document type name, a logo
 * and a date string. Then come the account's device id, tax ID and name, with the start, current
 * and maximum balances and the currency as preformatted strings, above its documents.
 */
using System.Collections.Generic;
using EvneZo.Reports.Entities;

namespace EvneZo.Reports.Entities
{
    public sealed class ReportBalanceHeader : ReportBase
    {
        public string OrgName { get; set; }
        public string DocumentTypeName { get; set; }
        public byte[] BillingLogo { get; set; }
        public string Date { get; set; }

        public int DeviceId { get; set; }
        public string TaxID { get; set; }
        public string Name { get; set; }
        public string StartBalance { get; set; }
        public string Balance { get; set; }
        public string MaxBalance { get; set; }
        public string Currency { get; set; }

        public IEnumerable<ReportBalanceDocuments> Documents { get; set; }
    }
}
