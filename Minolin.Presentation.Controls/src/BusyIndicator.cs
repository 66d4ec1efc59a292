/*
 * Shows and collapses a WPF control, using a counter so that a set number of Hide calls are
 * absorbed before it actually collapses. Show(int) sets that counter. Each Hide lowers it by one
 * until it reaches zero, and the next Hide collapses the control. AbsolutHide clears the counter
 * and collapses at once. Progress and Message hold values for the control's visual template.
 */
using System.Windows;
using System.Windows.Controls;

namespace Minolin.Presentation.Controls
{
    public class BusyIndicator : Control
    {
        #region Static constructor
        static BusyIndicator()
        {
            // The control's look comes from a style keyed by the BusyIndicator type rather than
            // from the base Control's style.
            DefaultStyleKeyProperty.OverrideMetadata(
                    typeof(BusyIndicator),
                    new FrameworkPropertyMetadata(typeof(BusyIndicator))
                );
        }

        #endregion

        #region DependencyProperty

        public byte? Progress
        {
            get { return (byte?)GetValue(ProgressProperty); }
            set { SetValue(ProgressProperty, value); }
        }
        public int CounterVisibility
        {
            get { return (int)GetValue(CounterVisibilityProperty); }
            set { SetValue(CounterVisibilityProperty, value); }
        }
        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }
        public static readonly DependencyProperty CounterVisibilityProperty =
           DependencyProperty.Register("CounterVisibility", typeof(int), typeof(BusyIndicator), new PropertyMetadata(default(int)));
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register("Message", typeof(string), typeof(BusyIndicator), new PropertyMetadata(""));
        public static readonly DependencyProperty ProgressProperty =
            DependencyProperty.Register("Progress", typeof(byte?), typeof(BusyIndicator), new PropertyMetadata((PropertyChangedCallback)null));

        #endregion

        #region Methodz

        public void Show()
        {
            Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Plain Show leaves the counter unchanged.
        /// </summary>
        public void Show(int countervisibility)
        {
            CounterVisibility = countervisibility;
            Visibility = Visibility.Visible;
        }
        public void Hide()
        {
            // After Show(2), the first two Hide calls lower the counter to 1 and then 0, and the
            // third Hide collapses the control.
            if (CounterVisibility > 0)
                CounterVisibility--;
            else
                Visibility = Visibility.Collapsed;
        }
        public void AbsolutHide()
        {
            CounterVisibility = 0;
            Visibility = Visibility.Collapsed;
        }

        #endregion
    }
}
