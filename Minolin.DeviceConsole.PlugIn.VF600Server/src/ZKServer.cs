/*
 * Drives a networked attendance terminal through the zkemkeeper CZKEM COM object, and runs every
 * SDK call on one STA dispatcher thread so that calls never overlap. Connect marks the state
 * Connecting and queues ConnectPrivate. That method connects, can drain the real-time log, and
 * reports ReadyToRun, which methods such as GetTraffics and SetEmployee check first. Failed SDK
 * calls go through GetErorrAndReconnect, which turns the last SDK error into a Result and can
 * schedule a delayed retry, while a timer forces a reconnect every ReconnectPeriod hours. Employee
 * writes run as a BeginOperation, SetEmployee, EndOperation session, and GetEmployees reads the
 * cache that GetEmployeeSummaryInformations fills.
 */
using Solmevel;
using Solmevel.PlugInManagement;
using Solmevel.Threading;
using Minolin.DeviceConsole.Service.PlugIn;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using zkemkeeper;
using ConnectionState = Solmevel.PlugInManagement.ConnectionState;

namespace Minolin.DeviceConsole.PlugIn.VF600Server
{
    [Category(0, "Password", new DeviceIdentificationType[] { DeviceIdentificationType.Callcatch_ZKStringIdentity })]
    [Category(1, "Card", new DeviceIdentificationType[] { DeviceIdentificationType.Callcatch_ZKSmartCard })]
    [PlugInParameter("Password", typeof(int?))]
    [PlugInParameter("ReconnectTimeout", typeof(byte?), "Reconnect Timeout (s)", DefaultValue = "10")]
    [PlugInParameter("ReconnectPeriod", typeof(byte?), "Reconnect Period (h)", DefaultValue = "12")]
    [PlugInParameter("IsUnicode", typeof(bool), "Is Unicode", DefaultValue = "false")]
    public abstract partial class ZKServer : ServerDevicePlugIn
    {
        // Sizes prvTempBuffer in the constructor. 131072 is 128 × 1024, so the buffer is 128 KiB.
        // The constant and the buffer are both protected, so derived plug-ins can reach them.
        protected const int BufferLenght = 131072;

        // Milliseconds in one hour, 60 × 60 × 1000. It is multiplied by the byte-valued
        // ReconnectPeriod, so the largest product, 255 × 3600000 = 918000000, still fits in the
        // int due time that Timer.Change takes.
        protected const int HourMillisecond = 3600000;

        // The one thread that talks to the device. Work reaches it through BeginInvoke, which only
        // queues, Invoke, which waits, or Helper.CustomInvoke, which also hands back a dispatch
        // code and a Result. Because there is a single thread, two SDK calls never run at the same
        // time.
        private Dispatcher prvDispatcher;

        // The SDK object for the terminal. Each call on it in this class is made from a delegate
        // running on prvDispatcher. GetFingers and GetFaces receive it as an argument from inside
        // such a delegate.
        private CZKEM prvFace;

        private AutoResetEvent prvSleep;

        protected byte[] prvTempBuffer;

        private const int TimeCheckConnction = 2000;

        // True once ReadAllFingerTemplate has buffered the templates. Only EndOperation sets it
        // back to false.
        private bool prvBufferFinger = false;

        // Employee cache keyed by employee code. BeginOperation creates it empty,
        // GetEmployeeSummaryInformations refills it, and EndOperation clears it and sets it to
        // null. GetEmployees calls ContainsKey on it without a null check, so one of the first two
        // must run after the last EndOperation.
        private Dictionary<long, Employee> prvEmployee;

        // Drives the periodic forced reconnect. The constructor creates it with no due time, so it
        // stays idle until Connect arms it. Its callback, ReconectTimer, runs on a thread-pool
        // thread, not on prvDispatcher.
        private Timer prvTimerReconnectPeriod;

        // When true, the next SetEmployee call with a non-empty list opens an SDK batch update
        // before writing. BeginOperation sets it, and SetEmployee or EndOperation clears it.
        private bool prvSetUsers = false;

        // Pending flush for an open batch update. SetEmployee stores it after a list in which
        // every employee succeeded, and EndOperation runs it and clears it. While it is non-null,
        // BeginOperation does not set prvSetUsers, so no second batch is opened.
        private Func<Result> prvEndGetUsers = null;

        // Chooses how names are encoded on the device. It is reread from the IsUnicode parameter
        // at the start of each queued connection attempt, so a changed parameter takes effect on
        // the next connect.
        private bool prvIsUnicode;

        public ZKServer()
        {
            prvTempBuffer = new byte[BufferLenght];
            prvSleep = new AutoResetEvent(false);
            // InitializeFace is passed as the dispatcher's start handler, and the thread uses the
            // STA apartment at the lowest priority. Every later device call is queued onto this
            // thread.
            prvDispatcher = Dispatcher.Create(new EventHandler(InitializeFace), null, ApartmentState.STA, ThreadPriority.Lowest);
            prvTimerReconnectPeriod = new Timer(ReconectTimer);
        }

        // The body is empty, so enroll-finger events have no effect in this class.
        private void PrvFace_OnEnrollFingerEx(string EnrollNumber, int FingerIndex, int ActionResult, int TemplateLength)
        {
        }

        // Timer callback for the periodic forced reconnect. After reconnecting it re-arms itself
        // as a one-shot timer (period -1) for another ReconnectPeriod hours, so the default of 12
        // gives 43200000 ms.
        private void ReconectTimer(object f)
        {
            // The disconnect waits for the dispatcher because Connect reports Connecting at once,
            // and the disconnect delegate calls prvFace.Disconnect only while the state is still
            // ReadyToRun. If it ran later, it would skip the SDK disconnect and switch the state
            // to Disconnected. GetErorrAndReconnect would then schedule no retries for the new
            // attempt.
            DisconnectPrivate(invokeWait: true);
            Connect();
            prvTimerReconnectPeriod.Change(this.GetValue("ReconnectPeriod").CastDir<byte>() * HourMillisecond, -1);
        }

        // Reports Succeed without contacting the terminal. Reconnection is driven by the period
        // timer and by the delayed retries that GetErorrAndReconnect schedules.
        public override Result CheckAndReconnect()
        {
            return Result.Succeed;
        }

        public override void Connect()
        {
            SendMessage("Connect Start");
            // Connecting is reported on the caller's thread before the attempt is queued.
            // ConnectPrivate captures the state at queue time and runs its work only when that
            // captured value is Connecting.
            OnConnectionState(ConnectionState.Connecting);
            ConnectPrivate();
            // The one-shot reconnect timer is armed for ReconnectPeriod hours. Disconnect cancels
            // it with Change(-1, -1).
            prvTimerReconnectPeriod.Change(this.GetValue("ReconnectPeriod").CastDir<byte>() * HourMillisecond, -1);
        }

