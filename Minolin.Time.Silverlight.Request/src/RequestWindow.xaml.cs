/*
 * Runs a Silverlight child dialog that creates or edits a request through one asynchronous
 * RequestServiceClient. The constructor used decides which fields are filled, and
 * ChildWindow_Loaded reads them to choose a start path: fetch an existing request by ID, build a
 * view model from supplied RequestData, or start blank, optionally preset for a target and date.
 * Each service call returns through a Completed handler wired in the parameterless constructor;
 * these handlers replace or update prvViewModel, rebind DataContext and hide the busy indicator.
 * Apply checks access, validates the view model by request subtype and then calls AddRequestAsync
 * or UpdateRequestAsync. It passes exitForm as user state so the completion handler can either
 * close the window or reset it for another entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Markup;
using Minolin.Time.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.Request
{
    using Request = Minolin.Time.Silverlight.General.RequestServiceReference.Request;

    public partial class RequestWindow : ChildWindow
    {
        #region Variables
        /// <summary>
        /// Request type ID that Apply's default branch treats like hourly missions and hourly
        /// vacations: such requests must span no more than a day and need both times.
        /// </summary>
        private const int VacationRequestTypeID = 100;
        /// <summary>
        /// View model bound as DataContext. Several handlers replace it with a new instance, so
        /// code reads it through this field each time rather than holding its own reference.
        /// </summary>
        private RequestViewModel prvViewModel = null;
        /// <summary>
        /// ID of the request being edited. 0 means a new request: Apply then runs the access check
        /// and calls AddRequestAsync. It is reset to 0 after a save that keeps the window open, so
        /// the next save adds a new request.
        /// </summary>
        private int prvRequestID = 0;
        /// <summary>
        /// Converter taken from the XAML resources. GetTrafficsCompleted points its Source at each
        /// new traffic list.
        /// </summary>
        private ItemConverter prvTrafficConverter;

        /// <summary>
        /// Parent targets, either supplied by the edit constructor or loaded through
        /// GetParentTargetsAsync. They are copied into newly built view models.
        /// </summary>
        private ObservableCollection<ParentTarget> prvParentTargets = null;
        /// <summary>
        /// One client serves every call. Its completion events are hooked once in the parameterless
        /// constructor.
        /// </summary>
        private RequestServiceClient prvRequestClient = new RequestServiceClient();
        private RequestData prvRequestData = null;
        /// <summary>
        /// Set together with prvDateTime by the target/date constructor. ChildWindow_Loaded reads
        /// prvDateTime.Value only after finding that this has a value.
        /// </summary>
        private int? prvTargetID = null;
        private DateTime? prvDateTime = null;
        /// <summary>
        /// Set only by the target/date constructor, so only that path also loads shift-item traffic
        /// when the window loads.
        /// </summary>
        private bool prvCallFetchTraffic = false;
        #endregion
        #region Properties
        /// <summary>
        /// Starts true and becomes false when a save keeps the window open (the OK button path).
        /// Callers can read it after the window closes.
        /// </summary>
        public bool IsSaveExitClicked { get; private set; }
        #endregion

        public RequestWindow()
        {
            // Must run before the resource lookup below and before any handler touches the ux
            // controls.
            InitializeComponent();

            // Every other constructor chains to this one with this(), so the handlers are attached
            // exactly once per window.
            prvRequestClient.GetRequestCompleted += new EventHandler<GetRequestCompletedEventArgs>(prvRequestClient_GetRequestCompleted);
            prvRequestClient.AddRequestCompleted += new EventHandler<AddRequestCompletedEventArgs>(prvRequestClient_AddRequestCompleted);
            prvRequestClient.UpdateRequestCompleted += new EventHandler<UpdateRequestCompletedEventArgs>(prvRequestClient_UpdateRequestCompleted);
            prvRequestClient.GetTrafficsCompleted += new EventHandler<GetTrafficsCompletedEventArgs>(prvRequestClient_GetTrafficsCompleted);
            prvRequestClient.GetShiftItemTrafficsCompleted += new EventHandler<GetShiftItemTrafficsCompletedEventArgs>(prvRequestClient_GetShiftItemTrafficsCompleted);
            prvRequestClient.GetParentTargetsCompleted += PrvRequestClient_GetParentTargetsCompleted;

            // The `as` cast yields null if the resource is missing or of another type.
            prvTrafficConverter = this.Resources["TrafficConverter"] as ItemConverter;

            // Reset to false later only by a successful save whose exitForm flag is false.
            IsSaveExitClicked = true;
        }

        /// <summary>
        /// Edit mode: a non-zero requestID makes ChildWindow_Loaded fetch that request. A zero ID
        /// falls into the new-request path, but the given parent targets are kept.
        /// </summary>
        public RequestWindow(int requestID, ObservableCollection<ParentTarget> parentTargets) : this()
        {
            prvRequestID = requestID;
            prvParentTargets = parentTargets;
        }

        /// <summary>
        /// New request preset for a target and a date. On load, FromDate and ToDate both start on
        /// that date.
        /// </summary>
        public RequestWindow(int targetID,DateTime datetime) : this()
        {
            prvTargetID = targetID;
            prvDateTime = datetime;
            prvCallFetchTraffic = true;
        }

        /// <summary>
        /// New request prefilled from RequestData. On load it is converted into a Request with a
        /// single selected target.
        /// </summary>
        public RequestWindow(RequestData requestData) : this()
        {
            prvRequestData = requestData;
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // A zero ID means a new request. Otherwise the existing request is fetched and the
            // view model is built in GetRequestCompleted.
            if (prvRequestID == 0)
            {
                // Without RequestData and without a preset target, the view model stays empty and
                // no server call is made.
                if (prvRequestData == null)
                {
                    prvViewModel = new RequestViewModel();
                    if (prvTargetID.HasValue)
                    {
                        prvViewModel.TargetID = prvTargetID.Value;
                        prvViewModel.FromDate = prvDateTime.Value;
                        prvViewModel.ToDate = prvDateTime.Value;

                        // The count starts at 1 for GetParentTargetsAsync and becomes 2 when shift
                        // traffic is also requested. Each of the two completion handlers calls
                        // Hide once.
                        int count = 1;

                        if (prvCallFetchTraffic)
                        {
                            count++;
                            // Only the Date part is sent, so the time of day in the preset date is
                            // ignored.
                            prvRequestClient.GetShiftItemTrafficsAsync(GlobalData.CurrentUser.Token, prvViewModel.TargetID.Value, prvViewModel.FromDate.Value.Date);
                        }

                        uxBusyIndicator.Show(TextResource.Resources.Loading, count);
                        prvRequestClient.GetParentTargetsAsync(GlobalData.CurrentUser.Token, prvTargetID.Value);
                    }
                }
                else
                {
                    // RequestTypeID is derived by finding the request type whose RequestTypeID
                    // equals the data's subtype ID and taking its ParentID. First throws if no
                    // entry matches, and ParentID.Value throws if ParentID is null.
                    Request r = new Request() {
                        Comment = prvRequestData.Comment,
                        Duration = prvRequestData.Duration,
                        EndDate = prvRequestData.EndDate,
                        Month = prvRequestData.Month,
                        ObjectID = prvRequestData.ObjectID,
                        RequestSubTypeID = prvRequestData.RequestSubTypeID,
                        RequestTypeID = (byte)GlobalData.RequestTypes.First(n => n.RequestTypeID == prvRequestData.RequestSubTypeID).ParentID.Value,
                        StartDate = prvRequestData.StartDate,
                        RequestTargets = new ObservableCollection<RequestTarget>() { }
                    };

                    // Only the first target in RequestData is carried over, marked Selected, so
                    // RequestTargets must contain at least one item.
                    r.RequestTargets.Add(new RequestTarget() {
                        Selected = true,
                        UserID = prvRequestData.RequestTargets[0].UserID
                    });

                    // Parent targets and traffic are passed as null here; the parent targets are
                    // assigned just below.
                    prvViewModel = new RequestViewModel(r,null,null);
                }

                // On the preset target path this is still null unless the caller supplied it.
                // PrvRequestClient_GetParentTargetsCompleted fills it in later.
                prvViewModel.ParentTargets = prvParentTargets;
                this.DataContext = prvViewModel;
            }
            else
            {
                // The count is 1 because GetRequestCompleted either hides the indicator itself or
                // hands off to GetTrafficsAsync, whose handler hides it.
                uxBusyIndicator.Show(TextResource.Resources.LoadingData,1);
                prvRequestClient.GetRequestAsync(GlobalData.CurrentUser.Token,prvRequestID);
            }
        }

        private void PrvRequestClient_GetParentTargetsCompleted(object sender, GetParentTargetsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // Kept in the field as well, so view models built after a save receive the same
                // list.
                prvParentTargets = e.Result;
                prvViewModel.ParentTargets = prvParentTargets;
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }

            // Runs on success and on error, so each Show is matched by a Hide.
            uxBusyIndicator.Hide();
        }

        private void prvRequestClient_GetShiftItemTrafficsCompleted(object sender, GetShiftItemTrafficsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // Replaces the traffic list on the current view model. This handler does not
                // rebind DataContext.
                prvViewModel.TrafficInfos = e.Result;
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }

            uxBusyIndicator.Hide();
        }

        private void prvRequestClient_GetTrafficsCompleted(object sender, GetTrafficsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A single item with TrafficID -1 is how the service reports a failed fetch. It is
                // shown as a fetch error and the list is left unchanged.
                if (e.Result.Count == 1 && e.Result[0].TrafficID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    // Traffic type names come from the "TrafficTypes" resource. The join is an
                    // inner join, so traffics whose type has no name pair are dropped. For
                    // example, a traffic at 08:15 becomes the description "08:15 - <type name>"
                    // with Value 08:15.
                    List<NameIDPair> typesNamesIDs = ResourceUtility.CreateNameIDPair(this, "TrafficTypes", 0);

                    List<TrafficItem> traffics = e.Result.Join(typesNamesIDs, n => n.TrafficTypeID, n => n.ID, (m, n) =>
                        new TrafficItem()
                        {
                            TrafficID = m.TrafficID,
                            TrafficDescription = m.Date.TimeOfDay.ToString(@"hh\:mm") + " - " + n.Name,
                            Value = m.Date.TimeOfDay
                        }).ToList();

                    // The user state identifies the caller. Null sets the list and rebinds
                    // DataContext.
                    if (e.UserState == null)
                    {

                        prvViewModel.TrafficTimes = traffics;
                        prvTrafficConverter.Source = prvViewModel.TrafficTimes;
                        this.DataContext = prvViewModel;
                    }
                    else if (e.UserState.GetType() == typeof(Request))
                    {
                        prvViewModel = new RequestViewModel((Request)e.UserState, prvParentTargets, traffics);
                        prvTrafficConverter.Source = prvViewModel.TrafficTimes;
                        this.DataContext = prvViewModel;
                    }
                    else
                    {
                        prvViewModel.TrafficTimes = traffics;
                        prvTrafficConverter.Source = prvViewModel.TrafficTimes;
                    }
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }

            uxBusyIndicator.Hide();
        }

        private void prvRequestClient_UpdateRequestCompleted(object sender, UpdateRequestCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // On success, Value holds "ID;flag". For example, "57;True" sets IsRefered to
                    // true. Only index 1 is used here because the ID is already known.
                    string[] tmp = e.Result.Value.Split(';');
                    this.IsRefered = bool.Parse(tmp[1]);
                    
                    // UserState is the exitForm flag from Apply, or the same flag passed on
                    // through a conflict retry.
                    if ((bool)e.UserState)
                    {
                        // Setting DialogResult closes the ChildWindow.
                        this.DialogResult = true;
                    }
                    else
                    {
                        // The window stays open for another entry. A fresh view model keeps the
                        // target, type and subtype, and prvRequestID goes back to 0 so the next
                        // Apply adds a new request instead of updating this one.
                        this.IsSaveExitClicked = false;
                        prvViewModel = new RequestViewModel(prvViewModel.TargetID, prvViewModel.RequestTypeID, prvViewModel.SelectedRequestSubType);
                        this.DataContext = prvViewModel;
                        prvRequestID = 0;
                    }

                    uxBusyIndicator.Hide();
                }
                else if (e.Result.ErrorType == ErrorType.RequestError_Conflict)
                {
                    // A Yes/No prompt is shown. On No, nothing is sent again and the entered data
                    // stays in the window.
                    SolmevelMessageBox.Show(TextResource.Resources.RequestWarningConflict, TextResource.Resources.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Error,
                        (dr) =>
                        {
                            if (dr == Solmevel.Silverlight.Controls.DialogResult.Yes)
                            {
                                // On a conflict warning, confirming resends the request with the
                                // force flag set to true. This goes through UpdateRequestAsync
                                // inside the update handler, and the original exitForm state is
                                // passed on.
                                prvRequestClient.UpdateRequestAsync(GlobalData.CurrentUser.Token, prvViewModel.UpdateRequest(), true, e.UserState);
                            }
                        }
                    );
                }
                else if (e.Result.ErrorType == ErrorType.RequestError_DailyDuration)
                {
                    // For a daily-duration error, Value carries the limit. If Value contains ':',
                    // the hour-minute unit is used, otherwise the day unit. For example, "04:30"
                    // fills {0} with 04:30 and {1} with the HourMinute text. The message text is
                    // looked up by the ErrorType enum name.
                    if (string.IsNullOrEmpty(e.Result.Value))
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                    }
                    else if (e.Result.Value.Contains(':'))
                    {
                        SolmevelMessageBox.Show(string.Format(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()), e.Result.Value, TextResource.Resources.HourMinute));
                    }
                    else
                    {
                        SolmevelMessageBox.Show(string.Format(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()), e.Result.Value, TextResource.Resources.Day));
                    }
                }
                else
                {
                    // For other errors, the message key is the ErrorType name. A Value of the form
                    // "n;text" selects segment n of the '/'-separated RequestConflictsError and
                    // fills its {0} with text. For example, "1;X" formats the second segment with
                    // X. n must be a byte that indexes an existing segment.
                    if(string.IsNullOrEmpty(e.Result.Value))
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                    }
                    else
                    {
                        string[] s = e.Result.Value.Split(';');
                        byte n = byte.Parse(s[0]);
                        string[] resource = TextResource.Resources.RequestConflictsError.Split('/');
                        SolmevelMessageBox.Show(string.Format(resource[n],s[1]));
                    }
                }
            }
            else
            {
                // On a transport error, the raw exception message is shown first and then the
                // generic connection error.
                MessageBox.Show(e.Error.Message);
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }

            // Runs for every outcome, including right after a conflict prompt is opened.
            uxBusyIndicator.Hide();
        }

        private void prvRequestClient_AddRequestCompleted(object sender, AddRequestCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // Value is "ID;flag", for example "57;True". The new ID is written to both the
                    // view model and its Request, so the Request property returns it to the caller
                    // after the window closes.
                    string[] tmp = e.Result.Value.Split(';');
                    prvViewModel.Request.RequestID = prvViewModel.RequestID = int.Parse(tmp[0]);
                    this.IsRefered = bool.Parse(tmp[1]);

                    if ((bool)e.UserState)
                    {
                        this.DialogResult = true;
                    }
                    else
                    {
                        // The window stays open for another entry with the same target, type and
                        // subtype. prvRequestID is reset so the next save adds again.
                        this.IsSaveExitClicked = false;
                        prvViewModel = new RequestViewModel(prvViewModel.TargetID, prvViewModel.RequestTypeID, prvViewModel.SelectedRequestSubType);
                        // The current parent targets are copied into the fresh view model.
                        prvViewModel.ParentTargets = prvParentTargets;
                        this.DataContext = prvViewModel;
                        prvRequestID = 0;
                    }
                }
                else if (e.Result.ErrorType == ErrorType.RequestError_Conflict)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.RequestWarningConflict, TextResource.Resources.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Error,
                        (dr) =>
                        {
                            if (dr == Solmevel.Silverlight.Controls.DialogResult.Yes)
                            {
                                // On Yes, the add is resent through AddRequestAsync with the force
                                // flag true and the original exitForm state, so the result comes
                                // back to this same handler.
                                prvRequestClient.AddRequestAsync(GlobalData.CurrentUser.Token, prvViewModel.UpdateRequest(), true, e.UserState);
                            }
                        }
                    );
                }
                else if (e.Result.ErrorType == ErrorType.RequestError_DailyDuration)
                {
                    if (string.IsNullOrEmpty(e.Result.Value))
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                    }
                    else if (e.Result.Value.Contains(':'))
                    {
                        SolmevelMessageBox.Show(string.Format(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()), e.Result.Value, TextResource.Resources.HourMinute));
                    }
                    else
                    {
                        SolmevelMessageBox.Show(string.Format(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()), e.Result.Value, TextResource.Resources.Day));
                    }
                }
                else
                {
                    if(string.IsNullOrEmpty(e.Result.Value))
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));

                    }
                    else
                    {
                        string[] s = e.Result.Value.Split(';');
                        byte n = byte.Parse(s[0]);
                        string[] resource = TextResource.Resources.RequestConflictsError.Split('/');
                        SolmevelMessageBox.Show(string.Format(resource[n], s[1]));
                    }
                }
            }
            else
            {
                MessageBox.Show(e.Error.Message);
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }

            uxBusyIndicator.Hide();
        }

        private void prvRequestClient_GetRequestCompleted(object sender, GetRequestCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // RequestID -1 is the service's marker for a failed fetch. The window closes with
                // DialogResult false.
                if (e.Result.RequestID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                    uxBusyIndicator.Hide();
                    this.DialogResult = false;
                }
                else
                {
                    // Lateness and to-work requests need the traffic list. A second call is made
                    // with the Request as user state, and the busy indicator stays up until
                    // GetTrafficsCompleted hides it. The call uses the first target's user and
                    // StartDate.Value, so both must exist.
                    if (e.Result.RequestSubTypeID == (int)SpecificRequestSubType.Lateness || e.Result.RequestSubTypeID == (int)SpecificRequestSubType.ToWork)
                    {
                        prvRequestClient.GetTrafficsAsync(GlobalData.CurrentUser.Token, e.Result.RequestTargets[0].UserID, e.Result.StartDate.Value, e.Result);
                    }
                    else
                    {
                        prvViewModel = new RequestViewModel(e.Result, prvParentTargets, null);
                        this.DataContext = prvViewModel;
                        uxBusyIndicator.Hide();
                    }
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
                uxBusyIndicator.Hide();
                this.DialogResult = false;
            }
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // exitForm is false, so a successful save resets the window for another entry.
            Apply(false);
        }

        private void uxSaveExitButton_Click(object sender, RoutedEventArgs e)
        {
            // exitForm is true, so a successful save closes the window.
            Apply(true);
        }

        /// <summary>
        /// For new requests by non-root users, register access is checked first. All validation
        /// messages are then collected and shown together, and nothing is sent while any exist.
        /// </summary>
        private void Apply(bool exitForm)
        {
            // RequestTypeID.Value requires a request type to be selected.
            if (prvRequestID == 0 && !GlobalData.CurrentUser.IsRootPosition && !GlobalClass.HasRegisterAccess(prvViewModel.RequestTypeID.Value,true))
            {
                SolmevelMessageBox.Show(TextResource.Resources.CannotAccessToRegisterRequest);
                return;
            }

            List<string> errors = new List<string>();
            if (prvViewModel.TargetID == null)
            {
                errors.Add(TextResource.Resources.PleaseSearchTheUser);
            }
            if (GlobalData.Settings.IsChoiceVerifierMode && prvViewModel.SelectedVerifier == null)
            {
                errors.Add(TextResource.Resources.PleaseSelectVerifier);
            }
            // When TargetID is set, this reads uxSearchControl.UserInfo and expects it to be
            // filled.
            if (prvViewModel.FromDate.HasValue && prvViewModel.TargetID != null && uxSearchControl.UserInfo.EmploymentStartDate > prvViewModel.FromDate.Value)
            {
                errors.Add(TextResource.Resources.DateMustBeGreaterThanEmploymentStartDate);
            }

            // The switch compares the selected subtype's RequestTypeID with the
            // SpecificRequestSubType values.
            switch (prvViewModel.SelectedRequestSubType.RequestTypeID)
            {
                // Lateness: the date and time checks are chained with else-if, so only the first
                // failing one is reported. A time later than now is rejected only when the date is
                // today. The traffic and traffic type checks are independent of those.
                case (int)SpecificRequestSubType.Lateness:

                    if (prvViewModel.FromDate == null)
                    {
                        errors.Add(TextResource.Resources.PleaseEnterDate);
                    }
                    else if (prvViewModel.FromDate.Value > DateTime.Today )
                    {
                        errors.Add(TextResource.Resources.DateIsTodayOrBeforeToday);
                    }
                    else if (prvViewModel.ToTime == null)
                    {
                        errors.Add(TextResource.Resources.PleaseEnterTime);
                    }
                    else if (prvViewModel.ToTime.Value.TimeOfDay > DateTime.Now.TimeOfDay && prvViewModel.FromDate.Value == DateTime.Today)
                    {
                        errors.Add(TextResource.Resources.TimeMustBeLessThanNow);
                    }

                    if (prvViewModel.TrafficID == null)
                    {
                        errors.Add(TextResource.Resources.PleaseSelectTraffic);
                    }

                    if (prvViewModel.SelectedTrafficType == null)
                    {
                        errors.Add(TextResource.Resources.PleaseSelectTrafficType);
                    }

                    break;
                // From-work: the time checked is FromTime rather than ToTime. The type check comes
                // first so it is always reported.
                case (int)SpecificRequestSubType.FromWork:

                    if (prvViewModel.SelectedTrafficType == null)
                    {
                        errors.Add(TextResource.Resources.PleaseSelectTrafficType);
                    }

                    if (prvViewModel.FromDate == null)
                    {
                        errors.Add(TextResource.Resources.PleaseEnterDate);
                    }
                    else if (prvViewModel.FromDate.Value > DateTime.Today )
                    {
                        errors.Add(TextResource.Resources.DateIsTodayOrBeforeToday);
                    }
                    else if (prvViewModel.FromTime == null)
                    {
                        errors.Add(TextResource.Resources.PleaseEnterTime);
                    }
                    else if (prvViewModel.FromTime.Value.TimeOfDay > DateTime.Now.TimeOfDay && prvViewModel.FromDate.Value == DateTime.Today)
                    {
                        errors.Add(TextResource.Resources.TimeMustBeLessThanNow);
                    }

                    // This runs only when no error exists, counting errors added before the
                    // switch. ToDate becomes the day after FromDate, for example day D gives D+1.
                    if(errors.Count == 0)
                    {
                        prvViewModel.ToDate = prvViewModel.FromDate.Value.AddDays(1);
                    }

                    break;
                case (int)SpecificRequestSubType.ToWork:

                    if (prvViewModel.FromDate == null)
                    {
                        errors.Add(TextResource.Resources.PleaseEnterDate);
                    }
                    else if (prvViewModel.FromDate.Value.Date > DateTime.Today)
                    {
                        errors.Add(TextResource.Resources.DateIsTodayOrBeforeToday);
                    }

                    if (prvViewModel.TrafficID == null)
                    {
                        errors.Add(TextResource.Resources.PleaseSelectTraffic);
                    }

                    break;

                case (int)SpecificRequestSubType.DailyTarget:
                case (int)SpecificRequestSubType.WeeklyTarget:
                case (int)SpecificRequestSubType.MonthlyTarget:
                case (int)SpecificRequestSubType.YearlyTarget:

                    // Target subtypes need a month and a duration. Both parts null or zero is
                    // rejected; for example, 0h 0m fails and 0h 30m passes.
                    if (prvViewModel.Month == null)
                    {
                        errors.Add(TextResource.Resources.PleaseSelectMonth);
                    }
                    
                    if ((prvViewModel.DurationHour == null || prvViewModel.DurationHour.Value == 0) && (prvViewModel.DurationMinute == null || prvViewModel.DurationMinute.Value == 0))
                    {
                        errors.Add(TextResource.Resources.PleaseEnterDuration);
                    }

                    break;
                default:

                    // b records whether all dates, and where required times, are present, so that
                    // the comparison built below has complete values.
                    bool b = true;

                    if (prvViewModel.ToDate == null || prvViewModel.FromDate == null)
                    {
                        errors.Add(TextResource.Resources.PleaseEnterDate);
                        b = false;
                    }

                    // The condition holds when the type is VacationRequestTypeID, an hourly
                    // mission or an hourly vacation. Those types need dates at most one day apart
                    // and both times.
                    if (!(prvViewModel.SelectedRequestSubType.RequestTypeID != VacationRequestTypeID && !GlobalData.LawUtility.IsHourlyMission(prvViewModel.SelectedRequestSubType.RequestTypeID)) || GlobalData.LawUtility.IsHourlyVacation(prvViewModel.SelectedRequestSubType.RequestTypeID))
                    {
                        // A gap of exactly 1.0 days passes; anything longer is rejected.
                        if (prvViewModel.ToDate.HasValue && prvViewModel.FromDate.HasValue && (prvViewModel.ToDate.Value - prvViewModel.FromDate.Value).TotalDays > 1)
                        {
                            errors.Add(TextResource.Resources.DatesMustSameDate);
                        }

                        if (prvViewModel.ToTime == null || prvViewModel.FromTime == null)
                        {
                            errors.Add(TextResource.Resources.PleaseEnterTime);
                            b = false;
                        }
                    }

                    if (b && prvViewModel.TargetID != null)
                    {
                        // UpdateRequest builds the Request from the view model without sending it.
                        // Equal start and end also fail the check.
                        Request tmp = prvViewModel.UpdateRequest();
                        if (tmp.EndDate <= tmp.StartDate)
                        {
                            errors.Add(TextResource.Resources.StartDateShouldBeLessThanEndDate);
                        }
                    }

                    break;

            }

            if (errors.Count > 0)
            {
                uxValidationSummary.Show(errors.ToArray());
            }
            else
            {
                // The last two arguments are the force flag, false on the first attempt, and
                // exitForm, which comes back as UserState in the completion handler.
                if (prvRequestID == 0)
                {
                    uxBusyIndicator.Show(TextResource.Resources.Inserting, 1);
                    prvRequestClient.AddRequestAsync(GlobalData.CurrentUser.Token, prvViewModel.UpdateRequest(), false, exitForm);
                }
                else
                {
                    uxBusyIndicator.Show(TextResource.Resources.Updating, 1);
                    prvRequestClient.UpdateRequestAsync(GlobalData.CurrentUser.Token, prvViewModel.UpdateRequest(), false, exitForm);
                }
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Request held by the current view model. After a save-and-exit it includes the ID
        /// returned by an add.
        /// </summary>
        public Request Request
        {
            get { return prvViewModel.Request; }
        }

        /// <summary>
        /// Set from the second field of a successful add or update result.
        /// </summary>
        public bool IsRefered { get; private set; }

        /// <summary>
        /// Returns null when no user has been found; otherwise first and last name joined by a
        /// space.
        /// </summary>
        public string TargetFullName
        {
            get
            {
                if(uxSearchControl.UserInfo == null)
                {
                    return null;
                }

                return uxSearchControl.UserInfo.FirstName + " " + uxSearchControl.UserInfo.LastName;
            }
        }

        /// <summary>
        /// Checks run in order and only the first failure is shown. The true user state makes
        /// GetTrafficsCompleted only replace the list on the current view model.
        /// </summary>
        private void uxFetchTrafficButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.FromDate == null)
            {
                uxValidationSummary.Show(TextResource.Resources.PleaseEnterDate);
            }
            else if (prvViewModel.FromDate.Value < GlobalData.MinimumDate)
            {
                uxValidationSummary.Show(TextResource.Resources.DateIsLessThanMinimumDate);
            }
            else if (prvViewModel.TargetID == null)
            {
                uxValidationSummary.Show(TextResource.Resources.PleaseSearchTheUser);
            }
            else
            {
                uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
                prvRequestClient.GetTrafficsAsync(GlobalData.CurrentUser.Token, prvViewModel.TargetID.Value, prvViewModel.FromDate.Value,true);
            }
        }

        /// <summary>
        /// Checks run in order and only the first failure is shown. A future date is rejected only
        /// for the from-work, to-work and lateness subtypes. The result goes to
        /// prvRequestClient_GetShiftItemTrafficsCompleted.
        /// </summary>
        private void uxFetchTrafficRequestButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.FromDate == null)
            {
                uxValidationSummary.Show(TextResource.Resources.PleaseEnterDate);
            }
            else if (prvViewModel.FromDate.Value < GlobalData.MinimumDate)
            {
                uxValidationSummary.Show(TextResource.Resources.DateIsLessThanMinimumDate);
            }
            else if (uxSearchControl.UserInfo != null && uxSearchControl.UserInfo.EmploymentStartDate > prvViewModel.FromDate.Value)
            {
                uxValidationSummary.Show(TextResource.Resources.DateMustBeGreaterThanEmploymentStartDate);
            }
            else if(prvViewModel.TargetID == null)
            {
                uxValidationSummary.Show(TextResource.Resources.PleaseSearchTheUser);
            }
            else if (((prvViewModel.SelectedRequestSubType.RequestTypeID == (int)SpecificRequestSubType.FromWork ||
                prvViewModel.SelectedRequestSubType.RequestTypeID == (int)SpecificRequestSubType.ToWork ||
                prvViewModel.SelectedRequestSubType.RequestTypeID == (int)SpecificRequestSubType.Lateness) &&
                prvViewModel.FromDate.Value > DateTime.Today))
            {
                uxValidationSummary.Show(TextResource.Resources.DateIsTodayOrBeforeToday);
            }
            else
            {
                uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
                prvRequestClient.GetShiftItemTrafficsAsync(GlobalData.CurrentUser.Token, prvViewModel.TargetID.Value, prvViewModel.FromDate.Value.Date);
            }
        }

        /// <summary>
        /// Copies FromDate into an empty ToDate so a single-day request needs only one entry. An
        /// existing ToDate is not overwritten.
        /// </summary>
        private void DateBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if(prvViewModel.FromDate != null &&
                prvViewModel.ToDate == null)
            {
                prvViewModel.ToDate = prvViewModel.FromDate;
            }
        }

        private void uxAttachmentRequestButton_Click(object sender, RoutedEventArgs e)
        {
            // Only one file at a time, filtered to .jpg.
            OpenFileDialog ofd = new OpenFileDialog() {
                Multiselect = false,
                Filter = "Jpeg|*.jpg"
            };

            if(ofd.ShowDialog() == true)
            {
                // The limit is 1024*1024 = 1048576 bytes; a file of exactly that size is accepted.
                if(ofd.File.Length > 1024*1024)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.UploadingFileMustBeLessThan1MB);
                }
                else
                {
                    using(FileStream stream = ofd.File.OpenRead())
                    {
                        // The file is read into a buffer sized to the stream length, and the
                        // buffer becomes the view model's Attachment, replacing any earlier one.
                        byte[] buffer = new byte[stream.Length];
                        stream.Read(buffer, 0, buffer.Length);
                        prvViewModel.Attachment = buffer;
                    }
                }
            }
        }

        private void uxViewAttachmentRequestButton_Click(object sender, RoutedEventArgs e)
        {
            // Without an attachment, a message is shown and no viewer opens.
            if(prvViewModel.Attachment == null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.AttachmentNotExist);
                return;
            }

            AttachmentViewWindow attachmentView = new AttachmentViewWindow(prvViewModel.Attachment);
            attachmentView.Show();
        }

        private void uxSearchControl_UserIDChanged(object sender, ResultEventArgs e)
        {
            // Parent targets are reloaded only when a user was found and the JustOneLevel setting
            // is on. PrvRequestClient_GetParentTargetsCompleted stores the result in the field and
            // in the view model.
            if (e.UserInfo != null &&
                GlobalData.Settings.JustOneLevel)
            {
                uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
                prvRequestClient.GetParentTargetsAsync(GlobalData.CurrentUser.Token, e.UserInfo.UserID);
            }
        }
    }
}
