/*
 * Wraps one device reached through the native BS_SDK_V2.dll library. A private nested class
 * declares the native entry points. Each public method checks that the shared SafeHandleContext is
 * usable, calls one entry point with the stored device ID, and then either returns the result or
 * throws InvalidOperationException carrying the SupremaErrorCode. Arrays that the SDK allocates
 * are copied into managed structs or byte buffers and then passed back to the SDK's release
 * function. Callback delegates kept in fields let the SDK report scan readiness and live log
 * events, which are forwarded asynchronously to OnReadToScan and OnOnlineLog subscribers; times
 * cross the boundary as unsigned seconds since the Unix epoch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Media.Imaging;

namespace Minolin.Utility.Fingerprint.Suprema
{
    /// <summary>
    /// Holds only a device ID and a context handle, so every method goes to the device afresh and
    /// nothing read from it is cached here. The context comes from the creator and is never
    /// disposed by this class. A maintainer adding a wrapper should copy the existing pattern:
    /// check the context, call the API method with prvDeviceID, release any SDK-allocated buffer
    /// after copying it, and throw on any result other than SUCCESS.
    /// </summary>
    public class Device
    {
        #region variables
        /// <summary>
        /// Tick count of the Unix epoch in DateTime ticks. Subtracting it from a UTC DateTime's
        /// Ticks and dividing by SecondTicks gives the whole seconds that the SDK time and
        /// log-filter functions take. Adding it back to seconds × SecondTicks rebuilds a UTC
        /// DateTime.
        /// </summary>
        internal const long OriginalTime = 621355968000000000;
        /// <summary>
        /// Ticks per second, where one DateTime tick is 100 nanoseconds. For example, a UTC value
        /// 100,000,000 ticks past OriginalTime divides down to 10 seconds, and 10 seconds
        /// multiplies back up to the same 100,000,000 ticks.
        /// </summary>
        internal const long SecondTicks = 10000000;

        /// <summary>
        /// Holds the native entry points as static extern methods using the Cdecl calling
        /// convention. Every entry point except Release and GetFingerTemplateQuality takes a
        /// SafeHandleContext as its first argument. The marshaller passes that handle's underlying
        /// pointer and keeps the handle from being released while the call runs. Because the class
        /// is private, only Device's wrappers can reach these declarations.
        /// </summary>
        private class API
        {
            #region API

            #region General API

            /// <summary>
            /// Releases the memory allocated on the SDK
            /// </summary>
            /// <remarks>After use, you must release the allocated memory.</remarks>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_ReleaseObject", CallingConvention = CallingConvention.Cdecl)]
            public static extern void Release(IntPtr Object);

            #endregion

            #region Setup

            /// <summary>
            /// Retrieves basic information from the device
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetDeviceInfo", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetDeviceInfo(SafeHandleContext context, uint deviceId, out DeviceInfo deviceInfo);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetDeviceInfoEx", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetDeviceInfoEx(SafeHandleContext context, uint deviceId, out DeviceInfo deviceInfo, out SimpleDeviceInfoEx deviceInfoEx);

            /// <summary>
            /// Opens the connection for the given ID using whatever the context already holds for
            /// that device. Device.Connect wraps it and turns a non-SUCCESS code into an exception.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_ConnectDevice", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode ConnectDevice(SafeHandleContext context, uint deviceId);

            /// <summary>
            /// Closes the connection for the given ID. Device.Disconnect wraps it with the same
            /// context check and exception on failure as the other wrappers.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_DisconnectDevice", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode DisconnectDevice(SafeHandleContext context, uint deviceId);

            /// <summary>
            /// Fills a FactoryConfig struct through an out parameter. The struct layout must match
            /// the native one, because it is marshalled field for field.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetFactoryConfig", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetFactoryConfig(SafeHandleContext context, uint deviceId, out FactoryConfig config);

            /// <summary>
            /// Returns the device clock as a uint count of seconds since the Unix epoch.
            /// GetDateTime turns it back into a DateTime using OriginalTime and SecondTicks.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetDeviceTime", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetDeviceTime(SafeHandleContext context, uint deviceId, out uint unixTime);

            /// <summary>
            /// Takes the new device time as a uint count of epoch seconds. SetDateTime builds that
            /// count from a DateTime after converting the value to UTC.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetDeviceTime", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode SetDeviceTime(SafeHandleContext context, uint deviceId, uint unixTime);

            /// <summary>
            /// Returns the logs through logObjs, an SDK-allocated array of EventLog structs, plus
            /// the element count in numLog. The caller must copy the structs out before passing
            /// logObjs to Release, because the managed side never owns that memory.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetLog", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetLog(SafeHandleContext context, uint deviceId, uint eventId, uint amount, out IntPtr logObjs, out uint numLog);

            /// <summary>
            /// start and end are epoch seconds, computed the same way as SetDeviceTime's value. The
            /// event code is narrowed to a ushort. GetDeviceFilteredLog passes 0 for tnaKey on
            /// every call.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetFilteredLog", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetFilteredLog(SafeHandleContext context, uint deviceId, uint eventId, ushort eventcode, uint start, uint end, byte tnaKey, out IntPtr logObjs, out uint numLog);

            /// <summary>
            /// Deletes the device's stored log. The call has no output beyond its SupremaErrorCode,
            /// which ClearLog checks.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_ClearLog", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode ClearLog(SafeHandleContext context, uint deviceId);

            /// <summary>
            /// Native code keeps the OnLogReceived function pointer after this call returns. The
            /// managed delegate passed here must therefore stay reachable until StopMonitoringLog
            /// runs. Device keeps it in the prvOnLogReceived field so the garbage collector cannot
            /// reclaim it while the device holds it.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_StartMonitoringLog", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode StartMonitoringLog(SafeHandleContext context, uint deviceId, OnLogReceived LogReceived);

            /// <summary>
            /// Ends the callbacks started by StartMonitoringLog for this device ID. The OnOnlineLog
            /// remove accessor calls it once the subscriber list becomes empty.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_StopMonitoringLog", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode StopMonitoringLog(SafeHandleContext context, uint deviceId);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_ConnectDeviceViaIP", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode ConnectDeviceViaIP(SafeHandleContext context, IntPtr deviceAddress, UInt16 devicePort, [Out] out uint deviceId);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetDeviceTopology", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetDeviceTopology(SafeHandleContext context, uint deviceId, out IntPtr networkNodeObj, out uint numNetworkNode);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetDeviceTopology", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode SetDeviceTopology(SafeHandleContext context, uint deviceId, IntPtr networkNode, uint numNetworkNode);

            /// <summary>
            /// A function that retrieves settings related to the FaceStation
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetFaceConfig", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetFaceConfig(SafeHandleContext context, UInt32 deviceId, out FaceConfig config);

            /// <summary>
            /// A function that apply settings related to the FaceStation
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetFaceConfig", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode SetFaceConfig(SafeHandleContext context, UInt32 deviceId, ref FaceConfig config);
            #endregion

            #region AccessControl (AC)

            /// <summary>
            /// Ids go in as a uint array marshalled as a C array, with an explicit count that must
            /// match its length. Results come back as an SDK-allocated block of AccessGroup
            /// structs. GetAccessGroups walks that block by marshalled struct size and then
            /// releases it.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetAccessGroup", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetAccessGroup(SafeHandleContext context, UInt32 deviceID, [In] [MarshalAs(UnmanagedType.LPArray)] UInt32[] accessGroupIds, UInt32 accessGroupIdCount, out IntPtr accessGroupObj, out UInt32 numAccessGroup);

            /// <summary>
            /// Same output contract as GetAccessGroup, but it takes no id filter. GetAccessGroups
            /// uses it when no ids are supplied.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetAllAccessGroup", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetAllAccessGroup(SafeHandleContext context, UInt32 deviceId, out IntPtr accessGroupObj, out UInt32 numAccessGroup);

            /// <summary>
            /// The managed AccessGroup array is marshalled as a contiguous C array for the length
            /// of the call. accessGroupCount is always the array's Length when called from
            /// SetAccessGroups.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetAccessGroup", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode SetAccessGroup(SafeHandleContext context, UInt32 deviceId, [In] [MarshalAs(UnmanagedType.LPArray)] AccessGroup[] accessGroups, UInt32 accessGroupCount);

            /// <summary>
            /// Removes only the listed ids. RemoveAccessGroups sends a null sequence to
            /// RemoveAllAccessGroup instead, so this entry point sees only non-null id lists, which
            /// may be empty.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_RemoveAccessGroup", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode RemoveAccessGroup(SafeHandleContext context, UInt32 deviceId, [In] [MarshalAs(UnmanagedType.LPArray)] UInt32[] accessGroupIds, UInt32 accessGroupIdCount);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_RemoveAllAccessGroup", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode RemoveAllAccessGroup(SafeHandleContext context, UInt32 deviceId);

            /// <summary>
            /// Mirrors GetAccessGroup for access levels: ids go in as a counted uint array, and an
            /// SDK-allocated AccessLevel block comes out. The caller must release that block after
            /// copying it.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetAccessLevel", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetAccessLevel(SafeHandleContext context, UInt32 deviceId, [In] [MarshalAs(UnmanagedType.LPArray)] UInt32[] accessLevelIds, UInt32 accessLevelIdCount, out IntPtr accessLevelObj, out UInt32 numAccessLevel);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetAllAccessLevel", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetAllAccessLevel(SafeHandleContext context, UInt32 deviceId, out IntPtr accessLevelObj, out UInt32 numAccessLevel);

            /// <summary>
            /// Sends AccessLevel structs as a contiguous array. The count must equal the array
            /// length, which SetAccessLevels guarantees by passing Length.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetAccessLevel", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode SetAccessLevel(SafeHandleContext context, UInt32 deviceId, [In] [MarshalAs(UnmanagedType.LPArray)] AccessLevel[] accessLevels, UInt32 accessLevelCount);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_RemoveAccessLevel", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode RemoveAccessLevel(SafeHandleContext context, UInt32 deviceId, [In] [MarshalAs(UnmanagedType.LPArray)] UInt32[] accessLevelIds, UInt32 accessLevelIdCount);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_RemoveAllAccessLevel", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode RemoveAllAccessLevel(SafeHandleContext context, UInt32 deviceId);

            /// <summary>
            /// Mirrors the access-group getter, but the results are CSP_Schedule structs. The
            /// caller walks them by marshalled size and releases them afterwards.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetAccessSchedule", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetAccessSchedule(SafeHandleContext context, UInt32 deviceId, [In] [MarshalAs(UnmanagedType.LPArray)] UInt32[] accessScheduleIds, UInt32 accessScheduleIdCount, out IntPtr accessScheduleObj, out UInt32 numAccessSchedule);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetAllAccessSchedule", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetAllAccessSchedule(SafeHandleContext context, UInt32 deviceId, out IntPtr accessScheduleObj, out UInt32 numAccessSchedule);

            /// <summary>
            /// Schedules are sent as a CSP_Schedule array, with a count taken from its Length by
            /// SetAccessSchedules.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetAccessSchedule", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode SetAccessSchedule(SafeHandleContext context, UInt32 deviceId, [In] [MarshalAs(UnmanagedType.LPArray)] CSP_Schedule[] accessSchedules, UInt32 accessScheduleCount);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_RemoveAccessSchedule", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode RemoveAccessSchedule(SafeHandleContext context, UInt32 deviceId, [In] [MarshalAs(UnmanagedType.LPArray)] UInt32[] accessScheduleIds, UInt32 accessScheduleIdCount);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_RemoveAllAccessSchedule", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode RemoveAllAccessSchedule(SafeHandleContext context, UInt32 deviceId);

            /// <summary>
            /// Holiday groups follow the same get-by-ids contract: a counted uint id array in, and
            /// an SDK-allocated HolidayGroup block out.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetHolidayGroup", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetHolidayGroup(SafeHandleContext context, UInt32 deviceId, [In] [MarshalAs(UnmanagedType.LPArray)] UInt32[] holidayGroupIds, UInt32 holidayGroupIdCount, out IntPtr holidayGroupObj, out UInt32 numHolidayGroup);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetAllHolidayGroup", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetAllHolidayGroup(SafeHandleContext context, UInt32 deviceId, out IntPtr holidayGroupObj, out UInt32 numHolidayGroup);

            /// <summary>
            /// Holiday groups are sent as a contiguous HolidayGroup array. The paired remove
            /// functions delete either the listed ids or all groups.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetHolidayGroup", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode SetHolidayGroup(SafeHandleContext context, UInt32 deviceId, [In] [MarshalAs(UnmanagedType.LPArray)] HolidayGroup[] holidayGroups, UInt32 holidayGroupCount);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_RemoveHolidayGroup", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode RemoveHolidayGroup(SafeHandleContext context, UInt32 deviceId, [In] [MarshalAs(UnmanagedType.LPArray)] UInt32[] holidayGroupIds, UInt32 holidayGroupIdCount);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_RemoveAllHolidayGroup", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode RemoveAllHolidayGroup(SafeHandleContext context, UInt32 deviceId);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetBlackList", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetBlackList(SafeHandleContext context, UInt32 deviceId, IntPtr blacklists, UInt32 blacklistCount, out IntPtr blacklistObj, out UInt32 numBlacklist);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetAllBlackList", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetAllBlackList(SafeHandleContext context, UInt32 deviceId, out IntPtr blacklistObj, out UInt32 numBlacklist);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetBlackList", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode SetBlackList(SafeHandleContext context, UInt32 deviceId, IntPtr blacklists, UInt32 blacklistCount);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_RemoveBlackList", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode RemoveBlackList(SafeHandleContext context, UInt32 deviceId, IntPtr blacklists, UInt32 blacklistCount);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_RemoveAllBlackList", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode RemoveAllBlackList(SafeHandleContext context, UInt32 deviceId);

            #endregion

            #region Card
            /// <summary>
            /// Read a card from reader attached on a connected device
            /// </summary>
            /// <param name="context">Context within sdk context</param>
            /// <param name="deviceId">Device id of target device</param>
            /// <param name="card">Buffer which contains card</param>
            /// <param name="readyToScan">Callback function to be called when the device is ready to scan</param>
            /// <returns>
            /// SUCCESS                       Operation was successful
            /// INVALID_CONTEXT               SDK context is invalid
            /// INVALID_ARGUMENT              Target device ID is a invalid
            /// DEVICE_NOT_SET                Device is not set in SDK context
            /// INVALID_GENERAL_CARDTYPE      Can't recognize card obtained from device.
            /// INVALID_GENERAL_CARDID        Can't recognize card obtained from device.
            /// TIMEOUT_SCAN                  Timeout error occured while scanning card
            /// CANCELED                      Operation was cancelled by user
            /// CARD_READ_OPERATION_FAIL      Failed to read a card from device
            /// INVALID_DEVICE_ID             No device is connected with corresponding ID
            /// CARD_SUPPORTED_IN_BLESTATION  The card does not support BLE Station
            /// BLE_DEVICE_BUSY               BLE device is busy for response
            /// UNKNOWN                       Errors unknown
            /// </returns>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_ScanCard", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode ScanCard(SafeHandleContext context, UInt32 deviceId, out Card card, [MarshalAs(UnmanagedType.FunctionPtr)] OnReadScan readyToScan);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_WriteCard", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode WriteCard(SafeHandleContext context, UInt32 deviceID, ref SmartCardData smartCard);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_EraseCard", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode EraseCard(SafeHandleContext context, UInt32 deviceId);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_WriteQRCode", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode WriteQRCode(SafeHandleContext qrText, ref CSNCard card);
            #endregion

            #region Door

            /// <summary>
            /// Unlike the access-control functions above, the door functions take their id and door
            /// buffers as raw IntPtr values. GetDoors, SetDoors and RemoveDoors therefore pin the
            /// managed arrays themselves for the duration of each call.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetDoor", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetDoor(SafeHandleContext context, UInt32 deviceId, IntPtr doorIds, UInt32 doorIdCount, out IntPtr doorObj, out UInt32 numDoor);

            /// <summary>
            /// Returns every door as an SDK-allocated Door block plus a count, which GetDoors
            /// copies out and releases.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetAllDoor", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetAllDoor(SafeHandleContext context, UInt32 deviceId, out IntPtr doorObj, out UInt32 numDoor);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetDoorStatus", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetDoorStatus(SafeHandleContext context, UInt32 deviceId, IntPtr doorIds, UInt32 doorIdCount, out IntPtr doorStatusObj, out UInt32 numDoorStatus);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetAllDoorStatus", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetAllDoorStatus(SafeHandleContext context, UInt32 deviceId, out IntPtr doorStatusObj, out UInt32 numDoorStatus);

            /// <summary>
            /// doors points at doorCount Door structs laid out back to back. SetDoors supplies the
            /// address of a pinned Door array.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetDoor", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode SetDoor(SafeHandleContext context, UInt32 deviceId, IntPtr doors, UInt32 doorCount);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetDoorAlarm", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode SetDoorAlarm(SafeHandleContext context, UInt32 deviceId, byte flag, IntPtr doorIds, UInt32 doorIdCount);

            /// <summary>
            /// Despite the parameter name, RemoveDoors passes a pinned array of uint door ids here,
            /// with their count.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_RemoveDoor", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode RemoveDoor(SafeHandleContext context, UInt32 deviceId, IntPtr doors, UInt32 doorCount);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_RemoveAllDoor", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode RemoveAllDoor(SafeHandleContext context, UInt32 deviceId);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_ReleaseDoor", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode ReleaseDoor(SafeHandleContext context, UInt32 deviceId, byte flag, IntPtr doorIds, UInt32 doorIdCount);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_LockDoor", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode LockDoor(SafeHandleContext context, UInt32 deviceId, byte flag, IntPtr doorIds, UInt32 doorIdCount);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_UnlockDoor", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode UnlockDoor(SafeHandleContext context, UInt32 deviceId, byte flag, IntPtr doorIds, UInt32 doorIdCount);
            #endregion

            #region Fingerprint

            /// <summary>
            /// imageObj is an SDK-allocated buffer that GetFingerprintImage reads as imageWidth ×
            /// imageHeight bytes, one byte per pixel. It must be released once the bytes have been
            /// copied out.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetLastFingerprintImage", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetLastFingerprintImage(SafeHandleContext context, UInt32 deviceId, out IntPtr imageObj, out UInt32 imageWidth, out UInt32 imageHeight);

            /// <summary>
            /// finger is passed by reference so the SDK can write the scanned template into the
            /// struct. cbReadyToScan is a function pointer the SDK may call during the scan; Device
            /// always passes its Scan field here.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_ScanFingerprint", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode ScanFingerprint(SafeHandleContext context, UInt32 deviceId, ref Fingerprint finger, UInt32 templateIndex, UInt32 quality, byte templateFormat, [MarshalAs(UnmanagedType.FunctionPtr)] OnReadScan cbReadyToScan);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_ScanFingerprintEx", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode ScanFingerprintEx(SafeHandleContext context, UInt32 deviceId, ref Fingerprint finger, UInt32 templateIndex, UInt32 quality, byte templateFormat, out UInt32 outquality, [MarshalAs(UnmanagedType.FunctionPtr)] OnReadScan cbReadyToScan);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_VerifyFingerprint", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode VerifyFingerprint(SafeHandleContext context, UInt32 deviceId, ref Fingerprint finger);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetFingerTemplateQuality", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetFingerTemplateQuality(IntPtr templateBuffer, UInt32 templateSize, out int score);

            #endregion

            #region Face

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_ScanFace", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode ScanFace(SafeHandleContext context, UInt32 deviceId, [Out] [In] Face[] face, Byte enrollmentThreshold, [MarshalAs(UnmanagedType.FunctionPtr)] OnReadScan readyToScan);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_ScanFaceEx", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode ScanFaceEx(SafeHandleContext context, UInt32 deviceId, [Out] [In] FaceExWarped[] face, Byte enrollmentThreshold, [MarshalAs(UnmanagedType.FunctionPtr)] OnReadScan readyToScan);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_ExtractTemplateFaceEx", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode ExtractTemplateFaceEx(SafeHandleContext context, UInt32 deviceId, IntPtr imageData, UInt32 imageDataLen, Int32 isWarped, out TemplateEx templateEx);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetNormalizedImageFaceEx", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetNormalizedImageFaceEx(SafeHandleContext context, UInt32 deviceId, IntPtr unwarpedImage, UInt32 unwarpedImageLen, IntPtr warpedImage, out UInt32 warpedImageLen);

            #endregion

            #region User

            /// <summary>
            /// Besides the four count outputs, this takes a user-ID callback. Device passes its
            /// AcceptableUserID delegate, which must stay alive for the whole call.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetUserDatabaseInfo", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetUserDatabaseInfo(SafeHandleContext context, UInt32 deviceId, out UInt32 numUsers, out UInt32 numCards, out UInt32 numFingers, out UInt32 numFaces, OnAcceptableUserID IsAcceptableUserID);

            /// <summary>
            /// outUidObjs receives an SDK-allocated block of outNumUids user IDs. GetUserList reads
            /// the block as fixed 32-byte ASCII slots and then releases it.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetUserList", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetUserList(SafeHandleContext context, UInt32 deviceId, out IntPtr outUidObjs, out UInt32 outNumUids, OnAcceptableUserID onAcceptable);

            /// <summary>
            /// userBlobs must be preallocated with uidCount elements. The [In, Out] attributes make
            /// the SDK-filled contents visible in the managed array after the call.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetUserInfos", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetUserInfos(SafeHandleContext context, UInt32 deviceId, IntPtr uids, UInt32 uidCount, [Out] [In] UserBlob[] userBlobs);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetUserDatas", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetUserDatas(SafeHandleContext context, UInt32 deviceId, IntPtr uids, UInt32 uidCount, [Out] [In] UserBlob[] userBlobs, UInt32 userMask);

            /// <summary>
            /// overwrite is a byte flag that EnrolUser sets to 1 or 0. The blob array is marshalled
            /// in both directions.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_EnrolUser", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode EnrolUser(SafeHandleContext context, UInt32 deviceId, [Out] [In] UserBlob[] userBlob, UInt32 userCount, byte overwrite);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_EnrollUser", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode EnrollUser(SafeHandleContext context, UInt32 deviceId, [Out] [In] UserBlob[] userBlob, UInt32 userCount, byte overwrite);

            /// <summary>
            /// uids points at uidCount consecutive 32-byte id slots. RemoveUsers builds them as
            /// ASCII digits padded with zero bytes.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_RemoveUser", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode RemoveUser(SafeHandleContext context, UInt32 deviceId, IntPtr uids, UInt32 uidCount);

            /// <summary>
            /// Clears the device's whole user database in one call. It takes no id list.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_RemoveAllUser", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode RemoveAllUser(SafeHandleContext context, UInt32 deviceId);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetUserInfosEx", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetUserInfosEx(SafeHandleContext context, UInt32 deviceId, IntPtr uids, UInt32 uidCount, [Out] [In] UserBlobEx[] userBlobs);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetUserDatasEx", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetUserDatasEx(SafeHandleContext context, UInt32 deviceId, IntPtr uids, UInt32 uidCount, [Out] [In] UserBlobEx[] userBlobs, UInt32 userMask);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_EnrolUserEx", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode EnrolUserEx(SafeHandleContext context, UInt32 deviceId, [Out] [In] UserBlobEx[] userBlobs, UInt32 uidCount, byte overwrite);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_EnrollUserEx", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode EnrollUserEx(SafeHandleContext context, UInt32 deviceId, [Out] [In] UserBlobEx[] userBlobs, UInt32 uidCount, byte overwrite);
            #endregion

            #region Configuration

            /// <summary>
            /// Each Get/Set configuration pair below either fills an out struct or sends a ref
            /// struct. The managed struct layouts must match the native ones, because they are
            /// marshalled field for field.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetSystemConfig", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetSystemConfig(SafeHandleContext context, UInt32 deviceId, out SystemConfig config);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetSystemConfig", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode SetSystemConfig(SafeHandleContext context, UInt32 deviceId, ref SystemConfig config);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetAuthConfig", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetAuthConfig(SafeHandleContext context, UInt32 deviceId, out AUTHConfig config);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetAuthConfig", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode SetAuthConfig(SafeHandleContext context, UInt32 deviceId, ref AUTHConfig config);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetAuthConfigExt", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetAuthConfigExt(SafeHandleContext context, UInt32 deviceId, out AUTHConfigExt config);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetAuthConfigExt", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode SetAuthConfigExt(SafeHandleContext context, UInt32 deviceId, ref AUTHConfigExt config);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetDisplayConfig", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetDisplayConfig(SafeHandleContext context, UInt32 deviceId, out DisplayConfig config);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetDisplayConfig", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode SetDisplayConfig(SafeHandleContext context, UInt32 deviceId, ref DisplayConfig config);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetIPConfig", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetIPConfig(SafeHandleContext context, UInt32 deviceId, out IpConfig config);

            /// <summary>
            /// Same IpConfig contract as GetIPConfig, but this goes through the SDK's UDP entry
            /// point. The wrapper handles both the same way.
            /// </summary>
            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetIPConfigViaUDP", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetIPConfigViaUDP(SafeHandleContext context, UInt32 deviceId, out IpConfig config);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetIPConfig", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode SetIPConfig(SafeHandleContext context, UInt32 deviceId, ref IpConfig config);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetIPConfigViaUDP", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode SetIPConfigViaUDP(SafeHandleContext context, UInt32 deviceId, ref IpConfig config);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetIPConfigExt", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetIPConfigExt(SafeHandleContext context, UInt32 deviceId, out IpConfigExt config);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetIPConfigExt", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode SetIPConfigExt(SafeHandleContext context, UInt32 deviceId, ref IpConfigExt config);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetTNAConfig", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetTNAConfig(SafeHandleContext context, UInt32 deviceId, out TNAConfig config);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetTNAConfig", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode SetTNAConfig(SafeHandleContext context, UInt32 deviceId, ref TNAConfig config);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetCardConfig", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetCardConfig(SafeHandleContext context, UInt32 deviceId, out CardConfig config);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetCardConfig", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode SetCardConfig(SafeHandleContext context, UInt32 deviceId, ref CardConfig config);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_GetFingerprintConfig", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode GetFingerprintConfig(SafeHandleContext context, UInt32 deviceId, out FingerprintConfig config);

            [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_SetFingerprintConfig", CallingConvention = CallingConvention.Cdecl)]
            internal static extern SupremaErrorCode SetFingerprintConfig(SafeHandleContext context, UInt32 deviceId, ref FingerprintConfig config);
            #endregion

            #endregion
        }

        /// <summary>
        /// Identifies the device in every native call. It is set once in the constructor and never
        /// changed, and it is the only value the == and != operators compare.
        /// </summary>
        private uint prvDeviceID;
        /// <summary>
        /// Shared SDK context handle. Each public method checks it before calling into the SDK and
        /// throws InvalidOperationException if the handle is null or invalid.
        /// </summary>
        private SafeHandleContext prvSafeHandleContext;
        #endregion

        /// <summary>
        /// Exposes the DeviceTypes instance that is created along with each Device; the property
        /// has no setter.
        /// </summary>
        public DeviceTypes DeviceTypes { get { return _DeviceTypes; } }
        private DeviceTypes _DeviceTypes = new DeviceTypes();

        /// <summary>
        /// Internal, so only code in this assembly creates devices and supplies the context and ID.
        /// The three callback delegates are created here, once per instance. The same delegate
        /// objects are then handed to the SDK on every call and stay reachable as long as the
        /// Device does. A delegate created inline at a call site could be collected while native
        /// code still holds its function pointer.
        /// </summary>
        internal Device(SafeHandleContext safeHandle, uint ID)
        {
            this.prvDeviceID = ID;
            this.prvSafeHandleContext = safeHandle;
            // Scan is the ready-to-scan callback that ScanCard and ScanFingerprint pass to the
            // SDK, and ReadScan forwards its calls to OnReadToScan.
            Scan = new OnReadScan(ReadScan);
            AcceptableUserID = new OnAcceptableUserID(Acceptable);
            prvOnLogReceived = new OnLogReceived(this.OnLogReceived);
        }

        #region Accessible Functions
        #region ReadScan
        /// <summary>
        /// Runs when the SDK signals scan readiness during ScanCard or ScanFingerprint. It raises
        /// OnReadToScan with this Device as sender and the SDK's sequence number as argument, and
        /// ignores deviceID. BeginInvoke requires a delegate with exactly one target, which is why
        /// the invocation list is walked instead of calling BeginInvoke on the combined delegate.
        /// Each handler starts on a thread-pool thread and is not awaited, so the native callback
        /// returns at once.
        /// </summary>
        private void ReadScan(uint deviceID, uint sequence)
        {
            // With no subscribers the field is null, so the empty Delegate array makes the loop do
            // nothing.
            foreach (EventHandler<uint> handler in prvOnReadToScan?.GetInvocationList() ?? new Delegate[0])
                handler.BeginInvoke(this, sequence, null, null);
        }

        /// <summary>
        /// User-ID callback passed to GetUserList and GetUserDatabaseInfo. It returns 1 for every
        /// ID the SDK asks about, so the managed side draws no distinction between IDs.
        /// </summary>
        private int Acceptable(string userID)
        {
            return 1;
        }

        /// <summary>
        /// Kept in fields so that each delegate object outlives every native call it is passed to.
        /// Scan serves card and fingerprint scans, and AcceptableUserID serves the user-database
        /// calls.
        /// </summary>
        private OnReadScan Scan;
        private OnAcceptableUserID AcceptableUserID;

        /// <summary>
        /// Subscribing only combines the handler into the backing field. Unlike OnOnlineLog, adding
        /// or removing a handler never calls into the SDK; handlers receive the scan sequence
        /// number from ReadScan on thread-pool threads.
        /// </summary>
        public event EventHandler<uint> OnReadToScan
        { add { prvOnReadToScan += value; } remove { prvOnReadToScan -= value; } }
        #endregion

        #region Log
        /// <summary>
        /// Native log callback registered by StartMonitoringLog. It copies the needed fields out of
        /// the by-ref EventLog into one EventLogArg shared by all subscribers, and a null UserID
        /// becomes 0. The copy has to happen first, because a ref parameter cannot be captured and
        /// the handlers run later on other threads. Each OnOnlineLog handler is started with
        /// BeginInvoke, and 0 is returned to the SDK without waiting.
        /// </summary>
        private int OnLogReceived(uint deviceID, ref EventLog log)
        {
            var arg = new EventLogArg(log.ID, log.UserID.GetValueOrDefault(), this, log.DateTime, log.Code);
            foreach (EventHandler<EventLogArg> handler in prvOnlineLog?.GetInvocationList() ?? new Delegate[0])
                handler.BeginInvoke(this, arg, null, null);
            return 0;
        }

        /// <summary>
        /// The delegate handed to StartMonitoringLog. Holding it on the instance keeps it alive
        /// while monitoring runs, for as long as the Device itself is reachable.
        /// </summary>
        private OnLogReceived prvOnLogReceived;
        /// <summary>
        /// Backing field for OnReadToScan. It is null when no handler is attached, and ReadScan
        /// treats that as an empty list.
        /// </summary>
        private EventHandler<uint> prvOnReadToScan;
        /// <summary>
        /// Ties the SDK's live log monitoring to the number of subscribers: the first subscriber
        /// starts monitoring, and removing the last one stops it. For example, adding A leaves one
        /// target, so StartMonitoringLog runs. Adding B leaves two, and nothing is called. Removing
        /// A leaves one. Removing B leaves null, the count reads as 0, and StopMonitoringLog runs.
        /// </summary>
        public event EventHandler<EventLogArg> OnOnlineLog
        {
            add
            {
                prvOnlineLog += value;
                // The length is read after combining, so only the change to exactly one target
                // starts monitoring. Adding null to an empty event leaves the field null, the
                // comparison is false, and nothing starts.
                if (prvOnlineLog?.GetInvocationList().Length == 1)
                    API.StartMonitoringLog(prvSafeHandleContext, prvDeviceID, prvOnLogReceived);
            }
            remove
            {
                prvOnlineLog -= value;
                // A null field after removal counts as 0, and that is the only case that stops
                // monitoring. This also applies when the field was already null, so a remove with
                // no earlier add still calls StopMonitoringLog.
                if ((prvOnlineLog?.GetInvocationList().Length ?? 0) == 0)
                    API.StopMonitoringLog(prvSafeHandleContext, prvDeviceID);
            }
        }
        /// <summary>
        /// Backing field for OnOnlineLog. Its target count drives the start and stop calls in the
        /// accessors above.
        /// </summary>
        private EventHandler<EventLogArg> prvOnlineLog;
        #endregion

        #region Device Functions
        /// <summary>
        /// Retrieves information from the device.
        /// </summary>
        public DeviceInfo? GetDeviceInfo()
        {
            // Reads as "context present and not invalid". For a null context, ?. gives null, !
            // keeps it null, and ?? turns it into false. IsInvalid true gives !true, which is
            // false. Only a non-null, valid handle passes. Every public method below begins with
            // this same test and falls through to the context exception otherwise.
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                SupremaErrorCode Result;
                // The initial value is overwritten, because an out argument is always assigned by
                // the call. The nullable return type is never null here, since failure throws
                // instead.
                DeviceInfo di = new DeviceInfo();

                Result = API.GetDeviceInfo(prvSafeHandleContext, prvDeviceID, out di);
                if (Result == SupremaErrorCode.SUCCESS)
                {
                    return di;
                }
                throw new InvalidOperationException($"GetDeviceInfo Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Connects to the device using current device information saved on the Context.
        /// </summary>
        public bool Connect()
        {
            // The bool return is true whenever the method returns at all, because every failure
            // throws InvalidOperationException. The same holds for Disconnect and every Set*,
            // Remove* and Enrol wrapper below.
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                SupremaErrorCode Result = API.ConnectDevice(prvSafeHandleContext, prvDeviceID);
                if (Result == SupremaErrorCode.SUCCESS)
                    return true;
                throw new InvalidOperationException($"GetDeviceInfo Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Disconnects to the device.
        /// </summary>
        public bool Disconnect()
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                // Calls the SDK's disconnect for the stored ID. The context check and the SUCCESS
                // test follow the same pattern as Connect.
                SupremaErrorCode Result = API.DisconnectDevice(prvSafeHandleContext, prvDeviceID);
                if (Result == SupremaErrorCode.SUCCESS)
                    return true;
                throw new InvalidOperationException($"GetDeviceInfo Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Retrieves the factory config of the device.
        /// </summary>
        public FactoryConfig? GetFactoryConfig()
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                SupremaErrorCode Result;
                FactoryConfig fc = new FactoryConfig();

                // The factory configuration comes back through an out struct. Like GetDeviceInfo,
                // the nullable result is either a filled value or an exception, never null.
                Result = API.GetFactoryConfig(prvSafeHandleContext, prvDeviceID, out fc);
                if (Result == SupremaErrorCode.SUCCESS)
                {
                    return fc;
                }
                throw new InvalidOperationException($"GetFactoryConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }
        #endregion

        #region System Functions

        /// <summary>
        /// Gets system setting from the device.
        /// </summary>
        public SystemConfig? GetSystemConfig()
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                SystemConfig result = new SystemConfig();
                // Each Get*Config wrapper below follows this shape: the SDK fills the out struct,
                // and the struct is returned as a nullable that is never null.
                SupremaErrorCode Result = API.GetSystemConfig(prvSafeHandleContext, prvDeviceID, out result);
                if (Result == SupremaErrorCode.SUCCESS)
                    return result;
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Applies system setting to the device.
        /// </summary>
        public bool SetSystemConfig(SystemConfig config)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                // config is a by-value copy, so passing it by ref to the SDK cannot change the
                // caller's struct even if the SDK writes to it. This applies to every Set*Config
                // wrapper.
                SupremaErrorCode Result = API.SetSystemConfig(prvSafeHandleContext, prvDeviceID, ref config);
                if (Result == SupremaErrorCode.SUCCESS)
                {
                    return true;
                }
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Gets the authentication configuration of the device.
        /// </summary>
        public AUTHConfig? GetAuthConfig()
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                AUTHConfig result = new AUTHConfig();
                // Returns the authentication settings the device currently holds. To change them,
                // read this value, edit the copy and pass it to SetAuthConfig.
                SupremaErrorCode Result = API.GetAuthConfig(prvSafeHandleContext, prvDeviceID, out result);
                if (Result == SupremaErrorCode.SUCCESS)
                    return result;
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Sets the authentication configuration to the device.
        /// </summary>
        public bool SetAuthConfig(AUTHConfig config)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                // Sends the whole AUTHConfig struct in one call. Fields the caller left at their
                // default values are sent as they are.
                SupremaErrorCode Result = API.SetAuthConfig(prvSafeHandleContext, prvDeviceID, ref config);
                if (Result == SupremaErrorCode.SUCCESS)
                {
                    return true;
                }
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Gets the display configuration of the device.
        /// </summary>
        public DisplayConfig? GetDisplayConfig()
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                DisplayConfig result = new DisplayConfig();
                // Display settings come back as a DisplayConfig filled by the SDK in a single
                // call.
                SupremaErrorCode Result = API.GetDisplayConfig(prvSafeHandleContext, prvDeviceID, out result);
                if (Result == SupremaErrorCode.SUCCESS)
                    return result;
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Applies the display configuration to the device.
        /// </summary>
        public bool SetDisplayConfig(DisplayConfig config)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                // Writes the full DisplayConfig. Starting from GetDisplayConfig's result keeps
                // unedited fields at their current device values.
                SupremaErrorCode Result = API.SetDisplayConfig(prvSafeHandleContext, prvDeviceID, ref config);
                if (Result == SupremaErrorCode.SUCCESS)
                    return true;
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Gets the IP configuration from the device.
        /// </summary>
        public IpConfig? GetIPConfig()
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                IpConfig result = new IpConfig();
                // Reads the IP settings over the normal device connection. GetIPConfigViaUDP calls
                // the UDP entry point with the same struct type.
                SupremaErrorCode Result = API.GetIPConfig(prvSafeHandleContext, prvDeviceID, out result);
                if (Result == SupremaErrorCode.SUCCESS)
                    return result;
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Applies the IP configuration to the device.
        /// </summary>
        public bool SetIPConfig(IpConfig config)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                // Applies the IpConfig over the normal connection. SetIPConfigViaUDP is the UDP
                // counterpart and takes the same struct.
                SupremaErrorCode Result = API.SetIPConfig(prvSafeHandleContext, prvDeviceID, ref config);
                if (Result == SupremaErrorCode.SUCCESS)
                    return true;
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Gets the IP configuration with UDP from the device.
        /// </summary>
        public IpConfig? GetIPConfigViaUDP()
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                IpConfig result = new IpConfig();
                // Identical to GetIPConfig apart from the entry point. It fills an IpConfig
                // through the UDP variant.
                SupremaErrorCode Result = API.GetIPConfigViaUDP(prvSafeHandleContext, prvDeviceID, out result);
                if (Result == SupremaErrorCode.SUCCESS)
                    return result;
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Applies the IP configuration with UDP to the device.
        /// </summary>
        public bool SetIPConfigViaUDP(IpConfig config)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                // Identical to SetIPConfig apart from the UDP entry point. The caller's struct is
                // copied before it is passed by ref.
                SupremaErrorCode Result = API.SetIPConfigViaUDP(prvSafeHandleContext, prvDeviceID, ref config);
                if (Result == SupremaErrorCode.SUCCESS)
                    return true;
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Gets the TNA configuration from the device.
        /// </summary>
        public TNAConfig? GetTNAConfig()
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                TNAConfig result = new TNAConfig();
                // Reads the TNAConfig struct in one call, with the same success-or-throw handling
                // as the other configuration getters.
                SupremaErrorCode Result = API.GetTNAConfig(prvSafeHandleContext, prvDeviceID, out result);
                if (Result == SupremaErrorCode.SUCCESS)
                    return result;
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Applies the TNA configuration to the device.
        /// </summary>
        public bool SetTNAConfig(TNAConfig config)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                // Writes the TNAConfig struct. A by-value copy is passed by ref, so the caller's
                // value stays unchanged.
                SupremaErrorCode Result = API.SetTNAConfig(prvSafeHandleContext, prvDeviceID, ref config);
                if (Result == SupremaErrorCode.SUCCESS)
                    return true;
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Gets the card configuration from the device.
        /// </summary>
        public CardConfig? GetCardConfig()
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                CardConfig result = new CardConfig();
                // Fills a CardConfig struct from the device.
                SupremaErrorCode Result = API.GetCardConfig(prvSafeHandleContext, prvDeviceID, out result);
                if (Result == SupremaErrorCode.SUCCESS)
                    return result;
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Applies the card configuration to the device.
        /// </summary>
        public bool SetCardConfig(CardConfig config)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                // Sends the CardConfig copy to the device and returns true, or throws with the SDK
                // code.
                SupremaErrorCode Result = API.SetCardConfig(prvSafeHandleContext, prvDeviceID, ref config);
                if (Result == SupremaErrorCode.SUCCESS)
                    return true;
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Gets the fingerprint configuration from the device.
        /// </summary>
        public FingerprintConfig? GetFingerprintConfig()
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                FingerprintConfig result = new FingerprintConfig();
                // Fills a FingerprintConfig struct from the device.
                SupremaErrorCode Result = API.GetFingerprintConfig(prvSafeHandleContext, prvDeviceID, out result);
                if (Result == SupremaErrorCode.SUCCESS)
                    return result;
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Applies the fingerprint configuration to the device.
        /// </summary>
        public bool SetFingerprintConfig(FingerprintConfig config)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                // Sends the FingerprintConfig copy to the device. As with all setters, a
                // non-SUCCESS code becomes an InvalidOperationException.
                SupremaErrorCode Result = API.SetFingerprintConfig(prvSafeHandleContext, prvDeviceID, ref config);
                if (Result == SupremaErrorCode.SUCCESS)
                    return true;
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }
        #endregion

        #region User Functions
        /// <summary>
        /// Gets the list of user ID in the user database of the device.
        /// </summary>
        /// <returns>The list of user IDs, or null when the database is empty.</returns>
        public long[] GetUserList()
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                uint numUsers = 0;
                IntPtr idsObj = IntPtr.Zero;
                // The number of user IDs in user database
                SupremaErrorCode Result = API.GetUserList(prvSafeHandleContext, prvDeviceID, out idsObj, out numUsers, AcceptableUserID);
                if (Result == SupremaErrorCode.SUCCESS)
                {
                    // A zero count returns null rather than an empty array and skips Release, so
                    // callers must check for null.
                    if (numUsers != 0)
                    {
                        // Each ID takes up a fixed 32-byte slot, so the block is numUsers × 32
                        // bytes. For 3 users, 96 bytes are copied before the SDK buffer is
                        // released.
                        var data = new byte[numUsers * 32];
                        Marshal.Copy(idsObj, data, 0, data.Length);
                        API.Release(idsObj);

                        var userIds = new long[numUsers];
                        for (int i = 0; i < numUsers; i++)
                            userIds[i] = long.Parse(Encoding.ASCII.GetString(data, i * 32, 32).Trim());
                        return userIds;
                    }
                    return null;
                }
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Gets the information of specific user IDs stored in the user database from the device.
        /// </summary>
        /// <param name="userIds">The user IDs to get.</param>
        /// <returns>A <see cref="UserBlob"/> structure of user.</returns>
        public UserBlob[] GetUserInfo(long[] userIds, UnmanagedMemoryScope scope)
        {
            // scope is checked before the context, so a null scope throws even when the context is
            // also invalid.
            if (scope == null)
                throw new InvalidOperationException("Please Initialize UnmanegedMemoryScope");

            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                IntPtr userIds_ptr = IntPtr.Zero;
                var ids_data = new List<byte>();
                // Each id is written as its decimal ASCII digits, followed by zero bytes up to 32.
                // For 1234 that is four digit bytes and 28 zeros. A long prints as at most 20
                // characters, so 32 - item.Length never goes negative.
                var zeros = new byte[32];
                foreach (var id in userIds)
                {
                    var item = Encoding.ASCII.GetBytes(id.ToString());
                    ids_data.AddRange(item);
                    ids_data.AddRange(zeros.Take(32-item.Length));
                }
                // The packed ids are copied into unmanaged memory because the SDK takes a raw
                // pointer. The block is freed right after the call, before the result is checked,
                // so it is released on both the success and the failure path.
                userIds_ptr = Marshal.AllocHGlobal(ids_data.Count);
                Marshal.Copy(ids_data.ToArray(), 0, userIds_ptr, ids_data.Count);

                // One default blob is preallocated per id. The SDK fills them in place through the
                // [In, Out] array marshalling, in the same order as userIds.
                var blobs = new UserBlob[userIds.Length];
                var Result = API.GetUserInfos(prvSafeHandleContext, prvDeviceID, userIds_ptr, (uint)userIds.Length, blobs);
                Marshal.FreeHGlobal(userIds_ptr);

                if (Result == SupremaErrorCode.SUCCESS)
                {
                    // Only non-zero finger, face and card pointers go to scope.SetIntPtr. The
                    // returned blobs still hold those pointers, so they are only as usable as the
                    // scope keeps them.
                    foreach (var blob in blobs)
                    {
                        if(blob.pFinger!=IntPtr.Zero)
                            scope.SetIntPtr(blob.pFinger);
                        if (blob.pface != IntPtr.Zero)
                            scope.SetIntPtr(blob.pface);
                        if (blob.pCard!= IntPtr.Zero)
                            scope.SetIntPtr(blob.pCard);
                    }
                    return blobs;
                }
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Removes all users in the user database of the device.
        /// </summary>
        public bool RemoveAllUsers()
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                // Clears every user on the device in one call, with no id buffer to build or free.
                var Result = API.RemoveAllUser(prvSafeHandleContext, prvDeviceID);
                if (Result == SupremaErrorCode.SUCCESS)
                    return true;
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Removes specific user IDs stored in the user database from the device.
        /// </summary>
        /// <param name="userIds">The user IDs to delete.</param>
        public bool RemoveUsers(long[] userIds)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                IntPtr userIds_ptr = IntPtr.Zero;
                var ids_data = new List<byte>();
                var zeros = new byte[32];
                // Builds the same 32-byte-per-id buffer as GetUserInfo. The two encodings must
                // stay identical for the SDK to read the ids the same way.
                foreach (var id in userIds)
                {
                    var item = Encoding.ASCII.GetBytes(id.ToString());
                    ids_data.AddRange(item);
                    ids_data.AddRange(zeros.Take(32 - item.Length));
                }
                // Unmanaged copy of the id slots. It is freed immediately after RemoveUser
                // returns, whatever the result.
                userIds_ptr = Marshal.AllocHGlobal(ids_data.Count);
                Marshal.Copy(ids_data.ToArray(), 0, userIds_ptr, ids_data.Count);

                var Result = API.RemoveUser(prvSafeHandleContext, prvDeviceID, userIds_ptr,(uint)userIds.Length);
                Marshal.FreeHGlobal(userIds_ptr);

                if (Result == SupremaErrorCode.SUCCESS)
                    return true;
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }
        #endregion

        #region Log Functions
        /// <summary>
        /// Applies device's local time.
        /// </summary>
        public bool SetDateTime(DateTime dateTime)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                // Converts to UTC first, so the device receives epoch seconds whatever the
                // caller's DateTimeKind; an Unspecified value is treated as local by
                // ToUniversalTime. A UTC time 10 seconds after the epoch becomes 10, and fractions
                // of a second are dropped by the integer division.
                uint UnixTime = (uint)((dateTime.ToUniversalTime().Ticks - OriginalTime) / SecondTicks);
                UnixTime = UnixTime > 0 ? UnixTime : 0;
                var Result = API.SetDeviceTime(prvSafeHandleContext, prvDeviceID, UnixTime);

                if (Result == SupremaErrorCode.SUCCESS)
                    return true;
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Gets device's local time.
        /// </summary>
        public DateTime GetDateTime()
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                uint UnixTime;
                // The device reports its clock as epoch seconds through the out parameter.
                var Result = API.GetDeviceTime(prvSafeHandleContext, prvDeviceID, out UnixTime);

                if (Result == SupremaErrorCode.SUCCESS)
                    return new DateTime(UnixTime * SecondTicks + Device.OriginalTime, DateTimeKind.Utc).ToLocalTime();
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Gets logs (access and system events) from the device.
        /// </summary>
        /// <param name="eventId">
        /// The ID of the event where the log starts. If it is null, the log of the latest event is retrieved.
        /// </param>
        /// <param name="amount">
        /// The number of logs. If it is greater than the total number of event, all logs are received.
        /// If it is null, the only log that is requested is received.
        /// (If the eventId is null, latest logs are returned.)
        /// </param>
        public EventLog[] GetDeviceLog(uint? eventId, uint? amount)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                IntPtr ptr;
                uint num = 0;
                // A null eventId or amount is sent as 0.
                var Result = API.GetLog(prvSafeHandleContext, prvDeviceID, eventId.GetValueOrDefault(), amount.GetValueOrDefault(), out ptr, out num);

                if (Result == SupremaErrorCode.SUCCESS)
                {
                    IntPtr item = ptr;
                    EventLog[] array = new EventLog[num];
                    // The SDK array is walked by the marshalled size of EventLog, so with 3 logs
                    // of size S the structs are read at offsets 0, S and 2S. PtrToStructure copies
                    // each one, so the managed array stays valid after Release. With 0 logs the
                    // loop does not run and an empty array is returned.
                    int structSize=Marshal.SizeOf(typeof(EventLog));
                    for (int i = 0; (ulong)i < (ulong)num; i++)
                    {
                        array[i] = Marshal.PtrToStructure<EventLog>(item);
                        item += structSize;
                    }

                    // Released only after every struct has been copied out; reading through item
                    // after this point would touch memory the SDK has reclaimed.
                    API.Release(ptr);

                    return array;
                }
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Gets filtered logs (access and system events) from the device.
        /// </summary>
        /// <param name="eventId">
        /// The ID of the event where the log starts. If it is null, the log of the latest event is retrieved.
        /// </param>
        /// <param name="eventCode">
        /// The <see cref="EventCode"/> to be filtered and returned.
        /// </param>
        /// <param name="From">The inclusive start <see cref="DateTime"/> to filter the logs.</param>
        /// <param name="To">The inclusive end <see cref="DateTime"/> to filter the logs.</param>
        public EventLog[] GetDeviceFilteredLog(uint? eventId, EventCode eventCode, DateTime? From, DateTime? To)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                IntPtr ptr;
                uint num = 0, from = 0, to = 0;
                // A missing From or To is sent as 0. A supplied bound is converted the same way as
                // SetDateTime's value: to UTC, then to whole epoch seconds.
                if (From.HasValue)
                {
                    var From_value = From.Value;
                    From_value = From_value.ToUniversalTime();
                    from = (uint)((From_value.Ticks - Device.OriginalTime) / Device.SecondTicks);
                }
                to = 0;
                if (To.HasValue)
                {
                    var To_Value = To.Value;
                    To_Value = To_Value.ToUniversalTime();
                    to = (uint)((To_Value.Ticks - Device.OriginalTime) / Device.SecondTicks);
                }
                from = from >= 0 ? from : 0;
                to = to >= 0 ? to : 0;
                // eventCode is narrowed to ushort for the SDK, and tnaKey is always 0. The eventId
                // rule matches GetDeviceLog, where null is sent as 0.
                var Result = API.GetFilteredLog(prvSafeHandleContext, prvDeviceID, eventId.GetValueOrDefault(), (ushort)eventCode, from, to, 0, out ptr, out num);

                if (Result == SupremaErrorCode.SUCCESS)
                {
                    IntPtr item = ptr;
                    EventLog[] array = new EventLog[num];
                    // Copies the filtered results with the same stride walk and the same release
                    // order as GetDeviceLog.
                    int structSize = Marshal.SizeOf(typeof(EventLog));
                    for (int i = 0; (ulong)i < (ulong)num; i++)
                    {
                        array[i] = Marshal.PtrToStructure<EventLog>(item);
                        item += structSize;
                    }

                    API.Release(ptr);

                    return array;
                }
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Deletes all logs on the device.
        /// </summary>
        public bool ClearLog()
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                // Deletes the stored log in one call. Logs already copied into managed arrays by
                // GetDeviceLog stay intact.
                var Result = API.ClearLog(prvSafeHandleContext, prvDeviceID);

                if (Result == SupremaErrorCode.SUCCESS)
                    return true;
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }
        #endregion

        #region Card Functions
        /// <summary>
        /// Read a card from reader attached on a connected device
        /// </summary>
        /// <returns cref="Card"> CSN card object. </returns>
        /// <remarks>
        /// SUCCESS                       Operation was successful
        /// INVALID_CONTEXT               SDK context is invalid
        /// INVALID_ARGUMENT              Target device ID is a invalid
        /// DEVICE_NOT_SET                Device is not set in SDK context
        /// INVALID_GENERAL_CARDTYPE      Can't recognize card obtained from device.
        /// INVALID_GENERAL_CARDID        Can't recognize card obtained from device.
        /// TIMEOUT_SCAN                  Timeout error occured while scanning card
        /// CANCELED                      Operation was cancelled by user
        /// CARD_READ_OPERATION_FAIL      Failed to read a card from device
        /// INVALID_DEVICE_ID             No device is connected with corresponding ID
        /// CARD_SUPPORTED_IN_BLESTATION  The card does not support BLE Station
        /// BLE_DEVICE_BUSY               BLE device is busy for response
        /// UNKNOWN                       Errors unknown
        /// </remarks>
        public Card ScanCard()
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                Card card = new Card();
                // The call blocks until the SDK returns. While it runs, the SDK can invoke Scan,
                // which raises OnReadToScan on thread-pool threads, so UI handlers must switch
                // back to their own thread.
                SupremaErrorCode Result = API.ScanCard(prvSafeHandleContext, prvDeviceID, out card, Scan);

                if (Result == SupremaErrorCode.SUCCESS)
                {
                    return card;
                }
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }
        #endregion

        #region Fingerprint Functions
        /// <summary>
        /// Scans a fingerprint from the sensor into the given <see cref="Fingerprint"/>,
        /// or into a new one when none is given.
        /// </summary>
        /// <param name="finger">The Fingerprint to scan.</param>
        /// <param name="index">
        /// The <see cref="FingerprintTemplateIndex"/> of the fingerprint.
        /// Each user can have multiple fingerprints, which can each be scanned and indexed individually.
        /// </param>
        /// <param name="quality">
        /// The quality required for a successful fingerprint scan.
        /// </param>
        /// <param name="templateFormat">
        /// The <see cref="FingerTemplateFormat"/> of the fingerprint.
        /// </param>
        public Fingerprint ScanFingerprint(Fingerprint? finger, FingerprintTemplateIndex index = FingerprintTemplateIndex.One, FingerprintQuality quality = FingerprintQuality.QUALITY_STANDARD, FingerTemplateFormat templateFormat = FingerTemplateFormat.SUPREMA)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                Fingerprint fprnt;
                // A missing fingerprint becomes a default struct. An existing one is copied, so
                // the caller's value is not modified and the scanned result exists only in the
                // returned struct.
                if (finger.HasValue)
                    fprnt = finger.Value;
                else
                    fprnt = new Fingerprint();
                // The enum arguments are cast to the widths the SDK declares: index and quality to
                // uint, templateFormat to byte. Scan lets subscribers learn when the sensor is
                // ready.
                SupremaErrorCode Result = API.ScanFingerprint(prvSafeHandleContext, prvDeviceID, ref fprnt, (uint)index, (uint)quality, (byte)templateFormat, Scan);
                if (Result == SupremaErrorCode.SUCCESS)
                    return fprnt;
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Gets the last fingerprint image encoded as JPEG.
        /// </summary>
        /// <returns>A byte array representing the fingerprint image as a JPEG. </returns>
        public byte[] GetFingerprintImage()
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                IntPtr imageObj;
                uint imageWidth, imageHeight;
                byte[] res;
                SupremaErrorCode Result = API.GetLastFingerprintImage(prvSafeHandleContext, prvDeviceID, out imageObj, out imageWidth, out imageHeight);
                if (Result == SupremaErrorCode.SUCCESS)
                {
                    // The buffer holds width × height bytes, each an 8-bit grey pixel. A 300 by
                    // 400 image copies 120,000 bytes before the SDK buffer is released.
                    res = new byte[imageWidth * imageHeight];
                    Marshal.Copy(imageObj, res, 0, (int)(imageWidth * imageHeight));
                    API.Release(imageObj);

                    // 20,480 is only the stream's starting capacity. The stream grows as the JPEG
                    // encoder writes, and ToArray returns exactly the bytes written.
                    using (MemoryStream memstream = new MemoryStream(20480))
                    {
                        // Gray8 at 96 dpi, with the stride equal to the width because each row is
                        // width bytes with no padding. res is then replaced by the encoded JPEG
                        // bytes, so the method returns a JPEG and not raw pixels.
                        var source = BitmapSource.Create((int)imageWidth, (int)imageHeight, 96, 96, System.Windows.Media.PixelFormats.Gray8, null, res, (int)imageWidth);
                        var encoder = new JpegBitmapEncoder();
                        encoder.Frames.Add(BitmapFrame.Create(source));
                        encoder.Save(memstream);
                        res = memstream.ToArray();
                    }
                    return res;
                }
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }
        #endregion

        #region Enrol Functions
        /// <summary>
        /// Adds users to the device.
        /// </summary>
        public bool EnrolUser(UserBlob[] userBlob, bool overwrite)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                // overwrite maps to 1 or 0. The whole blob array goes to the EnrolUser entry point
                // rather than EnrollUser, marshalled in both directions, and its Length is the
                // user count.
                SupremaErrorCode Result = API.EnrolUser(prvSafeHandleContext, prvDeviceID, userBlob, (uint)userBlob.Length, (byte)(overwrite ? 1 : 0));
                if (Result == SupremaErrorCode.SUCCESS)
                    return true;
                throw new InvalidOperationException($"GetSystemConfig Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }
        #endregion

        #region User Database
        /// <summary>
        /// Gets the number of users, cards, fingerprints and faces stored in the user database of the device.
        /// </summary>
        public UserDatabaseInfo GetUserDatabaseInfo()
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                uint numUsers = 0, numCards = 0, numFingers = 0, numFaces = 0;
                // AcceptableUserID is passed as the user-ID callback. The four uint counts are
                // cast to int for the UserDatabaseInfo properties.
                SupremaErrorCode Result = API.GetUserDatabaseInfo(prvSafeHandleContext, prvDeviceID, out numUsers, out numCards, out numFingers, out numFaces, AcceptableUserID);
                if (Result == SupremaErrorCode.SUCCESS)
                    return new UserDatabaseInfo { Card=(int)numCards, Face = (int)numFaces, Finger =(int)numFingers, User =(int)numUsers};
                throw new InvalidOperationException($"GetUserDatabaseInfo Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }
        #endregion

        #region AC (Access Control) Zone
        /// <summary>
        /// Gets information of specific access group IDs stored in the device.
        /// </summary>
        /// <param name="ids">The access group IDs to get. Specify nothing to refer to all access group IDs.</param>
        /// <returns>An array of <see cref="AccessGroup"/> structures.</returns>
        public AccessGroup[] GetAccessGroups(IEnumerable<uint> ids=null)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                IntPtr resPtr = IntPtr.Zero;
                uint numAccessGroups = 0;
                AccessGroup[] resItem = null;
                SupremaErrorCode result;
                // A null ids selects the get-all entry point. An empty sequence is not null, so it
                // goes to GetAccessGroup with a count of 0. ids is enumerated twice, once by
                // ToArray and once by Count, so a lazy sequence must yield the same items both
                // times.
                if (ids != null)
                    result = API.GetAccessGroup(prvSafeHandleContext, prvDeviceID, ids.ToArray(), (uint)ids.Count(), out resPtr, out numAccessGroups);
                else
                    result = API.GetAllAccessGroup(prvSafeHandleContext, prvDeviceID, out resPtr, out numAccessGroups);

                if (result == SupremaErrorCode.SUCCESS)
                {
                    // Each struct is copied with PtrToStructure from resPtr plus i × structSize,
                    // and then the whole SDK block is released. With 2 groups of size S the reads
                    // happen at offsets 0 and S.
                    resItem = new AccessGroup[(int)numAccessGroups];
                    int structSize = Marshal.SizeOf(typeof(AccessGroup));
                    for (int i = 0; i < numAccessGroups; i++)
                        resItem[i] = Marshal.PtrToStructure<AccessGroup>(IntPtr.Add(resPtr, i * structSize));
                    API.Release(resPtr);
                    return resItem;
                }
                throw new InvalidOperationException($"GetUserDatabaseInfo Suprema Return Error {result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Adds access group to the device.
        /// </summary>
        public bool SetAccessGroups(AccessGroup[] accessGroups)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                // The managed array is marshalled directly, and its Length is the count the SDK
                // receives.
                SupremaErrorCode Result = API.SetAccessGroup(prvSafeHandleContext, prvDeviceID, accessGroups, (uint)accessGroups.Length);
                if (Result == SupremaErrorCode.SUCCESS)
                    return true;
                throw new InvalidOperationException($"GetUserDatabaseInfo Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Removes specific access group IDs stored in the device.
        /// </summary>
        /// <param name="ids">The access group IDs to delete. Specify nothing to refer to all access group IDs.</param>
        public bool RemoveAccessGroups(IEnumerable<uint> ids = null)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                SupremaErrorCode Result;
                // A null ids removes every access group through RemoveAllAccessGroup. An empty
                // sequence instead calls RemoveAccessGroup with no ids.
                if (ids != null)
                    Result = API.RemoveAccessGroup(prvSafeHandleContext, prvDeviceID, ids.ToArray(), (uint)ids.Count());
                else
                    Result = API.RemoveAllAccessGroup(prvSafeHandleContext, prvDeviceID);
                if (Result == SupremaErrorCode.SUCCESS)
                    return true;

                throw new InvalidOperationException($"GetUserDatabaseInfo Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }



        /// <summary>
        /// Gets information of specific access level IDs stored in the device.
        /// </summary>
        /// <param name="ids">The access level IDs to get. Specify nothing to refer to all access level IDs.</param>
        /// <returns>An array of <see cref="AccessLevel"/> structures.</returns>
        public AccessLevel[] GetAccessLevels(IEnumerable<uint> ids = null)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                IntPtr resPtr = IntPtr.Zero;
                uint numAccessLevels = 0;
                AccessLevel[] resItem = null;
                SupremaErrorCode result;
                // Same null-versus-empty choice as GetAccessGroups: null fetches all access
                // levels, while an empty sequence asks for none by id.
                if (ids != null)
                    result = API.GetAccessLevel(prvSafeHandleContext, prvDeviceID, ids.ToArray(), (uint)ids.Count(), out resPtr, out numAccessLevels);
                else
                    result = API.GetAllAccessLevel(prvSafeHandleContext, prvDeviceID, out resPtr, out numAccessLevels);

                if (result == SupremaErrorCode.SUCCESS)
                {
                    // Copies numAccessLevels AccessLevel structs at multiples of the marshalled
                    // size, then releases the SDK block.
                    resItem = new AccessLevel[(int)numAccessLevels];
                    int structSize = Marshal.SizeOf(typeof(AccessLevel));
                    for (int i = 0; i < numAccessLevels; i++)
                        resItem[i] = Marshal.PtrToStructure<AccessLevel>(IntPtr.Add(resPtr, i * structSize));
                    API.Release(resPtr);
                    return resItem;
                }
                throw new InvalidOperationException($"GetUserDatabaseInfo Suprema Return Error {result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Adds access level to the device.
        /// </summary>
        public bool SetAccessLevels(AccessLevel[] accessLevels)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                // Sends the AccessLevel array as is, with its Length as the count.
                SupremaErrorCode Result = API.SetAccessLevel(prvSafeHandleContext, prvDeviceID, accessLevels, (uint)accessLevels.Length);
                if (Result == SupremaErrorCode.SUCCESS)
                    return true;
                throw new InvalidOperationException($"GetUserDatabaseInfo Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Removes specific access level IDs stored in the device.
        /// </summary>
        /// <param name="ids">The access level IDs to delete. Specify nothing to refer to all access level IDs.</param>
        public bool RemoveAccessLevels(IEnumerable<uint> ids = null)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                SupremaErrorCode Result;
                // A null ids removes all access levels; a non-null sequence removes only its ids,
                // even when it is empty.
                if (ids != null)
                    Result = API.RemoveAccessLevel(prvSafeHandleContext, prvDeviceID, ids.ToArray(), (uint)ids.Count());
                else
                    Result = API.RemoveAllAccessLevel(prvSafeHandleContext, prvDeviceID);
                if (Result == SupremaErrorCode.SUCCESS)
                    return true;

                throw new InvalidOperationException($"GetUserDatabaseInfo Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }


        /// <summary>
        /// Gets information of specific access schedule IDs stored in the device.
        /// </summary>
        /// <param name="ids">The access schedule IDs to get. Specify nothing to refer to all access schedule IDs.</param>
        /// <returns>An array of <see cref="CSP_Schedule"/> structures.</returns>
        public CSP_Schedule[] GetAccessSchedules(IEnumerable<uint> ids = null)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                IntPtr resPtr = IntPtr.Zero;
                uint numAccessSchedules = 0;
                CSP_Schedule[] resItem = null;
                SupremaErrorCode result;
                // Null ids fetches all schedules, and otherwise only the listed ids are fetched.
                // ids is enumerated twice here as well.
                if (ids != null)
                    result = API.GetAccessSchedule(prvSafeHandleContext, prvDeviceID, ids.ToArray(), (uint)ids.Count(), out resPtr, out numAccessSchedules);
                else
                    result = API.GetAllAccessSchedule(prvSafeHandleContext, prvDeviceID, out resPtr, out numAccessSchedules);

                if (result == SupremaErrorCode.SUCCESS)
                {
                    // CSP_Schedule structs are copied one marshalled size apart and the SDK block
                    // is then released, so the returned array does not depend on SDK memory.
                    resItem = new CSP_Schedule[(int)numAccessSchedules];
                    int structSize = Marshal.SizeOf(typeof(CSP_Schedule));
                    for (int i = 0; i < numAccessSchedules; i++)
                        resItem[i] = Marshal.PtrToStructure<CSP_Schedule>(IntPtr.Add(resPtr, i * structSize));
                    API.Release(resPtr);
                    return resItem;
                }
                throw new InvalidOperationException($"GetUserDatabaseInfo Suprema Return Error {result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Adds access schedule to the device.
        /// </summary>
        public bool SetAccessSchedules(CSP_Schedule[] accessSchedules)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                // Sends the CSP_Schedule array as is, with its Length as the count.
                SupremaErrorCode Result = API.SetAccessSchedule(prvSafeHandleContext, prvDeviceID, accessSchedules, (uint)accessSchedules.Length);
                if (Result == SupremaErrorCode.SUCCESS)
                    return true;
                throw new InvalidOperationException($"GetUserDatabaseInfo Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Removes specific access schedule IDs stored in the device.
        /// </summary>
        /// <param name="ids">The access schedule IDs to delete. Specify nothing to refer to all access schedule IDs.</param>
        public bool RemoveAccessSchedules(IEnumerable<uint> ids = null)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                SupremaErrorCode Result;
                // A null ids clears every schedule through RemoveAllAccessSchedule. Listed ids go
                // to RemoveAccessSchedule.
                if (ids != null)
                    Result = API.RemoveAccessSchedule(prvSafeHandleContext, prvDeviceID, ids.ToArray(), (uint)ids.Count());
                else
                    Result = API.RemoveAllAccessSchedule(prvSafeHandleContext, prvDeviceID);
                if (Result == SupremaErrorCode.SUCCESS)
                    return true;

                throw new InvalidOperationException($"GetUserDatabaseInfo Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }


        /// <summary>
        /// Gets information of specific holiday group IDs stored in the device.
        /// </summary>
        /// <param name="ids">The holiday group IDs to get. Specify nothing to refer to all holiday group IDs.</param>
        /// <returns>An array of <see cref="HolidayGroup"/> structures.</returns>
        public HolidayGroup[] GetHolidayGroup(IEnumerable<uint> ids = null)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                IntPtr resPtr = IntPtr.Zero;
                uint numHolidayGroups = 0;
                HolidayGroup[] resItem = null;
                SupremaErrorCode result;
                // Null ids fetches all holiday groups, and otherwise only the listed ids are
                // fetched. It follows the same pattern as the other access-control getters.
                if (ids != null)
                    result = API.GetHolidayGroup(prvSafeHandleContext, prvDeviceID, ids.ToArray(), (uint)ids.Count(), out resPtr, out numHolidayGroups);
                else
                    result = API.GetAllHolidayGroup(prvSafeHandleContext, prvDeviceID, out resPtr, out numHolidayGroups);

                if (result == SupremaErrorCode.SUCCESS)
                {
                    // HolidayGroup structs are copied out at i × structSize from resPtr before the
                    // SDK block is released.
                    resItem = new HolidayGroup[(int)numHolidayGroups];
                    int structSize = Marshal.SizeOf(typeof(HolidayGroup));
                    for (int i = 0; i < numHolidayGroups; i++)
                        resItem[i] = Marshal.PtrToStructure<HolidayGroup>(IntPtr.Add(resPtr, i * structSize));
                    API.Release(resPtr);
                    return resItem;
                }
                throw new InvalidOperationException($"GetUserDatabaseInfo Suprema Return Error {result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Adds holiday group to the device.
        /// </summary>
        public bool SetHolidayGroups(HolidayGroup[] holidayGroups)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                // Sends the HolidayGroup array as is, with its Length as the count.
                SupremaErrorCode Result = API.SetHolidayGroup(prvSafeHandleContext, prvDeviceID, holidayGroups, (uint)holidayGroups.Length);
                if (Result == SupremaErrorCode.SUCCESS)
                    return true;
                throw new InvalidOperationException($"GetUserDatabaseInfo Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Removes specific holiday group IDs stored in the device.
        /// </summary>
        /// <param name="ids">The holiday group IDs to delete. Specify nothing to refer to all holiday group IDs.</param>
        public bool RemoveHolidayGroups(IEnumerable<uint> ids = null)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                SupremaErrorCode Result;
                // A null ids clears all holiday groups; a non-null sequence removes only its ids.
                if (ids != null)
                    Result = API.RemoveHolidayGroup(prvSafeHandleContext, prvDeviceID, ids.ToArray(), (uint)ids.Count());
                else
                    Result = API.RemoveAllHolidayGroup(prvSafeHandleContext, prvDeviceID);
                if (Result == SupremaErrorCode.SUCCESS)
                    return true;

                throw new InvalidOperationException($"GetUserDatabaseInfo Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }


        /// <summary>
        /// Gets information of specific door IDs stored in the device.
        /// </summary>
        /// <param name="ids">The door IDs to get. Specify nothing to refer to all door IDs.</param>
        /// <returns>An array of <see cref="Door"/> structures.</returns>
        public Door[] GetDoors(IEnumerable<uint> ids = null)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                IntPtr resPtr = IntPtr.Zero;
                uint numDoors = 0;
                Door[] resItem = null;
                SupremaErrorCode result;
                if (ids != null)
                {
                    // Door ids go to the SDK as a raw buffer, so the array is pinned for the call.
                    var pinnedIds = GCHandle.Alloc(ids.ToArray(), GCHandleType.Pinned);
                    // ids.Count() enumerates the original sequence again rather than the pinned
                    // array. Free runs right after the call, so the array is unpinned as soon as
                    // the SDK returns.
                    result = API.GetDoor(prvSafeHandleContext, prvDeviceID, pinnedIds.AddrOfPinnedObject(), (uint)ids.Count(), out resPtr, out numDoors);
                    pinnedIds.Free();
                }
                else
                    result = API.GetAllDoor(prvSafeHandleContext, prvDeviceID, out resPtr, out numDoors);

                if (result == SupremaErrorCode.SUCCESS)
                {
                    // Door structs are copied out at multiples of the marshalled size, and then
                    // the SDK block is released.
                    resItem = new Door[(int)numDoors];
                    int structSize = Marshal.SizeOf(typeof(Door));
                    for (int i = 0; i < numDoors; i++)
                        resItem[i] = Marshal.PtrToStructure<Door>(IntPtr.Add(resPtr, i * structSize));
                    API.Release(resPtr);
                    return resItem;
                }
                throw new InvalidOperationException($"GetUserDatabaseInfo Suprema Return Error {result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Adds doors to the device.
        /// </summary>
        public bool SetDoors(Door[] doors)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                // Doors go to the SDK as a raw buffer, so the array is pinned for the call.
                var pinnedDoors = GCHandle.Alloc(doors, GCHandleType.Pinned);
                // Pinning a Door[] requires Door to be blittable, because GCHandle.Alloc with
                // Pinned throws ArgumentException otherwise. The handle is freed right after the
                // call, before the result is checked.
                SupremaErrorCode Result = API.SetDoor(prvSafeHandleContext, prvDeviceID, pinnedDoors.AddrOfPinnedObject(), (uint)doors.Length);
                pinnedDoors.Free();
                if (Result == SupremaErrorCode.SUCCESS)
                    return true;
                throw new InvalidOperationException($"GetUserDatabaseInfo Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }

        /// <summary>
        /// Removes specific door IDs stored in the device.
        /// </summary>
        /// <param name="ids">The door IDs to delete. Specify nothing to refer to all door IDs.</param>
        public bool RemoveDoors(IEnumerable<uint> ids = null)
        {
            if (!prvSafeHandleContext?.IsInvalid ?? false)
            {
                SupremaErrorCode Result;
                if (ids != null)
                {
                    // Door ids go to the SDK as a raw buffer, so the array is pinned for the call.
                    var pinnedIds = GCHandle.Alloc(ids.ToArray(), GCHandleType.Pinned);
                    // Door ids are pinned as a uint array whose address is passed as the buffer. A
                    // null ids goes to RemoveAllDoor instead and needs no pinning.
                    Result = API.RemoveDoor(prvSafeHandleContext, prvDeviceID, pinnedIds.AddrOfPinnedObject(), (uint)ids.Count());
                    pinnedIds.Free();
                }
                else
                    Result = API.RemoveAllDoor(prvSafeHandleContext, prvDeviceID);
                if (Result == SupremaErrorCode.SUCCESS)
                    return true;

                throw new InvalidOperationException($"GetUserDatabaseInfo Suprema Return Error {Result}");
            }
            throw new InvalidOperationException("Initialize Suprema Invalid Context pointer");
        }
        #endregion
        #endregion
        #region Compaire Operators
        /// <summary>
        /// Compares only device IDs, through null propagation. Two nulls compare equal, null
        /// against a Device compares unequal, and two Devices with the same ID are equal even if
        /// they use different contexts.
        /// </summary>
        public static bool operator ==(Device d1, Device d2)
                            => d1?.prvDeviceID == d2?.prvDeviceID;

        /// <summary>
        /// Uses the same lifted comparison, so != is exactly the negation of == in every case,
        /// including null operands.
        /// </summary>
        public static bool operator !=(Device d1, Device d2)
            => d1?.prvDeviceID != d2?.prvDeviceID;
        #endregion

        /// <summary>
        /// Falls back to object's reference-based hash, so it agrees with Equals rather than with
        /// ==. Two Devices with the same ID usually hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Object reference equality: two Device instances for ID 5 are == but not Equals.
        /// Hash-based collections and LINQ Distinct use Equals and GetHashCode, so they treat such
        /// instances as different devices.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

    }
}
