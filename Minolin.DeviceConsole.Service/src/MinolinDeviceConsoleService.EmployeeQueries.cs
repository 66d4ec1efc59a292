/*
 * Client-socket event handlers that read employee records, change employee codes, and store or
 * load transfer templates, the card pattern and the reset system settings. Each handler passes a
 * delegate and its event args to RunWithCheck. The delegate receives the caller's user ID and
 * null-access flag, writes its output into the event args, and returns a Result. The employee
 * handlers open the table adapter's connection, check the caller's access, query, and close the
 * connection in a finally block. Templates and the card pattern are stored as Base64
 * BinaryFormatter blobs in named settings rows, and TransferTemplateBinder limits which types can
 * be read back.
 */
using Solmevel;
using static Solmevel.ProgramHelper;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel.Security;
using System.ServiceModel.Web;
using System.ServiceProcess;
using Solmevel.ServiceModel;
using Solmevel.PlugInManagement;
using Minolin.Form.Activation.Socket;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Result = Minolin.DeviceConsole.ClientSocket.Result;
using SettingInfo = Minolin.DeviceConsole.ClientSocket.SettingInfo;
using Setting = Minolin.DeviceConsole.ClientSocket.Setting;
using ConnectionState = System.Data.ConnectionState;
using Entity = Minolin.DeviceConsole.DbOperation.Entity;
using Action = Minolin.DeviceConsole.DbOperation.Action;
namespace Minolin.DeviceConsole.Service
{
	public partial class MinolinDeviceConsoleService : ServiceBase
	{
		#region Event

		/// <summary>
		/// Sets e.IsActive from the employee's status. Returns DatabaseNotConnected if the
		/// connection cannot be opened, AccessUserToEmployeeNotAllowed if the access check fails,
		/// SettingNotFound for a null status, and SqlError for any exception after opening.
		/// </summary>
		void prvClientSocketService_OnGetEmployeeStatus(object sender, ClientSocketService.OnGetEmployeeStatusEventArgs e)
		{
			RunWithCheck(delegate (int userID, bool hasNullAccess)
			{
				EmployeeTableAdapter employeeAdapter = new EmployeeTableAdapter();
				SqlConnection connection = employeeAdapter.Connection;
				try
				{
					connection.Open();
				}
				catch (Exception ex)
				{
					Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Debug);
					return Result.DatabaseNotConnected;
				}
				// Opening and closing here keeps the adapter's queries on one connection until the
				// finally block closes it.
				if (connection.State == ConnectionState.Open)
				{
					try
					{
						// User ID 1 skips the access check entirely. Any other user needs a
						// nonzero direct-access count. If that count is zero, the null-group count
						// is used instead, but only when hasNullAccess is true.
						if (userID != 1)
						{
							if (Convert.ToInt32(employeeAdapter.CheckUserHasAccessEmployee(e.EmployeeID, userID)) == 0)
							{
								if (hasNullAccess)
								{
									if (employeeAdapter.CheckUserHasAccessEmployeeByNullGroup(e.EmployeeID) == 0)
									{
										return Result.AccessUserToEmployeeNotAllowed;
									}
								}
								else
								{
									return Result.AccessUserToEmployeeNotAllowed;
								}
							}
						}


						// A null status means no usable row for this employee, so it is reported
						// as SettingNotFound rather than as inactive.
						bool? result = employeeAdapter.GetEmployeeStatus(e.EmployeeID);
						if (result == null)
						{
							return Result.SettingNotFound;
						}
						e.IsActive = result.Value;
					}
					catch (Exception ex)
					{
						Program.Logger.AddLog("OnGetEmployeeStatus", ex, LoggingLevel.Exeption);
						return Result.SqlError;
					}
					finally
					{
						connection.Close();
					}
				}
				return Result.Correct;
			}, e);
		}

