// Stand-in for the data models of the maker's Tiara/Titan terminal API (MinolinTiara.Api): what
// the plug-in sends to a terminal and what the terminal answers with. Times are Unix epoch
// seconds, as the plug-in converts them.
using System;
using MinolinTiara.Api.Definition;

namespace MinolinTiara.Api.Models
{
    /// <summary>A user's level on the terminal: 1 for an administrator, 2 for a normal user.</summary>
    public struct UserType
    {
        readonly int prvValue;

        UserType(int value)
        {
            prvValue = value;
        }

        public static readonly UserType Administrator = new UserType(1);
        public static readonly UserType Normal = new UserType(2);

        public static implicit operator int(UserType level) => level.prvValue;
        public static implicit operator UserType(int level) => new UserType(level);
    }

    /// <summary>The terminal a reply or request comes from.</summary>
    public class DeviceSender
    {
        public DeviceSender(string terminalName)
        {
            TerminalName = terminalName;
        }

        public string TerminalName { get; private set; }
    }

    public class DeviceInfoModel : DeviceSender
    {
        public DeviceInfoModel(string terminalName) : base(terminalName) { }
        public bool IsOnline { get; set; }
        public string IpAddress { get; set; }
        public string Version { get; set; }
    }

    public class UserIdModel
    {
        public long UserId { get; set; }
    }

    public class FingerprintModel
    {
        public long UserId { get; set; }
        public int Index { get; set; }
        public int Quality { get; set; }
        public byte[] Template { get; set; }
    }

    public class FaceModel
    {
        public long Id { get; set; }
        public long UserId { get; set; }
        public byte[] Template { get; set; }
    }

