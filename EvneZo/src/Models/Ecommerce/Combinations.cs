/*
 * Maps one combination element and a holder for its option values.
 */
using System.Xml.Serialization;

namespace EvneZo.Models.Ecommerce
{
    public sealed class Combinations
    {
        [XmlElement(ElementName = "id")]
        public long Id { get; set; }
        [XmlElement(ElementName = "id_product")]
        public long ProductId { get; set; }
        [XmlElement(ElementName = "reference")]
        public string Reference { get; set; }
        /// <summary>
        /// A string rather than a number, so leading zeros in the code survive.
        /// </summary>
        [XmlElement(ElementName = "ean13")]
        public string EAN13 { get; set; }
    }

    public sealed class CombinationsAssociations
    {
        /// <summary>
        /// XmlElement on an array turns each repeated element into one item, with no wrapper
        /// element.
        /// </summary>
        [XmlElement(ElementName = "product_option_values")]
        public ProductOptionValues[] ProductOptionsValues { get; set; }
    }
}
