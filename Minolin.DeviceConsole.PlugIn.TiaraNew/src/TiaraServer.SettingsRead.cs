/*
 * Reads a Tiara terminal's settings for the device console plug-in and reports the schema that
 * describes them. GetSpecialSettings fetches one settings model through DoWork, writes the main
 * server settings to the message channel, and then copies each requested setting into a
 * name-to-string dictionary. GetSpecialSettingSchema builds a SettingInfo from an embedded
 * resource. The schema method does not depend on the settings fetch, so the two methods can be
 * called in either order. Both methods report problems through SendMessage as well as through
 * their return values.
 */
using Solmevel.PlugInManagement;
using System;
using System.Collections.Generic;
using Solmevel;
using MinolinTiara.Api;
using MinolinTiara.Protocol;
using MinolinTiara.Api.Models;
using Minolin.DeviceConsole.Service.PlugIn;
using System.Configuration;
using MinolinTiara.Api.Helpers;

namespace Minolin.DeviceConsole.PlugIn.TiaraNew
{
    public abstract partial class TiaraServer : DevicePlugIn
    {
        /// <summary>
        /// Builds the answer in two passes over a single fetched model. The first pass logs a fixed
        /// set of server values, whatever was requested. The second pass walks settingRequest in
        /// order and adds one dictionary entry per recognised name. Booleans and numbers come back
        /// as their ToString text, enums as their integer value, and string properties as stored.
        /// </summary>
        public override Result GetSpecialSettings(List<string> settingRequest, out Dictionary<string, string> setting)
        {
            // The out dictionary is assigned before any work, so callers always receive a non-null
            // dictionary. If no model comes back it stays empty.
            setting = new Dictionary<string, string>();
            // Starts as null so the check below can tell whether DoWork produced a model.
            TiaraSettingsModel tiaraSettingsModel = null;

            // The fetch is passed as a lambda, so DoWork controls when and how it runs. The model
            // comes back through the out argument. The name "GetSpecialSettings" and
            // ExpectedResult.GetSettingTerminal are handed to DoWork together with the delegate,
            // and the last argument is null.
            var result = DoWork(() => TiaraServerManagerPrivate.GetTiaraSettingsAsyncTask(prvTerminalName),
                out tiaraSettingsModel, "GetSpecialSettings", ExpectedResult.GetSettingTerminal, null);

            // All extraction is skipped when no model was returned. ServerSetting and every other
            // sub-setting object read below are dereferenced without checks, so each must be
            // non-null once a model exists.
            if (tiaraSettingsModel != null)
            {
                // These log lines are sent at Inform level before the requested values are copied.
                // They are sent for every successful fetch, even when settingRequest is empty.
                SendMessage("TerminalName: " + tiaraSettingsModel.ServerSetting.TerminalName, MessageType.Inform);
                // The format yields lines such as "ServerPortNumber: 8080" for a port of 8080.
                // Value types are converted by string.Format, so a boolean prints as "True" or
                // "False".
                SendMessage(string.Format("{0}: {1}", "ServerPortNumber", tiaraSettingsModel.ServerSetting.ServerPortNumber), MessageType.Inform);
                SendMessage("ServerIP: " + tiaraSettingsModel.ServerSetting.ServerIP, MessageType.Inform);
                SendMessage("TerminalId: " + tiaraSettingsModel.ServerSetting.TerminalId, MessageType.Inform);
                SendMessage(string.Format("{0}: {1}", "CommunicationType", tiaraSettingsModel.ServerSetting.CommunicationType), MessageType.Inform);
                SendMessage(string.Format("{0}: {1}", "ConnectionKeepAlive", tiaraSettingsModel.ServerSetting.ConnectionKeepAlive), MessageType.Inform);
                SendMessage(string.Format("{0}: {1}", "ConnectionTimeout", tiaraSettingsModel.ServerSetting.ConnectionTimeout), MessageType.Inform);
                SendMessage(string.Format("{0}: {1}", "KeepSession", tiaraSettingsModel.ServerSetting.KeepSession), MessageType.Inform);
                SendMessage(string.Format("{0}: {1}", "UseSecureConnection", tiaraSettingsModel.ServerSetting.UseSecureConnection), MessageType.Inform);
                // The password is never written to the log. A null or empty value prints
                // "ServerPassword: " and any other value prints six asterisks, so the log shows
                // only whether a password is set.
                SendMessage("ServerPassword: " + (string.IsNullOrEmpty(tiaraSettingsModel.ServerSetting.ServerPassword) ? "" : "******"), MessageType.Inform);

                // A null settingRequest throws here once a model is present. Each name is handled
                // independently, so the dictionary keeps the request order but holds only the
                // names that match a case below.
                foreach (var item in settingRequest)
                {
                    // The switch compares exact, case-sensitive strings: "terminalname" falls to
                    // default and is skipped. Because every case uses Add, a name that appears
                    // twice in settingRequest throws ArgumentException on its second occurrence.
                    switch (item)
                    {
                        case "CardReaderPowerState":
                            // Boolean and numeric properties are converted with ToString. A true
                            // power state, for example, is stored as "True".
                            setting.Add(item, tiaraSettingsModel.CardReaderSetting.CardReaderPowerState.ToString());
                            break;
                        case "FingerprintOnTheCard":
                            setting.Add(item, tiaraSettingsModel.ApprovalSetting.FingerprintOnTheCard.ToString());
                            break;
                        case "DisableProgressVoice":
                            setting.Add(item, tiaraSettingsModel.VoiceSetting.DisableProgressVoice.ToString());
                            break;
                        case "IgnoreDuplicatesForExternalOne":
                            setting.Add(item, tiaraSettingsModel.CardReaderSetting.IgnoreDuplicatesForExternalOne.ToString());
                            break;
                        case "IgnoreDuplicatesForInternalOne":
                            setting.Add(item, tiaraSettingsModel.CardReaderSetting.IgnoreDuplicatesForInternalOne.ToString());
                            break;
                        case "IgnoreDuplicatesForInternalTwo":
                            setting.Add(item, tiaraSettingsModel.CardReaderSetting.IgnoreDuplicatesForInternalTwo.ToString());
                            break;
                        case "TrafficCameraSaveAuthenticated":
                            setting.Add(item, tiaraSettingsModel.CameraSetting.TrafficCameraSaveAuthenticated.ToString());
                            break;
                        case "ExternalReaderType":
                            // Enum settings are cast to int before conversion, so the dictionary
                            // holds the underlying number rather than the member name. A member
                            // whose value is 2 is stored as "2", and callers must map it back
                            // using the same enum.
                            setting.Add(item, ((int)tiaraSettingsModel.CardReaderSetting.ExternalReaderType).ToString());
                            break;
                        case "AuthenticationMode":
                            setting.Add(item, ((int)tiaraSettingsModel.GeneralSetting.AuthenticationMode).ToString());
                            break;
                        case "DisableKeypadVoice":
                            setting.Add(item, tiaraSettingsModel.VoiceSetting.DisableKeypadVoice.ToString());
                            break;
                        case "WiFiDefaultGateway":
                            // String properties are added as they are, with no conversion. A null
                            // value on the model becomes a null dictionary value, which Dictionary
                            // permits.
                            setting.Add(item, tiaraSettingsModel.WiFiSetting.WiFiDefaultGateway);
                            break;
                        case "DisplayUserIdOnApproval":
                            setting.Add(item, tiaraSettingsModel.ApprovalSetting.DisplayUserIdOnApproval.ToString());
                            break;
                        case "FingerprintSimilarCheck":
                            setting.Add(item, tiaraSettingsModel.FingerprintSetting.FingerprintSimilarCheck.ToString());
                            break;
                        case "FingerprintTemplateType":
                            setting.Add(item, ((int)tiaraSettingsModel.FingerprintSetting.FingerprintTemplateType).ToString());
                            break;
                        case "IgnoreDurationInSeconds":
                            setting.Add(item, tiaraSettingsModel.MessageSetting.IgnoreDurationInSeconds.ToString());
                            break;
                        case "NtpServerRefreshSeconds":
                            setting.Add(item, tiaraSettingsModel.NtpSetting.NtpServerRefreshSeconds.ToString());
                            break;
                        case "ReaderPowerSavingStatus":
                            setting.Add(item, tiaraSettingsModel.PowerSavingSetting.ReaderPowerSavingStatus.ToString());
                            break;
                        case "JustCard":
                            setting.Add(item, tiaraSettingsModel.ApprovalSetting.JustCard.ToString());
                            break;
                        case "Language":
                            setting.Add(item, ((int)tiaraSettingsModel.RegionSetting.Language).ToString());
                            break;
                        case "TimeZone":
                            // TimeZone is read from RegionSetting as a string and passed through
                            // unchanged, unlike Language just above, which goes through the
                            // enum-to-int cast.
                            setting.Add(item, tiaraSettingsModel.RegionSetting.TimeZone);
                            break;
                        // ServerIP is also written to the log above. Requesting it here adds the
                        // same string to the dictionary.
                        case "ServerIP":
                            setting.Add(item, tiaraSettingsModel.ServerSetting.ServerIP);
                            break;
                        case "WiFiDns1":
                            setting.Add(item, tiaraSettingsModel.WiFiSetting.WiFiDns1);
                            break;
                        case "WiFiDns2":
                            setting.Add(item, tiaraSettingsModel.WiFiSetting.WiFiDns2);
                            break;
                        case "WiFiSSID":
                            setting.Add(item, tiaraSettingsModel.WiFiSetting.WiFiSSID);
                            break;
                        case "BackgroundChangeTimer":
                            setting.Add(item, tiaraSettingsModel.BackgroundSetting.BackgroundChangeTimer.ToString());
                            break;
                        case "MessageDialogDuration":
                            setting.Add(item, tiaraSettingsModel.MessageSetting.MessageDialogDuration.ToString());
                            break;
                        case "WiFiPowerSavingStatus":
                            setting.Add(item, tiaraSettingsModel.PowerSavingSetting.WiFiPowerSavingStatus.ToString());
                            break;
                        case "RS232TrafficLogStatus":
                            setting.Add(item, ((int)tiaraSettingsModel.SerialSetting.RS232TrafficLogStatus).ToString());
                            break;
                        case "BackgroundImageType":
                            setting.Add(item, ((int)tiaraSettingsModel.BackgroundSetting.BackgroundImageType).ToString());
                            break;
                        case "FaceDetectionStatus":
                            setting.Add(item, tiaraSettingsModel.FaceRecognitionSetting.FaceDetectionStatus.ToString());
                            break;
                        case "FingerprintAutoRead":
                            setting.Add(item, tiaraSettingsModel.FingerprintSetting.FingerprintAutoRead.ToString());
                            break;
                        case "PowerSavingDuration":
                            setting.Add(item, tiaraSettingsModel.PowerSavingSetting.PowerSavingDuration.ToString());
                            break;
                        case "ConnectionKeepAlive":
                            setting.Add(item, tiaraSettingsModel.ServerSetting.ConnectionKeepAlive.ToString());
                            break;
                        case "UseSecureConnection":
                            setting.Add(item, tiaraSettingsModel.ServerSetting.UseSecureConnection.ToString());
                            break;
                        case "DisableTalkingVoice":
                            setting.Add(item, tiaraSettingsModel.VoiceSetting.DisableTalkingVoice.ToString());
                            break;
                        case "DefaultBackgroundImage":
                            setting.Add(item, tiaraSettingsModel.BackgroundSetting.DefaultBackgroundImage.ToString());
                            break;
                        case "FaceRecognitionQuality":
                            setting.Add(item, tiaraSettingsModel.FaceRecognitionSetting.FaceRecognitionQuality.ToString());
                            break;
                        case "FingerprintVerifyLevel":
                            setting.Add(item, tiaraSettingsModel.FingerprintSetting.FingerprintVerifyLevel.ToString());
                            break;
                        case "TrafficCameraDisplayType":
                            setting.Add(item, ((int)tiaraSettingsModel.CameraSetting.TrafficCameraDisplayType).ToString());
                            break;
                        case "FingerprintIdentifyLevel":
                            setting.Add(item, tiaraSettingsModel.FingerprintSetting.FingerprintIdentifyLevel.ToString());
                            break;
                        // The key is matched only with this exact spelling, "ClocKType", while the
                        // value comes from DateTimeSetting.ClockType. A request for "ClockType"
                        // falls to default and returns nothing.
                        case "ClocKType":
                            setting.Add(item, ((int)tiaraSettingsModel.DateTimeSetting.ClockType).ToString());
                            break;
                        case "WiFiPower":
                            setting.Add(item, tiaraSettingsModel.WiFiSetting.WiFiPower.ToString());
                            break;
                        case "DisplayDateType":
                            setting.Add(item, ((int)tiaraSettingsModel.DateTimeSetting.DisplayDateType).ToString());
                            break;
                        case "DisableAllVoice":
                            setting.Add(item, tiaraSettingsModel.VoiceSetting.DisableAllVoice.ToString());
                            break;
                        case "WifiSettingType":
                            setting.Add(item, ((int)tiaraSettingsModel.WiFiSetting.WifiSettingType).ToString());
                            break;
                        case "FingerprintMinimumQuality":
                            setting.Add(item, tiaraSettingsModel.FingerprintSetting.FingerprintMinimumQuality.ToString());
                            break;
                        case "TrafficVerificationVolume":
                            setting.Add(item, tiaraSettingsModel.VoiceSetting.TrafficVerificationVolume.ToString());
                            break;
                        case "FingerprintPower":
                            setting.Add(item, tiaraSettingsModel.FingerprintSetting.FingerprintPower.ToString());
                            break;
                        case "ServerPortNumber":
                            setting.Add(item, tiaraSettingsModel.ServerSetting.ServerPortNumber.ToString());
                            break;
                        case "DefaultVoiceType":
                            setting.Add(item, ((int)tiaraSettingsModel.VoiceSetting.DefaultVoiceType).ToString());
                            break;
                        case "KeyPadToneVolume":
                            setting.Add(item, tiaraSettingsModel.VoiceSetting.KeyPadToneVolume.ToString());
                            break;
                        case "MenuButtonVolume":
                            setting.Add(item, tiaraSettingsModel.VoiceSetting.MenuButtonVolume.ToString());
                            break;
                        case "LanDefaultGateway":
                            setting.Add(item, tiaraSettingsModel.LanSetting.LanDefaultGateway);
                            break;
                        case "PowerSavingStatus":
                            setting.Add(item, tiaraSettingsModel.PowerSavingSetting.PowerSavingStatus.ToString());
                            break;
                        case "CommunicationType":
                            setting.Add(item, ((int)tiaraSettingsModel.ServerSetting.CommunicationType).ToString());
                            break;
                        case "ConnectionQuality":
                            setting.Add(item, ((int)tiaraSettingsModel.ServerSetting.ConnectionQuality).ToString());
                            break;
                        case "ConnectionTimeout":
                            setting.Add(item, tiaraSettingsModel.ServerSetting.ConnectionTimeout.ToString());
                            break;
                        case "DisableAlarmVoice":
                            setting.Add(item, tiaraSettingsModel.VoiceSetting.DisableAlarmVoice.ToString());
                            break;
                        case "LanDns1":
                            setting.Add(item, tiaraSettingsModel.LanSetting.LanDns1);
                            break;
                        case "LanDns2":
                            setting.Add(item, tiaraSettingsModel.LanSetting.LanDns2);
                            break;
                        case "LanSettingType":
                            setting.Add(item, ((int)tiaraSettingsModel.LanSetting.LanSettingType).ToString());
                            break;
                        // Unlike the masked log line above, this case copies the stored password
                        // text into the dictionary as it is.
                        case "ServerPassword":
                            setting.Add(item, tiaraSettingsModel.ServerSetting.ServerPassword);
                            break;
                        case "WiFiSubnetMask":
                            setting.Add(item, tiaraSettingsModel.WiFiSetting.WiFiSubnetMask);
                            break;
                        case "LanStaticIP":
                            setting.Add(item, tiaraSettingsModel.LanSetting.LanStaticIP);
                            break;
                        case "KeepSession":
                            setting.Add(item, tiaraSettingsModel.ServerSetting.KeepSession.ToString());
                            break;
                        case "GroupMessage":
                            setting.Add(item, tiaraSettingsModel.MessageSetting.GroupMessage);
                            break;
                        case "NtpServerUrl":
                            setting.Add(item, tiaraSettingsModel.NtpSetting.NtpServerUrl);
                            break;
                        case "TerminalName":
                            setting.Add(item, tiaraSettingsModel.ServerSetting.TerminalName);
                            break;
                        case "WiFiPassword":
                            setting.Add(item, tiaraSettingsModel.WiFiSetting.WiFiPassword);
                            break;
                        case "WiFiStaticIP":
                            setting.Add(item, tiaraSettingsModel.WiFiSetting.WiFiStaticIP);
                            break;
                        case "GroupMessageHiddenDuration":
                            setting.Add(item, tiaraSettingsModel.MessageSetting.GroupMessageHiddenDuration.ToString());
                            break;
                        case "BacklightPowerSavingStatus":
                            setting.Add(item, tiaraSettingsModel.PowerSavingSetting.BacklightPowerSavingStatus.ToString());
                            break;
                        case "DisableIdentificationVoice":
                            setting.Add(item, tiaraSettingsModel.VoiceSetting.DisableIdentificationVoice.ToString());
                            break;
                        case "NtpServerSync":
                            setting.Add(item, tiaraSettingsModel.NtpSetting.NtpServerSync.ToString());
                            break;
                        case "LcdBrightness":
                            setting.Add(item, tiaraSettingsModel.PowerSavingSetting.LcdBrightness.ToString());
                            break;
                        case "DisplayUserFingerImageOnApproval":
                            setting.Add(item, tiaraSettingsModel.ApprovalSetting.DisplayUserFingerImageOnApproval.ToString());
                            break;
                        case "TrafficCameraSaveNonAuthenticated":
                            setting.Add(item, tiaraSettingsModel.CameraSetting.TrafficCameraSaveNonAuthenticated.ToString());
                            break;
                        // LanMac is a string on LanSetting and is copied as stored, with no
                        // formatting applied.
                        case "LanMac":
                            setting.Add(item, tiaraSettingsModel.LanSetting.LanMac);
                            break;
                        case "GroupMessageVisibleDuration":
                            setting.Add(item, tiaraSettingsModel.MessageSetting.GroupMessageVisibleDuration.ToString());
                            break;
                        case "FingerprintPowerSavingStatus":
                            setting.Add(item, tiaraSettingsModel.PowerSavingSetting.FingerprintPowerSavingStatus.ToString());
                            break;
                        case "KeyboardBacklightPowerSavingStatus":
                            setting.Add(item, tiaraSettingsModel.PowerSavingSetting.KeyboardBacklightPowerSavingStatus.ToString());
                            break;
                        // TerminalId is a string property, so it is added without ToString. The
                        // logged line above prints the same value.
                        case "TerminalId":
                            setting.Add(item, tiaraSettingsModel.ServerSetting.TerminalId);
                            break;
                        // Unrecognised names are ignored without a message. The returned
                        // dictionary can therefore hold fewer entries than were requested, and
                        // callers must check for each key.
                        default:
                            break;
                    }
                }
            }
            // The result from DoWork is returned, so callers see the failure when the fetch
            // produced no model.
            return result;
        }

        /// <summary>
        /// Returns the description of the settings this plug-in exposes, parsed from the embedded
        /// Setting resource.
        /// </summary>
        public override Result GetSpecialSettingSchema(string culture, out SettingInfo settingSchema)
        {
            try
            {
                // SettingInfo.GetSettingInfo parses the resource content each time this method is
                // called.
                settingSchema = SettingInfo.GetSettingInfo(Properties.Resources.Setting);
            }
            catch (Exception ex)
            {
                // On a parse failure the out value is set to null, so callers must test
                // settingSchema rather than rely on the returned Result.
                settingSchema = null;
                // The text joins the exception message and, when present, the inner exception
                // message with a space. With no inner exception it ends in a trailing space, as in
                // "GetSpecialSettingSchema Exception : bad data ".
                SendMessage("GetSpecialSettingSchema Exception : " + ex.Message + " " + (ex.InnerException != null ? ex.InnerException.Message : ""), MessageType.Inform);
            }
            // Success is returned on both paths, including after an exception. The only sign of
            // failure to the caller is a null settingSchema together with the Inform message.
            return Result.Success;
        }
    }
}
