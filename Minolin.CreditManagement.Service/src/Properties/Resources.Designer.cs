namespace Minolin.CreditManagement.Service.Properties {
    /// <summary>
    ///   The Configuration window's texts and the default app.config (Resources.resx), in the form StronglyTypedResourceBuilder writes.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Minolin.CreditManagement.Service.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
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

        internal static string FlowDirection {
            get { return ResourceManager.GetString("FlowDirection", resourceCulture); }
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

        internal static string app {
            get { return ResourceManager.GetString("app", resourceCulture); }
        }
    }
}
