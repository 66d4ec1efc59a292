/*
 * The two states sent per device through IDeviceServiceTarget.NotifyConnectionState; Disconnected
 * is 0 and therefore the default.
 */
using System;
using System.Runtime.Serialization;

namespace Minolin.Time.Device.Service
{
    [DataContract(Namespace = "http://www.contracts.example/time/entities")]
    [Serializable]
    public enum DeviceConnectionState :int
    {
        [EnumMember]
        Disconnected = 0,
        [EnumMember]
        Connected = 1
    }
}
