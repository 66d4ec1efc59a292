/*
 * Handles the client socket's device requests by reading and writing device data through typed
 * table adapters and by managing the in-memory plug-in instances that drive devices. Each handler
 * passes a lambda to RunWithCheck; the lambda receives the caller's user ID and null-group-access
 * flag, fills the event args and returns a Result. Database handlers open the adapter's connection
 * first, return UnkhownError if that fails, do their work, and close the connection in a finally
 * block; query failures return DatabaseFailed. Plug-in metadata comes from prvPlugInAttributes,
 * keyed by plug-in key, and live devices are tracked in prvPlugIns (device ID to profile) and
 * prvPlugInInstances (plug-in to device ID).
 */
using Solmevel;
using static Solmevel.Extention;
using Solmevel.PlugInManagement;
using Solmevel.ServiceProcess;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters;
using Minolin.DeviceConsole.ServerTimeMonitoring.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceProcess;
using Device = Minolin.DeviceConsole.ClientSocket.Device;
using DeviceType = Minolin.DeviceConsole.ClientSocket.DeviceType;

using Result = Minolin.DeviceConsole.ClientSocket.Result;
using DeviceIdentificationType = Minolin.DeviceConsole.ClientSocket.DeviceIdentificationType;
using CustomTrafficType = Minolin.DeviceConsole.ClientSocket.CustomTrafficType;
using Entity = Minolin.DeviceConsole.DbOperation.Entity;
using Action = Minolin.DeviceConsole.DbOperation.Action;
namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        /// <summary>
        /// Reads every category row, then fills each category's identification types from the
        /// loaded plug-in metadata rather than from the database.
        /// </summary>
        private void prvClientSocketService_OnGetDeviceCategories(object sender, ClientSocketService.OnGetDeviceCategoriesEventArgs e)
        {
            // Neither the user ID nor the null-access flag is used by this handler.
            RunWithCheck(new Func<int, bool, Result>((userID, hasNullAccess) =>
            {
                var table = new ServiceDataSetTableAdapters.CategoryTableAdapter();
                var connection = table.Connection;
                try
                {
                    // The connection is opened explicitly so the query reuses it; an open failure
                    // returns before the second try, so the finally block only ever closes a
                    // connection that was opened.
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex);
                    return Result.UnkhownError;
                }
                try
                {
                    // IdentificationTypes starts as an empty list so the AddRange calls below
                    // always have a target.
                    e.Categories = table.GetCategory().Select(
                    n => new DeviceCategory
                    {
                        CategotyID = n.ID,
                        Description = n.Name,
                        IdentificationTypes = new List<DeviceIdentificationType>(),
                    }
                    ).ToList();

                    // Every category receives the identification types of every loaded plug-in
                    // category.
                    e.Categories.ForEach(n =>
                    {
                        // Types are appended without removing duplicates, so if two plug-in
                        // entries both list type 3, every category ends up holding 3 twice.
                        prvPlugInAttributes.ForEach(k => k.Value.ForEach(f =>
                        {
                            // The plug-in enum is converted to the client enum by numeric value,
                            // so both enums must keep matching numbers.
                            n.IdentificationTypes.AddRange(f.IdentificationTypes.Select(t => (DeviceIdentificationType)(int)t));
                        }));
                    });
                }

                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetDeviceCategories", ex);
                    return Result.DatabaseFailed;
                }
                finally
                {
                    connection.Close();
                }
                return Result.Succeed;
            }), e);
        }

        /// <summary>
        /// Builds a single DeviceType for the requested ID and lists the standard traffic types its
        /// plug-in declares; no database connection is opened here beyond the key lookup.
        /// </summary>
        private void prvClientSocketService_OnGetSupportedStandardTrafficTypes(object sender, ClientSocketService.OnGetSupportedStandardTrafficTypesEventArgs e)
        {
            RunWithCheck(new Func<int, bool, Result>((userID, hasNullAccess) =>
            {
                // A missing plug-in key becomes an empty string, which is then looked up like any
                // other key.
                e.DeviceTypes = new List<DeviceType> { new DeviceType { ID = e.DeviceTypeID, PlugInKey = new ServiceDataSetTableAdapters.DeviceTypeTableAdapter().GetDeviceTypePlugInKey(e.DeviceTypeID) ?? string.Empty } };
                e.DeviceTypes.ForEach((n) =>
                {
                    n.StandardTrafficTypes = new List<StandardTrafficType>();

                    // An unknown plug-in key leaves the list empty, so TrafficTypes below becomes
                    // an empty list and the result is still Succeed.
                    if (!prvPlugInAttributes.ContainsKey(n.PlugInKey))
                        return;

                    // Each attribute entry under the key yields one StandardTrafficType; TypeID
                    // and Taste are the numeric values of the entry's enums.
                    prvPlugInAttributes[n.PlugInKey].ForEach(k =>
                        n.StandardTrafficTypes.Add(new StandardTrafficType
                        {
                            TypeID = (int)k.ValueType,
                            Taste = (int)k.Taste,
                            Description = k.Description,
                            ID = k.ID,
                            CategoryID = k.ID,

                        })
                    );
                });
                // Reads index 0, which always exists because the list was created with exactly one
                // element; entries with ValueType 1 and 4 give TrafficTypes [1, 4].
                e.TrafficTypes = e.DeviceTypes[0].StandardTrafficTypes.Select(t => (ClientSocket.TrafficType)t.TypeID).ToList();
                return Result.Succeed;
            }), e);
        }

        /// <summary>
        /// Returns the plug-in parameters defined for a device type, with their descriptions and
        /// default values.
        /// </summary>
        private void prvClientSocketService_OnGetDeviceTypeParameters(object sender, ClientSocketService.OnGetDeviceTypeParametersEventArgs e)
        {
            RunWithCheck(new Func<int, bool, Result>((userID, hasNullAccess) =>
            {
                var adapter = new ServiceDataSetTableAdapters.PlugInParameterTableAdapter();
                SqlConnection connection = adapter.Connection;
				try
				{
					connection.Open();
				}
				catch (Exception ex)
				{
                    Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Serious);
					return Result.UnkhownError;
				}
                try
                {
                    e.Parameters = adapter.GetDeviceTypePlugInParameters(e.DeviceTypeID)
                        .Select(
                        ser => new Minolin.DeviceConsole.ClientSocket.PlugInParameter
                        {
                            Description = ser.Description,
                            ID = ser.ID,
                            DefaultValue = ser.IsDefaultValueNull() ? null : ser.DefaultValue,
                        }).ToList(); ;
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetDeviceTypeParameters", ex);
                    return Result.DatabaseFailed;
                }
                finally
                {
                    connection.Close();
                }
                return Result.Succeed;
            }), e);
        }
