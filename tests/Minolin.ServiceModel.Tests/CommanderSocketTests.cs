/*
 * Checks the socket commander types against real HTTP listeners on loopback. It covers a
 * CommanderSide host answering CommanderClient, and a CommanderSide client calling Process on a
 * host built by CommanderRequestFactory and on a ClientSide host. Each test takes a free port from
 * FreeAddress, opens its host, makes the call and closes the host in finally. The Control and
 * Request service types record calls in static fields, which the tests read after the call
 * returns.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using Minolin.Time.Commander.Socket;
using Xunit;

namespace Minolin.ServiceModel.Tests
{
    public class CommanderSocketTests
    {
        /// <summary>
        /// Lets the system pick a free loopback port by binding port 0, reads the port it got, then
        /// stops the listener so a host can bind it. For example, port 50123 gives a base address
        /// ending ':50123/', whose trailing slash lets callers append paths.
        /// </summary>
        internal static string FreeAddress()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        // The commander's service type, as 072's CommanderControl.
        public class Control : ICommanderControl
        {
            /// <summary>
            /// Static because the test holds no reference to whichever Control instance serves the
            /// call; it keeps the last start time received.
            /// </summary>
            internal static TimeSpan Start;
            public bool SetProcessSchedule(TimeSpan startTime, TimeSpan period)
            {
                Start = startTime;
                return true;
            }
            public bool SetBackupSchedule(TimeSpan startTime, TimeSpan period, int count) { return false; }
        }

        public class Request : ICommanderRequest
        {
            /// <summary>
            /// Shared by every test that calls Process, so callers compare against a count taken
            /// before the call; Interlocked because the call runs on a host thread.
            /// </summary>
            internal static int Processed;
            public void Process() { Interlocked.Increment(ref Processed); }
            public void AutoTraffic() { }
            public void ProcessTraffic() { }
        }

        [Fact]
        public void CommanderHostAnswersScheduleThroughCommanderClient()
        {
            var address = FreeAddress();
            // The second address is the target of this side's client, which this test never uses.
            var side = new CommanderSide<Control>(address, "http://127.0.0.1:1/");
            side.Host.Open();
            try
            {
                var client = new CommanderClient(address);
                Assert.True(client.SetProcessSchedule(TimeSpan.FromHours(2), TimeSpan.FromHours(4)));
                Assert.Equal(TimeSpan.FromHours(2), Control.Start);
                client.Close();
            }
            finally { side.Host.Close(); }
        }

        // A commander side whose client points at remote runs Process there once, without error.
        private static void ProcessRunsAt(string remote)
        {
            var side = new CommanderSide<Control>(FreeAddress(), remote);
            var done = new ManualResetEventSlim();
            // Starts as a non-null placeholder so Assert.Null passes only when the completion
            // handler has run and reported no error.
            Exception error = new Exception("not completed");
            side.Client.ProcessCompleted += (s, e) => { error = e.Error; done.Set(); };
            int before = Request.Processed;
            side.Client.ProcessAsync();
            Assert.True(done.Wait(TimeSpan.FromSeconds(20)));
            Assert.Null(error);
            Assert.Equal(before + 1, Request.Processed);
        }

        [Fact]
        public void CommanderSideClientRunsProcessOnRequestFactoryHost()
        {
            var remote = FreeAddress();
            // Built as the web host builds it, from the service name of the .svc.
            var host = new CommanderRequestFactory().CreateServiceHost(typeof(Request).FullName, new[] { new Uri(remote) });
            host.Open();
            try
            {
                ProcessRunsAt(remote);
            }
            finally { host.Close(); }
        }

        [Fact]
        public void CommanderSideClientRunsProcessOnClientSideNotification()
        {
            var address = FreeAddress();
            var client = new ClientSide<Request>(address);
            client.Host.Open();
            try
            {
                // The client side serves Request under the Notification path below its base
                // address.
                ProcessRunsAt(address + "Notification");
            }
            finally { client.Host.Close(); }
        }
    }
}
