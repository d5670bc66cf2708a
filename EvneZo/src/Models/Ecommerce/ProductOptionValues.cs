/*
 * Binds the id, color and name elements of an option value. Any absent string element stays null.
 */
using System.Xml.Serialization;

namespace EvneZo.Models.Ecommerce
{
    public sealed class ProductOptionValues
    {
        [XmlElement(ElementName = "id")]
        public long Id { get; set; }

        [XmlElement(ElementName = "color")]
        public string Color { get; set; }

        [XmlElement(ElementName = "name")]
        public string Name { get; set; }
    }
}
