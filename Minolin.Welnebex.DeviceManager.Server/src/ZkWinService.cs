/*
 * Runs a service that accepts device WebSocket connections through an HttpListener, turns pushed
 * attendance records into AttendanceLog rows and writes them to up to three SQL Server databases,
 * and also implements the IZkWcfService contract for device queries. OnStart checks the settings
 * and the main database, starts the listener, and queues two loops. ClientConnect registers each
 * accepted WebSocket as a DeviceProfile in the shared prvDevices map. ReceiveOnline keeps one
 * Receive task running per idle device and passes type-3 payloads to AddDatabase. The WCF calls
 * GetDeviceStates and GetDeviceLogs read the same map while both loops run.
 */
using Solmevel.Localization;
using Solmevel.ServiceProcess;
using Newtonsoft.Json.Linq;
using Minolin.Welnebex.DeviceManager.Server.Common;
using Minolin.Welnebex.DeviceManager.Server.Common.Ipc;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

namespace Minolin.Welnebex.DeviceManager.Server.Service
{
    /// <summary>
    /// Implements IZkWcfService itself, while its base is parameterized with that contract and
    /// NetNamedPipeBinding.
    /// </summary>
    public class ZkWinService : WcfHostedService<IZkWcfService, System.ServiceModel.NetNamedPipeBinding>, IZkWcfService
    {
        /// <summary>
        /// Bounds of the window that GetNextAutomnSpring builds in the current ShamsiDate year: day
        /// 2 of month 1 through day 31 of month 6.
        /// </summary>
        private const byte StartDay = 02;
        private const byte StartMonth = 01;
        private const byte EndDay = 31;
        private const byte EndMonth = 06;
        /// <summary>
        /// Created in the constructor, given its port prefix and started in OnStart, then awaited
        /// by ClientConnect.
        /// </summary>
        private HttpListener PrvHttpListener;
        /// <summary>
        /// Loop guard for both ClientConnect and ReceiveOnline; ClientConnect sets it to false when
        /// it begins.
        /// </summary>
        private bool prvIsEnd;
        /// <summary>
        /// Keyed by ClientConnect's running accept index as a string. It is written by the accept
        /// loop and read by the receive loop and by WCF calls on other threads, and each
        /// DeviceProfile also receives the map itself.
        /// </summary>
        private ConcurrentDictionary<string, DeviceProfile> prvDevices;
        /// <summary>
        /// Pending Receive tasks, kept across ReceiveOnline passes so that a device still receiving
        /// is not given a second Receive.
        /// </summary>
        private List<Task> prvTasks;
        private Timer prvTimer;
        private Timer prvAutomnSpring;
        /// <summary>
        /// The Timer built from only a callback has no due time, so prvTimer does nothing until
        /// OnStart calls Change.
        /// </summary>
        public ZkWinService()
        {
            ServiceName = "MinolinPushSDKService";
            Program.Logger.Prefix = "Service";
            this.prvTimer = new Timer(this.TimerCallback);
            // Settings must be loaded here because OnStart and GetWcfSettings read
            // ApplicationSettings.Instance and Properties.Settings without loading anything.
            ApplicationSettings.Instance.LoadData();
            this.PrvHttpListener = new HttpListener();
            this.prvDevices = new ConcurrentDictionary<string, DeviceProfile>();
            this.prvTasks = new List<Task>();
        }

        protected override void GetWcfSettings(out string baseAddress, out ServiceOptions serviceOptions)
        {
            // Metadata and exception details are turned off, and every size and reader quota is
            // set to its maximum so that large log batches fit in one message.
            serviceOptions = new ServiceOptions()
            {
                IncludeExceptionDetail = false,
                EnableMetaData = false,
                MaxReceivedMessageSize = System.Int32.MaxValue,
                MaxBufferPoolSize = System.Int32.MaxValue,
                MaxBufferSize = System.Int32.MaxValue,
                ReaderQuotas = XmlDictionaryReaderQuotas.Max,
            };
            baseAddress = Properties.Settings.Default.EndPointName;
        }

        /// <summary>
        /// Builds a loggable copy of a connection string with the Password key removed; a null
        /// input is treated as an empty string rather than throwing.
        /// </summary>
        private static string HidePassword(string connectionString)
        {
            var builder = new SqlConnectionStringBuilder(connectionString ?? string.Empty);
            builder.Remove("Password");
            return builder.ConnectionString;
        }

