namespace Minolin.Time.TextResource {
    /// <summary>
    ///   The ResourceManager part of the strongly-typed resource class, with the texts that
    ///   Resources.ExportFile.cs does not hold.
    /// </summary>
    public partial class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Minolin.Time.TextResource.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }

        public static string ByMinutes {
            get {
                return ResourceManager.GetString("ByMinutes", resourceCulture);
            }
        }

        public static string DayStatuses1 {
            get {
                return ResourceManager.GetString("DayStatuses1", resourceCulture);
            }
        }

        public static string FetchException {
            get {
                return ResourceManager.GetString("FetchException", resourceCulture);
            }
        }

        public static string FourItemsNotInRang {
            get {
                return ResourceManager.GetString("FourItemsNotInRang", resourceCulture);
            }
        }

        public static string Gregorian {
            get {
                return ResourceManager.GetString("Gregorian", resourceCulture);
            }
        }

        public static string Item10Validation {
            get {
                return ResourceManager.GetString("Item10Validation", resourceCulture);
            }
        }

        public static string Item400Validation {
            get {
                return ResourceManager.GetString("Item400Validation", resourceCulture);
            }
        }

        public static string Item46Validation {
            get {
                return ResourceManager.GetString("Item46Validation", resourceCulture);
            }
        }

        public static string Item500Validation {
            get {
                return ResourceManager.GetString("Item500Validation", resourceCulture);
            }
        }

        public static string LawValidationMessage {
            get {
                return ResourceManager.GetString("LawValidationMessage", resourceCulture);
            }
        }

        public static string LawValidationMessageGreater {
            get {
                return ResourceManager.GetString("LawValidationMessageGreater", resourceCulture);
            }
        }

        public static string LoadingData {
            get {
                return ResourceManager.GetString("LoadingData", resourceCulture);
            }
        }

        public static string NotAccessAccordingToRole {
            get {
                return ResourceManager.GetString("NotAccessAccordingToRole", resourceCulture);
            }
        }

        public static string ServerConnentionError {
            get {
                return ResourceManager.GetString("ServerConnentionError", resourceCulture);
            }
        }

        public static string Shamsi {
            get {
                return ResourceManager.GetString("Shamsi", resourceCulture);
            }
        }

        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }

        public static string TokenExpired {
            get {
                return ResourceManager.GetString("TokenExpired", resourceCulture);
            }
        }

        public static string UserNotFound {
            get {
                return ResourceManager.GetString("UserNotFound", resourceCulture);
            }
        }
    }

    /// <summary>
    ///   Display names of the service reference data classes (DisplayAttribute.ResourceType).
    /// </summary>
    public class Minolin_Time_TextResource {

        public static string CalendarNameDisplay {
            get {
                return Resources.ResourceManager.GetString("CalendarNameDisplay", Resources.Culture);
            }
        }

        public static string DateDisplay {
            get {
                return Resources.ResourceManager.GetString("DateDisplay", Resources.Culture);
            }
        }

        public static string DescriptionDisplay {
            get {
                return Resources.ResourceManager.GetString("DescriptionDisplay", Resources.Culture);
            }
        }

        public static string ProfileDisplay {
            get {
                return Resources.ResourceManager.GetString("ProfileDisplay", Resources.Culture);
            }
        }

        public static string WorkGroupDescriptionDisplay {
            get {
                return Resources.ResourceManager.GetString("WorkGroupDescriptionDisplay", Resources.Culture);
            }
        }

        public static string WorkGroupIsActiveDisplay {
            get {
                return Resources.ResourceManager.GetString("WorkGroupIsActiveDisplay", Resources.Culture);
            }
        }

        public static string WorkGroupNameDisplay {
            get {
                return Resources.ResourceManager.GetString("WorkGroupNameDisplay", Resources.Culture);
            }
        }

        public static string WorkGroupStatusDisplay {
            get {
                return Resources.ResourceManager.GetString("WorkGroupStatusDisplay", Resources.Culture);
            }
        }
    }

    /// <summary>
    ///   Display names of the service reference data classes (DisplayAttribute.ResourceType).
    /// </summary>
    public class Solmevel_Enum_CalendarType {

        public static string CalendarType {
            get {
                return Resources.ResourceManager.GetString("CalendarType", Resources.Culture);
            }
        }

        public static string CalendarTypeName {
            get {
                return Resources.ResourceManager.GetString("CalendarTypeName", Resources.Culture);
            }
        }
    }

    /// <summary>
    ///   Resource type of a DisplayAttribute that names no text.
    /// </summary>
    public class Solmevel_Span_DurationBegin {
    }

    /// <summary>
    ///   Resource type of a DisplayAttribute that names no text.
    /// </summary>
    public class Solmevel_Span_DurationEnd {
    }
}

namespace Minolin.Time.TextResource {
    public partial class Resources {

        public static string AnnouncementID {
            get {
                return ResourceManager.GetString("AnnouncementID", resourceCulture);
            }
        }

