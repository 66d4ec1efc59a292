/*
 * Serializable byte enum choosing new, old or all logs, with each value marked EnumMember for
 * service calls.
 */
using System;
using System.Runtime.Serialization;

namespace Minolin.Time.Device.Service
{
    [Serializable]
    [DataContract(Namespace = "http://www.timeattendance.example/time/entities")]
    public enum LogType : byte
    {
        [EnumMember]
        New,
        [EnumMember]
        Old,
        [EnumMember]
        All
    }
}
