/*
 * Copies a device's employees into the database and handles two other device requests.
 * RetrieveEmployee sorts the device's employee codes into new ones and known ones. New ones are
 * inserted under one shared transaction, committed only if no insert failed and the task was not
 * cancelled. Known ones are reconciled afterwards, one transaction per device record, covering
 * name, picture, extra data, identifications, group, device link and admin flag. Progress and
 * messages reach the UI thread through the WPF dispatcher, while DisplayDeviceMessage and
 * OverwriteDevice look up the device by ID and check access or busy state before calling the
 * device.
 */
#region Using Directives
#region References
using Solmevel;

using Solmevel.Activation;
using Solmevel.Activation.Helper;
using Solmevel.Configuration.Xml;
using Solmevel.Diagnostics;
using Solmevel.PlugInManagement;
using Solmevel.Process;
using Solmevel.Security.Cryptography;
using Solmevel.ServiceModel.ClientBaseHelper;
using Solmevel.ServiceProcess;
using Minolin.DeviceConsole.Classes;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Progressing;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters;
using Minolin.DeviceConsole.ServiceModel;
using Minolin.Framework;
using Minolin.Installer;
using Minolin.Presentation.Controls.Classes;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.ServiceProcess;

using System.Windows;
#endregion References
#endregion Using Directives

