/*
 * Converts between bound values and their display strings. ConvertTime shows a TimeSpan as a
 * zero-padded "HH:mm" string and parses such a string back into a TimeSpan. ConvertShamsiDate
 * shows a DateTime as a Shamsi date followed by its weekday name, and parses a Shamsi date string
 * back into a DateTime. Both return an empty string for a value that is not of the expected type,
 * and null when parsing back fails.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Solmevel.Silverlight.Localization;

namespace Minolin.Time.Silverlight.Shift
{
    public class ConvertTime : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            TimeSpan? time = value as TimeSpan?;
            if (time.HasValue)
            {
                string pattern = "";
                // Pads to two digits. Only the Hours component (0–23) is read, so whole days are
                // dropped: 1 day 2 h 5 min shows as "02:05".
                if (time.Value.Hours < 10)
                {
                    pattern += "0{0}";
                }
                else
                {
                    pattern += "{0}";
                }

                pattern += ":";

                if (time.Value.Minutes < 10)
                {
                    pattern += "0{1}";
                }
                else
                {
                    pattern += "{1}";
                }

                // Example: 9 h 5 min builds the pattern "0{0}:0{1}" and formats as "09:05".
                string returnValue = String.Format(pattern, time.Value.Hours, time.Value.Minutes);

                return returnValue;
            }
            else
            {
                return "";
            }
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            TimeSpan newDate;
            // Seconds and a fraction are appended, so "08:30" becomes "08:30:00.000000" and parses
            // as 8 h 30 min. On failure null is returned.
            if (TimeSpan.TryParse((value as string) + ":00.000000", out newDate))
            {
                return newDate;
            }
            else
                return null;
        }
    }

    public class ConvertShamsiDate : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            DateTime? date = value as DateTime?;
            if (date.HasValue)
            {
                ShamsiDate shamsiDate = ShamsiDate.FromGregorian(date.Value);
                // Two spaces separate the date from the weekday name.
                return shamsiDate.ToString() + "  " + shamsiDate.DayOfWeekName;
            }
            else
            {
                return "";
            }
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ShamsiDate newDate;
            // The cast expects the bound value to be a string.
            if (ShamsiDate.TryParse((string)value, out newDate))
            {
                return newDate.ToDateTime();
            }
            else
                return null;
        }
    }
}
