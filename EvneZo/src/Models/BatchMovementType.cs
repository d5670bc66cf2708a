/*
 * Batch movement direction numbered 1 and 2, so zero is no member.
 */
namespace EvneZo.Models
{
    public enum BatchMovementType
    {
        In = 1,
        Out = 2
    }
}
