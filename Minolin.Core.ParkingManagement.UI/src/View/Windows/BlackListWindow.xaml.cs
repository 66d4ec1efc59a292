/*
 * Edits a blacklist entry through a BlackListWindowViewModel and closes when that view model
 * raises CloseWindow. The handlers move keyboard focus along the plate fields. Two characters in
 * the first box send focus to the combo box, and a selection there moves on to the second box.
 * Three characters in the second box jump to the third. Emptying the second or third box steps
 * back one field, and Space in the first box clears all three boxes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.ParkingManagement.UI.ViewModel.Windows;

namespace Minolin.Core.ParkingManagement.UI.View.Windows;

public partial class BlackListWindow : Window
{
    #region Public Property(ies)

    public BlackListWindowViewModel ViewModel { get; set; }

    #endregion Public Property(ies)

    #region Constructor(s)

    public BlackListWindow(BlackList blockedCar)
    {
        InitializeComponent();

        ViewModel = new BlackListWindowViewModel(blockedCar);

        DataContext = ViewModel;

        ViewModel.CloseWindow += ViewModel_CloseWindow;
    }

    #endregion Constructor(s)


    #region Method(s)

    #region Event(s)

    #region UI(s)

    private void ViewModel_CloseWindow(object sender, DialogEventArgs e)
    {
        // Closes a window shown with ShowDialog, which then returns e.State.
        DialogResult = e.State;
    }

    protected override void OnClosed(EventArgs e)
    {
        ViewModel.CloseWindow -= ViewModel_CloseWindow;
    }

    private void CarPlateFirstTextBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        var textBox = sender as TextBox;
        // If sender is not a TextBox, the null-conditional yields null, null == 2 is false, and
        // nothing happens.
        if (textBox?.Text.Length == 2)
        {
            uxCarPlateFirstComboBox.Focus();
        }
    }

    private void CarPlateFirstComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // SelectionChanged also fires for selections set from code, so those move focus too.
        uxCarPlateSecondTextBox.Focus();
    }

    private void CarPlateSecondTextBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        var textBox = sender as TextBox;
        if (textBox?.Text.Length == 3)
        {
            uxCarPlateThirdTextBox.Focus();
        }

        // Both checks run on each change, and an emptied box sends focus back to the first box.
        if (textBox?.Text.Length == 0)
        {
            uxCarPlateFirstTextBox.Focus();
        }
    }

    private void CarPlateThirdTextBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        var textBox = sender as TextBox;
        if (textBox?.Text.Length == 0)
        {
            uxCarPlateSecondTextBox.Focus();
        }
    }

    private void uxCarPlateFirstTextBox_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Space)
        {
            uxCarPlateFirstTextBox.Clear();
            uxCarPlateSecondTextBox.Clear();
            uxCarPlateThirdTextBox.Clear();
            // If the second and third boxes held text, clearing them raised their TextChanged
            // handlers. Those moved focus to the first box and then to the second, so this call
            // puts it back on the first.
            uxCarPlateFirstTextBox.Focus();
        }
    }

    #endregion UI(s)

    #endregion Event(s)

    #endregion Method(s)
}
