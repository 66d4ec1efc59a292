/*
 * Connects the device console to networked attendance terminals through one static command object
 * that talks UDP. Each terminal has its own plug-in instance, registered in a static dictionary
 * keyed by trimmed IP. Connect creates the shared command object once, sends a check to the
 * terminal and, on success, registers the instance, so the static dispatchers can route live
 * punches and server-mode identification requests from that IP to it. Traffic downloads parse each
 * comma-separated log line into a record and raise it as an event carrying a MarkData; the console
 * hands that MarkData back to MarkTraffic, which queues it for a background worker that marks the
 * record on the terminal. Employee upload and download translate card numbers, digit passwords,
 * fingerprint finger IDs and authentication modes between console and terminal formats, while
 * dates and times travel as packed decimal digits. Many device calls run inside lock(this), so one
 * instance sends one command sequence at a time.
 */
using Solmevel;
using Solmevel.Localization;
using Solmevel.PlugInManagement;
using ConnectionState = Solmevel.PlugInManagement.ConnectionState;
using Minolin.DeviceConsole.PlugIn.SyrilinServer.Properties;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.Utility.Fingerprint.Union;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using VelteVia;
using Result = Minolin.DeviceConsole.Service.PlugIn.Result;

namespace Minolin.DeviceConsole.PlugIn.SyrilinServer
{
    /// <summary>
    /// The plug-in attribute registers the class under its mode name, and the two parameter
    /// attributes give CheckPeriod and BlockingTimeout their defaults. Connect applies fallbacks of
    /// 5 and 2000, and CheckAndReconnect a fallback of 5, only when GetValue returns null. The
    /// three category attributes number the credential kinds 0 to 2 and tie each to the
    /// identification type that GetSupportedIdentificationTypes also reports.
    /// </summary>
    [PlugIn("SyrilinServerMode")]
    [PlugInParameter("CheckPeriod", typeof(byte?), DefaultValue = "15")]
    [PlugInParameter("BlockingTimeout", typeof(int?), DefaultValue = "2000")]
    [Category(0, "Password", DeviceIdentificationType.Password)]
    [Category(1, "Card", DeviceIdentificationType.Card)]
    [Category(2, "Virdi Compatible", DeviceIdentificationType.Fingerprint)]
    [PluginID("jcucn8U0cAh6s8oOnq8VsjxBhOf93iPPBYLzcvGkqdiLvkdM48WN+l/e8vkv38sbnX4nhjJN9n6mZpBIXbIcs10L4F2P4Sy8sDVG1hyrYbF6wmPAZsjkAvsDj3asD3/Tn/0+DCkg9bc10DokX0aqxg==")]
    public class SyrilinServer : ServerDevicePlugIn
    {
        /// <summary>
        /// One decoded log record, filled only by GetTraffic and then copied field by field into a
        /// TrafficAvailableEventArgs. EmployeeCode is nullable, but GetTraffic sets it from
        /// long.Parse, so a record that reaches an event always has a code.
        /// </summary>
        private class Traffic
        {
            public DateTime TrafficDate;

            public long? EmployeeCode;

            public TrafficType TrafficType;

            public IdentificationMode IdentificationType;
        }

        #region hide 

        /// <summary>
        /// One command object shared by every instance. It is created in Connect under the
        /// Instances lock and set back to null in Disconnect once no terminal is registered.
        /// CheckAndReconnect reaches it through a null-conditional call, while the other methods
        /// call it directly.
        /// </summary>
        private static VelteVia.CCommands SyrilinSDK;
        [ResourceBound("Syrilin V5")]
        private string prvDescription = "";
        private static int BlockingTimeout = 2000;
        /// <summary>
        /// Passed as the blocking flag to most SDK calls; GetDeviceInfo and the terminal capture
        /// calls in GeIdentificationFormTerminal pass true directly instead. Because the field is
        /// static, one value applies to every instance.
        /// </summary>
        private static bool IsBlocking = true;

        /// <summary>
        /// Shared by all instances for the template comparison in GeIdentificationFormTerminal,
        /// which sets its template format to ISOFull before each comparison. The static UCBioApi
        /// methods used there for conversion do not go through this object.
        /// </summary>
        private static UCBioApi sUCBioApi = new UCBioApi();

        /// <summary>
        /// Connect replaces the configured port with this value, so every terminal is addressed on
        /// 1000 and the shared command object is built on 999. Terminals are therefore told apart
        /// by IP alone, and Instances and the dispatchers key on the IP. UniqueKey still uses the
        /// configured Port parameter.
        /// </summary>
        private const int Port = 1000;
        /// <summary>
        /// Maps a terminal's trimmed IP to the instance that owns it. Entries are added only after
        /// the terminal answers ShowDatabaseIcon, in Connect or CheckAndReconnect, and removed in
        /// Disconnect; when the count drops to zero, the shared command object is released. TryAdd
        /// keeps an existing entry, so if two instances use one IP, callbacks go to whichever
        /// registered first. The dictionary object also serves as the lock around creating the
        /// command object.
        /// </summary>
        private static ConcurrentDictionary<string, SyrilinServer> Instances = new ConcurrentDictionary<string, SyrilinServer>();

        /// <summary>
        /// Both settings come from the application configuration. A missing or invalid value is
        /// swallowed by the outer catch, leaving zero defaults. The protocol is set to UDP in any
        /// case.
        /// </summary>
        static SyrilinServer()
        {
            try
            {
                // AppSettings.Get returns null for a missing key, and int.Parse or TimeSpan.Parse
                // then throws. The inner catches only rewrap the failure with the raw text, and
                // the outer catch discards it, so nothing is reported. Because the reads run in
                // sequence, an unparsable MarkCountThreshold also leaves MarkTrafficCheckPeriod at
                // zero, even when its own text is valid.
                string mcl = ConfigurationManager.AppSettings.Get("MarkCountThreshold");
                string mtcp = ConfigurationManager.AppSettings.Get("MarkTrafficCheckPeriod");
                try
                {
                    MarkCountThreshold = int.Parse(mcl);
                }
                catch
                {
                    throw new FileNotFoundException($"Syrilin Server MarkCountThreshold In {mcl} can not Parse To Int");
                }
                try
                {
                    // TimeSpan.Parse accepts the usual days, hours, minutes and seconds text
                    // forms; for example "00:05:00" gives five minutes.
                    MarkTrafficCheckPeriod = TimeSpan.Parse(mtcp);
                }
                catch
                {
                    throw new FileNotFoundException($"Syrilin Server MarkTrafficCheckPeriod In {mtcp} can not Parse To TimeSpan");
                }
            }
            catch
            {
            }

            // The protocol is a static setting of the command class. The static constructor runs
            // before the first instance of this class exists, so the protocol is already chosen
            // when Connect builds the shared command object.
            VelteVia.CCommands.Protocol = VelteVia.CUDP.ProtocolType.UDP;
        }


        /// <summary>
        /// The log line is a comma-separated list with quotes stripped. Field 0 is "key=UNIC", then
        /// come the employee code, time, date, traffic code and identification code in hex. An
        /// optional field 7 reads "marked". A malformed line throws, and callers catch it and skip
        /// that record.
        /// </summary>
        private static Traffic GetTraffic(string logData, out MarkData markData)
        {
            // markData is created before any parsing, so the caller's out variable already holds a
            // fresh object when a later field throws. Callers that catch the exception can still
            // see that partly filled object.
            markData = new MarkData();
            // Worked example: the line
            // "key=17","1234","08:15:00","2024/03/05","E2","08","x","marked" gives UNIC 17,
            // employee 1234, a date of 2024-03-05 08:15:00, CheckOut, Fingerprint and Marked true.
            // Quotes are removed after splitting on commas, so every comma splits a field,
            // including one inside quotes.
            List<string> strs = logData.Split(',').Select(n => n.Replace("\"", "")).ToList();
            // The key is the text after the first '=' in field 0. A field 0 without '=' throws
            // IndexOutOfRangeException, and a value that is not a non-negative 32-bit number makes
            // uint.Parse throw, so either one rejects the line.
            markData.UNIC = uint.Parse(strs[0].Split('=')[1]);
            if (strs.Count > 7)
            {
                // When field 7 is missing, the record is treated as not yet marked on the device.
                markData.Marked = strs[7].Trim().ToLower() == Marked;
            }
            else
            {
                markData.Marked = false;
            }
            // The date is field 3 followed by field 2, joined with a space, and DateTime.Parse
            // reads it with the current culture's formats. EmployeeCode uses long.Parse, so a
            // blank code field rejects the whole line rather than producing a record with no code.
            return new Traffic()
            {
                EmployeeCode = long.Parse(strs[1]),
                TrafficDate = DateTime.Parse(strs[3] + " " + strs[2]),
                TrafficType = ConvertTrafficType(strs[4]),
                IdentificationType = ConvertIdentificationType(strs[5])
            };
        }

        /// <summary>
        /// Codes are matched as exact two-character text and the match is case-sensitive, so "e2"
        /// does not match "E2" and falls to the CheckIn default. ConvertFileTraffic maps a smaller
        /// set of these codes by their numeric value instead.
        /// </summary>
        private static TrafficType ConvertTrafficType(string str)
        {
            switch (str)
            {
                case "ED":
                    return TrafficType.CheckIn;
                case "E2":
                    return TrafficType.CheckOut;
                case "EB":
                    return TrafficType.BreakStart;
                case "CA":
                    return TrafficType.OverworkStart;

                // Nine further codes all read as OverworkEnd, and the nine in the next group all
                // read as BreakEnd. Only ED, E2, EB and CA have a mapping of their own.
                case "CC":
                case "CF":
                case "E7":
                case "E8":
                case "E9":
                case "C5":
                case "C6":
                case "C7":
                case "C8":
                    return TrafficType.OverworkEnd;
                case "EC":
                case "EF":
                case "E4":
                case "E5":
                case "E6":
                case "C1":
                case "C2":
                case "C3":
                case "C4":
                    return TrafficType.BreakEnd;


                // Codes that are not listed fall back to CheckIn rather than failing the record.
                default:
                    return TrafficType.CheckIn;

            }
        }

        private static IdentificationMode ConvertIdentificationType(string str)
        {
            // The identification code is hex text, so "0A" means 10 (PasswordFingerprint) and "20"
            // means 32 (Card). Unknown values default to Fingerprint.
            switch (int.Parse(str, System.Globalization.NumberStyles.HexNumber))
            {
                // 2 and 16, written "02" and "10" in the log, both become Password; 34 is written
                // "22" and 40 is written "28". Case 8 gives the same result as the fallback below
                // the switch.
                case 2:
                case 16:
                    return IdentificationMode.Password;
                case 8:
                    return IdentificationMode.Fingerprint;
                case 10:
                    return IdentificationMode.PasswordFingerprint;
                case 32:
                    return IdentificationMode.Card;
                case 34:
                    return IdentificationMode.CardFingerprint;
                case 40:
                    return IdentificationMode.CardFingerprintPassword;
            }
            return IdentificationMode.Fingerprint;
        }

        /// <summary>
        /// Static callback handed to the shared command object in Connect for server-mode requests.
        /// One command object serves every terminal, so the sender's IP is the only way to find the
        /// owning instance.
        /// </summary>
        private static void OnServerModeDeviceDispatcher(byte[] data, VelteVia.CUDP.ServerModeDataType dataType, ulong? personelCode, VelteVia.CUDP.ServerModeCommand command, string IP)
        {
            // Callbacks from the shared SDK are routed to the device registered under the sender's
            // trimmed IP; unknown IPs are not dispatched.
            if (Instances.TryGetValue(IP.Trim(), out SyrilinServer ds))
            {
                ds.OnServerModeDevice(data, dataType, personelCode, command, IP);
            }
            // The trace is sent through the first instance the dictionary enumerates, whether or
            // not the IP matched, because SendMessage needs an instance. It runs for every
            // server-mode callback while any terminal is registered.
            if (Instances.Keys.Count > 0)
                Instances[Instances.Keys.First()].SendMessage($"ConnectionEventSyrilin TCP F {IP.Trim()}", MessageType.Trace);

        }

        /// <summary>
        /// Static callback handed to the shared command object for live punches. It finds the
        /// instance by trimmed IP, in the same way as OnServerModeDeviceDispatcher.
        /// </summary>
        public static void OnLiveTrafficLogDispatcher(string traffic, string deviceIP)
        {
            // If no device is registered, anyone is null, and the unknown-IP message is then
            // skipped.
            SyrilinServer anyone = Instances.FirstOrDefault().Value;
            if (Instances.TryGetValue(deviceIP.Trim(), out SyrilinServer ds))
            {
                // Live punches are forwarded only while RealTimeTraffic is on, but the receipt is
                // always logged.
                if (ds.RealTimeTraffic)
                {
                    ds.SendMessage($" OnLiveTrafficLogDispatcher {DateTime.Now.ToString()}", MessageType.Trace);

                    ds.OnLiveTrafficLog(traffic, deviceIP);
                }
                ds.SendMessage($"OnLiveTrafficLog send {DateTime.Now.ToString()}", MessageType.Trace);
            }
            else
            {
                anyone?.SendMessage($"DeviceIP not Find :{deviceIP}", MessageType.Trace);
            }
        }



        /// <summary>
        /// Set from the BlockingTimeout parameter in Connect, or 2000 when that is null, and passed
        /// as the timeout to most commands. The delete calls use five times this value.
        /// </summary>
        private int prvBlockingTimeout;
        /// <summary>
        /// Always the fixed Port after Connect. CheckParameter overwrites it briefly while scanning
        /// rows and then restores it.
        /// </summary>
        private ushort prvPortDevice;
        /// <summary>
        /// The terminal's IP as configured, trimmed in Connect so that it matches the Instances key
        /// and the IP text compared in OnServerModeDevice.
        /// </summary>
        private string prvIPDevice;
        #endregion


