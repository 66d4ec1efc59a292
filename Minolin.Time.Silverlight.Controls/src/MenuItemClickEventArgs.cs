using System;
using System.Windows.Controls;

namespace Minolin.Time.Silverlight.Controls
{
    /// <summary>
    /// The context-menu item that was clicked and the element (row, time line item or bar) whose
    /// menu it was.
    /// </summary>
    public class MenuItemClickEventArgs : EventArgs
    {
        public MenuItemClickEventArgs(MenuItem menuItem, object owner)
        {
            MenuItem = menuItem;
            Owner = owner;
        }

        public MenuItem MenuItem { get; private set; }
        public object Owner { get; private set; }
    }
}
