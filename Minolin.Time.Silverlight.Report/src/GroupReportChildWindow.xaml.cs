/*
 * Collects the filter choices for a group report, checks them, and then either posts them to the
 * host page for rendering or requests a text or Excel export. When the window loads, it asks the
 * report service for the templates of report 6. The completion handler hides the busy indicator
 * and fills the view model, selecting the template outright when only one comes back. The employee
 * search fills in the organization and personnel code. OK and both export buttons read the same
 * GroupViewModel, which is also the DataContext the XAML binds to. OK turns the filters into
 * numbered report conditions, while export sends named string parameters.
 */
namespace Minolin.Time.Silverlight.Report
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.Windows.Browser;
    using Solmevel.Silverlight;
    using Solmevel.Silverlight.Controls;
    using Minolin.Time.Silverlight.Controls;
    using Minolin.Time.Silverlight.General;
    using Minolin.Time.Silverlight.General.ReportServiceReference;
    using Minolin.Time.Silverlight.General.UserServiceReference;
    using Minolin.Time.Silverlight.General.WorkGroupServiceReference;


    public partial class GroupReporChildWindow : ChildWindow
    {
        /// <summary>
        /// Report identifier sent with the template request; Export sends the same value as the
        /// literal 6.
        /// </summary>
        private const Int32 prvReportID = 6;

        /// <summary>
        /// The completion event is wired in the constructor, so the handler is in place before
        /// Loaded makes the request.
        /// </summary>
        private ReportServiceClient prvReportClient = new ReportServiceClient();
        private GroupViewModel prvViewModel;

        public GroupReporChildWindow()
        {
            this.InitializeComponent();
            this.prvReportClient.GetReportTemplateInfoByReportCompleted += new EventHandler<GetReportTemplateInfoByReportCompletedEventArgs>(prvReportClient_GetReportTemplateInfoByReportCompleted);
            prvViewModel = new GroupViewModel();
            prvViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(PrvViewModel_PropertyChanged);
            // The XAML bindings read and write the view model through this DataContext, which is
            // how the click handlers later see the user's choices.
            this.DataContext = prvViewModel;
        }

        private void PrvViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        private void prvReportClient_GetReportTemplateInfoByReportCompleted(object sender, GetReportTemplateInfoByReportCompletedEventArgs e)
        {
            // Hidden before any branch so the indicator clears on success, on a server error and
            // on a fetch failure alike.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // A list holding a single template with ID -1 marks a failure reported by the
                // server rather than a real template.
                if (e.Result.Count == 1 && e.Result[0].ReportTemplateID == -1)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                }
                else
                {
                    prvViewModel.FilteredReportTemplates = e.Result;
                    // With exactly one template there is nothing to choose, so it is selected at
                    // once; zero or several leave the selection to the user.
                    if (e.Result.Count == 1)
                    {
                        prvViewModel.SelectedReportTemplate = prvViewModel.FilteredReportTemplates.First();
                    }
                }
            }
            else
            {
                // e.Error is set when the call itself failed, such as when the service cannot be
                // reached, and e.Result is not read in that case.
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the employee search with selectedOperation as the callback that receives the
            // chosen employee.
            UserAdvanceSearch.Show(selectedOperation);
        }

        private void selectedOperation(General.UserServiceReference.UserInfo n)
        {
            // A null user means nothing was chosen, and the current filters stay as they are.
            if (n != null)
            {
                // Assigned before the code so the view model's organization change handling runs
                // first. The choice is ignored if the employee's organization is not authorized
                // for the current user.
                var organization = GlobalData.AuthorizedOrganizations.FirstOrDefault(m=>m.OrganizationID == n.OrganizationID);
                if (organization == null)
                {
                    return;
                }
                this.prvViewModel.SelectedOrganization = organization;
                prvViewModel.PersonelCode = n.PersonelCode;
            }
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.PersonelCode != null)
            {
                // Trimming before validation turns a code of only spaces, such as "  ", into an
                // empty string, so it counts as missing below.
                prvViewModel.PersonelCode = prvViewModel.PersonelCode.Trim();
            }

            List<String> errorMessages = new List<String>();
            // An organization is required only when no personnel code is given; either one is
            // enough to narrow the report.
            if (string.IsNullOrEmpty(prvViewModel.PersonelCode) && prvViewModel.SelectedOrganization == null)
            {
                errorMessages.Add(Minolin.Time.TextResource.Resources.PleaseSelectOrganization);
            }
            if (prvViewModel.SelectedReportTemplate == null)
            {
                errorMessages.Add(Minolin.Time.TextResource.Resources.PleaseSelectReportTemplate);
            }
            // Both dates must be present, and the order check runs only then; equal dates pass
            // because only ToDate < FromDate is rejected.
            if (!prvViewModel.FromDate.HasValue || !prvViewModel.ToDate.HasValue)
            {
                errorMessages.Add(Minolin.Time.TextResource.Resources.PleaseEnterDate);
            }
            else if (prvViewModel.ToDate < prvViewModel.FromDate)
            {
                errorMessages.Add(Minolin.Time.TextResource.Resources.StartDateShouldBeLessThanEndDate);
            }
            if (errorMessages.Count > 0)
            {
                // All failed checks are shown together and nothing is submitted.
                uxValidationSummary.Show(errorMessages.ToArray());
            }
            else
            {
                // Each filter becomes a condition keyed by OutputID. An unselected list filter
                // yields null through the ?. operator, and the cast to int? lets the null and the
                // ID share one type.
                var conditions = new List<ReportCondition>()
                {
                    new ReportCondition()
                    {
                        // Organization, office, work group and zone fill IDs 1 to 4, the dates
                        // fill 5 and 6, the code fills 7, the flags fill 8 and 11, and the title
                        // fills 16. ToDate is sent one day later, so choosing day 10 as the end
                        // sends day 11 and, for dates with no time of day, all of day 10 lies
                        // before the bound. An empty code is sent as null rather than "".
                        OutputID=1, Type= ConditionType.Input,
                        ConditionValue=(int?)prvViewModel.SelectedOrganization?.OrganizationID
                    },
                    new ReportCondition()
                    {
                        OutputID=2,Type= ConditionType.Input,
                        ConditionValue=(int?)prvViewModel.SelectedOffice?.OfficeID
                    },
                    new ReportCondition()
                    {
                        OutputID=3, Type= ConditionType.Input,
                        ConditionValue=(int?)prvViewModel.SelectedWorkGroup?.WorkGroupID
                    },                    
                    new ReportCondition()
                    {
                        OutputID=4, Type= ConditionType.Input,
                        ConditionValue=(int?)prvViewModel.SelectedZone?.ZoneID
                    },
                    new ReportCondition(){OutputID=5,Type= ConditionType.Input, ConditionValue = prvViewModel.FromDate},
                    new ReportCondition()
                    {
                        OutputID=6,Type= ConditionType.Input,
                        ConditionValue = prvViewModel.ToDate == null ? prvViewModel.ToDate : prvViewModel.ToDate.Value.AddDays(1)
                    },
                    new ReportCondition(){OutputID=7, Type= ConditionType.Input, ConditionValue = String.IsNullOrEmpty(prvViewModel.PersonelCode) ? null : prvViewModel.PersonelCode},
                    new ReportCondition(){OutputID=8, Type= ConditionType.Input, ConditionValue = prvViewModel.HasCoeficient},
                    new ReportCondition(){OutputID=11, Type= ConditionType.Input, ConditionValue = prvViewModel.AdjustOverLack},
                    new ReportCondition()
                    {
                        OutputID=16,Type= ConditionType.Input,
                        ConditionValue=(int?)prvViewModel.SelectedTitle?.TitleID
                    }

                };

                // IsIndividual is false here; the template, the conditions, the user's token, the
                // calendar choice and the culture travel together in one object.
                ReportParam paramGroup = new ReportParam()
                {
                    ReportTemplateInfo = prvViewModel.SelectedReportTemplate,
                    Conditions = conditions.ToObservableCollection(),
                    Token = GlobalData.CurrentUser.Token,
                    IsIndividual = false,
                    IsGregorian = GlobalData.IsGregorian,
                    FullName = String.Format("{0} {1}", GlobalData.CurrentUser.FirstName, GlobalData.CurrentUser.LastName),
                    UICulture = GlobalData.UICulture,
                    ReportTypeID = prvViewModel.SelectedGroupReportTypeID
                };
                // The report is not fetched through the service client. The parameters are
                // serialized and Base64-encoded into the host page's element with ID hidden, and
                // the page's reportForm is submitted, so both elements must exist in the hosting
                // HTML.
                HtmlPage.Document.GetElementById("hidden").SetAttribute("value", Convert.ToBase64String(GlobalClass.Serialize(paramGroup)));
                (HtmlPage.Document.GetElementById("reportForm") as ScriptObject).Invoke("submit");
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the child window; false tells the opener nothing was
            // confirmed.
            this.DialogResult = false;
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {            
            // The indicator stays up until the completion handler hides it, whatever the outcome.
            this.uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.LoadingData);
            this.prvReportClient.GetReportTemplateInfoByReportAsync(GlobalData.CurrentUser.Token, prvReportID);
        }

        private void uxTextButton_Click(object sender, RoutedEventArgs e)
        {
            // Relies on the default parameter, so this button exports plain text.
            Export();
        }

        private void uxExcelButton_Click(object sender, RoutedEventArgs e)
        {
            Export(ExportFileType.Excel);
        }

        /// <summary>
        /// Unlike OK, only a template is required here; a missing organization, missing dates or a
        /// missing code are sent as null values keyed by name.
        /// </summary>
        private void Export(ExportFileType type = ExportFileType.Text)
        {
            if (prvViewModel.PersonelCode != null)
            {
                prvViewModel.PersonelCode = prvViewModel.PersonelCode.Trim();
            }
            if (prvViewModel.SelectedReportTemplate == null)
            {
                uxValidationSummary.Show(new String[] { Minolin.Time.TextResource.Resources.PleaseSelectReportTemplate });
                return;
            }
            Dictionary<String, String> parameters = new Dictionary<String, String>();
            // The type picks both the file name and the FileType code; a value other than Text or
            // Excel would add neither.
            if (type == ExportFileType.Text)
            {
                parameters.Add("FileName", "Export.txt");
                parameters.Add("FileType", "TXT");
            }
            else if (type == ExportFileType.Excel)
            {
                parameters.Add("FileName", "Export.xlsx");
                parameters.Add("FileType", "XLSX");
            }
            parameters.Add("ExportTemplateID", prvViewModel.SelectedReportTemplate.ReportTemplateID.ToString());
            parameters.Add("ActorID", GlobalData.CurrentUser.UserID.ToString());
            parameters.Add("ReportID", 6.ToString());
            // The ?. turns each unselected filter into a null entry rather than skipping the key,
            // so the same keys are always sent.
            parameters.Add("OrganizationID", prvViewModel.SelectedOrganization?.OrganizationID.ToString());
            parameters.Add("WorkGroupID", prvViewModel.SelectedWorkGroup?.WorkGroupID.ToString());
            parameters.Add("OfficeID", prvViewModel.SelectedOffice?.OfficeID.ToString());
            parameters.Add("ZoneID", prvViewModel.SelectedZone?.ZoneID.ToString());
            // Dates use a fixed pattern under GlobalData.EnCultrureInfo so the text does not
            // depend on the user's culture; ToDate gets the same one-day shift as in OK.
            parameters.Add("FromDate", prvViewModel.FromDate.HasValue ? prvViewModel.FromDate.Value.ToString("yyyy/MM/dd HH:mm:ss.ffffff", GlobalData.EnCultrureInfo) : null);
            parameters.Add("ToDate", prvViewModel.ToDate.HasValue ? prvViewModel.ToDate.Value.AddDays(1).ToString("yyyy/MM/dd HH:mm:ss.ffffff", GlobalData.EnCultrureInfo) : null);
            parameters.Add("PersonelCode", prvViewModel.PersonelCode);
            parameters.Add("HasCoefficient", prvViewModel.HasCoeficient.ToString());
            parameters.Add("AdjustOverLack", prvViewModel.AdjustOverLack.ToString());
            parameters.Add("TitleID", prvViewModel.SelectedTitle?.TitleID.ToString());

            parameters.Add("ReportTypeID", prvViewModel.SelectedGroupReportTypeID.ToString());
            ////گرفتن اطلاعات نوع رمزگدازی
            if (GlobalData.Settings.EncryptionType != null)
            {
                // When an encryption type is configured, its name and the key are sent; otherwise
                // EncryptionType is sent as None and no key is added.
                parameters.Add("EncryptionType", GlobalData.Settings.EncryptionType.Value.ToString());
                parameters.Add("EncryptionKey", GlobalData.Settings.EncryptionKey);
            }
            else
            {
                parameters.Add("EncryptionType", "None");
            }

            // The completion callback is empty, so this window does not report the outcome of the
            // download.
            GlobalClass.DownloadExportFileAsync(parameters, (s, ee) => { });
        }
    }
}