        protected override void OnStart(string[] args)
        {
            // Created before the early returns so that the field is set even when the service
            // stays inactive.
            this.prvAutomnSpring = new Timer(this.AutomnSpringCallback);
            if (!ApplicationSettings.Instance.ServerIP.HasValue || !ApplicationSettings.Instance.ServerPort.HasValue)
            {
                Program.Logger.AddLog("Invalid device service IP or port...");
                Program.Logger.AddLog("Service is inactive...");
                return;
            }
            Program.Logger.AddLog("Checking for teble 'AttendanceLog' existance.", Solmevel.LoggingLevel.Medium);
            // The appended Connect Timeout of 10 seconds limits how long a broken server can block
            // startup at Open.
            var Connection = new SqlConnection(ApplicationSettings.Instance.ConnectionString + ";Connect Timeout=10");
            try
            {
                Connection.Open();
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Openning Connection faild. '" + HidePassword(Connection.ConnectionString) + "'", ex);
                // Each early return skips base.OnStart, so the WCF host is not started when the
                // settings, the connection or the table check fails.
                return;
            }
            try
            {
                Utility.CheckTable(Connection);
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Checking for teble 'AttendanceLog' existance faild.", ex);
                return;
            }
            Program.Logger.AddLog("Starting ZKT push service...", Solmevel.LoggingLevel.Medium);
            if (!ApplicationSettings.Instance.ServerIP.HasValue || !ApplicationSettings.Instance.ServerPort.HasValue)
            {
                Program.Logger.AddLog("Invalid device service IP or port...", Solmevel.LoggingLevel.Medium);
                Program.Logger.AddLog("Service is inactive...", Solmevel.LoggingLevel.Medium);
            }
            else
            {
                try
                {
                    // The "+" host matches every host name on the configured port, so devices can
                    // connect through any address of the machine.
                    this.PrvHttpListener.Prefixes.Add("http://+:" + ApplicationSettings.Instance.ServerPort.ToString() + "/");
                    this.PrvHttpListener.Start();
                    // Both loops run on thread-pool threads. Because they are async void, queuing
                    // them returns at once and OnStart goes on.
                    ThreadPool.QueueUserWorkItem((n) => { this.ClientConnect(); });
                    ThreadPool.QueueUserWorkItem((n) => { this.ReceiveOnline(); });
                    Program.Logger.AddLog("Starting device service on http://" + ApplicationSettings.Instance.ServerIP.Value.ToString() + ":" + ApplicationSettings.Instance.ServerPort.ToString() + ".", Solmevel.LoggingLevel.Medium);
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Starting device service Failed.", ex);
                }
                Program.Logger.AddLog("Done.", Solmevel.LoggingLevel.Medium);
                // The scheduler is armed only when both a schedule and a database are configured.
                // A period of -1 makes it fire once at the due time from GetNextSchedule.
                if (ApplicationSettings.Instance.HasSchedule && ApplicationSettings.Instance.HasDatabase)
                {
                    Program.Logger.AddLog("Starting Scheduler...", Solmevel.LoggingLevel.Medium);
                    this.prvTimer.Change(ApplicationSettings.GetNextSchedule(), -1);
                    Program.Logger.AddLog("Done.", Solmevel.LoggingLevel.Medium);
                }
                try
                {
                    long sch = this.GetNextAutomnSpring();
                    // Timer.Change with a long due time rejects values above 4294967294 ms. For
                    // example, a due time 60 days away (5,184,000,000 ms) is cut to 4294967293 ms,
                    // about 49.7 days.
                    if (sch > 0xfffffffd)
                    {
                        sch = 0xfffffffd;
                    }
                    Program.Logger.AddLog("Next Spring Automn check: '" + DateTime.Now.AddMilliseconds(sch).ToString() + "'", Solmevel.LoggingLevel.Medium);
                    this.prvAutomnSpring.Change(sch, -1);
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("GetN ext Automn Spring Error.", ex);
                }
                // Reached even when starting the listener failed, because that catch only logs.
                base.OnStart(args);
            }
        }

