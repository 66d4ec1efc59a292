/*
 * Hosts the user list by creating a UserUserControlViewModel around the busy indicator and binding
 * it as data context. The readonly field means the view model is fixed once the constructor ends.
 */
using Minolin.Core.ParkingManagement.UI.ViewModel;
using System.Windows.Controls;

namespace Minolin.Core.ParkingManagement.UI.View
{
    /// <summary>
    /// Interaction logic for UsersListUserControl.xaml
    /// </summary>
    public partial class UserUserControl : UserControl
    {
        private readonly UserUserControlViewModel viewModel;
        public UserUserControl()
        {
            InitializeComponent();

            viewModel = new UserUserControlViewModel(BusyIndicator);
            DataContext = viewModel;
        }
    }
}
