/*
 * Extension helpers that convert between minute counts and TimeSpan values, and that copy
 * sequences into ObservableCollection instances.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Minolin.Time.Silverlight.General
{
    public static class Extention
    {
        public static TimeSpan ToTimeSpan(this int value)
        {
            // Splits the minutes into hours and minutes, so 90 becomes 1:30; hours of 24 or more
            // roll over into the TimeSpan's days.
            return new TimeSpan(value / 60, value % 60, 0);
        }
        public static int ToInt32(this TimeSpan value)
        {
            // Reads only the Hours and Minutes components, so days and seconds are dropped. For
            // example, 1500 minutes becomes 1 day 1 hour, which converts back to 60.
            return value.Hours * 60 + value.Minutes;
        }

        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> list)
        {
            return new ObservableCollection<T>(list);
        }
        public static void FillWith<T>(this ObservableCollection<T> collection, System.Collections.IEnumerable source)
        {
            // Each element is cast to T, so an item that is not a T throws InvalidCastException
            // after the earlier items have already been added.
            foreach (T item in source)
            {
                collection.Add(item);
            }
        }
    }
}
