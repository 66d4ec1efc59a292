/*
 * View model for a report filter screen that keeps its values through the base class's GetValue
 * and SetValue, keyed by property name. The constructor seeds dates and either the user's own
 * personnel code or the first authorized organization, depending on RoleID. The
 * OnNotifyPropertyChanged override drives a cascade: an organization narrows the authorized zone
 * and work group lists from GlobalData, and a zone narrows the offices. Any narrowed list with
 * exactly one entry is selected automatically, which can chain on down, for example a single zone
 * then a single office.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Solmevel.Silverlight;
using Minolin.Time.TextResource;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Minolin.Time.Silverlight.General.ReportServiceReference;

namespace Minolin.Time.Silverlight.Report
{
    public class ViewModel : NotifyPropertyChangedBase
    {
        #region Constructor

        /// <summary>
        /// ToDate is set to today rather than the end of the range from GetCurrentMonth, so the
        /// default range runs from that start date up to the current day.
        /// </summary>
        public ViewModel()
        {
            HasCoefficient = true;
            EndDateEnabled = true;
            DateTime varFromDate, varToDate;
            GlobalClass.GetCurrentMonth(GlobalData.CurrentUser.OrganizationID, out varFromDate, out varToDate);
            FromDate = varFromDate;
            ToDate = DateTime.Today;
            SelectedDenotativeReportTypeID = 1;
            // A RoleID of 1 locks the personnel code to the current user. Any other role instead
            // needs at least one authorized organization, because an empty list makes index 0
            // throw.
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

        #endregion

        #region eventHandlers

        /// <summary>
        /// The dependent selections are changed before the base call, so their own notifications
        /// are raised before the one for propertyName itself.
        /// </summary>
        protected override void OnNotifyPropertyChanged(string propertyName)
        {
           if (propertyName == "SelectedOrganization")
            {
                // The children are cleared first so that a selection left over from the previous
                // organization cannot stay set. A null organization clears nothing and leaves the
                // filtered lists as they were.
                if (SelectedOrganization != null)
                {
                    SelectedOffice = null;
                    SelectedZone = null;
                    SelectedWorkGroup = null;

                    FilteredWorkGroups =
                       GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == SelectedOrganization.OrganizationID).
                          ToList();
                    FilteredZones =
                       GlobalData.AuthorizedZones.Where(n => n.OrganizationID == SelectedOrganization.OrganizationID).
                          ToList();
                    // With exactly one match the value is picked for the user. This assignment
                    // re-enters this method as SelectedZone and so filters the offices too.
                    if (FilteredZones.Count == 1)
                        SelectedZone = FilteredZones[0];
                    if (FilteredWorkGroups.Count == 1)
                        SelectedWorkGroup = FilteredWorkGroups[0];
                }
            }
            if (propertyName == "SelectedZone")
            {
                // The office is cleared even when the zone becomes null. FilteredOffices keeps the
                // previous zone's list in that case.
                SelectedOffice = null;
                if (SelectedZone != null)
                {
                    FilteredOffices =
                       GlobalData.AuthorizedOffices.Where(n => n.ZoneID == SelectedZone.ZoneID).ToList();
                    if (FilteredOffices.Count == 1)
                        SelectedOffice = FilteredOffices[0];
                }
               // HasValidZone has no stored value, so its change is raised here by hand. The
               // nested call matches no branch and goes straight to the base.
               OnNotifyPropertyChanged("HasValidZone");
            }

            if (propertyName == "SelectedDenotativeReportTypeID")
            {
               // Report type 2 turns off the end date, and any other value turns it back on. The
               // constructor's value of 1 leaves it enabled.
               EndDateEnabled = SelectedDenotativeReportTypeID != 2;
            }
            base.OnNotifyPropertyChanged(propertyName);
        }

        #endregion

        #region properties

        public Organization SelectedOrganization
        {
            get { return GetValue<Organization>("SelectedOrganization"); }
            set
            {
                // Besides storing the value, the setter raises HasValidOrganization, which is
                // computed and has no stored value of its own.
                SetValue("SelectedOrganization", value);
                OnNotifyPropertyChanged("HasValidOrganization");
            }
        }

        public Title SelectedTitle
        {
            get { return GetValue<Title>("SelectedTitle"); }
            set { SetValue("SelectedTitle", value); }
        }

        public WorkGroupInfo SelectedWorkGroup
        {
            get { return GetValue<WorkGroupInfo>("SelectedWorkGroup"); }
            set { SetValue("SelectedWorkGroup", value); }
        }

        public Office SelectedOffice
        {
            get { return GetValue<Office>("SelectedOffice"); }
            set
            {
                SetValue("SelectedOffice", value);
            }
        }

        public Zone SelectedZone
        {
            get { return GetValue<Zone>("SelectedZone"); }
            set
            {

                SetValue("SelectedZone", value);
            }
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

        public DateTime? FromTime
        {
            get { return GetValue<DateTime?>("FromTime"); }
            set { SetValue("FromTime", value); }
        }

        public DateTime? ToTime
        {
            get { return GetValue<DateTime?>("ToTime"); }
            set { SetValue("ToTime", value); }
        }

        public string PersonelCode
        {
            get { return GetValue<string>("PersonelCode"); }
            set { SetValue("PersonelCode", value); }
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

        public ObservableCollection<ReportTemplateInfo> FilteredReportTemplates
        {
           get { return GetValue<ObservableCollection<ReportTemplateInfo>>("FilteredReportTemplates"); }
           set { SetValue("FilteredReportTemplates", value); }
        }

        public bool HasValidOrganization
        {
            // This is false whenever RoleID is 1 or below, whatever is selected. That matches the
            // constructor, which sets no organization for RoleID 1.
            get { return GlobalData.CurrentUser.RoleID > 1 && (SelectedOrganization != null); }
        }

        public bool PersonelEnable
        {
            get { return GetValue<bool>("PersonelEnable"); }
            set { SetValue("PersonelEnable", value); }
        }
        public bool HasValidZone
        {
            // This follows the same rule as HasValidOrganization but for the zone. It is refreshed
            // from the SelectedZone branch of OnNotifyPropertyChanged.
            get { return GlobalData.CurrentUser.RoleID > 1 && (SelectedZone != null); }
        }

        public bool HasCoefficient
        {
            get { return GetValue<bool>("HasCoefficient"); }
            set { SetValue("HasCoefficient", value); }
        }

        public bool EndDateEnabled
        {
           get { return GetValue<bool>("EndDateEnabled"); }
           set { SetValue("EndDateEnabled", value); }
        }
        public bool IsGregorian
        {
            get { return GetValue<bool>("IsGregorian"); }
            set { SetValue("IsGregorian", value); }
        }
        /// <summary>
        /// This is read by the override to set EndDateEnabled. Only the value 2 changes that
        /// outcome.
        /// </summary>
        public int SelectedDenotativeReportTypeID
        {
           get { return GetValue<int>("SelectedDenotativeReportTypeID"); }
           set { SetValue("SelectedDenotativeReportTypeID", value); }
        }

        #endregion
    }
}
