/*
 * Brings one device's stored employees in line with the database: each row of the differences
 * query becomes a device delete, insert or update, and the device is sent these in batches of 100.
 * The matching database rows are written only after the device accepts a batch. When a batch
 * answers PartialResult, that step falls back to sending its entries one at a time, while any
 * other failure skips the later steps. Deletes, inserts and updates run in that order inside one
 * BeginOperation/EndOperation pair, and all four table adapters share a single connection that the
 * finally block closes. Device errors are then copied into the event arguments in the user's
 * culture.
 */
using Solmevel;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Progressing;
using Minolin.DeviceConsole.Service.PlugIn;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EmployeeExtraData = Minolin.DeviceConsole.Service.PlugIn.EmployeeExtraData;
using Result = Minolin.DeviceConsole.Service.PlugIn.Result;
using Employee = Minolin.DeviceConsole.Service.PlugIn.Employee;
using IdentificationInfo = Minolin.DeviceConsole.Service.PlugIn.IdentificationInfo;
using DeviceIdentificationType = Minolin.DeviceConsole.Service.PlugIn.DeviceIdentificationType;
using ConnectionState = System.Data.ConnectionState;
using Minolin.DeviceConsole.DbOperation;
using Action = Minolin.DeviceConsole.DbOperation.Action;

namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService:System.ServiceProcess.ServiceBase
    {
        /// <summary>
        /// Returns Successful when every step succeeded, including when each one-by-one retry after
        /// a PartialResult cleared. Otherwise it returns deviceAccessResult, which receives the
        /// last step's result when there were differences and keeps the caller's value when there
        /// were none.
        /// </summary>
        private ClientSocket.Result OnUpdateDevice(int userID, bool hasNullAccess, ClientSocketService.OnUpdateDeviceEventArgs e, DeviceProfile deviceProfile, ref ClientSocket.Result deviceAccessResult)
        {
            var deviceAdapter = new ServiceDataSetTableAdapters.DeviceEmployeeDifferencesTableAdapter();
            var identificationAdapter = new ServiceDataSetTableAdapters.IdentificationInfoTableAdapter();
            var deviceAdminAdapter = new ServiceDataSetTableAdapters.DeviceAdminTableAdapter();
            var deviceEmployeeAdapter = new ServiceDataSetTableAdapters.DeviceEmployeeTableAdapter();
            // Only the differences adapter's connection is used; the other three adapters are
            // pointed at it so that the delete transactions cover both the DeviceEmployee and
            // DeviceAdmin deletes.
            var connection = deviceAdapter.Connection;

            // The finally block marks this progress entry with a Successful result on every exit
            // path, including the early returns below.
            Progress percent = Progress.NewWork(userID, e.MethodID.Value, e.DeviceID, true);
            identificationAdapter.Connection = connection;
            deviceAdminAdapter.Connection = connection;
            deviceEmployeeAdapter.Connection = connection;
            // Holds the delete transaction while it is open so that the outer catch can roll it
            // back; each use resets it to null after a commit or rollback.
            SqlTransaction tr = null;
            // Set only once BeginOperation has succeeded, so the outer catch calls EndOperation
            // only on an operation that was started.
            bool operationOpen = false;

            // Stays true while every step either succeeded or recovered through its one-by-one
            // fallback. Once it is false, the later steps are skipped and deviceAccessResult is
            // returned instead of Successful.
            bool result2 = true;
            Result result = Result.Successful;
            
            try
            {
                // Category settings for the device's plug-in; the identification loops below use
                // each category's ID and its list of allowed identification types.
                List<CategoryDevice> catAttrs = prvPlugInAttributes[deviceProfile.PlugInKey];

                // A true result from CheckUserDeviceAccess ends the call with DeviceAccessDenied
                // before any device work is done.
                if (CheckUserDeviceAccess(userID, hasNullAccess, e.DeviceID))
                {
                    return ClientSocket.Result.DeviceAccessDenied;
                }
                // Each row pairs a device-side employee with a database-side one; a null on either
                // side decides whether the row becomes a delete, an insert or an update.
                var deviceEmployeeDifferenceData = deviceAdapter.GetData(e.DeviceID);

                // With no differences the device is never opened, but the audit log and error
                // collection below still run.
                if (deviceEmployeeDifferenceData.Count > 0)
                {
                    // A result other than Successful is returned unchanged. operationOpen is still
                    // false at that point, so nothing ends the operation.
                    var beginR = (ClientSocket.Result)deviceProfile.Device.BeginOperation();
                    if (beginR != ClientSocket.Result.Successful)
                    {
                        return beginR;
                    }
                    operationOpen = true;

                    // One progress unit per difference row; both the batch paths and the
                    // one-by-one paths below advance this counter.
                    percent.MaxCount = deviceEmployeeDifferenceData.Count;
                    percent.Counter = 0;

                    // Deletes carry the device employee code with row.DeviceEmployeeID, while
                    // inserts and updates carry the built Employee with row.DatabaseEmloyeeID; the
                    // int is the ID passed to the table adapters.
                    List<Tuple<long, int>> deleteList = new List<Tuple<long, int>>();
                    List<Tuple<Employee, int>> updateList = new List<Tuple<Employee, int>>();
                    List<Tuple<Employee, int>> insertList = new List<Tuple<Employee, int>>();

                    foreach (ServiceDataSet.DeviceEmployeeDifferencesRow row in deviceEmployeeDifferenceData)
                    {
                        // With no database employee, the code exists only on the device, so it is
                        // queued for deletion.
                        if (row.IsDatabaseEmployeeNull())
                        {
                            Program.Logger.AddLog(string.Format("delete User EmployeeCode:{0} deviceID:{1} by UserID={2}", row.DeviceEmployee,
                                    e.DeviceID, userID), LoggingLevel.Normal);
                            deleteList.Add(new Tuple<long, int>(row.DeviceEmployee, row.DeviceEmployeeID));
                        }
                        else
                        {
                            // IdentificationInfos starts empty and is filled when the entry's
                            // batch is processed. A null identification type defaults to
                            // BracePersonalIdentification, and ExtraInfo is deserialized and
                            // copied into the plug-in's EmployeeExtraData type.
                            Employee newItem = new Employee
                            {
                                EmployeeCode = row.DatabaseEmployee,
                                FullName = row.IsFullNameNull() ? null : row.FullName,
                                IsAdmin = deviceAdminAdapter.IsDeviceAdmin(e.DeviceID, row.DatabaseEmloyeeID).Value,
                                ImageData = row.IsPictureNull() ? null : row.Picture,
                                Inclusive = row.Inclusive,
                                EmployeeMessage = row.IsPersonalMessageNull() ? null : row.PersonalMessage,
                                IdentificationInfos = new List<IdentificationInfo>(),
                                IdentificationType = row.IsIdentificationTypeNull() ? IdentificationMode.BracePersonalIdentification : (IdentificationMode)row.IdentificationType,
                                EmployeeExtraDatas = row.IsExtraInfoNull() ? null :
                                Helper.ToDeserialize<List<ClientSocket.EmployeeExtraData>>(row.ExtraInfo)?.Select(n => new EmployeeExtraData { DeviceTypeKey = n.DeviceTypeKey, UniqueName = n.UniqueName, Value = n.Value }).ToList()
                            };

                            // A row with no device employee is new to the device and is queued as
                            // an insert; otherwise the device already holds the employee and it is
                            // updated.
                            if (row.IsDeviceEmployeeNull())
                            {
                                insertList.Add(new Tuple<Employee, int>(newItem, row.DatabaseEmloyeeID));
                            }
                            else
                            {
                                updateList.Add(new Tuple<Employee, int>(newItem, row.DatabaseEmloyeeID));
                            }
                        }


                        // A cancel request stops the classification, so only the rows seen so far
                        // reach the steps below.
                        if (percent.CancelTask != null && percent.CancelTask.Value)
                            break;
                    }




                    // perform hands the list to s in chunks of 100 and stops at the first chunk
                    // whose result is not Successful, returning that result. Example: 250 entries
                    // give lists = 2 and reminder = 50, so lists becomes 3 and s sees entries
                    // 0-99, 100-199 and 200-249. An empty list never calls s and yields
                    // Successful, as does a cancel request between chunks.
                    Func<IList, Func<IList, Result>, Result> perform = new Func<IList, Func<IList, Result>, Result>((IList n, Func<IList, Result> s) =>
                    {
                        int lists = n.Count / 100;
                        int reminder = n.Count % 100;
                        int exceptionCount = 0;
                        if (reminder != 0)
                        {
                            lists++;
                        }
                        for (int i = 0; i < lists; i++)
                        {

                            // Only the last chunk is short, and only when the count is not a
                            // multiple of 100; every other chunk takes a full 100.
                            if (reminder != 0 && i == lists - 1)
                            {
                                exceptionCount = reminder;
                            }
                            else
                            {
                                exceptionCount = 100;
                            }
                            List<object> tyu = new List<object>();
                            int customStartIndex = i * 100;
                            for (int j = 0; j < exceptionCount; j++)
                            {
                                tyu.Add(n[customStartIndex + j]);
                            }
                            // Because perform stops at the first failure, the chunks that
                            // succeeded always form a prefix of the list, and the insert fallback
                            // relies on this.
                            Result? resulter = s?.Invoke(tyu);
                            if (resulter != Result.Successful)
                                return resulter.Value;

                            if (percent.CancelTask != null && percent.CancelTask.Value)
                                break;
                        }
                        return Result.Successful;
                    });

                    // progress adds n to the shared counter and returns false once a cancel
                    // request is set, which lets the one-by-one loops break.
                    Func<int, bool> progress = new Func<int, bool>((n) =>
                    {
                        percent.AtomicAddConter(n);
                        if (percent.CancelTask != null && percent.CancelTask.Value)
                            return false;
                        return true;
                    });
                    // With an empty deleteList, result stays Successful and the delete step is
                    // skipped.
                    result = Result.Successful;
                    if (deleteList.Count > 0)
                    {
                        result = perform(deleteList, n =>
                        {
                            var successDeleteTemp = n.Cast<Tuple<long, int>>().ToList();
                            // The device deletes by employee code. Only when it reports Successful
                            // are the matching DeviceEmployee and DeviceAdmin rows removed, so a
                            // device failure leaves the database rows in place.
                            var deleteResult = deviceProfile.Device.DeleteEmployee(successDeleteTemp.Select(n2 => n2.Item1).ToList());
                            if (deleteResult == Result.Successful)
                            {
                                tr = null;
                                try
                                {
                                    // The connection stays open after an earlier chunk's
                                    // transaction, so it is opened only when it is not already
                                    // open.
                                    if (!(connection.State == ConnectionState.Open))
                                    {
                                        connection.Open();
                                    }
                                    // Both adapters join one transaction, so the two deletes for
                                    // each entry commit or roll back together.
                                    tr = connection.BeginTransaction();
                                    deviceAdminAdapter.Transaction = tr;
                                    deviceEmployeeAdapter.Transaction = tr;
                                    foreach (var item in successDeleteTemp)
                                    {
                                        deviceEmployeeAdapter.DeleteDeviceEmployee(e.DeviceID, item.Item2);
                                        deviceAdminAdapter.DeleteEmployeeDevice(e.DeviceID, item.Item2);
                                    }
                                    tr.Commit();
                                    tr = null;
                                }
                                catch (Exception ex)
                                {
                                    // A database failure rolls back this chunk and returns
                                    // ServerSqlCommand. perform passes that up, so the delete step
                                    // ends and result2 is set to false below.
                                    Program.Logger.AddLog("OnUpdateDevice  Act deleteList", ex);
                                    if (tr != null)
                                    {
                                        tr.Rollback();
                                        tr = null;
                                    }
                                    return Result.ServerSqlCommand;
                                }




                                // Progress counts only the chunks that both the device and the
                                // database accepted.
                                progress(successDeleteTemp.Count);
                            }
                            return deleteResult;
                        });
                    }
                    if (result != Result.Successful)
                    {
                        // On PartialResult, every queued entry is deleted one at a time, starting
                        // again from the first entry. The loop stops at the first device failure
                        // and sets result2 to false.
                        if (result == Result.PartialResult)
                        {
                            List<int> successDeleteDB = new List<int>();

                            foreach (var item in deleteList)
                            {
                                result = deviceProfile.Device.DeleteEmployee(item.Item1);
                                if (result == Result.Successful)
                                {
                                    successDeleteDB.Add(item.Item2);

                                    // A cancel request stops the loop, but the deletions already
                                    // made still reach the database step below.
                                    if (!progress(1))
                                        break;
                                }
                                else
                                {
                                    result2 = false;
                                    break;
                                }


                            }
                            // A failure in this database step is only logged and rolled back; it
                            // changes neither result nor result2.
                            tr = null;
                            try
                            {
                                if (!(connection.State == ConnectionState.Open))
                                {
                                    connection.Open();
                                }
                                tr = connection.BeginTransaction();
                                deviceAdminAdapter.Transaction = tr;
                                deviceEmployeeAdapter.Transaction = tr;
                                foreach (var item2 in successDeleteDB)
                                {
                                    deviceEmployeeAdapter.DeleteDeviceEmployee(e.DeviceID, item2);
                                    deviceAdminAdapter.DeleteEmployeeDevice(e.DeviceID, item2);
                                }
                                tr.Commit();
                                tr = null;
                            }
                            catch (Exception ex)
                            {
                                Program.Logger.AddLog("OnUpdateDevice  Act deleteList", ex, LoggingLevel.Important);
                                if (tr != null)
                                {
                                    tr.Rollback();
                                    tr = null;
                                }
                            }

                        }
                        else
                        {
                            // Any failure other than PartialResult skips both inserts and updates.
                            result2 = false;
                        }
                    }



                    if (result2)
                    {
                        // insertLoaded counts entries whose batch had its identifications loaded,
                        // and insertDone counts entries in batches the device accepted. Example:
                        // with 250 inserts where the second batch answers PartialResult,
                        // insertDone = 100 and insertLoaded = 200.
                        int insertLoaded = 0;
                        int insertDone = 0;
                        result = perform(insertList, n =>
                        {
                            var insertDQ = n.Cast<Tuple<Employee, int>>().ToList();
                            insertLoaded += insertDQ.Count;


                            List<Employee> insertListTemp = new List<Employee>();
                            foreach (var item in insertDQ)
                            {
                                // For each category of the plug-in, the employee's stored
                                // identifications for that category are fetched, and only those
                                // whose type the category lists are kept.
                                foreach (CategoryDevice catAtrr in catAttrs)
                                {
                                    item.Item1.IdentificationInfos.AddRange(identificationAdapter.GetEmployeeIdentificationByPass(item.Item2, catAtrr.ID)
                                    .Select(n3 => new IdentificationInfo { IdentificationData = n3.Data, IdentificationType = (DeviceIdentificationType)n3.IdentificationInfoTypeID })
                                    .Where(s => catAtrr.IdentificationTypes.Any(t => t == s.IdentificationType)).ToList());
                                }

                                // The identification mode is recomputed from the employee's stored
                                // mode and the identification types just collected.
                                item.Item1.IdentificationType = GetIdentificationMode(item.Item1.IdentificationType, item.Item1.IdentificationInfos.Select(n2 => n2.IdentificationType).ToArray());

                                // Employees with no usable identification are left out of the
                                // device call.
                                if (item.Item1.IdentificationInfos.Count > 0)
                                {
                                    insertListTemp.Add(item.Item1);
                                }
                            }
                            // The batch call passes false as the first argument of SetEmployee;
                            // the one-by-one fallback and the update step pass true.
                            var insertResult = deviceProfile.Device.SetEmployee(false, insertListTemp);
                            if (insertResult == Result.Successful)
                            {
                                // On success, every entry of the batch gets a DeviceEmployee row,
                                // including entries left out of insertListTemp for lack of
                                // identifications.
                                foreach (var item in insertDQ)
                                {
                                    deviceEmployeeAdapter.Insert(e.DeviceID, item.Item2, false);
                                }

                                insertDone += insertDQ.Count;
                                progress(insertDQ.Count);
                            }

                            return insertResult;
                        });

                        if (result != Result.Successful)
                        {
                            if (result == Result.PartialResult)
                            {
                                // customCount walks insertList in order. Entries below insertDone
                                // are skipped because their batch succeeded, and entries from
                                // insertLoaded on have their identifications loaded here. In the
                                // example, entries 0-99 are skipped, 100-199 reuse the
                                // identifications already loaded, and 200-249 load theirs now.
                                int customCount = 0;
                                foreach (var item in insertList)
                                {
                                    if (customCount < insertDone)
                                    {
                                        customCount++;
                                        continue;
                                    }
                                    // Entries in the batches already attempted got their
                                    // identifications there. Only the later entries are
                                    // filled in here, so that no identification is added twice.
                                    if (customCount >= insertLoaded)
                                    {

                                        foreach (CategoryDevice catAtrr in catAttrs)
                                        {
                                            item.Item1.IdentificationInfos.AddRange(identificationAdapter.GetEmployeeIdentificationByPass(item.Item2, catAtrr.ID)
                                            .Select(n2 => new IdentificationInfo { IdentificationData = n2.Data, IdentificationType = (DeviceIdentificationType)n2.IdentificationInfoTypeID })
                                            .Where(s => catAtrr.IdentificationTypes.Any(t => t == s.IdentificationType)).ToList());
                                        }

                                        item.Item1.IdentificationType = GetIdentificationMode(item.Item1.IdentificationType, item.Item1.IdentificationInfos.Select(n => n.IdentificationType).ToArray());

                                    }

                                    customCount++;

                                    if (item.Item1.IdentificationInfos.Count > 0)
                                    {


                                        // Each remaining entry that has identifications is sent on
                                        // its own; a success adds its DeviceEmployee row.
                                        result = deviceProfile.Device.SetEmployee(true, item.Item1);
                                        if (result == Result.Successful)
                                        {
                                            deviceEmployeeAdapter.Insert(e.DeviceID, item.Item2, false);

                                            if (!progress(1))
                                                break;
                                        }
                                        else
                                        {
                                            // A failed entry sets result2 to false, but the loop
                                            // continues with the next entry unless a cancel is
                                            // requested. result keeps the outcome of the last
                                            // call.
                                            if (!progress(1))
                                                break;

                                            result2 = false;
                                        }
                                    }
                                    else
                                    {
                                        // Entries without identifications only advance progress
                                        // here and get no DeviceEmployee row, unlike in the batch
                                        // path.
                                        progress(1);
                                    }

                                }
                            }
                            else
                            {
                                // A non-partial insert failure skips the update step.
                                result2 = false;
                            }
                        }
                    }

                    if (result2)
                    {
                        // updateLoaded counts the entries in the attempted batches, whose
                        // identifications are already loaded; the fallback does not load them
                        // again.
                        int updateLoaded = 0;
                        result = perform(updateList, n =>
                        {
                            var updateListDQ = n.Cast<Tuple<Employee, int>>().ToList();
                            updateLoaded += updateListDQ.Count;
                            List<Employee> updateListTemp = new List<Employee>();

                            foreach (var item in updateListDQ)
                            {
                                foreach (CategoryDevice catAtrr in catAttrs)
                                {
                                    item.Item1.IdentificationInfos.AddRange(identificationAdapter.GetEmployeeIdentificationByPass(item.Item2, catAtrr.ID)
                                    .Select(n2 => new IdentificationInfo { IdentificationData = n2.Data, IdentificationType = (DeviceIdentificationType)n2.IdentificationInfoTypeID })
                                    .Where(s => catAtrr.IdentificationTypes.Any(t => t == s.IdentificationType)).ToList());
                                }

                                item.Item1.IdentificationType = GetIdentificationMode(item.Item1.IdentificationType, item.Item1.IdentificationInfos.Select(n2 => n2.IdentificationType).ToArray());

                                if (item.Item1.IdentificationInfos.Count > 0)
                                {
                                    updateListTemp.Add(item.Item1);
                                }

                            }


                            var setResult = deviceProfile.Device.SetEmployee(true, updateListTemp);
                            if (setResult == Result.Successful)
                            {
                                // UpdateDeviceEmployeeIsChange is called with false for every
                                // entry of the batch, including those not sent for lack of
                                // identifications.
                                foreach (var item in updateListDQ)
                                {
                                    deviceEmployeeAdapter.UpdateDeviceEmployeeIsChange(false, e.DeviceID, item.Item2);
                                }

                                progress(updateListDQ.Count);
                            }

                            return setResult;
                        });

                        if (result != Result.Successful)
                        {
                            if (result == Result.PartialResult)
                            {
                                int customCount = 0;
                                // The update fallback starts from the first entry, so entries from
                                // batches that succeeded are also sent again one at a time.
                                foreach (var item in updateList)
                                {
                                    // As with inserts, only entries past the batches already
                                    // attempted still need their identifications loaded.
                                    if (customCount >= updateLoaded)
                                    {
                                        foreach (CategoryDevice catAtrr in catAttrs)
                                        {
                                            item.Item1.IdentificationInfos.AddRange(identificationAdapter.GetEmployeeIdentificationByPass(item.Item2, catAtrr.ID)
                                            .Select(n => new IdentificationInfo { IdentificationData = n.Data, IdentificationType = (DeviceIdentificationType)n.IdentificationInfoTypeID })
                                            .Where(s => catAtrr.IdentificationTypes.Any(t => t == s.IdentificationType)).ToList());
                                        }

                                        item.Item1.IdentificationType = GetIdentificationMode(item.Item1.IdentificationType, item.Item1.IdentificationInfos.Select(n => n.IdentificationType).ToArray());
                                    }

                                    customCount++;
                                    if (item.Item1.IdentificationInfos.Count > 0)
                                    {


                                        result = deviceProfile.Device.SetEmployee(true, item.Item1);
                                        if (result == Result.Successful)
                                        {
                                            deviceEmployeeAdapter.UpdateDeviceEmployeeIsChange(false, e.DeviceID, item.Item2);

                                            if (!progress(1))
                                                break;
                                        }
                                        else
                                        {
                                            if (!progress(1))
                                                break;

                                            // As with inserts, a failed entry sets result2 to
                                            // false and the loop moves on to the next entry.
                                            result2 = false;
                                        }
                                    }
                                    else
                                    {
                                        if (!progress(1))
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                result2 = false;
                            }
                        }
                    }





                    // A pending cancel request is reset to false once all three steps have
                    // stopped.
                    if (percent.CancelTask != null && percent.CancelTask.Value)
                    {
                        percent.CancelTask = false;
                    }

                    deviceProfile.Device.EndOperation();
                    // Clearing operationOpen keeps the outer catch from ending the operation a
                    // second time.
                    operationOpen = false;
                    // After a fallback, result holds the outcome of the final single-entry call,
                    // not of the batch.
                    deviceAccessResult = (ClientSocket.Result)result;

                }

                // The audit entry is written whether or not there were differences; when there
                // were none, it records the caller's deviceAccessResult.
                AddLog(userID, Entity.Device, Action.UpdateDevice, prvClientSocketService.OperationContext, null, string.Format("Device Name={0} Result:{1}", deviceProfile.DeviceName, deviceAccessResult));


                string culture = null;
                Program.Logger.AddLog("OnUpdateDevice User Culture check", LoggingLevel.Logical);
                // Without a stored culture for the user, culture stays null and is passed as null
                // to GetError and ToString.
                if (prvUserCulture.ContainsKey(userID))
                {
                    culture = prvUserCulture[userID];
                }

                var errors = deviceProfile.Device.GetError(culture);
                // A device error with no employee code is reported with code 0 through
                // GetValueOrDefault.
                e.Errors = errors.Select(n => new UpdateEmployeeDevice { EmployeeCode = n.EmployeeCode.GetValueOrDefault(), MessageResult = n.ToString(culture) }).ToList();
                // The errors are copied into e.Errors before CleanError is called.
                deviceProfile.Device.CleanError();
                if (result2)
                    return ClientSocket.Result.Successful;
                else
                    return deviceAccessResult;
            }
            catch (Exception ex)
            {
                // tr holds a transaction only while it is open; a committed or rolled-back one
                // is set to null, so Rollback runs only on an open transaction.
                if (tr != null)
                {
                    tr.Rollback();
                }

                Program.Logger.AddLog("OnUpdateDevice", ex);
                // EndOperation runs only if BeginOperation succeeded and the normal path has not
                // already ended the operation.
                if (operationOpen)
                {
                    deviceProfile.Device.EndOperation();
                }
                // Any unexpected exception, whether from the device or the database, is reported
                // to the client as ServerSqlCommand.
                return ClientSocket.Result.ServerSqlCommand;

            }
            finally
            {
                // Runs on every exit, including access denial and a failed BeginOperation, so the
                // progress entry is always given a Successful result and the shared connection is
                // closed.
                Progress.SetResult(userID, e.MethodID.Value, e.DeviceID, ClientSocket.Result.Successful);
                connection.Close();
            }
        }

    }
}
