/*
 * Holds a supplier's number, tax ID and name for a supplier list.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class Suppliers
    {

        public string Number { get; set; }
        public string TaxID { get; set; }
        public string Name { get; set; }
    }
}
