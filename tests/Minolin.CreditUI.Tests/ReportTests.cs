/*
 * Loads the packed Stimulsoft report templates kept as strings in the UI assembly's resources and
 * checks their structure. One test looks for the named header, data and footer components that the
 * aggregate report windows rearrange. The other checks that each listed template has a single page
 * with a data band and that the logo resource exists.
 */
using System.Linq;
using System.Resources;
using Minolin.CreditManagement.UI;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Xunit;

namespace Minolin.CreditUI.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// The base name must match the embedded resource name; with a wrong name every GetString
        /// throws MissingManifestResourceException.
        /// </summary>
        private static readonly ResourceManager Resources = new ResourceManager("Minolin.CreditManagement.UI.Properties.Resources", typeof(LocalSetting).Assembly);

        [Fact]
        public void AggregateReportsHoldTheColumnsTheirWindowsRearrange()
        {
            // With a transaction type chosen, the card and user aggregate windows remove the type
            // column and move the totals under these headers; a template without them fails the report.
            foreach (var report in new[] { "CardTransactionAggregateReport", "UserTransactionAggregateReport" })
            {
                var stiReport = new StiReport();
                stiReport.LoadPackedReport(Resources.GetString(report));

                var page = stiReport.Pages[0];
                var header = (StiHeaderBand)page.Components["HeaderBand1"];
                var data = (StiDataBand)page.Components["DataBand1"];
                var footer = (StiFooterBand)page.Components["FooterBand1"];
                foreach (var name in new[] { "TransactionTypeHeader", "CreditorHeader", "DebtorHeader" })
                    Assert.NotNull(header.Components[name]);
                // The card report must hold CardNumberHeader and the user report RowHeader, chosen
                // by the report name's prefix.
                Assert.NotNull(header.Components[report.StartsWith("Card") ? "CardNumberHeader" : "RowHeader"]);
                Assert.NotNull(data.Components["TransactionType"]);
                foreach (var name in new[] { "TotalSumCreditor", "TotalSumDebtor", "totalSum" })
                    Assert.NotNull(footer.Components[name]);
            }
        }

        [Fact]
        public void EveryReportHasATemplateAndTheLogo()
        {
            foreach (var report in new[] { "CardTransactionAggregateReport", "CardTransactionDenotativeReport", "CardTransactionDetailedDenotativeReport", "ItemTransactionAggregateReport", "ItemTransactionDenotativeReport", "ItemTransactionDetailedDenotativeReport", "UserTransactionAggregateReport", "UserTransactionDenotativeReport" })
            {
                var stiReport = new StiReport();
                stiReport.LoadPackedReport(Resources.GetString(report));
                // Single throws unless the template has exactly one page, and the report name
                // becomes the failure message, so the failing template is identifiable.
                Assert.True(stiReport.Pages.Single().Components.OfType<StiDataBand>().Any(), report);
            }
            Assert.NotNull(Resources.GetObject("palizlogo"));
        }
    }
}
