/*
 * Connects several terminals to the host through one shared, callback-driven server. The first
 * Connect starts the server with UCSAPI.ServerStart, each instance joins the static Devices list,
 * and the last Disconnect stops the server. The static CallBackEvent receives every terminal event
 * and finds the instance by terminal ID or, on a CT_MESSAGE, by the IPv4 address in lparam; it
 * then updates connection state, passes on real-time punches and wakes a DoWork call waiting for
 * that answer. User writes and deletes go through DoWork, one request per instance at a time.
 * MarkTraffic stores the next log index so that GetNewTraffics resumes after the last saved punch.
 */
using Solmevel;
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.Utility.Fingerprint.Union;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using ConnectionState = Solmevel.PlugInManagement.ConnectionState;

namespace Minolin.DeviceConsole.PlugIn.AC
{
    /// <summary>
    /// Base of the Virdi UNION terminals. All of them share one UNION server, started on the Port
    /// of the first one connected; a terminal announces itself to the server with its address, and
    /// the plug-in with that IPAddress takes its terminal ID. Users are written and deleted through
    /// DoWork, which waits for the terminal's answer; punches come as real-time logs or are read
    /// from the terminal's log from the last marked one on. Each model states its identification
    /// modes and how they map to the terminal's AuthType.
    /// </summary>
    [PlugInParameter("CheckPeriod", typeof(byte), DefaultValue = "30")]
    [PlugInParameter("Timeout", typeof(ushort), DefaultValue = "30")]
    public abstract class ACSeries : ServerDevicePlugIn
    {
        /// <summary>
        /// Storage key for the index of the first log the host has not yet saved; an absent value
        /// reads as "0", so reading starts at the beginning of the log.
        /// </summary>
        private const string NextLogIndexKey = "NextLogIndex";
        /// <summary>
        /// Guards Devices, WaitingTerminals and server start and stop, which all instances share
        /// and which both Connect/Disconnect and the native callback touch.
        /// </summary>
        private static readonly object ServerLock = new object();
        /// <summary>
        /// Instances in Connect order; the list is empty only when the server is not running, and
        /// CallBackEvent searches it to route each event.
        /// </summary>
        private static readonly List<ACSeries> Devices = new List<ACSeries>();
        /// <summary>Terminals that announced themselves before a plug-in with their address connected.</summary>
        private static readonly Dictionary<uint, IPv4> WaitingTerminals = new Dictionary<uint, IPv4>();
        /// <summary>
        /// The static field keeps the delegate passed to ServerStart reachable while native code
        /// may still call it; an inline delegate could be garbage collected.
        /// </summary>
        private static readonly CallbackEventHandler CallBackEventHandler = CallBackEvent;

        /// <summary>
        /// Held for the whole of DoWork, so prvAwaitedAnswer and prvAnswer always belong to the
        /// single request in flight.
        /// </summary>
        private readonly object prvWorkLock = new object();
        /// <summary>
        /// Set by the callback when the awaited answer arrives; any other event calls ResetTimeout
        /// on it instead.
        /// </summary>
        private readonly ResetTimeoutEventWaitHandle prvAnswerHandle = new ResetTimeoutEventWaitHandle(false, EventResetMode.ManualReset);
        /// <summary>
        /// Event kind DoWork waits for, or null when no request is pending; the callback compares
        /// each incoming event type with it.
        /// </summary>
        private CallbackEventType? prvAwaitedAnswer;
        /// <summary>
        /// Written by the callback from the event's param before it sets the handle, and read by
        /// DoWork after the wait returns.
        /// </summary>
        private UnisError prvAnswer;
        /// <summary>
        /// Per-employee problems found while building user data, such as an over-long password;
        /// always accessed under its own lock and kept until CleanError.
        /// </summary>
        private readonly List<PlugInError> prvErrors = new List<PlugInError>();

        /// <summary>
        /// Fixed client ID passed to every UCSAPI terminal call.
        /// </summary>
        protected int ClientID { get { return 1; } }
        /// <summary>
        /// Stays 0 until the callback sees a CT_MESSAGE from this instance's IPAddress, or until
        /// Connect takes the ID from WaitingTerminals.
        /// </summary>
        protected uint TerminalID { get; private set; }

