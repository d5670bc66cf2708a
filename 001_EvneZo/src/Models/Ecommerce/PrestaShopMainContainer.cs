using System.Xml.Serialization;

namespace EvneZo.Models.Ecommerce
{
    /// <summary>
    /// Root envelope of every store response; only the element matching the requested resource is
    /// filled, and the others stay null.
    /// </summary>
    [XmlRoot("prestashop")]
    public sealed class PrestaShopMainContainer
    {
        [XmlElement(ElementName = "addresses")]
        public Address[] Addresses { get; set; }
        [XmlElement(ElementName = "categories")]
        public Categories[] Categories { get; set; }
        [XmlElement(ElementName = "combinations")]
        public Combinations[] Combinations { get; set; }
        [XmlElement(ElementName = "customers")]
        public Customer[] Customers { get; set; }
        [XmlElement(ElementName = "employees")]
        public Employee[] Employees { get; set; }
        [XmlElement(ElementName = "orders")]
        public Order[] Orders { get; set; }
        [XmlElement(ElementName = "order_details")]
        public OrderDetail[] OrderDetails { get; set; }
        [XmlElement(ElementName = "order_states")]
        public OrderState[] OrderStates { get; set; }
        /// <summary>
        /// The singular product and stock_available elements come from single-item requests, and
        /// the plural ones from list requests.
        /// </summary>
        [XmlElement(ElementName = "product")]
        public Product Product { get; set; }
        [XmlElement(ElementName = "products")]
        public Product[] Products { get; set; }
        [XmlElement(ElementName = "product_option_values")]
        public ProductOptionValues[] ProductOptionValues { get; set; }
        /// <summary>
        /// Images carries no members, so this array holds only empty objects.
        /// </summary>
        [XmlElement(ElementName = "images")]
        public Images[] Images { get; set; }
        [XmlElement(ElementName = "stock_available")]
        public StockAvailable StockAvailable { get; set; }
        [XmlElement(ElementName = "stock_availables")]
        public StockAvailable[] StockAvailables { get; set; }
    }
}
