/*
 * Serializable data contract holding two long values, Code and NewCode, sent together to ask that
 * one employee code be replaced by another.
 */
using System.Runtime.Serialization;
using Solmevel;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class ChangeEmployeeCode
    {
        [DataMember]
        public long Code { get; set; }

        [DataMember]
        public long NewCode { get; set; }
    }
}
