/*
 * Runs a report preview: when the page loads it reads the ReportParam held by the App, shows a
 * busy indicator and starts one of four asynchronous report-service calls. The choice of call
 * depends on the sentinel value of ReportTemplateID. The single shared client raises a completion
 * event that one of the four handlers takes. Each handler hides the indicator, then checks in turn
 * for a transport error, a service-reported failure and a value of usable length. Only after all
 * three checks pass does it hand the value, or its first ';' segment, to the previewer control;
 * otherwise it shows a localized message.
 */
using System.Windows;
using System.Windows.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.ReportServiceReference;
using Solmevel.Silverlight.Controls;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.ReportViewer
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Created once per page and shared by UserControl_Loaded, which starts a request, and the
        /// completion handlers, which receive its result.
        /// </summary>
        ReportServiceClient prvClient;
        public MainPage()
        {
            InitializeComponent();

            // All handlers are attached in the constructor, before Loaded can fire, so the
            // completion of whichever call UserControl_Loaded starts has a handler.
            prvClient = new ReportServiceClient();
            prvClient.LoadReportCompleted += new System.EventHandler<LoadReportCompletedEventArgs>(prvClient_LoadReportCompleted);
            prvClient.LoadRequestReportCompleted += new System.EventHandler<LoadRequestReportCompletedEventArgs>(prvClient_LoadRequestReportCompleted);
            prvClient.LoadAttentanceReportCompleted +=new System.EventHandler<LoadAttentanceReportCompletedEventArgs>(PrvClient_LoadAttentanceReportCompleted);
            prvClient.LoadInOutReportCompleted +=new System.EventHandler<LoadInOutReportCompletedEventArgs>(PrvClient_LoadInOutReportCompleted);
        }

        /// <summary>
        /// Completion of the ReportTemplateID -3 request, which sends no template or conditions.
        /// </summary>
        private void PrvClient_LoadInOutReportCompleted(object sender, LoadInOutReportCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // A value of two characters or fewer, such as "" or "ab", counts as a failed
                    // report file rather than something to display.
                    if (e.Result.Value != null && e.Result.Value.Length > 2)
                    {
                        // Only segment 0 reaches the previewer; any later ';' segments are ignored
                        // here, unlike in prvClient_LoadReportCompleted.
                        string[] res = e.Result.Value.Split(';');
                        uxPreViewerControl.ApplyRenderedReport(res[0]);
                    }
                    else
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.ReportFileCreationError);
                    }
                }
                else
                {
                    // The failure's ErrorType enum name doubles as the resource key, so every
                    // error type needs a matching entry in the text resources for a message to
                    // appear.
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                // e.Error is set when the call itself failed, so e.Result is not read on this
                // path.
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError + e.Error.Message);
            }
        }

        /// <summary>
        /// Completion of the ReportTemplateID -2 request; it handles the result in the same way as
        /// the in/out handler.
        /// </summary>
        private void PrvClient_LoadAttentanceReportCompleted(object sender, LoadAttentanceReportCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    if (e.Result.Value != null && e.Result.Value.Length > 2)
                    {
                        string[] res = e.Result.Value.Split(';');
                        uxPreViewerControl.ApplyRenderedReport(res[0]);
                    }
                    else
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.ReportFileCreationError);
                    }
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError + e.Error.Message);
            }
        }

        /// <summary>
        /// Completion of the ReportTemplateID -1 request; the whole value goes to the previewer
        /// without splitting on ';'.
        /// </summary>
        void prvClient_LoadRequestReportCompleted(object sender, LoadRequestReportCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    if (e.Result.Value != null && e.Result.Value.Length > 2)
                    {
                        uxPreViewerControl.ApplyRenderedReport(e.Result.Value);
                    }
                    else
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.ReportFileCreationError);
                    }
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError + e.Error.Message);
            }
        }


        void prvClient_LoadReportCompleted(object sender, LoadReportCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    if (e.Result.Value != null && e.Result.Value.Length > 2)
                    {
                        string[] res = e.Result.Value.Split(';');

                        // The second segment must be text Boolean.Parse accepts; for example
                        // "abc;True" gives res = ["abc","True"], so the date-range warning is
                        // shown and "abc" is still rendered.
                        if (res.Length > 1 && System.Boolean.Parse(res[1]))
                        {
                            SolmevelMessageBox.Show(TextResource.Resources.InvalidProcessDataInDateRange);
                        }
                        uxPreViewerControl.ApplyRenderedReport(res[0]);
                    }
                    else
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.ReportFileCreationError);
                    }
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError + e.Error.Message);
            }
        }

        /// <summary>
        /// Runs the request only once the page is loaded, because the busy indicator and previewer
        /// must exist before results arrive.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ReportParam param = (Application.Current as App).ReportParam;

            // The indicator is shown only when a UI culture is given, but each completion handler
            // calls Hide regardless.
            if (param != null && !string.IsNullOrEmpty(param.UICulture))
            {
                try
                {
                    // Looks up the loading text in the requested culture; if building the
                    // CultureInfo throws for an invalid name, the catch falls back to the
                    // default-culture text.
                    uxBusyIndicator.Show(TextResource.Resources.ResourceManager.GetString("LoadingData", new System.Globalization.CultureInfo(param.UICulture)));
                }
                catch
                {
                    uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                }
            }

            if (param != null)
            {
                // Negative IDs select special reports: -1 sends the ReportID, -2 sends conditions
                // and -3 sends neither. Any other ID uses the general template call.
                if (param.ReportTemplateInfo.ReportTemplateID == -1)
                {
                    prvClient.LoadRequestReportAsync(param.Token, param.ReportTemplateInfo.ReportID, param.FullName, param.UICulture);
                }
                else if (param.ReportTemplateInfo.ReportTemplateID == -2)
                {
                    prvClient.LoadAttentanceReportAsync(param.Token, param.Conditions, param.FullName, param.UICulture);
                }
                else if (param.ReportTemplateInfo.ReportTemplateID == -3)
                {
                    prvClient.LoadInOutReportAsync(param.Token, param.FullName, param.UICulture);
                }
                else
                {
                    // Only this path sends the whole template info together with the individual,
                    // Gregorian and report-type settings.
                    prvClient.LoadReportAsync(param.Token, param.ReportTemplateInfo, param.Conditions, param.IsIndividual, param.FullName, param.UICulture, param.IsGregorian, param.ReportTypeID);
                }
            }
        }
    }
}
