/*
 * Converts between byte arrays and Base64 text through the ICustomFormatterParser contract. Format
 * turns a null value into an empty string and Parse turns an empty or null string back into null,
 * so an absent byte array round-trips. Parse lets malformed input throw, while TryParse reports it
 * through its return value.
 */
using System;

namespace Solmevel.Silverlight.Serialization
{
    class Base64Formatter : ICustomFormatterParser
    {
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // Only byte arrays are supported; any other non-null value falls through to
            // NotSupportedException.
            if (arg == null)
            {
                return "";
            }
            else if (arg is byte[])
            {
                return Convert.ToBase64String((byte[])arg);
            }
            else
            {
                throw new NotSupportedException();
            }
        }

        public object Parse(string format, string arg, IFormatProvider formatProvider)
        {
            if (string.IsNullOrEmpty(arg))
            {
                return null;
            }

            return Convert.FromBase64String(arg);
        }

        public bool TryParse(string format, string arg, IFormatProvider formatProvider, out object instance)
        {
            bool result = true;
            // Empty or null input leaves instance null and still returns true, matching what Parse
            // returns for the same input.
            instance = null;

            if (!string.IsNullOrEmpty(arg))
            {
                try
                {
                    instance = Convert.FromBase64String(arg);
                }
                catch
                {
                    result = false;
                }
            }

            return result;
        }
    }
}
