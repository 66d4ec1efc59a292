/*
 * Turns exported traffic files into TrafficLog lists, fetches employees one by one, acknowledges
 * marked traffic in batches and pushes the clock to the device at set hours. Device calls are
 * started here, but their answers come back through callbacks. DoWork makes them blocking: under a
 * lock on the instance it clears prvResultCall, resets prvManualResetEvent and records
 * prvExpectedResult, starts the call, then waits for a callback to fill prvResultCall and set the
 * event. MarkTraffic collects MarkValue entries in prvMarkList, and SendMarkTraffic flushes them
 * once the count matches prvMarkCount or MarkCountThreshold.
 */
namespace Minolin.DeviceConsole.PlugIn.TiaraNew
{
    using Minolin.DeviceConsole.Service.PlugIn;
    using Solmevel.PlugInManagement;
    using ConnectionState = Solmevel.PlugInManagement.ConnectionState;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Sockets;
    using System.Text;
    using Minolin.Utility.Fingerprint;
    using Minolin.Utility.Fingerprint.Union;
    using Solmevel;
    using Solmevel.Localization;
    using MinolinTiara.Api.Definition;
    using MinolinTiara.Api;
    using MinolinTiara.Api.Helpers;
    using System.Data;
    using Solmevel.Threading;
    using System.IO;
    using MinolinTiara.Protocol.Log;
    using MinolinTiara.Api.CallBacks;
    using System.Threading;

