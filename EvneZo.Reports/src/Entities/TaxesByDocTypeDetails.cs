/*
 * Holds one document of a taxes-by-type report: number, date, type, tax number and decimal totals,
 * together with its lines and its TaxSummary rows.
 */
using System.Collections.Generic;

namespace EvneZo.Reports.Entities
{
    public sealed class TaxesByDocTypeDetails
    {
        public string DocNumber { get; set; }
        public string Date { get; set; }
        public string DocType { get; set; }
        public string DocNIF { get; set; }
        public decimal TotalBase { get; set; }
        public decimal TotalTax { get; set; }
        public decimal Total { get; set; }

        public IEnumerable<TaxesByDocTypeLine> Lines { get; set; }
        public IEnumerable<TaxSummary> Taxes { get; set; }
    }
}
