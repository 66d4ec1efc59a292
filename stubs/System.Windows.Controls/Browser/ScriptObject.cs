// Stand-in for the Silverlight System.Windows.Browser.ScriptObject (a DOM or script object of the
// host page). Without a browser, an object keeps the properties and attributes set on it.
using System.Collections.Generic;

namespace System.Windows.Browser
{
    public class ScriptObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public virtual object GetProperty(string name)
        {
            object value;
            return properties.TryGetValue(name, out value) ? value : null;
        }

        public virtual void SetProperty(string name, object value)
        {
            properties[name] = value;
        }

        /// <summary>
        /// Calls a script method of the object; with no script engine here there is none to run
        /// and nothing is returned.
        /// </summary>
        public virtual object Invoke(string name, params object[] args)
        {
            return null;
        }
    }
}
