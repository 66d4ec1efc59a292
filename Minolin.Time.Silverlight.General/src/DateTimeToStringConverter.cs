/*
 * Formats a nullable DateTime for display according to a binding parameter of the form
 * "language;style". The language part selects the Shamsi calendar for "fa" and the Gregorian one
 * for any other value; "culture" and "setting" are first replaced from GlobalData. The style part
 * selects the weekday name ("w"), a zero-padded date ("f") or both ("wf"). A null date, or a style
 * that matches none of the three, gives an empty string.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using Solmevel.Silverlight.Localization;

namespace Minolin.Time.Silverlight.General
{
    /// <summary>
    /// تبدیل تاریخ به استرینگ
    /// برنامه نویس می تواند بین تاریخ شمسی و اروپایی انتخاب کند
    /// </summary>
    public class DateTimeToStringConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast accepts a boxed DateTime or null; a value of any other type throws
            // InvalidCastException.
            Nullable<DateTime> source = (Nullable<DateTime>)value;
            if (source.HasValue)
            {
                string parm = parameter as string;
                if (String.IsNullOrEmpty(parm))
                    return source.Value.ToString();

                // Only the first two parts are read, so "fa;f;x" behaves like "fa;f".
                string[] parms = parm.Split(';');

                // Lower-casing lets "Culture" or "SETTING" match as well; the substituted code is
                // then tested by the branch below.
                if (parms[0].ToLower() == "culture")
                    parms[0] = GlobalData.UICulture;
                else if (parms[0].ToLower() == "setting")
                    parms[0] = GlobalData.IsGregorian ? "en" : "fa";

                if (parms[0].ToLower() == "fa")
                {
                    var shamsi = ShamsiDate.FromGregorian(source.Value);
                    if (parms.Length > 1)
                        switch (parms[1].ToLower())
                        {
                            case "w"://Weekname
                                return shamsi.DayOfWeekName;
                            case "f"://Full
                                return shamsi.Year + "/" + shamsi.Month.ToString("D2") + "/" + shamsi.Day.ToString("D2");
                            case "wf"://plus\Weekname
                                return String.Format("{0} - {1}", shamsi.Year + "/" + shamsi.Month.ToString("D2") + "/" + shamsi.Day.ToString("D2"), shamsi.DayOfWeekName);
                        }
                    else
                        return shamsi.ToString();
                }
                else
                {
                    if (parms.Length > 1)
                        switch (parms[1].ToLower())
                        {
                            case "w"://Weekname
                                return source.Value.DayOfWeek.ToString();
                            case "f"://Full
                                return source.Value.ToString("yyyy/MM/dd");
                            case "wf"://plus
                                // Unlike the Shamsi branch, this form uses a two-digit year
                                // (yy/MM/dd), followed by " - " and the English DayOfWeek name.
                                return String.Format("{0} - {1}", source.Value.ToString("yy/MM/dd"), source.Value.DayOfWeek.ToString());
                        }
                    else
                        return source.Value.ToString();
                }

            }
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
