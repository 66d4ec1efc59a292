/*
 * Both tests load the VF600Server plug-in, point it at a loopback terminal from zkemkeeper's
 * Terminal.At, connect, and disconnect in a finally block. After Connect they poll ConnectionState
 * every 50 ms, up to 100 times (5 s), for ReadyToRun. The first records a punch while connected
 * and waits for TrafficReceived. The second stores punches before connecting and checks that
 * GetTraffics raises only those in the asked range. Ports 4370 and 4371 keep the two terminals'
 * punches apart.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Minolin.DeviceConsole.Service.PlugIn;
using zkemkeeper;
using ConnectionState = Solmevel.PlugInManagement.ConnectionState;
using Xunit;

namespace Minolin.DeviceConsole.VendorPlugIns.Tests
{
    public class ZKServerTests
    {
        /// <summary>
        /// A VF600 server connected for real-time traffic hands on a punch at its terminal.
        /// </summary>
        [Fact]
        public void VF600ServerRaisesTrafficReceivedForAPunchAtItsTerminal()
        {
            var device = PlugInFolder.Load("Minolin.DeviceConsole.PlugIn.VF600Server.dll").CreatePlugInInstance("VF600Server");
            device.SetParameterVaue("IPAddress", "127.0.0.1");
            device.SetParameterVaue("Port", "4370");
            device.RealTimeTraffic = true;
            var received = new ManualResetEventSlim();
            TrafficData traffic = null;
            // traffic is assigned before Set, so after Wait returns true the test reads the
            // punch's data.
            device.TrafficReceived += (s, e) => { traffic = e?.TrafficData; received.Set(); };
            device.Connect();
            try
            {
                // Leaves the loop early once ready. The assert below catches a device still not
                // ready after 5 s.
                for (var i = 0; i < 100 && device.ConnectionState != ConnectionState.ReadyToRun; i++)
                    Thread.Sleep(50);
                Assert.Equal(ConnectionState.ReadyToRun, device.ConnectionState);
                var time = new DateTime(2025, 3, 20, 8, 30, 0);
                Terminal.At("127.0.0.1", 4370).Punch("1001", 0, 1, time);

                // A 5 s wait for the punch to come through TrafficReceived.
                Assert.True(received.Wait(5000));
                Assert.Equal(1001L, traffic.EmployeeCode);
                Assert.Equal(time, traffic.TrafficDate);
            }
            finally
            {
                device.Disconnect();
            }
        }

        [Fact]
        public void VF600ServerReadsOnlyTheTrafficsInTheAskedRange()
        {
            var day = new DateTime(2025, 3, 20);
            var terminal = Terminal.At("127.0.0.1", 4371);
            // Punches at 23:00 the day before, 08:00, 09:00 and midnight the next day; only 08:00
            // and 09:00 fall in the 00:00 to 12:00 range asked below.
            terminal.Punch("1001", 0, 1, day.AddHours(-1));
            terminal.Punch("1002", 0, 1, day.AddHours(8));
            terminal.Punch("1003", 0, 1, day.AddHours(9));
            terminal.Punch("1004", 0, 1, day.AddDays(1));
            var device = PlugInFolder.Load("Minolin.DeviceConsole.PlugIn.VF600Server.dll").CreatePlugInInstance("VF600Server");
            device.SetParameterVaue("IPAddress", "127.0.0.1");
            device.SetParameterVaue("Port", "4371");
            var codes = new List<long?>();
            // Events without traffic data are skipped so that only employee codes are collected.
            device.TrafficReceived += (s, e) => { if (e?.TrafficData != null) codes.Add(e.TrafficData.EmployeeCode); };
            device.Connect();
            try
            {
                for (var i = 0; i < 100 && device.ConnectionState != ConnectionState.ReadyToRun; i++)
                    Thread.Sleep(50);

                device.GetTraffics(day, day.AddHours(12), LogType.All);
                // The assert runs right after GetTraffics, so it depends on the events being
                // raised before that call returns.
                Assert.Equal(new long?[] { 1002, 1003 }, codes);
            }
            finally
            {
                device.Disconnect();
            }
        }
    }
}
