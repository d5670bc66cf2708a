/*
 * Stock valuation methods numbered 1 to 3. Zero is no method.
 */
namespace EvneZo.Models
{
    public enum StockCalcType
    {
        FIFO = 1,
        LIFO = 2,
        AVERAGE_PRICE = 3
    }
}
