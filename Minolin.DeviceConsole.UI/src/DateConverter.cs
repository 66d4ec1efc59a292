/*
 * Formats a nullable DateTime for display, with a Visibility passed as the converter parameter
 * picking the calendar: Visible gives a Gregorian year/month/day string and any other Visibility
 * gives the Shamsi date from Solmevel.Localization.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Minolin.DeviceConsole.UI
{
    public class DateConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a DateTime? or null; any other type throws InvalidCastException.
            var date = (System.DateTime?)value;
            var parameters = parameter as Visibility?;
            if (date.HasValue && parameters.HasValue)
            {
                if (parameters == Visibility.Visible)
                {
                    // The slashes in this custom format stand for the current thread culture's
                    // date separator, not that of the culture argument.
                    return date.Value.ToString("yyyy/MM/dd");
                }
                else
                {
                    return Solmevel.Localization.ShamsiDate.FromGregorian(date.Value).ToString();
                }
            }
            else if (!date.HasValue)
            {
                // A missing date shows three dots; a date without a Visibility parameter shows an
                // empty string.
                return "...";
            }
            else
                return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