        /// <summary>
        /// ToEmployee sets this template format on UCBioApi before converting the templates it
        /// reads.
        /// </summary>
        internal virtual TemplateFormat TemplateFormat { get { return TemplateFormat.UNION_400; } }

        /// <summary>
        /// Maps a host mode to the terminal AuthType; SetEmployee uses it for inclusive employees,
        /// and ConvertAuthType runs it backwards.
        /// </summary>
        protected abstract AuthType ConvertIdentificationMode(IdentificationMode typeID, out UserProperty userProperty);

        /// <summary>
        /// Reads a terminal AuthType back as the first offered mode that converts to it, else None.
        /// Models with modes that share an AuthType override it.
        /// </summary>
        protected virtual IdentificationMode ConvertAuthType(AuthType typeID, UserProperty? property = null, bool haveID = false, IdentificationExist exist = IdentificationExist.None)
        {
            // Modes are tried in the order the model lists them, so when two modes map to one
            // AuthType the earlier one wins; AuthType.None never matches and yields None.
            GetSupportedIdentificationMode(out List<IdentificationMode> modes);
            // The cast to a nullable lets FirstOrDefault return null for "no match" instead of the
            // enum's default value.
            return modes.Where(n => typeID != AuthType.None && ConvertIdentificationMode(n, out UserProperty p) == typeID).Select(n => (IdentificationMode?)n).FirstOrDefault() ?? IdentificationMode.None;
        }

        /// <summary>The card number as the terminal keeps it.</summary>
        internal virtual byte[] ProcessCard(byte[] card)
        {
            // SetEmployee passes each card through here before copying it to unmanaged memory.
            return card;
        }

        /// <summary>A model that keeps faces, walk-through data or irises gives them back here.</summary>
        protected virtual byte[] GetFace(UserAuthData? authData, out uint ID)
        {
            // ID 0 and a null result make ToEmployee add no face info and pass no face ID to
            // ConvertAuthType.
            ID = 0;
            return null;
        }

        protected virtual byte[] GetWalkThroue(UserAuthData? authData, out uint ID)
        {
            // Same convention as GetFace: null skips the walk-through info and ID 0 counts as
            // absent.
            ID = 0;
            return null;
        }

        protected virtual byte[] GetIris(UserAuthData? authData)
        {
            // A null result makes ToEmployee add no iris info.
            return null;
        }

        /// <summary>
        /// Sends one request to the terminal and waits for its answer of the given kind. Any other
        /// event from the terminal meanwhile shows it is alive and restarts the timeout.
        /// </summary>
        protected Result DoWork(Func<UnisError> work, CallbackEventType answer)
        {
            lock (prvWorkLock)
            {
                // Clears any signal left from an earlier answer, so this wait cannot end at once.
                prvAnswerHandle.Reset();
                // Set before work() runs, because the terminal may answer before work returns; set
                // afterwards, the answer could be missed and the call would wait out the timeout.
                prvAwaitedAnswer = answer;
                prvAnswerHandle.ResetTimeout();
                try
                {
                    // When sending itself fails, no answer is coming, so the method returns
                    // without waiting.
                    if (work() != UnisError.RET_SUCCESS)
                        return Result.ConnectionError;
                    // Timeout is in seconds with a default of 30, so the wait is 30 × 1000 = 30000
                    // ms; other events from the terminal may extend it through ResetTimeout.
                    if (!prvAnswerHandle.WaitOne(Convert.ToInt32(GetValue("Timeout") ?? 30) * 1000))
                        return Result.Timeout;
                    // The callback wrote prvAnswer before it called Set, so the value belongs to
                    // this request.
                    return ToResult(prvAnswer);
                }
                finally
                {
                    // Cleared in finally, so an answer that arrives after a timeout or failure is
                    // not taken for a later request.
                    prvAwaitedAnswer = null;
                }
            }
        }

