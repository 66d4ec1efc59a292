/*
 * Property attribute describing how element content is formatted, with an optional
 * formatter/parser type and format string. It derives from Attribute, not XmlBaseAttribute, so it
 * has no name or prefix. The cached formatter instance is fetched through XmlBaseAttribute's
 * internal accessor.
 */
using System;

namespace Solmevel.Silverlight.Serialization
{
    [AttributeUsage(
    AttributeTargets.Property,
    Inherited = true,
    AllowMultiple = false)
    ]
    public class XmlElementContentAttribute : Attribute
    {
        private Type prvFormatterParser;
        private string prvFormatting;
        
        public virtual Type FormatterParser
        {
            get
            {
                return this.prvFormatterParser;
            }
            set
            {
                // Once set, the formatter cannot be cleared: null throws, so the field stays null
                // only while it has never been assigned.
                if (value == null)
                {
                    throw new ArgumentNullException("FormatterParser");
                }

                // A type that does not implement ICustomFormatterParser is refused on assignment,
                // so it never reaches the instance cache.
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
                // An empty string is accepted; only null is rejected.
                if (value == null)
                {
                    throw new ArgumentNullException("Formatting");
                }

                prvFormatting = value;
            }
        }

        /// <summary>
        /// Null when FormatterParser was never set, so the writer falls back to the type's own
        /// formatter or plain text.
        /// </summary>
        public ICustomFormatterParser FormatterParserInstance
        {
            get
            {
                // This reads the virtual FormatterParser property rather than the field, so the
                // Base64 content subclass supplies its fixed type here.
                return this.FormatterParser == null ? null : XmlBaseAttribute.GetFormatterParserInstance(this.FormatterParser);
            }
        }
    }
}
