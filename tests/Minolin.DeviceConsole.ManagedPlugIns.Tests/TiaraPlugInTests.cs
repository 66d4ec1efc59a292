/*
 * Loads the Tiara device plug-in from a fresh PlugIns folder and drives it against
 * TiaraServerManager.Current in the same process. Each test connects a terminal, waits for the
 * Connected state and then checks the employees sent by SetEmployee; one test also checks a punch
 * raised back as a live traffic. The tests name their terminals T-1 and T-2, so each reads only
 * its own users and messages from the one server manager. Awaited events go through
 * TaskCompletionSource with WithTimeout, so a missing event fails the test after ten seconds
 * instead of hanging it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Minolin.DeviceConsole.Service.PlugIn;
using MinolinTiara.Api;
using MinolinTiara.Api.Definition;
using Xunit;

namespace Minolin.DeviceConsole.ManagedPlugIns.Tests
{
    /// <summary>
    /// The plug-in starts the terminal server on Connect; the server's stand-in then takes the
    /// terminal's part: it comes online, keeps what the plug-in sends and is given a punch.
    /// </summary>
    public class TiaraPlugInTests
    {
        [Fact]
        public async Task APunchOnAnEnrolledUserIsRaisedAsLiveTraffic()
        {
            var factory = PlugInFolder.Load("PlugIns", "Minolin.DeviceConsole.PlugIn.TiaraNew.dll", n => new DevicePlugInFactory(n));
            var device = factory.CreatePlugInInstance("TiaraUnion400");
            device.SetParameterVaue("DeviceName", "T-1");
            device.SetParameterVaue("Timeout", "5");
            // With real-time traffic on, the punch below is expected as a TrafficReceived event
            // with IsRealTime set.
            device.RealTimeTraffic = true;
            // RunContinuationsAsynchronously keeps the awaiting test code off the thread that
            // raises the event and sets the result.
            var connected = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            device.ConnectionStateChanged += (s, e) => { if (e.ConnectionState == Solmevel.PlugInManagement.ConnectionState.Connected) connected.TrySetResult(true); };
            var received = new TaskCompletionSource<TrafficData>(TaskCreationOptions.RunContinuationsAsynchronously);
            device.TrafficReceived += (s, e) => received.TrySetResult(e.TrafficData);

            device.Connect();
            var server = TiaraServerManager.Current;
            // The terminal name is the DeviceName set above, and connecting that terminal is what
            // moves the plug-in to Connected.
            Assert.True(server.ConnectTerminal("T-1", "", "127.0.0.1", "SN-1"));
            await connected.Task.WithTimeout();
            // The test also polls IsLive for up to ten seconds before sending anything to the
            // terminal.
            Assert.True(SpinWait.SpinUntil(() => server.IsLive("T-1"), 10000));

            var employee = new Employee { EmployeeCode = 1001, FullName = "A", Inclusive = true, IdentificationInfos = new List<IdentificationInfo>() };
            // SetEmployee reports Done, and the server then holds exactly one user, with ID 1001.
            Assert.Equal(Result.Done, device.SetEmployee(false, employee));
            Assert.Equal(1001L, Assert.Single(server.GetUsers("T-1")).Id);

            var time = new DateTime(2026, 3, 4, 8, 30, 15);
            // The punch uses the Card verification device, which is expected back as
            // IdentificationMode.Card.
            server.Punch("T-1", 1001, time, VerificationDevices.Card);
            var traffic = await received.Task.WithTimeout();

            Assert.Equal(1001L, traffic.EmployeeCode);
            Assert.Equal(time, traffic.TrafficDate);
            Assert.True(traffic.IsSuccessful);
            Assert.True(traffic.IsRealTime);
            Assert.Equal(IdentificationMode.Card, traffic.IdentificationType);
        }

        [Fact]
        public async Task EmployeesSentTogetherGetTheirMessageAsWritten()
        {
            var factory = PlugInFolder.Load("PlugIns", "Minolin.DeviceConsole.PlugIn.TiaraNew.dll", n => new DevicePlugInFactory(n));
            var device = factory.CreatePlugInInstance("TiaraUnion400");
            device.SetParameterVaue("DeviceName", "T-2");
            device.SetParameterVaue("Timeout", "5");
            var connected = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            device.ConnectionStateChanged += (s, e) => { if (e.ConnectionState == Solmevel.PlugInManagement.ConnectionState.Connected) connected.TrySetResult(true); };
            device.Connect();
            Assert.True(TiaraServerManager.Current.ConnectTerminal("T-2", "", "127.0.0.1", "SN-2"));
            await connected.Task.WithTimeout();

            var employees = new List<Employee>
            {
                new Employee { EmployeeCode = 1, FullName = "A", Inclusive = true, EmployeeMessage = "Welcome Sara" },
                new Employee { EmployeeCode = 2, FullName = "B", Inclusive = true, EmployeeMessage = "Hi" },
            };
            Assert.Equal(Result.Done, device.SetEmployee(false, employees));
            // The messages are expected on the server in list order, each exactly as written.
            Assert.Equal(new[] { "Welcome Sara", "Hi" }, TiaraServerManager.Current.GetMessages("T-2").Select(n => n.Message));
        }
    }
}
