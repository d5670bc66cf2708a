/*
 * Declares one query returning the current theme colour as a string.
 */
namespace EvneZo.Interfaces
{
    public interface IThemeService
    {
        string CurrentThemeColor();
    }
}
