/*
 * Serves employee removal and retrieval requests against the SQL database through typed table
 * adapters, and adds helpers that match identification data to search-engine plug-ins. Removal
 * opens one connection, shares a transaction between the employee and identification adapters, and
 * checks access. It collects the employee's identification records before deleting, then logs and
 * commits, and only afterwards tells matching search engines to drop the employee. Retrieval
 * checks access, then builds a client Employee from the row together with its admin device IDs,
 * identification records and group IDs. Each operation reads its request from public fields that
 * must be set before Run.
 */
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Service.PlugIn;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceProcess;
using Minolin.DeviceConsole.DbOperation;
using Action = Minolin.DeviceConsole.DbOperation.Action;
using Result = Minolin.DeviceConsole.ClientSocket.Result;
using IdentificationInfo = Minolin.DeviceConsole.ClientSocket.IdentificationInfo;
using DeviceIdentificationType = Minolin.DeviceConsole.ClientSocket.DeviceIdentificationType;
using IdentificationType = Minolin.DeviceConsole.ClientSocket.IdentificationType;
using EmployeeExtraData = Minolin.DeviceConsole.ClientSocket.EmployeeExtraData;

namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        private sealed partial class bf
        {
            /// <summary>
            /// Returns true when the employee set has no entry whose type equals the row's type, or
            /// when CompareArray of the first such entry's data and the row's data returns false;
            /// later entries of the same type are never examined.
            /// </summary>
            internal bool CheckEmployees(ServiceDataSet.IdentificationInfoRow row, IEnumerable<IdentificationInfo> identificationInfos) =>
                                identificationInfos.FirstOrDefault(m => (int)m.IdentificationTypeID == row.IdentificationInfoTypeID) is not IdentificationInfo info || !CompareArray(info.IdentificationData, row.Data);
        }

        private sealed class SearchEngineMatcher
        {
            public IdentificationInfo iden;

            /// <summary>
            /// Both types are cast to int because they are different enum types; iden must be
            /// assigned first, or this throws NullReferenceException.
            /// </summary>
            internal bool IsMatch(ISearchEngine n) => (int)n.SupportedIdentificationType == (int)iden.IdentificationTypeID && n.SupportedCategoryID == iden.CategoryID;
        }

        private sealed class RemoveEmployeeOperation
        {
            public MinolinDeviceConsoleService service;
            public ClientSocketService.OnRemoveEmployeeEventArgs e;

            /// <summary>
            /// Returns ErrorInServer if the connection cannot open, PermissionDenied or
            /// AlreadyDeleted from the checks, the mapped exception result on failure, and Accept
            /// otherwise.
            /// </summary>
            internal Result Run(int userID, bool hasNullAccess)
            {
                var employeeAdapter = new ServiceDataSetTableAdapters.EmployeeTableAdapter();
                var identificationAdapter = new ServiceDataSetTableAdapters.IdentificationInfoTableAdapter();
                var connection = employeeAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex, Solmevel.LoggingLevel.Normal);
                    return Result.ErrorInServer;
                }
                var transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);
                // The identification adapter is moved onto the employee adapter's open connection,
                // because a transaction can only be attached to commands on its own connection.
                identificationAdapter.Connection = connection;
                employeeAdapter.Transaction = transaction;
                identificationAdapter.Transaction = transaction;
                try
                {
                    // A true result from the access check is treated as a denial.
                    if (service.CheckUserEmployeeAccess(userID, hasNullAccess, e.Employee.ID, employeeAdapter))
                        return Result.PermissionDenied;
                    // The identification records are read before the delete, because after it they
                    // can no longer be loaded, yet the search engines still need them.
                    e.Employee.IdentificationInfos = new List<IdentificationInfo>();
                    foreach (var searchEngine in service.prvSearchEnginePlugIn)//add identifications datas if was availible
                        e.Employee.IdentificationInfos.AddRange(identificationAdapter.GetEmployeeIdentificationInfos(e.Employee.ID, searchEngine.SupportedCategoryID).Select(n => new IdentificationInfo()
                        {
                            CategoryID = n.CategoryID,
                            IdentificationData = n.Data,
                            IdentificationTypeID = (DeviceIdentificationType)n.IdentificationInfoTypeID
                        }).ToList());
                    // The delete is filtered by ID and timestamp, so zero affected rows is
                    // reported as AlreadyDeleted.
                    if (employeeAdapter.DeleteEmployee(e.Employee.ID, e.Employee.Timestamp)==0)
                        return Result.AlreadyDeleted;
                    // The log entry is written inside the same transaction, so it is committed or
                    // rolled back together with the delete.
                    service.AddLog(userID, Entity.Personnel, Action.Remove, service.prvClientSocketService.OperationContext, transaction);
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    // GetResultByException turns the exception into a Result for the Remove action
                    // after the rollback.
                    var resultException = service.GetResultByException(ex, Action.Remove);
                    Program.Logger.AddLog("OnRemoveEmployee", ex);
                    return resultException;
                }
                finally
                {
                    // This runs on every path, including the early returns from inside the try.
                    connection.Close();
                }
                // Search-engine cleanup happens only after a successful commit and outside the
                // transaction. Each record goes to the first engine with the same category and
                // type, records with no such engine are skipped, and an engine may be called once
                // per record.
                foreach (var info in e.Employee.IdentificationInfos)
                {
                    ISearchEngine engine = service.prvSearchEnginePlugIn.FirstOrDefault(n => n.SupportedCategoryID == info.CategoryID && (int)n.SupportedIdentificationType == (int)info.IdentificationTypeID);
                    if (engine is not null)
                        engine.RemoveIdentificationInfo(e.Employee.ID);
                }
                return Result.Accept;
            }
        }

        private sealed class GetEmployeeOperation
        {
            public ClientSocketService.OnGetEmployeeEventArgs e;

            internal Result Run(int userID, bool hasNullAccess)
            {
                var adapter = new ServiceDataSetTableAdapters.EmployeeTableAdapter();
                var deviceAdminAdapter = new ServiceDataSetTableAdapters.DeviceAdminTableAdapter();
                var identificationAdapter = new ServiceDataSetTableAdapters.IdentificationInfoTableAdapter();
                SqlConnection connection = adapter.Connection;
                try { connection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex, Solmevel.LoggingLevel.DetailException);
                    return Result.ErrorInServer;
                }
                try
                {
                    // User 1 skips the check. For anyone else, access needs a nonzero
                    // direct-access result, or hasNullAccess plus a nonzero null-group result. For
                    // example, user 5 with no direct access and hasNullAccess false is denied.
                    if (userID != 1 &&
                        Convert.ToInt32(adapter.CheckUserHasAccessEmployee(e.EmployeeID, userID)) == 0 &&
                        (!hasNullAccess ||
                            adapter.CheckUserHasAccessEmployeeByNullGroup(e.EmployeeID) == 0))
                        return Result.PermissionDenied;
                    var groupAdapter = new ServiceDataSetTableAdapters.EmployeeGroupTableAdapter();
                    // First throws when no row exists for the ID, and that is reported as
                    // GiveException by the catch below.
                    e.Employee = adapter.GetEmployee(e.EmployeeID).Select(n =>
                        new Minolin.DeviceConsole.ClientSocket.Employee()
                        {
                            Code = n.Code,
                            FullName = n.IsFullNameNull() ? null : n.FullName,
                            ID = n.ID,
                            IdentificationType = (IdentificationType)n.IdentificationType,
                            IsActive = n.IsActive,
                            Picture = n.IsPictureNull() ? null : n.Picture,
                            Timestamp = n.IsTimestampNull() ? null : n.Timestamp,
                            PersonalMessage = n.IsPersonalMessageNull() ? null : n.PersonalMessage,
                            ExtraInfos = n.IsExtraInfoNull() ? new List<EmployeeExtraData>() : n.ExtraInfo.ToDeserialize<List<EmployeeExtraData>>(),
                            Inclusive = (n.Inclusive = n.Inclusive),
                            AdminDeviceIDs = deviceAdminAdapter.GetEmployeeDevices(n.ID).Select(m => m.DeviceID).ToList(),
                            IdentificationInfos = identificationAdapter.GetEmployeeIdentificationInfos(n.ID, null).Select(m => new IdentificationInfo()
                            {
                                IdentificationData = m.Data,
                                CategoryID = m.CategoryID,
                                IdentificationTypeID = (DeviceIdentificationType)m.IdentificationInfoTypeID
                            }).ToList(),
                            GroupIDs = groupAdapter.GetEmployeeGroups(n.ID).Select(m => m.GroupID).ToList()
                        }).First();
                }
                catch (Exception ex)
                {
                    // Every failure, including a missing employee or a deserialization error, is
                    // logged and reported as GiveException. No transaction is used, since nothing
                    // is written.
                    Program.Logger.AddLog("OnGetEmployee", ex);
                    return Result.GiveException;
                }
                finally
                {
                    connection.Close();
                }
                return Result.Accept;
            }
        }

        private sealed partial class bv
        {
            public ClientSocketService.OnGetSummaryEmployeesEventArgs e;
        }
    }
}
