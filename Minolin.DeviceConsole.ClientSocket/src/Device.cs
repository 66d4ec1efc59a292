/*
 * Data contract for one managed device. It holds identity, type, status and optional group, the
 * parameter list, traffic-download and time-update flags, the time zone, an optional custom ID,
 * the serial, the last connect and disconnect times, and traffic entries. The KnownType attributes
 * name the TimeZoneInfo helper types and DayOfWeek so the serializer accepts the TimeZone member.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Solmevel.ServiceModel.Host;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    [KnownType(typeof(System.TimeZoneInfo))]
    [KnownType(typeof(System.TimeZoneInfo.AdjustmentRule[]))]
    [KnownType(typeof(System.TimeZoneInfo.TransitionTime))]
    [KnownType(typeof(System.DayOfWeek))]
    public class Device
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int TypeID { get; set; }

        [DataMember]
        public bool Status { get; set; }

        /// <summary>
        /// Nullable, so a device can be sent without a group ID.
        /// </summary>
        [DataMember]
        public int? GroupID { get; set; }

        [DataMember]
        public List<DeviceParameter> Parameters { get; set; }

        [DataMember]
        public bool DownloadTraffics { get; set; }

        [DataMember]
        public TimeZoneInfo TimeZone { get; set; }

        [DataMember]
        public int? DeviceCustomID { get; set; }

        [DataMember]
        public string DeviceSerial { get; set; }

        [DataMember]
        public bool RealTimeTraffic { get; set; }

        [DataMember]
        public bool UpdatedDeviceTimePeriodically { get; set; }

        /// <summary>
        /// Both connection times are nullable, so either may be absent.
        /// </summary>
        [DataMember]
        public DateTime? LastTimeConnected { get; set; }

        [DataMember]
        public DateTime? LastTimeDisonnected { get; set; }

        /// <summary>Traffic parameters the device's traffic registry holds (021's download handler).</summary>
        [DataMember]
        public List<DeviceTraffic> Traffics { get; set; }
    }
}
