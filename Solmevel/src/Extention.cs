using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Solmevel
{
    /// <summary>
    /// Conversion and collection helpers used across the framework and the products.
    /// </summary>
    public static class Extention
    {
        /// <summary>
        /// Converts a value (most often a string read from a file, a setting or a request) to the
        /// given type, with the invariant culture.
        /// </summary>
        public static object ChangeTypeTo(this object value, Type type)
        {
            return ChangeTypeTo(value, type, null);
        }

        /// <summary>
        /// Converts a value to the given type. Strings are parsed with the culture given (the
        /// invariant culture when null); enums accept names and numbers; a type with a static
        /// Parse(string) method or a TypeConverter from string is parsed through it. Null and
        /// the empty string give null for a reference or nullable type and the default value
        /// otherwise.
        /// </summary>
        public static object ChangeTypeTo(this object value, Type type, CultureInfo culture)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            if (culture == null)
                culture = CultureInfo.InvariantCulture;
            var underlying = Nullable.GetUnderlyingType(type);
            var s = value as string;
            if (value == null || (s != null && s.Length == 0 && type != typeof(string)))
                return type.IsValueType && underlying == null ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            var target = underlying ?? type;
            if (target.IsInstanceOfType(value))
                return value;
            if (s != null)
            {
                if (target.IsEnum)
                    return Enum.Parse(target, s.Trim(), true);
                if (target == typeof(TimeSpan))
                    return TimeSpan.Parse(s, culture);
                if (target == typeof(DateTime))
                    return s.StartsWith("/Date(", StringComparison.Ordinal) ? FromJsonDate(s) : DateTime.Parse(s, culture, DateTimeStyles.RoundtripKind);
                if (target == typeof(Guid))
                    return new Guid(s);
                if (target == typeof(byte[]))
                    return Convert.FromBase64String(s);
                if (typeof(IConvertible).IsAssignableFrom(target) && target.Namespace == "System")
                    return Convert.ChangeType(s, target, culture);
                var parse = target.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
                if (parse != null && target.IsAssignableFrom(parse.ReturnType))
                {
                    try
                    {
                        return parse.Invoke(null, new object[] { s });
                    }
                    catch (TargetInvocationException ex)
                    {
                        throw ex.InnerException;
                    }
                }
                var fromString = TypeDescriptor.GetConverter(target);
                if (fromString.CanConvertFrom(typeof(string)))
                    return fromString.ConvertFromString(null, culture, s);
                throw new InvalidCastException(string.Format("Cannot convert '{0}' to {1}.", s, target));
            }
            if (target == typeof(string))
                return Convert.ToString(value, culture);
            if (target.IsEnum)
                return Enum.ToObject(target, Convert.ChangeType(value, Enum.GetUnderlyingType(target), culture));
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target) && target.Namespace == "System")
                return Convert.ChangeType(value, target, culture);
            var converter = TypeDescriptor.GetConverter(target);
            if (converter.CanConvertFrom(value.GetType()))
                return converter.ConvertFrom(null, culture, value);
            converter = TypeDescriptor.GetConverter(value.GetType());
            if (converter.CanConvertTo(target))
                return converter.ConvertTo(null, culture, value, target);
            // Last resort: through the value's text, as a type with a Parse method reads it.
            return ChangeTypeTo(Convert.ToString(value, culture), type, culture);
        }

        /// <summary>
        /// Reads the "/Date(milliseconds[+offset])/" form the JSON data contract serializer gives
        /// a date that was kept as an object; with an offset the date was local time.
        /// </summary>
        private static DateTime FromJsonDate(string s)
        {
            var body = s.Substring(6, s.IndexOf(')') - 6);
            int sign = body.LastIndexOfAny(new[] { '+', '-' });
            var utc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(long.Parse(sign > 0 ? body.Substring(0, sign) : body, CultureInfo.InvariantCulture));
            return sign > 0 ? utc.ToLocalTime() : utc;
        }

        /// <summary>
        /// ChangeTypeTo that gives false instead of throwing when the value does not convert.
        /// </summary>
        public static bool TryChangeTypeTo(this object value, Type type, CultureInfo culture, out object result)
        {
            try
            {
                result = ChangeTypeTo(value, type, culture);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException || ex is NotSupportedException)
            {
                result = null;
                return false;
            }
        }

        /// <summary>
        /// Casts a value (such as a plug-in parameter) to T; a value of another numeric type is
        /// converted.
        /// </summary>
        public static T CastDir<T>(this object value)
        {
            if (value is T)
                return (T)value;
            return (T)ChangeTypeTo(value, typeof(T));
        }

        /// <summary>
        /// Removes every item that matches and returns how many were removed.
        /// </summary>
        public static int RemoveBy<T>(this ICollection<T> collection, Func<T, bool> predicate)
        {
            var remove = collection.Where(predicate).ToList();
            foreach (var item in remove)
                collection.Remove(item);
            return remove.Count;
        }

        /// <summary>
        /// Removes every item that matches the predicate from the list and returns the removed items.
        /// </summary>
        public static List<T> RemoveBy<T>(this List<T> list, Func<T, bool> predicate)
        {
            var remove = list.Where(predicate).ToList();
            foreach (var item in remove)
                list.Remove(item);
            return remove;
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }

        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }

        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
                collection.Add(item);
        }

        /// <summary>
        /// The position of the first item equal to the value, or -1.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> source, T value)
        {
            var comparer = EqualityComparer<T>.Default;
            return IndexOf(source, n => comparer.Equals(n, value));
        }

        /// <summary>
        /// The position of the first item that matches, or -1.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            int index = 0;
            foreach (var item in source)
            {
                if (predicate(item))
                    return index;
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Escapes a text for use inside an XML attribute or element.
        /// </summary>
        public static string Escape(this string text)
        {
            if (text == null)
                return null;
            var sb = new StringBuilder(text.Length);
            foreach (var c in text)
            {
                switch (c)
                {
                    case '&': sb.Append("&amp;"); break;
                    case '<': sb.Append("&lt;"); break;
                    case '>': sb.Append("&gt;"); break;
                    case '"': sb.Append("&quot;"); break;
                    case '\'': sb.Append("&apos;"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }
    }
}