        /// <summary>
        /// Only these three codes have their own Result; every other code becomes Failed.
        /// </summary>
        private static Result ToResult(UnisError error)
        {
            switch (error)
            {
                case UnisError.RET_SUCCESS:
                    return Result.Succeed;
                case UnisError.RET_USER_EXIST:
                    return Result.AlreadyExist;
                case UnisError.RET_USER_NOT_FOUND:
                    return Result.NotFoundOrRemoved;
                default:
                    return Result.Failed;
            }
        }

        /// <summary>
        /// Invoked by native code for every terminal on the server, so all shared lists are read
        /// under ServerLock.
        /// </summary>
        private static UIntPtr CallBackEvent(uint terminalID, CallbackEventType eventType, IntPtr wparam, IntPtr lparam)
        {
            ACSeries device;
            lock (ServerLock)
            {
                // Matches only connected instances, so an ordinary event from a terminal whose
                // instance is still Connecting finds no device.
                device = Devices.FirstOrDefault(n => n.ConnectionState == ConnectionState.Connected && n.TerminalID == terminalID);
                // For a CT_MESSAGE, lparam points to the terminal's address as four bytes.
                if (eventType == CallbackEventType.CT_MESSAGE && lparam != IntPtr.Zero)
                {
                    var address = new byte[sizeof(int)];
                    Marshal.Copy(lparam, address, 0, sizeof(int));
                    var ip = new IPv4(address[3], address[2], address[1], address[0]);
                    // The address search ignores connection state, which is how a Connecting
                    // instance learns its terminal ID.
                    device = Devices.FirstOrDefault(n => n.IP == ip);
                    // No instance has this address yet, so the terminal is parked until a Connect
                    // with that IPAddress takes it.
                    if (device == null)
                        WaitingTerminals[terminalID] = ip;
                    else
                        device.TerminalID = terminalID;
                }
            }
            // Events from terminals that belong to no instance are ignored.
            if (device == null)
                return UIntPtr.Zero;

            // A null wparam leaves the default struct, so Param is its default value.
            var param = wparam == IntPtr.Zero ? default(CallbackParam0) : (CallbackParam0)Marshal.PtrToStructure(wparam, typeof(CallbackParam0));
            switch (eventType)
            {
                case CallbackEventType.CT_MESSAGE:
                    // Also brings the instance back after a CT_CLOSE.
                    device.OnConnectionState(ConnectionState.Connected);
                    break;
                case CallbackEventType.CT_CLOSE:
                    // A closed terminal sends its instance back to Connecting, not Disconnected;
                    // the instance stays in Devices and waits for the next CT_MESSAGE.
                    device.OnConnectionState(ConnectionState.Connecting);
                    break;
                case CallbackEventType.RealTimeAccessLog:
                    // Real-time punches are passed on only when RealTimeTraffic is set.
                    if (device.RealTimeTraffic && lparam != IntPtr.Zero)
                        device.OnLog((AccessLog)Marshal.PtrToStructure(lparam, typeof(AccessLog)), true);
                    break;
            }
            // Checked after the state handling, so one event can both change state and answer a
            // request; with no request pending the comparison with null fails and only the timeout
            // is reset.
            if (device.prvAwaitedAnswer == eventType)
            {
                device.prvAnswer = (UnisError)param.Param;
                device.prvAnswerHandle.Set();
            }
            else
                device.prvAnswerHandle.ResetTimeout();
            return UIntPtr.Zero;
        }

        /// <summary>
        /// Null when IPAddress is unset or holds another type.
        /// </summary>
        private IPv4? IP
        {
            get { return GetValue("IPAddress") as IPv4?; }
        }

