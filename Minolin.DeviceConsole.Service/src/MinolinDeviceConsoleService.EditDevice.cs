/*
 * Handles two client requests, editing a device and removing one, each run through RunWithCheck
 * with an action kind; the lambda receives the user id and a null-group access flag and returns a
 * Result. Editing checks access and licence limits, validates the new parameters on a plug-in
 * instance from the factory, updates the live plug-in held in prvPlugIns, and only then writes the
 * device row, its parameters and admin links in one transaction. Removal opens its transaction
 * first, deletes the row, then detaches the live plug-in from its event handlers and from
 * prvApplicationCallbacks, prvPlugInInstances and prvPlugIns before committing.
 */
using Solmevel;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.ClientSocket;
using System;
using Solmevel.PlugInManagement;
using System.Collections.Generic;
using System.Linq;
using Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Threading;
using Minolin.Presentation;
using System.Reflection;
using System.ServiceProcess;
using System.ServiceModel;
using Solmevel.ServiceModel;
using static Solmevel.ProgramHelper;
using System.Windows;

using Result = Minolin.DeviceConsole.ClientSocket.Result;
using Entity = Minolin.DeviceConsole.DbOperation.Entity;
using Action = Minolin.DeviceConsole.DbOperation.Action;
namespace Minolin.DeviceConsole.Service
{
  public partial class MinolinDeviceConsoleService : ServiceBase
  {
    /// <summary>
    /// OriginalDevice holds the values the client started from and NewDevice the edited ones; the
    /// original ID identifies the device throughout, both in prvPlugIns and in the database calls.
    /// </summary>
    private void prvClientSocketService_OnEditDevice(object sender, ClientSocketService.OnEditDeviceEventArgs e)
    {
      RunWithCheck(setAction: Action.Edit, action: (int userID, bool hasNullAccess) => 
      {
        DeviceTableAdapter deviceTableAdapter = new DeviceTableAdapter();
        DeviceParameterTableAdapter deviceParameterTableAdapter = new DeviceParameterTableAdapter();
        PlugInParameterTableAdapter plugInParameterTableAdapter = new PlugInParameterTableAdapter();
        DeviceTypeTableAdapter deviceTypeTableAdapter = new DeviceTypeTableAdapter();
        DeviceAdminTableAdapter deviceAdminTableAdapter = new DeviceAdminTableAdapter();
        SqlTransaction transaction = null;
        try
        {
          // User id 1 skips the check; any other user needs direct access to the device or, when
          // hasNullAccess is true, a device that passes the null-group check. Example: user 7 with
          // no direct access and hasNullAccess false gets Unauthorized.
          if (userID != 1 && Convert.ToInt32(value: deviceTableAdapter.CheckUserAccessToDevice(userID, e.OriginalDevice.ID)) == 0 && (!hasNullAccess || Convert.ToInt32(value: deviceTableAdapter.CheckUserAccessToDeviceByNullGroup(e.OriginalDevice.ID)) == 0))
            return Result.Unauthorized;
          // The plug-in key comes from the new type id, so the new parameters are checked by the
          // plug-in of the type being switched to, before the running device is touched.
          string oldPlugInKey = deviceTypeTableAdapter.GetDeviceTypePlugInKey(e.NewDevice.TypeID);
          IDevicePlugIn device = prvPlugInFactory.CreatePlugInInstance(oldPlugInKey);
          ServiceDataSet.PlugInParameterDataTable deviceTypePlugInParameters = plugInParameterTableAdapter.GetDeviceTypePlugInParameters(e.NewDevice.TypeID);
          try
          {
            // With a serial, a plug-in whose limitation key is in prvLimitation may run only that
            // many instances; a device already in prvPlugIns may still be edited at the limit.
            // Example: limit 3 with 3 running passes for a loaded device and returns
            // LimitationFull otherwise. Types without a limitation entry must be listed by full
            // name in NotHasSerialPluginHide, and the edit is refused once more than 5 instances
            // run. Without a serial only already loaded devices can be edited.
            if (prvHasSerial)
            {
              var pretLimitation = GetPluginLimitition(
              device.GetType());
              if (prvLimitation.ContainsKey(pretLimitation))
              {
                var count = prvLimitation[pretLimitation];
                // IsAssignableFrom counts running instances of this plug-in type and of types
                // derived from it.
                var currentCount = prvPlugInInstances.Count(n => device.GetType().IsAssignableFrom(n.Key.GetType()));
                if (currentCount >= count && !prvPlugIns.ContainsKey(e.OriginalDevice.ID))
                {
                  Program.Logger.AddLog(device.GetType().ToString() + "not loaded due because serial is Limit Count.", LoggingLevel.Warning);
                  return Result.LimitationFull;
                }
              }
              else if (!NotHasSerialPluginHide.Any(k => device.GetType().ToString() == k))
              {
                Program.Logger.AddLog(device.GetType().ToString() + " not loaded due because serial is Limit.", LoggingLevel.Warning);
                return Result.LimitationFull;
              }
              else if (prvPlugInInstances.Count > 5)
              {
                Program.Logger.AddLog(device.GetType().ToString() + " not loaded due because serial is Limit Count.", LoggingLevel.Warning);
                return Result.LimitationFull;
              }
            }
            else if (!prvPlugIns.ContainsKey(e.OriginalDevice.ID))
            {
              Program.Logger.AddLog(device.GetType().ToString() + "not loaded due because serial is Limit Count.", LoggingLevel.Warning);
              return Result.LimitationFull;
            }
            // The inner join turns each submitted PlugInParameterID into the plug-in's parameter
            // key; a submitted parameter whose id is not defined for the new type is left out.
            foreach (var item in from n in e.NewDevice.Parameters
                                 join b in deviceTypePlugInParameters on n.PlugInParameterID equals b.ID
                                 select new { n.Value, b.Key })
            {
              device.SetParameterVaue(item.Key, item.Value);
            }
            List<ParameterCheckResult> result = new List<ParameterCheckResult>();
            // Being an out argument, result is replaced by the list the plug-in produces, so the
            // empty list created above is not what gets filtered.
            device.CheckParameter(GetParametersTable(e.NewDevice.TypeID, e.OriginalDevice.ID), out result);
            IEnumerable<ParameterCheckResult> enumerable = from n in result
                                                           where n.Result != CheckResult.Pass
                                                           select n;
            // Every failing check is logged; a RemoteError result returns DeviceRequstError at
            // once.
            if (enumerable.Count() > 0)
            {
              foreach (ParameterCheckResult item2 in enumerable)
              {
                Program.Logger.AddLog(string.Format(
                                                  "Invalid Parameter {0} - result :{1}",
                                                  item2.Key,
                                                  item2.Result), LoggingLevel.Overall);
                if (item2.Result == CheckResult.RemoteError)
                  return Result.DeviceRequstError;
                else
                  if (item2.Result == CheckResult.RemoteError)
                  return Result.DeviceConnectoinError;
              }
            }

            // Any other failed check throws, and the catch below logs it and returns
            // DeviceRequstError, so every validation failure reaches the client as that result.
            if (enumerable.Count() > 0)
              throw new InvalidOperationException("Invalid Table");
          }
          catch (Exception ex)
          {
            Program.Logger.AddLog(
                              "Edit device set parameter value failed.",
                              ex);
            return Result.DeviceRequstError;
          }
          // The device's own id is excluded, so keeping the current name is not counted as a
          // duplicate.
          if (Convert.ToInt32(
                            value: deviceTableAdapter.GetDuplicateDevice(
                              e.NewDevice.Name,
                              e.OriginalDevice.ID)) > 0)
            return Result.DuplicateData;
          // Parameters are compared as (id, value) tuples, and Except keeps the new pairs with no
          // equal original pair. Example: original {(4,"10"),(5,"a")} and new {(4,"11"),(5,"a")}
          // give {(4,"11")}; a parameter only removed yields nothing.
          IEnumerable<Tuple<int, string>> enumerable2 = from n in e.NewDevice.Parameters
                                                        select new Tuple<int, string>(n.PlugInParameterID, n.Value) into n
                                                        select n;
          IEnumerable<Tuple<int, string>> enumerable3 = from n in e.OriginalDevice.Parameters
                                                        select new Tuple<int, string>(n.PlugInParameterID, n.Value) into n
                                                        select n;
          IEnumerable<Tuple<int, string>> changedParameters = enumerable2.Except(enumerable3);
          // Except returns a sequence rather than null; Count enumerates the difference.
          if (changedParameters != null && changedParameters.Count() != 0)
          {
            try
            {
              // Indexing throws when the device is not loaded; the catch below only logs that, and
              // the edit goes on to the database.
              DeviceProfile deviceProfile = prvPlugIns[e.OriginalDevice.ID];
              // The running device is disconnected and taken out of prvPlugInInstances before its
              // parameters change; it is put back and reconnected only when NewDevice.Status is
              // true, so a disabled device no longer counts toward the limits above.
              deviceProfile.Device.Disconnect();
              device.ConnectionStateChanged -= p_ConnectionStateChanged;
              device.TrafficReceived -= PluginEvent_TrafficReceived;
              device.IdentificationRequest -= PlugIn_IdentificationRequest;
              device.VerifyRequest -= PlugIn_VerifyRequest;
              device.UserAuthenticationRequest -= PlugIn_UserAuthenticationRequest;
              device.AdminRequest -= PlugIn_AdminRequest;
              prvPlugInInstances.Remove(deviceProfile.Device);
              foreach (var item3 in from n in changedParameters
                                    join b in deviceTypePlugInParameters on n.Item1 equals b.ID
                                    select new { Value = n.Item2, b.Key })
              {
                // Each changed parameter is set on its own, so one failing key is logged and the
                // rest are still applied.
                try
                {
                  deviceProfile.Device.SetParameterVaue(item3.Key, item3.Value);
                }
                catch (Exception ex2)
                {
                  Program.Logger.AddLog(
                                      "Edit device set parameter '" + item3.Key + "' value failed.",
                                      ex2);
                }
              }
              // Tag, RealTimeTraffic and UpdatedDeviceTimePeriodically are set before Connect so
              // the device starts with the new values.
              if (e.NewDevice.Status)
              {
                prvPlugInInstances.Add(deviceProfile.Device, e.OriginalDevice.ID);
                deviceProfile.Device.Tag = e.NewDevice.Name;
                deviceProfile.Device.RealTimeTraffic = e.NewDevice.RealTimeTraffic;
                deviceProfile.Device.UpdatedDeviceTimePeriodically = e.NewDevice.UpdatedDeviceTimePeriodically;
                deviceProfile.Device.Connect();
                deviceProfile.DeviceCustomID = e.NewDevice.DeviceCustomID;
                device.ConnectionStateChanged += p_ConnectionStateChanged;
                device.TrafficReceived += PluginEvent_TrafficReceived;
                device.IdentificationRequest += PlugIn_IdentificationRequest;
                device.VerifyRequest += PlugIn_VerifyRequest;
                device.AdminRequest += PlugIn_AdminRequest;
                device.UserAuthenticationRequest += PlugIn_UserAuthenticationRequest;
              }
            }
            catch (Exception ex3)
            {
              Program.Logger.AddLog(
                                "Edit device",
                                ex3);
            }
          }
          else
          {
            // With no parameter change the live device keeps its parameters; only the flags and
            // custom id are copied, and it is disconnected, then reconnected only when Status is
            // true.
            DeviceProfile deviceProfile2 = prvPlugIns[e.OriginalDevice.ID];
            deviceProfile2.DeviceCustomID = e.NewDevice.DeviceCustomID;
            deviceProfile2.Device.RealTimeTraffic = e.NewDevice.RealTimeTraffic;
            deviceProfile2.Device.UpdatedDeviceTimePeriodically = e.NewDevice.UpdatedDeviceTimePeriodically;
            deviceProfile2.Device.Disconnect();
            if (e.NewDevice.Status)
              deviceProfile2.Device.Connect();
          }
          // A time zone is applied to the live plug-in whenever one is given; if the device is not
          // loaded the indexer throws and the outer catch maps the exception, with no transaction
          // yet to roll back.
          if (e.NewDevice.TimeZone != null)
          {
            DeviceProfile deviceProfile3 = prvPlugIns[e.OriginalDevice.ID];
            deviceProfile3.Device.SetTimeZone(e.NewDevice.TimeZone);
          }
          // The device adapter's connection is handed to the parameter and admin adapters below,
          // so all three write under the same transaction.
          SqlConnection connection = deviceTableAdapter.Connection;
          try
          {
            connection.Open();
          }
          catch (Exception ex4)
          {
            Program.Logger.AddLog(
                              "Connot open connection",
                              ex4);
            return Result.OpenConnectionFailed;
          }
          // ReadUncommitted is the isolation level used for both edit and remove.
          transaction = (SqlTransaction)connection.BeginTransaction(
                            isolationLevel: IsolationLevel.ReadUncommitted);
          deviceParameterTableAdapter.Connection = connection;
          deviceAdminTableAdapter.Connection = connection;
          deviceAdminTableAdapter.Transaction = transaction;
          deviceParameterTableAdapter.Transaction = transaction;
          deviceTableAdapter.Transaction = transaction;
          // New values are passed first, then the original ones; when no row is updated the result
          // is AccessError, returned without a commit, and the finally block closes the
          // connection.
          if (deviceTableAdapter.UpdateDevice(e.NewDevice.TypeID, e.NewDevice.Name, e.NewDevice.Status, e.NewDevice.GroupID, e.NewDevice.DownloadTraffics, e.NewDevice.TimeZone
            ?.Id, e.NewDevice.DeviceCustomID, e.NewDevice.RealTimeTraffic, e.NewDevice.UpdatedDeviceTimePeriodically, e.OriginalDevice.ID, e.OriginalDevice.TypeID, e.OriginalDevice.Name, e.OriginalDevice.Status, e.OriginalDevice.DownloadTraffics, e.OriginalDevice.GroupID, e.OriginalDevice.DeviceCustomID, e.OriginalDevice.RealTimeTraffic, e.OriginalDevice.UpdatedDeviceTimePeriodically) == 0)
            return Result.AccessError;
          // Parameters are replaced wholesale: all stored rows for the device are deleted and
          // every parameter in NewDevice is inserted again, not just the changed ones.
          deviceParameterTableAdapter.DeleteDeviceParameters(e.OriginalDevice.ID);
          foreach (DeviceParameter parameter in e.NewDevice.Parameters)
          {
            deviceParameterTableAdapter.Insert(e.OriginalDevice.ID, parameter.PlugInParameterID, parameter.Value);
          }

          // Nullable comparison spelled out: the groups differ when the values differ or only one
          // is null, while two nulls count as equal. Example: group 3 changed to null deletes the
          // device's admin assignments.
          int? gROUPID = e.NewDevice.GroupID;
          int? gROUPID2 = e.OriginalDevice.GroupID;
          if (!(gROUPID.GetValueOrDefault() == gROUPID2.GetValueOrDefault() & gROUPID.HasValue == gROUPID2.HasValue))
            deviceAdminTableAdapter.DeleteAdminDeviceByDeviceID(e.OriginalDevice.ID);
          // The audit entry is written in the same transaction, so it is kept or undone together
          // with the device changes.
          AddLog(userID, Entity.Device, Action.Edit, prvClientSocketService.OperationContext, transaction);
          transaction.Commit();
        }
        catch (Exception ex5)
        {
          // The transaction is null when the failure came before BeginTransaction, such as in the
          // access query, so it is rolled back only if it was started.
          if (transaction != null)
            transaction.Rollback();
          Result resultByException = GetResultByException(ex5, Action.Edit);
          Program.Logger.AddLog(
                            "OnEditDevice",
                            ex5);
          return resultByException;
        }
        finally
        {
          // This closes the same connection the other adapters and the transaction used, on every
          // path including early returns.
          deviceTableAdapter.Connection.Close();
        }
        return Result.OK;
      }, e: e, returnInBackground: false);
    }

