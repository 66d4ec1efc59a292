// The client of the OrganizationService operations, written the way the other references write theirs: an
// XxxAsync method and XxxCompleted event per operation over ClientBase.InvokeAsync; the channel is
// ClientBase's own.
namespace Minolin.Time.Silverlight.General.OrganizationServiceReference {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class OrganizationServiceClient : System.ServiceModel.ClientBase<OrganizationService>, OrganizationService {

        public OrganizationServiceClient() {
        }

        /// <summary>
        /// Selects a named endpoint element from client configuration instead of the default. Use
        /// it when the configuration declares more than one endpoint for the OrganizationService
        /// contract.
        /// </summary>
        public OrganizationServiceClient(string endpointConfigurationName) : base(endpointConfigurationName) {
        }

        /// <summary>
        /// Uses the named endpoint's binding and settings, but remoteAddress replaces the
        /// configured address. The same configured binding can then reach different servers.
        /// </summary>
        public OrganizationServiceClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress) {
        }

        /// <summary>
        /// Builds the client from an explicit binding and address with no configuration lookup.
        /// Every operation below then goes through a channel made from these two objects.
        /// </summary>
        public OrganizationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress) {
        }

        /// <summary>
        /// Raised after GetOrganizationsAsync finishes, on the synchronization context that
        /// InvokeAsync captured when the call was made. A call made on the UI thread therefore gets
        /// its handler on the UI thread. With no subscriber the outcome is dropped and nothing else
        /// reports it.
        /// </summary>
        public event System.EventHandler<GetOrganizationsCompletedEventArgs> GetOrganizationsCompleted;

        /// <summary>
        /// Implemented explicitly, so it can be called only through an OrganizationService
        /// reference. This is why every InvokeAsync lambda in the class casts this to
        /// OrganizationService first. The token array is passed by reference, not copied.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetOrganizations(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOrganizations(token, callback, asyncState);
        }

        /// <summary>
        /// Must receive the IAsyncResult returned by the matching Begin call. If the operation
        /// failed, ending it throws. InvokeAsync catches that exception and hands it to the handler
        /// as e.Error, so it does not reach the caller of GetOrganizationsAsync.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.OrganizationInfo> OrganizationService.EndGetOrganizations(System.IAsyncResult result) {
            return base.Channel.EndGetOrganizations(result);
        }

        /// <summary>
        /// Delegates with a null userState. e.UserState is then null in the handler, so overlapping
        /// calls cannot be told apart by it.
        /// </summary>
        public void GetOrganizationsAsync(byte[] token) {
            this.GetOrganizationsAsync(token, null);
        }

        /// <summary>
        /// InvokeAsync runs the steps in order. It boxes the arguments into inValues. The first
        /// lambda starts the call with each value cast back by its index. The second lambda ends
        /// the call and wraps the collection as Results[0]. The third lambda builds the typed event
        /// args and raises GetOrganizationsCompleted. Here inValues holds only the token, at index
        /// 0.
        /// </summary>
        public void GetOrganizationsAsync(byte[] token, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetOrganizations(((byte[])(inValues[0])), callback, asyncState),
                new object[] { token },
                result => { System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.OrganizationInfo> retVal = ((OrganizationService)(this)).EndGetOrganizations(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetOrganizationsCompleted != null) this.GetOrganizationsCompleted(this, new GetOrganizationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Subscribers get the Organization collection, or the error, from
        /// GetAuthorizedOrganizationsAsync. The handler runs on the context captured at call time.
        /// </summary>
        public event System.EventHandler<GetAuthorizedOrganizationsCompletedEventArgs> GetAuthorizedOrganizationsCompleted;

        /// <summary>
        /// Forwards to ClientBase's channel. It has the same signature as BeginGetOrganizations,
        /// and only the operation name differs.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetAuthorizedOrganizations(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAuthorizedOrganizations(token, callback, asyncState);
        }

        /// <summary>
        /// Returns a collection of Organization, not the OrganizationInfo items that
        /// EndGetOrganizations returns. Handlers of the two events therefore see different item
        /// types.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<Organization> OrganizationService.EndGetAuthorizedOrganizations(System.IAsyncResult result) {
            return base.Channel.EndGetAuthorizedOrganizations(result);
        }

        /// <summary>
        /// Passes null as userState. Callers that issue several of these calls at once need the
        /// longer overload to match replies.
        /// </summary>
        public void GetAuthorizedOrganizationsAsync(byte[] token) {
            this.GetAuthorizedOrganizationsAsync(token, null);
        }

        /// <summary>
        /// The token is boxed at index 0 of inValues and cast back as byte[] in the begin lambda.
        /// The end lambda puts the collection at Results[0], which the
        /// GetAuthorizedOrganizationsCompletedEventArgs constructor receives as e.Results.
        /// </summary>
        public void GetAuthorizedOrganizationsAsync(byte[] token, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetAuthorizedOrganizations(((byte[])(inValues[0])), callback, asyncState),
                new object[] { token },
                result => { System.Collections.ObjectModel.ObservableCollection<Organization> retVal = ((OrganizationService)(this)).EndGetAuthorizedOrganizations(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetAuthorizedOrganizationsCompleted != null) this.GetAuthorizedOrganizationsCompleted(this, new GetAuthorizedOrganizationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when an AddOrganizationAsync call ends. e.Results then holds a single Result
        /// object, or is null when e.Error is set.
        /// </summary>
        public event System.EventHandler<AddOrganizationCompletedEventArgs> AddOrganizationCompleted;

        /// <summary>
        /// Takes three payload arguments: token, organization and position. Their order must match
        /// the order the inValues array below is built in.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginAddOrganization(byte[] token, Organization organization, PositionTreeExtend position, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddOrganization(token, organization, position, callback, asyncState);
        }

        /// <summary>
        /// Returns one Result for the add, unlike EndEditOrganization, which returns a collection
        /// of Result.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndAddOrganization(System.IAsyncResult result) {
            return base.Channel.EndAddOrganization(result);
        }

        /// <summary>
        /// Short form with a null userState. The organization and position objects are passed on by
        /// reference.
        /// </summary>
        public void AddOrganizationAsync(byte[] token, Organization organization, PositionTreeExtend position) {
            this.AddOrganizationAsync(token, organization, position, null);
        }

        /// <summary>
        /// inValues is built as { token, organization, position }. The begin lambda reads index 0
        /// as byte[], index 1 as Organization and index 2 as PositionTreeExtend. Adding a parameter
        /// means inserting it at the same position in the array, the casts and the Begin signature.
        /// Otherwise an index points at the wrong value and the cast throws InvalidCastException.
        /// </summary>
        public void AddOrganizationAsync(byte[] token, Organization organization, PositionTreeExtend position, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginAddOrganization(((byte[])(inValues[0])), ((Organization)(inValues[1])), ((PositionTreeExtend)(inValues[2])), callback, asyncState),
                new object[] { token, organization, position },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndAddOrganization(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.AddOrganizationCompleted != null) this.AddOrganizationCompleted(this, new AddOrganizationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when EditOrganizationAsync ends. Its payload is a collection of Result rather
        /// than one Result.
        /// </summary>
        public event System.EventHandler<EditOrganizationCompletedEventArgs> EditOrganizationCompleted;

        /// <summary>
        /// Has the same parameter list as BeginAddOrganization: token, Organization and
        /// PositionTreeExtend.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginEditOrganization(byte[] token, Organization organization, PositionTreeExtend position, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditOrganization(token, organization, position, callback, asyncState);
        }

        /// <summary>
        /// The end step yields ObservableCollection of Result. The end lambda stores that whole
        /// collection as the single element Results[0].
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.Result> OrganizationService.EndEditOrganization(System.IAsyncResult result) {
            return base.Channel.EndEditOrganization(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void EditOrganizationAsync(byte[] token, Organization organization, PositionTreeExtend position) {
            this.EditOrganizationAsync(token, organization, position, null);
        }

        /// <summary>
        /// The indices are the same as for AddOrganizationAsync: 0 is token, 1 is organization, 2
        /// is position. Only the Begin and End methods called and the event raised differ.
        /// </summary>
        public void EditOrganizationAsync(byte[] token, Organization organization, PositionTreeExtend position, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginEditOrganization(((byte[])(inValues[0])), ((Organization)(inValues[1])), ((PositionTreeExtend)(inValues[2])), callback, asyncState),
                new object[] { token, organization, position },
                result => { System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.Result> retVal = ((OrganizationService)(this)).EndEditOrganization(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.EditOrganizationCompleted != null) this.EditOrganizationCompleted(this, new EditOrganizationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when RemoveOrganizationAsync ends, carrying one Result, or an error with null
        /// results.
        /// </summary>
        public event System.EventHandler<RemoveOrganizationCompletedEventArgs> RemoveOrganizationCompleted;

        /// <summary>
        /// The organization is identified by a byte, so only IDs 0 to 255 can be sent. The position
        /// is identified by an int.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginRemoveOrganization(byte[] token, byte organizationID, int positionID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveOrganization(token, organizationID, positionID, callback, asyncState);
        }

        /// <summary>
        /// Returns a single Result for the removal.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndRemoveOrganization(System.IAsyncResult result) {
            return base.Channel.EndRemoveOrganization(result);
        }

        /// <summary>
        /// An int organization ID must be cast to byte by the caller before this call. An unchecked
        /// cast of 300, for example, gives 44.
        /// </summary>
        public void RemoveOrganizationAsync(byte[] token, byte organizationID, int positionID) {
            this.RemoveOrganizationAsync(token, organizationID, positionID, null);
        }

        /// <summary>
        /// Example: RemoveOrganizationAsync(token, 3, 17) builds { token, boxed byte 3, boxed int
        /// 17 }. The begin lambda unboxes index 1 as byte 3 and index 2 as int 17. A boxed value
        /// unboxes only to its exact type, so putting an int where the lambda casts to byte throws
        /// InvalidCastException.
        /// </summary>
        public void RemoveOrganizationAsync(byte[] token, byte organizationID, int positionID, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginRemoveOrganization(((byte[])(inValues[0])), ((byte)(inValues[1])), ((int)(inValues[2])), callback, asyncState),
                new object[] { token, organizationID, positionID },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndRemoveOrganization(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.RemoveOrganizationCompleted != null) this.RemoveOrganizationCompleted(this, new RemoveOrganizationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised with the Title collection from GetAuthorizedTitlesAsync.
        /// </summary>
        public event System.EventHandler<GetAuthorizedTitlesCompletedEventArgs> GetAuthorizedTitlesCompleted;

        /// <summary>
        /// Takes only the token, like the other list reads in this class.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetAuthorizedTitles(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAuthorizedTitles(token, callback, asyncState);
        }

        /// <summary>
        /// The collection comes back typed as ObservableCollection of Title. A handler can bind it
        /// to a list control as it is.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<Title> OrganizationService.EndGetAuthorizedTitles(System.IAsyncResult result) {
            return base.Channel.EndGetAuthorizedTitles(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void GetAuthorizedTitlesAsync(byte[] token) {
            this.GetAuthorizedTitlesAsync(token, null);
        }

        /// <summary>
        /// One input value, the token at index 0. The end lambda wraps the Title collection as
        /// Results[0].
        /// </summary>
        public void GetAuthorizedTitlesAsync(byte[] token, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetAuthorizedTitles(((byte[])(inValues[0])), callback, asyncState),
                new object[] { token },
                result => { System.Collections.ObjectModel.ObservableCollection<Title> retVal = ((OrganizationService)(this)).EndGetAuthorizedTitles(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetAuthorizedTitlesCompleted != null) this.GetAuthorizedTitlesCompleted(this, new GetAuthorizedTitlesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised with the TitleUsedCount collection from GetAuthorizedTitleUsedCountAsync.
        /// </summary>
        public event System.EventHandler<GetAuthorizedTitleUsedCountCompletedEventArgs> GetAuthorizedTitleUsedCountCompleted;

        /// <summary>
        /// Forwards to the channel with only the token.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetAuthorizedTitleUsedCount(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAuthorizedTitleUsedCount(token, callback, asyncState);
        }

        /// <summary>
        /// Returns TitleUsedCount items, a type separate from the Title items of
        /// EndGetAuthorizedTitles.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.TitleUsedCount> OrganizationService.EndGetAuthorizedTitleUsedCount(System.IAsyncResult result) {
            return base.Channel.EndGetAuthorizedTitleUsedCount(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void GetAuthorizedTitleUsedCountAsync(byte[] token) {
            this.GetAuthorizedTitleUsedCountAsync(token, null);
        }

        /// <summary>
        /// Same shape as GetAuthorizedTitlesAsync, with TitleUsedCount in place of Title in the end
        /// lambda.
        /// </summary>
        public void GetAuthorizedTitleUsedCountAsync(byte[] token, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetAuthorizedTitleUsedCount(((byte[])(inValues[0])), callback, asyncState),
                new object[] { token },
                result => { System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.TitleUsedCount> retVal = ((OrganizationService)(this)).EndGetAuthorizedTitleUsedCount(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetAuthorizedTitleUsedCountCompleted != null) this.GetAuthorizedTitleUsedCountCompleted(this, new GetAuthorizedTitleUsedCountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when AddTitleAsync ends, carrying a single Result.
        /// </summary>
        public event System.EventHandler<AddTitleCompletedEventArgs> AddTitleCompleted;

        /// <summary>
        /// Sends the token and one Title.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginAddTitle(byte[] token, Title title, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddTitle(token, title, callback, asyncState);
        }

        /// <summary>
        /// Returns a single Result for the add.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndAddTitle(System.IAsyncResult result) {
            return base.Channel.EndAddTitle(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void AddTitleAsync(byte[] token, Title title) {
            this.AddTitleAsync(token, title, null);
        }

        /// <summary>
        /// inValues is { token, title }. Index 1 is cast back to Title in the begin lambda.
        /// </summary>
        public void AddTitleAsync(byte[] token, Title title, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginAddTitle(((byte[])(inValues[0])), ((Title)(inValues[1])), callback, asyncState),
                new object[] { token, title },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndAddTitle(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.AddTitleCompleted != null) this.AddTitleCompleted(this, new AddTitleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when EditTitleAsync ends, carrying a single Result.
        /// </summary>
        public event System.EventHandler<EditTitleCompletedEventArgs> EditTitleCompleted;

        /// <summary>
        /// Same parameter list as BeginAddTitle. The two differ only in the channel method they
        /// reach.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginEditTitle(byte[] token, Title title, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditTitle(token, title, callback, asyncState);
        }

        /// <summary>
        /// Returns a single Result. This differs from organizations, where editing returns a
        /// collection.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndEditTitle(System.IAsyncResult result) {
            return base.Channel.EndEditTitle(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void EditTitleAsync(byte[] token, Title title) {
            this.EditTitleAsync(token, title, null);
        }

        /// <summary>
        /// inValues is { token, title }. The begin lambda reads index 1 as Title.
        /// </summary>
        public void EditTitleAsync(byte[] token, Title title, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginEditTitle(((byte[])(inValues[0])), ((Title)(inValues[1])), callback, asyncState),
                new object[] { token, title },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndEditTitle(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.EditTitleCompleted != null) this.EditTitleCompleted(this, new EditTitleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when RemoveTitleAsync ends, carrying a single Result.
        /// </summary>
        public event System.EventHandler<RemoveTitleCompletedEventArgs> RemoveTitleCompleted;

        /// <summary>
        /// The title is identified by an int ID rather than by a Title object.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginRemoveTitle(byte[] token, int titleID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveTitle(token, titleID, callback, asyncState);
        }

        /// <summary>
        /// Returns a single Result for the removal.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndRemoveTitle(System.IAsyncResult result) {
            return base.Channel.EndRemoveTitle(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void RemoveTitleAsync(byte[] token, int titleID) {
            this.RemoveTitleAsync(token, titleID, null);
        }

        /// <summary>
        /// The int titleID is boxed at index 1 and unboxed as int. The two types match, so the cast
        /// succeeds.
        /// </summary>
        public void RemoveTitleAsync(byte[] token, int titleID, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginRemoveTitle(((byte[])(inValues[0])), ((int)(inValues[1])), callback, asyncState),
                new object[] { token, titleID },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndRemoveTitle(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.RemoveTitleCompleted != null) this.RemoveTitleCompleted(this, new RemoveTitleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised with the TransportService collection from GetAuthorizedTransportServicesAsync.
        /// </summary>
        public event System.EventHandler<GetAuthorizedTransportServicesCompletedEventArgs> GetAuthorizedTransportServicesCompleted;

        /// <summary>
        /// Forwards to the channel with only the token.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetAuthorizedTransportServices(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAuthorizedTransportServices(token, callback, asyncState);
        }

        /// <summary>
        /// Returns ObservableCollection of TransportService, which AddTransportService and
        /// EditTransportService also take one item of.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<TransportService> OrganizationService.EndGetAuthorizedTransportServices(System.IAsyncResult result) {
            return base.Channel.EndGetAuthorizedTransportServices(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void GetAuthorizedTransportServicesAsync(byte[] token) {
            this.GetAuthorizedTransportServicesAsync(token, null);
        }

        /// <summary>
        /// One input value, the token at index 0. The collection becomes Results[0].
        /// </summary>
        public void GetAuthorizedTransportServicesAsync(byte[] token, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetAuthorizedTransportServices(((byte[])(inValues[0])), callback, asyncState),
                new object[] { token },
                result => { System.Collections.ObjectModel.ObservableCollection<TransportService> retVal = ((OrganizationService)(this)).EndGetAuthorizedTransportServices(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetAuthorizedTransportServicesCompleted != null) this.GetAuthorizedTransportServicesCompleted(this, new GetAuthorizedTransportServicesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when AddTransportServiceAsync ends, carrying a single Result.
        /// </summary>
        public event System.EventHandler<AddTransportServiceCompletedEventArgs> AddTransportServiceCompleted;

        /// <summary>
        /// Sends the token and one TransportService object.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginAddTransportService(byte[] token, TransportService transportService, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddTransportService(token, transportService, callback, asyncState);
        }

        /// <summary>
        /// Returns a single Result.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndAddTransportService(System.IAsyncResult result) {
            return base.Channel.EndAddTransportService(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void AddTransportServiceAsync(byte[] token, TransportService transportService) {
            this.AddTransportServiceAsync(token, transportService, null);
        }

        /// <summary>
        /// inValues is { token, transportService }. Index 1 is cast back to TransportService.
        /// </summary>
        public void AddTransportServiceAsync(byte[] token, TransportService transportService, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginAddTransportService(((byte[])(inValues[0])), ((TransportService)(inValues[1])), callback, asyncState),
                new object[] { token, transportService },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndAddTransportService(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.AddTransportServiceCompleted != null) this.AddTransportServiceCompleted(this, new AddTransportServiceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when EditTransportServiceAsync ends, carrying a single Result.
        /// </summary>
        public event System.EventHandler<EditTransportServiceCompletedEventArgs> EditTransportServiceCompleted;

        /// <summary>
        /// Same parameters as BeginAddTransportService.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginEditTransportService(byte[] token, TransportService transportService, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditTransportService(token, transportService, callback, asyncState);
        }

        /// <summary>
        /// Returns a single Result.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndEditTransportService(System.IAsyncResult result) {
            return base.Channel.EndEditTransportService(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void EditTransportServiceAsync(byte[] token, TransportService transportService) {
            this.EditTransportServiceAsync(token, transportService, null);
        }

        /// <summary>
        /// Same array layout as AddTransportServiceAsync. Only the Begin and End names and the
        /// event differ.
        /// </summary>
        public void EditTransportServiceAsync(byte[] token, TransportService transportService, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginEditTransportService(((byte[])(inValues[0])), ((TransportService)(inValues[1])), callback, asyncState),
                new object[] { token, transportService },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndEditTransportService(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.EditTransportServiceCompleted != null) this.EditTransportServiceCompleted(this, new EditTransportServiceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when RemoveTransportServiceAsync ends, carrying a single Result.
        /// </summary>
        public event System.EventHandler<RemoveTransportServiceCompletedEventArgs> RemoveTransportServiceCompleted;

        /// <summary>
        /// The transport service is identified by an int ID.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginRemoveTransportService(byte[] token, int transportServiceID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveTransportService(token, transportServiceID, callback, asyncState);
        }

        /// <summary>
        /// Returns a single Result.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndRemoveTransportService(System.IAsyncResult result) {
            return base.Channel.EndRemoveTransportService(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void RemoveTransportServiceAsync(byte[] token, int transportServiceID) {
            this.RemoveTransportServiceAsync(token, transportServiceID, null);
        }

        /// <summary>
        /// inValues is { token, transportServiceID }. The boxed int at index 1 unboxes as int.
        /// </summary>
        public void RemoveTransportServiceAsync(byte[] token, int transportServiceID, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginRemoveTransportService(((byte[])(inValues[0])), ((int)(inValues[1])), callback, asyncState),
                new object[] { token, transportServiceID },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndRemoveTransportService(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.RemoveTransportServiceCompleted != null) this.RemoveTransportServiceCompleted(this, new RemoveTransportServiceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised with the Office collection from GetAuthorizedOfficesAsync.
        /// </summary>
        public event System.EventHandler<GetAuthorizedOfficesCompletedEventArgs> GetAuthorizedOfficesCompleted;

        /// <summary>
        /// Forwards to the channel with only the token.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetAuthorizedOffices(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAuthorizedOffices(token, callback, asyncState);
        }

        /// <summary>
        /// Returns Office items, the same item type that EndGetOffices returns.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<Office> OrganizationService.EndGetAuthorizedOffices(System.IAsyncResult result) {
            return base.Channel.EndGetAuthorizedOffices(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void GetAuthorizedOfficesAsync(byte[] token) {
            this.GetAuthorizedOfficesAsync(token, null);
        }

        /// <summary>
        /// One input value, the token at index 0. The Office collection becomes Results[0].
        /// </summary>
        public void GetAuthorizedOfficesAsync(byte[] token, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetAuthorizedOffices(((byte[])(inValues[0])), callback, asyncState),
                new object[] { token },
                result => { System.Collections.ObjectModel.ObservableCollection<Office> retVal = ((OrganizationService)(this)).EndGetAuthorizedOffices(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetAuthorizedOfficesCompleted != null) this.GetAuthorizedOfficesCompleted(this, new GetAuthorizedOfficesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised with the Office collection from GetOfficesAsync. It is a separate event from
        /// GetAuthorizedOfficesCompleted, even though both carry Office items.
        /// </summary>
        public event System.EventHandler<GetOfficesCompletedEventArgs> GetOfficesCompleted;

        /// <summary>
        /// Takes only the token, like BeginGetAuthorizedOffices, but reaches a different channel
        /// operation.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetOffices(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOffices(token, callback, asyncState);
        }

        /// <summary>
        /// Returns ObservableCollection of Office.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<Office> OrganizationService.EndGetOffices(System.IAsyncResult result) {
            return base.Channel.EndGetOffices(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void GetOfficesAsync(byte[] token) {
            this.GetOfficesAsync(token, null);
        }

        /// <summary>
        /// One input value, the token at index 0. Handlers of GetAuthorizedOfficesCompleted are not
        /// called for this operation.
        /// </summary>
        public void GetOfficesAsync(byte[] token, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetOffices(((byte[])(inValues[0])), callback, asyncState),
                new object[] { token },
                result => { System.Collections.ObjectModel.ObservableCollection<Office> retVal = ((OrganizationService)(this)).EndGetOffices(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetOfficesCompleted != null) this.GetOfficesCompleted(this, new GetOfficesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised with the OfficeInfo collection from GetOrganizationOfficesAsync.
        /// </summary>
        public event System.EventHandler<GetOrganizationOfficesCompletedEventArgs> GetOrganizationOfficesCompleted;

        /// <summary>
        /// The organization is given as a byte, matching the byte ID taken by
        /// BeginRemoveOrganization. organizatioID is the parameter's name as written.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetOrganizationOffices(byte[] token, byte organizatioID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOrganizationOffices(token, organizatioID, callback, asyncState);
        }

        /// <summary>
        /// Returns OfficeInfo items, not Office items.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<OfficeInfo> OrganizationService.EndGetOrganizationOffices(System.IAsyncResult result) {
            return base.Channel.EndGetOrganizationOffices(result);
        }

        /// <summary>
        /// Delegates with userState null. The byte argument limits the ID to the range 0 to 255.
        /// </summary>
        public void GetOrganizationOfficesAsync(byte[] token, byte organizatioID) {
            this.GetOrganizationOfficesAsync(token, organizatioID, null);
        }

        /// <summary>
        /// inValues is { token, organizatioID }. Index 1 holds a boxed byte and is unboxed as byte,
        /// so the caller's byte type carries through unchanged.
        /// </summary>
        public void GetOrganizationOfficesAsync(byte[] token, byte organizatioID, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetOrganizationOffices(((byte[])(inValues[0])), ((byte)(inValues[1])), callback, asyncState),
                new object[] { token, organizatioID },
                result => { System.Collections.ObjectModel.ObservableCollection<OfficeInfo> retVal = ((OrganizationService)(this)).EndGetOrganizationOffices(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetOrganizationOfficesCompleted != null) this.GetOrganizationOfficesCompleted(this, new GetOrganizationOfficesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised with the OfficeUsedCount collection from GetAuthorizedOfficesUsedCountAsync.
        /// </summary>
        public event System.EventHandler<GetAuthorizedOfficesUsedCountCompletedEventArgs> GetAuthorizedOfficesUsedCountCompleted;

        /// <summary>
        /// Forwards to the channel with only the token.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetAuthorizedOfficesUsedCount(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAuthorizedOfficesUsedCount(token, callback, asyncState);
        }

        /// <summary>
        /// Returns OfficeUsedCount items.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<OfficeUsedCount> OrganizationService.EndGetAuthorizedOfficesUsedCount(System.IAsyncResult result) {
            return base.Channel.EndGetAuthorizedOfficesUsedCount(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void GetAuthorizedOfficesUsedCountAsync(byte[] token) {
            this.GetAuthorizedOfficesUsedCountAsync(token, null);
        }

        /// <summary>
        /// One input value, the token at index 0. The OfficeUsedCount collection becomes
        /// Results[0].
        /// </summary>
        public void GetAuthorizedOfficesUsedCountAsync(byte[] token, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetAuthorizedOfficesUsedCount(((byte[])(inValues[0])), callback, asyncState),
                new object[] { token },
                result => { System.Collections.ObjectModel.ObservableCollection<OfficeUsedCount> retVal = ((OrganizationService)(this)).EndGetAuthorizedOfficesUsedCount(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetAuthorizedOfficesUsedCountCompleted != null) this.GetAuthorizedOfficesUsedCountCompleted(this, new GetAuthorizedOfficesUsedCountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when AddOfficeAsync ends, carrying a single Result.
        /// </summary>
        public event System.EventHandler<AddOfficeCompletedEventArgs> AddOfficeCompleted;

        /// <summary>
        /// Sends the token and one Office.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginAddOffice(byte[] token, Office office, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddOffice(token, office, callback, asyncState);
        }

        /// <summary>
        /// Returns a single Result.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndAddOffice(System.IAsyncResult result) {
            return base.Channel.EndAddOffice(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void AddOfficeAsync(byte[] token, Office office) {
            this.AddOfficeAsync(token, office, null);
        }

        /// <summary>
        /// inValues is { token, office }. Index 1 is cast back to Office.
        /// </summary>
        public void AddOfficeAsync(byte[] token, Office office, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginAddOffice(((byte[])(inValues[0])), ((Office)(inValues[1])), callback, asyncState),
                new object[] { token, office },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndAddOffice(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.AddOfficeCompleted != null) this.AddOfficeCompleted(this, new AddOfficeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when EditOfficeAsync ends, carrying a single Result.
        /// </summary>
        public event System.EventHandler<EditOfficeCompletedEventArgs> EditOfficeCompleted;

        /// <summary>
        /// Same parameters as BeginAddOffice.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginEditOffice(byte[] token, Office office, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditOffice(token, office, callback, asyncState);
        }

        /// <summary>
        /// Returns a single Result.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndEditOffice(System.IAsyncResult result) {
            return base.Channel.EndEditOffice(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void EditOfficeAsync(byte[] token, Office office) {
            this.EditOfficeAsync(token, office, null);
        }

        /// <summary>
        /// Same layout as AddOfficeAsync, routed to EditOffice and raising EditOfficeCompleted.
        /// </summary>
        public void EditOfficeAsync(byte[] token, Office office, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginEditOffice(((byte[])(inValues[0])), ((Office)(inValues[1])), callback, asyncState),
                new object[] { token, office },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndEditOffice(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.EditOfficeCompleted != null) this.EditOfficeCompleted(this, new EditOfficeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when RemoveOfficeAsync ends, carrying a single Result.
        /// </summary>
        public event System.EventHandler<RemoveOfficeCompletedEventArgs> RemoveOfficeCompleted;

        /// <summary>
        /// The office is identified by an int ID.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginRemoveOffice(byte[] token, int officeID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveOffice(token, officeID, callback, asyncState);
        }

        /// <summary>
        /// Returns a single Result.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndRemoveOffice(System.IAsyncResult result) {
            return base.Channel.EndRemoveOffice(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void RemoveOfficeAsync(byte[] token, int officeID) {
            this.RemoveOfficeAsync(token, officeID, null);
        }

        /// <summary>
        /// inValues is { token, officeID }. The boxed int at index 1 unboxes as int.
        /// </summary>
        public void RemoveOfficeAsync(byte[] token, int officeID, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginRemoveOffice(((byte[])(inValues[0])), ((int)(inValues[1])), callback, asyncState),
                new object[] { token, officeID },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndRemoveOffice(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.RemoveOfficeCompleted != null) this.RemoveOfficeCompleted(this, new RemoveOfficeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised with the Zone collection from GetZonesAsync.
        /// </summary>
        public event System.EventHandler<GetZonesCompletedEventArgs> GetZonesCompleted;

        /// <summary>
        /// Forwards to the channel with only the token.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetZones(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetZones(token, callback, asyncState);
        }

        /// <summary>
        /// Returns ObservableCollection of Zone.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<Zone> OrganizationService.EndGetZones(System.IAsyncResult result) {
            return base.Channel.EndGetZones(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void GetZonesAsync(byte[] token) {
            this.GetZonesAsync(token, null);
        }

        /// <summary>
        /// One input value, the token at index 0. The Zone collection becomes Results[0].
        /// </summary>
        public void GetZonesAsync(byte[] token, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetZones(((byte[])(inValues[0])), callback, asyncState),
                new object[] { token },
                result => { System.Collections.ObjectModel.ObservableCollection<Zone> retVal = ((OrganizationService)(this)).EndGetZones(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetZonesCompleted != null) this.GetZonesCompleted(this, new GetZonesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised with the Zone collection from GetAuthorizedZonesAsync. It is separate from
        /// GetZonesCompleted, though the item type is the same.
        /// </summary>
        public event System.EventHandler<GetAuthorizedZonesCompletedEventArgs> GetAuthorizedZonesCompleted;

        /// <summary>
        /// Forwards to a different channel operation than BeginGetZones, with the same token-only
        /// parameters.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetAuthorizedZones(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAuthorizedZones(token, callback, asyncState);
        }

        /// <summary>
        /// Returns ObservableCollection of Zone.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<Zone> OrganizationService.EndGetAuthorizedZones(System.IAsyncResult result) {
            return base.Channel.EndGetAuthorizedZones(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void GetAuthorizedZonesAsync(byte[] token) {
            this.GetAuthorizedZonesAsync(token, null);
        }

        /// <summary>
        /// One input value, the token at index 0. This call raises only
        /// GetAuthorizedZonesCompleted.
        /// </summary>
        public void GetAuthorizedZonesAsync(byte[] token, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetAuthorizedZones(((byte[])(inValues[0])), callback, asyncState),
                new object[] { token },
                result => { System.Collections.ObjectModel.ObservableCollection<Zone> retVal = ((OrganizationService)(this)).EndGetAuthorizedZones(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetAuthorizedZonesCompleted != null) this.GetAuthorizedZonesCompleted(this, new GetAuthorizedZonesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised with the ZoneUsedCount collection from GetAuthorizedZonesUsedCountAsync.
        /// </summary>
        public event System.EventHandler<GetAuthorizedZonesUsedCountCompletedEventArgs> GetAuthorizedZonesUsedCountCompleted;

        /// <summary>
        /// Forwards to the channel with only the token.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetAuthorizedZonesUsedCount(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAuthorizedZonesUsedCount(token, callback, asyncState);
        }

        /// <summary>
        /// Returns ZoneUsedCount items.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<ZoneUsedCount> OrganizationService.EndGetAuthorizedZonesUsedCount(System.IAsyncResult result) {
            return base.Channel.EndGetAuthorizedZonesUsedCount(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void GetAuthorizedZonesUsedCountAsync(byte[] token) {
            this.GetAuthorizedZonesUsedCountAsync(token, null);
        }

        /// <summary>
        /// One input value, the token at index 0. The ZoneUsedCount collection becomes Results[0].
        /// </summary>
        public void GetAuthorizedZonesUsedCountAsync(byte[] token, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetAuthorizedZonesUsedCount(((byte[])(inValues[0])), callback, asyncState),
                new object[] { token },
                result => { System.Collections.ObjectModel.ObservableCollection<ZoneUsedCount> retVal = ((OrganizationService)(this)).EndGetAuthorizedZonesUsedCount(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetAuthorizedZonesUsedCountCompleted != null) this.GetAuthorizedZonesUsedCountCompleted(this, new GetAuthorizedZonesUsedCountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when AddZoneAsync ends, carrying a single Result.
        /// </summary>
        public event System.EventHandler<AddZoneCompletedEventArgs> AddZoneCompleted;

        /// <summary>
        /// Sends the token and one Zone.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginAddZone(byte[] token, Zone zone, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddZone(token, zone, callback, asyncState);
        }

        /// <summary>
        /// Returns a single Result.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndAddZone(System.IAsyncResult result) {
            return base.Channel.EndAddZone(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void AddZoneAsync(byte[] token, Zone zone) {
            this.AddZoneAsync(token, zone, null);
        }

        /// <summary>
        /// inValues is { token, zone }. Index 1 is cast back to Zone.
        /// </summary>
        public void AddZoneAsync(byte[] token, Zone zone, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginAddZone(((byte[])(inValues[0])), ((Zone)(inValues[1])), callback, asyncState),
                new object[] { token, zone },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndAddZone(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.AddZoneCompleted != null) this.AddZoneCompleted(this, new AddZoneCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when EditZoneAsync ends, carrying a single Result.
        /// </summary>
        public event System.EventHandler<EditZoneCompletedEventArgs> EditZoneCompleted;

        /// <summary>
        /// Same parameters as BeginAddZone.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginEditZone(byte[] token, Zone zone, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditZone(token, zone, callback, asyncState);
        }

        /// <summary>
        /// Returns a single Result.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndEditZone(System.IAsyncResult result) {
            return base.Channel.EndEditZone(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void EditZoneAsync(byte[] token, Zone zone) {
            this.EditZoneAsync(token, zone, null);
        }

        /// <summary>
        /// Same layout as AddZoneAsync, routed to EditZone and raising EditZoneCompleted.
        /// </summary>
        public void EditZoneAsync(byte[] token, Zone zone, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginEditZone(((byte[])(inValues[0])), ((Zone)(inValues[1])), callback, asyncState),
                new object[] { token, zone },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndEditZone(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.EditZoneCompleted != null) this.EditZoneCompleted(this, new EditZoneCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when RemoveZoneAsync ends, carrying a single Result.
        /// </summary>
        public event System.EventHandler<RemoveZoneCompletedEventArgs> RemoveZoneCompleted;

        /// <summary>
        /// The zone is identified by an int ID.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginRemoveZone(byte[] token, int zoneID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveZone(token, zoneID, callback, asyncState);
        }

        /// <summary>
        /// Returns a single Result.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndRemoveZone(System.IAsyncResult result) {
            return base.Channel.EndRemoveZone(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void RemoveZoneAsync(byte[] token, int zoneID) {
            this.RemoveZoneAsync(token, zoneID, null);
        }

        /// <summary>
        /// inValues is { token, zoneID }. The boxed int at index 1 unboxes as int.
        /// </summary>
        public void RemoveZoneAsync(byte[] token, int zoneID, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginRemoveZone(((byte[])(inValues[0])), ((int)(inValues[1])), callback, asyncState),
                new object[] { token, zoneID },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndRemoveZone(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.RemoveZoneCompleted != null) this.RemoveZoneCompleted(this, new RemoveZoneCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised with the Position collection from GetAuthorizedPositionAsync. The name is
        /// singular, but the payload is a collection.
        /// </summary>
        public event System.EventHandler<GetAuthorizedPositionCompletedEventArgs> GetAuthorizedPositionCompleted;

        /// <summary>
        /// Forwards to the channel with only the token.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetAuthorizedPosition(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAuthorizedPosition(token, callback, asyncState);
        }

        /// <summary>
        /// Returns ObservableCollection of Position.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<Position> OrganizationService.EndGetAuthorizedPosition(System.IAsyncResult result) {
            return base.Channel.EndGetAuthorizedPosition(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void GetAuthorizedPositionAsync(byte[] token) {
            this.GetAuthorizedPositionAsync(token, null);
        }

        /// <summary>
        /// One input value, the token at index 0. The Position collection becomes Results[0].
        /// </summary>
        public void GetAuthorizedPositionAsync(byte[] token, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetAuthorizedPosition(((byte[])(inValues[0])), callback, asyncState),
                new object[] { token },
                result => { System.Collections.ObjectModel.ObservableCollection<Position> retVal = ((OrganizationService)(this)).EndGetAuthorizedPosition(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetAuthorizedPositionCompleted != null) this.GetAuthorizedPositionCompleted(this, new GetAuthorizedPositionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when GetDelegateOptionAsync ends. The payload is one DelegateOption object, not a
        /// collection.
        /// </summary>
        public event System.EventHandler<GetDelegateOptionCompletedEventArgs> GetDelegateOptionCompleted;

        /// <summary>
        /// Forwards to the channel with only the token.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetDelegateOption(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDelegateOption(token, callback, asyncState);
        }

        /// <summary>
        /// Returns a single DelegateOption. The same type is what EditDelegateOptionAsync sends
        /// back.
        /// </summary>
        DelegateOption OrganizationService.EndGetDelegateOption(System.IAsyncResult result) {
            return base.Channel.EndGetDelegateOption(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void GetDelegateOptionAsync(byte[] token) {
            this.GetDelegateOptionAsync(token, null);
        }

        /// <summary>
        /// The end lambda wraps the single DelegateOption as Results[0]. A handler reads one object
        /// there, not a list.
        /// </summary>
        public void GetDelegateOptionAsync(byte[] token, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetDelegateOption(((byte[])(inValues[0])), callback, asyncState),
                new object[] { token },
                result => { DelegateOption retVal = ((OrganizationService)(this)).EndGetDelegateOption(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetDelegateOptionCompleted != null) this.GetDelegateOptionCompleted(this, new GetDelegateOptionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when EditDelegateOptionAsync ends, carrying a single Result.
        /// </summary>
        public event System.EventHandler<EditDelegateOptionCompletedEventArgs> EditDelegateOptionCompleted;

        /// <summary>
        /// Sends the token and one DelegateOption.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginEditDelegateOption(byte[] token, DelegateOption delegateOption, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditDelegateOption(token, delegateOption, callback, asyncState);
        }

        /// <summary>
        /// Returns a single Result.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndEditDelegateOption(System.IAsyncResult result) {
            return base.Channel.EndEditDelegateOption(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void EditDelegateOptionAsync(byte[] token, DelegateOption delegateOption) {
            this.EditDelegateOptionAsync(token, delegateOption, null);
        }

        /// <summary>
        /// inValues is { token, delegateOption }. Index 1 is cast back to DelegateOption.
        /// </summary>
        public void EditDelegateOptionAsync(byte[] token, DelegateOption delegateOption, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginEditDelegateOption(((byte[])(inValues[0])), ((DelegateOption)(inValues[1])), callback, asyncState),
                new object[] { token, delegateOption },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndEditDelegateOption(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.EditDelegateOptionCompleted != null) this.EditDelegateOptionCompleted(this, new EditDelegateOptionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised with the PositionUsersTree collection from GetPositionUsersAsync.
        /// </summary>
        public event System.EventHandler<GetPositionUsersCompletedEventArgs> GetPositionUsersCompleted;

        /// <summary>
        /// Forwards to the channel with only the token.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetPositionUsers(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPositionUsers(token, callback, asyncState);
        }

        /// <summary>
        /// Returns ObservableCollection of PositionUsersTree.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<PositionUsersTree> OrganizationService.EndGetPositionUsers(System.IAsyncResult result) {
            return base.Channel.EndGetPositionUsers(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void GetPositionUsersAsync(byte[] token) {
            this.GetPositionUsersAsync(token, null);
        }

        /// <summary>
        /// One input value, the token at index 0. The PositionUsersTree collection becomes
        /// Results[0].
        /// </summary>
        public void GetPositionUsersAsync(byte[] token, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetPositionUsers(((byte[])(inValues[0])), callback, asyncState),
                new object[] { token },
                result => { System.Collections.ObjectModel.ObservableCollection<PositionUsersTree> retVal = ((OrganizationService)(this)).EndGetPositionUsers(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetPositionUsersCompleted != null) this.GetPositionUsersCompleted(this, new GetPositionUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised with the CycleUser collection from GetCycleUsersAsync.
        /// </summary>
        public event System.EventHandler<GetCycleUsersCompletedEventArgs> GetCycleUsersCompleted;

        /// <summary>
        /// Takes an int positionID. The same parameter appears in BeginGetCycleUser, which returns
        /// one CycleUser instead of a list.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetCycleUsers(byte[] token, int positionID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCycleUsers(token, positionID, callback, asyncState);
        }

        /// <summary>
        /// Returns ObservableCollection of CycleUser.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<CycleUser> OrganizationService.EndGetCycleUsers(System.IAsyncResult result) {
            return base.Channel.EndGetCycleUsers(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void GetCycleUsersAsync(byte[] token, int positionID) {
            this.GetCycleUsersAsync(token, positionID, null);
        }

        /// <summary>
        /// inValues is { token, positionID }. The boxed int at index 1 unboxes as int.
        /// </summary>
        public void GetCycleUsersAsync(byte[] token, int positionID, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetCycleUsers(((byte[])(inValues[0])), ((int)(inValues[1])), callback, asyncState),
                new object[] { token, positionID },
                result => { System.Collections.ObjectModel.ObservableCollection<CycleUser> retVal = ((OrganizationService)(this)).EndGetCycleUsers(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetCycleUsersCompleted != null) this.GetCycleUsersCompleted(this, new GetCycleUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when GetCycleUserAsync ends. The payload is one CycleUser object.
        /// </summary>
        public event System.EventHandler<GetCycleUserCompletedEventArgs> GetCycleUserCompleted;

        /// <summary>
        /// Same parameters as BeginGetCycleUsers: token and an int positionID.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetCycleUser(byte[] token, int positionID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCycleUser(token, positionID, callback, asyncState);
        }

        /// <summary>
        /// Returns a single CycleUser rather than a collection.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.CycleUser OrganizationService.EndGetCycleUser(System.IAsyncResult result) {
            return base.Channel.EndGetCycleUser(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void GetCycleUserAsync(byte[] token, int positionID) {
            this.GetCycleUserAsync(token, positionID, null);
        }

        /// <summary>
        /// inValues is { token, positionID }. The end lambda puts the one CycleUser at Results[0].
        /// </summary>
        public void GetCycleUserAsync(byte[] token, int positionID, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetCycleUser(((byte[])(inValues[0])), ((int)(inValues[1])), callback, asyncState),
                new object[] { token, positionID },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.CycleUser retVal = ((OrganizationService)(this)).EndGetCycleUser(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetCycleUserCompleted != null) this.GetCycleUserCompleted(this, new GetCycleUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised with the Cycle collection from GetCyclesAsync.
        /// </summary>
        public event System.EventHandler<GetCyclesCompletedEventArgs> GetCyclesCompleted;

        /// <summary>
        /// Forwards to the channel with only the token.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetCycles(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCycles(token, callback, asyncState);
        }

        /// <summary>
        /// Returns ObservableCollection of Cycle.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<Cycle> OrganizationService.EndGetCycles(System.IAsyncResult result) {
            return base.Channel.EndGetCycles(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void GetCyclesAsync(byte[] token) {
            this.GetCyclesAsync(token, null);
        }

        /// <summary>
        /// One input value, the token at index 0. The Cycle collection becomes Results[0].
        /// </summary>
        public void GetCyclesAsync(byte[] token, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetCycles(((byte[])(inValues[0])), callback, asyncState),
                new object[] { token },
                result => { System.Collections.ObjectModel.ObservableCollection<Cycle> retVal = ((OrganizationService)(this)).EndGetCycles(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetCyclesCompleted != null) this.GetCyclesCompleted(this, new GetCyclesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when AddCycleAsync ends, carrying a single Result.
        /// </summary>
        public event System.EventHandler<AddCycleCompletedEventArgs> AddCycleCompleted;

        /// <summary>
        /// Sends the token and one Cycle.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginAddCycle(byte[] token, Cycle cycle, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddCycle(token, cycle, callback, asyncState);
        }

        /// <summary>
        /// Returns a single Result.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndAddCycle(System.IAsyncResult result) {
            return base.Channel.EndAddCycle(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void AddCycleAsync(byte[] token, Cycle cycle) {
            this.AddCycleAsync(token, cycle, null);
        }

        /// <summary>
        /// inValues is { token, cycle }. Index 1 is cast back to Cycle.
        /// </summary>
        public void AddCycleAsync(byte[] token, Cycle cycle, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginAddCycle(((byte[])(inValues[0])), ((Cycle)(inValues[1])), callback, asyncState),
                new object[] { token, cycle },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndAddCycle(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.AddCycleCompleted != null) this.AddCycleCompleted(this, new AddCycleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when EditCycleAsync ends, carrying a single Result.
        /// </summary>
        public event System.EventHandler<EditCycleCompletedEventArgs> EditCycleCompleted;

        /// <summary>
        /// Same parameters as BeginAddCycle.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginEditCycle(byte[] token, Cycle cycle, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditCycle(token, cycle, callback, asyncState);
        }

        /// <summary>
        /// Returns a single Result.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndEditCycle(System.IAsyncResult result) {
            return base.Channel.EndEditCycle(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void EditCycleAsync(byte[] token, Cycle cycle) {
            this.EditCycleAsync(token, cycle, null);
        }

        /// <summary>
        /// Same layout as AddCycleAsync, routed to EditCycle and raising EditCycleCompleted.
        /// </summary>
        public void EditCycleAsync(byte[] token, Cycle cycle, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginEditCycle(((byte[])(inValues[0])), ((Cycle)(inValues[1])), callback, asyncState),
                new object[] { token, cycle },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndEditCycle(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.EditCycleCompleted != null) this.EditCycleCompleted(this, new EditCycleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when RemoveCylceAsync ends, carrying a single Result. Handlers must subscribe
        /// under the name as spelled here.
        /// </summary>
        public event System.EventHandler<RemoveCylceCompletedEventArgs> RemoveCylceCompleted;

        /// <summary>
        /// The cycle to remove is passed as a whole Cycle object, where the other remove operations
        /// in this class take an ID.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginRemoveCylce(byte[] token, Cycle cycle, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveCylce(token, cycle, callback, asyncState);
        }

        /// <summary>
        /// Returns a single Result.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndRemoveCylce(System.IAsyncResult result) {
            return base.Channel.EndRemoveCylce(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void RemoveCylceAsync(byte[] token, Cycle cycle) {
            this.RemoveCylceAsync(token, cycle, null);
        }

        /// <summary>
        /// inValues is { token, cycle }. Index 1 is cast back to Cycle, not to an int as in the
        /// ID-based removes.
        /// </summary>
        public void RemoveCylceAsync(byte[] token, Cycle cycle, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginRemoveCylce(((byte[])(inValues[0])), ((Cycle)(inValues[1])), callback, asyncState),
                new object[] { token, cycle },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndRemoveCylce(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.RemoveCylceCompleted != null) this.RemoveCylceCompleted(this, new RemoveCylceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised with the CurrentAnnouncement collection from GetCurrentAnnoucementInfoesAsync.
        /// </summary>
        public event System.EventHandler<GetCurrentAnnoucementInfoesCompletedEventArgs> GetCurrentAnnoucementInfoesCompleted;

        /// <summary>
        /// Forwards to the channel with only the token.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetCurrentAnnoucementInfoes(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCurrentAnnoucementInfoes(token, callback, asyncState);
        }

        /// <summary>
        /// Returns CurrentAnnouncement items. GetAnnoucementInfoes returns AnnouncementInfo items
        /// instead.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<CurrentAnnouncement> OrganizationService.EndGetCurrentAnnoucementInfoes(System.IAsyncResult result) {
            return base.Channel.EndGetCurrentAnnoucementInfoes(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void GetCurrentAnnoucementInfoesAsync(byte[] token) {
            this.GetCurrentAnnoucementInfoesAsync(token, null);
        }

        /// <summary>
        /// One input value, the token at index 0. The CurrentAnnouncement collection becomes
        /// Results[0].
        /// </summary>
        public void GetCurrentAnnoucementInfoesAsync(byte[] token, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetCurrentAnnoucementInfoes(((byte[])(inValues[0])), callback, asyncState),
                new object[] { token },
                result => { System.Collections.ObjectModel.ObservableCollection<CurrentAnnouncement> retVal = ((OrganizationService)(this)).EndGetCurrentAnnoucementInfoes(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetCurrentAnnoucementInfoesCompleted != null) this.GetCurrentAnnoucementInfoesCompleted(this, new GetCurrentAnnoucementInfoesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised with the AnnouncementInfo collection from GetAnnoucementInfoesAsync.
        /// </summary>
        public event System.EventHandler<GetAnnoucementInfoesCompletedEventArgs> GetAnnoucementInfoesCompleted;

        /// <summary>
        /// Adds a byte status argument to the token. The status values the service accepts are not
        /// defined here, so callers must pass a value the service knows.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetAnnoucementInfoes(byte[] token, byte status, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAnnoucementInfoes(token, status, callback, asyncState);
        }

        /// <summary>
        /// Returns ObservableCollection of AnnouncementInfo.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<AnnouncementInfo> OrganizationService.EndGetAnnoucementInfoes(System.IAsyncResult result) {
            return base.Channel.EndGetAnnoucementInfoes(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void GetAnnoucementInfoesAsync(byte[] token, byte status) {
            this.GetAnnoucementInfoesAsync(token, status, null);
        }

        /// <summary>
        /// inValues is { token, status }. The boxed byte at index 1 must be unboxed as byte, which
        /// the begin lambda does.
        /// </summary>
        public void GetAnnoucementInfoesAsync(byte[] token, byte status, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetAnnoucementInfoes(((byte[])(inValues[0])), ((byte)(inValues[1])), callback, asyncState),
                new object[] { token, status },
                result => { System.Collections.ObjectModel.ObservableCollection<AnnouncementInfo> retVal = ((OrganizationService)(this)).EndGetAnnoucementInfoes(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetAnnoucementInfoesCompleted != null) this.GetAnnoucementInfoesCompleted(this, new GetAnnoucementInfoesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised with the AnnouncemtnStatus collection from GetAnnouncementStatusCountAsync. The
        /// type name is used as it is spelled.
        /// </summary>
        public event System.EventHandler<GetAnnouncementStatusCountCompletedEventArgs> GetAnnouncementStatusCountCompleted;

        /// <summary>
        /// Forwards to the channel with only the token.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetAnnouncementStatusCount(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAnnouncementStatusCount(token, callback, asyncState);
        }

        /// <summary>
        /// Returns a collection of AnnouncemtnStatus, not a single count.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<AnnouncemtnStatus> OrganizationService.EndGetAnnouncementStatusCount(System.IAsyncResult result) {
            return base.Channel.EndGetAnnouncementStatusCount(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void GetAnnouncementStatusCountAsync(byte[] token) {
            this.GetAnnouncementStatusCountAsync(token, null);
        }

        /// <summary>
        /// One input value, the token at index 0. The end lambda wraps the status collection as
        /// Results[0].
        /// </summary>
        public void GetAnnouncementStatusCountAsync(byte[] token, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetAnnouncementStatusCount(((byte[])(inValues[0])), callback, asyncState),
                new object[] { token },
                result => { System.Collections.ObjectModel.ObservableCollection<AnnouncemtnStatus> retVal = ((OrganizationService)(this)).EndGetAnnouncementStatusCount(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetAnnouncementStatusCountCompleted != null) this.GetAnnouncementStatusCountCompleted(this, new GetAnnouncementStatusCountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when GetAnnoucementOtherInfoAsync ends. The payload is one AnnouncementOtherInfo
        /// object.
        /// </summary>
        public event System.EventHandler<GetAnnoucementOtherInfoCompletedEventArgs> GetAnnoucementOtherInfoCompleted;

        /// <summary>
        /// The announcement is identified by an int announcementID, the same kind of ID taken by
        /// BeginRemoveAnnouncement.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetAnnoucementOtherInfo(byte[] token, int announcementID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAnnoucementOtherInfo(token, announcementID, callback, asyncState);
        }

        /// <summary>
        /// Returns a single AnnouncementOtherInfo.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.AnnouncementOtherInfo OrganizationService.EndGetAnnoucementOtherInfo(System.IAsyncResult result) {
            return base.Channel.EndGetAnnoucementOtherInfo(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void GetAnnoucementOtherInfoAsync(byte[] token, int announcementID) {
            this.GetAnnoucementOtherInfoAsync(token, announcementID, null);
        }

        /// <summary>
        /// inValues is { token, announcementID }. The boxed int at index 1 unboxes as int.
        /// </summary>
        public void GetAnnoucementOtherInfoAsync(byte[] token, int announcementID, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetAnnoucementOtherInfo(((byte[])(inValues[0])), ((int)(inValues[1])), callback, asyncState),
                new object[] { token, announcementID },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.AnnouncementOtherInfo retVal = ((OrganizationService)(this)).EndGetAnnoucementOtherInfo(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetAnnoucementOtherInfoCompleted != null) this.GetAnnoucementOtherInfoCompleted(this, new GetAnnoucementOtherInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when AddAnnouncementAsync ends, carrying a single Result.
        /// </summary>
        public event System.EventHandler<AddAnnouncementCompletedEventArgs> AddAnnouncementCompleted;

        /// <summary>
        /// Sends the token and one Announcement.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginAddAnnouncement(byte[] token, Announcement announcement, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddAnnouncement(token, announcement, callback, asyncState);
        }

        /// <summary>
        /// Returns a single Result.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndAddAnnouncement(System.IAsyncResult result) {
            return base.Channel.EndAddAnnouncement(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void AddAnnouncementAsync(byte[] token, Announcement announcement) {
            this.AddAnnouncementAsync(token, announcement, null);
        }

        /// <summary>
        /// inValues is { token, announcement }. Index 1 is cast back to Announcement.
        /// </summary>
        public void AddAnnouncementAsync(byte[] token, Announcement announcement, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginAddAnnouncement(((byte[])(inValues[0])), ((Announcement)(inValues[1])), callback, asyncState),
                new object[] { token, announcement },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndAddAnnouncement(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.AddAnnouncementCompleted != null) this.AddAnnouncementCompleted(this, new AddAnnouncementCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when EditAnnouncementAsync ends, carrying a single Result.
        /// </summary>
        public event System.EventHandler<EditAnnouncementCompletedEventArgs> EditAnnouncementCompleted;

        /// <summary>
        /// Same parameters as BeginAddAnnouncement.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginEditAnnouncement(byte[] token, Announcement announcement, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditAnnouncement(token, announcement, callback, asyncState);
        }

        /// <summary>
        /// Returns a single Result.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndEditAnnouncement(System.IAsyncResult result) {
            return base.Channel.EndEditAnnouncement(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void EditAnnouncementAsync(byte[] token, Announcement announcement) {
            this.EditAnnouncementAsync(token, announcement, null);
        }

        /// <summary>
        /// Same layout as AddAnnouncementAsync, routed to EditAnnouncement and raising
        /// EditAnnouncementCompleted.
        /// </summary>
        public void EditAnnouncementAsync(byte[] token, Announcement announcement, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginEditAnnouncement(((byte[])(inValues[0])), ((Announcement)(inValues[1])), callback, asyncState),
                new object[] { token, announcement },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndEditAnnouncement(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.EditAnnouncementCompleted != null) this.EditAnnouncementCompleted(this, new EditAnnouncementCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when RemoveAnnouncementAsync ends, carrying a single Result.
        /// </summary>
        public event System.EventHandler<RemoveAnnouncementCompletedEventArgs> RemoveAnnouncementCompleted;

        /// <summary>
        /// The announcement is identified by an int ID.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginRemoveAnnouncement(byte[] token, int announcementID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveAnnouncement(token, announcementID, callback, asyncState);
        }

        /// <summary>
        /// Returns a single Result.
        /// </summary>
        Minolin.Time.Silverlight.General.OrganizationServiceReference.Result OrganizationService.EndRemoveAnnouncement(System.IAsyncResult result) {
            return base.Channel.EndRemoveAnnouncement(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void RemoveAnnouncementAsync(byte[] token, int announcementID) {
            this.RemoveAnnouncementAsync(token, announcementID, null);
        }

        /// <summary>
        /// inValues is { token, announcementID }. The boxed int at index 1 unboxes as int.
        /// </summary>
        public void RemoveAnnouncementAsync(byte[] token, int announcementID, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginRemoveAnnouncement(((byte[])(inValues[0])), ((int)(inValues[1])), callback, asyncState),
                new object[] { token, announcementID },
                result => { Minolin.Time.Silverlight.General.OrganizationServiceReference.Result retVal = ((OrganizationService)(this)).EndRemoveAnnouncement(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.RemoveAnnouncementCompleted != null) this.RemoveAnnouncementCompleted(this, new RemoveAnnouncementCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }

        /// <summary>
        /// Raised when GetCurrentUnreadedAnnouncementCountAsync ends. The only operation in this
        /// class whose payload is a plain int.
        /// </summary>
        public event System.EventHandler<GetCurrentUnreadedAnnouncementCountCompletedEventArgs> GetCurrentUnreadedAnnouncementCountCompleted;

        /// <summary>
        /// Forwards to the channel with only the token.
        /// </summary>
        System.IAsyncResult OrganizationService.BeginGetCurrentUnreadedAnnouncementCount(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCurrentUnreadedAnnouncementCount(token, callback, asyncState);
        }

        /// <summary>
        /// Returns an int value type rather than an object. It is boxed once it reaches the results
        /// array.
        /// </summary>
        int OrganizationService.EndGetCurrentUnreadedAnnouncementCount(System.IAsyncResult result) {
            return base.Channel.EndGetCurrentUnreadedAnnouncementCount(result);
        }

        /// <summary>
        /// Delegates with userState null.
        /// </summary>
        public void GetCurrentUnreadedAnnouncementCountAsync(byte[] token) {
            this.GetCurrentUnreadedAnnouncementCountAsync(token, null);
        }

        /// <summary>
        /// The end lambda boxes the int into Results[0]. A service count of 5 arrives as new
        /// object[] { 5 }, so the event args hold a boxed int that must be unboxed as int. If the
        /// call fails, e.Error is set and there is no count to read.
        /// </summary>
        public void GetCurrentUnreadedAnnouncementCountAsync(byte[] token, object userState) {
            base.InvokeAsync(
                (inValues, callback, asyncState) => ((OrganizationService)(this)).BeginGetCurrentUnreadedAnnouncementCount(((byte[])(inValues[0])), callback, asyncState),
                new object[] { token },
                result => { int retVal = ((OrganizationService)(this)).EndGetCurrentUnreadedAnnouncementCount(result); return new object[] { retVal }; },
                state => { InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state; if (this.GetCurrentUnreadedAnnouncementCountCompleted != null) this.GetCurrentUnreadedAnnouncementCountCompleted(this, new GetCurrentUnreadedAnnouncementCountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState)); },
                userState);
        }
    }
}
