/*
 * Builds a financial-log report from optional filters and shows it through Stimulsoft. GetReport
 * turns the date range, plate, parking, door and user into query parameters for
 * Report/GetFinancialLogs, fetches the logs through Global.GetAsync, and binds them to the
 * FinancialPerformance template with header variables. The constructor starts an unawaited load of
 * parkings and settings, and the company name and logo on the report come from those settings.
 * Choosing a parking replaces the door list with that parking's doors.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Minolin.Core.ParkingManagement.UI.Classes;
using CommunityToolkit.Mvvm.ComponentModel;
using Stimulsoft.Report;
using Minolin.Core.Localization;
using System.Linq.Expressions;
using Minolin.ParkingManagement.Definition;
using CommunityToolkit.Mvvm.Input;
using Minolin.Core.Presentation.Controls;

namespace Minolin.Core.ParkingManagement.UI.ViewModel.Windows;

public partial class FinancialReportWindowViewModel : ObservableObject
{
    public BusyIndicator BusyIndicator { get; set; }

    [ObservableProperty]
    public DateTime? _Start = null;
    [ObservableProperty]
    public DateTime? _End = null;
    [ObservableProperty]
    public string? _CarPlate = null;



    [ObservableProperty]
    private ParkingDoor? _SelectdParkignDoor = null;
    [ObservableProperty]
    private User? _SelectedUser = null;
    Parking? _SelectedParking = null;

    /// <summary>
    /// The setter refreshes Doors on each assignment, so the door choices follow the chosen
    /// parking.
    /// </summary>
    public Parking? SelectedParking
    {
        get => _SelectedParking;
        set
        {
            _SelectedParking = value;
            SelectedParkingChanged();
        }
    }
    public List<Parking> Parkings { get; set; } = new List<Parking>();
    public List<User> Users { get; set; } = new List<User>();
    public List<ParkingDoor> Doors { get; set; } = new List<ParkingDoor>();
    public List<Setting> Settings { get; set; } = new List<Setting>();


    /// <summary>
    /// UpdateList is not awaited, so Parkings and Settings stay empty until the requests finish and
    /// raise change notifications.
    /// </summary>
    public FinancialReportWindowViewModel(BusyIndicator busyIndicator)
    {
        BusyIndicator = busyIndicator;
        UpdateList();
    }

    [RelayCommand]
    private async Task GetReport()
    {
        var query = new List<string>();
        var logs = new List<FinancialLogReport>();

        if (Start != null)
        {
            // The invariant culture keeps the year/month/day slashes and six fractional-second
            // digits independent of the user's culture settings.
            query.Add($"Start=" + Start?.ToString("yyyy/MM/dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture));
        }
        if (End != null)
        {
            query.Add($"End=" + End?.ToString("yyyy/MM/dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture));
        }
        if (!string.IsNullOrWhiteSpace(CarPlate))
        {
            query.Add($"CarPlate=" + CarPlate);
        }
        if (SelectdParkignDoor != null)
        {
            query.Add($"DoorID={SelectdParkignDoor.ID}");
        }
        if (SelectedParking != null)
        {
            query.Add($"ParkingID={SelectedParking.ID}");
        }
        if (SelectedUser != null)
        {
            query.Add($"UserID={SelectedUser.ID}");
        }
        // Type=1 is sent with every request, whatever the other filters are.
        query.Add("Type=1");
        var q = string.Join("&", query);
        if (query.Count == 0)
        {
            q = "Report/GetFinancialLogs" + q;
        }
        else
        {
            q = "Report/GetFinancialLogs?" + q;
        }
        // The indicator covers only the network call and is hidden before any failure message
        // appears.
        BusyIndicator.Show();
        var res = await Global.GetAsync<List<Minolin.ParkingManagement.Definition.FinancialLogReport>>(q);
        BusyIndicator.Hide();
        if (res.IsSuccess && res.Value != null)
        {
            // The indicator is shown again while the template is loaded, compiled and displayed.
            BusyIndicator.Show();
            logs = res.Value;
            var report = new StiReport();
            // The logs are registered under the name "Financial", which the loaded template uses
            // to find its data.
            report.RegBusinessObject($"Financial", logs);
            report.Load("Reports\\FinancialPerformance.mrt");
            report.Compile();
            // The variables are set after Compile, so they are assigned on the compiled report.
            report["ReportDate"] = ShamsiDate.Today.ToString();
            report["ReportTime"] = DateTime.Now.ToString("HH:mm");
            // FirstOrDefault gives null when no setting has this name, so the report then gets no
            // company name.
            report["CompanyName"] = Settings?.Where(n => n.Name == $"CompanyName").Select(n => n.Value).FirstOrDefault();
            report["CompanyLogo"] = Settings?.Where(n => n.Name == $"CompanyLogo").Select(n => n.Value).FirstOrDefault();
            report["ReportOwner"] = $"{Global.CurrentUser?.FirstName} {Global.CurrentUser?.LastName}";
            report.Show();
            BusyIndicator.Hide();
        }
        else
        {
            MessageBox.Show(res.Message);
        }
    }

    private async void UpdateList()
    {
        // A failed parking request still lets the settings request run, because each result is
        // checked separately.
        var res = await Global.GetAsync<List<Parking>>("Parking");
        if (res.IsSuccess && res.Value != null)
        {
            Parkings = res.Value;
            OnPropertyChanged("Parkings");
        }
        var resSetting = await Global.GetAsync<List<Setting>>("Settings");
        if (resSetting.IsSuccess && resSetting.Value != null)
        {
            Settings = resSetting.Value;
            OnPropertyChanged("Settings");
            
        }
    }
    private void SelectedParkingChanged()
    {
        var list = SelectedParking?.Doors;
        // A new list is built, and when no parking is selected or it has no doors, Doors becomes
        // empty.
        Doors = new List<ParkingDoor>(list ?? []);
        OnPropertyChanged(nameof(Doors));
    }
}
