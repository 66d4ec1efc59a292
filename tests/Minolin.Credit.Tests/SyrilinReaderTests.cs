/*
 * Runs the Syrilin reader plug-in over UDP against FakeTerminal. FakeTerminal is a loopback socket
 * that records every command packet of 20 bytes or more and answers each with its 20-byte header
 * marked as a success. The test connects the plug-in and waits for it to register and show the
 * database icon. It then sends a server-mode card verification and checks three things: the
 * plug-in's result packet, the serial handed to OnCardDrown, and the handler's message shown back
 * on the terminal. The plug-in listens one port below the terminal, so BindTerminal first finds
 * such a pair of ports.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Minolin.CreditManagement.Service.PlugIn;
using Solmevel.PlugInManagement;
using VelteVia;
using Xunit;

namespace Minolin.Credit.Tests
{
    /// <summary>
    /// The Syrilin plug-in loaded the way 040 loads readers, talking UDP to a loopback socket that
    /// answers like the terminal: it acknowledges every command and sends a card in server mode.
    /// </summary>
    public class SyrilinReaderTests
    {
        private class FakeTerminal : IDisposable
        {
            private readonly UdpClient prvSocket;
            private readonly IPEndPoint prvServer;
            /// <summary>
            /// Holds every recorded packet in arrival order; WaitFor consumes them and discards
            /// those with other commands.
            /// </summary>
            public readonly BlockingCollection<byte[]> Commands = new BlockingCollection<byte[]>();

            public FakeTerminal(UdpClient socket, int serverPort)
            {
                prvSocket = socket;
                prvServer = new IPEndPoint(IPAddress.Loopback, serverPort);
                // The receive loop runs on a pool thread. Closing the socket in Dispose makes
                // Receive throw, and the two catches below turn that into a quiet end of the loop.
                Task.Run(() =>
                {
                    try
                    {
                        while (true)
                        {
                            IPEndPoint from = null;
                            var packet = prvSocket.Receive(ref from);
                            // A packet under 20 bytes has no full header, so it is neither
                            // recorded nor answered.
                            if (packet.Length < 20)
                                continue;
                            Commands.Add(packet);
                            // The answer repeats the header: command, sequence number, result
                            // code 0 (success) and an empty body.
                            var answer = packet.Take(20).ToArray();
                            answer[13] = 0;
                            answer[18] = answer[19] = 0;
                            prvSocket.Send(answer, answer.Length, prvServer);
                        }
                    }
                    catch (ObjectDisposedException) { }
                    catch (SocketException) { }
                });
            }

            public void SendServerModeRequest(CUDP.ServerModeCommand command, byte[] data)
            {
                // The packet is a 20-byte header, 8 personnel-code bytes, then the card data. For
                // a 4-byte card the body length written below is 12, stored big-endian as 0x00,
                // 0x0C.
                var packet = new byte[20 + 8 + data.Length];
                packet[9] = (byte)CUDP.Command.cmServerMode;
                packet[11] = 7;
                // The server-mode command code goes big-endian into bytes 14 and 15, as the result
                // check in the test reads it back.
                packet[14] = (byte)((int)command / 256);
                packet[15] = (byte)((int)command % 256);
                packet[18] = (byte)((8 + data.Length) / 256);
                packet[19] = (byte)((8 + data.Length) % 256);
                // No personnel code: eight 0xFF bytes, then the card.
                for (int i = 20; i < 28; i++)
                    packet[i] = 0xFF;
                data.CopyTo(packet, 28);
                prvSocket.Send(packet, packet.Length, prvServer);
            }

            public byte[] WaitFor(CUDP.Command command)
            {
                byte[] packet;
                // Each TryTake waits up to 10 s. Packets with another command in byte 9 are
                // dropped, and null comes back once nothing arrives within a wait.
                while (Commands.TryTake(out packet, 10000))
                {
                    if (packet[9] == (byte)command)
                        return packet;
                }
                return null;
            }

            public void Dispose()
            {
                // Closing the socket also ends the receive loop started in the constructor.
                prvSocket.Close();
            }
        }

        /// <summary>
        /// The plug-in listens on the port below the terminal's, so both must be free.
        /// </summary>
        private static UdpClient BindTerminal(out int port)
        {
            // Asks the OS for a free port, releases it and binds the terminal one port above it,
            // so the probed port is left for the plug-in. A clash on the port above starts a new
            // try, and the 21st failure is rethrown.
            for (int i = 0; ; i++)
            {
                var probe = new UdpClient(new IPEndPoint(IPAddress.Any, 0));
                int listenPort = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
                probe.Close();
                try
                {
                    port = listenPort + 1;
                    return new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
                }
                catch (SocketException)
                {
                    if (i == 20)
                        throw;
                }
            }
        }

        [Fact]
        public void ReadsACardAndShowsTheHandlersMessageOnTheTerminal()
        {
            int port;
            // The terminal sends its answers to port - 1, where the plug-in listens.
            using (var terminal = new FakeTerminal(BindTerminal(out port), port - 1))
            {
                var factory = new ReaderPlugInFactory(PlugInFactoryTests.PlugInFolder("Reader"));
                factory.QueryPlugIns();
                var reader = factory.CreatePlugInInstance("SyrilinSeries");
                reader.IPAddress = "127.0.0.1";
                reader.Port = port;
                var connected = new ManualResetEventSlim();
                reader.ConnectionStateChanged += (s, e) => { if (e.ConnectionState == ConnectionState.Connected) connected.Set(); };
                string serial = null;
                // The handler's Result and Message are what the plug-in sends back to the
                // terminal, and the test checks them below.
                reader.OnCardDrown += (s, e) =>
                {
                    serial = e.CardSerial;
                    e.Result = true;
                    e.Message = "Credit 4000";
                };
                try
                {
                    reader.Connect();
                    Assert.True(connected.Wait(10000));
                    // Connected is raised just before the plug-in registers for the terminal's server-mode
                    // requests, so the request waits for that registration.
                    var instances = (System.Collections.IDictionary)reader.GetType().GetField("Instances", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                    Assert.True(SpinWait.SpinUntil(() => instances.Contains("127.0.0.1"), 10000));
                    // Waiting for the database icon also drains the commands sent during
                    // connection, so the later WaitFor calls see only what follows.
                    Assert.NotNull(terminal.WaitFor(CUDP.Command.cmShowDatabaseIcon));

                    // The four card bytes follow the eight 0xFF personnel bytes, and the handler
                    // is expected to receive them as serial 1234567.
                    terminal.SendServerModeRequest(CUDP.ServerModeCommand.SMVerfyCard, new byte[] { 0x00, 0x12, 0xD6, 0x87 });

                    var result = terminal.WaitFor(CUDP.Command.cmServerModeResult);
                    Assert.NotNull(result);
                    // The result packet echoes the server-mode command in bytes 14 and 15 and
                    // carries card-only authentication in byte 22.
                    Assert.Equal((int)CUDP.ServerModeCommand.SMVerfyCard, result[14] * 256 + result[15]);
                    Assert.Equal((byte)CUDP.AuthenticationMode.AuthenticationCardOnly, result[22]);
                    var message = terminal.WaitFor(CUDP.Command.cmShowMessage);
                    Assert.NotNull(message);
                    Assert.Equal("1234567", serial);
                    // The message body starts after the 20-byte header, with its length taken from
                    // the big-endian count in bytes 18 and 19.
                    Assert.Equal("Credit 4000", Encoding.UTF8.GetString(message, 20, message[18] * 256 + message[19]));
                }
                finally
                {
                    // The reader is disconnected and disposed before the using block closes the
                    // terminal socket.
                    reader.Disconnect();
                    reader.Dispose();
                }
            }
        }
    }
}
