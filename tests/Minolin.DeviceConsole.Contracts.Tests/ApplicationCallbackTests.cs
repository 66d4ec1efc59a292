/*
 * Hosts an ApplicationCallback on a free loopback address and calls it through a WCF channel made
 * from the IApplicationCallback contract over BasicHttpBinding, as a service would call a client
 * back. Permission requests return at once with whatever the handler wrote into the event args.
 * Pushed traffic reaches a handler that sets a reset event, and the test waits on that event
 * before it checks the data. The address helper here is also used by the proxy tests.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using Minolin.DeviceConsole.ClientSocket;
using Xunit;

namespace Minolin.DeviceConsole.Contracts.Tests
{
    /// <summary>
    /// The callback host a client application opens, called over HTTP the way the service pushes
    /// traffic and asks for permissions.
    /// </summary>
    public class ApplicationCallbackTests
    {
        /// <summary>
        /// Binding to port 0 makes the OS choose an unused loopback port, which is read back and
        /// released so the host can listen on it under the DeviceConsoleCallback path.
        /// </summary>
        internal static string FreeAddress()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port + "/DeviceConsoleCallback";
        }

        [Fact]
        public void TheHostAnswersPermissionsAndReceivesTraffic()
        {
            var address = FreeAddress();
            var host = new ApplicationCallback(address, null, null);
            ApplicationCallback.OnEmployeePermissionEventArgs asked = null;
            Traffic received = null;
            var arrived = new ManualResetEventSlim();
            // The handler writes its answer into the event args: the channel call below returns
            // e.Result as its bool and hands e.Message back through its out parameter.
            host.OnEmployeePermission += (s, e) => { asked = e; e.Result = true; e.Message = "Welcome"; };
            host.OnTrafficReceived += (s, e) => { received = e.Traffic; arrived.Set(); };
            host.Open();
            var factory = new ChannelFactory<IApplicationCallback>(new BasicHttpBinding(), address);
            try
            {
                var channel = factory.CreateChannel();
                string message;
                // CheckIn is another name of Enter; the mode is one a plug-in reports.
                Assert.True(channel.EmployeePermission(1001, TrafficType.CheckIn, IdentificationType.FPAndCardAndPassCheck, new DateTime(2025, 3, 20, 8, 30, 0), 7, out message));
                Assert.Equal("Welcome", message);
                Assert.Equal(1001, asked.EmployeeCode);
                Assert.Equal(TrafficType.Enter, asked.TrafficType);
                Assert.Equal(IdentificationType.FPAndCardAndPassCheck, asked.IdentificationType);
                Assert.Equal(7, asked.DeviceID);

                // Nobody handles state changes here.
                Assert.Equal(Result.NoHandler, channel.DeviceConnectionStateChange(7, DeviceConnectionState.NoPlugInLicense));

                channel.TrafficReceived(new Traffic { DeviceID = 7, EmployeeCode = 1001, TrafficDate = new DateTime(2025, 3, 20, 8, 30, 0), TrafficType = TrafficType.Exit, IdentificationType = IdentificationType.Card, IsValid = true });
                // Traffic may reach the handler only after the call has returned, so the test
                // waits on the event, for up to 20 s, before it reads received.
                Assert.True(arrived.Wait(TimeSpan.FromSeconds(20)));
                Assert.Equal(1001, received.EmployeeCode);
                Assert.Equal(TrafficType.Exit, received.TrafficType);
                Assert.Equal(IdentificationType.Card, received.IdentificationType);
            }
            finally
            {
                // Abort drops the client side without a graceful close before the host shuts its
                // listener.
                factory.Abort();
                host.Close();
            }
        }
    }
}
