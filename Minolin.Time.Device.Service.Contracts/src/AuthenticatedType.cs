/*
 * Byte flags naming identification means, one bit each, so values combine with bitwise OR and
 * Unknown (0) means no bit is set.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Minolin.Time.Device.Service
{
    [DataContract(Namespace= "http://www.contracts.example/time/entities")]
    [FlagsAttribute]
    [Serializable]
    public enum AuthenticatedType : byte
    {
        [EnumMember]
        Unknown = 0,
        [EnumMember]
        Card = 1,
        [EnumMember]
        FingerPrint = 2,
        [EnumMember]
        Face = 4,
        [EnumMember]
        Password = 8,
        /// <summary>
        /// The AC-series plug-in's names for the values above.
        /// </summary>
        NotSpecified = Unknown,
        Fingerprint = FingerPrint,
        /// <summary>
        /// This is Card | FingerPrint = 1 | 2 = 3, a value no single EnumMember holds.
        /// </summary>
        FingerprintAndCard = FingerPrint | Card
    }
}
