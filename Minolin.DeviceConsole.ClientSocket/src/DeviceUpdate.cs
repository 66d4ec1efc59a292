/*
 * Data contract naming an employee by ID, code and full name together with an UpdateResult held in
 * View, for data contract serialization.
 */
using System.Runtime.Serialization;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace ="http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class DeviceUpdate
    {
        [DataMember]
        public int EmployeeID { get; set; }

        [DataMember]
        public long EmployeeCode { get; set; }

        [DataMember]
        public string FullName { get; set; }

        [DataMember]
        public UpdateResult View { set; get; }

    }
}
