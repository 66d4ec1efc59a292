/*
 * Holds a parking ID and a door ID as one stored pair.
 */
namespace Minolin.ParkingManagement.MicroService.Classes
{
    public class LocalStorageData
    {
        public long ParkingID { get; set; }
        public long DoorID { get; set; }
    }
}
