namespace Minolin.Talrilia.Fingerprint.Properties
{
    /// <summary>
    /// The texts of Resources.resx; service and device states are also looked up there by name.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
            => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("Minolin.Talrilia.Fingerprint.Properties.Resources", typeof(Resources).Assembly));

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        /// The OCX's saved state; the resources hold none, so the control starts with its defaults.
        /// </summary>
        internal static object axFP_CLOCK_OcxState => ResourceManager.GetObject("axFP_CLOCK_OcxState", Culture);

        internal static string ApplicationIncorrectPassword => ResourceManager.GetString("ApplicationIncorrectPassword", Culture);
        internal static string AtLeastEnterOneTime => ResourceManager.GetString("AtLeastEnterOneTime", Culture);
        internal static string AtLeastSelectOne => ResourceManager.GetString("AtLeastSelectOne", Culture);
        internal static string Authenticate => ResourceManager.GetString("Authenticate", Culture);
        internal static string CannotSaveTheFile => ResourceManager.GetString("CannotSaveTheFile", Culture);
        internal static string ChangePassword => ResourceManager.GetString("ChangePassword", Culture);
        internal static string ClearLogConfirmation => ResourceManager.GetString("ClearLogConfirmation", Culture);
        internal static string ConnectionFailMessage => ResourceManager.GetString("ConnectionFailMessage", Culture);
        internal static string CreatePassword => ResourceManager.GetString("CreatePassword", Culture);
        internal static string DatabaseSettings => ResourceManager.GetString("DatabaseSettings", Culture);
        internal static string DeleteConfirmation => ResourceManager.GetString("DeleteConfirmation", Culture);
        internal static string Device => ResourceManager.GetString("Device", Culture);
        internal static string DeviceID => ResourceManager.GetString("DeviceID", Culture);
        internal static string DeviceName => ResourceManager.GetString("DeviceName", Culture);
        internal static string DeviceType => ResourceManager.GetString("DeviceType", Culture);
        internal static string Done => ResourceManager.GetString("Done", Culture);
        internal static string DuplicateDeviceID => ResourceManager.GetString("DuplicateDeviceID", Culture);
        internal static string DuplicateDeviceName => ResourceManager.GetString("DuplicateDeviceName", Culture);
        internal static string DuplicateIpAddress => ResourceManager.GetString("DuplicateIpAddress", Culture);
        internal static string DuplicateTimeInDailyList => ResourceManager.GetString("DuplicateTimeInDailyList", Culture);
        internal static string EditDevice => ResourceManager.GetString("EditDevice", Culture);
        internal static string Error => ResourceManager.GetString("Error", Culture);
        internal static string ExportToDatabaseDone => ResourceManager.GetString("ExportToDatabaseDone", Culture);
        internal static string ExportToFileDone => ResourceManager.GetString("ExportToFileDone", Culture);
        internal static string FlowDirection => ResourceManager.GetString("FlowDirection", Culture);
        internal static string FromDate => ResourceManager.GetString("FromDate", Culture);
        internal static string IncorrectCurrentPassword => ResourceManager.GetString("IncorrectCurrentPassword", Culture);
        internal static string InternalError => ResourceManager.GetString("InternalError", Culture);
        internal static string InvalidDatabaseSettings => ResourceManager.GetString("InvalidDatabaseSettings", Culture);
        internal static string InvalidDate => ResourceManager.GetString("InvalidDate", Culture);
        internal static string InvalidDeviceID => ResourceManager.GetString("InvalidDeviceID", Culture);
        internal static string InvalidDeviceName => ResourceManager.GetString("InvalidDeviceName", Culture);
        internal static string InvalidDeviceType => ResourceManager.GetString("InvalidDeviceType", Culture);
        internal static string InvalidIpAddress => ResourceManager.GetString("InvalidIpAddress", Culture);
        internal static string InvalidNewPassword => ResourceManager.GetString("InvalidNewPassword", Culture);
        internal static string InvalidPassword => ResourceManager.GetString("InvalidPassword", Culture);
        internal static string InvalidPortNumber => ResourceManager.GetString("InvalidPortNumber", Culture);
        internal static string InvalidServicePort => ResourceManager.GetString("InvalidServicePort", Culture);
        internal static string InvalidTime => ResourceManager.GetString("InvalidTime", Culture);
        internal static string IpAddress => ResourceManager.GetString("IpAddress", Culture);
        internal static string JustSelectOneItem => ResourceManager.GetString("JustSelectOneItem", Culture);
        internal static string NewDevice => ResourceManager.GetString("NewDevice", Culture);
        internal static string NonSimilarPasswords => ResourceManager.GetString("NonSimilarPasswords", Culture);
        internal static string NotInstalled => ResourceManager.GetString("NotInstalled", Culture);
        internal static string OpenFileDialogTitle => ResourceManager.GetString("OpenFileDialogTitle", Culture);
        internal static string PeriodLowerThan10 => ResourceManager.GetString("PeriodLowerThan10", Culture);
        internal static string Port => ResourceManager.GetString("Port", Culture);
        internal static string RecievingTraffics => ResourceManager.GetString("RecievingTraffics", Culture);
        internal static string Scheduling => ResourceManager.GetString("Scheduling", Culture);
        internal static string SelectOne => ResourceManager.GetString("SelectOne", Culture);
        internal static string ServiceActivate => ResourceManager.GetString("ServiceActivate", Culture);
        internal static string ServiceCanNotBeStarted => ResourceManager.GetString("ServiceCanNotBeStarted", Culture);
        internal static string ServiceCanNotBeStopped => ResourceManager.GetString("ServiceCanNotBeStopped", Culture);
        internal static string ServiceDeactivate => ResourceManager.GetString("ServiceDeactivate", Culture);
        internal static string ServiceInstallError => ResourceManager.GetString("ServiceInstallError", Culture);
        internal static string ServicePort => ResourceManager.GetString("ServicePort", Culture);
        internal static string ServiceUninstallError => ResourceManager.GetString("ServiceUninstallError", Culture);
        internal static string Talrilia => ResourceManager.GetString("Talrilia", Culture);
        internal static string Tisa => ResourceManager.GetString("Tisa", Culture);
        internal static string TisaVersionError => ResourceManager.GetString("TisaVersionError", Culture);
        internal static string ToDate => ResourceManager.GetString("ToDate", Culture);
        internal static string TransferCompleted => ResourceManager.GetString("TransferCompleted", Culture);
        internal static string UnexpectedError => ResourceManager.GetString("UnexpectedError", Culture);
        internal static string Welnebex => ResourceManager.GetString("Welnebex", Culture);
        internal static string WelnebexFace => ResourceManager.GetString("WelnebexFace", Culture);
    }
}
