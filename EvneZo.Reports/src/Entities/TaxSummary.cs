/*
 * Holds one tax bucket of a document: code, base, tax amount and discount, all as decimals.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class TaxSummary
    {
       
        public decimal TaxCode { get; set; }
        public decimal TaxBase { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal DiscountAmount { get; set; }

    }
}
