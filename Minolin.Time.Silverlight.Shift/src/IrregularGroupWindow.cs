/*
 * Shows, adds and removes the roster days of one irregular work group through the shift service.
 * The work group combo lists only authorized groups of the irregular shift type, and choosing one
 * sets prvWorkGroupID and reloads. Refresh asks for the group's days between the start and end
 * dates, and the completion handler fills the grid with IrregularRow.ToRows. Inserts and deletes
 * both end in Saved, which reports the error or reloads the grid. Every service call is bracketed
 * by showing the busy indicator and hiding it in its completion handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.ShiftServiceReference;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Markup;

namespace Minolin.Time.Silverlight.Shift
{
    /// <summary>
    /// The window the main menu's irregular group scheduling item opens: the roster days of an
    /// irregular work group in a period, with adding a day (date, turn, duty or on call) and
    /// removing one.
    /// </summary>
    public partial class IrregularGroupWindow : ChildWindow
    {
        /// <summary>
        /// The completion events of this single client are hooked once in the constructor, and all
        /// calls from this window go through it.
        /// </summary>
        private ShiftServiceClient prvShiftClient = new ShiftServiceClient();
        /// <summary>
        /// The same turn list fills the turn combo and names each grid row's turn in ToRows.
        /// </summary>
        private List<NameIDPair> prvTurns;
        /// <summary>
        /// Null until a group is chosen in the combo; Refresh skips loading and Add refuses while
        /// it is null.
        /// </summary>
        private int? prvWorkGroupID;

        public IrregularGroupWindow()
        {
            InitializeComponent();
            prvTurns = IrregularRow.GetTurns();
            uxTurnComboBox.ItemsSource = prvTurns;
            // The filter keeps the group list to irregular groups only, so every group chosen here
            // can have day-by-day roster rows.
            uxWorkGroupComboBox.ItemsSource = GlobalData.AuthorizedWorkGroups.Where(n => n.ShiftTypeID == IrregularRow.IrregularShiftTypeID).ToList();
            // Today is the default add date and period start, and the end is one month ahead (15
            // June gives 15 July).
            uxStartDateBox.Value = uxDateBox.Value = DateTime.Today;
            uxEndDateBox.Value = DateTime.Today.AddMonths(1);
            prvShiftClient.GetIrregularGroupsCompleted += prvShiftClient_GetIrregularGroupsCompleted;
            // Result is read only on success because the generated args throw from it after a
            // failed call; Saved receives null then.
            prvShiftClient.InsertIregularGroupsCompleted += (s, e) => Saved(e.Error, e.Error == null ? e.Result : null);
            prvShiftClient.DeleteIrregularGroupsCompleted += (s, e) => Saved(e.Error, e.Error == null ? e.Result : null);
        }

        private void uxWorkGroupComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var workGroup = uxWorkGroupComboBox.SelectedItem as General.WorkGroupServiceReference.WorkGroupInfo;
            // A cleared selection sets null, and Refresh then just empties the grid.
            prvWorkGroupID = workGroup == null ? (int?)null : workGroup.WorkGroupID;
            Refresh();
        }

        private void Refresh()
        {
            // Emptied up front so no rows of an earlier group or period remain when the request is
            // skipped or fails.
            uxIrregularDataGrid.ItemsSource = null;
            if (prvWorkGroupID == null || uxStartDateBox.Value == null || uxEndDateBox.Value == null)
                return;
            uxBusyIndicator.Show(TextResource.Resources.LoadingData);
            prvShiftClient.GetIrregularGroupsAsync(GlobalData.CurrentUser.Token, new ObservableCollection<int> { prvWorkGroupID.Value }, uxStartDateBox.Value.Value, uxEndDateBox.Value.Value);
        }

        private void prvShiftClient_GetIrregularGroupsCompleted(object sender, GetIrregularGroupsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
                uxIrregularDataGrid.ItemsSource = IrregularRow.ToRows(e.Result, prvTurns);
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        /// <summary>
        /// Reached only from the insert and delete completions; on success it reloads the grid with
        /// Refresh, and an error type is shown by looking up its name in the resources.
        /// </summary>
        private void Saved(Exception error, General.ShiftServiceReference.Result result)
        {
            uxBusyIndicator.Hide();
            if (error != null)
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            else if (!result.IsSucceeded)
                SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(result.ErrorType.ToString()));
            else
                Refresh();
        }

        private void uxRefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Refresh();
        }

        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            // A group, a date and a turn are required; the duty or on-call box may stay
            // indeterminate.
            if (prvWorkGroupID == null || uxDateBox.Value == null || uxTurnComboBox.SelectedIndex == -1)
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseEnterContent);
                return;
            }
            uxBusyIndicator.Show(TextResource.Resources.Inserting);
            prvShiftClient.InsertIregularGroupsAsync(GlobalData.CurrentUser.Token, new ObservableCollection<Irregular>
            {
                new Irregular { ID = prvWorkGroupID.Value, Date = uxDateBox.Value.Value.Date, LawID = (int)uxTurnComboBox.SelectedValue, Status = uxStatusCheckBox.IsChecked }
            });
        }

        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            var row = uxIrregularDataGrid.SelectedItem as IrregularRow;
            if (row == null)
                return;
            uxBusyIndicator.Show(TextResource.Resources.Removing);
            // The start and end are both the row's date, so only that single day of the group is
            // deleted.
            prvShiftClient.DeleteIrregularGroupsAsync(GlobalData.CurrentUser.Token, new ObservableCollection<int> { row.Irregular.ID }, row.Irregular.Date, row.Irregular.Date);
        }

        private void uxCloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Always closes with true, even when nothing was saved.
            DialogResult = true;
        }
    }
}
