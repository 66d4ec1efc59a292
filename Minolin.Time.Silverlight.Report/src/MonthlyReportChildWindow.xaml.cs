/*
 * Drives a dialog that collects filters for a monthly report and either opens the report through a
 * page form post or downloads it as a text or Excel export. The constructor wires a
 * MonthlyViewModel as the DataContext. It watches that model's property changes so that picking an
 * organization or zone narrows and auto-selects the dependent lists. Loading the window asks the
 * report service for the templates of report 7, and the completion handler fills the template
 * list. The OK and export paths each validate the selection and compute the month's date range
 * into shared fields before building their request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Minolin.Time.Silverlight.General;
using Solmevel.Silverlight;
using Minolin.Time.Silverlight.General.ReportServiceReference;
using ReportServiceReference = Minolin.Time.Silverlight.General.ReportServiceReference;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.Controls;
using System.Windows.Browser;

namespace Minolin.Time.Silverlight.Report
{
    public partial class MonthlyReportChildWindow : ChildWindow
    {
        /// <summary>
        /// Report identifier used both to fetch the template list and as the ReportID export
        /// parameter, so the two paths stay on the same report.
        /// </summary>
        private const int prvReportID = 7;

        private ReportServiceReference.ReportServiceClient prvReportClient = new ReportServiceReference.ReportServiceClient();
        private MonthlyViewModel prvViewModel;
        /// <summary>
        /// Month bounds written by GetMonthByMonthID during validation and read right after it by
        /// the OK and export paths; they are only meaningful once a MonthID has been chosen.
        /// </summary>
        private DateTime prvFromDate;
        private DateTime prvToDate;
        public MonthlyReportChildWindow()
        {
            InitializeComponent();
            prvReportClient.GetReportTemplateInfoByReportCompleted += new EventHandler<ReportServiceReference.GetReportTemplateInfoByReportCompletedEventArgs>(prvReportClient_GetReportTemplateInfoByReportCompleted);
            prvViewModel = new MonthlyViewModel();
            prvViewModel.PropertyChanged += new PropertyChangedEventHandler(PrvViewModel_PropertyChanged);
            this.DataContext = prvViewModel;
            // Indexing [0] requires at least one authorized organization. The PropertyChanged
            // subscription above must come first so this initial selection already fills the zone
            // and work group lists.
            prvViewModel.SelectedOrganization = GlobalData.AuthorizedOrganizations[0];
        }
        private void PrvViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var viewModel = sender as MonthlyViewModel;
            // Each property name runs its own branch. These strings must match the names the view
            // model passes to SetValue.
            if (e.PropertyName == "SelectedOrganization")
            {
                // Setting the organization to null does nothing here, so the previously filtered
                // lists stay as they were.
                if (viewModel.SelectedOrganization != null)
                {
                    // Dependent selections are cleared before the lists are rebuilt, so no zone,
                    // office or work group from another organization survives. Clearing
                    // SelectedZone also re-enters this handler through the SelectedZone branch.
                    viewModel.SelectedOffice = null;
                    viewModel.SelectedZone = null;
                    viewModel.SelectedWorkGroup = null;
                    viewModel.FilteredWorkGroups = GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == viewModel.SelectedOrganization.OrganizationID).ToList();
                    viewModel.FilteredZones = GlobalData.AuthorizedZones.Where(n => n.OrganizationID == viewModel.SelectedOrganization.OrganizationID).ToList();
                    // Auto-selects only when exactly one choice exists. For example, one zone
                    // gives SelectedZone = that zone, which in turn fills the offices. Two or more
                    // zones leave the selection empty.
                    if (viewModel.FilteredZones.Count == 1)
                    {
                        viewModel.SelectedZone = viewModel.FilteredZones[0];
                    }

                    if (viewModel.FilteredWorkGroups.Count == 1)
                    {
                        viewModel.SelectedWorkGroup = viewModel.FilteredWorkGroups[0];
                    }
                }
            }
            if (e.PropertyName == "SelectedZone")
            {
                // The office is cleared even when the new zone is null, so an office never
                // outlives the zone it was filtered by.
                viewModel.SelectedOffice = null;
                if (viewModel.SelectedZone != null)
                {
                    viewModel.FilteredOffices = GlobalData.AuthorizedOffices.Where(n => n.ZoneID == viewModel.SelectedZone.ZoneID).ToList();
                    if (viewModel.FilteredOffices.Count == 1)
                    {
                        viewModel.SelectedOffice = viewModel.FilteredOffices[0];
                    }
                }

                // HasValidZone is computed rather than stored, so the view is told to re-read it
                // whenever the zone changes.
                viewModel.OnNotify("HasValidZone");
            }
        }
        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
            // The call is asynchronous; the busy indicator stays up until the completed handler
            // below hides it.
            prvReportClient.GetReportTemplateInfoByReportAsync(GlobalData.CurrentUser.Token, prvReportID);
        }
        void prvReportClient_GetReportTemplateInfoByReportCompleted(object sender, ReportServiceReference.GetReportTemplateInfoByReportCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // A single template with ReportTemplateID -1 is treated as a server-side fetch
                // failure rather than as a real template.
                if (e.Result.Count == 1 && e.Result[0].ReportTemplateID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    prvViewModel.FilteredReportTemplates = e.Result;
                    // With exactly one template it is selected for the user. With zero or several
                    // templates nothing is preselected.
                    if (e.Result.Count == 1)
                    {
                        prvViewModel.SelectedReportTemplate = prvViewModel.FilteredReportTemplates.First();
                    }
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> prvErroreList = new List<string>();

            // A personnel code alone is enough here, so a report for one person can be requested
            // without choosing an organization.
            if (string.IsNullOrEmpty(prvViewModel.PersonelCode) && prvViewModel.SelectedOrganization == null)
            {
                prvErroreList.Add(TextResource.Resources.PleaseSelectOrganization);
            }


            if (prvViewModel.SelectedReportTemplate == null)
            {
                prvErroreList.Add(TextResource.Resources.PleaseSelectReportTemplate);
            }

            if (!prvViewModel.MonthID.HasValue)
            {
                prvErroreList.Add(TextResource.Resources.PleaseSelectMonth);
            }
            else
            {
                // Dates are computed only when a month exists, but this runs even if other errors
                // were found. Those dates are then discarded by the early return.
                GlobalClass.GetMonthByMonthID(GlobalData.CurrentUser.OrganizationID, prvViewModel.MonthID.Value, prvViewModel.YearID, out prvFromDate, out prvToDate);
            }

            if (prvErroreList.Count > 0)
            {
                uxValidationSummary.Show(prvErroreList.ToArray());
                return;
            }
            // Each condition's OutputID (1 to 11) identifies its slot in the report request.
            // Unselected filters are sent as null rather than omitted, so all eleven slots are
            // always present.
            var conditions = new List<ReportCondition>();
            conditions.Add(new ReportCondition { OutputID = 1, Type = ConditionType.Relational, ConditionValue = prvViewModel.SelectedOrganization == null ? (int?)null : prvViewModel.SelectedOrganization.OrganizationID });
            conditions.Add(new ReportCondition { OutputID = 2, Type = ConditionType.Relational, ConditionValue = prvViewModel.SelectedOffice == null ? (int?)null : prvViewModel.SelectedOffice.OfficeID });
            conditions.Add(new ReportCondition { OutputID = 3, Type = ConditionType.Relational, ConditionValue = prvViewModel.SelectedWorkGroup == null ? (int?)null : prvViewModel.SelectedWorkGroup.WorkGroupID });
            conditions.Add(new ReportCondition { OutputID = 4, Type = ConditionType.Relational, ConditionValue = prvViewModel.SelectedZone == null ? (int?)null : prvViewModel.SelectedZone.ZoneID });
            conditions.Add(new ReportCondition { OutputID = 5, Type = ConditionType.Relational, ConditionValue = prvFromDate });
            conditions.Add(new ReportCondition { OutputID = 6, Type = ConditionType.Relational, ConditionValue = prvToDate });
            conditions.Add(new ReportCondition { OutputID = 7, Type = ConditionType.Relational, ConditionValue = string.IsNullOrEmpty(prvViewModel.PersonelCode) ? null : prvViewModel.PersonelCode });
            conditions.Add(new ReportCondition { OutputID = 8, Type = ConditionType.Relational, ConditionValue = prvViewModel.HasCoeficient });
            conditions.Add(new ReportCondition { OutputID = 9, Type = ConditionType.Relational, ConditionValue = prvViewModel.MonthID });
            conditions.Add(new ReportCondition { OutputID = 10, Type = ConditionType.Relational, ConditionValue = prvViewModel.YearID });
            conditions.Add(new ReportCondition { OutputID = 11, Type = ConditionType.Relational, ConditionValue = prvViewModel.AdjustOverLack });

            var reportParam = new ReportParam()
            {
                ReportTemplateInfo = prvViewModel.SelectedReportTemplate,
                Conditions = conditions.ToObservableCollection(),
                Token = GlobalData.CurrentUser.Token,
                IsIndividual = false,
                IsGregorian = GlobalData.IsGregorian,
                FullName = string.Format("{0} {1}", GlobalData.CurrentUser.FirstName, GlobalData.CurrentUser.LastName),
                UICulture = GlobalData.UICulture
            };
            // The parameters are serialized, Base64-encoded and placed in the page element with id
            // "hidden", and then the page's "reportForm" is submitted. The report is therefore
            // produced by a browser form post, not by a service call from this window.
            HtmlPage.Document.GetElementById("hidden").SetAttribute("value", Convert.ToBase64String(GlobalClass.Serialize(reportParam)));
            (HtmlPage.Document.GetElementById("reportForm") as ScriptObject).Invoke("submit", new object[0]);

        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            UserAdvanceSearch.Show(user =>
            {
                // A null user, or one whose organization is not authorized, yields no organization
                // and leaves the filters untouched.
                var organization = user == null ? null : GlobalData.AuthorizedOrganizations.FirstOrDefault(n => n.OrganizationID == user.OrganizationID);
                if (organization != null)
                {
                    // A user whose organization is not among the authorized ones is ignored.
                    // Changing the organization also resets zone, office and work group.
                    prvViewModel.SelectedOrganization = organization;
                    // The personnel code is set after the organization, so the organization change
                    // handling runs before the code is filled in.
                    prvViewModel.PersonelCode = user.PersonelCode;
                }
            });
        }
        /// <summary>
        /// Builds the key/value request for an export download. Unlike the OK path, it always
        /// requires an organization, since its OrganizationID is read unconditionally below.
        /// </summary>
        private void Export(ExportFileType type = ExportFileType.TXT)
        {
            List<string> prvErroreList = new List<string>();

            if (prvViewModel.SelectedOrganization == null)
            {
                prvErroreList.Add(TextResource.Resources.PleaseSelectOrganization);
            }


            if (prvViewModel.SelectedReportTemplate == null)
            {
                prvErroreList.Add(TextResource.Resources.PleaseSelectReportTemplate);
            }

            if (!prvViewModel.MonthID.HasValue)
            {
                prvErroreList.Add(TextResource.Resources.PleaseSelectMonth);
            }
            else
            {
                GlobalClass.GetMonthByMonthID(GlobalData.CurrentUser.OrganizationID, prvViewModel.MonthID.Value, prvViewModel.YearID, out prvFromDate, out prvToDate);
            }

            if (prvErroreList.Count > 0)
            {
                uxValidationSummary.Show(prvErroreList.ToArray());
                return;
            }

            var param = new Dictionary<string, string>();
            // Any type other than TXT or EXCEL adds no FileName or FileType entry.
            if (type == ExportFileType.TXT)
            {
                param.Add("FileName", "Export.txt");
                param.Add("FileType", "TXT");
            }
            else if (type == ExportFileType.EXCEL)
            {
                param.Add("FileName", "Export.xlsx");
                param.Add("FileType", "XLSX");
            }

            // Dictionary.Add throws on a repeated key, so each key may appear only once. Optional
            // filters are added with null values rather than skipped.
            param.Add("ExportTemplateID", prvViewModel.SelectedReportTemplate.ReportTemplateID.ToString());
            param.Add("ActorID", GlobalData.CurrentUser.UserID.ToString());
            param.Add("ReportID", prvReportID.ToString());
            param.Add("OrganizationID", prvViewModel.SelectedOrganization.OrganizationID.ToString());
            param.Add("WorkGroupID", prvViewModel.SelectedWorkGroup == null ? null : prvViewModel.SelectedWorkGroup.WorkGroupID.ToString());
            param.Add("OfficeID", prvViewModel.SelectedOffice == null ? null : prvViewModel.SelectedOffice.OfficeID.ToString());
            param.Add("ZoneID", prvViewModel.SelectedZone == null ? null : prvViewModel.SelectedZone.ZoneID.ToString());
            // Dates use a fixed pattern: year/month/day, 24-hour time and six fractional digits.
            // The culture stored in GlobalData.EnCultrureInfo is used instead of the current UI
            // culture.
            param.Add("FromDate", prvFromDate.ToString("yyyy/MM/dd HH:mm:ss.ffffff", GlobalData.EnCultrureInfo));
            param.Add("ToDate", prvToDate.ToString("yyyy/MM/dd HH:mm:ss.ffffff", GlobalData.EnCultrureInfo));
            param.Add("PersonelCode", prvViewModel.PersonelCode);
            param.Add("MonthID", prvViewModel.MonthID.Value.ToString());
            param.Add("YearID", prvViewModel.YearID.ToString());
            param.Add("HasCoefficient", prvViewModel.HasCoeficient.ToString());
            param.Add("AdjustOverLack", prvViewModel.AdjustOverLack.ToString());
            param.Add("ReportTypeID", 1.ToString());
            // The key is sent only when an encryption type is configured; otherwise the literal
            // "None" is sent.
            if (GlobalData.Settings.EncryptionType != null)
            {
                param.Add("EncryptionType", GlobalData.Settings.EncryptionType.Value.ToString());
                param.Add("EncryptionKey", GlobalData.Settings.EncryptionKey);
            }
            else
            {
                param.Add("EncryptionType", "None");
            }
            // The completion callback is empty, so the download's outcome is not reported in this
            // window.
            GlobalClass.DownloadExportFileAsync(param, (s, ee) => { });
        }

        private void uxTextButton_Click(object sender, RoutedEventArgs e)
        {
            Export(ExportFileType.TXT);
        }

        private void uxExcelButton_Click(object sender, RoutedEventArgs e)
        {
            Export(ExportFileType.EXCEL);
        }


    }
}
