namespace EvneZo.Reports.Entities
{
    /// <summary>
    /// A product row of the product listing and of the stock warning listing.
    /// </summary>
    public sealed class Products
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public decimal? PurchasePrice { get; set; }
        public decimal UnitPrice { get; set; }
        public string Category { get; set; }
        public string Barcode { get; set; }
        public decimal Quantity { get; set; }
        public string Vat { get; set; }
        public string TaxExemption { get; set; }
    }
}
