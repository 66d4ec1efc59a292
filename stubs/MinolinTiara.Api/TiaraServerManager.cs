// Stand-in for the server manager of the maker's Tiara/Titan terminal API (MinolinTiara.Api),
// which the terminals reach over the network. No network is opened: each terminal is kept in
// memory with what the plug-in sent it (users, settings, clock, messages, marks) and answers
// from that by raising the manager's events, as a terminal's replies do. A caller stands in for
// the terminal with ConnectTerminal and Punch.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MinolinTiara.Api.CallBacks;
using MinolinTiara.Api.Definition;
using MinolinTiara.Api.Helpers;
using MinolinTiara.Api.Models;

namespace MinolinTiara.Api
{
    public class TiaraServerManager
    {
        const int PageSize = 50;

        /// <summary>One terminal as the stand-in keeps it.</summary>
        class Terminal
        {
            public DeviceInfoModel Info;
            public string Serial;
            public bool Live;
            public TimeSpan ClockOffset;
            public readonly Dictionary<long, UserInfoModel> Users = new Dictionary<long, UserInfoModel>();
            public readonly List<TrafficLogDataModel> Logs = new List<TrafficLogDataModel>();
            public readonly List<MessageDataModel> Messages = new List<MessageDataModel>();
            public TiaraSettingsModel Settings = new TiaraSettingsModel();
        }

        readonly ConcurrentDictionary<string, Terminal> prvTerminals = new ConcurrentDictionary<string, Terminal>();

        public TiaraServerManager(TiaraSettings settings, TiaraUacManager uacManager)
        {
            Settings = settings;
            UacManager = uacManager;
        }

        /// <summary>The manager last started in this process.</summary>
        public static TiaraServerManager Current { get; private set; }

        public TiaraSettings Settings { get; private set; }
        public TiaraUacManager UacManager { get; private set; }
        public bool IsStarted { get; private set; }

        public static void Bootstrapper()
        {
        }

        public void Start()
        {
            IsStarted = true;
            Current = this;
        }

        public void Stop()
        {
            IsStarted = false;
        }

        #region Events
        public event EventHandler<DeviceInfoEventArgs> DeviceInfoEvent;
        public event Action<object> DeviceConnectionClosedEvent;
        public event EventHandler<SetActionEventArgs> DeleteAllUsersEvent;
        public event EventHandler<UserActionEventArgs> AddUserEvent;
        public event EventHandler<UserActionEventArgs> UpdateUserEvent;
        public event EventHandler<UserActionEventArgs> DeleteUserEvent;
        public event EventHandler<UserListEventArgs> UserListEvent;
        public event EventHandler<UserInfoEventArgs> UserInfoEvent;
        public event EventHandler<MassUserInfoSummaryEventArgs> MassUserInfoSummaryEvent;
        public event EventHandler<MassUserActionEventArgs> MassUserInsertEvent;
        public event EventHandler<MassUserActionEventArgs> MassUserRemoveEvent;
        public event EventHandler<LogRequestEventArgs> TrafficLogEvent;
        public event EventHandler<LogRequestEventArgs> RemainedTrafficLogEvent;
        public event EventHandler<LogRequestEventArgs> FailLogEvent;
        public event EventHandler<LogRequestEventArgs> RemainedFailLogEvent;
        public event EventHandler<LiveTrafficEventArgs> LiveTrafficLogEvent;
        public event EventHandler<SetActionEventArgs> BatchMarkTrafficLogSyncedEvent;
        public event EventHandler<SetActionEventArgs> BatchMarkFailLogSyncedEvent;
        public event EventHandler<SetActionEventArgs> MarkTrafficLogSyncedEvent;
        public event EventHandler<SetActionEventArgs> SetDateTimeEvent;
        public event EventHandler<SetActionEventArgs> SetDateEvent;
        public event EventHandler<SetActionEventArgs> SetTimeZoneEvent;
        public event EventHandler<DeviceDateTimeInfoEventArgs> GetDateTimeInfoEvent;
        public event EventHandler<DeviceLogEventArgs> DeviceLogEvent;
        public event EventHandler<DeviceStorageInfoEventArgs> StorageInfoEvent;
        public event EventHandler<DeviceSerialEventArgs> GetSerialEvent;
        public event EventHandler<SetActionEventArgs> SetMessageEvent;
        public event EventHandler<TiaraSettingsEventArgs> TiaraSettingsEvent;
        public event EventHandler<SetActionEventArgs> SetTiaraSettingsEvent;
        public event EventHandler<SetActionEventArgs> UpdateResultEvent;
        public event Action<object> RemoteAuthAdminExistRequestEvent;
        public event EventHandler<RemoteAuthRequestEventArgs> RemoteAuthCardVerifyEvent;
        public event EventHandler<RemoteAuthRequestEventArgs> RemoteAuthFaceVerifyEvent;
        public event EventHandler<RemoteAuthRequestEventArgs> RemoteAuthFingerprintVerifyEvent;
        public event EventHandler<RemoteAuthRequestEventArgs> RemoteAuthPasswordVerifyEvent;
        public event EventHandler<UserActionEventArgs> RemoteAuthUserInfoRequestEvent;
        public event EventHandler<RemoteHardwareFingerprintEventArgs> RemoteHardwareFingerprintEvent;
        public event EventHandler<RemoteHardwareCardEventArgs> RemoteHardwareCardEvent;
        #endregion

