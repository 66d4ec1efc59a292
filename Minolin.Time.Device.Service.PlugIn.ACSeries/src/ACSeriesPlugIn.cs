/*
 * Connects ACSeries time-attendance terminals to the plug-in host through the native UCSAPI
 * server. One static server on a single shared port accepts terminal connections, and its native
 * callback CallBack routes each event by terminal ID to the ACSeriesPlugIn instance registered for
 * that terminal's IP address. Start and Stop register and remove instances on the shared
 * Dispatcher, and a terminal that connects before its instance exists waits in ConnectedDevices
 * until Start adopts it. Each device command runs under lock(this): it records the reply type it
 * expects, arms the one-shot prvTimer, sends the request and blocks on prvCommandCompletedEvent
 * until OnDataReceived or TimerCallback releases it, with results passed back through prvList,
 * prvReturnedValue and prvResult. Real-time access logs become TrafficLog objects in ToTrafficLog
 * and are raised through OnAuthentication.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Timers;
using Solmevel;
using Solmevel.PlugInManagement;
using Minolin.Time.Device.Service.PlugIn.WinApi;
using Timer = System.Threading.Timer;
using ConnectionState = Solmevel.PlugInManagement.ConnectionState;

namespace Minolin.Time.Device.Service.PlugIn
{
    // The plug-in messages of Solmevel, not the service's MessageType of the enclosing namespace.
    using MessageType = Solmevel.PlugInManagement.MessageType;

    /// <summary>
    /// Declares the plug-in under the name ACSeries with two parameters, IPAddress as a string and
    /// Port as a ushort. ChangeType turns the stored Port text into a ushort, and GetValue reads
    /// both back when the server is started and when instances are registered or keyed.
    /// </summary>
    [PlugInAttribute("ACSeries")]
    [PlugInParameter("IPAddress", typeof(string), "آدرس IP دستگاه")]
    [PlugInParameter("Port", typeof(ushort), "شماره پورت سرور")]
    public class ACSeriesPlugIn : Solmevel.PlugInManagement.PlugIn, ITimeAttendanceDevicePlugIn
    {
        /// <summary>
        /// Restricts BinaryFormatter to the two types fingerprint templates are stored as, byte[][]
        /// and byte[]. Any other type named in a stream makes deserialization fail with
        /// SerializationException, which Deserialize turns into null.
        /// </summary>
        sealed class TemplateBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Type.GetType with throwOnError false gives null for a type it can't resolve, and
                // null matches neither allowed type, so unknown names also end in the exception
                // below.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == typeof(byte[][]) || type == typeof(byte[]))
                {
                    return type;
                }
                throw new SerializationException("Unexpected type: " + typeName);
            }
        }

        /// <summary>
        /// One formatter shared by all instances; Serialize and Deserialize both lock on it, so
        /// calls from different devices never use it at the same time.
        /// </summary>
        static readonly BinaryFormatter Formatter = new BinaryFormatter { Binder = new TemplateBinder() };

        /// <summary>
        /// Packs one finger's templates, as the GetUserData reply collects them, into the byte
        /// array kept in FingerprintProfile.Data. Any serialization failure is swallowed and gives
        /// null instead of an exception.
        /// </summary>
        static byte[] Serialize(byte[][] obj)
        {
            byte[] result = null;
            lock (Formatter)
            {
                try
                {
                    using (var stream = new MemoryStream())
                    {
                        Formatter.Serialize(stream, obj);
                        result = stream.ToArray();
                    }
                }
                catch { }
            }

            return result;
        }


        /// <summary>
        /// Reverses Serialize for the fingerprint data handed to AddUserInformation. Failures
        /// inside the try, including a null data array, which makes the MemoryStream constructor
        /// throw, yield null, and AddUserInformation treats any null result as InvalidParameter.
        /// </summary>
        static byte[][] Deserialize(byte[] data)
        {
            object result = null;
            lock (Formatter)
            {
                try
                {
                    using (var stream = new MemoryStream(data))
                    {
                        result = Formatter.Deserialize(stream);
                    }
                }
                catch { }
            }

            return (byte[][])result;
        }

        /// <summary>
        /// Filled once by the static constructor; GetSupportedTrafficTypes hands out this same
        /// array on every call.
        /// </summary>
        static readonly TrafficTypeData[] SupportedTrafficTypes;
        /// <summary>
        /// Kept in a static field so the delegate passed to UCSAPI.ServerStart stays reachable and
        /// is not garbage-collected while the native server can still call it.
        /// </summary>
        static readonly CallbackEventHandler CallBackDelegatePrivate = CallBack;
        /// <summary>
        /// Registered instances keyed by their IPAddress parameter. CallBack finds an instance here
        /// by IP on a Connected event and by prvTerminalID for every other event.
        /// </summary>
        static readonly Dictionary<string, ACSeriesPlugIn> ACSeriesPlugIns = new Dictionary<string, ACSeriesPlugIn>();
        /// <summary>
        /// Terminals that connected while no instance for their IP was registered, keyed by
        /// terminal ID with the IP as value. Start moves a matching entry into the new instance,
        /// and Stop puts a connected instance's terminal back here.
        /// </summary>
        static readonly Dictionary<uint, string> ConnectedDevices = new Dictionary<uint, string>();
        /// <summary>
        /// Moves from Stopped to Starting in the first Start work item and to Started only after
        /// UCSAPI.ServerStart succeeds, so later Start calls don't start a second server.
        /// </summary>
        static ServerStateEnum ServerState = ServerStateEnum.Stopped;
        static readonly Dispatcher Dispatcher = Dispatcher.Create();
        /// <summary>
        /// The one server port shared by all instances; 0 means none is set yet, and Stop writes 0
        /// again once no instance remains registered.
        /// </summary>
        static volatile ushort Port;

        /// <summary>
        /// Live instance count: the constructor increments it and Dispose decrements it, and the
        /// Dispose that brings it to 0 stops the shared Dispatcher.
        /// </summary>
        static int Count;

        #region Fields

        [ResourceBoundAttribute("دستگاه سری AC")]
        string prvDescription = "";

        /// <summary>
        /// Written only inside ChangeConnectionState's Dispatcher work item; Connect, Disconnect
        /// and Stop read it to decide what to do.
        /// </summary>
        volatile ConnectionState prvConnectionState;
        /// <summary>
        /// Native terminal ID learned from the Connected callback or adopted in Start. Every UCSAPI
        /// command is addressed with it, and CallBack matches all non-connect events to this
        /// instance by it.
        /// </summary>
        volatile uint prvTerminalID;
        /// <summary>
        /// The reply event the running command waits for, or None when no command is pending.
        /// OnDataReceived ignores replies of any other type, and TimerCallback acts only while it
        /// is not None.
        /// </summary>
        volatile CallbackEventType prvExpectedCallback;

        /// <summary>
        /// Collects reply objects for the running command, TrafficLog, UserInformation or
        /// TerminalOption depending on the command; every command that reads it clears it before
        /// sending.
        /// </summary>
        readonly ArrayList prvList;
        /// <summary>
        /// One-shot timeout for the running command: Change(CommandTimeout, -1) arms it with no
        /// period, and Change(-1, -1) disarms it.
        /// </summary>
        readonly Timer prvTimer;

        /// <summary>
        /// Result of the running command: reset to NoError before each send, then left as is on
        /// success or set to Timeout or ConnectionError by the timer and reply handlers.
        /// </summary>
        volatile DeviceErrorType prvResult;
        /// <summary>
        /// Numeric reply of the count commands: the access-log count, or admins plus ordinary
        /// users.
        /// </summary>
        volatile int prvReturnedValue;
        /// <summary>
        /// Auto-reset, so each Set releases exactly one WaitOne and the event returns to unsignaled
        /// for the next command.
        /// </summary>
        readonly AutoResetEvent prvCommandCompletedEvent;
        // ReSharper disable ConvertToConstant.Local
        volatile DeviceTrafficTypeMapping[] prvMappings = null;
        // ReSharper restore ConvertToConstant.Local

        private static Logger Logger = new Logger("ACSeriesLog");

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the 65 traffic types offered by GetSupportedTrafficTypes: the five standard types
        /// with their TrafficType codes and true, then 60 device modes with codes 101 to 160 and
        /// false. For example, i = 7 gives code 107 with the mode number 7 in its name.
        /// </summary>
        static ACSeriesPlugIn()
        {
            var supportedTrafficTypesList = new List<TrafficTypeData>();
            supportedTrafficTypesList.Add(new TrafficTypeData((int)TrafficType.Enter, "Enter", true));
            supportedTrafficTypesList.Add(new TrafficTypeData((int)TrafficType.Exit, "Exit", true));
            supportedTrafficTypesList.Add(new TrafficTypeData((int)TrafficType.General, "General", true));
            supportedTrafficTypesList.Add(new TrafficTypeData((int)TrafficType.Mission, "Mission", true));
            supportedTrafficTypesList.Add(new TrafficTypeData((int)TrafficType.Vacation, "Vacation", true));

            for (int i = 1; i <= 60; i++)
            {
                supportedTrafficTypesList.Add(new TrafficTypeData(100 + i, "Minolin Mode " + i, false));
            }

            SupportedTrafficTypes = supportedTrafficTypesList.ToArray();
        }

        /// <summary>
        /// Counts the instance and creates its command machinery; a Timer built with only a
        /// callback has infinite due time and period, so it stays disarmed until a command calls
        /// Change.
        /// </summary>
        public ACSeriesPlugIn()
        {
            // Interlocked keeps the count right when instances are created and disposed on
            // different threads.
            Interlocked.Increment(ref Count);
            prvCommandCompletedEvent = new AutoResetEvent(false);
            // Default per-command wait of 3000 ms; each command arms prvTimer with this value, and
            // paged reads re-arm it after every page.
            CommandTimeout = 3000;
            prvTimer = new Timer(TimerCallback);
            prvList = new ArrayList();
        }


        /// <summary>
        /// Native callback for every terminal event. wParam and lParam are unmanaged addresses,
        /// except where an event passes a plain number in lParam, such as the log count. param0 is
        /// read from wParam before the switch for every event type, though only forwarded events
        /// use it. The method always returns 0.
        /// </summary>
        private static uint CallBack(uint terminalID, CallbackEventType eventType, int wParam, int lParam)
        {
            CallbackParam0 param0 = (CallbackParam0)Marshal.PtrToStructure(new IntPtr(wParam), typeof(CallbackParam0));
            // The Dispatcher also reads and writes both dictionaries, so every event is handled
            // under a lock on ACSeriesPlugIns.
            lock (ACSeriesPlugIns)
            switch (eventType)
            {
                case CallbackEventType.Connected:
                    byte[] buffer = new byte[4];
                    Marshal.Copy(new IntPtr(lParam), buffer, 0, 4);
                    // lParam points to the terminal's four IPv4 bytes in the reverse of the order
                    // IPAddress expects, so bytes b0 b1 b2 b3 read from memory become the text
                    // b3.b2.b1.b0.
                    Array.Reverse(buffer);
                    string ip = new IPAddress(buffer).ToString();
                    // A registered instance takes the terminal at once; otherwise the terminal
                    // waits in ConnectedDevices for Start. Dictionary.Add throws ArgumentException
                    // if this terminal ID is already recorded there.
                    if (ACSeriesPlugIns.ContainsKey(ip))
                    {
                        ACSeriesPlugIn instance = ACSeriesPlugIns[ip];
                        instance.ChangeConnectionState(ConnectionState.Connected);
                        instance.prvTerminalID = terminalID;
                    }
                    else
                    {
                        ConnectedDevices.Add(terminalID, ip);
                    }

                    break;
                // A terminal still waiting in ConnectedDevices is simply forgotten. An instance
                // that owned it keeps both its IP registration and its old prvTerminalID, so the
                // next Connected event from that IP is routed to it again.
                case CallbackEventType.Disconnected:
                    if (ConnectedDevices.ContainsKey(terminalID))
                    {
                        ConnectedDevices.Remove(terminalID);
                    }
                    else if (ACSeriesPlugIns.Any(n => n.Value.prvTerminalID == terminalID))
                    {
                        KeyValuePair<string, ACSeriesPlugIn> deviceInfo = ACSeriesPlugIns.First(n => n.Value.prvTerminalID == terminalID);
                        deviceInfo.Value.ChangeConnectionState(ConnectionState.Disconnected);
                    }
                    break;
                case CallbackEventType.FirmwareVersion:
                case CallbackEventType.TerminalStatus:
                    //nothing to do here. we already handle the Connect and Disconnect events
                    break;
                // Everything else, command replies and real-time events alike, goes to the first
                // instance whose prvTerminalID equals the sender; events from a terminal no
                // instance owns are dropped.
                default:
                    if (ACSeriesPlugIns.Any(n => n.Value.prvTerminalID == terminalID))
                    {
                        ACSeriesPlugIns.First(n => n.Value.prvTerminalID == terminalID).Value.OnDataReceived(eventType, param0, lParam);
                    }
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Runs as Dispatcher work while ServerState is Starting. If Dispatcher.DoEvents() returns
        /// true the attempt ends at once and ServerState stays Starting. A failed ServerStart is
        /// handed to Threading.DeferedInvoke with the same port and 6000 for another try;
        /// ServerState stays Starting in between, so the Stopped check in Start cannot launch a
        /// competing start.
        /// </summary>
        static void TryStartServer(ushort port)
        {
            if (Dispatcher.DoEvents())
            {
                return;
            }
            try
            {
                InitFlag initFlag = new InitFlag();
                initFlag.PacketCrypto = false;
                initFlag.Reserved = 0;
                // Packet encryption is turned off in the init flags, and CallBackDelegatePrivate
                // becomes the target of all later terminal events.
                Error error = UCSAPI.ServerStart(65536, port, ref initFlag, CallBackDelegatePrivate);
                if (error != Error.Success)
                {
                    Threading.DeferedInvoke(TryStartServer, port, 6000);
                }
                else
                {
                    ServerState = ServerStateEnum.Started;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Registers an instance with the shared server. The port check runs on the caller's
        /// thread; the server start and the IP registration are submitted afterwards as two
        /// separate Dispatcher work items, the start first.
        /// </summary>
        public static void Start(ACSeriesPlugIn instance)
        {
            ushort newPort = (ushort)instance.GetValue("Port");
            // All instances must use one port: with Port already 9870, an instance set to 9871
            // throws here and one set to 9870 passes. After Stop has reset Port to 0, the next
            // instance may pick any port.
            if (Port > 0 && Port != newPort)
            {
                throw new InvalidOperationException("Duplicate Port.");
            }

            Port = newPort;

            Dispatcher.BeginInvoke(n =>
                                       {
                                           // Only a Start that finds the server Stopped starts it;
                                           // Starting and Started both skip.
                                           if (ServerState == ServerStateEnum.Stopped)
                                           {
                                               ServerState = ServerStateEnum.Starting;
                                               TryStartServer((ushort)n);
                                           }
                                       }, newPort);

            // Registration takes the same ACSeriesPlugIns lock that CallBack holds, so a Connected
            // event for this IP is handled either before registration, landing in
            // ConnectedDevices, or after it, finding the instance.
            Dispatcher.BeginInvoke(m =>
                                       {
                                           ACSeriesPlugIn ds = (ACSeriesPlugIn)m;
                                           string ip = ((string)ds.GetValue("IPAddress")).ToString();

                                           lock (ACSeriesPlugIns)
                                           {
                                               // Dictionary.Add throws ArgumentException if an
                                               // instance with the same IPAddress is already
                                               // registered; CheckParameter reports such duplicates
                                               // up front.
                                               ACSeriesPlugIns.Add((string)ds.GetValue("IPAddress"), ds);

                                               // If the terminal connected before this instance
                                               // registered, the instance adopts its terminal ID
                                               // and the entry leaves ConnectedDevices, so no later
                                               // callback finds two owners for one terminal.
                                               if (ConnectedDevices.ContainsValue(ip))
                                               {
                                                   ds.ChangeConnectionState(ConnectionState.Connected);
                                                   KeyValuePair<uint, string> pair = ConnectedDevices.First(n => n.Value == ip);
                                                   ConnectedDevices.Remove(pair.Key);
                                                   ds.prvTerminalID = pair.Key;
                                               }
                                           }
                                       }, instance);
        }

        /// <summary>
        /// Unregisters an instance through Dispatcher.Invoke rather than BeginInvoke. A live
        /// connection is handed back to ConnectedDevices, so an instance registered later for the
        /// same IP can take it over in Start without the terminal reconnecting.
        /// </summary>
        private static void Stop(ACSeriesPlugIn instance)
        {
            Dispatcher.Invoke(n =>
                                  {
                                      string ip = (string)instance.GetValue("IPAddress");
                                      lock (ACSeriesPlugIns)
                                      {
                                          if (instance.prvConnectionState == ConnectionState.Connected || instance.prvConnectionState == ConnectionState.Disconnecting)
                                          {
                                              ConnectedDevices.Add(instance.prvTerminalID, ip);
                                          }
                                          ACSeriesPlugIns.Remove(ip);
                                      }

                                      instance.ChangeConnectionState(ConnectionState.Disconnected);

                                      // When the last instance is gone, Port returns to 0 so the
                                      // next Start may choose a new port, and the native server is
                                      // stopped.
                                      if (ACSeriesPlugIns.Count == 0)
                                      {
                                          Port = 0;
                                          UCSAPI.ServerStop();
                                      }
                                  }, null);
        }

        #endregion

        #region IPlugIn Members

        public override string Description
        {
            get { return prvDescription; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0, 0); }
        }

        /// <summary>
        /// Turns stored parameter text into the declared type. Only ushort, used by Port, is
        /// parsed, and ushort.Parse throws for non-numeric text or for text such as 70000, which
        /// exceeds 65535. Every other parameter, IPAddress included, stays a string.
        /// </summary>
        protected override object ChangeType(string value, Type targetType)
        {
            if (targetType == typeof(ushort))
            {
                return ushort.Parse(value);
            }
            return value;
        }


        /// <summary>
        /// The same 12 types AddUserInformation maps to UserProperty flags; a type outside this
        /// list is written to the terminal with no authentication flags.
        /// </summary>
        public AuthenticationType[] GetSupportedAuthenticationTypes()
        {
            return new[]
                       {
                           AuthenticationType.Finger, AuthenticationType.Password, AuthenticationType.Card, AuthenticationType.FingerPassword, AuthenticationType.FingerPasswordOperation, AuthenticationType.FingerCard, AuthenticationType.FingerCardOperation, AuthenticationType.PasswordCard, AuthenticationType.PasswordCardOperation, AuthenticationType.FingerCardID, AuthenticationType.PasswordCardID, AuthenticationType.FingerPasswordCardOperation
                       };
        }

        /// <summary>
        /// Only a Disconnected instance starts connecting; every other state returns without
        /// effect. ChangeConnectionState is called before Start, so the Connecting update is
        /// already submitted even when Start throws for a mismatched port.
        /// </summary>
        public void Connect()
        {
            lock (this)
            {
                if (prvConnectionState == ConnectionState.Disconnected)
                {
                    ChangeConnectionState(ConnectionState.Connecting);
                    Start(this);
                }
            }
        }

        public ConnectionState ConnectionState
        {
            get { return prvConnectionState; }
        }


        /// <summary>
        /// A Connecting instance is stopped without passing through Disconnecting; a Connected one
        /// goes to Disconnecting first, which makes Stop hand its terminal back to
        /// ConnectedDevices. Disconnected and Disconnecting instances are left alone.
        /// </summary>
        public void Disconnect()
        {
            lock (this)
            {
                bool shouldStop = false;
                if (prvConnectionState == ConnectionState.Connecting)
                {
                    shouldStop = true;
                }
                else if (prvConnectionState == ConnectionState.Connected)
                {
                    ChangeConnectionState(ConnectionState.Disconnecting);
                    shouldStop = true;
                }

                if (shouldStop)
                {
                    Stop(this);
                }
            }
        }

        #endregion

        #region ITimeAttendanceDevicePlugIn Members

        /// <summary>
        /// Raised on a thread-pool thread by ChangeConnectionState, and only when the state
        /// actually changes.
        /// </summary>
        public event ConnectionStateChangedEventHandler ConnectionStateChanged;
        /// <summary>
        /// Raised on a thread-pool thread by OnDataReceived for each authorized real-time access
        /// log.
        /// </summary>
        public event AuthenticationEventHandler OnAuthentication;



        /// <summary>
        /// Unlike the other device commands, it reads the terminal's info with one synchronous
        /// UCSAPI call, so it uses neither the timer, prvExpectedCallback nor the completion event.
        /// On success infoes holds 12 text entries; otherwise infoes stays null.
        /// </summary>
        public DeviceErrorType GetDeviceInfo(out NameValueCollection infoes)
        {
            DeviceErrorType result = DeviceErrorType.NoError;
            infoes = null;
            lock (this)
            {
                TerminalInfo terminalInfo = new TerminalInfo();

                Error code = UCSAPI.GetTerminalInfo(prvTerminalID, ref terminalInfo);
                if (code == Error.Success)
                {
                    infoes = new NameValueCollection();
                    // Versions are shown as Major.Minor, so major 2 and minor 15 give 2.15.
                    infoes.Add("CardReaderVersion", String.Format("{0}.{1}", terminalInfo.CardReaderVersion.Major, terminalInfo.CardReaderVersion.Minor));
                    infoes.Add("CoverStatus", terminalInfo.CoverStatus.ToString());
                    infoes.Add("DoorStatus", terminalInfo.DoorStatus.ToString());
                    // The four ExtSignal values appear in braces, such as {0,1,0,0}.
                    infoes.Add("ExtSignal", string.Format("{{{0},{1},{2},{3}}}", terminalInfo.ExtSignal[0], terminalInfo.ExtSignal[1], terminalInfo.ExtSignal[2], terminalInfo.ExtSignal[3]));
                    infoes.Add("FirmwareVersion", String.Format("{0}.{1}", terminalInfo.FirmwareVersion.Major, terminalInfo.FirmwareVersion.Minor));
                    infoes.Add("LockStatus", terminalInfo.LockStatus.ToString());
                    // The six MAC bytes become upper-case two-digit hex joined by colons, so a
                    // byte of 10 prints as 0A.
                    infoes.Add("MacAddr", terminalInfo.MacAddr[0].ToString("X2") + ":" + terminalInfo.MacAddr[1].ToString("X2") + ":" + terminalInfo.MacAddr[2].ToString("X2") + ":" + terminalInfo.MacAddr[3].ToString("X2") + ":" + terminalInfo.MacAddr[4].ToString("X2") + ":" + terminalInfo.MacAddr[5].ToString("X2"));
                    infoes.Add("ModelNo", terminalInfo.ModelNo.ToString());
                    infoes.Add("ProtocolVersion", String.Format("{0}.{1}", terminalInfo.ProtocolVersion.Major, terminalInfo.ProtocolVersion.Minor));
                    infoes.Add("TerminalID", terminalInfo.TerminalID.ToString());
                    // The IP bytes are printed in array order here, without the reversal the
                    // Connected callback applies.
                    infoes.Add("TerminalIP", String.Format("{0}.{1}.{2}.{3}", terminalInfo.TerminalIP[0], terminalInfo.TerminalIP[1], terminalInfo.TerminalIP[2], terminalInfo.TerminalIP[3]));
                    infoes.Add("TerminalStatus", terminalInfo.TerminalStatus.ToString());
                }
                else if((code == Error.NotServerActive)|| (code == Error.InvalidTerminal)){
                    result = DeviceErrorType.DeviceNotFound;
                }
                else
                {
                    result = DeviceErrorType.ConnectionError;
                }
            }
            return result;
        }




        /// <summary>
        /// Reads the user list, then fetches each user's full record one by one with
        /// GetUserInformation; the Monitor lock is re-entrant, so the nested calls on the same
        /// thread take it again. At the first failing user the loop stops and returns the records
        /// read so far with that error: with five users and a failure on the third, the array holds
        /// two records.
        /// </summary>
        public DeviceErrorType GetUserInformations(out UserInformation[] userInformations)
        {
            lock (this)
            {
                userInformations = null;
                UserInformation[] infos;
                DeviceErrorType result = GetUserSummaryInformations(out infos);
                if (result == DeviceErrorType.NoError)
                {
                    List<UserInformation> infoList = new List<UserInformation>();
                    foreach (UserInformation info in infos)
                    {
                        UserInformation detailInfo;
                        result = GetUserInformation(info.UserID, out detailInfo);
                        if (result == DeviceErrorType.NoError)
                        {
                            infoList.Add(detailInfo);
                        }
                        else
                        {
                            break;
                        }
                    }

                    // A failing list read leaves userInformations null, while a failing detail
                    // read still returns the partial list.
                    userInformations = infoList.ToArray();
                }

                return result;
            }
        }

        /// <summary>
        /// Follows the pattern every callback-based command here uses. Under lock(this), so one
        /// command per instance runs at a time over the shared fields, it sets prvExpectedCallback
        /// before sending so even an immediate reply is matched, resets the result and list, arms
        /// the timer and sends. WaitOne has no timeout of its own and returns when OnDataReceived
        /// or TimerCallback sets the event. A failed send is disarmed by AbandonUnlessSent and
        /// mapped to DeviceNotFound for NotServerActive, or ConnectionError otherwise.
        /// </summary>
        public DeviceErrorType GetUserSummaryInformations(out UserInformation[] userInformations)
        {
            DeviceErrorType result = DeviceErrorType.NoError;
            lock (this)
            {
                prvExpectedCallback = CallbackEventType.GetUserInfoList;
                prvResult = DeviceErrorType.NoError;
                prvList.Clear();
                // Armed before the send, so the deadline also covers the native call; the paging
                // replies re-arm it for each page.
                prvTimer.Change(CommandTimeout, -1);
                Error code = AbandonUnlessSent(UCSAPI.GetUserInfoListFromTerminal(0, prvTerminalID));
                if (code == Error.Success)
                {
                    prvCommandCompletedEvent.WaitOne();
                    result = prvResult;
                }
                else if (code == Error.NotServerActive)
                {
                    result = DeviceErrorType.DeviceNotFound;
                }
                else
                {
                    result = DeviceErrorType.ConnectionError;
                }

                // Whatever was collected is returned even after a Timeout or a failed send, so
                // callers can receive a partial or empty list along with the error.
                userInformations = prvList.Cast<UserInformation>().ToArray();
            }
            return result;
        }

        /// <summary>
        /// Fetches one user's full record; the GetUserData reply handler adds at most one
        /// UserInformation to prvList. userID is cast to uint, so -1 is sent as 4294967295.
        /// </summary>
        public DeviceErrorType GetUserInformation(int userID, out UserInformation userInformation)
        {
            DeviceErrorType result = DeviceErrorType.NoError;
            lock (this)
            {
                userInformation = null;
                prvExpectedCallback = CallbackEventType.GetUserData;
                prvResult = DeviceErrorType.NoError;
                prvList.Clear();
                prvTimer.Change(CommandTimeout, -1);
                Error code = AbandonUnlessSent(UCSAPI.GetUserDataFromTerminal(0, prvTerminalID, (uint)userID));
                if (code == Error.Success)
                {
                    prvCommandCompletedEvent.WaitOne();
                    result = prvResult;
                    // On Timeout or an unexpected reply type the list stays empty and
                    // userInformation stays null.
                    if (prvList.Count > 0)
                    {
                        userInformation = (UserInformation)prvList[0];
                    }
                }
                else if (code == Error.NotServerActive)
                {
                    result = DeviceErrorType.DeviceNotFound;
                }
                else
                {
                    result = DeviceErrorType.ConnectionError;
                }
            }
            return result;
        }

        public DeviceErrorType UserExists(int userID, out bool userExists)
        {
            userExists = false;
            return DeviceErrorType.NotImplemented;
        }

        /// <summary>
        /// Deletes one user; the reply carries no data, so its arrival alone ends the wait and
        /// prvResult holds the outcome.
        /// </summary>
        public DeviceErrorType DeleteUser(int userID)
        {
            DeviceErrorType result = DeviceErrorType.NoError;
            lock (this)
            {
                prvExpectedCallback = CallbackEventType.DeleteUser;
                prvResult = DeviceErrorType.NoError;
                prvReturnedValue = 0;
                prvTimer.Change(CommandTimeout, -1);
                Error code = AbandonUnlessSent(UCSAPI.DeleteUserFromTerminal(0, prvTerminalID, (uint)userID));
                if (code == Error.Success)
                {
                    prvCommandCompletedEvent.WaitOne();
                    result = prvResult;
                }
                else if (code == Error.NotServerActive)
                {
                    result = DeviceErrorType.DeviceNotFound;
                }
                else
                {
                    result = DeviceErrorType.ConnectionError;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the native UserData from a UserInformation and sends it, passing overwrite
        /// through to AddUserToTerminal. Fingerprint data is checked first, before any command
        /// state is touched, so an InvalidParameter return leaves no timer armed and no expected
        /// reply pending.
        /// </summary>
        public DeviceErrorType AddUserInformation(UserInformation userInformation, bool overwrite)
        {
            DeviceErrorType result = DeviceErrorType.NoError;

            lock (this)
            {
                // Each FingerprintProfile.Data must be a byte[][] produced by Serialize, as
                // GetUserInformation returns it, and templates[i] belongs to FingerPrints[i]. A
                // null FingerPrints list gives null templates, and one unreadable entry rejects
                // the whole user.
                var templates = userInformation.FingerPrints?.Select(n => Deserialize(n.Data)).ToList();
                if (templates != null && templates.Any(n => n == null))
                {
                    return DeviceErrorType.InvalidParameter;
                }
                prvExpectedCallback = CallbackEventType.AddUser;

                prvResult = DeviceErrorType.NoError;
                prvList.Clear();
                prvTimer.Change(CommandTimeout, -1);


                UserData userData = new UserData();
                UserAuthData authData = new UserAuthData();
                userData.PictureData = new PictureData()
                {
                    Data = userInformation.FaceImage
                };
                UnmanagedData password = new UnmanagedData();
                // Only the first password is sent; further entries are ignored, and with none the
                // password data stays empty.
                if (userInformation.Passwords != null && userInformation.Passwords.Count > 0)
                {
                    password.Bytes = userInformation.Passwords[0].Data;
                }
                authData.Password = password;

                FingerData fingerData = new FingerData();
                // Fixed enrollment settings for every user written here: no duress finger, no
                // similar-finger check, security level None, two samples per finger and the
                // Size400 template type.
                fingerData.DuressFingerIndex = 0;
                fingerData.IsCheckSimilarFinger = false;
                fingerData.SecurityLevel = SecurityLevel.None;
                ExportData exportData = new ExportData();
                exportData.DefaultFingerID = FingerID.Unknown;
                exportData.SamplesPerFinger = 2;
                exportData.TemplateType = TemplateType.Size400;

                if (userInformation.FingerPrints != null && userInformation.FingerPrints.Count > 0)
                {
                    // One FingerBlock per profile, keyed by its Index, with one TemplateBlock per
                    // inner array of the deserialized templates; a profile holding three arrays
                    // gives three blocks.
                    exportData.FingerInfo = userInformation.FingerPrints.Select((n, i) => new FingerBlock()
                    {
                        FingerID = n.Index,
                        TemplateInfoes = templates[i].Select(m => new TemplateBlock()
                        {
                            Data = m
                        }).ToArray()
                    }).ToArray();
                }
                fingerData.ExportData = exportData;
                authData.FingerData = fingerData;

                CardData cardData = new CardData();
                if (userInformation.Cards != null && userInformation.Cards.Count > 0)
                {
                    // Every card is sent, each card's raw bytes as one UnmanagedData entry.
                    cardData.CardIDs = userInformation.Cards.Select(n => new UnmanagedData()
                    {
                        Bytes = n.Data
                    }).ToArray();

                }
                authData.CardIDs = cardData;

                userData.AuthData = authData;

                AccessAuthority authority = new AccessAuthority();
                // Access-date limits are switched off and the access group is left empty for every
                // user written here.
                authority.AccessDateType = AccessDateType.NotUsed;
                authority.AccessDate = new AccessDate();
                authority.AccessGroup = new UnmanagedData();

                userData.UserInfo.AccessAuthority = authority;
                userData.UserInfo.UserID = (uint)userInformation.UserID;
                UnmanagedData userName = new UnmanagedData();
                // Names are stored in ANSI encoding, and both user reads decode them the same way.
                userName.SetString(userInformation.UserName, Encoding.Ansi);
                userData.UserInfo.UserName = userName;
                userData.UserInfo.UniqueID = new UnmanagedData();

                // The flags carry the authentication mode, identification and admin status. An
                // active FingerCard user with MustSpecifyUserID false and IsDeviceAdmin true gets
                // Finger | Card | Identify | Admin. An inactive user gets Identify alone, which
                // GetUserInformation reads back as IsActive false, because its mask drops Identify
                // and leaves None.
                UserProperty property = UserProperty.None;
                if (userInformation.IsActive)
                {
                    switch (userInformation.AuthenticationType)
                    {
                        case AuthenticationType.Finger:
                            property = UserProperty.Finger;
                            break;
                        case AuthenticationType.Password:
                            property = UserProperty.Password;
                            break;
                        case AuthenticationType.Card:
                            property = UserProperty.Card;
                            break;
                        case AuthenticationType.FingerPassword:
                            property = UserProperty.Finger | UserProperty.Password;
                            break;
                        case AuthenticationType.FingerPasswordOperation:
                            property = UserProperty.Finger | UserProperty.Password | UserProperty.Operation;
                            break;
                        case AuthenticationType.FingerCard:
                            property = UserProperty.Finger | UserProperty.Card;
                            break;
                        case AuthenticationType.FingerCardOperation:
                            property = UserProperty.Finger | UserProperty.Card | UserProperty.Operation;
                            break;
                        case AuthenticationType.PasswordCard:
                            property = UserProperty.Password | UserProperty.Card;
                            break;
                        case AuthenticationType.PasswordCardOperation:
                            property = UserProperty.Password | UserProperty.Card | UserProperty.Operation;
                            break;
                        case AuthenticationType.FingerCardID:
                            property = UserProperty.Finger | UserProperty.CardID;
                            break;
                        case AuthenticationType.PasswordCardID:
                            property = UserProperty.Password | UserProperty.CardID;
                            break;
                        case AuthenticationType.FingerPasswordCardOperation:
                            property = UserProperty.Finger | UserProperty.Password | UserProperty.Card | UserProperty.Operation;
                            break;
                        // A type outside the 12 supported ones gets no authentication flags,
                        // though Identify and Admin may still be added below.
                        default:
                            property = UserProperty.None;
                            break;
                    }
                    // Identify is set when the user need not enter the ID first;
                    // GetUserInformation derives MustSpecifyUserID from its absence.
                    if (!userInformation.MustSpecifyUserID)
                    {
                        property |= UserProperty.Identify;
                    }
                    if (userInformation.IsDeviceAdmin)
                    {
                        property |= UserProperty.Admin;
                    }

                }
                else
                {
                    property |= UserProperty.Identify;
                }
                userData.UserInfo.Property = property;

                Error code = AbandonUnlessSent(UCSAPI.AddUserToTerminal(0, prvTerminalID, overwrite, ref userData));
                if (code == Error.Success)
                {
                    prvCommandCompletedEvent.WaitOne();
                    result = prvResult;
                }
                else if (code == Error.NotServerActive)
                {
                    result = DeviceErrorType.DeviceNotFound;
                }
                else
                {
                    result = DeviceErrorType.ConnectionError;
                }

                // Release runs after the wait or the failed send, so the native data built above
                // is kept until the terminal's reply or the timeout.
                userData.Release();
            }
            return result;
        }

        public DeviceErrorType ResetDevice()
        {
            return DeviceErrorType.NotImplemented;
        }

        /// <summary>
        /// Sends a private text message and waits for the PrivateMessage reply, which carries no
        /// data.
        /// </summary>
        public DeviceErrorType SendInstantMessage(string message)
        {
            DeviceErrorType result = DeviceErrorType.NoError;
            lock (this)
            {
                prvExpectedCallback = CallbackEventType.PrivateMessage;
                prvResult = DeviceErrorType.NoError;
                prvTimer.Change(CommandTimeout, -1);
                PrivateMessage privateMessage = new PrivateMessage();
                privateMessage.Message = message;
                Error code = AbandonUnlessSent(UCSAPI.SendPrivateMessageToTerminal(prvTerminalID, 0, ref privateMessage));
                if (code == Error.Success)
                {
                    prvCommandCompletedEvent.WaitOne();
                    result = prvResult;
                }
                else if (code == Error.NotServerActive)
                {
                    result = DeviceErrorType.DeviceNotFound;
                }
                else
                {
                    result = DeviceErrorType.ConnectionError;
                }
            }
            return result;
        }

        public DeviceErrorType SetTrafficTypeNames(Dictionary<int, string> typeNames)
        {
            return DeviceErrorType.NotImplemented;
        }

        public DeviceErrorType GetSupportedTrafficTypes(out TrafficTypeData[] typeNames)
        {
            typeNames = SupportedTrafficTypes;
            return DeviceErrorType.NoError;
        }

        public int DeviceID { get; set; }

        /// <summary>
        /// Sends an empty public message with false as the third argument, where
        /// SetScheduledMessage sends a filled one with true; both wait for the same PublicMessage
        /// reply.
        /// </summary>
        public DeviceErrorType ResetScheduledMessage()
        {
            DeviceErrorType result = DeviceErrorType.NoError;
            lock (this)
            {
                prvExpectedCallback = CallbackEventType.PublicMessage;
                prvResult = DeviceErrorType.NoError;
                prvTimer.Change(CommandTimeout, -1);
                PublicMessage publicMessage = new PublicMessage();
                Error code = AbandonUnlessSent(UCSAPI.SendPublicMessageToTerminal(0, prvTerminalID, false, ref publicMessage));
                if (code == Error.Success)
                {
                    prvCommandCompletedEvent.WaitOne();
                    result = prvResult;
                }
                else if (code == Error.NotServerActive)
                {
                    result = DeviceErrorType.DeviceNotFound;
                }
                else
                {
                    result = DeviceErrorType.ConnectionError;
                }
            }
            return result;
        }

        /// <summary>
        /// Copies the start and end moments field by field down to the minute; seconds are dropped,
        /// so 14:35:50 is sent as hour 14, minute 35. The year goes as a ushort and the other parts
        /// as bytes.
        /// </summary>
        public DeviceErrorType SetScheduledMessage(string message, DateTime startDateTime,
                                                   DateTime endDateTime)
        {
            DeviceErrorType result = DeviceErrorType.NoError;
            lock (this)
            {
                prvExpectedCallback = CallbackEventType.PublicMessage;
                prvResult = DeviceErrorType.NoError;
                prvTimer.Change(CommandTimeout, -1);
                PublicMessage publicMessage = new PublicMessage();
                publicMessage.Message = message;
                publicMessage.StartDate.Day = (byte)startDateTime.Day;
                publicMessage.StartDate.Month = (byte)startDateTime.Month;
                publicMessage.StartDate.Year = (ushort)startDateTime.Year;
                publicMessage.StartTime.Hour = (byte)startDateTime.Hour;
                publicMessage.StartTime.Minute = (byte)startDateTime.Minute;
                publicMessage.EndDate.Day = (byte)endDateTime.Day;
                publicMessage.EndDate.Month = (byte)endDateTime.Month;
                publicMessage.EndDate.Year = (ushort)endDateTime.Year;
                publicMessage.EndTime.Hour = (byte)endDateTime.Hour;
                publicMessage.EndTime.Minute = (byte)endDateTime.Minute;
                Error code = AbandonUnlessSent(UCSAPI.SendPublicMessageToTerminal(0, prvTerminalID, true, ref publicMessage));
                if (code == Error.Success)
                {
                    prvCommandCompletedEvent.WaitOne();
                    result = prvResult;
                }
                else if (code == Error.NotServerActive)
                {
                    result = DeviceErrorType.DeviceNotFound;
                }
                else
                {
                    result = DeviceErrorType.ConnectionError;
                }
            }
            return result;
        }

        /// <summary>
        /// Replaces the whole mapping array at once. ToTrafficLog reads the current array for each
        /// log record, and null leaves only the built-in AuthMode codes.
        /// </summary>
        public void SetTrafficTypeMapping(DeviceTrafficTypeMapping[] mappings)
        {
            prvMappings = mappings;
        }

        /// <summary>
        /// Milliseconds each command waits for a reply, read each time the timer is armed; it
        /// starts at 3000.
        /// </summary>
        public int CommandTimeout { get; set; }

        /// <summary>
        /// Passive: the terminals open their connections to this plug-in's server, and Connect only
        /// registers the instance and waits for them.
        /// </summary>
        public ConnectionPattern ConnectionPattern
        {
            get { return ConnectionPattern.Passive; }
        }


        /// <summary>
        /// userID, from and to are set to null before anything is sent and never reach the
        /// terminal; only logType does. The reply carries the count directly in lParam, which
        /// OnDataReceived stores in prvReturnedValue, so logCount is 0 when the command fails or
        /// times out.
        /// </summary>
        public DeviceErrorType GetTrafficLogCount(ref int? userID, ref DateTime? from, ref DateTime? to, ref LogType logType, out int logCount)
        {
            userID = null;
            from = null;
            to = null;
            DeviceErrorType result = DeviceErrorType.NoError;
            lock (this)
            {

                prvExpectedCallback = CallbackEventType.GetAccessLogCount;
                prvResult = DeviceErrorType.NoError;
                prvReturnedValue = 0;
                WinApi.LogType apiLogType = WinApi.LogType.All;
                // Maps the plug-in's log selection to the native one; any value other than New,
                // Old or All stays All.
                switch (logType)
                {
                    case LogType.New:
                        apiLogType = WinApi.LogType.New;
                        break;
                    case LogType.Old:
                        apiLogType = WinApi.LogType.Old;
                        break;
                    case LogType.All:
                        apiLogType = WinApi.LogType.All;
                        break;
                }
                prvTimer.Change(CommandTimeout, -1);


                Error code = AbandonUnlessSent(UCSAPI.GetAccessLogCountFromTerminal(0, prvTerminalID, apiLogType));
                if (code == Error.Success)
                {
                    prvCommandCompletedEvent.WaitOne();
                    result = prvResult;
                }
                else if (code == Error.NotServerActive)
                {
                    result = DeviceErrorType.DeviceNotFound;
                }
                else
                {
                    result = DeviceErrorType.ConnectionError;
                }
                // Read after the wait, or after a failed send, when it still holds the 0 set
                // above.
                logCount = prvReturnedValue;
            }
            return result;
        }

        /// <summary>
        /// Reads access logs page by page: OnDataReceived adds a TrafficLog for each authorized
        /// record and re-arms the timer until CurrentIndex reaches TotalNumber. Records that are
        /// not authorized are skipped, so the array can be shorter than the count from
        /// GetTrafficLogCount. The SendMessage calls trace each step at Information level.
        /// </summary>
        public DeviceErrorType GetTrafficLogs(ref int? userID, ref DateTime? from, ref DateTime? to, ref LogType logType, out TrafficLog[] logs)
        {
            SendMessage("In Get Traffic Logs", MessageType.Information);
            userID = null;
            from = null;
            to = null;
            DeviceErrorType result = DeviceErrorType.NoError;
            lock (this)
            {
                prvExpectedCallback = CallbackEventType.GetAccessLog;
                prvResult = DeviceErrorType.NoError;
                prvList.Clear();
                WinApi.LogType apiLogType = WinApi.LogType.All;
                switch (logType)
                {
                    case LogType.New:
                        apiLogType = WinApi.LogType.New;
                        break;
                    case LogType.Old:
                        apiLogType = WinApi.LogType.Old;
                        break;
                    case LogType.All:
                        apiLogType = WinApi.LogType.All;
                        break;
                }
                prvTimer.Change(CommandTimeout, -1);
                SendMessage("Get Access Log From Terminal", MessageType.Information);
                Error code = AbandonUnlessSent(UCSAPI.GetAccessLogFromTerminal(0, prvTerminalID, apiLogType));
                if (code == Error.Success)
                {
                    SendMessage("Get Access Log From Terminal result is: Success", MessageType.Information);
                    prvCommandCompletedEvent.WaitOne();
                    result = prvResult;
                }
                else if (code == Error.NotServerActive)
                {
                    SendMessage("Get Access Log From Terminal result is: SuccessNotServerActive", MessageType.Information);
                    result = DeviceErrorType.DeviceNotFound;
                }
                else
                {
                    SendMessage("Get Access Log From Terminal result is: " + code, MessageType.Information);
                    result = DeviceErrorType.ConnectionError;
                }
                // Collected logs are returned even on Timeout, so a slow terminal can yield part
                // of its log along with a Timeout result.
                logs = prvList.Cast<TrafficLog>().ToArray();
            }
            return result;
        }

        public DeviceErrorType DeleteTrafficLogs(ref int? userID, ref DateTime? from, ref DateTime? to, ref LogType logType)
        {
            return DeviceErrorType.NotImplemented;
        }

        /// <summary>
        /// The count is admins plus ordinary users from the UserCountInfo reply; for example, 2
        /// admins and 40 users give 42.
        /// </summary>
        public DeviceErrorType GetUserCount(out int userCount)
        {
            DeviceErrorType result = DeviceErrorType.NoError;
            lock (this)
            {
                prvExpectedCallback = CallbackEventType.GetUserCount;
                prvResult = DeviceErrorType.NoError;
                prvReturnedValue = 0;
                prvTimer.Change(CommandTimeout, -1);
                Error code = AbandonUnlessSent(UCSAPI.GetUserCountFromTerminal(0, prvTerminalID));
                if (code == Error.Success)
                {
                    prvCommandCompletedEvent.WaitOne();
                    result = prvResult;
                }
                else if (code == Error.NotServerActive)
                {
                    result = DeviceErrorType.DeviceNotFound;
                }
                else
                {
                    result = DeviceErrorType.ConnectionError;
                }

                userCount = prvReturnedValue;
            }
            return result;
        }

        /// <summary>
        /// Removes all users; the reply carries no data, so its arrival ends the wait and only a
        /// reported error or a timeout changes the NoError result.
        /// </summary>
        public DeviceErrorType DeleteAllUsers()
        {
            DeviceErrorType result = DeviceErrorType.NoError;
            lock (this)
            {
                prvExpectedCallback = CallbackEventType.DeleteAllUser;
                prvResult = DeviceErrorType.NoError;
                prvReturnedValue = 0;
                prvTimer.Change(CommandTimeout, -1);
                Error code = AbandonUnlessSent(UCSAPI.DeleteAllUserFromTerminal(0, prvTerminalID));
                if (code == Error.Success)
                {
                    prvCommandCompletedEvent.WaitOne();
                    result = prvResult;
                }
                else if (code == Error.NotServerActive)
                {
                    result = DeviceErrorType.DeviceNotFound;
                }
                else
                {
                    result = DeviceErrorType.ConnectionError;
                }
            }
            return result;
        }

        public DeviceErrorType SetDeviceDateTime(DateTime? dateTime)
        {
            return DeviceErrorType.NotImplemented;
        }

        public DeviceErrorType GetDeviceDateTime(out DateTime? dateTime)
        {
            dateTime = null;
            return DeviceErrorType.NotImplemented;
        }

        public DeviceErrorType SetDevicePassword(string password)
        {
            return DeviceErrorType.NotImplemented;
        }

        public DeviceErrorType SetDeviceCalendarType(CalendarType calendarType)
        {
            return DeviceErrorType.NotImplemented;
        }

        public DeviceErrorType SetDeviceLanguage(Language language)
        {
            return DeviceErrorType.NotImplemented;
        }

        public DeviceErrorType GetDeviceCalendarType(out CalendarType calendarType)
        {
            calendarType = default(CalendarType);
            return DeviceErrorType.NotImplemented;
        }

        public DeviceErrorType GetDeviceLanguage(out Language language)
        {
            language = default(Language);
            return DeviceErrorType.NotImplemented;
        }

        public DeviceErrorType SetTimeGap(byte gapWidth)
        {
            return DeviceErrorType.NotImplemented;
        }

        public DeviceErrorType GetTimeGap(out byte gapWidth)
        {
            gapWidth = 0;
            return DeviceErrorType.NotImplemented;
        }

        /// <summary>
        /// Accepts ID lengths 2 to 8, so 1 or 9 returns InvalidParameter before anything is sent.
        /// Flags marks which TerminalOption fields are filled in: the ID length and the ID type,
        /// which is set to UserID.
        /// </summary>
        public DeviceErrorType SetIDLength(byte length)
        {
            if (length < 2 || length > 8)
            {
                return DeviceErrorType.InvalidParameter;
            }

            DeviceErrorType result = DeviceErrorType.NoError;
            lock (this)
            {
                prvExpectedCallback = CallbackEventType.SetTerminalOption;
                prvResult = DeviceErrorType.NoError;
                prvTimer.Change(CommandTimeout, -1);

                TerminalOption terminalOption = new TerminalOption();
                terminalOption.InputIDLength = length;
                terminalOption.InputIDType = InputIDType.UserID;
                terminalOption.Flags = TerminalOptionFlag.InputIDLength | TerminalOptionFlag.InputIDType;

                Error code = AbandonUnlessSent(UCSAPI.SetOptionToTerminal(0, prvTerminalID, ref terminalOption));
                if (code == Error.Success)
                {
                    prvCommandCompletedEvent.WaitOne();
                    result = prvResult;
                }
                else if (code == Error.NotServerActive)
                {
                    result = DeviceErrorType.DeviceNotFound;
                }
                else
                {
                    result = DeviceErrorType.ConnectionError;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads all terminal options; the GetTerminalOption reply stores the marshalled
        /// TerminalOption in prvList, and this method keeps only InputIDLength.
        /// GetDeviceSoundVolume uses the same reply.
        /// </summary>
        public DeviceErrorType GetIDLength(out byte length)
        {
            DeviceErrorType result = DeviceErrorType.NoError;
            lock (this)
            {
                length = 0;
                prvExpectedCallback = CallbackEventType.GetTerminalOption;
                prvResult = DeviceErrorType.NoError;
                prvList.Clear();
                prvTimer.Change(CommandTimeout, -1);
                Error code = AbandonUnlessSent(UCSAPI.GetOptionFromTerminal(0, prvTerminalID));
                if (code == Error.Success)
                {
                    prvCommandCompletedEvent.WaitOne();
                    result = prvResult;

                    if (prvList.Count > 0)
                    {
                        TerminalOption terminalOption = (TerminalOption)(prvList[0]);
                        // length stays 0 when no reply arrived or the send failed.
                        length = terminalOption.InputIDLength;
                    }
                }
                else if (code == Error.NotServerActive)
                {
                    result = DeviceErrorType.DeviceNotFound;
                }
                else
                {
                    result = DeviceErrorType.ConnectionError;
                }
            }
            return result;
        }


        public DeviceErrorType SetFingerprintReaderState(bool state)
        {
            return DeviceErrorType.NotImplemented;
        }

        public DeviceErrorType GetFingerprintReaderState(out bool state)
        {
            state = false;
            return DeviceErrorType.NotImplemented;
        }

        public DeviceErrorType SetCardReaderState(bool state)
        {
            return DeviceErrorType.NotImplemented;
        }

        public DeviceErrorType GetCardReaderState(out bool state)
        {
            state = false;
            return DeviceErrorType.NotImplemented;
        }

        public DeviceErrorType SetFaceDetectorState(bool state)
        {
            return DeviceErrorType.NotImplemented;
        }

        public DeviceErrorType GetFaceDetectorState(out bool state)
        {
            state = false;
            return DeviceErrorType.NotImplemented;
        }

        /// <summary>
        /// Accepts volumes 0 to 20, so 21 returns InvalidParameter without contacting the terminal.
        /// InputIDType is sent as UserID along with the sound value, and Flags marks both fields.
        /// </summary>
        public DeviceErrorType SetDeviceSoundVolume(int soundVolume)
        {
            if (soundVolume < 0 || soundVolume > 20)
            {
                return DeviceErrorType.InvalidParameter;
            }

            DeviceErrorType result = DeviceErrorType.NoError;
            lock (this)
            {
                prvExpectedCallback = CallbackEventType.SetTerminalOption;
                prvResult = DeviceErrorType.NoError;
                prvTimer.Change(CommandTimeout, -1);

                TerminalOption terminalOption = new TerminalOption();
                terminalOption.Sound = (byte)soundVolume;
                terminalOption.InputIDType = InputIDType.UserID;
                terminalOption.Flags = TerminalOptionFlag.Sound | TerminalOptionFlag.InputIDType;

                Error code = AbandonUnlessSent(UCSAPI.SetOptionToTerminal(0, prvTerminalID, ref terminalOption));
                if (code == Error.Success)
                {
                    prvCommandCompletedEvent.WaitOne();
                    result = prvResult;
                }
                else if (code == Error.NotServerActive)
                {
                    result = DeviceErrorType.DeviceNotFound;
                }
                else
                {
                    result = DeviceErrorType.ConnectionError;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the same TerminalOption reply as GetIDLength and returns its Sound field, or 0
        /// when nothing arrived.
        /// </summary>
        public DeviceErrorType GetDeviceSoundVolume(out int soundVolume)
        {
            DeviceErrorType result = DeviceErrorType.NoError;
            lock (this)
            {
                soundVolume = 0;
                prvExpectedCallback = CallbackEventType.GetTerminalOption;
                prvResult = DeviceErrorType.NoError;
                prvList.Clear();
                prvTimer.Change(CommandTimeout, -1);
                Error code = AbandonUnlessSent(UCSAPI.GetOptionFromTerminal(0, prvTerminalID));
                if (code == Error.Success)
                {
                    prvCommandCompletedEvent.WaitOne();
                    result = prvResult;

                    if (prvList.Count > 0)
                    {
                        TerminalOption terminalOption = (TerminalOption)(prvList[0]);
                        soundVolume = terminalOption.Sound;
                    }
                }
                else if (code == Error.NotServerActive)
                {
                    result = DeviceErrorType.DeviceNotFound;
                }
                else
                {
                    result = DeviceErrorType.ConnectionError;
                }
            }
            return result;
        }

        //Following commands are not implemented at all in API

        public DeviceErrorType ExecuteCommand(string command, string input, out string output)
        {
            // The name is parsed case-insensitively into Command, but every parsed value, like an
            // unknown name, returns NotImplemented with output null.
            output = null;
            Command value;
            if (Enum.TryParse(command, true, out value))
            {
                switch (value)
                {
                    default:
                        return DeviceErrorType.NotImplemented;
                }
            }
            else
            {
                return DeviceErrorType.NotImplemented;
            }
        }

        public DeviceErrorType ResetSettings()
        {
            return DeviceErrorType.NotImplemented;
        }

        #endregion

        #region PlugIn Members

        /// <summary>
        /// Disposes the timer, disconnects with any exception swallowed, then drops the instance
        /// count; the instance whose decrement reaches 0 stops the shared Dispatcher with
        /// Stop(true).
        /// </summary>
        public override void Dispose()
        {
            prvTimer.Dispose();
            try
            {
                Disconnect();

            }
            catch { }

            int currentCount= Interlocked.Decrement(ref Count);
            if(currentCount==0)
            {
                Dispatcher.Stop(true);
            }

        }

        /// <summary>
        /// The IP text followed directly by the port digits, with no separator between them.
        /// </summary>
        public override string UniqueKey
        {
            get
            {
                return ((string)GetValue("IPAddress")).ToString() + ((ushort)GetValue("Port")).ToString();
            }
        }

        /// <summary>
        /// Instances are kept by their IP address, so a row with this plug-in's IP address is a
        /// duplicate.
        /// </summary>
        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            // Holds at most one Duplicate entry however many rows match. The string cast throws
            // InvalidCastException for a row whose IPAddress cell is DBNull, and matching is
            // exact, case-sensitive equality.
            checkResults = new List<ParameterCheckResult>();
            if (parameterValues.Rows.Cast<DataRow>().Any(n => (string)n["IPAddress"] == (string)GetValue("IPAddress")))
                checkResults.Add(new ParameterCheckResult(CheckResult.Duplicate, "IPAddress"));
        }

        #endregion

        #region Device Methods

        /// <summary>
        /// Applies a state change inside a Dispatcher work item, so the field is written there
        /// rather than on the caller's thread. The event fires only when the value differs, and it
        /// is queued to the thread pool so handlers run outside the Dispatcher work item and
        /// outside the native callback. The handler list is read at change time and passed along
        /// with the new state.
        /// </summary>
        void ChangeConnectionState(ConnectionState state)
        {
            Dispatcher.BeginInvoke(n =>
            {
                bool changed = state != prvConnectionState;
                prvConnectionState = state;
                ConnectionStateChangedEventHandler handler = ConnectionStateChanged;
                if (changed)
                {
                    ThreadPool.QueueUserWorkItem(m =>
                    {
                        object[] args = (object[])m;
                        // args[0] is the handler captured above and args[1] the new state passed
                        // through the Dispatcher; a null handler means there are no subscribers.
                        if (args[0] != null)
                        {
                            ((ConnectionStateChangedEventHandler)args[0])(this, new ConnectionStateChangedEventArgs((ConnectionState)args[1]));
                        }
                    }, new object[] { handler, n });
                }
            }, state);
        }

        /// <summary>
        /// Returns the send's code. A failed send leaves its command armed, so it is disarmed here,
        /// and neither the timer nor the next command's wait sees it.
        /// </summary>
        Error AbandonUnlessSent(Error code)
        {
            if (code != Error.Success)
            {
                // -1 in both arguments is Timeout.Infinite, which stops the one-shot timer.
                prvTimer.Change(-1, -1);
                prvExpectedCallback = CallbackEventType.None;
                prvCommandCompletedEvent.Reset();
            }
            return code;
        }

        /// <summary>
        /// Runs on a timer thread when a command's deadline passes and moves the work onto the
        /// Dispatcher. If a command is still pending, it marks it Timeout and releases the waiting
        /// caller; with no pending command the tick does nothing.
        /// </summary>
        void TimerCallback(object state)
        {
            Dispatcher.BeginInvoke(n =>
            {
                if (prvExpectedCallback != CallbackEventType.None)
                {
                    prvExpectedCallback = CallbackEventType.None;
                    prvResult = DeviceErrorType.Timeout;
                    prvCommandCompletedEvent.Set();
                }
            }, null);
        }

        /// <summary>
        /// Handles every event CallBack forwards to this instance. The first switch takes
        /// unsolicited events: real-time access logs become OnAuthentication calls, while
        /// verification, status, picture and antipassback events are ignored; isValid stays true
        /// for all of them, so the method returns. Any other event counts only if it is the reply
        /// the running command expects. It stops the timer, and its data goes into prvList,
        /// prvReturnedValue or prvResult before the completion event releases the caller.
        /// </summary>
        void OnDataReceived(CallbackEventType eventType, CallbackParam0 param0, int lParam)
        {
            bool isValid = true;
            switch (eventType)
            {
                case CallbackEventType.RealtimeAccessLog:
                    TrafficLog trafficLog = ToTrafficLog(eventType, param0, lParam);
                    if (trafficLog != null)
                    {
                        // Raised on the thread pool, so subscriber code never runs inside the
                        // native callback or its lock on ACSeriesPlugIns.
                        ThreadPool.QueueUserWorkItem(n =>
                        {
                            AuthenticationEventHandler handler = OnAuthentication;
                            if (handler != null)
                            {
                                handler(this, (TrafficLog)n);
                            }
                        }, trafficLog);

                    }
                    break;
                case CallbackEventType.VerifyUserAuthenticationInfo:
                case CallbackEventType.VerifyFinger1ToN:
                case CallbackEventType.VerifyFinger1To1:
                case CallbackEventType.VerifyCard:
                case CallbackEventType.VerifyPassword:
                case CallbackEventType.TerminalStatus:
                case CallbackEventType.FirmwareVersion:
                case CallbackEventType.PictureLog:
                case CallbackEventType.Antipassback:
                    break;
                default:
                    isValid = false;
                    break;
            }
            if (isValid)
            {
                return;
            }

            // Replies for another command type, or arriving while nothing is pending, are ignored.
            if (prvExpectedCallback == eventType)
            {
                prvTimer.Change(-1, -1);
                // If TimerCallback has already marked this command Timeout, the reply is discarded
                // and the caller keeps the Timeout result.
                if (prvResult == DeviceErrorType.Timeout)
                {
                    return;
                }
                if (param0.ErrorCode != Error.Success)
                {
                    // InvalidTerminal and the InvalidType, InvalidData and InvalidPointer errors
                    // are not logged at Information level; every other error code is. All of them
                    // still reach the handling below.
                    if (param0.ErrorCode == (Error.InvalidTerminal))
                    {
                    }
                    else if ((param0.ErrorCode == Error.InvalidType) || (param0.ErrorCode == Error.InvalidData) || (param0.ErrorCode == Error.InvalidPointer))
                    {
                    }
                    else
                    {
                        SendMessage("In CallBack eventType is: " + eventType.ToString() + " error: " + param0.ErrorCode, MessageType.Information);
                    }
                    // Errors on the two paged reads (access logs and user list) do not end the
                    // command here. They fall through to the paging code, which still completes
                    // once CurrentIndex reaches TotalNumber. Any other failing command ends at
                    // once and returns ConnectionError.
                    if (eventType != CallbackEventType.GetAccessLog && eventType != CallbackEventType.GetUserInfoList)
                    {
                        SendMessage("DeviceID: " + prvTerminalID + " Error:" + param0.ErrorCode + " Event: " + eventType, MessageType.Error);
                        prvResult = DeviceErrorType.ConnectionError;
                        prvCommandCompletedEvent.Set();
                        prvExpectedCallback = CallbackEventType.None;
                        return;
                    }
                }

                SendMessage("In CallBack", MessageType.Information);
                switch (eventType)
                {
                    case CallbackEventType.GetAccessLog:
                        {
                            SendMessage("In CallBack GetAccessLog", MessageType.Information);
                            // TotalNumber 0 means there are no records, so nothing is converted. A
                            // conversion that throws is logged, and that record is skipped while
                            // paging goes on.
                            if (param0.Progress.TotalNumber != 0)
                            {
                                try
                                {
                                    TrafficLog trafficLog = ToTrafficLog(eventType, param0, lParam);
                                    if (trafficLog != null)
                                    {
                                        prvList.Add(trafficLog);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    SendMessage("In Ex" + ex.Message, MessageType.Error);
                                }

                            }
                            // The read ends on the page whose CurrentIndex equals TotalNumber:
                            // with TotalNumber 3, the page with CurrentIndex 3 releases the
                            // caller. Each earlier page re-arms the timer, so every page gets a
                            // full CommandTimeout.
                            if (param0.Progress.CurrentIndex == param0.Progress.TotalNumber)
                            {
                                prvCommandCompletedEvent.Set();
                                prvExpectedCallback = CallbackEventType.None;
                            }
                            else
                            {
                                prvTimer.Change(CommandTimeout, -1);
                            }
                        }
                        break;

                    case CallbackEventType.GetAccessLogCount:
                        {
                            // lParam carries the log count itself here, not an address.
                            prvReturnedValue = lParam;
                            prvCommandCompletedEvent.Set();
                            prvExpectedCallback = CallbackEventType.None;
                        }
                        break;

                    // These replies carry no data; a reply that reaches here with a success code
                    // leaves the NoError that was set before sending.
                    case CallbackEventType.AddUser:
                    case CallbackEventType.DeleteUser:
                    case CallbackEventType.DeleteAllUser:
                    case CallbackEventType.SetTerminalOption:
                    case CallbackEventType.PrivateMessage:
                    case CallbackEventType.PublicMessage:
                        {
                            prvCommandCompletedEvent.Set();
                            prvExpectedCallback = CallbackEventType.None;
                        }
                        break;

                    case CallbackEventType.GetTerminalOption:
                        {
                            // lParam points to a native TerminalOption, which is copied into a
                            // managed struct before the callback returns.
                            TerminalOption terminalOption = (TerminalOption)Marshal.PtrToStructure(new IntPtr(lParam), typeof(TerminalOption));
                            prvList.Add(terminalOption);
                            prvCommandCompletedEvent.Set();
                            prvExpectedCallback = CallbackEventType.None;
                        }
                        break;

                    case CallbackEventType.GetUserCount:
                        {
                            UserCountInfo userCountInfo = (UserCountInfo)Marshal.PtrToStructure(new IntPtr(lParam), typeof(UserCountInfo));
                            prvReturnedValue = (int)userCountInfo.AdminNumber + (int)userCountInfo.UserNumber;
                            prvCommandCompletedEvent.Set();
                            prvExpectedCallback = CallbackEventType.None;
                        }
                        break;

                    case CallbackEventType.GetUserInfoList:
                        {
                            if (param0.Progress.TotalNumber != 0)
                            {
                                CallbackParam1 param1 = (CallbackParam1)Marshal.PtrToStructure(new IntPtr(lParam), typeof(CallbackParam1));
                                // A reply that is not UserInfo marks the whole read
                                // ConnectionError, but paging still runs to the end, so the caller
                                // gets the good entries along with that error.
                                if (param1.DataType == CallbackDataType.UserInfo)
                                {
                                    UserInfo userInfo = param1.UserInfo;
                                    UserInformation info = new UserInformation();
                                    UserProperty property = userInfo.Property;
                                    info.UserID = (int)userInfo.UserID;
                                    info.UserName = userInfo.UserName.GetString(Encoding.Ansi);
                                    // (property | X) == property is true when all bits of X are
                                    // already set; for Finger | Identify | Admin, both
                                    // IsDeviceAdmin and IsActive become true.
                                    info.IsDeviceAdmin = (property | UserProperty.Admin) == property;
                                    // In this summary read, IsActive is the Identify bit alone.
                                    info.IsActive = (property | UserProperty.Identify) == property;
                                    // The mask drops Admin and every bit outside the
                                    // authentication and Identify flags, so Finger | Identify |
                                    // Admin becomes Finger | Identify and matches the Finger case.
                                    // Identify stays in the mask, which is why each case below
                                    // includes it; a combination with no case keeps the
                                    // AuthenticationType default.
                                    property &= UserProperty.Finger | UserProperty.FPCard | UserProperty.Password |
                                                         UserProperty.Card | UserProperty.CardID | UserProperty.Operation | UserProperty.Identify;
                                    if (info.IsActive)
                                    {
                                        switch (property)
                                        {
                                            case UserProperty.Finger | UserProperty.Identify:
                                                info.AuthenticationType = AuthenticationType.Finger;
                                                break;
                                            case UserProperty.FPCard:
                                                break;
                                            case UserProperty.Password | UserProperty.Identify:
                                                info.AuthenticationType = AuthenticationType.Password;
                                                break;
                                            case UserProperty.Card | UserProperty.Identify:
                                                info.AuthenticationType = AuthenticationType.Card;
                                                break;
                                            case UserProperty.Finger | UserProperty.Password | UserProperty.Identify:
                                                info.AuthenticationType = AuthenticationType.FingerPassword;
                                                break;
                                            case (UserProperty.Finger | UserProperty.Password | UserProperty.Operation | UserProperty.Identify):
                                                info.AuthenticationType = AuthenticationType.FingerPasswordOperation;
                                                break;
                                            case (UserProperty.Finger | UserProperty.Card | UserProperty.Identify):
                                                info.AuthenticationType = AuthenticationType.FingerCard;
                                                break;
                                            case (UserProperty.Finger | UserProperty.Card | UserProperty.Operation | UserProperty.Identify):
                                                info.AuthenticationType = AuthenticationType.FingerCardOperation;
                                                break;
                                            case UserProperty.Password | UserProperty.Card | UserProperty.Identify:
                                                info.AuthenticationType = AuthenticationType.PasswordCard;
                                                break;
                                            case UserProperty.Password | UserProperty.Card | UserProperty.Operation | UserProperty.Identify:
                                                info.AuthenticationType = AuthenticationType.PasswordCardOperation;
                                                break;
                                            case UserProperty.Finger | UserProperty.CardID | UserProperty.Identify:
                                                info.AuthenticationType = AuthenticationType.FingerCardID;
                                                break;
                                            case UserProperty.Password | UserProperty.CardID | UserProperty.Identify:
                                                info.AuthenticationType = AuthenticationType.PasswordCardID;
                                                break;
                                            case UserProperty.Finger | UserProperty.Password | UserProperty.Card | UserProperty.Operation | UserProperty.Identify:
                                                info.AuthenticationType = AuthenticationType.FingerPasswordCardOperation;
                                                break;
                                        }
                                    }

                                    prvList.Add(info);
                                }
                                else
                                {
                                    prvResult = DeviceErrorType.ConnectionError;
                                    SendMessage("Unexpected Data. Event Type: '" + eventType + "', Received: '" + param1.DataType + "'", MessageType.Error);
                                }
                            }

                            if (param0.Progress.CurrentIndex == param0.Progress.TotalNumber)
                            {
                                prvCommandCompletedEvent.Set();
                                prvExpectedCallback = CallbackEventType.None;
                            }
                            else
                            {
                                prvTimer.Change(CommandTimeout, -1);
                            }
                        }
                        break;

                    // Builds the full record that AddUserInformation writes back: cards, face
                    // image, fingerprints, one password, name and flags. Each finger's template
                    // blocks are packed by Serialize into one FingerprintProfile.Data, the form
                    // AddUserInformation expects. Whatever the data type, the command completes in
                    // this case.
                    case CallbackEventType.GetUserData:
                        {
                            CallbackParam1 param1 = (CallbackParam1)Marshal.PtrToStructure(new IntPtr(lParam), typeof(CallbackParam1));
                            if (param1.DataType == CallbackDataType.UserData)
                            {
                                UserInformation info = new UserInformation();
                                info.IsActive = true;
                                UserData data = param1.UserData;
                                UserAuthData auth = data.AuthData;
                                UserInfo userInfo = data.UserInfo;
                                UserProperty property = userInfo.Property;
                                info.Cards = auth.CardIDs.CardIDs.Select(n => new IdentificationProfile()
                                {
                                    Data = n.Bytes,
                                    TrafficType = TrafficType.None,
                                    TrafficTypeCode = 0
                                }).ToList();
                                info.FaceImage = data.PictureData.Data;
                                info.FingerPrints = auth.FingerData.ExportData.FingerInfo.Select(n => new FingerprintProfile()
                                {
                                    Data = Serialize(n.TemplateInfoes.Select(m => m.Data).ToArray()),
                                    Index = n.FingerID,
                                    TrafficType = TrafficType.None,
                                    TrafficTypeCode = 0
                                }).ToList();
                                info.Message = null;
                                // Passwords always holds exactly one entry, even when the
                                // terminal's password bytes are empty.
                                info.Passwords = new List<IdentificationProfile>(new[]
                                                                                     {
                                                                                         new IdentificationProfile()
                                                                                             {
                                                                                                 Data = auth.Password.Bytes,
                                                                                                 TrafficType = TrafficType.None,
                                                                                                 TrafficTypeCode = 0
                                                                                             }
                                                                                     });
                                info.UserID = (int)userInfo.UserID;
                                info.UserName = userInfo.UserName.GetString(Encoding.Ansi);
                                info.IsDeviceAdmin = (property | UserProperty.Admin) == property;
                                // MustSpecifyUserID is true exactly when Identify is absent, the
                                // reverse of how AddUserInformation sets it.
                                info.MustSpecifyUserID = (property | UserProperty.Identify) != property;
                                // Unlike the summary read, this mask drops Identify, so the cases
                                // list bare authentication flags. Password | Card | Operation |
                                // Identify | Admin reduces to Password | Card | Operation and
                                // gives PasswordCardOperation, and a user with no authentication
                                // flags at all is reported inactive.
                                property &= UserProperty.Finger | UserProperty.FPCard | UserProperty.Password | UserProperty.Card | UserProperty.CardID | UserProperty.Operation;

                                switch (property)
                                {
                                    case UserProperty.None:
                                        info.IsActive = false;
                                        break;
                                    case UserProperty.Finger:
                                        info.AuthenticationType = AuthenticationType.Finger;
                                        break;
                                    case UserProperty.FPCard:
                                        break;
                                    case UserProperty.Password:
                                        info.AuthenticationType = AuthenticationType.Password;
                                        break;
                                    case UserProperty.Card:
                                        info.AuthenticationType = AuthenticationType.Card;
                                        break;
                                    case UserProperty.Finger | UserProperty.Password:
                                        info.AuthenticationType = AuthenticationType.FingerPassword;
                                        break;
                                    case (UserProperty.Finger | UserProperty.Password | UserProperty.Operation):
                                        info.AuthenticationType = AuthenticationType.FingerPasswordOperation;
                                        break;
                                    case (UserProperty.Finger | UserProperty.Card):
                                        info.AuthenticationType = AuthenticationType.FingerCard;
                                        break;
                                    case (UserProperty.Finger | UserProperty.Card | UserProperty.Operation):
                                        info.AuthenticationType = AuthenticationType.FingerCardOperation;
                                        break;
                                    case UserProperty.Password | UserProperty.Card:
                                        info.AuthenticationType = AuthenticationType.PasswordCard;
                                        break;
                                    case UserProperty.Password | UserProperty.Card | UserProperty.Operation:
                                        info.AuthenticationType = AuthenticationType.PasswordCardOperation;
                                        break;
                                    case UserProperty.Finger | UserProperty.CardID:
                                        info.AuthenticationType = AuthenticationType.FingerCardID;
                                        break;
                                    case UserProperty.Password | UserProperty.CardID:
                                        info.AuthenticationType = AuthenticationType.PasswordCardID;
                                        break;
                                    case UserProperty.Finger | UserProperty.Password | UserProperty.Card | UserProperty.Operation:
                                        info.AuthenticationType = AuthenticationType.FingerPasswordCardOperation;
                                        break;
                                }

                                prvList.Add(info);
                            }
                            else
                            {
                                prvResult = DeviceErrorType.ConnectionError;
                                SendMessage("Unexpected Data. Event Type: '" + eventType + "', Received: '" + param1.DataType + "'", MessageType.Error);
                            }

                            prvCommandCompletedEvent.Set();
                            prvExpectedCallback = CallbackEventType.None;
                        }
                        break;

                    default:
                        {
                            prvExpectedCallback = CallbackEventType.None;
                        }
                        break;
                }
            }
        }



        /// <summary>
        /// Turns one native access-log record into a TrafficLog, or returns null when the record is
        /// not authorized or lParam holds another data type. The traffic type comes from the
        /// configured mapping for the record's AuthMode; without a usable mapping, AuthMode 1 to 5
        /// map to built-in types and other values stay None.
        /// </summary>
        TrafficLog ToTrafficLog(CallbackEventType eventType, CallbackParam0 param0, int lParam)
        {
            CallbackParam1 param1 = (CallbackParam1)Marshal.PtrToStructure(new IntPtr(lParam), typeof(CallbackParam1));
            if (param1.DataType == CallbackDataType.AccessLog)
            {
                AccessLogData accessLogData = param1.AccessLogData;
                if (accessLogData.IsAuthorized && accessLogData.ErrorCode == AuthenticationError.Authorized)
                {


                    long userID = accessLogData.UserID;
                    DateTime dateTime = accessLogData.DateTime.ToDateTime();
                    TrafficType trafficType = TrafficType.None;
                    int trafficTypeCode = 0;
                    if (prvMappings != null)
                    {
                        // The first mapping whose device code equals AuthMode wins; a mapping to
                        // TrafficType.None counts as no mapping and lets the built-in codes below
                        // apply.
                        DeviceTrafficTypeMapping map = prvMappings.FirstOrDefault(n => n.DeviceTrafficTypeCode == accessLogData.AuthMode);
                        if (map != null)
                        {
                            trafficType = map.MappedTrafficType;
                            trafficTypeCode = map.MappedTrafficTypeCode;
                        }
                    }
                    // AuthMode 0, or 6 and above, with no mapping stays None; for example,
                    // AuthMode 3 with no mappings gives Enter.
                    if (trafficType == TrafficType.None && accessLogData.AuthMode < 6)
                    {
                        switch (accessLogData.AuthMode)
                        {
                            case 1:
                                trafficType = TrafficType.Exit;
                                break;
                            case 2:
                                trafficType = TrafficType.General;
                                break;
                            case 3:
                                trafficType = TrafficType.Enter;
                                break;
                            case 4:
                                trafficType = TrafficType.Vacation;
                                break;
                            case 5:
                                trafficType = TrafficType.Mission;
                                break;
                        }
                    }

                    AuthenticatedType authenticatedType = AuthenticatedType.NotSpecified;
                    // One-to-N and one-to-one fingerprint matches both count as Fingerprint; any
                    // native type not listed stays NotSpecified.
                    switch (accessLogData.AuthType)
                    {
                        case WinApi.AuthenticationType.OneToNFingerprint:
                        case WinApi.AuthenticationType.OneToOneFingerprint:
                            authenticatedType = AuthenticatedType.Fingerprint;
                            break;
                        case WinApi.AuthenticationType.CardAndFingerprint:
                            authenticatedType = AuthenticatedType.FingerprintAndCard;
                            break;
                        case WinApi.AuthenticationType.Card:
                            authenticatedType = AuthenticatedType.Card;
                            break;
                        case WinApi.AuthenticationType.Password:
                            authenticatedType = AuthenticatedType.Password;
                            break;
                    }
                    return new TrafficLog(userID, dateTime, trafficType, authenticatedType, accessLogData.RFID.Bytes, null, null, accessLogData.PictureData.Data, null, null, null, false, false, false);
                }
            }
            else
            {
                // prvResult is the running command's result field, so a record of an unexpected
                // data type also turns a pending command's result into ConnectionError.
                prvResult = DeviceErrorType.ConnectionError;
                SendMessage("Unexpected Data. Event Type: '" + eventType + "', Received: '" + param1.DataType + "'", MessageType.Error);
            }
            return null;
        }

        #endregion
    }
}
