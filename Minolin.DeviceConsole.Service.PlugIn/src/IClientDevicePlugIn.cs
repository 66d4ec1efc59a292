using Solmevel.PlugInManagement;
using System;
using System.Collections.Generic;

namespace Minolin.DeviceConsole.Service.PlugIn
{
    /// <summary>
    /// Client-side plug-in for enrolment readers attached to the workstation rather than to remote
    /// terminals.
    /// </summary>
    public interface IClientDevicePlugIn : IAdvancedPlugIn, IDisposable
    {
        /// <summary>
        /// Identification info
        /// </summary>
        /// <param name="device"></param>
        /// <param name="type"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        Result GetIdentificationInfo(ClientDeviceInfo device, DeviceIdentificationType type, out IdentificationInfo info);
        /// <summary>
        /// Check duplicate identification info
        /// </summary>
        /// <param name="infos"></param>
        /// <param name="searchItem"></param>
        /// <returns></returns>
        Result CheckDuplicate(List<IdentificationInfo> infos, IdentificationInfo searchItem, out bool duplicate);
        /// <summary>
        /// CHeck duplicate finger item
        /// </summary>
        /// <param name="infos"></param>
        /// <param name="searchItem"></param>
        /// <returns></returns>
        Result CheckDuplicate(List<FingerItem> infos, FingerItem searchItem, out bool duplicate);
        /// <summary>
        /// Supported identification method
        /// </summary>
        /// <param name="identificationTypes"></param>
        /// <returns></returns>
        Result GetSuportedIdentificationTypes(out List<DeviceIdentificationType> identificationTypes);
        /// <summary>
        /// List of devices in the system
        /// </summary>
        /// <param name="deviceList"></param>
        /// <returns></returns>
        Result GetDeviceList(out List<ClientDeviceInfo> deviceList);
        /// <summary>
        /// Extract 10 finger
        /// </summary>
        /// <param name="info"></param>
        /// <param name="extractFingers"></param>
        /// <returns></returns>
        Result ExtractFinger(IdentificationInfo info, out List<FingerItem> extractFingers);
        /// <summary>
        /// Merage 10 finger with each other
        /// </summary>
        /// <param name="items"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        Result MerageFinger(List<FingerItem> items, out IdentificationInfo info);
    }
}
