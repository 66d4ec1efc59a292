/*
 * Runs the push server on a free loopback port with the service's handler methods bound to its
 * events, then drives it with plain HTTP requests through Send and checks the replies, the events
 * raised or the service's own results. xunit builds a new instance of the class for each test, so
 * each test gets its own service, server and client, while ApplicationSettings.Instance stays
 * shared among them. Two tests open an extra server on a sub-path of the same address to read an
 * event directly, and the device-clock test puts a device into the service's private lists by
 * reflection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Minolin.ZK.DeviceManager.Server.Common;
using Minolin.ZK.DeviceManager.Server.Common.Ipc;
using Minolin.ZK.DeviceManager.Server.Service;
using Solmevel;
using DeviceData = Minolin.ZK.DeviceManager.Server.UI.Model.DeviceData;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Minolin.DeviceManagers.Tests
{
    /// <summary>
    /// 027's push server on a loopback port, joined to the service's handlers as ZkWinService.OnStart joins them.
    /// </summary>
    public class ZkServerTests : IDisposable
    {
        private readonly ZKTService prvServer;
        private readonly ZkWinService prvService;
        private readonly HttpClient prvClient;
        private readonly string prvAddress;

        public ZkServerTests()
        {
            // Program's Logger is a non-public static field, so reflection fills it; this is done
            // before ZkWinService is constructed.
            var program = typeof(ZkWinService).Assembly.GetType("Minolin.ZK.DeviceManager.Server.Program");
            program.GetField("Logger", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Solmevel.Logger("Minolin.ZK.DeviceManager.Server"));
            // No device is registered here: the settings' device entity (UI.Model.DeviceData) holds a WPF
            // Visibility, which does not load under Mono.
            ApplicationSettings.Instance.LoadData();
            prvService = new ZkWinService();
            // Waited on synchronously, so the service's device lists are filled from the settings,
            // which hold no device, before any request is sent.
            prvService.UpdateDevices().Wait();

            // Port 0 lets the OS pick a free port; the listener is stopped right away so
            // ZKTService can bind the same number.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            prvAddress = "http://127.0.0.1:" + port;
            prvServer = new ZKTService(prvAddress, null);
            // Each named event gets the service's method "ZKTService_" + name; CreateDelegate
            // throws if such a method is missing or does not fit the event's handler type, so a
            // renamed handler fails every test here in the constructor.
            foreach (var name in new[] { "ConfigInfoRequired", "CommandRequired", "CommandResult", "AttendanceDataAvailable", "DeviceInfo" })
            {
                var e = typeof(ZKTService).GetEvent(name);
                e.AddEventHandler(prvServer, Delegate.CreateDelegate(e.EventHandlerType, prvService, "ZKTService_" + name));
            }
            // Opened only after all five handlers are attached, so every request reaches a server
            // that has them.
            prvServer.Open();
            prvClient = new HttpClient();
        }

        /// <summary>
        /// Closes only the main server and the client; the extra servers that some tests open are
        /// closed in their own finally blocks.
        /// </summary>
        public void Dispose()
        {
            prvClient.Dispose();
            prvServer.Close();
        }

        /// <summary>
        /// Sends one request to the running server and returns its status with the body read as
        /// text; a body, when given, goes as ASCII text/plain, and without one the request has no
        /// content.
        /// </summary>
        private async Task<(HttpStatusCode, string)> Send(HttpMethod method, string path, string body = null)
        {
            var request = new HttpRequestMessage(method, prvAddress + path);
            if (body != null)
                request.Content = new StringContent(body, Encoding.ASCII, "text/plain");
            var response = await prvClient.SendAsync(request);
            return (response.StatusCode, await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task AttendanceUploadIsParsedAndAcknowledged()
        {
            // A second server on the "/upload" sub-path of the same address, with only this test's
            // handler attached, lets the parsed rows be read straight from its event.
            var server = new ZKTService(prvAddress + "/upload", null);
            AttendanceData[] received = null;
            string serial = null;
            server.AttendanceDataAvailable += (s, e) => { serial = e.SerialNumber; received = e.Data; };
            server.Open();
            try
            {
                // Two tab-separated rows, each closed by a newline; the server answers "OK" and
                // raises one event holding both rows, with the SN query value as the serial
                // number.
                var (status, text) = await Send(HttpMethod.Post, "/upload/iclock/cdata?SN=SN1&table=ATTLOG&Stamp=9999",
                    "1001\t2024-03-07 08:14:37\t0\t1\t0\n1002\t2024-03-07 17:02:00\t1\t4\t0\n");

                Assert.Equal(HttpStatusCode.OK, status);
                Assert.Equal("OK", text);
                Assert.Equal("SN1", serial);
                Assert.Equal(2, received.Length);
                // The second row traced: user 1002 at 17:02:00, its third field 1 comes back as
                // CheckOut and its fourth field 4 as FaceAndFingerprintAndPassword; the first
                // row's 1 in that fourth place gives Fingerprint.
                var log = prvService.ConvertToAttendanceLog(received[1], 1);
                Assert.Equal(1002, log.UserID);
                Assert.Equal(new DateTime(2024, 3, 7, 17, 2, 0), log.DateTime);
                Assert.Equal(InOutMode.CheckOut, log.InOutMode);
                Assert.Equal(VerifyMode.FaceAndFingerprintAndPassword, log.VerifyMode);
                Assert.Equal(VerifyMode.Fingerprint, prvService.ConvertToAttendanceLog(received[0], 1).VerifyMode);
            }
            finally
            {
                server.Close();
            }
        }

        [Fact]
        public async Task UnknownTableIsAcknowledgedWithoutData()
        {
            // A table name the server does not handle still gets status 200 and the body "OK".
            var (status, text) = await Send(HttpMethod.Post, "/iclock/cdata?SN=SN1&table=NOSUCH&Stamp=1", "x\n");

            Assert.Equal(HttpStatusCode.OK, status);
            Assert.Equal("OK", text);
        }

        [Fact]
        public async Task FingerprintTemplateUploadIsAcknowledged()
        {
            // One FP line of tab-separated KEY=value pairs; only the acknowledgement is checked.
            var (status, text) = await Send(HttpMethod.Post, "/iclock/cdata?SN=SN1&table=FINGERTMP&Stamp=1", "FP PIN=1001\tFID=0\tSize=4\tValid=1\tTMP=QUJD\n");

            Assert.Equal(HttpStatusCode.OK, status);
            Assert.Equal("OK", text);
        }

        [Fact]
        public async Task DeviceInfoWithoutTheFaceFieldsIsRead()
        {
            // As in the upload test, a server on its own sub-path with only this handler attached.
            var server = new ZKTService(prvAddress + "/info", null);
            DeviceInfoEventArgs info = null;
            server.DeviceInfo += (s, e) => info = e;
            server.Open();
            try
            {
                // INFO carries seven comma-separated values, with %20 as the space after Ver; the
                // fourth, 340, lands in AttendanceRecordCount and the seventh, "7", in
                // FaceVersion, while FingerprintDownloadSupported, given no value, stays null.
                await Send(HttpMethod.Get, "/info/iclock/getrequest?SN=SN1&INFO=Ver%206.60,12,5,340,127.0.0.1,10,7");

                Assert.Equal(340, info.AttendanceRecordCount);
                Assert.Equal("7", info.FaceVersion);
                Assert.Null(info.FingerprintDownloadSupported);
            }
            finally
            {
                server.Close();
            }
        }

        [Fact]
        public void AttendanceLogKeepsItsFieldsOverTheContract()
        {
            var log = new AttendanceLog { DeviceID = 7, UserID = 1002, InOutMode = InOutMode.CheckOut, VerifyMode = VerifyMode.Fingerprint, DateTime = new DateTime(2024, 3, 7, 17, 2, 0), IsChecked = true };
            // Round-trips one log inside a TrafficResult through DataContractSerializer; each
            // checked field has to survive both the write and the read.
            var serializer = new DataContractSerializer(typeof(TrafficResult));
            var stream = new System.IO.MemoryStream();
            serializer.WriteObject(stream, new TrafficResult { Result = OperationResult.Success, AttendanceLogs = new List<AttendanceLog> { log } });
            // Rewound after writing, since ReadObject reads from the stream's current position.
            stream.Position = 0;

            var read = Assert.Single(((TrafficResult)serializer.ReadObject(stream)).AttendanceLogs);
            Assert.Equal(7, read.DeviceID);
            Assert.Equal(1002, read.UserID);
            Assert.Equal(InOutMode.CheckOut, read.InOutMode);
            Assert.Equal(VerifyMode.Fingerprint, read.VerifyMode);
            Assert.Equal(log.DateTime, read.DateTime);
            Assert.True(read.IsChecked);
        }

        [Fact]
        public void OtherVerifyModeStaysApartFromFaceFingerprintPasswordOverTheContract()
        {
            var serializer = new DataContractSerializer(typeof(TrafficResult));
            var stream = new System.IO.MemoryStream();
            // Two logs that differ only in VerifyMode; after the round trip the two values still
            // have to differ.
            serializer.WriteObject(stream, new TrafficResult { Result = OperationResult.Success, AttendanceLogs = new List<AttendanceLog> { new AttendanceLog { VerifyMode = VerifyMode.Other }, new AttendanceLog { VerifyMode = VerifyMode.FaceAndFingerprintAndPassword } } });
            stream.Position = 0;

            var read = ((TrafficResult)serializer.ReadObject(stream)).AttendanceLogs;
            Assert.NotEqual(read[0].VerifyMode, read[1].VerifyMode);
        }

        [Fact]
        public async Task UnregisteredDeviceIsRefused()
        {
            // No device is registered in this fixture, so both the upload and the options request
            // from serial OTHER get 401.
            var (upload, _) = await Send(HttpMethod.Post, "/iclock/cdata?SN=OTHER&table=ATTLOG&Stamp=1", "1\t2024-03-07 08:00:00\t0\t1\t0\n");
            var (options, _) = await Send(HttpMethod.Get, "/iclock/cdata?SN=OTHER&options=all&pushver=2.4.1&language=69");

            Assert.Equal(HttpStatusCode.Unauthorized, upload);
            Assert.Equal(HttpStatusCode.Unauthorized, options);
        }

        [Fact]
        public async Task ClearLogsOnAnUnknownDeviceIsNotConnected()
        {
            // The service knows no device 7, and ClearLogs reports NotConnected in its result.
            Assert.Equal(OperationResult.NotConnected, (await prvService.ClearLogs(7)).Result);
        }

        [Fact]
        public async Task DeviceClockIsNotRead()
        {
            Assert.Equal(OperationResult.Error, (await prvService.GetDeviceDateTime(7)).Result);
        }

        [Fact]
        public async Task DeviceClockIsSetThroughThePolledCommand()
        {
            // A device of the settings as the settings file gives it back (DeviceData's constructor reaches WPF,
            // which does not load under Mono), taken into the service's lists as OnStart takes it.
            var device = (DeviceData)FormatterServices.GetUninitializedObject(typeof(DeviceData));
            // DataEntity keeps its values in the private prvValues dictionary, so filling it gives
            // the device DeviceID 7 and SerialNumber "SN7" without running the constructor.
            typeof(DataEntity).GetField("prvValues", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(device, new EntityValueDictionary { { "DeviceID", 7 }, { "SerialNumber", "SN7" } });
            // The settings singleton outlives this test, so the finally block below removes the
            // device again.
            ApplicationSettings.Instance.Devices.Add(device);
            ((Dictionary<string, DeviceProfile>)typeof(ZkWinService).GetField("prvDevices", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(prvService)).Add("SN7", new DeviceProfile(7, 7000));
            ((Dictionary<string, ConcurrentQueue<DeviceCommand>>)typeof(ZkWinService).GetField("prvCommands", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(prvService)).Add("SN7", new ConcurrentQueue<DeviceCommand>());
            try
            {
                // The device polls once before the clock call is started.
                await Send(HttpMethod.Get, "/iclock/getrequest?SN=SN7");
                // Started without awaiting; the test completes it further down by answering as the
                // device.
                var call = prvService.SetDeviceDateTime(7, new DateTime(2024, 3, 7, 8, 14, 37));
                var text = "OK";
                // Polls every 100 ms, at most 50 times, until the answer is no longer the idle
                // "OK", that is, until the queued command is handed out.
                for (int i = 0; i < 50 && text == "OK"; i++)
                {
                    await Task.Delay(100);
                    (_, text) = await Send(HttpMethod.Get, "/iclock/getrequest?SN=SN7");
                }
                // The command comes as C:<id>:SET OPTION DateTime=<number>, ended by a newline;
                // the id between the first two colons is what the reply must echo.
                Assert.Matches("^C:[0-9]+:SET OPTION DateTime=777284077\n$", text);
                // The device's reply carries that ID with Return=0, which completes the pending
                // call with Success.
                await Send(HttpMethod.Post, "/iclock/devicecmd?SN=SN7", "ID=" + text.Split(':')[1] + "&Return=0&CMD=SET OPTION");

                // A bounded wait, so a call that never completes fails the test instead of hanging
                // it.
                Assert.True(call.Wait(10000));
                Assert.Equal(OperationResult.Success, call.Result.Result);
            }
            finally
            {
                // Only the settings entry is removed; the private lists belong to this test's own
                // service instance.
                ApplicationSettings.Instance.Devices.Remove(device);
            }
        }
    }
}
