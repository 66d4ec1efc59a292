/*
 * Preset attribute that pairs the Color type with ColorFormatter as its formatter/parser.
 */
using System.Windows.Media;

namespace Solmevel.Silverlight.Serialization
{
    public class ColorTypeFormatterParserAttribute : TypeFormatterParserAttribute
    {
        public ColorTypeFormatterParserAttribute()
            : base(typeof(Color), typeof(ColorFormatter))
        {
        }
    }
}
