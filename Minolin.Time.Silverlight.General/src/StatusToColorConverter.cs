/*
 * Picks a semi-transparent brush (alpha 200) for a day status number, giving holidays and Fridays,
 * official work, mission and vacation their own colors, and alternating every other status between
 * pale gray and transparent.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Minolin.Silverlight.Framework;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.General
{
    /// <summary>
    /// تبدیل هربار استفاده به یک رنگ
    /// </summary>
    public class StatusToColorConverter : IValueConverter
    {
        /// <summary>
        /// Because the field is static, the alternation is shared by all instances and bindings, so
        /// a row's stripe depends on how many default-case conversions ran before it, not on its
        /// position.
        /// </summary>
        static bool IsOddPrivate = false;

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // System.Convert.ToInt32 accepts any convertible number or numeric string, so a byte
            // or "5" both work.
            switch (System.Convert.ToInt32(value))
            {
                case 1://Holiday
                case 4://Friday
                    return new SolidColorBrush(Color.FromArgb(200, 255, 92, 103));
                case 3://Officiale Work
                    return new SolidColorBrush(Color.FromArgb(200, 87, 188, 255));
                case 5://Misson
                    return new SolidColorBrush(Color.FromArgb(200, 125, 255, 100));
                case 6://Vacation
                    return new SolidColorBrush(Color.FromArgb(200, 250, 255, 112));
                default:
                    IsOddPrivate = !IsOddPrivate;
                    if (IsOddPrivate)
                        return new SolidColorBrush(Color.FromArgb(200, 241, 244, 248));
                    else
                        return new SolidColorBrush(Colors.Transparent);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