    public abstract partial class TiaraServer : DevicePlugIn
    {
        /// <summary>
        /// First tries to decrypt the buffer and parse the decrypted text; if the decryptor reports
        /// failure, the raw bytes are parsed as plain text instead. Both paths return Result.Done,
        /// so unreadable data shows up only as a short or empty traffics list.
        /// </summary>
        public override Result ConvertFileTraffic(byte[] treafficData, out List<TrafficLog> traffics)
        {
            // Parses a text stream line by line into TrafficLog entries. The empty catch silently
            // drops any line that throws while parsing (too few fields, a bad number or a bad
            // date), so one malformed line does not stop the rest.
            Func<MemoryStream, List<TrafficLog>> AppendTraffic = (ssk) =>
            {
                List<TrafficLog> traffics2 = new List<TrafficLog>();
                // Disposing the reader also disposes the stream passed in, so each stream can be
                // parsed only once.
                using (System.IO.StreamReader reader = new System.IO.StreamReader(ssk))
                {
                    while (!reader.EndOfStream)
                    {
                        string line = reader.ReadLine();

                        // Blank and whitespace-only lines are skipped before any splitting.
                        if (!string.IsNullOrEmpty(line) && !string.IsNullOrWhiteSpace(line))
                        {
                            TrafficLog trafficLog = null;
                            try
                            {
                                // Fields are split on the quote-comma-quote sequence: 0 is the
                                // employee code, 1 the time, 2 the date, 3 a hex event code and 4
                                // a comma-separated list of verification device numbers.
                                // RemoveEmptyEntries drops empty fields, which shifts the later
                                // indexes.
                                string splitcharecter = "\",\"";
                                var datas = line.Split(new string[] { splitcharecter }, StringSplitOptions.RemoveEmptyEntries);
                                // Field 3 is read as hexadecimal; for example "E2" parses to 226,
                                // which the switch maps to Normal.
                                var code = int.Parse(datas[3], System.Globalization.NumberStyles.HexNumber);
                                var verificationType = datas[4].Split(',');
                                // Exit is the default, so a code not listed below still produces
                                // an Exit entry and is not rejected.
                                var trafficType = TrafficType.Exit;

                                switch (code)
                                {
                                    case 226:
                                        trafficType = TrafficType.Normal;
                                        break;
                                    case 235:
                                        trafficType = TrafficType.Entrance;
                                        break;
                                    case 204:
                                        trafficType = TrafficType.StartOvertime;
                                        break;
                                    case 236:
                                        trafficType = TrafficType.EndOvertime;
                                        break;
                                    case 237:
                                        trafficType = TrafficType.Exit;
                                        break;

                                }
                                var identificationMode = IdentificationMode.Card;
                                List<VerificationDevices> verifications = new List<VerificationDevices>();
                                // Each item is parsed and cast straight to VerificationDevices; a
                                // non-numeric item throws, and the whole line is dropped.
                                foreach (var item in verificationType)
                                {
                                    verifications.Add((VerificationDevices)int.Parse(item));
                                }

                                // The whole list of devices is reduced to a single
                                // IdentificationMode, replacing the Card initial value.
                                identificationMode = ConvertVerificationDevices(verifications);

                                // The date field gives midnight of that day, and the time field's
                                // hours, minutes and seconds are added one by one. A time of
                                // 08:30:15 gives 08:30:15 on that date; days and milliseconds in
                                // the TimeSpan are ignored.
                                var pD = ShamsiDate.Parse(datas[2]).ToDateTime();
                                var tempTime = TimeSpan.Parse(datas[1]);
                                pD = pD.AddHours(tempTime.Hours);
                                pD = pD.AddMinutes(tempTime.Minutes);
                                pD = pD.AddSeconds(tempTime.Seconds);
                                // Field 0 still carries the line's opening quote, so the quote is
                                // removed before parsing the code as a 64-bit number.
                                trafficLog = new TrafficLog(pD, Int64.Parse(datas[0].Replace("\"", "")), trafficType, 0, null, identificationMode);


                            }
                            catch
                            {

                            }
                            if (trafficLog != null)
                            {
                                traffics2.Add(trafficLog);
                            }
                        }
                    }
                }
                return traffics2;
            };
            bool result = true;


            using (MemoryStream stream = new MemoryStream(treafficData))
            {
                // The out list is assigned before decryption so it is empty, not null, if nothing
                // parses.
                traffics = new List<TrafficLog>();

                using (System.IO.MemoryStream stream2 = new MemoryStream())
                {
                    // The asynchronous decryptor is waited on synchronously; its boolean result
                    // decides which stream gets parsed.
                    var rr = TiaraEncryptionManager.Instance.DecryptLogStreamAsync(stream, stream2);
                    rr.Wait();
                    result = rr.Result;
                    if (result)
                    {
                        // Rewind so the reader starts at the first decrypted byte and not at the
                        // position where writing stopped.
                        stream2.Position = 0;
                        traffics = AppendTraffic(stream2);
                    }

                }

            }
            if (!result)
            {
                // A fresh stream over the original bytes is needed here because the first stream
                // has already been read and disposed.
                using (MemoryStream stream = new MemoryStream(treafficData))
                {
                    traffics = AppendTraffic(stream);

                }
            }

            return Result.Done;
        }

        public override Result SetTimeZone(TimeZoneInfo TimeZone)
        {
            // Only stores the zone in the TimeZone property; nothing is sent to the device.
            SendMessage("start SetTimeZone Is", MessageType.Resive);
            this.TimeZone = TimeZone;
            return Result.Done;
        }

        public override Result GetEmployeeExtraPropartySchema(string culture, out SettingInfo extraProparty)
        {
            // The schema is built from an embedded resource under TiaraEmployeeCategoryName; the
            // culture argument is not used.
            extraProparty = SettingInfo.GetSettingInfo(Properties.Resources.EmployeeExtraProparty, TiaraEmployeeCategoryName);

            return Result.Done;
        }

        #region Overrides of DevicePlugIn

        /// <summary>
        /// Requests device logs from ten minutes before now, given as an epoch value. DoWork calls
        /// it when the wait ends without a result; the call's return value is not checked.
        /// </summary>
        public void GetDeviceLog()
        {
            var lastTest = new MinolinTiara.Api.Models.DeviceLogModel(null, 0, StaticHelpers.GetEpochTime(DateTime.Now.AddMinutes(-10)), 0, 0);
            TiaraServerManagerPrivate.GetDeviceLogAsyncTask(prvTerminalName, lastTest);
        }

