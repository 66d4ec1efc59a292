/*
 * Runs as a Windows service that connects time-attendance device plug-ins to two remote endpoints.
 * On start it builds a plug-in factory, a DeviceManager host at the WinServiceAddress setting
 * whose request events are answered here, and a DeviceServiceTargetClient at the IISServiceAddress
 * setting. It then opens the host, queries the plug-ins and asks the client for the active device
 * list. When that list arrives, one plug-in is created, configured and connected for each device
 * and kept in prvPlugIns, where the host handlers look up their target by DeviceID and copy the
 * plug-in's result into the event args. Plug-in messages, connection changes and authentications
 * flow the other way through the client until prvIsStopping is set by shutdown, which closes the
 * host and client and disconnects and disposes each plug-in.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceProcess;
using System.Threading;

using Solmevel.ServiceModel;
using Solmevel.PlugInManagement;

using Minolin.Common;
using Minolin.Time.Device.Service.PlugIn;

namespace Minolin.Time.Device.Service
{
    public partial class DeviceService : ServiceBase
    {
        #region Consts
        /// <summary>
        /// A time of day, 20:00, held as a TimeSpan from midnight. DeviceTrafficTimerCallBack
        /// builds a window of five minutes on either side of it and lengthens its reschedule
        /// interval inside that window.
        /// </summary>
        readonly TimeSpan prvUpdateTime = new TimeSpan(20, 00, 00);
        #endregion

        #region Variables
        /// <summary>
        /// Set once shutdown begins. The plug-in event handlers check it so nothing more is logged
        /// or sent to the client after that point. Nothing in this class sets it back to false.
        /// </summary>
        bool prvIsStopping;

        /// <summary>
        /// The host that receives device requests. It stays null if creating the plug-in factory
        /// fails, because PrepareService returns before reaching it; PrivateStop tolerates this
        /// because its Close call sits inside an empty catch.
        /// </summary>
        DeviceManager prvHost;

        /// <summary>
        /// Client for the outbound service. Its ...Async calls report through the Completed
        /// handlers attached in PrepareService, and the deviceID passed as the last argument comes
        /// back as UserState in those handlers.
        /// </summary>
        DeviceServiceTargetClient prvClient;

        /// <summary>
        /// The device list from the last successful GetActiveDevices reply. It is assigned only
        /// when the reply has no error and is not the single DeviceID -1 entry, including when the
        /// reply is empty.
        /// </summary>
        List<DeviceInfo> prvActiveDevices;

        /// <summary>
        /// The plug-ins that were created and configured, at most one for each device and in
        /// device-list order. Host handlers search this list by DeviceID, and PrivateStop tears
        /// down each plug-in in it.
        /// </summary>
        List<ITimeAttendanceDevicePlugIn> prvPlugIns;

        /// <summary>
        /// Creates plug-in instances by keyword. PrepareService calls QueryPlugIns on it before
        /// requesting the device list, so the factory has already been queried when
        /// CreatePlugInInstance runs in prvClient_GetActiveDevicesCompleted.
        /// </summary>
        TimeAttendanceDevicePlugInFactory prvPlugInFactory;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates prvPlugIns before anything else. Host handlers, GetConnectedDevices and
        /// PrivateStop can therefore enumerate it, finding it empty, even if no device list ever
        /// arrives.
        /// </summary>
        public DeviceService()
        {
            prvPlugIns = new List<ITimeAttendanceDevicePlugIn>();
            // Sets ServiceName and turns off AutoLog, so the base class writes no automatic start
            // or stop entries. Start-up progress is recorded only through Program.AddLog.
            InitializeComponent();
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Only reschedules its own timer. The timer was created with period -1, so it does not
        /// repeat on its own, and each run must call Change to arm the next one. Inside the open
        /// window (19:55, 20:05) the next run is 20 minutes away; outside it the next run is 1
        /// minute away. Example: a run at 19:58 schedules the next for 20:18. A run at 20:06, or at
        /// exactly 19:55 because both bounds are exclusive, schedules the next a minute later.
        /// </summary>
        void DeviceTrafficTimerCallBack(Object state)
        {
            // 20:00 minus 5 minutes gives 19:55, and 20:00 plus 5 minutes gives 20:05. TimeOfDay
            // drops the date, so the window comes around again every day.
            TimeSpan start = prvUpdateTime - new TimeSpan(0, 5, 0);
            TimeSpan end = prvUpdateTime + new TimeSpan(0, 5, 0);
            TimeSpan nowTime = DateTime.Now.TimeOfDay;
            if (nowTime > start && nowTime < end)
            {
                // 20 * 60 * 1000 = 1,200,000 ms. Any run inside the window lands its next run
                // after 20:05 (the earliest is 19:55 + 20 min = 20:15), so each evening has at
                // most one 20-minute wait.
                prvDeviceTrafficTimerUpdate.Change(20 * 60 * 1000, -1);
            }
            else
            {
                // 60,000 ms, the same as the first due time given when the timer is created in
                // prvClient_GetActiveDevicesCompleted.
                prvDeviceTrafficTimerUpdate.Change(1 * 60 * 1000, -1);
            }            
        }        
        #endregion      

        /// <summary>
        /// Created only after a device list with at least one entry has been processed. It stays
        /// null when start-up fails or the list is empty.
        /// </summary>
        System.Threading.Timer prvDeviceTrafficTimerUpdate;

        #region Private Methodes
        /// <summary>
        /// Runs the start-up steps in a fixed order and logs each one. Any failure logs the
        /// exception and returns, so all later steps are left undone while OnStart still returns
        /// normally and the service stays running. Handlers are attached to the host before it
        /// opens, and to the client before its first async call, so no request or completion
        /// arrives with no handler.
        /// </summary>
        void PrepareService()
        {
            Program.AddLog("Starting Service...");

            // Preparing PlugIn Factory
            Program.AddLog("Initializing PlugIn Factory...");
            try
            {
                prvPlugInFactory = new TimeAttendanceDevicePlugInFactory();
                // Subscribed right after construction, so any Message the factory raises from here
                // on, including during QueryPlugIns, is relayed to the log.
                prvPlugInFactory.Message += PrvPlugInFactory_Message;
            }
            catch (Exception x)
            {
                Program.AddLog("Initializing PlugIn Factory failed.", x);
                return;
            }
            Program.AddLog("Done.");

            // Initializing Host
            Program.AddLog("Initializing Host...");
            try
            {
                // The endpoint is read from the WinServiceAddress app setting. A failure here
                // returns before any host handler is attached and before the client exists.
                prvHost = new DeviceManager(true, ConfigurationManager.AppSettings["WinServiceAddress"]);
            }
            catch (Exception x)
            {
                Program.AddLog("Intializing Host failed.", x);
                return;
            }
            // These handlers are attached before Open is called in a later step, so requests
            // accepted once the host opens are answered by the code below.
            prvHost.OnAddUserInformation += prvHost_OnAddUserInformation;
            prvHost.OnDeleteAllUsers += prvHost_OnDeleteAllUsers;
            prvHost.OnDeleteTrafficLogs += prvHost_OnDeleteTrafficLogs;
            prvHost.OnDeleteUser += prvHost_OnDeleteUser;
            prvHost.OnDeleteUsers += prvHost_OnDeleteUsers;
            prvHost.OnExecuteCommand += prvHost_OnExecuteCommand;
            prvHost.OnGetCalendarType += prvHost_OnGetCalendarType;
            prvHost.OnGetCardReaderState += prvHost_OnGetCardReaderState;
            prvHost.OnGetConnectedDevices += prvHost_OnGetConnectedDevices;
            prvHost.OnGetDateTime += prvHost_OnGetDateTime;
            prvHost.OnGetFaceDetectorState += prvHost_OnGetFaceDetectorState;
            prvHost.OnGetFingerprintReaderState += prvHost_OnGetFingerprintReaderState;
            prvHost.OnGetIDLength += prvHost_OnGetIDLength;
            prvHost.OnGetLanguage += prvHost_OnGetLanguage;
            prvHost.OnGetSoundVolume += prvHost_OnGetSoundVolume;
            prvHost.OnGetTimeGap += prvHost_OnGetTimeGap;
            prvHost.OnGetTrafficLogCount += prvHost_OnGetTrafficLogCount;
            prvHost.OnGetTrafficLogs += prvHost_OnGetTrafficLogs;
            prvHost.OnGetUserInformation += prvHost_OnGetUserInformation;
            prvHost.OnGetUserInformations += prvHost_OnGetUserInformations;
            prvHost.OnGetUserSummaryInformations += prvHost_OnGetUserSummaryInformations;
            prvHost.OnResetDevice += prvHost_OnResetDevice;
            prvHost.OnResetDeviceSettings += prvHost_OnResetDeviceSettings;
            prvHost.OnSetCalendarType += prvHost_OnSetCalendarType;
            prvHost.OnSetCardReaderState += prvHost_OnSetCardReaderState;
            prvHost.OnSetDateTime += prvHost_OnSetDateTime;
            prvHost.OnSetFaceDetectorState += prvHost_OnSetFaceDetectorState;
            prvHost.OnSetFingerprintReaderState += prvHost_OnSetFingerprintReaderState;
            prvHost.OnSetIDLength += prvHost_OnSetIDLength;
            prvHost.OnSetLanguage += prvHost_OnSetLanguage;
            prvHost.OnSetPassword += prvHost_OnSetPassword;
            prvHost.OnSetSoundVolume += prvHost_OnSetSoundVolume;
            prvHost.OnSetTimeGap += prvHost_OnSetTimeGap;
            prvHost.OnUserExists += prvHost_OnUserExists;
            prvHost.OnAddUserInformations += prvHost_OnAddUserInformations;
            Program.AddLog("Done.");

            // Initializing Service Client
            Program.AddLog("Initializing Service Client...");
            try
            {
                // The endpoint is read from the IISServiceAddress app setting. If this fails, the
                // host has been built but is never opened.
                prvClient = new DeviceServiceTargetClient(ConfigurationManager.AppSettings["IISServiceAddress"]);
            }
            catch (Exception x)
            {
                Program.AddLog("Initializing Service Client failed.", x);
                return;
            }
            // These must be attached before GetActiveDevicesAsync at the end of this method,
            // because that reply arrives only through GetActiveDevicesCompleted.
            prvClient.GetActiveDevicesCompleted += prvClient_GetActiveDevicesCompleted;
            prvClient.NotifyConnectionStateCompleted += prvClient_NotifyConnectionStateCompleted;
            prvClient.SendMessageCompleted += prvClient_SendMessageCompleted;
            Program.AddLog("Done.");

            // Opening Host
            Program.AddLog("Opening host...");
            try
            {
                // The host opens before any plug-in is loaded. Requests that arrive before the
                // device list has been processed find prvPlugIns empty and get
                // PlugInWithDeviceIDNotFound.
                prvHost.Open();
            }
            catch (Exception x)
            {
                Program.AddLog("Host opening faild.", x);
                return;
            }
            Program.AddLog("Done.");

            // QueryPlugIns
            Program.AddLog("Querying PlugIns...");
            try
            {
                // Runs after the host is open and before the device list is requested, so the
                // factory has been queried by the time CreatePlugInInstance is called.
                prvPlugInFactory.QueryPlugIns();
            }
            catch (Exception x)
            {
                Program.AddLog("Query PlugIns Faild.", x);
                return;
            }
            Program.AddLog("Done.");

            //Get Active Devices
            Program.AddLog("Getting Active Devices list...");
            // Returns at once. The rest of start-up, which creates and connects the plug-ins and
            // retries on error, continues in prvClient_GetActiveDevicesCompleted after OnStart has
            // returned.
            prvClient.GetActiveDevicesAsync();
        }
        #endregion

        #region PlugInFactory_Message
        /// <summary>
        /// Relays factory messages to the log. Messages are dropped once shutdown has begun.
        /// </summary>
        private void PrvPlugInFactory_Message(object sender, MessageEventArgs e)
        {
            if (prvIsStopping) return;
            Program.AddLog(e.Text);
        }
        #endregion

        #region PlugIn Message
        /// <summary>
        /// Logs a plug-in message and forwards it to the service together with the sending
        /// plug-in's DeviceID. After shutdown starts, messages are neither logged nor sent.
        /// </summary>
        private void p_Message(object sender, MessageEventArgs e)
        {
            if (prvIsStopping) return;
            // The sender is cast to the plug-in interface outside the try, so this handler expects
            // to be raised only by plug-ins, where it is attached.
            int deviceID = ((ITimeAttendanceDevicePlugIn)sender).DeviceID;
            Program.AddLog("PlugIn message DeviceID: " + deviceID + " type: " + e.MessageType + " Text: '" + e.Text + "'");
            try
            {
                // e.MessageType is cast to the client's MessageType, so the two enums must agree
                // on their numeric values. deviceID is passed as the user state, which
                // prvClient_SendMessageCompleted unboxes as int. Exceptions thrown while starting
                // the call are caught here; errors from the call itself arrive in that Completed
                // handler.
                prvClient.SendMessageAsync(e.Text, (MessageType)e.MessageType, deviceID);
            }
            catch (Exception x)
            {
                Program.AddLog("Send PlugIn send message failed. DeviceID: " + deviceID, x);
            }
        }            
        #endregion

        #region PlugIn ConnectionStateChanged
        /// <summary>
        /// Tells the service when a device connects or disconnects. Unlike the other plug-in
        /// handlers, it writes the log line before the stopping check, so a change that arrives
        /// during shutdown is still logged but not sent.
        /// </summary>
        void p_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            int deviceID = ((ITimeAttendanceDevicePlugIn)sender).DeviceID;
            Program.AddLog("Sending Device connection notification with ID: '" + deviceID + "' State is " + e.ConnectionState);
            if (prvIsStopping) return;
            try
            {
                // Only Connected and Disconnected are forwarded; any other ConnectionState value
                // is logged above and goes no further. deviceID is passed twice: once as the
                // device and once as the user state that prvClient_NotifyConnectionStateCompleted
                // puts into its log text.
                if (e.ConnectionState == ConnectionState.Connected)
                {
                    prvClient.NotifyConnectionStateAsync(deviceID, DeviceConnectionState.Connected, deviceID);
                }
                else if (e.ConnectionState == ConnectionState.Disconnected)
                {
                    prvClient.NotifyConnectionStateAsync(deviceID, DeviceConnectionState.Disconnected, deviceID);
                }
            }
            catch (Exception x)
            {
                Program.AddLog("Sending Device connection notification with ID: '" + deviceID + "' failed.", x);
            }
        }           
        #endregion

        #region Client Events
        /// <summary>
        /// Logs errors from SendMessageAsync and ignores successes. UserState is the int deviceID
        /// supplied by p_Message, so the unboxing cast matches calls made there.
        /// </summary>
        void prvClient_SendMessageCompleted(object sender, OperationCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Program.AddLog("Send PlugIn send message failed. DeviceID: " + (int)e.UserState, e.Error);
            }
        }

        /// <summary>
        /// Logs errors from NotifyConnectionStateAsync. UserState is only concatenated into the
        /// text here, so no cast is needed.
        /// </summary>
        void prvClient_NotifyConnectionStateCompleted(object sender, OperationCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Program.AddLog("Sending Device connection notification with ID: '" + e.UserState + "' failed.", e.Error);
            }
        } 
        
        /// <summary>
        /// Handles three outcomes. A transport error (e.Error set) is logged and a delayed retry is
        /// queued. A reply with exactly one entry whose DeviceID is -1 is treated as a failure
        /// reported by the service: its PlugInKeyword is logged as the detail and no retry follows.
        /// Any other reply becomes the active device list. If it is empty, nothing is loaded and no
        /// timer starts; otherwise each device gets a plug-in, all plug-ins are connected and the
        /// timer is started.
        /// </summary>
        void prvClient_GetActiveDevicesCompleted(object sender, DeviceServiceTargetClient.GetActiveDevicesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // Example: a reply of [{DeviceID -1}] takes this branch. A reply of two entries,
                // one of them with DeviceID -1, does not, and both entries go on to be loaded.
                if (e.ReturnedValue.Count == 1 && e.ReturnedValue[0].DeviceID == -1)
                {
                    Program.AddLog("Getting Active Decvices list failed.");
                    Program.AddLog("\t" + e.ReturnedValue[0].PlugInKeyword);
                }
                else
                {
                    prvActiveDevices = e.ReturnedValue;
                    if (e.ReturnedValue.Count == 0)
                    {
                        // The host stays open in this case, and every device request gets
                        // PlugInWithDeviceIDNotFound because prvPlugIns stays empty.
                        Program.AddLog("Active Device List is empty. Service not activated.");
                    }
                    else
                    {
                        Program.AddLog("Getting Active Device list completed.");
                        Program.AddLog("Starting PlugIns...");
                        // Each device is handled on its own. If creation fails, the failure is
                        // logged and that device is skipped. If setting a parameter fails, the
                        // failure is logged and the loop moves to the next parameter, and the
                        // plug-in is still kept.
                        foreach (DeviceInfo info in prvActiveDevices)
                        {
                            Program.AddLog("Loading PlugIn: " + info.PlugInKeyword + " DeviceID: " + info.DeviceID + " ...");
                            ITimeAttendanceDevicePlugIn plugIn = null;
                            // Whether the factory throws or returns null, plugIn stays null and
                            // the device is skipped by the check below.
                            try { plugIn = prvPlugInFactory.CreatePlugInInstance(info.PlugInKeyword); }
                            catch (Exception x) { Program.AddLog("Loading PlugIn: " + info.PlugInKeyword + " DeviceID: " + info.DeviceID + " Failed.", x); }
                            if (plugIn != null)
                            {
                                foreach (DeviceParameter par in info.Parameters)
                                {
                                    try
                                    {
                                        plugIn.SetParameterVaue(par.Name, par.Value);
                                    }
                                    catch (Exception x)
                                    {
                                        Program.AddLog("Setting Parameter '" + par.Name + "' value failed.", x);
                                    }
                                }
                                // Mappings are optional. When they are null, SetTrafficTypeMapping
                                // is not called and the plug-in's mapping is left as it was.
                                if (info.TrafficTypeMappings != null)
                                {
                                    plugIn.SetTrafficTypeMapping(info.TrafficTypeMappings.ToArray());
                                }
                                // DeviceID is set before the handlers are attached and before
                                // Connect runs, because those handlers read sender.DeviceID to
                                // label what they send to the client.
                                plugIn.DeviceID = info.DeviceID;
                                plugIn.ConnectionStateChanged += p_ConnectionStateChanged;
                                plugIn.OnAuthentication += p_OnAuthentication;
                                plugIn.Message += p_Message;
                                // Each kept plug-in enters the list before any Connect call, so
                                // PrivateStop still disconnects and disposes it if its connect
                                // fails.
                                prvPlugIns.Add(plugIn);
                            }
                        }
                        // Connecting is a second pass that starts after every plug-in has been
                        // configured and registered. A failed Connect is logged and the remaining
                        // plug-ins still connect.
                        Program.AddLog("Connecting to devices...");
                        foreach (ITimeAttendanceDevicePlugIn plugIn in prvPlugIns)
                        {
                            try { plugIn.Connect(); }
                            catch (Exception x) { Program.AddLog("Failed to connect to device ID " + plugIn.DeviceID, x); }
                        }

                        // The first run comes after 60,000 ms and does not repeat on its own;
                        // DeviceTrafficTimerCallBack reschedules it from then on.
                        prvDeviceTrafficTimerUpdate = new Timer(DeviceTrafficTimerCallBack, null, 1 * 60 * 1000, -1);
                    }
                }
            }
            else
            {
                // The retry is queued on the thread pool so that its Sleep does not hold up this
                // completion callback. Each failed reply queues one more attempt, so attempts
                // continue at this interval until a reply arrives without an error.
                Program.AddLog("Getting Active Decvices list failed.", e.Error);
                ThreadPool.QueueUserWorkItem(
                    n =>
                    {
                        int timeout;
                        // If GetActiveDevicesRetryTimeout is missing or not an integer, int.Parse
                        // throws and the catch uses 3000 ms, which Thread.Sleep reads as
                        // milliseconds. The setting is read again on every retry.
                        try { timeout = int.Parse(ConfigurationManager.AppSettings["GetActiveDevicesRetryTimeout"]); }
                        catch { timeout = 3000; }
                        Thread.Sleep(timeout);
                        Program.AddLog("Retrying Get Active Devices list...");
                        prvClient.GetActiveDevicesAsync();
                    });
            }
        }

        /// <summary>
        /// Forwards an authentication event from a plug-in to the service, copying the plug-in's
        /// PlugIn.TrafficLog into the client's TrafficLog field by field. Notify is called directly
        /// rather than through an ...Async form. Any exception it throws is logged here and does
        /// not reach the plug-in.
        /// </summary>
        void p_OnAuthentication(ITimeAttendanceDevicePlugIn sender, PlugIn.TrafficLog traffic)
        {
            if (prvIsStopping) return;
            try
            {
                // This copy includes AuthenticationResultNeeded, UserFullNameNeeded and
                // UserImageNeeded. The mapping in prvHost_OnGetTrafficLogs leaves these three out.
                prvClient.Notify(sender.DeviceID,
                                 new TrafficLog
                                 {
                                     AuthenticationType = traffic.AuthenticationType,
                                     AuthenticationResultNeeded = traffic.AuthenticationResultNeeded,                                     
                                     CardData = traffic.CardData,
                                     CardIndex = traffic.CardIndex,
                                     FingerIndex = traffic.FingerIndex,
                                     FingerprintData = traffic.FingerprintData,
                                     Image = traffic.Image,
                                     Password = traffic.Password,
                                     PasswordIndex = traffic.PasswordIndex,
                                     TrafficDateTime = traffic.TrafficDateTime,
                                     TrafficType = traffic.TrafficType,
                                     TrafficTypeCode = traffic.TrafficTypeCode,
                                     UserFullNameNeeded = traffic.UserFullNameNeeded,
                                     UserID = traffic.UserID,
                                     UserImageNeeded = traffic.UserImageNeeded,
                                 });
            }
            catch (Exception x)
            {
                Program.AddLog("In p_OnAuthentication", x);
            }
        }

        #endregion

        #region Host Events

        /// <summary>
        /// The host handlers below share one shape. They look up the plug-in whose DeviceID matches
        /// the request. With no match, the caller gets PlugInWithDeviceIDNotFound. With a match,
        /// the plug-in's DeviceErrorType becomes ReturnValue, and any output value is copied into e
        /// only on NoError, so a failed call leaves those fields as they arrived.
        /// </summary>
        void prvHost_OnUserExists(object sender, OnUserExistsEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            // FirstOrDefault returns the earliest plug-in in prvPlugIns with this ID. If two
            // devices share an ID, the later one can never be reached by any host handler.
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                bool result;
                // The out value is copied only on NoError, so a failed check leaves e.UserExists
                // as the caller sent it.
                DeviceErrorType errorType = plugIn.UserExists(e.UserID, out result);
                if (errorType == DeviceErrorType.NoError)
                {
                    e.UserExists = result;
                }
                e.ReturnValue = errorType;
            }
        }

        /// <summary>
        /// A pure setter: GapWidth goes to the plug-in unchanged, and the plug-in's result is the
        /// only thing returned.
        /// </summary>
        void prvHost_OnSetTimeGap(object sender, OnSetTimeGapEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                e.ReturnValue = plugIn.SetTimeGap(e.GapWidth);
            }
        }

        /// <summary>
        /// SoundVolume is handed over as received; no range check happens in this handler.
        /// </summary>
        void prvHost_OnSetSoundVolume(object sender, OnSetSoundVolumeEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                e.ReturnValue = plugIn.SetDeviceSoundVolume(e.SoundVolume);
            }
        }

        /// <summary>
        /// The password is forwarded as is and, unlike the traffic-log result, is never written to
        /// the log here.
        /// </summary>
        void prvHost_OnSetPassword(object sender, OnSetPasswordEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                e.ReturnValue = plugIn.SetDevicePassword(e.Password);
            }
        }

        /// <summary>
        /// Passes the requested Language straight through; the plug-in's DeviceErrorType becomes
        /// the reply.
        /// </summary>
        void prvHost_OnSetLanguage(object sender, OnSetLanguageEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                e.ReturnValue = plugIn.SetDeviceLanguage(e.Language);
            }
        }

        /// <summary>
        /// Passes e.Length unchanged to SetIDLength; the counterpart getter returns the length as a
        /// byte.
        /// </summary>
        void prvHost_OnSetIDLength(object sender, OnSetIDLengthEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                e.ReturnValue = plugIn.SetIDLength(e.Length);
            }
        }

        /// <summary>
        /// Forwards a single on/off state; GetFingerprintReaderState further down reads it back as
        /// a bool.
        /// </summary>
        void prvHost_OnSetFingerprintReaderState(object sender, OnSetFingerprintReaderStateEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                e.ReturnValue = plugIn.SetFingerprintReaderState(e.State);
            }
        }

        /// <summary>
        /// Same state-setting shape as the fingerprint reader, for the face detector.
        /// </summary>
        void prvHost_OnSetFaceDetectorState(object sender, OnSetFaceDetectorStateEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                e.ReturnValue = plugIn.SetFaceDetectorState(e.State);
            }
        }

        /// <summary>
        /// The DateTime is handed over unchanged; no time-zone or calendar conversion happens in
        /// this handler.
        /// </summary>
        void prvHost_OnSetDateTime(object sender, OnSetDateTimeEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                e.ReturnValue = plugIn.SetDeviceDateTime(e.DateTime);
            }
        }

        /// <summary>
        /// Same state-setting shape, for the card reader.
        /// </summary>
        void prvHost_OnSetCardReaderState(object sender, OnSetCardReaderStateEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                e.ReturnValue = plugIn.SetCardReaderState(e.State);
            }
        }

        /// <summary>
        /// Forwards the calendar type; the matching getter is prvHost_OnGetCalendarType.
        /// </summary>
        void prvHost_OnSetCalendarType(object sender, OnSetCalendarTypeEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                e.ReturnValue = plugIn.SetDeviceCalendarType(e.CalendarType);
            }
        }

        /// <summary>
        /// ResetSettings takes no arguments, so the only choice the caller makes is which device,
        /// through e.DeviceID.
        /// </summary>
        void prvHost_OnResetDeviceSettings(object sender, OnResetDeviceSettingsEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                e.ReturnValue = plugIn.ResetSettings();
            }
        }
        
        /// <summary>
        /// Calls ResetDevice, which is a separate plug-in call from the ResetSettings used by
        /// prvHost_OnResetDeviceSettings.
        /// </summary>
        void prvHost_OnResetDevice(object sender, OnResetDeviceEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                e.ReturnValue = plugIn.ResetDevice();
            }
        }

        /// <summary>
        /// On NoError, the plug-in's array is turned into a list with ToList before it is stored on
        /// e; on any other result, e.UserInformations is left untouched.
        /// </summary>
        void prvHost_OnGetUserSummaryInformations(object sender, OnGetUserSummaryInformationsEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                UserInformation[] results;
                DeviceErrorType result = plugIn.GetUserSummaryInformations(out results);
                if (result == DeviceErrorType.NoError)
                {
                    e.UserInformations = results.ToList();
                }
                e.ReturnValue = result;
            }
        }

        /// <summary>
        /// Same as the summary form above, but calls GetUserInformations for the full records.
        /// </summary>
        void prvHost_OnGetUserInformations(object sender, OnGetUserInformationsEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                UserInformation[] results;
                DeviceErrorType result = plugIn.GetUserInformations(out results);
                if (result == DeviceErrorType.NoError)
                {
                    e.UserInformations = results.ToList();
                }
                e.ReturnValue = result;
            }
        }

        /// <summary>
        /// Fetches one user by e.UserID. The record is copied to e only on NoError.
        /// </summary>
        void prvHost_OnGetUserInformation(object sender, OnGetUserInformationEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                UserInformation result;
                DeviceErrorType errorType = plugIn.GetUserInformation(e.UserID, out result);
                if (errorType == DeviceErrorType.NoError)
                {
                    e.UserInformation = result;
                }
                e.ReturnValue = errorType;
            }
        }

        /// <summary>
        /// The filter fields are passed by ref, so the plug-in may change them. On NoError the
        /// possibly changed values are written back to e along with the logs, so the caller
        /// receives the filter the plug-in left. On any other result, e keeps the filter it arrived
        /// with.
        /// </summary>
        void prvHost_OnGetTrafficLogs(object sender, OnGetTrafficLogsEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            PlugIn.TrafficLog[] results = null;
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                // C# cannot pass properties by ref, so the filter is copied into locals first and
                // copied back below.
                int? uID = e.UserID;
                DateTime? from = e.From;
                DateTime? to = e.To;
                LogType logType = e.LogType;
                DeviceErrorType result = plugIn.GetTrafficLogs(ref uID, ref from, ref to, ref logType, out results);
                // Logged on every call, whatever the result, unlike the other handlers.
                Program.AddLog("Get Traffic Log Result is " + result);
                if (result == DeviceErrorType.NoError)
                {
                    e.UserID = uID;
                    e.From = from;
                    e.To = to;
                    e.LogType = logType;
                    // Each plug-in log becomes a new host TrafficLog with twelve fields copied.
                    // The ...Needed flags set in p_OnAuthentication are not part of this copy.
                    e.TrafficLogs = results.Select(n => new TrafficLog
                                                                       {
                                                                           AuthenticationType = n.AuthenticationType,
                                                                           CardData = n.CardData,
                                                                           CardIndex = n.CardIndex,
                                                                           FingerIndex = n.FingerIndex,
                                                                           FingerprintData = n.FingerprintData,
                                                                           Image = n.Image,
                                                                           Password = n.Password,
                                                                           PasswordIndex = n.PasswordIndex,
                                                                           TrafficDateTime = n.TrafficDateTime,
                                                                           TrafficType = n.TrafficType,
                                                                           TrafficTypeCode = n.TrafficTypeCode,
                                                                           UserID = n.UserID,
                                                                       }).ToList();
                }
                e.ReturnValue = result;
            }
        }

        /// <summary>
        /// Uses the same ref-filter pattern as prvHost_OnGetTrafficLogs. count starts at 0, but it
        /// and the filter are written to e only on NoError.
        /// </summary>
        void prvHost_OnGetTrafficLogCount(object sender, OnGetTrafficLogCountEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            int count = 0;
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                int? uID = e.UserID;
                DateTime? from = e.From;
                DateTime? to = e.To;
                LogType logType = e.LogType;
                DeviceErrorType result = plugIn.GetTrafficLogCount(ref uID, ref from, ref to, ref logType, out count);
                if (result == DeviceErrorType.NoError)
                {
                    e.UserID = uID;
                    e.From = from;
                    e.To = to;
                    e.LogType = logType;
                    e.Count = count;
                }
                e.ReturnValue = result;
            }
        }

        /// <summary>
        /// The gap width comes back as a byte and is stored on e only on NoError.
        /// </summary>
        void prvHost_OnGetTimeGap(object sender, OnGetTimeGapEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                byte gapWidth;
                DeviceErrorType result = plugIn.GetTimeGap(out gapWidth);
                if (result == DeviceErrorType.NoError)
                {
                    e.GapWidth = gapWidth;
                }
                e.ReturnValue = result;
            }
        }
        
        /// <summary>
        /// The local named gapWidth here holds the sound volume returned by GetDeviceSoundVolume.
        /// </summary>
        void prvHost_OnGetSoundVolume(object sender, OnGetSoundVolumeEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                int gapWidth;
                DeviceErrorType result = plugIn.GetDeviceSoundVolume(out gapWidth);
                if (result == DeviceErrorType.NoError)
                {
                    e.SoundVolume = gapWidth;
                }
                e.ReturnValue = result;
            }
        }        

        /// <summary>
        /// Reads the device language; on any result other than NoError, e.Language keeps its
        /// incoming value.
        /// </summary>
        void prvHost_OnGetLanguage(object sender, OnGetLanguageEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            // Filled by GetDeviceLanguage. It is written to e only on
            // NoError.
            Language language = default(Language);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                DeviceErrorType result = plugIn.GetDeviceLanguage(out language);
                if (result == DeviceErrorType.NoError)
                {
                    e.Language = language;
                }
                e.ReturnValue = result;
            }
        }
        
        /// <summary>
        /// The ID length comes back as a byte and is copied only on NoError.
        /// </summary>
        void prvHost_OnGetIDLength(object sender, OnGetIDLengthEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                byte iDLength;
                DeviceErrorType result = plugIn.GetIDLength(out iDLength);
                if (result == DeviceErrorType.NoError)
                {
                    e.Length = iDLength;
                }
                e.ReturnValue = result;
            }
        }
        
        /// <summary>
        /// Reads the fingerprint reader's on/off state as a bool.
        /// </summary>
        void prvHost_OnGetFingerprintReaderState(object sender, OnGetFingerprintReaderStateEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                bool state;
                DeviceErrorType result = plugIn.GetFingerprintReaderState(out state);
                if (result == DeviceErrorType.NoError)
                {
                    e.State = state;
                }
                e.ReturnValue = result;
            }
        }
        
        /// <summary>
        /// Reads the face detector's on/off state as a bool.
        /// </summary>
        void prvHost_OnGetFaceDetectorState(object sender, OnGetFaceDetectorStateEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                bool state;
                DeviceErrorType result = plugIn.GetFaceDetectorState(out state);
                if (result == DeviceErrorType.NoError)
                {
                    e.State = state;
                }
                e.ReturnValue = result;
            }
        }
        
        /// <summary>
        /// The plug-in's value is a nullable DateTime, and it is copied to e as is, null included,
        /// when the result is NoError.
        /// </summary>
        void prvHost_OnGetDateTime(object sender, OnGetDateTimeEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                DateTime? dateTime;
                DeviceErrorType result = plugIn.GetDeviceDateTime(out dateTime);
                if (result == DeviceErrorType.NoError)
                {
                    e.DateTime = dateTime;
                }
                e.ReturnValue = result;
            }
        }
        
        /// <summary>
        /// Has no stopping check and no lookup. It answers from the ConnectionState each plug-in
        /// reports at this moment and always returns NoError. If no plug-in is loaded or none is
        /// connected, the reply is an empty array.
        /// </summary>
        void prvHost_OnGetConnectedDevices(object sender, OnGetConnectedDevicesEventArgs e)
        {
            e.DeviceIDs = prvPlugIns.Where(n => n.ConnectionState == ConnectionState.Connected).Select(n => n.DeviceID).ToArray();
            e.ReturnValue = DeviceErrorType.NoError;
        }
        
        /// <summary>
        /// Reads the card reader's on/off state as a bool.
        /// </summary>
        void prvHost_OnGetCardReaderState(object sender, OnGetCardReaderStateEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                bool state;
                DeviceErrorType result = plugIn.GetCardReaderState(out state);
                if (result == DeviceErrorType.NoError)
                {
                    e.State = state;
                }
                e.ReturnValue = result;
            }
        }
        
        /// <summary>
        /// Reads the calendar type; it is written to e only on NoError.
        /// </summary>
        void prvHost_OnGetCalendarType(object sender, OnGetCalendarTypeEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            // Filled by GetDeviceCalendarType.
            CalendarType calendarType = default(CalendarType);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                DeviceErrorType result = plugIn.GetDeviceCalendarType(out calendarType);
                if (result == DeviceErrorType.NoError)
                {
                    e.CalendarType = calendarType;
                }
                e.ReturnValue = result;
            }
        }
        
        /// <summary>
        /// Command and Input are passed through untouched; the plug-in's text output reaches
        /// e.Output only on NoError.
        /// </summary>
        void prvHost_OnExecuteCommand(object sender, OnExecuteCommandEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                string output;
                DeviceErrorType result = plugIn.ExecuteCommand(e.Command, e.Input, out output);
                if (result == DeviceErrorType.NoError)
                {
                    e.Output = output;
                }
                e.ReturnValue = result;
            }
        }
        
        /// <summary>
        /// Deletes one user by e.UserID; prvHost_OnDeleteUsers below calls the same DeleteUser once
        /// for each ID.
        /// </summary>
        void prvHost_OnDeleteUser(object sender, OnDeleteUserEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                e.ReturnValue = plugIn.DeleteUser(e.UserID);
            }
        }
        
        /// <summary>
        /// Uses the same ref-filter pattern as prvHost_OnGetTrafficLogs, but returns no log list;
        /// only the possibly adjusted filter goes back, and only on NoError.
        /// </summary>
        void prvHost_OnDeleteTrafficLogs(object sender, OnDeleteTrafficLogsEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                int? uID = e.UserID;
                DateTime? from = e.From;
                DateTime? to = e.To;
                LogType logType = e.LogType;
                DeviceErrorType result = plugIn.DeleteTrafficLogs(ref uID, ref from, ref to, ref logType);
                if (result == DeviceErrorType.NoError)
                {
                    e.UserID = uID;
                    e.From = from;
                    e.To = to;
                    e.LogType = logType;
                }
                e.ReturnValue = result;
            }
        }
        
        /// <summary>
        /// Calls DeleteAllUsers on the one device named by e.DeviceID; other plug-ins are not
        /// touched.
        /// </summary>
        void prvHost_OnDeleteAllUsers(object sender, OnDeleteAllUsersEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                e.ReturnValue = plugIn.DeleteAllUsers();
            }
        }
        
        /// <summary>
        /// Batch forms: one result for each user, in the order given; a missing plug-in gives a
        /// single PlugInWithDeviceIDNotFound, as a missing handler gives a single NoHandler.
        /// </summary>
        void prvHost_OnDeleteUsers(object sender, OnDeleteUsersEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = new[] { DeviceErrorType.ServiceIsStopping };
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = new[] { DeviceErrorType.PlugInWithDeviceIDNotFound };
            }
            else
            {
                // ToArray forces the lazy Select, so every DeleteUser runs here, in order, before
                // the handler returns. Entry i of the result belongs to the i-th user ID: three
                // IDs give three results.
                e.ReturnValue = e.UserIDs.Select(n => plugIn.DeleteUser(n)).ToArray();
            }
        }

        /// <summary>
        /// Adds many users to one device, using the same OverWrite flag for each user.
        /// </summary>
        void prvHost_OnAddUserInformations(object sender, OnAddUserInformationsEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = new[] { DeviceErrorType.ServiceIsStopping };
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.deviceID);
            if (plugIn == null)
            {
                e.ReturnValue = new[] { DeviceErrorType.PlugInWithDeviceIDNotFound };
            }
            else
            {
                // Returns one DeviceErrorType for each user in e.UserInformation, in the same
                // order. ToArray runs every AddUserInformation call before the handler returns.
                e.ReturnValue = e.UserInformation.Select(n => plugIn.AddUserInformation(n, e.OverWrite)).ToArray();
            }
        }

        /// <summary>
        /// Adds a single user. e.Overwrite is passed through, and the plug-in's result is the
        /// reply.
        /// </summary>
        void prvHost_OnAddUserInformation(object sender, OnAddUserInformationEventArgs e)
        {
            if (prvIsStopping)
            {
                e.ReturnValue = DeviceErrorType.ServiceIsStopping;
            }
            ITimeAttendanceDevicePlugIn plugIn = prvPlugIns.FirstOrDefault(n => n.DeviceID == e.DeviceID);
            if (plugIn == null)
            {
                e.ReturnValue = DeviceErrorType.PlugInWithDeviceIDNotFound;
            }
            else
            {
                e.ReturnValue = plugIn.AddUserInformation(e.UserInformation, e.Overwrite);
            }
        } 
        #endregion

        #region Override Methods
        /// <summary>
        /// Sets the flag first, so the plug-in handlers see it before anything is closed. It then
        /// closes the host, then the client, then each plug-in. Every step has its own empty catch,
        /// so one failure, or a field left null by an early return in PrepareService, does not stop
        /// the steps after it.
        /// </summary>
        internal void PrivateStop()
        {
            prvIsStopping = true;
            try
            {
                prvHost.Close();
            }
            catch
            {
            }
            try
            {
                prvClient.Close();
            }
            catch
            {
            }
            foreach (ITimeAttendanceDevicePlugIn plugIn in prvPlugIns)
            {
                try
                {
                    // Disconnect and Dispose share one try, so if Disconnect throws, that plug-in
                    // is not disposed; the loop still moves on to the next plug-in.
                    plugIn.Disconnect();
                    plugIn.Dispose();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns as soon as PrepareService returns. Loading and connecting the devices continue
        /// later in prvClient_GetActiveDevicesCompleted.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            PrepareService();
        }
        

        /// <summary>
        /// Shuts down by setting the flag and calling PrivateStop, which sets the same flag again
        /// and does the teardown.
        /// </summary>
        protected override void OnStop()
        {
            prvIsStopping = true;
            PrivateStop();
        }
        #endregion
    }    
}
