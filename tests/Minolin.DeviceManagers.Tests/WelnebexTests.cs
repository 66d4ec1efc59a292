/*
 * Tests the Welnebex server's DeviceProfile and ZkWinService with a terminal played by the test
 * over a WebSocket pair. The constructor joins two loopback TCP sockets. It wraps the client end
 * as the terminal and the server end in an HttpListenerWebSocketContext built through reflection,
 * so DeviceProfile gets the socket as it would from an HTTP upgrade. Register adds the settings
 * device and completes the reg exchange; each test then trades JSON through Send and Read. Dispose
 * takes the device back out of the shared ApplicationSettings.Instance.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Minolin.Welnebex.DeviceManager.Server.Service;
using Minolin.ZK.DeviceManager.Server.Common;
using Minolin.ZK.DeviceManager.Server.Common.Ipc;
using Newtonsoft.Json.Linq;
using Solmevel;
using Xunit;
using DeviceData = Minolin.ZK.DeviceManager.Server.UI.Model.DeviceData;

namespace Minolin.DeviceManagers.Tests
{
    /// <summary>
    /// 025: a Welnebex terminal on its WebSocket, joined to DeviceProfile as ZkWinService.ClientConnect
    /// joins it. Mono's HttpListener accepts no WebSocket (not implemented), so the server end is made
    /// over a loopback TCP connection with Mono's own WebSocket.
    /// </summary>
    public class WelnebexTests : IDisposable
    {
        /// <summary>
        /// The test's end of the pair: it sends what a terminal would send and reads the server's
        /// replies.
        /// </summary>
        private readonly WebSocket prvTerminal;
        private readonly HttpListenerWebSocketContext prvContext;
        private readonly DeviceData prvSettingsDevice;

        public WelnebexTests()
        {
            // Port 0 lets the system pick a free port. The listener is stopped once the one
            // connection has been accepted.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new TcpClient();
            client.Connect((IPEndPoint)listener.LocalEndpoint);
            var server = listener.AcceptTcpClient();
            listener.Stop();
            prvTerminal = WebSocket.CreateClientWebSocket(client.GetStream(), null, 4096, 4096, TimeSpan.Zero, false, new ArraySegment<byte>(new byte[8192]));
            // ManagedWebSocket's factory is non-public, so it is invoked by reflection. The true
            // argument makes this the server end, and null means no subprotocol.
            var serverSocket = (WebSocket)typeof(WebSocket).Assembly.GetType("System.Net.WebSockets.ManagedWebSocket")
                .GetMethod("CreateFromConnectedStream", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { server.GetStream(), true, null, TimeSpan.Zero });
            // The first non-public instance constructor is called with its arguments in its own
            // order. The last argument is the server socket, and "13" is the WebSocket protocol
            // version.
            prvContext = (HttpListenerWebSocketContext)typeof(HttpListenerWebSocketContext).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance)[0]
                .Invoke(new object[] { new Uri("ws://127.0.0.1/"), new NameValueCollection(), new CookieCollection(), null, false, true, false, null, new string[0], "13", "", serverSocket });

            // The terminal's serial number in the settings, as the settings file gives a device back
            // (DeviceData's constructor reaches WPF, which does not load under Mono).
            prvSettingsDevice = (DeviceData)FormatterServices.GetUninitializedObject(typeof(DeviceData));
            // The values go straight into DataEntity's private store. The serial number W1 is the
            // one every reg message below sends.
            typeof(DataEntity).GetField("prvValues", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(prvSettingsDevice, new EntityValueDictionary { { "SerialNumber", "W1" }, { "Name", "Gate" } });
        }

        public void Dispose()
        {
            // Register adds the device to the singleton's list, so it is removed here to keep
            // later tests from finding it.
            ApplicationSettings.Instance.Devices.Remove(prvSettingsDevice);
            prvTerminal.Dispose();
        }

        private Task Send(string json)
        {
            // Each call sends one complete text message (endOfMessage is true).
            return prvTerminal.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(json)), WebSocketMessageType.Text, true, CancellationToken.None);
        }

        private async Task<JObject> Read()
        {
            var buffer = new byte[8192];
            var text = "";
            WebSocketReceiveResult result;
            do
            {
                // A reply may arrive in several frames, so frames are read until EndOfMessage and
                // their text is joined.
                result = await prvTerminal.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                text += Encoding.UTF8.GetString(buffer, 0, result.Count);
            } while (!result.EndOfMessage);
            return JObject.Parse(text);
        }

        private async Task Register(ConcurrentDictionary<string, DeviceProfile> devices, DeviceProfile device)
        {
            // The serial number must already be in the settings when reg arrives, since the reply
            // read below must carry result true.
            ApplicationSettings.Instance.Devices.Add(prvSettingsDevice);
            // The profile goes in under "0". After registration it is keyed by its serial number,
            // as the Keys check in PushedLogsAreAcknowledged shows.
            devices.TryAdd("0", device);
            await Send("{\"cmd\":\"reg\",\"sn\":\"W1\"}");
            // Receive handles one incoming message and has to finish before Read, so that the
            // reply has been sent.
            await device.Receive();
            Assert.True((await Read()).Value<bool>("result"));
        }

        [Fact]
        public async Task PushedLogsAreAcknowledged()
        {
            ApplicationSettings.Instance.LoadData();
            var devices = new ConcurrentDictionary<string, DeviceProfile>();
            var device = new DeviceProfile(prvContext, devices, 25000, 0);

            await Register(devices, device);
            await Send("{\"cmd\":\"sendlog\",\"sn\":\"W1\",\"count\":2,\"logindex\":7,\"record\":[{\"enrollid\":1001,\"time\":\"2024-03-07 08:14:37\",\"mode\":0,\"inout\":0,\"event\":0},{\"enrollid\":1002,\"time\":\"2024-03-07 17:02:05\",\"mode\":0,\"inout\":1,\"event\":0}]}");
            var received = await device.Receive();

            Assert.Equal(new[] { "W1" }, devices.Keys.ToArray());
            // A sendlog message comes back as type 3, with both of its records.
            Assert.Equal(3, received.Type);
            Assert.Equal(2, received.Value["record"].Count());
            var ack = await Read();
            Assert.Equal("sendlog", ack.Value<string>("ret"));
            Assert.True(ack.Value<bool>("result"));
            Assert.Equal(2, ack.Value<int>("count"));
            // The acknowledgement echoes the count and logindex of the pushed message.
            Assert.Equal(7, ack.Value<int>("logindex"));
        }

        [Fact]
        public async Task ServiceReadsTheLogsOfAConnectedTerminal()
        {
            var service = new ZkWinService();
            // No SQL Server here: the logs read are not stored.
            ApplicationSettings.Instance.HasDatabase = false;
            // The profile must register in the service's own dictionary, because GetDeviceLogs
            // finds devices there by serial number.
            var devices = (ConcurrentDictionary<string, DeviceProfile>)typeof(ZkWinService).GetField("prvDevices", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
            var device = new DeviceProfile(prvContext, devices, 25000, 0);
            await Register(devices, device);

            // This call is not awaited yet: the request is read and answered first. Awaiting here
            // would wait for a reply the test has not sent.
            var logs = service.GetDeviceLogs("W1", new DateTime(2024, 3, 7), null);
            var request = await Read();
            await Send("{\"ret\":\"getalllog\",\"result\":true,\"count\":1,\"from\":0,\"to\":1,\"record\":[{\"enrollid\":1001,\"time\":\"2024-03-07 08:14:37\",\"mode\":0,\"inout\":0,\"event\":0}]}");
            var result = await logs;

            Assert.Equal("getalllog", request.Value<string>("cmd"));
            Assert.Equal(OperationResult.Success, result.Result);
            var log = Assert.Single(result.AttendanceLogs);
            Assert.Equal(1001, log.UserID);
            Assert.Equal(new DateTime(2024, 3, 7, 8, 14, 37), log.DateTime);
            // No device has registered the serial number W2, so the service answers NotConnected
            // without sending anything.
            Assert.Equal(OperationResult.NotConnected, (await service.GetDeviceLogs("W2", null, null)).Result);
        }
    }
}
