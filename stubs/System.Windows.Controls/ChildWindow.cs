// Stand-in for the Silverlight SDK System.Windows.Controls.ChildWindow (a modal dialog drawn over
// the application). In the WPF host it is shown in a window of its own; setting DialogResult closes
// it, as in Silverlight.
using System.ComponentModel;
using System.Windows.Data;

namespace System.Windows.Controls
{
    public class ChildWindow : ContentControl
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(object), typeof(ChildWindow));
        public static readonly DependencyProperty HasCloseButtonProperty = DependencyProperty.Register("HasCloseButton", typeof(bool), typeof(ChildWindow), new PropertyMetadata(true));

        private Window host;
        private bool? dialogResult;

        public event EventHandler Closed;
        public event EventHandler<CancelEventArgs> Closing;

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public bool HasCloseButton
        {
            get { return (bool)GetValue(HasCloseButtonProperty); }
            set { SetValue(HasCloseButtonProperty, value); }
        }

        public bool? DialogResult
        {
            get { return dialogResult; }
            set
            {
                dialogResult = value;
                Close();
            }
        }

        public void Show()
        {
            if (host != null)
                return;
            host = new Window { Content = this, SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterOwner, ShowInTaskbar = false };
            host.SetBinding(Window.TitleProperty, new Binding("Title") { Source = this });
            if (Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow.IsVisible)
                host.Owner = Application.Current.MainWindow;
            host.Closing += (s, e) => OnClosing(e);
            host.Closed += (s, e) =>
            {
                host.Content = null;
                host = null;
                OnClosed(EventArgs.Empty);
            };
            // Window.Show leaves the main window usable, while the Silverlight ChildWindow covers
            // the application with an overlay that blocks input until it closes.
            host.Show();
        }

        public void Close()
        {
            if (host != null)
                host.Close();
        }

        protected virtual void OnClosing(CancelEventArgs e)
        {
            EventHandler<CancelEventArgs> handler = Closing;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnClosed(EventArgs e)
        {
            EventHandler handler = Closed;
            if (handler != null)
                handler(this, e);
        }
    }
}