        public override void Connect()
        {
            lock (ServerLock)
            {
                // A second Connect on an instance already in Devices does nothing.
                if (Devices.Contains(this))
                    return;
                // Only the first instance starts the server, on its own Port; later instances
                // share it whatever their Port is. A start failure is only reported: the instance
                // is still added and stays Connecting.
                if (Devices.Count == 0)
                {
                    var flag = new InitFlag();
                    var result = UCSAPI.ServerStart(200, Convert.ToUInt32(GetValue("Port")), ref flag, CallBackEventHandler);
                    if (result != UnisError.RET_SUCCESS)
                        SendMessage(string.Format("Starting the server on port {0} failed: {1}", GetValue("Port"), result), MessageType.Error);
                }
                Devices.Add(this);
                OnConnectionState(ConnectionState.Connecting);
                // A terminal that announced itself earlier is taken from the parked list, so no
                // new CT_MESSAGE is needed; the nullable cast tells "none" apart from terminal ID
                // 0.
                var waiting = WaitingTerminals.Where(n => n.Value == IP).Select(n => (uint?)n.Key).FirstOrDefault();
                if (waiting.HasValue)
                {
                    WaitingTerminals.Remove(waiting.Value);
                    TerminalID = waiting.Value;
                    OnConnectionState(ConnectionState.Connected);
                }
            }
            // The timer starts outside the lock.
            StartTimer();
        }

        public override void Disconnect()
        {
            lock (ServerLock)
            {
                // An instance not in Devices returns at once, so a second Disconnect, including
                // the one in Dispose, does nothing.
                if (!Devices.Remove(this))
                    return;
                // Stops this instance's timer before its state changes.
                SetTimer(Timeout.Infinite);
                // The terminal stays on line to the server; a later Connect takes it again.
                if (ConnectionState == ConnectionState.Connected && IP.HasValue)
                    WaitingTerminals[TerminalID] = IP.Value;
                OnConnectionState(ConnectionState.Disconnected);
                // The last instance out clears the parked terminals and stops the server; the next
                // Connect starts it again.
                if (Devices.Count == 0)
                {
                    WaitingTerminals.Clear();
                    UCSAPI.ServerStop();
                }
            }
        }

        public override Result SetEmployee(bool overwrite, Employee employee)
        {
            if (ConnectionState != ConnectionState.Connected)
                return Result.NotConnected;
            var userData = new UserData();
            var authData = new UserAuthData();
            // Gathers one flag for each credential actually written, plus Administrator.
            UserProperty property = 0;
            // Unmanaged buffers live until the scope ends, which comes after DoWork returns, so
            // they stay valid for the whole native call.
            using (var scope = UnmanegedMemoryScope.Begin())
            {
                foreach (var identification in employee.IdentificationInfos)
                {
                    // Types not listed here, such as Face, are not written.
                    switch (identification.IdentificationType)
                    {
                        case DeviceIdentificationType.Password:
                            {
                                // The terminal keeps at most 8 password digits: a longer one is left
                                // out and reported through GetError.
                                if (identification.IdentificationData.Length > 8)
                                {
                                    // The break leaves only the switch, so the password is dropped
                                    // but the rest of the user is still written.
                                    lock (prvErrors)
                                        prvErrors.Add(new VirdiPlugInError(employee.EmployeeCode, null, (int)Errors.PasswordToBig));
                                    break;
                                }
                                var password = new UnmanagedData();
                                password.SetBytes(identification.IdentificationData, scope);
                                authData.SetPassword(password, scope);
                                property |= UserProperty.Password;
                                break;
                            }
                        case DeviceIdentificationType.Card:
                            {
                                // The binary blob can hold several cards; each one goes through
                                // ProcessCard into its own unmanaged buffer.
                                var cards = identification.IdentificationData.ConvertCardsFromBinaryBytes().Select(n =>
                                {
                                    var card = new UnmanagedData();
                                    card.SetBytes(ProcessCard(n), scope);
                                    return card;
                                }).ToArray();
                                var cardData = new CardData();
                                cardData.SetCardIDs(cards, scope);
                                authData.SetCardIDs(cardData, scope);
                                property |= UserProperty.Card;
                                break;
                            }
                        case DeviceIdentificationType.Fingerprint:
                        case DeviceIdentificationType.VirdiCompatible:
                        case DeviceIdentificationType.Union_Gen3:
                        case DeviceIdentificationType.Union_Gen4:
                            {
                                var finger = new FingerData();
                                finger.DuressFinger = new byte[10];
                                finger.SecurityLevel = SecurityLevel.Normal;
                                // All four fingerprint types take this path: the host template is
                                // converted to the UCBioApi export form before it is set.
                                finger.SetExportData(UCBioApi.ConvertToExportData(identification.IdentificationData, scope), scope);
                                authData.SetFingerData(finger, scope);
                                property |= UserProperty.Fingerprint;
                                break;
                            }
                    }
                }
                var name = new UnmanagedData();
                // A null name is written as empty; the name is encoded with code page 1256 and cut
                // to its first 16 bytes.
                var nameBytes = Encoding.GetEncoding(1256).GetBytes(employee.FullName ?? string.Empty);
                name.SetBytes(nameBytes.Take(16).ToArray(), scope);
                userData.UserInfo.SetUserName(name, scope);
                if (employee.IsAdmin)
                    property |= UserProperty.Administrator;
                userData.UserInfo.UserID = (uint)employee.EmployeeCode;
                // A non-inclusive employee gets AuthType.None, which the read methods turn back
                // into Inclusive = false.
                userData.UserInfo.AuthType = employee.Inclusive ? ConvertIdentificationMode(employee.IdentificationType, out UserProperty modeProperty) : AuthType.None;
                userData.UserInfo.Property = property;
                userData.SetAuthData(authData, scope);
                // The write counts as done only when the terminal's User event arrives with its
                // result.
                return DoWork(() => UCSAPI.AddUserToTerminal(ClientID, TerminalID, overwrite, ref userData), CallbackEventType.User);
            }
        }

