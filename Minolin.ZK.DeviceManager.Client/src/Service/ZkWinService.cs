/*
 * Runs as a Windows service that keeps one DeviceItem per configured attendance device, stores
 * their logs in SQL Server and answers IZkWcfService calls over a named pipe. OnStart loads
 * settings, builds prvDevices, starts each device and arms two one-shot timers. The scheduler
 * timer runs TimerCallback at times worked out by GetNextSchedule and pulls logs from connected
 * devices into the database. The log timer runs UpdateFile, which copies pending database rows to
 * a text file through AddTextLog. When real-time attendance is on, item_OnAttendanceLog stores
 * each log as a device reports it. The timer callbacks, the event handler and the WCF members
 * share prvDevices and the volatile prvIsStopping flag, which OnStop sets before it stops the
 * devices.
 */
using Solmevel;
using Solmevel.ServiceProcess;
using Minolin.ZK.DeviceManager.Client.Common;
using Minolin.ZK.DeviceManager.Client.Common.Ipc;
using Minolin.ZK.DeviceManager.Client.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

namespace Minolin.ZK.DeviceManager.Client.Service
{
	public class ZkWinService : WcfHostedService<IZkWcfService, NetNamedPipeBinding>, IZkWcfService
	{
		/// <summary>
		/// Set by OnStop and read on timer threads and inside the sync callbacks, so it is volatile
		/// to make each read see the latest write.
		/// </summary>
		private volatile bool prvIsStopping = false;
		/// <summary>
		/// Built once in OnStart from the configured devices and never replaced; the WCF members
		/// look devices up here by DeviceID.
		/// </summary>
		private List<DeviceItem> prvDevices;
		/// <summary>
		/// One-shot scheduler timer: each run of TimerCallback re-arms it with the delay from
		/// GetNextSchedule, with -1 as the period.
		/// </summary>
		private Timer prvTimer;
		/// <summary>
		/// One-shot timer for the text export; UpdateFile re-arms it after each pass.
		/// </summary>
		private Timer prvLogTimer;

		protected override void Dispose(bool disposing)
		{
			// components is never assigned in the shown code, so in practice this only forwards to
			// the base Dispose.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.AutoLog = false;
			ServiceName = "Minolin.ZK.DeviceManager.Client.Service";
		}

		private System.ComponentModel.IContainer components = null;

		public ZkWinService()
		{
			InitializeComponent();
		}

		protected override void OnStart(string[] args)
		{
			// Runs first so the lookup is filled before any device starts or any timer fires.
			Program.PopulateTrafficTypeLookup();
			// A Timer built with only a callback does not fire until Change is called, so both
			// timers stay idle unless armed below.
			prvTimer = new Timer(TimerCallback);
			prvLogTimer = new Timer(UpdateFile);
			Program.Logger.AddLog("Loading Settings...");
			// A failed load is logged and startup goes on with whatever state ApplicationSettings
			// holds.
			try
			{
				ApplicationSettings.Instance.LoadData();
				Program.Logger.AddLog("Settings Loaded Successfully.");
			}
			catch (Exception e)
			{
				Program.Logger.AddLog("Loading Settings Error.", e);
			}
			// The text export is armed only when a database exists, ExportType is above 0 and the
			// period is positive; the period is in seconds, so 60 gives a first run after 60000
			// ms.
			if (ApplicationSettings.Instance.HasDatabase)
			{
				if (Settings.Default.ExportType > 0)
				{
					if (Settings.Default.OnlineAttendancePeriod > 0)
					{
						prvLogTimer.Change(Settings.Default.OnlineAttendancePeriod * 1000, -1);
					}
				}
			}
			Program.Logger.AddLog("Starting Devices...");
			prvDevices = ApplicationSettings.Instance.Devices.Select(n => new DeviceItem(n)).ToList();
			Program.Logger.AddLog("Real Time Attendance is active.");
			foreach (DeviceItem item in prvDevices)
			{
				// The handler is attached before Start, so logs raised from Start onward reach
				// item_OnAttendanceLog.
				if (Settings.Default.RealTimeAttendance)
				{
					item.OnAttendanceLog += item_OnAttendanceLog;
				}
				item.Start();
			}
			Program.Logger.AddLog("Done.");

			// Scheduled sync needs both a schedule and a database; a failure while computing the
			// first delay is logged and leaves the scheduler unarmed.
			if (ApplicationSettings.Instance.HasSchedule && ApplicationSettings.Instance.HasDatabase)
			{
				Program.Logger.AddLog("Starting Scheduler...");
				try
				{
					prvTimer.Change(GetNextSchedule(), -1);
				}
				catch (Exception e)
				{
					Program.Logger.AddLog("Loading Settings Failed", e);
				}
				Program.Logger.AddLog("Done.");
			}
			Program.Logger.AddLog("Starting Check Device State Timer...");
			// Called last, once prvDevices has been built, because the IZkWcfService members read
			// it.
			base.OnStart(args);
		}

