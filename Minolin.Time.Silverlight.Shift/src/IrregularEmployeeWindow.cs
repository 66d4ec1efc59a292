/*
 * Shows, adds and removes the irregular roster days of one employee through the shift service.
 * When a user is picked in the search control, prvUserID is set only if that user's work group is
 * an authorized group of the irregular shift type. Refresh then asks the service for that user's
 * days between the start and end dates, and the completion handler turns the reply into sorted
 * grid rows with IrregularRow.ToRows. The insert and delete completions share Saved, which shows
 * the server's error or, on success, calls Refresh so the grid shows the change. Each service call
 * shows the busy indicator, and its completion handler hides it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Minolin.Time.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.ShiftServiceReference;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Markup;

namespace Minolin.Time.Silverlight.Shift
{
    /// <summary>
    /// The window the main menu's employee scheduling item opens: the roster days of an employee
    /// of an irregular work group in a period, with adding a day (date, turn, duty or on call)
    /// and removing one.
    /// </summary>
    public partial class IrregularEmployeeWindow : ChildWindow
    {
        /// <summary>
        /// One client serves every call, and its completion events are hooked once in the
        /// constructor, so each reply reaches the handlers wired there.
        /// </summary>
        private ShiftServiceClient prvShiftClient = new ShiftServiceClient();
        /// <summary>
        /// Built once and used both as the turn combo's items and by ToRows, so the grid and the
        /// combo name each turn alike.
        /// </summary>
        private List<NameIDPair> prvTurns;
        /// <summary>
        /// Stays null while no qualifying user is chosen; Refresh then loads nothing and Add asks
        /// for content instead of sending.
        /// </summary>
        private int? prvUserID;

        public IrregularEmployeeWindow()
        {
            InitializeComponent();
            prvTurns = IrregularRow.GetTurns();
            uxTurnComboBox.ItemsSource = prvTurns;
            // The add date and the period start both default to today, and the end defaults to one
            // month later (opened on 10 March, the period runs to 10 April).
            uxStartDateBox.Value = uxDateBox.Value = DateTime.Today;
            uxEndDateBox.Value = DateTime.Today.AddMonths(1);
            prvShiftClient.GetIrregularEmployeesCompleted += prvShiftClient_GetIrregularEmployeesCompleted;
            // The generated event args throw from Result when the call failed, so Result is read
            // only when Error is null, and Saved then gets null.
            prvShiftClient.InsertIregularEmployeesCompleted += (s, e) => Saved(e.Error, e.Error == null ? e.Result : null);
            prvShiftClient.DeleteIrregularEmployeesCompleted += (s, e) => Saved(e.Error, e.Error == null ? e.Result : null);
        }

        /// <summary>
        /// A user outside every authorized irregular group gets null here, so the grid stays empty
        /// instead of showing another group's kind of roster.
        /// </summary>
        private void uxUserSearchControl_UserIDChanged(object sender, ResultEventArgs e)
        {
            // Only the people of an irregular work group have a roster.
            prvUserID = e.UserInfo != null && e.UserInfo.WorkGroupID.HasValue && GlobalData.AuthorizedWorkGroups
                .Any(n => n.WorkGroupID == e.UserInfo.WorkGroupID.Value && n.ShiftTypeID == IrregularRow.IrregularShiftTypeID) ? e.UserInfo.UserID : (int?)null;
            Refresh();
        }

        private void Refresh()
        {
            // Cleared before the checks so the previous user's or period's rows never stay on
            // screen, even when no request is sent.
            uxIrregularDataGrid.ItemsSource = null;
            if (prvUserID == null || uxStartDateBox.Value == null || uxEndDateBox.Value == null)
                return;
            uxBusyIndicator.Show(TextResource.Resources.LoadingData);
            prvShiftClient.GetIrregularEmployeesAsync(GlobalData.CurrentUser.Token, new ObservableCollection<int> { prvUserID.Value }, uxStartDateBox.Value.Value, uxEndDateBox.Value.Value);
        }

        private void prvShiftClient_GetIrregularEmployeesCompleted(object sender, GetIrregularEmployeesCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
                uxIrregularDataGrid.ItemsSource = IrregularRow.ToRows(e.Result, prvTurns);
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        /// <summary>
        /// result is null only when error is set, so IsSucceeded is read only after the error
        /// branch; a failure's text is looked up in the resources by the ErrorType's name.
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
            // Every field of the new day must be set; the status check box may be left
            // indeterminate, since Status takes a nullable value.
            if (prvUserID == null || uxDateBox.Value == null || uxTurnComboBox.SelectedIndex == -1)
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseEnterContent);
                return;
            }
            uxBusyIndicator.Show(TextResource.Resources.Inserting);
            // The date is cut to midnight with .Date, and the turn's LawID comes from the combo's
            // SelectedValue.
            prvShiftClient.InsertIregularEmployeesAsync(GlobalData.CurrentUser.Token, new ObservableCollection<Irregular>
            {
                new Irregular { ID = prvUserID.Value, Date = uxDateBox.Value.Value.Date, LawID = (int)uxTurnComboBox.SelectedValue, Status = uxStatusCheckBox.IsChecked }
            });
        }

        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            var row = uxIrregularDataGrid.SelectedItem as IrregularRow;
            if (row == null)
                return;
            uxBusyIndicator.Show(TextResource.Resources.Removing);
            // The row's own date is passed as both start and end, so the delete covers just that
            // one day of that employee.
            prvShiftClient.DeleteIrregularEmployeesAsync(GlobalData.CurrentUser.Token, new ObservableCollection<int> { row.Irregular.ID }, row.Irregular.Date, row.Irregular.Date);
        }

        private void uxCloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Closing reports true whether or not anything was changed.
            DialogResult = true;
        }
    }
}
