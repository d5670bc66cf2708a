/*
 * Holds the total quantity of one product, colour and size in a purchase order summary.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class ReportPurchaseOrderResumeProducts
    {
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public string Color { get; set; }
        public string Size { get; set; }
        public decimal TotalQt { get; set; }
    }
}
