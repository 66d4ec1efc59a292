/*
 * XAML markup extension that turns Value into a long, reading strings that start with "0x" as
 * hexadecimal.
 */
using System;
using System.Windows.Markup;
using System.Xaml;

namespace Minolin.DeviceConsole.UI
{
    [ContentProperty("Value")]
    public class Number : MarkupExtension
    {
        [ConstructorArgument("name")]
        public object Value { get; set; }

        public Number()
        {
        }

        public Number(object value)
        {
            Value = value;
        }

        /// <summary>
        /// Needs an IXamlNameResolver service and a non-null Value, else throws
        /// InvalidOperationException; only a lowercase "0x" takes the base-16 path, e.g. "0x1F"
        /// gives 31, while every other value goes through Convert.ToInt64 and follows its parse and
        /// overflow rules.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (serviceProvider == null)
                throw new ArgumentNullException("serviceProvider");

            IXamlNameResolver resolver = serviceProvider.GetService(typeof(IXamlNameResolver)) as IXamlNameResolver;

            if (resolver == null)
                throw new InvalidOperationException();

            if (Value == null)
                throw new InvalidOperationException();

            if (Value is string)
            {
                if ((Value as string).StartsWith("0x"))
                    return Convert.ToInt64(Value as string, 16);
            }

            return Convert.ToInt64(Value);
        }
    }
}
