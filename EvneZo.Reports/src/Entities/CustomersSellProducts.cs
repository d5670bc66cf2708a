/*
 * One customer in a product sales report. It carries the document type, the ids, the tax ID and
 * the name, and its own ProductsSellProducts lines. Quantity and unit price are held both as
 * decimals and as formatted strings.
 */
using System.Collections.Generic;

namespace EvneZo.Reports.Entities
{
    public sealed class CustomersSellProducts
    {
        public int DocumentType { get; set; }
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public string TaxID { get; set; }
        public string Name { get; set; }
        public decimal QuantityValue { get; set; }
        public string Quantity { get; set; }
        public decimal UnitPriceValue { get; set; }
        public string UnitPrice { get; set; }
        public IEnumerable<ProductsSellProducts> Products { get; set; }
    }
}
