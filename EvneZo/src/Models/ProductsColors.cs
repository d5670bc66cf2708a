/*
 * Link row joining a product to a color, each side given as an Id and DeviceId pair.
 */
namespace EvneZo.Models
{
    public sealed class ProductsColors
    {
        public int ProductId { get; set; }
        public int ProductDeviceId { get; set; }
        public int ColorId { get; set; }
        public int ColorDeviceId { get; set; }
    }

}
