/*
 * Checks that ProcessIntervals over a user's shift rows lets a temporary shift replace the
 * permanent one only inside the temporary dates, which splits the range into three pieces.
 */
using System;
using System.Linq;
using Minolin.Time.Process;
using Xunit;

namespace Minolin.Time.Tests
{
    /// <summary>
    /// A user's shift rows as ProcessedUserShiftTableAdapter reads them (UserShift.IsTemporary, set
    /// by 119): a temporary shift wins over the permanent one for its own dates.
    /// </summary>
    public class TemporaryShiftTests
    {
        private static readonly DateTime Day = new DateTime(2024, 5, 4);

        [Fact]
        public void TemporaryShiftReplacesThePermanentOneForItsDates()
        {
            var table = new ProcessDataSet.ProcessedUserShiftDataTable();
            // Each tuple is ShiftID, start and end as day offsets from Day, and IsTemporary:
            // permanent shift 1 covers days 0-10, temporary shift 2 days 3-5.
            foreach (var row in new[] { Tuple.Create(1, 0, 10, false), Tuple.Create(2, 3, 5, true) })
            {
                var r = table.NewTypedRow();
                r.ShiftID = row.Item1;
                r.StartDate = Day.AddDays(row.Item2);
                r.EndDate = Day.AddDays(row.Item3);
                r.IsTemporary = row.Item4;
                table.Rows.Add(r);
            }

            var shifts = table.ProcessIntervals(Day, Day.AddDays(10), n => new ProcessedShift { ShiftID = n?.ShiftID });

            // Days 0-3 stay on shift 1, days 3-5 go to shift 2, and shift 1 resumes from day 5.
            Assert.Equal(new int?[] { 1, 2, 1 }, shifts.Select(n => n.ShiftID));
            Assert.Equal(new[] { Day, Day.AddDays(3), Day.AddDays(5) }, shifts.Select(n => n.ProcessedStart));
            Assert.Equal(Day.AddDays(10), shifts.Last().ProcessedEnd);
        }
    }
}
