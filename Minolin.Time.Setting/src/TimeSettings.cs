/*
 * Maps each named row of the Setting table to a typed property on one shared instance, built on
 * SqlOptionsManager. That base class is given the table name, the name and value parameter names
 * and the connection string. Each getter calls GetOption<T> and each setter calls SetOption with a
 * string key equal to the property's name, so the string, not the property name, decides which row
 * is used. Byte arrays are stored as Base64 text and ApplicationStartDate as invariant-formatted
 * text, while other values go to SetOption unchanged. SettingClass works with the same keys, such
 * as MaxPersonelCodeLength and ApplicationStartDate.
 */
using Solmevel.OptionsManagement;
using Minolin.Time.Setting.Properties;
using System;

namespace Minolin.Time.Setting
{
    public class TimeSettings : SqlOptionsManager
    {
        /// <summary>
        /// The single shared instance that SettingClass uses to read and set ApplicationStartDate.
        /// </summary>
        public static readonly TimeSettings Instance = new TimeSettings();

        /// <summary>
        /// Taken from the MinolinTimeConnectionString entry of the application's generated
        /// Settings.
        /// </summary>
        protected override string GetConnectionString()
        {
            return Settings.Default.MinolinTimeConnectionString;
        }

        /// <summary>
        /// Names the table and the SettingName and SettingValue fields that SettingClass also reads
        /// through SettingTableAdapter, so both see the same rows.
        /// </summary>
        protected override string TableName => "Setting";
        protected override string NameParameterName => "SettingName";
        protected override string ValueParameterName => "SettingValue";

        public string CustomerName
        {
            get
            {
                return GetOption<string>("CustomerName");
            }
            set
            {
                SetOption("CustomerName", value);
            }
        }
        /// <summary>
        /// The logo is kept as Base64 text. Convert.FromBase64String throws on a null or malformed
        /// stored string, and Convert.ToBase64String throws on a null array, so the option must
        /// hold valid Base64 and the value set must not be null.
        /// </summary>
        public byte[] CustomerLogo
        {
            get
            {
                return Convert.FromBase64String(GetOption<string>("CustomerLogo"));
            }
            set {
                SetOption("CustomerLogo", Convert.ToBase64String(value));
            }
        }
        public bool IsGregorian
        {
            get
            {
                return GetOption<bool>("IsGregorian");
            }
            set {
                SetOption("IsGregorian", value);
            }
        }
        /// <summary>
        /// WrongPassResetTime, LockoutTime and WrongPassValidCount are plain integers stored under
        /// their own keys, and this class enforces no range on them.
        /// </summary>
        public int WrongPassResetTime
        {
            get
            {
                return GetOption<int>("WrongPassResetTime");
            }
            set
            {
                SetOption("WrongPassResetTime", value);
            }
        }
        public int LockoutTime
        {
            get
            {
                return GetOption<int>("LockoutTime");
            }
            set
            {
                SetOption("LockoutTime", value);
            }
        }

