/*
 * Drives the Syrilin device plug-in, loaded from the PlugIns folder, against fake terminals made
 * of loopback UDP sockets. Each test loads the plug-in library and creates a new instance by name.
 * Some tests then use reflection to reach its private fields, methods and types, to set up or read
 * state. The fake terminals send back each command's 20-byte header with a result code in byte 13
 * and the body length in bytes 18 and 19.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using Minolin.DeviceConsole.Service.PlugIn;
using Xunit;

namespace Minolin.DeviceConsole.ManagedPlugIns.Tests
{
    /// <summary>
    /// A loopback UDP socket on the terminal's port 1000 plays the terminal; the plug-in's library
    /// listens on port 999, and the terminal answers there with the command's own header and the
    /// result code in byte 13.
    /// </summary>
    public class SyrilinPlugInTests
    {
        /// <summary>
        /// Command code that the plug-in sends in byte 9 of the first command after Connect.
        /// </summary>
        const byte ShowDatabaseIcon = 148;

        /// <summary>
        /// Connects a SyrilinUDP instance and answers its first command with resultCode and an
        /// empty body. Returns that command's bytes and the first connection state the plug-in
        /// reports. The socket on port 1000 is bound before Connect so the command is not dropped.
        /// It is disposed on return, so only one command is ever answered.
        /// </summary>
        static async Task<(byte[] Command, Solmevel.PlugInManagement.ConnectionState State)> ConnectAnsweredWith(byte resultCode)
        {
            var factory = PlugInFolder.Load("PlugIns", "Minolin.DeviceConsole.PlugIn.SyrilinServer.dll", n => new DevicePlugInFactory(n));
            var device = factory.CreatePlugInInstance("SyrilinUDP");
            device.SetParameterVaue("IPAddress", "127.0.0.1");
            device.SetParameterVaue("CheckPeriod", "5");
            // Continuations run asynchronously, so the awaiting test does not resume on the
            // plug-in's event thread. TrySetResult keeps only the first state raised.
            var state = new TaskCompletionSource<Solmevel.PlugInManagement.ConnectionState>(TaskCreationOptions.RunContinuationsAsynchronously);
            device.ConnectionStateChanged += (s, e) => state.TrySetResult(e.ConnectionState);

            using (var terminal = new UdpClient(new IPEndPoint(IPAddress.Loopback, 1000)))
            {
                device.Connect();
                var command = (await terminal.ReceiveAsync().WithTimeout()).Buffer;
                // The answer is the command's 20-byte header alone. Byte 13 carries the result,
                // and bytes 18 and 19, the body length, are zeroed.
                var answer = command.Take(20).ToArray();
                answer[13] = resultCode;
                answer[18] = answer[19] = 0;
                terminal.Send(answer, answer.Length, new IPEndPoint(IPAddress.Loopback, 999));
                return (command, await state.Task.WithTimeout());
            }
        }

        [Fact]
        public async Task ConnectShowsTheDatabaseIconAndTheAnswerConnects()
        {
            var (command, state) = await ConnectAnsweredWith(0);

            Assert.Equal(ShowDatabaseIcon, command[9]);
            // One byte of body: the check period, for which the terminal shows the icon.
            Assert.Equal(new byte[] { 0, 1, 5 }, command.Skip(18).Take(3));
            // A result code of 0 is the answer that has to bring the plug-in to Connected.
            Assert.Equal(Solmevel.PlugInManagement.ConnectionState.Connected, state);
        }

        /// <summary>
        /// Runs once for the server-mode plug-in, whose private fields start with "prv" and which
        /// takes a Port parameter. Runs once more for the UDP plug-in, whose fields have no prefix.
        /// </summary>
        [Theory]
        [InlineData("SyrilinServerMode", "prv", true)]
        [InlineData("SyrilinUDP", "", false)]
        public async Task AnEmployeeWrittenWithoutACardIsReadBackWithoutOne(string plugIn, string fieldPrefix, bool hasPort)
        {
            var factory = PlugInFolder.Load("PlugIns", "Minolin.DeviceConsole.PlugIn.SyrilinServer.dll", n => new DevicePlugInFactory(n));
            var device = factory.CreatePlugInInstance(plugIn);
            using (var terminal = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                // Binding a throwaway socket to port 0 makes the system pick a free port, which is
                // then released for the library to listen on.
                var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
                int sdkPort = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
                probe.Close();
                // The plug-in's library, pointed at the terminal below, as Connect leaves it, and made on
                // the thread pool as Connect makes it, so that xunit does not wait for its listener.
                var type = device.GetType();
                // FlattenHierarchy lets GetField find the static field even when it is declared on
                // a base class of the instance's type.
                var sdk = type.GetField("SyrilinSDK", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy);
                sdk.SetValue(null, await Task.Run(() => new VelteVia.CCommands(sdkPort, null, null, null)));
                type.GetField(fieldPrefix + "IPDevice", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(device, "127.0.0.1");
                // Points the instance at the fake terminal's ephemeral port, stored as a ushort,
                // and gives blocking calls five seconds.
                type.GetField(fieldPrefix + "PortDevice", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(device, (ushort)((IPEndPoint)terminal.Client.LocalEndPoint).Port);
                type.GetField(fieldPrefix + "BlockingTimeout", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(device, 5000);
                device.SetParameterVaue("IPAddress", "127.0.0.1");
                if (hasPort)
                    device.SetParameterVaue("Port", "1000");
                // The terminal keeps the user record it is given and answers a read with it.
                byte[] user = new byte[0];
                // The fake terminal runs on the thread pool and is not awaited. It ends when the
                // using block disposes the socket, which makes ReceiveAsync throw one of the two
                // caught exceptions.
                _ = Task.Run(async () =>
                {
                    try
                    {
                        while (true)
                        {
                            var command = (await terminal.ReceiveAsync()).Buffer;
                            var body = command.Skip(20).ToArray();
                            // An add-user command's body, after the 20-byte header, replaces the
                            // stored record. A get-user command is answered with that record, and
                            // every other command with no body.
                            if (command[9] == (byte)VelteVia.CUDP.Command.cmAddUserData)
                                user = body;
                            var data = command[9] == (byte)VelteVia.CUDP.Command.cmGetUserData ? user : new byte[0];
                            var answer = command.Take(20).Concat(data).ToArray();
                            answer[13] = 0;
                            // The body length goes big-endian into bytes 18 and 19; for example, a
                            // 300-byte record gives 1 and 44.
                            answer[18] = (byte)(data.Length / 256);
                            answer[19] = (byte)(data.Length % 256);
                            terminal.Send(answer, answer.Length, new IPEndPoint(IPAddress.Loopback, sdkPort));
                        }
                    }
                    catch (ObjectDisposedException) { }
                    catch (SocketException) { }
                });
                // The employee has only a password, so the record that is written carries no card.
                var employee = new Employee
                {
                    EmployeeCode = 5,
                    FullName = "Five",
                    IdentificationType = IdentificationMode.Password,
                    IdentificationInfos = new System.Collections.Generic.List<IdentificationInfo>
                    {
                        new IdentificationInfo { IdentificationType = DeviceIdentificationType.Password, IdentificationData = System.Text.Encoding.ASCII.GetBytes("1234") }
                    }
                };

                try
                {
                    Assert.Equal(Result.OK, device.SetEmployee(false, employee));
                    Employee read = null;
                    // The callback keeps the employee read for code 5 so it can be checked below.
                    Assert.Equal(Result.OK, device.GetEmployees(new System.Collections.Generic.List<long> { 5 }, n => { read = n; return true; }));

                    // Assert.Single fails if the employee read back has any identification other
                    // than the password.
                    Assert.Equal(DeviceIdentificationType.Password, Assert.Single(read.IdentificationInfos).IdentificationType);
                }
                finally
                {
                    // The library is shared by the plug-in's instances; the next Connect makes its own.
                    sdk.SetValue(null, null);
                }
            }
        }

        [Fact]
        public void SettingSchemasAreReadFromThePlugInsResources()
        {
            var factory = PlugInFolder.Load("PlugIns", "Minolin.DeviceConsole.PlugIn.SyrilinServer.dll", n => new DevicePlugInFactory(n));
            var device = factory.CreatePlugInInstance("SyrilinUDP");

            // Both schemas come from resources inside the plug-in assembly; no socket is opened
            // for them.
            Assert.Equal(Result.Success, device.GetSpecialSettingSchema(null, out var settings));
            Assert.Contains(settings.SettingItems, n => n.UniqueName == "FingerprintActivation");
            Assert.Equal(Result.Success, device.GetEmployeeExtraPropartySchema(null, out var extra));
            Assert.Equal("Syrilin", extra.UniqueDeviceType);
            Assert.Contains(extra.SettingItems, n => n.UniqueName == "RelayOne");
        }

        [Fact]
        public void AFirmwareImageEndingInAHashHasNoVersion()
        {
            var factory = PlugInFolder.Load("PlugIns", "Minolin.DeviceConsole.PlugIn.SyrilinServer.dll", n => new DevicePlugInFactory(n));
            var device = factory.CreatePlugInInstance("SyrilinUDP");
            device.SetParameterVaue("IPAddress", "127.0.0.1");
            var image = System.Text.Encoding.ASCII.GetBytes("FIRMWARE#V1");

            // GetFirmwareVersion is found by reflection on the concrete type. Running it on the
            // pool lets the five-second wait turn a hang into a test failure.
            var read = Task.Run(() => device.GetType().GetMethod("GetFirmwareVersion").Invoke(device, new object[] { image }));
            Assert.True(read.Wait(5000));
            // For this image the method returns null rather than a version.
            Assert.Null(read.Result);
        }

        [Fact]
        public void ALogRecordWithoutTheDeviceAddressIsRead()
        {
            var factory = PlugInFolder.Load("PlugIns", "Minolin.DeviceConsole.PlugIn.SyrilinServer.dll", n => new DevicePlugInFactory(n));
            // TTraffic is looked up by name in the plug-in's assembly and built from one log line
            // of six quoted, comma-separated fields.
            var type = factory.CreatePlugInInstance("SyrilinUDP").GetType().Assembly.GetType("Minolin.DeviceConsole.PlugIn.SyrilinServer.TTraffic");
            var record = Activator.CreateInstance(type, "\"UNIC=5\",\"12\",\"08:30:00\",\"01/02/2020\",\"ED\",\"2\"");

            // The user ID comes from the second field, 12, not from the UNIC=5 entry in the first.
            Assert.Equal(12L, type.GetProperty("UserID").GetValue(record));
            // The time 08:30:00 and the date 01/02/2020 combine into 2 January 2020 at 08:30, so
            // the date is read month first.
            Assert.Equal(new DateTime(2020, 1, 2, 8, 30, 0), type.GetProperty("DateTime").GetValue(record));
        }
    }
}