        /// <summary>
        /// Timeout and DeviceName are read from this plug-in's own values. A missing Timeout or
        /// DeviceName is reported as Mandatory on "Timeout", and a Timeout under 10 seconds as
        /// InvalidType.
        /// </summary>
        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            string DeviceName = GetValue("DeviceName").CastDir<string>();
            ushort port = GetValue("Port").CastDir<ushort>();
            checkResults = new List<ParameterCheckResult>();
            if (GetValue("Timeout") == null || DeviceName == null)
            {
                checkResults.Add(new ParameterCheckResult(CheckResult.Mandatory, "Timeout"));
            }

            if (GetValue("Timeout").CastDir<ushort>() < 10)
            {
                checkResults.Add(new ParameterCheckResult(CheckResult.InvalidType, "Timeout"));
            }

            // Any row whose Port equals this port is flagged, whether or not its DeviceName
            // matches, because the second operand of the || already covers the first. Each Port
            // cell must be a string that parses as ushort, or the lambda throws.
            if (parameterValues.Rows.Cast<DataRow>().Any(n =>
           {
               string deviceName = (string)n["DeviceName"];
               ushort portx = ushort.Parse((string)n["Port"]);
               return ((deviceName == DeviceName && portx == port) || port == portx);
           }))
                checkResults.Add(new ParameterCheckResult(CheckResult.Mandatory, "DeviceName"));
        }

        /// <summary>
        /// Blocking wrapper for a request whose answer arrives through a callback. The lock runs
        /// one request at a time per instance, so only one caller waits on prvManualResetEvent at
        /// once. With timeOut null the Timeout property is used; a setting of 15 waits 15000 ms.
        /// </summary>
        protected Result DoWork<T>(Action func, out T result, string functionName, ExpectedResult expectedResult = ExpectedResult.None, int? timeOut = null)
        {
            lock (this)
            {
                result = default(T);
                if (ConnectionState == ConnectionState.Connected)
                {
                    // The shared fields are reset before func runs, so a stale result or an event
                    // left set by the previous call is not taken as this call's answer.
                    prvResultCall = null;
                    prvManualResetEvent.Reset();
                    prvExpectedResult = expectedResult;
                    SendMessage("DO Work in function:" + functionName + " start Call By result", MessageType.Forward);
                    // Unlike the non-generic overload, this one does not catch exceptions from
                    // func, so they leave the method.
                    func();



                    SendMessage(string.Format("DO Work in function:{0} start Wait {1} By result", functionName, timeOut ?? Timeout), MessageType.Forward);
                    if (prvManualResetEvent.WaitOne(timeOut ?? Timeout))
                    {

                        // The event was set but no value arrived: logs are requested for diagnosis
                        // and IoEsspection is returned.
                        if (prvResultCall == null)
                        {
                            GetDeviceLog();
                            SendMessage(string.Format("DeviceName: {0} in function: {1} ResultCall is null By result", prvTerminalName, functionName), MessageType.ErrorMessage);
                            return Result.IoEsspection;
                        }
                        // The cast throws InvalidCastException if the callback stored a value of a
                        // type other than T.
                        result = (T)prvResultCall;
                        return Result.Done;
                    }
                    SendMessage(string.Format("DeviceName: {0} call function {1} timeout By result", prvTerminalName, functionName), MessageType.ErrorMessage);
                    return Result.IoTimeOut;

                }
                // When not connected, func is never called and IoTimeOut is returned.
                return Result.IoTimeOut;
            }
        }

