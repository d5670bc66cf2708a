/*
 * One product row with Nome and Codigo, three barcode strings, decimal quantity, unit price and
 * total, ingredients, batch, and expiration and system dates. Unlike most report classes here, it
 * does not derive from ReportBase.
 */
using System;

namespace EvneZo.Reports.Entities
{
    public sealed class ProductFood
    {
        public string Nome { get; set; }
        public string Codigo { get; set; }
        public string Barcode { get; set; }
        public string BarcodePrice { get; set; }
        public string BarcodeQuantity { get; set; }
        public decimal Quantity { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal Total { get; set; }
        public string Ingredients { get; set; }
        public string Batch { get; set; }
        public DateTime ExpirationDate { get; set; }
        public DateTime SystemDate { get; set; }
    }
}
