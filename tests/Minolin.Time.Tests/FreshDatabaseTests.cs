using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Minolin.Time.Process;
using Xunit;

namespace Minolin.Time.Tests
{
    /// <summary>
    /// 083 TimeSchema.sql: the rows a fresh database holds that the code looks up by fixed ID.
    /// </summary>
    public class FreshDatabaseTests
    {
        private static string Schema([CallerFilePath] string path = null)
        {
            return File.ReadAllText(Path.Combine(Path.GetDirectoryName(path), "..", "..", "Minolin.Time.Log", "TimeSchema.sql"));
        }

        private static int[] SeededIDs(string insert)
        {
            var rows = Regex.Match(Schema(), Regex.Escape(insert) + @"(.*?)\) v \(", RegexOptions.Singleline).Groups[1].Value;
            return Regex.Matches(rows, @"\((\d+)[,)]").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToArray();
        }

        /// <summary>
        /// An irregular work group's profile on a fresh database: the seeded laws flagged IsIrregular
        /// with their defaults, typed the way the engine's Settings reads the stored rows.
        /// </summary>
        private static Dictionary<int, ValueType> SeededIrregularProfile(Settings settings)
        {
            var schema = Schema();
            var flagged = Regex.Match(schema, @"UPDATE Law SET IsIrregular = 1 WHERE LawID IN \(([^)]*)\)").Groups[1].Value
                .Split(',').Select(n => int.Parse(n.Trim())).Concat(SeededIDs("IsIrregular, IsOrdinary)")).ToHashSet();
            var start = schema.IndexOf("INSERT INTO Law (");
            var laws = schema.Substring(start, schema.IndexOf("SET IDENTITY_INSERT Law OFF") - start);
            return Regex.Matches(laws, @"\((\d+), N'[^']*', N'([^']*)', (\d)\)").Cast<Match>()
                .Where(m => flagged.Contains(int.Parse(m.Groups[1].Value)))
                .ToDictionary(m => int.Parse(m.Groups[1].Value), m => settings.Parse(m.Groups[2].Value, byte.Parse(m.Groups[3].Value)));
        }

        // The request rights (new 186-191, verify 192-197) that 087 checks and the client's
        // HasRegisterAccess looks up, throwing on a missing one; the administrator holds them all.
        [Fact]
        public void FreshDatabaseHoldsEveryRequestRight()
        {
            Assert.Subset(SeededIDs("INSERT INTO Access (AccessID, AccessName)").ToHashSet(), Enumerable.Range(186, 12).ToHashSet());
            Assert.True(Minolin.Time.General.UserUtil.HasGrantAccess(int.MinValue, 192));
        }

        // 085's irregular engine matches the turns 800/820/840/860 and reads each one's start and
        // end at the turn plus 7 and 8.
        [Fact]
        public void TheIrregularEngineTurnsAndTheirTimesAreLaws()
        {
            var turns = new[] { 800, 820, 840, 860 };
            Assert.Equal(turns.SelectMany(n => new[] { n, n + 7, n + 8 }), SeededIDs("IsIrregular, IsOrdinary)"));
        }

        // The irregular engine prepares each day (085 IrregularProcessClass.Process through
        // ProcessClass.PrepareDay) and checks a shift's punches (CheckTrafficValidity) from the
        // group's profile; on the seeded irregular set neither misses a law or its type.
        [Fact]
        public void TheIrregularEngineReadsItsLawsFromTheSeededIrregularSet()
        {
            var settings = (Settings)FormatterServices.GetUninitializedObject(typeof(Settings));
            var profile = new LawProfile { Detail = SeededIrregularProfile(settings) };
            foreach (var status in new[] { DayStatus.Normal, DayStatus.Absence })
            {
                var day = new CalendarDayItem(new DateTime(2024, 5, 4), null, null) { LawProfile = profile, Status = status };
                TimeSpan vacation = TimeSpan.Zero, spentSaved = TimeSpan.Zero, incentive = TimeSpan.Zero, over = TimeSpan.Zero;
                short medical = 0;
                ProcessClass.PrepareDay(day, null, ref vacation, ref medical, ref spentSaved, ref incentive, ref over);
                Assert.Equal(TimeSpan.Zero, day.AbsenceEquiDeduction);
            }
            var shift = new ProcessedShiftItem { LawProfile = profile, Traffics = new List<Traffic>() };
            Assert.True(shift.CheckTrafficValidity(settings));
        }
    }
}
