/*
 * Drives attendance terminals in two ways: by pulling data through the zkemkeeper CZKEM COM
 * object, and by receiving pushed data through a shared ZKTService. Every pull operation goes
 * through RunAction. RunAction requires ConnectionState InternalError, opens a link with
 * InternalConnect and runs the work on the shared STA dispatcher. It drops the link afterwards
 * unless a batch or a BeginOperation session keeps it open. Push events reach static handlers,
 * which find the owning instance in the static PrvDevices registry; an entry is keyed by IP until
 * the serial becomes known, then moved to the serial. CommandRequired heartbeats feed
 * CheckAndReconnect, and employee reads expect BeginOperation, GetEmployeeSummaryInformations,
 * GetEmployees and EndOperation, in that order.
 */
using Solmevel;
using Solmevel.PlugInManagement;
using Solmevel.Threading;
using Minolin.DeviceConsole.PlugIn.ZK.PushSDK;
using Minolin.DeviceConsole.Service.PlugIn;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using zkemkeeper;
using ConnectionState = Solmevel.PlugInManagement.ConnectionState;
using Result = Minolin.DeviceConsole.Service.PlugIn.Result;

namespace Minolin.DeviceConsole.PlugIn.ZK
{
    /// <summary>
    /// The parameters declared here are read back with GetValue. Password goes to SetCommPassword
    /// and CheckPeriod sets both the heartbeat window and the push delay. ServerAddress is passed
    /// to the push service, IsUnicode picks the name encoding, and Serial chooses the registry key.
    /// IPAddress and Port are also read with GetValue throughout.
    /// </summary>
    [Category(0, "Password" , DeviceIdentificationType.Password)]
    [Category(1, "Card", DeviceIdentificationType.Card)]
    [PlugInParameter("Password", typeof(int?))]
    [PlugInParameter("CheckPeriod", typeof(byte?), "Reconnect Timeout (s)", DefaultValue = "60")]
    [PlugInParameter("ServerAddress", typeof(string), "Http Server Address", DefaultValue = "http://127.0.0.1:8081")]
    [PlugInParameter("IsUnicode", typeof(bool), "Is Unicode", DefaultValue = "false")]
    [PlugInParameter("Serial", typeof(string), "Serial", DefaultValue = "")]
    public abstract class BaseDevice : ServerDevicePlugIn
    {
        /// <summary>
        /// 128 * 1024 = 131072.
        /// </summary>
        protected const int BufferLenght = 128 * 1024;
        /// <summary>
        /// 60 * 60 * 1000 milliseconds, one hour.
        /// </summary>
        protected const int HourMillisecond = 3600000;
        /// <summary>
        /// Static, so all instances share one STA thread, and CZKEM calls for every device are
        /// serialized on it.
        /// </summary>
        private static Dispatcher PrvDispather = Dispatcher.Create(ApartmentState.STA, ThreadPriority.Normal);
        /// <summary>
        /// Created by the first Connect with that instance's ServerAddress and shared by all
        /// devices; Disconnect closes it when the registry empties.
        /// </summary>
        private static ZKTService PrvZKPushSDK;
        /// <summary>
        /// Maps a serial number or IP string to its device; the static push handlers can route data
        /// only through this map. An entry may hold null when DeviceInfo adds an IP it does not
        /// know.
        /// </summary>
        private static ConcurrentDictionary<string, BaseDevice> PrvDevices;
        private CZKEM prvZK;
        private Ping prvPing;
        /// <summary>
        /// Flag set recording whether the link is open and whether batch, read-all-template or
        /// stay-connected modes are active; RunAction reads it to decide whether to disconnect.
        /// </summary>
        private State prvState;
        /// <summary>
        /// Cache filled by GetEmployeeSummaryInformations and read by GetEmployees; BeginOperation
        /// creates it and EndOperation drops it.
        /// </summary>
        private Dictionary<long, Employee> prvEmployee;
        /// <summary>
        /// Registry key of this device once known. Connect takes it from the Serial parameter, and
        /// the push handlers or GetSerialNumber may replace it.
        /// </summary>
        private string prvSerial;
        /// <summary>
        /// Time of the last CommandRequired poll from this device. It stays null until the first
        /// poll, and while it is null CheckAndReconnect reports Disconnect.
        /// </summary>
        private DateTime? prvLastHeartBit;

        /// <summary>
        /// The COM object is created on the STA dispatcher thread that every CZKEM call runs on.
        /// </summary>
        public BaseDevice()
        {
            prvPing = new Ping();
            PrvDispather.Invoke(() =>
            {
                prvZK = new CZKEM();
                prvZK.OnEnrollFingerEx += OnEnrollFingerEx;
            });
        }

        private void OnEnrollFingerEx(string EnrollNumber, int FingerIndex, int ActionResult, int TemplateLength)
        {
        }

        /// <summary>
        /// Registers the instance, tests reachability and a real link once, then calls StartTimer.
        /// The registry and the push service are created on the first call only. With an empty
        /// Serial the device is keyed by its IPAddress string. An existing entry under the same key
        /// is overwritten with this instance rather than added twice.
        /// </summary>
        public override void Connect()
        {
            if (PrvDevices == null)
            {
                PrvDevices = new ConcurrentDictionary<string, BaseDevice>();
            }

            if (PrvZKPushSDK == null)
            {
                PrvZKPushSDK = new ZKTService((string)GetValue("ServerAddress"), null);
                PrvZKPushSDK.AttendanceDataAvailable += new EventHandler<DataAvailableEventArgs<AttendanceData>>(PrvZKPushSDK_AttendanceDataAvailable);
                PrvZKPushSDK.ConfigInfoRequired += new EventHandler<ConfigInfoRequiredEventArgs>(PrvZKPushSDK_ConfigInfoRequired);
                PrvZKPushSDK.CommandRequired += new EventHandler<CommandRequiredEventArgs>(PrvZKPushSDK_CommandRequired);
                PrvZKPushSDK.CommandResult += new EventHandler<CommandResultEventArgs>(PrvZKPushSDK_CommandResult);
                PrvZKPushSDK.DeviceInfo += new EventHandler<DeviceInfoEventArgs>(PrvZKPushSDK_DeviceInfo);
                PrvZKPushSDK.Open();
            }

            prvSerial = GetValue("Serial")?.ToString();
            if (!string.IsNullOrEmpty(prvSerial) && PrvDevices.ContainsKey(prvSerial))
            {
                PrvDevices[prvSerial] = this;
            }
            else if (!string.IsNullOrEmpty(prvSerial))
            {
                PrvDevices.TryAdd(prvSerial, this);
            }
            else if (PrvDevices.ContainsKey(GetValue("IPAddress").ToString()))
            {
                PrvDevices[GetValue("IPAddress").ToString()] = this;
            }
            else
            {
                PrvDevices.TryAdd(GetValue("IPAddress").ToString(), this);
            }
            base.SendMessage($"Connect Start ------ {prvSerial}", MessageType.Info);
            // The state starts at InvalidConnectionInfo, so if the ping fails RunAction returns
            // LostConnection until the state becomes InternalError.
            OnConnectionState(ConnectionState.InvalidConnectionInfo);
            if (CheckedPing())
            {
                // InternalConnect sets the state to InternalError on success.
                // Internaldisconnect(false) then closes the link without touching the state, so a
                // reachable device is left in the InternalError state that RunAction requires.
                InternalConnect(true);
                Internaldisconnect(false);
            }
            StartTimer();
        }

