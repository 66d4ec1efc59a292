/*
 * Negates a bool for bindings in both directions; null, false or any value that is not true gives
 * true, so only true maps to false.
 */
using System;
using System.Windows.Data;

namespace Minolin.DeviceConsole.UI
{
    public class MOConvertor : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((value as bool?) == true)
            {
                return false;
            }
            else
                return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((value as bool?) == true)
            {
                return false;
            }
            else
                return true;
        }

        #endregion
    }
}
