/*
 * Turns the terminal's traffic logs and user list into the plug-in service's traffic events and
 * employee callbacks. GetTraffics and GetNewTraffics use DoWork to page first through accepted
 * logs and then through rejected logs, pausing MaxCountSend milliseconds between requests. They
 * hand each page to SendLogToService with a flag saying which kind of log it holds.
 * SendLogToService maps each log's traffic type, identification device, time and user id into a
 * TrafficAvailableEventArgs, raises OnTrafficReceived, and advances prvMarkCount, which persists
 * across pages and calls. GetEmployeeSummaryInformations sorts all user ids and requests summaries
 * in index ranges of Delaytime users, while ConvertVerificationDevices folds a device list into
 * one IdentificationMode.
 */
using Minolin.DeviceConsole.Service.PlugIn;
using MinolinTiara.Api;
using MinolinTiara.Api.Definition;
using MinolinTiara.Api.Helpers;
using MinolinTiara.Api.Models;
using Solmevel.PlugInManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using Solmevel;
using System.Threading;
using System.Diagnostics;
using System.Data.SqlClient;
using MinolinTiara.Protocol;
namespace Minolin.DeviceConsole.PlugIn.TiaraNew
{
    public abstract partial class TiaraServer : DevicePlugIn
    {
        /// <summary>
        /// Folds up to four verification devices into one combined mode, regardless of their order.
        /// Each recognised entry adds one flag, and both card kinds add Card, so duplicates
        /// collapse. For example, [Finger, ProximityCard, Finger] gives Card|Finger, which returns
        /// CardAndFinger. Entries matching none of the four cases add nothing.
        /// </summary>
        private IdentificationMode ConvertVerificationDevices(List<VerificationDevices> verifications)
        {
            // Starts with no flags, so an empty list or a list with no recognised entry stays zero
            // and falls to the default case below.
            VerificationExport verificationExport = (VerificationExport)0;

            // The four blocks differ only in the index they read, so a fifth or later entry is
            // never examined.
            if (verifications.Count > 0)
            {
                if (verifications[0] == VerificationDevices.Password)
                    verificationExport |= VerificationExport.Password;
                else if (verifications[0] == VerificationDevices.WiegandCard
                    || verifications[0] == VerificationDevices.ProximityCard)
                    verificationExport |= VerificationExport.Card;
                else if (verifications[0] == VerificationDevices.Finger)
                    verificationExport |= VerificationExport.Finger;
                else if (verifications[0] == VerificationDevices.Face)
                    verificationExport |= VerificationExport.Face;
            }
            if (verifications.Count > 1)
            {
                if (verifications[1] == VerificationDevices.Password)
                    verificationExport |= VerificationExport.Password;
                else if (verifications[1] == VerificationDevices.WiegandCard
                    || verifications[1] == VerificationDevices.ProximityCard)
                    verificationExport |= VerificationExport.Card;
                else if (verifications[1] == VerificationDevices.Finger)
                    verificationExport |= VerificationExport.Finger;
                else if (verifications[1] == VerificationDevices.Face)
                    verificationExport |= VerificationExport.Face;
            }
            if (verifications.Count > 2)
            {
                if (verifications[2] == VerificationDevices.Password)
                    verificationExport |= VerificationExport.Password;
                else if (verifications[2] == VerificationDevices.WiegandCard
                    || verifications[2] == VerificationDevices.ProximityCard)
                    verificationExport |= VerificationExport.Card;
                else if (verifications[2] == VerificationDevices.Finger)
                    verificationExport |= VerificationExport.Finger;
                else if (verifications[2] == VerificationDevices.Face)
                    verificationExport |= VerificationExport.Face;
            }
            if (verifications.Count > 3)
            {
                if (verifications[3] == VerificationDevices.Password)
                    verificationExport |= VerificationExport.Password;
                else if (verifications[3] == VerificationDevices.WiegandCard
                    || verifications[3] == VerificationDevices.ProximityCard)
                    verificationExport |= VerificationExport.Card;
                else if (verifications[3] == VerificationDevices.Finger)
                    verificationExport |= VerificationExport.Finger;
                else if (verifications[3] == VerificationDevices.Face)
                    verificationExport |= VerificationExport.Face;
            }

            // Each of the fifteen non-zero combinations of the four flags has its own case, so the
            // default is reached only when no flag was set.
            switch (verificationExport)
            {
                case VerificationExport.Password:
                    return IdentificationMode.Password;
                case VerificationExport.Card:
                    return IdentificationMode.Card;
                case VerificationExport.Finger:
                    return IdentificationMode.Finger;
                case VerificationExport.Face:
                    return IdentificationMode.Face;
                case VerificationExport.Password | VerificationExport.Card:
                    return IdentificationMode.CardAndPassword;
                case VerificationExport.Password | VerificationExport.Face:
                    return IdentificationMode.PasswordAndFace;
                case VerificationExport.Password | VerificationExport.Finger:
                    return IdentificationMode.PasswordAndFinger;
                case VerificationExport.Card | VerificationExport.Finger:
                    return IdentificationMode.CardAndFinger;
                case VerificationExport.Finger | VerificationExport.Face:
                    return IdentificationMode.FingerAndFace;
                case VerificationExport.Card | VerificationExport.Face:
                    return IdentificationMode.CardAndFace;
                case VerificationExport.Password | VerificationExport.Card | VerificationExport.Finger:
                    return IdentificationMode.CardAndPasswordAndFinger;
                case VerificationExport.Password | VerificationExport.Card | VerificationExport.Face:
                    return IdentificationMode.CardAndPasswordAndFace;
                case VerificationExport.Card | VerificationExport.Finger | VerificationExport.Face:
                    return IdentificationMode.CardAndFingerAndFace;
                case VerificationExport.Password | VerificationExport.Finger | VerificationExport.Face:
                    return IdentificationMode.PasswordAndFingerAndFace;
                case VerificationExport.Password | VerificationExport.Card | VerificationExport.Finger | VerificationExport.Face:
                    return IdentificationMode.CardAndPasswordAndFingerAndFace;
                default:
                    return IdentificationMode.Any;
            }
        }
        /// <summary>
        /// A Card request is redirected to GetNewTraffics, which ignores from and to, and a Finger
        /// request is refused. A null type or any other type reads the date-filtered history of
        /// accepted logs and then of rejected logs.
        /// </summary>
        public override Result GetTraffics(DateTime? from, DateTime? to, LogType? type)
        {
            if (type.HasValue)
            {
                switch (type.Value)
                {
                    case LogType.Card:
                        base.SendMessage("GetTraffics New Traffics", MessageType.Information);
                        return GetNewTraffics();
                    case LogType.Finger:
                        return Result.NotSupported;
                }
            }
            DeviceInfo deviceInfo;
            Result res;
            // Any failure to read the device info is returned before any log is requested.
            res = GetDeviceInfo(out deviceInfo);
            if (res != Result.Successful)
            {
                return res;
            }
            TrafficLogModel traffics = null;
            int page = 1;
            // Requests pages starting at 1 until the page after the one the server reported
            // exceeds TotalPages. The do-while always sends at least one request.
            do
            {
                res = DoWork(() =>
                {
                    // The lower bound is sent as given, while the upper bound becomes midnight at
                    // the start of the day after to, so the whole of that day is included. For
                    // example, to at 15:30 is sent as the following midnight. A missing bound is
                    // simply left unset in the request.
                    if (from.HasValue && to.HasValue)
                        TiaraServerManagerPrivate.GetTrafficLogAsyncTask(this.prvTerminalName, new LogRequestModel { StartDate = from.Value.GetEpochTime(), Page = page, EndDate = to.Value.Date.AddDays(1.0).GetEpochTime() });
                    else if (from.HasValue)
                        TiaraServerManagerPrivate.GetTrafficLogAsyncTask(this.prvTerminalName, new LogRequestModel { StartDate = from.Value.GetEpochTime(), Page = page });
                    else if (to.HasValue)
                        TiaraServerManagerPrivate.GetTrafficLogAsyncTask(this.prvTerminalName, new LogRequestModel { Page = page, EndDate = to.Value.Date.AddDays(1.0).GetEpochTime() });
                    else
                        TiaraServerManagerPrivate.GetTrafficLogAsyncTask(this.prvTerminalName, new LogRequestModel { Page = page });
                }, out traffics, "GetTrafficLogAsyncTask", ExpectedResult.GetTraffics);
                // The pause comes before the result check, so a failed request still waits before
                // the method returns.
                Thread.Sleep(MaxCountSend);

                if (res != Result.Successful)
                {
                    return res;
                }
                // The next page is derived from the server's reply rather than the local counter.
                // With TotalPages 3, pages 1, 2 and 3 are fetched and the loop stops when page
                // becomes 4, while TotalPages 0 stops after the first page.
                page = traffics.Page + 1;
                // True marks this page as accepted logs.
                SendLogToService(traffics, true);
            } while (page <= traffics.TotalPages);
            // Restarts paging for the rejected-log pass, which reuses the same filter rules.
            page = 1;

            do
            {
                res = DoWork(() =>
                {
                    if (from.HasValue && to.HasValue)
                        TiaraServerManagerPrivate.GetFailLogAsyncTask(this.prvTerminalName, new LogRequestModel { StartDate = from.Value.GetEpochTime(), Page = page, EndDate = to.Value.Date.AddDays(1.0).GetEpochTime() });
                    else if (from.HasValue)
                        TiaraServerManagerPrivate.GetFailLogAsyncTask(this.prvTerminalName, new LogRequestModel { StartDate = from.Value.GetEpochTime(), Page = page });
                    else if (to.HasValue)
                        TiaraServerManagerPrivate.GetFailLogAsyncTask(this.prvTerminalName, new LogRequestModel { Page = page, EndDate = to.Value.Date.AddDays(1.0).GetEpochTime() });
                    else
                        TiaraServerManagerPrivate.GetFailLogAsyncTask(this.prvTerminalName, new LogRequestModel { Page = page });
                }, out traffics, "GetFailLogAsyncTask", ExpectedResult.GetFailTraffics);
                // As in the valid-log loop, a failed call ends the method before traffics is read.
                Thread.Sleep(MaxCountSend);

                if (res != Result.Successful)
                {
                    return res;
                }
                page = traffics.Page + 1;
                // False marks these logs as rejected, which also clears the validity flag on every
                // event they produce.
                SendLogToService(traffics, false);
            } while (page <= traffics.TotalPages);

            // Success is reported only after both passes have finished every page.
            return Result.Successful;
        }
        /// <summary>
        /// Runs the same two-pass paging as GetTraffics, but without date filters and through the
        /// Remained request variants. Here the pause comes after the result check, so a failed
        /// request returns at once.
        /// </summary>
        public override Result GetNewTraffics()
        {
            TrafficLogModel traffics = null;
            int page = 1;
            do
            {
                Result res = DoWork(() =>
                {
                    TiaraServerManagerPrivate.GetRemainedTrafficLogAsyncTask(
                        prvTerminalName,
                        new LogRequestModel { Page = page });
                }, out traffics, "GetRemainedTrafficLogAsyncTask", ExpectedResult.GetNewTraffics);
                if (res != Result.Successful)
                {
                    return res;
                }
                Thread.Sleep(MaxCountSend);
                page = traffics.Page + 1;
                SendLogToService(traffics, true);
            } while (page <= traffics.TotalPages);

            // Restarts paging for the rejected-log pass.
            page = 1;

            do
            {
                Result res = DoWork(() =>
                {
                    TiaraServerManagerPrivate.GetRemainedFailLogAsyncTask(
                            prvTerminalName,
                            new LogRequestModel { Page = page });
                }, out traffics, "GetRemainedFailLogAsyncTask", ExpectedResult.GetFailNewTraffics);
                // As in GetTraffics, a failed rejected-log request ends the method before traffics
                // is used.
                if (res != Result.Successful)
                {
                    return res;
                }
                Thread.Sleep(MaxCountSend);
                page = traffics.Page + 1;
                SendLogToService(traffics, false);
            } while (page <= traffics.TotalPages);

            return Result.Successful;
        }
        /// <summary>
        /// Raises one traffic event per log in the page, using isValid as the accepted or rejected
        /// flag for the whole page.
        /// </summary>
        private void SendLogToService(TrafficLogModel traffic, bool isValid)
        {
            TrafficType solmevelLogType = TrafficType.Finger;
            // This initial value is overwritten for every log before it is read.
            TrafficTypes tiaraLogType = TrafficTypes.ProgrammingCardScanned;
            foreach (TrafficLogDataModel log in traffic.Logs)
            {
                // Reset for each log, so logs whose type sets no custom number report 0.
                int customType = 0;
                // The numeric value from the terminal is lowered by one before the cast, so a
                // value of 1 becomes the member whose value is 0. A value that matches no case
                // leaves customType at 0 and keeps the previous solmevelLogType.
                tiaraLogType = (TrafficTypes)(log.TrafficType - 1L);
                switch (tiaraLogType)
                {
                    // The accepted, rejected, intercom and failure types get custom numbers 1 to 8
                    // under CustomAttendance. Their DisregardAlert variants further down reuse the
                    // same numbers under CustomCustomTraffic.
                    case TrafficTypes.EmployeeAccepted:
                        customType = 1;
                        solmevelLogType = TrafficType.CustomAttendance;
                        break;
                    case TrafficTypes.EmployeeRejectedIncompleteVerification:
                        customType = 2;
                        solmevelLogType = TrafficType.CustomAttendance;
                        break;
                    case TrafficTypes.EmployeeRejectedIdNotFoundOrInvalid:
                        customType = 3;
                        solmevelLogType = TrafficType.CustomAttendance;
                        break;
                    case TrafficTypes.EmployeeRejectedVerificationFailed:
                        customType = 4;
                        solmevelLogType = TrafficType.CustomAttendance;
                        break;
                    case TrafficTypes.EmployeeRejectedAccessRestrictions:
                        customType = 5;
                        solmevelLogType = TrafficType.CustomAttendance;
                        break;
                    case TrafficTypes.EmployeeRejectedVerificationTimeout:
                        customType = 6;
                        solmevelLogType = TrafficType.CustomAttendance;
                        break;
                    case TrafficTypes.Intercom:
                        customType = 7;
                        solmevelLogType = TrafficType.CustomAttendance;
                        break;
                    case TrafficTypes.TerminalFailure:
                        customType = 8;
                        solmevelLogType = TrafficType.CustomAttendance;
                        break;
                    // The three scanned-card types map to Card, Password and Finger respectively.
                    case TrafficTypes.ProximityCardScanned:
                        solmevelLogType = TrafficType.Card;
                        break;
                    case TrafficTypes.WiegandCardScanned:
                        solmevelLogType = TrafficType.Password;
                        break;
                    case TrafficTypes.ProgrammingCardScanned:
                        solmevelLogType = TrafficType.Finger;
                        break;
                    // These types leave solmevelLogType as it was from the previous log or the
                    // initial value.
                    case TrafficTypes.UnknownScanned:
                    case TrafficTypes.Button:
                        // not available in solmevel
                        break;
                    // GuestDisplay is the only type mapped to Face.
                    case TrafficTypes.GuestDisplay:
                        solmevelLogType = TrafficType.Face;
                        break;
                    case TrafficTypes.EmployeeAcceptedDisregardAlert:
                        customType = 1;
                        solmevelLogType = TrafficType.CustomCustomTraffic;
                        break;
                    case TrafficTypes.EmployeeRejectedIncompleteVerificationDisregardAlert:
                        customType = 2;
                        solmevelLogType = TrafficType.CustomCustomTraffic;
                        break;
                    case TrafficTypes.EmployeeRejectedIdNotFoundOrInvalidDisregardAlert:
                        customType = 3;
                        solmevelLogType = TrafficType.CustomCustomTraffic;
                        break;
                    case TrafficTypes.EmployeeRejectedVerificationFailedDisregardAlert:
                        customType = 4;
                        solmevelLogType = TrafficType.CustomCustomTraffic;
                        break;
                    case TrafficTypes.EmployeeRejectedAccessRestrictionsDisregardAlert:
                        customType = 5;
                        solmevelLogType = TrafficType.CustomCustomTraffic;
                        break;
                    case TrafficTypes.EmployeeRejectedVerificationTimeoutDisregardAlert:
                        customType = 6;
                        solmevelLogType = TrafficType.CustomCustomTraffic;
                        break;
                    case TrafficTypes.IntercomDisregardAlert:
                        customType = 7;
                        solmevelLogType = TrafficType.CustomCustomTraffic;
                        break;
                    case TrafficTypes.TerminalFailureDisregardAlert:
                        customType = 8;
                        solmevelLogType = TrafficType.CustomCustomTraffic;
                        break;
                }
                byte[] image = null;
                // A copy is made only for a non-empty image, so a null or empty image reaches the
                // event as null.
                if (log.Image != null && log.Image.Length > 0)
                {
                    image = new byte[log.Image.Length];
                    Buffer.BlockCopy(log.Image, 0, image, 0, image.Length);
                }
                // Stays Any if parsing the device names throws below.
                IdentificationMode verificationType = IdentificationMode.Any;

                try
                {
                    string devices = log.Device.GetDeviceNames();
                    // Parses the comma-separated names as VerificationDevices members, and
                    // Enum.Parse throws on a name that is not a member. The first device valued
                    // above IdnentificationDevice and at most Face is chosen. If none matches,
                    // FirstOrDefault yields the zero value, which the switch turns into Any. For
                    // example, "IdnentificationDevice,Finger" selects Finger and produces
                    // IdentificationMode.Finger.
                    VerificationDevices device = devices.Split(',').Select(n => (VerificationDevices)Enum.Parse(typeof(VerificationDevices), n.ToString())).FirstOrDefault(n => n > VerificationDevices.IdnentificationDevice && n <= VerificationDevices.Face);
                    switch (device)
                    {
                        case VerificationDevices.IdnentificationDevice:
                            verificationType = IdentificationMode.Any;
                            break;
                        case VerificationDevices.Password:
                            verificationType = IdentificationMode.Password;
                            break;
                        case VerificationDevices.ProximityCard:
                            verificationType = IdentificationMode.Card;
                            break;
                        case VerificationDevices.WiegandCard:
                            verificationType = IdentificationMode.Card;
                            break;
                        case VerificationDevices.Finger:
                            verificationType = IdentificationMode.Finger;
                            break;
                        case VerificationDevices.Face:
                            verificationType = IdentificationMode.Face;
                            break;
                        default:
                            verificationType = IdentificationMode.Any;
                            break;
                    }

                }
                catch (Exception ex)
                {

                    // A parse failure is reported together with the log's fields, and processing
                    // continues, so the event is still raised with Any.
                    base.SendMessage("GetNewTraffics start Message:" + ex.Message + " StackTrace:" + ex.StackTrace + " InnerException:" + ex.InnerException?.Message, MessageType.Error);
                    base.SendMessage($"GetNewTraffics UserId:{log.UserId} TrafficType:{log.TrafficType} Id:{log.Id} Device:{log.Device}", MessageType.Error);


                }
                DateTime? trafficTime = null;
                // Drops sub-second ticks, so a time of 12.7 seconds past the minute becomes 12
                // seconds.
                var time = log.Time.GetDateTimeFromEpoch().Ticks;
                trafficTime = new DateTime(time - time % TimeSpan.TicksPerSecond);
                // Estimates the total log count as all earlier full pages plus this page, but
                // never less than prvMarkCount. For example, with TotalPages 3, MaxCountSend 100
                // and 40 logs in this page the estimate is 240, and if prvMarkCount is 250 the
                // result is 250.
                uint markCounter = Math.Max((uint)((traffic.TotalPages - 1) * MaxCountSend + (traffic.Logs.Length)), (uint)this.prvMarkCount.GetValueOrDefault());


                // The counter is passed multiplied by three. A UserId of 9999999999 is sent as no
                // user and always marks the event invalid, whatever isValid is. MarkValue carries
                // isValid and the log id.
                TrafficAvailableEventArgs e = new TrafficAvailableEventArgs(this, markCounter * 3, 1, trafficTime.Value, log.UserId == 9999999999 ? null : (long?)log.UserId, solmevelLogType, customType, image, verificationType, (log.UserId != 9999999999) && isValid, false, new MarkValue(isValid, log.Id), false);
                OnTrafficReceived(e);
                // Counts every event raised, starting at 1 on the first log, and keeps the value
                // across pages and calls for the markCounter floor above.
                if (this.prvMarkCount.HasValue)
                    this.prvMarkCount++;
                else
                    this.prvMarkCount = 1;
            }
            // The page's log count is reported at Error level for every page, including empty
            // ones.
            SendMessage($"traffic.Logs.Length : {traffic.Logs.Length} ", MessageType.Error);
            // An empty page raises the event once with a null argument instead of no event at all.
            if (traffic.Logs.Length == 0)
            {
                SendMessage($"traffic.Logs.Length : {traffic.Logs.Length} ", MessageType.Error);
                OnTrafficReceived(null);
            }
        }
        /// <summary>
        /// Clearing logs on the terminal is not offered, so this always reports NotSupported.
        /// </summary>
        public override Result ClearTraffics()
        {
            return Result.NotSupported;
        }
        /// <summary>
        /// Returns a fixed list of five traffic types, built as a new list on each call.
        /// </summary>
        public override Result GetSupportedStandardTrafficTypes(out List<TrafficType> types)
        {
            types = new List<TrafficType> { TrafficType.Card, TrafficType.Password, TrafficType.Finger, TrafficType.CustomCustomTraffic, TrafficType.CustomAttendance };
            return Result.Successful;
        }
        /// <summary>
        /// Returns a fixed list of three identification types, built as a new list on each call.
        /// </summary>
        public override Result GetSupportedIdentificationTypes(out List<DeviceIdentificationType> types)
        {
            types = new List<DeviceIdentificationType> { DeviceIdentificationType.ProximityLibrary, DeviceIdentificationType.Password, DeviceIdentificationType.Face };
            return Result.Successful;
        }

