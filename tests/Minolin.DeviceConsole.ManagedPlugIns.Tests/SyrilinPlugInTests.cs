using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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
        const byte ShowDatabaseIcon = 148;

        static async Task<(byte[] Command, Solmevel.PlugInManagement.ConnectionState State)> ConnectAnsweredWith(byte resultCode)
        {
            var factory = PlugInFolder.Load("PlugIns", "Minolin.DeviceConsole.PlugIn.SyrilinServer.dll", n => new DevicePlugInFactory(n));
            var device = factory.CreatePlugInInstance("SyrilinUDP");
            device.SetParameterVaue("IPAddress", "127.0.0.1");
            device.SetParameterVaue("CheckPeriod", "5");
            // Continuations run asynchronously, so the awaiting test does not resume on the
            // plug-in's event thread.
            var state = new TaskCompletionSource<Solmevel.PlugInManagement.ConnectionState>(TaskCreationOptions.RunContinuationsAsynchronously);
            device.ConnectionStateChanged += (s, e) => state.TrySetResult(e.ConnectionState);

            // The terminal socket is bound before Connect; otherwise the first datagram would
            // reach no socket and be lost.
            using (var terminal = new UdpClient(new IPEndPoint(IPAddress.Loopback, 1000)))
            {
                device.Connect();
                var command = (await terminal.ReceiveAsync().WithTimeout()).Buffer;
                // The first 20 bytes are echoed as the header. Bytes 18 and 19 hold the body
                // length (0, 1 for one byte in the command), so zeroing them sends an answer with
                // no body.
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

            // Byte 9 of the header carries the command code.
            Assert.Equal(ShowDatabaseIcon, command[9]);
            // One byte of body: the check period, for which the terminal shows the icon.
            Assert.Equal(new byte[] { 0, 1, 5 }, command.Skip(18).Take(3));
            Assert.Equal(Solmevel.PlugInManagement.ConnectionState.Connected, state);
        }

        [Fact]
        public void SettingSchemasAreReadFromThePlugInsResources()
        {
            var factory = PlugInFolder.Load("PlugIns", "Minolin.DeviceConsole.PlugIn.SyrilinServer.dll", n => new DevicePlugInFactory(n));
            var device = factory.CreatePlugInInstance("SyrilinUDP");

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

            // GetFirmwareVersion is reached by reflection on the concrete type. It runs on a task
            // with a five-second wait, so a hang fails the test instead of blocking it.
            var read = Task.Run(() => device.GetType().GetMethod("GetFirmwareVersion").Invoke(device, new object[] { image }));
            Assert.True(read.Wait(5000));
            Assert.Null(read.Result);
        }

        [Fact]
        public void ALogRecordWithoutTheDeviceAddressIsRead()
        {
            var factory = PlugInFolder.Load("PlugIns", "Minolin.DeviceConsole.PlugIn.SyrilinServer.dll", n => new DevicePlugInFactory(n));
            var type = factory.CreatePlugInInstance("SyrilinUDP").GetType().Assembly.GetType("Minolin.DeviceConsole.PlugIn.SyrilinServer.TTraffic");
            // Six quoted fields, the first "UNIC=5" and the second the user ID.
            var record = Activator.CreateInstance(type, "\"UNIC=5\",\"12\",\"08:30:00\",\"01/02/2020\",\"ED\",\"2\"");

            Assert.Equal(12L, type.GetProperty("UserID").GetValue(record));
            // "08:30:00" and "01/02/2020" give 2 January 2020 08:30, so the date is read month
            // first.
            Assert.Equal(new DateTime(2020, 1, 2, 8, 30, 0), type.GetProperty("DateTime").GetValue(record));
        }
    }
}
