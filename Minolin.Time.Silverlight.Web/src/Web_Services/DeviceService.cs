/*
 * Serves the Silverlight client's device operations and pulls traffic logs from devices or from
 * the console service into the traffic store. Each operation except GetConnectedDevices passes the
 * caller's token and its own method to GlobalClass.RunWithCheck and runs its work in the delegate.
 * Both traffic imports follow the same path: fetch raw logs, skip duplicates, resolve each
 * employee code to a user through a per-call cache, add the new traffic, record the device's last
 * retrieval, then invalidate each affected user's processing from their earliest new traffic date,
 * held no earlier than the history lock.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Text;
using System.Web.Configuration;
using System.Xml;
using Solmevel;
using Solmevel.ServiceModel;
using Minolin.Time.Device;
using Minolin.Time.Device.Service;
using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.Setting;
using Minolin.Time.Traffic;
using Minolin.Time.User;
using ConsoleSocket = Minolin.DeviceConsole.ClientSocket;

namespace Minolin.Time.Silverlight.Web.Web_Services
{
    /// <summary>
    /// One service instance handles every call (InstanceContextMode.Single) and calls may run at
    /// the same time (ConcurrencyMode.Multiple), so any instance field, such as
    /// DeviceServiceClient, is shared by concurrent requests.
    /// </summary>
    [ServiceContract(Namespace = "")]
    [SilverlightFaultBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single , ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class DeviceService
    {
        [MethodID(4)]
        [OperationContract]
        public List<DeviceTree> GetAuthorizedDevices(byte[] token)
        {
            // RunWithCheck hands the delegate an int that is forwarded here as the user ID, so the
            // list depends on who calls.
            return GlobalClass.RunWithCheck(delegate (int userID)
            {
                return DeviceClass.GetAuthorizedDevices(userID);
            }, token, MethodBase.GetCurrentMethod()).Item1;
        }

        [MethodID(5)]
        [OperationContract]
        public List<DeviceTree> GetDeviceByUser(byte[] token, int userID)
        {
            // The delegate's own argument (userIDD) goes unused; the result follows the userID
            // parameter the client sends.
            return GlobalClass.RunWithCheck(delegate (int userIDD)
            {
                return DeviceClass.GetDeviceByUser(userID);
            }, token, MethodBase.GetCurrentMethod()).Item1;
        }

        [MethodID(6)]
        [OperationContract]
        public Result UpdateDeviceStatus(byte[] token, int deviceID, bool state)
        {
            // Unlike the list operations, this returns RunWithCheck's result directly, without
            // taking Item1.
            return GlobalClass.RunWithCheck(delegate (int userID)
            {
                return DeviceClass.UpdateDeviceStatus(deviceID, state, userID);
            }, token, MethodBase.GetCurrentMethod());
        }

        [MethodID(7)]
        [OperationContract]
        public List<Result> AddDevice(byte[] token, Device.Device device)
        {
            // DeviceClass.AddDevice gets the device as sent together with the user ID from
            // RunWithCheck, and its list of results is handed back as it is.
            return GlobalClass.RunWithCheck(delegate (int userID)
            {
                return DeviceClass.AddDevice(device, userID);
            }, token, MethodBase.GetCurrentMethod()).Item1;
        }


        [MethodID(8)]
        [OperationContract]
        public Result RemoveDevice(byte[] token, int deviceID)
        {
            return GlobalClass.RunWithCheck(delegate (int userID)
            {
                return DeviceClass.RemoveDevice(deviceID, userID);
            }, token, MethodBase.GetCurrentMethod());
        }

        [MethodID(9)]
        [OperationContract]
        public List<Result> EditDevice(byte[] token, Device.Device device)
        {
            return GlobalClass.RunWithCheck(delegate (int userID)
            {
                return DeviceClass.EditDevice(device, userID);
            }, token, MethodBase.GetCurrentMethod()).Item1;
        }

        [MethodID(10)]
        [OperationContract]
        public Device.Device GetDevice(byte[] token, int deviceID)
        {
            return GlobalClass.RunWithCheck(delegate (int userID)
            {
                return DeviceClass.GetDevice(deviceID);
            }, token, MethodBase.GetCurrentMethod()).Item1;
        }

        [MethodID(11)]
        [OperationContract]
        public List<DeviceType> GetDeviceTypes(byte[] token)
        {
            return GlobalClass.RunWithCheck(delegate (int userID)
            {
                return DeviceClass.GetDeviceTypes();
            }, token, MethodBase.GetCurrentMethod()).Item1;
        }

        [MethodID(12)]
        [OperationContract]
        public List<Device.DeviceInfo> GetDeviceInfosByZoneID(byte[] token, int zoneID)
        {
            return GlobalClass.RunWithCheck(delegate (int userID)
            {
                return DeviceClass.GetDeviceInfosByZoneID(zoneID);
            }, token, MethodBase.GetCurrentMethod()).Item1;
        }

        [MethodID(13)]
        [OperationContract]
        public List<Device.DeviceParameter> GetDeviceParameters(byte[] token, int deviceTypeID)
        {
            return GlobalClass.RunWithCheck(delegate (int userID)
            {
                return DeviceClass.GetDeviceParameters(deviceTypeID);
            }, token, MethodBase.GetCurrentMethod()).Item1;
        }

        /// <summary>
        /// Built once with the service instance from the WinServiceAddress setting;
        /// GetConnectedDevices uses it, while the static GetTrafficLogsStatic builds its own client
        /// because it cannot reach an instance field.
        /// </summary>
        public readonly IDeviceManager DeviceServiceClient = new DeviceManager(false, WebConfigurationManager.AppSettings["WinServiceAddress"]);

        [MethodID(14)]
        [OperationContract]
        public List<ZoneDeviceUsedCount> GetZoneDeviceUsedCount(byte[] token)
        {
            return GlobalClass.RunWithCheck(delegate (int userID)
            {
                return DeviceClass.GetZoneDeviceUsedCount(userID);
            }, token, MethodBase.GetCurrentMethod()).Item1;
        }
        
        [MethodID(15)]
        [OperationContract]
        public List<Device.Device> GetDevicesByZone(byte[] token, int zoneID)
        {
            return GlobalClass.RunWithCheck(delegate (int userID)
            {
                return DeviceClass.GetDevicesByZone(zoneID);
            }, token, MethodBase.GetCurrentMethod()).Item1;
        }

        [MethodID(16)]
        [OperationContract]
        public Result GetTrafficLogs(byte[] token, List<int> deviceIDs, DateTime? from)
        {
            return GlobalClass.RunWithCheck(delegate(int userID)
            {
                // The traffic import lives in a static method so it can also be called without a
                // service instance; here it only runs once the token check passes.
                return GetTrafficLogsStatic(deviceIDs, from);
            }, token, MethodBase.GetCurrentMethod());
        }

        [MethodID(266)]
        [OperationContract]
        public Result GetConsoleTrafficLogs(byte[] token, DateTime? from)
        {
            // The delegate does nothing but succeed, so this call serves only as the token and
            // method check; the console import below runs outside RunWithCheck, and a failed check
            // is returned unchanged.
            Result tokenCheck = GlobalClass.RunWithCheck(delegate (int userID) { return new Result { IsSucceeded = true }; }, token, MethodBase.GetCurrentMethod());
            if (!tokenCheck.IsSucceeded)
                return tokenCheck;
            bool openHandled = false, processHandled = false;
            Result result = new Result();
            try
            {
                // The history lock date is today moved back ApplicationHistoryLock months; with a
                // setting of 3 it lies three months before today. It is the fallback start for
                // invalidation when a user's earliest new traffic cannot be reprocessed.
                DateTime historyLock = DateTime.Today.AddMonths(-TimeSettings.Instance.ApplicationHistoryLock);
                // Every size and reader quota is raised to int.MaxValue so that a large packet of
                // console logs is not refused by the binding's default limits.
                ConsoleSocket.ClientSocketClass consoleClient = new ConsoleSocket.ClientSocketClass(System.Web.Configuration.WebConfigurationManager.AppSettings["ConsoleServiceAddress"],
                    new BindingOptionsClass
                    {
                        MaxBufferSize = int.MaxValue,
                        MaxReceivedMessageSize = int.MaxValue,
                        ReaderQuotas = new XmlDictionaryReaderQuotas
                        {
                            MaxStringContentLength = int.MaxValue,
                            MaxArrayLength = int.MaxValue,
                            MaxNameTableCharCount = int.MaxValue,
                            MaxBytesPerRead = int.MaxValue,
                            MaxDepth = int.MaxValue
                        }
                    });
                byte[] consoleToken;
                ConsoleSocket.Operator op;
                // Signs in with the configured console account; the token it returns is sent with
                // every packet request below.
                ConsoleSocket.Result loginResult = consoleClient.Login(WebConfigurationManager.AppSettings["ConsoleUsername"],
                    WebConfigurationManager.AppSettings["ConsolePassword"],
                    "fa", out consoleToken, out op);
                // Packets are requested from number 1 upward, one per loop pass, until the console
                // reports the last one.
                int packetID = 1;
                // Counts new traffic over all packets; it is set to -1 when the duplicate check
                // cannot answer.
                int trafficCount = 0;
                Dictionary<long, UserSummary> users = new Dictionary<long, UserSummary>();
                if (loginResult == ConsoleSocket.Result.Success)
                {
                    // All console traffic is stored against the first device in organization 1's
                    // device tree; with no such device the call fails without an error type.
                    DeviceTree device = DeviceClass.GetDevicesTreeByOrganization(1).FirstOrDefault();
                    if (device == null)
                    {
                        result.IsSucceeded = false;
                        return result;
                    }

                    users = new Dictionary<long, UserSummary>();
                    {
                        List<Traffic.Traffic> trafficLogs = new List<Traffic.Traffic>();
                        bool isLastPacket;
                        do
                        {
                            List<ConsoleSocket.Traffic> trafficlogs;
                            int logCount;
                            // Asks for logs from the given start (possibly null) up to the start
                            // of tomorrow, so all of today is covered.
                            ConsoleSocket.Result getResult = consoleClient.GetTrafficLogs(consoleToken, null, null, from,DateTime.Today.AddDays(1), false, true, packetID, out trafficlogs, out logCount, out isLastPacket);
                            if (getResult == ConsoleSocket.Result.Success )
                            {
                                // The list is emptied for each packet, so the invalidation further
                                // down covers only the traffic added from the current packet.
                                trafficLogs.Clear();

                                // A connection is opened for each packet and closed in the finally
                                // below; if it cannot open, the exception is mapped into the
                                // result and the call returns at once.
                                SqlConnection connection = TrafficClass.GetConnection();
                                try { connection.Open(); }
                                catch (Exception ex)
                                {
                                    result.IsSucceeded = false;
                                    Utility.SetResultByException(result, Entity.Traffic, ex, out openHandled);
                                    return result;
                                }
                                try
                                {
                                    foreach (ConsoleSocket.Traffic trafficItem in trafficlogs)
                                    {
                                        DateTime trafficDateTime = trafficItem.TrafficDate;
                                        // Drops the seconds before checking and storing, so
                                        // 08:15:42 is handled as 08:15:00 and two punches in the
                                        // same minute match as duplicates.
                                        trafficDateTime = trafficDateTime.AddSeconds(-trafficItem.TrafficDate.Second);
                                        bool? isDuplicate = TrafficClass.CheckDuplicateTraffic(trafficItem.EmployeeCode.ToString(), trafficDateTime, null);
                                        // A null answer means the check could not decide;
                                        // processing of this packet stops and the last-retrieval
                                        // update and invalidation for it are skipped.
                                        if (!isDuplicate.HasValue)
                                        {
                                            trafficCount = -1;
                                            break;
                                        }
                                        if (!isDuplicate.Value)
                                        {
                                            UserSummary user;
                                            // Users are cached by employee code for the whole
                                            // call; a code with no user (UserID -1) is skipped but
                                            // not cached, so it is looked up again each time it
                                            // appears.
                                            if (!users.TryGetValue(trafficItem.EmployeeCode.Value, out user))
                                            {
                                                user = UserClass.GetUserSummary(trafficItem.EmployeeCode.Value.ToString());
                                                if (user.UserID == -1)
                                                    continue;
                                                users.Add(trafficItem.EmployeeCode.Value, user);
                                            }

                                            // The console's traffic type is stored as its byte
                                            // value when it is set and not NotSet; otherwise type
                                            // 1 is used.
                                            Traffic.Traffic newTraffic = new Traffic.Traffic
                                            {
                                                UserID = user.UserID,
                                                DeviceID = device.DeviceID,
                                                Date = trafficDateTime,
                                                TrafficTypeID = (trafficItem.TrafficType.HasValue && trafficItem.TrafficType.Value != ConsoleSocket.TrafficType.NotSet) ? (byte)trafficItem.TrafficType.Value : (byte)1
                                            };

                                            // A traffic that fails to save is logged and skipped;
                                            // it is neither counted nor invalidated.
                                            try
                                            {
                                                TrafficClass.AddTraffic(newTraffic);
                                            }
                                            catch (Exception ex)
                                            {
                                                Result.Logger.AddLog("Add Traffic", ex);
                                                continue;
                                            }
                                            trafficLogs.Add(newTraffic);
                                            trafficCount++;
                                        }
                                    }
                                    // Records the device's retrieval time whenever the duplicate
                                    // check did not fail, even when nothing new was added.
                                    if (trafficCount >= 0)
                                    {
                                        DeviceClass.UpdateLastTrafficRetrival(device.DeviceID);
                                        if (trafficCount > 0)
                                        {
                                            // Groups the packet's new traffic by user and keeps
                                            // each user's earliest date; a user with traffic at
                                            // 08:00 and 17:00 is invalidated from 08:00.
                                            foreach (var item in trafficLogs.GroupBy(n => n.UserID).Select(n => new { UserID = n.Key, Date = n.Min(m => m.Date) }))
                                            {
                                                // A date that UserUtil.CanUpdateHistory accepts is
                                                // used as it is; otherwise invalidation starts at
                                                // the history lock date.
                                                if (UserUtil.CanUpdateHistory(item.Date))
                                                    UserUtil.InvalidUserProcess(item.UserID, item.Date,null, MethodBase.GetCurrentMethod().Name);
                                                else
                                                {
                                                    UserUtil.InvalidUserProcess(item.UserID, historyLock,null, MethodBase.GetCurrentMethod().Name);
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // An exception while processing a packet is mapped into the
                                    // result and logged, and the call returns; traffic saved
                                    // before it stays stored.
                                    result.IsSucceeded = false;
                                    Utility.SetResultByException(result, Entity.Traffic, ex, out processHandled);
                                    Result.Logger.AddLog(MethodBase.GetCurrentMethod().Name, ex);
                                    return result;
                                }
                                finally
                                {
                                    connection.Close();
                                }
                            }
                            else
                            {
                                // A failed packet request ends the call with
                                // ConsoleConnectionProblem; packets already imported are not
                                // undone.
                                result.IsSucceeded = false;
                                result.ErrorType = ErrorType.ConsoleConnectionProblem;
                                Result.Logger.AddLog(string.Format("get traffic from console failed with result: {0}", getResult));
                                return result;
                            }
                            packetID++;
                        } while (!isLastPacket);

                        // Success reports the total new traffic count as text, for example "12".
                        result.IsSucceeded = true;
                        result.Value = trafficCount.ToString();
                    }
                }
                else
                {
                    // A failed console sign-in returns with ConsoleConnectionProblem and fetches
                    // nothing.
                    result.ErrorType = ErrorType.ConsoleConnectionProblem;
                    Result.Logger.AddLog(string.Format("login to console failed with result: {0}", loginResult));
                }

            }
            catch (Exception ex)
            {
                // Any other exception, such as from building the client or signing in, is logged
                // and reported as a console connection problem.
                result.ErrorType = ErrorType.ConsoleConnectionProblem;
                Result.Logger.AddLog("retrieve from console failed", ex);
            }

            return result;
        }

        /// <summary>
        /// Imports traffic from each listed device in order and sets Value to the per-device counts
        /// joined by ';', where -1 marks a device whose duplicate check failed; devices 3 and 5
        /// adding 4 and 0 traffic give "4;0".
        /// </summary>
        public static Result GetTrafficLogsStatic(List<int> deviceIDs, DateTime? from)
        {
            bool openHandled = false, processHandled = false;
            try
            {
                DateTime? appStartDate = TimeSettings.Instance.ApplicationStartDate;
                DateTime historyLock = DateTime.Today.AddMonths(-TimeSettings.Instance.ApplicationHistoryLock);
                // A missing start, or one before ApplicationStartDate, is replaced by that start
                // date, which may itself be null.
                if (!from.HasValue || (appStartDate.HasValue && from.Value < appStartDate.Value))
                {
                    from = appStartDate;
                }

                // A fresh device manager client is built for each call from the same
                // WinServiceAddress setting.
                IDeviceManager devicPriserviceClient = new DeviceManager(false, WebConfigurationManager.AppSettings["WinServiceAddress"]);

                bool clearDeviceLogs = false;
                // If the ClearDeviceLogs setting cannot be read, device logs are kept.
                try
                {
                    clearDeviceLogs = TimeSettings.Instance.ClearDeviceLogs;
                }
                catch
                {

                }

                Result mainResult = new Result { IsSucceeded = true };
                // These go by ref to the device manager, so whatever the call leaves in them, the
                // start included, is what the next device's request begins with.
                int? pageIndex = null;
                DateTime? to = null;
                LogType lType = LogType.All;
                StringBuilder sb = new StringBuilder();

                // The user cache is shared by all devices in this call, so each employee code is
                // looked up at most once unless it has no user.
                Dictionary<long, UserSummary> users = new Dictionary<long, UserSummary>();
                foreach (int deviceID in deviceIDs)
                {
                    List<Traffic.Traffic> trafficLogs = new List<Traffic.Traffic>();
                    // The first device that returns an error ends the whole import with that
                    // error; devices handled before it keep their stored traffic.
                    DeviceErrorType result = devicPriserviceClient.GetTrafficLogs(deviceID, ref pageIndex, ref from, ref to, ref lType, out List<TrafficLog> viewResult);

                    Result.Logger.AddLog("Get Traffic Logs From Device is Done", LoggingLevel.Medium);

                    if (result == DeviceErrorType.NoError)
                    {
                        SqlConnection connection = TrafficClass.GetConnection();
                        try { connection.Open(); }
                        catch (Exception ex)
                        {
                            mainResult.IsSucceeded = false;
                            Utility.SetResultByException(mainResult, Entity.Traffic, ex, out openHandled);
                            return mainResult;
                        }
                        int trafficCount = 0;
                        try
                        {
                            Result.Logger.AddLog("Log Count: " + viewResult.Count, LoggingLevel.Medium);
                            foreach (TrafficLog log in viewResult)
                            {
                                // Unlike the console import, the device's time is checked and
                                // stored as it is, seconds included.
                                bool? isDuplicated = TrafficClass.CheckDuplicateTraffic(log.UserID.ToString(), log.TrafficDateTime);
                                if (!isDuplicated.HasValue)
                                {
                                    trafficCount = -1;
                                    break;
                                }
                                if (isDuplicated.Value == false)
                                {
                                    UserSummary user;
                                    if (!users.TryGetValue(log.UserID, out user))
                                    {
                                        user = UserClass.GetUserSummary(log.UserID.ToString());
                                        // Logs for unknown users are skipped and not counted.
                                        if (user.UserID == -1)
                                            continue;
                                        users.Add(log.UserID, user);
                                    }

                                    var newTraffic = new Traffic.Traffic
                                    {
                                        UserID = user.UserID,
                                        DeviceID = deviceID,
                                        Date = log.TrafficDateTime,
                                        TrafficTypeID = (byte)log.TrafficType
                                    };

                                    // A traffic that fails to save is logged and skipped; it is
                                    // not counted.
                                    try
                                    {
                                        TrafficClass.AddTraffic(newTraffic);
                                    }
                                    catch (Exception ex)
                                    {
                                        Result.Logger.AddLog("Add Traffic", ex);
                                        continue;
                                    }

                                    trafficLogs.Add(newTraffic);

                                    trafficCount++;
                                }
                            }

                            if (trafficCount >= 0)
                            {
                                // The retrieval time is recorded only when the duplicate check did
                                // not fail for this device.
                                DeviceClass.UpdateLastTrafficRetrival(deviceID);
                                if (trafficCount > 0)
                                {
                                    foreach (var item in trafficLogs.GroupBy(n => n.UserID).Select(n => new { UserID = n.Key, Date = n.Min(m => m.Date) }))
                                    {
                                        // Here the history lock date itself bounds invalidation: a
                                        // user's earliest new traffic before that date is
                                        // reprocessed from the lock date instead.
                                        if (historyLock <= item.Date)
                                            UserUtil.InvalidUserProcess(item.UserID, item.Date,null,MethodBase.GetCurrentMethod().Name);
                                        else
                                        {
                                            UserUtil.InvalidUserProcess(item.UserID, historyLock,null, MethodBase.GetCurrentMethod().Name);
                                        }
                                    }
                                }
                                // With ClearDeviceLogs on and no failed check, the by-ref
                                // arguments are reset and the device's stored logs are deleted;
                                // the reset also means the next device is read with no start date.
                                if (clearDeviceLogs)
                                {
                                    pageIndex = null;
                                    from = null;
                                    to = null;
                                    lType = LogType.All;
                                    devicPriserviceClient.DeleteTrafficLogs(deviceID, ref pageIndex, ref from, ref to, ref lType);
                                }

                            }

                            // Appends this device's count, with ';' between devices, so the counts
                            // stay in device order.
                            if (sb.Length > 0)
                                sb.Append(';');
                            sb.Append(trafficCount);
                        }
                        catch (Exception ex)
                        {
                            // A processing exception is mapped into the result and logged, and the
                            // remaining devices are not read.
                            mainResult.IsSucceeded = false;
                            Utility.SetResultByException(mainResult, Entity.Traffic, ex, out processHandled);
                            Result.Logger.AddLog(MethodBase.GetCurrentMethod().Name, ex);
                            return mainResult;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                    else
                    {
                        Result.Logger.AddLog("GetTrafficLogsStatic DeviceServiceClient.GetTrafficLogs Error: " + result);
                        // The failing device's error value becomes the result text, reported with
                        // DeviceConnectionProblem.
                        mainResult.Value = result.ToString();
                        mainResult.IsSucceeded = false;
                        mainResult.ErrorType = ErrorType.DeviceConnectionProblem;
                        return mainResult;
                    }

                }

                // Each device that is read either appends a count or returns, so an empty builder
                // means the device list was empty.
                if (sb.Length == 0)
                {
                    mainResult.Value = "No Device";
                    mainResult.IsSucceeded = false;
                    mainResult.ErrorType = ErrorType.DeviceConnectionProblem;
                }
                else
                {
                    mainResult.Value = sb.ToString();
                }
                return mainResult;
            }
            catch (Exception ex)
            {
                // Any exception not handled above, such as a null device list, is logged and a new
                // Result is returned.
                Result.Logger.AddLog("GetTrafficLogsStatic DeviceServiceClient.GetTrafficLogs Exception:", ex);
                return new Result();
            }
        }

        [MethodID(18)]
        [OperationContract]
        public int[] GetConnectedDevices()
        {
            try
            {
                int[] deviceIds;
                DeviceServiceClient.GetConnectedDevices(out deviceIds);
                return deviceIds;
            }
            catch
            {
                // Any failure reaching the device manager returns an empty list rather than an
                // error.
                return new int[0];
            }
        }
    }
}
