/*
 * View model for the customers tab, created with the window's busy indicator; the constructor
 * starts the first load without awaiting it. Loads ask the service to include vehicles. Add and
 * edit reload the whole list after CustomerWindow reports a save. Delete asks for confirmation and
 * removes the customer locally only if the service succeeded. Service failures come back as a
 * Result message, shown in a box.
 */
using System.Collections.ObjectModel;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.ParkingManagement.UI.View;
using Minolin.Core.Presentation.Controls;

namespace Minolin.Core.ParkingManagement.UI.ViewModel.UserControls;

/// <summary>
/// The customers tab: lists customers with their vehicles (GET Customer), adds and edits them in CustomerWindow, removes them (DELETE Customer).
/// </summary>
public partial class CustomerUserControlViewModel : ObservableObject
{
    private readonly string _Path = "Customer";

    [ObservableProperty]
    private ObservableCollection<Customer>? _Customers;

    [ObservableProperty]
    private Customer? _SelectedCustomer;

    public BusyIndicator BusyIndicator { get; }

    public CustomerUserControlViewModel(BusyIndicator busyIndicator)
    {
        BusyIndicator = busyIndicator;
        _ = GetCustomers();
    }

    [RelayCommand]
    private async Task GetCustomers()
    {
        BusyIndicator.Show();
        var r = await Global.GetAsync<ObservableCollection<Customer>>(_Path + "?hasVehicles=true");
        BusyIndicator.Hide();
        if (r.IsSuccess)
            Customers = r.Value;
        else
            MessageBox.Show(r.Message);
    }

    [RelayCommand]
    private async Task AddCustomer()
    {
        // A null customer opens the window for a new one; a cancelled dialog leaves the list as it
        // is.
        if (new CustomerWindow(null!).ShowDialog() == true)
            await GetCustomers();
    }

    [RelayCommand]
    private async Task EditCustomer()
    {
        if (SelectedCustomer == null)
            MessageBox.Show("ابتدا یک مورد را انتخاب کنید");
        else if (new CustomerWindow(SelectedCustomer).ShowDialog() == true)
            await GetCustomers();
    }

    [RelayCommand]
    private async Task DeleteCustomer()
    {
        if (SelectedCustomer == null)
        {
            MessageBox.Show("ابتدا یک مورد را انتخاب کنید");
            return;
        }
        if (MessageBox.Show("آیا از حذف داده اطمینان دارید؟", "اخطار", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
            return;
        // The ID is appended after "=", so customer 7 becomes DELETE Customer?customerID=7; the
        // service's returned value is ignored.
        var r = await Global.DeleteAsync<long>(_Path + "?customerID", SelectedCustomer.ID);
        if (r.IsSuccess)
            Customers?.Remove(SelectedCustomer);
        else
            MessageBox.Show(r.Message);
    }
}
