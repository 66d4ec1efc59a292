using System;

namespace Solmevel.Silverlight.Controls
{
    /// <summary>
    /// Names the item whose check mark changed in a CheckedComboBox.
    /// </summary>
    public class SelectedItemsChangedEventArgs : EventArgs
    {
        public SelectedItemsChangedEventArgs(object item)
        {
            Item = item;
        }

        public object Item { get; private set; }
    }
}