        /// <summary>
        /// Delivers every user's summary to employeeReadyCallback in batches ordered by id. The
        /// moreDetails flag is not read here.
        /// </summary>
        public override Result GetEmployeeSummaryInformations(Action<Employee> employeeReadyCallback, bool moreDetails)
        {
            long[] users;
            var res = DoWork(() => TiaraServerManagerPrivate.GetUserListAsyncTask(prvTerminalName), out users, "GetEmployeeSummaryInformations", ExpectedResult.GetEmployeeSummaryInformations);
            // When fetching the id list fails or it is empty, no callback is made and the fetch
            // result is returned unchanged.
            if (res == Result.Successful && users.Length > 0)
            {
                short step = 0;
                // Sorting ascending lets each batch be requested as a range from the id at index
                // min to the id at index max.
                List<long> orderlyUsers = users.ToList<long>();
                orderlyUsers.Sort();

                bool isLast = false;
                do
                {
                    // With Delaytime 50 and 120 users, the batches span indices 0–50, 50–100 and
                    // 100–119. The id at each batch's max index is also the StartId of the next
                    // batch.
                    int min = step * Delaytime;
                    int max = (step + 1) * Delaytime;
                    isLast = max >= orderlyUsers.Count;
                    // The last batch is clamped to the final index, and isLast ends the loop after
                    // it.
                    max = isLast ? orderlyUsers.Count - 1 : max;

                    UserInfoSummaryModel[] userInfoSummaries;
                    res = DoWork(() => TiaraServerManagerPrivate.GetMassUserInfoSummaryTask(prvTerminalName, new MassUserIdModel
                    {
                        StartId = orderlyUsers[min],
                        EndId = orderlyUsers[max]
                    }), out userInfoSummaries, "GetEmployeeSummaryInformations", ExpectedResult.GetEmployeeSummaryInformations);
                    // A failed batch ends the method with its result before anything is enumerated.
                    if (res != Result.Successful)
                    {
                        return res;
                    }
                    foreach (var userInfoSummary in userInfoSummaries)
                    {
                        // Level 1 marks an administrator. The summary's verification type goes
                        // through ConvertIdentificationType with true before being cast to
                        // IdentificationMode.
                        employeeReadyCallback(new Employee
                        {
                            EmployeeCode = userInfoSummary.Id,
                            FullName = userInfoSummary.Name,
                            IsAdmin = userInfoSummary.Level == 1,
                            IdentificationType = (IdentificationMode)ConvertIdentificationType((int)userInfoSummary.VerificationType, true)
                        });
                    }

                    // Moves to the next window of Delaytime sorted ids.
                    step++;
                } while (isLast == false);
            }
            // Returns the id-list result, or the last successful batch result when batches were
            // fetched.
            return res;
        }
    }
}
