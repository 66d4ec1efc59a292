/*
 * Contract that opens or closes a numbered relay on a device at an IP and port; type ID 5.
 */
namespace Minolin.Core.ParkingManagement.PlugIn
{
    public interface IRelayPlugIn
    {
        void Open(string ipAddress, int port, byte relayID);
        void Close(string ipAddress, int port, byte relayID);
        byte TypeID { get { return 5; } }
    }
}
