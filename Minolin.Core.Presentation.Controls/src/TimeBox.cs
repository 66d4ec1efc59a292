/*
 * Edits a nullable TimeSpan through hour, minute and second template boxes, either as a clock time
 * (IsTime, hours 0 to 23) or as a duration of up to 9999 hours. Typing in a box runs ChangeTime,
 * which validates the parts, fills blanks with zero for durations and writes Time once every
 * needed part passes. Outside changes to Time run TimeChanged, which refills the boxes.
 * IsSelfChange guards both writes so neither path triggers the other. IsSecond hides the seconds
 * box and makes seconds count as zero, and a nullable direction flag, set by entering the hour or
 * second box first, steers Tab and the jump to the next box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;


namespace Minolin.Core.Presentation.Controls
{
    /// <summary>
    /// Represent an control to enter time and nullable time
    /// 
    /// </summary>
    [TemplatePart(Name = "uxHourText", Type = typeof(TextNumeric))]
    [TemplatePart(Name = "uxMinuteText", Type = typeof(TextNumeric))]
    [TemplatePart(Name = "uxSecondText", Type = typeof(TextNumeric))]
    public class TimeBox : Control
    {
        /// <summary>
        /// True for a clock time limited to hours 0 to 23 with a two-character hour box; false for
        /// a duration whose hour box is wider and takes up to five characters.
        /// </summary>
        public bool IsTime
        {
            get { return (bool)GetValue(IsTimeProperty); }
            set { SetValue(IsTimeProperty, value); }
        }
        public TimeSpan? Time
        {
            get { return (TimeSpan?)GetValue(TimeProperty); }
            set { SetValue(TimeProperty, value); }
        }
        /// <summary>
        /// When false, the seconds box is collapsed and ChangeTime uses zero seconds.
        /// </summary>
        public bool IsSecond
        {
            get { return (bool)GetValue(IsSecondProperty); }
            set { SetValue(IsSecondProperty, value); }
        }

        /// <summary>
        /// Template part names; they must match the element names in the control template, because
        /// OnApplyTemplate looks the boxes up by these strings.
        /// </summary>
        private const string HourText = "uxHourText";
        private const string MinuteText = "uxMinuteText";
        private const string SecondText = "uxSecondText";

        /// <summary>
        /// True while the control itself writes the boxes or Time; the TextChanged handlers and
        /// TimeChanged skip their work while it is set.
        /// </summary>
        private bool IsSelfChange = false;

        public static readonly DependencyProperty TimeProperty;
        public static readonly DependencyProperty IsTimeProperty;
        public static readonly DependencyProperty IsSecondProperty;

        static TimeBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeBox), new FrameworkPropertyMetadata(typeof(TimeBox)));

            FrameworkPropertyMetadata slist = new FrameworkPropertyMetadata();
            slist.BindsTwoWayByDefault = true;
            slist.DefaultValue = null;
            // Under these defaults, bound sources receive Time, IsTime and IsSecond changes on
            // lost focus rather than on each edit.
            slist.DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus;
            slist.PropertyChangedCallback = new PropertyChangedCallback(TimeChanged);
            TimeProperty = DependencyProperty.Register("Time", typeof(TimeSpan?), typeof(TimeBox), slist);


            FrameworkPropertyMetadata f1list = new FrameworkPropertyMetadata();
            f1list.BindsTwoWayByDefault = true;
            f1list.DefaultValue = true;
            f1list.DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus;
            // IsTime shares IsSecondChanged with IsSecond, because that callback refreshes both
            // the seconds box visibility and the hour box width.
            f1list.PropertyChangedCallback = new PropertyChangedCallback(IsSecondChanged);
            IsTimeProperty = DependencyProperty.Register("IsTime", typeof(bool), typeof(TimeBox), f1list);


            FrameworkPropertyMetadata f2list = new FrameworkPropertyMetadata();
            f2list.BindsTwoWayByDefault = true;
            f2list.DefaultValue = true;
            f2list.DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus;
            f2list.PropertyChangedCallback = new PropertyChangedCallback(IsSecondChanged);
            IsSecondProperty = DependencyProperty.Register("IsSecond", typeof(bool), typeof(TimeBox), f2list);

        }

        /// <summary>
        /// Refills the boxes on an outside change to Time; it is skipped before the template parts
        /// exist and while ChangeTime is writing Time.
        /// </summary>
        private static void TimeChanged(DependencyObject Obj, DependencyPropertyChangedEventArgs arg)
        {
            TimeBox c = Obj as TimeBox;
            if (c.prvHourText != null && c.prvMinuteText != null && c.prvSecondText != null & c.IsSelfChange != true)
            {
                if (c.Time != null)
                {
                    // Whole hours come from TotalHours and then wrap. For example, 26.5 hours
                    // gives 26, shown as 2 for a clock time; a duration wraps at 10000, so 10005
                    // hours shows as 5.
                    var HH = (int)c.Time.Value.TotalHours;
                    if (c.IsTime)
                    {
                        if (HH >= 24)
                            HH %= 24;
                    }
                    else
                    {
                        if (HH >= 10000)
                            HH %= 10000;
                    }

                    c.IsSelfChange = true;

                    c.prvHourText.Text = HH.ToString();
                    // Minutes and seconds are the TimeSpan components, written without padding, so
                    // five minutes shows as "5".
                    c.prvMinuteText.Text = c.Time.Value.Minutes.ToString();
                    c.prvSecondText.Text = c.Time.Value.Seconds.ToString();
                    c.IsSelfChange = false;
                }
                else
                {
                    c.IsSelfChange = true;
                    c.prvHourText.Text = "";
                    c.prvMinuteText.Text = "";
                    c.prvSecondText.Text = "";
                    c.IsSelfChange = false;
                }
            }
        }

        /// <summary>
        /// Touches only boxes that exist; a change made before the template is applied waits for
        /// OnApplyTemplate to set visibility and width.
        /// </summary>
        private static void IsSecondChanged(DependencyObject Obj, DependencyPropertyChangedEventArgs arg)
        {
            TimeBox c = Obj as TimeBox;
            if (c != null)
                if (c.prvSecondText != null)
                {
                    if (c.IsSecond)
                        c.prvSecondText.Visibility = System.Windows.Visibility.Visible;
                    else
                        c.prvSecondText.Visibility = System.Windows.Visibility.Collapsed;
                }

            if (c != null)
                if (c.prvHourText != null)
                {
                    if (c.IsTime)
                    {
                        // Width 24 fits the two-digit clock hour; 60 leaves room for a duration
                        // hour.
                        c.prvHourText.Width = 24;
                    }
                    else
                    {
                        c.prvHourText.Width = 60;
                    }
                }
        }
        private TextNumeric prvHourText, prvMinuteText, prvSecondText;
        /// <summary>
        /// Entry direction: true when the hour box is entered first, false when the seconds box is,
        /// null otherwise; it is reset when focus leaves the opposite end box.
        /// </summary>
        private bool? Lefttoright;

        /// <summary>
        /// Takes over Tab only while a direction is known. The tests run in an order that moves
        /// focus one step per key, and the event is then handled so default traversal does not move
        /// it again.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                if (Lefttoright != null)
                {
                    if ((bool)Lefttoright)
                    {
                        if (prvSecondText.IsFocused)
                        {
                            TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);
                            if (Keyboard.FocusedElement is UIElement keyboardFocus)
                                keyboardFocus.MoveFocus(tRequest);
                        }
                        if (prvMinuteText.IsFocused)
                        {
                            // Without a seconds box, the minutes box is the last stop, so Tab
                            // leaves the control.
                            if (IsSecond)
                            {
                                prvSecondText.Focus();
                                prvSecondText.SelectionLength = 4;
                            }
                            else
                            {
                                TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);
                                if (Keyboard.FocusedElement is UIElement keyboardFocus)
                                    keyboardFocus.MoveFocus(tRequest);
                            }
                        }
                        if (prvHourText.IsFocused)
                        {
                            prvMinuteText.Focus();
                            prvMinuteText.SelectionLength = 2;
                        }
                    }
                    else
                    {
                        // Right-to-left from the hour box, focus passes through the seconds box so
                        // the Next traversal starts from the far end and leaves the control.
                        if (prvHourText.IsFocused)
                        {
                            prvSecondText.Focus();
                            TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);
                            if (Keyboard.FocusedElement is UIElement keyboardFocus)
                                keyboardFocus.MoveFocus(tRequest);
                        }
                        if (prvMinuteText.IsFocused)
                        {
                            prvHourText.Focus();
                            prvHourText.SelectionLength = 4;
                        }
                        if (prvSecondText.IsFocused)
                        {
                            prvMinuteText.Focus();
                            prvMinuteText.SelectionLength = 2;
                        }
                    }
                    e.Handled = true;
                }
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Hooks the boxes, then under IsSelfChange fills them from Time and applies seconds
        /// visibility, hour width and hour MaxLength, so the setup does not run ChangeTime.
        /// </summary>
        public override void OnApplyTemplate()
        {
            prvHourText = Template.FindName(HourText, this) as TextNumeric;
            prvMinuteText = Template.FindName(MinuteText, this) as TextNumeric;
            prvSecondText = Template.FindName(SecondText, this) as TextNumeric;

            prvHourText.TextChanged += prvHourText_TextChanged;
            prvHourText.GotFocus += prvHourText_GotFocus;
            prvHourText.LostFocus += prvHourText_LostFocus;

            prvMinuteText.TextChanged += prvMinuteText_TextChanged;

            prvSecondText.TextChanged += prvSecondText_TextChanged;
            prvSecondText.GotFocus += prvSecondText_GotFocus;
            prvSecondText.LostFocus += prvSecondText_LostFocus;


            if (prvHourText != null && prvMinuteText != null && prvSecondText != null)
            {
                if (Time != null)
                {
                    IsSelfChange = true;

                    // Only clock times wrap here, so 30 hours shows as 6; a duration hour is
                    // written as it is.
                    var HH = (int)Time.Value.TotalHours;
                    if (IsTime)
                    {
                        if (HH >= 24)
                            HH %= 24;
                    }
                    prvHourText.Text = HH.ToString();
                    prvMinuteText.Text = Time.Value.Minutes.ToString();
                    prvSecondText.Text = Time.Value.Seconds.ToString();
                }
                if (IsSecond)
                {
                    prvSecondText.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    prvSecondText.Visibility = System.Windows.Visibility.Collapsed;
                }

                if (IsTime)
                {
                    prvHourText.Width = 24;
                    // MaxLength is set only here, so a later IsTime change adjusts the width but
                    // not the allowed length.
                    prvHourText.MaxLength = 2;
                }
                else
                {
                    prvHourText.Width = 60;
                    prvHourText.MaxLength = 5;
                }

                IsSelfChange = false;
            }
            base.OnApplyTemplate();
        }

        /// <summary>
        /// Clears a left-to-right direction when focus leaves the seconds box at the end of that
        /// path.
        /// </summary>
        private void prvSecondText_LostFocus(object sender, RoutedEventArgs e)
        {
            if (Lefttoright != null)
                if ((bool)Lefttoright)
                    Lefttoright = null;
        }

        /// <summary>
        /// Only the first end box entered sets the direction; entering the seconds box first marks
        /// right-to-left entry.
        /// </summary>
        private void prvSecondText_GotFocus(object sender, RoutedEventArgs e)
        {
            if (Lefttoright == null)
            {
                Lefttoright = false;

            }
        }

        /// <summary>
        /// A complete two-digit seconds value moves right-to-left entry on to the minutes box.
        /// </summary>
        private void prvSecondText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!IsSelfChange)
            {
                ChangeTime(prvHourText.Text, prvMinuteText.Text, prvSecondText.Text);
                if (prvSecondText.Text != null)
                    if (prvSecondText.Text.Length < 2 ) { }
                    else
                    {
                        if (Lefttoright != null)
                            if (!(bool)Lefttoright)
                            {
                                prvMinuteText.Focus();
                                prvMinuteText.SelectionLength = 2;
                            }
                    }

            }
        }
        /// <summary>
        /// A two-digit minute goes on to the seconds box for left-to-right entry when seconds are
        /// shown. Otherwise focus returns to the hour box with two characters selected for a clock
        /// time and five for a duration.
        /// </summary>
        private void prvMinuteText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!IsSelfChange)
            {
                ChangeTime(prvHourText.Text, prvMinuteText.Text, prvSecondText.Text);
                if (prvMinuteText.Text != null)
                    if (prvMinuteText.Text.Length < 2 ) { }
                    else
                    {
                        if (Lefttoright != null && (bool)Lefttoright && IsSecond)
                        {
                            prvSecondText.Focus();
                            prvSecondText.SelectionLength = 2;
                        }
                        else if (!IsSelfChange)
                        {
                            prvHourText.Focus();
                            if (IsTime)
                                prvHourText.SelectionLength = 2;
                            else
                                prvHourText.SelectionLength = 5;
                        }
                    }
            }
        }

        /// <summary>
        /// Clears a right-to-left direction when focus leaves the hour box, the last box on that
        /// path.
        /// </summary>
        private void prvHourText_LostFocus(object sender, RoutedEventArgs e)
        {
            if (Lefttoright != null)
            {
                if (!(bool)Lefttoright)
                    Lefttoright = null;
            }
        }

        private void prvHourText_GotFocus(object sender, RoutedEventArgs e)
        {
            if (Lefttoright == null)
            {
                Lefttoright = true;
            }
        }
        /// <summary>
        /// For a clock time, two hour digits move left-to-right entry on to the minutes box. Every
        /// other case, including a duration or a one-digit clock hour, advances only at four or
        /// more characters, such as a duration hour of "1234".
        /// </summary>
        private void prvHourText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!IsSelfChange)
            {

                ChangeTime(prvHourText.Text, prvMinuteText.Text, prvSecondText.Text);
                if (prvHourText.Text != null && prvHourText.Text.Length >= 2 && IsTime)
                {
                    if (Lefttoright != null)
                        if ((bool)Lefttoright)
                        {
                            prvMinuteText.Focus();
                            prvMinuteText.SelectionLength = 2;
                        }
                }
                else
                if (prvHourText.Text != null)
                    if (prvHourText.Text.Length < 4) { }
                    else
                    {
                        if (Lefttoright != null)
                            if ((bool)Lefttoright)
                            {
                                prvMinuteText.Focus();
                                prvMinuteText.SelectionLength = 2;
                            }
                    }
            }
        }

        /// <summary>
        /// Sets hh, mm and ss for the parts that pass and writes Time only when all three are set.
        /// A failing part is cleared, and for a clock time a blank minute or second leaves Time
        /// unwritten.
        /// </summary>
        private void ChangeTime(string hour, string minute, string second)
        {
            bool hh = false, mm = false, ss = false;
            // Clock hours must be 0 to 23, so "25" clears the box. An empty hour always falls to
            // the else branch, even for a clock time, and is set to "0".
            if (!string.IsNullOrEmpty(hour) && hour.Length > 0 && IsTime)
            {
                int h = Convert.ToInt32(hour);
                if (h < 24 && h >= 0)
                {
                    hh = true;
                }
                else
                    prvHourText.Text = null;
            }
            else
            {
                // Duration hours up to 9999 pass; a larger value is not cleared but stays invalid.
                int h = 0;
                if (!string.IsNullOrEmpty(hour) && hour.Length > 0)
                    h = Convert.ToInt32(hour);
                else
                {
                    hour = "0";
                    prvHourText.Text = "0";

                }
                if (h < 10000 && h >= 0)
                {
                    hh = true;
                }
            }
            // Minutes 0 to 59 pass and others clear the box. An empty minute becomes "0" for a
            // duration but leaves a clock time unwritten.
            if (!string.IsNullOrEmpty(minute) )
            {
                if(minute.Length >= 0)
                {
                    int m = Convert.ToInt32(minute);
                    if (m < 60 && m >= 0)
                    {
                        mm = true;
                    }
                    else
                    {
                        prvMinuteText.Text = null;
                    }
                }
            }
            else if (!IsTime)
            {
                minute = "0";
                prvMinuteText.Text = "0";
                mm = true;
            }
            // With seconds hidden, seconds always count as valid and are taken as zero below.
            if (IsSecond)
            {

                if (!string.IsNullOrEmpty(second) && second.Length >= 0)
                {
                    int s = Convert.ToInt32(second);
                    if (s < 60 && s >= 0)
                    {
                        ss = true;
                    }
                    else
                        prvSecondText.Text = null;
                }
                else
                 if (!IsTime)
                {
                    // A blank seconds box in a duration is filled with "0" and counts as valid.
                    second = "0";
                    prvSecondText.Text = "0";
                    ss = true;
                }
            }
            else
                ss = true;

            if (hh && mm && ss)
            {
                // For example, duration hour "125", minute "30" and blank seconds give a TimeSpan
                // of 125 hours 30 minutes, which TimeSpan holds as 5 days 5:30:00. IsSelfChange
                // keeps TimeChanged from rewriting the boxes.
                IsSelfChange = true;
                int hours = Convert.ToInt32(hour);
                int minutes = Convert.ToInt32(minute);
                int seconds;
                if (IsSecond)
                    seconds = Convert.ToInt32(second);
                else
                    seconds = 0;

                Time = new TimeSpan(hours, minutes, seconds);
                IsSelfChange = false;
            }
        }

        /// <summary>
        /// Sends keyboard focus into the seconds box when seconds are shown, and otherwise into the
        /// minutes box; a box not yet found is skipped.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            if (IsSecond)
            {
                if (prvSecondText != null)
                    prvSecondText.Focus();
            }
            else
            {
                if (prvMinuteText != null)
                    prvMinuteText.Focus();
            }
            base.OnGotFocus(e);
        }
    }
}
