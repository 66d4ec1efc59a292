/*
 * Checks IsRunHour at its boundaries on a single day: 01:00:00 counts and 07:00:00 does not, so
 * the window is [01:00, 07:00), and an evening time falls outside it.
 */
using System;
using Minolin.Time.Commander.Service;
using Xunit;

namespace Minolin.TimeServices.Tests
{
    public class CommanderServiceTests
    {
        [Theory]
        [InlineData("00:59:59", false)]
        [InlineData("01:00:00", true)]
        [InlineData("06:59:59", true)]
        [InlineData("07:00:00", false)]
        [InlineData("18:10:00", false)]
        public void TimersActOnlyFromOneToSeven(string time, bool acts)
        {
            Assert.Equal(acts, CommanderService.IsRunHour(new DateTime(2024, 3, 1) + TimeSpan.Parse(time)));
        }
    }
}
