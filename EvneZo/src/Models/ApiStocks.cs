/*
 * Bundles product data as ten independent sequences: products plus their categories,
 * subcategories, colors, sizes, compositions and measure units. It holds no logic, and any
 * sequence left unset stays null.
 */
using System.Collections.Generic;

namespace EvneZo.Models
{
    /// <summary>
    /// Dados de sincronização dos stocks
    /// </summary>
    public sealed class ApiStocks
    {
        public IEnumerable<Product> Products { get; set; }
        public IEnumerable<ProductCategories> Categories { get; set; }
        public IEnumerable<ProductsSubCategories> ProductsSubCategories { get; set; }
        public IEnumerable<ProductsColors> ProductsColors { get; set; }
        public IEnumerable<ProductsSizes> ProductsSizes { get; set; }
        public IEnumerable<ProductsComposed> ProductsComposed { get; set; }
        /// <summary>
        /// Sits beside ProductsSubCategories; both are carried and neither is derived from the
        /// other.
        /// </summary>
        public IEnumerable<SubCategories> SubCategories { get; set; }
        public IEnumerable<MeasureUnit> MeasureUnits { get; set; }
        public IEnumerable<Color> Colors { get; set; }
        public IEnumerable<Size> Sizes { get; set; }
    }
}
