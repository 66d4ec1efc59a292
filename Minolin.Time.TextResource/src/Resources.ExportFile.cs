/*
 * Exposes localized text as static read-only properties of the Resources class. Each getter passes
 * a fixed key to the shared ResourceManager and asks for it in resourceCulture. Nothing is cached
 * at property level, so each read is a new lookup and the culture in effect at that moment decides
 * the text. The key literal is the only link to the resource entry: renaming a property leaves the
 * lookup intact, but changing a key string makes that property return null. The properties do not
 * depend on each other and can be read in any order or from any thread.
 */
namespace Minolin.Time.TextResource {
    public partial class Resources {

        /// <summary>
        /// Returns the entry stored under NotRemovedCardIsUsed for resourceCulture. If no culture
        /// in the fallback chain holds that key, ResourceManager.GetString returns null instead of
        /// throwing, so code that formats, concatenates or measures the result should be ready for
        /// null.
        /// </summary>
        public static string NotRemovedCardIsUsed {
            get {
                return ResourceManager.GetString("NotRemovedCardIsUsed", resourceCulture);
            }
        }

        /// <summary>
        /// The lookup tries resourceCulture, then its parent cultures, then the neutral resources.
        /// A language that lacks this entry therefore shows the neutral text instead of failing.
        /// </summary>
        public static string NotRemovedDueToStatus {
            get {
                return ResourceManager.GetString("NotRemovedDueToStatus", resourceCulture);
            }
        }

        /// <summary>
        /// Key matching is exact and, unless ResourceManager.IgnoreCase has been set,
        /// case-sensitive. This literal must match the resource entry name character for character.
        /// </summary>
        public static string NotRemovedDueToUsed {
            get {
                return ResourceManager.GetString("NotRemovedDueToUsed", resourceCulture);
            }
        }

        /// <summary>
        /// When resourceCulture is null, GetString resolves against the calling thread's
        /// CultureInfo.CurrentUICulture. Two threads with different UI cultures can then read
        /// different text from this same property.
        /// </summary>
        public static string NotRemovedDueToWork {
            get {
                return ResourceManager.GetString("NotRemovedDueToWork", resourceCulture);
            }
        }

        /// <summary>
        /// GetString throws InvalidOperationException if the NotRemovedRevokedOrLostCard entry
        /// exists but holds a non-string value, so this resource has to stay a plain string entry.
        /// </summary>
        public static string NotRemovedRevokedOrLostCard {
            get {
                return ResourceManager.GetString("NotRemovedRevokedOrLostCard", resourceCulture);
            }
        }

        /// <summary>
        /// The key NotRemoveDueToTrueSystemic is a separate entry from NotRempvedDueToSystemic
        /// below, and each getter reads only its own. Changing either literal without renaming its
        /// resource entry makes that property return null.
        /// </summary>
        public static string NotRemoveDueToTrueSystemic {
            get {
                return ResourceManager.GetString("NotRemoveDueToTrueSystemic", resourceCulture);
            }
        }

        /// <summary>
        /// The literal NotRempvedDueToSystemic is compared exactly as written. The property name
        /// and the key are spelled the same way, and both must stay in step with the resource entry
        /// for the lookup to find it.
        /// </summary>
        public static string NotRempvedDueToSystemic {
            get {
                return ResourceManager.GetString("NotRempvedDueToSystemic", resourceCulture);
            }
        }

        /// <summary>
        /// Reads NotUpdatedDueToLongEmploymentName, which is separate from the organization variant
        /// below. Each language file must supply both keys for the two messages to differ by
        /// culture.
        /// </summary>
        public static string NotUpdatedDueToLongEmploymentName {
            get {
                return ResourceManager.GetString("NotUpdatedDueToLongEmploymentName", resourceCulture);
            }
        }

        /// <summary>
        /// Same getter shape as the employment variant above, but bound to the key
        /// NotUpdatedDueToLongOrganizationName. A translation added for one of the pair does not
        /// fill the other.
        /// </summary>
        public static string NotUpdatedDueToLongOrganizationName {
            get {
                return ResourceManager.GetString("NotUpdatedDueToLongOrganizationName", resourceCulture);
            }
        }

        public static string NoUserInUpperPositions {
            get {
                return ResourceManager.GetString("NoUserInUpperPositions", resourceCulture);
            }
        }

        /// <summary>
        /// A lookup that misses yields null, not an empty string. Callers that test for blank text
        /// with IsNullOrEmpty treat a missing NoUserToUnassign entry and an empty one the same way.
        /// </summary>
        public static string NoUserToUnassign {
            get {
                return ResourceManager.GetString("NoUserToUnassign", resourceCulture);
            }
        }

        /// <summary>
        /// Returns whatever the NoValue entry holds, which can be an empty string. An empty entry
        /// gives empty text, while a missing entry gives null.
        /// </summary>
        public static string NoValue {
            get {
                return ResourceManager.GetString("NoValue", resourceCulture);
            }
        }

        /// <summary>
        /// The key NoVerfiedChildbirthRequest is matched as written. The comparison is on the
        /// literal only, so an entry spelled any other way is not found.
        /// </summary>
        public static string NoVerfiedChildbirthRequest {
            get {
                return ResourceManager.GetString("NoVerfiedChildbirthRequest", resourceCulture);
            }
        }

        /// <summary>
        /// Follows the same spelling pattern as NoVerfiedChildbirthRequest above. The literal
        /// NoVerfiedDailyMissionRequest must match its resource entry exactly for the lookup to
        /// succeed.
        /// </summary>
        public static string NoVerfiedDailyMissionRequest {
            get {
                return ResourceManager.GetString("NoVerfiedDailyMissionRequest", resourceCulture);
            }
        }

        public static string NoWorkGroupProfileWasDefined {
            get {
                return ResourceManager.GetString("NoWorkGroupProfileWasDefined", resourceCulture);
            }
        }

        public static string NoWorkItemToCopy {
            get {
                return ResourceManager.GetString("NoWorkItemToCopy", resourceCulture);
            }
        }

        /// <summary>
        /// Reads the entry OccuringInterval exactly as spelled in the literal. Resource editors
        /// must use this same key name for the text to be picked up.
        /// </summary>
        public static string OccuringInterval {
            get {
                return ResourceManager.GetString("OccuringInterval", resourceCulture);
            }
        }

