/*
 * Printer command dialects by vendor, numbered 1 to 5.
 */
namespace EvneZo.Models
{
    public enum PrinterLanguage
    {
        Epson = 1,
        Sitten = 2,
        Star = 3,
        Sunmi = 4,
        Dibal = 5
    }
}
