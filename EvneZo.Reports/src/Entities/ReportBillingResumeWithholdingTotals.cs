/*
 * Holds one document with withholding in a summary: device id, date, document, customer, total and
 * withheld amount.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class ReportBillingResumeWithholdingTotals
    {
        public int DeviceId { get; set; }
        public string DocumentDate { get; set; }
        public string Document { get; set; }
        public string Customer { get; set; }
        public string Total { get; set; }
        public string Withholding { get; set; }
    }
}
