using System;
using System.Globalization;
using System.Text;

namespace Solmevel.Silverlight.Localization
{
    /// <summary>
    /// Formats ShamsiDate values, and DateTime values converted to the Shamsi calendar, for
    /// String.Format and ShamsiDate.ToString. In the pattern yyyy is the four-digit year, yy its
    /// last two digits and y the year as is; mm and dd are the two-digit month and day, m and d
    /// the month and day as they are; w is the day-of-week name. Other characters are copied.
    /// </summary>
    public class ShamsiDateFormatter : IFormatProvider, ICustomFormatter
    {
        public object GetFormat(Type formatType)
        {
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg is DateTime)
                arg = ShamsiDate.FromGregorian((DateTime)arg);
            if (!(arg is ShamsiDate))
            {
                IFormattable formattable = arg as IFormattable;
                if (formattable != null)
                    return formattable.ToString(format, CultureInfo.CurrentCulture);
                return arg == null ? String.Empty : arg.ToString();
            }
            ShamsiDate date = (ShamsiDate)arg;
            if (String.IsNullOrEmpty(format))
                format = "yyyy/mm/dd";
            var result = new StringBuilder();
            for (int i = 0; i < format.Length; )
            {
                char c = format[i];
                int count = 1;
                while (i + count < format.Length && format[i + count] == c)
                    count++;
                switch (c)
                {
                    case 'y':
                        if (count >= 4)
                            result.Append(date.Year.ToString("D4", CultureInfo.InvariantCulture));
                        else if (count >= 2)
                            result.Append((date.Year % 100).ToString("D2", CultureInfo.InvariantCulture));
                        else
                            result.Append(date.Year.ToString(CultureInfo.InvariantCulture));
                        break;
                    case 'm':
                        result.Append(date.Month.ToString(count >= 2 ? "D2" : "D", CultureInfo.InvariantCulture));
                        break;
                    case 'd':
                        result.Append(date.Day.ToString(count >= 2 ? "D2" : "D", CultureInfo.InvariantCulture));
                        break;
                    case 'w':
                        result.Append(date.DayOfWeekName);
                        break;
                    default:
                        result.Append(c, count);
                        break;
                }
                i += count;
            }
            return result.ToString();
        }
    }
}
