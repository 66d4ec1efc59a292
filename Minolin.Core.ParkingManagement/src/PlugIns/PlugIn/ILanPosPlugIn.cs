/*
 * Payment contract like IComPosPlugIn but addressed by IP and port; it also reports type ID 3, so
 * both share that ID in Types.
 */
using System.Threading.Tasks;
using Minolin.Core.ParkingManagement.PlugIn;

namespace Minolin.Core.ParkingManagement.PlugIns.PlugIn
{
    public interface ILanPosPlugIn
    {
        Task<PosResponse> SendPrice(string ip, int port, int amount);
        byte TypeID { get { return 3; } }
    }
}
