/*
 * A plain data holder pairing a product with one color and size, each carried as both an Id and a
 * DeviceId, plus quantity and price.
 */
namespace EvneZo.Models;
public sealed class ProductColorSize
{
    public int ProductId { get; set; }
    public int ProductDeviceId { get; set; }
    public int ColorId { get; set; }
    public int ColorDeviceId { get; set; }
    public int SizeId { get; set; }
    public int SizeDeviceId { get; set; }
    public string Color { get; set; }
    public string Size { get; set; }
    public decimal Quantity { get; set; }
    public decimal Price { get; set; }
}
