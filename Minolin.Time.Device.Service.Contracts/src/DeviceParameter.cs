/*
 * A single string name and value pair, sent as one entry of a device's parameter list.
 */
using System;
using System.Runtime.Serialization;

namespace Minolin.Time.Device.Service
{
    [Serializable]
    [DataContract(Namespace = "http://www.timeclock.example/time/entities")]
    public class DeviceParameter
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