        public static string CannotSelectLeafPosition {
            get {
                return ResourceManager.GetString("CannotSelectLeafPosition", resourceCulture);
            }
        }

        public static string ConfirmRemove {
            get {
                return ResourceManager.GetString("ConfirmRemove", resourceCulture);
            }
        }

        public static string Deleting {
            get {
                return ResourceManager.GetString("Deleting", resourceCulture);
            }
        }

        public static string DuplicatedSelectedPosition {
            get {
                return ResourceManager.GetString("DuplicatedSelectedPosition", resourceCulture);
            }
        }

        public static string EndDateIsBeforeToday {
            get {
                return ResourceManager.GetString("EndDateIsBeforeToday", resourceCulture);
            }
        }

        public static string Inserting {
            get {
                return ResourceManager.GetString("Inserting", resourceCulture);
            }
        }

        public static string InvalidDayOfMonth {
            get {
                return ResourceManager.GetString("InvalidDayOfMonth", resourceCulture);
            }
        }

        public static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }

        public static string Removing {
            get {
                return ResourceManager.GetString("Removing", resourceCulture);
            }
        }

        public static string RootOfTreeCannotRemove {
            get {
                return ResourceManager.GetString("RootOfTreeCannotRemove", resourceCulture);
            }
        }

        public static string StartDateIsBeforeToday {
            get {
                return ResourceManager.GetString("StartDateIsBeforeToday", resourceCulture);
            }
        }

        public static string StartDateShouldBeLessThanEndDate {
            get {
                return ResourceManager.GetString("StartDateShouldBeLessThanEndDate", resourceCulture);
            }
        }

        public static string Updating {
            get {
                return ResourceManager.GetString("Updating", resourceCulture);
            }
        }