        // Queues one connection attempt and returns without waiting, so the outcome shows only as
        // state changes and messages. It is also the target of the delayed retries that
        // GetErorrAndReconnect schedules, so a failed attempt leads to another call here.
        private void ConnectPrivate()
        {
            SendMessage("ConnectPrivate Start - By BeginInvoke");
            // All CZKEM calls run on the single STA dispatcher thread that InitializeFace sets up,
            // because the COM object belongs to that thread. The current ConnectionState is
            // captured as the argument, so a later state change does not affect this queued
            // attempt.
            uint num = prvDispatcher.BeginInvoke(delegate (object n)
            {
                prvIsUnicode = (bool)GetValue("IsUnicode");
                SendMessage($"Enter Connect Invoke this.ConnectionState:{base.ConnectionState}", MessageType.Debug);
                // The work runs only if the state was Connecting at queue time. A queued retry
                // that arrives after Disconnect or a successful connect does nothing.
                if ((ConnectionState)n == ConnectionState.Connecting)
                {
                    // Password is optional. When it is null, SetCommPassword is not called before
                    // Connect_Net.
                    int? num2 = (int?)GetValue("Password");
                    if (num2.HasValue)
                    {
                        prvFace.SetCommPassword(num2.Value);
                    }
                    SendMessage("ConnectPrivate Connect_Net enter");
                    // The address and port come from the IPAddress and Port parameters, the same
                    // pair that UniqueKey and CheckParameter read.
                    if (prvFace.Connect_Net(GetValue("IPAddress").ToString(), (ushort)GetValue("Port")))
                    {
                        SendMessage("Connect_Net return true");
                        // Without RealTimeTraffic the state goes straight to ReadyToRun after
                        // Connect_Net and no events are registered. Records are then pulled with
                        // GetNewTraffics or GetTraffics.
                        if (RealTimeTraffic)
                        {
                            // The registration must succeed before the terminal is disabled and
                            // the real-time log is read. Any failure along this chain schedules a
                            // delayed retry through GetErorrAndReconnect.
                            if (prvFace.RegEvent(0, 1))
                            {
                                SendMessage("RegEvent return true");
                                // ReadyToRun is reported as soon as events are registered, before
                                // the terminal is disabled. Each failure further down sets
                                // Connecting again before it asks for a retry.
                                OnConnectionState(ConnectionState.ReadyToRun);
                                // The terminal is disabled while the real-time log is drained, and
                                // it is re-enabled afterwards at the EnableDevice(0, true) check.
                                if (prvFace.EnableDevice(0, false))
                                {
                                    SendMessage("EnableDevice (0,false) return true");
                                    if (prvFace.ReadRTLog(0))
                                    {
                                        SendMessage("Device Connected");
                                        OnConnectionState(ConnectionState.ReadyToRun);
                                        // GetRTLog keeps returning true while buffered events
                                        // remain. DoEvents keeps the dispatcher pumping so that
                                        // the OnAttTransactionEx callbacks can be delivered during
                                        // the drain.
                                        while (prvFace.GetRTLog(0))
                                        {
                                            prvDispatcher.DoEvents();
                                        }
                                        if (!prvFace.EnableDevice(0, true))
                                        {
                                            // Connecting is restored before GetErorrAndReconnect
                                            // is called. With a nonzero error code, that method
                                            // returns GeneralError at once while the state is
                                            // ReadyToRun, and it schedules a retry only in the
                                            // Connecting state.
                                            OnConnectionState(ConnectionState.Connecting);
                                            GetErorrAndReconnect(DelayReconect: true);
                                        }
                                    }
                                    else
                                    {
                                        OnConnectionState(ConnectionState.Connecting);
                                        GetErorrAndReconnect(DelayReconect: true, enableDevice: true);
                                    }
                                }
                                else
                                {
                                    OnConnectionState(ConnectionState.Connecting);
                                    GetErorrAndReconnect(DelayReconect: true);
                                }
                            }
                            else
                            {
                                // RegEvent failed while the state is still the Connecting value
                                // set by Connect, so no state change is needed before the retry is
                                // scheduled.
                                GetErorrAndReconnect(DelayReconect: true);
                            }
                        }
                        else
                        {
                            OnConnectionState(ConnectionState.ReadyToRun);
                        }
                    }
                    else
                    {
                        SendMessage("ConnectPrivate Connect_Net return false");
                        // A failed Connect_Net leads to another attempt after ReconnectTimeout
                        // seconds. This repeats until a connect succeeds or the state leaves
                        // Connecting. After Disconnect, for example, the next retry captures
                        // Disconnected, does nothing, and schedules no further retry.
                        GetErorrAndReconnect(DelayReconect: true);
                    }
                }
            }, base.ConnectionState);
            // A nonzero code means the dispatcher did not accept the work item. Only the code is
            // logged; no retry is queued here.
            if (num != 0)
            {
                SendMessage("Invoke return code: " + num, MessageType.Debug);
            }
        }

        // Real-time event raised on the dispatcher thread while the RT log is drained.
        // EnrollNumber must parse as a long, or long.Parse throws inside the event.
        private void prvFace_OnAttTransactionEx(string EnrollNumber, int IsInValid, int AttState, int VerifyMethod, int Year, int Month, int Day, int Hour, int Minute, int Second, int WorkCode)
        {
            SendMessage("OnAttTransactionEx start Call");
            // AttState is passed both through ConvertTrafficType and raw, and VerifyMethod goes
            // through the virtual ConvertIdentificationType, so a subclass mapping also applies to
            // live events. The DateTime constructor throws if the device sends an impossible date
            // or time.
            TrafficAvailableEventArgs employeeCodeEventArgs = new TrafficAvailableEventArgs(null, 0u, 0u, new DateTime(Year, Month, Day, Hour, Minute, Second), long.Parse(EnrollNumber), ConvertTrafficType(AttState), AttState, null, ConvertIdentificationType(VerifyMethod), true, true, null, false);
            OnTrafficReceived(employeeCodeEventArgs);
            SendMessage("OnAttTransactionEx End Call");
        }

        public override Version Version => new Version(1, 0, 0, 0);

        // Reads the attendance records of the last 15 days on the dispatcher and reports each one
        // through OnTrafficReceived. Each of the three paths (read succeeded, read failed, not
        // ready) ends with OnTrafficReceived(null) to close the batch.
        public override Result GetNewTraffics()
        {
            SendMessage("GetNewTraffics Start Call");
            Helper.CustomInvoke(prvDispatcher, delegate (IDisptcherResult n)
            {
                SendMessage("GetNewTraffics Enter CustomInvoke");
                if (base.ConnectionState == ConnectionState.ReadyToRun)
                {
                    // Only records from the last 15 days are requested. For example, at noon on
                    // the 20th the read starts at noon on the 5th.
                    DateTime now = DateTime.Now;
                    now = now.AddDays(-15.0);
                    if (prvFace.ReadLastestLogData(0, 1, now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second))
                    {
                        SendMessage("GetNewTraffics ReadLastestLogData true");
                        string idwEnrollNumber;
                        int idwVerifyMode;
                        int idwInOutMode;
                        int idwYear;
                        int idwMonth;
                        int idwDay;
                        int idwHour;
                        int idwMinute;
                        int idwSecond;
                        int idwWorkcode = 0;
                        uint index = 0u;
                        // Each successful SSR_GetGeneralLogData call yields the next record.
                        // idwWorkcode is passed by ref and reused across calls. long.Parse throws
                        // on a non-numeric enroll number, and that leaves the loop before the end
                        // marker is sent.
                        while (prvFace.SSR_GetGeneralLogData(0, out idwEnrollNumber, out idwVerifyMode, out idwInOutMode, out idwYear, out idwMonth, out idwDay, out idwHour, out idwMinute, out idwSecond, ref idwWorkcode))
                        {
                            // The second argument is a progress value that grows by 2 for each
                            // record: (index + 10) * 2, so it is 20, 22, 24 and so on.
                            // OnTrafficReceived(null) afterwards marks the end of the batch.
                            TrafficAvailableEventArgs employeeCodeEventArgs = new TrafficAvailableEventArgs(null, (index + 10u) * 2u, 1u, new DateTime(idwYear, idwMonth, idwDay, idwHour, idwMinute, idwSecond), long.Parse(idwEnrollNumber), ConvertTrafficType(idwInOutMode), idwInOutMode, null, ConvertIdentificationType(idwVerifyMode), true, false, null, false);
                            OnTrafficReceived(employeeCodeEventArgs);
                            // DoEvents between records keeps the dispatcher pumping during a long
                            // download, as in the real-time drain in ConnectPrivate.
                            prvDispatcher.DoEvents();
                            index++;
                        }
                        // The null end marker follows the last record. When no records were read,
                        // it is the only call.
                        OnTrafficReceived(null);
                    }
                    else
                    {
                        OnTrafficReceived(null);
                        // This result is overwritten by the Succeed assignment below, so a failed
                        // log read still reports success.
                        n.Result = GetErorrAndReconnect();
                        SendMessage("GetNewTraffics ReadLastestLogData false");
                    }
                    n.Result = Result.Succeed;
                }
                else
                {
                    // The end marker is sent even when the device is not ready, so the receiver
                    // still sees the batch end, and DeviceNotReady is returned.
                    OnTrafficReceived(null);
                    n.Result = Result.DeviceNotReady;
                }
            }, out Result custmResult);
            return custmResult;
        }

        // Erases the device's attendance log with ClearGLog. On success this delegate does not
        // assign n.Result. On failure the Result comes from GetErorrAndReconnect.
        public override Result ClearTraffics()
        {
            SendMessage("ClearTraffics Start Call");
            uint num = Helper.CustomInvoke(prvDispatcher, delegate (IDisptcherResult n)
            {
                SendMessage("ClearTraffics Enter CustomInvoke");
                if (base.ConnectionState == ConnectionState.ReadyToRun)
                {
                    if (!prvFace.ClearGLog(0))
                    {
                        n.Result = GetErorrAndReconnect();
                    }
                    else
                    {
                        SendMessage("ClearTraffics ClearGLog return true");
                    }
                }
                else
                {
                    SendMessage("Device not Connected");
                    n.Result = Result.DeviceNotReady;
                }
            }, out Result custmResult);
            // A nonzero dispatch code is logged and reported as GeneralError in place of
            // custmResult. The same check follows the other CustomInvoke calls below that keep the
            // code.
            if (num != 0)
            {
                SendMessage("ClearTraffics SendMessage Error. Code: " + num, MessageType.Error);
                return Result.GeneralError;
            }
            return custmResult;
        }

        // Unsupported. The output is null, so callers must check for UnSupported before using it.
        // The next two methods follow the same pattern.
        public override Result GetCustomTrafficTypes(out List<CustomTrafficType> customTraffics)
        {
            customTraffics = null;
            return Result.UnSupported;
        }

        public override Result GetSupportedStandardTrafficTypes(out List<TrafficType> types)
        {
            types = null;
            return Result.UnSupported;
        }

        public override Result ConvertFileTraffic(byte[] treafficData, out List<TrafficLog> traffics)
        {
            traffics = null;
            return Result.UnSupported;
        }