        /// <summary>
        /// Same handshake as DoWork&lt;T&gt;, but with no result value and always the Timeout
        /// property. Exceptions from func are logged and swallowed, and the method still waits, so
        /// a call that failed to start usually ends in the timeout branch.
        /// </summary>
        protected Result DoWork(Action func, string functionName, ExpectedResult expectedResult = ExpectedResult.None)
        {
            lock (this)
            {
                if (ConnectionState == ConnectionState.Connected)
                {
                    prvResultCall = null;
                    prvManualResetEvent.Reset();
                    prvExpectedResult = expectedResult;
                    SendMessage("DO Work in function:" + functionName + " start Call without result", MessageType.Forward);
                    try
                    {
                        func();
                    }
                    catch (Exception ex)
                    {
                        SendMessage("DO Work in function:" + functionName + " action error Message : " + ex.Message + " Inner Message " + ex.InnerException?.Message + " without result", MessageType.Forward);
                    }

                    SendMessage(string.Format("DO Work in function:{0} start Wait {1} without result", functionName, Timeout), MessageType.Forward);
                    if (prvManualResetEvent.WaitOne(Timeout))
                    {

                        if (prvResultCall == null)
                        {
                            GetDeviceLog();
                            SendMessage(string.Format("DeviceName: {0} in function: {1} ResultCall is null without result", prvTerminalName, functionName), MessageType.ErrorMessage);
                            return Result.IoEsspection;
                        }
                        return Result.Done;
                    }
                    SendMessage(string.Format("DeviceName: {0} call function {1} timeout without result", prvTerminalName, functionName), MessageType.ErrorMessage);
                    // Here a timeout returns IoEsspection, and IoTimeOut is kept for the
                    // not-connected case below.
                    return Result.IoEsspection;

                }
                SendMessage($"DeviceName: {prvTerminalName} in function: {functionName} still not connected without result", MessageType.ErrorMessage);

                return Result.IoTimeOut;
            }
        }

        /// <summary>
        /// Maps finger numbers by mirroring 1 to 5 (1 and 5 swap, 2 and 4 swap, 3 stays) and
        /// passing 6 to 10 through. Both branches apply the same mirror, so the flag does not
        /// change the result for 1 to 10. Any other value, including 0, gives 1.
        /// </summary>
        private int ConvertFingerID(int fingerID, bool virdi = true)
        {
            if (virdi)
            {
                switch (fingerID)
                {
                    case 1:
                        return 5;   //5
                    case 2:
                        return 4;   //4
                    case 3:
                        return 3;   //3
                    case 4:
                        return 2;   //2
                    case 5:
                        return 1;   //1
                    case 6:
                        return 6;   //6
                    case 7:
                        return 7;   //7
                    case 8:
                        return 8;   //8
                    case 9:
                        return 9;   //9
                    case 10:
                        return 10;  //10

                    default:
                        break;
                }
            }
            else
            {
                switch (fingerID)
                {
                    case 5:
                        return 1;   //5
                    case 4:
                        return 2;   //4
                    case 3:
                        return 3;   //3
                    case 2:
                        return 4;   //2
                    case 1:
                        return 5;   //1
                    case 6:
                        return 6;   //6
                    case 7:
                        return 7;   //7
                    case 8:
                        return 8;   //8
                    case 9:
                        return 9;   //9
                    case 10:
                        return 10;  //10

                    default:
                        break;
                }
            }

            return 1;
        }

        /// <summary>
        /// The stored Timeout is in seconds and is converted to milliseconds for WaitOne; 30
        /// becomes 30000.
        /// </summary>
        public int Timeout => GetValue("Timeout").CastDir<ushort>() * 1000;
        internal TimeZoneInfo TimeZone { get; set; }

