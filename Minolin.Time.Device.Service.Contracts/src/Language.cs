/*
 * Serializable byte enum naming three languages, with each value marked EnumMember so it can cross
 * service calls.
 */
using System;
using System.Runtime.Serialization;

namespace Minolin.Time.Device.Service
{
    [Serializable]
    [DataContract(Namespace = "http://www.timeattendance.example/time/entities")]
    public enum Language : byte
    {
        [EnumMember]
        English,
        [EnumMember]
        Persian,
        [EnumMember]
        Arabic
    }
}
