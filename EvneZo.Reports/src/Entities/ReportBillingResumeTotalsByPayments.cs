/*
 * Holds gross, tax and net totals as strings for one payment code.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class ReportBillingResumeTotalsByPayments
    {
        public string Code { get; set; }
        public string GrossTotal { get; set; }
        public string TaxTotal { get; set; }
        public string NetTotal { get; set; }
    }
}
