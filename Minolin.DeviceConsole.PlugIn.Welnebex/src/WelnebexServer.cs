/*
 * Connects terminals to the DevicePlugIn contract through one shared SDKWelnebex listener. The
 * plug-in reads and writes employees with their password, card, face and finger data, pulls
 * traffic logs and sets the terminal clock. Connect starts the static listener once and registers
 * the instance by serial in the static prvDevices map. Listener callbacks use that map to find the
 * owning instance and attach its IDevice and handlers. GetEmployeeSummaryInformations fills
 * prvEmployeeBuffer, which GetEmployees reads, so summaries must be fetched before details can be
 * returned. Finger and face data travel as blobs holding an Int32 count followed by
 * length-prefixed records.
 */
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.Sdk.Welnebex;
using Solmevel.PlugInManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Collections.Concurrent;
using static Minolin.DeviceConsole.Service.PlugIn.CommonUtility;
using Minolin.Sdk.Welnebex.Structure;
using IdentificationMode = Minolin.DeviceConsole.Service.PlugIn.IdentificationMode;
using SettingInfo = Minolin.Sdk.Welnebex.SettingInfo;

namespace Minolin.DeviceConsole.PlugIn.Welnebex
{
    /// <summary>
    /// Plug-in for one time-clock terminal, identified by Serial, which reaches the shared listener
    /// on its own. All instances share one static SDKWelnebex listener and are found by serial through
    /// prvDevices.
    /// </summary>
    [Category(0, "Password", DeviceIdentificationType.Password)]
    [Category(1, "Card", DeviceIdentificationType.Card)]
    [Category(9, "TalriliaCompatible", DeviceIdentificationType.Face, DeviceIdentificationType.Finger)]


    [PlugInParameter("Serial", typeof(string))]
    [PlugInParameter("Port", typeof(UInt16), DefaultValue = "7789")]
    [PlugInParameter("Timeout", typeof(UInt16), DefaultValue = "60")]
    public abstract class WelnebexServer : DevicePlugIn
    {
        #region Member
        /// <summary>
        /// Serial of this instance, read lazily from the "Serial" parameter by UniqueKey or
        /// Connect. It is the key used in prvDevices and in the SDKWelnebex indexer. Once cached,
        /// later changes to the parameter are not picked up here.
        /// </summary>
        string prvSerial;
        /// <summary>
        /// One listener shared by every instance of every derived class. The static constructor
        /// creates it, but it only starts listening when the first Connect calls Initializer.
        /// </summary>
        static SDKWelnebex SDKWelnebex;
        /// <summary>
        /// Maps a serial to the plug-in instance that owns it, so listener callbacks can reach the
        /// right instance. Connect replaces an existing entry, so the last instance to connect with
        /// a serial wins, and Disconnect removes the entry. The map is also the lock object in
        /// DeleteEmployee and GetEmployees, so those calls are serialized across all instances.
        /// </summary>
        static ConcurrentDictionary<string, WelnebexServer> prvDevices = new ConcurrentDictionary<string, WelnebexServer>();
        /// <summary>
        /// Terminal handle for this serial. It stays null until Connect finds the terminal already
        /// online or ONewDeviceConnection attaches it, and Disconnect does not set it back to null.
        /// While it is null, most methods return NotImplemented or DeviceDisconnected without
        /// touching the terminal.
        /// </summary>
        public IDevice prvDevice;
        /// <summary>
        /// Cache from employee code to every UserBase record the terminal listed for that code;
        /// GetEmployees reads each record's IdentificationType. GetEmployeeSummaryInformations
        /// fills it and GetEmployees reads it, skipping any code that is not present.
        /// </summary>
        Dictionary<long, List<UserBase>> prvEmployeeBuffer;
        #endregion

        /// <summary>
        /// Runs once before the class is first used. The null check therefore always passes, and
        /// the only effect is to create the listener object.
        /// </summary>
        static WelnebexServer()
        {
            if (SDKWelnebex == null)
            {
                SDKWelnebex = new SDKWelnebex();
            }
        }

        /// <summary>
        /// Each instance starts with no terminal attached and an empty employee cache. Connect and
        /// the listener callbacks supply the terminal later.
        /// </summary>
        public WelnebexServer()
        {
            prvDevice = null;
            prvEmployeeBuffer = new Dictionary<long, List<UserBase>>();
        }

        #region Override
        /// <summary>
        /// The key comes from the configured serial, not from the connected terminal. When nothing
        /// is cached yet it is read from the parameters on each access until a non-empty value is
        /// found.
        /// </summary>
        public override string UniqueKey
        {
            get
            {
                if (string.IsNullOrEmpty(prvSerial))
                {
                    prvSerial = (string)GetValue("Serial");
                }
                return prvSerial;
            }
        }
        public override Version Version => new Version(1, 0, 0, 0);

        /// <summary>
        /// Compares this instance's Port and Serial with each row of parameterValues. Port is
        /// flagged Invalid if any row names a different port, because the listener is started only
        /// once, with the port of the first instance to connect. Serial is flagged Duplicated if
        /// any row holds the same serial. Example: this instance uses 7789 and one row says "7790",
        /// so Port is Invalid.
        /// </summary>
        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            UInt16 port = (UInt16)GetValue("Port");
            string Serial = (string)GetValue("Serial");
            checkResults = new List<ParameterCheckResult>();
            // Each Port cell is cast to string and parsed with UInt16.Parse, so a non-numeric cell
            // or a value above 65535 throws instead of producing a check result.
            if (parameterValues.Rows.Cast<DataRow>().Any(n => { var s = (UInt16.Parse((string)n["Port"])); return s != port; }))
            {
                checkResults.Add(new ParameterCheckResult(CheckResult.Invalid, "Port"));
            }
            if (parameterValues.Rows.Cast<DataRow>().Any(n =>
            {
                var s = ((string)n["Serial"]);
                return s == Serial;
            }))
            {
                checkResults.Add(new ParameterCheckResult(CheckResult.Duplicated, "Serial"));
            }
        }

