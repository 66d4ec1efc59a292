/*
 * Handles operator-management and database-backup requests that arrive from the client socket
 * service. Each handler runs its work as a lambda inside RunWithCheck, which supplies the caller's
 * user ID and null-access flag and receives the Result code the lambda returns. Most operator
 * handlers take their connection from a table adapter and share one ReadUncommitted transaction
 * across the adapters they use. They then check access (operator ID 1 is a special case, plus
 * group and access-template checks), write the change and an AddLog entry, and commit; an
 * exception rolls back and becomes an error Result. Backup handlers work in the BackupPath folder,
 * running BACKUP or RESTORE statements against SQL Server and listing, reading or deleting files
 * there. Every client-supplied file name goes through GetBackupFilePath, which refuses names that
 * resolve outside that folder.
 */
using Solmevel;
using Solmevel.PlugInManagement;
using Solmevel.ServiceProcess;
using System.ServiceProcess;
using Solmevel.Threading;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.ServerTimeMonitoring.Entity;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters;
using Minolin.Form.Activation.Socket;
using Minolin.Installer;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Minolin.DeviceConsole.DbOperation;

using Result = Minolin.DeviceConsole.ClientSocket.Result;
namespace Minolin.DeviceConsole.Service
{
    /// <summary>
    /// این سرویس وظیفه برقراری ارتباط با سمت دستگاه را دارد و از آن طریق درواقع تمامی عملیات این برنامه با واسط گرافیکی این برنامه صورت میگیرد.
    /// این برنامه در واقع یک سلیقه طراحی پروتکل مشخص را اعمال میکند.
    /// </summary>
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        #region Private Methods


