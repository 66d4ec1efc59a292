/*
 * Tests the Welnebex SDK's WebSocket server end to end over loopback, with the test acting as the
 * terminal. Each test starts an SDK on a free port and connects either a ClientWebSocket or a raw
 * socket that is past the upgrade. A hello naming the serial leads the SDK to raise a connection
 * event with an IDevice. Packets in both directions go through Encode and Receive, so a test can
 * read the SDK's requests and reply to them. Raw sockets carry hand-built frames to check
 * handshake parsing, control frames, resets, and frames split or joined across reads.
 */
using Minolin.Sdk.Welnebex;
using Newtonsoft.Json.Linq;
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
using Xunit;

namespace Minolin.DeviceConsole.Tests
{
    /// <summary>
    /// The SDK listens on a loopback port; the test's ClientWebSocket plays the terminal, speaking the
    /// SDK's packet format: JSON, 3DES (ECB, PKCS7) with its 16-byte key appended, base64 text.
    /// </summary>
    public class WelnebexSdkTests
    {
        /// <summary>
        /// 2 | 4 gives 6, the command number of a date and time request.
        /// </summary>
        const int GetDateTime = 2 | 4;  // WelnebexCMD.GET | DATETIME
        const int Traffic = 8;          // WelnebexCMD.TRAFFIC

        /// <summary>
        /// Port 0 makes the listener take a free port; it is stopped at once so the SDK can bind
        /// the same number.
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
        /// A 16-byte key selects two-key Triple DES; the same settings serve both encryption and
        /// decryption.
        /// </summary>
        static TripleDES Crypto(byte[] key)
        {
            var des = TripleDES.Create();
            des.Key = key;
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.PKCS7;
            return des;
        }

        /// <summary>
        /// The first packet after connecting is the hello carrying the serial, which becomes the
        /// device's Serial and its key in the SDK's indexer.
        /// </summary>
        static async Task<ClientWebSocket> Terminal(ushort port, string serial)
        {
            var ws = new ClientWebSocket();
            await ws.ConnectAsync(new Uri($"ws://127.0.0.1:{port}/"), CancellationToken.None);
            await Send(ws, new JObject { ["Serial"] = serial });
            return ws;
        }

        /// <summary>A raw socket past the WebSocket upgrade, for frames the client class will not send.</summary>
        static Socket Upgraded(ushort port)
        {
            var tcp = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            tcp.Connect(IPAddress.Loopback, port);
            tcp.Send(Encoding.ASCII.GetBytes("GET / HTTP/1.1\r\nConnection: Upgrade\r\nUpgrade: websocket\r\n" +
                "Sec-WebSocket-Key: dGhlIHNhbXBsZSBub25jZQ==\r\nSec-WebSocket-Version: 13\r\n\r\n"));
            // The single Receive takes up to 1024 bytes of the server's upgrade answer and drops
            // them, so later reads start at the first frame.
            tcp.Receive(new byte[1024]);
            return tcp;
        }

        static byte[] Encode(JObject packet)
        {
            // Each packet gets a fresh random key, which travels in the clear after the cipher
            // text.
            var key = new byte[16];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(key);
            var json = Encoding.UTF8.GetBytes(packet.ToString());
            var cipher = Crypto(key).CreateEncryptor().TransformFinalBlock(json, 0, json.Length);
            return Encoding.UTF8.GetBytes(Convert.ToBase64String(cipher.Concat(key).ToArray()));
        }

        static async Task Send(ClientWebSocket ws, JObject packet)
        {
            await ws.SendAsync(new ArraySegment<byte>(Encode(packet)), WebSocketMessageType.Text, true, CancellationToken.None);
        }

        static async Task<JObject> Receive(ClientWebSocket ws)
        {
            var buffer = new byte[8192];
            var message = new MemoryStream();
            WebSocketReceiveResult result;
            // A message may arrive in several fragments. They are gathered until EndOfMessage
            // before decoding, since base64 and the cipher need the whole message.
            do
            {
                result = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).WithTimeout();
                message.Write(buffer, 0, result.Count);
            } while (!result.EndOfMessage);
            var bytes = Convert.FromBase64String(Encoding.UTF8.GetString(message.ToArray()));
            // The last 16 bytes are the key and the rest is the cipher text, mirroring Encode.
            var key = bytes.Skip(bytes.Length - 16).ToArray();
            var plain = Crypto(key).CreateDecryptor().TransformFinalBlock(bytes, 0, bytes.Length - 16);
            return JObject.Parse(Encoding.UTF8.GetString(plain));
        }