        public override Result SetEmployee(bool overwrite, List<Employee> employee)
        {
            // Stops at the first result other than Succeed; users written before it stay on the
            // terminal.
            foreach (var item in employee)
            {
                var result = SetEmployee(overwrite, item);
                if (result != Result.Succeed)
                    return result;
            }
            return Result.Succeed;
        }

        /// <summary>A null code deletes every user on the terminal.</summary>
        public override Result DeleteEmployee(long? employeeCode)
        {
            if (ConnectionState != ConnectionState.Connected)
                return Result.NotConnected;
            if (employeeCode.HasValue)
                return DoWork(() => UCSAPI.DeleteUserFromTerminal(ClientID, TerminalID, (uint)employeeCode.Value), CallbackEventType.DeleteUser);
            // Deleting all reads the user list and deletes each user in turn through the
            // single-code path.
            if (UCSAPI.GetUserInfoListFromTerminal(ClientID, TerminalID, out UserInfo[] users) != UnisError.RET_SUCCESS)
                return Result.ConnectionError;
            return DeleteEmployee(users.Select(n => (long)n.UserID).ToList());
        }

        public override Result DeleteEmployee(List<long> employeeCodes)
        {
            // A code missing on the terminal gives NotFoundOrRemoved and also stops the loop.
            foreach (var code in employeeCodes)
            {
                var result = DeleteEmployee(code);
                if (result != Result.Succeed)
                    return result;
            }
            return Result.Succeed;
        }

        public override Result GetEmployeeSummaryInformations(Action<Employee> employeeReadyCallback, bool moreDetail)
        {
            if (ConnectionState != ConnectionState.Connected)
                return Result.NotConnected;
            if (UCSAPI.GetUserInfoListFromTerminal(ClientID, TerminalID, out UserInfo[] users) != UnisError.RET_SUCCESS)
                return Result.ConnectionError;
            // With moreDetail each user is read in full through GetEmployees, whose callback here
            // always returns true, so no user is skipped by stopping.
            if (moreDetail)
                return GetEmployees(users.Select(n => (long)n.UserID).ToList(), n => { employeeReadyCallback(n); return true; });
            // The summary carries no credentials: the mode comes only from AuthType and Property.
            foreach (var user in users)
                employeeReadyCallback(new Employee
                {
                    EmployeeCode = user.UserID,
                    FullName = GetName(user),
                    IsAdmin = user.Property.HasFlag(UserProperty.Administrator),
                    IdentificationType = ConvertAuthType(user.AuthType, user.Property),
                    IdentificationInfos = new List<IdentificationInfo>(),
                    Inclusive = user.AuthType != AuthType.None,
                });
            return Result.Succeed;
        }

