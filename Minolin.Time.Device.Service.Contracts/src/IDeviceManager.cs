/*
 * Declares the WCF service contract for managing devices by deviceID: user records, clock,
 * calendar, language, reader switches, volume, raw commands, resets and traffic logs. Each
 * operation reports its outcome as a DeviceErrorType and returns data through out or ref
 * parameters. Each is paired with an event whose args type holds the same inputs, settable result
 * properties and a ReturnValue of the operation's return type. An implementation can therefore
 * raise the event and return what its handlers filled in.
 */
using Solmevel.ServiceModel;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Minolin.Time.Device.Service
{
    [ServiceContractAttribute(Namespace = "http://www.contracts.example/time")]
    public interface IDeviceManager
    {
        /// <summary>
        /// The events carry no OperationContract, so WCF leaves them out of the contract. Only code
        /// holding the implementing object can subscribe to them.
        /// </summary>
        event EventHandler<OnGetUserInformationsEventArgs> OnGetUserInformations;
        [OperationContract]
        DeviceErrorType GetUserInformations(int deviceID, out List<UserInformation> userInformations);

        event EventHandler<OnGetUserInformationEventArgs> OnGetUserInformation;
        [OperationContract]
        DeviceErrorType GetUserInformation(int deviceID, int userID,out UserInformation userInformation);

        event EventHandler<OnGetUserSummaryInformationsEventArgs> OnGetUserSummaryInformations;
        /// <summary>
        /// Returns the same List&lt;UserInformation&gt; type as GetUserInformations; the contract
        /// does not fix which fields a summary fills.
        /// </summary>
        [OperationContract]
        DeviceErrorType GetUserSummaryInformations(int deviceID, out List<UserInformation> userInformations);

        event EventHandler<OnUserExistsEventArgs> OnUserExists;
        /// <summary>
        /// Whether the call worked and whether the user exists are separate results: the return
        /// value and the out flag.
        /// </summary>
        [OperationContract]
        DeviceErrorType UserExists(int deviceID, int userID, out bool userExists);

        event EventHandler<OnDeleteUserEventArgs> OnDeleteUser;
        [OperationContract]
        DeviceErrorType DeleteUser(int deviceID, int userID);

        event EventHandler<OnDeleteUsersEventArgs> OnDeleteUsers;
        /// <summary>
        /// Returns an array of codes rather than one, matching the DeviceErrorType[] ReturnValue of
        /// OnDeleteUsersEventArgs.
        /// </summary>
        [OperationContract]
        DeviceErrorType[] DeleteUsers(int deviceID, int[] userIDs);

        event EventHandler<OnDeleteAllUsersEventArgs> OnDeleteAllUsers;
        [OperationContract]
        DeviceErrorType DeleteAllUsers(int deviceID);

        event EventHandler<OnAddUserInformationEventArgs> OnAddUserInformation;
        /// <summary>
        /// WCF uses parameter names as message element names. Renaming overwrite here, or overWrite
        /// below, therefore changes the wire format seen by existing clients.
        /// </summary>
        [OperationContract]
        DeviceErrorType AddUserInformation(int deviceID, UserInformation userInformation,bool overwrite);

        event EventHandler<OnAddUserInformationsEventArgs> OnAddUserInformations;
        [OperationContract]
        DeviceErrorType[] AddUserInformations(int deviceID, List<UserInformation> userInformations, bool overWrite);

        event EventHandler<OnSetDateTimeEventArgs> OnSetDateTime;
        /// <summary>
        /// The DateTime is nullable and goes to the event args unchanged; the contract does not say
        /// what null asks for.
        /// </summary>
        [OperationContract]
        DeviceErrorType SetDateTime(int deviceID, DateTime? dateTime);

        event EventHandler<OnGetDateTimeEventArgs> OnGetDateTime;
        [OperationContract]
        DeviceErrorType GetDateTime(int deviceID, out DateTime? dateTime);

        event EventHandler<OnSetPasswordEventArgs> OnSetPassword;
        [OperationContract]
        DeviceErrorType SetPassword(int deviceID, string password);

        event EventHandler<OnSetCalendarTypeEventArgs> OnSetCalendarType;
        [OperationContract]
        DeviceErrorType SetCalendarType(int deviceID, CalendarType calendarType);

        event EventHandler<OnGetCalendarTypeEventArgs> OnGetCalendarType;
        [OperationContract]
        DeviceErrorType GetCalendarType(int deviceID, out CalendarType calendarType);

        event EventHandler<OnSetLanguageEventArgs> OnSetLanguage;
        [OperationContract]
        DeviceErrorType SetLanguage(int deviceID, Language language);

        event EventHandler<OnGetLanguageEventArgs> OnGetLanguage;
        [OperationContract]
        DeviceErrorType GetLanguage(int deviceID, out Language language);

        event EventHandler<OnSetTimeGapEventArgs> OnSetTimeGap;
        /// <summary>
        /// The gap width is a byte, so callers can send only 0 to 255; SetIDLength below has the
        /// same bound.
        /// </summary>
        [OperationContract]
        DeviceErrorType SetTimeGap(int deviceID, byte gapWidth);

        event EventHandler<OnGetTimeGapEventArgs> OnGetTimeGap;
        [OperationContract]
        DeviceErrorType GetTimeGap(int deviceID, out byte gapWidth);

        event EventHandler<OnSetIDLengthEventArgs> OnSetIDLength;
        [OperationContract]
        DeviceErrorType SetIDLength(int deviceID, byte length);

        event EventHandler<OnGetIDLengthEventArgs> OnGetIDLength;
        [OperationContract]
        DeviceErrorType GetIDLength(int deviceID, out byte length);

        event EventHandler<OnSetFingerprintReaderStateEventArgs> OnSetFingerprintReaderState;
        [OperationContract]
        DeviceErrorType SetFingerprintReaderState(int deviceID, bool state);

        event EventHandler<OnGetFingerprintReaderStateEventArgs> OnGetFingerprintReaderState;
        [OperationContract]
        DeviceErrorType GetFingerprintReaderState(int deviceID, out bool state);

        event EventHandler<OnSetCardReaderStateEventArgs> OnSetCardReaderState;
        [OperationContract]
        DeviceErrorType SetCardReaderState(int deviceID, bool state);

        event EventHandler<OnGetCardReaderStateEventArgs> OnGetCardReaderState;
        [OperationContract]
        DeviceErrorType GetCardReaderState(int deviceID, out bool state);

        event EventHandler<OnSetFaceDetectorStateEventArgs> OnSetFaceDetectorState;
        [OperationContract]
        DeviceErrorType SetFaceDetectorState(int deviceID, bool state);

        event EventHandler<OnGetFaceDetectorStateEventArgs> OnGetFaceDetectorState;
        [OperationContract]
        DeviceErrorType GetFaceDetectorState(int deviceID, out bool state);

        event EventHandler<OnSetSoundVolumeEventArgs> OnSetSoundVolume;
        /// <summary>
        /// The volume is a plain int with no range in the contract; any limit is for the
        /// implementation to check.
        /// </summary>
        [OperationContract]
        DeviceErrorType SetSoundVolume(int deviceID, int soundVolume);

        event EventHandler<OnGetSoundVolumeEventArgs> OnGetSoundVolume;
        [OperationContract]
        DeviceErrorType GetSoundVolume(int deviceID, out int soundVolume);

        event EventHandler<OnExecuteCommandEventArgs> OnExecuteCommand;
        /// <summary>
        /// Command, input and output are free-form strings; the contract defines no command set.
        /// </summary>
        [OperationContract]
        DeviceErrorType ExecuteCommand(int deviceID, string command,string input,out string output);

        event EventHandler<OnResetDeviceEventArgs> OnResetDevice;
        [OperationContract]
        DeviceErrorType ResetDevice(int deviceID);

        event EventHandler<OnResetDeviceSettingsEventArgs> OnResetDeviceSettings;
        [OperationContract]
        DeviceErrorType ResetDeviceSettings(int deviceID);
        
        event EventHandler<OnGetTrafficLogsEventArgs> OnGetTrafficLogs;
        /// <summary>
        /// The four filters are ref parameters, so WCF sends them back in the reply and an
        /// implementation can return adjusted values to the caller.
        /// </summary>
        [OperationContract]
        DeviceErrorType GetTrafficLogs(int deviceID, ref int? userID, ref DateTime? from, ref DateTime? to, ref LogType logType,out List<TrafficLog> trafficLogs);

        event EventHandler<OnGetTrafficLogCountEventArgs> OnGetTrafficLogCount;
        /// <summary>
        /// Count is a nullable int, so a reply can carry no count at all alongside its error code.
        /// </summary>
        [OperationContract]
        DeviceErrorType GetTrafficLogCount(int deviceID, ref int? userID, ref DateTime? from, ref DateTime? to, ref LogType logType, out int? count);

        event EventHandler<OnDeleteTrafficLogsEventArgs> OnDeleteTrafficLogs;
        /// <summary>
        /// Uses the same four ref filters as GetTrafficLogs and GetTrafficLogCount, sent in both
        /// directions.
        /// </summary>
        [OperationContract]
        DeviceErrorType DeleteTrafficLogs(int deviceID, ref int? userID, ref DateTime? from, ref DateTime? to, ref LogType logType);

        event EventHandler<OnGetConnectedDevicesEventArgs> OnGetConnectedDevices;
        /// <summary>
        /// The only operation without a deviceID; it returns the IDs it reports as connected.
        /// </summary>
        [OperationContract]
        DeviceErrorType GetConnectedDevices(out int[] deviceIDs);
    }
}
