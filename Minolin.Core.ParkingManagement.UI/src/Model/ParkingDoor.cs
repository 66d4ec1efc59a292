/*
 * A door of a parking, tied to it by ParkingID; Type holds one of the DoorType values.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Minolin.Core.ParkingManagement.UI.Model;

public partial class ParkingDoor : ObservableObject
{
    /// <summary>
    /// The values of Type.
    /// </summary>
    public static class DoorType
    {
        /// <summary>
        /// A Type of 0 marks an entry door and 1 marks an exit door.
        /// </summary>
        public const byte Entry = 0;
        public const byte Exit = 1;
    }

    [ObservableProperty]
    private long _ID;

    [ObservableProperty]
    private long _ParkingID;

    [ObservableProperty]
    private string _Name;

    [ObservableProperty]
    private byte _Type;
}
