using System;
using System.IO;
using Stimulsoft.Report;

namespace WCFHelper
{
    /// <summary>
    /// Hands a report to the Silverlight viewer (096's ApplyRenderedReport): the rendered document,
    /// as one Base64 string (it holds no ';', which the callers append their own fields after).
    /// </summary>
    public static class StiSLRenderingReportHelper
    {
        public static string CheckReportOnInteractions(StiReport report, bool render)
        {
            if (render && !report.IsRendered)
                report.Render(false);
            using (var stream = new MemoryStream())
            {
                report.SaveDocument(stream);
                return Convert.ToBase64String(stream.ToArray());
            }
        }
    }
}
