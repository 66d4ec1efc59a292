/*
 * A WPF binding converter that inverts a Visibility: Visible becomes Collapsed, and Collapsed or
 * Hidden becomes Visible.
 */
namespace Minolin.Form.Activation.Socket
{
    using System;
    using System.Windows.Data;
    using System.Windows;

    public class CrossVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is unboxed directly, so it must be a Visibility; Hidden counts as not
            // visible and therefore maps to Visible.
            if ((Visibility)value == Visibility.Visible)
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Visibility.Visible;
        }
    }
}
