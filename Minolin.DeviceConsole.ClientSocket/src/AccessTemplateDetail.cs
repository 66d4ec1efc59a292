/*
 * Data contract for one access template entry: an access ID with a granted flag, plus its own list
 * of entries of the same type, so details can nest into a tree of any depth.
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
    public class AccessTemplateDetail
    {
        [DataMember]
        public int AccessID { get; set; }

        [DataMember]
        public List<AccessTemplateDetail> AccessTemplateDetails { get; set; }

        [DataMember]
        public bool IsGranted { get; set; }
    }
}
