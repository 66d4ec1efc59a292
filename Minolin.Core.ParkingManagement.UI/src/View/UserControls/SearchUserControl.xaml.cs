/*
 * Code-behind for a search control that builds its view model around the busy indicator and binds
 * to it. It passes the view model's customer changes on as its own CustomerChanged event, with
 * itself as sender, and starts a search when Enter is released in a text box.
 */
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.ViewModel.UserControls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Minolin.Core.ParkingManagement.UI.View.UserControls;

/// <summary>
/// Interaction logic for SearchUserControl.xaml
/// </summary>
public partial class SearchUserControl : UserControl
{
    public event EventHandler<CustomerEventArgs> CustomerChanged;

    public SearchUserControlViewModel ViewModel { get; set; }
    public SearchUserControl()
	{
		InitializeComponent();
        ViewModel = new SearchUserControlViewModel(BusyIndicator);
        ViewModel.OnChangeCustomer += ViewModel_OnChangeCustomer;
		DataContext          = ViewModel;
	}

    private void ViewModel_OnChangeCustomer(object sender, CustomerEventArgs e)
    {
        // Nothing is raised when no listener is attached.
        CustomerChanged?.Invoke(this, e);
    }

    private async void TextBox_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
    {
        if(e.Key == Key.Enter)
        {
            await ViewModel.Search();
        }
    }
}
