/*
 * Holds one tax row of a summary: name, percentage, net total and tax amount.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class ReportBillingResumeTotalsByTaxes
    {
        public string Name { get; set; }
        public string VATPercentage { get; set; }
        public string NetTotal { get; set; }
        public string TaxAmount { get; set; }
    }
}
