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

namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        #region Windows Service

        private void prvClientSocketService_OnLogin(object sender, ClientSocketService.OnLoginEventArgs e)
        {
            if (prvIsServiceInitializing)
            {
                Program.Logger.AddLog("Initialzing Service", LoggingLevel.Debug);
                e.ReturnValue = Result.IsInitializing;
                return;
            }
            if (TestAndAquire())
            {
                ServiceDataSetTableAdapters.UserExtraTableAdapter userExtraTableAdapter = new ServiceDataSetTableAdapters.UserExtraTableAdapter();
                ServiceDataSetTableAdapters.SettingsTableAdapter settingTableAdapter = new ServiceDataSetTableAdapters.SettingsTableAdapter();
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
                    ServiceDataSet.UserExtraRow extra = userExtraTableAdapter.GetUserExtraByUserName(e.Username).FirstOrDefault();
                    if (extra == null)
                    {
                        e.ReturnValue = Result.NameOrPassIncorrect;
                        return;
                    }
                    if (!extra.IsActive)
                    {
                        e.ReturnValue = Result.IsNotActive;
                        return;
                    }
                    if (extra.IsLocked)
                    {
                        string tempsDurationLocked = settingTableAdapter.GetSetting("UserLockDuration").First().Value;
                        if (int.Parse(tempsDurationLocked) > (DateTime.Now - extra.LastLockoutDate).TotalMinutes)
                        {
                            e.ReturnValue = Result.IsLocked;
                            return;
                        }
                        else
                        {
                            userExtraTableAdapter.UpdateUserLockData(extra.ID);
                        }
                    }
                    string tempsResetFailCountDuration = settingTableAdapter.GetSetting("ResetFailCountDuration").First().Value;
                    if (!extra.IsLastFailDateNull() && int.Parse(tempsResetFailCountDuration) <= (DateTime.Now - extra.LastFailDate).TotalMinutes)
                    {
                        userExtraTableAdapter.UpdateUserFailData(null, 0, extra.ID);
                    }


                    if (userExtraTableAdapter.CheckPassword(e.Username, MinolinDeviceConsoleService.HashPassword(e.Password)) == 0)
                    {
                        string tempsMaxWrongPasswordCount = settingTableAdapter.GetSetting("MaxWrongPasswordCount").First().Value;
                        if (extra.FailCount >= int.Parse(tempsMaxWrongPasswordCount))
                        {
                            userExtraTableAdapter.SetUserDataToLock(DateTime.Now, extra.ID);
                            e.ReturnValue = Result.IsLocked;
                            return;
                        }
                        else
                        {
                            userExtraTableAdapter.UpdateUserFailData(DateTime.Now, (Byte)(extra.FailCount + 1), extra.ID);
                        }
                        e.ReturnValue = Result.NameOrPassIncorrect;
                        return;
                    }
                    else
                    {
                        userExtraTableAdapter.UpdateUserFailData(null, 0, extra.ID);
                    }

                    byte[] serverToken = null, clientToken = null;
                    if (extra.ID == 1)
                    {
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
                    GenerateToken(e.Username, e.Password, out clientToken, out serverToken);
                    e.Token = clientToken;
                    userExtraTableAdapter.UpdateUserToken(serverToken, clientToken, e.Username);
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
                    Program.Logger.AddLog("OnLogin", exc, LoggingLevel.Error);
                    e.ReturnValue = Result.Unknown;
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }

                e.ReturnValue = Result.Successfull;
            }
            else
            {
                e.ReturnValue = Result.Busy;
            }
        }


        private void prvClientSocketService_OnSetTrafficTypeMapping(object sender, ClientSocketService.OnSetTrafficTypeMappingEventArgs e)
        {
            RunWithCheck(delegate (int userID, bool hasNullAccess)
            {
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
                    SqlTransaction sqlTransaction = sqlConnection.BeginTransaction(IsolationLevel.ReadUncommitted);
                    typeMappingTableAdapter.Transaction = sqlTransaction;
                    try
                    {
                        List<TrafficTypeMapping> tempOriginailMappingTypes = typeMappingTableAdapter.GetDeviceTypeTypeMappings(e.DeviceTypeID).Select(n => new TrafficTypeMapping
                        {
                            CustomTrafficTypeCode = n.CustomeTrafficTypeCode,
                            TrafficTypeCode = (n.IsTrafficTypeCodeNull() ? (new Nullable<int>()) : (n.TrafficTypeCode)),
                            TrafficTypeID = (n.IsTrafficTypeIDNull() ? (new Nullable<byte>()) : (n.TrafficTypeID))
                        }).ToList();


                        var differenceTrafficTypes = from i in e.OriginalMappingTypes
                                                     join j in tempOriginailMappingTypes on i equals j
                                                     select
                                                         new
                                                         {
                                                             Code = i.CustomTrafficTypeCode,
                                                         };

                        // a conflict has occured, but not enough message is provided to user
                        if (differenceTrafficTypes.Count() != tempOriginailMappingTypes.Count
                            || differenceTrafficTypes.Count() != e.OriginalMappingTypes.Count)
                        {
                            return Result.UpdateConflict;
                        }

                        typeMappingTableAdapter.DeleteDeviceTypeMappings(e.DeviceTypeID);
                        foreach (var temp in e.OriginalMappingTypes)
                        {
                            typeMappingTableAdapter.InsertTypeMapping(e.DeviceTypeID, temp.CustomTrafficTypeCode, temp.TrafficTypeID, temp.TrafficTypeCode);
                        }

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

                return Result.Successfull;
            }, e);
        }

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
                    return Result.Failed;
                }

                return Result.Successfull;
            }, e);
        }
        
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
                            deviceEmployeeSuccessFullLogTableAdapter.DeleteAdminDeviceEmployeeSuccessfullLog(e.DeviceID, e.EmployeeCode,e.From,e.To,false);
                        }
                        else
                        {
                            deviceEmployeeSuccessFullLogTableAdapter.DeleteAccessibleDeviceEmployeeSuccessfullLog(e.DeviceID,e.EmployeeCode, e.From,
                            e.To, false, userID, hasNullAccess);
                        }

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
                else
                {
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
                            deviceEmployeeSuccessFullLogTableAdapter.DeleteAdminDeviceEmployeeFailLog(e.DeviceID, e.From, e.To);
                        }
                        else
                        {
                            deviceEmployeeSuccessFullLogTableAdapter.DeleteAccessibleDeviceEmployeeFailLog(e.DeviceID, e.From, e.To, userID, hasNullAccess);
                        }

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

        private void prvClientSocketService_OnRetransferTraffics(object sender, ClientSocketService.OnRetransferTrafficsEventArgs e)
        {
            RunWithCheck(delegate (int userID, bool hasNullAccess)
            {
                return Result.Unknown;
            }, e);
        }

        private void prvClientSocketService_OnImportTraffics(object sender, ClientSocketService.OnImportTrafficsEventArgs e)
        {
            RunWithCheck(delegate (int userID, bool hasNullAccess)
            {
                return Result.Unknown;
            }, e);
        }

        private void prvClientSocketService_OnConvertFileTraffic(object sender, ClientSocketService.OnConvertFileTrafficEventArgs e)
        {
            RunWithCheck(delegate (int userID, bool hasNullAccess)
            {
                try
                {
                    string fileName = PlugInOrganizer.ConvertFileTrafficToDbTraffic(e.SourceConverter, e.SourceFile,e.ConverterInformation);
                    e.ImportTrafficsFileInfo = new ImportTrafficsFileInfo()
                    {
                        FileName = fileName,
                        HasDateTime = true,
                        MaxDateTime = DateTime.Now,
                        MinDateTime = DateTime.Now.AddDays(-2),
                        EmployeeCount = 2,
                        ListEmployee = new List<EmployeeBriefInfoForImportFile>()
                        {
                            new EmployeeBriefInfoForImportFile()
                            {
                                AccessForTimeAction = ImportTrafficAccessModes.KeepCurrentValue,
                                AccessForEmployeeAction = ImportTrafficAccessModes.KeepCurrentValue,
                                EmployeeCode = 1,
                                EmployeeName = "sample",
                            },
                            new EmployeeBriefInfoForImportFile()
                            {
                                AccessForTimeAction = ImportTrafficAccessModes.KeepCurrentValue,
                                AccessForEmployeeAction = ImportTrafficAccessModes.KeepCurrentValue,
                                EmployeeCode = 10,
                                EmployeeName = "tv",
                            },
                        }
                    };
                }
                catch (Exception exc)
                {
                    return Result.Unknown;
                }
                return Result.Successfull;
            }, e);
        }

        private void prvClientSocketService_OnGetTrafficLogs(object sender, ClientSocketService.OnGetTrafficLogsEventArgs e)
        {
            RunWithCheck(delegate (int userID, bool hasNullAccess)
            {
                return Result.Unknown;
            }, e);
        }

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
                groupAccess.Connection = sqlConnection;
                groupAccess.Transaction = sqlTransaction;
                user.Transaction = sqlTransaction;
                try
                {
                    if (Convert.ToInt32(user.GetDuplicateUser(e.Operator.UserName, null)) > 0)
                    {
                        return Result.AlreadyExist;
                    }
                    if (userID != 1 && !hasNullAccess && (e.Operator.GroupIDs == null || e.Operator.GroupIDs.Count == 0))
                    {
                        return Result.ParentMissing;
                    }
                    if (CheckUserGroupAccess(userID, hasNullAccess, e.Operator.GroupIDs, user))
                    {
                        return Result.AccessDenied;
                    }
                    if (CheckUserAccessTemplateAccess(userID, e.Operator.AccessTemplateID, null))
                    {
                        return Result.AccessDenied;
                    }
                    int operatorID = Convert.ToInt32(user.InsertUser(e.Operator.FirstName, e.Operator.LastName, e.Operator.UserName, HashPassword(e.Operator.Password), e.Operator.IsActive, e.Operator.IsLocked, e.Operator.AccessTemplateID, e.Operator.HasNullAccess));
                    foreach (int temp in e.Operator.GroupIDs)
                    {
                        groupAccess.Insert(operatorID, temp);
                    }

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
                    return Result.Unknown;
                }
                SqlTransaction sqlTransaction = sqlConnection.BeginTransaction(IsolationLevel.ReadUncommitted);
                user.Transaction = sqlTransaction;
                try
                {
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
    }

}
