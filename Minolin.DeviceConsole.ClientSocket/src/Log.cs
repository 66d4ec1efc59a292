/*
 * Data contract for one log entry: a user ID, entity ID and action ID, the log date, a
 * description, and the computer name and IP address recorded with it.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Solmevel.ServiceModel.Host;
using System;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class Log
    {
        [DataMember]
        public int UserID { get; set; }

        [DataMember]
        public int EntityID { get; set; }

        [DataMember]
        public int ActionID { get; set; }

        /// <summary>
        /// Non-nullable DateTime, so an entry whose date is never set serializes as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime LogDate { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string ComputerName { get; set; }

        [DataMember]
        public string IPAddress { get; set; }
    }
}
