/*
 * A numeric spin box built on TextNumericKey: a template text part shows Value, and two repeat
 * buttons step it up or down. Value is kept within MinValue and MaxValue by its setter and again
 * by its change callback, which also rewrites the text with three decimals in invariant culture or
 * with none. Button clicks move Value by AddValue, which grows tenfold after every ten clicks in a
 * row until a press resets it. Text typed into the part flows back into Value on focus loss. The
 * callbacks that touch the text do nothing until OnApplyTemplate has found the parts.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace Minolin.Core.Presentation.Controls;

[TemplatePart(Name = UpButton, Type = typeof(NumericUpDown))]
[TemplatePart(Name = DownButton, Type = typeof(NumericUpDown))]
[TemplatePart(Name = TextShow, Type = typeof(NumericUpDown))]
public class NumericUpDown : TextNumericKey
{
    public static readonly DependencyProperty DelayProperty = DependencyProperty.Register("Delay",
        typeof(int),
        typeof(NumericUpDown),
        new PropertyMetadata(1000));

    public static readonly DependencyProperty IntervalProperty = DependencyProperty.Register("Interval",
        typeof(int),
        typeof(NumericUpDown),
        new PropertyMetadata(150));

    public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register("MinValue",
        typeof(double),
        typeof(NumericUpDown),
        new PropertyMetadata(0.0));

    public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register("MaxValue",
        typeof(double),
        typeof(NumericUpDown),
        new PropertyMetadata(1000.0));

    public static readonly DependencyProperty MouseWheelStepProperty = DependencyProperty.Register("MouseWheelStep",
        typeof(double), typeof(NumericUpDown), new PropertyMetadata(1.0));

    private const string UpButton = "upbutton";

    private const string DownButton = "downbutton";

    private const string TextShow = "text";

    /// <summary>
    /// Binds two-way by default and pushes each change to the source at once, not on focus loss.
    /// </summary>
    public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register("Value",
            typeof(double),
            typeof(NumericUpDown),
            new FrameworkPropertyMetadata
            {
                PropertyChangedCallback = ValuePropertyChanged,
                BindsTwoWayByDefault = true,
                DefaultValue = 0.0,
                DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });

    public static readonly DependencyProperty IncreaseValueProperty =
        DependencyProperty.Register("IncreaseValue",
            typeof(double),
            typeof(NumericUpDown),
            new PropertyMetadata(1.0, IncreaseValuePropertyChange));

    public static readonly DependencyProperty DecimalNumberProperty =
        DependencyProperty.Register("DecimalNumber",
            typeof(bool),
            typeof(NumericUpDown),
            new PropertyMetadata(false, IncreaseValuePropertyChange));

    public static readonly DependencyProperty StringFormatProperty =
        DependencyProperty.Register("StringFormat",
            typeof(string),
            typeof(NumericUpDown),
            new PropertyMetadata("F0"));

    private RepeatButton? prvUpButton;
    private RepeatButton? prvDownButton;
    private TextNumeric? prvTextNumeric;
    private int ChangeNumber = 0; // counts presses on the up and down buttons
    private double AddValue = 1; // add value in any press in up small controls

    /// <summary>
    /// Constant decimal point.
    /// </summary>
    private const char prvConstPoint = '.';

    /// <summary>
    /// Constant negative.
    /// </summary>
    private const char prvConstNegative = '-';

    static NumericUpDown()
    {
        FrameworkPropertyMetadata propertyMetadata = new(typeof(NumericUpDown));
        DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericUpDown), propertyMetadata);
    }

    /// <summary>
    /// Runs for every Value change, including ones made by bindings that bypass the clamping CLR
    /// setter, so clamping is repeated here; it only happens once the template part is known.
    /// </summary>
    private static void ValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        NumericUpDown? element = (NumericUpDown)d;
        if (element.prvTextNumeric != null)
        {
            if (element.DecimalNumber)
            {
                // Decimal mode uses invariant culture, so 2.5 shows as "2.500" whatever the
                // current culture.
                element.prvTextNumeric.Text = Convert.ToDouble(e.NewValue).ToString("F3", CultureInfo.InvariantCulture);
            }
            else
            {
                element.prvTextNumeric.Text = Convert.ToDouble(e.NewValue).ToString("F0");
            }

            // The text is written before clamping; with MaxValue 1000 and a new value of 1200,
            // "1200" is written, then Value is set to 1000, re-entering this callback, which
            // writes "1000".
            if (element.MaxValue < (double)e.NewValue)
            {
                element.Value = element.MaxValue;
            }
            else if (element.MinValue > (double)e.NewValue)
            {
                element.Value = element.MinValue;
            }
        }
    }

    /// <summary>
    /// Registered for both IncreaseValue and DecimalNumber, so AddValue is recomputed whenever
    /// either changes.
    /// </summary>
    private static void IncreaseValuePropertyChange(DependencyObject objectvalue, DependencyPropertyChangedEventArgs arg)
    {
        NumericUpDown? numeric = (NumericUpDown)objectvalue;
        // In integer mode, a step of 1 or more is taken as it is. Only steps below 1 are forced
        // up to 1.
        if (arg.Property.Name is "IncreaseValue" or "DecimalNumber")
        {
            if (!numeric.DecimalNumber)
            {
                if (numeric.IncreaseValue < 1)
                {
                    numeric.AddValue = 1;
                }
                else
                {
                    numeric.AddValue = numeric.IncreaseValue;
                }
            }
            else
            {
                // Decimal mode keeps fractional steps such as 0.1 unchanged.
                numeric.AddValue = numeric.IncreaseValue;
            }
        }
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public NumericUpDown()
    {
        // The change callback does not fire for the default, so AddValue is seeded here from
        // IncreaseValue.
        AddValue = IncreaseValue;
    }

    /// <summary>
    /// Gets or sets value
    /// </summary>
    [Description("The value control")]
    [Category("Numeric")]
    public double Value
    {
        get => (double)GetValue(ValueProperty);
        set
        {
            // An out-of-range value is replaced by the nearer bound: with range 0 to 1000, setting
            // -5 stores 0 and setting 1200 stores 1000.
            if (MaxValue >= value && MinValue <= value)
            {
                SetValue(ValueProperty, value);
            }
            else
            {
                if (MaxValue < value)
                {
                    SetValue(ValueProperty, MaxValue);
                }
                else if (MinValue > value)
                {
                    SetValue(ValueProperty, MinValue);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets Max Value
    /// </summary>
    [Description("The value control")]
    [Category("Numeric")]
    public double MaxValue
    {
        get => (double)GetValue(MaxValueProperty);
        set
        {
            if (value >= MaxValue)
            {
                _ = new InvalidOperationException("Max Value Can not Lower or Equal When Min Value");
            }

            // After the new maximum is stored, a Value above it is pulled down via SetValue, which
            // runs the change callback and refreshes the text.
            SetValue(MaxValueProperty, value);
            if (Value > value)
            {
                SetValue(ValueProperty, value);
            }
        }
    }

    /// <summary>
    /// Gets or sets Min Value
    /// </summary>
    [Description("The value control")]
    [Category("Numeric")]
    public double MinValue
    {
        get => (double)GetValue(MinValueProperty);
        set
        {
            if (value >= MaxValue)
            {
                _ = new InvalidOperationException("Min Value Can not Bigger or Equal When Max Value");
            }
            SetValue(MinValueProperty, value);
            // A Value below the new minimum is raised to it, the counterpart of the MaxValue
            // setter.
            if (Value < value)
            {
                SetValue(ValueProperty, MinValue);
            }
        }
    }

    /// <summary>
    /// Gets or sets mouse wheel changed
    /// </summary>
    [Description("The value control")]
    [Category("Numeric")]
    public double MouseWheelStep
    {
        get => (double)GetValue(MouseWheelStepProperty);
        set => SetValue(MouseWheelStepProperty, value);
    }

    /// <summary>
    /// Gets or sets interval in down or up buttons
    /// </summary>
    [Description("The value control")]
    [Category("Numeric")]
    public int Interval
    {
        get => (int)GetValue(IntervalProperty);
        set => SetValue(IntervalProperty, value);
    }

    /// <summary>
    /// Gets or sets delay in down or up buttons
    /// </summary>
    [Description("The value control")]
    [Category("Numeric")]
    public int Delay
    {
        get => (int)GetValue(DelayProperty);
        set => SetValue(DelayProperty, value);
    }

    /// <summary>
    /// Gets or sets increase value in down or up buttons
    /// </summary>
    [Description("The value control")]
    [Category("Numeric")]
    public double IncreaseValue
    {
        get => (double)GetValue(IncreaseValueProperty);
        set => SetValue(IncreaseValueProperty, value);
    }

    /// <summary>
    /// Gets or sets enable numeric
    /// </summary>
    [Description("The value control")]
    [Category("Numeric")]
    public bool DecimalNumber
    {
        get => (bool)GetValue(DecimalNumberProperty);
        set
        {
            // Turning decimal mode on switches StringFormat to "F3"; turning it off leaves
            // StringFormat as it is.
            if (value)
            {
                StringFormat = "F3";
            }

            SetValue(DecimalNumberProperty, value);
        }
    }

    /// <summary>
    /// Within this class, only the DecimalNumber setter changes it.
    /// </summary>
    public string StringFormat
    {
        get => (string)GetValue(StringFormatProperty);
        private set => SetValue(StringFormatProperty, value);
    }

    /// <summary>
    /// Set Default control for buttons
    /// </summary>
    public override void OnApplyTemplate()
    {
        // The buttons are used without null checks, so the template has to supply both
        // RepeatButton parts.
        prvUpButton = Template.FindName(UpButton, this) as RepeatButton;
        prvDownButton = Template.FindName(DownButton, this) as RepeatButton;
        prvTextNumeric = Template.FindName(TextShow, this) as TextNumeric;
        prvDownButton.Click += prvDownButton_Click;
        prvDownButton.PreviewMouseLeftButtonDown += prvDownButton_PreviewMouseLeftButtonDown;
        prvUpButton.Click += prvUpButton_Click;
        prvUpButton.PreviewMouseLeftButtonUp += prvUpButton_PreviewMouseLeftButtonUp;
        // The Up press is wired to the same reset handler as its release, so holding Up starts
        // from IncreaseValue.
        prvUpButton.PreviewMouseLeftButtonDown += prvUpButton_PreviewMouseLeftButtonUp;
        // Minus and decimal-point input is allowed based on MinValue and DecimalNumber as they are
        // at template time; changing them afterwards does not update these key lists.
        if (MinValue < 0)
        {
            Validkeys.Add(Key.Subtract);
            Validkeys.Add(Key.OemMinus);
            ValidChar.Add(prvConstNegative);
        }
        if (DecimalNumber)
        {
            Validkeys.Add(Key.OemPeriod);
            Validkeys.Add(Key.Decimal);
            ValidChar.Add(prvConstPoint);
        }
        // Values set before the template existed skipped the callback's clamping, so they are
        // clamped here; if Value changes, the callback also writes the text because prvTextNumeric
        // is already set.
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
            prvTextNumeric.LostFocus += prvTextNumeric_LostFocus;
            // Writes the text even when Value was in range and the callback did not run.
            if (DecimalNumber)
            {
                prvTextNumeric.Text = Value.ToString("F3", CultureInfo.InvariantCulture);
            }
            else
            {
                prvTextNumeric.Text = Value.ToString("F0");
            }
        }
        // TextChanged is hooked after the initial text is written, so that write does not feed
        // back into Value.
        prvTextNumeric.TextChanged += prvTextNumeric_TextChanged;
        base.OnApplyTemplate();
    }

    private void prvTextNumeric_LostFocus(object sender, RoutedEventArgs e)
    {
        if (prvTextNumeric != null)
        {
            // Parsing uses invariant culture and accepts exponents and thousands separators;
            // unparsable text leaves Value unchanged.
            if (double.TryParse(prvTextNumeric.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double baseValue))
            {
                // Only a difference of at least 0.0005 is applied, so the rounded display of Value
                // does not overwrite it: with Value 2.0004 and text "2.000", the difference is
                // 0.0004 and Value is kept.
                if (Value - 0.0005 >= baseValue || baseValue >= Value + 0.0005)
                {
                    Value = baseValue;
                }
            }
        }
    }

    private void prvTextNumeric_TextChanged(object sender, TextChangedEventArgs e)
    {
        if (prvTextNumeric != null)
        {
            // Only text changes made while the part is unfocused, such as programmatic writes,
            // update Value; typed text waits for LostFocus.
            if (double.TryParse(prvTextNumeric.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double outValue1) && !prvTextNumeric.IsFocused)
            {
                if (Value - 0.0005 >= outValue1 || outValue1 >= Value + 0.0005)
                {
                    Value = outValue1;
                }
                else
                {
                    e.Handled = false;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// The press on Up or Down and the release of Up reset the acceleration. A held Up button keeps
    /// its acceleration into the next Down press until that press resets it.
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
    /// Every tenth consecutive click multiplies the step by ten: with IncreaseValue 1, clicks 1 to
    /// 10 add 1 each, clicks 11 to 20 add 10, and then 100. The Value setter still clamps each sum.
    /// </summary>
    private void prvUpButton_Click(object sender, RoutedEventArgs e)
    {
        ChangeNumber++;
        Value += AddValue;
        if (ChangeNumber >= 10)
        {
            AddValue *= ChangeNumber;
            ChangeNumber = 0;
        }
    }

    /// <summary>
    /// Shares ChangeNumber and AddValue with the Up click, so acceleration carries across both
    /// directions until a press resets it.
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

    protected override void OnMouseWheel(MouseWheelEventArgs e)
    {
        // Each wheel event moves Value by a single MouseWheelStep whatever its delta's size, and a
        // zero delta counts as downward; the Value setter clamps the result.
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
}