    /// <summary>
    /// Order: open a connection and start a transaction, check access, delete the row, unload the
    /// live plug-in, write the audit entry, then commit.
    /// </summary>
    private void prvClientSocketService_OnRemoveDevice(object sender, ClientSocketService.OnRemoveDeviceEventArgs e)
    {
      RunWithCheck(setAction: Action.Remove, action: (int userID, bool hasNullAccess) => 
      {
        DeviceTableAdapter deviceTableAdapter = new DeviceTableAdapter();
        SqlConnection connection = deviceTableAdapter.Connection;
        try
        {
          connection.Open();
        }
        catch (Exception ex)
        {
          Program.Logger.AddLog(
                            "Connot open connection",
                            ex, LoggingLevel.Overall);
          return Result.OpenConnectionFailed;
        }
        SqlTransaction transaction = (SqlTransaction)connection.BeginTransaction(
                          isolationLevel: IsolationLevel.ReadUncommitted);
        deviceTableAdapter.Transaction = transaction;
        try
        {
          // The access query runs on the transaction bound above; a true result from
          // CheckUserDeviceAccess returns Unauthorized.
          if (this.CheckUserDeviceAccess(userID, hasNullAccess, e.Device.ID, deviceTableAdapter))
            return Result.Unauthorized;
          // The delete matches on the original column values; when no row is deleted the result is
          // AccessError.
          if (deviceTableAdapter.DeleteDevice(e.Device.ID, e.Device.TypeID, e.Device.Name, e.Device.Status, e.Device.GroupID) == 0)
            return Result.AccessError;
          // A device that was never loaded has nothing to unload; otherwise its handlers are
          // detached before Disconnect and it is dropped from all three shared collections.
          if (prvPlugIns.ContainsKey(e.Device.ID))
          {
            DeviceProfile deviceProfile = prvPlugIns[e.Device.ID];
            deviceProfile.Device.ConnectionStateChanged -= p_ConnectionStateChanged;
            deviceProfile.Device.TrafficReceived -= PluginEvent_TrafficReceived;
            deviceProfile.Device.UserAuthenticationRequest -= PlugIn_UserAuthenticationRequest;
            deviceProfile.Device.IdentificationRequest -= PlugIn_IdentificationRequest;
            deviceProfile.Device.VerifyRequest -= PlugIn_VerifyRequest;
            deviceProfile.Device.AdminRequest -= PlugIn_AdminRequest;
            deviceProfile.Device.Disconnect();
            prvApplicationCallbacks.Remove(e.Device.ID);
            prvPlugInInstances.Remove(
                            deviceProfile.Device);
            prvPlugIns.Remove(e.Device.ID);
          }

          AddLog(
              userID,
              Entity.Device,
              Action.Remove,
              prvClientSocketService.OperationContext,
              transaction);
          transaction.Commit();
        }
        catch (Exception ex2)
        {
            // The transaction always exists here because it was started before this try block.
            transaction.Rollback();
            Result resultByException = GetResultByException(ex2, Action.Remove);
            Program.Logger.AddLog(
                            "OnRemoveDevice",
                            ex2);
            return resultByException;
        }
        finally
        {
          // Closing in finally covers the early Unauthorized and AccessError returns as well as
          // errors.
          connection.Close();
        }
        return Result.OK;
      }, e: e, returnInBackground: false);
    }
  }
}
