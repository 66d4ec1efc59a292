// Stand-in for the native UCSAPI layer, the terminal server SDK of the AC-series terminals, which
// the AC-series plug-in (078) calls through P/Invoke, with the WinApi types it passes. It is
// compiled into 078 because its calls take 078's own WinApi structs. No terminal connects to it:
// ServerStart and ServerStop keep the server's state, and every call on a terminal answers that
// the terminal is not connected (the terminals and their server are not rebuilt).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Minolin.Time.Device.Service.PlugIn.WinApi
{
    public static class UCSAPI
    {
        static CallbackEventHandler prvCallback;
        static readonly HashSet<uint> ConnectedTerminals = new HashSet<uint>();

        /// <summary>
        /// maxTerminal, port and flag are ignored and no listener is opened, so callback is only
        /// stored and is never called. The native server accepts terminals on that port and reports
        /// them through the callback.
        /// </summary>
        public static Error ServerStart(uint maxTerminal, ushort port, ref InitFlag flag, CallbackEventHandler callback)
        {
            if (prvCallback != null)
                return Error.AlreadyStarted;
            prvCallback = callback;
            return Error.Success;
        }

        public static Error ServerStop()
        {
            if (prvCallback == null)
                return Error.NotServerActive;
            prvCallback = null;
            ConnectedTerminals.Clear();
            return Error.Success;
        }

        /// <summary>
        /// Before ServerStart, or after ServerStop, every terminal call answers NotServerActive.
        /// Between the two it answers InvalidTerminal, because ConnectedTerminals is only ever
        /// cleared and never filled.
        /// </summary>
        static Error Terminal(uint terminalID)
        {
            if (prvCallback == null)
                return Error.NotServerActive;
            return ConnectedTerminals.Contains(terminalID) ? Error.Success : Error.InvalidTerminal;
        }

        /// <summary>
        /// info is returned exactly as it was passed in; the native call fills it with the
        /// terminal's details.
        /// </summary>
        public static Error GetTerminalInfo(uint terminalID, ref TerminalInfo info) { return Terminal(terminalID); }
        public static Error GetUserInfoListFromTerminal(ushort clientID, uint terminalID) { return Terminal(terminalID); }
        public static Error GetUserDataFromTerminal(ushort clientID, uint terminalID, uint userID) { return Terminal(terminalID); }
        public static Error DeleteUserFromTerminal(ushort clientID, uint terminalID, uint userID) { return Terminal(terminalID); }
        public static Error DeleteAllUserFromTerminal(ushort clientID, uint terminalID) { return Terminal(terminalID); }
        public static Error AddUserToTerminal(ushort clientID, uint terminalID, bool overwrite, ref UserData userData) { return Terminal(terminalID); }
        public static Error SendPrivateMessageToTerminal(uint terminalID, ushort clientID, ref PrivateMessage message) { return Terminal(terminalID); }
        public static Error SendPublicMessageToTerminal(ushort clientID, uint terminalID, bool show, ref PublicMessage message) { return Terminal(terminalID); }
        public static Error GetAccessLogCountFromTerminal(ushort clientID, uint terminalID, LogType logType) { return Terminal(terminalID); }
        public static Error GetAccessLogFromTerminal(ushort clientID, uint terminalID, LogType logType) { return Terminal(terminalID); }
        public static Error GetUserCountFromTerminal(ushort clientID, uint terminalID) { return Terminal(terminalID); }
        public static Error SetOptionToTerminal(ushort clientID, uint terminalID, ref TerminalOption option) { return Terminal(terminalID); }
        public static Error GetOptionFromTerminal(ushort clientID, uint terminalID) { return Terminal(terminalID); }
    }

    public delegate uint CallbackEventHandler(uint terminalID, CallbackEventType eventType, int wParam, int lParam);

    public interface IReleasable
    {
        void Release();
    }

    public enum ServerStateEnum { Stopped, Starting, Started }

    public enum Error { Success, AlreadyStarted, NotServerActive, InvalidTerminal, InvalidType, InvalidData, InvalidPointer }

    public enum CallbackEventType
    {
        None, Connected, Disconnected, FirmwareVersion, TerminalStatus, RealtimeAccessLog, VerifyUserAuthenticationInfo,
        VerifyFinger1ToN, VerifyFinger1To1, VerifyCard, VerifyPassword, PictureLog, Antipassback, GetAccessLog,
        GetAccessLogCount, AddUser, DeleteUser, DeleteAllUser, SetTerminalOption, GetTerminalOption, PrivateMessage,
        PublicMessage, GetUserCount, GetUserInfoList, GetUserData
    }

    public enum CallbackDataType { None, UserInfo, UserData, AccessLog }

    public enum SecurityLevel { None }

    public enum TemplateType { Size400 }

    public enum InputIDType { UserID }

    public enum AccessDateType { NotUsed }

    public enum Encoding { Ansi, Unicode }

    public enum LogType { All, New, Old }

    public enum AuthenticationType { OneToNFingerprint, OneToOneFingerprint, CardAndFingerprint, Card, Password }

    public enum AuthenticationError { Authorized }

    [Flags]
    public enum UserProperty { None = 0, Finger = 1, FPCard = 2, Password = 4, Card = 8, CardID = 16, Operation = 32, Identify = 64, Admin = 128 }

    [Flags]
    public enum TerminalOptionFlag { None = 0, InputIDLength = 1, InputIDType = 2, Sound = 4 }

    /// <summary>
    /// A finger number; the same numbers as the service's FingerIndex.
    /// </summary>
    public struct FingerID
    {
        byte prvValue;
        public static readonly FingerID Unknown = FingerIndex.Unknown;
        public static implicit operator FingerID(FingerIndex index) { return new FingerID { prvValue = (byte)index }; }
        public static implicit operator FingerIndex(FingerID id) { return (FingerIndex)id.prvValue; }
    }

    public struct VersionInfo { public byte Major, Minor; }

    public struct TerminalInfo
    {
        public uint TerminalID;
        public byte[] TerminalIP, MacAddr, ExtSignal;
        public VersionInfo FirmwareVersion, ProtocolVersion, CardReaderVersion;
        public byte ModelNo, TerminalStatus, DoorStatus, LockStatus, CoverStatus;
    }

    public struct Date { public byte Day, Month; public ushort Year; }

    public struct Time { public byte Hour, Minute; }

    public struct PrivateMessage { public string Message; }

    public struct PublicMessage
    {
        public string Message;
        public Date StartDate, EndDate;
        public Time StartTime, EndTime;
    }

    public struct TerminalOption
    {
        public TerminalOptionFlag Flags;
        public byte InputIDLength, Sound;
        public InputIDType InputIDType;
    }

    public struct UserCountInfo { public uint AdminNumber, UserNumber; }

    public struct AccessDate { public Date StartDate, EndDate; }

    public struct ExportData
    {
        public TemplateType TemplateType;
        public FingerID DefaultFingerID;
        public byte SamplesPerFinger;
        public FingerBlock[] FingerInfo;
    }

    public struct Progress { public uint TotalNumber, CurrentIndex; }

    public struct CallbackParam0
    {
        public ushort ClientID;
        public Error ErrorCode;
        public Progress Progress;
    }

    public struct LogDateTime
    {
        public ushort Year;
        public byte Month, Day, Hour, Minute, Second;
        public DateTime ToDateTime() { return new DateTime(Year, Month, Day, Hour, Minute, Second); }
    }

    public struct AccessLogData
    {
        public uint UserID;
        public LogDateTime DateTime;
        public byte AuthMode;
        public AuthenticationType AuthType;
        public bool IsAuthorized;
        public AuthenticationError ErrorCode;
        public UnmanagedData RFID;
        public PictureData PictureData;
    }
}
