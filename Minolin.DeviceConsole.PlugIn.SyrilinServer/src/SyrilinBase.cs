/*
 * Adapts a family of networked attendance terminals to the console's DevicePlugIn contract:
 * employees, traffic logs, general and special settings, firmware updates and credential capture
 * each become calls on one static SDK object that every instance shares. Connect creates that SDK
 * the first time, together with a listener whose callbacks go to the static dispatchers, and the
 * dispatchers route each callback by sender IP through the Instances map to the matching instance.
 * Disconnect removes the instance and drops the SDK once the map is empty. Many device
 * conversations lock on the instance, so calls to one device run one at a time while different
 * devices can run in parallel. Downloaded and live records are raised through OnTrafficReceived,
 * and the marks the console hands back through MarkTraffic are queued and sent to the device by a
 * single background worker that coordinates through prvMarkThreadState.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;

using Solmevel;
using Solmevel.PlugInManagement;
using ConnectionState = Solmevel.PlugInManagement.ConnectionState;
using Solmevel.Localization;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.PlugIn.SyrilinServer.Properties;
using Minolin.Utility.Fingerprint.Union;

using VelteVia;

namespace Minolin.DeviceConsole.PlugIn.SyrilinServer
{
    /// <summary>
    /// The three Category attributes declare the credential groups the console may send, indexed 0
    /// to 2: password, card and extracted fingerprint. The PlugInParameter attributes declare the
    /// per-device values the host fills in. BlockingTimeout defaults to 2000, and Connect reads it
    /// back through GetValue. The IPv4 address is read by Connect, UniqueKey and UpdateDevice.
    /// CheckPeriod is declared with a default of 15.
    /// </summary>
    [Minolin.DeviceConsole.Service.PlugIn.Category(0, "Password", new[] { Minolin.DeviceConsole.Service.PlugIn.DeviceIdentificationType.Password })]
    [Minolin.DeviceConsole.Service.PlugIn.Category(1, "Card", new[] { Minolin.DeviceConsole.Service.PlugIn.DeviceIdentificationType.Card })]
    [Minolin.DeviceConsole.Service.PlugIn.Category(2, "Virdi Compatible", new[] { Minolin.DeviceConsole.Service.PlugIn.DeviceIdentificationType.FingerprintExtracted })]
    [PlugInParameter("CheckPeriod", typeof(byte?), DefaultValue = "15")]
    [PlugInParameter("BlockingTimeout", typeof(int?), DefaultValue = "2000")]
    [PlugInParameter("IPAddress", typeof(IPv4), "IP Address")]
    public abstract class SyrilinBase : DevicePlugIn
    {
        // Passed as the blocking flag to nearly every SDK call, so the methods below read the out
        // and ref results right after each call returns. The one exception is the MacAddress read
        // in GetSpecialSettings, which passes a literal true.
        public const bool IsBlocking = true;
        // Used in two ways. It is the retry count handed to most SDK calls, and it also scales the
        // expected totals in traffic progress, so 10 downloaded records give a total of 30.
        // UpdateDevice uses it as the bound for its ping and discovery loops, and for ping it also
        // sets the number of 5 s attempts.
        public const int CountTry = 3;
        public const string Marked = "marked";
        // Used as the DeviceTypeKey on employee extra data, both when SetEmployee filters the
        // incoming entries and when GetEmployees builds them. It is also the key that ExtraOptions
        // is created with, and the category for the extra-property schema.
        public const string SyrilinEmployeeCategoryName = "Syrilin";

        // One SDK object for the whole process. Connect creates it and Disconnect clears it once
        // no instance is left. Each call names its target device by IP and port, so the object
        // itself carries no per-device state. Any device method that runs while it is null throws
        // NullReferenceException.
        protected static VelteVia.CCommands SyrilinSDK;
        // Maps a trimmed device IP string to its plug-in instance. The two static dispatchers look
        // up senders here, and Disconnect removes the entry keyed by IPDevice. A key must equal
        // the IP text the SDK reports after Trim, or callbacks from that device are not routed.
        protected static ConcurrentDictionary<string, SyrilinBase> Instances = new ConcurrentDictionary<string, SyrilinBase>();

        // Set from the MarkCountThreshold appSetting by the static constructor. If that value
        // fails to parse, the rest of the constructor is skipped, including MarkTrafficCheckPeriod
        // and ExtraOptions.
        private static int MarkCountThreshold;
        private static TimeSpan MarkTrafficCheckPeriod;
        // A single matcher shared by every instance. GeIdentificationFormTerminal calls
        // SetTemplateFormat on it before each comparison, so its format setting carries over from
        // one enrollment to the next.
        private static UCBioApi sUCBioApi = new UCBioApi();

        // Created once from the category name. CheckAndReconnect asks it through IsCheckNowTime
        // whether the clock-sync window is open.
        protected static XmlExtraOptions ExtraOptions;
        [ResourceBound("Syrilin V5")]
        private string prvDescription = "";
        // Set by Connect from the IPAddress parameter after trimming. It is passed to every SDK
        // call, it is the key Disconnect removes from Instances, and OnServerModeDevice compares
        // incoming request IPs against it.
        protected string IPDevice;
        // The device port passed to every SDK call. Connect opens the shared listener on this
        // value minus one, so a port of 5005 gives a listener on 5004.
        protected ushort PortDevice;
        // The per-call SDK timeout in milliseconds. Connect sets it from the BlockingTimeout
        // parameter and uses 2000 when that parameter is null. Some calls scale it: bulk and
        // single deletes use five times the value, card capture three times, and fingerprint
        // minutiae capture five times.
        protected int BlockingTimeout;
        private bool prvSetTimeDevice;

        private VelteVia.CUDP.SystemVariable SVariable = VelteVia.CUDP.SystemVariable.MifareCard;

        // Marks waiting to be confirmed on the device. MarkTraffic enqueues them and the one
        // MarkCall worker dequeues them, so the device receives marks in the order the console
        // returned them.
        private ConcurrentQueue<MarkData> prvMarks = new ConcurrentQueue<MarkData>();
        // Starts at 1, the idle state, so the first MarkTraffic call wins the compare-exchange and
        // starts the worker.
        private int prvMarkThreadState = 1;

        static SyrilinBase()
        {
            // Both config values must parse. If either one fails, the exception is swallowed and
            // ExtraOptions stays null, so CheckAndReconnect would fail once
            // UpdatedDeviceTimePeriodically is on.
            try
            {
                // AppSettings.Get returns null for a missing key. The parse below then throws, and
                // that exception is replaced with a FileNotFoundException that carries the raw
                // setting text.
                var ThresholdD = ConfigurationManager.AppSettings.Get("MarkCountThreshold");
                var TrafficCheckPeriodD = ConfigurationManager.AppSettings.Get("MarkTrafficCheckPeriod");
                try
                {
                    MarkCountThreshold = int.Parse(ThresholdD);
                }
                catch (Exception)
                {
                    // The FileNotFoundException thrown here is caught by the outer empty catch, so
                    // it never leaves the static constructor. The type still initialises, just
                    // without the values that come later.
                    throw new FileNotFoundException("Syrilin Server MarkCountThreshold In " + ThresholdD + " can not Parse To Int");
                }

                try
                {
                    // TimeSpan.Parse takes the usual [d.]hh:mm[:ss] text, so a setting of 00:05:00
                    // gives five minutes and 1.00:00:00 gives one day.
                    MarkTrafficCheckPeriod = TimeSpan.Parse(TrafficCheckPeriodD);
                }
                catch (Exception)
                {
                    throw new FileNotFoundException("Syrilin Server MarkTrafficCheckPeriod In " + TrafficCheckPeriodD + " can not Parse To TimeSpan");
                }

                ExtraOptions = new XmlExtraOptions(SyrilinEmployeeCategoryName);
            }
            catch
            {

            }

        }

        private static void OnServerModeDeviceDispatcher(byte[] data, VelteVia.CUDP.ServerModeDataType dataType, ulong? personelCode,
                                                     VelteVia.CUDP.ServerModeCommand command, string IP)
        {
            SyrilinBase currInstance;
            // Live callbacks come from the single shared listener. They are routed to an instance
            // by the trimmed sender IP, and an unknown IP is skipped.
            if (SyrilinBase.Instances.TryGetValue(IP.Trim(), out currInstance))
                currInstance.OnServerModeDevice(data, dataType, personelCode, command, IP);
            // Every server-mode callback, whether routed or not, is also logged through the first
            // registered instance, because a static method has no SendMessage of its own. When no
            // instance is registered, nothing is logged.
            if (SyrilinBase.Instances.Keys.Count > 0)
                SyrilinBase.Instances[SyrilinBase.Instances.Keys.First()].SendMessage("ConnectionEventSyrilin TCP F " + IP.Trim(), MessageType.Warning);

        }

        // Static entry for the live traffic lines the shared listener pushes. The raw line is
        // handed to the instance registered for the trimmed sender IP, and that instance parses it
        // in OnLiveTrafficLog.
        public static void OnLiveTrafficLogDispatcher(string traffic, string deviceIP)
        {
            // first is null when no instance is registered. In that case the unknown-IP message is
            // skipped.
            var first = SyrilinBase.Instances.FirstOrDefault().Value;
            SyrilinBase subsInstance;
            if (SyrilinBase.Instances.TryGetValue(deviceIP.Trim(), out subsInstance))
            {
                // The line is parsed and raised only while the instance has RealTimeTraffic on,
                // and otherwise it is dropped. The "OnLiveTrafficLog send" message below is logged
                // in both cases.
                if (subsInstance.RealTimeTraffic)
                {
                    subsInstance.SendMessage(string.Format(" OnLiveTrafficLogDispatcher {0}", DateTime.Now), MessageType.Success);
                    subsInstance.OnLiveTrafficLog(traffic, deviceIP);
                }
                subsInstance.SendMessage(string.Format("OnLiveTrafficLog send {0}", DateTime.Now), MessageType.Success);
            }
            else
                first?.SendMessage("DeviceIP not Find :" + deviceIP, MessageType.Warning);
        }
        // Downloads only the records the device flags as new, over the full date range, and raises
        // each parsed one as a TrafficAvailableEventArgs. The Mark carried with each record is
        // what the console later passes to MarkTraffic, so the device can be told which records
        // were taken.
        public override Result GetNewTraffics()
        {
            bool isNewTrafic = true;
            // Locks on the instance, not on the shared SDK. A download cannot overlap other locked
            // conversations with this same device, but downloads from different devices can run at
            // the same time.
            lock (this)
            {
                MarkData LastMarkData = null;
                try
                {
                    List<string> Logs;
                    int p;

                    // On success, Logs holds one text record per traffic entry, and the TTraffic
                    // constructor parses each one below.
                    VelteVia.CUDP.ResultCode v_Verity = SyrilinSDK.GetLogData(isNewTrafic, DateTime.MinValue, DateTime.MaxValue, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, out Logs, 0, out p);
                    if (v_Verity == VelteVia.CUDP.ResultCode.Success)
                    {
                        UInt32 countC = 0;
                        foreach (var itr in Logs)
                        {
                            countC++;
                            // LastTraffic is cleared on the previous mark once another record
                            // follows. Only the final mark of the batch ends up true, and
                            // MarkTraffic uses that to complete the progress report.
                            if (LastMarkData != null)
                                LastMarkData.LastTraffic = null;

                            // If TTraffic cannot parse a record, or raising it throws, the record
                            // is logged and skipped and the loop continues. LastMarkData keeps
                            // pointing at the last record that was raised successfully.
                            try
                            {
                                SendMessage("Taffic ------ " + itr, MessageType.Success);
                                TTraffic trafficClassChild = new TTraffic(itr);
                                // The expected total is the record count times CountTry. Progress
                                // is measured against this scaled figure.
                                var args = new TrafficAvailableEventArgs(this, (uint)(Logs.Count * CountTry), (1), trafficClassChild.DateTime, trafficClassChild.UserID, trafficClassChild.TType, 0, null, trafficClassChild.IdentificationMode, true, false, trafficClassChild.Mark, false);

                                // LastMarkData is updated only after OnTrafficReceived returns. A
                                // record whose raising throws therefore never becomes the batch's
                                // last mark.
                                OnTrafficReceived(args);
                                LastMarkData = trafficClassChild.Mark;

                            }
                            catch (Exception)
                            {
                                SendMessage("GetNewTraffics  : " + itr, MessageType.Warning);
                            }
                        }

                        if (LastMarkData != null)
                            LastMarkData.LastTraffic = true;

                        // An empty download is still reported once with null args, so the console
                        // sees the download end.
                        if (Logs.Count <= 0)
                        {
                            OnTrafficReceived(null);
                        }
                        return Result.Success;

                    }
                    // A failed download goes through ConvertResult, so a device timeout reaches
                    // the console as NotAvailable rather than Fail.
                    return ConvertResult(v_Verity, "GetNewTraffics");
                }
                catch (Exception ex)
                {
                    // When an unexpected exception stops the loop, the last good mark still gets
                    // LastTraffic true. Its progress report can then complete once that mark comes
                    // back through MarkTraffic.
                    if (LastMarkData != null)
                        LastMarkData.LastTraffic = true;
                    SendMessage("GetNewTraffics Message:" + ex.Message + " \n InnerException:" + (ex.InnerException == null ? "" : ex.InnerException.Message), MessageType.Warning);
                    return Result.Fail;
                }
            }
        }


        public override Result ClearTraffics()
        {
            return Result.NotSupported;
        }
        // The six standard traffic types this plug-in reports. ConvertFileTraffic maps device
        // codes onto five of them, and any code it does not recognise falls back to Entrance.
        public override Result GetSupportedStandardTrafficTypes(out List<TrafficType> types)
        {
            types = new List<TrafficType>();
            types.Add(TrafficType.Entrance);
            types.Add(TrafficType.Exit);
            types.Add(TrafficType.MealToPay);
            types.Add(TrafficType.Mission);
            types.Add(TrafficType.AfterHour);
            types.Add(TrafficType.Other);

            return Result.Success;
        }

        // Card, extracted fingerprint and password, the same three groups declared by the Category
        // attributes on the class.
        public override Result GetSupportedIdentificationTypes(out List<DeviceIdentificationType> types)
        {
            types = new List<DeviceIdentificationType>();
            types.Add(DeviceIdentificationType.Card);
            types.Add(DeviceIdentificationType.FingerprintExtracted);
            types.Add(DeviceIdentificationType.Password);
            return Result.Success;
        }




        // Lists every user code on the device, reads each user's record, and hands one Employee at
        // a time to the callback. With moreDetail on, IdentificationInfos records only which
        // credential kinds exist. No fingerprint, card or password bytes are copied, unlike in
        // GetEmployees.
        public override Result GetEmployeeSummaryInformations(Action<Employee> employeeReadyCallback, bool moreDetail)
        {
            lock (this)
            {
                List<string> userCodes;
                var res = SyrilinSDK.GetUserList(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, out userCodes);

                // userCodes?.Count logs an empty value when the SDK leaves the list null.
                SendMessage(string.Format("GetEmployeeSummaryInformations GetUserList userCodes Count:{0}", userCodes?.Count), MessageType.Success);
                if (res == VelteVia.CUDP.ResultCode.Success)
                {
                    if (userCodes != null)
                    {
                        VelteVia.clsUserInfo itInfo = new VelteVia.clsUserInfo();
                        foreach (var itr in userCodes)
                        {
                            // long.Parse throws on a code that is not a decimal number. The
                            // exception leaves the method, and the lock is released as the lock
                            // statement unwinds.
                            res = SyrilinSDK.GetUserData(long.Parse(itr), IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, ref itInfo, Encoding);
                            if (res == VelteVia.CUDP.ResultCode.Success)
                            {
                                Employee employee = new Employee()
                                {
                                    EmployeeCode = long.Parse(itr),
                                    IdentificationType = ConvertAuthenticationMode(itInfo.AuthenticationMode),
                                    FullName = itInfo.Name,
                                    IsAdmin = itInfo.IsAdmin,
                                    Inclusive = !itInfo.InActive,
                                    IdentificationInfos = new System.Collections.Generic.List<IdentificationInfo>(),
                                    EmployeeExtraDatas = new List<EmployeeExtraData>()
                                };
                                if (moreDetail)
                                {
                                    // An FPID above zero is read as meaning the user has
                                    // fingerprints on the device. SetEmployee stores either the
                                    // packed finger IDs or 0 in this field, depending on the path
                                    // it takes.
                                    if (itInfo.FPID > 0)
                                    {
                                        byte[] fingerData = new byte[0];
                                        res = SyrilinSDK.GetFingerPrintData(itInfo.PersonnelID, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, ref fingerData);
                                        // res keeps this failure until the next user's GetUserData
                                        // overwrites it. If the failure happens on the last user,
                                        // it becomes the method's result, even though that
                                        // employee is still handed to the callback.
                                        if (res != VelteVia.CUDP.ResultCode.Success)
                                        {
                                            ConvertResult(res, "GetEmployeeSummaryInformations by More Details GetFingerPrintData");
                                        }
                                        else
                                        {
                                            using (MemoryStream ms = new MemoryStream(fingerData))
                                            {
                                                try
                                                {
                                                    // One FingerprintExtracted entry is added for each
                                                    // profile the import returns, not for each finger.
                                                    // If the import throws, nothing is added and the
                                                    // error is swallowed.
                                                    var rec = Minolin.Utility.Fingerprint.Union.FingerPrintProfile.ImportFromVirdiSensor(ms);
                                                    employee.IdentificationInfos.AddRange(rec.Select(n => new IdentificationInfo()
                                                    {
                                                        IdentificationType = DeviceIdentificationType.FingerprintExtracted
                                                    }));
                                                }
                                                catch (Exception) { }
                                            }
                                        }
                                    }
                                    // An RFID of -1, or the no-card number that SetCard writes, marks a
                                    // user with no card.
                                    if (itInfo.RFID != -1 && itInfo.RFID != 0x00ffffffffff)
                                    {
                                        employee.IdentificationInfos.Add(new IdentificationInfo()
                                        {
                                            IdentificationType = DeviceIdentificationType.Card
                                        });
                                    }
                                    // A password counts as present when any byte is non-zero.
                                    if (itInfo.Password.Any(n => n != 0))
                                    {
                                        employee.IdentificationInfos.Add(new IdentificationInfo()
                                        {
                                            IdentificationType = DeviceIdentificationType.Password
                                        });
                                    }
                                }

                                // The callback runs while this instance's lock is held. Other
                                // threads that call locked methods on the same instance wait until
                                // the whole listing ends.
                                employeeReadyCallback(employee);
                            }
                            else
                            {
                                SendMessage(string.Format("GetEmployeeSummaryInformations GetUserData return result:{0}", res), MessageType.Success);
                                // The listing stops at the first user whose data cannot be read,
                                // and that failure code becomes the method result.
                                break;
                            }


                        }
                    }
                }
                // If GetUserList failed, the loop never ran and res still holds its code. If a
                // user read failed, res holds that failing code, so the console gets the first
                // failure's mapped result.
                return ConvertResult(res, "GetEmployeeSummaryInformations");
            }
        }
        // Builds a device user record from the console Employee and writes it in one of three
        // ways. With a fingerprint, the user and templates go together. With other credentials
        // only, the user data alone is sent. With no credentials, nothing is written. Relays,
        // special options, card and password are filled in before the write, and overwrite deletes
        // the existing user first.
        public override Result SetEmployee(bool overwrite, Employee employee)
        {
            lock (this)
            {
                VelteVia.clsUserInfo users = new VelteVia.clsUserInfo();
                // PersonnelID and FPID both start as the employee code. Later, FPID becomes either
                // the packed finger IDs or 0, depending on which write path is taken.
                users.FPID = employee.EmployeeCode;
                users.PersonnelID = employee.EmployeeCode;
                // All relays default to off, so an employee without matching extra data is written
                // with no relay access.
                users.StaticRelay1 = false;
                users.StaticRelay2 = false;
                users.InternalRelay = false;
                users.DynamicRelay = false;

                users.IsAdmin = employee.IsAdmin;
                // type starts as Password. SetCard can change it to Card, and any fingerprint
                // overrides both. The final value is passed to ConvertIdentificationMode, where
                // some console modes map differently by credential.
                var type = DeviceIdentificationType.Password;
                users.Name = employee.FullName?.Trim() ?? "";

                IdentificationInfo passId = employee.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.Password);


                // Only extra data tagged with this plug-in's category name is used. ToDictionary
                // throws ArgumentException if two such entries share a UniqueName, and that
                // exception leaves SetEmployee before anything is sent.
                var spcopts = employee.EmployeeExtraDatas?.Where(n => n.DeviceTypeKey == SyrilinEmployeeCategoryName).ToDictionary(n => n.UniqueName, n => n.Value);
                if (spcopts != null)
                {
                    if (spcopts.ContainsKey("RelayOne"))
                    {
                        // The stored object is unboxed to bool, so a value of any other type
                        // throws InvalidCastException.
                        users.StaticRelay1 = (bool)spcopts["RelayOne"];
                    }
                    if (spcopts.ContainsKey("RelayTwo"))
                    {
                        users.StaticRelay2 = (bool)spcopts["RelayTwo"];
                    }
                    if (spcopts.ContainsKey("InternalRelay"))
                    {
                        users.InternalRelay = (bool)spcopts["InternalRelay"];
                    }
                    if (spcopts.ContainsKey("DynamicRelay"))
                    {
                        users.DynamicRelay = (bool)spcopts["DynamicRelay"];
                    }
                    if (spcopts.ContainsKey("SpecialOption"))
                    {
                        users.SpecialOpIsActive = (bool)spcopts["SpecialOption"];
                        // spctype only labels the log line written after the switch.
                        string spctype = string.Empty;
                        if (users.SpecialOpIsActive)
                        {
                            if (spcopts.ContainsKey("SpecialOptionType"))
                            {
                                if (spcopts["SpecialOptionType"] != null)
                                {
                                    // Values 1 to 5 map to In, Out, LateService, Mission and
                                    // Leave. GetEmployees reads them back with the same numbers.
                                    // Any other value leaves every special-op flag off.
                                    switch (int.Parse(spcopts["SpecialOptionType"].ToString()))
                                    {
                                        case 1:
                                            users.SpecialOpIn = true;
                                            spctype = "In";
                                            break;
                                        case 2:
                                            users.SpecialOpOut = true;
                                            spctype = "Out";
                                            break;
                                        case 3:
                                            users.SpecialOpLateService = true;
                                            spctype = "LateService";
                                            break;
                                        case 4:
                                            users.SpecialOpMission = true;
                                            spctype = "Mission";
                                            break;
                                        case 5:
                                            users.SpecialOpLeave = true;
                                            spctype = "Leave";
                                            break;
                                    }
                                }

                            }
                        }
                        SendMessage($"Employee Code : {employee.EmployeeCode} SpecialOption : {users.SpecialOpIsActive} Type : {spctype}", MessageType.Warning);
                    }
                }
                // SetCard runs before the fingerprint check so that a fingerprint can still
                // override its choice of type. It always writes the RFID field, using the no-card
                // value when there is no usable card.
                SetCard(ref users, ref type, employee);
                if (passId != null)
                {
                    // The password bytes go through an ASCII decode and encode. Any non-ASCII byte
                    // becomes '?'.
                    string pass = System.Text.Encoding.ASCII.GetString(passId.IdentificationData);
                    users.Password = System.Text.Encoding.ASCII.GetBytes(pass);
                }
                else
                {
                    // With no password, an empty array is stored rather than null. GetEmployees
                    // treats a password with no non-zero byte as absent.
                    users.Password = new byte[0];
                }
                // With overwrite, the existing user is deleted first. A failed delete aborts the
                // write, so nothing is stored for this employee.
                if (overwrite)
                {
                    Thread.Sleep(10);
                    // DeleteEmployee takes the same lock. The call succeeds because a Monitor lock
                    // can be re-entered by the thread that already holds it.
                    var delRes = DeleteEmployee(employee.EmployeeCode);
                    if (delRes != Result.Success)
                        return delRes;
                }
                Thread.Sleep(10);

                // Any fingerprint takes precedence over the card or password type chosen by
                // SetCard when the device mode is picked.
                if (employee.IdentificationInfos.Any(n => n.IdentificationType == DeviceIdentificationType.FingerprintExtracted))
                    type = DeviceIdentificationType.FingerprintExtracted;

                // ConvertIdentificationMode's unknown flag is overwritten on the next line. The
                // stored active state always comes from employee.Inclusive.
                users.AuthenticationMode = ConvertIdentificationMode(employee.IdentificationType, type, out users.InActive);
                users.InActive = !employee.Inclusive;

                VelteVia.CUDP.ResultCode res = VelteVia.CUDP.ResultCode.Success;

                var finge = employee.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.FingerprintExtracted);
                if (finge != null)
                {
                    byte[] fingerprintData = null;

                    // Holds one finger ID per template slot, filled through its indexer. The
                    // packed result is read back through FingerIDs below.
                    var newVirdiFingerprints = new SyrilinFingerID();
                    using (MemoryStream ms = new MemoryStream(finge.IdentificationData))
                    {
                        try
                        {
                            var Fingers = Minolin.Utility.Fingerprint.Union.FingerPrintProfile.ImportFromVirdiSensor(ms);
                            if (Fingers.Length == 0)
                            {
                                // When parsing yields no templates, employee is set to null and
                                // fingerprintData stays null. Nothing is sent and res stays
                                // Success.
                                employee = null;
                                SendMessage("Fingerprint is corrupted and Can not Parse Finger Print From Binary data get From database", MessageType.Success);
                            }
                            else
                            {
                                var rec = Fingers.First();


                                rec.UserID = (uint)employee.EmployeeCode;
                                // Each template in the record is renumbered to its position (0, 1,
                                // 2...) before it is sent. The finger's real ID is kept in
                                // newVirdiFingerprints at the same position, and that packed value
                                // is stored as FPID. Finger ID 0 is stored as 1.
                                var newfinIds = new bool[10 + 1];

                                int indexF = 0;
                                foreach (var itrF in rec)
                                {
                                    byte id = (byte)itrF.FingerID;
                                    if (id == 0)
                                        id++;
                                    newVirdiFingerprints[indexF] = id;
                                    itrF.FingerID = (FingerID)((byte)indexF);
                                    indexF++;
                                }
                                // GetBytes serialises the renumbered record with UserID set to the
                                // employee code. GetEmployees later uses FPID to put the real
                                // finger IDs back.
                                fingerprintData = rec.GetBytes();
                            }
                        }
                        catch
                        {
                            // When the import throws, fingerprintData stays null, so nothing is
                            // sent and res stays Success. Only a warning with the employee code is
                            // logged.
                            SendMessage($"use id{ employee.EmployeeCode} ", MessageType.Warning);
                        }


                    }

                    if (fingerprintData != null)
                    {
                        // When fingerprint data is present, FPID carries the packed finger IDs,
                        // not the employee code set at the top of the method.
                        users.FPID = (long)newVirdiFingerprints.FingerIDs;
                        res = SyrilinSDK.SendUserAndFingerprintData(users, fingerprintData, Encoding, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                    }
                }
                else if (employee.IdentificationInfos.Count > 0)
                {
                    // With no fingerprint, FPID is forced to 0. GetEmployees and
                    // GetEmployeeSummaryInformations read that as a user without fingerprints.
                    users.FPID = 0;
                    res = SyrilinSDK.AddUserData(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, users, Encoding);
                }
                else
                {

                    // An employee with no identification data is skipped but reported as Success,
                    // so a batch upload continues.
                    SendMessage($"SetEmployee fail for User { employee.EmployeeCode} IP:{IPDevice} console Send IdentificationInfos empty", MessageType.Warning);
                    return this.ConvertResult(VelteVia.CUDP.ResultCode.Success, "SetEmployee ");
                }

                if (res == VelteVia.CUDP.ResultCode.Success)
                {
                    // employee can be null here when the fingerprint parsed to no templates, and
                    // in that case the message step is skipped. The message call's own result is
                    // ignored, so the method reports only the user write.
                    if (employee != null && !string.IsNullOrEmpty(employee.EmployeeMessage))
                    {
                        SyrilinSDK.AddUserMessage(employee.EmployeeCode, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, employee.EmployeeMessage);
                    }
                    return ConvertResult(res, "SetEmployee SendFingerPrintDataNewDB");
                }

                return ConvertResult(res, string.Format("SetEmployee AddUserData {0}", employee.EmployeeCode));
            }
        }
        public override Result SetEmployee(bool overwrite, List<Employee> employee)
        {
            return Result.NotSupported;
        }
        public override Result DeleteEmployee(List<long> employeeCode)
        {
            return Result.NotSupported;
        }
        public override Result DeleteEmployee(long? employeeCode)
        {
            lock (this)
            {
                if (employeeCode != null)
                {
                    // When a code is given, only that user and its fingerprints are deleted. Null
                    // wipes all fingerprints, then all users, then user messages, in that order.
                    // Each step runs only if the one before succeeded. Bulk deletes get five times
                    // the normal timeout.
                    var desRes = SyrilinSDK.DeleteUserDataAndFingerprint(employeeCode.Value, IPDevice, PortDevice, IsBlocking, BlockingTimeout * 5, CountTry);
                    return ConvertResult(desRes, string.Format("DeleteEmployee by Code:{0} emoloyee", employeeCode));
                }
                var resD = SyrilinSDK.DeleteAllFingerPrints(IPDevice, PortDevice, IsBlocking, BlockingTimeout * 5, CountTry);
                if (resD == VelteVia.CUDP.ResultCode.Success)
                {
                    resD = SyrilinSDK.DeleteAllUsersData(IPDevice, PortDevice, IsBlocking, BlockingTimeout * 5, CountTry);
                    if (resD == VelteVia.CUDP.ResultCode.Success)
                    {
                        // User messages are cleared with the normal timeout and their result is
                        // ignored. The method result reflects only the fingerprint and user
                        // deletions.
                        SyrilinSDK.DeleteAllUserMessages(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                    }
                    return ConvertResult(resD, string.Format("DeleteEmployee emoloyee by code:{0}", employeeCode));
                }

                return ConvertResult(resD, string.Format("DeleteEmployee Finger by code:{0}", employeeCode));
            }
        }
        // Reads date, time and culture in that order. The first failure returns at once with
        // setting only partly filled: null if the date failed, or holding the date alone if the
        // time failed.
        public override Result GetGeneralSettings(out GeneralSettings setting)
        {

            setting = null;
            int year = 0, month = 0, day = 0, hour = 0, minute = 0, second = 0, lang = 0;
            Thread.Sleep(100);
            lock (this)
            {
                VelteVia.CUDP.ResultCode res = SyrilinSDK.GetDate(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, ref year, ref month, ref day);
                if (res == VelteVia.CUDP.ResultCode.Success)
                {
                    // If a BCD nibble is above 9, as in 0x1A, the hex text contains a letter.
                    // int.Parse then throws FormatException, which this method does not catch.
                    setting = new GeneralSettings();
                    // The device returns date fields as BCD. Each value is formatted as hex and
                    // the digits are read back as decimal. For example, a year byte 0x24 gives
                    // "24", which becomes 2024, and a month of 0x12 gives "12", which becomes 12.
                    setting.Date = new DateTime(int.Parse("20" + year.ToString("X2")), int.Parse(month.ToString("X")), int.Parse(day.ToString("X")));
                    Thread.Sleep(100);
                    res = SyrilinSDK.GetTime(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, ref hour, ref minute, ref second);
                    if (res == VelteVia.CUDP.ResultCode.Success)
                    {
                        Thread.Sleep(100);
                        // Time fields are BCD too. A reported minute of 0x45 prints as "45" in
                        // hex, so the TimeSpan gets 45 minutes, not 69.
                        setting.Time = new TimeSpan(int.Parse(hour.ToString("X")), int.Parse(minute.ToString("X")), int.Parse(second.ToString("X")));
                        res = SyrilinSDK.GetCulture(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, ref lang);
                        if (res == VelteVia.CUDP.ResultCode.Success)
                        {
                            // The device culture has two values: 0 is English and anything else is
                            // Farsi.
                            setting.Language = lang == 0 ? Language.English : Language.Farsi;
                        }
                        else
                        {
                            return ConvertResult(res, "GetGeneralSettings GetCulture");
                        }
                    }
                    else
                    {
                        return ConvertResult(res, "GetGeneralSettings GetTime");
                    }
                }
                else
                {
                    return ConvertResult(res, "GetGeneralSettings GetDate");
                }
                // Reached only after all three reads succeed, so it returns Success.
                return ConvertResult(res, "GetGeneralSettings");
            }
        }
        // Writes only the parts that are set, in the order date, time, language. It stops at the
        // first refusal, and any parts already written stay applied on the device.
        public override Result SetGeneralSetting(GeneralSettings setting)
        {
            lock (this)
            {
                VelteVia.CUDP.ResultCode res = VelteVia.CUDP.ResultCode.Success;
                // Date, Time and Language are each optional, and a null value skips that step.
                // setting itself must not be null.
                if (setting.Date != null)
                {
                    // This encodes the date as BCD for the device. The decimal digits are read as
                    // hex, so the 25th becomes 0x25 (37). The year keeps only its last two digits,
                    // so 2024 becomes 0x24.
                    int year = Convert.ToInt32(setting.Date.Value.Year.ToString().Substring(2, 2), 16);
                    int month = Convert.ToInt32(setting.Date.Value.Month.ToString(), 16);
                    int day = Convert.ToInt32(setting.Date.Value.Day.ToString(), 16);
                    // DayOfWeek is sent as the .NET enum value, where 0 is Sunday and 6 is
                    // Saturday.
                    res = SyrilinSDK.SetDate(year, month, day, (int)setting.Date.Value.DayOfWeek, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                    if (res != VelteVia.CUDP.ResultCode.Success)
                    {
                        return ConvertResult(res, "SetGeneralSetting");
                    }
                }
                if (setting.Time != null)
                {
                    // This is the same BCD encoding as the date. 13:45:07 is sent as 0x13, 0x45,
                    // 0x07.
                    int hour = Convert.ToInt32(setting.Time.Value.Hours.ToString(), 16);
                    int minute = Convert.ToInt32(setting.Time.Value.Minutes.ToString(), 16);
                    int second = Convert.ToInt32(setting.Time.Value.Seconds.ToString(), 16);
                    Thread.Sleep(100);
                    res = SyrilinSDK.SetTime(hour, minute, second, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                    if (res != VelteVia.CUDP.ResultCode.Success)
                    {
                        return ConvertResult(res, "SetGeneralSetting");
                    }
                }
                if (setting.Language != null)
                {
                    Thread.Sleep(100);
                    int lang = 0;
                    // Only Farsi maps to 1. English and every other language send 0, which
                    // GetGeneralSettings reads back as English.
                    if (setting.Language == Language.Farsi)
                    {
                        lang = 1;
                    }
                    res = SyrilinSDK.SetCulture(lang, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                    if (res != VelteVia.CUDP.ResultCode.Success)
                    {
                        return ConvertResult(res, "SetGeneralSetting");
                    }
                }
                // Reaching here means every requested write succeeded, or that nothing was
                // requested. In both cases the result is Success.
                return ConvertResult(res, "SetGeneralSetting");
            }
        }
        // Reads each requested key from the device and adds its value as a string. Unknown keys
        // are ignored, and the method always returns Success. For keys whose read result is
        // checked, a failure just leaves the key out. Keys that are not checked are added from
        // whatever data holds.
        public override Result GetSpecialSettings(List<string> settingRequest, out Dictionary<string, string> setting)
        {
            setting = new Dictionary<string, string>();
            foreach (var itr in settingRequest)
            {
                switch (itr)
                {
                    case "MacAddress":
                        {
                            List<string> list;
                            // Uses a literal true and 3 tries rather than the constants. The first
                            // entry of the search result is reported, or null when the list is
                            // empty.
                            if (SyrilinSDK.SearchDevice(IPDevice, PortDevice, true, BlockingTimeout, 3, out list) == VelteVia.CUDP.ResultCode.Success)
                            {
                                setting.Add("MacAddress", list.FirstOrDefault());
                            }
                        }
                        break;

                    case "MifareType":
                        {
                            byte[] data;
                            VelteVia.CUDP.ResultCode res = SyrilinSDK.GetSetting(VelteVia.CUDP.SystemVariable.HardwareVersion, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, out data);
                            // MifareType and MifareHardwareType both come from the HardwareVersion
                            // variable. Byte 0 is the type flag and byte 1 is the hardware type.
                            if (res == VelteVia.CUDP.ResultCode.Success)
                                setting.Add("MifareType", (data[0] == 0).ToString());
                        }
                        break;
                    case "DayLightSaving":
                        {
                            byte[] data;
                            VelteVia.CUDP.ResultCode res = SyrilinSDK.GetSetting(VelteVia.CUDP.SystemVariable.DayLightSaving, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, out data);
                            // Convert.ToBoolean on a byte is true for any non-zero value. An empty
                            // array gives 0 through FirstOrDefault, and so reports False.
                            setting.Add("DayLightSaving", Convert.ToBoolean(data.FirstOrDefault()).ToString());
                        }
                        break;
                    case "RFActivation":
                        {
                            byte[] data;
                            VelteVia.CUDP.ResultCode res = SyrilinSDK.GetSetting(VelteVia.CUDP.SystemVariable.RFActivation, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, out data);
                            setting.Add("RFActivation", Convert.ToBoolean(data.FirstOrDefault()).ToString());

                        }
                        break;
                    case "PR_CardKey":
                    case "SR_CardKey":
                    case "PR_CardKeyType":
                    case "SR_CardKeyType":
                    case "PR_CardBlock":
                    case "SR_CardBlock":
                    case "PR_CardStartData":
                    case "SR_CardStartData":
                    case "PR_CardCapacity":
                    case "SR_CardCapacity":
                    case "PR_CardAuthType":
                    case "SR_CardAuthType":
                    case "PR_CardSector":
                    case "SR_CardSector":
                    case "PR_CardFormat":
                    case "SR_CardFormat":
                    case "PR_CardLengthData":
                    case "SR_CardLengthData":
                    case "PR_CardLayout":
                    case "SR_CardLayout":
                        {
                            // PR_ keys read the first card-layout variable and SR_ keys read the
                            // second. The prefix is chosen by whether the key contains "SR".
                            var id = VelteVia.CUDP.SystemVariable.MifareCard;
                            string prefix = "PR_";
                            if (itr.Contains("SR"))
                            {
                                id = VelteVia.CUDP.SystemVariable.MifareCard1;
                                prefix = "SR_";
                            }
                            // One read of the layout fills all nine keys for that reader. The
                            // other keys of the same prefix are then already present and are
                            // skipped.
                            if (!setting.ContainsKey(itr))
                            {
                                byte[] data;
                                VelteVia.CUDP.ResultCode res = SyrilinSDK.GetSetting(id, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, out data);
                                VelteVia.clsMifareLayout MiLayout = new clsMifareLayout();
                                // The layout is decoded before the result is checked. Values are
                                // added only when the read succeeded.
                                MiLayout.SetFromByteArray(data);
                                if (res == VelteVia.CUDP.ResultCode.Success)
                                {
                                    // Capacity is reported as 1, 2 or 3 for the three sizes, the
                                    // same codes SetSpecialSetting parses. Any other capacity adds
                                    // no CardCapacity key, and the same holds for AuthType in the
                                    // next switch.
                                    switch (MiLayout.Capacity)
                                    {
                                        case VelteVia.CUDP.MifareCapacity.Kb1:
                                            setting.Add(prefix + "CardCapacity", "1");
                                            break;
                                        case VelteVia.CUDP.MifareCapacity.Kb4:
                                            setting.Add(prefix + "CardCapacity", "2");
                                            break;
                                        case VelteVia.CUDP.MifareCapacity.Kb8:
                                            setting.Add(prefix + "CardCapacity", "3");
                                            break;
                                    }
                                    switch (MiLayout.AuthType)
                                    {
                                        case VelteVia.CUDP.MifareAuthType.Key_A:
                                            setting.Add(prefix + "CardAuthType", "1");
                                            break;
                                        case VelteVia.CUDP.MifareAuthType.Key_B:
                                            setting.Add(prefix + "CardAuthType", "2");
                                            break;
                                        case VelteVia.CUDP.MifareAuthType.Key_AB:
                                            setting.Add(prefix + "CardAuthType", "3");
                                            break;
                                    }
                                    setting.Add(prefix + "CardSector", MiLayout.Sector.ToString());
                                    setting.Add(prefix + "CardBlock", MiLayout.Block.ToString());
                                    // CardKeyType is "True" for the Static key type and CardFormat
                                    // is "True" for the Mifare format. SetSpecialSetting parses
                                    // both strings back to the same enum values.
                                    setting.Add(prefix + "CardKeyType", (MiLayout.KeyType == VelteVia.CUDP.MifareKeyType.Static).ToString());
                                    setting.Add(prefix + "CardStartData", MiLayout.DataStartIndex.ToString());
                                    setting.Add(prefix + "CardLengthData", MiLayout.DataLength.ToString());
                                    setting.Add(prefix + "CardKey", MiLayout.KeyValue);
                                    setting.Add(prefix + "CardFormat", (MiLayout.Format == VelteVia.CUDP.MifareFormat.Mifare).ToString());
                                }
                            }
                        }
                        break;

                    case "MifareActivation":
                        {
                            byte[] data;
                            VelteVia.CUDP.ResultCode res = SyrilinSDK.GetSetting(VelteVia.CUDP.SystemVariable.MifareActivation, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, out data);
                            if (res == VelteVia.CUDP.ResultCode.Success)
                                setting.Add("MifareActivation", (data[0] == 1).ToString());
                        }
                        break;
                    case "SecurityPassword":
                        {
                            string res = string.Empty;
                            byte[] data;
                            VelteVia.CUDP.ResultCode resP = SyrilinSDK.GetSetting(VelteVia.CUDP.SystemVariable.DevicePassword, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, out data);

                            if (resP == VelteVia.CUDP.ResultCode.Success)
                            {
                                byte[] pass = data;
                                // Bytes below 0xFF are the stored digits and 0xFF marks an unused
                                // slot. {1, 2, 3, 4, 0xFF...} reads back as "1234".
                                for (int i = 0; i < pass.Length; i++)
                                    if (pass[i] < 0xff)
                                        res += pass[i].ToString();
                            }
                            // The key is added in every case. A failed read gives an empty string.
                            setting.Add("SecurityPassword", res);
                        }
                        break;
                    case "Culture":
                        {
                            byte[] data;
                            VelteVia.CUDP.ResultCode res = SyrilinSDK.GetSetting(VelteVia.CUDP.SystemVariable.Culture, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, out data);
                            // Culture and DateType are reported as the raw first byte in decimal,
                            // the same form SetSpecialSetting parses back with byte.Parse.
                            setting.Add(itr, data.FirstOrDefault().ToString());
                        }
                        break;
                    case "DateType":
                        {
                            byte[] data;
                            VelteVia.CUDP.ResultCode res = SyrilinSDK.GetSetting(VelteVia.CUDP.SystemVariable.DateType, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, out data);
                            setting.Add(itr, data.FirstOrDefault().ToString());
                        }
                        break;
                    case "FingerprintActivation":
                        {
                            byte[] data;
                            VelteVia.CUDP.ResultCode res = SyrilinSDK.GetSetting(VelteVia.CUDP.SystemVariable.FingerprintInterface, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, out data);
                            setting.Add(itr, Convert.ToBoolean(data.FirstOrDefault()).ToString());
                        }
                        break;
                    case "RejectDuplicateCardIDTimeout":
                        {
                            // Starts at 1, so the reported value is 1 if the SDK leaves the ref
                            // unchanged. The SDK result is not examined.
                            Byte RDCIDTimeout = (byte)1;
                            SyrilinSDK.GetRejectDuplicateCardIDTimeout(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, ref RDCIDTimeout);
                            setting.Add("RejectDuplicateCardIDTimeout", RDCIDTimeout.ToString());
                        }
                        break;


                    case "FingerprintSensorVersion":
                        {
                            string FingerprintVersion = string.Empty;
                            // Reported as an empty string if the SDK leaves the ref unchanged.
                            SyrilinSDK.GetFingerprintSensorVersion(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, ref FingerprintVersion);
                            setting.Add("FingerprintSensorVersion", FingerprintVersion);
                        }
                        break;
                    case "IsMemoryFormatted":
                        {
                            bool flag = false;
                            VelteVia.CUDP.ResultCode res = SyrilinSDK.IsMemoryFormatted(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, ref flag);
                            if (res == VelteVia.CUDP.ResultCode.Success)
                                setting.Add("IsMemoryFormatted", flag.ToString());
                        }
                        break;
                    case "MifareHardwareType":
                        {
                            byte[] data;
                            VelteVia.CUDP.ResultCode res = SyrilinSDK.GetSetting(VelteVia.CUDP.SystemVariable.HardwareVersion, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, out data);
                            if (res == VelteVia.CUDP.ResultCode.Success)
                            {
                                // Needs at least two bytes. Byte 1 is reported as a decimal
                                // number.
                                if (data.Length > 1)
                                    setting.Add("MifareHardwareType", data[1].ToString());
                            }

                        }
                        break;
                }
            }

            return Result.Success;
        }
        // The schema is built from the Setting resource with no category. It comes back as Success
        // every time.
        public override Result GetSpecialSettingSchema(string culture, out SettingInfo settingSchema)
        {
            settingSchema = SettingInfo.GetSettingInfo(Resources.Setting, null);
            return Result.Success;
        }
        // Writes each supplied key to the device. Card-layout keys work in groups: the first PR_
        // or SR_ key writes the whole layout for that reader, and the CardData and SecondCardData
        // flags stop later keys of the same group from writing again. Every other key is sent on
        // its own.
        public override Result SetSpecialSetting(Dictionary<string, string> setting)
        {
            bool CardData = false;
            bool SecondCardData = false;
            Result result = Result.Success;
            // A setting the device refuses makes its converted code the call's result; the last
            // refusal wins, and the other settings are still sent.
            void RecordFailure(VelteVia.CUDP.ResultCode code)
            {
                if (code != VelteVia.CUDP.ResultCode.Success)
                    result = ConvertResult(code, "SetSpecialSetting");
            }

            // The keys are enumerated from a ToList copy, which lets cases write back into
            // setting, as MifareType and DateType do, without breaking the enumeration.
            foreach (var itr in setting.Keys.ToList())
            {

                switch (itr)
                {
                    // MacAddress is read-only, so a supplied value is ignored.
                    case "MacAddress":
                        break;
                    case "MifareType":
                        {
                            byte[] data = new byte[2];
                            // Inverted flag: false is sent as 64 and true as 0. GetSpecialSettings
                            // reads this back as data[0] == 0.
                            data[0] = (bool.Parse(setting[itr]) == false) ? (byte)64 : (byte)0;
                            VelteVia.CUDP.ResultCode res = SyrilinSDK.SetSetting(VelteVia.CUDP.SystemVariable.HardwareVersion, data, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                            // If MifareActivation was also among the supplied keys, its case reads
                            // setting[itr] at the moment it runs. Whether it sends this updated
                            // value therefore depends on whether it comes after MifareType in the
                            // enumeration.
                            if (res == VelteVia.CUDP.ResultCode.Success)
                            {
                                // The keys are enumerated from a copy, so this entry is not
                                // processed again on this call.
                                setting["MifareActivation"] = (data[0] == 0).ToString();
                            }
                            else
                                result = ConvertResult(res, "SetSpecialSetting");
                        }
                        break;
                    case "PR_CardKey":
                    case "PR_CardKeyType":
                    case "PR_CardBlock":
                    case "PR_CardStartData":
                    case "PR_CardCapacity":
                    case "PR_CardAuthType":
                    case "PR_CardSector":
                    case "PR_CardFormat":
                    case "PR_CardLengthData":
                        {
                            if (!CardData)
                            {
                                VelteVia.clsMifareLayout MiLayout = new VelteVia.clsMifareLayout();
                                // Any PR_ key writes the whole primary layout once, so every PR_
                                // field must be present in the dictionary. A missing one throws
                                // KeyNotFoundException.
                                switch (byte.Parse(setting["PR_CardCapacity"]))
                                {
                                    case 1:
                                        MiLayout.Capacity = VelteVia.CUDP.MifareCapacity.Kb1;
                                        break;
                                    case 2:
                                        MiLayout.Capacity = VelteVia.CUDP.MifareCapacity.Kb4;
                                        break;
                                    case 3:
                                        MiLayout.Capacity = VelteVia.CUDP.MifareCapacity.Kb8;
                                        break;
                                }
                                switch (byte.Parse(setting["PR_CardAuthType"]))
                                {
                                    case 1:
                                        MiLayout.AuthType = VelteVia.CUDP.MifareAuthType.Key_A;
                                        break;
                                    case 2:
                                        MiLayout.AuthType = VelteVia.CUDP.MifareAuthType.Key_B;
                                        break;
                                    case 3:
                                        MiLayout.AuthType = VelteVia.CUDP.MifareAuthType.Key_AB;
                                        break;
                                }
                                // Sector, block, start and length are parsed as bytes. A value
                                // above 255, or text that is not a number, throws and ends the
                                // whole call, so no later key is written.
                                MiLayout.Sector = byte.Parse(setting["PR_CardSector"]);
                                MiLayout.Block = byte.Parse(setting["PR_CardBlock"]);
                                MiLayout.KeyType = ((bool.Parse(setting["PR_CardKeyType"]) == false) ?
                                    VelteVia.CUDP.MifareKeyType.Variable : VelteVia.CUDP.MifareKeyType.Static);
                                MiLayout.DataStartIndex = byte.Parse(setting["PR_CardStartData"]);
                                MiLayout.DataLength = byte.Parse(setting["PR_CardLengthData"]);
                                MiLayout.KeyValue = setting["PR_CardKey"];
                                MiLayout.Format = ((bool.Parse(setting["PR_CardFormat"]) == false) ?
                                    VelteVia.CUDP.MifareFormat.Desfire : VelteVia.CUDP.MifareFormat.Mifare);
                                VelteVia.CUDP.ResultCode res = SyrilinSDK.SetSetting(VelteVia.CUDP.SystemVariable.MifareCard, MiLayout.GetByteArray(), IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                                RecordFailure(res);
                                // CardData is set even when the write fails, so a layout the
                                // device rejects is not tried again for the remaining PR_ keys.
                                CardData = true;
                            }
                        }
                        break;
                    case "DayLightSaving":
                        {
                            byte[] data = new byte[1];
                            // Convert.ToByte(bool) gives 1 for true and 0 for false. The
                            // RFActivation and FingerprintActivation cases use the same
                            // conversion.
                            data[0] = Convert.ToByte(bool.Parse(setting[itr]));
                            VelteVia.CUDP.ResultCode resD = SyrilinSDK.SetSetting(VelteVia.CUDP.SystemVariable.DayLightSaving, data, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                            RecordFailure(resD);
                        }
                        break;
                    case "RFActivation":
                        {
                            byte[] data = new byte[1];
                            data[0] = Convert.ToByte(bool.Parse(setting[itr]));
                            VelteVia.CUDP.ResultCode res = SyrilinSDK.SetSetting(VelteVia.CUDP.SystemVariable.RFActivation, data, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                            RecordFailure(res);
                        }
                        break;
                    case "SR_CardKey":
                    case "SR_CardKeyType":
                    case "SR_CardBlock":
                    case "SR_CardStartData":
                    case "SR_CardCapacity":
                    case "SR_CardAuthType":
                    case "SR_CardSector":
                    case "SR_CardFormat":
                    case "SR_CardLengthData":

                        {
                            if (!SecondCardData)
                            {
                                VelteVia.clsMifareLayout MiLayout = new VelteVia.clsMifareLayout();
                                // The second reader works like the primary one: every SR_ field is
                                // needed, and the layout is written only once per call.
                                switch (byte.Parse(setting["SR_CardCapacity"]))
                                {
                                    case 1:
                                        MiLayout.Capacity = VelteVia.CUDP.MifareCapacity.Kb1;
                                        break;
                                    case 2:
                                        MiLayout.Capacity = VelteVia.CUDP.MifareCapacity.Kb4;
                                        break;
                                    case 3:
                                        MiLayout.Capacity = VelteVia.CUDP.MifareCapacity.Kb8;
                                        break;
                                }
                                switch (byte.Parse(setting["SR_CardAuthType"]))
                                {
                                    case 1:
                                        MiLayout.AuthType = VelteVia.CUDP.MifareAuthType.Key_A;
                                        break;
                                    case 2:
                                        MiLayout.AuthType = VelteVia.CUDP.MifareAuthType.Key_B;
                                        break;
                                    case 3:
                                        MiLayout.AuthType = VelteVia.CUDP.MifareAuthType.Key_AB;
                                        break;
                                }
                                MiLayout.Sector = byte.Parse(setting["SR_CardSector"]);
                                MiLayout.Block = byte.Parse(setting["SR_CardBlock"]);
                                MiLayout.KeyType = ((bool.Parse(setting["SR_CardKeyType"]) == false) ?
                                    VelteVia.CUDP.MifareKeyType.Variable : VelteVia.CUDP.MifareKeyType.Static);
                                MiLayout.DataStartIndex = byte.Parse(setting["SR_CardStartData"]);
                                MiLayout.DataLength = byte.Parse(setting["SR_CardLengthData"]);
                                MiLayout.KeyValue = setting["SR_CardKey"];
                                MiLayout.Format = ((bool.Parse(setting["SR_CardFormat"]) == false) ?
                                    VelteVia.CUDP.MifareFormat.Desfire : VelteVia.CUDP.MifareFormat.Mifare);
                                VelteVia.CUDP.ResultCode res = SyrilinSDK.SetSetting(VelteVia.CUDP.SystemVariable.MifareCard1, MiLayout.GetByteArray(), IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                                RecordFailure(res);
                                SecondCardData = true;
                            }
                        }
                        break;
                    case "MifareActivation":
                        {
                            byte[] data = new byte[2];
                            // Sends 1 for true and 0 for false in a two-byte buffer. The result is
                            // merged the same way RecordFailure merges results, except that
                            // ConvertResult is also called, and so logged, on success.
                            data[0] = (bool.Parse(setting[itr]) == false) ? (byte)0 : (byte)1;
                            VelteVia.CUDP.ResultCode res = SyrilinSDK.SetSetting(VelteVia.CUDP.SystemVariable.MifareActivation, data, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                            Result resM = ConvertResult(res, "SetSpecialSetting");
                            if (resM != Result.Success)
                                result = resM;
                        }
                        break;
                    case "SecurityPassword":
                        {
                            byte[] DevicePasswordValue = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };
                            // Characters are not checked to be digits, so a letter such as 'A' is
                            // sent as 17, because 'A' minus '0' is 17.
                            char[] pass = setting[itr].ToCharArray();
                            for (int i = 0; i < pass.Length; i++)
                            {
                                // Each digit character becomes its numeric value, so "1234" is
                                // sent as {1, 2, 3, 4, 0xFF, ...}. Unused slots stay 0xFF. There
                                // are 10 slots, so a longer password overflows the array.
                                DevicePasswordValue[i] = (byte)(pass[i] - '0');
                            }
                            VelteVia.CUDP.ResultCode res = SyrilinSDK.SetSetting(VelteVia.CUDP.SystemVariable.DevicePassword, DevicePasswordValue, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                            RecordFailure(res);
                        }
                        break;
                    case "Culture":
                        {
                            byte[] data = new byte[1];
                            // Takes a decimal byte, the same form GetSpecialSettings reports. Text
                            // that does not parse as a byte throws and ends the call.
                            data[0] = byte.Parse(setting[itr]);
                            VelteVia.CUDP.ResultCode res = SyrilinSDK.SetSetting(VelteVia.CUDP.SystemVariable.Culture, data, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                            RecordFailure(res);
                        }
                        break;
                    case "DateType":
                        {
                            byte[] data = new byte[1];
                            data[0] = byte.Parse(setting[itr]);
                            VelteVia.CUDP.ResultCode res = SyrilinSDK.SetSetting(VelteVia.CUDP.SystemVariable.DateType, data, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                            RecordFailure(res);
                            // Writing the parsed byte back normalises the caller's text, so "01"
                            // becomes "1" in the dictionary the caller passed in.
                            setting["DateType"] = data[0].ToString();
                        }
                        break;
                    case "FingerprintActivation":
                        {
                            byte[] data = new byte[1];
                            data[0] = Convert.ToByte(bool.Parse(setting[itr]));
                            VelteVia.CUDP.ResultCode res = SyrilinSDK.SetSetting(VelteVia.CUDP.SystemVariable.FingerprintInterface, data, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                            RecordFailure(res);
                        }
                        break;
                    case "RejectDuplicateCardIDTimeout":
                        {
                            // The timeout travels as a single byte. GetSpecialSettings reports it
                            // back in decimal.
                            byte data = byte.Parse(setting[itr]);
                            VelteVia.CUDP.ResultCode res = SyrilinSDK.SetRejectDuplicateCardIDTimeout(data, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                            RecordFailure(res);
                        }
                        break;
                    case "FactoryDefault":
                        {
                            // FactoryDefault runs whenever the key is present, whatever value it
                            // holds.
                            VelteVia.CUDP.ResultCode res = SyrilinSDK.FactoryDefault(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                            RecordFailure(res);
                        }
                        break;
                    case "FingerPrintSensorAutoSense":
                        {
                            byte Value = Convert.ToByte(bool.Parse(setting[itr]));
                            VelteVia.CUDP.ResultCode res = SyrilinSDK.SetFingerPrintSensorAutoSense(Value, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                            RecordFailure(res);
                        }
                        break;
                    case "RegisteredTo":
                        // A null value skips the write. On success, ConvertResult is called only
                        // so the write is logged, and result is left unchanged.
                        string regVal = setting["RegisteredTo"];
                        if (regVal != null)
                        {
                            string val = regVal;
                            if (val != null)
                            {
                                var res = SyrilinSDK.SetRegisteredTo(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, val, Encoding);
                                if (res == VelteVia.CUDP.ResultCode.Success)
                                    ConvertResult(res, "SetSpecialSetting");
                                else
                                    result = ConvertResult(res, "SetSpecialSetting");
                            }
                        }
                        break;

                }
            }
            // Success unless at least one write was refused, in which case it holds the mapped
            // result of the last refusal.
            return result;
        }
        public override Result ExecuteDeviceCommand(string commandName, string commandData, out string commandOutput)
        {
            commandOutput = null;
            return Result.NotSupported;
        }



        // Both branches ignore the SDK result and return Success.
        public override Result DisplayMessage(string message)
        {
            lock (this)
            {
                // An empty message clears the stored user messages. Otherwise the text is shown on
                // the screen.
                if (string.IsNullOrEmpty(message))
                {
                    SyrilinSDK.DeleteAllUserMessages(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                }
                else
                {
                    SyrilinSDK.ShowMessage(message, Encoding, VelteVia.CUDP.ScreenSaverType.Time, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                }
            }
            return Result.Success;
        }


        public override Result GetDeviceInfo(out DeviceInfo deviceInfo)
        {
            lock (this)
            {
                deviceInfo = new DeviceInfo();
                deviceInfo.IP = IPDevice;
                deviceInfo.Port = PortDevice;
                // Counts are read only while connected. Otherwise NotAvailable is returned with
                // only IP and port filled.
                if (ConnectionState == ConnectionState.Connected)
                {
                    int count = 0;
                    long trafficCount = 0;
                    Thread.Sleep(100);
                    SendMessage(string.Format("Start Get GetUsersCount"), MessageType.Warning);
                    // Each count is a separate request. The first failure returns at once, and
                    // deviceInfo keeps whatever fields were filled before it.
                    var resB = SyrilinBase.SyrilinSDK.GetUsersCount(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, ref count);
                    if (resB == VelteVia.CUDP.ResultCode.Success)
                    {
                        SendMessage(string.Format("End Get GetUsersCount {0}", count), MessageType.Warning);
                        deviceInfo.UserCount = count;
                    }
                    else
                    {
                        return ConvertResult(resB, "GetDeviceInfo <GetUsersCount>");
                    }

                    Thread.Sleep(100);
                    SendMessage(string.Format("Start Get GetRecordsCount"), MessageType.Warning);
                    // The first call counts all records and the second counts only new ones. Both
                    // reuse trafficCount.
                    resB = SyrilinBase.SyrilinSDK.GetRecordsCount(false, DateTime.MinValue, DateTime.MaxValue, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, ref trafficCount);
                    if (resB == VelteVia.CUDP.ResultCode.Success)
                    {
                        SendMessage(string.Format("End Get GetRecordsCount {0}", trafficCount), MessageType.Warning);
                        deviceInfo.TrafficCount = (int)trafficCount;
                    }
                    else
                    {
                        return ConvertResult(resB, "GetDeviceInfo <GetRecordsCount>");
                    }

                    Thread.Sleep(100);
                    SendMessage(string.Format("Start Get GetRecordsCount New"), MessageType.Warning);
                    resB = SyrilinBase.SyrilinSDK.GetRecordsCount(true, DateTime.MinValue, DateTime.MaxValue, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, ref trafficCount);
                    if (resB == VelteVia.CUDP.ResultCode.Success)
                    {
                        SendMessage(string.Format("End Get GetRecordsCount New {0}", trafficCount), MessageType.Warning);
                        deviceInfo.NewTrafficCount = (int)trafficCount;
                    }
                    else
                    {
                        return ConvertResult(resB, "GetDeviceInfo <GetRecordsCount>");
                    }

                    string version = string.Empty;

                    Thread.Sleep(100);
                    SendMessage(string.Format("Start Get GetSoftwareVersion"), MessageType.Warning);
                    resB = SyrilinBase.SyrilinSDK.GetSoftwareVersion(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, ref version);
                    if (resB == VelteVia.CUDP.ResultCode.Success)
                    {
                        SendMessage("End Get GetSoftwareVersion " + version, MessageType.Warning);
                        deviceInfo.Version = version;
                    }
                    // The version read decides the final result. If it fails, the counts already
                    // filled are still returned, but with a non-Success result.
                    return ConvertResult(resB, "GetDeviceInfo");
                }
                return Result.NotAvailable;
            }
        }



        public override void Connect()
        {
            // The lock on Instances makes sure only one thread creates the shared SDK. It pairs
            // with Disconnect, which drops the SDK once the last instance is removed.
            lock (Instances)
            {
                if (SyrilinSDK == null)
                {
                    // All instances share one static SDK that listens on the device port minus
                    // one. The first instance to connect decides that port for the whole process.
                    this.SendMessage(string.Format("Timex Listener Port {0}", PortDevice - 1), MessageType.Warning);
                    SyrilinSDK = new VelteVia.CCommands(this.PortDevice - 1,
                        new VelteVia.UDPReceiver.OnlineEventHandler(SyrilinBase.OnLiveTrafficLogDispatcher),
                        new VelteVia.UDPReceiver.ServerModeEventHandler(SyrilinBase.OnServerModeDeviceDispatcher),
                        new VelteVia.CTCP.TcpEventHandler(n =>
                            {
                            }));
                }

            }
            // The parameter is declared as int?, so a null value falls back to 2000. This and
            // IPDevice are set on every Connect, even when the SDK already existed.
            this.BlockingTimeout = (int?)this.GetValue("BlockingTimeout") ?? 2000;
            IPDevice = this.GetValue("IPAddress").ToString().Trim();

        }
        // When UpdatedDeviceTimePeriodically is on, pushes the PC clock to the device once in each
        // window that ExtraOptions reports. It ignores the SetTime and SetDate results and always
        // returns Success, without testing the connection.
        public override Result CheckAndReconnect()
        {
            if (UpdatedDeviceTimePeriodically)
            {
                if (ExtraOptions.IsCheckNowTime())
                {
                    // prvSetTimeDevice lets the clock be pushed only once while IsCheckNowTime
                    // stays true. It is cleared as soon as the check window ends, so the next
                    // window pushes the clock again.
                    if (prvSetTimeDevice == false)
                    {
                        TimeSpan timeOfDay = DateTime.Now.TimeOfDay;
                        // The latch is set before the two calls and their results are not checked,
                        // so a push the device refuses is not repeated within the same window.
                        prvSetTimeDevice = true;
                        // The clock is pushed as BCD, in the same way as SetGeneralSetting. 09:30
                        // is sent as 0x09 and 0x30.
                        int Hours = Convert.ToInt32(timeOfDay.Hours.ToString(), 16);
                        int Minutes = Convert.ToInt32(timeOfDay.Minutes.ToString(), 16);
                        int Seconds = Convert.ToInt32(timeOfDay.Seconds.ToString(), 16);
                        Thread.Sleep(100);
                        SyrilinSDK.SetTime(Hours, Minutes, Seconds, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);

                        Thread.Sleep(100);
                        // Substring(2, 2) assumes a four-digit year, so only the last two digits
                        // reach the device as BCD.
                        int iYear = Convert.ToInt32(DateTime.Now.Year.ToString().Substring(2, 2), 16);
                        int iMonth = Convert.ToInt32(DateTime.Now.Month.ToString(), 16);
                        int iDay = Convert.ToInt32(DateTime.Now.Day.ToString(), 16);
                        SyrilinSDK.SetDate(iYear, iMonth, iDay, (int)DateTime.Now.DayOfWeek, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                    }
                }
                else
                {
                    prvSetTimeDevice = false;
                }
            }
            return Result.Success;
        }
        public override void Disconnect()
        {
            SyrilinBase dummy;
            SyrilinBase.Instances.TryRemove(IPDevice, out dummy);
            // dummy != null records in the log whether an Instances entry was actually removed for
            // this IP.
            SendMessage(string.Format("{0} syrilin:{1} Disconect", IPDevice, dummy != null), MessageType.GeneralLog);
            SetTimer(-1);
            // The shared SDK is discarded only when no instance is left. The next Connect then
            // creates a new listener.
            if (SyrilinBase.Instances.Count == 0)
                SyrilinSDK = null;
        }
        public override Result BeginOperation()
        {
            return Result.Success;
        }
        public override Result EndOperation()
        {
            return Result.Success;
        }


        public override string Description
        {
            get
            {
                return prvDescription;
            }
        }
        public override string UniqueKey
        {
            get
            {
                // With no "port" parameter the key falls back to port 1000, so the key is IP:1000.
                return this.GetValue("IPAddress").ToString() + ":" + (ParameterTypes.ContainsKey("port") ? this.GetValue("Port")?.ToString() : "1000");
            }
        }
        public override Version Version
        {
            get
            {
                return new Version(1, 0, 0, 0);
            }
        }
        // The ten modes offered are exactly the ones ConvertAuthenticationMode can return besides
        // NoIdentification and Unknown.
        public override Result GetSupportedIdentificationMode(out List<IdentificationMode> modes)
        {
            modes = new List<IdentificationMode>();
            modes.Add(Service.PlugIn.IdentificationMode.RfidOrPassword);
            modes.Add(Service.PlugIn.IdentificationMode.Card);
            modes.Add(Service.PlugIn.IdentificationMode.FingerOrCard);
            modes.Add(Service.PlugIn.IdentificationMode.FingerOrPassword);
            modes.Add(Service.PlugIn.IdentificationMode.CardAndFinger);
            modes.Add(Service.PlugIn.IdentificationMode.Finger);
            modes.Add(Service.PlugIn.IdentificationMode.FingerOrCardOrPassword);
            modes.Add(Service.PlugIn.IdentificationMode.FingerAndPassword);
            modes.Add(Service.PlugIn.IdentificationMode.RfidAndPassword);
            modes.Add(Service.PlugIn.IdentificationMode.FingerAndRfidOrPassword);
            return Result.Success;
        }
        // No parameter checks are made, so the result list is always empty.
        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResult)
        {
            checkResult = new List<ParameterCheckResult>();
        }
        // Downloads records for a date range. A null from or to widens the range to
        // DateTime.MinValue or MaxValue. Progress and marks work as in GetNewTraffics, except that
        // failed parses shrink the expected total.
        public override Result GetTraffics(DateTime? from, DateTime? to, LogType? type)
        {
            SendMessage("start Get Traffic", MessageType.Success);

            bool isNewTrafic = false;
            // A null type, or any type other than New and All, reads all records in the range with
            // isNewTrafic false.
            if (type != null)
            {
                switch (type.Value)
                {
                    case LogType.New:
                        isNewTrafic = true;
                        break;
                    case LogType.All:
                        // Reading the full log is declined here. Only new records, or a
                        // date-filtered read, are supported.
                        return Result.NotSupported;
                    default:
                        break;
                }
            }
            Thread.Sleep(10);
            lock (this)
            {
                SendMessage(" Get Traffic call GetLogData", MessageType.Success);
                List<string> Logs;


                int p;
                VelteVia.CUDP.ResultCode v_Verity = SyrilinSDK.GetLogData(isNewTrafic, from == null ? DateTime.MinValue : from.Value, to == null ? DateTime.MaxValue : to.Value, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, out Logs, 0, out p);
                int trafficFailedCount = 0;
                if (v_Verity == VelteVia.CUDP.ResultCode.Success)
                {
                    MarkData LastMarkData = null;
                    try
                    {
                        if (Logs != null)
                        {
                            foreach (var itr in Logs)
                            {
                                // Earlier marks are cleared to false here, while GetNewTraffics
                                // clears them to null. MarkTraffic and MarkCall test with ??
                                // false, so both read as not last.
                                if (LastMarkData != null)
                                    LastMarkData.LastTraffic = false;

                                SendMessage("Taffic : : " + itr, MessageType.Success);
                                TTraffic trafficClassChild = null;
                                bool IsTraficCorrect = true;
                                try
                                {
                                    trafficClassChild = new TTraffic(itr);
                                }
                                catch (Exception)
                                {
                                    SendMessage("GetTraffics traslete log " + itr, MessageType.Warning);
                                    trafficFailedCount++;
                                    IsTraficCorrect = false;
                                }

                                if (IsTraficCorrect)
                                {
                                    LastMarkData = trafficClassChild.Mark;
                                    // Records that failed to parse so far are taken out of the
                                    // expected total. The figure is recomputed for each record, so
                                    // it shrinks as failures accumulate.
                                    var args = new TrafficAvailableEventArgs(this, (uint)((Logs.Count - trafficFailedCount) * CountTry), (1), trafficClassChild.DateTime, trafficClassChild.UserID, trafficClassChild.TType, 0, null, trafficClassChild.IdentificationMode, true, false, trafficClassChild.Mark, false);
                                    OnTrafficReceived(args);
                                }

                            }
                        }
                        // Logs may be null here. In that case, as with an empty list, one null
                        // event signals an empty download.
                        if ((Logs?.Count ?? 0) <= 0)
                        {
                            OnTrafficReceived(null);
                        }
                    }
                    catch (Exception ex)
                    {
                        if (LastMarkData != null) LastMarkData.LastTraffic = true;
                        SendMessage("GetTraffics Message:" + ex.Message + " \n InnerException:" + (ex.InnerException == null ? "" : ex.InnerException.Message), MessageType.Warning);
                        return Result.Fail;
                    }
                    if (LastMarkData != null)
                    {
                        LastMarkData.LastTraffic = true;
                    }
                    return Result.Success;
                }
                return ConvertResult(v_Verity, "GetTraffics");

            }
        }
        // Flashes a firmware image in stages. It resets the device and waits for it to return,
        // checks the image's version tag, and invalidates the current firmware. It then waits for
        // ping and discovery and writes the image in 1024-byte blocks with an XOR checksum.
        // Finally it asks the device to validate and resets it again. Any exception is logged and
        // gives Fail.
        public override Result UpdateDevice(string fileName, Action<double> progress)
        {
            try
            {
                SendMessage("UpdateDevice FirmwareUpdate Start", MessageType.Success);
                lock (this)
                {
                    // The device is reset first, with a single try. The loop below pings it until
                    // it answers. If the reboot takes over 15 s (4 s fixed wait plus pinging), the
                    // update is abandoned as NotAvailable.
                    VelteVia.CUDP.ResultCode res = SyrilinSDK.ResetHardware(IPDevice, PortDevice, IsBlocking, BlockingTimeout, 1);
                    if (res == VelteVia.CUDP.ResultCode.Success)
                    {
                        Stopwatch st = new Stopwatch();
                        st.Start();
                        Thread.Sleep(4000);
                        Ping p = new Ping();
                        IPv4 ipv4 = (IPv4)this.GetValue("IPAddress");
                        // The ping loop here uses the address parameter's binary form, while the
                        // later ping after invalidation uses the IPDevice string.
                        System.Net.IPAddress ip = new System.Net.IPAddress(ipv4.Binary);
                        PingReply r = p.Send(ip);
                        // This ping loop exits once the device replies or the 15 s limit
                        // has passed.
                        while (r.Status != IPStatus.Success && st.ElapsedMilliseconds <= 15000)
                        {
                            r = p.Send(ip);
                        }
                        st.Stop();
                        var tm = st.ElapsedMilliseconds;
                        // tm is measured after the last ping returns, so a reply that arrives just
                        // past 15 s still ends in NotAvailable.
                        if (tm > 15000)
                        {
                            return Result.NotAvailable;
                        }
                    }
                    else
                    {
                        return Result.Fail;
                    }
                    using (FileStream intputFile = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        // The whole image is read into one array. Its length is used both for
                        // block counting and as the size sent with the checksum at validation.
                        byte[] Data = new byte[intputFile.Length];

                        intputFile.Read(Data, 0, Data.Length);

                        System.Version version = GetFirmwareVersion(Data);
                        // The image must carry a "#VERSION" tag that GetFirmwareVersion can parse.
                        // IsCorrectFirmware lets derived devices reject images meant for other
                        // models.
                        if (version == null || IsCorrectFirmware(version) == false)
                            return Result.Fail;

                        // After the current firmware is invalidated, the device must answer a ping
                        // (CountTry attempts of 5 s each) and then a discovery search before any
                        // blocks are written.
                        VelteVia.CUDP.ResultCode resPin = SyrilinSDK.InvalidateFirmware(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                        if (resPin != VelteVia.CUDP.ResultCode.Success)
                        {
                            return Result.Fail;
                        }

                        byte repCount = 0;
                        Ping pD = new Ping();
                        PingReply rD;
                        do
                        {
                            rD = pD.Send(IPDevice, 5000);
                            repCount++;
                        }
                        while (rD.Status != IPStatus.Success && repCount < CountTry);
                        // When the loop ran out of tries, the last reply decides, so a success on
                        // the final try still passes.
                        if (repCount == CountTry)
                        {
                            if (rD.Status != IPStatus.Success)
                            {
                                return Result.Fail;
                            }
                        }
                        repCount = 0;
                        List<string> list;
                        do
                        {
                            resPin = SyrilinSDK.SearchDevice(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, out list);
                            repCount++;
                        }
                        while (resPin != VelteVia.CUDP.ResultCode.Success && repCount < CountTry);
                        if (repCount == CountTry)
                        {
                            if (resPin != VelteVia.CUDP.ResultCode.Success)
                            {
                                return Result.Fail;
                            }
                        }
                        repCount = 0;
                        // One 1024-byte buffer is reused for every block. Full blocks overwrite
                        // all of it and the last block is padded to the end, so no bytes from an
                        // earlier block remain.
                        byte[] outputfileData = new byte[1024];
                        int CountPart = 0;
                        // A running XOR over every block sent, starting from 0.
                        byte sum = 0;
                        do
                        {
                            // The firmware is sent in 1024-byte blocks. The final partial block is
                            // padded with 0xFF. For example, a 2500-byte image is sent as 3
                            // blocks, and the last one holds 452 data bytes followed by 572 bytes
                            // of 0xFF.
                            if (1024 * (CountPart + 1) > Data.Length)
                            {
                                int LenP = Data.Length - (1024 * CountPart);
                                Array.Copy(Data, 1024 * CountPart, outputfileData, 0, LenP);
                                SendMessage(string.Format("last Part Len:{0} countPart:{1}", LenP, 1024 * CountPart), MessageType.Success);
                                for (int rI = LenP; rI < 1024; rI++)
                                    outputfileData[rI] = 255;
                            }
                            else
                            {
                                Array.Copy(Data, 1024 * CountPart, outputfileData, 0, 1024);
                            }
                            SendMessage(string.Format("UpdateDevice FirmwareUpdate Start Count Part:{0}", CountPart), MessageType.Success);
                            Thread.Sleep(1);
                            // Each block's device address is its file offset plus 32768. Block 0
                            // goes to 32768 and block 2 goes to 34816. Each block is tried up to
                            // about 10 times, one SDK try per call, before the update is
                            // abandoned.
                            while (SyrilinSDK.FirmwareUpdate(outputfileData, (CountPart * 1024) + 32768, IPDevice, PortDevice, IsBlocking, BlockingTimeout, 1) != VelteVia.CUDP.ResultCode.Success && repCount < 10)
                            {
                                SendMessage("UpdateDevice FirmwareUpdate Tray", MessageType.Success);
                                repCount++;
                            }
                            SendMessage(string.Format("UpdateDevice FirmwareUpdate End Count Part:{0}", CountPart), MessageType.Success);
                            if (repCount > 9)
                            {
                                return Result.Fail;
                            }

                            // The checksum is an XOR of every byte sent, including the 0xFF
                            // padding. It must cover exactly the padded blocks, because
                            // SendFirmwareValidation pairs it with the unpadded Data.Length.
                            for (int i = 0; i < outputfileData.Length; i++)
                                sum ^= outputfileData[i];

                            // The retry counter is reset after each block, so every block gets its
                            // own retry budget.
                            repCount = 0;
                            CountPart++;

                            // Progress is a percentage of the bytes sent so far. It is capped at
                            // 100 because the last padded block can push the count past the file
                            // length. BeginInvoke reports it without waiting on the callback.
                            double pro = ((100.0 / Data.Length) * (1024 * CountPart));
                            // For a 2500-byte image, the three reports are 40.96, 81.92 and then
                            // 100 after the cap.
                            progress.BeginInvoke(pro > 100 ? 100 : pro, null, null);

                        } while ((1024 * CountPart) < Data.Length);

                        // If validation fails, control falls through to the Fail return below and
                        // the device is not reset again.
                        if (SyrilinSDK.SendFirmwareValidation(sum, Data.Length, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry) == VelteVia.CUDP.ResultCode.Success)
                        {
                            SyrilinSDK.ResetHardware(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                            SendMessage("UpdateDevice FirmwareUpdate End", MessageType.Success);
                            return Result.Success;
                        }
                    }

                }
            }
            catch (Exception ux)
            {
                SendMessage(string.Format("UpdateDevice IP:{0} Exception: {1} InnerException: {2}", this.GetValue("IPAddress"), ux.Message, ux.InnerException?.Message), MessageType.Warning);
            }

            SendMessage("UpdateDevice FirmwareUpdate End by error", MessageType.Success);
            return Result.Fail;
        }
        public override Result SendCardPattern(List<SmartCardKey> keys)
        {
            return Result.NotSupported;
        }
        // Parses an exported text file line by line into TrafficLog entries. Blank lines are
        // skipped, and a line that fails to split or parse is dropped without a message. The
        // method returns Success even when no line parsed.
        public override Result ConvertFileTraffic(byte[] treafficData, out List<TrafficLog> traffics)
        {
            Func<MemoryStream, List<TrafficLog>> convert = ssk =>
            {
                List<TrafficLog> res = new List<TrafficLog>();
                using (StreamReader sr = new StreamReader(ssk))
                {
                    while (!sr.EndOfStream)
                    {
                        string traffic = sr.ReadLine();
                        if (!(string.IsNullOrEmpty(traffic) || string.IsNullOrWhiteSpace(traffic)))
                        {
                            TrafficLog t = null;
                            try
                            {
                                string spliter = "\",\"";
                                var its = traffic.Split(new string[] { spliter }, StringSplitOptions.RemoveEmptyEntries);
                                // Each line is a quoted CSV record split on "\",\"". Field 0 is
                                // the employee code (still carrying its leading quote), 1 is the
                                // time, 2 is a Shamsi date, 3 is the hex traffic type, and 4 is
                                // the identification mode. An unrecognised type code stays
                                // Entrance.
                                int trafficType = int.Parse(its[3], System.Globalization.NumberStyles.HexNumber);
                                TrafficType rtrafficType = TrafficType.Entrance;
                                switch (trafficType)
                                {
                                    case 0xE2:
                                        rtrafficType = TrafficType.Exit;
                                        break;
                                    case 0xEB:
                                        rtrafficType = TrafficType.MealToPay;
                                        break;
                                    case 0xCC:
                                        rtrafficType = TrafficType.Mission;
                                        break;
                                    case 0xEC:
                                        rtrafficType = TrafficType.AfterHour;
                                        break;
                                    case 0xED:
                                        rtrafficType = TrafficType.Entrance;
                                        break;
                                }
                                IdentificationMode rIdentMode = IdentificationMode.Unknown;

                                rIdentMode = TTraffic.GetMode(its[4]);
                                ShamsiDate sDate = ShamsiDate.Parse(its[2]);
                                DateTime dt = sDate.ToDateTime();
                                // Only the hours, minutes and seconds of the time field are added
                                // to the date. A time with a day part, such as 1.02:00:00,
                                // therefore adds just two hours.
                                TimeSpan ts = TimeSpan.Parse(its[1]);
                                dt = dt.AddHours(ts.Hours);
                                dt = dt.AddMinutes(ts.Minutes);
                                dt = dt.AddSeconds(ts.Seconds);
                                // The leading quote is stripped from the employee code field
                                // before parsing. The last field still carries the line's closing
                                // quote when it reaches TTraffic.GetMode.
                                t = new TrafficLog(dt, long.Parse(its[0].Replace("\"", "")), rtrafficType, 0,
                                         null, rIdentMode);
                            }
                            catch { }

                            if (t != null)
                            {
                                res.Add(t);
                            }
                        }

                    }
                }
                return res;

            };

            using (MemoryStream ms = new MemoryStream(treafficData))
                traffics = convert(ms);

            return Result.Success;
        }


        // Captures a credential at the terminal for enrollment. A card read fills the card number
        // in one call. A fingerprint needs two calls with the same identificationInfo: the first
        // stores a scan, and the second matches against it and merges the two. Face, password and
        // any other type set identificationInfo to null and return NotSupported.
        public override Result GeIdentificationFormTerminal(long employeeCode, byte fingerID, DeviceIdentificationType identificationType, ref TerminalIdentificationInfo identificationInfo)
        {
            Result res = Result.Success;
            SendMessage(string.Format("GeIdentificationFormTerminal Start employee Code : {0} Finger ID : {1} Identification Type :{2}", employeeCode, fingerID, identificationType), MessageType.Warning);
            VelteVia.CUDP.ResultCode resInDevice;
            try
            {
                byte[] fTemp = null;
                res = Result.NotSupported;
                switch (identificationType)
                {
                    case DeviceIdentificationType.Card:
                        {
                            string cardString;
                            // Card and finger reads wait for a person at the terminal, so they use
                            // a longer timeout and a single try.
                            VelteVia.CUDP.ResultCode resC = SyrilinBase.SyrilinSDK.GetCardID(IPDevice, PortDevice, IsBlocking, BlockingTimeout * 3, 1, out cardString);
                            if (resC == VelteVia.CUDP.ResultCode.Success)
                            {
                                IdentificationInfo iden = new IdentificationInfo();
                                string[] cards = new string[] { cardString };
                                // The card string is packed with ConvertCardsToBinary, the same
                                // form that SetCard unpacks with ConvertCardsFromBinaryStrings.
                                iden.IdentificationData = Minolin.DeviceConsole.Service.PlugIn.CommonUtility.ConvertCardsToBinary(cards);
                                iden.IdentificationType = DeviceIdentificationType.Card;
                                identificationInfo.IdentificationInfo = iden;
                            }
                            else
                            {
                                return ConvertResult(resC, "GeIdentificationFormTerminal");
                            }
                        }
                        break;
                    case DeviceIdentificationType.FingerprintExtracted:
                        fTemp = null;
                        resInDevice = SyrilinSDK.GetMinutiae(IPDevice, PortDevice, IsBlocking, BlockingTimeout * 5, 1, out fTemp);
                        if (resInDevice != VelteVia.CUDP.ResultCode.Success)
                        {
                            return ConvertResult(resInDevice, "GeIdentificationFormTerminal");
                        }
                        else
                        {
                            if (fTemp != null)
                            {
                                // This is a two-scan enrollment. The first scan is stored in
                                // StateData and only its quality is reported. The second scan is
                                // matched against it, and only a match produces the combined
                                // template for the employee.
                                if (identificationInfo.StateData == null)
                                {
                                    using (var us = UnmanegedMemoryScope.Begin())
                                    {
                                        var newWTeplete = Minolin.Utility.Fingerprint.Union.UCBioApi.ConvertToExportData(fTemp,
                                           TemplateFormat.RAW,
                                           (FingerID)fingerID
                                           , us);
                                        identificationInfo.Quality =
                                            Minolin.Utility.Fingerprint.Union.UCBioApi.GetQuality(newWTeplete);
                                        // StateData holds the raw first scan. The second call
                                        // converts it again next to the new scan.
                                        identificationInfo.StateData = fTemp;
                                    }
                                    SendMessage(string.Format("GeIdentificationFormTerminal Success employee Code : {0} Finger ID : {1} Identification Type :{2} ", employeeCode, fingerID, identificationType), MessageType.Warning);
                                }
                                else
                                {
                                    using (var us = UnmanegedMemoryScope.Begin())
                                    {

                                        var newWTeplete = Minolin.Utility.Fingerprint.Union.UCBioApi.ConvertToExportData(fTemp,
                                        TemplateFormat.RAW,
                                        (FingerID)fingerID
                                        , us);
                                        var firstTemplate = Minolin.Utility.Fingerprint.Union.UCBioApi.ConvertToExportData(identificationInfo.StateData,
                                         TemplateFormat.RAW,
                                         (FingerID)fingerID
                                         , us);
                                        identificationInfo.Quality = Minolin.Utility.Fingerprint.Union.UCBioApi.GetQuality(newWTeplete);

                                        sUCBioApi.SetTemplateFormat(TemplateFormat.RAW);
                                        var fa = sUCBioApi.ConvertToFingerprintData(newWTeplete);
                                        var fs = sUCBioApi.ConvertToFingerprintData(firstTemplate);
                                        // When the scans do not match, IdentificationInfo is left
                                        // as it was and Success is still returned with the new
                                        // quality. StateData stays set, so a further call compares
                                        // against the same first scan.
                                        if (sUCBioApi.Equals(fa, fs))
                                        {
                                            identificationInfo.IdentificationInfo = new IdentificationInfo();
                                            identificationInfo.IdentificationInfo.IdentificationType = DeviceIdentificationType.FingerprintExtracted;
                                            // The two-scan overload of ConvertToExportData builds
                                            // one template from the pair, and ConvertToArray
                                            // attaches the employee code as its user ID.
                                            identificationInfo.IdentificationInfo.IdentificationData = Minolin.Utility.Fingerprint.Union.UCBioApi.ConvertToArray(Minolin.Utility.Fingerprint.Union.UCBioApi.ConvertToExportData(identificationInfo.StateData, fTemp,
                                                          TemplateFormat.RAW,
                                                          (FingerID)fingerID
                                                          , us), (uint)employeeCode);
                                        }

                                        SendMessage(string.Format("GeIdentificationFormTerminal Success employee Code : {0} Finger ID : {1} Identification Type :{2} ", employeeCode, fingerID, identificationType), MessageType.Warning);
                                    }
                                }
                                // No fingerprint image is fetched, so a placeholder "No Image"
                                // JPEG is returned in its place.
                                System.Drawing.Bitmap noFinger = new Bitmap(126, 146);
                                using (var g = System.Drawing.Graphics.FromImage(noFinger))
                                {
                                    using (System.Drawing.Font myFont = new System.Drawing.Font("Arial", 15))
                                    {
                                        g.FillRectangle(new SolidBrush(Color.FromArgb(0x99, 0xd9, 0xea)), new RectangleF(0, 0, 126, 146));
                                        g.DrawString("No", myFont, System.Drawing.Brushes.Red, new System.Drawing.PointF(55, 50));
                                        g.DrawString("Image", myFont, System.Drawing.Brushes.Red, new System.Drawing.PointF(40, 70));
                                    }
                                }
                                using (MemoryStream ms = new MemoryStream())
                                {
                                    noFinger.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                                    identificationInfo.Image = ms.ToArray();
                                }
                            }
                        }
                        break;
                    case DeviceIdentificationType.Face:
                        identificationInfo = null;
                        return Result.NotSupported;
                    case DeviceIdentificationType.Password:
                        identificationInfo = null;
                        return Result.NotSupported;
                    default:
                        identificationInfo = null;
                        return Result.NotSupported;
                }
                // Reached after a card or fingerprint step. A fingerprint call that returned no
                // data, with fTemp null, also returns Success with nothing filled.
                return Result.Success;
            }
            catch (Exception ex)
            {
                // The exception is passed to SendMessage with the warning, and Fail is returned.
                SendMessage("Ge Identification Form Terminal Fail", MessageType.Warning, ex);
                res = Result.Fail;
            }
            return res;
        }
        public override Result GetSerialNumber(out string serial)
        {
            lock (this)
            {

                serial = string.Empty;
                VelteVia.CUDP.ResultCode resC = SyrilinSDK.GetSerialNumber(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, ref serial);
                return ConvertResult(resC, "GetSerialNumber");
            }
        }
        public override Result SetTimeZone(TimeZoneInfo TimeZone)
        {
            return Result.NotSupported;
        }


        // Parses one live line and raises it as an online traffic event with no total. Its Mark is
        // flagged IsOnline, so MarkCall skips progress counting when that mark comes back.
        private void OnLiveTrafficLog(string traffic, string deviceIP)
        {
            SendMessage(string.Format("Live Traffic start:{0}", DateTime.Now), MessageType.Success);
            try
            {
                MarkData LastMarkData = null;
                TTraffic trafficClassChild = new TTraffic(traffic);
                trafficClassChild.Mark.IsOnline = true;

                {
                    // The total is null, and the second boolean is true here but false in the
                    // download paths.
                    var args = new TrafficAvailableEventArgs(this, null, 1, trafficClassChild.DateTime, trafficClassChild.UserID, trafficClassChild.TType, 0, null, trafficClassChild.IdentificationMode, true, true, trafficClassChild.Mark, false);
                    OnTrafficReceived(args);
                    if (!string.IsNullOrEmpty(args.Message))
                    {
                        // A reply message set by a traffic handler is shown straight back on the
                        // terminal.
                        SyrilinSDK.ShowMessage(args.Message, VelteVia.CUDP.ScreenSaverType.Time, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry);
                    }
                }
            }
            catch (Exception eX)
            {
                SendMessage(string.Format("Live Traffic IP:{0}:Trafic:{1} Exception:{2} InnerException:{3}", deviceIP, traffic, eX.Message, eX.InnerException?.Message), MessageType.Warning);
            }
        }
        // Answers server-mode requests, in which the terminal asks the console to decide. Each
        // case raises the matching request event, fills a clsUserInfo from the console's reply and
        // sends accept or reject back through ServerModeSendResultToDevice. Commands not listed
        // get no reply, and any exception is logged.
        protected virtual void OnServerModeDevice(byte[] data, VelteVia.CUDP.ServerModeDataType dataType, ulong? personelCode,
                                                  VelteVia.CUDP.ServerModeCommand command, string IP)
        {
            try
            {

                // Only requests whose IP equals IPDevice are answered. Any other request falls
                // through with no reply sent.
                if (IP == IPDevice)
                {
                    switch (command)
                    {
                        case VelteVia.CUDP.ServerModeCommand.AdminPasswordVerify:
                            VelteVia.clsUserInfo ServerUserI = new VelteVia.clsUserInfo();
                            var admRequest = new DeviceAdminRequestEventArgs();
                            OnAdminRequest(admRequest);
                            // An admin password is accepted only when the console reports that no
                            // admin exists.
                            SyrilinSDK.ServerModeSendResultToDevice(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, command, !admRequest.HasAdmin, ServerUserI, false);

                            break;
                        case VelteVia.CUDP.ServerModeCommand.UserCardVerify:
                            VelteVia.clsUserInfo ServerUser = new VelteVia.clsUserInfo();
                            // The card bytes are right-aligned into 8 bytes, reversed, and read as
                            // little-endian. This amounts to reading the original bytes as a
                            // big-endian number. For example, {0x01, 0x02} becomes 258. The
                            // decimal string of that number is what the console matches against.
                            byte[] rfidCardACBf = new byte[data.Length == 8 ? 8 : 8];
                            data.CopyTo(rfidCardACBf, 8 - data.Length >= 0 ? 8 - data.Length : 0);
                            // The employee code returned by the console decides the answer. 0
                            // means not identified.
                            var idenArgs = new IdentificationRequestEventArgs(System.Text.Encoding.Default.GetBytes(BitConverter.ToInt64(rfidCardACBf.Reverse().ToArray(), 0).ToString()), DeviceIdentificationType.Card);
                            OnIdentificationRequest(idenArgs);

                            ServerUser.PersonnelID = idenArgs.EmployeeCode;
                            // An identified card is sent with the console's name, admin flag and
                            // mode. An unidentified one is answered false with an empty user
                            // record.
                            var res = idenArgs.EmployeeCode != 0;
                            if (res)
                            {
                                var authArgs = new UserAuthenticationRequestEventArgs(ServerUser.PersonnelID);
                                OnUserAuthenticationRequest(authArgs);
                                ServerUser.IsAdmin = authArgs.IsAdmin;
                                ServerUser.Name = authArgs.FullName;
                                // The out InActive is true only when the console's mode is unknown
                                // to ConvertIdentificationMode, so only such a user is sent as
                                // inactive.
                                ServerUser.AuthenticationMode = ConvertIdentificationMode(authArgs.IdentificationMode, DeviceIdentificationType.Card, out ServerUser.InActive);

                            }
                            SyrilinSDK.ServerModeSendResultToDevice(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, command, res, ServerUser, false);
                            break;
                        case VelteVia.CUDP.ServerModeCommand.UserCardVerifyFP:
                            VelteVia.clsUserInfo ServerUserFPC = new VelteVia.clsUserInfo();
                            byte[] rfidCardACBfFPC = new byte[data.Length == 8 ? 8 : 8];
                            // Unlike UserCardVerify, the data is copied from index 0 with no right
                            // alignment, so this path expects exactly 8 bytes.
                            data.CopyTo(rfidCardACBfFPC, 0);
                            // The verify commands need personelCode. Calling .Value on a null code
                            // throws InvalidOperationException, which the catch below logs, and no
                            // reply is sent.
                            var verArgsFPC = new VerifyRequestEventArgs(System.Text.Encoding.Default.GetBytes(BitConverter.ToInt64(rfidCardACBfFPC.Reverse().ToArray(), 0).ToString()), DeviceIdentificationType.Card, (long)personelCode.Value);
                            OnVerifyRequest(verArgsFPC);
                            ServerUserFPC.PersonnelID = verArgsFPC.EmployeeCode;
                            var resFPC = verArgsFPC.IsIdentify;
                            if (resFPC)
                            {
                                var authArgs = new UserAuthenticationRequestEventArgs(ServerUserFPC.PersonnelID);
                                OnUserAuthenticationRequest(authArgs);
                                ServerUserFPC.IsAdmin = authArgs.IsAdmin;
                                ServerUserFPC.Name = authArgs.FullName;
                                ServerUserFPC.AuthenticationMode = ConvertIdentificationMode(authArgs.IdentificationMode, DeviceIdentificationType.Card, out ServerUserFPC.InActive);
                            }
                            SyrilinSDK.ServerModeSendResultToDevice(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, command, resFPC, ServerUserFPC, false);

                            break;
                        // SendAttendance is a one-to-many search: the template goes to
                        // OnIdentificationRequest without a code. The FP, password and code cases
                        // instead pass personelCode for a one-to-one check.
                        case VelteVia.CUDP.ServerModeCommand.SendAttendance:
                            SendMessage(string.Format("Server Mode :{0}", command), MessageType.Warning);
                            VelteVia.clsUserInfo ServerUserFP = new VelteVia.clsUserInfo();
                            byte[] utBin;
                            using (var us = UnmanegedMemoryScope.Begin())
                            {
                                // Raw minutiae from the terminal are wrapped with finger ID 0 and
                                // user 0, because only identification by template is needed here.
                                var expData = Minolin.Utility.Fingerprint.Union.UCBioApi.ConvertToExportData(
                                    data, TemplateFormat.RAW, 0, us);
                                utBin = Minolin.Utility.Fingerprint.Union.UCBioApi.ConvertToArray(expData, 0);

                            }
                            var u = new IdentificationRequestEventArgs(utBin, DeviceIdentificationType.FingerprintExtracted);

                            OnIdentificationRequest(u);
                            ServerUserFP.PersonnelID = u.EmployeeCode;
                            var resFP = u.EmployeeCode != 0;
                            if (resFP)
                            {
                                var authArgs = new UserAuthenticationRequestEventArgs(ServerUserFP.PersonnelID);
                                OnUserAuthenticationRequest(authArgs);
                                ServerUserFP.IsAdmin = authArgs.IsAdmin;
                                ServerUserFP.Name = authArgs.FullName;
                                ServerUserFP.AuthenticationMode = ConvertIdentificationMode(authArgs.IdentificationMode, DeviceIdentificationType.FingerprintExtracted, out ServerUserFP.InActive);
                            }
                            SyrilinSDK.ServerModeSendResultToDevice(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, command, resFP, ServerUserFP, false);

                            break;
                        case VelteVia.CUDP.ServerModeCommand.SendAttendanceFP:
                            VelteVia.clsUserInfo ServerUserFPS = new VelteVia.clsUserInfo();
                            byte[] utBinS;
                            using (var us = UnmanegedMemoryScope.Begin())
                            {
                                var expData = Minolin.Utility.Fingerprint.Union.UCBioApi.ConvertToExportData(
                                    data, TemplateFormat.RAW, 0, us);
                                utBinS = Minolin.Utility.Fingerprint.Union.UCBioApi.ConvertToArray(expData, 0);

                            }
                            var vt = new VerifyRequestEventArgs(utBinS, DeviceIdentificationType.FingerprintExtracted, (long)personelCode.Value);
                            OnVerifyRequest(vt);

                            ServerUserFPS.PersonnelID = vt.EmployeeCode;
                            var resFPS = vt.IsIdentify;
                            if (resFPS)
                            {
                                var authArgs = new UserAuthenticationRequestEventArgs(ServerUserFPS.PersonnelID);
                                OnUserAuthenticationRequest(authArgs);
                                ServerUserFPS.IsAdmin = authArgs.IsAdmin;
                                ServerUserFPS.Name = authArgs.FullName;
                                ServerUserFPS.AuthenticationMode = ConvertIdentificationMode(authArgs.IdentificationMode, DeviceIdentificationType.FingerprintExtracted, out ServerUserFPS.InActive);
                            }

                            SyrilinSDK.ServerModeSendResultToDevice(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, command, resFPS, ServerUserFPS, false);

                            break;
                        case VelteVia.CUDP.ServerModeCommand.SendPassVerify:

                            PasswordHolder pass = new PasswordHolder();
                            pass.pass = string.Empty;
                            // The password arrives as one digit per byte, with filler bytes 0xCF
                            // and 0xFF dropped. For example, {1, 2, 3, 0xFF} gives "123". A
                            // password that is empty after filtering is answered as not verified,
                            // without asking the console.
                            data.Where(n => n != 0xcf && n != 0xff).ForEach(n => pass.pass += n.ToString());
                            VelteVia.clsUserInfo ServerUserBS = new VelteVia.clsUserInfo();
                            bool resBS = false;
                            if (!string.IsNullOrEmpty(pass.pass))
                            {
                                var vtp = new VerifyRequestEventArgs(System.Text.Encoding.Default.GetBytes(pass.pass), DeviceIdentificationType.Password, (long)personelCode.Value);
                                OnVerifyRequest(vtp);
                                ServerUserBS.PersonnelID = vtp.EmployeeCode;
                                resBS = vtp.IsIdentify;
                                if (resBS)
                                {
                                    var authArgs = new UserAuthenticationRequestEventArgs(ServerUserBS.PersonnelID);
                                    OnUserAuthenticationRequest(authArgs);
                                    ServerUserBS.IsAdmin = authArgs.IsAdmin;
                                    ServerUserBS.Name = authArgs.FullName;
                                    ServerUserBS.AuthenticationMode = ConvertIdentificationMode(authArgs.IdentificationMode, DeviceIdentificationType.Password, out ServerUserBS.InActive);
                                }
                            }
                            SyrilinSDK.ServerModeSendResultToDevice(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, command, resBS, ServerUserBS, false);
                            break;
                        case VelteVia.CUDP.ServerModeCommand.UserCodeVerify:
                            VelteVia.clsUserInfo ServerUserDI = new VelteVia.clsUserInfo();
                            var arrgs = new UserAuthenticationRequestEventArgs((long)personelCode.Value);
                            OnUserAuthenticationRequest(arrgs);
                            var userCodeVerify = false;
                            if (arrgs.Find)
                            {
                                // The user must be found and have a non-zero code before the
                                // terminal is told to accept.
                                userCodeVerify = arrgs.EmployeeCode != 0;
                                ServerUserDI.IsAdmin = arrgs.IsAdmin;
                                ServerUserDI.PersonnelID = arrgs.EmployeeCode;
                                List<byte> l = new List<byte>();
                                ServerUserDI.Name = arrgs.FullName;
                                // Password is given as the stored credential, so the conversion
                                // uses its non-fingerprint branches where a mode depends on the
                                // credential.
                                ServerUserDI.AuthenticationMode = ConvertIdentificationMode(arrgs.IdentificationMode, DeviceIdentificationType.Password, out ServerUserDI.InActive);

                            }
                            SyrilinSDK.ServerModeSendResultToDevice(IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, command, userCodeVerify, ServerUserDI, false);

                            break;
                        default:
                            break;
                    }

                }




            }
            catch (Exception ex)
            {
                SendMessage(string.Format("ServerMode Exception Message:{0} InnerException:{1} dataType:{2}", ex.Message, ex.InnerException?.Message, dataType), MessageType.Warning);

            }
        }
        // This maps console modes to the closest device mode. Several console modes collapse to
        // one device value, so a round trip through ConvertAuthenticationMode does not return the
        // original. An unrecognised mode gives CardRFID and sets unknow.
        protected static VelteVia.CUDP.AuthenticationMode ConvertIdentificationMode(IdentificationMode dentificationMode,
                                                                                 DeviceIdentificationType type, out bool unknow)
        {
            unknow = false;
            switch (dentificationMode)
            {
                case Service.PlugIn.IdentificationMode.Card:
                    return VelteVia.CUDP.AuthenticationMode.CardRFID;

                case Service.PlugIn.IdentificationMode.CardAndFinger:
                    return VelteVia.CUDP.AuthenticationMode.CardRFIDAndFingerPrint;

                // Both CardOrFingerOrPassword and FingerOrCardOrPassword become Any, which
                // ConvertAuthenticationMode reads back as FingerOrCardOrPassword.
                case Service.PlugIn.IdentificationMode.CardOrFingerOrPassword:
                    return VelteVia.CUDP.AuthenticationMode.Any;

                case Service.PlugIn.IdentificationMode.FingerAndPassword:
                    return VelteVia.CUDP.AuthenticationMode.AnyCorrectCombonationOfTwoAnswers;

                case Service.PlugIn.IdentificationMode.FingerOrCard:
                    return VelteVia.CUDP.AuthenticationMode.AFindfingerprintOrRFIDcard;

                case Service.PlugIn.IdentificationMode.FingerOrCardOrPassword:
                    return VelteVia.CUDP.AuthenticationMode.Any;

                case Service.PlugIn.IdentificationMode.FingerOrPassword:
                    return VelteVia.CUDP.AuthenticationMode.AFingerprintOrAPassword;

                case Service.PlugIn.IdentificationMode.Finger:
                    return VelteVia.CUDP.AuthenticationMode.FindFingerprint;

                case Service.PlugIn.IdentificationMode.FingerInLearning:
                    return VelteVia.CUDP.AuthenticationMode.FindFingerprint;

                case Service.PlugIn.IdentificationMode.FingerAndAnyOther:
                    return VelteVia.CUDP.AuthenticationMode.AnyCorrectCombonationOfTwoAnswers;

                case Service.PlugIn.IdentificationMode.CardOrFingerAndPassword:
                    return VelteVia.CUDP.AuthenticationMode.AnyCorrectCombonationOfTwoAnswers;

                case Service.PlugIn.IdentificationMode.PassOrFinger:
                    return VelteVia.CUDP.AuthenticationMode.AFingerprintOrAPassword;

                case Service.PlugIn.IdentificationMode.PassOrCard:
                    return VelteVia.CUDP.AuthenticationMode.AFindfingerprintOrRFIDcard;

                case Service.PlugIn.IdentificationMode.RfidOrPassword:
                    return VelteVia.CUDP.AuthenticationMode.RFIDOrPassword;

                case Service.PlugIn.IdentificationMode.AnyCardAndFingerprint:
                    return VelteVia.CUDP.AuthenticationMode.CardRFIDAndFingerPrint;

                case Service.PlugIn.IdentificationMode.RfidAndPassword:
                    return VelteVia.CUDP.AuthenticationMode.RFIDAndPassword;

                case Service.PlugIn.IdentificationMode.FingerOrRfid:
                    return VelteVia.CUDP.AuthenticationMode.AFindfingerprintOrRFIDcard;

                case Service.PlugIn.IdentificationMode.FingerAndRfid:
                    return VelteVia.CUDP.AuthenticationMode.CardRFIDAndFingerPrint;

                case Service.PlugIn.IdentificationMode.FingerOrRfidOrPassword:
                    return VelteVia.CUDP.AuthenticationMode.AnyCorrectCombonationOfThreeAnswers;

                case Service.PlugIn.IdentificationMode.CardrORFingerAndPassword:
                    return VelteVia.CUDP.AuthenticationMode.FindFingerprint;

                case Service.PlugIn.IdentificationMode.FingerAndRfidOrPassword:
                    return VelteVia.CUDP.AuthenticationMode.AnyCorrectCombonationOfThreeAnswers;

                case Service.PlugIn.IdentificationMode.NoIdentification:
                    return VelteVia.CUDP.AuthenticationMode.DeviceHas1N;
                case Service.PlugIn.IdentificationMode.AllCodesAreAccepted:
                    return VelteVia.CUDP.AuthenticationMode.CardRFID;
                case Service.PlugIn.IdentificationMode.RfIDorFingerInLearning:
                    // Some modes depend on the credential being stored. Here a fingerprint user
                    // gets CardRFID and anyone else gets three-answer mode.
                    if (type == DeviceIdentificationType.FingerprintExtracted)
                        return VelteVia.CUDP.AuthenticationMode.CardRFID;
                    return VelteVia.CUDP.AuthenticationMode.AnyCorrectCombonationOfThreeAnswers;
                case Service.PlugIn.IdentificationMode.FingerOrRfidOrPasswordOrDuress:
                    return VelteVia.CUDP.AuthenticationMode.AnyCorrectCombonationOfThreeAnswers;
                case Service.PlugIn.IdentificationMode.CardInLearning:
                    return VelteVia.CUDP.AuthenticationMode.CardRFID;

                case Service.PlugIn.IdentificationMode.RfidOrFingerDuress:
                    return VelteVia.CUDP.AuthenticationMode.RFIDOrPassword;

                case Service.PlugIn.IdentificationMode.FingerAndRfidDuress:
                    return VelteVia.CUDP.AuthenticationMode.RFIDAndPassword;

                case Service.PlugIn.IdentificationMode.FingerOrRfidOrPasswordDuress:
                    return VelteVia.CUDP.AuthenticationMode.AFingerprintOrAPassword;

                case Service.PlugIn.IdentificationMode.CardAndFingerDuress:
                    return VelteVia.CUDP.AuthenticationMode.RFIDAndPassword;

                case Service.PlugIn.IdentificationMode.CardOrFingerOrPasswordDuress:
                    return VelteVia.CUDP.AuthenticationMode.Any;

                case Service.PlugIn.IdentificationMode.FingerAndRfidOrPasswordDuress:
                    return VelteVia.CUDP.AuthenticationMode.AnyCorrectCombonationOfThreeAnswers;

                case Service.PlugIn.IdentificationMode.ThisDeviceIsAuxiliaryDevice:
                    return VelteVia.CUDP.AuthenticationMode.DeviceHas1N;

                case Service.PlugIn.IdentificationMode.FingerOrRfidAndPassword:
                    if (type == DeviceIdentificationType.Card)
                        return VelteVia.CUDP.AuthenticationMode.FindFingerprint;
                    return VelteVia.CUDP.AuthenticationMode.CardRFIDAndFingerPrint;

                case Service.PlugIn.IdentificationMode.FingerAndRfidAndPassword:
                    if (type == DeviceIdentificationType.Card)
                        return VelteVia.CUDP.AuthenticationMode.FindFingerprint;
                    return VelteVia.CUDP.AuthenticationMode.AFingerprintOrAPassword;

                case Service.PlugIn.IdentificationMode.FingerAndRfidAndPasswordOrDuress:
                    if (type == DeviceIdentificationType.FingerprintExtracted)
                        return VelteVia.CUDP.AuthenticationMode.AnyCorrectCombonationOfTwoAnswers;
                    return VelteVia.CUDP.AuthenticationMode.AnyCorrectCombonationOfThreeAnswers;

                case Service.PlugIn.IdentificationMode.RfidDuressAndTerminalConfirmation:
                    if (type == DeviceIdentificationType.FingerprintExtracted)
                        return VelteVia.CUDP.AuthenticationMode.CardRFIDAndFingerPrint;
                    return VelteVia.CUDP.AuthenticationMode.AnyCorrectCombonationOfThreeAnswers;

                case Service.PlugIn.IdentificationMode.FingerDuressAndTerminalConfirmation:
                    if (type == DeviceIdentificationType.FingerprintExtracted)
                        return VelteVia.CUDP.AuthenticationMode.CardRFID;
                    return VelteVia.CUDP.AuthenticationMode.AnyCorrectCombonationOfThreeAnswers;

                // IdentificationMode.Unknown, as returned by ConvertAuthenticationMode, also lands
                // here. Writing it back gives CardRFID with unknow true.
                default:
                    unknow = true;
                    return VelteVia.CUDP.AuthenticationMode.CardRFID;
            }
        }
        // This reverse map returns one representative console mode per device value. Device values
        // not listed give Unknown.
        private static IdentificationMode ConvertAuthenticationMode(VelteVia.CUDP.AuthenticationMode mode)
        {
            switch (mode)
            {
                case VelteVia.CUDP.AuthenticationMode.RFIDOrPassword:
                    return Service.PlugIn.IdentificationMode.RfidOrPassword;
                case VelteVia.CUDP.AuthenticationMode.CardRFID:
                    return Service.PlugIn.IdentificationMode.Card;
                case VelteVia.CUDP.AuthenticationMode.AFindfingerprintOrRFIDcard:
                    return Service.PlugIn.IdentificationMode.FingerOrCard;
                case VelteVia.CUDP.AuthenticationMode.AFingerprintOrAPassword:
                    return Service.PlugIn.IdentificationMode.FingerOrPassword;
                case VelteVia.CUDP.AuthenticationMode.FindFingerprint:
                    return Service.PlugIn.IdentificationMode.Finger;
                case VelteVia.CUDP.AuthenticationMode.CardRFIDAndFingerPrint:
                    return Service.PlugIn.IdentificationMode.CardAndFinger;
                case VelteVia.CUDP.AuthenticationMode.Any:
                    return Service.PlugIn.IdentificationMode.FingerOrCardOrPassword;
                case VelteVia.CUDP.AuthenticationMode.AnyCorrectCombonationOfTwoAnswers:
                    return Service.PlugIn.IdentificationMode.FingerAndPassword;
                case VelteVia.CUDP.AuthenticationMode.RFIDAndPassword:
                    return Service.PlugIn.IdentificationMode.RfidAndPassword;
                case VelteVia.CUDP.AuthenticationMode.AnyCorrectCombonationOfThreeAnswers:
                    return Service.PlugIn.IdentificationMode.FingerAndRfidOrPassword;
                case VelteVia.CUDP.AuthenticationMode.DeviceHas1N:
                    return Service.PlugIn.IdentificationMode.NoIdentification;
                default:
                    return Service.PlugIn.IdentificationMode.Unknown;
            }
        }




        // This maps SDK codes to console results. Timeout becomes NotAvailable, duplicate becomes
        // NotPermitted, and both full-memory codes become Full. Every outcome is logged, including
        // success.
        protected Result ConvertResult(VelteVia.CUDP.ResultCode resCall, string n)
        {
            if (resCall == VelteVia.CUDP.ResultCode.Success)
            {
                SendMessage(n + " Success IP:" + IPDevice + " Success", MessageType.Warning);
                return Result.Success;
            }
            else if (resCall == VelteVia.CUDP.ResultCode.Timeout)
            {
                SendMessage(n + " fail IP:" + IPDevice + " Timeout", MessageType.Warning);
                return Result.NotAvailable;
            }
            else if (resCall == VelteVia.CUDP.ResultCode.DuplicateData)
            {
                SendMessage(n + " fail IP:" + IPDevice + "Duplicated", MessageType.Warning);
                return Result.NotPermitted;
            }
            else if (resCall == VelteVia.CUDP.ResultCode.FullFingerCache)
            {
                SendMessage(n + " fail IP:" + IPDevice + " Fingerprint Full", MessageType.Warning);
                return Result.Full;
            }
            else if (resCall == VelteVia.CUDP.ResultCode.FullFlash)
            {
                SendMessage(n + " fail IP:" + IPDevice + " Flash Full", MessageType.Warning);
                return Result.Full;
            }
            else
            {
                // Any other code is logged by name and becomes Fail.
                SendMessage(string.Format("{0} fail IP:{1} {2}", n, IPDevice, resCall), MessageType.Warning);
                return Result.Fail;
            }

        }

        // Reads the listed employees one by one with full credential data and passes each to the
        // callback. That data covers fingerprint templates with their real finger IDs restored,
        // the card as hex text and the password bytes, plus relay and special-option extra data.
        // The first device failure for any employee ends the call with that result.
        public override Result GetEmployees(List<long> employeeCodes, Func<Employee, bool> employeeReadyCallback)
        {
            lock (this)
            {
                foreach (var itEmpId in employeeCodes)
                {
                    SendMessage(string.Format("employee By ID={0} get value", itEmpId), MessageType.Success);
                    Employee employee = null;
                    try
                    {

                        byte[] fingerData = new byte[0];
                        VelteVia.clsUserInfo itInfo = new VelteVia.clsUserInfo();

                        VelteVia.CUDP.ResultCode res = SyrilinSDK.GetUserData(itEmpId, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, ref itInfo, Encoding);
                        if (res == VelteVia.CUDP.ResultCode.Success)
                        {
                            var identInfos = new List<IdentificationInfo>();
                            if (itInfo.FPID > 0)
                            {
                                res = SyrilinSDK.GetFingerPrintData(itInfo.PersonnelID, IPDevice, PortDevice, IsBlocking, BlockingTimeout, CountTry, ref fingerData);
                                if (res != VelteVia.CUDP.ResultCode.Success)
                                {
                                    // A fingerprint read failure aborts the whole listing, not
                                    // just this employee.
                                    return ConvertResult(res, "GetEmployee GetFingerPrintData");
                                }
                                // If the import throws or yields no profiles, the raw device bytes
                                // are still added as the fingerprint data, unconverted.
                                if (fingerData.Length != 0)
                                {
                                    using (MemoryStream ms = new MemoryStream(fingerData))
                                    {
                                        try
                                        {
                                            SyrilinFingerID fin = new SyrilinFingerID();
                                            var rec = Minolin.Utility.Fingerprint.Union.FingerPrintProfile.ImportFromVirdiSensor(ms);
                                            if (rec.Length > 0)
                                            {
                                                var fingerPrintProfile = rec.First();

                                                // This reverses the packing done in SetEmployee.
                                                // FPID unpacks into one finger ID per template
                                                // position, and each template gets its real finger
                                                // ID back before the bytes are returned.
                                                if (itInfo.FPID != 0)
                                                {
                                                    fin.FingerIDs = (ulong)itInfo.FPID;
                                                    int indexfi = 0;
                                                    foreach (var itFi in fingerPrintProfile)
                                                    {
                                                        itFi.FingerID = (FingerID)(fin[indexfi]);
                                                        indexfi++;
                                                    }
                                                }
                                                fingerData = fingerPrintProfile.GetBytes();
                                            }
                                            else
                                            {
                                                employee = null;
                                                SendMessage("Finger Print Is Cropt and Can not Parse Finger Print From Binary data (Get From Syrilin Device)", MessageType.Success);

                                            }
                                        }
                                        catch
                                        {
                                            SendMessage($"use id{ itEmpId} ", MessageType.Warning);
                                        }


                                    }

                                    identInfos.Add(new IdentificationInfo()
                                    {
                                        IdentificationData = fingerData,
                                        IdentificationType = DeviceIdentificationType.FingerprintExtracted
                                    });

                                }
                            }

                            // These are the same no-card tests as in
                            // GetEmployeeSummaryInformations. GetCard renders the RFID and
                            // ConvertCardsToBinary packs it, the same packing used for a card
                            // captured at the terminal.
                            if (itInfo.RFID != -1 && itInfo.RFID != 0x00ffffffffff)
                            {

                                identInfos.Add(
                                    new IdentificationInfo()
                                    {
                                        IdentificationData = CommonUtility.ConvertCardsToBinary(new string[] { GetCard(ref itInfo) }),
                                        IdentificationType = DeviceIdentificationType.Card
                                    });

                            }

                            if (itInfo.Password.Any(n => n != 0))
                            {
                                // Zero bytes are removed before decoding, so a padded password
                                // {0x31, 0x32, 0, 0} becomes "12".
                                string thePassword = System.Text.Encoding.ASCII.GetString(itInfo.Password.Where(n => n != 0).ToArray());
                                identInfos.Add(
                                    new IdentificationInfo()
                                    {
                                        IdentificationData = System.Text.Encoding.ASCII.GetBytes(thePassword),
                                        IdentificationType = DeviceIdentificationType.Password
                                    });
                            }

                            // FullName is trimmed here, just as SetEmployee trims the name before
                            // writing it.
                            employee = new Employee()
                            {
                                EmployeeCode = itEmpId,
                                IdentificationType = ConvertAuthenticationMode(itInfo.AuthenticationMode),
                                IdentificationInfos = identInfos,
                                FullName = itInfo.Name?.Trim(),
                                IsAdmin = itInfo.IsAdmin,
                                Inclusive = !itInfo.InActive
                            };

                            // Only flags that are true produce an entry. SetEmployee treats a
                            // missing key as false, so a round trip keeps the same relays.
                            List<EmployeeExtraData> lookoutData = new List<EmployeeExtraData>();

                            if (itInfo.StaticRelay1)
                            {
                                lookoutData.Add(new EmployeeExtraData()
                                {
                                    UniqueName = "RelayOne",
                                    DeviceTypeKey = SyrilinEmployeeCategoryName,
                                    Value = true
                                });
                            }
                            if (itInfo.StaticRelay2)
                            {
                                lookoutData.Add(new EmployeeExtraData()
                                {
                                    UniqueName = "RelayTwo",
                                    DeviceTypeKey = SyrilinEmployeeCategoryName,
                                    Value = true
                                });

                            }
                            if (itInfo.InternalRelay)
                            {
                                lookoutData.Add(new EmployeeExtraData()
                                {
                                    UniqueName = "InternalRelay",
                                    DeviceTypeKey = SyrilinEmployeeCategoryName,
                                    Value = true
                                });

                            }
                            if (itInfo.DynamicRelay)
                            {
                                lookoutData.Add(new EmployeeExtraData()
                                {
                                    UniqueName = "DynamicRelay",
                                    DeviceTypeKey = SyrilinEmployeeCategoryName,
                                    Value = true
                                });

                            }
                            if (itInfo.SpecialOpIsActive)
                            {
                                lookoutData.Add(new EmployeeExtraData()
                                {
                                    UniqueName = "SpecialOption",
                                    DeviceTypeKey = SyrilinEmployeeCategoryName,
                                    Value = true
                                });

                                SendMessage($"employee code : {employee.EmployeeCode} user.SpecialOpIsActive : {itInfo.SpecialOpIsActive} -- user.SpecialOpIn : {itInfo.SpecialOpIn} -- user.SpecialOpOut : {itInfo.SpecialOpOut} -- user.SpecialOpLateService : {itInfo.SpecialOpLateService} -- user.SpecialOpMission : {itInfo.SpecialOpMission} -- user.SpecialOpLeave : {itInfo.SpecialOpLeave}", MessageType.Warning);
                                // Only the first set flag, in the order In, Out, LateService,
                                // Mission, Leave, is reported as the type, matching the numbering
                                // used in SetEmployee.
                                if (itInfo.SpecialOpIn)
                                {
                                    lookoutData.Add(new EmployeeExtraData()
                                    {
                                        UniqueName = "SpecialOptionType",
                                        DeviceTypeKey = SyrilinEmployeeCategoryName,
                                        Value = 1
                                    });
                                }
                                else
                                {
                                    if (itInfo.SpecialOpOut)
                                    {
                                        lookoutData.Add(new EmployeeExtraData()
                                        {
                                            UniqueName = "SpecialOptionType",
                                            DeviceTypeKey = SyrilinEmployeeCategoryName,
                                            Value = 2
                                        });
                                    }
                                    else
                                    {
                                        if (itInfo.SpecialOpLateService)
                                        {
                                            lookoutData.Add(new EmployeeExtraData()
                                            {
                                                UniqueName = "SpecialOptionType",
                                                DeviceTypeKey = SyrilinEmployeeCategoryName,
                                                Value = 3
                                            });
                                        }
                                        else
                                        {
                                            if (itInfo.SpecialOpMission)
                                            {
                                                lookoutData.Add(new EmployeeExtraData()
                                                {
                                                    UniqueName = "SpecialOptionType",
                                                    DeviceTypeKey = SyrilinEmployeeCategoryName,
                                                    Value = 4
                                                });
                                            }
                                            else
                                            {
                                                if (itInfo.SpecialOpLeave)
                                                {
                                                    lookoutData.Add(new EmployeeExtraData()
                                                    {
                                                        UniqueName = "SpecialOptionType",
                                                        DeviceTypeKey = SyrilinEmployeeCategoryName,
                                                        Value = 5
                                                    });
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                            // EmployeeExtraDatas is assigned only when at least one entry exists.
                            if (lookoutData.Count > 0)
                                employee.EmployeeExtraDatas = lookoutData;
                        }
                        // employee is null when GetUserData failed, so this check and the callback
                        // are skipped, and ConvertResult below returns the failure.
                        if (employee?.IdentificationInfos.Count == 0)
                        {
                            SendMessage(string.Format("employee By ID={0} not has any Identification Info", employee.EmployeeCode), MessageType.Warning);
                        }
                        var resC = ConvertResult(res, "GetEmployees");
                        if (resC == Result.Success)
                        {
                            // Employees with no identification data are not passed to the
                            // callback. A callback that returns false, or a null callback, stops
                            // the loop early.
                            if (employee != null && employee?.IdentificationInfos.Count != 0)
                            {
                                if ((employeeReadyCallback?.Invoke(employee) ?? false) == false)
                                    break;
                            }
                        }
                        else
                        {
                            return resC;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception, whether from the callback or while building an employee,
                        // ends the whole listing with Fail.
                        SendMessage(ex.Message ?? "", MessageType.Warning);
                        employee = null;
                        return Result.Fail;
                    }
                }
                return Result.Success;
            }
        }
        // The schema for employee extra data, tagged with the category name that SetEmployee and
        // GetEmployees use as DeviceTypeKey.
        public override Result GetEmployeeExtraPropartySchema(string cultuer, out SettingInfo extraProparty)
        {
            extraProparty = SettingInfo.GetSettingInfo(Minolin.DeviceConsole.PlugIn.SyrilinServer.Properties.Resources.EmployeeExtraProparty, SyrilinEmployeeCategoryName);
            return Result.Success;
        }

        // Receives a mark the console returns for a raised traffic record. Unmarked ones are
        // queued for the device, and the record's progress report is updated.
        public override void MarkTraffic(object mark, IProgressReport progressReport)
        {
            if (mark != null)
            {
                // mark is cast to MarkData, so an object of any other type throws
                // InvalidCastException.
                var rmark = (MarkData)mark;

                MarkFlag mFlag = MarkFlag.New;
                // Marks already marked on the device are not queued again. Only their progress is
                // updated.
                if (!rmark.Marked)
                {
                    rmark.Progress = progressReport;
                    prvMarks.Enqueue(rmark);

                    do
                    {
                        // prvMarkThreadState is a small state machine shared with MarkCall. The
                        // values are 1 = idle, 2 = a worker is being started, 6 = a worker is
                        // running, 14 and 16 = transitional values used while the worker checks
                        // whether the queue is empty. Only the caller that moves it from 1 to 2
                        // starts a thread, so at most one worker drains prvMarks at a time.
                        var wt = Interlocked.CompareExchange(ref prvMarkThreadState, 2, 1);
                        if (wt == 1)
                        {
                            var u = new Thread(MarkCall);
                            u.IsBackground = true;
                            u.Start();
                        }
                        else
                        {
                            // When a worker already exists, this swaps 6 for 14 and reads the
                            // previous state as a MarkFlag. The loop repeats until that state
                            // shows the worker alive and not in its closing check. This keeps the
                            // mark just enqueued from being stranded after the worker decides to
                            // exit.
                            mFlag = (MarkFlag)Interlocked.CompareExchange(ref prvMarkThreadState, 14, 6);
                        }

                    } while ((mFlag & MarkFlag.New) != MarkFlag.New || (mFlag & MarkFlag.CheckClose) == MarkFlag.CheckClose);
                }

                // The final record of a download completes the report immediately, without waiting
                // for the worker.
                if ((rmark.LastTraffic ?? false))
                {
                    if (progressReport != null)
                        progressReport.result = Result.Success;
                }
                else
                {
                    // A record that is already marked counts toward progress here, because it
                    // never passes through the worker. An unmarked one only checks the threshold
                    // here, and MarkCall counts it after the device call.
                    CheckProgressAndIncrement(progressReport, rmark.Marked);
                }
            }
        }
        // Adds one to the report's counter when asked, and completes the report once Proscess is
        // above 98. Returns whether a report was given at all.
        private bool CheckProgressAndIncrement(Service.PlugIn.IProgressReport pr, bool IsIncrement)
        {
            if (pr != null)
            {
                if (IsIncrement)
                {
                    pr?.AtomicAddConter(1);
                }
                // A batch counts as complete once progress passes 98, not 100. A few records lost
                // in parsing still let the report finish.
                if ((pr?.Proscess() ?? 0) > 98)
                {
                    if (pr != null)
                    {
                        pr.result = Service.PlugIn.Result.Success;
                    }
                }
                return true;
            }
            return false;
        }
        // The worker body that MarkTraffic starts. It sends each queued mark to the device by
        // UNIC, advances progress for downloaded records, and exits through the two-step idle
        // check once the queue stays empty.
        private void MarkCall()
        {

            SendMessage($"Start Thread Pool Mark {DateTime.Now} ThreadID:{Thread.CurrentThread.ManagedThreadId}", MessageType.Warning);
            // This moves the state from "starting" (2) to "running" (6), so MarkTraffic callers
            // stop trying to start another thread.
            Interlocked.CompareExchange(ref prvMarkThreadState, 6, 2);
            MarkData markData;


            bool isRepeat = true;
            if (prvMarks.IsEmpty == false)
            {
                prvMarks.TryDequeue(out markData);
                do
                {
                    SendMessage($"Mark Traffic Record UNIC:{markData.UNIC}", MessageType.Warning);
                    // UNIC is sent as a ten-digit, zero-padded decimal string. For example, 1234
                    // becomes "0000001234".
                    VelteVia.CUDP.ResultCode succ = SyrilinSDK.MarkRecordByUNIC(markData.UNIC.Value.ToString("0000000000"), IPDevice, PortDevice, IsBlocking, this.BlockingTimeout, CountTry);
                    // succ is only logged. Whether or not the device accepted the mark, the record
                    // still advances progress below.
                    SendMessage($"UNIC:{markData.UNIC} result:{succ}", MessageType.Warning);
                    // Online (live) traffic has no batch progress, so only downloaded records
                    // advance the progress counter.
                    if (markData.IsOnline == false)
                    {
                        CheckProgressAndIncrement(markData.Progress, true);
                    }
                    if (markData.LastTraffic ?? false)
                    {
                        if (markData.Progress != null) markData.Progress.result = Result.Success;
                    }

                    if (prvMarks.IsEmpty == false)
                        prvMarks.TryDequeue(out markData);
                    else
                    {

                        // The state is parked at 16 before the queue is re-checked. If the queue
                        // is still empty it drops to 1 (idle) and the loop ends. Otherwise the
                        // saved value is restored and draining continues. Without this two-step
                        // check, a mark enqueued between the empty test and the exit could be left
                        // unprocessed.
                        var oldValue = prvMarkThreadState;
                        Interlocked.CompareExchange(ref prvMarkThreadState, 16, oldValue);
                        if (prvMarks.IsEmpty)
                        {
                            oldValue = Interlocked.CompareExchange(ref prvMarkThreadState, 1, 16);
                            isRepeat = false;
                        }
                        else
                        {
                            oldValue = Interlocked.CompareExchange(ref prvMarkThreadState, oldValue, 16);
                        }
                    }
                } while (isRepeat);
                // After the queue is drained, the last mark's progress is checked again without
                // incrementing, so a batch that reached over 98% is still reported as finished.
                CheckProgressAndIncrement(markData.Progress, false);
                SendMessage($"End Thread Pool Mark {DateTime.Now} ThreadID:{Thread.CurrentThread.ManagedThreadId}", MessageType.Warning);
            }

        }

        protected override void OnConnectionState(ConnectionState connectionState)
        {
            base.OnConnectionState(connectionState);
        }

        // No errors are tracked, so the list is always empty.
        public override List<PlugInError> GetError(string culture)
        {
            return new List<PlugInError>();
        }
        public override void CleanError()
        {

        }

        public override Result GetCustomTrafficTypes(out List<CustomTrafficType> customTraffics)
        {
            customTraffics = new List<CustomTrafficType>();
            return Result.NotSupported;
        }


        // Derived models override this to send names and messages in another text encoding.
        public virtual VelteVia.CUDP.EncodingType Encoding
        {
            get
            {
                return VelteVia.CUDP.EncodingType.English;
            }
        }


        // Returns the version from the first "#VERSION" tag in the image, or null when there is
        // none. Version.Parse needs at least two parts, so a tag holding a single number such as
        // "#VERSION 5" throws. UpdateDevice catches that and reports Fail.
        public Version GetFirmwareVersion(byte[] data)
        {
            int i = 0;
            byte[] versionC = new byte[8];
            do
            {
                // This scans for '#' (0x23) and then tests whether the next 8 bytes spell
                // "#VERSION". A '#' closer than 8 bytes to the end of the data ends the search.
                while (i < data.Length && data[i] != 0x23)
                    i++;
                if (i < data.Length - 8)
                {
                    Array.Copy(data, i, versionC, 0, 8);
                    if (System.Text.Encoding.ASCII.GetString(versionC) == "#VERSION")
                    {
                        i += versionC.Length;
                        string ver = string.Empty;
                        // After the tag, digits and '.' are kept up to the next zero byte, and
                        // everything else is skipped. For example, "#VERSION V2.13\0" yields
                        // "2.13". If no zero byte follows, the index runs past the array.
                        while (data[i] != 0x0)
                        {
                            if (data[i] == 46 || char.IsDigit((char)data[i]))
                            {
                                ver += ((char)data[i]).ToString();
                            }
                            i++;
                        }
                        SendMessage("Firmware Version: " + ver, MessageType.Warning);
                        return Version.Parse(ver);
                    }
                    // Moves one past a '#' that did not start the tag, so the scan resumes after
                    // it.
                    i++;
                }
                else
                    break;
            } while (i < data.Length);
            SendMessage("do not Find Version", MessageType.Warning);
            return null;
        }
        // The base class accepts every version.
        public virtual bool IsCorrectFirmware(Version version)
        {
            return true;
        }


        // Writes RFID from the employee's first card and returns true when a non-zero card was
        // stored, or when a zero card is the employee's only credential. A missing card, an
        // unparsable card, or a zero card alongside other credentials all store the no-card value.
        public virtual bool SetCard(ref VelteVia.clsUserInfo userInfo, ref Minolin.DeviceConsole.Service.PlugIn.DeviceIdentificationType typeI, Employee employee)
        {
            var firstCard = employee.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.Card);
            if (firstCard != null)
            {
                string card = CommonUtility.ConvertCardsFromBinaryStrings(firstCard.IdentificationData).FirstOrDefault();
                long cardLong;
                // The card text is parsed as hex, so "1A2B" gives 6699.
                if (long.TryParse(card, System.Globalization.NumberStyles.HexNumber, null, out cardLong))
                {
                    // The card is read as hex. A card of 0 is stored as 0x00FFFFFFFFFF, the same
                    // value written when there is no card or it cannot be parsed. Only a non-zero
                    // card makes the identification type Card.
                    userInfo.RFID = cardLong == 0 ? 0x00ffffffffff : cardLong;
                    if (cardLong != 0)
                    {
                        typeI = DeviceIdentificationType.Card;
                        return true;
                    }
                    if (employee.IdentificationInfos.Count == 1)
                        return true;
                }
                else
                {
                    userInfo.RFID = 0x00ffffffffff;
                    return false;
                }
            }
            else
            {
                userInfo.RFID = 0x00ffffffffff;
                return false;
            }
            return false;
        }
        public virtual string GetCard(ref VelteVia.clsUserInfo userInfo)
        {
            // The RFID is rendered as ten hex digits, so 0x1A2B becomes "0000001A2B". Derived
            // classes override this with SetCard to use other card formats.
            return userInfo.RFID.ToString("X10");
        }
        // Sends the format command under the instance lock and returns its converted result.
        public override Result FormatMemory()
        {
            lock (this)
            {
                SendMessage("Start Format Device Syrilin Plus " + IPDevice, MessageType.Warning);
                VelteVia.CUDP.ResultCode resC = SyrilinSDK.FormatMemory(IPDevice, this.PortDevice, IsBlocking, this.BlockingTimeout, CountTry);
                return ConvertResult(resC, "FormatMemory");
            }
        }
        // A mutable holder for the password text that the ForEach lambda in OnServerModeDevice
        // builds up.
        sealed class PasswordHolder
        {
            public string pass;
        }


    }
}