        /// <summary>
        /// Handles a pushing terminal reporting its serial and IP. If the serial is new but the IP
        /// is registered, the device moves from its IP key to the serial key and learns its serial.
        /// If the serial is known but the IP is not, a null-valued entry is added under the IP.
        /// Messages go through whichever device is first in the registry, because static handlers
        /// have no instance of their own; the ?. skips null entries.
        /// </summary>
        private static void PrvZKPushSDK_DeviceInfo(object sender, DeviceInfoEventArgs e)
        {
            if (!PrvDevices.ContainsKey(e.SerialNumber))
            {
                if (PrvDevices.ContainsKey(e.IPAddress.ToString()))
                {
                    PrvDevices.TryRemove(e.IPAddress.ToString(), out var deviceI);
                    PrvDevices.TryAdd(e.SerialNumber, deviceI);
                    deviceI.prvSerial = e.SerialNumber;
                }

                if (PrvDevices.Count > 0)
                    PrvDevices.FirstOrDefault().Value?.SendMessage($"ZK Push SDK Device DeviceInfo Find  Serial {e.SerialNumber} {e.IPAddress}", MessageType.Info);
            }
            else
            if (!PrvDevices.ContainsKey(e.IPAddress.ToString()))
            {
                if (PrvDevices.Count > 0)
                    PrvDevices.FirstOrDefault().Value?.SendMessage($"ZK Push SDK Device DeviceInfo Find  IP {e.SerialNumber} {e.IPAddress}", MessageType.Info);
                // Registers the IP with no device, so FirstOrDefault().Value can be null in later
                // handlers.
                PrvDevices.TryAdd(e.IPAddress.ToString(), null);
            }

            // Logged on every call, whichever branch ran.
            if (PrvDevices.Count > 0)
                PrvDevices.FirstOrDefault().Value?.SendMessage($"ZK Push SDK Device DeviceInfo Not Find  {e.SerialNumber} {e.IPAddress}", MessageType.Info);
        }

        private static void PrvZKPushSDK_CommandResult(object sender, CommandResultEventArgs e)
        {
        }

        /// <summary>
        /// Each poll from a registered serial refreshes that device's heartbeat, which
        /// CheckAndReconnect compares with CheckPeriod. An unknown serial is answered Unauthorized.
        /// If the request's client IP is registered, that entry is re-keyed to the serial, so the
        /// terminal's next poll is found and accepted.
        /// </summary>
        private static void PrvZKPushSDK_CommandRequired(object sender, CommandRequiredEventArgs e)
        {
            BaseDevice device = null;
            if (PrvDevices.ContainsKey(e.SerialNumber))
            {
                device = PrvDevices[e.SerialNumber];
                device.prvLastHeartBit = DateTime.Now;
            }
            else
            {
                // Unauthorized is set even when the entry is re-keyed below; only later polls
                // benefit from the new key.
                e.Result = PushSDK.Result.Unauthorized;
                var ip = (sender as ZKTService).GetClientIP();
                if (!string.IsNullOrEmpty(ip))
                {
                    // Parsing into IPv4 and back gives the same text form that Connect uses, since
                    // CheckParameter shows the IPAddress parameter is an IPv4 value.
                    var ip4 = IPv4.Parse(ip);

                    if (!PrvDevices.ContainsKey(e.SerialNumber))
                    {
                        if (PrvDevices.ContainsKey(ip4.ToString()))
                        {
                            PrvDevices.TryRemove(ip4.ToString(), out device);
                            PrvDevices.TryAdd(e.SerialNumber, device);
                            device.prvSerial = e.SerialNumber;

                        }
                        if (PrvDevices.Count > 0)
                            PrvDevices.FirstOrDefault().Value?.SendMessage("ZK Push SDK Device Attendance DataAvailable Find  Serial " + e.SerialNumber + " " + ip, MessageType.Info);
                    }
                }
                PrvDevices.FirstOrDefault().Value?.SendMessage($"ZK Push SDK Device Required {e.SerialNumber} -- {DateTime.Now}  {ip}", MessageType.Info);
            }
            PrvDevices.FirstOrDefault().Value?.SendMessage($"ZK Push SDK Device Required {e.SerialNumber} -- {DateTime.Now}", MessageType.Info);
        }

        /// <summary>
        /// Fills the configuration reply with fixed values: ErrorDelay 65, Delay 60, real-time
        /// enabled, TransInterval 0 and the local UTC offset. Delay is then replaced from
        /// CheckPeriod when the serial is registered.
        /// </summary>
        private static void PrvZKPushSDK_ConfigInfoRequired(object sender, ConfigInfoRequiredEventArgs e)
        {
            e.ErrorDelay = 65;
            e.Delay = 60;
            e.RealTimeEnable = true;
            e.TransInterval = 0;
            // For an offset of +03:30 this gives 3 + 30 / 60F = 3.5. For -04:30 it gives -4 + -30
            // / 60F = -4.5, because both TimeSpan parts carry the sign.
            e.TimeZone = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Hours + TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).Minutes / 60F;

            BaseDevice device = null;
            if (PrvDevices.ContainsKey(e.SerialNumber))
            {
                device = PrvDevices[e.SerialNumber];
                // Delay is two less than CheckPeriod, so polls fall inside the twice-CheckPeriod
                // window CheckAndReconnect uses. CheckPeriod 60 gives 58, and a null CheckPeriod
                // falls back to 62, giving 60. A value under 2 goes negative and the unchecked
                // ushort cast wraps it, so 1 gives 65535.
                e.Delay = (ushort)(((byte?)device.GetValue("CheckPeriod") ?? 62) - 2);
            }
            if (PrvDevices.Count > 0)
                PrvDevices.FirstOrDefault().Value?.SendMessage("ZK Push SDK Device ConfigInfo " + e.SerialNumber, MessageType.Info);
        }

        /// <summary>
        /// Pushed records for a registered serial are raised one by one through OnTrafficReceived,
        /// each with the batch size and a zero-based index. An unknown serial gets Unauthorized
        /// and, as in CommandRequired, may be re-keyed from its client IP. The records of that
        /// upload are not raised.
        /// </summary>
        private static void PrvZKPushSDK_AttendanceDataAvailable(object sender, DataAvailableEventArgs<AttendanceData> e)
        {
            BaseDevice device = null;
            if (PrvDevices.ContainsKey(e.SerialNumber))
            {
                device = PrvDevices[e.SerialNumber];
            }

            if (device == null)
            {
                e.Result = PushSDK.Result.Unauthorized;
                var ip = (sender as ZKTService).GetClientIP();
                if (!string.IsNullOrEmpty(ip))
                {
                    var ip4 = IPv4.Parse(ip);

                    if (!PrvDevices.ContainsKey(e.SerialNumber))
                    {
                        if (PrvDevices.ContainsKey(ip4.ToString()))
                        {
                            PrvDevices.TryRemove(ip4.ToString(), out device);
                            PrvDevices.TryAdd(e.SerialNumber, device);
                            device.prvSerial = e.SerialNumber;

                        }
                        if (PrvDevices.Count > 0)
                            PrvDevices.FirstOrDefault().Value?.SendMessage("ZK Push SDK Device Attendance DataAvailable Find  Serial " + e.SerialNumber + " " + ip, MessageType.Info);
                    }

                }
                PrvDevices.FirstOrDefault().Value.SendMessage("ZK Push SDK Device Available Unauthorized " + e.SerialNumber + " " + ip, MessageType.Info);

            }
            else
            {

                uint count = 0;
                foreach (AttendanceData data in e.Data)
                {
                    // Three records give total 3 with indexes 0, 1 and 2, since count++ passes the
                    // old value.
                    device.OnTrafficReceived(new TrafficAvailableEventArgs(device, (uint?)e.Data.Length, count++, data.DateTime
                        , data.UserID, Convertors.TrafficType(data.Type),
                        0, null, Convertors.IdentificationType(data.VerificationMode), true, true));
                }
            }
            return;
        }

        /// <summary>
        /// Closes any open link and sets Disconnect, then removes this device's entry by serial, or
        /// else by IP. When no entries remain, the handlers are detached and the shared service is
        /// closed. Null-valued entries added by DeviceInfo still count as entries.
        /// </summary>
        public override void Disconnect()
        {
            Internaldisconnect();

            if (!string.IsNullOrEmpty(prvSerial) && PrvDevices.ContainsKey(prvSerial))
            {
                PrvDevices.TryRemove(prvSerial, out var deviceI);
            }
            else if (PrvDevices.ContainsKey(GetValue("IPAddress").ToString()))
            {
                PrvDevices.TryRemove(GetValue("IPAddress").ToString(), out var deviceI);
            }

            if (PrvDevices.Count == 0)
            {
                PrvZKPushSDK.AttendanceDataAvailable -= new EventHandler<DataAvailableEventArgs<AttendanceData>>(PrvZKPushSDK_AttendanceDataAvailable);
                PrvZKPushSDK.ConfigInfoRequired -= new EventHandler<ConfigInfoRequiredEventArgs>(PrvZKPushSDK_ConfigInfoRequired);
                PrvZKPushSDK.CommandRequired -= new EventHandler<CommandRequiredEventArgs>(PrvZKPushSDK_CommandRequired);
                PrvZKPushSDK.CommandResult -= new EventHandler<CommandResultEventArgs>(PrvZKPushSDK_CommandResult);
                PrvZKPushSDK.DeviceInfo -= new EventHandler<DeviceInfoEventArgs>(PrvZKPushSDK_DeviceInfo);
                PrvZKPushSDK.Close();
            }
        }

