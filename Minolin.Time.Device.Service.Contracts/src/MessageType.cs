/*
 * Serializable byte enum grading a message as info, log or error; SendMessage in the device
 * contract takes it.
 */
using System;
using System.Runtime.Serialization;

namespace Minolin.Time.Device.Service
{
    [Serializable]
    [DataContract(Namespace = "http://www.timeattendance.example/time/entities")]
    public enum MessageType : byte
    {
        [EnumMember]
        Info,
        [EnumMember]
        Log,
        [EnumMember]
        Error
    }
}
