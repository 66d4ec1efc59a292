/*
 * Exposes the service's app.config settings through a single shared instance; both values are
 * application-scoped, so they are read-only at run time and fall back to the defaults declared
 * here when app.config has none.
 */
namespace Minolin.Welnebex.DeviceManager.Server.Properties
{
    /// <summary>
    /// The service's settings (app.config): its named-pipe control address and the traffic mode.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so reads from several threads are serialized.
        /// </summary>
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("net.pipe://localhost/WelnebexPushService")]
        public string EndPointName
        {
            get { return (string)this["EndPointName"]; }
        }

        /// <summary>
        /// Off by default; the string "False" is parsed to the bool when no configured value
        /// exists.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool JustNormalTraffic
        {
            get { return (bool)this["JustNormalTraffic"]; }
        }
    }
}