		protected override void OnStop()
		{
			base.OnStop();
			// Raising the flag makes any running sync loop, its per-record callback and the next
			// scheduler tick quit early.
			prvIsStopping = true;
			Program.Logger.AddLog("Stopping Devices...");
			prvDevices.ForEach(n => n.Stop());
		}

		

		/// <summary>
		/// Scheduler tick: it re-arms the timer with the next delay before doing any work, so the
		/// following run is already set while this sync is in progress.
		/// </summary>
		private void TimerCallback(object state)
		{
			if (!prvIsStopping)
			{
				long nextsch = GetNextSchedule();
				Program.Logger.AddLog(string.Format("Scheduled Task. Next: {0}", nextsch), LoggingLevel.Debug);
				prvTimer.Change(nextsch, -1);
				Program.Logger.AddLog("Starting Scheduled Task.", LoggingLevel.Debug);
				SqlConnection connection = new SqlConnection(ApplicationSettings.Instance.ConnectionString);
				try
				{
					SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connection.ConnectionString);
					// Only server and catalog go into the log text, not the rest of the connection
					// string.
					string con = "Data Source=" + builder.DataSource + ";Initial Catalog=" + builder.InitialCatalog;
					Program.Logger.AddLog("Openning Connection: '" + con + "'", LoggingLevel.Debug);
					connection.Open();
					Program.Logger.AddLog("Done.", LoggingLevel.Debug);
				}
				catch (Exception e)
				{
					Program.Logger.AddLog("Failed:", e);
				}
				// If opening failed, the tick ends here without syncing; the next run is still
				// armed.
				if (connection.State == System.Data.ConnectionState.Open)
				{
					try
					{
						foreach (DeviceItem item in prvDevices)
						{
							// Only connected devices are read; any other state is logged and the
							// device is skipped.
							if (item.ConnectionState == Common.ConnectionState.Connected)
							{
								Program.Logger.AddLog("Syncronizing Device: '" + item.Device.Name + "' ...", LoggingLevel.Debug);
								// The callback gets one record at a time and returns true when the
								// record was stored or already existed, and false on a failed
								// write or when the service is stopping.
								OperationResult result = item.GetAttendanceLogs(null, null, n =>
								{
									if (Settings.Default.JustNormalTraffic)
									{
										n.InOutMode = InOutMode.Normal;
									}
									try
									{
										if (!Utility.Exists(n, connection))
										{
											try
											{
												Utility.Insert(n, item.Device.Name, connection);
											}
											catch (Exception e)
											{
												// A duplicate is recognised only by this message
												// text; it counts as handled, while any other insert
												// error is rethrown to the outer catch and makes the
												// callback return false.
												if (((e is SqlException) || (e is OleDbException)) && e.Message.Contains("insert duplicate key"))
												{
													Program.Logger.AddLog("Failed1: '" + item.Device.Name + "' ", e);
													// has duplicate record no need to rerty
													return true;
												}
												throw;
											}
										}
									}
									catch (Exception e)
									{
										Program.Logger.AddLog("Failed: '" + item.Device.Name + "' ", e);
										return false;
									}
									if (prvIsStopping)
									{
										return false;
									}
									return true;
								});
								// DataError is grouped with Success here, so the device is still
								// cleared when ClearOnExport is set.
								if (result == OperationResult.Success || result == OperationResult.DataError)
								{
									if (ApplicationSettings.Instance.ClearOnExport)
									{
										Program.Logger.AddLog("Clearing Device.", LoggingLevel.Debug);
										if (item.ClearLogs() != OperationResult.Success)
										{
											Program.Logger.AddLog("Clearing Device Timeouted.");
										}
									}
									Program.Logger.AddLog("Done.", LoggingLevel.Debug);
								}
								else
								{
									Program.Logger.AddLog("Failed to get logs from Device'" + item.Device.Name + "'");
								}
							}
							else
							{
								Program.Logger.AddLog("Device: '" + item.Device.Name + "'n is not connected. State: '" + item.ConnectionState.ToString() + "'");
							}
							// Checked after each device, so a stop request ends the loop before
							// the next device is read.
							if (prvIsStopping)
							{
								break;
							}
						}
					}
					finally
					{
						connection.Close();
					}
				}
			}
		}

