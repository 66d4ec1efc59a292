/*
 * Connects card-reader terminals to the host through one shared UCSAPI server and routes the
 * server's callbacks to the matching reader instance. Connect registers an instance in a static
 * list and starts the server on its Port when the list is empty; the Disconnect that empties the
 * list stops the server. Callbacks find their instance by terminal ID, or by IP when a terminal
 * announces a connection. Terminals that announce before a matching instance is registered are
 * parked in a static ID-to-IP map, and Connect claims them later. A per-instance 15-second timer
 * drops the state back to Connecting when no traffic arrives, and card data is raised as an event
 * whose result is sent back to the terminal as its authorization answer.
 */
namespace Minolin.CreditManagement.Service.PlugIn.Reader.ACSeries {
    using Solmevel;
    using Solmevel.PlugInManagement;
    using ConnectionState = Solmevel.PlugInManagement.ConnectionState;
    using Solmevel.Threading;
    using Minolin.CreditManagement.Service.Plugin.Reader.ACSeries.Properties;
    using Minolin.Utility.Fingerprint.Union;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// AC Series !!
    /// </summary>
    [PlugIn("ACSeries")]
    public class ACSeries : PlugIn, IReaderPlugIn {

        #region Static Variable...
        /// <summary>
        /// Terminals that announced a connection but have no registered instance, keyed by terminal
        /// ID; Connect removes the entry whose IP matches its own, and Disconnect puts a connected
        /// instance's pair back.
        /// </summary>
        private static Dictionary<int, IPv4> DeviceIP = new Dictionary<int, IPv4>();
        /// <summary>
        /// Registered instances, shared by every instance and read from the callback thread;
        /// lookups and changes in the callback, Connect and Disconnect take DeviceLock.
        /// </summary>
        private static List<ACSeries> Devices = new List<ACSeries>();
        /// <summary>
        /// One STA thread shared by all instances, on which the server is started and stopped.
        /// </summary>
        private static Dispatcher Dispatcher = Dispatcher.Create(System.Threading.ApartmentState.STA, System.Threading.ThreadPriority.Normal);
        /// <summary>
        /// The static field keeps the delegate handed to the native ServerStart referenced, so it
        /// cannot be collected while the server may still call it.
        /// </summary>
        private static CallbackEventHandler CallBackEventHandler = new CallbackEventHandler(CallBackEvent);
        private static readonly object DeviceLock = new object();
        #endregion

        #region Private Variable...
        private IPv4 prvIP;
        /// <summary>
        /// Null until a connect message or a parked entry binds a terminal to this instance; most
        /// callback events find their instance through this value.
        /// </summary>
        private int? prvTerminalID;
        private ConnectionState prvConnectionState;
        /// <summary>
        /// Watchdog restarted to 15 seconds on connect and on most callback events; if it expires,
        /// the state falls back to Connecting.
        /// </summary>
        private System.Threading.Timer prvConnectTimer;
        #endregion

