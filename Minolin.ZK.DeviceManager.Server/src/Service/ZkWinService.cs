/*
 * Windows service that hosts a named-pipe WCF endpoint for local clients and, when an IP and port
 * are configured, a ZKTService that devices poll over HTTP. Device state lives in two dictionaries
 * keyed by serial number: a profile per device, and a queue of commands waiting for that device's
 * next poll. Event handlers answer option requests, hand out queued commands, store uploaded
 * attendance in up to three databases and record device addresses. A timer queues a CommandCheck
 * to every device when the yearly window set by the Start and End constants opens or closes.
 */
using Minolin.ZK.DeviceManager.Server.Common;
using Minolin.ZK.DeviceManager.Server.Common.Ipc;
using Solmevel.Presentation.Controls;
using Solmevel.ServiceProcess;
using Minolin.ZK.DeviceManager.Server.Properties;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;


namespace Minolin.ZK.DeviceManager.Server.Service
{
    public partial class ZkWinService : WcfHostedService<IZkWcfService, NetNamedPipeBinding>, IZkWcfService
    {
		/// <summary>
		/// Per-device profile keyed by serial number. It is built in OnStart and replaced as a
		/// whole by UpdateDevices, which carries over the profiles of serials that remain.
		/// CommandRequired and ConfigInfoRequired check the settings but then index this
		/// dictionary, so each configured serial needs an entry here.
		/// </summary>
		private Dictionary<string, DeviceProfile> prvDevices;
		/// <summary>
		/// Commands waiting for each device, drained in full by ZKTService_CommandRequired on that
		/// device's next poll. RunCommand and AutomnSpringCallback add to it from other threads,
		/// hence the concurrent queue.
		/// </summary>
		private Dictionary<string, ConcurrentQueue<DeviceCommand>> prvCommands;

		private ZKTService prvZKTService;
		/// <summary>
		/// Created in the constructor without a due time, so it fires only after OnStart schedules
		/// it; its callback does nothing.
		/// </summary>
		private Timer prvTimer;

		/// <summary>
		/// One-shot timer that re-arms itself in AutomnSpringCallback.
		/// </summary>
		private Timer prvAutomnSpring;
		/// <summary>
		/// Day and month in the ShamsiDate calendar of each year. The window runs from
		/// StartDay/StartMonth inclusive to EndDay/EndMonth exclusive, and it drives both the time
		/// zone sent to devices and the AutomnSpring timer.
		/// </summary>
		private const byte StartDay = 2;
		private const byte StartMonth = 1;
		private const byte EndDay = 31;
		private const byte EndMonth = 6;

		public ZkWinService()
			: base()
		{
			ServiceName = "MinolinPushSDKService";
			Program.Logger.Prefix = "Service";
			// Timer(callback) leaves the timer disabled until Change is called.
			this.prvTimer = new System.Threading.Timer(this.TimerCallback);
			ApplicationSettings.Instance.LoadData();
		}

		/// <summary>
		/// Raises message and reader quotas to their maximum for the named-pipe host; the base
		/// address comes from the EndPointName setting.
		/// </summary>
		protected override void GetWcfSettings(out string baseAddress, out ServiceOptions serviceOptions)
		{
			serviceOptions = new ServiceOptions();
			serviceOptions.IncludeExceptionDetail = false;
			serviceOptions.EnableMetaData = false;

			serviceOptions.MaxReceivedMessageSize = int.MaxValue;
			serviceOptions.MaxBufferPoolSize = int.MaxValue;
			serviceOptions.MaxBufferSize = int.MaxValue;
			serviceOptions.ReaderQuotas = XmlDictionaryReaderQuotas.Max;

			baseAddress = Settings.Default.EndPointName;
		}

