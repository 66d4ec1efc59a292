/*
 * Turns a boolean binding value into a brush. True gives red, false gives black, and anything that
 * is not a bool, including null, gives green. Converting back always throws.
 */
namespace Minolin.Time.Silverlight.Controls
{
    using System;
    using System.Windows.Data;
    using System.Windows.Media;

    /// <summary>
    /// Back color converter
    /// </summary>
    public class BoolToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value is bool)
            {
                var result = (bool)value;

                if (result)
                    return new SolidColorBrush(Colors.Red);
                else
                    return new SolidColorBrush(Colors.Black);
            }
            else
                return new SolidColorBrush(Colors.Green);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A binding that pushes a value back through this converter reaches this exception, so
            // only the one-way direction works.
            throw new NotSupportedException();
        }
    }
}
