/*
 * Defines the contract a time-attendance terminal plug-in implements, along with the callback
 * delegate and the connection modes it reports. Most operations return a DeviceErrorType status
 * and hand data back through out parameters, so callers check the status before reading those
 * outputs. GetSupportedAuthenticationTypes and SetTrafficTypeMapping are the exceptions that
 * return no status. Punches reach the host in one of two ways: by calling the traffic-log methods,
 * or through the OnAuthentication event, whose TrafficLog argument has settable members a handler
 * can fill in. ConnectionPattern exposes which of the enum's modes an implementation uses.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Solmevel.PlugInManagement;

namespace Minolin.Time.Device.Service.PlugIn
{
    public interface ITimeAttendanceDevicePlugIn : IRemoteDevicePlugIn
    {

        /// <summary>
        /// Raised with the plug-in itself and one TrafficLog. The log is a shared reference, so
        /// values a handler assigns to its settable members (AuthenticationResult, Image,
        /// UserFullName) are visible to the raising code once the handler returns.
        /// </summary>
        event AuthenticationEventHandler OnAuthentication;
        int DeviceID { get;set;}
        int CommandTimeout { get; set; }
        ConnectionPattern ConnectionPattern { get; }
        /// <summary>
        /// The filters are passed by ref, so an implementation may overwrite the caller's userID,
        /// from, to and logType. GetTrafficLogs and DeleteTrafficLogs take the same set of ref
        /// filters.
        /// </summary>
        DeviceErrorType GetTrafficLogCount(ref int? userID, ref DateTime? from, ref DateTime? to, ref LogType logType, out int logCount);
        DeviceErrorType GetTrafficLogs(ref int? userID, ref DateTime? from, ref DateTime? to, ref LogType logType, out TrafficLog[] logs);
        DeviceErrorType DeleteTrafficLogs(ref int? userID, ref DateTime? from, ref DateTime? to, ref LogType logType);
        DeviceErrorType GetUserCount(out int userCount);
        DeviceErrorType GetUserSummaryInformations(out UserInformation[] userInformations);
        DeviceErrorType GetUserInformations(out UserInformation[] userInformations);
        DeviceErrorType GetUserInformation(int userID, out UserInformation userInformation);
        DeviceErrorType UserExists(int userID, out bool userExists);
        DeviceErrorType DeleteUser(int userID);
        DeviceErrorType DeleteAllUsers();
        DeviceErrorType AddUserInformation(UserInformation userInformation, bool overwrite);
        AuthenticationType[] GetSupportedAuthenticationTypes();
        DeviceErrorType ResetDevice();
        DeviceErrorType ResetSettings();
        DeviceErrorType GetDeviceInfo(out NameValueCollection infoes);
        DeviceErrorType SendInstantMessage(string message);
        DeviceErrorType SetScheduledMessage(string message, System.DateTime startDateTime, System.DateTime endDateTime);
        DeviceErrorType ResetScheduledMessage();
        DeviceErrorType SetTrafficTypeNames(Dictionary<int, string> typeNames);
        DeviceErrorType GetSupportedTrafficTypes(out TrafficTypeData[] typeNames);
        DeviceErrorType SetDeviceDateTime(DateTime? dateTime);
        DeviceErrorType GetDeviceDateTime(out DateTime? dateTime);
        DeviceErrorType SetDevicePassword(string password);
        DeviceErrorType SetDeviceCalendarType(CalendarType calendarType);
        DeviceErrorType GetDeviceCalendarType(out CalendarType calendarType);
        DeviceErrorType SetDeviceLanguage(Language language);
        DeviceErrorType GetDeviceLanguage(out Language language);
        /// <summary>
        /// The gap width and the ID length travel as byte, so only values from 0 to 255 can be sent
        /// or read back.
        /// </summary>
        DeviceErrorType SetTimeGap(byte gapWidth);
        DeviceErrorType GetTimeGap(out byte gapWidth);
        DeviceErrorType SetIDLength(byte length);
        DeviceErrorType GetIDLength(out byte length);
        DeviceErrorType SetFingerprintReaderState(bool state);
        DeviceErrorType GetFingerprintReaderState(out bool state);
        DeviceErrorType SetCardReaderState(bool state);
        DeviceErrorType GetCardReaderState(out bool state);
        DeviceErrorType SetFaceDetectorState(bool state);
        DeviceErrorType GetFaceDetectorState(out bool state);
        DeviceErrorType SetDeviceSoundVolume(int soundVolume);
        DeviceErrorType GetDeviceSoundVolume(out int soundVolume);
        DeviceErrorType ExecuteCommand(string command, string input, out string output);
        void SetTrafficTypeMapping(DeviceTrafficTypeMapping[] mappings);
    }

    /// <summary>
    /// The sender argument identifies which plug-in instance raised the event, so one handler can
    /// serve several instances.
    /// </summary>
    public delegate void AuthenticationEventHandler(ITimeAttendanceDevicePlugIn sender, TrafficLog traffic);


    public enum ConnectionPattern
    {
        ServerSinglePort,
        ServerSeperatePort,
        Server,
        Client,
        /// <summary>
        /// The plug-in connects to the terminal and the terminal raises its punches as events.
        /// </summary>
        Event,
        /// <summary>
        /// The plug-in listens and the terminals connect to it.
        /// </summary>
        Passive
    }
}
