/*
 * Runs the device plug-ins from one built assembly against UCSAPI.Terminal objects on loopback.
 * Connect creates a plug-in through the service's factory with a fixed port and a 5-second timeout
 * and connects it. It then brings a terminal on line under an ID of its own for that test and
 * expects the plug-in to report Connected. The factory's SaveValue and LoadValue events are backed
 * by prvSaved. Every test disposes its plug-in in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.Utility.Fingerprint.Union;
using Xunit;

namespace Minolin.DeviceConsole.PlugIns.Tests
{
    /// <summary>
    /// The Virdi plug-ins (046) through the stand-in UNION server and terminal. The server is one
    /// for the process, so these tests stay in one class and run one after another.
    /// </summary>
    public class VirdiTerminalTests
    {
        /// <summary>
        /// Values the plug-in saves through its factory, keyed by UniqueKey followed by Key. xUnit
        /// creates a new class instance for every test, so saved values last for one test only.
        /// </summary>
        private readonly Dictionary<string, string> prvSaved = new Dictionary<string, string>();

        /// <summary>A plug-in made by the service's factory, connected, with its terminal on line.</summary>
        private IDevicePlugIn Connect(string key, uint terminalID, out UCSAPI.Terminal terminal)
        {
            var factory = new DevicePlugInFactory(PlugInFolders.With("PlugIns", "Minolin.DeviceConsole.PlugIn.AC.dll"));
            factory.QueryPlugIns();
            factory.SaveValue += (s, e) => prvSaved[e.UniqueKey + e.Key] = e.Value;
            // Answers null when nothing was saved under that key, as a plug-in would see on its
            // first load.
            factory.LoadValue += (s, e) => e.Value = prvSaved.TryGetValue(e.UniqueKey + e.Key, out var value) ? value : null;
            var device = factory.CreatePlugInInstance(key);
            device.SetParameterVaue("IPAddress", "127.0.0.1");
            // Every test uses this port; they differ only by terminal ID, 11 to 17.
            device.SetParameterVaue("Port", "9870");
            device.SetParameterVaue("Timeout", "5");
            device.Connect();
            terminal = new UCSAPI.Terminal(terminalID, "127.0.0.1");
            terminal.Connect();
            // The plug-in reports Connected here, not Established.
            Assert.Equal(Solmevel.PlugInManagement.ConnectionState.Connected, device.ConnectionState);
            return device;
        }

        private static byte[] Finger(uint userID, byte seed)
        {
            var data = new FingerprintData();
            // Template byte i is i*seed cut to a byte, so seed 3 gives 0, 3, 6, and so on.
            data.Fingers.Add(new FingerBlock { FingerID = (FingerID)1, Template = Enumerable.Range(0, 400).Select(i => (byte)(i * seed)).ToArray() });
            return new UCBioApi().ConvertToArray(data, userID);
        }

        private static Employee Employee(long code, IdentificationMode mode, params IdentificationInfo[] infos)
        {
            return new Employee { EmployeeCode = code, FullName = "Sara", IdentificationType = mode, Inclusive = true, IdentificationInfos = infos.ToList() };
        }

        [Fact]
        public void AnEmployeeIsWrittenAndReadBackAndAPunchIsRaised()
        {
            var keys = new DevicePlugInFactory(PlugInFolders.With("PlugIns", "Minolin.DeviceConsole.PlugIn.AC.dll"));
            keys.QueryPlugIns();
            // Ordinal order puts "UBioXIris" before "UBio_X_Face", because 'X' (0x58) is below '_'
            // (0x5F); a culture-aware sort could order them differently.
            Assert.Equal(new[] { "AC1XXX", "AC6000ISO500", "AC6000ISO600", "AC6000UNION400", "AC7000ISO500", "AC7000ISO600", "AC7000UNION400", "BioXPro2", "UBioXIris", "UBio_X_Face" }, keys.GetPlugIns().OrderBy(n => n, StringComparer.Ordinal));

            var device = Connect("AC7000UNION400", 11, out var terminal);
            try
            {
                // The plug-in's UniqueKey is its address parameter and port, joined by a colon.
                Assert.Equal("127.0.0.1:9870", device.UniqueKey);
                var finger = Finger(1001, 3);
                var employee = Employee(1001, IdentificationMode.Fingerprint,
                    new IdentificationInfo { IdentificationType = DeviceIdentificationType.Card, IdentificationData = CommonUtility.ConvertCardsToBinary(new[] { "123456789012" }) },
                    new IdentificationInfo { IdentificationType = DeviceIdentificationType.Union_Gen3, IdentificationData = finger });
                Assert.Equal(Result.Succeed, device.SetEmployee(true, employee));
                // Fingerprint mode is stored on the terminal as TYPE_FINGERPRINT.
                Assert.Equal(AuthType.TYPE_FINGERPRINT, terminal.Users[1001].UserInfo.AuthType);

                Employee read = null;
                Assert.Equal(Result.Succeed, device.GetEmployees(new List<long> { 1001 }, n => { read = n; return true; }));
                Assert.Equal("Sara", read.FullName);
                Assert.Equal(IdentificationMode.Fingerprint, read.IdentificationType);
                // The AC7000 keeps the first ten digits of a card.
                Assert.Equal(new[] { "1234567890" }, CommonUtility.ConvertCardsFromBinaryStrings(read.IdentificationInfos.Single(n => n.IdentificationType == DeviceIdentificationType.Card).IdentificationData));
                // The fingerprint record comes back byte for byte as it was sent.
                Assert.Equal(finger, read.IdentificationInfos.Single(n => n.IdentificationType == DeviceIdentificationType.Union_Gen3).IdentificationData);

                var traffics = new List<TrafficData>();
                // e?. is used because a traffic event can arrive without arguments, as the end of
                // a batch does in the traffic test.
                device.TrafficReceived += (s, e) => traffics.Add(e?.TrafficData);
                device.RealTimeTraffic = true;
                var time = new DateTime(2026, 3, 1, 8, 15, 0);
                terminal.Punch(1001, AuthType.TYPE_FINGERPRINT, time);
                // Single is asserted straight after Punch, with no wait, so the realtime punch
                // must be raised during the Punch call itself.
                var traffic = Assert.Single(traffics);
                Assert.Equal(1001L, traffic.EmployeeCode);
                Assert.Equal(time, traffic.TrafficDate);
                Assert.Equal(IdentificationMode.Fingerprint, traffic.IdentificationType);
                Assert.True(traffic.IsSuccessful && traffic.IsRealTime);
            }
            finally
            {
                device.Dispose();
            }
        }

        /// <summary>Receive (RetrieveEmployeeInfos) reads every employee the terminal holds.</summary>
        [Fact]
        public void ReceiveReadsEveryEmployeeOfTheTerminal()
        {
            var device = Connect("AC7000UNION400", 15, out var terminal);
            try
            {
                foreach (var code in new long[] { 1001, 1002, 3003 })
                    Assert.Equal(Result.Succeed, device.SetEmployee(true, Employee(code, IdentificationMode.CardPassword)));

                Assert.Equal(Result.Succeed, device.RetrieveEmployeeInfos(out var employees));
                // Sorted before comparing, because the order in which the terminal lists employees
                // is not asserted.
                Assert.Equal(new long[] { 1001, 1002, 3003 }, employees.Select(n => n.EmployeeCode).OrderBy(n => n));
            }
            finally
            {
                device.Dispose();
            }
        }

        [Fact]
        public void TerminalRefusalsAndTooLongPasswordsComeBackToTheHost()
        {
            var device = Connect("AC1XXX", 12, out var terminal);
            try
            {
                var password = new IdentificationInfo { IdentificationType = DeviceIdentificationType.Password, IdentificationData = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 } };
                // The nine-byte password is too long, yet the call still succeeds: the user is
                // stored without a password and an error is recorded for employee 7.
                Assert.Equal(Result.Succeed, device.SetEmployee(false, Employee(7, IdentificationMode.CardPassword, password)));
                Assert.Null(terminal.Users[7].GetAuthData().Value.GetPassword());
                // GetError(null) gives every recorded error; CleanError empties the list, as the
                // next assert shows.
                var error = Assert.Single(device.GetError(null));
                Assert.Equal(7L, error.EmployeeCode);
                Assert.Equal(1, error.Code); // Errors.PasswordToBig
                device.CleanError();
                Assert.Empty(device.GetError(null));

                // Adding code 7 again with the same first argument is refused as AlreadyExist.
                Assert.Equal(Result.AlreadyExist, device.SetEmployee(false, Employee(7, IdentificationMode.CardPassword)));
                Assert.Equal(Result.Succeed, device.DeleteEmployee(7));
                // A second delete of the same code reports NotFoundOrRemoved instead of succeeding
                // again.
                Assert.Equal(Result.NotFoundOrRemoved, device.DeleteEmployee(7));

                terminal.Disconnect();
                // Once the terminal disconnects, the plug-in answers NotConnected instead of
                // trying to send.
                Assert.Equal(Result.NotConnected, device.SetEmployee(true, Employee(8, IdentificationMode.CardPassword)));
            }
            finally
            {
                device.Dispose();
            }
        }

        [Fact]
        public void NewTrafficsStartAfterTheLastMarkedOne()
        {
            var device = Connect("AC6000UNION400", 13, out var terminal);
            try
            {
                var start = new DateTime(2026, 3, 2, 9, 0, 0);
                for (int i = 0; i < 3; i++)
                    terminal.Punch(20, AuthType.UserIDandPassword, start.AddMinutes(i));
                var traffics = new List<TrafficData>();
                // Subscribed after the punches; RealTimeTraffic stays off, so the punches reach
                // the test only through GetNewTraffics.
                device.TrafficReceived += (s, e) => traffics.Add(e?.TrafficData);

                Assert.Equal(Result.Succeed, device.GetNewTraffics());
                // Three punches and the end of the batch.
                Assert.Equal(4, traffics.Count);
                Assert.Null(traffics[3]);
                // UserIDandPassword punches come back as CardPassword.
                Assert.Equal(IdentificationMode.CardPassword, traffics[0].IdentificationType);
                // An unknown user's punch is kept as refused.
                Assert.False(traffics[0].IsSuccessful);
                // Marking the second punch (minute 1) sets where the next pull starts, so it
                // returns only minute 2 followed by the null that ends the batch.
                traffics[1].Mark(null);

                traffics.Clear();
                device.GetNewTraffics();
                Assert.Equal(new DateTime?[] { start.AddMinutes(2), null }, traffics.Select(n => n?.TrafficDate));
            }
            finally
            {
                device.Dispose();
            }
        }

        [Fact]
        public void AWalkThroughUserOfTheBioXPro2ReadsBackAsItsWalkThroughMode()
        {
            var device = Connect("BioXPro2", 14, out var terminal);
            try
            {
                // The walk-through payload, then the user ID and the type, 4 bytes each.
                var walkThrough = new byte[] { 9, 8, 7, 6, 0, 0, 0, 0, 0, 0, 0, 0 };
                // FP mode plus walk-through data reads back as WalkThroueOrFP, with the data
                // unchanged.
                Assert.Equal(Result.Succeed, device.SetEmployee(true, Employee(30, IdentificationMode.FP,
                    new IdentificationInfo { IdentificationType = DeviceIdentificationType.VirdiWalkThroue, IdentificationData = walkThrough })));

                Employee read = null;
                device.GetEmployees(new List<long> { 30 }, n => { read = n; return true; });
                Assert.Equal(IdentificationMode.WalkThroueOrFP, read.IdentificationType);
                Assert.Equal(walkThrough, read.IdentificationInfos.Single(n => n.IdentificationType == DeviceIdentificationType.VirdiWalkThroue).IdentificationData);
            }
            finally
            {
                device.Dispose();
            }
        }

        [Fact]
        public void APasswordUserOfTheBioXPro2OnTheDeviceSettingReadsBackAsFaceOrPassword()
        {
            var device = Connect("BioXPro2", 16, out var terminal);
            try
            {
                // On the BioXPro2, Default mode plus a password reads back as FaceOrPW.
                Assert.Equal(Result.Succeed, device.SetEmployee(true, Employee(31, IdentificationMode.Default,
                    new IdentificationInfo { IdentificationType = DeviceIdentificationType.Password, IdentificationData = new byte[] { 1, 2, 3, 4 } })));
                Employee read = null;
                device.GetEmployees(new List<long> { 31 }, n => { read = n; return true; });
                Assert.Equal(IdentificationMode.FaceOrPW, read.IdentificationType);
            }
            finally
            {
                device.Dispose();
            }
        }

        [Fact]
        public void TheIrisTerminalReportsAnEmployeeItLeftOutForATooLongPassword()
        {
            var device = Connect("UBioXIris", 17, out var terminal);
            try
            {
                // Unlike the AC1XXX, which stored the user and dropped the too-long password, this
                // plug-in refuses with InvalidData and stores no user at all.
                Assert.Equal(Result.InvalidData, device.SetEmployee(true, Employee(32, IdentificationMode.Password,
                    new IdentificationInfo { IdentificationType = DeviceIdentificationType.NormalPassword, IdentificationData = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 } })));
                Assert.False(terminal.Users.ContainsKey(32));
            }
            finally
            {
                device.Dispose();
            }
        }
    }
}