        /// <summary>
        /// Downloads the unmarked log records and raises one event per parsable line. Each event
        /// carries that record's MarkData, which the console later passes to MarkTraffic so the
        /// record can be flagged on the terminal.
        /// </summary>
        public override Result GetNewTraffics()
        {
            // Only records the device has not yet flagged as marked are requested. Marking happens
            // later through MarkTraffic, using the MarkData attached to each record.
            bool onlyNewLog = true;
            // The lock serialises this download with the other locked commands of the same
            // instance, such as the deletes and uploads. The terminal therefore receives one
            // command sequence at a time from these methods.
            lock (this)
            {
                // This object gives the outer catch something to flag as LastTraffic when
                // GetLogData itself throws before any record is parsed.
                MarkData markData = new MarkData();
                try
                {
                    List<string> Traffics;
                    int ss;
                    // The range from DateTime.MinValue to DateTime.MaxValue applies no date
                    // filter, so the unmarked flag alone selects records. Traffics receives the
                    // raw text lines.
                    VelteVia.CUDP.ResultCode rc = SyrilinSDK.GetLogData(onlyNewLog, DateTime.MinValue, DateTime.MaxValue, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, out Traffics, 0, out ss);


                    if (rc == VelteVia.CUDP.ResultCode.Success)
                    {
                        MarkData mm = new MarkData();
                        markData = mm;
                        foreach (string str in Traffics)
                        {
                            mm.LastTraffic = false;
                            try
                            {
                                SendMessage($"Taffic ------ {str}", MessageType.Trace);

                                mm = new MarkData();
                                Traffic traffic = GetTraffic(str, out mm);
                                // The total reported to the console is three times the record
                                // count.
                                TrafficAvailableEventArgs ts = new TrafficAvailableEventArgs(this, (uint?)(Traffics.Count * 3), 1, traffic.TrafficDate, traffic.EmployeeCode, traffic.TrafficType, 0, null, traffic.IdentificationType, true, false, mm, false);
                                OnTrafficReceived(ts);
                                markData = mm;
                            }
                            catch
                            {
                                // A line that fails to parse, or whose event handler throws, is
                                // logged as a warning and skipped, and the loop goes on with the
                                // next line.
                                SendMessage($"GetNewTraffics  : {str}", (MessageType)MessageType.Warning);
                            }
                        }
                        // The last MarkData passed on is flagged LastTraffic, so marking can
                        // report completion after the final record.
                        mm.LastTraffic = true;
                        // OK is returned whenever the download call succeeded, even if every line
                        // was rejected above.
                        return Result.OK;
                    }
                    else
                        return ConvertResult(rc, "GetNewTraffics");
                }
                catch (Exception es)
                {
                    // Reached when the download call itself throws, because per-line failures are
                    // caught inside the loop. The message is logged as a warning and Fail is
                    // returned.
                    markData.LastTraffic = true;
                    SendMessage($"GetNewTraffics Message:{es.Message} \n InnerException:{es.InnerException?.Message}", (MessageType)MessageType.Warning);
                    return Result.Fail;
                };
            }

        }

        public override Result ClearTraffics()
        {
            return Result.NotSupport;
        }


        /// <summary>
        /// The six types listed are exactly the results ConvertTrafficType can produce.
        /// </summary>
        public override Result GetSupportedStandardTrafficTypes(out List<TrafficType> types)
        {
            types = new List<TrafficType>();
            types.Add(TrafficType.CheckIn);
            types.Add(TrafficType.CheckOut);
            types.Add(TrafficType.BreakStart);
            types.Add(TrafficType.OverworkEnd);
            types.Add(TrafficType.BreakEnd);
            types.Add(TrafficType.OverworkStart);
            return Result.OK;
        }

        /// <summary>
        /// The three types match the category attributes on the class.
        /// </summary>
        public override Result GetSupportedIdentificationTypes(out List<DeviceIdentificationType> types)
        {
            types = new List<DeviceIdentificationType>();
            types.Add(DeviceIdentificationType.Card);
            types.Add(DeviceIdentificationType.Fingerprint);
            types.Add(DeviceIdentificationType.Password);
            return Result.OK;
        }

        public override Result GetCustomTrafficTypes(out List<CustomTrafficType> customTraffics)
        {
            customTraffics = new List<CustomTrafficType>();
            return Result.NotSupport;
        }

        public override List<PlugInError> GetError(string culture)
        {
            return new List<PlugInError>();
        }

        public override void CleanError()
        {
        }

        /// <summary>
        /// Lists the user codes on the terminal and then reads each user separately. One Employee
        /// per successful read is handed to the callback while the lock is held. Credentials are
        /// not included here; GetEmployees is the method that reads them.
        /// </summary>
        public override Result GetEmployeeSummaryInformations(Action<Employee> employeeReadyCallback, bool moreDetail)
        {
            lock (this)
            {
                List<string> userCodes;
                VelteVia.CUDP.ResultCode rc = SyrilinSDK.GetUserList(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, out userCodes);
                // userCodes can be null when the call fails, hence the null-conditional in the log
                // message.
                SendMessage($"GetEmployeeSummaryInformations GetUserList userCodes Count:{userCodes?.Count}", (MessageType)MessageType.Warning);
                if (rc == VelteVia.CUDP.ResultCode.Success)
                {
                    if (userCodes != null)
                    {
                        // One clsUserInfo is reused by ref for every read. Each callback receives
                        // a new Employee built from its value and string fields, so later reads do
                        // not change employees already handed out.
                        VelteVia.clsUserInfo uinfo = new clsUserInfo();
                        foreach (string userCode in userCodes)
                        {
                            // User codes are parsed with long.Parse. A code that is not a number
                            // throws out of the method, since no catch surrounds the loop.
                            rc = SyrilinSDK.GetUserData(long.Parse(userCode), prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, ref uinfo);
                            if (rc == VelteVia.CUDP.ResultCode.Success)
                            {
                                employeeReadyCallback((Employee)new Employee
                                {
                                    EmployeeCode = long.Parse(userCode),
                                    IdentificationType = ConvertAuthenticationMode(uinfo.AuthenticationMode),
                                    FullName = uinfo.Name,
                                    IsAdmin = uinfo.IsAdmin,
                                    Inclusive = !uinfo.InActive
                                });
                            }
                            else
                            {
                                SendMessage($"GetEmployeeSummaryInformations GetUserData return result:{rc}", (MessageType)MessageType.Warning);
                                // The first failed user read ends the loop. Employees already
                                // passed to the callback stay delivered.
                                break;
                            }

                        }
                    }
                }

                // This reports the result of the list call, or of the user read that stopped the
                // loop.
                return ConvertResult(rc, "GetEmployeeSummaryInformations");
            }
        }

        /// <summary>
        /// Retry count passed to the SDK commands. FirmwareUpdate instead passes 1 and counts its
        /// own retries, and GetDeviceInfo passes a literal 3.
        /// </summary>
        private const int CountTry = 3;

        /// <summary>
        /// Compared with field 7 after Trim and ToLower, so " Marked " also counts as marked.
        /// </summary>
        private const string Marked = "marked";

        /// <summary>
        /// Links employee extra data to this plug-in. GetEmployeeExtraPropartySchema passes it as
        /// the schema category, and SetEmployee keeps only extra data whose DeviceTypeKey equals
        /// it.
        /// </summary>
        private const string SyrilinEmployeeCategoryName = "Syrilin";

        /// <summary>
        /// Builds one terminal user record from the console employee and uploads it, optionally
        /// deleting the old user first. The preferred credential type starts at Password, becomes
        /// Card when a real card number exists, and becomes Fingerprint when any fingerprint is
        /// present; that type steers the mode mappings that depend on it. A fingerprint user goes
        /// out with its template in one call, and any other user goes out as user data only.
        /// </summary>
        public override Result SetEmployee(bool overwrite, Employee employee)
        {
            lock (this)
            {
                VelteVia.clsUserInfo userInfo = new VelteVia.clsUserInfo();
                // FPID and PersonnelID both start as the employee code. FPID is replaced before
                // either upload call, with the packed finger IDs or with 0, so only PersonnelID
                // keeps the code.
                userInfo.FPID = employee.EmployeeCode;
                userInfo.PersonnelID = employee.EmployeeCode;
                userInfo.Relay1 = false;
                userInfo.Relay2 = false;
                userInfo.IsAdmin = employee.IsAdmin;
                DeviceIdentificationType fn = DeviceIdentificationType.Password;

                // A null name becomes an empty string.
                userInfo.Name = employee.FullName?.Trim() ?? "";

                IdentificationInfo card = employee.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.Card);
                IdentificationInfo password = employee.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.Password);
                // Only extra data tagged with this plug-in's category is used. ToDictionary throws
                // if two entries share a UniqueName, and the casts below need each value to be a
                // boxed bool.
                Dictionary<string, object> exp = employee.EmployeeExtraDatas?.Where(n => n.DeviceTypeKey == SyrilinEmployeeCategoryName)?.ToDictionary(n => n.UniqueName, n => (object)n.Value);
                if (exp != null)
                {
                    // The keys are spelled RelyOne and RelyTwo. A missing key leaves that relay
                    // off.
                    if (exp.ContainsKey("RelyOne"))
                    {
                        userInfo.Relay1 = (bool)exp["RelyOne"];
                    }
                    if (exp.ContainsKey("RelyTwo"))
                    {
                        userInfo.Relay2 = (bool)exp["RelyTwo"];
                    }
                }
                if (card != null)
                {
                    // A card value of 0 is written as the fixed no-card number. If the card was
                    // the only credential, nothing is sent to the device.
                    long RFIDKey = CommonUtility.ConvertCardsFromBinaryLong(card.IdentificationData).FirstOrDefault();
                    userInfo.RFID = RFIDKey == 0 ? 1099511627775L : RFIDKey;
                    if (RFIDKey != 0)
                    {
                        fn = DeviceIdentificationType.Card;
                    }
                    else if (employee.IdentificationInfos.Count == 1)
                    {
                        return Result.OK;
                    }
                }
                else
                {
                    userInfo.RFID = 1099511627775L;
                }
                if (password != null)
                {
                    // The password is stored as ASCII digits and sent as one value per digit, so
                    // "1234" becomes bytes 1,2,3,4. A non-digit character gives its distance from
                    // '0' truncated to a byte; for example, 'A' gives 17.
                    string passwordText = Encoding.ASCII.GetString(password.IdentificationData);
                    userInfo.Password = passwordText.Select(c => (byte)(c - '0')).ToArray();
                }
                else
                {
                    // An employee without a password gets an empty array rather than null.
                    userInfo.Password = new byte[0];
                }
                // With overwrite, the existing user and fingerprints are deleted first. A failed
                // delete stops the update and returns that failure.
                if (overwrite)
                {
                    Thread.Sleep(10);
                    // DeleteEmployee takes the same lock, which works because a thread may
                    // re-enter a lock it already holds. The delete runs before the fingerprint is
                    // parsed, so a later Fail return leaves the terminal without this user.
                    Result ret = DeleteEmployee(employee.EmployeeCode);
                    if (ret != Result.OK)
                    {
                        return ret;
                    }
                }
                Thread.Sleep(10);
                // A fingerprint credential takes priority over card or password as the preferred
                // type passed to the mode conversion.
                if (employee.IdentificationInfos.Any(n => n.IdentificationType == DeviceIdentificationType.Fingerprint))
                {
                    fn = DeviceIdentificationType.Fingerprint;
                }
                // InActive is first set as the conversion's "unknown mode" flag and then
                // overwritten by the employee's Inclusive value, so only the latter reaches the
                // device.
                userInfo.AuthenticationMode = ConvertIdentificationMode(employee.IdentificationType, fn, out userInfo.InActive);
                userInfo.InActive = !employee.Inclusive;
                VelteVia.CUDP.ResultCode res = VelteVia.CUDP.ResultCode.Success;

