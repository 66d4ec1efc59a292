/*
 * Builds typed report rows in memory, runs them through ShiftItemReport.CreateDataTable and
 * AddUserRows, and asserts on the DataTable that comes out. Laws supplies a LawUtility whose
 * lookup collections are empty, and Profile builds the column template. Fill combines both with
 * one user, two days of daily info, one occurrence and two punches. Each test changes only the
 * template flags or the occurrences and laws it passes, so every assertion links one input to one
 * output cell.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using Minolin.Time.Process;
using Minolin.Time.Report;
using Xunit;

namespace Minolin.Time.Tests
{
    /// <summary>
    /// The denotative report (086 ShiftItemReport) filled from typed rows built in memory, as
    /// ReportClass.GetReport fills it from the database.
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// The first reported day; Fill's second daily row is the next day, and its occurrence and
        /// both punches fall on this date.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2024, 5, 4);

        private static LawUtility Laws()
        {
            // GetUninitializedObject creates the instance without running any constructor, so none
            // of LawUtility's own loading happens and every field starts out null.
            var laws = (LawUtility)FormatterServices.GetUninitializedObject(typeof(LawUtility));
            // The fields are looked up by name through reflection, so each string must match a
            // public field of LawUtility; a collection left unset would stay null when the report
            // reads it.
            typeof(LawUtility).GetField("DailyVacation").SetValue(laws, new Dictionary<int, byte>());
            typeof(LawUtility).GetField("HourlyVacation").SetValue(laws, new Dictionary<int, byte>());
            typeof(LawUtility).GetField("DailyMissions").SetValue(laws, new List<int>());
            typeof(LawUtility).GetField("HourlyMissions").SetValue(laws, new List<int>());
            return laws;
        }

        /// <summary>
        /// Builds an eight-column export template in which every column is exported; each pair is
        /// an OutputID and the column name the report gives it.
        /// </summary>
        private static ReportDataSet.ReportTemplateDetailDataTable Profile(bool withoutZeroLack)
        {
            var profile = new ReportDataSet.ReportTemplateDetailDataTable();
            var columns = new[] { Tuple.Create(1, "DayType"), Tuple.Create(10, "Date"), Tuple.Create(12, "PersonelCode"), Tuple.Create(15, "Status"),
                Tuple.Create(204, "In"), Tuple.Create(205, "Out"), Tuple.Create(150, "Overtime"), Tuple.Create(272, "Lack") };
            for (int i = 0; i < columns.Length; i++)
            {
                var row = profile.NewTypedRow();
                row.Sequence = i;
                row.OutputID = columns[i].Item1;
                row.ColumnName = columns[i].Item2;
                row.IsExport = true;
                // True only for OutputID 272, so Fill(true) filters days on the Lack value alone.
                row.WithoutZeroValue = withoutZeroLack && columns[i].Item1 == 272;
                profile.Rows.Add(row);
            }
            return profile;
        }

        /// <summary>
        /// The user has ID 7 and personnel code 000042, which the first test reads back from the
        /// UserID and PersonelCode cells.
        /// </summary>
        private static DataTable Fill(bool withoutZeroLack)
        {
            var profile = Profile(withoutZeroLack);
            var users = new ReportDataSet.UserDataTable();
            var user = users.NewTypedRow();
            user.UserID = 7;
            user.PersonelCode = "000042";
            users.Rows.Add(user);

            var dailies = new ReportDataSet.UserDailyInfoDataTable();
            // Each tuple is date, DayStatus, DayStatusID and TotalLack. The first day has status 1
            // and 30 minutes of lack. The next day has status 5 with finer status 60 and no lack.
            // With TotalLackCoef 1, the expected Lack cell is the same 30.
            foreach (var d in new[] { Tuple.Create(Day, (byte)1, 0, 30), Tuple.Create(Day.AddDays(1), (byte)5, 60, 0) })
            {
                var daily = dailies.NewTypedRow();
                daily.Date = d.Item1;
                daily.DayStatus = d.Item2;
                daily.DayStatusID = d.Item3;
                daily.IsValid = true;
                daily.TotalLack = d.Item4;
                daily.TotalLackCoef = 1;
                dailies.Rows.Add(daily);
            }

            var occureds = new ReportDataSet.DailyOccuredItemsDataTable();
            var item = occureds.NewTypedRow();
            // One occurrence on the first day: 45 minutes with coefficient 2. The Overtime cell is
            // expected to read 90, that is 45 × 2.
            item.InfoID = -6530;
            item.Length = 45;
            item.Coefficient = 2;
            item.Date = Day.AddHours(17);
            occureds.Rows.Add(item);

            var traffics = new ReportDataSet.TrafficDateDataTable();
            // The exit (type 2 at 16.5 hours) is added before the entry (type 1 at 7.75 hours), so
            // the expected In and Out values do not follow this table's row order.
            foreach (var t in new[] { Tuple.Create(Day.AddHours(16.5), (byte)2), Tuple.Create(Day.AddHours(7.75), (byte)1) })
            {
                var traffic = traffics.NewTypedRow();
                traffic.Date = t.Item1;
                traffic.TrafficTypeID = t.Item2;
                traffics.Rows.Add(traffic);
            }

            // CreateDataTable shapes the table from the template, and AddUserRows adds this user's
            // day rows to it; Fill returns the table holding both days.
            var table = ShiftItemReport.CreateDataTable(profile, false);
            ShiftItemReport.AddUserRows(table, profile, false, true, "en-US", Laws(), user, dailies, occureds.ToList(), traffics);
            return table;
        }

        [Fact]
        public void DenotativeReportHasOneRowPerDayFromThatDaysRows()
        {
            var table = Fill(false);

            // DayType is in the template, yet it is asserted absent from the built table, while
            // Date, PersonelCode and UserID are present as cells.
            Assert.False(table.Columns.Contains("DayType"));
            Assert.Equal(2, table.Rows.Count);
            var first = table.Rows[0];
            Assert.Equal(Day.ToString("yy/MM/dd"), first["Date"]);
            Assert.Equal("000042", first["PersonelCode"]);
            Assert.Equal(7, first["UserID"]);
            // In and Out hold the punch time as HH:mm, then ';' and the traffic type: 7.75 hours
            // gives 07:45 with type 1, and 16.5 hours gives 16:30 with type 2.
            Assert.Equal("07:45;1", first["In"]);
            Assert.Equal("16:30;2", first["Out"]);
            Assert.Equal("90", first["Overtime"]);
            Assert.Equal("30", first["Lack"]);

            // The second day has no punches or occurrences of its own; a leave day (5) shows its
            // finer status.
            var second = table.Rows[1];
            // This day has no punch, so its In cell holds DBNull, while its Overtime cell still
            // holds the text "0".
            Assert.Equal(DBNull.Value, second["In"]);
            Assert.Equal("0", second["Overtime"]);
            Assert.Equal(60, second["Status"]);
        }

        [Fact]
        public void UserFiltersTakeTheConditionsInTheOrderTheReportsPassThem()
        {
            // CardexReport and ShiftItemReport pass conditions 1, 2, 4 and 3 (organization, office,
            // zone or position, work group) to the user queries in this order.
            foreach (var name in new[] { "GetUsers", "GetUsersByRoleID2", "GetUsersByRoleID3" })
                Assert.Equal(new[] { "organizationID", "officeID", "zoneID", "workGroupID" },
                    typeof(Minolin.Time.Report.ReportDataSetTableAdapters.UserTableAdapter).GetMethod(name).GetParameters().Take(4).Select(n => n.Name).ToArray());
        }

        [Fact]
        public void DayWhoseWithoutZeroColumnsAreZeroIsLeftOut()
        {
            // Here Lack is flagged WithoutZeroValue, so the second day, whose TotalLack is 0, is
            // expected to drop out.
            var table = Fill(true);

            // Only the first day remains, with its 30 minutes of lack.
            Assert.Equal(1, table.Rows.Count);
            Assert.Equal("30", table.Rows[0]["Lack"]);
        }

        [Fact]
        public void HolidayMissionColumnsSumOnlyHolidayOccurrences()
        {
            // Here Sequence equals OutputID (350 and 630), and the single daily row gives the
            // report one day to sum the occurrences into.
            var profile = new ReportDataSet.ReportTemplateDetailDataTable();
            foreach (var c in new[] { Tuple.Create(350, "HolidayMission"), Tuple.Create(630, "HolidayHourlyMission") })
            {
                var row = profile.NewTypedRow();
                row.Sequence = c.Item1;
                row.OutputID = c.Item1;
                row.ColumnName = c.Item2;
                row.IsExport = true;
                row.WithoutZeroValue = false;
                profile.Rows.Add(row);
            }
            var users = new ReportDataSet.UserDataTable();
            var user = users.NewTypedRow();
            user.UserID = 7;
            users.Rows.Add(user);
            var dailies = new ReportDataSet.UserDailyInfoDataTable();
            var daily = dailies.NewTypedRow();
            daily.Date = Day;
            daily.DayStatus = 1;
            daily.DayStatusID = 0;
            daily.IsValid = true;
            dailies.Rows.Add(daily);

            // A mission on an official holiday (type 3), one on a working day, and an hourly
            // mission of law 37 on the holiday, stored under its offset ID -99963.
            var occureds = new ReportDataSet.DailyOccuredItemsDataTable();
            // Each tuple is InfoID, HolidayTypeID (left unset when null) and Length. With
            // coefficient 1, each length counts once, so the expected 20 shows that the 40-minute
            // working-day mission is left out.
            foreach (var o in new[] { Tuple.Create(-6550, (byte?)3, 20), Tuple.Create(-6555, (byte?)null, 40), Tuple.Create(-99963, (byte?)3, 15) })
            {
                var item = occureds.NewTypedRow();
                item.InfoID = o.Item1;
                if (o.Item2.HasValue)
                    item.HolidayTypeID = o.Item2.Value;
                item.Length = o.Item3;
                item.Coefficient = 1;
                item.Date = Day.AddHours(10);
                occureds.Rows.Add(item);
            }
            var laws = Laws();
            // Laws() leaves HourlyMissions empty; adding 37 here registers the law the -99963 item
            // is stored under, which the expected 15 in HolidayHourlyMission relies on.
            laws.HourlyMissions.Add(37);

            var table = ShiftItemReport.CreateDataTable(profile, false);
            ShiftItemReport.AddUserRows(table, profile, false, true, "en-US", laws, user, dailies, occureds.ToList(), new ReportDataSet.TrafficDateDataTable());

            Assert.Equal("20", table.Rows[0]["HolidayMission"]);
            Assert.Equal("15", table.Rows[0]["HolidayHourlyMission"]);
        }
    }
}