        public static string UserNameNotFound {
            get {
                return ResourceManager.GetString("UserNameNotFound", resourceCulture);
            }
        }

        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }

        public static string WorkYearStartWarning {
            get {
                return ResourceManager.GetString("WorkYearStartWarning", resourceCulture);
            }
        }

        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }

        public static string ProcessCanceled {
            get {
                return ResourceManager.GetString("ProcessCanceled", resourceCulture);
            }
        }

        public static string InProcess {
            get {
                return ResourceManager.GetString("InProcess", resourceCulture);
            }
        }
    

        public static string AccessLevel_ {
            get {
                return ResourceManager.GetString("AccessLevel_", resourceCulture);
            }
        }

        public static string AgreementalHolidayCoefficient {
            get {
                return ResourceManager.GetString("AgreementalHolidayCoefficient", resourceCulture);
            }
        }

        public static string AllGroups {
            get {
                return ResourceManager.GetString("AllGroups", resourceCulture);
            }
        }

        public static string ApplicationStartDateMustbeLessThanToday {
            get {
                return ResourceManager.GetString("ApplicationStartDateMustbeLessThanToday", resourceCulture);
            }
        }

        public static string AreYouSureToChangeWorkDays {
            get {
                return ResourceManager.GetString("AreYouSureToChangeWorkDays", resourceCulture);
            }
        }

        public static string AreYouSureToRemoveWorkItem {
            get {
                return ResourceManager.GetString("AreYouSureToRemoveWorkItem", resourceCulture);
            }
        }

        public static string AreYouSureToRemoveWorkday {
            get {
                return ResourceManager.GetString("AreYouSureToRemoveWorkday", resourceCulture);
            }
        }

        public static string AssignUserShiftStartDateMustBeAfterWorkGroupStartDate {
            get {
                return ResourceManager.GetString("AssignUserShiftStartDateMustBeAfterWorkGroupStartDate", resourceCulture);
            }
        }

        public static string AssignUserShiftWeeklyDateInvalid {
            get {
                return ResourceManager.GetString("AssignUserShiftWeeklyDateInvalid", resourceCulture);
            }
        }

        public static string AttachmentNotExist {
            get {
                return ResourceManager.GetString("AttachmentNotExist", resourceCulture);
            }
        }

        public static string CanNotAssignShiftToNonUniformShiftTypeWorkgroupRange {
            get {
                return ResourceManager.GetString("CanNotAssignShiftToNonUniformShiftTypeWorkgroupRange", resourceCulture);
            }
        }

        public static string CanNotRemove {
            get {
                return ResourceManager.GetString("CanNotRemove", resourceCulture);
            }
        }

        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }

        public static string CancelAutoRefer {
            get {
                return ResourceManager.GetString("CancelAutoRefer", resourceCulture);
            }
        }

        public static string CancelDelegate {
            get {
                return ResourceManager.GetString("CancelDelegate", resourceCulture);
            }
        }

        public static string CannotAccessToApproveRequest {
            get {
                return ResourceManager.GetString("CannotAccessToApproveRequest", resourceCulture);
            }
        }

        public static string CannotAccessToRegisterRequest {
            get {
                return ResourceManager.GetString("CannotAccessToRegisterRequest", resourceCulture);
            }
        }

        public static string CannotAssignBeforeEmploymentStartDate {
            get {
                return ResourceManager.GetString("CannotAssignBeforeEmploymentStartDate", resourceCulture);
            }
        }

        public static string CannotAssignShiftToUniformWorkGroups {
            get {
                return ResourceManager.GetString("CannotAssignShiftToUniformWorkGroups", resourceCulture);
            }
        }

        public static string CannotAssignThisPositionForTwoOrManyUsers {
            get {
                return ResourceManager.GetString("CannotAssignThisPositionForTwoOrManyUsers", resourceCulture);
            }
        }

        public static string CannotAssignWorkGroupBeforeEmploymentStartDate {
            get {
                return ResourceManager.GetString("CannotAssignWorkGroupBeforeEmploymentStartDate", resourceCulture);
            }
        }

        public static string CannotChagneSelfStatus {
            get {
                return ResourceManager.GetString("CannotChagneSelfStatus", resourceCulture);
            }
        }

        public static string CannotChagneSelfWorkGroup {
            get {
                return ResourceManager.GetString("CannotChagneSelfWorkGroup", resourceCulture);
            }
        }

        public static string CannotChangeSelfDelegate {
            get {
                return ResourceManager.GetString("CannotChangeSelfDelegate", resourceCulture);
            }
        }

        public static string CannotChangeSelfEmploymentHistory {
            get {
                return ResourceManager.GetString("CannotChangeSelfEmploymentHistory", resourceCulture);
            }
        }

        public static string CannotChangeSelfLaw {
            get {
                return ResourceManager.GetString("CannotChangeSelfLaw", resourceCulture);
            }
        }

        public static string CannotChangeSelfOrganization {
            get {
                return ResourceManager.GetString("CannotChangeSelfOrganization", resourceCulture);
            }
        }

        public static string CannotChangeSelfShift {
            get {
                return ResourceManager.GetString("CannotChangeSelfShift", resourceCulture);
            }
        }

        public static string CannotEditWorkDayOfWeeklyShift {
            get {
                return ResourceManager.GetString("CannotEditWorkDayOfWeeklyShift", resourceCulture);
            }
        }

        public static string CannotRemoveYourself {
            get {
                return ResourceManager.GetString("CannotRemoveYourself", resourceCulture);
            }
        }

        public static string CantDeleteSystemicItem {
            get {
                return ResourceManager.GetString("CantDeleteSystemicItem", resourceCulture);
            }
        }

        public static string CantSpecifySpecialNamesForUserName {
            get {
                return ResourceManager.GetString("CantSpecifySpecialNamesForUserName", resourceCulture);
            }
        }

        public static string ConfirmApproveRequest {
            get {
                return ResourceManager.GetString("ConfirmApproveRequest", resourceCulture);
            }
        }

        public static string ConfirmCancelRevokedRequest {
            get {
                return ResourceManager.GetString("ConfirmCancelRevokedRequest", resourceCulture);
            }
        }

        public static string ConfirmDeactive {
            get {
                return ResourceManager.GetString("ConfirmDeactive", resourceCulture);
            }
        }

        public static string ConfirmReferedRequest {
            get {
                return ResourceManager.GetString("ConfirmReferedRequest", resourceCulture);
            }
        }

        public static string ConfirmRemoveTempShift {
            get {
                return ResourceManager.GetString("ConfirmRemoveTempShift", resourceCulture);
            }
        }

        public static string ConfirmReset {
            get {
                return ResourceManager.GetString("ConfirmReset", resourceCulture);
            }
        }

        public static string ConfirmRevokeApprovedRequest {
            get {
                return ResourceManager.GetString("ConfirmRevokeApprovedRequest", resourceCulture);
            }
        }

        public static string ConfirmRevokeReferedRequest {
            get {
                return ResourceManager.GetString("ConfirmRevokeReferedRequest", resourceCulture);
            }
        }

        public static string ConfirmRevokeRequest {
            get {
                return ResourceManager.GetString("ConfirmRevokeRequest", resourceCulture);
            }
        }

        public static string ConfirmToLoadLastWizardData {
            get {
                return ResourceManager.GetString("ConfirmToLoadLastWizardData", resourceCulture);
            }
        }

        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }

        public static string DateIsLessThanMinimumDate {
            get {
                return ResourceManager.GetString("DateIsLessThanMinimumDate", resourceCulture);
            }
        }

        public static string DateIsTodayOrBeforeToday {
            get {
                return ResourceManager.GetString("DateIsTodayOrBeforeToday", resourceCulture);
            }
        }

        public static string DateMustBeGreaterThanEmploymentStartDate {
            get {
                return ResourceManager.GetString("DateMustBeGreaterThanEmploymentStartDate", resourceCulture);
            }
        }

        public static string DatesMustHaveSameYear {
            get {
                return ResourceManager.GetString("DatesMustHaveSameYear", resourceCulture);
            }
        }

        public static string DatesMustSameDate {
            get {
                return ResourceManager.GetString("DatesMustSameDate", resourceCulture);
            }
        }

        public static string Day {
            get {
                return ResourceManager.GetString("Day", resourceCulture);
            }
        }

        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }

        public static string DoYouConfirm {
            get {
                return ResourceManager.GetString("DoYouConfirm", resourceCulture);
            }
        }

        public static string DoYouWantToRunTheProcess {
            get {
                return ResourceManager.GetString("DoYouWantToRunTheProcess", resourceCulture);
            }
        }

        public static string DuplicatedHolidayColor {
            get {
                return ResourceManager.GetString("DuplicatedHolidayColor", resourceCulture);
            }
        }

        public static string DuplicatedItem {
            get {
                return ResourceManager.GetString("DuplicatedItem", resourceCulture);
            }
        }

        public static string DuplicatedName {
            get {
                return ResourceManager.GetString("DuplicatedName", resourceCulture);
            }
        }

        public static string DuplicatedPersonelCodeDeletedUser {
            get {
                return ResourceManager.GetString("DuplicatedPersonelCodeDeletedUser", resourceCulture);
            }
        }

        public static string Duration {
            get {
                return ResourceManager.GetString("Duration", resourceCulture);
            }
        }

        public static string DurationIsGreaterThanMaxOccuring {
            get {
                return ResourceManager.GetString("DurationIsGreaterThanMaxOccuring", resourceCulture);
            }
        }

        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }

        public static string EmploymentStartDateIsLessThanApplicationStartDate {
            get {
                return ResourceManager.GetString("EmploymentStartDateIsLessThanApplicationStartDate", resourceCulture);
            }
        }

        public static string EmploymentStartDateLessThanProfileStartDate {
            get {
                return ResourceManager.GetString("EmploymentStartDateLessThanProfileStartDate", resourceCulture);
            }
        }

        public static string EmploymentStartDateMustBeLessThanToday {
            get {
                return ResourceManager.GetString("EmploymentStartDateMustBeLessThanToday", resourceCulture);
            }
        }

        public static string EncryptionKeyLengthMustBe16 {
            get {
                return ResourceManager.GetString("EncryptionKeyLengthMustBe16", resourceCulture);
            }
        }

        public static string EncryptionKeyLengthMustBe8 {
            get {
                return ResourceManager.GetString("EncryptionKeyLengthMustBe8", resourceCulture);
            }
        }

        public static string End {
            get {
                return ResourceManager.GetString("End", resourceCulture);
            }
        }

        public static string EndDate_ {
            get {
                return ResourceManager.GetString("EndDate_", resourceCulture);
            }
        }

        public static string EndTime_ {
            get {
                return ResourceManager.GetString("EndTime_", resourceCulture);
            }
        }

        public static string FirstTrafficFromAndToNotValid {
            get {
                return ResourceManager.GetString("FirstTrafficFromAndToNotValid", resourceCulture);
            }
        }

        public static string FromAToB {
            get {
                return ResourceManager.GetString("FromAToB", resourceCulture);
            }
        }

        public static string HourMinute {
            get {
                return ResourceManager.GetString("HourMinute", resourceCulture);
            }
        }

        public static string IllegalKeywords {
            get {
                return ResourceManager.GetString("IllegalKeywords", resourceCulture);
            }
        }

        public static string ImportUserRowsHasInvalid {
            get {
                return ResourceManager.GetString("ImportUserRowsHasInvalid", resourceCulture);
            }
        }

        public static string ImportUserSomeRowsHasInvalid {
            get {
                return ResourceManager.GetString("ImportUserSomeRowsHasInvalid", resourceCulture);
            }
        }

        public static string InAutoReferOrDelegateModeCannotEditRequest {
            get {
                return ResourceManager.GetString("InAutoReferOrDelegateModeCannotEditRequest", resourceCulture);
            }
        }

        public static string InCoefficient {
            get {
                return ResourceManager.GetString("InCoefficient", resourceCulture);
            }
        }

        public static string InProgress {
            get {
                return ResourceManager.GetString("InProgress", resourceCulture);
            }
        }

        public static string InsertEmployeeType {
            get {
                return ResourceManager.GetString("InsertEmployeeType", resourceCulture);
            }
        }

        public static string InsertException {
            get {
                return ResourceManager.GetString("InsertException", resourceCulture);
            }
        }

        public static string InsertFailure {
            get {
                return ResourceManager.GetString("InsertFailure", resourceCulture);
            }
        }

        public static string InsertRole {
            get {
                return ResourceManager.GetString("InsertRole", resourceCulture);
            }
        }

        public static string InsertUserName {
            get {
                return ResourceManager.GetString("InsertUserName", resourceCulture);
            }
        }

        public static string InvalidBirthDateRange {
            get {
                return ResourceManager.GetString("InvalidBirthDateRange", resourceCulture);
            }
        }

        public static string InvalidDisconnectedCooperationDate {
            get {
                return ResourceManager.GetString("InvalidDisconnectedCooperationDate", resourceCulture);
            }
        }

        public static string InvalidRengeDate {
            get {
                return ResourceManager.GetString("InvalidRengeDate", resourceCulture);
            }
        }

        public static string InvalidWorkItemEndTime {
            get {
                return ResourceManager.GetString("InvalidWorkItemEndTime", resourceCulture);
            }
        }

        public static string InvalidWorkItemStartTime {
            get {
                return ResourceManager.GetString("InvalidWorkItemStartTime", resourceCulture);
            }
        }

        public static string ItemNotFound {
            get {
                return ResourceManager.GetString("ItemNotFound", resourceCulture);
            }
        }

        public static string LastTrafficFromAndToNotValid {
            get {
                return ResourceManager.GetString("LastTrafficFromAndToNotValid", resourceCulture);
            }
        }

        public static string LawVacationValidation {
            get {
                return ResourceManager.GetString("LawVacationValidation", resourceCulture);
            }
        }

        public static string MaxCount {
            get {
                return ResourceManager.GetString("MaxCount", resourceCulture);
            }
        }

        public static string MaxReportColumnWidth {
            get {
                return ResourceManager.GetString("MaxReportColumnWidth", resourceCulture);
            }
        }

        public static string Month {
            get {
                return ResourceManager.GetString("Month", resourceCulture);
            }
        }

        public static string MyApproved {
            get {
                return ResourceManager.GetString("MyApproved", resourceCulture);
            }
        }

        public static string MyRejcted {
            get {
                return ResourceManager.GetString("MyRejcted", resourceCulture);
            }
        }

        public static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }

        public static string NewDate {
            get {
                return ResourceManager.GetString("NewDate", resourceCulture);
            }
        }

        public static string NewTime {
            get {
                return ResourceManager.GetString("NewTime", resourceCulture);
            }
        }

        public static string NewWorkGroupStartDateMustBeforeCurrentWorkGroup {
            get {
                return ResourceManager.GetString("NewWorkGroupStartDateMustBeforeCurrentWorkGroup", resourceCulture);
            }
        }

        public static string NextButton {
            get {
                return ResourceManager.GetString("NextButton", resourceCulture);
            }
        }

        public static string NoChanges {
            get {
                return ResourceManager.GetString("NoChanges", resourceCulture);
            }
        }

        public static string NoShiftItemToCopyWorkItem {
            get {
                return ResourceManager.GetString("NoShiftItemToCopyWorkItem", resourceCulture);
            }
        }

        public static string NotEditDueToTrueSystemic {
            get {
                return ResourceManager.GetString("NotEditDueToTrueSystemic", resourceCulture);
            }
        }

        public static string NotIllegalKeywordsDueToUsed {
            get {
                return ResourceManager.GetString("NotIllegalKeywordsDueToUsed", resourceCulture);
            }
        }

        public static string PreviousPasswordNotEntere {
            get {
                return ResourceManager.GetString("PreviousPasswordNotEntere", resourceCulture);
            }
        }

        public static string RegisterDate {
            get {
                return ResourceManager.GetString("RegisterDate", resourceCulture);
            }
        }

        public static string RemoveException {
            get {
                return ResourceManager.GetString("RemoveException", resourceCulture);
            }
        }

        public static string RemoveFailure {
            get {
                return ResourceManager.GetString("RemoveFailure", resourceCulture);
            }
        }

        public static string RemoveFullUserFailedHasRequest {
            get {
                return ResourceManager.GetString("RemoveFullUserFailedHasRequest", resourceCulture);
            }
        }

        public static string RepeatlyPasswordIsDifference {
            get {
                return ResourceManager.GetString("RepeatlyPasswordIsDifference", resourceCulture);
            }
        }

        public static string RequestConflictsError {
            get {
                return ResourceManager.GetString("RequestConflictsError", resourceCulture);
            }
        }

        public static string RequestDate {
            get {
                return ResourceManager.GetString("RequestDate", resourceCulture);
            }
        }

        public static string RequestEditNotAllowed {
            get {
                return ResourceManager.GetString("RequestEditNotAllowed", resourceCulture);
            }
        }

        public static string RequestTarget {
            get {
                return ResourceManager.GetString("RequestTarget", resourceCulture);
            }
        }

        public static string RequestType {
            get {
                return ResourceManager.GetString("RequestType", resourceCulture);
            }
        }

        public static string RequestWarningConflict {
            get {
                return ResourceManager.GetString("RequestWarningConflict", resourceCulture);
            }
        }

        public static string Reseting {
            get {
                return ResourceManager.GetString("Reseting", resourceCulture);
            }
        }

        public static string RestWorkitemMustBetweenDutyWorkItem {
            get {
                return ResourceManager.GetString("RestWorkitemMustBetweenDutyWorkItem", resourceCulture);
            }
        }

        public static string Revoke {
            get {
                return ResourceManager.GetString("Revoke", resourceCulture);
            }
        }

        public static string RevokeRefer {
            get {
                return ResourceManager.GetString("RevokeRefer", resourceCulture);
            }
        }

        public static string RevokeReject {
            get {
                return ResourceManager.GetString("RevokeReject", resourceCulture);
            }
        }

        public static string RevokeVerify {
            get {
                return ResourceManager.GetString("RevokeVerify", resourceCulture);
            }
        }

        public static string RootPositionCannotDelegate {
            get {
                return ResourceManager.GetString("RootPositionCannotDelegate", resourceCulture);
            }
        }

        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }

        public static string SearchDontHaveResult {
            get {
                return ResourceManager.GetString("SearchDontHaveResult", resourceCulture);
            }
        }

        public static string SelectedStatusIsCurrentStatus {
            get {
                return ResourceManager.GetString("SelectedStatusIsCurrentStatus", resourceCulture);
            }
        }

        public static string SelectedWorkDayIsMismatch {
            get {
                return ResourceManager.GetString("SelectedWorkDayIsMismatch", resourceCulture);
            }
        }

        public static string SettingPersonelCodeLengthValidate {
            get {
                return ResourceManager.GetString("SettingPersonelCodeLengthValidate", resourceCulture);
            }
        }

        public static string ShiftTimeValueNotInRange {
            get {
                return ResourceManager.GetString("ShiftTimeValueNotInRange", resourceCulture);
            }
        }

        public static string SomeUsersEmploymentStartDateLessThanApplicationStartDate {
            get {
                return ResourceManager.GetString("SomeUsersEmploymentStartDateLessThanApplicationStartDate", resourceCulture);
            }
        }

        public static string StartDate_ {
            get {
                return ResourceManager.GetString("StartDate_", resourceCulture);
            }
        }

        public static string StartTime_ {
            get {
                return ResourceManager.GetString("StartTime_", resourceCulture);
            }
        }

        public static string SumReportColumnWidth {
            get {
                return ResourceManager.GetString("SumReportColumnWidth", resourceCulture);
            }
        }

        public static string TheFirstWorkdayStartTimeAndLastWokdayEndTimeMismatches {
            get {
                return ResourceManager.GetString("TheFirstWorkdayStartTimeAndLastWokdayEndTimeMismatches", resourceCulture);
            }
        }

        public static string TheWorkDaysWorkItemsWillBeRemovedAreYouSure {
            get {
                return ResourceManager.GetString("TheWorkDaysWorkItemsWillBeRemovedAreYouSure", resourceCulture);
            }
        }

        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }

        public static string TimeMustBeLessThanNow {
            get {
                return ResourceManager.GetString("TimeMustBeLessThanNow", resourceCulture);
            }
        }

        public static string Tools {
            get {
                return ResourceManager.GetString("Tools", resourceCulture);
            }
        }

        public static string TrafficReceived {
            get {
                return ResourceManager.GetString("TrafficReceived", resourceCulture);
            }
        }

        public static string TransportService {
            get {
                return ResourceManager.GetString("TransportService", resourceCulture);
            }
        }

        public static string UnableToRemoveIsMandatory {
            get {
                return ResourceManager.GetString("UnableToRemoveIsMandatory", resourceCulture);
            }
        }

        public static string Unapproved {
            get {
                return ResourceManager.GetString("Unapproved", resourceCulture);
            }
        }

        public static string Unsuccessful {
            get {
                return ResourceManager.GetString("Unsuccessful", resourceCulture);
            }
        }

        public static string UpdateException {
            get {
                return ResourceManager.GetString("UpdateException", resourceCulture);
            }
        }

        public static string UploadingFileMustBeLessThan1MB {
            get {
                return ResourceManager.GetString("UploadingFileMustBeLessThan1MB", resourceCulture);
            }
        }

        public static string UserIsNotInService {
            get {
                return ResourceManager.GetString("UserIsNotInService", resourceCulture);
            }
        }

        public static string UserPersonelCodeLengthValidate {
            get {
                return ResourceManager.GetString("UserPersonelCodeLengthValidate", resourceCulture);
            }
        }

        public static string UserShiftDutyDaysInHoliday {
            get {
                return ResourceManager.GetString("UserShiftDutyDaysInHoliday", resourceCulture);
            }
        }

        public static string UserShiftStartDateIsLessThanUserEmploymentStartDate {
            get {
                return ResourceManager.GetString("UserShiftStartDateIsLessThanUserEmploymentStartDate", resourceCulture);
            }
        }

        public static string VerifyRequestEditNotAllowed {
            get {
                return ResourceManager.GetString("VerifyRequestEditNotAllowed", resourceCulture);
            }
        }

        public static string WaitMessage {
            get {
                return ResourceManager.GetString("WaitMessage", resourceCulture);
            }
        }

        public static string WorkGroup {
            get {
                return ResourceManager.GetString("WorkGroup", resourceCulture);
            }
        }

        public static string WorkGroupShiftStartDateLessThanApplicationStartDate {
            get {
                return ResourceManager.GetString("WorkGroupShiftStartDateLessThanApplicationStartDate", resourceCulture);
            }
        }

        public static string WorkGroup_ {
            get {
                return ResourceManager.GetString("WorkGroup_", resourceCulture);
            }
        }

        public static string WorkItemOverlapWithExisting {
            get {
                return ResourceManager.GetString("WorkItemOverlapWithExisting", resourceCulture);
            }
        }

        public static string YouAreDelegated {
            get {
                return ResourceManager.GetString("YouAreDelegated", resourceCulture);
            }
        }
    }
}

