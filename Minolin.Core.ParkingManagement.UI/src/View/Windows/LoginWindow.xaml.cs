/*
 * Code-behind for the login dialog. It builds the view model from the two password controls and
 * the busy indicator, and it maps the view model's Close event to the window's dialog result.
 * Passwords move both ways: the Password event fills the DBPassword box, and each edit in
 * PasswordBox is written back to the view model's DBPassword property.
 */
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Localization;
using Minolin.Core.ParkingManagement.UI.View.UserControls;
using Minolin.Core.ParkingManagement.UI.View.Windows;
using Minolin.Core.ParkingManagement.UI.ViewModel.Windows;
using System;
using System.Windows;


namespace Minolin.Core.ParkingManagement.UI.View.Windows
{
    /// <summary>
    /// Interaction logic for LoginWindow.xaml
    /// </summary>
    public partial class LoginWindow : Window
    {
        public LoginWindowViewModel ViewModel { get; set; }
        public LoginWindow()
        {
            InitializeComponent();
            ViewModel = new LoginWindowViewModel(PasswordBox, DBPassword, BusyIndicator);
            this.DataContext = ViewModel;
            ViewModel.Close += ViewModel_Close;
            ViewModel.Password += ViewModel_Password;
            // Both handlers are attached before this call, so the password the view model raises
            // here reaches the DBPassword box.
            ViewModel.TriggerPasswordEvent();
        }

        private void ViewModel_Password(object? sender, string e)
        {
            this.DBPassword.Password = e;
        }

        private void ViewModel_Close(object? sender, DialogEventArgs e)
        {
            // Setting DialogResult on a window opened with ShowDialog closes it and returns this
            // state to the caller.
            this.DialogResult = e.State;
        }

        protected override void OnClosed(EventArgs e)
        {
            ViewModel.Close -= ViewModel_Close;
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Update the DBPassword property when the PasswordBox changes
            if (this.DataContext is LoginWindowViewModel viewModel)
            {
                // PasswordBox.Password cannot be bound in XAML, so the text is copied into the
                // view model by hand on each change.
                viewModel.DBPassword = ((System.Windows.Controls.PasswordBox)sender).Password;
            }
        }
    }
}
