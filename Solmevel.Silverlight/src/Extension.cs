using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Windows.Browser;

namespace Solmevel.Silverlight
{
    /// <summary>
    /// Helpers the client calls on collections and strings, and browser navigation from the host
    /// page.
    /// </summary>
    public static class Extension
    {
        /// <summary>
        /// Opens the address from the host page in the window that target names.
        /// </summary>
        public static void Navigate(Uri uri, Target target = Target.Blank)
        {
            HtmlPage.Window.Navigate(uri, "_" + target.ToString().ToLowerInvariant());
        }

        /// <summary>
        /// Removes every item that matches the predicate and returns the removed items.
        /// </summary>
        public static List<T> RemoveBy<T>(this ICollection<T> collection, Func<T, bool> predicate)
        {
            var removed = collection.Where(predicate).ToList();
            foreach (T item in removed)
                collection.Remove(item);
            return removed;
        }

        public static void RemoveBy(this IList list, Func<object, bool> predicate)
        {
            foreach (object item in list.Cast<object>().Where(predicate).ToList())
                list.Remove(item);
        }

        /// <summary>
        /// The indexes of every item that matches the predicate, in list order.
        /// </summary>
        public static IEnumerable<int> AllIndexOf<T>(this IList<T> source, Func<T, bool> predicate)
        {
            for (int i = 0; i < source.Count; i++)
            {
                if (predicate(source[i]))
                    yield return i;
            }
        }

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
                action(item);
        }

        public static NotifyCollection<T> ToNotifyCollection<T>(this IEnumerable<T> items) where T : INotification
        {
            return new NotifyCollection<T>(items);
        }

        /// <summary>
        /// Escapes the characters that end XML text or a quoted attribute (&amp; &lt; &gt; &quot; &apos;).
        /// </summary>
        public static string Escape(this string value)
        {
            return SecurityElement.Escape(value);
        }
    }
}
