/*
 * Maps one order_detail element. Order keeps an array of these in Lines, which XmlSerializer never
 * fills.
 */
using System.Xml.Serialization;

namespace EvneZo.Models.Ecommerce
{
    public sealed class OrderDetail
    {
        [XmlElement(ElementName = "id")]
        public long Id { get; set; }
        [XmlElement(ElementName = "id_order")]
        public long OrderId { get; set; }
        [XmlElement(ElementName = "product_id")]
        public long ProductId { get; set; }
        [XmlElement(ElementName = "product_name")]
        public string ProductName { get; set; }
        [XmlElement(ElementName = "product_reference")]
        public string ProductReference { get; set; }
        [XmlElement(ElementName = "product_ean13")]
        public string ProductEan13 { get; set; }
        /// <summary>
        /// A decimal read with invariant culture, so "2.000" gives 2 and a comma used as the
        /// separator fails to parse.
        /// </summary>
        [XmlElement(ElementName = "product_quantity")]
        public decimal ProductQuantity { get; set; }
        /// <summary>
        /// No line total is mapped, so one has to be worked out from quantity and price; for
        /// example, 2 × 9.50 gives 19.00.
        /// </summary>
        [XmlElement(ElementName = "product_price")]
        public decimal ProductPrice { get; set; }
        [XmlElement(ElementName = "id_tax_rules_group")]
        public int TaxRulesGroup { get; set; }
    }
}
