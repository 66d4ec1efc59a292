using Minolin.Time.WorkGroup;
using Xunit;

namespace Minolin.Time.Tests
{
    public class WorkGroupTests
    {
        [Fact]
        public void FailedReadReturnsTheMarkerEntry()
        {
            // No SQL Server runs here: the query fails and the list says so with ID -1.
            var calendars = WorkGroupClass.GetWorkGroupCalendars(1);
            Assert.Single(calendars);
            Assert.Equal(-1, calendars[0].CalendarID);
        }
    }
}
