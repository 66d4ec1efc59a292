// Stand-in for the Silverlight Application members that WPF's Application lacks: the
// UnhandledException event (ApplicationUnhandledExceptionEventArgs), raised here from WPF's
// DispatcherUnhandledException, and the out-of-browser update check (CheckAndDownloadUpdateAsync,
// CheckAndDownloadUpdateCompleted). The WPF host is installed as a desktop program, not downloaded
// from a XAP origin, so the check finds no update. C# has no extension events: the handlers are
// delegate-typed extension properties, so += and -= keep their Silverlight form. One Application
// runs per process, so the handlers are kept once.
using System.Windows.Threading;

namespace System.Windows
{
    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; set; }

        public bool Handled { get; set; }
    }

    public class CheckAndDownloadUpdateCompletedEventArgs : EventArgs
    {
        public CheckAndDownloadUpdateCompletedEventArgs(bool updateAvailable, Exception error)
        {
            UpdateAvailable = updateAvailable;
            Error = error;
        }

        public bool UpdateAvailable { get; private set; }

        public Exception Error { get; private set; }
    }

    public delegate void CheckAndDownloadUpdateCompletedEventHandler(object sender, CheckAndDownloadUpdateCompletedEventArgs e);

    public static class SilverlightApplicationEvents
    {
        private static EventHandler<ApplicationUnhandledExceptionEventArgs> unhandledException;
        private static CheckAndDownloadUpdateCompletedEventHandler checkAndDownloadUpdateCompleted;
        private static bool dispatcherHooked;

        extension(Application application)
        {
            public EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException
            {
                get { return unhandledException; }
                set
                {
                    unhandledException = value;
                    if (!dispatcherHooked)
                    {
                        dispatcherHooked = true;
                        application.DispatcherUnhandledException += OnDispatcherUnhandledException;
                    }
                }
            }

            public CheckAndDownloadUpdateCompletedEventHandler CheckAndDownloadUpdateCompleted
            {
                get { return checkAndDownloadUpdateCompleted; }
                set { checkAndDownloadUpdateCompleted = value; }
            }

            public void CheckAndDownloadUpdateAsync()
            {
                application.Dispatcher.BeginInvoke(new Action(() =>
                {
                    CheckAndDownloadUpdateCompletedEventHandler handler = checkAndDownloadUpdateCompleted;
                    if (handler != null)
                        handler(application, new CheckAndDownloadUpdateCompletedEventArgs(false, null));
                }));
            }
        }

        private static void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            EventHandler<ApplicationUnhandledExceptionEventArgs> handler = unhandledException;
            if (handler == null)
                return;
            ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs(e.Exception, e.Handled);
            handler(sender, args);
            e.Handled = args.Handled;
        }
    }
}
