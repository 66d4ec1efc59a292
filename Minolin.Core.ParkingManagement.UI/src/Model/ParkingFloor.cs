/*
 * A floor of a parking, tied to it by ParkingID, with its number, place count, character range
 * fields and an optional list of places; each field becomes a notifying property.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Minolin.Core.ParkingManagement.UI.Model;

public partial class ParkingFloor : ObservableObject
{
    [ObservableProperty]
    private long _ID;

    [ObservableProperty]
    private long _ParkingID;

    [ObservableProperty]
    private string _Name;

    [ObservableProperty]
    private int _Number;

    [ObservableProperty]
    private string _StartChar;

    [ObservableProperty]
    private string _EndChar;

    [ObservableProperty]
    private bool _IsEnglishLetter;

    [ObservableProperty]
    private int _PlaceCount;

    [ObservableProperty]
    private List<ParkingPlace>? _Places;
}
