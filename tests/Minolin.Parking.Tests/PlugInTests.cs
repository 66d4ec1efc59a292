using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Minolin.Core.ParkingManagement.PlugIn;
using Minolin.Core.ParkingManagement.PlugIns.PlugIn;
using Xunit;

namespace Minolin.Parking.Tests
{
    /// <summary>
    /// The device plug-ins, loaded from PlugIns/ by PlugInManager as the parking service loads them.
    /// </summary>
    public class PlugInTests
    {
        /// <summary>
        /// Lazy makes every test share one manager, created on first use from the PlugIns folder
        /// beside the test binaries.
        /// </summary>
        static readonly Lazy<PlugInManager> Manager = new(() => new PlugInManager(Path.Combine(AppContext.BaseDirectory, "PlugIns")));

        /// <summary>
        /// PlugIns is indexed first by the plug-in interface and then by the plug-in's key, and the
        /// result is cast to that interface.
        /// </summary>
        static T PlugIn<T>(string key) => (T)Manager.Value.PlugIns[typeof(T)][key];

        [Fact]
        public void ManagerLoadsPlugInsWithTypeAndParameters()
        {
            // Types maps each plug-in name to a tuple. Item2 is the key into TypesParameters, and
            // Item3 is the per-plug-in number that these asserts pin.
            var types = Manager.Value.Types;
            Assert.Equal(2, types["MinolinCardReader"].Item3);
            Assert.Equal(3, types["LanPos"].Item3);
            Assert.Equal(3, types["TopCom"].Item3);
            Assert.Equal(4, types["BixolonPrinter"].Item3);
            Assert.Equal(6, types["SevenSegment"].Item3);
            // Each parameter is a triple; for LanPos, the one named port carries 1363 as its last
            // item.
            var lanPosParameters = Manager.Value.TypesParameters[types["LanPos"].Item2];
            Assert.Contains(Tuple.Create("port", "شماره درگاه", "1363"), lanPosParameters);
        }

        [Fact]
        public async Task SevenSegmentSendsPriceOverUdp()
        {
            // The display listens on UDP port 1000.
            using var display = new UdpClient(new IPEndPoint(IPAddress.Loopback, 1000));
            // SendValue returns before the packet is read, so the display socket must already be
            // bound to port 1000.
            PlugIn<ISevenSegmentPlugIn>("SevenSegment").SendValue("127.0.0.1", "250");
            // Without the five-second bound, a packet that never comes would leave ReceiveAsync
            // waiting forever.
            var packet = (await display.ReceiveAsync().WaitAsync(TimeSpan.FromSeconds(5))).Buffer;

            // The asserts pin the packet layout: 26 bytes, a fixed ten-byte head, two bytes at
            // offset 18 and six ASCII characters from offset 20.
            Assert.Equal(26, packet.Length);
            Assert.Equal(new byte[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 4 }, packet.Take(10));
            Assert.Equal(new byte[] { 0, 6 }, packet.Skip(18).Take(2));
            Assert.Equal("052   ", Encoding.ASCII.GetString(packet, 20, 6));
        }

        [Fact]
        public async Task LanPosSendsPriceAndParsesReply()
        {
            // Port 0 lets the system pick a free port, which is then read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The fake terminal takes a single read of up to 100 bytes as the whole request and
            // hands the request text back through the task.
            var pos = Task.Run(async () =>
            {
                using var client = await listener.AcceptTcpClientAsync();
                var stream = client.GetStream();
                var buffer = new byte[100];
                var request = Encoding.ASCII.GetString(buffer, 0, await stream.ReadAsync(buffer));
                var body = "RC00200PN0166037991234567890AM0045000TR006000123RN012123456789012SR00277TI0192024-01-02 10:20:30";
                // The reply is framed twice: the tagged body gets RS and its three-digit length,
                // and that whole string then gets its own four-digit length.
                body = "RS" + body.Length.ToString("000") + body;
                await stream.WriteAsync(Encoding.ASCII.GetBytes(body.Length.ToString("0000") + body));
                return request;
            });

            var response = await PlugIn<ILanPosPlugIn>("LanPos").SendPrice("127.0.0.1", port, 5000);
            listener.Stop();

            // Awaiting the task gives the exact bytes the plug-in sent, and the parsed fields
            // below must match the values placed in the reply body.
            Assert.Equal("0039RQ034PR006540000AM0045000CU003364PD0011", await pos);
            Assert.Equal(0, response.ResultCode);
            Assert.Equal("6037991234567890", response.CradNumber);
            Assert.Equal("بانک ملی", response.BankName);
            Assert.Equal(123456789012, response.ReferenceNumber);
            Assert.Equal(123, response.TraceNumber);
            Assert.Equal(new DateTime(2024, 1, 2, 10, 20, 30), response.DateTime);
        }

