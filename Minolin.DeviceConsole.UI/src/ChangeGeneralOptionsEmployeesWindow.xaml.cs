/*
 * Hosts the employee general-options dialog: the constructor builds a view model from the supplied
 * employee list, hands it this window too, and makes it the binding context.
 */
using System.Collections.Generic;
using System.Windows;
using Minolin.DeviceConsole.ClientSocket;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for ChangeGeneralOptionsEmployeesWindow.xaml
    /// </summary>
    public partial class ChangeGeneralOptionsEmployeesWindow : Window
    {
        ChangeGeneralOptionsEmployeesViewModel prvViewModel;
        public ChangeGeneralOptionsEmployeesWindow(List<Employee> list)
        {
            InitializeComponent();
            prvViewModel = new ChangeGeneralOptionsEmployeesViewModel(this, list);
            this.DataContext = prvViewModel;
        }

        /// <summary>
        /// Public so code holding the window can toggle the busy indicator.
        /// </summary>
        public void BusyIndicatorHide()
        {
            uxBusyIndicator.Hide();
        }

        public void BusyIndicatorShow()
        {
            uxBusyIndicator.Show();
        }
    }
}
