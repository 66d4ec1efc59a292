/*
 * Holds the filter state bound by the report dialog and keeps dependent selections consistent,
 * with each property stored by name through the base class's GetValue and SetValue. The
 * OnNotifyPropertyChanged override does most of the work. A new organization clears office, zone,
 * position, work group and personnel code. It then rebuilds the work group, office and zone lists
 * for that organization and picks any list that has exactly one entry. A new zone clears the
 * office and narrows the offices to that zone. HasValidOrganization and HasValidZone are computed,
 * so the setters they depend on raise them by hand.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Minolin.Time.Silverlight.General.ReportServiceReference;
using Solmevel.Silverlight.Localization;
using Solmevel.Silverlight;

namespace Minolin.Time.Silverlight.Report
{
    public class CardexViewModel : NotifyPropertyChangedBase
    {
        public CardexViewModel()
        {
            // Defaults to including all employees, in the current Shamsi year and month.
            AllEmployeesChecked = true;
            YearID = ShamsiDate.Today.Year;
            MonthID = (byte)ShamsiDate.Today.Month;

            // Role 1 users are limited to their own personnel code, with the field locked.
            // Everyone else starts on the first authorized organization, which needs that list to
            // have at least one entry; through the organization cascade, this also fills the
            // filter lists.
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

        public Organization SelectedOrganization
        {
            get { return GetValue<Organization>("SelectedOrganization"); }
            set
            {
                SetValue("SelectedOrganization", value);
                // HasValidOrganization is computed from this value, so it is raised by hand after
                // every set.
                OnNotifyPropertyChanged("HasValidOrganization");
            }
        }
        public WorkGroupInfo SelectedWorkGroup
        {
            get { return GetValue<WorkGroupInfo>("SelectedWorkGroup"); }
            set { SetValue("SelectedWorkGroup", value); }
        }
        public Office SelectedOffice
        {
            get { return GetValue<Office>("SelectedOffice"); }
            set { SetValue("SelectedOffice", value); }
        }
        public Zone SelectedZone
        {
            get { return GetValue<Zone>("SelectedZone"); }
            set
            {
                SetValue("SelectedZone", value);
                // HasValidZone depends on this value, so its notification follows every set.
                OnNotifyPropertyChanged("HasValidZone");
            }
        }
        public ReportTemplateInfo SelectedReportTemplate
        {
            get { return GetValue<ReportTemplateInfo>("SelectedReportTemplate"); }
            set { SetValue("SelectedReportTemplate", value); }
        }
        public int? PositionID
        {
            get { return GetValue<int?>("PositionID"); }
            set { SetValue("PositionID", value); }
        }
        public string PersonelCode
        {
            get { return GetValue<string>("PersonelCode"); }
            set { SetValue("PersonelCode", value); }
        }
        public byte? MonthID
        {
            get { return GetValue<byte?>("MonthID"); }
            set { SetValue("MonthID", value); }
        }
        public Solmevel.Silverlight.Markup.NameIDPair SelectedDayStatus
        {
            get { return GetValue<Solmevel.Silverlight.Markup.NameIDPair>("SelectedDayStatus"); }
            set { SetValue("SelectedDayStatus", value); }
        }
        public int YearID
        {
            get { return GetValue<int>("YearID"); }
            set { SetValue("YearID", value); }
        }

        public List<WorkGroupInfo> FilteredWorkGroups
        {
            get { return GetValue<List<WorkGroupInfo>>("FilteredWorkGroups"); }
            set { SetValue("FilteredWorkGroups", value); }
        }
        public List<Office> FilteredOffices
        {
            get { return GetValue<List<Office>>("FilteredOffices"); }
            set { SetValue("FilteredOffices", value); }
        }
        public List<Zone> FilteredZones
        {
            get { return GetValue<List<Zone>>("FilteredZones"); }
            set { SetValue("FilteredZones", value); }
        }
        public ObservableCollection<PositionTree> FilteredPositions
        {
            get { return GetValue<ObservableCollection<PositionTree>>("FilteredPositions"); }
            set { SetValue("FilteredPositions", value); }
        }
        public ObservableCollection<ReportTemplateInfo> FilteredReportTemplates
        {
            get { return GetValue<ObservableCollection<ReportTemplateInfo>>("FilteredReportTemplates"); }
            set { SetValue("FilteredReportTemplates", value); }
        }
        public List<Solmevel.Silverlight.Markup.NameIDPair> FilteredDayStatuses
        {
            get { return GetValue<List<Solmevel.Silverlight.Markup.NameIDPair>>("FilteredDayStatuses"); }
            set { SetValue("FilteredDayStatuses", value); }
        }

        /// <summary>
        /// True only for a user whose role is above 1 and who has an organization selected. A role
        /// 1 user always gets false, whatever the selection.
        /// </summary>
        public bool HasValidOrganization
        {
            get
            {
                return GlobalData.CurrentUser.RoleID > 1 && SelectedOrganization != null;
            }
        }
        public bool PersonelEnable
        {
            get { return GetValue<bool>("PersonelEnable"); }
            set { SetValue("PersonelEnable", value); }
        }
        public bool AllEmployeesChecked
        {
            get { return GetValue<bool>("AllEmployeesChecked"); }
            set { SetValue("AllEmployeesChecked", value); }
        }
        public bool IsGregorian
        {
            get { return GetValue<bool>("IsGregorian"); }
            set { SetValue("IsGregorian", value); }
        }

        public bool HasValidZone
        {
            get
            {
                return GlobalData.CurrentUser.RoleID > 1 && SelectedZone != null;
            }
        }

        /// <summary>
        /// Dependent fields are updated before base.OnNotifyPropertyChanged, so listeners for the
        /// changed property already see the cleared and refiltered values.
        /// </summary>
        protected override void OnNotifyPropertyChanged(string propertyName)
        {
            if (propertyName == "SelectedOrganization")
            {
                // Setting the organization to null leaves the dependent selections and lists as
                // they were.
                if (SelectedOrganization != null)
                {
                    SelectedOffice = null;
                    SelectedZone = null;
                    PositionID = null;
                    SelectedWorkGroup = null;
                    // Set to an empty string, not null; the dialog treats both as no code.
                    PersonelCode = string.Empty;
                    FilteredWorkGroups = GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == SelectedOrganization.OrganizationID).ToList();
                    // Offices carry no organization of their own. An office is kept when its
                    // ZoneID matches a zone of the selected organization in AuthorizedZones.
                    FilteredOffices = GlobalData.AuthorizedOffices.Where(n => GlobalData.AuthorizedZones.Any(m => m.OrganizationID == SelectedOrganization.OrganizationID && m.ZoneID == n.ZoneID)).ToList();
                    FilteredZones = GlobalData.AuthorizedZones.Where(n => n.OrganizationID == SelectedOrganization.OrganizationID).ToList();
                    // A list with one entry is selected automatically. For example, a single zone
                    // sets SelectedZone, whose own branch then narrows FilteredOffices to that
                    // zone and may select its only office.
                    if (FilteredWorkGroups.Count == 1)
                    {
                        SelectedWorkGroup = FilteredWorkGroups[0];
                    }
                    if (FilteredZones.Count == 1)
                    {
                        SelectedZone = FilteredZones[0];
                    }
                }
            }
            else if (propertyName == "SelectedZone")
            {
                // The office is cleared on any zone change, including a change to null. With a
                // null zone, FilteredOffices keeps its previous contents.
                SelectedOffice = null;
                if (SelectedZone != null)
                {
                    // Replaces the organization-wide office list with only the offices whose
                    // ZoneID equals the selected zone.
                    FilteredOffices = GlobalData.AuthorizedOffices.Where(n => n.ZoneID == SelectedZone.ZoneID).ToList();
                    if (FilteredOffices.Count == 1)
                    {
                        SelectedOffice = FilteredOffices[0];
                    }
                }
                OnNotifyPropertyChanged("HasValidZone");
            }
            base.OnNotifyPropertyChanged(propertyName);
        }
    }
}
