using System;
using System.Globalization;

namespace EvneZo.Infrastructure
{
    /// <summary>
    /// SQL functions that DatabaseService binds on its SQLite connections (InitConnection(true)).
    /// </summary>
    public static class SQLiteCustomFunctions
    {
        /// <summary>
        /// Rounds value to the given number of decimals, halves away from zero (12.345 → 12.35),
        /// the accounting rule, where SQLite's ROUND works on binary doubles. A NULL value gives 0.
        /// </summary>
        public static decimal ROUND_ACCOUNTING(string value, string decimals)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return 0m;
            }

            decimal number = decimal.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
            int places = string.IsNullOrWhiteSpace(decimals) ? 0 : int.Parse(decimals, NumberStyles.Integer, CultureInfo.InvariantCulture);
            return Math.Round(number, places, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// CONCAT with two to six arguments. As in MySQL, a NULL argument makes the result NULL:
        /// the stored SQL relies on it, e.g. COALESCE(CONCAT(' ', dl.Size), '') adds nothing for a
        /// line without size.
        /// </summary>
        public static string CONCAT(string p1, string p2) => Join(p1, p2);

        public static string CONCAT(string p1, string p2, string p3) => Join(p1, p2, p3);

        public static string CONCAT(string p1, string p2, string p3, string p4) => Join(p1, p2, p3, p4);

        public static string CONCAT(string p1, string p2, string p3, string p4, string p5) => Join(p1, p2, p3, p4, p5);

        public static string CONCAT(string p1, string p2, string p3, string p4, string p5, string p6) => Join(p1, p2, p3, p4, p5, p6);

        private static string Join(params string[] parts)
        {
            return Array.Exists(parts, p => p is null) ? null : string.Concat(parts);
        }
    }
}