        protected override void OnStart(string[] args)
        {
			this.prvAutomnSpring = new Timer(AutomnSpringCallback);
			// The dictionaries are built before any check below, so they exist even when startup
			// stops early. Each configured device must have a DeviceID, because .Value throws
			// otherwise.
			this.prvDevices = ApplicationSettings.Instance.Devices?.ToDictionary(n => n.SerialNumber, n => new DeviceProfile(n.DeviceID.Value, 7000)) ?? new Dictionary<string, DeviceProfile>();
			this.prvCommands = ApplicationSettings.Instance.Devices?.ToDictionary(n => n.SerialNumber, n => new ConcurrentQueue<DeviceCommand>()) ?? new Dictionary<string, ConcurrentQueue<DeviceCommand>>();
			// Without both an IP and a port, startup only logs. base.OnStart is not called on this
			// path, nor after the database failures below.
			if (!ApplicationSettings.Instance.ServerIP.HasValue || !ApplicationSettings.Instance.ServerPort.HasValue)
			{
				Program.Logger.AddLog("Invalid device service IP or port...", Solmevel.LoggingLevel.Normal);
				Program.Logger.AddLog("Service is inactive...", Solmevel.LoggingLevel.Normal);
			}
			else
			{
				Program.Logger.AddLog("Checking for teble 'AttendanceLog' existance.", Solmevel.LoggingLevel.Detail);
				// The connection is opened only to prove the database is reachable and to check
				// the table. A 10-second connect timeout keeps an unreachable server from stalling
				// startup for long.
				var conn = new SqlConnection(ApplicationSettings.Instance.ConnectionString + ";Connect Timeout=10");
				try
				{
					conn.Open();
				}
				catch (Exception e)
				{
					// The connection string is logged with its Password removed.
					var logBuilder = new SqlConnectionStringBuilder(conn.ConnectionString);
					logBuilder.Remove("Password");
					Program.Logger.AddLog("Openning Connection faild. '" + logBuilder.ConnectionString + "'", e, Solmevel.LoggingLevel.Normal);
					return;
				}

				try
				{
					Utility.CheckTable(conn);
				}
				catch (Exception e)
				{
					Program.Logger.AddLog("Checking for teble 'AttendanceLog' existance faild.", e, Solmevel.LoggingLevel.Normal);
					return;
				}

                Program.Logger.AddLog("Starting ZKT push service...", Solmevel.LoggingLevel.Detail);
                if (!ApplicationSettings.Instance.ServerIP.HasValue || !ApplicationSettings.Instance.ServerPort.HasValue)
				{
					Program.Logger.AddLog("Invalid device service IP or port...", Solmevel.LoggingLevel.Detail);
					Program.Logger.AddLog("Service is inactive...", Solmevel.LoggingLevel.Detail);
				}
				else
				{
					// A failure to open the device endpoint is logged but startup goes on, so the
					// scheduler, the yearly timer and base.OnStart still run.
					try
					{
						this.prvZKTService = new ZKTService("http://" + ApplicationSettings.Instance.ServerIP.Value.ToString() + ":" + ApplicationSettings.Instance.ServerPort.ToString(), null);
						// Only these five events are handled. Operation log, photo and user info
						// uploads have no subscriber, so PostCdata answers them with the plain OK
						// fallback.
						this.prvZKTService.ConfigInfoRequired += this.ZKTService_ConfigInfoRequired;
						this.prvZKTService.CommandRequired += this.ZKTService_CommandRequired;
						this.prvZKTService.CommandResult += this.ZKTService_CommandResult;
						this.prvZKTService.AttendanceDataAvailable += this.ZKTService_AttendanceDataAvailable;
						this.prvZKTService.DeviceInfo += this.ZKTService_DeviceInfo;
						Program.Logger.AddLog("Starting device service on http://" + ApplicationSettings.Instance.ServerIP.Value.ToString() + ":" + ApplicationSettings.Instance.ServerPort.ToString() + ".", Solmevel.LoggingLevel.Detail);
                        this.prvZKTService.Open();
                    }
					catch (Exception e)
					{
						Program.Logger.AddLog("Starting device service Failed.", e, Solmevel.LoggingLevel.Normal);
					}

					Program.Logger.AddLog("Done.", Solmevel.LoggingLevel.Detail);

					if (ApplicationSettings.Instance.HasSchedule && ApplicationSettings.Instance.HasDatabase)
					{
						Program.Logger.AddLog("Starting Scheduler...", Solmevel.LoggingLevel.Detail);
						// A period of -1 makes the timer fire once, at the next scheduled time.
						this.prvTimer.Change(ApplicationSettings.GetNextSchedule(), -1);
						Program.Logger.AddLog("Done.", Solmevel.LoggingLevel.Detail);
					}

					try
					{
						var time = this.GetNextAutomnSpring();
						// Timer.Change rejects a due time above 4294967294 ms, about 49.7 days, so
						// longer waits are capped. The callback then fires early, queues its
						// checks and re-arms.
						if (time > uint.MaxValue - 2)
						{
							time = uint.MaxValue - 2;
						}
						Program.Logger.AddLog("Next Spring Automn check: '" + DateTime.Now.AddMilliseconds(time).ToString() + "'", Solmevel.LoggingLevel.Detail);
						this.prvAutomnSpring.Change(time, -1);
					}
					catch (Exception e)
					{
						Program.Logger.AddLog("GetN ext Automn Spring Error.", e, Solmevel.LoggingLevel.Normal);
					}

					base.OnStart(args);
				}
			}
		}

