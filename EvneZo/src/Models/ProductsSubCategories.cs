namespace EvneZo.Models
{
    /// <summary>
    /// Link between a product and one of its subcategories.
    /// </summary>
    public sealed class ProductsSubCategories
    {
        public int ProductId { get; set; }
        public int ProductDeviceId { get; set; }
        public int SubCategoryId { get; set; }
        public int SubCategoryDeviceId { get; set; }
    }
}
