/*
 * Product search modes numbered 0 to 6, with Code as the default zero.
 */
namespace EvneZo.Models
{
    public enum ProductFilter
    {
        Code = 0,
        Name = 1,
        Barcode = 2,
        CodeOrBarcode = 3,
        ProductBarcode = 4,
        All =5,
        AllWithCategory = 6
    }
}
