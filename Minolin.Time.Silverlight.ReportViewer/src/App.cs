using System;
using System.Windows;
using Minolin.Time.Silverlight.General;

namespace Minolin.Time.Silverlight.ReportViewer
{
    /// <summary>
    /// Shows MainPage for the report that the host (102 Report.aspx) passes as
    /// "reportParams=&lt;Base64 of the serialized ReportParam&gt;".
    /// </summary>
    public class App : Application
    {
        public ReportParam ReportParam { get; private set; }

        [STAThread]
        public static void Main(string[] args)
        {
            new App().Run();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            foreach (string arg in e.Args)
            {
                if (arg.StartsWith("reportParams="))
                    ReportParam = Convert.FromBase64String(arg.Substring("reportParams=".Length)).Deserialize<ReportParam>();
            }
            MainWindow = new Window { Content = new MainPage() };
            MainWindow.Show();
        }
    }
}
