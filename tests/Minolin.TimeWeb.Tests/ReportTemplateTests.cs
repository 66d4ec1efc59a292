/*
 * Loads the report templates from a Reports folder beside the test binaries and checks the names
 * ReportService reads from them, then renders one template and reads the output back as text. Load
 * builds a new StiReport on each call, so every loop pass and test edits its own copy. The
 * rendering test sets a variable, grouping, sorting and a row panel, registers a two-row table
 * with RegData, then decodes the viewer helper's Base64 answer into lines and finds each person's
 * header and row.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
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
        /// <summary>
        /// Takes the template name without its extension, so "GroupReport.en" opens
        /// Reports\GroupReport.en.mrt under the AppDomain base directory.
        /// </summary>
        private static StiReport Load(string name)
        {
            var report = new StiReport();
            report.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Reports\" + name + ".mrt"));
            return report;
        }

        [Fact]
        public void GroupAndIndividualTemplatesHoldTheDataSourceAndBandsTheServiceReads()
        {
            // Each template is checked in both of its language variants, with the same data source
            // and band names.
            foreach (var name in new[] { "GroupReport", "GroupReport.en", "IndividualReport", "IndividualReport.en" })
            {
                var report = Load(name);
                Assert.Equal("DataSource", report.Dictionary.DataSources[0].Name);
                var header = Assert.IsType<StiGroupHeaderBand>(report.Pages[0].Components["GroupHeaderBand"]);
                Assert.IsType<StiGroupFooterBand>(report.Pages[0].Components["GroupFooterBand"]);
                Assert.IsType<StiDataBand>(report.Pages[0].Components["DataBand"]);
                // Only the individual templates must hold Panel5, and Assert.Same requires its
                // Parent to be that exact group header instance, not merely some band.
                if (name.StartsWith("Individual"))
                    Assert.Same(header, Assert.IsType<StiPanel>(header.Components["Panel5"]).Parent);
            }
            // The request templates only need to declare a variable with this exact name, spelled
            // as the lookup spells it.
            foreach (var name in new[] { "RequestReport", "RequestReport.en" })
                Assert.Contains(Load(name).Dictionary.Variables, n => n.Name == "RequsteStatus");
        }

        /// <summary>
        /// The individual report as ReportService lays it out (a row panel of the template's columns,
        /// grouped by person) and hands it to the viewer through its helper.
        /// </summary>
        [Fact]
        public void ARenderedReportShowsEachPersonAndEachRegisteredRow()
        {
            var report = Load("IndividualReport.en");
            // The title set here is expected later between tabs on the first rendered line.
            report.Dictionary.Variables["PageHeaderTitle"].Value = "Daily";
            var header = (StiGroupHeaderBand)report.Pages[0].Components["GroupHeaderBand"];
            // Groups by UserID in descending order, so Sara (UserID 2) comes before Ali (UserID 1)
            // even though Ali's row is added first; that is what the ali > sara check relies on.
            header.Condition.Value = "{DataSource.UserID}";
            header.SortDirection = StiGroupSortDirection.Descending;
            var band = (StiDataBand)report.Pages[0].Components["DataBand"];
            // The sort array pairs a direction with a column name.
            band.Sort = new[] { "ASC", "Date" };
            // The row panel holds three texts: the line number, the date and the work value passed
            // through CustomFormat.
            var row = new StiPanel { Name = "PanelRow" };
            row.Components.Add(new StiText { Text = "{Line}" });
            row.Components.Add(new StiText { Text = "{DataSource.Date}" });
            row.Components.Add(new StiText { Text = "{CustomFormat(DataSource.Work,1)}" });
            band.Components.Add(row);
            // Columns are added without a type, so the integer UserIDs are stored as text.
            var data = new DataTable();
            foreach (var column in new[] { "UserID", "PersonelCode", "FirstName", "LastName", "Date", "Work" })
                data.Columns.Add(column);
            data.Rows.Add(1, "0012", "Ali", "Rahimi", "2026/12/02", "480");
            data.Rows.Add(2, "0013", "Sara", "Nazari", "2026/12/01", "420");
            report.RegData(data);

            // The helper answers with Base64 of UTF-8 text; splitting on Environment.NewLine gives
            // one entry per rendered line.
            var document = Encoding.UTF8.GetString(Convert.FromBase64String(WCFHelper.StiSLRenderingReportHelper.CheckReportOnInteractions(report, true)))
                .Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            Assert.Contains("\tDaily\t", document[0]);
            var sara = Array.FindIndex(document, n => n.StartsWith("Personnel code: 0013\tName: Sara Nazari"));
            var ali = Array.FindIndex(document, n => n.StartsWith("Personnel code: 0012\tName: Ali Rahimi"));
            Assert.True(sara > 0 && ali > sara);
            Assert.Equal("1\t2026/12/01\tCustomFormat(420,1)", document[sara + 1]);
            Assert.Equal("1\t2026/12/02\tCustomFormat(480,1)", document[ali + 1]);
        }
    }
}
