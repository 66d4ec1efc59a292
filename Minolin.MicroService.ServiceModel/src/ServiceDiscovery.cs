/*
 * Finds peer services on the local network by UDP broadcast and keeps their current addresses. The
 * constructor builds this service's own ServiceInfo from the entry assembly's GUID and the
 * settings, and seeds a table with the declared dependencies. RefreshAsync broadcasts that info
 * and collects replies until a timeout. Listen, on a background thread started by StartListening,
 * answers broadcasts from others. Every packet carries its own AES key and IV in a 64-byte header
 * ahead of the encrypted ServiceInfo bytes. Both directions feed UpdateServiceInfo, which raises
 * ServiceDiscovered when a dependency's URL changes.
 */
using Microsoft.Extensions.Configuration;
using Minolin.Core;
using Minolin.Core.Encryption;
using Minolin.MicroService.LoggerClient;
using Minolin.MicroService.ServiceModel.Classes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

namespace Minolin.MicroService.ServiceModel
{
	public class ServiceDiscovery : IServiceDiscovery
	{
		/// <summary>
		/// Process-wide flag set by the first construction; nothing here clears it, so any later
		/// construction in the same process throws.
		/// </summary>
		private static int InstanceRunning;
		/// <summary>
		/// Completion source of the refresh now running, or null when none is; RefreshAsync uses it
		/// to let only one refresh run at a time.
		/// </summary>
		private TaskCompletionSource? prvTaskCompletionSource = null;
		/// <summary>
		/// 1 while the listener loop should keep running, 0 to stop it; StartListening swaps it
		/// from 0 to 1 so only one thread starts.
		/// </summary>
		private int prvListen=0;
		/// <summary>
		/// Keys are the declared dependency IDs; the value stays null until a reply or broadcast
		/// from that service arrives. Peers whose IDs are not keys are ignored.
		/// </summary>
		private readonly Dictionary<Guid, ServiceInfo?> prvDiscoveredServices;
		private readonly ServiceInfo prvCurrentServiceInfo;
		private readonly LoggerBase prvLogger;
		private readonly IWebApiSettings prvSettings;

		public event EventHandler<ServiceDiscoverEventArgs>? ServiceDiscovered;

		public ServiceDiscovery(LoggerBase logger, IWebApiSettings settings)
		{
			if (Interlocked.CompareExchange(ref InstanceRunning, 1, 0) != 0)
				throw new InvalidOperationException("Multiple instance is running.");

			prvLogger=logger??throw new ArgumentNullException(nameof(logger));
			prvSettings = settings ?? throw new ArgumentNullException(nameof(settings));
			prvDiscoveredServices=new Dictionary<Guid, ServiceInfo?>();
			var guid=Assembly.GetEntryAssembly()?.GetCustomAttribute<GuidAttribute>()?.Value;
			if(guid==null)
			{
				prvLogger.AddLog("There is no GUID defined in the current application",LoggingLevel.Error);
				throw new InvalidOperationException("There is no GUID defined in the current application");
			}
			var dependencies=Assembly.GetEntryAssembly()?.GetCustomAttributes<ServiceDependencyAttribute>();
			if(dependencies!=null)
			{
				foreach(var item in dependencies)
				{
					// A dependency ID declared twice makes Add throw, which fails construction.
					prvDiscoveredServices.Add(item.ServiceID, null);
				}
			}
			var serviceGuid=Guid.Parse(guid);
			if(settings.IPAddress == null)
			{
				prvLogger.AddLog("There is no valid ip address specified for discovery", LoggingLevel.Error);
				throw new InvalidOperationException("There is no valid ip address specified for discovery");
			}
			// Picks the descriptor whose culture matches the current UI language, else the first
			// one; an empty Descriptors list makes this index throw.
			var descriptor = settings.Descriptors.FirstOrDefault(n=>n.Culture== CultureInfo.CurrentCulture.TwoLetterISOLanguageName) ?? settings.Descriptors[0];
			string url;
			if(prvSettings.UseHttpSys)
			{
				if(string.IsNullOrWhiteSpace(prvSettings.Url))
				{
					prvLogger.AddLog("No valid url specified for using Http.Sys", LoggingLevel.Error);
					throw new InvalidOperationException("No valid url specified for using Http.Sys");
				}
				// With HTTPS on, the configured URL must begin with "https" regardless of case.
				if(prvSettings.UseHttps && prvSettings.Url.IndexOf("https",StringComparison.OrdinalIgnoreCase) != 0)
				{
					prvLogger.AddLog("You must specify 'https' url", LoggingLevel.Error);
					throw new InvalidOperationException("You must specify 'https' url");
				}
				url=prvSettings.Url;
			}
			else
			{
				url=$"http{(prvSettings.UseHttps ? "s": "")}://{prvSettings.IPAddress}{(prvSettings.ApiPort==80 ? "" : (":" + prvSettings.ApiPort.ToString()))}";
				if(!string.IsNullOrWhiteSpace(prvSettings.Url))
				{
					if(prvSettings.Url[0]=='/')
						url+=prvSettings.Url;
					else
						url+="/" + prvSettings.Url;
				}
			}
			prvCurrentServiceInfo=new ServiceInfo(serviceGuid, url, descriptor.CodePage,descriptor.Description);
		}
		public ServiceInfo CurrentServiceInfo { get => prvCurrentServiceInfo; }
		public ServiceInfo?[] DiscoveredServices 
		{ 
			get
			{
				lock (prvDiscoveredServices)
					return prvDiscoveredServices.Values.Where(n=>n!=null).ToArray();
			}
		}
		/// <summary>
		/// Returns null for a service that is unknown or not yet found, and starts a two-second
		/// refresh in the background without waiting, so a later call may find it.
		/// </summary>
		public ServiceInfo? this[Guid serviceID]
		{
			get 
			{
				ServiceInfo? info=null;
				lock (prvDiscoveredServices)
					prvDiscoveredServices.TryGetValue(serviceID,out info);
				if(info==null)
					_ = RefreshAsync(2000);
				return info;
			}
		}
		
