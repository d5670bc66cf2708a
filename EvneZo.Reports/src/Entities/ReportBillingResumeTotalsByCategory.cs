/*
 * Holds one category row of a summary: VAT tax, code, net total and tax total, all strings.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class ReportBillingResumeTotalsByCategory
    {
        public string VatTax { get; set; }
        public string Code { get; set; }
        public string NetTotal { get; set; }
        public string TaxTotal { get; set; }
    

    }
}
