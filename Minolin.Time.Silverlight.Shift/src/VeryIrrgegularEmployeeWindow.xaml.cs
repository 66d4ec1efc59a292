/*
 * Looks up one employee by personnel code, shows that employee's week of shift timelines in an
 * editable seven-day grid, and saves the edits through the shift service. A successful user lookup
 * calls GetEmployeeTimeLines, and its reply fills the grid from the employee's own timelines,
 * asking the work group's timelines for any day without one. Group requests carry a user-state
 * value that says where the reply goes: a single day (0–6), the day before the week (7), the day
 * after it (8), or the whole week (none). The timelines next to the week are kept in
 * prvStartAndEnd so the clock check can count a shift that runs past midnight into the week.
 * Saving checks every day's fields and clock overlaps, then sends the assigned timelines one at a
 * time by chaining the add and edit completion handlers through SetTimeLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General.ShiftServiceReference;
using Minolin.Time.Silverlight.General;
using System.Collections.ObjectModel;
using Solmevel.Silverlight.Markup;
using Solmevel.Silverlight.Localization;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;


namespace Minolin.Time.Silverlight.Shift
{
    public partial class VeryIrrgegularEmployeeWindow : ChildWindow
    {
        /// <summary>
        /// Bound as the window's DataContext. The handlers treat the first entry of IrregularGroups
        /// as the employee's week, so every reload clears the list before a new group is added.
        /// </summary>
        IrrgegularEmployeeViewModel prvViewModel;
        UserServiceClient prvUserClient = new UserServiceClient();
        ShiftServiceClient prvShiftService = new ShiftServiceClient();
        /// <summary>
        /// Timelines queued for saving, rebuilt on each Save click and consumed in index order by
        /// SetTimeLine and the add/edit completion handlers.
        /// </summary>
        List<TimeLine> prvTimeLine;
        /// <summary>
        /// Holds the timeline of the day just before the shown week (First) and just after it
        /// (Last). Each side comes from the employee's own timelines or from a group reply with
        /// state 7 or 8. ChackClockValid reads First.
        /// </summary>
        FirstAndLast prvStartAndEnd;
        /// <summary>
        /// Employee whose week is shown. It stays null until a lookup is accepted, so Refresh, Back
        /// and Next do nothing before then.
        /// </summary>
        User prvUser;
        const int ShiftTypeID = 3;

        public VeryIrrgegularEmployeeWindow()
        {
            JalaliDateConverter converter = new JalaliDateConverter();
            InitializeComponent();

            prvUserClient = new UserServiceClient();
            prvViewModel = new IrrgegularEmployeeViewModel();
            // The week starts today, and Back and Next move it in seven-day steps.
            prvViewModel.StartDate = DateTime.Today;
            prvViewModel.IrregularGroups = new ObservableCollection<IrregularGroupModel>();
            // All service calls are asynchronous, so the flow continues in these completion
            // handlers. They are wired before any request can be sent.
            prvUserClient.GetUserByPersonelCodeCompleted += new EventHandler<GetUserByPersonelCodeCompletedEventArgs>(prvUserClient_GetUserByPersonelCodeCompleted);
            prvShiftService.GetEmployeeTimeLineCompleted += new EventHandler<GetEmployeeTimeLineCompletedEventArgs>(prvShiftService_GetEmployeeTimeLineCompleted);
            prvShiftService.GetGroupTimeLineCompleted += new EventHandler<GetGroupTimeLineCompletedEventArgs>(prvShiftService_GetGroupTimeLineCompleted);
            prvShiftService.EditEmployeeTimeLineCompleted += new EventHandler<EditEmployeeTimeLineCompletedEventArgs>(prvShiftService_EditEmployeeTimeLineCompleted);
            prvShiftService.AddEmployeeTimeLineCompleted += new EventHandler<AddEmployeeTimeLineCompletedEventArgs>(prvShiftService_AddEmployeeTimeLineCompleted);
            this.Loaded += new RoutedEventHandler(VaryIrrgegularWindow_Loaded);
            // Set after StartDate and IrregularGroups are initialised, so the bindings see a
            // populated model.
            this.DataContext = prvViewModel;
        }

        /// <summary>
        /// Routes a group-timeline reply by its user state. A state of 7 or 8 fills a side of
        /// prvStartAndEnd, 0–6 replaces the placeholder for that single day, and no state rebuilds
        /// the whole week. Days built from group timelines get a null ID and leave IsAssign unset,
        /// so the save validates them but does not send them as employee timelines.
        /// </summary>
        void prvShiftService_GetGroupTimeLineCompleted(object sender, GetGroupTimeLineCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result != null)
                {
                    // The whole-week requests pass no user state, so the cast gives null and the
                    // last branch handles them.
                    int? dayIndex = (int?)e.UserState;
                    if (dayIndex == 7)
                    {
                        // When the employee has no timelines at all, prvStartAndEnd is never
                        // assigned in the employee reply, so the first reply with state 7 or 8
                        // creates it.
                        if (prvStartAndEnd == null)
                        {
                            prvStartAndEnd = new FirstAndLast();
                        }
                        // Each such request spans one day. FirstOrDefault gives null when the
                        // group has no timeline for that day.
                        prvStartAndEnd.First = e.Result.FirstOrDefault();
                    }
                    else if (dayIndex == 8)
                    {
                        if (prvStartAndEnd == null)
                        {
                            prvStartAndEnd = new FirstAndLast();
                        }
                        prvStartAndEnd.Last = e.Result.FirstOrDefault();
                    }
                    else if (dayIndex.HasValue)
                    {
                        // The slot at dayIndex was reserved with a placeholder by the employee
                        // reply, so assigning by index replaces that placeholder.
                        IrregularGroupModel group = prvViewModel.IrregularGroups.FirstOrDefault();
                        if (e.Result.Count > 0)
                        {
                            // When the first result's ID is not positive, the placeholder is left
                            // unchanged.
                            if (e.Result[0].ID > 0)
                            {
                                TimeLine timeLine = e.Result.FirstOrDefault();
                                // Stored values are minutes after midnight, so DutyStart 480
                                // becomes 08:00. MiddelType true means a rest break and false
                                // means middle overtime. For example, MiddelType false with
                                // MiddelStart 60 and MiddelEnd 30 gives StartMiddelOverWork 01:00
                                // and EndMiddelOverWork 00:30, and both rest times become zero.
                                group.IrregularDays[dayIndex.Value] = new IrregularDayModel()
                                {
                                    ID = null,
                                    IndexDay = dayIndex.Value,
                                    StarWork = new TimeSpan(0, timeLine.DutyStart, 0),
                                    EndWork = new TimeSpan(0, timeLine.DutyEnd, 0),
                                    StartOverTime = new TimeSpan(0, timeLine.FirstOverDuration == null ? 0 : (int)timeLine.FirstOverDuration, 0),
                                    EndOverTime = new TimeSpan(0, timeLine.LastOverDuration == null ? 0 : (int)timeLine.LastOverDuration, 0),
                                    IsRest = timeLine.MiddelType == null ? false : (bool)timeLine.MiddelType,
                                    IsMiddelOverWork = timeLine.MiddelType == null ? false : !(bool)timeLine.MiddelType,
                                    StartMiddelOverWork = new TimeSpan(0, timeLine.MiddelType == null || (bool)timeLine.MiddelType == true ? 0 : (short)timeLine.MiddelStart, 0),
                                    EndMiddelOverWork = new TimeSpan(0, timeLine.MiddelType == null || (bool)timeLine.MiddelType == true ? 0 : (short)timeLine.MiddelEnd, 0),
                                    StartRest = new TimeSpan(0, timeLine.MiddelType == null || (bool)timeLine.MiddelType == false ? 0 : (short)timeLine.MiddelStart, 0),
                                    EndRest = new TimeSpan(0, timeLine.MiddelType == null || (bool)timeLine.MiddelType == false ? 0 : (short)timeLine.MiddelEnd, 0),
                                };

                            }
                        }
                        else
                        {
                            // The group has nothing for this day, so the day is zero-filled. The
                            // save skips it because StarWork has no positive ticks.
                            group.IrregularDays[dayIndex.Value] = new IrregularDayModel()
                                {
                                    ID = null,
                                    IndexDay = dayIndex.Value,
                                    StarWork = new TimeSpan(),
                                    EndWork = new TimeSpan(),
                                    StartOverTime = new TimeSpan(),
                                    EndOverTime = new TimeSpan(),
                                    IsRest = false,
                                    IsMiddelOverWork = false,
                                    StartMiddelOverWork = new TimeSpan(),
                                    EndMiddelOverWork = new TimeSpan(),
                                    StartRest = new TimeSpan(),
                                    EndRest = new TimeSpan(),
                                };
                        }
                    }
                    else
                    {
                        IrregularGroupModel group = prvViewModel.IrregularGroups.FirstOrDefault();
                        // A new collection replaces the days, which also discards any placeholders
                        // from the employee reply.
                        group.IrregularDays = new ObservableCollection<IrregularDayModel>();
                        if (e.Result.Count > 0)
                        {
                            // When the first ID is not positive, the week is left as an empty
                            // collection.
                            if (e.Result[0].ID > 0)
                            {
                                // Index advances in step with i, so result i is used for day i
                                // when its date equals Days[i]. Otherwise day i is zero-filled.
                                int Index = 0;
                                for (int i = 0; i < 7; i++)
                                {
                                    if (e.Result.Count > i && e.Result[i].Date == prvViewModel.Days[Index++].ToDateTime())
                                    {
                                        TimeLine timeLine = e.Result[i];
                                        group.IrregularDays.Add(new IrregularDayModel()
                                        {
                                            ID = null,
                                            IndexDay = i,
                                            StarWork = new TimeSpan(0, timeLine.DutyStart, 0),
                                            EndWork = new TimeSpan(0, timeLine.DutyEnd, 0),
                                            StartOverTime = new TimeSpan(0, timeLine.FirstOverDuration == null ? 0 : (int)timeLine.FirstOverDuration, 0),
                                            EndOverTime = new TimeSpan(0, timeLine.LastOverDuration == null ? 0 : (int)timeLine.LastOverDuration, 0),
                                            IsRest = timeLine.MiddelType == null ? false : (bool)timeLine.MiddelType,
                                            IsMiddelOverWork = timeLine.MiddelType == null ? false : !(bool)timeLine.MiddelType,
                                            StartMiddelOverWork = new TimeSpan(0, timeLine.MiddelType == null || (bool)timeLine.MiddelType == true ? 0 : (short)timeLine.MiddelStart, 0),
                                            EndMiddelOverWork = new TimeSpan(0, timeLine.MiddelType == null || (bool)timeLine.MiddelType == true ? 0 : (short)timeLine.MiddelEnd, 0),
                                            StartRest = new TimeSpan(0, timeLine.MiddelType == null || (bool)timeLine.MiddelType == false ? 0 : (short)timeLine.MiddelStart, 0),
                                            EndRest = new TimeSpan(0, timeLine.MiddelType == null || (bool)timeLine.MiddelType == false ? 0 : (short)timeLine.MiddelEnd, 0),
                                        });
                                    }
                                    else
                                    {
                                        group.IrregularDays.Add(new IrregularDayModel()
                                        {
                                            ID = null,
                                            IndexDay = i,
                                            StarWork = new TimeSpan(),
                                            EndWork = new TimeSpan(),
                                            StartOverTime = new TimeSpan(),
                                            EndOverTime = new TimeSpan(),
                                            IsRest = false,
                                            IsMiddelOverWork = false,
                                            StartMiddelOverWork = new TimeSpan(),
                                            EndMiddelOverWork = new TimeSpan(),
                                            StartRest = new TimeSpan(),
                                            EndRest = new TimeSpan(),
                                        });
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The group has no timelines in the week, so all seven days are
                            // zero-filled.
                            for (int i = 0; i < 7; i++)
                            {
                                group.IrregularDays.Add(new IrregularDayModel()
                                {
                                    ID = null,
                                    IndexDay = i,
                                    StarWork = new TimeSpan(),
                                    EndWork = new TimeSpan(),
                                    StartOverTime = new TimeSpan(),
                                    EndOverTime = new TimeSpan(),
                                    IsRest = false,
                                    IsMiddelOverWork = false,
                                    StartMiddelOverWork = new TimeSpan(),
                                    EndMiddelOverWork = new TimeSpan(),
                                    StartRest = new TimeSpan(),
                                    EndRest = new TimeSpan(),
                                });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only users whose work group has shift type 3 are loaded. Users whose work group is not
        /// among the authorized groups are ignored.
        /// </summary>
        void prvUserClient_GetUserByPersonelCodeCompleted(object sender, GetUserByPersonelCodeCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A non-positive UserID is treated as no user found.
                if (e.Result != null && e.Result.UserID > 0)
                {
                    if (GlobalData.AuthorizedWorkGroups.Any(g => g.WorkGroupID == e.Result.WorkGroupID && g.ShiftTypeID == ShiftTypeID))
                    {
                        // Stored before the timeline request because the reply uses its name,
                        // UserID and WorkGroupID.
                        prvUser = e.Result;
                        GetEmployeeTimeLines(e.Result.UserID);
                    }
                }
            }
        }

        /// <summary>
        /// Each save reply starts the next request, so timelines are stored one at a time in list
        /// order. A failure stops the chain with a message, and the dialog stays open.
        /// </summary>
        void prvShiftService_AddEmployeeTimeLineCompleted(object sender, AddEmployeeTimeLineCompletedEventArgs e)
        {
            // e.Result is read only when there is no transport error, because the &&
            // short-circuits.
            if (e.Error == null && e.Result.IsSucceeded)
            {
                // UserState carries the index that SetTimeLine passed, so the next call moves one
                // step down the queue.
                int indextimeline = (int)e.UserState;
                SetTimeLine(indextimeline + 1);
            }
            else
            {
                MessageBox.Show("ذخیره اطلاعات با مشکل مواجه شد");
            }
        }

        /// <summary>
        /// Continues the same chain as the add handler, so adds and edits can alternate within one
        /// save.
        /// </summary>
        void prvShiftService_EditEmployeeTimeLineCompleted(object sender, EditEmployeeTimeLineCompletedEventArgs e)
        {
            if (e.Error == null && e.Result.IsSucceeded)
            {
                int indextimeline = (int)e.UserState;
                SetTimeLine(indextimeline + 1);
            }
            else
            {
                MessageBox.Show("ذخیره اطلاعات با مشکل مواجه شد");
            }
        }

        /// <summary>
        /// Builds the employee's week from a reply covering StartDate-1 to StartDate+7. The group
        /// takes the user's full name, and its GroupID is the UserID, so saved timelines carry the
        /// user's ID as GroupOrUserID. Days the employee lacks are requested from the work group
        /// and filled in later by the group-timeline handler.
        /// </summary>
        void prvShiftService_GetEmployeeTimeLineCompleted(object sender, GetEmployeeTimeLineCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result != null)
                {
                    IrregularGroupModel group = new IrregularGroupModel() { Name = prvUser.FirstName + " " + prvUser.LastName, GroupID = prvUser.UserID };
                    group.IrregularDays = new ObservableCollection<IrregularDayModel>();
                    prvViewModel.IrregularGroups.Add(group);

                    if (e.Result.Count > 0)
                    {
                        // When the first ID is not positive, the group stays empty and no group
                        // requests are sent.
                        if (e.Result[0].ID > 0)
                        {
                            int Index = 0;
                            DateTime start = prvViewModel.StartDate;
                            DateTime end = prvViewModel.StartDate.AddDays(6);
                            // end is StartDate+6, so the week covers seven dates. Previous can
                            // only be StartDate-1 and Next can only be StartDate+7, given the
                            // requested range.
                            List<TimeLine> result = e.Result.Where(n => n.Date >= start && n.Date <= end).ToList();
                            TimeLine Previous = e.Result.Where(n => n.Date < start).FirstOrDefault();
                            TimeLine Next = e.Result.Where(n => n.Date > end).LastOrDefault();
                            // A missing neighbour day is requested from the work group with state
                            // 7 (before) or 8 (after).
                            if (Previous == null)
                            {
                                prvShiftService.GetGroupTimeLineAsync(GlobalData.CurrentUser.Token, prvUser.WorkGroupID, start.AddDays(-1), start.AddDays(-1), 7);
                            }
                            if (Next == null)
                            {
                                prvShiftService.GetGroupTimeLineAsync(GlobalData.CurrentUser.Token, prvUser.WorkGroupID, end.AddDays(1), end.AddDays(1), 8);
                            }
                            // Assigned right away, before any reply can run. A later state 7 or 8
                            // reply then fills whichever side is still null.
                            prvStartAndEnd = new FirstAndLast() { First = Previous, Last = Next };
                            // The employee has nothing inside the week, so the whole week comes
                            // from the group in one request with no state.
                            if (result.Count == 0)
                            {
                                prvShiftService.GetGroupTimeLineAsync(GlobalData.CurrentUser.Token, prvUser.WorkGroupID, prvViewModel.Days[0].ToDateTime(), prvViewModel.Days[6].ToDateTime());
                            }
                            else
                            {
                                // Index advances only on a match, which lines up date-ordered
                                // results with the days. For example, with timelines for days 0
                                // and 2: day 0 matches, day 1 gets a placeholder and a group
                                // request with state 1, and day 2 matches result[1].
                                for (int i = 0; i < 7; i++)
                                {
                                    if (result.Count > Index && result[Index].Date == prvViewModel.Days[i].ToDateTime())
                                    {
                                        TimeLine timeLine = result[Index++];
                                        // The employee's own timeline keeps its ID and is marked
                                        // IsAssign, so the save queues it as an edit.
                                        group.IrregularDays.Add(new IrregularDayModel()
                                        {
                                            ID = timeLine.ID,
                                            IndexDay = i,
                                            IsAssign = true,
                                            StarWork = new TimeSpan(0, timeLine.DutyStart, 0),
                                            EndWork = new TimeSpan(0, timeLine.DutyEnd, 0),
                                            StartOverTime = new TimeSpan(0, timeLine.FirstOverDuration == null ? 0 : (int)timeLine.FirstOverDuration, 0),
                                            EndOverTime = new TimeSpan(0, timeLine.LastOverDuration == null ? 0 : (int)timeLine.LastOverDuration, 0),
                                            IsRest = timeLine.MiddelType == null ? false : (bool)timeLine.MiddelType,
                                            IsMiddelOverWork = timeLine.MiddelType == null ? false : !(bool)timeLine.MiddelType,
                                            StartMiddelOverWork = new TimeSpan(0, timeLine.MiddelType == null || (bool)timeLine.MiddelType == true ? 0 : (short)timeLine.MiddelStart, 0),
                                            EndMiddelOverWork = new TimeSpan(0, timeLine.MiddelType == null || (bool)timeLine.MiddelType == true ? 0 : (short)timeLine.MiddelEnd, 0),
                                            StartRest = new TimeSpan(0, timeLine.MiddelType == null || (bool)timeLine.MiddelType == false ? 0 : (short)timeLine.MiddelStart, 0),
                                            EndRest = new TimeSpan(0, timeLine.MiddelType == null || (bool)timeLine.MiddelType == false ? 0 : (short)timeLine.MiddelEnd, 0),
                                        });
                                    }
                                    else
                                    {
                                        // The placeholder keeps slot i in the collection so that
                                        // the group reply with state i can replace it by index.
                                        prvViewModel.IrregularGroups[0].IrregularDays.Add(new IrregularDayModel());
                                        prvShiftService.GetGroupTimeLineAsync(GlobalData.CurrentUser.Token, prvUser.WorkGroupID, prvViewModel.Days[i].ToDateTime(), prvViewModel.Days[i].ToDateTime(), i);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The employee has no timelines in the whole range, so both neighbour days
                        // and the week are requested from the work group.
                        prvShiftService.GetGroupTimeLineAsync(GlobalData.CurrentUser.Token, prvUser.WorkGroupID, (prvViewModel.Days[0] - 1).ToDateTime(), (prvViewModel.Days[0] - 1).ToDateTime(), 7);
                        prvShiftService.GetGroupTimeLineAsync(GlobalData.CurrentUser.Token, prvUser.WorkGroupID, (prvViewModel.Days[6] + 1).ToDateTime(), (prvViewModel.Days[6] + 1).ToDateTime(), 8);
                        prvShiftService.GetGroupTimeLineAsync(GlobalData.CurrentUser.Token, prvUser.WorkGroupID, prvViewModel.Days[0].ToDateTime(), prvViewModel.Days[6].ToDateTime());
                    }
                }
            }
        }
        private void VaryIrrgegularWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void uxRefreshButten_Click(object sender, RoutedEventArgs e)
        {
            // Cleared first because the employee reply adds a new group and the handlers read the
            // first one.
            prvViewModel.IrregularGroups.Clear();
            // Reloads the looked-up employee's week as Back and Next do, keeping the week's days.
            if (prvUser != null)
            {
                GetEmployeeTimeLines(prvUser.UserID);
            }
        }

        /// <summary>
        /// Requests one extra day on each side of the week so the reply can supply the neighbour
        /// timelines. For example, StartDate on the 10th asks for the 9th through the 17th: the
        /// week is the 10th–16th, with the 9th and 17th as neighbours.
        /// </summary>
        private void GetEmployeeTimeLines(int UserID)
        {
            DateTime from = prvViewModel.StartDate.AddDays(-1);
            DateTime to = prvViewModel.StartDate.AddDays(7);
            prvShiftService.GetEmployeeTimeLineAsync(GlobalData.CurrentUser.Token, UserID, from, to);

        }

        private void uxBackButten_Click(object sender, RoutedEventArgs e)
        {
            // Moves the week back seven days, then clears and reloads the same employee.
            prvViewModel.StartDate = prvViewModel.StartDate.AddDays(-7);
            prvViewModel.IrregularGroups.Clear();
            if (prvUser != null)
            {
                GetEmployeeTimeLines(prvUser.UserID);
            }
        }

        private void uxNextButten_Click(object sender, RoutedEventArgs e)
        {
            // Moves the week forward seven days, then clears and reloads the same employee.
            prvViewModel.StartDate = prvViewModel.StartDate.AddDays(+7);
            prvViewModel.IrregularGroups.Clear();
            if (prvUser != null)
            {
                GetEmployeeTimeLines(prvUser.UserID);
            }
        }

        /// <summary>
        /// Checks every day of every group and collects all field errors into one message. It
        /// builds timelines for days with a positive start and end, runs the clock check on all of
        /// them, and starts the save chain with the assigned ones only.
        /// </summary>
        private void uxSaveButten_Click(object sender, RoutedEventArgs e)
        {
            prvTimeLine = new List<TimeLine>();
            List<TimeLine> result = new List<TimeLine>();
            TimeLine TimeLine = null;
            string error = "";

            foreach (IrregularGroupModel groupmodel in prvViewModel.IrregularGroups)
            {
                // Index is reset per group and pairs the n-th day model with Days[n], so each
                // group's days must be in day order.
                int Index = 0;
                foreach (IrregularDayModel daymodel in groupmodel.IrregularDays)
                {
                    if (!daymodel.StarWork.HasValue)
                    {
                        error += string.Format("لطفاساعت شروع کار را در تاریخ {0} برای گروه {1} درست کنید\n\r", prvViewModel.Days[Index].ToString(), groupmodel.Name);
                    }
                    if (!daymodel.EndWork.HasValue)
                    {
                        error += string.Format("لطفاساعت پایان کار را در تاریخ {0} برای گروه {1} درست کنید\n\r", prvViewModel.Days[Index].ToString(), groupmodel.Name);
                    }
                    if (!daymodel.StartMiddelOverWork.HasValue)
                    {
                        error += string.Format("لطفاساعت شروع اضافه کار میانی را در تاریخ {0} برای گروه {1} درست کنید\n\r", prvViewModel.Days[Index].ToString(), groupmodel.Name);
                    }
                    if (!daymodel.EndMiddelOverWork.HasValue)
                    {
                        error += string.Format("لطفاساعت پایان اضافه کار میانی را در تاریخ {0} برای گروه {1} درست کنید\n\r", prvViewModel.Days[Index].ToString(), groupmodel.Name);
                    }
                    if (!daymodel.StartOverTime.HasValue)
                    {
                        error += string.Format("لطفاساعت شروع اضافه کار را در تاریخ {0} برای گروه {1} درست کنید\n\r", prvViewModel.Days[Index].ToString(), groupmodel.Name);
                    }
                    if (!daymodel.EndOverTime.HasValue)
                    {
                        error += string.Format("لطفاساعت پایان اضافه کار را در تاریخ {0} برای گروه {1} درست کنید\n\r", prvViewModel.Days[Index].ToString(), groupmodel.Name);
                    }
                    if (!daymodel.StartRest.HasValue)
                    {
                        error += string.Format("لطفاساعت شروع استراحت را در تاریخ {0} برای گروه {1} درست کنید\n\r", prvViewModel.Days[Index].ToString(), groupmodel.Name);
                    }
                    if (!daymodel.EndRest.HasValue)
                    {
                        error += string.Format("لطفاساعت پایان استراحت را در تاریخ {0} برای گروه {1} درست کنید\n\r", prvViewModel.Days[Index].ToString(), groupmodel.Name);
                    }
                    // Once any error has been recorded, no further timelines are built. Zero start
                    // or end times skip the day, so zero-filled days are never saved.
                    if ( String.IsNullOrEmpty(error) &&daymodel.StarWork.Value.Ticks > 0 && daymodel.EndWork.Value.Ticks > 0)
                    {
                        TimeLine = new TimeLine();
                        // A day without an ID gets -1, which SetTimeLine sends as an add instead
                        // of an edit.
                        TimeLine.ID = daymodel.ID ?? -1;
                        TimeLine.GroupOrUserID = groupmodel.GroupID;
                        TimeLine.Date = prvViewModel.Days[Index].ToDateTime();
                        TimeLine.DutyStart = (short)daymodel.StarWork.Value.TotalMinutes;
                        TimeLine.DutyEnd = (short)daymodel.EndWork.Value.TotalMinutes;
                        // Neither flag gives null. Rest alone gives true. Any other combination,
                        // including both flags set, gives false (middle overtime).
                        TimeLine.MiddelType = daymodel.IsRest == false && daymodel.IsMiddelOverWork == false ? (bool?)null : daymodel.IsRest == true && daymodel.IsMiddelOverWork == false;
                        // Zero overtime is stored as null instead of 0 minutes.
                        TimeLine.FirstOverDuration = daymodel.StartOverTime.Value.Ticks <= 0 ? (short?)null : (short)daymodel.StartOverTime.Value.TotalMinutes;
                        TimeLine.LastOverDuration = daymodel.EndOverTime.Value.Ticks <= 0 ? (short?)null : (short)daymodel.EndOverTime.Value.TotalMinutes;
                        // With rest alone, the middle span comes from the rest times; otherwise it
                        // comes from the middle-overtime times. For example, IsRest true and
                        // StartRest 00:45 give MiddelStart 45.
                        TimeLine.MiddelStart = daymodel.IsRest == false && daymodel.IsMiddelOverWork == false ? (short?)null : daymodel.IsRest == true && daymodel.IsMiddelOverWork == false ? (short)daymodel.StartRest.Value.TotalMinutes : (short)daymodel.StartMiddelOverWork.Value.TotalMinutes;
                        TimeLine.MiddelEnd = daymodel.IsRest == false && daymodel.IsMiddelOverWork == false ? (short?)null : daymodel.IsRest == true && daymodel.IsMiddelOverWork == false ? (short)daymodel.EndRest.Value.TotalMinutes : (short)daymodel.EndMiddelOverWork.Value.TotalMinutes;
                        // Every built day goes into the clock check, including group-derived days,
                        // so those constrain the check even though they are not sent.
                        result.Add(TimeLine);
                        if (daymodel.IsAssign)
                        {
                            prvTimeLine.Add(TimeLine);
                        }
                    }
                    Index++;


                }
            }
            // The clock check runs only when there are no field errors, because of the
            // short-circuit. If nothing is queued, SetTimeLine(0) sets DialogResult at once.
            if (String.IsNullOrEmpty(error) && ChackClockValid(result, ref error))
            {
                SetTimeLine(0);
            }
            else
            {
                MessageBox.Show(error);
            }
        }
        /// <summary>
        /// Sends the timeline at this index, or closes the dialog with a true result when the index
        /// is past the end. The index travels as the user state, so the completion handler can call
        /// back with index+1.
        /// </summary>
        private void SetTimeLine(int indextimeline)
        {
            if (prvTimeLine.Count > indextimeline)
            {
                // Negative IDs (the -1 given to new days) are added, and all other IDs are edited.
                if (prvTimeLine[indextimeline].ID < 0)
                {
                    prvShiftService.AddEmployeeTimeLineAsync(GlobalData.CurrentUser.Token, prvTimeLine[indextimeline], indextimeline);
                }
                else
                {
                    prvShiftService.EditEmployeeTimeLineAsync(GlobalData.CurrentUser.Token, prvTimeLine[indextimeline], indextimeline);
                }
            }
            else
            {
                this.DialogResult = true;
            }
        }

        private void uxCloseButten_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The button's DataContext is the day model it belongs to. Its values are copied into the
        /// next day of the same group, and the last day has no next day, so nothing happens for it.
        /// </summary>
        private void uxCopyLeftButton_Click(object sender, RoutedEventArgs e)
        {
            IrregularDayModel model = (IrregularDayModel)(sender as Button).DataContext;
            if (prvViewModel.IrregularGroups[model.IndexGroup].IrregularDays.Count > model.IndexDay + 1)
            {
                IrregularDayModel perviusModel = prvViewModel.IrregularGroups[model.IndexGroup].IrregularDays[model.IndexDay + 1];
                copyDay(perviusModel, model);
            }

        }
        /// <summary>
        /// Copies the times and the rest/overtime flags from source into Destination. ID, IndexDay
        /// and IsAssign are not copied, so the target keeps its identity and its save path.
        /// </summary>
        private void copyDay(IrregularDayModel Destination, IrregularDayModel source)
        {
            Destination.EndMiddelOverWork = source.EndMiddelOverWork;
            Destination.EndOverTime = source.EndOverTime;
            Destination.EndRest = source.EndRest;
            Destination.EndWork = source.EndWork;
            Destination.StartMiddelOverWork = source.StartMiddelOverWork;
            Destination.StartOverTime = source.StartOverTime;
            Destination.StartRest = source.StartRest;
            Destination.StarWork = source.StarWork;
            Destination.IsMiddelOverWork = source.IsMiddelOverWork;
            Destination.IsRest = source.IsRest;
        }

        private void uxEmployeeButten_Click(object sender, RoutedEventArgs e)
        {
            // prvUser keeps the previous employee until a new lookup is accepted.
            prvViewModel.IrregularGroups.Clear();
            prvUserClient.GetUserByPersonelCodeAsync(GlobalData.CurrentUser.Token, prvViewModel.EmployeeID);
        }
        /// <summary>
        /// Walks each group's timelines in order, carrying occupy: the minute, counted from the
        /// previous checked day's midnight, where that day's work ends. A day fails when its duty
        /// start minus its first overtime falls before that carry-over. Errors are appended to the
        /// message, and the method returns false after the first group that leaves an error.
        /// </summary>
        private bool ChackClockValid(List<TimeLine> day, ref string error)
        {
            // Minutes in one day.
            ushort daymin = 1440;
            List<IGrouping<int, TimeLine>> result = day.GroupBy(n => n.GroupOrUserID).ToList();

            foreach (IGrouping<int, TimeLine> timelinebyone in result)
            {
                // The neighbour day before the week seeds the carry-over, so a night shift ending
                // inside the first day is counted.
                TimeLine previus = prvStartAndEnd.First;
                DateTime preday = prvViewModel.Days[0].ToDateTime();
                int extendnight = 0;
                int occupy = 0;
                if (previus != null)
                {
                    preday = previus.Date.AddDays(1);
                    // Duty length, wrapping past midnight when end is not after start. For
                    // example, 22:00 (1320) to 06:00 (360) gives 1440-1320+360 = 480.
                    extendnight = previus.DutyEnd - previus.DutyStart <= 0 ? daymin - previus.DutyStart + previus.DutyEnd : previus.DutyEnd - previus.DutyStart;
                    // With the example above, and with no middle span or last overtime, occupy =
                    // 1320+480 = 1800, which is 360 minutes into the next day.
                    occupy = previus.DutyStart + extendnight + ((previus.MiddelType == null ? 0 : previus.MiddelStart.Value + previus.MiddelEnd.Value))
                        + (previus.LastOverDuration == null ? 0 : previus.LastOverDuration.Value);
                }
                foreach (TimeLine timeline in timelinebyone)
                {
                    // Each skipped date lowers the carry-over by a full day, so a gap between
                    // timelines lets it fall below zero.
                    while (preday != timeline.Date && preday < timeline.Date.AddDays(7))
                    {
                        preday = preday.AddDays(1);
                        occupy -= daymin;
                    }
                    if (preday > timeline.Date.AddDays(7))
                    {
                        error += string.Format("مشکل در محاسبات");
                    }
                    // Rebases the carry-over to this day's midnight. In the example, 1800-1440 =
                    // 360, which means work runs until 06:00.
                    if (preday == timeline.Date)
                    {
                        occupy -= daymin;
                        if (occupy > daymin)
                        {
                            error += string.Format("تاریخ {0} دارای مشکل ساعت  در گروه {1} کاری میباشد",
                                Solmevel.Silverlight.Localization.ShamsiDate.FromGregorian(timeline.Date),
                                prvUser.UserName);
                        }
                    }
                    if (timeline.FirstOverDuration != null && timeline.FirstOverDuration > daymin)
                    {
                        error += string.Format("تاریخ {0} دارای مشکل اضافه کار اول در گروه {1} کاری میباشد",
                                Solmevel.Silverlight.Localization.ShamsiDate.FromGregorian(timeline.Date),
                                prvUser.UserName);
                    }
                    if (timeline.LastOverDuration != null && timeline.LastOverDuration > daymin)
                    {
                        error += string.Format("تاریخ {0} دارای مشکل اضافه کار اخر در گروه {1} کاری میباشد",
                                Solmevel.Silverlight.Localization.ShamsiDate.FromGregorian(timeline.Date),
                                prvUser.UserName);
                    }
                    // With DutyStart 420 (07:00) and a carry-over of 360, a first overtime of 60
                    // gives 0, which passes, while 90 gives -30, which fails.
                    int start = timeline.DutyStart - ((timeline.FirstOverDuration == null ? 0 : (int)timeline.FirstOverDuration) + occupy);
                    if (start < 0)
                    {
                        error += string.Format("تاریخ {0} دارای مشکل ساعت  در گروه {1} کاری میباشد",
                                Solmevel.Silverlight.Localization.ShamsiDate.FromGregorian(timeline.Date),
                                prvUser.UserName);
                    }
                    // Same wrapped length rule as the neighbour day.
                    int day1 = timeline.DutyEnd - timeline.DutyStart <= 0 ? daymin - timeline.DutyStart + timeline.DutyEnd : timeline.DutyEnd - timeline.DutyStart;
                    // Fails when the middle start and end values added together exceed the duty
                    // length.
                    if (timeline.MiddelType != null && timeline.MiddelStart + timeline.MiddelEnd > day1)
                    {
                        error += string.Format("تاریخ {0} دارای مشکل اضافه کار میانی  در گروه{1} کاری میباشد",
                                Solmevel.Silverlight.Localization.ShamsiDate.FromGregorian(timeline.Date),
                                prvUser.UserName);
                    }
                    // The middle span is not added here, unlike for the neighbour day, so the next
                    // day's carry-over is duty end plus last overtime only.
                    occupy = timeline.DutyStart + day1 + (timeline.LastOverDuration == null ? 0 : (int)timeline.LastOverDuration);
                    preday = preday.AddDays(1);
                }
                if (!String.IsNullOrEmpty(error))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
