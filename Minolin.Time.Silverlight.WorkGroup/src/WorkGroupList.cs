/*
 * Shows the authorized work groups in a grid grouped by organization, each with a user count
 * fetched from the work group service. On load, a user-count request goes out, and its completion
 * handler joins the result with GlobalData.AuthorizedWorkGroups into prvWorkGroupGridSource, which
 * RefreshWorkGroupList wraps in a grouped PagedCollectionView for the grid. The add, edit and
 * remove handlers change both that grid list and the global list, and adjust calendar work group
 * counts, so the two lists stay in step without a reload. The refresh button reloads global data
 * first and only then requests user counts again. WorkGroupOrgan pairs a work group with an
 * organization and a start date.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Minolin.Time.Silverlight.Setting;
using System.Collections.ObjectModel;
using System.Windows.Data;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Solmevel.Silverlight;

namespace Minolin.Time.Silverlight.WorkGroup
{
    public partial class WorkGroupList : UserControl
    {
        #region Methods

        /// <summary>
        /// Completion handlers are attached once here, so each async call on the shared client
        /// raises its handler exactly once. Wizard mode collapses the edit, remove, setting,
        /// calendar and law buttons.
        /// </summary>
        public WorkGroupList(bool isWizardMode)
        {
            InitializeComponent();
            prvWorkGroupClient.RemoveWorkGroupCompleted += new EventHandler<RemoveWorkGroupCompletedEventArgs>(prvWorkGroupClient_RemoveWorkGroupCompleted);
            prvWorkGroupClient.GetWorkGroupUserCountCompleted += new EventHandler<GetWorkGroupUserCountCompletedEventArgs>(prvWorkGroupClient_GetWorkGroupUserCountCompleted);

            if (isWizardMode)
                uxEditButton.Visibility = uxRemoveButton.Visibility = uxSettingButton.Visibility = uxChangeCalendarButton.Visibility = uxChangeLawButton.Visibility = Visibility.Collapsed;
        }

        #endregion Methods

        #region Private

        /// <summary>
        /// Filled by the user-count completion handler; the add, edit and remove handlers change it
        /// in place, and RefreshWorkGroupList wraps it for the grid.
        /// </summary>
        private ObservableCollection<WorkGroupInfo> prvWorkGroupGridSource;
        /// <summary>
        /// One client is shared by the load, refresh and remove calls.
        /// </summary>
        private WorkGroupServiceClient prvWorkGroupClient = new WorkGroupServiceClient();

        #endregion Private

        #region Events

        private void prvWorkGroupClient_GetWorkGroupUserCountCompleted(object sender, GetWorkGroupUserCountCompletedEventArgs e)
        {
            // Hidden before the checks so the busy indicator also closes on the error paths.
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                // A single row with WorkGroupID -1 is treated as a fetch failure, and the grid is
                // left as it was.
                if (e.Result.Count == 1 && e.Result[0].WorkGroupID == -1)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                    return;
                }

                // This is an inner join on WorkGroupID. Authorized groups {1,2,3} with counts
                // {1:5, 3:0} give rows 1 (UserCount 5) and 3 (UserCount 0); group 2 is dropped.
                // The rows are new objects, separate from the global list, and ProfileStartDate is
                // not copied.
                prvWorkGroupGridSource = new ObservableCollection<WorkGroupInfo>(GlobalData.AuthorizedWorkGroups.
                    Join(e.Result, n => n.WorkGroupID, m => m.WorkGroupID, (n, m) => new WorkGroupInfo()
                    {
                        CalendarID = n.CalendarID,
                        CalendarStartDate = n.CalendarStartDate,
                        Description = n.Description,
                        OrganizationID = n.OrganizationID,
                        Status = n.Status,
                        UserCount = m.UserCount,
                        WorkGroupID = n.WorkGroupID,
                        WorkGroupName = n.WorkGroupName,
                        ShiftTypeID = n.ShiftTypeID
                    }).ToList());

                RefreshWorkGroupList();
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        private void prvWorkGroupClient_RemoveWorkGroupCompleted(object sender, RemoveWorkGroupCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                // On failure, the result's ErrorType name is used as the resource key for the
                // message.
                if (e.Result.IsSucceeded)
                {
                    // The user state is the grid row passed at removal, so Remove below finds the
                    // row by reference.
                    WorkGroupInfo group = e.UserState as WorkGroupInfo;

                    prvWorkGroupGridSource.Remove(group);
                    // Undoes the increment made on add. A group whose CalendarID matches no
                    // authorized calendar changes no count.
                    CalendarInfo calendar = GlobalData.AuthorizedCalendars.FirstOrDefault(n => n.CalendarID == group.CalendarID);
                    if (calendar != null)
                        calendar.WorkgroupCount--;

                    // The global entry is a different object from the grid row, so it is removed
                    // by ID.
                    GlobalData.AuthorizedWorkGroups.RemoveBy(n => n.WorkGroupID == group.WorkGroupID);
                }
                else
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
        }

        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            // A null argument opens the window for a new work group.
            WorkGroupWindow form = new WorkGroupWindow(null);
            form.Closed += (a, b) =>
                {
                    // DialogResult is nullable, and only an explicit true counts as saved.
                    if (form.DialogResult.HasValue && form.DialogResult.Value)
                    {
                        // Two separate objects are built from the same form data, one for the
                        // global list and one for the grid. Later edits must therefore update
                        // both, as the edit handler does. UserCount is left at its default.
                        GlobalData.AuthorizedWorkGroups.Add(new WorkGroupInfo()
                        {
                            CalendarID = form.WorkGroup.CalendarID,
                            CalendarStartDate = form.WorkGroup.CalendarStartDate,
                            Description = form.WorkGroup.Description,
                            OrganizationID = form.WorkGroup.OrganizationID,
                            Status = true,
                            WorkGroupID = form.WorkGroup.WorkGroupID,
                            WorkGroupName = form.WorkGroup.WorkGroupName,
                            ProfileStartDate = form.WorkGroup.ProfileStartDate,
                            ShiftTypeID = form.WorkGroup.ShiftTypeID
                        });

                        prvWorkGroupGridSource.Add(new WorkGroupInfo()
                        {
                            CalendarID = form.WorkGroup.CalendarID,
                            CalendarStartDate = form.WorkGroup.CalendarStartDate,
                            Description = form.WorkGroup.Description,
                            OrganizationID = form.WorkGroup.OrganizationID,
                            Status = true,
                            WorkGroupID = form.WorkGroup.WorkGroupID,
                            WorkGroupName = form.WorkGroup.WorkGroupName,
                            ProfileStartDate = form.WorkGroup.ProfileStartDate,
                            ShiftTypeID = form.WorkGroup.ShiftTypeID
                        });

                        // Increments the count on the calendar chosen in the form; this is the
                        // counterpart of the decrement in the remove handler.
                        GlobalData.AuthorizedCalendars.First(n => n.CalendarID == form.WorkGroup.CalendarID).WorkgroupCount++;

                        // The view is rebuilt so the new row appears under its organization's
                        // group.
                        RefreshWorkGroupList();
                    }
                };
            form.Show();
        }

        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxWorkGroupDataGrid.SelectedItem != null)
            {
                // The grid row itself is handed to the window.
                WorkGroupInfo group = uxWorkGroupDataGrid.SelectedItem as WorkGroupInfo;
                WorkGroupWindow form = new WorkGroupWindow(group);
                form.Closed += (a, b) =>
                    {
                        if (form.DialogResult.HasValue && form.DialogResult.Value)
                        {
                            // The row is looked up again by ID for each field. Status and
                            // UserCount are not touched.
                            prvWorkGroupGridSource.First(n => n.WorkGroupID == group.WorkGroupID).CalendarStartDate = form.WorkGroup.CalendarStartDate;
                            prvWorkGroupGridSource.First(n => n.WorkGroupID == group.WorkGroupID).Description = form.WorkGroup.Description;
                            prvWorkGroupGridSource.First(n => n.WorkGroupID == group.WorkGroupID).OrganizationID = form.WorkGroup.OrganizationID;
                            prvWorkGroupGridSource.First(n => n.WorkGroupID == group.WorkGroupID).WorkGroupName = form.WorkGroup.WorkGroupName;
                            prvWorkGroupGridSource.First(n => n.WorkGroupID == group.WorkGroupID).CalendarID = form.WorkGroup.CalendarID;
                            prvWorkGroupGridSource.First(n => n.WorkGroupID == group.WorkGroupID).ShiftTypeID = form.WorkGroup.ShiftTypeID;

                            // The same six fields are copied to the global entry, because it is a
                            // distinct object from the grid row.
                            GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == group.WorkGroupID).CalendarStartDate = form.WorkGroup.CalendarStartDate;
                            GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == group.WorkGroupID).Description = form.WorkGroup.Description;
                            GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == group.WorkGroupID).OrganizationID = form.WorkGroup.OrganizationID;
                            GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == group.WorkGroupID).WorkGroupName = form.WorkGroup.WorkGroupName;
                            GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == group.WorkGroupID).CalendarID = form.WorkGroup.CalendarID;
                            GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == group.WorkGroupID).ShiftTypeID = form.WorkGroup.ShiftTypeID;

                            // The view is rebuilt because a changed OrganizationID moves the row
                            // to another group.
                            RefreshWorkGroupList();
                        }
                    };
                form.Show();
            }
            else
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectWorkGroup);
        }

        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            // With no selection nothing happens; unlike edit, no message is shown.
            if (uxWorkGroupDataGrid.SelectedItem != null)
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ConfirmRemove, Minolin.Time.TextResource.Resources.Warning, MessageBoxButtons.YesNo, (r) =>
                    {
                        if (r == DialogResult.Yes)
                        {
                            uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Removing);

                            // The selection is read when the user answers Yes, not when the button
                            // was pressed.
                            WorkGroupInfo group = uxWorkGroupDataGrid.SelectedItem as WorkGroupInfo;

                            // The group is passed as user state so the completion handler can find
                            // the row to remove.
                            prvWorkGroupClient.RemoveWorkGroupAsync(GlobalData.CurrentUser.Token, group.WorkGroupID, group);
                        }
                    });
        }

        private void uxSettingButton_Click(object sender, RoutedEventArgs e)
        {
            // The window takes the data type as a byte.
            new SettingWindow((byte)DataType.WorkGroup).Show();
        }

        private void uxRefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // The grid is emptied while data reloads.
            uxWorkGroupDataGrid.ItemsSource = null;
            uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.LoadingData);

            // A non-empty result from the global refresh means a failure. On success the
            // user-count request follows, and its completion handler hides the indicator.
            GlobalClass.AsynchroniousRefreshData(DataType.WorkGroup | DataType.Organization | DataType.User | DataType.Calendar, (r) =>
                {
                    if (r.Length != 0)
                    {
                        SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                        uxBusyIndicator.Hide();
                    }
                    else
                        prvWorkGroupClient.GetWorkGroupUserCountAsync(GlobalData.CurrentUser.Token);
                });
        }

        private void uxWorkGroupDataGrid_GroupHeaderRequest(object sender, GroupHeaderRequestEventArgs e)
        {
            // The group name is the OrganizationID byte, because RefreshWorkGroupList groups on
            // that property. The organization must be in GlobalData.AuthorizedOrganizations for
            // First to succeed.
            byte organID = (byte)e.CollectionViewGroup.Name;
            Organization organ = GlobalData.AuthorizedOrganizations.First(n => n.OrganizationID == organID);
            e.HeaderText = GlobalData.XmlConverter.Convert(organ.OrganizationName, null, null, null).ToString();
        }
        #endregion Events

        private void RefreshWorkGroupList()
        {
            uxWorkGroupDataGrid.ItemsSource = null;
            // A fresh view is built on each call. The grouping property name must match the
            // WorkGroupInfo property that the header handler casts to byte.
            PagedCollectionView list = new PagedCollectionView(prvWorkGroupGridSource);
            list.GroupDescriptions.Add(new PropertyGroupDescription("OrganizationID"));
            uxWorkGroupDataGrid.ItemsSource = list;
        }

        private void uxChangeCalendarButton_Click(object sender, RoutedEventArgs e)
        {
            // The check uses SelectedItems, but only the single SelectedItem is acted on.
            if (uxWorkGroupDataGrid.SelectedItems.Count > 0)
            {
                WorkGroupInfo group = uxWorkGroupDataGrid.SelectedItem as WorkGroupInfo;

                CalendarChangeWindow form = new CalendarChangeWindow(group.WorkGroupID, group.OrganizationID);
                form.Closed += (s, ee) =>
                {
                    // This runs on any close, whatever the DialogResult. A null calendar clears
                    // the row's calendar, and only the grid row is changed.
                    WorkGroupCalendar calendar = form.GetAvailableCalendar;

                    if (calendar != null)
                    {
                        group.CalendarID = calendar.CalendarID;
                        group.CalendarStartDate = calendar.StartDate;
                    }
                    else
                    {
                        group.CalendarID = null;
                        group.CalendarStartDate = null;
                    }
                };
                form.Show();
            }
            else
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectWorkGroup);
        }

        private void uxChangeLawButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxWorkGroupDataGrid.SelectedItems.Count > 0)
            {
                WorkGroupInfo group = uxWorkGroupDataGrid.SelectedItem as WorkGroupInfo;

                // No follow-up runs after this window closes.
                LawChangeWindow form = new LawChangeWindow(group.WorkGroupID, group.OrganizationID);
                form.Show();
            }
            else
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectWorkGroup);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Skips the load while the user is logging off.
            if (!GlobalData.IsLoggingOff)
            {
                uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.LoadingData);
                // Unlike the refresh path, this call passes an extra true argument.
                prvWorkGroupClient.GetWorkGroupUserCountAsync(GlobalData.CurrentUser.Token, true);
            }
        }
    }

    /// <summary>
    /// Only StartDate is stored through the base class's GetValue/SetValue, under the key
    /// "StartDate". The other properties are plain auto-properties.
    /// </summary>
    public class WorkGroupOrgan : NotifyPropertyChangedBase
    {
        public int WorkGroupID { get; set; }

        public byte OrganizationID { get; set; }

        public DateTime? OldStartDate { get; set; }

        public int WorkGroupProfileID { get; set; }

        public DateTime? StartDate
        {
            get { return this.GetValue<DateTime?>("StartDate"); }
            set { this.SetValue("StartDate", value); }
        }
    }
}