        /// <summary>
        /// Lists every user record on the terminal, groups the records by UserID into
        /// prvEmployeeBuffer and calls the callback once per distinct code. Each summary has
        /// Inclusive false, an empty extra-data list and IdentificationType fixed to IDCardOnly.
        /// Without a terminal it returns NotImplemented; when the connection is not Established it
        /// returns DeviceDisconnected.
        /// </summary>
        public override Result GetEmployeeSummaryInformations(Action<Employee> employeeReadyCallback, bool moreDetail)
        {
            if (prvDevice != null)
            {
                bool Succeed = true;
                if (ConnectionState == Solmevel.PlugInManagement.ConnectionState.Established)
                {
                    IEnumerator<UserBase> lUserCodes = null;
                    try
                    {
                        // If listing fails, the method returns SourceError before the cache is
                        // cleared, so the previous cache contents stay available to GetEmployees.
                        lUserCodes = prvDevice.GetUserLists();
                    }
                    catch (Exception ex)
                    {
                        SendMessage("Exception " + ex.Message, MessageType.Debug);
                        return Result.SourceError;
                    }
                    if (Succeed)
                    {
                        // Clearing here makes GetEmployees see only codes from the latest listing,
                        // not ones deleted from the terminal since.
                        prvEmployeeBuffer.Clear();
                        bool Empty = false;
                        while (lUserCodes.MoveNext())
                        {
                            // A code seen again only adds its record to the existing list.
                            // Example: records for user 42 with a card and then a password leave
                            // two entries under 42, and the callback fires only for the first.
                            if (prvEmployeeBuffer.ContainsKey(lUserCodes.Current.UserID))
                            {
                                prvEmployeeBuffer[lUserCodes.Current.UserID].Add(lUserCodes.Current);
                            }
                            else
                            {
                                prvEmployeeBuffer.Add(lUserCodes.Current.UserID, new List<UserBase>() { lUserCodes.Current });
                                Employee lEmployee = new Employee();
                                lEmployee.EmployeeCode = lUserCodes.Current.UserID;
                                lEmployee.Inclusive = false;
                                lEmployee.EmployeeExtraDatas = new List<EmployeeExtraData>();
                                lEmployee.IdentificationType = IdentificationMode.IDCardOnly;
                                lEmployee.IsAdmin = lUserCodes.Current.Admin;
                                // The callback fires on the first record for a code, so IsAdmin
                                // reflects that record's Admin flag only.
                                employeeReadyCallback.Invoke(lEmployee);
                            }
                        }
                        if (Empty)
                        {
                            Succeed = Empty;
                        }
                    }
                }
                else
                {
                    return Result.DeviceDisconnected;
                }
                if (Succeed)
                {
                    return Result.Successful;
                }
            }
            return Result.NotImplemented;
        }

        /// <summary>
        /// The first Connect on any instance starts the listener on that instance's Port and
        /// subscribes that instance's handlers; the Port of later instances is ignored. Those
        /// handlers look up the owning instance in prvDevices by serial, so events still reach the
        /// right plug-in. Messages they send go through the first instance.
        /// </summary>
        public override void Connect()
        {
            UInt16 Port = (UInt16)GetValue("Port");
            if (!SDKWelnebex.IsInitializer)
            {
                SDKWelnebex.Initializer(Port);
                SDKWelnebex.ONewDeviceConnection += SDKWelnebex_ONewDeviceConnection;
                SDKWelnebex.OnConnected += SDKWelnebex_OnConnectioned;
                SDKWelnebex.OnLogSystem += SDKWelnebex_OnLogSystem;
            }
            if (string.IsNullOrEmpty(prvSerial))
            {
                prvSerial = (string)GetValue("Serial");
            }

            // The indexer yields the terminal when one with this serial is already connected.
            // Otherwise it yields null, and the instance waits for ONewDeviceConnection to attach
            // it.
            var lDevice = SDKWelnebex[prvSerial];
            // Registration happens before the null check, so a terminal that connects later can
            // still be routed to this instance.
            if (prvDevices.ContainsKey(prvSerial))
            {
                prvDevices[prvSerial] = this;
            }
            else
            {
                prvDevices.TryAdd(prvSerial, this);
            }
            if (lDevice != null)
            {
                prvDevice = lDevice;
                OnConnectionState(Solmevel.PlugInManagement.ConnectionState.Established);
                // Removing before adding keeps a single subscription when Connect runs again for
                // the same terminal, so each live record is reported once.
                lDevice.OnRealTimeTraffic -= SDKWelnebex_OnRealTimeTraffic;
                lDevice.OnRealTimeTraffic += SDKWelnebex_OnRealTimeTraffic;
                lDevice.OnDisconnected -= SDKWelnebex_OnDisconnected;
                lDevice.OnDisconnected += SDKWelnebex_OnDisconnected;
            }
        }

        /// <summary>
        /// Reports Disconnected for this instance only and keeps prvDevice. OnConnected or
        /// ONewDeviceConnection can then mark the instance Established again.
        /// </summary>
        private void SDKWelnebex_OnDisconnected(IDevice device)
        {
            SendMessage("SDKWelnebex_OnDisconnected " + prvSerial + " " + device.Serial, MessageType.Debug);
            OnConnectionState(Solmevel.PlugInManagement.ConnectionState.Disconnected);
        }

        private void SDKWelnebex_OnLogSystem(string log, SystemLogType logType)
        {
            SendMessage(log, MessageType.Debug);
        }

        /// <summary>
        /// Turns a live record into TrafficAvailableEventArgs with total and index both 1 and the
        /// final flag true, unlike the false used for stored logs. After the record has been passed
        /// on, it sets traffic.Mark and returns true.
        /// </summary>
        private bool SDKWelnebex_OnRealTimeTraffic(ITraffic traffic)
        {
            var TrafficInfo = new TrafficAvailableEventArgs(this, (uint)1, (uint)1, traffic.Date, traffic.UserID, ConvertValues.TrafficType(traffic.Event), 0, traffic.Image, ConvertValues.IdentificationMode(traffic.Mode), true, true);
            OnTrafficReceived(TrafficInfo);
            SendMessage($"SDKWelnebex_OnRealTimeTraffic Code : {traffic.UserID} Date : {traffic.Date}", MessageType.Debug);

            traffic.Mark = true;
            return true;
        }

