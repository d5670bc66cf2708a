using System;

namespace EvneZo.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>First moment of the month, moved by addMonths (-1 is the previous month).</summary>
        public static DateTime StartOfMonth(this DateTime date, int addMonths = 0)
        {
            return new DateTime(date.Year, date.Month, 1, 0, 0, 0, date.Kind).AddMonths(addMonths);
        }

        /// <summary>Last moment (23:59:59.9999999) of the month, moved by addMonths.</summary>
        public static DateTime EndOfMonth(this DateTime date, int addMonths = 0)
        {
            return date.StartOfMonth(addMonths + 1).AddTicks(-1);
        }

        /// <summary>1 January 00:00 of the year, moved by addYears.</summary>
        public static DateTime StartOfYear(this DateTime date, int addYears = 0)
        {
            return new DateTime(date.Year, 1, 1, 0, 0, 0, date.Kind).AddYears(addYears);
        }

        /// <summary>31 December 23:59:59.9999999 of the year, moved by addYears (-1 is last year).</summary>
        public static DateTime EndOfYear(this DateTime date, int addYears = 0)
        {
            return date.StartOfYear(addYears + 1).AddTicks(-1);
        }

        /// <summary>23:59:59.9999999 of the same day.</summary>
        public static DateTime EndOfDay(this DateTime date)
        {
            return date.Date.AddDays(1).AddTicks(-1);
        }

        /// <summary>Drops the fraction of the second, as SAF-T and AT date-times carry none.</summary>
        public static DateTime RemoveMilliseconds(this DateTime date)
        {
            return new DateTime(date.Ticks - (date.Ticks % TimeSpan.TicksPerSecond), date.Kind);
        }

        /// <summary>
        /// True when the date, or its yearly anniversary, falls on a day from start to end
        /// (whole days). The caller passes a date of birth and a window around today, so a
        /// birthday counts whatever the year of birth; 29 February counts as 28 February in other
        /// years.
        /// </summary>
        public static bool IsDateInRange(this DateTime date, DateTime start, DateTime end)
        {
            for (int year = start.Year; year <= end.Year; year++)
            {
                int day = Math.Min(date.Day, DateTime.DaysInMonth(year, date.Month));
                var anniversary = new DateTime(year, date.Month, day);
                if (anniversary >= start.Date && anniversary <= end.Date)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
