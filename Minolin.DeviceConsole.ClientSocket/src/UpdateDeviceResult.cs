/*
 * Data contract pairing a device ID with the Result of updating that device.
 */
using System.Runtime.Serialization;
using Solmevel;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class UpdateDeviceResult
    {
        [DataMember]
        public int DeviceID { get; set; }

        [DataMember]
        public Result UpdateResult { get; set; }
    }
}
