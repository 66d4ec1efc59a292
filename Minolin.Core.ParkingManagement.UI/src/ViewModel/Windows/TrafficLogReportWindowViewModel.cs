/*
 * Builds a query string from the filters and loads the report into Logs, with the busy indicator
 * shown during the request. Type is always sent, while Start, End and CarPlate are sent only when
 * set. On failure the service message is shown.
 */
using System.Globalization;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.Presentation.Controls;
using Minolin.ParkingManagement.Definition;

namespace Minolin.Core.ParkingManagement.UI.ViewModel.Windows;

/// <summary>
/// The traffic log report (GET Report/GetTrafficLogReports) for a time span and plate, of one type
/// of traffic (0 entry, 1 exit, as the service writes them).
/// </summary>
public partial class TrafficLogReportWindowViewModel(BusyIndicator busyIndicator) : ObservableObject
{
    [ObservableProperty]
    private DateTime? _Start;

    [ObservableProperty]
    private DateTime? _End;

    [ObservableProperty]
    private string? _CarPlate;

    [ObservableProperty]
    private int _Type;

    [ObservableProperty]
    private List<TrafficLogReport>? _Logs;

    public BusyIndicator BusyIndicator { get; } = busyIndicator;

    [RelayCommand]
    private async Task GetReport()
    {
        // The service always filters by type.
        var query = new List<string> { "Type=" + Type };
        // The invariant culture keeps the date text, and its Gregorian calendar, independent of
        // the machine's culture settings.
        if (Start != null)
            query.Add("Start=" + Start.Value.ToString("yyyy/MM/dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture));
        if (End != null)
            query.Add("End=" + End.Value.ToString("yyyy/MM/dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture));
        if (!string.IsNullOrWhiteSpace(CarPlate))
            query.Add("CarPlate=" + CarPlate);
        BusyIndicator.Show();
        var res = await Global.GetAsync<List<TrafficLogReport>>("Report/GetTrafficLogReports?" + string.Join("&", query));
        BusyIndicator.Hide();
        // On failure, Logs keeps its previous list.
        if (res.IsSuccess)
            Logs = res.Value;
        else
            MessageBox.Show(res.Message);
    }
}
