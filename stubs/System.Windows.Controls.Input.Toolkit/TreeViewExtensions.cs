// Stand-in for the Silverlight Toolkit System.Windows.Controls.TreeViewExtensions: finds the
// TreeViewItem that shows an item, and the item or tree that holds a TreeViewItem.
namespace System.Windows.Controls
{
    public static class TreeViewExtensions
    {
        public static TreeViewItem GetContainerFromItem(this TreeView view, object item)
        {
            // A null view is not checked here, while the toolkit throws ArgumentNullException for
            // it.
            return FindContainer(view, item);
        }

        private static TreeViewItem FindContainer(ItemsControl parent, object item)
        {
            var container = parent.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
            if (container != null)
                return container;
            foreach (object child in parent.Items)
            {
                var childContainer = parent.ItemContainerGenerator.ContainerFromItem(child) as ItemsControl;
                if (childContainer != null && (container = FindContainer(childContainer, item)) != null)
                    return container;
            }
            return null;
        }

        public static TreeViewItem GetParentTreeViewItem(this DependencyObject item)
        {
            return ItemsControl.ItemsControlFromItemContainer(item) as TreeViewItem;
        }

        public static TreeView GetParentTreeView(this DependencyObject item)
        {
            ItemsControl parent = ItemsControl.ItemsControlFromItemContainer(item);
            while (parent is TreeViewItem)
                parent = ItemsControl.ItemsControlFromItemContainer(parent);
            return parent as TreeView;
        }
    }
}
