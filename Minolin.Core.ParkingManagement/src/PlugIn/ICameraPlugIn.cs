/*
 * Contract with only a default type ID of 1, read by PlugInManager.
 */
namespace Minolin.Core.ParkingManagement.PlugIn
{
    public interface ICameraPlugIn
    {
        byte TypeID { get { return 1; } }
    }
}
