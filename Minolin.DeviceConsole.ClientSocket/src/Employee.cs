/*
 * Data contract for an employee with two sets of members serialized together. The first is a
 * general record: ID, numeric code, full name, group IDs, picture, active and inclusive flags,
 * personal message, admin device IDs, identification infos, extra per-device-type values and a
 * timestamp. The second is a card-terminal record with its own IDs, photo, names, card number,
 * privilege, permission, access level, validity dates and use limit. A sender fills the set it
 * uses, and the other members arrive as defaults.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Solmevel.ServiceModel.Host;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class Employee
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public long Code { get; set; }

        [DataMember]
        public string FullName { get; set; }

        [DataMember]
        public List<int> GroupIDs { get; set; }

        [DataMember]
        public byte[] Picture { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public bool Inclusive { get; set; }

        [DataMember]
        public string PersonalMessage { get; set; }

        [DataMember]
        public List<int> AdminDeviceIDs { get; set; }

        [DataMember]
        public List<IdentificationInfo> IdentificationInfos { get; set; }

        [DataMember]
        public IdentificationType IdentificationType { get; set; }

        [DataMember]
        public List<EmployeeExtraData> ExtraInfos { get; set; }

        /// <summary>
        /// Byte-array timestamp, the same form AccessTemplate and Operator carry.
        /// </summary>
        [DataMember]
        public byte[] Timestamp { get; set; }

        // The card-terminal employee record the service's employee handlers (021) read and write.
        [DataMember] public int EmployeeID { get; set; }
        [DataMember] public string CustomerEmployeeID { get; set; }
        [DataMember] public byte[] Photo { get; set; }
        [DataMember] public int Permission { get; set; }
        /// <summary>
        /// Nullable validity bounds; a null leaves that bound without a value.
        /// </summary>
        [DataMember] public DateTime? StartValidation { get; set; }
        [DataMember] public DateTime? EndValidation { get; set; }
        [DataMember] public bool IsUserTemporal { get; set; }
        [DataMember] public int UserPrivilege { get; set; }
        [DataMember] public string FristName { get; set; }
        [DataMember] public string MidName { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public string CardNumber { get; set; }
        [DataMember] public int AccessLevel { get; set; }
        [DataMember] public DateTime? ActiveDate { get; set; }
        [DataMember] public DateTime? ExpireDate { get; set; }
        /// <summary>
        /// Nullable, so null and 0 are distinct values on the wire.
        /// </summary>
        [DataMember] public int? MaxUseCount { get; set; }
    }
}
