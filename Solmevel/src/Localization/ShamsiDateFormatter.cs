using System;

namespace Solmevel.Localization
{
    /// <summary>
    /// Formats dates in the Shamsi calendar through string.Format and ToString(format, provider):
    /// a DateTime is written as its Shamsi date (with its time of day), a ShamsiDate as itself.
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
            {
                var dt = (DateTime)arg;
                return ShamsiDate.Format(format, ShamsiDate.FromGregorian(dt), dt.TimeOfDay);
            }
            if (arg is ShamsiDate)
                return ((ShamsiDate)arg).ToString(format, formatProvider);
            var formattable = arg as IFormattable;
            if (formattable != null)
                return formattable.ToString(format, System.Globalization.CultureInfo.CurrentCulture);
            return arg == null ? string.Empty : arg.ToString();
        }
    }
}
