/*
 * Holds the overall gross, tax and net totals of a cash desk session as strings.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class WorkingCashDeskTotals
    {
        public string GrossTotal { get; set; }
        public string TaxTotal { get; set; }
        public string NetTotal { get; set; }
       
    }
}
