/*
 * Maps one address element read through XmlSerializer, with each property bound to a lower-case
 * snake_case element name. It sits in the addresses array of PrestaShopMainContainer, and Order
 * holds two Address references that the XML never fills.
 */
using System;
using System.Xml.Serialization;

namespace EvneZo.Models.Ecommerce
{
    public sealed class Address
    {
        [XmlElement(ElementName = "id")]
        public long Id { get; set; }
        [XmlElement(ElementName = "id_customer")]
        public long CustomerId { get; set; }
        [XmlElement(ElementName = "alias")]
        public string Alias { get; set; }
        [XmlElement(ElementName = "company")]
        public string Company { get; set; }
        [XmlElement(ElementName = "firstname")]
        public string Firstname { get; set; }
        [XmlElement(ElementName = "lastname")]
        public string Lastname { get; set; }
        /// <summary>
        /// Kept as text, so leading zeros and spaces pass through unchanged.
        /// </summary>
        [XmlElement(ElementName = "vat_number")]
        public string VatNumber { get; set; }
        [XmlElement(ElementName = "address1")]
        public string Address1 { get; set; }
        [XmlElement(ElementName = "address2")]
        public string Address2 { get; set; }
        [XmlElement(ElementName = "postcode")]
        public string PostalCode { get; set; }
        [XmlElement(ElementName = "city")]
        public string City { get; set; }
        [XmlElement(ElementName = "phone")]
        public string Phone { get; set; }
        [XmlElement(ElementName = "phone_mobile")]
        public string PhoneMobile { get; set; }
        /// <summary>
        /// XmlSerializer reads DateTime elements with xs:dateTime rules, so the element text must
        /// follow that format to parse.
        /// </summary>
        [XmlElement(ElementName = "date_add")]
        public DateTime Created { get; set; }
        [XmlElement(ElementName = "date_upd")]
        public DateTime Updated { get; set; }
    }
}