        /// <summary>
        /// Accepts one connection per pass. Only WebSocket requests become devices, but index
        /// increases for every request, so the keys can skip numbers.
        /// </summary>
        private async void ClientConnect()
        {
            this.prvIsEnd = false;
            int index = 0;
            do
            {
                var Context = await this.PrvHttpListener.GetContextAsync();
                if (Context.Request.IsWebSocketRequest)
                {
                    HttpListenerWebSocketContext webSocket = await Context.AcceptWebSocketAsync(null);
                    // The DeviceProfile receives the shared map and its own index.
                    var Device = new DeviceProfile(webSocket, this.prvDevices, 25000, index);
                    this.prvDevices.TryAdd(index.ToString(), Device);
                }
                index++;
            } while (!this.prvIsEnd);
        }

        private async void ReceiveOnline()
        {
            SpinWait wait = new SpinWait();
            do
            {
                // Drops finished tasks and keeps the pending ones, so WhenAny below waits on old
                // and new Receive calls together.
                var news = this.prvTasks.Where(n => !n.IsCompleted && !n.IsCanceled).ToList();
                this.prvTasks.Clear();
                this.prvTasks.AddRange(news);
                // Starts Receive only on devices whose Receive status flag is false, which is how
                // a device avoids having two receives outstanding.
                IEnumerable<Task<DeviceProfile.ReceiveObject>> tasks = this.prvDevices.Values.Where(n => !n[DeviceProfile.DeviceStatus.Receive]).Select(n => n.Receive());
                this.prvTasks.AddRange(tasks);
                if (this.prvTasks.Count > 0)
                {
                    Task result = await Task.WhenAny(this.prvTasks);
                    // Waits on the first task to finish. The cast assumes prvTasks holds only
                    // Receive tasks, which is all this method ever adds.
                    DeviceProfile.ReceiveObject res = await (result as Task<DeviceProfile.ReceiveObject>);
                    if (res != null)
                    {
                        // Only type 3 payloads are stored. Their "record" array holds entries with
                        // "enrollid" and "time", and only those two become AttendanceLog fields.
                        if (res.Type == 3)
                        {
                            string count = res.Value.Value<string>("count");
                            string logindex = res.Value.Value<string>("logindex");
                            JToken attRecords = res.Value["record"];


                            List<AttendanceLog> attendances = new List<AttendanceLog>();

                            foreach (JToken ss in attRecords)
                            {
                                var log = new AttendanceLog();
                                log.UserID = ss.Value<int>("enrollid");
                                // DateTime.Parse reads the device time text with the service's
                                // current culture.
                                log.DateTime = DateTime.Parse(ss.Value<string>("time"));
                                int mode = ss.Value<int>("mode");
                                int inout = ss.Value<int>("inout");
                                int even = ss.Value<int>("event");
                                attendances.Add(log);
                            }

                            // The payload is removed before its rows are written, so a failing
                            // database write does not bring the same payload back on a later pass.
                            res.Remove();
                            AddDatabase(attendances, res.SerialNumber);

                        }
                    }
                    // Also stores type 3 items already buffered on any device, as well as the one
                    // just received, by scanning each device's items by index.
                    foreach (DeviceProfile devices in this.prvDevices.Values)
                    {
                        for (int i = 0; i < devices.Count; i++)
                        {
                            if (devices[i]?.Type == 3)
                            {
                                var IN = devices[i];
                                string count = IN.Value.Value<string>("count");
                                string logindex = IN.Value.Value<string>("logindex");
                                JToken attRecords = IN.Value["record"];
                                List<AttendanceLog> attendances = new List<AttendanceLog>();

                                foreach (JToken ss in attRecords)
                                {
                                    var log = new AttendanceLog();
                                    log.UserID = ss.Value<int>("enrollid");
                                    log.DateTime = DateTime.Parse(ss.Value<string>("time"));
                                    int mode = ss.Value<int>("mode");
                                    int inout = ss.Value<int>("inout");
                                    int even = ss.Value<int>("event");
                                    attendances.Add(log);
                                }

                                IN.Remove();
                                AddDatabase(attendances, devices.SerialNumber);

                            }
                        }
                    }
                }
                else
                {
                    // With nothing to wait on, SpinOnce backs off (spinning, then yielding)
                    // instead of looping at full speed.
                    wait.SpinOnce();
                }
            }
            while (!this.prvIsEnd);

        }

