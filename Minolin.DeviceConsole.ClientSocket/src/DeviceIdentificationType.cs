/*
 * Lists the identification methods a terminal can use, for data contracts that carry them by name.
 * The first five members take the implicit values 0 to 4, and the explicit values 5 to 31 follow
 * them. The members at the end are aliases: each equals an earlier member and has no EnumMember
 * attribute, so none of them is a contract name of its own.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Minolin.DeviceConsole.ClientSocket
{
    /// <summary>
    /// Serialized by name, so renaming breaks existing clients and stored data.
    /// </summary>
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public enum DeviceIdentificationType
    {
        /// <summary>
        /// Password is 0 and Iris is 4 by counting. A member added after Iris without a value would
        /// get 5 and share it with None.
        /// </summary>
        [EnumMember]
        Password,

        [EnumMember]
        Card,

        [EnumMember]
        Fingerprint,

        [EnumMember]
        Face,

        [EnumMember]
        Iris,

        // Members the service, the console and the plug-ins use; names of one meaning share one value.
        [EnumMember]
        None = 5,
        [EnumMember]
        Unknown = 6,
        [EnumMember]
        Callcatch_ZKFaceTemplate = 7,
        [EnumMember]
        Callcatch_ZKSmartCard = 8,
        [EnumMember]
        Callcatch_ZKStringIdentity = 9,
        [EnumMember]
        Callcatch_ZKTemplate = 10,
        [EnumMember]
        CardAndTemplate = 11,
        [EnumMember]
        CardAndTemplateAndPin = 12,
        [EnumMember]
        Code = 13,
        [EnumMember]
        EmployeeId = 14,
        [EnumMember]
        FingerAndCard = 15,
        [EnumMember]
        FingerId = 16,
        [EnumMember]
        FingerprintExtracted = 17,
        [EnumMember]
        FPTemplate09Periter = 18,
        [EnumMember]
        IrisVirdiCompatibleCard = 19,
        [EnumMember]
        Normal = 20,
        [EnumMember]
        PassportCardFace = 21,
        [EnumMember]
        Palm = 22,
        [EnumMember]
        ProximityLibrary = 23,
        [EnumMember]
        RawString = 24,
        [EnumMember]
        SmartCard = 25,
        [EnumMember]
        SupremaCompatible = 26,
        [EnumMember]
        Union_Gen3 = 27,
        [EnumMember]
        Union_Gen4 = 28,
        [EnumMember]
        Vein = 29,
        [EnumMember]
        VirdiCompatible = 30,
        [EnumMember]
        VirdiWalkThrough = 31,
        /// <summary>
        /// Each alias below holds the value of the member it names. For example, Pin equals
        /// Password, which is 0, so the two can't be told apart once stored.
        /// </summary>
        NormalPassword = Password,
        OnlyPassword = Password,
        Pass = Password,
        Pin = Password,
        CardNumber = Card,
        IDCard = Card,
        OnlyCard = Card,
        SmartCardSN = Card,
        UserCard = Card,
        Finger = Fingerprint,
        FingerPrint = Fingerprint,
        Fingerpirnt = Fingerprint,
        FaceRecognition = Face,
        Eye = Iris,
        /// <summary>
        /// Both misspelled aliases resolve to Unknown, which is 6.
        /// </summary>
        Errornus = Unknown,
        UnKnowen = Unknown,
        VirdiWalkThroue = VirdiWalkThrough,
    }
}
