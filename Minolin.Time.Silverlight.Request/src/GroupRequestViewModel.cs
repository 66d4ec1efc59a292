/*
 * Backs the form for creating or editing a group request, one whose request type is 6. Its subtype
 * decides what the request points at: a transport service (-10006), an office (-10007) or a work
 * group (-10008, -10009). The edit constructor reads a service Request back into form properties,
 * while the parameterless one starts a blank request with subtype -10006. As the user edits,
 * OnProtectedNotifyProeprtyChanged narrows the pickable items to the chosen organization and drops
 * the loaded target list when its inputs change. UpdateRequest then writes the form back into the
 * same Request object it holds, which the Request property also returns.
 */
using Solmevel.Silverlight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;

namespace Minolin.Time.Silverlight.Request
{
    /// <summary>
    /// Each computed Visibility property reads only SelectedRequestSubType, which these attributes
    /// name as the property it depends on.
    /// </summary>
    [PropertyDependency("WorkGroupVisibility", "SelectedRequestSubType")]
    [PropertyDependency("OfficeVisibility", "SelectedRequestSubType")]
    [PropertyDependency("TransportServiceVisibility", "SelectedRequestSubType")]
    public class GroupRequestViewModel : NotifyPropertyChanged
    {
        /// <summary>
        /// The request being edited or built; UpdateRequest fills this same instance and returns
        /// it, so Request and UpdateRequest hand out one shared object.
        /// </summary>
        Minolin.Time.Silverlight.General.RequestServiceReference.Request prvRequest;

        #region Constructors

        /// <summary>
        /// Loads an existing request into the form. Each lookup with First throws
        /// InvalidOperationException when the referenced item, its zone or its organization is
        /// missing from the authorized lists in GlobalData.
        /// </summary>
        public GroupRequestViewModel(General.RequestServiceReference.Request request)
        {
            prvRequest = request;

            // Only the user who made the request may confirm changes to it.
            OKButtonEnable = request.RequesterID == GlobalData.CurrentUser.UserID;

            // Roles above 3 see every subtype under parent 6, and roles 2 and 3 lose -10006; for
            // role 1 or below the list stays unset.
            if (GlobalData.CurrentUser.RoleID > 3)
            {
                GroupRequestTypes = GlobalData.RequestTypes.Where(n => n.ParentID == 6).ToList();
            }
            else if (GlobalData.CurrentUser.RoleID > 1)
            {
                GroupRequestTypes = GlobalData.RequestTypes.Where(n => n.ParentID ==6 && n.RequestTypeID != -10006).ToList();
            }
            // Looked up in all request types, not in GroupRequestTypes, so a request keeps its
            // subtype even when the current role could not pick it.
            SelectedRequestSubType = GlobalData.RequestTypes.First(n => n.RequestTypeID == request.RequestSubTypeID);

            if (request.RequestSubTypeID == -10006)
            {
                var organizationID = GlobalData.AuthorizedTransportServices.First(n => n.TransportServiceID == request.ObjectID).OrganizationID;
                // The organization is set before the transport service because changing it
                // rebuilds FilteredTransportServices and the other filtered lists.
                SelectedOrganization = GlobalData.AuthorizedOrganizations.First(n => n.OrganizationID == organizationID);
                SelectedTransportService = GlobalData.AuthorizedTransportServices.FirstOrDefault(n => n.TransportServiceID == request.ObjectID);
                // ToDate is assigned after FromDate because a FromDate change copies FromDate into
                // ToDate; in the other order the stored end date would be lost.
                FromDate = FromTime = request.StartDate;
                ToDate = ToTime = request.EndDate;
            }
            else if (request.RequestSubTypeID == -10007)
            {
                // An office reaches its organization only through its zone, so the lookup goes
                // from office to zone to organization.
                var zid = GlobalData.AuthorizedOffices.First(n => n.OfficeID == request.ObjectID).ZoneID;
                var organizationID = GlobalData.AuthorizedZones.First(n => n.ZoneID == zid).OrganizationID;
                SelectedOrganization = GlobalData.AuthorizedOrganizations.First(n => n.OrganizationID == organizationID);
                SelectedOffice = GlobalData.AuthorizedOffices.FirstOrDefault(n => n.OfficeID == request.ObjectID);
                FromDate = FromTime = request.StartDate;
                ToDate = ToTime = request.EndDate;
            }
            else
            {
                // Any other subtype is read as a work group request, which carries a month and a
                // minute count instead of a date range.
                var organizationID = GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == request.ObjectID).OrganizationID;
                SelectedOrganization = GlobalData.AuthorizedOrganizations.First(n => n.OrganizationID == organizationID);
                SelectedWorkGroup = GlobalData.AuthorizedWorkGroups.FirstOrDefault(n => n.WorkGroupID == request.ObjectID);

                Month = request.Month;
                // The year is not stored with a group request, so it is read back from its range:
                // the named month holds the range's start, or else its end.
                var start = Solmevel.Silverlight.Localization.ShamsiDate.FromGregorian(request.StartDate.Value);
                // For month 5 with a range starting in month 4, the start fails the test and the
                // year comes from the end date.
                Year = (start.Month == request.Month ? start : Solmevel.Silverlight.Localization.ShamsiDate.FromGregorian(request.EndDate.Value)).Year;

                // Duration is in minutes: 135 becomes 2 hours and 15 minutes.
                DurationHour = (byte)(request.Duration.Value / 60);
                DurationMinute = (byte)(request.Duration.Value % 60);
            }

