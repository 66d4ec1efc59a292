/*
 * Defines what a local device plug-in offers on top of IAdvancedPlugIn: listing devices, reading
 * fingerprints and serials, running text commands, giving a settings control, and checking
 * duplicates in, extracting, merging and rating identification data. Each call returns a Result
 * code and passes its data out through out parameters, while data sent from a terminal arrives
 * through the event.
 */
using Solmevel.PlugInManagement;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Minolin.DeviceConsole.UI.PlugIn
{
    public interface ILocalDevice : IAdvancedPlugIn
    {
        Result GetFingerprintData(LocalDeviceKey deviceKey, int UserID, int fingerID, out byte[] finger);
        Result GetFingerDataFormTerminal(int deviceID, int UserID, int fingerID, out byte[] finger);
        Result QueryDevices(out List<LocalDeviceKey> deviceKeys);
        Result ExecuteCommand(string command, string commandParameters, out string result);
        Result GetSettingUI(Action onExit, out UserControl usercontolSetting);
        Result CheckDuplicate(List<IdentificationInfo> infos, IdentificationInfo newInfo, out bool duplicate);
        Result CheckDuplicate(byte[][] fingers, byte[] finger, out bool duplicate);
        Result ExtractFinger(IdentificationInfo info, out byte[][] fingers);
        Result MergeFinger(byte[][] fingers, int userID, out IdentificationInfo info);
        Result GetQuality(IdentificationInfo info, out byte quality);
        Result ReadSerial(LocalDeviceKey selectedDevice, out long? data);
        event EventHandler<OnIdentificationDataFormTerminalEventArgs> OnGetIdentificationDataFormTerminal;
    }
}
