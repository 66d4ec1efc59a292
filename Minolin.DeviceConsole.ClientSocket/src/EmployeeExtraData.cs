/*
 * Serializable data contract for one extra employee value, keyed by a device type key and a unique
 * name.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Solmevel.ServiceModel.Host;
using System;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Minolin.DeviceConsole.ClientSocket
{
    [Serializable]
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class EmployeeExtraData
    {
        [DataMember]
        public string DeviceTypeKey { get; set; }

        [DataMember]
        public string UniqueName { get; set; }

        /// <summary>
        /// Typed as object, so the data contract serializer must know the runtime type of the
        /// value. A type it does not know fails serialization unless it is declared as a known
        /// type.
        /// </summary>
        [DataMember]
        public object Value { get; set; }
    }
}
