/*
 * Exercises the ZKSeries plug-in loaded by TimeAttendanceDevicePlugInFactory. One test checks the
 * unique key and duplicate check built from IPAddress and Port; the other downloads logs from a
 * zkemkeeper Terminal. Both tests call QueryPlugIns before CreatePlugInInstance and dispose the
 * instance at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Minolin.Time.Device.Service.PlugIn;
using Solmevel.PlugInManagement;
using Xunit;

namespace Minolin.TimeServices.Tests
{
    public class ZKPlugInTests
    {
        [Fact]
        public void AnotherDeviceOnTheSameAddressIsADuplicate()
        {
            var factory = new TimeAttendanceDevicePlugInFactory();
            factory.QueryPlugIns();
            using (var plugIn = factory.CreatePlugInInstance("ZKSeries"))
            {
                plugIn.SetParameterVaue("IPAddress", "127.0.0.1");
                plugIn.SetParameterVaue("Port", "4370");
                // The key is the IP address and the port joined by a colon.
                Assert.Equal("127.0.0.1:4370", plugIn.UniqueKey);
                var others = new DataTable();
                others.Columns.Add("IPAddress");
                others.Columns.Add("Port");
                // The same address on another port is no duplicate, so there are no results. Once
                // a row with the same address and port is added, exactly one Duplicate comes back.
                others.Rows.Add("127.0.0.1", "4371");
                List<ParameterCheckResult> results;
                plugIn.CheckParameter(others, out results);
                Assert.Empty(results);
                others.Rows.Add("127.0.0.1", "4370");
                plugIn.CheckParameter(others, out results);
                Assert.Equal(CheckResult.Duplicate, Assert.Single(results).Result);
            }
        }

        [Fact]
        public void LogDownloadSkipsARecordThatFailsToConvertAndEnablesTheTerminal()
        {
            // Port 4372 keeps this Terminal apart from the ports the other tests use. User "A17"
            // is not a number and is expected to be skipped, which leaves only 1004.
            var terminal = zkemkeeper.Terminal.At("127.0.0.1", 4372);
            terminal.Punch("A17", 0, 1, new DateTime(2024, 3, 7, 8, 0, 0));
            terminal.Punch("1004", 1, 1, new DateTime(2024, 3, 7, 8, 5, 0));
            var factory = new TimeAttendanceDevicePlugInFactory();
            factory.QueryPlugIns();
            using (var plugIn = factory.CreatePlugInInstance("ZKSeries"))
            {
                plugIn.SetParameterVaue("IPAddress", "127.0.0.1");
                plugIn.SetParameterVaue("Port", "4372");
                plugIn.Connect();
                // Waits up to 50 × 100 ms, about 5 seconds, for the plug-in to connect before
                // downloading.
                for (int i = 0; i < 50 && plugIn.ConnectionState != Solmevel.PlugInManagement.ConnectionState.Connected; i++)
                    System.Threading.Thread.Sleep(100);
                int? userID = null;
                DateTime? from = null, to = null;
                var logType = default(Minolin.Time.Device.Service.LogType);

                plugIn.GetTrafficLogs(ref userID, ref from, ref to, ref logType, out TrafficLog[] logs);

                Assert.Equal(1004, Assert.Single(logs).UserID);
                // The terminal is expected to be enabled again after the download, even though one
                // record failed to convert.
                Assert.True(terminal.Enabled);
            }
        }
    }
}
