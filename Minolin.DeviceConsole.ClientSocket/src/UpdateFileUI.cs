/*
 * Data contract describing one file to update: a unique key, its sub path and name, a
 * System.Version, its size and its last update time.
 */
using System;
using System.Runtime.Serialization;
using Solmevel;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class UpdateFileUI
    {
        [DataMember]
        public string Unique { get; set; }

        [DataMember]
        public string SubPath { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public Version Version { get; set; }

        /// <summary>
        /// An int, so values above 2,147,483,647 cannot be carried.
        /// </summary>
        [DataMember]
        public int Size { get; set; }

        [DataMember]
        public DateTime LastUpdate { get; set; }
    }
}
