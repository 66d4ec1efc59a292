/*
 * Typed, read-only access to this program's app.config settings: the table of device traffic
 * codes, two switches and the minimum scheduling interval. Each property reads its value by name
 * from the shared instance, and the default attribute supplies it when app.config has no entry.
 * ApplicationScopedSetting with a getter only means the program can read these values but cannot
 * change or save them.
 */
namespace Minolin.Talrilia.Fingerprint.Properties
{
    /// <summary>
    /// The program's settings (app.config): the device traffic codes and the scheduling minimum.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the one shared instance so that calls from several threads read it
        /// under a lock.
        /// </summary>
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// "code,TrafficType" pairs: the code the program derives from the device's in/out mode.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>1,Enter</string>\r\n  <string>2,Exit</string>\r\n  <string>3,Mission</string>\r\n  <string>4,Vacation</string>\r\n  <string>5,ServiceDelay</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection TrafficTypeLookup
        {
            // Each entry holds a code, a comma, then the traffic type name; the default holds five
            // such pairs, from "1,Enter" to "5,ServiceDelay".
            get { return (global::System.Collections.Specialized.StringCollection)this["TrafficTypeLookup"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool JustNormalTraffic
        {
            get { return (bool)this["JustNormalTraffic"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FromFileEnabled
        {
            get { return (bool)this["FromFileEnabled"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:10:00")]
        public global::System.TimeSpan MinSchedulingDifference
        {
            // The default of "00:10:00" parses to ten minutes.
            get { return (global::System.TimeSpan)this["MinSchedulingDifference"]; }
        }
    }
}