        /// <summary>
        /// Writes the same batch to the main, Time and InOut databases, each gated by its own Has
        /// flag and using its own connection and transaction. Rows that the matching Exists check
        /// already finds are skipped, so re-sending a batch inserts no duplicates.
        /// </summary>
        private void AddDatabase(List<AttendanceLog> attendances, string SerialNumber)
        {
            var dev = ApplicationSettings.Instance.Devices.FirstOrDefault(n => n.SerialNumber == SerialNumber);
            if (ApplicationSettings.Instance.HasDatabase)
            {
                using (var Connection = new SqlConnection(ApplicationSettings.Instance.ConnectionString))
                {
                    try
                    {
                        Connection.Open();
                    }
                    catch (Exception ex)
                    {
                        // If Open fails, BeginTransaction then throws on the closed connection and
                        // the second catch logs that as well; nothing is written to this database.
                        Program.Logger.AddLog("Database connection faild:", ex);
                    }
                    try
                    {
                        var trans = Connection.BeginTransaction();
                        foreach (AttendanceLog Log in attendances)
                        {
                            Program.Logger.AddLog(string.Format("Attendance {0} {1}", Log.UserID, Log.DateTime), Solmevel.LoggingLevel.Low);

                            if (!Utility.Exists(Log, Connection, trans))
                            {
                                // An Insert failure here leaves the loop through the outer catch
                                // before Commit, so the whole batch for the main database is
                                // rolled back when the connection is disposed.
                                Utility.Insert(Log, Connection, trans);
                            }
                        }
                        trans.Commit();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Online Synchronization Failed:", ex);

                    }
                    finally
                    {
                        Connection.Close();
                    }
                }
            }

            if (ApplicationSettings.Instance.TimeHasDatabase)
            {
                using (var Connection = new SqlConnection(ApplicationSettings.Instance.TimeConnectionString))
                {
                    try
                    {
                        Connection.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Time Database connection faild:", ex);
                    }
                    try
                    {
                        var trans = Connection.BeginTransaction();
                        foreach (AttendanceLog Log in attendances)
                        {
                            Program.Logger.AddLog(string.Format("Time Attendance {0} {1}", Log.UserID, Log.DateTime), Solmevel.LoggingLevel.Low);

                            if (!Utility.TimeExists(Log, Connection, trans))
                            {
                                // Unlike the main database, a failed Time insert is logged and the
                                // loop goes on to the next row before the commit.
                                try
                                {
                                    Utility.TimeInsert(Log, Connection, trans);
                                }
                                catch (Exception ex)
                                {
                                    Program.Logger.AddLog("Time Insert Failed:", ex);
                                }
                            }
                        }
                        trans.Commit();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Time Online Synchronization Failed:", ex);

                    }
                    finally
                    {
                        Connection.Close();
                    }
                }
            }

            if (ApplicationSettings.Instance.InOutHasDatabase)
            {
                using (var Connection = new SqlConnection(ApplicationSettings.Instance.InOutConnectionString))
                {
                    try
                    {
                        Connection.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("InOut Database connection faild:", ex);
                    }
                    try
                    {
                        var trans = Connection.BeginTransaction();
                        foreach (AttendanceLog Log in attendances)
                        {
                            Program.Logger.AddLog(string.Format("InOut Attendance {0} {1}", Log.UserID, Log.DateTime), Solmevel.LoggingLevel.Low);
                            if (!Utility.InOutExists(Log, Connection, trans))
                            {
                                try
                                {
                                    // The device name comes from the configured device with the
                                    // same serial number, or null when none matches.
                                    Utility.InOutInsert(Log, ApplicationSettings.Instance.Devices.FirstOrDefault(n => n.SerialNumber == SerialNumber)?.Name, Connection, trans);
                                }
                                catch (Exception ex)
                                {
                                    Program.Logger.AddLog("InOut Insert Failed:", ex);

                                }
                            }
                        }
                        trans.Commit();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("InOut Online Synchronization Failed Connection String:" + HidePassword(Connection.ConnectionString), ex);

                    }
                    finally
                    {
                        Connection.Close();
                    }
                }
            }

        }
        /// <summary>
        /// Fires once at the due time set in OnStart and only writes a log line.
        /// </summary>
        private void AutomnSpringCallback(object state)
        {
            Program.Logger.AddLog("Spring Automn check", Solmevel.LoggingLevel.Medium);
        }

