/*
 * Drives a ZK attendance terminal through the zkemkeeper CZKEM object, which is created on a
 * dedicated STA dispatcher thread at lowest priority; every prvFace call in this class runs inside
 * a dispatcher callback. Connect posts ConnectDevice to that thread and Disconnect invokes
 * DisconnectDevice, while a one-shot timer probes the device clock and reconnects when the probe
 * fails or the plug-in is disconnected. Live punches arrive through Face_OnAttTransactionEx,
 * become TrafficLog objects and reach OnAuthentication subscribers on the thread pool.
 * GetTrafficLogs reads the stored log with the device disabled between BeginOperation and
 * EndOperation. Connection state sits in one volatile field, and ChangeConnectionState reports
 * only real changes, on the thread pool.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using Solmevel.PlugInManagement;
using Solmevel.Threading;
using Minolin.Time.Device.Service;
using zkemkeeper;
using System.Collections.Generic;

namespace Minolin.Time.Device.Service.PlugIn.ZK
{
    [PlugIn("ZKSeries")]
    [PlugInParameter("IPAddress", typeof(String), "آدرس IP دستگاه")]
    [PlugInParameter("Port", typeof(UInt16), "شماره پورت سرور")]
    public partial class ZKPlugIn : Solmevel.PlugInManagement.PlugIn, ITimeAttendanceDevicePlugIn
    {
        /// <summary>
        /// Shared by every instance and filled once by the static constructor;
        /// GetSupportedTrafficTypes hands out this array itself, not a copy.
        /// </summary>
        private static readonly TrafficTypeData[] SupportedTrafficTypes;

        /// <summary>
        /// Builds 65 entries: ids 1 to 5 with names and the flag true, then 60 generated entries
        /// with the flag false.
        /// </summary>
        static ZKPlugIn()
        {
            List<TrafficTypeData> typeNames = new List<TrafficTypeData>();
            typeNames.Add(new TrafficTypeData(1, "Enter", true));
            typeNames.Add(new TrafficTypeData(2, "Exit", true));
            typeNames.Add(new TrafficTypeData(3, "General", true));
            typeNames.Add(new TrafficTypeData(4, "Mission", true));
            typeNames.Add(new TrafficTypeData(5, "Vacation", true));
            // For i = 1 the id is 101 and the name ends in 1; for i = 60 the id is 160, so
            // generated ids never collide with 1 to 5.
            for (int i = 1; i <= 60; i++)
                typeNames.Add(new TrafficTypeData(100 + i, "Minolin Mode " + i, false));
            SupportedTrafficTypes = typeNames.ToArray();
        }

        [ResourceBound("دستگاه سری ZK")]
        private String prvDescription = "";

        /// <summary>
        /// Raised only by ChangeConnectionState, on a thread-pool thread, and only when the state
        /// actually differs from the stored one.
        /// </summary>
        public event ConnectionStateChangedEventHandler ConnectionStateChanged;
        /// <summary>
        /// رخ‌دادی که پس از احراز هویت موفق فراخوانی می‌شود
        /// </summary>
        public event AuthenticationEventHandler OnAuthentication;

        /// <summary>
        /// Volatile because the timer thread, the dispatcher thread and callers of the
        /// ConnectionState property all read it, so each read sees the latest write.
        /// </summary>
        private volatile ConnectionState prvConnectionState;
        private Dispatcher prvDispatcher;
        /// <summary>
        /// Created inside the dispatcher's start delegate, so it belongs to that STA thread; every
        /// use in this class goes through prvDispatcher.
        /// </summary>
        private CZKEM prvFace;
        private AutoResetEvent prvSleep;

        /// <summary>
        /// The single-argument Timer constructor leaves the timer unscheduled, so no health check
        /// runs until Change is called on it; the state starts as Disconnected and nothing connects
        /// here.
        /// </summary>
        public ZKPlugIn()
            : base()
        {
            prvTimer = new Timer(new TimerCallback(TimerCallBack));
            // CZKEM is a COM object, so it is constructed on the dispatcher's STA thread rather
            // than on the thread building the plug-in.
            prvDispatcher = Dispatcher.Create(delegate
            {
                prvFace = new CZKEM();
            }, null, ApartmentState.STA, ThreadPriority.Lowest);
            prvSleep = new AutoResetEvent(false);
            prvConnectionState = ConnectionState.Disconnected;
        }

        /// <summary>
        /// Each run of TimerCallBack re-arms this timer with a due time and no period, so it never
        /// fires on its own schedule.
        /// </summary>
        private Timer prvTimer;
        /// <summary>
        /// Periodic health check: reads the device time and, on failure or while disconnected,
        /// reconnects. It reschedules itself for 60 seconds later either way, so checking goes on.
        /// </summary>
        private void TimerCallBack(Object state)
        {
            DeviceErrorType prmResult;
            // Runs on the dispatcher thread, where prvFace was created.
            Helper.CustomInvoke(prvDispatcher, n =>
            {
                if (prvConnectionState == ConnectionState.Connected)
                {
                    int curDeviceTime_h = 0;
                    int curDeviceTime_min = 0;
                    int curDeviceTime_s = 0;
                    int curDeviceTime_DD = 0;
                    int curDeviceTime_MM = 0;
                    int curDeviceTime_YY = 0;

                    // The six clock values serve only as a probe; a failed read is treated as a
                    // lost link, so the device is torn down and a new connection is requested.
                    if (!prvFace.GetDeviceTime(MachineNumber, ref curDeviceTime_h, ref curDeviceTime_min,
                        ref curDeviceTime_s, ref curDeviceTime_DD, ref curDeviceTime_MM, ref curDeviceTime_YY))
                    {
                        Disconnect();
                        Connect();
                        n.Result = DeviceErrorType.OperationFailed;
                    }
                }
                else
                {
                    // While not connected, every tick retries Connect, so a device that comes back
                    // is picked up at the next run about 60 seconds later.
                    n.Result = DeviceErrorType.Disconnected;
                    Connect();
                }
            }, out prmResult);
            // A due time of 60000 ms with Timeout.Infinite as period fires exactly once, so a slow
            // run cannot overlap the next one.
            prvTimer.Change(60000, Timeout.Infinite);
        }

        private void ChangeConnectionState(ConnectionState state)
        {
            // isChanged is computed before the write, so storing the same state twice raises
            // nothing the second time.
            Boolean isChanged = state != prvConnectionState;
            prvConnectionState = state;
            // The handler is copied once; a null copy means no one is notified, and subscribers
            // removed after this line may still receive this change.
            var raiser = ConnectionStateChanged;

            if (isChanged)
            {
                // Handler and state travel in an object array to a thread-pool thread, so the
                // caller is not held up by subscribers.
                ThreadPool.QueueUserWorkItem(n =>
                    {
                        Object[] objs = (Object[])n;
                        if (objs[0] != null)
                            ((ConnectionStateChangedEventHandler)objs[0]).Invoke(this, new ConnectionStateChangedEventArgs((ConnectionState)objs[1]));
                    }, new Object[] { raiser, state });
            }
        }

        /// <summary>
        /// Shaped like the SDK's OnAttTransactionEx delegate; turns one live punch into a
        /// TrafficLog and hands it to OnAuthentication subscribers, building nothing when there are
        /// none.
        /// </summary>
        private void Face_OnAttTransactionEx(String EnrollNumber, Int32 IsInValid, Int32 AttState, Int32 VerifyMethod, Int32 Year, Int32 Month, Int32 Day, Int32 Hour, Int32 Minute, Int32 Second, Int32 WorkCode)
        {
            AuthenticationEventHandler raiser = OnAuthentication;
            if (raiser != null)
            {
                TrafficType type;
                // This mapping differs from the one in GetTrafficLogs: here BreakIn becomes Enter
                // and unlisted states General, there BreakIn becomes General and unlisted states
                // Unknown. For example AttState 3 gives Enter here but General there.
                switch ((InOutMode)AttState)
                {
                    case InOutMode.CheckIn:
                        type = TrafficType.Enter;
                        break;
                    case InOutMode.CheckOut:
                        type = TrafficType.Exit;
                        break;
                    case InOutMode.BreakOut:
                        type = TrafficType.Break;
                        break;
                    case InOutMode.BreakIn:
                        type = TrafficType.Enter;
                        break;
                    case InOutMode.OtIn:
                        type = TrafficType.Vacation;
                        break;
                    case InOutMode.OtOut:
                        type = TrafficType.Mission;
                        break;
                    case InOutMode.Normal:
                        type = TrafficType.General;
                        break;
                    default:
                        type = TrafficType.General;
                        break;
                }
                // A punch whose number or date does not convert is dropped here, so the exception
                // does not surface inside the SDK event callback.
                TrafficLog log;
                try
                {
                    // The seconds field is dropped and the authentication is recorded as Card; an
                    // EnrollNumber of "0042" parses to 42.
                    log = new TrafficLog(Int64.Parse(EnrollNumber),
                        new DateTime(Year, Month, Day, Hour, Minute, 0), type, AuthenticatedType.Card,
                        null, null, null, null, null, null, null, false, false, false);
                }
                catch (Exception)
                {
                    return;
                }
                // Subscribers run on a thread-pool thread, so the SDK callback returns without
                // waiting for them.
                ThreadPool.QueueUserWorkItem(n =>
                    {
                        var cd = (Tuple<AuthenticationEventHandler, TrafficLog>)n;
                        cd.Item1.Invoke(this, cd.Item2);
                    }, Tuple.Create(raiser, log));
            }
        }

        /// <summary>
        /// UInt16 targets such as Port are parsed, so "8080" becomes 8080 while "70000" throws an
        /// OverflowException; any other target, such as IPAddress, gets the string unchanged.
        /// </summary>
        protected override object ChangeType(string value, Type targetType)
        {
            if (targetType == typeof(UInt16))
                return UInt16.Parse(value);
            return value;
        }

        /// <summary>
        /// توضیحات معرفی افزونه
        /// </summary>
        public override string Description
        {
            get { return prvDescription; }
        }

        /// <summary>
        /// نسخه‌ی افزونه
        /// </summary>
        public override Version Version
        {
            get { return new Version(1, 0, 0, 0); }
        }

        /// <summary>
        /// Like every member below that only returns NotSupported, this touches neither the device
        /// nor the dispatcher.
        /// </summary>
        public DeviceErrorType AddUserInformation(UserInformation userInformation, Boolean overwrite)
        {
            return DeviceErrorType.NotSupported;
        }

        public int CommandTimeout { get; set; }
        public ConnectionPattern ConnectionPattern
        {
            get { return ConnectionPattern.Event; }
        }
        public DeviceErrorType DeleteAllUsers()
        {
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType DeleteTrafficLogs(ref Nullable<int> userID, ref Nullable<DateTime> from, ref Nullable<DateTime> to, ref LogType logType)
        {
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType DeleteUser(int userID)
        {
            return DeviceErrorType.NotSupported;
        }
        public int DeviceID { get; set; }
        public DeviceErrorType ExecuteCommand(string command, string input, out string output)
        {
            output = null;
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType GetCardReaderState(out bool state)
        {
            state = false;
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType GetDeviceDateTime(out Nullable<DateTime> dateTime)
        {
            dateTime = null;
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType GetDeviceInfo(out NameValueCollection infoes)
        {
            infoes = null;
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType GetDeviceSoundVolume(out int soundVolume)
        {
            soundVolume = 0;
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType GetFaceDetectorState(out bool state)
        {
            state = false;
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType GetFingerprintReaderState(out bool state)
        {
            state = false;
            return DeviceErrorType.NotSupported;
        }
        /// <summary>
        /// A fixed length of 9 is reported with success, without asking the device.
        /// </summary>
        public DeviceErrorType GetIDLength(out byte length)
        {
            length = 9;
            return DeviceErrorType.None;
        }
        public AuthenticationType[] GetSupportedAuthenticationTypes()
        {
            return new AuthenticationType[] { AuthenticationType.Card, AuthenticationType.Fingerprint };
        }
        /// <summary>
        /// Callers that change elements of this array change them for every instance.
        /// </summary>
        public DeviceErrorType GetSupportedTrafficTypes(out TrafficTypeData[] typeNames)
        {
            typeNames = SupportedTrafficTypes;
            return DeviceErrorType.None;
        }
        public DeviceErrorType GetTimeGap(out byte gapWidth)
        {
            gapWidth = 0;
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType GetTrafficLogCount(ref Nullable<int> userID, ref Nullable<DateTime> from, ref Nullable<DateTime> to, ref LogType logType, out int logCount)
        {
            logCount = 0;
            return DeviceErrorType.NotSupported;
        }

        /// <summary>
        /// Only from reaches the callback, as n.Arg, and it acts as a lower bound on record time; a
        /// null from keeps every record that converts. n.Output is set only when the read succeeds.
        /// </summary>
        public DeviceErrorType GetTrafficLogs(ref Nullable<int> userID, ref Nullable<DateTime> from, ref Nullable<DateTime> to, ref LogType logType, out TrafficLog[] logs)
        {
            DeviceErrorType prmResult;
            Helper.CustomInvoke(prvDispatcher, n =>
                {
                    // When not connected the callback sets neither Output nor Result.
                    if (prvConnectionState == ConnectionState.Connected)
                    {
                        // The device is disabled while it is read and enabled again by
                        // EndOperation after the loop, or at once if ReadAllGLogData fails.
                        DeviceErrorType prmStatus = BeginOperation();
                        if (prmStatus == DeviceErrorType.None)
                        {
                            // SSR_GetGeneralLogData is then called until it returns false, each
                            // call yielding one record.
                            if (prvFace.ReadAllGLogData(MachineNumber))
                            {
                                var prmLogs = new List<TrafficLog>();
                                String EnrollNumber;
                                Int32 VerifyMethod, AttState, Year, Month, Day, Hour, Minute, Second;
                                int idwWorkcode = 0;
                                while (prvFace.SSR_GetGeneralLogData(MachineNumber, out EnrollNumber, out VerifyMethod, out AttState,
                                    out Year, out Month, out Day,
                                    out Hour, out Minute, out Second, ref idwWorkcode))
                                {
                                    // Seconds are dropped, so a record at 08:00:59 compares equal
                                    // to a from value of 08:00. A record whose date or number does
                                    // not convert is skipped, so reading goes on to EndOperation.
                                    DateTime dt;
                                    long userID;
                                    try
                                    {
                                        dt = new DateTime(Year, Month, Day, Hour, Minute, 0);
                                        userID = Int64.Parse(EnrollNumber);
                                    }
                                    catch (Exception)
                                    {
                                        // continue also skips the DoEvents call below, so only
                                        // records that convert reach it.
                                        continue;
                                    }
                                    // With from at 08:00, a record at 07:59:40 becomes 07:59 and
                                    // is left out, while one at 08:00:30 becomes 08:00 and is
                                    // kept.
                                    if (n.Arg == null || n.Arg <= dt)
                                    {
                                        TrafficType type;
                                        switch ((InOutMode)AttState)
                                        {
                                            case InOutMode.CheckIn:
                                                type = TrafficType.Enter;
                                                break;
                                            case InOutMode.CheckOut:
                                                type = TrafficType.Exit;
                                                break;
                                            case InOutMode.BreakOut:
                                                type = TrafficType.Break;
                                                break;
                                            case InOutMode.BreakIn:
                                                type = TrafficType.General;
                                                break;
                                            case InOutMode.OtIn:
                                                type = TrafficType.Vacation;
                                                break;
                                            case InOutMode.OtOut:
                                                type = TrafficType.Mission;
                                                break;
                                            case InOutMode.Normal:
                                                type = TrafficType.General;
                                                break;
                                            default:
                                                type = TrafficType.Unknown;
                                                break;
                                        }
                                        TrafficLog log = new TrafficLog(userID,
                                            dt, type, AuthenticatedType.Card,
                                            null, null, null, null, null, null, null, false, false, false);
                                        prmLogs.Add(log);
                                    }
                                    // Called once per converted record, whether it was kept or
                                    // filtered out.
                                    prvDispatcher.DoEvents();
                                }
                                // EndOperation re-enables the device; its result does not change
                                // this call, and the collected logs become Output either way.
                                EndOperation();
                                n.Output = prmLogs.ToArray();
                            }
                            else
                            {
                                // A failed read still re-enables the device before Disconnected is
                                // reported.
                                EndOperation();
                                n.Result = DeviceErrorType.Disconnected;
                            }
                        }
                        else
                        {
                            // BeginOperation's status, such as Disconnected or OperationFailed, is
                            // passed on and no logs are produced.
                            n.Result = prmStatus;
                        }
                    }
                }, from, out logs, out prmResult);
            return prmResult;
        }
        public DeviceErrorType GetUserCount(out int userCount)
        {
            userCount = 0;
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType GetUserInformations(out UserInformation[] userInformations)
        {
            userInformations = null;
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType GetUserSummaryInformations(out UserInformation[] userInformations)
        {
            userInformations = null;
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType ResetDevice()
        {
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType ResetScheduledMessage()
        {
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType ResetSettings()
        {
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType SendInstantMessage(string message)
        {
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType SetCardReaderState(bool state)
        {
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType SetDeviceCalendarType(CalendarType calendarType)
        {
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType SetDeviceDateTime(Nullable<DateTime> dateTime)
        {
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType SetDeviceLanguage(Language language)
        {
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType SetDevicePassword(string password)
        {
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType SetDeviceSoundVolume(int soundVolume)
        {
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType SetFaceDetectorState(bool state)
        {
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType SetFingerprintReaderState(bool state)
        {
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType SetScheduledMessage(string message, DateTime startDateTime, DateTime endDateTime)
        {
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType SetTimeGap(byte gapWidth)
        {
            return DeviceErrorType.NotSupported;
        }
        public void SetTrafficTypeMapping(DeviceTrafficTypeMapping[] mappings)
        {
        }
        public DeviceErrorType SetTrafficTypeNames(Dictionary<int, string> typeNames)
        {
            return DeviceErrorType.NotSupported;
        }
        public DeviceErrorType UserExists(int userID, out bool userExists)
        {
            userExists = false;
            return DeviceErrorType.NotSupported;
        }

        /// <summary>
        /// Posts ConnectDevice with BeginInvoke, whereas Disconnect uses Invoke; the timer and the
        /// failure paths in BeginOperation and EndOperation call this from inside dispatcher
        /// callbacks.
        /// </summary>
        public void Connect()
        {
            prvDispatcher.BeginInvoke(new Action<Object>(ConnectDevice), null);
        }

        /// <summary>
        /// Machine number passed to every SDK call in this class.
        /// </summary>
        private const int MachineNumber = 0;

        /// <summary>
        /// Disables the device for the length of a read. On SDK failure the last error code is
        /// fetched, the link is rebuilt with Disconnect then Connect, and OperationFailed is
        /// returned; when not connected the result is Disconnected. A nonzero status from
        /// CustomInvoke itself also yields OperationFailed, whatever the callback set.
        /// </summary>
        private DeviceErrorType BeginOperation()
        {
            DeviceErrorType prmResult;
            var prmStatus = Helper.CustomInvoke(prvDispatcher, n =>
                {
                    if (prvConnectionState == ConnectionState.Connected)
                    {
                        if (!prvFace.EnableDevice(MachineNumber, false))
                        {
                            n.Result = DeviceErrorType.OperationFailed;
                            int errorCode = 0;
                            prvFace.GetLastError(ref errorCode);
                            Disconnect();
                            Connect();
                        }
                    }
                    else
                    {
                        n.Result = DeviceErrorType.Disconnected;
                    }
                }, out prmResult);
            if (prmStatus != 0)
                return DeviceErrorType.OperationFailed;
            return prmResult;
        }

        /// <summary>
        /// Mirror of BeginOperation that re-enables the device, with the same failure handling and
        /// the same results.
        /// </summary>
        private DeviceErrorType EndOperation()
        {
            DeviceErrorType prmResult;
            var prmStatus = Helper.CustomInvoke(prvDispatcher, n =>
                {
                    if (prvConnectionState == ConnectionState.Connected)
                    {
                        if (!prvFace.EnableDevice(MachineNumber, true))
                        {
                            n.Result = DeviceErrorType.OperationFailed;
                            int errorCode = 0;
                            prvFace.GetLastError(ref errorCode);
                            Disconnect();
                            Connect();
                        }
                    }
                    else
                    {
                        n.Result = DeviceErrorType.Disconnected;
                    }
                }, out prmResult);
            if (prmStatus != 0)
                return DeviceErrorType.OperationFailed;
            return prmResult;
        }
        
        /// <summary>
        /// Reads the volatile field directly, so it can be polled from any thread without going
        /// through the dispatcher.
        /// </summary>
        public ConnectionState ConnectionState
        {
            get { return prvConnectionState; }
        }
        /// <summary>
        /// The timer and the failure paths of BeginOperation and EndOperation call this and then
        /// Connect when the device stops answering.
        /// </summary>
        public void Disconnect()
        {
            prvDispatcher.Invoke(new Action<Object>(DisconnectDevice), null);
        }
    }
}
