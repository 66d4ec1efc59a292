/*
 * Adds text parsing to ICustomFormatter so that a single object can both write a value as text and
 * read it back.
 */
using System;

namespace Solmevel.Silverlight.Serialization
{
    public interface ICustomFormatterParser : ICustomFormatter
    {
        object Parse(string format, string arg, IFormatProvider formatProvider);

        /// <summary>
        /// Reports failure through the return value, leaving the caller to decide how to handle bad
        /// text.
        /// </summary>
        bool TryParse(string format, string arg, IFormatProvider formatProvider, out object instance);
    }
}