        public override Result GetSupportedIdentificationTypes(out List<DeviceIdentificationType> types)
        {
            // The select over a fixed array copies three types into a new list on each call. Two
            // of them are the types in the class's Category attributes, and the third is the face
            // template that SetEmployee writes with SetUserFaceStr.
            types = (from n in new DeviceIdentificationType[3]
                {
                    DeviceIdentificationType.Callcatch_ZKStringIdentity,
                    DeviceIdentificationType.Callcatch_ZKSmartCard,
                    DeviceIdentificationType.Callcatch_ZKFaceTemplate
                }
                select n).ToList();
            return Result.Succeed;
        }

        // This overload writes nothing to the device and returns Succeed. Device writes go through
        // the list overload, which is used inside a BeginOperation and EndOperation session.
        public override Result SetEmployee(bool overwrite, Employee employee)
        {
            return Result.Succeed;
        }

        // A null code clears data in bulk with ClearData(0, 5). A given code deletes that user's
        // enrollment data and then the photo named after the code, so code 42 removes "42.jpg".
        // The result of the photo delete is not checked.
        public override Result DeleteEmployee(long? employeeCode)
        {
            SendMessage("DeleteEmployee Start");
            uint num = Helper.CustomInvoke<long?>(prvDispatcher, delegate (IDisptcherResult<long?, object> n)
            {
                if (base.ConnectionState == ConnectionState.ReadyToRun)
                {
                    SendMessage("DeleteEmployee CustomInvoke Enter");
                    if (n.Arg.HasValue)
                    {
                        if (!prvFace.SSR_DeleteEnrollDataExt(0, n.Arg.ToString(), 12))
                        {
                            // With -2 as the accepted code, a failure reporting -2 skips the error
                            // log but still ends as GeneralError, because DelayReconect is false.
                            // Any other nonzero code while ReadyToRun is logged and also gives
                            // GeneralError. A failure whose last error is 0 gives Succeed.
                            n.Result = GetErorrAndReconnect(DelayReconect: false, enableDevice: false, -2);
                        }
                        else
                        {
                            SendMessage("DeleteEmployee SSR_DeleteEnrollDataExt true");
                            prvFace.DeleteUserPhoto(0, n.Arg.ToString() + ".jpg");
                        }
                    }
                    else if (!prvFace.ClearData(0, 5))
                    {
                        SendMessage("DeleteEmployee ClearData false");
                        n.Result = GetErorrAndReconnect();
                    }
                    else
                    {
                        SendMessage("DeleteEmployee ClearData true");
                    }
                }
                else
                {
                    SendMessage("DeleteEmployee device not Conncted");
                    n.Result = Result.DeviceNotReady;
                }
                SendMessage("DeleteEmployee CustomInvoke End");
            }, employeeCode, out Result custmResult);
            if (num != 0)
            {
                SendMessage("DeleteEmployee SendMessage Error. Code: " + num, MessageType.Error);
                return Result.GeneralError;
            }
            SendMessage("DeleteEmployee End");
            return custmResult;
        }

        // Reads the device clock and then the language setting. The language query runs only after
        // a successful time read, and n.Output is set only when both reads succeed. Otherwise the
        // Result comes from GetErorrAndReconnect.
        public override Result GetGeneralSettings(out GeneralSettings setting)
        {
            SendMessage("GetGeneralSettings start");
            uint num = Helper.CustomInvoke(prvDispatcher, delegate (IDisptcherResult<object, GeneralSettings> n)
            {
                SendMessage("GetGeneralSettings CustomInvoke Enter");
                if (base.ConnectionState == ConnectionState.ReadyToRun)
                {
                    bool flag = false;
                    GeneralSettings generalSettings = new GeneralSettings();
                    int idwYear = 0;
                    int idwMonth = 0;
                    int idwDay = 0;
                    int idwHour = 0;
                    int idwMinute = 0;
                    int idwSecond = 0;
                    if (prvFace.GetDeviceTime(0, ref idwYear, ref idwMonth, ref idwDay, ref idwHour, ref idwMinute, ref idwSecond))
                    {
                        SendMessage("GetGeneralSettings GetDeviceTime true");
                        // Date keeps only the year, month and day, and Time carries the hour,
                        // minute and second, the same split that SetGeneralSetting accepts.
                        generalSettings.Date = new DateTime(idwYear, idwMonth, idwDay);
                        generalSettings.Time = new TimeSpan(idwHour, idwMinute, idwSecond);
                        flag = true;
                    }
                    else
                    {
                        SendMessage("GetGeneralSettings GetDeviceTime false");
                    }
                    int pwResult = 0;
                    if (flag && prvFace.GetDeviceInfo(0, 3, ref pwResult))
                    {
                        SendMessage("GetGeneralSettings GetDeviceInfo true");
                        switch (pwResult)
                        {
                            case 0:
                                generalSettings.Language = Language.English;
                                break;
                            case 1:
                                generalSettings.Language = Language.Persian;
                                break;
                            case 2:
                                generalSettings.Language = Language.Arabic_SA;
                                break;
                            default:
                                generalSettings.Language = Language.SystemDefault;
                                break;
                        }
                        n.Output = generalSettings;
                    }
                    else
                    {
                        SendMessage("GetGeneralSettings GetDeviceInfo false");
                        flag = false;
                    }
                    if (!flag)
                    {
                        n.Result = GetErorrAndReconnect();
                    }
                }
                else
                {
                    SendMessage("GetGeneralSettings Device not connected");
                    n.Result = Result.DeviceNotReady;
                }
                SendMessage("GetGeneralSettings CustomInvoke End");
            }, out setting, out Result custmResult);
            if (num != 0)
            {
                SendMessage("GetGeneralSettings SendMessage Error. Code: " + num, MessageType.Error);
                return Result.GeneralError;
            }
            SendMessage("GetGeneralSettings End");
            return custmResult;
        }

        // Writes the clock and the language. The device time is read first so that a partial
        // argument can be merged. With only Date, the device's hour, minute and second are kept.
        // With only Time, its year, month and day are kept. With both, every field is replaced.
        public override Result SetGeneralSetting(GeneralSettings setting)
        {
            SendMessage("SetGeneralSetting start");
            uint num = Helper.CustomInvoke(prvDispatcher, delegate (IDisptcherResult<GeneralSettings, object> n)
            {
                SendMessage("SetGeneralSetting CustomInvoke Enter");
                if (base.ConnectionState == ConnectionState.ReadyToRun)
                {
                    bool flag = true;
                    // These start from the host clock, but GetDeviceTime overwrites them through
                    // ref when it succeeds, and the merge below runs only in that case.
                    DateTime now = DateTime.Now;
                    int num2 = now.Year;
                    int num3 = now.Month;
                    int num4 = now.Day;
                    int num5 = now.Hour;
                    int num6 = now.Minute;
                    int num7 = now.Second;
                    if (prvFace.GetDeviceTime(0, ref num2, ref num3, ref num4, ref num5, ref num6, ref num7))
                    {
                        SendMessage("SetGeneralSetting GetDeviceTime true");
                        if (n.Arg.Date.HasValue && n.Arg.Time.HasValue)
                        {
                            DateTime value = n.Arg.Date.Value;
                            TimeSpan value2 = n.Arg.Time.Value;
                            if (!prvFace.SetDeviceTime2(0, value.Year, value.Month, value.Day, value2.Hours, value2.Minutes, value2.Seconds))
                            {
                                SendMessage("SetGeneralSetting SetDeviceTime2 false Date and Time HasValue");
                                flag = false;
                            }
                        }
                        else if (n.Arg.Date.HasValue)
                        {
                            DateTime value3 = n.Arg.Date.Value;
                            if (!prvFace.SetDeviceTime2(0, value3.Year, value3.Month, value3.Day, num5, num6, num7))
                            {
                                SendMessage("SetGeneralSetting SetDeviceTime2 false Date HasValue");
                                flag = false;
                            }
                        }
                        else if (n.Arg.Time.HasValue)
                        {
                            TimeSpan value4 = n.Arg.Time.Value;
                            if (!prvFace.SetDeviceTime2(0, num2, num3, num4, value4.Hours, value4.Minutes, value4.Seconds))
                            {
                                SendMessage("SetGeneralSetting SetDeviceTime2 false Time HasValue");
                                flag = false;
                            }
                        }
                    }
                    else
                    {
                        // When the clock cannot be read, no time is written and flag stays true.
                        // The language is still set, and this failure alone does not produce an
                        // error Result.
                        SendMessage("SetGeneralSetting GetDeviceTime false");
                    }
                    if (flag && n.Arg.Language.HasValue)
                    {
                        int num8;
                        switch (n.Arg.Language.Value)
                        {
                            case Language.Persian:
                                num8 = 1;
                                break;
                            case Language.Arabic_SA:
                                num8 = 3;
                                break;
                            default:
                                num8 = 0;
                                break;
                        }
                        if (!prvFace.SetDeviceInfo(0, 3, num8))
                        {
                            SendMessage("SetGeneralSetting CustomInvoke End");
                            flag = false;
                        }
                    }
                    if (!flag)
                    {
                        n.Result = GetErorrAndReconnect();
                    }
                }
                else
                {
                    n.Result = Result.DeviceNotReady;
                }
                SendMessage("SetGeneralSetting SetDeviceInfo false");
            }, setting, out Result custmResult);
            if (num != 0)
            {
                SendMessage("GetGeneralSettings SendMessage Error. Code: " + num, MessageType.Error);
                return Result.GeneralError;
            }
            SendMessage("SetGeneralSetting End");
            return custmResult;
        }

