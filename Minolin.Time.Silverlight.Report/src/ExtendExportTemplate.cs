/*
 * Holds every choice the export wizard collects (organization, work group, zone and office, output
 * format codes, and either a daily date range or a month and year) as named values read and
 * written through GetValue and SetValue of NotifyPropertyChangedBase. The OnNotifyPropertyChanged
 * override cascades selections: picking an organization clears the dependent choices and refills
 * the work group and zone lists from GlobalData, and picking a zone refills the office list.
 * Computed flags such as HasValidOrganization and IsSeparatorNull are re-announced by the setters
 * of the values they depend on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Markup;
using Solmevel.Silverlight.Localization;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.ReportServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;

namespace Minolin.Time.Silverlight.Report
{
    public class ExtendExportTemplate : NotifyPropertyChangedBase
    {
        #region Constructor

        /// <summary>
        /// Each format name is paired with a 1-based ID by a counter captured in the lambda; ToList
        /// runs the query at once, so IDs follow list order, and names [A, B] become (1, A) and (2,
        /// B). The counter is reset before the second list so time formats also start at 1.
        /// </summary>
        public ExtendExportTemplate(List<string> dateFormatTypes, List<string> timeFormatTypes)
        {
            var i = 1;
            DateFormatTypes = dateFormatTypes.Select(n => new NameIDPair(i++, n)).ToList();


            i = 1;
            TimeFormatTypes = timeFormatTypes.Select(n => new NameIDPair(i++, n)).ToList();
            // The year defaults to the current year taken from ShamsiDate.Today.
            YearID = ShamsiDate.Today.Year;
        }
        #endregion Constructor

        #region Notification Handling
        /// <summary>
        /// Calls the base first, then applies cascades keyed on the same name strings the setters
        /// pass to SetValue; any other property name passes through unchanged.
        /// </summary>
        protected override void OnNotifyPropertyChanged(string propertyName)
        {
            base.OnNotifyPropertyChanged(propertyName);

            if (propertyName == "SelectedOrganization")
            {


                // Dependent selections and lists are cleared before refilling, so no work group or
                // zone from the previous organization stays selected, and a null organization
                // leaves the lists null rather than empty.
                SelectedWorkGroup = null;
                SelectedZone = null;

                FilteredWorkGroups = null;
                FilteredZones = null;

                // Changing organization also sets IsDaily back to true, so the wizard applies its
                // date-range checks again rather than the month check.
                IsDaily = true;

                if (SelectedOrganization != null)
                {
                    // Lists are filtered by OrganizationID from GlobalData's authorized sets and
                    // copied with ToList, so later changes to those sets are not reflected until
                    // the organization changes again.
                    FilteredWorkGroups =
                        GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == SelectedOrganization.OrganizationID).
                            ToList();
                    FilteredZones = GlobalData.AuthorizedZones.Where(n => n.OrganizationID == SelectedOrganization.OrganizationID).ToList();
                }
            }
            if (propertyName == "SelectedZone")
            {
                // Same pattern one level down: the office choice and list are cleared, then
                // refilled by ZoneID when a zone is selected.
                SelectedOffice = null;
                FilteredOffices = null;
                if (SelectedZone != null)
                {
                    FilteredOffices =
                        GlobalData.AuthorizedOffices.Where(n => n.ZoneID == SelectedZone.ZoneID).ToList();

                }

            }
        }
        #endregion Notification Handling

        #region Properties
        /// <summary>
        /// Plain auto-property; unlike the others it is not stored through SetValue and raises no
        /// change notification.
        /// </summary>
        public Int32 ExportTemplateID { get; set; }

        #region SelectedItems

        public Organization SelectedOrganization
        {
            get { return GetValue<Organization>("SelectedOrganization"); }
            set
            {
                // After storing the value, HasValidOrganization is announced so bindings re-read
                // the computed flag.
                SetValue<Organization>("SelectedOrganization", value);

                OnNotifyPropertyChanged("HasValidOrganization");
            }
        }

        public WorkGroupInfo SelectedWorkGroup
        {
            get { return GetValue<WorkGroupInfo>("SelectedWorkGroup"); }
            set { SetValue<WorkGroupInfo>("SelectedWorkGroup", value); }
        }

        public Zone SelectedZone
        {
            get { return GetValue<Zone>("SelectedZone"); }
            set { SetValue<Zone>("SelectedZone", value); }
        }

        public Office SelectedOffice
        {
            get { return GetValue<Office>("SelectedOffice"); }
            set { SetValue<Office>("SelectedOffice", value); }
        }


        #endregion SelectedItems



        #region FormatSetting
        public byte? FieldSeparatorTypeID
        {
            get { return GetValue<byte?>("FieldSeparatorTypeID"); }
            set
            {
                SetValue<byte?>("FieldSeparatorTypeID", value);
                // IsSeparatorNull is computed from this ID, so its change is raised here too.
                OnNotifyPropertyChanged("IsSeparatorNull");
            }
        }


        public byte? RecordSeparatorTypeID
        {
            get { return GetValue<byte?>("RecordSeparatorTypeID"); }
            set { SetValue<byte?>("RecordSeparatorTypeID", value); }
        }

        public int? DateFormatTypeID
        {
            get { return GetValue<int?>("DateFormatTypeID"); }
            set { SetValue<int?>("DateFormatTypeID", value); }
        }

        public int? TimeFormatTypeID
        {
            get { return GetValue<int?>("TimeFormatTypeID"); }
            set { SetValue<int?>("TimeFormatTypeID", value); }
        }

        public bool? PaddingType
        {
            get { return GetValue<bool?>("PaddingType"); }
            set { SetValue<bool?>("PaddingType", value); }
        }

        public byte? PaddingCharID
        {
            get { return GetValue<byte?>("PaddingCharID"); }
            set { SetValue<byte?>("PaddingCharID", value); }
        }
        #endregion FormatSetting



        #region Filterd

        public List<WorkGroupInfo> FilteredWorkGroups
        {
            get { return GetValue<List<WorkGroupInfo>>("FilteredWorkGroups"); }
            set { SetValue<List<WorkGroupInfo>>("FilteredWorkGroups", value); }
        }

        public List<Zone> FilteredZones
        {
            get { return GetValue<List<Zone>>("FilteredZones"); }
            set { SetValue<List<Zone>>("FilteredZones", value); }
        }

        public List<Office> FilteredOffices
        {
            get { return GetValue<List<Office>>("FilteredOffices"); }
            set { SetValue<List<Office>>("FilteredOffices", value); }
        }

        public ObservableCollection<TemplateOutputInfo> OptionalOutputs
        {
            get { return GetValue<ObservableCollection<TemplateOutputInfo>>("OptionalOutputs"); }
            set { SetValue<ObservableCollection<TemplateOutputInfo>>("OptionalOutputs", value); }
        }

        public List<NameIDPair> DateFormatTypes
        {
            get { return GetValue<List<NameIDPair>>("DateFormatTypes"); }
            set { SetValue<List<NameIDPair>>("DateFormatTypes", value); }
        }

        public List<NameIDPair> TimeFormatTypes
        {
            get { return GetValue<List<NameIDPair>>("TimeFormatTypes"); }
            set { SetValue<List<NameIDPair>>("TimeFormatTypes", value); }
        }
        #endregion Filterd
        #region ShamsiDateRange
        public DateTime? ToDate
        {
            get { return GetValue<DateTime?>("ToDate"); }
            set { SetValue<DateTime?>("ToDate", value); }
        }

        public DateTime? FromDate
        {
            get { return GetValue<DateTime?>("FromDate"); }
            set { SetValue<DateTime?>("FromDate", value); }
        }

        /// <summary>
        /// Month and year apply when IsDaily is false; the wizard requires MonthID in that case.
        /// </summary>
        public byte? MonthID
        {
            get { return GetValue<byte?>("MonthID"); }
            set { SetValue<byte?>("MonthID", value); }
        }

        public int? YearID
        {
            get { return GetValue<int?>("YearID"); }
            set { SetValue<int?>("YearID", value); }
        }




        #endregion ShamsiDateRange
        #region Computed Properties

        /// <summary>
        /// Computed from SelectedOrganization and never stored; its change notification comes from
        /// that setter.
        /// </summary>
        public Boolean HasValidOrganization
        {
            get { return SelectedOrganization != null; }

        }

        public Boolean IsSeparatorNull
        {
            // True only when an ID is set and equals 7; a null ID yields false.
            get { return FieldSeparatorTypeID != null && FieldSeparatorTypeID.Value == 7; }
        }

        #region SelectedType
        public Boolean IsDaily
        {
            get { return GetValue<Boolean>("IsDaily"); }
            set { SetValue<Boolean>("IsDaily", value); }
        }

        public Boolean IsMonthly
        {
            get { return GetValue<Boolean>("IsMonthly"); }
            set { SetValue<Boolean>("IsMonthly", value); }
        }

        #endregion SelectedType
        #endregion ComputedProperties
        #endregion Properties


    }
}
