/*
 * Formats a count of minutes as hh:mm, taking it from an int, a numeric string or a TimeSpan
 * (whole minutes, fraction dropped); null or any other type gives null.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Minolin.Time.Silverlight.General
{
    /// <summary>
    /// تبدیل دقیه کارکرد به ساعت و دقیقه
    /// </summary>
    public class WorkingValueToHourMinuteConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int input = 0;

            if (value == null)
                return null;
            else if (value.GetType() == typeof(String))
            {
                if (!Int32.TryParse(value.ToString(), out input))
                    return null;
            }
            else if (value.GetType() == typeof(Int32))
                input = (int)value;
            else if (value.GetType() == typeof(TimeSpan))
                input = (int)((TimeSpan)value).TotalMinutes;
            else
                return null;

            // Hours and minutes come from the absolute value: -135 gives 02:15, which is written
            // "02:15 -" with the sign after it.
            var v = Math.Abs(input);
            // Hours are not wrapped at 24, so 1500 minutes reads 25:00.
            var hour = v / 60;
            var minu = v % 60;

            // When a parameter is present, zero minutes shows as an empty string instead of 00:00.
            if (input == 0 && parameter != null)
                return String.Format("", hour.ToString("D2"), minu.ToString("D2"));
            else if (input < 0)
                return String.Format("{0}:{1} -", hour.ToString("D2"), minu.ToString("D2"));
            else
                return String.Format("{0}:{1}", hour.ToString("D2"), minu.ToString("D2"));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
