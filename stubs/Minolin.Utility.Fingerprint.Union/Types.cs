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
        RET_ERROR = 1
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
        CT_TELNET_CONN_RESPONST
    }

    public enum UserProperty
    {
        Normal_User
    }

    public enum AuthType : uint
    {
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
}
