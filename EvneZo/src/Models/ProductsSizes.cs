/*
 * Link between a product and a size, each an Id and DeviceId pair, with a size-specific Price and
 * Barcode string.
 */
namespace EvneZo.Models
{
    public sealed class ProductsSizes
    {
        public int ProductId { get; set; }
        public int ProductDeviceId { get; set; }
        public int SizeId { get; set; }
        public int SizeDeviceId { get; set; }
        public decimal Price { get; set; }
        public string Barcode { get; set; }
    }

}