        /// <summary>Reads each user with its credentials; the callback returns false to stop.</summary>
        public override Result GetEmployees(List<long> employeeCodes, Func<Employee, bool> employeeReadyCallback)
        {
            if (ConnectionState != ConnectionState.Connected)
                return Result.NotConnected;
            foreach (var code in employeeCodes)
            {
                // Reads directly without DoWork. A user missing on the terminal is skipped; any
                // other error ends the read through ToResult.
                var error = UCSAPI.GetUserDataFromTerminal(ClientID, TerminalID, (uint)code, out UserData data);
                if (error == UnisError.RET_USER_NOT_FOUND)
                    continue;
                if (error != UnisError.RET_SUCCESS)
                    return ToResult(error);
                // Stopping through the callback still returns Succeed.
                if (!employeeReadyCallback(ToEmployee(data)))
                    break;
            }
            return Result.Succeed;
        }

        /// <summary>
        /// Each credential found adds one IdentificationInfo and one IdentificationExist flag,
        /// which overrides of ConvertAuthType receive.
        /// </summary>
        private Employee ToEmployee(UserData data)
        {
            var authData = data.GetAuthData();
            var infos = new List<IdentificationInfo>();
            var exist = IdentificationExist.None;
            var password = authData?.GetPassword()?.GetBytes();
            if (password != null)
            {
                infos.Add(new IdentificationInfo { IdentificationType = DeviceIdentificationType.Password, IdentificationData = password });
                exist |= IdentificationExist.Password;
            }
            var cards = authData?.GetCardIDs()?.GetCardIDs();
            if (cards != null && cards.Length > 0)
            {
                infos.Add(new IdentificationInfo { IdentificationType = DeviceIdentificationType.Card, IdentificationData = CommonUtility.ConvertCardsToBinary(cards.Select(n => n.GetBytes())) });
                exist |= IdentificationExist.Card;
            }
            var fingers = authData?.GetFingerData()?.GetExportData();
            if (fingers != null)
            {
                // Fingerprints get the first fingerprint-style type the model lists as supported,
                // or the enum's default when it lists none.
                GetSupportedIdentificationTypes(out List<DeviceIdentificationType> types);
                var fingerprintData = new FingerprintData();
                fingerprintData.Fingers.AddRange(fingers.GetFingerInfo());
                using (var api = new UCBioApi())
                {
                    // The format must be set before ConvertToArray runs.
                    api.SetTemplateFormat(TemplateFormat);
                    infos.Add(new IdentificationInfo
                    {
                        IdentificationType = types.FirstOrDefault(n => n == DeviceIdentificationType.Fingerprint || n == DeviceIdentificationType.VirdiCompatible || n == DeviceIdentificationType.Union_Gen3 || n == DeviceIdentificationType.Union_Gen4),
                        IdentificationData = api.ConvertToArray(fingerprintData, data.UserInfo.UserID)
                    });
                }
                exist |= IdentificationExist.Fingerprint;
            }
            var face = GetFace(authData, out uint faceID);
            if (face != null)
            {
                infos.Add(new IdentificationInfo { IdentificationType = DeviceIdentificationType.Face, IdentificationData = face });
                exist |= IdentificationExist.Face;
            }
            var walkThrough = GetWalkThroue(authData, out uint walkThroughID);
            if (walkThrough != null)
            {
                infos.Add(new IdentificationInfo { IdentificationType = DeviceIdentificationType.VirdiWalkThroue, IdentificationData = walkThrough });
                exist |= IdentificationExist.WalkThroue;
            }
            var iris = GetIris(authData);
            if (iris != null)
            {
                infos.Add(new IdentificationInfo { IdentificationType = DeviceIdentificationType.Iris, IdentificationData = iris });
                exist |= IdentificationExist.Iris;
            }
            // A nonzero face or walk-through ID is passed on as haveID.
            return new Employee
            {
                EmployeeCode = data.UserInfo.UserID,
                FullName = GetName(data.UserInfo),
                IsAdmin = data.UserInfo.Property.HasFlag(UserProperty.Administrator),
                IdentificationType = ConvertAuthType(data.UserInfo.AuthType, data.UserInfo.Property, faceID != 0 || walkThroughID != 0, exist),
                IdentificationInfos = infos,
                ImageData = data.GetPictureData()?.GetData(),
                Inclusive = data.UserInfo.AuthType != AuthType.None,
            };
        }

