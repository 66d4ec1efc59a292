/*
 * Extends ComboBox with a clickable "none" element from its template that clears the selection and
 * shows NoneText in the closed box. The static constructor reads ComboBox's non-public key for the
 * read-only SelectionBoxItem property by reflection, and that key is what lets this control write
 * NoneText there. OnApplyTemplate finds the template's text block, shows NoneText when nothing is
 * selected and wires its mouse handlers, which underline it on hover and clear the selection on
 * click.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Minolin.Presentation.Controls
{
    [TemplatePart(Name = NoneTextBlockName, Type = typeof(ComboBoxNone))]
    public class ComboBoxNone : ComboBox
    {
        private const string NoneTextBlockName = "uxNoneTextblock";
        private const string ContentPresenterName = "uxContentP";

        /// <summary>
        /// Defaults to "None" and is read each time the text is written into SelectionBoxItem, so a
        /// change shows up on the next click or template application.
        /// </summary>
        public static readonly DependencyProperty NoneTextProperty = DependencyProperty.Register("NoneText", typeof(string), typeof(ComboBoxNone), new PropertyMetadata("None"));
        private static readonly DependencyPropertyKey SelectionBoxItemPropertyKeyPrivate;
        private TextBlock prvTextblock;
        public string NoneText
        {
            get { return (string)GetValue(NoneTextProperty);}
            set { SetValue(NoneTextProperty, value);}
        }

        static ComboBoxNone()
        {
            Type comboBoxType = typeof(ComboBox);
            // The field holds a DependencyPropertyKey, and SetValue needs that key rather than the
            // public property to write a read-only dependency property.
            var _miKey = comboBoxType.GetField("SelectionBoxItemPropertyKey", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.FlattenHierarchy);
            SelectionBoxItemPropertyKeyPrivate = (DependencyPropertyKey)_miKey.GetValue(null);

            FrameworkPropertyMetadata metatdata = new FrameworkPropertyMetadata(typeof(ComboBoxNone));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ComboBoxNone), metatdata);
        }

        private void TextBlack_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clearing the selection first lets ComboBox refresh SelectionBoxItem for the empty
            // selection, so writing NoneText after it keeps that refresh from replacing the text.
            SelectedItem = null;
            SetValue(SelectionBoxItemPropertyKeyPrivate, NoneText);
            IsDropDownOpen = false;
        }

        private void TextBlack_MouseEnter(object sender, MouseEventArgs e)
        {
            prvTextblock.TextDecorations = TextDecorations.Underline;
        }

        private void TextBlack_MouseLeave(object sender, MouseEventArgs e)
        {
            prvTextblock.TextDecorations = null;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The handlers are attached only when the template has an element with this name that
            // is a TextBlock; otherwise the closed box stays blank with no selection.
            prvTextblock = Template.FindName(NoneTextBlockName, this) as TextBlock;
            var presenter = Template.FindName(ContentPresenterName, this) as ContentPresenter;

            if (prvTextblock != null)
            {
                // Only an empty selection at template time gets NoneText; a selected item keeps
                // the content ComboBox gave it.
                if (SelectedItem == null)
                {
                    SetValue(SelectionBoxItemPropertyKeyPrivate, NoneText);
                }
                prvTextblock.MouseEnter += TextBlack_MouseEnter;
                prvTextblock.MouseLeave += TextBlack_MouseLeave;
                prvTextblock.PreviewMouseLeftButtonDown += TextBlack_PreviewMouseLeftButtonDown;
            }
        }
    }
}
