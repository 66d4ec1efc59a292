/*
 * Adds a clickable "none" entry to a ComboBox: clicking the template's text part clears the
 * selection and makes the closed box show NoneText instead of an empty display. SelectionBoxItem
 * is read-only on ComboBox, so its key is fetched once by reflection and passed to SetValue.
 * OnApplyTemplate finds the text part, shows NoneText if nothing is selected, and hooks the hover
 * underline and click handlers.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using M = System.Windows.Input;

namespace Minolin.Core.Presentation.Controls;

[TemplatePart(Name = NoneTextBlockName, Type = typeof(ComboBoxNone))]
public class ComboBoxNone : ComboBox
{
    private const string NoneTextBlockName = "uxNoneTextblock";
    private const string ContentPresenterName = "uxContentP";
    /// <summary>
    /// Reads ComboBox's static SelectionBoxItemPropertyKey field; holding this key is what lets
    /// SetValue write the otherwise read-only SelectionBoxItem property.
    /// </summary>
    private static readonly DependencyPropertyKey SelectionBoxItemPropertyKeyPrivate =
        (DependencyPropertyKey)typeof(ComboBox).GetField("SelectionBoxItemPropertyKey",
            BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy)
            .GetValue(null);
    public static readonly DependencyProperty NoneTextProperty = DependencyProperty.Register("NoneText", typeof(string),
        typeof(ComboBoxNone), new PropertyMetadata("None"));
    private TextBlock? prvTextblock;
    static ComboBoxNone()
    {
        FrameworkPropertyMetadata propertyMetadata = new(typeof(ComboBoxNone));
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ComboBoxNone), propertyMetadata);
    }

    public string NoneText
    {
        get => (string)GetValue(NoneTextProperty);
        set => SetValue(NoneTextProperty, value);
    }

    /// <summary>
    /// Handled on the preview mouse-down, which tunnels before the bubbling mouse-down. NoneText is
    /// written after SelectedItem is nulled so that it is the last value stored in
    /// SelectionBoxItem.
    /// </summary>
    private void TextBlack_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        SelectedItem = null;
        SetValue(SelectionBoxItemPropertyKeyPrivate, NoneText);
        IsDropDownOpen = false;
    }

    private void TextBlack_MouseEnter(object sender, M.MouseEventArgs e)
    {
        prvTextblock.TextDecorations = TextDecorations.Underline;
    }

    private void TextBlack_MouseLeave(object sender, M.MouseEventArgs e)
    {
        prvTextblock.TextDecorations = null;
    }

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        prvTextblock = Template.FindName(NoneTextBlockName, this) as TextBlock;
        ContentPresenter prvContentPresenter = Template.FindName(ContentPresenterName, this) as ContentPresenter;
        if (prvTextblock != null)
        {
            // Only an empty selection gets the NoneText display here; an existing selection keeps
            // what ComboBox already shows.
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
