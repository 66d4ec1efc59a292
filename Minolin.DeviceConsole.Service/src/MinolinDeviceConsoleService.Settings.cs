/*
 * Serves client-socket requests to read and write the service's settings, report the database
 * version, cancel and poll per-user background work, log a user out and start the service manager.
 * Every handler passes a lambda to RunWithCheck; the lambda receives the caller's userID and
 * returns a Result code. Settings are stored as name/value text rows and accessed through
 * SettingsTableAdapter. The write path updates each supplied value inside one transaction,
 * together with an audit entry, and also starts or stops the shared timer
 * prvArchiveTrafficLogTimer. The read path parses each row back into a typed Setting, and the
 * progress handlers share the per-user work entries kept by Progressing.Progress.
 */
using System;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceProcess;
using System.Threading;
using Solmevel;
using static Solmevel.ProgramHelper;
using Solmevel.ServiceModel;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.ServerTimeMonitoring.Entity;
using Minolin.Installer;

using Entity = Minolin.DeviceConsole.DbOperation.Entity;
using Action = Minolin.DeviceConsole.DbOperation.Action;
using Settings = Minolin.DeviceConsole.Service.ServiceHost.Settings;
namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        #region Events

        #region Setting

        /// <summary>
        /// Writes the values carried in e.Setting to the settings table, one UpdateSetting call per
        /// setting name, all inside a single transaction that is committed only after every update
        /// and the audit entry succeed. Each failure case returns its own Result code: a closed
        /// database gives CannotConnectToDatabase, a missing name row gives InvaildSetting, a
        /// schedule that fails validation gives InvalidScheduling, and any exception gives
        /// DataBaseProccessError.
        /// </summary>
        private void prvClientSocketService_OnSetSetting(object sender, ClientSocketService.OnSetSettingEventArgs e)
        {
            // The lambda's Result is the outcome of the request. hasNullAccess is not consulted by
            // this handler.
            RunWithCheck(
                (userID, hasNullAccess) =>
                {
                    var adapter = new ServiceDataSetTableAdapters.SettingsTableAdapter();
                    var cn = adapter.Connection;
                    try
                    {
                        // Opening is kept in its own try so that a connection failure is reported
                        // as CannotConnectToDatabase rather than as a processing error, and no
                        // transaction is begun on a closed connection.
                        cn.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Connot open connection", ex);
                        return Result.CannotConnectToDatabase;
                    }
                    // All updates and the audit log share this one transaction, so a failure
                    // partway through can be undone with Rollback instead of leaving only some
                    // settings changed.
                    var tr = cn.BeginTransaction(IsolationLevel.ReadUncommitted);
                    // The adapter's commands must be bound to the transaction, or the updates
                    // would run outside it and Rollback would not undo them.
                    adapter.Transaction = tr;
                    try
                    {
                        // A null or empty DefaultPassword means "leave the stored password
                        // unchanged", so no update is attempted for it.
                        if (!string.IsNullOrEmpty(e.Setting.DefaultPassword))
                        {
                            // UpdateSetting returns the number of rows it changed. Zero means no
                            // row has this name, which the handler treats as an invalid setting
                            // and does not insert.
                            if (adapter.UpdateSetting(e.Setting.DefaultPassword, "DefaultPassword") == 0)
                            {
                                Program.Logger.AddLog("Setting DefaultPassword not found", LoggingLevel.Warning);
                                return Result.InvaildSetting;
                            }
                        }

                        // Nullable settings follow one pattern: a null value leaves the row
                        // untouched, and a present value is stored as its ToString text. For
                        // example, MaxBackupCount = 5 is written as "5" to the row named
                        // "MaxBackupCount".
                        if (e.Setting.MaxBackupCount.HasValue)
                        {
                            if (adapter.UpdateSetting(e.Setting.MaxBackupCount.Value.ToString(), "MaxBackupCount") ==
                                0)
                            {
                                Program.Logger.AddLog("Setting MaxBackupCount not found", LoggingLevel.Warning);
                                // Rollback undoes any settings this call already updated, such as
                                // a DefaultPassword written just before, so the request changes
                                // nothing when it fails.
                                tr.Rollback();
                                return Result.InvaildSetting;
                            }
                        }

                        if (e.Setting.MaxBackupDay.HasValue)
                        {
                            if (adapter.UpdateSetting(e.Setting.MaxBackupDay.Value.ToString(), "MaxBackupDay") == 0)
                            {
                                Program.Logger.AddLog("Setting MaxBackupDay not found", LoggingLevel.Warning);
                                tr.Rollback();
                                return Result.InvaildSetting;
                            }
                        }

                        if (e.Setting.MaxLogCount.HasValue)
                        {
                            if (adapter.UpdateSetting(e.Setting.MaxLogCount.Value.ToString(), "MaxLogCount") == 0)
                            {
                                Program.Logger.AddLog("Setting MaxLogCount not found", LoggingLevel.Warning);
                                tr.Rollback();
                                return Result.InvaildSetting;
                            }
                        }

                        if (e.Setting.MaxLogDay.HasValue)
                        {
                            if (adapter.UpdateSetting(e.Setting.MaxLogDay.Value.ToString(), "MaxLogDay") == 0)
                            {
                                Program.Logger.AddLog("Setting MaxLogDay not found", LoggingLevel.Warning);
                                tr.Rollback();
                                return Result.InvaildSetting;
                            }
                        }

                        if (e.Setting.TrafficSearchResultOutPut.HasValue)
                        {
                            if (
                                adapter.UpdateSetting(e.Setting.TrafficSearchResultOutPut.Value.ToString(),
                                    "TrafficSearchResultOutPut") == 0)
                            {
                                Program.Logger.AddLog("Setting TrafficSearchResultOutPut not found",
                                    LoggingLevel.Warning);
                                tr.Rollback();
                                return Result.InvaildSetting;
                            }
                        }

                        if (e.Setting.PersonnelSearchResultOutPut.HasValue)
                        {
                            if (
                                adapter.UpdateSetting(e.Setting.PersonnelSearchResultOutPut.Value.ToString(),
                                    "PersonnelSearchResultOutPut") == 0)
                            {
                                Program.Logger.AddLog("Setting PersonnelSearchResultOutPut not found",
                                    LoggingLevel.Warning);
                                tr.Rollback();
                                return Result.InvaildSetting;
                            }
                        }

                        if (e.Setting.DeviceSearchResultOutPut.HasValue)
                        {
                            if (
                                adapter.UpdateSetting(e.Setting.DeviceSearchResultOutPut.Value.ToString(),
                                    "DeviceSearchResultOutPut") == 0)
                            {
                                Program.Logger.AddLog("Setting DeviceSearchResultOutPut not found",
                                    LoggingLevel.Warning);
                                tr.Rollback();
                                return Result.InvaildSetting;
                            }
                        }

                        if (e.Setting.MaxWrongPasswordCount.HasValue)
                        {
                            if (
                                adapter.UpdateSetting(e.Setting.MaxWrongPasswordCount.Value.ToString(),
                                    "MaxWrongPasswordCount") == 0)
                            {
                                Program.Logger.AddLog("Setting MaxWrongPasswordCount not found", LoggingLevel.Warning);
                                tr.Rollback();
                                return Result.InvaildSetting;
                            }
                        }

                        if (e.Setting.ResetFailCountDuration.HasValue)
                        {
                            if (
                                adapter.UpdateSetting(e.Setting.ResetFailCountDuration.Value.ToString(),
                                    "ResetFailCountDuration") == 0)
                            {
                                Program.Logger.AddLog("Setting ResetFailCountDuration not found", LoggingLevel.Warning);
                                tr.Rollback();
                                return Result.InvaildSetting;
                            }
                        }

                        if (e.Setting.UserLockDuration.HasValue)
                        {
                            if (
                                adapter.UpdateSetting(e.Setting.UserLockDuration.Value.ToString(), "UserLockDuration") ==
                                0)
                            {
                                Program.Logger.AddLog("Setting UserLockDuration not found", LoggingLevel.Warning);
                                tr.Rollback();
                                return Result.InvaildSetting;
                            }
                        }

                        if (e.Setting.TokenExpirationTimeout.HasValue)
                        {
                            if (
                                adapter.UpdateSetting(e.Setting.TokenExpirationTimeout.Value.ToString(),
                                    "TokenExpirationTimeout") == 0)
                            {
                                Program.Logger.AddLog("Setting TokenExpirationTimeout not found", LoggingLevel.Warning);
                                tr.Rollback();
                                return Result.InvaildSetting;
                            }
                        }

                        // Scheduling rows are written only when the matching enabled flag is set.
                        // When the flag is false, the stored schedule is kept as it was.
                        if (e.Setting.IsBackupSchedulingEnabled)
                        {
                            // A null schedule skips validation. Only a schedule that is present
                            // and fails Validate stops the request with InvalidScheduling.
                            if (e.Setting.BackupScheduling != null && !e.Setting.BackupScheduling.Validate())
                            {
                                tr.Rollback();
                                return Result.InvalidScheduling;
                            }
                            // With a null schedule, the null-conditional call passes null as the
                            // value, so the row is still updated, not skipped.
                            if (adapter.UpdateSetting(e.Setting.BackupScheduling?.Serialize(), "BackupScheduling") == 0)
                            {
                                Program.Logger.AddLog("Setting BackupScheduling not found", LoggingLevel.Warning);
                                tr.Rollback();
                                return Result.InvaildSetting;
                            }
                        }

                        // This follows the same rules as the backup schedule: it is written only
                        // when enabled, a present schedule must pass Validate, and a null schedule
                        // passes null as the value.
                        if (e.Setting.IsTrafficDownloadSchedulingEnabled)
                        {
                            if (e.Setting.TrafficDownloadScheduling != null &&
                                !e.Setting.TrafficDownloadScheduling.Validate())
                            {
                                tr.Rollback();
                                return Result.InvalidScheduling;
                            }
                            if (
                                adapter.UpdateSetting(e.Setting.TrafficDownloadScheduling?.Serialize(),
                                    "TrafficDownloadScheduling") == 0)
                            {
                                Program.Logger.AddLog("Setting TrafficDownloadScheduling not found",
                                    LoggingLevel.Warning);
                                tr.Rollback();
                                return Result.InvaildSetting;
                            }
                        }

                        if (e.Setting.EmployeeMaxWrongPasswordCount.HasValue)
                        {
                            if (
                                adapter.UpdateSetting(e.Setting.EmployeeMaxWrongPasswordCount.Value.ToString(),
                                    "EmployeeMaxWrongPasswordCount") == 0)
                            {
                                Program.Logger.AddLog("Setting EmployeeMaxWrongPasswordCount not found", LoggingLevel.Trace);
                                tr.Rollback();
                                return Result.InvaildSetting;
                            }
                        }

                        if (e.Setting.EmployeeLockDuration.HasValue)
                        {
                            // Settings.EmployeeLockDuration.ToString() gives the enum member's
                            // name, so this targets the same row name a string literal would.
                            if (adapter.UpdateSetting(e.Setting.EmployeeLockDuration.Value.ToString(), Settings.EmployeeLockDuration.ToString()) == 0)
                            {
                                Program.Logger.AddLog("Setting EmployeeLockDuration not found", LoggingLevel.Warning);
                                tr.Rollback();
                                return Result.InvaildSetting;
                            }
                        }

                        if (e.Setting.EmployeeResetFailCountDuration.HasValue)
                        {
                            if (adapter.UpdateSetting(e.Setting.EmployeeResetFailCountDuration.Value.ToString(), Settings.EmployeeResetFailCountDuration.ToString()) == 0)
                            {
                                Program.Logger.AddLog("Setting EmployeeResetFailCountDuration not found", LoggingLevel.Warning);
                                tr.Rollback();
                                return Result.InvaildSetting;
                            }
                        }

                        // This flag is not nullable, so it is written on every request, as the
                        // text "True" or "False" that the read path later parses with bool.Parse.
                        if (adapter.UpdateSetting(e.Setting.IsActiveArchiveTrafficLog.ToString(), "IsActiveArchiveTrafficLog") == 0)
                        {
                            Program.Logger.AddLog("Setting IsActiveArchiveTrafficLog not found", LoggingLevel.Warning);
                            tr.Rollback();
                            return Result.InvaildSetting;
                        }

                        // The archive timer is shared service state. Enabling the archive arms it,
                        // and disabling it stops it.
                        if (e.Setting.IsActiveArchiveTrafficLog)
                        {
                            if (prvArchiveTrafficLogTimer == null)
                            {
                                // The timer is created only once, on first enable, with
                                // ArchiveTrafficLog as its callback. Later enables reuse the same
                                // instance.
                                prvArchiveTrafficLogTimer = new Timer(ArchiveTrafficLog);
                            }
                            // Due time one hour, period infinite: ArchiveTrafficLog runs once, one
                            // hour after this call, and the timer does not repeat unless it is
                            // changed again. Each enabling request restarts that one-hour
                            // countdown.
                            prvArchiveTrafficLogTimer.Change(new TimeSpan(1,0,0), Timeout.InfiniteTimeSpan);
                        }
                        else
                        {
                            if (prvArchiveTrafficLogTimer != null)
                            {
                                // An infinite due time and an infinite period stop the timer
                                // without disposing it, so a later enable can rearm it with
                                // Change.
                                prvArchiveTrafficLogTimer.Change(Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
                            }
                        }

                        // Written on every request regardless of the archive flag, using the
                        // value's ToString text.
                        if (adapter.UpdateSetting(e.Setting.ArchiveTrafficLogBeforeDaysAgo.ToString(), "ArchiveTrafficLogBeforeDaysAgo") == 0)
                        {
                            Program.Logger.AddLog("Setting ArchiveTrafficLogBeforeDaysAgo not found", LoggingLevel.Warning);
                            tr.Rollback();
                            return Result.InvaildSetting;
                        }

                        // The audit record is written with the same transaction, so it is
                        // committed or rolled back together with the setting changes.
                        AddLog(userID, Entity.Setting, Action.Edit, prvClientSocketService.OperationContext,
                            tr);
                        // Commit is reached only after every update above has matched a row, so a
                        // successful return means all supplied settings were stored.
                        tr.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Any exception, from an update, the timer or the audit log, undoes the
                        // transaction and is reported as DataBaseProccessError.
                        tr.Rollback();
                        Program.Logger.AddLog("OnSetSetting", ex);
                        return Result.DataBaseProccessError;
                    }
                    finally
                    {
                        // The finally block also runs on the early InvaildSetting and
                        // InvalidScheduling returns inside the try, so the connection is closed on
                        // every path after it was opened.
                        cn.Close();
                    }
                    return Result.Successful;
                }, e);
        }

        /// <summary>
        /// Reads every settings row and fills a new Setting in e.Setting. Each value is found by
        /// its enum member name and parsed to its typed property. Empty values leave the property
        /// unset, a broken backup schedule yields InvalidScheduling with e.Setting set to null, and
        /// any other failure yields DataBaseProccessError.
        /// </summary>
        private void prvClientSocketService_OnGetSetting(object sender, ClientSocketService.OnGetSettingEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) =>
            {
                var adapter = new ServiceDataSetTableAdapters.SettingsTableAdapter();
                var cn = adapter.Connection;
                try
                {
                    cn.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex);
                    return Result.CannotConnectToDatabase;
                }
                try
                {
                    // One query loads every name/value row. Each setting below is then picked from
                    // this in-memory result, with no further database access.
                    var settings = adapter.GetSettings();
                    // A fresh Setting is assigned before parsing, so on an exception later in this
                    // block the caller may see a partly filled object.
                    e.Setting = new Setting();
                    // Enum.GetName on the cast value returns the member's name, for example
                    // "DefaultPassword", which is the row name the write path uses. First throws
                    // when no row has that name, and the catch below turns that into
                    // DataBaseProccessError.
                    e.Setting.DefaultPassword =
                        settings.First(
                            n => n.Name == Enum.GetName(typeof (Settings), (int) Settings.DefaultPassword)).Value;
                    var strMaxBackupCount =
                        settings.First(
                            n => n.Name == Enum.GetName(typeof(Settings), (int)Settings.MaxBackupCount)).Value;
                    // A null or empty stored value leaves the property unset, so an unconfigured
                    // setting reads back as "no value" rather than zero.
                    if (!string.IsNullOrEmpty(strMaxBackupCount))
                    {
                        e.Setting.MaxBackupCount = int.Parse(strMaxBackupCount);

                    }
                    var strMaxBackupDay = settings.First(
                            n => n.Name == Enum.GetName(typeof(Settings), (int)Settings.MaxBackupDay)).Value;
                    if (!string.IsNullOrEmpty(strMaxBackupDay))
                    {
                        e.Setting.MaxBackupDay = int.Parse(strMaxBackupDay);
                    }

                    var strMaxLogDay = settings.First(
                            n => n.Name == Enum.GetName(typeof(Settings), (int)Settings.MaxLogDay)).Value;
                    if (!string.IsNullOrEmpty(strMaxLogDay))
                    {
                        // byte.Parse accepts only 0 to 255. A stored "300" raises
                        // OverflowException, and non-numeric text raises FormatException. Either
                        // is caught below and reported as DataBaseProccessError.
                        e.Setting.MaxLogDay = byte.Parse(strMaxLogDay);
                    }

                    var strMaxLogCount = settings.First(
                            n => n.Name == Enum.GetName(typeof(Settings), (int)Settings.MaxLogCount)).Value;
                    if (!string.IsNullOrEmpty(strMaxLogCount))
                    {
                        // ushort.Parse accepts 0 to 65535. Text outside that range fails the whole
                        // read in the same way as a bad byte.
                        e.Setting.MaxLogCount = ushort.Parse(strMaxLogCount);
                    }

                    var strTrafficSearchResultOutPut = settings.First(
                            n => n.Name == Enum.GetName(typeof(Settings), (int)Settings.TrafficSearchResultOutPut)).Value;
                    if (!string.IsNullOrEmpty(strTrafficSearchResultOutPut))
                    {
                        e.Setting.TrafficSearchResultOutPut = ushort.Parse(strTrafficSearchResultOutPut);

                    }

                    var strPersonnelSearchResultOutPut = settings.First(
                            n => n.Name == Enum.GetName(typeof(Settings), (int)Settings.PersonnelSearchResultOutPut)).Value;
                    if (!string.IsNullOrEmpty(strPersonnelSearchResultOutPut))
                    {
                        e.Setting.PersonnelSearchResultOutPut = ushort.Parse(strPersonnelSearchResultOutPut);

                    }

                    var strDeviceSearchResultOutPut = settings.First(
                            n => n.Name == Enum.GetName(typeof(Settings), (int)Settings.DeviceSearchResultOutPut)).Value;
                    if (!string.IsNullOrEmpty(strDeviceSearchResultOutPut))
                    {
                        e.Setting.DeviceSearchResultOutPut = ushort.Parse(strDeviceSearchResultOutPut);

                    }

                    var strMaxWrongPasswordCount = settings.First(
                        n => n.Name == Enum.GetName(typeof(Settings), (int)Settings.MaxWrongPasswordCount)).Value;

                    if (!string.IsNullOrEmpty(strMaxWrongPasswordCount))
                    {
                        e.Setting.MaxWrongPasswordCount = byte.Parse(strMaxWrongPasswordCount);

                    }

                    var strResetFailCountDuration = settings.First(
                        n => n.Name == Enum.GetName(typeof(Settings), (int)Settings.ResetFailCountDuration)).Value;
                    if (!string.IsNullOrEmpty(strResetFailCountDuration))
                    {
                        e.Setting.ResetFailCountDuration = int.Parse(strResetFailCountDuration);
                    }

                    var strUserLockDuration = settings.First(
                        n => n.Name == Enum.GetName(typeof(Settings), (int)Settings.UserLockDuration)).Value;
                    if (!string.IsNullOrEmpty(strUserLockDuration))
                    {
                        e.Setting.UserLockDuration = int.Parse(strUserLockDuration);

                    }

                    // This variable holds the TokenExpirationTimeout row's text despite its name.
                    var strMediaHandlingTimeout = settings.First(
                        n => n.Name == Enum.GetName(typeof(Settings), (int)Settings.TokenExpirationTimeout)).Value;
                    if (!string.IsNullOrEmpty(strMediaHandlingTimeout))
                    {
                        e.Setting.TokenExpirationTimeout = int.Parse(strMediaHandlingTimeout);
                    }

                    // The schedule is stored as serialized text and rebuilt with
                    // Scheduling.Deserialize only when the row is non-empty.
                    var backupScheduling = settings.First(
                        n => n.Name == Enum.GetName(typeof(Settings), (int)Settings.BackupScheduling)).Value;

                    if (!string.IsNullOrEmpty(backupScheduling))
                    {
                        try
                        {
                            e.Setting.BackupScheduling = ClientSocket.Scheduling.Deserialize(backupScheduling);
                        }
                        catch (Exception ex)
                        {
                            Program.Logger.AddLog("Serialize Error", ex);
                            // A schedule that cannot be deserialized discards the whole result:
                            // e.Setting becomes null, and the finally block still closes the
                            // connection.
                            e.Setting = null;
                            return Result.InvalidScheduling;
                        }
                    }
                    // Unlike the other settings, FirstOrDefault with ?.Value tolerates a missing
                    // row. The flag then keeps the Setting default instead of failing the read.
                    var active =
                        settings.FirstOrDefault(
                            n => n.Name == Enum.GetName(typeof (Settings), (int) Settings.IsActiveArchiveTrafficLog))?.Value;
                    if (!string.IsNullOrEmpty(active))
                    {
                        // bool.Parse is case-insensitive and accepts the "True"/"False" text that
                        // bool.ToString produces on the write path.
                        e.Setting.IsActiveArchiveTrafficLog = bool.Parse(active);
                    }

                    // Also tolerant of a missing row. A present value must parse as an int, or the
                    // whole read fails.
                    var beforeDayAgo =
                        settings.FirstOrDefault(
                            n => n.Name == Enum.GetName(typeof (Settings), (int) Settings.ArchiveTrafficLogBeforeDaysAgo))?.Value;
                    if (!string.IsNullOrEmpty(beforeDayAgo))
                    {
                        e.Setting.ArchiveTrafficLogBeforeDaysAgo = int.Parse(beforeDayAgo);
                    }



                    // The employee lockout settings use First, so a missing row for any of these
                    // three names fails the whole read.
                    var strEmployeeMaxWrongPasswordCount = settings.First(
     n => n.Name == Enum.GetName(typeof(Settings),(int)Settings.EmployeeMaxWrongPasswordCount)).Value;

                    if (!string.IsNullOrEmpty(strEmployeeMaxWrongPasswordCount))
                    {
                        e.Setting.EmployeeMaxWrongPasswordCount = byte.Parse(strEmployeeMaxWrongPasswordCount);

                    }

                    var strEmployeeLockDuration = settings.First(
     n => n.Name == Enum.GetName(typeof(Settings),(int) Settings.EmployeeLockDuration)).Value;

                    if (!string.IsNullOrEmpty(strEmployeeLockDuration))
                    {
                        e.Setting.EmployeeLockDuration = int.Parse(strEmployeeLockDuration);

                    }

                    var strEmployeeResetFailCountDuration = settings.First(
    n => n.Name == Enum.GetName(typeof(Settings),(int) Settings.EmployeeResetFailCountDuration)).Value;
                    if (!string.IsNullOrEmpty(strEmployeeResetFailCountDuration))
                    {
                        e.Setting.EmployeeResetFailCountDuration = int.Parse(strEmployeeResetFailCountDuration);

                    }

                }
                catch (Exception ex)
                {
                    // Parse errors, missing rows and query failures all land here as
                    // DataBaseProccessError. e.Setting is left as it was when the exception
                    // occurred.
                    Program.Logger.AddLog("OnGetSetting", ex);
                    return Result.DataBaseProccessError;
                }
                finally
                {
                    // The connection is closed on every path after it opened, including the
                    // InvalidScheduling return.
                    cn.Close();
                }
                return Result.Successful;
            }, e);
        }

        #endregion

        private void PrvClientSocketService_OnGetDatabaseVersion(object sender, ClientSocketService.OnGetDatabaseVersionEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) =>
            {
                // The device table adapter is created only to obtain a connection for the version
                // query.
                var rootAdapter = new ServiceDataSetTableAdapters.DeviceTableAdapter();
                string version;
                // GetDatabaseVersion returns an ErrorVersion status and writes the version string
                // through the out parameter.
                var error = InstallerHelper.GetDatabaseVersion(rootAdapter.Connection, out version);
                if (error != ErrorVersion.Success)
                {
                    Program.Logger.AddLog($"GetDatabaseVersion {error}", LoggingLevel.Warning);
                    version = "0.0.0.0";
                }
                e.version = version;
                return Result.Successful;
            }, e);
        }

        /// <summary>
        /// Handles a request to cancel some of the caller's running works. Each requested entry in
        /// e.Progresses receives its own Result, and the overall Result becomes CancelTask if any
        /// entry ended that way.
        /// </summary>
        private void prvClientSocketService_OnCancelTask
            (object sender, ClientSocketService.OnCancelTaskEventArgs e)
        {
            RunWithCheck(
                (userID, hasNullAccess) =>
                {
                    // Starts as Successful and is only ever changed to CancelTask, so one such
                    // entry decides the overall outcome. For example, requests for one finished
                    // work and one unfinished work whose cancel flag stays set give an overall
                    // CancelTask.
                    Result result = Result.Successful; 
                    try
                    {
                        // These are the works registered for this userID. With no list, nothing is
                        // touched, and the request items keep whatever Result they arrived with.
                        var progresses = Progressing.Progress.GetWork(userID);
                        if (progresses != null)
                        {
                            foreach (var progress in e.Progresses)
                            {
                                // A request matches a work with the same DeviceID and MethodID, or
                                // a work with DeviceID 0 and the same MethodID. FirstOrDefault
                                // takes the first such entry in list order, so a DeviceID 0 work
                                // that comes earlier wins over an exact match later in the list.
                                var pr =
                                    progresses.FirstOrDefault(
                                        n =>
                                            (n.DeviceID == progress.DeviceID && n.MethodID == progress.MethodID) ||
                                            (n.DeviceID == 0 && n.MethodID == progress.MethodID));
                                if (pr != null)
                                {
                                    // A work that already holds a result is not cancelled. Its
                                    // result is recorded through SetResult, IsKeepLive is cleared,
                                    // and the request is answered Successful.
                                    if (pr.result != null)
                                    {
                                        pr.IsKeepLive = false;
                                        Progressing.Progress.SetResult(userID, pr.MethodID.Value, pr.DeviceID,
                                            pr.result.Value);
                                        progress.Result = Result.Successful;
                                    }
                                    else
                                    {
                                        // A running work is asked to cancel by setting its flag,
                                        // and WaitOnCancel is then called before the flag is
                                        // inspected.
                                        pr.CancelTask = true;
                                        pr.WaitOnCancel();
                                        // CancelTask is a nullable bool. If it is still true after
                                        // the wait, this item and the overall result become
                                        // CancelTask. Any other state, false or null, counts as
                                        // Successful.
                                        if (pr.CancelTask != null && pr.CancelTask.Value)
                                        {
                                            result = Result.CancelTask;
                                            progress.Result = Result.CancelTask;

                                        }
                                        else
                                        {
                                            progress.Result = Result.Successful;

                                        }
                                        // The flag is reset to null after the outcome is read, so
                                        // the next cancel request starts from a cleared state.
                                        pr.CancelTask = null;
                                    }
                                }
                                else
                                {
                                    // A request that matches no registered work is answered
                                    // Successful.
                                    progress.Result = Result.Successful;
                                }
                            }
                        }
                        return result;
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Progress Task", ex);
                        // Exceptions report CancelTask as the overall Result, and per-item results
                        // may be only partly set.
                        return Result.CancelTask;
                    }
                }, e);
        }

        /// <summary>
        /// Returns a snapshot of the caller's registered works in e.Progresses, one ProgressWork
        /// per entry, with the percent taken from Proscess() at the time of the call.
        /// </summary>
        private void prvClientSocketService_OnProgressTask
            (object sender, ClientSocketService.OnProgressTaskEventArgs e)
        {
            RunWithCheck(
                (userID, hasNullAccess) =>
                {
                    try
                    {
                        var progresses = Progressing.Progress.GetWork(userID);
                        // When no list exists for the user, e.Progresses is set to null rather
                        // than to an empty list.
                        if (progresses != null)
                            e.Progresses =
                                progresses.Select(
                                    n => new ClientSocket.ProgressWork()
                                    {
                                        DeviceID = n.DeviceID,
                                        MethodID = n.MethodID,
                                        Percent = n.Proscess(),
                                        Result = n.result,
                                        CanBeCancel = n.CanBeCancle,
                                    }).
                                    ToList();
                        else
                            e.Progresses = null;
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Progress Task", ex);
                        // Any exception during the snapshot is reported as CancelTask instead of
                        // Successful.
                        return Result.CancelTask;
                    }
                    return Result.Successful;
                }, e);
        }

        /// <summary>
        /// Logs the caller out by marking every work registered for the userID with IsKeepLive =
        /// true and then calling Logout with the userID and the request token.
        /// </summary>
        private void prvClientSocketService_OnLogout
            (object sender, ServiceHostOperationEventArgs e)
        {
            RunWithCheck(
                (userID, hasNullAccess) =>
                {
                    var adapter = new ServiceDataSetTableAdapters.UserTableAdapter();
                    var cn = adapter.Connection;
                    try
                    {
                        cn.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Connot open connection", ex);
                        return Result.CannotConnectToDatabase;
                    }
                    try
                    {
                        // The flags are set before Logout runs, so they stay set even if the
                        // database call then fails.
                        Progressing.Progress.GetWork(userID).ForEach(n => n.IsKeepLive = true);
                        // Database errors here are logged and reported as DataBaseProccessError.
                        // The connection is closed in the finally block either way.
                        adapter.Logout(userID, e.Token);
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("OnLogout", ex);
                        return Result.DataBaseProccessError;
                    }
                    finally
                    {
                        cn.Close();
                    }
                    return Result.Successful;
                }, e);
        }

        /// <summary>
        /// Calls Start on prvServiceManager. Any exception from it is logged and reported to the
        /// client as InvalidPath. Otherwise the handler returns Successful without waiting for
        /// anything further.
        /// </summary>
        private void prvClientSocketService_OnRestartService
            (object sender, ServiceHostOperationEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) =>
            {
                try
                {
                    prvServiceManager.Start();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot start servicemanager.exe", ex);
                    return Result.InvalidPath;
                }
                return Result.Successful;
            }, e);
        }


        #endregion Events
    }
}
