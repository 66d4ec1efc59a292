/*
 * Flags over uint listing which means, or which combinations of means, a user may identify with.
 * Every single means and every combination gets its own bit, from 1 up to 4194304 (bit 22). A
 * setting can therefore OR several alternatives together. Each combination is tested as its one
 * bit, not as the OR of its parts.
 */
using System;
using System.Runtime.Serialization;

namespace Minolin.Time.Device.Service
{
    [DataContract(Namespace = "http://www.contracts.example/time/entities")]
    [FlagsAttribute]
    [Serializable]
    public enum AuthenticationType : uint
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Card = 1,
        [EnumMember]
        Fingerprint = 2,
        [EnumMember]
        Face = 4,
        [EnumMember]
        IdentityAndPassword = 8,
        [EnumMember]
        IdentityAndCard = 16,
        [EnumMember]
        IdentityAndFingerprint = 32,
        [EnumMember]
        IdentityAndFace = 64,
        [EnumMember]
        CardAndFingerprint = 128,
        [EnumMember]
        CardAndFace = 256,
        [EnumMember]
        FingerprintAndFace = 512,
        [EnumMember]
        CardAndPassword = 1024,
        [EnumMember]
        FingerprintAndPassword = 2048,
        [EnumMember]
        FaceAndPassword = 4096,
        [EnumMember]
        CardAndFingerprintAndPassword = 8192,
        [EnumMember]
        CardAndFaceAndPassword = 16384,
        /// <summary>
        /// FingerprintAndFaceAndPassword takes bit 16 and CardAndFaceAndFingerprint takes bit 15,
        /// the reverse of their listing order. Each still owns a distinct bit, so no member
        /// overlaps another.
        /// </summary>
        [EnumMember]
        FingerprintAndFaceAndPassword = 65536,
        [EnumMember]
        CardAndFaceAndFingerprint = 32768,
        [EnumMember]
        IdentityAndCardAndPassword = 131072,
        [EnumMember]
        IdentityAndFingerprintAndPassword = 262144,
        [EnumMember]
        IdentityAndFaceAndPassword = 524288,
        [EnumMember]
        IdentityAndCardAndFingerprint = 1048576,
        [EnumMember]
        IdentityAndCardAndFace = 2097152,
        [EnumMember]
        IdentityAndFingerprintAndFace = 4194304,
        /// <summary>
        /// The AC-series plug-in's names: the terminal's user properties, where "Operation" asks
        /// for all the means together and "CardID" lets the card give the user ID. They carry no
        /// EnumMember, so each travels under the values it stands for.
        /// </summary>
        Finger = Fingerprint,
        Password = IdentityAndPassword,
        /// <summary>
        /// FingerPassword sets the two separate bits 2 | 8 = 10, whereas FingerPasswordOperation is
        /// the single combined bit 2048.
        /// </summary>
        FingerPassword = Fingerprint | IdentityAndPassword,
        FingerPasswordOperation = FingerprintAndPassword,
        /// <summary>
        /// In the same way, FingerCard is 2 | 1 = 3 and PasswordCard is 8 | 1 = 9, while their
        /// Operation forms are the single bits 128 and 1024.
        /// </summary>
        FingerCard = Fingerprint | Card,
        FingerCardOperation = CardAndFingerprint,
        PasswordCard = IdentityAndPassword | Card,
        PasswordCardOperation = CardAndPassword,
        FingerCardID = IdentityAndCardAndFingerprint,
        PasswordCardID = IdentityAndCardAndPassword,
        FingerPasswordCardOperation = CardAndFingerprintAndPassword
    }
}