        public int WrongPassValidCount
        {
            get
            {
                return GetOption<int>("WrongPassValidCount");
            }
            set {
                SetOption("WrongPassValidCount", value);
            }
        }
        /// <summary>
        /// The three AllowUsed…Modification flags are separate options, read and written
        /// independently.
        /// </summary>
        public bool AllowUsedCalendarModification
        {
            get
            {
                return GetOption<bool>("AllowUsedCalendarModification");
            }
            set
            {
                SetOption("AllowUsedCalendarModification", value);
            }
        }
        public bool AllowUsedShiftModification
        {
            get
            {
                return GetOption<bool>("AllowUsedShiftModification");
            }
            set
            {
                SetOption("AllowUsedShiftModification", value);
            }
        }
        public bool AllowUsedWorkGroupModification
        {
            get
            {
                return GetOption<bool>("AllowUsedWorkGroupModification");
            }
            set
            {
                SetOption("AllowUsedWorkGroupModification", value);
            }
        }
        /// <summary>
        /// The byte type limits these IDs to 0–255 on the way in.
        /// </summary>
        public byte DefaultAccessTemplateID
        {
            get
            {
                return GetOption<byte>("DefaultAccessTemplateID");
            }
            set {
                SetOption("DefaultAccessTemplateID", value);
            }
        }
        public byte DefaultAuthenticationTypeID
        {
            get
            {
                return GetOption<byte>("DefaultAuthenticationTypeID");
            }
            set
            {
                SetOption("DefaultAuthenticationTypeID", value);
            }
        }
        /// <summary>
        /// CheckInPeriod and MaxCheckInTimeoutCount are integers with no range check here.
        /// </summary>
        public int CheckInPeriod
        {
            get
            {
                return GetOption<int>("CheckInPeriod");
            }
            set
            {
                SetOption("CheckInPeriod", value);
            }
        }
        public int MaxCheckInTimeoutCount
        {
            get
            {
                return GetOption<int>("MaxCheckInTimeoutCount");
            }
            set
            {
                SetOption("MaxCheckInTimeoutCount", value);
            }
        }
        public string AdminPassword
        {
            get
            {
                return GetOption<string>("AdminPassword");
            }
            set
            {
                SetOption("AdminPassword", value);
            }
        }
        public string AdminIPEntrance
        {
            get
            {
                return GetOption<string>("AdminIPEntrance");
            }
            set
            {
                SetOption("AdminIPEntrance", value);
            }
        }
        public string AdminEntranceTime
        {
            get
            {
                return GetOption<string>("AdminEntranceTime");
            }
            set
            {
                SetOption("AdminEntranceTime", value);
            }
        }
        /// <summary>
        /// Passed to SetOption as a DateTime? without formatting, unlike ApplicationStartDate, so
        /// how its text is stored is left to SetOption.
        /// </summary>
        public DateTime? AdminLastCheckIn
        {
            get
            {
                return GetOption<DateTime?>("AdminLastCheckIn");
            }
            set
            {
                SetOption("AdminLastCheckIn", value);
            }
        }
        /// <summary>
        /// Setting this property only stores the number and does not resize existing personnel
        /// codes. SettingClass.UpdateSetting does that through ValidatePersonelCodeLength before it
        /// writes the same key.
        /// </summary>
        public byte MaxPersonelCodeLength
        {
            get
            {
                return GetOption<byte>("MaxPersonelCodeLength");
            }
            set
            {
                SetOption("MaxPersonelCodeLength", value);
            }
        }

        public int MaxLogCount
        {
            get
            {
                // The stored value is read as an int, matching the type the setter writes.
                return GetOption<int>("MaxLogCount");
            }
            set
            {
                SetOption("MaxLogCount", value);
            }
        }

        public int InProcess
        {
            get
            {
                return GetOption<int>("InProcess");
            }
            set
            {
                SetOption("InProcess", value);
            }
        }

        /// <summary>
        /// The fixed form ApplicationStartDate is stored in, which the client's SettingConverter parses.
        /// </summary>
        public const string ApplicationStartDateFormat = "yyyy/MM/dd HH:mm:ss.ffffff";

