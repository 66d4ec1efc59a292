/*
 * Collects filters for a personnel report, loads the report's templates from the report service
 * when the window opens, and on OK turns the chosen filters into report conditions that the host
 * page posts. PersonelReport is the bound view model. Changing its organization clears the
 * dependent office, work group and position choices and rebuilds their lists from the authorized
 * data in GlobalData. The OK handler serializes the conditions together with the user's token,
 * calendar and culture settings into a hidden page field and then submits the page form.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Minolin.Time.Silverlight.General;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General.ReportServiceReference;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using System.Windows.Browser;

namespace Minolin.Time.Silverlight.Report
{
    public partial class PersonnelReportChildWindow : ChildWindow
    {
        /// <summary>
        /// The completion handler is attached once in the constructor, so every template request
        /// made through this client reaches that single handler.
        /// </summary>
        private ReportServiceClient prvReportClient = new ReportServiceClient();
        /// <summary>
        /// Fixed report identifier sent with the template request, so the window only ever lists
        /// templates for this one report.
        /// </summary>
        private const int prvReportID = 1;
        private PersonelReport prvPersonelReport;

        public PersonnelReportChildWindow()
        {
            InitializeComponent();
            // Subscribed before ChildWindow_Loaded starts the async call, so the result cannot
            // arrive unhandled.
            prvReportClient.GetReportTemplateInfoByReportCompleted += new EventHandler<GetReportTemplateInfoByReportCompletedEventArgs>(prvReportClient_GetReportTemplateInfoByReportCompleted);
            // The view model's constructor already selects the first authorized organization, so
            // the office, work group and position lists are filled before binding starts.
            prvPersonelReport = new PersonelReport();
            prvPersonelReport.PropertyChanged += new PropertyChangedEventHandler(PrvPersonelReport_PropertyChanged);
            DataContext = prvPersonelReport;
        }

        private void PrvPersonelReport_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The busy indicator stays up until the completion handler hides it, whether the call
            // succeeds or fails.
            uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
            prvReportClient.GetReportTemplateInfoByReportAsync(General.GlobalData.CurrentUser.Token,prvReportID);

        }

        private void prvReportClient_GetReportTemplateInfoByReportCompleted(object sender, GetReportTemplateInfoByReportCompletedEventArgs e)
        {
            // Hidden before any branch runs, so it clears on success, on the fetch-failure case
            // and on connection errors alike.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // A single template whose ReportTemplateID is -1 is treated as the service's
                // failure reply and produces the fetch message instead of a template list.
                if (e.Result.Count ==1 && e.Result[0].ReportTemplateID==-1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException, null);
                }
                else
                {
                    // With two or more templates the user picks one. An empty list selects
                    // nothing, so OK later fails validation for the missing template.
                    prvPersonelReport.FilteredReportTemplates = e.Result;
                    if (e.Result.Count == 1)
                    {
                        // Exactly one template is selected automatically. For example, a reply of
                        // [T] sets SelectedReportTemplate to T with no user action.
                        prvPersonelReport.SelectedReportTemplate = prvPersonelReport.FilteredReportTemplates.First();
                    }
                }
            }
            else
            {
                // e.Result is only read in the success branch. A call error just shows the
                // connection message and leaves the lists unchanged.
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError, null);
            }
        }

        private void uxOutputLayoutHyperlinkButton_Click(object sender, RoutedEventArgs e)
        {

        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the ChildWindow.
            DialogResult = false;
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // All missing fields are gathered first, so the summary shows both messages together
            // rather than one per click.
            List<string> lstError = new List<string>();
            if (prvPersonelReport.SelectedOrganization == null)
            {
                lstError.Add(TextResource.Resources.PleaseSelectOrganization);
            }
           
            if (prvPersonelReport.SelectedReportTemplate == null)
            {
                lstError.Add(TextResource.Resources.PleaseSelectReportTemplate);
            }
           
            if (lstError.Count > 0)
            {
                // Nothing is built or posted while any error exists.
                uxValidationSummary.Show(lstError.ToArray());
            }
            else
            {
                // The organization condition is always added first, because validation above
                // guarantees SelectedOrganization is set. Every other filter adds a condition only
                // when it has a value, so an unset filter does not narrow the report.
                List<ReportCondition> lstConditions = new List<ReportCondition>();
                lstConditions.Add(new ReportCondition { OutputID = 20, Type = ConditionType.using_equal_comparer_final, ConditionValue = prvPersonelReport.SelectedOrganization.OrganizationID });
                if (prvPersonelReport.SelectedOffice != null)
                {
                    lstConditions.Add(new ReportCondition { OutputID = 22, Type = ConditionType.using_equal_comparer_final, ConditionValue = prvPersonelReport.SelectedOffice.OfficeID });
                }
                if (prvPersonelReport.SelectedWorkGroup != null)
                {
                    lstConditions.Add(new ReportCondition { OutputID = 21, Type = ConditionType.using_equal_comparer_final, ConditionValue = prvPersonelReport.SelectedWorkGroup.WorkGroupID });
                }
                if (prvPersonelReport.PositionID != null)
                {
                    lstConditions.Add(new ReportCondition { OutputID = 24, Type = ConditionType.using_equal_comparer_final, ConditionValue = prvPersonelReport.PositionID});
                }
                if (prvPersonelReport.Gender != null)
                {
                    lstConditions.Add(new ReportCondition { OutputID = 107, Type = ConditionType.using_equal_comparer_final, ConditionValue = prvPersonelReport.Gender });
                }
                if (prvPersonelReport.MaritalStatusID != null)
                {
                    lstConditions.Add(new ReportCondition { OutputID = 108, Type = ConditionType.using_equal_comparer_final, ConditionValue = prvPersonelReport.MaritalStatusID });
                }
                if (prvPersonelReport.BodyStatusID != null)
                {
                    lstConditions.Add(new ReportCondition { OutputID = 109, Type = ConditionType.using_equal_comparer_final, ConditionValue = prvPersonelReport.BodyStatusID });
                }
                if (prvPersonelReport.EmploymentTypeID != null)
                {
                    lstConditions.Add(new ReportCondition { OutputID = 31, Type = ConditionType.using_equal_comparer_final, ConditionValue = prvPersonelReport.EmploymentTypeID });
                }
                if (prvPersonelReport.FromDate != null)
                {
                    // FromDate and ToDate share OutputID 116, one with the greater comparer and
                    // one with the less comparer, so together they bound one field from both
                    // sides.
                    lstConditions.Add(new ReportCondition { OutputID = 116, Type = ConditionType.using_greater_comparer_final, ConditionValue = prvPersonelReport.FromDate });
                }
                if (prvPersonelReport.ToDate != null)
                {
                    // The bound is moved to the start of the following day so the whole end day
                    // counts. For example, a ToDate of the 10th becomes "less than the 11th
                    // 00:00", which keeps times late on the 10th.
                    lstConditions.Add(new ReportCondition { OutputID = 116, Type = ConditionType.using_less_comparer_final, ConditionValue = prvPersonelReport.ToDate.Value.AddDays(1) });
                }
                if (prvPersonelReport.EmploymentStatusID != null)
                {
                    // Employment status and user status use the negative OutputIDs -1 and -2
                    // rather than positive ones like the other filters.
                    lstConditions.Add(new ReportCondition { OutputID = -1, Type = ConditionType.using_equal_comparer_final, ConditionValue = prvPersonelReport.EmploymentStatusID.Value });
                }
                if (prvPersonelReport.UserStatusID != null)
                {
                    lstConditions.Add(new ReportCondition { OutputID = -2, Type = ConditionType.using_equal_comparer_final, ConditionValue = prvPersonelReport.UserStatusID.Value });
                }

                // IsIndividual is false for this report. FullName joins the current user's first
                // and last names with one space, e.g. "Ann Lee".
                ReportParam reportParam = new ReportParam
                {
                    ReportTemplateInfo = prvPersonelReport.SelectedReportTemplate,
                    Conditions = lstConditions.ToObservableCollection(),
                    Token = General.GlobalData.CurrentUser.Token,
                    IsIndividual = false
                    ,IsGregorian = General.GlobalData.IsGregorian
                    ,UICulture = General.GlobalData.UICulture
                     , FullName = string.Format("{0} {1}", General.GlobalData.CurrentUser.FirstName, General.GlobalData.CurrentUser.LastName),
                     
                };
                // The parameter object is serialized to bytes and Base64-encoded into the page
                // element with id "hidden". Then the "reportForm" form is submitted through the
                // browser, and the page carries the request from there.
                HtmlPage.Document.GetElementById("hidden").SetAttribute("value", Convert.ToBase64String(GlobalClass.Serialize(reportParam)));
                ((ScriptObject)HtmlPage.Document.GetElementById("reportForm")).Invoke("submit");
            }
        }
    }

    /// <summary>
    /// View model whose values live in the base class's named store through GetValue and SetValue.
    /// Nullable filters hold null when the user has not chosen anything, and the OK handler skips
    /// those.
    /// </summary>
    public class PersonelReport : Solmevel.Silverlight.NotifyPropertyChangedBase
    {
        public PersonelReport()
        {
            // This requires at least one authorized organization, since index 0 is read without a
            // check.
            SelectedOrganization = GlobalData.AuthorizedOrganizations[0];
        }

        public Organization SelectedOrganization
        {
            get { return GetValue<Organization>("SelectedOrganization"); }
            set
            {
                SetValue<Organization>("SelectedOrganization", value);
                // HasValidOrganization is computed and has no setter that could raise its own
                // change. It is announced here on every organization change so bindings on it
                // refresh.
                OnNotifyPropertyChanged("HasValidOrganization");
            }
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

        public int? PositionID
        {
            get { return GetValue<int?>("PositionID"); }
            set { SetValue<int?>("PositionID", value); }
        }

        public bool? Gender
        {
            get { return GetValue<bool?>("Gender"); }
            set { SetValue<bool?>("Gender", value); }
        }

        public byte? MaritalStatusID
        {
            get { return GetValue<byte?>("MaritalStatusID"); }
            set { SetValue<byte?>("MaritalStatusID", value); }
        }
        
        public byte? EmploymentTypeID
        {
            get { return GetValue<byte?>("EmploymentTypeID"); }
            set { SetValue<byte?>("EmploymentTypeID", value); }
        }

        public byte? BodyStatusID
        {
            get { return GetValue<byte?>("BodyStatusID"); }
            set { SetValue<byte?>("BodyStatusID", value); }
        }

        public DateTime? FromDate
        {
            get { return GetValue<DateTime?>("FromDate"); }
            set { SetValue<DateTime?>("FromDate", value); }
        }

        /// <summary>
        /// Holds the day the user picks. The OK handler, not this property, extends it to the next
        /// day's start.
        /// </summary>
        public DateTime? ToDate
        {
            get { return GetValue<DateTime?>("ToDate"); }
            set { SetValue<DateTime?>("ToDate", value); }
        }

        public int? UserStatusID
        {
            get { return GetValue<int?>("UserStatusID"); }
            set { SetValue<int?>("UserStatusID", value); }
        }

        public int? EmploymentStatusID
        {
            get { return GetValue<int?>("EmploymentStatusID"); }
            set { SetValue<int?>("EmploymentStatusID", value); }
        }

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

        public ObservableCollection<PositionTree> FilteredPositions
        {
            get { return GetValue<ObservableCollection<PositionTree>>("FilteredPositions"); }
            set { SetValue<ObservableCollection<PositionTree>>("FilteredPositions", value); }
        }

        public ObservableCollection<ReportTemplateInfo> FilteredReportTemplates
        {
            get { return GetValue<ObservableCollection<ReportTemplateInfo>>("FilteredReportTemplates"); }
            set { SetValue<ObservableCollection<ReportTemplateInfo>>("FilteredReportTemplates", value); }
        }
       
        /// <summary>
        /// True exactly when an organization is selected. It is derived on each read rather than
        /// stored.
        /// </summary>
        public bool HasValidOrganization
        {
            get
            {
                return SelectedOrganization != null;
            }
        }


        public bool IsGregorian
        {
            get { return GetValue<bool>("IsGregorian"); }
            set { SetValue<bool>("IsGregorian", value); }
        }


        /// <summary>
        /// The base notification runs first so listeners see the organization change before the
        /// dependent values reset. Only the SelectedOrganization name triggers the reset. The
        /// nested setters below raise other names, so this does not recurse.
        /// </summary>
        protected override void OnNotifyPropertyChanged(string propertyName)
        {
            base.OnNotifyPropertyChanged(propertyName);
            if (propertyName == "SelectedOrganization")
            {
                // Old selections are cleared before the lists rebuild, so an office, group or
                // position from the previous organization cannot survive into the new one.
                SelectedWorkGroup = null;
                SelectedOffice = null;
                PositionID = null;

                // The lists become null, not empty, when no organization is selected, and they
                // stay null in that case.
                FilteredOffices = null;
                FilteredPositions = null;
                FilteredWorkGroups = null;
                if (SelectedOrganization != null)
                {

                    // An office is kept if any authorized zone has both this organization and the
                    // office's ZoneID. For example, with organization 5 and zones {Z1 in 5, Z2 in
                    // 7}, offices in Z1 stay and offices in Z2 drop.
                    FilteredOffices =
                       GlobalData.AuthorizedOffices.Where(n => GlobalData.AuthorizedZones.Any(m => m.OrganizationID == SelectedOrganization.OrganizationID && m.ZoneID == n.ZoneID)).ToList();

                    FilteredWorkGroups =
                       GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == SelectedOrganization.OrganizationID).ToList();

                    FilteredPositions =
                        PositionTree.GetPositionTree(GlobalData.AuthorizedPositions, SelectedOrganization.OrganizationID);

                }

                // A list with exactly one work group selects it automatically. Positions get no
                // such auto-selection.
                if (FilteredWorkGroups != null && FilteredWorkGroups.Count == 1)
                {
                    SelectedWorkGroup = FilteredWorkGroups[0];
                }

                // The same single-entry rule applies to offices. The null check covers the case
                // with no organization, where the lists stayed null.
                if (FilteredOffices != null && FilteredOffices.Count == 1)
                {
                    SelectedOffice = FilteredOffices[0];
                }
            }
        }
    }
}
