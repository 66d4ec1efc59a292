/*
 * Drives the Talrilia T601 and DFace plug-ins through Connected, which loads a fresh plug-in
 * folder, sets ID, address, port and an online port one above it, then connects. The T601 tests
 * write an employee and read it back, and overwrite an employee. Both real-time tests post a punch
 * record with AxRealSvrOcxTcp.Send to the online port and check the TrafficReceived data. Each
 * test uses its own device ID and port pair.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Minolin.DeviceConsole.Service.PlugIn;
using ConnectionState = Solmevel.PlugInManagement.ConnectionState;
using Xunit;

namespace Minolin.DeviceConsole.VendorPlugIns.Tests
{
    /// <summary>
    /// Same xunit collection as FactoryTests, so the two never run at the same time.
    /// </summary>
    [Collection("Display")]
    public class TalriliaTests
    {
        const string TalriliaFile = "Minolin.DeviceConsole.PlugIn.Talrilia.dll";
        const string DFaceFile = "Minolin.DeviceConsole.PlugIn.TalriliaDFace.dll";

        static IDevicePlugIn Connected(string file, string key, int deviceId, int port, bool realTime = false)
        {
            var device = PlugInFolder.Load(file).CreatePlugInInstance(key);
            device.SetParameterVaue("DeviceID", deviceId.ToString());
            device.SetParameterVaue("IPAddress", "127.0.0.1");
            device.SetParameterVaue("Port", port.ToString());
            device.SetParameterVaue("OnlinePort", (port + 1).ToString());
            ((DevicePlugIn)device).RealTimeTraffic = realTime;
            // Callers get the device after Connect; the T601 then reports Online and the DFace
            // reports Connected.
            device.Connect();
            return device;
        }

        /// <summary>
        /// Templates travel as an Int32 count, then each template's Int32 length and bytes.
        /// </summary>
        static byte[] Templates(params byte[][] templates)
        {
            // Example: templates of 8 and 4 bytes give a count of 2, then 8 and its eight bytes,
            // then 4 and its four bytes, 24 bytes in all; BinaryWriter writes each Int32 in
            // little-endian order.
            using (var stream = new MemoryStream())
            {
                var writer = new BinaryWriter(stream);
                writer.Write(templates.Length);
                foreach (var t in templates)
                {
                    writer.Write(t.Length);
                    writer.Write(t);
                }
                return stream.ToArray();
            }
        }

        [Fact]
        public void T601WritesAnEmployeeToTheTerminalAndReadsItBack()
        {
            var device = Connected(TalriliaFile, "T601", 1, 5105);
            Assert.Equal(ConnectionState.Online, device.ConnectionState);
            // Compared byte for byte after the read below, so the template framing must survive
            // the terminal unchanged.
            var finger = Templates(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, new byte[] { 9, 10, 11, 12 });
            var employee = new Employee
            {
                EmployeeCode = 1001,
                FullName = "Sara Karimi",
                IdentificationInfos = new List<IdentificationInfo>
                {
                    new IdentificationInfo { IdentificationType = DeviceIdentificationType.Finger, IdentificationData = finger },
                    new IdentificationInfo { IdentificationType = DeviceIdentificationType.Card, IdentificationData = CommonUtility.ConvertCardsToBinary(new[] { "0012AB34" }) },
                    new IdentificationInfo { IdentificationType = DeviceIdentificationType.Password, IdentificationData = Encoding.UTF8.GetBytes("4321") }
                }
            };

            // The first argument is false here and true in the overwrite test below.
            Assert.Equal(Result.Success, device.SetEmployee(false, employee));

            var summary = new List<Employee>();
            // The summary must list exactly one employee, the one just written.
            Assert.Equal(Result.Success, device.GetEmployeeSummaryInformations(summary.Add, false));
            Assert.Equal(1001L, Assert.Single(summary).EmployeeCode);
            var read = new List<Employee>();
            Assert.Equal(Result.Success, device.GetEmployees(new List<long> { 1001 }, e => { read.Add(e); return true; }));
            var back = Assert.Single(read);
            Assert.Equal("Sara Karimi", back.FullName);
            // Finger, card and password together read back as the combined mode
            // FinderOrCardOrPassword.
            Assert.Equal(IdentificationMode.FinderOrCardOrPassword, back.IdentificationType);
            var infos = back.IdentificationInfos.ToDictionary(n => n.IdentificationType, n => n.IdentificationData);
            Assert.Equal(finger, infos[DeviceIdentificationType.Finger]);
            // The card number makes the round trip through ConvertCardsToBinary and
            // ConvertCardsFromBinaryStrings.
            Assert.Equal(new[] { "0012AB34" }, CommonUtility.ConvertCardsFromBinaryStrings(infos[DeviceIdentificationType.Card]));
            Assert.Equal("4321", Encoding.UTF8.GetString(infos[DeviceIdentificationType.Password]));
        }

        [Fact]
        public void T601OverwritesAnEmployeeNotYetOnTheTerminal()
        {
            // Device 4 on port 5405 has had no employee written to it before this test.
            var device = Connected(TalriliaFile, "T601", 4, 5405);
            var employee = new Employee
            {
                EmployeeCode = 1004,
                FullName = "Reza Ahmadi",
                IdentificationInfos = new List<IdentificationInfo>
                {
                    new IdentificationInfo { IdentificationType = DeviceIdentificationType.Card, IdentificationData = CommonUtility.ConvertCardsToBinary(new[] { "0012AB35" }) }
                }
            };

            // true asks for an overwrite, and the test expects Success even though the terminal
            // holds no such employee yet.
            Assert.Equal(Result.Success, device.SetEmployee(true, employee));
        }

        [Fact]
        public void T601PunchReportedToTheOnlinePortIsRaisedAsTraffic()
        {
            var device = Connected(TalriliaFile, "T601", 3, 5305, realTime: true);
            var received = new List<TrafficData>();
            device.TrafficReceived += (s, e) => received.Add(e.TrafficData);
            // anSEnrollNumber is left at 0 for the first send.
            var record = new AxRealSvrOcxTcpLib._DRealSvrOcxTcpEvents_OnReceiveGLogDataEvent
            {
                astrDeviceIP = "127.0.0.1", anDevicePort = 5305, anDeviceID = 3, anVerifyMode = 9, anLogDate = new DateTime(2025, 3, 20, 17, 5, 42)
            };

            // Enroll number 0 is no one and is dropped.
            Assert.True(AxRealSvrOcxTcpLib.AxRealSvrOcxTcp.Send(5306, record));
            Assert.Empty(received);
            // The same record is sent again, now with a real enroll number.
            record.anSEnrollNumber = 3003;
            AxRealSvrOcxTcpLib.AxRealSvrOcxTcp.Send(5306, record);

            var traffic = Assert.Single(received);
            Assert.Equal(3003L, traffic.EmployeeCode);
            // 17:05:42 arrives as 17:05:00, with the seconds dropped.
            Assert.Equal(new DateTime(2025, 3, 20, 17, 5, 0), traffic.TrafficDate);
            // The verify mode modulo 8 is the traffic type: 9 is 1, Out.
            Assert.Equal(TrafficType.Out, traffic.TrafficType);
        }

        [Fact]
        public void DFacePunchReportedToTheOnlinePortIsRaisedAsTraffic()
        {
            var device = Connected(DFaceFile, "DFace", 7, 5205, realTime: true);
            Assert.Equal(ConnectionState.Connected, device.ConnectionState);
            var received = new List<TrafficData>();
            device.TrafficReceived += (s, e) => received.Add(e.TrafficData);

            // 5206 is the online port, one above the device port 5205.
            var sent = AxRealSvrOcxTcpLib.AxRealSvrOcxTcp.Send(5206, new AxRealSvrOcxTcpLib._DRealSvrOcxTcpEvents_OnReceiveGLogDataEvent
            {
                astrDeviceIP = "127.0.0.1", anDevicePort = 5205, anDeviceID = 7, anSEnrollNumber = 2002,
                anVerifyMode = 3, anInOutMode = 0, anLogDate = new DateTime(2025, 3, 20, 8, 30, 42), astrSerialNo = "DF1"
            });

            Assert.True(sent);
            var traffic = Assert.Single(received);
            Assert.Equal(2002L, traffic.EmployeeCode);
            // The seconds are dropped, as the terminal's stored logs are read.
            Assert.Equal(new DateTime(2025, 3, 20, 8, 30, 0), traffic.TrafficDate);
            // In-out mode 0 is expected as CheckInOut and verify mode 3 as Card.
            Assert.Equal(TrafficType.CheckInOut, traffic.TrafficType);
            Assert.Equal(IdentificationMode.Card, traffic.IdentificationType);
        }
    }
}
