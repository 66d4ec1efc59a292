/*
 * Handles one terminal reached over a WebSocket, which SDKWelnebex keeps per serial and rebinds on
 * each reconnect through Attach. Receive reads encrypted packets in a loop and hands each one to
 * Dispatch. Dispatch completes the oldest waiting TaskRequest that expects the packet's command,
 * or else raises the TRAFFIC, DOOR or KEYPAD event. Every public call goes through RequestAsync:
 * it registers a TaskRequest, sends under the prvSend lock, and waits for the answer. The
 * synchronous variants block on the async ones.
 */
using Minolin.Sdk.Welnebex.Structure;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Minolin.Sdk.Welnebex
{
    /// <summary>
    /// دستگاه متصل از طریق وب سوکت
    /// <para>Each call sends one Packet and waits for the packet of the same command from the
    /// terminal. Packets that answer no waiting call are the terminal's own events: TRAFFIC (live
    /// traffic, answered with the handler's result), DOOR and KEYPAD.</para>
    /// </summary>
    internal class WelnebexDevice : IDevice
    {
        /// <summary>
        /// The socket currently bound. Attach swaps it, Receive clears it only if it still holds
        /// the socket that ended, and SendAsync and Disconnected read it.
        /// </summary>
        private WebSocket.WebSocket prvSocket;
        /// <summary>
        /// Holds the Connected flag that IsConnected reports and that SDKWelnebex's indexer checks.
        /// </summary>
        private readonly Status<DeviceFlags> prvStatus = new Status<DeviceFlags>();
        /// <summary>
        /// Calls waiting for an answer, in the order they were sent. Every access locks the list,
        /// because Receive runs alongside the callers that add and remove entries.
        /// </summary>
        private readonly List<TaskRequest> prvRequests = new List<TaskRequest>();
        /// <summary>
        /// Allows one send at a time, so frames from concurrent calls are written to the socket one
        /// after another.
        /// </summary>
        private readonly SemaphoreSlim prvSend = new SemaphoreSlim(1, 1);

        public WelnebexDevice(string serial)
        {
            Serial = serial;
        }

        public event ConnectedDevice OnConnected;
        public event RealTimeTraffic OnRealTimeTraffic;
        public event DisconnectedDevice OnDisconnected;
        public event Door OnDoor;
        public event Pin OnPin;
        internal event SystemLog OnLogSystem;

        public string Serial { get; }
        public bool IsConnected => prvStatus[DeviceFlags.Connected];

        /// <summary>
        /// Binds a newly accepted socket, closing the one before it, and starts reading it.
        /// </summary>
        internal async Task Attach(WebSocket.WebSocket socket)
        {
            // Closing the old socket ends its Receive loop, whose CompareExchange then fails
            // because the new socket is already stored. Its waiting requests therefore stay listed
            // and can be answered over the new socket.
            Interlocked.Exchange(ref prvSocket, socket)?.Close();
            // Set before reading starts and before OnConnected fires, so handlers and early
            // answers see the device as connected.
            await prvStatus.TrySetFlag(DeviceFlags.Connected, true);
            // Not awaited: the loop runs until the socket yields null or throws.
            Receive(socket);
            OnConnected?.Invoke(this);
        }

        private async void Receive(WebSocket.WebSocket socket)
        {
            try
            {
                byte[] data;
                // Each packet is fully handled before the next is read, including the reply sent
                // for TRAFFIC. A decrypt or handler exception ends the loop through the catch
                // below.
                while ((data = await socket.ReceiveAsync()) != null)
                    await Dispatch(TripleDESCrypto.Decrypt<Packet>(Encoding.UTF8.GetString(data)));
            }
            catch (Exception ex)
            {
                OnLogSystem?.Invoke($"Device {Serial} receive ended: {ex.Message}", SystemLogType.Info);
            }
            socket.Close();
            // Only the socket that is still current runs the disconnect cleanup. A socket already
            // replaced by Attach returns here.
            if (Interlocked.CompareExchange(ref prvSocket, null, socket) != socket)
                return;
            await prvStatus.TryRemoveFlag(DeviceFlags.Connected);
            TaskRequest[] pending;
            // The list is emptied under the lock, and each pending call then fails with an
            // IOException instead of waiting forever.
            lock (prvRequests)
            {
                pending = prvRequests.ToArray();
                prvRequests.Clear();
            }
            foreach (var request in pending)
                request.TrySetException(new IOException($"Device {Serial} disconnected"));
            OnDisconnected?.Invoke(this);
        }

        private async Task Dispatch(Packet packet)
        {
            if (packet == null)
                return;
            var command = (WelnebexCMD)packet.Command;
            TaskRequest request;
            lock (prvRequests)
            {
                // Requests are added in send order, so two calls with the same command receive
                // answers in the order they were sent. Remove(null) does nothing when no request
                // matches.
                request = prvRequests.FirstOrDefault(n => n.IsExpected(command));
                prvRequests.Remove(request);
            }
            if (request != null)
            {
                request.TrySetResult(new ResultCommand<JToken>(packet.Data, command));
                return;
            }
            switch (command)
            {
                case WelnebexCMD.TRAFFIC:
                    var traffic = ToTraffic(packet.Data);
                    // With no subscriber the result defaults to false. The reply echoes Access,
                    // Mark and Message with that verdict.
                    bool result = OnRealTimeTraffic?.Invoke(traffic) ?? false;
                    await SendAsync(WelnebexCMD.TRAFFIC, new { Result = result, traffic.Access, traffic.Mark, traffic.Message });
                    break;
                case WelnebexCMD.DOOR:
                    // DOOR data is an integer cast to DoorState. Commands outside these three
                    // cases with no waiting request are dropped.
                    OnDoor?.Invoke((DoorState)packet.Data.Value<int>());
                    break;
                case WelnebexCMD.KEYPAD:
                    OnPin?.Invoke(this, packet.Data.Value<string>());
                    break;
            }
        }

        private async Task SendAsync(WelnebexCMD command, object data)
        {
            // The socket is read once, so a missing connection fails before the semaphore is
            // awaited.
            var socket = prvSocket ?? throw new IOException($"Device {Serial} is not connected");
            // Uses Packet.Serializer, so IPWelnebex values travel as "a.b.c.d" strings.
            var packet = new Packet { Command = (int)command, Data = data == null ? null : JToken.FromObject(data, Packet.Serializer) };
            await prvSend.WaitAsync();
            try
            {
                await socket.SendAsync(Encoding.UTF8.GetBytes(TripleDESCrypto.Encrypt(packet)));
            }
            finally
            {
                prvSend.Release();
            }
        }

        /// <summary>
        /// Sends the command and returns the Data of its answer; null when the timeout passes first.
        /// </summary>
        private async Task<JToken> RequestAsync(WelnebexCMD command, object data, int timeout = Timeout.Infinite)
        {
            // Registered before sending, so an answer that arrives before SendAsync returns still
            // finds its request.
            var request = new TaskRequest(command);
            lock (prvRequests)
                prvRequests.Add(request);
            try
            {
                await SendAsync(command, data);
            }
            catch
            {
                // A failed send leaves no orphan entry for later packets to match.
                lock (prvRequests)
                    prvRequests.Remove(request);
                throw;
            }
            // With Timeout.Infinite the call waits for an answer or for Receive to fail it on
            // disconnect. With 5000, a silent terminal yields null after 5 s, and a late answer
            // then matches nothing and goes to the event switch.
            if (timeout != Timeout.Infinite && await Task.WhenAny(request.Task, Task.Delay(timeout)) != request.Task)
            {
                lock (prvRequests)
                    prvRequests.Remove(request);
                return null;
            }
            return ((ResultCommand<JToken>)await request.Task).Result;
        }

        private async Task<T> GetAsync<T>(WelnebexCMD command, object data = null)
        {
            var result = await RequestAsync(command, data);
            // A missing or JSON-null answer gives default(T): false for SetAsync and null for
            // GetDateTime.
            return result == null || result.Type == JTokenType.Null ? default(T) : result.ToObject<T>(Packet.Serializer);
        }

        private Task<bool> SetAsync(WelnebexCMD command, object data) => GetAsync<bool>(command, data);

        private async Task<IAwaiterCollection<T>> ListAsync<T>(WelnebexCMD command, object data, Func<JToken, T> convert)
        {
            // Any answer that is not a JSON array yields an empty collection rather than null.
            var items = await RequestAsync(command, data) as JArray;
            return new AwaitableQueue<T>(items?.Select(convert) ?? Enumerable.Empty<T>());
        }

        private ITraffic ToTraffic(JToken data)
        {
            var traffic = data.ToObject<Traffic>(Packet.Serializer);
            // Each traffic record points back to this device, including the records from
            // GetNewLogs and GetAllLogs.
            traffic.Device = this;
            return traffic;
        }

        private static User ToUser(JToken n)
        {
            // Returns null when the answer is not an object, so a timed-out GetRemoteUser also
            // returns null. Face, Finger, Password and Card stay null when absent.
            if (n == null || n.Type != JTokenType.Object)
                return null;
            return new User(n["Face"]?.ToObject<byte[]>(), n["Finger"]?.ToObject<byte[]>(), n["Password"]?.ToObject<int?>(), n["Card"]?.ToObject<long?>(),
                n.Value<long>("UserID"), n.Value<string>("Name"), n.Value<string>("AliasID"), n.Value<bool>("Admin"), n.Value<bool>("Enable"),
                (VerifyMode)n.Value<int>("VerifyMode"), (IdentificationType)n.Value<int>("IdentificationType"));
        }

        /// <summary>
        /// Blocks the calling thread until the task ends, rethrowing the task's own exception
        /// rather than an AggregateException.
        /// </summary>
        private static T Wait<T>(Task<T> task) => task.GetAwaiter().GetResult();

        /// <summary>
        /// Closing the socket makes Receive run the disconnect cleanup and raise OnDisconnected.
        /// </summary>
        public void Disconnected() => prvSocket?.Close();

        public Task<DateTime?> GetDateTimeAsync() => GetAsync<DateTime?>(WelnebexCMD.GET | WelnebexCMD.DATETIME);
        public DateTime? GetDateTime() => Wait(GetDateTimeAsync());
        public Task<bool> SetDateTimeAsync(DateTime time) => SetAsync(WelnebexCMD.SET | WelnebexCMD.DATETIME, time);
        public bool SetDateTime(DateTime time) => Wait(SetDateTimeAsync(time));

        /// <summary>
        /// GET|TRAFFIC asks for stored logs. Live traffic arrives as plain TRAFFIC and goes to
        /// OnRealTimeTraffic instead.
        /// </summary>
        public Task<IAwaiterCollection<ITraffic>> GetNewLogsAsync() => ListAsync(WelnebexCMD.GET | WelnebexCMD.TRAFFIC, null, ToTraffic);
        public IEnumerator<ITraffic> GetNewLogs() => Wait(GetNewLogsAsync());
        /// <summary>
        /// Adding LIST asks for a range. A null From or To is sent as a JSON null.
        /// </summary>
        public Task<IAwaiterCollection<ITraffic>> GetAllLogsAsync(DateTime? from, DateTime? to)
            => ListAsync(WelnebexCMD.GET | WelnebexCMD.TRAFFIC | WelnebexCMD.LIST, new { From = from, To = to }, ToTraffic);
        public IEnumerator<ITraffic> GetAllLogs(DateTime? from, DateTime? to) => Wait(GetAllLogsAsync(from, to));

        public Task<SettingInfo> GetSettingAsync() => GetAsync<SettingInfo>(WelnebexCMD.GET | WelnebexCMD.DEVICESETTING);
        public SettingInfo GetSetting() => Wait(GetSettingAsync());
        public Task<bool> SetSettingAsync(SettingInfo settingInfo) => SetAsync(WelnebexCMD.SET | WelnebexCMD.DEVICESETTING, settingInfo);
        public bool SetSetting(SettingInfo settingInfo) => Wait(SetSettingAsync(settingInfo));

        public Task<IAwaiterCollection<UserBase>> GetUserListsAsync()
            => ListAsync(WelnebexCMD.GET | WelnebexCMD.USER | WelnebexCMD.LIST, null, n => n.ToObject<UserBase>(Packet.Serializer));
        public IEnumerator<UserBase> GetUserLists() => Wait(GetUserListsAsync());
        public async Task<User> GetUserInfoAsync(long UserID, IdentificationType identificationType)
            => ToUser(await RequestAsync(WelnebexCMD.GET | WelnebexCMD.USER, new { UserID, IdentificationType = identificationType }));
        public User GetUserInfo(long UserID, IdentificationType identificationType) => Wait(GetUserInfoAsync(UserID, identificationType));
        public Task<bool> SetUserInfoAsync(User user) => SetAsync(WelnebexCMD.SET | WelnebexCMD.USER, user);
        public bool SetUserInfo(User user) => Wait(SetUserInfoAsync(user));
        /// <summary>
        /// Only the UserID and IdentificationType of the given user are sent.
        /// </summary>
        public Task<bool> DeleteUserAsync(User user) => SetAsync(WelnebexCMD.DELETE | WelnebexCMD.USER, new { user.UserID, user.IdentificationType });
        public bool DeleteUser(User user) => Wait(DeleteUserAsync(user));
        public Task<bool> CleanUserAsync() => SetAsync(WelnebexCMD.CLEAN | WelnebexCMD.USER, null);
        public bool CleanUser() => Wait(CleanUserAsync());

        public Task<DeviceInfo> GetDeviceInfoAsync() => GetAsync<DeviceInfo>(WelnebexCMD.GET | WelnebexCMD.DEVICEINFO);
        public DeviceInfo GetDeviceInfo() => Wait(GetDeviceInfoAsync());
        public Task<Access> GetAccessAsync() => GetAsync<Access>(WelnebexCMD.GET | WelnebexCMD.ACCESS);
        public Access GetAccess() => Wait(GetAccessAsync());
        public Task<bool> SetAccessAsync(Access access) => SetAsync(WelnebexCMD.SET | WelnebexCMD.ACCESS, access);
        public bool SetAccess(Access access) => Wait(SetAccessAsync(access));
        public Task<bool> SetUserAccessAsync(IEnumerable<AccessUser> accessUsers) => SetAsync(WelnebexCMD.SET | WelnebexCMD.ACCESS | WelnebexCMD.USER, accessUsers);
        public bool SetUserAccess(IEnumerable<AccessUser> accessUsers) => Wait(SetUserAccessAsync(accessUsers));
        public Task<bool> DeleteUserAccessAsync(long userID) => SetAsync(WelnebexCMD.DELETE | WelnebexCMD.ACCESS | WelnebexCMD.USER, userID);
        public bool DeleteUserAccess(long userID) => Wait(DeleteUserAccessAsync(userID));

        public Task<bool> SetHolidayAsync(Holidays holidays) => SetAsync(WelnebexCMD.SET | WelnebexCMD.HOLIDAY, holidays);
        public bool SetHoliday(Holidays holidays) => Wait(SetHolidayAsync(holidays));

        /// <summary>
        /// Without a timeout this waits until the terminal answers or disconnects.
        /// </summary>
        public Task<User> GetRemoteUserAsync(long userID, IdentificationType identificationType, bool admin, string name)
            => GetRemoteUserAsync(userID, identificationType, admin, name, Timeout.Infinite);
        public async Task<User> GetRemoteUserAsync(long userID, IdentificationType identificationType, bool admin, string name, int timeout)
            => ToUser(await RequestAsync(WelnebexCMD.REMOTE | WelnebexCMD.USER, new { UserID = userID, IdentificationType = identificationType, Admin = admin, Name = name }, timeout));
        public User GetRemoteUser(long userID, IdentificationType identificationType, bool admin, string name = null)
            => Wait(GetRemoteUserAsync(userID, identificationType, admin, name));
        public User GetRemoteUser(long userID, IdentificationType identificationType, bool admin, string name, int timeout)
            => Wait(GetRemoteUserAsync(userID, identificationType, admin, name, timeout));
        public Task<bool> OpenDoorAsync() => SetAsync(WelnebexCMD.REMOTE | WelnebexCMD.DOOR, null);
        public bool OpenDoor() => Wait(OpenDoorAsync());
        /// <summary>
        /// Sends the flag as the packet data and returns the terminal's answer as a string.
        /// </summary>
        public Task<string> KeypadAsync(bool on) => GetAsync<string>(WelnebexCMD.KEYPAD, on);
        public string Keypad(bool on) => Wait(KeypadAsync(on));
        public Task<bool> KeypadAsync() => SetAsync(WelnebexCMD.KEYPAD | WelnebexCMD.DOOR, null);
        public bool Keypad() => Wait(KeypadAsync());

        /// <summary>
        /// Json.NET writes the voice bytes as a base64 string.
        /// </summary>
        public Task<bool> SetVoiceAsync(int key, bool play, byte[] voice) => SetAsync(WelnebexCMD.SET | WelnebexCMD.VOICE, new { Key = key, Play = play, Voice = voice });
        public bool SetVoice(int key, bool play, byte[] voice) => Wait(SetVoiceAsync(key, play, voice));
    }
}
