/*
 * Handles client requests that act on attached devices: firmware updates across several devices,
 * clearing stored personnel, formatting device memory, downloading traffic records and retrieving
 * employee information. Each handler looks the device up in prvPlugIns and checks the user with
 * CheckUserDeviceAccess, where a true result counts as denied. It then runs device calls through
 * the profile's RunSafe, mostly between BeginOperation and EndOperation. Long jobs register a work
 * item in the static Progress tracker, keyed by user, method and device, and set its result when
 * they finish or fail. Device return codes are cast through byte into the socket Result enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using Solmevel;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Progressing;
using Minolin.DeviceConsole.ServerTimeMonitoring.Entity;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters;
using Result = Minolin.DeviceConsole.ClientSocket.Result;
using DeviceInfo = Minolin.DeviceConsole.Service.PlugIn.DeviceInfo;

namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        /// <summary>
        /// Starts one asynchronous update per requested device and collects each outcome into
        /// e.resultUpdate. Devices missing from prvPlugIns get DeviceIsNotExist before any work
        /// starts. The method itself returns Ok once collection ends, even if the collecting loop
        /// throws, so callers must read the per-device entries for the real outcome.
        /// </summary>
        private Result OnUpdateFirmWare(ClientSocketService.OnUpdateFirmWareEventArgs e, int userID, bool hasNullAccess)
        {
            e.resultUpdate = new List<UpdateDeviceResult>();
            // Starts signaled and resets manually. Workers Set it on their early-exit paths so the
            // collector wakes before its 2-second poll timeout, and the collector Resets it each
            // time it takes a finished result.
            EventWaitHandle waitHandle = new EventWaitHandle(true, EventResetMode.ManualReset);
            // Names are appended from the worker lambdas, each followed by a comma, so devices A
            // and B give "A,B," in the audit entry.
            string logDeviceNames = string.Empty;
            Func<DeviceProfile, int, Minolin.DeviceConsole.Progressing.Progress, Result> Update = (deviceProfile, deviceIDFunc, percent) =>
            {
                logDeviceNames += deviceProfile.DeviceName + ",";
                // Progress is reported as a percentage: the device callback writes n straight into
                // Counter against a fixed maximum of 100, so n = 40 shows as 40 of 100.
                percent.MaxCount = 100;
                Result ret = 0;
                try
                {
                    // A true result from CheckUserDeviceAccess is treated as denied access, and
                    // the worker returns NoAccess without touching the device.
                    if (CheckUserDeviceAccess(userID, hasNullAccess, deviceIDFunc))
                    {
                        waitHandle.Set();
                        return Result.NoAccess;
                    }
                }
                catch (Exception exAccess)
                {
                    Program.Logger.AddLog($"UpdateFirmWare Device{deviceIDFunc}", exAccess, LoggingLevel.Normal);
                    waitHandle.Set();

                    return Result.Retry;
                }

                try
                {
                    // The uploaded firmware is looked up by user ID. The update starts only when
                    // its LastSend is null, and the device reads the image from the FirmwareDevice
                    // folder under a file named by the user ID.
                    if (prvStreamFirmwareDevices.ContainsKey(userID))
                    {
                        var firmWare = prvStreamFirmwareDevices[userID];
                        if (firmWare.LastSend == null)
                            ret= deviceProfile.RunSafe(() =>
                            {
                                return (Result)(byte)deviceProfile.Device.UpdateDevice($"{FirmwareDevice}\\{userID}", n => percent.Counter = (float)n);
                            });
                        else
                        {
                            Program.Logger.AddLog($"UpdateFirmWare Device{deviceIDFunc} not Close", LoggingLevel.Verbose);
                            waitHandle.Set();

                            return Result.Command;
                        }
                    }
                    else
                    {
                        Program.Logger.AddLog($"UpdateFirmWare Device{deviceIDFunc} not find", LoggingLevel.Verbose);
                        waitHandle.Set();

                        return Result.Command;
                    }
                }
                catch (Exception exx)
                {
                    // An exception here also records Command in the tracker directly. Results from
                    // the other return paths are recorded later by the collector loop.
                    DeviceConsole.Progressing.Progress.SetResult(userID, e.MethodID.Value, deviceIDFunc, Result.Command);
                    Program.Logger.AddLog($"UpdateFirmWare Device{deviceIDFunc}", exx, LoggingLevel.Normal);
                    waitHandle.Set();

                    return Result.Command;
                }


                return ret;
            };

            // Maps each device ID to its pending handle. Func.BeginInvoke runs the lambda on a
            // thread-pool thread, so several devices update at the same time.
            Dictionary<int, IAsyncResult> resultWorks = new Dictionary<int, IAsyncResult>();
            foreach (var deviceID in e.DeviceIDs)
            {
                if (!prvPlugIns.TryGetValue(deviceID, out DeviceProfile plugInProfile))
                {
                    e.resultUpdate.Add(new UpdateDeviceResult { DeviceID = deviceID, UpdateResult = Result.DeviceIsNotExist });
                    continue;
                }
                var work = DeviceConsole.Progressing.Progress.NewWork(userID, e.MethodID.Value, deviceID);
                work.IsKeepLive = true;
                var result = Update.BeginInvoke(plugInProfile, deviceID, work, null, null);
                resultWorks.Add(deviceID, result);
            }

            // count starts at the number of devices already answered as missing, so the loop ends
            // once it has one result for each remaining requested device.
            int count = e.resultUpdate.Count;
            IAsyncResult asyncResult = null;
            int startID = 0;

            try
            {
                do
                {
                    // Takes the first finished handle this scan finds, so entries in
                    // e.resultUpdate follow completion order as seen by the scan, not request
                    // order.
                    foreach (var deviceID in resultWorks.Keys)
                        if (resultWorks[deviceID].IsCompleted)
                        {
                            asyncResult = resultWorks[deviceID];
                            startID = deviceID;

                            break;
                        }


                    if (asyncResult != null)
                    {
                        waitHandle.Reset();
                        // Each finished handle is ended, recorded, removed from resultWorks and
                        // counted exactly once, which keeps count in step with the results added.
                        var resultFunc = Update.EndInvoke(asyncResult);


                        DeviceConsole.Progressing.Progress.SetResult(userID, e.MethodID.Value, startID, resultFunc);


                        e.resultUpdate.Add(new UpdateDeviceResult { DeviceID = startID, UpdateResult = resultFunc });

                        resultWorks.Remove(startID);
                        asyncResult = null;
                        count++;


                    }
                    else
                    {
                        // Nothing has finished yet, so the loop sleeps up to 2 seconds or until a
                        // worker signals, then scans again. When no handles remain it only
                        // re-checks the loop condition.
                        if (resultWorks.Count > 0) waitHandle.WaitOne(2000);
                    }
                } while (e.DeviceIDs.Count > count);





                // With all devices done, this user's uploaded firmware file is deleted and its
                // entry dropped. A later update from the same user then takes the "not find" path
                // until new firmware is stored.
                if (prvStreamFirmwareDevices.ContainsKey(userID))
                {
                    var firmWare = prvStreamFirmwareDevices[userID];
                    System.IO.File.Delete(firmWare.Address);
                    prvStreamFirmwareDevices.Remove(userID);
                }

                // Any work item still lacking a result is closed with Command, so no progress
                // entry for this request stays pending.
                foreach (var dev in e.DeviceIDs)
                {
                    var work = DeviceConsole.Progressing.Progress.GetWork(userID, e.MethodID.Value, dev);

                    if (work != null)
                        if (work.result == null)
                            DeviceConsole.Progressing.Progress.SetResult(userID, e.MethodID.Value, dev, Result.Command);
                }

                AddLog(userID, DbOperation.Entity.Device, DbOperation.Action.UpdateFirmware, prvClientSocketService.OperationContext, null,
                    "Device Update FirmWare Names=" + logDeviceNames);
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Update FirmWare exeption", ex, LoggingLevel.Normal);
            }

            return Result.Ok;
        }

        /// <summary>
        /// Deletes one employee by EmployeeCode or, when EmployeeCode is null, all employees on the
        /// device. The DeviceEmployee table is changed to match only when the device reports Ok.
        /// </summary>
        private Result OnClearDeviceEmployees(ClientSocketService.OnClearDeviceEmployeesEventArgs e, int userID, bool hasNullAccess)
        {
            DeviceProfile device = null;
            DeviceEmployeeTableAdapter deviceEmployeeAdapter = new DeviceEmployeeTableAdapter();
            DeviceEmployeeExtraTableAdapter deviceEmployeeExtarAdapter = new DeviceEmployeeExtraTableAdapter();
            try
            {
                // The dictionary indexer throws for an unknown ID, and any exception here is
                // reported as DeviceIsNotExist.
                device = prvPlugIns[e.DeviceID];
            }
            catch
            {
                return Result.DeviceIsNotExist;
            }

            try
            {
                if (CheckUserDeviceAccess(userID, hasNullAccess, e.DeviceID))
                    return Result.NoAccess;
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("OnClearDeviceEmployees", ex, LoggingLevel.Normal);
                return Result.Retry;
            }



            try
            {

                var result = device.RunSafe(() =>
                {
                    Result ret = (Result)(byte)device.Device.BeginOperation();
                    // A failed BeginOperation returns before EndOperation runs and before the
                    // audit entry is written.
                    if (ret != Result.Ok) return ret;


                    ret = (Result)(byte)device.Device.DeleteEmployee(e.EmployeeCode);
                    if (ret == Result.Ok)
                    {
                        if (e.EmployeeCode != null)
                        {
                            // The database row is found by employee code and device. It is deleted
                            // by its ID only when such a row exists and its ID is not null.
                            var emplyee = deviceEmployeeExtarAdapter.GetEmployeeByCode(e.EmployeeCode.Value, e.DeviceID).FirstOrDefault();

                            if (emplyee != null && !emplyee.IsIDNull())
                            {
                                deviceEmployeeAdapter.DeleteDeviceEmployee(e.DeviceID, emplyee.ID);
                            }
                        }
                        else
                        {
                            deviceEmployeeAdapter.DeleteDeviceEmployees(e.DeviceID);
                        }

                    }

                    // EndOperation runs whatever the delete returned, and the audit entry records
                    // that result for both the single-employee and all-employee cases.
                    device.Device.EndOperation();

                    AddLog(userID, DbOperation.Entity.Device, DbOperation.Action.RemovePersonnel, prvClientSocketService.OperationContext, null,
                        e.EmployeeCode != null
                            ? $"Device Name={device.DeviceName} Personnel Code ={e.EmployeeCode} Result:{ret}"
                            : $"Device Name={device.DeviceName} All Personnal Result:{ret}");


                    return ret;
                });

                return result;
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("OnClearDeviceEmployees Connection Erorr", ex, LoggingLevel.Detailed);

                return Result.Retry;
            }
        }

        /// <summary>
        /// Formats the device memory between BeginOperation and EndOperation and writes an audit
        /// entry under the ClearLogs action with the device result. The device lookup and access
        /// check work as in OnClearDeviceEmployees.
        /// </summary>
        private Result OnFormatMemoryDevice(ClientSocketService.OnFormatMemoryDeviceEventArgs e, int userID, bool hasNullAccess)
        {
            DeviceProfile device = null;
            DeviceEmployeeTableAdapter deviceEmployeeAdapter = new DeviceEmployeeTableAdapter();
            DeviceEmployeeExtraTableAdapter deviceEmployeeExtarAdapter = new DeviceEmployeeExtraTableAdapter();
            try
            {
                device = prvPlugIns[e.DeviceID];
            }
            catch
            {
                return Result.DeviceIsNotExist;
            }

            try
            {
                if (CheckUserDeviceAccess(userID, hasNullAccess, e.DeviceID))
                    return Result.NoAccess;
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("OnClearDeviceEmployees", ex, LoggingLevel.Normal);
                return Result.Retry;
            }



            try
            {

                var result = device.RunSafe(() =>
                {
                    Result ret = (Result)(byte)device.Device.BeginOperation();
                    if (ret != Result.Ok) return ret;


                    ret = (Result)(byte)device.Device.FormatMemory();

                    device.Device.EndOperation();

                    AddLog(userID, DbOperation.Entity.Device, DbOperation.Action.ClearLogs, prvClientSocketService.OperationContext, null,
                        $"Format Device Name={device.DeviceName} Result:{ret}");


                    return ret;
                });

                return result;
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("OnClearDeviceEmployees Connection Erorr", ex, LoggingLevel.Detailed);

                return Result.Retry;
            }
        }


        /// <summary>
        /// Starts a traffic download for the range e.Start to e.End, optionally filtered by traffic
        /// type, and tracks it as a keep-alive progress work for this user and method.
        /// </summary>
        private Result OnDownloadTraffics(ClientSocketService.OnDownloadTrafficsEventArgs e, int userID, bool hasNullAccess)
        {
            DeviceProfile device = null;
            Program.Logger.AddLog("Start OnDownloadTraffics", LoggingLevel.Verbose);

            try
            {
                device = prvPlugIns[e.DeviceID];
            }
            catch
            {
                return Result.DeviceIsNotExist;
            }
            Program.Logger.AddLog("Find Device OnDownloadTraffics", LoggingLevel.Verbose);


            // Returns Waring while any work registered for this device, by any user or method,
            // still has no result, so a second job cannot start on a busy device.
            if (DeviceConsole.Progressing.Progress.IsDeviceExist(e.DeviceID))
            {
                var works = DeviceConsole.Progressing.Progress.GetWork(null, null, e.DeviceID);
                if (works != null)
                    if (works.Any(n => n.result == null))
                        return Result.Waring;
            }

            // The work is created before the access check, so a denied or failed check is also
            // recorded as that work's result.
            var percent = DeviceConsole.Progressing.Progress.NewWork(userID, e.MethodID.Value, e.DeviceID);
            percent.IsKeepLive = true;
            Program.Logger.AddLog("Create Work OnDownloadTraffics", LoggingLevel.Verbose);


            try
            {
                if (CheckUserDeviceAccess(userID, hasNullAccess, e.DeviceID))
                {
                    DeviceConsole.Progressing.Progress.SetResult(userID, e.MethodID.Value, e.DeviceID, Result.NoAccess);
                    return Result.NoAccess;
                }
                Program.Logger.AddLog("Have Access OnDownloadTraffics", LoggingLevel.Verbose);
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("OnDownloadTraffics", ex, LoggingLevel.Detailed);

                DeviceConsole.Progressing.Progress.SetResult(userID, e.MethodID.Value, e.DeviceID, Result.Retry);
                return Result.Retry;
            }


            Result ret = device.RunSafe(() =>
            {
                Result result;
                DeviceInfo deviceInfo;
                try
                {
                    result = (Result)(byte)device.Device.BeginOperation();
                    if (result != Result.Ok)
                    {
                        DeviceConsole.Progressing.Progress.SetResult(userID, e.MethodID.Value, e.DeviceID, result);

                        return result;
                    }
                    Program.Logger.AddLog("BeginOperation OnDownloadTraffics", LoggingLevel.Verbose);
                    result = (Result)(byte)device.Device.GetDeviceInfo(out deviceInfo);
                    if (result == Result.Ok)
                    {
                        // The progress maximum is set only when the device reports a positive
                        // count. A null count compares false and leaves MaxCount unchanged.
                        if (deviceInfo.TrafficCount > 0)
                        {
                            percent.MaxCount = deviceInfo.TrafficCount.Value;
                        }
                    }
                    Program.Logger.AddLog($"GetDeviceInfo NewTrafficCount:{deviceInfo.NewTrafficCount} TrafficCount:{deviceInfo.TrafficCount} OnDownloadTraffics", LoggingLevel.Verbose);

                    percent.Counter = 0;
                    result = (Result)(byte)device.Device.GetTraffics(e.Start, e.End, e.TrafficType != null ? (LogType?)e.TrafficType : null);
                    // On success the lambda returns at once, so neither EndOperation nor SetResult
                    // runs here and the work keeps no result at this point.
                    if (result == Result.Ok) return result;
                    // A failed GetTraffics stores its code on the work and ends the operation, but
                    // the lambda then returns Ok. The caller therefore sees Ok and must read the
                    // failure from the progress entry.
                    DeviceConsole.Progressing.Progress.SetResult(userID, e.MethodID.Value, e.DeviceID, result);
                    Program.Logger.AddLog("GetTraffics OnDownloadTraffics", LoggingLevel.Verbose);

                    device.Device.EndOperation();
                }
                catch (Exception ex)
                {
                    // An exception from any device call ends the operation and reports Retry both
                    // to the tracker and to the caller.
                    Program.Logger.AddLog("End OnDownloadTraffics", ex, LoggingLevel.Normal);
                    device.Device.EndOperation();
                    DeviceConsole.Progressing.Progress.SetResult(userID, e.MethodID.Value, e.DeviceID, Result.Retry);
                    return Result.Retry;
                }


                return Result.Ok;
            });
            Program.Logger.AddLog("End OnDownloadTraffics", LoggingLevel.Verbose);


            return ret;
        }

        /// <summary>
        /// Uses the same device lookup and busy-device check as OnDownloadTraffics, then registers
        /// a work and passes it, with the access parameters, to RetrieveEmployeeInfos inside
        /// RunSafe. This method makes no access check itself.
        /// </summary>
        private Result OnRetrieveEmployeeInfos(ClientSocketService.OnRetrieveEmployeeInfosEventArgs e, int userID, bool hasNullAccess)
        {
            DeviceProfile deviceProfile = null;
            try
            {
                deviceProfile = prvPlugIns[e.DeviceID];
            }
            catch
            {
                return Result.DeviceIsNotExist;
            }

            if (DeviceConsole.Progressing.Progress.IsDeviceExist(e.DeviceID))
            {
                var works = DeviceConsole.Progressing.Progress.GetWork(null, null, e.DeviceID);
                if (works != null)
                    if (works.Any(n => n.result == null))
                        return Result.Waring;
            }

            // Unlike OnDownloadTraffics, this work is created with a fourth argument of true, and
            // IsKeepLive is not set here.
            var percent = DeviceConsole.Progressing.Progress.NewWork(userID, e.MethodID.Value, e.DeviceID, true);

            Result ret = deviceProfile.RunSafe(() => RetrieveEmployeeInfos(e, deviceProfile, percent, userID, hasNullAccess));

            return ret;
        }
    }
}
