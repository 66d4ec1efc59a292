/*
 * Data contract linking a device type ID to an IdentificationType, recording which identification
 * method applies for that device type.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Solmevel.ServiceModel.Host;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class EmployeeIdentificationType
    {
        [DataMember]
        public int DeviceTypeID { get; set; }

        [DataMember]
        public IdentificationType IdentificationType { get; set; }
    }
}
