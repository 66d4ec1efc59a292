/*
 * Records one traffic event for a user: when it happened, its traffic type, how it was
 * authenticated, the card, fingerprint or password bytes with their indexes, and an optional
 * image.
 */
using System;
using System.Runtime.Serialization;
namespace Minolin.Time.Device.Service
{
    [Serializable]
    [DataContract(Namespace = "http://www.timeclock.example/time/entities")]
    public class TrafficLog
    {
        [DataMember]
        public long UserID { get; set; }
        [DataMember]
        public DateTime TrafficDateTime { get; set; }
        [DataMember]
        public TrafficType TrafficType { get; set; }
        [DataMember]
        public int TrafficTypeCode { get; set; }
        [DataMember]
        public AuthenticatedType AuthenticationType { get; set; }

        [DataMember]
        public byte[] CardData { get; set; }
        [DataMember]
        public byte[] FingerprintData { get; set; }
        [DataMember]
        public byte[] Password { get; set; }

        [DataMember]
        public bool UserImageNeeded { get; set; }
        [DataMember]
        public byte[] Image { get; set; }

        /// <summary>
        /// Nullable, so a missing index stays distinct from index zero.
        /// </summary>
        [DataMember]
        public byte? CardIndex { get; set; }
        [DataMember]
        public FingerIndex? FingerIndex { get; set; }
        [DataMember]
        public byte? PasswordIndex { get; set; }

        /// <summary>
        /// These two flags have no DataMember attribute, so a DataContractSerializer leaves them
        /// out and they arrive as false on the receiving side.
        /// </summary>
        public Boolean AuthenticationResultNeeded { get; set; }
        public Boolean UserFullNameNeeded { get; set; }
    }
}