namespace Minolin.Time.TextResource {
    public partial class Resources {

        public static string ReportFileCreationError {
            get {
                return ResourceManager.GetString("ReportFileCreationError", resourceCulture);
            }
        }

        public static string InvalidProcessDataInDateRange {
            get {
                return ResourceManager.GetString("InvalidProcessDataInDateRange", resourceCulture);
            }
        }
    }
}

namespace Minolin.Time.TextResource {
    public partial class Resources {

        public static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }

        public static string InvalidSerial {
            get {
                return ResourceManager.GetString("InvalidSerial", resourceCulture);
            }
        }

        public static string SoftwareCannotActivateTryLater {
            get {
                return ResourceManager.GetString("SoftwareCannotActivateTryLater", resourceCulture);
            }
        }

        public static string KeyNotActivated {
            get {
                return ResourceManager.GetString("KeyNotActivated", resourceCulture);
            }
        }

        public static string SActivation {
            get {
                return ResourceManager.GetString("SActivation", resourceCulture);
            }
        }

        public static string SMSOrIVRSystemActivation {
            get {
                return ResourceManager.GetString("SMSOrIVRSystemActivation", resourceCulture);
            }
        }

        public static string Next {
            get {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }

        public static string ActivationMode {
            get {
                return ResourceManager.GetString("ActivationMode", resourceCulture);
            }
        }

        public static string ProductLimitationNames {
            get {
                return ResourceManager.GetString("ProductLimitationNames", resourceCulture);
            }
        }

        public static string ProductAbilityNames {
            get {
                return ResourceManager.GetString("ProductAbilityNames", resourceCulture);
            }
        }

        public static string CreateRegisteryProcessFails {
            get {
                return ResourceManager.GetString("CreateRegisteryProcessFails", resourceCulture);
            }
        }
    

        public static string ConcurrentOperation {
            get {
                return ResourceManager.GetString("ConcurrentOperation", resourceCulture);
            }
        }

        public static string Done {
            get {
                return ResourceManager.GetString("Done", resourceCulture);
            }
        }

        public static string FileIsCurrupted {
            get {
                return ResourceManager.GetString("FileIsCurrupted", resourceCulture);
            }
        }

        public static string NoTrafficToImport {
            get {
                return ResourceManager.GetString("NoTrafficToImport", resourceCulture);
            }
        }

        public static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }

        public static string UnknownUser {
            get {
                return ResourceManager.GetString("UnknownUser", resourceCulture);
            }
        }

        public static string UserMonitorTrafficRegisterFailed {
            get {
                return ResourceManager.GetString("UserMonitorTrafficRegisterFailed", resourceCulture);
            }
        }
    

        public static string StartDateYearAndCalendarYearMustBeSame {
            get {
                return ResourceManager.GetString("StartDateYearAndCalendarYearMustBeSame", resourceCulture);
            }
        }

        public static string WorkGroupWithoutCalendarWarning {
            get {
                return ResourceManager.GetString("WorkGroupWithoutCalendarWarning", resourceCulture);
            }
        }

        public static string CannotEditCalendarStartDateToOtherYear {
            get {
                return ResourceManager.GetString("CannotEditCalendarStartDateToOtherYear", resourceCulture);
            }
        }

        public static string CalendarYearIsLessThanApplicationStartDateYear {
            get {
                return ResourceManager.GetString("CalendarYearIsLessThanApplicationStartDateYear", resourceCulture);
            }
        }

        public static string CalendarSavedWithoutAnyHoliday {
            get {
                return ResourceManager.GetString("CalendarSavedWithoutAnyHoliday", resourceCulture);
            }
        }

        public static string ConfirmEditCalendarWithWorkGroup {
            get {
                return ResourceManager.GetString("ConfirmEditCalendarWithWorkGroup", resourceCulture);
            }
        }

