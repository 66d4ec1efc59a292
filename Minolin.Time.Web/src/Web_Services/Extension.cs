/*
 * Formats a signed minute count as zero-padded hours and minutes, putting a trailing " -" after
 * negative values.
 */
using System;

namespace Minolin.Time.Web.Web_Services
{
    public static class Extension
    {
        /// <summary>
        /// Splits the absolute value into hours and leftover minutes: -75 gives "01:15 -", 0 gives
        /// "00:00", and 6000 gives "100:00" because D2 sets only a minimum width; int.MinValue
        /// makes Math.Abs throw OverflowException.
        /// </summary>
        public static string ToWorkingValue(this int v)
        {
            var absValue = Math.Abs(v);
            int hours = absValue / 60;
            int minutes = absValue % 60;
            if (v < 0)
                return string.Format("{0}:{1} -", hours.ToString("D2"), minutes.ToString("D2"));
            else
                return string.Format("{0}:{1}", hours.ToString("D2"), minutes.ToString("D2"));
        }
    }
}