namespace Minolin.DeviceConsole.Service
{
public partial class MinolinDeviceConsoleService : ServiceBase
{
	#region Private Methods
	/// <summary>
	/// Returns true only when the insert phase committed, no update transaction failed and the task
	/// was not cancelled. Inserts stay committed even if the later update phase fails.
	/// </summary>
	private bool RetrieveEmployee( DeviceProfile deviceProfile, ClientSocketService.OnSendEmployeeEventArgs e )
	{
		#region ServiceDataSetTableAdapters.EmployeeTableAdapter employeeAdapter = new EmployeeTableAdapter();
		// Each adapter is created fresh per call, and they all share the employee adapter's
		// connection below.
		ServiceDataSetTableAdapters.EmployeeTableAdapter employeeAdapter = new EmployeeTableAdapter();
		#endregion ServiceDataSetTableAdapters.EmployeeTableAdapter employeeAdapter = new EmployeeTableAdapter();

		#region ServiceDataSetTableAdapters.EmployeeGroupTableAdapter employeeGroupAdapter = new EmployeeGroupTableAdapter();
		ServiceDataSetTableAdapters.EmployeeGroupTableAdapter employeeGroupAdapter = new EmployeeGroupTableAdapter();
		#endregion ServiceDataSetTableAdapters.EmployeeGroupTableAdapter employeeGroupAdapter = new EmployeeGroupTableAdapter();

		#region ServiceDataSetTableAdapters.DeviceEmployeeTableAdapter employeeDeviceAdapter = new DeviceEmployeeTableAdapter();
		ServiceDataSetTableAdapters.DeviceEmployeeTableAdapter employeeDeviceAdapter = new DeviceEmployeeTableAdapter();
		#endregion ServiceDataSetTableAdapters.DeviceEmployeeTableAdapter employeeDeviceAdapter = new DeviceEmployeeTableAdapter();

		#region ServiceDataSetTableAdapters.IdentificationInfoTableAdapter identificationAdapter = new IdentificationInfoTableAdapter();
		ServiceDataSetTableAdapters.IdentificationInfoTableAdapter identificationAdapter = new IdentificationInfoTableAdapter();
		#endregion ServiceDataSetTableAdapters.IdentificationInfoTableAdapter identificationAdapter = new IdentificationInfoTableAdapter();

		#region ServiceDataSetTableAdapters.DeviceAdminTableAdapter deviceAdminAdapter = new DeviceAdminTableAdapter();
		ServiceDataSetTableAdapters.DeviceAdminTableAdapter deviceAdminAdapter = new DeviceAdminTableAdapter();
		#endregion ServiceDataSetTableAdapters.DeviceAdminTableAdapter deviceAdminAdapter = new DeviceAdminTableAdapter();

		#region ServiceDataSetTableAdapters.DeviceTableAdapter deviceAdapter = new DeviceTableAdapter();
		ServiceDataSetTableAdapters.DeviceTableAdapter deviceAdapter = new DeviceTableAdapter();
		#endregion ServiceDataSetTableAdapters.DeviceTableAdapter deviceAdapter = new DeviceTableAdapter();

		#region List< CategoryDevice > catAttrs = deviceProfile.Device.GetAttendUserCategoryDevices();
		// These are the device's categories for attendance users; each one lists the
		// identification types it accepts. Every identification copied from the device is matched
		// to the first category that accepts its type.
		List< CategoryDevice > catAttrs = deviceProfile.Device.GetAttendUserCategoryDevices();
		#endregion List< CategoryDevice > catAttrs = deviceProfile.Device.GetAttendUserCategoryDevices();

		Program.Logger.AddLog( $"RetrieveEmployee Start deviceProfile:{{User:{e.User}, Device:{deviceProfile.Device}}}, e:{new { e.Action, OverwriteConflict = e.OnlyAdded }}", LoggingLevel.Debug );

		bool isOperationCompleted = true;
		// This connection is reused by every adapter, so one open connection serves both phases.
		SqlConnection connection = employeeAdapter.Connection;

		if ( connection.State != ConnectionState.Open )
		{
			try
			{
				connection.Open();
			}
			catch ( Exception exc )
			{
				Program.Logger.AddLog( "Connot open connection", exc, LoggingLevel.Exception );
				// Nothing has been started yet, so returning here leaves no transaction to roll
				// back.
				return false;
			}
		}

		// This transaction is attached to the employee, device-link and identification adapters
		// here. The other adapters are bound to the connection and transaction in the update phase.
		SqlTransaction trans = connection.BeginTransaction( IsolationLevel.ReadUncommitted );
		// A SqlCommand enlisted in a transaction must run on that transaction's connection, which
		// is why each adapter gets both the connection and the transaction.
		employeeAdapter.Transaction = trans;
		employeeDeviceAdapter.Connection = connection;
		employeeDeviceAdapter.Transaction = trans;
		identificationAdapter.Connection = connection;
		identificationAdapter.Transaction = trans;

		// Codes known in the database map to their current rows for the update phase, and unknown
		// codes go to the insert list. The capacities only presize the collections.
		Dictionary< long, ServiceDataSet.EmployeeRow > Updateemployees = new Dictionary< long, ServiceDataSet.EmployeeRow >( 10000 );
		List< long > addemployees = new List< long >( 10000 );

		Program.Logger.AddLog( "RetrieveEmployee GetEmployeeSummaryInformations", LoggingLevel.Information );

		// Each summary code is looked up in the database. A missing code is queued for insert. A
		// known code is queued for update only when OnlyAdded is false, and a repeated code keeps
		// its first row and is only logged.
		deviceProfile.Device.GetEmployeeSummaryInformations().ToList().ForEach(
			n =>
			{
				ServiceDataSet.EmployeeRow dbEmp = employeeAdapter.GetEmployeeByCode( n.EmployeeCode ).FirstOrDefault();
				if ( dbEmp == null )
					addemployees.Add( n.EmployeeCode );
				else if ( e.OnlyAdded == false )
					if ( !Updateemployees.ContainsKey( n.EmployeeCode ) )
						Updateemployees.Add( n.EmployeeCode, dbEmp );
					else
						Program.Logger.AddLog( $"RetrieveEmployee GetEmployeeSummaryInformations this user ID Already Exist EmployeeCode:{n.EmployeeCode} device={deviceProfile.Device.UniqueKey} - {deviceProfile.Device.Tag}", LoggingLevel.Debug );
			} );

		Program.Logger.AddLog( $"RetrieveEmployee InsertEmployee Then UpdateEmployee {new { NoSqlCount = Updateemployees.Count, SqlCount = addemployees.Count }}", LoggingLevel.Debug );

		if ( addemployees.Count > 0 )
		{
			int count = addemployees.Count;
			e.percent.MessageDescription = Lib.Name( "PartTwoUpdateFromDevice" );
			// The work count is one step per queued new code, matched by the single Add(1) call
			// per code below.
			e.percent.SetWorkCount( count );

			addemployees.ForEach(
				n =>
				{
					#region Percent
					e.percent.SetMessageAndDescription( false, Lib.Name( "PartTwoUpdateFromDevice" ), Equ.Name( "NewUser" ) + " " + n + " " + Lib.Name( "To" ) + " " + e.User.UserName );

					// A return inside a List.ForEach lambda ends only the current item, so when
					// Add returns false this code is skipped and the loop moves on to the next
					// one.
					if ( !e.percent.Add( 1, false ) )
						return;

					// Dispatcher.Invoke runs the handler on the WPF UI thread and blocks until it
					// completes.
					Application.Current.Dispatcher.Invoke( () => OnProgressChanged( e.percent ) );
					#endregion Percent

					deviceProfile.Device.GetEmployee( n ).ForEach(
						deviceEmp =>
						{
							// After one insert has failed and rolled back the shared transaction,
							// this guard skips every remaining device record.
							if ( !isOperationCompleted )
								return;

							try
							{
								// Extra data is copied into ClientSocket.EmployeeExtraData items
								// before serialising, and null extra data is stored as null.
								long emtickes = employeeAdapter.InsertEmployee( deviceEmp.EmployeeCode,
																			  deviceEmp.FullName,
																			  deviceEmp.EmployeeExtraDatas == null ? null : Helper.ToSerializer( deviceEmp.EmployeeExtraDatas.Select( x => new ClientSocket.EmployeeExtraData
																			  {
																				  Value = x.Value,
																				  DeviceTypeKey = x.DeviceTypeKey,
																				  UniqueName = x.UniqueName,
																			  } ).ToList() ),
																			  deviceEmp.ImageData );

								// The row is read back by code to get the database ID, which the
								// device link and identification rows need.
								ServiceDataSet.EmployeeRow dbEmp = employeeAdapter.GetEmployeeByCode( deviceEmp.EmployeeCode ).FirstOrDefault();

								employeeDeviceAdapter.Insert( deviceProfile.Device.DeviceID, dbEmp.ID, false );

								deviceEmp.IdentificationInfos?.ToList().ForEach(
									iden =>
									{
										// First throws if no category accepts this identification
										// type, and the catch below then rolls back the whole
										// insert phase.
										CategoryDevice catAtrr = catAttrs.First( x => x.IdentificationTypes.Any( m => m == iden.IdentificationType ) );
										// A card replaces any stored card of the employee and is
										// saved under category 0. Other types are saved under
										// their category and also registered with the search
										// engine.
										if ( iden.IdentificationType == DeviceIdentificationType.Card )
										{
											identificationAdapter.DeleteEmployeeIdentification( dbEmp.ID, ( byte )iden.IdentificationType );
											identificationAdapter.InsertIdentificationInfo( 0, dbEmp.ID, iden.IdentificationData, ( byte )iden.IdentificationType );
										}
										else
										{
											identificationAdapter.InsertIdentificationInfo( catAtrr.ID, dbEmp.ID, iden.IdentificationData, ( byte )iden.IdentificationType );

											// The search engine is looked up by key among the
											// device's plug-ins. When none is found, only the
											// database row is written.
											ISearchEngine searchEngine = ( deviceProfile.Device as PlugInServiceBase ).prvSearchEnginePlugIn.FirstOrDefault( x => x.PlugInKey == MinolinConstants.MinolinSearchEngineKey );

											if ( searchEngine != null )
											{
												bool isSuccess = true;
												try
												{
													searchEngine.AddIdentificationInfo( iden.IdentificationData, dbEmp.ID );
												}
												catch ( Exception exc )
												{
													Program.Logger.AddLog( $"SearchEngine Can not AddIdentificationInfo To {searchEngine?.PlugInKey}", exc, LoggingLevel.Warning );
													isSuccess = false;
												}
												// A failed add does not abort the transaction. The
												// engine is asked who already owns this data, and an
												// existing owner is logged as a duplicate.
												if ( !isSuccess )
													try
													{
														long? employeeid = searchEngine.Find( iden.IdentificationData );
														if ( employeeid != null )
															Program.Logger.AddLog( $"SearchEngine Can not AddIdentificationInfo To {searchEngine?.PlugInKey} Duplicate Error employee ID  {employeeid} = {dbEmp.ID}", LoggingLevel.Warning );
													}
													catch
													{
													}
											}
										}
									} );

								Program.Logger.AddLog( $"Insert Employee {new { deviceEmp.EmployeeCode, Tag = deviceEmp.Tag, emtickes }}", LoggingLevel.Debug );
							}
							catch ( Exception exception )
							{
								isOperationCompleted = false;
								// Rolling back here discards every employee inserted so far in
								// this call, not only the failing one.
								trans.Rollback();

								Program.Logger.AddLog( $"RetrieveEmployee {new { deviceEmp.EmployeeCode, deviceEmp.Tag }}", exception, LoggingLevel.Error );

								Application.Current.Dispatcher.Invoke( () => OnDisplayMessage( new OnDisplayMessageEventArgs( exception.Message.Of( "Name_LocateUserIdFromDevice" ), MessageType.Exclamation ) ) );

								return;
							}
						} );
				} );
		}

		if ( !isOperationCompleted )
		{
			// The transaction was already rolled back in the catch, so it only needs disposing
			// before the connection is closed.
			trans.Dispose();
			connection.Close();
			return false;
		}

		// Cancellation discards all inserts of this call.
		if ( e.percent.CancelTask == true )
		{
			trans.Rollback();
			trans.Dispose();
			connection.Close();
			return false;
		}

		Application.Current.Dispatcher.Invoke( () => OnProgressChanged( e.percent ) );

		// The insert phase is committed before any update starts, so the update phase cannot undo
		// it.
		trans.Commit();
		trans.Dispose();

		if ( Updateemployees.Count > 0 )
		{
			// Reconciles one device record with its database row in its own transaction and
			// returns false when the task was cancelled. A failure rolls back only this record and
			// clears isOperationCompleted.
			Func< Employee, bool > updateEmployee = deviceEmp =>
			{
				if ( connection.State != ConnectionState.Open )
				{
					try
					{
						connection.Open();
					}
					catch ( Exception exc )
					{
						Program.Logger.AddLog( "Connot open connection", exc, LoggingLevel.Exception );
						return false;
					}
				}

				// A new transaction is bound to every adapter, because the previous one was
				// committed and disposed.
				SqlTransaction employeeTrans = connection.BeginTransaction( IsolationLevel.ReadUncommitted );
				employeeAdapter.Transaction = employeeTrans;

				try
				{
					identificationAdapter.Connection = connection;
					identificationAdapter.Transaction = employeeTrans;
					deviceAdminAdapter.Connection = connection;
					deviceAdminAdapter.Transaction = employeeTrans;
					employeeDeviceAdapter.Connection = connection;
					employeeDeviceAdapter.Transaction = employeeTrans;
					employeeGroupAdapter.Connection = connection;
					employeeGroupAdapter.Transaction = employeeTrans;
					deviceAdapter.Connection = connection;
					deviceAdapter.Transaction = employeeTrans;

					ServiceDataSet.IdentificationInfoDataTable idens = new ServiceDataSet.IdentificationInfoDataTable();

					ServiceDataSet.EmployeeRow n = Updateemployees[deviceEmp.EmployeeCode];

					// Collects the employee's stored identifications across all attendance
					// categories into one table, used to detect new and changed data.
					catAttrs.ForEach( t => idens.Merge( identificationAdapter.GetEmployeeIdentificationInfos( n.ID, t.ID ) ) );

					// The group is read from the device given by e.DeviceID, and a null result
					// means the employee gets no group link.
					int? groupid = deviceAdapter.GetDeviceGroup( e.DeviceID );

					if ( e.OverwriteConflict )
					{
						// Fields are rewritten only when something differs: the name after
						// trimming, whether a picture exists, or the identification type. For
						// example, a device name with trailing spaces that matches the stored name
						// after trimming, with the same picture presence and type, changes
						// nothing.
						if ( deviceEmp.FullName?.Trim() != ( n.IsFullNameNull() ? null : n.FullName.Trim() ) ||
							 ( deviceEmp.ImageData != null ) != !n.IsPictureNull() ||
							 (int)deviceEmp.IdentificationType != n.IdentificationType )
						{
							// Stored extra data is merged with the device's items. An item
							// matching on DeviceTypeKey and UniqueName gets the device value, and
							// an unmatched item is appended. When no extra data is stored,
							// extraInfo stays null.
							List< ClientSocket.EmployeeExtraData > extraInfo = n.IsExtraInfoNull() ? null : n.ExtraInfo.ToDeserialize< List< ClientSocket.EmployeeExtraData > >();
							if ( extraInfo != null && deviceEmp.EmployeeExtraDatas != null )
								foreach ( PlugIn.EmployeeExtraData extraData in deviceEmp.EmployeeExtraDatas )
								{
									ClientSocket.EmployeeExtraData currentItem = extraInfo.FirstOrDefault( x => x.DeviceTypeKey == extraData.DeviceTypeKey && x.UniqueName == extraData.UniqueName );

									if ( currentItem != null )
										currentItem.Value = extraData.Value;
									else
										extraInfo.Add( new ClientSocket.EmployeeExtraData
										{
											DeviceTypeKey = extraData.DeviceTypeKey,
											UniqueName = extraData.UniqueName,
											Value = extraData.Value
										} );
								}

							// The stored Timestamp is passed along with the ID. The device link is
							// flagged as changed only when at least one row was updated.
							if ( employeeAdapter.UpdateEmployee( deviceEmp.EmployeeCode,
														deviceEmp.FullName,
														deviceEmp.ImageData,
														n.IsActive,
														( int )deviceEmp.IdentificationType,
														n.IsPersonalMessageNull() ? null : n.PersonalMessage,
														deviceEmp.Inclusive,
														extraInfo != null ? extraInfo.ToSerializer() : null,
														n.ID,
														n.IsTimestampNull() ? null : n.Timestamp ) > 0 )

								employeeDeviceAdapter.UpdateIsChangedByEmployeeAndDeviceType( true, n.ID, deviceProfile.DeviceTypeID );
						}
					}

					if ( groupid != null && employeeGroupAdapter.CheckEmployeeHasGroup( n.ID, groupid.Value ) == 0 )
						employeeGroupAdapter.InsertGroupEmployee( n.ID, groupid.Value );

					// The device link is added only if missing, so repeated retrievals do not
					// duplicate it.
					if ( employeeDeviceAdapter.CheckDeviceHasEmployee( e.DeviceID, n.ID ) == 0 )
						employeeDeviceAdapter.Insert( e.DeviceID, n.ID, false );

					Program.Logger.AddLog( $"Insert IdentificationInfo PartOne is Null {deviceEmp.IdentificationInfos == null} -- {deviceEmp.IdentificationInfos?.Count}" );

					foreach ( ServiceDataSet.IdentificationInfoRow m in idens )
					{
						Program.Logger.AddLog( $"Insert IdentificationInfo Partthree is Null -- {m.EmployeeID} -- {m.CategoryID} -- {m.IdentificationInfoTypeID}" );
					}

					// Device identifications with no stored row of the same type under a category
					// that accepts that type are new, and they are inserted the same way as in the
					// insert phase.
					deviceEmp.IdentificationInfos?.Where( info =>
					{
						return !idens.Any( m => m.IdentificationInfoTypeID == ( byte )info.IdentificationType && catAttrs.Any( ca => ca.ID == m.CategoryID && ca.IdentificationTypes.Any( ica => ica == info.IdentificationType ) ) );
					} ).ToList().ForEach(
					iden =>
					{
						CategoryDevice catAtrr = catAttrs.First( x => x.IdentificationTypes.Any( m => m == iden.IdentificationType ) );
						Program.Logger.AddLog( $"Insert IdentificationInfo PartTwo {catAtrr.ID} {catAtrr.Description} {iden.IdentificationType}" );

						if ( iden.IdentificationType == DeviceIdentificationType.Card )
						{
							identificationAdapter.DeleteEmployeeIdentification( n.ID, ( byte )iden.IdentificationType );
							identificationAdapter.InsertIdentificationInfo( 0, n.ID, iden.IdentificationData, ( byte )iden.IdentificationType );
						}
						else
						{
							Program.Logger.AddLog( $"Insert IdentificationInfo {deviceEmp.EmployeeCode} - {catAtrr.ID}- {iden.IdentificationType})" );

							identificationAdapter.InsertIdentificationInfo( catAtrr.ID, n.ID, iden.IdentificationData, ( byte )iden.IdentificationType );

							ISearchEngine searchEngine = ( deviceProfile.Device as PlugInServiceBase ).prvSearchEnginePlugIn.FirstOrDefault( x => x.PlugInKey == MinolinConstants.MinolinSearchEngineKey );

							if ( searchEngine != null )
							{
								bool isSuccess = true;
								try
								{
									searchEngine.AddIdentificationInfo( iden.IdentificationData, n.ID );
								}
								catch ( Exception exc )
								{
									Program.Logger.AddLog( $"SearchEngine Can not AddIdentificationInfo To {searchEngine?.PlugInKey}", exc, LoggingLevel.Warning );
									isSuccess = false;
								}
								if ( !isSuccess )
									try
									{
										long? employeeid = searchEngine.Find( iden.IdentificationData );
										if ( employeeid != null )
											Program.Logger.AddLog( $"SearchEngine Can not AddIdentificationInfo To {searchEngine?.PlugInKey} Duplicate Error employee ID  {employeeid} = {n.ID}", LoggingLevel.Warning );
									}
									catch
									{
									}
							}
						}
					} );

					// The query is deferred, so a null IdentificationInfos is only touched when it
					// is enumerated. The null check below guards that enumeration.
					var deviceEmpIdens = from m in deviceEmp.IdentificationInfos
										 join iden in idens on ( byte )m.IdentificationType equals iden.IdentificationInfoTypeID
										 select new
										 {
											 deviceIdent = m,
											 dbIdent = iden
										 };

					#region Find Edited Device Idetification not In Database
					if ( deviceEmp.IdentificationInfos != null )
						deviceEmpIdens.Where( m => catAttrs.Any( ca => ca.ValidateData( m.deviceIdent.IdentificationType, m.deviceIdent.IdentificationData ) ) ).ToList().ForEach(
						m =>
						{
							if ( !( deviceProfile.Device as PlugInServiceBase ).CompareArray( m.deviceIdent.IdentificationData, m.dbIdent.Data ) )
							{
								#region if ( e.OverwriteConflict )
								if ( e.OverwriteConflict )
								{
									CategoryDevice catAtrr = catAttrs.First( x => x.IdentificationTypes.Any( t => t == m.deviceIdent.IdentificationType ) );
									// A stored row with type ID 0 is updated under category 0
									// without touching the search engine.
									if ( m.dbIdent.IdentificationInfoTypeID == 0 )
										identificationAdapter.UpdateEmployeeIdentificationInfo( m.deviceIdent.IdentificationData, n.ID, m.dbIdent.IdentificationInfoTypeID, 0 );
									else
									{
										identificationAdapter.UpdateEmployeeIdentificationInfo( m.deviceIdent.IdentificationData, n.ID, m.dbIdent.IdentificationInfoTypeID, catAtrr.ID );

										ISearchEngine searchEngine = ( deviceProfile.Device as PlugInServiceBase ).prvSearchEnginePlugIn.FirstOrDefault( x => x.PlugInKey == MinolinConstants.MinolinSearchEngineKey );

										if ( searchEngine != null )
										{
											// All of the employee's entries are removed from the
											// engine before the new data is added, so the engine
											// holds only the device's current value.
											searchEngine.RemoveIdentificationInfo( n.ID );

											bool isSuccess = true;
											try
											{
												searchEngine.AddIdentificationInfo( m.deviceIdent.IdentificationData, n.ID );
											}
											catch ( Exception exc )
											{
												Program.Logger.AddLog( $"SearchEngine Can not AddIdentificationInfo To {searchEngine?.PlugInKey}", exc, LoggingLevel.Warning );
												isSuccess = false;
											}
											if ( !isSuccess )
												try
												{
													long? employeeid = searchEngine.Find( m.deviceIdent.IdentificationData );
													if ( employeeid != null )
														Program.Logger.AddLog( $"SearchEngine Can not AddIdentificationInfo To {searchEngine?.PlugInKey} Duplicate Error employee ID  {employeeid} = {n.ID}", LoggingLevel.Warning );
												}
												catch
												{
												}
										}
									}
									// The device link is marked changed only when the conflict was
									// overwritten.
									employeeDeviceAdapter.UpdateIsChangedByEmployeeAndDeviceType( true, n.ID, deviceProfile.DeviceTypeID );
								}
								#endregion if ( e.OverwriteConflict )

								// The conflict is reported to the caller whether or not it was
								// overwritten. FullName comes from the database row.
								e.ConflictedEmployeeInfos.Add( new ClientSocket.EmployeeInfo
								{
									Code = deviceEmp.EmployeeCode,
									FullName = n.IsFullNameNull() ? null : n.FullName,
									ID = n.ID,
									HasConflict = true
								} );
							}
						} );
					#endregion Find Edited Device Idetification not In Database

					// The admin link mirrors the device flag. It is added if missing for an admin
					// and removed for a non-admin.
					if ( deviceEmp.IsAdmin )
					{
						if ( deviceAdminAdapter.IsDeviceAdmin( e.DeviceID, n.ID ) != true )
							deviceAdminAdapter.Insert( e.DeviceID, n.ID );
					}
					else
					{
						deviceAdminAdapter.DeleteEmployeeDevice( e.DeviceID, n.ID );
					}

					Program.Logger.AddLog( $"Insert IdentificationInfo Commit" );
					// Committing here makes this record's changes permanent even if a later record
					// fails.
					employeeTrans.Commit();
				}
				catch ( Exception exception )
				{
					isOperationCompleted = false;
					employeeTrans.Rollback();

					Program.Logger.AddLog( $"RetrieveEmployee UpdateEmployee  EmployeeCode:{deviceEmp.EmployeeCode}", exception, LoggingLevel.Error );
				}

				employeeTrans.Dispose();

				// Each processed record adds one step. Together with the per-code Add below, this
				// fills the doubled work count.
				e.percent.AtomicAddConter( 1f );

				return e.percent.CancelTask != true;
			};


			e.percent.SetMessageAndDescription( false, Lib.Name( "NameDataProcessing" ), Equ.Name( "PartTwoUpdateFromDevice" ) + " " + e.User.UserName );
			// The count is doubled because each code reports one step per processed record and one
			// step after its records. For example, 50 codes with one record each give 100 steps.
			e.percent.SetWorkCount( Updateemployees.Count * 2 );

			Updateemployees.Keys.ToList().
				ForEach( n =>
				{
					try
					{
						// Only device records marked admin or carrying identifications are
						// reconciled. The bool returned by updateEmployee is not used here.
						deviceProfile.Device.GetEmployee( n ).Where( x => x.IsAdmin || ( x.IdentificationInfos != null ) ).ToList().ForEach( x => updateEmployee( x ) );

						#region Percent
						if ( !e.percent.Add( 1, false ) )
							return;

						Application.Current.Dispatcher.Invoke( () => OnProgressChanged( e.percent ) );
						#endregion Percent
					}
					catch ( Exception exception )
					{
						// Reaching this catch means the device call or the progress step failed,
						// because updateEmployee catches its own database errors.
						isOperationCompleted = false;

						Program.Logger.AddLog( $"RetrieveEmployee UpdateEmployee  EmployeeCode:{n}", exception, LoggingLevel.Error );

						return;
					}
				} );
		}

		// Closing here covers both the normal path and a failed update phase.
		connection.Close();

		if ( !isOperationCompleted )
			return false;

		if ( e.percent.CancelTask == true )
			return false;

		Application.Current.Dispatcher.Invoke( () => OnProgressChanged( e.percent ) );

		Program.Logger.AddLog( "RetrieveEmployee Done" );

		return true;
	}

