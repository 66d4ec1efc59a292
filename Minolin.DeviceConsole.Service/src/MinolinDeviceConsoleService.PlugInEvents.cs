/*
 * Handles the events raised by device plug-ins and the plug-in factory, and runs two background
 * jobs: downloading stored traffic for a device group on schedule, and writing queued logs into
 * external SQL databases. The authentication, identification and verification requests find the
 * sending plug-in in prvPlugIns to get its device ID. They then answer from the employee, group,
 * identification-info and device-admin tables through table adapters, writing the results into the
 * event args, and each does nothing unless prvLimitation holds the NumberOfDevicesAssignedToAdmin
 * key. Received traffic is stamped with the device ID from prvPlugInInstances, queued for a
 * consumer and counted against the Progress work entry for that device, which the scheduler also
 * checks before starting a download. The transfer thread drains prvTransferLogsQueue, writes each
 * item through every matching transfer template, and then blocks on its wait handle until it is
 * signalled.
 */
using Solmevel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceProcess;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.ClientSocket;
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters;
using Minolin.DeviceConsole.Progressing;
using Result = Minolin.DeviceConsole.ClientSocket.Result;
using ConnectionState = Solmevel.PlugInManagement.ConnectionState;

using DeviceIdentificationType = Minolin.DeviceConsole.Service.PlugIn.DeviceIdentificationType;
using TrafficType = Minolin.DeviceConsole.ClientSocket.TrafficType;
namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        /// <summary>
        /// Downloads stored traffic from each device of a group. Device IDs come from the database
        /// and the live plug-in comes from prvPlugIns. BeginOperation and EndOperation bracket each
        /// download, and any exception ends the rest of the group and is logged at Error level.
        /// </summary>
        private void PrvSchedulingCalculation_SchedulingEvent(Int32 groupID)
        {
            DeviceTableAdapter prvDeviceTableAdapter = new DeviceTableAdapter();
            try
            {
                // Only the ID and name of each group device are kept, as an anonymous pair.
                var devices = prvDeviceTableAdapter.GetGroupDevices(groupID).Select(n => new { DeviceID = n.ID, DeviceName = n.Name });
                foreach (var item in devices)
                {
                    if (item != null)
                    {
                        IDevicePlugIn device = null;

                        Program.Logger.AddLog(
                            "Start Scheduling Download traffic From Device : " +
                            item?.DeviceName, LoggingLevel.Verbose);
                        if (prvPlugIns.ContainsKey(item.DeviceID))
                        {
                            device = prvPlugIns[item.DeviceID].Device;
                        }
                        else
                        {
                            Program.Logger.AddLog("Scheduling Device Not Find", LoggingLevel.Verbose);
                            // This skips only the unknown device, so devices later in the group
                            // are still processed.
                            continue;
                        }
                        // Only connected devices are read; a disconnected one is logged and the
                        // loop moves on to the next device.
                        if (device.ConnectionState == ConnectionState.Connected)
                        {
                            Result result = (Result)device.BeginOperation();
                            // A failed BeginOperation returns from the whole method, so devices
                            // after this one in the group are not visited in this run and
                            // EndOperation is not called for this device.
                            if (result != Result.Success)
                            {
                                Program.Logger.AddLog($"Scheduling Device error : {result}"
                                    , LoggingLevel.Verbose);
                                return;
                            }
                            Program.Logger.AddLog("BeginOperation Scheduling Device"
                                , LoggingLevel.Verbose);
                            var progress = Progress.GetWork(deviceId: item.DeviceID);

                            // The download starts only when the device has no Progress work entry,
                            // or its first entry already carries a result; an entry still without
                            // a result holds the download back. EndOperation below runs in both
                            // cases.
                            if (progress is null || progress.Count == 0 || progress.FirstOrDefault()?.result is not null)
                                result = (Result)device.GetTraffics(null, null, LogType.SuccessFull);

                            Program.Logger.AddLog("GetTraffics OnDownloadTraffics"
                                , LoggingLevel.Verbose);
                            device.EndOperation();
                        }
                        else
                        {
                            Program.Logger.AddLog("Scheduling GetTraffics OnDownloadTraffics -- Device is Disconnected", LoggingLevel.Verbose);
                        }

                    }
                    else
                    {
                        Program.Logger.AddLog("Scheduling Device Not Find", LoggingLevel.Verbose);
                    }
                }

            }
            catch (Exception ec)
            {
                Program.Logger.AddLog(
                    "Scheduling Device Error Exception", ec, LoggingLevel.Error);

            }
        }

        /// <summary>
        /// Tells the plug-in whether its device has at least one admin assigned, by matching the
        /// device in prvPlugIns by UniqueKey and counting DeviceAdmin rows for that key. Without
        /// the limitation key, HasAdmin keeps whatever value the caller set.
        /// </summary>
        private void PlugIn_AdminRequest(object sender,
            DeviceAdminRequestEventArgs e)
        {
            if (prvLimitation.ContainsKey((Int16)Minolin.DeviceConsole.Service.BaseValues.LimitationType.NumberOfDevicesAssignedToAdmin))
            {
                DeviceAdminTableAdapter prvEmployeeTableAdapter = new DeviceAdminTableAdapter();
                try
                {
                    IDevicePlugIn device = sender as IDevicePlugIn;


                    // If no entry matches, FirstOrDefault yields a default pair, so the count is
                    // taken for the default value of the key type.
                    var deviceId = prvPlugIns.FirstOrDefault(n => n.Value.Device.UniqueKey == device.UniqueKey);
                    var counts = prvEmployeeTableAdapter.GetCountDeviceAdmin(deviceId.Key);
                    // A null count is treated as zero: null or 0 gives false, while 3 gives true.
                    e.HasAdmin = (counts ?? 0) > 0;
                }
                catch (Exception ex)
                {
                    // Any failure in the lookup reports that the device has no admin.
                    e.HasAdmin = false;
                    Program.Logger.AddLog(
                                   "IdentificationRequest Exception", ex, LoggingLevel.Error);
                }
            }
        }

        /// <summary>
        /// Answers a device asking who an employee code belongs to. FullName, Image, IsAdmin and
        /// Inclusive are filled and Find set true only when the employee exists, the device has a
        /// group and the employee belongs to that group; otherwise the args stay as they were,
        /// except on errors, which set CardDownNumber and Find false.
        /// </summary>
        private void PlugIn_UserAuthenticationRequest(object sender,
            UserAuthenticationRequestEventArgs e)
        {
            Program.Logger.AddLog("server Authentication Request Call", LoggingLevel.Verbose);
            if (prvLimitation.ContainsKey((Int16)Minolin.DeviceConsole.Service.BaseValues.LimitationType.NumberOfDevicesAssignedToAdmin))
            {
                EmployeeTableAdapter prvEmployeeTableAdapter = new EmployeeTableAdapter();
                DeviceTableAdapter prvDeviceTableAdapter = new DeviceTableAdapter();
                EmployeeGroupTableAdapter prvEmployeeGroupTableAdapter = new EmployeeGroupTableAdapter();
                DeviceAdminTableAdapter prvDeviceAdminTableAdapter = new DeviceAdminTableAdapter();
                // The employee adapter's connection is opened once and handed to the other three
                // adapters below, so all four queries run over the same open connection.
                SqlConnection connection = prvEmployeeTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ec)
                {
                    // If the database cannot be opened, the device is told to use CardDownNumber
                    // mode and nothing else is filled.
                    Program.Logger.AddLog("Connot open connection", ec, LoggingLevel.Warning);
                    e.IdentificationMode = IdentificationMode.CardDownNumber;
                    return;
                }
                prvDeviceTableAdapter.Connection = connection;
                prvEmployeeGroupTableAdapter.Connection = connection;
                prvDeviceAdminTableAdapter.Connection = connection;
                try
                {
                    var device = sender as IDevicePlugIn;
                    Program.Logger.AddLog("server Authentication Request From Devie " + device.UniqueKey, LoggingLevel.Verbose);

                    var employee = prvEmployeeTableAdapter.GetEmployeeByCode(e.EmployeeCode).FirstOrDefault();
                    // The plug-in is matched here by reference to the Device object, not by
                    // UniqueKey as in the other handlers; no match gives the default pair and its
                    // default key.
                    var deviceP = prvPlugIns.FirstOrDefault(n => n.Value.Device == device);
                    var groupId = prvDeviceTableAdapter.GetDeviceGroup(deviceP.Key);

                    if (employee != null
                        && groupId != null
                        )
                    {
                        var groups = prvEmployeeGroupTableAdapter.GetEmployeeGroups(employee.ID);
                        var devices = prvDeviceAdminTableAdapter.GetEmployeeDevices(employee.ID);
                        // Access is decided by group membership only; the DeviceAdmin rows read
                        // above decide IsAdmin and nothing else.
                        if (groups.Any(n => n.GroupID == groupId))
                        {
                            Program.Logger.AddLog($"server Authentication Request User {e.EmployeeCode}",
                                LoggingLevel.Verbose);
                            // The stored identification type is cast directly to the
                            // IdentificationMode enum.
                            e.IdentificationMode =
                       (IdentificationMode)employee.IdentificationType;
                            // The Is...Null checks are needed because a typed DataRow property
                            // throws StrongTypingException when its column holds DBNull.
                            e.FullName = employee.IsFullNameNull() ? "" : employee.FullName;
                            e.Image = employee.IsPictureNull() ? null : employee.Picture;
                            e.IsAdmin = devices.Any(n => n.DeviceID == deviceP.Key);
                            e.Inclusive = employee.Inclusive;
                            e.Find = true;
                        }
                    }

                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog(
                        "UserAuthenticationRequest Exception", ex, LoggingLevel.Error);
                    // Errors put the device into CardDownNumber mode and report the employee as
                    // not found.
                    e.IdentificationMode = IdentificationMode.CardDownNumber;
                    e.Find = false;
                    return;
                }
                finally
                {
                    // This also runs after the return in the catch block, so the shared connection
                    // is closed on every path that got past the open.
                    connection.Close();
                }
            }
            Program.Logger.AddLog("server Authentication Request return", LoggingLevel.Verbose);
        }

        /// <summary>
        /// Turns raw identification data from a device into an employee code. For each category
        /// registered for the plug-in, it tries the search engine that supports that category and
        /// the requested type. The first match that is in the device's group and passes the
        /// acceptance rule fills EmployeeCode, IdentificationMode and Message and ends the search.
        /// </summary>
        private void PlugIn_IdentificationRequest(object sender,
            IdentificationRequestEventArgs e)
        {
            Program.Logger.AddLog("server Identification Request Call", LoggingLevel.Verbose);
            if (prvLimitation.ContainsKey((Int16)Minolin.DeviceConsole.Service.BaseValues.LimitationType.NumberOfDevicesAssignedToAdmin))
            {
                EmployeeTableAdapter prvEmployeeTableAdapter = new EmployeeTableAdapter();
                DeviceTableAdapter prvDeviceTableAdapter = new DeviceTableAdapter();
                EmployeeGroupTableAdapter prvEmployeeGroupTableAdapter = new EmployeeGroupTableAdapter();
                try
                {
                    var device = sender as IDevicePlugIn;
                    // The categories are those registered for the plug-in's PlugInKey; their order
                    // sets the order in which search engines are tried.
                    var lstCategories = prvPlugInAttributes[device.PlugInKey];
                    var deviceCat = prvPlugIns.FirstOrDefault(n => n.Value.Device.UniqueKey == device.UniqueKey);
                    var groupId = prvDeviceTableAdapter.GetDeviceGroup(deviceCat.Key);

                    Program.Logger.AddLog("server Identification Request  From Devie " + device.UniqueKey, LoggingLevel.Verbose);
                    // A device without a group is answered with employee code 0 and CardDownNumber
                    // mode.
                    if (groupId != null)
                    {
                        Program.Logger.AddLog($"server Identification Request  Group {groupId}", LoggingLevel.Verbose);

                        foreach (var category in lstCategories)
                        {
                            // At most one engine is used per category: the first in
                            // prvSearchEnginePlugIn whose category and identification type both
                            // match. Categories with no such engine are skipped.
                            var searchEngine =
                                    prvSearchEnginePlugIn.FirstOrDefault(
                                        n => n.SupportedCategoryID == category.ID && n.SupportedIdentificationType == e.IdentificationType);

                            if (searchEngine != null)
                            {
                                Program.Logger.AddLog($"Start Search In  {category.Description}", LoggingLevel.Error);

                                // The search duration is measured with DateTime.Now around Find
                                // and written to the log.
                                DateTime prvStart = DateTime.Now;
                                var empInfoID = searchEngine.Find(e.IdentificationData);
                                TimeSpan time = DateTime.Now - prvStart;
                                Program.Logger.AddLog($"End Search In Time : {time}", LoggingLevel.Error);

                                // A null result means no match in this category, and the loop goes
                                // on to the next one.
                                if (empInfoID.HasValue)
                                {
                                    var employee = prvEmployeeTableAdapter.GetEmployee(empInfoID.Value).FirstOrDefault();
                                    var groups = prvEmployeeGroupTableAdapter.GetEmployeeGroups(employee.ID);

                                    if (employee != null
                                    && groups.Any(n => n.GroupID == groupId)
                                    )
                                    {
                                            string personalMessage = null;

                                            long deviceLogValue = 0;
                                            // With EmployeePermissionSendCustiomID set, the
                                            // permission check is bypassed and the device's custom
                                            // ID becomes the acceptance value; a missing custom ID
                                            // becomes -1, which is non-zero and so accepted.
                                            // Otherwise GetEmployeePermission decides for an
                                            // Entrance traffic and may supply a personal message.
                                            if (Properties.Settings.Default.EmployeePermissionSendCustiomID)
                                            {
                                                deviceLogValue = deviceCat.Value.DeviceCustomID ?? -1;
                                            }
                                            else
                                            {
                                                if (GetEmployeePermission(deviceCat.Key, employee.Code, TrafficType.Entrance, e.IdentificationType,
                                                  out personalMessage))
                                                {
                                                    deviceLogValue = employee.Code;
                                                }
                                            }

                                            // Zero means rejected, either because permission was
                                            // denied or because the custom ID is exactly 0; the
                                            // loop then tries the next category instead of
                                            // breaking.
                                            if (deviceLogValue != 0)
                                            {
                                                e.EmployeeCode = employee.Code;
                                                Program.Logger.AddLog($"server Identification Request  Group {groupId} Find User Code:{employee.Code}", LoggingLevel.Verbose);
                                                e.IdentificationMode =
                                           (IdentificationMode)employee.IdentificationType;
                                                // A message returned by the permission check takes
                                                // precedence over the employee's stored personal
                                                // message.
                                                e.Message = personalMessage ?? (employee.IsPersonalMessageNull() ? null : employee.PersonalMessage);
                                                break;
                                            }
                                    }
                                    else
                                    {
                                        // An employee outside the device's group resets the code
                                        // and mode, but the loop continues, so a later category
                                        // can still overwrite them with a match.
                                        e.EmployeeCode = 0;
                                        e.IdentificationMode =
                                            IdentificationMode.CardDownNumber;
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        e.EmployeeCode = 0;
                        e.IdentificationMode =
                            IdentificationMode.CardDownNumber;
                        Program.Logger.AddLog($"Device haven,t Group", LoggingLevel.Verbose);
                    }
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog(
                        "IdentificationRequest Exception", ex, LoggingLevel.Error);
                    // Errors leave the event args as they were at the moment of failure.
                    return;
                }
            }
            Program.Logger.AddLog("server Identification Request return", LoggingLevel.Verbose);

        }

        /// <summary>
        /// Checks that the identification data a device presents belongs to the employee code it
        /// already holds. Card numbers are checked with an existence query on stored identification
        /// info. Other types are compared by the matching search engine against the employee's
        /// stored data for that category, and IsIdentify becomes true only after
        /// GetEmployeePermission allows an Entrance.
        /// </summary>
        private void PlugIn_VerifyRequest(object sender,
            VerifyRequestEventArgs e)
        {
            Program.Logger.AddLog("server Verify Request Call", LoggingLevel.Verbose);
            if (prvLimitation.ContainsKey((Int16)Minolin.DeviceConsole.Service.BaseValues.LimitationType.NumberOfDevicesAssignedToAdmin))
            {
                EmployeeTableAdapter prvEmployeeTableAdapter = new EmployeeTableAdapter();
                IdentificationInfoTableAdapter prvIdentificationInfoTableAdapter =
                    new IdentificationInfoTableAdapter();
                try
                {
                    var device = sender as IDevicePlugIn;
                    Program.Logger.AddLog($"server Identification Request  From Devie " + device.UniqueKey, LoggingLevel.Verbose);

                    // A plug-in with no registered attributes cannot be verified and is answered
                    // with false.
                    if (!prvPlugInAttributes.ContainsKey(device.PlugInKey))
                    {
                        Program.Logger.AddLog("Connot Find PlugIn Attributes", LoggingLevel.Verbose);
                        e.IsIdentify = false;
                        return;
                    }

                    var lstCategories = prvPlugInAttributes[device.PlugInKey];
                    if (e.IdentificationType == DeviceIdentificationType.CardNumber)
                    {
                        var employee = prvEmployeeTableAdapter.GetEmployeeByCode(e.EmployeeCode).FirstOrDefault();
                        var empId = employee.ID;
                        // The scalar result is null when the query returns no row; otherwise a
                        // value above zero means this card data is stored for the employee.
                        var result = prvIdentificationInfoTableAdapter
                                    .ExistIdentificationInfo(empId, 0
                        , (Byte)e.IdentificationType, e.IdentificationData);
                        if (result != null)
                        {
                            // When the card is not found or permission is denied, this branch
                            // leaves IsIdentify as the caller set it.
                            if (Convert.ToInt32(result) > 0)
                            {
                                var deviceCat = prvPlugIns.FirstOrDefault(n => n.Value.Device.UniqueKey == device.UniqueKey);
                                string personalMessage;
                                if (GetEmployeePermission(deviceCat.Key, employee.Code, TrafficType.Entrance, e.IdentificationType,
                                    out personalMessage))
                                {
                                    e.IdentificationMode = (IdentificationMode)employee.IdentificationType;
                                    e.IsIdentify = true;
                                    e.Message = personalMessage ?? (employee.IsPersonalMessageNull() ? null : employee.PersonalMessage);
                                }
                            }
                        }
                    }
                    else
                        foreach (var category in lstCategories)
                        {
                            var searchEngine =
                                prvSearchEnginePlugIn.FirstOrDefault(
                                    n => n.SupportedCategoryID == category.ID && n.SupportedIdentificationType == e.IdentificationType);

                            if (searchEngine != null)
                            {
                                // A category that does not list the engine's identification type
                                // ends the whole verification with false instead of trying further
                                // categories.
                                if (
                                    category.IdentificationTypes.Any(
                                        n => n == searchEngine.SupportedIdentificationType))
                                {

                                    var employee =
                                        prvEmployeeTableAdapter.GetEmployeeByCode(e.EmployeeCode)
                                            .FirstOrDefault();
                                    int empId = employee.ID;
                                    // Only the first stored record in this category whose type
                                    // equals the presented type is compared.
                                    var employeeInfo =
                                        prvIdentificationInfoTableAdapter.GetEmployeeIdentificationInfos(empId,
                                            searchEngine.SupportedCategoryID).FirstOrDefault(n =>
                                        n.IdentificationInfoTypeID ==
                                        (Byte)e.IdentificationType);
                                    if (employeeInfo != null)
                                    {
                                        var deviceCat = prvPlugIns.FirstOrDefault(n => n.Value.Device.UniqueKey == device.UniqueKey);
                                        string message;
                                        if (GetEmployeePermission(deviceCat.Key, employee.Code, TrafficType.Entrance, e.IdentificationType, out message))
                                        {
                                            Program.Logger.AddLog($"server Verify Request Find UserCode: {e.EmployeeCode}", LoggingLevel.Verbose);

                                            e.IdentificationMode =
                                                    (IdentificationMode)employee.IdentificationType;
                                            // Mode and message are set before the comparison and
                                            // kept even when Compare returns false. The break then
                                            // ends the loop, so a failed comparison is not retried
                                            // in other categories.
                                            e.IsIdentify = searchEngine.Compare(employeeInfo.Data,
                                        e.IdentificationData);
                                            e.Message = message ?? (employee.IsPersonalMessageNull() ? null : employee.PersonalMessage);

                                            break;
                                        }
                                        else
                                        {
                                            // Denied permission, like missing stored data below,
                                            // sets false but lets later categories try again.
                                            e.IsIdentify = false;
                                        }
                                    }
                                    else
                                    {
                                        e.IsIdentify = false;
                                    }
                                }
                                else
                                {
                                    Program.Logger.AddLog($"Device not Suported Identification Type"
                                        + category.Description + " Category ", LoggingLevel.Verbose);
                                    e.IsIdentify = false;
                                    return;
                                }
                            }
                        }
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog(
                        "VerifyRequest Exception", ex, LoggingLevel.Error);
                    e.IsIdentify = false;
                    return;
                }
            }
            Program.Logger.AddLog("server Verify Request return", LoggingLevel.Verbose);
        }

        private void prvPlugInFactory_SaveValue(object sender, SaveValueEventArgs e)
        {

        }

        private void prvPlugInFactory_LoadValue(object sender, LoadValueEventArgs e)
        {

        }

        /// <summary>
        /// Maps plug-in factory message types to log levels one step lower: FatalError becomes
        /// Error, Error becomes Warning, Notification becomes Verbose, and any other type is logged
        /// as Warning.
        /// </summary>
        private void prvPlugInFactory_Message(object sender, Solmevel.PlugInManagement.MessageEventArgs e)
        {
            LoggingLevel lLevel;
            switch (e.MessageType)
            {

                case MessageType.FatalError:
                    lLevel = Solmevel.LoggingLevel.Error;
                    break;
                case MessageType.Error:
                    lLevel = Solmevel.LoggingLevel.Warning;
                    break;
                case MessageType.Notification:
                    lLevel = Solmevel.LoggingLevel.Verbose;
                    break;
                default:
                    lLevel = Solmevel.LoggingLevel.Warning;
                    break;
            }
            Program.Logger.AddLog("PlugIn Log '" + e.UniqueKey + "': " + e.Text, lLevel);
        }

        /// <summary>
        /// این متد هنگام دریافت اطلاعات از دستگاه فراخوانی می گردد
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PluginEvent_TrafficReceived(object sender,
                TrafficAvailableEventArgs e)
        {
            // A null args object marks the end of a download: the first Progress work entry for
            // the sender's device is given the Success result, which the scheduler checks before
            // starting the next download.
            if (e is null)
            {
                var deviceId = prvPlugInInstances[sender];
                var resultDevice = Progress.GetWork(deviceId: deviceId).FirstOrDefault();
                if (resultDevice is not null)
                {
                    Progress.SetResult(resultDevice.UserID, resultDevice.MethodID.Value, resultDevice.DeviceID, Result.Success);
                }
            }
            else
            if (prvPlugInInstances.ContainsKey(sender))
            {
                // The device ID is written into the traffic record itself before queueing, so the
                // consumer knows where each record came from; senders not in prvPlugInInstances
                // are ignored.
                var deviceId = e.TrafficData.DeviceID = prvPlugInInstances[sender];
                prvTrafficLogsQueue.Enqueue(e.TrafficData);

                // The handle is set after the enqueue, so a consumer woken by it finds the record
                // already in the queue.
                prvTrafficLogsWaitHandle.Set();

                // Only downloaded, non-real-time traffic advances progress. MaxCount takes the
                // device's reported total when one is given, and the counter rises by one per
                // record; for a download reporting 200 records, the counter goes 1, 2, and so on
                // up to 200.
                if (!e.TrafficData.IsRealTime)
                {
                    var resultDevice = Progress.GetWork(deviceId: deviceId).FirstOrDefault();
                    if (resultDevice is not null)
                    {
                        if (e.TrafficData.MaxTraffic.HasValue)
                        {
                            resultDevice.MaxCount = e.TrafficData.MaxTraffic.Value;
                        }
                        resultDevice.AtomicAddConter(1f);
                    }
                }
            }
        }


        /// <summary>
        /// ترد پردازشی مربوط به دریافت تردد
        /// </summary>
        private void TransfferTrafficLogThreadTarget()
        {
            // One SqlConnection is reused for every template and its ConnectionString is replaced
            // each time. SqlConnection allows that only while closed, so the close in the finally
            // block below must happen before the next template opens.
            SqlConnection connection = new SqlConnection();
            // This local adapter marks log rows as transferred once a template write succeeds.
            DeviceEmployeeSuccessFullLogTableAdapter tableAdapter = new DeviceEmployeeSuccessFullLogTableAdapter();

            // IsStopping is checked only between passes, and the WaitOne at the end blocks with no
            // timeout, so the loop ends only after the handle is signalled again.
            while (!Program.IsStopping)
            {
                // If new stuff has been put into the queue, then process it.
                ImportSqlLogData item;
                while (prvTransferLogsQueue.TryDequeue(out item))
                {
                    Program.Logger.AddLog($"Transfer Logs Queue : {prvTransferLogsQueue.Count}", LoggingLevel.Verbose);
                    // The template list is read into a local once per item, so replacing
                    // prvTransferTemplates elsewhere does not change the list being iterated;
                    // while it is null, dequeued items are written nowhere.
                    var lstTemplate = prvTransferTemplates;
                    if (lstTemplate != null)
                    {
                        Program.Logger.AddLog($"Transfer Logs Queue count : {lstTemplate.Count}", LoggingLevel.Verbose);
                        foreach (var template in lstTemplate)
                        {
                            Program.Logger.AddLog($"Transfer Logs Queue " + template.TempalateName + " ", LoggingLevel.Verbose);

                            // A template takes the item when its DeviceIDs contain the item's ID
                            // or AllTraffics is set, so one item can be written by several
                            // templates.
                            if ((template.DeviceIDs != null
                                        && template.DeviceIDs.Any(n => n == item.ID)
                                      ) || template.AllTraffics)
                            {
                                try
                                {
                                    connection.ConnectionString = template.GetConnectionString();
                                    connection.Open();
                                }
                                catch (Exception ex)
                                {
                                    Program.Logger.AddLog(
                                   "SetToTablesLogs Can Not Open Conection To Sql " +
                                   template.TempalateName, ex,
                                                         LoggingLevel.Error);
                                    // A template whose database cannot be opened is skipped for
                                    // this item only; the remaining templates still run.
                                    continue;
                                }
                                SqlCommand command = null;
                                try
                                {
                                    DeviceProfile deviceProfile = null;
                                    if (prvPlugIns.ContainsKey(item.ID))
                                    {
                                        deviceProfile = prvPlugIns[item.ID];
                                    }

                                    // When a template's command does not validate, nothing is
                                    // written for it, although the connection has already been
                                    // opened and is then closed.
                                    if (template.ValidateCommand())
                                    {
                                        // The device's custom ID is passed when the device is
                                        // loaded in prvPlugIns, and null otherwise.
                                        command = template.GetCommand(item.DeviceName, item.EmployeeCode, item.FaceShot, item.TrafficType,
                                            item.IdenType,
                                            item.TrafficDate, item.TrafficTypeCode, deviceProfile?.DeviceCustomID ?? null, Program.Logger);

                                        command.Connection = connection;
                                        Program.Logger.AddLog($"Transfer Logs Queue ExecuteNonQuery Start: {DateTime.Now}", LoggingLevel.Verbose);
                                        command.ExecuteNonQuery();
                                        Program.Logger.AddLog($"Transfer Logs Queue ExecuteNonQuery End: {DateTime.Now}", LoggingLevel.Verbose);
                                        // The local log row, found by traffic date and employee
                                        // code, is marked transferred after each successful
                                        // template write, so with two matching templates it is
                                        // marked twice.
                                        tableAdapter.UpdateIsTransfer(true, item.TrafficDate, item.EmployeeCode);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Program.Logger.AddLog(
                                   "SetToTablesLogs Quary ExecutionException Command: '" + (command?.CommandText ?? "<NULL>") + "'", ex,
                                                         LoggingLevel.Error);
                                    // The continue still runs the finally block, so the connection
                                    // is closed before the next template sets its connection
                                    // string.
                                    continue;
                                }
                                finally
                                {
                                    connection.Close();
                                }
                            }
                        }
                    }
                }

                // Once the queue is drained, the thread blocks here until a producer signals
                // prvTransferLogsWaitHandle.
                prvTransferLogsWaitHandle.WaitOne();
                continue;
            }
        }


    }
}
