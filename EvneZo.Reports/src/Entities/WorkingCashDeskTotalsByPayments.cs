/*
 * Holds totals for one payment code, as strings and as decimals with a Value suffix. It also
 * serves as the row type of the Counting list in WorkingCashDeskHeader.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class WorkingCashDeskTotalsByPayments
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string GrossTotal { get; set; }
        public string TaxTotal { get; set; }
        public string NetTotal { get; set; }

        //numericos
        public decimal GrossTotalValue { get; set; }
        public decimal TaxTotalValue { get; set; }
        public decimal NetTotalValue { get; set; }
    }
}
