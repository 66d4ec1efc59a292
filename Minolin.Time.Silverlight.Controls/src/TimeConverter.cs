/*
 * Converts between text and time values for bindings. When the target is DateTime or DateTime?,
 * "hh:mm" text becomes today's date at that time. When the target is TimeSpan, the text is parsed
 * as a TimeSpan. Failed parses return null, while null values and other targets pass through
 * unchanged. ConvertBack formats a DateTime as two-digit hours and minutes and a TimeSpan with
 * en-US formatting, and passes anything else through.
 */
namespace Minolin.Time.Silverlight.Controls
{
    using System;
    using System.Windows.Data;
    using System.Globalization;

    public class TimeConverter : IValueConverter
    {
        /// <summary>
        /// A fixed culture keeps TimeSpan text the same whatever the user's culture is.
        /// </summary>
        private static CultureInfo EnCultureInfo = new CultureInfo("en-US");

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                if (targetType == typeof(DateTime) || targetType == typeof(DateTime?))
                {
                    string strTime = value.ToString();
                    var TimeParts = strTime.Split(':');

                    // Only the first two parts are used, so "8:30:15" becomes 08:30 and the
                    // seconds are dropped.
                    if (TimeParts.Length > 1)
                    {
                        byte hour ;
                        byte min ;

                        // Byte parsing accepts 0 to 255, and the TimeSpan carries over. "25:10"
                        // yields tomorrow at 01:10, and "9:75" yields 10:15 today.
                        if (byte.TryParse(TimeParts[0], out hour) && byte.TryParse(TimeParts[1], out min))
                        {
                            return DateTime.Today.Add(new TimeSpan(hour, min, 0));
                        }
                    }

                    return null;
                }
                else if (targetType == typeof(TimeSpan))
                {
                    var strTimeSpan =  value.ToString() ;
                    TimeSpan output ;

                    // Parses using the current thread culture.
                    if(TimeSpan.TryParse(strTimeSpan, out output))
                    {
                        return output;
                    }

                    return null;
                }
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType == typeof(string))
            {
                if (value is DateTime)
                {
                    if (value != null)
                    {
                        var tmpValue = (DateTime)value;

                        // D2 pads both parts with zeros, so 9:05 becomes "09:05".
                        return tmpValue.Hour.ToString("D2") + ":" + tmpValue.Minute.ToString("D2");
                    }
                    else
                        return "";
                }
                else if (value is TimeSpan)
                {
                    if (value != null)
                    {
                        var tmpValue = (TimeSpan)value;

                        // A null format gives the constant form, such as "01:30:00".
                        return tmpValue.ToString(null, EnCultureInfo);
                    }
                    else
                        return "";
                }
            }

            return value;
        }
    }
}
