/*
 * Edits a nullable TimeSpan through three templated TextNumeric fields for hours, minutes and
 * seconds. Text the user types into any field is parsed by ChangeTime, which writes Time only when
 * every shown field is in range, and a change to Time from outside is written back into the fields
 * by TimeChanged; the IsSelfChange flag stops each direction from triggering the other. IsTime
 * chooses clock mode (hours 0 to 23, two characters) or duration mode (hours up to 9999, five
 * characters), and IsSecond shows or collapses the seconds field. Lefttoright records from which
 * end the user entered the fields and drives both auto-advance after enough digits and Tab moves
 * between the fields.
 */
using Solmevel;
using System;

using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Minolin.Presentation.Controls
{
    /// <summary>
    /// Follow steps 1a or 1b and then 2 to use this custom control in a XAML file.
    /// 
    /// Step 1a) Using this custom control in a XAML file that exists in the current project.
    /// Add this XmlNamespace attribute to the root element of the markup file where it is 
    /// to be used:
    /// 
    ///     xmlns:MyNamespace="clr-namespace:Minolin.Presentation.Controls"
    /// 
    /// 
    /// Step 1b) Using this custom control in a XAML file that exists in a different project.
    /// Add this XmlNamespace attribute to the root element of the markup file where it is 
    /// to be used:
    /// 
    ///     xmlns:MyNamespace="clr-namespace:Minolin.Presentation.Controls;assembly=Minolin.Presentation.Controls"
    /// 
    /// You will also need to add a project reference from the project where the XAML file lives
    /// to this project and Rebuild to avoid compilation errors:
    /// 
    ///     Right click on the target project in the Solution Explorer and
    ///     "Add Reference"->"Projects"->[Browse to and select this project]
    /// 
    /// 
    /// Step 2)
    /// Go ahead and use your control in the XAML file.
    /// 
    ///     <MyNamespace:TimeBox/>
    /// 
    /// </summary>
    [TemplatePart(Name = HourText , Type = typeof(TextNumeric))]
    [TemplatePart(Name = MinuteText , Type = typeof(TextNumeric))]
    [TemplatePart(Name = SecondText , Type = typeof(TextNumeric))]
    public class TimeBox : Control
    {
        public TimeBox()
        {

        }
        /// <summary>
        /// Template part names that OnApplyTemplate looks up, so a custom template must give its
        /// three TextNumeric fields exactly these names.
        /// </summary>
        private const string HourText = "uxHourText";
        private const string MinuteText = "uxMinuteText";
        private const string SecondText = "uxSecondText";

        public static readonly DependencyProperty TimeProperty;
        public static readonly DependencyProperty IsTimeProperty;
        public static readonly DependencyProperty IsSecondProperty;


        /// <summary>
        /// All three properties bind two-way by default and push to their source on LostFocus. Time
        /// defaults to null, which shows empty fields, and IsTime and IsSecond default to true.
        /// IsTime shares the IsSecondChanged callback, which refreshes both the seconds visibility
        /// and the hour width.
        /// </summary>
        static TimeBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeBox), new FrameworkPropertyMetadata(typeof(TimeBox)));
            var metadata = new FrameworkPropertyMetadata();
            metadata.BindsTwoWayByDefault = true;
            metadata.DefaultValue = null;
            metadata.DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus;
            metadata.PropertyChangedCallback = TimeChanged;
            TimeProperty = DependencyProperty.Register("Time", typeof(TimeSpan?), typeof(TimeBox), metadata);

            var metadataIsTime = new FrameworkPropertyMetadata();
            metadataIsTime.BindsTwoWayByDefault = true;
            metadataIsTime.DefaultValue = true;
            metadataIsTime.DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus;
            metadataIsTime.PropertyChangedCallback = IsSecondChanged;
            IsTimeProperty = DependencyProperty.Register("IsTime", typeof(bool), typeof(TimeBox), metadataIsTime);

            var metadataIsSecnd = new FrameworkPropertyMetadata();
            metadataIsSecnd.BindsTwoWayByDefault = true;
            metadataIsSecnd.DefaultValue = true;
            metadataIsSecnd.DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus;
            metadataIsSecnd.PropertyChangedCallback = IsSecondChanged;
            IsSecondProperty = DependencyProperty.Register("IsSecond", typeof(bool), typeof(TimeBox), metadataIsSecnd);

        }

        /// <summary>
        /// Writes Time into the fields when it changes from outside. It is skipped until the
        /// template parts exist, and also while ChangeTime is writing Time itself, so the user's
        /// typed text is not reformatted in the middle of an edit.
        /// </summary>
        private static void TimeChanged(DependencyObject Obj, DependencyPropertyChangedEventArgs arg)
        {
            var self = Obj as TimeBox;
            if (self.prvHourText != null && self.prvMinuteText != null && self.prvSecondText != null && !self.IsSelfChange)
            {
                if (self.Time.HasValue)
                {
                    // Clock mode shows the hour of the day and drops whole days, while duration
                    // mode shows the total hours truncated; for 1 day 2 h 30 min, clock mode shows
                    // 2 and duration mode shows 26.
                    int hour = self.IsTime ? self.Time.Value.Hours : (int)self.Time.Value.TotalHours;
                    if (self.IsTime)
                    {
                        if (hour > 24)
                            hour = hour % 24;
                    }
                    else
                    {
                        // Above 10000, only the remainder is shown; for example, 10500 total hours
                        // displays as 500.
                        if (hour > 10000)
                            hour = hour % 10000;
                    }
                    // Writing the fields raises their TextChanged; the flag makes those handlers
                    // skip ChangeTime, so Time is not rewritten from partial text.
                    self.IsSelfChange = true;
                    self.prvHourText.Text = hour.ToString();
                    self.prvMinuteText.Text = self.Time.Value.Minutes.ToString();
                    self.prvSecondText.Text = self.Time.Value.Seconds.ToString();
                    self.IsSelfChange = false;
                }
                else
                {
                    // A null Time clears all three fields.
                    self.IsSelfChange = true;
                    self.prvHourText.Text = "";
                    self.prvMinuteText.Text = "";
                    self.prvSecondText.Text = "";
                    self.IsSelfChange = false;

                }
            }
        }
        /// <summary>
        /// Template parts. They stay null until OnApplyTemplate runs, and the property callbacks
        /// check for that before touching them.
        /// </summary>
        private TextNumeric prvHourText;
        private TextNumeric prvMinuteText;
        private TextNumeric prvSecondText;
        public bool IsTime
        {
            get
            {
                return (bool)GetValue(IsTimeProperty);
            }
            set
            {
                SetValue(IsTimeProperty, value);
            }
        }

        public TimeSpan? Time
        {
            get
            {
                return (TimeSpan?)GetValue(TimeProperty);
            }
            set
            {
                SetValue(TimeProperty, value);
            }
        }

        public bool IsSecond
        {
            get
            {
                return (bool)GetValue(IsSecondProperty);
            }
            set
            {
                SetValue(IsSecondProperty, value);
            }
        }
        /// <summary>
        /// True while code rather than the user is writing the fields or Time. It is read by
        /// TimeChanged and by the three TextChanged handlers.
        /// </summary>
        private bool IsSelfChange = false;

        /// <summary>
        /// Shared by IsTime and IsSecond. The seconds field is visible only when IsSecond is true,
        /// and the hour field is 24 wide in clock mode and 60 in duration mode. Does nothing before
        /// the template is applied.
        /// </summary>
        private static void IsSecondChanged(DependencyObject Obj, DependencyPropertyChangedEventArgs arg)
        {
            var self = Obj as TimeBox;
            if (self != null && self.prvSecondText != null)
            {
                if (self.IsSecond)
                {
                    self.prvSecondText.Visibility = Visibility.Visible;
                }
                else
                {
                    self.prvSecondText.Visibility = Visibility.Collapsed;
                }
            }
            if (self != null && self.prvHourText != null)
            {
                if (self.IsTime)
                {
                    self.prvHourText.Width = 24;
                }
                else
                {
                    self.prvHourText.Width = 60;
                }
            }
        }
        /// <summary>
        /// Direction of the current pass through the fields. It is null when no pass is under way,
        /// true once focus entered at the hour field (moving toward seconds), and false once it
        /// entered at the seconds field (moving toward hours). It is set by the hour and seconds
        /// GotFocus handlers and cleared when the pass leaves at the far end.
        /// </summary>
        bool? Lefttoright;

        /// <summary>
        /// Tab is taken over only during a pass; otherwise normal focus navigation applies.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                if (Lefttoright != null)
                {
                    // Checks run in the order seconds, minutes, hour, so a field that just
                    // received focus in this key press, such as seconds after minutes, is not
                    // moved on again.
                    if (((bool)Lefttoright) == true)
                    {
                        // Leaving from the last field of the pass hands focus to the next element
                        // after the control.
                        if (prvSecondText.IsFocused)
                        {
                            TraversalRequest request = new
                            TraversalRequest(FocusNavigationDirection.Next);
                            UIElement elementWithFocus = Keyboard.FocusedElement as UIElement;

                            if (elementWithFocus != null)
                            {
                                elementWithFocus.MoveFocus(request);
                            }
                        }
                        if (prvMinuteText.IsFocused)
                        {
                            if (IsSecond)
                            {
                                prvSecondText.Focus();
                                prvSecondText.SelectionLength = 4;
                            }
                            else
                            {
                                // Without a seconds field, focus leaves the control from minutes.
                                Lefttoright = null;
                                // Clearing the direction first ends the pass, so the minute
                                // LostFocus and hour GotFocus logic start fresh the next time the
                                // control is entered.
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
                        // Hours are the last field in this direction and are checked first, for
                        // the same reason as the ordering above. Focus is placed on the seconds
                        // field and then moved to the next element after it, so the pass leaves
                        // the control.
                        if (prvHourText.IsFocused)
                        {
                            prvSecondText.Focus();
                            TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Next);
                            UIElement elementWithFocus = Keyboard.FocusedElement as UIElement;

                            if (elementWithFocus != null)
                            {
                                elementWithFocus.MoveFocus(request);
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
                    // Marking the key handled stops the default Tab navigation from moving focus a
                    // second time.
                    e.Handled = true;
                }
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Finds the three parts, wires their events, then fills the fields from the current Time
        /// and applies the IsSecond and IsTime layout. IsSelfChange is held during the fill so the
        /// TextChanged handlers do not write back into Time. The hour field accepts 2 characters in
        /// clock mode and 5 in duration mode.
        /// </summary>
        public override void OnApplyTemplate()
        {
            this.prvHourText = Template.FindName(TimeBox.HourText, this) as TextNumeric;
            this.prvMinuteText = Template.FindName(TimeBox.MinuteText, this) as TextNumeric;
            this.prvSecondText = Template.FindName(TimeBox.SecondText, this) as TextNumeric;

            this.prvHourText.TextChanged += new TextChangedEventHandler(this.prvHourText_TextChanged);

            this.prvHourText.GotFocus += new
            RoutedEventHandler(prvHourText_GotFocus);

            this.prvHourText.LostFocus += new
            RoutedEventHandler(prvHourText_LostFocus);

            this.prvMinuteText.TextChanged += new TextChangedEventHandler(this.prvMinuteText_TextChanged);

            this.prvSecondText.TextChanged += new TextChangedEventHandler(this.prvSecondText_TextChanged);

            prvSecondText.GotFocus += new RoutedEventHandler(prvSecondText_GotFocus);
            prvSecondText.LostFocus += new RoutedEventHandler(prvSecondText_LostFocus);

            if (this.prvHourText != null && this.prvMinuteText != null && this.prvSecondText != null)
            {
                if (Time != null)
                {
                    IsSelfChange = true;
                    int hour = IsTime ? Time.Value.Hours : (int)Time.Value.TotalHours;
                    if (IsTime)
                    {
                        if (hour > 24)
                            hour = hour % 24;
                    }
                    prvHourText.Text = hour.ToString();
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
        /// Leaving the seconds field ends a left-to-right pass, since seconds is its last field.
        /// </summary>
        private void prvSecondText_LostFocus(object sender, RoutedEventArgs e)
        {
            if (Lefttoright != null)
            {
                if (((bool)Lefttoright) == true)
                {
                    Lefttoright = null;
                }
            }
        }

        /// <summary>
        /// Entering at the seconds field with no pass under way starts a right-to-left pass.
        /// </summary>
        private void prvSecondText_GotFocus(object sender, RoutedEventArgs e)
        {
            if (Lefttoright == null)
            {
                Lefttoright = false;
            }
        }

        /// <summary>
        /// Any user edit re-parses all three fields; in a right-to-left pass, two seconds digits
        /// advance focus to minutes.
        /// </summary>
        private void prvSecondText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!IsSelfChange)
            {
                ChangeTime(prvHourText.Text, prvMinuteText.Text, prvSecondText.Text);
                if (prvSecondText.Text != null)
                {
                    if (prvSecondText.Text.Length >= 2)
                    {
                        if (Lefttoright != null)
                        {
                            if (((bool)Lefttoright) == false)
                            {
                                prvMinuteText.Focus();
                                prvMinuteText.SelectionLength = 2;
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// At two minute digits, a left-to-right pass with seconds shown moves focus to seconds.
        /// Any other pass moves it to hours, selecting 2 or 5 characters depending on the mode.
        /// </summary>
        private void prvMinuteText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!IsSelfChange)
            {
                ChangeTime(prvHourText.Text, prvMinuteText.Text, prvSecondText.Text);
                if (prvMinuteText.Text != null)
                {
                    if (prvMinuteText.Text.Length >= 2)
                    {
                        if (Lefttoright != null)
                        {
                            if (((bool)Lefttoright) == true && IsSecond)
                            {
                                prvSecondText.Focus();
                                prvSecondText.SelectionLength = 2;
                            }
                            else if (!IsSelfChange)
                            {
                                prvHourText.Focus();
                                if (IsTime == true)
                                    prvHourText.SelectionLength = 2;
                                else
                                    prvHourText.SelectionLength = 5;
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Leaving the hour field ends a right-to-left pass, since hours is its last field.
        /// </summary>
        private void prvHourText_LostFocus(object sender, RoutedEventArgs e)
        {
            if (Lefttoright != null)
            {
                if (((bool)Lefttoright) == false)
                {
                    Lefttoright = null;
                }
            }
        }

        /// <summary>
        /// Entering at the hour field with no pass under way starts a left-to-right pass.
        /// </summary>
        private void prvHourText_GotFocus(object sender, RoutedEventArgs e)
        {
            if (Lefttoright == null)
            {
                Lefttoright = true;
            }
        }

        /// <summary>
        /// In a left-to-right pass, the hour field advances to minutes after 2 digits in clock mode
        /// or after 4 digits in duration mode.
        /// </summary>
        private void prvHourText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!IsSelfChange)
            {
                ChangeTime(prvHourText.Text, prvMinuteText.Text, prvSecondText.Text);
                if (prvHourText.Text != null)
                {
                    if (prvHourText.Text.Length >= 2 && IsTime)
                    {
                        if (Lefttoright != null)
                        {
                            if (((bool)Lefttoright) == true)
                            {
                                prvMinuteText.Focus();
                                prvMinuteText.SelectionLength = 2;
                            }
                        }
                    }
                    else if (prvHourText.Text != null)
                    {
                        if (prvHourText.Text.Length >= 4)
                        {
                            if (Lefttoright != null)
                            {
                                if (((bool)Lefttoright) == true)
                                {
                                    prvMinuteText.Focus();
                                    prvMinuteText.SelectionLength = 2;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses the field texts and sets Time only if the hour, the minute and, when shown, the
        /// second are all valid; out-of-range values clear their field. Duration mode fills empty
        /// fields with 0. Writing any field here raises its TextChanged again with IsSelfChange
        /// false, so ChangeTime runs once more on the corrected text.
        /// </summary>
        private void ChangeTime(string hour, string minute, string second)
        {
            bool HourValid = false;
            bool MinuteValid = false;
            bool SecondValid = false;
            // The clock-mode range check is skipped for an empty hour, so in clock mode an empty
            // hour also falls to the else branch and is written back as 0.
            if ((!string.IsNullOrEmpty(hour) && hour.Length > 0) && IsTime)
            {
                int hour2 = Convert.ToInt32(hour);
                if (hour2 < 24 && hour2 >= 0)
                {
                    HourValid = true;
                }
                else
                {
                    prvHourText.Text = null;
                    HourValid = false;
                }
            }
            else
            {
                int hour2 = 0;
                if (!string.IsNullOrEmpty(hour) && hour.Length > 0)
                {
                    hour2 = Convert.ToInt32(hour);
                }
                else
                {
                    hour = "0";
                    prvHourText.Text = "0";
                }
                // Duration mode accepts 0 to 9999 hours; a larger value is not cleared, it only
                // leaves Time unchanged.
                if (hour2 < 10000 && hour2 >= 0)
                {
                    HourValid = true;
                }
            }


            if (!string.IsNullOrEmpty(minute) && minute.Length >= 0)
            {
                int min = Convert.ToInt32(minute);
                // Minutes must be 0 to 59; for example, 75 clears the field. An empty minute in
                // clock mode leaves MinuteValid false, so Time keeps its old value until minutes
                // are entered.
                if (min < 60 && min >= 0)
                {
                    MinuteValid = true;
                }
                else
                {
                    prvMinuteText.Text = null;
                    MinuteValid = false;
                }
            }
            else if (!IsTime)
            {
                minute = "0";
                prvMinuteText.Text = "0";
                MinuteValid = true;
            }

            if (IsSecond)
            {
                if (!string.IsNullOrEmpty(second) && second.Length >= 0)
                {
                    var ss = Convert.ToInt32(second);
                    if (ss < 60 && ss >= 0)
                    {
                        SecondValid = true;
                    }
                    else
                    {
                        prvSecondText.Text = null;
                        SecondValid = false;
                    }
                }
                else if (!IsTime)
                {
                    second = "0";
                    prvSecondText.Text = "0";
                    SecondValid = true;
                }
            }
            else
            {
                // With seconds hidden, their text is ignored and seconds count as 0.
                SecondValid = true;
            }

            // Example: duration mode with 125, 5 and seconds hidden gives new TimeSpan(125, 5, 0),
            // which is 5 days 5 h 5 min and displays again as 125 total hours.
            if (HourValid & MinuteValid & SecondValid)
            {
                IsSelfChange = true;
                int hourInt = Convert.ToInt32(hour);
                int minInt = Convert.ToInt32(minute);
                int secInt;
                if (IsSecond)
                    secInt = Convert.ToInt32(second);
                else
                    secInt = 0;

                Time = new TimeSpan(hourInt, minInt, secInt);
                IsSelfChange = false;
            }
        }

        /// <summary>
        /// Passes focus from the control to the seconds field when it is shown, otherwise to the
        /// minutes field; does nothing before the template exists.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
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
