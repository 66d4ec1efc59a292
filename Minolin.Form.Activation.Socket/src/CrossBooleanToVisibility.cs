/*
 * A one-way WPF binding converter that maps a flag straight to visibility, the reverse of
 * BooleanToVisibilityConverter: true shows the element and false collapses it.
 */
namespace Minolin.Form.Activation.Socket
{
    using System;
    using System.Windows.Data;
    using System.Windows;

    public class CrossBooleanToVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                // Null input returns null instead of a Visibility, which keeps the third state of
                // a bool? apart from false.
                return null;
            }
            else
            {
                if ((bool)value)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
