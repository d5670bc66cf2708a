namespace EvneZo.Models
{
    /// <summary>
    /// One product line read from a stock counting CSV file.
    /// </summary>
    public sealed class CsvColumns
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Barcode { get; set; }
        public decimal? PurchasePrice { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal Quantity { get; set; }
    }
}
