/*
 * Attached bool property that moves keyboard focus to an element whenever its value changes to
 * true.
 */
using System.Windows;

namespace Minolin.DeviceConsole.UI
{
    public static class ButtonFocusCondition
    {
        public static readonly DependencyProperty FocusConditionProperty =
            DependencyProperty.RegisterAttached("FocusCondition", typeof(bool), typeof(ButtonFocusCondition),
                new PropertyMetadata(true, Call));

        public static bool GetFocusCondition(DependencyObject obj)
        {
            return (bool)obj.GetValue(FocusConditionProperty);
        }

        public static void SetFocusCondition(DependencyObject obj, bool value)
        {
            obj.SetValue(FocusConditionProperty, value);
        }

        /// <summary>
        /// Runs only on a real value change, so the default true never fires it and setting true
        /// again does nothing; the target must be a FrameworkElement or the cast throws.
        /// </summary>
        private static void Call(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                var frameworkElement = (FrameworkElement)dependencyObject;
                frameworkElement.Focus();
            }
        }
    }
}
