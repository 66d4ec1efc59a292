/*
 * Runs the device service end to end. TestTarget plays the web back end over WCF, and
 * DeviceServiceFixture hosts it. The fixture starts the service through its protected OnStart and
 * waits until device 7 reports Connected. DeviceServiceTests then drives the service through
 * DeviceManager. Punches recorded on the zkemkeeper Terminal reach TestTarget.Notify, and the
 * tests read them from static lists. The fixture is shared by every test in the class, so all of
 * them see the two punches it records and the device it lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using Minolin.Time.Device.Service;
using Xunit;
using zkemkeeper;

namespace Minolin.TimeServices.Tests
{
    /// <summary>
    /// The web back end's side as the device service sees it: the device list it hands out and
    /// what the service reports back.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class TestTarget : IDeviceServiceTarget
    {
        /// <summary>
        /// Static, so the host's single service instance and the tests share one set of lists.
        /// Devices is filled before the service starts; Traffic and States are filled by the
        /// service's calls.
        /// </summary>
        public static readonly List<DeviceInfo> Devices = new List<DeviceInfo>();
        public static readonly List<Tuple<int, TrafficLog>> Traffic = new List<Tuple<int, TrafficLog>>();
        public static readonly List<Tuple<int, DeviceConnectionState>> States = new List<Tuple<int, DeviceConnectionState>>();

        public bool Notify(int deviceID, TrafficLog data)
        {
            // ConcurrencyMode.Multiple allows calls on several threads at once, so writes to
            // Traffic and States are locked, and the tests take the same lock when reading
            // Traffic.
            lock (Traffic)
                Traffic.Add(Tuple.Create(deviceID, data));
            return true;
        }

        public void NotifyConnectionState(int deviceID, DeviceConnectionState state)
        {
            lock (States)
                States.Add(Tuple.Create(deviceID, state));
        }

        public List<DeviceInfo> GetActiveDevices()
        {
            // Returns the shared list itself, so the service sees the device the fixture added
            // before OnStart.
            return Devices;
        }

        public void SendMessage(string message, MessageType messageType)
        {
        }

        public void UpdateDeviceTraffic()
        {
        }
    }

    /// <summary>
    /// The device service as it runs: started as the service control manager starts it, with the
    /// ZK plug-in from PlugIns/ on a stand-in terminal, and a loopback target host from 079's
    /// factory in the web back end's place.
    /// </summary>
    public sealed class DeviceServiceFixture : IDisposable
    {
        /// <summary>
        /// TerminalPort is the port the Terminal listens on and also the device's Port parameter,
        /// so the ZK plug-in connects to this Terminal.
        /// </summary>
        public const int DeviceID = 7;
        public const int TerminalPort = 14370;
        public readonly Terminal Terminal = Terminal.At("127.0.0.1", TerminalPort);
        readonly ServiceHost prvTarget;
        readonly DeviceService prvService = new DeviceService();

        public DeviceServiceFixture()
        {
            TestTarget.Devices.Add(new DeviceInfo
            {
                DeviceID = DeviceID,
                PlugInKeyword = "ZKSeries",
                Parameters = new List<DeviceParameter>
                {
                    new DeviceParameter { Name = "IPAddress", Value = "127.0.0.1" },
                    new DeviceParameter { Name = "Port", Value = TerminalPort.ToString() }
                }
            });
            // Already in the terminal's log before the service connects.
            Terminal.Punch("41", 0, 1, new DateTime(2024, 3, 1, 7, 55, 0));
            // The second argument is the traffic type; the tests expect 0 back as Enter and 1 as
            // Exit. The 16:05 exit of user 42 is what the from-noon log query finds.
            Terminal.Punch("42", 1, 1, new DateTime(2024, 3, 1, 16, 5, 0));
            // Built as the web host builds it, from the service name of the .svc.
            prvTarget = (ServiceHost)new DeviceServiceTargetFactory().CreateServiceHost(typeof(TestTarget).FullName, new[] { new Uri("http://127.0.0.1:18888/WinServiceTargetService.svc") });
            // The target host is opened before OnStart, so it is listening when the service starts
            // and asks for devices.
            prvTarget.Open();
            Invoke("OnStart", new object[] { new string[0] });
            // Blocks until device 7 is reported connected, so no test runs before the plug-in
            // holds its connection.
            WaitFor(() => TestTarget.States.Contains(Tuple.Create(DeviceID, DeviceConnectionState.Connected)));
        }

        void Invoke(string method, object[] args)
        {
            // OnStart and OnStop are protected, so they are found as non-public instance methods
            // and invoked on the fixture's own service object.
            typeof(DeviceService).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(prvService, args);
        }

        public static void WaitFor(Func<bool> condition)
        {
            // Polls every 50 ms for at most 600 rounds, about 30 seconds, then asserts once more,
            // so a timeout fails the test.
            for (int i = 0; i < 600 && !condition(); i++)
                Thread.Sleep(50);
            Assert.True(condition());
        }

        public void Dispose()
        {
            // The service is stopped before the target host closes, so its last calls still find
            // the host open.
            Invoke("OnStop", new object[0]);
            prvTarget.Close();
        }
    }

    public class DeviceServiceTests : IClassFixture<DeviceServiceFixture>
    {
        readonly DeviceServiceFixture prvFixture;
        readonly IDeviceManager prvManager = new DeviceManager(false, "http://127.0.0.1:18891/hellopaliz");

        public DeviceServiceTests(DeviceServiceFixture fixture)
        {
            prvFixture = fixture;
        }

        [Fact]
        public void PunchAtTheTerminalReachesTheWebBackEnd()
        {
            prvFixture.Terminal.Punch("1234", 0, 1, new DateTime(2024, 3, 2, 8, 1, 30));
            // The lambda takes the Traffic lock because the host may append entries while the test
            // reads.
            DeviceServiceFixture.WaitFor(() => { lock (TestTarget.Traffic) return TestTarget.Traffic.Any(n => n.Item2.UserID == 1234); });
            Tuple<int, TrafficLog> sent;
            lock (TestTarget.Traffic)
                sent = TestTarget.Traffic.Single(n => n.Item2.UserID == 1234);
            Assert.Equal(DeviceServiceFixture.DeviceID, sent.Item1);
            Assert.Equal(TrafficType.Enter, sent.Item2.TrafficType);
            // The ZK plug-in drops the seconds.
            Assert.Equal(new DateTime(2024, 3, 2, 8, 1, 0), sent.Item2.TrafficDateTime);
        }

        [Fact]
        public void RequestsAreRoutedByDeviceID()
        {
            int[] ids;
            Assert.Equal(DeviceErrorType.NoError, prvManager.GetConnectedDevices(out ids));
            Assert.Equal(new[] { DeviceServiceFixture.DeviceID }, ids);
            UserInformation user;
            // Device 99 has no plug-in, and device 7 has no enrolled user 41 even though 41 has
            // punched, so the two calls fail with different errors.
            Assert.Equal(DeviceErrorType.PlugInWithDeviceIDNotFound, prvManager.GetUserInformation(99, 41, out user));
            Assert.Equal(DeviceErrorType.NotFound, prvManager.GetUserInformation(DeviceServiceFixture.DeviceID, 41, out user));
            // DeleteUsers answers per requested ID on a known device, two NotSupported for two
            // IDs, but gives a single PlugInWithDeviceIDNotFound for an unknown device.
            Assert.Equal(new[] { DeviceErrorType.NotSupported, DeviceErrorType.NotSupported }, prvManager.DeleteUsers(DeviceServiceFixture.DeviceID, new[] { 41, 42 }));
            Assert.Equal(new[] { DeviceErrorType.PlugInWithDeviceIDNotFound }, prvManager.DeleteUsers(99, new[] { 41 }));
        }

        [Fact]
        public void TrafficLogsAreReadFromTheTerminalFromTheGivenTime()
        {
            int? userID = null;
            // Starting at noon on the punches' day keeps the 16:05 exit of 42 and leaves out the
            // 07:55 entry of 41.
            DateTime? from = new DateTime(2024, 3, 1, 12, 0, 0), to = null;
            LogType logType = LogType.All;
            List<TrafficLog> logs;
            Assert.Equal(DeviceErrorType.NoError, prvManager.GetTrafficLogs(DeviceServiceFixture.DeviceID, ref userID, ref from, ref to, ref logType, out logs));
            var log = logs.Single(n => n.UserID == 42);
            Assert.Equal(TrafficType.Exit, log.TrafficType);
            Assert.DoesNotContain(logs, n => n.UserID == 41);
        }

        [Fact]
        public void FactoryRefusesATypeThatIsNoTarget()
        {
            // typeof(object) is no service target, and the factory throws instead of building a
            // host.
            Assert.Throws<InvalidOperationException>(() => new DeviceServiceTargetFactory().CreateServiceHost(typeof(object).FullName, new[] { new Uri("http://127.0.0.1:18889/x.svc") }));
        }
    }
}
