/*
 * Looks up an item in a list by its id and returns the item or one of its properties, and
 * localizes string results that embed per-language text inside <rs> blocks. Prepare finds the
 * list, from Source, from a static PropertyInfo, or from the target ItemsControl's ItemsSource,
 * and caches PropertyInfos for IdPath and NamePath taken from the list's first generic argument.
 * Convert then scans for the matching id, and GetString picks the text for the current culture.
 * ConvertBack reads the id back off a selected item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Data;
using System.Threading;
using System.Collections;
using System.Reflection;
using System.Xml.Linq;

namespace Solmevel.Silverlight.Markup
{
    /// <summary>
    /// Use information contained inside string to return the right string value depending the current culture
    /// </summary>
    /// <remarks>
    /// The information inside the string need this pattern
    /// <rs><Two letter language ISO code>bla bla</<Two letter language ISO code>><Two letter language ISO code>bla bla</<Two letter language ISO code>></rs>
    /// you can also contain other info in the outside of this pattern
    /// for examples
    /// Talk <rs><fa>هر کسی سخن‌ سنجی می‌خواند</fa><en>Everybody speaks</en></rs> Logic
    /// </remarks>
    public class ItemConverter : MarkupExtension<ItemConverter>, IValueConverter
    {
        private static Regex Reg = new Regex(
          @"<rs>[\r\n\s]*(<\w{2}>(\w*\s*)*</\w{2}>[\r\n\s]*)*[\r\n\s]*</rs>");

        /// <summary>
        /// Read once when the type is first initialized, so later culture changes on the thread are
        /// not seen.
        /// </summary>
        private static String UICulture = Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;
        /// <summary>
        /// Cached by the first Prepare call that finds a generic list and kept for the life of this
        /// instance, even if the list later changes.
        /// </summary>
        private PropertyInfo prvIdProperty;
        private PropertyInfo prvNameProperty;

        /// <summary>
        /// The default culture to return the string value for, you can change it at runtime
        /// </summary>
        public static String DefaultUICulture { get; set; }

        private static String GetString(String value)
        {
            if (value == null)
            {
                return value;
            }
            var currentValue = value.ToString().Trim();
            var resultValue = String.Empty;
            do
            {
                bool firstMatch = true;
                // Each pass uses only the first <rs> and the first </rs>; the parsed block is
                // removed and the loop searches again.
                int aIndex = currentValue.IndexOf("<rs>");
                int bIndex = currentValue.IndexOf("</rs>");

                if (aIndex >= 0 && bIndex >= 0)
                {
                    // Adds the length of "</rs>" so the substring takes in the closing tag.
                    // Substring and Remove use it as a length counted from aIndex.
                    bIndex = bIndex + 5 - aIndex;
                    try
                    {
                        // Example: for "Talk <rs><en>Hi</en></rs> Logic", aIndex is 5 and the raw
                        // bIndex is 20, so the length becomes 20 + 5 - 5 = 20 and the substring is
                        // exactly the 20-character block, which parses as an rs element with one
                        // en child.
                        var r = XElement.Parse(currentValue.Substring(aIndex, bIndex)).Elements();

                        // Child element names are compared with the two-letter culture code, such
                        // as en or fa.
                        var uic = r.FirstOrDefault(n => n.Name == UICulture);

                        if (uic != null)
                        {
                            if (firstMatch)
                            {
                                resultValue = uic.Value;
                                firstMatch = false;
                            }
                            else
                            {
                                resultValue += " " + uic.Value;
                            }
                        }
                        else
                        {
                            // Fallback order: the DefaultUICulture child, then the first child,
                            // then the text "null" for an empty <rs></rs>.
                            var defVal = r.FirstOrDefault(n => n.Name == DefaultUICulture);
                            if (defVal == null)
                            {
                                if(r.FirstOrDefault()==null)
                                {
                                    defVal = new XElement("fa", "null");
                                }
                                else
                                defVal = r.First();
                            }
                            if (firstMatch)
                            {
                                resultValue = defVal.Value;
                                firstMatch = false;
                            }
                            else
                            {
                                resultValue += " " + defVal.Value;
                            }
                        }
                        // Removes the block just read so the next pass finds the following one;
                        // text outside the blocks stays in currentValue.
                        currentValue = currentValue.Remove(aIndex, bIndex);
                    }
                    catch 
                    {
                        // A block that XElement cannot parse ends the loop; text already resolved
                        // is kept.
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
            while (currentValue.Length>0);

            // If no block gave any text, the trimmed input minus any removed blocks is returned,
            // so plain strings pass through unchanged. When a block did resolve, surrounding text
            // such as "Talk" and "Logic" is not part of the result.
            if (String.IsNullOrEmpty(resultValue))
            {
                resultValue = currentValue;
            }
            
            return resultValue;
        }

        public String IdPath { get; set; }

        public String NamePath { get; set; }
        /// <summary>
        /// Tell the converter where it can find the Current Value ID by using IdPath and NamePath ( Optional )
        /// </summary>
        /// <remarks>
        ///  If Source is Null the converter try to find the desired value in ItemsSource property of the target control
        /// </remarks>
        /// 
        public object Source { get; set; }

        private IEnumerable Prepare()
        {
            IEnumerable source = null;

            // An explicit Source wins; without one, only an ItemsControl target can supply the
            // list.
            if (Source == null)
            {
                var control = TargetObject as ItemsControl;
                if (control != null)
                {
                    source = control.ItemsSource;
                }
            }
            else
            {
                if (Source is PropertyInfo)
                {
                    // A PropertyInfo source, as the Static extension provides by default, is read
                    // as a static property on every call, so the current list is used.
                    source = (Source as PropertyInfo).GetValue(null, null) as IEnumerable;
                }
                else
                    source = Source as IEnumerable;
            }
            if (source != null && prvIdProperty == null)
            {
                // The item type comes from the list's first generic argument; a non-generic
                // collection or an array leaves both properties null, and Convert then returns
                // null.
                var arguments = source.GetType().GetGenericArguments();
                if (arguments.Length > 0)
                {
                    if (IdPath != null)
                    {
                        prvIdProperty = arguments[0].GetProperty(IdPath);
                    }
                    if (NamePath != null)
                    {
                        prvNameProperty = arguments[0].GetProperty(NamePath);
                    }
                }
            }

            return source;
        }

        /// <summary>
        /// Convenience for code: runs the binding Convert with no target type, parameter or culture
        /// and turns null into an empty string.
        /// </summary>
        public string Convert(object value)
        {
            var currentValue = Convert(value, null, null, null);
            if (currentValue == null)
            {
                return "";
            }
            return currentValue.ToString();
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object result = null;
            IEnumerable source = Prepare();
            if (prvIdProperty != null && source != null)
            {
                // Example: a string "3" against an int? ID property is converted to the underlying
                // int before comparing; if the conversion fails the value becomes null, which then
                // matches only items whose id is null.
                if (value != null && value.GetType() != prvIdProperty.PropertyType)
                {
                    var tpp = prvIdProperty.PropertyType;
                    if (tpp.IsGenericType && tpp.GetGenericTypeDefinition() == typeof(Nullable<>))
                    {
                        tpp = tpp.GetGenericArguments()[0];
                    }
                    try
                    {
                        value = System.Convert.ChangeType(value, tpp, null);
                    }
                    catch
                    {
                        value = null;
                    }
                }
                foreach (var item in source)
                {
                    // Object.Equals handles nulls and compares boxed values by value, so the first
                    // item with an equal id wins.
                    if (Object.Equals(value, prvIdProperty.GetValue(item, null)))
                    {
                        if (prvNameProperty == null)
                        {
                            result = item;
                        }
                        else
                        {
                            result = prvNameProperty.GetValue(item, null);
                        }
                        break;
                    }
                }
            }
            // Only string results go through GetString; items and other property values are
            // returned as they are.
            if (result != null && result.GetType() == typeof(String))
            {
                return GetString(result.ToString());
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Called for its side effect of filling prvIdProperty when no Convert has run yet.
            Prepare();
            object result = null;
            if (prvIdProperty != null)
            {
                if (value != null)
                {
                    // The incoming value is taken as an item of the list, and its id property is
                    // read back as the result.
                    result = prvIdProperty.GetValue(value, null);
                }
            }
            return result;
        }

        #region Implementation of MarkupExtension

        protected override Silverlight.Markup.ItemConverter ProvideValueOverride()
        {
            return this;
        }

        #endregion
    }
}