		/// <summary>
		/// Message, buffer and reader limits are raised to their maximum values so the default WCF
		/// quotas do not reject large messages; the pipe address comes from the EndPointName
		/// setting.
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

		/// <summary>
		/// This timer callback moves rows from GetTraffics into the text file and marks each row
		/// with UpdateTraffic. It re-arms itself only after a full pass, so runs never overlap. If
		/// opening the connection fails, the timer is re-armed and the method returns early.
		/// </summary>
		private void UpdateFile(object data)
		{
			// A new connection is opened for each pass and closed in the finally block before the
			// timer is re-armed.
			SqlConnection connection = new SqlConnection(ApplicationSettings.Instance.ConnectionString);
			try
			{
				connection.Open();
			}
			catch (Exception e)
			{
				Program.Logger.AddLog("Connection for online text log failed", e);
				prvLogTimer.Change(Settings.Default.OnlineAttendancePeriod * 1000, -1);
				return;
			}
			try
			{
				try
				{
					DataTable table = Utility.GetTraffics(connection);
					// Each row is written to the text file before UpdateTraffic marks it; an error
					// stops the rest of the pass, and rows not yet marked can be picked up by a
					// later pass.
					foreach (DataRow row in table.Rows)
					{
						AddTextLog(row);
						Utility.UpdateTraffic(row, connection);
					}
				}
				catch (Exception e)
				{
					Program.Logger.AddLog("Attendance text log failed", e);
				}
			}
			finally
			{
				connection.Close();
			}
			prvLogTimer.Change(Settings.Default.OnlineAttendancePeriod * 1000, -1);
		}
		/// <summary>
		/// Turns one traffic row into a line of the text file, in the layout chosen by ExportType,
		/// and appends it to AttendanceLogs.txt under the application folder.
		/// </summary>
		private void AddTextLog(DataRow row)
		{
			StringBuilder str = new StringBuilder();
			// Date is read as yyMMdd with 2000 added to the year; Time is padded to six digits as
			// HHmmss, so 91500 becomes "091500", which is 09:15:00.
			string date = row["Date"].ToString();
			string timestr = ((int)row["Time"]).ToString("D6");
			DateTime time = new DateTime(
				2000 + int.Parse(date.Substring(0, 2)),
				int.Parse(date.Substring(2, 2)),
				int.Parse(date.Substring(4, 2)),
				int.Parse(timestr.Substring(0, 2)),
				int.Parse(timestr.Substring(2, 2)),
				int.Parse(timestr.Substring(4, 2)));
			// Formats 1 and 2 print the date as Shamsi; format 3 uses the Gregorian fields of
			// time.
			Solmevel.Localization.ShamsiDate shamsi = Solmevel.Localization.ShamsiDate.FromGregorian(time);
			switch (Settings.Default.ExportType)
			{
				case 1:
					// Format:
					// 1 + 4 digit # Card Number
					// 2 + Time
					// 3 + Date
					// 4 + InOut
					// 5 + Device Name
					//		"7583" "1258" "930210" "02"
					string cno = ((long)row["CardID"]).ToString("D4");
					// D4 pads short numbers and keeps long ones whole, so only the last four
					// digits are kept: 58 gives "0058" and 1234567 gives "4567".
					if (cno.Length > 4)
					{
						cno = cno.Substring(cno.Length - 4);
					}
					// The Shamsi date is printed as the last two digits of the year, then month
					// and day; InOutType is written as two hex digits, so 10 gives "0A".
					str.Append("\"").Append(cno)
						.Append("\",\"").Append(time.ToString("HHmm", Utility.EnCulture))
						.Append("\",\"").Append(shamsi.Year.ToString("D4").Substring(2)).Append(shamsi.Month.ToString("D2")).Append(shamsi.Day.ToString("D2"))
						.Append("\",\"").Append(((byte)row["InOutType"]).ToString("X2"))
						.Append("\",\"").Append(((string)row["DeviceName"]).Trim())
						.AppendLine("\"");
					break;
				case 2:
					// Format:
					// 1 + 10 digit # Card Number
					// 2 + Time
					// 3 + Date
					// 4 + InOut
					// 5 + 08 (Fixed code)
					// 6 + Device Name
					//		"0008520516" "10:10:00" "1393/01/30" "02" "08"
					string cno2 = ((long)row["CardID"]).ToString("D10");
					// The same padding and trimming as format 1, but to ten digits.
					if (cno2.Length > 10)
					{
						cno2 = cno2.Substring(cno2.Length - 10);
					}
					str.Append("\"").Append(cno2)
						.Append("\",\"").Append(time.ToString("HH:mm:ss", Utility.EnCulture))
						.Append("\",\"").Append(shamsi.Year.ToString("D4")).Append('/').Append(shamsi.Month.ToString("D2")).Append('/').Append(shamsi.Day.ToString("D2"))
						.Append("\",\"").Append(((byte)row["InOutType"]).ToString("X2"))
						.Append("\",\"").Append("08")
						.Append("\",\"").Append(((string)row["DeviceName"]).Trim())
						.AppendLine("\"");
					break;
				case 3:
					// The type code for an exit is 2 and every other mode is 1, written as "0002"
					// or "0001".
					InOutMode mode = Utility.ConvertInOut((byte)row["InOutType"]);
					int exittype = mode == InOutMode.Exit ? 2 : 1;
					string cno3 = ((long)row["CardID"]).ToString("D10");
					if (cno3.Length > 10)
					{
						cno3 = cno3.Substring(cno3.Length - 10);
					}
					// A fixed-width line with no separators: "31", Gregorian yyyyMMddHHmm, the
					// four-digit type code, the ten-digit card number, then "0001" and "18".
					str.Append("31")
						.Append(time.Year.ToString("D4")).Append(time.Month.ToString("D2")).Append(time.Day.ToString("D2"))
						.Append(time.Hour.ToString("D2")).Append(time.Minute.ToString("D2"))
						.Append(exittype.ToString("D4"))
						.Append(cno3)
						.Append("0001")
						.Append("18")
						.AppendLine();
					break;
			}
			// For an ExportType with no case, str stays empty and nothing is added to the file.
			File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "AttendanceLogs.txt", str.ToString());
		}

		/// <summary>
		/// Real-time handler: each reported log is stored at once on a fresh connection, skipping
		/// it if Utility.Exists finds it already.
		/// </summary>
		void item_OnAttendanceLog(object sender, OnAttendanceLogEventArgs e)
		{
			if (Settings.Default.JustNormalTraffic)
			{
				e.Log.InOutMode = InOutMode.Normal;
			}
			if (ApplicationSettings.Instance.HasDatabase)
			{
				DeviceItem senderdev = sender as DeviceItem;
				SqlConnection connection = new SqlConnection(ApplicationSettings.Instance.ConnectionString);
				try
				{
					connection.Open();
					if (!Utility.Exists(e.Log, connection))
					{
						try
						{
							Utility.Insert(e.Log, senderdev.Device.Name, connection);
						}
						catch (Exception e2)
						{
                                                       // A duplicate-key error is only logged; any other
                                                       // insert error is rethrown and logged by the outer
                                                       // catch as a failed online sync.
                                                       if (((e2 is SqlException) || (e2 is OleDbException)) && e2.Message.Contains("insert duplicate key"))
							{
								Program.Logger.AddLog("Failed1: '" + senderdev.Device.Name + "' ", e2);
							}
							else
							{
								throw;
							}
						}
					}
				}
				catch (Exception e2)
				{
					Program.Logger.AddLog("Online Synchronization Failed:", e2);
				}
				finally
				{
					connection.Close();
				}
			}
			else
			{
				Program.Logger.AddLog("Database not enabled.", LoggingLevel.Warning);
			}
		}

		/// <summary>
		/// Returns the milliseconds from now to the next scheduled run. A time of day counts for
		/// today only when it is more than five minutes ahead, and the first qualifying entry in
		/// list order is taken.
		/// </summary>
		private long GetNextSchedule()
		{
			DateTime now = DateTime.Now;
			DateTime next = now.Date;
			TimeSpan nown = now.TimeOfDay;
			TimeSpan dif = new TimeSpan(0, 5, 0);
			switch (ApplicationSettings.Instance.PeriodType)
			{
				case 0:
					// Daily: with times 08:00 and 17:00 and the clock at 16:58, 17:00 is only two
					// minutes ahead, so the next run is DayPeriod days from today at the smallest
					// time, 08:00.
					if (ApplicationSettings.Instance.TimesOfTheDay.Any(n => n - nown > dif))
					{
						TimeSpan at = ApplicationSettings.Instance.TimesOfTheDay.First(n => n - nown > dif);
						next += at;
					}
					else
					{
						next = next.AddDays(ApplicationSettings.Instance.DayPeriod.Value) +
							ApplicationSettings.Instance.TimesOfTheDay.Min();
					}
					break;
				case 1:
					// Weekly: today is used only if its weekday index is enabled and a time still
					// qualifies. Otherwise the run moves to the first later enabled index, or
					// wraps into the next week.
					if (ApplicationSettings.Instance.WeekPeriod.Any(n => n.Value && n.Index == Utility.ConvertDayOfWeek(next.DayOfWeek)) &&
						ApplicationSettings.Instance.TimesOfTheDay.Any(n => n - nown > dif))
					{
						TimeSpan at = ApplicationSettings.Instance.TimesOfTheDay.First(n => n - nown > dif);
						next += at;
					}
					else
					{
						if (ApplicationSettings.Instance.WeekPeriod.Any(n => n.Value && n.Index > Utility.ConvertDayOfWeek(next.DayOfWeek)))
						{
							var ai = ApplicationSettings.Instance.WeekPeriod.First(n => n.Value && n.Index > Utility.ConvertDayOfWeek(next.DayOfWeek));
							// With today at index 2 and index 4 enabled, this adds 2 days; if only
							// index 0 is enabled, the else branch adds 0 - 2 + 7 = 5 days.
							next =
								next.AddDays(ai.Index - Utility.ConvertDayOfWeek(next.DayOfWeek)) +
								ApplicationSettings.Instance.TimesOfTheDay.Min();
						}
						else
						{
							var ai = ApplicationSettings.Instance.WeekPeriod.First(n => n.Value);
							next =
								next.AddDays(ai.Index - Utility.ConvertDayOfWeek(next.DayOfWeek) + 7) +
								ApplicationSettings.Instance.TimesOfTheDay.Min();
						}
					}
					break;
				default:
					// Monthly: the enabled indexes are Shamsi days of the month, compared with
					// today's Shamsi day.
					Solmevel.Localization.ShamsiDate shnext = Solmevel.Localization.ShamsiDate.FromGregorian(next);
					if (ApplicationSettings.Instance.MonthPeriod.Any(n => n.Value && n.Index == shnext.Day) &&
						ApplicationSettings.Instance.TimesOfTheDay.Any(n => n - nown > dif))
					{
						TimeSpan at = ApplicationSettings.Instance.TimesOfTheDay.First(n => n - nown > dif);
						next += at;
					}
					else
					{
						// Day 1 first keeps the month and year found below from forming a day that
						// does not exist in the target month.
						byte today = shnext.Day;
						shnext = new Solmevel.Localization.ShamsiDate(1, shnext.Month, shnext.Year);
						byte newmonth = shnext.Month;
						ushort newyear = shnext.Year;
						// The search starts in the current month; when the chosen day is larger
						// than that month's length, DaysInMonth pushes it forward a month at a
						// time, rolling over to month 1 of the next year after month 12.
						if (ApplicationSettings.Instance.MonthPeriod.Any(n => n.Value && n.Index > today))
						{
							var ai = ApplicationSettings.Instance.MonthPeriod.First(n => n.Value && n.Index > today);
							while (ai.Index > Solmevel.Localization.ShamsiDate.DaysInMonth(newmonth, newyear))
							{
								newmonth++;
								if (newmonth > 12)
								{
									newmonth = 1;
									newyear++;
								}
							}
							shnext = new Solmevel.Localization.ShamsiDate((byte)ai.Index, newmonth, newyear);
						}
						else
						{
							// No enabled day remains later this month, so the search starts from
							// the next month and uses the first enabled day.
							newmonth++;
							if (newmonth > 12)
							{
								newmonth = 1;
								newyear++;
							}
							var ai = ApplicationSettings.Instance.MonthPeriod.First(n => n.Value);
							while (ai.Index > Solmevel.Localization.ShamsiDate.DaysInMonth(newmonth, newyear))
							{
								newmonth++;
								if (newmonth > 12)
								{
									newmonth = 1;
									newyear++;
								}
							}
							shnext = new Solmevel.Localization.ShamsiDate((byte)ai.Index, newmonth, newyear);
						}
						// The chosen Shamsi day is turned back to a DateTime and the smallest
						// configured time of day is added.
						next = shnext.ToDateTime() + ApplicationSettings.Instance.TimesOfTheDay.Min();
					}
					break;
			}
			Program.Logger.AddLog("Next Event: " + next.ToString() + " Interval:" + (next - now).ToString());
			// The value is passed as the timer's due time, with -1 as the period, so each timer
			// fires once per arming.
			return (long)(next - now).TotalMilliseconds;
		}
		#region IZKWcfService Members

		/// <summary>
		/// Each member below finds the device by DeviceID in prvDevices; an unknown ID returns
		/// NotConnected without touching any device.
		/// </summary>
		Task<OperationResultData> IZkWcfService.ClearLogs(int deviceID)
		{
			DeviceItem item = prvDevices.FirstOrDefault(n => n.Device.DeviceID == deviceID);
			OperationResultData res = new OperationResultData();
			if (item != null)
			{
				res.Result = item.ClearLogs();
				return Task.FromResult(res);
			}
			else
			{
				res.Result = OperationResult.NotConnected;
				return Task.FromResult(res);
			}
		}

		Task<GetDeviceStatesResultData> IZkWcfService.GetDeviceStates()
		{
			GetDeviceStatesResultData res = new GetDeviceStatesResultData();
			res.Result = OperationResult.Success;
			// A snapshot of ID, IP address and connection state for every device; the result is
			// always Success.
			res.DeviceInfoes = prvDevices.Select(n => new DeviceStateInfo()
							{
								DeviceID = n.Device.DeviceID,
								IPAddress = n.Device.IPAddress.Value,
								ConnectionState = n.ConnectionState
							}).ToArray();
			return Task.FromResult(res);
		}

		Task<GetDeviceLogsResultData> IZkWcfService.GetDeviceLogs(int deviceID, DateTime? fromDate, DateTime? toDate)
		{
			DeviceItem item = prvDevices.FirstOrDefault(n => n.Device.DeviceID == deviceID);
			GetDeviceLogsResultData res = new GetDeviceLogsResultData();
			if (item != null)
			{
				int num = 0;
				try
				{
					// FileMode.Create truncates the temp file on each call, and FileShare.None
					// keeps other readers out while it is written.
					using (FileStream fs = new FileStream(Utility.TempFile, FileMode.Create, FileAccess.Write, FileShare.None))
					{
						StreamWriter str = new StreamWriter(fs);
						res.Result = item.GetAttendanceLogs(fromDate, toDate, n =>
						{
							if (Settings.Default.JustNormalTraffic)
							{
								n.InOutMode = InOutMode.Normal;
							}
							try
							{
								// Both writer and stream are flushed after every record, so the
								// file holds each record written so far even if a later one fails.
								Utility.Write(n, str);
								str.Flush();
								fs.Flush();
							}
							catch (Exception e)
							{
								Program.Logger.AddLog("Faild to write logs", e);
								return false;
							}
							num++;
							// Past 100000 records the callback returns false and the count is
							// logged below as abnormal.
							if (num > 100000)
							{
								return false;
							}
							return true;
						});
					}
				}
				catch (Exception e)
				{
					res.Result = OperationResult.Error;
					Program.Logger.AddLog("Faild to write logs 1", e);
				}
				if (num > 100000)
				{
					Program.Logger.AddLog("Abnormal too many records " + num);
				}
				res.Count = num;
			}
			else
			{
				res.Result = OperationResult.NotConnected;
			}
			return Task.FromResult(res);
		}

		Task IZkWcfService.UpdateDevices()
		{
			// nothing to do... device must be restarted
			return Task.CompletedTask;
		}

		Task<GetDeviceDateTimeResultData> IZkWcfService.GetDeviceDateTime(int deviceID)
		{
			DeviceItem item = prvDevices.FirstOrDefault(n => n.Device.DeviceID == deviceID);
			GetDeviceDateTimeResultData res = new GetDeviceDateTimeResultData();
			if (item != null)
			{
				DateTime? date;
				res.Result = item.GetDeviceDateTime(out date);
				res.DateTime = date;
			}
			else
			{
				res.Result = OperationResult.NotConnected;
			}
			return Task.FromResult(res);
		}

		Task<OperationResultData> IZkWcfService.SetDeviceDateTime(int deviceID, DateTime dateTime)
		{
			DeviceItem item = prvDevices.FirstOrDefault(n => n.Device.DeviceID == deviceID);
			OperationResultData res = new OperationResultData();
			if (item != null)
			{
				res.Result = item.SetDeviceDateTime(dateTime);
			}
			else
			{
				res.Result = OperationResult.NotConnected;
			}
			return Task.FromResult(res);
		}

		/// <summary>
		/// The request is passed on to the device with no result; an unknown ID is ignored.
		/// </summary>
		Task IZkWcfService.CheckAndReconnect(int deviceID)
		{
			var item = prvDevices.FirstOrDefault(n => n.Device.DeviceID == deviceID);
			if (item != null)
			{
				item.CheckAndReconnect();
			}
			return Task.CompletedTask;
		}

		#endregion IZKWcfService Members
	}
}
