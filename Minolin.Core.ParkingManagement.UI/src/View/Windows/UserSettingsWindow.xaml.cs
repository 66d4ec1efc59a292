/*
 * Code-behind for the user settings dialog. It creates its view model with no arguments, binds to
 * it, and uses the view model's Close event to set the dialog result, which closes the window when
 * it is shown modally.
 */
using Minolin.Core.ParkingManagement.UI.View.Windows;
using Minolin.Core.ParkingManagement.UI.ViewModel.Windows;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.Core.ParkingManagement.UI.View.Windows
{
    /// <summary>
    /// Interaction logic for UserSettingsWindow.xaml
    /// </summary>
    public partial class UserSettingsWindow : Window
    {
        public UserSettingsWindowViewModel ViewModel { get; set; }
        public UserSettingsWindow()
        {
            InitializeComponent();
            ViewModel = new UserSettingsWindowViewModel();         
            this.DataContext = ViewModel;
            ViewModel.Close += ViewModel_Close;
        }

        private void ViewModel_Close(object? sender, Classes.DialogEventArgs e)
        {
            // The state from the event becomes the value returned to the code that opened this
            // dialog.
            this.DialogResult = e.State;
        }

        protected override void OnClosed(EventArgs e)
        {
            // The handler is removed once the window has closed, so the view model no longer
            // refers to this window through it.
            ViewModel.Close -= ViewModel_Close;
        }
    }
}
