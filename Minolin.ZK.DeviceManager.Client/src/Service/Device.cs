/*
 * Manages one attendance terminal through a zkemkeeper CZKEM object that belongs to a Solmevel
 * dispatcher. Start creates the dispatcher: its start callback connects and registers for live
 * events, and its stop callback disconnects. Each public device operation checks ConnectionState
 * and runs its SDK calls through prvDispatcher. It maps an SDK false to TimeOut and calls
 * Reconnect on TimeOut or when not connected. A one-shot timer reads the device clock every 60
 * seconds as a connection check. Live punches are raised as records through OnAttendanceLog, while
 * GetAttendanceLogs streams the stored log to a caller's callback.
 */
namespace Minolin.ZK.DeviceManager.Client.Service
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Solmevel;
    
    public class DeviceItem
    {
        /// <summary>
        /// Milliseconds from the end of one clock-read check to the next; the timer is only ever
        /// armed as one-shot, with this value or zero as its due time.
        /// </summary>
        private const int TimerTimeout = 60000; 

        /// <summary>
        /// Null until Start runs. Before that, ConnectionState is Disconnected, so every operation
        /// goes to Reconnect, which dereferences this field; Start must therefore come first.
        /// </summary>
        private Solmevel.Threading.Dispatcher prvDispatcher;
        /// <summary>
        /// Created inside the dispatcher's start callback; every later call on it in this class,
        /// including Disconnect in the stop callback, is made through prvDispatcher.
        /// </summary>
        private zkemkeeper.CZKEM prvZkDevice;

        private System.Threading.AutoResetEvent prvSleep;

        private System.Threading.Timer prvTimer;


        /// <summary>
        /// Raised once for each live punch that converts to a record, on a thread-pool thread; a
        /// punch that fails to convert is only logged.
        /// </summary>
        public event EventHandler<OnAttendanceLogEventArgs> OnAttendanceLog;
        
        public DeviceItem(Common.DeviceData device)
        {
            this.Device = device;
            this.prvSleep = new System.Threading.AutoResetEvent(false);
            this.ConnectionState = Common.ConnectionState.Disconnected;
            // The one-argument Timer constructor leaves the timer unarmed, so no check runs until
            // Start arms it.
            this.prvTimer = new System.Threading.Timer(this.TimerCallback);
        }
        
        private void TimerCallback(object state)
        {
            this.prvDispatcher.Invoke(() =>
            {
                // Any result but Success leads to Reconnect, including NotConnected, in which case
                // GetDeviceDateTime has already called Reconnect once itself.
                if (GetDeviceDateTime(out DateTime? dateTime) != Common.Ipc.OperationResult.Success)
                {
                    this.Reconnect();
                }
                // The timer is re-armed for the next 60-second check whether or not the clock
                // read succeeded, so checking goes on.
                this.prvTimer.Change(TimerTimeout, Timeout.Infinite);
            });
        }

        public void CheckAndReconnect()
        {
        }

        /// <summary>
        /// Stops the connection checks and shuts the dispatcher down, which disconnects the device.
        /// </summary>
        public void Stop()
        {
            // Stop may come before Start: the timer exists from the constructor, and the ?. skips
            // a dispatcher that was never created.
            this.prvTimer.Change(Timeout.Infinite, Timeout.Infinite);
            this.prvDispatcher?.Stop(true);
        }

        public void Start()
        {
            // The first lambda is the dispatcher's start handler and the second its stop handler;
            // the dispatcher is created with ApartmentState.STA, and the COM-based CZKEM object is
            // made in its start handler.
            this.prvDispatcher = (Solmevel.Threading.Dispatcher.Create((s, e) =>
            {
                this.prvZkDevice = new zkemkeeper.CZKEM();
                this.prvZkDevice.OnAttTransactionEx += PrvZkDevice_OnAttTransactionEx;
                this.ConnectionState = Common.ConnectionState.Connecting;
                // The bool returned by Connect_Net alone decides whether the state becomes
                // Connected or Disconnected.
                if (this.prvZkDevice.Connect_Net(this.Device.IPAddress.ToString(), this.Device.Port.Value))
                {
                    // The terminal sends its real-time punches only to a session registered for its events.
                    this.prvZkDevice.RegEvent(0, 65535);
                    this.ConnectionState = Common.ConnectionState.Connected;
                }
                else
                {
                    // With Disconnected, each public operation returns NotConnected at once
                    // instead of calling the SDK.
                    this.ConnectionState = Common.ConnectionState.Disconnected;
                    this.prvZkDevice.OnAttTransactionEx -= PrvZkDevice_OnAttTransactionEx;
                }
            }, (s, e) =>
            {
                // Disconnect is called only for a session whose connect succeeded.
                if (this.ConnectionState == Common.ConnectionState.Connected)
                {
                    this.prvZkDevice.Disconnect();
                }

            }, System.Threading.ApartmentState.STA, System.Threading.ThreadPriority.Normal));
            // A due time of 0 runs the first check at once; each tick re-arms the timer only after
            // its own check, so one check finishes before the next is scheduled.
            this.prvTimer.Change(0, Timeout.Infinite);
        }
        
        private void PrvZkDevice_OnAttTransactionEx(string EnrollNumber, int IsInValid, int AttState, int VerifyMethod, int Year, int Month, int Day, int Hour, int Minute, int Second, int WorkCode)
        {
            // Copying the delegate first means a subscriber removed between the null check and the
            // call cannot cause a null invocation.
            var tempRef_OnAttendanceLog = this.OnAttendanceLog;
            if (tempRef_OnAttendanceLog != null)
            {
                // Int64.Parse throws on a non-numeric enrollment number, and the DateTime
                // constructor throws on out-of-range fields. Both are caught and logged here so
                // they do not surface inside the SDK event callback.
                OnAttendanceLogEventArgs args;
                try
                {
                    // The VerifyMode cast accepts any integer, so a verify method with no matching
                    // enum member is passed on unchanged.
                    args = new OnAttendanceLogEventArgs(new Common.Ipc.AttendanceLog()
                    {
                        UserID = Int64.Parse(EnrollNumber),
                        DeviceID = this.Device.DeviceID,
                        VerifyMode = (Common.Ipc.VerifyMode)VerifyMethod,
                        InOutMode = Program.GetInOutMode(AttState),
                        DateTime = new DateTime(Year, Month, Day, Hour, Minute, Second),
                    });
                }
                catch (Exception)
                {
                    LogAttendanceDataError(EnrollNumber, VerifyMethod, AttState, Year, Month, Day, Hour, Minute, Second);
                    return;
                }
                // Subscribers run on a thread-pool thread rather than inside the SDK event, so a
                // slow handler does not hold up the callback; the handler and the args travel
                // together as the work item's state.
                System.Threading.ThreadPool.QueueUserWorkItem((n)=> 
                {
                    var data = (Tuple<EventHandler<OnAttendanceLogEventArgs>, OnAttendanceLogEventArgs>)n;
                    data.Item1(this, data.Item2);
                }, Tuple.Create(tempRef_OnAttendanceLog, args));
            }
        }
        
        /// <summary>
        /// Set only by the constructor. Its address and port feed Connect_Net, and its DeviceID is
        /// stamped on every record.
        /// </summary>
        public Common.DeviceData Device { get; private set; }

        /// <summary>
        /// Written by the constructor and by the dispatcher's start callback; every public
        /// operation gates its SDK calls on this being Connected.
        /// </summary>
        public Common.ConnectionState ConnectionState { get; private set; }

        /// <summary>
        /// Logs, at Debug level, the raw fields of a punch that could not be turned into an
        /// attendance record.
        /// </summary>
        private static void LogAttendanceDataError(string enrollNumber, int verifyMode, int inOutMode, int year, int month, int day, int hour, int minute, int second)
        {
            Program.Logger.AddLog(String.Format("Attendance Data Error: userID:'{0}' verifyMode:'{1}' inOutMode:'{2}' year:'{3}' month:'{4}' day:'{5}' hour:'{6}' minute:'{7}' second:'{8}'", enrollNumber, verifyMode, inOutMode, year, month, day, hour, minute, second), LoggingLevel.Debug);
        }

        /// <summary>
        /// Disables the terminal, clears its stored attendance log and enables it again; a false
        /// from either step becomes TimeOut.
        /// </summary>
        public Common.Ipc.OperationResult ClearLogs()
        {
            if (this.ConnectionState == Common.ConnectionState.Connected)
            {
                // NotConnected survives only if the delegate never assigns result. The code reads
                // result right after Invoke returns, relying on the delegate having run by then;
                // the same holds in the methods below.
                var result = Common.Ipc.OperationResult.NotConnected;
                this.prvDispatcher.Invoke((n) =>
                {
                    if (this.prvZkDevice.EnableDevice(0, false))
                    {
                        if (this.prvZkDevice.ClearGLog(0))
                        {
                            result = Common.Ipc.OperationResult.Success;
                        }
                        else
                        {
                            result = Common.Ipc.OperationResult.TimeOut;
                        }
                        // Re-enabling runs whether or not ClearGLog succeeded, so a failed clear
                        // does not leave the terminal disabled.
                        this.prvZkDevice.EnableDevice(0, true);
                    }
                    else
                    {
                        result = Common.Ipc.OperationResult.TimeOut;
                    }
                }, null);

                if (result == Common.Ipc.OperationResult.TimeOut)
                    this.Reconnect();

                return result;
            }
            else
            {
                this.Reconnect();
                return Common.Ipc.OperationResult.NotConnected;
            }
        }

        /// <summary>
        /// Unlike SetDeviceDateTime, the SDK call here takes no time value; RefreshData is called
        /// only after the time was set.
        /// </summary>
        public Common.Ipc.OperationResult SetDeviceDateTimeToLocal()
        {
            if (this.ConnectionState == Common.ConnectionState.Connected)
            {
                var result = Common.Ipc.OperationResult.NotConnected;
                this.prvDispatcher.Invoke((n) =>
                {
                    if (this.prvZkDevice.SetDeviceTime(0))
                    {
                        this.prvZkDevice.RefreshData(0);
                        result = Common.Ipc.OperationResult.Success;
                    }
                    else
                    {
                        result = Common.Ipc.OperationResult.TimeOut;
                    }
                }, null);

                if (result == Common.Ipc.OperationResult.TimeOut)
                    this.Reconnect();

                return result;
            }
            else
            {
                this.Reconnect();
                return Common.Ipc.OperationResult.NotConnected;
            }
        }
        public Common.Ipc.OperationResult SetDeviceDateTime(DateTime dateTime)
        {
            if (this.ConnectionState == Common.ConnectionState.Connected)
            {
                var result = Common.Ipc.OperationResult.NotConnected;
                this.prvDispatcher.Invoke((n) =>
                {
                    // Only whole fields down to seconds are sent: milliseconds and DateTime.Kind
                    // are dropped, so the caller must pass the time exactly as the device should
                    // show it.
                    if (this.prvZkDevice.SetDeviceTime2(0, dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second))
                    {
                        result = Common.Ipc.OperationResult.Success;
                        this.prvZkDevice.RefreshData(0);
                    }
                    else
                    {
                        result = Common.Ipc.OperationResult.TimeOut;
                    }
                }, null);

                if (result == Common.Ipc.OperationResult.TimeOut)
                    this.Reconnect();

                return result;
            }
            else
            {
                this.Reconnect();
                return Common.Ipc.OperationResult.NotConnected;
            }
        }
        
        /// <summary>
        /// dateTime is non-null only when the result is Success; on TimeOut or NotConnected it is
        /// null.
        /// </summary>
        public Common.Ipc.OperationResult GetDeviceDateTime(out DateTime? dateTime)
        {
            if (this.ConnectionState == Common.ConnectionState.Connected)
            {
                DateTime? dt = null;
                var result = Common.Ipc.OperationResult.NotConnected;
                this.prvDispatcher.Invoke((n) =>
                {
                    int year = 0, month = 0, day = 0, hour = 0, minute = 0, second = 0;
                    if (this.prvZkDevice.GetDeviceTime(0, ref year, ref month, ref day, ref hour, ref minute, ref second))
                    {
                        dt = new DateTime(year, month, day, hour, minute, second);
                        result = Common.Ipc.OperationResult.Success;
                    }
                    else
                    {
                        result = Common.Ipc.OperationResult.TimeOut;
                    }
                }, null);
                dateTime = dt;

                if (result == Common.Ipc.OperationResult.TimeOut)
                    this.Reconnect();

                return result;
            }
            else
            {
                dateTime = null;
                this.Reconnect();
                return Common.Ipc.OperationResult.NotConnected;
            }
        }
        
        /// <summary>
        /// Reads the whole stored log and hands each record in range to log, one at a time. If log
        /// returns false, reading stops early, and the result is still Success, or DataError if an
        /// earlier record failed.
        /// </summary>
        public Common.Ipc.OperationResult GetAttendanceLogs(DateTime? fromDate, DateTime? toDate, Func<Common.Ipc.AttendanceLog, bool> log)
        {
            if (this.ConnectionState == Common.ConnectionState.Connected)
            {
                var result = Common.Ipc.OperationResult.NotConnected;
                List<Common.Ipc.AttendanceLog> logs = new List<Common.Ipc.AttendanceLog>();
                this.prvDispatcher.Invoke((n) =>
                {
                    Program.Logger.AddLog("Dispatcher Invoke");
                    if (this.prvZkDevice.EnableDevice(0, false))
                    {
                        Program.Logger.AddLog("Device Disabled Successfull");
                        if (this.prvZkDevice.ReadAllGLogData(0))
                        {
                            Program.Logger.AddLog("ReadAllGLogData Successfull");
                            String dwEnrollNumber;
                            // Only dwWorkCode is passed by ref and so needs a starting value; the
                            // others are out parameters.
                            int dwVerifyMode, dwInOutMode, dwYear, dwMonth, dwDay, dwHour, dwMinute, dwSecond, dwWorkCode = 0;
                            bool firstLog = true;
                            bool dataErrorFlag = false;

                            while (this.prvZkDevice.SSR_GetGeneralLogData(0, out dwEnrollNumber, out dwVerifyMode, out dwInOutMode, out dwYear, out dwMonth, out dwDay, out dwHour, out dwMinute, out dwSecond, ref dwWorkCode))
                            {
                                if (firstLog)
                                {
                                    Program.Logger.AddLog("First SSR_GetGeneralLogData Successfull");
                                    firstLog = false;
                                }

                                DateTime logDateTime;
                                try
                                {
                                    // Records are filtered on their date alone, taken at midnight.
                                    // A fromDate of 10:00 excludes every punch on that day, while
                                    // a toDate of 10:00 still includes punches later that same
                                    // day.
                                    logDateTime = new DateTime(dwYear, dwMonth, dwDay);
                                }
                                catch (Exception)
                                {
                                    // A record with an impossible date, such as month 13, cannot
                                    // be placed in the range, so it is logged and skipped whatever
                                    // fromDate and toDate are.
                                    LogAttendanceDataError(dwEnrollNumber, dwVerifyMode, dwInOutMode, dwYear, dwMonth, dwDay, dwHour, dwMinute, dwSecond);
                                    dataErrorFlag = true;
                                    continue;
                                }
                                if ((fromDate == null || logDateTime >= fromDate.Value) && (toDate == null || logDateTime <= toDate.Value))
                                {

                                    // add to the atendance logs list
                                    Common.Ipc.AttendanceLog logItem = null;
                                    try
                                    {
                                        logItem = new Common.Ipc.AttendanceLog()
                                        {
                                            UserID = Int64.Parse(dwEnrollNumber),
                                            DeviceID = this.Device.DeviceID,
                                            VerifyMode = (Common.Ipc.VerifyMode)dwVerifyMode,
                                            InOutMode = Program.GetInOutMode(dwInOutMode),
                                            DateTime = new DateTime(dwYear, dwMonth, dwDay, dwHour, dwMinute, dwSecond),
                                            IsChecked = true,
                                        };
                                    }
                                    catch (Exception)
                                    {
                                        // A record in range that fails here is logged and not
                                        // passed to log, but reading carries on with the next one.
                                        LogAttendanceDataError(dwEnrollNumber, dwVerifyMode, dwInOutMode, dwYear, dwMonth, dwDay, dwHour, dwMinute, dwSecond);
                                        dataErrorFlag = true;
                                    }

                                    this.prvDispatcher.DoEvents();
                                    if (logItem != null && !log(logItem))
                                    {
                                        break;
                                    }
                                }
                            }
                            Program.Logger.AddLog("SSR_GetGeneralLogData Successfull");
                            result = Common.Ipc.OperationResult.Success;

                            // Any record that failed to convert turns the whole result into
                            // DataError, even though the loop went on to the end.
                            if (dataErrorFlag)
                            {
                                result = Common.Ipc.OperationResult.DataError;
                            }
                        }
                        else
                        {
                            // ReadAllGLogData also returns false for an empty log; a last error of
                            // zero is taken as that case and reported as Success with no records.
                            int idwErrorCode = 0;
                            this.prvZkDevice.GetLastError(ref idwErrorCode);

                            // check for no data available
                            if (idwErrorCode == 0)
                            {
                                Program.Logger.AddLog("NoDataAvailable");
                                result = Common.Ipc.OperationResult.Success;
                            }
                            else
                            {
                                result = Common.Ipc.OperationResult.TimeOut;
                            }
                        }
                        // Runs after either outcome of ReadAllGLogData, so the terminal is
                        // re-enabled even when reading failed.
                        this.prvZkDevice.EnableDevice(0, true);
                    }
                    else
                    {
                        result = Common.Ipc.OperationResult.TimeOut;
                    }
                }, logs);

                if (result == Common.Ipc.OperationResult.TimeOut)
                    this.Reconnect();
                
                return result;
            }

            else
            {
                this.Reconnect();
                return Common.Ipc.OperationResult.NotConnected;
            }
        }

        private void Reconnect()
        {
            this.prvDispatcher.BeginInvoke((n) =>
            {
            }, null);
        }
    }
    
    /// <summary>
    /// Carries one record built from a live punch; Log is set only by the constructor.
    /// </summary>
    public class OnAttendanceLogEventArgs : EventArgs
    {
        public OnAttendanceLogEventArgs(Common.Ipc.AttendanceLog log)
        {
            this.Log = log;
        }
        
        public Common.Ipc.AttendanceLog Log { get; private set; }
    }
}
