// The XxxCompletedEventArgs of the GeneralServiceReference operations, written the way the reference writes its own: the
// out parameters first, then the operation's return value as Result, in the order OnEndXxx returns them.
namespace Minolin.Time.Silverlight.General.GeneralServiceReference {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Carries the outcome of the AddCity call to the handler of its completion event: the
    /// constructor keeps the returned values together with the error, cancel flag and user state,
    /// and Result hands back slot 0 typed as Result.
    /// </summary>
    public class AddCityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Holds the call's returned values by index; the constructor keeps the array reference it
        /// is given, so each property read later reads that same array.
        /// </summary>
        private object[] results;

        /// <summary>
        /// The exception, cancelled and userState arguments go to AsyncCompletedEventArgs, which
        /// exposes them as Error, Cancelled and UserState; results is stored as given even when
        /// exception is set.
        /// </summary>
        public AddCityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                // Throws before any slot is read: a TargetInvocationException wrapping Error when
                // the call failed, or an InvalidOperationException when it was cancelled. A
                // handler that reads Result without first checking Error and Cancelled gets that
                // exception instead of a value.
                this.RaiseExceptionIfNecessary();
                // Slot 0 is the operation's single returned value; Result is a reference type, so
                // a null in that slot comes back as null, while an object of another type throws
                // InvalidCastException.
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Same shape as the AddCity arguments: AddCountry's one Result is read from slot 0 only after
    /// the error and cancel check passes.
    /// </summary>
    public class AddCountryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddCountryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// AddEmploymentType's completion: one Result at index 0, behind the same error and cancel
    /// check.
    /// </summary>
    public class AddEmploymentTypeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddEmploymentTypeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// AddHolidayType's completion, holding one Result at index 0.
    /// </summary>
    public class AddHolidayTypeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddHolidayTypeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// AddMissionLaw's completion; as with the other Add operations, its only returned value sits
    /// at index 0.
    /// </summary>
    public class AddMissionLawCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddMissionLawCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// AddProvince's completion, one Result at index 0.
    /// </summary>
    public class AddProvinceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddProvinceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// AddVacationLaw's completion, one Result at index 0.
    /// </summary>
    public class AddVacationLawCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddVacationLawCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// CheckSystemDate's completion, whose single value is an optional date rather than a Result.
    /// </summary>
    public class CheckSystemDateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public CheckSystemDateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Nullable, so the call can come back with no date: a null in slot 0 casts to a
        /// Nullable&lt;DateTime&gt; without a value, while a boxed DateTime unboxes to one with
        /// HasValue true.
        /// </summary>
        public System.Nullable<System.DateTime> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // The cast accepts only a boxed DateTime or null; any other object in slot 0
                // throws InvalidCastException.
                return ((System.Nullable<System.DateTime>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// DeleteCountry's completion, one Result at index 0.
    /// </summary>
    public class DeleteCountryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public DeleteCountryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// EditCity's completion, one Result at index 0.
    /// </summary>
    public class EditCityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditCityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// EditEmploymentType's completion, one Result at index 0.
    /// </summary>
    public class EditEmploymentTypeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditEmploymentTypeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// EditHolidayType's completion, one Result at index 0.
    /// </summary>
    public class EditHolidayTypeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditHolidayTypeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// EditLaws, though plural in name, still hands back a single Result from slot 0.
    /// </summary>
    public class EditLawsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditLawsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// EditMissionLaw's completion, one Result at index 0.
    /// </summary>
    public class EditMissionLawCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditMissionLawCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// EditProvince's completion, one Result at index 0.
    /// </summary>
    public class EditProvinceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditProvinceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// EditVacationLaw's completion, one Result at index 0.
    /// </summary>
    public class EditVacationLawCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditVacationLawCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetCaptcha's completion; Result is the CaptchaImage held at index 0, or null when that slot
    /// is null.
    /// </summary>
    public class GetCaptchaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetCaptchaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public CaptchaImage Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CaptchaImage)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetCitiesByProvince's completion. Its Result is an ObservableCollection&lt;City&gt;, which
    /// raises CollectionChanged on add and remove, so a list control bound to the returned
    /// collection follows later edits to it.
    /// </summary>
    public class GetCitiesByProvinceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetCitiesByProvinceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// The collection in slot 0 is returned itself, not copied, so adding to or removing from
        /// it changes what every other reader of these event args sees.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<City> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<City>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetCountries' completion: an ObservableCollection&lt;Country&gt; at index 0.
    /// </summary>
    public class GetCountriesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetCountriesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Country> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Country>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetDefaultLaws' completion: an ObservableCollection&lt;Law&gt; at index 0, each Law carrying
    /// its DefaultValue.
    /// </summary>
    public class GetDefaultLawsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetDefaultLawsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Law> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Law>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetEmloymentTypes' completion: an ObservableCollection&lt;EmploymentType&gt; at index 0.
    /// </summary>
    public class GetEmloymentTypesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetEmloymentTypesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<EmploymentType> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<EmploymentType>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetEmploymentTypesUsedCount's completion: a collection of EmploymentTypeUsedCount, each
    /// pairing an EmploymentTypeID with its UsedCount.
    /// </summary>
    public class GetEmploymentTypesUsedCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetEmploymentTypesUsedCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<EmploymentTypeUsedCount> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<EmploymentTypeUsedCount>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetHolidayTypes' completion: an ObservableCollection&lt;HolidayType&gt; at index 0.
    /// </summary>
    public class GetHolidayTypesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetHolidayTypesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<HolidayType> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<HolidayType>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetLawUnitTypes' completion: an ObservableCollection&lt;LawUnitType&gt; at index 0.
    /// </summary>
    public class GetLawUnitTypesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetLawUnitTypesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<LawUnitType> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<LawUnitType>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetProductAbilityLimitation's completion is the one here with four slots: three out values
    /// followed by the operation's bool return value.
    /// </summary>
    public class GetProductAbilityLimitationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetProductAbilityLimitationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Slot 0, the first out value; like each of the four getters it runs the error and cancel
        /// check itself, so any one of them throws on a failed or cancelled call.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<bool> abilities {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<bool>)(this.results[0]));
            }
        }

        /// <summary>
        /// Slot 1 maps a string key to a uint limit, so every value lies between 0 and 4294967295
        /// and none is negative; reading an absent key through the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, uint> limitations {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.Dictionary<string, uint>)(this.results[1]));
            }
        }

        /// <summary>
        /// Slot 2, the serial as text; null when the slot is null.
        /// </summary>
        public string serial {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[2]));
            }
        }

        /// <summary>
        /// Slot 3 is the bool the operation returns. Trace: results {abilities, limitations, "X",
        /// true} gives abilities from 0, limitations from 1, serial "X" from 2 and Result true from
        /// 3; moving any slot breaks every getter after it.
        /// </summary>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[3]));
            }
        }
    }

    /// <summary>
    /// GetProvincesByCountryID's completion: an ObservableCollection&lt;Province&gt; at index 0.
    /// </summary>
    public class GetProvincesByCountryIDCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetProvincesByCountryIDCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Province> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Province>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetSettings' completion: a Dictionary&lt;string, string&gt; at index 0, with one value per
    /// unique key; TryGetValue returns false for a key that is absent, where the indexer throws.
    /// </summary>
    public class GetSettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetSettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.Generic.Dictionary<string, string> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.Dictionary<string, string>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetUserMonth returns a Result rather than a date or a collection, so whatever comes back for
    /// the month travels inside that object.
    /// </summary>
    public class GetUserMonthCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetUserMonthCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetWizardData's completion: the byte array in slot 0, returned as the same array instance.
    /// </summary>
    public class GetWizardDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetWizardDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }

    /// <summary>
    /// GetWorkTypes' completion: an ObservableCollection&lt;WorkType&gt; at index 0.
    /// </summary>
    public class GetWorkTypesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetWorkTypesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<WorkType> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<WorkType>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// IsLocalSqlServer's completion, whose single value is a plain bool.
    /// </summary>
    public class IsLocalSqlServerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public IsLocalSqlServerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Unboxes slot 0 straight to bool, so the slot must hold a boxed bool; unlike the
                // Nullable results here, there is no third state.
                return ((bool)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// IsPersonelCodeLengthGreaterThanParam's completion, whose single value is a
    /// Nullable&lt;bool&gt;.
    /// </summary>
    public class IsPersonelCodeLengthGreaterThanParamCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public IsPersonelCodeLengthGreaterThanParamCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Three outcomes: true, false or null; a null in slot 0 becomes a bool? with no value, so
        /// a caller testing == true treats null the same as false.
        /// </summary>
        public System.Nullable<bool> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Nullable<bool>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// RemoveCity's completion, one Result at index 0.
    /// </summary>
    public class RemoveCityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveCityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// RemoveEmploymentType's completion, one Result at index 0.
    /// </summary>
    public class RemoveEmploymentTypeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveEmploymentTypeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// RemoveHolidayType's completion, one Result at index 0.
    /// </summary>
    public class RemoveHolidayTypeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveHolidayTypeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// RemoveMissionLaw's completion, one Result at index 0.
    /// </summary>
    public class RemoveMissionLawCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveMissionLawCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// RemoveProvince's completion, one Result at index 0.
    /// </summary>
    public class RemoveProvinceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveProvinceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// RemoveVacationLaw's completion, one Result at index 0.
    /// </summary>
    public class RemoveVacationLawCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveVacationLawCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// ResetSetting (singular) and ResetSettings below are separate operations, each with its own
    /// event args, though both hand back one Result.
    /// </summary>
    public class ResetSettingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ResetSettingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// ResetSettings' completion, one Result at index 0.
    /// </summary>
    public class ResetSettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public ResetSettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// UpdateCountry's completion, one Result at index 0.
    /// </summary>
    public class UpdateCountryCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public UpdateCountryCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// UpdateSetting's completion; UpdateSettings below is a separate operation with the same
    /// shape.
    /// </summary>
    public class UpdateSettingCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public UpdateSettingCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// UpdateSettings' completion, one Result at index 0.
    /// </summary>
    public class UpdateSettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public UpdateSettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// UpdateWizardData's completion: where GetWizardData hands back a byte array, this one hands
    /// back only a Result from index 0.
    /// </summary>
    public class UpdateWizardDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public UpdateWizardDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Result)(this.results[0]));
            }
        }
    }
}