            // Assigned last because OnProtectedNotifyProeprtyChanged nulls RequestTargets when the
            // organization, subtype, selected item or dates change.
            RequestTargets = request.RequestTargetInfos.ToList();
            Comment = request.Comment;
        }

        /// <summary>
        /// Starts a blank group request with the confirm button enabled and the transport service
        /// subtype as the default.
        /// </summary>
        public GroupRequestViewModel()
        {
            OKButtonEnable = true;
            prvRequest = new Minolin.Time.Silverlight.General.RequestServiceReference.Request();
            prvRequest.IsGroup = true;
            NewMode = true;
            if (GlobalData.CurrentUser.RoleID > 3)
            {
                GroupRequestTypes = GlobalData.RequestTypes.Where(n => n.ParentID == 6).ToList();
            }
            else if (GlobalData.CurrentUser.RoleID > 1)
            {
                GroupRequestTypes = GlobalData.RequestTypes.Where(n => n.ParentID == 6).ToList();
            }
            SelectedRequestSubType = GlobalData.RequestTypes.First(n => n.RequestTypeID == -10006);
        }
        #endregion

        /// <summary>
        /// Copies the form onto the held request and returns it. Only subtypes -10006 to -10009 set
        /// the dates and ObjectID; any other subtype keeps what the request already had. Missing
        /// picks or null dates throw, since their Value or members are read without checks.
        /// </summary>
        public General.RequestServiceReference.Request UpdateRequest()
        {
            prvRequest.Comment = Comment;
            prvRequest.RequestDate = DateTime.Today;
            // Null means the target list was never loaded or was cleared by a change, and the
            // request's existing targets are kept. Otherwise only checked entries are sent, each
            // as a new RequestTarget holding just the user ID.
            if (RequestTargets != null)
            {
                prvRequest.RequestTargets = RequestTargets.Where(n => n.Selected).Select(n => new RequestTarget()
                {
                    UserID = n.UserID,
                    Selected = true
                }).ToObservableCollection();
            }
            prvRequest.RequesterID = GlobalData.CurrentUser.UserID;
            prvRequest.RequestSubTypeID = SelectedRequestSubType.RequestTypeID;
            prvRequest.RequestTypeID = (byte)6;
            if (SelectedRequestSubType.RequestTypeID == -10006 || SelectedRequestSubType.RequestTypeID == -10007)
            {
                // Joins one picker's day with another's time: a FromDate day with a FromTime of
                // 08:30 gives that day at 08:30.
                prvRequest.StartDate = FromDate.Value.Date + FromTime.Value.TimeOfDay;
                prvRequest.EndDate = ToDate.Value.Date + ToTime.Value.TimeOfDay;
                if (SelectedRequestSubType.RequestTypeID == -10006)
                {
                    prvRequest.ObjectID = SelectedTransportService.TransportServiceID;
                }
                else
                {
                    prvRequest.ObjectID = SelectedOffice.OfficeID;
                }
            }
            else if (SelectedRequestSubType.RequestTypeID == -10008 || SelectedRequestSubType.RequestTypeID == -10009)
            {
                prvRequest.Month = Month;
                // Empty parts count as zero: 2 hours and no minutes give 120.
                prvRequest.Duration = (DurationHour.HasValue ? DurationHour.Value * 60 : 0) + (DurationMinute.HasValue ? DurationMinute.Value : 0);
                prvRequest.ObjectID = SelectedWorkGroup.WorkGroupID;
                DateTime fromDate, toDate;
                // The range comes from the current user's organization, not the selected one, and
                // Month and Year must both be set.
                GlobalClass.GetMonthByMonthID(GlobalData.CurrentUser.OrganizationID, Month.Value, Year.Value, out fromDate, out toDate);
                prvRequest.StartDate = fromDate;
                prvRequest.EndDate = toDate;
            }

            return prvRequest;
        }

