/*
 * Tests the ZK client service. DeviceItem reads logs from zkemkeeper terminals seeded at a
 * loopback port and receives their live punches. The tests also cover ZkWinService's text export,
 * its log timer after a failed database open, and Utility's in/out mapping. The static constructor
 * sets Program's logger and traffic type lookup once, through reflection. Each DeviceItem test
 * starts the item, polls up to five seconds for Connected, and stops the item in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Minolin.ZK.DeviceManager.Client.Common;
using Minolin.ZK.DeviceManager.Client.Common.Ipc;
using Minolin.ZK.DeviceManager.Client.Service;
using Solmevel;
using Xunit;

namespace Minolin.DeviceManagers.Tests
{
    /// <summary>
    /// 026's service side: a device of its settings read through the zkemkeeper stand-in, and its text export.
    /// </summary>
    public class ZkClientTests
    {
        /// <summary>
        /// Runs once, before the first test of the class. Logger and PopulateTrafficTypeLookup are
        /// static and non-public on Program, so reflection is the only way to reach them from here.
        /// </summary>
        static ZkClientTests()
        {
            var program = typeof(ZkWinService).Assembly.GetType("Minolin.ZK.DeviceManager.Client.Program");
            program.GetField("Logger", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Logger("Minolin.ZK.DeviceManager.Client"));
            program.GetMethod("PopulateTrafficTypeLookup", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        /// <summary>
        /// A device as the settings file gives it back: DeviceData's constructor and setters reach its
        /// WPF list state (Visibility), which does not load under Mono.
        /// </summary>
        private static DeviceData Device(string ip, int port)
        {
            // GetUninitializedObject skips DeviceData's constructor, so the values are written
            // straight into DataEntity's private store.
            var device = (DeviceData)FormatterServices.GetUninitializedObject(typeof(DeviceData));
            typeof(DataEntity).GetField("prvValues", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(device,
                new EntityValueDictionary { { "DeviceID", 3 }, { "Name", "Gate" }, { "IPAddress", (IPv4?)IPv4.Parse(ip) }, { "Port", (ushort?)port } });
            return device;
        }

        [Fact]
        public void LogsAreReadFromTheTerminal()
        {
            // Port 14370 must match the Device built below; each test here uses its own port.
            var terminal = zkemkeeper.Terminal.At("127.0.0.1", 14370);
            terminal.Punch("1001", 0, 1, new DateTime(2024, 3, 7, 8, 14, 37));
            // This punch's 15 comes back as VerifyMode.Face in the assertions below.
            terminal.Punch("1002", 1, 15, new DateTime(2024, 3, 8, 17, 2, 0));
            var item = new DeviceItem(Device("127.0.0.1", 14370));
            item.Start();
            try
            {
                // Polls at most 50 times at 100 ms, about 5 s. If the item never connects, the
                // test still goes on to the read below.
                for (int i = 0; i < 50 && item.ConnectionState != Minolin.ZK.DeviceManager.Client.Common.ConnectionState.Connected; i++)
                    System.Threading.Thread.Sleep(100);
                var logs = new List<AttendanceLog>();

                // The from-date is the second punch's day, so the first punch, a day earlier, is
                // skipped. Null leaves the range open at its end.
                var result = item.GetAttendanceLogs(new DateTime(2024, 3, 8), null, n => { logs.Add(n); return true; });

                Assert.Equal(OperationResult.Success, result);
                var log = Assert.Single(logs);
                Assert.Equal(1002, log.UserID);
                // DeviceID 3 comes from the settings values, not from the terminal.
                Assert.Equal(3, log.DeviceID);
                Assert.Equal(new DateTime(2024, 3, 8, 17, 2, 0), log.DateTime);
                Assert.Equal(VerifyMode.Face, log.VerifyMode);
            }
            finally
            {
                item.Stop();
            }
        }

        [Fact]
        public void LogsAfterARecordThatFailsToConvertAreStillRead()
        {
            var terminal = zkemkeeper.Terminal.At("127.0.0.1", 14372);
            // The user ID A17 is not a number, so this record fails to convert. The read still
            // goes on to 1004, and the result is DataError.
            terminal.Punch("A17", 0, 1, new DateTime(2024, 3, 7, 8, 0, 0));
            terminal.Punch("1004", 0, 1, new DateTime(2024, 3, 7, 8, 5, 0));
            var item = new DeviceItem(Device("127.0.0.1", 14372));
            item.Start();
            try
            {
                for (int i = 0; i < 50 && item.ConnectionState != Minolin.ZK.DeviceManager.Client.Common.ConnectionState.Connected; i++)
                    System.Threading.Thread.Sleep(100);
                var logs = new List<AttendanceLog>();

                var result = item.GetAttendanceLogs(null, null, n => { logs.Add(n); return true; });

                Assert.Equal(OperationResult.DataError, result);
                Assert.Equal(1004, Assert.Single(logs).UserID);
            }
            finally
            {
                item.Stop();
            }
        }

        [Fact]
        public void LivePunchReachesTheHandler()
        {
            var item = new DeviceItem(Device("127.0.0.1", 14371));
            var received = new System.Threading.ManualResetEventSlim();
            AttendanceLog log = null;
            // The handler is attached before Start, so a punch that arrives right after connecting
            // is not missed.
            item.OnAttendanceLog += (s, e) => { log = e.Log; received.Set(); };
            item.Start();
            try
            {
                for (int i = 0; i < 50 && item.ConnectionState != Minolin.ZK.DeviceManager.Client.Common.ConnectionState.Connected; i++)
                    System.Threading.Thread.Sleep(100);

                // Punching after the item has connected is what raises OnAttendanceLog.
                zkemkeeper.Terminal.At("127.0.0.1", 14371).Punch("1003", 1, 1, new DateTime(2024, 3, 9, 7, 55, 0));

                Assert.True(received.Wait(5000));
                Assert.Equal(1003, log.UserID);
                Assert.Equal(new DateTime(2024, 3, 9, 7, 55, 0), log.DateTime);
            }
            finally
            {
                item.Stop();
            }
        }

        [Fact]
        public void TrafficIsWrittenInTheExportFormat()
        {
            var table = new DataTable();
            table.Columns.Add("Date", typeof(int));
            table.Columns.Add("Time", typeof(int));
            table.Columns.Add("CardID", typeof(long));
            table.Columns.Add("InOutType", typeof(byte));
            table.Columns.Add("DeviceName", typeof(string));
            // Date and time are integers without separators. The card number has eleven digits,
            // and "Gate " has a trailing space that the expected line drops.
            var row = table.Rows.Add(240307, 81437, 12345678901L, (byte)0x01, "Gate ");
            var file = AppDomain.CurrentDomain.BaseDirectory + "AttendanceLogs.txt";
            // The file is deleted first, so the assertion sees only the line this row writes.
            File.Delete(file);
            // The export format is a setting of the program's configuration: its second format here.
            var settings = (System.Configuration.ApplicationSettingsBase)typeof(ZkWinService).Assembly.GetType("Minolin.ZK.DeviceManager.Client.Properties.Settings")
                .GetProperty("Default", BindingFlags.Public | BindingFlags.Static).GetValue(null);
            settings["ExportType"] = (byte)2;

            // AddTextLog is a private instance method, so it is invoked on a fresh service through
            // reflection.
            typeof(ZkWinService).GetMethod("AddTextLog", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new ZkWinService(), new object[] { row });

            // Card number cut to its last ten digits, time, Shamsi date 1402/12/17, in/out code in hex.
            Assert.Equal("\"2345678901\",\"08:14:37\",\"1402/12/17\",\"01\",\"08\",\"Gate\"" + Environment.NewLine, File.ReadAllText(file));
        }

        [Fact]
        public void ServiceModeKeepsItsCodeInTheCentralTable()
        {
            // Service maps to 202, and mapping 202 back gives Service again.
            Assert.Equal(202, Utility.ConvertInOut(InOutMode.Service));
            Assert.Equal(InOutMode.Service, Utility.ConvertInOut(Utility.ConvertInOut(InOutMode.Service)));
        }

        [Fact]
        public void TextExportGoesOnAfterTheDatabaseWasUnreachable()
        {
            var settings = (System.Configuration.ApplicationSettingsBase)typeof(ZkWinService).Assembly.GetType("Minolin.ZK.DeviceManager.Client.Properties.Settings")
                .GetProperty("Default", BindingFlags.Public | BindingFlags.Static).GetValue(null);
            settings["OnlineAttendancePeriod"] = 1;
            var service = new ZkWinService();
            var rearmed = new System.Threading.ManualResetEventSlim();
            // A Timer made with the one-argument constructor has an infinite due time. rearmed is
            // therefore set only if UpdateFile calls Change on prvLogTimer.
            typeof(ZkWinService).GetField("prvLogTimer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(service, new System.Threading.Timer(n => rearmed.Set()));

            // No connection string is set, so opening the database fails.
            typeof(ZkWinService).GetMethod("UpdateFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { null });

            // The timer is re-armed, so the export goes on after the database open failed.
            Assert.True(rearmed.Wait(5000));
        }
    }
}