		/// <summary>
		/// Broadcasts this service's info and records replies from dependencies until the timeout
		/// in milliseconds passes.
		/// </summary>
		public async Task RefreshAsync(int timeout=2000)
		{
			var tcs = new TaskCompletionSource();
			TaskCompletionSource? t;
			// Publishes this call's completion source if none is set; otherwise waits for the
			// running refresh to finish and tries again.
			while((t = Interlocked.CompareExchange(ref prvTaskCompletionSource, tcs, null)) != null)
				await t.Task;
			try
			{
			using UdpClient udpClient = new UdpClient();
			udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.IpTimeToLive, true);
			udpClient.EnableBroadcast = true;
			try
			{
				// Bound to SendPort, which is the port Listen sends its unicast replies to, so
				// replies from peers come back to this socket.
				udpClient.Client.Bind(new IPEndPoint(prvSettings.IPAddress, (int)prvSettings.SendPort));
			}
			catch(Exception ex)
			{
				prvLogger.AddLog($"In Refresh - failed to bind socket IP:{prvSettings.IPAddress} Port:{prvSettings.SendPort}",ex,LoggingLevel.Error);
				throw;
			}
			byte[] data = Encrypt();
			prvLogger.AddLog($"In Refresh - Send Broadcast From GUID:{prvCurrentServiceInfo.ServiceID} IP:{prvSettings.IPAddress} Port:{prvSettings.ReceivePort}", LoggingLevel.Verbose);
			try
			{
				await udpClient.SendAsync(data, data.Length, new IPEndPoint(IPAddress.Broadcast, (int)prvSettings.ReceivePort));
			}
			catch(Exception ex)
			{
				prvLogger.AddLog("In Refresh - failed to send broadcast",ex,LoggingLevel.Error);
			}

			// One deadline covers the whole receive loop; every receive races against it.
			Task delay = Task.Delay(timeout);
			while (true)
			{
				var m=udpClient.ReceiveAsync();
				Task res;
				try
				{
					res = await Task.WhenAny(m, delay);
					if (res == m)
						await m;
				}
				catch (Exception ex)
				{
					prvLogger.AddLog("In Refresh - failed to receive",ex,LoggingLevel.Error);
					// After a receive error, stop if the deadline has passed, else pause 100 ms
					// and receive again.
					if (delay.IsCompleted)
						break;
					await Task.Delay(100);
					continue;
				}
				if (res == delay)
					break;
				if(TryDecrypt(m.Result.Buffer, out var svr))
				{
					prvLogger.AddLog($"In Refresh - Receive Reply \r\nFrom GUID:{svr?.ServiceID} IP:{m.Result.RemoteEndPoint.Address} Port:{m.Result.RemoteEndPoint.Port}", LoggingLevel.Verbose);
					UpdateServiceInfo(svr);
				}
				else
				{
					prvLogger.AddLog($"Invalid packet received from IP:{m.Result.RemoteEndPoint.Address} Port:{m.Result.RemoteEndPoint.Port}",LoggingLevel.Error);
				}
				svr= null;
				res= null;
			}
			udpClient.Close();
			}
			finally
			{
				// Clearing the slot before completing the source lets a waiting caller's next
				// compare-exchange succeed.
				Interlocked.Exchange(ref prvTaskCompletionSource, null);
				tcs.SetResult();
			}
		}

