/*
 * Serves a report in one of two ways: it hands the request's "serializeObject" value through to a
 * Silverlight client, or it decodes that value and loads a Stimulsoft report on the server. The
 * appSettings key "silverlightReport" picks the way. On the server path, a successful load shows
 * the report in StiWebViewer1 and stores it in session under "reportt". Unnamed_Click later reads
 * it from there to print, so it needs an earlier successful load in the same session.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Web;
using System.Text;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Configuration;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Web;
using Minolin.Time.Silverlight.Web.Web_Services;
using Minolin.Time.Framework;
namespace Minolin.Time.Silverlight.Web {
    public partial class Report : Page {

        public string InitParams { get; set; }

        protected void Page_Load(object sender, EventArgs e) {
            string reportParam = HttpContext.Current.Request["serializeObject"];
            string silverlight = WebConfigurationManager.AppSettings["silverlightReport"];
            // A missing key means Silverlight; otherwise Boolean.Parse accepts only "true" or
            // "false" (case-insensitive) and throws a FormatException on anything else.
            if (silverlight == null || Boolean.Parse(silverlight)) {
                // The value is forwarded still encoded, and nothing is loaded on the server in
                // this branch.
                InitParams = "reportParams=" + reportParam;
            }
            else {
                if (!string.IsNullOrEmpty(reportParam)) {
                    // The parameter is Base64 over DataContract XML of a ReportParam; invalid
                    // Base64 makes Convert.FromBase64String throw.
                    ReportParam rp = Deserialize<ReportParam>(Convert.FromBase64String(reportParam));
                    ReportService reportService = new ReportService();
                    StiReport report;
                    Result result;
                    // Negative template IDs select fixed loaders (-1, -2, -3), and any other ID
                    // goes to LoadReportAsp. Only -2 and the default path read Conditions, and for
                    // those Conditions must not be null, because ToList throws on null.
                    if (rp.ReportTemplateInfo.ReportTemplateID == -1) {
                        result = reportService.LoadRequestReportAsp(rp.Token, rp.ReportTemplateInfo.ReportID, rp.FullName, rp.UICulture, out report);
                    }
                    else if (rp.ReportTemplateInfo.ReportTemplateID == -2) {
                        result = reportService.LoadAttentanceReportAsp(rp.Token, rp.Conditions.ToList(), rp.FullName, rp.UICulture, out report);
                    }
                    else if (rp.ReportTemplateInfo.ReportTemplateID == -3) {
                        result = reportService.LoadInOutReportAsp(rp.Token, rp.FullName, rp.UICulture, out report);
                    }
                    else {
                        result = reportService.LoadReportAsp(rp.Token, rp.ReportTemplateInfo, rp.Conditions.ToList(), rp.IsIndividual, rp.FullName, rp.UICulture, rp.IsGregorian, rp.ReportTypeID, out report);
                    }

                    if (result.IsSucceeded) {
                        StiWebViewer1.Report = report;
                        // The session key must match the one Unnamed_Click reads.
                        Session["reportt"] = report;
                    }
                    else {
                        string script = "alert(\"\");";
                        ScriptManager.RegisterStartupScript(this, GetType(), "ServerControlScript", script, true);
                    }
                }
            }
        }

        public T Deserialize<T>(byte[] array) {
            // The root element's name and namespace must match T's data contract, or ReadObject
            // throws.
            var serializer = new DataContractSerializer(typeof(T));
            using (MemoryStream stream = new MemoryStream(array)) {
                return (T)serializer.ReadObject(stream);
            }
        }
        protected void Unnamed_Click(object sender, EventArgs e) {
            MemoryStream stream = new MemoryStream();
            StiHtmlExportSettings _htmlSettings = new StiHtmlExportSettings();
            _htmlSettings.AddPageBreaks = true;
            StiHtmlExportService exportHtml = new StiHtmlExportService();
            // A report missing from the session arrives here as null through the "as" cast.
            exportHtml.ExportHtml(Session["reportt"] as StiReport, stream, _htmlSettings);
            StreamReader reader = new StreamReader(stream);
            // The export leaves the stream positioned at its end, so it is rewound before reading;
            // otherwise ReadToEnd would return an empty string.
            stream.Position = 0;
            string str = reader.ReadToEnd();
            // The HTML is made to open the print dialog when it loads, and the font family name is
            // rewritten.
            str = str.Replace("<body", "<body onload='window.print();' ").Replace("B Nazanin", "BNazanin");
            Response.Buffer = true;
            Response.ClearContent();
            Response.ClearHeaders();
            Response.ContentType = "text/html";
            Response.ContentEncoding = Encoding.UTF8;
            // The length is counted in UTF-8 bytes to match ContentEncoding, not in characters;
            // for example, a two-byte character counts as 2.
            Response.AddHeader("Content-Length", Encoding.UTF8.GetByteCount(str).ToString());
            Response.Write(str);
            Response.End();
        }
    }
}
