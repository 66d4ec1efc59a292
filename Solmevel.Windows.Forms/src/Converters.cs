using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Solmevel.Windows.Forms
{
    /// <summary>
    /// Offers, in the designer, the names of the resource texts (the static properties of the
    /// class ResourceNamespace.Lfa) that a ResourceManagerExtender can bind.
    /// </summary>
    public class SourceNameConverter : StringConverter
    {
        public static string ResourceNamespace { get; set; }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var type = Type.GetType(ResourceNamespace + ".Lfa, " + ResourceNamespace);
            return new StandardValuesCollection(type == null ? new string[0]
                : type.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Select(n => n.Name).OrderBy(n => n).ToArray());
        }
    }

    /// <summary>
    /// Offers, in the designer, the names of the writable string properties of the component
    /// being extended, as targets for a resource text.
    /// </summary>
    public class TargetNameCoverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var instance = context == null ? null : context.Instance;
            return new StandardValuesCollection(instance == null ? new string[0]
                : instance.GetType().GetProperties().Where(n => n.CanWrite && n.PropertyType == typeof(string)).Select(n => n.Name).OrderBy(n => n).ToArray());
        }
    }

    /// <summary>
    /// Shows a string array (a text box's Lines) as its lines joined.
    /// </summary>
    public class DescriptionTextConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            var lines = value as string[];
            if (destinationType == typeof(string) && lines != null)
                return string.Join(Environment.NewLine, lines);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Reads and writes a Time? as "hh:mm:ss"; empty text is null.
    /// </summary>
    public class NullableTimeTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);
            if (text.Trim().Length == 0)
                return null;
            return Time.Parse(text.Trim());
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
                return value == null ? "" : value.ToString();
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
