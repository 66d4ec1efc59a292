namespace Minolin.DeviceConsole.Service.Properties {
    /// <summary>
    ///   The Configuration window's texts (Resources.resx), in the form StronglyTypedResourceBuilder writes;
    ///   app (the default app.config) and the database script MinolinDeviceConsole (create, and
    ///   update as DeviceConsoleUpdateAccess) are files embedded beside it.
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Minolin.DeviceConsole.Service.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        private static string File(string name) {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("Minolin.DeviceConsole.Service." + name))
            using (var reader = new global::System.IO.StreamReader(stream))
                return reader.ReadToEnd();
        }

        internal static string app {
            get { return File("app.config"); }
        }

        internal static string MinolinDeviceConsole {
            get { return File("MinolinDeviceConsole.sql"); }
        }

        // The creation script makes only what is missing, so it also brings an existing database up to date.
        internal static string DeviceConsoleUpdateAccess {
            get { return File("MinolinDeviceConsole.sql"); }
        }

        internal static string ActivationWindowTitle {
            get { return ResourceManager.GetString("ActivationWindowTitle", resourceCulture); }
        }

        internal static string CannotConnectServer {
            get { return ResourceManager.GetString("CannotConnectServer", resourceCulture); }
        }

        internal static string CannotCreateConfigurationFile {
            get { return ResourceManager.GetString("CannotCreateConfigurationFile", resourceCulture); }
        }

        internal static string CannotOpenConfigurationFile {
            get { return ResourceManager.GetString("CannotOpenConfigurationFile", resourceCulture); }
        }

        internal static string CannotRetriveInformationFromServer {
            get { return ResourceManager.GetString("CannotRetriveInformationFromServer", resourceCulture); }
        }

        internal static string CannotStartService {
            get { return ResourceManager.GetString("CannotStartService", resourceCulture); }
        }

        internal static string CannotStopService {
            get { return ResourceManager.GetString("CannotStopService", resourceCulture); }
        }

        internal static string ConnectedDatabase {
            get { return ResourceManager.GetString("ConnectedDatabase", resourceCulture); }
        }

        internal static string ConnotConnectedDatabase {
            get { return ResourceManager.GetString("ConnotConnectedDatabase", resourceCulture); }
        }

        internal static string ConnotSaveSettings {
            get { return ResourceManager.GetString("ConnotSaveSettings", resourceCulture); }
        }

        internal static string DatabaseName {
            get { return ResourceManager.GetString("DatabaseName", resourceCulture); }
        }

        internal static string Direction {
            get { return ResourceManager.GetString("Direction", resourceCulture); }
        }

        internal static string IPAddress {
            get { return ResourceManager.GetString("IPAddress", resourceCulture); }
        }

        internal static string InvalidIpAddress {
            get { return ResourceManager.GetString("InvalidIpAddress", resourceCulture); }
        }

        internal static string InvalidPortNumber {
            get { return ResourceManager.GetString("InvalidPortNumber", resourceCulture); }
        }

        internal static string InvalidServerName {
            get { return ResourceManager.GetString("InvalidServerName", resourceCulture); }
        }

        internal static string InvalidUserName {
            get { return ResourceManager.GetString("InvalidUserName", resourceCulture); }
        }

        internal static string InvalidvDatabaseName {
            get { return ResourceManager.GetString("InvalidvDatabaseName", resourceCulture); }
        }

        internal static string Port {
            get { return ResourceManager.GetString("Port", resourceCulture); }
        }

        internal static string SearchingExistingDatabases {
            get { return ResourceManager.GetString("SearchingExistingDatabases", resourceCulture); }
        }

        internal static string SearchingExistingServers {
            get { return ResourceManager.GetString("SearchingExistingServers", resourceCulture); }
        }

        internal static string ServerName {
            get { return ResourceManager.GetString("ServerName", resourceCulture); }
        }

        internal static string ServiceNotFound {
            get { return ResourceManager.GetString("ServiceNotFound", resourceCulture); }
        }

        internal static string TryingConnectDatabase {
            get { return ResourceManager.GetString("TryingConnectDatabase", resourceCulture); }
        }

        internal static string UserName {
            get { return ResourceManager.GetString("UserName", resourceCulture); }
        }
    }
}
