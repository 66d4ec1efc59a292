/*
 * Handles a request to download one employee from a device. It looks up the device's plug-in
 * profile, refuses the call while earlier work on that device is still counting, and runs the
 * remaining steps inside the profile's RunSafe wrapper. Inside, it checks user access, opens a
 * progress entry, fetches the device's employee list between BeginOperation and EndOperation, and
 * updates the device's employee status for the user matching the requested code. Progress
 * counters, the cancel flag and the result code are shared through the Progress class.
 */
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
    /// OnDownloadEmployee.
    /// </summary>
    /// <param name="userID">The user identifier.</param>
    /// <param name="hasNullAccess">The has null access.</param>
    /// <param name="e">The <see cref="Minolin.DeviceConsole.ClientSocket.ClientSocketService.OnUpdateDeviceEventArgs"/> instance containing the event data.</param>
    /// <returns>Minolin.DeviceConsole.ClientSocket.Result.</returns>
    public Result OnDownloadEmployee(int userID, bool hasNullAccess, ClientSocketService.OnUpdateDeviceEventArgs e)
    {


        // Stays Success unless the employee is not found or the inner step throws, in which case
        // it becomes Unknown.
        var rescall = Result.Success;
        DeviceProfile deviceProfile = null;
        try
        {
            // Any exception from the lookup, such as an unknown device ID, is turned into
            // InvalidDevice.
            deviceProfile = prvPlugIns[e.DeviceID];
        }
        catch
        {
            return Result.InvalidDevice;
        }
        if (Progress.IsDeviceExist(e.DeviceID))
        {
            var works = Progress.GetWork(null, null, e.DeviceID);
            // A work item with a Total counts as unfinished while Count differs from Total plus 4.
            // For example, with Total 10 it blocks the call until Count reaches 14. Items without
            // a Total never block.
            if (works != null && works.Any(n => ((n.Total.HasValue) ? (2 + n.Total + 2) != n.Count : false)))
            {
                return Result.InProgress;
            }
        }

        return deviceProfile.RunSafe(() =>
        {
            // A true result from the access check refuses the call.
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
                        // Progress.Current is read right after this call, so NewWork must come
                        // first.
                        Progress.NewWork(userID, e.MethodID.Value, e.DeviceID,false);
                        // Every return after this point inside the using blocks calls EndOperation
                        // first.
                        deviceProfile.Device.BeginOperation();
                        Progress per = Progress.Current;
                        var res = (Result)deviceProfile.Device.DownloadEmployee();
                        if (res != Result.Success)
                        {
                            deviceProfile.Device.EndOperation();
                            return res;
                        }
                        var emps = deviceProfile.Device.Employees;
                        if (per.CancelTask == true)
                        {
                            deviceProfile.Device.EndOperation();
                            return Result.Cancel;
                        }
                        else
                        {
                            // The count is the number of employees plus 3, so 5 employees give 8.
                            per.AtomicSetCount((uint)(emps.Count + 3));
                        }
                        try
                        {
                            // Codes are compared by their string forms, so values of different
                            // types still match when they print the same.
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
                                // The user is queried again by code. If no row exists, First
                                // throws and the inner catch reports Unknown.
                                deviceAdapter.UpdateEmployeeStatus(true, (userAdapter.GetUserByInfo(emp.EmployeeCode)).First().ID, e.DeviceID);
                                // A cancel raised while this single employee was being handled is
                                // cleared here, so the check below does not turn a completed
                                // update into Cancel.
                                if (per.CancelTask.HasValue && per.CancelTask.Value == true)
                                {
                                    per.CancelTask = false; //excessive post cancel
                                }
                            }
                            else
                            {
                                // An employee code the device did not return is reported as Unknown.
                                rescall = Result.Unknown;
                            }
                        }
                        catch (Exception er)
                        {
                            Program.Logger.AddLog("OnDownloadEmployee", er, LoggingLevel.Normal);
                            rescall = Result.Unknown;
                        }
                        // The log entry is written whether or not the employee was found, and
                        // records the total number of employees the device returned.
                        AddLog(userID, Entity.Device, Action.DownloadEmployee, e.OperationContext, e.DeviceID, string.Format("Device:{0} Count{1}", deviceProfile.DeviceName, emps.Count));
                        if (per.CancelTask.HasValue && per.CancelTask.Value == true)
                        {
                            per.CancelTask = false; //excessive post cancel
                            deviceProfile.Device.EndOperation();
                            return Result.Cancel;
                        }
                        deviceProfile.Device.EndOperation();
                        // The result (Success, or Unknown when the employee was not imported) is
                        // written to progress only on this path. Cancels and other errors leave the
                        // progress entry as it was.
                        Progress.SetResult(userID, e.MethodID.Value, e.DeviceID, rescall);
                        return rescall;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the inner try, such as adapter or progress errors, are logged
                // and reported as Unknown.
                Program.Logger.AddLog("OnDownloadEmployee", ex, LoggingLevel.Normal);
                return Result.Unknown;
            }
        });
    }
}
}
