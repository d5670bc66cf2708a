/*
 * Holds one line of a taxes-by-type report. Quantity, unit price and total appear as strings and
 * again as decimals with a Value suffix, and neither form is derived from the other here.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class TaxesByDocTypeLine
    {
        public string ProductName { get; set; }
        public string Quantity { get; set; }
        public string MeasureUnit { get; set; }
        public string UnitPrice { get; set; }
        public string TaxCode { get; set; }
        public string Total { get; set; }
        //numericos
        public decimal QuantityValue { get; set; }
        public decimal UnitPriceValue { get; set; }

        public decimal TotalValue { get; set; }
    }

}