	/// <summary>
	/// Resolves the device plug-in, rejects users that the access check flags, and returns the
	/// device's display result.
	/// </summary>
	private ClientSocket.Result DisplayDeviceMessage( ClientSocketService.OnDisplayMessageEventArgs e, int userID, bool hasNullAccess )
	{
		IDevicePlugIn device = null;
		try
		{
			// Any exception from the lookup is reported as DeviceNotFound.
			device = prvPlugIns[e.DeviceID].Device;
		}
		catch
		{
			return ClientSocket.Result.DeviceNotFound;
		}

		try
		{
			// A true result from the access check maps to AccessDenied.
			if ( CheckUserDeviceAccess( userID, hasNullAccess, e.DeviceID, null ) )
				return ClientSocket.Result.AccessDenied;
		}
		catch ( Exception exc )
		{
			Program.Logger.AddLog( "OnDisplayMessage", exc, LoggingLevel.Error );
			return ClientSocket.Result.Error;
		}

		// The device's result is cast through byte, so both result enums must share the same
		// numeric values.
		return ( ClientSocket.Result )( byte )device.DisplayMessage( e.Message );
	}

	/// <summary>
	/// Refuses to overwrite a device that has running work. Otherwise the overwrite runs through
	/// the profile's RunSafe wrapper.
	/// </summary>
	private ClientSocket.Result OverwriteDevice( ClientSocketService.OnOverwriteDeviceEventArgs e, int userID, bool hasNullAccess )
	{
		DeviceProfile deviceProfile = null;
		try
		{
			deviceProfile = prvPlugIns[e.DeviceID];
		}
		catch
		{
			return ClientSocket.Result.DeviceNotFound;
		}

		if ( Progress.IsDeviceExist( e.DeviceID ) )
		{
			// The device is reported busy only when one of its registered works is running.
			List< Progress > works = Progress.GetWork( null, null, e.DeviceID );
			if ( works != null && works.Any( IsRunningWork ) )
				return ClientSocket.Result.DeviceIsBusy;
		}

		return deviceProfile.RunSafe( () => RunOverwriteDevice( e, deviceProfile, userID, hasNullAccess ) );
	}
	#endregion Private Methods
}
}
