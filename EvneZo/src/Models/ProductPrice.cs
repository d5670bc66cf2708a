/*
 * Price selectors 0 to 6. Each Pvp member's number equals its suffix.
 */
namespace EvneZo.Models
{
    public enum ProductPrice
    {
        UnitPrice = 0,
        PurchasePrice = 1,
        Pvp2 = 2,
        Pvp3 = 3,
        Pvp4 = 4,
        Pvp5 = 5,
        Pvp6 = 6
    }
}
