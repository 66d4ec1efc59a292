/*
 * Pushes employee and identification data from the service database to attendance devices through
 * their plug-ins and keeps the device-employee tables in step with what each device accepted.
 * OnUpdateProcess and OnUpdateDevice first load each device category's allowed identification
 * types. They then hand a device call a set of callbacks: one clears database links for reported
 * employees, one deletes employees, one adds them and one changes them. Each add or change
 * callback attaches the category-filtered identifications before sending. OnUpdateEmployee does
 * the same for a single employee without touching the link tables.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using Solmevel;
using Solmevel.ServiceModel;
using Minolin;
using Minolin.DeviceConsole.Service;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.Progressing;
using Minolin.DeviceConsole.ClientSocket;
using System.ServiceProcess;
using Solmevel.ServiceProcess;
using IdentificationInfo = Minolin.DeviceConsole.Service.PlugIn.IdentificationInfo;
using ExistenceState = Minolin.DeviceConsole.ClientSocket.ExistenceState;
using IdentificationType = Minolin.DeviceConsole.ClientSocket.IdentificationType;
using Result = Minolin.DeviceConsole.ClientSocket.Result;
using PlugInResult = Minolin.DeviceConsole.Service.PlugIn.Result;
using System.Data;

namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {

        #region UpdateProcess
        /// <summary>
        /// Full sync for one device, driven by an UpdateProcess request. Returns Result.Cancel when
        /// the progress object was cancelled, Result.Exception when the category load or anything
        /// outside the callbacks throws, and otherwise the result of UpdateAll.
        /// </summary>
        private Result OnUpdateProcess(object serviceParam)
        {
            try
            {
                // A null parameter falls back to a default UpdateProcess, so every setting then
                // comes from that default object.
                var p = serviceParam == null ? new UpdateProcess() : (UpdateProcess)serviceParam;
                // An unknown DeviceID makes the dictionary indexer throw, which the outer catch
                // turns into Result.Exception.
                var deviceProfile = prvPlugIns[p.DeviceID];
                // One connection is shared by all four adapters, so the transactions begun inside
                // the callbacks cover both the admin and the employee-link deletes.
                using (var connection = new SqlConnection(Settings.Default.ConnectionString))
                using (var identificationAdapter = new ServiceDataSetTableAdapters.IdentificationInfoTableAdapter()
                {
                    Connection = connection
                })
                using (var deviceAdminAdapter = new ServiceDataSetTableAdapters.DeviceAdminTableAdapter() { Connection = connection })
                using (var deviceEmployeeAdapter = new ServiceDataSetTableAdapters.DeviceEmployeeTableAdapter() { Connection = connection })
                using (var categoryDeviceAdapter = new ServiceDataSetTableAdapters.CategoryDeviceTableAdapter() { Connection = connection })
                {
                    // Captured by the callbacks and reset at the start of each one, so a rollback
                    // only ever touches the transaction of the current batch.
                    SqlTransaction tr = null;
                    // Shared progress and cancel state: the progress delegate adds to it, and
                    // runInParts and the final check read CancelTask from it.
                    var percent = new Progress { File = p.EmployeeCount, CancelTask = false, IsMopeFile = p.IsMore };
                    var catAttrs = new List<CategoryDevice>();
                    var culture = p.CultureName;
                    try
                    {
                        // Builds the per-category filter once, so the add and change callbacks can
                        // reuse it for every employee.
                        foreach (var cat in categoryDeviceAdapter.GetCategoryDeviceWithIdentificaion())
                        {
                            var catAttr = new CategoryDevice()
                            {
                                ID = cat.ID,
                                IdentificationTypes = cat.IdentificationMode.Split().Select(n => (DeviceIdentificationType)int.Parse(n)).ToList()
                            };
                            catAttrs.Add(catAttr);
                        }
                    }
                    catch (Exception e)
                    {
                        // Nothing has been sent to the device yet, so returning here leaves both
                        // the device and the database unchanged.
                        Program.Logger.AddLog("OnUpdateDevice Act1", e, LoggingLevel.Operational);
                        return Result.Exception;
                    }

                    // Runs callback s over list n in chunks of 100 items, stopping at the first
                    // chunk that does not return Done and passing that result on.
                    Func<IList, Func<IList, PlugInResult>, PlugInResult> runInParts = (n, s) =>
                    {
                        // For 250 items: partCount = 2 and rest = 50, so partCount becomes 3 and
                        // the chunk sizes are 100, 100 and 50. For 200 items, rest is 0 and both
                        // chunks hold 100. An empty list runs no chunk and returns Done.
                        var partCount = n.Count / 100;
                        var rest = n.Count % 100;
                        if (rest != 0)
                            partCount++;
                        for (var i = 0; i < partCount; i++)
                        {
                            var size = rest != 0 && i == partCount - 1 ? rest : 100;
                            var part = new List<object>();
                            var start = i * 100;
                            for (var j = 0; j < size; j++)
                                part.Add(n[start + j]);
                            var partResult = s?.Invoke(part);
                            if (!partResult.HasValue || partResult.Value != PlugInResult.Done)
                                return partResult.Value;
                            // Cancellation is checked only between chunks, and breaking returns
                            // Done. The caller tells a cancelled run apart by checking CancelTask
                            // again after UpdateAll.
                            if (percent.CancelTask.HasValue && percent.CancelTask.Value)
                                break;
                        }
                        return PlugInResult.Done;
                    };

                    // Adds n processed items to the shared counter. It returns false once
                    // cancellation has been requested, which lets its caller stop early.
                    Func<int, bool> progress = n =>
                    {
                        percent.AtomicAddConter(n);
                        return !(percent.CancelTask.HasValue && percent.CancelTask.Value);
                    };

                    // Shared by the delete, add and change callbacks. Each one overwrites it with
                    // the latest device result before returning it.
                    var result = PlugInResult.Done;

                    var res =
                        deviceProfile.UpdateAll(p.Employees, p.IsMore, p.DateDelta, progress, runInParts,
                            n =>
                            {
                                // Callback for employees handed back by UpdateAll. Their device
                                // links are removed, and one message per employee is queued in
                                // errorList.
                                tr = null;
                                using (new ScopeGuard(default(Action)))
                                    try
                                    {
                                        if (connection.State != ConnectionState.Open)
                                            connection.Open();

                                        tr = connection.BeginTransaction();
                                        deviceAdminAdapter.Transaction = tr;
                                        deviceEmployeeAdapter.Transaction = tr;

                                        // The messages are built before any delete, using the
                                        // request's culture. An employee without a code is
                                        // recorded as code 0.
                                        var errorRes = n.Select(s => new UpdateEmployeeDevice()
                                        {
                                            EmployeeCode = s.EmployeeCode ?? 0,
                                            MessageResult = s.ToString(culture)
                                        }).ToList();
                                        foreach (var s in n)
                                        {
                                            // A null EmployeeCode becomes 0 here too, so the
                                            // delete targets code 0 rather than being skipped.
                                            deviceEmployeeAdapter.DeleteDeviceEmployee(p.DeviceID, s.EmployeeCode ?? 0);
                                            deviceAdminAdapter.DeleteEmployeeDevice(p.DeviceID, s.EmployeeCode ?? 0);

                                        }
                                        tr.Commit();
                                        // errorList is only filled after the commit, so a
                                        // rolled-back batch leaves no messages behind.
                                        errorList.AddRange(errorRes);
                                    }
                                    catch (Exception e)
                                    {
                                        Program.Logger.AddLog("OnUpdateDevice Act2", e, LoggingLevel.Operational);
                                        if (tr != null)
                                            tr.Rollback();
                                        // Rethrowing hands the failure back to UpdateAll after the
                                        // rollback, unlike the delete callback, which turns a
                                        // database failure into a result.
                                        throw;
                                    }
                            },
                            s =>
                            {
                                // Delete batch: Item1 is the id sent to the device, and Item2 is
                                // the employee code used for the database rows.
                                var list = s.Cast<Tuple<long, int>>().ToList();
                                result = deviceProfile.Device.DeleteEmployee(list.Select(m => m.Item1).ToList());
                                // Database rows are removed only after the device confirms the
                                // delete. A device failure returns its result and leaves the
                                // database as it was.
                                if (result == PlugInResult.Done)
                                {
                                    tr = null;
                                    try
                                    {
                                        if (connection.State != ConnectionState.Open)
                                            connection.Open();

                                        tr = connection.BeginTransaction();
                                        deviceAdminAdapter.Transaction = tr;
                                        deviceEmployeeAdapter.Transaction = tr;

                                        foreach (var tuple in list)
                                        {
                                            deviceEmployeeAdapter.DeleteDeviceEmployee(p.DeviceID, tuple.Item2);
                                            deviceAdminAdapter.DeleteEmployeeDevice(p.DeviceID, tuple.Item2);

                                        }
                                        tr.Commit();
                                    }
                                    catch (Exception e)
                                    {
                                        Program.Logger.AddLog("OnUpdateDevice  Act deleteList", e, LoggingLevel.Normal);
                                        if (tr != null)
                                            tr.Rollback();
                                        // The device has already deleted these employees at this
                                        // point, but the rollback keeps their database links.
                                        // Progress is not advanced for this batch.
                                        return PlugInResult.Exception;
                                    }
                                    // Progress counts the whole batch only when both the device
                                    // and the database steps succeeded.
                                    progress(list.Count);
                                }
                                return result;
                            },
                            k =>
                            {
                                // Add batch: Item1 is the employee to send, and Item2 is the
                                // employee key used to look up identifications and to insert the
                                // link row.
                                var list = k.Cast<Tuple<Employee, int>>().ToList();
                                var employeesList = new List<Employee>();

                                foreach (var empWithisCard in list)
                                {
                                    // One query per category. Only identifications whose type that
                                    // category allows are appended. An employee's existing
                                    // IdentificationInfos are kept and added to, not replaced.
                                    foreach (var catAtrr in catAttrs)
                                        empWithisCard.Item1.IdentificationInfos.AddRange(identificationAdapter.GetEmployeeIdentificationByPass(empWithisCard.Item2, catAtrr.ID)
                                            .Select(m => new IdentificationInfo
                                            {
                                                IdentificationData = m.Data,
                                                IdentificationType = (DeviceIdentificationType)m.IdentificationInfoTypeID
                                            }).Where(s => catAtrr.IdentificationTypes.Any(t => t == s.IdentificationType)).ToList());

                                    // Recomputes the employee's identification mode from the
                                    // current mode and the types just collected.
                                    empWithisCard.Item1.IdentificationType = prvIdentificationModeItemsSource.GetIdentificationMode(empWithisCard.Item1.IdentificationType,
                                        empWithisCard.Item1.IdentificationInfos.Select(
                                            n => n.IdentificationType).ToArray());


                                    // Employees with no usable identification are not sent to the
                                    // device.
                                    if (empWithisCard.Item1.IdentificationInfos.Count > 0)
                                        employeesList.Add(empWithisCard.Item1);
                                }
                                // The false flag separates this add call from the change
                                // callback's SetEmployee(true, ...).
                                result = deviceProfile.Device.SetEmployee(false, employeesList);
                                if (result == PlugInResult.Done)
                                {
                                    foreach (var empWithisCard in list)
                                    {
                                        // A link row is inserted for every employee in the batch,
                                        // including those left out of the device call for lacking
                                        // identifications.
                                        deviceEmployeeAdapter.Insert(p.DeviceID,
                                            empWithisCard.Item2, false);
                                    }
                                    progress(list.Count);
                                }
                                return result;
                            },
                            k =>
                            {
                                // Change batch: it gathers identifications exactly as the add
                                // batch does, but sends them with SetEmployee(true, ...) and
                                // afterwards clears the changed flag instead of inserting a link.
                                var list = k.Cast<Tuple<Employee, int>>().ToList();
                                var employeesList = new List<Employee>();

                                foreach (var empWithisCard in list)
                                {
                                    foreach (var catAtrr in catAttrs)
                                        empWithisCard.Item1.IdentificationInfos.AddRange(identificationAdapter.GetEmployeeIdentificationByPass(empWithisCard.Item2, catAtrr.ID)
                                            .Select(m => new IdentificationInfo
                                            {
                                                IdentificationData = m.Data,
                                                IdentificationType = (DeviceIdentificationType)m.IdentificationInfoTypeID
                                            }).Where(s => catAtrr.IdentificationTypes.Any(t => t == s.IdentificationType)).ToList());

                                    empWithisCard.Item1.IdentificationType = prvIdentificationModeItemsSource.GetIdentificationMode(empWithisCard.Item1.IdentificationType,
                                        empWithisCard.Item1.IdentificationInfos.Select(
                                            n => n.IdentificationType).ToArray());

                                    if (empWithisCard.Item1.IdentificationInfos.Count > 0)
                                        employeesList.Add(empWithisCard.Item1);
                                }
                                result = deviceProfile.Device.SetEmployee(true, employeesList);
                                if (result == PlugInResult.Done)
                                {
                                    foreach (var empWithisCard in list)
                                    {
                                        // Clearing IsChange marks these employees as synced, so
                                        // they are not picked up as changed again. This only
                                        // happens when the device returned Done.
                                        deviceEmployeeAdapter.UpdateDeviceEmployeeIsChange(false, p.DeviceID,
                                            empWithisCard.Item2);
                                    }
                                    progress(list.Count);
                                }
                                return result;
                            });
                    if (res == Result.Done)
                    {
                        // A run that stopped early because of cancellation still reports Done from
                        // runInParts, so cancellation is detected here and reported as Cancel.
                        if (percent.CancelTask.HasValue && percent.CancelTask.Value)
                            return Result.Cancel;
                        // After a complete sync the device's clock is read or synced through
                        // OnGetDeviceCurrentTime0. Any result it produces does not affect the
                        // value returned.
                        OnGetDeviceCurrentTime0(p.DeviceID);
                    }
                    return res;
                }
            }
            catch (Exception ex)
            {
                // Covers failures outside the category load, including exceptions rethrown from
                // the first callback if UpdateAll passes them on.
                Program.Logger.AddLog("OnUpdateProcess", ex, LoggingLevel.Normal);
                return Result.Exception;
            }
        }
        #endregion

        #region UpdateDevice
        /// <summary>
        /// Full sync for a device identified only by its id. It uses UpdateAllWithoutCheckSum and
        /// callbacks that receive their own progress delegate, and it has no cancellation or outer
        /// exception handling.
        /// </summary>
        private Result OnUpdateDevice(long deviceID)
        {
            // Same category filter as in OnUpdateProcess, built from whitespace-separated numeric
            // identification types.
            var catAttrs = new List<CategoryDevice>();
            using (var connection = new SqlConnection(Settings.Default.ConnectionString))
            using (var identificationAdapter = new ServiceDataSetTableAdapters.IdentificationInfoTableAdapter()
            {
                Connection = connection
            })
            using (var deviceAdminAdapter = new ServiceDataSetTableAdapters.DeviceAdminTableAdapter() { Connection = connection })
            using (var deviceEmployeeAdapter = new ServiceDataSetTableAdapters.DeviceEmployeeTableAdapter() { Connection = connection })
            using (var categoryDeviceAdapter = new ServiceDataSetTableAdapters.CategoryDeviceTableAdapter() { Connection = connection })
            {
                try
                {
                    foreach (var cat in categoryDeviceAdapter.GetCategoryDeviceWithIdentificaion())
                    {
                        var catAttr = new CategoryDevice()
                        {
                            ID = cat.ID,
                            IdentificationTypes = cat.IdentificationMode.Split().Select(n => (DeviceIdentificationType)int.Parse(n)).ToList()
                        };
                        catAttrs.Add(catAttr);
                    }
                }
                catch (Exception e)
                {
                    Program.Logger.AddLog("OnUpdateDevice Act1", e, LoggingLevel.Operational);
                    return Result.Exception;
                }

                // The callbacks are given in the order: report handling, delete, add, change. The
                // device's plug-in decides when each one is called and with which batches.
                var res = prvPlugIns[deviceID].Device.UpdateAllWithoutCheckSum(4000, n =>
                {
                    // The transaction is local to this callback, so each call begins and finishes
                    // its own transaction on the shared connection.
                    SqlTransaction tr = null;
                    using (new ScopeGuard(default(Action)))
                        try
                        {
                            if (connection.State != ConnectionState.Open)
                                connection.Open();

                            tr = connection.BeginTransaction();
                            deviceAdminAdapter.Transaction = tr;
                            deviceEmployeeAdapter.Transaction = tr;

                            var errorRes = new List<UpdateEmployeeDevice>();
                            foreach (var s in n)
                            {
                                // No request culture is available here, so messages are formatted
                                // with string.Empty as the culture name.
                                errorRes.Add(new UpdateEmployeeDevice()
                                {
                                    EmployeeCode = s.EmployeeCode ?? 0,
                                    MessageResult = s.ToString(string.Empty)
                                });

                                deviceEmployeeAdapter.DeleteDeviceEmployee(deviceID, s.EmployeeCode ?? 0);
                                deviceAdminAdapter.DeleteEmployeeDevice(deviceID, s.EmployeeCode ?? 0);

                            }
                            tr.Commit();
                            errorList.AddRange(errorRes);
                        }
                        catch (Exception e)
                        {
                            Program.Logger.AddLog("OnUpdateDevice Act2", e, LoggingLevel.Operational);
                            if (tr != null)
                                tr.Rollback();
                            // The rethrow leaves OnUpdateDevice through UpdateAllWithoutCheckSum,
                            // because this method has no catch of its own around that call.
                            throw;
                        }
                }, (n, s) =>
                {
                    var result = PlugInResult.Done;
                    // Item1 is the device-side id to delete, and Item2 is the employee code whose
                    // database links are removed.
                    var list = n.Cast<Tuple<long, int>>().ToList();

                    result = prvPlugIns[deviceID].Device.DeleteEmployee(list.Select(m => m.Item1).ToList());
                    if (result == PlugInResult.Done)
                    {
                        SqlTransaction tr = null;
                        using (new ScopeGuard(default(Action)))
                            try
                            {
                                if (connection.State != ConnectionState.Open)
                                    connection.Open();

                                tr = connection.BeginTransaction();
                                deviceAdminAdapter.Transaction = tr;
                                deviceEmployeeAdapter.Transaction = tr;

                                foreach (var tuple in list)
                                {
                                    deviceEmployeeAdapter.DeleteDeviceEmployee(deviceID, tuple.Item2);
                                    deviceAdminAdapter.DeleteEmployeeDevice(deviceID, tuple.Item2);

                                }
                                tr.Commit();
                            }
                            catch (Exception e)
                            {
                                Program.Logger.AddLog("OnUpdateDevice  Act deleteList", e, LoggingLevel.Operational);
                                if (tr != null)
                                    tr.Rollback();
                                // The device delete has already happened, and only the database
                                // step is undone and reported as an exception.
                                return PlugInResult.Exception;
                            }
                        // s is the progress delegate supplied by UpdateAllWithoutCheckSum. It is
                        // advanced only for a fully successful batch.
                        s(list.Count);

                    }
                    return result;
                }, (k, progress) =>
                {
                    var result = PlugInResult.Done;
                    // Item1 is the employee to send, and Item2 is the key for identification
                    // lookups and the link row.
                    var list = k.Cast<Tuple<Employee, int>>().ToList();
                    var employeesList = new List<Employee>();

                    foreach (var empWithisCard in list)
                    {
                        foreach (var catAtrr in catAttrs)
                            empWithisCard.Item1.IdentificationInfos.AddRange(identificationAdapter.GetEmployeeIdentificationByPass(empWithisCard.Item2, catAtrr.ID)
                                .Select(m => new IdentificationInfo
                                {
                                    IdentificationData = m.Data,
                                    IdentificationType = (DeviceIdentificationType)m.IdentificationInfoTypeID
                                }).Where(s => catAtrr.IdentificationTypes.Any(t => t == s.IdentificationType)).ToList());

                        empWithisCard.Item1.IdentificationType = prvIdentificationModeItemsSource.GetIdentificationMode(empWithisCard.Item1.IdentificationType,
                            empWithisCard.Item1.IdentificationInfos.Select(
                                n => n.IdentificationType).ToArray());

                        if (empWithisCard.Item1.IdentificationInfos.Count > 0)
                            employeesList.Add(empWithisCard.Item1);
                    }
                    // As in OnUpdateProcess, employees without identifications are skipped on the
                    // device, yet they still get a link row below.
                    result = prvPlugIns[deviceID].Device.SetEmployee(false, employeesList);
                    if (result == PlugInResult.Done)
                    {
                        foreach (var empWithisCard in list)
                        {
                            deviceEmployeeAdapter.Insert(deviceID,
                                empWithisCard.Item2, false);
                        }
                        progress(list.Count);
                    }
                    return result;
                }, (k, progress) =>
                {
                    var result = PlugInResult.Done;
                    // Change batch: it uses the same identification gathering and sends with the
                    // update flag set to true.
                    var list = k.Cast<Tuple<Employee, int>>().ToList();
                    var employeesList = new List<Employee>();

                    foreach (var empWithisCard in list)
                    {
                        foreach (var catAtrr in catAttrs)
                            empWithisCard.Item1.IdentificationInfos.AddRange(identificationAdapter.GetEmployeeIdentificationByPass(empWithisCard.Item2, catAtrr.ID)
                                .Select(m => new IdentificationInfo
                                {
                                    IdentificationData = m.Data,
                                    IdentificationType = (DeviceIdentificationType)m.IdentificationInfoTypeID
                                }).Where(s => catAtrr.IdentificationTypes.Any(t => t == s.IdentificationType)).ToList());

                        empWithisCard.Item1.IdentificationType = prvIdentificationModeItemsSource.GetIdentificationMode(empWithisCard.Item1.IdentificationType,
                            empWithisCard.Item1.IdentificationInfos.Select(
                                n => n.IdentificationType).ToArray());

                        if (empWithisCard.Item1.IdentificationInfos.Count > 0)
                            employeesList.Add(empWithisCard.Item1);
                    }
                    result = prvPlugIns[deviceID].Device.SetEmployee(true, employeesList);
                    if (result == PlugInResult.Done)
                    {
                        foreach (var empWithisCard in list)
                        {
                            // Only a Done device result clears the changed flag. Otherwise the
                            // employees stay marked for a later sync.
                            deviceEmployeeAdapter.UpdateDeviceEmployeeIsChange(false, deviceID,
                                empWithisCard.Item2);
                        }
                        progress(list.Count);
                    }
                    return result;
                });
                if (res == PlugInResult.Done)
                {
                    // After a successful sync the device clock is set to the service's local time.
                    // The plug-in result is cast to Result by its numeric value.
                    return (Result)prvPlugIns[deviceID].Device.SetTime(DateTime.Now);
                }
                // Non-Done plug-in results are converted by numeric value in the same way, so the
                // two enums must keep matching values.
                return (Result)res;
            }
        }
        #endregion

        #region UpdateEmployee
        /// <summary>
        /// Sends one employee to a device. It returns the caller's own employee object together
        /// with the plug-in's result, and exceptions are not caught here.
        /// </summary>
        private UpdateEmployeeResult OnUpdateEmployee(object serviceParam)
        {
            // A null or wrongly typed parameter throws here, because the cast is direct.
            var p = (UpdateEmployee)serviceParam;
            var employee = p.Employee.GetPlugInEmployee();
            // This adapter gets no connection from this method and uses its own, unlike the sync
            // methods above.
            using (var identificationAdapter = new ServiceDataSetTableAdapters.IdentificationInfoExtraTableAdapter())
            {
                employee.IdentificationInfos.AddRange(identificationAdapter.GetEmployeeIdentification(employee.Code).
                    Select(n => new IdentificationInfo { IdentificationData = n.Data, IdentificationType = (DeviceIdentificationType)n.IdentificationInfoTypeID, })
                    .Where(s => p.CatAttrs.Any(
                        n => n.ID == p.Employee.CategoryID && n.IdentificationTypes.Any(m => m == s.IdentificationType)))
                    .ToList());

                // The mode is derived from the filtered types the same way as in the batch
                // callbacks.
                employee.IdentificationType = prvIdentificationModeItemsSource.GetIdentificationMode(employee.IdentificationType,
                    employee.IdentificationInfos.Select(
                        n => n.IdentificationType).ToArray());
            }

            // isAssign is true when p.IP resolves to this machine, and it is passed to the plug-in
            // alongside the image flag.
            var isAssign = NetHelper.IsLocalIpAddress(p.IP);
            var result = prvPlugIns[p.DeviceID].SetEmployee(p.NeedUpdateImage, employee, isAssign);
            // Returns the request's employee object, not the converted plug-in employee that
            // received the identifications.
            return new UpdateEmployeeResult() { Employee = p.Employee, Result = result };
        }
        #endregion
    }
}