        /// <summary>
        /// Subscribed only once, on the first connecting instance. It finds the owning instance by
        /// the terminal's serial and marks it Established; serials with no registered instance are
        /// ignored.
        /// </summary>
        private bool SDKWelnebex_OnConnectioned(IDevice device)
        {
            if (prvDevices.ContainsKey(device.Serial))
            {
                var lDevice = prvDevices[device.Serial];
                // The log shows both the registered serial and the serial the terminal reported,
                // so the two can be compared.
                SendMessage("SDKWelnebex_OnConnectioned " + ((WelnebexServer)lDevice).prvSerial + " " + device.Serial, MessageType.Debug);
                lDevice.OnConnectionState(Solmevel.PlugInManagement.ConnectionState.Established);
            }
            return true;
        }


        /// <summary>
        /// Attaches a newly connected terminal to the instance registered under its serial and
        /// wires that instance's handlers, not those of the instance receiving the event. Serials
        /// with no registered instance get no handlers, so their traffic is not reported by this
        /// plug-in.
        /// </summary>
        private bool SDKWelnebex_ONewDeviceConnection(IDevice device)
        {
            if (prvDevices.ContainsKey(device.Serial))
            {
                var lDevice = prvDevices[device.Serial];
                if (((WelnebexServer)lDevice).prvSerial == device.Serial)
                {
                    SendMessage("SDKWelnebex_ONewDeviceConnection " + ((WelnebexServer)lDevice).prvSerial + " " + device.Serial, MessageType.Debug);
                    lDevice.OnConnectionState(Solmevel.PlugInManagement.ConnectionState.Established);
                    ((WelnebexServer)lDevice).prvDevice = device;
                    // Remove-then-add keeps exactly one subscription per handler even if the same
                    // device object reconnects several times.
                    device.OnRealTimeTraffic -= ((WelnebexServer)lDevice).SDKWelnebex_OnRealTimeTraffic;
                    device.OnRealTimeTraffic += ((WelnebexServer)lDevice).SDKWelnebex_OnRealTimeTraffic;
                    device.OnDisconnected -= ((WelnebexServer)lDevice).SDKWelnebex_OnDisconnected;
                    device.OnDisconnected += ((WelnebexServer)lDevice).SDKWelnebex_OnDisconnected;
                }
            }
            return false;
        }

        IdentificationType ConvertIdentificationType(DeviceIdentificationType type)
        {
            return IdentificationType.Card;
        }




        /// <summary>
        /// A given code deletes that user with IdentificationType.All, which covers every
        /// credential type in one call. A null code calls CleanUser to remove all users. A false
        /// result from the terminal skips the Successful return and ends in NotImplemented.
        /// </summary>
        public override Result DeleteEmployee(long? employeeCode)
        {
            if (prvDevice != null)
            {
                bool Succeed = true;
                if (ConnectionState == Solmevel.PlugInManagement.ConnectionState.Established)
                {
                    // Locking the shared map keeps this from running at the same time as
                    // DeleteEmployee or GetEmployees on any instance.
                    lock (prvDevices)
                    {
                        if (employeeCode != null)
                        {
                            try
                            {
                                Succeed = prvDevice.DeleteUser(new User((long)employeeCode, IdentificationType.All));
                            }
                            catch (Exception ex)
                            {
                                SendMessage($"Exception DeleteEmployee {ex.Message} {ex.InnerException?.Message} {ex.StackTrace}", MessageType.Debug);
                                return Result.SourceError;
                            }
                        }
                        else
                        {
                            try
                            {
                                Succeed = prvDevice.CleanUser();
                            }
                            catch (Exception ex)
                            {
                                SendMessage($"Exception CleanUser {ex.Message}", MessageType.Debug);
                                return Result.SourceError;
                            }
                        }

                    }
                }
                else
                {
                    return Result.DeviceDisconnected;
                }
                if (Succeed)
                {
                    return Result.Successful;
                }
            }
            return Result.NotImplemented;
        }


        /// <summary>
        /// Reads the serial again from the parameters instead of using prvSerial. It removes this
        /// instance from prvDevices so listener events stop reaching it, then asks the terminal to
        /// disconnect. Disconnected is reported even when no entry was registered.
        /// </summary>
        public override void Disconnect()
        {
            var lSerial = (string)GetValue("Serial");
            if (prvDevices.ContainsKey(lSerial))
            {
                prvDevices.TryRemove(lSerial, out WelnebexServer lServer);
                prvDevice?.Disconnected();

            }
            OnConnectionState(Solmevel.PlugInManagement.ConnectionState.Disconnected);
        }

