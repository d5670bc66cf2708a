/*
 * One product sales row. Quantity and unit price come both as decimals and as formatted strings.
 * DocumentType tells apart rows from different document kinds.
 */
namespace EvneZo.Reports.Entities
{
    public sealed class ProductsSellProducts
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int DocumentType { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public decimal QuantityValue { get; set; }
        public string Quantity { get; set; }
        public decimal UnitPriceValue { get; set; }
        public string UnitPrice { get; set; }
    }
}