        /// <summary>
        /// No name bytes give a null name; decoding uses the same code page 1256 that SetEmployee
        /// writes with.
        /// </summary>
        private static string GetName(UserInfo user)
        {
            var name = user.GetUserName().GetBytes();
            return name == null ? null : Encoding.GetEncoding(1256).GetString(name);
        }

        /// <summary>
        /// The time is rebuilt to whole seconds, user 0 becomes a null employee code, and log.Index
        /// becomes the mark that MarkTraffic receives later.
        /// </summary>
        private void OnLog(AccessLog log, bool isRealTime)
        {
            var time = log.DateTime;
            OnTrafficReceived(new TrafficAvailableEventArgs(this, null, null, new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Min, time.Sec),
                log.UserID == 0 ? (long?)null : log.UserID, TrafficType.General, 0, null, ConvertAuthType(log.AuthMode), log.IsAuthorized, isRealTime, log.Index));
        }

        /// <summary>
        /// Every log from fromIndex on is fetched and then filtered in memory.
        /// </summary>
        private Result ReadLogs(uint fromIndex, Func<AccessLog, bool> filter)
        {
            if (ConnectionState != ConnectionState.Connected)
                return Result.NotConnected;
            if (UCSAPI.GetAccessLogFromTerminal(ClientID, TerminalID, fromIndex, out AccessLog[] logs) != UnisError.RET_SUCCESS)
                return Result.ConnectionError;
            foreach (var log in logs.Where(filter))
                OnLog(log, false);
            // The end of the batch.
            OnTrafficReceived(null);
            return Result.Succeed;
        }

        /// <summary>The punches after the last one the host marked as saved.</summary>
        public override Result GetNewTraffics()
        {
            // Starts at the stored index, or at 0 before anything was marked.
            return ReadLogs(Convert.ToUInt32(LoadValue(NextLogIndexKey) ?? "0"), n => true);
        }

        public override Result GetTraffics(DateTime? from, DateTime? to, LogType? type)
        {
            // Reads the whole log from index 0; both bounds are inclusive, so with to = 17:00 a
            // punch at 17:00:00 is kept and an unset bound is open.
            return ReadLogs(0, n =>
            {
                var time = new DateTime(n.DateTime.Year, n.DateTime.Month, n.DateTime.Day, n.DateTime.Hour, n.DateTime.Min, n.DateTime.Sec);
                return (!from.HasValue || time >= from.Value) && (!to.HasValue || time <= to.Value);
            });
        }

        /// <summary>The host has saved the punch: the next read of new punches starts after it.</summary>
        public override void MarkTraffic(object mark, IProgressReport progressReport)
        {
            // The index only moves forward: with 10 stored, marking index 7 gives 8 and nothing is
            // saved, while marking 12 saves 13.
            var next = (uint)mark + 1;
            if (next > Convert.ToUInt32(LoadValue(NextLogIndexKey) ?? "0"))
                SaveValue(NextLogIndexKey, next.ToString());
        }

        public override Result DisplayMessage(string message)
        {
            var privateMessage = new PrivateMessage();
            // The message text is encoded with code page 1256.
            privateMessage.SetMessage(message, 1256);
            return UCSAPI.SendPrivateMessageToTerminal(ClientID, TerminalID, 0, ref privateMessage) == UnisError.RET_SUCCESS ? Result.Succeed : Result.ConnectionError;
        }

        public override Result GetDeviceInfo(out DeviceInfo deviceInfo)
        {
            deviceInfo = null;
            if (ConnectionState != ConnectionState.Connected)
                return Result.NotConnected;
            // Both lists are read in full only to count them.
            if (UCSAPI.GetUserInfoListFromTerminal(ClientID, TerminalID, out UserInfo[] users) != UnisError.RET_SUCCESS
                || UCSAPI.GetAccessLogFromTerminal(ClientID, TerminalID, 0, out AccessLog[] logs) != UnisError.RET_SUCCESS)
                return Result.ConnectionError;
            // NewTrafficCount caps the stored index at the log length, so it never goes negative:
            // 50 logs with 40 stored give 10, and with 60 stored give 0.
            deviceInfo = new DeviceInfo
            {
                UserCount = users.Length,
                TrafficCount = logs.Length,
                NewTrafficCount = logs.Length - (int)Math.Min(Convert.ToUInt32(LoadValue(NextLogIndexKey) ?? "0"), (uint)logs.Length),
                IP = Convert.ToString(IP),
                Port = Convert.ToUInt16(GetValue("Port")),
            };
            return Result.Succeed;
        }