        #region The terminal's side
        /// <summary>
        /// A terminal reaches the server with its name and password; the UAC manager decides, and
        /// an accepted terminal is reported online through DeviceInfoEvent.
        /// </summary>
        public bool ConnectTerminal(string terminalName, string password, string ipAddress, string serial)
        {
            if (UacManager?.UserAuth != null && !UacManager.UserAuth(terminalName, password))
                return false;
            var terminal = prvTerminals.GetOrAdd(terminalName, n => new Terminal { Info = new DeviceInfoModel(n) });
            terminal.Info.IsOnline = true;
            terminal.Info.IpAddress = ipAddress;
            terminal.Serial = serial;
            DeviceInfoEvent?.Invoke(terminal.Info, new DeviceInfoEventArgs { DeviceInfo = terminal.Info });
            return true;
        }

        /// <summary>
        /// A punch on the terminal: kept as a traffic record, and sent at once while the server
        /// asked for live traffic. It is valid when the user is enrolled on the terminal.
        /// </summary>
        public TrafficLogDataModel Punch(string terminalName, long userId, DateTime time, VerificationDevices devices)
        {
            var terminal = prvTerminals[terminalName];
            TrafficLogDataModel log;
            lock (terminal)
            {
                var valid = terminal.Users.ContainsKey(userId);
                log = new TrafficLogDataModel
                {
                    Id = terminal.Logs.Count + 1,
                    UserId = userId,
                    Time = time.GetEpochTime(),
                    Device = (int)devices,
                    Valid = valid,
                    TrafficType = (long)(valid ? TrafficTypes.EmployeeAccepted : TrafficTypes.EmployeeRejectedIdNotFoundOrInvalid),
                };
                terminal.Logs.Add(log);
            }
            if (terminal.Live)
                LiveTrafficLogEvent?.Invoke(Sender(terminalName), new LiveTrafficEventArgs { LiveTraffic = log });
            return log;
        }

        /// <summary>Whether the server asked the terminal for live traffic.</summary>
        public bool IsLive(string terminalName) => Find(terminalName)?.Live == true;

        /// <summary>The users, messages and settings the terminal was given.</summary>
        public UserInfoModel[] GetUsers(string terminalName) => Find(terminalName)?.Users.Values.ToArray();
        public MessageDataModel[] GetMessages(string terminalName) => Find(terminalName)?.Messages.ToArray();
        #endregion

        Terminal Find(string terminalName)
        {
            prvTerminals.TryGetValue(terminalName ?? "", out var terminal);
            return terminal;
        }

        static DeviceSender Sender(string terminalName) => new DeviceSender(terminalName);

