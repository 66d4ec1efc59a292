using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Minolin.Time.Silverlight.General
{
    /// <summary>
    /// Valueهای ورودی را به گونه ای تبدیل می کند که وضعیت در مقابل قرار بگیرد
    /// </summary>
    public class CrossVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Swaps visibility so a control shows when its partner is hidden. The value must be a
        /// boxed Visibility; null or any other type throws on the cast.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((Visibility)value == Visibility.Visible)
                return Visibility.Collapsed;
            else
                return Visibility.Visible;
        }

        /// <summary>
        /// Binding back always yields Visible, whatever value arrives.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Visibility.Visible;
        }

        #endregion
    }
}
