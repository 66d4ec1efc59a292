/*
 * Edits a nullable TimeSpan through three numeric text parts taken from the control template. In
 * clock mode (IsTime true) the hour is 0 to 23; in duration mode the hour part shows total hours.
 * OnApplyTemplate finds the parts, wires their events and fills them from Time. After that, each
 * TextChanged runs ChangeTime, which validates the three texts and writes Time back, while
 * TimeChanged pushes outside changes of Time into the parts. Both paths share the IsSelfChange
 * flag so that neither one echoes the other's writes. The Lefttoright field remembers which end
 * the user entered from and steers Tab and the automatic moves between parts.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Minolin.Core.Presentation.Controls
{
    /// <summary>
    /// The template must supply these three named parts; OnApplyTemplate fetches them by the name
    /// constants declared below.
    /// </summary>
    [TemplatePart(Name = "uxHourText", Type = typeof(TextNumeric))]
    [TemplatePart(Name = "uxMinuteText", Type = typeof(TextNumeric))]
    [TemplatePart(Name = "uxSecondText", Type = typeof(TextNumeric))]
    public class TimeBox : System.Windows.Controls.Control
    {

        private const string HourText = "uxHourText";
        private const string MinuteText = "uxMinuteText";
        private const string SecondText = "uxSecondText";

        public TimeBox()
            : base()
        {
        }

        /// <summary>
        /// All three properties bind two-way and update the source on every change. Time defaults
        /// to null, which leaves the parts empty; IsTime and IsSecond both default to true, so a
        /// plain TimeBox is a clock that shows seconds.
        /// </summary>
        static TimeBox()
        {
            FrameworkPropertyMetadata TimeMetadata = new FrameworkPropertyMetadata();
            TimeMetadata.BindsTwoWayByDefault = true;
            TimeMetadata.DefaultValue = null;
            TimeMetadata.DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            TimeMetadata.PropertyChangedCallback = new PropertyChangedCallback(TimeChanged);
            TimeProperty = DependencyProperty.Register("Time", typeof(TimeSpan?), typeof(TimeBox), TimeMetadata);


            FrameworkPropertyMetadata M2 = new FrameworkPropertyMetadata();
            M2.BindsTwoWayByDefault = true;
            M2.DefaultValue = true;
            M2.DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            // IsTime reuses IsSecondChanged as its callback, which refreshes both the seconds
            // visibility and the hour width.
            M2.PropertyChangedCallback = new PropertyChangedCallback(IsSecondChanged);
            IsTimeProperty = DependencyProperty.Register("IsTime", typeof(bool), typeof(TimeBox), M2);

            FrameworkPropertyMetadata M3 = new FrameworkPropertyMetadata();
            M3.BindsTwoWayByDefault = true;
            M3.DefaultValue = true;
            M3.DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            M3.PropertyChangedCallback = new PropertyChangedCallback(IsSecondChanged);
            IsSecondProperty = DependencyProperty.Register("IsSecond", typeof(bool), typeof(TimeBox), M3);

            // Points the default style key at TimeBox, so the theme style for this type, which
            // must contain the named parts, is applied.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeBox), new FrameworkPropertyMetadata(typeof(TimeBox)));
        }

        public static readonly DependencyProperty IsTimeProperty;

        public bool IsTime
        {
            get { return (bool)GetValue(IsTimeProperty); }
            set { SetValue(IsTimeProperty, value); }
        }

        public static readonly DependencyProperty TimeProperty;

        public TimeSpan? Time
        {
            get { return (TimeSpan?)GetValue(TimeProperty); }
            set { SetValue(TimeProperty, value); }
        }

        public static readonly DependencyProperty IsSecondProperty;

        public bool IsSecond
        {
            get { return (bool)GetValue(IsSecondProperty); }
            set { SetValue(IsSecondProperty, value); }
        }

        /// <summary>
        /// Null until an end part takes focus. It becomes true when the user enters at the hour
        /// part and false when the user enters at the seconds part, and it is cleared again when
        /// focus leaves the opposite end.
        /// </summary>
        private bool?
            //true :left to right / false :right to left
            Lefttoright = null;

        /// <summary>
        /// Set while the control itself writes Time or the part texts, so that TimeChanged and the
        /// TextChanged handlers skip work that would feed the write straight back.
        /// </summary>
        private bool IsSelfChange = false;

        private TextNumeric prvHourText;
        private TextNumeric prvMinuteText;
        private TextNumeric prvSecondText;

        /// <summary>
        /// Does nothing until all three parts exist, and does nothing when ChangeTime caused the
        /// change, so the text the user is typing is not reformatted.
        /// </summary>
        private static void TimeChanged(DependencyObject Obj, DependencyPropertyChangedEventArgs arg)
        {
            TimeBox _TimeBox = (Obj as TimeBox);
            if ((_TimeBox.prvHourText != null) && (_TimeBox.prvMinuteText != null) && (_TimeBox.prvSecondText != null))
            {
                if (!_TimeBox.IsSelfChange)
                {
                    if (_TimeBox.Time != null)
                    {
                        // Clock mode shows the hour component of the span, already below 24;
                        // duration mode shows total hours, so a span of 1.02:00:00 shows 26.
                        int H = _TimeBox.IsTime ? _TimeBox.Time.Value.Hours : (int)_TimeBox.Time.Value.TotalHours;

                        if (_TimeBox.IsTime)
                        {
                            if (H > 24)
                                H = H % 24;
                        }
                        else
                        {
                            // Total hours beyond the four-digit range wrap here.
                            if (H > 10000)
                                H = H % 10000;
                        }

                        // The flag stays set while the three texts are written, so the TextChanged
                        // handlers do not pass them back through ChangeTime. Minutes and seconds
                        // are components from 0 to 59; for example, 1.02:05:07 in duration mode
                        // shows 26, 5 and 7.
                        _TimeBox.IsSelfChange = true;
                        _TimeBox.prvHourText.Text = H.ToString();
                        _TimeBox.prvMinuteText.Text = _TimeBox.Time.Value.Minutes.ToString();
                        _TimeBox.prvSecondText.Text = _TimeBox.Time.Value.Seconds.ToString();
                        _TimeBox.IsSelfChange = false;
                    }
                    else
                    {
                        // A null Time empties all three parts.
                        _TimeBox.IsSelfChange = true;
                        _TimeBox.prvHourText.Text = "";
                        _TimeBox.prvMinuteText.Text = "";
                        _TimeBox.prvSecondText.Text = "";
                        _TimeBox.IsSelfChange = false;

                    }
                }
            }
        }

        /// <summary>
        /// Serves both IsSecond and IsTime. It shows or collapses the seconds part, then makes the
        /// hour part 24 units wide in clock mode or 60 in duration mode; MaxLength is set only in
        /// OnApplyTemplate.
        /// </summary>
        private static void IsSecondChanged(DependencyObject Obj, DependencyPropertyChangedEventArgs arg)
        {
            TimeBox _TimeBox = (Obj as TimeBox);
            if (_TimeBox != null)
                if (_TimeBox.prvSecondText != null)
                {
                    if (_TimeBox.IsSecond)
                    {
                        _TimeBox.prvSecondText.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        _TimeBox.prvSecondText.Visibility = Visibility.Collapsed;
                    }

                }
            if (_TimeBox != null && _TimeBox.prvHourText != null)
            {
                if (_TimeBox.IsTime)
                {
                    _TimeBox.prvHourText.Width = 24;
                }
                else
                {
                    _TimeBox.prvHourText.Width = 60;
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Tab is taken over only while a direction is known; with Lefttoright null the key
            // gets the default focus handling.
            if (e.Key == Key.Tab)
            {
                if (Lefttoright != null)
                {
                    // The checks run from the far end back to the near end (seconds, then minute,
                    // then hour), so a part that received focus in this same call is not checked
                    // again. Checking hour first would move focus to minute and then straight on
                    // past it.
                    if (Lefttoright.Value)
                    {
                        // From the last part, focus leaves the control for the next element.
                        if (prvSecondText.IsFocused)
                        {
                            TraversalRequest K = new TraversalRequest(FocusNavigationDirection.Next);
                            if (Keyboard.FocusedElement is UIElement CE)
                            {
                                CE.MoveFocus(K);
                            }
                        }
                        if (prvMinuteText.IsFocused)
                        {
                            // With seconds hidden, Tab from the minute part leaves the control.
                            if (IsSecond)
                            {
                                prvSecondText.Focus();
                                prvSecondText.SelectionLength = 4;
                            }
                            else
                            {
                                prvMinuteText.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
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
                        // A right-to-left pass walks seconds, then minute, then hour, and the
                        // checks again run far end first. From the hour part, focus goes to the
                        // seconds part and then moves to the next element from there.
                        if (prvHourText.IsFocused)
                        {
                            prvSecondText.Focus();
                            TraversalRequest K = new TraversalRequest(FocusNavigationDirection.Next);
                            if (Keyboard.FocusedElement is UIElement CE)
                            {
                                CE.MoveFocus(K);
                            }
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
                    // Tab is marked handled only when a direction is known, so that the default
                    // traversal does not move focus a second time.
                    e.Handled = true;
                }
            }
            base.OnKeyDown(e);
        }

        public override void OnApplyTemplate()
        {
            // Only the hour and seconds parts get focus handlers, because those are the ends that
            // set Lefttoright. The parts are filled with IsSelfChange set, and MaxLength becomes 2
            // for a clock hour or 5 for total hours.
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
            if ((prvHourText != null) && (prvMinuteText != null) && (prvSecondText != null))
            {
                if (Time != null)
                {
                    IsSelfChange = true;
                    // Same hour rule as TimeChanged; for example, 1.02:00:00 shows 2 in clock mode
                    // and 26 in duration mode.
                    int H = IsTime ? Time.Value.Hours : (int)Time.Value.TotalHours;
                    if (IsTime)
                    {
                        if (H > 24)
                            H = H % 24;
                    }
                    prvHourText.Text = H.ToString();
                    prvMinuteText.Text = Time.Value.Minutes.ToString();
                    prvSecondText.Text = Time.Value.Seconds.ToString();
                }

                if (IsSecond)
                {
                    prvSecondText.Visibility = Visibility.Visible;
                }
                else
                {
                    prvSecondText.Visibility = Visibility.Collapsed;
                }

                if (IsTime)
                {
                    prvHourText.Width = 24;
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
        /// Leaving the seconds part ends a left-to-right pass; a right-to-left pass has only just
        /// begun here, so its direction is kept.
        /// </summary>
        private void prvSecondText_LostFocus(object sender, RoutedEventArgs e)
        {
            if (Lefttoright != null)
                if (Lefttoright.Value)
                {
                    Lefttoright = null;
                }

        }

        private void prvSecondText_GotFocus(object sender, RoutedEventArgs e)
        {
            // Entering at the seconds part first starts a right-to-left pass; a direction that is
            // already set is kept.
            if (Lefttoright == null)
            {
                Lefttoright = false;
            }
        }

        private void prvSecondText_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (!IsSelfChange)
            {
                ChangeTime(prvHourText.Text, prvMinuteText.Text, prvSecondText.Text);
                // During a right-to-left pass, once the seconds part holds two or more characters,
                // focus moves on to the minute part.
                if ((prvSecondText.Text != null) && (prvSecondText.Text.Length >= 2))
                {
                    if (Lefttoright != null)
                        if (!Lefttoright.Value)
                        {
                            prvMinuteText.Focus();
                            prvMinuteText.SelectionLength = 2;
                        }
                }
            }
        }

        private void prvMinuteText_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (!IsSelfChange)
            {
                ChangeTime(prvHourText.Text, prvMinuteText.Text, prvSecondText.Text);
                // Two minute digits move focus to the seconds part on a left-to-right pass when
                // seconds are shown. In every other case, including when no direction is known,
                // focus goes to the hour part, with a selection length of 2 or 5 depending on the
                // mode.
                if ((prvMinuteText.Text != null) && (prvMinuteText.Text.Length >= 2))
                {
                    if ((Lefttoright != null) && (Lefttoright.Value) && (IsSecond))
                    {
                        prvSecondText.Focus();
                        prvSecondText.SelectionLength = 2;
                    }
                    else
                    {
                        if (!IsSelfChange)
                        {
                            prvHourText.Focus();
                            if (IsTime)
                            {
                                prvHourText.SelectionLength = 2;
                            }
                            else
                            {
                                prvHourText.SelectionLength = 5;
                            }
                        }
                    }
                }
            }
        }

        private void prvHourText_LostFocus(object sender, RoutedEventArgs e)
        {
            // This mirrors the seconds handler: a right-to-left pass ends when focus leaves the
            // hour part.
            if (Lefttoright != null)
                if (!Lefttoright.Value)
                {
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

        private void prvHourText_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (!IsSelfChange)
            {
                ChangeTime(prvHourText.Text, prvMinuteText.Text, prvSecondText.Text);
                // On a left-to-right pass, focus moves to the minute part after 2 hour digits in
                // clock mode, or after 4 digits in duration mode.
                if ((prvHourText.Text != null) && (prvHourText.Text.Length >= 2) && (IsTime))
                {
                    if (Lefttoright != null)
                        if (Lefttoright.Value)
                        {
                            prvMinuteText.Focus();
                            prvMinuteText.SelectionLength = 2;
                        }
                }
                else if ((prvHourText.Text != null) && (prvHourText.Text.Length >= 4))
                {
                    if (Lefttoright != null)
                        if (Lefttoright.Value)
                        {
                            prvMinuteText.Focus();
                            prvMinuteText.SelectionLength = 2;
                        }
                }
            }
        }

        /// <summary>
        /// A, B and C record whether the hour, minute and second are usable, and Time is written
        /// only when all three are. An out-of-range value clears its part, which leaves Time at its
        /// last value.
        /// </summary>
        private void ChangeTime(string hour, string minute, string second)
        {
            bool A = false;
            bool B = false;
            bool C = false;
            int H;
            // The else branch runs in duration mode, and also in clock mode when the hour text is
            // empty, so an empty hour becomes 0 in both modes.
            if ((!string.IsNullOrEmpty(hour)) && (hour.Length > 0) && (IsTime))
            {
                H = Convert.ToInt32(hour);
                if ((H < 24) && (H >= 0))
                {
                    A = true;
                }
                else
                {
                    prvHourText.Text = null;
                }
            }
            else
            {
                int H1 = 0;
                if ((!string.IsNullOrEmpty(hour)) && (hour.Length > 0))
                {
                    H1 = Convert.ToInt32(hour);
                }
                else
                {
                    hour = "0";
                    prvHourText.Text = "0";
                }
                // A duration hour of 10000 or more leaves A false without clearing the part.
                if ((H1 < 10000) && (H1 >= 0))
                {
                    A = true;
                }
            }

            // An empty minute or second is filled with 0 only in duration mode. In clock mode it
            // leaves its flag false, so, for example, hour 9 with empty minutes does not update
            // Time.
            if ((!string.IsNullOrEmpty(minute)) && (minute.Length >= 0))
            {
                int M = Convert.ToInt32(minute);
                if ((M < 60) && (M >= 0))
                {
                    B = true;
                }
                else
                {

                    prvMinuteText.Text = null;
                }
            }
            else if (!IsTime)
            {
                minute = "0";
                prvMinuteText.Text = "0";
                B = true;
            }
            if (IsSecond)
            {
                if ((!string.IsNullOrEmpty(second)) && (second.Length >= 0))
                {
                    int S = Convert.ToInt32(second);
                    if ((S < 60) && (S >= 0))
                    {
                        C = true;
                    }
                    else
                    {
                        prvSecondText.Text = null;
                    }
                }
                else if (!IsTime)
                {
                    second = "0";
                    prvSecondText.Text = "0";
                    C = true;
                }
            }
            else
            {
                // With seconds hidden, the second text is ignored and counts as 0.
                C = true;
            }

            if ((A) && (B) && (C))
            {
                // The flag stops TimeChanged from rewriting the parts, so typed text such as 05 is
                // not turned into 5 in the middle of an edit. For example, duration mode with
                // texts 30, 15 and empty fills seconds with 0 and sets Time to 1.06:15:00.
                IsSelfChange = true;

                Time = new TimeSpan(
                        Convert.ToInt32(hour),
                        Convert.ToInt32(minute), IsSecond ? Convert.ToInt32(second) : 0);
                IsSelfChange = false;
            }
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // When the control itself gets focus, focus is passed to the seconds part if it is
            // shown, and otherwise to the minute part.
            if (IsSecond)
            {
                if (prvSecondText != null)
                {
                    prvSecondText.Focus();
                }
            }
            else
            {
                if (prvMinuteText != null)
                {
                    prvMinuteText.Focus();
                }
            }
            base.OnGotFocus(e);
        }
    }
}
