/*
 * Presents a string-keyed settings dictionary as typed, bindable properties, and sends it to or
 * reads it from the general service. Every getter parses the stored string and every setter
 * formats the value back into the same dictionary, so the dictionary is the only settings state
 * and is exactly what UpdateSettings sends. Each service call passes its caller's callback as the
 * async user state. The completion handlers wired in the constructor cast that state back and
 * invoke it, so one shared client can serve many independent calls. Three boolean flags mirror the
 * ReportSetting value for radio-button binding.
 */
using Solmevel.Silverlight.Localization;
using Solmevel.Silverlight;
using Minolin.Time.Silverlight.General.GeneralServiceReference;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Minolin.Time.Silverlight.General
{

    public class SettingConverter : NotifyChangedBase
    {
        /// <summary>
        /// The single backing store. It is the caller's dictionary object, not a copy, so edits
        /// made here are visible to whoever passed it in. Getters use the indexer, so a missing key
        /// throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, string> prvDictionary;
        /// <summary>
        /// One client per instance; its completion events are subscribed once, in the constructor.
        /// </summary>
        private GeneralServiceClient prvGeneralClient = new GeneralServiceClient();

        /// <summary>
        /// Synchronized with ReportSetting when the instance is built or imports another instance,
        /// and written back to ReportSetting by the RadioButton setters.
        /// </summary>
        private bool prvRadioButton1;
        private bool prvRadioButton2;
        private bool prvRadioButton3;

        public SettingConverter(Dictionary<string, string> dictionary)
        {
            // These keys are removed from the caller's dictionary before it is stored, so they are
            // never part of what UpdateSettings sends.
            if (dictionary.ContainsKey("ActiveDirectoryIntegrated"))
            {
                dictionary.Remove("ActiveDirectoryIntegrated");
            }
            if (dictionary.ContainsKey("Cultures"))
            {
                dictionary.Remove("Cultures");
            }
            if (dictionary.ContainsKey("AbilitiesLength"))
            {
                dictionary.Remove("AbilitiesLength");
            }
            prvDictionary = dictionary;
            // Requires an EncryptionType key. A null, empty or whitespace value is rewritten as an
            // empty string through the property setter, and any other value must parse as an
            // integer. For example, "  " becomes "" and later reads back as null, while " 2 " is
            // parsed and stored again as "2".
            if (dictionary["EncryptionType"] == null || string.IsNullOrEmpty(dictionary["EncryptionType"].Trim()))
            {
                EncryptionType = null;
            }
            else
            {
                EncryptionType = int.Parse(dictionary["EncryptionType"]);
            }
            // A ReportSetting of 1 or 2 selects the matching flag, and any other value, such as 0
            // or 3, selects RadioButton3. The fields are set directly, so no change notification
            // is raised during construction.
            if (ReportSetting == 1)
            {
                prvRadioButton1 = true;
            }
            else if (ReportSetting == 2)
            {
                prvRadioButton2 = true;
            }
            else
            {
                prvRadioButton3 = true;
            }


            // Each operation's completion event is routed to a handler that forwards it to the
            // callback supplied with that particular call.
            prvGeneralClient.UpdateSettingsCompleted += new EventHandler<UpdateSettingsCompletedEventArgs>(prvGeneralClient_UpdateSettingsCompleted);
            prvGeneralClient.ResetSettingsCompleted += new EventHandler<ResetSettingsCompletedEventArgs>(prvGeneralClient_ResetSettingsCompleted);
            prvGeneralClient.GetSettingsCompleted += new EventHandler<GetSettingsCompletedEventArgs>(prvGeneralClient_GetSettingsCompleted);
            prvGeneralClient.IsPersonelCodeLengthGreaterThanParamCompleted += new EventHandler<IsPersonelCodeLengthGreaterThanParamCompletedEventArgs>(prvGeneralClient_IsPersonelCodeLengthGreaterThanParamCompleted);
        }

        /// <summary>
        /// The callback arrives as the UserState object; if the call was made with a null callback,
        /// nothing is invoked.
        /// </summary>
        void prvGeneralClient_IsPersonelCodeLengthGreaterThanParamCompleted(object sender, IsPersonelCodeLengthGreaterThanParamCompletedEventArgs e)
        {
            ((EventHandler<IsPersonelCodeLengthGreaterThanParamCompletedEventArgs>)e.UserState)?.Invoke(sender, e);
        }

        void prvGeneralClient_GetSettingsCompleted(object sender, GetSettingsCompletedEventArgs e)
        {
            ((EventHandler<GetSettingsCompletedEventArgs>)e.UserState)?.Invoke(sender, e);
        }

        void prvGeneralClient_ResetSettingsCompleted(object sender, ResetSettingsCompletedEventArgs e)
        {
            ((EventHandler<ResetSettingsCompletedEventArgs>)e.UserState)?.Invoke(sender, e);
        }

        void prvGeneralClient_UpdateSettingsCompleted(object sender, UpdateSettingsCompletedEventArgs e)
        {
            ((EventHandler<UpdateSettingsCompletedEventArgs>)e.UserState)?.Invoke(sender, e);
        }

        /// <summary>
        /// Sends the whole dictionary, including any keys that have no property here, authenticated
        /// with the current user's token; the callback receives the service's completion arguments.
        /// </summary>
        public void UpdateSettings(EventHandler<UpdateSettingsCompletedEventArgs> callback)
        {
            prvGeneralClient.UpdateSettingsAsync(GlobalData.CurrentUser.Token, prvDictionary, callback);
        }

        /// <summary>
        /// Sends only the current user's token; the call does not change this instance's
        /// dictionary.
        /// </summary>
        public void ResetSettings(EventHandler<ResetSettingsCompletedEventArgs> callback)
        {
            prvGeneralClient.ResetSettingsAsync(GlobalData.CurrentUser.Token, callback);
        }

        /// <summary>
        /// Unlike the other calls, this request carries no user token.
        /// </summary>
        public void GetSettings(EventHandler<GetSettingsCompletedEventArgs> callback)
        {
            prvGeneralClient.GetSettingsAsync(callback);
        }

        /// <summary>
        /// Asks the service about the given length using the current user's token; the answer
        /// arrives in the callback's event arguments.
        /// </summary>
        public void ValidatePersonelCodeLength(int length, EventHandler<IsPersonelCodeLengthGreaterThanParamCompletedEventArgs> callback)
        {
            prvGeneralClient.IsPersonelCodeLengthGreaterThanParamAsync(GlobalData.CurrentUser.Token, length, callback);
        }
        /// <summary>
        /// Overwrites existing keys and adds new ones, without any parsing, notifications or update
        /// of the radio-button flags.
        /// </summary>
        public void Import(Dictionary<string, string> values)
        {
            foreach (var kv in values)
            {
                prvDictionary[kv.Key] = kv.Value;
            }
        }
        /// <summary>
        /// Copies through the typed properties, so each value is parsed from the source and
        /// reformatted here, and setters that notify will raise their events. A source value that
        /// fails to parse throws partway through, leaving the properties copied before it already
        /// changed.
        /// </summary>
        public void Import(SettingConverter settingConverter)
        {
            CustomerName = settingConverter.CustomerName;
            CustomerLogo = settingConverter.CustomerLogo;
            IsGregorian = settingConverter.IsGregorian;
            WrongPassResetTime = settingConverter.WrongPassResetTime;
            WrongPassValidCount = settingConverter.WrongPassValidCount;
            CheckInPeriod = settingConverter.CheckInPeriod;
            MaxCheckInTimeoutCount = settingConverter.MaxCheckInTimeoutCount;
            DefaultPassword = settingConverter.DefaultPassword;
            MaxPersonelCodeLength = settingConverter.MaxPersonelCodeLength;
            MaxLogCount = settingConverter.MaxLogCount;
            SuccessiveTraffic = settingConverter.SuccessiveTraffic;
            ApplicationStartDate = settingConverter.ApplicationStartDate;
            MappingType = settingConverter.MappingType;
            IsChoiceVerifierMode = settingConverter.IsChoiceVerifierMode;
            ReportSetting = settingConverter.ReportSetting;
            BackgroundImage = settingConverter.BackgroundImage;
            DefaultUICulture = settingConverter.DefaultUICulture;
            JustOneLevel = settingConverter.JustOneLevel;
            EncryptionKey = settingConverter.EncryptionKey;
            AccessTrafficTypeID = settingConverter.AccessTrafficTypeID;
            TokenExpiration = settingConverter.TokenExpiration;
            IsCaptchaEnabled = settingConverter.IsCaptchaEnabled;
            if (settingConverter.EncryptionType == null)
            {
                EncryptionType = null;
            }
            else
            {
                EncryptionType = settingConverter.EncryptionType;
            }

            // Runs after ReportSetting has been copied, so it sets and announces the flag that
            // matches the imported value.
            if (ReportSetting == 1)
            {
                prvRadioButton1 = true;
                OnNotifyPropertyChanged("RadioButton1");
            }
            else if (ReportSetting == 2)
            {
                prvRadioButton2 = true;
                OnNotifyPropertyChanged("RadioButton2");
            }
            else
            {
                prvRadioButton3 = true;
                OnNotifyPropertyChanged("RadioButton3");
            }
            ReportSettingTime = settingConverter.ReportSettingTime;
            HasControlPresencePanel = settingConverter.HasControlPresencePanel;
            ApplicationHistoryLock = settingConverter.ApplicationHistoryLock;
        }
        /// <summary>
        /// Copies the key-value pairs into a new dictionary so the clone and the original no longer
        /// share storage. The clone goes through the constructor, so it also gets its own service
        /// client.
        /// </summary>
        public SettingConverter Clone()
        {
            return new SettingConverter(prvDictionary.ToDictionary(n => n.Key, m => m.Value));
        }
        public string CustomerName
        {
            get
            {
                return prvDictionary["CustomerName"];
            }
            set
            {
                prvDictionary["CustomerName"] = value;
            }
        }
        /// <summary>
        /// Stored as a Base64 string; a null or empty entry reads as null, and assigning null
        /// stores an empty string. For example, the bytes 1, 2, 3 are stored as "AQID".
        /// </summary>
        public byte[] CustomerLogo
        {
            get
            {
                string sprt = prvDictionary["CustomerLogo"];
                if (sprt == null || sprt == string.Empty)
                {
                    return null;
                }
                else
                {
                    return Convert.FromBase64String(sprt);
                }
            }
            set
            {
                if (value != null)
                {
                    prvDictionary["CustomerLogo"] = Convert.ToBase64String(value);
                }
                else
                {
                    prvDictionary["CustomerLogo"] = string.Empty;
                }
                NotifyPropertyChanged();
            }
        }
        public bool IsGregorian
        {
            get
            {
                // Convert.ToBoolean returns false for a null entry, whereas bool.Parse, used by
                // the other boolean settings, throws on null; both accept "True" and "False" in
                // any letter case.
                return Convert.ToBoolean(prvDictionary["IsGregorian"]);
            }
            set
            {
                prvDictionary["IsGregorian"] = value.ToString();
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// Numeric settings are stored as decimal text, so an empty or non-numeric entry makes the
        /// getter throw FormatException. This setter raises no change notification.
        /// </summary>
        public int WrongPassResetTime
        {
            get
            {
                return int.Parse(prvDictionary["WrongPassResetTime"]);
            }
            set
            {
                prvDictionary["WrongPassResetTime"] = value.ToString();
            }
        }
        public int LockoutTime
        {
            get
            {
                return int.Parse(prvDictionary["LockoutTime"]);
            }
            set
            {
                prvDictionary["LockoutTime"] = value.ToString();
            }
        }
        public int WrongPassValidCount
        {
            get
            {
                return int.Parse(prvDictionary["WrongPassValidCount"]);
            }
            set
            {
                prvDictionary["WrongPassValidCount"] = value.ToString();
                NotifyPropertyChanged();
            }
        }
        public int CheckInPeriod
        {
            get
            {
                return int.Parse(prvDictionary["CheckInPeriod"]);
            }
            set
            {
                prvDictionary["CheckInPeriod"] = value.ToString();
            }
        }
        public int MaxCheckInTimeoutCount
        {
            get
            {
                return int.Parse(prvDictionary["MaxCheckInTimeoutCount"]);
            }
            set
            {
                prvDictionary["MaxCheckInTimeoutCount"] = value.ToString();
            }
        }
        public string DefaultPassword
        {
            get
            {
                return prvDictionary["DefaultPassword"];
            }
            set
            {
                prvDictionary["DefaultPassword"] = value;
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// Parsed as a byte, so the stored text must be a number from 0 to 255; for example, "300"
        /// throws OverflowException.
        /// </summary>
        public byte MaxPersonelCodeLength
        {
            get
            {
                return byte.Parse(prvDictionary["MaxPersonelCodeLength"]);
            }
            set
            {
                prvDictionary["MaxPersonelCodeLength"] = value.ToString();
                NotifyPropertyChanged();
            }
        }
        public int MaxLogCount
        {
            get
            {
                return int.Parse(prvDictionary["MaxLogCount"]);
            }
            set
            {
                prvDictionary["MaxLogCount"] = value.ToString();
                NotifyPropertyChanged();
            }
        }
        public byte SuccessiveTraffic
        {
            get
            {
                return byte.Parse(prvDictionary["SuccessiveTraffic"]);
            }
            set
            {
                prvDictionary["SuccessiveTraffic"] = value.ToString();
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// Stored with the custom format yyyy/MM/dd HH:mm:ss.ffffff under the current culture,
        /// whose date and time separators replace "/" and ":". Text written and read under the same
        /// culture therefore round-trips. An empty entry reads as null, and assigning null stores
        /// an empty string.
        /// </summary>
        public DateTime? ApplicationStartDate
        {
            get
            {
                string date = prvDictionary["ApplicationStartDate"];
                if (date == string.Empty)
                {
                    return null;
                }
                return DateTime.ParseExact(prvDictionary["ApplicationStartDate"], "yyyy/MM/dd HH:mm:ss.ffffff", null);
            }
            set
            {
                if (value.HasValue)
                {
                    prvDictionary["ApplicationStartDate"] = value.Value.ToString("yyyy/MM/dd HH:mm:ss.ffffff");
                }
                else
                {
                    prvDictionary["ApplicationStartDate"] = string.Empty;
                }
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// True only when the current user's ID is int.MinValue or int.MaxValue; this property has
        /// no setter and raises no notification of its own.
        /// </summary>
        public bool ApplicationStartDateEnabled
        {
            get
            {
                if (GlobalData.CurrentUser.UserID == int.MinValue ||
                    GlobalData.CurrentUser.UserID == int.MaxValue)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public byte MappingType
        {
            get
            {
                return byte.Parse(prvDictionary["MappingType"]);
            }
            set
            {
                prvDictionary["MappingType"] = value.ToString();
                NotifyPropertyChanged();
            }
        }
        public bool IsChoiceVerifierMode
        {
            get
            {
                return bool.Parse(prvDictionary["IsChoiceVerifierMode"]);
            }
            set
            {
                prvDictionary["IsChoiceVerifierMode"] = value.ToString();
                NotifyPropertyChanged();
            }
        }
        public bool JustOneLevel
        {
            get
            {
                return bool.Parse(prvDictionary["JustOneLevel"]);
            }
            set
            {
                prvDictionary["JustOneLevel"] = value.ToString();
                NotifyPropertyChanged();
            }
        }
        public bool HasControlPresencePanel
        {
            get
            {
                return bool.Parse(prvDictionary["HasControlPresencePanel"]);
            }
            set
            {
                prvDictionary["HasControlPresencePanel"] = value.ToString();
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// Setting this directly neither notifies nor updates the RadioButton flags; those flags
        /// are resynchronized only by the constructor and by Import(SettingConverter).
        /// </summary>
        public byte ReportSetting
        {
            get
            {
                return byte.Parse(prvDictionary["ReportSetting"]);
            }
            set
            {
                prvDictionary["ReportSetting"] = value.ToString();
            }
        }
        /// <summary>
        /// Only the time of day is stored, and the getter attaches it to today's date. A value set
        /// for any day at 14:30 is stored as "14:30:00" and reads back as today at 14:30.
        /// </summary>
        public DateTime? ReportSettingTime
        {
            get
            {
                string s = prvDictionary["ReportSettingTime"];
                if (s == string.Empty)
                {
                    return null;
                }
                else
                {
                    return DateTime.Today + TimeSpan.Parse(s);
                }
            }
            set
            {
                if (value.HasValue)
                {
                    prvDictionary["ReportSettingTime"] = value.Value.TimeOfDay.ToString();
                }
                else
                {
                    prvDictionary["ReportSettingTime"] = string.Empty;
                }
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// Setting a flag to true writes its number, "1", "2" or "3", into ReportSetting; setting
        /// it to false leaves ReportSetting unchanged.
        /// </summary>
        public bool RadioButton1
        {
            get
            {
                return prvRadioButton1;
            }
            set
            {
                prvRadioButton1 = value;
                if (value)
                {
                    prvDictionary["ReportSetting"] = "1";
                }
                NotifyPropertyChanged();
            }
        }
        public bool RadioButton2
        {
            get
            {
                return prvRadioButton2;
            }
            set
            {
                prvRadioButton2 = value;
                if (value)
                {
                    prvDictionary["ReportSetting"] = "2";
                }
                NotifyPropertyChanged();
            }
        }
        public bool RadioButton3
        {
            get
            {
                return prvRadioButton3;
            }
            set
            {
                prvRadioButton3 = value;
                if (value)
                {
                    prvDictionary["ReportSetting"] = "3";
                }
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// Uses the same Base64 storage as CustomerLogo, but this setter raises no change
        /// notification.
        /// </summary>
        public byte[] BackgroundImage
        {
            get
            {
                string sprt = prvDictionary["BackgroundImage"];
                if (sprt == null || sprt == string.Empty)
                {
                    return null;
                }
                else
                {
                    return Convert.FromBase64String(sprt);
                }
            }
            set
            {
                if (value != null)
                {
                    prvDictionary["BackgroundImage"] = Convert.ToBase64String(value);
                }
                else
                {
                    prvDictionary["BackgroundImage"] = string.Empty;
                }
            }
        }
        /// <summary>
        /// Looks up the stored culture name among GlobalData.AvailableCultures by Item1 and returns
        /// null when no entry matches; the setter stores only Item1.
        /// </summary>
        public Tuple<string, string> DefaultUICulture
        {
            get
            {
                return GlobalData.AvailableCultures.FirstOrDefault(n => n.Item1 == prvDictionary["DefaultUICulture"]);
            }
            set
            {
                prvDictionary["DefaultUICulture"] = value.Item1;
            }
        }
        /// <summary>
        /// An empty entry reads as null. The setter stores an empty string for null and announces
        /// EncryptionKeyEnabled, which depends on this value, rather than EncryptionType itself.
        /// </summary>
        public int? EncryptionType
        {
            get
            {
                if (string.IsNullOrEmpty(prvDictionary["EncryptionType"]))
                {
                    return null;
                }
                else
                {
                    return int.Parse(prvDictionary["EncryptionType"]);
                }
            }
            set
            {
                prvDictionary["EncryptionType"] = value.HasValue ? value.ToString() : string.Empty;
                OnNotifyPropertyChanged("EncryptionKeyEnabled");
            }
        }
        public string EncryptionKey
        {
            get
            {
                return prvDictionary["EncryptionKey"];
            }
            set
            {
                prvDictionary["EncryptionKey"] = value;
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// Derived from EncryptionType; its change notification is raised by the EncryptionType
        /// setter.
        /// </summary>
        public bool EncryptionKeyEnabled
        {
            get
            {
                return this.EncryptionType != null;
            }
        }
        public int AccessTrafficTypeID
        {
            get
            {
                return int.Parse(prvDictionary["AccessTrafficTypeID"]);
            }
            set
            {
                prvDictionary["AccessTrafficTypeID"] = value.ToString();
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Stored the same way as ReportSettingTime: only the time of day is kept, and reading
        /// attaches it to today's date.
        /// </summary>
        public DateTime? TokenExpiration
        {
            get
            {
                string time = prvDictionary["TokenExpiration"];
                if (time == string.Empty)
                {
                    return null;
                }
                else
                {
                    return DateTime.Today + TimeSpan.Parse(time);
                }
            }
            set
            {
                if (value.HasValue)
                {
                    prvDictionary["TokenExpiration"] = value.Value.TimeOfDay.ToString();
                }
                else
                {
                    prvDictionary["TokenExpiration"] = string.Empty;
                }
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// bool.Parse throws FormatException on an empty or unrecognised entry, unlike the
        /// Convert.ToBoolean call used by IsGregorian.
        /// </summary>
        public bool IsCaptchaEnabled
        {
            get
            {
                return bool.Parse(prvDictionary["IsCaptchaEnabled"]);
            }
            set
            {
                prvDictionary["IsCaptchaEnabled"] = value.ToString();
                NotifyPropertyChanged();
            }
        }
        public int ApplicationHistoryLock
        {
            get
            {
                return int.Parse(prvDictionary["ApplicationHistoryLock"]);
            }
            set
            {
                prvDictionary["ApplicationHistoryLock"] = value.ToString();
                NotifyPropertyChanged();
            }
        }
    }
}
