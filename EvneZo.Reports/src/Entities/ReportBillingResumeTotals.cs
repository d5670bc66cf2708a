/*
 * Holds the overall gross, tax and net totals of a summary as strings.
 */
namespace EvneZo.Reports.Entities
{   
    public sealed class ReportBillingResumeTotals
    {
        public string GrossTotal { get; set; }
        public string TaxTotal { get; set; }
        public string NetTotal { get; set; }
       
    }
}