        /// <summary>
        /// Fetches each requested employee with its own blocking DoWork call and turns the reply
        /// into an Employee with one IdentificationInfo for each kind of credential present. The
        /// first failed fetch returns its error at once, while employees already delivered stay
        /// delivered. A callback that returns false stops the loop, and the method still returns
        /// Done.
        /// </summary>
        public override Result GetEmployees(List<long> employeeCodes, Func<Employee, bool> employeeReadyCallback)
        {
            foreach (long employeecode in employeeCodes)
            {

                var getEmpRes = DoWork(() =>
                {
                    TiaraServerManagerPrivate.GetUserInfoAsyncTask(new MinolinTiara.Api.Models.UserIdModel() { UserId = employeecode }, prvTerminalName);
                }, out MinolinTiara.Api.Models.UserInfoModel tiaraEmployee, "GetEmployee", ExpectedResult.GetEmployee);
                if (getEmpRes != Result.Done)
                    return getEmpRes;
                System.Threading.Thread.Sleep(50);

                Employee employee = new Employee();
                employee.FullName = tiaraEmployee.Name;
                if (string.IsNullOrEmpty(employee.FullName))
                    employee.FullName = string.Empty;
                employee.EmployeeCode = tiaraEmployee.Id;
                employee.IdentificationInfos = new List<IdentificationInfo>();
                employee.IdentificationType = (IdentificationMode)ConvertIdentificationType((int)tiaraEmployee.VerificationType, true);
                // Only level 1 sets IsAdmin; other levels leave the default.
                if (tiaraEmployee.Level == 1)
                    employee.IsAdmin = true;
                employee.Inclusive = !tiaraEmployee.Locked;

                if (tiaraEmployee.Image != null)
                {
                    // The image is copied into a new array, so the Employee does not share the
                    // reply's buffer.
                    employee.ImageData = new byte[tiaraEmployee.Image.Length];
                    Buffer.BlockCopy(tiaraEmployee.Image, 0, employee.ImageData, 0, tiaraEmployee.Image.Length);
                }

                if (tiaraEmployee.Fingerprints != null && tiaraEmployee.Fingerprints.Length != 0)
                {
                    IdentificationInfo fingerPrintIdentificationInfo = new IdentificationInfo();
                    fingerPrintIdentificationInfo.IdentificationType = DeviceIdentificationType.Finger;
                    // ConvertToBinary packs the templates together with the id narrowed to int; a
                    // null result means no finger entry is added.
                    var data = ConvertToBinary(tiaraEmployee.Fingerprints, (int)tiaraEmployee.Id);
                    if (data != null)
                    {
                        fingerPrintIdentificationInfo.IdentificationData = data;
                        employee.IdentificationInfos.Add(fingerPrintIdentificationInfo);
                    }
                }

                if (tiaraEmployee.Cards != null && tiaraEmployee.Cards.Length != 0)
                {
                    IdentificationInfo cardIdentificationInfo = new IdentificationInfo();
                    for (int i = 0; i < tiaraEmployee.Cards.Length; i++)
                    {
                        tiaraEmployee.Cards[i] = tiaraEmployee.Cards[i];
                    }
                    cardIdentificationInfo.IdentificationData = CommonUtility.ConvertCardsToBinary(tiaraEmployee.Cards);
                    cardIdentificationInfo.IdentificationType = DeviceIdentificationType.Card;
                    employee.IdentificationInfos.Add(cardIdentificationInfo);
                }

                if (!string.IsNullOrEmpty(tiaraEmployee.Password))
                {
                    IdentificationInfo passwordIdentificationInfo = new IdentificationInfo();
                    // The password is encoded as UTF-16 and then converted to Encoding.Default,
                    // which is the system code page on .NET Framework and UTF-8 on .NET Core.
                    passwordIdentificationInfo.IdentificationData = Encoding.Convert(Encoding.Unicode, Encoding.Default, Encoding.Unicode.GetBytes(tiaraEmployee.Password));
                    passwordIdentificationInfo.IdentificationType = DeviceIdentificationType.Password;
                    employee.IdentificationInfos.Add(passwordIdentificationInfo);
                }

                if (tiaraEmployee.Faces != null && tiaraEmployee.Faces.Length != 0)
                {
                    IdentificationInfo FaceIdentificationInfo = new IdentificationInfo();
                    // Face data layout: a 4-byte template count, then for each template a 4-byte
                    // length followed by its bytes, in BitConverter's machine byte order. Two
                    // templates of 100 and 120 bytes give 4 + (4+100) + (4+120) = 232 bytes.
                    List<byte> data = new List<byte>();
                    data.AddRange(BitConverter.GetBytes(tiaraEmployee.Faces.Length));

                    tiaraEmployee.Faces.ForEach(n =>
                    {
                        data.AddRange(BitConverter.GetBytes(n.Template.Length));
                        data.AddRange(n.Template);
                    });

                    FaceIdentificationInfo.IdentificationType = DeviceIdentificationType.Face;
                    FaceIdentificationInfo.IdentificationData = data.ToArray();
                    employee.IdentificationInfos.Add(FaceIdentificationInfo);
                }
                SendMessage($"DeviceName : {prvTerminalName} UserCode:{employee.EmployeeCode}");
                // An employee with no credentials is logged but not passed to the callback. With a
                // null callback the comparison with false fails, so the loop goes on.
                if (employee.IdentificationInfos?.Count() > 0)
                {
                    if ((employeeReadyCallback?.Invoke(employee)) == false)
                    {
                        break;
                    }
                }
                else
                {
                    SendMessage("Employee IdentificationInfos Is Empty", MessageType.ErrorMessage);
                }
            }

            return Result.Done;
        }

