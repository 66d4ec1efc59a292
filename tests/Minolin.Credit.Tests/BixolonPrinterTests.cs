using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Minolin.CreditManagement.Service.PlugIn;
using Xunit;

namespace Minolin.Credit.Tests
{
    /// <summary>
    /// The Bixolon plug-in loaded the way 040 loads printers, printing to a loopback TCP listener
    /// that stands in for the network printer.
    /// </summary>
    public class BixolonPrinterTests
    {
        private static IPrinterPlugIn CreatePrinter(int port)
        {
            var factory = new PrinterPlugInFactory(PlugInFactoryTests.PlugInFolder("Printer"));
            factory.QueryPlugIns();
            var printer = factory.CreatePlugInInstance("BixolonSeries");
            printer.IPAddress = "127.0.0.1";
            printer.Port = port;
            return printer;
        }

        /// <summary>
        /// Accepts one connection, writes the reply once the request has arrived and returns
        /// everything the plug-in sent until it closed the connection.
        /// </summary>
        private static Task<byte[]> ServeOnce(TcpListener listener, int requestLength, byte[] reply)
        {
            return Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    stream.ReadTimeout = 5000;
                    var received = new List<byte>();
                    var buffer = new byte[1024];
                    int read;
                    while (reply != null && received.Count < requestLength && (read = stream.Read(buffer, 0, buffer.Length)) > 0)
                        received.AddRange(buffer.Take(read));
                    if (reply != null)
                        stream.Write(reply, 0, reply.Length);
                    try
                    {
                        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                            received.AddRange(buffer.Take(read));
                    }
                    catch (IOException) { }
                    return received.ToArray();
                }
            });
        }

        /// <summary>
        /// Prints the text and returns the job the printer received.
        /// </summary>
        private static byte[] PrintJob(string text, bool lfcr, bool hasLogo)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var printer = CreatePrinter(((IPEndPoint)listener.LocalEndpoint).Port);
                var job = ServeOnce(listener, 0, null);
                printer.Print(text, lfcr, hasLogo);
                Assert.True(job.Wait(10000));
                return job.Result;
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void PrintsAReceiptAsOneEscPosJob()
        {
            var job = PrintJob("Card 1234\nTotal 5000", true, true);

            var expected = new List<byte> { 0x1C, 0x70, 0x01, 0x00 };
            expected.AddRange(System.Text.Encoding.ASCII.GetBytes("Card 1234"));
            expected.Add(0x0A);
            expected.AddRange(System.Text.Encoding.ASCII.GetBytes("Total 5000"));
            expected.Add(0x0A);
            expected.AddRange(new byte[] { 0x1D, 0x56, 0x41, 0x00 });
            Assert.Equal(expected.ToArray(), job);
        }

        [Fact]
        public void PrintsTheLetterAfterLamAlefAsAfterANonJoiningLetter()
        {
            // Lam alef beh: the ligature (0xF2) does not join forward, so beh takes 0x93, not
            // its joined final form 0x92. Glyphs go out right to left.
            var job = PrintJob("\u0644\u0627\u0628", true, false);

            Assert.Equal(new byte[] { 0x93, 0xF2, 0x0A, 0x1D, 0x56, 0x41, 0x00 }, job);
        }

        [Fact]
        public void ReadsThePrinterStatusFromItsStatusReply()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var printer = CreatePrinter(((IPEndPoint)listener.LocalEndpoint).Port);

                // Status transmission (bit 3 of the first byte) with cover open, a jam and the
                // roll near its end and empty.
                var job = ServeOnce(listener, 3, new byte[] { 0x28, 0x0C, 0x0F, 0x00 });
                var status = printer.GetPrinterStatus();
                Assert.True(job.Wait(10000));
                Assert.Equal(new byte[] { 0x1D, 0x61, 0x01, 0x1B, 0x40, 0x1D, 0x61, 0x00 }, job.Result);
                Assert.Equal(PrinterStatus.CoverIsOpen | PrinterStatus.MechanicalError | PrinterStatus.PaperNearEnd | PrinterStatus.PaperNotPresent, status);

                // The same bits without the status-transmission bit are not a status reply.
                job = ServeOnce(listener, 3, new byte[] { 0x20, 0x0C, 0x0F, 0x00 });
                Assert.Equal(PrinterStatus.IsOnLine, printer.GetPrinterStatus());
                Assert.True(job.Wait(10000));
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