        /// <summary>
        /// For each requested code found in prvEmployeeBuffer, fetches every cached record in full
        /// and collects finger, card, face, password, name and admin data. It then builds an
        /// Inclusive Employee and hands it to the callback. Codes missing from the cache are
        /// skipped without notice. An exception from the terminal returns SourceError partway,
        /// after earlier employees have already been delivered.
        /// </summary>
        public override Result GetEmployees(List<long> employeeCodes, Func<Employee, bool> employeeReadyCallback)
        {
            if (prvDevice != null)
            {
                bool Succeed = true;
                if (ConnectionState == Solmevel.PlugInManagement.ConnectionState.Established)
                {
                    lock (prvDevices)
                    {
                        // One stream is reused to build every finger record and is emptied before
                        // each record.
                        var lStreamFinger = new MemoryStream();
                        foreach (var item in employeeCodes)
                        {
                            if (prvEmployeeBuffer.ContainsKey(item))
                            {
                                var lUser = prvEmployeeBuffer[item];

                                // lFingers receives type-prefixed templates from the
                                // Card10x80…Card13x56Mifare7B cases. lCards receives face data
                                // from the face cases, while lCard holds a single card number as
                                // hex text.
                                List<byte[]> lFingers = new List<byte[]>();
                                List<byte[]> lCards = new List<byte[]>();
                                string lPassword = null;
                                string lCard = null;
                                bool lAdmin = false;
                                string lName = null;

                                foreach (var userID in lUser)
                                {
                                    // Setting the length to 0 as well as the position is what
                                    // empties the stream. Without it, a shorter record would keep
                                    // trailing bytes from the previous one.
                                    lStreamFinger.Position = 0;
                                    lStreamFinger.SetLength(0);
                                    User lSuser = null;
                                    try
                                    {
                                        // Each cached record is fetched again using the type it
                                        // was listed with, so one call is made per credential the
                                        // terminal holds.
                                        lSuser = prvDevice.GetUserInfo(item, userID.IdentificationType);
                                    }
                                    catch (Exception ex)
                                    {
                                        SendMessage($"Exception {ex.Message}", MessageType.Debug);
                                        return Result.SourceError;
                                    }

                                    switch (lSuser.IdentificationType)
                                    {
                                        case IdentificationType.Card10x80:
                                        case IdentificationType.Card13x56:
                                        case IdentificationType.Card125K:
                                        case IdentificationType.Card13x56Evo:
                                        case IdentificationType.Card13x56Mifare1K:
                                        case IdentificationType.Card13x56Mifare1K7B:
                                        case IdentificationType.Card13x56Mifare4K:
                                        case IdentificationType.Card13x56MifarePlus:
                                        case IdentificationType.Card13x56MifareUltralight:
                                        case IdentificationType.Card13x56Mifare7B:
                                            // A finger record is the Int32 type code
                                            // (BitConverter, machine byte order) followed by the
                                            // template. Example: a 500-byte template gives a
                                            // 504-byte record. SetEmployee reads the type back
                                            // with ReadInt32 and then takes size minus 4 bytes.
                                            byte[] lStre = BitConverter.GetBytes((int)lSuser.IdentificationType);
                                            lStreamFinger.Write(lStre, 0, lStre.Length);
                                            SendMessage($"Get Employee {(int)item}) IdentificationType : {(int)lSuser.IdentificationType} {lStre.Aggregate("", (n, s) => n + "," + s.ToString())}", MessageType.Debug);
                                            lStreamFinger.Write(lSuser.Finger, 0, lSuser.Finger.Length);
                                            // ToArray copies the stream contents, so clearing the
                                            // stream for the next record does not alter this
                                            // entry.
                                            lFingers.Add(lStreamFinger.ToArray());
                                            break;
                                        case IdentificationType.Card:
                                            // Formatted as at least eight uppercase hex digits.
                                            // Example: 255 becomes "000000FF"; SetEmployee parses
                                            // it back as hex.
                                            if (lSuser.Card.HasValue)
                                                lCard = lSuser.Card.Value.ToString("X8");
                                            break;
                                        case IdentificationType.Password:
                                            // The numeric password is stored as its decimal text.
                                            if (lSuser.Password.HasValue)
                                                lPassword = lSuser.Password.ToString();
                                            break;
                                        case IdentificationType.FaceCode:
                                        case IdentificationType.Face18:
                                        case IdentificationType.Face20:
                                        case IdentificationType.Face20Full:
                                        case IdentificationType.WelnebexFace10:
                                        case IdentificationType.WelnebexFace10Full:
                                        case IdentificationType.WelnebexFace18:
                                        case IdentificationType.WelnebexFace18Full:
                                        case IdentificationType.WelnebexFace20Full:
                                        case IdentificationType.Talrilia:
                                            if (lSuser.Face != null)
                                                lCards.Add(lSuser.Face);
                                            break;
                                        // These types add no credential data to the employee.
                                        case IdentificationType.All:
                                            break;
                                        case IdentificationType.IDCardOnlyIdentification:
                                            break;
                                        case IdentificationType.IDCardOnlyVerification:
                                            break;
                                        case IdentificationType.IDCardVerification:
                                            break;
                                        case IdentificationType.PasswordCardVerification:
                                            break;
                                        case IdentificationType.PasswordIdentification:
                                            break;
                                        case IdentificationType.PasswordVerification:
                                            break;
                                        case IdentificationType.None:
                                            break;

                                    }
                                    // Across records, the last non-empty name wins, and admin is
                                    // set if any record is marked admin.
                                    if (!string.IsNullOrEmpty(lSuser.Name))
                                    {
                                        lName = lSuser.Name;

                                    }
                                    if (lSuser.Admin)
                                    {
                                        lAdmin = true;
                                    }
                                }
                                var lEmployee = new Employee();
                                lEmployee.IdentificationInfos = new List<IdentificationInfo>();
                                lEmployee.EmployeeCode = item;
                                lEmployee.FullName = lName;
                                // FullName is never left null; a user with no name gets an empty
                                // string.
                                if (lEmployee.FullName == null)
                                {
                                    lEmployee.FullName = "";
                                }
                                lEmployee.EmployeeExtraDatas = new List<EmployeeExtraData>();
                                lEmployee.IsAdmin = lAdmin;
                                lEmployee.Inclusive = true;

                                // The first matching combination decides the mode, so the order of
                                // these tests matters. Example: finger and card with no face or
                                // password fail every earlier test and match the one below that
                                // yields FingerIDCardOrPassword. With no credentials at all,
                                // IdentificationType keeps its default value.
                                if (lFingers.Count != 0 && lCard != null && lCards.Count != 0 && lPassword != null)
                                {
                                    lEmployee.IdentificationType = IdentificationMode.AllInOne;
                                }
                                else if (lFingers.Count != 0 && lCard != null && lCards.Count != 0)
                                {
                                    lEmployee.IdentificationType = IdentificationMode.AllInOne_Limited;
                                }
                                else if (lFingers.Count != 0 && lCard != null && lPassword != null)
                                {
                                    lEmployee.IdentificationType = IdentificationMode.FingerIDCardOrPassword;
                                }
                                else if (lCards.Count != 0 && lCard != null && lPassword != null)
                                {
                                    lEmployee.IdentificationType = IdentificationMode.AllInOne;
                                }
                                else if (lCards.Count != 0 && lFingers.Count != 0 && lPassword != null)
                                {
                                    lEmployee.IdentificationType = IdentificationMode.FingerIDCardOrPassword;
                                }
                                else if (lFingers.Count != 0 && lCard != null)
                                {
                                    lEmployee.IdentificationType = IdentificationMode.FingerIDCardOrPassword;
                                }
                                else if (lCards.Count != 0 && lCard != null)
                                {
                                    lEmployee.IdentificationType = IdentificationMode.AllInOne;
                                }
                                else if (lCards.Count != 0 && lFingers.Count != 0)
                                {
                                    lEmployee.IdentificationType = IdentificationMode.FingerOrFace;
                                }
                                else if (lPassword != null && lFingers.Count != 0)
                                {
                                    lEmployee.IdentificationType = IdentificationMode.FingerOrPassword;
                                }
                                else if (lFingers.Count != 0)
                                {
                                    lEmployee.IdentificationType = IdentificationMode.Finger;
                                }
                                else if (lCard != null)
                                {
                                    lEmployee.IdentificationType = IdentificationMode.IDCard;
                                }
                                else if (lCards.Count != 0)
                                {
                                    lEmployee.IdentificationType = IdentificationMode.Face;
                                }
                                else if (lPassword != null)
                                {
                                    lEmployee.IdentificationType = IdentificationMode.PasswordOnly;
                                }

                                // Finger blob: Int32 count, then for each record an Int32 length
                                // and its bytes, written little-endian by BinaryWriter. Example:
                                // two 504-byte records make 4 + 2 × (4 + 504) = 1020 bytes.
                                if (lFingers.Count > 0)
                                {
                                    using (var lMem = new MemoryStream())
                                    {
                                        var lBinary = new BinaryWriter(lMem);
                                        lBinary.Write(lFingers.Count);
                                        foreach (byte[] lFinger in lFingers)
                                        {
                                            lBinary.Write(lFinger.Length);
                                            lBinary.Write(lFinger);
                                        }
                                        lEmployee.IdentificationInfos.Add(new IdentificationInfo() { IdentificationType = DeviceIdentificationType.Finger, IdentificationData = lMem.ToArray() });
                                    }
                                }
                                if (lCard != null)
                                {
                                    lEmployee.IdentificationInfos.Add(new IdentificationInfo() { IdentificationType = DeviceIdentificationType.Card, IdentificationData = ConvertCardsToBinary(lCard) });
                                }
                                // The face blob uses the same count-and-length layout without a
                                // type prefix. ImageData ends up holding the last face written.
                                if (lCards.Count > 0)
                                {
                                    using (var lMem = new MemoryStream())
                                    {
                                        var lBinary = new BinaryWriter(lMem);
                                        lBinary.Write(lCards.Count);
                                        foreach (byte[] lCardBinary in lCards)
                                        {
                                            lEmployee.ImageData = lCardBinary;

                                            lBinary.Write(lCardBinary.Length);
                                            lBinary.Write(lCardBinary);
                                        }
                                        lEmployee.IdentificationInfos.Add(new IdentificationInfo() { IdentificationType = DeviceIdentificationType.Face, IdentificationData = lMem.ToArray() });
                                    }
                                }
                                if (lPassword != null)
                                {

                                    // The decimal password text is sent as UTF-8 bytes, which
                                    // SetEmployee parses back with int.TryParse.
                                    lEmployee.IdentificationInfos.Add(new IdentificationInfo() { IdentificationType = DeviceIdentificationType.Password, IdentificationData = Encoding.UTF8.GetBytes(lPassword) });
                                }
                                SendMessage($"employee Insert To Database {(int)item}) IdentificationInfos Count{lEmployee.IdentificationInfos.Count} Success", MessageType.Debug);




                                // The callback runs while the shared lock on prvDevices is held.
                                employeeReadyCallback.Invoke(lEmployee);

                            }
                        }
                        Succeed = true;
                    }
                }
                else
                {
                    return Result.DeviceDisconnected;
                }
                if (Succeed)
                {
                    return Result.Successful;
                }
            }
            return Result.NotImplemented;
        }