        [Fact]
        public async Task LanPosReportsRefusedTransaction()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The semaphore holds the fake terminal's connection open until the test has its
            // response.
            var replied = new SemaphoreSlim(0);
            _ = Task.Run(async () =>
            {
                using var client = await listener.AcceptTcpClientAsync();
                await client.GetStream().ReadAsync(new byte[100]);
                // The reply runs past its declared length and the terminal keeps the connection
                // open, so the call has to stop at the declared length, not wait for the close.
                await client.GetStream().WriteAsync(Encoding.ASCII.GetBytes("0016RS011RC00258XX000"));
                await replied.WaitAsync();
            });

            // If the plug-in waited for the connection to close, it would block until this
            // five-second bound failed the test.
            var response = await PlugIn<ILanPosPlugIn>("LanPos").SendPrice("127.0.0.1", port, 5000).WaitAsync(TimeSpan.FromSeconds(5));
            replied.Release();
            listener.Stop();

            // Only the result code 58 is parsed from the reply, and the card number stays null.
            Assert.Equal(58, response.ResultCode);
            Assert.Null(response.CradNumber);
        }

        [Fact]
        public async Task ComPosGivesNullWhenTerminalDoesNotAnswer()
        {
            using var pty = new PseudoTerminal();
            // The reply never comes, so the port's read timeout ends the call.
            var response = await Task.Run(() => PlugIn<IComPosPlugIn>("TopCom").SendPrice(pty.SlaveName, 19200, 5000)).WaitAsync(TimeSpan.FromSeconds(30));
            Assert.Null(response);
        }

        [Fact]
        public async Task LanPosGivesNullWhenTerminalIsDown()
        {
            // The listener is stopped before the call, leaving a port that refuses the connection.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            Assert.Null(await PlugIn<ILanPosPlugIn>("LanPos").SendPrice("127.0.0.1", port, 5000));
        }

        /// <summary>
        /// Prints through the Bixolon plug-in to a loopback listener standing in for the printer
        /// and returns every byte it received.
        /// </summary>
        private static async Task<byte[]> BixolonPrint(string text, bool lfcr, bool hasLogo)
        {
            // The fake printer copies everything until the client closes, so the task finishes
            // only once Print has closed its connection.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var printer = Task.Run(async () =>
            {
                using var client = await listener.AcceptTcpClientAsync();
                var received = new MemoryStream();
                await client.GetStream().CopyToAsync(received);
                return received.ToArray();
            });

