/*
 * Pairs a traffic type code reported by a device with a TrafficType value and a second integer
 * code. DeviceInfo carries a list of these.
 */
using System;
using System.Runtime.Serialization;

namespace Minolin.Time.Device.Service
{
    [Serializable]
    [DataContract(Namespace = "http://www.timeclock.example/time/entities")]
    public class DeviceTrafficTypeMapping
    {
        [DataMember]
        public Int32 DeviceTrafficTypeCode { get; set; }

        [DataMember]
        public TrafficType MappedTrafficType { get; set; }

        [DataMember]
        public Int32 MappedTrafficTypeCode { get; set; }
    }
}
