/*
 * Internal object that pairs a door ID with a parking ID.
 */
namespace Minolin.ParkingManagement.MicroService.Classes
{
    internal class DeviceParkingDoor
    {
        public long DoorID { get; set; }
        public long ParkingID { get; set; }
    }
}
