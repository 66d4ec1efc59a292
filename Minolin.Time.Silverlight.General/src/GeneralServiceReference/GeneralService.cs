/*
 * Declares the client-side contract for one service whose calls cover settings, wizard data, law
 * lists, employment and holiday types, cities, provinces, countries, work types, local data,
 * product abilities, a user month and a captcha. Each operation is an asynchronous pair. The Begin
 * method sends the request and returns an IAsyncResult, and the matching End method, given that
 * same IAsyncResult, yields the reply. WCF links each End method to its Begin method by name, so a
 * pair must always be renamed together. Most calls carry a byte[] token as their first argument;
 * GetSettings, GetWizardData, CheckSystemDate, GetProductAbilityLimitation,
 * RefreshAbilityLimitation and GetCaptcha take none.
 */
namespace Minolin.Time.Silverlight.General.GeneralServiceReference {
    /// <summary>
    /// ConfigurationName is the key WCF uses to find this contract's endpoint in client
    /// configuration, so changing it without changing that configuration breaks endpoint lookup.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="GeneralServiceReference.GeneralService")]
    public interface GeneralService {
        
        /// <summary>
        /// AsyncPattern=true makes each Begin/End pair count as one operation. The Action and
        /// ReplyAction strings identify the request and reply messages, so they must match the
        /// service exactly or the call is not dispatched. The callback runs when the call
        /// completes, and asyncState comes back through IAsyncResult.AsyncState.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/GetSettings", ReplyAction="urn:GeneralService/GetSettingsResponse")]
        System.IAsyncResult BeginGetSettings(System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Pass the IAsyncResult returned by BeginGetSettings, usually from inside the callback. A
        /// fault or communication error from the call is raised when End is called. The reply is a
        /// Dictionary, so each key occurs at most once.
        /// </summary>
        System.Collections.Generic.Dictionary<string, string> EndGetSettings(System.IAsyncResult result);
        
        /// <summary>
        /// Takes no token and no arguments. The reply comes back as a raw byte[] whose layout this
        /// contract does not define.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/GetWizardData", ReplyAction="urn:GeneralService/GetWizardDataResponse")]
        System.IAsyncResult BeginGetWizardData(System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Returns the bytes as received. Callers must handle a null or empty array themselves,
        /// because nothing here checks for either.
        /// </summary>
        byte[] EndGetWizardData(System.IAsyncResult result);
        
        /// <summary>
        /// Sends a single key/value pair of strings. UpdateSettings below sends many pairs in one
        /// request.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/UpdateSetting", ReplyAction="urn:GeneralService/UpdateSettingResponse")]
        System.IAsyncResult BeginUpdateSetting(byte[] token, string key, string value, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Result is the common reply type of the write operations in this contract, so callers
        /// inspect it the same way after each of them.
        /// </summary>
        Result EndUpdateSetting(System.IAsyncResult result);
        
        /// <summary>
        /// Same shape as UpdateSetting, except the value is a byte[]. This matches GetWizardData,
        /// which also deals in bytes, although that read takes no key.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/UpdateWizardData", ReplyAction="urn:GeneralService/UpdateWizardDataResponse")]
        System.IAsyncResult BeginUpdateWizardData(byte[] token, string key, byte[] value, System.AsyncCallback callback, object asyncState);
        
        Result EndUpdateWizardData(System.IAsyncResult result);
        
        /// <summary>
        /// Because the values travel as a Dictionary, one request cannot carry two values for the
        /// same key.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/UpdateSettings", ReplyAction="urn:GeneralService/UpdateSettingsResponse")]
        System.IAsyncResult BeginUpdateSettings(byte[] token, System.Collections.Generic.Dictionary<string, string> values, System.AsyncCallback callback, object asyncState);
        
        Result EndUpdateSettings(System.IAsyncResult result);
        
        /// <summary>
        /// Takes only the token, with no key. Compare ResetSetting below, which names one key.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/ResetSettings", ReplyAction="urn:GeneralService/ResetSettingsResponse")]
        System.IAsyncResult BeginResetSettings(byte[] token, System.AsyncCallback callback, object asyncState);
        
        Result EndResetSettings(System.IAsyncResult result);
        
        /// <summary>
        /// Resets a single setting chosen by key. It returns the same Result type as the other
        /// writes.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/ResetSetting", ReplyAction="urn:GeneralService/ResetSettingResponse")]
        System.IAsyncResult BeginResetSetting(byte[] token, string key, System.AsyncCallback callback, object asyncState);
        
        Result EndResetSetting(System.IAsyncResult result);
        
        /// <summary>
        /// One of the few calls without a token. It sends the caller's DateTime as its only
        /// argument.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/CheckSystemDate", ReplyAction="urn:GeneralService/CheckSystemDateResponse")]
        System.IAsyncResult BeginCheckSystemDate(System.DateTime datetime, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// The reply is DateTime?, so it may be null. Check HasValue before reading Value, or an
        /// InvalidOperationException follows.
        /// </summary>
        System.Nullable<System.DateTime> EndCheckSystemDate(System.IAsyncResult result);
        
        /// <summary>
        /// Returns the list as an ObservableCollection&lt;Law&gt;, ready for data binding on the
        /// client.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/GetDefaultLaws", ReplyAction="urn:GeneralService/GetDefaultLawsResponse")]
        System.IAsyncResult BeginGetDefaultLaws(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Law> EndGetDefaultLaws(System.IAsyncResult result);
        
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/GetLawUnitTypes", ReplyAction="urn:GeneralService/GetLawUnitTypesResponse")]
        System.IAsyncResult BeginGetLawUnitTypes(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<LawUnitType> EndGetLawUnitTypes(System.IAsyncResult result);
        
        /// <summary>
        /// EditLaws is the only law call that takes LawValue items. The vacation and mission calls
        /// below take Law items instead, so the two cannot be used interchangeably.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/EditLaws", ReplyAction="urn:GeneralService/EditLawsResponse")]
        System.IAsyncResult BeginEditLaws(byte[] token, System.Collections.ObjectModel.ObservableCollection<LawValue> laws, System.AsyncCallback callback, object asyncState);
        
        Result EndEditLaws(System.IAsyncResult result);
        
        /// <summary>
        /// AddVacationLaw, EditVacationLaw and RemoveVacationLaw, together with the three
        /// mission-law calls, share one signature. Each takes a whole
        /// ObservableCollection&lt;Law&gt; rather than a single item, so a batch goes in one
        /// request.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/AddVacationLaw", ReplyAction="urn:GeneralService/AddVacationLawResponse")]
        System.IAsyncResult BeginAddVacationLaw(byte[] token, System.Collections.ObjectModel.ObservableCollection<Law> laws, System.AsyncCallback callback, object asyncState);
        
        Result EndAddVacationLaw(System.IAsyncResult result);
        
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/EditVacationLaw", ReplyAction="urn:GeneralService/EditVacationLawResponse")]
        System.IAsyncResult BeginEditVacationLaw(byte[] token, System.Collections.ObjectModel.ObservableCollection<Law> laws, System.AsyncCallback callback, object asyncState);
        
        Result EndEditVacationLaw(System.IAsyncResult result);
        
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/RemoveVacationLaw", ReplyAction="urn:GeneralService/RemoveVacationLawResponse")]
        System.IAsyncResult BeginRemoveVacationLaw(byte[] token, System.Collections.ObjectModel.ObservableCollection<Law> laws, System.AsyncCallback callback, object asyncState);
        
        Result EndRemoveVacationLaw(System.IAsyncResult result);
        
        /// <summary>
        /// Same signature as the vacation-law calls, aimed at mission laws.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/AddMissionLaw", ReplyAction="urn:GeneralService/AddMissionLawResponse")]
        System.IAsyncResult BeginAddMissionLaw(byte[] token, System.Collections.ObjectModel.ObservableCollection<Law> laws, System.AsyncCallback callback, object asyncState);
        
        Result EndAddMissionLaw(System.IAsyncResult result);
        
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/EditMissionLaw", ReplyAction="urn:GeneralService/EditMissionLawResponse")]
        System.IAsyncResult BeginEditMissionLaw(byte[] token, System.Collections.ObjectModel.ObservableCollection<Law> laws, System.AsyncCallback callback, object asyncState);
        
        Result EndEditMissionLaw(System.IAsyncResult result);
        
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/RemoveMissionLaw", ReplyAction="urn:GeneralService/RemoveMissionLawResponse")]
        System.IAsyncResult BeginRemoveMissionLaw(byte[] token, System.Collections.ObjectModel.ObservableCollection<Law> laws, System.AsyncCallback callback, object asyncState);
        
        Result EndRemoveMissionLaw(System.IAsyncResult result);
        
        /// <summary>
        /// The method name and Action string are spelled as written. Both must stay identical to
        /// the service's operation for the call to be dispatched.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/GetEmloymentTypes", ReplyAction="urn:GeneralService/GetEmloymentTypesResponse")]
        System.IAsyncResult BeginGetEmloymentTypes(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<EmploymentType> EndGetEmloymentTypes(System.IAsyncResult result);
        
        /// <summary>
        /// Returns EmploymentTypeUsedCount items in their own collection, separate from the
        /// EmploymentType list above.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/GetEmploymentTypesUsedCount", ReplyAction="urn:GeneralService/GetEmploymentTypesUsedCountResponse")]
        System.IAsyncResult BeginGetEmploymentTypesUsedCount(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<EmploymentTypeUsedCount> EndGetEmploymentTypesUsedCount(System.IAsyncResult result);
        
        /// <summary>
        /// Add takes only a name string, while EditEmploymentType takes a whole EmploymentType
        /// object.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/AddEmploymentType", ReplyAction="urn:GeneralService/AddEmploymentTypeResponse")]
        System.IAsyncResult BeginAddEmploymentType(byte[] token, string employmentTypeName, System.AsyncCallback callback, object asyncState);
        
        Result EndAddEmploymentType(System.IAsyncResult result);
        
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/EditEmploymentType", ReplyAction="urn:GeneralService/EditEmploymentTypeResponse")]
        System.IAsyncResult BeginEditEmploymentType(byte[] token, Minolin.Time.Silverlight.General.GeneralServiceReference.EmploymentType employmentType, System.AsyncCallback callback, object asyncState);
        
        Result EndEditEmploymentType(System.IAsyncResult result);
        
        /// <summary>
        /// The ID is a byte, so only values 0 to 255 can be sent. RemoveHolidayType and
        /// GetProvincesByCountryID also take byte IDs, while the city, province and country calls
        /// take int IDs.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/RemoveEmploymentType", ReplyAction="urn:GeneralService/RemoveEmploymentTypeResponse")]
        System.IAsyncResult BeginRemoveEmploymentType(byte[] token, byte employmentTypeID, System.AsyncCallback callback, object asyncState);
        
        Result EndRemoveEmploymentType(System.IAsyncResult result);
        
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/GetHolidayTypes", ReplyAction="urn:GeneralService/GetHolidayTypesResponse")]
        System.IAsyncResult BeginGetHolidayTypes(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<HolidayType> EndGetHolidayTypes(System.IAsyncResult result);
        
        /// <summary>
        /// Add and Edit both send a whole HolidayType object. Remove sends only its byte ID.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/AddHolidayType", ReplyAction="urn:GeneralService/AddHolidayTypeResponse")]
        System.IAsyncResult BeginAddHolidayType(byte[] token, Minolin.Time.Silverlight.General.GeneralServiceReference.HolidayType holidayType, System.AsyncCallback callback, object asyncState);
        
        Result EndAddHolidayType(System.IAsyncResult result);
        
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/EditHolidayType", ReplyAction="urn:GeneralService/EditHolidayTypeResponse")]
        System.IAsyncResult BeginEditHolidayType(byte[] token, Minolin.Time.Silverlight.General.GeneralServiceReference.HolidayType holidayType, System.AsyncCallback callback, object asyncState);
        
        Result EndEditHolidayType(System.IAsyncResult result);
        
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/RemoveHolidayType", ReplyAction="urn:GeneralService/RemoveHolidayTypeResponse")]
        System.IAsyncResult BeginRemoveHolidayType(byte[] token, byte holidayTypeID, System.AsyncCallback callback, object asyncState);
        
        Result EndRemoveHolidayType(System.IAsyncResult result);
        
        /// <summary>
        /// Cities are listed per province through an int provinceID. Provinces are listed per
        /// country below, so loading the three lists follows country, then province, then city.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/GetCitiesByProvince", ReplyAction="urn:GeneralService/GetCitiesByProvinceResponse")]
        System.IAsyncResult BeginGetCitiesByProvince(byte[] token, int provinceID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<City> EndGetCitiesByProvince(System.IAsyncResult result);
        
        /// <summary>
        /// AddCity and EditCity send a whole City object. RemoveCity sends only an int cityID.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/AddCity", ReplyAction="urn:GeneralService/AddCityResponse")]
        System.IAsyncResult BeginAddCity(byte[] token, Minolin.Time.Silverlight.General.GeneralServiceReference.City city, System.AsyncCallback callback, object asyncState);
        
        Result EndAddCity(System.IAsyncResult result);
        
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/EditCity", ReplyAction="urn:GeneralService/EditCityResponse")]
        System.IAsyncResult BeginEditCity(byte[] token, Minolin.Time.Silverlight.General.GeneralServiceReference.City city, System.AsyncCallback callback, object asyncState);
        
        Result EndEditCity(System.IAsyncResult result);
        
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/RemoveCity", ReplyAction="urn:GeneralService/RemoveCityResponse")]
        System.IAsyncResult BeginRemoveCity(byte[] token, int cityID, System.AsyncCallback callback, object asyncState);
        
        Result EndRemoveCity(System.IAsyncResult result);
        
        /// <summary>
        /// countryID is a byte (0 to 255) here, although DeleteCountry takes an int countryID.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/GetProvincesByCountryID", ReplyAction="urn:GeneralService/GetProvincesByCountryIDResponse")]
        System.IAsyncResult BeginGetProvincesByCountryID(byte[] token, byte countryID, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Province> EndGetProvincesByCountryID(System.IAsyncResult result);
        
        /// <summary>
        /// Province add and edit send the object, and RemoveProvince sends an int ID, following the
        /// same pattern as cities.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/AddProvince", ReplyAction="urn:GeneralService/AddProvinceResponse")]
        System.IAsyncResult BeginAddProvince(byte[] token, Minolin.Time.Silverlight.General.GeneralServiceReference.Province province, System.AsyncCallback callback, object asyncState);
        
        Result EndAddProvince(System.IAsyncResult result);
        
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/EditProvince", ReplyAction="urn:GeneralService/EditProvinceResponse")]
        System.IAsyncResult BeginEditProvince(byte[] token, Minolin.Time.Silverlight.General.GeneralServiceReference.Province province, System.AsyncCallback callback, object asyncState);
        
        Result EndEditProvince(System.IAsyncResult result);
        
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/RemoveProvince", ReplyAction="urn:GeneralService/RemoveProvinceResponse")]
        System.IAsyncResult BeginRemoveProvince(byte[] token, int provinceID, System.AsyncCallback callback, object asyncState);
        
        Result EndRemoveProvince(System.IAsyncResult result);
        
        /// <summary>
        /// Country calls are named Add, Update and Delete rather than Add, Edit and Remove, and the
        /// Action strings follow those names.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/GetCountries", ReplyAction="urn:GeneralService/GetCountriesResponse")]
        System.IAsyncResult BeginGetCountries(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<Country> EndGetCountries(System.IAsyncResult result);
        
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/AddCountry", ReplyAction="urn:GeneralService/AddCountryResponse")]
        System.IAsyncResult BeginAddCountry(byte[] token, Minolin.Time.Silverlight.General.GeneralServiceReference.Country country, System.AsyncCallback callback, object asyncState);
        
        Result EndAddCountry(System.IAsyncResult result);
        
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/UpdateCountry", ReplyAction="urn:GeneralService/UpdateCountryResponse")]
        System.IAsyncResult BeginUpdateCountry(byte[] token, Minolin.Time.Silverlight.General.GeneralServiceReference.Country country, System.AsyncCallback callback, object asyncState);
        
        Result EndUpdateCountry(System.IAsyncResult result);
        
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/DeleteCountry", ReplyAction="urn:GeneralService/DeleteCountryResponse")]
        System.IAsyncResult BeginDeleteCountry(byte[] token, int countryID, System.AsyncCallback callback, object asyncState);
        
        Result EndDeleteCountry(System.IAsyncResult result);
        
        /// <summary>
        /// This is a read-only call. The contract offers no add, edit or remove operations for work
        /// types.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/GetWorkTypes", ReplyAction="urn:GeneralService/GetWorkTypesResponse")]
        System.IAsyncResult BeginGetWorkTypes(byte[] token, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<WorkType> EndGetWorkTypes(System.IAsyncResult result);
        
        /// <summary>
        /// The int localSettings is the only argument besides the token.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/UpdateLocalData", ReplyAction="urn:GeneralService/UpdateLocalDataResponse")]
        System.IAsyncResult BeginUpdateLocalData(byte[] token, int localSettings, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// There is no reply value, but ReplyAction is set, so this is still a request/reply call.
        /// EndUpdateLocalData must be called to complete it and to surface any fault.
        /// </summary>
        void EndUpdateLocalData(System.IAsyncResult result);
        
        /// <summary>
        /// Sends an int length along with the token.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/IsPersonelCodeLengthGreaterThanParam", ReplyAction="urn:GeneralService/IsPersonelCodeLengthGreaterThanParamResponse")]
        System.IAsyncResult BeginIsPersonelCodeLengthGreaterThanParam(byte[] token, int length, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// The reply is bool?, so there are three outcomes: true, false and null. Treating null as
        /// false would merge two distinct replies.
        /// </summary>
        System.Nullable<bool> EndIsPersonelCodeLengthGreaterThanParam(System.IAsyncResult result);
        
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/IsLocalSqlServer", ReplyAction="urn:GeneralService/IsLocalSqlServerResponse")]
        System.IAsyncResult BeginIsLocalSqlServer(byte[] token, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Unlike the call above, this reply is a plain bool and cannot be null.
        /// </summary>
        bool EndIsLocalSqlServer(System.IAsyncResult result);
        
        /// <summary>
        /// Takes neither token nor arguments, yet its reply carries four values.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/GetProductAbilityLimitation", ReplyAction="urn:GeneralService/GetProductAbilityLimitationResponse")]
        System.IAsyncResult BeginGetProductAbilityLimitation(System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Under the asynchronous pattern, a reply's out values appear as out parameters placed
        /// before the IAsyncResult. Here they are a list of bool flags, a string-to-uint map and a
        /// string, plus the bool return value. Read them only after End returns without throwing.
        /// </summary>
        bool EndGetProductAbilityLimitation(out System.Collections.ObjectModel.ObservableCollection<bool> abilities, out System.Collections.Generic.Dictionary<string, uint> limitations, out string serial, System.IAsyncResult result);
        
        /// <summary>
        /// Sends nothing and returns nothing. As with UpdateLocalData, End must still be called to
        /// finish the call.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/RefreshAbilityLimitation", ReplyAction="urn:GeneralService/RefreshAbilityLimitationResponse")]
        System.IAsyncResult BeginRefreshAbilityLimitation(System.AsyncCallback callback, object asyncState);
        
        void EndRefreshAbilityLimitation(System.IAsyncResult result);
        
        /// <summary>
        /// Takes an int userID and a DateTime d along with the token. The reply is the shared
        /// Result type rather than a dedicated month type.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/GetUserMonth", ReplyAction="urn:GeneralService/GetUserMonthResponse")]
        System.IAsyncResult BeginGetUserMonth(byte[] token, int userID, System.DateTime d, System.AsyncCallback callback, object asyncState);
        
        Result EndGetUserMonth(System.IAsyncResult result);
        
        /// <summary>
        /// Another call without a token. It returns a CaptchaImage object.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:GeneralService/GetCaptcha", ReplyAction="urn:GeneralService/GetCaptchaResponse")]
        System.IAsyncResult BeginGetCaptcha(System.AsyncCallback callback, object asyncState);
        
        CaptchaImage EndGetCaptcha(System.IAsyncResult result);
    }
}
