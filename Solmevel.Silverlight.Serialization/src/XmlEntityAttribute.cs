/*
 * Shared base for the element and attribute mapping attributes. It adds a validated
 * formatter/parser type, a format string and an Order value to the name and prefix held in
 * XmlBaseAttribute. Subclasses choose element or attribute form through IsElement, and the sealed
 * variants replace the formatter.
 */
using System;

namespace Solmevel.Silverlight.Serialization
{
    public abstract class XmlEntityAttribute : XmlBaseAttribute
    {
        private Type prvFormatterParser;
        private string prvFormatting;

        /// <summary>
        /// XmlElementAttribute returns true and XmlAttributeAttribute returns false.
        /// </summary>
        public abstract bool IsElement { get; }

        public virtual Type FormatterParser
        {
            get
            {
                return this.prvFormatterParser;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("FormatterParser");
                }

                // Checked on assignment so that the cast in the instance cache never sees an
                // unrelated type.
                if (!typeof(ICustomFormatterParser).IsAssignableFrom(value))
                {
                    throw new InvalidOperationException("Formatter/Parser Type must implement ICustomFormatter interface.");
                }

                this.prvFormatterParser = value;
            }
        }

        public virtual string Formatting
        {
            get
            {
                return prvFormatting;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Formatting");
                }

                prvFormatting = value;
            }
        }

        /// <summary>
        /// Unsigned, so an unset Order is 0 and negative values cannot be expressed.
        /// </summary>
        public uint Order { get; set; }

        /// <summary>
        /// Null when FormatterParser was never set, so the writer falls back to the type's own
        /// formatter or plain text.
        /// </summary>
        public ICustomFormatterParser FormatterParserInstance
        {
            get
            {
                // The virtual getter is used so that the Color and Base64 variants return their
                // fixed formatter types without ever setting the field.
                return this.FormatterParser == null ? null : GetFormatterParserInstance(this.FormatterParser);
            }
        }
    }
}