		private void UpdateServiceInfo(ServiceInfo? m)
		{
			// Updates only from other services whose IDs were declared as dependencies.
			if(m != null && m.ServiceID != prvCurrentServiceInfo.ServiceID)
			{
				lock (prvDiscoveredServices)
				{
					if (prvDiscoveredServices.ContainsKey(m.ServiceID))
					{
						// True on first discovery too, since a null entry compares as a null URL.
						var isUrlChanged = prvDiscoveredServices[m.ServiceID]?.Url != m.Url;
						prvDiscoveredServices[m.ServiceID] = m;
						if (isUrlChanged)
							_=Task.Run(() => { ServiceDiscovered?.Invoke(this, new Classes.ServiceDiscoverEventArgs(m.ServiceID)); });
					}
				}
			}
		}
		public void StartListening()
		{
			if(Interlocked.CompareExchange(ref prvListen, 1, 0) == 0)
			{
				var th=new Thread(Listen);
				th.IsBackground = true;
				th.Start();
			}
		}
		/// <summary>
		/// The loop checks the flag only between receives, so the thread ends after the next packet
		/// or receive error arrives.
		/// </summary>
		public void StopListening()
		{
			Interlocked.Exchange(ref prvListen, 0);
		}
		private void Listen()
		{
			using UdpClient udpClient = new UdpClient();
			udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.IpTimeToLive, true);
			udpClient.EnableBroadcast = true;
			try
			{
				// Bound to ReceivePort, the port RefreshAsync broadcasts to.
				udpClient.Client.Bind(new IPEndPoint(prvSettings.IPAddress, (int)prvSettings.ReceivePort));
			}
			catch (Exception ex)
			{
				prvLogger.AddLog($"In Listen - failed to bind socket IP:{prvSettings.IPAddress} Port:{prvSettings.ReceivePort}",ex,LoggingLevel.Error);
				throw;
			}
			while(prvListen==1)
			{
				IPEndPoint endPoint = new IPEndPoint(IPAddress.Any, 0);
				byte[] data;
				try
				{
					 data= udpClient.Receive(ref endPoint);
				}
				catch (Exception ex)
				{
					prvLogger.AddLog("In Listen - failed to receive", ex,LoggingLevel.Warning);
					continue;
				}
				if (data!=null && TryDecrypt(data, out var svi))
				{
					prvLogger.AddLog($"In Listen - Receive Broadcast \r\nFrom GUID:{svi?.ServiceID} IP:{endPoint.Address} Port:{endPoint.Port}", LoggingLevel.Verbose);
					if (svi != null && svi.ServiceID != prvCurrentServiceInfo.ServiceID)
					{
						UpdateServiceInfo(svi);
						byte[] bcast = Encrypt();
						// Replies to the sender's address on SendPort, where the sender's refresh
						// socket is bound.
						endPoint.Port = (int)prvSettings.SendPort;
						prvLogger.AddLog($"In Listen - Send Unicast \r\nTo GUID:{svi?.ServiceID} IP:{endPoint.Address} Port:{endPoint.Port}  \t\nFrom GUID:{prvCurrentServiceInfo.ServiceID}", LoggingLevel.Verbose);
						try
						{
							udpClient.Send(bcast, bcast.Length, endPoint);

						}
						catch (Exception ex)
						{
							prvLogger.AddLog("In Listen - failed to send", ex,LoggingLevel.Warning);
							continue;
						}
					}
				}
				else
				{
					prvLogger.AddLog($"In Listen - Invalid packet received from IP:{endPoint.Address} Port:{endPoint.Port}", LoggingLevel.Error);
				}
			}
		}

		/// <summary>
		/// Splits the 64-byte header back into key and IV and decrypts the rest; packets shorter
		/// than the header, or failing decryption or parsing, return false.
		/// </summary>
		private bool TryDecrypt(byte[] data, out ServiceInfo? serviceInfo)
		{
			if (data.Length < 64)
			{
				serviceInfo = null;
				return false;
			}
			var key= new byte[32];
			var iv = new byte[16];
			// Header is 16 groups of 4 bytes: two key bytes, one IV byte, one filler; group 3, for
			// example, holds key[6], key[7], iv[3] at bytes 12 to 14.
			for(int i=0,j=0;i<64;i+=4,j++)
			{
				key[j * 2] = data[i];
				key[j * 2 + 1] = data[i + 1];
				iv[j] = data[i + 2];
			}
			var buffer = new byte[data.Length - 64];
			Array.Copy(data, 64, buffer, 0, buffer.Length);
			try
			{
				serviceInfo = ServiceInfo.Deserialize(AES.Decrypt(buffer, key, iv));
			}
			catch (Exception ex)
			{
				prvLogger.AddLog("Decryption failed.", ex,LoggingLevel.Error);
				serviceInfo = null;
				return false;
			}
			return true;
		}
		/// <summary>
		/// Builds a packet in the layout TryDecrypt reads: the header with a fresh AES key and IV,
		/// then the encrypted serialized ServiceInfo.
		/// </summary>
		private byte[] Encrypt()
		{
			var ret = prvCurrentServiceInfo.Serialize();
			var retBytes=AES.Encrypt(ret,out var key, out var iv);
			var btOut=new byte[64+retBytes.Length];
			// Filler bytes are random, from a generator seeded with the low 16 bits of the clock
			// ticks; TryDecrypt skips them.
			var rnd=new Random((int)DateTime.Now.Ticks & 0xffff);
			for(int i = 0, j = 0; i < 64; i+=4, j++)
			{
				btOut[i] = key[j * 2];
				btOut[i + 1] = key[j * 2 + 1];
				btOut[i + 2] = iv[j];
				btOut[i + 3] = (byte)rnd.Next(0, 255);
			}
			Array.Copy(retBytes, 0, btOut, 64, retBytes.Length);
			return btOut;
		}
	}
}
