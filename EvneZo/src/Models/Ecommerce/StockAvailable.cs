/*
 * Binds a stock_available element: a stock quantity tied to a product, a product attribute, and a
 * shop or shop group.
 */
using System.Xml.Serialization;

namespace EvneZo.Models.Ecommerce
{
    public sealed class StockAvailable
    {
        [XmlElement(ElementName = "id")]
        public long Id { get; set; }
        
        [XmlElement(ElementName = "id_product")]
        public long ProductId { get; set; }
        
        [XmlElement(ElementName = "id_product_attribute")]
        public long ProductAttributeId { get; set; }
        
        [XmlElement(ElementName = "quantity")]
        public int Quantity { get; set; }
        
        /// <summary>
        /// Both this flag and OutOfStock are read as whole integers. Text that is not an integer
        /// makes XmlSerializer throw InvalidOperationException.
        /// </summary>
        [XmlElement(ElementName = "depends_on_stock")]
        public int DependsOnStock { get; set; }
        
        [XmlElement(ElementName = "out_of_stock")]
        public int OutOfStock { get; set; }
        
        [XmlElement(ElementName = "id_shop")]
        public long ShopId { get; set; }
        
        [XmlElement(ElementName = "id_shop_group")]
        public long ShopGroupId { get; set; }
        
        /// <summary>
        /// Location is a string, so it stays null when the element is missing.
        /// </summary>
        [XmlElement(ElementName = "location")]
        public string Location { get; set; }
    }
}