        /// <summary>
        /// Fills Date and Time from the terminal clock without checking ConnectionState. If the
        /// terminal returns no time, setting is null and the result is NotImplemented.
        /// </summary>
        public override Result GetGeneralSettings(out GeneralSettings setting)
        {
            if (prvDevice != null)
            {
                DateTime? dateTime = prvDevice.GetDateTime();
                if (dateTime.HasValue)
                {
                    setting = new GeneralSettings
                    {
                        Date = dateTime.Value,
                        Time = dateTime.Value.TimeOfDay
                    };
                    return Result.Successful;
                }
            }
            setting = null;
            return Result.NotImplemented;

        }


        /// <summary>
        /// Reads the records the terminal holds as new and raises one event per record. A null
        /// event is raised when there are none and also when reading fails. When records are found,
        /// no closing null event follows.
        /// </summary>
        public override Result GetNewTraffics()
        {
            if (prvDevice != null)
            {
                bool Succeed = true;
                if (ConnectionState == Solmevel.PlugInManagement.ConnectionState.Established)
                {
                    IEnumerator<ITraffic> lTraffics = null;
                    try
                    {
                        lTraffics = prvDevice.GetNewLogs();
                    }
                    catch (Exception ex)
                    {
                        OnTrafficReceived(null);
                        SendMessage("Exception " + ex.Message, MessageType.Debug);
                        return Result.SourceError;
                    }

                    // A null enumerator still ends in Successful, with no event raised.
                    if (lTraffics != null)
                    {
                        bool Empty = true;
                        while (lTraffics.MoveNext())
                        {
                            // Each record carries the terminal's MaxCount as the total, and the
                            // last flag is false, as in GetTraffics. Live records from
                            // SDKWelnebex_OnRealTimeTraffic pass true there.
                            var TrafficInfo = new TrafficAvailableEventArgs(this, (uint)lTraffics.Current.MaxCount, (uint)1, lTraffics.Current.Date, lTraffics.Current.UserID, ConvertValues.TrafficType(lTraffics.Current.Event), 0, lTraffics.Current.Image, ConvertValues.IdentificationMode(lTraffics.Current.Mode), true, false);
                            OnTrafficReceived(TrafficInfo);
                            Empty = false;
                        }
                        if (Empty)
                        {
                            OnTrafficReceived(null);
                        }

                    }

                }
                else
                {
                    return Result.DeviceDisconnected;
                }
                if (Succeed)
                {
                    return Result.Successful;
                }
            }
            return Result.NotImplemented;
        }


        /// <summary>
        /// Returns the serial reported by the attached terminal, which may differ from the
        /// configured Serial. Without a terminal it returns DeviceDisconnected.
        /// </summary>
        public override Result GetSerialNumber(out string serial)
        {
            if (prvDevice != null)
            {
                serial = prvDevice.Serial;
                return Result.Successful;
            }
            else
            {
                serial = null;
                return Result.DeviceDisconnected;
            }
        }


