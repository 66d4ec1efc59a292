/*
 * Serves client-socket requests that page device lists out of the database and run device commands
 * through per-device plug-ins. The event handlers pass a lambda of (userID, hasNullAccess) to
 * RunWithCheck, along with the event args and false, and that lambda's Result goes back to
 * RunWithCheck. Device work is looked up in prvPlugIns by e.DeviceID and run inside that profile's
 * RunSafe. In most handlers a BeginOperation call that is not Successful turns into Busy, and
 * EndOperation runs in a finally block. Plug-in results are mapped onto ClientSocket.Result codes.
 * Firmware uploads share prvStreamFirmwareDevices, keyed by user, together with a one-shot timeout
 * timer, and their parts must arrive in order.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Solmevel.ServiceProcess;
using Solmevel.Threading;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.ServerTimeMonitoring.Entity;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters;
using Minolin.Form.Activation.Socket;
using Minolin.Framework;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceProcess;
using System.Threading;

namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        /// <summary>
        /// Pages the device list out of the database and fills e.TotalDevices, e.IsLastPage and
        /// e.Devices. User 1 gets queries filtered only by device ID, name, type and group. Every
        /// other user gets access-filtered queries that also take userID, and hasNullAccess where
        /// it applies. A negative GroupID picks the subgroup variant of each query, which is given
        /// the group's absolute value. The page size comes from the DeviceSearchResultOutPut
        /// setting.
        /// </summary>
        private void prvClientSocketService_OnGetDevices(object sender, ClientSocketService.OnGetDeviceEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnGetDeviceEventArgs>((userID, hasNullAccess) =>
            {
                var deviceAdapter = new DeviceTableAdapter();
                var deviceParameterAdapter=new DeviceParameterTableAdapter();
                // The device adapter's connection is opened once here and closed in the finally
                // block below. The parameter adapter is a separate object and is not given this
                // connection.
                var sqlConnection = deviceAdapter.Connection;
                // This open sits outside the main try, so a failed open is logged and returns
                // Error without reaching the finally that closes the connection.
                try { sqlConnection.Open(); }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex, Solmevel.LoggingLevel.Error);
                    return ClientSocket.Result.Error;
                }
                try
                {


                    // User ID 1 takes the branch whose queries carry no userID or hasNullAccess
                    // arguments.
                    if (userID == 1)
                    {
                        // Both First() on an empty setting result and int.Parse on a non-numeric
                        // value throw inside the try, so either one ends as CannotLoadDevices.
                        int perPages = int.Parse((new SettingsTableAdapter().GetSetting("DeviceSearchResultOutPut").First().Value));
                        // A null GroupID compares as false with < 0, so null and non-negative
                        // groups use the plain filter count. For GroupID -7 the subgroup count is
                        // asked for group 7.
                        int count = e.GroupID != null && e.GroupID < 0 ?
                         Convert.ToInt32(deviceAdapter.GetFilterdDevicesSubgroupCount(e.DeviceID, e.Name, e.TypeID, e.GroupID * -1)
                         ) : Convert.ToInt32(deviceAdapter.GetFilteredDevicesCount(e.DeviceID, e.Name, e.TypeID, e.GroupID));
                        // This is ceiling division. For count 45 and perPages 20 it gives 2 + 1 =
                        // 3 pages, for count 40 it gives 2, and for count 0 it gives 0. A perPages
                        // of 0 throws DivideByZeroException, which is caught below as
                        // CannotLoadDevices.
                        var totalPages = count / perPages + (count % perPages > 0 ? 1 : 0);
                        e.TotalDevices = count;
                        // With 45 devices and 20 per page, page 3 gives 60 >= 45, which is true.
                        // Page 2 gives 40 >= 45, which is false. A page beyond the end also comes
                        // out true, because page × perPages is then at least count.
                        e.IsLastPage = perPages * e.Page >= e.TotalDevices;
                        // A page past the last one is not an error. With count 0 and Page 1,
                        // totalPages is 0, so the caller gets an empty list and OK.
                        if (e.Page > totalPages)
                        {
                            e.Devices = new List<ClientSocket.Device>();
                            return ClientSocket.Result.OK;
                        }
                        // Page 2 at 20 per page gives start 20 and end 40. Both values go to the
                        // paging query as the row window.
                        var start = (e.Page - 1) * perPages;
                        var end = e.Page * perPages;
                        var query = e.GroupID != null && e.GroupID < 0 ? deviceAdapter.GetFilteredDevicesSubGroupPaging(e.DeviceID, e.Name, e.TypeID, e.GroupID.Value * -1, start, end)
                            : deviceAdapter.GetFilteredDevicesPaging(e.DeviceID, e.Name, e.TypeID, e.GroupID, start, end);

                        // Every device row costs one more GetDeviceParameters query, so a page of
                        // 20 devices makes 20 extra round trips. Nullable columns are tested with
                        // their Is...Null methods first, because reading a null column of a typed
                        // DataSet row throws.
                        e.Devices = query.Select(n =>
                            new ClientSocket.Device()
                            {
                                ID = n.ID,
                                Name = n.Name,
                                TypeID = n.DeviceTypeID,
                                DeviceCustomID = n.IsDeviceCustomIDNull() ? null : (int?)n.DeviceCustomID,
                                DeviceSerial = n.IsSerialNull() ? null : n.Serial,
                                RealTimeTraffic = n.RealTimeTraffic,
                                Parameters = deviceParameterAdapter.GetDeviceParameters(n.ID).Select(
                                m =>
                                    new ClientSocket.DeviceParameter()
                                    {
                                        PlugInParameterID = m.ParameterID,
                                        Value = m.Value
                                    }).ToList(),
                                GroupID = n.IsGroupIDNull() ? null : (int?)n.GroupID,
                                Status = n.Status,
                                TimeZone = n.IsTimeZoneNull() ? null : TimeZoneInfo.FindSystemTimeZoneById(n.TimeZone),
                                LastTimeConnected = n.IsLastTimeConnectedNull() ? null : (DateTime?)n.LastTimeConnected,
                                LastTimeDisonnected = n.IsLastTimeDisconnectNull() ? null : (DateTime?)n.LastTimeDisconnect,
                                UpdatedDeviceTimePeriodically=n.UpdatedDeviceTimePeriodically
                            }).ToList();
                    }
                    else
                    {
                        // For non-admin users the count and page come from the access-filtered
                        // adapter methods, which are given userID.
                        var perPages = int.Parse((new SettingsTableAdapter().GetSetting("DeviceSearchResultOutPut").First().Value));
                        int count = 0;
                        if (e.GroupID != null && e.GroupID < 0)
                        {
                            count = Convert.ToInt32(deviceAdapter.GetFilterdDevicesByAccessSubgroupCount(e.TypeID, e.DeviceID, e.Name, e.GroupID *
                            -1, userID));
                        }
                        else
                        {
                            // hasNullAccess is passed only to the non-subgroup count and page
                            // queries. The subgroup variants take userID alone.
                            count = Convert.ToInt32(deviceAdapter.GetFilteredDevicesByAccessCount(e.DeviceID, e.Name, e.GroupID,e.TypeID, hasNullAccess, userID));
                        }
                        var totalPages = count / perPages + (count % perPages > 0 ? 1 : 0);
                        e.TotalDevices = count;
                        // In this branch IsLastPage is set to true explicitly on the past-the-end
                        // path. On the normal path it is computed after the rows are loaded.
                        if (e.Page > totalPages)
                        {
                            e.Devices = new List<ClientSocket.Device>();
                            e.IsLastPage = true;
                            return ClientSocket.Result.OK;
                        }
                        var start = (e.Page - 1) * perPages;
                        var end = e.Page * perPages;

                        var query = e.GroupID != null && e.GroupID < 0 ? deviceAdapter.GetFilteredDeviceByAccessSubGroupPages(e.DeviceID, e.Name, e.GroupID.Value * -1, e.TypeID, userID, start, end)
                           : deviceAdapter.GetFilteredDeviceByAccessPages(e.DeviceID, e.Name, e.GroupID,e.TypeID, userID,hasNullAccess, start, end);
                        // Rows are mapped field by field, in the same way as in the user-1 branch,
                        // except that TimeZone is not assigned here.
                        e.Devices = query.Select(n =>
                            new ClientSocket.Device()
                            {
                                ID = n.ID,
                                Name = n.Name,
                                TypeID = n.DeviceTypeID,
                                DeviceCustomID = n.IsDeviceCustomIDNull() ? null : (int?)n.DeviceCustomID,
                                DeviceSerial = n.IsSerialNull() ? null : n.Serial,
                                RealTimeTraffic = n.RealTimeTraffic,
                                Parameters = deviceParameterAdapter.GetDeviceParameters(n.ID).Select(m =>
                                    new ClientSocket.DeviceParameter()
                                    {
                                        PlugInParameterID = m.ParameterID,
                                        Value = m.Value
                                    }).ToList(),
                                GroupID = n.IsGroupIDNull() ? null : (int?)n.GroupID,
                                Status = n.Status,
                                LastTimeConnected = n.IsLastTimeConnectedNull() ? null : (DateTime?)n.LastTimeConnected,
                                LastTimeDisonnected = n.IsLastTimeDisconnectNull() ? null : (DateTime?)n.LastTimeDisconnect,
                                UpdatedDeviceTimePeriodically = n.UpdatedDeviceTimePeriodically
                            }).ToList();
                        e.IsLastPage = perPages * e.Page >= e.TotalDevices;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in the queries, the page-size setting or the row mapping is
                    // logged as Fatal and reported as CannotLoadDevices. The finally block still
                    // closes the connection on the early OK returns as well.
                    Program.Logger.AddLog("OnGetDevices", ex, Solmevel.LoggingLevel.Fatal);
                    return ClientSocket.Result.CannotLoadDevices;
                }
                finally
                {
                    sqlConnection.Close();
                }

                return ClientSocket.Result.OK;

            }
            , e, false);
        }



        /// <summary>
        /// Sends one employee record from the database to a device. The employee is built by
        /// GetPlugInEmployee from e.employeeID. A null result returns EmployeeNotFound before the
        /// device is touched. Otherwise SendEMployee runs inside the profile's RunSafe once
        /// BeginOperation succeeds.
        /// </summary>
        private void PrvClientSocketService_OnSendEmployeeToDevice(object sender, ClientSocketService.OnSendEmployeeToDeviceEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnSendEmployeeToDeviceEventArgs>((userID, hasNullAccess) =>
                 {
                     var employee = GetPlugInEmployee(e.employeeID);
                     if (employee == null)
                         return ClientSocket.Result.EmployeeNotFound;
                     var result = prvPlugIns[e.DeviceID].RunSafe(() =>
                     {
                         try
                         {
                             if (prvPlugIns[e.DeviceID].Device.BeginOperation() == PlugIn.Result.Successful)
                             {
                                 var result1 = prvPlugIns[e.DeviceID].Device.SendEMployee(employee, false, true, null);
                                 // Successful maps to OK and BadIdentification maps to
                                 // CannotWriteToCard. Every other plug-in result becomes Error.
                                 return result1 == PlugIn.Result.Successful ? ClientSocket.Result.OK : (result1 == PlugIn.Result.BadIdentification ? ClientSocket.Result.CannotWriteToCard : ClientSocket.Result.Error);

                                 
                             }
                             else
                             {
                                 return ClientSocket.Result.Busy;
                             }
                         }
                         catch (Exception ex)
                         {
                             // Several handlers in this class log under the same "OnUpdateDevice"
                             // tag, so a log entry with that tag can come from any of them.
                             Program.Logger.AddLog("OnUpdateDevice", ex, Solmevel.LoggingLevel.Fatal);

                             return ClientSocket.Result.CannotUpdateDevice;
                         }
                         finally
                         {
                             // This finally runs on every exit of the try: after a send, on the
                             // Busy path where BeginOperation was not Successful, and after an
                             // exception.
                             prvPlugIns[e.DeviceID].Device.EndOperation();
                         }
                     });

                     return result;
                 }
            , e, false);

        }

        /// <summary>
        /// Reads one employee off a device by e.EmployeeCode. The RunSafe lambda returns a two-slot
        /// object array of { Result, ClientSocket.Employee }, which is unpacked after the call into
        /// e.Employee and the returned code.
        /// </summary>
        private void PrvClientSocketService_OnGetEmployeeInfoFromDevice(object sender, ClientSocketService.OnGetEmployeeInfoFromDeviceEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnGetEmployeeInfoFromDeviceEventArgs>((userID, hasNullAccess) =>
            {
                PlugIn.Result result;
                var dr = prvPlugIns[e.DeviceID].RunSafe(() =>
                 {
                     try
                     {
                         PlugIn.Employee emp = null;
                         if (prvPlugIns[e.DeviceID].Device.BeginOperation() == PlugIn.Result.Successful)
                         {
                             // The callback keeps whichever employee it is handed, overwriting emp
                             // each time, and returns true. Only the single code e.EmployeeCode is
                             // requested.
                             result = prvPlugIns[e.DeviceID].Device.GetEmployees(new List<long> { e.EmployeeCode }, p => { emp = p; return true; });
                             // If no employee reached the callback, the reply is EmployeeNotFound
                             // whatever result GetEmployees returned.
                             if (emp == null)
                                 return new object[] { ClientSocket.Result.EmployeeNotFound, null };
                             var employee = new ClientSocket.Employee()
                             {
                                 Code = emp.EmployeeCode,
                                 FullName = emp.FullName,
                                 Picture = emp.ImageData,
                                 Photo = emp.Photo,
                                 CustomerEmployeeID = emp.CustomerEmployeeID,
                                 Permission = emp.Permission,
                                 EndValidation = emp.EndValidation,
                                 StartValidation = emp.StartValidation,
                             };

                             // The employee object is returned even when result is not Successful.
                             // In that case the client gets CannotWriteToCard or Error together
                             // with the data that was read.
                             return new object[] { result == PlugIn.Result.Successful ? ClientSocket.Result.OK : (result == PlugIn.Result.BadIdentification ? ClientSocket.Result.CannotWriteToCard : ClientSocket.Result.Error), employee };
                         }
                         else
                         {
                             return new object[] { ClientSocket.Result.Busy, null };
                         }
                     }
                     catch (Exception ex)
                     {
                         Program.Logger.AddLog("OnUpdateDevice", ex, Solmevel.LoggingLevel.Fatal);
                         return new object[] { ClientSocket.Result.CannotUpdateDevice, null };
                     }
                     finally
                     {
                         prvPlugIns[e.DeviceID].Device.EndOperation();

                     }
                 });

                // On the Busy, not-found and exception paths dr[1] is null, so e.Employee is
                // cleared.
                e.Employee = (ClientSocket.Employee)dr[1];

                return (ClientSocket.Result)dr[0];
            }
            , e, false);
        }

        /// <summary>
        /// Deletes one employee from a device. The code to delete is e.EmployeeCode when it is set.
        /// Otherwise it is looked up from e.EmployeeID in the Employee table. The plug-in call runs
        /// only after BeginOperation succeeds.
        /// </summary>
        private void PrvClientSocketService_OnDeleteEmployeeFromDevice(object sender, ClientSocketService.OnDeleteEmployeeFromDeviceEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnDeleteEmployeeFromDeviceEventArgs>((userID, hasNullAccess) =>
                 {


                     var result = prvPlugIns[e.DeviceID].RunSafe(() =>
                     {

                         try
                         {
                             if (prvPlugIns[e.DeviceID].Device.BeginOperation() == PlugIn.Result.Successful)
                             {
                                 // When EmployeeCode is null and EmployeeID has no value, code
                                 // stays null and null is passed to DeleteEmployee unchanged.
                                 var code = e.EmployeeCode ?? (e.EmployeeID.HasValue ? new EmployeeTableAdapter().GetEmployee(e.EmployeeID).Select(n => (long?)n.Code).FirstOrDefault() : null);
                                 // EmployeeNotFound applies only when an EmployeeID was supplied
                                 // and no Employee row matched it.
                                 if (code == null && e.EmployeeID.HasValue)
                                     return ClientSocket.Result.EmployeeNotFound;
                                 var result1 = prvPlugIns[e.DeviceID].Device.DeleteEmployee(code);
                                 return result1 == PlugIn.Result.Successful ? ClientSocket.Result.OK : (result1 == PlugIn.Result.BadIdentification ? ClientSocket.Result.CannotWriteToCard : ClientSocket.Result.Error);
                             }
                             else
                             {
                                 return ClientSocket.Result.Busy;
                             }
                         }
                         catch (Exception ex)
                         {
                             Program.Logger.AddLog("OnUpdateDevice", ex, Solmevel.LoggingLevel.Fatal);
                             return ClientSocket.Result.CannotUpdateDevice;
                         }
                         finally
                         {
                             prvPlugIns[e.DeviceID].Device.EndOperation();

                         }

                     });

                     return result;
                 }, e, false);
        }

        /// <summary>
        /// Asks the terminal to capture an identification, such as a finger or card, for an
        /// employee. The client's StateData seeds a TerminalIdentificationInfo that is passed by
        /// ref, so the plug-in can replace it or set it to null. Exceptions in this handler map to
        /// CannotReadFromCard rather than CannotUpdateDevice.
        /// </summary>
        private void prvClientSocketService_OnGetIdentificationFromTerminal(object sender, ClientSocketService.OnGetIdentificationFromTerminalEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnGetIdentificationFromTerminalEventArgs>((userID, hasNullAccess) =>
                 {
                     var result = prvPlugIns[e.DeviceID].RunSafe(() =>
                     {
                         try
                         {
                             if (prvPlugIns[e.DeviceID].Device.BeginOperation() == PlugIn.Result.Successful)
                             {
                                 var info = new PlugIn.TerminalIdentificationInfo { StateData = e.StateData };
                                 var result1 = prvPlugIns[e.DeviceID].Device.GeIdentificationFormTerminal(e.EmployeeCode, e.FingerID, (PlugIn.DeviceIdentificationType)e.IdentificationType, ref info);
                                 // e.IdentificationInfo is filled before the result is mapped, so
                                 // the client gets whatever the plug-in left in info even when
                                 // result1 is a failure. The identification type is cast between
                                 // the PlugIn and ClientSocket enums by numeric value.
                                 e.IdentificationInfo = info == null ? null : new ClientSocket.TerminalIdentificationInfo
                                 {
                                     Image = info.Image,
                                     Quality = info.Quality,
                                     StateData = info.StateData,
                                     IdentificationInfo = info.IdentificationInfo == null ? null : new ClientSocket.IdentificationInfo { IdentificationTypeID = (ClientSocket.DeviceIdentificationType)info.IdentificationInfo.IdentificationType, IdentificationData = info.IdentificationInfo.IdentificationData },
                                 };
                                 return result1 == Minolin.DeviceConsole.Service.PlugIn.Result.Successful ?
                                 ClientSocket.Result.OK :
                                 (result1 == Minolin.DeviceConsole.Service.PlugIn.Result.BadIdentification ?
                                 ClientSocket.Result.CannotWriteToCard : ClientSocket.Result.Error);

                             }
                             else
                             {
                                 return ClientSocket.Result.Busy;
                             }
                         }
                         catch (Exception ex)
                         {
                             Program.Logger.AddLog("OnGetIdentificationFromTerminal", ex, Solmevel.LoggingLevel.Fatal);
                             return ClientSocket.Result.CannotReadFromCard;
                         }
                         finally
                         {
                             prvPlugIns[e.DeviceID].Device.EndOperation();

                         }

                     });
                     return result;
                 }, e, false);
        }

        /// <summary>
        /// Writes a list of smart-card keys to a device. The profile lookup is wrapped in its own
        /// try, so a device with no entry in prvPlugIns returns CannotLoadPlugIn before any device
        /// call is made.
        /// </summary>
        private void prvClientSocketService_OnSendCardPattern(object sender, ClientSocketService.OnSendCardPatternEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnSendCardPatternEventArgs>((userID, hasNullAccess) =>
                 {
                     DeviceProfile plugIn = null;
                     try
                     {
                         plugIn = prvPlugIns[e.DeviceID];
                     }
                     catch
                     {
                         return ClientSocket.Result.CannotLoadPlugIn;
                     }
                     var result = plugIn.RunSafe(() =>
                     {
                         try
                         {
                             if (plugIn.Device.BeginOperation() == Minolin.DeviceConsole.Service.PlugIn.Result.Successful)
                             {
                                 // A null e.CardKeys makes Select throw ArgumentNullException
                                 // inside the try, which is reported as CannotUpdateDevice.
                                 var result1 = plugIn.Device.SendCardPattern(e.CardKeys.Select(
                                     n => new PlugIn.SmartCardKey()
                                     {
                                         KeyType = n.KeyType,
                                         Value = n.Value,
                                         SectorNumber = n.SectorNumber
                                     }).ToList());
                                 // Successful maps to OK and Unsuported to Unsuported. Every other
                                 // plug-in result is reported as APIReadTimeOut.
                                 if (result1 == Minolin.DeviceConsole.Service.PlugIn.Result.Successful)
                                     return ClientSocket.Result.OK;
                                 else if (result1 == Minolin.DeviceConsole.Service.PlugIn.Result.Unsuported)
                                     return ClientSocket.Result.Unsuported;
                                 else return ClientSocket.Result.APIReadTimeOut;
                             }
                             else
                             {
                                 return ClientSocket.Result.Busy;
                             }
                         }
                         catch (Exception ex)
                         {
                             Program.Logger.AddLog("OnUpdateDevice", ex, Solmevel.LoggingLevel.Fatal);
                             return ClientSocket.Result.CannotUpdateDevice;
                         }
                         finally
                         {
                             plugIn.Device.EndOperation();
                         }
                     });
                     return result;
                 }, e, false);
        }

        /// <summary>
        /// Passes one firmware chunk to the device plug-in. Part 0 builds its file path under the
        /// service's Files\Firmwares folder, named firmware_{DeviceID}. Later parts reuse the path
        /// the client sends back in e.FileAddress, but only when that path resolves inside the same
        /// folder.
        /// </summary>
        private void prvClientSocketService_OnUpdateFirmWare(object sender, ClientSocketService.OnUpdateFirmWareEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnUpdateFirmWareEventArgs>((userID, hasNullAccess) =>
             {


                 var result = prvPlugIns[e.DeviceID].RunSafe(() =>
                 {
                     try
                     {
                         if (prvPlugIns[e.DeviceID].Device.BeginOperation() == PlugIn.Result.Successful)
                         {
                             string fileNameAddress;
                             if (e.part == 0)
                             {
                                 // With BaseDirectory "C:\Svc\" and DeviceID 12, the path is
                                 // "C:\Svc\Files\Firmwares\firmware_12".
                                 fileNameAddress = string.Format("{0}\\firmware_{1}", AppDomain.CurrentDomain.BaseDirectory + "Files\\Firmwares", e.DeviceID);

                             }
                             else
                             {
                                 fileNameAddress = e.FileAddress;
                                 // A FileAddress such as "..\..\x" resolves outside the firmware
                                 // folder, so the request returns Error and UpdateFirmWare is
                                 // never called. Any exception that path resolution throws is
                                 // caught below as CannotUpdateDevice.
                                 if (!IsPathInsideFolder(AppDomain.CurrentDomain.BaseDirectory + "Files\\Firmwares", fileNameAddress))
                                     return ClientSocket.Result.Error;
                             }
                             var result1 = prvPlugIns[e.DeviceID].Device.UpdateFirmWare(e.SizeFile, e.TotalPart, e.part, fileNameAddress, e.file);
                             // Successful maps to OK and CorruptedFile maps to CorruptedFile.
                             // Every other plug-in result becomes Error.
                             return result1 == PlugIn.Result.Successful ? ClientSocket.Result.OK : (result1 == PlugIn.Result.CorruptedFile ? ClientSocket.Result.CorruptedFile : ClientSocket.Result.Error);
                         }
                         else
                         {
                             return ClientSocket.Result.Busy;
                         }

                     }
                     catch (Exception ex)
                     {
                         Program.Logger.AddLog("OnUpdateDevice", ex, Solmevel.LoggingLevel.Fatal);
                         return ClientSocket.Result.CannotUpdateDevice;
                     }
                     finally
                     {
                         prvPlugIns[e.DeviceID].Device.EndOperation();

                     }
                 });
                 return result;
             }, e, false);
        }

        /// <summary>
        /// Returns true only when path resolves to a location strictly below folder. Null or empty
        /// paths are rejected before Path.GetFullPath is called, because GetFullPath would throw on
        /// them.
        /// </summary>
        private static bool IsPathInsideFolder(string folder, string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;
            // Trailing separators are trimmed and exactly one is added back. A folder "C:\A\Fw\"
            // becomes root "C:\A\Fw\", so a sibling "C:\A\FwOld\x" fails the prefix test and the
            // folder itself ("C:\A\Fw") is not accepted.
            var root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            // The comparison ignores case, so "c:\a\fw\x" matches root "C:\A\Fw\".
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Removes every employee stored on the device through ClearEmployees. Unlike most handlers
        /// here, an exception is logged at Error level and returned as plain Error.
        /// </summary>
        private void prvClientSocketService_OnClearDeviceEmployees(object sender, ClientSocketService.OnClearDeviceEmployeesEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnClearDeviceEmployeesEventArgs>((userID, hasNullAccess) =>
                  {
                      var result = prvPlugIns[e.DeviceID].RunSafe(() =>
                      {
                          try
                          {
                              if (prvPlugIns[e.DeviceID].Device.BeginOperation() == PlugIn.Result.Successful)
                              {
                                  var result1 = prvPlugIns[e.DeviceID].Device.ClearEmployees();
                                  return result1 == Minolin.DeviceConsole.Service.PlugIn.Result.Successful ?
                                  ClientSocket.Result.OK :
                                  (result1 == Minolin.DeviceConsole.Service.PlugIn.Result.BadIdentification ?
                                  ClientSocket.Result.CannotWriteToCard : ClientSocket.Result.Error);
                              }
                              else
                              {
                                  return ClientSocket.Result.Busy;
                              }
                          }
                          catch (Exception ex)
                          {
                              Program.Logger.AddLog("OnClearDeviceEmployee", ex, Solmevel.LoggingLevel.Error);
                              return ClientSocket.Result.Error;
                          }
                          finally
                          {
                              prvPlugIns[e.DeviceID].Device.EndOperation();

                          }

                      });
                      return result;
                  }
           , e, false);
        }

        /// <summary>
        /// Formats the device memory through FormatDevice. Only Successful maps to OK and every
        /// other plug-in result is reported as Error.
        /// </summary>
        private void PrvClientSocketService_OnFormatMemoryDevice(object sender, ClientSocketService.OnFormatMemoryDeviceEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnFormatMemoryDeviceEventArgs>((userID, hasNullAccess) =>
                 {
                     var result = prvPlugIns[e.DeviceID].RunSafe(() =>
                     {
                         try
                         {
                             if (prvPlugIns[e.DeviceID].Device.BeginOperation() == PlugIn.Result.Successful)
                             {
                                 var result1 = prvPlugIns[e.DeviceID].Device.FormatDevice();
                                 switch (result1)
                                 {
                                     case Minolin.DeviceConsole.Service.PlugIn.Result.Successful:
                                         return ClientSocket.Result.OK;
                                     default:
                                         return ClientSocket.Result.Error;
                                 }
                             }
                             else
                             {
                                 return ClientSocket.Result.Busy;
                             }
                         }
                         catch (Exception ex)
                         {
                             Program.Logger.AddLog("OnUpdateDevice", ex, Solmevel.LoggingLevel.Fatal);

                             return ClientSocket.Result.CannotUpdateDevice;
                         }
                         finally
                         {
                             prvPlugIns[e.DeviceID].Device.EndOperation();
                         }
                     });

                     return result;
                 }
           , e, false);
        }

        /// <summary>
        /// Downloads a device's traffic log and stores it in the database. Non-admin users must
        /// have a group-access row for the device. BeginOperation, the registry read and the final
        /// EndOperation each run in their own RunSafe call, so the operation stays open across the
        /// read and the database writes. Every downloaded traffic parameter is inserted under one
        /// new batch.
        /// </summary>
        private void prvClientSocketService_OnDownloadTraffics(object sender, ClientSocketService.OnDownloadTrafficsEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnDownloadTrafficsEventArgs>((userID, hasNullAccess) =>
                 {

                     // result is shared with the first RunSafe lambda and later overwritten by the
                     // read result.
                     ClientSocket.Result result = ClientSocket.Result.Error;

                     if (userID != 1)
                     {
                         // The access check runs before the try, so a denied user never reaches
                         // BeginOperation or the EndOperation in the finally block.
                         Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters.GeneralUserAccessTableAdapter useAdapter =
                                  new ServiceDataSetTableAdapters.GeneralUserAccessTableAdapter();
                         // Every group-access row for the user is loaded and then filtered in
                         // memory by DeviceID.
                         var dr = useAdapter.GetGroupsAccess(false, userID).Where(n => n.DeviceID == e.DeviceID).FirstOrDefault();
                         if (dr == null)
                             return ClientSocket.Result.AccessDenyToDivice;

                     }
                     try
                     {

                         var dr = prvPlugIns[e.DeviceID].RunSafe(() =>
                         {
                             try
                             {
                                 // The Busy answer comes back as dr and returns at once. The outer
                                 // finally still calls EndOperation afterwards.
                                 result = prvPlugIns[e.DeviceID].Device.BeginOperation() == Minolin.DeviceConsole.Service.PlugIn.Result.Successful ?

                                 ClientSocket.Result.OK : ClientSocket.Result.Busy;
                                 return result;


                             }
                             catch (Exception ex)
                             {
                                 Program.Logger.AddLog("OnUpdateDevice", ex, Solmevel.LoggingLevel.Fatal);
                                 return ClientSocket.Result.CannotUpdateDevice;
                             }
                         });
                         if (dr != ClientSocket.Result.OK)
                             return dr;

                         // device keeps this empty instance only when the read fails, and that
                         // path returns before device is used.
                         Device device = new Device();
                         var result1 = prvPlugIns[e.DeviceID].RunSafe(() =>
                      {
                          // Traffic files go to Files\Traffics\{DeviceID} under the service base
                          // directory, and the folder is created on first use.
                          string address = string.Format(@"{0}\{1}", AppDomain.CurrentDomain.BaseDirectory + "Files\\Traffics", e.DeviceID);
                          if (!Directory.Exists(address))
                              Directory.CreateDirectory(address);
                          var result2 = prvPlugIns[e.DeviceID].Device.ReadTrafficRegistry(address);
                          if (result2 == PlugIn.Result.Successful)
                          {
                              // The device info is taken only after a Successful read, so device
                              // carries the parameters and traffics that were just read.
                              device = (Device)prvPlugIns[e.DeviceID].Device.DeviceInfo.Device;
                          }

                          return result2 == Minolin.DeviceConsole.Service.PlugIn.Result.Successful ?
                           ClientSocket.Result.OK :
                           (result2 == Minolin.DeviceConsole.Service.PlugIn.Result.BadIdentification ?
                           ClientSocket.Result.CannotWriteToCard : ClientSocket.Result.Error);
                      });
                         result = result1;
                         if (result != ClientSocket.Result.OK)
                             return result;

                         var tableAdapter = new ServiceDataSetTableAdapters.DeviceTableAdapter();
                         // When the device belongs to a group, each of its parameter values is
                         // pushed to the other devices of that group through
                         // SynchronizeDevicesInSameGroup, with userID passed along.
                         if (device.GroupID != null)
                         {
                             foreach (var item in device.Parameters)
                             {
  

                                     tableAdapter.SynchronizeDevicesInSameGroup(item.PlugInParameterID, item.Value, 
                                         (int)device.GroupID, userID);
                                


                             }
                         }
                         // Traffics are flattened to one row per parameter. A traffic with 3
                         // parameters yields 3 rows that share its TypeID, Time and DeviceID.
                         var queries = device.Traffics.SelectMany(n => n.Parameters
                          .Select(m => new { ID = n.ID, TypeID = n.TypeID, Time = n.Time, DeviceID = n.DeviceID, ParameterID = m.PlugInParameterID, Value = m.Value })).ToList();
                         ServiceDataSetTableAdapters.TrafficBatchTableAdapter trafficBatchAdapter = new ServiceDataSetTableAdapters.TrafficBatchTableAdapter();
                         // One Guid and one batch row of type ByUser tie together every traffic
                         // row inserted by this download.
                         var trafiicID = Guid.NewGuid();
                         trafficBatchAdapter.Insert(trafiicID, (short)TrafficBatchType.ByUser, DateTime.Now);
                         foreach (var item in queries)
                         {
                             // TimeSpan.MinValue marks a traffic without a time, and its day, hour
                             // and minute are sent as null. A Time of 1.08:30:45 is stored as days
                             // 1, hours 8 and minutes 30; the seconds are not passed.
                             if (item.Time != TimeSpan.MinValue)
                                 trafficBatchAdapter.MD_sp_InsertTraffic(item.TypeID, item.Time.Days, item.Time.Hours, item.Time.Minutes, item.DeviceID, null, item.ParameterID, item.Value, trafiicID);
                             else
                                 trafficBatchAdapter.MD_sp_InsertTraffic(item.TypeID, null, null, null, item.DeviceID, null, item.ParameterID, item.Value, trafiicID);

                         }
                         return result;

                     }
                     catch (Exception ex)
                     {
                         // Any failure during the read, the group sync or the inserts is logged as
                         // Fatal and reported as CannotReadTraffics. Rows already inserted before
                         // the failure are not removed here.
                         Program.Logger.AddLog("OnDownloadTraffics", ex, Solmevel.LoggingLevel.Fatal);
                         return ClientSocket.Result.CannotReadTraffics;

                     }
                     finally
                     {
                         // EndOperation runs in its own RunSafe call so that it goes through the
                         // same profile wrapper as BeginOperation did.
                         prvPlugIns[e.DeviceID].RunSafe(() =>
                         {
                             prvPlugIns[e.DeviceID].Device.EndOperation();

                         });
                     }

                 }, e, false);
        }

        /// <summary>
        /// Reads employee infos (customer employee ID and photo) from the device. The
        /// BeginOperation gate sits outside the try, so a non-OK answer returns Busy without the
        /// EndOperation in the finally. Once the gate passes, the retrieve and the final
        /// EndOperation run in separate RunSafe calls.
        /// </summary>
        private void prvClientSocketService_OnRetrieveEmployeeInfos(object sender, ClientSocketService.OnRetrieveEmployeeInfosEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnRetrieveEmployeeInfosEventArgs>((userID, hasNullAccess) =>
                 {

                     if (prvPlugIns[e.DeviceID].RunSafe(
                         () =>
                     prvPlugIns[e.DeviceID].Device.BeginOperation() == Minolin.DeviceConsole.Service.PlugIn.Result.Successful ?
                     ClientSocket.Result.OK :
                     ClientSocket.Result.Busy) != ClientSocket.Result.OK)
                         return ClientSocket.Result.Busy;

                     try
                     {
                         List<PlugIn.Employee> employees = null;
                         var result1 = prvPlugIns[e.DeviceID].RunSafe(() =>
                         {
                             // employees is assigned through the out parameter inside the lambda
                             // and read after RunSafe returns.
                             return prvPlugIns[e.DeviceID].Device.RetrieveEmployeeInfos(out employees);

                         });

                         // If the plug-in leaves employees null, Select throws
                         // ArgumentNullException, which is reported as Error. Only
                         // CustomerEmployeeID and Photo are copied into the reply.
                         e.Employees = employees.Select(n => new ClientSocket.Employee()
                         {
                             CustomerEmployeeID = n.CustomerEmployeeID,
                             Photo = n.Photo
                         }).ToList();
                         return result1 == Minolin.DeviceConsole.Service.PlugIn.Result.Successful ?
                         ClientSocket.Result.OK :
                         (result1 == Minolin.DeviceConsole.Service.PlugIn.Result.BadIdentification ?
                         ClientSocket.Result.CannotWriteToCard : ClientSocket.Result.Error);
                     }
                     catch (Exception ex)
                     {
                         Program.Logger.AddLog("RetrieveEmployeeInfos", ex, Solmevel.LoggingLevel.Fatal);
                         return ClientSocket.Result.Error;


                     }
                     finally
                     {
                         prvPlugIns[e.DeviceID].RunSafe(() =>
                         {
                             prvPlugIns[e.DeviceID].Device.EndOperation();

                         });
                     }

                 }, e, false);
        }

        /// <summary>
        /// Shows e.Message on the device. There is no BeginOperation gate and no try/catch here:
        /// the handler returns OK once DisplayMessage returns, and exceptions are left to RunSafe
        /// and RunWithCheck.
        /// </summary>
        private void prvClientSocketService_OnDisplayMessage(object sender, ClientSocketService.OnDisplayMessageEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnDisplayMessageEventArgs>((userID, hasNullAccess) =>
                 {

                     var result = prvPlugIns[e.DeviceID].RunSafe(() =>
                     {

                         prvPlugIns[e.DeviceID].Device.DisplayMessage(e.Message);
                         return ClientSocket.Result.OK;

                     });

                     return result;
                 }
           , e, false);
        }

        /// <summary>
        /// Imports a chunk of device data from FirmwareDevice\{DocumentID} and, on success,
        /// registers the device in the database. The try/finally opens only after BeginOperation
        /// succeeds, so EndOperation is called only for an operation that actually began.
        /// </summary>
        private void prvClientSocketService_OnOverwriteDevice(object sender, ClientSocketService.OnOverwriteDeviceEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnOverwriteDeviceEventArgs>((userID, hasNullAccess) =>
                 {

                     var result = prvPlugIns[e.DeviceID].RunSafe(() =>
                     {

                         if (prvPlugIns[e.DeviceID].Device.BeginOperation() == PlugIn.Result.Successful)
                         {
                             try
                             {
                             string address = string.Format(@"{0}\{1}", FirmwareDevice, e.DocumentID);

                             var result1 = prvPlugIns[e.DeviceID].Device.Import(e.Size, e.Total, e.Part, address, e.Data);
                             if (result1 == Minolin.DeviceConsole.Service.PlugIn.Result.Successful)
                             {

                                 var dtAdapter = new ServiceDataSetTableAdapters.DeviceTableAdapter();
                                 var deviceParameterAdapter = new ServiceDataSetTableAdapters.DeviceParameterTableAdapter();
                                 // The device type ID is resolved from the profile's PlugInKey. An
                                 // Item2 of 0 leads to parameter inserts keyed by Item1, and any
                                 // other Item2 value is reported as DeviceExists.
                                 var tuple = dtAdapter.AddDevice(
                                         e.DeviceSerial,
                                         Convert.ToInt32(new ServiceDataSetTableAdapters.TypeTableAdapter().GetTypeID(prvPlugIns[e.DeviceID].PlugInKey).Value),
                                         e.Name,
                                         e.GroupID,
                                         e.RealTimeTraffic,
                                         e.DeviceCustomID);
                                 if (tuple.Item2 == 0)
                                 {

                                     foreach (var item in e.Parameters)
                                     {
                                         // Parameters with a null Value are skipped rather than
                                         // stored as null rows.
                                         if (item.Value == null)
                                             continue;
                                         deviceParameterAdapter.Insert(tuple.Item1, item.PlugInParameterID, item.Value);
                                     }
                                     return ClientSocket.Result.OK;
                                 }
                                 else
                                 {
                                     return ClientSocket.Result.DeviceExists;

                                 }

                             }

                             // Only non-successful import results reach this switch.
                             // InvalidParameter becomes CannotOverwriteDevice and every other
                             // value becomes Error.
                             switch (result1)
                             {

                                 case PlugIn.Result.Successful:
                                     return ClientSocket.Result.OK;
                                 case PlugIn.Result.InvalidParameter:
                                     return ClientSocket.Result.CannotOverwriteDevice;
                                 default:
                                     return ClientSocket.Result.Error;
                             }
                             }
                             finally
                             {
                                 prvPlugIns[e.DeviceID].Device.EndOperation();
                             }
                         }
                         else
                         {
                             return ClientSocket.Result.Busy;
                         }
                     });

                     return result;
                 }
           , e, false);
        }

        /// <summary>
        /// OverwriteDevice.
        /// </summary>
        /// <param name="userID">The user identifier.</param>
        /// <param name="hasNullAccess">The has null access.</param>
        /// <param name="e">The <see cref="Minolin.DeviceConsole.ClientSocket.ClientSocketService.OnOverwriteDeviceEventArgs"/> instance containing the event data.</param>
        /// <returns>Minolin.DeviceConsole.ClientSocket.Result.</returns>
        private ClientSocket.Result OnOverwriteDevice(int userID, bool hasNullAccess, ClientSocketService.OnOverwriteDeviceEventArgs e)
        {
            var deviceProfile = prvPlugIns[e.DeviceID];
            var callback = new Func<ClientSocket.Result>(() =>
            {
                // e.MethodID.Value throws InvalidOperationException when MethodID is null. This
                // happens before any try, so the exception leaves the method.
                var percent = Progressing.Progress.NewWork(userID, e.MethodID.Value, e.DeviceID, true);
                // One open connection is shared by this adapter and by the identification, admin
                // and device-employee adapters assigned below. The using block disposes the table
                // adapter after the finally block has closed it.
                using (var dt = new DeviceEmployeeExtraTableAdapter())
                {                             
                    var conn = dt.Connection;
                   
                    try
                    {
                        conn.Open();
                    }
                    catch (Exception ex)
                    {
                        // A failed open returns ConnectionFailed before the try, so the progress
                        // result in the finally block is not written on this path.
                        Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
                        return ClientSocket.Result.ConnectionFailed;
                    }
                    try
                    {                 

                        PlugIn.Result result;
                        // prvPlugInAttributes maps a plug-in key to its category attributes. Each
                        // attribute supplies an ID and the identification types it accepts.
                        var catAttrs = prvPlugInAttributes[deviceProfile.PlugInKey];
                        var identificationAdapter = new IdentificationInfoTableAdapter();
                        var deviceAdminAdapter = new DeviceAdminTableAdapter();
                        var deviceEmployeeAdapter = new DeviceEmployeeTableAdapter();
                        identificationAdapter.Connection = conn;
                        deviceAdminAdapter.Connection= conn;
                        deviceEmployeeAdapter.Connection = conn;
                        // A true answer from CheckUserDeviceAccess stops the run with DeviceAccess
                        // before anything is deleted or sent.
                        if (CheckUserDeviceAccess(userID, hasNullAccess, e.DeviceID) == true)
                        {
                            return ClientSocket.Result.DeviceAccess;
                        }

                        List<Tuple<PlugIn.Employee, int>> emps = new List<Tuple<PlugIn.Employee, int>>();
                        foreach (var catAtrr in catAttrs)
                        {
                            foreach (PlugIn.DeviceIdentificationType idType in catAtrr.IdentificationTypes)
                            {
                                // Employees are queried once per category and identification type
                                // pair, so the same employee can be collected several times.
                                var temps = dt.GetCurrentDeviceEmployees(e.DeviceID, catAtrr.ID, (byte)idType);

                                foreach (var temp in temps)
                                {
                                    var emp = new PlugIn.Employee
                                    {                                  
                                        EmployeeCode = temp.Code,
                                        FullName = temp.IsFullNameNull() ? null : temp.FullName,
                                        IsAdmin = deviceAdminAdapter.IsDeviceAdmin(e.DeviceID, temp.ID).Value,
                                        ImageData = temp.IsPictureNull() ? null : temp.Picture as byte[],
                                        IdentificationType = (IdentificationMode)temp.IdentificationType,
                                        IdentificationInfos = new List<PlugIn.IdentificationInfo>()

                                    };
                                    emps.Add(new Tuple<PlugIn.Employee, int>(emp, temp.ID));
                                }
                            }
                        }
                        // Only the first tuple for each EmployeeCode is kept, in the order
                        // collected. Code 5, found under both fingerprint and card, ends up as a
                        // single entry whose IdentificationInfos are filled later.
                        emps = emps.GroupBy(n => n.Item1.EmployeeCode).Select(n => n.First()).ToList();

                        bool hasAllSetted = true;

                        // The PlugIn.Result value is cast to ClientSocket.Result by its number, so
                        // this check and the one after the delete rely on both enums giving
                        // Success the same numeric value.
                        var operationResult = (ClientSocket.Result)deviceProfile.Device.BeginOperation();
                        if (operationResult != ClientSocket.Result.Success)
                        {
                            return operationResult;
                        }
                        // A null code is passed to the device's DeleteEmployee. Only when that
                        // returns Success are the DeviceEmployee rows for this device deleted in
                        // the database.
                        operationResult = (ClientSocket.Result)deviceProfile.Device.DeleteEmployee((long?)null);
                        if (operationResult != ClientSocket.Result.Success)
                        {
                            return operationResult;
                        }
                        deviceEmployeeAdapter.DeleteDeviceEmployees(e.DeviceID);
                        // Adds n to the shared counter and returns false once CancelTask is true,
                        // which tells callers to stop.
                        Func<int, bool> progress = new Func<int, bool>((n) =>
                        {
                            percent.AtomicAddConter(n);
                            if (percent.CancelTask.HasValue && percent.CancelTask.Value)
                            {
                                return false;
                            }
                            return true;
                        });

                        // Splits list n into chunks of 100 and calls s once per chunk, returning
                        // the first chunk result other than Success. With 250 items, loop = 2 + 1
                        // = 3 and last_batch = 50, giving chunks of 100, 100 and 50. With 200
                        // items there are two chunks of 100, and with 0 items s is never called
                        // and Success is returned.
                        Func<System.Collections.IList, Func<System.Collections.IList, PlugIn.Result>, PlugIn.Result> batchInsert = new Func<System.Collections.IList, Func<System.Collections.IList, PlugIn.Result>, PlugIn.Result>((n, s) =>
                        {
                            int loop = n.Count / 100;
                            int last_batch = n.Count % 100;
                            int len = 0;
                            if (last_batch != 0)
                            {
                                loop++;

                            }
                            for (int i = 0; i < loop; i++)
                            {
                                if (last_batch != 0 && i == loop - 1)
                                {
                                    len = last_batch;
                                }
                                else
                                {
                                    len = 100;
                                }
                                var lst = new List<object>();
                                var start_point = i * 100;
                                for (int j = 0; j < len; j++)
                                {
                                    lst.Add(n[start_point + j]);
                                }
                                var ret = (s?.Invoke(lst));
                                if (ret != PlugIn.Result.Success)
                                {
                                    return ret.Value;
                                }
                                // Cancellation is checked after each chunk and leaves the loop
                                // with Success, so a cancelled run is not reported as a chunk
                                // failure.
                                if (percent.CancelTask == true)
                                {
                                    break;
                                }
                            }
                            return PlugIn.Result.Success;
                        });

                        // The progress maximum is the de-duplicated employee count, and the
                        // counter restarts at 0 for this run.
                        percent.MaxCount = emps.Count;
                        percent.Counter = 0;


                        // For each chunk, identification data is loaded per category and kept only
                        // for the types that category allows, and the identification mode is
                        // recomputed from the types found. Only employees with at least one
                        // identification are sent. Progress moves by the chunk size only when
                        // SetEmployee returns Success.
                        result = batchInsert(emps, (k) =>
                        {
                            var itms = k.Cast<Tuple<PlugIn.Employee, int>>().ToList();
                            List<PlugIn.Employee> empss = new List<PlugIn.Employee>();
                            foreach (var item in itms)
                            {
                                foreach (var catAtrr in catAttrs)
                                {
                                    var temp = identificationAdapter.GetEmployeeIdentificationByPass(item.Item2, catAtrr.ID).Select(n => new PlugIn.IdentificationInfo { IdentificationData = n.Data as byte[], IdentificationType = (PlugIn.DeviceIdentificationType)n.IdentificationInfoTypeID }).Where(s => catAtrr.IdentificationTypes.Any(t => t == s.IdentificationType)).ToList();
                                    item.Item1.IdentificationInfos.AddRange(temp);
                                }
                                item.Item1.IdentificationType = GetIdentificationMode(item.Item1.IdentificationType, item.Item1.IdentificationInfos.Select(n => n.IdentificationType).ToArray());
                                if (item.Item1.IdentificationInfos.Count > 0)
                                {
                                    empss.Add(item.Item1);
                                }
                                // The DeviceEmployee row is inserted for every chunk member,
                                // including members with no identification data, and before the
                                // device has accepted the chunk.
                                deviceEmployeeAdapter.Insert(e.DeviceID, item.Item2, false);
                            }

                            // Each chunk's result is also written to the outer result, which is
                            // the value the audit log records.
                            result = deviceProfile.Device.SetEmployee(true, empss);
                            if (result == PlugIn.Result.Success)
                            {
                                progress(itms.Count);
                            }
                            return result;
                        });
                        if (result != PlugIn.Result.Success)
                        {
                            if (result == PlugIn.Result.NotOperated)
                            {
                                // NotOperated switches to sending employees one at a time. An
                                // employee with an empty IdentificationInfos list only advances
                                // progress and is never sent to the device.
                                int index = 0;
                                foreach (var item in emps)
                                {

                                    if (index >= 100)
                                    {
                                        foreach (var catAtrr in catAttrs)
                                        {
                                            var temp = identificationAdapter.GetEmployeeIdentificationByPass(item.Item2, catAtrr.ID).Select(n => new PlugIn.IdentificationInfo { IdentificationData = n.Data as byte[], IdentificationType = (PlugIn.DeviceIdentificationType)n.IdentificationInfoTypeID }).Where(s => catAtrr.IdentificationTypes.Any(t => t == s.IdentificationType)).ToList();
                                            item.Item1.IdentificationInfos.AddRange(temp);


                                        }
                                        item.Item1.IdentificationType = GetIdentificationMode(item.Item1.IdentificationType, item.Item1.IdentificationInfos.Select(n => n.IdentificationType).ToArray());

                                        index = 0;
                                    }
                                    index++;

                                   
                                    if (item.Item1.IdentificationInfos.Count > 0)
                                    {
                                        // On Success the DeviceEmployee row is inserted and
                                        // progress advances, and a cancel request stops the loop.
                                        // Any other result marks the run as incomplete and stops
                                        // at that employee.
                                        if (deviceProfile.Device.SetEmployee(true, item.Item1) == PlugIn.Result.Success)
                                        {
                                            deviceEmployeeAdapter.Insert(e.DeviceID, item.Item2, false);
                                            if (!progress(1))
                                            {
                                                break;
                                            }
                                          
                                        }
                                        else
                                        {
                                            hasAllSetted = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (!progress(1))
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Any batch failure other than NotOperated is not retried and
                                // makes the reply SetEmployeeFailed.
                                hasAllSetted = false;
                            }
                        }
                        
                        // A cancel request that this run has honoured is cleared here.
                        if (percent.CancelTask == true)
                        {
                            percent.CancelTask = false;
                        }
                        // EndOperation is reached only by runs that got past both the
                        // BeginOperation and DeleteEmployee checks.
                        deviceProfile.Device.EndOperation();
                        // The audit entry records the device name and the last plug-in result,
                        // together with the socket operation context.
                        AddLog(userID, DbOperation.Entity.Device, DbOperation.Action.OverwriteDevice, prvClientSocketService.OperationContext, null, string.Format("Device Name={0} Result:{1}",deviceProfile.DeviceName, result));
                        if(hasAllSetted)
                        {
                            return ClientSocket.Result.Success;
                        }
                        return ClientSocket.Result.SetEmployeeFailed;

                    }
                    catch (Exception ex)
                    {
                        // Exceptions are logged at Normal level and reported as Unknown.
                        Program.Logger.AddLog("OnOverwriteDevice", ex, LoggingLevel.Normal);
                        return ClientSocket.Result.Unknown;
                    }
                    finally
                    {
                        // The progress result is written for this user, method and device, and the
                        // shared connection is closed. This runs after every exit from the try,
                        // including the early returns.
                        Progressing.Progress.SetResult(userID, e.MethodID.Value, e.DeviceID, ClientSocket.Result.Success);
                        conn.Close();
                    }
                }
               
            });
            // The callback is built and run at once, so the method is synchronous and returns its
            // result directly.
            return callback();
        }

        /// <summary>
        /// Pushes the request's parameter values to the other devices of the group, then asks the
        /// plug-in to apply its settings through Update. The group sync runs before BeginOperation,
        /// so database rows change even when the device then answers Busy.
        /// </summary>
        private void prvClientSocketService_OnUpdateDevice(object sender, ClientSocketService.OnUpdateDeviceEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnUpdateDeviceEventArgs>((userID, hasNullAccess) =>
                 {

                     var result = prvPlugIns[e.DeviceID].RunSafe(() =>
                     {
                         var dtAdapter = new ServiceDataSetTableAdapters.DeviceTableAdapter();

                         foreach (var item in e.Parameters)
                         {
                             // Null parameter values are skipped, and without a GroupID nothing is
                             // synchronized.
                             if (item.Value == null)
                                 continue;
                             if (e.GroupID != null)
                             {
                                 if (e.DeviceCustomID != null)
                                     dtAdapter.SynchronizeDevicesInSameGroup(item.PlugInParameterID, item.Value, (int)e.GroupID, userID);
                                 else
                                     dtAdapter.SynchronizeDevicesInSameGroup(item.PlugInParameterID, item.Value, (int)e.GroupID, userID);
                             }
                         }
                         if (prvPlugIns[e.DeviceID].Device.BeginOperation() == PlugIn.Result.Successful)
                         {



                             try
                             {
                             // Successful returns OK at once. The switch below maps
                             // InvalidParameter, BadIdentification, NeedToFormat and Timeout to
                             // their client codes, and every other value to CannotUpdateDevice.
                             var result1 = prvPlugIns[e.DeviceID].Device.Update();
                             if (result1 == Minolin.DeviceConsole.Service.PlugIn.Result.Successful)
                             {
                                 return ClientSocket.Result.OK;
                             }

                             switch (result1)
                             {

                                 case Minolin.DeviceConsole.Service.PlugIn.Result.Successful:
                                     return ClientSocket.Result.OK;
                                 case PlugIn.Result.InvalidParameter:
                                     return ClientSocket.Result.InvalidDeviceParameters;
                                 case PlugIn.Result.BadIdentification:
                                     return ClientSocket.Result.CannotWriteToCard;
                                 case PlugIn.Result.NeedToFormat:
                                     return ClientSocket.Result.NeedToFormat;
                                 case PlugIn.Result.Timeout:
                                     return ClientSocket.Result.Timeout;
                                 default:
                                     return ClientSocket.Result.CannotUpdateDevice;
                             }
                             }
                             finally
                             {
                                 prvPlugIns[e.DeviceID].Device.EndOperation();
                             }
                         }
                         else
                         {
                             return ClientSocket.Result.Busy;
                         }

                     });

                     return result;
                 }
           , e, false);
        }

        /// <summary>
        /// Reads the plug-in's CurrentEmployee without a BeginOperation gate. result is set to
        /// Successful before the mapping, so a read that does not throw always gives OK. A null
        /// CurrentEmployee throws on emp.Photo and is reported as CannotReadFromCard with a null
        /// employee.
        /// </summary>
        private void prvClientSocketService_OnGetDeviceCurrentEmployee(object sender, ClientSocketService.OnGetDeviceCurrentEmployeeEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnGetDeviceCurrentEmployeeEventArgs>((userID, hasNullAccess) =>
            {
                PlugIn.Result result;

                var dr = prvPlugIns[e.DeviceID].RunSafe(() =>
                {

                    try
                    {
                        var emp = prvPlugIns[e.DeviceID].Device.CurrentEmployee;
                        result = Minolin.DeviceConsole.Service.PlugIn.Result.Successful;
                        var employee = new ClientSocket.Employee()
                        {
                            Photo = emp.Photo,
                            CustomerEmployeeID = emp.CustomerEmployeeID,
                            Permission = emp.Permission,
                            EndValidation = emp.EndValidation,
                            StartValidation = emp.StartValidation
                        };
                        return new object[] { result == PlugIn.Result.Successful ?
                               ClientSocket.Result.OK :
                               (result == PlugIn.Result.BadIdentification ?
                               ClientSocket.Result.CannotReadFromCard : ClientSocket.Result.Error), employee };


                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("OnUpdateDevice", ex, Solmevel.LoggingLevel.Fatal);
                        return new object[] { ClientSocket.Result.CannotReadFromCard, null };
                    }
                });

                e.Employee = (ClientSocket.Employee)dr[1];
                return (ClientSocket.Result)dr[0];
            }
            , e, false);
        }

        /// <summary>
        /// Copies the plug-in's ExtraSettings dictionary into ExtraSetting objects, using each key
        /// as Name and converting Type through SettingConverter. A null dictionary or a conversion
        /// failure throws, and the reply is CannotReadDeviceSettings with null settings.
        /// </summary>
        private void prvClientSocketService_OnGetDeviceExtraSetting(object sender, ClientSocketService.OnGetDeviceExtraSettingEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnGetDeviceExtraSettingEventArgs>((userID, hasNullAccess) =>
            {


                var dr = prvPlugIns[e.DeviceID].RunSafe(() =>
                {

                    try
                    {
                        var dic = prvPlugIns[e.DeviceID].Device.ExtraSettings;
                        var settings = new List<ExtraSetting>();
                        foreach (var item in dic.Keys)
                            settings.Add(new ExtraSetting()
                            {
                                Name = item,
                                DefaultValue = dic[item].DefaultValue,
                                Description = dic[item].Description,
                                ID = dic[item].ID,
                                MaxValue = dic[item].MaxValue,
                                MinValue = dic[item].MinValue,
                                Type = SettingConverter(dic[item].Type)
                            });
                        return new object[] { ClientSocket.Result.OK, settings };


                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("OnUpdateDevice", ex, Solmevel.LoggingLevel.Fatal);
                        return new object[] { ClientSocket.Result.CannotReadDeviceSettings, null };
                    }
                });

                e.ExtraSettings = (List<ExtraSetting>)dr[1];
                return (ClientSocket.Result)dr[0];
            }
            , e, false);
        }

        /// <summary>
        /// Copies the plug-in's system information dictionary into Name/Value pairs. A null
        /// dictionary is not an error: it returns OK with a null list, so callers must handle
        /// e.SystemInformations being null.
        /// </summary>
        private void prvClientSocketService_OnGetDeviceInfo(object sender, ClientSocketService.OnGetDeviceInfoEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnGetDeviceInfoEventArgs>((userID, hasNullAccess) =>
                 {


                     var dr = prvPlugIns[e.DeviceID].RunSafe(() =>
                     {

                         try
                         {
                             var dic = prvPlugIns[e.DeviceID].Device.SystenlInformation;
                             if (dic == null)
                             {
                                 return new object[] { ClientSocket.Result.OK, null };

                             }
                             List<SystemInformation> settings = new List<SystemInformation>();
                             foreach (var item in dic.Keys)
                             {
                                 settings.Add(new SystemInformation()
                                 {
                                     Name = item,
                                     Value = dic[item]
                                 });
                             }
                             return new object[] { ClientSocket.Result.OK, settings };


                         }
                         catch (Exception ex)
                         {
                             Program.Logger.AddLog("OnGetDeviceInfo", ex, Solmevel.LoggingLevel.Fatal);
                             return new object[] { ClientSocket.Result.CannotReadDeviceSettings, null };
                         }
                     });

                     e.SystemInformations = (List<SystemInformation>)dr[1];
                     return (ClientSocket.Result)dr[0];
                 }
                  , e, false);
        }

        /// <summary>
        /// Runs the device's extra command e.CommandID once BeginOperation succeeds. Successful
        /// maps to OK, Unsuported to Unsuported and DecryptLicense to CannotDecryptLicense. Every
        /// other result is reported as Busy, and exceptions as CannotExecuteDeviceSettings.
        /// </summary>
        private void prvClientSocketService_OnExecuteDeviceExtraCommands(object sender, ClientSocketService.OnExecuteDeviceExtraCommandsEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnExecuteDeviceExtraCommandsEventArgs>((userID, hasNullAccess) =>
                 {

                     var dr = prvPlugIns[e.DeviceID].RunSafe(() =>
                     {

                         try
                         {
                             if (prvPlugIns[e.DeviceID].Device.BeginOperation() == PlugIn.Result.Successful)
                             {
                                 var result = prvPlugIns[e.DeviceID].Device.ExecuteExtraCommands(e.CommandID);
                                 return result == Minolin.DeviceConsole.Service.PlugIn.Result.Successful ? ClientSocket.Result.OK
                                     : (result == Minolin.DeviceConsole.Service.PlugIn.Result.Unsuported ? ClientSocket.Result.Unsuported :
                                     (result == Minolin.DeviceConsole.Service.PlugIn.Result.DecryptLicense ? ClientSocket.Result.CannotDecryptLicense
                                     : ClientSocket.Result.Busy));


                             }
                             else
                             {
                                 return ClientSocket.Result.Busy;
                             }
                         }
                         catch (Exception ex)
                         {
                             Program.Logger.AddLog("OnExecuteDeviceExtraCommands", ex, Solmevel.LoggingLevel.Fatal);
                             return ClientSocket.Result.CannotExecuteDeviceSettings;
                         }
                         finally
                         {
                             prvPlugIns[e.DeviceID].Device.EndOperation();
                         }
                     });

                     return (ClientSocket.Result)dr;
                 }
           , e, false);
        }

        /// <summary>
        /// Clears the device's logs once BeginOperation succeeds. A non-Successful ClearLogs result
        /// is reported as Busy, and exceptions as CannotExecuteDeviceSettings.
        /// </summary>
        private void prvClientSocketService_OnClearLogs(object sender, ClientSocketService.OnClearLogsEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnClearLogsEventArgs>((userID, hasNullAccess) =>
                 {
                     var dr = prvPlugIns[e.DeviceID].RunSafe(() =>
                     {

                         try
                         {
                             if (prvPlugIns[e.DeviceID].Device.BeginOperation() == PlugIn.Result.Successful)
                             {
                                 var result = prvPlugIns[e.DeviceID].Device.ClearLogs();
                                 return result == Minolin.DeviceConsole.Service.PlugIn.Result.Successful ? ClientSocket.Result.OK
                                     : ClientSocket.Result.Busy;


                             }
                             else
                             {
                                 return ClientSocket.Result.Busy;
                             }
                         }
                         catch (Exception ex)
                         {
                             Program.Logger.AddLog("OnClearLogs", ex, Solmevel.LoggingLevel.Fatal);
                             return ClientSocket.Result.CannotExecuteDeviceSettings;
                         }
                         finally
                         {
                             prvPlugIns[e.DeviceID].Device.EndOperation();
                         }
                     });

                     return (ClientSocket.Result)dr;
                 }
           , e, false);
        }

        /// <summary>
        /// Pages the devices of one group or union, returning only ID, name and custom ID. A
        /// negative GroupID names a union by its absolute value, scoped to the user; a positive one
        /// names a group directly. Users without read rights on the union or group are switched to
        /// the access-filtered count and page queries. The page size and past-the-end rules are the
        /// same as in OnGetDevices.
        /// </summary>
        private void prvClientSocketService_OnGetDeviceByCategory(object sender, ClientSocketService.OnGetDeviceByCategotyEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnGetDeviceByCategotyEventArgs>((userID, hasNullAccess) =>
            {

                var deviceAdapter = new DeviceTableAdapter();
                var generalUserAccessAdapter = new ServiceDataSetTableAdapters.GeneralUserAccessTableAdapter();
                int count = e.GroupID < 0 ?
                    Convert.ToInt32(deviceAdapter.GetGroupCountForUnion(e.GroupID * -1, userID)) : Convert.ToInt32(deviceAdapter.GetCountByGroupID(e.GroupID));
                bool isByAccess = false;
                // With GroupID -4 and no readable groups for union 4, the count is replaced by the
                // number of devices in union 4 that the user can reach through access rules.
                if (e.GroupID < 0 && Convert.ToInt32(new ServiceDataSetTableAdapters.GroupTableAdapter().GetCountReadbleGroupFor(e.GroupID * -1, userID)) == 0)
                {
                    isByAccess = true;
                    count = Convert.ToInt32(generalUserAccessAdapter.GetCountDevicesByAccess(e.GroupID * -1, userID));
                }
                else if (e.GroupID > 0 && Convert.ToInt32(new ServiceDataSetTableAdapters.GroupTableAdapter().GetCountGroupForUser(e.GroupID, userID)) != 1 && userID != 1)
                {
                    isByAccess = true;
                    count = Convert.ToInt32(generalUserAccessAdapter.GetDevicesCount(e.GroupID, userID));
                }


                var perPages = int.Parse((new SettingsTableAdapter().GetSetting("DeviceSearchResultOutPut").First().Value));
                var totalPages = count / perPages + (count % perPages > 0 ? 1 : 0);

                e.TotalDevices = count;
                // A page past the end, including any page when count is 0, returns an empty list
                // with IsLastPage set and OK.
                if (e.Page > totalPages)
                {
                    e.Devices = new List<ClientSocket.Device>();
                    e.IsLastPage = true;
                    return ClientSocket.Result.OK;
                }
                var start = (e.Page - 1) * perPages;
                var end = e.Page * perPages;

                var query = e.GroupID < 0 ? deviceAdapter.GetDeviceByUnionTypeOrderByName(e.GroupID * -1, userID, start, end) :
                    deviceAdapter.GetDataByGroupIDAndOrderByName(e.GroupID, start, end);
                if (isByAccess)
                {
                    // The access-filtered rows use DeviceID, DeviceName and DeviceDeviceCustomID
                    // column names, so this mapping differs from the one below.
                    var query1 = e.GroupID < 0 ? generalUserAccessAdapter.GetDeviceByUnionTypeAccess(e.GroupID * -1, userID, start, end) :
                        deviceAdapter.UsingDeviceByGroupAccessAndPages(e.GroupID, userID, start, end);
                    e.Devices = query1.Select(n => new ClientSocket.Device()
                    {
                        ID = n.DeviceID,
                        Name = n.DeviceName,
                        DeviceCustomID = n.DeviceDeviceCustomID
                    }).ToList();
                    e.IsLastPage = perPages * e.Page >= e.TotalDevices;
                    return ClientSocket.Result.OK;


                }
                e.Devices = query.Select(n => new ClientSocket.Device()
                {
                    ID = n.ID,
                    Name = n.Name,
                    DeviceCustomID = n.DeviceCustomID
                }).ToList();

                e.IsLastPage = perPages * e.Page >= e.TotalDevices;
                return ClientSocket.Result.OK;
            }
            , e, false);
        }

        /// <summary>
        /// Stores an uploaded firmware file in chunks at FirmwareDevice\{userID}. Each user has one
        /// entry in prvStreamFirmwareDevices that tracks the open stream, the last part and the
        /// last send time. Parts after the first must arrive as LastPart + 1. On any exception the
        /// user's stream is closed, the entry removed, the file deleted and Busy returned.
        /// </summary>
        private void prvClientSocketService_OnUploadFirmware(object sender, ClientSocketService.OnUploadFirmwareEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnUploadFirmwareEventArgs>((userID, hasNullAccess) =>
            {

                bool errorOccur = false;
                try
                {
                    // The folder is created on first use, and BUILTIN\Administrators gets Modify
                    // and Synchronize rights, inherited by the files and subfolders created inside
                    // it.
                    if (!Directory.Exists(FirmwareDevice))
                    {
                        var dirInfo = Directory.CreateDirectory(FirmwareDevice);
                        DirectorySecurity dirSecurity = dirInfo.GetAccessControl();
                        var sec = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                        dirSecurity.AddAccessRule(new FileSystemAccessRule(sec, FileSystemRights.Modify | FileSystemRights.Synchronize,
                            InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.None,
                            AccessControlType.Allow));
                        dirInfo.SetAccessControl(dirSecurity);
                    }
                    // The dictionary and the StreamFirmwareTimeout timer are created lazily,
                    // together, on the first upload.
                    if (prvStreamFirmwareDevices == null)
                    {
                        prvStreamFirmwareDevices = new Dictionary<int, Firmware>();
                        prvStreamFirmwareTimeout = new Timer(StreamFirmwareTimeout);
                    }
                    if (prvStreamFirmwareDevices.ContainsKey(userID))
                    {
                        var firmware = prvStreamFirmwareDevices[userID];
                        // With LastPart 2, part 3 is accepted. Part 5, or a repeated part 2,
                        // returns InvalidFirmWarePart and leaves the stream as it was.
                        if (firmware.LastPart + 1 == e.part)
                        {
                            firmware.LastSend = DateTime.Now.Ticks;
                            firmware.LastPart = e.part;



                            if (e.part + 1 == e.TotalPart)
                            {
                                // The last part writes only the bytes that remain, which assumes
                                // every earlier part had this buffer's length. With SizeFile 2500,
                                // a 1024-byte buffer and TotalPart 3, part 2 writes 2500 − 2048 =
                                // 452 bytes. A result larger than the buffer makes Write throw,
                                // which runs the error cleanup.
                                int lenghtFinish = e.SizeFile - (e.part * e.file.Length);
                                firmware.StreamFirmware.Write(e.file, 0, lenghtFinish);
                                firmware.StreamFirmware.Flush();
                            }
                            else
                            {
                                firmware.StreamFirmware.Write(e.file, 0, e.file.Length);
                                firmware.StreamFirmware.Flush();
                            }
                            // After the last part the send time is cleared and the stream is
                            // closed and disposed. The entry stays in the dictionary.
                            if (e.part + 1 == e.TotalPart)
                            {
                                firmware.LastSend = null;
                                firmware.StreamFirmware.Close();
                                firmware.StreamFirmware.Dispose();
                            }

                        }
                        else
                        {
                            return ClientSocket.Result.InvalidFirmWarePart;

                        }
                    }
                    else
                    {
                        // This branch starts a user's upload. It does not check e.part, and the
                        // file is opened read/write while other readers stay allowed.
                        var address = string.Format("{0}\\{1}", FirmwareDevice, userID);
                        var firmware = new Firmware(new FileStream(address, FileMode.OpenOrCreate,
                           FileAccess.ReadWrite, FileShare.Read), address);

                        prvStreamFirmwareDevices.Add(userID, firmware);
                        if (e.part + 1 == e.TotalPart)
                        {
                            int lenghtFinish = e.SizeFile - (e.part * e.file.Length);
                            firmware.StreamFirmware.Write(e.file, 0, lenghtFinish);
                            firmware.StreamFirmware.Flush();
                        }
                        else
                        {
                            firmware.StreamFirmware.Write(e.file, 0, e.file.Length);
                            firmware.LastSend = DateTime.Now.Ticks;
                        }
                        firmware.StreamFirmware.Flush();
                        // The timeout timer is armed to fire once, 5000 ms from now, with no
                        // repeat period.
                        prvStreamFirmwareTimeout.Change(5000, Timeout.Infinite);
                        if (e.part + 1 == e.TotalPart)
                        {
                            firmware.LastSend = null;
                            firmware.StreamFirmware.Close();
                            firmware.StreamFirmware.Dispose();
                        }
                    }
                    return ClientSocket.Result.OK;

                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("UploadFirmware", ex, Solmevel.LoggingLevel.Fatal);
                    errorOccur = true;
                    // Exceptions are reported to the client as Busy, and the finally block below
                    // discards the partial upload.
                    return ClientSocket.Result.Busy;

                }
                finally
                {
                    // The cleanup runs only after an exception and removes the user's stream,
                    // entry and partial file, so the next part for that user starts a new upload.
                    if (errorOccur)
                        if (prvStreamFirmwareDevices.ContainsKey(userID))
                        {
                            var firmware = prvStreamFirmwareDevices[userID];
                            firmware.StreamFirmware.Close();
                            firmware.StreamFirmware.Dispose();
                            prvStreamFirmwareDevices.Remove(userID);
                            File.Delete(firmware.Address);
                        }
                }

            }, e, false);
        }
    }
}
