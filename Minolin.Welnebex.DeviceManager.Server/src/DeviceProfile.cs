/*
 * Runs one device's side of a JSON-over-WebSocket protocol: it reads text messages, answers
 * registration and log-upload messages, and pulls attendance logs from the device page by page.
 * Receive is the only reader of the socket. Each parsed message is tagged with a Type code and
 * appended to prvBuffer, and GetNewLogs and GetAllLogs poll that buffer for their replies and take
 * them out. The bit flags in prvState gate Send and Receive. A successful registration moves this
 * profile in the shared device dictionary from its numeric-ID key to the device's serial number.
 */
using Solmevel;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Minolin.Welnebex.DeviceManager.Server.Common.Ipc;
using Minolin.Welnebex.DeviceManager.Server.Common;
using Newtonsoft.Json;
using System.Globalization;
using System.Linq;

namespace Minolin.Welnebex.DeviceManager.Server.Service
{
    public class DeviceProfile : IDisposable
    {
        private static Dictionary<string, JObject> PrvExtraResult;
        private ConcurrentDictionary<string, DeviceProfile> prvDevices;
        /// <summary>
        /// Created by the first constructed profile and shared by all of them; the date strings
        /// sent in settime and getalllog requests are formatted with it.
        /// </summary>
        private static CultureInfo prvCulture;
        private Timer prvTimer;
        private int prvPeriod;
        private HttpListenerWebSocketContext prvContext;
        /// <summary>
        /// Holds a combination of DeviceStatus bits. It starts as Register and is changed only
        /// through Interlocked.CompareExchange in Receive and Send.
        /// </summary>
        private int prvState;
        /// <summary>
        /// Used as a dictionary key in string form; after a successful registration, any entry
        /// under that key is removed.
        /// </summary>
        private int prvDeviceID;
        /// <summary>
        /// Messages that Receive has parsed and not yet consumed. The same list is handed to every
        /// ReceiveObject so that each message can remove itself.
        /// </summary>
        private List<ReceiveObject> prvBuffer;
        /// <summary>
        /// True only when every bit of the given flag is set in prvState; GetNewLogs and GetAllLogs
        /// use it to avoid starting a second Receive while one is running.
        /// </summary>
        public bool this[DeviceStatus status]
        {
            get
            {
                return ((prvState & (int)status) == (int)status);
            }
        }
        /// <summary>
        /// Returns null instead of throwing when the index is at or past the end of the buffer.
        /// </summary>
        public ReceiveObject this[int index]
        {
            get
            {
                if (prvBuffer.Count > index)
                {
                    return prvBuffer[index];
                }
                else
                    return null;
            }
        }
        /// <summary>
        /// The new profile starts with the Register bit set, so Send does nothing until a Receive
        /// has completed and cleared that bit.
        /// </summary>
        public DeviceProfile(HttpListenerWebSocketContext context, ConcurrentDictionary<string, DeviceProfile> Devices, int period, int deviceID)
        {
            prvContext = context;
            prvPeriod = period;
            prvTimer = new Timer(TimerCallback);
            Event = new ManualResetEvent(true);
            prvState = (int)DeviceStatus.Register;
            if (PrvExtraResult == null)
                PrvExtraResult = new Dictionary<string, JObject>();
            if (prvCulture == null)
                prvCulture = new CultureInfo("fa-IR");
            prvBuffer = new List<ReceiveObject>();
            prvDevices = Devices;
            prvDeviceID = deviceID;
        }
        private void TimerCallback(object state)
        {
        }
        public void Reset()
        {

        }
        /// <summary>
        /// Returns null if another Receive holds the Receive bit, if the socket is not open, or if
        /// ReceiveAsync throws. Otherwise it reads one complete text message, parses it as JSON,
        /// and handles the "cmd" or "ret" field. The message is buffered before it is returned.
        /// </summary>
        public async Task<ReceiveObject> Receive()
        {
            int state = prvState;
            Program.Logger.AddLog(String.Format("Device By SerialNumber {0} Start Receive State : {1}", SerialNumber, (DeviceStatus)state), LoggingLevel.Trace);
            // The exchange succeeds only if neither Send nor Receive is set at that moment. For
            // example, with prvState 0x10 (Register), the comparand is 0x10, the state becomes
            // 0x12, and both checks hold. With Send already set (0x01), the comparand is 0x00,
            // nothing is exchanged, and the method returns null.
            if (Interlocked.CompareExchange(ref prvState, prvState | (int)(DeviceStatus.Receive), (prvState & ~((int)(DeviceStatus.Send | DeviceStatus.Receive)))) == (state & ~((int)(DeviceStatus.Send | DeviceStatus.Receive))) && (prvState == (state | (int)DeviceStatus.Receive)))
            {
                // Each ReceiveAsync call fills at most 102400 bytes; longer messages arrive over
                // several iterations of the loop below.
                byte[] BF = new byte[102400];
                SpinWait wait = new SpinWait();
                state = prvState;
                Program.Logger.AddLog(String.Format("Device By SerialNumber {0} Enter Receive State : {1}", SerialNumber, (DeviceStatus)state), LoggingLevel.Trace);
                string textData = String.Empty;
                ArraySegment<Byte> buffer = new ArraySegment<byte>(BF);
                // The fragments are joined until EndOfMessage. After that, Receive and Register
                // are cleared together, so Send can run freely from the first completed message
                // on.
                if (prvContext?.WebSocket.State == WebSocketState.Open)
                {
                    WebSocketReceiveResult wsResult;
                    do
                    {
                        // A fresh token source is created for each read so that Dispose can cancel
                        // the read currently pending.
                        prvCancellationTokenSource = new CancellationTokenSource();
                        try
                        {
                            Program.Logger.AddLog("Device By SerialNumber " + SerialNumber + " Receive", LoggingLevel.Trace);
                            wsResult = await prvContext?.WebSocket.ReceiveAsync(buffer, prvCancellationTokenSource.Token);
                        }
                        catch (Exception)
                        {
                            // If the socket has closed, this profile is taken out of the shared
                            // dictionary under its serial number, and the context is dropped so
                            // that ConnectionState reports CouldNotConnect.
                            if (prvContext?.WebSocket.State == WebSocketState.Closed)
                            {
                                DeviceProfile device;
                                prvDevices.TryRemove(SerialNumber, out device);
                                prvContext = null;
                            }
                            return null;
                        }
                        Byte[] value = new byte[wsResult.Count];
                        Array.Copy(buffer.Array, value, wsResult.Count);
                        string vr = System.Text.Encoding.UTF8.GetString(value);
                        textData += vr;
                    } while (!wsResult.EndOfMessage);
                    while (Interlocked.CompareExchange(ref prvState, prvState & ~((int)(DeviceStatus.Receive | DeviceStatus.Register)), state) != state) wait.SpinOnce();
                    Program.Logger.AddLog(String.Format("Device By SerialNumber {0} Exit Receive State : {1}", SerialNumber, (DeviceStatus)prvState), LoggingLevel.Trace);
                }
                else return null;
                // A message with a "cmd" field is a device-initiated request and gets an answer.
                // Otherwise a "ret" field marks a reply to one of this class's requests. Any other
                // message keeps Type 0.
                JObject JResult = JObject.Parse(textData);
                string resultCommnad = JResult.Value<string>("cmd");
                string resultReturn = JResult.Value<string>("ret");
                // Type codes: 0 for registration or an unrecognized message, 1 for a getnewlog
                // reply, 2 for a getalllog reply, 3 for a sendlog upload.
                ReceiveObject RT = new ReceiveObject(prvBuffer) { Value = JResult, SerialNumber = SerialNumber };
                if (!string.IsNullOrEmpty(resultCommnad))
                {
                    switch (resultCommnad)
                    {
                        case "reg":
                            string claimedSerialNumber = JResult.Value<string>("sn");
                            JObject respance = new JObject();
                            respance["ret"] = "reg";
                            // A device is accepted only if the claimed "sn" appears in the
                            // configured device list. A missing "sn" is rejected.
                            bool IsAccept = claimedSerialNumber != null && ApplicationSettings.Instance.Devices.Any(n => n.SerialNumber == claimedSerialNumber);
                            respance["result"] = IsAccept;
                            respance["cloudtime"] = DateTime.Now.ToString();
                            Program.Logger.AddLog("Device By SerialNumber " + claimedSerialNumber + " connect and " + ((IsAccept) ? "Accept" : "Reject"), LoggingLevel.Trace);
                            if (IsAccept)
                                SerialNumber = claimedSerialNumber;
                            // The reply is sent whether or not the device was accepted, with
                            // "result" telling the device which; SerialNumber is set only on
                            // acceptance.
                            await Send(respance);
                            RT.Type = 0;
                            // The earliest Type 0 message already in the buffer is dropped; the
                            // current one is appended at the end of Receive.
                            ReceiveObject item = prvBuffer.FirstOrDefault(n => n.Type == 0);
                            if (item != null)
                            {
                                prvBuffer.Remove(item);
                            }
                            if (!IsAccept)
                                break;
                            // An existing profile for the same serial number is disposed, which
                            // closes its socket, and then replaced by this one; otherwise this
                            // profile is added. The entry under the numeric device ID is removed
                            // afterwards, so the profile ends up under its serial number only.
                            if (prvDevices.ContainsKey(SerialNumber))
                            {
                                prvDevices[SerialNumber].Dispose();
                                while (!prvDevices.TryUpdate(SerialNumber, this, prvDevices[SerialNumber])) wait.SpinOnce();
                            }
                            else
                            {
                                while (!prvDevices.TryAdd(SerialNumber, this)) wait.SpinOnce();
                            }
                            while (prvDevices.ContainsKey(prvDeviceID.ToString()) && !prvDevices.TryRemove(prvDeviceID.ToString(), out DeviceProfile device1)) wait.SpinOnce();
                            break;
                        // The upload is acknowledged by echoing its "count" and "logindex" with
                        // "result" true and "access" 1. The message itself is buffered as Type 3.
                        case "sendlog":
                            Program.Logger.AddLog("Device By SerialNumber " + SerialNumber + " Receive sendlog", LoggingLevel.Trace);
                            JObject respanceSendLog = new JObject();
                            respanceSendLog["ret"] = "sendlog";
                            respanceSendLog["result"] = true;
                            respanceSendLog["count"] = JResult.Value<int>("count");
                            respanceSendLog["logindex"] = JResult.Value<int>("logindex");
                            respanceSendLog["cloudtime"] = DateTime.Now.ToString();
                            respanceSendLog["access"] = 1;
                            await Send(respanceSendLog);
                            RT.Type = 3;
                            break;
                        default:
                            break;
                    }
                }
                else if (!string.IsNullOrEmpty(resultReturn))
                {
                    switch (resultReturn)
                    {
                        case "getnewlog":
                            Program.Logger.AddLog("Device By SerialNumber " + SerialNumber + " Receive getnewlog", LoggingLevel.Trace);
                            RT.Type = 1;
                            break;
                        case "getalllog":
                            Program.Logger.AddLog("Device By SerialNumber " + SerialNumber + " Receive getalllog", LoggingLevel.Trace);
                            RT.Type = 2;
                            break;
                        default:
                            break;
                    }
                }
                prvBuffer.Add(RT);
                return RT;
            }
            return null;
        }
        public async Task<DateTime?> GetDateTime()
        {
            return await Task.FromResult(default(DateTime?));
        }

