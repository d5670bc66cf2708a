/*
 * Placement options left, right and top, valued 0 to 2 by default.
 */
namespace EvneZo.Models
{
    public enum LayoutInfo
    {
        LEFT,
        RIGHT,
        TOP
    }
}
