/*
 * Converts a status number into Visibility for one-way bindings: only status 3 is visible, and
 * null or any other value is collapsed.
 */
using System;
using System.Windows.Data;

namespace Minolin.Time.Silverlight.Organization
{
    public class StatusIDToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return System.Windows.Visibility.Collapsed;

            // System.Convert.ToByte throws for values that are not numeric or fall outside 0 to
            // 255.
            byte StatusID = System.Convert.ToByte(value);

            if (StatusID == 3)
                return System.Windows.Visibility.Visible;
            else
                return System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Binding back is not supported; a two-way binding would throw here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