        /// <summary>
        /// A fixed list, returned with HardwareMay and without asking the terminal.
        /// </summary>
        public override Result GetSupportedIdentificationMode(out List<IdentificationMode> modes)
        {
            modes = new List<IdentificationMode>();
            modes.Add(IdentificationMode.IDCard);
            modes.Add(IdentificationMode.PasswordOnly);
            modes.Add(IdentificationMode.Face);
            modes.Add(IdentificationMode.IDCardOrPassword);
            modes.Add(IdentificationMode.AllInOne);
            return Result.HardwareMay;
        }

        public override Result GetSupportedIdentificationTypes(out List<DeviceIdentificationType> types)
        {
            types = (new DeviceIdentificationType[] { DeviceIdentificationType.Password, DeviceIdentificationType.Card, DeviceIdentificationType.Face }).ToList();
            return Result.Successful;
        }


        /// <summary>
        /// LogType.Real delegates to GetNewTraffics. Any other type, including null, reads all logs
        /// between from and to. Each event carries twice the record's MaxCount as its total;
        /// example: MaxCount 1000 gives 2000.
        /// </summary>
        public override Result GetTraffics(DateTime? from, DateTime? to, LogType? type)
        {
            if (prvDevice != null)
            {
                if (type == LogType.Real)
                {
                    return GetNewTraffics();
                }
                bool Succeed = true;
                if (ConnectionState == Solmevel.PlugInManagement.ConnectionState.Established)
                {
                    IEnumerator<ITraffic> lLog = null;
                    try
                    {
                        lLog = prvDevice.GetAllLogs(from, to);
                    }
                    catch (Exception ex)
                    {
                        // As in GetNewTraffics, a null event is raised on failure just as for an
                        // empty result.
                        OnTrafficReceived(null);
                        SendMessage("Exception " + ex.Message, MessageType.Debug);
                        return Result.SourceError;
                    }

                    if (lLog != null)
                    {
                        bool Empty = true;
                        while (lLog.MoveNext())
                        {
                            var lCur = lLog.Current;
                            var TrafficInfo = new TrafficAvailableEventArgs(this, (uint)lLog.Current.MaxCount * 2, (uint)1, lLog.Current.Date, lLog.Current.UserID, ConvertValues.TrafficType(lLog.Current.Event), 0, lLog.Current.Image, ConvertValues.IdentificationMode(lLog.Current.Mode), true, false);
                            OnTrafficReceived(TrafficInfo);
                            Empty = false;
                        }
                        if (Empty)
                        {
                            OnTrafficReceived(null);
                        }
                    }

                }
                else
                {
                    return Result.DeviceDisconnected;
                }
                if (Succeed)
                {
                    return Result.Successful;
                }
            }
            return Result.NotImplemented;
        }

        /// <summary>
        /// Rebuilds terminal User records from the employee's blobs in order: fingers, faces,
        /// password, then cards. With overwrite, it first deletes every credential of the code.
        /// Records are then written one by one, so a failure partway leaves the earlier ones on the
        /// terminal. If the delete returns false, nothing is written and the result is
        /// NotImplemented.
        /// </summary>
        public override Result SetEmployee(bool overwrite, Employee employee)
        {
            if (prvDevice != null)
            {
                bool Succeed = true;
                if (ConnectionState == Solmevel.PlugInManagement.ConnectionState.Established)
                {
                    List<User> lUsers = new List<User>();
                    if (employee.IdentificationInfos.Any(n => n.IdentificationType == DeviceIdentificationType.Finger))
                    {
                        using (var lMem = new MemoryStream(employee.IdentificationInfos.First(n => n.IdentificationType == DeviceIdentificationType.Finger).IdentificationData))
                        {
                            var lBinary = new BinaryReader(lMem);
                            // Reads the finger blob written by GetEmployees or
                            // GeIdentificationFormTerminal: Int32 count, then for each record an
                            // Int32 size, an Int32 type code and size minus 4 template bytes.
                            // Example: size 504 gives a type code and a 500-byte template.
                            int lFingerCount = lBinary.ReadInt32();
                            for (int j = 0; j < lFingerCount; j++)
                            {
                                int lSize = lBinary.ReadInt32();
                                int lIdentificationMode = lBinary.ReadInt32();
                                var lFinger = lBinary.ReadBytes(lSize - 4);
                                SendMessage($"Set Employee Finger Code={employee.EmployeeCode} IdentificationType : {lIdentificationMode}", MessageType.Debug);
                                // The template goes in the second constructor slot. Face data uses
                                // the first slot, the password the third and the card the fourth,
                                // as the calls below show.
                                lUsers.Add(new User(null, lFinger, null, null, employee.EmployeeCode, employee.FullName, null, employee.IsAdmin, true, VerifyMode.Card, (IdentificationType)lIdentificationMode));
                            }
                        }
                    }

                    if (employee.IdentificationInfos.Any(n => n.IdentificationType == DeviceIdentificationType.Face))
                    {
                        using (var lMem = new MemoryStream(employee.IdentificationInfos.First(n => n.IdentificationType == DeviceIdentificationType.Face).IdentificationData))
                        {
                            var lBinary = new BinaryReader(lMem);
                            // Face blob layout: Int32 count, then for each face an Int32 length
                            // and that many bytes, with no type prefix. Every face is written back
                            // as Talrilia whatever type it was read as.
                            int lFaceCount = lBinary.ReadInt32();
                            for (int j = 0; j < lFaceCount; j++)
                            {
                                int lSize = lBinary.ReadInt32();
                                var lFace = lBinary.ReadBytes(lSize);
                                lUsers.Add(new User(lFace, null, null, null, employee.EmployeeCode, employee.FullName, null, employee.IsAdmin, true, VerifyMode.Card, IdentificationType.Talrilia));
                            }
                        }
                    }
                    if (employee.IdentificationInfos.Any(n => n.IdentificationType == DeviceIdentificationType.Password))
                    {
                        // If the text is not a valid integer, TryParse leaves lPassword at 0, and
                        // that 0 is still written as the password.
                        int.TryParse(Encoding.UTF8.GetString(employee.IdentificationInfos.First(n => n.IdentificationType == DeviceIdentificationType.Password).IdentificationData), out int lPassword);
                        lUsers.Add(new User(null, null, lPassword, null, employee.EmployeeCode, employee.FullName, null, employee.IsAdmin, true, VerifyMode.Card, IdentificationType.Password));
                    }
                    if (employee.IdentificationInfos.Any(n => n.IdentificationType == DeviceIdentificationType.Card))
                    {
                        // Each card string is parsed as hex, so "000000FF" becomes 255; a string
                        // that fails to parse is skipped.
                        var lCards = CommonUtility.ConvertCardsFromBinaryStrings(employee.IdentificationInfos.First(n => n.IdentificationType == DeviceIdentificationType.Card).IdentificationData);
                        foreach (var lCard in lCards)
                        {
                            if (long.TryParse(lCard, NumberStyles.HexNumber, null, out long lNumber))
                            {
                                lUsers.Add(new User(null, null, null, lNumber, employee.EmployeeCode, employee.FullName, null, employee.IsAdmin, true, VerifyMode.Card, IdentificationType.Card));
                            }
                        }

                    }
                    // Deleting with IdentificationType.All before writing replaces the user's
                    // stored credentials instead of adding to them.
                    if (overwrite)
                    {
                        try
                        {
                            Succeed = prvDevice.DeleteUser(new User(employee.EmployeeCode, IdentificationType.All));
                        }
                        catch (Exception ex)
                        {
                            // The failure paths here raise a null traffic event before
                            // SourceError, as the traffic readers do.
                            OnTrafficReceived(null);
                            SendMessage($"Exception SetEmployee  DeleteUser {ex.Message} {ex.InnerException?.Message} {ex.StackTrace}", MessageType.Debug);
                            return Result.SourceError;

                        }
                    }
                    if (Succeed)
                    {
                        foreach (User user in lUsers)
                        {
                            try
                            {
                                prvDevice.SetUserInfo(user);
                            }
                            catch (Exception ex)
                            {
                                OnTrafficReceived(null);
                                SendMessage($"Exception SetEmployee {ex.Message} {ex.InnerException?.Message} {ex.StackTrace}", MessageType.Debug);
                                return Result.SourceError;
                            }
                        }
                    }

                }
                else
                {
                    return Result.DeviceDisconnected;
                }
                if (Succeed)
                {
                    return Result.Successful;
                }
            }
            return Result.NotImplemented;
        }


