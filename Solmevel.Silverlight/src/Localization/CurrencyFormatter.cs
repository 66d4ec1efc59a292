/*
 * Formats whole numbers as digit strings with a comma between three-digit groups. GetFormat
 * returns the instance only when an ICustomFormatter is requested, so String.Format with this
 * provider sends each argument to Format.
 */
using System;
using System.Linq;

namespace Solmevel.Silverlight.Localization
{
    public class CurrencyFormatter : IFormatProvider, ICustomFormatter
    {
        #region IFormatProvider Members

        public object GetFormat(Type formatType)
        {
            if (formatType == typeof(ICustomFormatter))
                return this;
            return null;
        }

        #endregion

        #region ICustomFormatter Members

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg == null)
                return null;

            Type t = arg.GetType();
            string s = null;
            // Float, double and decimal go through Convert.ToUInt64, which rounds away fractions
            // and throws for negative values.
            if (t == typeof(decimal) || t == typeof(float) || t == typeof(double))
                s = Convert.ToUInt64(arg).ToString();
            else
                s = arg.ToString();

            // Any other non-digit character, such as a minus sign from a negative integer, throws.
            if (s == "" || s.Any(n => !Char.IsDigit(n)))
                throw new FormatException("Invalid objec string");

            string result = "";
            if (format == "inverse")
            {
                int i;
                // Groups come out right to left. 1234567 collects "567," and "234,", leaves i at
                // 9, and Substring(0, 1) adds "1", giving "567,234,1".
                for (i = 3; i < s.Length; i += 3)
                    result += s.Substring(s.Length - i, 3) + ",";
                result += s.Substring(0, s.Length - i + 3);
            }
            else
            {
                result = s;
                // Inserting from the right leaves earlier positions unshifted, so 1234567 becomes
                // "1234,567" and then "1,234,567".
                for (int i = 3; i < s.Length; i += 3)
                    result = result.Insert(s.Length - i, ",");
            }
            return result;
        }

        #endregion
    }
}
