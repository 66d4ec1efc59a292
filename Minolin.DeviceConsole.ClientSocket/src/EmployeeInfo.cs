/*
 * Data contract for a short employee summary with ID, code and full name, the same members
 * Employee carries under these names, plus a HasConflict flag.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Solmevel.ServiceModel.Host;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class EmployeeInfo
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public long Code { get; set; }

        [DataMember]
        public string FullName { get; set; }

        [DataMember]
        public bool HasConflict { get; set; }
    }
}