        /// <summary>
        /// Judges liveness only from push heartbeats and never contacts the device. With
        /// CheckPeriod 60 and a last poll 90 s ago, 90000 &lt; 120000, so the state becomes
        /// InternalError and RunAction can work. A poll 150 s ago, no poll yet, or no CheckPeriod
        /// gives Disconnect. The method always returns Succeed.
        /// </summary>
        public override Minolin.DeviceConsole.Service.PlugIn.Result CheckAndReconnect()
        {
            base.SendMessage("CheckAndReconnect Start", MessageType.Info);

            var timeDifferent = DateTime.Now - prvLastHeartBit;
            // Unboxing to byte? requires CheckPeriod to be stored as a byte or null.
            var checkTime = (byte?)GetValue("CheckPeriod");
            var lc = false;
            if (timeDifferent.HasValue && checkTime.HasValue)
            {
                if (timeDifferent.Value.TotalMilliseconds < checkTime.Value * 2 * 1000)
                {
                    lc = true;
                }
            }

            if (lc)
            {
                OnConnectionState(ConnectionState.InternalError);
            }
            else
            {
                OnConnectionState(ConnectionState.Disconnect);

                base.SendMessage($"Check And Reconnect LastHeartBit : {timeDifferent} -- CheckPeriod : {checkTime}", MessageType.Info);
            }
            return Result.Succeed;
        }

        /// <summary>
        /// Opens the link on the dispatcher thread. It sets the communication password when one is
        /// configured, then calls Connect_Net with IPAddress and Port. Success sets the state to
        /// InternalError and the IsRealConnect flag. Failure goes through GetErorrAndReconnect and
        /// returns false. RunAction calls it with false, false before every operation.
        /// </summary>
        private bool InternalConnect(bool justCheck = false, bool isTryReconnect = true)
        {
            base.SendMessage("Internal Connect Start - By BeginInvoke", MessageType.Info);

            bool lc = false;
            PrvDispather.Invoke(value =>
            {
                base.SendMessage("Start Real Connect_Net", MessageType.Info);

                int? pass = (int?)GetValue("Password");
                if (pass != null)
                {
                    prvZK.SetCommPassword(pass.Value);
                }
                // The (ushort) cast unboxes, so Port must be stored as a ushort.
                if (prvZK.Connect_Net(GetValue("IPAddress").ToString(), (ushort)GetValue("Port")))
                {
                    base.SendMessage("Sueccess Real Connect_Net", MessageType.Info);
                    OnConnectionState(ConnectionState.InternalError);
                    prvState = prvState.Set(State.IsRealConnect);
                    return true;
                }
                else
                {
                    base.SendMessage("ConnectPrivate Connect_Net return false", MessageType.Info);
                    GetErorrAndReconnect(isTryReconnect);
                    return false;
                }
            }, isTryReconnect, out lc);
            return lc;
        }

        /// <summary>
        /// Closes the SDK link only when the state is InternalError, which is the state a
        /// successful InternalConnect leaves. CState false keeps the state as it is, which is how
        /// Connect uses it.
        /// </summary>
        private void Internaldisconnect(bool CState = true)
        {
            PrvDispather.Invoke((object n) =>
            {
                base.SendMessage("DisconnectPrivate Invoke", MessageType.Info);
                if (base.ConnectionState == ConnectionState.InternalError)
                {
                    prvZK.Disconnect();
                    prvState = prvState.Not(State.IsRealConnect);
                }
                if (CState)
                {
                    OnConnectionState(ConnectionState.Disconnect);
                }
            }, null);

        }

        /// <summary>
        /// Sends one ICMP echo to IPAddress with a 1000 ms timeout and a one-byte payload. An
        /// exception from Send counts as unreachable: like a non-success status, it is logged and
        /// returns false.
        /// </summary>
        private bool CheckedPing()
        {
            try
            {
                PingReply pingable = prvPing.Send(GetValue("IPAddress").ToString(), 1000, new byte[] { 0x37 }); // Ping IP address

                if (pingable.Status == IPStatus.Success)
                {
                    return true;
                }
            }
            catch
            {

            }
            base.SendMessage("Internal Connect- this IP " + GetValue("IPAddress").ToString() + " not hove ping", MessageType.Info);

            return false;

        }

        /// <summary>
        /// Called at 10:00 on the 20th, it asks GetTraffics for records from 10:00 on the 5th
        /// onward, with no upper bound. A null type is not Custom, so the log-reading branch runs.
        /// </summary>
        public override Minolin.DeviceConsole.Service.PlugIn.Result GetNewTraffics()
        {
            var time = DateTime.Now;
            time = time.AddDays(-15);
            return GetTraffics(time, null, null);
        }

        /// <summary>
        /// Clears the attendance log through RunAction; on failure the SDK's last error decides the
        /// result.
        /// </summary>
        public override Minolin.DeviceConsole.Service.PlugIn.Result ClearTraffics()
        {
            base.SendMessage("ClearTraffics call ", MessageType.Info);
            return RunAction(() =>
            {
                if (!prvZK.ClearGLog(0))
                {
                    return GetErorrAndReconnect();
                }
                base.SendMessage("ClearTraffics ClearGLog return true", MessageType.Info);
                return Result.Succeed;
            });
        }

        public override Minolin.DeviceConsole.Service.PlugIn.Result GetCustomTrafficTypes(out List<CustomTrafficType> customTraffics)
        {
            customTraffics = null;
            return Result.NotSupported;
        }

