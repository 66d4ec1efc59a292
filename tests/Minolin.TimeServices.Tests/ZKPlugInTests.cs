using System.Collections.Generic;
using System.Data;
using Minolin.Time.Device.Service.PlugIn;
using Solmevel.PlugInManagement;
using Xunit;

namespace Minolin.TimeServices.Tests
{
    public class ZKPlugInTests
    {
        [Fact]
        public void AnotherDeviceOnTheSameAddressIsADuplicate()
        {
            var factory = new TimeAttendanceDevicePlugInFactory();
            factory.QueryPlugIns();
            using (var plugIn = factory.CreatePlugInInstance("ZKSeries"))
            {
                plugIn.SetParameterVaue("IPAddress", "127.0.0.1");
                plugIn.SetParameterVaue("Port", "4370");
                Assert.Equal("127.0.0.1:4370", plugIn.UniqueKey);
                var others = new DataTable();
                others.Columns.Add("IPAddress");
                others.Columns.Add("Port");
                others.Rows.Add("127.0.0.1", "4371");
                List<ParameterCheckResult> results;
                plugIn.CheckParameter(others, out results);
                Assert.Empty(results);
                others.Rows.Add("127.0.0.1", "4370");
                plugIn.CheckParameter(others, out results);
                Assert.Equal(CheckResult.Duplicate, Assert.Single(results).Result);
            }
        }
    }
}
