/*
 * Maps a boolean binding value to Visible for true and Collapsed for false; only the one-way
 * conversion is supported.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Minolin.Time.Silverlight.Controls
{
    public class BooleanToVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed bool, since null or another type makes this cast throw.
            if ((bool)value == true)
                return Visibility.Visible;
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            throw new NotImplementedException();
        }

        #endregion
    }
}
