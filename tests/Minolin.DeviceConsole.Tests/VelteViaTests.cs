/*
 * Tests run the VelteVia command library against a loopback UDP socket that plays the terminal. In
 * most tests the library call runs on the test thread while a background task receives the
 * command, replies through Answer and returns the sent bytes, so the test can check the header and
 * body after the call. The constructor picks the port pair and builds the library. The server-mode
 * test sets the serverMode field, which the constructor's callback forwards to. CCommands.Protocol
 * is static and shared: the TCP test switches it and restores UDP in every path, and the other
 * tests rely on UDP.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using VelteVia;
using Xunit;

namespace Minolin.DeviceConsole.Tests
{
    /// <summary>
    /// A loopback UDP socket plays the terminal on port P; the library listens on P - 1, as the
    /// plug-ins construct it, and the terminal answers there with the command's own header.
    /// </summary>
    public class VelteViaTests : IDisposable
    {
        /// <summary>
        /// Command codes checked at header byte 9; 164 is a request the terminal sends and 165 is
        /// the result the library returns to it.
        /// </summary>
        const byte GetTimeCommand = 114, SetTimeCommand = 113, ServerModeRequest = 164, ServerModeResult = 165;
        readonly UdpClient terminal;
        readonly CCommands sdk;
        readonly int port;
        /// <summary>
        /// The constructor's server-mode callback reads this field at call time, so a test can
        /// install its handler after the library is built; while it is null, the `?.Invoke` drops
        /// the request.
        /// </summary>
        UDPReceiver.ServerModeEventHandler serverMode;

        public VelteViaTests()
        {
            // Set before each construction because the protocol is a static setting that every
            // CCommands instance here shares.
            CCommands.Protocol = CUDP.ProtocolType.UDP;
            // The OS picks a free terminal port P, but P - 1 may already be taken. A
            // SocketException from the library's bind disposes that socket and loops to get a new
            // P.
            while (sdk == null)
            {
                terminal = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
                port = ((IPEndPoint)terminal.Client.LocalEndPoint).Port;
                try
                {
                    // Of the three callbacks, only the second (server mode) is forwarded; the
                    // others are ignored.
                    sdk = new CCommands(port - 1, (t, ip) => { }, (d, t, p, c, ip) => serverMode?.Invoke(d, t, p, c, ip), ip => { });
                }
                catch (SocketException)
                {
                    terminal.Dispose();
                }
            }
        }

        public void Dispose() => terminal.Dispose();

        byte[] Receive(int timeout = 2000)
        {
            var task = terminal.ReceiveAsync();
            // Returns null when nothing arrives within the timeout, which lets a test count
            // datagrams until the line goes quiet.
            return task.Wait(timeout) ? task.Result.Buffer : null;
        }

        void Answer(byte[] command, byte resultCode, params byte[] body)
        {
            // The reply reuses the command's 20-byte header. Byte 13 carries the result code and
            // bytes 18-19 the body length, high byte first: a 3-byte body gives 0, 3 and a
            // 300-byte body gives 1, 44.
            var answer = command.Take(20).Concat(body).ToArray();
            answer[13] = resultCode;
            answer[18] = (byte)(body.Length / 256);
            answer[19] = (byte)(body.Length % 256);
            // Replies always go to P - 1, the port the library listens on.
            terminal.Send(answer, answer.Length, new IPEndPoint(IPAddress.Loopback, port - 1));
        }

        [Fact]
        public void GetTimeReadsTheTerminalsAnswer()
        {
            var device = Task.Run(() =>
            {
                var command = Receive();
                Answer(command, 0, 10, 20, 30);
                return command;
            });
            int hour = 0, minute = 0, second = 0;

            var result = sdk.GetTime("127.0.0.1", port, true, 2000, 1, ref hour, ref minute, ref second);

            var sent = device.Result;
            // The library numbers the first nine header bytes 0 to 8 and repeats byte 12 in byte
            // 13 of its command.
            Assert.Equal(Enumerable.Range(0, 9).Select(n => (byte)n), sent.Take(9));
            Assert.Equal(GetTimeCommand, sent[9]);
            Assert.Equal(sent[12], sent[13]);
            Assert.Equal(CUDP.ResultCode.Success, result);
            // The body bytes 10, 20, 30 come back as hour, minute and second in that order.
            Assert.Equal(new[] { 10, 20, 30 }, new[] { hour, minute, second });
        }

        [Fact]
        public void SilentTerminalTimesOutAfterTenRetries()
        {
            int hour = 0, minute = 0, second = 0;

            // A 50 ms timeout keeps the retries short. The loop below then counts every datagram
            // the library sent.
            var result = sdk.GetTime("127.0.0.1", port, true, 50, 1, ref hour, ref minute, ref second);

            int sent = 0;
            // Each 500 ms window that receives something adds one; the first silent window ends
            // the count.
            while (Receive(500) != null)
                sent++;
            Assert.Equal(CUDP.ResultCode.Timeout, result);
            // Eleven datagrams are the first send plus ten retries.
            Assert.Equal(11, sent);
        }

        [Fact]
        public void TerminalErrorCodeIsReturnedWithoutRetry()
        {
            var device = Task.Run(() =>
            {
                var command = Receive();
                Answer(command, (byte)CUDP.ResultCode.FullFlash);
                return command;
            });

            var result = sdk.SetTime(7, 8, 9, "127.0.0.1", port, true, 2000, 1);

            var sent = device.Result;
            Assert.Equal(SetTimeCommand, sent[9]);
            // The body length at bytes 18-19 is 0, 3, and the body 7, 8, 9 follows from byte 20.
            Assert.Equal(new byte[] { 0, 3, 7, 8, 9 }, sent.Skip(18).Take(5));
            Assert.Equal(CUDP.ResultCode.FullFlash, result);
            // No second datagram within 300 ms shows that a terminal error code ends the call
            // without a retry.
            Assert.Null(Receive(300));
        }

        [Fact]
        public void ServerModeRequestIsAnsweredWithItsCounter()
        {
            // The handler runs inside the library's receive path, so its reply result is captured
            // here and awaited only after the test has acknowledged the reply.
            var handled = new TaskCompletionSource<CUDP.ResultCode>();
            byte[] card = null;
            serverMode = (data, type, personnel, command, ip) =>
            {
                card = data;
                var user = new clsUserInfo { PersonnelID = 1234, AuthenticationMode = CUDP.AuthenticationMode.AuthenticationCardOnly };
                // The reply goes to the request's address at the terminal's port; the call waits
                // for the acknowledgement sent by Answer below.
                handled.TrySetResult(sdk.ServerModeSendResultToDevice(ip, port, true, 2000, 3, command, true, user, true));
            };
            // Header: bytes 0 to 8, code 164, counter 0x01 0x2C at 10-11, the verify-card command
            // at byte 15, and body length 10 at 18-19. The body is eight 0xFF bytes followed by
            // 0xAB 0xCD, and only the last two reach the handler as the card.
            var request = new byte[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, ServerModeRequest, 0x01, 0x2C, 0, 0, 0, (byte)CUDP.ServerModeCommand.SMVerfyCard, 0, 0, 0, 10 }
                .Concat(Enumerable.Repeat((byte)0xFF, 8)).Concat(new byte[] { 0xAB, 0xCD }).ToArray();
            terminal.Send(request, request.Length, new IPEndPoint(IPAddress.Loopback, port - 1));

            var answer = Receive();
            // Acknowledging with result 0 lets ServerModeSendResultToDevice return Success.
            Answer(answer, 0);

            Assert.Equal(CUDP.ResultCode.Success, handled.Task.Result);
            Assert.Equal(new byte[] { 0xAB, 0xCD }, card);
            Assert.Equal(ServerModeResult, answer[9]);
            // The result echoes the request's counter, so the terminal can match it to its
            // request.
            Assert.Equal(new byte[] { 0x01, 0x2C }, answer.Skip(10).Take(2));
            Assert.Equal((byte)CUDP.ServerModeCommand.SMVerfyCard, answer[15]);
            Assert.Equal(1, answer[20]);
            // Bytes 25 to 32 hold the personnel ID big-endian: 1234 is 0x04D2, so the bytes end in
            // 4, 210 and the fold gives 4 × 256 + 210.
            Assert.Equal(1234L, answer.Skip(25).Take(8).Aggregate(0L, (n, b) => n * 256 + b));
        }

        [Fact]
        public void GetLogDataSendsTheFilterAndSplitsTheRecords()
        {
            var device = Task.Run(() =>
            {
                var command = Receive();
                // Two records, each ended by CRLF, sent as one ASCII body.
                Answer(command, 0, Encoding.ASCII.GetBytes("\"12\",\"08:00:00\",\"2026/01/02\",\"ED\",\"1\"\r\n\"13\",\"08:05:00\",\"2026/01/02\",\"E2\",\"1\"\r\n"));
                return command;
            });

            var result = sdk.GetLogData(true, new DateTime(2026, 1, 2), DateTime.MaxValue, "127.0.0.1", port, true, 2000, 1, out var logs, 0, out int count);

            var sent = device.Result;
            // The filter starts at byte 20 with a leading 6. The start date follows as 0x26, 0x01,
            // 0x02, each two-digit part written as hex digits, and the open end (MaxValue) is 255,
            // 255, 255.
            Assert.Equal(new byte[] { 6, 0x26, 0x01, 0x02, 255, 255, 255 }, sent.Skip(20).Take(7));
            Assert.Equal(CUDP.ResultCode.Success, result);
            Assert.Equal(2, count);
            // The body is split at CRLF, so the second entry is the "13" record.
            Assert.StartsWith("\"13\"", logs[1]);
        }

        [Fact]
        public void TcpModeSendsOnTheTerminalsConnection()
        {
            // The library's TCP listener takes the terminal's UDP port number; TCP and UDP ports
            // are separate spaces.
            int tcpPort = ((IPEndPoint)terminal.Client.LocalEndPoint).Port;
            var connected = new TaskCompletionSource<string>();
            CCommands tcp;
            var context = SynchronizationContext.Current;
            try
            {
                CCommands.Protocol = CUDP.ProtocolType.TCP;
                // Started off the test's synchronization context, as the service starts it: xunit waits for
                // every async void begun under its context, and the listener's accept loop never ends. (A
                // Task.Run waited on with Result may run inline on this thread, under the context.)
                SynchronizationContext.SetSynchronizationContext(null);
                tcp = new CCommands(tcpPort, (t, ip) => { }, (d, t, p, c, ip) => { }, ip => connected.TrySetResult(ip));
            }
            finally
            {
                // Restores both the context and the protocol even if the constructor throws.
                SynchronizationContext.SetSynchronizationContext(context);
                CCommands.Protocol = CUDP.ProtocolType.UDP;
            }
            using (var client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, tcpPort);
                // The connect callback receives the client's address as a string.
                Assert.Equal("127.0.0.1", connected.Task.Result);
                var stream = client.GetStream();
                var device = Task.Run(() =>
                {
                    // The GetTime command is 23 bytes. A stream read may return fewer bytes than
                    // asked, so the loop continues until all 23 have arrived.
                    var command = new byte[23];
                    for (int read = 0; read < command.Length;)
                        read += stream.Read(command, read, command.Length - read);
                    // The reply keeps the command's header with result 0 and goes back on the same
                    // connection, with no separate reply port.
                    var answer = command.Take(20).Concat(new byte[] { 10, 20, 30 }).ToArray();
                    answer[13] = 0;
                    stream.Write(answer, 0, answer.Length);
                });
                int hour = 0, minute = 0, second = 0;

                // Switched only around the call, since the static setting would otherwise leak
                // into other tests.
                CCommands.Protocol = CUDP.ProtocolType.TCP;
                var result = tcp.GetTime("127.0.0.1", tcpPort, true, 2000, 1, ref hour, ref minute, ref second);
                CCommands.Protocol = CUDP.ProtocolType.UDP;

                device.Wait();
                // No bytes left on the stream shows the library sent one command and no retry.
                Assert.False(stream.DataAvailable);
                Assert.Equal(CUDP.ResultCode.Success, result);
                Assert.Equal(new[] { 10, 20, 30 }, new[] { hour, minute, second });
            }
        }
    }
}
