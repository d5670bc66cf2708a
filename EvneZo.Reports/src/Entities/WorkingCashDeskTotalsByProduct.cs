/*
 * Holds cash desk totals and a quantity for one product or product type. Each appears as a string
 * and as a decimal with a Value suffix; the decimals default to zero.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class WorkingCashDeskTotalsByProduct
    {
        public string Code { get; set; }
        public string ProductType { get; set; }
        public string GrossTotal { get; set; }
        public string NetTotal { get; set; }
        public string TaxTotal { get; set; }
        public string Qt { get; set; }
        public decimal GrossTotalValue { get; set; }
        public decimal NetTotalValue { get; set; }
        public decimal TaxTotalValue { get; set; }
        public decimal QtValue { get; set; }
    }
}
