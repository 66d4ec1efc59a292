using System.Windows;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.ParkingManagement.Definition;

namespace Minolin.Core.ParkingManagement.UI.ViewModel.UserControls;

/// <summary>
/// The operator's home tab: a plate typed at the station enters or leaves through the door chosen
/// in user settings (POST Service, which prices and logs it).
/// </summary>
public partial class HomeUserControlViewModel(Dispatcher dispatcher) : ObservableObject
{
    [ObservableProperty]
    private string? _CarPlateFirst;

    [ObservableProperty]
    private string? _CarPlateLetter;

    [ObservableProperty]
    private string? _CarPlateSecond;

    [ObservableProperty]
    private string? _CarPlateThird;

    [ObservableProperty]
    private string? _MotorPlateFirst;

    [ObservableProperty]
    private string? _MotorPlateSecond;

    [ObservableProperty]
    private TrafficLog? _LastTrafficLog;

    [ObservableProperty]
    private Parking? _Parking;

    public Dispatcher Dispatcher { get; } = dispatcher;

    /// <summary>
    /// The typed plate: a car plate's four parts, or else a motorcycle plate's two.
    /// </summary>
    public string[] GetPlateItems() => !string.IsNullOrWhiteSpace(CarPlateFirst)
        ? [CarPlateFirst, CarPlateLetter ?? "", CarPlateSecond ?? "", CarPlateThird ?? ""]
        : [MotorPlateFirst ?? "", MotorPlateSecond ?? ""];

    public async void Enter() => await Calculate(UserSettings.Instanse.SelectedEnterDoorID);

    public async void Exit() => await Calculate(UserSettings.Instanse.SelectedExitDoorID);

    private async Task Calculate(long? doorID)
    {
        var items = GetPlateItems();
        var parkingID = UserSettings.Instanse.SelectedParkingID;
        if (doorID == null || parkingID == null)
        {
            MessageBox.Show("در قسمت تنظیمات سیستم اطلاعات خواسته شده را تکمیل کنید");
            return;
        }
        if (items.Any(string.IsNullOrWhiteSpace))
        {
            MessageBox.Show("پلاک را کامل وارد کنید");
            return;
        }
        var info = new PlateInfo(string.Concat(items), items, (byte)(items.Length == 4 ? 0 : 1), null!, 0, parkingID.Value, doorID.Value, null!, UserID: Global.CurrentUser?.ID);
        var r = await Global.PostAsync<TrafficLog>(info, "Service");
        if (r.IsSuccess)
        {
            LastTrafficLog = r.Value;
            OnLoadHome();
        }
        else
            MessageBox.Show(r.Message);
    }

    /// <summary>
    /// Reloads the station's parking, with its free capacity.
    /// </summary>
    public async void OnLoadHome()
    {
        if (UserSettings.Instanse.SelectedParkingID is not long id)
            return;
        var r = await Global.GetAsync<List<Parking>>("Parking?id=" + id);
        if (r.IsSuccess)
            await Dispatcher.InvokeAsync(() => Parking = r.Value?.FirstOrDefault());
    }
}
