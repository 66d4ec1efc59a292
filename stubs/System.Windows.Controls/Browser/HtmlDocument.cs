// Stand-in for the Silverlight System.Windows.Browser.HtmlDocument (the host page). The page's
// address comes from the appSetting "HostPageAddress"; its elements are kept in memory, one per id
// asked for, and cookies are merged by name as a browser does.
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace System.Windows.Browser
{
    public class HtmlDocument : ScriptObject
    {
        private readonly Dictionary<string, HtmlElement> elements = new Dictionary<string, HtmlElement>();
        private readonly Dictionary<string, string> cookies = new Dictionary<string, string>();

        public HtmlDocument()
        {
            DocumentUri = new Uri(ConfigurationManager.AppSettings["HostPageAddress"] ?? "http://localhost/default.aspx");
        }

        public Uri DocumentUri { get; private set; }

        public IDictionary<string, string> QueryString
        {
            get
            {
                return DocumentUri.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(n => n.Split(new[] { '=' }, 2))
                    .GroupBy(n => Uri.UnescapeDataString(n[0]))
                    .ToDictionary(n => n.Key, n => n.Last().Length > 1 ? Uri.UnescapeDataString(n.Last()[1]) : string.Empty);
            }
        }

        /// <summary>
        /// Reads as "name=value; name=value". Setting "name=value[; expires=...]" adds or replaces
        /// that one cookie.
        /// </summary>
        public string Cookies
        {
            get { return string.Join("; ", cookies.Select(n => n.Key + "=" + n.Value)); }
            set
            {
                string pair = (value ?? string.Empty).Split(';')[0];
                int index = pair.IndexOf('=');
                if (index > 0)
                    cookies[pair.Substring(0, index).Trim()] = pair.Substring(index + 1).Trim();
            }
        }

        public HtmlElement GetElementById(string id)
        {
            HtmlElement element;
            if (!elements.TryGetValue(id, out element))
                elements.Add(id, element = new HtmlElement(id));
            return element;
        }
    }
}