        /// <summary>
        /// Records before from or after to are skipped, and a null bound leaves that side open.
        /// LogType.Custom delegates to GetNewTraffics, which runs its own GetTraffics over the last
        /// 15 days.
        /// </summary>
        public override Minolin.DeviceConsole.Service.PlugIn.Result GetTraffics(DateTime? from, DateTime? to, LogType? type)
        {
            base.SendMessage("GetTraffics call ", MessageType.Info);
            return RunAction(() =>
            {
                if (type != LogType.Custom)
                {
                    if (prvZK.ReadAllGLogData(0))
                    {

                        base.SendMessage("GetTraffics ReadAllGLogData true", MessageType.Warnning);
                        string enrollNumber;
                        int verifyMode = 0, inOutMode = 0;
                        int year, month, day, hour, minute, second;
                        int workCode = 0;
                        int count = 0;

                        int firstVerifyMode = 0;
                        int firstInOutMode = 0;
                        int firstWorkCode = 0;
                        DateTime? dateTimeFirst = null;
                        string enrollNumberFirst = null;
                        bool? inFrefrence = null;

                        bool lc = true;
                        // The first in-range record is held rather than raised. Each record is
                        // raised only after the next in-range one has been read, so the last one
                        // can be sent with the final total.
                        if (prvZK.SSR_GetGeneralLogData(0, out enrollNumber, out verifyMode, out inOutMode, out year, out month, out day, out hour, out minute, out second, ref workCode))
                        {
                            DateTime currentDate = new DateTime(year, month, day, hour, minute, second);
                            if ((from == null || currentDate >= from) && (to == null || currentDate <= to))
                            {
                                firstVerifyMode = verifyMode;
                                firstInOutMode = inOutMode;
                                firstWorkCode = workCode;
                                dateTimeFirst = currentDate;
                                enrollNumberFirst = enrollNumber;
                                inFrefrence = false;
                                count++; 
                            }
                        }

                        do
                        {
                            // With in-range records A, B and C, A is held (count 1) and reading B
                            // sets the flag. The next pass raises A with total 16383 + 2 = 16385
                            // and holds B (count 2). Reading C sets the flag again, and the next
                            // pass raises B with 16387 and holds C (count 3). The next read fails
                            // and the loop ends.
                            if(inFrefrence == true)
                            {
                                TrafficAvailableEventArgs trafficAvailableEventArgs = new TrafficAvailableEventArgs(this,(uint)(16383 + count * 2), 1, dateTimeFirst.Value,
                                    long.Parse(enrollNumberFirst), Convertors.TrafficType(firstInOutMode), 0, null, Convertors.IdentificationType(firstVerifyMode),true, false);
                                OnTrafficReceived(trafficAvailableEventArgs);
                                firstVerifyMode = verifyMode;
                                firstInOutMode = inOutMode;
                                firstWorkCode = workCode;
                                dateTimeFirst = new DateTime(year, month, day, hour, minute, second);
                                enrollNumberFirst = enrollNumber;
                                inFrefrence = false;
                                count++;
                            }
                            // Reading stops at the first false return from SSR_GetGeneralLogData.
                            lc = prvZK.SSR_GetGeneralLogData(0, out enrollNumber, out verifyMode, out inOutMode, out year, out month, out day, out hour, out minute, out second, ref workCode);
                            if (lc)
                            {
                                DateTime currentDate = new DateTime(year, month, day, hour, minute, second);
                                if ((from == null || currentDate >= from) && (to == null || currentDate <= to))
                                {
                                    // A later in-range record only sets the flag when a record is
                                    // already held; otherwise it becomes the first held record.
                                    if (inFrefrence.HasValue)
                                    {
                                        inFrefrence = true;
                                    }
                                    else
                                    {
                                        firstVerifyMode = verifyMode;
                                        firstInOutMode = inOutMode;
                                        firstWorkCode = workCode;
                                        dateTimeFirst = currentDate;
                                        enrollNumberFirst = enrollNumber;
                                        inFrefrence = false;
                                        count++;
                                    }
                                }
                            }
                        } while (lc);

                        // With no in-range records, OnTrafficReceived is raised once with null.
                        // Otherwise the held last record goes out with total count * 2, which is 6
                        // in the A, B, C case.
                        if (count == 0)
                        {
                            OnTrafficReceived(null);
                        }
                        else
                        {
                            TrafficAvailableEventArgs trafficAvailableEventArgs = new TrafficAvailableEventArgs(this, (uint)(count * 2), 1, dateTimeFirst.Value,
                            long.Parse(enrollNumberFirst), Convertors.TrafficType(inOutMode), 0, null, Convertors.IdentificationType(verifyMode),true, false);
                            OnTrafficReceived(trafficAvailableEventArgs);
                        }


                        return Result.Succeed;
                    }
                    else
                    {
                        base.SendMessage("GetTraffics ReadAllGLogData false", MessageType.Warnning);
                        // A failed ReadAllGLogData also raises a null traffic event before the
                        // error result is computed.
                        OnTrafficReceived(null);
                        return GetErorrAndReconnect();
                    }
                }
                else
                {
                    return GetNewTraffics();
                }
            });

        }

        public override Minolin.DeviceConsole.Service.PlugIn.Result SetEmployee(bool overwrite, Employee employee)
        {
            return Result.NotSupported;
        }
        /// <summary>
        /// Writes each employee's card, name, password, privilege, face and finger templates. An
        /// empty list does nothing and returns Succeed. Any exception, including one from a null
        /// list, is logged and becomes DeviceError.
        /// </summary>
        public override Minolin.DeviceConsole.Service.PlugIn.Result SetEmployee(bool overwrite, List<Employee> employees)
        {
            base.SendMessage("SetEmployee call ", MessageType.Info);

            var a = RunAction(() =>
            {
                try
                {
                    if (employees.Count > 0)
                    {
                        bool lc = true;
                        string password = null;
                        // When InvokeEndBacthUpdate is set, a batch is opened before writing and
                        // the flag is dropped; a failed BeginBatchUpdate aborts with its result.
                        if (prvState.HasFlag(State.InvokeEndBacthUpdate))
                        {
                            var result = StartBatchUpdate();
                            if (result != Result.Succeed)
                            {
                                return result;
                            }
                            prvState = prvState.Not(State.InvokeEndBacthUpdate);
                        }
                        foreach (Employee employee in employees)
                        {
                            password = null;
                            if (employee.IdentificationInfos != null)
                            {

                                // Only the first password entry and the first card entry are used,
                                // and the password bytes are read as UTF-8 text.
                                var passInfo = employee.IdentificationInfos.FirstOrDefault(m => m.IdentificationType == DeviceIdentificationType.Password);
                                if (passInfo != null)
                                {
                                    password = Encoding.UTF8.GetString(passInfo.IdentificationData);
                                }

                                var cardInfo = employee.IdentificationInfos.FirstOrDefault(m => m.IdentificationType == DeviceIdentificationType.Card);
                                if (cardInfo != null)
                                {
                                    // Only the first card number is written. Its uint bytes are
                                    // reversed, so 0x11223344 becomes 0x44332211, and the decimal
                                    // text of that value goes to SetStrCardNumber.
                                    // GetEmployeeSummaryInformations reverses it the same way on
                                    // reading.
                                    var cardNos = CommonUtility.ConvertCardsFromBinaryLong(cardInfo.IdentificationData);
                                    var firstCardNo = cardNos.First();
                                    var convertedData = BitConverter.GetBytes((uint)firstCardNo).Reverse().ToArray();
                                    uint result = BitConverter.ToUInt32(convertedData, 0);
                                    base.SendMessage("convert card :" + result, MessageType.Warnning);

                                    if (!prvZK.SetStrCardNumber(result.ToString()))
                                    {
                                        base.SendMessage("SetEmployee SetStrCardNumber false", MessageType.Info);
                                        lc = false;
                                        // Leaves the employee loop at the first card that cannot
                                        // be set.
                                        break;

                                    }
                                    else
                                    {

                                        base.SendMessage("SetEmployee SetStrCardNumber true", MessageType.Info);
                                    }
                                }
                                else
                                {
                                    // SSR_SetUserInfo takes no card argument, so the card is set
                                    // before it; an employee without card data gets an empty
                                    // string. When IdentificationInfos is null, no card call is
                                    // made.
                                    prvZK.SetStrCardNumber(string.Empty);
                                }
                            }
                            if (lc)
                            {
                                string name = employee?.FullName ?? "";

                                // Without Unicode, the name is converted to code page 1256 and
                                // each byte is widened to one char, so the SDK gets one char per
                                // encoded byte. GetEmployeeSummaryInformations reverses this by
                                // narrowing each char back to a byte.
                                if ((bool)GetValue("IsUnicode") == false)
                                {
                                    byte[] bytes = Encoding.Unicode.GetBytes(name);
                                    Encoding target = Encoding.GetEncoding(1256);

                                    var converted = Encoding.Convert(Encoding.Unicode, target, bytes);
                                    char[] chars = new char[converted.Length];
                                    for (int i = 0; i < converted.Length; i++)
                                    {
                                        chars[i] = (char)converted[i];
                                    }
                                    name = new string(chars);
                                }
                                // Truncation happens after conversion, so a 25-char name keeps its
                                // first 20 chars.
                                name = name.Substring(0, name.Length > 20 ? 20 : name.Length);
                                int privilege;
                                // Admins get privilege 3 and everyone else 0;
                                // GetEmployeeSummaryInformations reads 3 back as IsAdmin.
                                if(employee.IsAdmin)
                                {
                                    privilege = 3;
                                }
                                else
                                {
                                    privilege = 0;
                                }
                                if (prvZK.SSR_SetUserInfo(0, employee.EmployeeCode.ToString(), name, password, privilege, true))
                                {
                                    base.SendMessage("SetEmployee SSR_SetUserInfo true", MessageType.Info);

                                    var faceInfo = employee.IdentificationInfos?.FirstOrDefault(m => m.IdentificationType == DeviceIdentificationType.Face);
                                    if (faceInfo != null)
                                    {
                                        var faceData = faceInfo.IdentificationData;

                                        // The face template goes as Base64 text at index 50, and
                                        // RefreshData follows a successful write. Failure of
                                        // either step marks lc false.
                                        var base64String = Convert.ToBase64String(faceData);
                                        if (prvZK.SetUserFaceStr(0, employee.EmployeeCode.ToString(), 50, base64String, base64String.Length))
                                        {
                                            base.SendMessage("SetEmployee SetUserFace true", MessageType.Info);

                                            if (!prvZK.RefreshData(0))
                                            {
                                                lc = false;
                                            }
                                        }
                                        else
                                        {
                                            var a0 = 0;
                                            prvZK.GetLastError(ref a0);
                                            base.SendMessage($"SetEmployee SetUserFace false Last Error:{a0}", MessageType.Info);
                                            lc = false;
                                        }
                                    }

                                    var fingerInfo = employee.IdentificationInfos?.FirstOrDefault(m => m.IdentificationType == DeviceIdentificationType.Finger);
                                    if (fingerInfo != null)
                                    {
                                        // The finger blob is a run of 4-byte little-endian length
                                        // prefixes, each followed by that many template bytes; a
                                        // template's position in the run is its finger index.
                                        // Lengths 512, 0, 600 write templates at indexes 0 and 2
                                        // and skip index 1. An empty blob makes ReadInt32 throw,
                                        // which the catch turns into DeviceError.
                                        using (MemoryStream stream = new MemoryStream(fingerInfo.IdentificationData))
                                        {
                                            BinaryReader reader = new BinaryReader(stream);
                                            var count = 0;
                                            do
                                            {
                                                var leng = reader.ReadInt32();
                                                if (leng != 0)
                                                {
                                                    var templateBytes = reader.ReadBytes(leng);
                                                    var base64String = Convert.ToBase64String(templateBytes);
                                                    base.SendMessage($"SetEmployee SetUserTmpExStr(finger) {employee.EmployeeCode} {count} {string.IsNullOrEmpty(base64String)}", MessageType.Info);

                                                    if (!prvZK.SetUserTmpExStr(0, employee.EmployeeCode.ToString(), count, 0, base64String))
                                                    {
                                                        base.SendMessage("SetEmployee SetUserTmpExStr(finger) false", MessageType.Info);

                                                        lc = false;
                                                    }
                                                }
                                                count++;
                                            } while (stream.Position != stream.Length);
                                        }
                                    }
                                }
                            }
                            // A failed face or finger step ends the whole call with the
                            // GetErorrAndReconnect result, and later employees are not written.
                            if (!lc)
                            {
                                return GetErorrAndReconnect();

                            }
                        }
                        if (lc)
                        {
                            prvState = prvState.Not(State.InvokeEndBacthUpdate);

                        }
                    }

                }
                catch (Exception e)
                {
                    base.SendMessage($"SetEmployee Error {e.Message}" +
                        $"Stack treace :{e.StackTrace}" +
                        $"Internal Error {e.InnerException?.Message} Line 1273", MessageType.Info);
                    return Result.DeviceError;

                }
                return Result.Succeed;
            });

            return a;
        }

