/*
 * Turns an ArrowType into Visible when its value, cast to byte, equals the number given as the
 * converter parameter, and into Collapsed otherwise, including when the value is not an ArrowType.
 */
using System.Windows.Data;
using System;
using System.Windows;

namespace Minolin.Time.Silverlight.Controls
{
    public class ArrowVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ArrowType? arrowType = value as ArrowType?;
            // A parameter that is not a byte number makes byte.Parse throw; parameter "2" matches
            // an arrow whose value is 2.
            byte? expected = parameter == null ? null : (byte?)byte.Parse(parameter.ToString());

            if (arrowType.HasValue && expected.HasValue && (byte)arrowType.Value == expected.Value)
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
