/*
 * Contract for plug-ins that list their devices and write a user's finger templates to a smart
 * card using per-sector keys.
 */
using Solmevel.PlugInManagement;
using System.Collections.Generic;

namespace Minolin.DeviceConsole.UI.PlugIn
{
    public interface ILocalWriteCardFinger : IAdvancedPlugIn
    {
        Result WriteCard(LocalDeviceKey selectedDevice, int userID, List<SmartCardKey> sectrorkeys, byte[][] finger);
        Result ExtractFinger(IdentificationInfo info, int userID, out byte[][] template);
        Result QueryDevices(out List<LocalDeviceKey> deviceKeys);
    }
}
