/*
 * Handles requests raised by the client socket service. These cover operator login with lockout
 * and failed-attempt counting, reading and replacing the traffic type mappings of a device type,
 * and reporting the service version and date-time conflict state. They also cover adding and
 * unlocking operators, and removing, transferring, importing, uploading and paging traffic
 * records. Most handlers give RunWithCheck a delegate that takes a user ID and a null-access flag
 * and returns the Result for the request. Inside, a handler usually opens a table adapter's
 * connection and does its work, often in a transaction that also carries an AddLog audit entry,
 * then commits or rolls back and closes the connection in a finally block. Shared state includes
 * the per-user culture map, the plug-in map keyed by device ID, the per-user upload map with its
 * timer, and the lock that serializes mapping updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceProcess;
using Entity = Minolin.DeviceConsole.DbOperation.Entity;
using System.Security.Cryptography;
using Minolin.DeviceConsole.ClientSocket;
using Solmevel;
using Solmevel.ServiceModel;
using System.Data.SqlClient;
using Action = Minolin.DeviceConsole.DbOperation.Action;
using System.Diagnostics;
using System.Data.Common;
using System.Data;
using  Buffer = System.Buffer;
using System.Reflection;
using Minolin.DeviceConsole.ServerTimeMonitoring.Entity;
using Convert = System.Convert;
using System.IO;
using System.Threading;
using Progress = Minolin.DeviceConsole.Progressing.Progress;

namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        #region Windows Service

        /// <summary>
        /// Answers a login request by setting e.ReturnValue, and on success also e.Operator and
        /// e.Token. The checks run in a fixed order: service initializing, TestAndAquire, opening
        /// the database, the user lookup, the active flag, lock expiry, fail-count reset, the
        /// password, and then building the operator and token. Each failed check returns early with
        /// its own Result, so a later check is never reached for a user that an earlier one
        /// rejected.
        /// </summary>
        private void prvClientSocketService_OnLogin(object sender, ClientSocketService.OnLoginEventArgs e)
        {
            // While the service is still initializing, no database work is done and the client is
            // told to retry later with IsInitializing.
            if (prvIsServiceInitializing)
            {
                Program.Logger.AddLog("Initialzing Service", LoggingLevel.Debug);
                e.ReturnValue = Result.IsInitializing;
                return;
            }
            // When TestAndAquire returns false, the request is answered with Busy and nothing else
            // runs.
            if (TestAndAquire())
            {
                ServiceDataSetTableAdapters.UserExtraTableAdapter userExtraTableAdapter = new ServiceDataSetTableAdapters.UserExtraTableAdapter();
                ServiceDataSetTableAdapters.SettingsTableAdapter settingTableAdapter = new ServiceDataSetTableAdapters.SettingsTableAdapter();
                // Only this connection is opened and closed here. The settings adapter is not
                // given it and keeps its own connection object.
                SqlConnection sqlConnection = userExtraTableAdapter.Connection;

                try
                {
                    sqlConnection.Open();
                }
                catch (Exception exc)
                {
                    Program.Logger.AddLog("Connot open connection", exc, LoggingLevel.Error);
                    e.ReturnValue = Result.CannotAccessSqlServerDbConnection;
                    return;
                }
                try
                {
                    byte[] serverPass = MinolinDeviceConsoleService.HashPassword(e.Password);
                    // An unknown user name gives a null row and is reported as
                    // NameOrPassIncorrect, the same result as a wrong password, so the reply does
                    // not show which of the two was wrong.
                    ServiceDataSet.UserExtraRow extra = userExtraTableAdapter.GetUserExtraByUserName(e.Username).FirstOrDefault();
                    if (extra == null)
                    {
                        e.ReturnValue = Result.NameOrPassIncorrect;
                        return;
                    }
                    // An inactive account is refused before the lock and password checks, so it
                    // never changes the fail count.
                    if (!extra.IsActive)
                    {
                        e.ReturnValue = Result.IsNotActive;
                        return;
                    }
                    if (extra.IsLocked)
                    {
                        // UserLockDuration is compared in minutes with the time since
                        // LastLockoutDate. With a setting of 30, a lock set 12 minutes ago gives
                        // 30 > 12 and IsLocked. A lock set 45 minutes ago has expired, so
                        // UpdateUserLockData runs and login goes on. A missing setting row makes
                        // First throw, and the catch reports Unknown.
                        string tempsDurationLocked = settingTableAdapter.GetSetting("UserLockDuration").First().Value;
                        if (int.Parse(tempsDurationLocked) > (DateTime.Now - extra.LastLockoutDate).TotalMinutes)
                        {
                            e.ReturnValue = Result.IsLocked;
                            return;
                        }
                        else
                        {
                            // After this call the login is not yet accepted. The fail-count reset
                            // and the password check below still apply.
                            userExtraTableAdapter.UpdateUserLockData(extra.ID);
                        }
                    }
                    // If the last failure is at least ResetFailCountDuration minutes old, the
                    // count is cleared. With a setting of 15, a failure 20 minutes ago is reset
                    // and one 10 minutes ago is kept. A null LastFailDate skips the check.
                    string tempsResetFailCountDuration = settingTableAdapter.GetSetting("ResetFailCountDuration").First().Value;
                    if (!extra.IsLastFailDateNull() && int.Parse(tempsResetFailCountDuration) <= (DateTime.Now - extra.LastFailDate).TotalMinutes)
                    {
                        userExtraTableAdapter.UpdateUserFailData(null, 0, extra.ID);
                        // The in-memory row is cleared as well, so the max-count test below sees 0
                        // and not the stale stored count.
                        extra.FailCount = 0;
                    }


                    // The password is hashed and checked in the database, and a result of 0 means
                    // no match.
                    if (userExtraTableAdapter.CheckPassword(e.Username, MinolinDeviceConsoleService.HashPassword(e.Password)) == 0)
                    {
                        string tempsMaxWrongPasswordCount = settingTableAdapter.GetSetting("MaxWrongPasswordCount").First().Value;
                        // The count is tested before it is raised. With a maximum of 3, wrong
                        // attempts one to three store counts 1, 2 and 3 and return
                        // NameOrPassIncorrect. The fourth wrong attempt finds 3 >= 3, locks the
                        // account and returns IsLocked.
                        if (extra.FailCount >= int.Parse(tempsMaxWrongPasswordCount))
                        {
                            // The lock is stamped with the current local time, the same clock
                            // DateTime.Now uses in the expiry test above.
                            userExtraTableAdapter.SetUserDataToLock(DateTime.Now, extra.ID);
                            e.ReturnValue = Result.IsLocked;
                            return;
                        }
                        else
                        {
                            // The count is stored as a byte, so the increment is cast back to
                            // Byte.
                            userExtraTableAdapter.UpdateUserFailData(DateTime.Now, (Byte)(extra.FailCount + 1), extra.ID);
                        }
                        e.ReturnValue = Result.NameOrPassIncorrect;
                        return;
                    }
                    else
                    {
                        // A correct password clears the fail date and count, so earlier failures
                        // no longer count toward the lock.
                        userExtraTableAdapter.UpdateUserFailData(null, 0, extra.ID);
                    }

                    byte[] serverToken = null, clientToken = null;
                    // User ID 1 gets AccessTemplateID 0, HasNullAccess true and every group ID
                    // listed by GetGroupsAccesses. Any other user gets their own template, their
                    // own groups from GetUserGroups and their stored null-access flag.
                    if (extra.ID == 1)
                    {
                        // First throws if GetUser finds no row, and the catch then answers
                        // Unknown.
                        e.Operator = new ServiceDataSetTableAdapters.UserTableAdapter().GetUser(extra.ID).Select(n => new Minolin.DeviceConsole.ClientSocket.Operator
                        {
                            AccessTemplateID = 0,
                            FirstName = n.FirstName,
                            LastName = n.LastName,
                            ID = n.ID,
                            IsActive = n.IsActive,
                            IsLocked = n.IsLocked,
                            Timestamp = (n.IsTimestampNull() ? null : (n.Timestamp)),
                            UserName = n.UserName,
                            GroupIDs = new ServiceDataSetTableAdapters.GroupAccessTableAdapter().GetGroupsAccesses().Select(m => m.GroupID).ToList(),
                            HasNullAccess = true
                        }).First();
                    }
                    else
                    {
                        e.Operator = new ServiceDataSetTableAdapters.UserTableAdapter().GetUser(extra.ID).Select(n => new Minolin.DeviceConsole.ClientSocket.Operator
                        {
                            AccessTemplateID = n.AccessTemplateID,
                            FirstName = n.FirstName,
                            LastName = n.LastName,
                            ID = n.ID,
                            IsActive = n.IsActive,
                            IsLocked = n.IsLocked,
                            Timestamp = (n.IsTimestampNull() ? null : (n.Timestamp)),
                            UserName = n.UserName,
                            GroupIDs = new ServiceDataSetTableAdapters.GroupAccessTableAdapter().GetUserGroups(n.ID).Select(m => m.GroupID).ToList(),
                            HasNullAccess = n.HasNullAccess
                        }).First();
                    }
                    // Only the client token goes back to the caller. Both tokens are stored
                    // against the user name, replacing any earlier pair.
                    GenerateToken(out clientToken, out serverToken);
                    e.Token = clientToken;
                    userExtraTableAdapter.UpdateUserToken(serverToken, clientToken, e.Username);
                    // The culture sent with the latest login replaces any earlier one for the same
                    // user ID.
                    if (!prvUserCulture.ContainsKey(extra.ID))
                    {
                        prvUserCulture.Add(extra.ID, e.Culture);
                    }
                    else
                    {
                        prvUserCulture[extra.ID] = e.Culture;
                    }
                }
                catch (Exception exc)
                {
                    // Any failure after the connection opened, including a missing setting or a
                    // bad number in one, answers Unknown.
                    Program.Logger.AddLog("OnLogin", exc, LoggingLevel.Error);
                    e.ReturnValue = Result.Unknown;
                    return;
                }
                finally
                {
                    // Runs on every exit after the open succeeded, including the early returns
                    // inside the try.
                    sqlConnection.Close();
                }

                // Reached only when the try block finished without returning, so every check has
                // passed and the token is stored.
                e.ReturnValue = Result.Successfull;
            }
            else
            {
                e.ReturnValue = Result.Busy;
            }
        }


        /// <summary>
        /// Replaces all traffic type mappings of one device type, but only if the mappings the
        /// client first read still match the database. The client sends the list it saw
        /// (OriginalMappingTypes) and the list it wants (NewMappingTypes).
        /// </summary>
        private void prvClientSocketService_OnSetTrafficTypeMapping(object sender, ClientSocketService.OnSetTrafficTypeMappingEventArgs e)
        {
            RunWithCheck(delegate (int userID, bool hasNullAccess)
            {
                // The lock keeps two set requests in this process from interleaving their compare
                // and replace. The get handler below does not take it.
                lock (TypeMappingSync)
                {
                    ServiceDataSetTableAdapters.TypeMappingTableAdapter typeMappingTableAdapter = new ServiceDataSetTableAdapters.TypeMappingTableAdapter();
                    SqlConnection sqlConnection = typeMappingTableAdapter.Connection;

                    try
                    {
                        sqlConnection.Open();
                    }
                    catch (Exception exc)
                    {
                        Program.Logger.AddLog("Connot open connection", exc, LoggingLevel.Critical);
                        return Result.CannotAccessSqlServerDbConnection;
                    }
                    // The adapter's commands use this transaction, so the delete and all inserts
                    // below commit or roll back as one unit.
                    SqlTransaction sqlTransaction = sqlConnection.BeginTransaction(IsolationLevel.ReadUncommitted);
                    typeMappingTableAdapter.Transaction = sqlTransaction;
                    try
                    {
                        // The current mappings are read inside the same transaction, with nullable
                        // columns turned into nullable fields so they compare equal to the
                        // client's nulls.
                        List<TrafficTypeMapping> tempOriginailMappingTypes = typeMappingTableAdapter.GetDeviceTypeTypeMappings(e.DeviceTypeID).Select(n => new TrafficTypeMapping
                        {
                            CustomTrafficTypeCode = n.CustomeTrafficTypeCode,
                            TrafficTypeCode = (n.IsTrafficTypeCodeNull() ? (new Nullable<int>()) : (n.TrafficTypeCode)),
                            TrafficTypeID = (n.IsTrafficTypeIDNull() ? (new Nullable<byte>()) : (n.TrafficTypeID))
                        }).ToList();


                        // Pairs client and database mappings that agree on all three fields. If
                        // the database holds A and B and the client sends A and B, the join gives
                        // 2 and both counts are 2, so the update goes ahead. If the database holds
                        // A, B and C, the count is 2 against 3, which is a conflict.
                        var differenceTrafficTypes = from i in e.OriginalMappingTypes
                                                     join j in tempOriginailMappingTypes on new { i.CustomTrafficTypeCode, i.TrafficTypeCode, i.TrafficTypeID } equals new { j.CustomTrafficTypeCode, j.TrafficTypeCode, j.TrafficTypeID }
                                                     select
                                                         new
                                                         {
                                                             Code = i.CustomTrafficTypeCode,
                                                         };

                        // a conflict has occured, but not enough message is provided to user
                        if (differenceTrafficTypes.Count() != tempOriginailMappingTypes.Count
                            || differenceTrafficTypes.Count() != e.OriginalMappingTypes.Count)
                        {
                            // Nothing has been deleted or inserted yet when this returns.
                            return Result.UpdateConflict;
                        }

                        // The update is a full replace: every old row for the device type goes and
                        // the new list is inserted. An empty NewMappingTypes leaves the device
                        // type with no mappings.
                        typeMappingTableAdapter.DeleteDeviceTypeMappings(e.DeviceTypeID);
                        foreach (var temp in e.NewMappingTypes)
                        {
                            typeMappingTableAdapter.InsertTypeMapping(e.DeviceTypeID, temp.CustomTrafficTypeCode, temp.TrafficTypeID, temp.TrafficTypeCode);
                        }

                        // Commit comes only after every insert, so a failing insert also undoes
                        // the delete through the rollback below.
                        sqlTransaction.Commit();
                    }
                    catch (Exception exc)
                    {
                        sqlTransaction.Rollback();
                        Program.Logger.AddLog("OnSetTrafficTypeMapping", exc, LoggingLevel.Error);
                        return Result.Unknown;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                }

                // Reached after the lock is released and the connection closed.
                return Result.Successfull;
            }, e);
        }

        /// <summary>
        /// Returns the current mappings of a device type, in the same shape the set handler
        /// compares against. It runs with no lock and no transaction.
        /// </summary>
        private void prvClientSocketService_OnGetTrafficTypeMapping(object sender, ClientSocketService.OnGetTrafficTypeMappingEventArgs e)
        {
            RunWithCheck(delegate (int userID, bool hasNullAccess)
            {
                ServiceDataSetTableAdapters.TypeMappingTableAdapter typeMappingTableAdapter = new ServiceDataSetTableAdapters.TypeMappingTableAdapter();
                SqlConnection sqlConnection = typeMappingTableAdapter.Connection;

                try
                {
                    sqlConnection.Open();
                }
                catch (Exception exc)
                {
                    Program.Logger.AddLog("Connot open connection", exc, LoggingLevel.Critical);
                    return Result.CannotAccessSqlServerDbConnection;
                }
                try
                {
                    // ToList reads every row before the finally block closes the connection.
                    e.MappingTrafficTypes = typeMappingTableAdapter.GetDeviceTypeTypeMappings(e.DeviceTypeID).Select(n => new TrafficTypeMapping
                    {
                        CustomTrafficTypeCode = n.CustomeTrafficTypeCode,
                        TrafficTypeCode = (n.IsTrafficTypeCodeNull() ? (new Nullable<int>()) : (n.TrafficTypeCode)),
                        TrafficTypeID = (n.IsTrafficTypeIDNull() ? (new Nullable<byte>()) : (n.TrafficTypeID))
                    }).ToList();

                }
                catch (Exception exc)
                {
                    Program.Logger.AddLog("OnGetTrafficTypeMapping", exc, LoggingLevel.Error);
                    return Result.Unknown;
                }
                finally
                {
                    sqlConnection.Close();
                }
                return Result.Successfull;
            }, e);
        }

        /// <summary>
        /// Returns the entry assembly's version as text, with no database work.
        /// </summary>
        private void prvClientSocketService_OnGetServiceVersion(object sender,
            ClientSocketService.OnGetServiceVersionEventArgs e)
        {
            RunWithCheck(delegate (int userID, bool hasNullAccess)
            {
                try
                {
                    e.version = Assembly.GetEntryAssembly().GetName().Version.ToString();
                }
                catch (Exception ex)
                {
                    // The error is not logged; the client only gets Failed.
                    return Result.Failed;
                }

                return Result.Successfull;
            }, e);
        }
        
        /// <summary>
        /// Reports the clock state: LastDate is the service's current local time, and the other
        /// three fields are copied from the ServiceSetting instance. No database work is done.
        /// </summary>
        private void PrvClientSocketService_OnCheckDateTimeConflict(object sender, ClientSocketService.OnCheckDateTimeConflictEventArgs e)
        {
            RunWithCheck(delegate (int userID, bool hasNullAccess)
            {
                try
                {
                    e.DateTimeConflict = new DateTimeConflict();
                    e.DateTimeConflict.LastDate = DateTime.Now;
                    e.DateTimeConflict.HasDateTimeConflict = ServiceSetting.Instance.HasDateTimeConflict;
                    e.DateTimeConflict.LastDateWithoutConflict = ServiceSetting.Instance.LastDateWithoutConflict;
                    e.DateTimeConflict.NewDateWithConflict = ServiceSetting.Instance.NewDateWithConflict;
                }
                catch (Exception ex)
                {
                    return Result.Failed;
                }

                return Result.Successfull;
            }, e);
        }
        

        /// <summary>
        /// Deletes traffic records in a device, employee and date range. IsValid true works on the
        /// successful-record table and any other value on the failed-record table. Each branch
        /// deletes and writes its audit entry in one transaction.
        /// </summary>
        private void prvClientSocketService_OnRemoveTrafficLogs(object sender, ClientSocketService.OnRemoveTrafficLogsEventArgs e)
        {
            RunWithCheck(delegate (int userID, bool hasNullAccess)
            {
                if (e.IsValid == true)
                {
                    ServiceDataSetTableAdapters.DeviceEmployeeSuccessFullLogTableAdapter deviceEmployeeSuccessFullLogTableAdapter = new ServiceDataSetTableAdapters.DeviceEmployeeSuccessFullLogTableAdapter();
                    SqlConnection sqlConnection = deviceEmployeeSuccessFullLogTableAdapter.Connection;
                    try
                    {
                        sqlConnection.Open();
                    }
                    catch (Exception exc)
                    {
                        Program.Logger.AddLog("Connot open connection", exc, LoggingLevel.Error);
                        return Result.CannotAccessSqlServerDbConnection;
                    }
                    SqlTransaction sqlTransaction = sqlConnection.BeginTransaction(IsolationLevel.ReadUncommitted);
                    deviceEmployeeSuccessFullLogTableAdapter.Transaction = sqlTransaction;
                    try
                    {
                        if (userID == 1)
                        {
                            // User ID 1 uses the Admin delete, which is given no user ID or access
                            // flag.
                            deviceEmployeeSuccessFullLogTableAdapter.DeleteAdminDeviceEmployeeSuccessfullLog(e.DeviceID, e.EmployeeCode,e.From,e.To,false);
                        }
                        else
                        {
                            // Other users pass their ID and null-access flag, so the delete is the
                            // access-limited variant.
                            deviceEmployeeSuccessFullLogTableAdapter.DeleteAccessibleDeviceEmployeeSuccessfullLog(e.DeviceID,e.EmployeeCode, e.From,
                            e.To, false, userID, hasNullAccess);
                        }

                        // The audit entry uses the same transaction, so a rollback removes it
                        // along with the delete.
                        AddLog(userID, Entity.Traffic, Action.Remove, this.prvClientSocketService.OperationContext, sqlTransaction);
                        sqlTransaction.Commit();
                    }
                    catch (Exception exc)
                    {
                        sqlTransaction.Rollback();
                        // GetResultByException turns the exception into the Result sent back,
                        // given the Remove action.
                        Result r = GetResultByException(exc, Action.Remove);
                        Program.Logger.AddLog("OnResetPassword", exc, LoggingLevel.Error);
                        return r;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                    return Result.Successfull;
                }
                else
                {
                    // Failed-record deletes are filtered by device and date range only, with no
                    // employee code.
                    ServiceDataSetTableAdapters.DeviceEmployeeFailLogTableAdapter deviceEmployeeSuccessFullLogTableAdapter = new ServiceDataSetTableAdapters.DeviceEmployeeFailLogTableAdapter();
                    SqlConnection sqlConnection = deviceEmployeeSuccessFullLogTableAdapter.Connection;
                    try
                    {
                        sqlConnection.Open();
                    }
                    catch (Exception exc)
                    {
                        Program.Logger.AddLog("Connot open connection", exc, LoggingLevel.Error);
                        return Result.CannotAccessSqlServerDbConnection;
                    }
                    SqlTransaction sqlTransaction = sqlConnection.BeginTransaction(IsolationLevel.ReadUncommitted);
                    deviceEmployeeSuccessFullLogTableAdapter.Transaction = sqlTransaction;
                    try
                    {
                        if (userID == 1)
                        {
                            // As in the branch above, user ID 1 takes the Admin delete and others
                            // the access-limited one.
                            deviceEmployeeSuccessFullLogTableAdapter.DeleteAdminDeviceEmployeeFailLog(e.DeviceID, e.From, e.To);
                        }
                        else
                        {
                            deviceEmployeeSuccessFullLogTableAdapter.DeleteAccessibleDeviceEmployeeFailLog(e.DeviceID, e.From, e.To, userID, hasNullAccess);
                        }

                        // Audit and delete again share one transaction.
                        AddLog(userID, Entity.Traffic, Action.Remove, this.prvClientSocketService.OperationContext, sqlTransaction);
                        sqlTransaction.Commit();
                    }
                    catch (Exception exc)
                    {
                        sqlTransaction.Rollback();
                        Result r = GetResultByException(exc, Action.Remove);
                        Program.Logger.AddLog("OnResetPassword", exc, LoggingLevel.Error);
                        return r;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                    return Result.Successfull;
                }
            }, e);
        }

        /// <summary>
        /// This handler and the three below hand their work to the private methods further down,
        /// passing the event arguments so those methods can fill in the reply.
        /// </summary>
        private void prvClientSocketService_OnRetransferTraffics(object sender, ClientSocketService.OnRetransferTrafficsEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) => ReTransferTraffics(userID, hasNullAccess, e), e);
        }

        private void prvClientSocketService_OnImportTraffics(object sender, ClientSocketService.OnImportTrafficsEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) => ImportTraffics(userID, hasNullAccess, e), e);
        }

        private void prvClientSocketService_OnConvertFileTraffic(object sender, ClientSocketService.OnConvertFileTrafficEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) => ConvertFileTraffic(userID, hasNullAccess, e), e);
        }

        private void prvClientSocketService_OnGetTrafficLogs(object sender, ClientSocketService.OnGetTrafficLogsEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) => GetTrafficLogs(userID, hasNullAccess, e), e);
        }

        /// <summary>
        /// Adds an operator and its group links in one transaction. The checks run in order:
        /// duplicate user name, groups required, group access, template access. After them come the
        /// insert, the group links, the ID written back, and the audit entry.
        /// </summary>
        private void prvClientSocketService_OnAddOperator(object sender, ClientSocketService.OnAddOperatorEventArgs e)
        {
            RunWithCheck(delegate (int userID, bool hasNullAccess)
            {
                ServiceDataSetTableAdapters.UserTableAdapter user = new ServiceDataSetTableAdapters.UserTableAdapter();
                ServiceDataSetTableAdapters.GroupAccessTableAdapter groupAccess = new ServiceDataSetTableAdapters.GroupAccessTableAdapter();
                SqlConnection sqlConnection = user.Connection;

                try
                {
                    sqlConnection.Open();
                }
                catch (Exception exc)
                {
                    Program.Logger.AddLog("Connot open connection", exc, LoggingLevel.Error);
                    return Result.CannotAccessSqlServerDbConnection;
                }
                SqlTransaction sqlTransaction = sqlConnection.BeginTransaction(IsolationLevel.ReadUncommitted);
                // The group adapter shares the user adapter's connection and transaction, so group
                // rows commit or roll back with the user row.
                groupAccess.Connection = sqlConnection;
                groupAccess.Transaction = sqlTransaction;
                user.Transaction = sqlTransaction;
                try
                {
                    // GetDuplicateUser returns a scalar count, and any match on the user name
                    // stops the add with AlreadyExist.
                    if (Convert.ToInt32(user.GetDuplicateUser(e.Operator.UserName, null)) > 0)
                    {
                        return Result.AlreadyExist;
                    }
                    // A user other than ID 1 without null access must name at least one group, or
                    // the add is refused with ParentMissing.
                    if (userID != 1 && !hasNullAccess && (e.Operator.GroupIDs == null || e.Operator.GroupIDs.Count == 0))
                    {
                        return Result.ParentMissing;
                    }
                    // A true result from CheckUserGroupAccess is treated as a denial.
                    if (CheckUserGroupAccess(userID, hasNullAccess, e.Operator.GroupIDs, user))
                    {
                        return Result.AccessDenied;
                    }
                    // A true result is again a denial, here for the requested access template.
                    if (CheckUserAccessTemplateAccess(userID, e.Operator.AccessTemplateID, null))
                    {
                        return Result.AccessDenied;
                    }
                    // InsertUser returns the new row's ID as a scalar. The password is stored only
                    // in its HashPassword form.
                    int operatorID = Convert.ToInt32(user.InsertUser(e.Operator.FirstName, e.Operator.LastName, e.Operator.UserName, HashPassword(e.Operator.Password), e.Operator.IsActive, e.Operator.IsLocked, e.Operator.AccessTemplateID, e.Operator.HasNullAccess));
                    // A null GroupIDs can reach this point only for user ID 1 or a user with null
                    // access. Here it throws, and the catch rolls the insert back.
                    foreach (int temp in e.Operator.GroupIDs)
                    {
                        groupAccess.Insert(operatorID, temp);
                    }

                    // The new ID is written into the request's operator so the client gets it
                    // back.
                    e.Operator.ID = operatorID;
                    AddLog(userID, Entity.Operator, Action.Add, this.prvClientSocketService.OperationContext, sqlTransaction);
                    sqlTransaction.Commit();
                }
                catch (Exception exc)
                {
                    sqlTransaction.Rollback();
                    Result r = GetResultByException(exc, Action.Add);
                    Program.Logger.AddLog("OnAddOperator", exc, LoggingLevel.Error);
                    return r;
                }
                finally
                {
                    sqlConnection.Close();
                }
                return Result.Successfull;
            }, e);
        }

        /// <summary>
        /// Clears the lock flag of one operator and writes an audit entry, both in one transaction.
        /// </summary>
        private void prvClientSocketService_OnUnlockOperator(object sender, ClientSocketService.OnUnlockOperatorEventArgs e)
        {
            RunWithCheck(delegate (int userID, bool hasNullAccess)
            {
                ServiceDataSetTableAdapters.UserTableAdapter user = new ServiceDataSetTableAdapters.UserTableAdapter();
                SqlConnection sqlConnection = user.Connection;

                try
                {
                    sqlConnection.Open();
                }
                catch (Exception exc)
                {
                    Program.Logger.AddLog("Connot open connection", exc, LoggingLevel.Error);
                    // Unlike the other handlers, a failed open here answers Unknown and not a
                    // connection-specific Result.
                    return Result.Unknown;
                }
                SqlTransaction sqlTransaction = sqlConnection.BeginTransaction(IsolationLevel.ReadUncommitted);
                user.Transaction = sqlTransaction;
                try
                {
                    // UpdateUserLock returns the affected row count, so 0 means no operator had
                    // that ID and the reply is UpdateConflict.
                    if (user.UpdateUserLock(false, e.OperatorID) == 0)
                    {
                        return Result.UpdateConflict;
                    }
                    AddLog(userID, Entity.Operator, Action.Unlock, this.prvClientSocketService.OperationContext, sqlTransaction);
                    sqlTransaction.Commit();
                }
                catch (Exception exc)
                {
                    sqlTransaction.Rollback();
                    Program.Logger.AddLog("OnUnlockOperator", exc, LoggingLevel.Error);
                    return Result.Unknown;
                }
                finally
                {
                    sqlConnection.Close();
                }
                return Result.Successfull;
            }, e);
        }


        #endregion

    /// <summary>
    /// Copies successful traffic records into external SQL Server databases described by transfer
    /// templates. Each matching record is sent through the template's own command and then marked
    /// transferred. Progress is tracked under the user ID and e.MethodID.
    /// </summary>
    private Result ReTransferTraffics(int userID, bool hasNullAccess, ClientSocketService.OnRetransferTrafficsEventArgs e)
    {
      {
        ServiceDataSetTableAdapters.DeviceEmployeeSuccessFullLogTableAdapter tableAdapter1 = new ServiceDataSetTableAdapters.DeviceEmployeeSuccessFullLogTableAdapter();
        ServiceDataSetTableAdapters.DeviceTableAdapter tableAdapter2 = new ServiceDataSetTableAdapters.DeviceTableAdapter();
        SqlConnection connection = tableAdapter1.Connection;
        // The device adapter is given the log adapter's connection, so both reads below use the
        // one connection opened here.
        tableAdapter2.Connection = connection;
        try
        {
          connection.Open();
        }
        catch (Exception ex)
        {
          Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
          return Result.DataBaseConnectionFail;
        }
        try
        {
          // e.MethodID.Value is read here and again in the finally block, keying the progress
          // entry.
          Progress progress = Progress.NewWork(userID, e.MethodID.Value, new int?());
          // A null template list skips all work and returns Successfull.
          if (e.Templates != null)
          {
            // Templates with null DeviceIDs are dropped here, AllTraffics ones included, so the
            // DeviceIDs check inside the loop holds for every template in list1.
            List<TransfferTemplate> list1 = e.Templates.Where<TransfferTemplate>((Func<TransfferTemplate, bool>)(n => n.DeviceIDs != null)).ToList<TransfferTemplate>();
            ServiceDataSetTableAdapters.DeviceEmployeeSuccessFullLogTableAdapter tableAdapter3 = tableAdapter1;
            DateTime? startDate = e.StartDate;
            DateTime? endDate1 = e.EndDate;
            // The end date is pushed forward one day so the query takes in the whole last day. A
            // range ending on the 10th reaches up to the start of the 11th. A null end date stays
            // null.
            DateTime? endDate2 = endDate1.HasValue ? new DateTime?(endDate1.GetValueOrDefault().AddDays(1.0)) : new DateTime?();
            bool onlyNonTransferredTraffic = e.OnlyNonTransferredTraffic;
            // All matching records are loaded once and walked again for each template.
            ServiceDataSet.DeviceEmployeeSuccessFullLogDataTable successFullLogDataTable = tableAdapter3.GetTrafficsForTransfer(startDate, endDate2, onlyNonTransferredTraffic);
            // Every device is loaded once so each record's device name can be looked up in memory.
            ServiceDataSet.DeviceDataTable devices = tableAdapter2.GetDevices();
            // The progress total assumes every record is visited once per template. For example, 3
            // templates and 200 records give 600 steps, which is why the counter ticks even for
            // records a template skips.
            progress.MaxCount = list1.Count * successFullLogDataTable.Count;
            foreach (TransfferTemplate template in list1)
            {
              if (template.DeviceIDs != null)
              {
                // Each template gets its own connection. If one cannot open, the whole method
                // returns SQLServerConactionFail and later templates are not tried.
                SqlConnection sqlConnection = new SqlConnection();
                try
                {
                  sqlConnection.ConnectionString = template.GetConnectionString();
                  sqlConnection.Open();
                }
                catch (Exception ex)
                {
                  Program.Logger.AddLog("SetToTablesLogs Can Not Open Conection To Sql " + template.GetConnectionString(), ex, LoggingLevel.Normal);
                  return Result.SQLServerConactionFail;
                }
                try
                {
                  using (IEnumerator<ServiceDataSet.DeviceEmployeeSuccessFullLogRow> enumerator = successFullLogDataTable.GetEnumerator())
                  {
                    while (enumerator.MoveNext())
                    {
                      ServiceDataSet.DeviceEmployeeSuccessFullLogRow log = enumerator.Current;
                      // An AllTraffics template takes every record. Otherwise a record must carry
                      // a device ID that is in the template's list. Records with a null device ID
                      // are taken only by AllTraffics templates.
                      if (template.AllTraffics || !log.IsDeviceIDNull() && template.DeviceIDs.Any<int>((Func<int, bool>)(n => n == log.DeviceID)))
                      {
                        DeviceProfile plugIn = null;
                        // The plug-in is optional here. Without one, the external command gets a
                        // null DeviceCustomID.
                        if (this.prvPlugIns.ContainsKey(log.DeviceID))
                          plugIn = this.prvPlugIns[log.DeviceID];
                        // The row is null when the record has no device ID or no device has that
                        // ID, and then an empty name is passed to GetCommand.
                        ServiceDataSet.DeviceRow deviceRow = log.IsDeviceIDNull() ? (ServiceDataSet.DeviceRow)null : devices.FirstOrDefault<ServiceDataSet.DeviceRow>((Func<ServiceDataSet.DeviceRow, bool>)(n => n.ID == log.DeviceID));
                        // A missing device is only logged, and the record is still sent.
                        if (deviceRow == null)
                          Program.Logger.AddLog("SetToTablesLogs Quary GetCommand Device Is Null", LoggingLevel.Abort);
                        SqlCommand sqlCommand = null;
                        try
                        {
                          // Each record is sent on its own command. A failure is logged with its
                          // parameter values and the loop goes on, so one bad record doesn't stop
                          // the rest of the template.
                          sqlCommand = template.GetCommand(deviceRow != null ? deviceRow.Name : "", log.EmployeeCode, log.IsFaceShotNull() ? (byte[])null : log.FaceShot, (ClientSocket.TrafficType)log.TrafficTypeID, (ClientSocket.IdentificationType)log.IdentificationType, log.CheckDateTime, log.TrafficTypeCustomCode, plugIn?.DeviceCustomID, Program.Logger);
                          sqlCommand.Connection = sqlConnection;
                          int num = sqlCommand.ExecuteNonQuery();
                          // A record is marked transferred only after the external insert
                          // succeeds. It is matched by check time and employee code.
                          tableAdapter1.UpdateIsTransfer(new bool?(true), new DateTime?(log.CheckDateTime), log.EmployeeCode);
                        }
                        catch (Exception ex)
                        {
                          // Parameter names and values are joined into one string for the log
                          // entry, with no separator between parameters.
                          string str = string.Empty;
                          if (sqlCommand?.Parameters != null)
                          {
                            foreach (SqlParameter parameter in sqlCommand.Parameters)
                              str += string.Format("ParameterName : {0} Value:{1}", parameter.ParameterName, parameter.Value);
                          }
                          Program.Logger.AddLog("SetToTablesLogs Quary GetCommand device:" + (deviceRow != null ? deviceRow.Name : null) + " CommandText:" + (sqlCommand != null ? sqlCommand.CommandText : null) + " Parameters=" + str, ex, LoggingLevel.Normal);
                        }
                      }
                      progress.AtomicAddConter(1f);
                    }
                  }
                }
                catch (Exception ex)
                {
                  // This catch handles errors outside the per-record catch, such as in
                  // enumeration, and ends the whole method.
                  Program.Logger.AddLog("SetToTablesLogs Quary ExtionException " + template.GetConnectionString(), ex, LoggingLevel.Normal);
                  return Result.SQLServerConactionFail;
                }
                finally
                {
                  // This closes the local connection after each template, not the external
                  // sqlConnection. Later UpdateIsTransfer calls then run on a closed adapter
                  // connection, and the adapter opens and closes it itself.
                  connection.Close();
                }
              }
            }
          }
        }
        catch (Exception ex)
        {
          // Any other failure, such as a query that does not run, is reported as
          // SQLServerConactionFail.
          Program.Logger.AddLog("ReTransferTraffics Con not ", ex, LoggingLevel.High);
          return Result.SQLServerConactionFail;
        }
        finally
        {
          // Runs on every exit path, so the progress entry always ends as Successfull, even when
          // the method returns a failure code.
          Progress.SetResult(userID, e.MethodID.Value, new int?(), Result.Successfull);
          // Closing a connection that is already closed is allowed by SqlConnection, so this
          // second close does no harm.
          connection.Close();
        }
        return Result.Successfull;
      }
    }

    /// <summary>
    /// Stores client-supplied traffic records in the successful-record table. It builds them into
    /// an in-memory EmployeeLogTable and passes the whole table to one insert call. Progress counts
    /// the rows as they are built, before the insert runs.
    /// </summary>
    private Result ImportTraffics(int userID, bool hasNullAccess, ClientSocketService.OnImportTrafficsEventArgs e)
    {
      {
        ServiceDataSetTableAdapters.DeviceEmployeeSuccessFullLogTableAdapter tableAdapter = new ServiceDataSetTableAdapters.DeviceEmployeeSuccessFullLogTableAdapter();
        SqlConnection connection = tableAdapter.Connection;
        // result changes only in the outer catch below, which sets it before returning so the
        // finally block records the failure.
        Result result = Result.Successfull;
        try
        {
          connection.Open();
        }
        catch (Exception ex)
        {
          Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
          // This return comes before Progress.NewWork, so a failed open creates no progress entry.
          return Result.DataBaseConnectionFail;
        }
        // A null Traffics list is only logged, and the method still returns Successfull.
        if (e.Traffics != null)
        {
          Progress progress = Progress.NewWork(userID, e.MethodID.Value, new int?());
          try
          {
            e.Results = new List<Result>();
            // One progress step per incoming record.
            progress.MaxCount = e.Traffics.Count;
            ServiceDataSet.EmployeeLogTableRow employeeLogTableRow = (ServiceDataSet.EmployeeLogTableRow)null;
            ServiceDataSet.EmployeeLogTableDataTable logTableDataTable = new ServiceDataSet.EmployeeLogTableDataTable();
            logTableDataTable.BeginLoadData();
            foreach (Minolin.DeviceConsole.ClientSocket.Traffic traffic in e.Traffics)
            {
              employeeLogTableRow = logTableDataTable.NewEmployeeLogTableRow();
              employeeLogTableRow.BeginEdit();
              // Drops sub-second precision by cutting the ticks to a whole second (10,000,000
              // ticks per second). For example, 12:00:05.7 is stored as 12:00:05, so re-imported
              // records line up with stored times that have no fraction.
              employeeLogTableRow.CheckDateTime = new DateTime(traffic.TrafficDate.Ticks - traffic.TrafficDate.Ticks % 10000000L);
              int? deviceId = traffic.DeviceID;
              if (deviceId.HasValue)
              {
                ServiceDataSet.EmployeeLogTableRow logTableRow1 = employeeLogTableRow;
                deviceId = traffic.DeviceID;
                logTableRow1.DeviceID = deviceId.Value;
              }
              else
                employeeLogTableRow.SetDeviceIDNull();
              employeeLogTableRow.SetFaceShotNull();
              // EmployeeCode, IdentificationType and TrafficType must be present. A null one
              // throws, the outer catch answers SQLServerConactionFail, and nothing is inserted
              // because the insert comes after this loop.
              employeeLogTableRow.EmployeeCode = traffic.EmployeeCode.Value;
              employeeLogTableRow.IdentificationType = (int)traffic.IdentificationType.Value;
              // Every imported row starts as valid and not yet transferred.
              employeeLogTableRow.IsTransferred = false;
              employeeLogTableRow.IsValid = true;
              ServiceDataSet.EmployeeLogTableRow logTableRow2 = employeeLogTableRow;
              deviceId = traffic.DeviceID;
              // Only a given device is written again, so a missing device keeps the null marker
              // set just above.
              if (deviceId.HasValue)
                logTableRow2.DeviceID = deviceId.GetValueOrDefault();
              // ReceiveDate is the time of import, not the record's own check time.
              employeeLogTableRow.ReceiveDate = DateTime.Now;
              ServiceDataSet.EmployeeLogTableRow logTableRow3 = employeeLogTableRow;
              deviceId = traffic.CustomTrafficTypeCode;
              // The deviceId variable is reused to hold the custom traffic type code, so a null
              // code is stored as 0.
              logTableRow3.TrafficTypeCustomCode = deviceId.GetValueOrDefault();
              // The traffic type enum is stored as its byte value.
              employeeLogTableRow.TrafficTypeID = (byte)traffic.TrafficType.Value;
              employeeLogTableRow.AcceptChanges();
              logTableDataTable.AddEmployeeLogTableRow(employeeLogTableRow);
              progress.AtomicAddConter(1f);
            }
            // flag records whether either insert attempt succeeded.
            bool flag = false;
            // EndInit, AcceptChanges and EndLoadData close the bulk load started by BeginLoadData.
            // The rows already carry accepted state, so the whole table goes to the insert as one
            // batch.
            logTableDataTable.EndInit();
            logTableDataTable.AcceptChanges();
            logTableDataTable.EndLoadData();
            try
            {
              // The first insert passes false for the flag, and the second attempt passes true.
              // Results are filled only if one of the two succeeds; if both fail, e.Results stays
              // empty while the method still returns Successfull.
              tableAdapter.InsertDeviceEmployeeSuccessFullLog(logTableDataTable, new bool?(false));
              flag = true;
            }
            catch (Exception ex)
            {
              Program.Logger.AddLog(string.Format("Thread Insert Traffic Log To Successfull Table Without Check: {0}", ex), LoggingLevel.Normal);
            }
            if (!flag)
            {
              try
              {
                tableAdapter.InsertDeviceEmployeeSuccessFullLog(logTableDataTable, new bool?(true));
                flag = true;
              }
              catch (Exception ex)
              {
                Program.Logger.AddLog(string.Format("Thread Insert Traffic Log To Successfull Table Without Check: {0}", ex), LoggingLevel.Normal);
              }
            }
            if (flag)
            {
              // One Successfull is added per incoming record, so e.Results lines up with
              // e.Traffics by index. Records are not reported one by one.
              for (int index = 0; index < e.Traffics.Count; ++index)
                e.Results.Add(Result.Successfull);
            }
          }
          catch (Exception ex)
          {
            Program.Logger.AddLog("ImportTraffics Con not ", ex, LoggingLevel.Normal);
            // Set before the return so the finally block passes this failure to
            // Progress.SetResult.
            result = Result.SQLServerConactionFail;
            return result;
          }
          finally
          {
            // Unlike ReTransferTraffics, the progress entry gets the real result of the import.
            Progress.SetResult(userID, e.MethodID.Value, new int?(), result);
            connection.Close();
          }
        }
        else
          Program.Logger.AddLog("ImportTraffics Traffics Is NULL", LoggingLevel.Abort);
        return result;
      }
    }

    /// <summary>
    /// Receives a device log file in numbered parts, keyed by user, so one user can have only one
    /// upload in progress. After the last part (MaxPart - 1), the device plug-in turns the whole
    /// file into records.
    /// </summary>
    private Result ConvertFileTraffic(int userID, bool hasNullAccess, ClientSocketService.OnConvertFileTrafficEventArgs e)
    {
      {
        // flag is set only in the catch, and it tells the finally block to discard this user's
        // partial upload.
        bool flag = false;
        try
        {
          // The upload map and its timer are created lazily on the first upload.
          if (prvStreamFirmwareDevices == null)
          {
            prvStreamFirmwareDevices = new Dictionary<int, Firmware>();
            // The timer is created stopped and its first start is the Change call made for a
            // user's first part.
            prvStreamFirmwareTimeout = new Timer(new TimerCallback(StreamFirmwareTimeout));
          }

          if (prvStreamFirmwareDevices.ContainsKey(userID))
          {
            var firmwareFile = prvStreamFirmwareDevices[userID];
            // Parts must arrive in strict order. A repeated or skipped part is refused, and the
            // partial file is kept so the client can resend the right part.
            if (firmwareFile.LastPart + 1 == e.Part)
            {
              // LastSend stamps the arrival time of the latest part in ticks.
              firmwareFile.LastSend = new long?(DateTime.Now.Ticks);
              firmwareFile.LastPart = e.Part;
              // Each part is written whole and flushed, so the file on disk holds every part
              // accepted so far.
              firmwareFile.StreamFirmware.Write(e.File, 0, e.File.Length);
              firmwareFile.StreamFirmware.Flush();
            }
            else
            {
              return Result.CannotAppendFirmware;
            }
          }
          else
          {
            // The first part for a user opens the temporary file and starts the 5-second idle
            // check. This branch does not set LastPart, so it keeps its initial value.
            Directory.CreateDirectory(FirmwareDevice);
            // The file name ends in the user ID, so for user 7 it is trafficlog7 inside the
            // FirmwareDevice folder.
            string address = string.Format(@"{0}\trafficlog{1}", FirmwareDevice,userID);
            FileStream fileStream = new FileStream(address, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            Firmware file = new Firmware(fileStream, address);
            // The entry is added before the first write, so a failing write still leaves an entry
            // that the finally block can clean up.
            prvStreamFirmwareDevices.Add(userID, file);
            file.StreamFirmware.Write(e.File, 0, e.File.Length);
            file.LastSend = new long?(DateTime.Now.Ticks);
            file.StreamFirmware.Flush();
            // Due time 5000 ms with period -1 fires the callback once after five seconds. Later
            // parts do not call Change again.
            prvStreamFirmwareTimeout.Change(5000, -1);
          }

          // The last part may also be the first one, which lets a single-part file convert in the
          // same call.
          if (e.Part == e.MaxPart - 1)
          {
            DeviceProfile profile;

            // An unknown device ID returns without setting flag, so the uploaded file stays in the
            // map.
            if (prvPlugIns.ContainsKey(e.DeviceID))
            {
              profile = prvPlugIns[e.DeviceID];
            }
            else
            {
              return Result.DeviceIDNotFound;
            }

            // A device ID mapped to a null profile is also reported as DeviceIDNotFound.
            if (profile != null)
            {
              Firmware firmwareFile = prvStreamFirmwareDevices[userID];

              // Rewinds to the start so the whole file is read back. Writes left the position at
              // the end.
              firmwareFile.StreamFirmware.Seek(0, SeekOrigin.Begin);


              // The whole file is read into one buffer sized from the stream length, which is cast
              // to int.
              byte[] data = new byte[firmwareFile.StreamFirmware.Length];
              firmwareFile.StreamFirmware.Read(data, 0, (int)firmwareFile.StreamFirmware.Length);
              List<Minolin.DeviceConsole.Service.PlugIn.TrafficLog> trafficLogs = new List<Minolin.DeviceConsole.Service.PlugIn.TrafficLog>();
              // The plug-in's out parameter replaces the empty list created above.
              profile.Device.ConvertFileTraffic(data, out trafficLogs);

              // After conversion the stream is closed, the map entry removed and the temporary
              // file deleted, so the same user can start a new upload.
              firmwareFile.StreamFirmware.Close();
              firmwareFile.StreamFirmware.Dispose();
              prvStreamFirmwareDevices.Remove(userID);
              File.Delete(firmwareFile.Address);

              // A missing employee code becomes 0. Every record takes the device ID from the
              // request, not from the file.
              e.Traffics = trafficLogs.Select<Minolin.DeviceConsole.Service.PlugIn.TrafficLog, Minolin.DeviceConsole.ClientSocket.Traffic>((Func<Minolin.DeviceConsole.Service.PlugIn.TrafficLog, Minolin.DeviceConsole.ClientSocket.Traffic>)(n => new Minolin.DeviceConsole.ClientSocket.Traffic()
              {
                FaceShot = n.FaceShot,
                EmployeeCode = new long?(n.EmployeeCode.HasValue ? n.EmployeeCode.Value : 0L),
                TrafficDate = n.TrafficDate,
                TrafficType = (ClientSocket.TrafficType)n.TrafficType,
                IdentificationType = (ClientSocket.IdentificationType)n.IdentificationType,
                DeviceID = new int?(e.DeviceID)
              })).ToList<Minolin.DeviceConsole.ClientSocket.Traffic>();
            }
            else
            {
              return Result.DeviceIDNotFound;
            }

          }
          // Intermediate parts return Successfull with e.Traffics unset, and only the last part
          // fills it.
          return Result.Successfull;
        }
        catch (Exception ex)
        {
          Program.Logger.AddLog("UpalodLogFile", ex, LoggingLevel.Normal);
          // On any exception, the finally block drops this user's partial file, so the client must
          // restart from part 0.
          flag = true;
          return Result.CouldNotSendNextFirmware;
        }
        finally
        {
          // Cleanup runs only after an exception. Normal returns, including refused or
          // out-of-order parts, keep the partial file.
          if (flag)
          {
            if (prvStreamFirmwareDevices.ContainsKey(userID))
            {
              Firmware file = prvStreamFirmwareDevices[userID];
              file.StreamFirmware.Close();
              file.StreamFirmware.Dispose();
              prvStreamFirmwareDevices.Remove(userID);
              File.Delete(file.Address);
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns one page of traffic records plus the total count and whether this is the last page.
    /// It reads successful records when IsValid is true, and failed records otherwise. For each
    /// table, user ID 1 uses the Admin queries and other users the access-limited ones.
    /// </summary>
    private Result GetTrafficLogs(int userID, bool hasNullAccess, ClientSocketService.OnGetTrafficLogsEventArgs e)
    {
      {
        // GetValueOrDefault turns a null IsValid into false.
        if (e.IsValid.GetValueOrDefault())
        {
          ServiceDataSetTableAdapters.DeviceEmployeeSuccessFullLogTableAdapter tableAdapter = new ServiceDataSetTableAdapters.DeviceEmployeeSuccessFullLogTableAdapter();
          SqlConnection connection = tableAdapter.Connection;
          try
          {
            connection.Open();
          }
          catch (Exception ex)
          {
            Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
            return Result.DataBaseConnectionFail;
          }
          try
          {
            // The page size comes from the TrafficSearchResultOutPut setting. First throws if the
            // setting row is missing, and the catch then reports it as SQLServerConactionFail.
            int trafficSearchResultOutPut = int.Parse(new ServiceDataSetTableAdapters.SettingsTableAdapter().GetSetting("TrafficSearchResultOutPut").First<ServiceDataSet.SettingsRow>().Value);
            // User ID 1 sees every record. Other users are limited to what they may access.
            // hasNullAccess is passed through to the query.
            if (userID == 1)
            {
              // The count query returns a nullable value, and a null makes .Value throw into the
              // catch.
              e.TotalLogs = tableAdapter.GetAdminDeviceEmployeeSuccessfullLogCount(e.DeviceID, e.EmployeeCode, e.StartDate, e.EndDate, e.OnlyNonTransferredTraffic).Value;
              // The page bounds are start and end row positions. For example, with a page size of
              // 50, page 3 asks for rows 100 to 150.
              e.TrafficLogs = ((IEnumerable<ServiceDataSet.DeviceEmployeeSuccessFullLogRow>)tableAdapter.GetAdminDeviceEmployeeSuccessfullLog(e.DeviceID, e.EmployeeCode, e.StartDate, e.EndDate, e.OnlyNonTransferredTraffic, new int?((e.PageNumber - 1) * trafficSearchResultOutPut), new int?(e.PageNumber * trafficSearchResultOutPut))).Select<ServiceDataSet.DeviceEmployeeSuccessFullLogRow, Minolin.DeviceConsole.ClientSocket.Traffic>((Func<ServiceDataSet.DeviceEmployeeSuccessFullLogRow, Minolin.DeviceConsole.ClientSocket.Traffic>)(n => new Minolin.DeviceConsole.ClientSocket.Traffic()
              {
                DeviceID = new int?(n.DeviceID),
                EmployeeCode = new long?(n.EmployeeCode),
                FaceShot = n.FaceShot,
                IdentificationType = new ClientSocket.IdentificationType?((ClientSocket.IdentificationType)n.IdentificationType),
                TrafficDate = n.TrafficDate,
                TrafficType = new ClientSocket.TrafficType?((ClientSocket.TrafficType)n.TrafficTypeID),
                CustomTrafficTypeCode = n.TrafficTypeCustomCode
              })).ToList<Minolin.DeviceConsole.ClientSocket.Traffic>();
              // Example with a page size of 50 and page 3: a total of 140 gives 150 >= 140, so
              // this is the last page, while a total of 151 does not.
              e.IsLastPage = trafficSearchResultOutPut * e.PageNumber >= e.TotalLogs;
            }
            else
            {
              // The access-limited count is cast straight to int.
              e.TotalLogs = (int)tableAdapter.GetAccessibleDeviceEmployeeSuccessfullLogCount(e.DeviceID, e.EmployeeCode, e.StartDate, e.EndDate, e.OnlyNonTransferredTraffic, userID, new bool?(hasNullAccess));
              e.TrafficLogs = ((IEnumerable<ServiceDataSet.DeviceEmployeeSuccessFullLogRow>)tableAdapter.GetAccessibleDeviceEmployeeSuccessfullLog(e.DeviceID, e.EmployeeCode, e.StartDate, e.EndDate, e.OnlyNonTransferredTraffic, userID, hasNullAccess, (e.PageNumber - 1) * trafficSearchResultOutPut, e.PageNumber * trafficSearchResultOutPut)).Select<ServiceDataSet.DeviceEmployeeSuccessFullLogRow, Minolin.DeviceConsole.ClientSocket.Traffic>((Func<ServiceDataSet.DeviceEmployeeSuccessFullLogRow, Minolin.DeviceConsole.ClientSocket.Traffic>)(n => new Minolin.DeviceConsole.ClientSocket.Traffic()
              {
                DeviceID = new int?(n.DeviceID),
                EmployeeCode = new long?(n.EmployeeCode),
                FaceShot = n.FaceShot,
                IdentificationType = new ClientSocket.IdentificationType?((ClientSocket.IdentificationType)n.IdentificationType),
                TrafficDate = n.TrafficDate,
                TrafficType = new ClientSocket.TrafficType?((ClientSocket.TrafficType)n.TrafficTypeID),
                CustomTrafficTypeCode = n.TrafficTypeCustomCode
              })).ToList<Minolin.DeviceConsole.ClientSocket.Traffic>();
              e.IsLastPage = trafficSearchResultOutPut * e.PageNumber >= e.TotalLogs;
            }
          }
          catch (Exception ex)
          {
            Program.Logger.AddLog("OnGetTrafficLogs", ex, LoggingLevel.Normal);
            return Result.SQLServerConactionFail;
          }
          finally
          {
            connection.Close();
          }
          return Result.Successfull;
        }
        // A null or false IsValid reads from the failed-record table. Failed records have no
        // employee code and carry the raw identification info.
        ServiceDataSetTableAdapters.DeviceEmployeeFailLogTableAdapter tableAdapter1 = new ServiceDataSetTableAdapters.DeviceEmployeeFailLogTableAdapter();
        SqlConnection connection1 = tableAdapter1.Connection;
        try
        {
          connection1.Open();
        }
        catch (Exception ex)
        {
          Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
          return Result.DataBaseConnectionFail;
        }
        try
        {
          // Same page-size setting as the successful-record branch, read again for this table.
          int trafficSearchResultOutPut = int.Parse(new ServiceDataSetTableAdapters.SettingsTableAdapter().GetSetting("TrafficSearchResultOutPut").First<ServiceDataSet.SettingsRow>().Value);
          if (userID == 1)
          {
            e.TotalLogs = tableAdapter1.GetAdminDeviceEmployeeFailLogCount(e.DeviceID, e.StartDate, e.EndDate).Value;
            // Page bounds follow the same formula, so pages are numbered from 1. The Admin mapping
            // takes TrafficDate from CheckDateTime and leaves EmployeeID unset.
            e.TrafficLogs = ((IEnumerable<ServiceDataSet.DeviceEmployeeFailLogRow>)tableAdapter1.GetAdminDeviceEmployeeFailLog(e.DeviceID, e.StartDate, e.EndDate, (e.PageNumber - 1) * trafficSearchResultOutPut, e.PageNumber * trafficSearchResultOutPut)).Select<ServiceDataSet.DeviceEmployeeFailLogRow, Minolin.DeviceConsole.ClientSocket.Traffic>((Func<ServiceDataSet.DeviceEmployeeFailLogRow, Minolin.DeviceConsole.ClientSocket.Traffic>)(n => new Minolin.DeviceConsole.ClientSocket.Traffic()
            {
              DeviceID = new int?(n.DeviceID),
              EmployeeCode = new long?(),
              FaceShot = n.FaceShot,
              IdentificationType = new ClientSocket.IdentificationType?((ClientSocket.IdentificationType)n.IdentificationType),
              TrafficDate = n.CheckDateTime,
              TrafficType = new ClientSocket.TrafficType?((ClientSocket.TrafficType)n.TrafficTypeID)
            })).ToList<Minolin.DeviceConsole.ClientSocket.Traffic>();
            // Same last-page test as the successful-record branch.
            e.IsLastPage = trafficSearchResultOutPut * e.PageNumber >= e.TotalLogs;
          }
          else
          {
            e.TotalLogs = (int)tableAdapter1.GetAccessibleDeviceEmployeeFailLogCount(e.DeviceID, e.StartDate, e.EndDate, userID, new bool?(hasNullAccess));
            // The access-limited mapping also copies EmployeeID, which the Admin mapping above
            // does not.
            e.TrafficLogs = ((IEnumerable<ServiceDataSet.DeviceEmployeeFailLogRow>)tableAdapter1.GetAccessibleDeviceEmployeeLog(e.DeviceID, e.StartDate, e.EndDate, userID, hasNullAccess, (e.PageNumber - 1) * trafficSearchResultOutPut, e.PageNumber * trafficSearchResultOutPut)).Select<ServiceDataSet.DeviceEmployeeFailLogRow, Minolin.DeviceConsole.ClientSocket.Traffic>((Func<ServiceDataSet.DeviceEmployeeFailLogRow, Minolin.DeviceConsole.ClientSocket.Traffic>)(n => new Minolin.DeviceConsole.ClientSocket.Traffic()
            {
              EmployeeID = n.EmployeeID,
              DeviceID = new int?(n.DeviceID),
              EmployeeCode = new long?(),
              FaceShot = n.FaceShot,
              IdentificationType = new ClientSocket.IdentificationType?((ClientSocket.IdentificationType)n.IdentificationType),
              TrafficDate = n.CheckDateTime,
              TrafficType = new ClientSocket.TrafficType?((ClientSocket.TrafficType)n.TrafficTypeID)
            })).ToList<Minolin.DeviceConsole.ClientSocket.Traffic>();
            // Same last-page test, based on the access-limited count.
            e.IsLastPage = trafficSearchResultOutPut * e.PageNumber >= e.TotalLogs;
          }
        }
        catch (Exception ex)
        {
          Program.Logger.AddLog("OnGetTrafficLogs", ex, LoggingLevel.Normal);
          return Result.SQLServerConactionFail;
        }
        finally
        {
          connection1.Close();
        }
        return Result.Successfull;
      }
    }
    }

}
