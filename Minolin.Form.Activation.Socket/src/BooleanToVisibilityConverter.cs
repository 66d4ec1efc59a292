/*
 * A one-way WPF binding converter that hides an element when the bound flag is true and shows it
 * when the flag is false.
 */
namespace Minolin.Form.Activation.Socket
{
    using System;
    using System.Windows.Data;
    using System.Windows;

    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value, as from an unset bool? such as IsValidSerial, returns null rather than
            // a Visibility.
            if (value == null)
            {
                return null;
            }

            if ((bool)value)
            {
                return Visibility.Collapsed;
            }

            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
