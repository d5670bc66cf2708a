/*
 * Sort order where NONE is zero, so an unset value means unsorted.
 */
namespace EvneZo.Models
{
    public enum SortDirection
    {
        NONE,
        ASC,
        DESC
    }
}