        // Returns an empty dictionary and Succeed whatever keys are requested. The next method
        // returns an empty schema, so no special settings are exposed.
        public override Result GetSpecialSettings(List<string> settingRequest, out Dictionary<string, string> setting)
        {
            setting = new Dictionary<string, string>();
            return Result.Succeed;
        }

        public override Result GetSpecialSettingSchema(string culture, out SettingInfo settingSchema)
        {
            settingSchema = new SettingInfo();
            return Result.Succeed;
        }

        public override Result SetSpecialSetting(Dictionary<string, string> setting)
        {
            return Result.UnSupported;
        }

        public override Result ExecuteDeviceCommand(string commandName, string commandData, out string commandOutput)
        {
            commandOutput = null;
            return Result.UnSupported;
        }

        public override Result DisplayMessage(string message)
        {
            return Result.UnSupported;
        }

        // Collects the firmware version, traffic count and user count in three independent reads.
        // Each failure sets n.Result. A later failure overwrites an earlier one, and a later
        // success does not reset it. n.Output is set even when some fields keep their defaults.
        public override Result GetDeviceInfo(out DeviceInfo deviceInfo)
        {
            SendMessage("GetDeviceInfo start");
            uint num = Helper.CustomInvoke(prvDispatcher, delegate (IDisptcherResult<object, DeviceInfo> n)
            {
                SendMessage("GetDeviceInfo CustomInvoke Enter");
                if (base.ConnectionState == ConnectionState.ReadyToRun)
                {
                    DeviceInfo deviceInfo2 = new DeviceInfo();
                    string value = string.Empty;
                    if (prvFace.GetFirmwareVersion(0, ref value))
                    {
                        SendMessage("GetDeviceInfo GetFirmwareVersion true");
                        deviceInfo2.Version = value;
                    }
                    else
                    {
                        n.Result = GetErorrAndReconnect();
                        SendMessage("GetDeviceInfo GetFirmwareVersion false");
                    }
                    int pwResult = 0;
                    if (prvFace.GetDeviceStatus(0, 6, ref pwResult))
                    {
                        SendMessage("GetDeviceInfo GetDeviceStatus trafficcount true");
                        deviceInfo2.TrafficCount = pwResult;
                    }
                    else
                    {
                        n.Result = GetErorrAndReconnect();
                        SendMessage("GetDeviceInfo GetDeviceStatus trafficcount false");
                    }
                    int pwResult2 = 0;
                    if (prvFace.GetDeviceStatus(0, 2, ref pwResult2))
                    {
                        SendMessage("GetDeviceInfo GetDeviceStatus usercount true");
                        deviceInfo2.UserCount = pwResult2;
                    }
                    else
                    {
                        n.Result = GetErorrAndReconnect();
                        SendMessage("GetDeviceInfo GetDeviceStatus usercount false");
                    }
                    n.Output = deviceInfo2;
                }
                else
                {
                    n.Result = Result.DeviceNotReady;
                }
                SendMessage("GetDeviceInfo CustomInvoke end");
            }, out deviceInfo, out Result custmResult);
            // deviceInfo is null when the device was not ready or no output came back, so a fresh
            // object is made. IP and Port are then filled from the parameters whether or not the
            // device answered.
            if (deviceInfo == null)
            {
                deviceInfo = new DeviceInfo();
            }
            try
            {
                deviceInfo.IP = GetValue("IPAddress")?.ToString();
                deviceInfo.Port = GetValue("Port").CastDir<ushort>();
                if (num != 0)
                {
                    SendMessage("GetDeviceInfo SendMessage Error. Code: " + num, MessageType.Error);
                    return Result.GeneralError;
                }
                SendMessage("GetDeviceInfo end");
                return custmResult;
            }
            catch (Exception ex)
            {
                // An exception while reading the parameters is logged here. custmResult is
                // returned even when the dispatch code was nonzero, because the code check above
                // is skipped.
                SendMessage("GetDeviceInfo Error " + num + " Error Message:" + ex.Message + " InnerException:" + ex.InnerException?.Message, MessageType.Error);
                SendMessage("GetDeviceInfo end");
                return custmResult;
            }
        }

        // Invoke waits for the dispatcher, while BeginInvoke only queues. Both delegates call
        // prvFace.Disconnect only from ReadyToRun and then report Disconnected. From Connecting
        // the call therefore only changes the state, and queued retries then do nothing.
        private void DisconnectPrivate(bool invokeWait = false)
        {
            if (invokeWait)
            {
                prvDispatcher.Invoke(delegate
                {
                    SendMessage("DisconnectPrivate Invoke");
                    if (base.ConnectionState == ConnectionState.ReadyToRun)
                    {
                        prvFace.Disconnect();
                    }
                    OnConnectionState(ConnectionState.Disconnected);
                }, null);
            }
            else
            {
                prvDispatcher.BeginInvoke(delegate
                {
                    SendMessage("DisconnectPrivate BeginInvoke");
                    if (base.ConnectionState == ConnectionState.ReadyToRun)
                    {
                        prvFace.Disconnect();
                    }
                    OnConnectionState(ConnectionState.Disconnected);
                }, null);
            }
        }

        // Queues the disconnect without waiting, then cancels the period timer. Change(-1, -1)
        // sets both the due time and the period to Timeout.Infinite.
        public override void Disconnect()
        {
            DisconnectPrivate();
            prvTimerReconnectPeriod.Change(-1, -1);
        }

        // The key joins the address and the port with a colon, so port 5000 gives a key ending in
        // ":5000".
        public override string UniqueKey => GetValue("IPAddress").ToString() + ":" + GetValue("Port").ToString();

