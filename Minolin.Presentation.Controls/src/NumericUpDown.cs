/*
 * Implements a WPF spin box. It keeps a clamped double Value in step with an inner TextNumeric
 * from its template and with up and down RepeatButtons. Changes to Value go out through
 * ValuePropertyChanged, which rewrites the inner text with F3 or F0 formatting and pulls
 * out-of-range values back to the bounds. Text comes back in through the LostFocus and TextChanged
 * handlers, which parse with invariant culture and allow thousands separators. Button clicks step
 * Value by AddValue, which grows tenfold after every ten clicks and resets on mouse-up, and the
 * mouse wheel steps by MouseWheelStep. Text sync starts only after OnApplyTemplate has found the
 * inner text box.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows;

namespace Minolin.Presentation.Controls
{
    /// <summary>
    /// OnApplyTemplate looks up these three names and casts upbutton and downbutton to RepeatButton
    /// and text to TextNumeric.
    /// </summary>
    [TemplatePart(Name = "upbutton", Type = typeof(NumericUpDown))]
    [TemplatePart(Name = "downbutton", Type = typeof(NumericUpDown))]
    [TemplatePart(Name = "text", Type = typeof(NumericUpDown))]
    public class NumericUpDown : TextNumericKey
    {
        #region Dependency Variables

        /// <summary>
        /// this is delay before value changed 
        /// </summary>
        public static readonly DependencyProperty DelayProperty =
            DependencyProperty.Register("Delay", typeof(int),
            typeof(NumericUpDown), new PropertyMetadata(1000));

        /// <summary>
        /// interval time for update value
        /// </summary>
        public static readonly DependencyProperty IntervalProperty =
            DependencyProperty.Register("Interval", typeof(int),
            typeof(NumericUpDown), new PropertyMetadata(150));

        /// <summary>
        /// this variable is Minimum Value numeric updown
        /// </summary>
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(double),
            typeof(NumericUpDown), new PropertyMetadata(0.0));

        /// <summary>
        /// this variable is Maximum Value numeric updown
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(double),
            typeof(NumericUpDown), new PropertyMetadata(1000.0));


        /// <summary>
        /// this variable for mouse wheel
        /// </summary>
        public static readonly DependencyProperty MouseWheelStepProperty =
            DependencyProperty.Register("MouseWheelStep", typeof(double),
            typeof(NumericUpDown), new PropertyMetadata(1.0));




        /// <summary>
        /// this property main value, bound two way by default and updated on lost focus
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
          DependencyProperty.Register("Value", typeof(double),
          typeof(NumericUpDown), new FrameworkPropertyMetadata()
          {
              PropertyChangedCallback = new PropertyChangedCallback(ValuePropertyChanged),
              BindsTwoWayByDefault = true,
              DefaultValue = 0.0,
              DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus
          });


        /// <summary>
        /// Increase Number for change numeric
        /// </summary>
        public static readonly DependencyProperty IncreaseValueProperty =
         DependencyProperty.Register("IncreaseValue", typeof(double),
         typeof(NumericUpDown), new PropertyMetadata(1.0,IncreaseValuePropertyChange));

        /// <summary>
        /// for enabled Decimal Number
        /// </summary>
        public static readonly DependencyProperty DecimalNumberProperty =
         DependencyProperty.Register("DecimalNumber", typeof(bool),
         typeof(NumericUpDown), new PropertyMetadata(false, IncreaseValuePropertyChange));

        /// <summary>
        /// Defaults to F0. Only the DecimalNumber setter in this class changes it, to F3.
        /// </summary>
        public static readonly DependencyProperty StringFormatProperty =
        DependencyProperty.Register("StringFormat", typeof(string),
        typeof(NumericUpDown), new PropertyMetadata("F0"));

        #endregion

        static NumericUpDown()
        {
            FrameworkPropertyMetadata frameworkPropertyMetadata = new FrameworkPropertyMetadata(typeof(NumericUpDown));

            // Makes the default style lookup use NumericUpDown's own type key, so a theme style
            // for this type supplies the template and its named parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericUpDown), frameworkPropertyMetadata);
        }

        #region Dependency Access Value

        /// <summary>
        /// Getter and Setter for <see cref="ValueProperty"/> 
        /// </summary>
        [Description("The value control")]
        [Category("Numeric")]
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set
            {
                // The setter clamps instead of rejecting. With the defaults 0 and 1000, assigning
                // 1500 stores 1000 and assigning -5 stores 0. A NaN fails all three comparisons,
                // so nothing is stored.
                if (MaxValue >= value && MinValue <= value)
                {
                    SetValue(ValueProperty, value);
                }
                else if (MaxValue < value)
                {
                    SetValue(ValueProperty, MaxValue);
                }
                else if (MinValue > value)
                {
                    SetValue(ValueProperty, MinValue);
                }
            }
        }

        /// <summary>
        /// Bindings and XAML call SetValue directly and bypass the clamping CLR setter, so this
        /// callback clamps as well. It first writes the new value into the inner text, then
        /// reassigns Value through the setter when the value is out of range. That reassignment
        /// re-enters this callback and overwrites the text with the clamped number.
        /// </summary>
        private static void ValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            NumericUpDown textNumeric = d as NumericUpDown;
            // Before the template is applied there is no text box, and the method does nothing,
            // including no clamping. OnApplyTemplate clamps once the parts are found.
            if (textNumeric.prvTextNumeric != null)
            {
                if (textNumeric.DecimalNumber)
                {
                    // Decimal mode always shows three places with a '.' point, for example 2.5
                    // becomes "2.500". This matches what the LostFocus and TextChanged parsers
                    // read back.
                    textNumeric.prvTextNumeric.Text = Convert.ToDouble(e.NewValue).ToString("F3", CultureInfo.InvariantCulture);
                }
                else
                {
                    // Whole-number mode rounds for display, so 7.6 shows as "8" while Value keeps
                    // 7.6.
                    textNumeric.prvTextNumeric.Text = Convert.ToDouble(e.NewValue).ToString("F0");
                }
                if (textNumeric.MaxValue < (double)e.NewValue)
                {
                    textNumeric.Value = textNumeric.MaxValue;
                }
                else if (textNumeric.MinValue > (double)e.NewValue)
                {
                    textNumeric.Value = textNumeric.MinValue;
                }
            }
        }

        /// <summary>
        /// Getter and Setter for <see cref="MaxValueProperty"/> 
        /// </summary>
        [Description("The value control")]
        [Category("Numeric")]
        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set
            {
                if (value >= MaxValue)
                {
                    new System.InvalidOperationException("Max Value Can not Lower or Equal When Min Value");

                }
                SetValue(MaxValueProperty, value);
                // Writes through SetValue, so a Value above the new maximum is pulled down without
                // going through the Value setter's checks.
                if (Value > value)
                {
                    SetValue(ValueProperty, value);
                }
            }
        }

        /// <summary>
        /// Getter and Setter for <see cref="MinValueProperty"/> 
        /// </summary>
        [Description("The value control")]
        [Category("Numeric")]
        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set
            {
                if (value >= MaxValue)
                {
                    new System.InvalidOperationException("Min Value Can not Bigger or Equal When Max Value");
                }
                SetValue(MinValueProperty, value);
                // When the new minimum is above the current Value, Value is raised to the new
                // minimum.
                if (Value < value)
                {
                    SetValue(ValueProperty, MinValue);
                }
            }
        }

        /// <summary>
        /// Getter and Setter for <see cref="MouseWheelStepProperty"/> 
        /// </summary>
        [Description("The value control")]
        [Category("Numeric")]
        public double MouseWheelStep
        {
            get { return (double)GetValue(MouseWheelStepProperty); }
            set { SetValue(MouseWheelStepProperty, value); }
        }

        /// <summary>
        /// Getter and Setter for <see cref="IntervalProperty"/> 
        /// </summary>
        [Description("The value control")]
        [Category("Numeric")]
        public int Interval
        {
            get { return (int)GetValue(IntervalProperty); }
            set { SetValue(IntervalProperty, value); }
        }

        /// <summary>
        /// Getter and Setter for <see cref="DelayProperty"/> 
        /// </summary>
        [Description("The value control")]
        [Category("Numeric")]
        public int Delay
        {
            get { return (int)GetValue(DelayProperty); }
            set { SetValue(DelayProperty, value); }
        }

        /// <summary>
        /// Getter and Setter for <see cref="IncreaseValueProperty"/> 
        /// </summary>
        [Description("The value control")]
        [Category("Numeric")]
        public double IncreaseValue
        {
            get { return (double)GetValue(IncreaseValueProperty); }
            set { SetValue(IncreaseValueProperty, value); }
        }

        /// <summary>
        /// Getter and Setter for <see cref="DecimalNumberProperty"/> 
        /// </summary>
        [Description("The value control")]
        [Category("Numeric")]
        public bool DecimalNumber
        {
            get { return (bool)GetValue(DecimalNumberProperty); }
            set
            {
                // Turning decimals on switches StringFormat to F3. Turning them off leaves
                // StringFormat as it was.
                if (value)
                {
                    StringFormat = "F3";
                }
                SetValue(DecimalNumberProperty, value);
            }
        }

        public string StringFormat
        {
            get { return (string)GetValue(StringFormatProperty); }
            private set { SetValue(StringFormatProperty, value); }
        }


        /// <summary>
        /// Shared callback for IncreaseValue and DecimalNumber. It recomputes the step the buttons
        /// use whenever either one changes. For example, IncreaseValue 0.25 gives AddValue 1 in
        /// whole-number mode and 0.25 in decimal mode.
        /// </summary>
        private static void IncreaseValuePropertyChange(DependencyObject objectvalue, DependencyPropertyChangedEventArgs arg) 
        {
            NumericUpDown numericUpDown = objectvalue as NumericUpDown;
            if (arg.Property.Name == "IncreaseValue" || arg.Property.Name == "DecimalNumber")
            {
                if (!numericUpDown.DecimalNumber)
                {
                    // In whole-number mode a step below 1 becomes 1. A step of 1 or more is taken
                    // as it is.
                    if (numericUpDown.IncreaseValue < 1)
                    {
                        numericUpDown.AddValue = 1;
                    }
                    else
                    {
                        numericUpDown.AddValue = numericUpDown.IncreaseValue;
                    }
                }
                else
                {
                    numericUpDown.AddValue = numericUpDown.IncreaseValue;
                }
            }
        } 

        #endregion
        /// <summary>
        /// ChangeNumber counts button clicks since the last step growth or mouse-up. AddValue is
        /// the amount each click currently adds or subtracts.
        /// </summary>
        int ChangeNumber = 0;
        double AddValue = 1;
        public NumericUpDown() : base()
        {
            // The property callback runs only on changes, so the constructor seeds the step from
            // IncreaseValue's current value, which is 1 by default.
            AddValue = IncreaseValue;
        }

        #region Override Methods

        private const string UpButton = "upbutton";
        private const string DownButton = "downbutton";
        private const string TextShow = "text";

        private RepeatButton prvUpButton;
        private RepeatButton prvDownButton;

        private TextNumeric prvTextNumeric;

        /// <summary>
        /// this virable for set Position on Decimal Number 
        /// </summary>
        private const char prvConstPoint = '.';
        /// <summary>
        /// this virable for set Position on Decimal Number 
        /// </summary>
        private const char prvConstNegative = '-';

        /// <summary>
        /// The template must supply RepeatButtons named upbutton and downbutton, because their
        /// handlers are attached without checks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            prvUpButton = this.Template.FindName(UpButton, this) as RepeatButton;
            prvDownButton = this.Template.FindName(DownButton, this) as RepeatButton;


            prvTextNumeric = this.Template.FindName(TextShow, this) as TextNumeric;

            prvDownButton.Click += new RoutedEventHandler(prvDownButton_Click);
            prvDownButton.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(prvDownButton_PreviewMouseLeftButtonDown);

            prvUpButton.Click += new RoutedEventHandler(prvUpButton_Click);
            // The step resets on mouse-up for both buttons, so the acceleration of each ends when
            // its button is released.
            prvUpButton.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(prvUpButton_PreviewMouseLeftButtonUp);

            // These lists are the NumericUpDown's own, inherited from TextNumericKey, and not
            // those of the inner TextNumeric. They are extended once, from MinValue and
            // DecimalNumber as they are when the template is applied.
            if (MinValue < 0)
            {
                Validkeys.Add(System.Windows.Input.Key.Subtract);
                Validkeys.Add(System.Windows.Input.Key.OemMinus);
                ValidChar.Add('-');
            }
            if (DecimalNumber)
            {
                Validkeys.Add(System.Windows.Input.Key.OemPeriod);
                Validkeys.Add(System.Windows.Input.Key.Decimal);
                ValidChar.Add('.');
            }

            // Values set from XAML before the template existed skipped the clamp in
            // ValuePropertyChanged, so they are clamped here before the first text is written.
            if (MaxValue < Value)
            {
                Value = MaxValue;
            }
            else if (MinValue > Value)
            {
                Value = MinValue;
            }
            if (prvTextNumeric != null)
            {

                prvTextNumeric.LostFocus += new RoutedEventHandler(prvTextNumeric_LostFocus);
                if (DecimalNumber)
                {
                    // Writes the initial text directly, because ValuePropertyChanged only runs on
                    // later changes.
                    prvTextNumeric.Text = Value.ToString("F3", CultureInfo.InvariantCulture);
                }
                else
                {
                    prvTextNumeric.Text = Value.ToString("F0");
                }

            }


            // Subscribed after the initial text is written, so that write is not parsed back into
            // Value.
            prvTextNumeric.TextChanged += new System.Windows.Controls.TextChangedEventHandler(prvTextNumeric_TextChanged);



            base.OnApplyTemplate();
        }

        /// <summary>
        /// Commits typed text when focus leaves. Text that parses to within 0.0005 of the current
        /// Value is treated as unchanged, so a shown "1.234" does not overwrite a Value of 1.2344.
        /// Thousands separators are accepted, so "1,234" becomes 1234.
        /// </summary>
        private void prvTextNumeric_LostFocus(object sender, RoutedEventArgs e)
        {
            if (prvTextNumeric != null)
            {
                double result = 0;
                if (double.TryParse(prvTextNumeric.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result))
                {
                    if (Value - 0.0005 < result && result < Value + 0.0005)
                    {
                        
                    }
                    else
                    {
                        // Goes through the clamping setter. Typing 5000 with MaxValue 1000 stores
                        // 1000, and the next line rewrites the text to "1000".
                        Value = result;
                        prvTextNumeric.Text = Value.ToString(DecimalNumber ? "F3" : "F0", CultureInfo.InvariantCulture);
                    }
                }
            }
        }

        /// <summary>
        /// Pushes text into Value only while the box is unfocused, for example when text is set in
        /// code. Keystrokes are left for the LostFocus handler. Text written by
        /// ValuePropertyChanged parses back to the current Value, falls inside the 0.0005 band, and
        /// so does not loop.
        /// </summary>
        private void prvTextNumeric_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (prvTextNumeric != null)
            {
                double result = 0;
                if (double.TryParse(prvTextNumeric.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result))
                {
                    if (!prvTextNumeric.IsFocused)
                    {
                        if (Value - 0.0005 < result && result < Value + 0.0005)
                        {
                            e.Handled = false;
                        }
                        else
                        {
                            Value = result;
                        }
                    }
                }
            }
        }

        #endregion

        #region Events and Callback method

        /// <summary>
        /// Releasing the mouse restores the first-stage step and a zero count, so the next press
        /// starts slowly again.
        /// </summary>
        private void prvUpButton_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ChangeNumber = 0;
            AddValue = IncreaseValue;
        }

        private void prvDownButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ChangeNumber = 0;
            AddValue = IncreaseValue;
        }

        /// <summary>
        /// A held RepeatButton raises Click repeatedly. With IncreaseValue 1, the first ten clicks
        /// add 1 each, reaching +10. AddValue then becomes 10 and the next ten add 100, after which
        /// AddValue becomes 100. Each addition goes through the clamping setter.
        /// </summary>
        private void prvUpButton_Click(object sender, RoutedEventArgs e)
        {
            ChangeNumber++;
            Value += AddValue;
            // ChangeNumber reaches exactly 10 here, so the multiplication is always by ten.
            if (ChangeNumber >= 10)
            {
                AddValue *= ChangeNumber;
                ChangeNumber = 0;
            }
        }

        /// <summary>
        /// Mirrors the up button, including the tenfold growth. The count and step are shared, so
        /// mixing up and down clicks without a mouse-up keeps the grown step.
        /// </summary>
        private void prvDownButton_Click(object sender, RoutedEventArgs e)
        {
            ChangeNumber++;
            Value -= AddValue;
            if (ChangeNumber >= 10)
            {
                AddValue *= ChangeNumber;
                ChangeNumber = 0;
            }
        }


        /// <summary>
        /// Only the sign of Delta matters: a delta of 240 still moves one MouseWheelStep, and a
        /// zero delta steps down. The result is clamped by the Value setter.
        /// </summary>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
            {
                Value += MouseWheelStep;
            }
            else
            {
                Value -= MouseWheelStep;
            }
            base.OnMouseWheel(e);
        }
        #endregion


    }
}
