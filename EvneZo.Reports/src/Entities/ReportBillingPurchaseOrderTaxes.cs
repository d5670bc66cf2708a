/*
 * Holds one tax row of a purchase order, all values as strings.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class ReportBillingPurchaseOrderTaxes
    {
        public string VATPercentage { get; set; }
        public string NetTotal { get; set; }
        public string TaxAmount { get; set; }
    }
}
