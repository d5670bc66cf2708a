/*
 * Holds one product row in a purchase order summary, with code, name, colour, price, sizes and
 * quantities all as strings.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class ReportBillingPurchaseOrderResumeProductsDetail
    {
        public string TotalQuantity { get; set; }
        public string ProductName { get; set; }
        public string ProductCode { get; set; }
        public string Color { get; set; }
        public string UnitPrice { get; set; }
        public string Sizes { get; set; }
        public string Quantities { get; set; }
    }
}