        /// <summary>
        /// Turns an operator on or off. The operator's groups are read from the database inside the
        /// transaction rather than taken from the request, and UpdateOperatorStatus also receives
        /// the client's timestamp.
        /// </summary>
        void prvClientSocketService_OnSetOperatorStatus(object sender, ClientSocketService.OnSetOperatorStatusEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnSetOperatorStatusEventArgs>((userID, hasNullAccess) =>
            {
                // The connection belongs to UserAdapter; GroupAccessAdapter is pointed at it below
                // so both adapters run under one transaction.
                var UserAdapter = new UserTableAdapter();
                var Connection = UserAdapter.Connection;

                try
                {
                    Connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.High);
                    // An open failure returns before any transaction exists, so there is nothing
                    // to roll back at this point.
                    return Result.ConnectionError;
                }

                var Transaction = Connection.BeginTransaction(IsolationLevel.ReadUncommitted);
                UserAdapter.Transaction = Transaction;
                var GroupAccessAdapter = new GroupAccessTableAdapter();
                GroupAccessAdapter.Connection = Connection;
                GroupAccessAdapter.Transaction = Transaction;
                try
                {
                    // Operator ID 1 is never modifiable through this handler, whoever the caller
                    // is.
                    if (e.OperatorID == 1)
                        return Result.CannotChange;
                    var GroupIDs = GroupAccessAdapter.GetUserGroups(e.OperatorID).Select(m => m.GroupID).ToList();
                    // A caller other than ID 1 without the null-access flag may not touch an
                    // operator that belongs to no group; for example, caller 5 with hasNullAccess
                    // false and an operator with an empty group list gets MissingAccessGroup.
                    if (userID != 1 && !hasNullAccess && GroupIDs.Count == 0)
                        return Result.MissingAccessGroup;
                    // A true result from CheckUserGroupAccess is treated as a refusal; it is
                    // handed UserAdapter, which is bound to the current transaction.
                    if (CheckUserGroupAccess(userID, hasNullAccess,
                        GroupIDs,
                        UserAdapter)
                        )
                        return Result.CannotChange;
                    // A zero row count is reported as ChangedRecord. Returning here skips Commit,
                    // and the Close in finally rolls back the still-open transaction, as
                    // SqlConnection.Close does with pending transactions.
                    if (UserAdapter.UpdateOperatorStatus(e.IsActive, e.OperatorID, e.Timestamp) == 0)
                        return Result.ChangedRecord;
                    // The audit call is given the same transaction, so it runs before Commit
                    // inside the same unit of work as the status change.
                    AddLog(userID, DbOperation.Entity.Operator, DbOperation.Action.ChangeStatus, prvClientSocketService.OperationContext, Transaction);
                    Transaction.Commit();
                }
                catch (Exception ex)
                {
                    // Every failure after the transaction starts is rolled back and reported as
                    // UnkownError, whatever the exception was.
                    Transaction.Rollback();
                    Program.Logger.AddLog("OnSetOperatorStatus", ex, LoggingLevel.Normal);
                    return Result.UnkownError;
                }
                finally
                {
                    Connection.Close();
                }
                return Result.OK;
            }, e);
        }
        /// <summary>
        /// Resets an operator's password to the DefaultPassword setting. Only caller ID 1 may reset
        /// operator 1's password, and this handler makes no group check of its own for other
        /// operators.
        /// </summary>
        void prvClientSocketService_OnResetPassword(object sender, ClientSocketService.OnResetPasswordEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnResetPasswordEventArgs>((userID, hasNullAccess) =>
            {
                var UserAdapter = new UserTableAdapter();
                var Connection = UserAdapter.Connection;

                try
                {
                    Connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
                    return Result.ConnectionError;
                }
                var Transaction = Connection.BeginTransaction(IsolationLevel.ReadUncommitted);
                UserAdapter.Transaction = Transaction;
                try
                {
                    if (userID != 1 && e.OperatorID == 1)
                        return Result.CannotChange;
                    // The setting is read through a separate SettingsTableAdapter with its own
                    // connection, outside the transaction. If the setting row is missing, First
                    // throws, and the catch below rolls back and returns UnkownError.
                    var DefaultPassord = (new SettingsTableAdapter().GetSetting("DefaultPassword").First() as ServiceDataSet.SettingsRow).Value;
                    // The setting value goes through HashPassword before being written; the update
                    // also receives the client's timestamp, and a zero row count becomes
                    // ChangedRecord.
                    if (UserAdapter.UpdatePasswordToDefault(HashPassword(DefaultPassord), e.OperatorID, e.Timestamp) == 0)
                        return Result.ChangedRecord;
                    AddLog(userID, DbOperation.Entity.Operator, DbOperation.Action.ResetPassword, prvClientSocketService.OperationContext, Transaction);
                    Transaction.Commit();
                }
                catch (Exception ex)
                {
                    Transaction.Rollback();
                    Program.Logger.AddLog("OnResetPassword", ex, LoggingLevel.Normal);
                    return Result.UnkownError;
                }
                finally
                {
                    Connection.Close();
                }
                return Result.OK;
            }, e);
        }
        /// <summary>
        /// Deletes an operator. The check for operator 1 runs before any connection is opened, and
        /// the group list used for the access checks comes from the request's Operator object, not
        /// from the database.
        /// </summary>
        void prvClientSocketService_OnRemoveOperator(object sender, ClientSocketService.OnRemoveOperatorEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnRemoveOperatorEventArgs>((userID, hasNullAccess) =>
            {
                if (e.Operator.ID == 1)
                    return Result.CannotChange;
                #region کارهای مربوط به دسترسی
                var Adapter = new UserTableAdapter();
                var Connection = Adapter.Connection;

                #region اتصال به بانک اطلاعاتی
                try
                {
                    Connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
                    return Result.ConnectionError;
                }
                #endregion

                var Transaction = Connection.BeginTransaction(IsolationLevel.ReadUncommitted);
                Adapter.Transaction = Transaction;

                #endregion

                try
                {
                    // Operators cannot delete their own account.
                    if (e.Operator.ID == userID)
                        return Result.CannotChange;

                    // Same empty-group rule as for status changes, with a null list counted as
                    // empty.
                    if (userID != 1 && !hasNullAccess && (e.Operator.GroupIDs == null || e.Operator.GroupIDs.Count == 0))
                        return Result.MissingAccessGroup;
                    #region بررسی دسترسی - قطعی سازی - شروع
                    if (CheckUserGroupAccess(userID, hasNullAccess,
                        e.Operator.GroupIDs,
                        Adapter)
                        )
                        return Result.CannotChange;
                    #endregion
                    // Delete receives both the ID and the client's timestamp; zero deleted rows is
                    // reported as ChangedRecord and the transaction is left for Close to roll
                    // back.
                    if (Adapter.Delete(e.Operator.ID, e.Operator.Timestamp) == 0)
                        return Result.ChangedRecord;
                    AddLog(userID, DbOperation.Entity.Operator, DbOperation.Action.Remove, prvClientSocketService.OperationContext, Transaction);
                    Transaction.Commit();
                }
                catch (Exception ex)
                {
                    Transaction.Rollback();
                    // Unlike the status and password handlers, the returned code is derived from
                    // the exception by GetResultByException for the Remove action rather than
                    // fixed to UnkownError.
                    var Result = GetResultByException(ex, DbOperation.Action.Remove);
                    Program.Logger.AddLog("OnRemoveOperator", ex, LoggingLevel.Normal);
                    return Result;
                }
                finally
                {
                    Connection.Close();
                }
                return Result.OK;
            }, e);
        }
        /// <summary>
        /// Reads whether an operator is active into e.IsActive; no transaction is opened because
        /// nothing is written.
        /// </summary>
        void prvClientSocketService_OnGetOperatorStatus(object sender, ClientSocketService.OnGetOperatorStatusEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnGetOperatorStatusEventArgs>((userID, hasNullAccess) =>
            {
                var UserAdapter = new UserTableAdapter();
                var Connection = UserAdapter.Connection;

                try
                {
                    Connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
                    return Result.ConnectionError;
                }
                try
                {
                    // Operator 1 is refused with CannotChange even for this read.
                    if (e.OperatorID == 1)
                        return Result.CannotChange;
                    var UserStatus = UserAdapter.GetUserStatus(e.OperatorID);
                    // A null status from GetUserStatus is reported as ChangedRecord and leaves
                    // e.IsActive unset.
                    if (UserStatus == null)
                        return Result.ChangedRecord;
                    e.IsActive = UserStatus.Value;
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetOperatorStatus", ex, LoggingLevel.Normal);
                    return Result.UnkownError;
                }
                finally
                {
                    Connection.Close();
                }
                return Result.OK;
            }, e);
        }
        /// <summary>
        /// Searches operators by ID, name, active and locked filters and fills e.Operators, each
        /// entry carrying its group IDs.
        /// </summary>
        void prvClientSocketService_OnGetOperators(object sender, ClientSocketService.OnGetOperatorsEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnGetOperatorsEventArgs>((userID, hasNullAccess) =>
            {
                var Adapter = new UserTableAdapter();
                var GroupAccessAdapter = new GroupAccessTableAdapter();
                var Connection = Adapter.Connection;

                try
                {
                    Connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
                    return Result.ConnectionError;
                }
                try
                {

                    var SettingsAdapter = new SettingsTableAdapter();
                    // The PersonnelSearchResultOutPut setting caps the result size. int.Parse
                    // throws on a non-numeric value and First throws on a missing row, and both
                    // end in UnkownError.
                    var MaxResult = int.Parse((SettingsAdapter.GetSetting("PersonnelSearchResultOutPut").First() as ServiceDataSet.SettingsRow).Value);
                    // The count query runs with the same filters before the real query. With a cap
                    // of 100 and 150 matches, the handler returns MaxResult and leaves e.Operators
                    // untouched; a count equal to the cap is allowed.
                    if(Convert.ToInt32(Adapter.GetFilteredUsersCount(e.ID, e.FirstName, e.LastName, e.IsActive, e.IsLocked))>MaxResult)
                        return Result.MaxResult;
                    // ToList forces the projection, including one GetUserGroups query per
                    // operator, to run before finally closes the connection. GroupAccessAdapter
                    // was not attached to the opened connection, so it uses its own. A
                    // database-null timestamp is passed on as null.
                    e.Operators = Adapter.GetFilteredUsers(
                        e.ID,
                        e.FirstName,
                        e.LastName,
                        e.IsActive,
                        e.IsLocked).Select(n => new Operator
                        {
                            AccessTemplateID = n.AccessTemplateID,
                            FirstName = n.FirstName,
                            LastName = n.LastName,
                            ID = n.ID,
                            IsActive = n.IsActive,
                            IsLocked = n.IsLocked,
                            Timestamp = n.IsTimestampNull() ? null : n.Timestamp,
                            UserName = n.UserName,
                            HasNullAccess = n.HasNullAccess,
                            GroupIDs = GroupAccessAdapter.GetUserGroups(n.ID)
                            .Select(m => m.GroupID).ToList(),
                        }).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetOperators", ex, LoggingLevel.Normal);
                    return Result.UnkownError;
                }
                finally
                {
                    Connection.Close();
                }
                return Result.OK;
            }, e);
        }
        /// <summary>
        /// Updates an operator's details and replaces their group memberships in one transaction.
        /// The caller must pass the access checks for both the operator's current groups and access
        /// template and the new ones.
        /// </summary>
        void prvClientSocketService_OnEditOperator(object sender, ClientSocketService.OnEditOperatorEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnEditOperatorEventArgs>((userID, hasNullAccess) =>
            {
                // Early refusal for operator 1 before any database work; the same test repeats
                // inside the transaction together with the self-edit rule.
                if (e.OriginalOperator.ID == 1)
                    return Result.CannotChange;
                var Adapter = new UserTableAdapter();
                var GroupAccessAdapter = new GroupAccessTableAdapter();
                var Connection = Adapter.Connection;

                #region اتصال به بانک اطلاعاتی
                try
                {
                    Connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
                    return Result.ConnectionError;
                }
                #endregion
                // All three adapters share the connection and transaction opened above, so the
                // user update, the group replacement and the audit entry commit or roll back
                // together.
                var Transaction = Connection.BeginTransaction(IsolationLevel.ReadUncommitted);
                GroupAccessAdapter.Connection = Connection;
                GroupAccessAdapter.Transaction = Transaction;
                Adapter.Transaction = Transaction;
                try
                {
                    // Besides operator 1, the caller may not edit their own account.
                    if (e.OriginalOperator.ID == 1 || userID == e.OriginalOperator.ID)
                        return Result.CannotChange;
                    // بررسس تکرار نام اپراتور
                    if (Convert.ToInt32(Adapter.GetDuplicateUser(e.NewOperator.UserName, e.OriginalOperator.ID)) > 0)
                        return Result.DuplicatedData;

                    // For a caller other than ID 1 without null access, both the old and the new
                    // group lists must be non-empty; either one null or empty gives
                    // MissingAccessGroup.
                    if (userID != 1 && !hasNullAccess && (e.OriginalOperator.GroupIDs == null || e.OriginalOperator.GroupIDs.Count == 0))
                        return Result.MissingAccessGroup;
                    if (userID != 1 && !hasNullAccess && (e.NewOperator.GroupIDs == null || e.NewOperator.GroupIDs.Count == 0))
                        return Result.MissingAccessGroup;

                    #region بررسی دسترسی - قطعی سازی - شروع
                    // بررسی دسترسی های قبل و بعد
                    if (CheckUserGroupAccess(userID, hasNullAccess,
                        e.OriginalOperator.GroupIDs,
                        Adapter)
                        )
                        return Result.CannotChange;
                    // The new group list is checked the same way as the old one, so passing the
                    // check for the current groups is not enough on its own.
                    if (CheckUserGroupAccess(userID, hasNullAccess,
                        e.NewOperator.GroupIDs,
                        Adapter)
                        )
                        return Result.CannotChange;
                   // Access-template checks mirror the group checks, before and after the edit;
                   // the third argument is null here, whereas the group checks are given the
                   // adapter.
                   if (CheckUserAccessTemplateAccess(userID,
                        e.OriginalOperator.AccessTemplateID,
                        null)
                        )
                        return Result.CannotChange;
                    if (CheckUserAccessTemplateAccess(userID,
                        e.NewOperator.AccessTemplateID,
                        null)
                        )
                        return Result.CannotChange;
                    #endregion
                    // UpdateUser is keyed by the original ID and the original timestamp sent by
                    // the client; a zero count returns ChangedRecord, and Close in finally rolls
                    // the transaction back.
                    if (Adapter.UpdateUser(
                        e.NewOperator.FirstName,
                        e.NewOperator.LastName,
                        e.NewOperator.UserName,
                        e.NewOperator.IsActive,
                        e.NewOperator.IsLocked,
                        e.NewOperator.AccessTemplateID,
                        e.NewOperator.HasNullAccess,
                        e.OriginalOperator.ID,
                        e.OriginalOperator.Timestamp)== 0)
                        return Result.ChangedRecord;
                    // Memberships are replaced, not diffed: every existing link for the operator
                    // is deleted and each ID in the new list is then inserted.
                    GroupAccessAdapter.DeleteUserGroups(e.OriginalOperator.ID);
                    foreach (int GroupID in e.NewOperator.GroupIDs)
                    {
                        GroupAccessAdapter.Insert(e.OriginalOperator.ID, GroupID);
                    }
                    // The audit entry joins the transaction before Commit.
                    AddLog(userID, DbOperation.Entity.Operator, DbOperation.Action.Edit, prvClientSocketService.OperationContext, Transaction);
                    Transaction.Commit();
                }
                catch (Exception ex)
                {
                    Transaction.Rollback();
                    // Exception mapping uses the Edit action, so GetResultByException decides
                    // which Result the client sees.
                    var Result = GetResultByException(ex, DbOperation.Action.Edit);
                    Program.Logger.AddLog("OnEditOperator", ex, LoggingLevel.Normal);
                    return Result;
                }
                finally
                {
                    Connection.Close();
                }
                return Result.OK;
            }, e);
        }

        /// <summary>
        /// Lets an operator change only their own password. Both the new and the old password are
        /// hashed and passed to UpdatePassword, and a zero row count returns ChangedRecord.
        /// </summary>
        void prvClientSocketService_OnChangePassword(object sender, ClientSocketService.OnChangePasswordEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnChangePasswordEventArgs>((userID, hasNullAccess) =>
            {
                var UserAdapter = new UserTableAdapter();
                var Connection = UserAdapter.Connection;

                try
                {
                    Connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
                    return Result.ConnectionError;
                }
                var Transaction = Connection.BeginTransaction(IsolationLevel.ReadUncommitted);
                UserAdapter.Transaction = Transaction;
                try
                {
                    // The target is compared with the authenticated caller, so even caller ID 1
                    // cannot change another operator's password here; OnResetPassword is the path
                    // for that.
                    if (!(e.OperatorID == userID))
                        return Result.CannotChange;
                    if (UserAdapter.UpdatePassword(HashPassword(e.NewPassword), HashPassword(e.OldPassword), e.OperatorID) == 0)
                        return Result.ChangedRecord;
                    AddLog(userID, DbOperation.Entity.Operator, DbOperation.Action.ChangePassword, prvClientSocketService.OperationContext, Transaction);
                    Transaction.Commit();
                }
                catch (Exception ex)
                {
                    Transaction.Rollback();
                    Program.Logger.AddLog("OnChangePassword", ex, LoggingLevel.Normal);
                    return Result.UnkownError;
                }
                finally
                {
                    Connection.Close();
                }
                return Result.OK;
            }, e);
        }
        /// <summary>
        /// Restores the database from a file in the backup folder, then starts prvServiceManager.
        /// This is the only handler here that passes a third argument, true, to RunWithCheck.
        /// </summary>
        void prvClientSocketService_OnRestoreBackup(object sender, ClientSocketService.OnRestoreBackupEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnRestoreBackupEventArgs>((userID, hasNullAccess) =>
            {
                string TargetDatabase;
                // GetConnectionString returns the connection string and, through the out
                // parameter, the database name used in the statements below; the using block
                // disposes the connection on every return path.
                using (var Connection = new SqlConnection(GetConnectionString(out TargetDatabase)))
                {

                    try
                    {
                        Connection.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
                        return Result.ConnectionError;
                    }
                    try
                    {
                        // A name that is empty or resolves outside the backup folder gives null
                        // and UnkownError before any statement runs.
                        var BackupFile = GetBackupFilePath(e.FileName);
                        if (BackupFile == null)
                            return Result.UnkownError;
                        SqlCommand RestoreCommand = Connection.CreateCommand();
                        // The three statements are sent as one batch: the database is forced to
                        // single-user mode, rolling back other sessions at once, so RESTORE with
                        // REPLACE can overwrite it, and it is then returned to multi-user mode.
                        RestoreCommand.CommandText = "ALTER DATABASE " + TargetDatabase + " SET SINGLE_USER WITH ROLLBACK IMMEDIATE ";
                        RestoreCommand.CommandText += "RESTORE DATABASE " + TargetDatabase + " FROM DISK=@BackupFile WITH REPLACE ";
                        RestoreCommand.Parameters.AddWithValue("@BackupFile", BackupFile);

                        RestoreCommand.CommandText += "ALTER DATABASE " + TargetDatabase + " SET MULTI_USER";
                        RestoreCommand.CommandType = System.Data.CommandType.Text;
                        RestoreCommand.ExecuteNonQuery();
                        try
                        {
                            // The service manager is started only after the restore statement
                            // completes; a start failure is logged at High level, but the handler
                            // still returns OK.
                            prvServiceManager.Start();
                        }
                        catch (Exception ex)
                        {

                            Program.Logger.AddLog("Cannot start servicemanager.exe", ex, LoggingLevel.High);
                        }

                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Restore Error", ex, LoggingLevel.Normal);
                        return Result.UnkownError;
                    }
                    finally
                    {
                        Connection.Close();
                    }
                }
                return Result.OK;
            }, e, true);
        }
        /// <summary>
        /// Deletes one backup file, creating the folder first if it is missing. A name that
        /// resolves outside the folder or names no existing file is reported as ChangedRecord, and
        /// AddLog is called without a transaction because no database change is involved.
        /// </summary>
        void prvClientSocketService_OnRemoveBackup(object sender, ClientSocketService.OnRemoveBackupEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnRemoveBackupEventArgs>((userID, hasNullAccess) =>
            {
                try
                {
                    if (!Directory.Exists(BackupPath))
                        Directory.CreateDirectory(BackupPath);
                    var BackupFile = GetBackupFilePath(e.FileName);
                    if (BackupFile == null || !File.Exists(BackupFile))
                        return Result.ChangedRecord;
                    File.Delete(BackupFile);
                    AddLog(userID, DbOperation.Entity.Backup, DbOperation.Action.Remove, prvClientSocketService.OperationContext);
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Read file error", ex, LoggingLevel.Normal);
                    // File errors in this handler return Error rather than UnkownError.
                    return Result.Error;
                }
                return Result.OK;
            }, e);
        }
        /// <summary>
        /// Creates a backup of the target database inside the backup folder, named from the local
        /// time as yyyy-MM-dd-HH-mm-ss.bak, so two requests in the same second produce the same
        /// name.
        /// </summary>
        void prvClientSocketService_OnGetInternalBackup(object sender, ServiceHostOperationEventArgs e)
        {
            RunWithCheck<ServiceHostOperationEventArgs>((userID, hasNullAccess) =>
            {
                string TargetDatabase;
                using (var Connection = new SqlConnection(GetConnectionString(out TargetDatabase)))
                {

                    try
                    {
                        Connection.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
                        return Result.ConnectionError;
                    }
                    try
                    {
                        if (!Directory.Exists(BackupPath))
                            Directory.CreateDirectory(BackupPath);

                        SqlCommand BackupCommand = Connection.CreateCommand();
                        // The path is written into the statement as a quoted literal; with a
                        // BackupPath of C:\B the target becomes TO DISK='C:\B\<time>.bak'.
                        BackupCommand.CommandText = "BACKUP DATABASE " + TargetDatabase + " TO DISK='" + string.Format(@"{0}\{1}.bak", BackupPath, DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss")) + "'";
                        BackupCommand.CommandType = System.Data.CommandType.Text;
                        BackupCommand.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Backup Error", ex, LoggingLevel.Normal);
                        return Result.Error;
                    }
                    finally
                    {
                        Connection.Close();
                    }

                }
                return Result.OK;
            }, e);
        }
        /// <summary>
        /// Lists the names of all files in the backup folder, whatever their extension. The folder
        /// is created first, so a missing folder yields an empty list rather than an exception.
        /// </summary>
        void prvClientSocketService_OnGetBackups(object sender, ClientSocketService.OnGetBackupsEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnGetBackupsEventArgs>((userID, hasNullAccess) =>
            {
                try
                {
                    if (!Directory.Exists(BackupPath))
                        Directory.CreateDirectory(BackupPath);
                    // Splitting on backslash keeps only the last segment, so C:\B\a.bak becomes
                    // a.bak.
                    e.FileNames = Directory.GetFiles(BackupPath).Select(n => n.Split('\\').Last()).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Read file error", ex, LoggingLevel.High);
                    return Result.Error;
                }
                return Result.OK;
            }, e);
        }
        /// <summary>
        /// Returns the bytes of one backup file in e.Backup after the same folder check as the
        /// other file handlers.
        /// </summary>
        void prvClientSocketService_OnGetBackupBinary(object sender, ClientSocketService.OnGetBackupBinaryEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnGetBackupBinaryEventArgs>((userID, hasNullAccess) =>
            {
                try
                {
                    var BackupFile = GetBackupFilePath(e.FileName);
                    if (BackupFile == null)
                        return Result.Error;
                    // The whole file is loaded into one array sized from the stream length; a
                    // missing file throws and returns Error.
                    using (FileStream r = new FileStream(BackupFile, FileMode.Open, FileAccess.Read))
                    {
                        e.Backup = new byte[r.Length];
                        r.Read(e.Backup, 0, e.Backup.Length);
                    }
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Read file error", ex, LoggingLevel.Normal);
                    return Result.Error;
                }
                return Result.OK;
            }, e);
        }
        /// <summary>
        /// Resolves a client file name against BackupPath and returns the absolute path, or null
        /// when the name is null or empty or the result is not strictly inside the folder. With
        /// BackupPath C:\B, a.bak gives C:\B\a.bak, while ..\x resolves to C:\x, which does not
        /// start with C:\B\, so null is returned.
        /// </summary>
        private string GetBackupFilePath(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return null;
            // The trailing backslash makes the prefix test require a separator, so a sibling
            // folder such as C:\B2 does not pass as being inside C:\B.
            var BaseFolder = Path.GetFullPath(BackupPath + @"\");
            var FullPath = Path.GetFullPath(BackupPath + @"\" + fileName);
            // The prefix comparison ignores case, matching Windows path rules; the length test
            // rejects a name that resolves to the folder itself.
            if (!FullPath.StartsWith(BaseFolder, StringComparison.OrdinalIgnoreCase) || FullPath.Length <= BaseFolder.Length)
                return null;
            return FullPath;
        }
        /// <summary>
        /// Builds a fresh backup and returns its bytes in e.Backup: the backup is written to a
        /// time-named file in the backup folder, read into memory and then deleted. Unlike
        /// OnGetInternalBackup, it uses the connection string from the application settings and a
        /// fixed database name instead of GetConnectionString.
        /// </summary>
        void prvClientSocketService_OnGetBackup(object sender, ClientSocketService.OnGetBackupEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnGetBackupEventArgs>((userID, hasNullAccess) =>
            {
                var Connection = new SqlConnection(Properties.Settings.Default.DeviceConsoleConnectionString);

                try
                {
                    Connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.High);
                    return Result.ConnectionError;
                }
                try
                {
                    if (!Directory.Exists(BackupPath))
                        Directory.CreateDirectory(BackupPath);
                    string TempPath = string.Format(@"{0}\{1}.bak", BackupPath, DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss"));

                    SqlCommand BackupCommand = Connection.CreateCommand();
                    BackupCommand.CommandText = "BACKUP DATABASE DeviceConsole TO DISK='" + TempPath + "'";
                    BackupCommand.CommandType = System.Data.CommandType.Text;
                    BackupCommand.ExecuteNonQuery();
                    // The file is read only after ExecuteNonQuery returns, when the BACKUP
                    // statement has finished writing it.
                    using (FileStream r = new FileStream(TempPath, FileMode.Open, FileAccess.Read))
                    {
                        e.Backup = new byte[r.Length];
                        r.Read(e.Backup, 0, e.Backup.Length);
                    }
                    // Delete runs after the using block has closed the stream, since an open
                    // handle on the file would block the deletion.
                    File.Delete(TempPath);
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Backup Error", ex, LoggingLevel.Normal);
                    return Result.Error;
                }
                finally
                {
                    Connection.Close();
                }
                return Result.OK;
            }, e);
        }
        /// <summary>
        /// Registers a callback application for a set of devices. It inserts the application row,
        /// links it to each device, logs the action and adds the address to
        /// prvApplicationCallbacks, all before committing, and returns the new ID in
        /// e.CallbackInfo.ApplicationID.
        /// </summary>
        void prvClientSocketService_OnAddCallback(object sender, ClientSocketService.OnAddCallbackEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnAddCallbackEventArgs>((userID, hasNullAccess) =>
            {

                var Adapter = new ApplicationTableAdapter();
                var DeviceApplicationAdapter = new DeviceApplicationTableAdapter();
                var Connection = Adapter.Connection;

                try
                {
                    Connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.High);
                    // A failed open returns UnkownError here rather than ConnectionError.
                    return Result.UnkownError;
                }
                var Transaction = Connection.BeginTransaction(IsolationLevel.ReadUncommitted);
                try
                {
                    #region بررسی دسترسی

                    // At least one device ID is required; a null or empty list returns
                    // MissingAccessGroup, and this applies to every caller, including ID 1.
                    if (e.CallbackInfo.DeviceIDs == null
                        || e.CallbackInfo.DeviceIDs.Count == 0)
                        return Result.MissingAccessGroup;
                    // A true result from CheckUserCallbackInfoAccess refuses the request; it runs
                    // before DeviceApplicationAdapter is attached to the shared connection and
                    // transaction.
                    if (CheckUserCallbackInfoAccess(
                        userID,
                        hasNullAccess,
                        e.CallbackInfo.DeviceIDs,
                        DeviceApplicationAdapter)
                        )
                        return Result.CannotChange;

                    #endregion
                    DeviceApplicationAdapter.Connection = Connection;
                    DeviceApplicationAdapter.Transaction = Transaction;
                    Adapter.Transaction = Transaction;
                    // The scalar returned by InsertApplication is converted to int and used as the
                    // application ID for each device link.
                    var NewID = Convert.ToInt32(Adapter.InsertApplication(
                        e.CallbackInfo.Description,
                        e.CallbackInfo.Address,
                        e.CallbackInfo.Status,
                        e.CallbackInfo.HttpApi));
                    foreach (var DeviceID in e.CallbackInfo.DeviceIDs)
                    {
                        DeviceApplicationAdapter.Insert(NewID, DeviceID);
                    }
                    AddLog(userID, DbOperation.Entity.Application, DbOperation.Action.Add, prvClientSocketService.OperationContext, Transaction);
                    // The in-memory map is keyed by device ID; a device already in the map gets
                    // the callback appended to its list, otherwise a new single-item list is
                    // created.
                    foreach (int DeviceID in e.CallbackInfo.DeviceIDs)
                    {
                        if (prvApplicationCallbacks.ContainsKey(DeviceID))
                            prvApplicationCallbacks[DeviceID].Add(new ApplicationCallbackEx(e.CallbackInfo.Address, e.CallbackInfo.HttpApi));
                        else
                            prvApplicationCallbacks.Add(DeviceID, new List<ApplicationCallbackEx> { new ApplicationCallbackEx(e.CallbackInfo.Address, e.CallbackInfo.HttpApi) });
                    }
                    // The ID is written back into the request object so the caller learns the new
                    // application's ID.
                    e.CallbackInfo.ApplicationID = NewID;
                    Transaction.Commit();
                }
                catch (Exception ex)
                {
                    Transaction.Rollback();
                    var Result = GetResultByException(ex, DbOperation.Action.Add);
                    Program.Logger.AddLog("OnAddCallback", ex, LoggingLevel.Normal);
                    return Result;
                }
                finally
                {
                    Connection.Close();
                }
                return Result.OK;
            }, e);
        }


        #endregion
    }
}
