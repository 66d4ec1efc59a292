/*
 * Class-level attribute that binds a target type to the formatter/parser type handling it. Both
 * types are checked when the attribute is constructed, but the formatter instance is only fetched
 * on demand, through the shared cache in XmlBaseAttribute. AllowMultiple lets one class carry
 * bindings for several target types.
 */
using System;

namespace Solmevel.Silverlight.Serialization
{
    [AttributeUsage(
    AttributeTargets.Class,
    Inherited = true,
    AllowMultiple = true)]
    public class TypeFormatterParserAttribute : Attribute
    {
        private Type prvFormatterParser;

        public TypeFormatterParserAttribute(Type targetType, Type formatterParser)
        {
            if (targetType == null)
            {
                throw new ArgumentNullException("targetType");
            }

            if (formatterParser == null)
            {
                throw new ArgumentNullException("formatterParser");
            }

            // Checking here makes a wrongly typed formatter fail as soon as the attribute is
            // built, not later when it is first used.
            if (!typeof(ICustomFormatterParser).IsAssignableFrom(formatterParser))
            {
                throw new InvalidOperationException("Formatter/Parser Type must implement ICustomFormatter interface.");
            }

            this.TargetType = targetType;
            this.prvFormatterParser = formatterParser;
        }

        public virtual Type TargetType { get; protected set; }

        public ICustomFormatterParser FormatterParser
        {
            // Each read goes to the shared cache, so every attribute naming the same formatter
            // type gets the same instance.
            get { return XmlBaseAttribute.GetFormatterParserInstance(this.prvFormatterParser); }
        }
    }
}