        /// <summary>Runs the request on the terminal and raises its answer; false when it is offline.</summary>
        Task<bool> Answer<T>(string terminalName, EventHandler<T> handler, Func<Terminal, T> work)
        {
            var terminal = Find(terminalName);
            if (terminal == null || !terminal.Info.IsOnline)
                return Task.FromResult(false);
            T args;
            lock (terminal)
                args = work(terminal);
            handler?.Invoke(Sender(terminalName), args);
            return Task.FromResult(true);
        }

        static SetActionEventArgs Done(bool result = true) => new SetActionEventArgs { Result = result };

        public Task<List<DeviceInfoModel>> GetStatusAsyncTask()
        {
            return Task.FromResult(prvTerminals.Values.Select(n => n.Info).ToList());
        }

        #region Users
        public Task<bool> AddUserAsyncTask(string terminalName, UserInfoModel user)
            => Answer(terminalName, AddUserEvent, t => { t.Users[user.Id] = user; return new UserActionEventArgs { Result = true, TerminalName = terminalName, UserId = new UserIdModel { UserId = user.Id } }; });

        public Task<bool> UpdateUserAsyncTask(string terminalName, UserInfoModel user)
            => Answer(terminalName, UpdateUserEvent, t => { t.Users[user.Id] = user; return new UserActionEventArgs { Result = true, TerminalName = terminalName, UserId = new UserIdModel { UserId = user.Id } }; });

        public Task<bool> DeleteUserByIdAsyncTask(string terminalName, UserIdModel user)
            => Answer(terminalName, DeleteUserEvent, t => new UserActionEventArgs { Result = t.Users.Remove(user.UserId), TerminalName = terminalName, UserId = user });

        public Task<bool> DeleteAllUsersAsyncTask(string terminalName)
            => Answer(terminalName, DeleteAllUsersEvent, t => { t.Users.Clear(); return Done(); });

        public Task<bool> GetUserListAsyncTask(string terminalName)
            => Answer(terminalName, UserListEvent, t => new UserListEventArgs { Result = true, UserListModel = new UserListModel { UserIds = t.Users.Keys.OrderBy(n => n).ToArray() } });

        public Task<bool> GetUserInfoAsyncTask(UserIdModel user, string terminalName)
            => Answer(terminalName, UserInfoEvent, t => t.Users.TryGetValue(user.UserId, out var info) ? new UserInfoEventArgs { Result = true, UserInfoModel = info } : new UserInfoEventArgs());

        public Task<bool> GetMassUserInfoSummaryTask(string terminalName, MassUserIdModel range)
            => Answer(terminalName, MassUserInfoSummaryEvent, t => new MassUserInfoSummaryEventArgs
            {
                Result = true,
                Users = new MassUserInfoSummaryModel
                {
                    UserInfoSummaryModels = t.Users.Values.Where(n => n.Id >= range.StartId && n.Id <= range.EndId).OrderBy(n => n.Id)
                        .Select(n => new UserInfoSummaryModel { Id = n.Id, Name = n.Name, Level = n.Level, VerificationType = n.VerificationType }).ToArray()
                }
            });

        public Task<bool> MassUserInsertTask(string terminalName, MassUserInfoModel users)
            => Answer(terminalName, MassUserInsertEvent, t => { foreach (var user in users.UserInfoModels) t.Users[user.Id] = user; return new MassUserActionEventArgs { Result = true }; });

        public Task<bool> MassUserRemoveTask(string terminalName, MassUserRemoveModel users)
            => Answer(terminalName, MassUserRemoveEvent, t => { foreach (var id in users.UserIds) t.Users.Remove(id); return new MassUserActionEventArgs { Result = true }; });
        #endregion

        #region Messages
        public Task<bool> SetMessageAsyncTask(string terminalName, MessageDataModel message)
            => Answer(terminalName, SetMessageEvent, t => { t.Messages.Add(message); return Done(); });

        public Task<bool> MassUserMessageTask(string terminalName, MassUserMessageModel message)
            => Answer(terminalName, SetMessageEvent, t => { t.Messages.Add(new MessageDataModel(message.UserIds, message.Message, 0, 0)); return Done(); });
        #endregion