        /// <summary>
        /// The list overload writes nothing to the terminal and only returns HardwareMay.
        /// </summary>
        public override Result SetEmployee(bool overwrite, List<Employee> employee)
        {
            return Result.HardwareMay;
        }

        /// <summary>
        /// When Time is given, the clock is set to midnight of a chosen day plus Time. The day
        /// comes from setting.Date, otherwise from the terminal clock, otherwise from local
        /// DateTime.Now. When only Date is given, the terminal keeps its current time of day on the
        /// new date, or local time if the terminal gives none. With neither, it returns
        /// HardwareMay.
        /// </summary>
        public override Result SetGeneralSetting(GeneralSettings setting)
        {
            if (prvDevice == null)
                return Result.DeviceDisconnected;
            if (setting.Time != null)
            {
                var lDateTime = setting.Date;
                if (lDateTime == null)
                    lDateTime = prvDevice.GetDateTime();
                if (lDateTime == null)
                    lDateTime = DateTime.Now;

                // Subtracting the time of day in seconds moves to midnight. Example: 14:35:10
                // minus 52510 seconds gives 00:00:00 on the same day, and adding a Time of 08:00
                // then gives 08:00:00.
                lDateTime = ((DateTime)lDateTime).AddSeconds((((DateTime)lDateTime).TimeOfDay.TotalSeconds * -1));
                prvDevice.SetDateTime(((DateTime)lDateTime).Add((TimeSpan)setting.Time));
                return Result.Successful;
            }
            else if (setting.Date != null)
            {
                var lDateTime = (DateTime)setting.Date;
                var lCurrent = prvDevice.GetDateTime();
                if (lCurrent != null)
                {
                    // Same midnight step, after which the terminal's current time of day is added
                    // to the requested date.
                    lDateTime = lDateTime.AddSeconds((lDateTime.TimeOfDay.TotalSeconds * -1));
                    lDateTime = lDateTime.Add(lCurrent.Value.TimeOfDay);
                }
                else
                {
                    lDateTime = lDateTime.AddSeconds((lDateTime.TimeOfDay.TotalSeconds * -1));
                    lDateTime = lDateTime.Add(DateTime.Now.TimeOfDay);
                }
                prvDevice.SetDateTime(lDateTime);
                return Result.Successful;
            }
            return Result.HardwareMay;
        }

        /// <summary>
        /// Counts and firmware come from GetDeviceInfo; IP and port come from GetSetting. If
        /// GetSetting fails, IP is null and Port is 0, but the result is still Successful. An
        /// exception from GetDeviceInfo itself is not caught here.
        /// </summary>
        public override Result GetDeviceInfo(out Minolin.DeviceConsole.Service.PlugIn.DeviceInfo deviceInfo)
        {
            if (prvDevice != null)
            {
                if (ConnectionState == Solmevel.PlugInManagement.ConnectionState.Established)
                {
                    var lInfo = prvDevice.GetDeviceInfo();
                    SettingInfo lSetting = null;
                    try
                    {
                        lSetting = prvDevice.GetSetting();
                    }
                    catch (Exception ex)
                    {
                        OnTrafficReceived(null);
                        SendMessage("Exception " + ex.Message, MessageType.Debug);
                    }
                    deviceInfo = new Minolin.DeviceConsole.Service.PlugIn.DeviceInfo()
                    {
                        IP = lSetting?.NetIpAddress?.ToString(),
                        NewTrafficCount = lInfo.NewTrafficCount,
                        Port = (UInt16)(lSetting?.ServerPort ?? 0),
                        TrafficCount = lInfo.TrafficCount,
                        UserCount = lInfo.UserCount,
                        Version = lInfo.Firmware
                    };
                    return Result.Successful;
                }
            }
            deviceInfo = null;
            return Result.DeviceDisconnected;
        }

