/*
 * Data contract pairing a plug-in parameter identifier with its value, carried as text, for
 * DataContractSerializer exchange.
 */
using System.Runtime.Serialization;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace ="http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class DeviceParameter
    {
        [DataMember]
        public int PlugInParameterID { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