        #region Traffic
        /// <summary>Records of one kind from the request's dates on, one page of PageSize.</summary>
        static LogRequestEventArgs Page(IEnumerable<TrafficLogDataModel> logs, LogRequestModel request)
        {
            var all = logs.Where(n => (request.StartDate == null || n.Time >= request.StartDate) && (request.EndDate == null || n.Time < request.EndDate)).ToArray();
            var page = Math.Max(request.Page, 1);
            return new LogRequestEventArgs
            {
                Result = true,
                TrafficLogModel = new TrafficLogModel { Logs = all.Skip((page - 1) * PageSize).Take(PageSize).ToArray(), Page = page, TotalPages = (all.Length + PageSize - 1) / PageSize }
            };
        }

        public Task<bool> GetTrafficLogAsyncTask(string terminalName, LogRequestModel request)
            => Answer(terminalName, TrafficLogEvent, t => Page(t.Logs.Where(n => n.Valid), request));

        public Task<bool> GetRemainedTrafficLogAsyncTask(string terminalName, LogRequestModel request)
            => Answer(terminalName, RemainedTrafficLogEvent, t => Page(t.Logs.Where(n => n.Valid && !n.Synced), request));

        public Task<bool> GetFailLogAsyncTask(string terminalName, LogRequestModel request)
            => Answer(terminalName, FailLogEvent, t => Page(t.Logs.Where(n => !n.Valid), request));

        public Task<bool> GetRemainedFailLogAsyncTask(string terminalName, LogRequestModel request)
            => Answer(terminalName, RemainedFailLogEvent, t => Page(t.Logs.Where(n => !n.Valid && !n.Synced), request));

        static SetActionEventArgs Mark(Terminal terminal, TrafficLogSyncMarkModel marks)
        {
            foreach (var log in terminal.Logs.Where(n => marks.Ids.Contains(n.Id)))
                log.Synced = true;
            return Done();
        }

        public Task<bool> BatchMarkTrafficLogSyncedTask(string terminalName, TrafficLogSyncMarkModel marks)
            => Answer(terminalName, BatchMarkTrafficLogSyncedEvent, t => Mark(t, marks));

        public Task<bool> BatchMarkFailLogSyncedTask(string terminalName, TrafficLogSyncMarkModel marks)
            => Answer(terminalName, BatchMarkFailLogSyncedEvent, t => Mark(t, marks));

        public Task<bool> GetLiveTrafficLogAsyncTask(string terminalName)
        {
            var terminal = Find(terminalName);
            if (terminal != null)
                terminal.Live = true;
            return Task.FromResult(terminal != null);
        }

        public Task<bool> StopLiveTrafficLogAsyncTask(string terminalName)
        {
            var terminal = Find(terminalName);
            if (terminal != null)
                terminal.Live = false;
            return Task.FromResult(terminal != null);
        }
        #endregion

        #region Clock, settings and information
        static DateTime Now(Terminal terminal) => DateTime.Now + terminal.ClockOffset;

        public Task<bool> SetDateTimeAsyncTask(DateModel date, string terminalName)
            => Answer(terminalName, SetDateTimeEvent, t => { t.ClockOffset = StaticHelpers.GetDateTimeFromEpoch(date.Date) - DateTime.Now; return Done(); });

        public Task<bool> SetDateAsyncTask(DateModel date, string terminalName)
            => Answer(terminalName, SetDateEvent, t => { t.ClockOffset = StaticHelpers.GetDateTimeFromEpoch(date.Date).Date + Now(t).TimeOfDay - DateTime.Now; return Done(); });

        public Task<bool> SetTimeAsyncTask(TimeModel time, string terminalName)
            => Answer(terminalName, SetDateTimeEvent, t => { t.ClockOffset = Now(t).Date + new TimeSpan(time.Hour, time.Minute, time.Second) - DateTime.Now; return Done(); });

        public Task<bool> GetDateTimeInfoAsyncTask(string terminalName)
            => Answer(terminalName, GetDateTimeInfoEvent, t => new DeviceDateTimeInfoEventArgs
            {
                Result = true,
                DeviceDateTimeInfoModel = new DeviceDateTimeInfoModel { DateModel = new DateModel(Now(t).GetEpochTime()), TimeZoneModel = new TimeZoneModel { TimeZone = t.Settings.RegionSetting.TimeZone } }
            });

