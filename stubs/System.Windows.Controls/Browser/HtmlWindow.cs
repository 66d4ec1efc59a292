// Stand-in for the Silverlight System.Windows.Browser.HtmlWindow (the browser window of the host
// page). There is no browser or script engine here: navigation is handed to the system's handler
// for the address, and script is not evaluated.
using System.Diagnostics;

namespace System.Windows.Browser
{
    public class HtmlWindow : ScriptObject
    {
        public void Navigate(Uri navigateToUri, string target)
        {
            Process.Start(new ProcessStartInfo(navigateToUri.AbsoluteUri) { UseShellExecute = true });
        }

        public object Eval(string code)
        {
            return null;
        }
    }
}
