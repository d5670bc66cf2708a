/*
 * Gathers a stock report: header texts, organisation name, tax ID and business name, and the
 * sequence of product lines.
 */
using System.Collections.Generic;

namespace EvneZo.Reports.Entities
{
    public sealed class StockHeader : ReportBase
    {
        public string Header { get; set; }
        public string SubHeader { get; set; }
        public string OrganizationName { get; set; }
        public string TaxID { get; set; }
        public string BusinessName { get; set; }
        public IEnumerable<StockLines> Products { get; set; }
    }
}
