/*
 * Batch handling orders, where None is zero and therefore the default value.
 */
namespace EvneZo.Models
{
    public enum BatchType
    {
        None = 0,
        FIFO = 1,
        LIFO = 2,
        FEFO = 3,
    }
}
