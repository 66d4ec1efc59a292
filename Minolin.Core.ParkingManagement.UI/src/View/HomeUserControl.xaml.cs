/*
 * Drives plate entry on the home screen for cars and motorcycles. Text-changed handlers move
 * keyboard focus forward when a plate part reaches its fixed length and back when a part is
 * emptied, so an operator can type a plate without the mouse. Space in the first box clears that
 * plate, Return records an entry or exit, and loading the control tells the view model to load.
 */
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.ViewModel.UserControls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Minolin.Core.ParkingManagement.UI.View
{
    public partial class HomeUserControl : UserControl
    {
        public HomeUserControlViewModel ViewModel { get; set; }

        public HomeUserControl()
        {
            InitializeComponent();
            // Unlike the other views, this view model gets the control's Dispatcher rather than a
            // busy indicator.
            ViewModel = new HomeUserControlViewModel(Dispatcher);
            DataContext = ViewModel;
        }
        private void CarPlateFirstTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                // The first car part is complete at exactly two characters; typing the second one
                // moves focus to the combo box, while a longer paste never equals two and leaves
                // focus in place.
                if (textBox.Text.Length == 2)
                {
                    uxCarPlateFirstComboBox.Focus();
                }
            }
        }

        /// <summary>
        /// Any selection change, including one set from code, moves focus on to the second text
        /// box.
        /// </summary>
        private void CarPlateFirstComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            uxCarPlateSecondTextBox.Focus();
        }

        private void CarPlateSecondTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                // When the second part reaches three characters, focus moves to the third box.
                // When it is emptied by backspacing, focus goes back to the first box.
                if (textBox.Text.Length == 3)
                {
                    uxCarPlateThirdTextBox.Focus();
                }

                if (textBox.Text.Length == 0)
                {
                    uxCarPlateFirstTextBox.Focus();
                }
            }
        }

        private void CarPlateThirdTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                // The third box has no forward move; emptying it only returns focus to the second
                // box.
                if (textBox.Text.Length == 0)
                {
                    uxCarPlateSecondTextBox.Focus();
                }
            }
        }
        private void MotorPlateFirstSection_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                // A motorcycle plate has two boxes, and three characters in the first move focus
                // to the second.
                if (textBox.Text.Length == 3)
                {
                    uxMotorPlateSectionSection.Focus();
                }
            }
        }
        private void MotorPlateSectionSection_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                if (textBox.Text.Length == 0)
                {
                    uxMotorPlateFirstSection.Focus();
                }
            }
        }
        private void uxCarPlateFirstTextBox_KeyUp(object sender, KeyEventArgs e)
        {

            // Space acts as a reset key that clears every car plate box and puts the cursor back
            // at the start.
            if (e.Key == Key.Space)
            {
                ((TextBox)uxCarPlateFirstTextBox).Clear();
                ((TextBox)uxCarPlateSecondTextBox).Clear();
                ((TextBox)uxCarPlateThirdTextBox).Clear();
                uxCarPlateFirstTextBox.Focus();
            }
            if (e.Key == Key.Return)
            {
                // A selected entry door makes this station an entry point, so Return calls Enter;
                // with no door selected it calls Exit. For example, a null door ID always leads to
                // Exit.
                if (UserSettings.Instanse.SelectedEnterDoorID != null && UserSettings.Instanse.SelectedEnterDoorID.HasValue)
                    ViewModel?.Enter();
                else
                    ViewModel?.Exit();
            }

        }
        private void uxMotorPlateFirstSection_KeyUp(object sender, KeyEventArgs e)
        {

            if (e.Key == Key.Space)
            {
                ((TextBox)uxMotorPlateFirstSection).Clear();
                ((TextBox)uxMotorPlateSectionSection).Clear();
                uxMotorPlateFirstSection.Focus();
            }
            if (e.Key == Key.Return)
            {
                if (UserSettings.Instanse.SelectedEnterDoorID != null && UserSettings.Instanse.SelectedEnterDoorID.HasValue)
                    ViewModel?.Enter();
                else
                    ViewModel?.Exit();
            }
        }
        /// <summary>
        /// Loaded can fire again whenever the control re-enters the visual tree, so OnLoadHome may
        /// run more than once.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel?.OnLoadHome();
        }
    }
}
