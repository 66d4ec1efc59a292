/*
 * Shows a list of received employees. The list constructor maps each EmployeeInfo to a
 * ReceiveEmployee row, and the view model becomes the data context on Loaded.
 */
using Solmevel.ServiceModel;
using System.Linq;
using System.Windows;
using Minolin.Presentation.Controls;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Resource;
using System.Collections.Generic;

namespace Minolin.DeviceConsole.UI
{
    public partial class ReceiveEmployeeWindow
    {
        private ReceiveEmployeeViewModel prvViewModel;
        public ReceiveEmployeeWindow()
        {
            InitializeComponent();
            prvViewModel = new ReceiveEmployeeViewModel();
            Loaded += ReceiveEmployeeWindow_Loaded;
        }

        /// <summary>
        /// Chaining to this() builds prvViewModel first, so the mapping can assign to it; a null
        /// list would throw in Select.
        /// </summary>
        public ReceiveEmployeeWindow(List<EmployeeInfo> employeeinfo) : this()
        {
            prvViewModel.ReceiveEmployee = Helper.ToObservableCollection(employeeinfo.Select(n => new ReceiveEmployee() { PersonnelID = n.ID, PersonnelCode = n.Code, FullName = n.FullName, HasConflict=n.HasConflict }));
        }
        private void ReceiveEmployeeWindow_Loaded(object sender, RoutedEventArgs e)
        {
            DataContext = prvViewModel;
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Setting DialogResult throws InvalidOperationException when the window was not
                // opened with ShowDialog, and that exception is discarded here.
                DialogResult = false;
            }
            catch (System.Exception)
            { }
        }

    }
}
