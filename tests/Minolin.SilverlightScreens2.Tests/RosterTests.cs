/*
 * Tests for the irregular roster screen. The Row tests set each day's tri-state Status and read
 * the duty and on-call sums that the row keeps up to date. One test checks how the shift window
 * reports a day that ends at midnight. The last test checks that the employee sheet fills a week
 * of Shamsi days from a Gregorian start date, and that it reuses one collection when the start
 * date changes.
 */
using System;
using System.Collections.Generic;
using Minolin.Time.Silverlight.Shift;
using Solmevel.Silverlight.Localization;
using Xunit;

namespace Minolin.SilverlightScreens2.Tests
{
    // 099: the irregular roster sheet (duty and on-call day counts per shift row, and the week of
    // columns the employee sheet shows).
    public class RosterTests
    {
        /// <summary>
        /// Each test builds its own three-day row, so counts changed by one test never carry into
        /// another.
        /// </summary>
        private static Row NewRow()
        {
            return new Row(new List<bool> { true, true, true }, null, "Morning", 0, 1);
        }

        [Fact]
        public void TickingADayCountsItAsDutyThenOnCallThenOff()
        {
            var row = NewRow();
            // The acronym is taken from the shift name: "Morning" gives "M".
            Assert.Equal("M", row.AcronymName);
            Assert.Equal(3, row.IsCheckeds.Count);

            // Status has three states. True counts the day as duty, null as on-call, and false as
            // neither. Moving the same day through the three states shifts it from one sum to the
            // other and then out of both.
            row.IsCheckeds[1].Status = true;
            Assert.Equal(1, row.SumDaysPersonnel);

            row.IsCheckeds[1].Status = null;
            Assert.Equal(0, row.SumDaysPersonnel);
            Assert.Equal(1, row.SumDaysOnCall);

            row.IsCheckeds[1].Status = false;
            Assert.Equal(0, row.SumDaysPersonnel);
            Assert.Equal(0, row.SumDaysOnCall);
        }

        [Fact]
        public void LoadingAnOnCallDayTakesNoDutyDayOff()
        {
            var row = NewRow();
            // With Initialize set, a day loaded as on-call adds to the on-call sum and leaves the
            // duty sum at 0.
            row.Initialize = true;
            row.IsCheckeds[0].Status = null;
            Assert.Equal(0, row.SumDaysPersonnel);
            Assert.Equal(1, row.SumDaysOnCall);
        }

        [Fact]
        public void ADayEndingAtMidnightOpensAsItsOwnDayAt24Hours()
        {
            // The shift window opens a day of 08:00 to midnight with end day index 2.
            var model = new ShiftItemViewModel(false, 1, 2, DateTime.Today.AddHours(8), TimeSpan.FromDays(1), false);
            // A shift starting at 08:00 and running one day, passed with end day 2, comes back as
            // end day 1 at 24:00, so it stays on its own day.
            Assert.Equal(1, model.ShiftItemEndDay);
            Assert.Equal(TimeSpan.FromDays(1), model.ShiftItemEnd);
        }

        [Fact]
        public void EmployeeSheetShowsTheSevenShamsiDaysFromTheStartDate()
        {
            var model = new IrrgegularEmployeeViewModel();
            // 21 March 2013 is 1/1/1392 (day, month, year order), so the week runs from 1/1 to
            // 7/1.
            model.StartDate = new DateTime(2013, 3, 21);
            var days = model.Days;
            Assert.Equal(7, days.Count);
            Assert.Equal(new ShamsiDate(1, 1, 1392), days[0]);
            Assert.Equal(new ShamsiDate(7, 1, 1392), days[6]);

            model.StartDate = new DateTime(2013, 4, 20);
            // Days returns the same collection after StartDate changes and is refilled in place.
            // Anything holding the old reference sees the new week.
            Assert.Same(days, model.Days);
            Assert.Equal(7, days.Count);
            // 20 April 2013 is 31/1/1392, so this week crosses into month 2 and ends on 6/2.
            Assert.Equal(new ShamsiDate(31, 1, 1392), days[0]);
            Assert.Equal(new ShamsiDate(6, 2, 1392), days[6]);
        }
    }
}
