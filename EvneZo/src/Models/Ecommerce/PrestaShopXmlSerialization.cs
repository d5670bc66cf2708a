/*
 * Maps a "prestashop" XML root that holds a product and/or a stock_available element;
 * XmlSerializer leaves an absent child null.
 */
using System.Xml.Serialization;

namespace EvneZo.Models.Ecommerce
{
    [XmlRoot(ElementName = "prestashop")]
    public sealed class PrestaShopXmlSerialization
    {
        [XmlElement(ElementName = "product")]
        public Product Product { get; set; }
        
        [XmlElement(ElementName = "stock_available")]
        public StockAvailable StockAvailable { get; set; }
    }
}
