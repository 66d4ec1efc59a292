/*
 * Dialog that collects filters for a log report and hands the request to the hosting web page. On
 * load it fetches the templates for report 3 from the report service and, when exactly one comes
 * back, selects it. The OK button turns each filled-in filter of the LogViewModel into a
 * ReportCondition and packs the conditions, the template and the current user's data into a
 * ReportParam. That ReportParam is submitted through an HTML form rather than through the service
 * client. The search button can fill the personnel code from an advanced user search.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using Solmevel.Silverlight.Controls;
using Minolin.Time.TextResource;
using Minolin.Time.Silverlight.General.ReportServiceReference;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Solmevel.Silverlight;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.Controls;
namespace Minolin.Time.Silverlight.Report
{
    public partial class LogReportChildWindow : ChildWindow
    {
        /// <summary>
        /// Report whose templates populate the template list.
        /// </summary>
        private const int prvReportID = 3;
        private LogViewModel prvLogReport;

        /// <summary>
        /// Owned by this window; its completion handler is attached once in the constructor, before
        /// Loaded can start a request.
        /// </summary>
        private ReportServiceClient prvReportClient = new ReportServiceClient();
        public LogReportChildWindow()
        {
            InitializeComponent();

            this.prvReportClient.GetReportTemplateInfoByReportCompleted += new EventHandler<GetReportTemplateInfoByReportCompletedEventArgs>(prvReportClient_GetReportTemplateInfoByReportCompleted);

            prvLogReport = new LogViewModel();
            prvLogReport.PropertyChanged += PrvLogReport_PropertyChanged;

            this.DataContext = prvLogReport;
        }

        private void PrvLogReport_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The completion handler hides the indicator on every outcome, including a server
            // error.
            this.uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
            this.prvReportClient.GetReportTemplateInfoByReportAsync(GlobalData.CurrentUser.Token, prvReportID);
        }

        private void prvReportClient_GetReportTemplateInfoByReportCompleted(object sender, GetReportTemplateInfoByReportCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // A single template whose ReportTemplateID is -1 is treated as a failure rather
                // than as a real template.
                if (e.Result.Count == 1 && e.Result[0].ReportTemplateID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    prvLogReport.FilteredReportTemplates = e.Result;
                    // When only one template is available it is preselected, so OK can be pressed
                    // without picking one.
                    if (e.Result.Count == 1)
                    {
                        prvLogReport.SelectedReportTemplate = prvLogReport.FilteredReportTemplates.First();
                    }
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            UserAdvanceSearch.Show(n =>
            {
                // A null result leaves the current personnel code unchanged.
                if (n != null)
                {
                    prvLogReport.PersonelCode = n.PersonelCode;
                }
            });
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // A report can only be requested once a template is chosen; otherwise the validation
            // summary shows a prompt and nothing is submitted.
            if (prvLogReport.SelectedReportTemplate == null)
            {
                this.uxValidationSummary.Show(TextResource.Resources.PleaseSelectReportTemplate);
            }
            else
            {
                List<ReportCondition> lstCondition = new List<ReportCondition>();
                // Each filter adds a condition only when it has a value, so an empty form sends an
                // empty condition list.
                if (prvLogReport.EntityID != null)
                {
                    lstCondition.Add(new ReportCondition()
                    {
                        OutputID = 80,
                        Type = ConditionType.Equal,
                        ConditionValue = prvLogReport.EntityID.Value,
                    });
                }
                if (prvLogReport.ActionID != null)
                {
                    lstCondition.Add(new ReportCondition()
                    {
                        OutputID = 81,
                        Type = ConditionType.Equal,
                        ConditionValue = prvLogReport.ActionID.Value,
                    });
                }
                // FromDate is an inclusive lower bound; both date bounds use output 10, so
                // together they form one range.
                if (prvLogReport.FromDate != null)
                {
                    lstCondition.Add(new ReportCondition()
                    {
                        OutputID =  10,
                        Type = ConditionType.GreaterThanOrEqual,
                        ConditionValue = prvLogReport.FromDate.Value,
                    });
                }
                // ToDate is made inclusive by comparing with the start of the next day: a ToDate
                // of day D at midnight becomes a strict upper bound of D+1 at midnight, so records
                // late on D still match.
                if (prvLogReport.ToDate != null)
                {
                    lstCondition.Add(new ReportCondition()
                    {
                        OutputID = 10,
                        Type = ConditionType.LessThan,
                        ConditionValue = prvLogReport.ToDate.Value.AddDays(1),
                    });
                }
                // A code made only of spaces is ignored, but a non-blank code is sent untrimmed.
                if (prvLogReport.PersonelCode != null && prvLogReport.PersonelCode.Trim() != string.Empty)
                {
                    lstCondition.Add(new ReportCondition()
                    {
                        OutputID = 12,
                        Type = ConditionType.Equal,
                        ConditionValue = prvLogReport.PersonelCode,
                    });
                }

                // IsIndividual is false, and FullName is built as first name, a space, then last
                // name of the current user.
                ReportParam reportParam = new ReportParam()
                {
                    ReportTemplateInfo = prvLogReport.SelectedReportTemplate,
                    Conditions = lstCondition.ToObservableCollection(),

                    Token = GlobalData.CurrentUser.Token,
                    IsIndividual = false,
                    IsGregorian = GlobalData.IsGregorian,
                    FullName = string.Format("{0} {1}", GlobalData.CurrentUser.FirstName, GlobalData.CurrentUser.LastName),
                    UICulture = GlobalData.UICulture
                };
                // Base64 turns the serialized bytes into text that the value attribute of the page
                // element with id hidden can hold.
                HtmlPage.Document.GetElementById("hidden").SetAttribute("value", Convert.ToBase64String(GlobalClass.Serialize(reportParam)));

                // Submitting the page's reportForm leaves this window open, since DialogResult is
                // not set here.
                ScriptObject scriptObj = (ScriptObject)HtmlPage.Document.GetElementById("reportForm");
                scriptObj.Invoke("submit");
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the ChildWindow with a false result.
            this.DialogResult = false;
        }
    }
}
