/*
 * Holds the filter choices for a group report screen as notifying properties whose values live in
 * the base class store through GetValue and SetValue. The constructor seeds the dates, the report
 * type and the user's scope. The OnNotifyPropertyChanged override turns an organization or zone
 * change into a cascade: it clears dependent selections, refilters the zone, work group and office
 * lists from GlobalData, and picks any list that has exactly one entry. Computed flags are
 * announced from the setters or handlers they depend on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Localization;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General.ReportServiceReference;
using System.Collections.ObjectModel;

namespace Minolin.Time.Silverlight.Report
{
    public class GroupViewModel : NotifyPropertyChangedBase
    {
        public GroupViewModel()
        {
            HasCoeficient = true;
            // fDate becomes the start of the current month for the user's organization, and the
            // range ends today rather than at the month's end.
            DateTime fDate, tDate;
            GlobalClass.GetCurrentMonth(GlobalData.CurrentUser.OrganizationID, out fDate, out tDate);
            FromDate = fDate;
            ToDate = DateTime.Today;
            SelectedGroupReportTypeID = 1;
            // Role 1 is limited to its own personnel code with the field locked, and gets no
            // organization, so the filtered lists stay unset. Other roles start on the first
            // authorized organization, which requires that list to be non-empty; its change
            // notification drives the cascade in OnNotifyPropertyChanged.
            if (GlobalData.CurrentUser.RoleID == 1)
            {
                PersonelCode = GlobalData.CurrentUser.PersonelCode;
                PersonelEnable = false;
            }
            else
            {
                SelectedOrganization = GlobalData.AuthorizedOrganizations[0];
                PersonelEnable = true;
            }
        }
        /// <summary>
        /// Reacts to selection changes before passing every name on to the base. For example,
        /// choosing an organization with one zone and three work groups clears office, zone and
        /// work group. It then sets SelectedZone to that zone, which in turn filters offices, and
        /// leaves the work group unselected.
        /// </summary>
        protected override void OnNotifyPropertyChanged(string propertyName)
        {
            if (propertyName == "SelectedOrganization")
            {
                // Setting the organization to null changes nothing here: the old filtered lists
                // and selections stay as they were.
                if (SelectedOrganization != null)
                {
                    // The children are cleared first so that a zone, office or work group from the
                    // previous organization cannot stay selected against the new lists.
                    SelectedOffice = null;
                    SelectedZone = null;
                    SelectedWorkGroup = null;
                    this.FilteredWorkGroups = GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == this.SelectedOrganization.OrganizationID).ToList();
                    this.FilteredZones = GlobalData.AuthorizedZones.Where(n => n.OrganizationID == this.SelectedOrganization.OrganizationID).ToList();
                    // A single choice is picked for the user; with zero or several entries the
                    // selection stays null.
                    if (this.FilteredZones.Count == 1)
                    {
                        SelectedZone = this.FilteredZones[0];
                    }
                    if (this.FilteredWorkGroups.Count == 1)
                    {
                        SelectedWorkGroup = this.FilteredWorkGroups[0];
                    }
                }
            }
            if (propertyName == "SelectedZone")
            {
                // The office always resets on a zone change, even when the zone becomes null. The
                // office list is refiltered only for a non-null zone, so a null zone leaves the
                // previous list in place.
                SelectedOffice = null;
                if (SelectedZone != null)
                {
                    this.FilteredOffices = GlobalData.AuthorizedOffices.Where(n => n.ZoneID == this.SelectedZone.ZoneID).ToList();
                    if (this.FilteredOffices.Count == 1)
                    {
                        SelectedOffice = this.FilteredOffices[0];
                    }
                }
                // HasValidZone is computed and has no setter of its own to announce the change, so
                // it is raised here.
                OnNotifyPropertyChanged("HasValidZone");
            }
            // The base call comes after the cascade, so the dependent lists and selections are
            // already updated when this name is passed on.
            base.OnNotifyPropertyChanged(propertyName);
        }
        public Organization SelectedOrganization
        {
            get { return GetValue<Organization>("SelectedOrganization"); }
            set
            {
                SetValue<Organization>("SelectedOrganization", value);
                // HasValidOrganization has no stored value, so raising it here keeps bindings on
                // it in step with the selection.
                OnNotifyPropertyChanged("HasValidOrganization");
            }
        }
        public Title SelectedTitle
        {
            get { return GetValue<Title>("SelectedTitle"); }
            set { SetValue<Title>("SelectedTitle", value); }
        }
        public WorkGroupInfo SelectedWorkGroup
        {
            get { return GetValue<WorkGroupInfo>("SelectedWorkGroup"); }
            set { SetValue<WorkGroupInfo>("SelectedWorkGroup", value); }
        }
        public Office SelectedOffice
        {
            get { return GetValue<Office>("SelectedOffice"); }
            set { SetValue<Office>("SelectedOffice", value); }
        }
        public ReportTemplateInfo SelectedReportTemplate
        {
            get { return GetValue<ReportTemplateInfo>("SelectedReportTemplate"); }
            set { SetValue<ReportTemplateInfo>("SelectedReportTemplate", value); }
        }
        public Zone SelectedZone
        {
            get { return GetValue<Zone>("SelectedZone"); }
            set { SetValue<Zone>("SelectedZone", value); }
        }
        public byte? TrafficTypeID
        {
            get { return GetValue<byte?>("TrafficTypeID"); }
            set
            {
                this.SetValue<byte?>("TrafficTypeID", value);
                // Both report-kind flags derive from TrafficTypeID, so each change re-announces
                // them.
                this.OnNotifyPropertyChanged("IsHourlyReport");
                this.OnNotifyPropertyChanged("IsIndividualReport");
            }

        }
        public byte? PresenceStatusID
        {
            get { return GetValue<byte?>("PresenceStatusID"); }
            set { this.SetValue<byte?>("PresenceStatusID", value); }
        }
        public DateTime? FromDate
        {
            get { return GetValue<DateTime?>("FromDate"); }
            set { this.SetValue<DateTime?>("FromDate", value); }
        }
        public DateTime? ToDate
        {
            get { return GetValue<DateTime?>("ToDate"); }
            set { this.SetValue<DateTime?>("ToDate", value); }
        }
        public DateTime? FromTime
        {
            get { return GetValue<DateTime?>("FromTime"); }
            set { this.SetValue<DateTime?>("FromTime", value); }
        }
        public DateTime? ToTime
        {
            get { return GetValue<DateTime?>("ToTime"); }
            set { this.SetValue<DateTime?>("ToTime", value); }
        }
        public string PersonelCode
        {
            get { return GetValue<string>("PersonelCode"); }
            set { this.SetValue<string>("PersonelCode", value); }
        }
        /// <summary>
        /// Refreshed only by the cascade in OnNotifyPropertyChanged, each filtered list holds the
        /// GlobalData items whose OrganizationID, or ZoneID for offices, matches the current
        /// selection.
        /// </summary>
        public List<WorkGroupInfo> FilteredWorkGroups
        {
            get { return GetValue<List<WorkGroupInfo>>("FilteredWorkGroups"); }
            set { SetValue<List<WorkGroupInfo>>("FilteredWorkGroups", value); }
        }
        public List<Office> FilteredOffices
        {
            get { return GetValue<List<Office>>("FilteredOffices"); }
            set { SetValue<List<Office>>("FilteredOffices", value); }
        }
        public List<Zone> FilteredZones
        {
            get { return GetValue<List<Zone>>("FilteredZones"); }
            set { SetValue<List<Zone>>("FilteredZones", value); }
        }
        public ObservableCollection<ReportTemplateInfo> FilteredReportTemplates
        {
            get { return GetValue<ObservableCollection<ReportTemplateInfo>>("FilteredReportTemplates"); }
            set { SetValue<ObservableCollection<ReportTemplateInfo>>("FilteredReportTemplates", value); }
        }
        public bool HasValidOrganization
        {
            get
            {
                return SelectedOrganization != null;
            }
        }
        public bool HasValidZone
        {
            get
            {
                // Role 1 users never get a valid zone, whatever is selected.
                return SelectedZone != null && GlobalData.CurrentUser.RoleID > 1;
            }
        }
        public bool IsHourlyReport
        {
            get
            {
                // A null TrafficTypeID compares unequal to any number, so a null type gives false
                // here and in IsIndividualReport.
                return this.TrafficTypeID == 1;
            }
        }
        public bool IsIndividualReport
        {
            get
            {
                // Types 2 and 4 count as individual and type 1 as hourly; any other value, or
                // null, is neither.
                return (this.TrafficTypeID == 2 || this.TrafficTypeID == 4);
            }
        }
        public bool PersonelEnable
        {
            get { return GetValue<bool>("PersonelEnable"); }
            set { this.SetValue<bool>("PersonelEnable", value); }
        }
        public bool HasCoeficient
        {
            get { return GetValue<bool>("HasCoeficient"); }
            set { this.SetValue<bool>("HasCoeficient", value); }
        }
        public bool AdjustOverLack
        {
            get { return GetValue<bool>("AdjustOverLack"); }
            set { this.SetValue<bool>("AdjustOverLack", value); }
        }
        public bool IsGregorian
        {
            get { return GetValue<bool>("IsGregorian"); }
            set { this.SetValue<bool>("IsGregorian", value); }
        }

        public int SelectedGroupReportTypeID
        {
            get { return GetValue<int>("SelectedGroupReportTypeID"); }
            set { this.SetValue<int>("SelectedGroupReportTypeID", value); }
        }
    }
}
