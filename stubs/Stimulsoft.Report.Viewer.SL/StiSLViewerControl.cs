// Stand-in for the Stimulsoft Reports Silverlight viewer control (Stimulsoft.Report.Viewer.SL). It
// renders nothing: it keeps the rendered report that the page hands it and shows that it holds one.
using System.Windows.Controls;

namespace Stimulsoft.Report.Viewer
{
    public class StiSLViewerControl : ContentControl
    {
        /// <summary>The last rendered report (the service's serialized document) applied.</summary>
        public string RenderedReport { get; private set; }

        public void ApplyRenderedReport(string renderedReport)
        {
            RenderedReport = renderedReport;
            Content = new TextBlock { Text = "Rendered report: " + renderedReport.Length + " characters" };
        }
    }
}
