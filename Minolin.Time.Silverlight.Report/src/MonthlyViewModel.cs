/*
 * Holds the filter state bound to the monthly report dialog. Each stored value sits behind
 * GetValue/SetValue calls keyed by its property name. The window listens for those names to
 * cascade organization, zone and office choices. Two read-only flags are derived from the role and
 * the current selection. Those flags cannot notify themselves, so they are raised explicitly: one
 * by the organization setter and one by the window through OnNotify.
 */
using System.Collections.Generic;
using Solmevel.Silverlight;
using Minolin.Time.Silverlight.General;
using ReportServiceReference = Minolin.Time.Silverlight.General.ReportServiceReference;
using WorkGroupServiceReference = Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using OrganizationServiceReference = Minolin.Time.Silverlight.General.OrganizationServiceReference;
using System.Collections.ObjectModel;
using Solmevel.Silverlight.Localization;

namespace Minolin.Time.Silverlight.Report
{
    public class MonthlyViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Sets the defaults: coefficient on and the year taken from ShamsiDate.Today. A user with
        /// RoleID 1 is locked to their own personnel code, which disables the personnel field. Any
        /// other role may type a code freely.
        /// </summary>
        public MonthlyViewModel()
        {
            HasCoeficient = true;
            YearID = ShamsiDate.Today.Year;
            if (GlobalData.CurrentUser.RoleID == 1)
            {
                PersonelCode = GlobalData.CurrentUser.PersonelCode;
                PersonelEnable = false;
            }
            else
            {
                PersonelEnable = true;
            }
        }

        public OrganizationServiceReference.Organization SelectedOrganization
        {
            get { return GetValue<OrganizationServiceReference.Organization>("SelectedOrganization"); }
            set
            {
                SetValue<OrganizationServiceReference.Organization>("SelectedOrganization", value);
                // HasValidOrganization depends on this value, so the view is told to re-read it
                // whenever the organization changes.
                OnNotifyPropertyChanged("HasValidOrganization");
            }
        }

        public WorkGroupServiceReference.WorkGroupInfo SelectedWorkGroup
        {
            get { return GetValue<WorkGroupServiceReference.WorkGroupInfo>("SelectedWorkGroup"); }
            set { SetValue<WorkGroupServiceReference.WorkGroupInfo>("SelectedWorkGroup", value); }
        }
        public OrganizationServiceReference.Office SelectedOffice
        {
            get { return GetValue<OrganizationServiceReference.Office>("SelectedOffice"); }
            set { SetValue<OrganizationServiceReference.Office>("SelectedOffice", value); }
        }

        public ReportServiceReference.ReportTemplateInfo SelectedReportTemplate
        {
            get { return GetValue<ReportServiceReference.ReportTemplateInfo>("SelectedReportTemplate"); }
            set { SetValue<ReportServiceReference.ReportTemplateInfo>("SelectedReportTemplate", value); }
        }
        public OrganizationServiceReference.Zone SelectedZone
        {
            get { return GetValue<OrganizationServiceReference.Zone>("SelectedZone"); }
            set { SetValue<OrganizationServiceReference.Zone>("SelectedZone", value); }
        }

        public string PersonelCode
        {
            get { return GetValue<string>("PersonelCode"); }
            set { SetValue<string>("PersonelCode", value); }
        }
        /// <summary>
        /// Null until the user chooses a month. Both the OK and export validation reject a report
        /// while it is null.
        /// </summary>
        public byte? MonthID
        {
            get { return GetValue<byte?>("MonthID"); }
            set { SetValue<byte?>("MonthID", value); }
        }

        /// <summary>
        /// Paired with MonthID when the window converts a month into its from and to dates.
        /// </summary>
        public int YearID
        {
            get { return GetValue<int>("YearID"); }
            set { SetValue<int>("YearID", value); }
        }

        public List<WorkGroupServiceReference.WorkGroupInfo> FilteredWorkGroups
        {
            get { return GetValue<List<WorkGroupServiceReference.WorkGroupInfo>>("FilteredWorkGroups"); }
            set { SetValue<List<WorkGroupServiceReference.WorkGroupInfo>>("FilteredWorkGroups", value); }
        }
        public List<OrganizationServiceReference.Office> FilteredOffices
        {
            get { return GetValue<List<OrganizationServiceReference.Office>>("FilteredOffices"); }
            set { SetValue<List<OrganizationServiceReference.Office>>("FilteredOffices", value); }
        }
        public List<OrganizationServiceReference.Zone> FilteredZones
        {
            get { return GetValue<List<OrganizationServiceReference.Zone>>("FilteredZones"); }
            set { SetValue<List<OrganizationServiceReference.Zone>>("FilteredZones", value); }
        }

        public ObservableCollection<ReportServiceReference.ReportTemplateInfo> FilteredReportTemplates
        {
            get { return GetValue<ObservableCollection<ReportServiceReference.ReportTemplateInfo>>("FilteredReportTemplates"); }
            set { SetValue<ObservableCollection<ReportServiceReference.ReportTemplateInfo>>("FilteredReportTemplates", value); }
        }

        /// <summary>
        /// True only for roles above 1 with an organization selected. Role 1 always gets false,
        /// whatever the selection.
        /// </summary>
        public bool HasValidOrganization
        {
            get { return GlobalData.CurrentUser.RoleID > 1 && SelectedOrganization != null; }
        }
        /// <summary>
        /// Same role rule as HasValidOrganization, applied to the zone. It is refreshed by the
        /// window calling OnNotify after a zone change, not by a setter here.
        /// </summary>
        public bool HasValidZone
        {
            get { return GlobalData.CurrentUser.RoleID > 1 && SelectedZone != null; }
        }
        public bool PersonelEnable
        {
            get { return GetValue<bool>("PersonelEnable"); }
            set { SetValue<bool>("PersonelEnable", value); }
        }
        public bool HasCoeficient
        {
            get { return GetValue<bool>("HasCoeficient"); }
            set { SetValue<bool>("HasCoeficient", value); }
        }
        public bool AdjustOverLack
        {
            get { return GetValue<bool>("AdjustOverLack"); }
            set { SetValue<bool>("AdjustOverLack", value); }
        }
        public bool IsGregorian
        {
            get { return GetValue<bool>("IsGregorian"); }
            set { SetValue<bool>("IsGregorian", value); }
        }
        /// <summary>
        /// Public access to OnNotifyPropertyChanged, so the window can raise change notifications
        /// for computed properties such as HasValidZone.
        /// </summary>
        public void OnNotify(string propertyName)
        {
            OnNotifyPropertyChanged(propertyName);
        }

    }
}
