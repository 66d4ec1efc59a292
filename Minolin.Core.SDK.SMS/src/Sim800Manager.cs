/*
 * Drives a serial-attached GSM modem with AT commands and exposes them as async methods. Callers
 * enqueue CommandProfile objects, a background thread writes them one at a time and waits on each,
 * and the serial DataReceived handler splits incoming bytes into CRLF-delimited frames. Each frame
 * then either completes or fails the pending command, raises the Ring or SmsDelivery event, or is
 * collected as a response line. InitializeAsync must run first, because it caches the message
 * format, character set and SMS settings that sending, listing and status-report decoding branch
 * on.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Minolin.Core;
using System.IO.Ports;
using System.Text;
using System.Text.RegularExpressions;

namespace Minolin.Core.SDK.SMS
{
    /// <summary>
    /// Owns the serial port for its lifetime; Dispose closes it and sets the flag the command
    /// thread checks on each outer loop pass.
    /// </summary>
    public class Sim800Manager : IDisposable
    {
        private readonly SerialPort prvSerialPort;
        /// <summary>
        /// Raw bytes handed from the serial handler to ProcessBuffer; it is only filled and drained
        /// inside the lock in PrvSerialPort_DataReceived.
        /// </summary>
        private readonly ConcurrentQueue<byte> prvBuffer;
        /// <summary>
        /// How many bytes of the CRLF token have matched so far (0, 1 or 2).
        /// </summary>
        private int prvTokenIndex;
        /// <summary>
        /// Accumulates the current line; bytes past 10240 are silently dropped by AppendFrameByte.
        /// </summary>
        private readonly byte[] prvFrameBuffer = new byte[10240];
        private int prvFrameLength;
        /// <summary>
        /// True after an opening CRLF, meaning the next CRLF closes the line and emits it as a
        /// frame.
        /// </summary>
        private bool prvStartOfFrameReceived;
        private readonly ConcurrentQueue<DataFrame> prvFrames;
        /// <summary>
        /// The command currently awaiting its reply. It is set before the command bytes are
        /// written, so reply frames always find the right target.
        /// </summary>
        private volatile CommandProfile prvCommandTaskCompletionSource;
        /// <summary>
        /// Response lines collected for the pending command until OK arrives; the fill count is
        /// prvCommandResponseIndex.
        /// </summary>
        private readonly DataFrame[] prvCommandResponses = new DataFrame[1280];
        private int prvCommandResponseIndex;
        /// <summary>
        /// The last emitted frame, kept so a following line without an opening CRLF can be appended
        /// to it.
        /// </summary>
        private DataFrame prvLastDataFrame;
        private bool prvLastFrameContinued;
        private readonly ConcurrentQueue<CommandProfile> prvQueuedTasks = new ConcurrentQueue<CommandProfile>();
        /// <summary>
        /// Cached modem state read by InitializeAsync and cleared by ResetState; SendSmsAsync
        /// refuses to run while the character set is null.
        /// </summary>
        private MessageFormat? prvMessageFormat;
        private string prvMessageCharSet;
        private SmsSettings prvSmsSettings;
        private SmsReciveSetting prvSmsReciveSetting;
        public event EventHandler Ring;
        public event EventHandler Sms;
        /// <summary>
        /// Builds the port name from the number, e.g. 3 gives "COM3".
        /// </summary>
        public Sim800Manager(byte portNumber, BaudRate baudRate=BaudRate.Auto) : this($"COM{portNumber}", baudRate)
        {
            
        }
        public Sim800Manager(string port, BaudRate baudRate=BaudRate.Auto)
        {
            prvSerialPort = new SerialPort(port);
            // Auto is not negotiated; it simply opens at 115200.
            prvSerialPort.BaudRate = (int)(baudRate == BaudRate.Auto ? BaudRate.Baud115200 : baudRate);
            prvSerialPort.DataBits = 8;
            prvSerialPort.Handshake = Handshake.None;
            prvSerialPort.Parity = Parity.None;
            // A threshold of 1 raises DataReceived for every byte, so short prompts such as "> "
            // are seen without waiting for more data.
            prvSerialPort.ReceivedBytesThreshold = 1;
            prvSerialPort.StopBits = StopBits.One;
            // The handler is attached before Open so no early bytes are missed.
            prvSerialPort.DataReceived += PrvSerialPort_DataReceived;
            prvFrames = new ConcurrentQueue<DataFrame>();
            prvBuffer=new ConcurrentQueue<byte>();
            prvSerialPort.Open();
            // The command-writing thread is a background thread, so it does not keep the process
            // alive.
            Thread thread=new Thread(ProcessCommand);
            thread.IsBackground = true;
            thread.Start(); 
        }

        private void PrvSerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // The lock serialises overlapping DataReceived calls, so the frame state fields are
            // only touched by one thread at a time.
            lock (prvBuffer)
            {
                // Reads exactly the bytes available now; a line split across events is continued
                // by the persistent frame state.
                int count = prvSerialPort.BytesToRead;
                byte[] buffer = new byte[count];
                prvSerialPort.Read(buffer, 0, count);
                foreach (byte b in buffer)
                {
                    prvBuffer.Enqueue(b);
                }

                // Bytes are framed first, then the complete frames are dispatched, all within the
                // same lock.
                ProcessBuffer();
                ProcessDataFrame();
            }
        }
        /// <summary>
        /// Advances the CRLF matcher by one byte and returns true when the byte was consumed as
        /// part of the token. It returns false, leaving prvTokenIndex unchanged, on a mismatch, and
        /// ProcessBuffer recovers from that case.
        /// </summary>
        private bool CheckFrameToken(byte b)
        {
            if (prvStartOfFrameReceived)
            {
                if (FrameToken[prvTokenIndex] == b)
                {
                    prvTokenIndex++;
                    if (prvTokenIndex == FrameToken.Length)
                    {
                        // An empty line inside a frame (CRLF CRLF) just restarts the token match
                        // and keeps waiting for content.
                        if (prvFrameLength == 0)
                        {
                            prvTokenIndex = 0;
                        }
                        else
                        {
                            // The closing CRLF of a non-empty line emits it; for "\r\nOK\r\n" the
                            // second CRLF emits "OK".
                            AddFrame();
                        }
                    }
                    return true;
                }

            }
            else
            {
                if (FrameToken[prvTokenIndex] == b)
                {
                    prvTokenIndex++;
                    if (prvTokenIndex == FrameToken.Length)
                    {
                        prvTokenIndex = 0;
                        if (prvFrameLength > 0)
                        {
                            // A CRLF that closes a line arriving after a frame was already emitted
                            // continues that frame once, so a multi-line reply such as a +CMGL header
                            // plus its PDU line becomes one frame joined by "\r\n". A further line
                            // starts a new frame. The frame
                            // object may already sit in the response array; it is mutated in place
                            // there.
                            if (prvLastDataFrame != null && !prvLastFrameContinued)
                            {
                                prvLastDataFrame.Append(Encoding.ASCII.GetString(FrameToken));
                                prvLastDataFrame.Append(Encoding.ASCII.GetString(prvFrameBuffer, 0, prvFrameLength));
                                prvLastFrameContinued = true;
                            }
                            else if (prvLastDataFrame != null)
                            {
                                AddFrame();
                            }
                            else
                            {
                                prvStartOfFrameReceived = true;
                            }


                            prvFrameLength = 0;
                        }
                        else
                        {
                            // An opening CRLF with nothing buffered marks the start of a line, as
                            // in the first two bytes of "\r\nOK\r\n".
                            prvStartOfFrameReceived = true;
                        }
                    }
                    return true;

                }
            }

            return false;

        }
        /// <summary>
        /// Turns the buffered bytes into a DataFrame, queues it for ProcessDataFrame and resets all
        /// framing state to "outside a line".
        /// </summary>
        private void AddFrame()
        {
            prvLastDataFrame = new DataFrame(Encoding.ASCII.GetString(prvFrameBuffer, 0, prvFrameLength));
            prvFrames.Enqueue(prvLastDataFrame);
            prvLastFrameContinued = false;
            prvStartOfFrameReceived = false;
            prvTokenIndex = 0;
            prvFrameLength = 0;
        }
        private void AppendFrameByte(byte b)
        {
            if (prvFrameLength < prvFrameBuffer.Length)
            {
                prvFrameBuffer[prvFrameLength] = b;
                prvFrameLength++;
            }
        }
        /// <summary>
        /// Drains the byte queue through the framing state machine. When a partial CRLF match
        /// breaks, e.g. a lone CR followed by 'A', the already-matched token bytes are written into
        /// the line as data. The breaking byte is then re-checked, so it can itself start a new
        /// token.
        /// </summary>
        private void ProcessBuffer()
        {
            while (prvBuffer.TryDequeue(out byte b))
            {
                if (prvStartOfFrameReceived)
                {
                    if (!CheckFrameToken(b))
                    {
                        if (prvTokenIndex > 0)
                        {
                            
                            for (int i = 0; i < prvTokenIndex; i++)
                            {
                                AppendFrameByte(FrameToken[i]);
                            }
                            prvTokenIndex = 0;
                            if (CheckFrameToken(b))
                                continue; ;
                        }
                        AppendFrameByte(b);
                        // The modem's "> " prompt ends without CRLF, so a two-byte line is
                        // compared with the prompt bytes pairwise and emitted at once; otherwise a
                        // send command would never see its prompt.
                        if (prvFrameLength == ExpectingInput.Length)
                        {
                            if (prvFrameBuffer.TakePeerToPeer(ExpectingInput).All(n => n.Item1 == n.Item2))
                            {
                                AddFrame();
                            }


                        }
                    }
                }
                else
                {
                    // Outside a line, bytes are still buffered. They form a continuation line,
                    // such as a PDU after a +CMGL header, that CheckFrameToken attaches when its
                    // CRLF arrives.
                    if (!CheckFrameToken(b))
                    {
                        if (prvTokenIndex > 0)
                        {
                            for (int i = 0; i < prvTokenIndex; i++)
                            {
                                AppendFrameByte(FrameToken[i]);
                            }
                            prvTokenIndex = 0;

                            if (CheckFrameToken(b))
                                continue; ;
                        }
                        AppendFrameByte(b);
                    }
                }

            }
        }

        /// <summary>
        /// Matches a parenthesised list after ": " or ","; "+CMGD: (1-50),(0-4)" yields the groups
        /// "1-50" and "0-4".
        /// </summary>
        private static readonly Regex ParamExtract = new Regex(@"(?:\: |,)\((?<data>[\d\-\,]+)\)");
        /// <summary>
        /// Captures a number or a quoted word after ": ". The quotes are part of the group, so
        /// "+CSCS: \"GSM\"" yields the value with its quotes.
        /// </summary>
        private static readonly Regex ValueExtract = new Regex("\\: (?<data>\\d+|(\\\"[\\d\\w\\-_\\.]+\\\"))");
        private static readonly Regex CmsErrorRegex = new Regex("^\\+CMS ERROR: (?<code>\\d+)$",RegexOptions.IgnoreCase);
        private static readonly Regex CmeErrorRegex = new Regex("^\\+CME ERROR: (?<code>\\d+)$",RegexOptions.IgnoreCase);
        private static readonly Regex CMTRegex = new Regex("^\\+CMT:[\\s\\t]*\\\"(?<code>[\\dABCDEF]+)\",\".*\",\"(?<date>[\\d\\/,:\\+]+)\"",RegexOptions.IgnoreCase);
        /// <summary>
        /// Splits a text-mode +CDS status report into first octet, reference, quoted recipient,
        /// address type, the two quoted timestamps and status.
        /// </summary>
        private static readonly Regex CdsRegex = new Regex(@"^\+CDS:\s*(?<fo>\d+)\s*,\s*(?<mr>\d+)\s*,\s*(?<ra>"".*?"")\s*,\s*(?<tora>\d+)\s*,\s*(?<scts>"".*?"")\s*,\s*(?<dt>"".*?"")\s*,\s*(?<st>\d+)$",RegexOptions.IgnoreCase);
        private static readonly byte[] FrameToken = new byte[]{13, 10};
        /// <summary>
        /// The bytes of the "&gt; " prompt.
        /// </summary>
        private static readonly byte[] ExpectingInput = new byte[] { 62, 32 };
        /// <summary>
        /// A CR ends an ordinary command; message bodies are sent without it and end with Ctrl-Z
        /// instead.
        /// </summary>
        private static readonly byte[] CommandTermination = { 13 };
        /// <summary>
        /// Returns one ParsedItem per parenthesised group, or null only when the input is null.
        /// </summary>
        private static ParsedItem[] ExtractParams(string rawData)
        {
            if (rawData is null)
                return null;
            return ParamExtract.Matches(rawData).Cast<Match>().Select(n => new ParsedItem(n.Groups["data"].Value))
                .ToArray();
        }
        private static string ExtractStringValue(string rawData)
        {
            if (rawData is null)
                return null;
            return ValueExtract.Match(rawData).Groups["data"].Value;
        }
        /// <summary>
        /// Throws from int.Parse when the value is missing or quoted.
        /// </summary>
        private static int? ExtractIntValue(string rawData)
        {
            if (rawData is null)
                return null;
            return int.Parse(ValueExtract.Match(rawData).Groups["data"].Value);
        }
        /// <summary>
        /// Dispatches each queued frame by its text. RING raises Ring. The prompt completes the
        /// pending command with a null result. ERROR, +CMS and +CME fail it with typed exceptions,
        /// and OK completes it with the collected lines. Any other line is stored as a response.
        /// Error branches reset the response count so stale lines do not leak into the next
        /// command.
        /// </summary>
        private void ProcessDataFrame()
        {
            while (prvFrames.TryDequeue(out DataFrame frame))
            {
                string st = frame.ToString();
                if (st == "RING")
                    Ring?.Invoke(this, EventArgs.Empty);
                else if (st == "> ")
                {
                    // A null result lets the command thread move on to the sub-command or queued
                    // command that writes the message body.
                    prvCommandTaskCompletionSource.SetResult(null);
                }
                else if (st == "ERROR")
                {
                    prvCommandResponseIndex = 0;
                    prvCommandTaskCompletionSource.SetException(new GeneralErrorException());
                }else if (CmsErrorRegex.IsMatch(st))
                {
                    prvCommandResponseIndex = 0;
                    // E.g. "+CMS ERROR: 500" yields code 500.
                    int code = int.Parse(CmsErrorRegex.Match(frame.ToString()).Groups["code"].Value);
                    prvCommandTaskCompletionSource.SetException(
                        new GsmServiceErrorException(code));
                }else if (CmeErrorRegex.IsMatch(st))
                {
                    prvCommandResponseIndex = 0;
                    int code = int.Parse(CmeErrorRegex.Match(frame.ToString()).Groups["code"].Value);
                    prvCommandTaskCompletionSource.SetException(
                        new GsmEquipmentErrorException(code));
                }else if (CMTRegex.IsMatch(st))
                {
                    
                }else if (CdsRegex.IsMatch(st))
                {
                    // Decoding depends on the cached format and character set, so InitializeAsync
                    // must have run.
                    if (prvMessageFormat == MessageFormat.Text)
                    {
                        var match = CdsRegex.Match(st);
                        byte fo = byte.Parse(match.Groups["fo"].Value);
                        int mr = int.Parse(match.Groups["mr"].Value);
                        string ra = match.Groups["ra"].Value;
                        // Strips the surrounding quotes from the recipient address before decoding
                        // it.
                        ra = ra.Substring(1, ra.Length - 2);
                        GsmStringReader reader=new GsmStringReader(ra);
                        if (prvMessageCharSet == Sim800GsmCharSet.Ucs2)
                        {
                            ra = reader.ReadUcs2Encoded();
                        }
                        else if (prvMessageCharSet == Sim800GsmCharSet.Gsm)
                        {
                            ra = reader.ReadGsm7Encoded(0);
                            
                        }
                        else
                        {
                            prvCommandResponseIndex = 0;
                            prvCommandTaskCompletionSource.SetException(new DecoderFallbackException("+CDS address Can not be Decode"));
                            // break leaves the remaining frames queued; they are dispatched on the
                            // next DataReceived call.
                            break;
                        }

                        AddressType tora = new AddressType(byte.Parse(match.Groups["tora"].Value));
                        
                        // Takes the first two digits of the current year as the century, because
                        // the modem timestamps carry a two-digit year.
                        string year=DateTime.Now.Year.ToString().Remove(2);
                        string scs = match.Groups["scts"].Value;
                        // The part after '+' (the time-zone field) is dropped before parsing, and
                        // the century prefix is added in front.
                        DateTime scts = DateTime.Parse(year+scs.Substring(1,scs.Length-2).Split('+').First());
                        string dsc = match.Groups["dt"].Value;
                        DateTime dt = DateTime.Parse(year + dsc.Substring(1,dsc.Length-2).Split('+').First());
                        SmsDeliveryEventArg arg = new SmsDeliveryEventArg(new SmsFirstOctet(fo,false), mr,ra,  tora,scts,
                            dt);
                        prvSmsDelivery?.Invoke(this,arg);






                    }
                    else
                    {
                        prvCommandResponseIndex = 0;
                        prvCommandTaskCompletionSource.SetException(new DecoderFallbackException("+CDS address Can not be Decode"));
                        break;
                    }
                }
                else if (st == "OK")
                {
                    // Copies the collected lines out before the index is reset, because the
                    // response array is reused by the next command.
                    string[] utils=new string[prvCommandResponseIndex];
                    for (int i = 0; i < prvCommandResponseIndex; i++)
                    {
                        utils[i] = prvCommandResponses[i].ToString();
                    }

                    prvCommandResponseIndex = 0;
                    prvCommandTaskCompletionSource.SetResult(utils);
                }
                else
                {
                    // Lines beyond the 1280 slots are discarded. The index is reset only on OK or
                    // an error. Lines arriving while no command is pending are dropped.
                    var pending = prvCommandTaskCompletionSource;
                    if (pending != null && !pending.Task.IsCompleted && prvCommandResponseIndex < prvCommandResponses.Length)
                        prvCommandResponses[prvCommandResponseIndex++] = frame;
                }
            }

        }

        /// <summary>
        /// Runs on the background thread: it spins until work is queued, then sends each command
        /// and blocks on its Wait. It then follows the SubCommandProfile chain, so a prompt-driven
        /// pair like AT+CMGS and its body is written back to back with no other queued command
        /// between them.
        /// </summary>
        private void ProcessCommand()
        {
            while(!prvExitThread)
            {
                SpinWait wait = new SpinWait();

                while (prvQueuedTasks.IsEmpty)
                {
                    wait.SpinOnce();
                }
                while (prvQueuedTasks.TryDequeue(out CommandProfile command))
                {
                    do
                    {
                        try
                        {
                            // Publishing the pending command before writing ensures a fast reply
                            // is not dispatched to the previous command.
                            prvCommandTaskCompletionSource = command;
                            byte[] buffer = Encoding.ASCII.GetBytes(command.Command);
                            prvSerialPort.Write(buffer, 0, buffer.Length);
                            if (command.Terminate)
                                prvSerialPort.Write(CommandTermination, 0, CommandTermination.Length);
                            // When Wait returns false, the cached modem settings are cleared.
                            // SendSmsAsync then throws until InitializeAsync runs again.
                            if (!prvCommandTaskCompletionSource.Wait())
                                ResetState();
                            command = command.SubCommandProfile;
                        }
                        catch (Exception e)
                        {
                            // A write failure fails only the current profile and abandons the rest
                            // of its sub-command chain.
                            if(!command.Task.IsCompleted)
                                command.SetException(e);
                            command = null;
                        }
                    } while (command != null);
                    
                }
            }
        }

        private void ResetState()
        {
            prvMessageFormat = null;
            prvMessageCharSet = null;
            prvSmsSettings = null;
            prvSmsReciveSetting = null;
        }
        /// <summary>
        /// Queues a command and returns its task; commands are written strictly in enqueue order,
        /// one at a time.
        /// </summary>
        public Task<string[]> RunCommand(string command,bool terminate=true,int? timeout=null) {

            CommandProfile profile = new CommandProfile(command, terminate, timeout);
            prvQueuedTasks.Enqueue(profile);
            return profile.Task;
        }

        public Task<string[]> RunCommand(CommandProfile t)
        {
            prvQueuedTasks.Enqueue(t);
            return t.Task;
        }

        /// <summary>
        /// Echo is turned off first so the typed command is not returned as a response line.
        /// Numeric-free result codes are then enabled so OK and ERROR frames arrive to complete
        /// every later command. The remaining calls fill the caches used by sending, listing and
        /// +CDS decoding.
        /// </summary>
        public async Task InitializeAsync()
        {
            await SetCommandEchoModeAsync(false);
            await SetResultCodePresentationAsync(true);
            prvMessageFormat = await GetCurrentMessageFormatAsync();
            prvMessageCharSet = await GetCurrentDeviceCharSetAsync();
            prvSmsSettings = await GetSmsTextModeSettingsAsync();
            prvSmsReciveSetting = await GetCurrentSmsReciveSettingAsync();

        }

        protected async Task SetResultCodePresentationAsync(bool enable)
        {
            await RunCommand($"ATQ{(enable?0:1)}");
        }
        protected async Task SetCommandEchoModeAsync(bool enable)
        {
            await RunCommand($"ATE{(enable?1:0)}");
        }
        public async Task CheckAsync(int timeout)
        {
            await RunCommand("AT", timeout: timeout);
        }
        public async Task HangUpAsync()
        {
            await RunCommand("ATH");
        }
        public async Task<string> GetProductInfosAsync()
        {
            var s=await RunCommand("ATI");
            return s[0];
        }
        public async Task<MessageFormat[]> GetSupportedSmsFormatAsync()
        {
            var s=await RunCommand("AT+CMGF=?");
            // "+CMGF: (0,1)" gives one ParsedItem with values 0 and 1, mapped to the two formats.
            return ExtractParams(s[0])?[0].Select(n=>(MessageFormat)(int)n).ToArray();
        }
        public async Task<MessageFormat> GetCurrentMessageFormatAsync()
        {
            var s=await RunCommand("AT+CMGF?");
            return (MessageFormat)ExtractIntValue(s[0])!;
        }
        public async Task SetMessageFormatAsync(MessageFormat format)
        {
            await RunCommand($"AT+CMGF={(int)format}");
            prvMessageFormat = format;
        }
        public async Task<SignalStrength> GetSignalStrengthAsync()
        {
            var s=await RunCommand("AT+CSQ");
            int rssi = ExtractIntValue(s[0]).Value;
            // rssi 0-1 is NoSignal, 2-9 Weak, 10-15 Normal, 16-19 Good and 20 or more Excellent;
            // 99 (not detectable) is NoSignal.
            return rssi > 1 && rssi != 99 ? rssi > 9 ? (rssi > 15 ? rssi > 19 ? SignalStrength.Excellent : SignalStrength.Good : SignalStrength.Normal) : SignalStrength.Low : SignalStrength.NoSignal;
        }

        public async Task<ResponsePinCode> GetSimPinStateAsync()
        {
            var s=await RunCommand("AT+CPIN?");
            // "+CPIN: SIM PIN" becomes "SIMPIN" after taking the text after the colon and removing
            // spaces, then it is parsed case-insensitively as an enum name.
            string result = s.FirstOrDefault()?.Split(':').Last().Replace(" ", "");
            return (ResponsePinCode)Enum.Parse(typeof(ResponsePinCode),result, true);
        }

        public async Task<DeleteParams> GetDeleteMessageSupportedParamsAsync()
        {
            var s=await RunCommand("AT+CMGD=?");
            var result=ExtractParams(s[0]);
            DeleteOption[] deleteOptions;
            // For "(0-4)", Length is 4, so the array holds 5 entries filled with options 0 to 4. A
            // list such as "(0,1,4)" maps its values directly.
            if (result[1].IsRange)
            {
                deleteOptions=new DeleteOption[result[1].Length + 1];
                for (int i = (int)result[1][0]; i <= (int)result[1][1]; i++)
                {
                    deleteOptions[i - (int)result[1][0]] = (DeleteOption)i;
                }
            }
            else
            {
                deleteOptions=result[1].Select(n=>(DeleteOption)(int)n).ToArray();
            }
            // The first group gives the index bounds, e.g. "(1-50)" gives 1 and 50.
            return new DeleteParams((int)result[0][0],(int)result[0][1],deleteOptions);
        }
        public async Task DeleteMessageAsync(int index,DeleteOption deleteOption)
        {
            await RunCommand($"AT+CMGD={index},{(int)deleteOption}");
        }

        public async Task<SmsBase[]> GetMessageListAsync(MessageStatus messageStatus, RetrieveMessageMode mode)
        {
            string status;
            // PDU mode takes the numeric status; text mode takes the quoted keyword, and unlisted
            // values fall back to received-unread.
            if (prvMessageFormat == MessageFormat.Pdu)
                status = ((int)messageStatus).ToString();
            else
                status = messageStatus switch
                {
                    MessageStatus.ReceivedUnread => "\"REC UNREAD\"",
                    MessageStatus.ReceivedRead => "\"REC READ\"",
                    MessageStatus.StoredUnsent => "\"STO UNSENT\"",
                    MessageStatus.StoredSent => "\"STO SENT\"",
                    MessageStatus.All => "\"ALL\"",
                    _ => "\"REC UNREAD\""
                };

            var s = await RunCommand($"AT+CMGL={status},{(int)mode}");

            // Each response is one frame joined by "\r\n". For "+CMGL: 3,1,,24\r\n<pdu>", the
            // header "3,1,,24" gives index 3 and status 1, and the text after the CRLF is parsed
            // as the PDU.
            SmsBase[] smss=await Task.Run(() =>
            {
                var result=new SmsBase[s.Length];
                for (int i = 0; i < s.Length; i++)
                {
                    if (prvMessageFormat == MessageFormat.Pdu)
                    {
                        int headerEnd = s[i].IndexOf("\r\n");
                        string header = s[i].Substring("+CMGL: ".Length, headerEnd-("+CMGL: ".Length));
                        string[] parts = header.Split(',');
                        string pdu = s[i].Substring(headerEnd + 2);
                        result[i] = SmsBase.Parse(pdu, (MessageStatus)int.Parse(parts[1]));
                        result[i].Index = int.Parse(parts[0]);
                    }

                }

                return result;
            });
            return smss;
        }
        public async Task<MessageStatus[]> GetSupportedMessageStatusesAsync()
        {
            var result=await RunCommand("AT+CMGL=?");
            // Flattens every group, expanding ranges, so "(0-4)" yields statuses 0 through 4.
            return ExtractParams(result[0]).SelectMany(p => p.Numbers).Select(n => (MessageStatus)n).ToArray();
        }
        public async Task<string[]> GetSupportedDeviceCharSetAsync()
        {
            var result=await RunCommand("AT+CSCS=?");
            // Returns the entries inside the first parentheses, split on commas, with any quotes
            // kept.
            return Regex.Match(result[0], @"\((?<data>[^\)]*)\)").Groups["data"].Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }
        public async Task<string> GetCurrentDeviceCharSetAsync()
        {
            var result=await RunCommand("AT+CSCS?");
            return ExtractStringValue(result[0]);
        }
        public async Task<SmsReciveSetting> GetCurrentSmsReciveSettingAsync()
        {
            var result=await RunCommand("AT+CNMI?");
            return SmsReciveSetting.Parse(result[0]);
        }
        public async Task SetSmsReciveSettingAsync(SmsReciveSetting reciveSetting)
        {
            // The setting's string form supplies everything after "AT".
            var result=await RunCommand($"AT"+reciveSetting);
        }
        public async Task SetDeviceCharSetAsync(string encoding)
        {
            await RunCommand("AT+CSCS=" + encoding);
            // The value is cached exactly as given, and that cached string selects the UCS2 or GSM
            // branch when sending and decoding.
            prvMessageCharSet = encoding;
        }

        public async Task<AddressType[]> GetSupportedAddressTypesAsync()
        {
            var r = await RunCommand("AT+CSTA=?");
            return ExtractParams(r[0]).SelectMany(p => p.Numbers).Select(n => new AddressType((byte)n)).ToArray();
        }
        public async Task<AddressTypeEnum> GetCurrentAddressTypeAsync()
        {
            var r = await RunCommand("AT+CSTA?");
            return (AddressTypeEnum)ExtractIntValue(r[0]);
        }
        public async Task SetAddressTypeAsync(AddressTypeEnum addressType)
        {
            await RunCommand($"AT+CSTA={(int)addressType}");
        }
        public async Task<SmsBase> ReadSmsAsync(int index,RetrieveMessageMode mode)
        {
            var ss=await RunCommand($"AT+CMGR={index},{(int)mode}");
            SmsBase sms=null;
            if (prvMessageFormat == MessageFormat.Pdu)
            {
                int headerEnd = ss[0].IndexOf("\r\n");
                string header = ss[0].Substring("+CMGL: ".Length, headerEnd-("+CMGL: ".Length));
                string[] parts = header.Split(',');
                string pdu = ss[0].Substring(headerEnd + 2);
                sms = SmsBase.Parse(pdu, (MessageStatus)int.Parse(parts[0]));
                sms.Index = index;
            }
            return sms;
        }
        public async Task<int> SendSmsAsync(string messageText, string destinationAddress)
        {
            // A null character set means InitializeAsync has not completed, or the cache was
            // cleared after a failed wait.
            if(prvMessageCharSet is null)
                throw new InvalidOperationException("Class not initialized");
            if (prvMessageFormat == MessageFormat.Text)
            {
                string[] s;
                if (prvMessageCharSet == Sim800GsmCharSet.Ucs2)
                {
                    
                    // The address and body are encoded as big-endian UTF-16 bytes and written with
                    // ToNumberChars(16). The body is chained as a sub-command sent without CR
                    // right after the prompt and ended by Ctrl-Z.
                    var command=new CommandProfile("AT+CMGS="+ $"\"{new string(System.Text.Encoding.BigEndianUnicode.GetBytes(destinationAddress).ToNumberChars(16).ToArray())}\"" );
                    command.SetSubCommandProfile(
                        $"{new string(System.Text.Encoding.BigEndianUnicode.GetBytes(messageText).ToNumberChars(16).ToArray())}\u001A",false);
                    s = await RunCommand(command);


                }
                else if (prvMessageCharSet == Sim800GsmCharSet.Gsm)
                {
                    // The first call completes on the "> " prompt with a null result; the second
                    // sends the body and completes on OK with the "+CMGS:" line.
                    await RunCommand("AT+CMGS="+ $"\"{destinationAddress}\"");
                    s=await RunCommand($"{messageText}\u001A", false);
                }
                else
                {
                    await RunCommand("AT+CMGS="+ $"\"{destinationAddress}\"");
                    s=await RunCommand($"{messageText}\u001A", false);
                }
                // "+CMGS: 17" yields message reference 17.
                return int.Parse(s[0].Substring("+CMGS: ".Length));
            }
            else
            {
                // PDU mode builds a submit PDU with a preset service-centre address, an
                // international destination and a seven-hour relative validity, then serialises it
                // as hex text.
                SmsSubmit sms = SmsSubmit.SmsForSendPersian;
                SmscAddress.InitializeToIrancell(sms.ServiceCenter);
                sms.DestinationAddress.InitializeToInternationalNumber(destinationAddress);
                sms.ValidityPeriodFormat = ValidityPeriodFormat.Relative;
                sms.RelativeValidityPeriod = new TimeSpan(7,0,0);
                sms.Message = messageText;
                StringBuilder sb=new StringBuilder(200);
                GsmStringWriter writer=new GsmStringWriter(sb);
                sms.Save(writer);
                // The length argument counts bytes after the service-centre part: e.g. 60 hex
                // characters with a service-centre length of 8 give (60 - 16) / 2 = 22.
                await RunCommand($"AT+CMGS={(sb.Length - sms.ServiceCenter.Length*2) / 2}");
                var s=await RunCommand($"{sb}\u001A",false);
                return int.Parse(s[0].Substring("+CMGS: ".Length));
            }
        }
            
        public async Task WriteSmsToMemoryAsync()
        {
           await Task.Run(() =>
            {
                
            });
        }

        public async Task SendSmsFromMemoryAsync()
        {
            await Task.Run(() =>
            {

            });
        }

        public async Task SetSmsTextModeSettingsAsync(SmsSettings settings)
        {
            // Only these two first-octet types are accepted before the command is sent.
            if (settings.SmsType != SmsType.CommandOrStatusReport && settings.SmsType != SmsType.SubmitOrReport)
            {
                throw new NotSupportedException($"Sms Type '{settings.SmsType}' not supported.");
            }

            await RunCommand($"AT+CSMP={settings}");
            // The cache is updated only after the modem accepts the command; a failure throws
            // before this line.
            prvSmsSettings = settings;
        }

        public async Task<SmsSettings> GetSmsTextModeSettingsAsync()
        {
            var s=await RunCommand("AT+CSMP?");
            return new SmsSettings(s[0]);;
        }
        public async Task<string> GetSupportedSmsTextModeSettingsAsync()
        {
            var s=await RunCommand("AT+CSMP=?");
            return s[0];
        }
        public async Task SetShowDetailTextModeSmsAsync(bool show)
        {
            await RunCommand($"AT+CSDH={(show?1:0)}");
        }
        public async Task<bool> GetShowDetailTextModeSmsAsync()
        {
            var s=await RunCommand("AT+CSDH?");
            // Only the exact line "+CSDH: 1" counts as enabled.
            return s[0] == "+CSDH: 1";
        }
        public async Task SetMessageServiceAsync()
        {
            await Task.Run(() =>
            {

            });
        }

        /// <summary>
        /// Public wrapper over the private event that the +CDS branch raises.
        /// </summary>
        public event EventHandler<SmsDeliveryEventArg>? SmsDelivery
        {
            add
            {
                prvSmsDelivery += value;
            }
            remove
            {
                prvSmsDelivery -= value;
            }
        }

        /// <summary>
        /// Exceptions from closing the port are swallowed so that disposal and the exit flag always
        /// go ahead.
        /// </summary>
        public void Dispose()
        {
            try
            {
                prvSerialPort.Close();
                prvSerialPort.Dispose();
            }
            catch
            {
                
            }

            prvExitThread = true;
            GC.SuppressFinalize(this);
        }

        ~Sim800Manager()
        {
            // The finalizer reuses Dispose, which suppresses further finalization.
            Dispose();
        }

        private volatile bool prvExitThread;
        private event EventHandler<SmsDeliveryEventArg>? prvSmsDelivery;

        /// <summary>
        /// Mutable so a continuation line can be appended after the frame is already queued or
        /// stored as a response.
        /// </summary>
        private class DataFrame
        {
            private readonly StringBuilder prvData;
            public DataFrame(string data)
            {
                prvData = new StringBuilder(data);
            }
            public void Append(string extent)
            {
                prvData.Append(extent);
            }
            public override string ToString()
            {
                return prvData.ToString();
            }
        }
        /// <summary>
        /// One parenthesised group from a test-command reply: a list of ints such as "0,1", a range
        /// "a-b" stored as its two ends, or otherwise the raw strings.
        /// </summary>
        private class ParsedItem:IEnumerable<object>
        {
            private static readonly Regex NumberRegex = new Regex("^\\d+$");
            private static readonly Regex NumberRangeRegex = new Regex("^\\d+\\-\\d+$");
            protected readonly object[] Values;
            public ParsedItem(string rawData)
            {
                string[] parsedItems = rawData.Split(',');
                if (NumberRegex.IsMatch(parsedItems[0]))
                {
                    Values = parsedItems.Select(n => (object)int.Parse(n)).ToArray();
                }
                else if (NumberRangeRegex.IsMatch(parsedItems[0]))
                {
                    parsedItems = parsedItems[0].Split('-');
                    IsRange = true;
                    Values = parsedItems.Select(n => (object)int.Parse(n)).ToArray();
                }
                else
                    Values = parsedItems;
            }
            public bool IsRange { get; }
            /// <summary>
            /// For a range this is end minus start, so "0-4" gives 4 and callers add one to count
            /// the members.
            /// </summary>
            public int Length
            {
                get
                {
                    if (IsRange)
                        return (int)Values[1] - (int)Values[0];
                    return Values.Length;
                }
            }

            public object this[int index] => Values[index];
            /// <summary>
            /// The listed numbers, with a range "a-b" given as every number from a to b.
            /// </summary>
            public IEnumerable<int> Numbers => IsRange ? Enumerable.Range((int)Values[0], Length + 1) : Values.Select(n => (int)n);
            IEnumerator IEnumerable.GetEnumerator()
            {
                return Values.GetEnumerator();
            }
            IEnumerator<object> IEnumerable<object>.GetEnumerator()
            {
                return ((IEnumerable<object>)Values).GetEnumerator();
            }
        }
    }
}
