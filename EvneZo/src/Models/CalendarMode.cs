/*
 * Calendar zoom levels from month through year to decade, numbered 0 to 2.
 */
namespace EvneZo.Models
{
    public enum CalendarMode
    {
        Month,
        Year,
        Decade
    }
}