        #region Virtual Function...
        /// <summary>
        /// Entry point for every server event. It finds the instance, handles connect, close and
        /// card-data events, and treats the other listed events as keep-alive traffic. It returns
        /// zero for every event.
        /// </summary>
        private static UIntPtr CallBackEvent(uint terminalID, CallbackEventType eventType, IntPtr wparam, IntPtr lparam) {
            ACSeries Device;
            lock (DeviceLock) {
                // First lookup is by the bound terminal ID; for a connect message the ID is not
                // bound yet, so that case looks the instance up again by IP.
                Device = Devices.FirstOrDefault(n => n.prvTerminalID.HasValue && n.prvTerminalID.Value == (long)terminalID);
            }
            CallbackParam0 Param = default(CallbackParam0);
            // A null wparam is reported on the matched instance, but handling of the event still
            // continues.
            if (wparam != IntPtr.Zero) {
                Param = (CallbackParam0)Marshal.PtrToStructure(wparam, typeof(CallbackParam0));
            }
            else {
                if (Device != null) {
                    Device.SendMessage("Pointer Of WParam IS Null", MessageType.Error);
                }
            }
            switch (eventType) {
                case CallbackEventType.CT_MESSAGE: // When received network access application connection.
                    if (lparam != IntPtr.Zero) {
                        // lparam points at the four address bytes, which reach the IPv4
                        // constructor last byte first: bytes {4,3,2,1} are passed as (1,2,3,4).
                        byte[] ipAddress = new byte[sizeof(int)];
                        Marshal.Copy(lparam, ipAddress, 0, sizeof(int));
                        IPv4 ipv4 = new IPv4(ipAddress[3], ipAddress[2], ipAddress[1], ipAddress[0]);
                        lock (DeviceLock) {
                            Device = Devices.FirstOrDefault(n => n.prvIP == ipv4);
                        }
                        if (Device != null) {
                            // The watchdog is started before Connected is reported, so a silent
                            // terminal drops back to Connecting after 15 seconds.
                            Device.prvConnectTimer.Change(15000, Timeout.Infinite);
                            Device.OnConnectionState(ConnectionState.Connected);
                            // From here on, later events from this terminal find the instance by
                            // its ID.
                            Device.prvTerminalID = (int)terminalID;
                        }
                        else {
                            // No instance has this IP yet, so the pair is parked for a later
                            // Connect; a repeat announcement from the same ID overwrites the
                            // stored IP.
                            lock (DeviceLock) {
                                if (!DeviceIP.ContainsKey((int)terminalID)) {
                                    DeviceIP.Add((int)terminalID, ipv4);
                                }
                                else {
                                    DeviceIP[(int)terminalID] = ipv4;
                                }
                            }
                        }
                    }
                    break;
                case CallbackEventType.CT_CLOSE: // when network access application connection lost
                    if (Device != null) {
                        // Only the watchdog stops and the state goes to Connecting; the instance
                        // stays registered and keeps its ID, waiting for the terminal to announce
                        // again.
                        Device.prvConnectTimer.Change(Timeout.Infinite, Timeout.Infinite);
                        Device.OnConnectionState(ConnectionState.Connecting);
                    }
                    break;
                case CallbackEventType.CT_RCVDATA: // received data from terminal ( CardReader )
                    if (Device != null) {
                        if (lparam != IntPtr.Zero) {
                            // lparam carries the verify request; its RFID text and auth mode go
                            // into the event arguments, and subscribers set Result and Message on
                            // them.
                            VerifyInputData Data = (VerifyInputData)Marshal.PtrToStructure(lparam, typeof(VerifyInputData));
                            CardDrawnEventArgs eventArg = new CardDrawnEventArgs(Data.CardData.RFID.GetString(), (int)Data.CardData.AuthMode);
                            Device.CardDrown(eventArg);
                            AuthenticationResult authResult = new AuthenticationResult();
                            DateTimeInfo dtAuth = new DateTimeInfo();
                            // The authorization time comes from the local clock, with each part
                            // narrowed to the width of its struct field.
                            DateTime rightNow = DateTime.Now;
                            dtAuth.Hour = (byte)rightNow.Hour;
                            dtAuth.Min = (byte)rightNow.Minute;
                            dtAuth.Month = (byte)rightNow.Month;
                            dtAuth.Sec = (byte)rightNow.Second;
                            dtAuth.Year = (ushort)rightNow.Year;
                            dtAuth.Day = (byte)rightNow.Day;
                            authResult.AuthorizedTime = dtAuth;
                            authResult.ErrorCode = UnisError.RET_SUCCESS;
                            // Whether the terminal grants access depends only on the Result left
                            // by the event handlers; user ID 0 and the normal-user property are
                            // sent every time.
                            authResult.IsAuthorized = eventArg.Result;
                            authResult.Property = UserProperty.Normal_User;
                            authResult.UserID = 0;
                            UCSAPI.SendAuthResultToTerminal((uint)Device.prvTerminalID, ref authResult);
                            // A non-empty message from a handler is pushed to the terminal as a
                            // private message after the authorization result.
                            if (!string.IsNullOrEmpty(eventArg.Message)) {
                                PrivateMessage privateMessage = new PrivateMessage();
                                privateMessage.SetMessage(eventArg.Message, 1256);
                                UnisError Error = UCSAPI.SendPrivateMessageToTerminal(1, (uint)Device.prvTerminalID, 0, ref privateMessage);
                            }
                        }
                    }
                    break;
                case CallbackEventType.CT_DOOR_CONFIRM_SWITCH:
                case CallbackEventType.CT_VERIFY:
                case CallbackEventType.CT_3PF_SENSOR:
                case CallbackEventType.CT_GET_QUE_COUNT:
                case CallbackEventType.CT_MSG_ALIVE:
                case CallbackEventType.CT_OPTION:
                case CallbackEventType.CT_DOOR_SENSOR:
                case CallbackEventType.CT_DOOR_SWITCH:
                case CallbackEventType.CT_AUTO_SN:
                case CallbackEventType.CT_GET_TERMINAL_IP:
                case CallbackEventType.CT_RCVFDATA:
                case CallbackEventType.CT_SENDDATA_RESULT:
                case CallbackEventType.CT_TELNET_RDDATA:
                case CallbackEventType.CT_TELNET_CONN_RESPONST:
                    // These events only count as traffic: they push the 15-second deadline
                    // forward. Event types not listed are ignored.
                    if (Device != null) {
                        Device.prvConnectTimer.Change(15000, Timeout.Infinite); // Change And Save Time in 15 second Other Send Alive
                    }
                    break;
            }
            return UIntPtr.Zero;
        }
        #endregion

