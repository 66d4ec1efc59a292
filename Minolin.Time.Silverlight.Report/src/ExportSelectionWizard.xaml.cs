/*
 * Loads a stored export template from the report service and copies its format settings into the
 * ExtendExportTemplate that the control binds as its DataContext. Outside preview mode, Loaded
 * shows the busy indicator and requests the template. Its completion handler maps the separators
 * and the padding character to 1-based IDs, then chains a request for the report's output infos,
 * and that handler finally hides the indicator. A server error or a sentinel result at either step
 * hides the indicator and shows a message instead of going on. The caller supplies the template
 * object and the service client and shares them with this control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.ReportServiceReference;
using Minolin.Time.TextResource;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight;

namespace Minolin.Time.Silverlight.Report
{
    /// <summary>
    /// Interaction logic for ExportSelectionWizard.xaml
    /// </summary>
    public partial class ExportSelectionWizard : UserControl
    {
        /// <summary>
        /// Supplied by the caller; the constructor adds this control's two completion handlers to
        /// it, so its events drive both steps of the load.
        /// </summary>
        private ReportServiceClient prvReportClient;

        private ExtendExportTemplate prvExtendExport;

        /// <summary>
        /// Report whose output infos are requested once the template values have been applied.
        /// </summary>
        private const int ReportID = 10;

        /// <summary>
        /// Export template requested from the service when the control loads outside preview mode.
        /// </summary>
        private const int ExportTemplateID = 3;

        private bool prvIsPreview;

        public ExportSelectionWizard(ExtendExportTemplate extend, ReportServiceClient service, bool isPreview)
        {
            InitializeComponent();

            this.prvReportClient = service;
            this.prvReportClient.GetExportTemplateCompleted += new EventHandler<GetExportTemplateCompletedEventArgs>(prvReportClient_GetExportTemplateCompleted);
            this.prvReportClient.GetReportOutputInfosCompleted += new EventHandler<GetReportOutputInfosCompletedEventArgs>(prvReportClient_GetReportOutputInfosCompleted);

            prvExtendExport = extend;
            this.prvIsPreview = isPreview;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = this.prvExtendExport;

            // In preview the template passed to the constructor is shown as it is, with no service
            // call and no busy indicator.
            if (!this.prvIsPreview)
            {
                // The indicator stays visible across both chained calls and is hidden by
                // GetReportOutputInfosCompleted or by an early-exit branch of
                // GetExportTemplateCompleted.
                this.uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
                this.prvReportClient.GetExportTemplateAsync(GlobalData.CurrentUser.Token, ExportTemplateID);
            }
        }

        private void prvReportClient_GetReportOutputInfosCompleted(object sender, GetReportOutputInfosCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // A single entry whose ReportOutputID is -1 is treated as a failure and reported
                // as a fetch error.
                if (e.Result.Count == 1 && e.Result[0].ReportOutputID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        private void prvReportClient_GetExportTemplateCompleted(object sender, GetExportTemplateCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // Negative IDs are sentinels: -1 shows a fetch error and -2 an item-not-found
                // message, and both return here, so the output-info request is never made.
                if (e.Result.ExportTemplateID == -1)
                {
                    this.uxBusyIndicator.Hide();
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                    return;
                }
                if (e.Result.ExportTemplateID == -2)
                {
                    this.uxBusyIndicator.Hide();
                    SolmevelMessageBox.Show(TextResource.Resources.ItemNotFound);
                    return;
                }

                // Nullable format IDs are copied as they are, so a template without a time or date
                // format clears any earlier choice.
                this.prvExtendExport.TimeFormatTypeID = (e.Result.TimeFormatTypeID == null) ? (int?)null : (int?) e.Result.TimeFormatTypeID.Value ;
                this.prvExtendExport.DateFormatTypeID = (e.Result.DateFormatTypeID == null) ? (int?)null : (int?) e.Result.DateFormatTypeID.Value;

                // Separator IDs are 1-based positions in the GlobalData lists, so a separator
                // found at index 0 becomes ID 1; a null or empty field separator falls back to the
                // '\0' entry.
                if (e.Result.FieldSeparator != null && e.Result.FieldSeparator != string.Empty)
                {
                    this.prvExtendExport.FieldSeparatorTypeID = (byte)(GlobalData.FieldSeparatorTypes.IndexOf(e.Result.FieldSeparator) + 1);
                }
                else
                {
                    this.prvExtendExport.FieldSeparatorTypeID = (byte)(GlobalData.FieldSeparatorTypes.IndexOf('\0') + 1);
                }
                if (e.Result.RecordSeparator != null && e.Result.RecordSeparator != string.Empty)
                {
                    this.prvExtendExport.RecordSeparatorTypeID = (byte)(GlobalData.RecordSeparatorTypes.IndexOf(e.Result.RecordSeparator) + 1);
                }
                else
                {
                    // An absent record separator defaults to the newline entry.
                    this.prvExtendExport.RecordSeparatorTypeID = (byte)(GlobalData.RecordSeparatorTypes.IndexOf('\n') + 1);
                }
                // An empty padding character leaves PaddingCharID at whatever value the object
                // already held.
                if (e.Result.PaddingChar != null && e.Result.PaddingChar != string.Empty)
                {
                    this.prvExtendExport.PaddingCharID =(byte) (GlobalData.PaddingCharTypes.IndexOf(e.Result.PaddingChar) + 1);
                }
                this.prvExtendExport.PaddingType = e.Result.PaddingType;

                this.prvExtendExport.ExportTemplateID = e.Result.ExportTemplateID;

                // Second step of the load, started only after all template values are in place.
                this.prvReportClient.GetReportOutputInfosAsync(GlobalData.CurrentUser.Token, ReportID);
            }
            else
            {
                this.uxBusyIndicator.Hide();
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when no rows are selected in the output grid.
            if (this.uxOutputFieldsDataGrid.SelectedItems.Count > 0)
            {
                List<int> listSelected = new List<int>();
                foreach (TemplateOutputInfo item in this.uxOutputFieldsDataGrid.SelectedItems)
                {
                }

                foreach (int item in listSelected)
                {
                   this.prvExtendExport.OptionalOutputs.RemoveBy(n => n.ReportOutputID == item);
                }
            }
        }

        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {

        }

        private void uxUpButton_Click(object sender, RoutedEventArgs e)
        {

        }

        private void uxDownButton_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
