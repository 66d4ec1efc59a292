namespace Minolin.DeviceConsole.Resource.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>Strongly typed access to the Device Console texts (Resources.resx).</summary>
    public class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        /// <summary>
        /// Names are looked up ignoring case: a .resources file keeps one of two names that differ
        /// only in case (Err_UnSupported, Err_Unsupported), and the console looks up both.
        /// </summary>
        public static ResourceManager ResourceManager => resourceMan ?? (resourceMan = new ResourceManager("Minolin.DeviceConsole.Resource.Properties.Resources", typeof(Resources).Assembly) { IgnoreCase = true });

        public static CultureInfo Culture { get { return resourceCulture; } set { resourceCulture = value; } }

        public static string Abort => ResourceManager.GetString("Abort", resourceCulture);
        public static string AccessDenied => ResourceManager.GetString("AccessDenied", resourceCulture);
        public static string AccessTemplate => ResourceManager.GetString("AccessTemplate", resourceCulture);
        public static string Accesses => ResourceManager.GetString("Accesses", resourceCulture);
        public static string Active => ResourceManager.GetString("Active", resourceCulture);
        public static string AddTransferTemplate => ResourceManager.GetString("AddTransferTemplate", resourceCulture);
        public static string Admin => ResourceManager.GetString("Admin", resourceCulture);
        public static string All => ResourceManager.GetString("All", resourceCulture);
        public static string AllGroups => ResourceManager.GetString("AllGroups", resourceCulture);
        public static string ApplicationConnection => ResourceManager.GetString("ApplicationConnection", resourceCulture);
        public static string AuthenticationType => ResourceManager.GetString("AuthenticationType", resourceCulture);
        public static string BackupManagement => ResourceManager.GetString("BackupManagement", resourceCulture);
        public static string CancelText => ResourceManager.GetString("CancelText", resourceCulture);
        public static string ChangePersonnelCodeFromFile => ResourceManager.GetString("ChangePersonnelCodeFromFile", resourceCulture);
        public static string Connected => ResourceManager.GetString("Connected", resourceCulture);
        public static string ConnectedDatabase => ResourceManager.GetString("ConnectedDatabase", resourceCulture);
        public static string Connecting => ResourceManager.GetString("Connecting", resourceCulture);
        public static string ConnotConnectedDatabase => ResourceManager.GetString("ConnotConnectedDatabase", resourceCulture);
        public static string CustomValue => ResourceManager.GetString("CustomValue", resourceCulture);
        public static string Date => ResourceManager.GetString("Date", resourceCulture);
        public static string DateAndTime => ResourceManager.GetString("DateAndTime", resourceCulture);
        public static string DeletedEmployeeNotDeletedFormDevice => ResourceManager.GetString("DeletedEmployeeNotDeletedFormDevice", resourceCulture);
        public static string DeviceCode => ResourceManager.GetString("DeviceCode", resourceCulture);
        public static string DeviceLoading_ => ResourceManager.GetString("DeviceLoading_", resourceCulture);
        public static string DeviceManagement => ResourceManager.GetString("DeviceManagement", resourceCulture);
        public static string DeviceName => ResourceManager.GetString("DeviceName", resourceCulture);
        public static string DeviceType => ResourceManager.GetString("DeviceType", resourceCulture);
        public static string Direction => ResourceManager.GetString("Direction", resourceCulture);
        public static string Disconnected => ResourceManager.GetString("Disconnected", resourceCulture);
        public static string Disconnecting => ResourceManager.GetString("Disconnecting", resourceCulture);
        public static string DontMatchWithDatabase => ResourceManager.GetString("DontMatchWithDatabase", resourceCulture);
        public static string DontMatchWithDevice => ResourceManager.GetString("DontMatchWithDevice", resourceCulture);
        public static string DuplicatePersonnelCode => ResourceManager.GetString("DuplicatePersonnelCode", resourceCulture);
        public static string DuplicatePersonnelNewCode => ResourceManager.GetString("DuplicatePersonnelNewCode", resourceCulture);
        public static string EditGroup => ResourceManager.GetString("EditGroup", resourceCulture);
        public static string EditTransferTemplate => ResourceManager.GetString("EditTransferTemplate", resourceCulture);
        public static string EmployeeLoading_ => ResourceManager.GetString("EmployeeLoading_", resourceCulture);
        public static string EnterPersonnelCode => ResourceManager.GetString("EnterPersonnelCode", resourceCulture);
        public static string Err_AccessDenied => ResourceManager.GetString("Err_AccessDenied", resourceCulture);
        public static string Err_AddGroup => ResourceManager.GetString("Err_AddGroup", resourceCulture);
        public static string Err_AlreadyExist => ResourceManager.GetString("Err_AlreadyExist", resourceCulture);
        public static string Err_AreYouSureDeleteEmployeesInDevice => ResourceManager.GetString("Err_AreYouSureDeleteEmployeesInDevice", resourceCulture);
        public static string Err_CannotChangeYourStatus => ResourceManager.GetString("Err_CannotChangeYourStatus", resourceCulture);
        public static string Err_CannotRemoveYourself => ResourceManager.GetString("Err_CannotRemoveYourself", resourceCulture);
        public static string Err_CompleteData => ResourceManager.GetString("Err_CompleteData", resourceCulture);
        public static string Err_ConfirmChangeStatus => ResourceManager.GetString("Err_ConfirmChangeStatus", resourceCulture);
        public static string Err_ConfirmClearLogs => ResourceManager.GetString("Err_ConfirmClearLogs", resourceCulture);
        public static string Err_ConfirmDeleteSearchedAllPages => ResourceManager.GetString("Err_ConfirmDeleteSearchedAllPages", resourceCulture);
        public static string Err_ConfirmDeleteSelectedItems => ResourceManager.GetString("Err_ConfirmDeleteSelectedItems", resourceCulture);
        public static string Err_ConfirmResetPassword => ResourceManager.GetString("Err_ConfirmResetPassword", resourceCulture);
        public static string Err_ConfirmRestoreBackupFile => ResourceManager.GetString("Err_ConfirmRestoreBackupFile", resourceCulture);
        public static string Err_ConfirmUnlock => ResourceManager.GetString("Err_ConfirmUnlock", resourceCulture);
        public static string Err_ConnectinonError => ResourceManager.GetString("Err_ConnectinonError", resourceCulture);
        public static string Err_DatabaseRestoredLoginAgain => ResourceManager.GetString("Err_DatabaseRestoredLoginAgain", resourceCulture);
        public static string Err_DeviceGroupNotSet => ResourceManager.GetString("Err_DeviceGroupNotSet", resourceCulture);
        public static string Err_DeviceNotConnected => ResourceManager.GetString("Err_DeviceNotConnected", resourceCulture);
        public static string Err_DuplicatedName => ResourceManager.GetString("Err_DuplicatedName", resourceCulture);
        public static string Err_EnterAddress => ResourceManager.GetString("Err_EnterAddress", resourceCulture);
        public static string Err_Failed => ResourceManager.GetString("Err_Failed", resourceCulture);
        public static string Err_InvalidData => ResourceManager.GetString("Err_InvalidData", resourceCulture);
        public static string Err_InvalidDatabaseName => ResourceManager.GetString("Err_InvalidDatabaseName", resourceCulture);
        public static string Err_InvalidDate => ResourceManager.GetString("Err_InvalidDate", resourceCulture);
        public static string Err_InvalidServerName => ResourceManager.GetString("Err_InvalidServerName", resourceCulture);
        public static string Err_InvalidTime => ResourceManager.GetString("Err_InvalidTime", resourceCulture);
        public static string Err_InvalidUserName => ResourceManager.GetString("Err_InvalidUserName", resourceCulture);
        public static string Err_NotFoundOrRemoved => ResourceManager.GetString("Err_NotFoundOrRemoved", resourceCulture);
        public static string Err_RepeatlyPasswordIsDifference => ResourceManager.GetString("Err_RepeatlyPasswordIsDifference", resourceCulture);
        public static string Err_SearchItems => ResourceManager.GetString("Err_SearchItems", resourceCulture);
        public static string Err_SelectDevice => ResourceManager.GetString("Err_SelectDevice", resourceCulture);
        public static string Err_SelectJustOneItem => ResourceManager.GetString("Err_SelectJustOneItem", resourceCulture);
        public static string Err_SelectOneAccess => ResourceManager.GetString("Err_SelectOneAccess", resourceCulture);
        public static string Err_SelectOneItem => ResourceManager.GetString("Err_SelectOneItem", resourceCulture);
        public static string Err_SignOutConfirmation => ResourceManager.GetString("Err_SignOutConfirmation", resourceCulture);
        public static string Err_Succeed => ResourceManager.GetString("Err_Succeed", resourceCulture);
        public static string Error => ResourceManager.GetString("Error", resourceCulture);
        public static string FirstName_ => ResourceManager.GetString("FirstName_", resourceCulture);
        public static string FullName => ResourceManager.GetString("FullName", resourceCulture);
        public static string Group => ResourceManager.GetString("Group", resourceCulture);
        public static string GroupManagement => ResourceManager.GetString("GroupManagement", resourceCulture);
        public static string IdentificationType => ResourceManager.GetString("IdentificationType", resourceCulture);
        public static string Ignore => ResourceManager.GetString("Ignore", resourceCulture);
        public static string ImportFromVirdiSensor => ResourceManager.GetString("ImportFromVirdiSensor", resourceCulture);
        public static string Inactive => ResourceManager.GetString("Inactive", resourceCulture);
        public static string Information => ResourceManager.GetString("Information", resourceCulture);
        public static string IsNotActive => ResourceManager.GetString("IsNotActive", resourceCulture);
        public static string LastName_ => ResourceManager.GetString("LastName_", resourceCulture);
        public static string MessageConfilictUIAndServiceTime => ResourceManager.GetString("MessageConfilictUIAndServiceTime", resourceCulture);
        public static string MessageServiceTimeConfilct => ResourceManager.GetString("MessageServiceTimeConfilct", resourceCulture);
        public static string NewPersonnel => ResourceManager.GetString("NewPersonnel", resourceCulture);
        public static string No => ResourceManager.GetString("No", resourceCulture);
        public static string NoGroup => ResourceManager.GetString("NoGroup", resourceCulture);
        public static string NotFound => ResourceManager.GetString("NotFound", resourceCulture);
        public static string OK => ResourceManager.GetString("OK", resourceCulture);
        public static string OperatorActivitiesView => ResourceManager.GetString("OperatorActivitiesView", resourceCulture);
        public static string OperatorManagement => ResourceManager.GetString("OperatorManagement", resourceCulture);
        public static string OperatorStatuses => ResourceManager.GetString("OperatorStatuses", resourceCulture);
        public static string PersonalWithoutAnyIdentification => ResourceManager.GetString("PersonalWithoutAnyIdentification", resourceCulture);
        public static string PersonnelCode => ResourceManager.GetString("PersonnelCode", resourceCulture);
        public static string PersonnelManagement => ResourceManager.GetString("PersonnelManagement", resourceCulture);
        public static string PleaseInstallAdobeAcrobatReader => ResourceManager.GetString("PleaseInstallAdobeAcrobatReader", resourceCulture);
        public static string Q_JustSelectedEmployee => ResourceManager.GetString("Q_JustSelectedEmployee", resourceCulture);
        public static string Question => ResourceManager.GetString("Question", resourceCulture);
        public static string Receive => ResourceManager.GetString("Receive", resourceCulture);
        public static string Reconnecting => ResourceManager.GetString("Reconnecting", resourceCulture);
        public static string Retry => ResourceManager.GetString("Retry", resourceCulture);
        public static string SelectOneItem => ResourceManager.GetString("SelectOneItem", resourceCulture);
        public static string Send => ResourceManager.GetString("Send", resourceCulture);
        public static string SuccessfulMatch => ResourceManager.GetString("SuccessfulMatch", resourceCulture);
        public static string Time => ResourceManager.GetString("Time", resourceCulture);
        public static string ToMinutes => ResourceManager.GetString("ToMinutes", resourceCulture);
        public static string TrafficCode => ResourceManager.GetString("TrafficCode", resourceCulture);
        public static string TrafficLogType => ResourceManager.GetString("TrafficLogType", resourceCulture);
        public static string TrafficType => ResourceManager.GetString("TrafficType", resourceCulture);
        public static string TrafficTypes => ResourceManager.GetString("TrafficTypes", resourceCulture);
        public static string TrafficsView => ResourceManager.GetString("TrafficsView", resourceCulture);
        public static string TransferOfTraffic => ResourceManager.GetString("TransferOfTraffic", resourceCulture);
        public static string Unknown => ResourceManager.GetString("Unknown", resourceCulture);
        public static string UserName_ => ResourceManager.GetString("UserName_", resourceCulture);
        public static string Warning => ResourceManager.GetString("Warning", resourceCulture);
        public static string WrongDevice => ResourceManager.GetString("WrongDevice", resourceCulture);
        public static string WrongPassword => ResourceManager.GetString("WrongPassword", resourceCulture);
        public static string Yes => ResourceManager.GetString("Yes", resourceCulture);
        public static string IdentificationTypes => ResourceManager.GetString("IdentificationTypes", resourceCulture);
        public static string DeviceIdentificationType => ResourceManager.GetString("DeviceIdentificationType", resourceCulture);
        public static string RecordSeparatorTypes => ResourceManager.GetString("RecordSeparatorTypes", resourceCulture);
        public static string FieldSeparatorTypes => ResourceManager.GetString("FieldSeparatorTypes", resourceCulture);
        public static string HexTrafficTypes => ResourceManager.GetString("HexTrafficTypes", resourceCulture);
        public static string FieldNames => ResourceManager.GetString("FieldNames", resourceCulture);
        public static string ColumnLog => ResourceManager.GetString("ColumnLog", resourceCulture);
        public static string TrafficLogValidityTypes => ResourceManager.GetString("TrafficLogValidityTypes", resourceCulture);
        public static string TrafficDownloadTypes => ResourceManager.GetString("TrafficDownloadTypes", resourceCulture);
        public static string Actions => ResourceManager.GetString("Actions", resourceCulture);
        public static string Entities => ResourceManager.GetString("Entities", resourceCulture);
    }
}
