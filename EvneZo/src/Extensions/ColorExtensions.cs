/*
 * Converts a SkiaSharp color to a packed 32-bit ARGB number.
 */
using SkiaSharp;

namespace EvneZo.Extensions
{

    public static class ColorExtensions
    {
        public static long ToArgb(this SKColor color)
        {
            unchecked
            {
                // Alpha takes the top byte; the uint cast keeps the long non-negative.
                return (uint)(((uint)color.Red) << 16
                | ((uint)color.Green) << 8
                | ((uint)color.Blue)
                | ((uint)color.Alpha << 24));
            }
        }
    }
}