        public override Result GetSupportedStandardTrafficTypes(out List<TrafficType> types)
        {
            // Only General punches are reported.
            types = new List<TrafficType> { TrafficType.General };
            return Result.Succeed;
        }

        public override Result GetCustomTrafficTypes(out List<CustomTrafficType> customTraffics)
        {
            customTraffics = new List<CustomTrafficType>();
            return Result.Succeed;
        }

        public override List<PlugInError> GetError(string culture)
        {
            // Returns a copy, so the caller's list does not change when later errors are added.
            lock (prvErrors)
                return prvErrors.ToList();
        }

        public override void CleanError()
        {
            lock (prvErrors)
                prvErrors.Clear();
        }

        /// <summary>
        /// Nothing needs preparing, so both operation brackets just succeed.
        /// </summary>
        public override Result BeginOperation()
        {
            return Result.Succeed;
        }

        public override Result EndOperation()
        {
            return Result.Succeed;
        }

        /// <summary>
        /// This member and the ones below return NotSupported; those with out values set them to
        /// null.
        /// </summary>
        public override Result ClearTraffics()
        {
            return Result.NotSupported;
        }

        public override Result GetGeneralSettings(out GeneralSettings setting)
        {
            setting = null;
            return Result.NotSupported;
        }

        public override Result SetGeneralSetting(GeneralSettings setting)
        {
            return Result.NotSupported;
        }

        public override Result GetSpecialSettings(List<string> settingRequest, out Dictionary<string, string> setting)
        {
            setting = null;
            return Result.NotSupported;
        }

        public override Result SetSpecialSetting(Dictionary<string, string> setting)
        {
            return Result.NotSupported;
        }

        public override Result GetSpecialSettingSchema(string culture, out SettingInfo settingSchema)
        {
            settingSchema = null;
            return Result.NotSupported;
        }

        public override Result ExecuteDeviceCommand(string commandName, string commandData, out string commandOutput)
        {
            commandOutput = null;
            return Result.NotSupported;
        }

        public override Result UpdateDevice(string fileName, Action<double> progress)
        {
            return Result.NotSupported;
        }

        public override Result SendCardPattern(List<SmartCardKey> keys)
        {
            return Result.NotSupported;
        }

        public override Result ConvertFileTraffic(byte[] treafficData, out List<TrafficLog> traffics)
        {
            traffics = null;
            return Result.NotSupported;
        }

        public override Result GeIdentificationFormTerminal(long employeeCode, byte fingerID, DeviceIdentificationType identificationType, ref TerminalIdentificationInfo identificationInfo)
        {
            return Result.NotSupported;
        }

        public override Result GetSerialNumber(out string serial)
        {
            serial = null;
            return Result.NotSupported;
        }

        public override Result SetTimeZone(TimeZoneInfo timeZone)
        {
            return Result.NotSupported;
        }

        public override Result GetEmployeeExtraPropartySchema(string culture, out SettingInfo extraProparty)
        {
            extraProparty = null;
            return Result.NotSupported;
        }

        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            // No parameter is checked, so the list is always empty.
            checkResults = new List<ParameterCheckResult>();
        }

        public override string UniqueKey
        {
            // The same IPAddress and Port give the same key, whatever the model.
            get { return Convert.ToString(GetValue("IPAddress")) + ":" + Convert.ToString(GetValue("Port")); }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0, 0); }
        }

        public override void Dispose()
        {
            // Disconnect runs first, so the instance leaves Devices and the server stops if this
            // was the last instance.
            Disconnect();
            base.Dispose();
        }
    }
}
