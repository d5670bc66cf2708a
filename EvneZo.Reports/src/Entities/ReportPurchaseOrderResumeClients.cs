/*
 * Holds the quantity of one product and colour ordered by one customer in a purchase order
 * summary, with the customer's number, name and tax ID.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class ReportPurchaseOrderResumeClients
    {
        public int DeviceId { get; set; }
        public string ProductCode { get; set; }
        public string ProductName { get; set; }
        public decimal Quantity { get; set; }
        public string Color { get; set; }
        public string CustomerNumber { get; set; }
        public string CustomerName { get; set; }
        public string CustomerTaxID { get; set; }
    }
}
