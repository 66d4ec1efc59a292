/*
 * Maps service data-set rows and plug-in enum values into client-socket types, and answers client
 * requests about device types and devices. Most request handlers follow the same path: they read a
 * device type's plug-in key from the database, get a plug-in instance from the service's factory,
 * call one query on it and copy the result into the request's event args. Plug-in result codes are
 * converted to client result codes by casting through byte, so both result enums must share
 * numeric values. The connection-state handler instead walks the service's loaded plug-ins and
 * license keys and opens one database connection for its two table adapters. The setting-schema
 * handler first tries an already loaded device of the requested type before it creates a fresh
 * plug-in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using Solmevel;
using Minolin.DeviceConsole.ClientSocket;
using Der = Minolin.DeviceConsole.ClientSocket;
using Drc = Minolin.DeviceConsole.Service.ServiceDataSet;
using Drp = Minolin.DeviceConsole.Service.PlugIn;
using Ie = Minolin.DeviceConsole.ClientSocket;
using Ppc = Minolin.DeviceConsole.Service.PlugIn;

namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
    	private sealed partial class ag
    	{
    		/// <summary>
    		/// Pairs the extra row with the number of statuses in b; Count walks the whole
    		/// sequence, so a lazy query behind b runs here.
    		/// </summary>
    		internal v<ServiceDataSet.DeviceEmployeeExtraRow, int> wn(ServiceDataSet.DeviceEmployeeExtraRow a, System.Collections.Generic.IEnumerable<Minolin.DeviceConsole.ClientSocket.DeviceEmployeeStatus> b) => (new v<ServiceDataSet.DeviceEmployeeExtraRow, int>(a, System.Linq.Enumerable.Count<Minolin.DeviceConsole.ClientSocket.DeviceEmployeeStatus>(b)));
    		/// <summary>
    		/// True only when the count stored by wn was zero.
    		/// </summary>
    		internal bool wo(v<ServiceDataSet.DeviceEmployeeExtraRow, int> n) => n.Count == 0;
    		internal ServiceDataSet.DeviceEmployeeExtraRow wp(v<ServiceDataSet.DeviceEmployeeExtraRow, int> n) => n.Item;
    		/// <summary>
    		/// Converts by numeric value, not by name, so plug-in code 2 becomes client code 2; the
    		/// two enums must keep matching values.
    		/// </summary>
    		internal ClientSocket.TrafficType wt(PlugIn.TrafficType n) => (Minolin.DeviceConsole.ClientSocket.TrafficType)((int)n);
    		internal ClientSocket.DeviceIdentificationType wx(PlugIn.DeviceIdentificationType n) => (Minolin.DeviceConsole.ClientSocket.DeviceIdentificationType)((int)n);
    		internal int wy(PlugIn.CustomTrafficType n) => n.Code;
    		internal ClientSocket.DeviceType xe(ServiceDataSet.DeviceTypeRow n) => (new Minolin.DeviceConsole.ClientSocket.DeviceType { ID = n.ID, PlugInKey = n.PlugInKey, Description = n.Description });
    		internal int xf(ServiceDataSet.CategoryRow n) => n.ID;
    		internal string xg(ServiceDataSet.CategoryRow s) => s.Name;
    		/// <summary>
    		/// Same mapping as xq: only the category and identification type are copied, and
    		/// IdentificationData stays unset, unlike xt and xv.
    		/// </summary>
    		internal ClientSocket.IdentificationInfo xh(ServiceDataSet.IdentificationInfoExtraRow s) => (new Minolin.DeviceConsole.ClientSocket.IdentificationInfo { CategoryID = s.CategoryID, IdentificationTypeID = (Minolin.DeviceConsole.ClientSocket.DeviceIdentificationType)((int)s.IdentificationInfoTypeID) });
    		internal int xi(ServiceDataSet.CategoryRow n) => n.ID;
    		internal string xj(ServiceDataSet.CategoryRow s) => s.Name;
    		internal int xk(int n) => n;
    		internal int xl(int m) => m;
    		internal int xm(int m) => m;
    		internal int xn(ServiceDataSet.IdentificationInfoRow n) => n.CategoryID;
    		internal int xo(ClientSocket.IdentificationInfo m) => m.CategoryID;
    		internal bool xp(bool n) => n;
    		internal ClientSocket.IdentificationInfo xq(ServiceDataSet.IdentificationInfoExtraRow s) => (new Minolin.DeviceConsole.ClientSocket.IdentificationInfo { CategoryID = s.CategoryID, IdentificationTypeID = (Minolin.DeviceConsole.ClientSocket.DeviceIdentificationType)((int)s.IdentificationInfoTypeID) });
    		/// <summary>
    		/// Copies the stored Data as well, so the client receives the identification payload.
    		/// </summary>
    		internal ClientSocket.IdentificationInfo xt(ServiceDataSet.IdentificationInfoRow n) => (new Minolin.DeviceConsole.ClientSocket.IdentificationInfo { CategoryID = n.CategoryID, IdentificationData = n.Data, IdentificationTypeID = (Minolin.DeviceConsole.ClientSocket.DeviceIdentificationType)((int)n.IdentificationInfoTypeID) });
    		internal int xu(ServiceDataSet.DeviceAdminRow m) => m.DeviceID;
    		internal ClientSocket.IdentificationInfo xv(ServiceDataSet.IdentificationInfoRow m) => (new Minolin.DeviceConsole.ClientSocket.IdentificationInfo { CategoryID = m.CategoryID, IdentificationData = m.Data, IdentificationTypeID = (Minolin.DeviceConsole.ClientSocket.DeviceIdentificationType)((int)m.IdentificationInfoTypeID) });
    		internal int xw(ServiceDataSet.EmployeeGroupRow m) => m.GroupID;
    		/// <summary>
    		/// Accepts a template only when its DeviceIDs list is set; an empty but non-null list
    		/// still passes.
    		/// </summary>
    		internal bool zq(ClientSocket.TransfferTemplate n) => n.DeviceIDs != null;
    		internal ClientSocket.Traffic zr(ServiceDataSet.DeviceEmployeeSuccessFullLogRow n)
    		{
    			// Typed data-set rows throw on reading a DBNull column, so each nullable column is
    			// checked with its Is...Null method first and mapped to null. Rows from the
    			// success log are always marked IsValid.
    			Ie.Traffic traffic = (new Ie.Traffic { FullName = n.IsFullNameNull() ? null : n.FullName, EmployeeCode = n.EmployeeCode, DeviceID = n.IsDeviceIDNull() ? (int?)null : n.DeviceID, EmployeeID = n.IsEmployeeIDNull() ? (int?)null : n.EmployeeID, CustomTrafficTypeCode = n.TrafficTypeCustomCode, FaceShot = n.IsFaceShotNull() ? null : n.FaceShot, IdentificationType = (Ie.IdentificationType)n.IdentificationType, IsTransferred = n.IsTransferred, IsValid = true, TrafficDate = n.CheckDateTime, TrafficType = (Minolin.DeviceConsole.ClientSocket.TrafficType)((int)n.TrafficTypeID) });
    
    			return (traffic);
    		}
    		internal ClientSocket.Traffic zs(ServiceDataSet.DeviceEmployeeSuccessFullLogRow n)
    		{
    			// Builds the same Traffic as zr; Der and Ie alias the same namespace.
    			Der.Traffic traffic = (new Der.Traffic { FullName = n.IsFullNameNull() ? null : n.FullName, EmployeeCode = n.EmployeeCode, DeviceID = n.IsDeviceIDNull() ? (int?)null : n.DeviceID, EmployeeID = n.IsEmployeeIDNull() ? (int?)null : n.EmployeeID, CustomTrafficTypeCode = n.TrafficTypeCustomCode, FaceShot = n.IsFaceShotNull() ? null : n.FaceShot, IdentificationType = (Der.IdentificationType)n.IdentificationType, IsTransferred = n.IsTransferred, IsValid = true, TrafficDate = n.CheckDateTime, TrafficType = (Minolin.DeviceConsole.ClientSocket.TrafficType)((int)n.TrafficTypeID) });
    
    			return (traffic);
    		}
    		/// <summary>
    		/// Failed attempts carry no employee or name fields and are always marked not
    		/// transferred and not valid; DeviceID and CheckDateTime are read without a null check.
    		/// </summary>
    		internal ClientSocket.Traffic zt(ServiceDataSet.DeviceEmployeeFailLogRow n) => (new Minolin.DeviceConsole.ClientSocket.Traffic { DeviceID = n.DeviceID, CustomTrafficTypeCode = n.TrafficTypeCustomCode, FaceShot = n.IsFaceShotNull() ? null : n.FaceShot, IdentificationType = (Minolin.DeviceConsole.ClientSocket.IdentificationType)n.IdentificationType, IsTransferred = false, IsValid = false, TrafficDate = n.CheckDateTime, TrafficType = (Minolin.DeviceConsole.ClientSocket.TrafficType)((int)n.TrafficTypeID) });
    		internal ClientSocket.Traffic zu(ServiceDataSet.DeviceEmployeeFailLogRow n) => (new Minolin.DeviceConsole.ClientSocket.Traffic { DeviceID = n.DeviceID, CustomTrafficTypeCode = n.TrafficTypeCustomCode, FaceShot = n.IsFaceShotNull() ? null : n.FaceShot, IdentificationType = (Minolin.DeviceConsole.ClientSocket.IdentificationType)n.IdentificationType, IsTransferred = false, IsValid = false, TrafficDate = n.CheckDateTime, TrafficType = (Minolin.DeviceConsole.ClientSocket.TrafficType)((int)n.TrafficTypeID) });
    	}
    	/// <summary>
    	/// Adds to category n every identification type offered by the device whose ID matches the
    	/// category's CategotyID.
    	/// </summary>
    	private sealed class ai
    	{
    		public Minolin.DeviceConsole.ClientSocket.DeviceCategory n;
    		/// <summary>
    		/// Both delegates are created on first use and then reused for later entries.
    		/// </summary>
    		public Func<Minolin.DeviceConsole.Service.PlugIn.CategoryDevice, bool> aai;
    		public Action<Minolin.DeviceConsole.Service.PlugIn.DeviceIdentificationType> aaj;
    		internal void aak(KeyValuePair<string, List<Minolin.DeviceConsole.Service.PlugIn.CategoryDevice>> k)
    		{
    			// Each dictionary entry is searched separately, so a matching device is looked for
    			// under every key.
    			Minolin.DeviceConsole.Service.PlugIn.CategoryDevice device = k.Value.FirstOrDefault((aai ?? (aai = new Func<Minolin.DeviceConsole.Service.PlugIn.CategoryDevice, bool>(aal))));
    			// Entries whose lists hold no matching device add nothing.
    			if(device == null)
    			{
    				return;
    			}
    			device.IdentificationTypes.ForEach((aaj ?? (aaj = new Action<Minolin.DeviceConsole.Service.PlugIn.DeviceIdentificationType>(aam))));
    		}
    		internal bool aal(Minolin.DeviceConsole.Service.PlugIn.CategoryDevice s) => s.ID == n.CategotyID;
    		/// <summary>
    		/// Adds t only if it is not already present, so the same type offered by several
    		/// devices appears once; the comparison is by numeric value through aj.
    		/// </summary>
    		internal void aam(Minolin.DeviceConsole.Service.PlugIn.DeviceIdentificationType t)
    		{
                aj a = new aj();
                a.t = t;
                if(!n.IdentificationTypes.Any(new Func<ClientSocket.DeviceIdentificationType, bool>(a.aan)))
    			{
    				n.IdentificationTypes.Add((ClientSocket.DeviceIdentificationType)a.t);
    			}
    		}
    	}
    	private sealed class aj
    	{
    		public PlugIn.DeviceIdentificationType t;
    		/// <summary>
    		/// Compares across the two enum types by their int values.
    		/// </summary>
    		internal bool aan(ClientSocket.DeviceIdentificationType p) => (int)p == (int)t;
    	}
    	private sealed class ak
    	{
    		public ClientSocketService.OnGetSupportedStandardTrafficTypesEventArgs e;
    		public MinolinDeviceConsoleService aao;
    		/// <summary>
    		/// Loads the plug-in for e.DeviceTypeID and asks it for its standard traffic types;
    		/// userID and hasNullAccess are not used here. Each stage has its own failure code:
    		/// database lookup, plug-in creation, BeginOperation, then the query.
    		/// </summary>
    		internal Minolin.DeviceConsole.ClientSocket.Result aap(int userID, bool hasNullAccess)
    		{
    			Minolin.DeviceConsole.Service.PlugIn.IDevicePlugIn device = null;
    			string key = string.Empty;
    			List<Minolin.DeviceConsole.Service.PlugIn.TrafficType> items;
    			Minolin.DeviceConsole.ClientSocket.Result result2;
    			try
    			{
    				// Any exception from the lookup, including a null key reaching ToString, ends
    				// the request as DatabaseError.
    				key = new ServiceDataSetTableAdapters.DeviceTypeTableAdapter().GetDeviceTypePlugInKey(e.DeviceTypeID).ToString();
    			}
    			catch(Exception ex)
    			{
    				Program.Logger.AddLog("Database error", ex, LoggingLevel.Major);
                    return ClientSocket.Result.DatabaseError;
    			}
    			try
    			{
    				device = aao.prvPlugInFactory.CreatePlugInInstance(key);
    			}
    			catch(Exception ex2)
    			{
    				Program.Logger.AddLog("GetSupportedStandardTrafficTypes", ex2);
                    return ClientSocket.Result.ErrorInLoadPlugIn;
    			}
    			// The plug-in result is cast through byte to the client Result, so equal numeric
    			// codes mean the same outcome.
    			var result4 = (Minolin.DeviceConsole.ClientSocket.Result)((byte)device.BeginOperation());
    			if (result4 != ClientSocket.Result.OK)
    			{
    				result2 = result4;
    			}
    			else
    			{
    				result4 = (Minolin.DeviceConsole.ClientSocket.Result)((byte)device.GetSupportedStandardTrafficTypes(out items));
    				if (result4 != ClientSocket.Result.OK)
    				{
    					result2 = result4;
    				}
    				else
    				{
    					// On the OK path the operation is ended before the list is converted.
    					device.EndOperation();
    					// Each plug-in traffic type is cast by value to the client enum.
    					e.TrafficTypes = (from n in items select (Minolin.DeviceConsole.ClientSocket.TrafficType)n).ToList();
    					result2 = result4;
    				}
    			}
    			return result2;
    		}
    	}
    	private sealed class am
    	{
    		public ClientSocketService.OnGetDeviceConnectionStateEventArgs e;
    		public MinolinDeviceConsoleService aar;
    		/// <summary>
    		/// Builds one status per requested device ID, based on access rights, loaded plug-ins
    		/// and license keys. One opened connection is given to both adapters so every lookup in
    		/// the loop reuses it. The finally block closes it on every exit after a successful
    		/// open.
    		/// </summary>
    		internal Minolin.DeviceConsole.ClientSocket.Result aas(int userID, bool hasNullAccess)
    		{
    			Minolin.DeviceConsole.Service.PlugIn.IDevicePlugIn device = null;
    			// Reset first so the args hold an empty list even when the method returns early.
    			e.DeviceStatues = (new List<Minolin.DeviceConsole.ClientSocket.DeviceStatus>());
    			var deviceTa = new ServiceDataSetTableAdapters.DeviceTableAdapter();
                var deviceTypeTa = new ServiceDataSetTableAdapters.DeviceTypeTableAdapter();
                var con = deviceTa.Connection;
    			try
    			{
    				con.Open();
    			}
    			catch(Exception ex)
    			{
    				Program.Logger.AddLog("Connot open connection", ex);
                    return ClientSocket.Result.DatabaseConnectionError;
    			}
                deviceTypeTa.Connection = con;
    			try
    			{
    				// Example: IDs [5, 7], where 5 is loaded and licensed and 7 is not loaded but
    				// its type is licensed. The list gets one entry, device 5 with its live
    				// ConnectionState; 7 gets no entry.
    				foreach (int deviceId in e.DeviceIDs)
    				{
    					// The per-device try means one failing ID is logged and skipped without a
    					// status, while later IDs are still checked.
    					try
    					{
    						if (aar.CheckUserDeviceAccess(userID, hasNullAccess, deviceId, deviceTa))
    						{
                                e.DeviceStatues.Add(new DeviceStatus { DeviceID = deviceId, State = ClientSocket.DeviceConnectionState.NoAccess });
                            }
    						else
    						{
    							// A device with no loaded plug-in only gets a NoPlugInLicense
    							// status when its type's key is not licensed. If the key is
    							// licensed, no status is added, and a log entry is written only
    							// when the row's Status is true.
    							if (!aar.prvPlugIns.ContainsKey(deviceId))
    							{
                                    var deviceRow = deviceTa.GetFilteredDevices(deviceId, null, null, null).FirstOrDefault();
                                    if (deviceRow != null)
                                    {
                                        var type = deviceTypeTa.GetFilteredDeviceTypes(deviceRow.DeviceTypeID).FirstOrDefault();
                                        if (type != null)
                                        {
                                            if (!aar.prvLicensePlugInsKeys.Any(n => n == type.PlugInKey))
                                            {
                                                this.e.DeviceStatues.Add(new DeviceStatus { DeviceID = deviceId, State = ClientSocket.DeviceConnectionState.NoPlugInLicense });
                                            }
                                            else
                                            {
                                                if (deviceRow.Status)
                                                {
                                                    Program.Logger.AddLog("GetDeviceConnectionState : There is Licence But there is no Plugin", LoggingLevel.Moderate);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
    							{
    								// Assigned to the shared local that the license lambda on the
    								// next line reads.
    								device = aar.prvPlugIns[deviceId].Device;
    								if (!aar.prvLicensePlugInsKeys.Any(n => device.PlugInKey == n))
    								{
                                        this.e.DeviceStatues.Add(new DeviceStatus { DeviceID = deviceId, State = ClientSocket.DeviceConnectionState.NoPlugInLicense });
                                    }
    								else
    								{
    									this.e.DeviceStatues.Add(new DeviceStatus { DeviceID = deviceId, State = device.ConnectionState });
    								}
    							}
                            }
    					}
    					catch(Exception ex2)
    					{
    						Program.Logger.AddLog("Device check state", ex2);
    					}
    				}
    			}
    			catch(Exception ex3)
    			{
    				// Reached for failures outside the per-device try, such as enumerating
    				// e.DeviceIDs; they are reported as DatabaseError.
    				Program.Logger.AddLog("OnGetDeviceConnectionState", ex3);
                    return ClientSocket.Result.DatabaseError;
    			}
    			finally
    			{
    				con.Close();
    			}
                return ClientSocket.Result.OK;
    		}
    	}
    	private sealed class an
    	{
    		/// <summary>
    		/// Holds one plug-in so aau can test a license key against its PlugInKey.
    		/// </summary>
    		public Drp.IDevicePlugIn device;
    		public Func<string, bool> aat;
    		internal bool aau(string n) => device.PlugInKey == n;
    	}
    	private sealed class ao
    	{
    		public Drc.DeviceTypeRow type;
    		/// <summary>
    		/// Tests whether a license key equals the captured device type's plug-in key.
    		/// </summary>
    		internal bool aav(string n) => n == type.PlugInKey;
    	}
    	private sealed class au
    	{
    		public ClientSocketService.OnGetSupportedIdentificationTypesEventArgs e;
    		public MinolinDeviceConsoleService abe;
    		/// <summary>
    		/// Same key lookup and plug-in creation as aap, but it calls
    		/// GetSupportedIdentificationTypes without BeginOperation. e.Types is set only on OK,
    		/// and the plug-in's result is returned in either case.
    		/// </summary>
    		internal Minolin.DeviceConsole.ClientSocket.Result abf(int userID, bool hasNullAccess)
    		{
    			Minolin.DeviceConsole.Service.PlugIn.IDevicePlugIn device = null;
    			string key = string.Empty;
    			List<Minolin.DeviceConsole.Service.PlugIn.DeviceIdentificationType> items;
    			Minolin.DeviceConsole.ClientSocket.Result result2;
    			try
    			{
    				key = new ServiceDataSetTableAdapters.DeviceTypeTableAdapter().GetDeviceTypePlugInKey(e.DeviceTypeID).ToString();
    			}
    			catch(Exception ex)
    			{
    				Program.Logger.AddLog("Database error", ex, LoggingLevel.Major);
                    return ClientSocket.Result.DatabaseError;
    			}
    			try
    			{
    				device = abe.prvPlugInFactory.CreatePlugInInstance(key);
    			}
    			catch(Exception ex2)
    			{
    				Program.Logger.AddLog("GetSupportedIdentificationTypes", ex2);
                    return ClientSocket.Result.ErrorInLoadPlugIn;
    			}
    			var result4 = (Minolin.DeviceConsole.ClientSocket.Result)((byte)device.GetSupportedIdentificationTypes(out items));
    			if (result4 == ClientSocket.Result.OK)
    			{
    				// Each plug-in identification type is cast by value to the client enum.
    				this.e.Types = (from n in items select (Minolin.DeviceConsole.ClientSocket.DeviceIdentificationType)n).ToList();
    			}
    			result2 = result4;
    			return result2;
    		}
    	}
    	private sealed class av
    	{
    		public ClientSocketService.OnGetCustomTrafficTypesEventArgs e;
    		public MinolinDeviceConsoleService abg;
    		/// <summary>
    		/// Loads the plug-in for e.DeviceTypeID and reports its custom traffic types, keeping
    		/// only each type's Code in e.CustomIDs.
    		/// </summary>
    		internal Minolin.DeviceConsole.ClientSocket.Result abh(int userID, bool hasNullAccess)
    		{
    			Minolin.DeviceConsole.Service.PlugIn.IDevicePlugIn device = null;
    			string key = string.Empty;
    			List<Minolin.DeviceConsole.Service.PlugIn.CustomTrafficType> items;
    			Minolin.DeviceConsole.ClientSocket.Result result2;
    			try
    			{
    				key = new ServiceDataSetTableAdapters.DeviceTypeTableAdapter().GetDeviceTypePlugInKey(e.DeviceTypeID).ToString();
    			}
    			catch(Exception ex)
    			{
    				Program.Logger.AddLog("Database error", ex, LoggingLevel.Major);
                    return ClientSocket.Result.DatabaseError;
    			}
    			try
    			{
    				device = abg.prvPlugInFactory.CreatePlugInInstance(key);
    			}
    			catch(Exception ex2)
    			{
    				Program.Logger.AddLog("GetCustomTrafficTypes", ex2);
                    return ClientSocket.Result.ErrorInLoadPlugIn;
    			}
    			// On a non-OK result e.CustomIDs is left as it was, and the plug-in's code is
    			// passed back.
    			var result4 = (Minolin.DeviceConsole.ClientSocket.Result)((byte)device.GetCustomTrafficTypes(out items));
    			if (result4 == ClientSocket.Result.OK)
    			{
    				this.e.CustomIDs = ((from n in items select n.Code).ToList());
    			}
    			result2 = result4;
    			return result2;
    		}
    	}
    	private sealed class az
    	{
    		public MinolinDeviceConsoleService abp;
    		public ClientSocketService.OnGetDeviceSettingSchemaEventArgs e;
    		public Func<DeviceProfile, bool> abq;
    		/// <summary>
    		/// Tries two sources for the schema. The first is a loaded device profile whose
    		/// DeviceTypeID equals e.DeviceType. Only when none exists does it look up the type row
    		/// and create a new plug-in from its key. No device type row gives InvalidPlugInKey.
    		/// </summary>
    		internal Minolin.DeviceConsole.ClientSocket.Result abr(int userID, bool hasNullAccess)
    		{
    			// When several loaded devices share the type, whichever the dictionary enumerates
    			// first is used.
    			var existedDevice = abp.prvPlugIns.Values.FirstOrDefault(abq ?? (abq = new Func<DeviceProfile, bool>(abs)));
    			PlugIn.SettingInfo specialInfo;
    			if (existedDevice != null)
    			{
    				try
    				{
    				    var result = existedDevice.Device.GetSpecialSettingSchema(this.e.Culture, out specialInfo);
    				    if (result == Ppc.Result.OK)
    				    {
    				        // A schema missing either list is replaced by empty lists, so the
    				        // client always gets non-null collections after an OK result.
    				        if (specialInfo != null && specialInfo.SettingCategorys != null && specialInfo.SettingItems != null)
    				        {
    				            e.SettingSchema = Helper.ToServiceSettingInfo(specialInfo);
    				        }
    				        else
    				        {
    				            e.SettingSchema = new ClientSocket.SettingInfo
    				            {
    				                SettingCategorys = new List<ClientSocket.SettingCategory>(),
    				                SettingItems = new List<ClientSocket.SettingItem>()
    				            };
    				        }
    				    }
    				    // On a non-OK result from a loaded device, SettingSchema is left untouched
    				    // and the plug-in's code is returned.
    				    return (Minolin.DeviceConsole.ClientSocket.Result)((byte)result);
    				}
    				catch (Exception ex)
    				{
    					Program.Logger.AddLog("GetSpecialSettingSchema", ex, LoggingLevel.Major);
                        return ClientSocket.Result.Error;
    				}
    			}
    			var deviceTypeTableAdapter = new ServiceDataSetTableAdapters.DeviceTypeTableAdapter();
    			// Filters device types by e.DeviceType and maps the first row to the client
    			// DeviceType.
    			var deviceType = deviceTypeTableAdapter.GetFilteredDeviceTypes(this.e.DeviceType).Select(ag.qe ?? (ag.qe = new Func<ServiceDataSet.DeviceTypeRow, Minolin.DeviceConsole.ClientSocket.DeviceType>(ag.mb.xe))).FirstOrDefault();
    			if (deviceType != null)
    			{
    				try
    				{
    					Minolin.DeviceConsole.Service.PlugIn.IDevicePlugIn device = null;
    					device = abp.prvPlugInFactory.CreatePlugInInstance(deviceType.PlugInKey);
    					if (device != null)
    					{
    						var result4 = device.GetSpecialSettingSchema(this.e.Culture, out specialInfo);
    						// Unlike the loaded-device path, a non-OK result here still sets the
    						// empty schema before the plug-in's code is returned.
    						if (result4 == Ppc.Result.OK && specialInfo.SettingItems != null && specialInfo.SettingCategorys != null)
    						{
    							e.SettingSchema = Helper.ToServiceSettingInfo(specialInfo);
    						}
    						else
    						{
    							e.SettingSchema = new ClientSocket.SettingInfo
    							{
    								SettingCategorys = new List<ClientSocket.SettingCategory>(),
    								SettingItems = new List<ClientSocket.SettingItem>()
    							};
    						}
    						return (Minolin.DeviceConsole.ClientSocket.Result)((byte)result4);
    					}
    					// The factory returned no instance, which gives a generic Error.
    					Program.Logger.AddLog("GetDeviceSettingSchema Can not Create Device Instance", LoggingLevel.Moderate);
                        return ClientSocket.Result.Error;
    				}
    				catch (Exception ex2)
    				{
    					Program.Logger.AddLog("GetDeviceSettingSchema DeviceType Not Find in database", ex2);
                        return ClientSocket.Result.Error;
    				}
    			}
    			return ClientSocket.Result.InvalidPlugInKey;
    		}
    		/// <summary>
    		/// Matches profiles by the device type requested in e.
    		/// </summary>
    		internal bool abs(DeviceProfile n) => n.DeviceTypeID == e.DeviceType;
    	}
    	private sealed partial class ba
    	{
    		/// <summary>
    		/// Gives the handler access to the service instance alongside the setting request args.
    		/// </summary>
    		public MinolinDeviceConsoleService abt;
    		public ClientSocketService.OnSetGeneralSettingEventArgs e;
    	}
    }
}
