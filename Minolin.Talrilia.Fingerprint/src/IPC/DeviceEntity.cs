/*
 * A plain data record for one device: identifier, name, address and port, type and two flags.
 */
namespace Minolin.Talrilia.Fingerprint.IPC
{
    using System;

    /// <summary>
    /// Lets instances go through runtime serialization.
    /// </summary>
    [Serializable]
    public class DeviceEntity
    {
        public uint ID { get; set; }

        public string Name { get; set; }

        public Solmevel.IPv4 IpAddress { get; set; }

        public ushort Port { get; set; }

        public bool AutoTimeAdjust { get; set; }

        public bool PingDevice { get; set; }

        public int DeviceTypeID { get; set; }
    }
}
