/*
 * Connects to a device over UDP on a fixed port and treats a successful database-icon command as
 * the sign that the device is reachable. Connect runs on a thread-pool thread and
 * CheckAndReconnect repeats the probe, both inside lock (this) so that their SDK calls do not
 * overlap. A reachable device is registered in Instances by address. CheckParameter flags an
 * address that another row already uses.
 */
namespace Minolin.DeviceConsole.PlugIn.SyrilinServer
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using Solmevel;
	using Solmevel.PlugInManagement;
	using VelteVia;
	using ConnectionState = Solmevel.PlugInManagement.ConnectionState;

	public abstract class SyrilinUdpBase : SyrilinBase
	{
		/// <summary>
		/// Port 1000 unless a subclass overrides it; Connect copies it into PortDevice.
		/// </summary>
		public virtual ushort PortConnection => 1000;

		const int DisplayMessageTimeout = 2; // Second, as in SyrilinPlusUdp and SyrilinPlusTcp

		public override void Connect()
		{
			System.Threading.ThreadPool.QueueUserWorkItem(n =>
			{
				try
				{
				PortDevice = PortConnection;
				CCommands.Protocol = CUDP.ProtocolType.UDP;
				base.Connect();
				lock (this)
				{
					// A hard cast, so a CheckPeriod stored as another type throws into the catch,
					// unlike the as byte? in CheckAndReconnect.
					var timeToLive = (byte?)GetValue("CheckPeriod") ?? 5;
					var code = SyrilinSDK.ShowDatabaseIcon(timeToLive, IPDevice, PortDevice, true, BlockingTimeout, 3);
					if (code == CUDP.ResultCode.RESPONSE_SUCCESSFUL)
					{
						OnConnectionState(ConnectionState.Connected);
						Instances.TryAdd(IPDevice, this);
					}
					else
					{
						OnConnectionState(ConnectionState.Disconnected);
					}
				}
				}
				catch (Exception e)
				{
					SendMessage($"Connect Exception Message: {e.Message} InnerException:{e.InnerException?.Message}", MessageType.Error);
					OnConnectionState(ConnectionState.Disconnected);
				}
				// Starts whether the probe succeeded, failed or threw.
				StartTimer();
			});
		}

		public override Service.PlugIn.Result CheckAndReconnect()
		{
			CUDP.ResultCode? code = CUDP.ResultCode.RESPONSE_SUCCESSFUL;
			byte timeToLive;
			lock (this)
			{
				// Doubled plus two, then halved for the call: a CheckPeriod of 5 gives 12 and
				// sends 6.
				timeToLive = (byte)((GetValue("CheckPeriod") as byte? ?? 5) * 2 + 2);
				try
				{
					// If SyrilinSDK is null, code becomes null, so the call is treated as a failure
					// but no result is converted.
					code = SyrilinSDK?.ShowDatabaseIcon((byte)(timeToLive / 2), IPDevice, PortDevice, true, BlockingTimeout, DisplayMessageTimeout);
				}
				catch (Exception e)
				{
					SendMessage($"ShowDatabaseIcon Exception Message: {e.Message} InnerException:{e.InnerException?.Message}", MessageType.Error);
					// An exception leaves the connection state unchanged and still reports
					// Success.
					return Service.PlugIn.Result.Success;
				}
			}
			if (code == CUDP.ResultCode.RESPONSE_SUCCESSFUL)
			{
				OnConnectionState(ConnectionState.Connected);
				if (!Instances.ContainsKey(IPDevice))
				{
					Instances.TryAdd(IPDevice, this);
				}
				base.CheckAndReconnect();
			}
			else
			{
				if (code != null)
				{
					// Failure codes are passed to ConvertResult before the state is set to
					// disconnected.
					ConvertResult((CUDP.ResultCode)code, "CheckAndReconnect ");
				}
				OnConnectionState(ConnectionState.Disconnected);
			}
			return Service.PlugIn.Result.Success;
		}

		public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResult)
		{
			checkResult = new List<ParameterCheckResult>();
			SendMessage($"Syrilin {GetValue("IPAddress").GetType()} {typeof(IPv4)}", MessageType.Information);
			IPv4 ip = GetValue("IPAddress").CastDir<IPv4>();
			// Only the address is compared; the lambda sets IPDevice to each row it visits, and
			// the line after the check restores it.
			if (parameterValues.Rows.Cast<DataRow>().Any(n =>
			{
				IPv4 result = IPv4.Parse((string)n["IPAddress"]);
				IPDevice = (string)n["IPAddress"];
				return result == ip;
			}))
				checkResult.Add(new ParameterCheckResult(CheckResult.InUse, "IPAddress"));
			IPDevice = ip.ToString();
		}
	}
}
