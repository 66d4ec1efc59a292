/*
 * Serves client socket requests that preview a device's employee list, read and write general and
 * per-device extra settings, add and edit employees with their device and group assignments, store
 * employee credentials, and log employees in with lockout. Every handler passes a lambda to
 * RunWithCheck, which supplies the caller's user ID and hasNullAccess flag and takes back a Result
 * code. Most lambdas open the SqlConnection of one table adapter, lend it and often a
 * ReadUncommitted transaction to the other adapters, skip the access checks when the user ID is 1,
 * do their work and close the connection in a finally block. Output goes back through fields on
 * the event args (Results, EmployeeExtraInfo, Token) and the returned Result. Every handler that
 * commits a transaction first writes an audit entry with AddLog inside that transaction, so the
 * change and its log entry commit together.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Solmevel.ServiceProcess;
using Minolin.Activation.Helper;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters;
using Minolin.DeviceConsole.ServerTimeMonitoring.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;

using Result = Minolin.DeviceConsole.ClientSocket.Result;
using DeviceIdentificationType = Minolin.DeviceConsole.ClientSocket.DeviceIdentificationType;
using Entity = Minolin.DeviceConsole.DbOperation.Entity;
using Action = Minolin.DeviceConsole.DbOperation.Action;
namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : System.ServiceProcess.ServiceBase
    {
        /// <summary>
        /// Builds e.Results, the list of changes a device would receive. Employees already linked
        /// to the device come first, each marked Delete, Update or None. When the device has a
        /// plug-in profile, employees of every plug-in category group are added as Add entries. The
        /// list is then reduced to one entry per EmployeeID.
        /// </summary>
        private void prvClientSocketService_OnGetDeviceUpdatePreview(object sender, ClientSocketService.OnGetDeviceUpdatePreviewEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnGetDeviceUpdatePreviewEventArgs>((userID, hasNullAccess) =>
            {
                // Both adapters run on the connection owned by targetTableAdater; it is opened
                // here and handed to prvDeviceTableAdapter further down, so one open connection
                // serves every query in this handler.
                DeviceEmployeeExtraTableAdapter targetTableAdater = new DeviceEmployeeExtraTableAdapter();
                DeviceTableAdapter prvDeviceTableAdapter = new DeviceTableAdapter();
                SqlConnection connection = targetTableAdater.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception er)
                {
                    // This handler logs an open failure at Error level; the failures logged inside
                    // the later try block use Debug level.
                    Program.Logger.AddLog("Connot open connection", er, LoggingLevel.Error);
                    return Result.ConnectionError;
                }
                prvDeviceTableAdapter.Connection = connection;
                try
                {
                    // User ID 1 skips the check. Any other user passes when
                    // CheckUserAccessToDevice returns non-zero, or when hasNullAccess is true and
                    // CheckUserAccessToDeviceByNullGroup returns non-zero. Every other case
                    // returns GroupAccessDenied. Both scalar results are cast to int, so each
                    // query must return an int.
                    if (userID != 1)
                    {
                        if ((int)prvDeviceTableAdapter.CheckUserAccessToDevice(userID, e.DeviceID) == 0)
                        {
                            if (!hasNullAccess || (int)prvDeviceTableAdapter.CheckUserAccessToDeviceByNullGroup(e.DeviceID) == 0)
                            {
                                return Result.GroupAccessDenied;
                            }
                        }
                    }
                    // Replaces e.Results instead of appending to it. A row whose ID is null
                    // becomes Delete. A row with an ID and IsChanged true becomes Update, and any
                    // other row becomes None. A null FullName column becomes a null FullName
                    // instead of throwing.
                    e.Results = targetTableAdater.GetDeviceEmployees(e.DeviceID).Select(n => new DeviceUpdate() { View = n.IsIDNull() ? UpdateResult.Delete : (n.IsChanged ? UpdateResult.Update : UpdateResult.None), FullName = n.IsFullNameNull() ? null : n.FullName, EmployeeID = n.EmployeeID, EmployeeCode = n.Code }).ToList();
                    // The plug-in branch runs only when prvPlugIns holds an entry for this device.
                    // Its PlugInKey selects the list of category groups in prvPlugInAttributes.
                    if (prvPlugIns.ContainsKey(e.DeviceID))
                    {
                        DeviceProfile deviceProfle = prvPlugIns[e.DeviceID];
                        List<CategoryDevice> groupDefines = prvPlugInAttributes[deviceProfle.PlugInKey];
                        foreach (CategoryDevice group in groupDefines)
                        {
                            foreach (DeviceIdentificationType identType in group.IdentificationTypes)
                            {
                                // Runs one GetGroupEmployees query for each pair of group and
                                // identification type. For example, 2 groups with 3 identification
                                // types each make 6 queries, and every row they return is added
                                // with View = Add.
                                e.Results.AddRange(targetTableAdater.GetGroupEmployees(e.DeviceID, group.ID, (int)identType).Select(n => new DeviceUpdate() { FullName = n.IsFullNameNull() ? null : n.FullName, View = UpdateResult.Add, EmployeeID = n.ID, EmployeeCode = n.Code }).ToList());
                            }
                        }
                        // GroupBy keeps groups in order of first appearance and keeps items in
                        // source order. First() therefore prefers the device rows added earlier
                        // over later Add rows. For example, an employee listed on the device as
                        // None and also returned by a group query stays None. An employee returned
                        // by two group queries appears once as Add.
                        e.Results = e.Results.GroupBy(n => n.EmployeeID).Select(n => n.First()).ToList();
                    }
                }
                catch (Exception er)
                {
                    // Any exception in the queries or the LINQ mapping is reported as
                    // DataBaseConnectionError, not only database failures.
                    Program.Logger.AddLog("OnGetDeviceUpdatePreview", er, LoggingLevel.Debug);
                    return Result.DataBaseConnectionError;
                }
                finally
                {
                    // Runs on every path, including the early GroupAccessDenied return, so the
                    // connection opened above is always closed.
                    connection.Close();
                }
                return Result.OK;
            }, e, false);
        }

        /// <summary>
        /// The lambda does no work and always returns OK, leaving e unchanged.
        /// </summary>
        private void PrvClientSocketService_OnGetDeviceSettingSchema(object sender, ClientSocketService.OnGetDeviceSettingSchemaEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnGetDeviceSettingSchemaEventArgs>((userID, hasNullAccess) =>
            {
                return Result.OK;
            }, e, false);
        }

        /// <summary>
        /// Saves one general setting. Only user ID 1 may do this. If SetSetting reports zero
        /// affected rows, the handler returns RowVersionError. On success it writes an Edit audit
        /// entry, commits, and then calls CheckSettings.
        /// </summary>
        private void prvClientSocketService_OnSetGeneralSetting(object sender, ClientSocketService.OnSetGeneralSettingEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnSetGeneralSettingEventArgs>((userID, hasNullAccess) =>
            {
                SettingsTableAdapter settingsTableAdapter = new SettingsTableAdapter();
                SqlConnection connection = settingsTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception er)
                {
                    Program.Logger.AddLog("Connot open connection", er);
                    return Result.ConnectionError;
                }
                // The transaction starts before the access check. A return inside the try that
                // skips Commit leaves it pending, and SqlConnection.Close in the finally block
                // rolls back any pending transaction.
                SqlTransaction transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);
                settingsTableAdapter.Transaction = transaction;
                try
                {
                    if (userID != 1)
                    {
                        return Result.AccessDenied;
                    }
                    // Zero affected rows from SetSetting means no row matched the given setting,
                    // and the caller gets RowVersionError.
                    if (settingsTableAdapter.SetSetting(e.Setting) == 0)
                    {
                        return Result.RowVersionError;
                    }
                    // The audit entry is written with the same transaction, so it commits or rolls
                    // back with the setting itself.
                    AddLog(userID, Entity.Settings, Action.Edit, prvClientSocketService.OperationContext, transaction, "");
                    transaction.Commit();
                    // CheckSettings is reached only after Commit has succeeded.
                    settingsTableAdapter.CheckSettings();
                }
                catch (Exception er)
                {
                    transaction.Rollback();
                    Program.Logger.AddLog("OnSetGeneralSetting", er, LoggingLevel.Debug);
                    return Result.DataBaseConnectionError;
                }
                finally
                {
                    connection.Close();
                }
                return Result.OK;
            }, e, false);
        }

        /// <summary>
        /// Opens a connection and lends it to both adapters. A request with LoadAll set from any
        /// user other than 1 returns AccessDenied. Every other request returns OK.
        /// </summary>
        private void prvClientSocketService_OnGetGeneralSetting(object sender, ClientSocketService.OnGetGeneralSettingEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnGetGeneralSettingEventArgs>((userID, hasNullAccess) =>
            {
                SettingsTableAdapter settingsTableAdapter = new SettingsTableAdapter();
                DeviceAdminTableAdapter tableAdapter = new DeviceAdminTableAdapter();
                SqlConnection connection = settingsTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch( Exception er)
                {
                    Program.Logger.AddLog("Connot open connection", er);
                    return Result.ConnectionError;
                }
                try
                {
                    settingsTableAdapter.Connection = connection;
                    tableAdapter.Connection = connection;
                    if (e.LoadAll && userID != 1)
                    {
                        return Result.AccessDenied;
                    }
                }
                catch (Exception er)
                {
                    Program.Logger.AddLog("OnGetGeneralSetting", er, LoggingLevel.Debug);
                    return Result.DataBaseConnectionError;
                }
                finally
                {
                    connection.Close();
                }
                return Result.OK;
            }, e, false);
        }

        /// <summary>
        /// Writes up to three sections of per-device extra settings: connection, sync and transfer.
        /// Each section is written only when its object is non-null. Each write is keyed by
        /// e.DeviceID and e.Timestamp, and zero affected rows returns ConcurrencyError. All writes
        /// share one transaction with a single Device Edit audit entry.
        /// </summary>
        private void prvClientSocketService_OnSetDeviceExtraSetting(object sender, ClientSocketService.OnSetDeviceExtraSettingEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnSetDeviceExtraSettingEventArgs>((userID, hasNullAccess) =>
            {
                DeviceAdminTableAdapter tableAdapter = new DeviceAdminTableAdapter();
                SqlConnection connection = tableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception er)
                {
                    Program.Logger.AddLog("Connot open connection", er);
                    return Result.ConnectionError;
                }
                // The adapter takes this transaction, and CheckUserAccessToDevice below receives
                // the same adapter, so the access check runs inside the transaction too.
                SqlTransaction transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);
                tableAdapter.Transaction = transaction;
                try
                {
                    if (userID != 1)
                    {
                        if (!CheckUserAccessToDevice(userID, e.DeviceID, tableAdapter))
                        {
                            return Result.AccessDenied;
                        }
                    }
                    // Sections are tried in order: connection, sync, transfer. For example, a
                    // request with only ExtraSyncSetting set runs only SetDeviceExtraSync. When a
                    // later section returns ConcurrencyError, the earlier section's write stays
                    // uncommitted and is rolled back when the connection closes.
                    if ((e.ExtraSetting.ExtraConnectionSetting != null) &&
                           (tableAdapter.SetDeviceExtraConnectionData(e.ExtraSetting.ExtraConnectionSetting.ConnectionString,
                           e.ExtraSetting.ExtraConnectionSetting.KeepAliveInterval,
                           e.ExtraSetting.ExtraConnectionSetting.LoginAttempts,
                           e.ExtraSetting.ExtraConnectionSetting.Priority,
                           e.ExtraSetting.ExtraConnectionSetting.RemoteHostIPWhiteList,
                           e.ExtraSetting.ExtraConnectionSetting.ReplyTimeout,
                           e.DeviceID,
                           e.Timestamp) == 0))
                    {
                        return Result.ConcurrencyError;
                    }
                    if ((e.ExtraSetting.ExtraSyncSetting != null) &&
                        (tableAdapter.SetDeviceExtraSync(e.ExtraSetting.ExtraSyncSetting.AutoDownloadIntervalConnectionError,
                        e.ExtraSetting.ExtraSyncSetting.AutoDownloadIntervalNoConnection,
                        e.ExtraSetting.ExtraSyncSetting.AutoDownloadIntervalSuccess,
                        e.ExtraSetting.ExtraSyncSetting.AutoUploadIntervalConnectionError,
                        e.ExtraSetting.ExtraSyncSetting.AutoUploadIntervalNoConnection,
                        e.ExtraSetting.ExtraSyncSetting.AutoUploadIntervalSuccess,
                        e.ExtraSetting.ExtraSyncSetting.AutoUploadLimit,
                        e.ExtraSetting.ExtraSyncSetting.PingInterval,
                        e.DeviceID,
                        e.Timestamp) == 0))
                    {
                        return Result.ConcurrencyError;
                    }
                    if ((e.ExtraSetting.ExtraTransferSetting != null) &&
                        (tableAdapter.SetDeviceExtraTransferData(e.ExtraSetting.ExtraTransferSetting.AttFileHeaderLayout,
                        e.ExtraSetting.ExtraTransferSetting.AttFileLineLayout,
                        e.ExtraSetting.ExtraTransferSetting.DeleteGroupOrder,
                        e.ExtraSetting.ExtraTransferSetting.DeleteOrder,
                        e.ExtraSetting.ExtraTransferSetting.DeleteUserNotSameGroup,
                        e.ExtraSetting.ExtraTransferSetting.DownloadTimestampType,
                        e.ExtraSetting.ExtraTransferSetting.GroupIdentificationSupport,
                        e.ExtraSetting.ExtraTransferSetting.MaxIdentificationFingerprintCount,
                        e.ExtraSetting.ExtraTransferSetting.MaxIdentificationPalmCount,
                        e.ExtraSetting.ExtraTransferSetting.MaxVerificationFingerprintCount,
                        e.ExtraSetting.ExtraTransferSetting.MaxVerificationPalmCount,
                        e.ExtraSetting.ExtraTransferSetting.UserDataLayout,
                        e.DeviceID,
                        e.Timestamp) == 0))
                    {
                        return Result.ConcurrencyError;
                    }
                    // One audit entry covers every section written by this request, whichever of
                    // them were present.
                    AddLog(userID, Entity.Device, Action.Edit, prvClientSocketService.OperationContext, transaction, "");
                    transaction.Commit();
                }
                catch (Exception er)
                {
                    transaction.Rollback();
                    Program.Logger.AddLog("OnSetDeviceExtraSetting", er, LoggingLevel.Debug);
                    return Result.DataBaseConnectionError;
                }
                finally
                {
                    connection.Close();
                }
                return Result.OK;
            }, e, false);
        }

        /// <summary>
        /// Adds an employee in one transaction. The steps are an access check, a required non-empty
        /// group list, a check that the code is not in use, the employee insert, and then the
        /// device or group links. A user other than 1 gets one InsertEmployeeDeviceGroup call per
        /// group, tagged with their user ID. User ID 1 passes the whole list to
        /// InsertEmployeeDevice.
        /// </summary>
        private void prvClientSocketService_OnAddEmployee(object sender, ClientSocketService.OnAddEmployeeEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnAddEmployeeEventArgs>((userID, hasNullAccess) =>
            {
                EmployeeTableAdapter employeeTableAdapter = new EmployeeTableAdapter();
                EmployeeSetTableAdapter employeeSetTableAdapter = new EmployeeSetTableAdapter();
                SqlConnection connection = employeeTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception er)
                {
                    Program.Logger.AddLog("Connot open connection", er);
                    return Result.ConnectionError;
                }
                // The transaction is attached to both adapters, and employeeSetTableAdapter
                // borrows this connection. The employee row and its device links therefore commit
                // or roll back together.
                SqlTransaction transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);
                employeeTableAdapter.Transaction = transaction;
                employeeSetTableAdapter.Connection = connection;
                employeeSetTableAdapter.Transaction = transaction;
                try
                {
                    if (userID != 1)
                    {
                        if (!CheckUserAccessToEmployee(userID, prvClientSocketService.OperationContext, false))
                        {
                            return Result.AccessDenied;
                        }
                    }
                    // A null or empty group list is refused with GroupAccessDenied after an
                    // explicit rollback, so every employee is added with at least one group.
                    if (e.EmployeeGroups == null || e.EmployeeGroups.Count == 0)
                    {
                        transaction.Rollback();
                        return Result.GroupAccessDenied;
                    }
                    // Any existing employee with the same code, found inside this transaction,
                    // makes the request return DuplicateCode.
                    if (employeeTableAdapter.SearchEmployeeByCode(e.Employee.Code).Count > 0)
                    {
                        transaction.Rollback();
                        return Result.DuplicateCode;
                    }
                    // The insert returns a scalar cast to int?. A database null becomes a null
                    // value here and the handler returns Unknown. A value of any type other than
                    // int makes the cast throw, which the catch reports as
                    // DataBaseConnectionError.
                    int? employee_Id = (int?)employeeTableAdapter.InsertEmployee(e.Employee.IsUserTemporal, e.Employee.UserPrivilege, e.Employee.Code, e.Employee.FristName, e.Employee.MidName, e.Employee.LastName, e.Employee.CardNumber, e.Employee.AccessLevel, e.Employee.IsActive, e.Employee.ActiveDate, e.Employee.ExpireDate, e.Employee.MaxUseCount);
                    if (!employee_Id.HasValue)
                    {
                        return Result.Unknown;
                    }
                    if(userID != 1)
                    {
                        // Only the DeviceID of each DeviceEmployeeGroup is used on this path,
                        // together with the new employee's ID and the caller's user ID.
                        foreach (DeviceEmployeeGroup group in e.EmployeeGroups)
                        {
                            employeeSetTableAdapter.InsertEmployeeDeviceGroup(employee_Id.Value, group.DeviceID, userID);
                        }
                    }
                    else
                    {
                        employeeSetTableAdapter.InsertEmployeeDevice(e.EmployeeGroups, employee_Id.Value);
                    }
                    // Adding an employee is logged as Personnel with Action.ChangeStatus, the same
                    // action the edit and status handlers use.
                    AddLog(userID, Entity.Personnel, Action.ChangeStatus, prvClientSocketService.OperationContext, transaction, "");
                    transaction.Commit();
                }
                catch (Exception er)
                {
                    transaction.Rollback();
                    Program.Logger.AddLog("OnAddEmployee", er, LoggingLevel.Debug);
                    return Result.DataBaseConnectionError;
                }
                finally
                {
                    connection.Close();
                }
                return Result.OK;
            }, e, false);
        }

        /// <summary>
        /// Updates an employee with an optimistic check against the original values, then replaces
        /// the employee's device or group links in the same transaction. The access, group-list and
        /// duplicate-code rules match those of the add handler, except for how the duplicate check
        /// is triggered.
        /// </summary>
        private void prvClientSocketService_OnEditEmployee(object sender, ClientSocketService.OnEditEmployeeEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnEditEmployeeEventArgs>((userID, hasNullAccess) =>
            {
                EmployeeTableAdapter employeeTableAdapter = new EmployeeTableAdapter();
                EmployeeSetTableAdapter employeeSetTableAdapter = new EmployeeSetTableAdapter();
                SqlConnection connection = employeeTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception er)
                {
                    Program.Logger.AddLog("Connot open connection", er);
                    return Result.ConnectionError;
                }
                SqlTransaction transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);
                employeeTableAdapter.Transaction = transaction;
                employeeSetTableAdapter.Connection = connection;
                employeeSetTableAdapter.Transaction = transaction;
                try
                {
                    if (userID != 1)
                    {
                        if (!CheckUserAccessToEmployee(userID, prvClientSocketService.OperationContext, false))
                        {
                            return Result.AccessDenied;
                        }
                    }
                    if (e.EmployeeGroups == null || (e.EmployeeGroups.Count == 0))
                    {
                        transaction.Rollback();
                        return Result.GroupAccessDenied;
                    }
                    // The duplicate search runs only when the code changes or no original is
                    // supplied. For example, editing code "A" to "A" skips the search, and editing
                    // "A" to "B" fails if any employee already uses "B".
                    if((e.OriginalEmployee == null) || e.OriginalEmployee.Code != e.Employee.Code)
                    {
                        if (employeeTableAdapter.SearchEmployeeByCode(e.Employee.Code).Count > 0)
                        {
                            transaction.Rollback();
                            return Result.DuplicateCode;
                        }
                    }
                    // With no OriginalEmployee, the new values and their Timestamp are passed as
                    // the original values. The match then rests on what e.Employee carries.
                    var original = e.OriginalEmployee ?? e.Employee;
                    // Zero updated rows means the stored row did not match the original values and
                    // timestamp passed in, and the handler returns ConcurrencyError. The link
                    // changes below are skipped, and the pending transaction is rolled back when
                    // the connection closes.
                    if (employeeTableAdapter.UpdateEmployee(e.Employee.IsUserTemporal,
                        e.Employee.UserPrivilege,
                        e.Employee.Code,
                        e.Employee.FristName,
                        e.Employee.MidName,
                        e.Employee.LastName,
                        e.Employee.CardNumber,
                        e.Employee.AccessLevel,
                        e.Employee.IsActive, 
                        e.Employee.ActiveDate,
                        e.Employee.ExpireDate,
                        e.Employee.MaxUseCount,
                        e.Employee.EmployeeID,
                        original.IsUserTemporal,
                        original.UserPrivilege,
                        original.Code,
                        original.FristName,
                        original.MidName,
                        original.LastName,
                        original.CardNumber,
                        original.AccessLevel,
                        original.IsActive,
                        original.ActiveDate,
                        original.ExpireDate,
                        original.MaxUseCount, 
                        original.Timestamp) == 0)
                    {
                        return Result.ConcurrencyError;
                    }
                    // Links are replaced, not merged. A user other than 1 deletes only the device
                    // groups tied to their own user ID and re-inserts one per group. User ID 1
                    // deletes all of the employee's devices and re-inserts the full list.
                    if (userID != 1)
                    {
                        employeeSetTableAdapter.DeleteEmployeeDeviceGroups(e.Employee.EmployeeID, userID);
                        foreach (DeviceEmployeeGroup group in e.EmployeeGroups)
                        {
                            employeeSetTableAdapter.InsertEmployeeDeviceGroup(e.Employee.EmployeeID, group.DeviceID, userID);
                        }
                    }
                    else
                    {
                        employeeSetTableAdapter.DeleteEmployeeDevices(e.Employee.EmployeeID);
                        employeeSetTableAdapter.InsertEmployeeDevice(e.EmployeeGroups, e.Employee.EmployeeID);
                    }
                    AddLog(userID, Entity.Personnel, Action.ChangeStatus, prvClientSocketService.OperationContext, transaction, "");
                    transaction.Commit();
                }
                catch (Exception er)
                {
                    transaction.Rollback();
                    Program.Logger.AddLog("OnEditEmployee", er, LoggingLevel.Debug);
                    return Result.DataBaseConnectionError;
                }
                finally
                {
                    connection.Close();
                }
                return Result.OK;
            }, e, false);
        }

        /// <summary>
        /// Deletes an employee's credential record on its own connection, without a transaction.
        /// Every field of the supplied record is passed to DeleteEmployeeExtraInfo, and zero
        /// deleted rows returns ConcurrencyError.
        /// </summary>
        private void prvClientSocketService_OnRemoveEmployeeAuthenticationInfo(object sender, ClientSocketService.OnRemoveEmployeeAuthenticationInfoEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnRemoveEmployeeAuthenticationInfoEventArgs>((userID, hasNullAccess) =>
            {
                EmployeeExtraInfoTableAdapter employeeExtraInfoTableAdapter = new EmployeeExtraInfoTableAdapter();
                SqlConnection connection = employeeExtraInfoTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch(Exception er)
                {
                    Program.Logger.AddLog("Connot open connection", er);
                    return Result.ConnectionError;
                }
                try
                {
                    if(employeeExtraInfoTableAdapter.DeleteEmployeeExtraInfo(e.EmployeeExtraInfo.EmployeeID,
                        e.EmployeeExtraInfo.UserName,
                        e.EmployeeExtraInfo.Password,
                        e.EmployeeExtraInfo.IsLocked,
                        e.EmployeeExtraInfo.PersonnelCode,
                        e.EmployeeExtraInfo.Gender,
                        e.EmployeeExtraInfo.Email,
                        e.EmployeeExtraInfo.ThumbImage) == 0)
                    {
                        return Result.ConcurrencyError;
                    }
                }
                catch (Exception er)
                {
                    Program.Logger.AddLog("OnRemoveEmployeeAuthenticationInfo", er, LoggingLevel.Debug);
                    return Result.DataBaseConnectionError;
                }
                finally
                {
                    connection.Close();
                }
                return Result.OK;
            }, e, false);
        }

        /// <summary>
        /// Creates or updates an employee's credential record. When OriginalEmployeeExtraInfo is
        /// null, a new record is inserted and the insert's return value is ignored. Otherwise the
        /// update receives the new values and then the original ones. Zero rows updated returns
        /// ConcurrencyError.
        /// </summary>
        private void prvClientSocketService_OnSetEmployeeAuthenticationInfo(object sender, ClientSocketService.OnSetEmployeeAuthenticationInfoEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnSetEmployeeAuthenticationInfoEventArgs>((userID, hasNullAccess) =>
            {
                EmployeeExtraInfoTableAdapter employeeExtraInfoTableAdapter = new EmployeeExtraInfoTableAdapter();
                SqlConnection connection = employeeExtraInfoTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception er)
                {
                    Program.Logger.AddLog("Connot open connection", er);
                    return Result.ConnectionError;
                }
                try
                {
                    if(e.OriginalEmployeeExtraInfo == null)
                    {
                        // IsLocked is not among the insert arguments, so a new record never takes
                        // its lock state from the request.
                        employeeExtraInfoTableAdapter.InsertEmployeeExtraInfo(e.EmployeeExtraInfo.UserName,
                            e.EmployeeExtraInfo.Password,
                            e.EmployeeExtraInfo.PersonnelCode,
                            e.EmployeeExtraInfo.Gender,
                            e.EmployeeExtraInfo.Email, 
                            e.EmployeeExtraInfo.ThumbImage,
                            e.EmployeeExtraInfo.EmployeeID);
                    }
                    else
                    {
                       // The original values come in the reverse order of the new values, starting
                       // with EmployeeID. The argument order has to keep matching the parameter
                       // order of the UpdateEmployeeExtraInfo query.
                       if(employeeExtraInfoTableAdapter.UpdateEmployeeExtraInfo(e.EmployeeExtraInfo.UserName,
                           e.EmployeeExtraInfo.Password,
                           e.EmployeeExtraInfo.IsLocked,
                           e.EmployeeExtraInfo.PersonnelCode,
                           e.EmployeeExtraInfo.Gender,
                           e.EmployeeExtraInfo.Email,
                           e.EmployeeExtraInfo.ThumbImage, 
                           e.OriginalEmployeeExtraInfo.EmployeeID,
                           e.OriginalEmployeeExtraInfo.ThumbImage,
                           e.OriginalEmployeeExtraInfo.Email,
                           e.OriginalEmployeeExtraInfo.Gender,
                           e.OriginalEmployeeExtraInfo.PersonnelCode,
                           e.OriginalEmployeeExtraInfo.IsLocked,
                           e.OriginalEmployeeExtraInfo.Password,
                           e.OriginalEmployeeExtraInfo.UserName) == 0)
                        {
                            return Result.ConcurrencyError;                                
                        }
                    }
                }
                catch (Exception er)
                {
                    Program.Logger.AddLog("OnSetEmployeeAuthenticationInfo", er, LoggingLevel.Debug);
                    return Result.DataBaseConnectionError;
                }
                finally
                {
                    connection.Close();
                }
                return Result.OK;
            }, e, false);
        }

        /// <summary>
        /// After the employee access check, the first credential row for e.EmployeeID is mapped
        /// into e.EmployeeExtraInfo. With no row, it is set to null and the result is still OK.
        /// </summary>
        private void prvClientSocketService_OnGetEmployeeAuthenticationInfo(object sender, ClientSocketService.OnGetEmployeeAuthenticationInfoEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnGetEmployeeAuthenticationInfoEventArgs>((userID, hasNullAccess) =>
            {
                EmployeeExtraInfoTableAdapter employeeExtraInfoTableAdapter = new EmployeeExtraInfoTableAdapter();
                SqlConnection connection = employeeExtraInfoTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception er)
                {
                    Program.Logger.AddLog("Connot open connection", er);
                    return Result.ConnectionError;
                }
                try
                {
                    if (userID != 1)
                    {
                        if (!CheckUserAccessToEmployee(userID, prvClientSocketService.OperationContext, false))
                        {
                            return Result.AccessDenied;
                        }
                    }
                    // The nullable columns Email, LastLockoutDate and ThumbImage are checked with
                    // their IsXNull methods and mapped to null, because reading a null column
                    // directly from a typed row throws.
                    e.EmployeeExtraInfo = employeeExtraInfoTableAdapter.GetEmployeeExtraInfo(e.EmployeeID).Select(n => new EmployeeExtraInfo()
                    {
                        Email = n.IsEmailNull() ? null : n.Email,
                        EmployeeID = n.EmployeeID,
                        Gender = n.Gender,
                        IsLocked = n.IsLocked,
                        LastLockoutDate = n.IsLastLockoutDateNull() ? (DateTime?)null : n.LastLockoutDate,
                        Password = n.Password,
                        PersonnelCode = n.PersonnelCode,
                        ThumbImage = n.IsThumbImageNull() ? null : n.ThumbImage,
                        UserName = n.UserName
                    }).FirstOrDefault();
                }
                catch (Exception er)
                {
                    Program.Logger.AddLog("OnGetEmployeeAuthenticationInfo", er, LoggingLevel.Debug);
                    return Result.DataBaseConnectionError;
                }
                finally
                {
                    connection.Close();
                }
                return Result.OK;
            }, e, false);
        }

        /// <summary>
        /// Logs an employee in by user name and password. The steps are: find the record, handle an
        /// active or expired lock, reset a stale failure count, check the hashed password, then on
        /// failure either count the failure or lock the account. On success the failure data is
        /// cleared and a token is returned. The settings EmployeeLockDuration,
        /// EmployeeResetFailCountDuration and EmployeeMaxWrongPasswordCount are read as whole
        /// minutes or counts.
        /// </summary>
        private void prvClientSocketService_OnEmployeeAuthentication(object sender, ClientSocketService.OnEmployeeAuthenticationEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnEmployeeAuthenticationEventArgs>((userID, hasNullAccess) =>
            {
                EmployeeExtraInfoTableAdapter employeeExtraInfoTableAdapter = new EmployeeExtraInfoTableAdapter();
                SettingsTableAdapter settingsTableAdapter = new SettingsTableAdapter();
                SqlConnection connection = employeeExtraInfoTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception er)
                {
                    Program.Logger.AddLog("Connot open connection", er);
                    return Result.ConnectionError;
                }
                try
                {
                    // An unknown user name returns NotLoggedIn, the same code as a wrong password.
                    ServiceDataSet.EmployeeExtraInfoRow employeeRow = employeeExtraInfoTableAdapter.GetEmployeeExtraInfoByUserName(e.UserName).FirstOrDefault();
                    if(employeeRow == null )
                    {
                        return Result.NotLoggedIn;
                    }
                    // The lock holds while fewer minutes than EmployeeLockDuration have passed
                    // since LastLockoutDate. For example, with a duration of 30, a lock set 10
                    // minutes ago returns AccountLocked. After 45 minutes, UpdateEmployeeLockData
                    // is called and the login goes on to the password check.
                    if (employeeRow.IsLocked)
                    {
                        // First() throws when a setting is missing, and int.Parse throws when its
                        // value is not an integer. Either error reaches the catch and returns
                        // DataBaseConnectionError.
                        string lockduration = settingsTableAdapter.GetSetting("EmployeeLockDuration").First().Value;
                        if( int.Parse(lockduration) > (DateTime.Now - employeeRow.LastLockoutDate).TotalMinutes)
                        {
                            return Result.AccountLocked;
                        }
                        else
                        {
                            employeeExtraInfoTableAdapter.UpdateEmployeeLockData(employeeRow.EmployeeID);
                        }
                    }
                    // When a last failure date exists and at least EmployeeResetFailCountDuration
                    // minutes have passed, the count is cleared in the database and in failCount.
                    // For example, with a duration of 15 and a last failure 20 minutes ago,
                    // failCount drops to 0 before the password is checked.
                    string resetFileCountDuration = settingsTableAdapter.GetSetting("EmployeeResetFailCountDuration").First().Value;
                    int failCount = employeeRow.FailCount;
                    if(!employeeRow.IsLastFailDateNull() && int.Parse(resetFileCountDuration) <= (DateTime.Now - employeeRow.LastFailDate).TotalMinutes)
                    {
                        employeeExtraInfoTableAdapter.UpdateEmployeeFailData(null, 0, employeeRow.EmployeeID);
                        failCount = 0;
                    }
                    // Only the output of HashPassword is compared. A zero result from
                    // CheckPassword means the password is wrong.
                    if( employeeExtraInfoTableAdapter.CheckPassword(e.UserName, HashPassword(e.Password)) == 0)
                    {
                        string maxWrongCount = settingsTableAdapter.GetSetting("EmployeeMaxWrongPasswordCount").First().Value;
                        // The failure count reached so far is compared before it is incremented.
                        // With a maximum of 3, wrong attempts seen at counts 0, 1 and 2 store 1, 2
                        // and 3 and return NotLoggedIn. The next wrong attempt sees 3, locks the
                        // account with the current time and returns AccountLocked.
                        if( failCount >= int.Parse(maxWrongCount))
                        {
                            employeeExtraInfoTableAdapter.SetEmployeeDataToLock(DateTime.Now, employeeRow.EmployeeID);
                            return Result.AccountLocked;
                        }
                        else
                        {
                            employeeExtraInfoTableAdapter.UpdateEmployeeFailData(DateTime.Now, (byte)(failCount + 1), employeeRow.EmployeeID);
                            return Result.NotLoggedIn;
                        }
                    }
                    else
                    {
                        // A correct password clears the failure date and count.
                        employeeExtraInfoTableAdapter.UpdateEmployeeFailData(null, 0, employeeRow.EmployeeID);
                    }
                    byte[] inVector;
                    byte[] token;
                    // GenerateToken fills both the token and the vector, and only the token goes
                    // back to the client through e.Token.
                    GenerateToken(out token, out inVector);
                    e.Token = token;
                }
                catch(Exception er)
                {
                    Program.Logger.AddLog("OnEmployeeAuthentication", er, LoggingLevel.Debug);
                    return Result.DataBaseConnectionError;
                }
                finally
                {
                    connection.Close();
                }
                return Result.OK;
            }, e, false);
        }

        /// <summary>
        /// After the employee access check, calls UpdateEmployeeLockData for e.EmployeeID. This is
        /// the same call the login handler makes when a lock has expired.
        /// </summary>
        private void prvClientSocketService_OnUnlockEmployee(object sender, ClientSocketService.OnUnlockEmployeeEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnUnlockEmployeeEventArgs>((userID, hasNullAccess) =>
            {
                EmployeeExtraInfoTableAdapter employeeExtraInfoTableAdapter = new EmployeeExtraInfoTableAdapter();
                SqlConnection connection = employeeExtraInfoTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception er)
                {
                    Program.Logger.AddLog("Connot open connection", er);
                    return Result.ConnectionError;
                }
                try
                {
                    if (userID != 1)
                    {
                        if (!CheckUserAccessToEmployee(userID, prvClientSocketService.OperationContext, false))
                        {
                            return Result.AccessDenied;
                        }
                    }
                    employeeExtraInfoTableAdapter.UpdateEmployeeLockData(e.EmployeeID);
                }
                catch (Exception er)
                {
                    Program.Logger.AddLog("OnUnlockEmployee", er, LoggingLevel.Debug);
                    return Result.DataBaseConnectionError;
                }
                finally
                {
                    connection.Close();
                }
                return Result.OK;
            }, e, false);
        }

        /// <summary>
        /// Sets an employee's active flag in a transaction, guarded by e.Timestamp, with a
        /// ChangeStatus audit entry. CheckUserEmployeeAccess is called for every user, user ID 1
        /// included, and a true result returns GroupAccessDenied.
        /// </summary>
        private void prvClientSocketService_OnSetEmployeeStatus(object sender, ClientSocketService.OnSetEmployeeStatusEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnSetEmployeeStatusEventArgs>((userID, hasNullAccess) =>
            {
                EmployeeTableAdapter targetTableAdapter = new EmployeeTableAdapter();
                SqlConnection connection = targetTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception er)
                {
                    Program.Logger.AddLog("Connot open connection", er);
                    return Result.ConnectionError;
                }
                SqlTransaction transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);
                targetTableAdapter.Transaction = transaction;
                try
                {
                    if (CheckUserEmployeeAccess(userID, hasNullAccess, e.EmployeeID, targetTableAdapter))
                    {
                        return Result.GroupAccessDenied;
                    }
                    // Zero updated rows means the stored timestamp no longer matches e.Timestamp,
                    // and the handler returns ConcurrencyError.
                    if(targetTableAdapter.UpdateEmployeeStatus(e.IsActive, e.EmployeeID, e.Timestamp) == 0)
                    {
                        return Result.ConcurrencyError;
                    }
                    AddLog(userID, Entity.Personnel, Action.ChangeStatus, prvClientSocketService.OperationContext, transaction, "");
                    transaction.Commit();
                }
                catch (Exception er)
                {
                    transaction.Rollback();
                    Program.Logger.AddLog("OnSetEmployeeStatus", er, LoggingLevel.Debug);
                    return Result.DataBaseConnectionError;
                }
                finally
                {
                    connection.Close();
                }
                return Result.OK;
            }, e, false);
        }

        /// <summary>
        /// Replaces an employee's group memberships in one transaction. The steps are an employee
        /// access check, a group-list rule, a group access check, a timestamp guard, deletion of
        /// the old memberships, one insert per new group, and then
        /// DeleteAdminEmployeeNotSameGroupByDevice. Each step is logged at Normal level with the
        /// employee and user IDs.
        /// </summary>
        private void prvClientSocketService_OnSetEmployeeGroup(object sender, ClientSocketService.OnSetEmployeeGroupEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnSetEmployeeGroupEventArgs>((userID, hasNullAccess) =>
            {
                EmployeeTableAdapter targetTableAdater = new EmployeeTableAdapter();
                DeviceAdminTableAdapter extraTargetTableAdater = new DeviceAdminTableAdapter();
                EmployeeGroupTableAdapter employeeGroupTableAdapter = new EmployeeGroupTableAdapter();
                GroupAccessTableAdapter groupAccessTableAdapter = new GroupAccessTableAdapter();
                SqlConnection connection = employeeGroupTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception er)
                {
                    Program.Logger.AddLog("Connot open connection", er);
                    return Result.ConnectionError;
                }
                // The connection belongs to employeeGroupTableAdapter, and the transaction is
                // attached to the three adapters that write here, so every delete and insert below
                // commits or rolls back as a unit.
                SqlTransaction transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);
                employeeGroupTableAdapter.Connection = connection;
                extraTargetTableAdater.Connection = connection;
                targetTableAdater.Connection = connection;
                employeeGroupTableAdapter.Transaction = transaction;
                extraTargetTableAdater.Transaction = transaction;
                targetTableAdater.Transaction = transaction;
                try
                {
                    // A true result from either access helper returns GroupAccessDenied. Both
                    // helpers receive null instead of an adapter.
                    if (CheckUserEmployeeAccess(userID, hasNullAccess, e.EmployeeID, null))
                    {
                        return ClientSocket.Result.GroupAccessDenied;
                    }
                    // A user other than 1 who lacks null-group access must name at least one
                    // group, or the request returns AccessDenied.
                    if (userID != 1)
                    {
                        if (!hasNullAccess)
                        {
                            if (e.GroupIDs == null || e.GroupIDs.Count == 0)
                            {
                                return ClientSocket.Result.AccessDenied;
                            }
                        }
                    }
                    if (CheckUserGroupAccess(userID, hasNullAccess, e.GroupIDs, null))
                    {
                        return ClientSocket.Result.GroupAccessDenied;
                    }
                    // UpdateTimestamp checks the employee row against e.Timestamp before any
                    // membership is touched. A zero result rolls back and returns RowVersionError,
                    // so a stale request changes nothing.
                    int result = targetTableAdater.UpdateTimestamp(e.EmployeeID, e.Timestamp);
                    if (result == 0)
                    {
                        transaction.Rollback();
                        return ClientSocket.Result.RowVersionError;
                    }
                    // A user other than 1 removes only the memberships tied to their own user ID.
                    // User ID 1 uses DeleteEmployeeGroupsAdmin, which takes only the employee ID.
                    if (userID != 1)
                    {
                        employeeGroupTableAdapter.DeleteEmployeeGroups(e.EmployeeID, userID);
                        Program.Logger.AddLog(string.Format("DeleteEmployeeGroups Employee = {0} User = {1}", e.EmployeeID, userID), LoggingLevel.Normal);
                    }
                    else
                    {
                        employeeGroupTableAdapter.DeleteEmployeeGroupsAdmin(e.EmployeeID);
                        Program.Logger.AddLog(string.Format("DeleteEmployeeGroupsAdmin Employee = {0} User = {1}", e.EmployeeID, userID), LoggingLevel.Normal);
                    }
                    Result Result = Result.OK;
                    foreach (int groupID in e.GroupIDs)
                    {
                        employeeGroupTableAdapter.InsertGroupEmployee(e.EmployeeID, groupID);
                        Program.Logger.AddLog(string.Format("InsertGroupEmployee Employee = {0} User = {1} GroupID={2}", e.EmployeeID, userID, groupID), LoggingLevel.Normal);
                    }
                    // This runs after the new memberships are inserted and inside the same
                    // transaction, so it works against the group set just written.
                    extraTargetTableAdater.DeleteAdminEmployeeNotSameGroupByDevice(e.EmployeeID);
                    Program.Logger.AddLog(string.Format("DeleteAdminEmployeeNotSameGroupByDevice Employee = {0} User = {1}", e.EmployeeID, userID), LoggingLevel.Normal);
                    // A non-OK Result rolls back every delete and insert above and is returned
                    // instead of committing.
                    if (Result != Result.OK)
                    {
                        transaction.Rollback();
                        return Result;
                    }
                    AddLog(userID, Entity.Personnel, Action.Grouping, prvClientSocketService.OperationContext, transaction, "");
                    transaction.Commit();
                }
                catch (Exception er)
                {
                    transaction.Rollback();
                    Program.Logger.AddLog("OnSetEmployeeGroup", er, LoggingLevel.Debug);
                    return Result.DataBaseConnectionError;
                }
                finally
                {
                    connection.Close();
                }
                return Result.OK;
            }, e, false);
        }

        private void prvClientSocketService_OnRemoveEmployee(object sender, ClientSocketService.OnRemoveEmployeeEventArgs e)
        {
            // The lambda is the Run method of a RemoveEmployeeOperation whose service and e fields
            // are set here. Run must take the same user ID and hasNullAccess arguments as the
            // other handlers' lambdas and return a Result.
            RunWithCheck<ClientSocketService.OnRemoveEmployeeEventArgs>(new RemoveEmployeeOperation { service = this, e = e }.Run, e, false);
        }
    }
}
