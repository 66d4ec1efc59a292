/*
 * Loads the settings list from the service and builds one editable price row for each week day
 * that has its own setting. On OK it folds the rows back into the settings and sends the whole
 * list with PUT. Loading starts from the constructor without being awaited, so Settings and
 * DailyPrices stay null until the reply arrives. CloseWindow reports true only after a successful
 * save, and false on Cancel.
 */
using System.Collections.ObjectModel;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.Presentation.Controls;

namespace Minolin.Core.ParkingManagement.UI.ViewModel.UserControls;

/// <summary>
/// The service's settings (GET Settings), edited by the admin and written back with PUT Settings.
/// DailyPrices shows the week-day rows: the setting named after the day holds its price, and
/// "{day}PriceType" whether that price is a percentage.
/// </summary>
public partial class SettingWindowViewModel : ObservableObject
{
    private readonly string _Path = "Settings";

    public ObservableCollection<Setting>? Settings { get; private set; }
    public ObservableCollection<DailyPrice>? DailyPrices { get; private set; }
    public BusyIndicator BusyIndicator { get; }

    public event EventHandler<DialogEventArgs>? CloseWindow;

    public SettingWindowViewModel(BusyIndicator busyIndicator)
    {
        BusyIndicator = busyIndicator;
        // The constructor returns at once; a failed load only shows a message and leaves both
        // lists null.
        _ = UpdateList();
    }

    private async Task UpdateList()
    {
        var r = await Global.GetAsync<ObservableCollection<Setting>>(_Path);
        if (!r.IsSuccess || r.Value == null)
        {
            MessageBox.Show(r.Message);
            return;
        }
        Settings = r.Value;
        // Days come from DayOfWeek's names, Sunday to Saturday, and only a day with a setting
        // named exactly after it gets a row. For example, "Monday" = "5000" with "MondayPriceType"
        // = "true" gives the row Monday, 5000, true. A missing "Tuesday" gives no row, and a
        // missing or "True" type setting gives false.
        DailyPrices = Enum.GetNames<DayOfWeek>()
            .Where(day => Settings.Any(n => n.Name == day))
            .Select(day => new DailyPrice
            {
                Day = day,
                Price = Settings.First(n => n.Name == day).Value,
                PriceType = Settings.FirstOrDefault(n => n.Name == day + "PriceType")?.Value == "true"
            }).ToObservableCollection();
        // Both are plain properties, so the view only sees the new lists through these explicit
        // notifications.
        OnPropertyChanged(nameof(Settings));
        OnPropertyChanged(nameof(DailyPrices));
    }

    /// <summary>
    /// Writes the week-day rows back into their settings.
    /// </summary>
    public void ApplyDailyPrices()
    {
        foreach (var day in DailyPrices ?? [])
        {
            // DailyPrices is only ever set together with Settings in UpdateList, so Settings is
            // non-null whenever there are rows to write.
            foreach (var setting in Settings!)
            {
                if (setting.Name == day.Day)
                    setting.Value = day.Price;
                else if (setting.Name == day.Day + "PriceType")
                    setting.Value = day.PriceType ? "true" : "false";
            }
        }
    }

    [RelayCommand]
    private async Task OK()
    {
        if (Settings == null)
            return;
        ApplyDailyPrices();
        BusyIndicator.Show();
        var r = await Global.PutAsync(Settings.Select(n => new Minolin.ParkingManagement.Definition.Setting(n.ID, n.Name, n.Value)).ToList(), _Path);
        BusyIndicator.Hide();
        if (r.IsSuccess)
            CloseWindow?.Invoke(this, new DialogEventArgs(true));
        else
            MessageBox.Show(r.Message);
    }

    [RelayCommand]
    private void Cancel() => CloseWindow?.Invoke(this, new DialogEventArgs(false));
}

public partial class DailyPrice : ObservableObject
{
    [ObservableProperty]
    private string _Day;

    [ObservableProperty]
    private string? _Price;

    [ObservableProperty]
    private bool _PriceType;
}
