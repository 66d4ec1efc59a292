/*
 * Drives the Talrilia fingerprint service's OcxHostForm and the UI's TalriliaDevice against
 * terminals seeded with punches at a loopback port. A scheduled pull turns each seeded punch into
 * a Traffic handed to a callback, and a live log event reaches the form's subscribers. A device
 * download keeps only the punches inside a day range. The last two tests check the in/out mode
 * mapping: one through a public static method, one reached by reflection on the service class.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using AxFPCLOCK_SVRLib;
using Minolin.Talrilia.Fingerprint.IPC;
using Minolin.Talrilia.Fingerprint.Service;
using Solmevel;
using Xunit;

namespace Minolin.DeviceManagers.Tests
{
    /// <summary>
    /// 071: its service's scheduled pull and live receive (the OCX host form), and its UI's device
    /// class, against the Talrilia stand-in terminals. Both hold Windows Forms controls, which under
    /// Mono need an X display (the shared Display fixture).
    /// </summary>
    [Collection("Display")]
    public class TalriliaTests
    {
        /// <summary>
        /// The port is narrowed to ushort, so test ports must stay below 65536. deviceTypeID
        /// defaults to 0, the first type in the mapping that DeviceTypesMapTheirInOutModes checks.
        /// </summary>
        private static DeviceEntity Device(uint id, int port, int deviceTypeID = 0)
        {
            return new DeviceEntity { ID = id, Name = "Gate", IpAddress = IPv4.Parse("127.0.0.1"), Port = (ushort)port, DeviceTypeID = deviceTypeID };
        }

        [Fact]
        public void ScheduledPullReadsTheTerminalLogIntoTraffic()
        {
            // This port must match the one given to Device below, because GetTraffics reaches the
            // terminal through the entity's address and port.
            var terminal = FP_CLOCKLib.Terminal.At("127.0.0.1", 15005);
            terminal.Punch(1001, 0, 1, new DateTime(2024, 3, 7, 8, 14, 37));
            terminal.Punch(1002, 1, 1, new DateTime(2024, 3, 7, 17, 2, 5));
            // traffics.Add is the per-record callback, and the index checks below assume the
            // records arrive in punch order.
            var traffics = new List<Traffic>();

            using (var form = new OcxHostForm())
                Assert.True(form.GetTraffics(Device(4, 15005), traffics.Add));

            Assert.Equal(2, traffics.Count);
            Assert.Equal(1001, traffics[0].PersonelCode);
            Assert.Equal(new DateTime(2024, 3, 7, 8, 14, 37), traffics[0].DateTime);
            // DeviceID comes from the entity (4), not from anything stored on the terminal.
            Assert.Equal(4u, traffics[0].DeviceID);
            // A Talrilia clock's in/out mode 0 and 1 are the program's codes 1 and 2: Enter and Exit.
            Assert.Equal(TrafficType.Enter, traffics[0].TrafficType);
            Assert.Equal(TrafficType.Exit, traffics[1].TrafficType);
            // The pull leaves the terminal enabled once it has finished.
            Assert.True(terminal.Enabled);
        }

        [Fact]
        public void PullThatFailsOnARecordEnablesTheTerminalAgain()
        {
            var terminal = FP_CLOCKLib.Terminal.At("127.0.0.1", 15009);
            terminal.Punch(1001, 0, 1, new DateTime(2024, 3, 7, 8, 14, 37));

            using (var form = new OcxHostForm())
                Assert.False(form.GetTraffics(Device(8, 15009), n => throw new InvalidOperationException("insert failed")));

            // The terminal is enabled again even though the pull stopped on a failed record.
            Assert.True(terminal.Enabled);
        }

        [Fact]
        public void ReceivedLogIsHandedOnThenAcknowledged()
        {
            using (var form = new OcxHostForm())
            {
                var received = new List<int>();
                form.OnReceiveGLogData += (s, e) => received.Add(e.anSEnrollNumber);

                // The returned count is 0 only if the form answered the event after passing the
                // log on to its subscriber.
                var unanswered = AxFPCLOCK_Svr.Send(new _DFPCLOCK_SvrEvents_OnReceiveGLogDataEvent { astrDeviceIP = "127.0.0.1", vnDeviceID = 4, anSEnrollNumber = 1001, anVerifyMode = 1, anLogDate = DateTime.Now });

                Assert.Equal(new[] { 1001 }, received);
                Assert.Equal(0, unanswered);
            }
        }

        [Fact]
        public void DeviceDownloadKeepsTheChosenDays()
        {
            var terminal = FP_CLOCKLib.Terminal.At("127.0.0.1", 15007);
            terminal.Punch(1001, 0, 1, new DateTime(2024, 3, 6, 23, 59, 59));
            terminal.Punch(1002, 0, 1, new DateTime(2024, 3, 7, 8, 0, 0));
            terminal.Punch(1003, 1, 1, new DateTime(2024, 3, 8, 23, 59, 59));
            terminal.Punch(1004, 1, 1, new DateTime(2024, 3, 9, 0, 0, 0));
            var entity = Device(6, 15007);
            // The device connects by itself after construction; the test waits for
            // OnConnectionStateChanged before it asks for traffic.
            var device = new TalriliaDevice(null, entity);
            var connected = new ManualResetEventSlim();
            var done = new ManualResetEventSlim();
            OnGetNewTrafficEventArgs result = null;
            device.OnConnectionStateChanged += (s, e) => connected.Set();
            device.OnGetTrafficsCompleted += (s, e) => { result = e; done.Set(); };
            try
            {
                Assert.True(connected.Wait(5000));

                // The punches one second before the start day and at midnight after the end day
                // are left out. The punch at the last second of the end day is kept, so the whole
                // end day is included.
                device.GetTrafficsAsync(new DateTime(2024, 3, 7), new DateTime(2024, 3, 8), "state");

                Assert.True(done.Wait(5000));
                Assert.Equal(ActionResult.Success, result.Result);
                // The user state passes through to the completion event unchanged.
                Assert.Equal("state", result.UserState);
                Assert.Equal(new long[] { 1002, 1003 }, result.Traffics.ConvertAll(n => n.PersonelCode));
            }
            finally
            {
                // The device's timer is stopped in finally, so it cannot keep running into later
                // tests when an assertion fails.
                device.StopTimer();
            }
        }

        [Fact]
        public void DeviceTypesMapTheirInOutModes()
        {
            var traffic = new Traffic();

            // Talrilia (0) counts from 0, so mode 2 is code 3.
            TalriliaDevice.InitializeTraffic(traffic, 1, 2, 0);
            Assert.Equal(TrafficType.Mission, traffic.TrafficType);
            Assert.Equal(2, traffic.TrafficTypeCode);
            // Welnebex (1) gives the code itself.
            TalriliaDevice.InitializeTraffic(traffic, 1, 2, 1);
            Assert.Equal(TrafficType.Exit, traffic.TrafficType);
            // Welnebex Face (2) swaps 3 and 4, then counts from 0.
            TalriliaDevice.InitializeTraffic(traffic, 1, 3, 2);
            Assert.Equal(TrafficType.ServiceDelay, traffic.TrafficType);
            TalriliaDevice.InitializeTraffic(traffic, 1, 4, 2);
            Assert.Equal(TrafficType.Vacation, traffic.TrafficType);
            // A code the lookup lacks.
            TalriliaDevice.InitializeTraffic(traffic, 1, 40, 0);
            // Mode 40 has no entry in the lookup, and it falls back to AccessDenied.
            Assert.Equal(TrafficType.AccessDenied, traffic.TrafficType);
        }

        [Fact]
        public void LiveVerifyModeCountsModuloEight()
        {
            // GetMethod with no binding flags finds only public methods, so ConvertToInOutMode
            // must stay public and static (Invoke is called with a null target).
            var convert = typeof(OcxHostForm).Assembly.GetType("Minolin.Talrilia.Fingerprint.Service.MinolinTalriliaFingerprintService").GetMethod("ConvertToInOutMode");
            Func<int, TrafficType> mode = n => (TrafficType)convert.Invoke(null, new object[] { n, 1 });

            // 9 % 8 is 1, so 9 gives the same Enter as mode 1.
            Assert.Equal(TrafficType.Enter, mode(9));
            Assert.Equal(TrafficType.Exit, mode(2));
            Assert.Equal(TrafficType.Vacation, mode(3));
            Assert.Equal(TrafficType.Vacation, mode(6));
            // C#'s % keeps the sign, so -1 % 8 is -1, which has no mapping and gives Normal.
            Assert.Equal(TrafficType.Normal, mode(-1));
        }
    }
}
