using Minolin.ZK.DeviceManager.Server.Common;
using Minolin.ZK.DeviceManager.Server.Common.Ipc;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace Minolin.ZK.DeviceManager.Server.Service
{
	/// <summary>
	/// The IPC operations that act on one device. A device only talks to the server when it polls,
	/// so a command waits in the device's queue and its result comes back through CommandResult.
	/// </summary>
	public partial class ZkWinService
	{
		private const int CommandTimeout = 60000;

		public Task<BaseResult> ClearLogs(int deviceID)
		{
			return Task.Run(() => new BaseResult() { Result = RunCommand(deviceID, new CommandClear(CommandClear.DataTypeEnum.LOG)) });
		}

		/// <summary>
		/// The logs the device has pushed to the service's database, from the start of fromDate to
		/// the end of toDate; a null bound is open.
		/// </summary>
		public Task<TrafficResult> GetDeviceLogs(int deviceID, DateTime? fromDate, DateTime? toDate)
		{
			return Task.Run(() =>
			{
				if (!this.prvDevices.Values.Any(n => n.DeviceID == deviceID))
					return new TrafficResult() { Result = OperationResult.NotConnected };
				try
				{
					using (var conn = new SqlConnection(ApplicationSettings.Instance.ConnectionString))
					using (var command = new SqlCommand("SELECT [UserID],[DateTime],[AttendanceType],[AuthenticationType] FROM [dbo].[AttendanceLog] WHERE [DeviceID]=@DeviceID AND (@FromDate IS NULL OR [DateTime]>=@FromDate) AND (@ToDate IS NULL OR [DateTime]<@ToDate) ORDER BY [DateTime]", conn))
					{
						command.Parameters.Add("@DeviceID", SqlDbType.Int).Value = deviceID;
						command.Parameters.Add("@FromDate", SqlDbType.DateTime).Value = (object)fromDate?.Date ?? DBNull.Value;
						command.Parameters.Add("@ToDate", SqlDbType.DateTime).Value = (object)toDate?.Date.AddDays(1) ?? DBNull.Value;
						conn.Open();
						var logs = new List<AttendanceLog>();
						using (var reader = command.ExecuteReader())
						{
							while (reader.Read())
							{
								logs.Add(new AttendanceLog() { DeviceID = deviceID, UserID = reader.GetInt64(0), DateTime = reader.GetDateTime(1), InOutMode = (InOutMode)reader.GetInt32(2), VerifyMode = (VerifyMode)reader.GetInt32(3) });
							}
						}
						return new TrafficResult() { Result = OperationResult.Success, AttendanceLogs = logs };
					}
				}
				catch (Exception ex)
				{
					Program.Logger.AddLog("Reading device logs failed:", ex, Solmevel.LoggingLevel.Normal);
					return new TrafficResult() { Result = OperationResult.Error };
				}
			});
		}

		/// <summary>
		/// Reloads the settings and takes in the devices added or removed since; known devices keep
		/// their state and queued commands.
		/// </summary>
		public Task<BaseResult> UpdateDevices()
		{
			ApplicationSettings.Instance.LoadData();
			var devices = ApplicationSettings.Instance.Devices?.ToList() ?? new List<UI.Model.DeviceData>();
			var profiles = devices.ToDictionary(n => n.SerialNumber, n => this.prvDevices != null && this.prvDevices.ContainsKey(n.SerialNumber) ? this.prvDevices[n.SerialNumber] : new DeviceProfile(n.DeviceID.Value, 7000));
			var commands = devices.ToDictionary(n => n.SerialNumber, n => this.prvCommands != null && this.prvCommands.ContainsKey(n.SerialNumber) ? this.prvCommands[n.SerialNumber] : new ConcurrentQueue<DeviceCommand>());
			this.prvDevices = profiles;
			this.prvCommands = commands;
			return Task.FromResult(new BaseResult() { Result = OperationResult.Success });
		}

		/// <summary>
		/// What a device sends here (options, INFO, logs, command results) holds no clock, so its
		/// time can't be read; SetDeviceDateTime sets it with the DateTime option. The window shows this answer as a failed call.
		/// </summary>
		public Task<DeviceDateTimeResult> GetDeviceDateTime(int deviceID)
		{
			return Task.FromResult(new DeviceDateTimeResult() { Result = OperationResult.Error });
		}

		public Task<BaseResult> SetDeviceDateTime(int deviceID, DateTime dateTime)
		{
			var packed = ((dateTime.Year - 2000) * 12 * 31 + (dateTime.Month - 1) * 31 + dateTime.Day - 1) * 86400L + dateTime.Hour * 3600 + dateTime.Minute * 60 + dateTime.Second;
			return Task.Run(() => new BaseResult() { Result = RunCommand(deviceID, new CommandSetOption("DateTime", packed.ToString())) });
		}

		/// <summary>
		/// Queues the command for the device's next poll and waits for its result.
		/// </summary>
		private OperationResult RunCommand(int deviceID, DeviceCommand command)
		{
			var serial = this.prvDevices.FirstOrDefault(n => n.Value.DeviceID == deviceID).Key;
			if (serial == null || this.prvDevices[serial].ConnectionState != Common.Ipc.ConnectionState.Connected)
				return OperationResult.NotConnected;
			var profile = this.prvDevices[serial];
			lock (profile)
			{
				profile.Command = command;
				profile.WaitForResult = null;
				profile.Event.Reset();
				this.prvCommands[serial].Enqueue(command);
				if (!profile.Event.WaitOne(CommandTimeout))
				{
					profile.Command = null;
					return OperationResult.TimeOut;
				}
				profile.Command = null;
				return profile.WaitForResult == true ? OperationResult.Success : OperationResult.Error;
			}
		}

		private void ZKTService_CommandResult(object sender, CommandResultEventArgs e)
		{
			Program.Logger.AddLog($"Command {e.UniqueID} result from serial {e.SerialNumber}: {e.ReturnValue}", Solmevel.LoggingLevel.Detail);
			if (!this.prvDevices.ContainsKey(e.SerialNumber))
				return;
			var profile = this.prvDevices[e.SerialNumber];
			profile.Reset();
			var command = profile.Command;
			if (command != null && command.prvUniqueID == e.UniqueID)
			{
				profile.WaitForResult = e.ReturnValue == 0;
				profile.Event.Set();
			}
		}
	}
}
