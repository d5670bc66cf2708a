/*
 * Stock movement kinds 1 to 4, including counting and year closing.
 */
namespace EvneZo.Models
{
    public enum StockMovementType
    {
        In = 1,
        Out = 2,
        Counting = 3,
        ClosingYear = 4
    }
}
