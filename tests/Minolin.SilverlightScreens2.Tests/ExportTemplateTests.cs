/*
 * Checks the report template model in two ways. Format lists passed to its constructor get IDs
 * counted from one. PropertyChanged for PagedOptionalColumns follows only the collection currently
 * set as OptionalColumns.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Minolin.Time.Silverlight.General.ReportServiceReference;
using Minolin.Time.Silverlight.Report;
using Xunit;

namespace Minolin.SilverlightScreens2.Tests
{
    // 095: the report template / export column editor model.
    public class ExportTemplateTests
    {
        [Fact]
        public void FormatsAreNumberedFromOneAndOnlyTheCurrentColumnListRefreshesTheView()
        {
            var template = new ReportTemplateExtend(new List<string> { "yyyy/MM/dd", "yy/MM/dd" }, new List<string> { "HH:mm" });
            Assert.Equal(new[] { 1, 2 }, new[] { template.DateFormatTypes[0].ID, template.DateFormatTypes[1].ID });
            Assert.Equal(1, template.TimeFormatTypes[0].ID);

            var changed = new List<string>();
            template.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            // The replaced collection is kept so that adding to it later shows the model no longer
            // reacts to it.
            var old = template.OptionalColumns;
            var columns = new ObservableCollection<TemplateOutput>();
            template.OptionalColumns = columns;
            Assert.Contains("PagedOptionalColumns", changed);

            changed.Clear();
            old.Add(new TemplateOutput());
            Assert.Empty(changed);
            columns.Add(new TemplateOutput());
            // Adding to the current collection raises exactly one notification, and only for the
            // paged view.
            Assert.Equal(new[] { "PagedOptionalColumns" }, changed);
        }
    }
}
