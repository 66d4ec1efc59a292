/*
 * Groups an optional car plate, card number and image with the IDs of a device, parking, door,
 * tariff and user in one object.
 */
namespace Minolin.ParkingManagement.MicroService.Classes
{
    public class Info
    {
        public string? CarPlate { get; set; }
        public string? CardNumber { get; set; }
        public long DeviceID { get; set; }
        public long ParkingID { get; set; }
        public long DoorID { get; set; }
        public byte[]? Image { get; set; }
        public long TariffID { get; set; }
        public long UserID { get; set; }

    }
}
