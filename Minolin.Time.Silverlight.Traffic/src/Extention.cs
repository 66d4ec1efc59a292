/*
 * Converts between TimeSpan and whole minutes, dropping days and seconds, so 1.02:30:15 gives 150,
 * and 150 gives back 02:30:00.
 */
using System;

namespace Minolin.Time.Silverlight.Traffic
{
    public static class Extention
    {
    
        public static int ToInt32(this TimeSpan value)
        {
            return value.Hours*60 + value.Minutes;
        }
        public static TimeSpan ToTimeSpan(this int value)
        {
            return new TimeSpan(value/60,value%60,0);
        }    
    }
}
