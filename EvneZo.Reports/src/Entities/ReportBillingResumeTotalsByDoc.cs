/*
 * Holds gross, tax and net totals as strings for one named group of documents.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class ReportBillingResumeTotalsByDoc
    {
        public string Name { get; set; }
        public string GrossTotal { get; set; }
        public string TaxTotal { get; set; }
        public string NetTotal { get; set; }
    }
}
