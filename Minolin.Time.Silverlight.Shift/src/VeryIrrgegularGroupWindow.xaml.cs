/*
 * Shows a week-long schedule grid for the authorized work groups of one shift type, lets the user
 * edit, copy and validate each day's duty, overtime and middle-break minutes, and saves the result
 * through the shift service. Loading is a chain of asynchronous calls: GetWorkGruopsTimeLines
 * requests one group, and its completion handler builds that group's row and asks for the next, so
 * rows arrive one at a time. Saving is a second chain: uxSaveButten_Click fills prvTimeLine,
 * CheckTimeValid checks it against the day before the week kept in prvStartAndEnd, and SetTimeLine
 * sends records one by one, each add or edit completion triggering the next. Selecting a cell and
 * switching to tab 0 loads the employees of that cell's group for that day.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.ShiftServiceReference;
using Solmevel.Silverlight.Localization;
using System.Collections.ObjectModel;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Solmevel.Silverlight;

namespace Minolin.Time.Silverlight.Shift
{
     /// <summary>
    /// Represents a VeryIrrgegularGroupWindow
    /// </summary>
    public partial class VeryIrrgegularGroupWindow : ChildWindow
    {
        #region Fileds

        /// <summary>
        /// View model bound as DataContext; it holds the week's start date, the seven Days, the
        /// group rows, the employee rows and the selected cell that the handlers below read and
        /// change.
        /// </summary>
        IrrgegularGroupViewModel prvViewModel;
        
        /// <summary>
        /// One service client is shared by every request; results come back through the completion
        /// events wired in the constructor, with the row or record index carried as user state.
        /// </summary>
        ShiftServiceClient   prvShiftService   = new ShiftServiceClient();
        UserServiceClient  prvUserClient = new UserServiceClient();
        /// <summary>
        /// Records built by the last save click, indexed by the user state of the add and edit
        /// calls; the save chain walks this list, and it is replaced only at the start of a new
        /// save.
        /// </summary>
        List<TimeLine> prvTimeLine;

        /// <summary>
        /// برای نکهداردی اول و اخر گروهی که قبلا ذحیره کرده‌ایم
        /// </summary>
        Dictionary<int, FirstAndLast> prvStartAndEnd;

        /// <summary>
        /// Only work groups whose ShiftTypeID equals this value are requested and shown.
        /// </summary>
        const int ShiftTypeID = 3;
        #endregion

        /// <summary>
        /// Handlers are wired before Loaded fires, so the first group request, started from the
        /// Loaded handler, has its completion handler attached.
        /// </summary>
        public VeryIrrgegularGroupWindow()
        {
            InitializeComponent();

            prvViewModel = new IrrgegularGroupViewModel();
            prvStartAndEnd = new Dictionary<int, FirstAndLast>();

            prvShiftService.GetGroupTimeLineCompleted += new System.EventHandler<Minolin.Time.Silverlight.General.ShiftServiceReference.GetGroupTimeLineCompletedEventArgs>(prvShiftService_GetGroupTimeLineCompleted);
            prvShiftService.EditGroupTimeLineCompleted+=new EventHandler<EditGroupTimeLineCompletedEventArgs>(prvShiftService_EditGroupTimeLineCompleted);
            prvShiftService.AddGroupTimeLineCompleted+=new EventHandler<AddGroupTimeLineCompletedEventArgs>(prvShiftService_AddGroupTimeLineCompleted);
            prvUserClient.GetUserCompleted+=new EventHandler<Minolin.Time.Silverlight.General.UserServiceReference.GetUserCompletedEventArgs>(prvUserClient_GetUserCompleted);
            prvShiftService.GetEmployeeTimeLineByGroupIDCompleted+=new EventHandler<GetEmployeeTimeLineByGroupIDCompletedEventArgs>(prvShiftService_GetEmployeeTimeLineByGroupIDCompleted);
            prvViewModel.PropertyChanging+=new Solmevel.Silverlight.PropertyChangingEventHandler(prvViewModel_PropertyChanging);
            this.Loaded += new RoutedEventHandler(VaryIrrgegularWindow_Loaded);
            this.DataContext = prvViewModel;
        }

        /// <summary>
        /// Employee rows from the previous selection are dropped on each TabIndex change event, and
        /// a new server query starts only when TabIndex reads 0 at the time of the event.
        /// </summary>
        void prvViewModel_PropertyChanging(object sender, Solmevel.Silverlight.PropertyChangingEventArgs e)
        {
            if (e.PropertyName == "TabIndex")
            {
                if (prvViewModel.IrregularEmployees != null)
                {
                    prvViewModel.IrregularEmployees.Clear();
                }
                // The query needs a selected cell: SelectedItem, set by
                // Border_MouseLeftButtonDown, gives the row index into IrregularGroups and the day
                // index into Days. Passing the same date as start and end limits the result to
                // that one day.
                if (prvViewModel.TabIndex==0)
                {
                    //اگر تاب کارمندان است باید از سرور دریافت کرد
                    int groupID = prvViewModel.IrregularGroups[prvViewModel.SelectedItem.IndexGroup].GroupID;
                    DateTime dayOfDate = prvViewModel.Days[prvViewModel.SelectedItem.IndexDay].ToDateTime();
                    prvShiftService.GetEmployeeTimeLineByGroupIDAsync(GlobalData.CurrentUser.Token, groupID,dayOfDate,dayOfDate);
                    // The window title shows the chosen day as a Shamsi date.
                    prvViewModel.Title = ShamsiDate.FromGregorian(dayOfDate).ToString();
                }
            }
        }

    

        /// <summary>
        /// Turns the per-employee records for the chosen day into employee rows, one per record;
        /// GroupID here holds the user ID so that prvUserClient_GetUserCompleted can find the row
        /// later and fill in the name. Errors and null results leave the list as the tab handler
        /// cleared it.
        /// </summary>
        void prvShiftService_GetEmployeeTimeLineByGroupIDCompleted(object sender, GetEmployeeTimeLineByGroupIDCompletedEventArgs e)
        {

            if (e.Error==null)
            {
                if (e.Result!=null)//وقتی نتیجه برگشتی خالی نباشد
                {
                    foreach (var current in e.Result)
                    {
                        IrregularGroupModel m = new IrregularGroupModel() { GroupID = current.GroupOrUserID };
                        // Name and personnel code arrive later and in any order; replies are
                        // matched to rows by user ID, so the row built here must carry that ID.
                        prvUserClient.GetUserAsync(GlobalData.CurrentUser.Token, current.GroupOrUserID);
                        m.IrregularDays = new System.Collections.ObjectModel.ObservableCollection<IrregularDayModel>();
                        if (e.Result.Count>0)
                        {
                            // The check reads the first record's ID for every row; when it passes,
                            // each row gets one day cell. Minutes become TimeSpans through the
                            // minutes argument, which rolls over into hours, e.g. DutyStart 510
                            // gives 08:30. MiddelType true fills the rest times, false fills the
                            // middle-overtime times, and null fills neither and leaves both flags
                            // false.
                            if (e.Result[0].ID>0)
                            {
                                int indexRule = 0;
                                var userTimeLine = current;
                                m.IrregularDays.Add(new IrregularDayModel()
                                {

                                    ID = userTimeLine.ID,
                                    StarWork = new TimeSpan(0, userTimeLine.DutyStart, 0),
                                    EndWork = new TimeSpan(0, userTimeLine.DutyEnd, 0),
                                    StartOverTime = new TimeSpan(0, userTimeLine.FirstOverDuration ?? 0, 0),
                                    EndOverTime = new TimeSpan(0, userTimeLine.LastOverDuration ?? 0, 0),
                                    IsRest = userTimeLine.MiddelType ?? false,
                                    IsMiddelOverWork = !userTimeLine.MiddelType ?? false,
                                    StartMiddelOverWork = new TimeSpan(0, userTimeLine.MiddelType == false ? (short)userTimeLine.MiddelStart : 00, 0),
                                    EndMiddelOverWork = new TimeSpan(0, userTimeLine.MiddelType == false ? (short)userTimeLine.MiddelEnd : 00, 0),
                                    StartRest = new TimeSpan(0, userTimeLine.MiddelType == true ? (short)userTimeLine.MiddelStart : 00, 0),
                                    EndRest = new TimeSpan(0, userTimeLine.MiddelType == true ? (short)userTimeLine.MiddelEnd : 00, 0),
                                });
                                indexRule++;
                            }
                        }

                        // The employee collection is created on the first row that needs it.
                        if (prvViewModel.IrregularEmployees==null)
                        {
                            prvViewModel.IrregularEmployees = new ObservableCollection<IrregularGroupModel>();
                        }
                        prvViewModel.IrregularEmployees.Add(m);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the display name as first and last name joined by a space, and the personnel code,
        /// on the employee row whose GroupID equals the returned UserID. Replies with an error, a
        /// null result, a non-positive UserID or no matching row, for example after the tab handler
        /// cleared the list, are ignored.
        /// </summary>
        void prvUserClient_GetUserCompleted(object sender, Minolin.Time.Silverlight.General.UserServiceReference.GetUserCompletedEventArgs e)
        {
            if (e.Error==null)
            {
                if ((e.Result!=null)&&(e.Result.UserID>0))
                {
                    IrregularGroupModel m = prvViewModel.IrregularEmployees == null ? null : prvViewModel.IrregularEmployees.FirstOrDefault(n => n.GroupID == e.Result.UserID);
                    if (m != null)
                    {
                        m.Name = e.Result.FirstName + " " + e.Result.LastName;
                        m.PersonelCode = e.Result.PersonelCode;
                    }
                }
            }
        }

        /// <summary>
        /// The user state is the index of the record just added; on success the next record is
        /// sent, so records are saved one after another. On an error or a failed result a message
        /// is shown and the chain stops, leaving the records before this index already saved.
        /// </summary>
        void prvShiftService_AddGroupTimeLineCompleted(object sender, AddGroupTimeLineCompletedEventArgs e)
        {
            // The && keeps e.Result from being read when the call itself failed.
            if (e.Error==null && e.Result.IsSucceeded)
            {
                int current = (int)e.UserState;
                SetTimeLine(current + 1);
            }
            else
            {
                MessageBox.Show("ذخیره اطلاعات با مشکل مواجه شد");
            }
        }

        /// <summary>
        /// Same chain step as the add handler, for records that already had an ID.
        /// </summary>
        void prvShiftService_EditGroupTimeLineCompleted(object sender, EditGroupTimeLineCompletedEventArgs e)
        {
            if (e.Error==null && e.Result.IsSucceeded)
            {
                int current = (int)e.UserState;
                SetTimeLine(current + 1);
            }
            else
            {
                MessageBox.Show("ذخیره اطلاعات با مشکل مواجه شد");
            }
        }

        /// <summary>
        /// Builds one grid row for the work group whose index in AuthorizedWorkGroups came back as
        /// user state, then continues the load chain with the next index. An error or null result
        /// ends the chain, so later groups get no row until the next reload.
        /// </summary>
        void prvShiftService_GetGroupTimeLineCompleted(object sender, GetGroupTimeLineCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result != null)
                {
                    int indexworkgroup = (int)e.UserState;
                    var currentworkgroup = GlobalData.AuthorizedWorkGroups[indexworkgroup];
                    IrregularGroupModel m = new IrregularGroupModel() { Name = currentworkgroup.WorkGroupName, GroupID = currentworkgroup.WorkGroupID };
                    m.IrregularDays = new System.Collections.ObjectModel.ObservableCollection<IrregularDayModel>();
                    // An empty result gives the row seven blank cells.
                    if (e.Result.Count > 0)
                    {
                        if (e.Result[0].ID > 0)
                        {
                            int indexRule = 0;

                            // The request covered the day before through the day after the week,
                            // so records are split into the seven shown days and the neighbours
                            // outside them.
                            var start = prvViewModel.StartDate;
                            var end = prvViewModel.StartDate.AddDays(6);
                            var q = e.Result.Where(n => (n.Date >= start) && n.Date <= end).ToList();
                            // First is the first record dated before StartDate, which in the
                            // requested range is the day before the week; CheckTimeValid uses it
                            // to see whether the week's first shift clashes with the previous
                            // day's shift.
                            var first = e.Result.Where(n => n.Date < start).FirstOrDefault();
                            var last = e.Result.Where(n => n.Date > end).LastOrDefault();
                            // Add throws on a key already present, so every reload clears this
                            // dictionary before the chain restarts.
                            prvStartAndEnd.Add(currentworkgroup.WorkGroupID, new FirstAndLast() { First = first, Last = last });
                            // q is walked with indexRule while the seven days are walked with i; a
                            // record fills day i only when its date equals Days[i], otherwise day
                            // i gets a blank cell and the same record is compared with the next
                            // day. Records must be in date order, e.g. records for days 0 and 3
                            // give filled, blank, blank, filled, blank, blank, blank.
                            for (int i = 0; i < 7; i++)
                            {
                                if (q.Count > indexRule)
                                {
                                    if (q[indexRule].Date == prvViewModel.Days[i].ToDateTime())
                                    {
                                        var userTimeLine = q[indexRule];
                                        // IndexDay and IndexGroup let the copy buttons and the tab
                                        // handler find neighbouring cells by position; a filled
                                        // cell starts white and assigned.
                                        m.IrregularDays.Add(new IrregularDayModel()
                                        {
                                            ID = userTimeLine.ID,
                                            IndexDay = i,
                                            IndexGroup = prvViewModel.IrregularGroups.Count,
                                            StarWork = new TimeSpan(0, userTimeLine.DutyStart, 0),
                                            EndWork = new TimeSpan(0, userTimeLine.DutyEnd, 0),
                                            StartOverTime = new TimeSpan(0, userTimeLine.FirstOverDuration ?? 0, 0),
                                            EndOverTime = new TimeSpan(0, userTimeLine.LastOverDuration ?? 0, 0),
                                            IsRest = userTimeLine.MiddelType ?? false,
                                            IsMiddelOverWork = !userTimeLine.MiddelType ?? false,
                                            StartMiddelOverWork = new TimeSpan(0, userTimeLine.MiddelType == false ? (short)userTimeLine.MiddelStart : 00, 0),
                                            EndMiddelOverWork = new TimeSpan(0, userTimeLine.MiddelType == false ? (short)userTimeLine.MiddelEnd : 00, 0),
                                            StartRest = new TimeSpan(0, userTimeLine.MiddelType == true ? (short)userTimeLine.MiddelStart : 00, 0),
                                            EndRest = new TimeSpan(0, userTimeLine.MiddelType == true ? (short)userTimeLine.MiddelEnd : 00, 0),
                                            Background = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255)),
                                            IsAssign = true
                                        });
                                        indexRule++;
                                        // Skips the blank-cell add below for a day that was
                                        // filled.
                                        continue;
                                    }
                                }
                                // A blank cell has a null ID, so it becomes a new record on save;
                                // its zero duty times keep it out of the save unless the user
                                // fills them in.
                                m.IrregularDays.Add(new IrregularDayModel()
                                {
                                    ID = null,
                                    IndexDay = i,
                                    IndexGroup = prvViewModel.IrregularGroups.Count,
                                    StarWork = new TimeSpan(),
                                    EndWork = new TimeSpan(),
                                    StartOverTime = new TimeSpan(),
                                    EndOverTime = new TimeSpan(),
                                    IsRest = false,
                                    IsMiddelOverWork = false,
                                    StartMiddelOverWork = new TimeSpan(),
                                    EndMiddelOverWork = new TimeSpan(),
                                    EndRest = new TimeSpan(),
                                    StartRest = new TimeSpan(),
                                    Background = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255)),
                                    IsAssign = true
                                });
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 7; i++)
                        {
                            m.IrregularDays.Add(new IrregularDayModel()
                              {
                                  ID = null ,
                                  IndexDay = i,
                                  IndexGroup = prvViewModel.IrregularGroups.Count,
                                  StarWork = new TimeSpan(),
                                  EndWork = new TimeSpan(),
                                  StartOverTime = new TimeSpan(),
                                  EndOverTime = new TimeSpan(),
                                  IsRest = false,
                                  IsMiddelOverWork = false,
                                  StartMiddelOverWork = new TimeSpan(),
                                  EndMiddelOverWork = new TimeSpan(),
                                  EndRest = new TimeSpan(),
                                  StartRest = new TimeSpan(),
                                  Background = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255)),
                                  IsAssign = true
                              });
                        }
                    }

                    // Group rows are added in completion order, and day cells keep the row's index
                    // in IrregularGroups as IndexGroup; groups of other shift types get no row.
                    prvViewModel.IrregularGroups.Add(m);
                    // Continues the chain from the next index; GetWorkGruopsTimeLines skips groups
                    // of other shift types.
                    GetWorkGruopsTimeLines(indexworkgroup + 1);
                }
            }
        }

        void VaryIrrgegularWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The first load starts from group index 0 once the window is shown.
            GetWorkGruopsTimeLines(0);
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the ChildWindow and reports the choice to its opener.
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
        /// <summary>
        /// دریافت برنامه زمانی گروه‌ها
        /// </summary>
        private void GetWorkGruopsTimeLines(int indexworkgroup)
        {
            // The range starts a day before the week and ends a day after it, so the neighbouring
            // days' records come back with the week.
            DateTime start = prvViewModel.StartDate.AddDays(-1);
            DateTime end = prvViewModel.StartDate.AddDays(7);

            
            // Set once a request is sent, so each call starts at most one request. Groups of other
            // shift types are skipped by index, and when no matching group remains the loop ends
            // and the load chain stops.
            bool IsBigan = false;

            while (indexworkgroup < GlobalData.AuthorizedWorkGroups.Count&&!IsBigan)
            {
                var current = GlobalData.AuthorizedWorkGroups[indexworkgroup];
                if (current.ShiftTypeID == ShiftTypeID)
                {
                    // The index goes as user state so the completion handler knows which group the
                    // reply belongs to and where to resume.
                    prvShiftService.GetGroupTimeLineAsync(GlobalData.CurrentUser.Token, current.WorkGroupID, start, end, indexworkgroup);
                    IsBigan = true;
                }
                else
                {
                    indexworkgroup++;
                }
            }
        }

        private void uxRefreshButten_Click(object sender, RoutedEventArgs e)
        {
            // Reloads the same week: rows and stored neighbours are cleared first, so the new
            // chain numbers rows from 0 and the dictionary gets no duplicate keys.
            prvViewModel.IrregularGroups.Clear();
            prvStartAndEnd.Clear();
            GetWorkGruopsTimeLines(0);
        }

        private void uxBackButten_Click(object sender, RoutedEventArgs e)
        {
            // Moves the week back seven days, then reloads as the refresh button does.
            prvViewModel.StartDate = prvViewModel.StartDate.AddDays(-7);
            prvViewModel.IrregularGroups.Clear();
            prvStartAndEnd.Clear();
            GetWorkGruopsTimeLines(0);
        }

        private void uxNextButten_Click(object sender, RoutedEventArgs e)
        {
            // Moves the week forward seven days, then reloads.
            prvViewModel.StartDate = prvViewModel.StartDate.AddDays(7);
            prvViewModel.IrregularGroups.Clear();
            prvStartAndEnd.Clear();
            GetWorkGruopsTimeLines(0);
        }

        private void uxSaveButten_Click(object sender, RoutedEventArgs e)
        {
            // Validates every cell, converts scheduled cells into TimeLine records, checks them
            // across days and then starts the save chain; nothing is sent if any message was
            // collected.
            prvTimeLine=new List<TimeLine>();
            // Messages accumulate here for all cells, so the user sees every missing field at
            // once.
            string Error = "";
            foreach (var group in prvViewModel.IrregularGroups)//گروهها
            {
                // Cells are read in row order, so dayofweek indexes Days in step with the cell's
                // position.
                int dayofweek = 0;
                foreach (var day in group.IrregularDays)
                {
                    //بررسی اینکه اطلاعات موجود در همه فیلدها  وارد شده باشه
                    #region Var

                    if (!(day.StarWork.HasValue))
                    {
                        Error += string.Format("لطفاساعت شروع کار را در تاریخ {0} برای گروه {1} درست کنید\n\r", prvViewModel.Days[dayofweek], group.Name);
                    }
                    if (!(day.EndWork.HasValue))
                    {
                        Error += string.Format("لطفاساعت پایان کار را در تاریخ {0} برای گروه {1} درست کنید\n\r", prvViewModel.Days[dayofweek], group.Name);
                    }
                    if (!(day.StartMiddelOverWork.HasValue))
                    {
                        Error += string.Format("لطفاساعت شروع اضافه کار میانی را در تاریخ {0} برای گروه {1} درست کنید\n\r", prvViewModel.Days[dayofweek], group.Name);
                    }
                    if (!(day.EndMiddelOverWork.HasValue))
                    {
                        Error += string.Format("لطفاساعت پایان اضافه کار میانی را در تاریخ {0} برای گروه {1} درست کنید\n\r", prvViewModel.Days[dayofweek], group.Name);
                    }
                    if (!(day.StartOverTime.HasValue))
                    {
                        Error += string.Format("لطفاساعت شروع اضافه کار را در تاریخ {0} برای گروه {1} درست کنید\n\r", prvViewModel.Days[dayofweek], group.Name);
                    }
                    if (!(day.EndOverTime.HasValue))
                    {
                        Error += string.Format("لطفاساعت پایان اضافه کار را در تاریخ {0} برای گروه {1} درست کنید\n\r", prvViewModel.Days[dayofweek], group.Name);
                    }
                    if (!(day.StartRest.HasValue))
                    {
                        Error += string.Format("لطفاساعت شروع استراحت را در تاریخ {0} برای گروه {1} درست کنید\n\r", prvViewModel.Days[dayofweek], group.Name);
                    }
                    if (!(day.EndRest.HasValue))
                    {
                        Error += string.Format("لطفاساعت پایان استراحت را در تاریخ {0} برای گروه {1} درست کنید\n\r", prvViewModel.Days[dayofweek], group.Name);
                    }

                    #endregion
                    // Once any message exists no further records are built, though checking goes
                    // on. Minutes come from TotalMinutes cast to short, e.g. 08:30 gives 510.
                    // MiddelType is null when neither flag is set, true for a rest only, and false
                    // otherwise, so middle overtime wins when both are set; the middle minutes
                    // follow the same choice. Zero overtime becomes null, and ID -1 marks a cell
                    // with no record.
                    if (string.IsNullOrEmpty(Error) && (day.StarWork.Value.Ticks > 0) && (day.EndWork.Value.Ticks > 0))
                    {
                        //اگر در یک روز ساعت شروع و پایان ساعت نداشته باشه درنظر گرفته نمیشود
                        prvTimeLine.Add(new TimeLine()
                        {
                            ID = day.ID ?? -1,
                            GroupOrUserID = group.GroupID,
                            Date = prvViewModel.Days[dayofweek].ToDateTime(),
                            DutyStart = (short)day.StarWork.Value.TotalMinutes,
                            DutyEnd = (short)day.EndWork.Value.TotalMinutes,
                            MiddelType = (day.IsRest == false && day.IsMiddelOverWork == false) ? null : (bool?)((day.IsRest == true && day.IsMiddelOverWork == false) ? true : false),
                            FirstOverDuration = (day.StartOverTime.Value.Ticks <= 0) ? null : (short?)day.StartOverTime.Value.TotalMinutes,
                            LastOverDuration = (day.EndOverTime.Value.Ticks <= 0) ? null : (short?)day.EndOverTime.Value.TotalMinutes,
                            MiddelStart = (day.IsRest == false && day.IsMiddelOverWork == false) ? null : (short?)((day.IsRest == true && day.IsMiddelOverWork == false) ? day.StartRest.Value.TotalMinutes : day.StartMiddelOverWork.Value.TotalMinutes),
                            MiddelEnd = (day.IsRest == false && day.IsMiddelOverWork == false) ? null : (short?)((day.IsRest == true && day.IsMiddelOverWork == false) ? day.EndRest.Value.TotalMinutes : day.EndMiddelOverWork.Value.TotalMinutes)

                        });
                    }
                    // dayofweek advances for skipped cells too, keeping it aligned with Days.
                    dayofweek++;
                }
            }
            // CheckTimeValid runs only when every field is filled; its messages are appended to
            // Error through ref.
            if ((string.IsNullOrEmpty(Error))&& CheckTimeValid(prvTimeLine,ref Error))
            {
                SetTimeLine(0);
            }
            else
            {
                MessageBox.Show(Error);
            }

        }

        /// <summary>
        /// Sends record indextimeline, as an add for a negative ID and as an edit otherwise, with
        /// the index as user state; the add and edit completion handlers call back with the next
        /// index. An index at or past the end does nothing, which ends the chain, and an empty list
        /// sends nothing.
        /// </summary>
        private void SetTimeLine(int indextimeline)
        {
            if (prvTimeLine.Count > indextimeline)
            {
                if (prvTimeLine[indextimeline].ID < 0)
                {
                    prvShiftService.AddGroupTimeLineAsync(GlobalData.CurrentUser.Token,prvTimeLine[indextimeline],indextimeline);
                }
                else
                {
                    prvShiftService.EditGroupTimeLineAsync(GlobalData.CurrentUser.Token, prvTimeLine[indextimeline], indextimeline);
                }
            }
        }

        private void uxCloseButten_Click(object sender, RoutedEventArgs e)
        {
            // Close leaves DialogResult unset.
            this.Close();
        }

        /// <summary>
        /// Copies the clicked cell onto the next day of the same row; the last day has no next cell
        /// and is left alone.
        /// </summary>
        private void uxCopyLeftButton_Click(object sender, RoutedEventArgs e)
        {
            var current = ((IrregularDayModel)((sender as Button).DataContext));
            if (prvViewModel.IrregularGroups[current.IndexGroup].IrregularDays.Count > current.IndexDay + 1)
            {
                var dest = prvViewModel.IrregularGroups[current.IndexGroup].IrregularDays[current.IndexDay + 1];
                copyDay(dest, current);
            }
        }

        /// <summary>
        /// Copies only the times and the rest and middle-overtime flags; ID, IndexDay, IndexGroup,
        /// Background and IsAssign stay as they were, so a copied cell keeps its own record and is
        /// saved as an edit or an add according to its own ID.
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
        /// <summary>
        /// Copies the clicked cell onto the same day of the next row; this reaches the row below
        /// only while IndexGroup equals the row's position, and the last row has no row below.
        /// </summary>
        private void uxCopyDownButten_Click(object sender, RoutedEventArgs e)
        {
            var current = ((IrregularDayModel)((sender as Button).DataContext));
            if (prvViewModel.IrregularGroups.Count > current.IndexGroup + 1)
            {
                var dest = prvViewModel.IrregularGroups[current.IndexGroup + 1].IrregularDays[current.IndexDay];
                copyDay(dest, current);
            }

        }

        /// <summary>
        /// Copies every cell of the clicked row onto the next row, day by day.
        /// </summary>
        private void uxCopyGroupButten_Click(object sender, RoutedEventArgs e)
        {
            var current = ((IrregularGroupModel)((sender as Button).DataContext));
            foreach (var day in current.IrregularDays)
            {
                if (prvViewModel.IrregularGroups.Count > day.IndexGroup + 1)
                {
                    var dest = prvViewModel.IrregularGroups[day.IndexGroup + 1].IrregularDays[day.IndexDay];
                    copyDay(dest, day);
                }
            }
        }

        /// <summary>
        /// Checks the records of each group or user, in list order, against the shift before them.
        /// For each record it works out when the previous shift's duty and last overtime end, in
        /// minutes from the start of this record's day, and reports an error if that end lies more
        /// than a day in or passes this shift's start minus its first overtime. It also limits
        /// overtime to one day and the two middle values to the duty length. Returns false after
        /// the first group with any message, otherwise true, including for an empty list.
        /// </summary>
        private bool CheckTimeValid(List<TimeLine> day, ref string error)
        {
            // Minutes in one day.
            const ushort DayMinute = 1440;
            var tt = day.GroupBy(n => n.GroupOrUserID).ToList();
            foreach (IGrouping<int, TimeLine> item in tt)
            {
                // The stored record from before the week seeds the check, so the week's first day
                // is compared with the day before; without it the check starts at Days[0] with
                // nothing carried over.
                TimeLine t = null;
                if (prvStartAndEnd.ContainsKey(item.Key))
                {
                    t = prvStartAndEnd[item.Key].First;
                }
                DateTime prvDate = prvViewModel.Days[0].ToDateTime();
                var startEnd = 0;
                int prvExtraTimeEnd = 0;

                if (t != null)
                {
                    prvDate = t.Date.AddDays(1);
                    // Duty length wraps past midnight when the end is not after the start, e.g.
                    // start 1320 and end 360 give 1440 - 1320 + 360 = 480; an equal start and end
                    // counts as a full day.
                    startEnd = t.DutyEnd - t.DutyStart <= 0 ? DayMinute - t.DutyStart + t.DutyEnd : t.DutyEnd - t.DutyStart;
                    // End of the previous shift in minutes from the start of its own day, e.g.
                    // 1320 + 480 + 60 of last overtime = 1860.
                    prvExtraTimeEnd = t.DutyStart + startEnd + ((t.MiddelType.HasValue) ? t.MiddelStart.Value + t.MiddelEnd.Value : 0) + (t.LastOverDuration ?? 0);
                }
                foreach (var timeline in item)
                {
                    // Each skipped day takes 1440 minutes off the carried end; the loop stops once
                    // prvDate reaches seven days past the record's date.
                    while (prvDate != timeline.Date && prvDate < timeline.Date.AddDays(7))
                    {
                        prvDate = prvDate.AddDays(1);
                        prvExtraTimeEnd -= DayMinute;
                    }

                    // A prvDate more than seven days past the record's date adds a general
                    // calculation message.
                    if (prvDate > timeline.Date.AddDays(7))
                    {
                        error += string.Format("مشکل در محاسبات");
                    }
                    if (prvDate == timeline.Date)
                    {
                        // One more day moves the carried end into this record's day: 1860 - 1440 =
                        // 420, so the previous shift ends at 07:00 here. A value still above 1440
                        // would mean it covers this whole day.
                        prvExtraTimeEnd -= DayMinute;
                        if (prvExtraTimeEnd > DayMinute)
                        {
                            error += string.Format("تاریخ {0} دارای مشکل ساعت  در گروه {1} کاری میباشد", ShamsiDate.FromGregorian(timeline.Date), GlobalData.AuthorizedWorkGroups.FirstOrDefault(n => n.WorkGroupID == timeline.GroupOrUserID).WorkGroupName);
                        }
                    }
                    if (timeline.FirstOverDuration > DayMinute)
                    {
                        error += string.Format("تاریخ {0} دارای مشکل اضافه کار اول در گروه {1} کاری میباشد", ShamsiDate.FromGregorian(timeline.Date), GlobalData.AuthorizedWorkGroups.FirstOrDefault(n => n.WorkGroupID == timeline.GroupOrUserID).WorkGroupName);
                    }
                    if (timeline.LastOverDuration > DayMinute)
                    {
                        error += string.Format("تاریخ {0} دارای مشکل اضافه کار اخر در گروه {1} کاری میباشد", ShamsiDate.FromGregorian(timeline.Date), GlobalData.AuthorizedWorkGroups.FirstOrDefault(n => n.WorkGroupID == timeline.GroupOrUserID).WorkGroupName);
                    }
                    // Room between the carried end and the start of this shift's first overtime,
                    // e.g. DutyStart 480 with 60 of first overtime gives 480 - (60 + 420) = 0,
                    // which passes, while 90 gives -30 and an error.
                    var first = timeline.DutyStart - ((timeline.FirstOverDuration ?? 0) + prvExtraTimeEnd);
                    if (first < 0)
                    {
                        error += string.Format("تاریخ {0} دارای مشکل ساعت  در گروه {1} کاری میباشد", ShamsiDate.FromGregorian(timeline.Date), GlobalData.AuthorizedWorkGroups.FirstOrDefault(n => n.WorkGroupID == timeline.GroupOrUserID).WorkGroupName);
                    }
                    // Same wrap rule as for the stored record, applied to this shift's own duty
                    // length.
                    var end = timeline.DutyEnd - timeline.DutyStart <= 0 ? DayMinute - timeline.DutyStart + timeline.DutyEnd : timeline.DutyEnd - timeline.DutyStart;
                    if (timeline.MiddelType.HasValue)
                    {
                        if (timeline.MiddelStart + timeline.MiddelEnd > end)
                        {
                            error += string.Format("تاریخ {0} دارای مشکل اضافه کار میانی  در گروه{1} کاری میباشد", ShamsiDate.FromGregorian(timeline.Date), GlobalData.AuthorizedWorkGroups.FirstOrDefault(n => n.WorkGroupID == timeline.GroupOrUserID).WorkGroupName);
                        }
                    }
                    // This shift's end carried to the next record: start plus duty length plus
                    // last overtime, measured from the start of this day.
                    prvExtraTimeEnd = timeline.DutyStart + end + (timeline.LastOverDuration ?? 0);
                    // The next expected day is the one after this record.
                    prvDate = prvDate.AddDays(1);
                }
                // Messages from this group end the check here, and later groups are not examined.
                if (!string.IsNullOrEmpty(error))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Moves the selection highlight: the old cell goes back to white and the clicked cell
        /// becomes the SelectedItem that the tab handler reads.
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (prvViewModel.SelectedItem != null)
            {
                prvViewModel.SelectedItem.Background = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            }
            prvViewModel.SelectedItem = (sender as Border).DataContext as IrregularDayModel;
            prvViewModel.SelectedItem.Background = new SolidColorBrush(Color.FromArgb(255, 220, 230, 235));
        }
    }
  
}
