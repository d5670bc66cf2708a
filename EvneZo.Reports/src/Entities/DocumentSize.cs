/*
 * Enumerates three document sizes; A5 is zero, A4 one, Rollpaper two.
 */
namespace EvneZo.Reports.Entities
{
    public enum DocumentSize
    {
        A5, A4, Rollpaper
    }
}
