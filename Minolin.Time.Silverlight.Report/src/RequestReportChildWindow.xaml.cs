/*
 * Lets the user pick a report template and filter requests by organization, people, request type,
 * status and two date ranges, then sends the report request through the hosting web page. When the
 * window loads, it fetches the template list from the report service, and the reply fills the view
 * model. The view model is the window's DataContext, and the user-search buttons write the chosen
 * personnel codes into it. On OK, the handler checks the date ranges and that a template is
 * chosen. It then packs the view model's values into a serialized, Base64-encoded parameter object
 * and posts it with a page form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General.ReportServiceReference;
using System.Windows.Browser;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.Controls;

namespace Minolin.Time.Silverlight.Report
{
    public partial class RequestReportChildWindow : ChildWindow
    {
        /// <summary>
        /// Shared by every handler here: created once in the constructor, bound as DataContext, and
        /// read back when the request is built.
        /// </summary>
        private RequestReportViewModel prvViewModel;
        private const int prvReportID = 7;
        /// <summary>
        /// Created in ChildWindow_Loaded rather than in the constructor, which is also where its
        /// completion handler is attached.
        /// </summary>
        private ReportServiceClient prvReportClient;

        public RequestReportChildWindow()
        {
            InitializeComponent();
            prvViewModel = new RequestReportViewModel();
            prvViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(PrvViewModel_PropertyChanged);
            // Setting the view model as DataContext lets the XAML bindings read and write its
            // properties directly.
            DataContext = prvViewModel;
        }

        private void PrvViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The completion handler is subscribed before the async call starts, so the reply
            // can't be missed.
            prvReportClient = new ReportServiceClient();
            prvReportClient.GetReportTemplateInfoByReportCompleted += PrvReportClient_GetReportTemplateInfoByReportCompleted ;
            uxBusyIndicator.Show(TextResource.Resources.LoadingData);
            // Calls the service with the user's token and report ID 8. The result arrives later in
            // PrvReportClient_GetReportTemplateInfoByReportCompleted.
            prvReportClient.GetReportTemplateInfoByReportAsync(GlobalData.CurrentUser.Token, 8);
        }

        private void PrvReportClient_GetReportTemplateInfoByReportCompleted(object sender, GetReportTemplateInfoByReportCompletedEventArgs e)
        {
            // Hides the busy indicator before any branch, so it is cleared on success, on a
            // service-reported failure and on a connection error alike.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // The code treats a reply holding exactly one template whose ID is -1 as a fetch
                // failure, not as a real template.
                if (e.Result.Count == 1 && e.Result[0].ReportTemplateID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    prvViewModel.FilteredReportTemplates = e.Result;
                    // When only one template comes back, it is selected at once, so the user need
                    // not pick it and the OK check for a missing template passes.
                    if (e.Result.Count == 1)
                    {
                        prvViewModel.SelectedReportTemplate = prvViewModel.FilteredReportTemplates.First();
                    }
                }
            }
            else {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the ChildWindow and reports the result to whoever opened
            // it.
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void uxRequesterSearchButton_Click(object sender, RoutedEventArgs e)
        {
            // The callback receives the chosen user, or null when nothing was chosen. In that case
            // the existing personnel code stays as it was. The search and Registerer handlers
            // below follow the same pattern.
            UserAdvanceSearch.Show((n) =>
            {
                if (n != null)
                {
                    prvViewModel.RequesterPersonnelCode = n.PersonelCode;
                }
            });
        }

        private void uxRegistererSearchButton_Click(object sender, RoutedEventArgs e)
        {
            UserAdvanceSearch.Show((n) =>
            {
                if (n != null)
                {
                    prvViewModel.RegistererPersonnelCode = n.PersonelCode;
                }
            });
        }

        private void uxVerifierSearchButton_Click(object sender, RoutedEventArgs e)
        {
            UserAdvanceSearch.Show((n) =>
            {
                if (n != null)
                {
                    prvViewModel.VerifierPersonnelCode = n.PersonelCode;
                }
            });
        }

        private void uxExportButton_Click(object sender, RoutedEventArgs e)
        {

        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // Collects all validation messages first, so the user sees every problem at once
            // instead of one per click.
            List<string> lstError = new List<string>();
            // A range is checked only when both ends are set. Leaving either date empty means that
            // bound is open and is never an error. For example, From 10 and To 5 fails, but From
            // 10 with no To passes.
            if (prvViewModel.FromRequestRegisterDate != null && prvViewModel.ToRequestRegisterDate != null && prvViewModel.FromRequestRegisterDate > prvViewModel.ToRequestRegisterDate)
            {
                lstError.Add(TextResource.Resources.InvalidRengeDate);
            }
            // The start-date range gets the same check and the same message. If both ranges are
            // reversed, the summary shows that message twice.
            if (prvViewModel.FromRequestStartDate !=  null && prvViewModel.ToRequestStartDate != null&& prvViewModel.FromRequestStartDate > prvViewModel.ToRequestStartDate)
            {
                lstError.Add(TextResource.Resources.InvalidRengeDate);
            }
            if(prvViewModel.SelectedReportTemplate == null)
            {
                lstError.Add(TextResource.Resources.PleaseSelectReportTemplate);
            }
            if (lstError.Count > 0)
            {
                uxValidationSummary.Show(lstError.ToArray());
            }
            else
            {
                
                // Each filter becomes one condition keyed by OutputID, and an unset filter is sent
                // as a null ConditionValue rather than left out. The casts to nullable types give
                // each conditional expression a type that null fits. IDs 5 and 6 hold the
                // start-date range, and 8 and 9 hold the register-date range.
                ObservableCollection<ReportCondition> conds = 
                    new ObservableCollection<ReportCondition>() { 
                    new ReportCondition() {OutputID=1,Type=ConditionType.SqlFunction,ConditionValue=prvViewModel.SelectedOrganization==null?null:(byte?)prvViewModel.SelectedOrganization.OrganizationID},
                    new ReportCondition() {OutputID=2,Type=ConditionType.SqlFunction,ConditionValue=prvViewModel.RequesterPersonnelCode==null?null:prvViewModel.RequesterPersonnelCode}, 
                     new ReportCondition() {OutputID=3,Type=ConditionType.SqlFunction,ConditionValue=prvViewModel.RegistererPersonnelCode==null?null:prvViewModel.RegistererPersonnelCode},
                    new ReportCondition() {OutputID=4,Type=ConditionType.SqlFunction,ConditionValue=prvViewModel.VerifierPersonnelCode==null?null:prvViewModel.VerifierPersonnelCode},
                    new ReportCondition() {OutputID=7,Type=ConditionType.SqlFunction,ConditionValue=prvViewModel.SelectedRequestType==null?null:(int?)prvViewModel.SelectedRequestType.RequestTypeID},
                    new ReportCondition() {OutputID=5,Type=ConditionType.SqlFunction,ConditionValue=prvViewModel.FromRequestStartDate==null?null:(DateTime?)prvViewModel.FromRequestStartDate.Value},
                    new ReportCondition() {OutputID=6,Type=ConditionType.SqlFunction,ConditionValue=prvViewModel.ToRequestStartDate==null?null:(DateTime?)prvViewModel.ToRequestStartDate.Value},
                    new ReportCondition() {OutputID=8,Type=ConditionType.SqlFunction,ConditionValue=prvViewModel.FromRequestRegisterDate==null?null:(DateTime?)prvViewModel.FromRequestRegisterDate.Value},
                    new ReportCondition() {OutputID=9,Type=ConditionType.SqlFunction,ConditionValue=prvViewModel.ToRequestRegisterDate==null?null:(DateTime?)prvViewModel.ToRequestRegisterDate.Value},
                    new ReportCondition() {OutputID=10,Type=ConditionType.SqlFunction,ConditionValue=prvViewModel.SelectedRequestStatus ==null?null:(int?)prvViewModel.SelectedRequestStatus.ID},
                };
                // Carries the chosen template, the conditions and the current user's token,
                // calendar choice, display name and UI culture. IsIndividual is fixed to false
                // here.
                ReportParam param = new ReportParam()
                {
                    ReportTemplateInfo = prvViewModel.SelectedReportTemplate,
                    Conditions = conds.ToObservableCollection(),
                    Token = GlobalData.CurrentUser.Token,
                    IsIndividual = false,
                    IsGregorian = GlobalData.IsGregorian,
                    FullName = String.Format("{0} {1}", GlobalData.CurrentUser.FirstName, GlobalData.CurrentUser.LastName),
                    UICulture = GlobalData.UICulture,
                };
                // Serializes the parameters, Base64-encodes them into the page element with id
                // "hidden", and then calls submit on the page form "reportForm". Both elements
                // must exist in the hosting HTML, or GetElementById has nothing to act on.
                HtmlPage.Document.GetElementById("hidden").SetAttribute("value", Convert.ToBase64String(GlobalClass.Serialize(param)));
                ((ScriptObject)HtmlPage.Document.GetElementById("reportForm")).Invoke("submit");
            }  
        }
    }

    /// <summary>
    /// Holds the dialog's filter state for binding. Each property reads and writes through the base
    /// class's named GetValue/SetValue, keyed by the property name.
    /// </summary>
    public class RequestReportViewModel : Solmevel.Silverlight.NotifyPropertyChangedBase
    {
        public RequestReportViewModel()
        {
            // Builds a flattened list for display: each root type is followed by its direct
            // children. For example, roots A(1) and B(2) plus C with parent 1 give [A, C, B].
            // Types whose parent is itself a child are not added.
            var rootRequestTypes = GlobalData.RequestTypes.Where(n => n.ParentID == null);
            FilteredRequestTypes = new List<General.RequestServiceReference.RequestType>();
            foreach (var item in rootRequestTypes)
            {
                FilteredRequestTypes.Add(item);
                FilteredRequestTypes.AddRange(GlobalData.RequestTypes.Where(n => n.ParentID == item.RequestTypeID));
            }
            // When the user is authorized for exactly one organization, it is preselected. This
            // goes through the setter, so HasValidOrganization is also notified.
            if (GlobalData.AuthorizedOrganizations.Count == 1)
            {
                SelectedOrganization = GlobalData.AuthorizedOrganizations.First();
            }
            // For role ID 1, the requester is fixed to the current user and the field is disabled.
            // Any other role gets an editable, initially empty requester.
            if (GlobalData.CurrentUser.RoleID == 1)
            {
                RequesterPersonnelCode = GlobalData.CurrentUser.PersonelCode;
                RequesterPersonnelCodeEnabled = false;
            }
            else
            {
                RequesterPersonnelCodeEnabled = true;
            }
        }
        public Minolin.Time.Silverlight.General.OrganizationServiceReference.Organization SelectedOrganization
        {
            get { return GetValue<Minolin.Time.Silverlight.General.OrganizationServiceReference.Organization>("SelectedOrganization"); }
            set
            {
                SetValue<Minolin.Time.Silverlight.General.OrganizationServiceReference.Organization>("SelectedOrganization", value);
                // HasValidOrganization is computed from this property and has no stored value of
                // its own, so its change notification is raised here by hand.
                this.OnNotifyPropertyChanged("HasValidOrganization");
            }
        }
        public ObservableCollection<General.ReportServiceReference.ReportTemplateInfo> FilteredReportTemplates
        {
            get { return GetValue<ObservableCollection<General.ReportServiceReference.ReportTemplateInfo>>("FilteredReportTemplates"); }
            set { SetValue<ObservableCollection<General.ReportServiceReference.ReportTemplateInfo>>("FilteredReportTemplates", value); }
        }

        public ReportTemplateInfo SelectedReportTemplate
        {
            get { return GetValue<General.ReportServiceReference.ReportTemplateInfo>("SelectedReportTemplate"); }
            set { SetValue<General.ReportServiceReference.ReportTemplateInfo>("SelectedReportTemplate", value); }
        }
        public List<Minolin.Time.Silverlight.General.RequestServiceReference.RequestType> FilteredRequestTypes
        {
            get { return GetValue<List<Minolin.Time.Silverlight.General.RequestServiceReference.RequestType>>("FilteredRequestTypes"); }
            set { SetValue<List<Minolin.Time.Silverlight.General.RequestServiceReference.RequestType>>("FilteredRequestTypes", value); }
        }
        public General.RequestServiceReference.RequestType SelectedRequestType
        {
            get { return GetValue<General.RequestServiceReference.RequestType>("SelectedRequestType"); }
            set { SetValue<General.RequestServiceReference.RequestType>("SelectedRequestType", value); }
        }
        public DateTime? FromRequestStartDate
        {
            get { return GetValue<DateTime?>("FromRequestStartDate"); }
            set { SetValue<DateTime?>("FromRequestStartDate", value); }
        }
        public DateTime? ToRequestStartDate
        {
            get { return GetValue<DateTime?>("ToRequestStartDate"); }
            set { SetValue<DateTime?>("ToRequestStartDate", value); }
        }
        public DateTime? FromRequestRegisterDate
        {
            get { return GetValue<DateTime?>("FromRequestRegisterDate"); }
            set { SetValue<DateTime?>("FromRequestRegisterDate", value); }
        }
        public DateTime? ToRequestRegisterDate
        {
            get { return GetValue<DateTime?>("ToRequestRegisterDate"); }
            set { SetValue<DateTime?>("ToRequestRegisterDate", value); }
        }
        public string RequesterPersonnelCode
        {
            get { return GetValue<string>("RequesterPersonnelCode"); }
            set { SetValue<string>("RequesterPersonnelCode", value); }
        }
        public string RegistererPersonnelCode
        {
            get { return GetValue<string>("RegistererPersonnelCode"); }
            set { SetValue<string>("RegistererPersonnelCode", value); }
        }
        public string VerifierPersonnelCode
        {
            get { return GetValue<string>("VerifierPersonnelCode"); }
            set { SetValue<string>("VerifierPersonnelCode", value); }
        }
        public Solmevel.Silverlight.Markup.NameIDPair SelectedRequestStatus
        {
            get { return GetValue<Solmevel.Silverlight.Markup.NameIDPair>("SelectedRequestStatus"); }
            set { SetValue<Solmevel.Silverlight.Markup.NameIDPair>("SelectedRequestStatus", value); }
        }
        public bool HasValidOrganization
        {
            get 
            { 
                // True only when the role ID is above 1 and an organization is selected. Role 1
                // always yields false, whatever the selection.
                return (GlobalData.CurrentUser.RoleID > 1) && (SelectedOrganization != null); 
            }
        }
        public bool RequesterPersonnelCodeEnabled
        {
            get { return GetValue<bool>("RequesterPersonnelCodeEnabled"); }
            set { SetValue<bool>("RequesterPersonnelCodeEnabled", value); }
        }
        public bool IsGregorian
        {
            get { return GetValue<bool>("IsGregorian"); }
            set { SetValue<bool>("IsGregorian", value); }
        }
        /// <summary>
        /// Lets code outside the class raise a change notification for any named property, for
        /// example a computed one like HasValidOrganization.
        /// </summary>
        public void OnNotify(string propertyName)
        {
            this.OnNotifyPropertyChanged(propertyName);
        }
    }
}
