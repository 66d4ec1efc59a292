/*
 * Data contract for a console operator account. It holds first and last name, user name and
 * password, active and locked flags, an access template ID, a list of group IDs, a byte-array
 * timestamp and a HasNullAccess flag.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Solmevel.ServiceModel.Host;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class Operator
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        /// <summary>
        /// Plain int, so it cannot be null; an operator whose template ID is never set serializes
        /// it as 0.
        /// </summary>
        [DataMember]
        public int AccessTemplateID { get; set; }

        [DataMember]
        public List<int> GroupIDs { get; set; }

        [DataMember]
        public bool IsLocked { get; set; }

        [DataMember]
        public byte[] Timestamp { get; set; }

        [DataMember]
        public bool HasNullAccess { get; set; }
    }
}
