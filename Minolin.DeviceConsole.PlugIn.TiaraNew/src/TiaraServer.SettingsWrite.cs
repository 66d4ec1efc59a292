/*
 * Implements the settings-write, message, device-info and reconnect operations of the Tiara
 * plug-in. Each device call goes through DoWork on a TiaraServerManagerPrivate task keyed by
 * prvTerminalName. SetSpecialSetting is a read-modify-write: it fetches the terminal's full
 * settings model and echoes its server section through SendMessage. It then overwrites only the
 * fields named by the incoming dictionary keys and sends the whole model back. GetDeviceInfo
 * combines cached fields with a storage query, and CheckAndReconnect asks the SDK for its status
 * list only when the plug-in is not already connected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solmevel.PlugInManagement;
using ConnectionState = Solmevel.PlugInManagement.ConnectionState;
using Minolin.DeviceConsole.Service.PlugIn;
using MinolinTiara.Api;
using MinolinTiara.Api.Definition;
using MinolinTiara.Api.Models;

namespace Minolin.DeviceConsole.PlugIn.TiaraNew
{
	public abstract partial class TiaraServer : DevicePlugIn
	{
		/// <summary>
		/// Keys are matched against the last segment of a model property path, which is what nameof
		/// yields. For example, key "ServerPortNumber" with value "4370" sets
		/// ServerSetting.ServerPortNumber to 4370. A key that matches no case is skipped silently
		/// and causes no error.
		/// </summary>
		public override Result SetSpecialSetting(Dictionary<string, string> setting)
		{
			// The current settings are read first so that fields the caller does not name keep
			// their device values when the whole model is written back at the end.
			var result =
				DoWork(()=> TiaraServerManagerPrivate.GetTiaraSettingsAsyncTask(prvTerminalName), out TiaraSettingsModel tiaraSettingsModel,
					"GetSpecialSettings", ExpectedResult.GetSettingTerminal);
			// If the read fails there is no model to edit, so the failing Result is returned and
			// no write is attempted.
			if (result != Result.Success)
				return result;
			// These lines print the server section as read from the device, before any of the
			// caller's changes are applied, so they show the old values.
			SendMessage($"TerminalName: {tiaraSettingsModel.ServerSetting.TerminalName}");
			// nameof gives only the final member name, so this line prints, for example,
			// "ServerPortNumber: 4370".
			SendMessage($"{nameof(tiaraSettingsModel.ServerSetting.ServerPortNumber)}: {tiaraSettingsModel.ServerSetting.ServerPortNumber}");
			SendMessage($"ServerIP: {tiaraSettingsModel.ServerSetting.ServerIP}");
			SendMessage($"TerminalId: {tiaraSettingsModel.ServerSetting.TerminalId}");
			SendMessage(
				$"{nameof(tiaraSettingsModel.ServerSetting.CommunicationType)}: {tiaraSettingsModel.ServerSetting.CommunicationType}");
			SendMessage(
				$"{nameof(tiaraSettingsModel.ServerSetting.ConnectionKeepAlive)}: {tiaraSettingsModel.ServerSetting.ConnectionKeepAlive}");
			SendMessage(
				$"{nameof(tiaraSettingsModel.ServerSetting.ConnectionTimeout)}: {tiaraSettingsModel.ServerSetting.ConnectionTimeout}");
			SendMessage(
				$"{nameof(tiaraSettingsModel.ServerSetting.KeepSession)}: {tiaraSettingsModel.ServerSetting.KeepSession}");
			SendMessage(
				$"{nameof(tiaraSettingsModel.ServerSetting.UseSecureConnection)}: {tiaraSettingsModel.ServerSetting.UseSecureConnection}");
			// A fixed mask is printed in place of ServerSetting.ServerPassword, so the stored
			// password is not echoed.
			SendMessage("ServerPassword: ******");

			// Dictionary keys are unique, so each field is set at most once per call. A C# string
			// switch compares ordinally and case-sensitively, so "serverip" would not match
			// ServerIP.
			foreach (var variableInfo in setting.Keys)
			{
				switch (variableInfo)
				{
					// bool.Parse accepts "True" or "False" in any letter case, with surrounding
					// whitespace allowed. Any other text throws FormatException out of this
					// method, and the write at the end is never reached.
					case nameof(tiaraSettingsModel.CardReaderSetting.CardReaderPowerState):
						tiaraSettingsModel.CardReaderSetting.CardReaderPowerState =
							bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.ApprovalSetting.FingerprintOnTheCard):
						tiaraSettingsModel.ApprovalSetting.FingerprintOnTheCard =
							bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.VoiceSetting.DisableProgressVoice):
						tiaraSettingsModel.VoiceSetting.DisableProgressVoice = bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.CardReaderSetting.IgnoreDuplicatesForExternalOne):
						tiaraSettingsModel.CardReaderSetting.IgnoreDuplicatesForExternalOne =
							bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.CardReaderSetting.IgnoreDuplicatesForInternalOne):
						tiaraSettingsModel.CardReaderSetting.IgnoreDuplicatesForInternalOne =
							bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.CardReaderSetting.IgnoreDuplicatesForInternalTwo):
						tiaraSettingsModel.CardReaderSetting.IgnoreDuplicatesForInternalTwo =
							bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.CameraSetting.TrafficCameraSaveAuthenticated):
						tiaraSettingsModel.CameraSetting.TrafficCameraSaveAuthenticated =
							bool.Parse(setting[variableInfo]);
						break;
					// Enum-typed fields expect the enum's numeric value as a decimal string.
					// int.Parse followed by a plain cast stores whatever number is given, with no
					// check that it names a defined member.
					case nameof(tiaraSettingsModel.CardReaderSetting.ExternalReaderType):
						tiaraSettingsModel.CardReaderSetting.ExternalReaderType =
							(ExternalReaderTypes)int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.GeneralSetting.AuthenticationMode):
						tiaraSettingsModel.GeneralSetting.AuthenticationMode =
							(DeviceAuthenticationModes)int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.VoiceSetting.DisableKeypadVoice):
						tiaraSettingsModel.VoiceSetting.DisableKeypadVoice = bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.WiFiSetting.WiFiDefaultGateway):
						// String fields are assigned verbatim, including empty strings, and no
						// format check is made here.
						tiaraSettingsModel.WiFiSetting.WiFiDefaultGateway = setting[variableInfo];
						break;
					case nameof(tiaraSettingsModel.ApprovalSetting.DisplayUserIdOnApproval):
						tiaraSettingsModel.ApprovalSetting.DisplayUserIdOnApproval = bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.FingerprintSetting.FingerprintSimilarCheck):
						tiaraSettingsModel.FingerprintSetting.FingerprintSimilarCheck = bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.FingerprintSetting.FingerprintTemplateType):
						tiaraSettingsModel.FingerprintSetting.FingerprintTemplateType =
							(FingerprintTemplateTypes)int.Parse(setting[variableInfo]);
						break;
					// int.Parse throws OverflowException for values outside the Int32 range and
					// FormatException for non-numeric text. Either exception escapes before the
					// settings are saved.
					case nameof(tiaraSettingsModel.MessageSetting.IgnoreDurationInSeconds):
						tiaraSettingsModel.MessageSetting.IgnoreDurationInSeconds = int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.NtpSetting.NtpServerRefreshSeconds):
						tiaraSettingsModel.NtpSetting.NtpServerRefreshSeconds = int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.PowerSavingSetting.ReaderPowerSavingStatus):
						tiaraSettingsModel.PowerSavingSetting.ReaderPowerSavingStatus = bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.ApprovalSetting.JustCard):
						tiaraSettingsModel.ApprovalSetting.JustCard = bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.RegionSetting.Language):
						tiaraSettingsModel.RegionSetting.Language = (Languages)int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.RegionSetting.TimeZone):
						tiaraSettingsModel.RegionSetting.TimeZone = setting[variableInfo];
						break;
					case nameof(tiaraSettingsModel.ServerSetting.ServerIP):
						tiaraSettingsModel.ServerSetting.ServerIP = setting[variableInfo];
						break;
					case nameof(tiaraSettingsModel.WiFiSetting.WiFiDns1):
						tiaraSettingsModel.WiFiSetting.WiFiDns1 = setting[variableInfo];
						break;
					case nameof(tiaraSettingsModel.WiFiSetting.WiFiDns2):
						tiaraSettingsModel.WiFiSetting.WiFiDns2 = setting[variableInfo];
						break;
					case nameof(tiaraSettingsModel.WiFiSetting.WiFiSSID):
						tiaraSettingsModel.WiFiSetting.WiFiSSID = setting[variableInfo];
						break;
					case nameof(tiaraSettingsModel.BackgroundSetting.BackgroundChangeTimer):
						tiaraSettingsModel.BackgroundSetting.BackgroundChangeTimer =
							int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.MessageSetting.MessageDialogDuration):
						tiaraSettingsModel.MessageSetting.MessageDialogDuration = int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.PowerSavingSetting.WiFiPowerSavingStatus):
						tiaraSettingsModel.PowerSavingSetting.WiFiPowerSavingStatus =
							bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.SerialSetting.RS232TrafficLogStatus):
						tiaraSettingsModel.SerialSetting.RS232TrafficLogStatus =
							(RS232TrafficLogTypes)int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.BackgroundSetting.BackgroundImageType):
						tiaraSettingsModel.BackgroundSetting.BackgroundImageType =
							(BackgroundImageTypes)int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.FaceRecognitionSetting.FaceDetectionStatus):
						tiaraSettingsModel.FaceRecognitionSetting.FaceDetectionStatus =
							bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.FingerprintSetting.FingerprintAutoRead):
						tiaraSettingsModel.FingerprintSetting.FingerprintAutoRead = bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.PowerSavingSetting.PowerSavingDuration):
						tiaraSettingsModel.PowerSavingSetting.PowerSavingDuration = int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.ServerSetting.ConnectionKeepAlive):
						tiaraSettingsModel.ServerSetting.ConnectionKeepAlive = int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.ServerSetting.UseSecureConnection):
						tiaraSettingsModel.ServerSetting.UseSecureConnection = bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.VoiceSetting.DisableTalkingVoice):
						tiaraSettingsModel.VoiceSetting.DisableTalkingVoice = bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.BackgroundSetting.DefaultBackgroundImage):
						tiaraSettingsModel.BackgroundSetting.DefaultBackgroundImage = setting[variableInfo];
						break;
					// float.Parse uses the current thread culture, so the decimal separator
					// expected in this value follows that culture.
					case nameof(tiaraSettingsModel.FaceRecognitionSetting.FaceRecognitionQuality):
						tiaraSettingsModel.FaceRecognitionSetting.FaceRecognitionQuality =
							float.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.FingerprintSetting.FingerprintVerifyLevel):
						tiaraSettingsModel.FingerprintSetting.FingerprintVerifyLevel =
							int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.CameraSetting.TrafficCameraDisplayType):
						tiaraSettingsModel.CameraSetting.TrafficCameraDisplayType =
							(TrafficCameraDisplayTypes)int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.FingerprintSetting.FingerprintIdentifyLevel):
						tiaraSettingsModel.FingerprintSetting.FingerprintIdentifyLevel =
							int.Parse(setting[variableInfo]);
						break;
					// This case uses the literal "ClocKType" instead of nameof, so a caller must
					// send exactly that spelling to reach DateTimeSetting.ClockType.
					case "ClocKType":
						tiaraSettingsModel.DateTimeSetting.ClockType = (ClockTypes)int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.WiFiSetting.WiFiPower):
						tiaraSettingsModel.WiFiSetting.WiFiPower = bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.DateTimeSetting.DisplayDateType):
						tiaraSettingsModel.DateTimeSetting.DisplayDateType = (DateTypes)int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.VoiceSetting.DisableAllVoice):
						tiaraSettingsModel.VoiceSetting.DisableAllVoice = bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.WiFiSetting.WifiSettingType):
						tiaraSettingsModel.WiFiSetting.WifiSettingType =
							(WifiSettingTypes)int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.FingerprintSetting.FingerprintMinimumQuality):
						tiaraSettingsModel.FingerprintSetting.FingerprintMinimumQuality =
							int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.VoiceSetting.TrafficVerificationVolume):
						tiaraSettingsModel.VoiceSetting.TrafficVerificationVolume =
							int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.FingerprintSetting.FingerprintPower):
						tiaraSettingsModel.FingerprintSetting.FingerprintPower = bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.ServerSetting.ServerPortNumber):
						tiaraSettingsModel.ServerSetting.ServerPortNumber = int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.VoiceSetting.DefaultVoiceType):
						tiaraSettingsModel.VoiceSetting.DefaultVoiceType = (Voices)int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.VoiceSetting.KeyPadToneVolume):
						tiaraSettingsModel.VoiceSetting.KeyPadToneVolume = int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.VoiceSetting.MenuButtonVolume):
						tiaraSettingsModel.VoiceSetting.MenuButtonVolume = int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.LanSetting.LanDefaultGateway):
						tiaraSettingsModel.LanSetting.LanDefaultGateway = setting[variableInfo];
						break;
					case nameof(tiaraSettingsModel.PowerSavingSetting.PowerSavingStatus):
						tiaraSettingsModel.PowerSavingSetting.PowerSavingStatus = bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.ServerSetting.CommunicationType):
						tiaraSettingsModel.ServerSetting.CommunicationType =
							(CommunicationTypes)int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.ServerSetting.ConnectionQuality):
						tiaraSettingsModel.ServerSetting.ConnectionQuality =
							(Qos)int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.ServerSetting.ConnectionTimeout):
						tiaraSettingsModel.ServerSetting.ConnectionTimeout =
							int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.VoiceSetting.DisableAlarmVoice):
						tiaraSettingsModel.VoiceSetting.DisableAlarmVoice = bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.LanSetting.LanDns1):
						tiaraSettingsModel.LanSetting.LanDns1 = setting[variableInfo];
						break;
					case nameof(tiaraSettingsModel.LanSetting.LanDns2):
						tiaraSettingsModel.LanSetting.LanDns2 = setting[variableInfo];
						break;
					case nameof(tiaraSettingsModel.LanSetting.LanSettingType):
						tiaraSettingsModel.LanSetting.LanSettingType =
							(LanSettingTypes)int.Parse(setting[variableInfo]);
						break;
					// The new password is taken from the dictionary into the model that is sent
					// back. The echo above ran before this point and printed only the mask.
					case nameof(tiaraSettingsModel.ServerSetting.ServerPassword):
						tiaraSettingsModel.ServerSetting.ServerPassword = setting[variableInfo];
						break;
					case nameof(tiaraSettingsModel.WiFiSetting.WiFiSubnetMask):
						tiaraSettingsModel.WiFiSetting.WiFiSubnetMask = setting[variableInfo];
						break;
					case nameof(tiaraSettingsModel.LanSetting.LanStaticIP):
						tiaraSettingsModel.LanSetting.LanStaticIP = setting[variableInfo];
						break;
					case nameof(tiaraSettingsModel.ServerSetting.KeepSession):
						tiaraSettingsModel.ServerSetting.KeepSession = bool.Parse(setting[variableInfo]);
						break;
					// The literal "RebootTiata" key triggers a reboot instead of a setting change,
					// and its value is ignored. The method returns the reboot's Result at once, so
					// the edited model is never passed to SetTiaraSettingsAsyncTask and any keys
					// not yet visited are not examined.
					case "RebootTiata":
						return DoWork(()=> TiaraServerManagerPrivate.RebootTiaraAsyncTask(prvTerminalName), "RebootTiara",ExpectedResult.SetSettingTerminal);
					case nameof(tiaraSettingsModel.MessageSetting.GroupMessage):
						tiaraSettingsModel.MessageSetting.GroupMessage = setting[variableInfo];
						break;
					case nameof(tiaraSettingsModel.NtpSetting.NtpServerUrl):
						tiaraSettingsModel.NtpSetting.NtpServerUrl = setting[variableInfo];
						break;
					case nameof(tiaraSettingsModel.ServerSetting.TerminalName):
						tiaraSettingsModel.ServerSetting.TerminalName = setting[variableInfo];
						break;
					case nameof(tiaraSettingsModel.WiFiSetting.WiFiPassword):
						tiaraSettingsModel.WiFiSetting.WiFiPassword = setting[variableInfo];
						break;
					case nameof(tiaraSettingsModel.WiFiSetting.WiFiStaticIP):
						tiaraSettingsModel.WiFiSetting.WiFiStaticIP = setting[variableInfo];
						break;
					case nameof(tiaraSettingsModel.MessageSetting.GroupMessageHiddenDuration):
						tiaraSettingsModel.MessageSetting.GroupMessageHiddenDuration =
							int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.PowerSavingSetting.BacklightPowerSavingStatus):
						tiaraSettingsModel.PowerSavingSetting.BacklightPowerSavingStatus =
							bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.VoiceSetting.DisableIdentificationVoice):
						tiaraSettingsModel.VoiceSetting.DisableIdentificationVoice =
							bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.NtpSetting.NtpServerSync):
						tiaraSettingsModel.NtpSetting.NtpServerSync = bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.PowerSavingSetting.LcdBrightness):
						tiaraSettingsModel.PowerSavingSetting.LcdBrightness = int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.ApprovalSetting.DisplayUserFingerImageOnApproval):
						tiaraSettingsModel.ApprovalSetting.DisplayUserFingerImageOnApproval =
							bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.CameraSetting.TrafficCameraSaveNonAuthenticated):
						tiaraSettingsModel.CameraSetting.TrafficCameraSaveNonAuthenticated =
							bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.LanSetting.LanMac):
						tiaraSettingsModel.LanSetting.LanMac = setting[variableInfo];
						break;
					case nameof(tiaraSettingsModel.MessageSetting.GroupMessageVisibleDuration):
						tiaraSettingsModel.MessageSetting.GroupMessageVisibleDuration =
							int.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.PowerSavingSetting.FingerprintPowerSavingStatus):
						tiaraSettingsModel.PowerSavingSetting.FingerprintPowerSavingStatus =
							bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.PowerSavingSetting.KeyboardBacklightPowerSavingStatus):
						tiaraSettingsModel.PowerSavingSetting.KeyboardBacklightPowerSavingStatus =
							bool.Parse(setting[variableInfo]);
						break;
					case nameof(tiaraSettingsModel.ServerSetting.TerminalId):
						tiaraSettingsModel.ServerSetting.TerminalId = setting[variableInfo];
						break;
				}
			}

			// The whole model is sent back, edited fields together with untouched device values.
			// The Result of that write becomes the method's outcome.
			return DoWork(()=> TiaraServerManagerPrivate.SetTiaraSettingsAsyncTask(prvTerminalName, tiaraSettingsModel),
				"SetSpecialSettings", ExpectedResult.SetSettingTerminal);
		}

		public override Result DisplayMessage(string message)
		{
			// The (long[]) cast on null picks the constructor overload that takes an array in that
			// position. The message text is passed with the fixed numbers 1000 and 2000.
			var model = new MessageDataModel((long[])null, message, 1000, 2000);
			// ExpectedResult.None is passed here, unlike the settings calls, and the Result from
			// DoWork is returned unchanged.
			return DoWork(()=>TiaraServerManagerPrivate.SetMessageAsyncTask(prvTerminalName,model), "DisplayMessage",
				ExpectedResult.None);
		}

		/// <summary>
		/// deviceInfo is assigned on every path. Port and Version come from cached fields whatever
		/// the outcome, while the counts and IP are filled only when the storage query succeeds.
		/// </summary>
		public override Result GetDeviceInfo(out DeviceInfo deviceInfo)
		{
			var returnValue = new DeviceInfo();
			returnValue.Port = (ushort) prvPort;
			returnValue.Version = prvVersionDevice;
			var result = DoWork(() => TiaraServerManagerPrivate.GetStorageInfoAsyncTask(prvTerminalName),
				out DeviceStorageModel deviceStorageModel, "GetDeviceInfo", ExpectedResult.GetDeviceInfo);
			if (result == Result.Success)
			{
				// The storage totals are cast to int and stored as int? values. On failure these
				// assignments are skipped and the properties keep whatever a new DeviceInfo holds.
				returnValue.UserCount = new int?((int)deviceStorageModel.TotalUsers);
				returnValue.TrafficCount = new int?((int)deviceStorageModel.TotalTrafficLogs);
				returnValue.NewTrafficCount = new int?((int)deviceStorageModel.TotalRemainedTrafficLogs);
				// IP comes from a cached field, not from the query, yet it is set only on this
				// success path.
				returnValue.IP = prvIP;
			}

			// The query's Result is returned as is, so a caller must check it before trusting the
			// counts.
			deviceInfo = returnValue;
			return result;
		}

		/// <summary>
		/// When the plug-in is already Connected this returns Success without contacting the SDK.
		/// Otherwise it fetches the status list of terminals and looks up this one by name.
		/// </summary>
		public override Result CheckAndReconnect()
		{
			Result result;
			if (ConnectionState == ConnectionState.Connected)
			{
				result = Result.Success;
			}
			else
			{
				try
				{
					// Reading .Result blocks until the status task finishes. A faulted task
					// surfaces as an exception here, which the catch below handles.
					var devices = TiaraServerManagerPrivate.GetStatusAsyncTask().Result;
					// First throws InvalidOperationException when no entry has this terminal name.
					// The catch turns that into NoChannel with a "do not exist" message.
					var device = devices.First(n => n.TerminalName == prvTerminalName);
					if (device.IsOnline)
					{
						SendMessage("Device State From Sdk List :" + prvTerminalName + " find.", MessageType.Error);
						// Only an online entry moves the plug-in's state to Connected, so the next
						// call returns early at the first check.
						OnConnectionState(ConnectionState.Connected);
						result = Result.Success;
					}
					else
					{
						// A listed but offline terminal yields NoChannel without sending a message
						// or changing the connection state.
						result = Result.NoChannel;
					}
				}
				catch (Exception ex)
				{
					// Any exception, from the status call or from the lookup, is reported with the
					// exception attached and mapped to NoChannel instead of being rethrown.
					SendMessage("Device State From Sdk List :" + prvTerminalName + " do not exist.", MessageType.Error, ex);
					result = Result.NoChannel;
				}
			}

			// Each branch assigns result exactly once before this single return.
			return result;
		}
	}
}
