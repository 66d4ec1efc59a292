// Stand-in for the Silverlight SDK controls that XAML reaches through the SDK namespace
// (http://schemas.microsoft.com/winfx/2006/xaml/presentation/sdk). WPF has these controls in
// PresentationFramework, which that namespace cannot name, so each is mapped to the WPF control of
// the same name; the DataGrid adds Silverlight's LoadingRowGroup and CellEditEnded events.
using System.Windows.Media;

namespace System.Windows.Controls.Sdk
{
    public class DataGrid : System.Windows.Controls.DataGrid
    {
        static DataGrid()
        {
            EventManager.RegisterClassHandler(typeof(GroupItem), FrameworkElement.LoadedEvent, new RoutedEventHandler(OnGroupItemLoaded));
        }

        /// <summary>
        /// Raised when the header of a group of rows is loaded; WPF shows each group in a GroupItem.
        /// </summary>
        public event EventHandler<DataGridRowGroupHeaderEventArgs> LoadingRowGroup;

        protected virtual void OnLoadingRowGroup(DataGridRowGroupHeaderEventArgs e)
        {
            EventHandler<DataGridRowGroupHeaderEventArgs> handler = LoadingRowGroup;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Raised once a cell edit has been committed or cancelled. WPF commits the value after
        /// CellEditEnding, so the event is raised from the dispatcher queue after that.
        /// </summary>
        public event EventHandler<DataGridCellEditEndedEventArgs> CellEditEnded;

        protected override void OnCellEditEnding(DataGridCellEditEndingEventArgs e)
        {
            base.OnCellEditEnding(e);
            if (e.Cancel)
                return;
            var args = new DataGridCellEditEndedEventArgs(e.Column, e.Row, e.EditAction);
            Dispatcher.BeginInvoke(new Action(() =>
            {
                EventHandler<DataGridCellEditEndedEventArgs> handler = CellEditEnded;
                if (handler != null)
                    handler(this, args);
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        private static void OnGroupItemLoaded(object sender, RoutedEventArgs e)
        {
            DependencyObject parent = (DependencyObject)sender;
            while (parent != null && !(parent is DataGrid))
                parent = VisualTreeHelper.GetParent(parent);
            if (parent != null)
                ((DataGrid)parent).OnLoadingRowGroup(new DataGridRowGroupHeaderEventArgs((GroupItem)sender));
        }
    }

    public class DataGridTextColumn : System.Windows.Controls.DataGridTextColumn { }
    public class DataGridCheckBoxColumn : System.Windows.Controls.DataGridCheckBoxColumn { }
    public class DataGridTemplateColumn : System.Windows.Controls.DataGridTemplateColumn { }
    public class TabControl : System.Windows.Controls.TabControl { }
    public class TabItem : System.Windows.Controls.TabItem { }
    public class DatePicker : System.Windows.Controls.DatePicker { }
    public class TreeView : System.Windows.Controls.TreeView { }
    public class HierarchicalDataTemplate : System.Windows.HierarchicalDataTemplate { }
}
