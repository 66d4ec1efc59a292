using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;

using Solmevel;
using Solmevel.ProgramHelper;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.Progressing;
using Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters;
using Minolin.DeviceConsole.ClientSocket;
using Result = Minolin.DeviceConsole.ClientSocket.Result;

namespace Minolin.DeviceConsole.Service
{
public partial class MinolinDeviceConsoleService : ServiceBase
{
    /// <summary>
    /// OverwriteDevice.
    /// </summary>
    /// <param name="userID">The user identifier.</param>
    /// <param name="hasNullAccess">The has null access.</param>
    /// <param name="e">The <see cref="Minolin.DeviceConsole.ClientSocket.ClientSocketService.OverwriteDeviceEventArgs"/> instance containing the event data.</param>
    /// <returns>Minolin.DeviceConsole.ClientSocket.Result.</returns>
    public Result OnOverwriteDevice(int userID, bool hasNullAccess, ClientSocketService.OverwriteDeviceEventArgs e)
    {
        var deviceProfile = prvPlugIns[e.DeviceID];
        var callback = new Func<Result>(() =>
        {
            // The progress work is created before the connection opens, so it exists even when the
            // method returns ConnectionFailed.
            var percent = Progress.NewWork(userID, e.MethodID.Value, e.DeviceID, true);
            using (var dt = new DeviceEmployeeExtraTableAdapter())
            {                             
                var conn = dt.Connection;
               
                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
                    return Result.ConnectionFailed;
                }
                try
                {                 

                    PlugIn.Result result;
                    var catAttrs = prvPlugInAttributes[deviceProfile.PlugInKey];
                    var identificationAdapter = new IdentificationInfoTableAdapter();
                    var deviceAdminAdapter = new DeviceAdminTableAdapter();
                    var deviceEmployeeAdapter = new DeviceEmployeeTableAdapter();
                    identificationAdapter.Connection = conn;
                    deviceAdminAdapter.Connection= conn;
                    deviceEmployeeAdapter.Connection = conn;
                    // The access check runs after the connection is opened. A true result ends the
                    // work with DeviceAccess.
                    if (CheckUserDeviceAccess(userID, hasNullAccess, e.DeviceID) == true)
                    {
                        return Result.DeviceAccess;
                    }

                    List<Tuple<Employee, int>> emps = new List<Tuple<Employee, int>>();
                    foreach (var catAtrr in catAttrs)
                    {
                        foreach (DeviceIdentificationType idType in catAtrr.IdentificationTypes)
                        {
                            var temps = dt.GetCurrentDeviceEmployees(e.DeviceID, catAtrr.ID, (byte)idType);

                            foreach (var temp in temps)
                            {
                                var emp = new Employee
                                {                                  
                                    EmployeeCode = temp.Code,
                                    FullName = temp.IsFullNameNull() ? null : temp.FullName,
                                    IsAdmin = deviceAdminAdapter.IsDeviceAdmin(e.DeviceID, temp.ID).Value,
                                    ImageData = temp.IsPictureNull() ? null : temp.Picture as byte[],
                                    IdentificationType = (IdentificationMode)temp.IdentificationType,
                                    IdentificationInfos = new List<IdentificationInfo>()

                                };
                                emps.Add(new Tuple<Employee, int>(emp, temp.ID));
                            }
                        }
                    }
                    // Keeps only the first tuple per EmployeeCode, so the order of categories and
                    // identification types above decides which row and ID wins when one code is
                    // returned several times.
                    emps = emps.GroupBy(n => n.Item1.EmployeeCode).Select(n => n.First()).ToList();

                    bool hasAllSetted = true;

                    var operationResult = (Result)deviceProfile.Device.BeginOperation();
                    if (operationResult != Result.Success)
                    {
                        return operationResult;
                    }
                    // Passing null clears every employee on the device. The device-employee rows
                    // are then deleted, so the device and the table both start empty before the
                    // refill.
                    operationResult = (Result)deviceProfile.Device.DeleteEmployee(null);
                    if (operationResult != Result.Success)
                    {
                        return operationResult;
                    }
                    // Rows are re-added only as employees are written, so after a failure the
                    // table holds only the employees that were processed.
                    deviceEmployeeAdapter.DeleteDeviceEmployees(e.DeviceID);
                    // Adds n to the progress counter and returns false once a cancel was
                    // requested, so the caller can stop.
                    Func<int, bool> progress = new Func<int, bool>((n) =>
                    {
                        percent.AtomicAddConter(n);
                        if (percent.CancelTask.HasValue && percent.CancelTask.Value)
                        {
                            return false;
                        }
                        return true;
                    });

                    Func<IList, Func<IList, PlugIn.Result>, PlugIn.Result> batchInsert = new Func<System.Collections.IList, Func<System.Collections.IList, PlugIn.Result>, PlugIn.Result>((n, s) =>
                    {
                        // Splits the list into chunks of 100. For 250 items, loop is 2 and
                        // last_batch is 50, so loop becomes 3 and the chunks hold 100, 100 and 50
                        // items. For exactly 200 items, last_batch is 0 and there are two full
                        // chunks.
                        int loop = n.Count / 100;
                        int last_batch = n.Count % 100;
                        int len = 0;
                        if (last_batch != 0)
                        {
                            loop++;

                        }
                        for (int i = 0; i < loop; i++)
                        {
                            // Only the final chunk can be short, and only when the count is not a
                            // multiple of 100.
                            if (last_batch != 0 && i == loop - 1)
                            {
                                len = last_batch;
                            }
                            else
                            {
                                len = 100;
                            }
                            var lst = new List<object>();
                            var start_point = i * 100;
                            for (int j = 0; j < len; j++)
                            {
                                lst.Add(n[start_point + j]);
                            }
                            // The first chunk whose callback does not return Success stops the
                            // loop, and its result is returned. Later chunks are not sent.
                            var ret = (s?.Invoke(lst));
                            if (ret != PlugIn.Result.Success)
                            {
                                return ret.Value;
                            }
                            // Cancellation is checked only after a whole chunk has been sent, and
                            // stopping this way still returns Success.
                            if (percent.CancelTask == true)
                            {
                                break;
                            }
                        }
                        return PlugIn.Result.Success;
                    });

                    // The progress total is the number of distinct employee codes, and the counter
                    // restarts from zero for the overwrite.
                    percent.MaxCount = emps.Count;
                    percent.Counter = 0;


                    result = batchInsert(emps, (k) =>
                    {
                        var itms = k.Cast<Tuple<Employee, int>>().ToList();
                        List<Employee> empss = new List<Employee>();
                        foreach (var item in itms)
                        {
                            foreach (var catAtrr in catAttrs)
                            {
                                // Keeps only identification data whose type the category lists,
                                // because the device receives only the types declared for that
                                // category.
                                var temp = identificationAdapter.GetEmployeeIdentificationByPass(item.Item2, catAtrr.ID).Select(n => new IdentificationInfo { IdentificationData = n.Data as byte[], IdentificationType = (DeviceIdentificationType)n.IdentificationInfoTypeID }).Where(s => catAtrr.IdentificationTypes.Any(t => t == s.IdentificationType)).ToList();
                                item.Item1.IdentificationInfos.AddRange(temp);
                            }
                            // The mode is recomputed from the identification types actually
                            // collected, starting from the type stored in the database.
                            item.Item1.IdentificationType = GetIdentificationMode(item.Item1.IdentificationType, item.Item1.IdentificationInfos.Select(n => n.IdentificationType).ToArray());
                            // Employees without any identification data are not sent to the
                            // device, but they still get a device-employee row and still count
                            // toward progress.
                            if (item.Item1.IdentificationInfos.Count > 0)
                            {
                                empss.Add(item.Item1);
                            }
                            // The row is inserted for every item in the chunk before the device
                            // result is known.
                            deviceEmployeeAdapter.Insert(e.DeviceID, item.Item2, false);
                        }

                        // The whole chunk goes to the device in one call. Progress advances by the
                        // chunk size only on Success.
                        result = deviceProfile.Device.SetEmployee(true, empss);
                        if (result == PlugIn.Result.Success)
                        {
                            progress(itms.Count);
                        }
                        return result;
                    });
                    if (result != PlugIn.Result.Success)
                    {
                        // Only NotOperated switches to sending one employee at a time. Any other
                        // failure marks the overwrite as failed without a retry.
                        if (result == PlugIn.Result.NotOperated)
                        {
                            int index = 0;
                            foreach (var item in emps)
                            {

                                if (index >= 100)
                                {
                                    foreach (var catAtrr in catAttrs)
                                    {
                                        var temp = identificationAdapter.GetEmployeeIdentificationByPass(item.Item2, catAtrr.ID).Select(n => new IdentificationInfo { IdentificationData = n.Data as byte[], IdentificationType = (DeviceIdentificationType)n.IdentificationInfoTypeID }).Where(s => catAtrr.IdentificationTypes.Any(t => t == s.IdentificationType)).ToList();
                                        item.Item1.IdentificationInfos.AddRange(temp);


                                    }
                                    item.Item1.IdentificationType = GetIdentificationMode(item.Item1.IdentificationType, item.Item1.IdentificationInfos.Select(n => n.IdentificationType).ToArray());

                                    index = 0;
                                }
                                index++;

                               
                                if (item.Item1.IdentificationInfos.Count > 0)
                                {
                                    // An employee is recorded for the device only after the device
                                    // accepts it. The first rejection ends the loop and marks the
                                    // result as failed.
                                    if (deviceProfile.Device.SetEmployee(true, item.Item1) == PlugIn.Result.Success)
                                    {
                                        deviceEmployeeAdapter.Insert(e.DeviceID, item.Item2, false);
                                        if (!progress(1))
                                        {
                                            break;
                                        }
                                      
                                    }
                                    else
                                    {
                                        hasAllSetted = false;
                                        break;
                                    }
                                }
                                else
                                {
                                    // Employees without identification data are skipped, but they
                                    // still advance progress so the counter can reach MaxCount.
                                    if (!progress(1))
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            hasAllSetted = false;
                        }
                    }
                    
                    // Clears a pending cancel so it does not carry over to the next work on this
                    // device.
                    if (percent.CancelTask == true)
                    {
                        percent.CancelTask = false;
                    }
                    deviceProfile.Device.EndOperation();
                    // The log records the batch result, not hasAllSetted, so it can read Success
                    // while the method returns SetEmployeeFailed.
                    AddLog(userID, Entity.Device, Action.OverwriteDevice, e.OperationContext, null, string.Format("Device Name={0} Result:{1}",deviceProfile.DeviceName, result));
                    if(hasAllSetted)
                    {
                        return Result.Success;
                    }
                    return Result.SetEmployeeFailed;

                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnOverwriteDevice", ex, LoggingLevel.Normal);
                    return Result.Unknown;
                }
                finally
                {
                    // Because this runs in finally, the progress entry is marked Success on every
                    // exit path, including errors and early returns.
                    Progress.SetResult(userID, e.MethodID.Value, e.DeviceID, Result.Success);
                    conn.Close();
                }
            }
           
        });
        // The callback runs at once on the calling thread.
        return callback();
    }

    /// <summary>
    /// OnDownloadEmployee.
    /// </summary>
    /// <param name="userID">The user identifier.</param>
    /// <param name="hasNullAccess">The has null access.</param>
    /// <param name="e">The <see cref="Minolin.DeviceConsole.ClientSocket.ClientSocketService.OnUpdateDeviceEventArgs"/> instance containing the event data.</param>
    /// <returns>Minolin.DeviceConsole.ClientSocket.Result.</returns>
    public Result OnDownloadEmployee(int userID, bool hasNullAccess, ClientSocketService.OnUpdateDeviceEventArgs e)
    {


        var rescall = Result.SetEmployeeFailed;
        DeviceProfile deviceProfile = null;
        try
        {
            // An unknown device ID makes the lookup throw, which is reported as InvalidDevice.
            deviceProfile = prvPlugIns[e.DeviceID];
        }
        catch
        {
            return Result.InvalidDevice;
        }
        if (Progress.IsDeviceExist(e.DeviceID))
        {
            var works = Progress.GetWork(null, null, e.DeviceID);
            // A work counts as unfinished while Count differs from Total + 4. For example, with
            // Total 10 the work is finished at Count 14. Works with no Total are never treated as
            // running.
            if (works != null && works.Any(n => ((n.Total.HasValue) ? (2 + n.Total + 2) != n.Count : false)))
            {
                return Result.InProgress;
            }
        }

        // RunSafe wraps the whole download for this device profile.
        return deviceProfile.RunSafe(() =>
        {
            if (CheckUserDeviceAccess(userID, hasNullAccess, e.DeviceID) == true)
            {
                return Result.DeviceAccess;
            }
            try
            {
                bool isImportToServer = prvRemoteServiceSetting.IsAutomaticInstance;
                using (UserTableAdapter userAdapter = new UserTableAdapter())
                {
                    using (DeviceTableAdapter deviceAdapter = new DeviceTableAdapter())
                    {
                        Progress.NewWork(userID, e.MethodID.Value, e.DeviceID,false);
                        deviceProfile.Device.BeginOperation();
                        Progress per = Progress.Current;
                        var res = (Result)deviceProfile.Device.DownloadEmployee();
                        if (res != Result.Success)
                        {
                            return res;
                        }
                        var emps = deviceProfile.Device.Employees;
                        // A cancel received during the download returns Cancel before any user
                        // record is touched.
                        if (per.CancelTask == true)
                        {
                            return Result.Cancel;
                        }
                        else
                        {
                            // The count is set to the number of downloaded employees plus 3.
                            per.AtomicSetCount((uint)(emps.Count + 3));
                        }
                        try
                        {
                            // Both codes are compared as strings, so only the text form has to
                            // match.
                            Employee emp = emps.FirstOrDefault(n => n.EmployeeCode.ToString() == e.EmployeeCode.ToString());
                            if (emp != null)
                            {
                                var users = userAdapter.GetUserByInfo(emp.EmployeeCode);
                                if (users.Any() == false)
                                {
                                    if (isImportToServer == false)
                                    {

                                        ServiceDataSet.UserRow newUser = null;
                                        newUser.BeginEdit();
                                        newUser.Status = (int)UserStatus.Normal;
                                        newUser.RegComputer = ApplicationInfo.ComputerInfo.Name;
                                        newUser.RegWindowsUser = ApplicationInfo.ComputerInfo.UserName;
                                        newUser.EndEdit();

                                    }
                                }

                                per.AtomicIncreaseCounter(1);
                                // Marks the employee as present on this device for the first user
                                // found with the code. An exception here is caught below and
                                // yields Unknown.
                                deviceAdapter.UpdateEmployeeStatus(true, (userAdapter.GetUserByInfo(emp.EmployeeCode)).First().ID, e.DeviceID);
                                if (per.CancelTask.HasValue && per.CancelTask.Value == true)
                                {
                                    per.CancelTask = false; //excessive post cancel
                                }
                            }
                            else
                            {
                                // An employee code the device did not return is not treated as an
                                // error for the return value.
                                rescall = Result.Unknown;
                            }
                        }
                        catch (Exception er)
                        {
                            rescall = Result.Unknown;
                        }
                        // The log records how many employees the device returned, not how many
                        // were imported.
                        AddLog(userID, Entity.Device, Action.DownloadEmployee, e.OperationContext, e.DeviceID, string.Format("Device:{0} Count{1}", deviceProfile.DeviceName, emps.Count));
                        if (per.CancelTask.HasValue && per.CancelTask.Value == true)
                        {
                            per.CancelTask = false; //excessive post cancel
                            return Result.Cancel;
                        }
                        deviceProfile.Device.EndOperation();
                        // Success is written to progress only on this path. Cancels and errors
                        // leave the progress entry as it was.
                        Progress.SetResult(userID, e.MethodID.Value, e.DeviceID, Result.Success);
                        return Result.Success;
                    }
                }
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("OnDownloadEmployee", ex, LoggingLevel.Normal);
                return Result.Unknown;
            }
        });
    }
}
}
