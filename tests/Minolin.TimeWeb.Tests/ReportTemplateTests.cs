using System;
using System.IO;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Xunit;

namespace Minolin.TimeWeb.Tests
{
    /// <summary>
    /// The report templates the site ships (102 Reports/), loaded through the Stimulsoft stand-in
    /// from the path ReportService loads them from.
    /// </summary>
    public class ReportTemplateTests
    {
        private static StiReport Load(string name)
        {
            var report = new StiReport();
            report.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Reports\" + name + ".mrt"));
            return report;
        }

        [Fact]
        public void GroupAndIndividualTemplatesHoldTheDataSourceAndBandsTheServiceReads()
        {
            foreach (var name in new[] { "GroupReport", "GroupReport.en", "IndividualReport", "IndividualReport.en" })
            {
                var report = Load(name);
                Assert.Equal("DataSource", report.Dictionary.DataSources[0].Name);
                var header = Assert.IsType<StiGroupHeaderBand>(report.Pages[0].Components["GroupHeaderBand"]);
                Assert.IsType<StiGroupFooterBand>(report.Pages[0].Components["GroupFooterBand"]);
                Assert.IsType<StiDataBand>(report.Pages[0].Components["DataBand"]);
                if (name.StartsWith("Individual"))
                    Assert.Same(header, Assert.IsType<StiPanel>(header.Components["Panel5"]).Parent);
            }
            foreach (var name in new[] { "RequestReport", "RequestReport.en" })
                Assert.Contains(Load(name).Dictionary.Variables, n => n.Name == "RequsteStatus");
        }
    }
}
