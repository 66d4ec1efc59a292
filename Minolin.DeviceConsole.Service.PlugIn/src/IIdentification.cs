using Solmevel.Threading;
using System;

namespace Minolin.DeviceConsole.Service.PlugIn
{
    /// <summary>
    /// A snapshot of a device's state; the counts are nullable so a device that cannot report one
    /// can leave it null.
    /// </summary>
    public class DeviceInfo
    {
        public string Version;
        public int? UserCount;
        public int? TrafficCount;
        public int? NewTrafficCount;
        public string IP;

        public ushort Port;

        /// <summary>The device record (the contract's Device) a plug-in read with its traffic registry.</summary>
        public object Device;
    }

    /// <summary>
    /// Describes identification data of employee.
    /// </summary>
    public class IdentificationInfo
    {
        /// <summary>
        /// Gets or sets the identification type.
        /// </summary>
        public DeviceIdentificationType IdentificationType;
        /// <summary>
        /// Gets or sets the data of identification data.
        /// </summary>
        public byte[] IdentificationData;
    }

    /// <summary>
    /// Identification data read directly at a terminal, together with capture quality, raw state
    /// bytes, an optional image and the finger slot it was taken from.
    /// </summary>
    public class TerminalIdentificationInfo
    {
        public byte Quality
        {
            get; set;
        }

        public byte[] StateData
        {
            get; set;
        }

        public IdentificationInfo IdentificationInfo { get; set; }

        public byte[] Image { get; set; }

        /// <summary>
        /// Selects which finger the capture belongs to, matching the fingerID passed to
        /// GeIdentificationFormTerminal.
        /// </summary>
        public byte FingerID
        {
            get; set;
        }
    }
}