        // Reads the whole log with ReadAllGLogData and keeps the records whose time lies within
        // from and to. LogType.Check uses the 15-day read of GetNewTraffics instead. The bounds
        // travel into the delegate as an anonymous object and are read back as n.Arg.from and
        // n.Arg.to.
        public override Result GetTraffics(DateTime? from, DateTime? to, LogType? type)
        {
            SendMessage("GetTraffics Start", MessageType.Debug);
            Result custmResult;
            Helper.CustomInvoke(prvDispatcher, n =>
            {
                SendMessage("GetTraffics CustomInvoke enter", MessageType.Debug);
                if (base.ConnectionState == ConnectionState.ReadyToRun)
                {
                    // Check mode falls back to the recent-log path, which emits its own
                    // end-of-batch null. The range filter is not applied there.
                    if (type == LogType.Check)
                    {
                        // This runs on the dispatcher thread inside GetTraffics' own delegate. Its
                        // Result is not copied into n.Result.
                        GetNewTraffics();
                    }
                    else if (prvFace.ReadAllGLogData(0))
                    {
                        SendMessage("GetTraffics ReadAllGLogData true", MessageType.Debug);
                        int num2 = 0;
                        string idwEnrollNumber;
                        int idwVerifyMode;
                        int idwInOutMode;
                        int idwYear;
                        int idwMonth;
                        int idwDay;
                        int idwHour;
                        int idwMinute;
                        int idwSecond;
                        int idwWorkcode = 0;
                        // The read runs one record behind. flag is null when no record is pending,
                        // false when a record is held, and true when a new in-range record is
                        // waiting to replace it. Keeping one record back lets the last in-range
                        // record be sent after the loop with the final progress value num2 * 2.
                        bool? flag = null;
                        string text = null;
                        int num3 = 0;
                        int num4 = 0;
                        DateTime dateTime = default(DateTime);
                        bool flag2 = true;
                        // This priming read fills the held record before the loop. An out-of-range
                        // first record leaves text null and num2 at 0.
                        if (prvFace.SSR_GetGeneralLogData(0, out idwEnrollNumber, out idwVerifyMode, out idwInOutMode, out idwYear, out idwMonth, out idwDay, out idwHour, out idwMinute, out idwSecond, ref idwWorkcode))
                        {
                            DateTime dateTime2 = new DateTime(idwYear, idwMonth, idwDay, idwHour, idwMinute, idwSecond);
                            // A record is in range when it is not before from and not after to. A
                            // missing bound counts as unlimited.
                            if ((!n.Arg.from.HasValue || !(dateTime2 < n.Arg.from)) && (!n.Arg.to.HasValue || !(dateTime2 > n.Arg.to)))
                            {
                                num3 = idwVerifyMode;
                                num4 = idwInOutMode;
                                dateTime = dateTime2;
                                text = idwEnrollNumber;
                                flag = false;
                                num2++;
                            }
                        }
                        do
                        {
                            // Worked trace with three in-range records A, B and C. The priming
                            // read holds A with num2 = 1. Reading B sets flag, so the next pass
                            // sends A with 16385 and holds B. Reading C leads to B being sent with
                            // 16387 while C is held. The final read fails, the loop ends, and C is
                            // sent below with 6.
                            if (flag == true)
                            {
                                // In-loop records use a progress value offset by 16383 from the
                                // final one. With num2 = 3, for example, this sends 16389, while
                                // the last record is sent with 6.
                                if (text != null)
                                {
                                    TrafficAvailableEventArgs employeeCodeEventArgs = new TrafficAvailableEventArgs(this, (uint)(16383 + num2 * 2), 1u, dateTime, long.Parse(text), ConvertTrafficType(num4), num4, null, ConvertIdentificationType(num3), true, false, null, false);
                                    OnTrafficReceived(employeeCodeEventArgs);
                                }
                                // When text is null, nothing was sent above, and the new in-range
                                // record simply becomes the held one.
                                num3 = idwVerifyMode;
                                num4 = idwInOutMode;
                                dateTime = new DateTime(idwYear, idwMonth, idwDay, idwHour, idwMinute, idwSecond);
                                text = idwEnrollNumber;
                                flag = false;
                                num2++;
                            }
                            // A false flag2 ends the loop after this pass. A flag set to true here
                            // makes the next pass send the held record and take this one.
                            flag2 = prvFace.SSR_GetGeneralLogData(0, out idwEnrollNumber, out idwVerifyMode, out idwInOutMode, out idwYear, out idwMonth, out idwDay, out idwHour, out idwMinute, out idwSecond, ref idwWorkcode);
                            if (flag2)
                            {
                                DateTime dateTime3 = new DateTime(idwYear, idwMonth, idwDay, idwHour, idwMinute, idwSecond);
                                if ((!n.Arg.from.HasValue || !(dateTime3 < n.Arg.from)) && (!n.Arg.to.HasValue || !(dateTime3 > n.Arg.to)))
                                {
                                    flag = true;
                                }
                            }
                            prvDispatcher.DoEvents();
                        }
                        while (flag2);
                        // With no in-range records only the end marker is sent, and text stays
                        // null. That is why this check has to come before long.Parse.
                        if (num2 == 0)
                        {
                            OnTrafficReceived(null);
                            return;
                        }
                        TrafficAvailableEventArgs employeeCodeEventArgs2 = new TrafficAvailableEventArgs(this, (uint)(num2 * 2), 1u, dateTime, long.Parse(text), ConvertTrafficType(num4), num4, null, ConvertIdentificationType(num3), true, false, null, false);
                        OnTrafficReceived(employeeCodeEventArgs2);
                    }
                    else
                    {
                        SendMessage("GetTraffics ReadAllGLogData false", MessageType.Debug);
                        // A failed ReadAllGLogData stores the Result from GetErorrAndReconnect and
                        // still sends the end marker.
                        n.Result = GetErorrAndReconnect();
                        OnTrafficReceived(null);
                    }
                }
                else
                {
                    SendMessage("GetTraffics NotConnected", MessageType.Debug);
                    n.Result = Result.DeviceNotReady;
                }
            }, new
            {
                from = from,
                to = to
            }, out custmResult);
            return custmResult;
        }

        protected override object ChangeType(string value, Type targetType)
        {
            if (targetType == typeof(IPv4))
            {
                // IPv4 parameters must be valid for assigning to a node. Otherwise
                // ArgumentException("IPAddress") rejects the value.
                IPv4 iPv = IPv4.Parse(value);
                if (!iPv.IsValidForNodeAssignment)
                {
                    throw new ArgumentException("IPAddress");
                }
                return iPv;
            }
            // Every other target type uses the base conversion unchanged.
            return base.ChangeType(value, targetType);
        }

        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            // The current values are cast to IPv4 and ushort, and each row is parsed from its
            // strings into the same types, so typed values are compared rather than text.
            IPv4 ip = (IPv4)GetValue("IPAddress");
            ushort port = (ushort)GetValue("Port");
            checkResults = new List<ParameterCheckResult>();
            // A row with the same IP and port as this plug-in is reported as a duplicate. Each
            // row's IPAddress and Port must be parseable strings, or Parse throws.
            if (parameterValues.Rows.Cast<DataRow>().Any(delegate (DataRow n)
            {
                IPv4 iPv2 = IPv4.Parse((string)n["IPAddress"]);
                ushort num = ushort.Parse((string)n["Port"]);
                return iPv2 == ip && num == port;
            }))
            {
                // Only one Duplicate result is added however many rows match, because Any stops at
                // the first match.
                checkResults.Add(new ParameterCheckResult(CheckResult.Duplicate, "IPAddress"));
            }
        }

        // This starts a bulk session by disabling the terminal and resetting the employee cache.
        // When no batch flush is pending, prvSetUsers is set so that the next SetEmployee opens a
        // batch update.
        public override Result BeginOperation()
        {
            uint num = Helper.CustomInvoke(prvDispatcher, delegate (IDisptcherResult n)
            {
                if (base.ConnectionState != ConnectionState.ReadyToRun)
                {
                    n.Result = Result.DeviceNotReady;
                }
                else if (!prvFace.EnableDevice(0, false))
                {
                    // The terminal is disabled for the whole session and re-enabled by
                    // EndOperation. When disabling fails, this Result is kept, but the cache reset
                    // and the flag update below still run.
                    n.Result = GetErorrAndReconnect();
                }
                // The cache is reset even when the device is not ready. GetEmployees then sees an
                // empty dictionary instead of null.
                prvEmployee = new Dictionary<long, Employee>();
                if (prvEndGetUsers == null)
                {
                    // A pending flush means a batch is already open. prvSetUsers then stays false
                    // and no second BeginBatchUpdate is issued.
                    prvSetUsers = true;
                }
            }, out Result custmResult);
            if (num != 0)
            {
                SendMessage("BeginOperation SendMessage Error. Code: " + num, MessageType.Error);
                return Result.GeneralError;
            }
            return custmResult;
        }

        // This closes the bulk session. When a batch is pending, its flush delegate is called, and
        // it is called a second time if the first call does not succeed. The data is then
        // refreshed and the terminal re-enabled.
        public override Result EndOperation()
        {
            Result custmResult;
            uint num = Helper.CustomInvoke(prvDispatcher, delegate (IDisptcherResult n)
            {
                if (base.ConnectionState != ConnectionState.ReadyToRun)
                {
                    n.Result = Result.DeviceNotReady;
                }
                else
                {
                    Func<Result> func = prvEndGetUsers;
                    if ((func == null || func() != Result.Succeed) && prvEndGetUsers != null)
                    {
                        // The retry's result goes into the captured custmResult and not into
                        // n.Result.
                        custmResult = prvEndGetUsers();
                    }
                    // Both flags are cleared whether or not the flush succeeded, so the next
                    // session starts without a pending batch.
                    prvEndGetUsers = null;
                    prvSetUsers = false;
                    // The || short-circuits, so EnableDevice is tried only after RefreshData
                    // succeeds. If RefreshData fails, the terminal stays disabled from
                    // BeginOperation.
                    if (!prvFace.RefreshData(0) || !prvFace.EnableDevice(0, true))
                    {
                        n.Result = GetErorrAndReconnect();
                    }
                }
                // The cache is dropped even when the device was not ready, so the next
                // GetEmployees needs GetEmployeeSummaryInformations or BeginOperation first.
                prvEmployee?.Clear();
                prvEmployee = null;
            }, out custmResult);
            // The next GetEmployeeSummaryInformations will read all templates from the device
            // again.
            prvBufferFinger = false;
            if (num != 0)
            {
                SendMessage("ClearTraffics SendMessage Error. Code: " + num, MessageType.Error);
                return Result.GeneralError;
            }
            return custmResult;
        }

        // Device in/out states 0 to 5 and 99 map directly. Any other value is treated as Break.
        private static TrafficType ConvertTrafficType(int deviceTraffictype)
        {
            switch (deviceTraffictype)
            {
                case 0:
                    return TrafficType.Enter;
                case 1:
                    return TrafficType.Exit;
                case 2:
                    return TrafficType.BreakExit;
                case 3:
                    return TrafficType.Break;
                case 4:
                    return TrafficType.Overtime;
                case 5:
                    return TrafficType.OverBreak;
                case 99:
                    return TrafficType.Unknown;
                default:
                    return TrafficType.Break;
            }
        }

        protected virtual IdentificationMode ConvertIdentificationType(int identificationType)
        {
            // Verify modes 0, 1 and 2 map to password, face and card. Any other mode is Unknown.
            // Subclasses may override this for other devices.
            switch (identificationType)
            {
                case 0:
                    return IdentificationMode.Password;
                case 1:
                    return IdentificationMode.Face;
                case 2:
                    return IdentificationMode.Card;
                default:
                    return IdentificationMode.Unknown;
            }
        }

        public override Result GetSupportedIdentificationMode(out List<IdentificationMode> modes)
        {
            // The list is filled in, but the method still returns UnSupported.
            modes = new List<IdentificationMode>
            {
                IdentificationMode.Card,
                IdentificationMode.Password,
                IdentificationMode.Face,
                IdentificationMode.Combination,
                IdentificationMode.Special
            };
            return Result.UnSupported;
        }

