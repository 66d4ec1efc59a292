/*
 * Shows a traffic change report window that, on load, requests the templates of report 93 and
 * binds a TrafficChangeReport as its DataContext. The template reply is handled as in the group
 * report window: the busy indicator is hidden, a lone template with ID -1 shows a fetch error, and
 * a single real template is selected at once. Choosing an employee through the search fills in the
 * organization and personnel code of the same model.
 */
namespace Minolin.Time.Silverlight.Report
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using Solmevel.Silverlight;
    using Solmevel.Silverlight.Controls;
    using Minolin.Time.Silverlight.General;
    using Minolin.Time.Silverlight.General.ReportServiceReference;
    using Minolin.Time.Silverlight.Controls;
    using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
    using Minolin.Time.Silverlight.General.OrganizationServiceReference;
    using Minolin.Time.Silverlight.General.UserServiceReference;
    public partial class TrafficChangeReportChildWindow : ChildWindow
    {
        /// <summary>
        /// Report identifier sent with the template request.
        /// </summary>
        private const Int32 prvReportID = 93;

        private ReportServiceClient prvReportClient = new ReportServiceClient();
        private TrafficChangeReport prvTrafficChangeReport = new TrafficChangeReport();


        public TrafficChangeReportChildWindow()
        {
            this.InitializeComponent();
            // Subscribed here so the handler exists before ChildWindow_Loaded starts the call.
            this.prvReportClient.GetReportTemplateInfoByReportCompleted += new EventHandler<GetReportTemplateInfoByReportCompletedEventArgs>(prvReportClient_GetReportTemplateInfoByReportCompleted);
            prvTrafficChangeReport.PropertyChanged += PrvTrafficChangeReport_PropertyChanged;
            this.DataContext = prvTrafficChangeReport;
        }

        private void PrvTrafficChangeReport_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.LoadingData);
            // The reply arrives in prvReportClient_GetReportTemplateInfoByReportCompleted, which
            // hides the indicator shown on the previous line.
            this.prvReportClient.GetReportTemplateInfoByReportAsync(GlobalData.CurrentUser.Token, prvReportID);
        }

        private void prvReportClient_GetReportTemplateInfoByReportCompleted(object sender, GetReportTemplateInfoByReportCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // A sole entry with ID -1 marks a failure reported by the server, not a template.
                if (e.Result.Count == 1 && e.Result[0].ReportTemplateID == -1)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                }
                else
                {
                    prvTrafficChangeReport.FilteredReportTemplates = e.Result;
                    // Exactly one template is selected automatically; with more, the user picks.
                    if (e.Result.Count == 1)
                    {
                        prvTrafficChangeReport.SelectedReportTemplate = prvTrafficChangeReport.FilteredReportTemplates.First();
                    }
                }
            }
            else
            {
                // Shown when the call itself failed; e.Result is not touched then.
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            UserAdvanceSearch.Show(selectedOperation);
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void selectedOperation(General.UserServiceReference.UserInfo n)
        {
            // A null employee, or one whose organization is not among the authorized ones, gives
            // null here and leaves the model unchanged.
            var organization = n == null ? null : GlobalData.AuthorizedOrganizations.FirstOrDefault(m => m.OrganizationID == n.OrganizationID);
            if (organization != null)
            {
                // Setting the organization first matters: its change handler clears the work group
                // and rebuilds the work group list. An employee whose organization is not among
                // the authorized ones is ignored.
                this.prvTrafficChangeReport.SelectedOrganization = organization;
                prvTrafficChangeReport.PersonelCode = n.PersonelCode;
            }
        }
    }
}
