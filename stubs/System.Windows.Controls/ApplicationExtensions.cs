// Stand-in for the Silverlight Application members that WPF's Application lacks (RootVisual,
// IsRunningOutOfBrowser). The WPF host shows the root element in its main window, and it is a
// desktop program, never a page in a browser.
using System.Windows;

namespace System.Windows
{
    public static class SilverlightApplicationExtensions
    {
        extension(Application application)
        {
            /// <summary>
            /// The element the application shows; the main window's content.
            /// </summary>
            public UIElement RootVisual
            {
                get { return application.MainWindow == null ? null : application.MainWindow.Content as UIElement; }
                set
                {
                    if (application.MainWindow == null)
                        application.MainWindow = new Window();
                    application.MainWindow.Content = value;
                    application.MainWindow.Show();
                }
            }

            public bool IsRunningOutOfBrowser
            {
                get { return true; }
            }
        }
    }
}