        /// <summary>
        /// Even a short entry such as Of goes through a full ResourceManager lookup on every
        /// access. ResourceManager keeps loaded resource sets cached, so repeated reads cost a
        /// table lookup rather than a reload, but a hot loop can still read the value once into a
        /// local.
        /// </summary>
        public static string Of {
            get {
                return ResourceManager.GetString("Of", resourceCulture);
            }
        }

        /// <summary>
        /// Office and Office_ are two separate keys, and the trailing underscore is part of the
        /// key. Each can carry different text, and neither falls back to the other when one is
        /// missing.
        /// </summary>
        public static string Office {
            get {
                return ResourceManager.GetString("Office", resourceCulture);
            }
        }

        /// <summary>
        /// The underscored key Office_ has its own entry per culture. If only Office is translated
        /// for a culture, this property falls back through the culture chain for Office_ alone.
        /// </summary>
        public static string Office_ {
            get {
                return ResourceManager.GetString("Office_", resourceCulture);
            }
        }

        /// <summary>
        /// Reads OfficeDefine through the same path as its neighbours. Culture selection comes only
        /// from resourceCulture or, when that is null, from the current UI culture.
        /// </summary>
        public static string OfficeDefine {
            get {
                return ResourceManager.GetString("OfficeDefine", resourceCulture);
            }
        }

        public static string OfficeList {
            get {
                return ResourceManager.GetString("OfficeList", resourceCulture);
            }
        }

        public static string OfficesName {
            get {
                return ResourceManager.GetString("OfficesName", resourceCulture);
            }
        }

        /// <summary>
        /// OfficialHolidayCoefficient, OfficialHolidayCoefficient_ and
        /// OfficialHolidayCoefficientGrid are three independent keys. Editing the text of one
        /// leaves the other two unchanged.
        /// </summary>
        public static string OfficialHolidayCoefficient {
            get {
                return ResourceManager.GetString("OfficialHolidayCoefficient", resourceCulture);
            }
        }

