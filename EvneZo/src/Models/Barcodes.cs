/*
 * Barcode symbologies with explicit codes 1 to 4, and 100 for any other format.
 */
namespace EvneZo.Models
{
    public enum Barcodes
    {
        EAN8 = 1,
        EAN13 = 2,
        Code39 = 3,
        Code128 = 4,
        Other = 100,
    }
}
