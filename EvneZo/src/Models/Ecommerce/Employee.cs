/*
 * Maps one employee element, keeping only its id and the two name parts; XmlSerializer skips the
 * other elements on read.
 */
using System.Xml.Serialization;

namespace EvneZo.Models.Ecommerce
{
    public sealed class Employee
    {
        [XmlElement(ElementName = "id")]
        public long Id { get; set; }
        [XmlElement(ElementName = "firstname")]
        public string Firstname { get; set; }
        [XmlElement(ElementName = "lastname")]
        public string Lastname  { get; set; }
    }
}
