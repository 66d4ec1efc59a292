/*
 * Handles client-socket requests that read or change a device's general settings, push its extra
 * settings, and add or edit employees. Each handler passes a lambda and its event args to
 * RunWithCheck; the lambda receives the caller's user ID and a null-access flag and returns a
 * Result code. The device handlers look up the plug-in in prvPlugIns, check the user's access, and
 * wrap each write between BeginOperation and EndOperation. The employee handlers open one
 * SqlConnection and run every table adapter in one ReadUncommitted transaction. They also keep the
 * in-memory search-engine plug-ins in step with the stored identification data, then commit or
 * roll back. User ID 1 skips the SQL access checks.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel.Web;
using Solmevel;
using Solmevel.PlugInManagement;
using Solmevel.ServiceProcess;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.Form.Activation.Socket;
using Minolin.Installer;
using Device = Minolin.DeviceConsole.ClientSocket.Device;
using Result = Minolin.DeviceConsole.ClientSocket.Result;
using DeviceFunctionMode = Minolin.DeviceConsole.ClientSocket.DeviceFunctionMode;
using Language = Minolin.DeviceConsole.ClientSocket.Language;
using IdentificationInfo = Minolin.DeviceConsole.ClientSocket.IdentificationInfo;
using DeviceIdentificationType = Minolin.DeviceConsole.ClientSocket.DeviceIdentificationType;
using Minolin.DeviceConsole.DbOperation;
using Action = Minolin.DeviceConsole.DbOperation.Action;

namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : System.ServiceProcess.ServiceBase
    {
        /// <summary>
        /// Writes date, time, function mode and language to one device and records an audit entry
        /// once the write succeeds.
        /// </summary>
        private void OnSetGeneralSetting(object sender, ClientSocketService.OnSetGeneralSettingEventArgs e)
        {
            // The value returned from this lambda is the outcome of the request; every early
            // return below is a distinct Result.
            RunWithCheck((userID, hasNullAccess) =>
            {
                IDevicePlugIn device = null;
                try
                {
                    // Any exception thrown by the lookup is reported as DeviceNotFound instead of
                    // being propagated.
                    device = prvPlugIns[e.DeviceID].Device;
                }
                catch
                {
                    return Result.DeviceNotFound;
                }

        
                try
                {
                    // A true result from CheckUserDeviceAccess means the user is denied, not
                    // granted.
                    if (CheckUserDeviceAccess(userID, hasNullAccess, e.DeviceID))
                        return Result.HasNoDeviceAccess;
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnSetGeneralSetting", ex);
                    return Result.Failed;
                }

                // The plug-in's code is cast straight to Result, so a failed BeginOperation
                // reaches the client unchanged and the write is never attempted.
                Result result = (Result) device.BeginOperation();

                if (result != Result.Successful)
                {
                    return result;
                }

                // The nullable enum casts map the socket-side values onto the plug-in's enums, so
                // a null field stays null.
                result = (Result) device.SetGeneralSetting(new GeneralSettings()
                {
                    Date = e.Setting.Date,
                    Time = e.Setting.Time,
                    FunctionMode = (PlugIn.DeviceFunctionMode?) e.Setting.FunctionMode,
                    Language = (PlugIn.Language?) e.Setting.Language,
                });
                if (result != Result.Successful)
                {
                    return result;
                }

                // Closes the operation opened by BeginOperation; its return value is not checked.
                device.EndOperation();

                // The audit entry is written only on this success path.
                AddLog(userID, Entity.Device, Action.SetGeneralSetting, prvClientSocketService.OperationContext);

                return result;
            }, e);

        }

        /// <summary>
        /// Reads a device's general settings into e.Setting after checking the user's access to it
        /// in the database.
        /// </summary>
        private void OnGetGeneralSetting(object sender, ClientSocketService.OnGetGeneralSettingEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) =>
            {
                IDevicePlugIn device;
            try
            {
                device = prvPlugIns[e.DeviceID].Device;
            }
            catch
            {
                return Result.DeviceNotFound;
            }
            // This adapter is used only for the two access queries; its connection is opened by
            // hand and closed in the finally below on every exit.
            ServiceDataSetTableAdapters.DeviceTableAdapter deviceTableAdapter = new ServiceDataSetTableAdapters.DeviceTableAdapter();

            SqlConnection connection = deviceTableAdapter.Connection;
            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.High);
                return Result.DatabaseDown;
            }
            Result result;
            try
            {
                // User 1 always passes. Any other user passes with a direct grant, or when
                // hasNullAccess is set and the device is reachable through the null group.
                // Example: user 5 with no direct grant and hasNullAccess false is denied.
                if (userID != 1 && (int) deviceTableAdapter.CheckUserAccessToDevice(userID, e.DeviceID) == 0)
                    if (!hasNullAccess || (int) deviceTableAdapter.CheckUserAccessToDeviceByNullGroup(e.DeviceID) == 0)
                        return Result.HasNoDeviceAccess;

                GeneralSettings settings;
                // The device is queried while the connection is still open, so any plug-in
                // exception is also logged and reported as Failed.
                result = (Result) device.GetGeneralSettings(out settings);
                if (result != Result.Successful)
                {
                    return result;
                }

                // Copies the plug-in's settings back into the socket type, casting the enums the
                // opposite way from OnSetGeneralSetting.
                e.Setting = new DeviceSetting()
                {
                    Date = settings.Date,
                    Time = settings.Time,
                    FunctionMode = (DeviceFunctionMode?) settings.FunctionMode,
                    Language = (Language?) settings.Language,
                };
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("OnGetGeneralSetting", ex);
                return Result.Failed;
            }
                finally
            {
                connection.Close();
            }

                return result;
            }, e);

        }

        /// <summary>
        /// Sends e.Specials to one device between BeginOperation and EndOperation. It follows the
        /// same lookup and access rules as OnSetGeneralSetting but writes no audit entry.
        /// </summary>
        private void OnSetDeviceExtraSetting(object sender, ClientSocketService.OnSetDeviceExtraSettingEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) =>
            {
                IDevicePlugIn device = null;
                try
                {
                    device = prvPlugIns[e.DeviceID].Device;
                }
                catch
                {
                    return Result.DeviceNotFound;
                }

                

                try
                {
                    if (CheckUserDeviceAccess(userID, hasNullAccess, e.DeviceID))
                        return Result.HasNoDeviceAccess;
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnSetDeviceExtraSetting", ex);
                    return Result.Failed;
                }

                Result result = (Result) device.BeginOperation();

                if (result != Result.Successful)
                {
                    return result;
                }

                result = (Result) device.SetSpecialSetting(e.Specials);
                if (result != Result.Successful)
                {
                    return result;
                }

                device.EndOperation();

                return result;
            }, e);
        }

        /// <summary>
        /// Inserts a new employee with its admin devices, groups and identification data in one
        /// transaction, and registers non-fingerprint data with the matching search engine. It
        /// fills e.Employee.ID, Timestamp and IdentificationInfos for the reply.
        /// </summary>
        private void OnAddEmployee(object sender, ClientSocketService.OnAddEmployeeEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) =>
            {
                ServiceDataSetTableAdapters.EmployeeTableAdapter employeeTableAdapter = new ServiceDataSetTableAdapters.EmployeeTableAdapter();
                ServiceDataSetTableAdapters.DeviceAdminTableAdapter deviceAdminTableAdapter = new ServiceDataSetTableAdapters.DeviceAdminTableAdapter();
                ServiceDataSetTableAdapters.IdentificationInfoTableAdapter identificationInfoTableAdapter = new ServiceDataSetTableAdapters.IdentificationInfoTableAdapter();
                ServiceDataSetTableAdapters.EmployeeGroupTableAdapter employeeGroupTableAdapter = new ServiceDataSetTableAdapters.EmployeeGroupTableAdapter();
                ServiceDataSetTableAdapters.IdentificationInfoExtraTableAdapter identificationInfoExtraTableAdapter = new ServiceDataSetTableAdapters.IdentificationInfoExtraTableAdapter();
                ServiceDataSetTableAdapters.CategoryTableAdapter categoryTableAdapter=new ServiceDataSetTableAdapters.CategoryTableAdapter();

                SqlConnection connection = employeeTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
                    return Result.DatabaseDown;
                }

                // The transaction is started before the adapters are rewired because each adapter
                // below must be given both this connection and this transaction.
                var transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);
                // ADO.NET refuses to run a command on a connection with a pending local
                // transaction unless the command carries that transaction. That is why every
                // adapter gets both the shared connection and the transaction.
                deviceAdminTableAdapter.Connection = connection;
                identificationInfoTableAdapter.Connection = connection;
                employeeTableAdapter.Connection = connection;
                employeeGroupTableAdapter.Connection = connection;
                identificationInfoExtraTableAdapter.Connection = connection;
                categoryTableAdapter.Connection = connection;


                identificationInfoTableAdapter.Transaction = transaction;
                deviceAdminTableAdapter.Transaction = transaction;
                employeeTableAdapter.Transaction = transaction;
                employeeGroupTableAdapter.Transaction = transaction;
                identificationInfoExtraTableAdapter.Transaction = transaction;
                categoryTableAdapter.Transaction = transaction;
                // Builds an ID-to-name map of categories inside the same transaction.
                var categorys = categoryTableAdapter.GetCategory().ToDictionary(n => n.ID, s => s.Name);

                int? employeeID = null;
                try
                {
                    // Access is checked for every admin device before anything is inserted. A
                    // denial returns without Commit; closing the connection in the finally rolls
                    // the pending transaction back.
                    if (e.Employee.AdminDeviceIDs != null)
                        foreach (int id in e.Employee.AdminDeviceIDs)
                        {
                            if (CheckUserDeviceAccess(userID, hasNullAccess, id))
                                return Result.HasNoDeviceAccess;
                        }

                    // The scalar returned by InsertEmployee is taken as the new employee ID.
                    // ExtraInfos is serialized, or passed as null when absent.
                    employeeID = Convert.ToInt32(employeeTableAdapter.InsertEmployee(e.Employee.Code, e.Employee.FullName, e.Employee.Picture,
                        e.Employee.IsActive, (int) e.Employee.IdentificationType, e.Employee.PersonalMessage, e.Employee.Inclusive,
                        e.Employee.ExtraInfos == null ? null : e.Employee.ExtraInfos.ToSerializer()));


                    if (e.Employee.AdminDeviceIDs != null)
                        foreach (int id in e.Employee.AdminDeviceIDs)
                        {
                            deviceAdminTableAdapter.Insert(id, employeeID.Value);
                        }

                    if (e.Employee.GroupIDs != null)
                        foreach (int groupID in e.Employee.GroupIDs)
                        {
                            employeeGroupTableAdapter.InsertGroupEmployee(employeeID.Value, groupID);
                        }

                    // ID and Timestamp are returned to the caller; OnEditEmployee later sends this
                    // Timestamp back to UpdateEmployee as its concurrency check.
                    e.Employee.ID = employeeID.Value;
                    e.Employee.Timestamp = employeeTableAdapter.GetTimesamp(employeeID.Value);

                    // The else below belongs to this if, so a null or empty identification list
                    // yields InvalidIdentificationInfo. The rows already inserted are then
                    // discarded when the connection closes uncommitted.
                    if (e.Employee.IdentificationInfos != null && e.Employee.IdentificationInfos.Count>0)
                        foreach (IdentificationInfo item in e.Employee.IdentificationInfos)
                        {
                            // Fingerprints are stored under category 0 and are never registered
                            // with a search engine.
                            if (item.IdentificationTypeID == DeviceIdentificationType.Fingerprint)
                            {
                                identificationInfoTableAdapter.Insert(0, employeeID.Value, item.IdentificationData,
                                    (byte) item.IdentificationTypeID);
                            }
                            else
                            {
                                identificationInfoTableAdapter.Insert(item.CategoryID, employeeID.Value, item.IdentificationData,
                                    (byte) item.IdentificationTypeID);
                                // An engine is chosen by matching both identification type and
                                // category. When none matches, the data is only stored in the
                                // database.
                                var searchEngine = prvSearchEnginePlugIn.FirstOrDefault(n =>
                                    (int) n.SupportedIdentificationType == (int) item.IdentificationTypeID && n.SupportedCategoryID == item.CategoryID);
                                if (searchEngine != null)
                                {
                                    // A non-null Find means the same data is already enrolled, so
                                    // the new employee is rejected as a duplicate.
                                    if (searchEngine.Find(item.IdentificationData) == null)
                                    {
                                        searchEngine.AddIdentificationInfo(item.IdentificationData, employeeID.Value);
                                    }
                                    else
                                    {
                                        // The search engines are outside the SQL transaction, so
                                        // entries added for earlier items are undone by removing
                                        // this employee ID from every engine before returning.
                                        foreach (var addedEngine in prvSearchEnginePlugIn)
                                            addedEngine.RemoveIdentificationInfo(employeeID.Value);
                                        return Result.DuplicateItem;
                                    }
                                }
                            }
                        }
                    else
                    {
                        return Result.InvalidIdentificationInfo;
                    }

                    // The reply lists only the category and type of each stored identification,
                    // not the data itself.
                    e.Employee.IdentificationInfos = identificationInfoExtraTableAdapter.GetIdentificationInfosByEmployeeID(employeeID.Value).Select(s =>
                            new IdentificationInfo()
                            {
                                CategoryID = s.CategoryID,
                                IdentificationTypeID = (DeviceIdentificationType) s.IdentificationInfoTypeID
                            }).ToList();


                    // The transaction is passed here, so the audit row commits or rolls back
                    // together with the employee rows.
                    AddLog(userID, Entity.Personnel, Action.Add, prvClientSocketService.OperationContext, transaction);

                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // Rolls back every insert. GetResultByException turns the exception into the
                    // Result sent to the client.
                    transaction.Rollback();
                    Result lastRes = GetResultByException(ex, Action.Add);
                    Program.Logger.AddLog("OnAddEmployee", ex);

                    return lastRes;
                }
                finally
                {
                    connection.Close();
                }

                return Result.Successful;
            }, e);
        }

        /// <summary>
        /// Updates an employee under an optimistic timestamp check and replaces its identification
        /// data and admin devices. It also flags devices whose copy of the employee must be
        /// refreshed.
        /// </summary>
        private void OnEditEmployee(object sender, ClientSocketService.OnEditEmployeeEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) =>
            {
                ServiceDataSetTableAdapters.EmployeeTableAdapter employeeTableAdapter = new ServiceDataSetTableAdapters.EmployeeTableAdapter();
                ServiceDataSetTableAdapters.DeviceAdminTableAdapter deviceAdminTableAdapter = new ServiceDataSetTableAdapters.DeviceAdminTableAdapter();
                ServiceDataSetTableAdapters.IdentificationInfoTableAdapter identificationInfoTableAdapter = new ServiceDataSetTableAdapters.IdentificationInfoTableAdapter();
                ServiceDataSetTableAdapters.IdentificationInfoExtraTableAdapter identificationInfoExtraTableAdapter = new ServiceDataSetTableAdapters.IdentificationInfoExtraTableAdapter();
                ServiceDataSetTableAdapters.CategoryTableAdapter categoryTableAdapter = new ServiceDataSetTableAdapters.CategoryTableAdapter();

                SqlConnection connection = employeeTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.High);
                    return Result.DatabaseDown;
                }
                // Same shared-transaction setup as OnAddEmployee. The employee adapter already
                // owns the opened connection, so only its Transaction is assigned.
                var transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);

                employeeTableAdapter.Transaction = transaction;
                deviceAdminTableAdapter.Connection = connection;
                identificationInfoTableAdapter.Connection = connection;
                identificationInfoExtraTableAdapter.Connection = connection;
                categoryTableAdapter.Connection = connection;

                identificationInfoTableAdapter.Transaction = transaction;
                deviceAdminTableAdapter.Transaction = transaction;
                employeeTableAdapter.Transaction = transaction;
                identificationInfoExtraTableAdapter.Transaction = transaction;
                categoryTableAdapter.Transaction = transaction;

                var categorys = categoryTableAdapter.GetCategory().ToDictionary(n => n.ID, s => s.Name);

                try
                {

                    // These tables carry the old and new admin device IDs in one int column,
                    // DeviceID, for CheckSetEmployeeAccess.
                    DataTable dtOldID = new DataTable("AdminID");
                    DataTable dtNewID = new DataTable("AdminID");

                    dtOldID.Columns.Add("DeviceID", typeof(int));
                    dtOldID.BeginLoadData();

                    dtNewID.Columns.Add("DeviceID", typeof(int));
                    dtNewID.BeginLoadData();

                    // Holds the devices that get flagged through UpdateDeviceEmployeeChanged; it
                    // stays empty unless both admin lists are non-null.
                    List<int> deletedAdmin = new List<int>();


                    if (e.OriginalEmployee.AdminDeviceIDs != null)
                    {
                        foreach (int old in e.OriginalEmployee.AdminDeviceIDs)
                        {
                            DataRow dtr = dtOldID.NewRow();
                            dtr["DeviceID"] = old;
                            dtOldID.Rows.Add(dtr);
                        }
                        // Example: original [3,5,7] and new [5,9] give [3,7]. If the original list
                        // is empty, every new ID is taken instead, so original [] and new [4] give
                        // [4].
                        if (e.NewEmployee.AdminDeviceIDs != null)
                        {
                            if (e.OriginalEmployee.AdminDeviceIDs.Count > 0)
                            {
                                deletedAdmin = e.OriginalEmployee.AdminDeviceIDs.Select(n => n)
                                    .Except(e.NewEmployee.AdminDeviceIDs.Select(m => m)).ToList();
                            }
                            else
                            {
                                deletedAdmin = e.NewEmployee.AdminDeviceIDs.Select(m => m).ToList();
                            }
                        }
                    }

                    // A null new admin list leaves dtNewID empty.
                    if (e.NewEmployee.AdminDeviceIDs != null)
                    {
                        foreach (int n in e.NewEmployee.AdminDeviceIDs)
                        {
                            DataRow dtr = dtNewID.NewRow();
                            dtr["DeviceID"] = n;
                            dtNewID.Rows.Add(dtr);
                        }          
                    }

                    dtOldID.EndLoadData();
                    dtNewID.EndLoadData();

                    // The access check runs once for the original admin devices and once for the
                    // new ones. A count above zero from either denies the edit, and user 1 skips
                    // both.
                    if (userID != 1 && Convert.ToInt32(employeeTableAdapter.CheckSetEmployeeAccess(dtOldID, userID, e.OriginalEmployee.ID, hasNullAccess)) > 0)
                    {
                        return Result.HasNoDeviceAccess;
                    }

                    if (userID != 1 && Convert.ToInt32(employeeTableAdapter.CheckSetEmployeeAccess(dtNewID, userID, e.OriginalEmployee.ID, hasNullAccess)) > 0)
                    {
                        return Result.HasNoDeviceAccess;
                    }
                    // Rejects a code already used by another employee; the employee's own ID is
                    // excluded. User 1 also skips this check.
                    if (userID != 1 && Convert.ToInt32(employeeTableAdapter.GetDuplicateEmployee(e.NewEmployee.Code, e.OriginalEmployee.ID)) > 0)
                    {
                        return Result.DuplicateItem;
                    }


                    // The update matches both the employee ID and the timestamp the client last
                    // read. Zero rows means either the row changed since then or it was not found.
                    if (employeeTableAdapter.UpdateEmployee(e.NewEmployee.Code, e.NewEmployee.FullName, e.NewEmployee.Picture,
                            e.NewEmployee.IsActive, (int) e.NewEmployee.IdentificationType, e.NewEmployee.PersonalMessage,
                            e.NewEmployee.Inclusive,
                            e.NewEmployee.ExtraInfos == null ? null : e.NewEmployee.ExtraInfos.ToSerializer(),
                            e.OriginalEmployee.ID, e.OriginalEmployee.Timestamp) == 0)
                    {
                        // Re-reads the timestamp. A different value means another writer changed
                        // the row, giving IsolationViolation; otherwise the result is
                        // DeviceNotFound.
                        var newdata=employeeTableAdapter.GetTimesamp(e.OriginalEmployee.ID);
                        if (!object.Equals(e.OriginalEmployee.Timestamp, newdata))
                        {
                            return Result.IsolationViolation;
                        }

                        return Result.DeviceNotFound;
                    }

                    // The stored identification rows must be read before the delete below, since
                    // the change test and the engine clean-up both need them.
                    ServiceDataSet.IdentificationInfoDataTable origSearchInfo = identificationInfoTableAdapter.GetEmployeeIdentificationByPass(e.OriginalEmployee.ID);
                    // Yields one flag per stored row. A flag is true when the row is not a
                    // fingerprint and the first new info in the same category is missing or holds
                    // different data. Example: stored category 2 data A against new category 2
                    // data B gives true.
                    var changedData =
                        origSearchInfo.GroupJoin(e.NewEmployee.IdentificationInfos, n => n.CategoryID, m => m.CategoryID,
                            (n, data) =>
                                n.IdentificationInfoTypeID != (byte) DeviceIdentificationType.Fingerprint &&
                                (data.FirstOrDefault() == null ||
                                 !CompareArray(data.FirstOrDefault().IdentificationData, n.Data))).ToList();
                    // All identification rows are deleted and then reinserted from the new list
                    // rather than updated in place.
                    identificationInfoTableAdapter.DeleteEmployeeIdentificationInfos(e.OriginalEmployee.ID);

                    // Removes the employee from an engine only when the new list has no info with
                    // that category and type; pairs that remain are replaced in the loop below.
                    foreach (var orig in origSearchInfo)
                    {
                        var oldEngine = prvSearchEnginePlugIn.FirstOrDefault(n =>
                            (int) n.SupportedIdentificationType == orig.IdentificationInfoTypeID && n.SupportedCategoryID == orig.CategoryID);
                        if (oldEngine != null && !e.NewEmployee.IdentificationInfos.Any(m =>
                                m.CategoryID == orig.CategoryID && (int) m.IdentificationTypeID == orig.IdentificationInfoTypeID))
                            oldEngine.RemoveIdentificationInfo(e.OriginalEmployee.ID);
                    }

                    // An empty new list leaves the employee with no stored identification rows; no
                    // InvalidIdentificationInfo check is made on edit.
                    if (e.NewEmployee.IdentificationInfos != null && e.NewEmployee.IdentificationInfos.Count > 0)
                        foreach (IdentificationInfo iden in e.NewEmployee.IdentificationInfos)
                        {
                            if (iden.IdentificationTypeID == DeviceIdentificationType.Fingerprint)
                            {
                                identificationInfoTableAdapter.Insert(0, e.OriginalEmployee.ID, iden.IdentificationData,
                                    (byte) (iden.IdentificationTypeID));

                            }
                            else
                            {
                                identificationInfoTableAdapter.Insert(iden.CategoryID, e.OriginalEmployee.ID, iden.IdentificationData,
                                    (byte) (iden.IdentificationTypeID));

                                var searchEngine = prvSearchEnginePlugIn.FirstOrDefault(n =>
                                    (int) n.SupportedIdentificationType == (int) iden.IdentificationTypeID && n.SupportedCategoryID == iden.CategoryID);
                                if (searchEngine != null)
                                {
                                    // Removing before adding keeps the engine from holding the
                                    // employee's old data next to the new data.
                                    searchEngine.RemoveIdentificationInfo(e.OriginalEmployee.ID);
                                    searchEngine.AddIdentificationInfo(iden.IdentificationData, e.OriginalEmployee.ID);
                                }
                            }
                        }


                    // Marks the employee as changed on each device in deletedAdmin.
                    foreach (int newAdmin in deletedAdmin)
                    {
                        employeeTableAdapter.UpdateDeviceEmployeeChanged(true, e.OriginalEmployee.ID, newAdmin);
                    }

                    // A null new list leaves admin rows untouched. Otherwise all rows are deleted
                    // and rebuilt from the new list.
                    if (e.NewEmployee.AdminDeviceIDs != null)
                    {
                        deviceAdminTableAdapter.DeleteEmployeeDevices(e.OriginalEmployee.ID);
                        foreach (int newAduminAdd in e.NewEmployee.AdminDeviceIDs)
                        {
                            deviceAdminTableAdapter.Insert(newAduminAdd, e.OriginalEmployee.ID);
                        }
                    }



                    // Flags every device only when the name, picture or identification type
                    // differs, or any non-fingerprint data changed. Edits to code, active state,
                    // message, inclusive flag or extra info alone do not trigger this.
                    if (
                        !(CompareString(e.NewEmployee.FullName, e.OriginalEmployee.FullName) &&
                          !changedData.Exists(n => n) &&
                          e.OriginalEmployee.IdentificationType == e.NewEmployee.IdentificationType &&
                          CompareArray(e.OriginalEmployee.Picture, e.NewEmployee.Picture))
                        )
                    {
                        employeeTableAdapter.UpdateAllDeviceEmployeeChanged(true, (int) e.OriginalEmployee.ID);
                    }


                    // Rebuilds the reply's identification list from the database with category and
                    // type only.
                    e.NewEmployee.IdentificationInfos = identificationInfoExtraTableAdapter.GetIdentificationInfosByEmployeeID(e.OriginalEmployee.ID).Select(s =>
                            new IdentificationInfo()
                            {
                                CategoryID = s.CategoryID,
                                IdentificationTypeID = (DeviceIdentificationType)s.IdentificationInfoTypeID
                            }).ToList();


                    // This AddLog call is made without the transaction argument.
                    AddLog(userID, Entity.Personnel, Action.Edit, prvClientSocketService.OperationContext);

                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // Undoes every database change in this edit. GetResultByException maps the
                    // exception for the Edit action.
                    transaction.Rollback();
                    Result lastRes = GetResultByException(ex, Action.Edit);
                    Program.Logger.AddLog("OnEditEmployee", ex);

                    return lastRes;
                }
                finally
                {
                    connection.Close();
                }

                return Result.Successful;
            }, e);

        }

    }
}
