/*
 * Extends ValidationSummary into a popup-style error list that code fills through Show and empties
 * through Hide. The inherited Visibility and Errors members are hidden from outside callers, so
 * these two methods remain the only way to change what is shown. Show appends messages, makes the
 * control visible and takes focus, while the close button handler and the lost-focus handler both
 * call Hide.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Solmevel.Silverlight.Controls
{
    public partial class ValidationSummaryEx : ValidationSummary
    {
        public static readonly DependencyProperty ErrorTitleProperty = DependencyProperty.Register("ErrorTitle", typeof(string), typeof(ValidationSummaryEx), new PropertyMetadata("Error"));

        private ListBox prvSummaryListBox;

        public ValidationSummaryEx()
        {
            InitializeComponent();

            // Needed so the Focus call in Show can succeed, which in turn lets losing focus hide
            // the summary.
            IsTabStop = true;
        }

        public override void OnApplyTemplate()
        {
            prvSummaryListBox = GetTemplateChild("SummaryListBox") as ListBox;

            base.OnApplyTemplate();
        }


        [DefaultValue("Error")]
        public string ErrorTitle
        {
            get { return (string)GetValue(ErrorTitleProperty); }
            set { SetValue(ErrorTitleProperty, value); }
        }

        private void uxValidationCloseButton_Click(object sender, RoutedEventArgs e)
        {
            Hide();
        }

        [Browsable(false)]
        public new Visibility Visibility
        {
            get { return base.Visibility; }
            // Throws on any assignment, so visibility changes go through Show and Hide, which keep
            // it in step with the error list.
            set { throw new NotSupportedException(); }
        }

        public void Show(params string[] messages)
        {
            // Messages are added after any already listed; nothing is cleared first.
            foreach (var message in messages)
            {
                base.Errors.Add(new ValidationSummaryItem(message));
            }

            base.Visibility = Visibility.Visible;

            Focus();
        }

        public void Hide()
        {
            base.Visibility = Visibility.Collapsed;
            base.Errors.Clear();
        }

        [Browsable(false)]
        public new ObservableCollection<ValidationSummaryItem> Errors
        {
            // Outside callers get null; this class itself reaches the real list through
            // base.Errors.
            get { return null; }
        }

        private void ValidationSummary_LostFocus(object sender, RoutedEventArgs e)
        {
            Hide();
        }
    }
}
