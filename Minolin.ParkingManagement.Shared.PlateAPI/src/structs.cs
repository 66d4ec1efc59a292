using System.Runtime.InteropServices;

namespace Minolin.ParkingManagement.Shared.PlateAPI
{
    #region Enum's

    public enum VehicleType
    {
        /// <summary>
        /// Standard Plate In Iran
        /// </summary>
        Standard,
        /// <summary>
        /// Two Tires Motorcycle
        /// </summary>
        MotorCycle,
        /// <summary>
        /// Free-zone plate formats; the number in each name is not explained here.
        /// </summary>
        FreeZone7,
        FreeZone5,
        /// <summary>
        /// A one-line plate that is not a standard car plate.
        /// </summary>
        Truck
    }

    /// <summary>
    /// Underlying type is int, so the values 0, 1 and 2 follow declaration order; reordering
    /// members changes them.
    /// </summary>
    enum ESAVE_PLATE_OPTION : int
    {
        SAVE_NOTHING,
        SAVE_PLATE_ONLY,
        SAVE_PLATE_AND_CAR
    }
    #endregion

}
