/*
 * Edits one blocked plate. With no BlackList given it creates one and keeps the new record in
 * BlockedCar; otherwise it sends the changed plate and description under the existing ID. The
 * window closes with true only after the service accepts the change. Any failure shows the message
 * and keeps the window open.
 */
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;

namespace Minolin.Core.ParkingManagement.UI.ViewModel.Windows;

/// <summary>
/// Adds (POST BlackList) or edits (PUT BlackList) one blocked plate.
/// </summary>
public partial class BlackListWindowViewModel : ObservableObject
{
    private readonly string _Path = "BlackList";

    [ObservableProperty]
    private string? _CarPlate;

    [ObservableProperty]
    private string? _Description;

    public BlackList? BlockedCar { get; private set; }

    public event EventHandler<DialogEventArgs>? CloseWindow;

    public BlackListWindowViewModel(BlackList? blockedCar)
    {
        BlockedCar = blockedCar;
        CarPlate = blockedCar?.CarPlate;
        Description = blockedCar?.Description;
    }

    [RelayCommand]
    private async Task OK()
    {
        if (string.IsNullOrWhiteSpace(CarPlate))
        {
            MessageBox.Show("پلاک را وارد کنید");
            return;
        }
        // ID 0 marks a new entry; only the plate is required, and Description may be null or
        // empty.
        var item = new Minolin.ParkingManagement.Definition.BlackList(BlockedCar?.ID ?? 0, CarPlate, Description);
        if (BlockedCar == null)
        {
            var r = await Global.PostAsync<long>(item, _Path);
            if (!r.IsSuccess)
            {
                MessageBox.Show(r.Message);
                return;
            }
            // The returned value becomes the ID, so the caller can read the saved entry from
            // BlockedCar after the dialog closes.
            BlockedCar = new BlackList { ID = r.Value, CarPlate = CarPlate, Description = Description };
        }
        else
        {
            var r = await Global.PutAsync(item, _Path);
            if (!r.IsSuccess)
            {
                MessageBox.Show(r.Message);
                return;
            }
        }
        CloseWindow?.Invoke(this, new DialogEventArgs(true));
    }

    [RelayCommand]
    private void Cancel() => CloseWindow?.Invoke(this, new DialogEventArgs(false));
}
