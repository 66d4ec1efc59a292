/*
 * A WPF control for picking a date in the Persian (Shamsi) calendar while storing the selection as
 * a Gregorian DateTime? in Date, which binds two-way. OnApplyTemplate finds the named template
 * parts and wires the month and year buttons, the popup and a text box. prvPostionDate holds the
 * month being browsed, separately from Date; navigation changes only that month and refills a
 * 42-cell grid of ItemCalender items through FillItemsDayOfMonth. Checking a day cell raises
 * PropertyChanged, which DayCalender handles by unchecking the previous cell, closing the
 * drop-down and setting Date. Typed slash-separated text is parsed into Date, and
 * DataChangeCallBack brings the header, grid and text box back in line with Date whenever it
 * changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace Minolin.Core.Presentation.Controls
{
    [TemplatePart(Name = DayOfMothItems, Type = typeof(ShamsiDatePicker))]
    [TemplatePart(Name = NextMonthButton, Type = typeof(ShamsiDatePicker))]
    [TemplatePart(Name = BackMonthButton, Type = typeof(ShamsiDatePicker))]
    [TemplatePart(Name = NextYearButton, Type = typeof(ShamsiDatePicker))]
    [TemplatePart(Name = BackYearButton, Type = typeof(ShamsiDatePicker))]
    [TemplatePart(Name = TextBlockDate, Type = typeof(ShamsiDatePicker))]
    [TemplatePart(Name = PopUp, Type = typeof(ShamsiDatePicker))]
    [TemplatePart(Name = TextBoxDate, Type = typeof(ShamsiDatePicker))]
    public class ShamsiDatePicker : Control
    {
        /// <summary>
        /// OnApplyTemplate looks up these names in the control template, so the template must use
        /// exactly these names for its parts.
        /// </summary>
        private const string DayOfMothItems = "DaysOfMonth";
        private const string NextMonthButton = "NextMonth";
        private const string BackMonthButton = "BackMonth";
        private const string NextYearButton = "NextYear";
        private const string BackYearButton = "BackYear";
        private const string TextBlockDate = "TextBlockDate";
        private const string TextBoxDate = "TextBoxDate";
        private const string PopUp = "PART_Popup";

        /// <summary>
        /// PersianCalendar Calculator
        /// </summary>
        public static PersianCalendar PC = new PersianCalendar();

        /// <summary>
        /// Set to false by DayCalender after a pick and by OnMouseDown; the popup's Opened and
        /// Closed events drive mouse capture.
        /// </summary>
        public static readonly DependencyProperty IsDropDownOpenProperty = DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(ShamsiDatePicker), new PropertyMetadata(false));

        /// <summary>
        /// Binds two-way by default and pushes each change to the source at once;
        /// DataChangeCallBack updates the visuals on every change.
        /// </summary>
        public static readonly DependencyProperty DateProperty = DependencyProperty.Register("Date", typeof(DateTime?), typeof(ShamsiDatePicker),
                                                                                        new FrameworkPropertyMetadata(null, DataChangeCallBack) { BindsTwoWayByDefault = true, DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });

        /// <summary>
        /// Holds the items of the current grid; it is replaced by a new list on every fill.
        /// </summary>
        private IList prvDayOfMonth;
        /// <summary>
        /// The cell the user last checked. DayCalender compares against it to tell a repeat click
        /// from a new pick.
        /// </summary>
        private ItemCalender prvDayBefore = null;
        /// <summary>
        /// True while the previously checked cell is being unchecked in code.
        /// </summary>
        private bool prvUncheckingDay = false;
        /// <summary>
        /// True while typed text clears Date, so the text box keeps the partial input.
        /// </summary>
        private bool prvTextEditing = false;
        /// <summary>
        /// The month being shown. Navigation replaces it with day 1 of the new month, and a pick
        /// writes the chosen day into it.
        /// </summary>
        private Core.Localization.ShamsiDate prvPostionDate;
        private ItemsControl prvItemsControl;
        private TextBlock prvTextBlockDate;
        private Popup prvPopup;
        /// <summary>
        /// Looked up with an "as" cast, so it is null if the template has no part of this type
        /// under the expected name.
        /// </summary>
        private TextNumeric prvTextBox;

        static ShamsiDatePicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ShamsiDatePicker), new FrameworkPropertyMetadata(typeof(ShamsiDatePicker)));
        }

        /// <summary>
        /// رویداد تغییر تاریخ می باشد
        /// </summary>
        /// <param name="Control">کنترل ایجاد کننده رویداد</param>
        /// <param name="arg">آرگومان ارسالی</param>
        private static void DataChangeCallBack(DependencyObject Control, DependencyPropertyChangedEventArgs arg)
        {
            var ex = Control as ShamsiDatePicker;

            if (arg.NewValue != arg.OldValue)
            {
                // A non-null header block means the template has been applied; before that,
                // OnApplyTemplate reads Date itself.
                if (ex.Date.HasValue && ex.prvTextBlockDate != null)
                {
                    ex.prvPostionDate = Core.Localization.ShamsiDate.FromGregorian(ex.Date.Value);

                    // Header text is the year, a comma, then the month name.
                    ex.prvTextBlockDate.Text = ex.prvPostionDate.Year.ToString() + "," + ex.prvPostionDate.MonthName;

                    if (ex.prvItemsControl != null)
                    {
                        ex.FillItemsDayOfMonth();
                    }

                    // Writing the text raises TextChanged. When the text parses back to the same
                    // date, that handler finds no difference from Date and changes nothing.
                    ex.prvTextBox.Text = ex.prvPostionDate.ToString();
                }
                else if (ex.prvTextBlockDate != null)
                {
                    // When the clearing came from typing, the partial input stays in the box so
                    // the user can keep typing.
                    if (!ex.prvTextEditing)
                    {
                        ex.prvTextBox.Text = "";
                    }

                    //unchecked Previwe Day

                    if (ex.prvDayBefore != null)
                    {
                        ex.prvDayBefore.IsChecked = false;
                    }
                }
            }
        }

        public ShamsiDatePicker()
        {
            // Date normally still holds its null default at construction, so the grid usually
            // starts on the current Shamsi month.
            if (Date.HasValue)
            {
                this.prvPostionDate = Core.Localization.ShamsiDate.FromGregorian(Date.Value);
            }
            else
            {
                this.prvPostionDate = Core.Localization.ShamsiDate.Today;
            }
        }

        public bool IsDropDownOpen
        {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }

        /// <summary>
        /// نمایان کننده تاریخ فارسی انتخاب شده می باشد
        /// </summary>
        public DateTime? Date
        {
            get
            {
                return (DateTime?)GetValue(DateProperty);
            }
            set
            {
                // Equal values skip SetValue, so the change callback and the binding update do not
                // run.
                if ((DateTime?)GetValue(DateProperty) != value)
                {
                    SetValue(DateProperty, value);
                }
            }
        }

        /// <summary>
        /// چک باکس روزها
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DayCalender(object sender, PropertyChangedEventArgs e)
        {
            // Ignores the notification raised when code unchecks the previous cell below.
            if (prvUncheckingDay)
            {
                return;
            }

            // A click on the already selected cell re-checks it, so clicking a selection again
            // does not clear it.
            if (prvDayBefore == sender as ItemCalender)
            {
                if (prvDayBefore.IsChecked.HasValue && !prvDayBefore.IsChecked.Value)
                {
                    prvDayBefore.IsChecked = true;
                }

                return;
            }

            //unchecked Previwe Day
            var temp = prvDayBefore;

            // prvDayBefore is cleared before the old cell is unchecked, and the flag is set around
            // the uncheck. Together they keep the resulting notification from being treated as a
            // new pick.
            prvDayBefore = null;
            if (temp != null)
            {
                prvUncheckingDay = true;
                temp.IsChecked = false;
                prvUncheckingDay = false;
            }

            this.IsDropDownOpen = false;

            prvDayBefore = sender as ItemCalender;

            // The chosen day is stored in the browsed date, and Date is then built from that day
            // with the browsed month and year.
            this.prvPostionDate.Day = (byte)(sender as ItemCalender).Day.Value;

            // Setting Date runs DataChangeCallBack, which rewrites the header, rebuilds the grid
            // and updates the text box.
            this.Date = new Core.Localization.ShamsiDate((byte)prvDayBefore.Day.Value, prvPostionDate.Month, prvPostionDate.Year).ToDateTime();
        }

        /// <summary>
        /// زمانی که تمپلت به کنترل اضافه یا عوض می شود، اجرا می گردد
        /// /Configure UserControl
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Parts are found by name. The popup and the four navigation buttons are used below
            // without a null check, so the template must provide them.
            prvItemsControl = Template.FindName(DayOfMothItems, this) as ItemsControl;
            Button nextMonth = Template.FindName(NextMonthButton, this) as Button;
            Button backMonth = Template.FindName(BackMonthButton, this) as Button;

            Button nextYear = Template.FindName(NextYearButton, this) as Button;
            Button backYear = Template.FindName(BackYearButton, this) as Button;

            this.prvTextBlockDate = Template.FindName(TextBlockDate, this) as TextBlock;
            this.prvPopup = Template.FindName(PopUp, this) as Popup;
            this.prvTextBox = Template.FindName(TextBoxDate, this) as TextNumeric;

            if (this.prvTextBox != null)
            {
                this.prvTextBox.TextChanged += prvTextBox_TextChanged;
            }

            this.prvPopup.Opened += prvPopup_Opened;
            this.prvPopup.Closed += prvPopup_Closed;

            nextMonth.Click += NextManth;
            backMonth.Click += BackManth;

            nextYear.Click += NextYearButten_Click;
            backYear.Click += BackYearButten_Click;

            if (prvItemsControl != null)
            {
                // Re-derives the browsed month from Date, so a template applied after Date was
                // bound opens on the selected month.
                if (Date.HasValue)
                {
                    prvPostionDate = Core.Localization.ShamsiDate.FromGregorian(Date.Value);
                }

                FillItemsDayOfMonth();
            }

            if (prvTextBlockDate != null)
            {
                prvTextBlockDate.Text = prvPostionDate.Year.ToString() + "," + prvPostionDate.MonthName;
            }

            if (prvTextBox != null)
            {
                if (Date.HasValue)
                {
                    prvTextBox.Text = prvPostionDate.ToString();
                }
                else
                {
                    prvTextBox.Text = string.Empty;
                }
            }

            base.OnApplyTemplate();
        }

        private void prvTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Only text with exactly three slash-separated parts is parsed; any other shape clears
            // Date.
            var temp = prvTextBox.Text.Split('/');

            if (temp.Length == 3)
            {
                Core.Localization.ShamsiDate date;
                if (Core.Localization.ShamsiDate.TryParse(prvTextBox.Text, out date) == true)
                {
                    var dd = date.ToDateTime();
                    // Writes only when the date differs, which stops the loop with the callback
                    // rewriting this text box.
                    if (dd != Date)
                    {
                        // The caret position is saved because setting Date makes the callback
                        // rewrite the text, which would move the caret.
                        var caretindex = prvTextBox.SelectionStart;
                        this.prvPostionDate = date;
                        this.Date = dd;
                        this.FillItemsDayOfMonth();
                        prvTextBox.SelectionStart = caretindex;
                    }
                }
                else
                {
                    // Unparseable text clears Date; the flag keeps the callback from also clearing
                    // the text box.
                    prvTextEditing = true;
                    Date = null;
                    prvTextEditing = false;
                }
            }
            else
            {
                prvTextEditing = true;
                Date = null;
                prvTextEditing = false;
            }
        }

        private void prvPopup_Closed(object sender, EventArgs e)
        {
            ReleaseMouseCapture();
        }

        private void prvPopup_Opened(object sender, EventArgs e)
        {
            // Captures the mouse for the whole subtree while the popup is open, so a click outside
            // still reaches OnMouseDown and closes the drop-down.
            Mouse.Capture(this, CaptureMode.SubTree);
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            // With capture held, this covers clicks anywhere, including outside the control.
            if (IsDropDownOpen)
            {
                IsDropDownOpen = false;
            }

            base.OnMouseDown(e);
        }

        protected override void OnLostMouseCapture(MouseEventArgs e)
        {
            // Focusing the text box can take the capture away; while the drop-down is open,
            // capture is taken back so outside clicks still close it.
            if (prvTextBox.IsFocused && IsDropDownOpen && !prvTextBox.IsMouseCaptured)
            {
                Mouse.Capture(this, CaptureMode.SubTree);
            }

            base.OnLostMouseCapture(e);
        }

        /// <summary>
        /// پر کردن آیتم های روز واقع در ماه
        /// قسمت مهم این قسمت این است که آیتم های کناری که مربوط به انتخاب ماه نمی باشد غیر فعال شوند
        /// </summary>
        private void FillItemsDayOfMonth()
        {
            DateTime date1;
            // The reference date is Date, or the current time when empty, and is used only to mark
            // the checked day in the browsed month.
            if (this.Date.HasValue)
            {
                date1 = this.Date.Value;
            }
            else
            {
                date1 = System.DateTime.Now;
            }

            this.prvDayOfMonth = new List<ItemCalender>();

            var TempShamsiDate = new Core.Localization.ShamsiDate(1, this.prvPostionDate.Month, this.prvPostionDate.Year); //روز اول ماه

            int DayCountMonth = Core.Localization.ShamsiDate.DaysInMonth(this.prvPostionDate.Month, this.prvPostionDate.Year);

            // A day cell is filled when i + 1 > firstWeekDay, so firstWeekDay is the number of
            // blank leading cells. Values below 2 gain 7, so 0 gives 7 blanks and 1 gives 8; a
            // value of 3 leaves cells 0–2 blank and puts day 1 at cell 3.
            int firstWeekDay = TempShamsiDate.DayOfWeek;
            if (firstWeekDay < 2)
            {
                firstWeekDay += 7;
            }

            // DayChecked is the selected day and DayToday is today; each stays null unless it
            // falls in the browsed month.
            int? DayChecked = null,
            DayToday = null;

            var TempShamsy = Core.Localization.ShamsiDate.FromGregorian(date1);
            if (this.prvPostionDate.Year == TempShamsy.Year && this.prvPostionDate.Month == TempShamsy.Month)
            {
                DayChecked = TempShamsy.Day;
            }

            if (this.prvPostionDate.Year == Core.Localization.ShamsiDate.Today.Year && this.prvPostionDate.Month == Core.Localization.ShamsiDate.Today.Month)
            {
                DayToday = Core.Localization.ShamsiDate.Today.Day;
            }

            // 42 cells make six weeks of seven. For example, with 3 leading blanks and 31 days,
            // cells 3–33 hold days 1–31 and the rest are disabled blanks; even 8 blanks plus 31
            // days fits within 42.
            for (int i = 0; i < 42; i++)
            {
                if (i + 1 > firstWeekDay && i + 1 <= DayCountMonth + firstWeekDay)
                {
                    ItemCalender dayItem;

                    // The selected day takes precedence over today. Today is marked with IsChecked
                    // null, a third state distinct from checked and unchecked.
                    if (DayChecked == TempShamsiDate.Day)
                    {
                        dayItem = new ItemCalender
                        {
                            Day = (int)TempShamsiDate.Day,
                            IsChecked = true,
                            IsEnable = true
                        };
                    }
                    else if (DayToday == TempShamsiDate.Day)
                    {
                        dayItem = new ItemCalender
                        {
                            Day = (int)TempShamsiDate.Day,
                            IsChecked = null,
                            IsEnable = true
                        };
                    }
                    else
                    {
                        bool Holyday = false;

                        // Cells at positions 6, 13, 20 and so on, the last column, are flagged as
                        // holidays. Checked and today cells never get the flag.
                        if ((i + 1) % 7 == 0)
                        {
                            Holyday = true;
                        }

                        dayItem = new ItemCalender
                        {
                            Day = (int)TempShamsiDate.Day,
                            IsChecked = false,
                            IsEnable = true,
                            IsHoliday = Holyday
                        };
                    }
                    // Only real day cells are subscribed; blank cells never reach DayCalender.
                    dayItem.PropertyChanged += DayCalender;

                    prvDayOfMonth.Add(dayItem);
                    TempShamsiDate = TempShamsiDate.AddDays(1);
                }
                else
                {
                    this.prvDayOfMonth.Add(new ItemCalender
                    {
                        Day = null,
                        IsChecked = false,
                        IsEnable = false,
                    });
                }
            }

            // A fresh list is assigned each time, so the ItemsControl rebuilds from the new
            // source.
            this.prvItemsControl.ItemsSource = prvDayOfMonth;
        }

        private void NextManth(object sender, RoutedEventArgs e)
        {
            // Next month: Month % 12 + 1 wraps 12 to 1, and Year + Month / 12 adds one only when
            // the month was 12. So 12/1402 becomes 1/1403, while 5/1402 becomes 6/1402.
            this.prvPostionDate = new Core.Localization.ShamsiDate(1, (byte)((this.prvPostionDate.Month % 12) + 1), (ushort)(this.prvPostionDate.Year + this.prvPostionDate.Month / 12));
            this.prvTextBlockDate.Text = this.prvPostionDate.Year.ToString() + "," + this.prvPostionDate.MonthName;

            if (this.prvItemsControl != null)
            {
                this.FillItemsDayOfMonth();
            }
        }

        private void BackManth(object sender, RoutedEventArgs e)
        {
            // Previous month: month 1 wraps to 12 of the previous year, and any other month just
            // decreases by one. The day is reset to 1.
            this.prvPostionDate = new Core.Localization.ShamsiDate(1, (byte)((this.prvPostionDate.Month - 1) == 0 ? 12 : this.prvPostionDate.Month - 1), (this.prvPostionDate.Month - 1) == 0 ? (ushort)(this.prvPostionDate.Year - 1) : this.prvPostionDate.Year);
            this.prvTextBlockDate.Text = this.prvPostionDate.Year.ToString() + "," + this.prvPostionDate.MonthName;

            if (this.prvItemsControl != null)
            {
                this.FillItemsDayOfMonth();
            }
        }

        private void BackYearButten_Click(object sender, RoutedEventArgs e)
        {
            // Keeps the month and moves the year by one, starting at day 1.
            this.prvPostionDate = new Core.Localization.ShamsiDate(1, this.prvPostionDate.Month, (ushort)(this.prvPostionDate.Year - 1));
            this.prvTextBlockDate.Text = this.prvPostionDate.Year.ToString() + "," + this.prvPostionDate.MonthName;

            if (this.prvItemsControl != null)
            {
                this.FillItemsDayOfMonth();
            }
        }

        private void NextYearButten_Click(object sender, RoutedEventArgs e)
        {
            this.prvPostionDate = new Core.Localization.ShamsiDate(1, this.prvPostionDate.Month, (ushort)(this.prvPostionDate.Year + 1));
            this.prvTextBlockDate.Text = this.prvPostionDate.Year.ToString() + "," + this.prvPostionDate.MonthName;

            if (this.prvItemsControl != null)
            {
                this.FillItemsDayOfMonth();
            }
        }
    }

    /// <summary>
    /// عنصر تشکیل دهنده روز جدول
    /// </summary>
    internal class ItemCalender : INotifyPropertyChanged
    {
        //Day Text
        private int? prvDay;

        /// <summary>
        /// Day and IsChecked raise PropertyChanged on every set, even when the value is unchanged.
        /// IsEnable and IsHoliday raise nothing, so they must be set before the item is displayed.
        /// </summary>
        public int? Day
        {
            get
            {
                return prvDay;
            }
            set
            {
                prvDay = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Day"));
                }
            }
        }

        //تیک روز

        private bool? prvIsChecked;

        public bool? IsChecked
        {
            get
            {
                return prvIsChecked;
            }
            set
            {
                prvIsChecked = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IsChecked"));
                }
            }
        }

        //امکان عملکرد داشتن آیتم مورد نظر

        private bool prvIsEnable;

        public bool IsEnable { get { return prvIsEnable; } set { prvIsEnable = value; } }

        public event PropertyChangedEventHandler PropertyChanged;

        //تعطیل باشد یا خیر

        private bool prvIsHoliday;

        public bool IsHoliday { get { return prvIsHoliday; } set { prvIsHoliday = value; } }

        #region Overrides

        /// <summary>
        /// Returns the day number as text, or an empty string when the item has no day.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> containing the day number.
        /// </returns>
        public override string ToString()
        {
            if (Day.HasValue)
            {
                // Blank cells have no Day, so they display as empty text.
                return Day.ToString();
            }
            else
            {
                return "";
            }
        }

        #endregion Overrides
    }
}
