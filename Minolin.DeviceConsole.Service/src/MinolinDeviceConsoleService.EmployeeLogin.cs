/*
 * Handles employee requests that arrive from the client socket service, plus the service's stop
 * and startup-readiness paths. Changing an employee code loads the employee and rejects a missing
 * employee or a taken code. It then, inside one transaction, records the change, rewrites the code
 * and inserts one change-device row per linked device. Traffic-log queries and employee login both
 * find the employee ID by code and compare the UTF-8 text of the first identification info against
 * the supplied password before reading data, reporting back through the event args. Startup keeps
 * re-querying groups until the database answers, then prepares the service.
 */
using Solmevel.Threading;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Service.PlugIn;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using IdentificationType = Minolin.DeviceConsole.ClientSocket.IdentificationType;

using Result = Minolin.DeviceConsole.ClientSocket.Result;
namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        /// <summary>
        /// The delegate's Result value is what RunWithCheck receives; e and false are passed
        /// alongside it.
        /// </summary>
        private void PrvClientSocketService_OnChangeEmployeeCode(object sender, ClientSocketService.OnChangeEmployeeCodeEventArgs e)
        {
            this.RunWithCheck(delegate (int userID, bool hasNullAccess)
            {
                var daEmployee = new Service.ServiceDataSetTableAdapters.EmployeeTableAdapter();
                var daDeviceEmployee = new Service.ServiceDataSetTableAdapters.DeviceEmployeeTableAdapter();
                var daEmployeeCodeChange = new Service.ServiceDataSetTableAdapters.EmployeeCodeChangeTableAdapter();
                var daEmployeeCodeChangeDevice = new Service.ServiceDataSetTableAdapters.EmployeeCodeChangeDeviceTableAdapter();
                var daDeviceAdmin = new Service.ServiceDataSetTableAdapters.DeviceAdminTableAdapter();
                var daIdentificationInfo = new Service.ServiceDataSetTableAdapters.IdentificationInfoTableAdapter();
                var daDeviceEmployeeSuccessFullLog = new Service.ServiceDataSetTableAdapters.DeviceEmployeeSuccessFullLogTableAdapter();

                // One connection is taken from the employee adapter and shared, because a
                // SqlTransaction can only be used by commands on the connection that began it.
                var serverSideConnection = daEmployee.Connection;
                try
                {
                    serverSideConnection.Open();
                }
                catch (System.Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex, Solmevel.LoggingLevel.Medium);
                    // Open failure ends the request before any read, so nothing needs closing
                    // here.
                    return Result.UnknownError;
                }

                // Without these assignments each adapter would keep its own connection, and
                // assigning the shared transaction to it would fail on execute.
                daEmployee.Connection = serverSideConnection;
                daDeviceEmployee.Connection = serverSideConnection;
                daEmployeeCodeChange.Connection = serverSideConnection;
                daEmployeeCodeChangeDevice.Connection = serverSideConnection;
                daDeviceAdmin.Connection = serverSideConnection;

                // Only the first employee row is used. A stored IdentificationType of 0 becomes
                // mode 1 (for example 0 gives 1, 3 stays 3). If deserialization yields null, the
                // ?. chain leaves EmployeeExtraDatas null instead of throwing.
                var lockedEmployee = daEmployee.GetEmployee(e.EmployeeID).Select(row => new PlugIn.Employee
                {
                    EmployeeCode = row.Code,
                    FullName = row.IsFullNameNull() ? null : row.FullName,
                    ImageData = row.IsPictureNull() ? null : row.Picture,
                    Inclusive = row.Inclusive,
                    EmployeeMessage = row.IsPersonalMessageNull() ? null : row.PersonalMessage,
                    IdentificationInfos = new System.Collections.Generic.List<PlugIn.IdentificationInfo>(),
                    IdentificationType = (PlugIn.IdentificationMode)(row.IdentificationType == 0 ? 1 : row.IdentificationType),
                    EmployeeExtraDatas = row.IsExtraInfoNull() ? null :
                        Helper.ToDeserialize<System.Collections.Generic.List<ClientSocket.EmployeeExtraData>>(row.ExtraInfo)
                                ?.Select(n => new PlugIn.EmployeeExtraData
                                {
                                    DeviceTypeKey = n.DeviceTypeKey,
                                    UniqueName = n.UniqueName,
                                    Value = n.Value
                                })
                                ?.ToList(),
                }).FirstOrDefault();

                // No finally covers this section, so each early return closes the shared
                // connection itself.
                if (lockedEmployee == null)
                {
                    serverSideConnection.Close();
                    return Result.EmployeeNotFound;
                }

                // The scalar is converted to int, so any count above zero means the new code is
                // already taken.
                var newCodeExist = System.Convert.ToInt32(daEmployee.IsEmployeeCodeExist(e.NewCode)) > 0;
                if (newCodeExist)
                {
                    serverSideConnection.Close();
                    return Result.EmployeeCodeIsUsedBefore;
                }

                // GetDevicesIDs runs now, but the Select projection is deferred and is only
                // enumerated by the foreach inside the transaction.
                var employeeDevicesIDs = daDeviceEmployee.GetDevicesIDs(e.EmployeeID).Select(n => new ClientSocket.Device
                {
                    ID = n.DeviceID,
                });

                // The transaction is begun once and handed to every adapter that writes, so the
                // history row, the code update and the device rows commit or roll back together.
                daEmployee.Transaction = serverSideConnection.BeginTransaction();
                daDeviceEmployee.Transaction = daEmployee.Transaction;
                daEmployeeCodeChange.Transaction = daEmployee.Transaction;
                daEmployeeCodeChangeDevice.Transaction = daEmployee.Transaction;
                daDeviceAdmin.Transaction = daEmployee.Transaction;
                try
                {
                    // InsertECC's return value is converted to int and used as the parent ID. The
                    // row stores the old code, local time and the state as a byte.
                    var employeeCodeChangeID = System.Convert.ToInt32(daEmployeeCodeChange.InsertECC(e.EmployeeID,
                        lockedEmployee.EmployeeCode,
                        System.DateTime.Now,
                        (byte)e.State));

                    // The code read from the employee row is what UpdateEmployeeCode receives
                    // alongside the new code.
                    daEmployee.UpdateEmployeeCode(e.NewCode, lockedEmployee.EmployeeCode);

                    // Each linked device gets one row with nulls and 0 beside its device ID. An
                    // employee with no devices gets only the history row.
                    foreach (var empDevice in employeeDevicesIDs)
                    {
                        daEmployeeCodeChangeDevice.InsertECCD(employeeCodeChangeID,
                            null, 0,
                            null, empDevice.ID);
                    }

                    // Returning from inside try still runs the finally, so the connection is
                    // closed after commit.
                    daEmployee.Transaction.Commit();
                    return Result.Successful;
                }
                catch (System.Exception ex)
                {
                    // Any failure in the writes rolls back everything and falls through to
                    // ChangeEmployeeCodeFailed.
                    Program.Logger.AddLog("ChangeEmployeeCode", ex, Solmevel.LoggingLevel.Low);
                    daEmployee.Transaction.Rollback();
                }
                finally
                {
                    serverSideConnection.Close();
                }
                return Result.ChangeEmployeeCodeFailed;
            }, e, false);
        }

        /// <summary>
        /// On success e.Result is never assigned here, so it keeps whatever value the event args
        /// already held; only failures set it.
        /// </summary>
        private void PrvClientSocketService_OnGetEmployeeTrafficLogs(object sender, ClientSocketService.OnGetEmployeeTrafficLogsEventArgs e)
        {
            try
            {
                var daEmployee = new Service.ServiceDataSetTableAdapters.EmployeeTableAdapter();
                var daIdentificationInfo = new Service.ServiceDataSetTableAdapters.IdentificationInfoTableAdapter();

                // The scalar is cast to int?, so an unknown code gives null and is reported as a
                // credential failure rather than "not found".
                var employeeID = (int?)daEmployee.GetEmployeeIDByCode(e.EmployeeCode);
                if (!employeeID.HasValue)
                {
                    e.Result = Result.WrongUsernameOrPassword;
                    return;
                }

                var personnelCodes = daIdentificationInfo.GetEmployeeIdentificationInfos(employeeID.Value, 0);
                if (personnelCodes.Count > 0)
                {
                    var personnelCode = personnelCodes.FirstOrDefault();
                    if (personnelCode != null)
                    {
                        // The stored bytes are decoded as UTF-8 and compared ordinally with
                        // e.Password, so case and trailing spaces matter.
                        var encriptedPersnelCode = UTF8Encoding.UTF8.GetString(personnelCode.Data);
                        if (encriptedPersnelCode == e.Password)
                        {
                            var daDeviceEmployeeSuccessFullLog = new Service.ServiceDataSetTableAdapters.DeviceEmployeeSuccessFullLogTableAdapter();
                            var serverSideConnection = daDeviceEmployeeSuccessFullLog.Connection;
                            try
                            {
                                serverSideConnection.Open();
                            }
                            catch (System.Exception ex)
                            {
                                Program.Logger.AddLog("Connot open connection", ex, Solmevel.LoggingLevel.Low);
                                e.Result = Result.UnknownError;
                                return;
                            }
                            try
                            {
                                // The page size comes from a setting. First() throws if the
                                // setting is missing and int.Parse throws on non-numeric text;
                                // both land in the catch below as OperationFailed.
                                var lastASettingID = int.Parse(new Service.ServiceDataSetTableAdapters.SettingsTableAdapter().GetSetting("TrafficSearchResultOutPut").First().Value);
                                e.TotalLogs = (int)daDeviceEmployeeSuccessFullLog.GetAdminDeviceEmployeeSuccessfullLogCount(e.DeviceID, e.EmployeeCode, e.StartDate, e.EndDate, e.OnlyNonTransferredTraffic);
                                // The bounds are (page − 1) × size and page × size, so page 3 with
                                // size 20 passes 40 and 60.
                                e.TrafficLogs = daDeviceEmployeeSuccessFullLog.GetAdminDeviceEmployeeSuccessfullLog(e.DeviceID,
                                    e.EmployeeCode, e.StartDate, e.EndDate, e.OnlyNonTransferredTraffic,
                                    (e.PageNumber - 1) * lastASettingID, e.PageNumber * lastASettingID).Select(row => new ClientSocket.Traffic
                                    {
                                        TrafficID = row.ID,
                                        DeviceID = row.DeviceID,
                                        DeviceName = row.IsDeviceNameNull() ? "" : row.DeviceName,
                                        DeviceTypeKey = row.IsDeviceTypeNull() ? "" : row.DeviceType,
                                        EmployeeCode = row.Code,
                                        IdentificationMode = (IdentificationType)row.IdentificationType,
                                        Inclusive = row.Inclusive,
                                        TrafficDate = row.LogDate,
                                        TrafficState = (TrafficState)row.State,
                                        UserFullName = row.IsFullNameNull() ? "" : row.FullName
                                    }).ToList();
                                // For example, with size 20, page 3 and 55 total logs, 60 ≥ 55
                                // makes this the last page. Page 2 (40 < 55) would not be.
                                e.IsLastPage = (lastASettingID * e.PageNumber) >= e.TotalLogs;
                            }
                            catch (System.Exception ex)
                            {
                                Program.Logger.AddLog("OnGetTrafficLogs", ex, Solmevel.LoggingLevel.Low);
                                e.Result = Result.OperationFailed;
                                return;
                            }
                            finally
                            {
                                serverSideConnection.Close();
                            }
                        }
                        else
                        {
                            e.Result = Result.WrongUsernameOrPassword;
                        }
                    }
                    else
                    {
                        // This is reached only if the table reports rows but its first row is
                        // null.
                        e.Result = Result.FailedDBAccess;
                    }
                }
                else
                {
                    e.Result = Result.WrongUsernameOrPassword;
                }
            }
            catch (System.Exception)
            {
                // Exceptions before the connection opens, such as a failing lookup, are reported
                // as a credential failure. Those after opening are caught by the inner handler.
                e.Result = Result.WrongUsernameOrPassword;
            }
        }

        /// <summary>
        /// Uses the same credential check as the traffic-log handler. On success it fills
        /// e.Employee and leaves e.Result untouched. If the employee row is then missing, nothing
        /// at all is set.
        /// </summary>
        private void PrvClientSocketService_OnLoginEmployee(object sender, ClientSocketService.OnLoginEmployeeEventArgs e)
        {
            try
            {
                var daEmployee = new Service.ServiceDataSetTableAdapters.EmployeeTableAdapter();
                var daIdentificationInfo = new Service.ServiceDataSetTableAdapters.IdentificationInfoTableAdapter();

                var employeeID = (int?)daEmployee.GetEmployeeIDByCode(e.EmployeeCode);
                if (!employeeID.HasValue)
                {
                    e.Result = Result.WrongUsernameOrPassword;
                    return;
                }

                var personnelCodes = daIdentificationInfo.GetEmployeeIdentificationInfos(employeeID.Value, 0);
                if (personnelCodes.Count > 0)
                {
                    var personnelCode = personnelCodes.FirstOrDefault();
                    if (personnelCode != null)
                    {
                        var encriptedPersnelCode = UTF8Encoding.UTF8.GetString(personnelCode.Data);
                        if (encriptedPersnelCode == e.Password)
                        {
                            // The ?. guards a null table, and FirstOrDefault gives null for an
                            // empty one; either case skips filling e.Employee.
                            var emp = daEmployee.GetEmployee(employeeID.Value)?.FirstOrDefault();
                            if (emp != null)
                            {
                                // GroupIDs starts as an empty list. IdentificationType is cast
                                // exactly as stored, without the 0-to-1 remap applied when
                                // changing a code.
                                e.Employee = new ClientSocket.Employee
                                {
                                    GroupIDs = new System.Collections.Generic.List<int>(),
                                    Code = emp.Code,
                                    ExtraInfos = emp.IsExtraInfoNull() ? null : Helper.ToDeserialize<System.Collections.Generic.List<ClientSocket.EmployeeExtraData>>(emp.ExtraInfo),
                                    FullName = emp.IsFullNameNull() ? null : emp.FullName,
                                    ID = emp.ID,
                                    IdentificationType = (IdentificationType)emp.IdentificationType,
                                    Inclusive = emp.Inclusive,
                                    IsActive = emp.IsActive,
                                    PersonalMessage = emp.IsPersonalMessageNull() ? null : emp.PersonalMessage,
                                    Picture = emp.IsPictureNull() ? null : emp.Picture,
                                    Timestamp = emp.Timestamp
                                };
                            }
                        }
                        else
                        {
                            e.Result = Result.WrongUsernameOrPassword;
                        }
                    }
                    else
                    {
                        e.Result = Result.WrongUsernameOrPassword;
                    }
                }
                else
                {
                    e.Result = Result.WrongUsernameOrPassword;
                }
            }
            catch (System.Exception)
            {
                // Any exception here becomes EmployeeNotFound, whereas the traffic-log handler
                // maps the same case to WrongUsernameOrPassword.
                e.Result = Result.EmployeeNotFound;
            }
        }

        protected override void OnStop()
        {
            // All stop work is delegated to PrivateStop.
            PrivateStop();
        }

        private void CheckSQlServiceIsUpOrNot()
        {
            var dataBase = new ServiceDataSetTableAdapters.GroupTableAdapter();
            try
            {
                // The result is discarded; the query only tests whether the database answers.
                var groups = dataBase.GetGroups();
            }
            catch (System.Exception ex)
            {
                Program.Logger.AddLog("Can not open connection , SQL Is Not Running ", ex, Solmevel.LoggingLevel.Low);
                // On failure, this method schedules itself again with a delay argument of 2000 and
                // returns, so retries continue until a query succeeds.
                Threading.DeferedInvoke(CheckSQlServiceIsUpOrNot, 2000);
                return;
            }
            // PrepareService runs only after a successful query. The initializing flag is cleared
            // afterwards, so it stays true while preparation runs.
            PrepareService();
            prvIsServiceInitializing = false;
        }
    }
}
