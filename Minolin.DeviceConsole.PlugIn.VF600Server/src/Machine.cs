/*
 * Serializable settings for one device, kept as the plain properties id, machineName, ip, port,
 * machineNumber, sn and pwd.
 */
using System;

namespace Minolin.DeviceConsole.PlugIn.VF600Server
{
    [Serializable]
    public class Machine
    {
        public int id { get; set; }

        public string machineName { get; set; }

        public string ip { get; set; }

        public int port { get; set; }

        public int machineNumber { get; set; }

        public string sn { get; set; }

        public string pwd { get; set; }
    }
}
