/*
 * Fetches every customer that has vehicles from the service and filters them locally against the
 * typed text. The view then picks one, and the pick reaches subscribers through OnChangeCustomer.
 * Customers stays empty until Search runs, and a selection change is the only thing that raises
 * the event.
 */
using System.Collections.ObjectModel;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.Presentation.Controls;

namespace Minolin.Core.ParkingManagement.UI.ViewModel.UserControls;

/// <summary>
/// Finds customers (GET Customer) whose name or national code contains the typed text; picking
/// one raises OnChangeCustomer.
/// </summary>
public partial class SearchUserControlViewModel(BusyIndicator busyIndicator) : ObservableObject
{
    [ObservableProperty]
    private string? _Text;

    [ObservableProperty]
    private ObservableCollection<Customer>? _Customers;

    [ObservableProperty]
    private Customer? _SelectedCustomer;

    public BusyIndicator BusyIndicator { get; } = busyIndicator;

    public event EventHandler<CustomerEventArgs>? OnChangeCustomer;

    partial void OnSelectedCustomerChanged(Customer? value)
    {
        // Clearing the selection to null raises nothing, so listeners only ever receive a real
        // customer.
        if (value != null)
            OnChangeCustomer?.Invoke(this, new CustomerEventArgs(value));
    }

    public async Task Search()
    {
        BusyIndicator.Show();
        var r = await Global.GetAsync<List<Customer>>("Customer?hasVehicles=true");
        BusyIndicator.Hide();
        if (!r.IsSuccess)
        {
            MessageBox.Show(r.Message);
            return;
        }
        // Missing text becomes "", and any string contains "", so a blank search lists every
        // returned customer; the match is case-sensitive.
        var text = Text?.Trim() ?? "";
        Customers = r.Value?.Where(c => $"{c.FirstName} {c.LastName} {c.NationalCode}".Contains(text)).ToObservableCollection();
    }
}
