/*
 * A Silverlight control that lists organizations in a grid, shows the selected organization's
 * positions as a tree, and opens edit and chart windows. Selecting a grid row rebuilds the tree.
 * Editing opens OrganizationChartWindow, and a true dialog result runs the refresh handler, which
 * reloads organization data asynchronously and empties the tree. The chart button opens
 * ShowChartWindow for the selected organization's position ID.
 */
#region

using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using System.Windows;
using System.Windows.Controls;
using Minolin.Time.TextResource;

#endregion

namespace Minolin.Time.Silverlight.Organization
{
    public partial class OrganizationChartList : UserControl
    {
        #region Constructor

        public OrganizationChartList()
        {
            InitializeComponent();

        }

        #endregion

        #region Private

        OrganizationServiceClient prvOrganizationClient = new OrganizationServiceClient();


        #endregion
        
        #region Click

        private void uxEditbutton_Click(object sender, RoutedEventArgs e)
        {
            if (uxOrganizationDataGrid.SelectedItems.Count > 0)
            {
                var organization = uxOrganizationDataGrid.SelectedItem as Minolin.Time.Silverlight.General.OrganizationServiceReference.Organization;
                var gridEditor = new OrganizationChartWindow(organization);
                gridEditor.Closed += (a, b) =>
                    {
                        if (gridEditor.DialogResult.Value)
                        {
                            // Reuses the refresh handler directly; it ignores its sender and event
                            // arguments, so passing nulls is fine.
                            uxRefreshButton_Click(null, null);
                        }
                    };
                gridEditor.Show();
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectOrganization);
            }
        }

        private void uxRefreshButton_Click(object sender, RoutedEventArgs e)
        {
            uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.LoadingData, 1);
            // Empties the tree before the reload starts, so positions from the previous data are
            // not shown while loading.
            uxPositionTreeView.ItemsSource = null;

            GlobalClass.AsynchroniousRefreshData(DataType.Organization, (a) =>
            {
                uxBusyIndicator.Hide();
                // The callback's argument is treated as an error indicator: any non-zero length
                // shows the fetch error message.
                if (a.Length != 0)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                }

                // After a reload the tree stays empty until the grid selection changes again.
                uxPositionTreeView.ItemsSource = null;
            
            });

        }

        private void uxOrganizationDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When the selection becomes empty, the tree keeps its previous items.
            if (uxOrganizationDataGrid.SelectedItems.Count > 0)
            {
                var selectItem = uxOrganizationDataGrid.SelectedItem as Minolin.Time.Silverlight.General.OrganizationServiceReference.Organization;
                // Builds the tree from the globally held authorized positions for the selected
                // organization's ID.
                uxPositionTreeView.ItemsSource = PositionTree.GetPositionTree(GlobalData.AuthorizedPositions, selectItem.OrganizationID);
            }
           
        }

        private void uxPositionTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue != null)
            {
                // The container can be null if no visual item has been generated for the selected
                // data item, so expansion is skipped then.
                var item = uxPositionTreeView.GetContainerFromItem(e.NewValue);
                if (item != null)
                {
                    item.IsExpanded = true;
                }
            }
        }

        private void uxChartButten_Click(object sender, RoutedEventArgs e)
        {
            var selectItem = uxOrganizationDataGrid.SelectedItem as Minolin.Time.Silverlight.General.OrganizationServiceReference.Organization;
            // Without a selection or a position ID, the click does nothing.
            if (selectItem != null && selectItem.PositionID.HasValue)
            {
                var chartForm = new ShowChartWindow(selectItem.PositionID.Value);
                chartForm.Show();
                
            }

           
        }

        #endregion
    }
}
