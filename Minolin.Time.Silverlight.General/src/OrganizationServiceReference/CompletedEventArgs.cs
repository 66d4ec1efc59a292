// The XxxCompletedEventArgs of the OrganizationServiceReference operations, written the way the reference writes its own: the
// out parameters first, then the operation's return value as Result, in the order OnEndXxx returns them.
namespace Minolin.Time.Silverlight.General.OrganizationServiceReference {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Completion data for AddAnnouncement. The base AsyncCompletedEventArgs carries Error,
    /// Cancelled and UserState, and this class adds only the results array, whose index 0 holds the
    /// operation's return value.
    /// </summary>
    public class AddAnnouncementCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Nothing here checks the length of this array. An empty array would make the Result
        /// getter throw IndexOutOfRangeException after the error check passes.
        /// </summary>
        private object[] results;

        /// <summary>
        /// exception, cancelled and userState go to the base class, which exposes them as Error,
        /// Cancelled and UserState. UserState comes back unchanged, so a handler can tell apart
        /// calls it started with different state objects.
        /// </summary>
        public AddAnnouncementCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                // This guards every read. For example, if the call ended with a TimeoutException
                // in Error, reading Result throws TargetInvocationException whose InnerException
                // is that TimeoutException. A cancelled call throws InvalidOperationException
                // instead.
                this.RaiseExceptionIfNecessary();
                // A completed call does not mean the add worked, because the returned Result
                // reports the outcome itself. A null at index 0 reaches the caller as null, since
                // casting null to a class does not throw.
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for AddCycle, laid out like AddAnnouncement's. The Result is reached only
    /// through the getter, which checks for errors first.
    /// </summary>
    public class AddCycleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddCycleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// The type is written out in full, so it names this reference's Result and not the classes
        /// called Result in the LogIn and General references.
        /// </summary>
        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for AddOffice. Check Cancelled and Error before reading Result, because
    /// reading it in either case throws instead of returning.
    /// </summary>
    public class AddOfficeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddOfficeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for AddOrganization. The getter returns the very object stored at index 0,
    /// so a change one handler makes to it is seen by every other handler reading the same event.
    /// </summary>
    public class AddOrganizationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddOrganizationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for AddTitle. Result is read from the array again on every access, and each
    /// access repeats the error check first.
    /// </summary>
    public class AddTitleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddTitleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for AddTransportService. It has no out parameters, so the getter reads only
    /// index 0.
    /// </summary>
    public class AddTransportServiceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddTransportServiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for AddZone. It returns a Result, not a Zone, so the saved Zone object
    /// itself does not come back through this event.
    /// </summary>
    public class AddZoneCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public AddZoneCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for EditAnnouncement. Edits report through the same Result type as adds, so
    /// one routine that reads that type can handle both.
    /// </summary>
    public class EditAnnouncementCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditAnnouncementCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for EditCycle. A cancelled edit makes the getter throw
    /// InvalidOperationException, so test Cancelled before reading Result.
    /// </summary>
    public class EditCycleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditCycleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for EditDelegateOption. Only a Result comes back, while
    /// GetDelegateOptionCompletedEventArgs further down carries the DelegateOption itself.
    /// </summary>
    public class EditDelegateOptionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditDelegateOptionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for EditOffice. It uses the same single-Result getter as the other Edit
    /// operations.
    /// </summary>
    public class EditOfficeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditOfficeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// EditOrganization is the only Edit or Add here whose return value is a collection of Result.
    /// A handler must inspect each element rather than a single outcome.
    /// </summary>
    public class EditOrganizationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditOrganizationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// The declared type has to match what index 0 holds. Reading the getter as a single Result
        /// while the array holds a collection throws InvalidCastException.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.Result> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // A null collection passes the cast and comes back as null, so guard before
                // iterating. An empty collection returns normally, with no outcomes to inspect.
                return ((System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.Result>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for EditTitle, with one Result and the same error handling as the rest.
    /// </summary>
    public class EditTitleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditTitleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for EditTransportService. A failure in the call itself surfaces only as the
    /// exception the getter throws, not as a Result.
    /// </summary>
    public class EditTransportServiceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditTransportServiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for EditZone, with the same layout. The cast to this namespace's Result is
    /// the only conversion performed.
    /// </summary>
    public class EditZoneCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public EditZoneCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetAnnoucementInfoes. The list arrives as an ObservableCollection of
    /// AnnouncementInfo, so it can be bound directly and raises CollectionChanged when items are
    /// later added or removed.
    /// </summary>
    public class GetAnnoucementInfoesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetAnnoucementInfoesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<AnnouncementInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                // An empty collection is an ordinary answer and returns normally. Only an error or
                // a cancellation makes this getter throw.
                return ((System.Collections.ObjectModel.ObservableCollection<AnnouncementInfo>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetAnnoucementOtherInfo. It returns one AnnouncementOtherInfo object
    /// rather than a collection, and a null at index 0 is returned as null.
    /// </summary>
    public class GetAnnoucementOtherInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetAnnoucementOtherInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.AnnouncementOtherInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.AnnouncementOtherInfo)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetAnnouncementStatusCount. The return value is a collection of
    /// AnnouncemtnStatus items, not a single number, so counts are read from the elements.
    /// </summary>
    public class GetAnnouncementStatusCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetAnnouncementStatusCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<AnnouncemtnStatus> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<AnnouncemtnStatus>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetAuthorizedOffices. It yields Office items, the same element type as
    /// GetOffices, so both lists can feed the same bindings.
    /// </summary>
    public class GetAuthorizedOfficesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetAuthorizedOfficesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Office> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Office>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetAuthorizedOfficesUsedCount. It returns OfficeUsedCount items rather
    /// than Office, all in one collection for the whole call.
    /// </summary>
    public class GetAuthorizedOfficesUsedCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetAuthorizedOfficesUsedCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<OfficeUsedCount> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<OfficeUsedCount>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetAuthorizedOrganizations. It returns Organization items, while
    /// GetOrganizations returns OrganizationInfo items, so code that reads one type cannot assume
    /// the other's members.
    /// </summary>
    public class GetAuthorizedOrganizationsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetAuthorizedOrganizationsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Organization> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Organization>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetAuthorizedPosition. Although the name is singular, it returns a
    /// collection of Position.
    /// </summary>
    public class GetAuthorizedPositionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetAuthorizedPositionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Position> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Position>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetAuthorizedTitleUsedCount. It returns TitleUsedCount items, as the
    /// office and zone used-count calls do for their own types.
    /// </summary>
    public class GetAuthorizedTitleUsedCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetAuthorizedTitleUsedCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.TitleUsedCount> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.TitleUsedCount>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetAuthorizedTitles. It returns Title items in an ObservableCollection.
    /// </summary>
    public class GetAuthorizedTitlesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetAuthorizedTitlesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Title> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Title>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetAuthorizedTransportServices. It returns TransportService items.
    /// </summary>
    public class GetAuthorizedTransportServicesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetAuthorizedTransportServicesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<TransportService> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<TransportService>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetAuthorizedZones. It returns Zone items, the same element type as
    /// GetZones.
    /// </summary>
    public class GetAuthorizedZonesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetAuthorizedZonesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Zone> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Zone>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetAuthorizedZonesUsedCount. It returns ZoneUsedCount items rather than
    /// Zone.
    /// </summary>
    public class GetAuthorizedZonesUsedCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetAuthorizedZonesUsedCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<ZoneUsedCount> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<ZoneUsedCount>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetCurrentAnnoucementInfoes. Its elements are CurrentAnnouncement, a
    /// different type from the AnnouncementInfo items of GetAnnoucementInfoes.
    /// </summary>
    public class GetCurrentAnnoucementInfoesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetCurrentAnnoucementInfoesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<CurrentAnnouncement> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<CurrentAnnouncement>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetCurrentUnreadedAnnouncementCount. This is one of the few value-type
    /// results here: the count arrives boxed at index 0.
    /// </summary>
    public class GetCurrentUnreadedAnnouncementCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetCurrentUnreadedAnnouncementCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Unboxing must name int exactly. A null throws NullReferenceException, and a
                // boxed long or short throws InvalidCastException rather than converting.
                return ((int)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetCycleUser. It returns one CycleUser, while GetCycleUsers next returns
    /// a collection of the same type.
    /// </summary>
    public class GetCycleUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetCycleUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.CycleUser Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.CycleUser)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetCycleUsers. It returns CycleUser items in an ObservableCollection.
    /// </summary>
    public class GetCycleUsersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetCycleUsersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<CycleUser> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<CycleUser>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetCycles. It returns Cycle items.
    /// </summary>
    public class GetCyclesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetCyclesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Cycle> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Cycle>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetDelegateOption. It returns a single DelegateOption, the same type
    /// whose changes EditDelegateOption reports only through a Result.
    /// </summary>
    public class GetDelegateOptionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetDelegateOptionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public DelegateOption Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DelegateOption)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetOffices. It returns Office items.
    /// </summary>
    public class GetOfficesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetOfficesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Office> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Office>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetOrganizationOffices. It returns OfficeInfo items rather than Office.
    /// </summary>
    public class GetOrganizationOfficesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetOrganizationOfficesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<OfficeInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<OfficeInfo>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetOrganizations. It returns OrganizationInfo items.
    /// </summary>
    public class GetOrganizationsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetOrganizationsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.OrganizationInfo> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.OrganizationInfo>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetPositionUsers. It returns PositionUsersTree items in one
    /// ObservableCollection at the top level.
    /// </summary>
    public class GetPositionUsersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetPositionUsersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<PositionUsersTree> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<PositionUsersTree>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for GetZones. It returns Zone items.
    /// </summary>
    public class GetZonesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public GetZonesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.ObjectModel.ObservableCollection<Zone> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<Zone>)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for RemoveAnnouncement. Removals report through this namespace's Result,
    /// like adds and edits.
    /// </summary>
    public class RemoveAnnouncementCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveAnnouncementCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for RemoveCylce. It has the same single-Result layout, and the getter throws
    /// before returning when the call failed or was cancelled.
    /// </summary>
    public class RemoveCylceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveCylceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for RemoveOffice. The Result returned describes the removal, not the removed
    /// Office.
    /// </summary>
    public class RemoveOfficeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveOfficeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for RemoveOrganization. It returns one Result, unlike EditOrganization,
    /// which returns a collection of them.
    /// </summary>
    public class RemoveOrganizationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveOrganizationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for RemoveTitle. It has the same layout and error handling as the other
    /// Remove operations.
    /// </summary>
    public class RemoveTitleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveTitleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for RemoveTransportService. Index 0 holds its Result.
    /// </summary>
    public class RemoveTransportServiceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveTransportServiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion data for RemoveZone. As everywhere in this file, Result is safe to read only when
    /// Error is null and Cancelled is false.
    /// </summary>
    public class RemoveZoneCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        public RemoveZoneCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Result Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Minolin.Time.Silverlight.General.OrganizationServiceReference.Result)(this.results[0]));
            }
        }
    }
}
