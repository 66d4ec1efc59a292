/*
 * Edits a nullable Gregorian Date dependency property through three numeric text boxes that show
 * it as a Shamsi year, month and day. OnApplyTemplate finds the boxes and fills them. Each box's
 * TextChanged sends all three texts to ChangeDate, which validates them and writes Date once all
 * are valid, while the DateChanged callback writes Date back into the boxes. The shared
 * IsSelfChange flag marks writes the control makes itself, so these two paths do not feed each
 * other. Lefttoright records which end focus entered from and steers Tab and auto-advance between
 * the boxes.
 */
using Solmevel.Localization;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Minolin.Presentation.Controls
{
    [TemplatePart(Name = YearText, Type = typeof(TextNumeric))]
    [TemplatePart(Name = MonthText, Type = typeof(TextNumeric))]
    [TemplatePart(Name = DayText, Type = typeof(TextNumeric))]
    public class DateBox : Control
    {
        /// <summary>
        /// Names of the template elements looked up in OnApplyTemplate; a template must name all
        /// three or nothing is wired.
        /// </summary>
        private const string YearText = "uxYearText";
        private const string MonthText = "uxMonthText";
        private const string DayText = "uxDayText";

        private TextNumeric prvYearText;
        private TextNumeric prvMonthText;
        private TextNumeric prvDayText;
        /// <summary>
        /// Null until focus enters an end box: true when the year box is entered first, false when
        /// the day box is. It is cleared when focus leaves the far end in that direction, so the
        /// next entry picks a direction again.
        /// </summary>
        private bool? Lefttoright;
        /// <summary>
        /// True while the control itself writes box texts or Date; the text handlers and
        /// DateChanged skip their work while it is set.
        /// </summary>
        bool IsSelfChange = false;

        public static readonly DependencyProperty DateProperty;
        public DateTime? Date
        {
            get { return (DateTime?)GetValue(DateProperty); }
            set { SetValue(DateProperty, value); }
        }

        static DateBox()
        {
            FrameworkPropertyMetadata metadata = new FrameworkPropertyMetadata();
            // Two-way with a PropertyChanged trigger, so a binding source is updated as soon as
            // ChangeDate assigns Date, not on focus loss.
            metadata.BindsTwoWayByDefault = true;
            // DateTime.Now is read once, when this static constructor runs, so every instance
            // without its own Date starts at that same moment.
            metadata.DefaultValue = DateTime.Now;
            metadata.DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            metadata.PropertyChangedCallback = DateChanged;
            DateProperty = DependencyProperty.Register("Date", typeof(DateTime?), typeof(DateBox), metadata);
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DateBox), new FrameworkPropertyMetadata(typeof(DateBox)));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Tab is taken over only after a direction is fixed; otherwise it goes to normal
            // navigation.
            if (e.Key == Key.Tab && Lefttoright.HasValue)
            {
                if (Lefttoright.Value)
                {
                    // Each box is tested after the box it hands focus to, so one Tab moves exactly
                    // one step. From the day box, focus moves to the next element after it.
                    if (prvDayText.IsFocused)
                    {
                        TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Next);
                        if (Keyboard.FocusedElement is UIElement)
                        {
                            (Keyboard.FocusedElement as UIElement).MoveFocus(request);
                        }
                    }
                    if (prvMonthText.IsFocused)
                    {
                        prvDayText.Focus();
                        prvDayText.SelectionLength = 4;
                    }
                    if (prvYearText.IsFocused)
                    {
                        prvMonthText.Focus();
                        prvMonthText.SelectionLength = 2;
                    }
                }
                else
                {
                    // In right-to-left order the year box is last, so Tab from it focuses the day
                    // box and moves on from there. As above, each box is tested after the box it
                    // hands focus to.
                    if (prvYearText.IsFocused)
                    {
                        prvDayText.Focus();
                        TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Next);
                        if (Keyboard.FocusedElement is UIElement)
                        {
                            (Keyboard.FocusedElement as UIElement).MoveFocus(request);
                        }
                    }
                    if (prvMonthText.IsFocused)
                    {
                        prvYearText.Focus();
                        prvYearText.SelectionLength = 4;
                    }
                    if (prvDayText.IsFocused)
                    {
                        prvMonthText.Focus();
                        prvMonthText.SelectionLength = 2;
                    }
                }
                // Marked handled so default Tab navigation does not move focus a second time.
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        public override void OnApplyTemplate()
        {
            prvYearText = Template.FindName(YearText, this) as TextNumeric;
            prvMonthText = Template.FindName(MonthText, this) as TextNumeric;
            prvDayText = Template.FindName(DayText, this) as TextNumeric;

            // Handlers are attached only when all three parts exist. The month box gets no focus
            // handlers because only the end boxes fix or clear the direction.
            if (prvYearText != null && prvMonthText != null && prvDayText != null)
            {
                prvYearText.TextChanged += prvYearText_TextChanged;
                prvYearText.GotFocus += prvYearText_GotFocus;
                prvYearText.LostFocus += prvYearText_LostFocus;

                prvMonthText.TextChanged += prvMonthText_TextChanged;

                prvDayText.TextChanged += prvDayText_TextChanged;
                prvDayText.GotFocus += prvDayText_GotFocus;
                prvDayText.LostFocus += prvDayText_LostFocus;

                // Date may have been set before the template existed, when DateChanged had no
                // boxes to fill, so the texts are filled here. IsSelfChange keeps the resulting
                // TextChanged events from calling ChangeDate.
                if (Date.HasValue)
                {
                    IsSelfChange = true;
                    ShamsiDate d = ShamsiDate.FromGregorian(Date.Value);
                    prvYearText.Text = d.Year.ToString();
                    prvMonthText.Text = d.Month.ToString("00");
                    prvDayText.Text = d.Day.ToString("00");
                    IsSelfChange = false;
                }
            }

            base.OnApplyTemplate();
        }

        private void prvYearText_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the year box ends a right-to-left pass, which runs day, month, year.
            if (Lefttoright.HasValue)
            {
                if (!Lefttoright.Value)
                    Lefttoright = null;
            }
        }

        private void prvDayText_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the day box ends a left-to-right pass.
            if (Lefttoright.HasValue)
            {
                if (Lefttoright.Value)
                    Lefttoright = null;
            }
        }

        private void prvDayText_GotFocus(object sender, RoutedEventArgs e)
        {
            if (!Lefttoright.HasValue)
                Lefttoright = false;
        }

        private void prvYearText_GotFocus(object sender, RoutedEventArgs e)
        {
            if (!Lefttoright.HasValue)
                Lefttoright = true;
        }

        private void prvDayText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!IsSelfChange)
            {
                ChangeDate(prvYearText.Text, prvMonthText.Text, prvDayText.Text);
                // After two day digits in right-to-left mode, focus jumps to the month box with up
                // to two characters selected.
                if (prvDayText.Text != null && prvDayText.Text.Length >= 2)
                {
                    if (Lefttoright.HasValue)
                    {
                        if (!Lefttoright.Value)
                        {
                            prvMonthText.Focus();
                            prvMonthText.SelectionLength = 2;
                        }
                    }
                }
            }
        }

        private void prvMonthText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!IsSelfChange)
            {
                ChangeDate(prvYearText.Text, prvMonthText.Text, prvDayText.Text);
                // Two month digits advance to the day box in left-to-right mode; in right-to-left
                // mode, or with no direction yet, they advance to the year box.
                if (prvMonthText.Text != null && prvMonthText.Text.Length >= 2)
                {
                    if (Lefttoright.HasValue && Lefttoright.Value)
                    {
                        prvDayText.Focus();
                        prvDayText.SelectionLength = 2;
                    }
                    else
                    {
                        if (!IsSelfChange)
                        {
                            prvYearText.Focus();
                            prvYearText.SelectionLength = 4;
                        }
                    }
                }
            }
        }

        private void prvYearText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!IsSelfChange)
            {
                ChangeDate(prvYearText.Text, prvMonthText.Text, prvDayText.Text);
                // Four year digits advance to the month box only in left-to-right mode.
                if (prvYearText.Text != null && prvYearText.Text.Length >= 4)
                {
                    if (Lefttoright.HasValue)
                    {
                        if (Lefttoright.Value)
                        {
                            prvMonthText.Focus();
                            prvMonthText.SelectionLength = 2;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each part is checked only once it is long enough, so partial typing neither clears nor
        /// commits anything. A part that is long enough but out of range has its box cleared. Date
        /// is assigned only when all three parts pass.
        /// </summary>
        private void ChangeDate(string year, string month, string day)
        {
            bool validyear = false;
            bool validmonth = false;
            bool validday = false;
            // Year needs at least three characters and must be below 65535, so the
            // Convert.ToUInt16 calls below stay in range.
            if (year != null && year.Length > 2)
            {
                int y = Convert.ToInt32(year);
                if (y < ushort.MaxValue)
                {
                    validyear = true;
                }
                else
                {
                    prvYearText.Text = null;
                }
            }
            // For example, month "13" has two characters and is above 12, so the month box is
            // cleared and no Date is written; "7" alone is not checked yet.
            if (month != null && month.Length > 1)
            {
                int m = Convert.ToInt32(month);
                if (m <= 12 && m > 0)
                {
                    validmonth = true;
                }
                else
                {
                    prvMonthText.Text = null;
                }
            }
            if (day != null && day.Length > 1)
            {
                int m = Convert.ToInt32(day);
                // Without a valid year and month the day is bounded only by 31; with both, the
                // bound comes from ShamsiDate.DaysInMonth for that month and year.
                int maxday = 31;
                if (validmonth && validyear)
                {
                    maxday = ShamsiDate.DaysInMonth(Convert.ToByte(month), Convert.ToUInt16(year));
                }
                if (m <= maxday && m > 0)
                {
                    validday = true;
                }
                else
                {
                    prvDayText.Text = null;
                }
            }
            if (validyear && validmonth && validday)
            {
                // IsSelfChange makes DateChanged leave the boxes as typed instead of rewriting
                // them from the new Date.
                IsSelfChange = true;
                try
                {
                    // ShamsiDate takes day, month and year in that order.
                    Date = new ShamsiDate(Convert.ToByte(day), Convert.ToByte(month), Convert.ToUInt16(year)).ToDateTime();
                }
                catch (ArgumentException)
                {
                    // A date outside the DateTime range leaves the last complete Date in place.
                }
                finally
                {
                    IsSelfChange = false;
                }
            }
        }

        /// <summary>
        /// Runs on every Date change, but does nothing before the template is applied or when the
        /// change came from ChangeDate.
        /// </summary>
        private static void DateChanged(DependencyObject Obj, DependencyPropertyChangedEventArgs arg)
        {
            DateBox Mine = Obj as DateBox;
            if (Mine.prvYearText != null && Mine.prvMonthText != null && Mine.prvDayText != null && !Mine.IsSelfChange)
            {
                // Month and day are padded to two digits, matching the two-character length
                // ChangeDate requires; for example, Shamsi month 7 shows as "07".
                if (Mine.Date.HasValue)
                {
                    var cl = ShamsiDate.FromGregorian(Mine.Date.Value);
                    Mine.IsSelfChange = true;
                    Mine.prvYearText.Text = cl.Year.ToString();
                    Mine.prvMonthText.Text = cl.Month.ToString("00");
                    Mine.prvDayText.Text = cl.Day.ToString("00");
                    Mine.IsSelfChange = false;
                }
                else
                {
                    // A null Date empties all three boxes; with IsSelfChange set, the resulting
                    // TextChanged events do not call ChangeDate.
                    Mine.IsSelfChange = true;
                    Mine.prvYearText.Text = "";
                    Mine.prvMonthText.Text = "";
                    Mine.prvDayText.Text = "";
                    Mine.IsSelfChange = false;
                }
            }
        }
    }
}
