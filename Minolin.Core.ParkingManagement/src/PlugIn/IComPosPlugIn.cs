/*
 * Contract that sends an amount over a serial port and awaits a PosResponse; type ID 3.
 */
using System.Threading.Tasks;

namespace Minolin.Core.ParkingManagement.PlugIn
{
    public interface IComPosPlugIn
    {
        Task<PosResponse> SendPrice(string comPort, int baudRate, int amount);
        byte TypeID { get { return 3; } }
    }
}
