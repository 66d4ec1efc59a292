/*
 * Shows the calendars the user may manage, grouped by organization, and lets the user add, edit,
 * remove and reload them through a WCF-style async service client. Loaded copies
 * GlobalData.AuthorizedCalendars into a local collection, and RefreshCalendarList rebuilds the
 * grouped grid view from it. Selecting a row starts a GetCalendar call, and its handler stores the
 * full calendar in prvCalendar, which edit and remove then act on. Every change is written to both
 * GlobalData.AuthorizedCalendars and the local collection before the grid is rebuilt, so the two
 * lists stay in step without reloading.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Minolin.Time.Silverlight.Setting;
using Minolin.Time.TextResource;
using Calendar = Minolin.Time.Silverlight.General.WorkGroupServiceReference.Calendar;

namespace Minolin.Time.Silverlight.WorkGroup
{
    public partial class CalendarList : UserControl
    {
        /// <summary>
        /// Local copy of the authorized calendars that the grid's grouped view wraps; it is set on
        /// load and on reload, and add and remove change it in place.
        /// </summary>
        private ObservableCollection<CalendarInfo> prvCalendarInfoGridSource;
        private WorkGroupServiceClient prvWorkgroupService = new WorkGroupServiceClient();
        /// <summary>
        /// Full details of the selected calendar, or null when nothing has loaded or the last fetch
        /// failed; edit and remove refuse to run while it is null.
        /// </summary>
        private Calendar prvCalendar = null;

        /// <summary>
        /// In wizard mode the edit, setting and remove buttons are hidden, which leaves only add
        /// and refresh.
        /// </summary>
        public CalendarList(bool isWizardMode)
        {
            InitializeComponent();
            prvWorkgroupService.GetCalendarCompleted += prvWorkgroupService_GetCalendarCompleted;
            prvWorkgroupService.RemoveCalendarCompleted += prvWorkgroupService_RemoveCalendarCompleted;

            if (isWizardMode)
            {
                uxEditButton.Visibility = uxSettingButton.Visibility = uxRemoveButton.Visibility = Visibility.Collapsed;
            }
        }

        #region Token
        /// <summary>
        /// prvCalendar is cleared before the result is checked, so a failed fetch leaves nothing
        /// for edit or remove to work on; a CalendarID of -1 or -2 is read as a failure code rather
        /// than a real calendar.
        /// </summary>
        void prvWorkgroupService_GetCalendarCompleted(object sender, GetCalendarCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            prvCalendar = null;
            if (e.Error == null)
            {
                if (e.Result.CalendarID == -1)
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                else if (e.Result.CalendarID == -2)
                    SolmevelMessageBox.Show(TextResource.Resources.ItemNotFound);
                else
                {
                    prvCalendar = e.Result;
                    // The third argument to Year depends on the UI culture: 40 when it is "fa" and
                    // 100 otherwise.
                    this.uxCalendarDetailListBox.ItemsSource = new Year(GlobalData.HolidayTypes, prvCalendar, GlobalData.UICulture == "fa" ? 40 : 100);
                }
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        /// <summary>
        /// On success the removed calendar is dropped from the global and local lists by the ID in
        /// prvCalendar, which still holds the calendar that was sent for removal; on failure the
        /// ErrorType name is looked up as a resource key to find the message.
        /// </summary>
        void prvWorkgroupService_RemoveCalendarCompleted(object sender, RemoveCalendarCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    GlobalData.AuthorizedCalendars.RemoveBy(n => n.CalendarID == prvCalendar.CalendarID);
                    prvCalendarInfoGridSource.RemoveBy(n => n.CalendarID == prvCalendar.CalendarID);
                    RefreshCalendarList();
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
        }

        #endregion

        #region Events

        private void uxCalendarInfoDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An empty selection starts no fetch, so clearing the selection in RefreshCalendarList
            // does not call the service.
            if (this.uxCalendarInfoDataGrid.SelectedItems.Count > 0)
            {
                this.uxBusyIndicator.Show(TextResource.Resources.LoadingData, BusyIndicator.FadeType.DarkDoubleTrippleCircle);
                var selectedCalendarExtend = this.uxCalendarInfoDataGrid.SelectedItem as CalendarInfo;
                prvWorkgroupService.GetCalendarAsync(GlobalData.CurrentUser.Token, selectedCalendarExtend.CalendarID);
            }
        }

        private void uxCalendarInfoDataGrid_GroupHeaderRequest(object sender, GroupHeaderRequestEventArgs e)
        {
            // The grid is grouped by OrganizationID, so each group's Name is that ID boxed as a
            // byte; an organization named X with three calendars gets the header "X (3)", and a
            // group whose ID matches no authorized organization keeps its default header.
            var currOrg = GlobalData.AuthorizedOrganizations.FirstOrDefault(n => n.OrganizationID == (byte)e.CollectionViewGroup.Name);
            if (currOrg != null)
                e.HeaderText = string.Format("{0} ({1})",
                   GlobalData.XmlConverter.Convert(currOrg.OrganizationName, null, null, null), e.CollectionViewGroup.ItemCount);
        }

        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            // A null calendar opens the window for a new calendar, and false leaves it unlocked.
            var form = new CalendarWindow(null, false);
            form.Closed += (a, b) =>
            {
                if (form.DialogResult.HasValue && form.DialogResult.Value)
                {
                    //التصمیم یدوی که درنظر داریم که لیست
                    //جدیدا ایجاد شده به فهرست کالندرهای
                    //موردتاییدافزوده شود
                    GlobalData.AuthorizedCalendars.Add(new CalendarInfo()
                    {
                        CalendarID = form.Year.Calendar.CalendarID,
                        CalendarName = form.Year.Calendar.CalendarName,
                        CalendarYear = form.Year.Calendar.CalendarYear,
                        OrganizationID = form.Year.Calendar.OrganizationID
                    });
                    // A second, separate CalendarInfo goes into the local collection so the new
                    // row shows in the grid without a reload.
                    prvCalendarInfoGridSource.Add(new CalendarInfo()
                    {
                        CalendarID = form.Year.Calendar.CalendarID,
                        CalendarName = form.Year.Calendar.CalendarName,
                        CalendarYear = form.Year.Calendar.CalendarYear,
                        OrganizationID = form.Year.Calendar.OrganizationID
                    });
                    RefreshCalendarList();
                }

            };
            form.Show();
        }

        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.uxCalendarInfoDataGrid.SelectedItems.Count > 0 && prvCalendar != null)
            {
                // A calendar that work groups already use opens locked; the count comes from the
                // selected grid row, not from prvCalendar.
                bool lockCalendar = (this.uxCalendarInfoDataGrid.SelectedItem as CalendarInfo).WorkgroupCount > 0;
                var form = new CalendarWindow(prvCalendar, lockCalendar);
                form.Closed += (a, b) =>
                {
                    if (form.DialogResult.HasValue && form.DialogResult.Value)
                    {
                        //تصمیم یدوی که درنظر داریم که لیست
                        //کالندرهای تاییدشده ای که ویرایش شده اند
                        //آپدیت شوند
                        var matchInAuthorizedCalendars = GlobalData.AuthorizedCalendars.First(n => n.CalendarID == prvCalendar.CalendarID);
                        matchInAuthorizedCalendars.CalendarName = form.Year.Calendar.CalendarName;
                        matchInAuthorizedCalendars.OrganizationID = form.Year.Calendar.OrganizationID;
                        matchInAuthorizedCalendars.CalendarYear = form.Year.Calendar.CalendarYear;
                        prvCalendar = form.Year.Calendar;
                        // The window's edited Year becomes the detail list's source directly, so
                        // no new GetCalendar call is needed.
                        this.uxCalendarDetailListBox.ItemsSource = form.Year;
                        RefreshCalendarList();
                    }
                };
                form.Show();
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectCalendar);
        }

        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvCalendar != null)
            {
                // Removal is offered only for calendars that no work group uses; the ID sent to
                // the service is read from prvCalendar when the user answers Yes.
                if (prvCalendar.WorkgroupCount == 0)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ConfirmRemove, TextResource.Resources.Warning, MessageBoxButtons.YesNo, new Action<DialogResult>((r) =>
                    {
                        if (r == DialogResult.Yes)
                        {
                            this.uxBusyIndicator.Show(TextResource.Resources.Removing, BusyIndicator.FadeType.DarkDoubleTrippleCircle);
                            prvWorkgroupService.RemoveCalendarAsync(GlobalData.CurrentUser.Token, prvCalendar.CalendarID);
                        }
                    }));
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.NotRemovedDueToUsed);
                }
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectCalendar);
        }

        private void uxSettingButton_Click(object sender, RoutedEventArgs e)
        {
            var s = new SettingWindow((byte)SettingID.WorkGroupCalendarSetting);
            s.Show();
        }

        private void uxRefreshButton_Click(object sender, RoutedEventArgs e)
        {
            this.uxBusyIndicator.Show(TextResource.Resources.LoadingData, BusyIndicator.FadeType.DarkDoubleTrippleCircle);
            // Clearing the grid source first keeps stale rows from showing while the reload runs.
            this.uxCalendarInfoDataGrid.ItemsSource = null;
            GlobalClass.AsynchroniousRefreshData(DataType.AuthorizedCalendar, (results) =>
            {
                this.uxBusyIndicator.Hide();
                // A non-empty results array is treated as a failed reload, and the grid then stays
                // empty.
                if (results.Length != 0)
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                else
                {
                    // A successful reload discards the selected calendar and its details, since
                    // they may no longer match the fresh list.
                    prvCalendar = null;
                    this.uxCalendarDetailListBox.ItemsSource = null;
                    prvCalendarInfoGridSource = GlobalData.AuthorizedCalendars.ToObservableCollection();
                    RefreshCalendarList();
                }
            });
        }
        #endregion

        private void RefreshCalendarList()
        {
            // A new grouped view is built on each call rather than the old one being refreshed,
            // and the selection is then cleared so no row stays selected.
            var pcv = new PagedCollectionView(prvCalendarInfoGridSource);
            pcv.GroupDescriptions.Add(new PropertyGroupDescription("OrganizationID"));
            this.uxCalendarInfoDataGrid.ItemsSource = pcv;
            this.uxCalendarInfoDataGrid.SelectedIndex = -1;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Nothing is loaded while the user is logging off.
            if (!GlobalData.IsLoggingOff)
            {
                prvCalendarInfoGridSource = GlobalData.AuthorizedCalendars.ToObservableCollection();
                RefreshCalendarList();
            }
        }
    }
}
