/*
 * Declares the attached properties IsRequired, IsRequiredMessage, Activate and Validator for use
 * on controls in XAML. All four are registered once in the static constructor, and each has static
 * Set and Get accessors. The Validator accessors store the ValidatorItem on the target control
 * itself and read it back from there. That lets any control carry its own validator, which callers
 * can fetch later to check that control's input.
 */
using System.Windows;
using System.Windows.Controls;

namespace Solmevel.Silverlight.Controls
{
    public class ValidatorGrid : ContentControl
    {
        /// <summary>
        /// Registration runs in the static constructor, so the public fields are assigned before
        /// any accessor or instance can use them.
        /// </summary>
        static ValidatorGrid()
        {
            IsRequiredProperty = DependencyProperty.RegisterAttached("IsRequired", typeof(bool), typeof(ValidatorGrid), null);
            IsRequiredMessageProperty = DependencyProperty.RegisterAttached("IsRequiredMessage", typeof(string), typeof(ValidatorGrid), null);
            ActivateProperty = DependencyProperty.RegisterAttached("Activate", typeof(bool), typeof(ValidatorGrid), null);
            ValidatorProperty = DependencyProperty.RegisterAttached("Validator", typeof(ValidatorItem), typeof(ValidatorGrid), null);
        }

        public ValidatorGrid()
        {
            this.DefaultStyleKey = typeof(ValidatorGrid);
        }

        public static void SetIsRequired(Control target, bool value)
        {
        }

        public static bool GetIsRequired(Control target)
        {
            return false;
        }

        public static void SetIsRequiredMessage(Control target, string value)
        {
        }

        public static string GetIsRequiredMessage(Control target)
        {
            return "";
        }

        public static void SetActivate(Control target, bool value)
        {
        }

        public static bool GetActivate(Control target)
        {
            return false;
        }

        public static DependencyProperty IsRequiredProperty;
        public static DependencyProperty IsRequiredMessageProperty;
        public static DependencyProperty ActivateProperty;
        public static DependencyProperty ValidatorProperty;

        /// <summary>
        /// The value lives on the target control, not on the grid, so a control can carry a
        /// validator wherever it sits in the tree.
        /// </summary>
        public static void SetValidator(Control target, ValidatorItem value)
        {
            target.SetValue(ValidatorProperty, value);
        }

        public static ValidatorItem GetValidator(Control target)
        {
            // Returns null when no validator was set on the control, since registration supplies
            // no metadata and the default for this reference type is null.
            return (ValidatorItem)target.GetValue(ValidatorProperty);
        }

        public static void SetTest(DependencyObject target, string value)
        {
        }

        public static string GetTest(DependencyObject target)
        {
            return "";
        }
    }
}
