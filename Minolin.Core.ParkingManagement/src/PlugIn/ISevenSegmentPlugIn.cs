/*
 * Contract that sends a string value to a device by IP, and can give it a new IP, mask, MAC and
 * gateway; type ID 6.
 */
namespace Minolin.Core.ParkingManagement.PlugIn
{
    public interface ISevenSegmentPlugIn
    {
        void SendValue(string deviceIP, string value);

        void SetVariables(string deviceIP, string newIP, string newMASK, string newMAC, string newGateWay);
        byte TypeID { get { return 6; } }
    }
}
