/*
 * Connects Suprema fingerprint terminals to the device-console plugin model through one static
 * listener that all instances share. Connect registers an instance in a static dictionary keyed by
 * its configured IP address. OnDeviceAction matches each listener event to an instance by the
 * terminal's reported address. It passes the event to that instance's private Accept, Connect or
 * Disconnect, which store the Device, set ConnectionState and attach the live-log handler. Public
 * operations call the stored Device only while Connected and report exceptions through SendMessage
 * and Result.Fail. Live authentication events and logs pulled by GetTraffics are both raised
 * through OnTrafficReceived.
 */
using Solmevel;
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.Utility.Fingerprint.Suprema;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using ConnectionState = Solmevel.PlugInManagement.ConnectionState;
using System.Linq;
using DeviceInfo = Minolin.DeviceConsole.Service.PlugIn.DeviceInfo;

namespace Minolin.DeviceConsole.PlugIn.Suprema
{
    /// <summary>
    /// Each attribute pairs a numeric category id and label with the one identification type that
    /// category covers.
    /// </summary>
    [Category(0, "Password", new DeviceIdentificationType[] { DeviceIdentificationType.Password })]
    [Category(1, "Card", new DeviceIdentificationType[] { DeviceIdentificationType.Card })]
    [Category(8, "SupremaCompatible", new DeviceIdentificationType[] { DeviceIdentificationType.SupremaCompatible })]
    public abstract class Suprema : ServerDevicePlugIn
    {
        // One listener shared by every instance, created once in the static constructor. Each
        // instance's Connect asks it to start a server on that instance's port, and its device
        // events come back to instances through OnDeviceAction.
        internal static Utility.Fingerprint.Suprema.Suprema SupremaListener;
        // Terminal handle used by every device operation. It stays null until a Connect or
        // Authorize event reaches this instance, and the private Disconnect leaves it set, so
        // operations rely on the ConnectionState check rather than on a null test.
        protected Device prtDevice = null;
        // Lets the static OnDeviceAction find the plugin instance for a terminal. The key is the
        // KeyIP value computed in Connect, and the public Disconnect removes the entry.
        private static ConcurrentDictionary<UInt32, Suprema> AllSupremaDevices = new ConcurrentDictionary<UInt32, Suprema>();
        protected IPv4 prtIPAddress;
        // Registry key for this instance; it stays zero until Connect runs.
        UInt32 KeyIP;
        // Listening port read in Connect; together with prtIPAddress it forms UniqueKey.
        UInt16 prvPort;

        // Maps the model code in the terminal's device info to a model name, which GetDeviceInfo
        // copies into DeviceInfo.Version.
        private static Dictionary<UInt16, string> DeviceTypes;