        public static string UnableToAddWorkGroupProfileBeforeFirst {
            get {
                return ResourceManager.GetString("UnableToAddWorkGroupProfileBeforeFirst", resourceCulture);
            }
        }

        public static string UnableToRemoveFirstWorkGroupProfile {
            get {
                return ResourceManager.GetString("UnableToRemoveFirstWorkGroupProfile", resourceCulture);
            }
        }

        public static string AdminFirstName {
            get {
                return ResourceManager.GetString("AdminFirstName", resourceCulture);
            }
        }

        public static string AdminLastName {
            get {
                return ResourceManager.GetString("AdminLastName", resourceCulture);
            }
        }

        public static string Announcements {
            get {
                return ResourceManager.GetString("Announcements", resourceCulture);
            }
        }

        public static string Calendars {
            get {
                return ResourceManager.GetString("Calendars", resourceCulture);
            }
        }

        public static string Cards {
            get {
                return ResourceManager.GetString("Cards", resourceCulture);
            }
        }

        public static string Devices {
            get {
                return ResourceManager.GetString("Devices", resourceCulture);
            }
        }

        public static string DynamicReport {
            get {
                return ResourceManager.GetString("DynamicReport", resourceCulture);
            }
        }

        public static string Home {
            get {
                return ResourceManager.GetString("Home", resourceCulture);
            }
        }

