/*
 * Converts between date values and display strings. The forward direction formats a ShamsiDate, or
 * a DateTime first converted with ShamsiDate.FromGregorian, using the first converter parameter as
 * an optional format. The reverse direction parses a string into a ShamsiDate or DateTime.
 */
using System;
using System.Globalization;
using System.Windows.Markup;
using Solmevel.Silverlight.Localization;

namespace Solmevel.Silverlight.Markup
{
    public class JalaliDateConverter : ConverterExtension
    {
        protected override object Convert(object value, Type targetType, string[] parameters, CultureInfo culture)
        {
            // The target type is checked before the null test, so an unsupported target throws
            // even when the value is null.
            if (targetType != typeof(string) && targetType != typeof(object))
                throw new InvalidCastException("Invalid Type '" + targetType + "'");
            if (value == null)
                return null;

            string format = null;
            if (parameters != null && parameters.Length > 0)
                format = parameters[0];

            if (value is ShamsiDate)
            {
                // A missing or empty format uses the parameterless ToString; otherwise
                // ToString(format, null) is called without a format provider.
                if (String.IsNullOrEmpty(format))
                    return ((ShamsiDate)value).ToString();
                return ((ShamsiDate)value).ToString(format, null);
            }
            else if (value is DateTime)
            {
                if (String.IsNullOrEmpty(format))
                    return ShamsiDate.FromGregorian((DateTime)value).ToString();
                return ShamsiDate.FromGregorian((DateTime)value).ToString(format, null);
            }
            throw new InvalidCastException("Invalid Type '" + value.GetType() + "'");
        }

        protected override object ConvertBack(object value, Type targetType, string[] parameters, CultureInfo culture)
        {
            if (value == null)
                return null;

            if (value is string)
            {
                ShamsiDate result;
                // A string that fails to parse returns null before the target type is checked. A
                // parsed value is returned as ShamsiDate or DateTime, and any other target throws.
                if (ShamsiDate.TryParse((string)value, out result))
                {
                    if (targetType == typeof(ShamsiDate))
                        return result;
                    else if (targetType == typeof(DateTime))
                        return result.ToDateTime();
                    throw new InvalidCastException("Invalid Type '" + targetType + "'");
                }
                return null;
            }
            throw new InvalidCastException("Invalid Type '" + value.GetType() + "'");
        }
    }
}