        /// <summary>
        /// The trailing underscore is part of the key OfficialHolidayCoefficient_. The lookup does
        /// not strip it or try the plain key as a fallback.
        /// </summary>
        public static string OfficialHolidayCoefficient_ {
            get {
                return ResourceManager.GetString("OfficialHolidayCoefficient_", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up OfficialHolidayCoefficientGrid, the third member of the coefficient trio, with
        /// no link to the other two beyond the shared key prefix.
        /// </summary>
        public static string OfficialHolidayCoefficientGrid {
            get {
                return ResourceManager.GetString("OfficialHolidayCoefficientGrid", resourceCulture);
            }
        }

        /// <summary>
        /// Offset and Offset_ below read separate entries. Which property a caller binds to decides
        /// which text appears.
        /// </summary>
        public static string Offset {
            get {
                return ResourceManager.GetString("Offset", resourceCulture);
            }
        }

        /// <summary>
        /// Reads the entry Offset_. When that entry is missing from every culture the result is
        /// null, even when plain Offset is present.
        /// </summary>
        public static string Offset_ {
            get {
                return ResourceManager.GetString("Offset_", resourceCulture);
            }
        }

        /// <summary>
        /// The key is the upper-case literal OK. With the default case-sensitive lookup, an entry
        /// named Ok or ok would not match.
        /// </summary>
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }

        /// <summary>
        /// OldDate and OldTime are separate entries. Each is resolved independently through the
        /// culture fallback chain.
        /// </summary>
        public static string OldDate {
            get {
                return ResourceManager.GetString("OldDate", resourceCulture);
            }
        }

        /// <summary>
        /// Reads OldTime. If resourceCulture names a specific culture such as a regional variant,
        /// the neutral-language parent is tried before the neutral resources.
        /// </summary>
        public static string OldTime {
            get {
                return ResourceManager.GetString("OldTime", resourceCulture);
            }
        }

        public static string OnBoard {
            get {
                return ResourceManager.GetString("OnBoard", resourceCulture);
            }
        }

        /// <summary>
        /// Reads OnCall. The property is static, so every caller in the process shares the same
        /// ResourceManager and resourceCulture for this lookup.
        /// </summary>
        public static string OnCall {
            get {
                return ResourceManager.GetString("OnCall", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text stored under OneColumnMustBeInExportFileAtLeast. The getter only
        /// fetches the text; it performs no check itself.
        /// </summary>
        public static string OneColumnMustBeInExportFileAtLeast {
            get {
                return ResourceManager.GetString("OneColumnMustBeInExportFileAtLeast", resourceCulture);
            }
        }

        /// <summary>
        /// Reads OnlineActivation with the same single GetString call as every other property here.
        /// No formatting or substitution is applied to the returned text.
        /// </summary>
        public static string OnlineActivation {
            get {
                return ResourceManager.GetString("OnlineActivation", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the entry OnlyCanRemoveLastWorkday as stored. Any placeholders inside the text
        /// are left for the caller to fill.
        /// </summary>
        public static string OnlyCanRemoveLastWorkday {
            get {
                return ResourceManager.GetString("OnlyCanRemoveLastWorkday", resourceCulture);
            }
        }

        public static string Operational {
            get {
                return ResourceManager.GetString("Operational", resourceCulture);
            }
        }

        /// <summary>
        /// Operator, Operators, OperatorList, OperatorInfo and OperatorEmployeeList each have their
        /// own key. A translation change to one does not carry over to the others.
        /// </summary>
        public static string Operator {
            get {
                return ResourceManager.GetString("Operator", resourceCulture);
            }
        }

        /// <summary>
        /// Reads OperatorAccessToControlPresencePanel. The long literal must match the resource
        /// entry name in full, because there is no partial or prefix matching.
        /// </summary>
        public static string OperatorAccessToControlPresencePanel {
            get {
                return ResourceManager.GetString("OperatorAccessToControlPresencePanel", resourceCulture);
            }
        }

        public static string OperatorEmployeeList {
            get {
                return ResourceManager.GetString("OperatorEmployeeList", resourceCulture);
            }
        }

        public static string OperatorInfo {
            get {
                return ResourceManager.GetString("OperatorInfo", resourceCulture);
            }
        }

        public static string OperatorList {
            get {
                return ResourceManager.GetString("OperatorList", resourceCulture);
            }
        }

        /// <summary>
        /// The plural key Operators is separate from Operator above. Choosing the wrong property
        /// changes the text shown, not just its grammatical number.
        /// </summary>
        public static string Operators {
            get {
                return ResourceManager.GetString("Operators", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up OperatorsCanGroupRequest for resourceCulture and passes the result straight
        /// through, null included.
        /// </summary>
        public static string OperatorsCanGroupRequest {
            get {
                return ResourceManager.GetString("OperatorsCanGroupRequest", resourceCulture);
            }
        }

        /// <summary>
        /// Reads OptionalHeader. If no resource set for any culture can be found at all, not just
        /// this key, GetString throws MissingManifestResourceException instead of returning null.
        /// </summary>
        public static string OptionalHeader {
            get {
                return ResourceManager.GetString("OptionalHeader", resourceCulture);
            }
        }

        /// <summary>
        /// The trailing underscore belongs to the key Ordering_, and the lookup uses that exact
        /// literal.
        /// </summary>
        public static string Ordering_ {
            get {
                return ResourceManager.GetString("Ordering_", resourceCulture);
            }
        }

        /// <summary>
        /// OrganChart and OrganizationChart below are separate keys. Each returns only its own
        /// entry, even when the two texts read the same in a given language.
        /// </summary>
        public static string OrganChart {
            get {
                return ResourceManager.GetString("OrganChart", resourceCulture);
            }
        }

        /// <summary>
        /// OrganChartView is independent of OrganizationalChartView further down. Both must be
        /// present in the resources for both properties to return text.
        /// </summary>
        public static string OrganChartView {
            get {
                return ResourceManager.GetString("OrganChartView", resourceCulture);
            }
        }

        /// <summary>
        /// Reads OrganCode. The result depends only on the key and the culture, never on any other
        /// property of this class.
        /// </summary>
        public static string OrganCode {
            get {
                return ResourceManager.GetString("OrganCode", resourceCulture);
            }
        }

        /// <summary>
        /// Organization and Organization_ are two entries. The plain and underscored forms can hold
        /// different text in each culture.
        /// </summary>
        public static string Organization {
            get {
                return ResourceManager.GetString("Organization", resourceCulture);
            }
        }

        /// <summary>
        /// Reads the underscored key Organization_. A missing entry here does not borrow the text
        /// of Organization.
        /// </summary>
        public static string Organization_ {
            get {
                return ResourceManager.GetString("Organization_", resourceCulture);
            }
        }

        public static string Organizational {
            get {
                return ResourceManager.GetString("Organizational", resourceCulture);
            }
        }

        /// <summary>
        /// The key OrganizationalChartView differs from OrganChartView and is looked up on its own.
        /// </summary>
        public static string OrganizationalChartView {
            get {
                return ResourceManager.GetString("OrganizationalChartView", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the entry OrganizationChart, which is kept apart from OrganChart above.
        /// </summary>
        public static string OrganizationChart {
            get {
                return ResourceManager.GetString("OrganizationChart", resourceCulture);
            }
        }

        public static string OrganizationsName {
            get {
                return ResourceManager.GetString("OrganizationsName", resourceCulture);
            }
        }

        /// <summary>
        /// OrganName and OrganName_ below read separate entries with separate translations.
        /// </summary>
        public static string OrganName {
            get {
                return ResourceManager.GetString("OrganName", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up the underscored key OrganName_ exactly as written.
        /// </summary>
        public static string OrganName_ {
            get {
                return ResourceManager.GetString("OrganName_", resourceCulture);
            }
        }

        /// <summary>
        /// Reads OrganPositionsTree for resourceCulture. When that culture lacks the entry, the
        /// parent cultures and then the neutral resources are tried.
        /// </summary>
        public static string OrganPositionsTree {
            get {
                return ResourceManager.GetString("OrganPositionsTree", resourceCulture);
            }
        }

        public static string OrgansList {
            get {
                return ResourceManager.GetString("OrgansList", resourceCulture);
            }
        }

        public static string OrganUserList {
            get {
                return ResourceManager.GetString("OrganUserList", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text under OrganWorkYearStart. The getter does no date handling, only a
        /// string lookup.
        /// </summary>
        public static string OrganWorkYearStart {
            get {
                return ResourceManager.GetString("OrganWorkYearStart", resourceCulture);
            }
        }

        /// <summary>
        /// Reads the underscored key OtherUserName_. The underscore is part of the entry name the
        /// resource file must use.
        /// </summary>
        public static string OtherUserName_ {
            get {
                return ResourceManager.GetString("OtherUserName_", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up OtherUsersLog. The result is a fresh string reference from ResourceManager on
        /// each read and is not stored by this class.
        /// </summary>
        public static string OtherUsersLog {
            get {
                return ResourceManager.GetString("OtherUsersLog", resourceCulture);
            }
        }

        /// <summary>
        /// OutCoefficient, OutCoefficient_ and OutCoefficientGrid are three unrelated keys as far
        /// as the lookup is concerned.
        /// </summary>
        public static string OutCoefficient {
            get {
                return ResourceManager.GetString("OutCoefficient", resourceCulture);
            }
        }

        /// <summary>
        /// The underscored key OutCoefficient_ is resolved on its own. It falls back only to other
        /// cultures' values of the same key.
        /// </summary>
        public static string OutCoefficient_ {
            get {
                return ResourceManager.GetString("OutCoefficient_", resourceCulture);
            }
        }

        /// <summary>
        /// Reads OutCoefficientGrid, the grid-titled member of the trio, under the same culture
        /// rules.
        /// </summary>
        public static string OutCoefficientGrid {
            get {
                return ResourceManager.GetString("OutCoefficientGrid", resourceCulture);
            }
        }

        /// <summary>
        /// Reads OutputFieldsList. Like every getter here it has no setter, so the text can change
        /// only through the resource entries or the culture used.
        /// </summary>
        public static string OutputFieldsList {
            get {
                return ResourceManager.GetString("OutputFieldsList", resourceCulture);
            }
        }

        /// <summary>
        /// Returns OutputTypes as stored for the resolved culture, with no trimming or case change.
        /// </summary>
        public static string OutputTypes {
            get {
                return ResourceManager.GetString("OutputTypes", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up OverlapInDateValues. The getter only supplies message text and does not compare
        /// any dates.
        /// </summary>
        public static string OverlapInDateValues {
            get {
                return ResourceManager.GetString("OverlapInDateValues", resourceCulture);
            }
        }

        /// <summary>
        /// OverWork_ and OverWorking_ below are two distinct underscored keys with independent
        /// entries.
        /// </summary>
        public static string OverWork_ {
            get {
                return ResourceManager.GetString("OverWork_", resourceCulture);
            }
        }

        /// <summary>
        /// Reads OverWorking_. If the entry is missing everywhere, the caller receives null.
        /// </summary>
        public static string OverWorking_ {
            get {
                return ResourceManager.GetString("OverWorking_", resourceCulture);
            }
        }

        /// <summary>
        /// PaddinCharTypes and PaddingCharTypes below differ by one letter and are separate keys.
        /// Which property a caller binds to decides which entry is read.
        /// </summary>
        public static string PaddinCharTypes {
            get {
                return ResourceManager.GetString("PaddinCharTypes", resourceCulture);
            }
        }

        /// <summary>
        /// Reads PaddingChar_. The underscore is part of the key, so it is a different entry from
        /// any plain PaddingChar.
        /// </summary>
        public static string PaddingChar_ {
            get {
                return ResourceManager.GetString("PaddingChar_", resourceCulture);
            }
        }

        /// <summary>
        /// The key PaddingCharTypes is resolved independently of PaddinCharTypes. A translation
        /// placed under one spelling does not serve the other.
        /// </summary>
        public static string PaddingCharTypes {
            get {
                return ResourceManager.GetString("PaddingCharTypes", resourceCulture);
            }
        }

        /// <summary>
        /// PaddingType_ and PaddingTypes below are separate entries despite sharing a prefix.
        /// </summary>
        public static string PaddingType_ {
            get {
                return ResourceManager.GetString("PaddingType_", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the entry PaddingTypes for resourceCulture, with the usual fallback to parent
        /// and neutral cultures.
        /// </summary>
        public static string PaddingTypes {
            get {
                return ResourceManager.GetString("PaddingTypes", resourceCulture);
            }
        }

        /// <summary>
        /// Reads Page. A caller that builds paging text must handle a null result if the entry is
        /// absent.
        /// </summary>
        public static string Page {
            get {
                return ResourceManager.GetString("Page", resourceCulture);
            }
        }

        public static string MinolinTimeAttendanceSoftware {
            get {
                return ResourceManager.GetString("MinolinTimeAttendanceSoftware", resourceCulture);
            }
        }

        /// <summary>
        /// Reads Parameter through the same GetString call used by every other getter here.
        /// </summary>
        public static string Parameter {
            get {
                return ResourceManager.GetString("Parameter", resourceCulture);
            }
        }

        /// <summary>
        /// Password_ is looked up with its underscore intact, apart from the other password
        /// messages below.
        /// </summary>
        public static string Password_ {
            get {
                return ResourceManager.GetString("Password_", resourceCulture);
            }
        }

        /// <summary>
        /// PasswordIsEmpty and PasswordIsMandatory below are two entries. Each can carry its own
        /// wording per culture.
        /// </summary>
        public static string PasswordIsEmpty {
            get {
                return ResourceManager.GetString("PasswordIsEmpty", resourceCulture);
            }
        }

        public static string PasswordIsMandatory {
            get {
                return ResourceManager.GetString("PasswordIsMandatory", resourceCulture);
            }
        }

        /// <summary>
        /// Reads PasswordMissmatches exactly as spelled in the literal. The resource entry must use
        /// this same name to be found.
        /// </summary>
        public static string PasswordMissmatches {
            get {
                return ResourceManager.GetString("PasswordMissmatches", resourceCulture);
            }
        }

        /// <summary>
        /// Inside the Resources class, an unqualified simple name Path binds to this static
        /// property before System.IO.Path, because member lookup checks the enclosing type first.
        /// Code added to this class that needs the file-path helpers must write System.IO.Path.
        /// </summary>
        public static string Path {
            get {
                return ResourceManager.GetString("Path", resourceCulture);
            }
        }

        /// <summary>
        /// Path_ is a separate key from Path. The underscore keeps the two entries apart.
        /// </summary>
        public static string Path_ {
            get {
                return ResourceManager.GetString("Path_", resourceCulture);
            }
        }

        /// <summary>
        /// Pending and PendingVerification below are distinct keys and do not fall back to each
        /// other.
        /// </summary>
        public static string Pending {
            get {
                return ResourceManager.GetString("Pending", resourceCulture);
            }
        }

        public static string PendingVerification {
            get {
                return ResourceManager.GetString("PendingVerification", resourceCulture);
            }
        }

        /// <summary>
        /// Reads Periodically for the resolved culture. The getter involves no scheduling logic.
        /// </summary>
        public static string Periodically {
            get {
                return ResourceManager.GetString("Periodically", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up PeriodicalShiftItem. The key literal and the property name are identical, as in
        /// every getter here.
        /// </summary>
        public static string PeriodicalShiftItem {
            get {
                return ResourceManager.GetString("PeriodicalShiftItem", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the entry PersonalChangeStatus unchanged from the resource set.
        /// </summary>
        public static string PersonalChangeStatus {
            get {
                return ResourceManager.GetString("PersonalChangeStatus", resourceCulture);
            }
        }

        /// <summary>
        /// PersonelCodeIsOutOfRange, PersonelFirstNameIsOutOfRange and PersonelLastNameIsOutOfRange
        /// share one naming pattern. Each is still a separate lookup that must match its entry
        /// exactly.
        /// </summary>
        public static string PersonelCodeIsOutOfRange {
            get {
                return ResourceManager.GetString("PersonelCodeIsOutOfRange", resourceCulture);
            }
        }

        public static string PersonelFirstNameIsOutOfRange {
            get {
                return ResourceManager.GetString("PersonelFirstNameIsOutOfRange", resourceCulture);
            }
        }

        public static string PersonelLastNameIsOutOfRange {
            get {
                return ResourceManager.GetString("PersonelLastNameIsOutOfRange", resourceCulture);
            }
        }

        /// <summary>
        /// Personnel, PersonnelCode, PersonnelCount and the other Personnel-prefixed keys are each
        /// read on their own. There is no shared prefix lookup.
        /// </summary>
        public static string Personnel {
            get {
                return ResourceManager.GetString("Personnel", resourceCulture);
            }
        }

        public static string PersonnelCode {
            get {
                return ResourceManager.GetString("PersonnelCode", resourceCulture);
            }
        }

        /// <summary>
        /// Reads PersonnelCode_. The underscored form is independent of PersonnelCode above.
        /// </summary>
        public static string PersonnelCode_ {
            get {
                return ResourceManager.GetString("PersonnelCode_", resourceCulture);
            }
        }

        public static string PersonnelCount {
            get {
                return ResourceManager.GetString("PersonnelCount", resourceCulture);
            }
        }

        /// <summary>
        /// PersonnelList and PersonnelsList below are two keys one letter apart, and each property
        /// returns only its own entry.
        /// </summary>
        public static string PersonnelList {
            get {
                return ResourceManager.GetString("PersonnelList", resourceCulture);
            }
        }

        /// <summary>
        /// Looks up PersonnelsList exactly. It is not an alias of PersonnelList.
        /// </summary>
        public static string PersonnelsList {
            get {
                return ResourceManager.GetString("PersonnelsList", resourceCulture);
            }
        }

        public static string PersonnelStatus {
            get {
                return ResourceManager.GetString("PersonnelStatus", resourceCulture);
            }
        }

        /// <summary>
        /// PersonnelStatus_ is read separately from PersonnelStatus. Both entries need a
        /// translation in each culture that should show distinct text.
        /// </summary>
        public static string PersonnelStatus_ {
            get {
                return ResourceManager.GetString("PersonnelStatus_", resourceCulture);
            }
        }

        public static string PersonnelSum {
            get {
                return ResourceManager.GetString("PersonnelSum", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text under PhoneNumbersLengthOutOfRange. The getter checks no phone number
        /// itself.
        /// </summary>
        public static string PhoneNumbersLengthOutOfRange {
            get {
                return ResourceManager.GetString("PhoneNumbersLengthOutOfRange", resourceCulture);
            }
        }

        /// <summary>
        /// Reads PleaseChoiceRole exactly as spelled in the literal, matched against the resource
        /// entry name.
        /// </summary>
        public static string PleaseChoiceRole {
            get {
                return ResourceManager.GetString("PleaseChoiceRole", resourceCulture);
            }
        }

        public static string PleaseDefineDeviceType {
            get {
                return ResourceManager.GetString("PleaseDefineDeviceType", resourceCulture);
            }
        }

        /// <summary>
        /// PleaseDefineOrganizationInOrganizationInformation and
        /// PleaseDefineZoneInOrganizationInformation are long keys. Any change to a single
        /// character in either breaks its lookup.
        /// </summary>
        public static string PleaseDefineOrganizationInOrganizationInformation {
            get {
                return ResourceManager.GetString("PleaseDefineOrganizationInOrganizationInformation", resourceCulture);
            }
        }

        public static string PleaseDefineZone {
            get {
                return ResourceManager.GetString("PleaseDefineZone", resourceCulture);
            }
        }

        public static string PleaseDefineZoneInOrganizationInformation {
            get {
                return ResourceManager.GetString("PleaseDefineZoneInOrganizationInformation", resourceCulture);
            }
        }

        public static string PleaseEnterAccessTemplateName {
            get {
                return ResourceManager.GetString("PleaseEnterAccessTemplateName", resourceCulture);
            }
        }

        /// <summary>
        /// Reads PleaseEnterAllRequiredContents. As with the other prompts, a missing entry yields
        /// null, which a message box or label would show as blank.
        /// </summary>
        public static string PleaseEnterAllRequiredContents {
            get {
                return ResourceManager.GetString("PleaseEnterAllRequiredContents", resourceCulture);
            }
        }

        public static string PleaseEnterAnnouncementContent {
            get {
                return ResourceManager.GetString("PleaseEnterAnnouncementContent", resourceCulture);
            }
        }

        public static string PleaseEnterBugContent {
            get {
                return ResourceManager.GetString("PleaseEnterBugContent", resourceCulture);
            }
        }

        public static string PleaseEnterCaptcha {
            get {
                return ResourceManager.GetString("PleaseEnterCaptcha", resourceCulture);
            }
        }

        public static string PleaseEnterCardSerial {
            get {
                return ResourceManager.GetString("PleaseEnterCardSerial", resourceCulture);
            }
        }

        public static string PleaseEnterContent {
            get {
                return ResourceManager.GetString("PleaseEnterContent", resourceCulture);
            }
        }

        public static string PleaseEnterCorrectParameter {
            get {
                return ResourceManager.GetString("PleaseEnterCorrectParameter", resourceCulture);
            }
        }

        public static string PleaseEnterDate {
            get {
                return ResourceManager.GetString("PleaseEnterDate", resourceCulture);
            }
        }

        /// <summary>
        /// PleaseEnterDeviceIP and PleaseEnterDevicePort are separate prompts. The case of IP in
        /// the key must match the entry.
        /// </summary>
        public static string PleaseEnterDeviceIP {
            get {
                return ResourceManager.GetString("PleaseEnterDeviceIP", resourceCulture);
            }
        }

        public static string PleaseEnterDevicePort {
            get {
                return ResourceManager.GetString("PleaseEnterDevicePort", resourceCulture);
            }
        }

        public static string PleaseEnterDisconnectedCooperationDate {
            get {
                return ResourceManager.GetString("PleaseEnterDisconnectedCooperationDate", resourceCulture);
            }
        }

        public static string PleaseEnterDuration {
            get {
                return ResourceManager.GetString("PleaseEnterDuration", resourceCulture);
            }
        }

        /// <summary>
        /// Reads PleaseEntereDetailOfAnnouncement with the literal exactly as written, extra letter
        /// included. Only an entry with that same name is found.
        /// </summary>
        public static string PleaseEntereDetailOfAnnouncement {
            get {
                return ResourceManager.GetString("PleaseEntereDetailOfAnnouncement", resourceCulture);
            }
        }

        public static string PleaseEnterEmploymentEndDate {
            get {
                return ResourceManager.GetString("PleaseEnterEmploymentEndDate", resourceCulture);
            }
        }

        public static string PleaseEnterEmploymentStartDate {
            get {
                return ResourceManager.GetString("PleaseEnterEmploymentStartDate", resourceCulture);
            }
        }

        public static string PleaseEnterEncryptionKey {
            get {
                return ResourceManager.GetString("PleaseEnterEncryptionKey", resourceCulture);
            }
        }

        public static string PleaseEnterEndDate {
            get {
                return ResourceManager.GetString("PleaseEnterEndDate", resourceCulture);
            }
        }

        public static string PleaseEnterEndTime {
            get {
                return ResourceManager.GetString("PleaseEnterEndTime", resourceCulture);
            }
        }

        public static string PleaseEnterFirstName {
            get {
                return ResourceManager.GetString("PleaseEnterFirstName", resourceCulture);
            }
        }

        public static string PleaseEnterHour {
            get {
                return ResourceManager.GetString("PleaseEnterHour", resourceCulture);
            }
        }

        public static string PleaseEnterKeyWord {
            get {
                return ResourceManager.GetString("PleaseEnterKeyWord", resourceCulture);
            }
        }

        public static string PleaseEnterLastName {
            get {
                return ResourceManager.GetString("PleaseEnterLastName", resourceCulture);
            }
        }

        public static string PleaseEnterName {
            get {
                return ResourceManager.GetString("PleaseEnterName", resourceCulture);
            }
        }

        /// <summary>
        /// PleaseEnterNameForAllEmployment and PleaseEnterNameForAllOrganizations below are
        /// independent entries.
        /// </summary>
        public static string PleaseEnterNameForAllEmployment {
            get {
                return ResourceManager.GetString("PleaseEnterNameForAllEmployment", resourceCulture);
            }
        }

        public static string PleaseEnterNameForAllOrganizations {
            get {
                return ResourceManager.GetString("PleaseEnterNameForAllOrganizations", resourceCulture);
            }
        }

        public static string PleaseEnterOrganizationName {
            get {
                return ResourceManager.GetString("PleaseEnterOrganizationName", resourceCulture);
            }
        }

        /// <summary>
        /// PleaseEnterPaddingChar prompts for typed input, while PleaseSelectPaddingChar further
        /// down is a separate key for a selection prompt.
        /// </summary>
        public static string PleaseEnterPaddingChar {
            get {
                return ResourceManager.GetString("PleaseEnterPaddingChar", resourceCulture);
            }
        }

        public static string PleaseEnterPassword {
            get {
                return ResourceManager.GetString("PleaseEnterPassword", resourceCulture);
            }
        }

        public static string PleaseEnterPersonelCode {
            get {
                return ResourceManager.GetString("PleaseEnterPersonelCode", resourceCulture);
            }
        }

        /// <summary>
        /// PleaseEnterPersonelCodeORSelectOffice and the WorkGroup variant below contain an
        /// upper-case OR inside the key. The case-sensitive match depends on it.
        /// </summary>
        public static string PleaseEnterPersonelCodeORSelectOffice {
            get {
                return ResourceManager.GetString("PleaseEnterPersonelCodeORSelectOffice", resourceCulture);
            }
        }

        public static string PleaseEnterPersonelCodeORSelectWorkGroup {
            get {
                return ResourceManager.GetString("PleaseEnterPersonelCodeORSelectWorkGroup", resourceCulture);
            }
        }

        public static string PleaseEnterPersonUserName {
            get {
                return ResourceManager.GetString("PleaseEnterPersonUserName", resourceCulture);
            }
        }

        public static string PleaseEnterPositionName {
            get {
                return ResourceManager.GetString("PleaseEnterPositionName", resourceCulture);
            }
        }

        /// <summary>
        /// PleaseEnterRepeatPassword is a separate entry from PleaseEnterPassword above, so each
        /// prompt is translated on its own.
        /// </summary>
        public static string PleaseEnterRepeatPassword {
            get {
                return ResourceManager.GetString("PleaseEnterRepeatPassword", resourceCulture);
            }
        }

        /// <summary>
        /// Reads PleaseEnterSeparatorChar. It has no relation to the padding prompts beyond the
        /// shared Please prefix.
        /// </summary>
        public static string PleaseEnterSeparatorChar {
            get {
                return ResourceManager.GetString("PleaseEnterSeparatorChar", resourceCulture);
            }
        }

        public static string PleaseEnterShiftName {
            get {
                return ResourceManager.GetString("PleaseEnterShiftName", resourceCulture);
            }
        }

        public static string PleaseEnterStartDate {
            get {
                return ResourceManager.GetString("PleaseEnterStartDate", resourceCulture);
            }
        }

        public static string PleaseEnterTime {
            get {
                return ResourceManager.GetString("PleaseEnterTime", resourceCulture);
            }
        }

        public static string PleaseEnterTitle {
            get {
                return ResourceManager.GetString("PleaseEnterTitle", resourceCulture);
            }
        }

        public static string PleaseEnterUserName {
            get {
                return ResourceManager.GetString("PleaseEnterUserName", resourceCulture);
            }
        }

        public static string PleaseEnterWorkGroupName {
            get {
                return ResourceManager.GetString("PleaseEnterWorkGroupName", resourceCulture);
            }
        }

        /// <summary>
        /// PleaseEnterWorkItemEndTime and PleaseEnterWorkItemStartTime below are two keys resolved
        /// independently.
        /// </summary>
        public static string PleaseEnterWorkItemEndTime {
            get {
                return ResourceManager.GetString("PleaseEnterWorkItemEndTime", resourceCulture);
            }
        }

        public static string PleaseEnterWorkItemStartTime {
            get {
                return ResourceManager.GetString("PleaseEnterWorkItemStartTime", resourceCulture);
            }
        }

        public static string PleaseFillOrganization {
            get {
                return ResourceManager.GetString("PleaseFillOrganization", resourceCulture);
            }
        }

        public static string PleaseFillTheShift {
            get {
                return ResourceManager.GetString("PleaseFillTheShift", resourceCulture);
            }
        }

        public static string PleaseFillWorkGroup {
            get {
                return ResourceManager.GetString("PleaseFillWorkGroup", resourceCulture);
            }
        }

        /// <summary>
        /// Reads PleaseInstallInYourComputer and returns the stored text unchanged.
        /// </summary>
        public static string PleaseInstallInYourComputer {
            get {
                return ResourceManager.GetString("PleaseInstallInYourComputer", resourceCulture);
            }
        }

        public static string PleaseRefresh {
            get {
                return ResourceManager.GetString("PleaseRefresh", resourceCulture);
            }
        }

        public static string PleaseSearchTheUser {
            get {
                return ResourceManager.GetString("PleaseSearchTheUser", resourceCulture);
            }
        }

        public static string PleaseSelectAccessTemplate {
            get {
                return ResourceManager.GetString("PleaseSelectAccessTemplate", resourceCulture);
            }
        }

        public static string PleaseSelectAnnoncementType {
            get {
                return ResourceManager.GetString("PleaseSelectAnnoncementType", resourceCulture);
            }
        }

        /// <summary>
        /// The key PleaseSelectaNodeFromTree has a lower-case a. An entry written as
        /// PleaseSelectANodeFromTree would not match under case-sensitive lookup.
        /// </summary>
        public static string PleaseSelectaNodeFromTree {
            get {
                return ResourceManager.GetString("PleaseSelectaNodeFromTree", resourceCulture);
            }
        }

        public static string PleaseSelectAtLeastOneDevice {
            get {
                return ResourceManager.GetString("PleaseSelectAtLeastOneDevice", resourceCulture);
            }
        }

        public static string PleaseSelectAtLeastOneLaw {
            get {
                return ResourceManager.GetString("PleaseSelectAtLeastOneLaw", resourceCulture);
            }
        }

        public static string PleaseSelectAtLeastOneTarget {
            get {
                return ResourceManager.GetString("PleaseSelectAtLeastOneTarget", resourceCulture);
            }
        }

        public static string PleaseSelectAtLeastOneUser {
            get {
                return ResourceManager.GetString("PleaseSelectAtLeastOneUser", resourceCulture);
            }
        }

        /// <summary>
        /// Reads PleaseSelectAtLeastOnTraffic exactly as spelled. The resource entry must carry
        /// this same literal.
        /// </summary>
        public static string PleaseSelectAtLeastOnTraffic {
            get {
                return ResourceManager.GetString("PleaseSelectAtLeastOnTraffic", resourceCulture);
            }
        }

        /// <summary>
        /// PleaseSelectAtLeastTwoUsers is separate from PleaseSelectAtLeastOneUser above. Each
        /// supplies its own wording.
        /// </summary>
        public static string PleaseSelectAtLeastTwoUsers {
            get {
                return ResourceManager.GetString("PleaseSelectAtLeastTwoUsers", resourceCulture);
            }
        }

        public static string PleaseSelectAuthenticationType {
            get {
                return ResourceManager.GetString("PleaseSelectAuthenticationType", resourceCulture);
            }
        }

        /// <summary>
        /// PleaseSelectAWorkDay, PleaseSelectAWorkDayOrAWorkItem and PleaseSelectAWorkItem are
        /// three keys. The combined one is its own entry, not built from the other two.
        /// </summary>
        public static string PleaseSelectAWorkDay {
            get {
                return ResourceManager.GetString("PleaseSelectAWorkDay", resourceCulture);
            }
        }

        public static string PleaseSelectAWorkDayOrAWorkItem {
            get {
                return ResourceManager.GetString("PleaseSelectAWorkDayOrAWorkItem", resourceCulture);
            }
        }

        public static string PleaseSelectAWorkItem {
            get {
                return ResourceManager.GetString("PleaseSelectAWorkItem", resourceCulture);
            }
        }

        public static string PleaseSelectBodyStatus {
            get {
                return ResourceManager.GetString("PleaseSelectBodyStatus", resourceCulture);
            }
        }

        public static string PleaseSelectCalendar {
            get {
                return ResourceManager.GetString("PleaseSelectCalendar", resourceCulture);
            }
        }

        public static string PleaseSelectCardStatus {
            get {
                return ResourceManager.GetString("PleaseSelectCardStatus", resourceCulture);
            }
        }

        public static string PleaseSelectCardType {
            get {
                return ResourceManager.GetString("PleaseSelectCardType", resourceCulture);
            }
        }

        public static string PleaseSelectDateFormatType {
            get {
                return ResourceManager.GetString("PleaseSelectDateFormatType", resourceCulture);
            }
        }

        public static string PleaseSelectDestinationWorkGroup {
            get {
                return ResourceManager.GetString("PleaseSelectDestinationWorkGroup", resourceCulture);
            }
        }

        public static string PleaseSelectDevice {
            get {
                return ResourceManager.GetString("PleaseSelectDevice", resourceCulture);
            }
        }

        public static string PleaseSelectDeviceType {
            get {
                return ResourceManager.GetString("PleaseSelectDeviceType", resourceCulture);
            }
        }

        public static string PleaseSelectEducationLevel {
            get {
                return ResourceManager.GetString("PleaseSelectEducationLevel", resourceCulture);
            }
        }

        public static string PleaseSelectGender {
            get {
                return ResourceManager.GetString("PleaseSelectGender", resourceCulture);
            }
        }

        public static string PleaseSelectHolidayColor {
            get {
                return ResourceManager.GetString("PleaseSelectHolidayColor", resourceCulture);
            }
        }

        public static string PleaseSelectInterval {
            get {
                return ResourceManager.GetString("PleaseSelectInterval", resourceCulture);
            }
        }

        public static string PleaseSelectItemFromTrafficTimes {
            get {
                return ResourceManager.GetString("PleaseSelectItemFromTrafficTimes", resourceCulture);
            }
        }

        public static string PleaseSelectMaritalStatus {
            get {
                return ResourceManager.GetString("PleaseSelectMaritalStatus", resourceCulture);
            }
        }

        public static string PleaseSelectMemberTypeOfAnnouncement {
            get {
                return ResourceManager.GetString("PleaseSelectMemberTypeOfAnnouncement", resourceCulture);
            }
        }

        public static string PleaseSelectMissionType {
            get {
                return ResourceManager.GetString("PleaseSelectMissionType", resourceCulture);
            }
        }

        public static string PleaseSelectMonth {
            get {
                return ResourceManager.GetString("PleaseSelectMonth", resourceCulture);
            }
        }

        public static string PleaseSelectOffice {
            get {
                return ResourceManager.GetString("PleaseSelectOffice", resourceCulture);
            }
        }

        public static string PleaseSelectOrganization {
            get {
                return ResourceManager.GetString("PleaseSelectOrganization", resourceCulture);
            }
        }

        /// <summary>
        /// PleaseSelectPaddingChar and PleaseSelectPaddingType below are separate selection
        /// prompts, each with its own key.
        /// </summary>
        public static string PleaseSelectPaddingChar {
            get {
                return ResourceManager.GetString("PleaseSelectPaddingChar", resourceCulture);
            }
        }

        public static string PleaseSelectPaddingType {
            get {
                return ResourceManager.GetString("PleaseSelectPaddingType", resourceCulture);
            }
        }

        public static string PleaseSelectPosition {
            get {
                return ResourceManager.GetString("PleaseSelectPosition", resourceCulture);
            }
        }

        public static string PleaseSelectReportTemplate {
            get {
                return ResourceManager.GetString("PleaseSelectReportTemplate", resourceCulture);
            }
        }

        public static string PleaseSelectReportType {
            get {
                return ResourceManager.GetString("PleaseSelectReportType", resourceCulture);
            }
        }

        public static string PleaseSelectRequestType {
            get {
                return ResourceManager.GetString("PleaseSelectRequestType", resourceCulture);
            }
        }

        public static string PleaseSelectSearchParameter {
            get {
                return ResourceManager.GetString("PleaseSelectSearchParameter", resourceCulture);
            }
        }

        public static string PleaseSelectShift {
            get {
                return ResourceManager.GetString("PleaseSelectShift", resourceCulture);
            }
        }

        public static string PleaseSelectShiftType {
            get {
                return ResourceManager.GetString("PleaseSelectShiftType", resourceCulture);
            }
        }

        public static string PleaseSelectSpecificItemForTheRequest {
            get {
                return ResourceManager.GetString("PleaseSelectSpecificItemForTheRequest", resourceCulture);
            }
        }

        public static string PleaseSelectTheItem {
            get {
                return ResourceManager.GetString("PleaseSelectTheItem", resourceCulture);
            }
        }

        public static string PleaseSelectTheUser {
            get {
                return ResourceManager.GetString("PleaseSelectTheUser", resourceCulture);
            }
        }

        /// <summary>
        /// Reads PleaseSelectTimeFormatType, which is kept apart from PleaseSelectDateFormatType
        /// above.
        /// </summary>
        public static string PleaseSelectTimeFormatType {
            get {
                return ResourceManager.GetString("PleaseSelectTimeFormatType", resourceCulture);
            }
        }

        public static string PleaseSelectTitle {
            get {
                return ResourceManager.GetString("PleaseSelectTitle", resourceCulture);
            }
        }

        public static string PleaseSelectTraffic {
            get {
                return ResourceManager.GetString("PleaseSelectTraffic", resourceCulture);
            }
        }

        public static string PleaseSelectTrafficType {
            get {
                return ResourceManager.GetString("PleaseSelectTrafficType", resourceCulture);
            }
        }

        /// <summary>
        /// The key ends with upper-case ID. The literal PleaseSelectTransportServiceID must match
        /// the entry's case exactly.
        /// </summary>
        public static string PleaseSelectTransportServiceID {
            get {
                return ResourceManager.GetString("PleaseSelectTransportServiceID", resourceCulture);
            }
        }

        public static string PleaseSelectTypeOfAnnouncement {
            get {
                return ResourceManager.GetString("PleaseSelectTypeOfAnnouncement", resourceCulture);
            }
        }

        public static string PleaseSelectUnitType {
            get {
                return ResourceManager.GetString("PleaseSelectUnitType", resourceCulture);
            }
        }

        public static string PleaseSelectVerifier {
            get {
                return ResourceManager.GetString("PleaseSelectVerifier", resourceCulture);
            }
        }

        public static string PleaseSelectWorkGroup {
            get {
                return ResourceManager.GetString("PleaseSelectWorkGroup", resourceCulture);
            }
        }

        public static string PleaseSelectWorkItemType {
            get {
                return ResourceManager.GetString("PleaseSelectWorkItemType", resourceCulture);
            }
        }

        public static string PleaseSelectZone {
            get {
                return ResourceManager.GetString("PleaseSelectZone", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the text under PortIsNumeric. The getter only supplies the message and does no
        /// number check.
        /// </summary>
        public static string PortIsNumeric {
            get {
                return ResourceManager.GetString("PortIsNumeric", resourceCulture);
            }
        }

        /// <summary>
        /// Position and Position_ below are distinct keys, and the underscore separates their
        /// entries.
        /// </summary>
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }

        public static string Position_ {
            get {
                return ResourceManager.GetString("Position_", resourceCulture);
            }
        }

        /// <summary>
        /// Reads PositionHasMoreThanOneUser and passes the stored text through unchanged.
        /// </summary>
        public static string PositionHasMoreThanOneUser {
            get {
                return ResourceManager.GetString("PositionHasMoreThanOneUser", resourceCulture);
            }
        }

        public static string Preparing {
            get {
                return ResourceManager.GetString("Preparing", resourceCulture);
            }
        }

        /// <summary>
        /// PresenceCount_ is read with its underscore. It is unrelated to Presences below except by
        /// prefix.
        /// </summary>
        public static string PresenceCount_ {
            get {
                return ResourceManager.GetString("PresenceCount_", resourceCulture);
            }
        }

        public static string Presences {
            get {
                return ResourceManager.GetString("Presences", resourceCulture);
            }
        }

        /// <summary>
        /// PresenceStatus and PresenceStatus_ below are two entries, resolved one after the other
        /// only if a caller reads both.
        /// </summary>
        public static string PresenceStatus {
            get {
                return ResourceManager.GetString("PresenceStatus", resourceCulture);
            }
        }

        /// <summary>
        /// Reads PresenceStatus_, the underscored counterpart. If absent in every culture it
        /// returns null, even when PresenceStatus exists.
        /// </summary>
        public static string PresenceStatus_ {
            get {
                return ResourceManager.GetString("PresenceStatus_", resourceCulture);
            }
        }
    }
}
