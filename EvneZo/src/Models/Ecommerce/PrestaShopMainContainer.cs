/*
 * Root for every document under the prestashop element. Reading fills only the members whose
 * elements appear, so a response carrying one list leaves the other properties null. Lists use a
 * wrapper element with item children, while Product, StockAvailable and Images map directly under
 * the root.
 */
using System.Xml.Serialization;

namespace EvneZo.Models.Ecommerce
{
    [XmlRoot("prestashop")]
    public sealed class PrestaShopMainContainer
    {
        [XmlArray(ElementName = "addresses")]
        [XmlArrayItem(ElementName = "address")]
        public Address[] Addresses { get; set; }
        [XmlArray(ElementName = "categories")]
        [XmlArrayItem(ElementName = "category")]
        public Categories[] Categories { get; set; }
        [XmlArray(ElementName = "combinations")]
        [XmlArrayItem(ElementName = "combination")]
        public Combinations[] Combinations { get; set; }
        [XmlArray(ElementName = "customers")]
        [XmlArrayItem(ElementName = "customer")]
        public Customer[] Customers { get; set; }
        [XmlArray(ElementName = "employees")]
        [XmlArrayItem(ElementName = "employee")]
        public Employee[] Employees { get; set; }
        [XmlArray(ElementName = "orders")]
        [XmlArrayItem(ElementName = "order")]
        public Order[] Orders { get; set; }
        [XmlArray(ElementName = "order_details")]
        [XmlArrayItem(ElementName = "order_detail")]
        public OrderDetail[] OrderDetails { get; set; }
        [XmlArray(ElementName = "order_states")]
        [XmlArrayItem(ElementName = "order_state")]
        public OrderState[] OrderStates { get; set; }
        /// <summary>
        /// A single product directly under the root. It shares its element name with the Products
        /// items without clashing, because those sit inside the products wrapper.
        /// </summary>
        [XmlElement(ElementName = "product")]
        public Product Product { get; set; }
        [XmlArray(ElementName = "products")]
        [XmlArrayItem(ElementName = "product")]
        public Product[] Products { get; set; }
        [XmlArray(ElementName = "product_option_values")]
        [XmlArrayItem(ElementName = "product_option_value")]
        public ProductOptionValues[] ProductOptionValues { get; set; }
        /// <summary>
        /// Unlike the arrays, this has no wrapper: each images element under the root becomes one
        /// item, and if none are present the array stays null.
        /// </summary>
        [XmlElement(ElementName = "images")]
        public Images[] Images { get; set; }
        /// <summary>
        /// Like Product, a single stock_available element under the root, kept apart from the items
        /// inside the stock_availables wrapper.
        /// </summary>
        [XmlElement(ElementName = "stock_available")]
        public StockAvailable StockAvailable { get; set; }
        [XmlArray(ElementName = "stock_availables")]
        [XmlArrayItem(ElementName = "stock_available")]
        public StockAvailable[] StockAvailables { get; set; }
    }
}
