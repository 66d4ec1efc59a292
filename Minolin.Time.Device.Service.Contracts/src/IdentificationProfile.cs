/*
 * Holds raw credential bytes with a traffic type given as an enum plus a byte code.
 * UserInformation uses it for both passwords and cards.
 */
using System;
using System.Runtime.Serialization;
namespace Minolin.Time.Device.Service
{
    [Serializable]
    [DataContract(Namespace = "http://www.timeclock.example/time/entities")]
    public class IdentificationProfile
    {
        [DataMember]
        public byte[] Data { get; set; }

        [DataMember]
        public TrafficType TrafficType { get; set; }

        [DataMember]
        public byte TrafficTypeCode { get; set; }
    }
}
