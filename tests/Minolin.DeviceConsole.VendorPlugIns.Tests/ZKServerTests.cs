using System;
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
            device.TrafficReceived += (s, e) => { traffic = e?.TrafficData; received.Set(); };
            device.Connect();
            try
            {
                for (var i = 0; i < 100 && device.ConnectionState != ConnectionState.ReadyToRun; i++)
                    Thread.Sleep(50);
                Assert.Equal(ConnectionState.ReadyToRun, device.ConnectionState);
                var time = new DateTime(2025, 3, 20, 8, 30, 0);
                Terminal.At("127.0.0.1", 4370).Punch("1001", 0, 1, time);

                Assert.True(received.Wait(5000));
                Assert.Equal(1001L, traffic.EmployeeCode);
                Assert.Equal(time, traffic.TrafficDate);
            }
            finally
            {
                device.Disconnect();
            }
        }
    }
}
