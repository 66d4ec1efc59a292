/*
 * Runs the generated Organization client against a WCF host inside the test process. Each test
 * instance binds a ServiceHost on a free loopback port to an OrganizationServer, whose Zones list
 * is the state the tests inspect. It builds the client on the same address, and Dispose aborts
 * both. Await subscribes to a client's Completed event, starts the asynchronous call and blocks
 * until the event fires, so the tests can read Result or Error in order. Zone gives the host the
 * data contract shape that the client's Zone must match on the wire.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Xunit;

// Mono's WCF listeners are not safe to open from parallel tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Minolin.Time.Organization
{
    // The organisation server's Zone (084), as its data contract puts it on the wire.
    public class Zone
    {
        /// <summary>
        /// These names and types must match the client's Zone members for the serializer to carry
        /// them; the proxy test asserts the ID, name and organisation after the trip.
        /// </summary>
        public int ZoneID { get; set; }
        public string ZoneName { get; set; }
        public byte OrganizationID { get; set; }
        public string Description { get; set; }
    }
}

namespace Minolin.SilverlightGeneral.Tests
{
    // The Organization service's operations as the server side declares them (the urn: actions
    // of the client's contract), answering from what the test gives it.
    [ServiceContract(Name = "OrganizationService", Namespace = "")]
    public interface IOrganizationServer
    {
        /// <summary>
        /// Actions must equal those of the client's contract, because the host dispatches incoming
        /// messages by action and not by method name.
        /// </summary>
        [OperationContract(Action = "urn:OrganizationService/GetAuthorizedZones", ReplyAction = "urn:OrganizationService/GetAuthorizedZonesResponse")]
        List<Minolin.Time.Organization.Zone> GetAuthorizedZones(byte[] token);

        [OperationContract(Action = "urn:OrganizationService/AddZone", ReplyAction = "urn:OrganizationService/AddZoneResponse")]
        Minolin.Time.Framework.Result AddZone(byte[] token, Minolin.Time.Organization.Zone zone);
    }

    /// <summary>
    /// A ServiceHost built from an object instance needs single instancing, and it makes every call
    /// hit the one server whose Zones the test reads.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class OrganizationServer : IOrganizationServer
    {
        internal readonly List<Minolin.Time.Organization.Zone> Zones = new List<Minolin.Time.Organization.Zone>();

        public List<Minolin.Time.Organization.Zone> GetAuthorizedZones(byte[] token)
        {
            return Zones;
        }

        public Minolin.Time.Framework.Result AddZone(byte[] token, Minolin.Time.Organization.Zone zone)
        {
            // The throw happens before Add, so a rejected zone leaves Zones unchanged and the
            // client sees an Error on its Completed event instead of a Result.
            if (zone.ZoneName == null)
                throw new InvalidOperationException("A zone needs a name.");
            Zones.Add(zone);
            // Value is the new count as text, so the first zone added to a fresh server answers
            // "1".
            return new Minolin.Time.Framework.Result { IsSucceeded = true, Value = Zones.Count.ToString() };
        }
    }

    public class ProxyTests : IDisposable
    {
        private readonly OrganizationServer server = new OrganizationServer();
        private readonly ServiceHost host;
        private readonly OrganizationServiceClient client;

        public ProxyTests()
        {
            // Port 0 lets the system choose a free port; the listener is stopped again so the host
            // can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Host and client are both given this one string, so their addresses always agree,
            // escaped space included.
            string address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/Web%20Services/OrganizationService.svc";
            listener.Stop();
            host = new ServiceHost(server);
            host.AddServiceEndpoint(typeof(IOrganizationServer), new BasicHttpBinding(), address);
            host.Open();
            client = new OrganizationServiceClient(new BasicHttpBinding(), new EndpointAddress(address));
        }

        public void Dispose()
        {
            // Abort rather than Close, so teardown neither waits for nor throws from a channel
            // left in a failed state.
            client.Abort();
            host.Abort();
        }

        /// <summary>
        /// The result is assigned on the callback thread and read after WaitOne returns, which
        /// orders the write before the read; a call that never completes fails the test after 30
        /// seconds.
        /// </summary>
        internal static TArgs Await<TArgs>(Action<EventHandler<TArgs>> subscribe, Action call)
        {
            TArgs result = default(TArgs);
            var done = new ManualResetEvent(false);
            subscribe((s, e) => { result = e; done.Set(); });
            call();
            Assert.True(done.WaitOne(TimeSpan.FromSeconds(30)), "no Completed event");
            return result;
        }

        [Fact]
        public void AddedZoneComesBackThroughTheClientsCompletedEvents()
        {
            var added = Await<AddZoneCompletedEventArgs>(h => client.AddZoneCompleted += h,
                () => client.AddZoneAsync(new byte[] { 1 }, new Zone { ZoneName = "North", OrganizationID = 2, ZoneID = 8 }));
            Assert.True(added.Result.IsSucceeded);
            // xUnit creates a new ProxyTests, and so a new server, for each test, which is why the
            // count here is "1".
            Assert.Equal("1", added.Result.Value);

            var listed = Await<GetAuthorizedZonesCompletedEventArgs>(h => client.GetAuthorizedZonesCompleted += h,
                () => client.GetAuthorizedZonesAsync(new byte[] { 1 }));
            // Only the zone just added comes back, and each of its fields shows that the member
            // crossed to the server and back.
            var zone = Assert.Single(listed.Result);
            Assert.Equal("North", zone.ZoneName);
            Assert.Equal(2, zone.OrganizationID);
            Assert.Equal(8, zone.ZoneID);
        }

        [Fact]
        public void AFaultReachesTheCallerAsTheEventsError()
        {
            var failed = Await<AddZoneCompletedEventArgs>(h => client.AddZoneCompleted += h,
                () => client.AddZoneAsync(new byte[] { 1 }, new Zone()));
            Assert.NotNull(failed.Error);
            // Result on completion args that carry an Error throws TargetInvocationException
            // wrapping that Error.
            Assert.Throws<System.Reflection.TargetInvocationException>(() => failed.Result);
            // The server threw before adding, so nothing was stored.
            Assert.Empty(server.Zones);
        }
    }
}
