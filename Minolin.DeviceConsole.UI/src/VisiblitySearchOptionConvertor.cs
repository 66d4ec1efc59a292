/*
 * Maps a bool-like value to Visible or Collapsed for one-way bindings; Helper.VisibleConver holds
 * a shared instance.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// کنترلر مربوط به محدوده جستجوی دیدند
    /// </summary>
    public class VisiblitySearchOptionConvertor : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Convert.ToBoolean turns null into false, so a null value collapses; a string must
            // read "True" or "False", or it throws FormatException.
            var searchOption = System.Convert.ToBoolean(value);
            if (searchOption)
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