        // Runs once before any instance is used, so the listener and its event subscription exist
        // before any Connect call starts a server.
        static Suprema()
        {
            SupremaListener = new Utility.Fingerprint.Suprema.Suprema();
            // The handler is attached here and never detached in this class, so every listener
            // event, whatever the port, goes through OnDeviceAction.
            SupremaListener.OnDeviceAction += OnDeviceAction;

            DeviceTypes = new Dictionary<UInt16, string>();
            DeviceTypes.Add(1, "BioEntry Plus");
            DeviceTypes.Add(2, "BioEntry W");
            DeviceTypes.Add(3, "BioLite Net");
            DeviceTypes.Add(4, "Xpass");
            DeviceTypes.Add(5, "Xpass S2");
            DeviceTypes.Add(6, "Secure IO 2");
            DeviceTypes.Add(7, "DM-20");
            DeviceTypes.Add(8, "BioStation 2");
            DeviceTypes.Add(9, "BioStation A2");
            DeviceTypes.Add(10, "FaceStation 2");
            DeviceTypes.Add(11, "IO Device");
            DeviceTypes.Add(12, "BioStation L2");
            DeviceTypes.Add(13, "BioEntry W2");
            DeviceTypes.Add(14, "CoreStation");
            DeviceTypes.Add(15, "Output Module");
            DeviceTypes.Add(16, "Input Module");
            DeviceTypes.Add(17, "BioEntry P2");
            DeviceTypes.Add(18, "BioLite N2");
        }
        // Static handler for all listener events. The instance is found by the terminal's reported
        // IPi value, so that value has to equal the KeyIP an instance stored in Connect. The
        // listener's Connect event maps to the instance's Accept, Authorize maps to its Connect,
        // and Disconnect maps to its Disconnect. Events lacking Info or Device are ignored.
        private static void OnDeviceAction(object sender, DeviceActionArgs e)
        {
            switch (e.Action)
            {
                // Accept events are ignored; the instance takes the Device on the Connect event
                // below.
                case DeviceAction.Accept: //Accept
                    break;
                case DeviceAction.Connect:

                    if (e.Info != null && e.Device != null)
                    {
                        // A terminal whose address no instance has registered is turned away by
                        // disconnecting it, both here and on Authorize.
                        if (AllSupremaDevices.ContainsKey(e.Info.Value.IPi))
                        {
                            AllSupremaDevices[e.Info.Value.IPi].Accept(e.Device, e.Info);
                        }
                        else
                        {
                            e.Device.Disconnect();
                        }

                    }
                    break;
                case DeviceAction.Authorize:
                    if (e.Info != null && e.Device != null)
                    {
                        if (AllSupremaDevices.ContainsKey(e.Info.Value.IPi))
                        {
                            // Authorize is the event that moves the instance to
                            // ConnectionState.Connected and starts delivery of live logs.
                            AllSupremaDevices[e.Info.Value.IPi].Connect(e.Device, e.Info);
                        }
                        else
                        {
                            e.Device.Disconnect();
                        }
                    }
                    break;
                case DeviceAction.Disconnect:
                    if (e.Info != null && e.Device != null)
                    {
                        // Disconnects from unregistered addresses need no cleanup and are dropped.
                        if (AllSupremaDevices.ContainsKey(e.Info.Value.IPi))
                        {
                            AllSupremaDevices[e.Info.Value.IPi].Disconnect(e.Device, e.Info);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        ///  version of current plugin
        /// </summary>
        public override Version Version
        {
            get
            {
                return new Version(1, 0, 0, 0);
            }
        }

        /// <summary>
        /// returns hash unique for current devie instanse currently this field is IPAddress:Port 
        /// </summary>
        public override string UniqueKey
        {
            // Built from fields set in Connect, so before the first Connect the null address
            // interpolates as empty and the key reads as a colon followed by 0.
            get { return $"{prtIPAddress}:{prvPort}"; }
        }

        /// <summary>
        /// This functiion will call before start get any action since coming traffic. if plugin used in some way like spi to get exclusive permission to
        /// start comminiction with terminal they can do this procedure here
        /// </summary>
        /// <returns>Indicates inner processing has succcessed or not</returns>
        public override Result BeginOperation()
        {
            // Returns success without contacting the terminal; EndOperation does the same.
            return Result.SuccessEnd;
        }

        public override Result CheckAndReconnect()
        {
            // Reports success without acting. Connection state changes come only from listener
            // events handled in OnDeviceAction.
            return Result.SuccessEnd;
        }

        /// <summary>
        /// This function will call at start suituateion to after detect newly plugin version   
        /// </summary>
        /// <param name="parameterValues">list of current parameter value stored in database</param>
        /// <param name="checkResults">result of chekcing</param>
        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            // Compares this instance's configured address and port with every stored row. Each
            // row's IPAddress and Port are parsed from strings, so a malformed value throws out of
            // the method instead of producing a result.
            checkResults = new List<ParameterCheckResult>();
            var IPAddress2check = (IPv4)GetValue("IPAddress");
            var Port2Check = (UInt16)GetValue("Port");
            // One matching row is enough to flag both parameters. With no matching rows,
            // checkResults is returned empty.
            if (parameterValues.Rows.Cast<DataRow>().Any(n =>
            {
                var ip = IPv4.Parse((string)n["IPAddress"]);
                var port = UInt16.Parse((string)n["Port"]);
                // For a configured address A with port 1480, a row holding A and 1480 matches
                // through the first clause. Any row whose port is not 1480 matches through the
                // second clause, whatever its address.
                return ((ip == IPAddress2check) && port == Port2Check) || (Port2Check != port);
            }))
            {
                checkResults.Add(new ParameterCheckResult(CheckResult.AlreadyExists, "IPAddress"));
                checkResults.Add(new ParameterCheckResult(CheckResult.AlreadyExists, "Port"));
            }
        }

        /// <summary>
        /// Clear all traffics log
        /// </summary>
        /// <returns>Indicates inner processing has succcessed or not</returns>
        public override Result ClearTraffics()
        {
            return Result.NotSupported;
        }

        /// <summary>
        /// start listening on configured port and register device to accept its connection
        /// </summary>
        public override void Connect()
        {
            // Parameters are read at connect time, so a changed IPAddress or Port takes effect on
            // the next Connect.
            prtIPAddress = (IPv4)GetValue("IPAddress");
            prvPort = (UInt16)GetValue("Port");
            // The shared listener is started before this instance is registered. A terminal event
            // arriving before TryAdd finds no entry and is disconnected by OnDeviceAction.
            SupremaListener.StartServer(prvPort);

            // The key is the configured address's byte-reversed binary form converted to an
            // integer. This is the value OnDeviceAction compares with the terminal's reported IPi;
            // if the two differ, every event for this terminal is refused.
            KeyIP = new IPv4(prtIPAddress.BinaryReverse, false).ToUInt32();


            // TryAdd keeps an existing entry, so when two instances share an address only the one
            // registered first receives that terminal's events.
            AllSupremaDevices.TryAdd(KeyIP, this);
            // The state is Listening, not Connected: device operations stay unavailable until an
            // Authorize event runs the private Connect.
            OnConnectionState(ConnectionState.Listening);
        }
        /// <summary>
        /// This function try to convert traffic log into list of traffic log class  
        /// </summary>
        /// <param name="treafficData">[in] File traffic log base on plugin Format</param>
        /// <param name="traffics">[out] list of traffic log class</param>
        /// <returns> Indicates inner processing has succcessed or not</returns>
        public override Result ConvertFileTraffic(byte[] treafficData, out List<TrafficLog> traffics)
        {
            traffics = new List<TrafficLog>();
            return Result.NotSupported;
        }

        /// <summary>
        /// Delete employee from device/predefined data base 
        /// </summary>
        /// <param name="employeeCode">[in] code of employee or  null for all employees</param>
        /// <returns>Indicates inner processing has succcessed or not</returns>
        public override Result DeleteEmployee(long? employeeCode)
        {
            // The terminal operations below share this shape: they act only while Connected, turn
            // exceptions into an error message and Fail, and otherwise return DeviceNotConnected.
            if (ConnectionState == ConnectionState.Connected)
            {
                try
                {

                    // A null code removes every user on the terminal, not a single one.
                    if (employeeCode != null)
                    {
                        prtDevice.RemoveUsers(new long[] { employeeCode.Value });
                    }
                    else
                    {
                        prtDevice.RemoveAllUsers();
                    }

                    return Result.SuccessEnd;
                }
                catch (Exception ex)
                {
                    SendMessage($"DeleteEmployee - {ex.Message}", MessageType.Error);
                    return Result.Fail;
                }
            }
            return Result.DeviceNotConnected;
        }
        // Removes the listed users in one RemoveUsers call.
        public override Result DeleteEmployee(List<long> employeeCodes)
        {
            if (ConnectionState == ConnectionState.Connected)
            {
                try
                {

                    // A null list also clears every user, while an empty list is passed on to
                    // RemoveUsers as an empty array.
                    if (employeeCodes != null)
                    {
                        prtDevice.RemoveUsers(employeeCodes.ToArray());
                    }
                    else
                    {
                        prtDevice.RemoveAllUsers();
                    }

                    return Result.SuccessEnd;
                }
                catch (Exception ex)
                {
                    SendMessage($"DeleteEmployee - {ex.Message}", MessageType.Error);
                    return Result.Fail;
                }
            }
            return Result.DeviceNotConnected;
        }

        /// <summary>
        /// try to disconnect active connection. 
        /// </summary>
        public override void Disconnect()
        {
            // Only an instance that is still registered is torn down, so a repeated call does
            // nothing. ConnectionState is not changed here; it changes only when the listener
            // raises its own Disconnect event.
            if (AllSupremaDevices.ContainsKey(KeyIP))
            {
                if (prtDevice != null)
                {
                    // Detaching the handler before removal stops further live logs from reaching
                    // OnTrafficReceived for this instance.
                    prtDevice.OnOnlineLog -= PrvDevice_OnOnlineLog;
                }
                Suprema p;
                AllSupremaDevices.TryRemove(KeyIP, out p);
                // Errors from closing the terminal connection are swallowed, and the instance
                // stays unregistered either way.
                try
                {
                    prtDevice?.Disconnect();
                }
                catch
                {
                    ;
                }
            }
        }
        /// <summary>
        /// display given message on terminal 
        /// </summary>
        /// <param name="message">[in] given message</param>
        /// <returns>Indicates inner processing has succcessed or not</returns>
        public override Result DisplayMessage(string message)
        {
            return Result.NotSupported;
        }

        /// <summary>
        /// This function called after all terminal operation to let exclusive permission release for another acession  
        /// </summary>
        /// <returns> Indicates inner processing has succcessed or not</returns>
        public override Result EndOperation()
        {
            return Result.SuccessEnd;
        }

        /// <summary>
        /// Execute a given command on device
        /// </summary>
        /// <param name="commandName">[in] Command name can be any thing but with commandOutput propWriteBufferActiveBit can manage response according  to given format.
        /// You can consider these optional commands for future use :ResetDevice - GetFirmwareVersion - KillProcess -RunProcess</param>
        /// <param name="commandData">[in] additional data</param>
        /// <param name="commandOutput">[out]output data return from device if call not successed returned value is null</param>
        /// <returns>Indicates inner processing has succcessed or not</returns>
        public override Result ExecuteDeviceCommand(string commandName, string commandData, out string commandOutput)
        {
            commandOutput = null;
            return Result.NotSupported;
        }

        // Capture takes two calls with the same identificationInfo. While StateData is null, the
        // call scans template slot One and stores its data in StateData. Once StateData is set,
        // the next call scans slot Two and returns that second template as the IdentificationInfo.
        // Each call also returns the captured image.
        public override Result GeIdentificationFormTerminal(long employeeCode, byte fingerID, DeviceIdentificationType identificationType, ref TerminalIdentificationInfo identificationInfo)
        {
            if (ConnectionState == ConnectionState.Connected)
            {
                // Only SupremaCompatible is captured; any other type falls through and returns
                // DeviceNotConnected even on a live connection.
                if (identificationType == DeviceIdentificationType.SupremaCompatible)
                {
                    try
                    {
                        Fingerprint fp;
                        byte[] img;
                        if (identificationInfo.StateData == null)
                        {
                            fp = prtDevice.ScanFingerprint(null, FingerprintTemplateIndex.One, FingerprintQuality.QUALITY_STANDARD, FingerTemplateFormat.SUPREMA);
                            img = prtDevice.GetFingerprintImage();
                            // StateData marks the first stage as done; a caller that clears it
                            // restarts the sequence at slot One.
                            identificationInfo.StateData = fp.data;
                            identificationInfo.Image = img;
                        }
                        else
                        {
                            fp = prtDevice.ScanFingerprint(null, FingerprintTemplateIndex.Two, FingerprintQuality.QUALITY_STANDARD, FingerTemplateFormat.SUPREMA);
                            img = prtDevice.GetFingerprintImage();

                            identificationInfo.IdentificationInfo = new IdentificationInfo()
                            {
                                IdentificationData = fp.data,
                                IdentificationType = DeviceIdentificationType.SupremaCompatible
                            };
                            identificationInfo.Image = img;
                        }
                        return Result.SuccessEnd;
                    }
                    catch (Exception ex)
                    {
                        SendMessage($"GeIdentificationFormTerminal - {ex.Message}", MessageType.Error);
                        return Result.Fail;
                    }
                }
            }
            return Result.DeviceNotConnected;
        }

        /// <summary>
        /// This function will call to return supported traffic types for current device by plugin
        /// </summary>
        /// <param name="customTraffics"> [out]supported traffic types</param>
        /// <returns> Indicates inner processing has succcessed or not</returns>
        public override Result GetCustomTrafficTypes(out List<CustomTrafficType> customTraffics)
        {
            customTraffics = new List<CustomTrafficType>();
            return Result.NotSupported;
        }

        /// <summary>
        /// Detail of device
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <returns>Indicates inner processing has succcessed or not</returns>
        public override Result GetDeviceInfo(out DeviceInfo deviceInfo)
        {
            // Fills only the address, port and model name, and sets the counters to null. If the
            // terminal returns no info, the method falls through to the final DeviceNotConnected
            // result.
            if (ConnectionState == ConnectionState.Connected)
            {
                try
                {
                    deviceInfo = new DeviceInfo();
                    var sdinfo = prtDevice.GetDeviceInfo();
                    if (sdinfo != null)
                    {
                        deviceInfo.IP = sdinfo.Value.IP;
                        deviceInfo.Port = sdinfo.Value.port;
                        // An unknown model code leaves Version at its default.
                        if (DeviceTypes.ContainsKey(sdinfo.Value.Type)) { deviceInfo.Version = DeviceTypes[sdinfo.Value.Type]; }
                        deviceInfo.UserCount = null;
                        deviceInfo.TrafficCount = null;
                        deviceInfo.NewTrafficCount = null;

                        if (DeviceTypes.ContainsKey(sdinfo.Value.Type))
                            deviceInfo.Version = DeviceTypes[sdinfo.Value.Type];

                        return Result.SuccessEnd;
                    }
                }
                catch (Exception ex)
                {
                    deviceInfo = new DeviceInfo();
                    SendMessage($"GetDeviceInfo - {ex.Message}", MessageType.Error);
                    return Result.Fail;
                }
            }
            deviceInfo = new DeviceInfo();
            return Result.DeviceNotConnected;
        }

        /// <summary>
        /// Get scema of employee extra info defined by plugin/device to manage program can show terminal all property on a grid view 
        /// </summary>
        /// <param name="culture">Culture convention</param>
        /// <param name="extraProparty">output extra property schema</param>
        /// <returns>Indicates inner processing has succcessed or not</returns>
        public override Result GetEmployeeExtraPropartySchema(string culture, out SettingInfo extraProparty)
        {
            extraProparty = new SettingInfo();
            return Result.NotSupported;
        }

        /// <summary>
        /// Get all employee information 
        /// </summary>
        /// <param name="employeeCodes">[in] code of employeeList</param>
        /// <param name="employeeReadyCallback">[in] Emplyee read from terminal will send to this callback</param>
        /// <returns>Indicates inner processing has succcessed or not</returns>
        public override Result GetEmployees(List<long> employeeCodes, Func<Employee, bool> employeeReadyCallback)
        {
            // Reads full user records for the given codes. Each user holding at least one finger,
            // card or face credential is passed to the callback.
            if (ConnectionState == ConnectionState.Connected)
            {
                try
                {
                    // User records are read and converted to byte arrays while this memory scope
                    // is open; the scope is disposed once the loop ends.
                    using (var os = UnmanagedMemoryScope.Begin())
                    {
                        // A null employeeCodes list throws here and is reported as Fail.
                        var users = prtDevice.GetUserInfo(employeeCodes.ToArray(), os);
                        foreach (var prvUser in users)
                        {
                            var employee = new Employee();
                            employee.IdentificationInfos = new List<IdentificationInfo>();
                            employee.FullName = prvUser.Name ?? "";
                            employee.IdentificationType = IdentificationMode.AllDisabled;
                            // Translates the terminal's authentication mode. NoAuthentication and
                            // any mode not listed leave AllDisabled, which the credential checks
                            // below may replace.
                            switch (prvUser.Mode)
                            {
                                case AuthenticationMode.Both: employee.IdentificationType = IdentificationMode.OR; break;
                                case AuthenticationMode.Card: employee.IdentificationType = IdentificationMode.OR; break;
                                case AuthenticationMode.Fingerprint: employee.IdentificationType = IdentificationMode.OneByOne; break;
                                case AuthenticationMode.BiometricOnly: employee.IdentificationType = IdentificationMode.Both; break;
                                case AuthenticationMode.IdOnly: employee.IdentificationType = IdentificationMode.OneByOne; break;
                                case AuthenticationMode.IdAndBiometric: employee.IdentificationType = IdentificationMode.Both; break;
                                case AuthenticationMode.IdOrBiometric: employee.IdentificationType = IdentificationMode.Both; break;
                                case AuthenticationMode.AuthenticationExceptGroup: employee.IdentificationType = IdentificationMode.OR; break;
                                case AuthenticationMode.NoAuthentication: break;
                                case AuthenticationMode.QRTOnly: employee.IdentificationType = IdentificationMode.OR; break;
                                case AuthenticationMode.IdorBiometric: employee.IdentificationType = IdentificationMode.OR; break;
                            }
                            // The employee code comes from the record's UserID, the field
                            // SetEmployee writes EmployeeCode back into.
                            employee.EmployeeCode = prvUser.user.UserID;
                            var f = prvUser.GetFinger();
                            if (f != null)
                            {
                                // The first credential found, in finger, card, face order, sets
                                // the mode only when the switch left AllDisabled. For example, a
                                // NoAuthentication user holding a card and a face gets OneByOne
                                // from the card, and the face check then sees a mode already set.
                                if (employee.IdentificationType == IdentificationMode.AllDisabled) employee.IdentificationType = IdentificationMode.OR;
                                employee.IdentificationInfos.Add(new IdentificationInfo() { IdentificationType = DeviceIdentificationType.SupremaCompatible, IdentificationData = f.ToByte() });
                            }
                            var c = prvUser.GetCard();
                            if (c != null)
                            {
                                if (employee.IdentificationType == IdentificationMode.AllDisabled) employee.IdentificationType = IdentificationMode.OneByOne;
                                // Card numbers are widened to long and packed into one binary
                                // blob, the form SetEmployee unpacks with
                                // ConvertCardsFromBinaryLong.
                                employee.IdentificationInfos.Add(new IdentificationInfo() { IdentificationType = DeviceIdentificationType.Card, IdentificationData = CommonUtility.ConvertCardsToBinary(c.Select(n => (long)n).ToArray()) });
                            }
                            var face = prvUser.GetFace();
                            if (face != null)
                            {
                                if (employee.IdentificationType == IdentificationMode.AllDisabled) employee.IdentificationType = IdentificationMode.FaceOnly;
                                employee.IdentificationInfos.Add(new IdentificationInfo() { IdentificationType = DeviceIdentificationType.Face, IdentificationData = face.ToByte() });
                            }

                            // Users with no credential are skipped entirely, even when their mode
                            // is set.
                            if (employee.IdentificationInfos.Count > 0)
                            {
                                employeeReadyCallback?.Invoke(employee);
                            }

                        }
                    }

                    return Result.SuccessEnd;
                }
                catch (Exception ex)
                {
                    SendMessage($"GetEmployees - {ex.Message}", MessageType.Error);
                    return Result.Fail;
                }
            }
            return Result.DeviceNotConnected;
        }

        // Lists only user codes, each reported with AllDisabled and no name or credentials. A null
        // user list counts as success with no callbacks.
        public override Result GetEmployeeSummaryInformations(Action<Employee> employeeReadyCallback, bool moreDetail)
        {
            if (ConnectionState == ConnectionState.Connected)
            {
                try
                {
                    var users = prtDevice.GetUserList();
                    if (users != null)
                    {
                        foreach (var prvUser in users)
                        {
                            var employee = new Employee();
                            employee.EmployeeCode = prvUser;
                            employee.IdentificationType = IdentificationMode.AllDisabled;
                            employeeReadyCallback?.Invoke(employee);
                        }
                    }
                    return Result.SuccessEnd;
                }
                catch (Exception ex)
                {
                    SendMessage($"GetEmployees - {ex.Message}", MessageType.Error);
                    return Result.Fail;
                }
            }
            return Result.DeviceNotConnected;
        }
        /// <summary>
        /// get general Setting
        /// </summary>
        /// <returns>Indicates inner processing has succcessed or not</returns>
        public override Result GetGeneralSettings(out GeneralSettings setting)
        {
            if (ConnectionState == ConnectionState.Connected)
            {
                try
                {
                    setting = new GeneralSettings();
                    // The terminal clock is read once and split into its date and time-of-day
                    // parts.
                    var dt = prtDevice.GetDateTime();
                    setting.Date = dt.Date;
                    setting.Time = dt.TimeOfDay;
                    return Result.SuccessEnd;
                }
                catch (Exception ex)
                {
                    setting = null;
                    SendMessage($"GetEmployees - {ex.Message}", MessageType.Error);
                    return Result.Fail;
                }
            }
            else
            {
                // setting is null, not an empty object, on every failure path.
                setting = null;
                return Result.DeviceNotConnected;
            }
        }

        // Returns NotSupported. Stored logs are fetched through GetTraffics, and live ones arrive
        // through PrvDevice_OnOnlineLog.
        public override Result GetNewTraffics()
        {
            return Result.NotSupported;
        }

        /// <summary>
        /// Get serial of given device
        /// </summary>
        /// <param name="serial">[out] Serial of device if call not successed null will return</param>
        /// <returns>Indicates inner processing has succcessed or not</returns>
        public override Result GetSerialNumber(out string serial)
        {
            serial = null;
            return Result.NotSupported;
        }

        /// <summary>
        /// return current value of given setting.  if key not found the value will ignored in total result    
        /// </summary>
        /// <param name="settingRequest">[in]port identifiers</param>
        /// <param name="setting">[out] results. if plugin has not key defined, will ignored</param>
        /// <returns>Indicates inner processing has succcessed or not</returns>
        public override Result GetSpecialSettings(List<string> settingRequest, out Dictionary<string, string> setting)
        {
            setting = new Dictionary<string, string>();
            return Result.NotSupported;
        }

        /// <summary>
        /// Get schema information about plugin special configurationn
        /// </summary>
        /// <param name="culture">Culture information to present localized text</param>
        /// <param name="settingSchema">schema setting information</param>
        /// <returns>Indicates inner processing has succcessed or not</returns>
        public override Result GetSpecialSettingSchema(string culture, out SettingInfo settingSchema)
        {
            settingSchema = new SettingInfo();
            return Result.NotSupported;
        }

        /// <summary>
        /// Return customize identification mode supported by plugin .
        /// </summary>
        /// <param name="modes">[out] list of customize identification mode </param>
        /// <returns>Indicates inner processing has succcessed or not</returns>
        public override Result GetSupportedIdentificationMode(out List<IdentificationMode> modes)
        {
            modes = new List<IdentificationMode>();
            modes.Add(IdentificationMode.OR);
            return Result.SuccessEnd;
        }

        // SupremaCompatible is the single type listed, the same type GeIdentificationFormTerminal
        // accepts for capture.
        public override Result GetSupportedIdentificationTypes(out List<DeviceIdentificationType> types)
        {
            types = new List<DeviceIdentificationType>();
            types.Add(DeviceIdentificationType.SupremaCompatible);
            return Result.SuccessEnd;
        }
        /// <summary>
        ///return type of supported traffics
        /// </summary>
        /// <param name="types">[out]supported data type from device</param>
        /// <returns>Indicates inner processing has succcessed or not</returns>
        public override List<PlugInError> GetError(string culture)
        {
            return new List<PlugInError>();
        }

        // GetError always returns an empty list, so there is nothing to clear.
        public override void CleanError()
        {
        }

        // Matches the traffic type raised by both GetTraffics and the live-log handler.
        public override Result GetSupportedStandardTrafficTypes(out List<TrafficType> types)
        {
            types = new List<TrafficType>();
            types.Add(TrafficType.VerifyConfirmation);
            return Result.SuccessEnd;
        }

        /// <summary>
        /// Get traffic log from device
        /// </summary>
        /// <param name="from">null for first then </param>
        /// <param name="to">null for last date to start operation</param>
        /// <param name="type">log type requested</param>
        /// <returns>Indicates inner processing has succcessed or not</returns>
        public override Result GetTraffics(DateTime? from, DateTime? to, LogType? type)
        {
            if (ConnectionState == ConnectionState.Connected)
            {
                try
                {
                    // Pulls stored logs from index 0, filtered to successful user authentications
                    // between from and to; null bounds are passed to the device call unchanged.
                    var logs = prtDevice.GetDeviceFilteredLog(0, EventCode.UserAuthenticationSuccessful, from, to);
                    foreach (var tmp in logs)
                    {
                        // Each stored log becomes one VerifyConfirmation traffic carrying the
                        // log's time and user ID, raised in the order the terminal returned them.
                        var trafficEventArgs = new TrafficAvailableEventArgs(
                        this,
                        (uint)logs.Length * 2,
                        1,
                        tmp.DateTime,
                        tmp.UserID,
                        TrafficType.VerifyConfirmation,
                        0,
                        null,
                        IdentificationMode.OR,
                        true,
                        false,null,false

                        );

                        OnTrafficReceived(trafficEventArgs);
                    }
                    // When the filter returns nothing, OnTrafficReceived is called once with null
                    // instead of with any traffic.
                    if (logs.Length == 0)
                    {
                        OnTrafficReceived(null);
                    }
                    return Result.SuccessEnd;
                }
                catch (Exception ex)
                {
                    SendMessage($"GetEmployees - {ex.Message}", MessageType.Error);
                    return Result.Fail;
                }
            }
            return Result.DeviceNotConnected;
        }

        // Marks nothing on the terminal; it only sets SuccessEnd once the caller's progress
        // exceeds 98.
        public override void MarkTraffic(object mark, IProgressReport progressReport)
        {
            // With a null progressReport the comparison is against null, which is false, so
            // nothing happens.
            if (progressReport?.Proscess() > 98)
            {
                progressReport.result = Result.SuccessEnd;
            }
        }

        public override Result SendCardPattern(List<SmartCardKey> keys)
        {
            return Result.NotSupported;
        }

        /// <summary>
        /// Enroll employee to terminal or predefined data base 
        /// </summary>
        /// <param name="overwrite">[in]to overwrite or just append template on parameter</param>
        /// <param name="employee">[in]employee to enroll with all identification information</param>
        /// <returns>Indicates inner processing has succcessed or not</returns>
        public override Result SetEmployee(bool overwrite, Employee employee)
        {
            return Result.NotSupported;
        }

        // Builds one UserBlob per employee and then enrols the whole batch in a single EnrolUser
        // call with the overwrite flag. An exception on any employee stops the method before
        // anything is sent, because enrolment happens only after the loop. A null list throws at
        // employee.Count and is reported as Fail.
        public override Result SetEmployee(bool overwrite, List<Employee> employee)
        {
            if (ConnectionState == ConnectionState.Connected)
            {
                try
                {
                    var users = new UserBlob[employee.Count];
                    using (var os = UnmanagedMemoryScope.Begin())
                    {
                        int i = 0;
                        foreach (var prvUser in employee)
                        {
                            users[i] = new UserBlob();
                            // Maps the console's identification mode onto the three terminal modes
                            // used here: Fingerprint, Both or BiometricOnly. AllDisabled,
                            // BiometricOnly, FaceOnly and any mode not listed leave the blob's
                            // default Mode.
                            switch (prvUser.IdentificationType)
                            {
                                case IdentificationMode.AllDisabled:
                                    break;
                                case IdentificationMode.OneByOne:
                                    users[i].Mode = AuthenticationMode.Fingerprint;
                                    break;
                                case IdentificationMode.BiometricOnly:
                                    break;
                                case IdentificationMode.OR:
                                    users[i].Mode = AuthenticationMode.Both;
                                    break;
                                case IdentificationMode.FaceOnly:
                                    break;
                                case IdentificationMode.CardOrIdOrBiometric:
                                case IdentificationMode.IdAndCard:
                                case IdentificationMode.IdAndCardOrBiometric:
                                case IdentificationMode.IdOrBiometric:
                                    users[i].Mode = AuthenticationMode.Fingerprint;
                                    break;
                                case IdentificationMode.Both:
                                    users[i].Mode = AuthenticationMode.BiometricOnly;
                                    break;
                                case IdentificationMode.IdOnly:
                                    users[i].Mode = AuthenticationMode.Fingerprint;
                                    break;
                                case IdentificationMode.FingerFace:
                                case IdentificationMode.FingerCard:
                                case IdentificationMode.FingerFaceCard:
                                case IdentificationMode.FingerOrFaceOrCardWithPassword:
                                    users[i].Mode = AuthenticationMode.Both;
                                    break;
                                case IdentificationMode.CardOnly:
                                case IdentificationMode.Dual:
                                    users[i].Mode = AuthenticationMode.Fingerprint;
                                    break;
                                case IdentificationMode.Biometric:
                                case IdentificationMode.CardAndBiometric:
                                    users[i].Mode = AuthenticationMode.BiometricOnly;
                                    break;
                                case IdentificationMode.Confirmation:
                                case IdentificationMode.ExtractAttendancePosition:
                                case IdentificationMode.ExtractTimecard:
                                case IdentificationMode.ExtractTimecardExcesspersonnelAuthority:
                                case IdentificationMode.ExtractTimecardOrFingerprint:
                                    users[i].Mode = AuthenticationMode.Fingerprint;
                                    break;
                                case IdentificationMode.ThreeLevel:
                                case IdentificationMode.ThreeLevelOrBiometric:
                                case IdentificationMode.OneByOneWithCardOnOff:
                                case IdentificationMode.OneByOneWithCardOnOffOrBiometric:
                                    users[i].Mode = AuthenticationMode.Both;
                                    break;
                                case IdentificationMode.CardOrBiometric:
                                case IdentificationMode.FaceOrBiometric:
                                    users[i].Mode = AuthenticationMode.BiometricOnly;
                                    break;
                                case IdentificationMode.FaceAndCard:
                                case IdentificationMode.FaceOrCard:
                                    users[i].Mode = AuthenticationMode.Fingerprint;
                                    break;
                                case IdentificationMode.ThreeLevelExcept1NToNAuthentication:
                                    users[i].Mode = AuthenticationMode.BiometricOnly;
                                    break;
                                case IdentificationMode.Free:
                                    users[i].Mode = AuthenticationMode.BiometricOnly;
                                    break;
                                case IdentificationMode.QROnly:
                                    users[i].Mode = AuthenticationMode.BiometricOnly;
                                    break;
                                case IdentificationMode.PasswordOnly:
                                    users[i].Mode = AuthenticationMode.Fingerprint;
                                    break;
                                case IdentificationMode.FingerPassword:
                                    users[i].Mode = AuthenticationMode.Both;
                                    break;
                                case IdentificationMode.FacePassword:
                                    users[i].Mode = AuthenticationMode.Fingerprint;
                                    break;
                            }
                            users[i].Name = prvUser.FullName;
                            users[i].user.UserID = prvUser.EmployeeCode;
                            // Only the first info of each type is sent; further Card,
                            // SupremaCompatible or Face entries on the same employee are ignored.
                            var tmp = prvUser.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.Card);
                            if (tmp != null)
                            {
                                // Card data is unpacked from the binary blob into longs, and each
                                // value is cast through UInt64 to Card, reversing the packing done
                                // in GetEmployees.
                                users[i].SetCard(CommonUtility.ConvertCardsFromBinaryLong(tmp.IdentificationData).Select(n => (Card)(UInt64)n).ToArray(), os);
                            }
                            var fp = prvUser.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.SupremaCompatible);
                            if (fp != null)
                            {
                                // Fingerprint and face blobs are attached within the same memory
                                // scope as the cards.
                                users[i].SetFinger(fp.IdentificationData.ToFingerprints(), os);
                            }
                            var face = prvUser.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.Face);
                            if (face != null)
                            {
                                users[i].SetFace(face.IdentificationData.ToFaces(), os);
                            }
                            i++;
                        }
                        // The memory scope given to SetCard, SetFinger and SetFace is still open
                        // while EnrolUser runs and closes only after it returns.
                        prtDevice.EnrolUser(users, overwrite);
                    }
                    return Result.SuccessEnd;
                }
                catch (Exception ex)
                {
                    SendMessage($"GetEmployees - {ex.Message}", MessageType.Error);
                    return Result.Fail;
                }
            }
            return Result.DeviceNotConnected;
        }
        /// <summary>
        /// set general Setting
        /// </summary>
        /// <returns>Indicates inner processing has succcessed or not</returns>
        public override Result SetGeneralSetting(GeneralSettings setting)
        {
            if (ConnectionState == ConnectionState.Connected)
            {
                try
                {
                    // With both parts given, the result is the date's midnight plus the time's
                    // total seconds; a Time of 08:30:15 adds 30615 seconds. A Time longer than a
                    // day rolls forward, so 25:00:00 lands at 01:00 on the following day.
                    if (setting.Time != null && setting.Date != null)
                    {
                        var dt = setting.Date.Value.Date;
                        dt = dt.AddSeconds(setting.Time.Value.TotalSeconds);
                        prtDevice.SetDateTime(dt);
                    }
                    else if (setting.Date != null)
                    {
                        // With only a date given, the terminal's current time of day is read back
                        // and kept.
                        var ldt = prtDevice.GetDateTime();
                        var dt = setting.Date.Value.Date;
                        dt = dt.AddSeconds(ldt.TimeOfDay.TotalSeconds);
                        prtDevice.SetDateTime(dt);
                    }
                    else if (setting.Time != null)
                    {
                        // With only a time given, the terminal's current date is kept. With
                        // neither set, nothing is written and the call still reports success.
                        var ldt = prtDevice.GetDateTime();
                        var dt = ldt.Date;
                        dt = dt.AddSeconds(setting.Time.Value.TotalSeconds);
                        prtDevice.SetDateTime(dt);
                    }

                    return Result.SuccessEnd;
                }
                catch (Exception ex)
                {
                    SendMessage($"GetEmployees - {ex.Message}", MessageType.Error);
                    return Result.Fail;
                }
            }
            return Result.DeviceNotConnected;
        }

