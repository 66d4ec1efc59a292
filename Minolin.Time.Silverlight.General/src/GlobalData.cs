/*
 * Holds session-wide state for the Silverlight client as static members: lookup lists, authorized
 * entities, the signed-in user, settings and the calendar choice. Most setters are internal, so
 * code in this assembly fills them and other code only reads them. The static constructor fills
 * the date, time and culture lists and creates XmlConverter, which the user-name properties use on
 * every read. Some setters have side effects: DefaultLaws rebuilds LawUtility, UserAccessProfile
 * is forwarded to AccessManager, and IsGregorian writes a cookie. Settings must be assigned before
 * HasControlPresencePanelVisibility is read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using Minolin.Time.Silverlight.General.GeneralServiceReference;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Minolin.Silverlight.Framework.Maurkup;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.General
{
    public static class GlobalData
    {
        private static ObservableCollection<Law> DefaultLawsPrivate;
        public static ObservableCollection<bool> ProductAblities { get; internal set; }
        public static Dictionary<string, uint > ProductLimitations { get; internal set; }
        public static CultureInfo EnCultrureInfo = new CultureInfo("en");
        private static bool PrivateIsGregorian;

        public static string CurrentSerial { get; internal set; }
        public static LawUtility LawUtility { get; internal set; }
        public static ObservableCollection<Access> AccessNames { get; internal set; }
        public static ObservableCollection<RequestType> RequestTypes { get; internal set; }
        public static ObservableCollection<Law> DefaultLaws
        {
            get
            {
                return DefaultLawsPrivate;
            }
            internal set
            {
                // The list is stored before LawUtility is built, so the new LawUtility is created
                // with the new list already in place; assigning null leaves the previous
                // LawUtility unchanged.
                DefaultLawsPrivate = value;
                if (value != null)
                    LawUtility = new LawUtility();
            }
        }

        public static bool ActiveDirectoryIntegrated { get; internal set; }
        public static byte AbilitiesLength { get; internal set; }
        public static ObservableCollection<WorkType> WorkTypes { get; internal set; }
        public static ObservableCollection<HolidayType> HolidayTypes { get; internal set; }
        public static ObservableCollection<LawUnitType> LawUnitTypes { get; internal set; }

        // Shift
        public static ObservableCollection<CalendarInfo> AuthorizedCalendars { get; internal set; }

        //Organization
        public static ObservableCollection<Organization> AuthorizedOrganizations { get; internal set; }
        public static ObservableCollection<Office> AuthorizedOffices { get; internal set; }
        public static ObservableCollection<WorkGroupInfo> AuthorizedWorkGroups { get; internal set; }
        public static ObservableCollection<TransportService> AuthorizedTransportServices { get; internal set; }
        public static ObservableCollection<Zone> AuthorizedZones { get; internal set; }
        
        private static ObservableCollection<UserAccessProfile > UserAccessProfilePrivate;
        public static ObservableCollection<UserAccessProfile> UserAccessProfile
        {
            get
            {
                return UserAccessProfilePrivate;
            }
            internal set
            {
                // Forwards the same collection, null included, to AccessManager.AccessSource so
                // that both stay in step; writing the private field directly would skip this.
                UserAccessProfilePrivate = value;
                AccessManager.AccessSource = value;
            }
        }

        public static ObservableCollection<AccessTemplateInfo> AuthorizedAccessTemplates { get; internal set; }
        public static ObservableCollection<Position> AuthorizedPositions { get; internal set; }

        public static ObservableCollection<Position> AuthorizedCulturePositions { get; set; }
        public static ObservableCollection<Title> AuthorizedTitles { get; internal set; }

        public static UserProfile CurrentUser { get; internal set; }
        public static string OrganizationName
        {
            get
            {
                // Returns an empty string when no user is set; otherwise the stored name goes
                // through XmlConverter, the same rule the office, work group and zone names below
                // follow.
                return CurrentUser != null ? XmlConverter.Convert(CurrentUser.OrganizationName) : "";
            }
        }
        public static string OfficeName
        {
            get
            {
                return CurrentUser != null ? XmlConverter.Convert(CurrentUser.OfficeName) : "";
            }
        }
        public static string WorkGroupName
        {
            get
            {
                return CurrentUser != null ? XmlConverter.Convert(CurrentUser.WorkGroupName) : "";
            }
        }
        public static string ZoneName
        {
            get
            {
                return CurrentUser != null ? XmlConverter.Convert(CurrentUser.ZoneName) : "";
            }
        }

        public static SettingConverter Settings { get; internal set; }
        public static ObservableCollection<EmploymentType> EmploymentTypes { get; internal set; }
        public static DateTime MinimumDate
        {
            get
            {
                // Parsed from text on every read, with the current culture's parsing rules.
                return DateTime.Parse("1921/03/20");
            }
        }

        /// <summary>
        /// Each character is one selectable separator: comma, semicolon, tab, asterisk, hyphen,
        /// underscore and the null character; RecordSeparatorTypes has the same set with newline in
        /// place of the null character.
        /// </summary>
        public static string FieldSeparatorTypes { get { return ",;\t*-_\0"; } }
        public static string RecordSeparatorTypes { get { return ",;\t*-_\n"; } }
        public static string PaddingCharTypes { get { return " #%*-_0"; } }
        public static List<string> DateFormats { get; internal set; }
        public static List<string> TimeFormats { get; internal set; }

        public static bool IsLoggingOff { get; set; }

        public static ObservableCollection<RequestCategory> DashboardRequestCategories { get; internal set; }


        public static Visibility HasControlPresencePanelVisibility
        {
            get
            {
                // Reads Settings with no null check, so Settings must be assigned before this is
                // bound or read, or a NullReferenceException is thrown.
                return Settings.HasControlPresencePanel ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Runs once before the first use of any static member, so the format lists, cultures and
        /// XmlConverter exist before any name property is read.
        /// </summary>
        static GlobalData()
        {
            DateFormats = new List<string>();
            // Each entry pairs a pattern with a sample in parentheses and a localized calendar
            // label; the first four are Shamsi and the last eight Gregorian, in year-month-day and
            // year-day-month order, e.g. 2014/21/03 is year 2014, day 21, month 03.
            DateFormats.Add(Resources.Shamsi + " yyyy/mm/dd (1393/01/01)");
            DateFormats.Add("yy/mm/dd (93/01/01) " + Resources.Shamsi);
            DateFormats.Add("yyyymmdd (13930101) " + Resources.Shamsi);
            DateFormats.Add("yymmdd (930101) " + Resources.Shamsi);
            DateFormats.Add("yyyy/mm/dd (2014/03/21) " + Resources.Gregorian);
            DateFormats.Add("yy/mm/dd (14/03/21) " + Resources.Gregorian);
            DateFormats.Add("yyyy/dd/mm (2014/21/03) " + Resources.Gregorian);
            DateFormats.Add("yy/dd/mm (14/21/03) " + Resources.Gregorian);
            DateFormats.Add("yyyymmdd (20140321) " + Resources.Gregorian);
            DateFormats.Add("yymmdd (140321) " + Resources.Gregorian);
            DateFormats.Add("yyyyddmm (20142103) " + Resources.Gregorian);
            DateFormats.Add("yyddmm (142103) " + Resources.Gregorian);
            TimeFormats = new List<string>();
            TimeFormats.Add("H:M (13:30)");
            TimeFormats.Add("HM (1330)");
            // A localized label, not a pattern with a sample like the first two entries.
            TimeFormats.Add(Resources.ByMinutes);

            AvailableCultures = new List<Tuple<string, string>>();
            // Each pair holds a culture code and the name shown for it.
            AvailableCultures.Add(new Tuple<string, string>("fa", "فارسی"));
            AvailableCultures.Add(new Tuple<string, string>("en", "English"));

            XmlConverter = new XmlToStringConverter();
        }

        #region UIData
        public static string UICulture { get; set; }

        public static List<Tuple<string, string>> AvailableCultures { get; set; }
        public static XmlToStringConverter XmlConverter { get; set; }

        #endregion UIData

        public static bool IsGregorian
        {
            get { return PrivateIsGregorian; }
            set 
            { 
                // The field is set first and then persisted with GlobalClass.SetCookie; the getter
                // reads only the field, so the value is false until something assigns it.
                PrivateIsGregorian = value;
                GlobalClass.SetCookie("IsGregorian", value);
            }
        }
    }
}
