/*
 * Contract that prints text to an IP and port, with lfcr and logo flags; type ID 4.
 */
namespace Minolin.Core.ParkingManagement.PlugIn
{
    public interface IPrinterPlugIn
    {
        void Print(string info, bool lfcr, bool hasLogo, string ipaddress, int port);
        byte TypeID { get { return 4; } }
    }
}
