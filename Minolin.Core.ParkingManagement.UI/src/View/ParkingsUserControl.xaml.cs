/*
 * Hosts the parking list by creating a ParkingUserControlViewModel around the busy indicator and
 * making it the data context. The view model is held only in a private field.
 */
using Minolin.Core.ParkingManagement.UI.ViewModel;
using System.Windows.Controls;

namespace Minolin.Core.ParkingManagement.UI.View
{
    /// <summary>
    /// Interaction logic for ParkingsUserControl.xaml
    /// </summary>
    public partial class ParkingUserControl : UserControl
    {
        private ParkingUserControlViewModel prvViewModel;

        public ParkingUserControl()
        {
            InitializeComponent();

            prvViewModel = new ParkingUserControlViewModel(BusyIndicator);
            DataContext = prvViewModel;
        }
    }
}
