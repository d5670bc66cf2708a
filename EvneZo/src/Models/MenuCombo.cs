/*
 * Bundles products, categories, subcategories and composed products so they can be passed around
 * as a single object.
 */
using System.Collections.Generic;

namespace EvneZo.Models
{
    public sealed class MenuCombo
    {
        public IEnumerable<Product> Products { get; set; }

        public IEnumerable<ProductCategories> ProductCategories { get; set; }

        public IEnumerable<SubCategories> SubCategories { get; set; }

        public IEnumerable<ProductsComposed> ProductsComposed { get; set; }
    }
}