		/// <summary>
		/// Queues a CommandCheck for every known device, to go out on each device's next poll, then
		/// schedules the next boundary of the yearly window.
		/// </summary>
		private void AutomnSpringCallback(object state)
		{
			Program.Logger.AddLog("Spring Automn check", Solmevel.LoggingLevel.Detail);
			foreach (var key in this.prvCommands.Keys)
			{
				this.prvCommands[key].Enqueue(new CommandCheck());
			}
			var next = this.GetNextAutomnSpring();
			if (next > uint.MaxValue - 2)
			{
				next = uint.MaxValue - 2;
			}
			Program.Logger.AddLog("Next Spring Automn check: '" + DateTime.Now.AddMilliseconds(next).ToString() + "'", Solmevel.LoggingLevel.Detail);
			this.prvAutomnSpring.Change(next, -1);
		}

		/// <summary>
		/// Records the IP a known device reports in its INFO line; unknown serials are ignored.
		/// </summary>
		private void ZKTService_DeviceInfo(object sender, DeviceInfoEventArgs e)
		{
			if (this.prvDevices.ContainsKey(e.SerialNumber))
			{
				this.prvDevices[e.SerialNumber].IPAddress = Solmevel.IPv4.Parse(e.IPAddress.ToString());
			}
		}

		/// <summary>
		/// Stores one uploaded batch of attendance records. An unknown serial gets Unauthorized,
		/// which PostCdata turns into HTTP 401.
		/// </summary>
		private void ZKTService_AttendanceDataAvailable(object sender, DataAvailableEventArgs<AttendanceData> e)
		{
			DeviceProfile profile = null;
			if (this.prvDevices.ContainsKey(e.SerialNumber))
			{
				profile = this.prvDevices[e.SerialNumber];
			}

			if (profile == null)
			{
				e.Result = Result.Unauthorized;
			}
			else
			{
				var device = ApplicationSettings.Instance.Devices.FirstOrDefault(n => n.SerialNumber == e.SerialNumber);

                // Up to three databases are written in turn, each with its own connection and
                // transaction. Any failure sets Result to Faild (HTTP 500), but the remaining
                // databases are still tried.
                if (ApplicationSettings.Instance.HasDatabase)
                {
					var conn = new System.Data.SqlClient.SqlConnection(ApplicationSettings.Instance.ConnectionString);
					
					try
					{
                        conn.Open();
					}
					catch(Exception ex)
					{
					    Program.Logger.AddLog("Database connection faild:", ex, Solmevel.LoggingLevel.Normal);
					    e.Result = Result.Faild;
					}
	
					try
					{
						var transaction = conn.BeginTransaction();
						foreach (var item in e.Data)
						{
						    Program.Logger.AddLog($"Attendance {item.UserID} {item.DateTime}", Solmevel.LoggingLevel.Full);
						    // The main and InOut tables take the DeviceID from the settings entry,
						    // or 0 when it has none, while the Time table takes it from the
						    // profile.
						    var att = ConvertToAttendanceLog(item, device.DeviceID.HasValue ? device.DeviceID.GetValueOrDefault() : 0);
							// A record already present is skipped, so a batch sent again creates
							// no duplicates.
							if (!Utility.Exists(att, conn, transaction))
							{
                                Utility.Insert(att, conn, transaction);
							}
						}

                        transaction.Commit();
					}
					catch (Exception ex)
					{
						Program.Logger.AddLog("Online Synchronization Failed:", ex, Solmevel.LoggingLevel.Normal);
						e.Result = Result.Faild;
					}
					finally
					{
                        conn.Close();
					}
                }
				
				if (ApplicationSettings.Instance.TimeHasDatabase)
				{
				    var conn = new System.Data.SqlClient.SqlConnection(ApplicationSettings.Instance.TimeConnectionString);
					
					try
					{
                        conn.Open();
					}
					catch(Exception ex)
					{
					    Program.Logger.AddLog("Time Database connection faild:", ex, Solmevel.LoggingLevel.Normal);
					    e.Result = Result.Faild;
					}
	
					try
					{
						var transaction = conn.BeginTransaction();
						
						foreach (var item in e.Data)
						{
						    Program.Logger.AddLog($"Time Attendance {item.UserID} {item.DateTime}", Solmevel.LoggingLevel.Full);
						    var att = ConvertToAttendanceLog(item, profile.DeviceID);
							if (!Utility.TimeExists(att, conn, transaction))
							{
							    // A failed row insert here is only logged, so the other rows still
							    // go in and the transaction commits.
							    try
							    {
                                    Utility.TimeInsert(att, conn, transaction);
							    }
							    catch(Exception ex)
							    {
								    Program.Logger.AddLog("Time Insert Failed:", ex, Solmevel.LoggingLevel.Normal);
							    }
							}
						}

                        transaction.Commit();
					}
					catch (Exception ex)
					{
						Program.Logger.AddLog("Time Online Synchronization Failed:", ex, Solmevel.LoggingLevel.Normal);
						e.Result = Result.Faild;
					}
					finally
					{
                        conn.Close();
					}
                }
				
				
				if (ApplicationSettings.Instance.InOutHasDatabase)
				{
				    var conn = new System.Data.SqlClient.SqlConnection(ApplicationSettings.Instance.InOutConnectionString);
					
					try
					{
                        conn.Open();
					}
					catch(Exception ex)
					{
					    Program.Logger.AddLog("InOut Database connection faild:", ex, Solmevel.LoggingLevel.Normal);
					    e.Result = Result.Faild;
					}
	
					try
					{
						var transaction = conn.BeginTransaction();
						foreach (var item in e.Data)
						{
						    Program.Logger.AddLog($"InOut Attendance {item.UserID} {item.DateTime}", Solmevel.LoggingLevel.Full);
						    var att = ConvertToAttendanceLog(item, device.DeviceID.HasValue ? device.DeviceID.GetValueOrDefault() : 0);
							if (!Utility.InOutExists(att, conn, transaction))
							{
							    try
							    {
                                    // The device's configured name is looked up by DeviceID and
                                    // passed along, or null if no device matches.
                                    Utility.InOutInsert(att, ApplicationSettings.Instance.Devices.FirstOrDefault(n => n.DeviceID == att.DeviceID)?.Name, conn, transaction);
							    }
							    catch(Exception ex)
							    {
								    Program.Logger.AddLog("InOut Insert Failed:", ex, Solmevel.LoggingLevel.Normal);
							    }
							}
						}

                        transaction.Commit();
					}
					catch (Exception ex)
					{
						Program.Logger.AddLog("InOut Online Synchronization Failed:", ex, Solmevel.LoggingLevel.Normal);
						e.Result = Result.Faild;
					}
					finally
					{
                        conn.Close();
					}
                }
			}
		}

