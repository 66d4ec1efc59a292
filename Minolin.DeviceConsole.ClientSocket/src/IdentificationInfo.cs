/*
 * Data contract for one identification record of an employee. It holds the raw IdentificationData
 * bytes, a category ID, and IdentificationTypeID, which is typed as DeviceIdentificationType
 * rather than an integer.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Solmevel.ServiceModel.Host;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class IdentificationInfo
    {
        [DataMember]
        public DeviceIdentificationType IdentificationTypeID { get; set; }

        [DataMember]
        public byte[] IdentificationData { get; set; }

        [DataMember]
        public int CategoryID { get; set; }
    }
}
