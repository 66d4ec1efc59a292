/*
 * Checks that a schedule repeating every seven hours keeps producing run times past midnight of
 * its first day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Minolin.DeviceConsole.ClientSocket;
using Xunit;

namespace Minolin.DeviceConsole.Contracts.Tests
{
    public class SchedulingTests
    {
        [Fact]
        public void ARepeatThatCrossesMidnightKeepsTheRunAfterIt()
        {
            var every7Hours = new Scheduling { Type = ScheduleType.SpecialSchedule | ScheduleType.EveryDay | ScheduleType.EveryTime, Times = new List<TimeSpan> { TimeSpan.FromHours(7) } };
            var periods = every7Hours.GetTimePeriods(new DateTime(2024, 4, 24), 2);
            // Dividing each period by 3,600,000 ms gives hours: 7, 14, 21, and then 28, the run
            // after midnight.
            Assert.Equal(new long[] { 7, 14, 21, 28 }, periods.Take(4).Select(n => n / 3600000));
        }
    }
}