        /// <summary>
        /// Sends a settime command and does not wait for a reply. If Send's state check fails,
        /// nothing is sent.
        /// </summary>
        public async Task SetDateTime(DateTime dateTime)
        {
            JObject request = new JObject();
            request["cmd"] = "settime";
            request["cloudtime"] = dateTime.ToString("yyyy-MM-dd HH:mm:ss", prvCulture);
            await Send(request);

        }
        /// <summary>
        /// Collects new logs in pages. The first request has "stn" true, and each later page is
        /// requested with "stn" false until the reply's "to" reaches its "count". This loop has no
        /// time limit, unlike GetAllLogs.
        /// </summary>
        public async Task<List<AttendanceLog>> GetNewLogs()
        {
            List<AttendanceLog> resultRet = new List<AttendanceLog>();
            JObject request = new JObject();
            request["cmd"] = "getnewlog";
            request["stn"] = true;
            await Send(request);
            bool IsEnd = false;
            do
            {
                ReceiveObject resultOb = null;
                do
                {
                    // While another caller is inside Receive, this loop only scans the buffer for
                    // a Type 1 reply instead of reading the socket.
                    if (!this[DeviceStatus.Receive])
                    {
                        resultOb = await Receive();
                    }
                    if (resultOb == null)
                        resultOb = prvBuffer.FirstOrDefault(n => n.Type == 1);
                    if(resultOb!=null)
                    {
                        // A message of another type is left in the buffer and the wait goes on;
                        // continue jumps to the loop condition, which is still true.
                        if (resultOb.Type != 1)
                        {
                            resultOb = null;
                            continue;
                        }
                    }
                } while (resultOb == null);
                // The reply is taken out of the buffer before it is processed, so a later scan
                // cannot find the same page again.
                resultOb.Remove();
                bool result = resultOb.Value.Value<bool>("result");
                if (result)
                {
                    int count = resultOb.Value.Value<int>("count");
                    int indexfrom = resultOb.Value.Value<int>("from");
                    int indexto = resultOb.Value.Value<int>("to");
                    JToken attRecords = resultOb.Value["record"];
                    // Every record becomes an AttendanceLog with InOutMode.Normal. The "time"
                    // string is read with DateTime.Parse under the current thread culture.
                    foreach (JToken item in attRecords)
                    {
                        int enrollid = item.Value<int>("enrollid");
                        string time = item.Value<string>("time");
                        int mode = item.Value<int>("mode");
                        int inout = item.Value<int>("inout");
                        int ievent = item.Value<int>("event");
                        resultRet.Add(new AttendanceLog()
                        {
                            DateTime = DateTime.Parse(time),
                            UserID = enrollid,
                            InOutMode = InOutMode.Normal
                        });
                    }
                    // Example: with count 250 and to 100, the next page is requested; once a reply
                    // arrives with to 250, the loop ends.
                    if (indexto < count)
                    {
                        request["stn"] = false;
                        await Send(request);
                    }
                    else
                    {
                        IsEnd = true;
                    }
                    continue;
                }
                // A reply whose "result" is false adds no records and requests nothing more; the
                // loop keeps waiting for another Type 1 reply.
                resultOb = null;
            } while (!IsEnd);
            return resultRet;
        }

