/*
 * Holds the traffic change report's filter choices, storing each one through the base class's
 * GetValue and SetValue keyed by property name. HasValidOrganization is computed from
 * SelectedOrganization, so its setter raises that notification by hand. The
 * OnNotifyPropertyChanged override makes an organization change cascade: the work group is cleared
 * and the work group list is rebuilt from the authorized work groups of the new organization.
 */
namespace Minolin.Time.Silverlight.Report
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Solmevel.Silverlight;
    using Minolin.Time.Silverlight.General;
    using Minolin.Time.Silverlight.General.OrganizationServiceReference;
    using Minolin.Time.Silverlight.General.ReportServiceReference;
    using Minolin.Time.Silverlight.General.WorkGroupServiceReference;

    public class TrafficChangeReport : NotifyPropertyChangedBase
    {
        public Organization SelectedOrganization
        {
            get { return GetValue<Organization>("SelectedOrganization"); }
            set
            {
                SetValue("SelectedOrganization", value);
                // HasValidOrganization has no stored value, so bindings learn of its change only
                // through this explicit notification.
                OnNotifyPropertyChanged("HasValidOrganization");
            }
        }
        public WorkGroupInfo SelectedWorkGroup
        {
            get { return GetValue<WorkGroupInfo>("SelectedWorkGroup"); }
            set { SetValue("SelectedWorkGroup", value); }
        }
        public ReportTemplateInfo SelectedReportTemplate
        {
            get { return GetValue<ReportTemplateInfo>("SelectedReportTemplate"); }
            set { SetValue("SelectedReportTemplate", value); }
        }
        public DateTime? FromDate
        {
            get { return GetValue<DateTime?>("FromDate"); }
            set { SetValue("FromDate", value); }
        }
        public DateTime? ToDate
        {
            get { return GetValue<DateTime?>("ToDate"); }
            set { SetValue("ToDate", value); }
        }
        public Byte? TrafficChangeTypeID
        {
            get { return GetValue<Byte?>("TrafficChangeTypeID"); }
            set { SetValue("TrafficChangeTypeID", value); }
        }
        public String PersonelCode
        {
            get { return GetValue<String>("PersonelCode"); }
            set { SetValue("PersonelCode", value); }
        }
        public List<WorkGroupInfo> FilteredWorkGroups
        {
            get { return GetValue<List<WorkGroupInfo>>("FilteredWorkGroups"); }
            set { SetValue("FilteredWorkGroups", value); }
        }
        public ObservableCollection<ReportTemplateInfo> FilteredReportTemplates
        {
            get { return GetValue<ObservableCollection<ReportTemplateInfo>>("FilteredReportTemplates"); }
            set { SetValue("FilteredReportTemplates", value); }
        }

        public Boolean HasValidOrganization
        {
            // Computed on each read; a null organization gives false.
            get { return SelectedOrganization != null; }
        }

        public Boolean IsGregorian
        {
            get { return GetValue<Boolean>("IsGregorian"); }
            set { SetValue("IsGregorian", value); }
        }

        protected override void OnNotifyPropertyChanged(string propertyName)
        {
            // The base notification is raised first, and the dependent properties are reset
            // afterwards.
            base.OnNotifyPropertyChanged(propertyName);
            if (propertyName == "SelectedOrganization")
            {
                // The old work group may belong to another organization, so it is cleared and the
                // list emptied before a new list is built.
                SelectedWorkGroup = null;
                FilteredWorkGroups = null;
                // With no organization, both stay null and there is nothing to choose.
                if (SelectedOrganization != null)
                {
                    // Keeps only authorized work groups whose OrganizationID matches, so
                    // organization 5 keeps just the groups tagged 5. ToList builds a new list, so
                    // the property receives a fresh value.
                    FilteredWorkGroups = GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == SelectedOrganization.OrganizationID).ToList();
                }
            }
        }
    }
}
