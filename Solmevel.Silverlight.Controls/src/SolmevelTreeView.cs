using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;

namespace Solmevel.Silverlight.Controls
{
    public partial class SolmevelDataGrid : System.Windows.Controls.Sdk.DataGrid
    {
    }

    #region Grid:GroupHeader

    /// <summary>
    /// Arguments for the GroupHeaderRequest EventHandler
    /// <br/>The properties provided can be used to identify the group being created
    /// <br/>
    /// <br/>Use this data to allow the user to create customized headers without
    /// worrying about creating a new DataGrid class
    /// </summary>
    public class GroupHeaderRequestEventArgs : System.EventArgs
    {
        public GroupHeaderRequestEventArgs(System.Windows.Data.CollectionViewGroup view)
        {
            CollectionViewGroup = view;
        }
        public CollectionViewGroup CollectionViewGroup { get; private set; }
        public string HeaderText { get; set; }
    }

    public partial class SolmevelDataGrid
    {
        
        /// <summary>
        /// Used to build a custom header for the grouping data rows
        /// </summary>
        [System.ComponentModel.Category("Solmevel")]
        public event GroupHeaderRequestEventHnadler GroupHeaderRequest;

        public SolmevelDataGrid()
        {
            InitializeComponent();

            this.LoadingRowGroup += new System.EventHandler<DataGridRowGroupHeaderEventArgs>(SolmevelDataGrid_LoadingRowGroup);
        }

        void SolmevelDataGrid_LoadingRowGroup(object sender, DataGridRowGroupHeaderEventArgs e)
        {
            GroupHeaderRequestEventHnadler handler = GroupHeaderRequest;

            if (handler != null)
            {
                // DataContext of a group header is expected to be its CollectionViewGroup;
                // otherwise handlers receive null.
                GroupHeaderRequestEventArgs args = new GroupHeaderRequestEventArgs(e.RowGroupHeader.DataContext as CollectionViewGroup);
                handler(this, args);
                // Header text goes into Tag, so the group header template must bind to Tag to show
                // it. Headers are only set when a handler is attached.
                e.RowGroupHeader.Tag = args.HeaderText;
            }
        }
    }
    #endregion
}
