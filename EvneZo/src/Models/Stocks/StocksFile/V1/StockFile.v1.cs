namespace EvneZo.Models.Stocks.StocksFile.V1 {
    using System.Xml.Serialization;

    /// <summary>
    /// Root of the stock inventory file sent to the tax authority (namespace urn:StockFile:PT_1_02).
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "urn:StockFile:PT_1_02")]
    [XmlRoot(Namespace = "urn:StockFile:PT_1_02", IsNullable = false)]
    public class StockFile {
        public StockHeader StockHeader { get; set; }

        [XmlElement("Stock")]
        public Stock[] Stock { get; set; }
    }

    /// <summary>
    /// Header of the stock inventory file: version, company tax id, fiscal year, inventory date,
    /// and NoStock when no product has stock.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "urn:StockFile:PT_1_02")]
    public class StockHeader {
        public string FileVersion { get; set; }
        public string TaxRegistrationNumber { get; set; }
        public string FiscalYear { get; set; }
        [XmlElement(DataType = "date")]
        public System.DateTime EndDate { get; set; }
        public bool NoStock { get; set; }
    }

    /// <summary>
    /// One product line of the stock inventory file. The category code (ProductCategory) is
    /// written as text, from the stock movement category of the product.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "urn:StockFile:PT_1_02")]
    public class Stock {
        [XmlElement("ProductCategory")]
        public string ProductCategoryString { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public string ProductNumberCode { get; set; }
        public decimal ClosingStockQuantity { get; set; }
        public string UnitOfMeasure { get; set; }
    }
}
