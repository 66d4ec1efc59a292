/*
 * Shows one employee's monthly attendance and work shifts as day rows in a shift control, with a
 * search panel for picking other employees. The user whose data is shown can come from the
 * logged-in account on load, a row picked from the search results, or the month buttons. Each of
 * these sets prvStartDate and prvEndDate through CalculateMonthStartDate and then starts a chain
 * of three asynchronous calls: traffic user, then month requests, then shift items, with the user
 * ID carried along as UserState. The last handler totals the day data and draws the bars,
 * timelines and request tooltips. The prvTrafficExtend view model is also the DataContext, and its
 * PropertyChanged handler filters the office and work group lists whenever the organization
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Localization;
using Solmevel.Silverlight.Markup;
using Minolin.Time.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.TrafficServiceReference;
using Minolin.Time.TextResource;
using FVisibility = System.Windows.Visibility;
using ToolTip = Minolin.Time.Silverlight.Controls.ToolTip;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.Request;
using RequestServiceReference = Minolin.Time.Silverlight.General.RequestServiceReference;

namespace Minolin.Time.Silverlight.Traffic
{
    public partial class TrafficList : UserControl
    {
        #region Fields

        /// <summary>
        /// View model shared by every handler and bound as DataContext. It is created only in the
        /// first Loaded call, so each button and service handler assumes Loaded has already run.
        /// </summary>
        private TrafficExtend prvTrafficExtend;
        /// <summary>
        /// A single client for the whole control. Its Completed handlers are attached once in the
        /// constructor, so each response of a given kind reaches the same handler.
        /// </summary>
        private TrafficServiceClient prvTrafficClient = new TrafficServiceClient();
        /// <summary>
        /// Start and end of the date range sent to the request and shift-item services. Only
        /// CalculateMonthStartDate writes these two fields.
        /// </summary>
        private DateTime prvStartDate;
        private DateTime prvEndDate;
        /// <summary>
        /// Start of the organization's current month, saved when CalculateMonthStartDate runs with
        /// a null state. Next-month navigation compares against it to stop at the present month.
        /// </summary>
        private DateTime prvCurrentMonth;
        /// <summary>
        /// First day of the current Shamsi year as a DateTime, set in the same null-state call. It
        /// is the lower bound for Previous when AccessTrafficTypeID is 2.
        /// </summary>
        private DateTime prvCurrentYear;
        /// <summary>
        /// Makes the setup in Loaded run only once, even if the control raises Loaded again.
        /// </summary>
        private bool prvIsLoaded;
        private bool prvIsSelf;
        /// <summary>
        /// Traffic type ID to display name, used to label timeline ends. The indexer throws
        /// KeyNotFoundException for an ID that is not in the resource list.
        /// </summary>
        private Dictionary<int, string> prvTrafficTypes;
        /// <summary>
        /// ID of the user last loaded from the logged-in account or a grid selection. It is read
        /// only when the row header is double-clicked by a user whose role is not 1.
        /// </summary>
        private int prvUserID;
        private Silverlight.General.RequestServiceReference.RequestServiceClient prvRequestClient = new RequestServiceReference.RequestServiceClient();

        #endregion

        #region Constructors

        /// <summary>
        /// When isSelf is true, the logged-in user's own month loads on first Loaded whatever the
        /// role. Otherwise only role 1 gets an automatic load.
        /// </summary>
        public TrafficList(bool isSelf)
        {
            InitializeComponent();
            // ToDictionary throws on a duplicate ID, so the TrafficTypes resource must hold unique
            // IDs.
            prvTrafficTypes = ResourceUtility.CreateNameIDPair(this, "TrafficTypes", 0).OrderBy(n => n.ID).ToDictionary(n => n.ID, n => n.Name);

            this.prvIsSelf = isSelf;
            // These subscriptions form the loading chain. GetTrafficUserCompleted calls the
            // request service, whose handler calls GetTrafficShiftItems. GetTrafficUsersCompleted
            // only fills the search results.
            prvTrafficClient.GetTrafficUsersCompleted += prvTrafficClient_GetTrafficUsersCompleted;
            prvTrafficClient.GetTrafficShiftItemsCompleted += prvTrafficClient_GetTrafficShiftItemsCompleted;
            prvTrafficClient.GetTrafficUserCompleted += prvTrafficClient_GetTrafficUserCompleted;
            prvRequestClient.GetMonthRequestsByCategoryCompleted += PrvRequestClient_GetMonthRequestsByCategoryCompleted;
            // The day status names come as one slash-separated string and are split into an array
            // for the converter.
            DayStatusConverter.DayStatuses = GlobalClass.GetDayStatuses().Split('/');
        }
        #endregion

        #region Event Handling

        /// <summary>
        /// One-time setup, skipped while logging off. The view model must exist before
        /// CalculateMonthStartDate runs, because that method sets the view model's button flags.
        /// </summary>
        private void MinolinUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!GlobalData.IsLoggingOff)
            {
                if (!prvIsLoaded)
                {
                    prvTrafficExtend = new TrafficExtend();
                    prvTrafficExtend.PropertyChanged += prvTrafficeExtend_PropertyChanged;
                    prvStartDate = DateTime.Today;
                    // For role 1 or a self view, the current month of the logged-in user loads at
                    // once. Other roles see nothing until they search and pick a row.
                    if (GlobalData.CurrentUser.RoleID == 1 || prvIsSelf)
                    {
                        // A null state selects the current month and resets the Previous, Current
                        // and Next button flags.
                        CalculateMonthStartDate(GlobalData.CurrentUser.EmploymentStartDate.Value, null);

                        uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
                        prvUserID = GlobalData.CurrentUser.UserID;
                        // The last argument is the UserState. Every handler in the chain reads it
                        // back as the user ID.
                        prvTrafficClient.GetTrafficUserAsync(GlobalData.CurrentUser.Token, GlobalData.CurrentUser.UserID, prvEndDate, GlobalData.CurrentUser.UserID);
                    }
                    prvTrafficExtend.IsSelf = prvIsSelf;
                    // Builds the position tree from the authorized positions, with each name
                    // passed through XmlConverter, and hands it the current user's PositionID.
                    prvTrafficExtend.FilteredPositions = PositionTree.GetPositionTree(GlobalData.AuthorizedPositions.Select(n => new Position() { Level = n.Level, ParentID = n.ParentID, PositionID = n.PositionID, PositionName = GlobalData.XmlConverter.Convert(n.PositionName) }).ToObservableCollection(), GlobalData.CurrentUser.PositionID);

                    // OrganizationID is set after the PropertyChanged subscription, so the handler
                    // below fills the office and work group lists for the first authorized
                    // organization. AuthorizedOrganizations must hold at least one entry.
                    DataContext = prvTrafficExtend;
                    prvTrafficExtend.OrganizationID = GlobalData.AuthorizedOrganizations[0].OrganizationID;
                    prvIsLoaded = true;
                }
            }



        }
        /// <summary>
        /// Drives the cascading search filters. A new organization clears office and work group and
        /// rebuilds the lists that the role allows: role 4 gets both, role 3 only offices, and
        /// every other role only work groups. When a list has exactly one entry, it is preselected.
        /// Changing the office or work group clears the shown users, day infos and shift rows, so
        /// no data from the old filter stays on screen.
        /// </summary>
        private void prvTrafficeExtend_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var prt = sender as TrafficExtend;
            if (e.PropertyName == "OrganizationID")
            {
                prt.FilteredOffices = null;
                prt.FilteredWorkGroups = null;
                prt.WorkGroupID = null;
                prt.OfficeID = null;
                if (prt.OrganizationID != null)
                {
                    if (GlobalData.CurrentUser.RoleID == 4)
                    {
                        // Keeps offices whose zone belongs to the chosen organization. Example:
                        // with zone A in organization 5 and zone B in organization 7, choosing 5
                        // keeps only offices in zone A.
                        prt.FilteredOffices = GlobalData.AuthorizedOffices.Where(n => GlobalData.AuthorizedZones.Any(m => m.OrganizationID == prt.OrganizationID && m.ZoneID == n.ZoneID)).ToList();
                        if (prt.FilteredOffices.Count == 1)
                            prt.OfficeID = prt.FilteredOffices[0].OfficeID;

                        prt.FilteredWorkGroups = GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == prt.OrganizationID).ToList();
                        if (prt.FilteredWorkGroups.Count == 1)
                            prt.WorkGroupID = prt.FilteredWorkGroups[0].WorkGroupID;
                    }
                    else if (GlobalData.CurrentUser.RoleID == 3)
                    {
                        prt.FilteredOffices = GlobalData.AuthorizedOffices.Where(n => GlobalData.AuthorizedZones.Any(m => m.OrganizationID == prt.OrganizationID && m.ZoneID == n.ZoneID)).ToList();
                        if (prt.FilteredOffices.Count == 1)
                            prt.OfficeID = prt.FilteredOffices[0].OfficeID;

                    }
                    else
                    {
                        prt.FilteredWorkGroups = GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == prt.OrganizationID).ToList();
                        if (prt.FilteredWorkGroups.Count == 1)
                            prt.WorkGroupID = prt.FilteredWorkGroups[0].WorkGroupID;
                    }
                }

            }
            else if (e.PropertyName == "WorkGroupID")
            {
                prt.TrafficUsers = null;
                prt.DayInfos = null;
                uxShiftControl.RemoveAll();
            }
            else if (e.PropertyName == "OfficeID")
            {
                prt.TrafficUsers = null;
                prt.DayInfos = null;
                uxShiftControl.RemoveAll();
            }
        }

        /// <summary>
        /// Second step of the chain. On success it stores the month's requests and asks for shift
        /// items for the same user and range. The busy indicator stays shown until the shift items
        /// arrive. On error the indicator is hidden and the chain stops.
        /// </summary>
        private void PrvRequestClient_GetMonthRequestsByCategoryCompleted(object sender, RequestServiceReference.GetMonthRequestsByCategoryCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // UserState is the user ID that GetMonthRequestsByCategoryAsync received as its
                // last argument.
                int userid = Convert.ToInt32(e.UserState);
                // A result whose first entry has RequestID -1 is treated like an empty result.
                // Requests then becomes null, and FillShiftControl attaches no tooltips.
                if (e.Result.Count > 0 && e.Result[0].RequestID != -1)
                    prvTrafficExtend.Requests = e.Result;
                else
                    prvTrafficExtend.Requests = null;

                prvTrafficClient.GetTrafficShiftItemsAsync(GlobalData.CurrentUser.Token, userid, prvStartDate, prvEndDate);
            }
            else
            {
                uxBusyIndicator.Hide();
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }
        /// <summary>
        /// Last step of the chain. The indicator is hidden first, on both paths. The per-day values
        /// are then summed into the selected user's monthly totals, so SelectedTrafficUser must be
        /// set by now.
        /// </summary>
        private void prvTrafficClient_GetTrafficShiftItemsCompleted(object sender, GetTrafficShiftItemsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                prvTrafficExtend.DayInfos = e.Result.DayInfos;
                prvTrafficExtend.ShiftItems = e.Result.ShiftItems;

                prvTrafficExtend.SelectedTrafficUser.TotalMonthLackWork = e.Result.DayInfos.Sum(n => n.TotalLackWork);
                prvTrafficExtend.SelectedTrafficUser.TotalMonthOverWork = e.Result.DayInfos.Sum(n => n.TotalOverWork);
                prvTrafficExtend.SelectedTrafficUser.TotalMonthVacation = e.Result.DayInfos.Sum(n => n.DailyVacation);
                prvTrafficExtend.SelectedTrafficUser.TotalMonthMission = e.Result.DayInfos.Sum(n => n.DailyMission);
                prvTrafficExtend.SelectedTrafficUser.TotalMedicalVacation = e.Result.DayInfos.Sum(n => n.MedicalVacation);
                // Counts days by StatusID: 1 goes to IncompleteTrafficCount and 4 to AbsenceCount.
                prvTrafficExtend.SelectedTrafficUser.IncompleteTrafficCount = e.Result.DayInfos.Count(n => n.StatusID == 1);
                prvTrafficExtend.SelectedTrafficUser.AbsenceCount = e.Result.DayInfos.Count(n => n.StatusID == 4);

                FillShiftControl(e.Result.ShiftItems);
                return;
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError + " (Message: " + e.Error.Message + " Trace:" + e.Error.StackTrace);
        }

        /// <summary>
        /// First step of the chain. A UserID of -1 in the result means the fetch failed, and the
        /// chain stops. Without a loaded user list, as in the self view, the selected user is
        /// created on first load; later loads refresh only its date and vacation fields. With a
        /// list, the entry whose ID equals UserState is overwritten.
        /// </summary>
        private void prvTrafficClient_GetTrafficUserCompleted(object sender, GetTrafficUserCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.UserID == -1)
                {
                    uxBusyIndicator.Hide();
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                    return;
                }
                int state = Convert.ToInt32(e.UserState);
                if (prvTrafficExtend.TrafficUsers == null || prvTrafficExtend.TrafficUsers.Count == 0)
                {
                    if (prvTrafficExtend.SelectedTrafficUser == null)
                    {
                        prvTrafficExtend.SelectedTrafficUser = new TrafficUserExtend
                        {
                            FirstName = e.Result.FirstName,
                            LastName = e.Result.LastName,
                            OfficeID = e.Result.OfficeID,
                            PersonelCode = e.Result.PersonelCode,
                            ThumbImage = e.Result.ThumbImage,
                            UserID = e.Result.UserID,
                            WorkGroupID = e.Result.WorkGroupID,
                            EmploymentStartDate = e.Result.EmploymentStartDate,
                            RemainingVacation = e.Result.RemainingVacation,
                            RemainingVacationToYearEnd = e.Result.RemainingVacationToYearEnd,
                            HasInvalidProcess = e.Result.HasInvalidProcess,
                            RemainingSavedVacation = e.Result.RemainingSavedVacation
                        };
                    }
                    else
                    {
                        prvTrafficExtend.SelectedTrafficUser.EmploymentStartDate = e.Result.EmploymentStartDate;
                        prvTrafficExtend.SelectedTrafficUser.RemainingVacation = e.Result.RemainingVacation;
                        prvTrafficExtend.SelectedTrafficUser.RemainingVacationToYearEnd = e.Result.RemainingVacationToYearEnd;
                        prvTrafficExtend.SelectedTrafficUser.HasInvalidProcess = e.Result.HasInvalidProcess;
                        prvTrafficExtend.SelectedTrafficUser.RemainingSavedVacation = e.Result.RemainingSavedVacation;
                    }
                }
                else
                {
                    // First throws if no entry in the list has that user ID.
                    TrafficUserExtend user = prvTrafficExtend.TrafficUsers.First(n => n.UserID == state);
                    user.FirstName = e.Result.FirstName;
                    user.LastName = e.Result.LastName;
                    user.OfficeID = e.Result.OfficeID;
                    user.PersonelCode = e.Result.PersonelCode;
                    user.ThumbImage = e.Result.ThumbImage;
                    user.UserID = e.Result.UserID;
                    user.WorkGroupID = e.Result.WorkGroupID;
                    user.EmploymentStartDate = e.Result.EmploymentStartDate;
                    user.RemainingVacation = e.Result.RemainingVacation;
                    user.RemainingVacationToYearEnd = e.Result.RemainingVacationToYearEnd;
                    user.HasInvalidProcess = e.Result.HasInvalidProcess;
                    user.RemainingSavedVacation = e.Result.RemainingSavedVacation;
                }

                // Passes the same range and user ID on to the request service, again with the ID
                // as UserState.
                prvRequestClient.GetMonthRequestsByCategoryAsync(GlobalData.CurrentUser.Token, state, 8, prvStartDate, prvEndDate, state);
            }
            else
            {
                uxBusyIndicator.Hide();
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// Fills the search result list, replacing the whole collection. A single entry with UserID
        /// -1 means the server reported a fetch failure.
        /// </summary>
        private void prvTrafficClient_GetTrafficUsersCompleted(object sender, GetTrafficUsersCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].UserID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                    return;
                }
                prvTrafficExtend.TrafficUsers = e.Result.Select(n => new TrafficUserExtend
                {
                    FirstName = n.FirstName,
                    LastName = n.LastName,
                    OfficeID = n.OfficeID,
                    PersonelCode = n.PersonelCode,
                    ThumbImage = n.ThumbImage,
                    UserID = n.UserID,
                    WorkGroupID = n.WorkGroupID,
                    EmploymentStartDate = n.EmploymentStartDate,
                    RemainingVacation = n.RemainingVacation,
                    RemainingVacationToYearEnd = n.RemainingVacationToYearEnd,
                    HasInvalidProcess = n.HasInvalidProcess,
                    RemainingSavedVacation = n.RemainingSavedVacation
                }).ToObservableCollection();
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }
        /// <summary>
        /// Selecting a row resets the range to the current month with the row's employment start
        /// date, remembers the user for the request window, and starts the loading chain.
        /// </summary>
        private void uxUsersListDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (uxUsersDataGrid.SelectedItems.Count > 0)
            {
                TrafficUser user = uxUsersDataGrid.SelectedItem as TrafficUser;

                CalculateMonthStartDate(user.EmploymentStartDate, null);
                uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
                prvUserID = user.UserID;
                prvTrafficClient.GetTrafficUserAsync(GlobalData.CurrentUser.Token, user.UserID, prvEndDate, user.UserID);
            }
        }
        /// <summary>
        /// Needs at least one filter: personnel code, a non-zero office, a position or a non-zero
        /// work group. The organization is always sent, and its .Value requires one to be chosen.
        /// Old rows and day infos are cleared before the request so stale data is not shown while
        /// the search runs.
        /// </summary>
        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> errors = new List<string>();
            if (prvTrafficExtend.PersonnelCode != null)
            {
                prvTrafficExtend.PersonnelCode = prvTrafficExtend.PersonnelCode.Trim();
            }

            // Example: a code of "  " trims to empty, office is 0, no position is set and work
            // group is null, so the search is refused with PleaseSelectSearchParameter.
            if ((string.IsNullOrEmpty(prvTrafficExtend.PersonnelCode)) && ((!prvTrafficExtend.OfficeID.HasValue || prvTrafficExtend.OfficeID.Value == 0) && prvTrafficExtend.SelectedPosition == null && (!prvTrafficExtend.WorkGroupID.HasValue || prvTrafficExtend.WorkGroupID.Value == 0)))
            {
                errors.Add(TextResource.Resources.PleaseSelectSearchParameter);
            }

            if (errors.Count == 0)
            {
                uxShiftControl.RemoveAll();
                prvTrafficExtend.DayInfos = null;
                uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
                prvTrafficClient.GetTrafficUsersAsync(GlobalData.CurrentUser.Token, prvTrafficExtend.OrganizationID.Value, prvTrafficExtend.OfficeID, prvTrafficExtend.WorkGroupID, prvTrafficExtend.SelectedPosition == null ? (int?)null : prvTrafficExtend.SelectedPosition.PositionID, prvTrafficExtend.PersonnelCode, DateTime.Today);
            }
            else
            {
                uxValidationSummary.Show(errors.ToArray());
            }
        }

        /// <summary>
        /// Redraws the shift control from scratch. It adds one row per calendar day covered by the
        /// items, then work-type bars, then traffic timelines. Bars and timelines find their row
        /// through the control's indexer by date, so every date they use must have a row.
        /// </summary>
        private void FillShiftControl(System.Collections.ObjectModel.ObservableCollection<TrafficShiftItem> shiftItems)
        {
            uxShiftControl.RemoveAll();
            if (shiftItems.Count == 0)
                return;
            DateTime max = shiftItems.Max(n => n.EndDate);
            // Rounds the last end up to the next midnight unless it is already midnight. Example:
            // the earliest start is 08:00 on day 1 and the latest end is 02:00 on day 3, so rows
            // are made for days 1 to 3. An end of exactly 00:00 on day 3 gives rows for days 1 and
            // 2 only.
            if (max.TimeOfDay != TimeSpan.Zero)
                max = max.Date.AddDays(1);
            TimeSpan ts1;
            for (DateTime i = shiftItems.Min(n => n.StartDate).Date; i < max; i = i.AddDays(1))
            {
                IShiftDay day = uxShiftControl.AddRow();
                // The row's date is kept as its Tag, and the row header double-click casts it back
                // to DateTime.
                day.Tag = i;
                ShamsiDate shamsi = ShamsiDate.FromGregorian(i);
                // English UI shows the Gregorian date and weekday. Any other culture shows the
                // Shamsi date and weekday name.
                if (GlobalData.UICulture == "en")
                {
                    day.Text = string.Format("{0}    {1}", i.ToString("yyyy/MM/dd"), i.DayOfWeek);
                }
                else
                {
                    day.Text = string.Format("{0}    {1}", shamsi.ToString(), shamsi.DayOfWeekName);
                }

                if (prvTrafficExtend.Requests != null)
                {
                    // A request is shown on day i if it starts and ends on that same date, or if i
                    // lies from its start date up to, but not including, its end date. Example:
                    // day 3 10:00 to day 5 00:00 marks days 3 and 4. This matches FieldFour, which
                    // shows the day before the end date for multi-day requests.
                    var requests = prvTrafficExtend.Requests.Where(n => (n.StartDate.Value.Date == n.EndDate.Value.Date && n.StartDate.Value.Date <= i && n.EndDate.Value.Date >= i) || (n.StartDate.Value.Date <= i && n.EndDate.Value.Date > i) ? true : false).Select(n =>
                        new Minolin.Time.Silverlight.Controls.ToolTip
                        {
                            FieldOne = GlobalData.RequestTypes.First(m => m.RequestTypeID == n.RequestTypeID).RequestTypeName,
                            FieldTwo = GlobalData.RequestTypes.First(m => m.RequestTypeID == n.RequestSubTypeID).RequestTypeName,
                            FieldThree = n.StartDate.Value.TimeOfDay.ToString(@"hh\:mm") + " " + ShamsiDate.FromGregorian(n.StartDate.Value),
                            FieldFour = n.EndDate.Value.TimeOfDay.ToString(@"hh\:mm") + " " + (n.EndDate.Value.Date == n.StartDate.Value.Date ? ShamsiDate.FromGregorian(n.EndDate.Value) : ShamsiDate.FromGregorian(n.EndDate.Value.AddDays(-1)))
                        }).ToList();
                    if (requests.Count > 0)
                        day.SetToolTip(requests);
                }
            }
            // One day. The step j += ts1 - j.TimeOfDay moves j to the next midnight, for example
            // from 22:00 on day 1 to 00:00 on day 2.
            ts1 = new TimeSpan(1, 0, 0, 0);
            foreach (TrafficShiftItem item in shiftItems)
            {
                foreach (TrafficWorkItem workItem in item.WorkItems)
                {
                    // A failure while drawing one work item, such as a missing row or unknown work
                    // type, shows its stack trace and drawing goes on with the next item.
                    try
                    {
                        DateTime j = workItem.StartDate;
                        // Draws start-to-23:59:59 bars for each day before the end date, but only
                        // when the end has a time part. Example: 22:00 day 1 to 06:00 day 2 draws
                        // day 1 from 22:00 to 23:59:59, then the else branch draws day 2 from
                        // 00:00 to 06:00. A same-day item skips the loop.
                        for (; j.Date != workItem.EndDate.Date && workItem.EndDate.TimeOfDay > TimeSpan.Zero; j += ts1 - j.TimeOfDay)
                        {
                            IWorkItem workItemShift = uxShiftControl[j.Date].AddShiftBar(j.TimeOfDay, new TimeSpan(23, 59, 59));
                            workItemShift.BackColor = GlobalClass.ConvertColor(GlobalData.WorkTypes.First(n => n.WorkTypeID == workItem.WorkTypeID).Color);

                        }
                        // An end at exactly midnight skips the loop, so this single bar runs from
                        // the start time to the end of the start day. Example: 22:00 day 1 to
                        // 00:00 day 2 draws day 1 from 22:00 to 23:59:59.
                        if (workItem.EndDate.TimeOfDay == TimeSpan.Zero)
                        {
                            IWorkItem workItemShift = uxShiftControl[j.Date].AddShiftBar(j.TimeOfDay, new TimeSpan(23, 59, 59));
                            workItemShift.BackColor = GlobalClass.ConvertColor(GlobalData.WorkTypes.First(n => n.WorkTypeID == workItem.WorkTypeID).Color);
                        }
                        else
                        {
                            IWorkItem workItemShift = uxShiftControl[j.Date].AddShiftBar(j.TimeOfDay, workItem.EndDate.TimeOfDay);
                            workItemShift.BackColor = GlobalClass.ConvertColor(GlobalData.WorkTypes.First(n => n.WorkTypeID == workItem.WorkTypeID).Color);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.StackTrace);
                    }
                }
                foreach (TrafficInfo traffic in item.Traffics)
                {
                    // An invalid traffic becomes one timeline on its start date with a red first
                    // arrow and no second arrow, whatever its end date.
                    if (!traffic.IsValidTraffic)
                    {
                        ITimeline timeline = uxShiftControl[traffic.StartDate.Date].AddTimeLine(traffic.StartDate.TimeOfDay, prvTrafficTypes[traffic.StartTypeID], traffic.EndDate.TimeOfDay, prvTrafficTypes[traffic.EndTypeID]);
                        timeline.SecondArrowVisible = FVisibility.Collapsed;
                        timeline.FirstArrowColor = Colors.Red;
                    }
                    else
                    {
                        // Whole calendar days between the start and end dates, not elapsed time.
                        // For example, 23:00 to 01:00 the next day gives 1.
                        int days = (traffic.EndDate.Date - traffic.StartDate.Date).Days;

                        if (days == 0)
                        {
                            ITimeline timeline = uxShiftControl[traffic.StartDate.Date].AddTimeLine(traffic.StartDate.TimeOfDay, prvTrafficTypes[traffic.StartTypeID], traffic.EndDate.TimeOfDay, prvTrafficTypes[traffic.EndTypeID]);
                            timeline.BackColor = Colors.Green;
                        }
                        else if (days == 1)
                        {
                            ITimeline timeline = uxShiftControl[traffic.StartDate.Date].AddTimeLine(traffic.StartDate.TimeOfDay, prvTrafficTypes[traffic.StartTypeID], new TimeSpan(23, 59, 59), "");
                            timeline.BackColor = Colors.Green;
                            if (traffic.EndDate.TimeOfDay > TimeSpan.Zero)
                            {
                                timeline.SecondArrowVisible = FVisibility.Collapsed;
                                timeline = uxShiftControl[traffic.EndDate.Date].AddTimeLine(new TimeSpan(0, 0, 0), "", traffic.EndDate.TimeOfDay, prvTrafficTypes[traffic.EndTypeID]);
                                timeline.FirstArrowVisible = FVisibility.Collapsed;
                                timeline.BackColor = Colors.Green;
                            }
                        }
                        else
                        {
                            // Three or more dates: a start segment, a full unlabeled day for each
                            // date in between, and an end segment. Example: 20:00 day 1 to 03:00
                            // day 4 fills days 2 and 3 completely and draws day 4 from 00:00 to
                            // 03:00.
                            ITimeline timeline = uxShiftControl[traffic.StartDate.Date].AddTimeLine(traffic.StartDate.TimeOfDay, prvTrafficTypes[traffic.StartTypeID], new TimeSpan(23, 59, 59), "");
                            timeline.SecondArrowVisible = FVisibility.Collapsed;
                            timeline.BackColor = Colors.Green;
                            // j keeps the start time of day, which does not matter because only
                            // j.Date is used and the test compares against the end date at
                            // midnight.
                            for (DateTime j = traffic.StartDate.AddDays(1); j < traffic.EndDate.Date; j = j.AddDays(1))
                            {
                                timeline = uxShiftControl[j.Date].AddTimeLine(new Solmevel.Silverlight.Time((byte)0, (byte)0, (byte)0), "", new Solmevel.Silverlight.Time((byte)23, (byte)59, (byte)59), "");
                                timeline.FirstArrowVisible = FVisibility.Collapsed;
                                timeline.SecondArrowVisible = FVisibility.Collapsed;
                                timeline.BackColor = Colors.Green;
                            }
                            timeline = uxShiftControl[traffic.EndDate.Date].AddTimeLine(new TimeSpan(0, 0, 0), "", traffic.EndDate.TimeOfDay, prvTrafficTypes[traffic.EndTypeID]);
                            timeline.FirstArrowVisible = FVisibility.Collapsed;
                            timeline.BackColor = Colors.Green;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For role 1 only, it reloads the requests and shift items for the logged-in user with the
        /// current range. It enters the chain at the request step, so the user details are not
        /// fetched again.
        /// </summary>
        private void uxRefreshButton_Click(object sender, RoutedEventArgs e)
        {
            if (GlobalData.CurrentUser.RoleID == 1)
            {
                uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
                prvRequestClient.GetMonthRequestsByCategoryAsync(GlobalData.CurrentUser.Token, GlobalData.CurrentUser.UserID, 8, prvStartDate, prvEndDate, GlobalData.CurrentUser.UserID);
            }
        }
        /// <summary>
        /// Opens a request window for the clicked row's date. Role 1 always gets its own user ID,
        /// and other roles get the last loaded user.
        /// </summary>
        private void uxShiftControl_RowHeaderDoubleClick(object sender, RowHeaderEventArgs e)
        {
            if (GlobalData.CurrentUser.RoleID == 1)
            {
                new RequestWindow(GlobalData.CurrentUser.UserID, (DateTime)e.Tag).Show();
            }
            else
            {
                new RequestWindow(prvUserID, (DateTime)e.Tag).Show();
            }
        }
        private void DataGrid_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// The three month buttons need a selected user. Each recomputes the range from that user's
        /// employment start date and restarts the chain from GetTrafficUser: true moves forward,
        /// null returns to the current month, and false moves back.
        /// </summary>
        private void uxNextMonthButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvTrafficExtend.SelectedTrafficUser != null)
            {
                CalculateMonthStartDate(prvTrafficExtend.SelectedTrafficUser.EmploymentStartDate, true);
                uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
                prvTrafficClient.GetTrafficUserAsync(GlobalData.CurrentUser.Token, prvTrafficExtend.SelectedTrafficUser.UserID, prvEndDate, prvTrafficExtend.SelectedTrafficUser.UserID);
            }
            else
                uxValidationSummary.Show(TextResource.Resources.PleaseSelectTheUser);
        }

        private void uxCurrentMonthButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvTrafficExtend.SelectedTrafficUser != null)
            {
                CalculateMonthStartDate(prvTrafficExtend.SelectedTrafficUser.EmploymentStartDate, null);
                uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
                prvTrafficClient.GetTrafficUserAsync(GlobalData.CurrentUser.Token, prvTrafficExtend.SelectedTrafficUser.UserID, prvEndDate, prvTrafficExtend.SelectedTrafficUser.UserID);
            }
            else
                uxValidationSummary.Show(TextResource.Resources.PleaseSelectTheUser);
        }

        private void uxPreMonthButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvTrafficExtend.SelectedTrafficUser != null)
            {
                CalculateMonthStartDate(prvTrafficExtend.SelectedTrafficUser.EmploymentStartDate, false);
                uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
                prvTrafficClient.GetTrafficUserAsync(GlobalData.CurrentUser.Token, prvTrafficExtend.SelectedTrafficUser.UserID, prvEndDate, prvTrafficExtend.SelectedTrafficUser.UserID);
            }
            else
                uxValidationSummary.Show(TextResource.Resources.PleaseSelectTheUser);
        }

        /// <summary>
        /// Sets prvStartDate and prvEndDate and the view model's month button flags. A null state
        /// means the current month and resets prvCurrentMonth and prvCurrentYear, which the true
        /// and false modes later read. True means the next month after the shown one, and false
        /// means the previous one.
        /// </summary>
        private void CalculateMonthStartDate(DateTime empStart, bool? state)
        {
            DateTime start, end;
            if (state == true)
            {
                ShamsiDate shamsi = ShamsiDate.FromGregorian(prvStartDate);
                // Shifting by 32 from the shown start, or by 2 before it in the false branch,
                // steps across the month boundary. GetMonth then returns the range of the
                // organization's month that holds the shifted date.
                GlobalClass.GetMonth(GlobalData.CurrentUser.OrganizationID, shamsi + 32, out start, out end);

                prvTrafficExtend.CurrentButtonEnabled = true;
                prvTrafficExtend.PreButtonEnabled = true;
                // Reaching the present month disables Current and Next, so navigation cannot go
                // past today's month.
                if (start >= prvCurrentMonth)
                {
                    prvTrafficExtend.CurrentButtonEnabled = false;
                    prvTrafficExtend.NextButtonEnabled = false;
                }
            }
            else if (state == false)
            {
                GlobalClass.GetMonth(GlobalData.CurrentUser.OrganizationID, ShamsiDate.FromGregorian(prvStartDate) - 2, out start, out end);

                prvTrafficExtend.CurrentButtonEnabled = true;
                prvTrafficExtend.NextButtonEnabled = true;
                prvTrafficExtend.PreButtonEnabled = false;
                // The earliest month Previous may reach is the later of the year start and the
                // employment start.
                DateTime minDate = prvCurrentYear >= empStart ? prvCurrentYear : empStart;
                // AccessTrafficTypeID 2 limits history to the current year and the employment
                // start. 3 limits it only by the employment start and clamps the start to it. Any
                // other value leaves Previous disabled.
                if (GlobalData.Settings.AccessTrafficTypeID == 2)
                {
                    if (start > minDate)
                        prvTrafficExtend.PreButtonEnabled = true;
                }
                else if (GlobalData.Settings.AccessTrafficTypeID == 3)
                {

                    if (empStart < start)
                        prvTrafficExtend.PreButtonEnabled = true;
                    else
                        start = empStart;
                }
                // Moving back never starts before employment. Example: if employment began on day
                // 10 of the month reached, the range starts on day 10.
                if (start <= empStart)
                    start = empStart;
            }
            else
            {
                GlobalClass.GetCurrentMonth(GlobalData.CurrentUser.OrganizationID, out start, out end);
                // A ShamsiDate built from 1, 1 and the current Shamsi year, converted to DateTime.
                prvCurrentYear = new ShamsiDate(1, 1, ShamsiDate.Today.Year).ToDateTime();
                prvCurrentMonth = start;
                prvTrafficExtend.NextButtonEnabled = false;
                prvTrafficExtend.CurrentButtonEnabled = false;
                prvTrafficExtend.PreButtonEnabled = false;
                DateTime minDate = prvCurrentYear >= empStart ? prvCurrentYear : empStart;
                if (GlobalData.Settings.AccessTrafficTypeID == 2)
                {
                    if (start > minDate)
                        prvTrafficExtend.PreButtonEnabled = true;
                }
                else if (GlobalData.Settings.AccessTrafficTypeID == 3)
                {

                    if (empStart < start)
                        prvTrafficExtend.PreButtonEnabled = true;
                    else
                        start = empStart;
                }
            }
            // The only place the shared range fields are written. Every service call that follows
            // uses them.
            prvStartDate = start;
            prvEndDate = end;
        }

        /// <summary>
        /// Enter in the search box runs the same search as the button. The null arguments are fine
        /// because uxSearchButton_Click does not read them.
        /// </summary>
        private void TextBox_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                uxSearchButton_Click(null, null);
            }
        }
        #endregion
    }
}
