/*
 * Builds shifts, punches and day items in memory and runs the attendance engine's span pairing and
 * classification on them, with no database. The helpers chain: NormalDay gives a day with a law
 * profile, Shift wraps it in an 08:00-16:00 shift with one work item and the given punches, and
 * Classify pairs the punches with ProcessTraffics and passes each span through OccuredItem.Add.
 * Further tests cover turning typed work group rows into intervals, the week number and the shift
 * cycle length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Minolin.Time.Process;
using Xunit;

namespace Minolin.Time.Tests
{
    /// <summary>
    /// The attendance engine's day rules on shift items, punches, requests and typed rows built in
    /// memory. LawUtility and Settings load their lookups from SQL Server in their constructors, so
    /// the tests make them with the lookups they would have read: no extra law types and the
    /// day-matching mode.
    /// </summary>
    public class ProcessTests
    {
        /// <summary>
        /// Every shift, punch and interval is counted from this date, so the hours in the tests are
        /// hours into this day.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2024, 5, 4);

        private static LawUtility Laws()
        {
            // Making the object without running a constructor skips the database read; the four
            // lookup fields are then set empty, so no leave or mission law counts as daily or
            // hourly.
            var laws = (LawUtility)FormatterServices.GetUninitializedObject(typeof(LawUtility));
            typeof(LawUtility).GetField("DailyVacation").SetValue(laws, new Dictionary<int, byte>());
            typeof(LawUtility).GetField("HourlyVacation").SetValue(laws, new Dictionary<int, byte>());
            typeof(LawUtility).GetField("DailyMissions").SetValue(laws, new List<int>());
            typeof(LawUtility).GetField("HourlyMissions").SetValue(laws, new List<int>());
            return laws;
        }

        private static Settings MatchDaySettings()
        {
            // Every field keeps its type's default value, because no constructor runs.
            return (Settings)FormatterServices.GetUninitializedObject(typeof(Settings));
        }

        private static LawProfile Profile(bool overtimeCountsAsOver = true)
        {
            // Law 100 is the only value the tests change: when it is true, presence in overtime
            // work is Over, and when it is false it is Extra.
            return new LawProfile
            {
                Detail = new Dictionary<int, ValueType> { { 570, false }, { 575, false }, { 100, overtimeCountsAsOver }, { 140, true }, { 143, true } }
            };
        }

        /// <summary>
        /// An 08:00-16:00 shift item of one work item of the given type, with the punches given.
        /// </summary>
        private static ProcessedShiftItem Shift(CalendarDayItem day, WorkType workType, params Traffic[] punches)
        {
            var shift = new ProcessedShiftItem
            {
                ProcessedStart = Day.AddHours(8),
                ProcessedEnd = Day.AddHours(16),
                LawProfile = day.LawProfile,
                DayItem = day,
                HasValidTraffics = true,
                Traffics = punches.ToList(),
            };
            // The one work item spans the whole shift, so the WorkItems[0] used by Classify covers
            // every span the punches make.
            shift.WorkItems = new List<ProcessedWorkItem> { new ProcessedWorkItem { WorkTypeID = workType, ProcessedStart = shift.ProcessedStart, ProcessedEnd = shift.ProcessedEnd } };
            return shift;
        }

        private static CalendarDayItem NormalDay(LawProfile profile = null)
        {
            // With no profile given, the day takes the default one, where law 100 is true.
            return new CalendarDayItem(Day, null, null) { LawProfile = profile ?? Profile() };
        }

        private static Traffic Punch(int hour, TrafficType type)
        {
            return new Traffic { TrafficDate = Day.AddHours(hour), TrafficTypeID = type };
        }

        /// <summary>
        /// Pairs the punches into spans and classifies each span as the engine does for a day.
        /// </summary>
        private static List<OccuredItem.AppliedOccuredItem> Classify(ProcessedShiftItem shift, RequestType requestType = RequestType.Normal, int requestSubType = 0, bool presentOnly = false)
        {
            var results = new List<OccuredItem.AppliedOccuredItem>();
            // With presentOnly set, absent spans are skipped, so none of them reaches the classing
            // that reads law lookups from the database.
            foreach (var span in shift.ProcessTraffics().Where(n => n.IsPresent || !presentOnly))
            {
                var item = new OccuredItem
                {
                    ShiftItem = shift,
                    DayItem = shift.DayItem,
                    WorkItem = shift.WorkItems[0],
                    TrafficItem = span,
                    Start = span.Start,
                    End = span.End,
                    RequestTypeID = requestType,
                    RequestSubTypeID = requestSubType,
                };
                // Each span gets its own lookups and settings; a null result means the span was
                // not classified.
                results.Add(item.Add(Laws(), MatchDaySettings()));
            }
            return results;
        }

        [Fact]
        public void FullShiftWithEntryAndExitIsDutyTime()
        {
            // Entry at 08:00 and exit at 16:00 cover the whole shift, giving one present span of
            // 16 - 8 = 8 hours.
            var results = Classify(Shift(NormalDay(), WorkType.Duty, Punch(8, TrafficType.Enter), Punch(16, TrafficType.Exit)));

            var duty = Assert.Single(results);
            Assert.Equal(ProcessResultType.Duty, duty.ProcessResultType);
            Assert.Equal(TimeSpan.FromHours(8), duty.ProcessedValue);
        }

        [Fact]
        public void LateArrivalLeavesAnAbsentSpanBeforeTheFirstPunch()
        {
            var shift = Shift(NormalDay(), WorkType.Duty, Punch(9, TrafficType.Enter), Punch(16, TrafficType.Exit));

            var spans = shift.ProcessTraffics().ToList();
            // Entry at 09:00 leaves 08:00-09:00 as an absent span, and the present span runs from
            // 09:00 to 16:00.
            Assert.Equal(new[] { false, true }, spans.Select(n => n.IsPresent));
            Assert.Equal(new[] { Day.AddHours(8), Day.AddHours(9) }, spans.Select(n => n.Start));

            // The present span is duty time. (Classing the absent one as lack reads the law lookups
            // from the database.)
            var duty = Assert.Single(Classify(shift, presentOnly: true));
            Assert.Equal(ProcessResultType.Duty, duty.ProcessResultType);
            Assert.Equal(TimeSpan.FromHours(7), duty.ProcessedValue);
        }

        [Fact]
        public void ShiftWithoutPunchesIsOneAbsentSpan()
        {
            var shift = Shift(NormalDay(), WorkType.Duty);

            // With no punches, the whole 08:00-16:00 shift is a single absent span.
            var absent = Assert.Single(shift.ProcessTraffics());
            Assert.False(absent.IsPresent);
            Assert.Equal(shift.ProcessedStart, absent.Start);
            Assert.Equal(shift.ProcessedEnd, absent.End);

            // Without valid punches the span is not classified at all.
            shift.HasValidTraffics = false;
            // Classify still returns one entry per span, and for this span that entry is null.
            Assert.Null(Assert.Single(Classify(shift)));
        }

        [Fact]
        public void PresenceInOvertimeWorkFollowsLaw100()
        {
            // The default profile has law 100 set to true, so a full presence in Over work is
            // classed as Over.
            var over = Assert.Single(Classify(Shift(NormalDay(), WorkType.Over, Punch(8, TrafficType.Enter), Punch(16, TrafficType.Exit))));
            Assert.Equal(ProcessResultType.Over, over.ProcessResultType);

            // With law 100 set to false, the same presence is Extra, and the result names law 100
            // as the law that decided it.
            var extra = Assert.Single(Classify(Shift(NormalDay(Profile(overtimeCountsAsOver: false)), WorkType.Over, Punch(8, TrafficType.Enter), Punch(16, TrafficType.Exit))));
            Assert.Equal(ProcessResultType.Extra, extra.ProcessResultType);
            Assert.Equal(ExtraWorkType.Over, extra.ExtraWorkType);
            Assert.Equal(100, extra.SubjectLaw);
        }

        [Fact]
        public void AbsenceOnALeaveDayCountsAsLeaveAndOnOffTimeAsNothing()
        {
            // A day the engine has marked as vacation by a daily leave request (law 10).
            var leaveDay = NormalDay();
            // Only a day whose status is Vacation turns the unpunched shift into leave; the
            // request code comes from the request subtype, 10.
            leaveDay.Status = DayStatus.Vacation;
            var vacation = Assert.Single(Classify(Shift(leaveDay, WorkType.Duty), RequestType.Vacation, 10));
            Assert.Equal(ProcessResultType.Vacation, vacation.ProcessResultType);
            Assert.Equal(10, vacation.RequestCode);
            Assert.Equal(TimeSpan.FromHours(8), vacation.ProcessedValue);

            // An Off work item with no punches gives ProcessResultType.None and not an absence.
            var off = Assert.Single(Classify(Shift(NormalDay(), WorkType.Off)));
            Assert.Equal(ProcessResultType.None, off.ProcessResultType);
        }

        [Fact]
        public void WorkGroupRowsBecomeIntervalsWithGapsFilled()
        {
            var table = new ProcessDataSet.ProcessedWorkGroupDataTable();
            var row = table.NewTypedRow();
            row.WorkGroupID = 5;
            row.IsTemporary = false;
            row.ShiftTypeID = 2;
            row.StartDate = Day.AddDays(1);
            row.EndDate = Day.AddDays(3);
            table.Rows.Add(row);

            // The factory is called with null for each gap. The one row covers days 1 to 3 of the
            // 0-5 window, so the result is a gap on days 0-1, group 5 on days 1-3, and a gap on
            // days 3-5 that ends at the window's end.
            var groups = table.ProcessIntervals(Day, Day.AddDays(5), n => new ProcessedWorkGroup { WorkGroupID = n == null ? (int?)null : n.WorkGroupID });

            Assert.Equal(new int?[] { null, 5, null }, groups.Select(n => n.WorkGroupID));
            Assert.Equal(new[] { Day, Day.AddDays(1), Day.AddDays(3) }, groups.Select(n => n.ProcessedStart));
            Assert.Equal(Day.AddDays(5), groups.Last().ProcessedEnd);
        }

        // 1403/1/1 is a Wednesday, so week 1 runs Wednesday to Friday and the Saturday after it
        // opens week 2.
        [Fact]
        public void TheFirstSaturdayOfTheYearOpensWeekTwo()
        {
            DateTime start, end;
            // 23 March 2024 is a Saturday, and the week returned starts on that same day.
            Assert.Equal(2, Settings.GetCurrentWeek(new DateTime(2024, 3, 23), out start, out end));
            Assert.Equal(new DateTime(2024, 3, 23), start);
        }

        // A cycle whose last item runs 08:00-18:00 on its second day lasts two days.
        [Fact]
        public void ShiftCycleEndingOnItsSecondDayLastsTwoDays()
        {
            // The start is 24 * 60 + 8 * 60 = 1920 minutes, which is 08:00 on the second day;
            // adding 600 minutes ends at 18:00 that day, so the length is 2880 minutes.
            Assert.Equal(2 * 24 * 60, ProcessClass.GetShiftLength(24 * 60 + 8 * 60, 10 * 60));
        }
    }
}
