// Stand-in for the Silverlight System.Windows.Browser.HtmlPage (access to the hosting page).
namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        private static readonly HtmlDocument document = new HtmlDocument();
        private static readonly HtmlWindow window = new HtmlWindow();

        public static HtmlDocument Document
        {
            get { return document; }
        }

        public static HtmlWindow Window
        {
            get { return window; }
        }
    }
}
