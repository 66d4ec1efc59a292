using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Minolin.DeviceConsole.ClientSocket
{

    /// <summary>
    /// این کلاس نوع گروه دستگاه را نمایش می دهد
    /// </summary>
    [DataContract(Namespace ="http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    [KnownType(typeof(DeviceIdentificationType))]
    [KnownType(typeof(List<DeviceIdentificationType>))]
    public class DeviceCategory
    {
        /// <summary>
        /// شناسه گروه دستگاه
        /// </summary>
        [DataMember]
        public int CategotyID { set; get; }

        /// <summary>
        /// شرح گروه دستگاه
        /// </summary>
        [DataMember]
        public string Description { set; get; }

        /// <summary>
        /// فهرست روش های پشتیبانی شده به ازای هر نوع دستگاه
        /// </summary>
        [DataMember]
        public List<DeviceIdentificationType> IdentificationTypes { set; get; }
    }
}