        /// <summary>
        /// Reacts to each property change before passing it on to the base class.
        /// </summary>
        protected override void OnProtectedNotifyProeprtyChanged(string propertyName)
        {
            // The loaded targets depend on the chosen item and, for the transport service and
            // office subtypes, on the date range, so any change to those discards them.
            if (propertyName == "SelectedOrganization" ||
                propertyName == "SelectedRequestSubType" ||
                propertyName == "SelectedWorkGroup" ||
                propertyName == "SelectedTransportService" ||
                propertyName == "SelectedOffice" ||
                ((SelectedRequestSubType != null && (SelectedRequestSubType.RequestTypeID == -10006 || SelectedRequestSubType.RequestTypeID == -10007)) && (propertyName == "ToDate" || propertyName == "ToTime" || propertyName == "FromDate" || propertyName == "FromTime")))
            {
                RequestTargets = null;
            }

            if (propertyName == "SelectedOrganization")
            {
                if (SelectedOrganization == null)
                {
                    FilteredTransportServices = null;
                    FilteredOffices = null;
                    FilteredWorkGroups = null;
                }
                else
                {
                    // Each list holds only the chosen organization's items; offices come from
                    // joining that organization's zones to the authorized offices on ZoneID.
                    FilteredTransportServices = GlobalData.AuthorizedTransportServices.Where(n => n.OrganizationID == SelectedOrganization.OrganizationID).ToList();
                    // Builds new Office objects that carry only the ID and a name made of the zone
                    // name, a dash and the office name.
                    FilteredOffices = GlobalData.AuthorizedZones.Where(n => n.OrganizationID == SelectedOrganization.OrganizationID).Join(GlobalData.AuthorizedOffices, n => n.ZoneID, m => m.ZoneID, (n, m) => new Office()
                    {
                        OfficeID = m.OfficeID,
                        OfficeName = n.ZoneName + " - " + m.OfficeName
                    }).ToList();
                    FilteredWorkGroups = GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == SelectedOrganization.OrganizationID).ToList();

                }
            }
            else if (propertyName == "FromDate" && FromDate.HasValue)
            {
                // A new start date moves the end date to the same value, which the user may then
                // change.
                ToDate = FromDate.Value;
            }
            base.OnProtectedNotifyProeprtyChanged(propertyName);
        }

        public int RequestID { get; set; }

        public Minolin.Time.Silverlight.General.RequestServiceReference.Request Request
        {
            get { return prvRequest; }
        }

        /// <summary>
        /// True only for the blank request made by the parameterless constructor.
        /// </summary>
        public bool NewMode { get { return GetValue<bool>("NewMode"); } set { SetValue("NewMode", value); } }

        public General.RequestServiceReference.RequestType SelectedRequestSubType { get { return GetValue<General.RequestServiceReference.RequestType>("SelectedRequestSubType"); } set { SetValue("SelectedRequestSubType", value); } }

        public string Comment { get { return GetValue<string>("Comment"); } set { SetValue("Comment", value); } }

        public List<General.RequestServiceReference.RequestType> GroupRequestTypes { get { return GetValue<List<General.RequestServiceReference.RequestType>>("GroupRequestTypes"); } set { SetValue("GroupRequestTypes", value); } }

        public List<General.RequestServiceReference.RequestTargetInfo> RequestTargets { get { return GetValue<List<General.RequestServiceReference.RequestTargetInfo>>("RequestTargets"); } set { SetValue("RequestTargets", value); } }

        public DateTime? ToTime { get { return GetValue<DateTime?>("ToTime"); } set { SetValue("ToTime", value); } }

        public DateTime? FromTime { get { return GetValue<DateTime?>("FromTime"); } set { SetValue("FromTime", value); } }

        public DateTime? ToDate { get { return GetValue<DateTime?>("ToDate"); } set { SetValue("ToDate", value); } }

        public DateTime? FromDate { get { return GetValue<DateTime?>("FromDate"); } set { SetValue("FromDate", value); } }

        public WorkGroupInfo SelectedWorkGroup { get { return GetValue<WorkGroupInfo>("SelectedWorkGroup"); } set { SetValue("SelectedWorkGroup", value); } }

        public TransportService SelectedTransportService { get { return GetValue<TransportService>("SelectedTransportService"); } set { SetValue("SelectedTransportService", value); } }

        public Office SelectedOffice { get { return GetValue<Office>("SelectedOffice"); } set { SetValue("SelectedOffice", value); } }

        public Organization SelectedOrganization { get { return GetValue<Organization>("SelectedOrganization"); } set { SetValue("SelectedOrganization", value); } }

        public List<Office> FilteredOffices { get { return GetValue<List<Office>>("FilteredOffices"); } set { SetValue("FilteredOffices", value); } }

        public List<TransportService> FilteredTransportServices { get { return GetValue<List<TransportService>>("FilteredTransportServices"); } set { SetValue("FilteredTransportServices", value); } }

        public List<WorkGroupInfo> FilteredWorkGroups { get { return GetValue<List<WorkGroupInfo>>("FilteredWorkGroups"); } set { SetValue("FilteredWorkGroups", value); } }

        /// <summary>
        /// Visible for subtypes -10008 and -10009, the same two that UpdateRequest treats as work
        /// group requests.
        /// </summary>
        public Visibility WorkGroupVisibility
        {
            get
            {
                return SelectedRequestSubType != null && (SelectedRequestSubType.RequestTypeID == -10008 || SelectedRequestSubType.RequestTypeID == -10009) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility OfficeVisibility
        {
            get
            {
                return SelectedRequestSubType != null && SelectedRequestSubType.RequestTypeID == -10007 ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility TransportServiceVisibility
        {
            get
            {
                return SelectedRequestSubType != null && SelectedRequestSubType.RequestTypeID == -10006 ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        
        /// <summary>
        /// Hours and minutes of the duration, which UpdateRequest combines into minutes.
        /// </summary>
        public byte? DurationHour { get { return GetValue<byte?>("DurationHour"); } set { SetValue("DurationHour", value); } }

        public byte? DurationMinute { get { return GetValue<byte?>("DurationMinute"); } set { SetValue("DurationMinute", value); } }

        /// <summary>
        /// Month number of a work group request; UpdateRequest turns it and Year into a start and
        /// an end date.
        /// </summary>
        public byte? Month { get { return GetValue<byte?>("Month"); } set { SetValue("Month", value); } }

        public int? Year { get { return GetValue<int?>("Year"); } set { SetValue("Year", value); } }

        public bool OKButtonEnable { get { return GetValue<bool>("OKButtonEnable"); } set { SetValue("OKButtonEnable", value); } }
    }
}
