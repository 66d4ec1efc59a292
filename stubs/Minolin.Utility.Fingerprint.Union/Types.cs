// Stand-in for the data types of the Virdi UNION (UCSAPI) wrapper: the callback event kinds,
// the structures the native server hands to the callback and the replies sent to terminals.
// Only the members the plug-ins use are present.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Minolin.Utility.Fingerprint.Union
{
    public enum UnisError
    {
        RET_SUCCESS = 0,
        RET_ERROR = 1,
        RET_USER_EXIST = 2,
        RET_USER_NOT_FOUND = 3,
    }

    public enum CallbackEventType
    {
        CT_MESSAGE,
        CT_CLOSE,
        CT_RCVDATA,
        CT_DOOR_CONFIRM_SWITCH,
        CT_VERIFY,
        CT_3PF_SENSOR,
        CT_GET_QUE_COUNT,
        CT_MSG_ALIVE,
        CT_OPTION,
        CT_DOOR_SENSOR,
        CT_DOOR_SWITCH,
        CT_AUTO_SN,
        CT_GET_TERMINAL_IP,
        CT_RCVFDATA,
        CT_SENDDATA_RESULT,
        CT_TELNET_RDDATA,
        CT_TELNET_CONN_RESPONST,
        /// <summary>The terminal's answer to a user added or deleted; wparam holds the UnisError.</summary>
        User,
        ModifiedUserData = User,
        AddUserToTerminalE = User,
        DeleteUser,
        /// <summary>A punch on the terminal; lparam holds the AccessLog.</summary>
        RealTimeAccessLog,
    }

    /// <summary>What a user record holds on the terminal; names of one meaning share one value.</summary>
    [Flags]
    public enum UserProperty : uint
    {
        Normal_User = 0,
        Normal = 0,
        Password = 1,
        HavePW = Password,
        Card = 2,
        HaveCard = Card,
        Fingerprint = 4,
        HaveFP = Fingerprint,
        HaveFace = 8,
        WalkThrough = HaveFace,
        Administrator = 16,
        Admin = Administrator,
        AdminUsr = Administrator,
        AccessGroup = 32,
        IrisOnly = 64,
        DisplayableWithoutID = 128,
        IsFaceWalkThroueUser = 256,
    }

    [Flags]
    public enum UserPropertyEx : uint
    {
        None = 0,
        HideName = 1,
        IrisOnly = 2,
        IsFaceWalkThroueUser = 4,
    }

    public enum AccessFlag : uint
    {
        None = 0,
        High = 1,
        WalkThrough = 2,
        EnrollIris = 3,
    }

    public enum WalkThroughType : uint
    {
        None = 0,
    }

    /// <summary>How a user proves identity on the terminal; each name is its own mode.</summary>
    public enum AuthType : uint
    {
        None = 0,
        Card = 1,
        CardAndFaceOrFp = 2,
        CardAndFaceOrPw = 3,
        CardAndFp = 4,
        CardAndPw = 5,
        CardOrFingerprint = 6,
        CardOrFpOrFace = 7,
        CardOrPassword = 8,
        CardOrPwOrFp = 9,
        CardOrPwOrQr = 10,
        CardPwAndFp = 11,
        CardThenPassword = 12,
        CardWithFPOrPasswordWithFP = 13,
        Card_Or_Fingerprint = 14,
        CardandFP = 15,
        CardandPassword = 16,
        FP = 17,
        FaceAndCard = 18,
        FaceAndFpOrCard = 19,
        FaceOrCardOrPw = 20,
        FingerPrint = 21,
        FingerPrintOrFace = 22,
        Fingerprint = 23,
        FingerprintOrCard = 24,
        FingerprintOrCardOrPassword = 25,
        FingerprintOrPassword = 26,
        FingerprintThenCard = 27,
        FingerprintThenPassword = 28,
        Fingerprint_Or_Temporary_Password = 29,
        FpAndPw = 30,
        FpOrCard = 31,
        FpOrPwIdVisOrCardVis = 32,
        FpOrPwOrCardOrFace = 33,
        IDOnly = 34,
        ID_And_Fingerprint = 35,
        ID_Or_Password = 36,
        ID_Password_Or_ID_Fingerprint_Or_ID_Card_Or_ID_Password = 37,
        Insuring_Password = 38,
        My_Card = 39,
        Password = 40,
        PasswordOrCard = 41,
        PasswordandFP = 42,
        PwOrFaceAndFpAndCard = 43,
        PwOrFaceOrFp = 44,
        PwOrFp = 45,
        SiteKey = 46,
        TYPE_11_OR_CARD_AND_11 = 47,
        TYPE_1N_AND_11 = 48,
        TYPE_CARD = 49,
        TYPE_CARD_TO_FINGERPRINTORCARD = 50,
        TYPE_CARD_TO_PWD = 51,
        TYPE_DUALCARDAUTHENTICATION = 52,
        TYPE_FINGERPRINT = 53,
        TYPE_FINGERPRINTANDCARD = 54,
        TYPE_FINGERPRINTANDCARD_11 = 55,
        TYPE_FINGERPRINTORCARD = 56,
        TYPE_FINGERPRINT_CARD_FP = 57,
        TYPE_FINGERPRINT_CARD_PWD = 58,
        TYPE_FINGERPRINT_PWD_FP = 59,
        TYPE_FP11ANDCARD = 60,
        TYPE_FP11ANDPASSWORD = 61,
        TYPE_FP_CARD = 62,
        TYPE_FP_CARD_N_PWD = 63,
        TYPE_FP_CARD_ONE = 64,
        TYPE_MULTICARDAUTHENTICATION = 65,
        TYPE_MULTIEVENT = 66,
        TYPE_NO = 67,
        TYPE_PASSWORD = 68,
        TYPE_TYPE_11_OR_1N_AND_PWD = 69,
        Temporary_Password = 70,
        Undefined = 71,
        UseDeviceSetting = 72,
        UserIDandFP = 73,
        UserIDandPassword = 74,
        UserIDorPasswordandFP = 75,
        User_ID_And_Fingerprint = 76,
        User_ID_And_Fingerprint_And_Password = 77,
        User_ID_And_Fingerprint_And_Password_Or_Card = 78,
        User_ID_And_Fingerprint_Or_Card = 79,
        User_ID_And_Password = 80
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct InitFlag
    {
        public uint Flag;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct CallbackParam0
    {
        public uint Param;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct RFIDData
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] Data;

        /// <summary>
        /// The card number as text: the bytes up to the first zero.
        /// </summary>
        public string GetString()
        {
            if (Data == null)
                return string.Empty;
            int length = Array.IndexOf(Data, (byte)0);
            return Encoding.ASCII.GetString(Data, 0, length < 0 ? Data.Length : length);
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct CardInputData
    {
        public AuthType AuthMode;
        public RFIDData RFID;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct VerifyInputData
    {
        public CardInputData CardData;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DateTimeInfo
    {
        public ushort Year;
        public byte Month;
        public byte Day;
        public byte Hour;
        public byte Min;
        public byte Sec;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct AuthenticationResult
    {
        public uint UserID;
        public bool IsAuthorized;
        public UserProperty Property;
        public UnisError ErrorCode;
        public DateTimeInfo AuthorizedTime;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PrivateMessage
    {
        public byte[] Message;

        /// <summary>
        /// Keeps the text encoded in the given code page, as the terminal shows it.
        /// </summary>
        public void SetMessage(string text, int codePage)
        {
            Message = Encoding.GetEncoding(codePage).GetBytes(text);
        }
    }

    /// <summary>One punch kept by a terminal; Index counts the terminal's logs from 0.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct AccessLog
    {
        public uint Index;
        public uint UserID;
        public AuthType AuthMode;
        public bool IsAuthorized;
        public DateTimeInfo DateTime;
    }
}
