/*
 * Carries commands between the application and the terminals, and hands back what the terminals
 * send. The constructor picks a transport from the static Protocol. That is a CTCP in TCP mode,
 * otherwise a UDPReceiver. Each one feeds raw packets and the sender's IP to Dispatch. Commands go
 * through Run, which finds or creates the CUDP kept for that IP in prvDevices, locks it, sets the
 * connection options and calls it. Try adds retries on top of Run, and Ask adds capture of the
 * answer body on top of Try. Answers that come back are routed by Dispatch to the same CUDP, so
 * Protocol must be set before an instance is built.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace VelteVia
{
    /// <summary>
    /// Entry point of the library: listens on one local port for what the terminals send and runs
    /// commands on the terminal named by IP and port, through one CUDP per terminal. Every command
    /// takes the terminal's IP and port, whether to wait for its answer, how long to wait (ms) and
    /// how many tries; commands that CUDP wraps retry as the CUDP wrapper does.
    /// </summary>
    public class CCommands
    {
        /// <summary>
        /// Read only in the constructor. Changing it later affects only CCommands created
        /// afterwards, and the setting is shared by all instances.
        /// </summary>
        public static CUDP.ProtocolType Protocol { get; set; } = CUDP.ProtocolType.UDP;
        /// <summary>
        /// Text encoding of messages and names sent to the terminals.
        /// </summary>
        public static CUDP.EncodingType Encoding { get; set; } = CUDP.EncodingType.Utf8;

        /// <summary>
        /// Keyed by IP alone, so a terminal has one CUDP whatever port is used. Each Run stores the
        /// port of the latest call in it.
        /// </summary>
        private readonly ConcurrentDictionary<string, CUDP> prvDevices = new ConcurrentDictionary<string, CUDP>();
        private readonly UDPReceiver.OnlineEventHandler prvOnline;
        private readonly UDPReceiver.ServerModeEventHandler prvServerMode;
        private readonly UDPReceiver prvReceiver;
        private readonly CTCP prvTcp;

        /// <param name="port">Local port the terminals send to (UDP, or TCP in TCP mode)</param>
        public CCommands(int port, UDPReceiver.OnlineEventHandler online, UDPReceiver.ServerModeEventHandler serverMode, CTCP.TcpEventHandler tcpEvent)
        {
            // Both handlers may be null; Dispatch invokes them with ?. and then simply drops such
            // packets.
            prvOnline = online;
            prvServerMode = serverMode;
            // Only one of prvTcp and prvReceiver is ever set, and both route packets to Dispatch.
            if (Protocol == CUDP.ProtocolType.TCP)
                prvTcp = new CTCP(port, tcpEvent, Dispatch);
            else
                prvReceiver = new UDPReceiver(port, Dispatch);
        }

        /// <summary>
        /// English maps to ASCII, Unicode to UTF-16 little-endian (Encoding.Unicode), and any other
        /// value to UTF-8.
        /// </summary>
        private static System.Text.Encoding TextOf(CUDP.EncodingType type)
            => type == CUDP.EncodingType.English ? System.Text.Encoding.ASCII
            : type == CUDP.EncodingType.Unicode ? System.Text.Encoding.Unicode : System.Text.Encoding.UTF8;

        /// <summary>
        /// Evaluated on each use, so a change to the static Encoding applies to the next message
        /// built, not to one already sent.
        /// </summary>
        private static System.Text.Encoding TextEncoding => TextOf(Encoding);

        /// <summary>
        /// Live traffic (cmOnlineTraffic, ASCII body) and server-mode requests (cmServerMode:
        /// Param1 the request, Param2 the data type, body the personnel code as 8 bytes big-endian,
        /// all 0xFF for none, then the data) go to the handlers on the thread pool, so a handler may
        /// send commands. Anything else answers the terminal's last command.
        /// </summary>
        private void Dispatch(byte[] packet, string ip)
        {
            // Packets shorter than the 20-byte header are ignored.
            if (packet.Length < 20)
                return;
            // The body length is big-endian in header bytes 18 and 19. Take stops at the packet's
            // end, so a length larger than the data gives a shorter body and does not throw.
            var body = packet.Skip(20).Take(packet[18] * 256 + packet[19]).ToArray();
            // The command code is header byte 9.
            switch ((CUDP.Command)packet[9])
            {
                case CUDP.Command.cmOnlineTraffic:
                    // The body is decoded before queuing; the queued work only captures the
                    // string's bytes and the IP.
                    ThreadPool.QueueUserWorkItem(n => prvOnline?.Invoke(System.Text.Encoding.ASCII.GetString(body), ip));
                    break;
                case CUDP.Command.cmServerMode:
                    // Stores the request's counter from header bytes 10 and 11 in the terminal's
                    // CUDP. A terminal not seen before gets one with port 0, and a later Run sets
                    // its real port.
                    prvDevices.GetOrAdd(ip, n => new CUDP(n, 0)).CommandCounter = packet[10] * 256 + packet[11];
                    // Builds the code big-endian from up to the first 8 bytes. For example, 00 00
                    // 00 00 00 00 30 39 gives 12345.
                    ulong code = body.Take(8).Aggregate(0UL, (n, b) => n * 256 + b);
                    // A body under 8 bytes, or a code of all 0xFF bytes (ulong.MaxValue), gives no
                    // personnel code.
                    ulong? personnel = body.Length >= 8 && code != ulong.MaxValue ? code : (ulong?)null;
                    var command = (CUDP.ServerModeCommand)(packet[14] * 256 + packet[15]);
                    var dataType = (CUDP.ServerModeDataType)(packet[16] * 256 + packet[17]);
                    // The handler gets the data after the 8-byte code, which is an empty array
                    // when the body is shorter.
                    ThreadPool.QueueUserWorkItem(n => prvServerMode?.Invoke(body.Skip(8).ToArray(), dataType, personnel, command, ip));
                    break;
                default:
                    // Anything else is an answer. It is passed to the CUDP that sent the command,
                    // and a packet from an IP that was never commanded is dropped.
                    if (prvDevices.TryGetValue(ip, out CUDP device))
                        device.Receive(packet);
                    break;
            }
        }

        /// <summary>
        /// Every command to a terminal passes through here.
        /// </summary>
        private CUDP.ResultCode Run(string ip, int port, bool isBlocking, int blockingTimeout, Func<CUDP, CUDP.ResultCode> command)
        {
            var device = prvDevices.GetOrAdd(ip, n => new CUDP(n, port));
            // The lock serializes commands per terminal. That way the options set below and the
            // answer matched in CUDP belong to one caller at a time, while different terminals run
            // in parallel.
            lock (device)
            {
                device.DevicePort = port;
                device.IsBlocking = isBlocking;
                device.BlockingTimeout = blockingTimeout;
                // The command, with all its retries when it comes from Try, runs while the lock is
                // held, so other callers to the same terminal wait for it.
                return command(device);
            }
        }

        /// <summary>
        /// Tries a command up to countTry times while it times out or fails.
        /// </summary>
        private CUDP.ResultCode Try(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, Func<CUDP, CUDP.ResultCode> command)
            => Run(ip, port, isBlocking, blockingTimeout, device =>
            {
                var result = command(device);
                // Only a timeout or a general failure is retried. With countTry 3 there is one try
                // and up to two more; countTry 0, 1 or negative gives a single try.
                while ((result == CUDP.ResultCode.RC_Timeout || result == CUDP.ResultCode.RC_GeneralFail) && --countTry > 0)
                    result = command(device);
                return result;
            });

        /// <summary>
        /// Asking about an unknown IP adds a CUDP with port 0 to prvDevices.
        /// </summary>
        public bool IsConnected(string ip) => prvDevices.GetOrAdd(ip, n => new CUDP(n, 0)).IsConnected();

        public CUDP.ResultCode GetTime(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, ref int hour, ref int minute, ref int second)
        {
            // Ref parameters cannot be captured by a lambda, so the values are copied to locals.
            // They are written back after Run even when the command failed, carrying whatever the
            // CUDP left in them.
            int h = hour, m = minute, s = second;
            var result = Run(ip, port, isBlocking, blockingTimeout, d => d.GetTime(ref h, ref m, ref s));
            hour = h; minute = m; second = s;
            return result;
        }

        /// <summary>
        /// The time and date setters pass the values on unchanged; any range check is up to CUDP.
        /// </summary>
        public CUDP.ResultCode SetTime(int hour, int minute, int second, string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Run(ip, port, isBlocking, blockingTimeout, d => d.SetTime(hour, minute, second));

        public CUDP.ResultCode GetDate(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, ref int year, ref int month, ref int day)
        {
            int y = year, m = month, dd = day;
            // The same copy-in, copy-out pattern is used here and in the ref getters below.
            var result = Run(ip, port, isBlocking, blockingTimeout, d => d.GetDate(ref y, ref m, ref dd));
            year = y; month = m; day = dd;
            return result;
        }

        public CUDP.ResultCode SetDate(int year, int month, int day, int weekDay, string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Run(ip, port, isBlocking, blockingTimeout, d => d.SetDate(year, month, day, weekDay));

        public CUDP.ResultCode GetSoftwareVersion(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, ref string version)
        {
            string v = version;
            var result = Run(ip, port, isBlocking, blockingTimeout, d => d.GetSoftwareVersion(ref v));
            version = v;
            return result;
        }

        public CUDP.ResultCode GetFingerprintSensorVersion(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, ref string version)
        {
            string v = version;
            var result = Run(ip, port, isBlocking, blockingTimeout, d => d.GetFingerprintSensorVersion(ref v));
            version = v;
            return result;
        }

        public CUDP.ResultCode GetSerialNumber(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, ref string serial)
        {
            string v = serial;
            var result = Run(ip, port, isBlocking, blockingTimeout, d => d.GetSerialNumber(ref v));
            serial = v;
            return result;
        }

        public CUDP.ResultCode GetUsersCount(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, ref int count)
        {
            int v = count;
            var result = Run(ip, port, isBlocking, blockingTimeout, d => d.GetUsersCount(ref v));
            count = v;
            return result;
        }

        public CUDP.ResultCode GetRecordsCount(bool onlyUnmarked, DateTime from, DateTime to, string ip, int port, bool isBlocking, int blockingTimeout, int countTry, ref long count)
        {
            long v = count;
            var result = Run(ip, port, isBlocking, blockingTimeout, d => d.GetRecordsCount(onlyUnmarked, from, to, ref v));
            count = v;
            return result;
        }

        public CUDP.ResultCode IsMemoryFormatted(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, ref bool formatted)
        {
            bool v = formatted;
            var result = Run(ip, port, isBlocking, blockingTimeout, d => d.IsMemoryFormatted(ref v));
            formatted = v;
            return result;
        }

        public CUDP.ResultCode GetCulture(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, ref int culture)
        {
            int v = culture;
            var result = Run(ip, port, isBlocking, blockingTimeout, d => d.GetCulture(ref v));
            culture = v;
            return result;
        }

        public CUDP.ResultCode GetRejectDuplicateCardIDTimeout(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, ref byte timeout)
        {
            byte v = timeout;
            var result = Run(ip, port, isBlocking, blockingTimeout, d => d.GetRejectDuplicateCardIDTimeout(ref v));
            timeout = v;
            return result;
        }

        public CUDP.ResultCode GetSetting(CUDP.SystemVariable variable, string ip, int port, bool isBlocking, int blockingTimeout, int countTry, out byte[] data)
        {
            // Starts as null so that data is defined even if the command never sets it.
            byte[] v = null;
            var result = Run(ip, port, isBlocking, blockingTimeout, d => d.GetSetting(variable, out v));
            data = v;
            return result;
        }

        public CUDP.ResultCode SetSetting(CUDP.SystemVariable variable, byte[] data, string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Run(ip, port, isBlocking, blockingTimeout, d => d.SetSetting(variable, data));

        /// <summary>
        /// This and the setters below give the result of a single Run with no added retry loop.
        /// </summary>
        public CUDP.ResultCode SetCulture(int culture, string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Run(ip, port, isBlocking, blockingTimeout, d => d.SetCulture(culture));

        public CUDP.ResultCode SetRejectDuplicateCardIDTimeout(byte timeout, string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Run(ip, port, isBlocking, blockingTimeout, d => d.SetRejectDuplicateCardIDTimeout(timeout));

        public CUDP.ResultCode SetMenuPassword(string password, string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Run(ip, port, isBlocking, blockingTimeout, d => d.SetMenuPassword(password));

        public CUDP.ResultCode SetFingerPrintSensorAutoSense(byte autoSense, string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Run(ip, port, isBlocking, blockingTimeout, d => d.SetFingerPrintSensorAutoSense(autoSense));

        public CUDP.ResultCode DeleteAllFingerPrints(string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Run(ip, port, isBlocking, blockingTimeout, d => d.DeleteAllFingerPrints());

        public CUDP.ResultCode MarkRecordByUNIC(string unic, string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Run(ip, port, isBlocking, blockingTimeout, d => d.MarkRecordByUNIC(unic));

        public CUDP.ResultCode ResetHardware(string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Run(ip, port, isBlocking, blockingTimeout, d => d.ResetHardware());

        public CUDP.ResultCode FactoryDefault(string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Run(ip, port, isBlocking, blockingTimeout, d => d.FactoryDefault());

        public CUDP.ResultCode InvalidateFirmware(string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Run(ip, port, isBlocking, blockingTimeout, d => d.InvalidateFirmware());

        /// <summary>
        /// The offset is handed to CUDP with the data; splitting the firmware into chunks is left
        /// to the caller.
        /// </summary>
        public CUDP.ResultCode FirmwareUpdate(byte[] data, long offset, string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Run(ip, port, isBlocking, blockingTimeout, d => d.FirmwareUpdate(data, offset));

        public CUDP.ResultCode SendFirmwareValidation(byte crc, long lastFlashAddress, string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Run(ip, port, isBlocking, blockingTimeout, d => d.SendFirmwareValidation(crc, lastFlashAddress));

        public CUDP.ResultCode ShowDatabaseIcon(byte timeout, string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Run(ip, port, isBlocking, blockingTimeout, d => d.ShowDatabaseIcon(timeout));

        /// <summary>
        /// Shows a text for timeout seconds (Param1); the body is the text in the Encoding chosen.
        /// </summary>
        public CUDP.ResultCode ShowMessage(string message, byte timeout, string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Try(ip, port, isBlocking, blockingTimeout, countTry, d => d.Transmit(CUDP.Command.cmShowMessage, timeout, 0, TextEncoding.GetBytes(message ?? "")));

        /// <summary>
        /// Answers the terminal's last server-mode request (its counter goes back in the reply
        /// section): Param1 the request, body result, final, authentication mode, admin, inactive,
        /// personnel code (8 bytes big-endian) and the name in the Encoding chosen.
        /// </summary>
        public CUDP.ResultCode ServerModeSendResultToDevice(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, CUDP.ServerModeCommand command, bool result, clsUserInfo user, bool final = false)
        {
            // The body holds five flag or mode bytes, then the PersonnelID as 8 bytes big-endian,
            // then the name. A PersonnelID of 12345 gives 00 00 00 00 00 00 30 39 after the flags.
            var body = new byte[] { (byte)(result ? 1 : 0), (byte)(final ? 1 : 0), (byte)user.AuthenticationMode, (byte)(user.IsAdmin ? 1 : 0), (byte)(user.InActive ? 1 : 0) }
                .Concat(Enumerable.Range(0, 8).Select(i => (byte)((ulong)user.PersonnelID >> (56 - 8 * i))))
                .Concat(TextEncoding.GetBytes(user.Name ?? "")).ToArray();
            // The request being answered goes as Param1 and Param2 is 0. Retries resend the same
            // body under the device lock.
            return Try(ip, port, isBlocking, blockingTimeout, countTry, d => d.Transmit(CUDP.Command.cmServerModeResult, (int)command, 0, body));
        }

        /// <summary>
        /// Sends a command CUDP has no wrapper for and hands back the body of the answer.
        /// </summary>
        private CUDP.ResultCode Ask(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, CUDP.Command command, int param1, int param2, byte[] body, out byte[] answer)
        {
            // Filled on each try, so after retries it holds the answer of the last try.
            byte[] received = null;
            var result = Try(ip, port, isBlocking, blockingTimeout, countTry, d =>
            {
                var code = d.Transmit(command, param1, param2, body);
                received = d.Answer;
                return code;
            });
            // On success a missing answer becomes an empty array, and on any failure answer is
            // null. Callers can therefore test answer for null instead of checking the result
            // code.
            answer = result == CUDP.ResultCode.Success ? received ?? new byte[0] : null;
            return result;
        }

        /// <summary>
        /// Used when only the result code matters. Omitting the body bytes passes an empty params
        /// array.
        /// </summary>
        private CUDP.ResultCode Ask(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, CUDP.Command command, int param1, int param2, params byte[] body)
            => Ask(ip, port, isBlocking, blockingTimeout, countTry, command, param1, param2, body, out byte[] answer);

        /// <summary>
        /// An answer of ASCII lines, one item a line.
        /// </summary>
        private static List<string> Lines(byte[] answer)
            => answer == null ? null : System.Text.Encoding.ASCII.GetString(answer).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();

        /// <summary>
        /// 8 bytes big-endian. The ulong cast keeps the bit pattern, so -1 gives eight 0xFF bytes.
        /// </summary>
        private static byte[] Code(long value) => Enumerable.Range(0, 8).Select(i => (byte)((ulong)value >> (56 - 8 * i))).ToArray();

        /// <summary>
        /// Keeps only the last two decimal digits: 2024 becomes 24, that is 0x24 (36), and 12
        /// becomes 0x12 (18).
        /// </summary>
        private static byte Bcd(int value) => (byte)(value % 100 / 10 * 16 + value % 10);

        /// <summary>
        /// Reads traffic records from index start, one ASCII record a line. The filter is the one
        /// of GetRecordsCount: 6 for unmarked only or 7 for all, then the from and to dates in BCD,
        /// 255 where open.
        /// </summary>
        public CUDP.ResultCode GetLogData(bool onlyNew, DateTime from, DateTime to, string ip, int port, bool isBlocking, int blockingTimeout, int countTry, out List<string> logs, int start, out int count)
        {
            // Only DateTime.MinValue as from and DateTime.MaxValue as to count as open. With both
            // open and onlyNew false the filter is 7 followed by six 255s.
            var filter = new byte[] { (byte)(onlyNew ? 6 : 7) }
                .Concat(from > DateTime.MinValue ? new[] { Bcd(from.Year), Bcd(from.Month), Bcd(from.Day) } : new byte[] { 255, 255, 255 })
                .Concat(to < DateTime.MaxValue ? new[] { Bcd(to.Year), Bcd(to.Month), Bcd(to.Day) } : new byte[] { 255, 255, 255 }).ToArray();
            // The index of the first record goes as Param1.
            var result = Ask(ip, port, isBlocking, blockingTimeout, countTry, CUDP.Command.cmGetLogData, start, 0, filter, out byte[] answer);
            logs = Lines(answer);
            // When the command fails, logs is null and count is 0.
            count = logs?.Count ?? 0;
            return result;
        }

        public CUDP.ResultCode GetUserList(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, out List<string> userCodes)
        {
            // The user codes come back as ASCII lines.
            var result = Ask(ip, port, isBlocking, blockingTimeout, countTry, CUDP.Command.cmGetUserList, 0, 0, new byte[0], out byte[] answer);
            userCodes = Lines(answer);
            return result;
        }

        /// <summary>
        /// Decodes with the static Encoding as it is when called.
        /// </summary>
        public CUDP.ResultCode GetUserData(long code, string ip, int port, bool isBlocking, int blockingTimeout, int countTry, ref clsUserInfo user)
            => GetUserData(code, ip, port, isBlocking, blockingTimeout, countTry, ref user, Encoding);

        public CUDP.ResultCode GetUserData(long code, string ip, int port, bool isBlocking, int blockingTimeout, int countTry, ref clsUserInfo user, CUDP.EncodingType encoding)
        {
            // The user is chosen by its 8-byte big-endian code.
            var result = Ask(ip, port, isBlocking, blockingTimeout, countTry, CUDP.Command.cmGetUserData, 0, 0, Code(code), out byte[] answer);
            // An answer shorter than 28 bytes leaves user unchanged even though the result is
            // Success.
            if (result == CUDP.ResultCode.Success && answer.Length >= 28)
                user.SetFromBytes(answer, TextOf(encoding));
            return result;
        }

        public CUDP.ResultCode AddUserData(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, clsUserInfo user)
            => AddUserData(ip, port, isBlocking, blockingTimeout, countTry, user, Encoding);

        /// <summary>
        /// The record is built by clsUserInfo in the chosen encoding.
        /// </summary>
        public CUDP.ResultCode AddUserData(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, clsUserInfo user, CUDP.EncodingType encoding)
            => Ask(ip, port, isBlocking, blockingTimeout, countTry, CUDP.Command.cmAddUserData, 0, 0, user.GetBytes(TextOf(encoding)));

        /// <summary>
        /// The user record, its length first as two bytes big-endian, then the fingerprint data.
        /// </summary>
        public CUDP.ResultCode SendUserAndFingerprintData(clsUserInfo user, byte[] data, string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => SendUserAndFingerprintData(user, data, Encoding, ip, port, isBlocking, blockingTimeout, countTry);

        public CUDP.ResultCode SendUserAndFingerprintData(clsUserInfo user, byte[] data, CUDP.EncodingType encoding, string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
        {
            var record = user.GetBytes(TextOf(encoding));
            // A 300-byte record is prefixed with 1 and 44. A null data sends the prefixed record
            // alone.
            var body = new[] { (byte)(record.Length / 256), (byte)(record.Length % 256) }.Concat(record).Concat(data ?? new byte[0]).ToArray();
            return Ask(ip, port, isBlocking, blockingTimeout, countTry, CUDP.Command.cmSendUserAndFingerprintData, 0, 0, body);
        }

        /// <summary>
        /// The same 8-byte code as GetUserData selects the user to delete.
        /// </summary>
        public CUDP.ResultCode DeleteUserDataAndFingerprint(long code, string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Ask(ip, port, isBlocking, blockingTimeout, countTry, CUDP.Command.cmDeleteUserData, 0, 0, Code(code));

        public CUDP.ResultCode DeleteAllUsersData(string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Ask(ip, port, isBlocking, blockingTimeout, countTry, CUDP.Command.cmDeleteAllUsersData, 0, 0);

        public CUDP.ResultCode GetFingerPrintData(long code, string ip, int port, bool isBlocking, int blockingTimeout, int countTry, ref byte[] data)
        {
            var result = Ask(ip, port, isBlocking, blockingTimeout, countTry, CUDP.Command.cmGetFingerPrintData, 0, 0, Code(code), out byte[] answer);
            // On failure data keeps its old value instead of becoming null.
            if (result == CUDP.ResultCode.Success)
                data = answer;
            return result;
        }

        /// <summary>
        /// minutiae is null on failure and an empty array when a successful answer carried nothing.
        /// </summary>
        public CUDP.ResultCode GetMinutiae(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, out byte[] minutiae)
            => Ask(ip, port, isBlocking, blockingTimeout, countTry, CUDP.Command.cmGetMinutiae, 0, 0, new byte[0], out minutiae);

        public CUDP.ResultCode GetCardID(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, out string card)
        {
            var result = Ask(ip, port, isBlocking, blockingTimeout, countTry, CUDP.Command.cmGetCardID, 0, 0, new byte[0], out byte[] answer);
            // The card is the answer taken as ASCII, and null when the command failed.
            card = answer == null ? null : System.Text.Encoding.ASCII.GetString(answer);
            return result;
        }

        public CUDP.ResultCode ShowMessage(string message, CUDP.ScreenSaverType screenSaver, string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => ShowMessage(message, Encoding, screenSaver, ip, port, isBlocking, blockingTimeout, countTry);

        /// <summary>
        /// Unlike the timeout overload, this one sends Param1 0, puts the screen saver in Param2
        /// and uses the encoding passed in.
        /// </summary>
        public CUDP.ResultCode ShowMessage(string message, CUDP.EncodingType encoding, CUDP.ScreenSaverType screenSaver, string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Ask(ip, port, isBlocking, blockingTimeout, countTry, CUDP.Command.cmShowMessage, 0, (int)screenSaver, TextOf(encoding).GetBytes(message ?? ""));

        /// <summary>
        /// Asks the user to type up to maxLength characters, shown as mask when one is given;
        /// the body is the title, a zero byte and the starting text.
        /// </summary>
        public CUDP.ResultCode ShowInputBox(string title, string text, char? mask, int maxLength, string ip, int port, bool isBlocking, int blockingTimeout, int countTry, out string value)
        {
            // The title ends with a zero byte so the terminal can tell it from the starting text.
            var body = TextEncoding.GetBytes(title ?? "").Concat(new byte[] { 0 }).Concat(TextEncoding.GetBytes(text ?? "")).ToArray();
            // The maximum length goes as Param1. The mask character's code goes as Param2, and 0
            // means no mask.
            var result = Ask(ip, port, isBlocking, blockingTimeout, countTry, CUDP.Command.cmShowInputBox, maxLength, mask ?? 0, body, out byte[] answer);
            // Decoded with the static Encoding as it is when the answer arrives.
            value = answer == null ? null : TextEncoding.GetString(answer);
            return result;
        }

        public CUDP.ResultCode PlaySound(byte sound, string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Ask(ip, port, isBlocking, blockingTimeout, countTry, CUDP.Command.cmPlaySound, sound, 0);

        /// <summary>
        /// The timeout goes as Param1, and the user record is in the given encoding.
        /// </summary>
        public CUDP.ResultCode ShowAuthenticationOK(clsUserInfo user, CUDP.EncodingType encoding, byte timeout, string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Ask(ip, port, isBlocking, blockingTimeout, countTry, CUDP.Command.cmShowAuthenticationOK, timeout, 0, user.GetBytes(TextOf(encoding)));

        public CUDP.ResultCode SearchDevice(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, out List<string> macAddresses)
        {
            var result = Ask(ip, port, isBlocking, blockingTimeout, countTry, CUDP.Command.cmSearchDevice, 0, 0, new byte[0], out byte[] answer);
            // Each MAC address is one ASCII line of the answer; the list is null on failure.
            macAddresses = Lines(answer);
            return result;
        }

        public CUDP.ResultCode FormatMemory(string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Ask(ip, port, isBlocking, blockingTimeout, countTry, CUDP.Command.cmFormatMemory, 0, 0);

        /// <summary>
        /// The text is sent with no terminator, in the encoding passed in.
        /// </summary>
        public CUDP.ResultCode SetRegisteredTo(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, string value, CUDP.EncodingType encoding)
            => Ask(ip, port, isBlocking, blockingTimeout, countTry, CUDP.Command.cmSetRegisteredTo, 0, 0, TextOf(encoding).GetBytes(value ?? ""));

        /// <summary>
        /// The body is the user's 8-byte big-endian code followed by the message in the static
        /// Encoding.
        /// </summary>
        public CUDP.ResultCode AddUserMessage(long code, string ip, int port, bool isBlocking, int blockingTimeout, int countTry, string message)
            => Ask(ip, port, isBlocking, blockingTimeout, countTry, CUDP.Command.cmAddUserMessage, 0, 0, Code(code).Concat(TextEncoding.GetBytes(message ?? "")).ToArray());

        /// <summary>
        /// The body is built by clsGroupMessage with the current Encoding.
        /// </summary>
        public CUDP.ResultCode AddGroupMessage(string ip, int port, bool isBlocking, int blockingTimeout, int countTry, clsGroupMessage message)
            => Ask(ip, port, isBlocking, blockingTimeout, countTry, CUDP.Command.cmAddGroupMessage, 0, 0, message.GetBytes(TextEncoding));

        /// <summary>
        /// Like FormatMemory and DeleteAllUsersData, this sends an empty body with both parameters
        /// 0.
        /// </summary>
        public CUDP.ResultCode DeleteAllUserMessages(string ip, int port, bool isBlocking, int blockingTimeout, int countTry)
            => Ask(ip, port, isBlocking, blockingTimeout, countTry, CUDP.Command.cmDeleteAllUserMessages, 0, 0);
    }
}
