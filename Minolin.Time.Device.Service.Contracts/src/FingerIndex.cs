/*
 * Names one finger: 0 is unknown, 1 to 5 are the right hand from thumb to little, and 6 to 10 are
 * the left hand in the same order.
 */
using System;
using System.Runtime.Serialization;

namespace Minolin.Time.Device.Service
{
    [DataContract(Namespace = "http://www.contracts.example/time/entities")]
    [Serializable]
    public enum FingerIndex : byte
    {
        [EnumMember]
        Unknown = 0,

        [EnumMember]
        RightThumb = 1,
        [EnumMember]
        RightIndex = 2,
        [EnumMember]
        RightMiddle = 3,
        [EnumMember]
        RightRing = 4,
        [EnumMember]
        RightLittle = 5,

        /// <summary>
        /// Each left finger is its right counterpart plus 5, e.g. LeftRing 9 = RightRing 4 + 5.
        /// </summary>
        [EnumMember]
        LeftThumb = 6,
        [EnumMember]
        LeftIndex = 7,
        [EnumMember]
        LeftMiddle = 8,
        [EnumMember]
        LeftRing = 9,
        [EnumMember]
        LeftLittle = 10
    }
}
