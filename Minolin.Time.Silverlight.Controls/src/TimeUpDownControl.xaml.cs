/*
 * Lets a user edit a time span as a whole-hours spinner plus a minutes spinner, kept in step with
 * the Value dependency property in both directions. Changes to Value are pushed into the two
 * spinners by OnValuePropertyChanged, and spinner changes are folded back into Value by the two
 * ValueChanged handlers. One instance flag, prvSuppressChanged, is raised around each of these
 * updates so the echo from the other side is ignored instead of looping. Minimum and Maximum only
 * bound the hour spinner, truncated to whole hours, and an hour of 24 is treated as exactly 24:00.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Solmevel.Silverlight.Localization;
using Solmevel.Silverlight.Controls;

namespace Minolin.Time.Silverlight.Controls
{
    public partial class TimeUpDownControl : UserControl
    {
        #region Consts

        private static TimeSpan Day = new TimeSpan(1, 0, 0, 0);

        public static readonly DependencyProperty MaximumProperty =
                              DependencyProperty.Register("Maximum", typeof(TimeSpan), typeof(TimeUpDownControl),
                              new PropertyMetadata(TimeSpan.MaxValue, OnMaximumPropertyChanged));

        public static readonly DependencyProperty MinimumProperty =
                              DependencyProperty.Register("Minimum", typeof(TimeSpan), typeof(TimeUpDownControl),
                              new PropertyMetadata(TimeSpan.Zero, OnMinimumPropertyChanged));

        public static readonly DependencyProperty ValueProperty =
                              DependencyProperty.Register("Value", typeof(TimeSpan), typeof(TimeUpDownControl),
                              new PropertyMetadata(TimeSpan.Zero, OnValuePropertyChanged));

        #endregion

        #region StringToTimeSpanTypeConverter Class

        /// <summary>
        /// Lets XAML give Maximum as a string; of the three properties only Maximum carries this
        /// converter.
        /// </summary>
        public class StringToTimeSpanTypeConverter : TypeConverter
        {
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                return sourceType == typeof(string);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                // A null input becomes zero; any other string goes to TimeSpan.Parse, which throws
                // on text it cannot read. The culture argument is not passed on.
                return value == null ? TimeSpan.Zero : TimeSpan.Parse((string)value);
            }

            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                return destinationType == typeof(TimeSpan);
            }
        }

        #endregion

        #region Properties

        [TypeConverter(typeof(StringToTimeSpanTypeConverter))]
        public TimeSpan Maximum
        {
            get { return (TimeSpan)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public TimeSpan Minimum
        {
            get { return (TimeSpan)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public TimeSpan Value
        {
            get { return (TimeSpan)GetValue(ValueProperty); }
            set
            {
                // These rules apply only through this setter; SetValue(ValueProperty, ...) called
                // elsewhere skips them. Above Maximum only the Hours and Minutes components are
                // kept, so days and seconds are dropped: 1.02:30:15 is stored as 02:30:00.
                if (value > Maximum)
                {
                    SetValue(ValueProperty, new TimeSpan(value.Hours, value.Minutes, 0));
                }
                else if (value == Maximum)
                {
                    SetValue(ValueProperty, Maximum);
                }
                else
                {
                    SetValue(ValueProperty, value);
                }
            }
        }

        #endregion

        #region Events

        #region DependencyPropertyChanged

        private static void OnValuePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            TimeUpDownControl control = (TimeUpDownControl)obj;
            TimeSpan timeSpan = (TimeSpan)arg.NewValue;

            // When the change came from a spinner handler the flag is already set, so the spinners
            // are left as they are; otherwise raising the flag stops their ValueChanged handlers
            // from writing back into Value.
            if (!control.prvSuppressChanged)
            {
                control.prvSuppressChanged = true;

                if (timeSpan.TotalMinutes == 1440)
                {
                    control.uxHourNumeric.Value = 24;
                    control.uxMinuteNumeric.Value = 0;
                }
                else
                {
                    // TotalHours counts days as hours, so 1.02:30 shows 26 and 30; the cast
                    // truncates any fraction of an hour.
                    control.uxHourNumeric.Value = (int)timeSpan.TotalHours;
                    control.uxMinuteNumeric.Value = (int)timeSpan.Minutes;
                }


                control.prvSuppressChanged = false;
            }
        }

        private static void OnMaximumPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            TimeUpDownControl control = (TimeUpDownControl)obj;
            TimeSpan timeSpan = (TimeSpan)arg.NewValue;

            if (!control.prvSuppressChanged)
            {
                control.prvSuppressChanged = true;

                // Only the hour spinner is bounded, in whole hours: a Maximum of 23:59 gives 23.
                // Value itself is not re-checked against the new bound.
                control.uxHourNumeric.Maximum = (int)timeSpan.TotalHours;

                control.prvSuppressChanged = false;
            }
        }

        private static void OnMinimumPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            TimeUpDownControl control = (TimeUpDownControl)obj;
            TimeSpan timeSpan = (TimeSpan)arg.NewValue;

            if (!control.prvSuppressChanged)
            {
                control.prvSuppressChanged = true;

                // Truncated the same way, so a Minimum of 00:30 gives a lowest hour of 0.
                control.uxHourNumeric.Minimum = (int)timeSpan.TotalHours;

                control.prvSuppressChanged = false;
            }
        }

        #endregion

        /// <summary>
        /// Re-entrancy guard shared by all five change handlers; true while one of them is updating
        /// the other side.
        /// </summary>
        private bool prvSuppressChanged = false;

        public TimeUpDownControl()
        {
            InitializeComponent();
        }

        private void uxHourNumeric_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!prvSuppressChanged)
            {
                prvSuppressChanged = true;

                // Choosing hour 24 forces minutes to 0 so the total is exactly one day; the minute
                // spinner's handler returns at once because the flag is already set.
                if (e.NewValue == 24)
                {
                    uxMinuteNumeric.Value = 0;
                    Value = new TimeSpan((int)e.NewValue, 0, 0);
                }
                else
                {
                    // Keeps the current minutes: with Value at 05:40 and the hour set to 7, Value
                    // becomes 07:40.
                    Value = new TimeSpan((int)e.NewValue, Value.Minutes, 0);
                }

                prvSuppressChanged = false;
            }
        }

        private void uxMinuteNumeric_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!prvSuppressChanged)
            {
                prvSuppressChanged = true;

                // From 24:00 any minute change drops the hour to 23, so picking minute 15 gives
                // 23:15 and the result stays below 24:00.
                if (Value.TotalHours == 24)
                {
                    uxHourNumeric.Value = 23;
                    Value = new TimeSpan(23, (int)e.NewValue, 0);
                }
                else
                {
                    // Otherwise the whole hours are kept and the spinner's double is truncated to
                    // an int for the minutes.
                    Value = new TimeSpan((int)Value.TotalHours, (int)e.NewValue, 0);
                }

                prvSuppressChanged = false;
            }
        }

        #endregion
    }
}
