/*
 * Maps an integer day status to its display text by searching the shared DayStatuses table.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Minolin.Silverlight.Framework;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.General
{
    /// <summary>
    /// تبدیل value عدد به متن
    /// و در صورت نبود آن عدد تک
    /// ر
    /// </summary>
    public class DayStatusConverter : IValueConverter
    {
        /// <summary>
        /// Holds flat text/code pairs, with each text at an even index and its code, as a string,
        /// at the odd index after it; it must be filled before the first Convert.
        /// </summary>
        public static string[] DayStatuses;

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string dayStatus = ((int)value).ToString();
            // Only the odd code slots are walked: with {"A","1","B","3"}, a value of 3 matches
            // index 3 and returns "B", and an unmatched code gives null.
            for (int i = 1; i < DayStatuses.Length; i += 2)
            {
                if (DayStatuses[i] == dayStatus)
                    return DayStatuses[i - 1];
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
