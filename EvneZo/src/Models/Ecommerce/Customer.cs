/*
 * Maps one customer element read through XmlSerializer, using the same lower-case snake_case
 * element names as the other Ecommerce models.
 */
using System;
using System.Xml.Serialization;

namespace EvneZo.Models.Ecommerce
{
    public sealed class Customer
    {
        [XmlElement(ElementName = "id")]
        public long Id { get; set; }
        [XmlElement(ElementName = "lastname")]
        public string Lastname { get; set; }
        [XmlElement(ElementName = "firstname")]
        public string Firstname { get; set; }
        [XmlElement(ElementName = "email")]
        public string Email { get; set; }
        [XmlElement(ElementName = "birthday")]
        public DateTime Birthday { get; set; }
        /// <summary>
        /// XmlSerializer reads bool through XmlConvert, so "1" or "true" gives true and "0" or
        /// "false" gives false.
        /// </summary>
        [XmlElement(ElementName = "active")]
        public bool Active { get; set; }
        [XmlElement(ElementName = "newsletter")]
        public bool Newsletter { get; set; }
        [XmlElement(ElementName = "date_add")]
        public DateTime Created { get; set; }
        [XmlElement(ElementName = "date_upd")]
        public DateTime Updated { get; set; }
    }
}