        protected override void OnStop()
        {
            try
            {
                Program.Logger.AddLog("Stopping Device service...", Solmevel.LoggingLevel.Medium);
                base.OnStop();
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("stop service faile.", ex);
            }
        }

        /// <summary>
        /// Both ClearLogs forms reject the call. Calls made through IZkWcfService reach the
        /// explicit implementation below.
        /// </summary>
        public Task<OperationResult> ClearLogs(string SerialNumber)
        {
            throw new NotSupportedException();
        }

        Task<BaseResult> IZkWcfService.ClearLogs(string SerialNumber)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A snapshot of each connected profile's serial number and connection state. The result is
        /// always Success, with an empty list when no device is connected.
        /// </summary>
        public Task<DeviceStateResult> GetDeviceStates()
        {
            return Task.FromResult(new DeviceStateResult()
            {
                DeviceInfos = this.prvDevices.Values.Select
                (n =>
                    new DeviceStateInfo()
                    {
                        SerialNumber = n.SerialNumber,
                        ConnectionState = n.ConnectionState
                    }).ToList(),
                Result = OperationResult.Success
            });
        }

        public async Task<TrafficResult> GetDeviceLogs(string SerialNumber, DateTime? fromDate, DateTime? toDate)
        {
            var result = new TrafficResult();
            // A key not present in prvDevices gives NotConnected and no logs.
            if (this.prvDevices.ContainsKey(SerialNumber))
            {
                DeviceProfile device = this.prvDevices[SerialNumber];
                result.Result = OperationResult.Success;
                // Success is set before the fetch. Any logs fetched are also stored through
                // AddDatabase, whose existence checks skip rows that are already stored.
                result.AttendanceLogs = await device.GetAllLogs(fromDate, toDate);
                if (result.AttendanceLogs != null)
                {
                    this.AddDatabase(result.AttendanceLogs, device.SerialNumber);
                }
            }
            else
            {
                result.Result = OperationResult.NotConnected;
            }
            return result;
        }

        public Task<BaseResult> UpdateDevices()
        {
            throw new NotSupportedException();
        }

        public Task<DeviceDateTimeResult> GetDeviceDateTime(string SerialNumber)
        {
            throw new NotSupportedException();
        }

        public Task<BaseResult> SetDeviceDateTime(string SerialNumber, DateTime dateTime)
        {
            throw new NotSupportedException();
        }

        private void TimerCallback(object state)
        {

        }

        /// <summary>
        /// Returns milliseconds until the next window boundary. Inside the window it is time to the
        /// end plus one hour; for example, an end 10 days away gives 864,000,000 + 3,600,000 =
        /// 867,600,000 ms. Before the window it is time to this year's start, and after it, time to
        /// next year's start.
        /// </summary>
        private long GetNextAutomnSpring()
        {
            var today = ShamsiDate.Today;
            var StartSpr = new ShamsiDate(StartDay, StartMonth, today.Year);
            var EndSpr = new ShamsiDate(EndDay, EndMonth, today.Year);
            long time = 0;
            if (today < EndSpr && today >= StartSpr)
            {
                time = (long)((EndSpr.ToDateTime() - DateTime.Now) + new TimeSpan(1, 0, 0)).TotalMilliseconds;
            }
            else if (today < StartSpr)
            {
                time = (long)(StartSpr.ToDateTime() - DateTime.Now).TotalMilliseconds;
            }
            else
            {
                var newS = new ShamsiDate(StartDay, StartMonth, (ushort)(today.Year + 1));
                time = (long)(newS.ToDateTime() - DateTime.Now).TotalMilliseconds;
            }
            return time;
        }

        public AttendanceLog ConvertToAttendanceLog(AttendanceData data, int deviceID)
        {
            // With JustNormalTraffic set, every log is stored as Normal whatever type the device
            // reported. Otherwise, Utility.ToInOutMode maps the device type.
            return new AttendanceLog()
            {
                DateTime = data.DateTime,
                DeviceID = deviceID,
                InOutMode = (Properties.Settings.Default.JustNormalTraffic ? InOutMode.Normal : Utility.ToInOutMode(data.Type)),
                UserID = data.UserID,
                VerifyMode = Utility.ToVerifyMode(data.VerificationMode),
            };
        }
    }
}
