/*
 * Contract for a plug-in that supplies a WPF UserControl, raises events asking for device commands
 * and result descriptions, and takes results back through ResultReceive.
 */
using Solmevel.PlugInManagement;
using System;
using System.Windows.Controls;

namespace Minolin.DeviceConsole.Service.PlugIn
{
    public interface IDeviceUIPlugIn : IAdvancedPlugIn, IDisposable
    {
        event EventHandler<DeviceCommandEventArgs> DeviceCommandExecute;
        event EventHandler<ResultDescriptionEventArgs> OnCommandResultDescription;

        void ResultReceive(int deviceID, string command, string description, string result, bool isLast);

        UserControl GetUI();
    }
}