        #region Constructor And Destructor...
        public ACSeries() {
            // The timer is created stopped and starts counting only once a connection is seen.
            prvConnectTimer = new Timer(TimerCallbackConnection);
            prvConnectTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }
        #endregion

        #region IReaderPlugIn Implements...
        public event CardDrownEventHandler OnCardDrown;
        public int DeviceID {
            get;
            set;
        }
        public int Port {
            get;
            set;
        }
        public string IPAddress {
            get {
                return (this.prvIP.ToString());
            }
            set {
                this.prvIP = IPv4.Parse(value);
            }
        }
        /// <summary>
        /// Returns an empty list.
        /// </summary>
        public List<SupportedType> GetSupportedTypes() {
            List<SupportedType> SupportedTypes = new List<SupportedType>();
            return (SupportedTypes);
        }
        #endregion

        #region IRemoteDevicePlugin Implements...
        /// <summary>
        /// Starts the shared server on the dispatcher thread when no instance is registered. A
        /// failure is only reported, and registration still goes ahead. If a parked terminal has
        /// this IP, the instance takes its ID, reports Connected and starts the watchdog. Otherwise
        /// it registers once and waits for the connect message.
        /// </summary>
        public void Connect() {
            if (Devices.Count == 0) {
                UnisError result = UnisError.RET_SUCCESS;
                Dispatcher.Invoke(new Action(delegate { InitFlag flag = new InitFlag(); result = UCSAPI.ServerStart(200, (uint)this.Port, ref flag, CallBackEventHandler); }));
                if (result != UnisError.RET_SUCCESS) {
                    SendMessage(string.Format("Create Server Is Fail OnPort: {0} Error Back : {1}", this.Port, result.ToString()), MessageType.Error);
                }
            }
            lock (DeviceLock) {
                if (DeviceIP.Any(n => n.Value == this.prvIP)) {
                    KeyValuePair<int, IPv4> deviceIP = DeviceIP.First(n => n.Value == this.prvIP);
                    DeviceIP.Remove(deviceIP.Key);
                    this.prvTerminalID = deviceIP.Key;
                    Devices.Add(this);
                    OnConnectionState(ConnectionState.Connected);
                    this.prvConnectTimer.Change(15000, Timeout.Infinite); // Change And Save Time in 15 second Other Send Alive
                }
                else if (!Devices.Any(n => n == this)) {
                    Devices.Add(this);
                }
            }
        }
        public ConnectionState ConnectionState {
            get {
                return (this.prvConnectionState);
            }
        }
        public event ConnectionStateChangedEventHandler ConnectionStateChanged;
        /// <summary>
        /// A connected instance returns its ID and IP to the parked map, so a later Connect can
        /// resume without waiting for the terminal to announce again. It then unregisters, stops
        /// the watchdog and reports Disconnected.
        /// </summary>
        public void Disconnect() {
            lock (DeviceLock) {
                if (Devices.Any(n => n == this)) {
                    if (this.ConnectionState == ConnectionState.Connected) {
                        DeviceIP.Add(this.prvTerminalID.Value, this.prvIP);
                    }
                    Devices.Remove(this);
                    this.prvConnectTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    OnConnectionState(ConnectionState.Disconnected);
                }
            }
            // The shared server is stopped only when no instance is left registered.
            if (Devices.Count == 0) {
                UnisError result = UnisError.RET_SUCCESS;
                Dispatcher.Invoke(new Action(() => result = UCSAPI.ServerStop()));
                if (result != UnisError.RET_SUCCESS) {
                    SendMessage(string.Format(" Stop Server Is Fail OnPort: {0} Error Back : {1}", this.Port, result.ToString()), MessageType.Error);
                }
            }

        }
        #endregion

