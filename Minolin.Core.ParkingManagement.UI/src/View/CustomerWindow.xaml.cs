/*
 * Hosts the customer dialog for a new customer when the argument is null or an existing one
 * otherwise; both branches pass the argument to CustomerWindowViewModel unchanged. The view
 * model's Close event detaches the card event and sets DialogResult from its State.
 */
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.ParkingManagement.UI.ViewModel;
using System;
using System.Windows;

namespace Minolin.Core.ParkingManagement.UI.View
{
    /// <summary>
    /// Interaction logic for CustomerWindow.xaml
    /// </summary>
    public partial class CustomerWindow : Window
    {
        public CustomerWindowViewModel ViewModel { get; set; }
        public CustomerWindow(Customer customer)
        {
            InitializeComponent();

            if (customer != null)
                ViewModel = new CustomerWindowViewModel(customer, BusyIndicator);
            else
                ViewModel = new CustomerWindowViewModel(null, BusyIndicator);
            DataContext = ViewModel;
            ViewModel.Close += ViewModel_Close;
        }

        private void ViewModel_Close(object sender, DialogEventArgs e)
        {
            // The card event is detached before DialogResult is set, because setting it closes a
            // dialog window.
            ViewModel.RemoveCardEvent();
            DialogResult = e.State;
        }

        protected override void OnClosed(EventArgs e)
        {
            // This runs on every close path, including the title-bar button, so the card event is
            // detached and the view model's Port closed even when Close was never raised.
            ViewModel.RemoveCardEvent();
            ViewModel.Port.Close();
            ViewModel.Close -= ViewModel_Close;
        }
    }
}
