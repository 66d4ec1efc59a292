/*
 * Holds one serial port's device ID and the received text not yet raised.
 */
namespace Minolin.Core.ParkingManagement.PlugIn.CardReader
{
    internal class Data
    {
        public long DeviceID { get; set; }
        public string Value { get; set; }
    }
}
