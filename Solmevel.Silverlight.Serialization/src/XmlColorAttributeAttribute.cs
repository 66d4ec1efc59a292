/*
 * Sealed attribute variant that fixes the formatter to ColorFormatter for XML attributes. Both
 * setters throw, so the formatter type and the format string cannot be set in the attribute usage.
 */
using System;
using System.Windows;

namespace Solmevel.Silverlight.Serialization
{
    public sealed class XmlColorAttributeAttribute : XmlAttributeAttribute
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
                // Overrides the base getter, so the base field is never consulted.
                return typeof(ColorFormatter);
            }
            set
            {
                throw new NotSupportedException();
            }
        }
    }
}
