/*
 * Code-behind that serves as its own binding source: Credits loads from the service whenever the
 * control is loaded, and loads again after a credit is saved in CreditWindow. Credits is a plain
 * property, so each load raises PropertyChanged itself to refresh the bound list.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;

namespace Minolin.Core.ParkingManagement.UI.View;

/// <summary>
/// The credits tab: lists the customers' credit top-ups (GET Credit) and adds one in CreditWindow.
/// </summary>
public partial class CreditsUserControl : UserControl, INotifyPropertyChanged
{
    public ObservableCollection<Credit>? Credits { get; private set; }

    public event PropertyChangedEventHandler? PropertyChanged;

    public CreditsUserControl()
    {
        InitializeComponent();
        DataContext = this;
        // Loaded can fire again when the control reappears, so the list is fetched afresh each
        // time.
        Loaded += async (s, e) => await GetCredits();
    }

    private async Task GetCredits()
    {
        BusyIndicator.Show();
        var r = await Global.GetAsync<ObservableCollection<Credit>>("Credit");
        BusyIndicator.Hide();
        if (!r.IsSuccess)
        {
            MessageBox.Show(r.Message);
            return;
        }
        Credits = r.Value;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Credits)));
    }

    private async void AddCredit_Click(object sender, RoutedEventArgs e)
    {
        if (new CreditWindow().ShowDialog() == true)
            await GetCredits();
    }
}
