/*
 * Maps one order_state element: its id, its name and flags such as invoice, shipped, paid and
 * deleted. Order holds one in its OrderState property, which the XML never fills.
 */
using System.Xml.Serialization;

namespace EvneZo.Models.Ecommerce
{
    public sealed class OrderState
    {
        /// <summary>
        /// An int, like Order.CurrentState, while the other models use long ids.
        /// </summary>
        [XmlElement(ElementName = "id")]
        public int Id { get; set; }
        [XmlElement(ElementName = "send_email")]
        public bool SendEmail { get; set; }
        [XmlElement(ElementName = "invoice")]
        public bool Invoice { get; set; }
        [XmlElement(ElementName = "shipped")]
        public bool Shipped { get; set; }
        [XmlElement(ElementName = "paid")]
        public bool Paid { get; set; }
        [XmlElement(ElementName = "deleted")]
        public bool Deleted { get; set; }
        [XmlElement(ElementName = "name")]
        public string Name { get; set; }
    }
}
