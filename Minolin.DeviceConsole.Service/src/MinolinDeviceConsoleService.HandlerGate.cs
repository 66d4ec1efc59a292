/*
 * Supplies the shared members that the service's client request handlers and background work rely
 * on. Each handler passes its work to RunWithCheck, which checks the token and the method right.
 * Writing handlers then run their work through RunInTransaction, so the data change and its audit
 * row commit or roll back together. The Check* helpers answer per-operator access questions; user
 * 1 always passes them. Two one-shot timers re-arm themselves after each run until
 * Program.IsStopping is set, and PrivateStop sets that flag first. The licence region connects
 * ActivationHelper's events to an encrypted Settings row and fills prvLimitation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using Minolin.Activation.Helper;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.DbOperation;
using Minolin.DeviceConsole.ServerTimeMonitoring.Entity;
using Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters;
using Solmevel;
using Action = Minolin.DeviceConsole.DbOperation.Action;
using Result = Minolin.DeviceConsole.ClientSocket.Result;

namespace Minolin.DeviceConsole.Service
{
    /// <summary>
    /// The members the wired pieces call and no piece defines: the token and method-access gate of
    /// every handler, activation, the clock check, traffic archiving, stop, the permission server,
    /// device access, and the access-template and callback handlers.
    /// </summary>
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        /// <summary>
        /// Gap between traffic archive runs; ArchiveTrafficLog re-arms its timer with this many
        /// hours.
        /// </summary>
        private const int ArchiveTrafficLogPeriodHours = 1;
        /// <summary>
        /// Delay in milliseconds (20 s) before CheckTimeIni runs again; the timer is re-armed after
        /// each run, not made periodic.
        /// </summary>
        private const int CheckTimeIniPeriod = 20000;
        /// <summary>
        /// Monitor object that ActivationHelper takes through AcquireLock and ReleaseLock; it has
        /// no other use here.
        /// </summary>
        private readonly object prvActivationLock = new object();

        #region Handler gate
        /// <summary>
        /// Validates the token (which also gives the operator and whether it may see records with no
        /// group), then the method right of the operation, then runs the action and puts its result
        /// in ReturnValue. An exception from the action becomes the result GetResultByException gives
        /// for setAction. With returnInBackground the action runs on the thread pool and the request
        /// returns at once.
        /// </summary>
        private void RunWithCheck<T>(Func<int, bool, Result> action, T e, bool returnInBackground = false, Action setAction = Action.Edit)
            where T : ServiceHostOperationEventArgs
        {
            // -1 stays only when no token was given or validation failed; in both cases the method
            // returns before the action runs.
            int userID = -1;
            bool hasNullAccess = false;
            // A missing token is refused without calling ValidateToken; otherwise ValidateToken
            // also supplies the operator ID and whether it may see records with no group.
            Result result = e.Token == null ? Result.NotLoggedIn : ValidateToken(e.Token, out userID, out hasNullAccess);
            // The method right is checked only after the token is accepted, and only when the
            // request carries a MethodID; requests without one skip this check.
            if (result == Result.Succeed && e.MethodID.HasValue)
                result = HasAccess(e.MethodID.Value, userID);
            if (result != Result.Succeed)
            {
                // A refused request never reaches the action, so nothing is logged or changed.
                e.ReturnValue = result;
                return;
            }

            Func<Result> run = () =>
            {
                try
                {
                    // The action gets the operator from the token, so handlers never read the
                    // operator from the request itself.
                    return action(userID, hasNullAccess);
                }
                catch (Exception ex)
                {
                    // The log tag uses the event-args type name, so each request kind can be told
                    // apart in the log.
                    Program.Logger.AddLog("RunWithCheck " + typeof(T).Name, ex, LoggingLevel.Error);
                    // setAction only affects the foreign-key case; for example a SqlException 547
                    // while Action.Remove was passed returns InUse, otherwise InvalidData.
                    return GetResultByException(ex, setAction);
                }
            };
            if (returnInBackground)
            {
                // The action's own result is discarded here; failures show up only in the log.
                ThreadPool.QueueUserWorkItem(n => run());
                // The caller is told Succeed before the action has run, so background requests
                // cannot report a refusal made by the action.
                e.ReturnValue = Result.Succeed;
            }
            else
                e.ReturnValue = run();
        }

        /// <summary>SQL Server's foreign-key error means the record is in use, a unique-key error a duplicate.</summary>
        private Result GetResultByException(Exception ex, Action action)
        {
            // Any exception that is not a SqlException, including one wrapping it, maps to
            // InternalError.
            var sqlException = ex as SqlException;
            if (sqlException == null)
                return Result.InternalError;
            switch (sqlException.Number)
            {
                // SQL Server 547 is a constraint conflict: on delete another row still references
                // the record, and on insert or update the referenced row does not exist.
                case 547:
                    return action == Action.Remove ? Result.InUse : Result.InvalidData;
                // 2601 (duplicate row in a unique index) and 2627 (unique or primary key
                // constraint) both mean the record already exists.
                case 2601:
                case 2627:
                    return Result.AlreadyExists;
                default:
                    return Result.DatabaseError;
            }
        }

        /// <summary>True when the operator may not reach the device (the callers then refuse).</summary>
        private bool CheckUserDeviceAccess(int userID, bool hasNullAccess, int deviceID, DeviceTableAdapter adapter = null)
        {
            // Callers that pass an adapter keep its connection and transaction; without one a new
            // adapter with its own connection is used.
            adapter = adapter ?? new DeviceTableAdapter();
            // Operator 1 may reach every device.
            if (userID == 1)
                return false;
            // A direct grant through the operator's groups is enough.
            if (Convert.ToInt32(adapter.CheckUserAccessToDevice(userID, deviceID)) > 0)
                return false;
            // Otherwise the device is reachable only when the operator has null access and the
            // device belongs to no group; for example a direct count of 0, hasNullAccess true and
            // a null-group count of 1 returns false, so access is allowed.
            return !(hasNullAccess && Convert.ToInt32(adapter.CheckUserAccessToDeviceByNullGroup(deviceID)) > 0);
        }

        /// <summary>True when the operator may not reach one of the groups (the callers then refuse).</summary>
        private bool CheckUserGroupAccess(int userID, bool hasNullAccess, IEnumerable<int> groupIDs, TableAdapterBase adapter)
        {
            // A null list means no groups are involved, so nothing is refused; an empty list also
            // returns false from Any below.
            if (userID == 1 || groupIDs == null)
                return false;
            var access = new GroupAccessTableAdapter();
            if (adapter != null)
            {
                // Sharing the caller's connection and transaction lets the check see rows written
                // earlier in the same transaction.
                access.Connection = adapter.Connection;
                access.Transaction = adapter.Transaction;
            }
            // A single group with a zero count refuses the whole request; for groups {3, 7} with
            // counts 1 and 0 the result is true. hasNullAccess is not used by this check.
            return groupIDs.Any(groupID => Convert.ToInt32(access.CheckUserHasAccessGroup(userID, groupID)) == 0);
        }

        /// <summary>True when the access template grants something the operator's own template does not.</summary>
        private bool CheckUserAccessTemplateAccess(int userID, int accessTemplateID, TableAdapterBase adapter)
        {
            // Operator 1 may assign any template.
            if (userID == 1)
                return false;
            var details = new AccessTemplateDetailTableAdapter();
            if (adapter != null)
            {
                details.Connection = adapter.Connection;
                details.Transaction = adapter.Transaction;
            }
            // CountNotGrantedTo counts accesses of the template outside the operator's own grants;
            // a count of 1 or more refuses.
            return Convert.ToInt32(details.CountNotGrantedTo(accessTemplateID, userID)) > 0;
        }

        /// <summary>True when the operator may not reach one of the callback's devices.</summary>
        private bool CheckUserCallbackInfoAccess(int userID, bool hasNullAccess, IEnumerable<int> deviceIDs, TableAdapterBase adapter)
        {
            // A null device list refuses nothing; otherwise adapter must be non-null because its
            // connection is read on the next line.
            if (userID == 1 || deviceIDs == null)
                return false;
            var devices = new DeviceTableAdapter { Connection = adapter.Connection, Transaction = adapter.Transaction };
            // Each device is checked in turn with the same rules as CheckUserDeviceAccess, and
            // checking stops at the first device that is refused.
            return deviceIDs.Any(deviceID => CheckUserDeviceAccess(userID, hasNullAccess, deviceID, devices));
        }

        /// <summary>
        /// The parameter values of the other devices of a type, one row per device and one column per
        /// parameter key, for the plug-in's CheckParameter (ports or serials that must differ).
        /// </summary>
        private DataTable GetParametersTable(int deviceTypeID, int? exceptDeviceID, SqlTransaction transaction = null)
        {
            // Without a transaction the adapter uses its own connection; with one it joins the
            // caller's transaction so uncommitted devices are included.
            var adapter = new DeviceParameterExtraTableAdapter();
            if (transaction != null)
            {
                adapter.Connection = transaction.Connection;
                adapter.Transaction = transaction;
            }
            var table = new DataTable("Parameters");
            // With exceptDeviceID null every device of the type is kept; when editing, the edited
            // device is left out so it is not compared with itself.
            foreach (var device in adapter.GetDeviceTypeParameters(deviceTypeID).Where(n => n.DeviceID != exceptDeviceID).GroupBy(n => n.DeviceID))
            {
                // One row per device; a column is added the first time any device uses a key, so a
                // device without that key keeps DBNull there.
                var row = table.NewRow();
                foreach (var parameter in device)
                {
                    if (!table.Columns.Contains(parameter.Key))
                        table.Columns.Add(parameter.Key, typeof(string));
                    // Values are stored as strings whatever their meaning, for example a port
                    // "4370" in a column named after its key.
                    row[parameter.Key] = parameter.Value;
                }
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>The service's server reached through master (BACKUP and RESTORE run there); the service's database comes out.</summary>
        private string GetConnectionString(out string targetDatabase)
        {
            // The connection string comes from the application settings; only the catalog changes.
            var builder = new SqlConnectionStringBuilder(Properties.Settings.Default.DeviceConsoleConnectionString);
            // The out value is the original catalog name, which BACKUP and RESTORE statements then
            // name explicitly.
            targetDatabase = builder.InitialCatalog;
            // Connecting to master keeps the service's own database free, since a restore cannot
            // replace a database the connection is using.
            builder.InitialCatalog = "master";
            return builder.ConnectionString;
        }

        /// <summary>True when the operator may reach the device.</summary>
        private bool CheckUserAccessToDevice(int userID, int deviceID, DeviceTableAdapter adapter)
        {
            // Unlike CheckUserDeviceAccess, this returns true for allowed and does not consider
            // devices with no group.
            return userID == 1 || Convert.ToInt32(adapter.CheckUserAccessToDevice(userID, deviceID)) > 0;
        }

        /// <summary>True when the operator may not reach the employee (the callers then refuse).</summary>
        private bool CheckUserEmployeeAccess(int userID, bool hasNullAccess, int employeeID, TableAdapterBase adapter)
        {
            // Operator 1 may reach every employee.
            if (userID == 1)
                return false;
            var employees = new EmployeeTableAdapter();
            if (adapter != null)
            {
                employees.Connection = adapter.Connection;
                employees.Transaction = adapter.Transaction;
            }
            // A grant through one of the operator's groups is enough.
            if (Convert.ToInt32(employees.CheckUserHasAccessEmployee(employeeID, userID)) > 0)
                return false;
            // Otherwise the employee is reachable only when the operator has null access and the
            // employee has no group; the result is true for refused.
            return !(hasNullAccess && Convert.ToInt32(employees.CheckUserHasAccessEmployeeByNullGroup(employeeID)) > 0);
        }

        /// <summary>A login is taken only while the service is not stopping.</summary>
        private bool TestAndAquire()
        {
            // Once PrivateStop sets the flag every new login is refused.
            return !Program.IsStopping;
        }
        #endregion

        #region Licence
        /// <summary>
        /// Reads the licence (abilities and limitations of ProductID) and hands 028 the activation
        /// dates that the service keeps, encrypted, in the Settings row Program.Active.
        /// </summary>
        private void CheckActivation()
        {
            // Each handler is removed before being added, so running CheckActivation again never
            // attaches a handler twice.
            ActivationHelper.GetActivationDateTime -= ActivationHelper_GetActivationDateTime;
            ActivationHelper.GetActivationDateTime += ActivationHelper_GetActivationDateTime;
            ActivationHelper.GetLastCurrentDateTime -= ActivationHelper_GetLastCurrentDateTime;
            ActivationHelper.GetLastCurrentDateTime += ActivationHelper_GetLastCurrentDateTime;
            ActivationHelper.SetLastCurrentDateTime -= ActivationHelper_SetLastCurrentDateTime;
            ActivationHelper.SetLastCurrentDateTime += ActivationHelper_SetLastCurrentDateTime;
            ActivationHelper.AcquireLock -= ActivationHelper_AcquireLock;
            ActivationHelper.AcquireLock += ActivationHelper_AcquireLock;
            ActivationHelper.ReleaseLock -= ActivationHelper_ReleaseLock;
            ActivationHelper.ReleaseLock += ActivationHelper_ReleaseLock;
            ActivationHelper.ActivationChanged -= ActivationHelper_ActivationChanged;
            ActivationHelper.ActivationChanged += ActivationHelper_ActivationChanged;

            // GetAbilitiesLimitations fills one flag and one limit per index up to
            // AbilityLimitationLength.
            bool[] abilities;
            byte[] limitations;
            // Any HResult other than Succeed leaves the service in unlicensed mode with an empty
            // limitation map.
            prvHasSerial = ActivationHelper.GetAbilitiesLimitations(Program.ProductID, (byte)Properties.Settings.Default.AbilityLimitationLength, out abilities, out limitations, Program.Logger) == HResult.Succeed;
            // The map is replaced, not cleared, so readers holding the old map keep a consistent
            // copy.
            prvLimitation = new Dictionary<short, short>();
            // Indexes stop at the shorter array; with 20 abilities and 18 limitations only 0 to 17
            // are read.
            if (prvHasSerial && abilities != null && limitations != null)
                for (short i = 0; i < abilities.Length && i < limitations.Length; i++)
                    if (abilities[i])
                        prvLimitation.Add(i, limitations[i]);
            Program.Logger.AddLog("Activation: " + (prvHasSerial ? "serial found" : "no serial, unlicensed mode"), LoggingLevel.Verbose);
        }

        /// <summary>The licence limitation a plug-in type counts against: its first device category.</summary>
        private short GetPluginLimitition(Type type)
        {
            // Inherited CategoryAttribute instances count too; only the first category is used
            // when a plug-in declares several.
            var category = type.GetCustomAttributes(typeof(PlugIn.CategoryAttribute), true).Cast<PlugIn.CategoryAttribute>().FirstOrDefault();
            // -1 marks a plug-in with no category, which matches no licence key.
            return category == null ? (short)-1 : (short)category.ID;
        }

        /// <summary>
        /// Reads the dates from the Settings row Program.Active; a missing or empty row gives a new
        /// ExpierDate with its default values.
        /// </summary>
        private ExpierDate ReadActivationDates()
        {
            var value = new SettingsTableAdapter().GetSetting(Program.Active).FirstOrDefault()?.Value;
            // A value that fails to decrypt throws to the caller; the activation handlers catch
            // and log it.
            return string.IsNullOrEmpty(value) ? new ExpierDate() : TripleDESCrypto.Decrypt<ExpierDate>(value);
        }

        /// <summary>
        /// Encrypts the dates and writes them to the Program.Active row, inserting the row if it
        /// does not exist yet.
        /// </summary>
        private void WriteActivationDates(ExpierDate dates)
        {
            var adapter = new SettingsTableAdapter();
            var value = TripleDESCrypto.Encrypt(dates);
            // The row is looked up first because UpdateSetting alone would change nothing when the
            // row is missing.
            if (adapter.GetSetting(Program.Active).FirstOrDefault() == null)
                adapter.InsertSetting(value, "", Program.Active);
            else
                adapter.UpdateSetting(value, Program.Active);
        }

        /// <summary>
        /// On failure e.DateTime keeps whatever ActivationHelper put there, because the exception
        /// is only logged.
        /// </summary>
        private void ActivationHelper_GetActivationDateTime(object sender, DateTimeEventArgs e)
        {
            try { e.DateTime = ReadActivationDates().ActiveDate; }
            catch (Exception ex) { Program.Logger.AddLog("GetActivationDateTime", ex); }
        }

        /// <summary>
        /// Supplies the last stored clock stamp to ActivationHelper; errors are logged and the
        /// event args left as they were.
        /// </summary>
        private void ActivationHelper_GetLastCurrentDateTime(object sender, DateTimeEventArgs e)
        {
            try { e.DateTime = ReadActivationDates().LastUpdate; }
            catch (Exception ex) { Program.Logger.AddLog("GetLastCurrentDateTime", ex); }
        }

        /// <summary>
        /// Read, change and write so that ActiveDate stays as stored while only LastUpdate moves.
        /// </summary>
        private void ActivationHelper_SetLastCurrentDateTime(object sender, DateTimeEventArgs e)
        {
            try
            {
                var dates = ReadActivationDates();
                dates.LastUpdate = e.DateTime;
                WriteActivationDates(dates);
            }
            catch (Exception ex) { Program.Logger.AddLog("SetLastCurrentDateTime", ex); }
        }

        /// <summary>
        /// A new activation resets both dates to the activation time, so the last-seen clock
        /// restarts from there.
        /// </summary>
        private void ActivationHelper_ActivationChanged(object sender, ActivationEventArgs e)
        {
            try
            {
                var dates = ReadActivationDates();
                dates.ActiveDate = e.DateTime;
                dates.LastUpdate = e.DateTime;
                WriteActivationDates(dates);
            }
            catch (Exception ex) { Program.Logger.AddLog("ActivationChanged", ex); }
        }

        /// <summary>
        /// TryEnter does not wait: if another thread holds the lock, IsAcquired is false straight
        /// away.
        /// </summary>
        private void ActivationHelper_AcquireLock(object sender, LockEventArgs e)
        {
            e.IsAcquired = Monitor.TryEnter(prvActivationLock);
        }

        /// <summary>
        /// Monitor ownership belongs to a thread, so only the thread that acquired the lock
        /// releases it; on any other thread the call does nothing.
        /// </summary>
        private void ActivationHelper_ReleaseLock(object sender, EventArgs e)
        {
            if (Monitor.IsEntered(prvActivationLock))
                Monitor.Exit(prvActivationLock);
        }
        #endregion

        #region Timers
        /// <summary>
        /// Every 20 s: a clock that went back behind the last stamp is recorded as a date-time
        /// conflict (OnCheckDateTimeConflict reports it); otherwise the stamp moves on.
        /// </summary>
        private void CheckTimeIni(object state)
        {
            // Any failure is logged and the timer is still re-armed in the finally block.
            try
            {
                var setting = ServiceSetting.Instance;
                var now = DateTime.Now;
                // Only a clock earlier than the stored stamp counts; an equal or later clock is
                // normal.
                if (setting.LastDate.HasValue && now < setting.LastDate.Value)
                {
                    // Only the first backward step is recorded, so LastDateWithoutConflict keeps
                    // the last good time across repeated checks.
                    if (!setting.HasDateTimeConflict)
                    {
                        // Example: LastDate 10:00 and now 09:55 stores LastDateWithoutConflict
                        // 10:00 and NewDateWithConflict 09:55.
                        setting.HasDateTimeConflict = true;
                        setting.LastDateWithoutConflict = setting.LastDate;
                        setting.NewDateWithConflict = now;
                        Program.Logger.AddLog("System clock went back from " + setting.LastDate + " to " + now, LoggingLevel.Warning);
                    }
                }
                else
                    setting.LastDate = now;
                // The setting is saved on every run, whichever branch was taken.
                setting.SaveData();
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("CheckTimeIni", ex);
            }
            finally
            {
                // Re-arming as a one-shot timer in finally means runs never overlap, and setting
                // IsStopping ends the cycle.
                if (!Program.IsStopping)
                    prvCheckTimeIni?.Change(CheckTimeIniPeriod, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Moves the traffic logs older than the ArchiveTrafficLogBeforeDaysAgo setting to the archive
        /// table, then arms itself for an hour later.
        /// </summary>
        private void ArchiveTrafficLog(object state)
        {
            try
            {
                // The day count is read from the Settings table on each run, so a changed setting
                // takes effect at the next hourly run.
                var days = new SettingsTableAdapter().GetSetting("ArchiveTrafficLogBeforeDaysAgo").FirstOrDefault()?.Value;
                // A missing or empty setting skips archiving for this run only; the timer is still
                // re-armed.
                if (!string.IsNullOrEmpty(days))
                {
                    // The cutoff is local midnight minus the days; for "30" on a 15th, the cutoff
                    // is midnight 30 days earlier. A non-numeric value makes int.Parse throw,
                    // which is caught below.
                    int count = new DeviceEmployeeSuccessFullLogTableAdapter().ArchiveTrafficLogs(DateTime.Now.Date.AddDays(-int.Parse(days)));
                    Program.Logger.AddLog("ArchiveTrafficLog: " + count + " traffic logs archived", LoggingLevel.Verbose);
                }
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("ArchiveTrafficLog", ex, LoggingLevel.Error);
            }
            finally
            {
                // Uses the same one-shot re-arm as CheckTimeIni, here with a one-hour delay.
                if (!Program.IsStopping)
                    prvArchiveTrafficLogTimer?.Change(new TimeSpan(ArchiveTrafficLogPeriodHours, 0, 0), Timeout.InfiniteTimeSpan);
            }
        }
        #endregion

        /// <summary>Stops the worker threads and timers, disconnects the devices and closes the client endpoint.</summary>
        private void PrivateStop()
        {
            // The flag is set first so timer callbacks that are already running do not re-arm
            // their timers and no new login is taken.
            Program.IsStopping = true;
            // Setting the wait handles wakes the log worker threads so they can see IsStopping and
            // exit.
            prvTrafficLogsWaitHandle.Set();
            prvTransferLogsWaitHandle.Set();
            prvCheckTimeIni?.Dispose();
            prvArchiveTrafficLogTimer?.Dispose();
            prvStreamFirmwareTimeout?.Dispose();
            if (prvPlugIns != null)
                foreach (var profile in prvPlugIns.Values.ToList())
                {
                    // Each device has its own try, so one failing disconnect does not stop the
                    // others from being released.
                    try
                    {
                        profile.Device.Disconnect();
                        profile.Device.Dispose();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Stop device " + profile.PlugInKey, ex);
                    }
                }
            // The client endpoint is closed last, after the devices; a failure here is logged, not
            // thrown.
            try
            {
                prvClientSocketService?.Close();
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Close client service", ex);
            }
        }

        /// <summary>
        /// Asks the permission server (EmployeePermissionServerAddress) whether the employee may pass
        /// the device now; with no server set every identified employee may pass.
        /// </summary>
        private bool GetEmployeePermission(int deviceID, long employeeCode, TrafficType trafficType, PlugIn.DeviceIdentificationType identificationType, out string message)
        {
            message = null;
            // With no permission server connected, permission always passes.
            if (prvServerEmployeePermission == null)
                return true;
            try
            {
                // The plug-in's identification type is cast through its integer value, so both
                // enums must use the same numbers.
                return prvServerEmployeePermission.Callback.EmployeePermission(employeeCode, trafficType, (IdentificationType)(int)identificationType, DateTime.Now, deviceID, out message);
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("GetEmployeePermission", ex, LoggingLevel.Error);
                // An unreachable or failing permission server denies passage.
                return false;
            }
        }

        #region Access templates
        /// <summary>
        /// Adds a template and its granted accesses in one transaction; a duplicate name maps to
        /// AlreadyExists.
        /// </summary>
        private void prvClientSocketService_OnAddAccessTemplate(object sender, ClientSocketService.OnAddAccessTemplateEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) =>
            {
                return RunInTransaction(userID, Entity.Operator, Action.Add, (connection, transaction) =>
                {
                    var adapter = new AccessTemplateTableAdapter { Connection = connection, Transaction = transaction };
                    // The new ID is written back into the request's template so the details below
                    // and the client both use it.
                    e.AccessTemplate.ID = Convert.ToInt32(adapter.InsertAccessTemplate(e.AccessTemplate.Name));
                    InsertAccessTemplateDetails(e.AccessTemplate, connection, transaction);
                    return Result.Succeed;
                });
            }, e, setAction: Action.Add);
        }

        /// <summary>
        /// The timestamp check makes a stale edit update 0 rows, which rolls back and returns
        /// NotFoundOrRemoved.
        /// </summary>
        private void prvClientSocketService_OnEditAccessTemplate(object sender, ClientSocketService.OnEditAccessTemplateEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) =>
            {
                return RunInTransaction(userID, Entity.Operator, Action.Edit, (connection, transaction) =>
                {
                    var adapter = new AccessTemplateTableAdapter { Connection = connection, Transaction = transaction };
                    if (adapter.UpdateAccessTemplate(e.NewAccessTemplate.Name, e.OriginalAccessTemplate.ID, e.OriginalAccessTemplate.Timestamp) == 0)
                        return Result.NotFoundOrRemoved;
                    // Details are replaced as a whole: every old row is deleted, then the new tree
                    // is inserted under the same ID.
                    new AccessTemplateDetailTableAdapter { Connection = connection, Transaction = transaction }.DeleteAccessTemplateDetails(e.OriginalAccessTemplate.ID);
                    e.NewAccessTemplate.ID = e.OriginalAccessTemplate.ID;
                    InsertAccessTemplateDetails(e.NewAccessTemplate, connection, transaction);
                    return Result.Succeed;
                });
            }, e);
        }

        /// <summary>
        /// Setting Action.Remove lets a foreign-key error become InUse when operators still use the
        /// template.
        /// </summary>
        private void prvClientSocketService_OnRemoveAccessTemplate(object sender, ClientSocketService.OnRemoveAccessTemplateEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) =>
            {
                return RunInTransaction(userID, Entity.Operator, Action.Remove, (connection, transaction) =>
                {
                    // Details go first because they reference the template row; deleting them
                    // first lets the template delete succeed.
                    new AccessTemplateDetailTableAdapter { Connection = connection, Transaction = transaction }.DeleteAccessTemplateDetails(e.AccessTemplate.ID);
                    // A zero count from a stale timestamp or a missing row rolls back the detail
                    // delete as well.
                    if (new AccessTemplateTableAdapter { Connection = connection, Transaction = transaction }.DeleteAccessTemplate(e.AccessTemplate.ID, e.AccessTemplate.Timestamp) == 0)
                        return Result.NotFoundOrRemoved;
                    return Result.Succeed;
                });
            }, e, setAction: Action.Remove);
        }

        /// <summary>Stores the granted accesses of the template's tree.</summary>
        private void InsertAccessTemplateDetails(AccessTemplate template, SqlConnection connection, SqlTransaction transaction)
        {
            var adapter = new AccessTemplateDetailTableAdapter { Connection = connection, Transaction = transaction };
            // The tree is walked with a stack instead of recursion; a null list at any level
            // counts as empty.
            var details = new Stack<AccessTemplateDetail>(template.AccessTemplateDetails ?? new List<AccessTemplateDetail>());
            while (details.Count > 0)
            {
                var detail = details.Pop();
                // Only granted nodes are stored, but their children are still visited, so a
                // granted child under an ungranted parent is kept.
                if (detail.IsGranted)
                    adapter.Insert(detail.AccessID, template.ID);
                foreach (var child in detail.AccessTemplateDetails ?? new List<AccessTemplateDetail>())
                    details.Push(child);
            }
        }
        #endregion

        #region Callbacks
        /// <summary>
        /// All device links are loaded once, then grouped by application in memory; a missing
        /// ApplicationID returns every application.
        /// </summary>
        private void prvClientSocketService_OnGetCallbacks(object sender, ClientSocketService.OnGetCallbacksEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) =>
            {
                var devices = new DeviceApplicationTableAdapter().GetDeviceApplications();
                e.CallbackInfos = new ApplicationTableAdapter().GetApplications()
                    .Where(n => !e.ApplicationID.HasValue || n.ID == e.ApplicationID.Value)
                    .Select(n => new CallbackInfo
                    {
                        ApplicationID = n.ID,
                        Description = n.Description,
                        Address = n.Address,
                        Status = n.Status,
                        HttpApi = n.HttpApi,
                        DeviceIDs = devices.Where(d => d.ApplicationID == n.ID).Select(d => d.DeviceID).ToList()
                    }).ToList();
                return Result.Succeed;
            }, e);
        }

        /// <summary>
        /// The database is updated first; the in-memory callbacks change only when the transaction
        /// committed.
        /// </summary>
        private void prvClientSocketService_OnEditCallback(object sender, ClientSocketService.OnEditCallbackEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) =>
            {
                var callback = e.NewCallbackInfo;
                var result = RunInTransaction(userID, Entity.Application, Action.Edit, (connection, transaction) =>
                {
                    if (new ApplicationTableAdapter { Connection = connection, Transaction = transaction }.UpdateApplication(callback.Description, callback.Address, callback.Status, callback.HttpApi, e.OriginalCallbackInfo.ApplicationID) == 0)
                        return Result.NotFoundOrRemoved;
                    var links = new DeviceApplicationTableAdapter { Connection = connection, Transaction = transaction };
                    // Device links are replaced as a whole; a null device list leaves the
                    // application linked to no device.
                    links.DeleteApplicationDevices(e.OriginalCallbackInfo.ApplicationID);
                    foreach (var deviceID in callback.DeviceIDs ?? new List<int>())
                        links.Insert(e.OriginalCallbackInfo.ApplicationID, deviceID);
                    return Result.Succeed;
                });
                if (result == Result.Succeed)
                {
                    // Removal uses the original address, so a changed address does not leave stale
                    // callbacks behind.
                    RemoveApplicationCallbacks(e.OriginalCallbackInfo.Address);
                    // A disabled application is only removed from memory and is not added back.
                    if (callback.Status)
                        AddApplicationCallbacks(callback);
                }
                return result;
            }, e);
        }

        private void prvClientSocketService_OnRemoveCallback(object sender, ClientSocketService.OnRemoveCallbackEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) =>
            {
                var result = RunInTransaction(userID, Entity.Application, Action.Remove, (connection, transaction) =>
                {
                    new DeviceApplicationTableAdapter { Connection = connection, Transaction = transaction }.DeleteApplicationDevices(e.CallbackInfo.ApplicationID);
                    if (new ApplicationTableAdapter { Connection = connection, Transaction = transaction }.DeleteApplication(e.CallbackInfo.ApplicationID) == 0)
                        return Result.NotFoundOrRemoved;
                    return Result.Succeed;
                });
                if (result == Result.Succeed)
                    RemoveApplicationCallbacks(e.CallbackInfo.Address);
                return result;
            }, e, setAction: Action.Remove);
        }

        /// <summary>
        /// The application row is read outside the transaction because its address and HTTP flag
        /// are needed after commit.
        /// </summary>
        private void PrvClientSocketService_OnChangeStatusCallback(object sender, ClientSocketService.OnChangeStatusCallbackEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) =>
            {
                var application = new ApplicationTableAdapter().GetApplications().FirstOrDefault(n => n.ID == e.ApplicationID);
                if (application == null)
                    return Result.NotFoundOrRemoved;
                var result = RunInTransaction(userID, Entity.Application, Action.ChangeStatus, (connection, transaction) =>
                    new ApplicationTableAdapter { Connection = connection, Transaction = transaction }.UpdateApplicationStatus(e.Status, e.ApplicationID) == 0 ? Result.NotFoundOrRemoved : Result.Succeed);
                if (result == Result.Succeed)
                {
                    // Existing callbacks are dropped first, so turning a status on twice does not
                    // register the callback twice.
                    RemoveApplicationCallbacks(application.Address);
                    if (e.Status)
                        AddApplicationCallbacks(new CallbackInfo
                        {
                            Address = application.Address,
                            HttpApi = application.HttpApi,
                            DeviceIDs = new DeviceApplicationTableAdapter().GetDeviceApplications().Where(d => d.ApplicationID == e.ApplicationID).Select(d => d.DeviceID).ToList()
                        });
                }
                return result;
            }, e);
        }

        /// <summary>
        /// One callback object is shared by every listed device; each device gets its own list,
        /// created on first use.
        /// </summary>
        private void AddApplicationCallbacks(CallbackInfo callback)
        {
            var applicationCallback = new ApplicationCallbackEx(callback.Address, callback.HttpApi);
            foreach (int deviceID in callback.DeviceIDs ?? new List<int>())
            {
                if (prvApplicationCallbacks.ContainsKey(deviceID))
                    prvApplicationCallbacks[deviceID].Add(applicationCallback);
                else
                    prvApplicationCallbacks.Add(deviceID, new List<ApplicationCallbackEx> { applicationCallback });
            }
        }

        /// <summary>
        /// Matching by address clears the callback from every device's list; lists left empty stay
        /// in the map.
        /// </summary>
        private void RemoveApplicationCallbacks(string address)
        {
            foreach (var callbacks in prvApplicationCallbacks.Values)
                callbacks.RemoveAll(n => n.Address == address);
        }
        #endregion

        /// <summary>Runs work in one ReadUncommitted transaction with the audit log row, as the other handlers do.</summary>
        private Result RunInTransaction(int userID, Entity entity, Action action, Func<SqlConnection, SqlTransaction, Result> work)
        {
            // The adapter only supplies a connection built from the service's connection string;
            // the work opens its own adapters on it.
            var connection = new SettingsTableAdapter().Connection;
            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                // A failed open returns DatabaseError without starting a transaction, so nothing
                // needs rolling back.
                Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Error);
                return Result.DatabaseError;
            }
            // ReadUncommitted means reads made inside the work can see other transactions'
            // uncommitted rows.
            var transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);
            try
            {
                var result = work(connection, transaction);
                // Any result other than Succeed rolls back everything and writes no audit row.
                if (result != Result.Succeed)
                {
                    transaction.Rollback();
                    return result;
                }
                // The audit row is written in the same transaction, so if it fails the work is
                // rolled back too.
                AddLog(userID, entity, action, prvClientSocketService.OperationContext, transaction);
                transaction.Commit();
                return result;
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                Program.Logger.AddLog("On" + action + entity, ex, LoggingLevel.Error);
                // The same mapping as RunWithCheck, with this call's action deciding whether error
                // 547 means InUse.
                return GetResultByException(ex, action);
            }
            finally
            {
                // Closing in finally runs on every path after the open, including the early
                // returns.
                connection.Close();
            }
        }
    }
}
