/*
 * Holds one product row of a stock report. Quantity is not nullable and defaults to zero.
 * PurchasePrice, UnitPrice and Value are nullable and may be absent.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class StockLines
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public string CategoryCode { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string MeasureUnit { get; set; }
        public decimal? PurchasePrice { get; set; }
        public decimal? UnitPrice { get; set; }
        public decimal? Value { get; set; }
        public decimal Quantity { get; set; }
    }
}