        /// <summary>
        /// A null value is passed through as null. Any other value is formatted with the invariant
        /// culture, which keeps the '/' and ':' separators and the Gregorian calendar fixed,
        /// whereas a thread culture such as a Persian one would change them. The six f digits keep
        /// microseconds.
        /// </summary>
        public DateTime? ApplicationStartDate
        {
            get
            {
                return GetOption<DateTime?>("ApplicationStartDate");
            }
            set
            {
                SetOption("ApplicationStartDate", value?.ToString(ApplicationStartDateFormat, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Has no setter, so this option changes only through other writers of its row, such as
        /// SettingClass.UpdateSetting.
        /// </summary>
        public bool ClearDeviceLogs
        {
            get
            {
                return GetOption<bool>("ClearDeviceLogs");
            }
        }

        public byte ReportSetting
        {
            get
            {
                return GetOption<byte>("ReportSetting");
            }
            set
            {
                SetOption("ReportSetting", value);
            }
        }

        /// <summary>
        /// ReportSetting and ReportSettingTime are separate options; the nullable time is passed to
        /// SetOption unchanged.
        /// </summary>
        public TimeSpan? ReportSettingTime
        {
            get
            {
                return GetOption<TimeSpan?>("ReportSettingTime");
            }
            set
            {
                SetOption("ReportSettingTime", value);
            }
        }

        public byte MappingType
        {
            get
            {
                return GetOption<byte>("MappingType");
            }
            set
            {
                SetOption("MappingType", value);
            }
        }
        /// <summary>
        /// آیا در روند مپینگ نمایانگر انتخاب متد تایید هویت باشد یا خیر
        /// </summary>
        public bool IsChoiceVerifierMode
        {
            get
            {
                return GetOption<bool>("IsChoiceVerifierMode");
            }
            set
            {
                SetOption("IsChoiceVerifierMode", value);
            }
        }
        /// <summary>
        /// Uses the same Base64 handling as CustomerLogo, through a local variable, with the same
        /// exceptions for null or malformed text.
        /// </summary>
        public byte[] LastWizardData
        {
            get
            {
                string base64 = GetOption<string>("LastWizardData");
                return Convert.FromBase64String(base64);
            }
            set{
                string base64 = Convert.ToBase64String(value);
                SetOption("LastWizardData", base64);
            }
        }

        public bool HasControlPresencePanel
        {
            get
            {
                return GetOption<bool>("HasControlPresencePanel");
            }
            set
            {
                SetOption("HasControlPresencePanel", value);
            }
        }
        /// <summary>
        /// Stored as Base64 text in the same way as CustomerLogo.
        /// </summary>
        public byte[] BackgroundImage
        {
            get
            {
                return Convert.FromBase64String(GetOption<string>("BackgroundImage"));
            }
            set
            {
                SetOption("BackgroundImage", Convert.ToBase64String(value));
            }
        }

        /// <summary>
        /// آدرس صفحه ورود کاربران
        /// </summary>
        public string PageFile
        {
            get
            {
                return GetOption<string>("PageFile");
            }
            set
            {
                SetOption("PageFile", value);
            }
        }
        /// <summary>
        /// زبان اصلی سیستم Surepresence برای زبان های نام گذاری شده
        /// ar-SA
        /// en-US
        /// fa-IR
        /// غیره
        /// </summary>
        public string DefaultUICulture
        {
            get
            {
                return GetOption<string>("DefaultUICulture");
            }

            set
            {
                SetOption("DefaultUICulture", value);
            }
        }

        public bool JustOneLevel
        {
            get
            {
                return GetOption<bool>("JustOneLevel");
            }
            set
            {
                SetOption("JustOneLevel", value);
            }
        }
        /// <summary>
        /// زمان منقضی شدن توکن کاربران جهت برقراری ارتباط با Surepresence-Server
        /// به صورت 
        /// [D].HH:MM:SS
        /// به عنوان مثال 
        /// 10.07:00:30
        /// به معنی 10 روز 7 ساعت و 30 ثانیه
        /// </summary>
        public TimeSpan TokenExpiration
        {
            // Unlike ReportSettingTime, this is a non-nullable TimeSpan and is passed to SetOption
            // unchanged.
            get
            {
                return GetOption<TimeSpan>("TokenExpiration");
            }
            set
            {
                SetOption("TokenExpiration", value);
            }
        }
        /// <summary>
        /// فعال یا غیر فعال بودن کپچا
        /// </summary>
        public bool IsCaptchaEnabled
        {
            get
            {
                return GetOption<bool>("IsCaptchaEnabled");
            }
            set
            {
                SetOption("IsCaptchaEnabled", value);
            }
        }


        /// <summary>
        /// An integer option stored under its own key with no range check here.
        /// </summary>
        public int ApplicationHistoryLock
        {
            get
            {
                return GetOption<int>("ApplicationHistoryLock");
            }
            set
            {
                SetOption("ApplicationHistoryLock", value);
            }
        }
    }
}
