// Stand-in for the event arguments of the maker's Tiara/Titan terminal API (MinolinTiara.Api):
// each carries a terminal's answer to one request, or a request the terminal makes.
using System;
using MinolinTiara.Api.Models;

namespace MinolinTiara.Api.CallBacks
{
    public class SetActionEventArgs : EventArgs
    {
        public bool Result { get; set; }
    }

    public class UserActionEventArgs : SetActionEventArgs
    {
        public string TerminalName { get; set; }
        public UserIdModel UserId { get; set; }
    }

    public class MassUserActionEventArgs : SetActionEventArgs { }

    public class UserListEventArgs : SetActionEventArgs
    {
        public UserListModel UserListModel { get; set; }
    }

    public class UserInfoEventArgs : SetActionEventArgs
    {
        public UserInfoModel UserInfoModel { get; set; }
    }

    public class MassUserInfoSummaryEventArgs : SetActionEventArgs
    {
        public MassUserInfoSummaryModel Users { get; set; }
    }

    public class LogRequestEventArgs : SetActionEventArgs
    {
        public TrafficLogModel TrafficLogModel { get; set; }
    }

    public class LiveTrafficEventArgs : EventArgs
    {
        public TrafficLogDataModel LiveTraffic { get; set; }
    }

    public class DeviceInfoEventArgs : EventArgs
    {
        public DeviceInfoModel DeviceInfo { get; set; }
    }

    public class DeviceLogEventArgs : SetActionEventArgs
    {
        public DeviceLogModel DeviceLogModel { get; set; }
    }

    public class DeviceSerialEventArgs : SetActionEventArgs
    {
        public DeviceSerialModel DeviceSerialModel { get; set; }
    }

    public class DeviceStorageInfoEventArgs : SetActionEventArgs
    {
        public DeviceStorageModel DeviceStorageModel { get; set; }
    }

    public class DeviceDateTimeInfoEventArgs : SetActionEventArgs
    {
        public DeviceDateTimeInfoModel DeviceDateTimeInfoModel { get; set; }
    }

    public class TiaraSettingsEventArgs : SetActionEventArgs
    {
        public TiaraSettingsModel TiaraSettings { get; set; }
    }

    public class RemoteAuthRequestEventArgs : EventArgs
    {
        public string TerminalName { get; set; }
        public RemoteAuthRequestModel RemoteAuthRequestData { get; set; }
    }

    public class RemoteHardwareCardEventArgs : EventArgs
    {
        public RemoteCard Card { get; set; }
    }

    public class RemoteHardwareFingerprintEventArgs : EventArgs
    {
        public RemoteHardwareFingerprint Fingerprint { get; set; }
    }

    public class UpdateProgress
    {
        public double Percent { get; set; }
    }
}
