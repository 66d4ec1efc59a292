/*
 * Handles a client's request to add a device. It checks the licence limits and the caller's group
 * access, then loads the device type's plug-in and has it validate the submitted parameters. It
 * then inserts the device row and its parameters in one transaction. If the device is enabled, it
 * builds a second, live plug-in instance, wires its events, registers it in prvPlugInInstances and
 * prvPlugIns, and connects it. Each check answers with a Result code instead of throwing to the
 * caller.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Linq;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.Windows.Forms;
using Solmevel.PlugInManagement;
using static Solmevel.ProgramHelper;
using Solmevel.ServiceModel;
using Solmevel.ServiceProcess;
using Solmevel.Threading;
using Minolin.DeviceConsole.ClientSocket;
using Logger = Solmevel.Logger;
using Minolin.Activation.Helper;

using Minolin.Installer;
using Minolin.DeviceConsole.ServerTimeMonitoring.Entity;

using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.Framework;

using Solmevel;

using System.ServiceProcess;
using Action = Minolin.DeviceConsole.DbOperation.Action;
using System.ComponentModel.Design;

using Result = Minolin.DeviceConsole.ClientSocket.Result;
using Entity = Minolin.DeviceConsole.DbOperation.Entity;
namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        /// <summary>
        /// Runs when the client socket service raises an add-device request; e.Device carries the
        /// new device and gets its database ID once the insert succeeds.
        /// </summary>
        private void prvClientSocketService_OnAddDevice(object sender, ClientSocketService.OnAddDeviceEventArgs e)
        {
            // The delegate gets the caller's userID and hasNullAccess flag from RunWithCheck and
            // returns a Result; each early return ends the add with that code.
            RunWithCheck(delegate (int userID, bool hasNullAccess)
            {
                // Adapters are created per call; deviceParameterTableAdapter is later switched
                // onto deviceTableAdapter's connection and transaction.
                var deviceTableAdapter = new Service.ServiceDataSetTableAdapters.DeviceTableAdapter();
                var deviceParameterTableAdapter = new Service.ServiceDataSetTableAdapters.DeviceParameterTableAdapter();
                var plugInParameterTableAdapter = new Service.ServiceDataSetTableAdapters.PlugInParameterTableAdapter();
                var deviceTypeTableAdapter = new Service.ServiceDataSetTableAdapters.DeviceTypeTableAdapter();
                var groupAccessTableAdapter = new Service.ServiceDataSetTableAdapters.GroupAccessTableAdapter();
                string plugInKey;
                ServiceDataSet.PlugInParameterDataTable plugInParameters;

                // Without a serial the device count is capped: with 5 devices already stored, 5 >=
                // 5 refuses the sixth.
                if (!prvHasSerial && deviceTableAdapter.GetDeviceCount() >= 5)
                    return Result.DontSupportMultiDevices;

                // Security Check!
                try
                {
                    //admin user
                    if (userID != 1)
                    {
                        // A non-admin caller without access to ungrouped devices cannot add a
                        // device that has no group.
                        if (!hasNullAccess && e.Device.GroupID == null)
                            return Result.DeviceAccessDenied;

                        // A result of 0 from the access query means the user has no access to that
                        // group.
                        if (e.Device.GroupID != null && groupAccessTableAdapter.CheckUserHasAccessGroup(userID, e.Device.GroupID.Value) == 0)
                            return Result.DeviceAccessDenied;
                    }
                }
                catch (Exception ex)
                {
                    // Any database error during the access check becomes UnknownError.
                    Program.Logger.AddLog("OnAddDevice Check User Has Access", ex, LoggingLevel.Severe);
                    return Result.UnknownError;
                }

                //prepare plugin for check parameters
                try
                {
                    // plugInKey and plugInParameters are kept for building the live instance after
                    // the commit.
                    plugInKey = deviceTypeTableAdapter.GetDeviceTypePlugInKey(e.Device.TypeID);
                    plugInParameters = plugInParameterTableAdapter.GetDeviceTypePlugInParameters(e.Device.TypeID);
                    // This instance is used only to validate parameters; it is never registered or
                    // connected.
                    var p = prvPlugInFactory.CreatePlugInInstance(plugInKey);

                    if (prvHasSerial)
                    {
                        // The limitation key comes from the plug-in type; prvLimitation maps each
                        // licensed key to its maximum instance count.
                        var plugInLimitation = GetPluginLimitition(p.GetType());
                        if (!prvLimitation.ContainsKey(plugInLimitation))
                        {
                            // A type with no licensed limit is refused unless it is listed in
                            // NotHasSerialPluginHide.
                            if (!NotHasSerialPluginHide.Any(k => p.GetType().ToString() == k))
                            {
                                Program.Logger.AddLog($"{p.GetType()} not loaded due because serial is Limit.", LoggingLevel.Info);
                                return Result.DontSupportMultiDevices;
                            }
                            else
                            {
                                // Listed types are checked against all registered instances: 6
                                // existing refuses the add, 5 allows it.
                                if (prvPlugInInstances.Count > 5)
                                {
                                    Program.Logger.AddLog($"{p.GetType()} not loaded due because serial is Limit Count.", LoggingLevel.Info);
                                    return Result.DontSupportMultiDevices;
                                }
                            }
                        }
                        else
                        {
                            var limit = prvLimitation[plugInLimitation];
                            //new implement fullcount, because respect inherited
                            var fullcount = prvPlugInInstances.Count(n => p.GetType().IsAssignableFrom(n.Key.GetType()));
                            if (fullcount >= limit)
                            {
                                Program.Logger.AddLog($"{p.GetType()}not loaded due because serial is Limit Count.", LoggingLevel.Info);
                                return Result.DontSupportMultiDevices;
                            }
                        }
                    }

                    bool isInvalidTable = false;
                    try
                    {
                        // Joins submitted values to the type's definitions by PlugInParameterID =
                        // ID to get each key; values with no matching definition are skipped.
                        foreach (var item in e.Device.Parameters.Join(plugInParameters, n => n.PlugInParameterID, n => n.ID, (a, b) => new { Key = b.Key, a.Value }))
                        {
                            Program.Logger.AddLog($"Key:{item.Key}", LoggingLevel.Info);
                            p.SetParameterVaue(item.Key, item.Value);
                        }
                        List<ParameterCheckResult> result = new List<ParameterCheckResult>();
                        // The out argument replaces the empty list with the plug-in's verdict on
                        // the type's full parameter table.
                        p.CheckParameter(GetParametersTable(e.Device.TypeID, null, null), out result);
                        var invalidItems = result.Where(n => n.Result != CheckResult.Valid);
                        isInvalidTable = invalidItems.Count() > 0;

                        if (isInvalidTable)
                        {
                            // The first DontExit or InvalidValue item decides the result; items
                            // with other non-valid results fall through to the check after the
                            // catch.
                            foreach (var item in invalidItems)
                            {
                                Program.Logger.AddLog($"Invalid Parameter {item.Key} - result :{item.Result}", LoggingLevel.Definite);
                                if (item.Result == CheckResult.DontExit)
                                    return Result.InvalidData;
                                else if (item.Result == CheckResult.InvalidValue)
                                    return Result.DeviceInvalidConnetionValue;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception while setting or checking parameters reports InvalidData
                        // rather than UnknownError.
                        Program.Logger.AddLog("Set Parameter And Check", ex, LoggingLevel.Severe);
                        return Result.InvalidData;
                    }
                    // Non-valid results other than those two become an exception here, which the
                    // outer catch logs and turns into UnknownError.
                    if (isInvalidTable)
                        throw new InvalidOperationException("Invalid Table");
                }
                catch (Exception ex)
                {
                    // Also catches failures loading the plug-in key, parameter definitions or
                    // plug-in instance.
                    Program.Logger.AddLog("OnAddDevice Check User Has Access", ex, LoggingLevel.Severe);
                    return Result.UnknownError;
                }

                var connection = deviceTableAdapter.Connection;
                try
                {
                    // The table adapter's own connection is opened explicitly so both adapters can
                    // share one transaction.
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Definite);
                    return Result.ConnectionToServerFail;
                }
                // Device and parameter inserts join this transaction, so they commit or roll back
                // together.
                var transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);
                deviceTableAdapter.Transaction = transaction;
                deviceParameterTableAdapter.Connection = connection;
                deviceParameterTableAdapter.Transaction = transaction;
                // The duplicate-name check comes before any insert, so returning
                // DeviceNameDuplicate leaves nothing written; finally still closes the connection.
                try
                {
                    //Except device name Duplicate 
                    if (Convert.ToInt32(deviceTableAdapter.GetDuplicateDevice(e.Device.Name, null)) > 0)
                        return Result.DeviceNameDuplicate;

                    // InsertDevice returns the new key, which is stored back on e.Device; a null
                    // TimeZone passes a null id.
                    e.Device.ID = Convert.ToInt32(deviceTableAdapter.InsertDevice(e.Device.TypeID, e.Device.Name, e.Device.Status, e.Device.GroupID
                        , e.Device.DownloadTraffics, e.Device.TimeZone?.Id, e.Device.DeviceCustomID, e.Device.RealTimeTraffic, e.Device.UpdatedDeviceTimePeriodically
                        ));
                    // Parameters with a null or empty value get no row.
                    foreach (var parameter in e.Device.Parameters.Where(n => !string.IsNullOrEmpty(n.Value)))
                    {
                        deviceParameterTableAdapter.Insert(e.Device.ID, parameter.PlugInParameterID, parameter.Value);
                    }
                    // The audit entry is written inside the same transaction, so it is kept only
                    // if the device is committed.
                    AddLog(userID, Entity.Device, Action.Add, prvClientSocketService.OperationContext, transaction, "");
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // Rolls back the device, its parameters and the audit entry;
                    // GetResultByException picks the Result from the exception.
                    transaction.Rollback();
                    var result = GetResultByException(ex, Action.Add);
                    Program.Logger.AddLog("OnAddDevice", ex, LoggingLevel.Severe);
                    return result;
                }
                finally
                {
                    // Closes the connection on every path, including the duplicate-name return.
                    connection.Close();
                }

                // Disabled devices are stored but get no live plug-in.
                if (e.Device.Status)
                {
                    try
                    {
                        IDevicePlugIn p = null;
                        try
                        {
                            // A new instance is built because the validation instance holds no
                            // event wiring; if creation fails it is only logged, and the add still
                            // reports success.
                            p = prvPlugInFactory.CreatePlugInInstance(plugInKey);
                        }
                        catch (Exception ex)
                        {
                            Program.Logger.AddLog("Add Device: " + plugInKey + " DeviceID: " + e.Device.ID + " Failed.", ex, LoggingLevel.Definite);
                        }
                        if (p != null)
                        {
                            foreach (var item in e.Device.Parameters.Join(plugInParameters, n => n.PlugInParameterID, n => n.ID, (a, b) => new { Key = b.Key, a.Value }))
                            {
                                try
                                {
                                    // One failing parameter is logged and skipped so the others
                                    // are still applied.
                                    p.SetParameterVaue(item.Key, item.Value);

                                }
                                catch (Exception ex)
                                {
                                    Program.Logger.AddLog("Setting Parameter '" + item.Key + "' value failed.", ex, LoggingLevel.Severe);
                                }
                            }
                            p.Tag = e.Device.Name;

                            // Handlers are attached before registration and Connect so that events
                            // raised while connecting are handled.
                            p.ConnectionStateChanged += p_ConnectionStateChanged;
                            p.TrafficReceived += PluginEvent_TrafficReceived;
                            p.UserAuthenticationRequest += PlugIn_UserAuthenticationRequest;
                            p.IdentificationRequest += PlugIn_IdentificationRequest;
                            p.VerifyRequest += PlugIn_VerifyRequest;
                            p.AdminRequest += PlugIn_AdminRequest;
                            p.RealTimeTraffic = e.Device.RealTimeTraffic;
                            // prvPlugInInstances maps instance to device ID and is what the
                            // licence checks count; prvPlugIns maps device ID to its profile.
                            prvPlugInInstances.Add(p, e.Device.ID);
                            prvPlugIns.Add(e.Device.ID, new DeviceProfile(e.Device.TypeID, plugInKey, p));
                            try
                            {
                                // If Connect throws, SetTimeZone is skipped but the instance stays
                                // registered.
                                p.Connect();
                                 p.SetTimeZone(e.Device.TimeZone);
                            }
                            catch (Exception ex)
                            {
                                Program.Logger.AddLog("Failed to PlugInFactory  " + e.Device.ID, ex, LoggingLevel.Severe);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Failed to connect to device ID " + e.Device.ID, ex, LoggingLevel.Severe);
                    }
                }
                // Success means the database commit happened; connection or plug-in failures after
                // it are only logged.
                return Result.Successful;
            }
            , e, false);
        }
    }
}
