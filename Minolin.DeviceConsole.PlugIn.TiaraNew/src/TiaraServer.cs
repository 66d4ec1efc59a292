/*
 * Connects a shared Tiara device manager to one plug-in instance per terminal, which are kept in
 * TiarasPrivate under their trimmed terminal name. Most manager callbacks go through
 * ProcessCallback. It finds the instance, checks the callback against the instance's
 * prvExpectedResult, stores a value in prvResultCall and sets prvManualResetEvent so a waiting
 * thread can read it. Device-info callbacks drive the connection state and start or stop live
 * traffic. Live traffic records become TrafficAvailableEventArgs and are counted in prvMarkCount.
 * A static timer sends marks and can update the clock on every connected instance.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using MinolinTiara.Api;
using MinolinTiara.Api.Models;
using Solmevel.PlugInManagement;
using ConnectionState = Solmevel.PlugInManagement.ConnectionState;
using MinolinTiara.Api.CallBacks;
using Solmevel.Localization;
using System.Collections.Concurrent;
using Minolin.Utility.Fingerprint.Union;
using Minolin.DeviceConsole.Service.PlugIn;
using System.Timers;

namespace Minolin.DeviceConsole.PlugIn.TiaraNew
{
    public abstract partial class TiaraServer : DevicePlugIn
    {
        public const int Delaytime = 5000;
        const int MaxCountSend = 100;
        const int ConditionUpdateFileKernel = 10485760; //10 Meg

        #region Variable 
        protected const string TiaraEmployeeCategoryName = "Tiara";
        /// <summary>
        /// One manager shared by all instances; volatile so a write from one thread is seen by the
        /// others without a lock.
        /// </summary>
        protected static volatile TiaraServerManager TiaraServerManagerPrivate;

        /// <summary>
        /// Registry of instances keyed by trimmed terminal name; every callback lookup trims
        /// device.TerminalName before searching, so keys must be stored trimmed too.
        /// </summary>
        private static readonly ConcurrentDictionary<string, TiaraServer> TiarasPrivate = new ConcurrentDictionary<string, TiaraServer>();

        private string prvIP;
        private int prvPort;
        private string prvVersionDevice;

        /// <summary>
        /// Slot for the value of the latest accepted callback: true for plain success, the
        /// selector's value, or null on failure. Written on the callback thread and read by whoever
        /// waits on prvManualResetEvent.
        /// </summary>
        private volatile object prvResultCall = null;
        /// <summary>
        /// Manual-reset, so once ProcessCallback sets it, it stays signaled until something calls
        /// Reset.
        /// </summary>
        private readonly ManualResetEvent prvManualResetEvent = new ManualResetEvent(false);

        private static readonly UCBioApi UcbioApi;
        private static System.Timers.Timer TimeSetTimer;
        private static int MarkCountThreshold;
        private static TimeSpan MarkTrafficCheckPeriod;
        private static byte DisplayMessageDuration;
        /// <summary>
        /// What this instance is waiting for; ProcessCallback drops a callback whose kind differs,
        /// unless either side is None.
        /// </summary>
        private ExpectedResult prvExpectedResult;
        /// <summary>
        /// Null until the first live traffic record arrives, then incremented once per record.
        /// </summary>
        private int? prvMarkCount;
        private List<MarkValue> prvMarkList;
        protected bool prvIsSetEmployee;
        #endregion

        #region Constructors 
        static TiaraServer()
        {
            // Queued on the thread pool so the static constructor does not wait for the
            // bootstrapper; the code below runs while it may still be starting.
            ThreadPool.QueueUserWorkItem((n) => { TiaraServerManager.Bootstrapper(); });
            TimeSetTimer = new System.Timers.Timer();
            TimeSetTimer.Elapsed += TimeSetTimer_Elapsed;
            UcbioApi = new UCBioApi();

            // Turns on error, protocol, connection and default tracing for the protocol library
            // before any instance exists.
            MinolinTiara.Protocol.Utility.Trace.TraceLevel =
                MinolinTiara.Protocol.Utility.TraceLevel.Error |
                MinolinTiara.Protocol.Utility.TraceLevel.Protocol |
                MinolinTiara.Protocol.Utility.TraceLevel.Connection |
                MinolinTiara.Protocol.Utility.TraceLevel.Default;

            // Routes protocol trace text to the first registered instance; while the registry is
            // empty the trace lines are dropped.
            MinolinTiara.Protocol.Utility.Trace.TraceListener = (s, b) =>
            {
                var server = TiarasPrivate.Values.FirstOrDefault();
                if (server != null)
                    server.SendMessage($"Tiara Trace Log :{string.Format(s, b)}");
            };

            // A missing setting returns null, and parsing null also throws, so a missing key fails
            // the same way as a malformed one.
            var markCountThreshold = System.Configuration.ConfigurationManager.AppSettings.Get("MarkCountThreshold");
            var markTrafficCheckPeriod = System.Configuration.ConfigurationManager.AppSettings.Get("MarkTrafficCheckPeriod");
            try
            {
                MarkCountThreshold = int.Parse(markCountThreshold);
            }
            catch
            {
                // Throwing from a static constructor makes the type fail to initialize, so every
                // later use of TiaraServer throws as well.
                throw new FileNotFoundException($"Tiara Server MarkCountThreshold In {markCountThreshold} can not Parse To Int");
            }
            try
            {
                MarkTrafficCheckPeriod = TimeSpan.Parse(markTrafficCheckPeriod);
            }
            catch
            {
                throw new FileNotFoundException($"Tiara Server MarkTrafficCheckPeriod In {markTrafficCheckPeriod} can not Parse To TimeSpan");
            }

            // Declared before the try so the error message can show the raw value that failed to
            // parse.
            string duration = "";
            try
            {
                duration = System.Configuration.ConfigurationManager.AppSettings.Get("DisplayMessageDuration");
                // byte.Parse allows only 0 to 255; for example "300" throws and ends here.
                DisplayMessageDuration = byte.Parse(duration);
            }
            catch
            {
                throw new FileNotFoundException($"Tiara Server DisplayMessageDuration In {duration} can not Parse To byte");
            }
        }

        #endregion

        #region Properties 
        protected string TerminalName
        {
            get { return prvTerminalName; }
        }

        public abstract TemplateFormat TemplateFormat { get; }
        public abstract TemplateSize TemplateSize { get; }

        #endregion

        #region Methods 
        /// <summary>
        /// Clears only the result slot, not the event. A stale value from an earlier callback can
        /// still be read if the event was left signaled.
        /// </summary>
        protected void CleanResult()
        {
            prvResultCall = null;
        }

        #region Event
        private static void TimeSetTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping first and restarting in finally stops ticks from overlapping while a slow
            // pass runs. It also keeps the timer running after a pass that throws.
            TimeSetTimer.Stop();
            try
            {
            foreach (var plugIn in TiarasPrivate.Values)
            {
                // Instances that are not connected are skipped entirely, so neither marks nor time
                // are sent to them.
                if (plugIn.ConnectionState == ConnectionState.Connected)
                {
                    // Holds the instance's monitor while marks are sent, so this runs one at a
                    // time with any other code that locks the same instance.
                    lock (plugIn)
                    {
                        plugIn.SendMarkTraffic();
                    }
                    if (plugIn.UpdatedDeviceTimePeriodically)
                        plugIn.UpdateTime();
                }
            }
            }
            finally
            {
                TimeSetTimer.Start();
            }
        }
        /// <summary>
        /// Shared handler for request-style callbacks. The sender must be a DeviceSender or the
        /// cast throws. A non-null selector turns the argument into the stored result; without one,
        /// success stores true. memberName is filled by the compiler with the calling handler's
        /// name and is used only for logging.
        /// </summary>
        private static void ProcessCallback<T>(object deviceObject, bool result, T arg, Func<T, TiaraServer, object> selector = null, ExpectedResult expectedResult = ExpectedResult.None, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "")
        {
            var device = (DeviceSender)deviceObject;

            TiaraServer plugIn = null;
            if (TiarasPrivate.TryGetValue(device.TerminalName.Trim(), out plugIn))
            {
                // Accepts a matching kind, or a None on either side. For example, an instance
                // expecting GetEmployee drops a SetEmployee callback: it logs an error and does
                // not set the event, so a waiter keeps waiting.
                if (plugIn.prvExpectedResult == expectedResult || expectedResult == ExpectedResult.None || plugIn.prvExpectedResult == ExpectedResult.None)
                {
                    plugIn.SendMessage($"Tiara Response Right in ProcessCallback device:{device.TerminalName} result:{result} ExpectedResult:{expectedResult} Tiara Expected Result:{plugIn.prvExpectedResult}  Event:{memberName}");
                    if (result)
                    {
                        if (selector != null)
                        {
                            plugIn.prvResultCall = selector(arg, plugIn);
                        }
                        else
                            plugIn.prvResultCall = true;
                    }
                    else
                        plugIn.prvResultCall = null;
                    plugIn.prvManualResetEvent.Set();
                }
                else
                {
                    if (plugIn != null)
                        plugIn.SendMessage($"response is not right in ProcessCallback. device:{device.TerminalName} result:{result} ExpectedResult:{expectedResult} Tiara Expected Result:{plugIn.prvExpectedResult} Event:{memberName}", MessageType.Error);
                }
            }
            else
            {
                // No instance has this terminal name, so the error is reported through the first
                // registered instance; with none registered it is lost.
                var plugIn1 = TiarasPrivate.Values.FirstOrDefault();
                if (plugIn1 != null)
                    plugIn1.SendMessage($"Device '{device.TerminalName}' was not found result:{result} Event:{memberName}", MessageType.Error);
            }
        }
        /// <summary>
        /// Reports success whatever user and pass are.
        /// </summary>
        private static bool ConnectDevices(string user, string pass)
        {
            return true;
        }

        #region Reboot
        void TiaraServerManagerPrivate_RebootEvent(object sender, SetActionEventArgs args)
        {
            // Always treated as successful, with args.Result as the stored value. It must match an
            // instance expecting SetSettingTerminal.
            ProcessCallback(sender, true, args, (n, s) => n.Result, ExpectedResult.SetSettingTerminal);
        }
        #endregion

        #region DeviceInfo
        private static void TiaraServerManagerPrivate_DeviceInfoEvent(object sender, DeviceInfoEventArgs args)
        {
            // The work runs on the thread pool, so the manager's callback returns at once while
            // settings and traffic calls may block.
            ThreadPool.QueueUserWorkItem((n) =>
            {
                TiaraServer plugIn;
                if (TiarasPrivate.TryGetValue(args.DeviceInfo.TerminalName.Trim(), out plugIn))
                {
                    if (plugIn.ConnectionState != ConnectionState.Connected)
                    {
                        // A device seen online while the instance is not connected records its
                        // name, version and IP, then raises Connected. It reads general settings,
                        // and fetches pending traffic if real-time traffic is on.
                        if (args.DeviceInfo.IsOnline)
                        {
                            plugIn.prvTerminalName = args.DeviceInfo.TerminalName.Trim();
                            plugIn.prvVersionDevice = args.DeviceInfo.Version;
                            plugIn.OnConnectionState(ConnectionState.Connected);
                            plugIn.prvIP = args.DeviceInfo.IpAddress;
                            plugIn.SendMessage("TiaraServerManagerPrivate start");
                            try
                            {
                                // The settings returned here are not used.
                                plugIn.GetGeneralSettings(out GeneralSettings generalSettings);

                                if (plugIn.RealTimeTraffic)
                                    plugIn.GetNewTraffics();
                            }
                            catch (Exception ex)
                            {
                                plugIn.SendMessage($"GetNewTraffics start Message:{ex.Message} StackTrace:{ex.StackTrace} InnerException:{ex.InnerException?.Message}");
                            }
                        }
                        else
                        {
                            plugIn.SendMessage($"Device Name :{plugIn.prvTerminalName} disconnected", MessageType.Warning);
                            plugIn.OnConnectionState(ConnectionState.Disconnect);
                        }
                    }
                    else
                    {
                        // Already connected: only a report that the device went offline changes
                        // the state.
                        if (!args.DeviceInfo.IsOnline)
                        {
                            plugIn.SendMessage($"Device Name :{plugIn.prvTerminalName} disconnected", MessageType.Warning);
                            plugIn.OnConnectionState(ConnectionState.Disconnect);
                        }
                    }

                    // This runs on every device-info event, so switching RealTimeTraffic takes
                    // effect on the next report, whatever the connection branch did.
                    if (plugIn.RealTimeTraffic)
                    {
                        plugIn.SendMessage($"{plugIn.prvTerminalName} GetLiveTrafficLogAsyncTask");
                        TiaraServerManagerPrivate.GetLiveTrafficLogAsyncTask(plugIn.prvTerminalName);
                    }
                    else
                    {
                        plugIn.SendMessage($"{plugIn.prvTerminalName} StopLiveTrafficLogAsyncTask");
                        TiaraServerManagerPrivate.StopLiveTrafficLogAsyncTask(plugIn.prvTerminalName);
                    }
                }
            });
        }
        #endregion
        #region StorageInfo
        private static void TiaraServerManagerPrivate_StorageInfoEvent(object sender, DeviceStorageInfoEventArgs args)
        {
            // Storage info is always treated as successful and must match GetDeviceInfo.
            ProcessCallback(sender, true, args, (n, s) => n.DeviceStorageModel, ExpectedResult.GetDeviceInfo);
        }
        #endregion
        #region Employee Event

        #region Delete all Employee Event
        private static void TiaraServerManagerPrivate_DeleteAllUsersEvent(object sender, SetActionEventArgs args)
        {
            ProcessCallback(sender, args.Result, args, (n, s) => { return n.Result; }, ExpectedResult.DeleteEmployee);
        }
        #endregion

        #region AddUserEvent Event
        private static void TiaraServerManagerPrivate_AddUserEvent(object sender, UserActionEventArgs args)
        {
            ProcessCallback(sender, args.Result, args, expectedResult: ExpectedResult.SetEmployee);
        }
        #endregion

        #region UpdateUserEvent Event
        private static void TiaraServerManagerPrivate_UpdateUserEvent(object sender, UserActionEventArgs args)
        {
            ProcessCallback(sender, args.Result, args, expectedResult: ExpectedResult.SetEmployee);
        }
        #endregion

        #region UserListEvent Event
        private static void TiaraServerManagerPrivate_UserListEvent(object sender, UserListEventArgs args)
        {
            // A successful list with no user ids stores an empty array instead of null, so the
            // waiter can tell an empty device from a failure.
            ProcessCallback(sender, args.Result, args, (n, s) => { return n.UserListModel.UserIds ?? new long[0]; }, ExpectedResult.GetEmployeeSummaryInformations);
        }
        #endregion

        #region MassUserInfoSummaryEvent Event
        private static void TiaraServerManagerPrivate_MassUserInfoSummaryEvent(object sender, MassUserInfoSummaryEventArgs args)
        {
            // Only the summary array is passed on; a missing array becomes an empty one.
            ProcessCallback(sender, args.Result, args?.Users?.UserInfoSummaryModels, (n, s) => { return n ?? new UserInfoSummaryModel[0]; }, ExpectedResult.GetEmployeeSummaryInformations);
        }
        #endregion

        #region UserInfoEvent Event
        private static void TiaraServerManagerPrivate_UserInfoEvent(object sender, UserInfoEventArgs args)
        {
            ProcessCallback(sender, args.Result, args, (n, s) => n.UserInfoModel, ExpectedResult.GetEmployee);
        }
        #endregion

        #endregion

        #region Traffic Event

        #region Traffic request Event
        private static void TiaraServerManagerPrivate_TrafficLogEvent(object sender, LogRequestEventArgs args)
        {
            // A failed traffic request is turned into a success with no logs, so the waiter gets
            // an empty model, never null. This assumes TrafficLogModel itself is present.
            if (!args.Result)
            {
                args.Result = true;
                args.TrafficLogModel.Logs = new TrafficLogDataModel[] { };
            }

            ProcessCallback(sender, args.Result, args, (n, s) => n.TrafficLogModel, ExpectedResult.GetTraffics);
        }
        #endregion

        #region LiveTraffic Event
        private static void TiaraServerManagerPrivate_LiveTrafficLogEvent(object sender, LiveTrafficEventArgs args)
        {
            var device = (DeviceSender)sender;

            // Live traffic does not use the expected-result handshake; it raises OnTrafficReceived
            // directly.
            if (TiarasPrivate.TryGetValue(device.TerminalName.Trim(), out TiaraServer tiaraServer))
            {
                var traffictype = TrafficType.LogIn;
                int functionkey = 0;
                // The device code is shifted down by one before mapping. For example, device type
                // 1 gives code 0, which is LogIn.
                var trafficCode = (int)(args.LiveTraffic.TrafficType - 1);
                switch (trafficCode)
                {
                    case 0:
                        traffictype = TrafficType.LogIn;
                        break;
                    case 1:
                        traffictype = TrafficType.LogOut;
                        break;
                    case 2:
                        traffictype = TrafficType.Mission;
                        break;
                    case 3:
                        traffictype = TrafficType.Leave;
                        break;
                    default:
                        // Codes 6 to 13 become function keys 1 to 8 for entry. For example, device
                        // type 8 gives code 7, which is key 2. Codes 4, 5 and anything outside 0
                        // to 21 stay LogIn with key 0.
                        if (trafficCode >= 6 && trafficCode <= 13)
                        {
                            functionkey = trafficCode - 5;
                            traffictype = TrafficType.ExtraFunctionKey;
                        }
                        else if (trafficCode >= 14 && trafficCode <= 21)
                        {
                            // Codes 14 to 21 become function keys 1 to 8 for exit. For example,
                            // code 15 gives key 2.
                            functionkey = trafficCode - 13;
                            traffictype = TrafficType.ExtraFunctionKeyOut;
                        }
                        break;
                }
                byte[] fingerImage = null;
                if (args.LiveTraffic.Image != null)
                {
                    // Copies the image into a new array, so the event args hold their own buffer.
                    fingerImage = new byte[args.LiveTraffic.Image.Length];
                    Buffer.BlockCopy(args.LiveTraffic.Image, 0, fingerImage, 0, fingerImage.Length);
                }
                var deviceNames = MinolinTiara.Api.Helpers.StaticHelpers.GetDeviceNames(args.LiveTraffic.Device);
                // Parses each comma-separated device name; a name that is not in the enum makes
                // Enum.Parse throw. The first device other than Fingerprint,
                // CardWithoutFingerprint or Unknown picks the mode. If none remains,
                // FirstOrDefault gives the enum's default value.
                var device1 = deviceNames.Split(',').Select(n => (MinolinTiara.Api.Definition.VerificationDevices)Enum.Parse(typeof(MinolinTiara.Api.Definition.VerificationDevices), n)).FirstOrDefault(n => n != MinolinTiara.Api.Definition.VerificationDevices.Fingerprint && n != MinolinTiara.Api.Definition.VerificationDevices.CardWithoutFingerprint && n != MinolinTiara.Api.Definition.VerificationDevices.Unknown);
                var identificationMode = IdentificationMode.Fingerprint;
                switch (device1)
                {
                    case MinolinTiara.Api.Definition.VerificationDevices.Password:
                        identificationMode = IdentificationMode.Password;
                        break;
                    case MinolinTiara.Api.Definition.VerificationDevices.Card:
                    // Card with fingerprint is reported as card identification.
                    case MinolinTiara.Api.Definition.VerificationDevices.CardAndFingerprint:
                        identificationMode = IdentificationMode.Card;
                        break;
                    case MinolinTiara.Api.Definition.VerificationDevices.CardAndPassword:
                        identificationMode = IdentificationMode.Card_Password;
                        break;
                    case MinolinTiara.Api.Definition.VerificationDevices.Face:
                        identificationMode = IdentificationMode.Face;
                        break;
                    // Anything not matched above, including the default value from an empty pick,
                    // is reported as fingerprint.
                    default:
                        identificationMode = IdentificationMode.Fingerprint;
                        break;
                }

                DateTime? UTCTime;
                UTCTime = null;

                tiaraServer.SendMessage($"TiaraServerManagerPrivate TrafficAvailableEventArgs send - args.LiveTraffic.Time:{args.LiveTraffic.Time}  MinolinTiara.Api.Helpers.StaticHelpers.GetDateTimeFromEpoch:{MinolinTiara.Api.Helpers.StaticHelpers.GetDateTimeFromEpoch(args.LiveTraffic.Time)}", MessageType.Warning);
                var ticks = MinolinTiara.Api.Helpers.StaticHelpers.GetDateTimeFromEpoch(args.LiveTraffic.Time).Ticks;
                // Drops the sub-second part: 10:15:30.750 becomes 10:15:30.000. The resulting
                // DateTime has Unspecified kind.
                UTCTime = new DateTime(ticks - ticks % TimeSpan.TicksPerSecond);
                // A user id equal to this exact value is passed as null. The mark pairs the
                // record's valid flag with its log id.
                var arg = new TrafficAvailableEventArgs(tiaraServer, null, null, UTCTime.Value, (args.LiveTraffic.UserId == 9999999999 ? (long?)null : args.LiveTraffic.UserId), traffictype, functionkey, fingerImage, identificationMode, args.LiveTraffic.Valid, isRealTime: true, Mark: new MarkValue(args.LiveTraffic.Valid, args.LiveTraffic.Id));
                tiaraServer.OnTrafficReceived(arg);
                // Counts each live record received; the first one turns null into 1.
                if (tiaraServer.prvMarkCount.HasValue)
                    tiaraServer.prvMarkCount += 1;
                else
                    tiaraServer.prvMarkCount = 1;
            }
            else
            {
                tiaraServer = TiarasPrivate.Values.FirstOrDefault();
                if (tiaraServer != null)
                    tiaraServer.SendMessage($"device Tiara not Find in ProcessCallback device:{device.TerminalName}  LiveTrafficLog");
            }
        }
        #endregion

        #endregion

        #region General Settings Event
        /// <summary>
        /// Date-time and date updates both answer a SetGeneralSetting expectation.
        /// </summary>
        private static void TiaraServerManagerPrivate_SetDateTimeEvent(object sender, SetActionEventArgs args)
        {
            ProcessCallback(sender, args.Result, args, expectedResult: ExpectedResult.SetGeneralSetting);
        }
        private static void TiaraServerManagerPrivate_SetDateEvent(object sender, SetActionEventArgs args)
        {
            ProcessCallback(sender, args.Result, args, expectedResult: ExpectedResult.SetGeneralSetting);
        }
        #endregion

        #region Logs Event
        private static void TiaraServerManagerPrivate_DeviceLogEvent(object sender, DeviceLogEventArgs args)
        {
            // Called with ExpectedResult.None, so it is accepted whatever the instance expects. It
            // sets the event with a null result, which can wake an unrelated waiter.
            ProcessCallback<DeviceLogEventArgs>(sender, args.Result, args, (n, s) =>
            {
                foreach (var log in n.DeviceLogModel.Logs)
                {
                    var date = MinolinTiara.Api.Helpers.StaticHelpers.GetDateTimeFromEpoch(log.Time);
                    // Each device log entry is reported as an error, with its date converted from
                    // epoch to the Shamsi calendar.
                    s.SendMessage($"Device Log: ID:{log.Id} - Message:{log.Message} - Source:{log.Source} - Date:{ShamsiDate.FromGregorian(date).ToString()}", MessageType.Error);
                }
                // While pages remain, the page number is advanced and the same model is requested
                // again. Each further page arrives as a new callback.
                if (n.DeviceLogModel.Page < n.DeviceLogModel.TotalPages)
                {
                    n.DeviceLogModel.Page++;
                    TiaraServerManagerPrivate.GetDeviceLogAsyncTask(((DeviceInfoModel)sender).TerminalName, n.DeviceLogModel);
                }
                return null;
            }, ExpectedResult.None);
        }
        #endregion

        #region Remove Employee Event
        private static void TiaraServerManagerPrivate_DeleteUserEvent(object sender, UserActionEventArgs args)
        {
            ProcessCallback(sender, args.Result, args, expectedResult: ExpectedResult.DeleteEmployee);
        }
        #endregion

        #region GetDateTimeInfo

        private static void TiaraServerManagerPrivate_GetDateTimeInfoEvent(object sender, DeviceDateTimeInfoEventArgs args)
        {
            // Date-time info is always treated as successful and must match GetGeneralSettings.
            ProcessCallback(sender, true, args, (n, s) => n.DeviceDateTimeInfoModel, ExpectedResult.GetGeneralSettings);
        }
        #endregion

        #region DeviceConnectionClosedEvent
        /// <summary>
        /// The sender's string form, trimmed, is the registry key; a null sender or an unknown name
        /// is ignored.
        /// </summary>
        static void TiaraServerManagerPrivate_DeviceConnectionClosedEvent(object sender)
        {
            TiaraServer plugIn = null;
            if (sender != null)
            {
                if (TiarasPrivate.TryGetValue(sender.ToString().Trim(), out plugIn))
                {
                    // A closed connection moves the instance to Review, not Disconnect.
                    plugIn.OnConnectionState(ConnectionState.Review);
                }
            }
        }

        #endregion

        #region MassUserInsert Event
        private static void TiaraServerManagerPrivate_MassUserInsertEvent(object sender, MassUserActionEventArgs args)
        {
            ProcessCallback(sender, args.Result, args, expectedResult: ExpectedResult.SetEmployee);
        }

        #endregion
        #region MassUserRemove Event

        private static void TiaraServerManagerPrivate_MassUserRemoveEvent(object sender, MassUserActionEventArgs args)
        {
            ProcessCallback(sender, args.Result, args, expectedResult: ExpectedResult.DeleteEmployee);
        }

        #endregion

        #region BatchMarkTrafficLogSynced Event

        /// <summary>
        /// Batch, failed-batch and single mark acknowledgements all answer the MarkTraffic
        /// expectation.
        /// </summary>
        private static void TiaraServerManagerPrivate_BatchMarkTrafficLogSyncedEvent(object sender, SetActionEventArgs args)
        {
            ProcessCallback(sender, args.Result, args, expectedResult: ExpectedResult.MarkTraffic);
        }

        /// <summary>
        /// Shares the MarkTraffic expectation, so an instance waiting on marks cannot tell this
        /// acknowledgement from a successful one.
        /// </summary>
        void TiaraServerManagerPrivate_BatchMarkFailLogSyncedEvent(object sender, SetActionEventArgs args)
        {
            ProcessCallback(sender, args.Result, args, expectedResult: ExpectedResult.MarkTraffic);
        }

        #endregion

        #region MarkTrafficLogSynced Event

        /// <summary>
        /// A single-record mark acknowledgement answers the same MarkTraffic expectation as the
        /// batch ones.
        /// </summary>
        private static void TiaraServerManagerPrivate_MarkTrafficLogSyncedEvent(object sender, SetActionEventArgs args)
        {
            ProcessCallback(sender, args.Result, args, expectedResult: ExpectedResult.MarkTraffic);
        }
        #endregion
        
        #endregion

        #endregion
    }
}
