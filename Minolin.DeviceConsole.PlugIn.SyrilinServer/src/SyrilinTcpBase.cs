/*
 * Connects to a device over TCP and keeps its connection state current. Connect does its work on a
 * thread-pool thread and marks the device connected only if the SDK sees the address. It also
 * registers the instance in Instances by address, and CheckAndReconnect repeats that check.
 * CheckParameter flags the address and port as in use when another row already has the address.
 */
namespace Minolin.DeviceConsole.PlugIn.SyrilinServer
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using Solmevel;
	using Solmevel.PlugInManagement;
	using ConnectionState = Solmevel.PlugInManagement.ConnectionState;

	public abstract class SyrilinTcpBase : SyrilinBase
	{
		public override void Connect()
		{
			System.Threading.ThreadPool.QueueUserWorkItem(n =>
			{
				try
				{
				PortDevice = (ushort)GetValue("Port");
				// The protocol is chosen before base.Connect runs.
				VelteVia.CCommands.Protocol = VelteVia.CUDP.ProtocolType.TCP;

				base.Connect();
				// Falls back to 2000 when no BlockingTimeout value is stored.
				BlockingTimeout = (int?)GetValue(nameof(BlockingTimeout)) ?? 2000;
				IPDevice = GetValue("IPAddress").ToString().Trim();
				if (SyrilinSDK.IsConnected(IPDevice))
				{
					OnConnectionState(ConnectionState.Connected);
					Instances.TryAdd(IPDevice, this);
					if (RealTimeTraffic)
					{
						GetNewTraffics();
					}
				}
				else
				{
					OnConnectionState(ConnectionState.Disconnected);
				}
				}
				catch (Exception e)
				{
					SendMessage($"Connect Exception Message: {e.Message} InnerException:{e.InnerException?.Message}", MessageType.Error);
					OnConnectionState(ConnectionState.Disconnected);
				}
				// Runs after success, failure and exceptions alike.
				StartTimer();
			});
		}
		public override Service.PlugIn.Result CheckAndReconnect()
		{
			var isConnected = SyrilinSDK.IsConnected(IPDevice);
			SendMessage($"Syrilin IsConnected by IP {IPDevice} ={isConnected}", MessageType.Information);
			if (isConnected)
			{
				OnConnectionState(ConnectionState.Connected);
				if (!Instances.ContainsKey(IPDevice))
					Instances.TryAdd(IPDevice, this);
				base.CheckAndReconnect();
			}
			else
			{
				OnConnectionState(ConnectionState.Disconnected);
			}
			// Success is returned whether or not the device answered.
			return Service.PlugIn.Result.Success;
		}

		public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResult)
		{
			checkResult = new List<ParameterCheckResult>();
			SendMessage($"Syrilin {GetValue("IPAddress").GetType()} {typeof(IPv4)}", MessageType.Information);
			IPv4 ip = GetValue("IPAddress").CastDir<IPv4>();
			ushort devicePort = (ushort)GetValue("Port");
			// Only the address is compared, yet both the address and the port are flagged. The
			// lambda sets IPDevice and PortDevice to each row it visits, and the lines after the
			// check restore them.
			if (parameterValues.Rows.Cast<DataRow>().Any(n =>
			{
				IPv4 result = IPv4.Parse((string)n["IPAddress"]);
				ushort port = ushort.Parse((string)n["Port"]);
				PortDevice = port;
				IPDevice = (string)n["IPAddress"];
				return result == ip;
			}))
			{
				checkResult.Add(new ParameterCheckResult(CheckResult.InUse, "IPAddress"));
				checkResult.Add(new ParameterCheckResult(CheckResult.InUse, "Port"));
			}
			IPDevice = ip.ToString();
			PortDevice = devicePort;
		}
	}
}