        /// <summary>
        /// set special Setting
        /// </summary>
        /// <param name="setting">[in]key value pair for special seeting</param>
        /// <returns>Indicates inner processing has succcessed or not</returns>
        public override Result SetSpecialSetting(Dictionary<string, string> setting)
        {
            return Result.NotSupported;
        }

        /// <summary>
        /// Set terminal timezone if plugin can 
        /// </summary>
        /// <param name="timeZone">[in] curren time zone</param>
        /// <returns>Indicates inner processing has succcessed or not</returns>
        public override Result SetTimeZone(TimeZoneInfo timeZone)
        {

            return Result.NotSupported;
        }

        public override Result UpdateDevice(string fileName, Action<double> progress)
        {
            return Result.NotSupported;
        }

        // Live-log handler attached by the private Connect. Only events whose code equals
        // UNIUserAuthenticationSuccessful become traffic, and every other code is dropped. This is
        // a different EventCode member from the one GetTraffics filters on. The traffic carries
        // the event's time and user ID as VerifyConfirmation with OR mode.
        private void PrvDevice_OnOnlineLog(object sender, EventLogArg e)
        {
            if (e.Code == (ushort)EventCode.UNIUserAuthenticationSuccessful)
            {
                var trafficEventArgs = new TrafficAvailableEventArgs(
                this,
                null,
                null,
                e.Time,
                e.UserID,
                TrafficType.VerifyConfirmation,
                0,
                null,
                IdentificationMode.OR,
                true,
                true,
                        null,
                        false
                    );

                OnTrafficReceived(trafficEventArgs);
            }
        }