        #region Public Function...
        /// <summary>
        /// If any row's IPAddress parses equal to this instance's IP and its Port equals this Port,
        /// both fields are marked NotValid, giving two results. An empty table or no match gives an
        /// empty list.
        /// </summary>
        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults) {
            checkResults = new List<ParameterCheckResult>();
            if (parameterValues.Rows.Cast<DataRow>().Any(n => {
                var ipv4 = IPv4.Parse((string)n["IPAddress"]);
                return (ipv4 == this.prvIP && Convert.ToInt32(n["Port"]) == this.Port);
            })) {
                checkResults.Add(new ParameterCheckResult(CheckResult.NotValid, "IPAddress"));
                checkResults.Add(new ParameterCheckResult(CheckResult.NotValid, "Port"));
            }
        }
        #endregion

        #region Private Function...
        /// <summary>
        /// The state is stored before the event is raised. The event runs on the calling thread,
        /// which may be the server callback, the timer or the Connect caller.
        /// </summary>
        private void OnConnectionState(ConnectionState connectionState) {
            prvConnectionState = connectionState;
            if (ConnectionStateChanged != null) {
                ConnectionStateChanged(this, new ConnectionStateChangedEventArgs(this.prvConnectionState));
            }
        }
        private void CardDrown(CardDrawnEventArgs arg) {
            if (OnCardDrown != null) {
                OnCardDrown(this, arg);
            }
        }
        /// <summary>
        /// Runs when the watchdog expires. It changes only the state; the terminal ID and
        /// registration are kept, so later traffic still reaches this instance.
        /// </summary>
        private void TimerCallbackConnection(object value) {
            this.OnConnectionState(ConnectionState.Connecting);
        }
        #endregion

        #region Properties...
        public override string UniqueKey {
            get {
                // Joins IP and port with a colon, so two readers at the same address on different
                // ports get different keys.
                return (this.IPAddress.Trim() + ":" + this.Port);
            }
        }
        public override string Description {
            get {
                return ("Card Reader AC Series");
            }
        }
        public override string PlugInKey {
            get {
                return ("ACSeries");
            }
        }
        public override Version Version {
            get {
                return (new Version(1, 0, 0, 0));
            }
        }
        #endregion

        #region Destructor And Disposable...
        /// <summary>
        /// Only the timer is released. The instance stays registered and the shared server is not
        /// stopped here.
        /// </summary>
        public override void Dispose() {
            if (prvConnectTimer != null) {
                prvConnectTimer.Dispose();
                prvConnectTimer = null;
            }
        }
        #endregion
    }
}