/// <summary>
/// Reports connection state from the in-memory plug-ins only, without touching the database.
/// </summary>
private void prvClientSocketService_OnGetDeviceConnectionState(object sender, ClientSocketService.OnGetDeviceConnectionStateEventArgs e)
        {
            RunWithCheck(new Func<int, bool, Result>((userID, hasNullAccess) =>
            {

                // One entry per requested device; a device with no loaded plug-in is reported
                // Disconnected.
                e.DeviceStatues = new List<DeviceStatus>();
                // A null DeviceIDs list is treated as empty, giving an empty DeviceStatues list
                // and Succeed.
                foreach (int deviceID in e.DeviceIDs ?? new List<int>())
                {
                    // Devices absent from prvPlugIns, including those removed when their status is
                    // switched off, are reported Disconnected; loaded ones have their profile's
                    // state converted to the client enum by numeric value.
                    e.DeviceStatues.Add(new DeviceStatus
                    {
                        DeviceID = deviceID,
                        State = prvPlugIns.ContainsKey(deviceID)
                            ? (ClientSocket.DeviceConnectionState)(int)((DeviceProfile)prvPlugIns[deviceID]).Device.ConnectionState
                            : ClientSocket.DeviceConnectionState.Disconnected
                    });
                }
                return Result.Succeed;
            }), e);
        }

