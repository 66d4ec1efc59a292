namespace Minolin.Time.Silverlight.Web {
    public partial class Report {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Stimulsoft.Report.Web.StiWebViewer StiWebViewer1;
    }
}
