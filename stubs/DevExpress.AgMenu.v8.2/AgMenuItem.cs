// Stand-in for the DevExpress AgMenu v8.2 menu item: a WPF MenuItem (Header, nested items,
// IsEnabled, Visibility) whose Click the shell handles as an EventHandler.
using System;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.AgMenu
{
    public class AgMenuItem : MenuItem
    {
        public new event EventHandler Click;

        protected override void OnClick()
        {
            base.OnClick();
            EventHandler handler = Click;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
