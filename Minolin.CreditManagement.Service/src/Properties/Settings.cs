/*
 * Reads the service's application-scoped settings from app.config. When the file has no entry, the
 * DefaultSettingValue attribute is used instead. Code reaches them only through Default, a single
 * synchronized instance. Both properties are read-only. TableAdapterBase uses the connection
 * string the first time it needs a connection.
 */
namespace Minolin.CreditManagement.Service.Properties
{
    /// <summary>
    /// The service's settings (app.config): the client endpoint address and the database.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so threads can share it.
        /// </summary>
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8734")]
        public string BindingAddress
        {
            get { return (string)this["BindingAddress"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=127.0.0.1;Initial Catalog=MinolinCreditManagement;Integrated Security=True;Connect Timeout=5")]
        public string MinolinCreditManagementConnectionString
        {
            get { return (string)this["MinolinCreditManagementConnectionString"]; }
        }
    }
}