        [Fact]
        public async Task TerminalAnswersDateTimeThroughDevice()
        {
            var port = FreePort();
            var sdk = new SDKWelnebex();
            var connected = new TaskCompletionSource<IDevice>();
            // Completes with the first device the SDK reports for a new serial.
            sdk.ONewDeviceConnection += d => { connected.TrySetResult(d); return false; };
            sdk.Initializer(port);

            using (var ws = await Terminal(port, "WN-1"))
            {
                var device = await connected.Task.WithTimeout();
                Assert.Equal("WN-1", device.Serial);
                // The SDK's indexer finds a connected device by its serial and returns the same
                // object.
                Assert.Same(device, sdk["WN-1"]);

                // The call stays pending until the terminal answers. The test reads the request,
                // checks that it carries command 6, then replies with the same command and the
                // time as text in Data.
                var call = device.GetDateTimeAsync();
                var request = await Receive(ws);
                Assert.Equal(GetDateTime, (int)request["Command"]);
                await Send(ws, new JObject { ["Command"] = GetDateTime, ["Data"] = "2026-03-04T05:06:07" });

                Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), await call.WithTimeout());
            }
        }

        [Fact]
        public async Task LiveTrafficReachesHandlerAndItsAnswerGoesBack()
        {
            var port = FreePort();
            var sdk = new SDKWelnebex();
            var connected = new TaskCompletionSource<IDevice>();
            sdk.ONewDeviceConnection += d => { connected.TrySetResult(d); return false; };
            sdk.Initializer(port);

            using (var ws = await Terminal(port, "WN-2"))
            {
                var device = await connected.Task.WithTimeout();
                ITraffic seen = null;
                // The handler marks the traffic and returns true, and both values must come back
                // in the SDK's answer.
                device.OnRealTimeTraffic += t => { seen = t; t.Mark = true; return true; };

                // The terminal sends the traffic unprompted; Mode 3 must be read as
                // IdentificationMode.Card.
                await Send(ws, new JObject { ["Command"] = Traffic, ["Data"] = new JObject { ["UserID"] = 42, ["Mode"] = 3, ["Event"] = 2 } });
                var answer = await Receive(ws);

                Assert.Equal(Traffic, (int)answer["Command"]);
                Assert.True((bool)answer["Data"]["Result"]);
                Assert.True((bool)answer["Data"]["Mark"]);
                Assert.Equal(42, seen.UserID);
                Assert.Equal(IdentificationMode.Card, seen.Mode);
                Assert.Same(device, seen.Device);
            }
        }

        [Fact]
        public async Task DisconnectFailsPendingCallAndReconnectRebindsSameDevice()
        {
            var port = FreePort();
            var sdk = new SDKWelnebex();
            var connected = new TaskCompletionSource<IDevice>();
            var reconnected = new TaskCompletionSource<IDevice>();
            sdk.ONewDeviceConnection += d => { connected.TrySetResult(d); return false; };
            // Whichever connection first raises OnConnected, it must report the device object that
            // the first connection created.
            sdk.OnConnected += d => { reconnected.TrySetResult(d); return true; };
            sdk.Initializer(port);

            var ws = await Terminal(port, "WN-3");
            var device = await connected.Task.WithTimeout();
            var disconnected = new TaskCompletionSource<IDevice>();
            device.OnDisconnected += d => disconnected.TrySetResult(d);

            // This request is left unanswered when the terminal closes. The pending call must then
            // fail with IOException, the device must report disconnected, and the serial must
            // leave the SDK's indexer.
            var call = device.GetDateTimeAsync();
            await Receive(ws);
            await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);

            await Assert.ThrowsAsync<IOException>(() => call.WithTimeout());
            await disconnected.Task.WithTimeout();
            Assert.False(device.IsConnected);
            Assert.Null(sdk["WN-3"]);
            ws.Dispose();

            // A new socket with the same serial must rebind the existing device object and mark it
            // connected again.
            using (await Terminal(port, "WN-3"))
            {
                Assert.Same(device, await reconnected.Task.WithTimeout());
                Assert.True(device.IsConnected);
            }
        }
        [Fact]
        public async Task UpgradeIsFoundInAConnectionTokenList()
        {
            var port = FreePort();
            new SDKWelnebex().Initializer(port);
            using (var tcp = new TcpClient())
            {
                await tcp.ConnectAsync(IPAddress.Loopback, port);
                var stream = tcp.GetStream();
                // Connection lists keep-alive before Upgrade, so the server has to find Upgrade as
                // one token in a comma-separated list.
                var request = "GET / HTTP/1.1\r\nHost: 127.0.0.1\r\nConnection: keep-alive, Upgrade\r\nUpgrade: websocket\r\n" +
                    "Sec-WebSocket-Key: dGhlIHNhbXBsZSBub25jZQ==\r\nSec-WebSocket-Version: 13\r\n\r\n";
                await stream.WriteAsync(Encoding.ASCII.GetBytes(request), 0, request.Length);
                var buffer = new byte[1024];
                var read = await stream.ReadAsync(buffer, 0, buffer.Length).WithTimeout();
                var answer = Encoding.ASCII.GetString(buffer, 0, read);
                Assert.StartsWith("HTTP/1.1 101", answer);
                // The accept value is the base64 SHA-1 of the sent key joined to the fixed
                // WebSocket handshake GUID.
                Assert.Contains("s3pPLMBiTxaQ9kYGzzhZRbK+xOo=", answer);
            }
        }

        [Fact]
        public async Task ResetBeforeTheFirstPacketEndsTheConnectionWithALog()
        {
            var port = FreePort();
            var sdk = new SDKWelnebex();
            var failed = new TaskCompletionSource<string>();
            sdk.OnLogSystem += (log, type) => { if (type == SystemLogType.Error) failed.TrySetResult(log); };
            sdk.Initializer(port);
            using (var tcp = Upgraded(port))
            {
                // Closing with a zero linger resets the connection instead of ending it.
                tcp.LingerState = new LingerOption(true, 0);
            }
            // The error log for a connection reset before any hello begins with "Connect ".
            Assert.StartsWith("Connect ", await failed.Task.WithTimeout());
        }

        [Fact]
        public async Task PingThenPeerCloseEndsTheReceive()
        {
            var port = FreePort();
            var sdk = new SDKWelnebex();
            var failed = new TaskCompletionSource<string>();
            sdk.OnLogSystem += (log, type) => { if (type == SystemLogType.Error) failed.TrySetResult(log); };
            sdk.Initializer(port);
            using (var tcp = Upgraded(port))
            {
                // A masked ping with no payload, then the terminal ends its side of the connection.
                tcp.Send(new byte[] { 0x89, 0x80, 0, 0, 0, 0 });
                tcp.Shutdown(SocketShutdown.Send);
                // Ending the send side gives the server end of stream after the ping. With no
                // hello received, the SDK must log exactly this error.
                Assert.Equal("Connection without serial closed", await failed.Task.WithTimeout());
            }
        }

        [Theory]
        [InlineData(10)]
        [InlineData(int.MaxValue)]
        public async Task FramesSharingAReadAreEachDelivered(int cut)
        {
            var port = FreePort();
            var sdk = new SDKWelnebex();
            var connected = new TaskCompletionSource<IDevice>();
            sdk.ONewDeviceConnection += d => { connected.TrySetResult(d); return false; };
            sdk.Initializer(port);
            using (var tcp = Upgraded(port))
            {
                // A masked (zero mask) text frame with the hello, then a masked ping, written in two cuts.
                var hello = Encode(new JObject { ["Serial"] = "WN-4" });
                // 0x81 is FIN with the text opcode. The second byte holds the mask bit and the
                // payload length in its low seven bits, which hold lengths up to 125. A zero mask
                // leaves the payload as sent.
                var frames = new byte[] { 0x81, (byte)(0x80 | hello.Length), 0, 0, 0, 0 }
                    .Concat(hello).Concat(new byte[] { 0x89, 0x80, 0, 0, 0, 0 }).ToArray();
                cut = Math.Min(cut, frames.Length);
                tcp.Send(frames, 0, cut, SocketFlags.None);
                // The pause lets the server read the first cut on its own before the rest arrives.
                await Task.Delay(200);
                tcp.Send(frames, cut, frames.Length - cut, SocketFlags.None);

                Assert.Equal("WN-4", (await connected.Task.WithTimeout()).Serial);
                var pong = new byte[2];
                tcp.ReceiveTimeout = 10000;
                // The pong answering the ping is two bytes: 0x8A, which is FIN with the pong
                // opcode, then an unmasked zero length.
                Assert.Equal(2, tcp.Receive(pong));
                Assert.Equal(0x8A, pong[0]);
            }
        }

        [Fact]
        public void MacBuiltByteByByteEqualsTheParsedOneAndSortsByValue()
        {
            var built = new MAC();
            byte[] bytes = { 0x00, 0x1A, 0x2B, 0x3C, 0x4D, 0x5E };
            for (int i = 0; i < 6; i++)
                built[i] = bytes[i];
            // A MAC converts implicitly from hyphenated hex text and can also be filled one byte
            // at a time through its indexer.
            MAC parsed = "00-1A-2B-3C-4D-5E";

            Assert.True(built.Equals(parsed));
            Assert.Contains(built, new System.Collections.Generic.HashSet<MAC> { parsed });
            var list = new System.Collections.Generic.List<MAC> { "FF-00-00-00-00-01", "00-00-00-00-00-02", "00-00-00-00-00-01" };
            // Sorting compares bytes starting from the first, so FF-00-00-00-00-01 comes last even
            // though its last byte is 01.
            list.Sort();
            Assert.Equal(new[] { "00-00-00-00-00-01", "00-00-00-00-00-02", "FF-00-00-00-00-01" }, list.Select(n => n.ToString()));
        }
    }

    static class TaskTimeout
    {
        public static async Task<T> WithTimeout<T>(this Task<T> task)
        {
            // Races the task against a ten-second delay. On timeout the test fails with
            // TimeoutException while the task keeps running. Otherwise, awaiting the task again
            // yields its result or rethrows its exception.
            if (await Task.WhenAny(task, Task.Delay(10000)) != task)
                throw new TimeoutException();
            return await task;
        }
    }
}
