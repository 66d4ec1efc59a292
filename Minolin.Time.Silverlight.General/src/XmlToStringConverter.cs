/*
 * Turns text holding <rs> blocks of per-language child elements into plain text in the current UI
 * language. XmlToStringConverter peels the blocks off one at a time. ItemConverterExtend maps
 * bound ids to item names from a list, which Prepare resolves before each conversion, and
 * localizes string names the same way. Both pick the element for the UI culture, then the element
 * for a default culture, then the first child.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Globalization;
using System.Collections;
using System.Reflection;
using System.Linq;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using Solmevel.Silverlight.Markup;

namespace Minolin.Time.Silverlight.General
{
    /// <summary>
    /// تبدیل فرمت خوانده شده از سرور را که به صورت آرایشی خاص می باشد را به یک متن ساده تبدیل می کند
    /// مثل همان زبان
    /// </summary>
    public class XmlToStringConverter : IValueConverter
    {
        static Regex Reg = new Regex(@"<rs>[\r\n\s]*(<\w{2}>[\w\s\.\?\(\)\:\,\،\%\#\@\*\؟\-\/]*</\w{2}>[\r\n\s]*)*[\r\n\s]*</rs>");

        public string Convert(string value)
        {
            var converted = Convert(value, null, null, null);
            return converted == null ? null : converted.ToString();
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null passes through; any other value is read through ToString, so non-string values
            // are handled as their text.
            if (value == null)
                return value;

            string source = value.ToString();
            string result = String.Empty;
            bool first = true;
            do
                try
                {
                    source = source.Trim();
                    // On each pass the text is trimmed, the first <rs>…</rs> span is taken, the
                    // chosen element's text is appended after a space, and the span is removed;
                    // this repeats until no pair remains or nothing is left.
                    int i = source.IndexOf("<rs>");
                    int j = source.IndexOf("</rs>");

                    if (i >= 0 && j >= 0)
                    {
                        // Adds the length of "</rs>" so the span ends after the closing tag; if
                        // "</rs>" comes before "<rs>", the negative length throws and the catch
                        // ends the loop, keeping the text already gathered.
                        j += 5;

                        var xElements = XElement.Parse(source.Substring(i, j - i)).Elements();
                        // Elements are matched by tag name: with UI culture "en", the block
                        // <rs><fa>…</fa><en>Hello</en></rs> yields "Hello".
                        var xElement = xElements.FirstOrDefault(n => n.Name == GlobalData.UICulture);
                        if (xElement != null)
                        {
                            if (first)
                            {
                                first = false;
                                result = xElement.Value;
                            }
                            else
                                result += " " + xElement.Value;
                        }
                        else
                        {
                            // The fallback order is the configured default culture's element, then
                            // the first child, and for an empty block the literal text "null".
                            var def = xElements.FirstOrDefault(n => n.Name == GlobalData.Settings.DefaultUICulture.Item1);
                            if (def == null)
                                if (xElements.FirstOrDefault() == null)
                                    def = new XElement("fa", "null");
                                else def = xElements.First();

                            if (first)
                            {
                                first = false;
                                result = def.Value;
                            }
                            else
                                result += " " + def.Value;
                        }

                        source = source.Remove(i, j - i);
                    }
                    else
                        break;
                }
                catch { break; }
            while (source.Length > 0);

            // The remaining text is returned only when no block produced any, so a string without
            // <rs> comes back trimmed, and text around blocks is otherwise dropped.
            if (String.IsNullOrEmpty(result))
                result = source;

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        #endregion
    }

    /// <summary>
    /// و ID ورودی و آیتمی که هست استرینگ خروجی را نشان میدهد هنگام Bind نمایدExtensionمی باشد 
    /// اگر نام پروپرتی روی آیتم داده نشود همان دیتای آیتم به صورت استرینگ نمایش داده خواهد شد
    /// اگر آیتم متن فارسی با این فرمت داشته باشد که 
    /// مندرج می باشد Cultureهای مربوط به بقیه <fa>نام_جاری</fa> <en>جاری_نام</en></fa> به صورت نمونه نام انگلیسی سیستم نام 
    /// این آیتم را به می دهد
    /// </summary>
    public class ItemConverterExtend : MarkupExtension<ItemConverterExtend>, IValueConverter
    {
        /// <summary>
        /// Read once when the type is initialized, from the thread's CurrentCulture rather than
        /// GlobalData.
        /// </summary>
        static string UICulture = System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;

        /// <summary>
        /// در صورتی که کنترل تاریک و روشن باشد این پروپرتی می تواند زبان آیتم های متن فارسی را جایگزن کند و به زبان پیش فرض تبدیل کند
        /// </summary>
        public static string DefaultUICulture { get; set; }
        
        public string IdPath { get; set; }
        public string NamePath { get; set; }
        public object Source { get; set; }

        /// <summary>
        /// Parses the whole string as a single XML element with any root name; text that is not XML
        /// comes back unchanged through the catch.
        /// </summary>
        private static string GetString(string value)
        {
            try
            {
                var xElements = XElement.Parse(value.ToString()).Elements();
                var xElement = xElements.FirstOrDefault(n => n.Name == UICulture);
                if (xElement != null)
                    return xElement.Value;
                else
                {
                    var def = xElements.FirstOrDefault(n => n.Name == DefaultUICulture);
                    if (def == null)
                        if (xElements.FirstOrDefault() == null)
                            def = new XElement("fa", "null");
                        else def = xElements.First();

                    return def.Value;
                }
            }
            catch { return value; }
        }

        private PropertyInfo prvIdProperty;
        private PropertyInfo prvNameProperty;


        /// <summary>
        /// The list comes from Source (the value of a static property when Source is a
        /// PropertyInfo, otherwise Source itself), or, with no Source, from the target
        /// ItemsControl's ItemsSource.
        /// </summary>
        private IEnumerable Prepare()
        {
            IEnumerable list = null;
            if (this.Source == null)
            {
                if (TargetObject is ItemsControl)
                    list = ((ItemsControl)TargetObject).ItemsSource;
            }
            else
            {
                if (Source is PropertyInfo)
                    list = ((PropertyInfo)Source).GetValue(null, null) as IEnumerable;
                else
                    list = Source as IEnumerable;
            }

            if (list != null && prvIdProperty == null)
            {
                // Properties are looked up on the list type's first generic argument, so an array
                // or other non-generic list leaves both null, and items are then compared and
                // returned whole.
                Type[] types = list.GetType().GetGenericArguments();
                if (types.Length > 0)
                {
                    if (IdPath != null)
                        prvIdProperty = types[0].GetProperty(IdPath);
                    if (NamePath != null)
                        prvNameProperty = types[0].GetProperty(NamePath);
                }
            }

            return list;
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object result = null;

            IEnumerable list = Prepare();
            if (list != null)
                foreach (object item in list)
                {
                    // The bound value is matched against the IdPath property when it is known,
                    // otherwise against the whole item.
                    if (object.Equals(value, prvIdProperty == null ? item : prvIdProperty.GetValue(item, null)))
                    {
                        if (prvNameProperty == null)
                            result = item;
                        else
                            result = prvNameProperty.GetValue(item, null);

                        break;
                    }
                }

            // Only string results go through GetString; other objects are returned as they are,
            // and a value with no match gives null.
            if (result != null && result.GetType() == typeof(String))
                return GetString(result.ToString());

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Prepare();
            object result = value;
            // Expects the selected item and returns its IdPath value, or returns the value
            // unchanged when no id property is known.
            if (prvIdProperty != null && value != null)
                result = prvIdProperty.GetValue(value, null);

            return result;
        }

        /// <summary>
        /// Returns itself so XAML can use the extension directly as a Converter.
        /// </summary>
        protected override ItemConverterExtend ProvideValueOverride()
        {
            return this;
        }

        #endregion
    }
}
