/*
 * Drives a dialog that collects filters for one report and hands them to the hosting page for
 * rendering. On load it asks the report service for the templates of report 2, and it selects the
 * template itself when only one comes back. The view model handles the organization, zone and
 * office cascade. On OK the window validates the selections, turns the month into a date range,
 * and packs eleven numbered conditions plus user and culture data into a ReportParam, which it
 * serializes to Base64 and submits through an HTML form. Cancel closes with a false result, and
 * the search button copies a found user's organization and personnel code into the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using Solmevel.Silverlight.Controls;
using Minolin.Time.TextResource;
using Minolin.Time.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.ReportServiceReference;
using System.ComponentModel;
using Solmevel.Silverlight;


namespace Minolin.Time.Silverlight.Report
{
    public partial class CardexReportChildWindow : ChildWindow
    {
        /// <summary>
        /// Single service client for the window. Its completed handler is attached in the
        /// constructor, so it is in place before ChildWindow_Loaded starts the call.
        /// </summary>
        private ReportServiceClient prvReportClient = new ReportServiceClient();
        /// <summary>
        /// Report identifier sent to the template lookup, so only templates for this report are
        /// offered.
        /// </summary>
        private const int prvReportID = 2;
        private CardexViewModel prvViewModel;
        /// <summary>
        /// Start and end of the chosen month. GetMonthByMonthID writes them during OK, and they are
        /// sent as conditions 5 and 6.
        /// </summary>
        private DateTime prvFromDate;
        private DateTime prvToDate;

        public CardexReportChildWindow()
        {
            InitializeComponent();
            prvReportClient.GetReportTemplateInfoByReportCompleted += prvReportClient_GetReportTemplateInfoByReportCompleted;

            prvViewModel = new CardexViewModel();
            prvViewModel.PropertyChanged += PrvViewModel_PropertyChanged;
            DataContext = prvViewModel;
            // Day status choices come from the DayStatuses resource. Only entries with ID 6 or
            // lower are kept; for example, an entry with ID 7 is removed.
            prvViewModel.FilteredDayStatuses = Solmevel.Silverlight.Markup.ResourceUtility.CreateNameIDPair(this, "DayStatuses");
            prvViewModel.FilteredDayStatuses.RemoveBy(n => n.ID > 6);
        }

        void PrvViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The busy indicator stays up until the completed handler hides it, which happens on
            // success and on error alike.
            uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
            prvReportClient.GetReportTemplateInfoByReportAsync(GlobalData.CurrentUser.Token, prvReportID);
        }

        void prvReportClient_GetReportTemplateInfoByReportCompleted(object sender, GetReportTemplateInfoByReportCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // A single template whose ID is -1 is the service's failure marker. It is reported
                // as a fetch error and is not offered as a choice.
                if (e.Result.Count == 1 && e.Result[0].ReportTemplateID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    prvViewModel.FilteredReportTemplates = e.Result;
                    // With exactly one template the user has nothing to pick, so it is selected
                    // for them.
                    if (e.Result.Count == 1)
                        prvViewModel.SelectedReportTemplate = prvViewModel.FilteredReportTemplates.First();
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            var errors = new List<string>();
            // An organization is required only when no personnel code is given, because a code
            // alone identifies the employee. An empty string counts as no code.
            if (string.IsNullOrEmpty(prvViewModel.PersonelCode) && prvViewModel.SelectedOrganization == null)
            {
                errors.Add(TextResource.Resources.PleaseSelectOrganization);
            }
            if (prvViewModel.SelectedReportTemplate == null)
            {
                errors.Add(TextResource.Resources.PleaseSelectReportTemplate);
            }
            if (prvViewModel.MonthID == null)
            {
                errors.Add(TextResource.Resources.PleaseSelectMonth);
            }
            else
            {
                // Runs only when a month is chosen. The range is filled even if other checks fail,
                // but it is sent only after every check passes.
                GlobalClass.GetMonthByMonthID(GlobalData.CurrentUser.OrganizationID, prvViewModel.MonthID.Value, prvViewModel.YearID, out prvFromDate, out prvToDate);
            }
            // All failed checks are collected first, so the summary lists every problem at once.
            // Nothing is submitted while any problem remains.
            if (errors.Count > 0)
            {
                uxValidationSummary.Show(errors.ToArray());
                return;
            }

            // OutputID numbers the conditions 1 to 11. An unselected organization, office, work
            // group or day status, or an empty personnel code, is sent as null rather than left
            // out, so every slot is present.
            var conditions = new List<ReportCondition>();
            conditions.Add(new ReportCondition { OutputID = 1, Type = ConditionType.String, ConditionValue = prvViewModel.SelectedOrganization != null ? (int?)prvViewModel.SelectedOrganization.OrganizationID : null });
            conditions.Add(new ReportCondition { OutputID = 2, Type = ConditionType.String, ConditionValue = prvViewModel.SelectedOffice != null ? (int?)prvViewModel.SelectedOffice.OfficeID : null });
            conditions.Add(new ReportCondition { OutputID = 3, Type = ConditionType.String, ConditionValue = prvViewModel.SelectedWorkGroup != null ? (int?)prvViewModel.SelectedWorkGroup.WorkGroupID : null });
            conditions.Add(new ReportCondition { OutputID = 4, Type = ConditionType.String, ConditionValue = prvViewModel.PositionID });
            conditions.Add(new ReportCondition { OutputID = 5, Type = ConditionType.String, ConditionValue = prvFromDate });
            conditions.Add(new ReportCondition { OutputID = 6, Type = ConditionType.String, ConditionValue = prvToDate });
            conditions.Add(new ReportCondition { OutputID = 7, Type = ConditionType.String, ConditionValue = string.IsNullOrEmpty(prvViewModel.PersonelCode) ? null : prvViewModel.PersonelCode });
            conditions.Add(new ReportCondition { OutputID = 8, Type = ConditionType.String, ConditionValue = prvViewModel.MonthID.Value });
            conditions.Add(new ReportCondition { OutputID = 9, Type = ConditionType.String, ConditionValue = prvViewModel.YearID });
            conditions.Add(new ReportCondition { OutputID = 10, Type = ConditionType.String, ConditionValue = prvViewModel.SelectedDayStatus != null ? (byte?)prvViewModel.SelectedDayStatus.ID : null });
            // Sent as the checkbox value; the constructor of the view model starts it as true.
            conditions.Add(new ReportCondition { OutputID = 11, Type = ConditionType.String, ConditionValue = prvViewModel.AllEmployeesChecked });

            var reportParam = new ReportParam
            {
                ReportTemplateInfo = prvViewModel.SelectedReportTemplate,
                Conditions = conditions.ToObservableCollection(),
                Token = GlobalData.CurrentUser.Token,
                IsIndividual = false,
                IsGregorian = GlobalData.IsGregorian,
                FullName = string.Format("{0} {1}", GlobalData.CurrentUser.FirstName, GlobalData.CurrentUser.LastName),
                UICulture = GlobalData.UICulture
            };
            // The Base64 payload must be written into the hidden element before the form is
            // submitted, because the form post is what carries it to the page. The dialog stays
            // open afterwards.
            System.Windows.Browser.HtmlPage.Document.GetElementById("hidden").SetAttribute("value", Convert.ToBase64String(GlobalClass.Serialize(reportParam)));
            ((System.Windows.Browser.HtmlElement)System.Windows.Browser.HtmlPage.Document.GetElementById("reportForm")).Invoke("submit");
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            // Only a non-null result from the search changes the view model.
            UserAdvanceSearch.Show(n =>
            {
                if (n != null)
                {
                    // The organization must be set before the code. Selecting a non-null
                    // organization makes the view model clear PersonelCode to empty, which would
                    // wipe the code if it were assigned first. If the user's organization is not
                    // among the authorized ones, FirstOrDefault gives null and no cascade runs.
                    prvViewModel.SelectedOrganization = GlobalData.AuthorizedOrganizations.FirstOrDefault(m => m.OrganizationID == n.OrganizationID);
                    prvViewModel.PersonelCode = n.PersonelCode;
                }
            });
        }
    }
}
