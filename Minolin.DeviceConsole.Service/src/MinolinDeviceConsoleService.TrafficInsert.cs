/*
 * Runs the service's background and client-request work: a loop that drains queued device traffic
 * into two in-memory log tables and flushes them to the database, handlers that serve
 * client-application binaries in chunks, a device connection-state relay, a firmware-upload
 * timeout sweep, and the add/edit/remove handlers for groups. The traffic loop shares
 * prvTrafficLogsQueue and its wait handle with whatever enqueues traffic, and it feeds
 * prvTransferLogsQueue, signalling prvTransferLogsWaitHandle for each successful record it stores.
 * The update-file handlers share the PrvUIFiles cache: the check handler builds it and hands out a
 * Unique key per file, and the get handler looks files up by that key. Each group handler opens
 * its own connection and transaction, writes an audit entry inside that transaction, and updates
 * prvSchedulingCalculation only after commit.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using Solmevel.PlugInManagement;
using Solmevel.ServiceModel;
using Solmevel.ServiceProcess;
using Solmevel.Threading;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.ServerTimeMonitoring.Entity;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.Service.Properties;
using Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters;
using Minolin.DeviceConsole.Scheduling;
using Result = Minolin.DeviceConsole.ClientSocket.Result;
using System.Runtime.ExceptionServices;
using Minolin.DeviceConsole.Progressing;
using System.Xaml;
using System.Windows.Forms;

using Entity = Minolin.DeviceConsole.DbOperation.Entity;
using Action = Minolin.DeviceConsole.DbOperation.Action;
namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        /// <summary>
        /// Long-running consumer loop that batches dequeued traffic into two in-memory tables, one
        /// for successful and one for failed traffic, and flushes each when it reaches a count
        /// threshold or when the check period has passed since the first item of the current batch
        /// arrived.
        /// </summary>
        private void InsertTrafficLogThreadTarget()
        {
            TrafficData dataTraffic;
            // Rows for the batch are kept here until a flush; only traffic that is not a duplicate
            // within the batch gets a row.
            ServiceDataSet.EmployeeLogTableDataTable dataSuccessful = new ServiceDataSet.EmployeeLogTableDataTable();
            ServiceDataSet.EmployeeLogTableDataTable dataFaile = new ServiceDataSet.EmployeeLogTableDataTable();
            DeviceEmployeeSuccessFullLogTableAdapter successFullLogTableAdapter =
                new DeviceEmployeeSuccessFullLogTableAdapter();
            DeviceEmployeeFailLogTableAdapter failLogTableAdapter = new DeviceEmployeeFailLogTableAdapter();
            ServiceDataSet.EmployeeLogTableRow row = null;
            // These lists hold every dequeued item of the current batch, duplicates included, so
            // each one is marked or released after its flush.
            List<TrafficData> datasS = new List<TrafficData>();
            List<TrafficData> datasF = new List<TrafficData>();
            // Start of the current batch; both timers share this one value.
            DateTime thisTime = DateTime.Now;

            dataSuccessful.BeginLoadData();
            dataFaile.BeginLoadData();
            bool isTimeS = false;
            bool isTimeF = false;
            do
            {
                try
                {
                    if (prvTrafficLogsQueue.TryDequeue(out dataTraffic))
                    {
                        try
                        {
                            // Real-time traffic is pushed at once to each client application
                            // registered for the device whose Status is on, before any database
                            // work; a callback failure is logged and does not stop the record from
                            // being stored.
                            if (dataTraffic.IsRealTime &&
                                prvApplicationCallbacks.ContainsKey(dataTraffic.DeviceID))
                            {
                                var apps = prvApplicationCallbacks[dataTraffic.DeviceID];
                                foreach (var applicationCallbackEx in apps)
                                {
                                    if (applicationCallbackEx.Status)
                                    {
                                        var race = applicationCallbackEx;
                                        race.TrafficReceived(new Minolin.DeviceConsole.ClientSocket.Traffic()
                                        {
                                            DeviceID = dataTraffic.DeviceID,
                                            EmployeeID = null,
                                            CustomTrafficTypeCode = dataTraffic.TrafficTypeCode,
                                            EmployeeCode = dataTraffic.EmployeeCode,
                                            IdentificationType =
                                                (Minolin.DeviceConsole.ClientSocket.IdentificationType)
                                                (int) dataTraffic.IdentificationType,
                                            TrafficDate = dataTraffic.TrafficDate,
                                            TrafficType =
                                                (Minolin.DeviceConsole.ClientSocket.TrafficType)
                                                (int) dataTraffic.TrafficType,
                                            FaceShot = dataTraffic.FaceShot,
                                            IsValid = dataTraffic.IsSuccessful
                                        });
                                    }
                                }

                                Program.Logger.AddLog(
                                    $"Callback Online sucess Date : {dataTraffic.TrafficDate} Code : {dataTraffic.EmployeeCode}");
                            }
                        }
                        catch (Exception e)
                        {
                            Program.Logger.AddLog($"Callback Online Fail start",e);
                        }
                        // When both batches are empty this item opens a new batch, so the check
                        // period is measured from here rather than from the last flush.
                        if (datasS.Count == 0 && datasF.Count == 0)
                        {
                            thisTime = DateTime.Now;
                        }

                        // The row is created from the table that matches the outcome but is
                        // attached only later, after the duplicate check.
                        if (dataTraffic.IsSuccessful)
                        {
                            row = dataSuccessful.NewEmployeeLogTableRow();
                        }
                        else
                            row = dataFaile.NewEmployeeLogTableRow();

                        row.BeginEdit();
                        // Drops the sub-second part of the traffic time, e.g. 12:00:05.734 becomes
                        // 12:00:05.000, so rows compare at one-second precision.
                        row.CheckDateTime = new DateTime(dataTraffic.TrafficDate.Ticks -
                                                         dataTraffic.TrafficDate.Ticks%TimeSpan.TicksPerSecond);
                        row.DeviceID = dataTraffic.DeviceID;
                        if (dataTraffic.EmployeeCode.HasValue)
                            row.EmployeeCode = dataTraffic.EmployeeCode.Value;
                        else
                            row.SetEmployeeCodeNull();
                        if (dataTraffic.FaceShot != null)
                            row.FaceShot = dataTraffic.FaceShot;
                        else
                            row.SetFaceShotNull();
                        row.IdentificationType = (int) dataTraffic.IdentificationType;
                        row.IsTransferred = false;
                        row.IsValid = dataTraffic.IsSuccessful;
                        row.ReceiveDate = DateTime.Now;
                        row.TrafficTypeCustomCode = dataTraffic.TrafficTypeCode;
                        row.TrafficTypeID = (byte) dataTraffic.TrafficType;
                        row.AcceptChanges();
                        // The device's progress counter is advanced once for every dequeued item,
                        // whether or not its row is later kept.
                        Progress progress = Progress.GetWork(null, null, dataTraffic.DeviceID).FirstOrDefault();

                        if (progress != null)
                        {
                            progress.AtomicAddConter();
                        }

                        if (dataTraffic.IsSuccessful)
                        {
                            // A successful item is a duplicate when an item already in the batch
                            // has the same employee code and lies less than one second away in
                            // either direction, since the cast to long truncates toward zero; for
                            // example 0.9 s apart gives 0 and counts as a duplicate, 1.2 s apart
                            // gives 1 and does not.
                            if (
                                !datasS.Any(n => n.EmployeeCode == dataTraffic.EmployeeCode &&
                                                 (long) (n.TrafficDate - dataTraffic.TrafficDate).TotalSeconds == 0))
                            {
                                dataSuccessful.AddEmployeeLogTableRow(row);
                                datasS.Add(dataTraffic);
                            }
                            else
                                datasS.Add(dataTraffic);

                        }
                        else
                        {
                            // Failed traffic is checked for duplicates by device rather than by
                            // employee, using the same under-one-second rule.
                            if (
                                !datasF.Any(n => n.DeviceID == dataTraffic.DeviceID &&
                                                 (long) (n.TrafficDate - dataTraffic.TrafficDate).TotalSeconds == 0))
                            {
                                dataFaile.AddEmployeeLogTableRow(row);
                                datasF.Add(dataTraffic);
                            }
                            else
                                datasF.Add(dataTraffic);
                        }
                    }
                }
                catch (Exception e)
                {
                    Program.Logger.AddLog($"Thread Insert Traffic Log To Table in Memory Exception : {e}");
                }

                // Both flags start from the shared elapsed-time test; each is then widened by its
                // own count threshold and cleared when its table is empty. Example: with a
                // threshold of 100 and a period of 5 s, 40 successful rows flush once 5 s have
                // passed, while 100 rows flush at once.
                isTimeS = isTimeF = DateTime.Now - thisTime >= Settings.Default.TrafficQueueCheckPeriod;
                isTimeS = (dataSuccessful.Count >= Settings.Default.QueueCountThreshold || isTimeS) && dataSuccessful.Count != 0;
                isTimeF = (dataFaile.Count >= Settings.Default.QueueCountThreshold || isTimeF) && dataFaile.Count != 0;
                if (isTimeS)
                {
                    dataSuccessful.EndInit();
                    dataSuccessful.AcceptChanges();
                    dataSuccessful.EndLoadData();
                    bool issucess = true;
                    try
                    {
                        // The first insert passes false; only if it throws is the same table sent
                        // again with true, which the log messages call the checked mode.
                        successFullLogTableAdapter.InsertDeviceEmployeeSuccessFullLog(dataSuccessful, false);
                    }
                    catch (Exception e)
                    {
                        issucess = false;
                        Program.Logger.AddLog($"Thread Insert Traffic Log To Successfull Table Without Check: {e}");
                    }

                    if (!issucess)
                    {
                        try
                        {
                            successFullLogTableAdapter.InsertDeviceEmployeeSuccessFullLog(dataSuccessful, true);
                            issucess = true;
                        }
                        catch (Exception e)
                        {
                            issucess = false;
                            Program.Logger.AddLog($"Thread Insert Traffic Log To Successfull Table by Check: {e}");
                        }
                    }

                    Program.Logger.AddLog($"IsSuccess : {issucess}", Solmevel.LoggingLevel.Detail);
                    // After a stored batch, each successful item is queued for transfer and the
                    // transfer consumer is woken; the item is then marked against its device's
                    // progress and released.
                    if (issucess)
                    {
                        foreach (TrafficData trafficData in datasS)
                        {
                            Program.Logger.AddLog($"trafficMark.Mark", Solmevel.LoggingLevel.Detail);
                            if (trafficData.IsSuccessful)
                            {
                                Program.Logger.AddLog("Enqueue");
                                prvTransferLogsQueue.Enqueue(new ImportSqlLogData()
                                {
                                    ID = trafficData.DeviceID,
                                    IdenType = (IdentificationType)(int)trafficData.IdentificationType,
                                    DeviceName =
                                        (string) prvPlugIns[trafficData.DeviceID].Device.Tag,
                                    EmployeeCode = trafficData.EmployeeCode.Value,
                                    FaceShot = trafficData.FaceShot,
                                    TrafficDate = trafficData.TrafficDate,
                                    TrafficType = (Minolin.DeviceConsole.ClientSocket.TrafficType)(int)trafficData.TrafficType,
                                    TrafficTypeCode = trafficData.TrafficTypeCode
                                });
                                prvTransferLogsWaitHandle.Set();
                            }

                            trafficData.Mark(Progress.GetWork(null, null, trafficData.DeviceID).FirstOrDefault());
                            Program.Logger.AddLog($"prvTransferLogsQueue", Solmevel.LoggingLevel.Detail);
                            trafficData.Release();
                        }
                    }
                    else
                    {
                        // When both insert attempts failed, each item still advances its device's
                        // progress counter, and once Proscess() reports above 98 the work is given
                        // a Successful result; every item is released either way.
                        foreach (TrafficData trafficData in datasS)
                        {
                            Progress progress =
                                Progress.GetWork(null, null, trafficData.DeviceID).FirstOrDefault();
                            if (progress != null)
                            {
                                progress.AtomicAddConter();
                                if (progress.Proscess() > 98)
                                {
                                    Progress.SetResult(progress.UserID, progress.MethodID.Value, progress.DeviceID, Result.Successful);
                                }
                            }

                            trafficData.Release();
                        }
                    }

                    // Resetting the list, the table and the batch start, then reopening load mode,
                    // readies the next successful batch; the reset of thisTime also restarts the
                    // timer for a failed batch that is still open.
                    datasS.Clear();
                    dataSuccessful.Clear();
                    thisTime = DateTime.Now;
                    dataSuccessful.BeginLoadData();
                }

                if (isTimeF)
                {
                    dataFaile.EndInit();
                    dataFaile.AcceptChanges();
                    dataFaile.EndLoadData();
                    bool issucess = true;
                    try
                    {
                        // Failed rows take the same two-step insert as the successful ones.
                        failLogTableAdapter.InsertDeviceEmployeeFailLog(dataFaile, false);
                    }
                    catch (Exception e)
                    {
                        issucess = false;

                        Program.Logger.AddLog(
                            $"Thread Insert Traffic Log To Fail Table Without Check: {e}");
                    }

                    if (!issucess)
                    {
                        try
                        {
                            failLogTableAdapter.InsertDeviceEmployeeFailLog(dataFaile, true);
                            issucess = true;
                        }
                        catch (Exception e)
                        {
                            issucess = false;
                            Program.Logger.AddLog($"Thread Insert Traffic Log To Fail Table by Check: {e}");
                        }
                    }

                    // Failed traffic is only marked and released on success; it is never queued
                    // for transfer.
                    if (issucess)
                    {
                        foreach (TrafficData trafficData in datasF)
                        {
                            trafficData.Mark(Progress.GetWork(null, null, trafficData.DeviceID).FirstOrDefault());
                            trafficData.Release();
                        }
                    }
                    else
                    {
                        foreach (TrafficData trafficData in datasF)
                        {
                            Progress progress =
                                Progress.GetWork(null, null, trafficData.DeviceID).FirstOrDefault();
                            if (progress != null)
                            {
                                progress.AtomicAddConter();
                                if (progress.Proscess() > 98)
                                {
                                    Progress.SetResult(progress.UserID, progress.MethodID.Value, progress.DeviceID, Result.Successful);
                                }
                            }
                            trafficData.Release();
                        }
                    }

                    datasF.Clear();
                    dataFaile.Clear();
                    thisTime = DateTime.Now;
                    dataFaile.BeginLoadData();
                }

                // Sleeps only when nothing is left to dequeue, waking early when a producer sets
                // the handle or after one check period so a time-based flush can still happen.
                if (prvTrafficLogsQueue.IsEmpty)
                {
                    prvTrafficLogsWaitHandle.WaitOne(Settings.Default.TrafficQueueCheckPeriod);
                }
            } while (!Program.IsStopping);
        }

        /// <summary>
        /// Answers a client's request for the list of updatable application files, building the
        /// PrvUIFiles cache on first use from the install directory given by the Path value under
        /// the App Paths registry key. The cache stays null, and RecordNotFound is returned, while
        /// the key, the value or the directory is missing; once built it is reused and not
        /// refreshed.
        /// </summary>
        private void PrvClientSocketService_OnCheckUpdateUI(object sender,
            ClientSocketService.OnCheckUpdateUIEventArgs e)
        {
            if (PrvUIFiles == null)
            {
                var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\App Paths\Minolin Device Console");

                if (key != null)
                {
                    string dir = key.GetValue("Path").ToString();

                    if (!string.IsNullOrEmpty(dir))
                    {
                        if (Directory.Exists(dir))
                        {
                            DirectoryInfo directory = new DirectoryInfo(dir);

                            // The trailing backslash makes dir.Length point just past the
                            // separator, which the SubPath computation below relies on.
                            if (!dir.EndsWith("\\"))
                            {
                                dir += "\\";
                            }

                            int substringLength = 0;
                            // All .dll and .exe files at every depth below the install directory
                            // are included.
                            var result = directory.EnumerateFiles("*", SearchOption.AllDirectories);

                            var files = result.Where(n => n.Extension == ".dll" || n.Extension == ".exe");
                            PrvUIFiles = new List<UpdateFileUIInfo>();
                            foreach (var fileInfo in files)
                            {
                                substringLength = 0;
                                // SubPath is the file's directory relative to the install
                                // directory, with a leading backslash for subfolders and empty at
                                // the top level. Example: dir "C:\App\" (length 7); a file in
                                // "C:\App\Sub" gets Substring(6) = "\Sub", and a file in "C:\App"
                                // gets Substring(6) = "".
                                if (!fileInfo.DirectoryName.EndsWith("\\"))
                                {
                                    substringLength++;
                                }

                                var verioInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(fileInfo.FullName);
                                PrvUIFiles.Add(new UpdateFileUIInfo()
                                {
                                    Unique = Guid.NewGuid().ToString(),
                                    FileInfo = fileInfo,
                                    FileVersionInfo = verioInfo,
                                    SubPath = fileInfo.DirectoryName.Substring(
                                        dir.Length - substringLength),

                                    Name = fileInfo.Name,
                                    Version = verioInfo.FileVersion != null
                                        ? Version.Parse(verioInfo.FileVersion)
                                        : new System.Version(1, 0, 0, 0),
                                    Size = (int) fileInfo.Length,
                                    LastUpdate = fileInfo.LastWriteTime
                                });
                            }
                        }
                    }
                }
            }

            if (PrvUIFiles != null)
            {
                // The reply carries only descriptive fields; the FileInfo and FileVersionInfo stay
                // on the service side.
                e.Files = (from n in PrvUIFiles
                    select new Minolin.DeviceConsole.ClientSocket.UpdateFileUI()
                    {
                        Unique = n.Unique,
                        Name = n.Name,
                        Size = n.Size,
                        LastUpdate = n.LastUpdate,
                        SubPath = n.SubPath,
                        Version = n.Version
                    }).ToList();
                e.Result = Result.Successful;
            }
            else
            {
                e.Result = Result.RecordNotFound;
            }
        }

        /// <summary>
        /// Returns one zero-based part of a cached file, TransferPart bytes long except for the
        /// final part, so a client fetches a file by asking for parts 0, 1, 2 and so on until
        /// IsLastPart is set. An unknown Unique key or a part past the end yields InvalidParameters
        /// with IsLastPart set.
        /// </summary>
        private void PrvClientSocketService_OnGetUpdateUI(object sender, ClientSocketService.OnGetUpdateUIEventArgs e)
        {
            var filePath = PrvUIFiles?.FirstOrDefault(n => n.Unique == e.FileUI?.Unique);

            if (filePath != null)
            {
                // Example with TransferPart 1000 and a 2500-byte file: part 0 reads bytes 0 to
                // 999, part 2 is flagged last and reads 500 bytes, and part 3 fails the length
                // test. When the length is an exact multiple, such as 2000, part 1 is not flagged
                // last and a request for part 2 gets InvalidParameters with IsLastPart set.
                if (filePath.FileInfo.Length > TransferPart * e.Part)
                {
                    byte[] ff = new byte[TransferPart];
                    int countRead = TransferPart;
                    e.IsLastPart = filePath.FileInfo.Length < TransferPart * (e.Part + 1);
                    if (e.IsLastPart)
                    {
                        countRead = ((int) filePath.FileInfo.Length) - TransferPart * e.Part;
                    }

                    using (FileStream file = new FileStream(filePath.FileInfo.FullName, FileMode.Open,
                        FileAccess.Read))
                    {
                        file.Seek(TransferPart * e.Part, SeekOrigin.Begin);
                        // Read may return fewer bytes than asked, so the count it returns, not the
                        // planned count, decides how much of the buffer is sent.
                        countRead = file.Read(ff, 0, countRead);
                    }

                    e.File = ff.Take(countRead).ToArray();
                }
                else
                {
                    e.IsLastPart = true;
                    e.Result = Result.InvalidParameters;
                }
            }
            else
            {
                e.IsLastPart = true;
                e.Result = Result.InvalidParameters;
            }
        }

        /// <summary>
        /// A device plug-in reports a new connection state: the registered client applications of
        /// that device whose Status is on are told, off the raiser's thread so a slow or failing
        /// callback does not hold the plug-in.
        /// </summary>
        private void p_ConnectionStateChanged(object sender, Solmevel.PlugInManagement.ConnectionStateChangedEventArgs e)
        {
            ThreadPool.QueueUserWorkItem(x =>
            {
                try
                {
                    // The plug-in entry is found by reference equality between its Device and the
                    // event sender; an unknown sender is dropped.
                    var profile = prvPlugIns.FirstOrDefault(n => ReferenceEquals(n.Value?.Device, sender));
                    if (profile.Value == null)
                        return;
                    Program.Logger.AddLog("Device " + profile.Key + " connection state: " + e.ConnectionState, Solmevel.LoggingLevel.Verbose);
                    List<ApplicationCallbackEx> callbacks;
                    if (!prvApplicationCallbacks.TryGetValue(profile.Key, out callbacks))
                        return;
                    // The list is copied before the loop so the enumeration works on a fixed set
                    // of callbacks, and one client's failure is logged without stopping the
                    // others.
                    foreach (var callback in callbacks.Where(n => n.Status).ToList())
                    {
                        try
                        {
                            callback.Callback.DeviceConnectionStateChange(profile.Key, (Minolin.DeviceConsole.ClientSocket.DeviceConnectionState)(int)e.ConnectionState);
                        }
                        catch (Exception exception)
                        {
                            Program.Logger.AddLog("DeviceConnectionStateChange to " + callback.Address, exception);
                        }
                    }
                }
                catch (Exception exception)
                {
                    Program.Logger.AddLog("Device connection state", exception);
                }
            });
        }

        /// <summary>
        /// Timer callback that abandons firmware streams idle for more than five seconds since
        /// their last send: each such entry is removed, its stream closed and disposed, and the
        /// file at its Address deleted. Entries with no LastSend yet are never removed here.
        /// </summary>
        private void StreamFirmwareTimeout(object input)
        {
            long datetime = DateTime.Now.Ticks;
            var timeout = new TimeSpan(0, 0, 5).Ticks;
            // The matches are copied into a list first because entries are removed from the same
            // dictionary inside the loop.
            var start = prvStreamFirmwareDevices.Where(n => n.Value.LastSend.HasValue &&
                                                            datetime - n.Value.LastSend.Value > timeout).ToList();
            foreach (KeyValuePair<int, Firmware> keyValuePair in start)
            {
                prvStreamFirmwareDevices.Remove(keyValuePair.Key);
                keyValuePair.Value.StreamFirmware.Close();
                keyValuePair.Value.StreamFirmware.Dispose();
                File.Delete(keyValuePair.Value.Address);
            }

            // The timer is re-armed as a one-shot five-second timer (period -1 disables repeats)
            // only while streams remain, so it stops on its own once none are left.
            if (prvStreamFirmwareDevices.Count > 0)
            {
                prvStreamFirmwareTimeout.Change(5000, -1);
            }
        }

        /// <summary>
        /// Adds a group inside one RepeatableRead transaction shared by the group and group-access
        /// adapters, after the access rules are checked: user 1 skips them, others need access to
        /// the parent group, or the null-parent access flag when the group has no parent.
        /// </summary>
        private void prvClientSocketService_OnAddGroup(object sender, ClientSocketService.OnAddGroupEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnAddGroupEventArgs>(
                (int userID, bool hasNullAccess) =>
                {
                    GroupTableAdapter groupTableAdapter = new GroupTableAdapter();
                    // The connection is opened by hand so both adapters can use it and enlist in
                    // the same transaction.
                    var conn = groupTableAdapter.Connection;
                    try
                    {
                        conn.Open();
                    }
                    catch (Exception exception)
                    {
                        Program.Logger.AddLog($"Connot open connection", exception);
                        return Result.SQLServerConnectionTimeout;
                    }

                    GroupAccessTableAdapter groupAccessTableAdapter = new GroupAccessTableAdapter();
                    var trans = conn.BeginTransaction(System.Data.IsolationLevel.RepeatableRead);
                    groupTableAdapter.Transaction = trans;
                    groupAccessTableAdapter.Connection = conn;
                    groupAccessTableAdapter.Transaction = trans;
                    try
                    {
                        #region Optimize

                        Dictionary<int, Minolin.DeviceConsole.ClientSocket.Scheduling> schedulings =
                            new Dictionary<int, Minolin.DeviceConsole.ClientSocket.Scheduling>();
                        ServiceDataSet.GroupDataTable groups = groupTableAdapter.GetGroups();
                        // GroupSync serializes the access check and the insert across concurrent
                        // add requests.
                        lock (GroupSync)
                        {
                            if (userID != 1)
                            {
                                if (e.Group.ParentID != null)
                                {
                                    if (groupAccessTableAdapter.CheckUserHasAccessGroup(userID,
                                            e.Group.ParentID.Value) == 0)
                                    {
                                        return Result.AccessDenied;
                                    }
                                }
                                else if (!hasNullAccess)
                                {
                                    return Result.AccessDenied;
                                }
                            }

                            // AddGroup does the insert with both adapters and the schedulings
                            // dictionary; a non-Successful result rolls back and is returned to
                            // the client unchanged.
                            Result result = AddGroup(e.Group, userID, groupTableAdapter,
                                groupAccessTableAdapter, schedulings);
                            if (result != Result.Successful)
                            {
                                trans.Rollback();
                                return result;
                            }
                        }

                        // The audit entry is written in the same transaction, so it commits or
                        // rolls back together with the new group.
                        AddLog(userID,
                            Entity.Group,
                            Action.Add,
                            prvClientSocketService.OperationContext,
                            trans);

                        trans.Commit();
                        // Clearing trans after commit keeps the catch block from rolling back a
                        // committed transaction if the scheduling update below throws.
                        trans = null;
                        // The scheduling calculation learns of the group only after the database
                        // commit has succeeded.
                        prvSchedulingCalculation.AddGroup(e.Group);
                        #endregion
                    }
                    catch (Exception expetion)
                    {
                        // Exceptions are turned into a client result through GetResultByException
                        // for the Add action.
                        trans?.Rollback();
                        Result result = GetResultByException(expetion, Action.Add);
                        Program.Logger.AddLog($"OnAddGroup", expetion, Solmevel.LoggingLevel.Warning);
                        return result;
                    }
                    finally
                    {
                        conn.Close();
                    }


                    return Result.Successful;
                }, e, false);
        }

        /// <summary>
        /// Edits a group inside a ReadUncommitted transaction: the new scheduling must validate,
        /// the new name must not be reported as a duplicate, and users other than 1 need access to
        /// the original group.
        /// </summary>
        private void prvClientSocketService_OnEditGroup(object sender, ClientSocketService.OnEditGroupEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnEditGroupEventArgs>(
                (userID, hasNullAccess) =>
                {
                    GroupTableAdapter groupTableAdapter = new GroupTableAdapter();
                    var conn = groupTableAdapter.Connection;
                    try
                    {
                        conn.Open();
                    }
                    catch (Exception e1)
                    {
                        Program.Logger.AddLog($"Connot open connection", e1);
                        return Result.SQLServerConnectionTimeout;

                    }

                    var trans = conn.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted);

                    groupTableAdapter.Transaction =trans;
                    try
                    {
                        if (e.NewGroup.Scheduling != null && !e.NewGroup.Scheduling.Validate())
                            return Result.InvalidParameters;

                        // GetDuplicateGroup receives the new name, the original ID and the new
                        // parent; any count above zero is reported as DuplicateName.
                        if (Convert.ToInt32(groupTableAdapter.GetDuplicateGroup(e.NewGroup.Name, e.OriginalGroup.ID,
                                    e.NewGroup.ParentID)) > 0)
                        {
                            return Result.DuplicateName;
                        }

                        if (userID != 1 &&
                            new GroupAccessTableAdapter().CheckUserHasAccessGroup(userID,
                                e.OriginalGroup.ID) == 0)
                        {
                            return Result.AccessDenied;
                        }

                        // The original ID, name and parent are passed alongside the new values,
                        // and zero affected rows is reported as RecordNotFound.
                        if (groupTableAdapter.UpdateGroup(e.NewGroup.Name,
                                e.NewGroup.ParentID,
                                e.NewGroup.Scheduling?.Serialize(),
                                e.NewGroup.PublicMessage,
                                e.OriginalGroup.ID, e.OriginalGroup.Name,
                                e.OriginalGroup.ParentID) == 0)
                        {
                            return Result.RecordNotFound;
                        }

                        AddLog(userID,
                            Entity.Group,
                            Action.Edit,
                            prvClientSocketService.OperationContext,
                            trans);

                        trans.Commit();
                        // The edited group carries no ID of its own, so the original ID is copied
                        // onto it before the scheduling calculation is updated.
                        e.NewGroup.ID = e.OriginalGroup.ID;
                        prvSchedulingCalculation.EditGroup(e.NewGroup);
                    }
                    catch (Exception exception)
                    {
                        trans.Rollback();
                        Result result = GetResultByException(exception, Action.Edit);
                        Program.Logger.AddLog($"OnEditGroup", exception);
                        return result;
                    }
                    finally
                    {
                        conn.Close();
                    }

                    return Result.Successful;
                }, e, false);
        }

        /// <summary>
        /// Removes a group inside a ReadUncommitted transaction, checking access for users other
        /// than 1 and validating any attached scheduling before the delete.
        /// </summary>
        private void prvClientSocketService_OnRemoveGroup(object sender, ClientSocketService.OnRemoveGroupEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnRemoveGroupEventArgs>(
                (userID, hasNullAccess) =>
                {
                    GroupTableAdapter groupTableAdapter = new GroupTableAdapter();

                    var conn = groupTableAdapter.Connection;
                    try
                    {
                        conn.Open();
                    }
                    catch (Exception exception)
                    {
                        Program.Logger.AddLog($"Connot open connection", exception, Solmevel.LoggingLevel.Warning);
                        return Result.SQLServerConnectionTimeout;
                    }
                    var trans = conn.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted);

                    groupTableAdapter.Transaction = trans;
                    GroupAccessTableAdapter groupAccessTableAdapter = new GroupAccessTableAdapter();
                    try
                    {
                        if (userID != 1 &&
                            groupAccessTableAdapter.CheckUserHasAccessGroup(userID, e.Group.ID) == 0)
                        {
                            return Result.AccessDenied;
                        }

                        if (e.Group.Scheduling != null && !e.Group.Scheduling.Validate())
                            return Result.InvalidParameters;
                        // The delete is matched on ID, name and parent; zero affected rows is
                        // reported as RecordNotFound.
                        if (groupTableAdapter.DeleteGroup(e.Group.ID, e.Group.Name, e.Group.ParentID) == 0)
                        {
                            return Result.RecordNotFound;
                        }


                        AddLog(userID,
                            Entity.Group,
                            Action.Remove,
                            prvClientSocketService.OperationContext,
                            trans);

                        trans.Commit();
                        // As in the add handler, trans is cleared after commit so a failure in the
                        // scheduling update does not lead to a rollback of the committed delete.
                        trans = null;
                        prvSchedulingCalculation.DeleteGroup(e.Group);
                    }
                    catch (Exception exception)
                    {
                        trans?.Rollback();
                        Result result = GetResultByException(exception, Action.Remove);
                        Program.Logger.AddLog($"OnRemoveGroup", exception);
                        return result;
                    }
                    finally
                    {
                        conn.Close();
                    }

                    return Result.Successful;
                }, e, false);
        }
    }
}