        /// <summary>
        /// With a code, it removes that user's enrollment data, then deletes the photo
        /// "&lt;code&gt;.jpg" and ignores the photo result. A failed delete whose last error is -2
        /// counts as Succeed. With null, ClearData runs on the device instead, and a failure goes
        /// through GetErorrAndReconnect.
        /// </summary>
        public override Minolin.DeviceConsole.Service.PlugIn.Result DeleteEmployee(long? employeeCode)
        {
            base.SendMessage("DeleteEmployee call ", MessageType.Info);
            return RunAction(() =>
            {
                if (employeeCode.HasValue)
                {
                    if (!prvZK.SSR_DeleteEnrollDataExt(0, employeeCode.Value.ToString(), 12))
                    {
                        return GetErorrAndReconnect(false,false,-2);
                    }
                    else
                    {
                        base.SendMessage("DeleteEmployee SSR_DeleteEnrollDataExt true", MessageType.Info);
                        prvZK.DeleteUserPhoto(0, employeeCode.Value.ToString() + ".jpg");
                    }
                }
                else
                {
                    if (!prvZK.ClearData(0, 5))
                    {
                        base.SendMessage("DeleteEmployee ClearData false", MessageType.Info);

                        return GetErorrAndReconnect();
                    }
                    else
                    {
                        base.SendMessage("DeleteEmployee ClearData true", MessageType.Info);
                    }
                }
                return Result.Succeed;
            });
        }
        public override Minolin.DeviceConsole.Service.PlugIn.Result DeleteEmployee(List<long> employeeCodes)
        {
            return Result.NotSupported;
        }

        /// <summary>
        /// Rebuilds the employee cache from the device and reports each new employee through the
        /// callback. Finger templates are preloaded by ReadAllFingerTemplate before users are
        /// listed. Names, cards and passwords are decoded to mirror SetEmployee. A repeated
        /// employee code is logged, and only its first occurrence is cached and reported.
        /// </summary>
        public override Minolin.DeviceConsole.Service.PlugIn.Result GetEmployeeSummaryInformations(Action<Employee> employeeReadyCallback, bool moreDetail)
        {
            base.SendMessage("GetEmployeeSummaryInformations call ", MessageType.Info);
            return RunAction(() =>
            {
                if (prvEmployee == null)
                {
                    prvEmployee = new Dictionary<long, Employee>();

                }
                else
                {
                    prvEmployee.Clear();
                }
                if (prvZK.ReadAllUserID(0))
                {
                    base.SendMessage("GetEmployeeSummaryInformations ReadAllUserID true", MessageType.Info);

                    ReadAllFingerTemplate();
                    while (prvZK.SSR_GetAllUserInfo(0, out var enrollNumber, out var name, out var password, out var privilege, out var enabled))
                    {
                        base.SendMessage("GetEmployeeSummaryInformations SSR_GetAllUserInfo UserID=" + enrollNumber, MessageType.Info);

                        // A failed card read is tolerated when the last error is -1 or 1. Any
                        // other outcome that does not map to Succeed ends the call.
                        if (!prvZK.GetStrCardNumber(out var Cardnumber))
                        {
                            var r = GetErorrAndReconnect(false,false,-1, 1);

                            if (r != Result.Succeed)
                            {
                                return r;

                            }
                        }

                        if (!(bool)GetValue("IsUnicode"))
                        {
                            // Each char is narrowed to one byte and decoded with code page 1256,
                            // reversing the widening in SetEmployee. The (byte) cast drops the
                            // high byte of any char above 255.
                            byte[] bytes = new byte[name.Length];
                            for (int i = 0; i < name.Length; i++)
                            {
                                bytes[i] = (byte)name[i];
                            }
                            var c = Encoding.GetEncoding(1256);
                            name = c.GetString(bytes);
                        }
                        var employee = new Employee()
                        {
                            EmployeeCode = long.Parse(enrollNumber),
                            FullName = name,
                            IdentificationType = IdentificationMode.Multi,
                            IsAdmin = privilege == 3,
                            Inclusive = enabled,
                            IdentificationInfos = new List<IdentificationInfo>(),
                        };
                        // Card text of one char or less, such as "0", is treated as no card.
                        // Otherwise it is parsed as a uint and byte-reversed, so "1144201745"
                        // (0x44332211) yields 0x11223344.
                        if (Cardnumber != null && Cardnumber.Length > 1)
                        {
                            var convertedData = BitConverter.GetBytes(uint.Parse(Cardnumber)).Reverse().ToArray();
                            uint result = BitConverter.ToUInt32(convertedData, 0);
                            base.SendMessage("convert card :" + result, MessageType.Warnning);

                            employee.IdentificationInfos.Add(new IdentificationInfo
                            {
                                IdentificationType = DeviceIdentificationType.Card,
                                IdentificationData = CommonUtility.ConvertCardsToBinary(new long[] { result })
                            });
                        }
                        if (!string.IsNullOrEmpty(password))
                        {
                            employee.IdentificationInfos.Add(new IdentificationInfo
                            {
                                IdentificationType = DeviceIdentificationType.Password,
                                IdentificationData = Encoding.UTF8.GetBytes(password),
                            });
                        }

                        if (!prvEmployee.ContainsKey(employee.EmployeeCode))
                        {
                            prvEmployee.Add(employee.EmployeeCode, employee);
                            employeeReadyCallback(employee);
                        }
                        else
                        {
                            base.SendMessage($"GetEmployeeSummaryInformations Employee Code{employee.EmployeeCode} Is Exist", MessageType.Info);
                        }
                    }

                }
                else
                {
                    base.SendMessage("GetEmployeeSummaryInformations ReadAllUserID False", MessageType.Info);
                    return GetErorrAndReconnect();
                }
                return Result.Succeed;
            });
        }

