/*
 * Keeps three two-way date properties and the box's text in step. A change to any of them runs
 * OnDateChanged, which copies the new value into the other two and rewrites Text through
 * ShamsiDate. Losing focus parses Text into DateValue, which then reaches the other names through
 * the same callback. The prvUpdating flag is the only shared state and stops that copying from
 * recursing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Solmevel.Silverlight.Localization;

namespace Solmevel.Silverlight.Controls
{
    /// <summary>
    /// A text box for a Shamsi date (yyyy/mm/dd). DateValue, SelectedDate and Value are the same
    /// Gregorian value under the three names the views bind; text that is not a date clears it.
    /// </summary>
    public class DateBox : TextBox
    {
        /// <summary>
        /// All three share one callback and bind two-way by default, so a binding on any of the
        /// names both receives and pushes the shared value.
        /// </summary>
        public static readonly DependencyProperty DateValueProperty = DependencyProperty.Register("DateValue", typeof(DateTime?), typeof(DateBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnDateChanged));
        public static readonly DependencyProperty SelectedDateProperty = DependencyProperty.Register("SelectedDate", typeof(DateTime?), typeof(DateBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnDateChanged));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(DateTime?), typeof(DateBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnDateChanged));

        private bool prvUpdating;

        public DateTime? DateValue
        {
            get { return (DateTime?)GetValue(DateValueProperty); }
            set { SetValue(DateValueProperty, value); }
        }

        public DateTime? SelectedDate
        {
            get { return (DateTime?)GetValue(SelectedDateProperty); }
            set { SetValue(SelectedDateProperty, value); }
        }

        public DateTime? Value
        {
            get { return (DateTime?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public ShamsiDate? ShamsiDateValue
        {
            get { return DateValue == null ? (ShamsiDate?)null : ShamsiDate.FromGregorian(DateValue.Value); }
        }

        public void ClearValue()
        {
            DateValue = null;
        }

        private static void OnDateChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var box = (DateBox)o;
            // Each SetValue below fires this callback again for a property it changes; the flag
            // turns those nested calls into no-ops.
            if (box.prvUpdating)
                return;
            box.prvUpdating = true;
            var value = (DateTime?)e.NewValue;
            box.DateValue = value;
            box.SelectedDate = value;
            box.Value = value;
            box.Text = value == null ? string.Empty : ShamsiDate.FromGregorian(value.Value).ToString();
            box.prvUpdating = false;
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            ShamsiDate date;
            DateValue = ShamsiDate.TryParse(Text, out date) ? date.ToDateTime() : (DateTime?)null;
            // If DateValue was already null, the assignment raises no change and the callback
            // never clears the rejected text, so it is cleared here.
            if (DateValue == null)
                Text = string.Empty;
        }
    }
}
