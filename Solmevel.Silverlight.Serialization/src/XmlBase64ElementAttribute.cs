/*
 * Two sealed attribute variants, one for element content and one for elements, that lock the
 * formatter to Base64Formatter for byte arrays. Both setters throw, so neither the formatter type
 * nor the format string can be changed. Formatting keeps the base getter, which stays null because
 * the setter can never store a value.
 */
using System;

namespace Solmevel.Silverlight.Serialization
{
    public sealed class XmlBase64ElementContentAttribute : XmlElementContentAttribute
    {
        public override string Formatting
        {
            get
            {
                return base.Formatting;
            }
            set
            {
                // Throws on any assignment, including one written inside the attribute usage.
                throw new NotSupportedException();
            }
        }

        public override Type FormatterParser
        {
            get
            {
                // The getter ignores the base field and always returns the Base64 formatter type.
                return typeof(Base64Formatter);
            }
            set
            {
                throw new NotSupportedException();
            }
        }
    }

    public sealed class XmlBase64ElementAttribute : XmlElementAttribute
    {
        public override string Formatting
        {
            get
            {
                return base.Formatting;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public override Type FormatterParser
        {
            get
            {
                return typeof(Base64Formatter);
            }
            set
            {
                // Assigning FormatterParser in the attribute usage throws, just as it does for the
                // content variant above.
                throw new NotSupportedException();
            }
        }
    }
}
