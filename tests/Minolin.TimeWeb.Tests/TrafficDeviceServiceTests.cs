/*
 * Hosts the site's traffic, device and console-callback services and calls them the way their
 * clients do, each with a placeholder token or a person code that cannot be found, and expects the
 * failure each one reports. The device and commander services are opened through subclasses of
 * their own host factories, each on a free loopback port, and reached over BasicHttpBinding. One
 * test triggers a traffic update with no device service listening, then polls System.Log until the
 * failure is written.
 */
using System;
using System.ServiceModel;
using Minolin.Time.Silverlight.Web.Web_Services;
using Xunit;
using ConsoleSocket = Minolin.DeviceConsole.ClientSocket;
using DeviceClient = Minolin.Time.Silverlight.General.DeviceServiceReference;
using TrafficClient = Minolin.Time.Silverlight.General.TrafficServiceReference;

namespace Minolin.TimeWeb.Tests
{
    public class TrafficServiceTests
    {
        [Fact]
        public void AnImportedPunchReachesTheTokenCheckAndFailsAtTheDatabase()
        {
            SiteApplication.Start();
            using (var site = new WebSite(typeof(TrafficService)))
            {
                // The channel uses the generated asynchronous contract, so each call is a
                // Begin/End pair, and End blocks until the reply arrives.
                var client = site.Channel<TrafficClient.TrafficService>();
                var punch = new TrafficClient.TrafficImport { ID = 1, PersonelCode = "12", DeviceID = 1, TrafficDateTime = DateTime.Today, TrafficTypeID = 1 };
                var result = client.EndImportTraffic(client.BeginImportTraffic(new byte[] { 1, 2, 3 }, punch, null, null));

                Assert.False(result.IsSucceeded);
                // The three-byte array is no valid token, so the call stops at the token check.
                Assert.Equal(TrafficClient.ErrorType.InvalidToken, result.ErrorType);
            }
        }
    }

    public class DeviceServiceTests
    {
        [Fact]
        public void ADeviceStatusChangeReachesTheTokenCheckAndFailsAtTheDatabase()
        {
            SiteApplication.Start();
            using (var site = new WebSite(typeof(DeviceService)))
            {
                var client = site.Channel<DeviceClient.DeviceService>();
                var result = client.EndUpdateDeviceStatus(client.BeginUpdateDeviceStatus(new byte[] { 1, 2, 3 }, 1, true, null, null));

                Assert.False(result.IsSucceeded);
                Assert.Equal(DeviceClient.ErrorType.InvalidToken, result.ErrorType);

                // A second operation on the same channel gets the same token answer.
                var consoleResult = client.EndGetConsoleTrafficLogs(client.BeginGetConsoleTrafficLogs(new byte[] { 1, 2, 3 }, DateTime.Today, null, null));
                Assert.False(consoleResult.IsSucceeded);
                Assert.Equal(DeviceClient.ErrorType.InvalidToken, consoleResult.ErrorType);
            }
        }
    }

    /// <summary>
    /// The Device Console calls back the site (045's IApplicationCallback, no client proxy).
    /// </summary>
    public class ApplicationCallbackServiceTests
    {
        [Fact]
        public void APermissionAskedByTheConsoleLooksThePersonUpAndFailsAtTheDatabase()
        {
            using (var site = new WebSite(typeof(ApplicationCallbackService)))
            {
                var client = site.Channel<ConsoleSocket.IApplicationCallback>();
                string message;

                // The refusal comes back as false, with the out message left null.
                Assert.False(client.EmployeePermission(12, ConsoleSocket.TrafficType.Enter, ConsoleSocket.IdentificationType.Card, DateTime.Now, 1, out message));
                Assert.Null(message);
            }
        }
    }

    /// <summary>
    /// The device (075) and commander (072) Windows services call the two services that their .svc
    /// files open through the factories of 079 and 073.
    /// </summary>
    public class FactoryServiceTests
    {
        /// <summary>
        /// The subclass gives the test access to the factory's own CreateServiceHost, so the
        /// service is hosted the way its .svc file hosts it.
        /// </summary>
        private sealed class DeviceTargetFactory : Minolin.Time.Device.Service.DeviceServiceTargetFactory
        {
            public ServiceHost Open(Type serviceType, Uri address)
            {
                return Opened(CreateServiceHost(serviceType, new[] { address }));
            }
        }

        private sealed class CommanderFactory : Minolin.Time.Commander.Socket.CommanderRequestFactory
        {
            public ServiceHost Open(Type serviceType, Uri address)
            {
                return Opened(CreateServiceHost(serviceType, new[] { address }));
            }
        }

        /// <summary>
        /// The host must be open before a client connects; callers own it and abort it.
        /// </summary>
        private static ServiceHost Opened(ServiceHost host)
        {
            host.Open();
            return host;
        }

        private static Uri Address(string name)
        {
            // Binding to port 0 makes the system pick a free port, which is read and then released
            // for the service host.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return new Uri("http://127.0.0.1:" + port + "/Web%20Services/" + name + ".svc");
        }

        [Fact]
        public void TheDeviceServiceAsksForItsDevicesAndGetsTheDatabaseFailureMarker()
        {
            var address = Address("WinServiceTargetService");
            var host = new DeviceTargetFactory().Open(typeof(WinServiceTargetService), address);
            try
            {
                var client = new ChannelFactory<Minolin.Time.Device.Service.IDeviceServiceTarget>(new BasicHttpBinding(), new EndpointAddress(address)).CreateChannel();
                var devices = client.GetActiveDevices();

                // A single entry with DeviceID -1 is how the device list reports a failed read.
                Assert.Equal(-1, Assert.Single(devices).DeviceID);
            }
            finally
            {
                // Abort in finally shuts the host even when an assertion fails.
                host.Abort();
            }
        }

        [Fact]
        public void ATrafficUpdateWithTheDeviceServiceDownIsLoggedAndTheSiteLivesOn()
        {
            // The log reads as empty when the file is missing or is locked by its writer.
            Func<string> log = () =>
            {
                try { return System.IO.File.Exists("System.Log") ? System.IO.File.ReadAllText("System.Log") : ""; }
                catch (System.IO.IOException) { return ""; }
            };
            // Only text appended after this length counts, so earlier runs cannot satisfy the
            // check.
            var start = log().Length;
            new WinServiceTargetService().UpdateDeviceTraffic();
            // Polls up to 300 times at 100 ms, about 30 seconds; Math.Min keeps Substring in range
            // when a read returns less text than before.
            for (int i = 0; i < 300 && !log().Substring(Math.Min(start, log().Length)).Contains("UpdateTraffic: "); i++)
                System.Threading.Thread.Sleep(100);

            Assert.Contains("UpdateTraffic: ", log().Substring(start));
        }

        [Fact]
        public void TheCommanderAsksForTheTrafficProcessAndItFailsAtTheDatabase()
        {
            var address = Address("CommanderControlService");
            var host = new CommanderFactory().Open(typeof(CommanderControlService), address);
            try
            {
                var client = new ChannelFactory<Minolin.Time.Commander.Socket.ICommanderRequest>(new BasicHttpBinding(), new EndpointAddress(address)).CreateChannel();

                // The server-side failure reaches the client as a FaultException, not as a result
                // object.
                Assert.Throws<FaultException>(() => client.ProcessTraffic());
            }
            finally
            {
                host.Abort();
            }
        }
    }
}
