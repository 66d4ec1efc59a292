/*
 * Declares the enumerations that the device console client and its service exchange as WCF data
 * contracts: schedule flags, operation codes, identification modes, traffic kinds, languages,
 * download selections, setting kinds, update outcomes and result codes. There is no logic. Each
 * value crosses the wire through the DataContractSerializer, which uses only members marked
 * [EnumMember] and writes a value under the name of the attributed member that holds its number.
 * Seven of the nine enums follow their attributed members with aliases that reuse an attributed
 * number, so several names compare equal in code while only one name travels. The numbers, the
 * attributed names and the contract namespace must all match what the other side expects;
 * reordering members that carry explicit numbers changes nothing, but changing a number or an
 * attributed name does.
 */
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
    /// 0x05. The bits the service and the console add past 0x80 need the int base type.
    /// </summary>
    [Flags, DataContract(Namespace = "http://www.vendor.example/deviceconsole/clientsocket/entities")]
    public enum ScheduleType : int
    {
        /// <summary>
        /// Each member here is a single bit, so a field can hold several at once and is tested with
        /// a mask such as (value &amp; EveryDay) != 0 or with HasFlag. No member has the value 0,
        /// so a field with no bit set matches no name at all.
        /// </summary>
        [EnumMember]
        InheritedFromParent = 0x01,
        /// <summary>
        /// Because the enum is marked [Flags], the serializer writes a combined value as the names
        /// of its set bits separated by spaces. For example, 0x06 goes out as SpecialSchedule
        /// EveryDay, and a reader that splits on spaces gets both names back.
        /// </summary>
        [EnumMember]
        SpecialSchedule = 0x02,
        [EnumMember]
        EveryDay = 0x04,
        [EnumMember]
        DayCounter = 0x08,
        [EnumMember]
        EveryTime = 0x10,
        [EnumMember]
        TimeCounter = 0x20,

        // Members the service, the console and the plug-ins use; names of one meaning share one value.
        [EnumMember]
        DaysOff = 0x40,
        /// <summary>
        /// The bits keep doubling, so a new member must take the next free power of two, which is
        /// 0x800 after ForceActive. A number that is not a single bit overlaps bits already in use:
        /// 0x600, for instance, would read as both Deactive and ForceActive being set.
        /// </summary>
        [EnumMember]
        Elastic = 0x80,
        [EnumMember]
        OneTime = 0x100,
        [EnumMember]
        Deactive = 0x200,
        [EnumMember]
        ForceActive = 0x400,
        /// <summary>
        /// The six names below carry no [EnumMember] and reuse the first six bits. So Weekly |
        /// DailyOnce is 0x06, the same as SpecialSchedule | EveryDay, and HasFlag(Monthly) is true
        /// whenever EveryTime is set. On the wire such values appear only under the attributed
        /// names, and a reader given the alias text does not accept it.
        /// </summary>
        Unlimited = InheritedFromParent,
        Weekly = SpecialSchedule,
        DailyOnce = EveryDay,
        DailyCount = DayCounter,
        /// <summary>
        /// Monthly shares 0x10 with EveryTime, and TimeInterval shares 0x20 with TimeCounter. When
        /// Enum.ToString or Enum.GetName meets a number with two names, which one it returns is not
        /// defined, so code that branches on these values must compare numbers, not strings.
        /// </summary>
        Monthly = EveryTime,
        TimeInterval = TimeCounter,
    }

    /// <summary>
    /// Values are service operation codes and must match the numbers the service expects; they are
    /// not sequential, so new ones need explicit values.
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/deviceconsole/clientsocket/entities")]
    public enum MethodIDs
    {
        /// <summary>
        /// There is no member for 0, so default(MethodIDs), the value of a field that was never
        /// set, names no operation. Serializing a non-flags enum value that no attributed member
        /// holds raises a SerializationException, so the code must be set before the contract is
        /// sent.
        /// </summary>
        [EnumMember]
        ReTransferTraffics = 1304,
        /// <summary>
        /// Both codes are written out explicitly, so reordering them changes nothing on the wire. A
        /// member added after this one without a number would take 1402 automatically, whether or
        /// not the other side knows that code.
        /// </summary>
        [EnumMember]
        ImportTraffics = 1401,
    }

    /// <summary>
    /// Identification modes, each with a fixed explicit number. Numbers 1 to 67 follow one scheme
    /// of Card, Password, Fingerprint, Face and Iris combinations, 68 to 439 add further modes, and
    /// the unattributed tail maps other spellings onto those numbers. Since 0 is not a member, a
    /// field that was never set holds a value the serializer refuses.
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/deviceconsole/clientsocket/entities")]
    public enum IdentificationType
    {
        /// <summary>
        /// Unknown is 1, not 0. NONE further down is an alias of it, but None (342), Nothing (346),
        /// NoIdentification (340), IdentificationModeNone (331), Undefined (408) and Unknow (409)
        /// are separate members with numbers of their own. Each of them therefore compares unequal
        /// to Unknown, and NONE and None differ only in case yet hold different values.
        /// </summary>
        [EnumMember]
        Unknown = 1,
        /// <summary>
        /// Card has several aliases further down, such as CardOnly, IDCard and RF. So Enum.Parse
        /// with "RF" yields 2, and the value is still written to the wire as Card.
        /// </summary>
        [EnumMember]
        Card = 2,
        [EnumMember]
        Password = 3,
        [EnumMember]
        Fingerprint = 4,
        [EnumMember]
        Face = 5,
        /// <summary>
        /// PassOrCard and Card_Or_Password are aliases of 6, but PasswordOrCard (432) and
        /// RfidOrPassword (435) are members of their own. Code that treats these as one mode must
        /// therefore test all three numbers.
        /// </summary>
        [EnumMember]
        CardOrPassword = 6,
        /// <summary>
        /// The aliases FpOrRf, FingerOrCard and Fingerprint_Or_Card all equal 7. By contrast,
        /// FingerOrRfid (422) and FingerprintOrCard (425) are attributed separately, so a value of
        /// 425 is not caught by a comparison with CardOrFingerprint.
        /// </summary>
        [EnumMember]
        CardOrFingerprint = 7,
        [EnumMember]
        CardOrFace = 8,
        /// <summary>
        /// RfidAndPassword, RfAndPw and PasswordAndCard equal 9, while CardPassword (128) and
        /// Card_Password (147) are separate members. Names that read alike therefore do not imply
        /// equal numbers.
        /// </summary>
        [EnumMember]
        CardAndPassword = 9,
        /// <summary>
        /// FingerAndCard, FpAndRf and FingerprintAndCard are aliases of 10. FingerAndRfid (420),
        /// FingerCard (257) and FingerprintCard (309) each hold a number of their own.
        /// </summary>
        [EnumMember]
        CardAndFingerprint = 10,
        /// <summary>
        /// The alias FaceAndCard is 11, whereas Face_And_Card is the separate member 437, so the
        /// two differ only by underscores yet compare unequal.
        /// </summary>
        [EnumMember]
        CardAndFace = 11,
        /// <summary>
        /// Fingerprint_Or_Password and FpOrPw alias 12, while FingerprintOrPassword (427) and
        /// PassOrFinger (431) are separate attributed members.
        /// </summary>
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
        /// <summary>
        /// CardOrFingerOrPassword and FpOrRfOrPw alias 18, but FingerOrCardOrPassword (421) and
        /// FingerOrRfidOrPassword (423) are members of their own with different numbers.
        /// </summary>
        [EnumMember]
        CardOrPasswordOrFingerprint = 18,
        [EnumMember]
        CardAndPasswordOrFingerprint = 19,
        /// <summary>
        /// The aliases FingerAndRfidAndPassword and Card_And_Password_And_Fingerprint_And equal 20,
        /// while Card_And_Password_And_And_Fingerprint_And is the separate member 138.
        /// </summary>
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
        /// <summary>
        /// Members 41 to 67 add Iris variants and then Iris-with-Face variants, all with explicit
        /// numbers. Aliases near the end, such as IrisThenCard for 43 and Face_Or_Iris for 56,
        /// point back into this range.
        /// </summary>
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
        IrisOrFingerprintAndCardAndFace = 67,

        // Members the service, the console and the plug-ins use; names of one meaning share one value.
        [EnumMember]
        AduitCheckIn = 68,
        /// <summary>
        /// From 68 up to WalkThroueOrRF (414), the members are numbered in ordinal order of their
        /// names. The position in the text carries no meaning on the wire: a new mode takes the
        /// next free number, 440, wherever it is placed, and renumbering to keep the order would
        /// change what the other side reads.
        /// </summary>
        [EnumMember]
        AduitCheckInWithCode = 69,
        [EnumMember]
        AduitCheckInWithoutCode = 70,
        [EnumMember]
        All = 71,
        [EnumMember]
        AllCodesAreAccepted = 72,
        [EnumMember]
        AllDisabled = 73,
        [EnumMember]
        AllInOne = 74,
        [EnumMember]
        AllInOne_Limited = 75,
        [EnumMember]
        AllTheTime = 76,
        [EnumMember]
        Any = 77,
        [EnumMember]
        AnyCardAndFingerprint = 78,
        [EnumMember]
        Biometric = 79,
        [EnumMember]
        BiometricOnly = 80,
        [EnumMember]
        Both = 81,
        [EnumMember]
        BracePersonalIdentification = 82,
        [EnumMember]
        Bus = 83,
        [EnumMember]
        CardAndBiometric = 84,
        [EnumMember]
        CardAndFingerDuress = 85,
        [EnumMember]
        CardAndFingerprintOrFaceAndFingerprintOrFace = 86,
        [EnumMember]
        CardAndFingerprintOrFaceAndFingerprintOrFaceOrCard = 87,
        [EnumMember]
        CardAndFingerprintOrFaceOrFingerprintOrFace = 88,
        [EnumMember]
        CardAndFingerprintOrFaceOrPassword = 89,
        [EnumMember]
        CardAndPassCheck = 90,
        [EnumMember]
        CardAndPasswordAndFaceOrFingerprint = 91,
        [EnumMember]
        CardAndPasswordAndFingerprintOrFace = 92,
        [EnumMember]
        CardAndPasswordInputID = 93,
        [EnumMember]
        CardAndPasswordOrFingerprintOrFace = 94,
        [EnumMember]
        CardAndPasswordOrFingerprintOrFaceOrCard = 95,
        [EnumMember]
        CardAndPasswordTerminalID = 96,
        [EnumMember]
        CardDownNumber = 97,
        [EnumMember]
        CardFP = 98,
        [EnumMember]
        CardFPNotAssignedCardANDEr = 99,
        [EnumMember]
        CardFPOROrCardNotAssignedCardOR = 100,
        [EnumMember]
        CardFPOROrCardPasFPOR = 101,
        [EnumMember]
        CardFingerprint = 102,
        [EnumMember]
        CardFingerprintPassword = 103,
        [EnumMember]
        CardFingerprintWithCode = 104,
        [EnumMember]
        CardFingerprintWithoutCode = 105,
        [EnumMember]
        CardFunction = 106,
        [EnumMember]
        CardInLearning = 107,
        [EnumMember]
        CardNotAssignedCardAND = 108,
        [EnumMember]
        CardOrBiometric = 109,
        [EnumMember]
        CardOrFPCardFPOR = 110,
        [EnumMember]
        CardOrFaceAndPasswordOrFingerprintAndCardAndPassword = 111,
        [EnumMember]
        CardOrFingerAndPassword = 112,
        [EnumMember]
        CardOrFingerOrPasswordDuress = 113,
        [EnumMember]
        CardOrFingerprintAndFingerprintOrFaceAndCardAndPassword = 114,
        [EnumMember]
        CardOrFingerprintWithCode = 115,
        [EnumMember]
        CardOrIdOrBiometric = 116,
        [EnumMember]
        CardOrNotAssignedCardOR = 117,
        [EnumMember]
        CardOrNotAssignedFPOREr = 118,
        [EnumMember]
        CardOrPassCheck = 119,
        [EnumMember]
        CardOrPasswordAndFingerprintOrFace = 120,
        [EnumMember]
        CardOrPasswordAndFingerprintOrFaceAndCardAndFace = 121,
        [EnumMember]
        CardOrPasswordAndFingerprintOrFaceAndCardAndPassword = 122,
        [EnumMember]
        CardOrPasswordAndFingerprintOrFaceOrCard = 123,
        [EnumMember]
        CardOrPasswordInputID = 124,
        [EnumMember]
        CardOrPasswordTerminalID = 125,
        [EnumMember]
        CardPasFP = 126,
        [EnumMember]
        CardPasFPOROrFPCardPasswordOR = 127,
        [EnumMember]
        CardPassword = 128,
        [EnumMember]
        CardPasswordWithCode = 129,
        [EnumMember]
        CardWithCode = 130,
        [EnumMember]
        CardWithCodeOrFingerprint = 131,
        [EnumMember]
        CardWithCodeOrPassword = 132,
        [EnumMember]
        CardWithoutCode = 133,
        [EnumMember]
        Card_And_Fingerprint_And_Iris__And_Face = 134,
        [EnumMember]
        Card_And_Fingerprint_Or_Iris_ = 135,
        [EnumMember]
        Card_And_Iris_AndFace = 136,
        [EnumMember]
        Card_And_Or_Fingerprint = 137,
        [EnumMember]
        Card_And_Password_And_And_Fingerprint_And = 138,
        [EnumMember]
        Card_And_Password_And_Fingerprint_And_Iris_ = 139,
        [EnumMember]
        Card_And_Password_And_Fingerprint_And_Iris_And_Face = 140,
        [EnumMember]
        Card_And_Password_And_Fingerprint_Or_Iris_ = 141,
        [EnumMember]
        Card_And_Password_Or_Card_And_Face = 142,
        [EnumMember]
        Card_And_Password_Or_Iris_ = 143,
        [EnumMember]
        Card_Or_Password_And_FingerprintNotInCurrentMode = 144,
        [EnumMember]
        Card_Or_Password_Or_Fingerprint_Reset = 145,
        [EnumMember]
        Card_Or_Password_Or_Fingerprint_Reset_Cancel = 146,
        [EnumMember]
        Card_Password = 147,
        [EnumMember]
        CardrORFingerAndPassword = 148,
        [EnumMember]
        Combination = 149,
        [EnumMember]
        Confirmation = 150,
        [EnumMember]
        Default = 151,
        [EnumMember]
        Dual = 152,
        [EnumMember]
        EmployeeCard = 153,
        [EnumMember]
        EmployeeCardFace = 154,
        [EnumMember]
        EmployeeCardFinger = 155,
        [EnumMember]
        EmployeeCardFingerID = 156,
        [EnumMember]
        EmployeeCardFingerIDPassword = 157,
        [EnumMember]
        EmployeeCardFingerPassword = 158,
        [EnumMember]
        EmployeeCardFingerPasswordID = 159,
        [EnumMember]
        EmployeeCardIDFinger = 160,
        [EnumMember]
        EmployeeCardIDFingerPassword = 161,
        [EnumMember]
        EmployeeCardIDPasswordFinger = 162,
        [EnumMember]
        EmployeeCardId = 163,
        [EnumMember]
        EmployeeCardPassword = 164,
        [EnumMember]
        EmployeeCardPasswordFingerID = 165,
        [EnumMember]
        EmployeeCardPasswordIDFinger = 166,
        [EnumMember]
        EmployeeFace = 167,
        [EnumMember]
        EmployeeFinger = 168,
        [EnumMember]
        EmployeeFingerCard = 169,
        [EnumMember]
        EmployeeFingerCardPassword = 170,
        [EnumMember]
        EmployeeFingerIDPassword = 171,
        [EnumMember]
        EmployeeFingerId = 172,
        [EnumMember]
        EmployeeFingerPassword = 173,
        [EnumMember]
        EmployeeFingerPasswordID = 174,
        [EnumMember]
        EmployeeId = 175,
        [EnumMember]
        EmployeeIdCard = 176,
        [EnumMember]
        EmployeeIdCardFinger = 177,
        [EnumMember]
        EmployeeIdCardFingerPassword = 178,
        [EnumMember]
        EmployeeIdCardPassword = 179,
        [EnumMember]
        EmployeeIdFinger = 180,
        [EnumMember]
        EmployeeIdFingerCard = 181,
        [EnumMember]
        EmployeeIdFingerCardPassword = 182,
        [EnumMember]
        EmployeeIdFingerPassword = 183,
        [EnumMember]
        EmployeeIdPassword = 184,
        [EnumMember]
        EmployeeIdPasswordFinger = 185,
        [EnumMember]
        EmployeePassword = 186,
        [EnumMember]
        EmployeePasswordId = 187,
        [EnumMember]
        ExtractAttendancePosition = 188,
        [EnumMember]
        ExtractTimecard = 189,
        [EnumMember]
        ExtractTimecardExcesspersonnelAuthority = 190,
        [EnumMember]
        ExtractTimecardOrFingerprint = 191,
        [EnumMember]
        FPAndCardAndPassCheck = 192,
        [EnumMember]
        FPAndCardAndPasswordInputID = 193,
        [EnumMember]
        FPAndCardAndPasswordOrCard = 194,
        [EnumMember]
        FPAndCardAndPasswordTerminalID = 195,
        [EnumMember]
        FPAndCardOrCard = 196,
        [EnumMember]
        FPAndCardOrFPAndPassword = 197,
        [EnumMember]
        FPAndCardOrPassCheck = 198,
        [EnumMember]
        FPAndCardOrPasswordInputID = 199,
        [EnumMember]
        FPAndCardOrPasswordTerminalID = 200,
        [EnumMember]
        FPAndPassCheck = 201,
        [EnumMember]
        FPAndPasswordInputID = 202,
        [EnumMember]
        FPAndPasswordTerminalID = 203,
        [EnumMember]
        FPCardCardAND = 204,
        [EnumMember]
        FPCardFPAND = 205,
        [EnumMember]
        FPCardPasswordAND = 206,
        [EnumMember]
        FPCardPasswordOR = 207,
        [EnumMember]
        FPNotAssignedFPAND = 208,
        [EnumMember]
        FPOR = 209,
        [EnumMember]
        FPOREr = 210,
        [EnumMember]
        FPOROrNotAssignedCardOR = 211,
        [EnumMember]
        FPOnlyWithoutPictureData = 212,
        [EnumMember]
        FPOrCardFPOR = 213,
        [EnumMember]
        FPOrCardOrPassCheck = 214,
        [EnumMember]
        FPOrCardOrPassCheckWithoutPictureData = 215,
        [EnumMember]
        FPOrCardOrPasswordInputID = 216,
        [EnumMember]
        FPOrCardOrPasswordInputIDWithoutPictureData = 217,
        [EnumMember]
        FPOrCardOrPasswordTerminalID = 218,
        [EnumMember]
        FPOrCardOrPasswordTerminalIDWithoutPictureData = 219,
        [EnumMember]
        FPOrPasFPCardFPOr = 220,
        [EnumMember]
        FaceAndFingerprintFunctionAndInputId = 221,
        [EnumMember]
        FaceAndFingerprintOrCard = 222,
        [EnumMember]
        FaceAndFingerprintOrInputId = 223,
        [EnumMember]
        FaceAndFingerprintOrInputIdJudg = 224,
        [EnumMember]
        FaceAndIdAndFinger = 225,
        [EnumMember]
        FaceAndIdOrInputId = 226,
        [EnumMember]
        FaceAndInputIdAndId = 227,
        [EnumMember]
        FaceAndPwOrFpOrRf = 228,
        [EnumMember]
        FaceAndPwOrRf = 229,
        [EnumMember]
        FaceFingerPrintFunctionOrId = 230,
        [EnumMember]
        FaceFingerPrintId = 231,
        [EnumMember]
        FaceFingerPrintInputIdAndId = 232,
        [EnumMember]
        FaceFingerPrintInputIdOrId = 233,
        [EnumMember]
        FaceFunction = 234,
        [EnumMember]
        FaceFunctionFNOrFunction = 235,
        [EnumMember]
        FaceFunctionOrId = 236,
        [EnumMember]
        FaceMaskAndFingerprintAndId = 237,
        [EnumMember]
        FaceMaskAndIdAndFingerprintOrInputId = 238,
        [EnumMember]
        FaceMaskFunction = 239,
        [EnumMember]
        FaceMaskOrFingerprintOrCardAndInputId = 240,
        [EnumMember]
        FaceOrBiometric = 241,
        [EnumMember]
        FaceOrFaceMaskAndFingerprintOrInputId = 242,
        [EnumMember]
        FaceOrFingerPrintAndIdOrInputId = 243,
        [EnumMember]
        FaceOrFingerPrintOrId = 244,
        [EnumMember]
        FaceOrFingerprintOrCardAndInputId = 245,
        [EnumMember]
        FaceOrIdAndInputId = 246,
        [EnumMember]
        FaceOrWT = 247,
        [EnumMember]
        FacePassword = 248,
        [EnumMember]
        FacilitiesDisclosure = 249,
        [EnumMember]
        FindgerInputID = 250,
        [EnumMember]
        FindgerPrintFunction = 251,
        [EnumMember]
        FingerAndAnyOther = 252,
        [EnumMember]
        FingerAndRfidAndPasswordOrDuress = 253,
        [EnumMember]
        FingerAndRfidDuress = 254,
        [EnumMember]
        FingerAndRfidOrPassword = 255,
        [EnumMember]
        FingerAndRfidOrPasswordDuress = 256,
        [EnumMember]
        FingerCard = 257,
        [EnumMember]
        FingerCart = 258,
        [EnumMember]
        FingerCartWithCode = 259,
        [EnumMember]
        FingerDuressAndTerminalConfirmation = 260,
        [EnumMember]
        FingerFace = 261,
        [EnumMember]
        FingerFaceCard = 262,
        [EnumMember]
        FingerIDCardOrPassword = 263,
        [EnumMember]
        FingerInLearning = 264,
        [EnumMember]
        FingerOrFaceOrCardWithPassword = 265,
        [EnumMember]
        FingerOrRfidAndPassword = 266,
        [EnumMember]
        FingerOrRfidOrPasswordDuress = 267,
        [EnumMember]
        FingerOrRfidOrPasswordOrDuress = 268,
        [EnumMember]
        FingerPassword = 269,
        [EnumMember]
        FingerPrintFunctionFNOrIdOrInputID = 270,
        [EnumMember]
        FingerPrintFunctionFNOrIdOrInputIDOneTime = 271,
        [EnumMember]
        FingerPrintFunctionOneTimeOrFunctionIdJudg = 272,
        [EnumMember]
        FingerPrintFunctionOrId = 273,
        [EnumMember]
        FingerPrintFunctionOrIdOrFaceMask = 274,
        [EnumMember]
        FingerPrintFunctionOrIdOrInputIDOneTime = 275,
        [EnumMember]
        FingerPrintOrFaceMask = 276,
        [EnumMember]
        FingerPrintOrFaceMaskAndFingerprintFunctionOrIdOrInputId = 277,
        [EnumMember]
        FingerPrintOrFaceMaskAndInputIdAndFingerprintOrId = 278,
        [EnumMember]
        FingerPrintOrFaceMaskAndInputIdAndFingerprintOrIdOneTime = 279,
        [EnumMember]
        Fingerprint11 = 280,
        [EnumMember]
        Fingerprint11AndCard = 281,
        [EnumMember]
        Fingerprint11AndFingerprint11 = 282,
        [EnumMember]
        Fingerprint11AndPassword = 283,
        [EnumMember]
        Fingerprint11Or1NAndCard = 284,
        [EnumMember]
        Fingerprint11OrCard = 285,
        [EnumMember]
        Fingerprint11OrCardAnd1N = 286,
        [EnumMember]
        Fingerprint11OrCardAndFingerprint11 = 287,
        [EnumMember]
        Fingerprint11OrCardAndPassword = 288,
        [EnumMember]
        Fingerprint11OrCardOrFingerprint11AndPassword = 289,
        [EnumMember]
        Fingerprint11OrCardOrPassword = 290,
        [EnumMember]
        Fingerprint11OrFingerprint11 = 291,
        [EnumMember]
        Fingerprint11OrFingerprint11Or1N = 292,
        [EnumMember]
        Fingerprint11OrFingerprint11OrCard = 293,
        [EnumMember]
        Fingerprint11OrPassword = 294,
        [EnumMember]
        Fingerprint1N = 295,
        [EnumMember]
        Fingerprint1NAnd11 = 296,
        [EnumMember]
        Fingerprint1NAndCard = 297,
        [EnumMember]
        Fingerprint1NAndCardAnd11 = 298,
        [EnumMember]
        Fingerprint1NAndCardAndPassword = 299,
        [EnumMember]
        Fingerprint1NAndPassword = 300,
        [EnumMember]
        Fingerprint1NAndPasswordAnd11 = 301,
        [EnumMember]
        Fingerprint1NOrCard = 302,
        [EnumMember]
        Fingerprint1NOrFingerprint11 = 303,
        [EnumMember]
        Fingerprint1NOrPassword = 304,
        [EnumMember]
        FingerprintAndFingerprint = 305,
        [EnumMember]
        FingerprintAndFingerprintAndCard = 306,
        [EnumMember]
        FingerprintAndFingerprintOrProximity = 307,
        [EnumMember]
        FingerprintAndId = 308,
        [EnumMember]
        FingerprintCard = 309,
        [EnumMember]
        FingerprintCardWithCode = 310,
        [EnumMember]
        FingerprintOrCardWithCode = 311,
        [EnumMember]
        FingerprintOrCardWithoutCode = 312,
        [EnumMember]
        FingerprintOrId = 313,
        [EnumMember]
        FingerprintOrProximity_FingerprintAndCard = 314,
        [EnumMember]
        FingerprintOrProximity_FingerprintAndCardOrPassword = 315,
        [EnumMember]
        FingerprintOrProximity_FingerprintAndFingerprint = 316,
        [EnumMember]
        FingerprintOrProximity_FingerprintAndPassword = 317,
        [EnumMember]
        FingerprintOrProximity_FingerprintOrCard = 318,
        [EnumMember]
        FingerprintPassword = 319,
        [EnumMember]
        FingerprintPasswordWithCode = 320,
        [EnumMember]
        FingerprintThenCardOrFace = 321,
        [EnumMember]
        FingerprintWithCode = 322,
        [EnumMember]
        Fingerprint_And_Iris_Face = 323,
        [EnumMember]
        FpOrWT = 324,
        [EnumMember]
        Free = 325,
        [EnumMember]
        Hybrid = 326,
        [EnumMember]
        IdAndCard = 327,
        [EnumMember]
        IdAndCardOrBiometric = 328,
        [EnumMember]
        IdOnly = 329,
        [EnumMember]
        IdOrBiometric = 330,
        [EnumMember]
        IdentificationModeNone = 331,
        [EnumMember]
        IrisOrFingerprintOrCardOrPassword = 332,
        [EnumMember]
        IrisThenCardOrFingerprintOrPassword = 333,
        [EnumMember]
        IrisThenCardOrPassword = 334,
        [EnumMember]
        IrisThenFingerprintOrCard = 335,
        [EnumMember]
        IrisThenFingerprintOrPassword = 336,
        [EnumMember]
        Iris_Or_Card_And_Fingerprint_And_Face = 337,
        [EnumMember]
        Iris_Or_Password_And_Fingerprint_And_Face = 338,
        [EnumMember]
        Multi = 339,
        [EnumMember]
        NoIdentification = 340,
        [EnumMember]
        Nocard = 341,
        [EnumMember]
        None = 342,
        [EnumMember]
        Normal = 343,
        [EnumMember]
        NotAssignedOrFPOROrPasCardFPOR = 344,
        [EnumMember]
        NotAssignedPasFPCardOrFPPasCardFPOR = 345,
        [EnumMember]
        Nothing = 346,
        [EnumMember]
        OR = 347,
        [EnumMember]
        OneByOne = 348,
        [EnumMember]
        OneByOneWithCardOnOff = 349,
        [EnumMember]
        OneByOneWithCardOnOffOrBiometric = 350,
        [EnumMember]
        PalmVeinOrRf = 351,
        [EnumMember]
        PalmVeinOrRfOrPw = 352,
        [EnumMember]
        PasCard = 353,
        [EnumMember]
        PasCardFPCardOr = 354,
        [EnumMember]
        PasFP = 355,
        [EnumMember]
        PasFPCardFPOr = 356,
        [EnumMember]
        PasFPOrPasswordPasFPOR = 357,
        [EnumMember]
        PassCheck = 358,
        [EnumMember]
        PassiveID = 359,
        [EnumMember]
        PasswordAndFaceOrFingerprintOrCard = 360,
        [EnumMember]
        PasswordAndFingerprintOrCard = 361,
        [EnumMember]
        PasswordAndFingerprintOrCardAndPassword = 362,
        [EnumMember]
        PasswordAndFingerprintOrCardOrFace = 363,
        [EnumMember]
        PasswordCardFingerprint = 364,
        [EnumMember]
        PasswordCardWithCode = 365,
        [EnumMember]
        PasswordCardWithoutCode = 366,
        [EnumMember]
        PasswordFP = 367,
        [EnumMember]
        PasswordFPCard = 368,
        [EnumMember]
        PasswordFPCardPassword = 369,
        [EnumMember]
        PasswordFPORAndPasFPCardOR = 370,
        [EnumMember]
        PasswordFPOROrNotAssignedPasFPCardOR = 371,
        [EnumMember]
        PasswordFPOROrPasCardFPOR = 372,
        [EnumMember]
        PasswordFPOROrPasswordPasFPOR = 373,
        [EnumMember]
        PasswordFingerprint = 374,
        [EnumMember]
        PasswordFingerprintWithCode = 375,
        [EnumMember]
        PasswordFingerprintWithoutCode = 376,
        [EnumMember]
        PasswordInputID = 377,
        [EnumMember]
        PasswordOrCardWithCode = 378,
        [EnumMember]
        PasswordOrFingerCart = 379,
        [EnumMember]
        PasswordOrFingerCartWithCode = 380,
        [EnumMember]
        PasswordOrFingerprintWithCode = 381,
        [EnumMember]
        PasswordPasCard = 382,
        [EnumMember]
        PasswordPasFP = 383,
        [EnumMember]
        PasswordPasFPCardOrPasCardPasFPOR = 384,
        [EnumMember]
        PasswordTerminalID = 385,
        [EnumMember]
        Password_And_Face_OrCard = 386,
        [EnumMember]
        Password_And_Fingerprint_And_Face_Or_Card = 387,
        [EnumMember]
        Password_And_Fingerprint_And_Iris_And_Face = 388,
        [EnumMember]
        Password_And_Fingerprint_Or_Card_And_Password_And_Fingerprint_And = 389,
        [EnumMember]
        Password_And_Fingerprint_Or_Iris_ = 390,
        [EnumMember]
        Password_And_Iris_ANDFace = 391,
        [EnumMember]
        Password_Or_Fingerprint_Reset = 392,
        [EnumMember]
        QRCodeAndPw = 393,
        [EnumMember]
        QROnly = 394,
        [EnumMember]
        Repeater = 395,
        [EnumMember]
        RfIDorFingerInLearning = 396,
        [EnumMember]
        RfOrCardEncrpted = 397,
        [EnumMember]
        RfOrPwOrQRCode = 398,
        [EnumMember]
        RfidDuressAndTerminalConfirmation = 399,
        [EnumMember]
        RfidOrFingerDuress = 400,
        [EnumMember]
        SecureModeAuth = 401,
        [EnumMember]
        Special = 402,
        [EnumMember]
        Thermograghy = 403,
        [EnumMember]
        ThisDeviceIsAuxiliaryDevice = 404,
        [EnumMember]
        ThreeLevel = 405,
        [EnumMember]
        ThreeLevelExcept1NToNAuthentication = 406,
        [EnumMember]
        ThreeLevelOrBiometric = 407,
        [EnumMember]
        Undefined = 408,
        [EnumMember]
        Unknow = 409,
        [EnumMember]
        WalkThroue = 410,
        [EnumMember]
        WalkThroueOrFP = 411,
        [EnumMember]
        WalkThroueOrFaceOrPw = 412,
        [EnumMember]
        WalkThroueOrPw = 413,
        [EnumMember]
        WalkThroueOrRF = 414,
        [EnumMember]
        FaceOrCardOrFingerprint = 415,
        [EnumMember]
        FaceOrCardOrPassword = 416,
        [EnumMember]
        FaceOrFingerprintOrPassword = 417,
        [EnumMember]
        FaceOrRF = 418,
        [EnumMember]
        FaceThenCardThenFingerprint = 419,
        [EnumMember]
        FingerAndRfid = 420,
        [EnumMember]
        FingerOrCardOrPassword = 421,
        [EnumMember]
        FingerOrRfid = 422,
        [EnumMember]
        FingerOrRfidOrPassword = 423,
        [EnumMember]
        FingerPrintOrFace = 424,
        [EnumMember]
        FingerprintOrCard = 425,
        [EnumMember]
        FingerprintOrCardOrFace = 426,
        [EnumMember]
        FingerprintOrPassword = 427,
        [EnumMember]
        FingerprintOrPasswordOrFace = 428,
        [EnumMember]
        FingerprintThenCard = 429,
        [EnumMember]
        FingerprintThenCardThenFace = 430,
        [EnumMember]
        PassOrFinger = 431,
        [EnumMember]
        PasswordOrCard = 432,
        [EnumMember]
        PasswordThenCard = 433,
        [EnumMember]
        PasswordThenFingerprint = 434,
        [EnumMember]
        RfidOrPassword = 435,
        // Modes the service (021) maps to flags of their own, apart from the look-alike names.
        [EnumMember]
        Card_And_Password_And_Face_And = 436,
        /// <summary>
        /// The four members 436 to 439 sit beside the aliases Card_And_Password_And_Face (25),
        /// FaceAndCard (11), Password_And_Fingerprint_And_Face (27) and
        /// Card_And_Fingerprint_And_Face (32). A trailing _And or a reversed word order here means
        /// a different number.
        /// </summary>
        [EnumMember]
        Face_And_Card = 437,
        [EnumMember]
        Password_And_Fingerprint_And_Face_And = 438,
        [EnumMember]
        Card_And_Fingerprint_And_Face_And = 439,
        /// <summary>
        /// None of the names from here to the end carry [EnumMember]. The compiler gives each the
        /// number of the member it names, and Enum.Parse and Enum.IsDefined accept them by name.
        /// The serializer, however, writes the value under the attributed name and accepts only
        /// attributed names when reading, so Pin is sent as Password.
        /// </summary>
        NONE = Unknown,
        CardOnly = Card,
        Card_And = Card,
        Card_Only = Card,
        IDCard = Card,
        IDCardOnly = Card,
        OnlyCard = Card,
        RF = Card,
        OnlyPassword = Password,
        Pass = Password,
        PasswordOnly = Password,
        Password_And = Password,
        Password_Only = Password,
        Pin = Password,
        FP = Fingerprint,
        FPOnly = Fingerprint,
        Finder = Fingerprint,
        Finger = Fingerprint,
        FingerPrint = Fingerprint,
        Fingerprint_And = Fingerprint,
        Fingerprint_And___ = Fingerprint,
        Fingerprint_Only = Fingerprint,
        FpOnly = Fingerprint,
        OnlyFingerprint = Fingerprint,
        Template = Fingerprint,
        FaceOnly = Face,
        Facial = Face,
        OnlyFace = Face,
        Card_Or_Password = CardOrPassword,
        IDCardOrPassword = CardOrPassword,
        PassOrCard = CardOrPassword,
        CardOrFinger = CardOrFingerprint,
        CardOrFp = CardOrFingerprint,
        Card_Or_Fingerprint = CardOrFingerprint,
        FingerOrCard = CardOrFingerprint,
        FingerprintOrProximity = CardOrFingerprint,
        Fingerprint_Or_Card = CardOrFingerprint,
        FpOrRf = CardOrFingerprint,
        Card_Or_Face = CardOrFace,
        FaceOrCard = CardOrFace,
        CardAndPIN = CardAndPassword,
        CardThenPassword = CardAndPassword,
        Card_And_Password = CardAndPassword,
        Card_And_Password_And___ = CardAndPassword,
        Card_And_Password___And = CardAndPassword,
        PasswordAndCard = CardAndPassword,
        RfAndPw = CardAndPassword,
        RfidAndPassword = CardAndPassword,
        CardAndFinger = CardAndFingerprint,
        CardThenFingerprint = CardAndFingerprint,
        Card_And_Fingerprint = CardAndFingerprint,
        Card_And_Fingerprint_And = CardAndFingerprint,
        FPAndCard = CardAndFingerprint,
        FingerAndCard = CardAndFingerprint,
        FingerPrintAndCard = CardAndFingerprint,
        FingerprintAndCard = CardAndFingerprint,
        Fingerprint_And_Card = CardAndFingerprint,
        FpAndCard = CardAndFingerprint,
        FpAndRf = CardAndFingerprint,
        CardThenFace = CardAndFace,
        Card_And_Face = CardAndFace,
        FaceAndCard = CardAndFace,
        FingerOrPassword = PasswordOrFingerprint,
        FingerPrintORPass = PasswordOrFingerprint,
        Fingerprint_Or_Password = PasswordOrFingerprint,
        FpOrPw = PasswordOrFingerprint,
        PasswordOrTemplate = PasswordOrFingerprint,
        Password_Or_Fingerprint = PasswordOrFingerprint,
        TemplateOrPassword = PasswordOrFingerprint,
        FaceOrPW = PasswordOrFace,
        Password_Or_Face = PasswordOrFace,
        FPAndPassword = PasswordAndFingerprint,
        FinderAndPassword = PasswordAndFingerprint,
        FingerAndPassword = PasswordAndFingerprint,
        FingerPrintAndPassword = PasswordAndFingerprint,
        FingerprintThenPassword = PasswordAndFingerprint,
        Fingerprint_And_Password = PasswordAndFingerprint,
        Fingerprint_And_Password_And = PasswordAndFingerprint,
        FpAndPw = PasswordAndFingerprint,
        PasswordAndFinger = PasswordAndFingerprint,
        PasswordAndTemplate = PasswordAndFingerprint,
        Password_And_Fingerprint = PasswordAndFingerprint,
        FaceAndPw = PasswordAndFace,
        PasswordThenFace = PasswordAndFace,
        Password_And_Face = PasswordAndFace,
        FaceOrFP = FingerprintOrFace,
        FingerOrFace = FingerprintOrFace,
        Fingerprint_Or_Face = FingerprintOrFace,
        FinderAndFace = FingerprintAndFace,
        FingerAndFace = FingerprintAndFace,
        FingerprintThenFace = FingerprintAndFace,
        Fingerprint_And_Face = FingerprintAndFace,
        CardOrFingerOrPassword = CardOrPasswordOrFingerprint,
        CardOrFingerPrintOrPassword = CardOrPasswordOrFingerprint,
        CardOrFingerprintOrPassword = CardOrPasswordOrFingerprint,
        Card_Or_Password_Or_Fingerprint = CardOrPasswordOrFingerprint,
        FPOrCardOrPassword = CardOrPasswordOrFingerprint,
        FinderOrCardOrPassword = CardOrPasswordOrFingerprint,
        FpOrRfOrPw = CardOrPasswordOrFingerprint,
        Password_Or_Fingerprint_Or_Card = CardOrPasswordOrFingerprint,
        Card_And_Password_Or_Fingerprint = CardAndPasswordOrFingerprint,
        RfAndPwOrFp = CardAndPasswordOrFingerprint,
        CardAndFingerAndPassword = CardAndPasswordAndFingerprint,
        CardAndPasswordAndFinger = CardAndPasswordAndFingerprint,
        Card_And_Fingerprint_And_Password = CardAndPasswordAndFingerprint,
        Card_And_Fingerprint_And_Password_And___ = CardAndPasswordAndFingerprint,
        Card_And_Password_And_Fingerprint = CardAndPasswordAndFingerprint,
        Card_And_Password_And_Fingerprint_And = CardAndPasswordAndFingerprint,
        FPAndCardAndPassword = CardAndPasswordAndFingerprint,
        /// <summary>
        /// Names built from Rfid map onto Card members in this tail, here 20. Yet FingerAndRfid
        /// (420) and FingerOrRfid (422) are attributed on their own, so code that maps device modes
        /// must not assume that Rfid names and Card names share values.
        /// </summary>
        FingerAndRfidAndPassword = CardAndPasswordAndFingerprint,
        FingerPrintAndCardAndPassword = CardAndPasswordAndFingerprint,
        FpAndPwAndRF = CardAndPasswordAndFingerprint,
        Card_Or_Password_And_Fingerprint = CardOrPasswordAndFingerprint,
        Card_Or_Password_And_Fingerprint_And = CardOrPasswordAndFingerprint,
        FaceOrPwOrRf = CardOrPasswordOrFace,
        CardThenPasswordOrFace = CardAndPasswordOrFace,
        Card_And_Password_And_Face = CardAndPasswordAndFace,
        Fingerprint_Or_Face_Or_Password = PasswordOrFingerprintOrFace,
        PasswordAndFingerAndFace = PasswordAndFingerprintAndFace,
        Password_And_Fingerprint_And_Face = PasswordAndFingerprintAndFace,
        PasswordThenFingerprintOrFace = PasswordAndFingerprintOrFace,
        Password_And_Fingerprint_OrFace = PasswordAndFingerprintOrFace,
        Password_And_Face_OrFingerprint = PasswordAndFaceOrFingerprint,
        Card_Or_Fingerprint_Or_Face = CardOrFingerprintOrFace,
        FaceOrFpOrRf = CardOrFingerprintOrFace,
        FinderOrCardOrFace = CardOrFingerprintOrFace,
        CardThenFingerprintOrFace = CardAndFingerprintOrFace,
        Card_And_Fingerprint_OrFace = CardAndFingerprintOrFace,
        CardAndFingerAndFace = CardAndFingerprintAndFace,
        CardThenFingerprintThenFace = CardAndFingerprintAndFace,
        Card_And_Fingerprint_And_Face = CardAndFingerprintAndFace,
        CardOrFingerprintOrPasswordOrFace = CardOrPasswordOrFingerprintOrFace,
        Card_Or_Password_Or_Fingerprint_Or_Face = CardOrPasswordOrFingerprintOrFace,
        FinderOrCardOrFaceOrPassword = CardOrPasswordOrFingerprintOrFace,
        CardAndPasswordAndFingerAndFace = CardAndPasswordAndFingerprintAndFace,
        Card_And_Password_And_Fingerprint_And_Face = CardAndPasswordAndFingerprintAndFace,
        Card_And_Fingerprint_Or_Card_And_Password = CardAndFingerprintOrCardAndPassword,
        IrisThenPassword = IrisAndPassword,
        Password_And_Iris = IrisAndPassword,
        Card_And_Iris = IrisAndCard,
        IrisThenCard = IrisAndCard,
        Fingerprint_And_Iris_ = IrisAndFingerprint,
        IrisThenFingerprint = IrisAndFingerprint,
        Password_And_Fingerprint_And_Iris_ = IrisAndFingerprintAndPassword,
        Card_And_Fingerprint_And_Iris_ = IrisAndFingerprintAndCard,
        Card_And_Password_And_Iris_ = IrisAndPasswordAndCard,
        Password_Or_Iris = IrisOrPassword,
        Card_Or_Iris = IrisOrCard,
        Fingerprint_Or_Iris_ = IrisOrFingerprint,
        IrisOrCardOrPassword = IrisOrPasswordOrCard,
        Face_Or_Iris = IrisOrFace,
        Iris_Or_Password_And_Face = IrisOrPasswordAndFace,
        Iris_Or_Card_And_Face = IrisOrCardAndFace,
        Iris_Or_Fingerprint_And_Face = IrisOrFingerprintAndFace,
        /// <summary>
        /// These last aliases point at the later range, 255, 266, 361 and 362, rather than the
        /// first 67. Each target is an attributed member, so every alias value in this enum has a
        /// name on the wire.
        /// </summary>
        FpAndRfOrPw = FingerAndRfidOrPassword,
        TemplateAndCardOrPassword = FingerAndRfidOrPassword,
        FpOrRfAndPw = FingerOrRfidAndPassword,
        Password_And_Fingerprint_OrCard = PasswordAndFingerprintOrCard,
        /// <summary>
        /// An alias naming another alias would also compile, because the compiler resolves every
        /// alias to a number. What decides the wire name is only which attributed member holds that
        /// number.
        /// </summary>
        Password_And_Fingerprint_Or_Card_And_Password = PasswordAndFingerprintOrCardAndPassword,
    }

    /// <summary>
    /// Custom is 0 and is therefore the value of an unset TrafficType field.
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/deviceconsole/clientsocket/entities")]
    public enum TrafficType
    {
        /// <summary>
        /// Because 0 is a member, a TrafficType field that was never set serializes as Custom
        /// without error, unlike the enums here that start at 1. NotSet and Free are the same 0 in
        /// code.
        /// </summary>
        [EnumMember]
        Custom = 0,
        // The names 102 gives the unset value.
        NotSet = Custom,
        Free = Custom,
        /// <summary>
        /// General has the aliases Normal, Other, Passage and Unknown, so TrafficType.Unknown is 1,
        /// not the unset 0. A check for "no type given" must compare against Custom.
        /// </summary>
        [EnumMember]
        General = 1,
        /// <summary>
        /// Enter takes CheckIn, In, IN, LogIn, Entrance and Start, and Exit takes CheckOut, Out,
        /// OUT, LogOut and Leave. CheckInOut (14), MealCheckIn (27) and MealCheckOut (28) are
        /// members of their own and are not matched by a test for Enter or Exit.
        /// </summary>
        [EnumMember]
        Enter = 2,
        [EnumMember]
        Exit = 3,
        /// <summary>
        /// MissionOutOrIn is an alias of Mission, so one value, 4, covers both directions, and the
        /// direction cannot be recovered from the traffic type alone.
        /// </summary>
        [EnumMember]
        Mission = 4,
        [EnumMember]
        Vacation = 5,
        [EnumMember]
        ServiceDelay = 6,
        [EnumMember]
        OrganizationDelay = 7,

        // Members the service, the console and the plug-ins use; names of one meaning share one value.
        [EnumMember]
        Access = 8,
        /// <summary>
        /// Members 8 to 38 are numbered in ordinal order of their names. A new one takes 39
        /// wherever it is written, because only its number reaches the other side.
        /// </summary>
        [EnumMember]
        AfterHour = 9,
        /// <summary>
        /// BreakStart, BreakExit and BreakCheckOut alias Break (10), but BreakEnd (11) and
        /// OverBreak (31) are distinct. The start and end of a break are therefore told apart only
        /// by 10 versus 11.
        /// </summary>
        [EnumMember]
        Break = 10,
        [EnumMember]
        BreakEnd = 11,
        [EnumMember]
        CafeteriaOrder = 12,
        /// <summary>
        /// TrafficType.Card (13), Face (20), Finger (22) and Password (32) share names with
        /// IdentificationType members but not numbers, since IdentificationType.Card is 2. Casting
        /// one enum to the other through int mixes meanings.
        /// </summary>
        [EnumMember]
        Card = 13,
        [EnumMember]
        CheckInOut = 14,
        [EnumMember]
        CustomAttendance = 15,
        [EnumMember]
        CustomCustomTraffic = 16,
        /// <summary>
        /// OverworkEnd is an alias of EndOvertime (17), and Overtime and OverworkStart alias
        /// StartOvertime (35). WorkOT (38) and HomeOT (25) stay separate values.
        /// </summary>
        [EnumMember]
        EndOvertime = 17,
        [EnumMember]
        ExtraFunctionKey = 18,
        [EnumMember]
        ExtraFunctionKeyOut = 19,
        [EnumMember]
        Face = 20,
        [EnumMember]
        Failure = 21,
        [EnumMember]
        Finger = 22,
        [EnumMember]
        ForceRandomEnter = 23,
        [EnumMember]
        FreeEnter = 24,
        [EnumMember]
        HomeOT = 25,
        [EnumMember]
        Meal = 26,
        [EnumMember]
        MealCheckIn = 27,
        [EnumMember]
        MealCheckOut = 28,
        [EnumMember]
        MealToPay = 29,
        [EnumMember]
        Order = 30,
        [EnumMember]
        OverBreak = 31,
        [EnumMember]
        Password = 32,
        [EnumMember]
        RetrunFromRepair = 33,
        [EnumMember]
        SendToRepair = 34,
        [EnumMember]
        StartOvertime = 35,
        [EnumMember]
        VerifyConfirmation = 36,
        [EnumMember]
        Work = 37,
        [EnumMember]
        WorkOT = 38,
        /// <summary>
        /// These aliases lack [EnumMember], so a TrafficType read from the service arrives under an
        /// attributed name such as General or Enter. The alias names exist only in code and in
        /// Enum.Parse.
        /// </summary>
        Normal = General,
        Other = General,
        Passage = General,
        Unknown = General,
        CheckIn = Enter,
        Entrance = Enter,
        IN = Enter,
        In = Enter,
        In_Move = Enter,
        LogIn = Enter,
        Start = Enter,
        CheckOut = Exit,
        Leave = Exit,
        LogOut = Exit,
        OUT = Exit,
        Out = Exit,
        MissionOutOrIn = Mission,
        BreakCheckOut = Break,
        BreakExit = Break,
        BreakStart = Break,
        OverworkEnd = EndOvertime,
        Overtime = StartOvertime,
        OverworkStart = StartOvertime,
    }

    /// <summary>
    /// Language codes with explicit numbers 0 to 19, without gaps, where Unknown is 0 and so the
    /// value of a field that was never set. The order is not strictly alphabetical, with Pashtu (5)
    /// between Danish and English, so a new language takes 20 rather than a slot chosen by name.
    /// </summary>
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

    /// <summary>
    /// Traffic download selections numbered from 1, with no member for 0. A field left unset
    /// therefore holds a value the serializer rejects, and callers must choose a member before
    /// sending.
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/deviceconsole/clientsocket/entities")]
    public enum TrafficDownloadType
    {
        /// <summary>
        /// Both is an alias of All (1), New carries NewEvent, NewLog and Real (2), and Reported
        /// equals Old (3). First (4) and Last (5) are separate values, and SuccessFull (12) is the
        /// highest, so a new member takes 13.
        /// </summary>
        [EnumMember]
        All = 1,
        [EnumMember]
        New = 2,
        [EnumMember]
        Old = 3,

        // Members the service, the console and the plug-ins use; names of one meaning share one value.
        [EnumMember]
        First = 4,
        [EnumMember]
        Last = 5,
        [EnumMember]
        Authentication = 6,
        [EnumMember]
        Card = 7,
        [EnumMember]
        Check = 8,
        [EnumMember]
        Custom = 9,
        [EnumMember]
        Finger = 10,
        [EnumMember]
        Snapshot = 11,
        [EnumMember]
        SuccessFull = 12,
        Both = All,
        NewEvent = New,
        NewLog = New,
        Real = New,
        Reported = Old,
    }

    /// <summary>
    /// Bool is 0, so a setting whose type was never assigned reads as Bool rather than as None (4).
    /// Code that must detect a missing type cannot rely on the default value.
    /// </summary>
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
        /// <summary>
        /// None is 4, between List and RadioButton. RadioButton (5) has no alias, while Boolean,
        /// Numeric, Text, Choose and ComboBox alias the first four.
        /// </summary>
        [EnumMember]
        None = 4,

        // Members the service, the console and the plug-ins use; names of one meaning share one value.
        [EnumMember]
        RadioButton = 5,
        Boolean = Bool,
        Numeric = Number,
        Text = String,
        Choose = List,
        ComboBox = List,
    }

    /// <summary>
    /// Success is 0 and therefore the value of a field that was never set, so a result that was
    /// never assigned cannot be told apart from success. None (4) is a separate value.
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/deviceconsole/clientsocket/entities")]
    public enum UpdateResult
    {
        [EnumMember]
        Success = 0,
        /// <summary>
        /// Add aliases AddToDevice (1), Delete and DeleteFromDevice alias RemoveFromDevice (2), and
        /// Update and UpdateDevice alias Overwrite (3). The serializer writes all of them under the
        /// attributed names.
        /// </summary>
        [EnumMember]
        AddToDevice = 1,
        [EnumMember]
        RemoveFromDevice = 2,
        [EnumMember]
        Overwrite = 3,

        // Members the service, the console and the plug-ins use; names of one meaning share one value.
        [EnumMember]
        None = 4,
        Add = AddToDevice,
        Delete = RemoveFromDevice,
        DeleteFromDevice = RemoveFromDevice,
        Update = Overwrite,
        UpdateDevice = Overwrite,
    }

    /// <summary>
    /// The byte base type caps result codes at 255; the list currently runs 0 to 39.
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/deviceconsole/clientsocket/entities")]
    public enum Result : byte
    {
        /// <summary>
        /// Only Succeed and the members from Timeout on have explicit numbers. InternalError
        /// through DeviceAlreadyExist get 1 to 31 by counting on from 0, so inserting a member
        /// inside that run shifts every later one: a new member after Succeed would make
        /// InternalError 2 and DeviceAlreadyExist 32, the same value as Timeout.
        /// </summary>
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
        /// <summary>
        /// InvalidToken is 8 and ExpiredError 9 by counting. NotLoggedIn and TokenTimeoutNotExist
        /// alias 8, TokenExpired aliases 9, and AlreadyLoggedIn (27) is its own member.
        /// </summary>
        [EnumMember]
        InvalidToken,
        [EnumMember]
        ExpiredError,
        [EnumMember]
        AccessDenied,
        /// <summary>
        /// Result.Unknown, UnknownError and UnkownError alias this value, 11, not 0 or
        /// InternalError (1). Error, Exception and GeneralError alias InternalError instead.
        /// </summary>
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
        /// <summary>
        /// InvalidParameters is an alias of InvalidData (18), while InvalidParameter is the
        /// separate member 39. The two names differ by one letter and by value.
        /// </summary>
        [EnumMember]
        InvalidData,
        [EnumMember]
        InactiveService,
        [EnumMember]
        UserLocked,
        /// <summary>
        /// Failed (21) gathers the CannotX aliases, and IncompleteOperation (22) gathers
        /// PartialResult and SomeRecordsNotUpdated. A partial outcome therefore reads neither as
        /// Succeed nor as Failed.
        /// </summary>
        [EnumMember]
        Failed,
        [EnumMember]
        IncompleteOperation,
        [EnumMember]
        TooManyRecords,
        /// <summary>
        /// DuplicateParameter (24) is not AlreadyExists (4), to which Duplicate, DuplicateData and
        /// DuplicateName are aliases.
        /// </summary>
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
        /// <summary>
        /// DeviceAlreadyExist (31) is separate from AlreadyExists (4). DeviceExists and
        /// DeviceNameDuplicate alias 31, while AlreadyExist without the final s aliases 4.
        /// </summary>
        [EnumMember]
        DeviceAlreadyExist,

        // Members the service, the console and the plug-ins use; names of one meaning share one value.
        [EnumMember]
        Timeout = 32,
        /// <summary>
        /// The explicit numbers from Timeout (32) on continue exactly where the implicit run ends.
        /// Cancel is 33, and CancelTask is its alias.
        /// </summary>
        [EnumMember]
        Cancel = 33,
        [EnumMember]
        NeedToFormat = 34,
        [EnumMember]
        InProgress = 35,
        [EnumMember]
        Retry = 36,
        [EnumMember]
        Command = 37,
        [EnumMember]
        Waring = 38,
        /// <summary>
        /// This is the highest value. The byte base type allows new members up to 255, and a member
        /// that would take 256, explicitly or by counting, fails to compile.
        /// </summary>
        [EnumMember]
        InvalidParameter = 39,
        /// <summary>
        /// Every name from here to the end is an alias without [EnumMember], so it goes out on the
        /// wire as its target. For example, OK, Done and Success are all sent as Succeed, and
        /// Result.Normal equals 0.
        /// </summary>
        Accept = Succeed,
        Correct = Succeed,
        DONE = Succeed,
        DataFetched = Succeed,
        DataReceive = Succeed,
        Done = Succeed,
        Normal = Succeed,
        OK = Succeed,
        Ok = Succeed,
        OperationDone = Succeed,
        RecordSaveSuccessfully = Succeed,
        Succeeded = Succeed,
        Success = Succeed,
        SuccessEnd = Succeed,
        Successful = Succeed,
        Successfull = Succeed,
        Sucess = Succeed,
        CheckAccessLevelIfAuthExeption = InternalError,
        Error = InternalError,
        ErrorInServer = InternalError,
        Exception = InternalError,
        GeneralError = InternalError,
        GiveException = InternalError,
        InternalServerError = InternalError,
        DontSupportMultiDevices = NotSupported,
        NotImplemented = NotSupported,
        NotSupport = NotSupported,
        UnSupported = NotSupported,
        Unsuported = NotSupported,
        Unsupported = NotSupported,
        ConnectionError = ConnectinonError,
        ConnectionFail = ConnectinonError,
        ConnectionFailed = ConnectinonError,
        ConnectionToServerFail = ConnectinonError,
        DeviceConnectoinError = ConnectinonError,
        FailureUnReachableDevice = ConnectinonError,
        IoEsspection = ConnectinonError,
        LostConnection = ConnectinonError,
        NeedReconnect = ConnectinonError,
        NoChannel = ConnectinonError,
        NoConnection = ConnectinonError,
        AlreadyExist = AlreadyExists,
        AlreadyExistEmpCode = AlreadyExists,
        Duplicate = AlreadyExists,
        DuplicateAccess = AlreadyExists,
        DuplicateCode = AlreadyExists,
        DuplicateData = AlreadyExists,
        DuplicateItem = AlreadyExists,
        DuplicateName = AlreadyExists,
        DuplicatedData = AlreadyExists,
        EmployeeCodeDuplicate = AlreadyExists,
        EmployeeCodeIsUsedBefore = AlreadyExists,
        RecordDoesNotAddBecauseOfDuplication = AlreadyExists,
        DeviceDisconnected = DeviceNotConnected,
        DeviceNotReady = DeviceNotConnected,
        DeviceOffline = DeviceNotConnected,
        NotAvailable = DeviceNotConnected,
        PlugInIsConnectedOffline = DeviceNotConnected,
        Full = DeviceFull,
        FullSpace = DeviceFull,
        CannotAccessSqlServerDbConnection = DatabaseError,
        CannotConnectToDatabase = DatabaseError,
        DBOperationError = DatabaseError,
        DataBaseConnectionError = DatabaseError,
        DataBaseConnectionFail = DatabaseError,
        DataBaseProccessError = DatabaseError,
        DatabaseConnectionError = DatabaseError,
        DatabaseDown = DatabaseError,
        DatabaseFailed = DatabaseError,
        DatabaseNotConnected = DatabaseError,
        FailedDBAccess = DatabaseError,
        InvalidDatabase = DatabaseError,
        OpenConnectionFailed = DatabaseError,
        SQLServerConactionFail = DatabaseError,
        SQLServerConnectionTimeout = DatabaseError,
        ServerSqlCommand = DatabaseError,
        SqlError = DatabaseError,
        /// <summary>
        /// Being logged out and a missing token share InvalidToken (8), so a caller cannot separate
        /// the two from the Result alone.
        /// </summary>
        NotLoggedIn = InvalidToken,
        TokenTimeoutNotExist = InvalidToken,
        TokenExpired = ExpiredError,
        AccessDenyToDivice = AccessDenied,
        AccessError = AccessDenied,
        AccessUserToEmployeeNotAllowed = AccessDenied,
        DeviceAccess = AccessDenied,
        DeviceAccessDenied = AccessDenied,
        GroupAccessDenied = AccessDenied,
        HasNoDeviceAccess = AccessDenied,
        HasNotAccess = AccessDenied,
        MissingAccessGroup = AccessDenied,
        NoAccess = AccessDenied,
        NotEnoughPrivileges = AccessDenied,
        NotPermitted = AccessDenied,
        PermissionDenied = AccessDenied,
        Unauthorized = AccessDenied,
        UserDeviceDenied = AccessDenied,
        UserHasNoAcceptToDevice = AccessDenied,
        UserSignatureNotValidForThisCategory = AccessDenied,
        DeviceError = DeviceServiceUnkonownError,
        DeviceRequstError = DeviceServiceUnkonownError,
        HardwareMay = DeviceServiceUnkonownError,
        IODevice = DeviceServiceUnkonownError,
        SourceError = DeviceServiceUnkonownError,
        UnkhownError = DeviceServiceUnkonownError,
        Unknown = DeviceServiceUnkonownError,
        UnknownError = DeviceServiceUnkonownError,
        UnkownError = DeviceServiceUnkonownError,
        IncorrectService = NoHandler,
        OnGetEventNull = NoHandler,
        ChangedRecord = InconsistencyUpdate,
        ConcurrencyError = InconsistencyUpdate,
        RowVersionError = InconsistencyUpdate,
        UpdateConflict = InconsistencyUpdate,
        Object4Usage = InUse,
        PortInUseException = InUse,
        Incorrect = WrongUserNameOrPassword,
        NameOrPassIncorrect = WrongUserNameOrPassword,
        WrongUsernameOrPassword = WrongUserNameOrPassword,
        AlreadyDeleted = NotFoundOrRemoved,
        DeviceDeleted = NotFoundOrRemoved,
        DeviceIDNotFound = NotFoundOrRemoved,
        DeviceIsNotExist = NotFoundOrRemoved,
        DeviceNotExist = NotFoundOrRemoved,
        DeviceNotFind = NotFoundOrRemoved,
        DeviceNotFound = NotFoundOrRemoved,
        EmployeeNotFound = NotFoundOrRemoved,
        ParentMissing = NotFoundOrRemoved,
        RecordNotFound = NotFoundOrRemoved,
        SettingNotFound = NotFoundOrRemoved,
        BadIdentification = InvalidData,
        CorruptedFile = InvalidData,
        DeviceInvalidConnetionValue = InvalidData,
        ErrorValueSetting = InvalidData,
        InvaildSetting = InvalidData,
        InvalidDevice = InvalidData,
        InvalidDeviceParameters = InvalidData,
        InvalidFirmWarePart = InvalidData,
        InvalidIdentificationInfo = InvalidData,
        InvalidParameters = InvalidData,
        InvalidPath = InvalidData,
        InvalidPlugInKey = InvalidData,
        InvalidScheduling = InvalidData,
        WrongShift = InvalidData,
        AccountLocked = UserLocked,
        IsLocked = UserLocked,
        CannotAppendFirmware = Failed,
        CannotChange = Failed,
        CannotExecuteDeviceSettings = Failed,
        CannotLoadDevices = Failed,
        CannotLoadPlugIn = Failed,
        CannotOverwriteDevice = Failed,
        CannotReadDeviceSettings = Failed,
        CannotReadFromCard = Failed,
        CannotReadTraffics = Failed,
        CannotUpdateDevice = Failed,
        CannotWriteToCard = Failed,
        ChangeEmployeeCodeFailed = Failed,
        CouldNotSendNextFirmware = Failed,
        ErrorInLoadPlugIn = Failed,
        Fail = Failed,
        Faild = Failed,
        FailureInOperation = Failed,
        NotOperated = Failed,
        OperationFailed = Failed,
        SerializeFailed = Failed,
        SetEmployeeFailed = Failed,
        Unsuccess = Failed,
        PartialResult = IncompleteOperation,
        SomeRecordsNotUpdated = IncompleteOperation,
        MaxResult = TooManyRecords,
        TooManyData = TooManyRecords,
        GroupError = InvalidOperation,
        InvalidActionRequest = InvalidOperation,
        IsolationViolation = InvalidOperation,
        NotResetReaderForJob = InvalidOperation,
        IsNotActive = UserIsNotActive,
        Busy = DeviceBusy,
        DeviceIsBusy = DeviceBusy,
        SocketOperatinProcessing = DeviceBusy,
        CannotDecryptLicense = LicenseLimitation,
        DecryptLicense = LicenseLimitation,
        LicenseProblem = LicenseLimitation,
        LimitationFull = LicenseLimitation,
        IsInitializing = InitializingService,
        DeviceExists = DeviceAlreadyExist,
        DeviceNameDuplicate = DeviceAlreadyExist,
        /// <summary>
        /// TimeOut differs from Timeout only in case and, like IoTimeOut and APIReadTimeOut, equals
        /// 32.
        /// </summary>
        APIReadTimeOut = Timeout,
        IoTimeOut = Timeout,
        TimeOut = Timeout,
        /// <summary>
        /// CancelTask is the last alias. Like the rest, it resolves at compile time to the number
        /// of the member it names, here 33.
        /// </summary>
        CancelTask = Cancel,
    }
}