                // Only the first fingerprint credential is read, and its bytes can hold several
                // fingers in one profile.
                IdentificationInfo fingerPrint = employee.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.Fingerprint);
                if (fingerPrint != null)
                {
                    byte[] data = null;
                    SyrilinFingerID syrilinFingerID = new SyrilinFingerID();
                    using (MemoryStream ms = new MemoryStream(fingerPrint.IdentificationData))
                    {
                        try
                        {
                            // Only the first imported profile is used, and all of its fingers are
                            // renumbered below.
                            FingerPrintProfile[] vv = FingerPrintProfile.ImportFromVirdiSensor(ms);
                            if (vv.Length != 0)
                            {
                                FingerPrintProfile profile = vv.First();
                                int i = 0;
                                // The device stores fingers as indices 0, 1, 2 and so on. The
                                // console's real finger IDs are kept in syrilinFingerID, and the
                                // packed form is sent as FPID so that GetEmployees can restore
                                // them.
                                foreach (var item in profile)
                                {
                                    syrilinFingerID[i] = (byte)item.FingerID;
                                    item.FingerID = (FingerID)(byte)(i);
                                    i++;
                                }
                                data = profile.GetBytes();
                                syrilinFingerID.CheckDuplicate(profile.FingerprintCount);
                            }
                            else
                            {
                                // employee is set to null here, but data is still null, so the
                                // method returns Fail below before employee is read again.
                                employee = null;
                                SendMessage("Finger Print Is Cropt and Can not Parse Finger Print From Binary data get From database", MessageType.Warning);
                            }
                        }
                        catch
                        {
                            // Any exception in the import lands here and is logged only by
                            // employee code. If CheckDuplicate throws, data has already been set,
                            // so the upload below still goes ahead.
                            SendMessage($"use id{employee.EmployeeCode} ", MessageType.Trace);
                        }
                    }

                    // When the fingerprint data could not be parsed, data stays null, nothing is
                    // sent, and Fail is returned.
                    if (data != null)
                    {
                        // The packed finger IDs are an unsigned value stored in the signed FPID
                        // field.
                        userInfo.FPID = (long)syrilinFingerID.FingerIDs;
                        res = SyrilinSDK.SendUserAndFingerprintData(userInfo, data, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                    }
                    else
                    {
                        return Result.Fail;
                    }
                }
                else if (employee.IdentificationInfos.Count > 0)
                {
                    // An FPID of 0 tells GetEmployees that this user has no fingerprint to read
                    // back.
                    userInfo.FPID = 0;
                    res = SyrilinSDK.AddUserData(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, userInfo);
                }
                else
                {
                    // An employee with no credentials is skipped but still reported as OK.
                    SendMessage($"SetEmployee fail for User {employee.EmployeeCode} IP:{prvIPDevice} console Send IdentificationInfos empty", MessageType.Trace);
                    return ConvertResult(VelteVia.CUDP.ResultCode.Success, "SetEmployee ");

                }

                if (res == VelteVia.CUDP.ResultCode.Success)
                {
                    // The personal message is sent only after a successful upload, and its own
                    // result is not checked, so the returned value reflects the upload alone.
                    if (!string.IsNullOrEmpty(employee.EmployeeMessage))
                    {
                        SyrilinSDK.AddUserMessage(employee.EmployeeCode, prvIPDevice, prvPortDevice, IsBlocking,
                            prvBlockingTimeout, CountTry, employee.EmployeeMessage);
                    }
                    return ConvertResult(res, "SetEmployee SendFingerPrintDataNewDB");
                }
                else
                {
                    return ConvertResult(res, $"SetEmployee AddUserData {employee.EmployeeCode}");
                }
            }
        }

        public override Result SetEmployee(bool overwrite, List<Employee> employee)
        {
            return Result.NotSupport;
        }

        public override Result DeleteEmployee(List<long> employeeCode)
        {
            return Result.NotSupport;
        }

        /// <summary>
        /// A code deletes one user together with its fingerprints. A null code deletes all
        /// fingerprints, users and user messages on the terminal.
        /// </summary>
        public override Result DeleteEmployee(long? employeeCode)
        {
            lock (this)
            {
                VelteVia.CUDP.ResultCode rc;
                if (employeeCode.HasValue)
                {
                    // Deleting a user and its fingerprints takes five times the usual timeout.
                    rc = SyrilinSDK.DeleteUserDataAndFingerprint(employeeCode.Value, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout * 5, CountTry);

                    return ConvertResult(rc, $"DeleteEmployee by ID:{employeeCode} emoloyee");
                }
                else
                {
                    // Deleting everything runs in a fixed order: fingerprints, then users (with
                    // five times the timeout), then user messages. The sequence stops at the first
                    // failure.
                    rc = SyrilinSDK.DeleteAllFingerPrints(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                    if (rc == VelteVia.CUDP.ResultCode.Success)
                    {
                        rc = SyrilinSDK.DeleteAllUsersData(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout * 5, CountTry);

                        if (rc == VelteVia.CUDP.ResultCode.Success)
                        {
                            // The message clear's result is not stored in rc, so the value
                            // returned is that of DeleteAllUsersData.
                            SyrilinSDK.DeleteAllUserMessages(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout,
                                CountTry);
                        }
                        return ConvertResult(rc, $"DeleteEmployee emoloyee by ID:{employeeCode}");
                    }
                    else
                    {
                        return ConvertResult(rc, $"DeleteEmployee Finger by ID:{employeeCode}");
                    }
                }
            }
        }

        /// <summary>
        /// Reads date, time and language in that order and stops at the first failed read. setting
        /// stays null only when the date read fails; a later failure is returned together with a
        /// partly filled setting.
        /// </summary>
        public override Result GetGeneralSettings(out GeneralSettings setting)
        {
            setting = null;
            int day, month, year;
            year = 0;
            month = 0;
            day = 0;
            int hour, minute, second;
            hour = 0;
            minute = 0;
            second = 0;
            int cl;
            cl = 0;
            System.Threading.Thread.Sleep(100);
            lock (this)
            {
                VelteVia.CUDP.ResultCode res = SyrilinSDK.GetDate(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, ref year, ref month, ref day);
                if (res == VelteVia.CUDP.ResultCode.Success)
                {
                    setting = new GeneralSettings();
                    // The device returns date parts as packed decimal digits, so printing each
                    // value in hex recovers the decimal digits. For example, day 0x25 (37) prints
                    // as "25" and parses as 25, and year 0x24 becomes "2024".
                    setting.Date = new DateTime(int.Parse("20" + year.ToString("X2")), int.Parse(month.ToString("X")), int.Parse(day.ToString("X")));
                    System.Threading.Thread.Sleep(100);
                    res = SyrilinSDK.GetTime(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, ref hour, ref minute, ref second);
                    if (res == VelteVia.CUDP.ResultCode.Success)
                    {
                        System.Threading.Thread.Sleep(100);
                        // Time parts use the same packed-digit form as the date: hour 0x13 (19)
                        // prints as "13" and parses as hour 13.
                        setting.Time = new TimeSpan(int.Parse(hour.ToString("X")), int.Parse(minute.ToString("X")), int.Parse(second.ToString("X")));
                        res = SyrilinSDK.GetCulture(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, ref cl);
                        if (res == VelteVia.CUDP.ResultCode.Success)
                        {
                            // A culture value of 0 means English and any other value means
                            // Persian; SetGeneralSetting writes 1 for Persian.
                            setting.Language = cl == 0 ? Language.English_US : Language.Persian;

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
                // Reached only when all three reads succeed, so res is Success and OK is returned.
                return ConvertResult(res, "GetGeneralSettings");
            }
        }

        /// <summary>
        /// Writes whichever of date, time and language are present, in that order, and returns at
        /// the first failure. Parts written before the failure stay on the terminal.
        /// </summary>
        public override Result SetGeneralSetting(GeneralSettings setting)
        {
            lock (this)
            {
                // When no values are present, nothing is sent and the Success start value gives
                // OK.
                VelteVia.CUDP.ResultCode res = VelteVia.CUDP.ResultCode.Success;
                if (setting.Date.HasValue)
                {
                    // This encodes the date as packed decimal digits for the device. The decimal
                    // text is parsed as hex, so day 25 becomes 0x25 (37) and year 2024 becomes
                    // 0x24 from its last two digits.
                    int year = Convert.ToInt32(setting.Date.Value.Year.ToString().Substring(2, 2), 16);
                    int month = Convert.ToInt32(setting.Date.Value.Month.ToString(), 16);
                    int day = Convert.ToInt32(setting.Date.Value.Day.ToString(), 16);
                    // DayOfWeek is cast to its numeric value, from 0 for Sunday to 6 for Saturday.
                    res = SyrilinSDK.SetDate(year, month, day, (int)setting.Date.Value.DayOfWeek, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                    if (res != VelteVia.CUDP.ResultCode.Success)
                    {
                        return ConvertResult(res, "SetGeneralSetting");
                    }

                }
                if (setting.Time.HasValue)
                {
                    // Time parts are packed the same way as the date, so 19:45:07 is sent as 0x19,
                    // 0x45 and 0x07.
                    int hour = Convert.ToInt32(setting.Time.Value.Hours.ToString(), 16);
                    int minute = Convert.ToInt32(setting.Time.Value.Minutes.ToString(), 16);
                    int second = Convert.ToInt32(setting.Time.Value.Seconds.ToString(), 16);
                    System.Threading.Thread.Sleep(100);
                    res = SyrilinSDK.SetTime(hour, minute, second, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                    if (res != VelteVia.CUDP.ResultCode.Success)
                    {
                        return ConvertResult(res, "SetGeneralSetting");
                    }
                }
                if (setting.Language.HasValue)
                {
                    System.Threading.Thread.Sleep(100);
                    int culr = 0;
                    // Only Persian is written as 1. Every other language is written as 0 and reads
                    // back as English_US.
                    if (setting.Language.Value == Language.Persian)
                    {
                        culr = 1;
                    }
                    res = SyrilinSDK.SetCulture(culr, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                    if (res != VelteVia.CUDP.ResultCode.Success)
                    {
                        return ConvertResult(res, "SetGeneralSetting");
                    }
                }
                return ConvertResult(res, "SetGeneralSetting");
            }
        }

        /// <summary>
        /// Reads each requested key with its own SDK call, without taking the lock. Unknown keys
        /// are skipped, and OK is returned even when reads fail; only MacAddress and
        /// SecurityPassword look at the result code. A key requested twice makes Dictionary.Add
        /// throw.
        /// </summary>
        public override Result GetSpecialSettings(List<string> settingRequest, out Dictionary<string, string> setting)
        {
            setting = new Dictionary<string, string>();
            foreach (string str in settingRequest)
            {
                switch (str)
                {
                    case "MacAddress":
                        List<string> macaddress;
                        VelteVia.CUDP.ResultCode res = SyrilinSDK.SearchDevice(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, out macaddress);
                        if (res == VelteVia.CUDP.ResultCode.Success)
                        {
                            // The first MAC address in the reply is used, or null when the list is
                            // empty.
                            setting.Add("MacAddress", macaddress.FirstOrDefault());
                        }
                        break;
                    case "Culture":
                        byte[] culture; SyrilinSDK.GetSetting(VelteVia.CUDP.SystemVariable.Culture, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, out culture);
                        // An empty reply gives the byte default 0, which is reported as "0" or
                        // "False".
                        setting.Add("Culture", culture.FirstOrDefault().ToString());
                        break;
                    case "DateType":
                        byte[] DateType; SyrilinSDK.GetSetting(VelteVia.CUDP.SystemVariable.DateType, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, out DateType);
                        setting.Add("DateType", DateType.FirstOrDefault().ToString());
                        break;
                    case "DayLightSaving":
                        byte[] DayLightSaving; SyrilinSDK.GetSetting(VelteVia.CUDP.SystemVariable.DayLightSaving, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, out DayLightSaving);
                        // Convert.ToBoolean turns any nonzero byte into True.
                        setting.Add("DayLightSaving", Convert.ToBoolean(DayLightSaving.FirstOrDefault()).ToString());
                        break;
                    case "RFActivation":
                        byte[] RFModuleActivation; SyrilinSDK.GetSetting(VelteVia.CUDP.SystemVariable.RFModuleActivation, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, out RFModuleActivation);
                        setting.Add("RFActivation", Convert.ToBoolean(RFModuleActivation.FirstOrDefault()).ToString());
                        break;
                    case "FingerprintActivation":
                        byte[] FingerprintModule; SyrilinSDK.GetSetting(VelteVia.CUDP.SystemVariable.FingerprintModule, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, out FingerprintModule);
                        setting.Add("FingerprintActivation", Convert.ToBoolean(FingerprintModule.FirstOrDefault()).ToString());
                        break;
                    case "SecurityPassword":
                        string security = string.Empty;
                        byte[] SecurityPassword;
                        res = SyrilinSDK.GetSetting(VelteVia.CUDP.SystemVariable.SecurityPassword, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, out SecurityPassword);
                        if (res == VelteVia.CUDP.ResultCode.Success)
                        {
                            for (int i = 0; i < SecurityPassword.Length; i++)
                            {
                                // This reverses the encoding above: 0xFF bytes are skipped and
                                // each digit is appended, so 4,7,0xFF... reads back as "47".
                                if (SecurityPassword[i] < 255)
                                    security += SecurityPassword[i].ToString();
                            }
                        }

                        setting.Add("SecurityPassword", security);
                        break;
                    case "RejectDuplicateCardIDTimeout":
                        // The value is passed by ref starting at 1, and the result code is not
                        // checked. Whatever the variable holds afterward is reported, which is 1
                        // if the call left it untouched.
                        byte RejectDuplicateCardIDTimeout = 1;
                        SyrilinSDK.GetRejectDuplicateCardIDTimeout(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, ref RejectDuplicateCardIDTimeout);
                        setting.Add("RejectDuplicateCardIDTimeout", RejectDuplicateCardIDTimeout.ToString());
                        break;
                    case "FingerprintSensorVersion":
                        string FingerPrintSensorVersion = string.Empty;
                        SyrilinSDK.GetFingerprintSensorVersion(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, ref FingerPrintSensorVersion);
                        setting.Add("FingerprintSensorVersion", FingerPrintSensorVersion);
                        break;
                    default:
                        continue;
                }
            }
            return Result.OK;
        }


        public override Result GetSpecialSettingSchema(string culture, out SettingInfo settingSchema)
        {
            settingSchema = SettingInfo.GetSettingInfo(Resources.Setting, null);
            return Result.OK;
        }

        /// <summary>
        /// Applies each key in the dictionary's order with its own SDK call, without the lock. SDK
        /// result codes are ignored, so OK only means that no value failed to parse. Keys handled
        /// before a failure stay applied on the terminal.
        /// </summary>
        public override Result SetSpecialSetting(Dictionary<string, string> setting)
        {
            foreach (string str in setting.Keys)
            {
                switch (str)
                {
                    // MacAddress is accepted and ignored.
                    case "MacAddress":
                        break;
                    case "FactoryDefault":
                        // FactoryDefault runs whenever the key is present, whatever its value.
                        SyrilinSDK.FactoryDefault(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                        break;
                    case "Culture":
                        // Values arrive as text: byte settings use byte.Parse, and on/off settings
                        // use bool.Parse stored as 0 or 1. Invalid text throws out of the whole
                        // loop.
                        byte[] culture = new byte[1]; culture[0] = byte.Parse(setting[str]);
                        SyrilinSDK.SetSetting(VelteVia.CUDP.SystemVariable.Culture, culture, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                        break;
                    case "DateType":
                        byte[] DateType = new byte[1]; DateType[0] = byte.Parse(setting[str]);
                        SyrilinSDK.SetSetting(VelteVia.CUDP.SystemVariable.DateType, DateType, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                        break;
                    case "DayLightSaving":
                        byte[] DayLightSaving = new byte[1]; DayLightSaving[0] = Convert.ToByte(bool.Parse(setting[str]));
                        SyrilinSDK.SetSetting(VelteVia.CUDP.SystemVariable.DayLightSaving, DayLightSaving, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                        break;
                    case "RFActivation":
                        byte[] RFModuleActivation = new byte[1]; RFModuleActivation[0] = Convert.ToByte(bool.Parse(setting[str]));
                        SyrilinSDK.SetSetting(VelteVia.CUDP.SystemVariable.RFModuleActivation, RFModuleActivation, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                        break;
                    case "FingerprintActivation":
                        byte[] FingerprintModule = new byte[1]; FingerprintModule[0] = Convert.ToByte(bool.Parse(setting[str]));
                        SyrilinSDK.SetSetting(VelteVia.CUDP.SystemVariable.FingerprintModule, FingerprintModule, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                        break;
                    case "RejectDuplicateCardIDTimeout":
                        byte RejectDuplicateCardID = byte.Parse(setting[str]);
                        SyrilinSDK.SetRejectDuplicateCardIDTimeout(RejectDuplicateCardID, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                        break;
                    case "MenuPassword":
                        // The menu password text is passed through unchanged, unlike
                        // SecurityPassword below.
                        SyrilinSDK.SetMenuPassword(setting[str], prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                        break;
                    case "SecurityPassword":
                        // The security password is ten digit bytes, and unused places stay 0xFF.
                        // Each character becomes its digit value, so "47" gives 4,7 followed by
                        // eight 0xFF bytes.
                        byte[] SecurityPassword = new byte[10] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                        char[] c = setting[str].ToCharArray();
                        // Text longer than ten characters runs past the array and throws.
                        for (int i = 0; i < c.Length; i++)
                        {
                            SecurityPassword[i] = (byte)(c[i] - '0');
                        }
                        SyrilinSDK.SetSetting(VelteVia.CUDP.SystemVariable.SecurityPassword, SecurityPassword, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                        break;
                    case "FingerPrintSensorAutoSense":
                        // Sensor auto-sense uses its own SDK call, with the flag sent as 0 or 1.
                        byte FingerPrintSensor = Convert.ToByte(bool.Parse(setting[str]));
                        SyrilinSDK.SetFingerPrintSensorAutoSense(FingerPrintSensor, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                        break;
                    default:
                        continue;
                }
            }
            return Result.OK;
        }

        public override Result ExecuteDeviceCommand(string commandName, string commandData, out string commandOutput)
        {
            commandOutput = null;
            return Result.NotSupport;
        }

        public override Result DisplayMessage(string message)
        {
            // Each branch sends one command under the lock, and neither result is checked.
            lock (this)
            {
                if (string.IsNullOrEmpty(message))
                {
                    SyrilinSDK.DeleteAllUserMessages(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                }
                else
                {
                    // An empty message clears all user messages instead of adding a group message.
                    VelteVia.clsGroupMessage groupMessage = new VelteVia.clsGroupMessage();
                    groupMessage.IsActive = true;
                    groupMessage.Message = message;
                    groupMessage.Repeat = 2;
                    groupMessage.ShowOnHourChange = true;
                    groupMessage.Speed = 0;
                    groupMessage.TimeIntervalBetweenShowsInSeconds = 5;
                    SyrilinSDK.AddGroupMessage(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, groupMessage);
                }
            }
            // The message is sent, but NotSupport is still returned in both cases.
            return Result.NotSupport;
        }

        /// <summary>
        /// Fills in the address and port, and while connected reads the user count, total record
        /// count, unmarked record count and software version, each after a 100 ms pause. A failed
        /// count read returns at once. A failed version read only leaves Version empty and is
        /// reported by the final ConvertResult.
        /// </summary>
        public override Result GetDeviceInfo(out DeviceInfo deviceInfo)
        {
            lock (this)
            {
                deviceInfo = new DeviceInfo();
                deviceInfo.IP = prvIPDevice;
                deviceInfo.Port = prvPortDevice;
                // The counts are read only while connected. Otherwise Timeout is returned with
                // only the address and port filled in.
                if (base.ConnectionState == ConnectionState.Ok)
                {
                    int countUsers = 0;
                    long countTraffice = 0;
                    System.Threading.Thread.Sleep(100);
                    // These calls pass a literal blocking flag, a 2000 ms timeout and 3 tries
                    // instead of the instance settings.
                    VelteVia.CUDP.ResultCode res = SyrilinSDK.GetUsersCount(prvIPDevice, prvPortDevice, true, 2000, 3, ref countUsers);
                    if (res == VelteVia.CUDP.ResultCode.Success)
                    {
                        deviceInfo.UserCount = (int?)countUsers;
                    }
                    else
                    {
                        return ConvertResult(res, "GetDeviceInfo <GetUsersCount>");
                    }

                    System.Threading.Thread.Sleep(100);
                    // The total count is read first (false) and the count of unmarked records
                    // second (true). Both reads reuse the same variable.
                    res = SyrilinSDK.GetRecordsCount(false, new DateTime(0), DateTime.MaxValue, prvIPDevice, prvPortDevice, true, 2000, 3, ref countTraffice);
                    if (res == VelteVia.CUDP.ResultCode.Success)
                    {
                        deviceInfo.TrafficCount = (int?)countTraffice;
                    }
                    else
                    {
                        return ConvertResult(res, "GetDeviceInfo <GetRecordsCount>");
                    }

                    System.Threading.Thread.Sleep(100);
                    res = SyrilinSDK.GetRecordsCount(true, new DateTime(0), DateTime.MaxValue, prvIPDevice, prvPortDevice, true, 2000, 3, ref countTraffice);
                    if (res == VelteVia.CUDP.ResultCode.Success)
                    {
                        deviceInfo.NewTrafficCount = (int?)countTraffice;
                    }
                    else
                    {
                        return ConvertResult(res, "GetDeviceInfo <GetRecordsCount>");
                    }

                    string vertionString = string.Empty;
                    System.Threading.Thread.Sleep(100);
                    res = SyrilinSDK.GetSoftwareVersion(prvIPDevice, prvPortDevice, true, 2000, 3, ref vertionString);
                    if (res == VelteVia.CUDP.ResultCode.Success)
                    {
                        deviceInfo.Version = vertionString;
                    }

                    return ConvertResult(res, "GetDeviceInfo");

                }
                else
                {
                    return Result.Timeout;
                }
            }
        }


        /// <summary>
        /// Queues the connection work to the thread pool and returns at once. The outcome reaches
        /// the console only through OnConnectionState.
        /// </summary>
        public override void Connect()
        {
            ThreadPool.QueueUserWorkItem(n =>
            {
                try
                {
                // The configured Port is read and then replaced by the fixed Port constant. The
                // shared SDK listens on that port minus 1, that is 999.
                ushort port = (ushort)GetValue("Port");
                port = Port;
                // The SDK instance is static and shared by every device, so it is created only
                // once under the Instances lock.
                lock (Instances)
                {
                    // The null check inside the lock keeps two terminals that connect at the same
                    // time from each creating a command object.
                    if (SyrilinSDK == null)
                    {
                        // The live-traffic and server-mode callbacks are static dispatchers. The
                        // connection callback is the empty handler of whichever instance connects
                        // first.
                        SyrilinSDK = new VelteVia.CCommands(port - 1, OnLiveTrafficLogDispatcher, OnServerModeDeviceDispatcher, ConnectionEventSyrilin);
                    }
                }
                lock (this)
                {
                    prvBlockingTimeout = ((int?)GetValue("BlockingTimeout")).GetValueOrDefault(2000);
                    // ToString is called on the raw value, so a null IPAddress throws and is
                    // reported as a failed connection.
                    prvIPDevice = GetValue("IPAddress").ToString().Trim();
                    prvPortDevice = port;
                    // The check period asks the device to show its database icon. A device is
                    // registered for callbacks only after it answers successfully.
                    byte checkPeriod = ((byte?)GetValue("CheckPeriod")).GetValueOrDefault(5);
                    VelteVia.CUDP.ResultCode res = SyrilinSDK.ShowDatabaseIcon(checkPeriod, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                    if (res == VelteVia.CUDP.ResultCode.Success)
                    {
                        OnConnectionState(ConnectionState.Ok);
                        // TryAdd does nothing when the IP is already registered, for example after
                        // an earlier successful Connect.
                        Instances.TryAdd(prvIPDevice, this);
                    }
                    else
                    {
                        OnConnectionState(ConnectionState.Fail);
                    }
                }
                }
                catch (Exception e)
                {
                    SendMessage($"Connect Exception Message: {e.Message} InnerException:{e.InnerException?.Message}", MessageType.Trace);
                    OnConnectionState(ConnectionState.Fail);
                }
                // StartTimer runs after success, failure and exceptions alike, because it sits
                // outside the try block.
                StartTimer();
            });
        }

        /// <summary>
        /// Re-sends the check to the terminal, updates the connection state and registration from
        /// the answer, and once a night pushes the clock. OK is returned in every path; failures
        /// show only through OnConnectionState and the log.
        /// </summary>
        public override Result CheckAndReconnect()
        {
            VelteVia.CUDP.ResultCode? res = VelteVia.CUDP.ResultCode.Success;
            lock (this)
            {
                byte? checkPeriod = (byte?)GetValue("CheckPeriod");
                // The reconnect check sends the check period plus 2 seconds (7 by default). This
                // probably lets the device's database icon stay visible between checks.
                byte checkPeriodValue = (byte)((checkPeriod ?? 5) + 2);
                try
                {
                    // SyrilinSDK can be null after the last device disconnects. In that case res
                    // becomes null, and the failure branch below sets the state to Fail.
                    res = SyrilinSDK?.ShowDatabaseIcon(checkPeriodValue, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                }
                catch (Exception es)
                {
                    SendMessage($"ShowDatabaseIcon Exception Message: {es.Message} InnerException:{es.InnerException?.Message}", MessageType.Trace);
                    // An exception here is logged and returned as OK, leaving the connection state
                    // unchanged.
                    return Result.OK;
                }
            }
            // The lock has been released by this point, so the state update, registration and
            // clock push run without it.
            if (res == VelteVia.CUDP.ResultCode.Success)
            {
                OnConnectionState(ConnectionState.Ok);
                // This re-registers an instance whose Connect failed, or one that Disconnect
                // removed, once the terminal answers again.
                if (!Instances.ContainsKey(prvIPDevice))
                {
                    Instances.TryAdd(prvIPDevice, this);
                }

                if (UpdatedDeviceTimePeriodically)
                {
                    var timenow = DateTime.Now.TimeOfDay;
                    // The clock is pushed once per night, inside the window from 02:00 to 04:00.
                    // prvSetTimeDevice stops repeats within the window and is cleared once the
                    // time falls outside it.
                    TimeSpan from = new TimeSpan(2, 0, 0);
                    TimeSpan Too = new TimeSpan(4, 0, 0);
                    // The comparisons are strict, so a check at exactly 02:00:00 does not count as
                    // inside the window.
                    if (from < timenow && timenow < Too)
                    {
                        if (!prvSetTimeDevice)
                        {
                            prvSetTimeDevice = true;
                            // This uses the same packed-digit encoding as SetGeneralSetting, so 3
                            // o'clock is sent as 0x03 and 59 minutes as 0x59.
                            int hour = Convert.ToInt32(timenow.Hours.ToString(), 16);
                            int minute = Convert.ToInt32(timenow.Minutes.ToString(), 16);
                            int second = Convert.ToInt32(timenow.Seconds.ToString(), 16);
                            System.Threading.Thread.Sleep(100);
                            res = SyrilinSDK.SetTime(hour, minute, second, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                            System.Threading.Thread.Sleep(100);
                            // ConvertResult is used here only for its log line, and its Result is
                            // discarded.
                            if (res.HasValue)
                            {
                                ConvertResult(res.Value, "CheckAndReconnect SetTime");
                            }
                            int year = Convert.ToInt32(DateTime.Now.Year.ToString().Substring(2, 2), 16);
                            int month = Convert.ToInt32(DateTime.Now.Month.ToString(), 16);
                            int day = Convert.ToInt32(DateTime.Now.Day.ToString(), 16);
                            SyrilinSDK.SetDate(year, month, day, (int)DateTime.Now.DayOfWeek, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                            if (res.HasValue)
                            {
                                ConvertResult(res.Value, "CheckAndReconnect SetDate");
                            }
                        }
                    }
                    else
                    {
                        prvSetTimeDevice = false;
                    }
                }
                else
                {
                    // With periodic updates off, this warning is logged on every successful check.
                    SendMessage("Updated Device Time Periodically is False", MessageType.Warning);
                }
            }
            else
            {
                // res is null when the command object is absent. In that case nothing is logged
                // and only the state changes to Fail.
                if (res.HasValue)
                {
                    ConvertResult(res.Value, "CheckAndReconnect ");
                }
                OnConnectionState(ConnectionState.Fail);
            }
            return Result.OK;
        }
        private bool prvSetTimeDevice = false;
        public override void Disconnect()
        {
            // When the last registered device leaves, the shared SDK reference is dropped, and the
            // next Connect creates a new one.
            Instances.TryRemove(prvIPDevice, out var outDevice);
            SendMessage($"{prvIPDevice} syrilin:{outDevice != null} Disconect", MessageType.Error);

            SetTimer(-1);
            if (Instances.Count == 0)
            {
                // Clearing the static reference lets the next Connect create a new command object.
                SyrilinSDK = null;
            }
        }

        public override Result BeginOperation()
        {
            return Result.OK;
        }

        public override Result EndOperation()
        {
            return Result.OK;
        }

        public override string Description => prvDescription;

        /// <summary>
        /// Built from the configured IPAddress and Port values as given, untrimmed, not from the
        /// fixed Port constant that Connect uses.
        /// </summary>
        public override string UniqueKey
        {
            get
            {
                return this.GetValue("IPAddress").ToString() + ":" + this.GetValue("Port").ToString();
            }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0, 0); }
        }

        /// <summary>
        /// These ten modes are exactly the results ConvertAuthenticationMode can return, apart from
        /// AduitCheckInWithCode and None. Each one maps through ConvertIdentificationMode to a
        /// device mode that reads back unchanged.
        /// </summary>
        public override Result GetSupportedIdentificationMode(out List<IdentificationMode> modes)
        {
            modes = new List<IdentificationMode>();
            modes.Add(IdentificationMode.AduitCheckIn);
            modes.Add(IdentificationMode.Fingerprint);
            modes.Add(IdentificationMode.Card);
            modes.Add(IdentificationMode.CardPassword);
            modes.Add(IdentificationMode.CardFingerprintPassword);
            modes.Add(IdentificationMode.Password);
            modes.Add(IdentificationMode.FingerCart);
            modes.Add(IdentificationMode.PasswordFingerprint);
            modes.Add(IdentificationMode.FingerprintPassword);
            modes.Add(IdentificationMode.CardFingerprint);
            return Result.OK;
        }

        /// <summary>
        /// Flags both IPAddress and Port as duplicates when any row in the table has this device's
        /// IP.
        /// </summary>
        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResult)
        {
            checkResult = new List<ParameterCheckResult>();
            SendMessage($"Syrilin {GetValue("IPAddress").GetType()} {typeof(IPv4)}", (MessageType)MessageType.Trace);

            IPv4 ip = GetValue("IPAddress").CastDir<IPv4>();
            // port is read only to restore prvPortDevice after the scan below.
            ushort port = (ushort)GetValue("Port");
            // For each row, Any stores its address and port in the device fields until the first
            // match, and afterwards they are reset to this device's own values.
            if (parameterValues.Rows.Cast<DataRow>().Any(n =>
            {
                // Rows must hold the address and port as strings, otherwise the cast throws.
                IPv4 ip1 = IPv4.Parse((string)n["IPAddress"]);
                ushort port1 = ushort.Parse((string)n["Port"]);
                prvPortDevice = port1;
                prvIPDevice = (string)n["IPAddress"];
                // Only the IP is compared. port1 is still parsed, so a non-numeric Port text
                // throws, but its value does not affect the result; the same IP on another port is
                // reported as a duplicate.
                return ip1 == ip;
            }))
            {
                checkResult.Add(new ParameterCheckResult(CheckResult.Duplicate, "IPAddress"));
                checkResult.Add(new ParameterCheckResult(CheckResult.Duplicate, "Port"));
            }

            // The scan overwrote the address and port fields with row values, so they are set back
            // here. This runs without the lock.
            prvIPDevice = ip.ToString();
            prvPortDevice = port;
        }

        /// <summary>
        /// Downloads records in an optional date range, either all of them or, for
        /// LogType.NewEvent, only unmarked ones, and raises one event per parsable line. Unlike
        /// GetNewTraffics, only the parse is guarded per line, so an exception from an event
        /// handler ends the whole download with Fail.
        /// </summary>
        public override Result GetTraffics(DateTime? from, DateTime? to, LogType? type)
        {
            SendMessage("start Get Traffic", (MessageType)MessageType.Warning);
            // A null type, Authentication, or any other value besides NewEvent and Snapshot
            // downloads every record.
            bool oonlyNewLog = false;
            if (type.HasValue)
            {
                switch (type.Value)
                {
                    case LogType.NewEvent:
                        {
                            oonlyNewLog = true;
                            break;
                        }
                    // Snapshot is rejected before any command is sent.
                    case LogType.Snapshot:
                        {
                            return Result.NotSupport;
                        }
                    case LogType.Authentication:
                        {
                            break;
                        }
                    default:
                        break;
                }
            }

            Thread.Sleep(10);
            lock (this)
            {
                SendMessage(" Get Traffic call GetLogData", (MessageType)MessageType.Warning);
                List<string> Traffics;
                int ss;


                // A null bound is replaced by DateTime.MinValue or DateTime.MaxValue, which leaves
                // that side open.
                VelteVia.CUDP.ResultCode rc = SyrilinSDK.GetLogData(oonlyNewLog,
                        from.HasValue ? from.Value : DateTime.MinValue, to.HasValue ? to.Value : DateTime.MaxValue,
                        prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, out Traffics, 0, out ss);
                int parseErrorCount = 0;
                if (rc == VelteVia.CUDP.ResultCode.Success)
                {
                    MarkData mm = new MarkData();
                    try
                    {
                        foreach (string str in Traffics)
                        {
                            mm.LastTraffic = false;
                            SendMessage($"Taffic : : {str}", (MessageType)MessageType.Trace);
                            MarkData mmm = new MarkData();
                            Traffic trf = new Traffic();
                            bool canSend = true;
                            try
                            {
                                trf = GetTraffic(str, out mmm);
                            }
                            catch
                            {
                                SendMessage($"GetTraffics traslete log {str}", (MessageType)MessageType.Trace);
                                parseErrorCount++;
                                canSend = false;
                            }
                            if (canSend)
                            {
                                // Lines that failed to parse are subtracted from the announced
                                // total, so the count shrinks as errors are found.
                                TrafficAvailableEventArgs e = new TrafficAvailableEventArgs(this, (uint?)(uint)(Traffics.Count - parseErrorCount) * 3, 1, trf.TrafficDate, trf.EmployeeCode, trf.TrafficType, 0, null, trf.IdentificationType, true, false, mmm, false);
                                // With 10 lines where the third fails, the first two events
                                // announce 30 and the rest announce 27.
                                OnTrafficReceived(e);
                                mm = mmm;
                            }

                        }
                        // An empty download is signalled with a null event so that the console can
                        // finish waiting.
                        if (Traffics?.Count == 0)
                        {
                            OnTrafficReceived(null);
                        }
                    }
                    catch (Exception es)
                    {
                        // An exception from OnTrafficReceived lands here and ends the loop. The
                        // last MarkData passed on is flagged before Fail is returned.
                        mm.LastTraffic = true;
                        SendMessage($"GetTraffics Message:{es.Message} \n InnerException:{es.InnerException?.Message}", MessageType.Trace);
                        return Result.Fail;
                    };
                    // If no line parsed, mm is still the object created before the loop and was
                    // never attached to an event.
                    mm.LastTraffic = true;
                    return Result.OK;
                }
                else
                    return ConvertResult(rc, "GetTraffics");
            }
        }
        private static int MarkCountThreshold;
        private static TimeSpan MarkTrafficCheckPeriod;

        /// <summary>
        /// Per-instance queue, filled by MarkTraffic and drained by the MarkCall worker thread.
        /// </summary>
        private ConcurrentQueue<MarkData> prvMarks = new ConcurrentQueue<MarkData>();
        /// <summary>
        /// Changed only through Interlocked.CompareExchange, apart from the plain read at the start
        /// of MarkCall's exit check; 1 means idle.
        /// </summary>
        private int prvMarkThreadState = 1;

        /// <summary>
        /// Sends a firmware file to the terminal in 1024-byte chunks under the lock, then has it
        /// validate the XOR checksum and length, and then resets the hardware. A failure, an
        /// exception or a rejected validation returns Fail, and no reset is sent in those cases.
        /// </summary>
        public override Result UpdateDevice(string fileName, Action<double> progress)
        {
            try
            {
                SendMessage("UpdateDevice FirmwareUpdate Start", (MessageType)MessageType.Trace);
                lock (this)
                {
                    // The firmware is invalidated first, and the 5-second pause gives the device
                    // time to get ready for chunks.
                    SyrilinSDK.InvalidateFirmware(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                    // countTray counts failed attempts for the current chunk only.
                    byte countTray = 0;
                    Thread.Sleep(5000);
                    using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        byte[] allfile = new byte[fs.Length];
                        fs.Read(allfile, 0, allfile.Length);
                        // One 1024-byte buffer is reused for every chunk. Full chunks overwrite
                        // all of it, and the final short chunk pads the rest with 0xFF, so no
                        // bytes from the previous chunk are sent.
                        byte[] updateFile = new byte[1024];
                        int countPart = 0;
                        byte check = 0;
                        // The do-while always sends at least one chunk. An empty file sends a
                        // single chunk of 0xFF bytes, and its progress value is infinite until the
                        // cap turns it into 100.
                        do
                        {
                            // The final chunk is shorter than 1024 bytes, so only the remaining
                            // bytes are copied and the rest of the buffer is filled with 0xFF. For
                            // example, a 2500-byte file sends chunks at 0, 1024 and 2048, and the
                            // last one carries 452 real bytes.
                            if (1024 * (countPart + 1) > allfile.Length)
                            {
                                int len = allfile.Length - 1024 * countPart;
                                Array.Copy(allfile, 1024 * countPart, updateFile, 0, len);
                                SendMessage($"last Part Len:{len} countPart:{1024 * countPart}", (MessageType)MessageType.Trace);
                                for (int i = len; i < 1024; i++)
                                {
                                    updateFile[i] = 0xFF;
                                }
                            }
                            else
                            {
                                Array.Copy(allfile, 1024 * countPart, updateFile, 0, 1024);
                            }
                            SendMessage($"UpdateDevice FirmwareUpdate Start Count Part:{countPart}", (MessageType)MessageType.Trace);
                            // Each chunk's device address is its file offset plus 32768, so chunk
                            // 2 goes to 34816. Each call makes a single attempt, and countTray
                            // allows up to 10 retries per chunk; it is reset after each chunk that
                            // succeeds.
                            while (SyrilinSDK.FirmwareUpdate(updateFile, (1024 * countPart + 32768), prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, 1) != VelteVia.CUDP.ResultCode.Success && countTray < 10)
                            {
                                SendMessage("UpdateDevice FirmwareUpdate Tray", (MessageType)MessageType.Trace);
                                countTray++;
                            }
                            SendMessage($"UpdateDevice FirmwareUpdate End Count Part:{countPart}", (MessageType)MessageType.Trace);
                            // After ten failed retries of one chunk, the method returns Fail at
                            // once, without validation or reset.
                            if (countTray > 9)
                            {
                                return Result.Fail;
                            }
                            // The running XOR covers every byte sent, including the 0xFF padding.
                            // The device checks this value, together with the real file length, in
                            // SendFirmwareValidation.
                            for (int i = 0; i < updateFile.Length; i++)
                                check ^= updateFile[i];
                            countTray = 0;
                            countPart++;
                            // Progress is the share of bytes sent, capped at 100. The last padded
                            // chunk can push the raw value past 100, for example 3072 of 2500
                            // bytes.
                            double nn = (100.00 / allfile.Length) * (countPart * 1024);
                            // BeginInvoke runs the progress callback asynchronously, so reporting
                            // does not hold up the transfer while the lock is held.
                            progress.BeginInvoke((nn > 100 ? 100 : nn), null, null);
                        }
                        while (1024 * countPart < allfile.Length);
                        if (SyrilinSDK.SendFirmwareValidation(check, allfile.Length, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry) == VelteVia.CUDP.ResultCode.Success)
                        {
                            // The hardware is reset only after validation succeeds. Any other
                            // outcome falls through to Result.Fail below.
                            SyrilinSDK.ResetHardware(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                            SendMessage("UpdateDevice FirmwareUpdate End", (MessageType)MessageType.Trace);
                            return Result.OK;
                        }
                    }
                }
            }
            catch (Exception es)
            {
                // Exceptions such as a missing file are logged with the configured address and end
                // in Fail below.
                SendMessage($"UpdateDevice IP:{this.GetValue("IPAddress")} Exception: {es.Message} InnerException: {es.InnerException?.Message}", (MessageType)MessageType.Trace);

            }
            SendMessage("UpdateDevice FirmwareUpdate End by error", (MessageType)MessageType.Trace);
            return Result.Fail;
        }


        public override Result SendCardPattern(List<SmartCardKey> keys)
        {
            return Result.NotSupport;
        }

        /// <summary>
        /// Parses an exported text file into TrafficLog items, one record per nonblank line. The
        /// fields are employee code, time, Shamsi date, traffic code in hex and identification code
        /// in hex. Lines that fail anywhere are dropped, and OK is returned whenever reading
        /// finishes.
        /// </summary>
        public override Result ConvertFileTraffic(byte[] treafficData, out List<TrafficLog> traffics)
        {
            Func<MemoryStream, List<TrafficLog>> func2 = ssk =>
            {
                List<TrafficLog> traff2 = new List<TrafficLog>();
                using (StreamReader fileReader = new StreamReader(ssk))
                {
                    while (!fileReader.EndOfStream)
                    {
                        string str2 = fileReader.ReadLine();
                        if (!string.IsNullOrEmpty(str2) && !string.IsNullOrWhiteSpace(str2))
                        {
                            TrafficLog item = null;
                            try
                            {
                                string v = "\",\"";
                                // Fields are split on the quote-comma-quote separator. The leading
                                // quote of field 0 is removed separately below.
                                string[] trafficStr = str2.Split(new string[] { v }, StringSplitOptions.RemoveEmptyEntries);

                                // In exported files the traffic code is hex text: 226 is "E2" for
                                // CheckOut and 235 is "EB" for BreakStart. Unlisted codes stay
                                // CheckIn.
                                int trafficType = int.Parse(trafficStr[3], System.Globalization.NumberStyles.HexNumber);
                                // Only five codes are mapped here, by numeric value: 204 is "CC",
                                // 236 is "EC" and 237 is "ED". "CA", which ConvertTrafficType
                                // turns into OverworkStart, has no case here and stays CheckIn.
                                TrafficType trafficKeyStorage = TrafficType.CheckIn;
                                switch (trafficType)
                                {
                                    case 226:
                                        trafficKeyStorage = TrafficType.CheckOut;
                                        break;
                                    case 235:
                                        trafficKeyStorage = TrafficType.BreakStart;
                                        break;
                                    case 204:
                                        trafficKeyStorage = TrafficType.OverworkEnd;
                                        break;
                                    case 236:
                                        trafficKeyStorage = TrafficType.BreakEnd;
                                        break;
                                    case 237:
                                        trafficKeyStorage = TrafficType.CheckIn;
                                        break;
                                }


                                IdentificationMode identificationType = IdentificationMode.None;
                                identificationType = ConvertIdentificationType(trafficStr[4]);
                                // The date field is a Shamsi calendar date. The time of day is
                                // then added to it as separate hours, minutes and seconds.
                                DateTime tt = ShamsiDate.Parse(trafficStr[2]).ToDateTime();
                                // Only whole hours, minutes and seconds are added, so fractional
                                // seconds in the time text are dropped.
                                TimeSpan tms = TimeSpan.Parse(trafficStr[1]);
                                tt = tt.AddHours(tms.Hours);
                                tt = tt.AddMinutes(tms.Minutes);
                                tt = tt.AddSeconds(tms.Seconds);

                                // Field 0 still carries the line's opening quote, which is removed
                                // before long.Parse.
                                item = new TrafficLog(tt, long.Parse(trafficStr[0].Replace("\"", "")), trafficKeyStorage, 0, null, identificationType);
                            }
                            catch
                            {
                            }
                            // A line that throws anywhere above leaves item null and is dropped
                            // without a message.
                            if (item != null)
                            {
                                traff2.Add(item);
                            }
                        }
                    }
                }

                return traff2;
            };

            using (MemoryStream ms = new MemoryStream(treafficData))
            {
                traffics = func2(ms);
            }

            Result res = Result.OK;
            return res;
        }

        /// <summary>
        /// Captures a credential at the terminal for enrollment. For fingerprints, the first call
        /// keeps the template in StateData, and the second call compares a new scan with it and
        /// returns a combined template on a match. A card read returns the card number; the other
        /// types return NotSupport and set the info to null.
        /// </summary>
        public override Result GeIdentificationFormTerminal(long employeeCode, byte fingerID, DeviceIdentificationType identificationType, ref TerminalIdentificationInfo identificationInfo)
        {
            try
            {
                Result res = Result.NotSupport;
                switch (identificationType)
                {
                    case DeviceIdentificationType.Fingerprint:
                        byte[] templete = null;
                        // The capture passes a literal blocking flag of true, together with the
                        // instance timeout.
                        VelteVia.CUDP.ResultCode rcres = SyrilinSDK.GetMinutiae(prvIPDevice, prvPortDevice, true, prvBlockingTimeout, CountTry, out templete);
                        if (rcres == VelteVia.CUDP.ResultCode.Success)
                        {
                            if (templete != null)
                            {


                                // On the first scan the template is kept in StateData. On the
                                // second scan the two are compared, and a combined template is
                                // produced only if they match.
                                if (identificationInfo.StateData != null)
                                {
                                    using (UnmanegedMemoryScope scope = UnmanegedMemoryScope.Begin())
                                    {
                                        ExportData firstData = UCBioApi.ConvertToExportData(templete, TemplateFormat.ISOFull, (FingerID)fingerID, scope);
                                        ExportData secoundData = UCBioApi.ConvertToExportData(identificationInfo.StateData, TemplateFormat.ISOFull, (FingerID)fingerID, scope);
                                        // Quality is taken from the scan just captured.
                                        identificationInfo.Quality = UCBioApi.GetQuality(firstData);
                                        sUCBioApi.SetTemplateFormat(TemplateFormat.ISOFull);
                                        FingerprintData first = sUCBioApi.ConvertToFingerprintData(firstData);
                                        FingerprintData secound = sUCBioApi.ConvertToFingerprintData(secoundData);
                                        // On a mismatch, IdentificationInfo is left unchanged. In
                                        // both outcomes StateData keeps the first scan, so a
                                        // further call compares against it again.
                                        if (sUCBioApi.Equals(first, secound))
                                        {
                                            identificationInfo.IdentificationInfo = new IdentificationInfo();
                                            identificationInfo.IdentificationInfo.IdentificationType = DeviceIdentificationType.Fingerprint;
                                            // The combined export holds the stored first scan and
                                            // the new one, and it is serialized with the employee
                                            // code cast to uint.
                                            identificationInfo.IdentificationInfo.IdentificationData = UCBioApi.ConvertToArray(UCBioApi.ConvertToExportData(identificationInfo.StateData, templete, TemplateFormat.ISOFull, (FingerID)fingerID, scope), (uint)employeeCode);
                                        }
                                    }
                                }
                                else
                                {
                                    using (UnmanegedMemoryScope scope = UnmanegedMemoryScope.Begin())
                                    {
                                        ExportData firstData = UCBioApi.ConvertToExportData(templete, TemplateFormat.ISOFull, (FingerID)fingerID, scope);
                                        identificationInfo.Quality = UCBioApi.GetQuality(firstData);
                                        identificationInfo.StateData = templete;
                                    }

                                }

                                // The terminal gives no fingerprint image, so a fixed "No Image"
                                // placeholder is returned instead.
                                Bitmap bitmap = new Bitmap(126, 146);
                                using (Graphics gg = Graphics.FromImage(bitmap))
                                {
                                    using (Font fnt = new Font("Arial", 15))
                                    {
                                        gg.FillRectangle(new SolidBrush(Color.FromArgb(153, 217, 234)), new RectangleF(0, 0, 126, 146));
                                        gg.DrawString("No", fnt, System.Drawing.Brushes.Red, new PointF(55, 50));
                                        gg.DrawString("Image", fnt, System.Drawing.Brushes.Red, new PointF(40, 70));
                                    }
                                }

                                using (MemoryStream ms = new MemoryStream())
                                {
                                    bitmap.Save(ms, ImageFormat.Jpeg);
                                    identificationInfo.Image = ms.ToArray();
                                }
                                // OK is returned after both the first and the second scan, matched
                                // or not. Only IdentificationInfo shows whether a match produced a
                                // template.
                                return Result.OK;
                            }
                        }
                        else
                            return ConvertResult(rcres, "GeIdentificationFormTerminal");
                        // This is reached only when the capture succeeds with no template; it
                        // returns NotSupport.
                        break;
                    case DeviceIdentificationType.Card:
                        string key;
                        // The card number arrives as text and is parsed with long.Parse.
                        // Non-numeric text throws and ends in Fail through the outer catch.
                        var rc = SyrilinSDK.GetCardID(prvIPDevice, prvPortDevice, true, prvBlockingTimeout, CountTry, out key);
                        if (rc == VelteVia.CUDP.ResultCode.Success)
                        {
                            identificationInfo.IdentificationInfo = new IdentificationInfo()
                            {
                                IdentificationData = CommonUtility.ConvertCardsToBinary(new long[] { long.Parse(key) }),
                                IdentificationType = identificationType,
                            };
                        }
                        // The card case reports the result of reading the card.
                        res = ConvertResult(rc, "GeIdentificationFormTerminal GetCardID");
                        break;
                    case DeviceIdentificationType.Password:
                        // identificationInfo is a ref parameter, so the caller's variable itself
                        // becomes null.
                        identificationInfo = null;
                        return Result.NotSupport;
                    case DeviceIdentificationType.Vein:
                        identificationInfo = null;
                        return Result.NotSupport;
                    default:
                        identificationInfo = null;
                        return Result.NotSupport;
                }

                return res;
            }
            catch (Exception es)
            {
                // Any exception, such as a failed template conversion or card parse, is logged
                // together with the exception and returned as Fail.
                SendMessage("Ge Identification Form Terminal Fail", MessageType.Trace, es);
                return Result.Fail;
            }
        }

        public override Result GetSerialNumber(out string serial)
        {
            lock (this)
            {
                serial = string.Empty;
                // serial starts empty and is passed by ref for the terminal to fill.
                VelteVia.CUDP.ResultCode rc = SyrilinSDK.GetSerialNumber(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, ref serial);
                return ConvertResult(rc, "GetSerialNumber");
            }
        }

        public override Result SetTimeZone(TimeZoneInfo TimeZone)
        {
            return Result.NotSupport;
        }

        /// <summary>
        /// Reads each requested user with its fingerprint, card and password, rebuilds the console
        /// finger IDs from FPID, and hands each Employee to the callback. Most failures end the
        /// whole request: a failed read returns its mapped result, an employee without credentials
        /// returns Fail, and any exception returns Timeout.
        /// </summary>
        public override Result GetEmployees(List<long> employeeCodes, Func<Employee, bool> employeeReadyCallback)
        {
            lock (this)
            {
                foreach (long employeeCode in employeeCodes)
                {
                    SendMessage($"employee By ID={employeeCode} get value", MessageType.Trace);
                    Employee employee = null;
                    try
                    {
                        byte[] fingerData = new byte[0];
                        VelteVia.clsUserInfo userInfo = new VelteVia.clsUserInfo();
                        VelteVia.CUDP.ResultCode rc = SyrilinSDK.GetUserData(employeeCode, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, ref userInfo);
                        if (rc == VelteVia.CUDP.ResultCode.Success)
                        {
                            List<IdentificationInfo> identificationInfos = new List<IdentificationInfo>();
                            // Fingerprint data is requested only when FPID is non-zero, because
                            // SetEmployee writes 0 for users without fingerprints.
                            if (userInfo.FPID > 0)
                            {
                                rc = SyrilinSDK.GetFingerPrintData(userInfo.PersonnelID, prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, ref fingerData);
                                if (rc != VelteVia.CUDP.ResultCode.Success)
                                {
                                    // A failed fingerprint read ends the whole request, not just
                                    // this employee.
                                    return ConvertResult(rc, "GetEmployee GetFingerPrintData");
                                }
                                if (fingerData.Length != 0)
                                {
                                    using (MemoryStream ms = new MemoryStream(fingerData))
                                    {
                                        try
                                        {
                                            SyrilinFingerID syrilinFingerID = new SyrilinFingerID();
                                            FingerPrintProfile[] profiles = FingerPrintProfile.ImportFromVirdiSensor(ms);
                                            if (profiles.Length != 0)
                                            {
                                                FingerPrintProfile profile = profiles.First();
                                                if (userInfo.FPID != 0)
                                                {
                                                    // FPID stores the console finger IDs packed by
                                                    // SyrilinFingerID. Here they are restored onto the
                                                    // templates in the same order SetEmployee renumbered
                                                    // them.
                                                    syrilinFingerID.FingerIDs = (ulong)userInfo.FPID;
                                                    int i = 0;
                                                    syrilinFingerID.CheckDuplicate(profile.FingerprintCount);
                                                    foreach (var item in profile)
                                                    {
                                                        item.FingerID = (FingerID)syrilinFingerID[i];
                                                        i++;
                                                    }
                                                }
                                                // If the import fails or yields no profile,
                                                // fingerData keeps the raw bytes from the terminal,
                                                // and those bytes are still returned as the
                                                // fingerprint.
                                                fingerData = profile.GetBytes();
                                            }
                                            else
                                            {
                                                SendMessage("Finger Print Is Cropt and Can not Parse Finger Print From Binary data (Get From Syrilin Device)", MessageType.Warning);
                                            }
                                        }
                                        catch
                                        {
                                            SendMessage($"use id{employeeCode} ", MessageType.Trace);
                                        }
                                    }
                                    identificationInfos.Add(new IdentificationInfo()
                                    {
                                        IdentificationData = fingerData,
                                        IdentificationType = DeviceIdentificationType.Fingerprint
                                    });
                                }
                            }
                            // An RFID of -1, or the no-card number that SetEmployee writes, means
                            // no card stored. Any other value is returned as a card.
                            if (userInfo.RFID != -1L && userInfo.RFID != 1099511627775L)
                            {
                                identificationInfos.Add(new IdentificationInfo()
                                {
                                    IdentificationData = CommonUtility.ConvertCardsToBinary(new long[] { userInfo.RFID }),
                                    IdentificationType = DeviceIdentificationType.Card
                                });
                            }
                            // The presence test looks only for bytes other than 0xFF, while the
                            // text below also drops 0xCF. A password made only of 0xCF bytes
                            // therefore yields an empty password entry.
                            if (userInfo.Password.Any(n => n != 0xFF))
                            {
                                // This reverses the stored password format: filler bytes 0xCF and
                                // 0xFF are removed, and each digit value is shifted to its ASCII
                                // character, so 1,2,3 becomes "123".
                                string password = Encoding.ASCII.GetString(userInfo.Password.Where(n => n != 0xCF && n != 0xFF).Select(n => (byte)(n + '0')).ToArray());
                                identificationInfos.Add(new IdentificationInfo()
                                {
                                    IdentificationData = Encoding.Default.GetBytes(password),
                                    IdentificationType = DeviceIdentificationType.Password
                                });
                            }
                            employee = new Employee
                            {
                                EmployeeCode = employeeCode,
                                IdentificationType = ConvertAuthenticationMode(userInfo.AuthenticationMode),
                                IdentificationInfos = identificationInfos,
                                FullName = userInfo.Name?.Trim(),
                                IsAdmin = userInfo.IsAdmin,
                                Inclusive = !userInfo.InActive
                            };
                        }
                        // If any employee comes back with no credentials, the whole request ends
                        // with Fail, and later codes are not read.
                        if (employee?.IdentificationInfos.Count == 0)
                        {
                            SendMessage($"employee By ID={employee.EmployeeCode} not has any Identification Info", MessageType.Trace);
                            return Result.Fail;
                        }
                        // When GetUserData failed, employee is null and rc holds that failure, so
                        // the request returns its mapped result and later codes are not read.
                        Result result = ConvertResult(rc, "GetEmployees");
                        if (result == Result.OK)
                        {
                            // When the callback returns false, the loop stops early but the method
                            // still reports OK.
                            if (employee != null && employeeReadyCallback != null && !employeeReadyCallback(employee))
                            {
                                break;
                            }
                        }
                        else
                        {
                            return result;
                        }
                    }
                    catch (Exception es)
                    {
                        SendMessage(es.Message ?? "", MessageType.Trace);
                        // Any exception, including a parse error, is reported as Timeout.
                        return Result.Timeout;
                    }
                }
            }
            return Result.OK;
        }

        /// <summary>
        /// The category passed here is the same one SetEmployee uses to filter extra data.
        /// </summary>
        public override Result GetEmployeeExtraPropartySchema(string cultuer, out SettingInfo extraProparty)
        {
            extraProparty = SettingInfo.GetSettingInfo(Resources.EmployeeExtraProparty, SyrilinEmployeeCategoryName);
            return Result.OK;
        }

        /// <summary>
        /// Receives a MarkData back from the console for each downloaded record. Records not yet
        /// marked are queued for the worker thread, which is started on demand. The progress report
        /// is advanced either here or by the worker.
        /// </summary>
        public override void MarkTraffic(object mark, IProgressReport progressReport)
        {
            if (mark != null)
            {
                MarkData markData = (MarkData)mark;
                // flag is replaced only when this call did not start a worker itself, and the
                // retry test below reads it in either case.
                MarkFlag flag = MarkFlag.New;
                // Records that the device already flags as marked are not queued again. They only
                // update the progress.
                if (!markData.Marked)
                {
                    // The progress object travels with the record, so the worker can advance it
                    // after marking.
                    markData.Progress = progressReport;
                    prvMarks.Enqueue(markData);
                    bool retry;
                    do
                    {
                        // prvMarkThreadState values: 1 means idle, 2 means a thread has been
                        // requested, 6 means a thread is running, 14 means a producer has noticed
                        // the running thread, and 16 means the worker is checking whether to exit.
                        // Only the caller that moves the state from 1 to 2 starts a worker thread.
                        if (Interlocked.CompareExchange(ref prvMarkThreadState, 2, 1) == 1)
                        {
                            Thread markThread = new Thread(MarkCall);
                            markThread.IsBackground = true;
                            // As a background thread, the worker does not keep the process alive
                            // at shutdown.
                            markThread.Start();
                        }
                        else
                        {
                            // The CompareExchange returns the previous state, which is read as
                            // MarkFlag bits. The loop repeats while a worker is still starting
                            // (state 2) or closing (state 16), so an item queued at that moment is
                            // never left with no thread to process it.
                            flag = (MarkFlag)Interlocked.CompareExchange(ref prvMarkThreadState, 14, 6);
                        }
                        retry = (flag & MarkFlag.New) != MarkFlag.New || (flag & MarkFlag.CheckClose) == MarkFlag.CheckClose;
                    }
                    while (retry);
                }
                // The last record completes the progress immediately, even while queued marks are
                // still waiting for the worker.
                if (markData.LastTraffic == true)
                {
                    progressReport.result = Result.OK;
                }
                else
                {
                    // Already-marked records are counted here because the worker never sees them.
                    // Queued records pass false, so only the threshold is rechecked and the worker
                    // counts them later.
                    CheckProgressAndIncrement(progressReport, markData.Marked);
                }
            }
        }

        /// <summary>
        /// Returns false only for a null report. Otherwise it increments Counter when asked and
        /// then compares the value from Proscess with 98.
        /// </summary>
        private bool CheckProgressAndIncrement(IProgressReport pr, bool IsIncrement)
        {
            if (pr != null)
            {
                if (IsIncrement)
                    pr.Counter++;
                // The download is reported as finished once progress goes above 98 percent, rather
                // than waiting for exactly 100.
                if (pr.Proscess() > 98f)
                {
                    pr.result = Result.OK;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Worker loop that marks queued records on the terminal one at a time by UNIC and advances
        /// progress for offline records. It ends when the exit handshake finds the queue empty.
        /// </summary>
        private void MarkCall()
        {
            SendMessage($"Start Thread Pool Mark {DateTime.Now} ThreadID:{Thread.CurrentThread.ManagedThreadId}", MessageType.Trace);
            // Moves the state from requested (2) to running (6). If the state is no longer 2, it
            // is left unchanged.
            Interlocked.CompareExchange(ref prvMarkThreadState, 6, 2);
            MarkData mark;
            bool running = true;
            // The queue is checked before the first dequeue because MarkTraffic enqueues before it
            // starts the thread. An empty queue here ends the thread without changing the state.
            if (!prvMarks.IsEmpty)
            {
                prvMarks.TryDequeue(out mark);
                do
                {
                    SendMessage($"Mark Traffic Record UNIC:{mark.UNIC}", MessageType.Trace);
                    // The UNIC is sent as a ten-digit zero-padded string, for example 42 becomes
                    // "0000000042".
                    VelteVia.CUDP.ResultCode res = SyrilinSDK.MarkRecordByUNIC(mark.UNIC.Value.ToString("0000000000"), prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry);
                    // A failed mark is only logged; the record is neither retried nor requeued.
                    SendMessage($"UNIC:{mark.UNIC} result:{res}", MessageType.Trace);
                    // Live punches do not count toward a batch download's progress, so only
                    // offline marks advance the counter.
                    if (!mark.IsOnline)
                    {
                        CheckProgressAndIncrement(mark.Progress, true);
                    }
                    if (mark.LastTraffic == true && mark.Progress != null)
                    {
                        mark.Progress.result = Result.OK;
                    }
                    if (!prvMarks.IsEmpty)
                    {
                        prvMarks.TryDequeue(out mark);
                    }
                    else
                    {
                        // The exit handshake marks the state as 16 and then checks the queue
                        // again. If a producer enqueued an item in the meantime, the previous
                        // state is restored and the loop continues instead of returning to idle
                        // (1).
                        int state = prvMarkThreadState;
                        Interlocked.CompareExchange(ref prvMarkThreadState, 16, state);
                        if (prvMarks.IsEmpty)
                        {
                            Interlocked.CompareExchange(ref prvMarkThreadState, 1, 16);
                            running = false;
                        }
                        else
                        {
                            Interlocked.CompareExchange(ref prvMarkThreadState, state, 16);
                        }
                    }
                }
                while (running);
                // After the loop, one more threshold check runs on the last record's progress,
                // without incrementing.
                CheckProgressAndIncrement(mark.Progress, false);
                SendMessage($"End Thread Pool Mark {DateTime.Now} ThreadID:{Thread.CurrentThread.ManagedThreadId}", MessageType.Trace);
            }
        }

        /// <summary>
        /// Passed to the command object as its connection callback, and it takes no action.
        /// </summary>
        private void ConnectionEventSyrilin(string IP)
        {
        }

        #region state

        /// <summary>
        /// Turns one live punch into a traffic event with no announced total. A line that fails to
        /// parse is logged and dropped.
        /// </summary>
        private void OnLiveTrafficLog(string traffic, string deviceIP)
        {
            SendMessage($"Live Traffic start:{DateTime.Now.ToString()}", MessageType.Trace);
            try
            {
                Traffic ss;
                MarkData mark;
                ss = GetTraffic(traffic, out mark);
                // IsOnline keeps this record from advancing batch progress when MarkCall later
                // marks it.
                mark.IsOnline = true;
                OnTrafficReceived(new TrafficAvailableEventArgs(this, default(uint?), 1, ss.TrafficDate, ss.EmployeeCode, ss.TrafficType, 0, null, ss.IdentificationType, true, true, mark, false));
            }
            catch (Exception es)
            {
                SendMessage($"Live Traffic IP:{deviceIP}:Trafic:{traffic} Exception:{es.Message} InnerException:{es.InnerException?.Message}", MessageType.Trace);
            }
        }
        /// <summary>
        /// Answers the terminal's server-mode requests: admin mode change, card and fingerprint
        /// identification or verification, password verification and personnel ID checks. Each case
        /// asks the console through an event, fills a clsUserInfo from the answer and sends the
        /// result back. Commands without a case, and requests whose handling throws, get no reply.
        /// </summary>
        private void OnServerModeDevice(byte[] data, VelteVia.CUDP.ServerModeDataType dataType, ulong? personelCode, VelteVia.CUDP.ServerModeCommand command, string IP)
        {
            try
            {
                // A callback whose IP does not equal this device's trimmed address is ignored.
                if (IP == prvIPDevice)
                {
                    switch (command)
                    {
                        case VelteVia.CUDP.ServerModeCommand.ChangeModeByAdmin:
                            clsUserInfo adminChanger = new clsUserInfo();


                            DeviceAdminRequestEventArgs hasAdminRp = new DeviceAdminRequestEventArgs();
                            // The handler fills HasAdmin, and the empty clsUserInfo is sent back
                            // as is.
                            OnAdminRequest(hasAdminRp);

                            // The change is allowed only when the console reports that it has no
                            // admin, so the result sent is the inverse of HasAdmin.
                            SyrilinSDK.ServerModeSendResultToDevice(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, command, !hasAdminRp.HasAdmin, adminChanger, false);
                            break;
                        case VelteVia.CUDP.ServerModeCommand.CardIdentification:
                            clsUserInfo user = new clsUserInfo();
                            byte[] cardnumb = new byte[8];
                            // The card bytes are right-aligned in an 8-byte buffer and then
                            // reversed for BitConverter. This reads them as a big-endian number:
                            // bytes 01 02 become 258.
                            data.CopyTo(cardnumb, 8 - data.Length >= 0 ? 8 - data.Length : 0);

                            // Worked example: three bytes 01 02 03 land at offset 5. Reversing
                            // them gives the order BitConverter reads on a little-endian machine,
                            // and the value 66051 reaches the console as the text "66051" in
                            // bytes. More than eight bytes makes CopyTo throw, and then no reply
                            // is sent.
                            IdentificationRequestEventArgs IdentificationRequest = new IdentificationRequestEventArgs(Encoding.Default.GetBytes(BitConverter.ToInt64(cardnumb.Reverse().ToArray(), 0).ToString()), DeviceIdentificationType.Card);


                            OnIdentificationRequest(IdentificationRequest);
                            // PersonnelID is set even when the code is 0, and the reply then
                            // reports no match.
                            user.PersonnelID = IdentificationRequest.EmployeeCode;

                            // An employee code of 0 from the identification handler means no
                            // match.
                            bool res = IdentificationRequest.EmployeeCode != 0;
                            if (res)
                            {
                                UserAuthenticationRequestEventArgs userRp = new UserAuthenticationRequestEventArgs(user.PersonnelID);
                                OnUserAuthenticationRequest(userRp);
                                user.IsAdmin = userRp.IsAdmin;
                                user.Name = userRp.FullName;
                                // Here the unknown-mode flag from the conversion becomes InActive
                                // in the reply, so a console mode without a mapping is sent as
                                // inactive. SetEmployee, by contrast, overwrites that flag.
                                user.AuthenticationMode = ConvertIdentificationMode(userRp.IdentificationMode, DeviceIdentificationType.Card, out user.InActive);
                            }
                            SyrilinSDK.ServerModeSendResultToDevice(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, command, res, user, false);
                            break;
                        case VelteVia.CUDP.ServerModeCommand.CardVerification:
                            user = new clsUserInfo();
                            byte[] cardnumbVer = new byte[8];
                            // Verification copies the bytes from offset 0 with no right-alignment,
                            // so a short array is read differently than in CardIdentification.
                            data.CopyTo(cardnumbVer, 0);
                            // personelCode.Value throws when the terminal gave no personnel code.
                            // The outer catch logs it, and no reply is sent.
                            VerifyRequestEventArgs VerifyRequest = new VerifyRequestEventArgs(Encoding.Default.GetBytes(BitConverter.ToInt64(cardnumbVer.Reverse().ToArray(), 0).ToString()), DeviceIdentificationType.Card, (long)personelCode.Value);


                            OnVerifyRequest(VerifyRequest);

                            user.PersonnelID = VerifyRequest.EmployeeCode;
                            res = VerifyRequest.IsIdentify;
                            if (res)
                            {
                                UserAuthenticationRequestEventArgs userRp = new UserAuthenticationRequestEventArgs(user.PersonnelID);
                                OnUserAuthenticationRequest(userRp);
                                user.IsAdmin = userRp.IsAdmin;
                                user.Name = userRp.FullName;
                                user.AuthenticationMode = ConvertIdentificationMode(userRp.IdentificationMode, DeviceIdentificationType.Card, out user.InActive);
                            }
                            SyrilinSDK.ServerModeSendResultToDevice(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, command, res, user, false);
                            break;
                        case VelteVia.CUDP.ServerModeCommand.FingerIdentification:

                            user = new clsUserInfo();
                            byte[] firstData;
                            using (UnmanegedMemoryScope scope = UnmanegedMemoryScope.Begin())
                            {
                                // The raw template is converted with an unknown finger ID and
                                // serialized with 0 as the employee code.
                                ExportData firstEx = UCBioApi.ConvertToExportData(data, TemplateFormat.ISOFull, FingerID.Unknown, scope);
                                firstData = UCBioApi.ConvertToArray(firstEx, 0);
                            }
                            IdentificationRequestEventArgs FingerIdentificationRequest = new IdentificationRequestEventArgs(firstData, DeviceIdentificationType.Fingerprint);


                            OnIdentificationRequest(FingerIdentificationRequest);

                            user.PersonnelID = FingerIdentificationRequest.EmployeeCode;
                            res = FingerIdentificationRequest.EmployeeCode != 0;
                            if (res)
                            {
                                UserAuthenticationRequestEventArgs userRp = new UserAuthenticationRequestEventArgs(user.PersonnelID);
                                OnUserAuthenticationRequest(userRp);
                                user.IsAdmin = userRp.IsAdmin;
                                user.Name = userRp.FullName;
                                user.AuthenticationMode = ConvertIdentificationMode(userRp.IdentificationMode, DeviceIdentificationType.Fingerprint, out user.InActive);
                            }
                            SyrilinSDK.ServerModeSendResultToDevice(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, command, res, user, false);
                            break;
                        case VelteVia.CUDP.ServerModeCommand.FingerVerification:

                            user = new clsUserInfo();
                            byte[] secoundData;
                            using (UnmanegedMemoryScope scope = UnmanegedMemoryScope.Begin())
                            {
                                ExportData secoundEx = UCBioApi.ConvertToExportData(data, TemplateFormat.ISOFull, FingerID.Unknown, scope);
                                secoundData = UCBioApi.ConvertToArray(secoundEx, 0);
                            }

                            VerifyRequestEventArgs veriRequest = new VerifyRequestEventArgs(secoundData, DeviceIdentificationType.Fingerprint, (long)personelCode.Value);


                            OnVerifyRequest(veriRequest);

                            user.PersonnelID = veriRequest.EmployeeCode;
                            res = veriRequest.IsIdentify;
                            if (res)
                            {
                                UserAuthenticationRequestEventArgs userRp = new UserAuthenticationRequestEventArgs(user.PersonnelID);
                                OnUserAuthenticationRequest(userRp);
                                user.IsAdmin = userRp.IsAdmin;
                                user.Name = userRp.FullName;
                                user.AuthenticationMode = ConvertIdentificationMode(userRp.IdentificationMode, DeviceIdentificationType.Fingerprint, out user.InActive);
                            }
                            SyrilinSDK.ServerModeSendResultToDevice(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, command, res, user, false);
                            break;
                        case VelteVia.CUDP.ServerModeCommand.PasswordVerification:
                            string newStr = string.Empty;
                            user = new clsUserInfo();
                            // Password bytes are single digits, and 0xCF and 0xFF are filler. Each
                            // remaining byte is appended as its decimal text, so bytes 1,2,3,0xFF
                            // give "123".
                            data.Where(n => n != 0xCF && n != 0xFF).ForEach(n => newStr = newStr + n);
                            bool passwordRes = false;
                            // An empty password is never passed to the verifier; the device gets a
                            // rejection.
                            if (!string.IsNullOrEmpty(newStr))
                            {


                                VerifyRequestEventArgs passwordRequestVerify = new VerifyRequestEventArgs(Encoding.Default.GetBytes(newStr), DeviceIdentificationType.Password, (long)personelCode.Value);

                                OnVerifyRequest(passwordRequestVerify);
                                user.PersonnelID = passwordRequestVerify.EmployeeCode;
                                passwordRes = passwordRequestVerify.IsIdentify;
                                if (passwordRes)
                                {
                                    UserAuthenticationRequestEventArgs userRp = new UserAuthenticationRequestEventArgs(user.PersonnelID);
                                    OnUserAuthenticationRequest(userRp);
                                    user.IsAdmin = userRp.IsAdmin;
                                    user.Name = userRp.FullName;
                                    user.AuthenticationMode = ConvertIdentificationMode(userRp.IdentificationMode, DeviceIdentificationType.Password, out user.InActive);
                                }
                            }
                            SyrilinSDK.ServerModeSendResultToDevice(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, command, passwordRes, user, false);
                            break;
                        case VelteVia.CUDP.ServerModeCommand.PersonnelIDVerification:
                            user = new clsUserInfo();
                            // This check needs the handler to set Find and a nonzero EmployeeCode.
                            // The mode conversion is given Password as the credential type.
                            UserAuthenticationRequestEventArgs userRequest = new UserAuthenticationRequestEventArgs((long)personelCode.Value);

                            OnUserAuthenticationRequest(userRequest);

                            res = false;
                            if (userRequest.Find)
                            {
                                res = userRequest.EmployeeCode != 0;
                                user.IsAdmin = userRequest.IsAdmin;
                                user.PersonnelID = userRequest.EmployeeCode;
                                user.Name = userRequest.FullName;
                                user.AuthenticationMode = ConvertIdentificationMode(userRequest.IdentificationMode, DeviceIdentificationType.Password, out user.InActive);
                            }
                            SyrilinSDK.ServerModeSendResultToDevice(prvIPDevice, prvPortDevice, IsBlocking, prvBlockingTimeout, CountTry, command, res, user, false);
                            break;

                    }
                }
            }
            catch (Exception es)
            {
                SendMessage($"ServerMode Exception Message:{es.Message} InnerException:{es.InnerException?.Message} dataType:{dataType}", (MessageType)MessageType.Trace);

            }
        }

        /// <summary>
        /// This maps console modes to device modes. Any mode not listed sets unknow and falls back
        /// to Fingerprint; for some modes the result depends on the credential type being checked.
        /// </summary>
        private static VelteVia.CUDP.AuthenticationMode ConvertIdentificationMode(IdentificationMode dentificationMode, DeviceIdentificationType type, out bool unknow)
        {
            unknow = false;
            switch (dentificationMode)
            {
                // Each of the ten modes that GetSupportedIdentificationMode lists, plus
                // AduitCheckInWithCode, maps to a device mode that ConvertAuthenticationMode turns
                // back into the same console mode. For example, FingerprintPassword goes out as
                // PasswordFingerprint and reads back as FingerprintPassword.
                case IdentificationMode.Password:
                    return VelteVia.CUDP.AuthenticationMode.Password;
                case IdentificationMode.Card:
                    return VelteVia.CUDP.AuthenticationMode.Card;
                case IdentificationMode.Fingerprint:
                    return VelteVia.CUDP.AuthenticationMode.Fingerprint;
                case IdentificationMode.FingerprintPassword:
                    return VelteVia.CUDP.AuthenticationMode.PasswordFingerprint;
                case IdentificationMode.FingerCart:
                    return VelteVia.CUDP.AuthenticationMode.FingerPrit;
                // The remaining named modes fold onto one of those device modes, so they do not
                // survive a round trip. For example, PasswordCardFingerprint is written as
                // Password and reads back as Password.
                case IdentificationMode.PasswordCardFingerprint:
                    return VelteVia.CUDP.AuthenticationMode.Password;
                case IdentificationMode.CardFingerprint:
                    return VelteVia.CUDP.AuthenticationMode.FingerprintCard;
                case IdentificationMode.PasswordFingerprint:
                    return VelteVia.CUDP.AuthenticationMode.FingerprintPassword;
                case IdentificationMode.FingerprintCard:
                    return VelteVia.CUDP.AuthenticationMode.Password;
                case IdentificationMode.CardPassword:
                    return VelteVia.CUDP.AuthenticationMode.CardPassword;
                case IdentificationMode.CardWithoutCode:
                    return VelteVia.CUDP.AuthenticationMode.Card;
                case IdentificationMode.CardFingerprintPassword:
                    return VelteVia.CUDP.AuthenticationMode.FingerprintCardPassword;
                case IdentificationMode.PasswordCardWithCode:
                    return VelteVia.CUDP.AuthenticationMode.Card;
                case IdentificationMode.CardWithCode:
                    return VelteVia.CUDP.AuthenticationMode.Fingerprint;
                case IdentificationMode.FingerCartWithCode:
                    return VelteVia.CUDP.AuthenticationMode.Fingerprint;
                case IdentificationMode.AduitCheckIn:
                    return VelteVia.CUDP.AuthenticationMode.None;
                // For modes that depend on the credential type, SetEmployee passes Fingerprint
                // when the employee has any fingerprint, else Card for a real card number, else
                // Password. The server-mode replies pass the type that was checked.
                // CardFingerprintWithCode gives Fingerprint for a fingerprint check and
                // FingerprintCard otherwise.
                case IdentificationMode.CardFingerprintWithCode:
                    if (type == DeviceIdentificationType.Fingerprint)
                    {
                        return VelteVia.CUDP.AuthenticationMode.Fingerprint;
                    }
                    else
                    {
                        return VelteVia.CUDP.AuthenticationMode.FingerprintCard;
                    }
                case IdentificationMode.AduitCheckInWithCode:
                    return VelteVia.CUDP.AuthenticationMode.Aduit;
                case IdentificationMode.FingerprintWithCode:
                    if (type == DeviceIdentificationType.Card)
                    {
                        return VelteVia.CUDP.AuthenticationMode.Password;
                    }
                    else
                    {
                        return VelteVia.CUDP.AuthenticationMode.FingerprintCardPassword;
                    }
                case IdentificationMode.PasswordCardWithoutCode:
                case IdentificationMode.PasswordFingerprintWithCode:
                    return VelteVia.CUDP.AuthenticationMode.PasswordFingerprint;
                case IdentificationMode.CardPasswordWithCode:
                case IdentificationMode.FingerprintCardWithCode:
                    return VelteVia.CUDP.AuthenticationMode.FingerprintCard;
                case IdentificationMode.FingerprintPasswordWithCode:
                    return VelteVia.CUDP.AuthenticationMode.CardPassword;
                case IdentificationMode.CardFingerprintWithoutCode:
                case IdentificationMode.PasswordFingerprintWithoutCode:
                    return VelteVia.CUDP.AuthenticationMode.FingerprintCardPassword;
                case IdentificationMode.AduitCheckInWithoutCode:
                    return VelteVia.CUDP.AuthenticationMode.CardPassword;
                case IdentificationMode.CardWithCodeOrFingerprint:
                    return VelteVia.CUDP.AuthenticationMode.FingerPrit;
                case IdentificationMode.PasswordOrFingerCart:
                case IdentificationMode.FingerprintOrPassword:
                    return VelteVia.CUDP.AuthenticationMode.FingerprintPassword;
                case IdentificationMode.CardOrFingerprintWithCode:
                    return VelteVia.CUDP.AuthenticationMode.FingerPrit;
                case IdentificationMode.PasswordOrCardWithCode:
                    return VelteVia.CUDP.AuthenticationMode.None;
                case IdentificationMode.FingerprintOrCardWithCode:
                    return VelteVia.CUDP.AuthenticationMode.Aduit;
                case IdentificationMode.PasswordOrFingerprintWithCode:
                    if (type == DeviceIdentificationType.Card)
                    {
                        return VelteVia.CUDP.AuthenticationMode.Password;
                    }
                    else
                    {
                        return VelteVia.CUDP.AuthenticationMode.CardPassword;
                    }
                case IdentificationMode.CardWithCodeOrPassword:
                    if (type == DeviceIdentificationType.Fingerprint)
                    {
                        return VelteVia.CUDP.AuthenticationMode.FingerprintPassword;
                    }
                    else
                    {
                        return VelteVia.CUDP.AuthenticationMode.FingerprintCard;
                    }
                case IdentificationMode.FingerprintOrCardWithoutCode:
                    return VelteVia.CUDP.AuthenticationMode.FingerprintCard;
                case IdentificationMode.CardOrFingerprint:
                    if (type == DeviceIdentificationType.Fingerprint)
                    {
                        return VelteVia.CUDP.AuthenticationMode.FingerprintCardPassword;
                    }
                    else
                    {
                        return VelteVia.CUDP.AuthenticationMode.FingerprintCard;
                    }
                case IdentificationMode.PasswordOrFingerCartWithCode:
                    if (type == DeviceIdentificationType.Fingerprint)
                    {
                        return VelteVia.CUDP.AuthenticationMode.Fingerprint;
                    }
                    else
                    {
                        return VelteVia.CUDP.AuthenticationMode.FingerprintCard;
                    }
                default:
                    // SetEmployee overwrites this flag with the employee's Inclusive value, while
                    // the server-mode replies send it as InActive.
                    unknow = true;
                    return VelteVia.CUDP.AuthenticationMode.Fingerprint;
            }
        }
        /// <summary>
        /// This is the reverse mapping used when reading users. Device modes not listed become
        /// None.
        /// </summary>
        private static IdentificationMode ConvertAuthenticationMode(VelteVia.CUDP.AuthenticationMode mode)
        {
            // FingerprintPassword and PasswordFingerprint are swapped on the way back, matching
            // the swap in ConvertIdentificationMode, so those two modes round-trip.
            switch (mode)
            {
                case VelteVia.CUDP.AuthenticationMode.None:
                    return IdentificationMode.AduitCheckIn;
                case VelteVia.CUDP.AuthenticationMode.Fingerprint:
                    return IdentificationMode.Fingerprint;
                case VelteVia.CUDP.AuthenticationMode.Card:
                    return IdentificationMode.Card;
                case VelteVia.CUDP.AuthenticationMode.CardPassword:
                    return IdentificationMode.CardPassword;
                case VelteVia.CUDP.AuthenticationMode.FingerprintCardPassword:
                    return IdentificationMode.CardFingerprintPassword;
                case VelteVia.CUDP.AuthenticationMode.Password:
                    return IdentificationMode.Password;
                case VelteVia.CUDP.AuthenticationMode.FingerPrit:
                    return IdentificationMode.FingerCart;
                case VelteVia.CUDP.AuthenticationMode.FingerprintPassword:
                    return IdentificationMode.PasswordFingerprint;
                case VelteVia.CUDP.AuthenticationMode.PasswordFingerprint:
                    return IdentificationMode.FingerprintPassword;
                case VelteVia.CUDP.AuthenticationMode.FingerprintCard:
                    return IdentificationMode.CardFingerprint;
                case VelteVia.CUDP.AuthenticationMode.Aduit:
                    return IdentificationMode.AduitCheckInWithCode;
                default:
                    return IdentificationMode.None;
            }
        }


        /// <summary>
        /// Both area-full codes map to FullSpace, and any code not listed becomes Fail. Every
        /// outcome is logged with the device IP.
        /// </summary>
        private Result ConvertResult(VelteVia.CUDP.ResultCode resCall, string n)
        {
            // n is the caller's label for the log line. Every outcome, including success, is
            // logged at Trace level.
            if (resCall == VelteVia.CUDP.ResultCode.Success)
            {
                SendMessage($"{n} Success IP:{prvIPDevice} Success", (MessageType)MessageType.Trace);
                return Result.OK;
            }
            else if (resCall == VelteVia.CUDP.ResultCode.Timeout)
            {
                SendMessage($"{n} fail IP:{prvIPDevice} Timeout", (MessageType)MessageType.Trace);
                return Result.Timeout;
            }
            else if (resCall == VelteVia.CUDP.ResultCode.AlreadyExist)
            {
                SendMessage($"{n} fail IP:{prvIPDevice}Duplicated", (MessageType)MessageType.Trace);
                return Result.Duplicate;
            }
            else if (resCall == VelteVia.CUDP.ResultCode.FingerprintAreaFull)
            {
                SendMessage($"{n} fail IP:{prvIPDevice} Fingerprint Full", (MessageType)MessageType.Trace);
                return Result.FullSpace;
            }
            else if (resCall == VelteVia.CUDP.ResultCode.FlashAreaFull)
            {
                SendMessage($"{n} fail IP:{prvIPDevice} Flash Full", (MessageType)MessageType.Trace);
                return Result.FullSpace;
            }
            else
            {
                SendMessage($"{n} fail IP:{prvIPDevice} {resCall}", (MessageType)MessageType.Trace);
                return Result.Fail;
            }
        }
        #endregion
    }

}
