/*
 * Carries a device's date, time, language and function mode for data contract exchange; every
 * member is nullable, so any of them may be left unset.
 */
using System;
using System.Runtime.Serialization;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace ="http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class DeviceSetting
    {
        [DataMember]
        public DateTime? Date { set; get; }

        [DataMember]
        public TimeSpan? Time { set; get; }

        [DataMember]
        public Language? Language { set; get; }

        [DataMember]
        public DeviceFunctionMode? FunctionMode { set; get; }
    }
}