        /// <summary>
        /// Only touches the progress report. When Proscess() returns more than 98, the report's
        /// result is set to Successful; otherwise it is left unchanged.
        /// </summary>
        public override void MarkTraffic(object mark, IProgressReport progressReport)
        {
            if (progressReport != null)
            {
                if (progressReport.Proscess() > 98)
                {
                    progressReport.result = Result.Successful;
                }
            }
        }

        /// <summary>
        /// Maps the requested kind to an SDK type, fetches that credential from the terminal and
        /// packs it as a one-record blob in the layouts used by GetEmployees and SetEmployee. If
        /// the terminal returns null, the result is NotImplemented. If a known type comes back
        /// without data, the result is still Successful with identificationInfo created but its
        /// IdentificationInfo unchanged.
        /// </summary>
        public override Result GeIdentificationFormTerminal(long employeeCode, byte fingerID, DeviceIdentificationType identificationType, ref TerminalIdentificationInfo identificationInfo)
        {
            if (prvDevice != null)
            {
                IdentificationType lIdType = IdentificationType.Password;
                switch (identificationType)
                {
                    case DeviceIdentificationType.Password:
                        lIdType = IdentificationType.Password;
                        break;
                    case DeviceIdentificationType.Card:
                        lIdType = IdentificationType.Card;
                        break;
                    case DeviceIdentificationType.Finger:
                        // fingerID 1 to 5 maps to Card10x80 and 6 to 10 maps to Card13x56;
                        // example: 7 gives Card13x56. Any other fingerID keeps the Password type
                        // set above.
                        switch (fingerID)
                        {
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                                lIdType = IdentificationType.Card10x80;
                                break;
                            case 6:
                            case 7:
                            case 8:
                            case 9:
                            case 10:
                                lIdType = IdentificationType.Card13x56;
                                break;

                        }
                        break;
                    case DeviceIdentificationType.Face:
                        lIdType = IdentificationType.Talrilia;
                        break;
                    default:
                        lIdType = IdentificationType.Password;
                        break;
                }
                var lIdentification = prvDevice.GetRemoteUser(employeeCode, lIdType, false);
                if (lIdentification != null)
                {
                    if (identificationInfo == null)
                    {
                        identificationInfo = new TerminalIdentificationInfo();
                    }
                    switch (lIdentification.IdentificationType)
                    {
                        case IdentificationType.Card10x80:
                        case IdentificationType.Card13x56:
                        case IdentificationType.Card125K:
                        case IdentificationType.Card13x56Evo:
                        case IdentificationType.Card13x56Mifare1K:
                        case IdentificationType.Card13x56Mifare1K7B:
                        case IdentificationType.Card13x56Mifare4K:
                        case IdentificationType.Card13x56MifarePlus:
                        case IdentificationType.Card13x56MifareUltralight:
                        case IdentificationType.Card13x56Mifare7B:
                            // The record length counts the 4-byte type prefix. Example: a 500-byte
                            // template is written with length 504, which SetEmployee splits back
                            // into a type code and 500 bytes.
                            var lTypeBinary = BitConverter.GetBytes((int)lIdentification.IdentificationType);
                            using (var lMem = new MemoryStream())
                            {
                                var lBinary = new BinaryWriter(lMem);
                                lBinary.Write(1);
                                lBinary.Write(lIdentification.Finger.Length + lTypeBinary.Length);
                                lBinary.Write(lTypeBinary);
                                lBinary.Write(lIdentification.Finger);
                                identificationInfo.IdentificationInfo = new IdentificationInfo() { IdentificationType = DeviceIdentificationType.Finger, IdentificationData = lMem.ToArray() };
                            }
                            break;
                        case IdentificationType.Card:
                            if (lIdentification.Card != null)
                            {
                                // The card number is sent as at least eight hex digits, matching
                                // GetEmployees, so both paths produce the same card text.
                                identificationInfo.IdentificationInfo = new IdentificationInfo() { IdentificationType = DeviceIdentificationType.Card, IdentificationData = CommonUtility.ConvertCardsToBinary(((long)lIdentification.Card).ToString("X8")) };
                            }
                            break;
                        case IdentificationType.Password:
                            if (lIdentification.Password != null)
                            {
                                identificationInfo.IdentificationInfo = new IdentificationInfo() { IdentificationType = DeviceIdentificationType.Password, IdentificationData = Encoding.UTF8.GetBytes(lIdentification.Password.ToString()) };
                            }
                            break;
                        case IdentificationType.FaceCode:
                        case IdentificationType.Face18:
                        case IdentificationType.Face20:
                        case IdentificationType.Face20Full:
                        case IdentificationType.WelnebexFace10:
                        case IdentificationType.WelnebexFace10Full:
                        case IdentificationType.WelnebexFace18:
                        case IdentificationType.WelnebexFace18Full:
                        case IdentificationType.WelnebexFace20Full:
                        case IdentificationType.Talrilia:
                            if (lIdentification.Face != null)
                            {
                                using (var lMem = new MemoryStream())
                                {
                                    var lBinary = new BinaryWriter(lMem);
                                    // The count is always 1 here, because a single face is
                                    // returned.
                                    lBinary.Write(1);
                                    lBinary.Write((lIdentification.Face.Length));
                                    lBinary.Write(lIdentification.Face);
                                    identificationInfo.IdentificationInfo = new IdentificationInfo() { IdentificationType = DeviceIdentificationType.Face, IdentificationData = lMem.ToArray() };
                                }
                            }
                            break;
                        case IdentificationType.All:
                            break;
                        case IdentificationType.IDCardOnlyIdentification:
                            break;
                        case IdentificationType.IDCardOnlyVerification:
                            break;
                        case IdentificationType.IDCardVerification:
                            break;
                        case IdentificationType.PasswordCardVerification:
                            break;
                        case IdentificationType.PasswordIdentification:
                            break;
                        case IdentificationType.PasswordVerification:
                            break;
                        case IdentificationType.None:
                            break;
                    }
                    return Result.Successful;
                }
            }
            return Result.NotImplemented;
        }
        #endregion
        #region Events
        public event EventHandler Disposed;
        /// <summary>
        /// The new modifier hides the inherited Message event wherever the instance is referenced
        /// as WelnebexServer.
        /// </summary>
        public new event EventHandler<MessageEventArgs> Message;
        #endregion


    }
}