        public static string LocalDateAndServerDateIsMissmatch {
            get {
                return ResourceManager.GetString("LocalDateAndServerDateIsMissmatch", resourceCulture);
            }
        }

        public static string Requests {
            get {
                return ResourceManager.GetString("Requests", resourceCulture);
            }
        }

        public static string SelfTraffics {
            get {
                return ResourceManager.GetString("SelfTraffics", resourceCulture);
            }
        }

        public static string SignOutConfirmation {
            get {
                return ResourceManager.GetString("SignOutConfirmation", resourceCulture);
            }
        }

        public static string SignOutDueToNetworkProblem {
            get {
                return ResourceManager.GetString("SignOutDueToNetworkProblem", resourceCulture);
            }
        }

        public static string SigningIn {
            get {
                return ResourceManager.GetString("SigningIn", resourceCulture);
            }
        }

        public static string TrafficMonitoring {
            get {
                return ResourceManager.GetString("TrafficMonitoring", resourceCulture);
            }
        }

        public static string Traffics {
            get {
                return ResourceManager.GetString("Traffics", resourceCulture);
            }
        }

        public static string Users {
            get {
                return ResourceManager.GetString("Users", resourceCulture);
            }
        }

        public static string WorkGroups {
            get {
                return ResourceManager.GetString("WorkGroups", resourceCulture);
            }
        }