        // Runs on the listener's Connect event. It replaces any stored device with the new one and
        // calls its Connect; ConnectionState stays unchanged until the Authorize event.
        private void Accept(Device device, Utility.Fingerprint.Suprema.DeviceInfo? info)
        {
            prtDevice = device;
            prtDevice.Connect();
        }
        // Runs on Authorize and sets the state to Connected before attaching the handler. The
        // incoming device is used only when Accept stored none; otherwise the stored one keeps
        // receiving calls.
        private void Connect(Device device, Utility.Fingerprint.Suprema.DeviceInfo? info)
        {
            OnConnectionState(ConnectionState.Connected);
            if (prtDevice == null)
            {
                prtDevice = device;
            }
            if (prtDevice != null)
            {
                // Live logs start only after authorization; both the public and the private
                // Disconnect detach this handler.
                prtDevice.OnOnlineLog += PrvDevice_OnOnlineLog;
            }
        }
        // Runs on the listener's Disconnect event. Only the state and the live-log subscription
        // change: the instance stays registered and keeps prtDevice, so it still receives later
        // events from the same address.
        private void Disconnect(Device device, Utility.Fingerprint.Suprema.DeviceInfo? info)
        {
            OnConnectionState(ConnectionState.Disconnected);
            if (prtDevice != null)
            {
                prtDevice.OnOnlineLog -= PrvDevice_OnOnlineLog;
            }
        }
    }
}
