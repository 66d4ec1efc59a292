/*
 * Carries one device's setup across a data contract: its ID, a plug-in keyword, name/value
 * parameters and traffic type mappings. Both lists start null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Minolin.Time.Device.Service
{
    [Serializable]
    [DataContract(Namespace = "http://www.timeclock.example/time/entities")]
    public class DeviceInfo
    {
        [DataMember]
        public int DeviceID { get; set; }
        [DataMember]
        public List<DeviceParameter> Parameters { get; set; }
        [DataMember]
        public String PlugInKeyword { get; set; }
        [DataMember]
        public List<DeviceTrafficTypeMapping> TrafficTypeMappings { get; set; }
    }
}
