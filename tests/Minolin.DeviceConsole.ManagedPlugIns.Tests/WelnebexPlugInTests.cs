/*
 * Drives the plug-in, loaded from its built assembly, through a loopback WebSocket client that
 * plays the terminal. Send and Receive frame every packet the same way: the JSON text is encrypted
 * under a fresh random 16-byte key, that key is appended to the ciphertext, and the whole is
 * base64 text. Connect builds and connects the plug-in, opens the socket and introduces the
 * terminal by its serial. It then waits until the plug-in both reports Established and holds the
 * terminal, so each test can exchange packets at once. Port is picked once per process and shared
 * by every connecting test.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Minolin.DeviceConsole.Service.PlugIn;
using Newtonsoft.Json.Linq;
using Solmevel.PlugInManagement;
using Xunit;

namespace Minolin.DeviceConsole.ManagedPlugIns.Tests
{
    /// <summary>
    /// The plug-in's listener takes a loopback port; a ClientWebSocket plays the terminal with the
    /// SDK's packets (JSON, 3DES ECB/PKCS7 with its 16-byte key appended, base64 text).
    /// </summary>
    public class WelnebexPlugInTests
    {
        // The listener is one per process, started on the first instance's port.
        static readonly ushort Port = FreePort();

        /// <summary>
        /// Binding to port 0 lets the system choose an unused loopback port; reading it back and
        /// stopping the listener leaves that number free for the plug-in's own listener to bind.
        /// </summary>
        static ushort FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return (ushort)port;
        }

        /// <summary>
        /// The one cipher setup used in both directions: with a 16-byte key this is two-key 3DES,
        /// and ECB mode takes no IV, so the key alone is enough to decrypt.
        /// </summary>
        static TripleDES Crypto(byte[] key)
        {
            var des = TripleDES.Create();
            des.Key = key;
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.PKCS7;
            return des;
        }

        static async Task Send(ClientWebSocket ws, JObject packet)
        {
            // A new random key for every packet; it travels inside the packet, so neither side has
            // to agree on a key beforehand.
            var key = new byte[16];
            new Random().NextBytes(key);
            var json = Encoding.UTF8.GetBytes(packet.ToString());
            var cipher = Crypto(key).CreateEncryptor().TransformFinalBlock(json, 0, json.Length);
            // The key goes after the ciphertext, which is where Receive looks for it. For example,
            // 20 bytes of JSON pad to 24 cipher bytes, giving 40 bytes before base64.
            var text = Convert.ToBase64String(cipher.Concat(key).ToArray());
            await ws.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(text)), WebSocketMessageType.Text, true, CancellationToken.None);
        }

        static async Task<JObject> Receive(ClientWebSocket ws)
        {
            var buffer = new byte[8192];
            var message = new MemoryStream();
            WebSocketReceiveResult result;
            do
            {
                // One packet may arrive in several frames, so fragments are appended until
                // EndOfMessage before anything is decoded.
                result = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).WithTimeout();
                message.Write(buffer, 0, result.Count);
            } while (!result.EndOfMessage);
            var bytes = Convert.FromBase64String(Encoding.UTF8.GetString(message.ToArray()));
            // The last 16 bytes are the key that Send appends; the decryptor then runs over only
            // the bytes before them.
            var key = bytes.Skip(bytes.Length - 16).ToArray();
            var plain = Crypto(key).CreateDecryptor().TransformFinalBlock(bytes, 0, bytes.Length - 16);
            return JObject.Parse(Encoding.UTF8.GetString(plain));
        }

        /// <summary>
        /// The plug-in made by its factory key and connected; the terminal then reaches its listener.
        /// </summary>
        static async Task<(IDevicePlugIn, ClientWebSocket)> Connect(string serial)
        {
            var factory = PlugInFolder.Load("PlugIns", "Minolin.DeviceConsole.PlugIn.Welnebex.dll", n => new DevicePlugInFactory(n));
            var device = factory.CreatePlugInInstance("Welnebex");
            device.SetParameterVaue("Serial", serial);
            device.SetParameterVaue("Port", Port.ToString());
            // RunContinuationsAsynchronously stops the awaiting test code from running inline on
            // the plug-in thread that raises the event.
            var established = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Only Established completes the wait and other states are ignored; TrySetResult
            // tolerates the event firing again.
            device.ConnectionStateChanged += (s, e) => { if (e.ConnectionState == Solmevel.PlugInManagement.ConnectionState.Established) established.TrySetResult(true); };
            device.Connect();

            var ws = new ClientWebSocket();
            await ws.ConnectAsync(new Uri($"ws://127.0.0.1:{Port}/"), CancellationToken.None);
            // The first packet carries only the serial, the same one given as the plug-in's Serial
            // parameter.
            await Send(ws, new JObject { ["Serial"] = serial });
            await established.Task.WithTimeout();
            // The listener raises Established just before it hands the terminal to the plug-in.
            var terminal = device.GetType().GetField("prvDevice");
            // Polls the plug-in's private prvDevice field for up to 10 seconds, so a test begins
            // only once the plug-in holds its terminal.
            Assert.True(SpinWait.SpinUntil(() => terminal.GetValue(device) != null, 10000));
            return (device, ws);
        }

        /// <summary>The service registers a plug-in type through these (MinolinDeviceConsoleService.PrepareService).</summary>
        [Fact]
        public void CategoriesAndParametersAreDescribedFromItsResources()
        {
            var factory = PlugInFolder.Load("PlugIns", "Minolin.DeviceConsole.PlugIn.Welnebex.dll", n => new DevicePlugInFactory(n));
            var device = factory.CreatePlugInInstance("Welnebex");

            // Categories are sorted by ID and compared by description, so exactly these three must
            // exist, in this ID order.
            Assert.Equal(new[] { "Password", "Card", "Talrilia compatible" }, device.GetCategoty().OrderBy(n => n.ID).Select(n => n.Description));
            // Contains rather than Equal, because the plug-in may describe other parameters too.
            Assert.Contains(device.GetParameterNames(), n => n.Key == "timeout" && n.Description == "Timeout (seconds)");
        }

        [Fact]
        public void SettingTheClockBeforeTheTerminalComesIsRefusedAsDisconnected()
        {
            var factory = PlugInFolder.Load("PlugIns", "Minolin.DeviceConsole.PlugIn.Welnebex.dll", n => new DevicePlugInFactory(n));
            var device = factory.CreatePlugInInstance("Welnebex");
            // Connect is never called, so there is no terminal, and the setting is refused with
            // DeviceDisconnected rather than sent.
            Assert.Equal(Result.DeviceDisconnected, device.SetGeneralSetting(new GeneralSettings { Time = new TimeSpan(8, 0, 0) }));
        }

        [Fact]
        public async Task TerminalTrafficIsRaisedAndAcknowledged()
        {
            // Each connecting test uses its own serial on the shared port.
            var (device, ws) = await Connect("WN-11");
            var received = new TaskCompletionSource<TrafficData>(TaskCreationOptions.RunContinuationsAsynchronously);
            device.TrafficReceived += (s, e) => received.TrySetResult(e.TrafficData);

            // Command 8 carries a punch. Its UserID becomes EmployeeCode and its Date string
            // becomes TrafficDate.
            await Send(ws, new JObject { ["Command"] = 8, ["Data"] = new JObject { ["UserID"] = 42, ["Mode"] = 3, ["Event"] = 2, ["Date"] = "2026-03-04T08:30:00" } });
            var traffic = await received.Task.WithTimeout();
            // The plug-in answers the punch; the test reads that answer only after the event has
            // been raised.
            var answer = await Receive(ws);

            Assert.Equal(42L, traffic.EmployeeCode);
            Assert.Equal(new DateTime(2026, 3, 4, 8, 30, 0), traffic.TrafficDate);
            Assert.True(traffic.IsRealTime);
            Assert.True((bool)answer["Data"]["Mark"]);
            ws.Dispose();
        }

        [Fact]
        public async Task GeneralSettingsAskTheTerminalForItsClock()
        {
            var (device, ws) = await Connect("WN-12");
            // GetGeneralSettings blocks until the terminal replies, so it runs on a pool thread
            // while this thread plays the terminal.
            var call = Task.Run(() => { var r = device.GetGeneralSettings(out var s); return (r, s); });

            var request = await Receive(ws);
            Assert.Equal(2 | 4, (int)request["Command"]);
            // The reply uses the same command value as the request, and its Data is the clock as a
            // date string, which becomes setting.Date.
            await Send(ws, new JObject { ["Command"] = 2 | 4, ["Data"] = "2026-03-04T05:06:07" });
            var (result, setting) = await call.WithTimeout();

            Assert.Equal(Result.Successful, result);
            Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), setting.Date);
            ws.Dispose();
        }
    }
}
