using System;
using System.Runtime.Serialization;

namespace Minolin.Time.Device.Service
{
    /// <summary>
    /// Unknown is first, so it takes byte value zero and is the default. Inserting members shifts
    /// the later values in binary [Serializable] data.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://www.timeattendance.example/time/entities")]
    public enum TrafficType : byte
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        General,
        [EnumMember]
        Enter,
        [EnumMember]
        Exit,
        [EnumMember]
        Vacation,
        [EnumMember]
        Mission,
        [EnumMember]
        TransportDelay,
        [EnumMember]
        OrganizationDelay,
        /// <summary>
        /// Leaving for a break (the ZK plug-in's break-out mode).
        /// </summary>
        [EnumMember]
        Break,
        /// <summary>
        /// The AC-series plug-in's name for a punch whose type is not known yet.
        /// </summary>
        None = Unknown
    }
}
