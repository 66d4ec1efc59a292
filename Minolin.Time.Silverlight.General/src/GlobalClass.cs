/*
 * Keeps the client's session alive and the cached reference data in GlobalData current, and adds
 * helpers for cookies, images, Persian work months, rule validation, downloads and dates. The
 * static constructor creates one client per service and hooks each completion handler. StartTimer
 * then arms a timer whose ticks send check-ins, and a check-in reply can stop the timer and lead
 * to SignOut, which empties GlobalData. AsynchroniousRefreshData sends one request per flag; each
 * handler stores its list in the shared OperationDatas map and releases the shared manager, and
 * AsynCallBack copies the lists into GlobalData and calls the caller's callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Localization;
using Solmevel.Silverlight.Markup;
using Minolin.Time.Silverlight.General.GeneralServiceReference;
using Minolin.Time.Silverlight.General.LogInServiceReference;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.General
{
    /// <summary>
    /// This holds shared client-side state: the check-in timer, sign-out, the cached reference-data
    /// refresh, and assorted cookie, image, calendar and validation helpers.
    /// </summary>
    public static class GlobalClass
    {
     
        /// <summary>
        /// Not readonly, unlike the other clients, because the check-in handler replaces this
        /// instance after a FaultException. Code must read the field each time instead of keeping
        /// its own reference to the client.
        /// </summary>
        private static LogInServiceReference.LogInServiceClient LogInClientPrivate;
        public static event EventHandler CheckInTimeout;
        /// <summary>
        /// Counts check-in ticks since the last successful reply. CheckInTimerCallback adds one per
        /// tick, and a succeeded reply or SignOut sets it back to zero, so after three ticks with
        /// no success it reads 3.
        /// </summary>
        private static int RetryCountPrivate;
        /// <summary>
        /// Every service client and completion handler is wired here once. All later refreshes
        /// reuse these same client instances.
        /// </summary>
        static GlobalClass()
        {
            LogInClientPrivate = new LogInServiceReference.LogInServiceClient();
            // The check-in handler is attached once here. StartTimer removes and re-adds it, so it
            // is never doubled, even after an expired token detached it.
            LogInClientPrivate.UpdateLastCheckInCompleted += new EventHandler<UpdateLastCheckInCompletedEventArgs>(prvLogInClient_UpdateLastCheckInCompleted);
            // This Timer constructor overload leaves the timer idle, with infinite due time and
            // period, so no check-in is sent until StartTimer calls Change with real intervals.
            CheckInTimer = new System.Threading.Timer(CheckInTimerCallback);

            UserClientPrivate = new UserServiceReference.UserServiceClient();
            GeneralClientPrivate = new Minolin.Time.Silverlight.General.GeneralServiceReference.GeneralServiceClient();
            WorkGroupClientPrivate = new WorkGroupServiceClient();
            OrganizationClientPrivate = new OrganizationServiceClient();
            RequestClientPrivate = new RequestServiceClient();
            // The staging map and the manager are created once and reused by every refresh round
            // for the life of the application.
            OperationDatas = new Dictionary<DataType, System.Collections.IEnumerable>();
            // AsynCallBack is handed to the manager here, once. It is the only place where fetched
            // lists are moved into GlobalData.
            AsyncOperationManager = new AsyncOperationManager<ClientResult>(AsynCallBack);
            // Each Completed event gets exactly one handler, attached here and never detached in
            // this class. A reply of a given kind therefore always lands in the matching handler
            // below, whichever refresh round sent it.
            GeneralClientPrivate.GetDefaultLawsCompleted += new EventHandler<Minolin.Time.Silverlight.General.GeneralServiceReference.GetDefaultLawsCompletedEventArgs>(GeneralClient_GetDefaultLawsCompleted);
            GeneralClientPrivate.GetEmloymentTypesCompleted += new EventHandler<Minolin.Time.Silverlight.General.GeneralServiceReference.GetEmloymentTypesCompletedEventArgs>(GeneralClient_GetEmloymentTypesCompleted);
            GeneralClientPrivate.GetHolidayTypesCompleted += new EventHandler<Minolin.Time.Silverlight.General.GeneralServiceReference.GetHolidayTypesCompletedEventArgs>(GeneralClient_GetHolidayTypesCompleted);
            GeneralClientPrivate.GetLawUnitTypesCompleted += new EventHandler<Minolin.Time.Silverlight.General.GeneralServiceReference.GetLawUnitTypesCompletedEventArgs>(GeneralClient_GetLawUnitTypesCompleted);
            GeneralClientPrivate.GetWorkTypesCompleted += new EventHandler<Minolin.Time.Silverlight.General.GeneralServiceReference.GetWorkTypesCompletedEventArgs>(GeneralClientPrivate_GetWorkTypesCompleted);
            UserClientPrivate.GetAuthorizedAccessTemplateCompleted += new EventHandler<Minolin.Time.Silverlight.General.UserServiceReference.GetAuthorizedAccessTemplateCompletedEventArgs>(UserClient_GetAuthorizedAccessTemplateCompleted);
            UserClientPrivate.GetAccessesCompleted += new EventHandler<Minolin.Time.Silverlight.General.UserServiceReference.GetAccessesCompletedEventArgs>(UserClientPrivate_GetAccessesCompleted);
            WorkGroupClientPrivate.GetAuthorizedWorkGroupsCompleted += new EventHandler<Minolin.Time.Silverlight.General.WorkGroupServiceReference.GetAuthorizedWorkGroupsCompletedEventArgs>(WorkGroupClient_GetAuthorizedWorkGroupsCompleted);
            WorkGroupClientPrivate.GetAuthorizedCalendarsCompleted += new EventHandler<Minolin.Time.Silverlight.General.WorkGroupServiceReference.GetAuthorizedCalendarsCompletedEventArgs>(WorkGroupClient_GetAuthorizedCalendarsCompleted);
            OrganizationClientPrivate.GetAuthorizedOfficesCompleted += new EventHandler<Minolin.Time.Silverlight.General.OrganizationServiceReference.GetAuthorizedOfficesCompletedEventArgs>(OrganizationClient_GetAuthorizedOfficesCompleted);
            OrganizationClientPrivate.GetAuthorizedOrganizationsCompleted += new EventHandler<Minolin.Time.Silverlight.General.OrganizationServiceReference.GetAuthorizedOrganizationsCompletedEventArgs>(OrganizationClient_GetAuthorizedOrganizationsCompleted);
            OrganizationClientPrivate.GetAuthorizedZonesCompleted += new EventHandler<Minolin.Time.Silverlight.General.OrganizationServiceReference.GetAuthorizedZonesCompletedEventArgs>(OrganizationClient_GetAuthorizedZonesCompleted);
            OrganizationClientPrivate.GetAuthorizedPositionCompleted += new EventHandler<Minolin.Time.Silverlight.General.OrganizationServiceReference.GetAuthorizedPositionCompletedEventArgs>(OrganizationClientPrivate_GetAuthorizedPositionCompleted);
            OrganizationClientPrivate.GetAuthorizedTitlesCompleted += new EventHandler<Minolin.Time.Silverlight.General.OrganizationServiceReference.GetAuthorizedTitlesCompletedEventArgs>(OrganizationClientPrivate_GetAuthorizedTitlesCompleted);
            OrganizationClientPrivate.GetAuthorizedTransportServicesCompleted += new EventHandler<Minolin.Time.Silverlight.General.OrganizationServiceReference.GetAuthorizedTransportServicesCompletedEventArgs>(OrganizationClientPrivate_GetAuthorizedTransportServicesCompleted);
            RequestClientPrivate.GetRequestTypesCompleted += new EventHandler<GetRequestTypesCompletedEventArgs>(RequestClientPrivate_GetRequestTypesCompleted);
        }

        /// <summary>
        /// Handles each reply to UpdateLastCheckInAsync. The error-free path reads e.Result, which
        /// a generated proxy only allows when Error is null. A result that neither succeeded nor
        /// reported an expired token changes nothing, and the timer keeps ticking.
        /// </summary>
        static void prvLogInClient_UpdateLastCheckInCompleted(object sender, UpdateLastCheckInCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A successful check-in resets the counter that every timer tick increments.
                if (e.Result.IsSucceeded)
                    RetryCountPrivate = 0;

                // On an expired token the timer is stopped and this handler is detached, so any
                // late completions are ignored. The message is shown through the dispatcher
                // because it must appear on the UI thread; closing it signs out and raises
                // OnSignOut.
                if (e.Result.ErrorType == LogInServiceReference.ErrorType.TokenExpired)
                {
                    // -1 is Timeout.Infinite for both due time and period. This parks the timer
                    // without disposing it, so a later StartTimer can arm it again.
                    CheckInTimer.Change(-1, -1);
                    LogInClientPrivate.UpdateLastCheckInCompleted -= new EventHandler<UpdateLastCheckInCompletedEventArgs>(prvLogInClient_UpdateLastCheckInCompleted);
                    // The close callback passes true, so OnSignOut fires after the caches are
                    // emptied; the message-box argument n is not used.
                    Deployment.Current.Dispatcher.BeginInvoke(() => Solmevel.Silverlight.Controls.SolmevelMessageBox.Show(Resources.TokenExpired, n => SignOut(true)));
                }
            }
            else if (e.Error != null && e.Error.InnerException is System.ServiceModel.FaultException)
            {
                // Only a fault carried as the inner exception triggers this swap; any other
                // transport error keeps the current client. The handler comes off the old client
                // before the new one is made, so a late reply from the old client is not handled,
                // and the new client starts with exactly one subscription. The timer is left
                // running, so the next tick goes through the new client.
                LogInClientPrivate.UpdateLastCheckInCompleted -= new EventHandler<UpdateLastCheckInCompletedEventArgs>(prvLogInClient_UpdateLastCheckInCompleted);
                LogInClientPrivate = new LogInServiceClient();
                LogInClientPrivate.UpdateLastCheckInCompleted += new EventHandler<UpdateLastCheckInCompletedEventArgs>(prvLogInClient_UpdateLastCheckInCompleted);
            }
        }
        /// <summary>
        /// Runs on a thread-pool thread for each timer tick. It reads GlobalData.CurrentUser
        /// without a null check, which is why SignOut parks the timer before it clears the user.
        /// </summary>
        private static void CheckInTimerCallback(object state)
        {
            // Interlocked is used because the Timer callback runs on a thread-pool thread, while
            // other code writes the same counter.
            Interlocked.Increment(ref RetryCountPrivate);
            // The tick does not wait for the reply. The reply comes back through
            // prvLogInClient_UpdateLastCheckInCompleted, which may reset the counter or stop the
            // timer.
            LogInClientPrivate.UpdateLastCheckInAsync(GlobalData.CurrentUser.UserID);
        }
        /// <summary>
        /// Created once by the static constructor and afterwards only re-armed or parked with
        /// Change; it is never disposed in this class.
        /// </summary>
        readonly static Timer CheckInTimer;
        public static void StartTimer()
        {
            // A user ID of int.MaxValue never starts the timer. The first tick comes after
            // CheckInPeriod seconds, and later ticks come every twice that. With a period of 30,
            // the first tick is at 30 s and then every 60 s.
            LogInClientPrivate.UpdateLastCheckInCompleted -= new EventHandler<UpdateLastCheckInCompletedEventArgs>(prvLogInClient_UpdateLastCheckInCompleted);
            // Together with the removal on the line before, this leaves exactly one subscription,
            // whether StartTimer runs for the first time, runs again, or follows an expired token
            // that detached the handler. Removing a handler that is not attached does nothing, so
            // the pair works in every case.
            LogInClientPrivate.UpdateLastCheckInCompleted += new EventHandler<UpdateLastCheckInCompletedEventArgs>(prvLogInClient_UpdateLastCheckInCompleted);
            // GlobalData.CurrentUser and GlobalData.Settings must both be set before this runs.
            // Change replaces any earlier schedule, so calling StartTimer again restarts the
            // countdown from the full first interval.
            if (GlobalData.CurrentUser.UserID != int.MaxValue)
                CheckInTimer.Change((GlobalData.Settings.CheckInPeriod) * 1000, (GlobalData.Settings.CheckInPeriod) * 2000);
        }


        /// <summary>
        /// Raised by SignOut with both sender and EventArgs null, so handlers must not read either.
        /// It is raised only when a user was signed in and the caller asked for the event.
        /// </summary>
        public static event EventHandler OnSignOut;
        /// <summary>
        /// Can be called when nobody is signed in; it then only zeroes the counter and parks the
        /// timer. The expired-token message passes fireEvent as true.
        /// </summary>
        public static void SignOut(bool fireEvent)
        {
            // The timer is stopped before the null check, so check-ins stop even when no user is
            // signed in.
            RetryCountPrivate = 0;
            CheckInTimer.Change(-1, -1);
            if (GlobalData.CurrentUser == null)
                return;

            // IsLoggingOff is set and the sign-out call is sent while CurrentUser is still set,
            // because the call needs its UserID. Only after that are the user and all cached lists
            // cleared.
            GlobalData.IsLoggingOff = true;
            // This class attaches no completion handler to SignOutAsync, so the clearing below
            // runs at once without waiting for the server, and the reply is never inspected.
            LogInClientPrivate.SignOutAsync(GlobalData.CurrentUser.UserID);
            // Each list is set to null rather than cleared. The next refresh round therefore takes
            // the first-load path in AsynCallBack and stores the received collections as new
            // instances, while anything still bound to the old collections keeps the old items.
            GlobalData.HolidayTypes = null;
            GlobalData.AccessNames = null;
            GlobalData.AuthorizedAccessTemplates = null;
            GlobalData.AuthorizedCalendars = null;
            GlobalData.AuthorizedOffices = null;
            GlobalData.AuthorizedOrganizations = null;
            GlobalData.AuthorizedPositions = null;
            GlobalData.AuthorizedTitles = null;
            GlobalData.AuthorizedTransportServices = null;
            GlobalData.AuthorizedWorkGroups = null;
            GlobalData.AuthorizedZones = null;
            // CurrentUser becomes null only after SignOutAsync has read its UserID. From here on,
            // code that dereferences GlobalData.CurrentUser, such as a refresh, the check-in tick
            // or GetMonthByDate, throws until a new user is set.
            GlobalData.CurrentUser = null;
            GlobalData.EmploymentTypes = null;
            GlobalData.LawUnitTypes = null;
            GlobalData.UserAccessProfile = null;
            GlobalData.WorkTypes = null;
            GlobalData.DefaultLaws = null;
            // With LawUtility cleared, any later derivation of request types from default laws
            // sets FromTime and ToTime to false for every law until LawUtility is set again.
            GlobalData.LawUtility = null;
            GlobalData.RequestTypes = null;
            // The event fires last, after every cache is cleared, and only when fireEvent is true.
            if (OnSignOut != null && fireEvent)
                OnSignOut(null, null);
        }

        #region Refresh Data
        /// <summary>
        /// Fixed en-US culture that Parse uses for codes 2 and 6, so those values always need '.'
        /// as the decimal separator, whatever the user's region.
        /// </summary>
        public static CultureInfo EnCultureInfo = new CultureInfo("en-US");
        /// <summary>
        /// Only the most recent caller's callback is kept. Once a second refresh starts, the first
        /// caller's callback is no longer referenced here, so AsynCallBack can only call the newer
        /// one.
        /// </summary>
        static Action<ClientResult[]> OperationCompleted;

        /// <summary>
        /// Shared by all rounds. AsynchroniousRefreshData resets it, and every completion handler
        /// releases it exactly once per reply, passing a ClientResult only on failure.
        /// </summary>
        static readonly AsyncOperationManager<ClientResult> AsyncOperationManager;
        /// <summary>
        /// Staging map for one round, keyed by kind. Handlers add a list only on success, so a
        /// missing key in AsynCallBack means the kind was not requested or its fetch failed. Values
        /// are kept as plain IEnumerable and cast back to their ObservableCollection types in
        /// AsynCallBack, where the direct casts throw InvalidCastException if a value has another
        /// type.
        /// </summary>
        static readonly Dictionary<DataType, System.Collections.IEnumerable> OperationDatas;
        /// <summary>
        /// Each readonly client serves every refresh round. Because the completion handlers are
        /// shared, replies from overlapping rounds all land in the same OperationDatas map.
        /// </summary>
        static readonly UserServiceReference.UserServiceClient UserClientPrivate;
        static readonly GeneralServiceReference.GeneralServiceClient GeneralClientPrivate;

        static readonly WorkGroupServiceReference.WorkGroupServiceClient WorkGroupClientPrivate;

        static readonly Minolin.Time.Silverlight.General.OrganizationServiceReference.OrganizationServiceClient OrganizationClientPrivate;

        static readonly Minolin.Time.Silverlight.General.RequestServiceReference.RequestServiceClient RequestClientPrivate;
        /// <summary>
        /// This runs once every request of a refresh round has released. It moves the received
        /// lists into GlobalData and then calls the caller's callback with every result.
        /// </summary>
        private static void AsynCallBack(AsyncOperationManager<ClientResult> manager, ClientResult[] results)
        {

            // Every kind that arrived in this round is emptied first, then refilled below. A kind
            // whose fetch failed has no entry in OperationDatas and keeps its old contents.
            if (OperationDatas.ContainsKey(DataType.RequestTypes) && GlobalData.RequestTypes != null)
                GlobalData.RequestTypes.Clear();
            if (OperationDatas.ContainsKey(DataType.AuthorizedWorkGroups) && GlobalData.AuthorizedWorkGroups != null)
                GlobalData.AuthorizedWorkGroups.Clear();
            if (OperationDatas.ContainsKey(DataType.AuthorizedOffices) && GlobalData.AuthorizedOffices != null)
                GlobalData.AuthorizedOffices.Clear();
            if (OperationDatas.ContainsKey(DataType.AuthorizedZones) && GlobalData.AuthorizedZones != null)
                GlobalData.AuthorizedZones.Clear();
            if (OperationDatas.ContainsKey(DataType.AuthorizedCalendars) && GlobalData.AuthorizedCalendars != null)
                GlobalData.AuthorizedCalendars.Clear();
            if (OperationDatas.ContainsKey(DataType.AuthorizedTitles) && GlobalData.AuthorizedTitles != null)
                GlobalData.AuthorizedTitles.Clear();
            if (OperationDatas.ContainsKey(DataType.AuthorizedPositions) && GlobalData.AuthorizedPositions != null)
                GlobalData.AuthorizedPositions.Clear();
            if (OperationDatas.ContainsKey(DataType.AuthorizedAccessTemplates) && GlobalData.AuthorizedAccessTemplates != null)
                GlobalData.AuthorizedAccessTemplates.Clear();
            if (OperationDatas.ContainsKey(DataType.AuthorizedTransportServices) && GlobalData.AuthorizedTransportServices != null)
                GlobalData.AuthorizedTransportServices.Clear();
            if (OperationDatas.ContainsKey(DataType.AuthorizedOrganizations) && GlobalData.AuthorizedOrganizations != null)
                GlobalData.AuthorizedOrganizations.Clear();
            if (OperationDatas.ContainsKey(DataType.AccessNames) && GlobalData.AccessNames != null)
                GlobalData.AccessNames.Clear();
            if (OperationDatas.ContainsKey(DataType.HolidayTypes) && GlobalData.HolidayTypes != null)
                GlobalData.HolidayTypes.Clear();
            if (OperationDatas.ContainsKey(DataType.EmploymentTypes) && GlobalData.EmploymentTypes != null)
                GlobalData.EmploymentTypes.Clear();
            if (OperationDatas.ContainsKey(DataType.DefaultLaws) && GlobalData.DefaultLaws != null)
                GlobalData.DefaultLaws.Clear();
            if (OperationDatas.ContainsKey(DataType.LawUnitTypes) && GlobalData.LawUnitTypes != null)
                GlobalData.LawUnitTypes.Clear();
            // LawUnitTypes is stored before DefaultLaws, but the derivation in the next block
            // reads only DefaultLaws and LawUtility, not this list.
            if (OperationDatas.ContainsKey(DataType.LawUnitTypes))
            {
                // The first load stores the received collection itself. Later loads refill the
                // existing instance, so anything already holding GlobalData.LawUnitTypes keeps the
                // same object. The other kinds below follow the same pattern.
                if (GlobalData.LawUnitTypes == null)
                    GlobalData.LawUnitTypes = (System.Collections.ObjectModel.ObservableCollection<LawUnitType>)OperationDatas[DataType.LawUnitTypes];
                else
                    GlobalData.LawUnitTypes.FillWith(OperationDatas[DataType.LawUnitTypes] as System.Collections.ObjectModel.ObservableCollection<LawUnitType>);
            }

            // This block runs before the RequestTypes block below. When both kinds are refreshed
            // together, the list built from the laws is filled first and then refilled with the
            // server list.
            if (OperationDatas.ContainsKey(DataType.DefaultLaws))
            {
                // A worked case for the derivation below: a non-systemic law with LawTypeID 2,
                // ParentID 340 and LawID 25 yields a RequestType with ParentID 8 and RequestTypeID
                // 25. Its FromTime and ToTime are true only if LawUtility is set and reports law
                // 25 as an hourly mission or vacation. A law with ParentID 5, or one marked
                // systemic, is left out.
                if (GlobalData.DefaultLaws == null)
                    GlobalData.DefaultLaws = (System.Collections.ObjectModel.ObservableCollection<Law>)OperationDatas[DataType.DefaultLaws];
                else
                    GlobalData.DefaultLaws.FillWith(OperationDatas[DataType.DefaultLaws] as System.Collections.ObjectModel.ObservableCollection<Law>);

                // The request types derived here come from the default laws. Only non-systemic
                // laws of type 1 or 2 with the listed parent values are kept. ParentID is the law
                // type plus 6, so type 1 gives 7 and type 2 gives 8; HasRegisterAccess checks
                // those same values. When RequestTypes was cleared above rather than null, the
                // same list refills the existing collection.
                if (GlobalData.RequestTypes == null)
                    GlobalData.RequestTypes = GlobalData.DefaultLaws.Where(n => !n.IsSystemic && (n.LawTypeID == 1 || n.LawTypeID == 2)
                                                                && (n.ParentID == null || n.ParentID == 340 || n.ParentID == 319))
                                                     .Select(n => new RequestType()
                                                    {

                                                        ParentID = n.LawTypeID + 6,
                                                        RequestTypeID = n.LawID,
                                                        IsGroup = false,
                                                        EditableForTarget = true,
                                                        FromDate = true,
                                                        ToDate = true,
                                                        ToDateEnability = true,
                                                        FromTime = GlobalData.LawUtility != null && (GlobalData.LawUtility.IsHourlyMission(n.LawID) || GlobalData.LawUtility.IsHourlyVacation(n.LawID)),
                                                        ToTime = GlobalData.LawUtility != null && (GlobalData.LawUtility.IsHourlyMission(n.LawID) || GlobalData.LawUtility.IsHourlyVacation(n.LawID)),
                                                        Value = false,
                                                        MonthList = false,
                                                        TrafficList = false
                                                    }).ToObservableCollection();
                else
                    GlobalData.RequestTypes.FillWith(GlobalData.DefaultLaws.Where(n => !n.IsSystemic && (n.LawTypeID == 1 || n.LawTypeID == 2)
                                                            && (n.ParentID == null || n.ParentID == 340 || n.ParentID == 319))
                                              .Select(n => new RequestType()
                                               {
                                                   ParentID = n.LawTypeID + 6,
                                                   RequestTypeID = n.LawID,
                                                   IsGroup = false,
                                                   EditableForTarget = true,
                                                   FromDate = true,
                                                   ToDate = true,
                                                   ToDateEnability = true,
                                                   FromTime = GlobalData.LawUtility != null && (GlobalData.LawUtility.IsHourlyMission(n.LawID) || GlobalData.LawUtility.IsHourlyVacation(n.LawID)),
                                                   ToTime = GlobalData.LawUtility != null && (GlobalData.LawUtility.IsHourlyMission(n.LawID) || GlobalData.LawUtility.IsHourlyVacation(n.LawID)),
                                                   Value = false,
                                                   MonthList = false,
                                                   TrafficList = false
                                               }));
            }

            // This block and the ones after it each touch only their own GlobalData property, so
            // their order does not change the result. Only the DefaultLaws and RequestTypes blocks
            // depend on their order.
            if (OperationDatas.ContainsKey(DataType.WorkTypes))
            {
                if (GlobalData.WorkTypes == null)
                    GlobalData.WorkTypes = (System.Collections.ObjectModel.ObservableCollection<WorkType>)OperationDatas[DataType.WorkTypes];
                else
                    GlobalData.WorkTypes.FillWith(OperationDatas[DataType.WorkTypes] as System.Collections.ObjectModel.ObservableCollection<WorkType>);
            }

            if (OperationDatas.ContainsKey(DataType.EmploymentTypes))
            {
                if (GlobalData.EmploymentTypes == null)
                    GlobalData.EmploymentTypes = (System.Collections.ObjectModel.ObservableCollection<EmploymentType>)OperationDatas[DataType.EmploymentTypes];
                else
                    GlobalData.EmploymentTypes.FillWith(OperationDatas[DataType.EmploymentTypes] as System.Collections.ObjectModel.ObservableCollection<EmploymentType>);
            }

            if (OperationDatas.ContainsKey(DataType.HolidayTypes))
            {
                if (GlobalData.HolidayTypes == null)
                    GlobalData.HolidayTypes = (System.Collections.ObjectModel.ObservableCollection<HolidayType>)OperationDatas[DataType.HolidayTypes];
                else
                    GlobalData.HolidayTypes.FillWith(OperationDatas[DataType.HolidayTypes] as System.Collections.ObjectModel.ObservableCollection<HolidayType>);
            }

            // The access list stored here is separate from GlobalData.UserAccessProfile.
            // HasRegisterAccess reads UserAccessProfile, and this round never fills it.
            if (OperationDatas.ContainsKey(DataType.AccessNames))
            {
                if (GlobalData.AccessNames == null)
                    GlobalData.AccessNames = (System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.UserServiceReference.Access>)OperationDatas[DataType.AccessNames];
                else
                    GlobalData.AccessNames.FillWith(OperationDatas[DataType.AccessNames] as System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.UserServiceReference.Access>);
            }

            // GetMonthByDate and GetMonthByMonthID search this organization list for
            // WorkYearStartDay. A failed fetch leaves those lookups on the previous list.
            if (OperationDatas.ContainsKey(DataType.AuthorizedOrganizations))
            {
                if (GlobalData.AuthorizedOrganizations == null)
                    GlobalData.AuthorizedOrganizations = (System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.Organization>)OperationDatas[DataType.AuthorizedOrganizations];
                else
                    GlobalData.AuthorizedOrganizations.FillWith(OperationDatas[DataType.AuthorizedOrganizations] as System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.Organization>);
            }

            if (OperationDatas.ContainsKey(DataType.AuthorizedTransportServices))
            {
                if (GlobalData.AuthorizedTransportServices == null)
                    GlobalData.AuthorizedTransportServices = (System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.TransportService>)OperationDatas[DataType.AuthorizedTransportServices];
                else
                    GlobalData.AuthorizedTransportServices.FillWith(OperationDatas[DataType.AuthorizedTransportServices] as System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.TransportService>);

            }

            if (OperationDatas.ContainsKey(DataType.AuthorizedAccessTemplates))
            {
                if (GlobalData.AuthorizedAccessTemplates == null)
                    GlobalData.AuthorizedAccessTemplates = (System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplateInfo>)OperationDatas[DataType.AuthorizedAccessTemplates];
                else
                    GlobalData.AuthorizedAccessTemplates.FillWith(OperationDatas[DataType.AuthorizedAccessTemplates] as System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.UserServiceReference.AccessTemplateInfo>);
            }

            if (OperationDatas.ContainsKey(DataType.AuthorizedPositions))
            {
                if (GlobalData.AuthorizedPositions == null)
                    GlobalData.AuthorizedPositions = (System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.Position>)OperationDatas[DataType.AuthorizedPositions];
                else
                    GlobalData.AuthorizedPositions.FillWith(OperationDatas[DataType.AuthorizedPositions] as System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.Position>);
            }

            if (OperationDatas.ContainsKey(DataType.AuthorizedTitles))
            {
                if (GlobalData.AuthorizedTitles == null)
                    GlobalData.AuthorizedTitles = (System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.Title>)OperationDatas[DataType.AuthorizedTitles];
                else
                    GlobalData.AuthorizedTitles.FillWith(OperationDatas[DataType.AuthorizedTitles] as System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.Title>);
            }




            if (OperationDatas.ContainsKey(DataType.AuthorizedCalendars))
            {
                if (GlobalData.AuthorizedCalendars == null)
                    GlobalData.AuthorizedCalendars = (System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.WorkGroupServiceReference.CalendarInfo>)OperationDatas[DataType.AuthorizedCalendars];
                else
                    GlobalData.AuthorizedCalendars.FillWith(OperationDatas[DataType.AuthorizedCalendars] as System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.WorkGroupServiceReference.CalendarInfo>);
            }
            if (OperationDatas.ContainsKey(DataType.AuthorizedZones))
            {
                if (GlobalData.AuthorizedZones == null)
                    GlobalData.AuthorizedZones = (System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.Zone>)OperationDatas[DataType.AuthorizedZones];
                else
                    GlobalData.AuthorizedZones.FillWith(OperationDatas[DataType.AuthorizedZones] as System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.Zone>);
            }

            if (OperationDatas.ContainsKey(DataType.AuthorizedOffices))
            {
                if (GlobalData.AuthorizedOffices == null)
                    GlobalData.AuthorizedOffices = (System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.Office>)OperationDatas[DataType.AuthorizedOffices];
                else
                    GlobalData.AuthorizedOffices.FillWith(OperationDatas[DataType.AuthorizedOffices] as System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.OrganizationServiceReference.Office>);
            }

            if (OperationDatas.ContainsKey(DataType.AuthorizedWorkGroups))
            {
                if (GlobalData.AuthorizedWorkGroups == null)
                    GlobalData.AuthorizedWorkGroups = (System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.WorkGroupServiceReference.WorkGroupInfo>)OperationDatas[DataType.AuthorizedWorkGroups];
                else
                    GlobalData.AuthorizedWorkGroups.FillWith(OperationDatas[DataType.AuthorizedWorkGroups] as System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.WorkGroupServiceReference.WorkGroupInfo>);
            }

            if (OperationDatas.ContainsKey(DataType.RequestTypes))
            {
                if (GlobalData.RequestTypes == null)
                    GlobalData.RequestTypes = (System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.RequestServiceReference.RequestType>)OperationDatas[DataType.RequestTypes];
                else
                    GlobalData.RequestTypes.FillWith(OperationDatas[DataType.RequestTypes] as System.Collections.ObjectModel.ObservableCollection<Minolin.Time.Silverlight.General.RequestServiceReference.RequestType>);
                // The resource pairs are read again on every round. RequestTypes names come before
                // RequestSubTypes names in lst, and GroupJoin keeps that order in each Names list,
                // so an ID listed in both resources takes its RequestTypes text.
                var lst = ResourceUtility.CreateNameIDPair((System.Type)null, "RequestTypes").ToList();
                lst.AddRange(ResourceUtility.CreateNameIDPair((System.Type)null, "RequestSubTypes", extractType: ExtractType.Integer));
                // Each request type is matched by ID to the names from the RequestTypes and
                // RequestSubTypes resources, and the first match is used. With no resource name,
                // the name of the default law with the same ID is used. That lookup needs
                // DefaultLaws loaded and holding that ID, or First throws.
                foreach (var item in GlobalData.RequestTypes.GroupJoin(lst, m => m.RequestTypeID, n => n.ID, (m, n) => new { RequestType = m, Names = n.ToList() }))
                {

                    // Names are written onto the request type objects themselves, so anything
                    // already showing GlobalData.RequestTypes sees the new names on the same
                    // items. Request types derived from laws, in a round without a RequestTypes
                    // reply, never pass through this naming step.
                    if (item.Names.Count == 0)
                        item.RequestType.RequestTypeName = GlobalData.DefaultLaws.Where(n => n.LawID == item.RequestType.RequestTypeID).First().LawName;
                    else
                        item.RequestType.RequestTypeName = item.Names[0].Name;
                }
            }

            // Emptying the map lets the next round Add the same keys again; Dictionary.Add throws
            // on a key that is already there.
            OperationDatas.Clear();
            // The callback is copied to a local before the null check, so a refresh started
            // meanwhile cannot null it between the check and the call.
            var OperationCompletedTemp = OperationCompleted;
            if (OperationCompletedTemp != null)
                OperationCompletedTemp(results);
        }
        /// <summary>
        /// DataType is used as bit flags; each flag set starts one service call. Only one refresh
        /// is tracked at a time, because a new call replaces OperationCompleted and resets the
        /// manager. GlobalData.CurrentUser must be set, since its token goes with every call.
        /// </summary>
        public static void AsynchroniousRefreshData(DataType dataTypes, Action<ClientResult[]> operationCompeletedCallback)
        {

            // The callback is stored before any request goes out, so even a reply that arrives at
            // once finds it in place.
            OperationCompleted = operationCompeletedCallback;
            // The manager is reset before any request is counted. Each Aquire comes before its
            // call, and Activate comes only after all of them.
            AsyncOperationManager.Reset();
            // Worked case: DataType.LawUnitTypes | DataType.WorkTypes passes only these two tests.
            // It acquires twice and sends two calls, and AsynCallBack then sees at most those two
            // keys. Flags are tested in a fixed order, which is the order the requests are sent,
            // not the order in which replies return.
            if ((dataTypes & DataType.LawUnitTypes) != 0)
            {
                AsyncOperationManager.Aquire();
                GeneralClientPrivate.GetLawUnitTypesAsync(GlobalData.CurrentUser.Token);
            }
            if ((dataTypes & DataType.DefaultLaws) != 0)
            {
                AsyncOperationManager.Aquire();
                GeneralClientPrivate.GetDefaultLawsAsync(GlobalData.CurrentUser.Token);
            }
            if ((dataTypes & DataType.WorkTypes) != 0)
            {
                AsyncOperationManager.Aquire();
                GeneralClientPrivate.GetWorkTypesAsync(GlobalData.CurrentUser.Token);
            }
            if ((dataTypes & DataType.EmploymentTypes) != 0)
            {
                AsyncOperationManager.Aquire();
                GeneralClientPrivate.GetEmloymentTypesAsync(GlobalData.CurrentUser.Token);
            }
            if ((dataTypes & DataType.HolidayTypes) != 0)
            {
                AsyncOperationManager.Aquire();
                GeneralClientPrivate.GetHolidayTypesAsync(GlobalData.CurrentUser.Token);
            }
            if ((dataTypes & DataType.AccessNames) != 0)
            {
                AsyncOperationManager.Aquire();
                UserClientPrivate.GetAccessesAsync(GlobalData.CurrentUser.Token);
            }
            if ((dataTypes & DataType.AuthorizedOrganizations) != 0)
            {
                AsyncOperationManager.Aquire();
                OrganizationClientPrivate.GetAuthorizedOrganizationsAsync(GlobalData.CurrentUser.Token);
            }
            if ((dataTypes & DataType.AuthorizedTransportServices) != 0)
            {
                AsyncOperationManager.Aquire();
                OrganizationClientPrivate.GetAuthorizedTransportServicesAsync(GlobalData.CurrentUser.Token);
            }
            if ((dataTypes & DataType.AuthorizedAccessTemplates) != 0)
            {
                AsyncOperationManager.Aquire();
                UserClientPrivate.GetAuthorizedAccessTemplateAsync(GlobalData.CurrentUser.Token);
            }
            if ((dataTypes & DataType.AuthorizedPositions) != 0)
            {
                AsyncOperationManager.Aquire();
                OrganizationClientPrivate.GetAuthorizedPositionAsync(GlobalData.CurrentUser.Token);
            }
            if ((dataTypes & DataType.AuthorizedTitles) != 0)
            {
                AsyncOperationManager.Aquire();
                OrganizationClientPrivate.GetAuthorizedTitlesAsync(GlobalData.CurrentUser.Token);
            }

            if ((dataTypes & DataType.AuthorizedCalendars) != 0)
            {
                AsyncOperationManager.Aquire();
                WorkGroupClientPrivate.GetAuthorizedCalendarsAsync(GlobalData.CurrentUser.Token);
            }
            if ((dataTypes & DataType.AuthorizedZones) != 0)
            {
                AsyncOperationManager.Aquire();
                OrganizationClientPrivate.GetAuthorizedZonesAsync(GlobalData.CurrentUser.Token);
            }
            if ((dataTypes & DataType.AuthorizedOffices) != 0)
            {
                AsyncOperationManager.Aquire();
                OrganizationClientPrivate.GetAuthorizedOfficesAsync(GlobalData.CurrentUser.Token);
            }
            if ((dataTypes & DataType.AuthorizedWorkGroups) != 0)
            {
                AsyncOperationManager.Aquire();
                WorkGroupClientPrivate.GetAuthorizedWorkGroupsAsync(GlobalData.CurrentUser.Token);
            }
            if ((dataTypes & DataType.RequestTypes) != 0)
            {
                AsyncOperationManager.Aquire();
                RequestClientPrivate.GetRequestTypesAsync(GlobalData.CurrentUser.Token);
            }
            AsyncOperationManager.Activate();
        }



        private static void OrganizationClientPrivate_GetAuthorizedTransportServicesCompleted(object sender, Minolin.Time.Silverlight.General.OrganizationServiceReference.GetAuthorizedTransportServicesCompletedEventArgs e)
        {
            if (e.Error == null)
            {

                // A one-item list whose ID is -1 is treated as a failed fetch, the same as a
                // transport error. Either way the manager is still released, so the round can
                // finish. The other completion handlers follow this pattern.
                if (e.Result.Count == 1 && e.Result[0].TransportServiceID == -1)
                    AsyncOperationManager.Release(new ClientResult(false, DataType.AuthorizedTransportServices, ClientErrorType.FetchException, null));
                else
                {
                    // Adding the raw reply collection means the first load stores this exact
                    // object in GlobalData.AuthorizedTransportServices. Later loads copy its items
                    // into the existing collection.
                    OperationDatas.Add(DataType.AuthorizedTransportServices, e.Result);
                    AsyncOperationManager.Release();
                }
            }
            else
                AsyncOperationManager.Release(new ClientResult(false, DataType.AuthorizedTransportServices, ClientErrorType.FetchException, null));
        }
        /// <summary>
        /// Same pattern as the transport services handler, with TitleID -1 as the marker. The
        /// marker needs exactly one item, so a reply holding the marker plus other items is stored
        /// as ordinary data, and an empty reply is stored like any other list.
        /// </summary>
        private static void OrganizationClientPrivate_GetAuthorizedTitlesCompleted(object sender, Minolin.Time.Silverlight.General.OrganizationServiceReference.GetAuthorizedTitlesCompletedEventArgs e)
        {
            if (e.Error == null)
            {

                if (e.Result.Count == 1 && e.Result[0].TitleID == -1)
                    AsyncOperationManager.Release(new ClientResult(false, DataType.AuthorizedTitles, ClientErrorType.FetchException, null));
                else
                {
                    OperationDatas.Add(DataType.AuthorizedTitles, e.Result);
                    AsyncOperationManager.Release();
                }
            }
            else
                AsyncOperationManager.Release(new ClientResult(false, DataType.AuthorizedTitles, ClientErrorType.FetchException, null));
        }
        /// <summary>
        /// Feeds GlobalData.AuthorizedPositions; a single item with PositionID -1 marks failure. A
        /// failed fetch keeps the positions from the previous round.
        /// </summary>
        private static void OrganizationClientPrivate_GetAuthorizedPositionCompleted(object sender, Minolin.Time.Silverlight.General.OrganizationServiceReference.GetAuthorizedPositionCompletedEventArgs e)
        {
            if (e.Error == null)
            {

                if (e.Result.Count == 1 && e.Result[0].PositionID == -1)
                    AsyncOperationManager.Release(new ClientResult(false, DataType.AuthorizedPositions, ClientErrorType.FetchException, null));
                else
                {
                    OperationDatas.Add(DataType.AuthorizedPositions, e.Result);
                    AsyncOperationManager.Release();
                }
            }
            else
                AsyncOperationManager.Release(new ClientResult(false, DataType.AuthorizedPositions, ClientErrorType.FetchException, null));
        }
        /// <summary>
        /// Feeds GlobalData.AuthorizedAccessTemplates; a single item with AccessTemplateID -1 marks
        /// failure. A failed fetch adds nothing to OperationDatas, so AsynCallBack neither clears
        /// nor refills the templates.
        /// </summary>
        private static void UserClient_GetAuthorizedAccessTemplateCompleted(object sender, Minolin.Time.Silverlight.General.UserServiceReference.GetAuthorizedAccessTemplateCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].AccessTemplateID == -1)
                    AsyncOperationManager.Release(new ClientResult(false, DataType.AuthorizedAccessTemplates, ClientErrorType.FetchException, null));
                else
                {
                    OperationDatas.Add(DataType.AuthorizedAccessTemplates, e.Result);
                    AsyncOperationManager.Release();
                }
            }
            else
                AsyncOperationManager.Release(new ClientResult(false, DataType.AuthorizedAccessTemplates, ClientErrorType.FetchException, null));
        }
        /// <summary>
        /// The GetAccesses reply is stored under the AccessNames key, so it ends up in
        /// GlobalData.AccessNames. A single item with AccessID -1 marks failure.
        /// </summary>
        private static void UserClientPrivate_GetAccessesCompleted(object sender, Minolin.Time.Silverlight.General.UserServiceReference.GetAccessesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].AccessID == -1)
                    AsyncOperationManager.Release(new ClientResult(false, DataType.AccessNames, ClientErrorType.FetchException, null));
                else
                {
                    OperationDatas.Add(DataType.AccessNames, e.Result);
                    AsyncOperationManager.Release();
                }
            }
            else
                AsyncOperationManager.Release(new ClientResult(false, DataType.AccessNames, ClientErrorType.FetchException, null));
        }



        /// <summary>
        /// Feeds GlobalData.AuthorizedZones; a single item with ZoneID -1 marks failure. e.Result
        /// is read only on the error-free path, where the proxy allows it.
        /// </summary>
        private static void OrganizationClient_GetAuthorizedZonesCompleted(object sender, Minolin.Time.Silverlight.General.OrganizationServiceReference.GetAuthorizedZonesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].ZoneID == -1)
                    AsyncOperationManager.Release(new ClientResult(false, DataType.AuthorizedZones, ClientErrorType.FetchException, null));
                else
                {
                    OperationDatas.Add(DataType.AuthorizedZones, e.Result);
                    AsyncOperationManager.Release();
                }
            }
            else
                AsyncOperationManager.Release(new ClientResult(false, DataType.AuthorizedZones, ClientErrorType.FetchException, null));
        }
        private static void OrganizationClient_GetAuthorizedOrganizationsCompleted(object sender, Minolin.Time.Silverlight.General.OrganizationServiceReference.GetAuthorizedOrganizationsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // For this kind the failure marker is a one-item list whose ID is 255 rather than
                // -1.
                if (e.Result.Count == 1 && e.Result[0].OrganizationID == 255)
                    AsyncOperationManager.Release(new ClientResult(false, DataType.AuthorizedOrganizations, ClientErrorType.FetchException, null));
                else
                {
                    // A successful organization list replaces the one the work-month helpers
                    // search. An organization missing from it makes their First calls throw
                    // afterwards.
                    OperationDatas.Add(DataType.AuthorizedOrganizations, e.Result);
                    AsyncOperationManager.Release();
                }
            }
            else
                AsyncOperationManager.Release(new ClientResult(false, DataType.AuthorizedOrganizations, ClientErrorType.FetchException, null));
        }
        /// <summary>
        /// Feeds GlobalData.AuthorizedOffices; a single item with OfficeID -1 marks failure. Each
        /// branch releases the manager exactly once, which the round needs in order to finish.
        /// </summary>
        private static void OrganizationClient_GetAuthorizedOfficesCompleted(object sender, Minolin.Time.Silverlight.General.OrganizationServiceReference.GetAuthorizedOfficesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].OfficeID == -1)
                    AsyncOperationManager.Release(new ClientResult(false, DataType.AuthorizedOffices, ClientErrorType.FetchException, null));
                else
                {
                    OperationDatas.Add(DataType.AuthorizedOffices, e.Result);
                    AsyncOperationManager.Release();
                }
            }
            else
                AsyncOperationManager.Release(new ClientResult(false, DataType.AuthorizedOffices, ClientErrorType.FetchException, null));
        }



        /// <summary>
        /// Feeds GlobalData.AuthorizedCalendars; a single item with CalendarID -1 marks failure.
        /// This reply comes from the work-group client, not the organization client, but it is
        /// stored the same way.
        /// </summary>
        private static void WorkGroupClient_GetAuthorizedCalendarsCompleted(object sender, Minolin.Time.Silverlight.General.WorkGroupServiceReference.GetAuthorizedCalendarsCompletedEventArgs e)
        {
            if (e.Error == null)
            {

                if (e.Result.Count == 1 && e.Result[0].CalendarID == -1)
                    AsyncOperationManager.Release(new ClientResult(false, DataType.AuthorizedCalendars, ClientErrorType.FetchException, null));
                else
                {
                    OperationDatas.Add(DataType.AuthorizedCalendars, e.Result);
                    AsyncOperationManager.Release();
                }
            }
            else
                AsyncOperationManager.Release(new ClientResult(false, DataType.AuthorizedCalendars, ClientErrorType.FetchException, null));
        }
        /// <summary>
        /// Feeds GlobalData.AuthorizedWorkGroups through the work-group client; a single item with
        /// WorkGroupID -1 marks failure.
        /// </summary>
        private static void WorkGroupClient_GetAuthorizedWorkGroupsCompleted(object sender, Minolin.Time.Silverlight.General.WorkGroupServiceReference.GetAuthorizedWorkGroupsCompletedEventArgs e)
        {
            if (e.Error == null)
            {

                if (e.Result.Count == 1 && e.Result[0].WorkGroupID == -1)
                    AsyncOperationManager.Release(new ClientResult(false, DataType.AuthorizedWorkGroups, ClientErrorType.FetchException, null));
                else
                {
                    OperationDatas.Add(DataType.AuthorizedWorkGroups, e.Result);
                    AsyncOperationManager.Release();
                }
            }
            else
                AsyncOperationManager.Release(new ClientResult(false, DataType.AuthorizedWorkGroups, ClientErrorType.FetchException, null));
        }



        private static void GeneralClient_GetLawUnitTypesCompleted(object sender, Minolin.Time.Silverlight.General.GeneralServiceReference.GetLawUnitTypesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // Here too a one-item list with ID 255 counts as failure, and likewise for
                // holiday, employment and work types below.
                if (e.Result.Count == 1 && e.Result[0].UnitTypeID == 255)
                    AsyncOperationManager.Release(new ClientResult(false, DataType.LawUnitTypes, ClientErrorType.FetchException, null));
                else
                {
                    // Stored under the LawUnitTypes key, which AsynCallBack handles before any
                    // other kind.
                    OperationDatas.Add(DataType.LawUnitTypes, e.Result);
                    AsyncOperationManager.Release();
                }
            }
            else
                AsyncOperationManager.Release(new ClientResult(false, DataType.LawUnitTypes, ClientErrorType.FetchException, null));
        }

        /// <summary>
        /// Feeds GlobalData.HolidayTypes; the marker here is a single item with HolidayTypeID 255.
        /// A reply holding just one real holiday type with that ID is treated the same way.
        /// </summary>
        private static void GeneralClient_GetHolidayTypesCompleted(object sender, Minolin.Time.Silverlight.General.GeneralServiceReference.GetHolidayTypesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].HolidayTypeID == 255)
                    AsyncOperationManager.Release(new ClientResult(false, DataType.HolidayTypes, ClientErrorType.FetchException, null));
                else
                {
                    OperationDatas.Add(DataType.HolidayTypes, e.Result);
                    AsyncOperationManager.Release();
                }
            }
            else
                AsyncOperationManager.Release(new ClientResult(false, DataType.HolidayTypes, ClientErrorType.FetchException, null));
        }

        /// <summary>
        /// Feeds GlobalData.EmploymentTypes; a single item with EmploymentTypeID 255 marks failure.
        /// </summary>
        private static void GeneralClient_GetEmloymentTypesCompleted(object sender, Minolin.Time.Silverlight.General.GeneralServiceReference.GetEmloymentTypesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].EmploymentTypeID == 255)
                    AsyncOperationManager.Release(new ClientResult(false, DataType.EmploymentTypes, ClientErrorType.FetchException, null));
                else
                {
                    OperationDatas.Add(DataType.EmploymentTypes, e.Result);
                    AsyncOperationManager.Release();
                }
            }
            else
                AsyncOperationManager.Release(new ClientResult(false, DataType.EmploymentTypes, ClientErrorType.FetchException, null));
        }
        /// <summary>
        /// Default laws feed GlobalData.DefaultLaws and, in AsynCallBack, the request types derived
        /// from them. GetLawVacations, GetLawMissions and the request-type naming fallback also
        /// read them. A single item with LawID -1 marks failure, and then neither DefaultLaws nor
        /// the derived request types change in this round.
        /// </summary>
        private static void GeneralClient_GetDefaultLawsCompleted(object sender, Minolin.Time.Silverlight.General.GeneralServiceReference.GetDefaultLawsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].LawID == -1)
                    AsyncOperationManager.Release(new ClientResult(false, DataType.DefaultLaws, ClientErrorType.FetchException, null));
                else
                {
                    OperationDatas.Add(DataType.DefaultLaws, e.Result);
                    AsyncOperationManager.Release();
                }
            }
            else
                AsyncOperationManager.Release(new ClientResult(false, DataType.DefaultLaws, ClientErrorType.FetchException, null));
        }
        /// <summary>
        /// Feeds GlobalData.WorkTypes; a single item with WorkTypeID 255 marks failure.
        /// </summary>
        private static void GeneralClientPrivate_GetWorkTypesCompleted(object sender, Minolin.Time.Silverlight.General.GeneralServiceReference.GetWorkTypesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].WorkTypeID == 255)
                    AsyncOperationManager.Release(new ClientResult(false, DataType.WorkTypes, ClientErrorType.FetchException, null));
                else
                {
                    OperationDatas.Add(DataType.WorkTypes, e.Result);
                    AsyncOperationManager.Release();
                }
            }
            else
                AsyncOperationManager.Release(new ClientResult(false, DataType.WorkTypes, ClientErrorType.FetchException, null));
        }

        /// <summary>
        /// Feeds GlobalData.RequestTypes; a single item with RequestTypeID -1 marks failure. On
        /// success AsynCallBack also names every type, and for IDs the resources do not list it
        /// reads DefaultLaws.
        /// </summary>
        private static void RequestClientPrivate_GetRequestTypesCompleted(object sender, GetRequestTypesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].RequestTypeID == -1)
                    AsyncOperationManager.Release(new ClientResult(false, DataType.RequestTypes, ClientErrorType.FetchException, null));
                else
                {
                    OperationDatas.Add(DataType.RequestTypes, e.Result);
                    AsyncOperationManager.Release();
                }
            }
            else
                AsyncOperationManager.Release(new ClientResult(false, DataType.RequestTypes, ClientErrorType.FetchException, null));
        }
        #endregion Refresh Data



        /// <summary>
        /// The cookie expires 2000 days from now. "R" writes the date in the RFC 1123 form that the
        /// cookie expires field uses.
        /// </summary>
        public static void SetCookie(string key, object value)
        {
            // value goes through string.Format, so it is written as its ToString text without
            // escaping, and null becomes an empty value. No path or domain is added, so the
            // browser applies its defaults for the current page.
            try
            {
                // UtcNow keeps the expiry independent of the local time zone, which matches the
                // GMT text that "R" writes. Key "lang" with value "fa" gives "lang=fa;expires="
                // followed by the date 2000 days ahead.
                DateTime endTime = DateTime.UtcNow + TimeSpan.FromDays(2000);
                ((ScriptObject)HtmlPage.Document).SetProperty("cookie", string.Format("{0}={1};expires={2}", key, value, endTime.ToString("R")));
            }
            catch (Exception ex)
            {
                // The error is reported only through a MessageBox and is not rethrown to the
                // caller.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Names are compared case-insensitively against the part before '='. An absent cookie
        /// gives null, and a cookie with no value gives an empty string. Script errors are shown in
        /// a box, and null is returned.
        /// </summary>
        public static string GetCookie(string key)
        {
            try
            {
                // The browser lists pairs as "a=1; b=2", hence the split on ';' and the Trim of
                // the leading space.
                string[] ssContents = HtmlPage.Document.Cookies.Split(';');
                // Appending '=' makes the prefix test match the whole name: key "lang" matches
                // "lang=fa" but not "language=en".
                key = key + "=";
                for (int i = 0; i < ssContents.Length; i++)
                {
                    string curCookie = ssContents[i].Trim();
                    if (curCookie.StartsWith(key, StringComparison.OrdinalIgnoreCase))
                    {
                        // Only the text between the first and second '=' is returned, so a cookie
                        // "k=x=y" reads back as "x".
                        string[] ss1 = curCookie.Split('=');
                        if (ss1.Length >= 2)
                            return ss1[1];
                        else
                            return string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only when reading or splitting the cookie string throws. The method then
                // falls through and returns null, the same value as for an absent cookie.
                MessageBox.Show(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Two null arrays count as equal. Otherwise the lengths and every byte must match.
        /// </summary>
        public static bool Equals(byte[] b1, byte[] b2)
        {
            // Example: {1, 2} against {1, 3} passes the length test and returns false at index 1.
            // A null array against an empty array returns false.
            if (b1 == null)
                return b2 == null;
            if (b2 == null || b2.Length != b1.Length)
                return false;
            for (int i = 0; i < b1.Length; i++)
            {
                if (b1[i] != b2[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// This returns the version of the entry-point assembly.
        /// </summary>
        public static string GetVersion()
        {
            // The full display name is parsed back into an AssemblyName to read its Version.
            // ToString gives all four parts joined by dots.
            AssemblyName asemName = new AssemblyName(TypeResolver.EntryPointAssembly.FullName);
            return asemName.Version.ToString();
        }

        /// <summary>
        /// This reads Length bytes from the current position, so the stream must be seekable and
        /// positioned at its start. JpegEncode returns its stream rewound to 0.
        /// </summary>
        public static byte[] ConvertStreamToByte(Stream stream)
        {
            // The reader is not disposed, so the stream stays open for the caller. ReadBytes
            // returns fewer bytes if the stream ends before Length.
            BinaryReader br = new BinaryReader(stream);
            byte[] data = br.ReadBytes((int)stream.Length);
            return data;
        }

        /// <summary>
        /// The text must be "#RRGGBB", and alpha is always 255. "#FF8000" gives 255, 128, 0.
        /// </summary>
        public static Color ConvertColor(this string colorName)
        {
            // Character 0 is skipped without being checked. Any text of seven or more characters
            // with hex digits at positions 1 to 6 converts, and anything after them, such as the
            // alpha pair in "#FF8000CC", is ignored. Shorter text throws from Substring, and
            // non-hex digits throw from ToByte.
            byte r = System.Convert.ToByte(colorName.Substring(1, 2), 16);
            byte g = System.Convert.ToByte(colorName.Substring(3, 2), 16);
            byte b = System.Convert.ToByte(colorName.Substring(5, 2), 16);
            return Color.FromArgb(255, r, g, b);
        }

        /// <summary>
        /// The first element of type T below root in the visual tree, depth first; null if there
        /// is none or root is null.
        /// </summary>
        public static T FindDescendant<T>(DependencyObject root) where T : DependencyObject
        {
            if (root == null)
                return null;
            // Children are searched in index order, each child before its own subtree, and the
            // whole subtree of one child before the next sibling. If a Grid holds a Border
            // wrapping a TextBox and then a second TextBox, the wrapped TextBox is returned.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(root); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(root, i);
                T found = child as T ?? FindDescendant<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Uses today's Persian date from ShamsiDate.Today; the range and the returned month follow
        /// GetMonthByDate.
        /// </summary>
        public static byte GetCurrentMonth(byte organizationID, out DateTime start, out DateTime end)
        {
            return GetMonthByDate(organizationID, ShamsiDate.Today, out start, out end);
        }

        /// <summary>
        /// This finds the work month that contains sh. A work month runs from workYearStartDay in
        /// one Persian month to the same day of the next month. With a start day of 21: 1402/05/10
        /// gives 1402/04/21 to 1402/05/21, and 1402/05/25 gives 1402/05/21 to 1402/06/21.
        /// </summary>
        private static byte GetMonthByDate(byte organizationID, ShamsiDate sh, out DateTime start, out DateTime end)
        {
             byte workYearStartDay; 
            // The current user's start day is used for its own organization. Other organizations
            // must be in AuthorizedOrganizations, or First throws.
            if (GlobalData.CurrentUser.OrganizationID == organizationID)
                workYearStartDay = GlobalData.CurrentUser.WorkYearStartDay;
            else
                workYearStartDay = GlobalData.AuthorizedOrganizations.First(n => n.OrganizationID == organizationID).WorkYearStartDay;

            // firstDate receives the start of the work month and secondDate its end, while sh
            // serves as the working value for both.
            ShamsiDate firstDate, secondDate;
            byte monthID = sh.Month;
            // Dates before the start day belong to the period that began in the previous month.
            // With start day 21, 1403/01/05 gives the end 1403/01/21; month 0 then steps back to
            // 1402/12/21 as the start, and the method returns 1.
            if (sh.Day < workYearStartDay)
            {
                // If the month lacks the start day, the day before it is used as the end.
                if (ShamsiDate.CheckDate(workYearStartDay, sh.Month, sh.Year))
                    sh.Day = workYearStartDay;
                else
                    sh.Day = (byte)(workYearStartDay - 1);
                secondDate = sh;
                monthID--;
                // Stepping back from month 1 moves to month 12 of the previous year, when that
                // month has the start day.
                if (monthID == 0)
                {
                    if (ShamsiDate.CheckDate(workYearStartDay, (byte)12, (ushort)(sh.Year - 1)))
                    {
                        sh.Year--;
                        sh.Month = (byte)12;
                        sh.Day = workYearStartDay;
                    }
                    else
                    {
                        sh.Day = (byte)1;
                    }
                }
                else
                {
                    sh.Day = workYearStartDay;
                    sh.Month = monthID;
                }
                firstDate = sh;
            }
            else
            {
                // Dates on or after the start day open a period here. With start day 10,
                // 1402/05/25 gives 1402/05/10 to 1402/06/10 and returns 5, because 10 is not above
                // 15; 1402/12/15 gives 1402/12/10 to 1403/01/10 and returns 12.
                sh.Day = workYearStartDay;
                firstDate = sh;
                // Stepping forward past month 12 wraps to month 1 of the next year.
                monthID++;
                if (monthID == 13)
                {
                    sh.Year++;
                    sh.Month = (byte)1;
                }
                else
                {
                    sh.Month = monthID;
                }
                secondDate = sh;
            }
            // A start day above 15 names the period after the month in which it ends; otherwise
            // after the month in which it starts. In the first example above this returns 5, and
            // in the second it returns 6.
            if (workYearStartDay > 15)
                monthID = secondDate.Month;
            else
                monthID = firstDate.Month;
            // end is the start day in the following month, the same day the next period starts on,
            // except when that month lacks the start day and the day before it was used.
            start = firstDate.ToDateTime();
            end = secondDate.ToDateTime();
            return monthID;
        }

        /// <summary>
        /// Builds the range for a named month and year rather than for a date. It returns only the
        /// start and end, with no month number for the caller.
        /// </summary>
        public static void GetMonthByMonthID(byte organizationID, byte monthID, int yearID, out DateTime start, out DateTime end)
        {

            // In Gregorian mode the range is one whole Gregorian month. The first day of the
            // Persian month is converted, moved one month ahead and snapped back to day 1; the end
            // is one month after that start.
            if (GlobalData.IsGregorian)
            {
                // Gregorian worked case: if day 1 of the Persian month falls on the 20th of a
                // Gregorian month, AddMonths(1) lands on the 20th of the next month, the snap
                // moves it to that month's 1st, and end is the 1st of the month after. The
                // work-year start day plays no part in this mode.
                ShamsiDate te = new ShamsiDate(1, monthID, (ushort)yearID);
                DateTime g = te.ToDateTime().AddMonths(1);
                g = g.AddDays(-g.Day + 1);
                start = g;
                end = g.AddMonths(1);
            }
            else
            {
                // Unlike GetMonthByDate, this looks up the current user's own organization in the
                // list too whenever the list has items. A null list throws on Count.
                byte workYearStartDay = 0;
                // When AuthorizedOrganizations has any items, the organization must be among them
                // or First throws. Only an empty list falls back to the current user's start day.
                if (GlobalData.AuthorizedOrganizations.Count > 0)
                    workYearStartDay = GlobalData.AuthorizedOrganizations.First(n => n.OrganizationID == organizationID).WorkYearStartDay;
                else
                    workYearStartDay = GlobalData.CurrentUser.WorkYearStartDay;
                // The date is built as day, month, year. With start day 21, month 5 and year 1402,
                // the range is 1402/04/21 to 1402/05/21; with start day 1 and the same month it is
                // 1402/05/01 to 1402/06/01.
                ShamsiDate sh = new ShamsiDate(workYearStartDay, monthID, (ushort)yearID);
                ShamsiDate firstDate, secondDate;
                // monthID1 starts at the named month and is stepped back or forward in the
                // branches below to reach the neighbouring month.
                byte monthID1 = sh.Month;
                // A start day above 15 gives a range that ends in the named month. A lower start
                // day gives a range that starts in it.
                if (workYearStartDay > 15)
                {
                    // Only the end is adjusted when the named month lacks the start day. The step
                    // back from month 1 follows GetMonthByDate: it uses month 12 of the previous
                    // year, or day 1 of month 1 in the same year when month 12 lacks the start
                    // day.
                    if (ShamsiDate.CheckDate(workYearStartDay, sh.Month, sh.Year))
                        sh.Day = workYearStartDay;
                    else
                        sh.Day = (byte)(workYearStartDay - 1);
                    secondDate = sh;
                    monthID1--;
                    if (monthID1 == 0)
                    {
                        if (ShamsiDate.CheckDate(workYearStartDay, (byte)12, (ushort)(sh.Year - 1)))
                        {
                            sh.Year--;
                            sh.Month = (byte)12;
                            sh.Day = workYearStartDay;
                        }
                        else
                        {
                            sh.Day = (byte)1;
                        }
                    }
                    else
                    {
                        sh.Day = workYearStartDay;
                        sh.Month = monthID1;
                    }
                    firstDate = sh;
                }
                else
                {
                    // Start days of 15 or less open the period in the named month and close it on
                    // the same day of the next month, wrapping month 12 to month 1 of the next
                    // year. Start day 5 with month 12 of 1402 gives 1402/12/05 to 1403/01/05.
                    sh.Day = workYearStartDay;
                    firstDate = sh;
                    monthID1++;
                    if (monthID1 == 13)
                    {
                        sh.Year++;
                        sh.Month = (byte)1;
                    }
                    else
                    {
                        sh.Month = monthID1;
                    }
                    secondDate = sh;
                }
                if (workYearStartDay > 15)
                    monthID1 = secondDate.Month;
                else
                    monthID1 = firstDate.Month;
                start = firstDate.ToDateTime();
                end = secondDate.ToDateTime();
            }
        }

        /// <summary>
        /// Same as GetCurrentMonth but for any Persian date; the organization's start day decides
        /// which period holds it.
        /// </summary>
        public static byte GetMonth(byte organizationID, ShamsiDate date, out DateTime start, out DateTime end)
        {
            return GetMonthByDate(organizationID, date, out start, out end);
        }

        /// <summary>
        /// Each 32-bit pixel is split high byte first into four bytes. The output length is 4 ×
        /// width × height.
        /// </summary>
        public static byte[] ConvertImageToByte(WriteableBitmap bmp)
        {
            // Worked case: a pixel with hex value FF102030 becomes the bytes FF, 10, 20 and 30 at
            // positions o to o + 3. WriteableBitmap pixels are premultiplied ARGB, so the bytes
            // come out as alpha, red, green, blue.
            byte[] values;
            int w = bmp.PixelWidth;
            int h = bmp.PixelHeight;
            int[] pixels = bmp.Pixels;
            int len = pixels.Length;
            // Pixels holds width × height entries, so the loop fills the array exactly: a 10 × 5
            // bitmap has 50 pixels and gives 200 bytes.
            values = new byte[4 * w * h];
            for (int i = 0, o = 0; i < len; i++, o += 4)
            {
                int color = pixels[i];
                values[o] = (byte)(color >> 24);
                values[o + 1] = (byte)(color >> 16);
                values[o + 2] = (byte)(color >> 8);
                values[o + 3] = (byte)(color >> 0);
            }
            return values;
        }

        public static Stream ConvertBytesToStream(byte[] bytes)
        {
            // A MemoryStream over the array starts at position 0 and is seekable, which
            // ConvertStreamToByte needs to read Length; it cannot grow beyond the array.
            Stream stream = new MemoryStream(bytes);
            return stream;
        }

        public static byte[] CompressImage(Stream stream, double maxHeight, double maxWidth)
        {
            byte[] bytes;
            // The stream is decoded by SetSource before any size is known, and PixelWidth and
            // PixelHeight are read from it afterwards to work out the scale. The Image built next
            // is never placed in the visual tree; it exists only to be rendered into the bitmap.
            BitmapImage imageSource = new BitmapImage();
            imageSource.SetSource(stream);
           
            Image image = new System.Windows.Controls.Image
            {
                Effect = new System.Windows.Media.Effects.DropShadowEffect()
                {
                    BlurRadius = 0,
                    ShadowDepth = 0d
                },
                Source = imageSource
            };
            // The scale is the smaller of the two reductions and never above 1, so small images
            // are not enlarged. A 2000×1000 image with a 500×500 limit gets 0.25 and becomes
            // 500×250.
            double widthReduce = 1, heightReduce = 1;
            if (imageSource.PixelWidth > maxWidth)
                widthReduce = maxWidth / imageSource.PixelWidth;
            if (imageSource.PixelHeight > maxHeight)
                heightReduce = maxHeight / imageSource.PixelHeight;
            double ratio = Math.Min(heightReduce, widthReduce);
            ScaleTransform trans = new ScaleTransform() { ScaleX = ratio, ScaleY = ratio };
            // Convert.ToInt32 rounds to the nearest integer, with halves going to the even one: a
            // 1001-pixel width at ratio 0.5 gives 500.5 and becomes 500.
            int w = System.Convert.ToInt32(imageSource.PixelWidth * ratio);
            int h = System.Convert.ToInt32(imageSource.PixelHeight * ratio);
            WriteableBitmap bmp = new WriteableBitmap(w, h, 96, 96, PixelFormats.Pbgra32, null);
            // The Image is rendered through a ScaleTransform with the same ratio, so all of its
            // content fits the w × h bitmap. Invalidate makes the rendered content appear in
            // Pixels, which JpegEncode reads next.
            bmp.Render(image, new ScaleTransform() { ScaleX = ratio, ScaleY = ratio });
            bmp.Invalidate();
            // This overload encodes at JPEG quality 40. The byte-array overload below uses 100.
            bytes = ConvertStreamToByte(JpegEncode(bmp, 40));
            return bytes;
        }

        /// <summary>
        /// Same steps as the stream overload, starting from bytes wrapped in a MemoryStream and
        /// encoding at quality 100.
        /// </summary>
        public static byte[] CompressImage(byte[] bytes, double maxHeight, double maxWidth)
        {
            byte[] bytes1;
            BitmapImage imageSource = new BitmapImage();
            imageSource.SetSource(ConvertBytesToStream(bytes));
            Image image = new System.Windows.Controls.Image
            {
                Effect = new System.Windows.Media.Effects.DropShadowEffect()
                {
                    BlurRadius = 0,
                    ShadowDepth = 0d
                },
                Source = imageSource
            };
            double widthReduce = 1, heightReduce = 1;
            if (imageSource.PixelWidth > maxWidth)
                widthReduce = maxWidth / imageSource.PixelWidth;
            if (imageSource.PixelHeight > maxHeight)
                heightReduce = maxHeight / imageSource.PixelHeight;
            double ratio = Math.Min(heightReduce, widthReduce);
            ScaleTransform trans = new ScaleTransform() { ScaleX = ratio, ScaleY = ratio };
            int w = System.Convert.ToInt32(imageSource.PixelWidth * ratio);
            int h = System.Convert.ToInt32(imageSource.PixelHeight * ratio);
            WriteableBitmap bmp = new WriteableBitmap(w, h, 96, 96, PixelFormats.Pbgra32, null);
            bmp.Render(image, new ScaleTransform() { ScaleX = ratio, ScaleY = ratio });
            bmp.Invalidate();
            bytes1 = ConvertStreamToByte(JpegEncode(bmp, 100));
            return bytes1;
        }

        /// <summary>
        /// Alpha is dropped, and only red, green and blue go to the encoder. The raster is indexed
        /// [x, y], so each channel array is width by height.
        /// </summary>
        public static Stream JpegEncode(WriteableBitmap bitmap, int quality)
        {
            // Worked case: a pixel with hex value FF102030 gives red 10, green 20 and blue 30, and
            // its FF alpha byte is dropped. Because the pixels are premultiplied, a
            // half-transparent pixel contributes its already darkened colour.
            int w = bitmap.PixelWidth;
            int h = bitmap.PixelHeight;
            int numChannels = 3;

            // One w × h plane per channel, in the [x, y] layout the FluxJpeg Image constructor
            // receives.
            byte[][,] raster = new byte[numChannels][,];
            for (int i = 0; i < numChannels; i++)
            {
                raster[i] = new byte[w, h];
            }

            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    // Pixels is row-major, so w × y + x addresses column x of row y. In a bitmap 4
                    // pixels wide, x 1 and y 2 read entry 9.
                    int color = bitmap.Pixels[w * y + x];
                    raster[0][x, y] = (byte)(color >> 16);
                    raster[1][x, y] = (byte)(color >> 8);
                    raster[2][x, y] = (byte)(color >> 0);
                }
            }

            // The colour model tells the encoder that the three planes are RGB, matching the red,
            // green, blue order filled above.
            FluxJpeg.Core.ColorModel cm = new FluxJpeg.Core.ColorModel
            {
                colorspace = FluxJpeg.Core.ColorSpace.RGB
            };
            FluxJpeg.Core.Image img = new FluxJpeg.Core.Image(cm, raster);

            MemoryStream ms = new MemoryStream();
            // The encoder writes the JPEG into ms when Encode runs. quality is passed straight
            // through: 40 or 100 from the CompressImage overloads.
            FluxJpeg.Core.Encoder.JpegEncoder enc = new FluxJpeg.Core.Encoder.JpegEncoder(img, quality, ms);

            enc.Encode();

            ms.Flush();
            // The stream is rewound so the caller can read it from the start.
            ms.Seek(0, SeekOrigin.Begin);

            return ms;
        }

        /// <summary>
        /// The type codes are 1 bool, 2 float, 3 int, 4 TimeSpan and 6 TimeSpan. Codes 2 and 6
        /// parse with en-US, while 3 and 4 use the current culture. Any other code returns null. A
        /// parse failure shows a message and also returns null.
        /// </summary>
        public static ValueType Parse(string value, byte type)
        {
            // Worked cases: ("1.5", 2) gives 1.5 in any region, ("true", 1) gives true, and
            // ("08:30", 6) gives a TimeSpan of 8 h 30 min. Code 5, like any other unlisted code,
            // returns null without a message.
            try
            {
                switch (type)
                {
                    case 1:
                        return bool.Parse(value);
                    case 2:
                        return float.Parse(value, EnCultureInfo);
                    case 3:
                        return int.Parse(value);
                    case 4:
                        return TimeSpan.Parse(value);
                    case 6:
                        return TimeSpan.Parse(value, EnCultureInfo);

                }
            }
            catch
            {
                // The message appears for any failure, including a null value. The caller then
                // gets null, the same as for an unknown code, and cannot tell the two apart from
                // the return value.
                MessageBox.Show("please check your region. Value : " + value + "  type : " + type);
            }
            return null;
        }

        /// <summary>
        /// This checks a set of rule values keyed by rule number. It adds one text per failed rule
        /// to messages and returns whether the list is empty afterwards.
        /// </summary>
        public static bool ValidateLaws(this Dictionary<int, ValueType> laws, byte? shiftTypeID, List<string> messages)
        {
            try
            {

                // Only a null shift type or type 1 is checked. Any other type returns true at once
                // and leaves messages untouched.
                if (shiftTypeID == null || (int)shiftTypeID == 1)
                {
                    // sum holds values read with a direct (int) cast, which needs a boxed int.
                    // sumFloat holds values read through Convert.ToSingle, which accepts any boxed
                    // number.
                    int sum = 0;
                    float sumFloat = 0;
                    // At least one of laws 10 and 30 must be on.
                    if (!((bool)laws[10] || (bool)laws[30]))
                    {
                        messages.Add(Resources.Item10Validation);
                    }
                    // Law 2 is read as a TimeSpan and must not be zero: 00:00 adds the
                    // greater-than message with 2 and "00:00", while 00:01 passes.
                    TimeSpan item = (TimeSpan)laws[2];
                    if (item == TimeSpan.Zero)
                    {
                        messages.Add(string.Format(Resources.LawValidationMessageGreater, 2, "00:00"));
                    }
                    else
                    {
                        TimeSpan tempTime = new TimeSpan(0, 0, 0);
                        int ttt = (int)laws[42];

                    }
                    // Ranges in these checks include both ends: 21 accepts 0 through 10, so 10
                    // passes, while 11 or -1 adds a message with 21, 0 and 10.
                    sum = (int)laws[21];
                    if (sum < 0 || sum > 10)
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 21, 0, 10));
                    }

                    sum = (int)laws[49];
                    if (sum < 0 || sum > 60)
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 49, 0, 60));
                    }
                    // The flag is read only when the value is out of range, because && stops after
                    // a false left side. When 51 is in range, law 50 is not even looked up, and
                    // with 50 off any value of 51 passes.
                    sum = (int)laws[51];
                    if ((sum < 1 || sum > 360) && (bool)laws[50])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 51, 1, 3));
                    }

                    // Law 80 gates the next four checks: 81 from 1 to 270, 82 from 0 to 15, 84 as
                    // a time from 01:00 to 02:00, and 85 from 0 to 24. With 80 off, none of them
                    // can add a message.
                    sum = (int)laws[81];
                    if ((sum < 1 || sum > 270) && (bool)laws[80])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 81, 1, 270));
                    }
                    sum = (int)laws[82];
                    if ((sum < 0 || sum > 15) && (bool)laws[80])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 82, 0, 15));
                    }
                    // Both bounds are inclusive TimeSpan comparisons: 00:59 and 02:01 fail, while
                    // 01:00 and 02:00 pass.
                    item = (TimeSpan)laws[84];
                    if ((item < new TimeSpan(1, 0, 0) || item > new TimeSpan(2, 0, 0)) && (bool)laws[80])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 84, "01:00", "02:00"));
                    }
                    sum = (int)laws[85];
                    if ((sum < 0 || sum > 24) && (bool)laws[80])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 85, 0, 24));
                    }

                    // Law 300 gates 301 here, and law 320 gates 322 next. These same two flags are
                    // the prerequisites that 503 and the additional shift 510 check further down.
                    sumFloat = System.Convert.ToSingle(laws[301]);
                    if ((sumFloat < 0 || sumFloat > 240) && (bool)laws[300])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 301, 0, 240));
                    }
                    sum = (int)laws[322];
                    if ((sum < 0 || sum > 30) && (bool)laws[320])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 322, 0, 30));
                    }



                    // 103 is checked against 0 to 999 only when law 100 is on, the same flag that
                    // chooses between the two branches that follow.
                    sum = (int)laws[103];
                    if ((sum < 0 || sum > 999) && (bool)laws[100])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 103, 0, 999));
                    }
                    // Laws 104, 111, 121 and 131 are checked only when 100 is on. When 100 is off,
                    // enabling 17, 302 or 327 is reported instead.
                    if ((bool)laws[100])
                    {
                        // Fractional values are allowed here: 1.5 passes, while 0.5 and 10.5 fail.
                        sumFloat = System.Convert.ToSingle(laws[104]);
                        if (sumFloat < 1 || sumFloat > 10)
                        {
                            messages.Add(string.Format(Resources.LawValidationMessage, 104, 1, 10));
                        }
                        sumFloat = System.Convert.ToSingle(laws[111]);
                        if (sumFloat < 1 || sumFloat > 10)
                        {
                            messages.Add(string.Format(Resources.LawValidationMessage, 111, 1, 10));
                        }
                        sumFloat = System.Convert.ToSingle(laws[121]);
                        if (sumFloat < 1 || sumFloat > 10)
                        {
                            messages.Add(string.Format(Resources.LawValidationMessage, 121, 1, 10));
                        }
                        sumFloat = System.Convert.ToSingle(laws[131]);
                        if (sumFloat < 1 || sumFloat > 10)
                        {
                            messages.Add(string.Format(Resources.LawValidationMessage, 131, 1, 10));
                        }
                    }
                    else
                    {
                        // Each of 17, 302 and 327 that is on while 100 is off adds its own message
                        // naming 100 as the law it depends on, so all three on give three
                        // messages.
                        if ((bool)laws[17])
                        {
                            messages.Add(string.Format(Resources.Item46Validation, 17, 100));
                        }
                        if ((bool)laws[302])
                        {
                            messages.Add(string.Format(Resources.Item46Validation, 302, 100));
                        }

                        if ((bool)laws[327])
                        {
                            messages.Add(string.Format(Resources.Item46Validation, 327, 100));
                        }
                    }
                    // Law 503 needs law 300 or law 320 to be on.
                    if ((bool)laws[503])
                    {
                        if (!((bool)laws[300] || (bool)laws[320]))
                        {
                            messages.Add(string.Format(Resources.Item500Validation, 503, 300, 320));
                        }
                    }

                    // Law 18 needs law 30 to be on.
                    if ((bool)laws[18])
                    {
                        if (!((bool)laws[30]))
                        {
                            messages.Add(string.Format(Resources.Item46Validation, 18, 30));
                        }
                    }



                    // Law 203 gates 204 (0 to 150), 232 and 233. The bound 30 * 48 evaluates to
                    // 1440, so 1440 passes and 1441 fails for both 232 and 233.
                    if ((bool)laws[203])
                    {

                        sum = (int)laws[204];
                        if (sum < 0 || sum > 150)
                        {
                            messages.Add(string.Format(Resources.LawValidationMessage, 204, 0, 150));
                        }

                        sum = (int)laws[232];
                        if (sum < 0 || sum > 30 * 48)
                        {
                            messages.Add(string.Format(Resources.LawValidationMessage, 232, 0, 30));
                        }
                        sum = (int)laws[233];
                        if ((sum < 0 || sum > 30 * 48) && (bool)laws[203])
                        {
                            messages.Add(string.Format(Resources.LawValidationMessage, 233, 0, 30));
                        }
                    }


                    // Law 206 gates 235, whose accepted range is 1 to 12 * 60, that is 1 to 720.
                    sum = (int)laws[235];
                    if ((sum < 1 || sum > 12 * 60) && (bool)laws[206])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 235, 1, 12 * 20));
                    }
                    // sum keeps the 211 value after its range check, even when that value is out
                    // of range, and the 224 check uses it as its lower bound.
                    if ((bool)laws[210])
                    {
                        sum = (int)laws[211];
                        if (sum < 1 || sum > 240)
                        {
                            messages.Add(string.Format(Resources.LawValidationMessage, 211, 1, 240));

                        }
                        // The upper value must be at least the lower value just read from 211, so
                        // the allowed range moves with it. If 211 is 50, 224 must be from 50 to
                        // 240.
                        int sum1 = (int)laws[224];
                        if ((sum1 < sum || sum1 > 240) && (bool)laws[223])
                        {
                            messages.Add(string.Format(Resources.LawValidationMessage, 224, sum, 240));
                        }
                    }
                    // Law 253 gates 254 (1 to 240) and, together with 268, the 269 check whose
                    // lower bound is the 254 value.
                    if ((bool)laws[253])
                    {
                        sum = (int)laws[254];
                        if (sum < 1 || sum > 240)
                        {
                            messages.Add(string.Format(Resources.LawValidationMessage, 254, 1, 240));

                        }
                        // Same moving lower bound, using 254 for the lower value and 269 for the
                        // upper.
                        int sum1 = (int)laws[269];
                        if ((sum1 < sum || sum1 > 240) && (bool)laws[268])
                        {
                            messages.Add(string.Format(Resources.LawValidationMessage, 269, sum, 240));
                        }
                    }

                    // Each rate below is checked from 1 to 10 only when its own flag is on: 209 by
                    // 208, 218 by 217, 222 by 221, 237 by 223, 252 by 251, 261 by 260, 267 by 266,
                    // 280 by 268 and 291 by 290. Flags 223 and 268 also gate the 224 and 269
                    // checks above.
                    sumFloat = System.Convert.ToSingle(laws[209]);
                    if ((sumFloat < 1 || sumFloat > 10) && (bool)laws[208])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 209, 1, 10));
                    }
                    sumFloat = System.Convert.ToSingle(laws[218]);
                    if ((sumFloat < 1 || sumFloat > 10) && (bool)laws[217])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 218, 1, 10));
                    }

                    sumFloat = System.Convert.ToSingle(laws[222]);
                    if ((sumFloat < 1 || sumFloat > 10) && (bool)laws[221])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 222, 1, 10));
                    }

                    sumFloat = System.Convert.ToSingle(laws[237]);
                    if ((sumFloat < 1 || sumFloat > 10) && (bool)laws[223])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 237, 1, 10));
                    }
                    sumFloat = System.Convert.ToSingle(laws[252]);
                    if ((sumFloat < 1 || sumFloat > 10) && (bool)laws[251])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 252, 1, 10));
                    }
                    sumFloat = System.Convert.ToSingle(laws[261]);
                    if ((sumFloat < 1 || sumFloat > 10) && (bool)laws[260])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 261, 1, 10));
                    }
                    sumFloat = System.Convert.ToSingle(laws[267]);
                    if ((sumFloat < 1 || sumFloat > 10) && (bool)laws[266])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 267, 1, 10));
                    }

                    sumFloat = System.Convert.ToSingle(laws[280]);
                    if ((sumFloat < 1 || sumFloat > 10) && (bool)laws[268])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 280, 1, 10));
                    }

                    sumFloat = System.Convert.ToSingle(laws[291]);
                    if ((sumFloat < 1 || sumFloat > 10) && (bool)laws[290])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 291, 1, 10));
                    }

                    // 298 must lie from 0 to 480 when law 297 is on.
                    sum = (int)laws[298];
                    if ((sum < 0 || sum > 480) && (bool)laws[297])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 298, 0, 480));
                    }

                    // Law 311 gates 312, from 0 to 24, and its value also becomes the lower bound
                    // for 314. For example, 311 on with 312 set to 5 makes 314 valid from 5 to
                    // 720.
                    if ((bool)laws[311])
                    {
                        sum = (int)laws[312];
                        if (sum < 0 || sum > 24)
                        {
                            messages.Add(string.Format(Resources.LawValidationMessage, 312, 0, 24));
                        }
                    }
                    if ((bool)laws[313])
                    {
                        // The lower bound for 314 is 312 when 311 is on, and 0 otherwise.
                        int d = 0;
                        if ((bool)laws[311])
                        {
                            d = (int)laws[312];
                        }
                        sum = (int)laws[314];
                        if (sum < d || sum > 12 * 60)
                        {
                            messages.Add(string.Format(Resources.LawValidationMessage, 314, d, 12 * 60));
                        }
                    }
                    // Law 350 gates 351 (1 to 10) and 354 (0 to 250). Law 370 below does the same
                    // for 371 (1 to 10) and 374 (0 to 100).
                    bool temp = (bool)laws[350];
                    if (temp)
                    {
                        sumFloat = System.Convert.ToSingle(laws[351]);
                        if (sumFloat < 1 || sumFloat > 10)
                        {
                            messages.Add(string.Format(Resources.LawValidationMessage, 351, 1, 10));
                        }
                        sum = (int)laws[354];
                        if (sum < 0 || sum > 250)
                        {
                            messages.Add(string.Format(Resources.LawValidationMessage, 354, 0, 250));
                        }
                    }
                    bool temp1 = (bool)laws[370];
                    if (temp1)
                    {
                        sumFloat = System.Convert.ToSingle(laws[371]);
                        if (sumFloat < 1 || sumFloat > 10)
                        {
                            messages.Add(string.Format(Resources.LawValidationMessage, 371, 1, 10));
                        }
                        sum = (int)laws[374];
                        if (sum < 0 || sum > 100)
                        {
                            messages.Add(string.Format(Resources.LawValidationMessage, 374, 0, 100));
                        }
                    }

                    bool timeFlag = true;
                    // tx starts as the main range (401 to 402). The chaining loop replaces it with
                    // each segment it matches, so tx.Item2 is always the end reached so far.
                    var tx = new Tuple<TimeSpan, TimeSpan>((TimeSpan)laws[401], (TimeSpan)laws[402]);
                    List<Tuple<TimeSpan, TimeSpan>> items = new List<Tuple<TimeSpan, TimeSpan>>();
                    // A range whose start equals its end is rejected. It also clears timeFlag, so
                    // the chaining check below is skipped and the same range is not reported
                    // twice.
                    if (tx.Item1 == tx.Item2)
                    {
                        timeFlag = false;
                        messages.Add(string.Format(Resources.Item400Validation, 401, 402));
                    }
                    // An optional segment joins the chain only when its flag is on and its start
                    // differs from its end. A segment that is switched off is ignored entirely,
                    // and an empty one adds its own message and turns off the chain check.
                    if ((bool)laws[410])
                    {
                        if ((TimeSpan)laws[411] == (TimeSpan)laws[412])
                        {
                            timeFlag = false;
                            messages.Add(string.Format(Resources.Item400Validation, 411, 412));
                        }
                        else
                        {

                            items.Add(new Tuple<TimeSpan, TimeSpan>((TimeSpan)laws[411], (TimeSpan)laws[412]));
                        }
                    }
                    if ((bool)laws[420])
                    {
                        if ((TimeSpan)laws[421] == (TimeSpan)laws[422])
                        {
                            timeFlag = false;
                            messages.Add(string.Format(Resources.Item400Validation, 421, 422));
                        }
                        else
                        {
                            items.Add(new Tuple<TimeSpan, TimeSpan>((TimeSpan)laws[421], (TimeSpan)laws[422]));
                        }
                    }
                    if ((bool)laws[430])
                    {
                        if ((TimeSpan)laws[431] == (TimeSpan)laws[432])
                        {
                            timeFlag = false;
                            messages.Add(string.Format(Resources.Item400Validation, 431, 432));
                        }
                        else
                        {
                            items.Add(new Tuple<TimeSpan, TimeSpan>((TimeSpan)laws[431], (TimeSpan)laws[432]));
                        }
                    }

                    if (timeFlag)
                    {
                        if (items.Count == 0)
                        {
                            // With no optional segments, the main range alone must cover the whole
                            // day, 00:00 to 23:59. Any other pair adds the range message for law
                            // 400.
                            if (tx.Item1 != new TimeSpan(0, 0, 0) || tx.Item2 != new TimeSpan(23, 59, 0))
                            {
                                messages.Add(string.Format(Resources.LawValidationMessage, 400, "00:00", "23:59"));
                            }
                        }
                        else
                        {
                            for (int i = 0, l = items.Count + 1; i < l; i++)
                            {
                                // The loop runs one step more than there are optional segments.
                                // Each ordinary step must find a segment whose start equals the
                                // current end; the extra last step checks that the chain closes on
                                // the main start (law 401). With 401=08:00, 402=12:00,
                                // 411/412=12:00–16:00 and 421/422=16:00–08:00, the chain goes
                                // 12:00 → 16:00 → 08:00 and closes, so no message is added.
                                if (i == l - 1)
                                {
                                    // Failing case: 401=08:00, 402=12:00 and a single segment
                                    // 12:00–18:00 reach 18:00 in step 0. The last step then
                                    // compares 18:00 with 08:00 and adds the FourItemsNotInRang
                                    // message once.
                                    if (tx.Item2 != ((TimeSpan)laws[401]))
                                    {
                                        messages.Add(string.Format(Resources.FourItemsNotInRang, 400, 410, 420, 430));
                                        break;
                                    }
                                }
                                else
                                {
                                    // Start times are matched exactly, so a gap of one minute
                                    // breaks the chain. Only equality is tested, so a segment may
                                    // run past midnight, such as 22:00–06:00. If two segments
                                    // share a start, FirstOrDefault takes the first one added.
                                    var t = items.FirstOrDefault(n => n.Item1 == tx.Item2);
                                    if (t != null)
                                    {
                                        // A matched segment is removed so it cannot be used twice
                                        // in the same chain.
                                        items.Remove(t);
                                        tx = t;
                                    }
                                    else
                                    {
                                        // If a segment cannot be reached, for example segments
                                        // 12:00–14:00 and 15:00–08:00 after a main range ending at
                                        // 12:00, step 1 finds nothing that starts at 14:00, so
                                        // this adds the message and stops.
                                        messages.Add(string.Format(Resources.FourItemsNotInRang, 400, 410, 420, 430));
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // 413, 423 and 433 belong to segments 410, 420 and 430 and are checked only
                    // when their segment's flag is on; values from 0 to 10 pass.
                    sumFloat = System.Convert.ToSingle(laws[413]);
                    if ((sumFloat < 0 || sumFloat > 10) && (bool)laws[410])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 413, 1, 10));
                    }
                    sumFloat = System.Convert.ToSingle(laws[423]);
                    if ((sumFloat < 0 || sumFloat > 10) && (bool)laws[420])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 423, 1, 10));
                    }
                    sumFloat = System.Convert.ToSingle(laws[433]);
                    if ((sumFloat < 0 || sumFloat > 10) && (bool)laws[430])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 433, 1, 10));
                    }

                    // 616 is gated by 615 and 618 by 617; each must lie from 0 to 60.
                    sum = (int)laws[616];
                    if ((sum < 0 || sum > 60) && (bool)laws[615])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 616, 0, 60));
                    }
                    sum = (int)laws[618];
                    if ((sum < 0 || sum > 60) && (bool)laws[617])
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 618, 0, 60));
                    }

                    // Laws 10 and 30 were already required above to have at least one on. With
                    // both off and 500 on, two messages are therefore added: the earlier one and
                    // this one.
                    bool IgnoreOrderViolation = (bool)laws[10];
                    bool IgnoreInsuardanceOrderViolation = (bool)laws[30];
                    bool mainShift = (bool)laws[500];
                    // The main shift (500) needs law 10 or law 30 to be on.
                    if (IgnoreOrderViolation == false && IgnoreInsuardanceOrderViolation == false && mainShift == true)
                    {
                        messages.Add(string.Format(Resources.Item500Validation, 500, 10, 30));
                    }
                    if (mainShift == true)
                    {

                        if ((bool)laws[501])
                        {
                            sum = (int)laws[505];
                            // A count of zero means the time-based law 506 is used instead, and
                            // that time must be at least one minute. A non-zero count must lie
                            // from 1 to 15.
                            if (sum == 0)
                            {
                                // The int cast cuts TotalMinutes to a whole number: 506 set to
                                // 00:00:30 gives 0 and fails, while 00:01 gives 1 and passes. A
                                // 505 value of 20 skips 506 and fails the 1-to-15 check instead.
                                sum = (int)((TimeSpan)laws[506]).TotalMinutes;
                                if (sum <= 0)
                                {
                                    // The message reports the accepted span as 00:01 to 23:59,
                                    // formatted with hh\:mm.
                                    messages.Add(string.Format(Resources.LawValidationMessage, 506, (new TimeSpan(0, 1, 0)).ToString(@"hh\:mm"), (new TimeSpan(23, 59, 0)).ToString(@"hh\:mm")));
                                }
                            }
                            else if (sum < 1 || sum > 15)
                            {
                                messages.Add(string.Format(Resources.LawValidationMessage, 505, 1, 15));
                            }

                        }
                        if ((bool)laws[507])
                        {
                            sum = (int)laws[540];
                            // Same rule as 505/506, using 540 for the count and 509 for the time.
                            if (sum == 0)
                            {
                                sum = (int)((TimeSpan)laws[509]).TotalMinutes;
                                if (sum <= 0)
                                {
                                    messages.Add(string.Format(Resources.LawValidationMessage, 509, (new TimeSpan(0, 1, 0)).ToString(@"hh\:mm"), (new TimeSpan(23, 59, 0)).ToString(@"hh\:mm")));
                                }
                            }
                            else if (sum < 1 || sum > 15)
                            {
                                messages.Add(string.Format(Resources.LawValidationMessage, 540, 1, 15));
                            }

                        }
                    }
                    // Reads 300, 320 and 510 for the additional-shift rule. Like 500 above, 510
                    // also gates the 511 and 517 checks that follow.
                    bool dependant = (bool)laws[300];
                    bool dependantInsurance = (bool)laws[320];
                    bool additionalShift = (bool)laws[510];
                    // The additional shift (510) needs law 300 or law 320 to be on.
                    if (dependant == false && dependantInsurance == false && additionalShift == true)
                    {
                        messages.Add(string.Format(Resources.Item500Validation, 510, 300, 320));
                    }
                    if (additionalShift == true)
                    {

                        if ((bool)laws[511])
                        {
                            sum = (int)laws[515];
                            // Same rule for the additional shift, using 515 for the count and 516
                            // for the time.
                            if (sum == 0)
                            {
                                sum = (int)((TimeSpan)laws[516]).TotalMinutes;
                                if (sum <= 0)
                                {
                                    messages.Add(string.Format(Resources.LawValidationMessage, 516, (new TimeSpan(0, 1, 0)).ToString(@"hh\:mm"), (new TimeSpan(23, 59, 0)).ToString(@"hh\:mm")));
                                }
                            }
                            else if (sum < 1 || sum > 15)
                            {
                                messages.Add(string.Format(Resources.LawValidationMessage, 515, 1, 15));
                            }

                        }
                        if ((bool)laws[517])
                        {
                            sum = (int)laws[518];
                            // Same rule, using 518 for the count and 519 for the time.
                            if (sum == 0)
                            {
                                sum = (int)((TimeSpan)laws[519]).TotalMinutes;
                                if (sum <= 0)
                                {
                                    messages.Add(string.Format(Resources.LawValidationMessage, 519, (new TimeSpan(0, 1, 0)).ToString(@"hh\:mm"), (new TimeSpan(23, 59, 0)).ToString(@"hh\:mm")));
                                }
                            }
                            else if (sum < 1 || sum > 15)
                            {
                                messages.Add(string.Format(Resources.LawValidationMessage, 518, 1, 15));
                            }

                        }
                    }

                    // These four counts are checked regardless of any flag and must each lie from
                    // 1 to 15.
                    sum = (int)laws[521];
                    if (sum < 1 || sum > 15)
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 521, 1, 15));
                    }
                    sum = (int)laws[526];
                    if (sum < 1 || sum > 15)
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 526, 1, 15));
                    }
                    sum = (int)laws[531];
                    if (sum < 1 || sum > 15)
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 531, 1, 15));
                    }
                    sum = (int)laws[536];
                    if (sum < 1 || sum > 15)
                    {
                        messages.Add(string.Format(Resources.LawValidationMessage, 536, 1, 15));
                    }
                    // The result depends on the whole list, so messages already in the list when
                    // it is passed in also make this return false.
                    return messages.Count == 0;
                }
                else
                    return true;
            }
            catch (Exception ex)
            {
                // Any missing key, or a boxed value of another type than the cast expects, throws.
                // The throw lands here, shows the stack trace and makes validation fail. Every key
                // read below must therefore be present with the exact boxed type: bool, int,
                // TimeSpan, or a number for the Convert.ToSingle reads.
                MessageBox.Show("Validation Error: " + ex.Message + " Stack Trace: " + ex.StackTrace);
                // Any exception makes validation fail even when messages is still empty, so false
                // with an empty list means a value could not be read.
                return false;
            }
        }

        public static void DownloadExportFileAsync(Dictionary<string, string> parameters, Action<byte[], Exception> callback)
        {
            // Worked case: parameters {"id": "5"} become "?id=5&rnd=" followed by the ticks, in
            // the dictionary's enumeration order. A null dictionary sends the bare handler path
            // with no rnd. Keys and values are appended as given, without URL escaping.
            StringBuilder sb = new StringBuilder(100);
            if (parameters != null)
            {
                // The "rnd" entry with the current ticks makes every URL unique. It is added to
                // the caller's own dictionary, which must not already have an "rnd" key, or Add
                // throws.
                parameters.Add("rnd", DateTime.Now.Ticks.ToString());
                // Count is at least 1 here because rnd was just added, so the '?' is always
                // written when parameters is not null.
                if (parameters.Count > 0)
                {
                    sb.Append("?");
                }
                bool first = true;
                foreach (var item in parameters)
                {
                    if (!first)
                    {
                        sb.Append("&");
                    }
                    else
                    {
                        first = false;
                    }
                    sb.Append(item.Key).Append("=").Append(item.Value);
                }
            }
            // Only outside the browser is the file fetched and the callback called; the callback
            // travels as the user state. Inside the browser the page navigates to the URL, and the
            // callback is never called.
            if (Application.Current.IsRunningOutOfBrowser)
            {
                System.Net.WebClient wc = new System.Net.WebClient();
                // A new WebClient is made for each call, so each handler belongs to one download
                // only.
                wc.OpenReadCompleted += new System.Net.OpenReadCompletedEventHandler((s, e) =>
                {
                    // The callback comes back from UserState, the value passed as the second
                    // argument to OpenReadAsync, so the handler does not capture callback itself.
                    Action<byte[], Exception> action = e.UserState as Action<byte[], Exception>;
                    if (e.Error == null)
                    {
                        // The buffer is sized from the response stream's Length and filled with
                        // one Read call.
                        byte[] content = new byte[e.Result.Length];
                        e.Result.Read(content, 0, content.Length);

                        if (action != null)
                            action(content, null);
                    }
                    else
                    {
                        if (action != null)
                            action(null, e.Error);

                    }
                }
                );
                // The relative path FileDownload.ashx plus the query is made absolute by
                // UriUtil.ConvertToAbsolute before the request is sent.
                wc.OpenReadAsync(Solmevel.Silverlight.UriUtil.ConvertToAbsolute("FileDownload.ashx" + sb.ToString()), callback);
            }
            else
            {
                Solmevel.Silverlight.Extension.Navigate(Solmevel.Silverlight.UriUtil.ConvertToAbsolute("FileDownload.ashx" + sb.ToString()));
            }
        }

        /// <summary>
        /// The serializer is built for the runtime type of obj. Deserialize must be given a T that
        /// can read that data.
        /// </summary>
        public static byte[] Serialize(this object obj)
        {
            // obj must not be null, because GetType is called on it. The XML written uses the data
            // contract of obj's runtime type.
            DataContractSerializer dataContractSerializer = new DataContractSerializer(obj.GetType());
            byte[] data = null;
            using (var ms = new MemoryStream())
            {
                dataContractSerializer.WriteObject(ms, obj);
                data = ms.ToArray();
            }
            return data;
        }
        public static T Deserialize<T>(this byte[] array)
        {
            // ReadObject checks the root element against the data contract name and namespace of
            // T, so T must carry the same contract as the type that was serialized.
            DataContractSerializer dataContractSerializer = new DataContractSerializer(typeof(T));
            T result;
            using (var ms = new MemoryStream(array))
            {
                result = (T)dataContractSerializer.ReadObject(ms);
            }
            return result;
        }


        public static List<Law> GetLawVacations()
        {
            // Requires GlobalData.DefaultLaws to be loaded; on null, Where throws
            // ArgumentNullException. Each call returns a new list, so changing it does not touch
            // the cache.
            return GlobalData.DefaultLaws.Where(n => n.LawTypeID == 1 && !n.IsSystemic).ToList();
        }

        public static List<Law> GetLawMissions()
        {
            // Same as GetLawVacations but for LawTypeID 2. Both filters skip systemic laws, as the
            // request-type derivation in AsynCallBack does.
            return GlobalData.DefaultLaws.Where(n => n.LawTypeID == 2 && !n.IsSystemic).ToList();
        }


        /// <summary>
        /// Vacations without a parent and missions with the listed parents are joined as "name/id"
        /// pairs. The Aggregate puts each later item in front, so A, B, C gives "C/B/A". The
        /// resource text always comes last.
        /// </summary>
        public static string GetDayStatuses()
        {
            // Worked case: laws A (ID 3) and B (ID 4) of type 1 with no parent, and no matching
            // type-2 laws, give "A/3" and "B/4". Aggregate joins them as "B/4/A/3", and "/" plus
            // DayStatuses1 is appended. Each name is first passed through
            // GlobalData.XmlConverter.Convert.
            var temp = GetLawVacations().Where(n => !n.ParentID.HasValue).ToList();
            temp.AddRange(GetLawMissions().Where(n => n.ParentID == 319 || n.ParentID == 340));

            // Aggregate without a seed throws on an empty sequence, so with no matching laws only
            // the resource text is returned.
            if (temp.Count == 0)
                return Resources.DayStatuses1;
            else
            {
                var str = temp.Select(n => GlobalData.XmlConverter.Convert(n.LawName) + "/" + n.LawID).Aggregate((m, n) => (n + "/" + m));
                return str + "/" + Resources.DayStatuses1;
            }
        }

        /// <summary>
        /// Zero and negatives give "zero". Only 1, 2 and 3 get special suffixes, so 11 gives "11th"
        /// and 21 gives "21th".
        /// </summary>
        public static string GenerateEnglishDigitWord(int number)
        {
            // Values of 4 and above all take "th": 4 gives "4th" and 22 gives "22th".
            if (number <= 0)
                return "zero";
            else if (number == 1)
                return "1st";
            else if (number == 2)
                return "2nd";
            else if (number == 3)
                return "3rd";
            else
                return number + "th";

        }

        /// <summary>
        /// Each listed request type maps to one access for new requests and another for edits.
        /// UserAccessProfile must hold that access, or First throws. Unlisted types always return
        /// true.
        /// </summary>
        public static bool HasRegisterAccess(int requestTypeID, bool isNew)
        {
            // For request types 1 to 4, the new-request access is 185 plus the type (186 to 189);
            // types 7 and 8 use 190 and 191. Each edit access is the new one plus 6, so type 3
            // checks 188 when new and 194 when edited.
            if (requestTypeID == 1)
            {
                if (isNew)
                    return GlobalData.UserAccessProfile.First(n => n.AccessID == 186).IsGranted;
                else
                    return GlobalData.UserAccessProfile.First(n => n.AccessID == 192).IsGranted;

            }
            else if (requestTypeID == 2)
            {
                if (isNew)
                    return GlobalData.UserAccessProfile.First(n => n.AccessID == 187).IsGranted;
                else
                    return GlobalData.UserAccessProfile.First(n => n.AccessID == 193).IsGranted;
            }
            else if (requestTypeID == 3)
            {
                if (isNew)
                    return GlobalData.UserAccessProfile.First(n => n.AccessID == 188).IsGranted;
                else
                    return GlobalData.UserAccessProfile.First(n => n.AccessID == 194).IsGranted;
            }
            else if (requestTypeID == 4)
            {
                if (isNew)
                    return GlobalData.UserAccessProfile.First(n => n.AccessID == 189).IsGranted;
                else
                    return GlobalData.UserAccessProfile.First(n => n.AccessID == 195).IsGranted;
            }
            else if (requestTypeID == 7)
            {
                if (isNew)
                    return GlobalData.UserAccessProfile.First(n => n.AccessID == 190).IsGranted;
                else
                    return GlobalData.UserAccessProfile.First(n => n.AccessID == 196).IsGranted;
            }
            else if (requestTypeID == 8)
            {
                if (isNew)
                    return GlobalData.UserAccessProfile.First(n => n.AccessID == 191).IsGranted;
                else
                    return GlobalData.UserAccessProfile.First(n => n.AccessID == 197).IsGranted;
            }
            // Any other ID, such as 5 or 6, returns true without reading UserAccessProfile, so for
            // those IDs the profile may even be null.
            return true;
        }

        /// <summary>
        /// The time is rounded down to a whole multiple of timeSpan counted from tick 0. 10:37:45
        /// with 15 minutes gives 10:30:00. A zero span, MinValue and MaxValue come back unchanged.
        /// </summary>
        public static DateTime Truncate(this DateTime dateTime, TimeSpan timeSpan)
        {
            // A zero span would divide by zero in the modulo below, hence this early return.
            if (timeSpan == TimeSpan.Zero)
                return dateTime;
            if (dateTime == DateTime.MinValue || dateTime == DateTime.MaxValue)
                return dateTime;
            // Ticks are counted from DateTime.MinValue, so spans that divide a day evenly line up
            // with clock times. A 7-minute span does not: 1440 minutes leave 5 over, so its
            // boundaries shift from day to day. AddTicks keeps the Kind of the input.
            return dateTime.AddTicks(-(dateTime.Ticks % timeSpan.Ticks));
        }

        /// <summary>
        /// Seconds and milliseconds are removed; ticks below one millisecond are kept.
        /// </summary>
        public static DateTime TruncateMinute(this DateTime dateTime)
        {
            // MinValue and MaxValue come back unchanged, so the subtractions below never run at
            // the edges of the DateTime range.
            if (dateTime == DateTime.MinValue || dateTime == DateTime.MaxValue)
                return dateTime;
            // Milliseconds go first and seconds next, and neither step can change the minute.
            // 10:37:45.250 loses 250 ms and then 45 s, ending at 10:37:00 plus any ticks below one
            // millisecond.
            if (dateTime.Millisecond > 0)
                dateTime = dateTime.AddMilliseconds(-dateTime.Millisecond);

            if (dateTime.Second > 0)
                dateTime = dateTime.AddSeconds(-dateTime.Second);
            return dateTime;
        }
    }
}