		/// <summary>
		/// Hands over every queued command for the polling device at once. A serial absent from the
		/// settings gets Unauthorized and nothing is dequeued.
		/// </summary>
		private void ZKTService_CommandRequired(object sender, CommandRequiredEventArgs e)
		{
			var device = ApplicationSettings.Instance.Devices.FirstOrDefault(n => n.SerialNumber == e.SerialNumber);
			if (device == null)
			{
				e.Result = Result.Unauthorized;
			}
			else
			{

				var commands = this.prvCommands[e.SerialNumber];
				DeviceCommand command;

				while (commands.TryDequeue(out command))
				{
					e.Commands.Add(command);
				}
				prvDevices[e.SerialNumber].Reset();
			}
		}

		/// <summary>
		/// Fills fixed option values for a configured device: ErrorDelay 30, Delay 5, realtime on
		/// and TransInterval 0. The log stamps are not set here.
		/// </summary>
		private void ZKTService_ConfigInfoRequired(object sender, ConfigInfoRequiredEventArgs e)
		{
			Program.Logger.AddLog($"Configuration Request from serial: {e.SerialNumber}", Solmevel.LoggingLevel.Detail);
			var device = ApplicationSettings.Instance.Devices.FirstOrDefault(n => n.SerialNumber == e.SerialNumber);
			if (device == null)
			{
				Program.Logger.AddLog($"Serial '{e.SerialNumber}' was not found", Solmevel.LoggingLevel.Detail);
				e.Result = Result.Unauthorized;
			}
			else
			{
				e.ErrorDelay = 30;
				e.Delay = 5;
				e.RealTimeEnable = true;
				e.TransInterval = 0;
				var today = Solmevel.Localization.ShamsiDate.Today;
				var start = new Solmevel.Localization.ShamsiDate(StartDay, StartMonth, today.Year);
				var end = new Solmevel.Localization.ShamsiDate(EndDay, EndMonth, today.Year);
				// Inside the yearly window the time zone is 4.5 hours, sent as 270 minutes;
				// otherwise it is 3.5, sent as 210. The start date counts as inside the window and
				// the end date as outside it.
				if (today < end && today >= start)
				{
					e.TimeZone = 4.5f;
				}
				else
				{
					e.TimeZone = 3.5f;
				}

				Program.Logger.AddLog($"Time Zone for {e.SerialNumber} is {e.TimeZone}", Solmevel.LoggingLevel.Detail);
				prvDevices[e.SerialNumber].Reset();
			}
		}

