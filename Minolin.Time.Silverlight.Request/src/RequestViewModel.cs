/*
 * Holds the form state for one request and converts it to and from the service's Request object.
 * One constructor loads an existing Request into bindable properties. The other starts a new
 * request for a given or current user. The change handler keeps dependent fields consistent as the
 * type, sub-type or date changes. UpdateRequest writes the fields back into the same Request
 * instance. The sub-type ID decides how StartDate, EndDate, ObjectID and Duration map to form
 * fields, and the loading switch and the UpdateRequest switch mirror each other per sub-type, so a
 * change to one needs the same change to the other.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Markup;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Solmevel.Silverlight.Localization;
using System.Collections.ObjectModel;
using System.Linq;
using UserServiceReference = Minolin.Time.Silverlight.General.UserServiceReference;


namespace Minolin.Time.Silverlight.Request
{

    /// <summary>
    /// Bindable view model whose properties are stored through GetValue and SetValue, with
    /// OnProtectedNotifyProeprtyChanged reacting to changes by property name.
    /// </summary>
    public class RequestViewModel : NotifyPropertyChanged
    {
        /// <summary>
        /// The Request being edited; both constructors create or take it, and UpdateRequest mutates
        /// and returns this same instance.
        /// </summary>
        private General.RequestServiceReference.Request prvRequest;

        /// <summary>
        /// Loads an existing request. request.RequestTargets must hold at least one entry, because
        /// only the first one's UserID becomes TargetID. The sub-type ID must match an entry in
        /// GlobalData.RequestTypes, since the switch below reads SelectedRequestSubType.
        /// </summary>
        public RequestViewModel(General.RequestServiceReference.Request request, ObservableCollection<ParentTarget> parentTargets = null,List<TrafficItem> trafficItems=null)
        {
            DisableNotify();
            TrafficTimes = trafficItems;
            prvRequest = request;
            // Traffic-type choices come from the RequestWindow resources under "TrafficTypes"; the
            // entry with ID 0 is dropped so it can never be selected.
            TrafficTypes = ResourceUtility.CreateNameIDPair(typeof(RequestWindow), "TrafficTypes").ToList();
            TrafficTypes.RemoveBy(n => n.ID == 0);
            ConcurrencyData = request.ConcurrencyData;
            TargetID = (request.RequestTargets[0].UserID);
            // Only top-level types (no ParentID) are offered, and the type with ID 6 is excluded.
            RequestTypes = GlobalData.RequestTypes.Where(n => n.ParentID == null && n.RequestTypeID!=6).ToList();
            RequestTypeID = (int)request.RequestTypeID;
            RequestID = (request.RequestID);
            ParentTargets = parentTargets;
            Attachment = request.Attachment;

            // A verifier is preselected only when the request names one and a candidate list was
            // passed; with no matching UserID it stays null.
            if (request.TargetID != null && ParentTargets!=null)
            {
                SelectedVerifier = ParentTargets.FirstOrDefault(n => n.UserID == request.TargetID.Value);
            }

            

            // On load, the sub-type list holds every child of the loaded type, without the target
            // and manager filtering the change handler applies.
            RequestSubTypes = GlobalData.RequestTypes
                .Where(n => n.ParentID == RequestTypeID.Value).ToList();

            SelectedRequestSubType = GlobalData.RequestTypes
                .FirstOrDefault(n => n.RequestTypeID == request.RequestSubTypeID);

            Month = request.Month;
            Comment = request.Comment;

            // Each sub-type stores its form fields in different Request members; UpdateRequest
            // reverses each case.
            switch (SelectedRequestSubType.RequestTypeID)
            {
                case -10001:
                    // For -10001 the traffic type travels in Duration, so it is matched by ID;
                    // with no match the first choice is used, which needs TrafficTypes to be
                    // non-empty.
                    NameIDPair trafficType1 = TrafficTypes.FirstOrDefault(n => n.ID == request.Duration );
                    if (trafficType1 == null)
                    {
                        SelectedTrafficType = TrafficTypes.First();
                    }
                    else
                    {
                        SelectedTrafficType = trafficType1;
                    }
                    TrafficID = request.ObjectID;
                    FromDate = request.StartDate;


                    ToDate = request.EndDate;
                    // A midnight time counts as no time set: an EndDate of 17:00 gives a ToTime of
                    // 17:00, but an EndDate at 00:00 gives a null ToTime. Only the time of day of
                    // ToTime is read later.
                    ToTime = (request.EndDate.Value.TimeOfDay.TotalSeconds != 0) ? (DateTime?)(request.EndDate.Value) : null;

                    break;

                case -10002:
                    // For -10002 the traffic type travels in ObjectID instead of Duration.
                    NameIDPair trafficType2 = TrafficTypes.FirstOrDefault(n => n.ID == request.ObjectID);
                    if (trafficType2 == null)
                    {
                        SelectedTrafficType = TrafficTypes.First();
                    }
                    else
                    {
                        SelectedTrafficType = trafficType2;
                    }
                    // The date and time are split, so a StartDate of the 5th at 08:30 gives a
                    // FromDate of the 5th and a FromTime of 08:30.
                    FromDate = (new DateTime?(request.StartDate.Value.Date));
                    FromTime = (request.StartDate.Value.TimeOfDay.TotalSeconds != 0) ? (DateTime?)(request.StartDate.Value) : null;
                    break;

                case -10003:
                    // FromDate keeps the stored start time here, but UpdateRequest uses only its
                    // date and takes the time from the matching traffic item.
                    TrafficID = (request.ObjectID);
                    FromDate = (request.StartDate);

                    break;

                case -10004:
                case -10005:
                case -10010:
                case -10011:
                    // Duration is stored in minutes and shown as hours plus minutes: 135 gives
                    // DurationHour 2 and DurationMinute 15. Duration must not be null for these
                    // sub-types.
                    DurationHour = ((request.Duration.Value) / 60);
                    DurationMinute = (byte)((request.Duration.Value) % 60);
                    Year = (request.ObjectID != null) ? (int?)(request.ObjectID) : null;
                    break;

                // Sub-types -10006 to -10009 load no date, duration or year fields; only the
                // members read before the switch are filled.
                case -10006:
                    break;
                case -10007:
                    break;
                case -10008:
                    break;
                case -10009:
                    break;
                default:
                    // ObjectID carries the year in this case as well.
                    Year = (request.ObjectID != null) ? (int?)(request.ObjectID) : null;
                    FromDate = (request.StartDate);
                    FromTime = (request.StartDate.Value.TimeOfDay.TotalSeconds != 0) ? (DateTime?)(request.StartDate.Value) : null;

                    ToDate = request.EndDate;
                    ToTime = (request.EndDate.Value.TimeOfDay.TotalSeconds != 0) ? (DateTime?)(request.EndDate.Value) : null;
                    // With no end time set, the end is a whole day. The stored end is the
                    // exclusive following day, because UpdateRequest adds one day. The form shows
                    // the inclusive last day, so a stored end of the 4th is shown as the 3rd.
                    if (ToTime == null)
                        ToDate = (new DateTime?(request.EndDate.Value.AddDays(-1)));
                    break;
            }

            EnableNotify();
        }

        /// <summary>
        /// The cast to int? picks the new-request constructor; three untyped nulls would match both
        /// constructors. The result is a request by the current user with RequestTypeID 3 and
        /// sub-type 30.
        /// </summary>
        public RequestViewModel()
            : this((int?)null, null, null)
        {

        }

        /// <summary>
        /// Starts a new request. Unlike the loading constructor it does not call DisableNotify, so
        /// the change handler runs on each assignment. The assignments are therefore ordered:
        /// TrafficTypes and TargetID come before RequestTypeID, because the handler reads both.
        /// </summary>
        public RequestViewModel(int? targetID,int? requestType,RequestType requestSubType)
        {
            TrafficTypes = ResourceUtility.CreateNameIDPair(typeof(RequestWindow), "TrafficTypes").ToList();
            TrafficTypes.RemoveBy(n => n.ID == 0);

            prvRequest = new General.RequestServiceReference.Request();
            // A fresh target collection is needed because UpdateRequest clears and refills
            // RequestTargets.
            prvRequest.RequestTargets = new ObservableCollection<RequestTarget>();

            // The user search is enabled for every role except RoleID 1.
            if ((GlobalData.CurrentUser as UserServiceReference.UserInfo).RoleID != 1)
            {
                UserSearchEnable = true;
            }

            if (targetID != null)
            {
                TargetID = targetID;
            }
            else
            {
                TargetID = (GlobalData.CurrentUser as UserServiceReference.UserInfo).UserID;
            }


            IsNewMode = true;
            RequestTypes = GlobalData.RequestTypes.Where(n => n.ParentID == null && n.RequestTypeID != 6).ToList();
            if (requestType != null)
            {
                RequestTypeID = (requestType);
                // Setting RequestTypeID makes the handler choose a default sub-type; the explicit
                // sub-type assigned next replaces it.
                SelectedRequestSubType = requestSubType;
            }
            else
            {
                RequestTypeID = (3);
                SelectedRequestSubType = GlobalData.RequestTypes.First(n => n.RequestTypeID == 30) ;
            }
        }


        /// <summary>
        /// Keeps dependent state in step: a type change rebuilds the sub-type list, a sub-type
        /// change resets traffic, year and date fields, and clearing FromDate drops traffic data
        /// for -10001.
        /// </summary>
        protected override void OnProtectedNotifyProeprtyChanged(string propertyName)
        {
            base.OnProtectedNotifyProeprtyChanged(propertyName);


            if (propertyName == "RequestTypeID")
            {
                if (RequestTypeID != null)
                {

                    // The current user counts as a manager when any authorized position has the
                    // user's PositionID as its ParentID.
                    var isNotManager = 
                        !(GlobalData.AuthorizedPositions.Any(n => n.ParentID ==
                            (GlobalData.CurrentUser as UserServiceReference.UserInfo).PositionID));

                    // Requesting for oneself hides -10004, -10005, -10010 and -10011. A
                    // non-manager also loses -10005, -10008, -10009, -10010 and -10011, so a
                    // non-manager requesting for someone else still sees -10004 but not -10005.
                    if(TargetID == (GlobalData.CurrentUser as UserServiceReference.UserInfo).UserID)
                        RequestSubTypes = GlobalData.RequestTypes
                        .Where(n => n.ParentID == RequestTypeID.Value).Where(n=>n.RequestTypeID != -10010 && 
                            n.RequestTypeID != -10011 && n.RequestTypeID != -10004 && n.RequestTypeID != -10005).ToList();
                    else
                        RequestSubTypes = GlobalData.RequestTypes
                        .Where(n => n.ParentID == RequestTypeID.Value).ToList();

                    if(isNotManager)
                        RequestSubTypes.RemoveBy(n=> n.RequestTypeID == -10010 || 
                            n.RequestTypeID == -10011 ||
                            n.RequestTypeID == -10005 ||
                            n.RequestTypeID == -10008 ||
                            n.RequestTypeID == -10009);

                    // The default sub-type is the first type in GlobalData.RequestTypes whose
                    // parent is the new type. With none, a placeholder with the from-date and
                    // to-date fields enabled is used.
                    SelectedRequestSubType = GlobalData.RequestTypes
                        .FirstOrDefault(n => n.ParentID == RequestTypeID.Value);
                    if (SelectedRequestSubType == null)
                    {
                        SelectedRequestSubType = new RequestType();
                        SelectedRequestSubType.FromDate = true;
                        SelectedRequestSubType.ToDate = true;
                        SelectedRequestSubType.ToDateEnability = true;
                    }

                }
                else
                {
                    RequestSubTypes = null;
                    SelectedRequestSubType = null;
                }
            }



            if (propertyName == "SelectedRequestSubType")
            {
                if (SelectedRequestSubType != null)
                {
                    // The traffic-type choice is reset to ID 1 and the traffic area shown for the
                    // listed sub-types. Year is cleared, except for the duration sub-types, which
                    // default it to the current year only when empty so a loaded year is kept.
                    switch (SelectedRequestSubType.RequestTypeID)
                    {
                        case -10001:
                        case -10002:
                        case 30:
                        case 61:
                        case 100:
                        case 300:
                            SelectedTrafficType = TrafficTypes.FirstOrDefault(n => n.ID == 1);
                            Year = null;
                            TrafficVisibility = Visibility.Visible;
                            break;
                        case -10003:
                            Year = null;
                            TrafficVisibility = Visibility.Visible;
                            break;
                        case -10004:
                        case -10005:
                        case -10010:
                        case -10011:
                            if (Year == null)
                            {
                                Year = (int)ShamsiDate.Today.Year;
                            }
                            TrafficVisibility = Visibility.Collapsed;

                            break;

                        case -10006:
                        case -10007:
                        case -10008:
                        case -10009:
                            TrafficVisibility = Visibility.Collapsed;
                            Year = null;
                            break;

                        default:
                            TrafficVisibility = Visibility.Collapsed;
                            Year = null;
                            break;
                    }

                    // A sub-type flag that is false clears the matching field, so values from a
                    // previous sub-type are not sent. A true flag keeps the current value.
                    if (SelectedRequestSubType.FromDate == false)
                    {
                        FromDate = null;
                    }

                    if (SelectedRequestSubType.FromTime == false)
                    {
                        FromTime = null;
                    }

                    if (SelectedRequestSubType.ToDate == false)
                    {
                        ToDate = null;
                    }

                    if (SelectedRequestSubType.ToTime == false)
                    {
                        ToTime = null;
                    }


                }
            };

            if (propertyName == "FromDate")
            {
                // For -10001, once the date is cleared the loaded traffic items and the chosen
                // traffic entry are dropped too, so none stays selected without a date.
                if (SelectedRequestSubType.RequestTypeID == -10001)
                {
                    if (FromDate == null)
                    {
                        TrafficTimes = null;
                        TrafficID = null;
                    }
                }
            }

        }


        /// <summary>
        /// Returns the wrapped instance as it stands; it reflects the form only after UpdateRequest
        /// has run.
        /// </summary>
        public General.RequestServiceReference.Request Request
        {
            get
            {
                return prvRequest;
            }
        }

        /// <summary>
        /// Copies the form into prvRequest and returns it. The requester is always the current
        /// user, and the targets are replaced by the single TargetID, which must be set.
        /// </summary>
        public General.RequestServiceReference.Request UpdateRequest()
        {
            prvRequest.RequestID = RequestID;
            prvRequest.RequesterID = (GlobalData.CurrentUser as UserServiceReference.UserInfo).UserID;
            prvRequest.Comment = Comment;
            prvRequest.RequestTypeID = (byte)RequestTypeID.Value;
            prvRequest.RequestSubTypeID = SelectedRequestSubType.RequestTypeID;
            prvRequest.ConcurrencyData = ConcurrencyData;
            prvRequest.RequestTargets.Clear();
            prvRequest.RequestTargets.Add(new RequestTarget()
            {
                UserID = TargetID.Value,
                Selected = true
            });

            prvRequest.Attachment = Attachment;

            // With no verifier chosen, TargetID keeps whatever value the request already held.
            if (SelectedVerifier != null)
            {
                prvRequest.TargetID = SelectedVerifier.UserID;
            }
           
            switch (SelectedRequestSubType.RequestTypeID)
            {
                case -10001:
                    //traffic
                    prvRequest.ObjectID = TrafficID;
                    // The date comes from FromDate and the time from ToTime, so FromDate on the
                    // 5th with ToTime 09:15 gives a start on the 5th at 00:00 and an end on the
                    // 5th at 09:15. Both values must be set.
                    prvRequest.Duration = SelectedTrafficType.ID;
                    prvRequest.StartDate = FromDate.Value.Date;
                    prvRequest.EndDate = FromDate.Value.Date + ToTime.Value.TimeOfDay;
                    break;
                case -10002:
                    prvRequest.ObjectID = SelectedTrafficType.ID;
                    // Start and end are the same instant, built from FromDate's date and
                    // FromTime's time.
                    prvRequest.StartDate = FromDate.Value.Date + FromTime.Value.TimeOfDay;
                    prvRequest.EndDate = FromDate.Value.Date + FromTime.Value.TimeOfDay;
                    break;
                case -10003:
                    prvRequest.ObjectID = TrafficID;
                    // First throws unless TrafficTimes holds an item with the chosen TrafficID;
                    // that item's Value is added to the date as the start time. The end is the
                    // start of the next day.
                    prvRequest.StartDate = FromDate.Value.Date + TrafficTimes.First(n => n.TrafficID == TrafficID.Value).Value;
                    prvRequest.EndDate = FromDate.Value.Date.AddDays(1);
                    break;
                case -10004:
                case -10005:
                case -10010:
                case -10011:
                    // Hours and minutes are joined back into minutes, with a missing part counted
                    // as 0: 2 hours and 15 minutes give 135.
                    prvRequest.ObjectID = Year == null ? (long?)null : Year.Value;
                    prvRequest.Duration = (DurationHour == null ? 0 : DurationHour.Value * 60) + (DurationMinute == null ? 0 : DurationMinute.Value);

                    prvRequest.Month = Month;
                    DateTime start;
                    DateTime end;
                    // The start and end come from the organization's month definition for Month
                    // and Year, so both must be set for these sub-types.
                    GlobalClass.GetMonthByMonthID(
                                (GlobalData.CurrentUser as UserServiceReference.UserInfo).OrganizationID,
                                Month.Value, Year.Value,out start,out end);
                    prvRequest.StartDate = start;
                    prvRequest.EndDate = end;

                    break;
                // Sub-types -10006 to -10009 write only the common members set above the switch.
                case -10006:
                    break;
                case -10007:
                    break;
                case -10008:
                    break;
                case -10009:
                    break;
                default:
                    prvRequest.ObjectID = Year == null ? (long?)null : Year.Value;
                    // Without a FromTime the start is midnight of FromDate.
                    if (FromTime != null)
                        prvRequest.StartDate = FromDate.Value.Date + FromTime.Value.TimeOfDay;
                    else
                        prvRequest.StartDate = FromDate.Value.Date;

                    // With a time the end is exact, so a ToDate of the 3rd with a ToTime of 14:30
                    // ends on the 3rd at 14:30. Without a time the end moves to midnight of the
                    // following day.
                    if (ToTime != null)
                        prvRequest.EndDate = ToDate.Value.Date + ToTime.Value.TimeOfDay;
                    else
                        prvRequest.EndDate = ToDate.Value.Date.AddDays(+1);

                    break;
            }

            if (prvRequest.StartDate.HasValue)
            {
                GlobalClass.TruncateMinute(prvRequest.StartDate.Value);
            }

            if (prvRequest.EndDate.HasValue)
            {
                GlobalClass.TruncateMinute(prvRequest.EndDate.Value);
            }

            return prvRequest;
        }

        #region property

        public RequestType SelectedRequestSubType
        {
            get { return GetValue<RequestType>("SelectedRequestSubType"); }
            set { SetValue("SelectedRequestSubType", value); }
        }

        public bool UserSearchEnable
        {
            get { return GetValue<bool>("UserSearchEnable"); }
            set { SetValue<bool>("UserSearchEnable", value); }
        }

        /// <summary>
        /// True only when the new-request constructor built the model.
        /// </summary>
        public bool IsNewMode
        {
            get { return GetValue<bool>("IsNewMode"); }
            set { SetValue("IsNewMode", value); }
        }

        public int? TargetID
        {
            get { return GetValue<int?>("TargetID"); }
            set { SetValue("TargetID", value); }
        }



        public List<RequestType> RequestTypes
        {
            get { return GetValue<List<RequestType>>("RequestTypes"); }
            set { SetValue("RequestTypes", value); }
        }

        public List<RequestType> RequestSubTypes
        {
            get { return GetValue<List<RequestType>>("RequestSubTypes"); }
            set { SetValue("RequestSubTypes", value); }
        }

        public NameIDPair SelectedTrafficType
        {
            get { return GetValue<NameIDPair>("SelectedTrafficType"); }
            set { SetValue("SelectedTrafficType", value); }
        }

        public byte? Month
        {
            get { return GetValue<byte?>("Month"); }
            set { SetValue("Month", value); }
        }

        public int? Year
        {
            get { return GetValue<int?>("Year"); }
            set { SetValue("Year", value); }
        }



        public DateTime? FromDate
        {
            get { return GetValue<DateTime?>("FromDate"); }
            set { SetValue("FromDate", value); }
        }

        public List<TrafficItem> TrafficTimes
        {
            get { return GetValue<List<TrafficItem>>("TrafficTimes"); }
            set { SetValue("TrafficTimes", value); }
        }

        public long? TrafficID
        {
            get { return GetValue<long?>("TrafficID"); }
            set { SetValue("TrafficID", value); }
        }

        public DateTime? FromTime
        {
            get { return GetValue<DateTime?>("FromTime"); }
            set { SetValue("FromTime", value); }
        }

        public int? DurationHour
        {
            get { return GetValue<int?>("DurationHour"); }
            set { SetValue("DurationHour", value); }
        }

        public byte? DurationMinute
        {
            get { return GetValue<byte?>("DurationMinute"); }
            set { SetValue("DurationMinute", value); }
        }

        public DateTime? ToDate
        {
            get { return GetValue<DateTime?>("ToDate"); }
            set { SetValue("ToDate", value); }
        }

        public DateTime? ToTime
        {
            get { return GetValue<DateTime?>("ToTime"); }
            set { SetValue("ToTime", value); }
        }

        public string Comment
        {
            get { return GetValue<string>("Comment"); }
            set { SetValue("Comment", value); }
        }

        public int? RequestTypeID
        {
            get { return GetValue<int?>("RequestTypeID"); }
            set { SetValue("RequestTypeID", value); }
        }

        public List<NameIDPair> TrafficTypes
        {
            get { return GetValue<List<NameIDPair>>("TrafficTypes"); }
            set { SetValue("TrafficTypes", value); }
        }

        /// <summary>
        /// Copied from the loaded request and written back unchanged in UpdateRequest; plain
        /// properties like this one raise no change notification.
        /// </summary>
        public byte[] ConcurrencyData { get; set; }

        /// <summary>
        /// Stays 0 for a new request, and UpdateRequest writes it into the Request as it is.
        /// </summary>
        public int RequestID { get; set; }

        public ParentTarget SelectedVerifier
        {
            get { return GetValue<ParentTarget>("SelectedVerifier"); }
            set { SetValue("SelectedVerifier", value); }
        }

        public ObservableCollection<ParentTarget> ParentTargets
        {
            get { return GetValue<ObservableCollection<ParentTarget>>("ParentTargets"); }
            set { SetValue("ParentTargets", value); }
        }

        /// <summary>
        /// Read from GlobalData.Settings on each access rather than stored, so it has no setter.
        /// </summary>
        public Visibility VerifierTargetVisibility
        {
            get
            {
                return GlobalData.Settings.IsChoiceVerifierMode ?
                       Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility TrafficVisibility
        {
            get { return GetValue<Visibility>("TrafficVisibility"); }
            set { SetValue<Visibility>("TrafficVisibility", value); }
        }

        public ObservableCollection<TrafficInfo> TrafficInfos
        {
            get { return GetValue<ObservableCollection<TrafficInfo>>("TrafficInfos"); }
            set { SetValue<ObservableCollection<TrafficInfo>>("TrafficInfos", value); }
        }

        /// <summary>
        /// Copied from the loaded request and written back in UpdateRequest for every sub-type.
        /// </summary>
        public byte[] Attachment { get; set; }

        #endregion Property


    }
}
