/*
 * Edits a nullable DateTime through three numeric template boxes for year, month and day,
 * converting with ShamsiDate in both directions. Typing in any box runs ChangeDate, which checks
 * each part, clears an out-of-range box and writes Date only once all three parts pass. An outside
 * change to Date runs DateChanged, which refills the boxes. The IsSelfChange flag is set around
 * each of these writes so the two paths do not feed back into each other. A nullable direction
 * flag, fixed by whether the year or the day box is entered first, steers Tab handling and the
 * jump to the next box once one is full.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Minolin.Core.Localization;
using System.Windows.Input;

namespace Minolin.Core.Presentation.Controls
{
    /// <summary>
    /// Represent an control to enter date and nullable date
    ///
    /// </summary>
    [TemplatePart(Name = "uxYearText", Type = typeof(TextNumeric))]
    [TemplatePart(Name = "uxMonthText", Type = typeof(TextNumeric))]
    [TemplatePart(Name = "uxDayText", Type = typeof(TextNumeric))]
    public class DateBox : Control
    {
        /// <summary>
        /// Template part names; they must match the element names in the control template, because
        /// OnApplyTemplate looks the boxes up by these strings.
        /// </summary>
        private const string YearText = "uxYearText";
        private const string MonthText = "uxMonthText";
        private const string DayText = "uxDayText";

        private TextNumeric prvYearText;
        private TextNumeric prvMonthText;
        private TextNumeric prvDayText;

        /// <summary>
        /// True while the control itself writes the boxes or Date; the TextChanged handlers and
        /// DateChanged skip their work while it is set.
        /// </summary>
        private bool IsSelfChange = false;

        /// <summary>
        /// Entry direction: null until an end box gets focus, true when the year box is entered
        /// first, false when the day box is; the opposite end box clears it again when it loses
        /// focus.
        /// </summary>
        private bool? Lefttoright;
        /// <summary>
        /// Date dependency property
        /// </summary>
        public static readonly DependencyProperty DateProperty;

        /// <summary>
        /// Get or set date that may be null
        /// </summary>
        public DateTime? Date
        {
            get { return (DateTime?)GetValue(DateProperty); }
            set { SetValue(DateProperty, value); }
        }

        static DateBox()
        {
            FrameworkPropertyMetadata slist = new FrameworkPropertyMetadata();
            slist.BindsTwoWayByDefault = true;
            // DateTime.Now is read once, when the type is initialized, so every instance that
            // never sets Date starts at that same moment.
            slist.DefaultValue = DateTime.Now;
            // PropertyChanged pushes each accepted date to a bound source at once rather than
            // waiting for lost focus.
            slist.DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            slist.PropertyChangedCallback = new PropertyChangedCallback(DateChanged);

            DateProperty = DependencyProperty.Register("Date", typeof(DateTime?), typeof(DateBox), slist);


            // Makes the control pick up the default style keyed by the DateBox type, which
            // supplies the template with the three named boxes.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DateBox), new FrameworkPropertyMetadata(typeof(DateBox)));

        }
        /// <summary>
        /// Takes over Tab only while a direction is known; with no direction the key falls through
        /// to normal handling.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                if (Lefttoright != null)
                {
                    if ((bool)Lefttoright)
                    {
                        // The tests run day, month, year so one Tab moves a single step: moving
                        // from year to month after the month test keeps that test from firing
                        // again in the same call.
                        if (prvDayText.IsFocused)
                        {
                            // Tab from the last box in this direction leaves the control by moving
                            // focus to the next element.
                            TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);
                            if (Keyboard.FocusedElement is UIElement keyboardFocus)
                                keyboardFocus.MoveFocus(tRequest);
                        }
                        if (prvMonthText.IsFocused)
                        {
                            prvDayText.Focus();
                            // Selects characters from the selection start so newly typed digits
                            // overwrite the old ones.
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
                        // Right-to-left, the tests run year, month, day for the same one-step
                        // reason; from the year box, focus is first put on the day box so the Next
                        // traversal starts from the far end and leaves the control.
                        if (prvYearText.IsFocused)
                        {
                            prvDayText.Focus();
                            TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);
                            if (Keyboard.FocusedElement is UIElement keyboardFocus)
                                keyboardFocus.MoveFocus(tRequest);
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
                    // Marking the event handled stops default Tab traversal from moving focus a
                    // second time.
                    e.Handled = true;
                }
            }
            base.OnKeyDown(e);
        }
        /// <summary>
        /// Finds the three parts, hooks their events, and fills them from the current Date under
        /// IsSelfChange so the fill does not run ChangeDate.
        /// </summary>
        public override void OnApplyTemplate()
        {
            prvYearText = Template.FindName(YearText, this) as TextNumeric;
            prvMonthText = Template.FindName(MonthText, this) as TextNumeric;
            prvDayText = Template.FindName(DayText, this) as TextNumeric;

            prvYearText.TextChanged += prvYearText_TextChanged;
            prvYearText.GotFocus += prvYearText_GotFocus;
            prvYearText.LostFocus += prvYearText_LostFocus;

            prvMonthText.TextChanged += prvMonthText_TextChanged;

            prvDayText.TextChanged += prvDayText_TextChanged;
            prvDayText.GotFocus += prvDayText_GotFocus;
            // Only the year and day boxes track focus, since they are the two ends that set or
            // clear the direction.
            prvDayText.LostFocus += prvDayText_LostFocus;


            if (prvYearText != null && prvMonthText != null && prvDayText != null)
            {
                if (Date != null)
                {

                    IsSelfChange = true;
                    var shamsiDate = ShamsiDate.FromGregorian((DateTime)Date);
                    prvYearText.Text = shamsiDate.Year.ToString();
                    prvMonthText.Text = shamsiDate.Month.ToString("00");
                    prvDayText.Text = shamsiDate.Day.ToString("00");
                    IsSelfChange = false;
                }
            }

            base.OnApplyTemplate();
        }

        /// <summary>
        /// Clears a right-to-left direction when focus leaves the year box, the last box on that
        /// path.
        /// </summary>
        private void prvYearText_LostFocus(object sender, RoutedEventArgs e)
        {
            if (Lefttoright != null)
            {
                if (!(bool)Lefttoright)
                    Lefttoright = null;
            }
        }

        /// <summary>
        /// Clears a left-to-right direction when focus leaves the day box, the last box on that
        /// path.
        /// </summary>
        private void prvDayText_LostFocus(object sender, RoutedEventArgs e)
        {
            if (Lefttoright != null)
            {
                if ((bool)Lefttoright)
                    Lefttoright = null;
            }
        }

        /// <summary>
        /// Only the first end box entered sets the direction; a direction already set is kept while
        /// moving through the boxes.
        /// </summary>
        private void prvDayText_GotFocus(object sender, RoutedEventArgs e)
        {
            if (Lefttoright == null)
            {
                Lefttoright = false;
            }
        }

        private void prvYearText_GotFocus(object sender, RoutedEventArgs e)
        {
            if (Lefttoright == null)
            {
                Lefttoright = true;
            }
        }
        /// <summary>
        /// After updating Date, a complete two-digit day moves right-to-left entry on to the month
        /// box.
        /// </summary>
        void prvDayText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!IsSelfChange)
            {

                ChangeDate(prvYearText.Text, prvMonthText.Text, prvDayText.Text);
                if (prvDayText.Text != null)
                    if (prvDayText.Text.Length < 2 ) { }
                    else
                    {
                        if (Lefttoright != null)
                            if (!(bool)Lefttoright)
                            {
                                prvMonthText.Focus();
                                prvMonthText.SelectionLength = 2;
                            }
                    }
            }
        }
        
        /// <summary>
        /// A complete month goes to the day box for left-to-right entry and otherwise to the year
        /// box, including when no direction is set.
        /// </summary>
        void prvMonthText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!IsSelfChange)
            {
                ChangeDate(prvYearText.Text, prvMonthText.Text, prvDayText.Text);
                if (prvMonthText.Text != null)
                    if (prvMonthText.Text.Length < 2 ) { }
                    else
                    {
                        if (Lefttoright != null && (bool)Lefttoright)
                        {
                            prvDayText.Focus();
                            prvDayText.SelectionLength = 2;
                        }
                        else if (!IsSelfChange)
                        {
                            prvYearText.Focus();
                            prvYearText.SelectionLength = 4;
                        }
                    }
            }
        }

        /// <summary>
        /// A four-digit year moves left-to-right entry on to the month box.
        /// </summary>
        void prvYearText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!IsSelfChange)
            {
                ChangeDate(prvYearText.Text, prvMonthText.Text, prvDayText.Text);
                if (prvYearText.Text != null)
                    if (prvYearText.Text.Length < 4 ) { }
                    else
                    {
                        if (Lefttoright != null)
                            if ((bool)Lefttoright)
                            {
                                prvMonthText.Focus();
                                prvMonthText.SelectionLength = 2;
                            }
                    }
            }
        }

        /// <summary>
        /// Validates each part long enough to judge and writes Date only when all three pass; a
        /// part still too short is left alone and simply counts as not yet valid.
        /// </summary>
        private void ChangeDate(string year, string month, string day)
        {
            bool Year = false, Month = false, Day = false;

            // The year is judged from three digits up: "14" waits, "1402" passes. Values from
            // 65535 up clear the box, which also keeps the year inside the UInt16 range used
            // below.
            if (year != null && year.Length > 2)
            {
                int y = Convert.ToInt32(year);
                if (y < 65535)
                {
                    Year = true;
                }
                else
                    prvYearText.Text = null;
            }
            // Month needs two characters: "1" waits, "01" to "12" pass, while "13" or "00" clears
            // the box.
            if (month != null && month.Length > 1)
            {
                int m = Convert.ToInt32(month);
                if (m < 13 && m > 0)
                {
                    Month = true;
                }
                else
                    prvMonthText.Text = null;
            }

            if (day != null && day.Length > 1)
            {
                int d = Convert.ToInt32(day);
                // Day is checked against 31 until year and month are both valid, then against the
                // month length ShamsiDate.DaysInMonth gives for that year.
                int MaxDay = 31;
                if (Month & Year)
                    MaxDay = ShamsiDate.DaysInMonth(Convert.ToByte(month), Convert.ToUInt16(year));
                if (d <= MaxDay && d > 0)
                {
                    Day = true;
                }
                else
                    prvDayText.Text = null;
            }

            if (Year && Month && Day)
            {
                // Setting IsSelfChange keeps DateChanged from rewriting the boxes the user is
                // typing in.
                IsSelfChange = true;
                try
                {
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
        /// Runs on every Date change, but does nothing before the template parts exist or while the
        /// control itself set Date, so only outside changes refill the boxes.
        /// </summary>
        private static void DateChanged(DependencyObject Obj, DependencyPropertyChangedEventArgs arg)
        {
            DateBox c = Obj as DateBox;
            if (c.prvYearText != null && c.prvMonthText != null && c.prvDayText != null && c.IsSelfChange != true)
            {
                if (c.Date != null)
                {
                    // Month and day are padded to two digits, so month 3 shows as "03", which also
                    // satisfies the two-character checks in ChangeDate.
                    var shamsiDate = ShamsiDate.FromGregorian((DateTime)c.Date);
                    c.IsSelfChange = true;
                    c.prvYearText.Text = shamsiDate.Year.ToString();
                    c.prvMonthText.Text = shamsiDate.Month.ToString("00");
                    c.prvDayText.Text = shamsiDate.Day.ToString("00");
                    c.IsSelfChange = false;
                }
                else
                {
                    // A null Date empties all three boxes, again under IsSelfChange so ChangeDate
                    // does not run.
                    c.IsSelfChange = true;
                    c.prvYearText.Text = "";
                    c.prvMonthText.Text = "";
                    c.prvDayText.Text = "";
                    c.IsSelfChange = false;
                }
            }
        }
        
    }
}
