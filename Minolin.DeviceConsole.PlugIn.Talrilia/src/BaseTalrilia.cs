/*
 * Drives a terminal that stores enrolled credentials (finger, face, card, password) and attendance
 * logs, by implementing the DevicePlugIn operations through an SDK object. Each device request
 * first checks ConnectionState. It then hands its work to RunAction, which, on a shared STA
 * dispatcher, sets the SDK address, opens the port, disables the device, runs the work, re-enables
 * the device and closes the port. Reading employees takes two calls in order:
 * GetEmployeeSummaryInformations fills prvEmployeeBuffer with one row per enrolled credential, and
 * GetEmployees then reads credential data only for codes found there. Real-time events come
 * through one static listener shared by all instances and go to the instance registered under the
 * event's device ID in the static prvDevice map, which Connect and Disconnect maintain. Finger and
 * face data travel as a count-prefixed list of length-prefixed byte arrays, written by
 * GetEmployees and read back by SetEmployee.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Solmevel;
using Solmevel.PlugInManagement;
using Solmevel.Threading;
using Minolin.DeviceConsole.Service.PlugIn;
using ConnectionState = Solmevel.PlugInManagement.ConnectionState;
using EmployeeEx = Minolin.DeviceConsole.Service.PlugIn.EmployeeExtraData;

namespace Minolin.DeviceConsole.PlugIn.Talrilia
{
    /// <summary>
    /// The names declared here are the keys later read with GetValue ("DeviceID", "IPAddress",
    /// "Port", "OnlinePort"). Port is the SDK command port and OnlinePort is the port the real-time
    /// listener is started on.
    /// </summary>
    [PlugInParameter("DeviceID", typeof(int))]
    [PlugInParameter("IPAddress", typeof(IPv4), "IP Address")]
    [PlugInParameter("Port", typeof(UInt16), "Port", DefaultValue = "5005")]
    [PlugInParameter("OnlinePort", typeof(UInt16), "Online Port", DefaultValue = "7005")]
    [PlugInParameter("CheckPeriod", typeof(byte?), "Check Period (s)", DefaultValue = "20")]
    [Category(0, "Password", DeviceIdentificationType.Password)]
    [Category(1, "Card", DeviceIdentificationType.Card)]
    [Category(9, "TalriliaCompatible", DeviceIdentificationType.Finger, DeviceIdentificationType.Face)]
    public abstract class BaseTalrilia : DevicePlugIn
    {
        #region Fields

        /// <summary>
        /// Created once for the type and shared by every instance. SDK objects are created and
        /// called only inside Invoke on this dispatcher, never on the caller's thread.
        /// </summary>
        static Dispatcher Dispatchar = Dispatcher.Create(ApartmentState.STA, ThreadPriority.Normal);
        /// <summary>
        /// Set to false once RunAction has disabled the device, and back to true only after the
        /// re-enable succeeds. CheckAndReconnect reads it to re-enable a device left disabled.
        /// </summary>
        bool prvIsEnableDevice = true;
        Ping prvPing = new Ping();
        /// <summary>
        /// One real-time listener for all instances. It is created by the first Connect that finds
        /// RealTimeTraffic true, using that instance's OnlinePort, and is not replaced after that.
        /// </summary>
        static ISDK prvSDKOnlineTraffic = null;
        /// <summary>
        /// Per-instance SDK host, created in the constructor on the dispatcher thread.
        /// </summary>
        protected ISDK prvSDK;
        /// <summary>
        /// Maps DeviceID to the first instance that registered it, so the static online handler can
        /// raise traffic on the right instance. Connect adds entries and Disconnect removes them.
        /// </summary>
        static Dictionary<int, BaseTalrilia> prvDevice = new Dictionary<int, BaseTalrilia>();
        /// <summary>
        /// Credential rows per enroll number, rebuilt by GetEmployeeSummaryInformations.
        /// GetEmployees uses it to know which backup numbers to read for each code.
        /// </summary>
        Dictionary<int, List<EmployeExtra>> prvEmployeeBuffer;

        #endregion Fields

        #region Custructors

        public BaseTalrilia()
        {
            // The SDK host is built inside the dispatcher so it lives on the same STA thread that
            // RunAction later uses for every call on it.
            Dispatchar.Invoke(() => { prvSDK = new TalriliaHostForm(); });
            prvEmployeeBuffer = new Dictionary<int, List<EmployeExtra>>();
        }

        #endregion Custructors

        /// <summary>
        /// Registers this instance for real-time routing and starts the online listener if needed.
        /// It marks the connection Online only when a ping succeeds; a failed ping leaves the state
        /// unchanged here.
        /// </summary>
        public override void Connect()
        {
            var IP = ((IPv4)GetValue("IPAddress"));
            var Port = ((UInt16)GetValue("Port"));
            var OnlinePort = ((UInt16)GetValue("OnlinePort"));
            var DeviceID = (int)GetValue("DeviceID");
            // If another instance already holds this DeviceID, that instance keeps receiving the
            // online events, because the existing entry is not replaced.
            if (!prvDevice.ContainsKey(DeviceID))
            {
                prvDevice.Add(DeviceID, this);
            }
            if (RealTimeTraffic == true)
            {
                // The listener is static, so later instances with RealTimeTraffic share the first
                // one's OnlinePort and event subscription.
                if (prvSDKOnlineTraffic == null)
                {
                    Dispatchar.Invoke(() =>
                    {
                        prvSDKOnlineTraffic = new TalriliaHostOnlineForm();

                        // The subscription is made before InstanceOnline starts listening, so no
                        // event arrives without a handler.
                        prvSDKOnlineTraffic.OnlineEvent += PrvSDKOnlineTraffic_OnlineEvent;
                        prvSDKOnlineTraffic.InstanceOnline(OnlinePort);
                    });
                }
            }

            if (CheckPing())
            {
                OnConnectionState(ConnectionState.Online);
            }
            StartTimer();
        }

        /// <summary>
        /// Runs for every real-time event from the shared listener. It looks up the owning instance
        /// by the event's device ID and raises a single traffic on it. Events with enroll number 0,
        /// or for an ID with no registered instance, are dropped.
        /// </summary>
        private static void PrvSDKOnlineTraffic_OnlineEvent(object sender, Args e)
        {
            if (e.anSEnrollNumber != 0)
            {
                if (prvDevice.ContainsKey(e.vnDeviceID))
                {
                    var device = prvDevice[e.vnDeviceID];

                    // The message shows both the reduced and the raw verify mode. For example,
                    // anVerifyMode 9 prints "1 ---- 9".
                    device.SendMessage($"Talrilia OnlineEvent {e.anVerifyMode % 8} ---- {e.anVerifyMode}");
                    // The log time is cut to whole minutes by subtracting its seconds, which
                    // matches the minute precision GetTraffics uses. The traffic type comes from
                    // anVerifyMode % 8: 9 gives 1, which ConvertTrafficType maps to Out. The
                    // identification mode is always Unknow here.
                    device.OnTrafficReceived(new TrafficAvailableEventArgs(device, null, null, e.anLogDate.AddSeconds(-e.anLogDate.Second), e.anSEnrollNumber, device.ConvertTrafficType(e.anVerifyMode % 8), 0, e.Image, IdentificationMode.Unknow, true, true, null, false));
                }
            }
        }

        /// <summary>
        /// Removes whichever instance is registered under this DeviceID, even if it is not this
        /// one. The shared online listener keeps running.
        /// </summary>
        public override void Disconnect()
        {
            var DeviceID = (int)GetValue("DeviceID");
            if (prvDevice.ContainsKey(DeviceID))
            {
                prvDevice.Remove(DeviceID);
            }
        }

        /// <summary>
        /// There is no device work here, because each operation opens and closes its own session
        /// inside RunAction.
        /// </summary>
        public override Result BeginOperation()
        {
            return Result.Success;
        }

        public override Result EndOperation()
        {
            return Result.Success;
        }

        /// <summary>
        /// Reads every log record in one session and raises one traffic per record whose
        /// minute-truncated time lies inside the optional from/to bounds (both ends inclusive). It
        /// delays each record by one read, so that only the final record is raised with a different
        /// numbering. With no matching records it raises a null traffic. The result is Success only
        /// when the session ran and no read error other than code 6 occurred.
        /// </summary>
        public override Result GetTraffics(DateTime? from, DateTime? to, LogType? type)
        {
            bool isSuccess = true;

            if (ConnectionState == ConnectionState.Online)
            {
                isSuccess = RunAction(() =>
                {
                    var DeviceID = (int)GetValue("DeviceID");
                    // ReadAllGLogData loads the log list in the SDK; the GetAllGLogDataWithSecond
                    // calls below then return one record each until they fail.
                    if (!(isSuccess = prvSDK.Instance.ReadAllGLogData(DeviceID)))
                    {
                        var IP = ((IPv4)GetValue("IPAddress"));
                        int Error = 0;
                        prvSDK.Instance.GetLastError(ref Error);
                        SendMessage($"Read all log device in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                        isSuccess = false;
                    }
                    if (isSuccess)
                    {
                        // The vn* variables receive the record just read. EnrollNumber,
                        // VerifyMode, InOutMode and date hold the pending record, which is raised
                        // only once the next matching record is found or the list ends.
                        int vnTMachineNumber = 0, vnEnrollNumber = 0, vnEMachineNumber = 0, vnVerifyMode = 0, vnWorkCode = 0, vnInOutMode = 0, vnYear = 0, vnMonth = 0, vnDay = 0, vnHour = 0, vnMinute = 0, vnSecond = 0;
                        int EnrollNumber = 0, VerifyMode = 0, InOutMode = 0;
                        DateTime date = default(DateTime);
                        bool find = false;
                        // Tri-state marker: null means no matching record has been seen yet; false
                        // means a record is pending; true means another matching record has been
                        // read and the pending one must now be raised.
                        bool? readed = null;
                        int count = 0;

                        if (prvSDK.Instance.GetAllGLogDataWithSecond(DeviceID, ref vnTMachineNumber, ref vnEnrollNumber, ref vnEMachineNumber, ref vnVerifyMode,
                                                                    ref vnWorkCode, ref vnInOutMode, ref vnYear, ref vnMonth, ref vnDay, ref vnHour, ref vnMinute, ref vnSecond))
                        {
                            // Seconds are dropped, so a record at 10:15:59 compares as 10:15
                            // against the bounds.
                            DateTime itemDate = new DateTime(vnYear, vnMonth, vnDay, vnHour, vnMinute, 0);
                            if ((!from.HasValue || itemDate >= from.Value) && (!to.HasValue || itemDate <= to.Value))
                            {
                                EnrollNumber = vnEnrollNumber;
                                date = itemDate;
                                VerifyMode = vnVerifyMode;
                                InOutMode = vnInOutMode;

                                readed = false;
                                count++;
                            }
                        }
                        else
                        {
                            int Error = 0;
                            prvSDK.Instance.GetLastError(ref Error);

                            // Error 6 is not treated as a failure and is not reported; any other
                            // code sets the failure result.
                            if (Error != 6)
                            {
                                var IP = ((IPv4)GetValue("IPAddress"));
                                SendMessage($"Read all log device in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                                isSuccess = false;
                            }
                        }

                        // Trace for three matching records A, B, C. The first read stores A (count
                        // 1). A loop pass reads B and sets readed true, then continue jumps to the
                        // while test and loops again. The next pass raises A with id
                        // 16383+1*2=16385, stores B as pending (count 2), and reads C. The pass
                        // after raises B with id 16387, stores C (count 3), and the read fails,
                        // ending the loop. The block after the loop then raises C with id 3*2=6.
                        do
                        {
                            if (readed == true)
                            {
                                {
                                    var Traffic = new TrafficAvailableEventArgs(this, (uint)(16383 + count * 2), 1, date, EnrollNumber, ConvertTrafficType(InOutMode), 0, null, ConvertIdentificationMode(VerifyMode), true, false, null, false);
                                    OnTrafficReceived(Traffic);
                                }

                                // The new pending record is taken from the vn* values of the read
                                // that set readed true. No read happens between that read and this
                                // line, so those values are still intact.
                                EnrollNumber = vnEnrollNumber;
                                VerifyMode = vnVerifyMode;
                                InOutMode = vnInOutMode;
                                date = new DateTime(vnYear, vnMonth, vnDay, vnHour, vnMinute, 0);

                                readed = false;
                                count++;
                            }

                            find = prvSDK.Instance.GetAllGLogDataWithSecond(DeviceID, ref vnTMachineNumber, ref vnEnrollNumber, ref vnEMachineNumber, ref vnVerifyMode,
                                                                             ref vnWorkCode, ref vnInOutMode, ref vnYear, ref vnMonth, ref vnDay, ref vnHour, ref vnMinute, ref vnSecond);
                            if (find)
                            {
                                DateTime itemDate = new DateTime(vnYear, vnMonth, vnDay, vnHour, vnMinute, 0);
                                if ((!from.HasValue || itemDate >= from.Value) && (!to.HasValue || itemDate <= to.Value))
                                {
                                    // A record is already pending, so this one is not stored yet;
                                    // it is promoted on the next pass. Records outside the bounds
                                    // leave readed unchanged and are skipped.
                                    if (readed != null)
                                    {
                                        readed = true;
                                        continue;
                                    }
                                    else
                                    {
                                        EnrollNumber = vnEnrollNumber;
                                        VerifyMode = vnVerifyMode;
                                        InOutMode = vnInOutMode;
                                        date = itemDate;

                                        readed = false;
                                        count++;
                                    }
                                }
                            }
                            else
                            {
                                int Error = 0;
                                prvSDK.Instance.GetLastError(ref Error);

                                // The loop ends on any failed read. Only codes other than 6 are
                                // reported and turn the result into failure.
                                if (Error != 6)
                                {
                                    var IP = ((IPv4)GetValue("IPAddress"));
                                    SendMessage($"Read all log device in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                                    isSuccess = false;
                                }
                            }
                        } while (find == true);

                        // A null traffic tells the receiver that no records matched.
                        if (count == 0)
                        {
                            OnTrafficReceived(null);
                        }
                        else
                        {
                            // The last pending record uses count*2 as its id, without the 16383
                            // offset used inside the loop.
                            var Traffic = new TrafficAvailableEventArgs(this, (uint)(count * 2), 1, date, EnrollNumber, ConvertTrafficType(InOutMode), 0, null, ConvertIdentificationMode(VerifyMode), true, false, null, false);
                            OnTrafficReceived(Traffic);
                        }
                    }
                }) && isSuccess;
            }
            else
            {
                return Result.PlugInIsConnectedOffline;
            }
            if (isSuccess)
            {
                return Result.Success;
            }

            return Result.Unsuccess;
        }

        public override Result GetNewTraffics()
        {
            // Asks for the last seven days up to the current local time.
            return GetTraffics(DateTime.Now.AddDays(-7), DateTime.Now, LogType.Reported);
        }

        /// <summary>
        /// Flags IPAddress when any existing row has the same IP and port, and flags DeviceID when
        /// any row has the same device ID. Every row's IPAddress, Port and DeviceID columns must
        /// hold parseable strings, because Parse throws FormatException otherwise.
        /// </summary>
        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            var IP = ((IPv4)GetValue("IPAddress"));
            var Port = ((UInt16)GetValue("Port"));
            var DeviceID = (int)GetValue("DeviceID");
            checkResults = new List<ParameterCheckResult>();
            if (parameterValues.Rows.Cast<DataRow>().Any(n =>
            {
                var parsedIp = IPv4.Parse((string)n["IPAddress"]);
                var parsedPort = UInt16.Parse((string)n["Port"]);
                var parsedDeviceID = UInt16.Parse((string)n["DeviceID"]);
                return parsedIp == IP && parsedPort == Port;
            }))
            {
                checkResults.Add(new ParameterCheckResult(CheckResult.Error, "IPAddress"));
            }
            if (parameterValues.Rows.Cast<DataRow>().Any(n =>
            {
                // The row's ID is parsed as UInt16 and compared with the int parameter, so IDs
                // above 65535 in a row cannot be parsed.
                var parsedDeviceID = UInt16.Parse((string)n["DeviceID"]);
                return DeviceID == parsedDeviceID;
            }))
            {
                checkResults.Add(new ParameterCheckResult(CheckResult.Error, "DeviceID"));
            }
        }

        public override Result DeleteEmployee(List<long> employeeCodes)
        {
            return Result.Unsupported;
        }

        /// <summary>
        /// A code deletes that one enrollee; null clears all enroll data on the device. The result
        /// is Success only when the session ran and the delete call returned true.
        /// </summary>
        public override Result DeleteEmployee(long? employeeCode)
        {
            bool isSuccess = true;
            if (ConnectionState == ConnectionState.Online)
            {
                isSuccess = RunAction(() =>
                {
                    var DeviceID = (int)GetValue("DeviceID");
                    if (employeeCode != null)
                    {
                        // The long code is cast to int for the SDK, so codes above int range do
                        // not reach the device unchanged.
                        if (!(isSuccess = prvSDK.Instance.DeleteEnrollData(DeviceID, (int)employeeCode.Value, 0, 12)))
                        {
                            IPv4 IP = (IPv4)GetValue("IPAddress");
                            int Error = 0;
                            prvSDK.Instance.GetLastError(ref Error);
                            SendMessage($"Delete Employee ({employeeCode}) device in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                            isSuccess = false;
                        }
                    }
                    else
                    {
                        if (!(isSuccess = prvSDK.Instance.EmptyEnrollData(DeviceID)))
                        {
                            IPv4 IP = (IPv4)GetValue("IPAddress");
                            int Error = 0;
                            prvSDK.Instance.GetLastError(ref Error);
                            SendMessage($"Delete all Employees In  device by IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                            isSuccess = false;
                        }
                    }
                }) && isSuccess;
            }
            else
            {
                return Result.PlugInIsConnectedOffline;
            }
            if (isSuccess)
            {
                return Result.Success;
            }

            return Result.Unsuccess;
        }

        /// <summary>
        /// Issues four independent queries in one session. Each field of deviceInfo is set only
        /// when its own query succeeded, and IP is always filled while online. isSuccess is
        /// reassigned by each query, so the returned Result follows the last query, GetProductCode,
        /// together with the session result.
        /// </summary>
        public override Result GetDeviceInfo(out DeviceInfo deviceInfo)
        {
            var isSuccess = true;
            deviceInfo = new DeviceInfo();
            if (ConnectionState == ConnectionState.Online)
            {
                int UserCount = 0;
                int NewTrafficCount = 0;
                int TrafficCount = 0;
                string deviceVersion = String.Empty;
                bool UserCountSuccess = true;
                bool NewTrafficCountSuccess = true;
                bool TrafficCountSuccess = true;
                bool deviceVersionSuccess = true;
                isSuccess = RunAction(() =>
                {
                    var DeviceID = (int)GetValue("DeviceID");
                    // Status index 2 fills UserCount, 6 fills NewTrafficCount and 8 fills
                    // TrafficCount, as the variable names show.
                    if (!(isSuccess = prvSDK.Instance.GetDeviceStatus(DeviceID, 2, ref UserCount)))
                    {
                        var IP = ((IPv4)GetValue("IPAddress"));
                        int Error = 0;
                        prvSDK.Instance.GetLastError(ref Error);
                        SendMessage($"Get Device Info User Count device in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                        UserCountSuccess = false;
                    }

                    if (!(isSuccess = prvSDK.Instance.GetDeviceStatus(DeviceID, 6, ref NewTrafficCount)))
                    {
                        var IP = ((IPv4)GetValue("IPAddress"));
                        int Error = 0;
                        prvSDK.Instance.GetLastError(ref Error);
                        SendMessage($"Get Device Info User Count device in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                        NewTrafficCountSuccess = false;
                    }

                    if (!(isSuccess = prvSDK.Instance.GetDeviceStatus(DeviceID, 8, ref TrafficCount)))
                    {
                        var IP = ((IPv4)GetValue("IPAddress"));
                        int Error = 0;
                        prvSDK.Instance.GetLastError(ref Error);
                        SendMessage($"Get Device Info User Count device in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                        TrafficCountSuccess = false;
                    }

                    if (!(isSuccess = prvSDK.Instance.GetProductCode(DeviceID, ref deviceVersion)))
                    {
                        var IP = ((IPv4)GetValue("IPAddress"));
                        int Error = 0;
                        prvSDK.Instance.GetLastError(ref Error);
                        SendMessage($"Get Device Info User Count device in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                        deviceVersionSuccess = false;
                    }
                }) && isSuccess;

                if (UserCountSuccess)
                {
                    deviceInfo.UserCount = UserCount;
                }
                if (NewTrafficCountSuccess)
                {
                    deviceInfo.NewTrafficCount = NewTrafficCount;
                }
                if (TrafficCountSuccess)
                {
                    deviceInfo.TrafficCount = TrafficCount;
                }
                if (deviceVersionSuccess)
                {
                    deviceInfo.Version = deviceVersion;
                }
                deviceInfo.IP = GetValue("IPAddress").ToString();
            }
            else
            {
                return Result.PlugInIsConnectedOffline;
            }
            if (isSuccess)
            {
                return Result.Success;
            }

            return Result.Unsuccess;
        }

        /// <summary>
        /// For each requested code found in prvEmployeeBuffer, it reads every buffered credential
        /// from the device and builds one Employee with its identification blobs, mode, admin flag
        /// and name, then passes it to the callback. Codes absent from the buffer are skipped
        /// without a message, so GetEmployeeSummaryInformations must run first. The callback's bool
        /// return is ignored.
        /// </summary>
        public override Result GetEmployees(List<long> employeeCodes, Func<Employee, bool> employeeReadyCallback)
        {
            var isSuccess = true;
            if (ConnectionState == ConnectionState.Online)
            {
                var DeviceID = (int)GetValue("DeviceID");
                bool ran = RunAction(() =>
                {
                    foreach (var code in employeeCodes)
                    {
                        // The long code is cast to int both for the buffer lookup and for every
                        // SDK call below.
                        if (prvEmployeeBuffer.ContainsKey((int)code))
                        {
                            var employee = prvEmployeeBuffer[(int)code];

                            List<byte[]> Finger = new List<byte[]>(),
                                                            Face = new List<byte[]>();
                            string Card = null,
                                      Pass = null;
                            var Admin = 0;
                            int Buffer = 0;


                            foreach (var item in employee)
                            {
                                // Face entries are read through GetFace so subclasses can override
                                // how face data is fetched; all other types go through the direct
                                // GetEnrollData call here.
                                if (ConvertValues.IdentificationType(item.BackupNumber) != DeviceIdentificationType.Face)
                                {
                                    // Admin is passed by ref and may be changed by the device, so
                                    // the value left after the last credential decides IsAdmin
                                    // below.
                                    Admin = item.Privilege;
                                    object tmpEnroll = new VariantWrapper(new object());
                                    if (!(isSuccess = prvSDK.Instance.GetEnrollData(DeviceID, (int)code, item.EMachineNumber, item.BackupNumber, ref Admin, ref tmpEnroll, ref Buffer)))
                                    {
                                        IPv4 IP = (IPv4)GetValue("IPAddress");
                                        int Error = 0;
                                        prvSDK.Instance.GetLastError(ref Error);
                                        SendMessage($"Get Finger Or face in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                                        // A failed credential read is reported and skipped; the
                                        // employee is still built from whatever else was read.
                                        continue;
                                    }
                                    SendMessage($"Get Finger UserID {(int)code}) Success {ConvertValues.IdentificationType(item.BackupNumber)}");

                                    switch (ConvertValues.IdentificationType(item.BackupNumber))
                                    {
                                        case DeviceIdentificationType.Card:
                                        case DeviceIdentificationType.Password:
                                            {
                                                if (ConvertValues.IdentificationType(item.BackupNumber) == DeviceIdentificationType.Password)
                                                {
                                                    // The password comes back as the integer in Buffer
                                                    // and is kept as its decimal text.
                                                    Pass = Buffer.ToString();
                                                }
                                                else if (ConvertValues.IdentificationType(item.BackupNumber) == DeviceIdentificationType.Card)
                                                {
                                                    // The card number's bytes are reversed before hex
                                                    // formatting. On a little-endian machine, Buffer
                                                    // 0x12345678 gives bytes 78 56 34 12, reversed to 12
                                                    // 34 56 78, read back as 0x78563412 and written
                                                    // "78563412". SetEmployee applies the same reversal
                                                    // on the way back.
                                                    Card = BitConverter.ToInt32(BitConverter.GetBytes(Buffer).Reverse().ToArray(), 0).ToString("X8");
                                                }
                                                // continue moves to the next credential, since card
                                                // and password data have no template to convert.
                                                continue;
                                            }
                                        default:
                                            {
                                                // Template data arrives as an int array and is
                                                // flattened into bytes with BitConverter, four bytes
                                                // per int.
                                                int[] Data = (int[])tmpEnroll;
                                                switch (ConvertValues.IdentificationType(item.BackupNumber))
                                                {
                                                    case DeviceIdentificationType.Finger:
                                                        Finger.Add(Data.SelectMany(n => BitConverter.GetBytes(n)).ToArray());
                                                        break;

                                                    case DeviceIdentificationType.Face:
                                                        Face.Add(Data.SelectMany(n => BitConverter.GetBytes(n)).ToArray());
                                                        break;

                                                    case DeviceIdentificationType.Palm:
                                                        // Palm data is not kept; continue skips to the next
                                                        // credential.
                                                        continue;
                                                }
                                                break;
                                            }
                                    }
                                }
                                else
                                {
                                    // GetFace reports its own failure and returns null, in which
                                    // case nothing is added.
                                    var Data = GetFace(DeviceID, code, item, ref isSuccess);
                                    if (Data != null)
                                    {
                                        Face.Add(Data);
                                    }
                                }
                            }

                            var Added = new Employee()
                            {
                                IdentificationInfos = new List<IdentificationInfo>(),
                                EmployeeCode = code,
                                FullName = "",
                                EmployeeExtraDatas = new List<EmployeeEx>(),
                                IsAdmin = Admin == 1,
                                Inclusive = true
                            };

                            // The first matching branch wins, so the order matters. For example,
                            // finger plus password (no card, no face) falls through to
                            // FinderAndPassword, while finger plus card gives
                            // FinderOrCardOrPassword. With no credentials read at all,
                            // IdentificationType keeps its default.
                            if (Finger.Count != 0 && Card != null && Face.Count != 0 && Pass != null)
                            {
                                Added.IdentificationType = IdentificationMode.FinderOrCardOrFaceOrPassword;
                            }
                            else if (Finger.Count != 0 && Card != null && Face.Count != 0)
                            {
                                Added.IdentificationType = IdentificationMode.FinderOrCardOrFace;
                            }
                            else if (Finger.Count != 0 && Card != null && Pass != null)
                            {
                                Added.IdentificationType = IdentificationMode.FinderOrCardOrPassword;
                            }
                            else if (Face.Count != 0 && Card != null && Pass != null)
                            {
                                Added.IdentificationType = IdentificationMode.FinderOrCardOrFaceOrPassword;
                            }
                            else if (Face.Count != 0 && Finger.Count != 0 && Pass != null)
                            {
                                Added.IdentificationType = IdentificationMode.FinderOrCardOrPassword;
                            }
                            else if (Finger.Count != 0 && Card != null)
                            {
                                Added.IdentificationType = IdentificationMode.FinderOrCardOrPassword;
                            }
                            else if (Face.Count != 0 && Card != null)
                            {
                                Added.IdentificationType = IdentificationMode.FinderOrCardOrFaceOrPassword;
                            }
                            else if (Face.Count != 0 && Finger.Count != 0)
                            {
                                Added.IdentificationType = IdentificationMode.FinderAndFace;
                            }
                            else if (Pass != null && Finger.Count != 0)
                            {
                                Added.IdentificationType = IdentificationMode.FinderAndPassword;
                            }
                            else if (Finger.Count != 0)
                            {
                                Added.IdentificationType = IdentificationMode.Finder;
                            }
                            else if (Card != null)
                            {
                                Added.IdentificationType = IdentificationMode.Card;
                            }
                            else if (Face.Count != 0)
                            {
                                Added.IdentificationType = IdentificationMode.Face;
                            }
                            else if (Pass != null)
                            {
                                Added.IdentificationType = IdentificationMode.Password;
                            }

                            // Blob format: Int32 count, then for each template an Int32 length
                            // followed by its bytes. Two templates of 8 and 12 bytes give
                            // 4+4+8+4+12 = 32 bytes.
                            if (Finger.Count > 0)
                            {
                                using (var Stream = new MemoryStream())
                                {
                                    var Binary = new BinaryWriter(Stream);
                                    Binary.Write(Finger.Count);
                                    foreach (var item in Finger)
                                    {
                                        Binary.Write(item.Length);
                                        Binary.Write(item);
                                    }
                                    Added.IdentificationInfos.Add(new IdentificationInfo() { IdentificationType = DeviceIdentificationType.Finger, IdentificationData = Stream.ToArray() });
                                }
                            }

                            if (Card != null)
                            {
                                // Only one card string is produced per employee, since a single
                                // card value is read from the device.
                                Added.IdentificationInfos.Add(new IdentificationInfo() { IdentificationType = DeviceIdentificationType.Card, IdentificationData = CommonUtility.ConvertCardsToBinary(Card) });
                            }

                            if (Face.Count > 0)
                            {
                                using (var Stream = new MemoryStream())
                                {
                                    var Binary = new BinaryWriter(Stream);
                                    Binary.Write(Face.Count);
                                    foreach (var item in Face)
                                    {
                                        Binary.Write(item.Length);
                                        Binary.Write(item);
                                    }
                                    Added.IdentificationInfos.Add(new IdentificationInfo() { IdentificationType = DeviceIdentificationType.Face, IdentificationData = Stream.ToArray() });
                                }
                            }

                            if (Pass != null)
                            {
                                // The password text is stored as UTF-8 bytes; SetEmployee decodes
                                // it the same way and parses it as an int.
                                Added.IdentificationInfos.Add(new IdentificationInfo() { IdentificationType = DeviceIdentificationType.Password, IdentificationData = Encoding.UTF8.GetBytes(Pass) });
                            }

                            string tmpUserName = "";
                            object vUserName = new VariantWrapper(tmpUserName);
                            // If the name read fails, FullName stays the empty string set above.
                            bool f = prvSDK.Instance.GetUserName(0, DeviceID, (int)Added.EmployeeCode, 1, ref vUserName);
                            if (f)
                            {
                                Added.FullName = (string)vUserName;
                            }

                            SendMessage($"employee Insert To Database {(int)code}) Success");

                            employeeReadyCallback(Added);
                        }
                    }
                });
                // Per-item read failures are overwritten here. The method reports success whenever
                // the device session completed.
                isSuccess = ran;
            }
            else
            {
                return Result.PlugInIsConnectedOffline;
            }
            if (isSuccess)
            {
                return Result.Success;
            }

            return Result.Unsuccess;
        }

        /// <summary>
        /// Rebuilds prvEmployeeBuffer from the device's user list and calls the callback once per
        /// distinct enroll number, with only code, admin and inclusion filled in. It returns
        /// Success when the listing ends with error code 6, and Unsuccess when it stops on any
        /// other error or a session fails.
        /// </summary>
        public override Result GetEmployeeSummaryInformations(Action<Employee> employeeReadyCallback, bool moreDetail)
        {
            bool isSuccess = true;
            if (ConnectionState == ConnectionState.Online)
            {
                var DeviceID = (int)GetValue("DeviceID");
                isSuccess = RunAction(() =>
                {
                    // ReadAllUserID runs in its own session; the second RunAction below then walks
                    // the list with GetAllUserID.
                    if (!(isSuccess = prvSDK.Instance.ReadAllUserID(DeviceID)))
                    {
                        IPv4 IP = (IPv4)GetValue("IPAddress");
                        int Error = 0;
                        prvSDK.Instance.GetLastError(ref Error);
                        SendMessage($"GetDeviceTime in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                    }
                }) && isSuccess;
                if (isSuccess)
                {
                    // The buffer is cleared only after the list was loaded, so a failed load
                    // leaves the previous buffer in place.
                    prvEmployeeBuffer.Clear();
                    bool EndEmployee = false;
                    isSuccess = RunAction(() =>
                    {
                        int EnrollNumber = 0, BackupNumber = 0, Privilege = 0, EMachineNumber = 0, ut = 0;
                        do
                        {
                            // Each successful read returns one credential row; the loop keeps
                            // going until a read fails, which is the only way it ends.
                            if (!(isSuccess = prvSDK.Instance.GetAllUserID(DeviceID, ref EnrollNumber, ref BackupNumber, ref EMachineNumber, ref Privilege, ref ut)))
                            {
                                IPv4 IP = (IPv4)GetValue("IPAddress");
                                int Error = 0;
                                prvSDK.Instance.GetLastError(ref Error);
                                if (Error == 6)
                                {
                                    EndEmployee = true;
                                }
                                else
                                {
                                    SendMessage($"GetDeviceTime in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                                }
                            }
                            else
                            {
                                // Later rows for an enroll number already seen are only appended,
                                // so an employee with finger and card gets one callback and two
                                // buffer rows.
                                if (prvEmployeeBuffer.ContainsKey(EnrollNumber))
                                {
                                    prvEmployeeBuffer[EnrollNumber].Add(new EmployeExtra(BackupNumber, EMachineNumber,
                                                                                            Privilege, ut));
                                }
                                else
                                {
                                    prvEmployeeBuffer.Add(EnrollNumber, new List<EmployeExtra>() { new EmployeExtra(BackupNumber, EMachineNumber,
                                                                                                                   Privilege, ut) });

                                    var employee = new Employee();
                                    employee.EmployeeCode = (long)EnrollNumber;
                                    // The employee is inclusive only when ut is 0, and admin only
                                    // when Privilege is 1.
                                    employee.Inclusive = ut == 0;
                                    employee.EmployeeExtraDatas = new List<EmployeeEx>();
                                    employee.IdentificationType = IdentificationMode.Unknow;
                                    employee.IsAdmin = Privilege == 1;
                                    employeeReadyCallback(employee);
                                }
                            }
                        } while (isSuccess);
                    }) && isSuccess;
                    // After the loop, isSuccess is always false, since only a failed read ends it.
                    // Reaching the end of the list (error 6) restores success.
                    if (EndEmployee)
                    {
                        isSuccess = EndEmployee;
                    }
                }
            }
            else
            {
                return Result.PlugInIsConnectedOffline;
            }
            if (isSuccess)
            {
                return Result.Success;
            }

            return Result.Unsuccess;
        }

        /// <summary>
        /// Decodes the employee's finger, face, password and card data, then writes each credential
        /// in one session: fingers at backup numbers counting up from 0, faces from 20, then the
        /// card, the password and the name. Any failed write makes the result Unsuccess, but the
        /// remaining writes still run.
        /// </summary>
        public override Result SetEmployee(bool overwrite, Employee employee)
        {
            bool isSuccess = true;
            if (ConnectionState == ConnectionState.Online)
            {
                var fingers = new List<int[]>();
                int Card = 0;

                var faces = new List<byte[]>();

                if (employee.IdentificationInfos.Any(n => n.IdentificationType == DeviceIdentificationType.Finger))
                {
                    // Only the first Finger entry is used. Its blob follows the count and
                    // length-prefixed format produced by GetEmployees.
                    using (var Stream = new MemoryStream(employee.IdentificationInfos.First(n => n.IdentificationType == DeviceIdentificationType.Finger).IdentificationData))
                    {
                        var Binary = new BinaryReader(Stream);
                        var Count = Binary.ReadInt32();
                        for (int i = 0; i < Count; i++)
                        {
                            var Length = Binary.ReadInt32();
                            var Array = Binary.ReadBytes(Length);
                            // Each template becomes Length/4 ints, so trailing bytes beyond a
                            // multiple of four are dropped. A 10-byte template gives 2 ints.
                            var Item = new int[Length / 4];
                            for (int j = 0; j < Length / 4; j++)
                            {
                                Item[j] = BitConverter.ToInt32(Array, j * 4);
                            }
                            fingers.Add(Item);
                        }
                    }
                }

                if (employee.IdentificationInfos.Any(n => n.IdentificationType == DeviceIdentificationType.Face))
                {
                    using (var Stream = new MemoryStream(employee.IdentificationInfos.First(n => n.IdentificationType == DeviceIdentificationType.Face).IdentificationData))
                    {
                        var Binary = new BinaryReader(Stream);
                        var Count = Binary.ReadInt32();
                        for (int i = 0; i < Count; i++)
                        {
                            var Length = Binary.ReadInt32();
                            var Array = Binary.ReadBytes(Length);
                            faces.Add(Array);
                        }
                    }
                }

                var DeviceID = (int)GetValue("DeviceID");
                int fingerId = 0;
                int pass = 0;

                if (employee.IdentificationInfos.Any(n => n.IdentificationType == DeviceIdentificationType.Password))
                {
                    var tmpPass = Encoding.UTF8.GetString(employee.IdentificationInfos.First(n => n.IdentificationType == DeviceIdentificationType.Password).IdentificationData);

                    // A password that does not parse as an int leaves pass at 0. That value also
                    // goes with every finger and face write below, and a 0 password is not written
                    // on its own.
                    int.TryParse(tmpPass, out pass);
                }

                isSuccess = RunAction(() =>
                {
                    if (overwrite)
                    {
                        // A failed delete, as for an employee not yet on the device, is only
                        // reported; the writes below decide the result.
                        if (!prvSDK.Instance.DeleteEnrollData(DeviceID, (int)employee.EmployeeCode, 0, 12))
                        {
                            IPv4 IP = (IPv4)GetValue("IPAddress");
                            int Error = 0;
                            prvSDK.Instance.GetLastError(ref Error);
                            SendMessage($"Send Employee ({employee.EmployeeCode}) overwrite - Delete Employee device in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                        }
                    }

                    foreach (var item in fingers)
                    {
                        object Finger = new VariantWrapper(item);
                        // Finger templates take backup numbers 0, 1, 2 and so on, in blob order.
                        if (!prvSDK.Instance.SetEnrollData(DeviceID, (int)employee.EmployeeCode, 1, fingerId, employee.IsAdmin ? 1 : 0, ref Finger, pass))
                        {
                            IPv4 IP = (IPv4)GetValue("IPAddress");
                            int Error = 0;
                            prvSDK.Instance.GetLastError(ref Error);
                            SendMessage($"SetEnrollData in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                            isSuccess = false;
                        }

                        fingerId++;
                    }
                    // Faces start at backup number 20 regardless of how many fingers were written.
                    fingerId = 20;
                    foreach (var item in faces)
                    {
                        bool faceSuccess = true;
                        // SetFace writes one face and reports through faceSuccess, so a subclass
                        // can change how faces are stored.
                        SetFace(DeviceID, employee.EmployeeCode, item, pass, fingerId, employee.IsAdmin, ref faceSuccess);
                        isSuccess &= faceSuccess;

                        fingerId++;
                    }

                    if (employee.IdentificationInfos.Any(n => n.IdentificationType == DeviceIdentificationType.Card))
                    {
                        var cards = CommonUtility.ConvertCardsFromBinaryStrings(employee.IdentificationInfos.First(n => n.IdentificationType == DeviceIdentificationType.Card).IdentificationData);
                        foreach (var item in cards)
                        {
                            // Only the first card string that parses as hex is written, because of
                            // the break below. Strings that fail to parse are skipped.
                            if (int.TryParse(item, System.Globalization.NumberStyles.HexNumber, null, out Card))
                            {
                                // The bytes are reversed back, the inverse of the formatting in
                                // GetEmployees, so "78563412" returns to 0x12345678 on a
                                // little-endian machine.
                                Card = BitConverter.ToInt32(BitConverter.GetBytes(Card).Reverse().ToArray(), 0);
                                object tmpCard = new VariantWrapper(new object());
                                if (!prvSDK.Instance.SetEnrollData(DeviceID, (int)employee.EmployeeCode, 1, 11, employee.IsAdmin ? 1 : 0, ref tmpCard, Card))
                                {
                                    IPv4 IP = (IPv4)GetValue("IPAddress");
                                    int Error = 0;
                                    prvSDK.Instance.GetLastError(ref Error);
                                    SendMessage($"GetDeviceTime in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                                    isSuccess = false;
                                }
                                break;
                            }
                        }
                    }

                    if (employee.IdentificationInfos.Any(n => n.IdentificationType == DeviceIdentificationType.Password))
                    {
                        if (pass != 0)
                        {
                            object tmpPass = new VariantWrapper(new object());
                            if (!prvSDK.Instance.SetEnrollData(DeviceID, (int)employee.EmployeeCode, 1, 10, employee.IsAdmin ? 1 : 0, ref tmpPass, pass))
                            {
                                IPv4 IP = (IPv4)GetValue("IPAddress");
                                int Error = 0;
                                prvSDK.Instance.GetLastError(ref Error);
                                SendMessage($"SetEnrollData in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                                isSuccess = false;
                            }
                        }
                    }
                    try
                    {
                        // A null FullName makes Trim throw. The catch below reports it, and the
                        // result is not changed.
                        if (employee.FullName.Trim().Length > 0)
                        {
                            string tmpUserName = employee.FullName;
                            object vUserName = new VariantWrapper(tmpUserName);
                            if (!prvSDK.Instance.SetUserName(0, DeviceID, (int)employee.EmployeeCode, 1, ref vUserName))
                            {
                                IPv4 IP = (IPv4)GetValue("IPAddress");
                                int Error = 0;
                                prvSDK.Instance.GetLastError(ref Error);
                                SendMessage($"SetUserName in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                                isSuccess = false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        IPv4 IP = (IPv4)GetValue("IPAddress");
                        SendMessage($"SetEnrollData in IP Address({IP}) Fail (Error {ex.Message} StackTrace:{ex.StackTrace})");
                    }
                }) && isSuccess;
            }
            else
            {
                return Result.PlugInIsConnectedOffline;
            }
            if (isSuccess)
            {
                return Result.Success;
            }

            return Result.Unsuccess;
        }

        public override Result SetEmployee(bool overwrite, List<Employee> employee)
        {
            return Result.Unsupported;
        }

        /// <summary>
        /// Only whether Time or Date is present matters: their values are not passed to
        /// SetDeviceTime, which takes just the device ID. When both are null, the result is
        /// Unsupported.
        /// </summary>
        public override Result SetGeneralSetting(GeneralSettings setting)
        {
            var isSuccess = true;
            if (ConnectionState == ConnectionState.Online)
            {
                if (setting.Time != null || setting.Date != null)
                {
                    isSuccess = RunAction(() =>
                    {
                        var DeviceID = (int)GetValue("DeviceID");
                        if (!(isSuccess = prvSDK.Instance.SetDeviceTime(DeviceID)))
                        {
                            IPv4 IP = (IPv4)GetValue("IPAddress");
                            int Error = 0;
                            prvSDK.Instance.GetLastError(ref Error);
                            SendMessage($"GetDeviceTime in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                            isSuccess = false;
                        }
                    }) && isSuccess;
                }
                else
                {
                    return Result.Unsupported;
                }
            }
            else
            {
                return Result.PlugInIsConnectedOffline;
            }
            if (isSuccess)
            {
                return Result.Success;
            }

            return Result.Unsuccess;
        }

        /// <summary>
        /// Reads the device clock in one session and fills Time and Date only on success. Seconds
        /// are set to 0, and the day of week is not copied.
        /// </summary>
        public override Result GetGeneralSettings(out GeneralSettings setting)
        {
            var isSuccess = true;
            setting = new GeneralSettings();

            if (ConnectionState == ConnectionState.Online)
            {
                int Year = 0, Month = 0, Day = 0, Hour = 0, Minute = 0, Dayofweek = 0;

                isSuccess = RunAction(() =>
                {
                    var DeviceID = (int)GetValue("DeviceID");
                    if (!(isSuccess = prvSDK.Instance.GetDeviceTime(DeviceID, ref Year, ref Month, ref Day, ref Hour, ref Minute, ref Dayofweek)))
                    {
                        IPv4 IP = (IPv4)GetValue("IPAddress");
                        int Error = 0;
                        prvSDK.Instance.GetLastError(ref Error);
                        SendMessage($"GetDeviceTime in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                        isSuccess = false;
                    }
                }) && isSuccess;

                if (isSuccess)
                {
                    setting.Time = new TimeSpan(Hour, Minute, 0);
                    setting.Date = new DateTime(Year, Month, Day);
                }
            }
            else
            {
                return Result.PlugInIsConnectedOffline;
            }
            if (isSuccess)
            {
                return Result.Success;
            }

            return Result.Unsuccess;
        }

        /// <summary>
        /// Sets the connection state from a ping on each call. If a previous RunAction left the
        /// device disabled and the device now answers, it asks the SDK to enable it again. The
        /// re-enable result is only reported; the method returns Success either way.
        /// </summary>
        public override Result CheckAndReconnect()
        {
            if (CheckPing())
            {
                OnConnectionState(ConnectionState.Online);
            }
            else
            {
                OnConnectionState(ConnectionState.Offline);
            }
            if (!prvIsEnableDevice)
            {
                if (ConnectionState == ConnectionState.Online)
                {
                    var DeviceID = (int)GetValue("DeviceID");
                    Dispatchar.Invoke(() =>
                    {
                        if (!prvSDK.Instance.EnableDevice(DeviceID, 1))
                        {
                            IPv4 IP = (IPv4)GetValue("IPAddress");
                            int Error = 0;
                            prvSDK.Instance.GetLastError(ref Error);

                            SendMessage($"Enable device in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                        }
                    });
                }
            }
            return Result.Success;
        }

        public override void CleanError()
        {
        }

        public override Result GetSupportedStandardTrafficTypes(out List<TrafficType> types)
        {
            types = new List<TrafficType>();
            return Result.Unsupported;
        }

        public override Result GetSupportedIdentificationTypes(out List<DeviceIdentificationType> types)
        {
            // The list is fixed and does not query the device.
            types = new DeviceIdentificationType[] { DeviceIdentificationType.Password, DeviceIdentificationType.Card, DeviceIdentificationType.Face }.ToList();
            return Result.Success;
        }

        public override Result GetSpecialSettingSchema(string culture, out SettingInfo settingSchema)
        {
            // The schema comes from the embedded Setting resource, and the culture argument is not
            // used.
            settingSchema = SettingInfo.GetSettingInfo(Properties.Resources.Setting);
            return Result.Success;
        }

        /// <summary>
        /// Reads each requested setting whose name parses as an EnumDeviceInfo member, in one
        /// session. Unknown names and failed reads are left out of the result. Numeric settings
        /// come back as decimal text, and flag settings as "True" or "False", the form
        /// SetSpecialSetting parses.
        /// </summary>
        public override Result GetSpecialSettings(List<string> settingRequest, out Dictionary<string, string> setting)
        {
            var SSetting = new Dictionary<string, string>();
            bool ran = RunAction(() =>
            {
                var DeviceID = (int)GetValue("DeviceID");
                foreach (var item in settingRequest)
                {
                    EnumDeviceInfo result;
                    int value = 0;
                    // This overload of Enum.TryParse matches names case-sensitively, and it also
                    // accepts numeric strings that map to a value.
                    if (Enum.TryParse(item, out result))
                    {
                        switch (result)
                        {
                            case EnumDeviceInfo.IDENTIFY_DISTANCE:
                            case EnumDeviceInfo.FCMATCH_LEVEL:
                            case EnumDeviceInfo.LIVETreshold:
                            case EnumDeviceInfo.WEAR_MASK:
                            case EnumDeviceInfo.MASKTreshold:
                            case EnumDeviceInfo.SHOWRESULTTIME:
                            case EnumDeviceInfo.SCREENSAVERTIME:
                            case EnumDeviceInfo.SLEEPTIME:
                            case EnumDeviceInfo.REVERIFYTIME:
                            case EnumDeviceInfo.TEMP_TEST:
                            case EnumDeviceInfo.TEMP_NOREG_TEST:
                            case EnumDeviceInfo.TEMP_VOICE:
                            case EnumDeviceInfo.STRANGER__LOCK:
                                if (prvSDK.Instance.GetDeviceInfo(DeviceID, (int)result, ref value))
                                {
                                    // A name requested twice that reads successfully both times
                                    // makes Add throw ArgumentException.
                                    SSetting.Add(item, value.ToString());
                                }
                                break;

                            case EnumDeviceInfo.TTS_VOICE:
                            case EnumDeviceInfo.MULTIFACES:
                            case EnumDeviceInfo.LIVE_DETECT:
                            case EnumDeviceInfo.STRANGER_LOCK:
                            case EnumDeviceInfo.SHOW_AVATAR:
                            case EnumDeviceInfo.USE_LOGPHOTO:
                            case EnumDeviceInfo.STRANGER_PHOTO:
                            case EnumDeviceInfo.SCREENSAVER_WAKEUP:
                                if (prvSDK.Instance.GetDeviceInfo(DeviceID, (int)result, ref value))
                                {
                                    SSetting.Add(item, value == 0 ? "False" : "True");
                                }
                                break;
                        }
                    }
                }
            });
            setting = SSetting;
            return ran ? Result.Success : Result.Unsuccess;
        }

        /// <summary>
        /// Writes each known setting in one session. Numeric settings must parse as int, and flag
        /// settings must be "true" or "false" (any case), which are sent as 1 or 0.
        /// </summary>
        public override Result SetSpecialSetting(Dictionary<string, string> setting)
        {
            bool ran = RunAction(() =>
            {
                var DeviceID = (int)GetValue("DeviceID");
                foreach (var key in setting.Keys)
                {
                    EnumDeviceInfo result;
                    if (Enum.TryParse(key, out result))
                    {
                        switch (result)
                        {
                            case EnumDeviceInfo.IDENTIFY_DISTANCE:
                            case EnumDeviceInfo.FCMATCH_LEVEL:
                            case EnumDeviceInfo.LIVETreshold:
                            case EnumDeviceInfo.WEAR_MASK:
                            case EnumDeviceInfo.MASKTreshold:
                            case EnumDeviceInfo.SHOWRESULTTIME:
                            case EnumDeviceInfo.SCREENSAVERTIME:
                            case EnumDeviceInfo.SLEEPTIME:
                            case EnumDeviceInfo.REVERIFYTIME:
                            case EnumDeviceInfo.TEMP_TEST:
                            case EnumDeviceInfo.TEMP_NOREG_TEST:
                            case EnumDeviceInfo.TEMP_VOICE:
                            case EnumDeviceInfo.STRANGER__LOCK:
                                int value = 0;
                                if (int.TryParse(setting[key], out value))
                                {
                                    // The SetDeviceInfo result is ignored, and values that fail to
                                    // parse are skipped. The method reports success whenever the
                                    // device session completed.
                                    prvSDK.Instance.SetDeviceInfo(DeviceID, (int)result, value);
                                }
                                break;

                            case EnumDeviceInfo.TTS_VOICE:
                            case EnumDeviceInfo.MULTIFACES:
                            case EnumDeviceInfo.LIVE_DETECT:
                            case EnumDeviceInfo.STRANGER_LOCK:
                            case EnumDeviceInfo.SHOW_AVATAR:
                            case EnumDeviceInfo.USE_LOGPHOTO:
                            case EnumDeviceInfo.STRANGER_PHOTO:
                            case EnumDeviceInfo.SCREENSAVER_WAKEUP:
                                bool boolValue = false;
                                if (bool.TryParse(setting[key], out boolValue))
                                {
                                    prvSDK.Instance.SetDeviceInfo(DeviceID, (int)result, boolValue ? 1 : 0);
                                }
                                break;
                        }
                    }
                }
            });

            return ran ? Result.Success : Result.Unsuccess;
        }

        /// <summary>
        /// A 1000 ms ping with a one-byte payload to the configured IP. A timeout, any other status
        /// or an exception counts as unreachable.
        /// </summary>
        bool CheckPing()
        {
            try
            {
                var pingReply = prvPing.Send(GetValue("IPAddress").ToString(), 1000, new byte[] { 0x37 });
                if (pingReply.Status == IPStatus.Success)
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Wraps every device operation. On the dispatcher thread it points the SDK at the
        /// configured IP and port, opens the connection, disables the device, runs the action,
        /// re-enables the device and closes the connection. It returns false if any setup or
        /// re-enable step fails; in that case the action either does not run or its result is not
        /// reported as a success.
        /// </summary>
        bool RunAction(Action Info)
        {
            var IP = (IPv4)GetValue("IPAddress");
            UInt16 Port = (UInt16)GetValue("Port");
            var DeviceID = (int)GetValue("DeviceID");
            bool result;
            Dispatchar.Invoke<object, bool>(o =>
            {
                var IPAddress = IP.ToString();
                // The address must be set before OpenCommPort, which opens the connection for the
                // given device ID.
                if (prvSDK.Instance.SetIPAddress(ref IPAddress, Port, 0))
                {
                    if (!prvSDK.Instance.OpenCommPort(DeviceID))
                    {
                        int Error = 0;
                        prvSDK.Instance.GetLastError(ref Error);
                        SendMessage($"Open Connection To IP ({IP}) In Sdk Fail(Error {ConvertValues.ToErrorString(Error)})");
                        return false;
                    }
                }
                else
                {
                    int Error = 0;
                    prvSDK.Instance.GetLastError(ref Error);
                    SendMessage($"Set IP Address({IP}) To Sdk Fail");
                    return false;
                }
                // The device is disabled while the action runs, and the flag records this so
                // CheckAndReconnect can recover if the re-enable fails.
                if (!(prvSDK.Instance.EnableDevice(DeviceID, 0)))
                {
                    int Error = 0;
                    prvSDK.Instance.GetLastError(ref Error);
                    SendMessage($"Enable device in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                    return false;
                }
                else
                {
                    prvIsEnableDevice = false;
                }

                // The action runs on the dispatcher thread, so it may call prvSDK directly and may
                // write variables captured from the caller.
                Info.Invoke();

                if (!(prvSDK.Instance.EnableDevice(DeviceID, 1)))
                {
                    int Error = 0;
                    prvSDK.Instance.GetLastError(ref Error);
                    SendMessage($"Enable device in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                    return false;
                }
                else
                {
                    prvIsEnableDevice = true;
                }
                // The connection is closed only after a successful re-enable, because the failing
                // branch above returns first.
                prvSDK.Instance.CloseCommPort();
                return true;
            }, null, out result);
            // Callers fold this result into their own outcome, so a connection failure makes
            // them report failure.
            return result;
        }

        /// <summary>
        /// Reads one face template for the buffered credential row and returns it flattened to
        /// bytes, four per int. On failure it sets isSuccess false, reports the error and returns
        /// null.
        /// </summary>
        protected virtual byte[] GetFace(int DeviceID, long code, EmployeExtra extra, ref bool isSuccess)
        {
            int Buffer = 0, Admin = 0;
            Admin = extra.Privilege;
            object Face = new VariantWrapper(new object());
            if (!(isSuccess = prvSDK.Instance.GetEnrollData(DeviceID, (int)code, extra.EMachineNumber, extra.BackupNumber, ref Admin, ref Face, ref Buffer)))
            {
                IPv4 IP = (IPv4)GetValue("IPAddress");
                int Error = 0;
                prvSDK.Instance.GetLastError(ref Error);
                SendMessage($"Get Finger Or face in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
                return null;
            }

            int[] Data = (int[])Face;
            return Data.SelectMany(n => BitConverter.GetBytes(n)).ToArray();
        }

        /// <summary>
        /// Packs the face bytes into Length/4 ints, dropping any trailing bytes, and writes them at
        /// the given backup number with the password and admin flag. isSuccess carries the write
        /// result.
        /// </summary>
        protected virtual void SetFace(int DeviceID, long code, byte[] face, int pass, int fingerId, bool isAdmin, ref bool isSuccess)
        {
            int[] arry = new int[face.Length / 4];
            for (int i = 0; i < face.Length / 4; i++)
            {
                arry[i] = BitConverter.ToInt32(face, i * 4);
            }
            object Face = new VariantWrapper(arry);
            if (!(isSuccess = prvSDK.Instance.SetEnrollData(DeviceID, (int)code, 1, fingerId, isAdmin ? 1 : 0, ref Face, pass)))
            {
                IPv4 IP = (IPv4)GetValue("IPAddress");
                int Error = 0;
                prvSDK.Instance.GetLastError(ref Error);
                SendMessage($"GetDeviceTime in IP Address({IP}) Fail (Error {ConvertValues.ToErrorString(Error)})");
            }
        }

        /// <summary>
        /// Maps device event codes 0 to 6 to traffic types; 3 and 6 both map to RetrunFromRepair,
        /// and 4 and 5 both map to MissionOutOrIn. Any other code maps to Unknown. The online
        /// handler passes values already reduced modulo 8, so only 7 reaches Unknown from there.
        /// </summary>
        protected virtual TrafficType ConvertTrafficType(int wEvent)
        {
            switch (wEvent)
            {
                case 0:
                    return TrafficType.In;

                case 1:
                    return TrafficType.Out;

                case 2:
                    return TrafficType.SendToRepair;

                case 3:
                case 6:
                    return TrafficType.RetrunFromRepair;

                case 4:
                case 5:
                    return TrafficType.MissionOutOrIn;
            }
            return TrafficType.Unknown;
        }

        /// <summary>
        /// Only verify modes 1, 2, 3 and 8 map to a specific mode; everything else becomes Unknow.
        /// </summary>
        protected virtual IdentificationMode ConvertIdentificationMode(int VerfiyMode)
        {
            switch (VerfiyMode)
            {
                case 1:
                    return IdentificationMode.Finder;

                case 2:
                    return IdentificationMode.Password;

                case 3:
                    return IdentificationMode.Card;

                case 8:
                    return IdentificationMode.Face;
            }
            return IdentificationMode.Unknow;
        }
    }
}
