/*
 * Lets the user create or edit a work calendar for one Shamsi year and save it through the
 * work-group service. The window works on a copy of the given calendar. Year wraps that copy as
 * thirteen MonthItem rows of DayItem cells, and each DayItem writes its holiday type straight into
 * a CalendarDay of that copy, so editing cells edits the calendar that is later sent.
 * WeekItemCollection maps the weekend drop-down to a bitmask kept in Calendar.Weekends and marks
 * every matching weekday. OK validates the input, Apply sends only the typed days as an add or an
 * edit, and the completion handlers close the window with DialogResult true on success.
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
using System.Collections.ObjectModel;
using System.ComponentModel;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Localization;
using Solmevel.Silverlight.Markup;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.GeneralServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Minolin.Time.TextResource;
using Calendar = Minolin.Time.Silverlight.General.WorkGroupServiceReference.Calendar;
using HolidayType = Minolin.Time.Silverlight.General.GeneralServiceReference.HolidayType;

namespace Minolin.Time.Silverlight.WorkGroup
{
    public partial class CalendarWindow : ChildWindow
    {
        /// <summary>
        /// One client per window; its add and edit completion events are wired in the constructor.
        /// </summary>
        WorkGroupServiceClient prvClient = new WorkGroupServiceClient();
        /// <summary>
        /// Replaced whenever CalendarYear changes, so read it fresh rather than caching it;
        /// Year.Calendar is the same object as DataContext.
        /// </summary>
        public Year Year;
        /// <summary>
        /// True while the weekend bitmask is being pushed into WeekItems, so
        /// uxWeekendsComboBox_SelectedItemsChanged ignores the resulting Selected changes instead
        /// of overwriting day types; it starts true and is cleared in ChildWindow_Loaded.
        /// </summary>
        private bool prvInit = true;
        /// <summary>
        /// When true, Apply asks for confirmation before editing an existing calendar.
        /// </summary>
        private bool prvHasWorkGroup;

        #region Constructor Method
        public CalendarWindow(Calendar calendar, bool hasWorkGroup)
        {
            InitializeComponent();

            Width = GlobalData.UICulture == "fa" ? 790 : 850;

            prvClient.AddCalendarCompleted += new EventHandler<AddCalendarCompletedEventArgs>(prvClient_AddCalendarCompleted);
            prvClient.EditCalendarCompleted += new EventHandler<EditCalendarCompletedEventArgs>(prvClient_EditCalendarCompleted);

            Calendar item;
            if (calendar == null)
            {
                item = new Calendar();
                item.CalendarName = string.Empty;
                item.CalendarYear = ShamsiDate.Today.Year;
                // With exactly one authorized organization it is preselected; otherwise
                // OrganizationID stays 0 and OKButton_Click asks for one.
                if (GlobalData.AuthorizedOrganizations.Count == 1)
                    item.OrganizationID = GlobalData.AuthorizedOrganizations[0].OrganizationID;
            }
            else
            {
                // The existing calendar is copied with new CalendarDay objects carrying only
                // HolidayTypeID and Date, so edits in the window do not touch the caller's
                // calendar or its days.
                item = CopyCalendar(calendar, calendar.CalendarDays.Select(n => new CalendarDay() { HolidayTypeID = n.HolidayTypeID, Date = n.Date }));
            }

            prvHasWorkGroup = hasWorkGroup;
            // Building Year fills the copy's CalendarDays (see Year and DayItem), so it happens
            // before binding; the width of 40 or 100 is handed to every MonthItem.
            Year = new Year(GlobalData.HolidayTypes, item, GlobalData.UICulture == "fa" ? 40 : 100);
            DataContext = item;

            // CalendarYear changes rebuild the whole grid, see Calendar_PropertyChanged.
            item.PropertyChanged += Calendar_PropertyChanged;
        }

        #endregion

        #region Event Handlers
        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting Value from the Weekends bitmask selects the matching drop-down items while
            // prvInit is still true, so day types loaded from the calendar are not overwritten.
            uxCalendarDetailListBox.ItemsSource = Year;
            ((WeekItemCollection)Resources["WeekItems"]).Value = Year.Calendar.Weekends;
            prvInit = false;
        }

        /// <summary>
        /// On success the returned ID is stored and untyped days are dropped from the window's
        /// calendar so it matches what was saved, then the window closes. A failed result shows the
        /// resource text named after its ErrorType; when e.Error is set, only the busy indicator is
        /// hidden and the window stays open.
        /// </summary>
        private void prvClient_AddCalendarCompleted(object sender, AddCalendarCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    Year.Calendar.CalendarID = Convert.ToInt32(e.Result.Value);
                    Year.Calendar.CalendarDays.RemoveBy(n => n.HolidayTypeID.HasValue == false);
                    DialogResult = true;
                }
                else
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
        }

        /// <summary>
        /// Same as the add handler, without assigning an ID because the calendar already has one.
        /// </summary>
        private void prvClient_EditCalendarCompleted(object sender, EditCalendarCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    Year.Calendar.CalendarDays.RemoveBy(n => n.HolidayTypeID.HasValue == false);
                    DialogResult = true;
                }
                else
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
        }

        /// <summary>
        /// A new year invalidates every date, so weekends are reset to 0, all days are cleared and
        /// Year is rebuilt; DayItem then creates an untyped CalendarDay for each date of the new
        /// year. prvInit is raised around the reset so zeroing WeekItems does not fire day updates,
        /// and the legend returns to its first entry.
        /// </summary>
        void Calendar_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CalendarYear")
            {
                prvInit = true;
                ((WeekItemCollection)Resources["WeekItems"]).Value = 0;
                var item = Year.Calendar;
                item.Weekends = 0;
                item.CalendarDays.Clear();
                Year = new Year(GlobalData.HolidayTypes, item, GlobalData.UICulture == "fa" ? 40 : 100);
                uxCalendarDetailListBox.ItemsSource = Year;
                uxHolidayLegendListBox.SelectedIndex = 0;
                prvInit = false;
            }
        }

        /// <summary>
        /// Toggling a weekday sets holiday type ID 1 on every day of months 1 to 12 whose
        /// WeekDayIndex equals that item's position, or clears the type when deselected, replacing
        /// any type set by hand on those days. Positions match because WeekItems and DayItem both
        /// use the WeekDays resource and DayItem indexes it by DayOfWeek.
        /// </summary>
        private void uxWeekendsComboBox_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            if (prvInit)
                return;
            var weekItems = (WeekItemCollection)Resources["WeekItems"];
            var weekItem = (WeekItem)e.Item;
            int index = weekItems.IndexOf(weekItem);

            var item = uxCalendarDetailListBox.ItemsSource as Year;
            // The header row is skipped; its cells have no CalendarDay to write to.
            foreach (var month in item.Where(n => n.Month != 0))
            {
                foreach (var day in month)
                {
                    if (day.WeekDayIndex == index)
                    {
                        if (weekItem.Selected)
                        {
                            day.HolidayType = 1;
                        }
                        else
                        {
                            day.HolidayType = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Weekends is only written back here, when the drop-down closes, and OKButton_Click checks
        /// this stored value.
        /// </summary>
        private void uxWeekendsComboBox_DropDownClosed(object sender, EventArgs e)
        {
            var weekItems = (WeekItemCollection)Resources["WeekItems"];

            Year.Calendar.Weekends = weekItems.Value;
        }

        /// <summary>
        /// Collects every validation message before showing any, and stores the trimmed name when
        /// it is not blank. The start-date check applies only to new calendars (CalendarID 0): a
        /// Shamsi year earlier than the year of ApplicationStartDate is rejected. With Weekends at
        /// 0 the user must confirm before Apply runs; answering No leaves the window open.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            var messages = new List<string>();
            if (Year.Calendar.CalendarName == null || Year.Calendar.CalendarName.Trim() == string.Empty)
                messages.Add(Minolin.Time.TextResource.Resources.PleaseEnterName);
            else
                Year.Calendar.CalendarName = Year.Calendar.CalendarName.Trim();
            if (Year.Calendar.OrganizationID == 0)
                messages.Add(Minolin.Time.TextResource.Resources.PleaseSelectOrganization);
            if (Year.Calendar.CalendarID == 0 && Year.Calendar.CalendarYear < ShamsiDate.FromGregorian(GlobalData.Settings.ApplicationStartDate.Value).Year)
                messages.Add(Minolin.Time.TextResource.Resources.CalendarYearIsLessThanApplicationStartDateYear);
            if (messages.Count > 0)
            {
                uxValidationSummary.Show(messages.ToArray());
            }
            else
            {
                if (Year.Calendar.Weekends > 0)
                    Apply();
                else if (Year.Calendar.Weekends == 0)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.CalendarSavedWithoutAnyHoliday, Minolin.Time.TextResource.Resources.Warning, MessageBoxButtons.YesNo, r =>
                        {
                            if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                                Apply();
                        });
                }
            }
        }

        /// <summary>
        /// Chooses add for CalendarID 0 and edit otherwise; editing a calendar already used by a
        /// work group needs a Yes first, and a No sends nothing. The busy indicator stays up until
        /// the matching completion handler hides it.
        /// </summary>
        private void Apply()
        {
            // Days with no holiday type are sent to the service only as far as they carry a type;
            // untyped entries are left out of the copy that is sent.
            var calendar = CopyCalendar(Year.Calendar, Year.Calendar.CalendarDays.Where(n => n.HolidayTypeID.HasValue));
            if (Year.Calendar.CalendarID == 0)
            {
                uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Inserting);
                prvClient.AddCalendarAsync(GlobalData.CurrentUser.Token, calendar);
            }
            else
            {
                if (prvHasWorkGroup)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ConfirmEditCalendarWithWorkGroup, Minolin.Time.TextResource.Resources.Warning, MessageBoxButtons.YesNo, r =>
                    {
                        if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                        {
                            uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Updating);
                            prvClient.EditCalendarAsync(GlobalData.CurrentUser.Token, calendar);
                        }
                    });
                }
                else
                {
                    uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Updating);
                    prvClient.EditCalendarAsync(GlobalData.CurrentUser.Token, calendar);
                }
            }
        }

        /// <summary>
        /// A new Calendar with every field of source except the days, which come from days.
        /// </summary>
        private static Calendar CopyCalendar(Calendar source, IEnumerable<CalendarDay> days)
        {
            // The days sequence is enumerated here into a new collection, so later changes to the
            // source's day list do not affect the copy; the collection holds the same CalendarDay
            // objects that days yields.
            return new Calendar
            {
                CalendarDays = new ObservableCollection<CalendarDay>(days),
                CalendarID = source.CalendarID, CalendarName = source.CalendarName,
                CalendarYear = source.CalendarYear, OrganizationID = source.OrganizationID,
                Weekends = source.Weekends, WorkgroupCount = source.WorkgroupCount
            };
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Clicking a cell toggles it against the legend's selected holiday type: a day already of
        /// that type is cleared, otherwise it takes the type. Legend entry ID 0 acts as no type and
        /// always clears, as does having no legend selection. Example: a day of type 3 clicked with
        /// legend 3 becomes untyped; with legend 2 it becomes 2.
        /// </summary>
        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var border = (Border)sender;
            // Cells whose DataContext is not a DayItem are ignored.
            var day = border.DataContext as Year.MonthItem.DayItem;
            if (day != null)
            {
                var h = uxHolidayLegendListBox.SelectedItem as Minolin.Time.Silverlight.General.GeneralServiceReference.HolidayType;
                if (h != null)
                {
                    if (day.HolidayType == h.HolidayTypeID || (day.HolidayType == null && h.HolidayTypeID == 0))
                        day.HolidayType = null;
                    else
                    {
                        if (h.HolidayTypeID == 0)
                            day.HolidayType = null;
                        else
                            day.HolidayType = h.HolidayTypeID;
                    }
                }
                else
                {
                    day.HolidayType = null;
                }
            }
        }
        #endregion
    }

    #region extra classes
    /// <summary>
    /// One weekday entry of the weekend drop-down; Selected raises change notification so the
    /// drop-down and Value stay in step.
    /// </summary>
    public class WeekItem : NotifyPropertyChangedBase
    {
        public string WeekDay { get; set; }
        public bool Selected { get { return GetValue<bool>("Selected"); } set { SetValue("Selected", value); } }
    }

    /// <summary>
    /// Holds one WeekItem per entry of the WeekDays text resource, in resource order, which is also
    /// the bit order of Value.
    /// </summary>
    public class WeekItemCollection : ReadOnlyObservableCollection<WeekItem>
    {
        public WeekItemCollection()
            : base(new ObservableCollection<WeekItem>(ResourceUtility.CreateNameIDPair((Type)null, "WeekDays", 1, ExtractType.Text, '/').Select(n => new WeekItem { WeekDay = n.Name }))) 
        { }

        /// <summary>
        /// Bit i is set when item i is selected. Example: items 0 and 6 selected give 1 + 64 = 65.
        /// The setter reads bits from the lowest up, one per item, so 65 selects items 0 and 6 and
        /// deselects the rest. Being a byte, it covers at most eight items.
        /// </summary>
        public byte Value
        {
            get
            {
                byte v = 0;
                foreach (var item in this)
                {
                    if (item.Selected)
                    {
                        int index = IndexOf(item);
                        v += (byte)Math.Pow(2, index);
                    }
                }

                return v;
            }
            set
            {
                for (int i = 0; i < Count; i++)
                {
                    int b = value % 2;
                    this[i].Selected = b == 1 ? true : false;
                    value = (byte)(value / 2);
                }
            }
        }
    }

    /// <summary>
    /// Grid model for one Shamsi year: row 0 is a header of day numbers 1 to 31 and rows 1 to 12
    /// are the months. It shares prvCalendar with the window, and each DayItem reads and writes
    /// that calendar's days.
    /// </summary>
    public class Year : ObservableCollection<Year.MonthItem>
    {
        private ushort prvYear;
        private ObservableCollection<HolidayType> prvHolidays;
        private Calendar prvCalendar;

        public Year(ObservableCollection<HolidayType> holidays, Calendar calendar, int width)
        {
            prvHolidays = holidays;
            prvCalendar = calendar;

            // A new calendar (ID 0) gets a fresh CalendarDays list with one untyped entry per day
            // from the first day of the year, 366 in a leap year, replacing any days it had; a
            // saved calendar keeps its loaded days and DayItem adds any date that is missing.
            if (calendar.CalendarID == 0)
            {
                prvCalendar.CalendarDays = new ObservableCollection<CalendarDay>();
                prvYear = (ushort) calendar.CalendarYear;
                ShamsiDate s = new ShamsiDate(1, 1, prvYear);
                int daysCount = 365 + (s.IsLeap ? 1 : 0);
                for (int i = 0; i < daysCount; i++)
                {
                    var item = new CalendarDay();
                    item.Date = s.ToDateTime();
                    prvCalendar.CalendarDays.Add(item);
                    // s++ moves to the next Shamsi day; ToDateTime gives the DateTime that is
                    // stored and later matched by DayItem.
                    s++;
                }
            }
            else
                prvYear = (ushort)calendar.CalendarYear;

            // Index 0 is the header row, 1 to 12 are the Shamsi months.
            for (int i = 0; i < 13; i++)
            {
                Add(new MonthItem(this, (byte)i, width));
            }
        }

        public Calendar Calendar { get { return prvCalendar; } }

        /// <summary>
        /// One grid row; Enabled is false only for the header row.
        /// </summary>
        public class MonthItem : ObservableCollection<MonthItem.DayItem>
        {
            private Year prvYear;
            private int prvWidth;
            public MonthItem(Year year, byte month, int width)
            {
                prvWidth = width;
                var monthes = ResourceUtility.CreateNameIDPair((Type)null, "YearMonths", 1, ExtractType.Text, '/');
                Month = month;
                prvYear = year;
                int daysInMonth;
                // The header row has 31 cells, the longest Shamsi month, each labelled with its
                // number.
                if (month == 0)
                    daysInMonth = 31;
                else
                    daysInMonth = ShamsiDate.DaysInMonth(month, year.prvYear);

                for (byte i = 0; i < daysInMonth; i++)
                {
                    Add(new DayItem(this, (byte)(i + 1)));
                }

                if (month == 0)
                    MonthName = "---";
                else
                    MonthName = monthes[month - 1].Name;
            }

            public string MonthName { get; private set; }
            public byte Month { get; private set; }
            public bool Enabled { get { return Month != 0; } }
            public int Width { get { return prvWidth; } }

            /// <summary>
            /// One cell. For months 1 to 12 it is bound to the CalendarDay of its date, found by
            /// exact DateTime match in the calendar, or created untyped and added when absent.
            /// Header cells have no CalendarDay, show only their number and keep WeekDayIndex 0.
            /// </summary>
            public class DayItem : NotifyPropertyChangedBase
            {
                private MonthItem prvMonth;
                private byte prvDay;
                private CalendarDay prvCalendarDay;

                public DayItem(MonthItem month, byte day)
                {
                    var weekdays = ResourceUtility.CreateNameIDPair((Type)null, "WeekDays", 1, ExtractType.Text, '/');
                    prvMonth = month;
                    prvDay = day;
                    if (month.Month > 0)
                    {
                        var date = new ShamsiDate(day, month.Month, month.prvYear.prvYear).ToDateTime();
                        prvCalendarDay = prvMonth.prvYear.prvCalendar.CalendarDays.FirstOrDefault(n => n.Date == date);
                        if (prvCalendarDay == null)
                        {
                            prvCalendarDay = new CalendarDay();
                            prvCalendarDay.Date = date;
                            HolidayType = null;
                            prvMonth.prvYear.prvCalendar.CalendarDays.Add(prvCalendarDay);
                        }
                        else
                            HolidayType = prvCalendarDay.HolidayTypeID;

                        var pd = new ShamsiDate(day, month.Month, month.prvYear.prvYear);
                        // Shows the first letter of the weekday name, indexed by DayOfWeek in the
                        // WeekDays resource.
                        WeekDay = weekdays[(int) pd.DayOfWeek].Name[0].ToString();
                        WeekDayIndex = pd.DayOfWeek;
                    }
                    else
                    {
                        WeekDay = day.ToString();
                    }
                }

                /// <summary>
                /// Setting the type also writes it into the bound CalendarDay and raises Color, so
                /// the cell repaints and the calendar changes in one step; prvCalendarDay is set
                /// only for cells of months 1 to 12.
                /// </summary>
                public byte? HolidayType { get { return GetValue<byte?>("HolidayType"); } set { SetValue("HolidayType", value); prvCalendarDay.HolidayTypeID = value; OnNotifyPropertyChanged("Color"); } }
                /// <summary>
                /// White when untyped, otherwise the Color of the matching entry in the holiday
                /// types passed to Year.
                /// </summary>
                public string Color
                {
                    get
                    {
                        if (HolidayType == null)
                            return "#ffffffff";
                        else
                        {
                            var item = prvMonth.prvYear.prvHolidays.First(n => n.HolidayTypeID == (int?)HolidayType);
                            return item.Color;
                        }
                    }
                }
                public string WeekDay { get; private set; }
                public byte WeekDayIndex { get; private set; }
                public MonthItem Month { get { return prvMonth; } }
            }
        }
    }
    #endregion
}