        /// <summary>
        /// Works like GetNewLogs with Type 2 replies. The optional date bounds are sent as
        /// yyyy-MM-dd, or as empty strings when null. The result is null if no reply arrives in
        /// time.
        /// </summary>
        public async Task<List<AttendanceLog>> GetAllLogs(DateTime? from, DateTime? to)
        {
            List<AttendanceLog> resultRet = new List<AttendanceLog>();
            JObject request = new JObject();
            request["cmd"] = "getalllog";
            request["stn"] = true;
            if (from.HasValue)
                request["from"] = from.Value.ToString("yyyy-MM-dd", prvCulture);
            else
                request["from"] = "";
            if (to.HasValue)
                request["to"] = to.Value.ToString("yyyy-MM-dd", prvCulture);
            else
                request["to"] = "";
            await Send(request);
            // The start time is taken once, after the first request, so the 30-second limit covers
            // the whole transfer and not each page.
            DateTime now = DateTime.Now;
            int conter = 0;
            bool IsEnd = false;
            SpinWait wait=new SpinWait();
            do
            {
                ReceiveObject resultOb = null;
                do
                {
                    if (!this[DeviceStatus.Receive])
                    {
                        resultOb = await Receive();
                    }
                    if (resultOb == null)
                        resultOb = prvBuffer.FirstOrDefault(n => n.Type == 2);
                    if (resultOb != null)
                    {
                        if (resultOb.Type != 2)
                        {
                            resultOb = null;
                        }
                    }
                    // The clock is checked only after more than 1000 empty polls. The counter is
                    // never reset, so from then on every empty poll compares the elapsed time with
                    // 30 seconds.
                    if (resultOb == null)
                    {
                        wait.SpinOnce();
                        conter++;
                        if (conter > 1000)
                        {
                            if (DateTime.Now - now > new TimeSpan(0, 0, 30))
                                return null;
                        }
                    }
                } while (resultOb == null);
                resultOb.Remove();
                bool result = resultOb.Value.Value<bool>("result");
                if (result)
                {
                    int count = resultOb.Value.Value<int>("count");
                    int indexfrom = resultOb.Value.Value<int>("from");
                    int indexto = resultOb.Value.Value<int>("to");
                    JToken attRecords = resultOb.Value["record"];
                    foreach (JToken item in attRecords)
                    {
                        int enrollid = item.Value<int>("enrollid");
                        string time = item.Value<string>("time");
                        int mode = item.Value<int>("mode");
                        int inout = item.Value<int>("inout");
                        int ievent = item.Value<int>("event");
                        resultRet.Add(new AttendanceLog()
                        {
                            DateTime = DateTime.Parse(time),
                            UserID = enrollid,
                            InOutMode = InOutMode.Normal
                        });
                    }
                    if (indexto < count)
                    {
                        request["stn"] = false;
                        // Follow-up page requests carry only "cmd" and "stn"; the date bounds go
                        // out with the first request only.
                        request.Remove("from");
                        request.Remove("to");
                        await Send(request);

                    }
                    else
                    {
                        IsEnd = true;
                    }
                    continue;
                }
                resultOb = null;
            } while (!IsEnd);
            return resultRet;
        }
        /// <summary>
        /// Writes the object as one compact UTF-8 text frame. Nothing is sent if the socket is not
        /// open or if the state check fails; the method does not report either case.
        /// </summary>
        public async Task Send(JObject value)
        {
            int state = prvState;
            Program.Logger.AddLog(String.Format("Device By SerialNumber {0} Start Send State : {1}", SerialNumber, (DeviceStatus)state), LoggingLevel.Trace);
            if (prvContext?.WebSocket.State == WebSocketState.Open)
            {
                // The check passes only if neither Send nor Register is set, while a Receive may
                // be running. For example, 0x02 becomes 0x03, but 0x10 does not change. After the
                // write, the Send bit is cleared by spinning until prvState still equals the value
                // seen on entry.
                if (Interlocked.CompareExchange(ref prvState, prvState | (int)(DeviceStatus.Send), (prvState & ~((int)(DeviceStatus.Send | DeviceStatus.Register)))) == (state & ~((int)(DeviceStatus.Send | DeviceStatus.Register))) && (prvState == (state | (int)DeviceStatus.Send)))
                {
                    SpinWait wait = new SpinWait();
                    state = prvState;
                    Program.Logger.AddLog(String.Format("Device By SerialNumber {0} Enter Send State : {1}", SerialNumber, (DeviceStatus)state), LoggingLevel.Trace);
                    JsonSerializerSettings jsonSerializer = new JsonSerializerSettings();
                    string json = value.ToString(Formatting.None);
                    var buffer = new ArraySegment<byte>(Encoding.UTF8.GetBytes(json));
                    try
                    {
                        Program.Logger.AddLog("Device By SerialNumber " + SerialNumber + " Send " + json, LoggingLevel.Trace);
                        await prvContext?.WebSocket.SendAsync(buffer, WebSocketMessageType.Text, true, CancellationToken.None);
                    }
                    catch (Exception)
                    {
                        // A failed write is swallowed. Only when the socket has closed is the
                        // profile taken out of the dictionary and its context dropped.
                        if (prvContext?.WebSocket.State == WebSocketState.Closed)
                        {
                            DeviceProfile device;
                            prvDevices.TryRemove(SerialNumber, out device);
                            prvContext = null;
                        }
                    }
                    while (Interlocked.CompareExchange(ref prvState, prvState & ~(int)DeviceStatus.Send, state) != state) wait.SpinOnce();
                    Program.Logger.AddLog(String.Format("Device By SerialNumber {0} Exit Send State : {1}", SerialNumber, (DeviceStatus)prvState), LoggingLevel.Trace);
                }
            }
        }
        #region IDisposable Support
        /// <summary>
        /// Cancels a pending ReceiveAsync, then starts a normal-closure close without awaiting it.
        /// Exceptions thrown while starting the close are ignored. Clearing the context makes later
        /// Send and Receive calls return at once.
        /// </summary>
        public void Dispose()
        {
            prvCancellationTokenSource?.Cancel();
            try
            {
                prvContext?.WebSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, "Dispose", CancellationToken.None);
            }
            catch
            {
            }
            prvContext = null;
        }
        private CancellationTokenSource prvCancellationTokenSource;
        #endregion
        /// <summary>
        /// Reports Connected only while a context exists and its socket is open.
        /// </summary>
        public ConnectionState ConnectionState { get { return (prvContext?.WebSocket.State == WebSocketState.Open) ? ConnectionState.Connected : ConnectionState.CouldNotConnect; } }
        public bool? WaitForResult { get; set; }
        public ManualResetEvent Event { get; private set; }
        public string SerialNumber { get; private set; }
        /// <summary>
        /// The number of parsed messages that no caller has consumed yet.
        /// </summary>
        public int Count
        {
            get
            {
                return prvBuffer.Count;
            }
        }
        /// <summary>
        /// Flag values that combine in prvState; the bits are tested and changed individually.
        /// </summary>
        [Flags]
        public enum DeviceStatus : int
        {
            None = 0x00,
            Send = 0x01,
            Receive = 0x02,
            RTime = 0x04,
            STime = 0x08,
            Register = 0x10
        }

        /// <summary>
        /// A buffered message that keeps a reference to its owner's buffer, so that a consumer can
        /// take it out with Remove.
        /// </summary>
        public class ReceiveObject
        {
            List<ReceiveObject> prvBuffer;
            public ReceiveObject(List<ReceiveObject> receiveObjects)
            {
                prvBuffer = receiveObjects;
            }
            public int Type { get; set; }
            public JObject Value { get; set; }
            public string SerialNumber { get; set; }
            /// <summary>
            /// The removal matches by reference, because ReceiveObject does not override Equals.
            /// </summary>
            public void Remove()
            {
                prvBuffer.Remove(this);
            }
        }
    }
}
