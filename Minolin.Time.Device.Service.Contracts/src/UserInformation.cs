/*
 * Describes a user for a device: ID and name, credential lists, an authentication type, a face
 * image, a message, admin and active flags, and string extras. None of the lists or the dictionary
 * is initialized, so each is null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Minolin.Time.Device.Service
{
    [Serializable]
    [DataContract(Namespace = "http://www.timeclock.example/time/entities")]
    public class UserInformation
    {
        [DataMember]
        public int UserID { get; set; }
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Passwords and cards share IdentificationProfile. Only fingerprints carry a finger index.
        /// </summary>
        [DataMember]
        public List<IdentificationProfile> Passwords { get; set; }
        [DataMember]
        public List<FingerprintProfile> FingerPrints { get; set; }
        [DataMember]
        public List<IdentificationProfile> Cards { get; set; }
        [DataMember]
        public AuthenticationType AuthenticationType { get; set; }

        [DataMember]
        public byte[] FaceImage { get; set; }

        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public bool IsDeviceAdmin { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool MustSpecifyUserID { get; set; }

        [DataMember]
        public Dictionary<String, String> ExtraInformation { get; set; }
    }
}
