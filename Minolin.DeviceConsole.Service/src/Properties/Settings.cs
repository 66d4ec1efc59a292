/*
 * Exposes the service's app.config settings as typed, read-only properties on one shared instance.
 * Each getter reads the entry by name from the base class and casts it to the property type. When
 * app.config has no entry, the text in DefaultSettingValueAttribute is parsed into that type
 * instead. Every property is application-scoped and has only a getter, so values can't be changed
 * through this class while the process runs.
 */
namespace Minolin.DeviceConsole.Service.Properties
{
    /// <summary>
    /// The service's settings (app.config): client endpoint, database, plug-in filter, callbacks and the traffic queue.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// ApplicationSettingsBase.Synchronized wraps the single instance so that reads from
        /// several threads go through one lock; Default always returns this same wrapped instance.
        /// </summary>
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Application-scoped settings are read from the application's config file and have no
        /// setter, so a changed value needs a config edit and a fresh load of the settings.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8889")]
        public string BindingAddress
        {
            get { return (string)this["BindingAddress"]; }
        }

        /// <summary>
        /// The default is an XML-serialized empty string array, so with no config entry the
        /// collection is empty rather than null and callers can enumerate it directly.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection HiddenPlugIns
        {
            get { return (global::System.Collections.Specialized.StringCollection)this["HiddenPlugIns"]; }
        }

        /// <summary>
        /// An empty default means the value is an empty string, not null, when the config omits
        /// this entry.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string EmployeePermissionServerAddress
        {
            get { return (string)this["EmployeePermissionServerAddress"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EmployeePermissionSendCustiomID
        {
            get { return (bool)this["EmployeePermissionSendCustiomID"]; }
        }

        /// <summary>
        /// TimeSpan defaults use the hh:mm:ss form: "00:01:00" parses to one minute here and
        /// "00:00:05" to five seconds for TrafficQueueCheckPeriod below.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:01:00")]
        public global::System.TimeSpan CallBackFailWait
        {
            get { return (global::System.TimeSpan)this["CallBackFailWait"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:00:05")]
        public global::System.TimeSpan TrafficQueueCheckPeriod
        {
            get { return (global::System.TimeSpan)this["TrafficQueueCheckPeriod"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int QueueCountThreshold
        {
            get { return (int)this["QueueCountThreshold"]; }
        }

        /// <summary>
        /// The SpecialSetting.ConnectionString attribute marks this as a connection string.
        /// ConnectionString below has the same default text but is a separate entry, so editing one
        /// in the config leaves the other unchanged. Connect Timeout=5 makes SqlClient give up
        /// opening a connection after five seconds, and Integrated Security=True logs in with the
        /// Windows account the process runs under.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=127.0.0.1;Initial Catalog=DeviceConsole;Integrated Security=True;Connect Timeout=5")]
        public string DeviceConsoleConnectionString
        {
            get { return (string)this["DeviceConsoleConnectionString"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=127.0.0.1;Initial Catalog=DeviceConsole;Integrated Security=True;Connect Timeout=5")]
        public string ConnectionString
        {
            get { return (string)this["ConnectionString"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("127.0.0.1")]
        public string KasraWebAddress
        {
            get { return (string)this["KasraWebAddress"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("18")]
        public int AbilityLimitationLength
        {
            get { return (int)this["AbilityLimitationLength"]; }
        }
    }
}