            // Print is synchronous, so the printer task collects the bytes on its own thread
            // meanwhile.
            PlugIn<IPrinterPlugIn>("BixolonPrinter").Print(text, lfcr, hasLogo, "127.0.0.1", port);
            var bytes = await printer.WaitAsync(TimeSpan.FromSeconds(5));
            listener.Stop();
            return bytes;
        }

        [Fact]
        public async Task BixolonPrintsReceiptWithLogoAndCut()
        {
            var bytes = await BixolonPrint("Total 5000\nسلام", true, true);

            // With a logo, the output opens with four fixed bytes. It always ends with a line feed
            // followed by four bytes that also end the logo-free output in the next test.
            Assert.Equal(new byte[] { 0x1C, 0x70, 0x01, 0x00 }, bytes.Take(4));
            Assert.Equal(new byte[] { 10, 0x1D, 0x56, 0x41, 0x00 }, bytes.TakeLast(5));
            // The first line is every byte after the four-byte head up to the first line feed,
            // which is byte 10.
            var firstLine = bytes.Skip(4).TakeWhile(b => b != 10).ToArray();
            Assert.Contains("Total", Encoding.ASCII.GetString(firstLine));
            Assert.Contains("5000", Encoding.ASCII.GetString(firstLine));
            // The Persian line is shaped into the printer's glyph codes, all above 127.
            var secondLine = bytes.Skip(4 + firstLine.Length + 1).TakeWhile(b => b != 10).ToArray();
            Assert.NotEmpty(secondLine);
            Assert.All(secondLine, b => Assert.True(b > 127));
        }

        [Fact]
        public async Task BixolonPrintsLongSeparatorAndOneLetterLines()
        {
            var separator = new string('-', 70);
            var bytes = await BixolonPrint(separator + "\nA", true, false);

            // With no logo, the 70 dashes and the one-letter line pass through as plain ASCII,
            // each followed by a single line feed, with no wrapping or padding.
            Assert.Equal(Encoding.ASCII.GetBytes(separator + "\nA\n").Concat(new byte[] { 0x1D, 0x56, 0x41, 0x00 }), bytes);
        }

        [Fact]
        public void CardReaderReportsEachLineOfItsSerialPort()
        {
            using var pty = new PseudoTerminal();
            var reader = PlugIn<ICardReaderPlugIn>("MinolinCardReader");
            var received = new BlockingQueue();
            reader.ReceiveData += received.Handler;

            // The id 7 given to Open comes back as the first item of each event.
            reader.Open(7, pty.SlaveName);
            // The line arrives in two writes, so the reader has to join them. It reports 0012345
            // without the trailing space and line feed, as a single event.
            pty.Write("00123");
            pty.Write("45 \n");

            Assert.Equal(Tuple.Create(7L, "0012345"), received.Take());
            ((IDisposable)reader).Dispose();
        }

        /// <summary>
        /// The reader raises its event on its own thread. BlockingCollection hands the item to the
        /// test thread, and Take gives null after 5000 ms so a missing line fails the assert
        /// instead of hanging it.
        /// </summary>
        sealed class BlockingQueue
        {
            readonly System.Collections.Concurrent.BlockingCollection<Tuple<long, string>> prvItems = new();
            public void Handler(object sender, Tuple<long, string> e) => prvItems.Add(e);
            public Tuple<long, string> Take() => prvItems.TryTake(out var item, 5000) ? item : null;
        }
    }

    /// <summary>
    /// A pseudo-terminal pair: the plug-in opens the slave as its serial port, the test writes to the master.
    /// </summary>
    sealed class PseudoTerminal : IDisposable
    {
        /// <summary>
        /// These libc calls make the class work only where libc provides the POSIX pseudo-terminal
        /// calls.
        /// </summary>
        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc")] static extern nint write(int fd, byte[] buffer, nint count);
        [DllImport("libc")] static extern int close(int fd);

        /// <summary>
        /// The master's file descriptor: the test writes to it, and the plug-in reads the same
        /// bytes from the slave device.
        /// </summary>
        readonly int prvMaster;
        public string SlaveName { get; }

        public PseudoTerminal()
        {
            prvMaster = posix_openpt(0x102); // O_RDWR | O_NOCTTY
            // Under POSIX, grantpt and unlockpt must both run before the slave device can be
            // opened.
            grantpt(prvMaster);
            unlockpt(prvMaster);
            // ptsname answers in one shared buffer, so tests that open terminals side by side
            // take turns; else both could read the same slave name.
            lock (typeof(PseudoTerminal))
                SlaveName = Marshal.PtrToStringAnsi(ptsname(prvMaster));
        }

        public void Write(string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text);
            // The count written is ignored. The pause after each write spaces successive writes
            // apart, which is what makes the card reader test's line arrive in two parts.
            write(prvMaster, bytes, bytes.Length);
            Thread.Sleep(100);
        }

        /// <summary>
        /// Only the master is closed here, since the plug-in opens the slave and releases it
        /// through its own Dispose.
        /// </summary>
        public void Dispose() => close(prvMaster);
    }
}
