using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xunit;

namespace Minolin.Time.Tests
{
    /// <summary>
    /// 083 TimeSchema.sql: the rows a fresh database holds that the code looks up by fixed ID.
    /// </summary>
    public class FreshDatabaseTests
    {
        private static int[] SeededIDs(string insert, [CallerFilePath] string path = null)
        {
            var schema = File.ReadAllText(Path.Combine(Path.GetDirectoryName(path), "..", "..", "083_MinolinTimeLog", "TimeSchema.sql"));
            var rows = Regex.Match(schema, Regex.Escape(insert) + @"(.*?)\) v \(", RegexOptions.Singleline).Groups[1].Value;
            return Regex.Matches(rows, @"\((\d+)[,)]").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToArray();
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
    }
}
