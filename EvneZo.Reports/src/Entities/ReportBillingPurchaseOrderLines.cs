/*
 * Holds one purchase order line: price, quantity and total as strings with decimal twins, plus
 * product, colour, sizes, quantities and description. TotalValue is nullable, while the other two
 * decimals default to zero.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class ReportBillingPurchaseOrderLines
    {
   
        public string UnitPrice { get; set; }
        public string TotalQuantity { get; set; }
        public string ProductName { get; set; }
        public string ProductCode { get; set; }
        public string Color { get; set; }
        public string Total { get; set; }

        public decimal UnitPriceValue { get; set; }
        public decimal TotalQuantityValue { get; set; }
        public decimal? TotalValue { get; set; }
        public string Sizes { get; set; }
        public string Quantities { get; set; }
        public string Description { get; set; }

    }
}
