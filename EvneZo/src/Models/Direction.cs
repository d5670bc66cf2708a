/*
 * In and out directions where Out is zero, so the default value means Out.
 */
namespace EvneZo.Models
{
    public enum Direction
    {
        In = 1,
        Out = 0
    }
}
