/*
 * Hosts the credit dialog: it builds a CreditWindowViewModel around the busy indicator, binds it
 * as the data context, and turns the view model's Close event into DialogResult, which for a
 * window opened with ShowDialog also closes it. Customers picked in the search control are copied
 * into the view model.
 */
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.ViewModel;
using System;
using System.Windows;

namespace Minolin.Core.ParkingManagement.UI.View
{
    /// <summary>
    /// Interaction logic for CreditWindow.xaml
    /// </summary>
    public partial class CreditWindow : Window
    {
        public CreditWindowViewModel ViewModel { get; set; }

        public CreditWindow()
        {
            InitializeComponent();

            ViewModel = new CreditWindowViewModel(BusyIndicator);
            DataContext = ViewModel;
            ViewModel.Close += ViewModel_Close;
        }

        private void ViewModel_Close(object sender, DialogEventArgs e)
        {
            DialogResult = e.State;
        }

        protected override void OnClosed(EventArgs e)
        {
            // Detaching here stops the view model from holding a handler that points back into a
            // closed window.
            ViewModel.Close -= ViewModel_Close;
        }

        private void SearchUserControl_CustomerChanged(object sender, CustomerEventArgs e)
        {
            // The search control only reports a choice, and this handler is what puts it into the
            // view model.
            ViewModel.Customer = e.Customer;
        }
    }
}
