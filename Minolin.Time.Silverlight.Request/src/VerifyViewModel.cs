/*
 * View model behind a request verification window. The constructor builds a request type list from
 * the global request types and a category list, and picks one of two category sets depending on
 * the caller. Whenever SelectedRequest changes, the property-change override builds a new
 * DataContextData. Its labels and formatted field texts are chosen by the request's subtype ID,
 * and the view reads them through CurrentDataContext. The enable flags combine entries from the
 * user's access profile with whether a request is selected, and the class attributes link them to
 * the properties they read. Every stored property is read and written by name through GetValue and
 * SetValue.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

using Solmevel.Silverlight;
using Solmevel.Silverlight.Markup;
using Solmevel.Silverlight.Localization;

using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Minolin.Time.TextResource;

using System.Windows;

namespace Minolin.Time.Silverlight.Request
{
    /// <summary>
    /// Each attribute names a computed property and the property its getter reads: the four Enable
    /// getters read SelectedRequest and MessageVisibility reads ErrorMessage. These pairs must
    /// change whenever a getter starts reading a different property.
    /// </summary>
    [PropertyDependency("ApproveEnable", "SelectedRequest")]
    [PropertyDependency("RevokeEnable", "SelectedRequest")]
    [PropertyDependency("ReferEnable", "SelectedRequest")]
    [PropertyDependency("AttachmentEnable", "SelectedRequest")]
    [PropertyDependency("MessageVisibility", "ErrorMessage")]
    public class VerifyViewModel : NotifyPropertyChanged
    {

        #region Fields
        /// <summary>
        /// Read only by GetDate; the change handler declares its own local with the same name,
        /// which hides this field there.
        /// </summary>
        private ShamsiDateFormatter prvFormatter;
        /// <summary>
        /// Shared by every date field in the change handler, always called with the parameter
        /// string "setting;wf".
        /// </summary>
        private DateTimeToStringConverter prvDateTimeToString;
        #endregion

        #region Constructors
        /// <summary>
        /// isCallFromChild selects which three category IDs are offered, and only the non-child
        /// path preselects a category.
        /// </summary>
        public VerifyViewModel(bool isCallFromChild)
        {
            prvFormatter = new ShamsiDateFormatter();
            prvDateTimeToString = new DateTimeToStringConverter();

            // Self-join of the request types: each type is matched with the types whose ParentID
            // equals its ID. For example, a parent with ID 2 named A and a child with ID 5 and
            // ParentID 2 named B give the pair (5, "A-B"). Top-level types appear only as name
            // prefixes, never as entries, and a parent with no children adds nothing.
            this.RequestTypes = GlobalData.RequestTypes.Join(
                (from n in GlobalData.RequestTypes where n.ParentID.HasValue select n),
                n => (int?)n.RequestTypeID, n => n.ParentID, (m, n) =>
                new NameIDPair(n.RequestTypeID, GlobalData.XmlConverter.Convert(m.RequestTypeName) + "-" +
                    GlobalData.XmlConverter.Convert(n.RequestTypeName))).ToList();

            if (isCallFromChild)
            {
                // Child callers get categories 8, 7 and 5, and nothing is selected for them.
                RequestCategories = (from n in ResourceUtility.CreateNameIDPair(typeof(RequestVerifyWindow), "RequestCategories")
                                     where n.ID == 8 || n.ID == 7 || n.ID == 5
                                     select n).ToList();
            }
            else
            {
                // Other callers get categories 3, 4 and 9. FirstOrDefault leaves the selection
                // null if the resource holds none of these IDs.
                RequestCategories = (from n in ResourceUtility.CreateNameIDPair(typeof(RequestVerifyWindow), "RequestCategories")
                                     where n.ID == 3 || n.ID == 4 || n.ID == 9
                                     select n).ToList();
                SelectedRequestCategory = RequestCategories.FirstOrDefault();
            }
        }
        #endregion

        /// <summary>
        /// The base handler runs first. The whole display object is then rebuilt on each
        /// SelectedRequest change rather than updated in place.
        /// </summary>
        protected override void OnProtectedNotifyProeprtyChanged(string propertyName)
        {
            base.OnProtectedNotifyProeprtyChanged(propertyName);
            if (propertyName == "SelectedRequest")
            {
                // With no request selected the view gets a null data context, so no stale fields
                // from the previous request remain.
                if (SelectedRequest == null)
                {
                    this.CurrentDataContext = null;
                    return;
                }

                ShamsiDateFormatter prvFormatter = new ShamsiDateFormatter();
                // Traffic type names are looked up by ID in the cases below, and year-month names
                // by the request's Month.
                List<NameIDPair> prvNameIDPairTrafficType = ResourceUtility.CreateNameIDPair(typeof(RequestVerifyWindow), "TrafficTypes", 0);
                List<NameIDPair> prvNameIDPairYearMonth = ResourceUtility.CreateNameIDPair(typeof(RequestVerifyWindow), "YearMonths");
                DataContextData prvData = new DataContextData();
                WorkingValueToHourMinuteConverter prvWorkingValueToHourMinute = new WorkingValueToHourMinuteConverter();

                // Visible by default; the month and duration cases set it to Collapsed.
                prvData.FieldVisibility = Visibility.Visible;
                prvData.RequestDate = SelectedRequest.RequestDate;
                // The lists are copied with ToList. Only TrafficShiftItems is checked for null
                // before copying.
                prvData.Refers = SelectedRequest.ReferDatas.ToList<ReferData>();
                prvData.RequestTargets = SelectedRequest.RequestTargets.ToList<RequestTargetData>();
                // Targets are shown only for group requests.
                prvData.TargetsVisibility = SelectedRequest.IsGroup ? Visibility.Visible : Visibility.Collapsed;
                prvData.VerifierFullName = SelectedRequest.VerifierFullName;
                prvData.RequestStatus = SelectedRequest.RequestStatus;
                prvData.VerifyDate = SelectedRequest.VerifyDate;
                prvData.RequestSubTypeID = SelectedRequest.RequestSubTypeID;
                prvData.RequestTypeID = SelectedRequest.RequestTypeID;
                // Default description; the transport, office and work group cases replace it with
                // a prefixed text.
                prvData.RequestDescription = SelectedRequest.Comment;
                prvData.ReferDescription = SelectedRequest.VerifyDescription;
                if (SelectedRequest.TrafficShiftItems != null)
                {
                    prvData.TrafficShiftItems = SelectedRequest.TrafficShiftItems.ToList<TrafficShiftItem>();
                }

                // Negative subtype IDs select special layouts, and every other ID falls to the
                // default start/end layout. Each lookup uses First() and each date uses .Value, so
                // a missing name or a null date throws here.
                switch (SelectedRequest.RequestSubTypeID)
                {
                    // The old side comes from TrafficDate and TrafficTypeID. The new date comes
                    // from StartDate, but the new time comes from EndDate, with its traffic type
                    // looked up by the Duration value.
                    case -10001:
                        prvData.RequestDescription = SelectedRequest.Comment;
                        prvData.Label1 = Minolin.Time.TextResource.Resources.OldDate;
                        prvData.Field1 = prvDateTimeToString.Convert(SelectedRequest.TrafficDate.Value, null, "setting;wf", null).ToString();
                        prvData.Label2 = Minolin.Time.TextResource.Resources.OldTime;
                        // The colon is escaped because TimeSpan custom formats need literals
                        // escaped. A time of 8:30 gives "08:30 - " followed by the traffic type
                        // name.
                        prvData.Field2 = SelectedRequest.TrafficDate.Value.TimeOfDay.ToString(@"hh\:mm") + " - " +
                            (from n in prvNameIDPairTrafficType where n.ID == SelectedRequest.TrafficTypeID select n).First().Name;

                        prvData.Label3 = Minolin.Time.TextResource.Resources.NewDate;
                        prvData.Field3 = prvDateTimeToString.Convert(SelectedRequest.StartDate.Value, null, "setting;wf", null).ToString();
                        prvData.Label4 = Minolin.Time.TextResource.Resources.NewTime;
                        prvData.Field4 = SelectedRequest.EndDate.Value.TimeOfDay.ToString(@"hh\:mm") + " - " +
                            (from n in prvNameIDPairTrafficType where n.ID == SelectedRequest.Duration select n).First().Name;
                        break;
                    // A single date and time from StartDate, with the traffic type found by
                    // ObjectID instead of TrafficTypeID.
                    case -10002:
                        prvData.RequestDescription = SelectedRequest.Comment;
                        prvData.FieldVisibility = Visibility.Visible;
                        prvData.Label1 = Minolin.Time.TextResource.Resources.Date;
                        prvData.Field1 = prvDateTimeToString.Convert(SelectedRequest.StartDate.Value, null, "setting;wf", null).ToString();
                        prvData.Label2 = Minolin.Time.TextResource.Resources.Time;
                        prvData.Field2 = SelectedRequest.StartDate.Value.TimeOfDay.ToString(@"hh\:mm") + " - " +
                             (from n in prvNameIDPairTrafficType where n.ID == SelectedRequest.ObjectID select n).First().Name;

                        break;
                    // Same layout as the previous case, but built from TrafficDate and
                    // TrafficTypeID.
                    case -10003:
                        prvData.RequestDescription = SelectedRequest.Comment;
                        prvData.FieldVisibility = Visibility.Visible;
                        prvData.Label1 = Minolin.Time.TextResource.Resources.Date;
                        prvData.Field1 = prvDateTimeToString.Convert(SelectedRequest.TrafficDate.Value, null, "setting;wf", null).ToString();
                        prvData.Label2 = Minolin.Time.TextResource.Resources.Time;
                        prvData.Field2 = SelectedRequest.TrafficDate.Value.TimeOfDay.ToString(@"hh\:mm") + " - " +
                           (from n in prvNameIDPairTrafficType where n.ID == SelectedRequest.TrafficTypeID select n).First().Name;

                        break;
                    // These three subtypes share a month and duration layout with no date fields.
                    case -10010:
                    case -10005:
                    case -10004:
                        prvData.RequestDescription = SelectedRequest.Comment;
                        prvData.FieldVisibility = Visibility.Collapsed;
                        prvData.Label1 = Minolin.Time.TextResource.Resources.Month + ":";
                        prvData.Field1 = (from n in prvNameIDPairYearMonth where n.ID == SelectedRequest.Month select n).First().Name;

                        prvData.Label2 = Minolin.Time.TextResource.Resources.Duration + ":";
                        // The as cast yields null rather than throwing if the converter returns
                        // something other than a string.
                        prvData.Field2 = prvWorkingValueToHourMinute.Convert(SelectedRequest.Duration.Value, null, null, null) as string;
                        break;
                    case -10006:
                        // The description becomes "label:value / comment", for example the
                        // TransportService label, a colon, the service, " / " and the comment.
                        prvData.RequestDescription = Minolin.Time.TextResource.Resources.TransportService + ":" +
                            SelectedRequest.TransportService + " / " + SelectedRequest.Comment;

                        prvData.Label1 = Minolin.Time.TextResource.Resources.OldDate;
                        prvData.Field1 = prvDateTimeToString.Convert(SelectedRequest.StartDate.Value, null, "setting;wf", null).ToString();
                        prvData.Label2 = Minolin.Time.TextResource.Resources.OldTime;
                        // Old and new times are shown without a traffic type name, unlike the
                        // traffic cases above.
                        prvData.Field2 = SelectedRequest.StartDate.Value.TimeOfDay.ToString(@"hh\:mm");

                        prvData.Label3 = Minolin.Time.TextResource.Resources.NewDate;
                        prvData.Field3 = prvDateTimeToString.Convert(SelectedRequest.EndDate.Value, null, "setting;wf", null).ToString();
                        prvData.Label4 = Minolin.Time.TextResource.Resources.NewTime;
                        prvData.Field4 = SelectedRequest.EndDate.Value.TimeOfDay.ToString(@"hh\:mm");
                        break;
                    case -10007:
                        // Same layout as the transport case, with the Office label and value in
                        // the description.
                        prvData.RequestDescription = Minolin.Time.TextResource.Resources.Office + ":" +
                            SelectedRequest.Office + " / " + SelectedRequest.Comment;

                        prvData.Label1 = Minolin.Time.TextResource.Resources.OldDate;
                        prvData.Field1 = prvDateTimeToString.Convert(SelectedRequest.StartDate.Value, null, "setting;wf", null).ToString();
                        prvData.Label2 = Minolin.Time.TextResource.Resources.OldTime;
                        prvData.Field2 = SelectedRequest.StartDate.Value.TimeOfDay.ToString(@"hh\:mm");

                        prvData.Label3 = Minolin.Time.TextResource.Resources.NewDate;
                        prvData.Field3 = prvDateTimeToString.Convert(SelectedRequest.EndDate.Value, null, "setting;wf", null).ToString();
                        prvData.Label4 = Minolin.Time.TextResource.Resources.NewTime;
                        prvData.Field4 = SelectedRequest.EndDate.Value.TimeOfDay.ToString(@"hh\:mm");
                        break;
                    case -10009:
                    case -10008:
                        // The WorkGroup prefix is added to the description. The fields then use
                        // the same month and duration layout as subtypes -10004, -10005 and
                        // -10010.
                        prvData.RequestDescription = Minolin.Time.TextResource.Resources.WorkGroup + ":" +
                            SelectedRequest.WorkGroup + " / " + SelectedRequest.Comment;

                        prvData.FieldVisibility = Visibility.Collapsed;
                        prvData.Label1 = Minolin.Time.TextResource.Resources.Month + ":";
                        prvData.Field1 = (from n in prvNameIDPairYearMonth where n.ID == SelectedRequest.Month select n).First().Name;

                        prvData.Label2 = Minolin.Time.TextResource.Resources.Duration + ":";
                        prvData.Field2 = prvWorkingValueToHourMinute.Convert(SelectedRequest.Duration.Value, null, null, null) as string;
                        break;
                    // Only a duration is shown, and the description stays the plain comment.
                    case -10011:
                        prvData.FieldVisibility = Visibility.Collapsed;
                        prvData.Label1 = Minolin.Time.TextResource.Resources.Duration + ":";
                        prvData.Field1 = prvWorkingValueToHourMinute.Convert(SelectedRequest.Duration.Value, null, null, null) as string;
                        break;
                    // Generic range layout: start date and time, then end date and time.
                    default:
                        prvData.Label1 = Minolin.Time.TextResource.Resources.StartDate_;
                        prvData.Field1 = prvDateTimeToString.Convert(SelectedRequest.StartDate.Value, null, "setting;wf", null).ToString();
                        prvData.Label2 = Minolin.Time.TextResource.Resources.StartTime_;
                        prvData.Field2 = SelectedRequest.StartDate.Value.TimeOfDay.ToString(@"hh\:mm");
                        prvData.Label3 = Minolin.Time.TextResource.Resources.EndDate_;
                        // When both times are midnight the range is treated as whole days whose
                        // end is stored as the next midnight. A start at midnight of day 1 and an
                        // end at midnight of day 4 shows day 3 as the end date.
                        if (SelectedRequest.EndDate.Value.TimeOfDay.TotalMinutes == 0 && SelectedRequest.StartDate.Value.TimeOfDay.TotalMinutes == 0)
                        {
                            prvData.Field3 = prvDateTimeToString.Convert(SelectedRequest.EndDate.Value.AddDays(-1), null, "setting;wf", null).ToString();
                        }
                        else
                        {
                            prvData.Field3 = prvDateTimeToString.Convert(SelectedRequest.EndDate.Value, null, "setting;wf", null).ToString();
                        }

                        // The end time is always taken from EndDate unchanged, so a whole-day
                        // range still shows 00:00 here.
                        prvData.Label4 = Minolin.Time.TextResource.Resources.EndTime_;
                        prvData.Field4 = SelectedRequest.EndDate.Value.TimeOfDay.ToString(@"hh\:mm");
                        break;
                }

                // Assigned only after every field is filled, so the view gets a complete object in
                // one change.
                CurrentDataContext = prvData;
            }
            if (propertyName == "TrafficShiftItems")
            {
            }
        }

        #region Properties
        
        /// <summary>
        /// Null while no request is selected; otherwise the object built by the change handler.
        /// </summary>
        public DataContextData CurrentDataContext
        {
            get { return GetValue<DataContextData>("CurrentDataContext"); }
            set { SetValue("CurrentDataContext", value); }
        }

        /// <summary>
        /// The change handler and the class attributes refer to this property by the string
        /// "SelectedRequest", so a rename must update those strings too.
        /// </summary>
        public RequestData SelectedRequest
        {
            get { return GetValue<RequestData>("SelectedRequest"); }
            set { SetValue("SelectedRequest", value); }
        }
        public ObservableCollection<RequestData> Requests
        {
            get { return GetValue<ObservableCollection<RequestData>>("Requests"); }
            set { SetValue("Requests", value); }
        }

        public List<NameIDPair> RequestCategories
        {
            get { return GetValue<List<NameIDPair>>("RequestCategories"); }
            set { SetValue("RequestCategories", value); }
        }
        public List<NameIDPair> RequestTypes
        {
            get { return GetValue<List<NameIDPair>>("RequestTypes"); }
            set { SetValue("RequestTypes", value); }
        }
        public NameIDPair SelectedRequestType
        {
            get { return GetValue<NameIDPair>("SelectedRequestType"); }
            set
            {
                SetValue("SelectedRequestType", value);
            }
        }
        public NameIDPair SelectedRequestCategory
        {
            get { return GetValue<NameIDPair>("SelectedRequestCategory"); }
            set { SetValue("SelectedRequestCategory", value); }
        }


        public string ErrorMessage
        {
            get { return GetValue<string>("ErrorMessage"); }
            set { SetValue("ErrorMessage", value); }
        }
        /// <summary>
        /// Only null hides the message; an empty string still makes it visible.
        /// </summary>
        public Visibility MessageVisibility
        {
            get
            {
                return this.ErrorMessage == null ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public bool ApproveEnable
        {
            // The profile check runs first, so First() throws if access entry 146 is absent, even
            // when no request is selected.
            get { return GlobalData.UserAccessProfile.First(n => n.AccessID == 146).IsGranted && SelectedRequest != null; }
        }
        public bool RevokeEnable
        {
            // Same pattern as ApproveEnable, using access entry 147.
            get { return GlobalData.UserAccessProfile.First(n => n.AccessID == 147).IsGranted && SelectedRequest != null; }
        }
        public bool ReferEnable
        {
            get
            {
                // Besides access entry 148 and a selected request, referring is disabled for users
                // in a root position.
                return (GlobalData.UserAccessProfile.First(n => n.AccessID == 148).IsGranted &&
    SelectedRequest != null) && GlobalData.CurrentUser.IsRootPosition == false;
            }
        }
        /// <summary>
        /// False when nothing is selected or the request has no attachment, and needs no access
        /// profile entry.
        /// </summary>
        public bool AttachmentEnable { get { return SelectedRequest != null && SelectedRequest.HasAttachment == true; } }

        #endregion

        /// <summary>
        /// Converts a Gregorian date to a Shamsi date using the formatter field.
        /// </summary>
        private string GetDate(DateTime d)
        {
            // For "en" the weekday is appended as the DayOfWeek enum name. Other cultures use a
            // format string with a w token, which is left to the formatter.
            if (GlobalData.UICulture == "en")
            {
                return ShamsiDate.FromGregorian(d).ToString("y/m/d", prvFormatter) + " - " + d.DayOfWeek;
            }
            else
            {
                return ShamsiDate.FromGregorian(d).ToString("y/m/d - w", prvFormatter);
            }
        }
    }
}
