// Stand-in for the Silverlight System.Windows.NotificationWindow (an out-of-browser toast); a small
// borderless WPF window shows the content for the given time.
using System.Windows.Threading;

namespace System.Windows
{
    public sealed class NotificationWindow
    {
        private Window window;

        public double Width { get; set; }
        public double Height { get; set; }
        public FrameworkElement Content { get; set; }

        public void Show(int durationInMilliseconds)
        {
            window = new Window { Content = Content, Width = Width > 0 ? Width : 400, Height = Height > 0 ? Height : 100, WindowStyle = WindowStyle.None, Topmost = true, ShowActivated = false };
            window.Show();
            var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(durationInMilliseconds) };
            timer.Tick += (s, e) => { timer.Stop(); Close(); };
            timer.Start();
        }

        public void Close()
        {
            if (window != null)
                window.Close();
            window = null;
        }
    }
}
