/*
 * Sends a shift to the hosted ShiftService and expects the token check to refuse it, then calls
 * ShiftClass directly: its reads with no database, CloseGap over a chain of shift periods and
 * GetDutyDays over a repeating cycle. The direct calls need no host and no SiteApplication.Start.
 */
using System;
using System.Collections.ObjectModel;
using Minolin.Time.Shift;
using Minolin.Time.Silverlight.Web.Web_Services;
using Xunit;
using ShiftClient = Minolin.Time.Silverlight.General.ShiftServiceReference;

namespace Minolin.TimeWeb.Tests
{
    public class ShiftServiceTests
    {
        [Fact]
        public void AShiftWithItemsReachesTheTokenCheckAndFailsAtTheDatabase()
        {
            SiteApplication.Start();
            using (var site = new WebSite(typeof(ShiftService)))
            {
                var client = site.Channel<ShiftClient.ShiftService>();
                // One shift item starting at 8 hours and lasting 9, with one work item of type 1
                // covering all 9 hours, in work group 2.
                var shift = new ShiftClient.Shift
                {
                    ShiftName = "Day",
                    Length = 1,
                    ShiftMode = 1,
                    WorkGroupIDs = new ObservableCollection<int> { 2 },
                    ShiftItems = new ObservableCollection<ShiftClient.ShiftItem>
                    {
                        new ShiftClient.ShiftItem
                        {
                            StartTime = TimeSpan.FromHours(8),
                            Length = TimeSpan.FromHours(9),
                            WorkItems = new ObservableCollection<ShiftClient.WorkItem> { new ShiftClient.WorkItem { Length = TimeSpan.FromHours(9), WorkTypeID = 1 } }
                        }
                    }
                };
                // Token byte 3 is unknown, so the call is expected to stop at the token check.
                var result = client.EndAddShift(client.BeginAddShift(new byte[] { 3 }, shift, null, null));

                Assert.False(result.IsSucceeded);
                Assert.Equal(ShiftClient.ErrorType.InvalidToken, result.ErrorType);
            }
        }

        [Fact]
        public void AFailedReadAnswersTheShiftIDMinusOneMarkerTheClientChecks()
        {
            // No SQL Server here: the reads fail at the connection.
            Assert.Equal(-1, ShiftClass.GetShift(1).ShiftID);
            // GetShiftInfos is expected to return exactly one element, and that element carries
            // the -1 marker.
            Assert.Equal(-1, Assert.Single(ShiftClass.GetShiftInfos(null)).ShiftID);
        }

        [Fact]
        public void RemovingAPermanentShiftClosesTheGapInItsChain()
        {
            // The chain is built by a Func so each CloseGap call gets new objects; the predecessor
            // ends at the removed start and the successor starts at the removed end.
            var removed = new ShiftPeriod { ID = 2, StartDate = new DateTime(2023, 9, 1), EndDate = new DateTime(2024, 6, 1) };
            Func<ShiftPeriod[]> chain = () => new[]
            {
                new ShiftPeriod { ID = 1, StartDate = new DateTime(2023, 5, 1), EndDate = removed.StartDate },
                new ShiftPeriod { ID = 3, StartDate = removed.EndDate.Value }
            };

            // A user's predecessor runs to the removed end; a work group's stops at the next Shamsi
            // new year (1 Farvardin 1403).
            Assert.Equal(removed.EndDate, ShiftClass.CloseGap(chain(), removed, false).EndDate);
            // The third argument true selects the work group case.
            Assert.Equal(new DateTime(2024, 3, 20), ShiftClass.CloseGap(chain(), removed, true).EndDate);
            // Without a predecessor the next one takes over the removed start.
            var next = ShiftClass.CloseGap(new[] { chain()[1] }, removed, true);
            Assert.Equal(3, next.ID);
            Assert.Equal(removed.StartDate, next.StartDate);
        }

        [Fact]
        public void DutyDaysFollowTheCycleFromTheOffset()
        {
            var start = new DateTime(2024, 3, 20);
            // A three-day cycle working on its first two days, entered on its third day.
            var days = ShiftClass.GetDutyDays(new[] { 480, 1440 + 480 }, 3, 2, start, start.AddDays(4));

            Assert.Equal(new[] { start.AddDays(1), start.AddDays(2), start.AddDays(4) }, days);
        }
    }
}
