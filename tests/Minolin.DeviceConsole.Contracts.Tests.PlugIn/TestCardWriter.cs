/*
 * Supplies a card-writer plug-in that the UI plug-in factory can find by its attribute key. It
 * offers one device and records each fingerprint template written to it, so tests can check both
 * loading and the write path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Minolin.DeviceConsole.UI.PlugIn;
using Solmevel.PlugInManagement;

namespace Minolin.DeviceConsole.Contracts.Tests.PlugIn
{
    /// <summary>
    /// A smart-card writer as the console's local plug-ins declare one: it lists one device and
    /// keeps what it is asked to write.
    /// </summary>
    [PlugIn("TestCardWriter")]
    public class TestCardWriter : Solmevel.PlugInManagement.PlugIn, ILocalWriteCardFinger
    {
        /// <summary>
        /// One entry per successful WriteCard, holding the template array as passed, in call order.
        /// </summary>
        public readonly List<byte[][]> Written = new List<byte[][]>();

        public override Version Version => new Version(1, 0);
        public override string UniqueKey => "TestCardWriter";

        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            checkResults = new List<ParameterCheckResult>();
        }

        public Result WriteCard(LocalDeviceKey selectedDevice, int userID, List<SmartCardKey> sectrorkeys, byte[][] finger)
        {
            // Only the device that QueryDevices lists, ID 1, is accepted; any other ID, such as 9,
            // gets InvalidDeviceKey and nothing is recorded.
            if (selectedDevice.DeviceID != 1)
                return Result.InvalidDeviceKey;
            Written.Add(finger);
            return Result.Succeed;
        }

        public Result ExtractFinger(IdentificationInfo info, int userID, out byte[][] template)
        {
            template = null;
            return Result.NotSupported;
        }

        public Result QueryDevices(out List<LocalDeviceKey> deviceKeys)
        {
            deviceKeys = new List<LocalDeviceKey> { new LocalDeviceKey { DeviceID = 1, DeviceName = "Writer" } };
            return Result.Succeed;
        }
    }
}
