// Stand-in for the Silverlight System.Windows.Controls.HyperlinkButton: a button that opens
// NavigateUri from the host page, in the window TargetName names.
using System.Windows.Browser;
using System.Windows.Controls.Primitives;

namespace System.Windows.Controls
{
    public class HyperlinkButton : ButtonBase
    {
        public Uri NavigateUri { get; set; }
        public string TargetName { get; set; }

        protected override void OnClick()
        {
            base.OnClick();
            if (NavigateUri != null)
                HtmlPage.Window.Navigate(NavigateUri, TargetName ?? "_self");
        }
    }
}
