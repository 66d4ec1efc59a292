// Stand-in for the Silverlight SDK DataGridRowGroupHeaderEventArgs; in WPF a group's header is
// its GroupItem, whose DataContext is the CollectionViewGroup.
namespace System.Windows.Controls
{
    public class DataGridRowGroupHeaderEventArgs : EventArgs
    {
        public DataGridRowGroupHeaderEventArgs(GroupItem rowGroupHeader)
        {
            RowGroupHeader = rowGroupHeader;
        }

        public GroupItem RowGroupHeader { get; private set; }
    }
}
