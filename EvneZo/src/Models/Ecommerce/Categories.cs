/*
 * Maps one category element. The tree is expressed through ParentId, and the list of children
 * exists only in memory.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EvneZo.Models.Ecommerce
{
    public sealed class Categories
    {
        [XmlElement(ElementName = "id")]
        public long Id { get; set; }
        [XmlElement(ElementName = "name")]
        public string Name { get; set; }
        [XmlElement(ElementName = "id_parent")]
        public long ParentId { get; set; }
        [XmlElement(ElementName = "active")]
        public bool Active { get; set; }
        [XmlElement(ElementName = "link_rewrite")]
        public string LinkRewrite { get; set; }

        /// <summary>
        /// XmlSerializer ignores this property, so it stays null after reading until other code
        /// fills it.
        /// </summary>
        [XmlIgnore]
        public IList<Categories> Children { get; set; }
    }
}
