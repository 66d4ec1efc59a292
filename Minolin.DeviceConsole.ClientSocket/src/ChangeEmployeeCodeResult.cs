/*
 * Serializable data contract pairing an employee code with the Result reported for changing it,
 * both carried as data members.
 */
using System.Runtime.Serialization;
using Solmevel;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class ChangeEmployeeCodeResult
    {
        [DataMember]
        public long Code { get; set; }

        [DataMember]
        public Result Result { get; set; }
    }
}
