/*
 * Picks one of two texts from a slash-separated converter parameter by a bool value, for one-way
 * bindings only.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.DeviceConsole.UI
{
    public class DualResourceConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // For a parameter "On/Off", true gives "On" and false gives "Off"; segments after the
            // second are ignored, and a parameter with no slash throws IndexOutOfRangeException
            // when the value is false.
            var resources = parameter.ToString().Split('/');
            if ((bool)value == true)
            {
                return resources[0];
            }
            else
            {
                return resources[1];
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
