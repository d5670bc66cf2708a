/*
 * One stock line: product name and code, with the stock quantity and unit price as decimals.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class ProductStockLineInfo
    {
        public string ProductName { get; set; }
        public string ProductCode { get; set; }
        public decimal ProductStock { get; set; }
        public decimal ProductUnitPrice { get; set; }
    }
}
