/*
 * Collects filter choices for a report and fetches that report's templates when the window loads.
 * It then either posts the choices to the hosting page or downloads them as a text or Excel
 * export. The constructor wires the service completion handler and sets a ViewModel as
 * DataContext, so the bound controls read and write the same object that the button handlers later
 * inspect. The template check in OK and export can pass only after the asynchronous template
 * reply, or the user, sets a template. OK and export both validate first and show every error in
 * the summary; they build parameters only when no error was found.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using System.ComponentModel;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Localization;
using Minolin.Time.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.ReportServiceReference;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.TextResource;
using System.Linq;

#endregion Using Directives

namespace Minolin.Time.Silverlight.Report
{
    /// <summary>
    /// Takmily Report
    /// </summary>
    public partial class DenotativeChildWindow : ChildWindow
    {
        #region Constants

        /// <summary>
        /// Fixed report identifier, used both to request this report's templates on load and as the
        /// ReportID export parameter.
        /// </summary>
        private const int prvReportID = 5;

        #endregion Constants

        #region Fields

        /// <summary>
        /// Shared state between the XAML bindings and every handler; it is created once in the
        /// constructor and never replaced.
        /// </summary>
        private ViewModel prvViewModel;
        /// <summary>
        /// One service client for the window's lifetime, whose completion event is subscribed once
        /// in the constructor.
        /// </summary>
        private ReportServiceClient prvReportClient = new ReportServiceClient();

        #endregion Fields

        #region Constructors

        public DenotativeChildWindow()
        {
            InitializeComponent();
            // The handler is attached before ChildWindow_Loaded issues the request, so the reply
            // reaches prvReportClient_GetReportTemplateInfoByReportCompleted.
            prvReportClient.GetReportTemplateInfoByReportCompleted += new EventHandler<GetReportTemplateInfoByReportCompletedEventArgs>(prvReportClient_GetReportTemplateInfoByReportCompleted);
            
            prvViewModel = new ViewModel();
            prvViewModel.PropertyChanged += new PropertyChangedEventHandler(PrvViewModel_PropertyChanged);
            // Bindings in the XAML resolve against this model, so values the user enters appear in
            // prvViewModel for the click handlers.
            this.DataContext = prvViewModel;
        }

        #endregion Constructors

        #region Events

        #region PrvViewModel_PropertyChanged

        /// <summary>
        /// Subscribed in the constructor but empty, so property changes cause no reaction in this
        /// window.
        /// </summary>
        void PrvViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        #endregion PrvViewModel_PropertyChanged

        #region ChildWindow_Loaded

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The indicator stays up until the completion handler hides it, whether the call
            // succeeded or failed.
            uxBusyIndicator.Show(TextResource.Resources.LoadingData);
            // The request carries the current user's token; its result arrives later in the
            // completion handler.
            prvReportClient.GetReportTemplateInfoByReportAsync(GlobalData.CurrentUser.Token, prvReportID);
        }

        #endregion ChildWindow_Loaded        
        
        #region uxOKButton_Click

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> lErrors = new List<string>();

            // An organization is required only when no personnel code is entered, so a code alone
            // passes here, whereas Export always requires an organization.
            if (string.IsNullOrEmpty(prvViewModel.PersonelCode) && prvViewModel.SelectedOrganization == null)
            {
                lErrors.Add(TextResource.Resources.PleaseSelectOrganization);
            }

            if (prvViewModel.SelectedReportTemplate == null)
            {
                lErrors.Add(TextResource.Resources.PleaseSelectReportTemplate);
            }

            // The order check runs only when both dates are present; equal dates pass, and only an
            // end date strictly before the start is rejected.
            if (prvViewModel.FromDate == null || prvViewModel.ToDate == null)
            {
                lErrors.Add(TextResource.Resources.PleaseEnterDate);
            }
            else if (prvViewModel.ToDate.Value < prvViewModel.FromDate.Value)
            {
                lErrors.Add(TextResource.Resources.StartDateShouldBeLessThanEndDate);
            }

            // All problems are gathered and shown together, and nothing is submitted while any
            // error remains.
            if (lErrors.Count > 0)
            {
                uxValidationSummary.Show(lErrors.ToArray());
            }
            else
            {
                // Each condition pairs an OutputID slot with a value; unselected filters send null
                // rather than being left out, so slots 1 to 8 and 16 are always all present.
                List<ReportCondition> lConditions = new List<ReportCondition>();
                lConditions.Add(new ReportCondition()
                {
                    OutputID = 1,
                    Type = ConditionType.Integer_Nullable,
                    ConditionValue = prvViewModel.SelectedOrganization != null ? (int?)prvViewModel.SelectedOrganization.OrganizationID : null
                });
                lConditions.Add(new ReportCondition()
                {
                    OutputID = 2,
                    Type = ConditionType.Integer_Nullable,
                    ConditionValue = prvViewModel.SelectedOffice != null ? (int?)prvViewModel.SelectedOffice.OfficeID : null
                });
                lConditions.Add(new ReportCondition()
                {
                    OutputID = 3,
                    Type = ConditionType.Integer_Nullable,
                    ConditionValue = prvViewModel.SelectedWorkGroup != null ? (int?)prvViewModel.SelectedWorkGroup.WorkGroupID : null
                });
                lConditions.Add(new ReportCondition()
                {
                    OutputID = 4,
                    Type = ConditionType.Integer_Nullable,
                    ConditionValue = prvViewModel.SelectedZone != null ? (int?)prvViewModel.SelectedZone.ZoneID : null
                });                
                lConditions.Add(new ReportCondition()
                {
                    OutputID = 5,
                    Type = ConditionType.Integer_Nullable,
                    ConditionValue = prvViewModel.FromDate
                });
                // For FromFirstOfDayToFirstOfDay the end is the day after FromDate and ToDate is
                // ignored, so a FromDate of day 10 gives an end of day 11. For any other type the
                // end is the day after ToDate, which keeps ToDate inside the range.
                if (prvViewModel.SelectedDenotativeReportTypeID == (int)DenotativeReportType.FromFirstOfDayToFirstOfDay)
                {
                    lConditions.Add(new ReportCondition()
                    {
                        OutputID = 6,
                        Type = ConditionType.Integer_Nullable,
                        ConditionValue = prvViewModel.FromDate == null ? prvViewModel.FromDate : prvViewModel.FromDate.Value.AddDays(1)
                    });
                }
                else
                {
                    lConditions.Add(new ReportCondition()
                    {
                        OutputID = 6,
                        Type = ConditionType.Integer_Nullable,
                        ConditionValue = prvViewModel.ToDate == null ? prvViewModel.ToDate : prvViewModel.ToDate.Value.AddDays(1)
                    });
                }
                // An empty or null code is sent as null; a code of only spaces is passed as is,
                // because no trimming happens here, unlike Export.
                lConditions.Add(new ReportCondition()
                {
                    OutputID = 7,
                    Type = ConditionType.Integer_Nullable,
                    ConditionValue = string.IsNullOrEmpty(prvViewModel.PersonelCode) ? null : prvViewModel.PersonelCode
                });
                lConditions.Add(new ReportCondition()
                {
                    OutputID = 8,
                    Type = ConditionType.Integer_Nullable,
                    ConditionValue = prvViewModel.HasCoefficient
                });                
                lConditions.Add(new ReportCondition()
                {
                    OutputID = 16,
                    Type = ConditionType.Integer_Nullable,
                    ConditionValue = prvViewModel.SelectedTitle != null ? (int?)prvViewModel.SelectedTitle.TitleID : null
                });
                // Bundles the template, the conditions and the current user's token, name and
                // culture. IsIndividual is fixed to true for this window.
                ReportParam lParam = new ReportParam()
                {
                    ReportTemplateInfo = prvViewModel.SelectedReportTemplate,
                    Conditions = lConditions.ToObservableCollection(),
                    Token = GlobalData.CurrentUser.Token,
                    IsIndividual = true,
                    IsGregorian = GlobalData.IsGregorian,
                    FullName = string.Format("{0} {1}", GlobalData.CurrentUser.FirstName, GlobalData.CurrentUser.LastName),
                    UICulture = GlobalData.UICulture,                    
                    ReportTypeID = prvViewModel.SelectedDenotativeReportTypeID
                };
                // The parameter object is serialized and Base64 encoded into the page's hidden
                // input, and then the page's reportForm is submitted. The report is therefore
                // requested through that form rather than through a service call from here.
                HtmlPage.Document.GetElementById("hidden").SetAttribute("value", Convert.ToBase64String(GlobalClass.Serialize(lParam)));
                ((ScriptObject)HtmlPage.Document.GetElementById("reportForm")).Invoke("submit");         
            }
        }

        #endregion uxOKButton_Click

        #region uxSearchButton_Click

        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            // The callback receives the chosen user or null, and it changes the model only when
            // that user's organization is found among the authorized ones.
            UserAdvanceSearch.Show((UserInfo n) =>
            {
                var organization = n == null ? null : GlobalData.AuthorizedOrganizations.FirstOrDefault(m => m.OrganizationID == n.OrganizationID);
                if (organization != null)
                {
                    // A user whose organization is not among the authorized organizations is
                    // ignored. Both the organization and the code are replaced, so earlier
                    // selections are overwritten.
                    prvViewModel.SelectedOrganization = organization;
                    prvViewModel.PersonelCode = n.PersonelCode;
                }
            });
        }
        
        #endregion uxSearchButton_Click

        #region uxCancelButton_Click

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the child window and reports false to the code that
            // opened it.
            this.DialogResult = false;
        }

        #endregion uxCancelButton_Click

        #region uxTextButton_Click

        private void uxTextButton_Click(object sender, RoutedEventArgs e)
        {
            // Both export buttons share Export and differ only in the file type they pass.
            this.Export(ExportFileType.Text);
        }

        #endregion uxTextButton_Click

        #region uxExcelButton_Click

        private void uxExcelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Export(ExportFileType.Excel);
        }

        #endregion uxExcelButton_Click

        #endregion Events

        #region Methods

        #region Export

        /// <summary>
        /// Validates like the OK handler, except that an organization is always required. It then
        /// sends string parameters to a download instead of posting the page form.
        /// </summary>
        void Export(ExportFileType type = ExportFileType.Text)
        {
            List<string> lErrors = new List<string>();

            if (prvViewModel.SelectedOrganization == null)
            {
                lErrors.Add(TextResource.Resources.PleaseSelectOrganization);
            }

            if (prvViewModel.SelectedReportTemplate == null)
            {
                lErrors.Add(TextResource.Resources.PleaseSelectReportTemplate);
            }

            if (prvViewModel.FromDate == null || prvViewModel.ToDate == null)
            {
                lErrors.Add(TextResource.Resources.PleaseEnterDate);
            }
            else if (prvViewModel.ToDate.Value < prvViewModel.FromDate.Value)
            {
                lErrors.Add(TextResource.Resources.StartDateShouldBeLessThanEndDate);
            }

            if (lErrors.Count > 0)
            {
                uxValidationSummary.Show(lErrors.ToArray());
            }
            else
            {
                // The trimmed code is written back to the model, so the bound field also shows it
                // trimmed.
                if (prvViewModel.PersonelCode != null)
                {
                    prvViewModel.PersonelCode = prvViewModel.PersonelCode.Trim();
                }

                Dictionary<string, string> lParams = new Dictionary<string, string>();
                // Only Text and Excel add FileName and FileType; any other value leaves both keys
                // out of the dictionary.
                if (type == ExportFileType.Text)
                {
                    lParams.Add("FileName", "Export.txt");
                    lParams.Add("FileType", "TXT");
                }
                else if (type == ExportFileType.Excel)
                {
                    lParams.Add("FileName", "Export.xlsx");
                    lParams.Add("FileType", "XLSX");
                }
                lParams.Add("ExportTemplateID", prvViewModel.SelectedReportTemplate.ReportTemplateID.ToString());
                lParams.Add("ActorID", GlobalData.CurrentUser.UserID.ToString());
                lParams.Add("ReportID", prvReportID.ToString());
                // Unset filters are added with a null value rather than skipped, so each filter
                // key is present in the parameters.
                lParams.Add("OrganizationID", prvViewModel.SelectedOrganization != null ? prvViewModel.SelectedOrganization.OrganizationID.ToString() : null);
                lParams.Add("WorkGroupID", prvViewModel.SelectedWorkGroup != null ? prvViewModel.SelectedWorkGroup.WorkGroupID.ToString() : null);
                lParams.Add("OfficeID", prvViewModel.SelectedOffice != null ? prvViewModel.SelectedOffice.OfficeID.ToString() : null);
                lParams.Add("ZoneID", prvViewModel.SelectedZone != null ? prvViewModel.SelectedZone.ZoneID.ToString(): null );
                // Dates use a fixed English culture and pattern, so a midnight date prints as
                // year/month/day followed by 00:00:00.000000 whatever the user's culture is.
                lParams.Add("FromDate", prvViewModel.FromDate == null ? null : prvViewModel.FromDate.Value.ToString("yyyy/MM/dd HH:mm:ss.ffffff", GlobalData.EnCultrureInfo));
                // ToDate is sent as the following day, like the default branch in the OK handler;
                // unlike OK, the report type does not change the end date here.
                lParams.Add("ToDate", prvViewModel.ToDate == null ? null : prvViewModel.ToDate.Value.AddDays(1).ToString("yyyy/MM/dd HH:mm:ss.ffffff", GlobalData.EnCultrureInfo));
                lParams.Add("PersonelCode", prvViewModel.PersonelCode);
                lParams.Add("HasCoefficient", prvViewModel.HasCoefficient.ToString());
                lParams.Add("TitleID", prvViewModel.SelectedTitle != null ? prvViewModel.SelectedTitle.TitleID.ToString() : null);
                lParams.Add("ReportTypeID", prvViewModel.SelectedDenotativeReportTypeID.ToString());
                // When the settings define an encryption type, its name and the key are sent;
                // otherwise only EncryptionType with the value None is added and no key entry
                // exists.
                if (GlobalData.Settings.EncryptionType != null)
                {
                    lParams.Add("EncryptionType", GlobalData.Settings.EncryptionType.Value.ToString());
                    lParams.Add("EncryptionKey", GlobalData.Settings.EncryptionKey);
                }
                else
                {
                    lParams.Add("EncryptionType", EncryptionType.None.ToString());
                }
                // The completion callback is empty, so this window does nothing when the download
                // finishes.
                GlobalClass.DownloadExportFileAsync(lParams, (s, ee) => { });            
            }
        }

        #endregion Export

        #endregion Methods

        #region Web Service Events

        #region prvReportClient_GetReportTemplateInfoByReportCompleted

        void prvReportClient_GetReportTemplateInfoByReportCompleted(object sender, GetReportTemplateInfoByReportCompletedEventArgs e)
        {
            // Hidden before the result is inspected, so the indicator also clears when an error
            // occurred.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // A lone template with ID -1 is treated as a failure signal, so the fetch error is
                // shown and the list is left as it was.
                if (e.Result.Count == 1 && e.Result[0].ReportTemplateID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    prvViewModel.FilteredReportTemplates = e.Result;
                    // When exactly one template comes back it is preselected, so the user can
                    // submit without choosing; an empty list leaves nothing selected.
                    if (e.Result.Count == 1)
                    {
                        prvViewModel.SelectedReportTemplate = prvViewModel.FilteredReportTemplates.First();
                    }
                }
            }
            else
            {
                // Any error reported by the call shows the connection message, and the template
                // list stays unchanged.
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        #endregion prvReportClient_GetReportTemplateInfoByReportCompleted

        #endregion Web Service Events
    }
}
