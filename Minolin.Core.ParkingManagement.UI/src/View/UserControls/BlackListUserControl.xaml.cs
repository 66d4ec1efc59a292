/*
 * Code-behind that builds the black-list view model around the control's busy indicator and makes
 * it the binding source.
 */
using Minolin.Core.ParkingManagement.UI.ViewModel.UserControls;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.Core.ParkingManagement.UI.View.UserControls;

/// <summary>
/// Interaction logic for BlackListUserControl.xaml
/// </summary>
public partial class BlackListUserControl : UserControl
{
	public BlackListUserControlViewModel ViewModel { get; set; }
	public BlackListUserControl()
	{
		InitializeComponent();

		// This must come after InitializeComponent, because BusyIndicator is only assigned there.
		ViewModel = new BlackListUserControlViewModel(BusyIndicator);
		DataContext = ViewModel;
	}
}