        /// <summary>
        /// Works from the cache that GetEmployeeSummaryInformations fills, so that call must come
        /// first in the same BeginOperation session. Each cached employee gets finger and face data
        /// from GetFingers and GetFaces, which this class leaves empty. The first failing lookup
        /// ends the call with its result. A callback that returns false stops the loop, and the
        /// call still returns Succeed.
        /// </summary>
        public override Minolin.DeviceConsole.Service.PlugIn.Result GetEmployees(List<long> employeeCodes, Func<Employee, bool> employeeReadyCallback)
        {
            base.SendMessage("GetEmployees call ", MessageType.Info);
            return RunAction(() =>
            {
                var lc = true;

                foreach (var employeeCode in employeeCodes)
                {
                    Employee employee = null;
                    Result result = Result.Succeed;
                    if (prvEmployee.ContainsKey(employeeCode))
                    {
                        employee = prvEmployee[employeeCode];
                        var finger = GetFingers(prvZK, employeeCode, out result);
                        if (result != Result.Succeed)
                        {
                            lc = false;

                            base.SendMessage($"GetFingers false", MessageType.Warnning);
                            return result;

                        }
                        base.SendMessage($"GetFingers return Succeed", MessageType.Info);

                        var face = GetFaces(prvZK, employeeCode, out result);
                        if (result != Result.Succeed)
                        {
                            lc = false;

                            base.SendMessage($"GetFaces false", MessageType.Warnning);
                            return result;

                        }
                        base.SendMessage($"GetFaces return Succeed", MessageType.Info);
                        // Finger data alone gives CardAndFinger, and any face data gives
                        // CardAndFace. Neither, with a card present, gives CardOrFinger; otherwise
                        // the mode set earlier stays.
                        if (lc)
                        {
                            if(finger != null)
                            {
                                employee.IdentificationInfos.Add(finger);
                                employee.IdentificationType = IdentificationMode.CardAndFinger;

                            }

                            if (face != null)
                            {
                                employee.IdentificationInfos.Add(face);
                                employee.IdentificationType = IdentificationMode.CardAndFace;
                            }
                            else if(finger == null && employee.IdentificationInfos?.Any(pos => pos.IdentificationType == DeviceIdentificationType.Card) == true)
                            {
                                employee.IdentificationType = IdentificationMode.CardOrFinger;
                            }
                        }
                    }

                    if (!lc)
                    {
                        GetErorrAndReconnect();
                    }

                    if (result == Result.Succeed)
                    {
                        // A code missing from the cache leaves employee null; null?.Count does not
                        // equal 0, so the callback receives null. An employee with no
                        // identification data is logged and skipped.
                        if (employee?.IdentificationInfos?.Count == 0)
                        {
                            base.SendMessage($"GetEmployee IdentificationInfos Empty {employeeCode}", MessageType.Error);

                        }
                        else
                        if (employeeReadyCallback?.Invoke(employee) == false)
                        {
                            break;
                        }
                    }
                }
                return Result.Succeed;
            });
        }

        public override Minolin.DeviceConsole.Service.PlugIn.Result GetEmployeeExtraPropartySchema(string culture, out SettingInfo extraProparty)
        {
            extraProparty = null;
            return Result.NotSupported;
        }

        /// <summary>
        /// Reads the device clock first, so whichever of date or time is not given keeps the
        /// device's current value. With Date set, Time null and the device at 08:15:30, the new
        /// date is written with 08:15:30. If GetDeviceTime fails, no time is written but the
        /// language step still runs.
        /// </summary>
        public override Minolin.DeviceConsole.Service.PlugIn.Result SetGeneralSetting(GeneralSettings setting)
        {
            return RunAction(() =>
            {
                var lc = true;

                DateTime dateTimeNow = DateTime.Now;
                int year = dateTimeNow.Year;
                int month = dateTimeNow.Month;
                int day = dateTimeNow.Day;
                int hour = dateTimeNow.Hour;
                int minute = dateTimeNow.Minute;
                int second = dateTimeNow.Second;
                if (prvZK.GetDeviceTime(0, ref year, ref month, ref day, ref hour, ref minute, ref second))
                {
                    base.SendMessage("SetGeneralSetting GetDeviceTime true", MessageType.Info);

                    if (setting.Date != null && setting.Time != null)
                    {
                        var date = setting.Date.Value;
                        var time = setting.Time.Value;
                        if (!prvZK.SetDeviceTime2(0, date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds))
                        {
                            base.SendMessage("SetGeneralSetting SetDeviceTime2 false Date and Time HasValue", MessageType.Info);

                            lc = false;
                        }
                    }
                    else
                    if (setting.Date != null)
                    {
                        var date = setting.Date.Value;
                        if (!prvZK.SetDeviceTime2(0, date.Year, date.Month, date.Day, hour, minute, second))
                        {
                            base.SendMessage("SetGeneralSetting SetDeviceTime2 false Date HasValue", MessageType.Info);

                            lc = false;
                        }
                    }
                    else
                    if (setting.Time != null)
                    {
                        var time = setting.Time.Value;
                        if (!prvZK.SetDeviceTime2(0, year, month, day, time.Hours, time.Minutes, time.Seconds))
                        {
                            base.SendMessage("SetGeneralSetting SetDeviceTime2 false Time HasValue", MessageType.Info);

                            lc = false;
                        }
                    }
                }
                else
                {
                    base.SendMessage("SetGeneralSetting GetDeviceTime false", MessageType.Info);
                }

                if (lc && setting.Language != null)
                {
                    // Language codes written are English 1, Turkish 3 and 0 for anything else.
                    var language = setting.Language.HasValue ? setting.Language.Value switch
                    {
                        Language.English => 1,
                        Language.Turkish => 3,
                        _ => 0,
                    } : 0;
                    // The language goes to SetDeviceInfo item 3, the same item that
                    // GetGeneralSettings reads.
                    if (!prvZK.SetDeviceInfo(0, 3, language))
                    {
                        base.SendMessage("SetGeneralSetting CustomInvoke End", MessageType.Info);

                        lc = false;
                    }
                }
                if (lc == false)
                {
                    return GetErorrAndReconnect();
                }
                return Result.Succeed;
            });
        }

        /// <summary>
        /// Language is read only after a successful clock read. Either failure returns null
        /// settings with the GetErorrAndReconnect result.
        /// </summary>
        public override Minolin.DeviceConsole.Service.PlugIn.Result GetGeneralSettings(out GeneralSettings setting)
        {
            base.SendMessage("GetGeneralSettings call ", MessageType.Info);
            return RunAction(result =>
            {
                bool lc = false;
                GeneralSettings generalSettings = new GeneralSettings();
                int year = 0; int month = 0; int day = 0; int hour = 0; int minute = 0; int second = 0;
                if (prvZK.GetDeviceTime(0, ref year, ref month, ref day, ref hour, ref minute, ref second))
                {
                    base.SendMessage("GetGeneralSettings GetDeviceTime true", MessageType.Info);

                    generalSettings.Date = new DateTime(year, month, day);
                    generalSettings.Time = new TimeSpan(hour, minute, second);
                    lc = true;
                }
                else
                {
                    base.SendMessage("GetGeneralSettings GetDeviceTime false", MessageType.Info);

                }

                int languageInt = 0;
                if (lc && prvZK.GetDeviceInfo(0, 3, ref languageInt))
                {
                    base.SendMessage("GetGeneralSettings GetDeviceInfo true", MessageType.Info);

                    // Codes read back are 0 Persian, 1 English, 2 Turkish; any other value gives
                    // the enum default.
                    switch (languageInt)
                    {
                        case 0:
                            generalSettings.Language = Language.Persian;
                            break;
                        case 1:
                            generalSettings.Language = Language.English;
                            break;
                        case 2:
                            generalSettings.Language = Language.Turkish;
                            break;
                        default:
                            generalSettings.Language = default(Language);
                            break;
                    }
                }
                else
                {
                    base.SendMessage("GetGeneralSettings GetDeviceInfo false", MessageType.Info);

                    lc = false;
                }
                if (!lc)
                {
                    result.OutValue = null;
                    return GetErorrAndReconnect();
                }
                result.OutValue = generalSettings;
                return Result.Succeed;
            }, out setting);
        }