        public Task<bool> GetTiaraSettingsAsyncTask(string terminalName)
            => Answer(terminalName, TiaraSettingsEvent, t => new TiaraSettingsEventArgs { Result = true, TiaraSettings = t.Settings });

        public Task<bool> SetTiaraSettingsAsyncTask(string terminalName, TiaraSettingsModel settings)
            => Answer(terminalName, SetTiaraSettingsEvent, t => { t.Settings = settings; return Done(); });

        public Task<bool> GetDeviceSerialAsyncTask(string terminalName)
            => Answer(terminalName, GetSerialEvent, t => new DeviceSerialEventArgs { Result = t.Serial != null, DeviceSerialModel = new DeviceSerialModel { Serial = t.Serial } });

        public Task<bool> GetStorageInfoAsyncTask(string terminalName)
            => Answer(terminalName, StorageInfoEvent, t => new DeviceStorageInfoEventArgs
            {
                Result = true,
                DeviceStorageModel = new DeviceStorageModel { TotalUsers = t.Users.Count, TotalTrafficLogs = t.Logs.Count, TotalRemainedTrafficLogs = t.Logs.Count(n => !n.Synced) }
            });

        /// <summary>The stand-in keeps no device log of its own, so the answer is one empty page.</summary>
        public Task<bool> GetDeviceLogAsyncTask(string terminalName, DeviceLogModel request)
            => Answer(terminalName, DeviceLogEvent, t => new DeviceLogEventArgs { Result = true, DeviceLogModel = new DeviceLogModel(new DeviceLogDataModel[0], 1, request.StartDate, request.EndDate, 1) });
        #endregion

        #region Terminal control
        public Task<bool> CloseTerminalAsyncTask(string terminalName)
        {
            var terminal = Find(terminalName);
            if (terminal == null)
                return Task.FromResult(false);
            terminal.Info.IsOnline = false;
            DeviceConnectionClosedEvent?.Invoke(Sender(terminalName));
            return Task.FromResult(true);
        }

        /// <summary>A restart ends the connection; the terminal comes back with ConnectTerminal.</summary>
        public Task<bool> RebootTiaraAsyncTask(string terminalName) => CloseTerminalAsyncTask(terminalName);

        /// <summary>No file is installed: the stand-in reports the update done.</summary>
        public Task<bool> UpdateSoftwareAsyncTask(string terminalName, string fileName, Action<object, UpdateProgress> progress)
            => Answer(terminalName, UpdateResultEvent, t => { progress?.Invoke(this, new UpdateProgress { Percent = 100 }); return Done(); });

        public Task<bool> UpdateKernelAsyncTask(string terminalName, string fileName, Action<object, UpdateProgress> progress)
            => UpdateSoftwareAsyncTask(terminalName, fileName, progress);

        /// <summary>No reader is attached to the stand-in, so a capture finds nothing.</summary>
        public Task<bool> RemoteCardRequestAsyncTask(string terminalName, byte option) => Task.FromResult(false);

        public Task<bool> RemoteFingerprintRequestAsyncTask(string terminalName, byte option) => Task.FromResult(false);
        #endregion

        #region Answers to the terminal's requests
        public Task<bool> RemoteAuthCardVerifyAsyncTask(string terminalName, RemoteAuthResponseContainer response) => Task.FromResult(Find(terminalName) != null);
        public Task<bool> RemoteAuthFingerprintVerifyAsyncTask(string terminalName, RemoteAuthResponseContainer response) => Task.FromResult(Find(terminalName) != null);
        public Task<bool> RemoteAuthPasswordVerifyAsyncTask(string terminalName, RemoteAuthResponseContainer response) => Task.FromResult(Find(terminalName) != null);
        public Task<bool> RemoteAuthAdminExistenceAsyncTask(string terminalName, bool hasAdmin) => Task.FromResult(Find(terminalName) != null);
        public Task<bool> RemoteAuthUserInformationAsyncTask(string terminalName, RemoteAuthUserInfoModel user, bool found) => Task.FromResult(Find(terminalName) != null);
        #endregion
    }
}
