/*
 * Names the calendar set through Set/GetCalendarType; Jalali is 0, so it is the default value.
 */
using System;
using System.Runtime.Serialization;

namespace Minolin.Time.Device.Service
{
    [DataContract(Namespace = "http://www.contracts.example/time/entities")]
    [Serializable]
    public enum CalendarType : byte
    {
        [EnumMember]
        Jalali = 0,
        [EnumMember]
        Gregorian = 1
    }
}
