/*
 * Data contract for one traffic entry. It holds device, employee code and ID, full name, date,
 * traffic and identification types, face shot, custom traffic type code, validity and transfer
 * flags, and a further set of log-list members. ApplicationCallback passes single instances to
 * OnTrafficReceived handlers, and the paged traffic-log result returns lists of them.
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
    public class Traffic
    {
        [DataMember]
        public int? DeviceID { get; set; }

        [DataMember]
        public long? EmployeeCode { get; set; }

        [DataMember]
        public string FullName { get; set; }

        [DataMember]
        public int? EmployeeID { get; set; }

        /// <summary>
        /// The only non-nullable member besides the flags, so an unset date serializes as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime TrafficDate { get; set; }

        [DataMember]
        public TrafficType? TrafficType { get; set; }

        [DataMember]
        public IdentificationType? IdentificationType { get; set; }

        [DataMember]
        public byte[] FaceShot { get; set; }

        [DataMember]
        public int? CustomTrafficTypeCode { get; set; }

        [DataMember]
        public bool IsValid { get; set; }

        [DataMember]
        public bool IsTransferred { get; set; }

        // The log-list form of a traffic entry (021's traffic log handlers).
        [DataMember] public int? TrafficID { get; set; }
        [DataMember] public string DeviceName { get; set; }
        [DataMember] public string DeviceTypeKey { get; set; }
        [DataMember] public IdentificationType? IdentificationMode { get; set; }
        [DataMember] public bool Inclusive { get; set; }
        [DataMember] public TrafficState? TrafficState { get; set; }
        [DataMember] public string UserFullName { get; set; }
    }
}
