/*
 * Maps a LimitType to a border Thickness: Right keeps left, top and bottom, Left keeps top, right
 * and bottom, NoLimit keeps only top and bottom, and Full or any other value draws all four sides.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Minolin.Time.Silverlight.Controls
{
    public class WorkItemTypeConverter : IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed LimitType; null makes this cast throw.
            LimitType type = (LimitType)value;

            switch (type)
            {
                case LimitType.Right:
                    return new Thickness(1, 1, 0, 1);
                case LimitType.Left:
                    return new Thickness(0, 1, 1, 1);
                case LimitType.NoLimit:
                    return new Thickness(0, 1, 0, 1);
                case LimitType.Full:
                default:
                    return new Thickness(1, 1, 1, 1);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
