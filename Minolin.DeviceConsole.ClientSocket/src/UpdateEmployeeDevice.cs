/*
 * Data contract naming an employee by an int ID and a long code, with a text message that carries
 * the result of an update on a device.
 */
using System.Runtime.Serialization;
using Solmevel;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class UpdateEmployeeDevice
    {
        [DataMember]
        public int EmployeeID { get; set; }

        [DataMember]
        public long EmployeeCode { get; set; }

        [DataMember]
        public string MessageResult { get; set; }
    }
}