    public class UserInfoModel
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public long VerificationType { get; set; }
        public UserType Level { get; set; }
        public bool Locked { get; set; }
        public bool OpenRelay1 { get; set; }
        public bool OpenRelay2 { get; set; }
        public string Password { get; set; }
        public string[] Cards { get; set; }
        public FingerprintModel[] Fingerprints { get; set; }
        public FaceModel[] Faces { get; set; }
        public byte[] Image { get; set; }
    }

    public class UserInfoSummaryModel
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public long VerificationType { get; set; }
        public UserType Level { get; set; }
    }

    public class UserListModel
    {
        public long[] UserIds { get; set; }
    }

    public class MassUserInfoModel
    {
        public UserInfoModel[] UserInfoModels { get; set; }
    }

    public class MassUserIdModel
    {
        public long StartId { get; set; }
        public long EndId { get; set; }
    }

    public class MassUserInfoSummaryModel
    {
        public UserInfoSummaryModel[] UserInfoSummaryModels { get; set; }
    }

    public class MassUserRemoveModel
    {
        public long[] UserIds { get; set; }
    }

    public class MassUserMessageModel
    {
        public long[] UserIds { get; set; }
        public string Message { get; set; }
    }

    public class MessageDataModel
    {
        public MessageDataModel() { }

        public MessageDataModel(long[] users, string message, int displayDuration, int hiddenDuration)
        {
            Users = users;
            Message = message;
            DisplayDuration = displayDuration;
            HiddenDuration = hiddenDuration;
        }

        public long[] Users { get; set; }
        public string Message { get; set; }
        public int DisplayDuration { get; set; }
        public int HiddenDuration { get; set; }
    }

    public class DateModel
    {
        public DateModel(long date)
        {
            Date = date;
        }

        public long Date { get; set; }
    }

    public class TimeModel
    {
        public TimeModel(int hour, int minute, int second)
        {
            Hour = hour;
            Minute = minute;
            Second = second;
        }

        public int Hour { get; set; }
        public int Minute { get; set; }
        public int Second { get; set; }
    }

    public class TimeZoneModel
    {
        public string TimeZone { get; set; }
    }

    public class DeviceDateTimeInfoModel
    {
        public DateModel DateModel { get; set; }
        public TimeZoneModel TimeZoneModel { get; set; }
    }

    public class DeviceSerialModel
    {
        public string Serial { get; set; }
    }

    public class DeviceStorageModel
    {
        public int TotalUsers { get; set; }
        public int TotalTrafficLogs { get; set; }
        public int TotalRemainedTrafficLogs { get; set; }
    }

    public class LogRequestModel
    {
        public long? StartDate { get; set; }
        public long? EndDate { get; set; }
        public int Page { get; set; }
    }

    /// <summary>One traffic record; Device holds the VerificationDevices flags it was read with.</summary>
    public class TrafficLogDataModel
    {
        public long Id { get; set; }
        public long UserId { get; set; }
        public long Time { get; set; }
        public long TrafficType { get; set; }
        public long Device { get; set; }
        public bool Valid { get; set; }
        public byte[] Image { get; set; }
        public bool Synced { get; set; }
    }

    /// <summary>One page of records; pages count from 1.</summary>
    public class TrafficLogModel
    {
        public TrafficLogDataModel[] Logs { get; set; }
        public int Page { get; set; }
        public int TotalPages { get; set; }
    }

    public class TrafficLogSyncMarkModel
    {
        public long[] Ids { get; set; }
    }

    public class DeviceLogDataModel
    {
        public long Id { get; set; }
        public string Message { get; set; }
        public string Source { get; set; }
        public long Time { get; set; }
    }

    public class DeviceLogModel
    {
        public DeviceLogModel(DeviceLogDataModel[] logs, int page, long startDate, long endDate, int totalPages)
        {
            Logs = logs;
            Page = page;
            StartDate = startDate;
            EndDate = endDate;
            TotalPages = totalPages;
        }

        public DeviceLogDataModel[] Logs { get; set; }
        public int Page { get; set; }
        public long StartDate { get; set; }
        public long EndDate { get; set; }
        public int TotalPages { get; set; }
    }

    public class RemoteCard
    {
        public string CardNumber { get; set; }
    }

    public class RemoteHardwareFingerprint
    {
        public byte[] Fingerprint { get; set; }
    }

    public class RemoteAuthRequestModel
    {
        public long UserId { get; set; }
        public string Password { get; set; }
        public long Card { get; set; }
        public byte[] Fingerprint { get; set; }
    }

    public class RemoteAuthResponseContainer
    {
        public RemoteAuthResponseContainer(long userId, bool isIdentify)
        {
            UserId = userId;
            IsIdentify = isIdentify;
        }

        public long UserId { get; private set; }
        public bool IsIdentify { get; private set; }
    }

    public class RemoteAuthUserInfoModel
    {
        public RemoteAuthUserInfoModel(long id, string name, byte[] image, int verificationType, UserType level, bool openRelay1, bool openRelay2, bool locked, long date)
        {
            Id = id;
            Name = name;
            Image = image;
            VerificationType = verificationType;
            Level = level;
            OpenRelay1 = openRelay1;
            OpenRelay2 = openRelay2;
            Locked = locked;
            Date = date;
        }

        public long Id { get; private set; }
        public string Name { get; private set; }
        public byte[] Image { get; private set; }
        public int VerificationType { get; private set; }
        public UserType Level { get; private set; }
        public bool OpenRelay1 { get; private set; }
        public bool OpenRelay2 { get; private set; }
        public bool Locked { get; private set; }
        public long Date { get; private set; }
    }

    /// <summary>The whole settings of a terminal, section by section.</summary>
    public class TiaraSettingsModel
    {
        public ApprovalSettingModel ApprovalSetting { get; set; } = new ApprovalSettingModel();
        public BackgroundSettingModel BackgroundSetting { get; set; } = new BackgroundSettingModel();
        public CameraSettingModel CameraSetting { get; set; } = new CameraSettingModel();
        public CardReaderSettingModel CardReaderSetting { get; set; } = new CardReaderSettingModel();
        public DateTimeSettingModel DateTimeSetting { get; set; } = new DateTimeSettingModel();
        public FaceRecognitionSettingModel FaceRecognitionSetting { get; set; } = new FaceRecognitionSettingModel();
        public FingerprintSettingModel FingerprintSetting { get; set; } = new FingerprintSettingModel();
        public GeneralSettingModel GeneralSetting { get; set; } = new GeneralSettingModel();
        public LanSettingModel LanSetting { get; set; } = new LanSettingModel();
        public MessageSettingModel MessageSetting { get; set; } = new MessageSettingModel();
        public NtpSettingModel NtpSetting { get; set; } = new NtpSettingModel();
        public PowerSavingSettingModel PowerSavingSetting { get; set; } = new PowerSavingSettingModel();
        public RegionSettingModel RegionSetting { get; set; } = new RegionSettingModel();
        public SerialSettingModel SerialSetting { get; set; } = new SerialSettingModel();
        public ServerSettingModel ServerSetting { get; set; } = new ServerSettingModel();
        public VoiceSettingModel VoiceSetting { get; set; } = new VoiceSettingModel();
        public WiFiSettingModel WiFiSetting { get; set; } = new WiFiSettingModel();
    }

    public class ApprovalSettingModel
    {
        public bool DisplayUserFingerImageOnApproval { get; set; }
        public bool DisplayUserIdOnApproval { get; set; }
        public bool FingerprintOnTheCard { get; set; }
        public bool JustCard { get; set; }
    }

    public class BackgroundSettingModel
    {
        public int BackgroundChangeTimer { get; set; }
        public BackgroundImageTypes BackgroundImageType { get; set; }
        public string DefaultBackgroundImage { get; set; }
    }

    public class CameraSettingModel
    {
        public TrafficCameraDisplayTypes TrafficCameraDisplayType { get; set; }
        public bool TrafficCameraSaveAuthenticated { get; set; }
        public bool TrafficCameraSaveNonAuthenticated { get; set; }
    }

    public class CardReaderSettingModel
    {
        public bool CardReaderPowerState { get; set; }
        public ExternalReaderTypes ExternalReaderType { get; set; }
        public bool IgnoreDuplicatesForExternalOne { get; set; }
        public bool IgnoreDuplicatesForInternalOne { get; set; }
        public bool IgnoreDuplicatesForInternalTwo { get; set; }
    }

    public class DateTimeSettingModel
    {
        public ClockTypes ClockType { get; set; }
        public DateTypes DisplayDateType { get; set; }
    }

    public class FaceRecognitionSettingModel
    {
        public bool FaceDetectionStatus { get; set; }
        public float FaceRecognitionQuality { get; set; }
    }

    public class FingerprintSettingModel
    {
        public bool FingerprintAutoRead { get; set; }
        public int FingerprintIdentifyLevel { get; set; }
        public int FingerprintMinimumQuality { get; set; }
        public bool FingerprintPower { get; set; }
        public bool FingerprintSimilarCheck { get; set; }
        public FingerprintTemplateTypes FingerprintTemplateType { get; set; }
        public int FingerprintVerifyLevel { get; set; }
    }

    public class GeneralSettingModel
    {
        public DeviceAuthenticationModes AuthenticationMode { get; set; }
    }

    public class LanSettingModel
    {
        public string LanDefaultGateway { get; set; }
        public string LanDns1 { get; set; }
        public string LanDns2 { get; set; }
        public string LanMac { get; set; }
        public LanSettingTypes LanSettingType { get; set; }
        public string LanStaticIP { get; set; }
    }

    public class MessageSettingModel
    {
        public string GroupMessage { get; set; }
        public int GroupMessageHiddenDuration { get; set; }
        public int GroupMessageVisibleDuration { get; set; }
        public int IgnoreDurationInSeconds { get; set; }
        public int MessageDialogDuration { get; set; }
    }

    public class NtpSettingModel
    {
        public int NtpServerRefreshSeconds { get; set; }
        public bool NtpServerSync { get; set; }
        public string NtpServerUrl { get; set; }
    }

    public class PowerSavingSettingModel
    {
        public bool BacklightPowerSavingStatus { get; set; }
        public bool FingerprintPowerSavingStatus { get; set; }
        public bool KeyboardBacklightPowerSavingStatus { get; set; }
        public int LcdBrightness { get; set; }
        public int PowerSavingDuration { get; set; }
        public bool PowerSavingStatus { get; set; }
        public bool ReaderPowerSavingStatus { get; set; }
        public bool WiFiPowerSavingStatus { get; set; }
    }

    public class RegionSettingModel
    {
        public Languages Language { get; set; }
        public string TimeZone { get; set; }
    }

    public class SerialSettingModel
    {
        public RS232TrafficLogTypes RS232TrafficLogStatus { get; set; }
    }

    public class ServerSettingModel
    {
        public CommunicationTypes CommunicationType { get; set; }
        public int ConnectionKeepAlive { get; set; }
        public Qos ConnectionQuality { get; set; }
        public int ConnectionTimeout { get; set; }
        public bool KeepSession { get; set; }
        public string ServerIP { get; set; }
        public string ServerPassword { get; set; }
        public int ServerPortNumber { get; set; }
        public string TerminalId { get; set; }
        public string TerminalName { get; set; }
        public bool UseSecureConnection { get; set; }
    }

    public class VoiceSettingModel
    {
        public Voices DefaultVoiceType { get; set; }
        public bool DisableAlarmVoice { get; set; }
        public bool DisableAllVoice { get; set; }
        public bool DisableIdentificationVoice { get; set; }
        public bool DisableKeypadVoice { get; set; }
        public bool DisableProgressVoice { get; set; }
        public bool DisableTalkingVoice { get; set; }
        public int KeyPadToneVolume { get; set; }
        public int MenuButtonVolume { get; set; }
        public int TrafficVerificationVolume { get; set; }
    }

    public class WiFiSettingModel
    {
        public string WiFiDefaultGateway { get; set; }
        public string WiFiDns1 { get; set; }
        public string WiFiDns2 { get; set; }
        public string WiFiPassword { get; set; }
        public bool WiFiPower { get; set; }
        public string WiFiSSID { get; set; }
        public string WiFiStaticIP { get; set; }
        public string WiFiSubnetMask { get; set; }
        public WifiSettingTypes WifiSettingType { get; set; }
    }
}
