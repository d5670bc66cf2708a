/*
 * Links a parent product to a child product, placed in a category and subcategory, with an
 * optional Price and display extras copied from the related products. It implements
 * IEditableObject: BeginEdit marks the row dirty, EndEdit reports it through the Edited callback,
 * and CancelEdit clears the flag.
 */
using System.ComponentModel;
using System.Text.Json.Serialization;
using J = Newtonsoft.Json.JsonIgnoreAttribute;

namespace EvneZo.Models
{
    public sealed class ProductsComposed : IEditableObject
    {
        public int ParentId { get; set; }
        public int ParentDeviceId { get; set; }
        public int ChildId { get; set; }
        public int ChildDeviceId { get; set; }
        public int CategoryId { get; set; }
        public int CategoryDeviceId { get; set; }
        public int SubCategoryId { get; set; }
        public int SubCategoryDeviceId { get; set; }

        /// <summary>
        /// A null Price leaves the link without its own price; ParentPrice and ChildPrice are
        /// separate non-null values.
        /// </summary>
        public decimal? Price { get; set; }

        //
        // Extras
        //
        public string ParentCode { get; set; }
        public string ParentName { get; set; }
        public decimal ParentPrice { get; set; }
        public int ParentVatId { get; set; }

        public string ChildCode { get; set; }
        public string ChildName { get; set; }
        public decimal ChildPrice { get; set; }
        public int ChildVatId { get; set; }

        public string CategoryCode { get; set; }
        public string SubCategoryCode { get; set; }

        /// <summary>
        /// The alias J names Newtonsoft's JsonIgnore, so Edited and IsDirty are skipped by both the
        /// Newtonsoft and the System.Text.Json serializers.
        /// </summary>
        [J]
        [JsonIgnore]
        public System.Action<ProductsComposed> Edited { get; set; }

        [J]
        [JsonIgnore]
        public bool IsDirty { get; set; }
        public void BeginEdit()
        {
            IsDirty = true;
        }

        /// <summary>
        /// EndEdit leaves IsDirty true, so a row stays dirty after a committed edit until
        /// CancelEdit or a caller resets it. With no Edited handler attached, nothing else happens.
        /// </summary>
        public void EndEdit()
        {
            Edited?.Invoke(this);
        }

        public void CancelEdit()
        {
            IsDirty = false;
        }
    }
}
