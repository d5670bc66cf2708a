/*
 * Holds one product record as XmlSerializer reads and writes it, with each property bound to a
 * snake_case element name.
 */
using System;
using System.Xml.Serialization;

namespace EvneZo.Models.Ecommerce
{
    public sealed class Product
    {
        [XmlElement(ElementName = "id")]
        public long Id { get; set; }
        
        [XmlElement(ElementName = "name")]
        public string Name { get; set; }

        [XmlElement(ElementName = "type")]
        public string Type { get; set; }
        
        [XmlElement(ElementName = "reference")]
        public string Reference { get; set; }
        
        [XmlElement(ElementName = "ean13")]
        public string EAN13 { get; set; }
        
        /// <summary>
        /// XmlSerializer parses this as an invariant-culture xs:decimal, so a value such as
        /// "19.990000" is read as 19.99 whatever the machine's culture.
        /// </summary>
        [XmlElement(ElementName = "price")]
        public decimal Price { get; set; }

        /// <summary>
        /// XmlSerializer reads xs:boolean, which accepts "1"/"0" as well as "true"/"false"; this
        /// applies to State and AvailableForOrder too.
        /// </summary>
        [XmlElement(ElementName = "active")]
        public bool Active { get; set; }
        
        [XmlElement(ElementName = "state")]
        public bool State { get; set; }
        
        [XmlElement(ElementName = "available_for_order")]
        public bool AvailableForOrder { get; set; }

        /// <summary>
        /// An absent element leaves DateTime.MinValue here and in Updated.
        /// </summary>
        [XmlElement(ElementName = "date_add")]
        public DateTime Created { get; set; }

        [XmlElement(ElementName = "date_upd")]
        public DateTime Updated { get; set; }
        
        [XmlElement(ElementName = "id_category_default")]
        public int CategoryDefaultId { get; set; }
        
        [XmlElement(ElementName = "id_manufacturer")]
        public int ManufacturerId { get; set; }
        
        [XmlElement(ElementName = "id_tax_rules_group")]
        public int TaxRulesGroupId { get; set; }

        /// <summary>
        /// ProductCode is never read from or written to the XML, so code must set it after
        /// deserializing.
        /// </summary>
        [XmlIgnore]
        public string ProductCode { get; set; }
    }
}
