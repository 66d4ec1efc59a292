using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Minolin.DeviceConsole.ClientSocket
{
    /// <summary>
    /// Flags with one bit per member, so values may be combined; InheritedFromParent | EveryDay is
    /// 0x05. The byte base type leaves room for two more bits, 0x40 and 0x80, before the type must
    /// widen.
    /// </summary>
    [Flags, DataContract(Namespace = "http://www.vendor.example/deviceconsole/clientsocket/entities")]
    public enum ScheduleType : byte
    {
        [EnumMember]
        InheritedFromParent = 0x01,
        [EnumMember]
        SpecialSchedule = 0x02,
        [EnumMember]
        EveryDay = 0x04,
        [EnumMember]
        DayCounter = 0x08,
        [EnumMember]
        EveryTime = 0x10,
        [EnumMember]
        TimeCounter = 0x20
    }

    /// <summary>
    /// Values are service operation codes and must match the numbers the service expects; they are
    /// not sequential, so new ones need explicit values.
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/deviceconsole/clientsocket/entities")]
    public enum MethodIDs
    {
        [EnumMember]
        ReTransferTraffics = 1304,
        [EnumMember]
        ImportTraffics = 1401,
    }

    [DataContract(Namespace = "http://www.vendor.example/deviceconsole/clientsocket/entities")]
    public enum IdentificationType
    {
        [EnumMember]
        Unknown = 1,
        [EnumMember]
        Card = 2,
        [EnumMember]
        Password = 3,
        [EnumMember]
        Fingerprint = 4,
        [EnumMember]
        Face = 5,
        [EnumMember]
        CardOrPassword = 6,
        [EnumMember]
        CardOrFingerprint = 7,
        [EnumMember]
        CardOrFace = 8,
        [EnumMember]
        CardAndPassword = 9,
        [EnumMember]
        CardAndFingerprint = 10,
        [EnumMember]
        CardAndFace = 11,
        [EnumMember]
        PasswordOrFingerprint = 12,
        [EnumMember]
        PasswordOrFace = 13,
        [EnumMember]
        PasswordAndFingerprint = 14,
        [EnumMember]
        PasswordAndFace = 15,
        [EnumMember]
        FingerprintOrFace = 16,
        [EnumMember]
        FingerprintAndFace = 17,
        [EnumMember]
        CardOrPasswordOrFingerprint = 18,
        [EnumMember]
        CardAndPasswordOrFingerprint = 19,
        [EnumMember]
        CardAndPasswordAndFingerprint = 20,
        [EnumMember]
        CardOrPasswordAndFingerprint = 21,
        [EnumMember]
        CardOrPasswordOrFace = 22,
        [EnumMember]
        CardOrPasswordAndFace = 23,
        [EnumMember]
        CardAndPasswordOrFace = 24,
        [EnumMember]
        CardAndPasswordAndFace = 25,
        [EnumMember]
        PasswordOrFingerprintOrFace = 26,
        [EnumMember]
        PasswordAndFingerprintAndFace = 27,
        [EnumMember]
        PasswordAndFingerprintOrFace = 28,
        [EnumMember]
        PasswordAndFaceOrFingerprint = 29,
        [EnumMember]
        CardOrFingerprintOrFace = 30,
        [EnumMember]
        CardAndFingerprintOrFace = 31,
        [EnumMember]
        CardAndFingerprintAndFace = 32,
        [EnumMember]
        CardAndFaceOrFingerprint = 33,
        [EnumMember]
        CardOrPasswordOrFingerprintOrFace = 34,
        [EnumMember]
        CardAndPasswordAndFingerprintAndFace = 35,
        [EnumMember]
        CardOrPasswordAndFingerprintAndFace = 36,
        [EnumMember]
        CardAndFingerprintOrCardAndPassword = 37,
        [EnumMember]
        CardAndFaceOrCardAndPassword = 38,
        [EnumMember]
        PasswordAndFingerprintOrPasswordAndCard = 39,
        [EnumMember]
        PasswordAndCardOrFingerprintOrFace = 40,
        [EnumMember]
        Iris = 41,
        [EnumMember]
        IrisAndPassword = 42,
        [EnumMember]
        IrisAndCard = 43,
        [EnumMember]
        IrisAndFingerprint = 44,
        [EnumMember]
        IrisAndFingerprintAndPassword = 45,
        [EnumMember]
        IrisAndFingerprintAndCard = 46,
        [EnumMember]
        IrisAndPasswordAndCard = 47,
        /// <summary>
        /// Member names are the serialized text of the value, so renaming one, including its
        /// spelling, changes what the other side must send and accept.
        /// </summary>
        [EnumMember]
        IrisAndPasswordAndCardAndFinferptint = 48,
        [EnumMember]
        IrisOrPassword = 49,
        [EnumMember]
        IrisOrCard = 50,
        [EnumMember]
        IrisOrFingerprint = 51,
        [EnumMember]
        IrisOrFingerprintOrPassword = 52,
        [EnumMember]
        IrisOrFingerprintOrCard = 53,
        [EnumMember]
        IrisOrPasswordOrCard = 54,
        [EnumMember]
        IrisOrPasswordAndCardOrFinferptint = 55,
        [EnumMember]
        IrisOrFace = 56,
        [EnumMember]
        IrisAndPasswordOrFace = 57,
        [EnumMember]
        IrisAndCardOrFace = 58,
        [EnumMember]
        IrisAndFingerprintOrFace = 59,
        [EnumMember]
        IrisAndFingerprintAndPasswordOrFace = 60,
        [EnumMember]
        IrisAndFingerprintAndCardOrFace = 61,
        [EnumMember]
        IrisAndPasswordAndCardAndFinferptintOrFace = 62,
        [EnumMember]
        IrisOrPasswordAndFace = 63,
        [EnumMember]
        IrisOrCardAndFace = 64,
        [EnumMember]
        IrisOrFingerprintAndFace = 65,
        [EnumMember]
        IrisOrFingerprintAndPasswordAndFace = 66,
        [EnumMember]
        IrisOrFingerprintAndCardAndFace = 67
    }

    /// <summary>
    /// Custom is 0 and is therefore the value of an unset TrafficType field.
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/deviceconsole/clientsocket/entities")]
    public enum TrafficType
    {
        [EnumMember]
        Custom = 0,
        [EnumMember]
        General = 1,
        [EnumMember]
        Enter = 2,
        [EnumMember]
        Exit = 3,
        [EnumMember]
        Mission = 4,
        [EnumMember]
        Vacation = 5,
        [EnumMember]
        ServiceDelay = 6,
        [EnumMember]
        OrganizationDelay = 7
    }

    [DataContract(Namespace = "http://www.vendor.example/deviceconsole/clientsocket/entities")]
    public enum Language
    {
        [EnumMember]
        Unknown = 0,
        [EnumMember]
        Arabic = 1,
        [EnumMember]
        Armenian = 2,
        [EnumMember]
        Azeri = 3,
        [EnumMember]
        Danish = 4,
        [EnumMember]
        Pashtu = 5,
        [EnumMember]
        English = 6,
        [EnumMember]
        Filipino = 7,
        [EnumMember]
        French = 8,
        [EnumMember]
        German = 9,
        [EnumMember]
        Hindi = 10,
        [EnumMember]
        Italian = 11,
        [EnumMember]
        Persian = 12,
        [EnumMember]
        Portuguese = 13,
        [EnumMember]
        Romanian = 14,
        [EnumMember]
        Russian = 15,
        [EnumMember]
        Spanish = 16,
        [EnumMember]
        Turkish = 17,
        [EnumMember]
        Urdu = 18,
        [EnumMember]
        Chinese = 19
    }

    [DataContract(Namespace = "http://www.vendor.example/deviceconsole/clientsocket/entities")]
    public enum TrafficDownloadType
    {
        [EnumMember]
        All = 1,
        [EnumMember]
        New = 2,
        [EnumMember]
        Old = 3
    }

    [DataContract(Namespace = "http://www.vendor.example/deviceconsole/clientsocket/entities")]
    public enum SettingType
    {
        [EnumMember]
        Bool = 0,
        [EnumMember]
        Number = 1,
        [EnumMember]
        String = 2,
        [EnumMember]
        List = 3,
        [EnumMember]
        None = 4
    }

    [DataContract(Namespace = "http://www.vendor.example/deviceconsole/clientsocket/entities")]
    public enum UpdateResult
    {
        [EnumMember]
        Success = 0,
        [EnumMember]
        AddToDevice = 1,
        [EnumMember]
        RemoveFromDevice = 2,
        [EnumMember]
        Overwrite = 3
    }

    /// <summary>
    /// The byte base type caps result codes at 255; the list currently runs 0 to 31.
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/deviceconsole/clientsocket/entities")]
    public enum Result : byte
    {
        [EnumMember]
        Succeed = 0,
        [EnumMember]
        InternalError,
        [EnumMember]
        NotSupported,
        [EnumMember]
        ConnectinonError,
        [EnumMember]
        AlreadyExists,
        [EnumMember]
        DeviceNotConnected,
        [EnumMember]
        DeviceFull,
        [EnumMember]
        DatabaseError,
        [EnumMember]
        InvalidToken,
        [EnumMember]
        ExpiredError,
        [EnumMember]
        AccessDenied,
        [EnumMember]
        DeviceServiceUnkonownError,
        [EnumMember]
        NoHandler,
        [EnumMember]
        InconsistencyInsert,
        [EnumMember]
        InconsistencyUpdate,
        [EnumMember]
        InUse,
        [EnumMember]
        WrongUserNameOrPassword,
        [EnumMember]
        NotFoundOrRemoved,
        [EnumMember]
        InvalidData,
        [EnumMember]
        InactiveService,
        [EnumMember]
        UserLocked,
        [EnumMember]
        Failed,
        [EnumMember]
        IncompleteOperation,
        [EnumMember]
        TooManyRecords,
        [EnumMember]
        DuplicateParameter,
        [EnumMember]
        InvalidOperation,
        [EnumMember]
        UserIsNotActive,
        [EnumMember]
        AlreadyLoggedIn,
        [EnumMember]
        DeviceBusy,
        [EnumMember]
        LicenseLimitation,
        [EnumMember]
        InitializingService,
        [EnumMember]
        DeviceAlreadyExist
    }
}