        public override Minolin.DeviceConsole.Service.PlugIn.Result GetSpecialSettings(List<string> settingRequest, out Dictionary<string, string> setting)
        {
            // Succeeds with an empty dictionary, and no setting is read from the device.
            setting = new Dictionary<string, string>();
            return Result.Succeed;
        }

        public override Minolin.DeviceConsole.Service.PlugIn.Result GetSpecialSettingSchema(string culture, out SettingInfo settingSchema)
        {
            settingSchema = new SettingInfo();
            return Result.Succeed;
        }

        public override Minolin.DeviceConsole.Service.PlugIn.Result SetSpecialSetting(Dictionary<string, string> setting)
        {
            return Result.NotSupported;
        }

        public override Minolin.DeviceConsole.Service.PlugIn.Result ExecuteDeviceCommand(string commandName, string commandData, out string commandOutput)
        {
            commandOutput = null;
            return Result.NotSupported;
        }

        public override Minolin.DeviceConsole.Service.PlugIn.Result DisplayMessage(string message)
        {
            return Result.NotSupported;
        }

        public override Result GetSupportedStandardTrafficTypes(out List<TrafficType> types)
        {
            types = null;
            return Result.NotSupported;
        }

        public override Minolin.DeviceConsole.Service.PlugIn.Result GetSupportedIdentificationTypes(out List<DeviceIdentificationType> types)
        {
            types = new[]{
                   DeviceIdentificationType.Password,
                   DeviceIdentificationType.Card,
                   DeviceIdentificationType.Face,
                }.ToList();

            return Result.Succeed;
        }

        public override Minolin.DeviceConsole.Service.PlugIn.Result GetSupportedIdentificationMode(out List<IdentificationMode> modes)
        {
            modes = new List<IdentificationMode>();
            modes.Add(IdentificationMode.CardOrFinger);
            modes.Add(IdentificationMode.CardAndPassword);
            modes.Add(IdentificationMode.CardAndFace);
            modes.Add(IdentificationMode.FingerAndPassword);
            modes.Add(IdentificationMode.CardAndFingerAndPassword);
            return Result.NotSupported;
        }

        /// <summary>
        /// Flags IPAddress as an error when any row has the same IP and port as this device. Both
        /// columns are parsed from strings, so a malformed value throws.
        /// </summary>
        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            var currIP = (IPv4)GetValue("IPAddress");
            // Unboxing requires IPAddress to be stored as IPv4 and Port as ushort.
            var currPort = (ushort)GetValue("Port");

            checkResults = new List<ParameterCheckResult>();

