/*
 * Holds one customer entry of a SAFT report: identifier, tax ID, name and country.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class ReportSAFTCustomer
    {
        public string Identifier { get; set; }
        public string TaxID { get; set; }
        public string Name { get; set; }
        public string Country { get; set; }
    }
}
