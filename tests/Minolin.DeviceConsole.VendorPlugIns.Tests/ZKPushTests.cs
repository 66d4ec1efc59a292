/*
 * The first test opens the ZK push service at a loopback HTTP address on a free port and posts an
 * ATTLOG upload as a terminal would. The handler collects each upload and sets Result to Success,
 * and the test checks the plain "OK" reply and the parsed serial, stamp and records. The service
 * is closed in a finally block before the asserts. The second test checks how Convertors maps
 * verification modes, including two raw codes, to identification modes.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Minolin.DeviceConsole.PlugIn.ZK.PushSDK;
using Xunit;

namespace Minolin.DeviceConsole.VendorPlugIns.Tests
{
    public class ZKPushTests
    {
        static int FreePort()
        {
            // Binding port 0 makes the OS choose a free port, which is read back and released for
            // the service to use.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// A terminal uploads its attendance log to the push server the ZK plug-in opens at its
        /// ServerAddress setting.
        /// </summary>
        [Fact]
        public void PushServerTakesAnAttendanceUploadOnLoopbackAndRaisesIt()
        {
            var address = "http://127.0.0.1:" + FreePort();
            // The second constructor argument is null in this test.
            var service = new ZKTService(address, null);
            var uploads = new List<DataAvailableEventArgs<AttendanceData>>();
            // Setting Result to Success here goes with the "OK" reply asserted below.
            service.AttendanceDataAvailable += (s, e) => { uploads.Add(e); e.Result = Result.Success; };
            service.Open();
            string reply;
            try
            {
                using (var terminal = new WebClient())
                {
                    terminal.Headers[HttpRequestHeader.ContentType] = "text/plain";
                    // SN and Stamp in the query come back as SerialNumber and Stamp. Each
                    // tab-separated body line starts with the user ID and the time, and the
                    // ClockOut asserted below is taken from the first line.
                    reply = terminal.UploadString(address + "/iclock/cdata?SN=ZK0001&table=ATTLOG&Stamp=9999", "1001\t2025-03-20 08:30:00\t1\t15\t0\n1002\t2025-03-20 08:31:00\t0\t1\t0\n");
                }
            }
            finally
            {
                // Closed even if the upload throws, so the listener does not outlive the test.
                service.Close();
            }

            Assert.Equal("OK", reply);
            var upload = Assert.Single(uploads);
            Assert.Equal("ZK0001", upload.SerialNumber);
            Assert.Equal("9999", upload.Stamp);
            // Two body lines give two records in their original order.
            Assert.Equal(new[] { 1001L, 1002L }, Array.ConvertAll(upload.Data, n => n.UserID));
            Assert.Equal(new DateTime(2025, 3, 20, 8, 30, 0), upload.Data[0].DateTime);
            Assert.Equal(AttendanceType.ClockOut, upload.Data[0].Type);
        }

        [Fact]
        public void PasswordAndCardLogsKeepTheirIdentificationModes()
        {
            Assert.Equal(Service.PlugIn.IdentificationMode.Password, PlugIn.ZK.Convertors.IdentificationType(VerificationMode.Password));
            Assert.Equal(Service.PlugIn.IdentificationMode.Card, PlugIn.ZK.Convertors.IdentificationType(VerificationMode.Card));
            // Raw codes 0 and 4 must map to Password and Card like the named modes above.
            Assert.Equal(Service.PlugIn.IdentificationMode.Password, PlugIn.ZK.Convertors.IdentificationType(0));
            Assert.Equal(Service.PlugIn.IdentificationMode.Card, PlugIn.ZK.Convertors.IdentificationType(4));
        }
    }
}