            if (parameterValues.Rows.Cast<DataRow>().Any(n =>
            {
                var ip = IPv4.Parse((string)n["IPAddress"]);
                var port = ushort.Parse((string)n["Port"]);

                return ip == currIP && port == currPort;

            }))
            {
                checkResults.Add(new ParameterCheckResult(Solmevel.PlugInManagement.CheckResult.Error, "IPAddress"));
            }
        }

        /// <summary>
        /// Disables the device and sets StayConnect, which makes RunAction keep the link open after
        /// each later call until EndOperation. InvokeStartBacthUpdate is set unless
        /// InvokeEndBacthUpdate already is. The employee cache is replaced even when the call
        /// fails.
        /// </summary>
        public override Minolin.DeviceConsole.Service.PlugIn.Result BeginOperation()
        {
            var result = RunAction(() =>
            {
                if (!prvZK.EnableDevice(0, false))
                {
                    return GetErorrAndReconnect();
                }
                else
                {
                    if (!prvState.HasFlag(State.InvokeEndBacthUpdate))
                    {
                        prvState = prvState.Set(State.InvokeStartBacthUpdate);
                    }
                    prvState = prvState.Set(State.StayConnect);
                }
                return Result.Succeed;
            });
            prvEmployee = new Dictionary<long, Employee>();

            return result;
        }

        /// <summary>
        /// Ends a session. A pending batch is flushed, and BatchUpdate is retried once if the first
        /// attempt fails. Then RefreshData runs and the device is re-enabled. StayConnect is
        /// dropped inside the action, so RunAction's own check closes the link at the end of this
        /// call. The employee cache is discarded.
        /// </summary>
        public override Minolin.DeviceConsole.Service.PlugIn.Result EndOperation()
        {
            base.SendMessage("EndOperation call ", MessageType.Info);

            var a = RunAction(() =>
            {
                Result n = Result.Succeed;
                if (prvState.HasFlag(State.InvokeEndBacthUpdate))
                {
                    if ((n = EndBatchUpdate()) != Result.Succeed)
                    {
                        n = EndBatchUpdate();
                    }
                }
                if (!prvZK.EnableDevice(0, false))
                {
                    return GetErorrAndReconnect();
                }
                else
                {
                    prvState = prvState.Not(State.InvokeStartBacthUpdate);
 
                    if (!prvZK.RefreshData(0) ||
                    !prvZK.EnableDevice(0, true))
                        n = GetErorrAndReconnect();
                    prvState = prvState.Not(State.StayConnect);
                }
                return n;
            });
            prvEmployee?.Clear();
            prvEmployee = null;
            return a;
        }
        /// <summary>
        /// Reads the serial inside RunAction; a failure whose last error is -1 counts as Succeed,
        /// with serial not set by this call. On success the device adopts the serial. If it is
        /// still registered under its IP, it is re-keyed to the serial so pushed data from that
        /// terminal finds it. Registry errors are swallowed.
        /// </summary>
        public override Minolin.DeviceConsole.Service.PlugIn.Result GetSerialNumber(out string serial)
        {
            base.SendMessage("GetSerialNumber Call ", MessageType.Info);

            return RunAction(n =>
            {
                base.SendMessage("GetSerialNumber call zk Function", MessageType.Info);

                if (!prvZK.GetSerialNumber(0, out var mn))
                {
                    return GetErorrAndReconnect(false,false,-1);
                }
                n.OutValue = mn;
                n.Result = Result.Succeed;
                prvSerial = mn;

                try
                {
                    if (!PrvDevices.ContainsKey(mn))
                    {
                        if (PrvDevices.ContainsKey(GetValue("IPAddress").ToString()))
                        {
                            PrvDevices.TryRemove(GetValue("IPAddress").ToString(), out var deviceI);
                            PrvDevices.TryAdd(mn, deviceI);
                        }

                    }
                }
                catch
                {

                }
                return n.Result;

            }, out serial);


        }

        public override Minolin.DeviceConsole.Service.PlugIn.Result SendCardPattern(List<SmartCardKey> keys)
        {
            return Result.NotSupported;
        }
        public override Minolin.DeviceConsole.Service.PlugIn.Result SetTimeZone(TimeZoneInfo TimeZone)
        {
            return Result.NotSupported;
        }

        /// <summary>
        /// Sets Succeed once the reported progress is above 98; otherwise the report is left as it
        /// is.
        /// </summary>
        public override void MarkTraffic(object mark, IProgressReport progressReport)
        {
            if (progressReport != null && progressReport.Proscess() > 98)
            {
                progressReport.result = Result.Succeed;
            }
        }

        public override List<PlugInError> GetError(string culture)
        {
            return new List<PlugInError>();
        }

        public override void CleanError()
        {

        }

        public override Minolin.DeviceConsole.Service.PlugIn.Result ConvertFileTraffic(byte[] treafficData, out List<TrafficLog> traffics)
        {
            traffics = null;
            return Result.NotSupported;

        }

        /// <summary>
        /// Finger requests return Succeed without filling identificationInfo; all other types are
        /// NotSupported.
        /// </summary>
        public override Minolin.DeviceConsole.Service.PlugIn.Result GeIdentificationFormTerminal(long employeeCode, byte fingerID, DeviceIdentificationType identificationType, ref TerminalIdentificationInfo identificationInfo)
        {
            if (identificationType == DeviceIdentificationType.Finger)
            {
                return Result.Succeed;
            }
            return Result.NotSupported;
        }

        /// <summary>
        /// When a query fails, its GetErorrAndReconnect result is stored, but the remaining queries
        /// still run, so the result is the one from the last failing query. After RunAction, IP and
        /// Port are filled from the parameters even when no connection was made, and a null result
        /// is first replaced by an empty DeviceInfo.
        /// </summary>
        public override Minolin.DeviceConsole.Service.PlugIn.Result GetDeviceInfo(out DeviceInfo deviceInfo)
        {
            base.SendMessage("GetDeviceInfo Call ", MessageType.Info);
            var result = RunAction(deviceINFO =>
            {
                deviceINFO.OutValue = new DeviceInfo();
                string firmware = string.Empty;
                if (prvZK.GetFirmwareVersion(0, ref firmware))
                {
                    base.SendMessage("GetDeviceInfo GetFirmwareVersion true", MessageType.Info);

                    deviceINFO.OutValue.Version = firmware;
                }
                else
                {
                    deviceINFO.Result = GetErorrAndReconnect();
                    base.SendMessage("GetDeviceInfo GetFirmwareVersion false", MessageType.Info);

                }
                int trafficCount = 0;
                // Status items 6 and 2 are read into TrafficCount and UserCount.
                if (prvZK.GetDeviceStatus(0, 6, ref trafficCount))
                {
                    base.SendMessage("GetDeviceInfo GetDeviceStatus trafficcount true", MessageType.Info);

                    deviceINFO.OutValue.TrafficCount = trafficCount;
                }
                else
                {
                    deviceINFO.Result = GetErorrAndReconnect();
                    base.SendMessage("GetDeviceInfo GetDeviceStatus trafficcount false", MessageType.Info);

                }

                int userCount = 0;
                if (prvZK.GetDeviceStatus(0, 2, ref userCount))
                {
                    base.SendMessage("GetDeviceInfo GetDeviceStatus usercount true", MessageType.Info);
                    deviceINFO.OutValue.UserCount = userCount;
                }
                else
                {
                    deviceINFO.Result = GetErorrAndReconnect();
                    base.SendMessage("GetDeviceInfo GetDeviceStatus usercount false", MessageType.Info);

                }
                return deviceINFO.Result;

            }, out deviceInfo);
            if (deviceInfo == null)
            {
                deviceInfo = new DeviceInfo();
            }
            deviceInfo.IP = GetValue("IPAddress")?.ToString();
            deviceInfo.Port = Extention.CastDir<ushort>(GetValue("Port"));
            base.SendMessage("GetDeviceInfo end", MessageType.Info);
            return result;
        }

        public override Minolin.DeviceConsole.Service.PlugIn.Result UpdateDevice(string fileName, Action<double> progress)
        {
            return Result.NotSupported;
        }

        /// <summary>
        /// Turns the SDK's last error into a Result. Zero means no error and gives Succeed, after
        /// re-enabling the device when enableDevice is true. -6 also switches the state to
        /// UnautheraizedError. Codes in AcceptError give Succeed. Other codes are logged and give
        /// DeviceError only while the state is still InternalError; otherwise, as after -6, control
        /// falls through to Succeed.
        /// </summary>
        private Result GetErorrAndReconnect(bool DelayReconect = false, bool enableDevice = false, params int[] AcceptError)
        {
            int er = 0; prvZK.GetLastError(ref er);
            if (er != 0)
            {
                if (er == -6)
                {
                    OnConnectionState(ConnectionState.UnautheraizedError);
                }

                if (AcceptError?.Any(n => n == er) != true)
                {
                    base.SendMessage("Error. Code: " + er, MessageType.Warnning);
                    if (base.ConnectionState == ConnectionState.InternalError)
                    {
                        return Result.DeviceError;
                    }
                }
                else
                {
                    return Result.Succeed;

                }
            }
            if (enableDevice)
            {
                prvZK.EnableDevice(0, true);
            }
            return Result.Succeed;
        }

        /// <summary>
        /// Wraps every pull operation. It requires state InternalError, opens a fresh link with
        /// InternalConnect(false, false) and runs the work on the dispatcher. Afterwards it closes
        /// the link unless a batch is pending or a BeginOperation session set StayConnect. Any
        /// other state, or a failed connect, gives LostConnection without running the work.
        /// </summary>
        private Result RunAction(Func<Result> info)
        {
            base.SendMessage("RunAction", MessageType.Warnning);
            if (base.ConnectionState == ConnectionState.InternalError)
            {
                // Connect_Net runs again for every call, even during a BeginOperation session.
                if (InternalConnect(false, false))
                {
                    Result result = 0;

                    PrvDispather.Invoke((object value) =>
                    {
                        var a = info();
                        if (!prvState.HasFlag(State.InvokeEndBacthUpdate) && !prvState.HasFlag(State.StayConnect))
                        {
                            prvZK.Disconnect();
                            prvState = prvState.Not(State.IsRealConnect);
                        }
                        return a;
                    }, null, out result);
                    return result;
                }
            }
            return Result.LostConnection;
        }

        /// <summary>
        /// Follows the same steps as RunAction, with a RunActionOut holder that the work fills. Its
        /// OutValue is copied to value after the dispatcher returns, and value is default on
        /// LostConnection.
        /// </summary>
        private Result RunAction<TOut>(Func<RunActionOut<TOut>, Result> info, out TOut value)
        {
            base.SendMessage("RunAction 2", MessageType.Warnning);

            if (base.ConnectionState == ConnectionState.InternalError)
            {
                if (InternalConnect(false, false))
                {
                    RunActionOut<TOut> OutResult = new RunActionOut<TOut>();
                    Result result = 0;

                    PrvDispather.Invoke((RunActionOut<TOut> outResult) =>
                    {
                        outResult.Result = info(outResult);
                        if (!prvState.HasFlag(State.InvokeEndBacthUpdate) && !prvState.HasFlag(State.StayConnect))
                        {
                            prvZK.Disconnect();
                            prvState = prvState.Not(State.IsRealConnect);
                        }
                        return outResult.Result;
                    }, OutResult, out result);
                    value = OutResult.OutValue;
                    return result;
                }
            }
            value = default(TOut);
            return Result.LostConnection;
        }

        /// <summary>
        /// Virtual, so a derived class may override it; this version opens a batch with
        /// BeginBatchUpdate(0, 1) and maps failure through GetErorrAndReconnect.
        /// </summary>
        protected virtual Result StartBatchUpdate()
        {
            if (!prvZK.BeginBatchUpdate(0, 1))
            {
                return GetErorrAndReconnect();
            }
            return Result.Succeed;
        }

        /// <summary>
        /// BatchUpdate sends the batch opened by StartBatchUpdate, and EndOperation retries it once
        /// on failure.
        /// </summary>
        protected virtual Result EndBatchUpdate()
        {
            if (!prvZK.BatchUpdate(0))
            {
                return GetErorrAndReconnect();
            }
            return Result.Succeed;
        }

        /// <summary>
        /// ReadAllTemplate runs only until it first succeeds, because nothing in this class clears
        /// InvokedReadAllTemplate. On failure, the GetErorrAndReconnect result is ignored and the
        /// caller carries on.
        /// </summary>
        protected virtual void ReadAllFingerTemplate()
        {
            if (!prvState.HasFlag(State.InvokedReadAllTemplate))
            {
                if (!prvZK.ReadAllTemplate(0))
                {
                    GetErorrAndReconnect();
                }
                else
                {
                    prvState = prvState.Set(State.InvokedReadAllTemplate);
                }
            }
        }

        /// <summary>
        /// The base version reports no finger data and Succeed. GetEmployees calls it for each
        /// cached employee, and a derived class may override it to return templates.
        /// </summary>
        protected virtual IdentificationInfo GetFingers(CZKEM zk, long userID, out Result result)
        {
            result = Result.Succeed;
            return null;
        }

        /// <summary>
        /// Like GetFingers, it reports no face data and Succeed unless overridden.
        /// </summary>
        protected virtual IdentificationInfo GetFaces(CZKEM zk, long userID, out Result result)
        {
            result = Result.Succeed;
            return null;
        }

        public override Version Version
        {
            get
            {
                return new Version(2, 0, 0, 0);
            }
        }

        /// <summary>
        /// IPAddress and Port joined by a colon; unlike the registry key, it never uses the serial.
        /// </summary>
        public override string UniqueKey
        {
            get
            {
                return $"{GetValue("IPAddress")}:{GetValue("Port")}";
            }

        }

        /// <summary>
        /// Logs the current and requested states, then forwards to the base implementation.
        /// </summary>
        protected override void OnConnectionState(ConnectionState connectionState)
        {
            base.SendMessage($"OnConnectionState --- {base.ConnectionState}---- {connectionState}", MessageType.Warnning);
            base.OnConnectionState(connectionState);
        }
    }
}
