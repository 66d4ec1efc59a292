/*
 * Wraps an ActiveX clock control that talks to one networked device, and exposes its operations as
 * fire-and-forget calls that report back through events. A static dispatcher is shared by every
 * instance and by the connection-check timer. It creates the control, runs each ping, and runs
 * each device operation. Every operation follows the same order: connect, disable the clock, do
 * the work, re-enable it, disconnect. After a throw, ReleaseDevice runs instead. Operations
 * proceed only when the last ping left prvConnectionState true. Results are posted to the caller's
 * dispatcher along with the caller's state object.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Threading;
using Solmevel;
using Solmevel.Threading;

namespace Minolin.Talrilia.Fingerprint.IPC
{
    /// <summary>
    /// One instance per DeviceEntity. The completion events carry the entity's ID, so one handler
    /// can serve many devices.
    /// </summary>
    public class TalriliaDevice
    {
        #region Events

        /// <summary>
        /// Raised from the shared private dispatcher after every timer tick, not marshalled to
        /// prvDispatcher, so handlers must switch threads themselves before touching UI.
        /// </summary>
        public event EventHandler<OnConnectionStateChangedEventArgs> OnConnectionStateChanged;

        /// <summary>
        /// Carries a null DateTime when the device was unreachable or the read failed.
        /// </summary>
        public event EventHandler<OnGetDateTimeEventArgs> OnGetDateTimeCompleted;

        public event EventHandler<OnGetDeviceVersionEventArgs> OnGetDeviceVersionCompleted;

        /// <summary>
        /// When prvDispatcher is null, this is raised directly on the private dispatcher thread,
        /// unlike the date, version and clear events, which are then not raised at all.
        /// </summary>
        public event EventHandler<OnGetNewTrafficEventArgs> OnGetNewTrafficsCompleted;

        /// <summary>
        /// Shares its event-args type with OnGetNewTrafficsCompleted; only the method that raises
        /// it tells the two apart.
        /// </summary>
        public event EventHandler<OnGetNewTrafficEventArgs> OnGetTrafficsCompleted;

        public event EventHandler<OnDefualtEventArgs> OnSetDateTimeToCurrentCompleted;

        public event EventHandler<OnDefualtEventArgs> OnClearLogsCompleted;

        #endregion Events

        #region Static

        /// <summary>
        /// Created once in the static constructor and shared by all instances, so the work of every
        /// device goes through the same STA dispatcher.
        /// </summary>
        private static readonly Dispatcher DispatcherPrivate;

        #endregion Static

        #region Private Variables

        /// <summary>
        /// Built on DispatcherPrivate in the constructor. All later calls to it are made from work
        /// queued on that same dispatcher, which is the thread that created the control.
        /// </summary>
        private volatile AxFP_CLOCKLib.AxFP_CLOCK prvTalrilia;

        /// <summary>
        /// Caller-supplied dispatcher used to raise completion events; may be null, with the
        /// per-event behaviour noted on each method.
        /// </summary>
        private readonly System.Windows.Threading.Dispatcher prvDispatcher;

        private readonly DeviceEntity prvDeviceEntity;

        /// <summary>
        /// Copied into DeviceSerial of every Traffic built by the two traffic reads.
        /// </summary>
        private string prvSerialNumber;

        /// <summary>
        /// Delay in milliseconds from the end of one connection check to the start of the next.
        /// </summary>
        private readonly int prvInterval = 2000;
        private readonly Ping prvPing;

        /// <summary>
        /// Is null while initializing or if the ping could not be sent.
        /// </summary>
        private bool? prvConnectionState;

        /// <summary>
        /// One-shot timer. It fires once at construction and is re-armed from inside each tick's
        /// queued work, so ticks never overlap and the gap is measured from the end of the previous
        /// ping.
        /// </summary>
        private readonly Timer prvTimer;

        /// <summary>
        /// Volatile so the flag set by StopTimer on any thread is seen by the dispatcher thread
        /// that decides whether to re-arm the timer.
        /// </summary>
        private volatile bool prvIsStopTimer = false;

        #endregion Private Variables

        #region Static Methods

        static TalriliaDevice()
        {
            // STA apartment is required for hosting the ActiveX control created in the
            // constructor.
            DispatcherPrivate = Dispatcher.Create(ApartmentState.STA, ThreadPriority.Normal);
        }

        /// <summary>
        /// Maps the control's error codes 0 to 8 to their names; any other value, including
        /// negatives, falls through to the fixed fallback string.
        /// </summary>
        internal static string FormErrorStr(int nErrorCode)
        {
            switch (nErrorCode)
            {
                case 0: return "SUCCESS";
                case 1: return "ERR_COMPORT_ERROR";
                case 2: return "ERR_WRITE_FAIL";
                case 3: return "ERR_READ_FAIL";
                case 4: return "ERR_INVALID_PARAM";
                case 5: return "ERR_NON_CARRYOUT";
                case 6: return "ERR_LOG_END";
                case 7: return "ERR_MEMORY";
                case 8: return "ERR_MULTIUSER";
            }
            return "Not My Fault";
        }

        /// <summary>
        /// Stores the event code as TrafficTypeCode and derives TrafficType from it and the device
        /// type through Program.GetInOutMode. Callers pass the record's value4 as verifyMode and
        /// value6 as ev.
        /// </summary>
        public static void InitializeTraffic(Traffic traffic, int verifyMode, int ev, int deviceTypeID)
        {
            traffic.TrafficTypeCode = ev;
            traffic.TrafficType = Program.GetInOutMode(traffic.TrafficTypeCode, deviceTypeID);
        }

        #endregion Static Methods

        #region ctor

        public TalriliaDevice(System.Windows.Threading.Dispatcher dispatcher, DeviceEntity deviceEntity)
        {
            // prvDispatcher may be null; see the completion paths for what is then raised.
            prvDispatcher = dispatcher;
            prvDeviceEntity = deviceEntity;
            // Builds the ActiveX control with its saved OCX state. Exceptions inside are logged
            // and swallowed, so construction continues even when the control could not be created.
            var test = new Action(() =>
            {
                try
                {
                    prvTalrilia = new AxFP_CLOCKLib.AxFP_CLOCK();
                    this.prvTalrilia.BeginInit();
                    this.prvTalrilia.Enabled = true;
                    this.prvTalrilia.Name = "axFP_CLOCK";
                    this.prvTalrilia.OcxState = ((System.Windows.Forms.AxHost.State)Properties.Resources.axFP_CLOCK_OcxState);
                    this.prvTalrilia.EndInit();
                    this.prvTalrilia.CreateControl();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Initialize OCX Exception", ex);
                }
            });
            // The dispatcher's return value is treated as a status code: uint.MaxValue triggers
            // exactly one retry after 100 ms, and any non-zero result after that is only logged.
            var exitCode = DispatcherPrivate.Invoke(test);
            if (exitCode == uint.MaxValue)
            {
                Thread.Sleep(100);
                exitCode = DispatcherPrivate.Invoke(test);
            }
            if (exitCode != 0)
                Program.Logger.AddLog($"Initialize OCX Invokation Exception Code:{exitCode}");
            // Due time 0 with period -1 runs the first connection check immediately and only once;
            // TimerCallback re-arms it.
            prvTimer = new Timer(TimerCallback, null, 0, -1);
            prvPing = new Ping();
        }

        #endregion ctor

        #region Methods

        /// <summary>
        /// Runs on a thread-pool thread and only queues work to DispatcherPrivate, so the ping and
        /// the control calls share one dispatcher.
        /// </summary>
        private void TimerCallback(object state)
        {
            if (prvDeviceEntity.PingDevice)
            {
                // Ping path. A thrown exception leaves result null, so the state becomes null; a
                // reply sets true only for IPStatus.Success, so a timeout gives false.
                DispatcherPrivate.BeginInvoke(new Action<object>((n) =>
                {
                    PingReply result = null;
                    try
                    {
                        result = prvPing.Send(prvDeviceEntity.IpAddress.ToString());
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog($"Ping Error.", ex);
                    }
                    prvConnectionState = result == null ? (bool?)null : result.Status == IPStatus.Success;
                    // Publishes the new state before the event. Each operation issues a matching
                    // barrier before reading prvConnectionState.
                    Thread.MemoryBarrier();
                    OnConnectionStateChanged?.Invoke(this, new OnConnectionStateChangedEventArgs(prvDeviceEntity.ID, prvConnectionState));
                    // Once StopTimer has run, the timer is not re-armed and the checks end;
                    // nothing in the class starts them again.
                    if (!prvIsStopTimer)
                    {
                        prvTimer.Change(prvInterval, Timeout.Infinite);
                    }
                }), state);
            }
            else
            {
                // With pinging turned off for the entity, the device is always reported connected,
                // so operations are always attempted.
                DispatcherPrivate.BeginInvoke(new Action<object>((n) =>
                {
                    prvConnectionState = true;
                    OnConnectionStateChanged?.Invoke(this, new OnConnectionStateChangedEventArgs(prvDeviceEntity.ID, prvConnectionState));
                    if (!prvIsStopTimer)
                    {
                        prvTimer.Change(prvInterval, Timeout.Infinite);
                    }
                }), state);
            }
        }

        /// <summary>
        /// Empties the device's general log. The result is reported through OnClearLogsCompleted,
        /// with state returned as UserState.
        /// </summary>
        public void ClearLogsAsync(object state)
        {
            DispatcherPrivate.BeginInvoke(new Action<object>((n) =>
            {
                // Stays DeviceConnectionError when the last check was false or null, and then the
                // device is never contacted.
                var exitCode = ActionResult.DeviceConnectionError;
                Thread.MemoryBarrier();
                if (prvConnectionState == true)
                {
                    try
                    {
                        exitCode = Connect();
                        if (exitCode == ActionResult.Success)
                        {
                            exitCode = DisableDevice();
                            if (exitCode == ActionResult.Success)
                            {
                                // The entity's ID is passed to every control call as the machine
                                // number.
                                if (!prvTalrilia.EmptyGeneralLogData((int)prvDeviceEntity.ID))
                                {
                                    exitCode = ActionResult.InternalError;
                                    Program.Logger.AddLog("EmptyGeneralLogData Error(" + this.GetLastError() + ").");
                                }
                                // Re-enables the clock even when the clear failed, so the device
                                // is not left disabled.
                                EnableDevice();
                            }
                        }
                        // Unlike the other operations, this Disconnect also runs when Connect
                        // failed.
                        Disconnect();
                    }
                    catch (Exception ex)
                    {
                        exitCode = ActionResult.InternalError;
                        Program.Logger.AddLog("ClearLogs Exception", ex);
                        // After an exception, ReleaseDevice re-enables the clock and closes the
                        // port, and it swallows its own errors so the completion event is still
                        // posted.
                        ReleaseDevice();
                    }
                }
                // With no handler or no prvDispatcher, the result is discarded.
                if (OnClearLogsCompleted != null && prvDispatcher != null)
                {
                    prvDispatcher.BeginInvoke(new Action(() =>
                    {
                        OnClearLogsCompleted(this, new OnDefualtEventArgs(exitCode, prvDeviceEntity.ID, n));
                    }));
                }
            }), state);
        }

        /// <summary>
        /// Reads the device clock; the event's DateTime is null unless the read succeeded.
        /// </summary>
        public void GetDateTimeAsync(object state)
        {
            DispatcherPrivate.BeginInvoke(new Action<object>((n) =>
            {
                var exitCode = ActionResult.DeviceConnectionError;
                DateTime? dateTime = null;
                Thread.MemoryBarrier();
                if (prvConnectionState == true)
                {
                    try
                    {
                        exitCode = Connect();
                        if (exitCode == ActionResult.Success)
                        {
                            int value = 0;
                            int value2 = 0;
                            int value3 = 0;
                            int value4 = 0;
                            int value5 = 0;
                            int value6 = 0;
                            exitCode = DisableDevice();
                            if (exitCode == ActionResult.Success)
                            {
                                if (prvTalrilia.GetDeviceTime((int)prvDeviceEntity.ID, ref value, ref value2, ref value3, ref value4, ref value5, ref value6))
                                {
                                    // Seconds are fixed at 0 and value6 is not used. Out-of-range
                                    // fields make the DateTime constructor throw, which the catch
                                    // turns into InternalError.
                                    dateTime = new DateTime(value, value2, value3, value4, value5, 0);
                                }
                                else
                                {
                                    Program.Logger.AddLog("GetDeviceTime Error(" + this.GetLastError() + ").");
                                    exitCode = ActionResult.InternalError;
                                }
                                EnableDevice();
                            }
                            Disconnect();
                        }
                    }
                    catch (Exception ex)
                    {
                        exitCode = ActionResult.InternalError;
                        Program.Logger.AddLog("GetDateTime Exception", ex);
                        ReleaseDevice();
                    }
                }
                if (OnGetDateTimeCompleted != null && prvDispatcher != null)
                {
                    prvDispatcher.BeginInvoke(new Action(() =>
                    {
                        OnGetDateTimeCompleted(this, new OnGetDateTimeEventArgs(exitCode, prvDeviceEntity.ID, dateTime, n));
                    }));
                }
            }), state);
        }

        /// <summary>
        /// Reads the product code; the event carries whatever string the control left in
        /// productCode, and an empty string when the control is never called.
        /// </summary>
        public void GetDeviceVersionAsync(object state)
        {
            DispatcherPrivate.BeginInvoke(new Action<object>((n) =>
            {
                var exitCode = ActionResult.DeviceConnectionError;
                string productCode = "";
                Thread.MemoryBarrier();
                if (prvConnectionState == true)
                {
                    try
                    {
                        exitCode = Connect();
                        if (exitCode == ActionResult.Success)
                        {
                            exitCode = DisableDevice();
                            if (exitCode == ActionResult.Success)
                            {
                                // Passed by ref, so the control fills productCode in place.
                                if (!prvTalrilia.GetProductCode((int)prvDeviceEntity.ID, ref productCode))
                                {
                                    Program.Logger.AddLog("GetDeviceTime Error(" + this.GetLastError() + ").");
                                    exitCode = ActionResult.InternalError;
                                }
                                EnableDevice();
                            }
                            Disconnect();
                        }
                    }
                    catch (Exception ex)
                    {
                        exitCode = ActionResult.InternalError;
                        Program.Logger.AddLog("GetDeviceVersion Exception", ex);
                        ReleaseDevice();
                    }
                }
                if (this.OnGetDeviceVersionCompleted != null && this.prvDispatcher != null)
                {
                    prvDispatcher.BeginInvoke(new Action(() =>
                    {
                        OnGetDeviceVersionCompleted(this, new OnGetDeviceVersionEventArgs(exitCode, prvDeviceEntity.ID, productCode, n));
                    }));
                }
            }), state);
        }

        /// <summary>
        /// Reads the general log records the device returns for this call and reports them all;
        /// there is no date filter here, unlike GetTrafficsAsync.
        /// </summary>
        public void GetNewTrafficsAsync(object state)
        {
            DispatcherPrivate.BeginInvoke(new Action<object>((n) =>
            {
                var exitCode = ActionResult.DeviceConnectionError;
                // Created per call and passed as-is to the event, so handlers receive this exact
                // list.
                List<Traffic> traffics = new List<Traffic>();
                Thread.MemoryBarrier();
                if (prvConnectionState == true)
                {
                    try
                    {
                        exitCode = Connect();
                        if (exitCode == ActionResult.Success)
                        {
                            exitCode = DisableDevice();
                            if (exitCode == ActionResult.Success)
                            {
                                if (prvTalrilia.ReadGeneralLogData((int)prvDeviceEntity.ID))
                                {
                                    int value = 0;
                                    int value2 = 0;
                                    int value3 = 0;
                                    int value4 = 0;
                                    int value5 = 0;
                                    int value6 = 0;
                                    int year = 0;
                                    int month = 0;
                                    int day = 0;
                                    int hour = 0;
                                    int minute = 0;
                                    int second = 0;
                                    // Fetches one record per call until the control returns false.
                                    // value2 becomes PersonelCode, value6 the traffic code, and
                                    // the second-resolution fields form DateTime.
                                    while (prvTalrilia.GetGeneralLogDataWithSecond((int)prvDeviceEntity.ID, ref value, ref value2, ref value3, ref value4, ref value5, ref value6, ref year, ref month, ref day, ref hour, ref minute, ref second))
                                    {
                                        Traffic traffic = new Traffic()
                                        {
                                            DeviceSerial = prvSerialNumber,
                                            DateTime = new DateTime(year, month, day, hour, minute, second),
                                            DeviceID = prvDeviceEntity.ID,
                                            PersonelCode = value2,
                                            ReceiveDateTime = DateTime.Now
                                        };
                                        InitializeTraffic(traffic, value4, value6, prvDeviceEntity.DeviceTypeID);
                                        traffics.Add(traffic);
                                    }
                                }
                                else
                                {
                                    exitCode = ActionResult.InternalError;
                                    Program.Logger.AddLog("ReadGeneralLogData Error(" + this.GetLastError() + ").");
                                }
                                EnableDevice();
                            }
                            Disconnect();
                        }
                    }
                    catch (Exception ex)
                    {
                        exitCode = ActionResult.InternalError;
                        // Cleared so a failure partway through never delivers a partial batch; the
                        // handler gets an empty list with InternalError.
                        traffics.Clear();
                        Program.Logger.AddLog("GetNewTraffics Exception", ex);
                        ReleaseDevice();
                    }
                }
                if (OnGetNewTrafficsCompleted != null)
                {
                    if (prvDispatcher != null)
                    {
                        prvDispatcher.BeginInvoke(new Action(() =>
                        {
                            OnGetNewTrafficsCompleted(this, new OnGetNewTrafficEventArgs(exitCode, prvDeviceEntity.ID, traffics, n));
                        }));
                    }
                    else
                    {
                        OnGetNewTrafficsCompleted(this, new OnGetNewTrafficEventArgs(exitCode, prvDeviceEntity.ID, traffics, n));
                    }
                }
            }), state);
        }

        /// <summary>
        /// Reads every stored log record and keeps those with start &lt;= time &lt; end. A null
        /// bound leaves that side open.
        /// </summary>
        public void GetTrafficsAsync(DateTime? start, DateTime? end, object state)
        {
            // Makes end inclusive of its whole day: an end at midnight becomes midnight of the
            // next day, so a record at 23:59:59 on the end date passes the < test. This is done
            // before queuing, and the lambda captures the adjusted value.
            if (end != null)
                end = end.Value.AddDays(1);
            DispatcherPrivate.BeginInvoke(new Action<object>((n) =>
            {
                var exitCode = ActionResult.DeviceConnectionError;
                List<Traffic> traffics = new List<Traffic>();
                Thread.MemoryBarrier();
                if (prvConnectionState == true)
                {
                    try
                    {
                        exitCode = Connect();
                        // Logged right after Connect returns, whatever its result.
                        Program.Logger.AddLog("GetTraffics Network Connected");
                        if (exitCode == ActionResult.Success)
                        {
                            exitCode = DisableDevice();
                            if (exitCode == ActionResult.Success)
                            {
                                if (prvTalrilia.ReadAllGLogData((int)prvDeviceEntity.ID))
                                {
                                    int value = 0;
                                    int value2 = 0;
                                    int value3 = 0;
                                    int value4 = 0;
                                    int value5 = 0;
                                    int value6 = 0;
                                    int year = 0;
                                    int month = 0;
                                    int day = 0;
                                    int hour = 0;
                                    int minute = 0;
                                    int second = 0;
                                    Program.Logger.AddLog("GetTraffics Network ReadAllGLogData");
                                    while (prvTalrilia.GetAllGLogDataWithSecond((int)prvDeviceEntity.ID, ref value, ref value2, ref value3, ref value4, ref value5, ref value6, ref year, ref month, ref day, ref hour, ref minute, ref second))
                                    {
                                        var time = new DateTime(year, month, day, hour, minute, second);
                                        // Filtering happens on this side, so the whole stored log
                                        // is transferred even for a narrow range.
                                        if ((start == null || time >= start.Value) && (end == null || time < end.Value))
                                        {
                                            Traffic traffic = new Traffic()
                                            {
                                                DeviceSerial = prvSerialNumber,
                                                DateTime = time,
                                                DeviceID = prvDeviceEntity.ID,
                                                PersonelCode = value2,
                                                ReceiveDateTime = DateTime.Now
                                            };
                                            InitializeTraffic(traffic, value4, value6, prvDeviceEntity.DeviceTypeID);
                                            traffics.Add(traffic);
                                        }
                                    }
                                }
                                else
                                {
                                    exitCode = ActionResult.InternalError;
                                    Program.Logger.AddLog("ReadAllGLogData Error(" + this.GetLastError() + ").");
                                }
                                EnableDevice();
                                Program.Logger.AddLog("GetTraffics Network EnableDevice");
                            }
                            Disconnect();
                        }
                    }
                    catch (Exception ex)
                    {
                        exitCode = ActionResult.InternalError;
                        // As in GetNewTrafficsAsync, records read before an exception are dropped
                        // rather than partly reported.
                        traffics.Clear();
                        Program.Logger.AddLog("GetTraffics Exception", ex);
                        ReleaseDevice();
                    }
                }
                if (OnGetTrafficsCompleted != null)
                {
                    if (prvDispatcher != null)
                    {
                        prvDispatcher.BeginInvoke(new Action(() =>
                        {
                            OnGetTrafficsCompleted(this, new OnGetNewTrafficEventArgs(exitCode, prvDeviceEntity.ID, traffics, n));
                        }));
                    }
                    else
                    {
                        OnGetTrafficsCompleted(this, new OnGetNewTrafficEventArgs(exitCode, prvDeviceEntity.ID, traffics, n));
                    }
                }
            }), state);
        }

        /// <summary>
        /// Calls the control's SetDeviceTime with only the machine number, and reports the result
        /// through OnSetDateTimeToCurrentCompleted.
        /// </summary>
        public void SetDateTimeToCurrentAsync(object state)
        {
            DispatcherPrivate.BeginInvoke(new Action<object>((n) =>
            {
                var exitCode = ActionResult.DeviceConnectionError;
                Thread.MemoryBarrier();
                if (prvConnectionState == true)
                {
                    try
                    {
                        exitCode = Connect();
                        if (exitCode == ActionResult.Success)
                        {
                            exitCode = DisableDevice();
                            if (exitCode == ActionResult.Success)
                            {
                                if (!prvTalrilia.SetDeviceTime((int)prvDeviceEntity.ID))
                                {
                                    exitCode = ActionResult.InternalError;
                                    Program.Logger.AddLog("SetDateTimeToCurrent Error(" + this.GetLastError() + ").");
                                }
                                EnableDevice();
                            }
                            Disconnect();
                        }
                    }
                    catch (Exception ex)
                    {
                        exitCode = ActionResult.InternalError;
                        Program.Logger.AddLog("SetDateTimeToCurrent Exception", ex);
                        ReleaseDevice();
                    }
                }
                if (OnSetDateTimeToCurrentCompleted != null && prvDispatcher != null)
                {
                    prvDispatcher.BeginInvoke(new Action(() =>
                    {
                        OnSetDateTimeToCurrentCompleted(this, new OnDefualtEventArgs(exitCode, prvDeviceEntity.ID, n));
                    }));
                }
            }), state);
        }

        /// <summary>
        /// Only blocks future re-arming. A tick already queued still pings and raises
        /// OnConnectionStateChanged once more.
        /// </summary>
        public void StopTimer()
        {
            prvIsStopTimer = true;
        }

        #region Connection

        /// <summary>
        /// Sets the target address and port, then opens the port. Both steps run even when the
        /// first fails, and either failure yields InternalError.
        /// </summary>
        private ActionResult Connect()
        {
            var exitCode = ActionResult.Success;
            var ip = prvDeviceEntity.IpAddress.ToString();
            if (!prvTalrilia.SetIPAddress(ref ip, (int)prvDeviceEntity.Port, 0))
            {
                exitCode = ActionResult.InternalError;
                Program.Logger.AddLog("SetIPAddress Error(" + this.GetLastError() + ")");
            }
            if (!prvTalrilia.OpenCommPort((int)prvDeviceEntity.ID))
            {
                exitCode = ActionResult.InternalError;
                Program.Logger.AddLog("OpenCommPort Error(" + this.GetLastError() + ")");
            }
            return exitCode;
        }

        private void Disconnect()
        {
            // Its return value is ignored, so a failed close does not change the operation's
            // result.
            prvTalrilia.CloseCommPort();
            Program.Logger.AddLog("Disconnected");
        }

        /// <summary>
        /// Re-enables the clock and closes the port after an operation threw.
        /// </summary>
        private void ReleaseDevice()
        {
            // Called only from catch blocks. Its own exception is logged so the caller can still
            // report its result.
            try
            {
                EnableDevice();
                Disconnect();
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("ReleaseDevice Exception", ex);
            }
        }

        /// <summary>
        /// Calls the control's EnableDevice with 0 to disable the clock for the operation;
        /// EnableDevice below passes 1 to turn it back on.
        /// </summary>
        private ActionResult DisableDevice()
        {
            ActionResult result = ActionResult.Success;
            if (!prvTalrilia.EnableDevice((int)prvDeviceEntity.ID, 0))
            {
                result = ActionResult.InternalError;
                Program.Logger.AddLog("EnableDevice Error(" + this.GetLastError() + ").");
            }
            return result;
        }

        private ActionResult EnableDevice()
        {
            ActionResult result = ActionResult.Success;
            if (!prvTalrilia.EnableDevice((int)prvDeviceEntity.ID, 1))
            {
                result = ActionResult.InternalError;
                Program.Logger.AddLog("EnableDevice Error(" + this.GetLastError() + ").");
            }
            return result;
        }

        /// <summary>
        /// Queries the control's last error code and turns it into a name through FormErrorStr;
        /// code stays 0 if the control leaves it unset.
        /// </summary>
        private string GetLastError()
        {
            int code = 0;
            prvTalrilia.GetLastError(ref code);
            return FormErrorStr(code);
        }

        #endregion Connection

        #endregion Methods
    }

    /// <summary>
    /// Status holds the value of prvConnectionState: true, false, or null when the ping itself
    /// failed.
    /// </summary>
    public class OnConnectionStateChangedEventArgs : EventArgs
    {
        public OnConnectionStateChangedEventArgs(uint deviceID, bool? status)
        {
            this.DeviceID = deviceID;
            this.Status = status;
        }

        public uint DeviceID { get; private set; }

        public bool? Status { get; private set; }
    }

    /// <summary>
    /// Base for all completion events: the result code, the device ID, and the caller's state
    /// object returned unchanged as UserState.
    /// </summary>
    public class OnDefualtEventArgs : EventArgs
    {
        public OnDefualtEventArgs(ActionResult result, uint deviceID, object state)
        {
            this.Result = result;
            this.DeviceID = deviceID;
            UserState = state;
        }

        public ActionResult Result { get; private set; }

        public uint DeviceID { get; private set; }

        public object UserState { get; private set; }
    }

    public class OnGetDateTimeEventArgs : OnDefualtEventArgs
    {
        public OnGetDateTimeEventArgs(ActionResult result, uint deviceID, DateTime? dateTime, object state)
            : base(result, deviceID, state)
        {
            this.DateTime = dateTime;
        }

        public DateTime? DateTime { get; private set; }
    }

    /// <summary>
    /// DeviceVersion holds the product code read by GetDeviceVersionAsync.
    /// </summary>
    public class OnGetDeviceVersionEventArgs : OnDefualtEventArgs
    {
        public OnGetDeviceVersionEventArgs(ActionResult result, uint deviceID, string version, object state)
            : base(result, deviceID, state)
        {
            this.DeviceVersion = version;
        }

        public string DeviceVersion { get; private set; }
    }

    /// <summary>
    /// Used by both traffic events. Traffics is the list the worker built, empty on connection
    /// error or failure.
    /// </summary>
    public class OnGetNewTrafficEventArgs : OnDefualtEventArgs
    {
        public OnGetNewTrafficEventArgs(ActionResult result, uint deviceID, List<Traffic> traffic, object state)
            : base(result, deviceID, state)
        {
            this.Traffics = traffic;
        }

        public List<Traffic> Traffics { get; private set; }
    }
}
