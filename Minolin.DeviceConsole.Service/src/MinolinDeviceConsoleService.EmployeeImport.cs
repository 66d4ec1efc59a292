/*
 * Imports employees from a device into the database in two passes. It first walks the device's
 * summary list, sorting employee codes into ones missing from the database and ones whose device
 * record is newer than the stored row. It then fetches full records for each group, and a
 * per-employee callback writes that employee inside its own transaction: the employee, group
 * membership and identification data, plus device and admin links for new employees. All callbacks
 * share one SQL connection and re-point the table adapters at a fresh transaction before each
 * record. A failed record rolls back only itself and marks the run incomplete, while access or
 * device errors end the run early.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Solmevel;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Progressing;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters;

namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService
    {
        private sealed partial class gr
        {
            /// <summary>
            /// Runs the import and returns its Result. The steps run in order: open the shared
            /// connection, check user access to the device, BeginOperation, build the add and
            /// update lists from summaries, call GetEmployees for each list, then reset
            /// cancellation. The finally block ends the device operation, reports the outcome to
            /// Progress and closes the connection. A run where every device call succeeds but some
            /// records fail is reported as SomeRecordsNotUpdated rather than Success.
            /// </summary>
            internal Result ali()
            {
                // Starts true and is set false by either callback when a single record's
                // transaction fails; it decides between Success and SomeRecordsNotUpdated at the
                // end.
                bool isOperationCompleted = true;
                // Holds the value reported to Progress in the finally block, so each early return
                // assigns it before leaving.
                Result runResult = Result.Success;
                var employeeAdapter = new EmployeeTableAdapter();

                // Every other adapter is pointed at this same connection inside the callbacks,
                // which lets one SqlTransaction cover writes made through all of them.
                var connection = employeeAdapter.Connection;

                try
                {
                    connection.Open();

                }
                catch (System.Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex);
                    // If the connection cannot be opened, the method returns before any device
                    // operation begins and before the try/finally, so nothing is reported to
                    // Progress.
                    return Result.Object4Usage;
                }

                var employeeDeviceAdapter = new DeviceEmployeeTableAdapter();
                var identificationAdapter = new IdentificationInfoTableAdapter();
                var employeeGroupAdapter = new EmployeeGroupTableAdapter();
                var deviceAdapter = new DeviceTableAdapter();
                var deviceAdminAdapter = new DeviceAdminTableAdapter();

                // Category descriptions of the plug-in for this device profile; each
                // identification record is matched to the first category whose IdentificationTypes
                // contain its type.
                var catAttrs = alh.alf.prvPlugInAttributes[deviceProfile.PlugInKey];

                // Collects employees whose code was already in the database when the device tried
                // to add them; it is reset here so each run starts with an empty list.
                alh.e.ConflictedEmployeeInfos = new List<EmployeeInfo>();

                // Employee codes reported by the device that have no matching database row; they
                // are fetched in full and inserted by callBack.
                var addemployees = new List<long>();
                // Maps an employee code to its stored row when the device copy is newer; the
                // update callback edits that row's fields and looks it up by the code the device
                // returns.
                var Updateemployees = new Dictionary<long, ServiceDataSet.EmployeeRow>();

                // Handles one full employee record fetched for the add list. It returns false if
                // the connection cannot be reopened or if cancellation has been requested, and
                // true otherwise. Its return value is handed back to GetEmployees.
                Func<Employee, bool> callBack = (deviceEmp) =>
                {
                    SqlTransaction transaction = null;
                    // The connection may have closed between records, so it is reopened here; if
                    // reopening fails, this record is skipped without touching the progress
                    // counter.
                    if (connection.State != ConnectionState.Open)
                    {
                        try
                        {
                            connection.Open();
                        }
                        catch (Exception ex)
                        {
                            Program.Logger.AddLog("Connot open connection", ex);
                            return false;
                        }
                    }
                    // Each record gets its own transaction, so a failure rolls back only that
                    // employee's rows and leaves earlier commits in place.
                    transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);

                    // The employee adapter already owns the shared connection, so only its
                    // transaction is set here. The other adapters receive both the connection and
                    // the transaction, because a command cannot run on the connection while a
                    // transaction is pending unless it is enlisted.
                    employeeAdapter.Transaction = transaction;
                    employeeGroupAdapter.Connection = connection;

                    employeeGroupAdapter.Transaction = transaction;
                    employeeDeviceAdapter.Connection = connection;

                    employeeDeviceAdapter.Transaction = transaction;
                    identificationAdapter.Connection = connection;
                    identificationAdapter.Transaction = transaction;
                    deviceAdminAdapter.Connection = connection;
                    deviceAdminAdapter.Transaction = transaction;

                    deviceAdapter.Connection = connection;
                    deviceAdapter.Transaction = transaction;

                    try
                    {
                        // The stored procedure result is read as an employee ID. A non-zero value
                        // is used as the ID of an employee that already existed, and zero means a
                        // new row was inserted. Extra device data is serialized only when present,
                        // so a null list is passed as null.
                        var exist = Convert.ToInt32(employeeAdapter.InsertEmployeeFirstCheckIsExist(deviceEmp.EmployeeCode, deviceEmp.FullName, deviceEmp.ImageData,
                          true, (int)deviceEmp.IdentificationType,
                          deviceEmp.EmployeeMessage, deviceEmp.Inclusive,
                          deviceEmp.EmployeeExtraDatas == null ? null : Helper.ToSerializer(deviceEmp.EmployeeExtraDatas
                                   .Select(n => new ClientSocket.EmployeeExtraData()
                                   {
                                       DeviceTypeKey = n.DeviceTypeKey,
                                       UniqueName = n.UniqueName,
                                       Value = n.Value
                                   })
                                  .ToList())));
                        bool isExist = true;
                        // For a fresh insert, the new ID is read back by employee code. If that
                        // lookup returns null, exist stays 0 and later writes use 0 as the
                        // employee ID.
                        if (Convert.ToInt32(exist) == 0)
                        {
                            isExist = false;
                            var employeeID = (int?)employeeAdapter.GetEmployeeIDByCode(deviceEmp.EmployeeCode);
                            if (employeeID.HasValue)
                            {
                                exist = employeeID.Value;
                            }
                        }
                        // Links the employee to the group assigned to this device, but only when
                        // that group is positive; the insert is skipped if the membership already
                        // exists.
                        var group = deviceAdapter.GetDeviceGroup(alh.e.DeviceID);
                        if (group.HasValue && group > 0)
                        {
                            employeeGroupAdapter.InsertGroupEmployeeCheckIsNotExist(Convert.ToInt32(exist), (int)group);
                        }

                        Program.Logger.AddLog($"Insert IdentificationInfo PartOne is Null {(deviceEmp.IdentificationInfos != null)} -- {deviceEmp.IdentificationInfos?.Count}");
                        if (deviceEmp.IdentificationInfos != null)
                            foreach (var iden in deviceEmp.IdentificationInfos)
                            {
                                CategoryDevice catAtrr = null;
                                {
                                    // First throws when no category lists this identification
                                    // type; the outer catch then rolls back the whole employee and
                                    // marks the run incomplete.
                                    catAtrr = catAttrs.First(n => n.IdentificationTypes.Any(m => m == iden.IdentificationType));
                                }

                                Program.Logger.AddLog(
                                    $"Insert IdentificationInfo PartTwo {catAtrr.ID} {(catAtrr.Description)} {(iden.IdentificationType)}");
                                // A password replaces any stored password of that type and is
                                // saved under category 0. Other types are appended under their
                                // category, with no delete beforehand.
                                if (iden.IdentificationType == DeviceIdentificationType.Password)
                                {
                                    identificationAdapter.DeleteEmployeeIdentification(exist, (byte)iden.IdentificationType);
                                    identificationAdapter.InsertIdentificationInfo(0, exist, iden.IdentificationData, (byte)iden.IdentificationType);
                                }
                                else
                                {
                                    Program.Logger.AddLog(
                                        $"Insert IdentificationInfo {(deviceEmp.EmployeeCode)} " +
                                        $"- {catAtrr.ID}- {iden.IdentificationType})");

                                    identificationAdapter.InsertIdentificationInfo(catAtrr.ID, exist, iden.IdentificationData, (byte)iden.IdentificationType);

                                    // The search engine is chosen by both identification type and
                                    // category. If none matches, the identification data is only
                                    // saved in the database.
                                    var searchEngine = alh.alf.prvSearchEnginePlugIn.FirstOrDefault(n => n.SupportedIdentificationType == iden.IdentificationType
                                                                                                  && n.SupportedCategoryID == catAtrr.ID);
                                    if (searchEngine != null)
                                    {
                                        bool isSuccess = true;
                                        // A search-engine error does not roll back the database
                                        // rows; it is logged, and the record still commits.
                                        try
                                        {
                                            searchEngine.AddIdentificationInfo(iden.IdentificationData, Convert.ToInt32(exist));
                                        }
                                        catch (Exception ex)
                                        {
                                            Program.Logger.AddLog("SearchEngine Can not AddIdentificationInfo To " + searchEngine?.PlugInKey, ex);
                                            isSuccess = false;
                                        }
                                        if (!isSuccess)
                                        {
                                            try
                                            {
                                                // After a failed add, Find is used only to log which
                                                // employee already holds the same identification
                                                // data. Any error from Find is swallowed so it
                                                // cannot affect the transaction.
                                                var duplicateID = searchEngine.Find(iden.IdentificationData);
                                                if (duplicateID != null)
                                                {
                                                    Program.Logger.AddLog($"SearchEngine Can not AddIdentificationInfo To {searchEngine?.PlugInKey} Duplicate Error employee ID  {duplicateID} = {exist}", LoggingLevel.Warning);

                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                    }

                                }


                            }


                        // Links the employee to this device with the flag set to false; unlike the
                        // group insert, this is not guarded against an existing link.
                        employeeDeviceAdapter.Insert(alh.e.DeviceID, Convert.ToInt32(exist), false);

                        // The admin row is written only for employees the device marks as admin,
                        // and only on the add path.
                        if (deviceEmp.IsAdmin)
                        {
                            deviceAdminAdapter.Insert(alh.e.DeviceID, Convert.ToInt32(exist));

                        }
                        // An employee that already existed when the device asked to add it is
                        // recorded in the conflict list with its database ID, code and name.
                        if (isExist)
                        {
                            alh.e.ConflictedEmployeeInfos.Add(new EmployeeInfo()
                            {
                                Code = deviceEmp.EmployeeCode,
                                FullName = deviceEmp.FullName,
                                ID = Convert.ToInt32(exist),
                            });
                        }

                        Program.Logger.AddLog("Insert IdentificationInfo Commit");

                        // The commit comes after every write for this employee, so the employee
                        // row, group, identifications, device link and admin row succeed or fail
                        // together.
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        // A failure rolls back this employee and flags the run, but the callback
                        // still returns true, so the remaining records are processed.
                        isOperationCompleted = false;
                        transaction.Rollback();
                        Program.Logger.AddLog($"RetrieveEmployee AddEmployee EmployeeCode:{deviceEmp.EmployeeCode}", ex);
                    }
                    // The counter is advanced once per record whether it committed or rolled back.
                    // For example, with 5 records where 1 fails, the counter still reaches 5.
                    percent.AtomicAddConter(1);

                    // Cancellation is checked after the record is finished, so a record in
                    // progress is never left half written.
                    if (percent.CancelTask != null && percent.CancelTask.Value)
                    {
                        return false;
                    }
                    return true;
                };
                try
                {

                    // A true result from the access check means the user may not use this device.
                    // The run ends with UserDeviceDenied before the device operation starts.
                    if (alh.alf.CheckUserDeviceAccess(userID, hasNullAccess, alh.e.DeviceID, deviceAdapter))
                    {
                        return runResult = Result.UserDeviceDenied;
                    }

                    // Any non-success code from BeginOperation is cast to Result and returned
                    // unchanged.
                    var opresult = (Result)deviceProfile.Device.BeginOperation();
                    if (opresult != Result.Success)
                    {
                        Program.Logger.AddLog($"RetrieveEmployee BeginOperation ErrorCode: {opresult}", LoggingLevel.Error);
                        return runResult = opresult;
                    }

                    percent.Counter = 0;

                    // Classifies each summary without fetching full data. A code with no database
                    // row goes to the add list. A code whose stored UpdatedTime is older than the
                    // device's goes to the update map. isContinue is passed as false.
                    var result = deviceProfile.Device.GetEmployeeSummaryInformations((deviceEmp) =>
                    {
                        var Employee = employeeAdapter.GetDataByIdentification(deviceEmp.EmployeeCode);
                        if (Employee.Count > 0)
                        {
                           
                            // When either timestamp is null, an existing employee is neither added
                            // nor updated and is left as stored.
                            if (Employee[0].UpdatedTime != null && deviceEmp.UpdatedTime != null)
                            {
                                // The stored row wins on equal times. For example, stored 10:00
                                // against device 10:00 is skipped, while stored 09:00 against
                                // device 10:00 is queued for update.
                                if (Employee[0].UpdatedTime >= deviceEmp.UpdatedTime)
                                {
                                    return;
                                }
                                else 
                                {
                                    // Dictionary.Add throws if the same employee code is reported
                                    // twice.
                                    Updateemployees.Add(deviceEmp.EmployeeCode, Employee[0]);
                                }
                            }

                        }
                        else
                        {
                            addemployees.Add(deviceEmp.EmployeeCode);
                        }

                    }, isContinue: false);

                    if (result != Result.Success)
                    {
                        Program.Logger.AddLog($"RetrieveEmployee GetEmployeeSummaryInformations2 ErrorCode:{result}", LoggingLevel.Error);
                        deviceProfile.Device.EndOperation();
                        return runResult = result;
                    }

                    // Progress covers both passes. For example, 3 new employees and 2 newer ones
                    // give MaxCount 5, and each callback adds 1.
                    percent.MaxCount = addemployees.Count + Updateemployees.Count;
                    if (addemployees.Count > 0)
                    {

                        // The add pass runs before the update pass; a device error here returns at
                        // once and the update pass does not run.
                        result = deviceProfile.Device.GetEmployees(addemployees, callBack);

                        if (result != Result.Success)
                        {
                            Program.Logger.AddLog($"add employee RetrieveEmployee GetEmployees ErrorCode:{result}" + result, LoggingLevel.Error);
                            deviceProfile.Device.EndOperation();
                            return runResult = result;
                        }
                    }
                    if (Updateemployees.Count > 0)
                    {
                        // The update callback follows the same connection, transaction and
                        // counting rules as callBack. It differs in that it edits the stored row,
                        // optionally replaces the image, and writes no device link, admin row or
                        // conflict entry.
                        result = deviceProfile.Device.GetEmployees(Updateemployees.Keys.ToList(),
                          (deviceEmp) =>
                          {
                              SqlTransaction transaction = null;
                              if (connection.State != ConnectionState.Open)
                              {
                                  try
                                  {
                                      connection.Open();
                                  }
                                  catch (Exception ex)
                                  {
                                      Program.Logger.AddLog("Connot open connection", ex);
                                      return false;
                                  }
                              }
                              transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);

                              employeeAdapter.Transaction = transaction;
                              employeeGroupAdapter.Connection = connection;

                              employeeGroupAdapter.Transaction = transaction;
                              employeeDeviceAdapter.Connection = connection;

                              employeeDeviceAdapter.Transaction = transaction;
                              identificationAdapter.Connection = connection;
                              identificationAdapter.Transaction = transaction;
                              deviceAdminAdapter.Connection = connection;
                              deviceAdminAdapter.Transaction = transaction;

                              deviceAdapter.Connection = connection;
                              deviceAdapter.Transaction = transaction;

                              try
                              {
                                  // These assignments change only the in-memory row held in the
                                  // map; the database row is changed by the UpdateByIdentification
                                  // call below.
                                  Updateemployees[deviceEmp.EmployeeCode].FullName = deviceEmp.FullName;
                                  Updateemployees[deviceEmp.EmployeeCode].Message = deviceEmp.EmployeeMessage;
                                  Updateemployees[deviceEmp.EmployeeCode].Inclusive = deviceEmp.Inclusive;
                                  Updateemployees[deviceEmp.EmployeeCode].IdentificationTypeID = (int)deviceEmp.IdentificationType;

                                  ServiceDataSet.EmployeeRow rownew;

                                  // The image is replaced only when the device sends more than 7
                                  // bytes. The first 8 bytes are dropped first, so a 100-byte
                                  // payload is stored as 92 bytes. Shorter or null images use the
                                  // overload that leaves the stored image unchanged.
                                  if (deviceEmp.ImageData?.Length > 7)
                                  {
                                      Program.Logger.AddLog("image change" + deviceEmp.EmployeeCode, LoggingLevel.Info);
                                      deviceEmp.ImageData = deviceEmp.ImageData.SkipFirst(8);
                                      Program.Logger.AddLog($"before image {deviceEmp.ImageData.Length}", LoggingLevel.Info);

                                      rownew = employeeAdapter.UpdateByIdentification(deviceEmp.FullName, deviceEmp.ImageData,
   (int)deviceEmp.IdentificationType,
   deviceEmp.EmployeeMessage, deviceEmp.Inclusive,
   Helper.ToSerializer(deviceEmp.EmployeeExtraDatas?
            .Select(n => new ClientSocket.EmployeeExtraData()
            {
                DeviceTypeKey = n.DeviceTypeKey,
                UniqueName = n.UniqueName,
                Value = n.Value
            })
           .ToList()), deviceEmp.EmployeeCode);
                                  }
                                  else
                                  {
                                      // Here EmployeeExtraDatas may be null; through the
                                      // null-conditional, that passes null to ToSerializer.
                                      rownew = employeeAdapter.UpdateByIdentification1(deviceEmp.FullName,
                                          (int)deviceEmp.IdentificationType,
                                     deviceEmp.EmployeeMessage, deviceEmp.Inclusive,
                                     Helper.ToSerializer(deviceEmp.EmployeeExtraDatas?
                                              .Select(n => new ClientSocket.EmployeeExtraData()
                                              {
                                                  DeviceTypeKey = n.DeviceTypeKey,
                                                  UniqueName = n.UniqueName,
                                                  Value = n.Value
                                              })
                                             .ToList()), deviceEmp.EmployeeCode);
                                  }


                                  // The employee ID comes from the row returned by the update, not
                                  // from the cached row in the map.
                                  var group = deviceAdapter.GetDeviceGroup(alh.e.DeviceID);
                                  if (group.HasValue && group > 0)
                                  {
                                      employeeGroupAdapter.InsertGroupEmployeeCheckIsNotExist(rownew.EmployeeID, (int)group);
                                  }
                                  Program.Logger.AddLog($"Insert IdentificationInfo PartOne is Null {(deviceEmp.IdentificationInfos != null)} -- {deviceEmp.IdentificationInfos?.Count}");
                                  if (deviceEmp.IdentificationInfos != null)
                                      foreach (var iden in deviceEmp.IdentificationInfos)
                                      {

                                          CategoryDevice catAtrr = null;
                                          {
                                              catAtrr = catAttrs.First(n => n.IdentificationTypes.Any(m => m == iden.IdentificationType));
                                          }

                                          Program.Logger.AddLog(
                                              $"Insert IdentificationInfo PartTwo {catAtrr.ID} {(catAtrr.Description)} {(iden.IdentificationType)}");
                                          // A password replaces the stored password and is saved
                                          // under category 0. Other types are added under their
                                          // category, as in the add path.
                                          if (iden.IdentificationType == DeviceIdentificationType.Password)
                                          {
                                              identificationAdapter.DeleteEmployeeIdentification(rownew.EmployeeID, (byte)iden.IdentificationType);
                                              identificationAdapter.InsertIdentificationInfo(0, rownew.EmployeeID, iden.IdentificationData, (byte)iden.IdentificationType);

                                          }
                                          else
                                          {

                                              Program.Logger.AddLog(
                                                  $"Insert IdentificationInfo {(deviceEmp.EmployeeCode)}" +
                                                  $"- {catAtrr.ID}- {iden.IdentificationType})");

                                              identificationAdapter.InsertIdentificationInfo(catAtrr.ID, rownew.EmployeeID, iden.IdentificationData, (byte)iden.IdentificationType);

                                              // Search-engine failures are logged and do not roll
                                              // back the update, matching the add path.
                                              var searchEngine = alh.alf.prvSearchEnginePlugIn.FirstOrDefault(n => n.SupportedIdentificationType == iden.IdentificationType
                                                  && n.SupportedCategoryID == catAtrr.ID);
                                              if (searchEngine != null)
                                              {
                                                  bool isSuccess = true;
                                                  try
                                                  {
                                                      searchEngine.AddIdentificationInfo(iden.IdentificationData, rownew.EmployeeID);
                                                  }
                                                  catch (Exception ex)
                                                  {
                                                      Program.Logger.AddLog(
                                                          "SearchEngine Can not AddIdentificationInfo To " + searchEngine?.PlugInKey,
                                                          ex);
                                                      isSuccess = false;
                                                  }
                                                  if (!isSuccess)
                                                  {
                                                      try
                                                      {
                                                          // The lookup exists only to log the employee ID that
                                                          // already holds this identification data; errors
                                                          // from it are ignored.
                                                          var duplicateID = searchEngine.Find(iden.IdentificationData);
                                                          if (duplicateID != null)
                                                          {
                                                              Program.Logger.AddLog($"SearchEngine Can not AddIdentificationInfo To {searchEngine?.PlugInKey} Duplicate Error employee ID  {duplicateID} = {rownew.EmployeeID}");

                                                          }
                                                      }
                                                      catch (Exception)
                                                      {
                                                      }
                                                  }
                                              }
                                          }
                                      }

                                  Program.Logger.AddLog("Insert IdentificationInfo Commit");

                                  // Commits the updated employee, group membership and
                                  // identifications as one unit.
                                  transaction.Commit();

                              }
                              catch (Exception ex)
                              {
                                  // Rolls back only this employee and flags the run as incomplete;
                                  // processing continues with the next record.
                                  isOperationCompleted = false;
                                  transaction.Rollback();
                                  Program.Logger.AddLog($"RetrieveEmployee AddEmployee EmployeeCode:{deviceEmp.EmployeeCode}", ex);
                              }
                              // Counted whether the update committed or not, so the counter can
                              // reach MaxCount even when records failed.
                              percent.AtomicAddConter(1);

                              if (percent.CancelTask != null && percent.CancelTask.Value)
                              {
                                  return false;
                              }
                              return true;
                          });

                        if (result != Result.Success)
                        {
                            Program.Logger.AddLog($"add Update RetrieveEmployee GetEmployees ErrorCode:{result} " + result, LoggingLevel.Error);
                            deviceProfile.Device.EndOperation();
                            return runResult = result;
                        }
                    }
                    // A cancellation flag that stopped the device loop is cleared here, so the
                    // next run does not see it.
                    if (percent.CancelTask != null && percent.CancelTask.Value)
                    {
                        percent.CancelTask = false;
                    }

                    if (result != Result.Success)
                    {
                        Program.Logger.AddLog($"RetrieveEmployee GetEmployees ErrorCode:{result}", LoggingLevel.Error);
                        return runResult = result;
                    }
                }
                catch (Exception ex)
                {
                    // An unexpected exception ends the run with FailureInOperation, which the
                    // finally block reports as is.
                    deviceProfile.Device.EndOperation();

                    Program.Logger.AddLog("OnRetrieveEmployeeInfos", ex);
                    return runResult = Result.FailureInOperation;
                }
                finally
                {
                    // The finally block runs after every return inside the try, including early
                    // returns, so the device operation is ended and the outcome reported on those
                    // paths too.
                    deviceProfile.Device.EndOperation();
                    // Downgrades Success to SomeRecordsNotUpdated when any record rolled back. Any
                    // other result code is reported unchanged.
                    Progress.SetResult(userID, alh.e.MethodID.Value, alh.e.DeviceID,
                        runResult == Result.Success && !isOperationCompleted ? Result.SomeRecordsNotUpdated : runResult);
                    // Closes the connection shared by all adapters after both passes.
                    connection.Close();

                }
                // The return value mirrors what was sent to Progress on the normal path: Success
                // when every record committed, and SomeRecordsNotUpdated otherwise.
                if (isOperationCompleted)
                {
                    deviceProfile.Device.EndOperation();
                    return Result.Success;
                }
                else
                {
                    Program.Logger.AddLog("RetrieveEmployee Is In ompleted Operation", LoggingLevel.Error);
                    deviceProfile.Device.EndOperation();
                    return Result.SomeRecordsNotUpdated;
                }

            }
        }
    }
}