		protected override void OnStop()
		{
            try
            {
                Program.Logger.AddLog("Stopping Device service...", Solmevel.LoggingLevel.Detail);
                try
                {
                    // Close is wrapped on its own so base.OnStop still runs, even when the device
                    // endpoint was never opened and prvZKTService is still null.
                    this.prvZKTService.Close();
                }
                catch { }
                base.OnStop();
            }
            catch (Exception e)
            {
                Program.Logger.AddLog("stop service faile.", e, Solmevel.LoggingLevel.Normal);
            }
			
		}

        /// <summary>
        /// Returns a list built from the current profiles, completed synchronously.
        /// </summary>
        public Task<DeviceStateResult> GetDeviceStates()
        {
			return Task.FromResult(new DeviceStateResult()
			{
				DeviceInfos = this.prvDevices.Values.Select(n => new DeviceStateInfo() { DeviceID = n.DeviceID, IPAddress = n.IPAddress, ConnectionState = n.ConnectionState }).ToList(),
				Result = OperationResult.Success
			});
        }

        private void TimerCallback(object state)
        {
        }

		/// <summary>
		/// Returns the milliseconds until the next window boundary. Inside the window this is the
		/// end date plus one hour; before the window it is the start date; after it, next year's
		/// start. For example, three days before end.ToDateTime() inside the window gives
		/// 259,200,000 + 3,600,000 = 262,800,000.
		/// </summary>
		private long GetNextAutomnSpring()
		{
			var today = Solmevel.Localization.ShamsiDate.Today;
			var start = new Solmevel.Localization.ShamsiDate(StartDay, StartMonth, today.Year);
			var end = new Solmevel.Localization.ShamsiDate(EndDay, EndMonth, today.Year);
            long result = 0;
			if (today < end && today >= start)
			{
				result = (long)(end.ToDateTime() - DateTime.Now + new TimeSpan(1,0,0)).TotalMilliseconds;
			}
			else if (today < start)
			{
				result = (long)(start.ToDateTime() - DateTime.Now).TotalMilliseconds;
			}
			else
			{
				var tommorow = new Solmevel.Localization.ShamsiDate(StartDay, StartMonth, (ushort)(today.Year + 1));
				result = (long)(tommorow.ToDateTime() - DateTime.Now).TotalMilliseconds;
			}

			return result;
		}

		/// <summary>
		/// The JustNormalTraffic setting forces every record to InOutMode.Normal instead of the
		/// mode the device reported.
		/// </summary>
		public AttendanceLog ConvertToAttendanceLog(AttendanceData data, int deviceID)
		{
			return new AttendanceLog()
			{
				DateTime = data.DateTime,
				DeviceID = deviceID,
				InOutMode = Settings.Default.JustNormalTraffic ? InOutMode.Normal : Utility.ToInOutMode(data.Type),
				UserID = data.UserID,
				VerifyMode = Utility.ToVerifyMode(data.VerificationMode)
			};
		}
	}
}