        /// <summary>
        /// ارسال تراکنش هایی که لاگ گرفته شده
        /// </summary>
        /// <param name="mark">تراکنش لاگ گرفته می شود</param>
        /// <param name="progressReport">نحوه ی دانلود تراکنش ها را تعیین می کند</param>
        public override void MarkTraffic(object mark, IProgressReport progressReport)
        {

            // A null mark is ignored. Otherwise the mark is tied to its progress reporter so
            // SendMarkTraffic can group by it.
            if (mark != null)
            {
                var markVal = (MarkValue)mark;
                markVal.Progress = progressReport;
                prvMarkList.Add(markVal);
                SendMessage($"Traffic Mark this.prvMarkList.Count : {prvMarkList.Count} Mark Counter : {prvMarkCount}  - MarkCountThreshold : {MarkCountThreshold}");
                // The flush runs only on exact equality. With prvMarkCount 7 and a threshold of
                // 50, the seventh mark sends the batch.
                if (prvMarkList.Count == prvMarkCount || prvMarkList.Count == MarkCountThreshold)
                {
                    lock (this)
                    {
                        SendMarkTraffic();
                    }
                }

            }
        }

        /// <summary>
        /// Groups pending marks by progress reporter and, for each group, sends the successful IDs
        /// as synced and the failed IDs as failed, one batch each. Each batch lowers prvMarkCount,
        /// advances the reporter's counter by the number of IDs sent, and removes those entries
        /// from prvMarkList.
        /// </summary>
        private void SendMarkTraffic()
        {
            MinolinTiara.Api.Models.TrafficLogSyncMarkModel trafficAcknowledge = new MinolinTiara.Api.Models.TrafficLogSyncMarkModel();

            // GroupBy buffers every group when enumeration starts, so the RemoveAll calls inside
            // the loop do not disturb the iteration.
            var groupedValues = prvMarkList.GroupBy(n => n.Progress);
            foreach (var item in groupedValues)
            {
                if (item.Any(n => n.IsSuccess) == true)
                {
                    trafficAcknowledge.Ids = item.Where(n => n.IsSuccess).Select(n => n.ID).ToArray();
                    foreach (var id in trafficAcknowledge.Ids)
                    {
                        SendMessage($"Traffic Mark Success ID : {id}");
                    }
                    TiaraServerManagerPrivate.BatchMarkTrafficLogSyncedTask(prvTerminalName, trafficAcknowledge);

                    prvMarkCount = prvMarkCount - trafficAcknowledge.Ids.Length;
                    item.Key?.AtomicAddConter(trafficAcknowledge.Ids.Length);


                    prvMarkList.RemoveAll(n => trafficAcknowledge.Ids.Any(s => s == n.ID) && n.IsSuccess);
                }
                // A fresh model is created so the failure batch cannot reuse the success IDs.
                trafficAcknowledge = new MinolinTiara.Api.Models.TrafficLogSyncMarkModel();
                if (item.Any(n => n.IsSuccess == false) == true)
                {
                    trafficAcknowledge.Ids = item.Where(n => !n.IsSuccess).Select(n => n.ID).ToArray();
                    foreach (var id in trafficAcknowledge.Ids)
                    {
                        SendMessage($"Traffic Mark Fail ID : {id}");
                    }
                    TiaraServerManagerPrivate.BatchMarkFailLogSyncedTask(prvTerminalName, trafficAcknowledge);

                    prvMarkCount = prvMarkCount - trafficAcknowledge.Ids.Length;

                    item.Key?.AtomicAddConter(trafficAcknowledge.Ids.Length);
                    // The null-conditional makes a null reporter compare as false, so item.Key is
                    // non-null on the next line. Above 98 percent the reporter's result is marked
                    // Done.
                    if (item.Key?.Proscess() > 98.0f)
                    {
                        item.Key.result = Result.Done;
                    }

                    prvMarkList.RemoveAll(n => trafficAcknowledge.Ids.Any(s => s == n.ID) && !n.IsSuccess);
                }


                // Repeated after both batches, so a group that had only successes can also be
                // marked Done.
                if (item.Key?.Proscess() > 98.0f)
                {
                    item.Key.result = Result.Done;
                }
            }
        }
        /// <summary>
        /// Pushes the current time to the device at most once per window, either 02:00 to 04:00 or
        /// 14:00 to 16:00 local time. prvIsUpdateDateTime is set again each time the method runs
        /// outside these windows. It is cleared inside the action, so later calls in the same
        /// window do nothing.
        /// </summary>
        private void UpdateTime()
        {
            var dt = DateTime.Now;
            if ((dt.Hour >= 2 && dt.Hour < 4) || (dt.Hour >= 14 && dt.Hour < 16))
            {
                if (prvIsUpdateDateTime)
                {

                    // If the device is not connected, DoWork skips the action and the flag stays
                    // set, so a later call in the same window tries again.
                    this.DoWork(() =>
                    {
                        dt = DateTime.Now;
                        // The time sent is read again at this point, not taken from the window
                        // check, and is given as an epoch value.
                        var dtmodel = new MinolinTiara.Api.Models.DateModel(StaticHelpers.GetEpochTime(DateTime.Now));
                        TiaraServerManagerPrivate.SetDateTimeAsyncTask(dtmodel, prvTerminalName);
                        base.SendMessage($"(UpdateTime Auto) DateTime:{dtmodel}, TimeZone:{TimeZoneInfo.Local}");

                        prvIsUpdateDateTime = false;
                    }, "SetGeneralSetting", ExpectedResult.SetGeneralSetting);

                }
            }
            else
            {
                prvIsUpdateDateTime = true;
            }
        }


        /// <summary>
        /// No errors are tracked, so an empty list is always returned.
        /// </summary>
        public override List<PlugInError> GetError(string culture)
        {
            return new List<PlugInError>();
        }

        public override void CleanError()
        {
        }
        #endregion Overrides of DevicePlugIn
        private void ReceiveFingerCall()
        {
            // Starts a remote fingerprint capture on the terminal; the return value is not waited
            // on or checked.
            TiaraServerManagerPrivate.RemoteFingerprintRequestAsyncTask(prvTerminalName, 0);
        }

        private void ReceiveCardCall()
        {

            // Starts a remote card read on the terminal with 0 as the second argument, the same as
            // the fingerprint request.
            TiaraServerManagerPrivate.RemoteCardRequestAsyncTask(prvTerminalName, 0);
        }

    }
}
