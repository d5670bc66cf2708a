/*
 * Plain record of id, code, size and color, with no XML attributes.
 */
namespace EvneZo.Models.Ecommerce
{
    public sealed class ProductsMap
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Size { get; set; }
        public string Color { get; set; }
    }
}
