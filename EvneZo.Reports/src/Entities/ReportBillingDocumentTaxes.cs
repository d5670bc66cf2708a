/*
 * Holds one tax row of a billing document, with percentage and amounts kept as strings.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class ReportBillingDocumentTaxes :ReportBase
    {
        public string VATPercentage { get; set; }
        public string NetTotal { get; set; }
        public string TaxAmount { get; set; }
        public string ExemptionDetails { get; set; }
    }
}
