using System;
using System.ComponentModel;
using System.Globalization;

namespace Solmevel.Silverlight.Converters
{
    /// <summary>
    /// Lets XAML and bindings give a Time as text in 'hh:mm:ss' form.
    /// </summary>
    public class TimeTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
                return Time.Parse((string)value);
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is Time)
                return ((Time)value).ToString();
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
