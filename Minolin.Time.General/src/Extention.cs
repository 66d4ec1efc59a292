/*
 * Converts between whole-minute integers and TimeSpan values.
 */
using System;

namespace Minolin.Time.General
{
    public static class Extention
    {
        public static TimeSpan ToTimeSpan(this int value)
        {
            // Splits minutes into hours and minutes, so 125 gives 2:05; seconds are always zero.
            return new TimeSpan(value / 60, value % 60, 0);
        }
        public static int ToInt32(this TimeSpan value)
        {
            // Folds days into hours before converting, so 1 day 2:05 gives 1565; seconds and
            // smaller parts are dropped.
            return ((value.Days * 24) + value.Hours) * 60 + value.Minutes;
        }
    }
}