		/// <summary>
		/// Fills the employee's fields, access group and per-device settings into e. The access
		/// check is the same as in OnGetEmployeeStatus. Apart from DatabaseNotConnected and the
		/// access denial, any failure is reported as SqlError.
		/// </summary>
		void prvClientSocketService_OnGetEmployee(object sender, ClientSocketService.OnGetEmployeeEventArgs e)
		{
			RunWithCheck(delegate (int userID, bool hasNullAccess)
			{
				EmployeeTableAdapter employeeAdapter = new EmployeeTableAdapter();
				SqlConnection connection = employeeAdapter.Connection;
				try
				{
					connection.Open();
				}
				catch (Exception ex)
				{
					Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Debug);
					return Result.DatabaseNotConnected;
				}
				if (connection.State == ConnectionState.Open)
				{
					try
					{

						if (userID != 1)
						{
							if (Convert.ToInt32(employeeAdapter.CheckUserHasAccessEmployee(e.EmployeeID, userID)) == 0)
							{
								if (hasNullAccess)
								{
									if (employeeAdapter.CheckUserHasAccessEmployeeByNullGroup(e.EmployeeID) == 0)
									{
										return Result.AccessUserToEmployeeNotAllowed;
									}
								}
								else
								{
									return Result.AccessUserToEmployeeNotAllowed;
								}
							}
						}
						// Take(1) and the break at the end of the loop body mean only the first
						// matching row is used. If no row matches, e is left unfilled and the
						// handler still returns Correct.
						foreach (ServiceDataSet.EmployeeRow row in employeeAdapter.GetEmployeeByIdEmployee(e.EmployeeID).Take(1))
						{
							e.Code = row.Code;
							e.Name = row.Name;
							if (!row.IsCardIDNull())
								e.CardID = (ulong)row.CardID;
							e.IsAdmin = row.IsAdmin;
							if (!row.IsGroupIDNull())
								e.GroupID = row.GroupID;
							if (!row.IsPasswordNull())
								e.Password = row.Password;
							e.AccessGroups = new List<EmployeeAccessGroup>();

							// The parent chain is fetched once on the already open connection and
							// copied into each AccessGroup built below.
							List<EntityName> parents = AccessGroupHelper.GetAccessGroupParent(connection, row.AccessGroupID, null);
							// If several access-group rows come back, each one overwrites
							// e.AccessGroup, so the last row wins.
							foreach (ServiceDataSet.AccessGroupRow accessGroupRow in new AccessGroupTableAdapter().GetAccessGroupRowByIdAccessGroup(row.AccessGroupID))
							{

								AccessGroup accessGroup = new AccessGroup()
								{
									AccessGroupID = accessGroupRow.AccessGroupID,
									AccessGroupName = accessGroupRow.Name
								};
								foreach (EntityName item in parents)
								{
									accessGroup.AccessGroupParents.Add(new EntityName()
									{
										ID = item.ID,
										Name = item.Name
									});
								}
								e.AccessGroup = accessGroup;
							}
							// AccessGroups always gets exactly one entry, named after
							// e.AccessGroup. Its Settings list is filled at the end of this loop
							// body.
							e.AccessGroups.Add(new EmployeeAccessGroup()
							{
								AccessGroupName = e.AccessGroup.AccessGroupName,
								Settings = new List<SettingInfo>()
							});
							// Each tuple holds a stored setting row's UniqueDeviceType, RowOrder
							// and Order. These are used only to choose and order the plug-in
							// settings below.
							List<Tuple<string, int, int>> settingInfos = new List<Tuple<string, int, int>>();
							foreach (ServiceDataSet.EmployeeSettingRow employeeInfoRow in employeeAdapter.GetEmployeeSettingByIdEmployee(e.EmployeeID))
							{
								settingInfos.Add(new Tuple<string, int, int>(employeeInfoRow.UniqueDeviceType, employeeInfoRow.RowOrder, employeeInfoRow.Order));
							}
							Dictionary<string, SettingInfo> settings = new Dictionary<string, SettingInfo>();
							// One plug-in instance is created per licensed key and asked for this
							// employee's info. Results are kept only when the info is non-null and
							// the result is Correct.
							foreach (string key in prvLicensePlugInsKeys)
							{
								IDevicePlugIn plugIn = prvPlugInFactory.CreatePlugInInstance(key);
								PlugIn.SettingInfo info;
								var plugInResult = plugIn.GetEmployeesInfo(e.EmployeeID, e.Culture, out info);
								if (info != null &&
									plugInResult == PlugIn.Result.Correct)
								{
									// When two plug-ins report the same UniqueDeviceType, the
									// first one enumerated is kept.
									if (!settings.ContainsKey(info.UniqueDeviceType))
									{
										settings.Add(info.UniqueDeviceType, info.ToServiceSettingInfo());
									}
								}
							}

							Dictionary<string, SettingInfo> orderList = new Dictionary<string, SettingInfo>();
							var tmpSettignInfo = new List<Tuple<Tuple<string, int, int>, SettingInfo>>();
							// Only stored rows whose device type a plug-in returned are kept,
							// sorted by RowOrder and then Order. For example, rows ("A",2,1),
							// ("B",1,5) and ("C",1,2), with plug-in settings only for A and B,
							// yield B then A. C is dropped.
							foreach (var Item1 in from t in settingInfos where settings.ContainsKey(t.Item1) orderby t.Item2 ascending, t.Item3 ascending select t)
							{
								tmpSettignInfo.Add(new Tuple<Tuple<string, int, int>, SettingInfo>(Item1, settings[Item1.Item1]));
							}
							// Two stored rows with the same device type add the same SettingInfo
							// twice.
							e.AccessGroups[0].Settings.AddRange(tmpSettignInfo.OrderBy(p => p.Item1.Item2).ThenBy(p=>p.Item1.Item3).Select(p=>p.Item2));
							break;
						}
					}
					catch (Exception ex)
					{
						Program.Logger.AddLog("OnGetEmployee", ex, LoggingLevel.Exeption);
						return Result.SqlError;
					}
					finally
					{
						connection.Close();
					}
				}
				return Result.Correct;
			}, e);
		}

		/// <summary>
		/// Lists the employees returned by SelectempolyeeByParentID for e.EmployeeID. Access is
		/// checked with the parent variants of the employee access queries, with the same user-1
		/// and null-group rules as the single-employee handlers.
		/// </summary>
		void prvClientSocketService_OnGetSummaryEmployees(object sender, ClientSocketService.OnGetSummaryEmployeesEventArgs e)
		{
			RunWithCheck(delegate (int userID, bool hasNullAccess)
			{
				EmployeeTableAdapter employeeAdapter = new EmployeeTableAdapter();
				SqlConnection connection = employeeAdapter.Connection;
				try
				{
					connection.Open();
				}
				catch (Exception ex)
				{
					Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Debug);
					return Result.DatabaseNotConnected;
				}
				if (connection.State == ConnectionState.Open)
				{
					try
					{

						if (userID != 1)
						{
							if (Convert.ToInt32(employeeAdapter.CheckUserHasAccessEmployeeParent(e.EmployeeID, userID)) == 0)
							{
								if (hasNullAccess)
								{
									if (employeeAdapter.CheckUserHasAccessEmployeeParentByNullGroup(e.EmployeeID) == 0)
									{
										return Result.AccessUserToEmployeeNotAllowed;
									}
								}
								else
								{
									return Result.AccessUserToEmployeeNotAllowed;
								}
							}
						}

						// The list is created before the query, so a parent with no children
						// yields an empty list rather than null.
						e.SummaryEmployees = new List<SummaryEmployee>();
						foreach (ServiceDataSet.SelectempolyeeByParentIDRow selectempolyeeByParentIDRow in employeeAdapter.SelectempolyeeByParentID(e.EmployeeID))
						{
							e.SummaryEmployees.Add(new SummaryEmployee()
							{
								EmployeeID = selectempolyeeByParentIDRow.EntityID,
								Code = selectempolyeeByParentIDRow.Code,
								Name = selectempolyeeByParentIDRow.Name
							});
						}
					}
					catch (Exception ex)
					{
						Program.Logger.AddLog("OnGetSummaryEmployees", ex, LoggingLevel.Exeption);
						return Result.SqlError;
					}
					finally
					{
						connection.Close();
					}
				}
				return Result.Correct;
			}, e);
		}

		/// <summary>
		/// Builds the extra-property schema from every licensed plug-in. It needs no database
		/// connection, and any exception, including one from a plug-in, returns Incorrect.
		/// </summary>
		void prvClientSocketService_OnGetEmployeeExtraPropartySchema(object sender, ClientSocketService.OnGetEmployeeExtraPropartySchemaEventArgs e)
		{
			RunWithCheck(delegate (int userID, bool hasNullAccess)
			{
				try
				{
					Dictionary<string, SettingInfo> settings = new Dictionary<string, SettingInfo>();
					foreach (string key in prvLicensePlugInsKeys)
					{
						IDevicePlugIn plugIn = prvPlugInFactory.CreatePlugInInstance(key);
						PlugIn.SettingInfo info;
						var plugInResult = plugIn.GetEmployeeExtraPropartySchema(e.Culture, out info);
						if (info != null &&
							plugInResult == PlugIn.Result.Correct)
						{
							// Deduplicates by UniqueDeviceType so each device type contributes one
							// schema entry. The first plug-in that reports a type wins.
							if (!settings.ContainsKey(info.UniqueDeviceType))
							{
								settings.Add(info.UniqueDeviceType, info.ToServiceSettingInfo());
							}
						}
					}
					e.ExtraProparty = settings.Values.ToList();
				}
				catch (Exception ex)
				{
					Program.Logger.AddLog("GetEmployeeExtraPropartySchema", ex, LoggingLevel.Exeption);
					return Result.Incorrect;
				}
				return Result.Correct;
			}, e);
		}

		/// <summary>
		/// Renames employee codes in bulk and reports a Result per requested change in
		/// e.ResultChanges. The handler itself returns Correct even when some items are rejected as
		/// duplicates.
		/// </summary>
		private void PrvClientSocketService_OnChangeEmployeeCodes(object sender, ClientSocketService.OnChangeEmployeeCodesEventArgs e)
		{
			RunWithCheck(delegate (int userID, bool hasNullAccess)
			{
				EmployeeTableAdapter employeeAdapter = new EmployeeTableAdapter();
				DeviceEmployeeSuccessFullLogTableAdapter deviceEmployeeSuccessFullLogAdapter = new DeviceEmployeeSuccessFullLogTableAdapter();
				ServiceDataSet.EmployeeDataTable employees = employeeAdapter.GetEmployees();
				List<long> code = new List<long>();
				// Collects the codes of employees that are not being renamed in this request. A
				// new code conflicts only with one of these.
				foreach (var Item in employees)
				{
					if (!e.Codes.Any(n => n.Code == Item.Code))
						code.Add(Item.Code);
				}

				e.ResultChanges = new List<ChangeEmployeeCodeResult>();
				foreach (ChangeEmployeeCode item in e.Codes)
				{
					// With existing codes 10, 20 and 30 and changes 10→20 and 20→40, the list
					// holds only 30. Both changes are applied, while 10→30 would get
					// EmployeeCodeDuplicate.
					if (!code.Contains(item.NewCode))
					{
						employeeAdapter.UpdateEmployeeCode(item.NewCode, item.Code);
						e.ResultChanges.Add(new ChangeEmployeeCodeResult()
						{
							Code = item.Code,
							Result = Result.Correct
						});
					}
					else
					{
						e.ResultChanges.Add(new ChangeEmployeeCodeResult()
						{
							Code = item.Code,
							Result = Result.EmployeeCodeDuplicate
						});
					}
				}
				return Result.Correct;

			}, e);
		}
		/// <summary>
		/// Persists e.TransferTemplates in the "TransferTemplates" setting and refreshes the
		/// in-memory enabled list. Null input returns ErrorValueSetting, and any exception returns
		/// SqlError.
		/// </summary>
		private void PrvClientSocketService_OnSetTransferTemplates(object sender, ClientSocketService.OnSetTransferTemplatesEventArgs e)
		{
			RunWithCheck(delegate (int userID, bool hasNullAccess)
			{
				SettingsTableAdapter settingAdappter = new SettingsTableAdapter();
				SqlConnection connection = settingAdappter.Connection;
				try
				{
					if (e.TransferTemplates != null)
					{
						using (MemoryStream stream = new MemoryStream())
						{
							BinaryFormatter serializer = new BinaryFormatter();
							serializer.Serialize(stream, e.TransferTemplates);
							string Template = Convert.ToBase64String(stream.ToArray());
							// UpdateSetting returns the affected row count. Zero means the row
							// does not exist yet, so an insert is tried, and SettingNotFound is
							// returned only if the insert also affects no rows.
							if (settingAdappter.UpdateSetting(Template, "TransferTemplates") == 0)
							{
								if (settingAdappter.InsertSetting(Template, Template, "TransferTemplates") == 0)
								{
									Program.Logger.AddLog("Setting TemplateTransffer not found", LoggingLevel.Warning);
									return Result.SettingNotFound;
								}
							}
						}
						// The cached prvTransferTemplates keeps only templates with IsEnable set.
						// It is replaced only after the stored value was written.
						prvTransferTemplates = e.TransferTemplates.Where(n => n.IsEnable).ToList();
					}
					else
					{
						return Result.ErrorValueSetting;
					}
				}
				catch (Exception ex)
				{
					Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Exeption);
					return Result.SqlError;
				}
				return Result.Correct;
			}, e);
		}
		
		/// <summary>
		/// Loads the "TransferTemplates" setting into e.TransferTemplates. A missing row, a null
		/// value or a blank value yields an empty list rather than null.
		/// </summary>
		private void PrvClientSocketService_OnGetTransferTemplates(object sender, ClientSocketService.OnGetTransferTemplatesEventArgs e)
		{
			RunWithCheck(delegate (int userID, bool hasNullAccess)
			{
				SettingsTableAdapter settingAdappter = new SettingsTableAdapter();
				SqlConnection connection = settingAdappter.Connection;
				try
				{
					ServiceDataSet.SettingsRow templates = settingAdappter.GetSetting("TransferTemplates").FirstOrDefault();
					if (templates != null)
					{
						if (templates.Value != null && !string.IsNullOrEmpty(templates.Value.Trim()))
						{

							byte[] bytes = Convert.FromBase64String(templates.Value);
							BinaryFormatter deserializer = new BinaryFormatter();
							// The binder rejects any type in the stream that IsAllowed refuses. A
							// rejection, bad Base64, or a root object that is not
							// List<TransfferTemplate> throws and is reported as SqlError.
							deserializer.Binder = new TransferTemplateBinder();
							using (MemoryStream stream = new MemoryStream(bytes))
							{
								e.TransferTemplates = (List<TransfferTemplate>)deserializer.Deserialize(stream);
							}
						}
						else
						{
							e.TransferTemplates = new List<TransfferTemplate>();
						}
					}
					else
					{
						e.TransferTemplates = new List<TransfferTemplate>();
					}
				}
				catch (Exception ex)
				{
					Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Exeption);
					return Result.SqlError;
				}
				return Result.Correct;
			}, e);
		}

		/// <summary>
		/// Stores e.CardPattern in the "CardPattern" setting, using the same serialize,
		/// update-then-insert sequence as the template setter. Unlike that setter, it keeps no
		/// in-memory copy.
		/// </summary>
		private void PrvClientSocketService_OnSetCardPattern(object sender, ClientSocketService.OnSetCardPatternEventArgs e)
		{
			RunWithCheck(delegate (int userID, bool hasNullAccess)
			{
				SettingsTableAdapter settingAdappter = new SettingsTableAdapter();
				SqlConnection connection = settingAdappter.Connection;
				try
				{
					if (e.CardPattern != null)
					{
						using (MemoryStream stream = new MemoryStream())
						{
							BinaryFormatter serializer = new BinaryFormatter();
							serializer.Serialize(stream, e.CardPattern);
							string cardPattern = Convert.ToBase64String(stream.ToArray());
							if (settingAdappter.UpdateSetting(cardPattern, "CardPattern") == 0)
							{
								if (settingAdappter.InsertSetting(cardPattern, cardPattern, "CardPattern") == 0)
								{
									Program.Logger.AddLog("Setting CardPattern not found", LoggingLevel.Warning);
									return Result.SettingNotFound; 
								}
							}
						}
					}
					else
					{
						return Result.ErrorValueSetting;
					}
				}
				catch (Exception ex)
				{
					Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Exeption);
					return Result.SqlError;
				}
				return Result.Correct;
			}, e);
		}

		/// <summary>
		/// Loads the "CardPattern" setting into e.CardPattern. A missing or blank stored value
		/// gives null rather than an error.
		/// </summary>
		void PrvClientSocketService_OnGetCardPattern(object sender, ClientSocketService.OnGetCardPatternEventArgs e)
		{
			RunWithCheck(delegate (int userID, bool hasNullAccess)
			{
				SettingsTableAdapter settingAdappter = new SettingsTableAdapter();
				try
				{
					ServiceDataSet.SettingsRow templates = settingAdappter.GetSetting("CardPattern").FirstOrDefault();
					if (templates != null)
					{
						if (templates.Value != null && !string.IsNullOrEmpty(templates.Value.Trim()))
						{

							byte[] bytes = Convert.FromBase64String(templates.Value);
							BinaryFormatter deserializer = new BinaryFormatter();
							// The template binder is reused, so every type in the stored pattern
							// must pass the same IsAllowed check.
							deserializer.Binder = new TransferTemplateBinder();
							using (MemoryStream stream = new MemoryStream(bytes))
							{
								e.CardPattern = (CardPattern)deserializer.Deserialize(stream);
							}
						}
						else
						{
							e.CardPattern = null;
						}
					}
					else
					{
						e.CardPattern = null;
					}
				}
				catch (Exception ex)
				{
					Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Exeption);
					return Result.SqlError;
				}
				return Result.Correct;
			}, e);
		}

		/// <summary>
		/// Resets all settings and returns the new values in e.Setting. The reset, the reads and
		/// the audit log entry share one transaction, so they commit or roll back together.
		/// </summary>
		void prvClientSocketService_OnResetSetting(object sender, ClientSocketService.OnResetSettingEventArgs e)
		{
			RunWithCheck(delegate (int userID, bool hasNullAccess)
			{
			
				SettingsTableAdapter settingAdapter = new SettingsTableAdapter();
				SqlConnection connection = settingAdapter.Connection;

				try
				{
					connection.Open();
				}
				catch (Exception ex)
				{
					Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Exeption);
					return Result.DatabaseNotConnected;
				}
				// Assigning the transaction to the adapter makes ResetSetting and GetSettings run
				// inside it, on the connection opened above.
				SqlTransaction transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);
				settingAdapter.Transaction = transaction;

				try
				{
					settingAdapter.ResetSetting();
					ServiceDataSet.SettingsDataTable settingDataTable = settingAdapter.GetSettings();

					e.Setting = new Setting();
					// First throws if a named setting row is missing. That exception lands in the
					// general catch, which rolls back and returns Incorrect with e.Setting set to
					// null.
					e.Setting.DefaultPassword = settingDataTable.First(n => n.Name == "DefaultPassword").Value;
					string maxBackupCount = settingDataTable.First(n => n.Name == "MaxBackupCount").Value;
					// An empty value leaves the Setting property at its default. A value that does
					// not parse, such as "300" for a byte field, throws and rolls back the reset.
					if (!string.IsNullOrEmpty(maxBackupCount))
					{
						e.Setting.MaxBackupCount = int.Parse(maxBackupCount);
					}
					string maxBackupDay = settingDataTable.First(n => n.Name == "MaxBackupDay").Value;
					if (!string.IsNullOrEmpty(maxBackupDay))
					{
						e.Setting.MaxBackupDay = int.Parse(maxBackupDay);
					}
					string maxLogDay = settingDataTable.First(n => n.Name == "MaxLogDay").Value;
					if (!string.IsNullOrEmpty(maxLogDay))
					{
						e.Setting.MaxLogDay = byte.Parse(maxLogDay);
					}

					string trafficSearchResultOutPut = settingDataTable.First(n => n.Name == "TrafficSearchResultOutPut").Value;
					if (!string.IsNullOrEmpty(trafficSearchResultOutPut))
					{
						e.Setting.TrafficSearchResultOutPut = ushort.Parse(trafficSearchResultOutPut);
					}


					string personnelSearchResultOutPut = settingDataTable.First(n => n.Name == "PersonnelSearchResultOutPut").Value;
					if (!string.IsNullOrEmpty(personnelSearchResultOutPut))
					{
						e.Setting.PersonnelSearchResultOutPut = ushort.Parse(personnelSearchResultOutPut);
					}


					string deviceSearchResultOutPut = settingDataTable.First(n => n.Name == "DeviceSearchResultOutPut").Value;
					if (!string.IsNullOrEmpty(deviceSearchResultOutPut))
					{
						e.Setting.DeviceSearchResultOutPut = ushort.Parse(deviceSearchResultOutPut);
					}

					string maxWrongPasswordCount = settingDataTable.First(n => n.Name == "MaxWrongPasswordCount").Value;
					if (!string.IsNullOrEmpty(maxWrongPasswordCount))
					{
						e.Setting.MaxWrongPasswordCount = byte.Parse(maxWrongPasswordCount);
					}

					string resetFailCountDuration = settingDataTable.First(n => n.Name == "ResetFailCountDuration").Value;
					if (!string.IsNullOrEmpty(resetFailCountDuration))
					{
						e.Setting.ResetFailCountDuration = int.Parse(resetFailCountDuration);
					}

					string userLockDuration = settingDataTable.First(n => n.Name == "UserLockDuration").Value;
					if (!string.IsNullOrEmpty(userLockDuration))
					{
						e.Setting.UserLockDuration = int.Parse(userLockDuration);
					}

					string tokenExpirationTimeout = settingDataTable.First(n => n.Name == "TokenExpirationTimeout").Value;
					if (!string.IsNullOrEmpty(tokenExpirationTimeout))
					{
						e.Setting.TokenExpirationTimeout = int.Parse(tokenExpirationTimeout);
					}

					string backupScheduling = settingDataTable.First(n => n.Name == "BackupScheduling").Value;
					if (!string.IsNullOrEmpty(backupScheduling))
					{
						// BackupScheduling is stored as text and turned back into a Scheduling
						// object by its own Deserialize method.
						e.Setting.BackupScheduling = Minolin.DeviceConsole.ClientSocket.Scheduling.Deserialize(backupScheduling);
					}
					
					string employeeMaxWrongPasswordCount = settingDataTable.First(n => n.Name == "EmployeeMaxWrongPasswordCount").Value;
					if (!string.IsNullOrEmpty(employeeMaxWrongPasswordCount))
					{
						e.Setting.EmployeeMaxWrongPasswordCount = byte.Parse(employeeMaxWrongPasswordCount);
					}

					string employeeLockDuration = settingDataTable.First(n => n.Name == "EmployeeLockDuration").Value;
					if (!string.IsNullOrEmpty(employeeLockDuration))
					{
						e.Setting.EmployeeLockDuration = int.Parse(employeeLockDuration);
					}

					string employeeResetFailCountDuration= settingDataTable.First(n => n.Name == "EmployeeResetFailCountDuration").Value;
					if (!string.IsNullOrEmpty(employeeResetFailCountDuration))
					{
						e.Setting.EmployeeResetFailCountDuration = int.Parse(employeeResetFailCountDuration);
					}
					// The audit entry is written with the same transaction, so a rolled-back reset
					// leaves no log record.
					AddLog(userID, Entity.Setting, Action.ResetSetting, prvClientSocketService.OperationContext, transaction, "");
					transaction.Commit();
				}
				catch (SqlException ex)
				{
					// SQL failures are mapped to a Result by GetResultByException for the
					// ResetSetting action. Other failures always give Incorrect.
					transaction.Rollback();
					Result result = GetResultByException(ex, Action.ResetSetting);
					Program.Logger.AddLog("OnResetSetting", ex, LoggingLevel.Exeption);
					return result;
				}
				catch (Exception ex)
				{
					transaction.Rollback();
						Program.Logger.AddLog("Serialize Error", ex, LoggingLevel.Exeption);
					e.Setting = null;
					return Result.Incorrect;
				}
				finally
				{
					connection.Close();
				}

				return Result.Correct;
			}, e);
		}

		#endregion

		/// <summary>
		/// SerializationBinder used when reading stored templates and card patterns. It resolves
		/// each type named in the stream and throws SerializationException for any type that cannot
		/// be resolved or is not allowed.
		/// </summary>
		private sealed class TransferTemplateBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// The assembly-qualified name is built from the stream's own names. With
				// throwOnError false, an unknown type gives null and is rejected below.
				Type type = Type.GetType(typeName + ", " + assemblyName, false);
				if (type == null || !IsAllowed(type))
					throw new SerializationException("Type not allowed: " + typeName);
				return type;
			}

			/// <summary>
			/// Decides recursively whether a type may be deserialized. For example, int[] passes
			/// through its int element, and List&lt;TransfferTemplate&gt; passes as List&lt;&gt;
			/// with an allowed argument. A Dictionary of any arguments is refused because its
			/// generic definition is neither List&lt;&gt; nor Nullable&lt;&gt;.
			/// </summary>
			private static bool IsAllowed(Type type)
			{
				if (type.IsArray)
					return IsAllowed(type.GetElementType());
				if (type.IsGenericType)
					return (type.GetGenericTypeDefinition() == typeof(List<>) || type.GetGenericTypeDefinition() == typeof(Nullable<>)) && type.GetGenericArguments().All(IsAllowed);
				// Besides a fixed set of primitive and value-like system types, any type defined
				// in the same assembly as TransfferTemplate is accepted.
				return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal) || type == typeof(TimeSpan) || type == typeof(Guid) || type.Assembly == typeof(TransfferTemplate).Assembly;
			}
		}
	}
}
