/*
 * Data contract for a device type: its ID, description and plug-in key, the plug-in's parameter
 * list, and the lists of identification, standard traffic and custom traffic types it supports.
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
    public class DeviceType
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string PlugInKey { get; set; }

        /// <summary>
        /// The member is serialized under the property name Parameteres as spelled. Renaming the
        /// property changes the data member name unless DataMember's Name is set.
        /// </summary>
        [DataMember]
        public List<PlugInParameter> Parameteres { get; set; }

        // What the device type's plug-in supports (021's supported-types handlers fill these).
        [DataMember]
        public List<DeviceIdentificationType> IdentificationTypes { get; set; }
        [DataMember]
        public List<StandardTrafficType> StandardTrafficTypes { get; set; }
        [DataMember]
        public List<CustomTrafficType> CustomTrafficTypes { get; set; }
    }
}
