/*
 * Observable record of a blacklisted car plate with its ID and an optional description.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Minolin.Core.ParkingManagement.UI.Model;

public partial class BlackList : ObservableObject
{
    [ObservableProperty]
    private long _ID;

    [ObservableProperty]
    private string _CarPlate;

    [ObservableProperty]
    private string? _Description;
}
