/*
 * Holds fingerprint data as raw bytes, tagged with its finger index and a traffic type given both
 * as an enum and as a byte code.
 */
using System;
using System.Runtime.Serialization;
namespace Minolin.Time.Device.Service
{
    [Serializable]
    [DataContract(Namespace = "http://www.timeclock.example/time/entities")]
    public class FingerprintProfile
    {
        [DataMember]
        public byte[] Data { get; set; }

        [DataMember]
        public TrafficType TrafficType { get; set; }

        [DataMember]
        public byte TrafficTypeCode { get; set; }

        [DataMember]
        public FingerIndex Index { get; set; }

    }
}
