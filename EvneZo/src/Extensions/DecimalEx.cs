/*
 * Spells decimal amounts as euro and cent words via Humanizer, detects a fractional part, and
 * formats with the current culture.
 */
using Humanizer;
using System;
using System.Globalization;

namespace EvneZo.Extensions
{
    public static class DecimalEx
    {
        public static string ToWords(this decimal value, CultureInfo culture)
        {
            int vIdInt = (int)value;
            // Cents are truncated, not rounded: 12.349 gives 12 and 34.
            int fraction = (int)((value - vIdInt) * 100);

            // Zero or negative amounts return this empty string, since both parts must be positive
            // to be added.
            string vName = string.Empty;
            if (vIdInt > 0)
            {
                vName = $"{vIdInt.ToWords(culture)} euro";
            }
            if (vIdInt > 1)
            {
                vName += "s"; ;
            }

            if (fraction > 0)
            {
                if (vIdInt > 0)
                    vName += " e ";
                vName += $"{fraction.ToWords(culture)} cêntimo";
                if (fraction > 1)
                {
                    vName += "s";
                }
            }

            return vName;
        }

        public static bool HasDecimals(this decimal number)
        {
            // Compares rounding to one place with whole rounding: 2.04 reports false, 2.3 reports
            // true.
            return Math.Round(number, 1) != Math.Round(number);
        }

        public static string ToStringCulture(this decimal date, string format)
        {
            return date.ToString(format, CultureInfo.CurrentCulture);
        }
    }
}
