// Stand-in for the Silverlight System.Windows.Browser.HtmlElement (an element of the host page).
using System.Collections.Generic;

namespace System.Windows.Browser
{
    public class HtmlElement : ScriptObject
    {
        private readonly Dictionary<string, string> attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public HtmlElement(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }

        public string GetAttribute(string name)
        {
            string value;
            return attributes.TryGetValue(name, out value) ? value : null;
        }

        public void SetAttribute(string name, string value)
        {
            // Stored here only, while Silverlight writes it to the page's element.
            attributes[name] = value;
        }
    }
}