/// <summary>
/// Moves a device to another group or to no group, removing the device's admin rows when the group
/// really changes.
/// </summary>
private void prvClientSocketService_OnSetDeviceGroup(object sender, ClientSocketService.OnSetDeviceGroupEventArgs e)
        {


            RunWithCheck(new Func<int, bool, Result>((userID, hasNullAccess) =>
            {
				// Held for the whole read-check-write sequence so handlers taking DeviceGroupSync
				// cannot interleave group changes.
				lock (DeviceGroupSync)
				{
					var devAdapter = new ServiceDataSetTableAdapters.DeviceAdminTableAdapter();
					var adapter = new ServiceDataSetTableAdapters.DeviceTableAdapter();
					var groupAccess = new ServiceDataSetTableAdapters.GroupAccessTableAdapter();
					SqlConnection connection = adapter.Connection;
					try
					{
						connection.Open();
					}
					catch (Exception ex)
					{
						Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Serious);
						return Result.UnkhownError;
					}
					// devAdapter is given the same connection and transaction as adapter, so the
					// group update, admin deletion and log entry commit or roll back together.
					SqlTransaction transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);
					devAdapter.Connection = connection;
					devAdapter.Transaction = transaction;
					adapter.Transaction = transaction;
					try
					{
						// User ID 1 bypasses every access check below.
						if (userID != 1)
						{
							// A true result from CheckUserDeviceAccess rejects the request with
							// GroupError; the same convention is used in the status handlers.
							if (CheckUserDeviceAccess(userID, hasNullAccess, e.Device.ID, adapter))
								return Result.GroupError;

							// A target group needs a nonzero count from CheckUserHasAccessGroup;
							// moving to no group needs hasNullAccess.
							if (e.GroupID != null)
							{
								if (groupAccess.CheckUserHasAccessGroup(userID, e.GroupID.Value) == 0)
									return Result.GroupError;
							}
							else if (!hasNullAccess)
								return Result.GroupError;
						}

						adapter.SetDeviceGroup(e.GroupID, e.Device.ID);
						// Compares the group the client sent for the device with the target: 3 to
						// 3 keeps admin rows, 3 to null or 3 to 5 deletes them.
						if (e.Device.GroupID != e.GroupID)
							devAdapter.DeleteAdminDeviceByDeviceID(e.Device.ID);

						// The log entry is written inside the transaction, so a later failure
						// rolls it back with the group change.
						AddLog(userID, Entity.Device, Action.Grouping, prvClientSocketService.OperationContext, transaction, "");

						transaction.Commit();
					}
					catch (Exception ex)
					{
						transaction.Rollback();
						Program.Logger.AddLog("OnSetDeviceGroup", ex);
						return Result.DatabaseFailed;
					}
					finally
					{
						connection.Close();
					}
				}
                    return Result.Succeed;
                }), e);
        }


        /// <summary>
        /// Switching a device on connects its existing plug-in or creates, configures, registers
        /// and connects a new one; switching off disconnects it and removes it from prvPlugIns. The
        /// stored status is then written with a log entry in one transaction; the plug-in changes
        /// happen first and are not part of that transaction.
        /// </summary>
        private void prvClientSocketService_OnSetDeviceStatus(object sender, ClientSocketService.OnSetDeviceStatusEventArgs e)
        {
            RunWithCheck(new Func<int, bool, Result>((userID, hasNullAccess) =>
            {
                var adapter = new ServiceDataSetTableAdapters.DeviceTableAdapter();
                SqlConnection connection = adapter.Connection;
                // Stays null until the transaction begins, so the catch block rolls back only a
                // transaction that was started.
                SqlTransaction transaction = null;
                try
                {
                    if (CheckUserDeviceAccess(userID, hasNullAccess, e.DeviceID, adapter))
                        return Result.GroupError;

                    if (e.Status)
                    {
						// An already loaded device is reconnected through its existing instance
						// instead of being loaded again.
						if (prvPlugIns.ContainsKey(e.DeviceID))
						{
							var prv = ((IRemoteDevicePlugIn)prvPlugIns[e.DeviceID].Device);
							prv.Connect();
						}
						else
						{
							var plugIndapter = new ServiceDataSetTableAdapters.DeviceTypeTableAdapter();
							var IParameters = new ServiceDataSetTableAdapters.DeviceParameterExtraTableAdapter();

							// FirstOrDefault gives null for an unknown device ID; nothing is
							// loaded then, but the status is still written below.
							var device = adapter.GetFilteredDevices(e.DeviceID, null, null, null)
								.Select(
								n =>
								new Device
								{
									ID = n.ID,
									GroupID = n.IsGroupIDNull() ? (int?)null : n.GroupID,
									TypeID = n.DeviceTypeID,

									DownloadTraffics = n.DownloadTraffics,

									Name = n.Name,
									Status = n.Status,
									DeviceCustomID = n.IsDeviceCustomIDNull() ? (int?)null : n.DeviceCustomID
								}
							).FirstOrDefault();
							if (device != null)
							{
								// Looks up the plug-in key for the device's type so the factory
								// can create the matching plug-in.
								var plugInInfo = plugIndapter.GetFilteredDeviceTypes(device.TypeID)
									.Select(
									n =>
									new DeviceType
									{
										ID = n.ID,
										PlugInKey = n.PlugInKey,
										Description = n.Description,
									}
								).FirstOrDefault();


								IDevicePlugIn plugIn = null;
								// A creation failure is logged and plugIn stays null, which skips
								// the setup block below.
								try
								{
									plugIn = prvPlugInFactory.CreatePlugInInstance(plugInInfo.PlugInKey);

								}
								catch (Exception ex)
								{
									Program.Logger.AddLog("Loading PlugIn: " + plugInInfo.PlugInKey + " DeviceID: " + plugInInfo.ID + " Failed.", ex);
								}

								// With a serial, a plug-in whose limitation key is absent from
								// prvLimitation is refused unless its type name is in
								// NotHasSerialPluginHide, and even then only while at most five
								// instances are loaded; with five loaded it is allowed, with six
								// it is refused.
								if (prvHasSerial)
								{
									var plugInLimitation = GetPluginLimitition(plugIn.GetType());
									if (!prvLimitation.ContainsKey(plugInLimitation))
									{
										if (!NotHasSerialPluginHide.Any(k => plugIn.GetType().ToString() == k))
										{
											Program.Logger.AddLog(
												plugIn.GetType().ToString() +
												" not loaded due because serial is Limit.", LoggingLevel.DebuggingInfo);
											return Result.LicenseProblem;
										}
                                        else if(prvPlugInInstances.Count > 5)
                                        {
                                            Program.Logger.AddLog(
                                               plugIn.GetType().ToString() +
                                               " not loaded due because serial is Limit Count.", LoggingLevel.DebuggingInfo);
                                            return Result.LicenseProblem;
                                        }
									}
									else
									{
										// Counts loaded instances whose type is assignable to this
										// plug-in's type; with a limit of 2 and two such instances
										// loaded, the request returns LicenseProblem.
										var limitCount = prvLimitation[plugInLimitation];
										var currentCount =
											prvPlugInInstances.Count(
												n => plugIn.GetType().IsAssignableFrom(n.Key.GetType()));

										if (currentCount >= limitCount)
										{
											Program.Logger.AddLog(
												plugIn.GetType().ToString() +
												"not loaded due because serial is Limit Count.",
												LoggingLevel.DebuggingInfo);
											return Result.LicenseProblem;
										}
									}
								}


								if (plugIn != null)
								{

									// Each stored parameter is applied separately; a failing one
									// is logged and skipped so the rest are still set.
									var parameters = IParameters.GetDeviceParameters(e.DeviceID);
									foreach (var parameter in parameters)
									{
										try
										{
											plugIn.SetParameterVaue(parameter.Key, parameter.Value);
										}
										catch (Exception ex)
										{
											Program.Logger.AddLog("Setting Parameter '" + parameter.Key + "' value failed.", ex);
										}
									}

									// Handlers are attached before Connect so events raised while
									// connecting reach the service.
									plugIn.ConnectionStateChanged += p_ConnectionStateChanged;

									plugIn.TrafficReceived +=
										PluginEvent_TrafficReceived;
									plugIn.IdentificationRequest +=
										PlugIn_IdentificationRequest;
									plugIn.VerifyRequest += PlugIn_VerifyRequest;
									plugIn.UserAuthenticationRequest +=
										PlugIn_UserAuthenticationRequest;

									plugIn.RealTimeTraffic = device.RealTimeTraffic;

									// The instance is registered in both maps before Connect, so a
									// failed connection is logged but the plug-in stays loaded.
									var profile = new DeviceProfile(device.TypeID, plugInInfo.PlugInKey, plugIn);
									profile.DeviceName = device.Name;
									profile.DeviceCustomID = device.DeviceCustomID;
									prvPlugInInstances.Add(plugIn, device.ID);
									prvPlugIns.Add(device.ID, profile);

									Program.Logger.AddLog("Device " + plugIn.UniqueKey + " Connecting", LoggingLevel.DebuggingInfo);
									try
									{
										plugIn.Connect();
									}
									catch (Exception ex)
									{
										Program.Logger.AddLog("Failed to connect to device ID " + device.ID, ex);
									}
								}
							}

						}
                    }
                    else
                    {
                        // Removing the profile makes connection-state queries report this device
                        // Disconnected.
                        if (prvPlugIns.ContainsKey(e.DeviceID))
                        {
                            prvPlugIns[e.DeviceID].Device.Disconnect();
                            prvPlugIns.Remove(e.DeviceID);
                        }
                    }

                    try
                    {
                        connection.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Serious);
                        return Result.UnkhownError;
                    }
                    // The status flag and its log entry are written in one transaction and
                    // committed together.
                    transaction = connection.BeginTransaction();
                    adapter.Transaction = transaction;


                    adapter.SetDeviceStatus(e.Status, e.DeviceID);

                    AddLog(userID, Entity.Device, Action.ChangeStatus, prvClientSocketService.OperationContext, transaction, "");

                    transaction.Commit();

                }
                catch (Exception ex)
                {
                    if (transaction != null)
                    {
                        transaction.Rollback();
                    }
                    Program.Logger.AddLog("OnSetDeviceStatus", ex);
                    return Result.DatabaseFailed;
                }
                finally
                {
                    connection.Close();
                }
                return Result.Succeed;
            }), e);
        }
		
		/// <summary>
		/// Returns the status flag stored in the database rather than the plug-in's live connection
		/// state.
		/// </summary>
		private void prvClientSocketService_OnGetDeviceStatus(object sender, ClientSocketService.OnGetDeviceStatusEventArgs e)
		{
			RunWithCheck(new Func<int, bool, Result>((userID, hasNullAccess) =>
			{
				var adapter = new DeviceTableAdapter();
				SqlConnection connection = adapter.Connection;
				try
				{
					connection.Open();
				}
				catch (Exception ex)
				{
					Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Serious);
					return Result.UnkhownError;
				}
				try
				{
					if (CheckUserDeviceAccess(userID, hasNullAccess, e.DeviceID, adapter))
						return Result.GroupError;

					// A null value means no row for the ID, reported as DeviceNotExist rather than
					// a failure.
					var deviceStatus = adapter.GetDeviceStatus(e.DeviceID);
					if (deviceStatus == null)
						return Result.DeviceNotExist;

					e.Status = deviceStatus.Value;
				}
				catch (Exception ex)
				{
					Program.Logger.AddLog("OnGetDeviceStatus", ex);
					return Result.DatabaseFailed;
				}
				finally
				{
					connection.Close();
				}
				return Result.Succeed;
			}), e);
		}


		/// <summary>
		/// Lists the identification types declared by every attribute entry of the device type's
		/// plug-in, concatenated in entry order.
		/// </summary>
		private void prvClientSocketService_OnGetSupportedIdentificationTypes(object sender, ClientSocketService.OnGetSupportedIdentificationTypesEventArgs e)
        {
            RunWithCheck(new Func<int, bool, Result>((userID, hasNullAccess) =>
            {
                e.DeviceTypes = new List<DeviceType> { new DeviceType { ID = e.DeviceTypeID, PlugInKey = new ServiceDataSetTableAdapters.DeviceTypeTableAdapter().GetDeviceTypePlugInKey(e.DeviceTypeID) ?? string.Empty } };
                e.DeviceTypes.ForEach((n) =>
                {
                    n.IdentificationTypes = new List<DeviceIdentificationType>();

                    // An unknown plug-in key leaves the list empty, so Types is empty and the
                    // result is still Succeed.
                    if (!prvPlugInAttributes.ContainsKey(n.PlugInKey))
                        return;

                    prvPlugInAttributes[n.PlugInKey].ForEach(k =>
                        n.IdentificationTypes.AddRange(k.IdentificationTypes.Select(t => (DeviceIdentificationType)(int)t))
                    );
                });

                // Types refers to the same list object as the device type's IdentificationTypes.
                e.Types = e.DeviceTypes[0].IdentificationTypes;
                return Result.Succeed;
            }), e);
        }

        /// <summary>
        /// Lists the custom traffic types declared for the device type's plug-in and returns their
        /// IDs.
        /// </summary>
        private void prvClientSocketService_OnGetCustomTrafficTypes(object sender, ClientSocketService.OnGetCustomTrafficTypesEventArgs e)
        {
            RunWithCheck(new Func<int, bool, Result>((userID, hasNullAccess) =>
            {
                e.DeviceTypes = new List<DeviceType> { new DeviceType { ID = e.DeviceTypeID, PlugInKey = new ServiceDataSetTableAdapters.DeviceTypeTableAdapter().GetDeviceTypePlugInKey(e.DeviceTypeID) ?? string.Empty } };
                e.DeviceTypes.ForEach((n) =>
                {
                    n.CustomTrafficTypes = new List<CustomTrafficType>();

                    if (!prvPlugInAttributes.ContainsKey(n.PlugInKey))
                        return;

                    prvPlugInAttributes[n.PlugInKey]
                        .ForEach(k => n.CustomTrafficTypes.Add(new CustomTrafficType
                                                        {
                            TypeID = (int)k.ValueType,
                            Description = k.Description,
                            ID = k.ID,
                            CategoryID = k.ID,

                        })
                    );
                });
                // CustomIDs keeps the order of the plug-in's attribute entries; an unknown key
                // gives an empty list.
                e.CustomIDs = e.DeviceTypes[0].CustomTrafficTypes.Select(t => t.ID).ToList();
                return Result.Succeed;
            }), e);
        }

        /// <summary>
        /// Reads device types filtered by ID and keeps only those whose plug-in key is in
        /// prvLicensePlugInsKeys.
        /// </summary>
        private void prvClientSocketService_OnGetDeviceType(object sender, ClientSocketService.OnGetDeviceTypeEventArgs e)
        {
            RunWithCheck(new Func<int, bool, Result>((userID, hasNullAccess) =>
            {
                var adapter = new ServiceDataSetTableAdapters.DeviceTypeTableAdapter();
                SqlConnection connection = adapter.Connection;
				try
				{
					connection.Open();
				}
				catch (Exception ex)
				{
					Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Serious);
					return Result.UnkhownError;
				}
                try
                {
                    // The licence filter runs in memory after the query, so an unlicensed type
                    // yields an empty list with Succeed rather than an error.
                    e.DeviceTypes = adapter.GetFilteredDeviceTypes(e.ID)
                        .Select(
                        n => new DeviceType
                        {
                            Description = n.Description,
                            ID = n.ID,
                            PlugInKey = n.PlugInKey,
                        }
                        ).Where(n => prvLicensePlugInsKeys.Any(s => s == n.PlugInKey)).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetDeviceType", ex);
                    return Result.DatabaseFailed;
                }
                finally
                {
                    connection.Close();
                }
                return Result.Succeed;
            }), e);
        }

    }
}
