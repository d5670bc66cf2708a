/*
 * Holds a decimal total for one seller and customer pair in a purchase order summary.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class ReportPurchaseOrderResumeSeller
    {
        public string SellerName { get; set; }
        public string CustomerNumber { get; set; }
        public string CustomerName { get; set; }
        public string CustomerTaxID { get; set; }
        public decimal Total { get; set; }
   
    }
}
