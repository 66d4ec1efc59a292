/*
 * Drives a networked clock terminal through a native SDK on behalf of the device console. Every
 * device operation goes through RunAction, which opens a connection on one shared STA dispatcher
 * thread, disables the terminal, runs the step, re-enables it and disconnects. Employee codes are
 * stored on the terminal under enrollment numbers offset by multiples of 10^8, so reads strip the
 * prefix with a modulo and writes add it back. GetEmployeeSummaryInformations fills a per-instance
 * buffer of enrollment entries that GetEmployees then reads, so the summary call must run first.
 * Real-time logs arrive through one shared online form and are routed to the instance registered
 * under the log's device ID.
 */
using Solmevel;
using Solmevel.PlugInManagement;
using Solmevel.Threading;
using Minolin.DeviceConsole.PlugIn.TalriliaDFace.SDK;
using Minolin.DeviceConsole.Service.PlugIn;
using System;
using System.Collections.Generic;
using System.Data;
using ConnectionState = Solmevel.PlugInManagement.ConnectionState;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Minolin.DeviceConsole.PlugIn.TalriliaDFace
{
    /// <summary>
    /// Each parameter is read back with GetValue and cast to the type given here, so the casts in
    /// Connect, RunAction and elsewhere depend on these declarations; Port, OnlinePort and
    /// CheckPeriod default to 5005, 7005 and 20.
    /// </summary>
    [PlugInParameter("DeviceID", typeof(Int32))]
    [PlugInParameter("IPAddress", typeof(IPv4), "IP Address")]
    [PlugInParameter("Port", typeof(UInt16), "Port", DefaultValue = "5005")]
    [PlugInParameter("OnlinePort", typeof(UInt16), "Online Port", DefaultValue = "7005")]
    [PlugInParameter("CheckPeriod", typeof(Byte?), "Check Period (s)", DefaultValue = "20")]
    [Category(0, "Password", DeviceIdentificationType.Password)]
    [Category(1, "Card", DeviceIdentificationType.Card)]
    [Category(9, "TalriliaCompatible", DeviceIdentificationType.FingerPrint, DeviceIdentificationType.Face)]
    public abstract class BaseTalrilia : DevicePlugIn
    {
        /// <summary>
        /// One STA dispatcher is shared by every instance, so SDK calls and the online form from
        /// all devices run one at a time on the same thread.
        /// </summary>
        private static Dispatcher Dispatchar = Dispatcher.Create(ApartmentState.STA, ThreadPriority.Normal);
        /// <summary>
        /// Static registry from device ID to the instance that owns it; the online log handler uses
        /// it to route a live record to the right plug-in.
        /// </summary>
        private static Dictionary<Int32, BaseTalrilia> prvDevice = new Dictionary<Int32, BaseTalrilia>();
        /// <summary>
        /// Cleared after RunAction disables the terminal and set again after re-enabling it; when
        /// it stays false, CheckAndReconnect tries to re-enable the device.
        /// </summary>
        private bool prvIsEnableDevice = true;
        /// <summary>
        /// Shared by all instances and created at most once, so a single listener on the online
        /// port serves every registered device.
        /// </summary>
        private static TalriliaHostOnlineForm PrivateOnlineForm;
        /// <summary>
        /// One Ping object per instance, reused by CheckPing for every reachability test.
        /// </summary>
        private System.Net.NetworkInformation.Ping prvPing = new Ping();
        /// <summary>
        /// Keyed by the employee code with the prefix removed; each list holds one entry per
        /// enrollment record that GetEmployeeSummaryInformations found for that code, and
        /// GetEmployees reads it to know which records to fetch.
        /// </summary>
        private Dictionary<Int32, List<EmployeExtra>> prvEmployeeBuffer;
        private const int FACE_DATA_SIZE = 20080;
        public BaseTalrilia()
        {
            prvEmployeeBuffer = new Dictionary<Int32, List<EmployeExtra>>();
        }

        /// <summary>
        /// Registers this instance, checks reachability with a ping, and creates the shared online
        /// form when real-time traffic is wanted and none exists yet.
        /// </summary>
        public override void Connect()
        {
            var prmIPAddress = (IPv4)this.GetValue("IPAddress");
            var prmPort = (UInt16)this.GetValue("Port");
            var prmOnlinePort = (UInt16)this.GetValue("OnlinePort");
            var prmDeviceId = (Int32)this.GetValue("DeviceID");
            // When another instance already holds this device ID, the earlier registration is kept
            // and this instance receives no live logs.
            if (!prvDevice.ContainsKey(prmDeviceId))
                prvDevice.Add(prmDeviceId, this);
            // Only a successful ping marks the device Connected; otherwise the state is left as it
            // was and the timer started below drives later CheckAndReconnect calls.
            if (CheckPing())
            {
                // Both conditions gate only the dispatcher call below; OnConnectionState still
                // runs whenever the ping succeeded, even with real-time traffic off.
                if (RealTimeTraffic)
                if (PrivateOnlineForm == null)
                Dispatchar.Invoke(() =>
                {
                    // The form is built on the dispatcher thread so its control belongs to the STA
                    // thread that will service it.
                    PrivateOnlineForm = new TalriliaHostOnlineForm(prmOnlinePort);
                    // The handler is an instance method of whichever plug-in created the form, but
                    // it routes records through the static registry, so it serves all devices.
                    PrivateOnlineForm.OnlineEvent += PrvSDKOnlineTraffic_OnlineEvent;
                });
                // Every operation below checks ConnectionState first and returns NeedReconnect
                // unless it is Connected.
                OnConnectionState(ConnectionState.Connected);
            }
            // Runs whether or not the ping succeeded.
            StartTimer();
        }

        /// <summary>
        /// Turns a live log record into a traffic event for the registered device, then writes the
        /// raw fields as a diagnostic message.
        /// </summary>
        private void PrvSDKOnlineTraffic_OnlineEvent(object sender, Args e)
        {
            // Records with enrollment number 0 carry no employee and produce no traffic, though
            // the diagnostic below is still sent.
            if (e.anSEnrollNumber != 0)
                if (prvDevice.ContainsKey(e.vnDeviceID))
                {
                    var device = prvDevice[e.vnDeviceID];
                    // The prefix is removed with a modulo, so an enrollment of 200001234 is
                    // reported as employee 1234.
                    Int32 separator = (int)Math.Pow(10, 8);
                    // Subtracting (ms + s * 1000) milliseconds drops seconds and milliseconds:
                    // 08:15:42.250 minus 42250 ms gives 08:15:00.000, so live traffic has minute
                    // resolution.
                    device.OnTrafficReceived(new TrafficAvailableEventArgs(device, null, null, e.anLogDate.AddMilliseconds(
                        ((e.anLogDate.Millisecond + (e.anLogDate.Second * 1000)) * -1)),
                        e.anSEnrollNumber % separator, TrafficType.CheckInOut,
                        0, null, ConvertValues.ToIdentificationMode(e.anVerifyMode),
                        true, true));
                }
            // The message goes through the first registered instance, whichever device produced
            // the record, and nothing is sent when the registry is empty.
            prvDevice.Values.FirstOrDefault()?.SendMessage($" anDevicePort : {e.anDevicePort}\t anInOutMode : {e.anInOutMode}\t anLogDate : {e.anLogDate}\t anSEnrollNumber : {e.anSEnrollNumber}\n anVerifyMode : {e.anVerifyMode}\t astrDeviceIP : {e.astrDeviceIP}\t vnDeviceID : {e.vnDeviceID}\t SerialNumber : {e.SerialNumber}");

        }
        /// <summary>
        /// Removes whatever entry holds this device ID, which may be another instance's
        /// registration if this one was never added.
        /// </summary>
        public override void Disconnect()
        {
            var DeviceID = (Int32)this.GetValue("DeviceID");
            if (prvDevice.ContainsKey(DeviceID))
                prvDevice.Remove(DeviceID);
        }

        /// <summary>
        /// Returns Success without touching the device; RunAction handles the connection for each
        /// call instead.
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
        /// Reads every log record and raises one traffic event per record whose prefix is below 3
        /// and whose time lies within the optional from/to range. Each matching record is held and
        /// only emitted once the next matching record arrives, so the final held record can be
        /// emitted after the loop with a different first argument. The type argument does not
        /// change what is read.
        /// </summary>
        public override Result GetTraffics(DateTime? from, DateTime? to, LogType? type)
        {
            var isSuccess = true;
            if (ConnectionState == ConnectionState.Connected)
            {
                // RunAction's result covers only connecting and enabling; failures inside the step
                // are reported through the captured isSuccess.
                if (!RunAction((handleIndex) =>
                {
                    var prmDeviceID = (Int32)this.GetValue("DeviceID");

                    // Loads the device's log into the SDK so the GetGeneralLogData calls below can
                    // read it one record at a time.
                    var result = TalriliaSDK.LoadGeneralLogData(handleIndex, 0);
                    if (result != 1)
                    {
                        var prmIP = (IPv4)this.GetValue("IPAddress");
                        SendMessage($"Read all log device in IP Address({prmIP}) Fail (Error {result.ToErrorString()})");
                        isSuccess = false;
                    }
                    else
                    {
                        // The prv variables hold the matching record waiting to be emitted; the an
                        // variables receive each new record from the SDK.
                        Int32 prvAnEnrollNumber = 0;
                        Int32 prvAnDevicePort = 0;
                        Int32 prvAnSEnrollIndex = 0;
                        Int32 prvAnManipulateItem = 0;
                        Int32 prvAnEventItem = 0;
                        Int32 prvAnWorkCode = 0;
                        DateTime prvAnDateTime = default(DateTime);

                        Int32 anEnrollNumber = 0;
                        Int32 anDevicePort = 0;
                        Int32 anSEnrollIndex = 0;
                        Int32 anManipulateItem = 0;
                        Int32 anEventItem = 0;
                        Int32 anWorkCode = 0;
                        DateTime anDateTime = default(DateTime);
                        // IsRead is null until a matching record is held, false while one is held
                        // and no later match has arrived, and true when a later match means the
                        // held one can be emitted.
                        Boolean ReadInformation = true;
                        Boolean? IsRead = null;
                        // Counts matching records as they are taken into hold, which also numbers
                        // the events.
                        Int32 readCount = 0;

                        // Enrollment numbers are prefix * 10^8 + employee code; dividing by maxId
                        // gives the prefix and the modulo gives the code.
                        int maxId = (int)Math.Pow(10, 8);

                        // The first record is read before the loop so the loop can begin by
                        // testing whether a held record is waiting.
                        var err = TalriliaSDK.GetGeneralLogData(handleIndex, ref anEnrollNumber, ref anDevicePort,
                    ref anEventItem, ref anDateTime);
                        // 1 is success; -7 marks the end of the log and is not an error, so an
                        // empty log simply produces no matches.
                        if (err == 1)
                        {
                            // For 200001234 the prefix is 2 and the record is kept; a prefix of 3
                            // or more, as in 300001234, is skipped.
                            var id = (anEnrollNumber) / maxId;
                            if ((from == null || anDateTime >= from) &&
                                (to == null || anDateTime <= to) &&
                                id < 3)
                            {
                                prvAnManipulateItem = anManipulateItem;
                                prvAnEnrollNumber = anEnrollNumber % maxId;
                                prvAnSEnrollIndex = anSEnrollIndex;
                                prvAnDateTime = anDateTime;
                                prvAnDevicePort = anDevicePort;
                                prvAnEventItem = anEventItem;
                                prvAnWorkCode = anWorkCode;
                                IsRead = false;
                                ++readCount;
                            }
                        }
                        else if (err != -7)
                        {
                            var prmIP = (IPv4)this.GetValue("IPAddress");
                            SendMessage($"Read all log device in IP Address({prmIP}) Fail (Error {err.ToErrorString()})");
                            isSuccess = false;
                        }
                        // Each pass first emits the held record if a later match has arrived, then
                        // reads the next record; the loop stops when the SDK returns -7 or on any
                        // other error.
                        do
                        {
                            if (IsRead == true)
                            {

                                // Held records are numbered 16383 + readCount * 2 using the count
                                // before increment: with three matches A, B, C, A gets 16385 and B
                                // gets 16387, and C is emitted after the loop.
                                var trf = new TrafficAvailableEventArgs(this, (UInt32)(16383 + (readCount * 2)), 1,
                                    prvAnDateTime, prvAnEnrollNumber, TrafficType.CheckInOut, 0, null, IdentificationMode.Card, true, false);
                                OnTrafficReceived(trf);

                                prvAnManipulateItem = anManipulateItem;
                                prvAnEnrollNumber = anEnrollNumber % maxId;
                                prvAnSEnrollIndex = anSEnrollIndex;
                                prvAnDevicePort = anDevicePort;
                                prvAnEventItem = anEventItem;
                                prvAnWorkCode = anWorkCode;
                                prvAnDateTime = anDateTime;

                                IsRead = false;
                                ++readCount;
                            }

                            // The new record overwrites the an variables, but the held copy in the
                            // prv variables stays until the next pass emits it.
                            err = TalriliaSDK.GetGeneralLogData(handleIndex, ref anEnrollNumber, ref anDevicePort,
                                       ref anEventItem, ref anDateTime);
                            if (err == 1)
                            {
                                // Same prefix test as before the loop; non-matching records are
                                // read and discarded without changing the held record.
                                var id = (anEnrollNumber) / (int)Math.Pow(10, 8);
                                // When IsRead is null no record is held yet, so the first match
                                // goes straight into hold instead of flagging a pending emit.
                                if (id < 3)
                                    if ((from == null || anDateTime >= from) &&
                                        (to == null || anDateTime <= to))
                                        if (IsRead != null)
                                            IsRead = true;
                                        else
                                        {
                                            // Reached only when nothing is held yet, which happens
                                            // when the first record read before the loop did not
                                            // match.
                                            prvAnManipulateItem = anManipulateItem;
                                            prvAnEnrollNumber = anEnrollNumber % maxId;
                                            prvAnSEnrollIndex = anSEnrollIndex;
                                            prvAnDateTime = anDateTime;
                                            prvAnDevicePort = anDevicePort;
                                            prvAnEventItem = anEventItem;
                                            prvAnWorkCode = anWorkCode;
                                            IsRead = false;
                                            ++readCount;
                                        }
                            }
                            else
                            {
                                // A real error stops reading at once; -7 ends the loop normally,
                                // and any held record is still emitted after the loop.
                                if (err != -7)
                                {
                                    var prmIP = (IPv4)this.GetValue("IPAddress");
                                    SendMessage($"Read all log device in IP Address({prmIP}) Fail (Error {err.ToErrorString()})");
                                    isSuccess = false;
                                    break;
                                }
                                else
                                    ReadInformation = false;
                            }
                        } while (ReadInformation);
                        // With no matching records, a null event is raised so listeners still
                        // learn that the read finished.
                        if (readCount == 0)
                            OnTrafficReceived(null);
                        else
                        {
                            // The last held record is numbered readCount * 2 with no 16383 offset;
                            // in the three-record example C gets 6.
                            var trf1 = new TrafficAvailableEventArgs(this, (UInt32)(readCount * 2), 1,
                                    prvAnDateTime, prvAnEnrollNumber, TrafficType.CheckInOut, 0, null, IdentificationMode.Card, true, false);

                            OnTrafficReceived(trf1);
                        }
                    }
                }))
                    isSuccess = false;
            }
            else
                return Result.NeedReconnect;
            // NeedReconnect is returned earlier when not connected; here only Success or Fail
            // remain.
            if (isSuccess)
                return Result.Success;
            return Result.Fail;
        }

        /// <summary>
        /// New traffic is read as everything from seven days before now up to now.
        /// </summary>
        public override Result GetNewTraffics()
        {
            return GetTraffics(DateTime.Now.AddDays(-7), DateTime.Now, LogType.NewLog);
        }

        /// <summary>
        /// Flags the IPAddress parameter as Duplicated when any other configured row has the same
        /// IP and port as this device.
        /// </summary>
        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            var prmIP = (IPv4)this.GetValue("IPAddress");
            var prmPort = (UInt16)this.GetValue("Port");
            var prmDeviceId = (Int32)this.GetValue("DeviceID");
            checkResults = new List<ParameterCheckResult>();
            if (parameterValues.Rows.Cast<DataRow>().Any(n =>
            {
                // Each row stores its values as strings, so they are parsed before comparing;
                // UInt16.Parse throws on non-numeric port text.
                var ip = IPv4.Parse((String)n["IPAddress"]);
                var port = UInt16.Parse((String)n["Port"]);
                return ip == prmIP && port == prmPort;
            }))
                checkResults.Add(new ParameterCheckResult(CheckResult.Duplicated, "IPAddress"));
        }

        /// <summary>
        /// Bulk deletion is refused, so callers must delete one code at a time.
        /// </summary>
        public override Result DeleteEmployee(List<Int64> employeeCodes)
        {
            return Result.InvalidActionRequest;
        }

        /// <summary>
        /// Deletes one employee's enrollments, or with a null code clears every enrollment on the
        /// terminal through EmptyEnrollData.
        /// </summary>
        public override Result DeleteEmployee(Int64? employeeCode)
        {
            var isSuccess = true;
            // RunAction runs before the right-hand isSuccess is read, so a failure set inside the
            // step still falls through to Fail.
            if (ConnectionState == ConnectionState.Connected)
            isSuccess = RunAction((handleIndex) =>
            {
                var prmDeviceID = (Int32)this.GetValue("DeviceID");
                int result = 1;
                // Card (0x0B), password (0x0A) and face (0x1E) records are removed under both
                // prefixes 1 and 2: code 1234 deletes at 100001234 and 200001234.
                if (employeeCode != null)
                {
                    int prvFaceSeparator = (int)Math.Pow(10, 8);
                    result = TalriliaSDK.DeleteEnrollData(handleIndex, ((int)employeeCode) + prvFaceSeparator, 0x0B); // Card
                    result = TalriliaSDK.DeleteEnrollData(handleIndex, ((int)employeeCode) + prvFaceSeparator, 0x0A); // Password
                    result = TalriliaSDK.DeleteEnrollData(handleIndex, ((int)employeeCode) + prvFaceSeparator, 0x1E); // Face
                    result = TalriliaSDK.DeleteEnrollData(handleIndex, ((int)employeeCode) + (prvFaceSeparator * 2), 0x0B); // Card
                    result = TalriliaSDK.DeleteEnrollData(handleIndex, ((int)employeeCode) + (prvFaceSeparator * 2), 0x0A); // Password
                    result = TalriliaSDK.DeleteEnrollData(handleIndex, ((int)employeeCode) + (prvFaceSeparator * 2), 0x1E); // Face
                    // Individual delete results are ignored, since a missing record is not treated
                    // as a failure; only EmptyEnrollData can make this step fail.
                    result = 1;
                }
                else
                    result = TalriliaSDK.EmptyEnrollData(handleIndex);
                // With a code given, result is always 1 at this point, so this branch reports only
                // EmptyEnrollData failures.
                if (result != 1)
                {
                    var prmIP = (IPv4)this.GetValue("IPAddress");
                    SendMessage($"Delete Employee ({employeeCode}) device in IP Address({prmIP}) Fail (Error {result.ToErrorString()})");
                    isSuccess = false;
                }
            }) && isSuccess;
            else
                return Result.NeedReconnect;
            if (isSuccess)
                return Result.Success;
            return Result.Fail;
        }

        /// <summary>
        /// Reads four counters from the terminal and fills only those that succeeded; the IP is
        /// always set.
        /// </summary>
        public override Result GetDeviceInfo(out DeviceInfo deviceInfo)
        {
            var isSuccess = true;
            deviceInfo = new DeviceInfo();
            if (ConnectionState == ConnectionState.Connected)
            {
                int UserCount = 0;
                int ManagerUserCount = 0;
                int NewTrafficCount = 0;
                int TrafficCount = 0;
                bool UserCountSuccess = isSuccess;
                bool TrafficCountSuccess = isSuccess;
                bool NewTrafficCountSuccess = isSuccess;
                if (!RunAction((handleIndex) =>
                {
                    var prmDeviceID = (Int32)this.GetValue("DeviceID");

                    // Each GetDeviceStatus failure clears only its own flag, so the others can
                    // still be filled and the call still returns Success when the connection held.
                    int Status = TalriliaSDK.GetDeviceStatus(handleIndex, 2, ref UserCount);
                    if (Status != 1)
                    {
                        var prmIP = (IPv4)this.GetValue("IPAddress");
                        SendMessage($"Get Device Info User Count device in IP Address({prmIP}) Fail (Error {Status.ToErrorString()})");
                        UserCountSuccess = false;
                    }

                    // The count read with 1 is added to the one read with 2 below, and both share
                    // UserCountSuccess, so a failure in either drops UserCount entirely.
                    Status = TalriliaSDK.GetDeviceStatus(handleIndex, 1, ref ManagerUserCount);
                    if (Status != 1)
                    {
                        var prmIP = (IPv4)this.GetValue("IPAddress");
                        SendMessage($"Get Device Info User Count device in IP Address({prmIP}) Fail (Error {Status.ToErrorString()})");
                        UserCountSuccess = false;
                    }

                    // Status codes 8 and 6 fill TrafficCount and NewTrafficCount respectively,
                    // each with its own success flag.
                    Status = TalriliaSDK.GetDeviceStatus(handleIndex, 8, ref TrafficCount);
                    if (Status != 1)
                    {
                        var prmIP = (IPv4)this.GetValue("IPAddress");
                        SendMessage($"Get Device Info User Count device in IP Address({prmIP}) Fail (Error {Status.ToErrorString()})");
                        TrafficCountSuccess = false;
                    }

                    Status = TalriliaSDK.GetDeviceStatus(handleIndex, 6, ref NewTrafficCount);
                    if (Status != 1)
                    {
                        var prmIP = (IPv4)this.GetValue("IPAddress");
                        SendMessage($"Get Device Info User Count device in IP Address({prmIP}) Fail (Error {Status.ToErrorString()})");
                        NewTrafficCountSuccess = false;
                    }
                }))
                    isSuccess = false;

                // Fields are left at their defaults when their query failed, even though the
                // method can still return Success.
                if (UserCountSuccess)
                    deviceInfo.UserCount = UserCount + ManagerUserCount;
                if (NewTrafficCountSuccess)
                    deviceInfo.NewTrafficCount = NewTrafficCount;
                if (TrafficCountSuccess)
                    deviceInfo.TrafficCount = TrafficCount;
                deviceInfo.IP = this.GetValue("IPAddress").ToString();
            }
            else
                return Result.NeedReconnect;
            if (isSuccess)
                return Result.Success;
            return Result.Fail;
        }

        /// <summary>
        /// Builds a full Employee for each requested code that appears in the buffer from
        /// GetEmployeeSummaryInformations; codes not in the buffer are skipped without a callback.
        /// </summary>
        public override Result GetEmployees(List<Int64> employeeCodes, Func<Employee, bool> employeeReadyCallback)
        {
            var isSuccess = true;
            if (ConnectionState == ConnectionState.Connected)
            {
                var DeviceID = (Int32)this.GetValue("DeviceID");

                if (!RunAction((handleIndex) =>
                {
                    foreach (Int32 employeeCode in employeeCodes)
                    {
                        // An empty buffer, as before any summary read, makes this method report
                        // nothing while still returning Success.
                        if (prvEmployeeBuffer.ContainsKey(employeeCode))
                        {
                            var buffers = prvEmployeeBuffer[employeeCode];
                            List<byte[]> fingerPrints = new List<byte[]>();
                            List<byte[]> faces = new List<byte[]>();
                            string password = null;
                            string card = null;
                            Int32 Privilege = 0;
                            int workNumber = 0;
                            foreach (var buffer in buffers)
                            {
                                // IsMultiFace holds the raw enrollment number with its prefix, so
                                // the SDK is asked for the stored record, such as 200001234,
                                // rather than the stripped code.
                                var firstCode = employeeCode;

                                if (buffer.IsMultiFace != null)
                                    firstCode = buffer.IsMultiFace.Value;

                                // Privilege is overwritten by each entry and by the SDK, so the
                                // last entry read decides IsAdmin.
                                Privilege = buffer.Privilege;
                                // A fresh buffer per entry, since fingerprint and face lists keep
                                // the array itself and reusing one would overwrite earlier
                                // templates.
                                byte[] templateFingerOut = new byte[602400];

                                // A failed read only logs a message; the entry is skipped and the
                                // rest are still read.
                                var result = TalriliaSDK.GetEnrollData(handleIndex, firstCode, (int)buffer.BackupNumber,
                          ref Privilege, templateFingerOut, ref workNumber);
                                if (result != 1)
                                {
                                    var prmIP = (IPv4)this.GetValue("IPAddress");
                                    SendMessage($"Get Finger Or face in IP Address({prmIP}) Fail (Error {result.ToErrorString()})");
                                }
                                else if ((ConvertValues.IdentificationType(buffer.BackupNumber) == DeviceIdentificationType.FingerPrint) ||
                                ConvertValues.IdentificationType(buffer.BackupNumber) == DeviceIdentificationType.Face)
                                {
                                    // Fingerprint and face entries keep the whole template buffer;
                                    // faces are trimmed later when serialized.
                                    if (ConvertValues.IdentificationType(buffer.BackupNumber) == DeviceIdentificationType.FingerPrint)
                                        fingerPrints.Add(templateFingerOut);
                                    else if (ConvertValues.IdentificationType(buffer.BackupNumber) == DeviceIdentificationType.Face)
                                        faces.Add(templateFingerOut);
                                }
                                else if (ConvertValues.IdentificationType(buffer.BackupNumber) == DeviceIdentificationType.Password ||
                                ConvertValues.IdentificationType(buffer.BackupNumber) == DeviceIdentificationType.Card)
                                {
                                    // Password is the work number in decimal; card reverses the
                                    // work number's bytes and formats them as eight hex digits, so
                                    // on a little-endian machine 0x12345678 becomes "78563412",
                                    // which SetEmployee reverses back.
                                    if (ConvertValues.IdentificationType(buffer.BackupNumber) == DeviceIdentificationType.Password)
                                        password = workNumber.ToString();
                                    else if (ConvertValues.IdentificationType(buffer.BackupNumber) == DeviceIdentificationType.Card)
                                        card = BitConverter.ToInt32(BitConverter.GetBytes(workNumber).Reverse().ToArray(), 0).ToString("X8");
                                }
                            }
                            var TrafficData = new Employee();
                            TrafficData.IdentificationInfos = new List<IdentificationInfo>();
                            TrafficData.EmployeeCode = employeeCode;
                            TrafficData.FullName = "";
                            TrafficData.EmployeeExtraDatas = new List<EmployeeExtraData>();

                            // A privilege value of 1 marks an administrator; SetEmployee writes
                            // IsAdmin back as 1 or 0.
                            TrafficData.IsAdmin = Privilege == 1;
                            TrafficData.Inclusive = true;

                            // The first matching combination in this order decides the mode: for
                            // example faces plus a card with no fingerprints gives
                            // CardAndPassword, and a card alone gives CardOrFingerPrintOrPassword.
                            if (fingerPrints.Count != 0 && card != null && faces.Count != 0)
                                TrafficData.IdentificationType = IdentificationMode.FingerPrintAndCardAndPassword;
                            else if (fingerPrints.Count != 0 && card != null)
                                TrafficData.IdentificationType = IdentificationMode.FingerPrintAndCard;
                            else if (faces.Count != 0 && card != null)
                                TrafficData.IdentificationType = IdentificationMode.CardAndPassword;
                            else if (faces.Count != 0 && fingerPrints.Count != 0)
                                TrafficData.IdentificationType = IdentificationMode.FingerPrintAndPassword;
                            else if (fingerPrints.Count != 0)
                                TrafficData.IdentificationType = IdentificationMode.FingerPrint;
                            else if (card != null)
                                TrafficData.IdentificationType = IdentificationMode.CardOrFingerPrintOrPassword;
                            else if (faces.Count != 0)
                                TrafficData.IdentificationType = IdentificationMode.Facial;
                            else if (password != null)
                                TrafficData.IdentificationType = IdentificationMode.Password;
                            // Fingerprints are serialized as a count followed by each template's
                            // length and bytes.
                            if (fingerPrints.Count > 0)
                                using (var writeStream = new MemoryStream())
                                {
                                    var writer = new BinaryWriter(writeStream);
                                    writer.Write(fingerPrints.Count);
                                    foreach (var item in fingerPrints)
                                    {
                                        writer.Write(item.Length);
                                        writer.Write(item);
                                    }
                                    TrafficData.IdentificationInfos.Add(new IdentificationInfo { IdentificationType = DeviceIdentificationType.FingerPrint, IdentificationData = writeStream.ToArray() });
                                }
                            if (card != null)
                                TrafficData.IdentificationInfos.Add(new IdentificationInfo { IdentificationType = DeviceIdentificationType.Card, IdentificationData = CommonUtility.ConvertCardsToBinary(new[] { card }) });
                            // Faces use the same count-and-length layout that SetEmployee reads
                            // back.
                            if (faces.Count > 0)
                                using (var writeStream = new MemoryStream())
                                {
                                    var writer = new BinaryWriter(writeStream);
                                    writer.Write(faces.Count);
                                    foreach (var item in faces)
                                    {
                                        // Trailing zero bytes are dropped: in a 602400-byte buffer
                                        // whose last nonzero byte is at index 20079, the reversed
                                        // search finds 582320, so 20080 bytes are written.
                                        var dataLength = item.Length - item.Reverse().IndexOf(n => n != 0);
                                        writer.Write(dataLength);
                                        writer.Write(item, 0, dataLength);
                                    }
                                    TrafficData.IdentificationInfos.Add(new IdentificationInfo { IdentificationType = DeviceIdentificationType.Face, IdentificationData = writeStream.ToArray() });
                                }
                            // Stored as UTF-8 decimal digits, which SetEmployee decodes as ASCII
                            // and parses with int.TryParse.
                            if (password != null)
                                TrafficData.IdentificationInfos.Add(new IdentificationInfo { IdentificationType = DeviceIdentificationType.Password, IdentificationData = Encoding.UTF8.GetBytes(password) });

                            // Called once for each requested code found in the buffer, in the
                            // order given.
                            employeeReadyCallback.Invoke(TrafficData);
                        }
                    }
                }))
                    isSuccess = false;
            }
            else
                return Result.NeedReconnect;
            if (isSuccess)
                return Result.Success;
            return Result.Fail;
        }

        /// <summary>
        /// Lists every enrolled user and fills the employee buffer that GetEmployees depends on,
        /// reporting one Employee per distinct code.
        /// </summary>
        public override Result GetEmployeeSummaryInformations(Action<Employee> employeeReadyCallback, Boolean moreDetail)
        {
            var isSuccess = true;
            if (ConnectionState == ConnectionState.Connected)
            {
                var DeviceID = (Int32)this.GetValue("DeviceID");
                Int32 EnrollNumber = 0;
                Int32 Reserved = 0;
                Int32 BackupNumber = 0;
                Int32 Privilege = 0;
                Int32 Enable = 0;
                // The buffer is rebuilt on each call, so entries from an earlier read do not
                // linger.
                prvEmployeeBuffer.Clear();
                bool EndEmployee = false;
                int? faceON = null;
                if (!RunAction((handelIndex) =>
                {

                    // ReadAllUserID loads the user list into the SDK; GetAllUserID below then
                    // returns it one entry at a time.
                    int error = TalriliaSDK.ReadAllUserID(handelIndex);
                    if (error != 1)
                    {
                        var prmIP = (IPv4)this.GetValue("IPAddress");
                        SendMessage($"GetDeviceTime in IP Address({prmIP}) Fail (Error {error.ToErrorString()})");
                        isSuccess = false;
                    }
                    if (isSuccess)
                    {
                        do
                        {
                            // Reading continues while the SDK returns 1; any other return value
                            // ends the loop.
                            error = TalriliaSDK.GetAllUserID(handelIndex, ref EnrollNumber, ref BackupNumber, ref Privilege, ref Enable);
                            long prvFaceMultiSeparator = (long)Math.Pow(10, 9);
                            int separator = (int)Math.Pow(10, 8);
                            // Only enrollment numbers strictly between 10^8 and 10^9 are
                            // considered, so plain codes without a prefix are not buffered.
                            if (EnrollNumber < prvFaceMultiSeparator && separator < EnrollNumber)
                            {
                                // The raw number is kept before the prefix is stripped, so
                                // GetEmployees can fetch the record exactly as stored.
                                faceON = EnrollNumber;
                                var seperator = (EnrollNumber) / separator;
                                EnrollNumber %= separator;
                                // Prefixes 1 and 2 are kept, matching the slots used by
                                // SetEmployee; 300001234 would be skipped.
                                if (seperator < 3)
                                {
                                    if (error == 1)
                                    {
                                        // Later entries for an already-seen code are only added to
                                        // its list, so the callback fires once per code.
                                        if (prvEmployeeBuffer.ContainsKey(EnrollNumber))
                                        {
                                            var employeExtra = new EmployeExtra(Reserved, BackupNumber, Privilege, Enable);
                                            employeExtra.IsMultiFace = faceON;
                                            prvEmployeeBuffer[EnrollNumber].Add(employeExtra);
                                        }
                                        else
                                        {
                                            var employeExtra = new EmployeExtra(Reserved, BackupNumber, Privilege, Enable);
                                            employeExtra.IsMultiFace = faceON;
                                            prvEmployeeBuffer.Add(EnrollNumber, new List<EmployeExtra>() { employeExtra });
                                            // The summary Employee carries only the code, the
                                            // Inclusive flag and a fixed Card mode; full details
                                            // come from GetEmployees.
                                            var TrafficData = new Employee();
                                            TrafficData.EmployeeCode = EnrollNumber;
                                            TrafficData.EmployeeExtraDatas = new List<EmployeeExtraData>();
                                            // Inclusive is true only when Enable is 0.
                                            TrafficData.Inclusive = Enable == 0;
                                            TrafficData.IdentificationType = IdentificationMode.Card;
                                            employeeReadyCallback.Invoke(TrafficData);
                                        }
                                    }
                                    else
                                    {
                                        // -7 marks the end of the list and sets EndEmployee
                                        // instead of failing.
                                        if (error != -7)
                                        {
                                            var prmIP = (IPv4)this.GetValue("IPAddress");
                                            SendMessage($"GetDeviceTime in IP Address({prmIP}) Fail (Error {error.ToErrorString()})");
                                            isSuccess = false;
                                        }
                                        else
                                            EndEmployee = true;
                                    }
                                }
                            }
                        } while (error == 1);
                    }
                }))
                    isSuccess = false;
                // Reaching the end of the list sets the result to Success, even if a failure was
                // recorded earlier in this call.
                if (EndEmployee)
                    isSuccess = EndEmployee;
            }
            else
                return Result.NeedReconnect;
            if (isSuccess)
                return Result.Success;
            return Result.Fail;
        }

        /// <summary>
        /// Writes up to two faces, one card and one password for the employee, then commits them
        /// with SaveEnrollData. With overwrite, each existing record is deleted before it is
        /// written, and delete errors are logged without failing.
        /// </summary>
        public override Result SetEmployee(bool overwrite, Employee employee)
        {
            var isSuccess = true;
            if (ConnectionState == ConnectionState.Connected)
            {
                Int32 Card = 0;
                Int32 Password = 0;
                List<byte[]> faces = new List<byte[]>();
                // Face data is read as a count followed by, for each face, a length and that many
                // bytes, the layout GetEmployees writes.
                if (employee.IdentificationInfos.Any(n => n.IdentificationType == DeviceIdentificationType.Face))
                {
                    var face = employee.IdentificationInfos.First(n => n.IdentificationType == DeviceIdentificationType.Face);
                    using (var readStream = new MemoryStream(face.IdentificationData))
                    {
                        var reader = new BinaryReader(readStream);
                        var facesCount = reader.ReadInt32();
                        for (int i = 0; i < facesCount; i++)
                        {
                            // Each face is copied into a 602400-byte buffer padded with zeros;
                            // CopyTo throws if a stored face is longer than that.
                            byte[] facesin = new byte[602400];
                            var facesSize = reader.ReadInt32();
                            var facesTemp = reader.ReadBytes(facesSize);
                            facesTemp.CopyTo(facesin, 0);
                            faces.Add(facesin);
                        }
                    }
                }

                var prmDeviceID = (Int32)this.GetValue("DeviceID");
                int faceIndex = 0;
                int pass = 0;
                // The cast fails only where the code does not fit Int32; the value is replaced
                // below for each record type.
                Int32 employeeCode = (Int32)employee.EmployeeCode;
                if (!RunAction((handlelIndex) =>
                {
                    // Face slots start at prefix 1, so the first face goes to code + 10^8.
                    faceIndex = 1;
                    foreach (var face in faces)
                    {
                        // For code 1234 the first face is written to 100001234 and the second to
                        // 200001234.
                        employeeCode = (int)(employee.EmployeeCode + Math.Pow(10, 8) * faceIndex);
                        if (overwrite)
                        {
                            var err = TalriliaSDK.DeleteEnrollData(handlelIndex, employeeCode, 0x1E);
                            if (err != 1)
                            {
                                var prmIP = (IPv4)this.GetValue("IPAddress");
                                SendMessage($"DeleteEnrollData (Face) in IP Address({prmIP}) Fail (Error {err.ToErrorString()})");
                            }
                        }
                        var err2 = TalriliaSDK.PutEnrollData(handlelIndex,
                        employeeCode, 0x1E, employee.IsAdmin ? 1 : 0, face, pass);

                        if (err2 != 1)
                        {
                            var prmIP = (IPv4)this.GetValue("IPAddress");
                            SendMessage($"PutEnrollData (Face) in IP Address({prmIP}) Fail (Error {err2.ToErrorString()})");
                            isSuccess = false;
                        }
                        // Only two faces fit; a third and later faces are ignored.
                        if (++faceIndex >= 3)
                            break;
                    }
                    // With overwrite, the face slots left unused are cleared: one face written
                    // means slot 2 is deleted.
                    for (; faceIndex < 3; ++faceIndex)
                        if (overwrite)
                        {
                            employeeCode = (int)(employee.EmployeeCode + Math.Pow(10, 8) * faceIndex);
                            var err = TalriliaSDK.DeleteEnrollData(handlelIndex, employeeCode, 0x1E);
                            if (err != 1)
                            {
                                var prmIP = (IPv4)this.GetValue("IPAddress");
                                SendMessage($"DeleteEnrollData (Face) in IP Address({prmIP}) Fail (Error {err.ToErrorString()})");
                            }
                        }
                    // Card and password both share the prefix-1 enrollment number with the first
                    // face.
                    employeeCode = (int)employee.EmployeeCode + (int)Math.Pow(10, 8);
                    if (employee.IdentificationInfos.Any(n => n.IdentificationType == DeviceIdentificationType.Card))
                    {
                        var cards = CommonUtility.ConvertCardsFromBinaryStrings(employee.IdentificationInfos.First(n => n.IdentificationType == DeviceIdentificationType.Card).IdentificationData);
                        foreach (var card in cards)
                        {
                            // Only the first card that parses as hex is written, because the loop
                            // breaks after it; cards that fail to parse are skipped.
                            if (int.TryParse(card, NumberStyles.HexNumber, null, out Card))
                            {
                                byte[] TempLate = new byte[40];
                                if (overwrite)
                                {
                                    var err = TalriliaSDK.DeleteEnrollData(handlelIndex, employeeCode, 0x0B);
                                    if (err != 1)
                                    {
                                        var prmIP = (IPv4)this.GetValue("IPAddress");
                                        SendMessage($"DeleteEnrollData (Face) in IP Address({prmIP}) Fail (Error {err.ToErrorString()})");
                                    }
                                }
                                // The card's bytes are reversed before writing, the inverse of the
                                // reversal in GetEmployees: "78563412" becomes 0x12345678.
                                Card = (BitConverter.ToInt32(BitConverter.GetBytes(Card).Reverse().ToArray(), 0));
                                TalriliaSDK.SetPasswordAndCardToEnrollDataBuf(TempLate, 0x0B, Card);
                                var err2 = TalriliaSDK.PutEnrollData(handlelIndex,
                                employeeCode, 0x0B, employee.IsAdmin ? 1 : 0, TempLate, Card);
                                if (err2 != 1)
                                {
                                    var prmIP = (IPv4)this.GetValue("IPAddress");
                                    SendMessage($"PutEnrollData (Card) in IP Address({prmIP}) Fail (Error {err2.ToErrorString()})");
                                    isSuccess = false;
                                }
                                break;
                            }
                        }
                    }
                    if (employee.IdentificationInfos.Any(n => n.IdentificationType == DeviceIdentificationType.Password))
                    {
                        var passwordData = employee.IdentificationInfos.First(n => n.IdentificationType == DeviceIdentificationType.Password).IdentificationData;
                        // A password that does not parse as an integer is skipped without error.
                        if (int.TryParse(Encoding.ASCII.GetString(passwordData), out Password))
                        {
                            if (overwrite)
                            {
                                var err = TalriliaSDK.DeleteEnrollData(handlelIndex, employeeCode, 0x0A);
                                if (err != 1)
                                {
                                    var prmIP = (IPv4)this.GetValue("IPAddress");
                                    SendMessage($"DeleteEnrollData (Face) in IP Address({prmIP}) Fail (Error {err.ToErrorString()})");
                                }
                            }
                            byte[] TempLate = new byte[40];
                            TalriliaSDK.SetPasswordAndCardToEnrollDataBuf(TempLate, 0x0A, Password);
                            var err2 = TalriliaSDK.PutEnrollData(handlelIndex,
                            employeeCode, 0x0A, employee.IsAdmin ? 1 : 0, TempLate, Password);
                            if (err2 != 1)
                            {
                                var prmIP = (IPv4)this.GetValue("IPAddress");
                                SendMessage($"PutEnrollData (Password) in IP Address({prmIP}) Fail (Error {err2.ToErrorString()})");
                                isSuccess = false;
                            }
                        }
                    }
                    // Enrollment changes are committed only here; a failure here fails the whole
                    // call.
                    var err3 = TalriliaSDK.SaveEnrollData(handlelIndex);
                    if (err3 != 1)
                    {
                        var prmIP = (IPv4)this.GetValue("IPAddress");
                        SendMessage($"SaveEnrollData (Face) in IP Address({prmIP}) Fail (Error {err3.ToErrorString()})");
                        isSuccess = false;
                    }
                }))
                    isSuccess = false;
            }
            else
                return Result.NeedReconnect;
            if (isSuccess)
                return Result.Success;
            return Result.Fail;
        }

        /// <summary>
        /// Bulk writes are refused, so callers must send one employee at a time.
        /// </summary>
        public override Result SetEmployee(bool overwrite, List<Employee> employee)
        {
            return Result.InvalidActionRequest;
        }

        /// <summary>
        /// Sets the terminal clock from the date and time given. Missing parts are kept from the
        /// device, and with no settings at all the clock is synced to the local clock.
        /// </summary>
        public override Result SetGeneralSetting(GeneralSettings setting)
        {
            var isSuccess = true;
            if (ConnectionState == ConnectionState.Connected)
            {
                // With both parts given, the terminal is set to that date at that time of day.
                if (setting.Time != null && setting.Date != null)
                {
                    if (!RunAction((handelIndex) =>
                    {
                        var prmDeviceID = (Int32)this.GetValue("DeviceID");

                        int result = TalriliaSDK.SetDeviceTime(handelIndex, setting.Date.Value.Date.Add(setting.Time.Value));

                        if (result != 1)
                        {
                            var prmIP = (IPv4)this.GetValue("IPAddress");
                            SendMessage($"SetDeviceTime in IP Address({prmIP}) Fail (Error {result.ToErrorString()})");
                            isSuccess = false;
                        }
                    }))
                        isSuccess = false;
                }
                else if (setting.Time != null)
                {
                    // With only Time given, the device's current date is kept and its time of day
                    // replaced: a device at 17:05:12 with Time 08:30:00 becomes 08:30:00 on the
                    // same date.
                    if (!RunAction((handelIndex) =>
                    {
                        var prmDeviceID = (Int32)this.GetValue("DeviceID");

                        DateTime deviceTime = DateTime.Now;
                        int result = TalriliaSDK.GetDeviceTime(handelIndex, ref deviceTime);
                        if (result != 1)
                        {
                            var prmIP = (IPv4)this.GetValue("IPAddress");
                            SendMessage($"SetDeviceTime in IP Address({prmIP}) Fail (Error {result.ToErrorString()})");
                            isSuccess = false;
                        }
                        else
                        {
                            deviceTime = deviceTime.Date.Add(setting.Time.Value);

                            result = TalriliaSDK.SetDeviceTime(handelIndex, deviceTime);

                            if (result != 1)
                            {
                                var prmIP = (IPv4)this.GetValue("IPAddress");
                                SendMessage($"SetDeviceTime in IP Address({prmIP}) Fail (Error {result.ToErrorString()})");
                                isSuccess = false;
                            }
                        }
                    }))
                        isSuccess = false;
                }
                else if (setting.Date != null)
                {
                    // With only Date given, the device's time of day is kept on the new date.
                    if (!RunAction((handelIndex) =>
                    {
                        var prmDeviceID = (Int32)this.GetValue("DeviceID");

                        DateTime deviceTime = DateTime.Now;
                        int result = TalriliaSDK.GetDeviceTime(handelIndex, ref deviceTime);
                        if (result != 1)
                        {
                            var prmIP = (IPv4)this.GetValue("IPAddress");
                            SendMessage($"SetDeviceTime in IP Address({prmIP}) Fail (Error {result.ToErrorString()})");
                            isSuccess = false;
                        }
                        else
                        {
                            deviceTime = setting.Date.Value.Date.Add(deviceTime.TimeOfDay);

                            result = TalriliaSDK.SetDeviceTime(handelIndex, deviceTime);

                            if (result != 1)
                            {
                                var prmIP = (IPv4)this.GetValue("IPAddress");
                                SendMessage($"SetDeviceTime in IP Address({prmIP}) Fail (Error {result.ToErrorString()})");
                                isSuccess = false;
                            }
                        }
                    }))
                        isSuccess = false;
                }
                else if (setting.Time == null && setting.Date == null && setting.Language == null
                    && setting.FunctionMode == null)
                {
                    // Only when no setting is given at all is the device set to DateTime.Now; a
                    // request with only Language or FunctionMode returns InvalidActionRequest.
                    if (!RunAction((handelIndex) =>
                    {
                        var prmDeviceID = (Int32)this.GetValue("DeviceID");

                        var result = TalriliaSDK.SetDeviceTime(handelIndex, DateTime.Now);
                        if (result != 1)
                        {
                            var prmIP = (IPv4)this.GetValue("IPAddress");
                            SendMessage($"SetDeviceTime in IP Address({prmIP}) Fail (Error {result.ToErrorString()})");
                            isSuccess = false;
                        }
                    }))
                        isSuccess = false;
                }
                else
                    return Result.InvalidActionRequest;
            }
            else
                return Result.NeedReconnect;
            if (isSuccess)
                return Result.Success;
            return Result.Fail;
        }

        /// <summary>
        /// Reads the terminal clock and splits it into Date and Time.
        /// </summary>
        public override Result GetGeneralSettings(out GeneralSettings setting)
        {
            var isSuccess = true;
            setting = new GeneralSettings();
            if (ConnectionState == ConnectionState.Connected)
            {
                var deviceTime = DateTime.Now;
                if (!RunAction((handelIndex) =>
                {
                    var prmDeviceID = (Int32)this.GetValue("DeviceID");

                    var result = TalriliaSDK.GetDeviceTime(handelIndex, ref deviceTime);
                    if (result != 1)
                    {
                        var prmIP = (IPv4)this.GetValue("IPAddress");
                        SendMessage($"GetDeviceTime in IP Address({prmIP}) Fail (Error {result.ToErrorString()})");
                        isSuccess = false;
                    }
                }))
                    isSuccess = false;
                
                // Fields are filled only on success, so a failed read leaves them at the
                // GeneralSettings defaults.
                if (isSuccess)
                {
                    setting.Time = deviceTime.TimeOfDay;
                    setting.Date = deviceTime.Date;
                }
            }
            else
                return Result.NeedReconnect;
            if (isSuccess)
                return Result.Success;
            return Result.Fail;
        }

        /// <summary>
        /// Sets the connection state from a fresh ping and always returns Success, leaving retries
        /// to later calls.
        /// </summary>
        public override Result CheckAndReconnect()
        {
            if (CheckPing())
                OnConnectionState(ConnectionState.Connected);
            else
                OnConnectionState(ConnectionState.WaitingForConnection);

            // Re-enables a terminal left disabled by an earlier RunAction; RunAction itself
            // disables and re-enables, so success there also sets the flag back to true.
            if (!prvIsEnableDevice && ConnectionState == ConnectionState.Connected)
            {
                var prmDeviceID = (Int32)this.GetValue("DeviceID");

                RunAction((handelIndex) =>
                {
                    var result = TalriliaSDK.EnableDevice(handelIndex, 1);
                    if (result != 1)
                    {
                        var prmIP = (IPv4)this.GetValue("IPAddress");
                        SendMessage($"Enable device in IP Address({prmIP}) Fail (Error {result.ToErrorString()})");
                    }
                });
            }

            return Result.Success;
        }

        public override void CleanError()
        {
        }

        /// <summary>
        /// The list contains Password, Card and Face.
        /// </summary>
        public override Result GetSupportedIdentificationTypes(out List<DeviceIdentificationType> types)
        {
            types = new[]
            {
                DeviceIdentificationType.Password,
                DeviceIdentificationType.Card,
                DeviceIdentificationType.Face
            }.ToList();
            return Result.Success;
        }

        /// <summary>
        /// Returns true only when the ping succeeds; timeouts and exceptions both give false.
        /// </summary>
        private Boolean CheckPing()
        {
            try
            {
                // One-byte payload with a 1000 ms timeout, so an unreachable device costs about a
                // second per check.
                var ping = prvPing.Send(this.GetValue("IPAddress").ToString(), 1000, new byte[] { 55 });
                if (ping.Status == IPStatus.Success)
                    return true;
            }
            catch
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Runs Info on the dispatcher thread with a fresh connection handle and returns false when
        /// connecting, disabling or re-enabling fails. The action's own failures are not part of
        /// this result, which is why callers also track isSuccess inside the action.
        /// </summary>
        private Boolean RunAction(Action<int> Info)
        {
           
            var IP = (IPv4)this.GetValue("IPAddress");
            var Port = (UInt16)this.GetValue("Port");
            var DeviceID = (Int32)this.GetValue("DeviceID");
            bool isSuccess;
            Dispatchar.Invoke<object, bool>((o) =>
            {
                var IPIP = IP.ToString();
                // A handle of 0 or below means the connection failed and the message reports it
                // through ToErrorString.
                int handelIndex = TalriliaSDK.Connect(DeviceID, IP.ToString(), Port, 5000, 0, 0, 1262);
                if (handelIndex <= 0)
                {
                    SendMessage($"SetIPAddress Error({handelIndex.ToErrorString()})");
                    return false;
                }
                int result = 0;
                // The terminal is disabled while the step runs, and a failure here stops before
                // Info is called.
                result = TalriliaSDK.EnableDevice(handelIndex, 0);
                if (result != 1)
                {
                    SendMessage($"Enable device in IP Address({IP}) Fail (Error {result.ToErrorString()})");
                    return false;
                }
                // Set before Info runs, so if re-enabling later fails the flag stays false for
                // CheckAndReconnect.
                prvIsEnableDevice = false;
                Info.Invoke(handelIndex);
                // Re-enabled after the step; only then is the flag restored and the handle closed.
                result = TalriliaSDK.EnableDevice(handelIndex, 1);
                if (result != 1)
                {
                    SendMessage($"Enable device in IP Address({IP}) Fail (Error {result.ToErrorString()})");
                    return false;
                }
                prvIsEnableDevice = true;
                TalriliaSDK.Disconnect(handelIndex);
                return true;
            }, null, out isSuccess);
            return isSuccess;
        }

        /// <summary>
        /// Returns a null schema with Success.
        /// </summary>
        public override Result GetSpecialSettingSchema(string culture, out SettingInfo settingSchema)
        {
            settingSchema = null;
            return Result.Success;
        }
    }
}