        public static string WorkShifts {
            get {
                return ResourceManager.GetString("WorkShifts", resourceCulture);
            }
        }

        public static string WizardNotCompletedAllSection {
            get {
                return ResourceManager.GetString("WizardNotCompletedAllSection", resourceCulture);
            }
        }

        public static string UserStatuses {
            get {
                return ResourceManager.GetString("UserStatuses", resourceCulture);
            }
        }

        public static string EmploymentStatuses {
            get {
                return ResourceManager.GetString("EmploymentStatuses", resourceCulture);
            }
        }

        public static string RoleTypes {
            get {
                return ResourceManager.GetString("RoleTypes", resourceCulture);
            }
        }

        public static string DeviceConnectionStatus {
            get {
                return ResourceManager.GetString("DeviceConnectionStatus", resourceCulture);
            }
        }

        public static string RequestTypes {
            get {
                return ResourceManager.GetString("RequestTypes", resourceCulture);
            }
        }

        public static string RequestSubTypes {
            get {
                return ResourceManager.GetString("RequestSubTypes", resourceCulture);
            }
        }

        public static string PresenceTrafficStatuses {
            get {
                return ResourceManager.GetString("PresenceTrafficStatuses", resourceCulture);
            }
        }

        public static string WeekDays {
            get {
                return ResourceManager.GetString("WeekDays", resourceCulture);
            }
        }

        public static string DayStatuses {
            get {
                return ResourceManager.GetString("DayStatuses", resourceCulture);
            }
        }

        public static string AnnouncementStates {
            get {
                return ResourceManager.GetString("AnnouncementStates", resourceCulture);
            }
        }

        public static string AnnouncementTypes {
            get {
                return ResourceManager.GetString("AnnouncementTypes", resourceCulture);
            }
        }

        public static string RequestCategories {
            get {
                return ResourceManager.GetString("RequestCategories", resourceCulture);
            }
        }

        public static string TrafficTypes {
            get {
                return ResourceManager.GetString("TrafficTypes", resourceCulture);
            }
        }

        public static string MessageBoxButtons {
            get {
                return ResourceManager.GetString("MessageBoxButtons", resourceCulture);
            }
        }

        public static string YearMonths {
            get {
                return ResourceManager.GetString("YearMonths", resourceCulture);
            }
        }

        public static string EmploymentActionActive {
            get {
                return ResourceManager.GetString("EmploymentActionActive", resourceCulture);
            }
        }

        public static string EmploymentActionEnded {
            get {
                return ResourceManager.GetString("EmploymentActionEnded", resourceCulture);
            }
        }

        public static string EmploymentActionSuspended {
            get {
                return ResourceManager.GetString("EmploymentActionSuspended", resourceCulture);
            }
        }

        public static string InvalidUserNames {
            get {
                return ResourceManager.GetString("InvalidUserNames", resourceCulture);
            }
        }
    }
}
