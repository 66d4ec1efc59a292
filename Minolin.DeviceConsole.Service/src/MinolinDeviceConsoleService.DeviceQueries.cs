/*
 * Answers client-socket requests about devices: listing devices by category, reading extra
 * settings and device info, running extra commands, clearing logs and listing the employees stored
 * on a device. Most handlers follow one order: find the DeviceProfile in prvPlugIns by device ID,
 * open a table adapter's connection, apply the access rule (user ID 1 passes; others need a direct
 * grant or, with hasNullAccess, a grant through the null group), then bracket the plug-in call
 * with BeginOperation and EndOperation and copy its output into the event args. Plug-in results
 * are cast to the client-socket Result by numeric value. Exceptions are logged through
 * Program.Logger and turned into a Result rather than thrown.
 */
using Solmevel;
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceProcess;
using Device = Minolin.DeviceConsole.ClientSocket.Device;
using DeviceInfo = Minolin.DeviceConsole.ClientSocket.DeviceInfo;
using DeviceParameter = Minolin.DeviceConsole.ClientSocket.DeviceParameter;
using Result = Minolin.DeviceConsole.ClientSocket.Result;
using Employee = Minolin.DeviceConsole.Service.PlugIn.Employee;
using DeviceIdentificationType = Minolin.DeviceConsole.Service.PlugIn.DeviceIdentificationType;
using Minolin.DeviceConsole.DbOperation;
using Action = Minolin.DeviceConsole.DbOperation.Action;

namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        #region AddDeviceEmployeeStatus
        /// <summary>
        /// Callback for GetEmployeeSummaryInformations in OnGetDeviceCurrentEmployee: turns one
        /// employee reported by the device into a DeviceEmployeeStatus, compares it with the local
        /// row for the same code and device, and appends it to employees.
        /// </summary>
        private void AddDeviceEmployeeStatus(DeviceEmployeeExtraTableAdapter deviceEmployeeAdapter, int deviceID, bool moreDetail, List<DeviceEmployeeStatus> employees, Employee item)
        {
            // A null row means the database has no such employee for this device; that becomes
            // NotExist below.
            ServiceDataSet.DeviceEmployeeExtraRow employeeRow = deviceEmployeeAdapter.GetEmployeeByCode(item.EmployeeCode, deviceID).FirstOrDefault();
            // With detail requested and no identification entries (null list or empty), the
            // employee is reported as NoIdentification with no counts and no database fields, even
            // when a local row exists.
            if ((item.IdentificationInfos?.Count ?? 0) == 0 && moreDetail)
            {
                employees.Add(new DeviceEmployeeStatus
                {
                    EmployeeCode = item.EmployeeCode,
                    FullName = item.FullName,
                    IsAdmin = item.IsAdmin,
                    IdentificationType = (ClientSocket.IdentificationType)item.IdentificationType,
                    State = ExistenceState.NoIdentification
                });
                return;
            }

            // Without moreDetail these stay zero and false, so the status only tells whether the
            // employee exists locally.
            bool havePassword = false;
            int cardCount = 0;
            int fingerCount = 0;
            int faceCount = 0;
            int irisCount = 0;
            if (moreDetail)
            {
                havePassword = item.IdentificationInfos?.Any(n => n.IdentificationType == DeviceIdentificationType.Password) ?? false;
                // Example: entries Card, Card, Finger give cardCount 2 and fingerCount 1. In the
                // default unchecked context a count above 255 wraps when cast to byte below.
                cardCount = item.IdentificationInfos?.Count(n => n.IdentificationType == DeviceIdentificationType.Card) ?? 0;
                fingerCount = item.IdentificationInfos?.Count(n => n.IdentificationType == DeviceIdentificationType.Finger) ?? 0;
                faceCount = item.IdentificationInfos?.Count(n => n.IdentificationType == DeviceIdentificationType.Face) ?? 0;
                irisCount = item.IdentificationInfos?.Count(n => n.IdentificationType == DeviceIdentificationType.Iris) ?? 0;
            }

            // No local row: the status carries no EmployeeID.
            if (employeeRow == null)
            {
                employees.Add(new DeviceEmployeeStatus
                {
                    EmployeeCode = item.EmployeeCode,
                    FullName = item.FullName,
                    IsAdmin = item.IsAdmin,
                    IdentificationType = (ClientSocket.IdentificationType)item.IdentificationType,
                    State = ExistenceState.NotExist,
                    CountCord = (byte)cardCount,
                    HavePassword = havePassword,
                    CountFinger = (byte)fingerCount,
                    CountFace = (byte)faceCount,
                    CountIris = (byte)irisCount
                });
            }
            else
            {
                // A Default identification mode from the device falls back to the type stored in
                // the local row; any other mode is passed on as reported.
                ClientSocket.IdentificationType identificationType = (ClientSocket.IdentificationType)(item.IdentificationType == IdentificationMode.Default ? employeeRow.IdentificationType : (int)item.IdentificationType);
                // A local row whose DeviceID is null gives ExistWithoutDevice; a row with a device
                // gives Exist.
                employees.Add(new DeviceEmployeeStatus
                {
                    EmployeeCode = item.EmployeeCode,
                    EmployeeID = employeeRow.ID,
                    IsAdmin = item.IsAdmin,
                    IdentificationType = identificationType,
                    FullName = item.FullName,
                    State = employeeRow.IsDeviceIDNull() ? ExistenceState.ExistWithoutDevice : ExistenceState.Exist,
                    CountCord = (byte)cardCount,
                    HavePassword = havePassword,
                    CountFinger = (byte)fingerCount,
                    CountFace = (byte)faceCount,
                    CountIris = (byte)irisCount
                });
            }
        }
        #endregion

        #region OnGetDevices
        /// <summary>
        /// Fills e.devices with the devices of each plug-in key that has a category entry matching
        /// the request; returns Ok, or Exception after logging, in which case devices added before
        /// the failure stay in the list.
        /// </summary>
        private Result OnGetDevice(ClientSocketService.OnGetDeviceByCategotyEventArgs e, int userID, bool hasNullAccess)
        {
            var deviceAdapter = new DeviceTableAdapter();
            var deviceParameterAdapter = new ServiceDataSetTableAdapters.DeviceParameterTableAdapter();
            var deviceTypeAdapter = new ServiceDataSetTableAdapters.DeviceTypeTableAdapter();
            try
            {
                // A key is kept when any of its CategoryDevice entries has the requested category
                // ID and either no identification type was asked for or one of its types matches;
                // the types are compared as int because the enums differ. The query is deferred
                // and runs in the loops below.
                IEnumerable<KeyValuePair<string, List<CategoryDevice>>> deviceTypes = prvPlugInAttributes.Where(n => n.Value.Any(s => s.ID == e.CategoryID && s.IdentificationTypes.Any(k => !e.IdentificationType.HasValue || (int)k == (int)e.IdentificationType.Value)));

                // The list is set before branching, so a request matching no plug-in returns Ok
                // with an empty list.
                e.devices = new List<Device>();
                // User ID 1 gets every device of each matching type; other users get only the rows
                // the access-filtered query returns.
                if (userID == 1)
                {
                    foreach (KeyValuePair<string, List<CategoryDevice>> item in deviceTypes)
                    {

                        // A plug-in key with no device type row is logged and skipped, so one
                        // missing type does not fail the whole request.
                        var deivceType = deviceTypeAdapter.GetDeviceTypeByPlugInKey(item.Key).FirstOrDefault();
                        int? deviceTypeID = deivceType?.ID;
                        if (deviceTypeID != null)
                        {
                            // Each row becomes a Device with its parameters, loaded by one query
                            // per device; a null group column gives a null GroupID.
                            e.devices.AddRange(deviceAdapter.GetFilteredDevices(null, null, deviceTypeID, null).Select(n =>
                            {
                                Device device = new Device
                                {
                                    ID = n.ID,
                                    Name = n.Name,
                                    TypeID = n.DeviceTypeID,
                                    Parameters = deviceParameterAdapter.GetDeviceParameters(n.ID).Select(m => new DeviceParameter
                                    {
                                        PlugInParameterID = m.ParameterID,
                                        Value = m.Value
                                    }).ToList(),
                                    GroupID = n.IsGroupIDNull() ? null as int? : n.GroupID

                                };
                                device.Status = n.Status;
                                return device;

                            }));
                        }
                        else
                        {

                            Program.Logger.AddLog($"OnGetDevices Device Type Not Find  Category : {e.CategoryID} --- IdentificationType : {e.IdentificationType} Plugin key:{item.Key}", Solmevel.LoggingLevel.Normal);
                        }
                    }
                }
                else
                {
                    foreach (KeyValuePair<string, List<CategoryDevice>> item in deviceTypes)
                    {
                        int? deviceTypeID = deviceTypeAdapter.GetDeviceTypeByPlugInKey(item.Key).FirstOrDefault()?.ID;
                        if (deviceTypeID != null)
                        {
                            // Same mapping as the user-1 branch, but the rows come from the query
                            // that takes userID and hasNullAccess, called with the fixed arguments
                            // 0 and 10000.
                            e.devices.AddRange(deviceAdapter.GetFilteredDeviceByAccessPages(null, null, null, deviceTypeID, userID, hasNullAccess, 0, 10000).Select(n =>
                            {
                                Device device = new Device
                                {
                                    ID = n.ID,
                                    Name = n.Name,
                                    TypeID = n.DeviceTypeID,
                                    Parameters = deviceParameterAdapter.GetDeviceParameters(n.ID).Select(m => new DeviceParameter
                                    {
                                        PlugInParameterID = m.ParameterID,
                                        Value = m.Value
                                    }).ToList(),
                                    GroupID = n.IsGroupIDNull() ? null as int? : n.GroupID

                                };
                                device.Status = n.Status;
                                return device;

                            }));
                        }
                        else
                        {

                            Program.Logger.AddLog($"OnGetDevices Device Type Not Find  Category : {e.CategoryID} --- IdentificationType : {e.IdentificationType} Plugin key:{item.Key}", Solmevel.LoggingLevel.Normal);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure, from the database or from the parameter queries run while the lazy
                // Select is enumerated, ends the request here.
                Program.Logger.AddLog("OnGetDevices", ex);
                return Result.Exception;
            }
            return Result.Ok;
        }

        #endregion
        #region OnGetDeviceExtraSetting
        /// <summary>
        /// Order: find the profile, require a connected device, open the database connection, check
        /// access, then read the plug-in's special settings for e.SettingRequest into e.Specials.
        /// </summary>
        private Result OnGetDeviceExtraSetting(ClientSocketService.OnGetDeviceExtraSettingEventArgs e, int userID, bool hasNullAccess)
        {

            DeviceProfile deviceProfile;
            try
            {
                deviceProfile = prvPlugIns[e.DeviceID];
            }
            catch
            {
                // Any failure of the lookup in prvPlugIns is reported as DeviceNotFind.
                return Result.DeviceNotFind;
            }
            // Offline devices are rejected before any database work; the cast means the plug-in
            // must implement IRemoteDevicePlugIn.
            if (((IRemoteDevicePlugIn)deviceProfile.Device).ConnectionState != Solmevel.PlugInManagement.ConnectionState.Connected)
            {
                //*** The Device Is Offline ***
                return Result.DeviceOffline;
            }
            DeviceTableAdapter deviceAdapter = new DeviceTableAdapter();
            // Opening the adapter's connection here lets the access queries below share one open
            // connection; the finally at the end closes it on every path once it is open.
            SqlConnection connection = deviceAdapter.Connection;
            try
            {
                connection.Open();

            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Connot open connection", ex);
                // *** Connect To Database OR operation error ***
                return Result.DBOperationError;
            }
            try
            {
                
            // Access rule: user 1 always passes; another user passes with a non-zero direct grant
            // count or, when hasNullAccess is true, a non-zero count from
            // CheckUserAccessToDeviceByNullGroup. Example: user 5 with no direct grant,
            // hasNullAccess true and a null-group count of 1 is let through.
            if (userID != 1 && deviceAdapter.CheckUserAccessToDevice(userID, e.DeviceID) == 0)
            {
                if (!hasNullAccess || deviceAdapter.CheckUserAccessToDeviceByNullGroup(e.DeviceID) == 0)

                {
                    // User Has No Acces To Device
                    return Result.UserHasNoAcceptToDevice;
                }
                  
            }
           
                // Any result other than Ok from BeginOperation is returned unchanged, and
                // EndOperation is not called because no operation started.
                Result res = (Result)deviceProfile.Device.BeginOperation();
                if (res != Result.Ok)
                    return res;
                Dictionary<string, string> Specials;
                // EndOperation is reached whether this call succeeds, fails or throws.
                try
                {
                    res = (Result)deviceProfile.Device.GetSpecialSettings(e.SettingRequest, out Specials);
                }
                finally
                {
                    deviceProfile.Device.EndOperation();
                }
                // On a failed read e.Specials is left unset.
                if (res != Result.Ok)
                    return res;
                e.Specials = Specials;


            }



            catch (Exception ex)
            {
                Program.Logger.AddLog("OnGetDeviceExtraSetting", ex);
                // *** Connect To Database OR operation error ***
                return Result.Exception;
            }
            finally
            {
                connection.Close();
            }
            return Result.Ok;
        }
        #endregion

        #region OnGetDeviceInfoEventArgs
        /// <summary>
        /// Unlike the other handlers, the database connection is closed right after the access
        /// check, before the device is contacted. The answer combines the plug-in's DeviceInfo with
        /// the plug-in key, which is sent as DeviceVersion.
        /// </summary>
        private Result OnGetDeviceInfoEventArgs(ClientSocketService.OnGetDeviceInfoEventArgs e, int userID, bool hasNullAccess)
        {

            string device_version="";
            IDevicePlugIn is_device=null; 

            try
            {
                // Both values come from the same profile lookup; a missing device gives
                // DeviceNotFind before any database work.
                device_version = prvPlugIns[e.DeviceID].PlugInKey;
                is_device = prvPlugIns[e.DeviceID].Device;
            }
            catch
            {
                return Result.DeviceNotFind;
            }



            DeviceTableAdapter deviceAdapter = new DeviceTableAdapter();
            SqlConnection connection = deviceAdapter.Connection;
            try
            {
                connection.Open();

            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Connot open connection", ex);
                // *** Connect To Database OR operation error ***
                return Result.DBOperationError;
            }
            try
            {
                // Same access rule as OnGetDeviceExtraSetting: user 1 passes, others need a direct
                // grant or, with hasNullAccess, a null-group grant.
                if (userID != 1 && deviceAdapter.CheckUserAccessToDevice(userID, e.DeviceID) == 0)
                {
                    if (!hasNullAccess || deviceAdapter.CheckUserAccessToDeviceByNullGroup(e.DeviceID) == 0)
                    {
                        // User Has No Acces To Device
                        return Result.UserHasNoAcceptToDevice;
                    }
                }
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("OnGetDeviceInfo", ex);
                // *** Connect To Database OR operation error ***
                return Result.Exception;
            }
            finally
            {
                connection.Close();
            }

            // The DeviceInfo object exists before the device is asked, so when BeginOperation does
            // not give Ok the method still returns Ok with an empty DeviceInfo.
            e.DeviceInfo = new DeviceInfo();

            

            try
            {
                if (is_device.BeginOperation() == PlugIn.Result.Ok)
                {
                    PlugIn.DeviceInfo device_Info = new PlugIn.DeviceInfo();
                    Result res;
                    // A result other than Ok from GetDeviceInfo is sent back to the client, and
                    // none of the fields below are copied.
                    res = (Result)is_device.GetDeviceInfo(out device_Info);
                    if (res != Result.Ok)
                    {
                        return res;
                    }

                    e.DeviceInfo.IPAddress = device_Info.IP;
                    e.DeviceInfo.NewTrafficCount = device_Info.NewTrafficCount;
                    e.DeviceInfo.Port = device_Info.Port;
                    e.DeviceInfo.FirmwareVersion = device_Info.Version;
                    e.DeviceInfo.TrafficCount = device_Info.TrafficCount;
                    e.DeviceInfo.UserCount = device_Info.UserCount;
                    e.DeviceInfo.DeviceVersion = device_version;
                    is_device.EndOperation();

                }
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("OnGetDeviceInfo", ex);
                return Result.Exception;
            }
            finally
            {
                is_device.EndOperation();
            }

            return Result.Ok;
        }
        #endregion

        #region OnExecuteDeviceExtraCommands
        /// <summary>
        /// Passes e.Name and e.InputData to the plug-in's ExecuteDeviceCommand and returns its text
        /// output in e.OutputDate; unlike OnGetDeviceExtraSetting there is no connection-state
        /// check before the access rule.
        /// </summary>
        private Result OnExecuteDeviceExtraCommands(ClientSocketService.OnExecuteDeviceExtraCommandsEventArgs e, int userID, bool hasNullAccess)
        {
            IDevicePlugIn device;
            try
            {
                device = prvPlugIns[e.DeviceID].Device;
            }
            catch
            {
                return Result.DeviceNotFind;
            }
            DeviceTableAdapter deviceAdapter = new DeviceTableAdapter();
            SqlConnection connection = deviceAdapter.Connection;
            try
            {
                connection.Open();

            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Connot open connection", ex);
                // *** Connect To Database OR operation error ***
                return Result.DBOperationError;
            }
            try
            {
                
            // Same access rule as the other handlers, checked on the connection opened above.
            if (userID != 1 && deviceAdapter.CheckUserAccessToDevice(userID, e.DeviceID) == 0)
            {
                if (!hasNullAccess || deviceAdapter.CheckUserAccessToDeviceByNullGroup(e.DeviceID) == 0)
                {
                    // User Has No Acces To Device
                    return Result.UserHasNoAcceptToDevice;
                }
                  
            }
                Result res;
                string ouData;
                // A non-Ok BeginOperation is returned as is, without EndOperation.
                res = (Result)device.BeginOperation();
                if (res != Result.Ok)
                    return res;

                // EndOperation is reached whether the command succeeds, fails or throws.
                try
                {
                    res = (Result)device.ExecuteDeviceCommand(e.Name, e.InputData, out ouData);
                }
                finally
                {
                    device.EndOperation();
                }
                if (res != Result.Ok)
                    return res;       
                // The output is only copied after an Ok result; otherwise e.OutputDate keeps its
                // earlier value.
                e.OutputDate = ouData;
               
                

            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("OnExecuteDeviceExtraCommands", ex);
                // *** Connect To Database OR operation error ***
                return Result.Exception;
            }
            finally
            {
                connection.Close();
            }
            return Result.Ok;

        }
        #endregion

        #region OnClearLogEventArgs

        /// <summary>
        /// Clears the traffic log stored on the device and, only after the clear succeeds, writes
        /// an audit entry with the device name and result.
        /// </summary>
        private Result OnClearLogs(ClientSocketService.OnClearLogsEventArgs e, int userID, bool hasNullAccess)
        {
            Result res;
            DeviceProfile device = null;
            try
            {
                device = prvPlugIns[e.DeviceID];
            }
            catch
            {
                return Result.DeviceNotFind;
            }
            DeviceTableAdapter deviceAdapter = new DeviceTableAdapter();
            SqlConnection connection = deviceAdapter.Connection;
            try
            {
                connection.Open();

            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Connot open connection", ex);
                // *** Connect To Database OR operation error ***
                return Result.DBOperationError;
            }
            try
            {
                
            if (userID != 1 && deviceAdapter.CheckUserAccessToDevice(userID, e.DeviceID) == 0)
            {
                if (!hasNullAccess || deviceAdapter.CheckUserAccessToDeviceByNullGroup(e.DeviceID) == 0)
                {
                    // User Has No Acces To Device
                    return Result.UserHasNoAcceptToDevice;
                }
                  
            }
                


                // The device's operation is started only after the access check, so a refused user
                // never touches the device.
                res = (Result)device.Device.BeginOperation();
                if (res != Result.Ok)
                    return res;
                try
                {
                    res = (Result)device.Device.ClearTraffics();
                }
                finally
                {
                    device.Device.EndOperation();
                }
                if (res != Result.Ok)
                    return res;

                // The audit entry records the user, Entity.Device, Action.ClearLogs and the
                // current socket operation context.
                AddLog(userID, Entity.Device, Action.ClearLogs, prvClientSocketService.OperationContext, null, $"Device Name={device.DeviceName} Result:{res}");


            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("OnClearLogsr", ex);
                // *** Connect To Database OR operation error ***
                return Result.Exception;
            }
            finally
            {
                connection.Close();
            }
            // Execution gets here only after ClearTraffics returned Ok, so this returns Ok.
            return res;
        }
        #endregion

        #region GetDeviceCurrentEmployee
        /// <summary>
        /// Lists the employees stored on the device, each compared with the database, and then adds
        /// local employees tied to the device that the device did not report, marked Local. The
        /// work runs inside RunSafe, so a request made while another RunSafe call holds this
        /// profile returns SocketOperatinProcessing without touching the device.
        /// </summary>
        private Result OnGetDeviceCurrentEmployee(ClientSocketService.OnGetDeviceCurrentEmployeeEventArgs e, int userID, bool hasNullAccess)
        {
            try
            {
                // A true result from CheckUserDeviceAccess ends the request with
                // NotEnoughPrivileges; an exception from it is reported as IODevice.
                if (CheckUserDeviceAccess(userID, hasNullAccess, e.DeviceID))
                    return Result.NotEnoughPrivileges;
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("OnGetDeviceCurrentEmployee1", ex, LoggingLevel.Operational);
                return Result.IODevice;
            }

            DeviceProfile deviceProfile;
            try
            {
                deviceProfile = prvPlugIns[e.DeviceID];
            }
            catch
            {
                // Here a missing profile is reported as DeviceDeleted, not DeviceNotFind.
                return Result.DeviceDeleted;
            }

            return deviceProfile.RunSafe(() =>
            {
                var deviceEmployeeAdapter = new ServiceDataSetTableAdapters.DeviceEmployeeExtraTableAdapter();
                var cn = deviceEmployeeAdapter.Connection;
                try
                {
                    cn.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
                    // A database connection failure is reported to the client as TimeOut.
                    return Result.TimeOut;
                }

                try
                {
                    var deviceAdapter = new ServiceDataSetTableAdapters.DeviceTableAdapter();
                    // The access rule is checked again inside the guarded section, on the
                    // adapter's own connection.
                    if (userID != 1 && deviceAdapter.CheckUserAccessToDevice(userID, e.DeviceID) == 0)
                        if (!hasNullAccess || deviceAdapter.CheckUserAccessToDeviceByNullGroup(e.DeviceID) == 0)
                            return Result.NotEnoughPrivileges;

                    e.Employees = new List<DeviceEmployeeStatus>();
                    // This path treats Done, not Ok, as success from BeginOperation and
                    // GetEmployeeSummaryInformations; any other value from either is returned as
                    // is.
                    var result = (Result)deviceProfile.Device.BeginOperation();
                    // EndOperation is reached whether the read succeeds, fails or throws. On a
                    // failed read e.Employees may hold a partial list.
                    if (result == Result.Done)
                        try
                        {
                            // Each Employee the plug-in passes to the callback is turned into a
                            // status by AddDeviceEmployeeStatus, which queries the connection
                            // opened above.
                            result =
                                (Result)deviceProfile.Device.GetEmployeeSummaryInformations(
                                    p => AddDeviceEmployeeStatus(deviceEmployeeAdapter, e.DeviceID, e.MoreDetail, e.Employees, p), e.MoreDetail);
                        }
                        finally
                        {
                            deviceProfile.Device.EndOperation();
                        }

                    if (result != Result.Done)
                        return result;

                    // Local employee rows for this device are read only after the device list is
                    // complete.
                    var local = deviceEmployeeAdapter.GetDeviceEmployeesWithoutGroup(e.DeviceID);

                    // GroupJoin on employee code keeps local rows with no device match. Example:
                    // local codes 10, 11 and 12 with the device reporting 10 and 12 leave only 11.
                    var localOnlyEmployees =
                        local.GroupJoin(e.Employees, a => a.Code, b => b.EmployeeCode, (a, b) => new
                        {
                            Item = a,
                            Count = b.Count()
                        }).Where(n => n.Count == 0).Select(n => n.Item).ToList();

                    // Local-only entries take their ID and name from the database, with a null
                    // name when the column is null, and IdentificationType Nocard.
                    foreach (var r in localOnlyEmployees)
                        e.Employees.Add(new DeviceEmployeeStatus()
                        {
                            EmployeeCode = r.Code,
                            EmployeeID = r.ID,
                            FullName = r.IsFullNameNull() ? null : r.FullName,
                            State = ExistenceState.Local,
                            IdentificationType = IdentificationType.Nocard
                        });
                    return Result.Done;
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetDeviceCurrentEmployee2", ex, LoggingLevel.Normal);
                    // Exceptions after the connection opened are logged and reported as IODevice;
                    // the finally closes the connection on every path.
                    return Result.IODevice;
                }
                finally
                {
                    cn.Close();
                }
            });
        }
        #endregion
    }
}