        // Writes a list of employees during a BeginOperation session. For each one it sets the
        // card buffer, then the user record, then an optional face template and optional
        // fingerprint templates. The overwrite argument and the list reach the delegate together
        // as a Tuple in n.Arg.
        public override Result SetEmployee(bool overwrite, List<Employee> employee)
        {
            SendMessage("SetEmployee Start");
            uint num = Helper.CustomInvoke(prvDispatcher, delegate (IDisptcherResult<Tuple<bool, List<Employee>>, object> n)
            {
                SendMessage("SetEmployee start CustomInvoke");
                if (base.ConnectionState == ConnectionState.ReadyToRun)
                {
                    try
                    {
                        // An empty list leaves the device untouched and does not queue a batch
                        // flush.
                        if (n.Arg.Item2.Count > 0)
                        {
                            bool flag = true;
                            string text = null;
                            // The batch update is opened only once per BeginOperation, on the
                            // first non-empty SetEmployee.
                            if (prvSetUsers)
                            {
                                // A failed BeginBatchUpdate returns at once with its Result, and
                                // prvSetUsers stays true, so the next non-empty call tries to open
                                // the batch again.
                                Result result = StartBatchUpdate();
                                if (result != 0)
                                {
                                    n.Result = result;
                                    return;
                                }
                                prvSetUsers = false;
                            }
                            foreach (Employee item in n.Arg.Item2)
                            {
                                // text holds this employee's password. It is reset on each pass,
                                // so one employee's password is never written for the next.
                                text = null;
                                if (item.IdentificationInfos != null)
                                {
                                    IdentificationInfo pos = item.IdentificationInfos.FirstOrDefault((IdentificationInfo m) => m.IdentificationType == DeviceIdentificationType.Callcatch_ZKStringIdentity);
                                    if (pos != null)
                                    {
                                        // The first password entry's bytes are decoded as UTF-8,
                                        // the inverse of GetEmployeeSummaryInformations, which
                                        // stores device passwords with Encoding.UTF8.GetBytes.
                                        // With no such entry, text stays null for SSR_SetUserInfo.
                                        text = Encoding.UTF8.GetString(pos.IdentificationData);
                                    }
                                    IdentificationInfo identificationInfo = item.IdentificationInfos.FirstOrDefault((IdentificationInfo m) => m.IdentificationType == DeviceIdentificationType.Callcatch_ZKSmartCard);
                                    if (identificationInfo != null)
                                    {
                                        // Only the first card is written. Its low 32 bits have
                                        // their byte order reversed before being sent as a decimal
                                        // string, and GetEmployeeSummaryInformations reverses them
                                        // back. For example, 0x01020304 becomes 0x04030201.
                                        IEnumerable<long> cardNumber = CommonUtility.ConvertCardsFromBinaryLong(identificationInfo.IdentificationData);
                                        // First throws if the card data decodes to no numbers. The
                                        // catch below then logs that exception.
                                        long num2 = cardNumber.First();
                                        byte[] value = BitConverter.GetBytes((uint)num2).Reverse().ToArray();
                                        uint num3 = BitConverter.ToUInt32(value, 0);
                                        SendMessage("convert card :" + num3.ToString(), MessageType.Debug);
                                        if (!prvFace.SetStrCardNumber(num3.ToString()))
                                        {
                                            SendMessage("SetEmployee SetStrCardNumber false");
                                            flag = false;
                                            // A card failure stops the whole list. flag is false,
                                            // so the batch flush is not queued.
                                            break;
                                        }
                                        SendMessage("SetEmployee SetStrCardNumber true");
                                    }
                                    else
                                    {
                                        // This clears the card buffer, so the previous employee's
                                        // card is not attached to this one.
                                        prvFace.SetStrCardNumber(string.Empty);
                                    }
                                }
                                else
                                {
                                    // With no identification data at all, the card buffer is
                                    // cleared too, for the same reason as above.
                                    prvFace.SetStrCardNumber(string.Empty);
                                }
                                if (flag)
                                {
                                    // A null FullName becomes an empty string, so SSR_SetUserInfo
                                    // always receives a name.
                                    string userInfo = item?.FullName ?? "";
                                    // In non-Unicode mode the name is converted to code page 1256,
                                    // and each byte is widened to one char, because the device
                                    // stores the name as raw single bytes. The reverse conversion
                                    // happens in GetEmployeeSummaryInformations.
                                    if (!prvIsUnicode)
                                    {
                                        // Converting the Unicode bytes with Encoding.Convert
                                        // yields the code page 1256 bytes of the name. Characters
                                        // that code page cannot hold are replaced under the
                                        // default fallback. For "ABC" the bytes are 0x41, 0x42 and
                                        // 0x43, which widen back to the chars "ABC".
                                        byte[] bytes = Encoding.Unicode.GetBytes(userInfo);
                                        Encoding encoding = Encoding.GetEncoding(1256);
                                        byte[] bytes2 = Encoding.Convert(Encoding.Unicode, encoding, bytes);
                                        char[] array = new char[bytes2.Length];
                                        for (int i = 0; i < bytes2.Length; i++)
                                        {
                                            array[i] = (char)bytes2[i];
                                        }
                                        userInfo = new string(array);
                                    }
                                    // Names are cut to at most 20 characters. In non-Unicode mode
                                    // that means 20 code-page bytes.
                                    userInfo = userInfo.Substring(0, (userInfo.Length > 20) ? 20 : userInfo.Length);
                                    // Admins get privilege 3 and everyone else gets 0. On
                                    // read-back, only 3 is treated as admin.
                                    if (prvFace.SSR_SetUserInfo(0, item.EmployeeCode.ToString(), userInfo, text, item.IsAdmin ? 3 : 0, Enabled: true))
                                    {
                                        SendMessage("SetEmployee SSR_SetUserInfo true");
                                        // IdentificationInfos may be null here, so it is read
                                        // with a null check, like the check above.
                                        IdentificationInfo identificationInfo2 = item.IdentificationInfos?.FirstOrDefault((IdentificationInfo m) => m.IdentificationType == DeviceIdentificationType.Callcatch_ZKFaceTemplate);
                                        if (identificationInfo2 != null)
                                        {
                                            byte[] identificationData = identificationInfo2.IdentificationData;
                                            // Base64 of n bytes has 4 × ceil(n / 3) characters, so
                                            // a 300-byte template is sent as 400 characters, and
                                            // 400 is the length passed below.
                                            string text2 = Convert.ToBase64String(identificationData);
                                            // The face template is sent as Base64 with index 50,
                                            // and its length is the Base64 string length, not the
                                            // byte count.
                                            if (prvFace.SetUserFaceStr(0, item.EmployeeCode.ToString(), 50, text2, text2.Length))
                                            {
                                                SendMessage("SetEmployee SetUserFace true");
                                                // RefreshData follows each face write. A failed
                                                // refresh counts as a failure for this employee,
                                                // just like a failed write.
                                                if (!prvFace.RefreshData(0))
                                                {
                                                    flag = false;
                                                }
                                            }
                                            else
                                            {
                                                // The error code is read here only for the log.
                                                // n.Result is set later by GetErorrAndReconnect,
                                                // which reads the last error again.
                                                int pwsLastErrorCode = 0;
                                                prvFace.GetLastError(ref pwsLastErrorCode);
                                                SendMessage($"SetEmployee SetUserFace false Last Error:{pwsLastErrorCode}");
                                                flag = false;
                                            }
                                        }
                                        IdentificationInfo identificationInfo3 = item.IdentificationInfos?.FirstOrDefault((IdentificationInfo m) => m.IdentificationType == DeviceIdentificationType.Callcatch_ZKTemplate);
                                        if (identificationInfo3 != null)
                                        {
                                            // The template blob is a sequence of records, each an
                                            // Int32 length followed by that many bytes. Each
                                            // record's position is the finger index, so a zero
                                            // length skips that finger but still moves the index
                                            // on. The blob must end exactly on a record boundary,
                                            // or ReadInt32 throws.
                                            using (MemoryStream memoryStream = new MemoryStream(identificationInfo3.IdentificationData))
                                            {
                                                BinaryReader binaryReader = new BinaryReader(memoryStream);
                                                int num4 = 0;
                                                do
                                                {
                                                    // BinaryReader reads the length as a little-endian
                                                    // Int32. For example, a blob holding a length of 0,
                                                    // then a length of 3 and three bytes skips finger 0
                                                    // and writes finger 1 as a 4-character Base64
                                                    // string. An empty blob throws at this read, and the
                                                    // catch below logs it.
                                                    int num5 = binaryReader.ReadInt32();
                                                    if (num5 != 0)
                                                    {
                                                        byte[] bytes3 = binaryReader.ReadBytes(num5);
                                                        string text3 = Convert.ToBase64String(bytes3);
                                                        SendMessage($"SetEmployee SetUserTmpExStr(finger) {item.EmployeeCode} {num4} {string.IsNullOrEmpty(text3)}");
                                                        if (!prvFace.SetUserTmpExStr(0, item.EmployeeCode.ToString(), num4, 0, text3))
                                                        {
                                                            SendMessage("SetEmployee SetUserTmpExStr(finger) false");
                                                            flag = false;
                                                        }
                                                    }
                                                    num4++;
                                                } while (memoryStream.Position != memoryStream.Length);
                                            }
                                        }
                                    }
                                }
                                // Any failure for this employee sets n.Result from
                                // GetErorrAndReconnect.
                                if (!flag)
                                {
                                    n.Result = GetErorrAndReconnect();
                                }
                            }
                            // The flush is queued only if every employee succeeded. EndOperation
                            // runs it.
                            if (flag && prvEndGetUsers == null)
                            {
                                prvEndGetUsers = delegate
                                {
                                    SendMessage("SetEmployee BatchUpdate");
                                    return EndBatchUpdate();
                                };
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions are only logged, so n.Result keeps its current value.
                        SendMessage("SetEmployee Error " + ex.Message + "Stack treace :" + ex.StackTrace + "Internal Error " + ex.InnerException?.Message + " Line 1273");
                    }
                }
                else
                {
                    SendMessage("SetEmployee Device not Connected");
                    n.Result = Result.DeviceNotReady;
                }
                SendMessage("SetEmployee CustomInvoke End");
            }, Tuple.Create(overwrite, employee), out Result custmResult);
            if (num != 0)
            {
                SendMessage("SetEmployee SendMessage Error. Code: " + num, MessageType.Error);
                return Result.GeneralError;
            }
            SendMessage("SetEmployee End");
            return custmResult;
        }

        public override Result DeleteEmployee(List<long> employeeCodes)
        {
            return Result.UnSupported;
        }

        public override Result UpdateDevice(string fileName, Action<double> progress)
        {
            return Result.UnSupported;
        }

        public override Result SendCardPattern(List<SmartCardKey> keys)
        {
            return Result.UnSupported;
        }

        // Only the ZKTemplate type reports Succeed, and identificationInfo is left as it was
        // passed. Every other type is UnSupported.
        public override Result GeIdentificationFormTerminal(long employeeCode, byte fingerID, DeviceIdentificationType identificationType, ref TerminalIdentificationInfo identificationInfo)
        {
            if (identificationType == DeviceIdentificationType.Callcatch_ZKTemplate)
            {
                return Result.Succeed;
            }
            return Result.UnSupported;
        }

        // The base version returns no fingerprint data and Succeed, so GetEmployees adds nothing.
        // It is called on the dispatcher thread with the SDK object, and a non-Succeed result ends
        // GetEmployees' loop with that Result.
        protected virtual IdentificationInfo GetFingers(CZKEM zk, long userID, out Result result)
        {
            result = Result.Succeed;
            return null;
        }

        // Same contract as GetFingers, for face data. A non-null return makes GetEmployees set the
        // employee's mode to Face.
        protected virtual IdentificationInfo GetFaces(CZKEM zk, long userID, out Result result)
        {
            result = Result.Succeed;
            return null;
        }

        protected virtual string DeviceType => "ZK";

        // Central failure handler for SDK calls. It reads the SDK's last error code. AccptError
        // names one code that is treated as expected: with it, a ReadyToRun connection is not
        // short-circuited, and a non-reconnecting call with that code returns
        // GeneralError. A -6 code moves the state to ConnectedWithoutDevice before anything else
        // is decided.
        private Result GetErorrAndReconnect(bool DelayReconect = false, bool enableDevice = false, int AccptError = 0)
        {
            // Traces: a last error of 0 skips both checks and, when no retry is scheduled, returns
            // Succeed. An error of -5 with AccptError 0 while ReadyToRun is logged and returns
            // GeneralError.
            int pwsLastErrorCode = 0;
            prvFace.GetLastError(ref pwsLastErrorCode);
            if (pwsLastErrorCode != 0)
            {
                // After -6 the state is neither ReadyToRun nor Connecting. Neither the early
                // return nor a retry applies, so the call ends with GeneralError.
                if (pwsLastErrorCode == -6)
                {
                    OnConnectionState(ConnectionState.ConnectedWithoutDevice);
                }
                // When the code differs from AccptError and the connection is still ReadyToRun,
                // the failure is logged and GeneralError is returned. Callers that assign n.Result
                // from this call therefore report the device error while connected.
                if (AccptError != pwsLastErrorCode)
                {
                    SendMessage("Error. Code: " + pwsLastErrorCode, MessageType.Debug);
                    if (base.ConnectionState == ConnectionState.ReadyToRun)
                    {
                        return Result.GeneralError;
                    }
                }
            }
            SendMessage($"GetErorrAndReconnect DelayReconect:{DelayReconect} ConnectionState.Connecting:{base.ConnectionState}", MessageType.Debug);
            // A reconnect is scheduled only while the state is Connecting, which is the state
            // ConnectPrivate checks before it retries. The delay is ReconnectTimeout seconds times
            // 1000, so the default of 10 gives 10000 ms.
            if (DelayReconect && base.ConnectionState == ConnectionState.Connecting)
            {
                // DeferedInvoke calls ConnectPrivate after the delay, and ConnectPrivate queues
                // the attempt on the dispatcher again. A byte parameter caps the delay at 255 ×
                // 1000 = 255000 ms.
                Solmevel.Threading.Threading.DeferedInvoke(new Action(ConnectPrivate), this.GetValue("ReconnectTimeout").CastDir<byte>() * 1000);
            }
            else if (pwsLastErrorCode != 0)
            {
                return Result.GeneralError;
            }
            // This runs only on paths that did not return early. It re-enables the terminal after
            // ConnectPrivate disabled it and ReadRTLog then failed.
            if (enableDevice)
            {
                prvFace.EnableDevice(0, true);
            }
            return Result.Succeed;
        }

        public override Result GetSerialNumber(out string serial)
        {
            Helper.CustomInvoke(prvDispatcher, delegate (IDisptcherResult<object, string> n)
            {
                // On failure n.Output is not set. With -1 accepted, a failure that reports -1
                // returns GeneralError without the error log.
                if (!prvFace.GetSerialNumber(0, out string pwsSerialNumber))
                {
                    // Error code -1 is passed as the accepted code for a failed serial read.
                    n.Result = GetErorrAndReconnect(DelayReconect: false, enableDevice: false, -1);
                }
                else
                {
                    n.Output = pwsSerialNumber;
                    n.Result = Result.Succeed;
                }
            }, out serial, out Result custmResult);
            return custmResult;
        }

        public override Result SetTimeZone(TimeZoneInfo TimeZone)
        {
            return Result.UnSupported;
        }

        // Adds fingerprint and face data to each requested code from the cache built by
        // GetEmployeeSummaryInformations, then hands each employee to the callback. The
        // employeeCodes argument is also passed as n.Arg, but the loop reads the captured list.
        public override Result GetEmployees(List<long> employeeCodes, Func<Employee, bool> employeeReadyCallback)
        {
            SendMessage("GetEmployees - start call");
            uint num = Helper.CustomInvoke<List<long>>(prvDispatcher, delegate (IDisptcherResult<List<long>, object> n)
            {
                SendMessage("GetEmployees - enter CustomInvoke ");
                if (base.ConnectionState == ConnectionState.ReadyToRun)
                {
                    bool flag = true;
                    foreach (long employeeCode in employeeCodes)
                    {
                        Employee employee = null;
                        Result result = Result.Succeed;
                        // Only codes cached by GetEmployeeSummaryInformations are filled in.
                        // Unknown codes leave employee null, which is then passed to the callback.
                        if (prvEmployee.ContainsKey(employeeCode))
                        {
                            employee = prvEmployee[employeeCode];
                            // A non-Succeed result from GetFingers or GetFaces stores that Result
                            // and leaves the loop at once, so later codes are not processed.
                            IdentificationInfo fingers = GetFingers(prvFace, employeeCode, out result);
                            if (result != 0)
                            {
                                flag = false;
                                SendMessage("GetFingers false", MessageType.Debug);
                                n.Result = result;
                                break;
                            }
                            SendMessage("GetFingers return Succeed");
                            IdentificationInfo faces = GetFaces(prvFace, employeeCode, out result);
                            if (result != 0)
                            {
                                flag = false;
                                SendMessage("GetFaces false", MessageType.Debug);
                                n.Result = result;
                                break;
                            }
                            SendMessage("GetFaces return Succeed");
                            if (flag)
                            {
                                if (fingers != null)
                                {
                                    employee.IdentificationInfos.Add(fingers);
                                    // The face mode set below overrides the fingerprint mode when
                                    // both exist. Card mode is used only when there is neither.
                                    employee.IdentificationType = IdentificationMode.FingerPrint;
                                }
                                if (faces != null)
                                {
                                    employee.IdentificationInfos.Add(faces);
                                    employee.IdentificationType = IdentificationMode.Face;
                                }
                                else
                                {
                                    if (fingers == null)
                                    {
                                        List<IdentificationInfo> identificationInfos = employee.IdentificationInfos;
                                        if (identificationInfos != null && identificationInfos.Any((IdentificationInfo pos) => pos.IdentificationType == DeviceIdentificationType.Callcatch_ZKSmartCard))
                                        {
                                            employee.IdentificationType = IdentificationMode.Card;
                                        }
                                    }
                                }
                            }
                        }
                        if (!flag)
                        {
                            GetErorrAndReconnect();
                        }
                        // For a code that is not in the cache, employee is null. The Count test
                        // below then yields null, which is not equal to 0, so the null employee
                        // goes to the callback.
                        if (result == Result.Succeed)
                        {
                            // Employees with no identification data are logged and skipped. A
                            // callback returning false stops the loop.
                            if (employee?.IdentificationInfos?.Count == 0)
                            {
                                SendMessage($"GetEmployee IdentificationInfos Empty {employeeCode}", MessageType.Error);
                            }
                            else if (employeeReadyCallback?.Invoke(employee) == false)
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    n.Result = Result.DeviceNotReady;
                }
            }, employeeCodes, out Result custmResult);
            if (num != 0)
            {
                SendMessage("GetEmployee Dispatching Error. Code: " + num, MessageType.Error);
                return Result.GeneralError;
            }
            return custmResult;
        }

        // Lists every user on the device and builds an Employee with card and password data for
        // each. Each employee is cached in prvEmployee and reported through the callback.
        // Templates are buffered first through ReadAllFingerTemplate, which subclasses may
        // override.
        public override Result GetEmployeeSummaryInformations(Action<Employee> employeeReadyCallback, bool moreDetails)
        {
            Result custmResult;
            SendMessage("GetEmployeeSummaryInformations start call");
            uint num = Helper.CustomInvoke(prvDispatcher, delegate (IDisptcherResult n)
            {
                SendMessage("GetEmployeeSummaryInformations enter CustomInvoke");
                if (base.ConnectionState == ConnectionState.ReadyToRun)
                {
                    // This rebuilds the cache that GetEmployees reads from.
                    if (prvEmployee == null)
                    {
                        prvEmployee = new Dictionary<long, Employee>();
                    }
                    else
                    {
                        prvEmployee.Clear();
                    }
                    // ReadAllUserID must succeed before users are enumerated. Otherwise the cache
                    // stays empty and the Result comes from GetErorrAndReconnect.
                    if (prvFace.ReadAllUserID(0))
                    {
                        SendMessage("GetEmployeeSummaryInformations ReadAllUserID true");
                        // The templates are buffered once per session, before the users are
                        // enumerated. prvBufferFinger stops repeat reads until EndOperation.
                        ReadAllFingerTemplate();
                        string pwEnrollNumber;
                        while (prvFace.SSR_GetAllUserInfo(0, out pwEnrollNumber, out string pwName, out string pwPassword, out int piPrivilege, out bool pbEnabled))
                        {
                            SendMessage($"GetEmployeeSummaryInformations SSR_GetAllUserInfo UserID={pwEnrollNumber}");
                            if (!prvFace.GetStrCardNumber(out string pwsCardNumber))
                            {
                                // The result of a failed card read is written to the captured
                                // custmResult, which CustomInvoke then overwrites.
                                custmResult = GetErorrAndReconnect(DelayReconect: false, enableDevice: false, -1);
                            }
                            if (!prvIsUnicode)
                            {
                                // This reverses SetEmployee's widening. The low byte of each char
                                // is taken and the bytes are decoded with code page 1256, so chars
                                // 0x41 and 0x42 give "AB".
                                byte[] array = new byte[pwName.Length];
                                for (int i = 0; i < pwName.Length; i++)
                                {
                                    array[i] = (byte)pwName[i];
                                }
                                Encoding encoding = Encoding.GetEncoding(1256);
                                pwName = encoding.GetString(array);
                            }
                            // int.Parse throws for a non-numeric enroll number or one beyond the
                            // int range, and the code is then stored as a long key. Privilege 3
                            // becomes IsAdmin, the value SetEmployee writes for admins, and the
                            // enabled flag becomes Inclusive.
                            Employee employee = new Employee
                            {
                                EmployeeCode = int.Parse(pwEnrollNumber),
                                FullName = pwName,
                                IdentificationType = IdentificationMode.Unknown,
                                IsAdmin = (piPrivilege == 3),
                                Inclusive = pbEnabled,
                                IdentificationInfos = new List<IdentificationInfo>()
                            };
                            // Card strings shorter than 2 characters are treated as "no card".
                            // uint.Parse throws on non-numeric input.
                            if (pwsCardNumber != null && pwsCardNumber.Length > 1)
                            {
                                // Example: the card string "16909060" is 0x01020304. Reversing its
                                // bytes gives 0x04030201, so 67305985 is stored, and SetEmployee
                                // reverses it back to 16909060 when writing.
                                byte[] value2 = BitConverter.GetBytes(uint.Parse(pwsCardNumber)).Reverse().ToArray();
                                uint value = BitConverter.ToUInt32(value2, 0);
                                SendMessage("convert card :" + value.ToString(), MessageType.Debug);
                                employee.IdentificationInfos.Add(new IdentificationInfo
                                {
                                    IdentificationType = DeviceIdentificationType.Callcatch_ZKSmartCard,
                                    IdentificationData = CommonUtility.ConvertCardsToBinary(new long[] { value })
                                });
                            }
                            // A non-empty device password becomes a StringIdentity entry in UTF-8,
                            // which SetEmployee decodes as UTF-8 when it writes the password back.
                            if (!string.IsNullOrEmpty(pwPassword))
                            {
                                employee.IdentificationInfos.Add(new IdentificationInfo
                                {
                                    IdentificationType = DeviceIdentificationType.Callcatch_ZKStringIdentity,
                                    IdentificationData = Encoding.UTF8.GetBytes(pwPassword)
                                });
                            }
                            // The first record for a code wins. Duplicates are logged and not
                            // passed to the callback.
                            if (!prvEmployee.ContainsKey(employee.EmployeeCode))
                            {
                                prvEmployee.Add(employee.EmployeeCode, employee);
                                // The callback runs on the dispatcher thread once for each new
                                // code. It is called without a null check, so it must be non-null.
                                employeeReadyCallback(employee);
                            }
                            else
                            {
                                SendMessage($"GetEmployeeSummaryInformations Employee Code{employee.EmployeeCode} Is Exist");
                            }
                        }
                    }
                    else
                    {
                        n.Result = GetErorrAndReconnect();
                        SendMessage("GetEmployeeSummaryInformations ReadAllUserID False");
                    }
                }
                else
                {
                    n.Result = Result.DeviceNotReady;
                }
                SendMessage("GetEmployeeSummaryInformations CustomInvoke End");
            }, out custmResult);
            if (num != 0)
            {
                SendMessage("GetSummaryEmployees SendMessage Error. Code: " + num, MessageType.Error);
                return Result.GeneralError;
            }
            SendMessage("GetEmployeeSummaryInformations End");
            return custmResult;
        }

        public override Result GetEmployeeExtraPropartySchema(string culture, out SettingInfo extraProparty)
        {
            extraProparty = null;
            return Result.Succeed;
        }

        // Reads all templates into the SDK buffer at most once per session. On failure the flag
        // stays false, so the next call tries again.
        protected virtual void ReadAllFingerTemplate()
        {
            if (!prvBufferFinger)
            {
                if (!prvFace.ReadAllTemplate(0))
                {
                    // The Result of GetErorrAndReconnect is dropped here. The caller goes on to
                    // enumerate users without buffered templates.
                    GetErorrAndReconnect();
                    return;
                }
                prvBufferFinger = true;
            }
        }

        // Opens an SDK batch update, which EndBatchUpdate commits with BatchUpdate.
        protected virtual Result StartBatchUpdate()
        {
            // A failure's Result goes back to SetEmployee, which returns it without writing any
            // employee.
            if (!prvFace.BeginBatchUpdate(0, 1))
            {
                return GetErorrAndReconnect();
            }
            return Result.Succeed;
        }

        protected virtual Result EndBatchUpdate()
        {
            // Commits the batch. It is reached only through the prvEndGetUsers delegate that
            // SetEmployee stores, when EndOperation runs it.
            if (!prvFace.BatchUpdate(0))
            {
                return GetErorrAndReconnect();
            }
            return Result.Succeed;
        }

        public override void MarkTraffic(object mark, IProgressReport progressReport)
        {
            // The mark is reported as succeeded only when the reported progress is above 98.
            if (progressReport != null && progressReport.Proscess() > 98.0)
            {
                // Below that threshold result is not touched, so it keeps whatever value the
                // report already held.
                progressReport.result = Result.Succeed;
            }
        }

        // Returns a new empty list on each call. No errors are tracked, and CleanError below has
        // nothing to clear.
        public override List<PlugInError> GetError(string culture)
        {
            return new List<PlugInError>();
        }

        public override void CleanError()
        {
        }
    }
}
