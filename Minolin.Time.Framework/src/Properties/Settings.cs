using System.Configuration;

namespace Minolin.Time.Framework.Properties
{
    /// <summary>
    /// The connection string every Time table adapter uses; the host's config file (Web.config)
    /// sets it under connectionStrings with this class's full name, as the 082 installer writes it.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.ConnectionString)]
        [DefaultSettingValue("Data Source=127.0.0.1;Initial Catalog=MinolinTime;Integrated Security=True")]
        public string MinolinTimeConnectionString
        {
            get { return (string)this["MinolinTimeConnectionString"]; }
        }
    }
}
