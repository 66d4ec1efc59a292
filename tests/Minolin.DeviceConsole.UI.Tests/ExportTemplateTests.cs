using System;
using System.Linq;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.UI;
using Xunit;

namespace Minolin.DeviceConsole.UI.Tests
{
    public class ExportTemplateTests
    {
        [Fact]
        public void DefaultExportTemplateGivesEveryTrafficTypeItsCode()
        {
            var template = new ExportTemplate();

            // The export writes CustomTypesDictionary[traffic type] for each traffic row.
            foreach (TrafficType type in new[] { TrafficType.Custom, TrafficType.General, TrafficType.Exit, TrafficType.OrganizationDelay })
                Assert.Equal(((int)type).ToString("00"), template.CustomTypesDictionary[(int)type]);
            // New line between records and the first separator between fields.
            Assert.Equal(7, template.SelectedRecordSeparatorType.ID);
            Assert.Equal(1, template.SelectedFieldSeparatorType.ID);
        }
    }
}
