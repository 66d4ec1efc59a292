/*
 * A single place on a parking floor, tied to that floor by FloorID, with its name.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Minolin.Core.ParkingManagement.UI.Model;

public partial class ParkingPlace : ObservableObject
{
    [ObservableProperty]
    private long _ID;

    [ObservableProperty]
    private long _FloorID;

    [ObservableProperty]
    private string _Name;
}
