/*
 * Turns day-by-day attendance data into a DataTable whose shape comes from a report template.
 * GetDataTable reads the filter values from the conditions and fetches the people the actor may
 * see. For each person it loads daily records, occurrence rows and traffic times for the date
 * range. CreateDataTable builds the columns first. AddUserRows then adds one row per daily record,
 * and the private row filler writes each template column from that day's data. The template drives
 * both steps, so a column must exist in the table before a row is filled under its name. A flag
 * raised by any invalid daily record is returned through the out parameter.
 */
using Solmevel.Localization;
using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.Log;
using Minolin.Time.Process;
using Minolin.Time.Setting;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Minolin.Time.Report
{
   /// <summary>
   /// Builds the per-day rows of the attendance report. The row filler is private, so only code
   /// inside this class can call it, even as an extension on DataRow.
   /// </summary>
   public static class ShiftItemReport
   {
      /// <summary>
      /// The denotative (day by day) report: one row per person and processed day in the
      /// conditions' range (OutputID 1 day type, 2 position, 3 zone, 4 office, 5 from, 6 to,
      /// 7 personnel code, 8 whether occurrences keep their coefficients), for the people the
      /// actor's role may see.
      /// </summary>
      public static DataTable GetDataTable(ReportDataSet.ReportTemplateDetailDataTable profile, List<ReportCondition> conditions,
         ExportTemplate ex, string uiCulture, bool isGregorian, int actorID, out bool hasInvalidProcess)
      {
         // The out value starts false and is only raised inside the loop. It stays false when no
         // user has a daily record in range, or when the user list is empty.
         hasInvalidProcess = false;
         // Only the presence of an export template matters here. Its content is never read, so any
         // non-null template switches every later step into export mode.
         var isExport = ex != null;
         // Condition 1 arrives boxed. Convert.ToByte accepts any convertible number, so a stored
         // int 3 becomes byte 3. An absent condition stays null rather than turning into 0. A
         // value above 255 throws OverflowException.
         var dayType = ReportClass.GetConditionValue(conditions, 1) != null ? Convert.ToByte(ReportClass.GetConditionValue(conditions, 1)) : (byte?)null;
         // These are unboxing casts, so the stored value must be a DateTime or null, or
         // InvalidCastException is thrown. A null bound is handed to the adapters as it is.
         var fromDate = (DateTime?)ReportClass.GetConditionValue(conditions, 5);
         var toDate = (DateTime?)ReportClass.GetConditionValue(conditions, 6);
         var personelCode = ReportClass.GetConditionValue(conditions, 7);
         // A missing condition 8, or one that is not a bool, reads as false. That resets every
         // occurrence coefficient to 1 further down.
         var confirmCoef = ReportClass.GetConditionValue(conditions, 8) as bool? ?? false;
         // The code is parsed as a long and zero-padded to the configured length. With a length of
         // 6, both "42" and "0042" become "000042". A non-numeric value throws FormatException.
         // The D format only pads, so a code longer than the length is not cut.
         var personelCodeStr = personelCode == null ? null : long.Parse(personelCode.ToString()).ToString($"D{TimeSettings.Instance.MaxPersonelCodeLength}");

         // The arguments go in the order conditions 2, 4, 3, which is not numeric order, so any
         // change here must match GetUsers' parameter order. Only the start date is passed. Each
         // (int?) cast needs a boxed int or null.
         var users = ReportClass.GetUsers(dayType, (int?)ReportClass.GetConditionValue(conditions, 2), (int?)ReportClass.GetConditionValue(conditions, 4),
            (int?)ReportClass.GetConditionValue(conditions, 3), personelCodeStr, fromDate, actorID);
         // One LawUtility serves every user and every row. The row filler reads its hourly mission
         // list and uses its law checks in the default branch.
         var lawUtility = new LawUtility(LawType.General);
         // The three adapters are created once and reused for each user's queries, so each user
         // costs three queries over the same date range.
         var dailyAdapter = new ReportDataSetTableAdapters.UserDailyInfoTableAdapter();
         var occuredAdapter = new ReportDataSetTableAdapters.DailyOccuredItemsTableAdapter();
         var trafficAdapter = new ReportDataSetTableAdapters.TrafficDateTableAdapter();

         // The columns are fixed before any data is read, so every row added below is built
         // against this one layout.
         var retval = CreateDataTable(profile, isExport);
         foreach (var user in users)
         {
            // Both date bounds and the user ID go to the adapter. The same three values are used
            // for the occurrence and traffic queries, so all three result sets cover the same
            // span.
            var dailies = dailyAdapter.GetUserDailyInfos(fromDate, toDate, user.UserID);
            // A person with no daily record in range is skipped whole. Their occurrences and
            // traffics are never fetched, and they add no row.
            if (dailies.Count == 0)
               continue;
            // With |= the flag stays raised once any user has an invalid record. A later user
            // whose records are all valid cannot clear it. Invalid days are still reported, not
            // skipped.
            hasInvalidProcess |= dailies.Any(n => !n.IsValid);
            // ToList materializes the rows. The coefficient reset below and the per-day filtering
            // in AddUserRows then work on one fixed list instead of re-running the query.
            var occureds = occuredAdapter.GetUserOccuredInfos(fromDate, toDate, user.UserID).ToList();
            // Without condition 8 every occurrence gets coefficient 1, so each weighted sum
            // becomes a plain sum of lengths. For example, rows of 60 × 2 and 30 × 1 report "90"
            // instead of "150". The reset touches occurrence rows only. The daily TotalLackCoef
            // read by output 272 keeps its value.
            if (!confirmCoef)
               occureds.ForEach(n => n.Coefficient = 1);
            // Traffics are fetched once for the whole range and split per calendar day inside
            // AddUserRows.
            AddUserRows(retval, profile, isExport, isGregorian, uiCulture, lawUtility, user, dailies, occureds,
               trafficAdapter.GetTrafficDates(fromDate, toDate, user.UserID));
         }
         // The table may have no rows, but it is never null. Its columns exist even when every
         // user was skipped.
         return retval;
      }

      /// <summary>
      /// The report's columns in sequence order (output 1, the day type condition, is none); on
      /// screen also UserID and DayStatusID, in export a placeholder A5000, A5001, ... for each
      /// template row without an output.
      /// </summary>
      public static DataTable CreateDataTable(ReportDataSet.ReportTemplateDetailDataTable profile, bool isExport)
      {
         // Every column is typed object, because the row filler stores strings, ints, bytes and
         // DateTime values depending on the output.
         var retval = new DataTable();
         // Placeholder numbering starts at 5000 and only advances for template rows without an
         // output. Named columns use up no numbers.
         var colNum = 5000;
         // Sorting comes before filtering, so column order follows Sequence. In export, rows
         // without an output are kept whatever their IsExport value, and output rows need
         // IsExport. On screen only output rows count, and IsExport is ignored. Output 1 is
         // dropped in both modes. The null test comes first because the typed OutputID accessor
         // throws on DBNull.
         foreach (var m in profile.OrderBy(n => n.Sequence).Where(n => isExport ? (n.IsOutputIDNull() || (n.OutputID != 1 && n.IsExport)) : (!n.IsOutputIDNull() && n.OutputID != 1)))
            retval.Columns.Add(m.IsOutputIDNull() ? $"A{colNum++}" : m.ColumnName, typeof(object));
         // The two extra screen columns come after all template columns. A template column already
         // named UserID or DayStatusID would clash with them and throw on Add.
         if (!isExport)
         {
            retval.Columns.Add("UserID", typeof(int));
            retval.Columns.Add("DayStatusID", typeof(byte));
         }
         return retval;
      }

      /// <summary>
      /// Adds one row per daily record of the user, each filled from that day's occurrences and
      /// traffics. A row whose WithoutZeroValue columns all read "0" is left out.
      /// </summary>
      public static void AddUserRows(DataTable table, ReportDataSet.ReportTemplateDetailDataTable profile, bool isExport, bool isGregorian,
         string uiCulture, LawUtility lawUtility, ReportDataSet.UserRow user, IEnumerable<ReportDataSet.UserDailyInfoRow> dailies,
         List<ReportDataSet.DailyOccuredItemsRow> occureds, IEnumerable<ReportDataSet.TrafficDateRow> trafficDates)
      {
         // One formatter is created per call, which means per user when called from GetDataTable.
         // All of that user's rows share it.
         var shf = new ShamsiDateFormatter();
         // This filter matches the named columns CreateDataTable builds for the same mode, minus
         // the placeholders. It is a lazy query, so the Any and All tests below and the filler's
         // loop each enumerate profile again.
         var columns = profile.Where(n => !n.IsOutputIDNull() && n.OutputID != 1 && (!isExport || n.IsExport));
         // Rows are added in date order, whatever order the adapter returned them in.
         foreach (var daily in dailies.OrderBy(n => n.Date))
         {
            // Only the calendar day is compared, so a time part on the daily record cannot split
            // one day into two.
            var day = daily.Date.Date;
            // Traffics are matched by calendar day and sorted by time, so position 0 is the
            // earliest of the day. The whole trafficDates sequence is scanned again for every
            // daily record. Two daily records on the same date would each get the same traffic
            // list.
            var traffics = trafficDates.Where(n => n.Date.Date == day).OrderBy(n => n.Date).Select(n => Tuple.Create(n.Date, n.TrafficTypeID)).ToList();
            // NewRow gives a detached row that already has the table's columns. It only joins the
            // table through Rows.Add below, so a skipped row leaves nothing behind.
            var row = table.NewRow();
            if (!isExport)
               row["UserID"] = user.UserID;
            // The record's DayStatus is passed as dayStatusID, while the filler reads DayStatusID
            // from the same record as the finer code, so both status values come from one daily
            // row. Occurrences are cut to this calendar day here, and the filler's sums rely on
            // that.
            row.ProcessDenotativeDataRow(daily.DayStatus, lawUtility, shf, isExport, isGregorian, uiCulture, traffics, user, columns, daily,
               occureds.Where(n => n.Date.Date == day).ToList());
            // The row is dropped only when at least one column is marked WithoutZeroValue and
            // every marked column reads "0". Sums write the string "0" and flags write the int 0,
            // and both print as "0". A marked column the filler never wrote holds DBNull, whose
            // text is empty, so it keeps the row. Example: marked values "0" and "15" keep the
            // row, while "0" and 0 drop it.
            if (columns.Any(n => n.WithoutZeroValue) && columns.All(n => !n.WithoutZeroValue || row[n.ColumnName].ToString() == "0"))
               continue;
            table.Rows.Add(row);
         }
      }

      /// <summary>
      /// Fills one report row for a single person and day. It walks the profile's column
      /// definitions and writes each configured OutputID into its named column. Traffics are
      /// indexed by position. dailyOccureds must be this day's occurrences, since every sum runs
      /// over the whole list. The values are a mix of strings, ints and DateTime, so the target
      /// columns must accept what each case writes.
      /// </summary>
      private static void ProcessDenotativeDataRow(this DataRow r, byte dayStatusID, LawUtility lawUtility,
         ShamsiDateFormatter shf, bool isExport, bool isGregorian, string uiCulture, List<Tuple<DateTime, byte>> traffics,
         ReportDataSet.UserRow userItem, EnumerableRowCollection<ReportDataSet.ReportTemplateDetailRow> profile,
         ReportDataSet.UserDailyInfoRow daily, List<ReportDataSet.DailyOccuredItemsRow> dailyOccureds)
      {
         #region Preparation

         // The dayStatusID argument and the daily record's own status are separate values. When
         // the argument is 5 or 6, the daily status carries the finer code. The flag columns and
         // the law-based flags compare against that code, for example 5 with 10, 50 or 60, and 6
         // with 320 or a law ID.
         int oprStatusID = daily.DayStatusID;

         // The list is built once per call, before the loop, so the holiday mission column can
         // test each occurrence against it without enumerating the source again. It is built even
         // when no such column is configured.
         List<int> hourlyMissions = lawUtility.HourlyMissions.ToList();

         // The day's date is converted to Shamsi once, before the loop. Only the date column reads
         // it.
         var date = ShamsiDate.FromGregorian(daily.Date);

         // Every profile column is written by name. A ColumnName that the row's table lacks throws
         // ArgumentException, and the rest of the row stays unfilled. A column whose OutputID
         // matches no case, or whose condition fails, keeps whatever value the row already had.
         foreach (ReportDataSet.ReportTemplateDetailRow reportDetailRow in profile)
         {
            // The typed OutputID accessor throws on DBNull. AddUserRows passes only profile rows
            // that have an OutputID, so every row reaching this switch has one. OutputIDs with no
            // case of their own fall to default, which handles law-based columns.
            switch (reportDetailRow.OutputID)
            {
               // date holds daily.Date in Shamsi form. ToDateTime turns it back into a DateTime,
               // so export and Gregorian display show the Gregorian day, and only the Shamsi
               // branch shows Shamsi digits.
               case 10:
                  {
                     // Export gets a typed DateTime with the time cut off, so the output keeps a
                     // real date. On screen the value becomes a two-digit-year "yy/MM/dd" string,
                     // in either the Gregorian or the Shamsi calendar.
                     if (isExport)
                        r[reportDetailRow.ColumnName] = date.ToDateTime().Date;
                     else
                     {
                        // The Shamsi text goes through shf. The Gregorian text uses the current
                        // thread culture.
                        if (isGregorian)
                           r[reportDetailRow.ColumnName] = date.ToDateTime().ToString("yy/MM/dd");
                        else
                           r[reportDetailRow.ColumnName] = date.ToString("yy/MM/dd", shf);
                     }
                     break;
                  }
               // The weekday comes straight from daily.Date, not from the converted Shamsi date,
               // so it does not depend on the calendar chosen for display.
               case 11:
                  {
                     // DayOfWeek counts Sunday as 0, so adding 1 gives 1 for Sunday through 7 for
                     // Saturday.
                     r[reportDetailRow.ColumnName] = (int)daily.Date.DayOfWeek + 1;
                     break;
                  }
               // The personnel code is written as the user row stores it, without the zero padding
               // GetDataTable applied to the filter value.
               case 12:
                  {
                     r[reportDetailRow.ColumnName] = userItem.PersonelCode;
                     break;
                  }
               // First name, last name, work group and office all go through ConvertFromXML with
               // uiCulture. These four are the only columns the uiCulture argument affects.
               // Numeric text from F0 follows the thread's culture instead.
               case 13:
                  {
                     r[reportDetailRow.ColumnName] = Minolin.Time.General.GlobalClass.ConvertFromXML(userItem.FirstName, uiCulture);
                     break;
                  }
               case 14:
                  {
                     r[reportDetailRow.ColumnName] = Minolin.Time.General.GlobalClass.ConvertFromXML(userItem.LastName, uiCulture);
                     break;
                  }
               // AddUserRows passes the record's DayStatus, so a day with DayStatus 5 and
               // DayStatusID 60 shows 60, and a day with DayStatus 2 shows 2. The conditional
               // mixes int and byte, so the stored value is an int either way.
               case 15:
                  {
                     // Days with status 5 or 6 report the daily record's finer status. All other
                     // days report dayStatusID unchanged.
                     r[reportDetailRow.ColumnName] = (dayStatusID == 5 || dayStatusID == 6) ? oprStatusID : dayStatusID;
                     break;
                  }
               case 17:
                  {
                     // Day statuses 1 and 4 always give 0. Under setting 1 every other status
                     // gives 1. Under any other setting, a status-5 day whose daily status is 60
                     // also gives 0. Setting 2 and the default branch produce the same values.
                     switch (TimeSettings.Instance.ReportSetting)
                     {
                        // Example: a status-5 day whose daily status is 60 gives 1 here, since
                        // only statuses 1 and 4 give 0.
                        case 1:
                           r[reportDetailRow.ColumnName] = (dayStatusID == 1 || dayStatusID == 4) ? 0 : 1;
                           break;
                        // The same status-5 day with daily status 60 gives 0 here, which is where
                        // this setting differs from setting 1.
                        case 2:
                           r[reportDetailRow.ColumnName] = (dayStatusID == 1 || dayStatusID == 4) ? 0 : ((dayStatusID == 5 && oprStatusID == 60) ? 0 : 1);
                           break;
                        // Any setting other than 1 and 2, including 0 or a value not configured,
                        // lands here and matches setting 2.
                        default:
                           r[reportDetailRow.ColumnName] = (dayStatusID == 1 || dayStatusID == 4) ? 0 : ((dayStatusID == 5 && oprStatusID == 60) ? 0 : 1);
                           break;
                     }
                     break;
                  }
               // The same culture conversion as the name columns, applied to the work group name.
               case 21:
                  {
                     r[reportDetailRow.ColumnName] = Minolin.Time.General.GlobalClass.ConvertFromXML(userItem.WorkGroupName, uiCulture);
                     break;
                  }
               // The same culture conversion again, for the office name.
               case 22:
                  {
                     r[reportDetailRow.ColumnName] = Minolin.Time.General.GlobalClass.ConvertFromXML(userItem.OfficeName, uiCulture);
                     break;
                  }
               case 36:
                  {
                     // This uses the last entry in the list. It is written only when there is at
                     // least one entry; otherwise the column keeps its prior value.
                     if (traffics.Count > 0)
                     {
                        // AddUserRows sorts traffics by time, so the last entry is the latest
                        // traffic of the day. With a single traffic, this column shows the same
                        // time as output 204.
                        var f = traffics.Last();
                        // TimeSpan custom formats need literal characters escaped, which is why
                        // the colon is written as "\:". "hh" is the hours part, 00 to 23, so a
                        // clock-in at a quarter to eight prints "07:45".
                        r[reportDetailRow.ColumnName] = f.Item1.TimeOfDay.ToString(@"hh\:mm");
                     }
                     break;
                  }
               case 110:
                  {
                     // The typed CardLabel accessor throws on DBNull, so the null test must come
                     // first.
                     r[reportDetailRow.ColumnName] = userItem.IsCardLabelNull() ? null : userItem.CardLabel;
                     break;
                  }
               // F0 rounds any fraction in the product to a whole number and adds no group
               // separator, so 1500 prints as "1500". The text follows the thread culture, not
               // uiCulture. Every duration column in this switch uses the same format.
               case 150:
                  {
                     // Each duration column is the sum of Length times Coefficient over the
                     // matching occurrences, written as a string with no decimals. For example,
                     // rows of 60 × 2 and 30 × 1 give "150". With no matching rows the sum is 0,
                     // so the column becomes "0" rather than staying empty.
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                      .Where(n => n.InfoID == -6530 || n.InfoID == -6531 || n.InfoID == -6535 || n.InfoID == -6534)
                                                      .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Example: a -6532 occurrence of 45 in band 1 adds 45 here and nothing to output
               // 150. A -6530 occurrence of 45 in band 2 adds to 150 but not here.
               case 155:
                  {
                     // This band-1 sum also takes -6532, which the unbanded total just above
                     // leaves out. So this column can be larger than that total.
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 1 && (n.InfoID == -6530 || n.InfoID == -6531 || n.InfoID == -6532 || n.InfoID == -6535 || n.InfoID == -6534))
                                                      .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 160:
                  {
                     // The holiday type is tested for null before it is read. The typed accessor
                     // throws StrongTypingException on DBNull, and && stops before the read. Every
                     // holiday filter below follows this order.
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 2 &&
                                                                    (n.InfoID == -6530 || n.InfoID == -6531 || n.InfoID == -6532 || n.InfoID == -6535 || n.InfoID == -6534))
                                                      .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Holiday types 3 and up. A type-1 occurrence of the same five IDs counts in
               // neither this column nor output 160, and a null type counts in neither.
               case 165:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID > 2 &&
                                                                    (n.InfoID == -6530 || n.InfoID == -6531 || n.InfoID == -6532 || n.InfoID == -6535 || n.InfoID == -6534))
                                                      .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Output IDs 204 to 217 map to list positions 0 to 13, so OutputID minus 204 is the
               // index. Each cell holds the time, a semicolon and Item2, such as "07:45;1". A
               // position past the end of the list leaves its column untouched. Entries after the
               // fourteenth never reach any column.
               case 204:
                  {
                     // Item2 is the byte TrafficTypeID, so concatenation prints its number. With
                     // traffics at 07:45 of type 1 and 16:30 of type 2, output 204 gets "07:45;1"
                     // and 205 gets "16:30;2". Outputs 206 and up keep their prior value.
                     if (traffics.Count > 0)
                        r[reportDetailRow.ColumnName] = traffics[0].Item1.TimeOfDay.ToString(@"hh\:mm") + ";" + traffics[0].Item2;
                     break;
                  }
               case 205:
                  {
                     if (traffics.Count > 1)
                        r[reportDetailRow.ColumnName] = traffics[1].Item1.TimeOfDay.ToString(@"hh\:mm") + ";" + traffics[1].Item2;
                     break;
                  }
               case 206:
                  {
                     if (traffics.Count > 2)
                        r[reportDetailRow.ColumnName] = traffics[2].Item1.TimeOfDay.ToString(@"hh\:mm") + ";" + traffics[2].Item2;
                     break;
                  }
               case 207:
                  {
                     if (traffics.Count > 3)
                        r[reportDetailRow.ColumnName] = traffics[3].Item1.TimeOfDay.ToString(@"hh\:mm") + ";" + traffics[3].Item2;
                     break;
                  }
               case 208:
                  {
                     if (traffics.Count > 4)
                        r[reportDetailRow.ColumnName] = traffics[4].Item1.TimeOfDay.ToString(@"hh\:mm") + ";" + traffics[4].Item2;
                     break;
                  }
               case 209:
                  {
                     if (traffics.Count > 5)
                        r[reportDetailRow.ColumnName] = traffics[5].Item1.TimeOfDay.ToString(@"hh\:mm") + ";" + traffics[5].Item2;
                     break;
                  }
               case 210:
                  {
                     if (traffics.Count > 6)
                        r[reportDetailRow.ColumnName] = traffics[6].Item1.TimeOfDay.ToString(@"hh\:mm") + ";" + traffics[6].Item2;
                     break;
                  }
               case 211:
                  {
                     if (traffics.Count > 7)
                        r[reportDetailRow.ColumnName] = traffics[7].Item1.TimeOfDay.ToString(@"hh\:mm") + ";" + traffics[7].Item2;
                     break;
                  }
               case 212:
                  {
                     if (traffics.Count > 8)
                        r[reportDetailRow.ColumnName] = traffics[8].Item1.TimeOfDay.ToString(@"hh\:mm") + ";" + traffics[8].Item2;
                     break;
                  }
               case 213:
                  {
                     if (traffics.Count > 9)
                        r[reportDetailRow.ColumnName] = traffics[9].Item1.TimeOfDay.ToString(@"hh\:mm") + ";" + traffics[9].Item2;
                     break;
                  }
               case 214:
                  {
                     if (traffics.Count > 10)
                        r[reportDetailRow.ColumnName] = traffics[10].Item1.TimeOfDay.ToString(@"hh\:mm") + ";" + traffics[10].Item2;
                     break;
                  }
               case 215:
                  {
                     if (traffics.Count > 11)
                        r[reportDetailRow.ColumnName] = traffics[11].Item1.TimeOfDay.ToString(@"hh\:mm") + ";" + traffics[11].Item2;
                     break;
                  }
               case 216:
                  {
                     if (traffics.Count > 12)
                        r[reportDetailRow.ColumnName] = traffics[12].Item1.TimeOfDay.ToString(@"hh\:mm") + ";" + traffics[12].Item2;
                     break;
                  }
               // This is the last positional column. Each count test guards its own index, so a
               // day with fewer than fourteen traffics never reads past the end.
               case 217:
                  {
                     if (traffics.Count > 13)
                        r[reportDetailRow.ColumnName] = traffics[13].Item1.TimeOfDay.ToString(@"hh\:mm") + ";" + traffics[13].Item2;
                     break;
                  }
               // The three IDs here are disjoint, and outputs 252, 254 and 256 each take one of
               // them. So on any row those three values add up to this one. Example: 20 on -6400
               // and 10 on -6410 give "30" here, "20" in 252, "0" in 254 and "10" in 256.
               case 250:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => n.InfoID == -6400 || n.InfoID == -6405 || n.InfoID == -6410)
                                                 .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 252:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                          .Where(n => n.InfoID == -6400)
                                                          .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 254:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.InfoID == -6405)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 256:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => n.InfoID == -6410)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Same layout as the group above: this total spans the three IDs reported one by
               // one in the next three columns.
               case 258:
                  {
                     // Example: 15 on -6425 alone gives "15" here and in 262, and "0" in 260 and
                     // 264.
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                              .Where(n => n.InfoID == -6420 || n.InfoID == -6425 || n.InfoID == -6430)
                                                    .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 260:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                      .Where(n => n.InfoID == -6420)
                                                      .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 262:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                      .Where(n => n.InfoID == -6425)
                                                      .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 264:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                      .Where(n => n.InfoID == -6430)
                                                      .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // -6415 belongs to neither the three-ID set of output 250 nor that of 258. It is
               // counted again only in the nine-ID totals of 268 and 278 and their bands.
               case 266:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                      .Where(n => n.InfoID == -6415)
                                                      .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // The nine-ID set is the three of 250, the three of 258, plus -6415, -6435 and
               // -6440. -6435 has no column of its own, so its duration shows only in these totals
               // and their bands.
               case 268:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => n.InfoID == -6400 || n.InfoID == -6405 || n.InfoID == -6410 || n.InfoID == -6415 || n.InfoID == -6420 || n.InfoID == -6425 || n.InfoID == -6430 || n.InfoID == -6435 || n.InfoID == -6440)
                                                      .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Output IDs 300, 302 and 304 split the nine-ID set summed by 418. Every ID in that
               // set falls in exactly one of the three.
               case 270:
                  {
                     // -6440 alone, the last member of the nine-ID set that also has a column of
                     // its own.
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                      .Where(n => n.InfoID == -6440)
                                                      .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // The confirm-coefficient reset in GetDataTable only touches occurrence rows, so
               // this product keeps TotalLackCoef either way. Example: TotalLack 30 with
               // coefficient 2 gives "60" whether condition 8 is set or not.
               case 272:
                  {
                     // This reads the daily totals rather than the occurrence list, so an empty
                     // occurrence list does not zero it.
                     r[reportDetailRow.ColumnName] = (daily.TotalLack * daily.TotalLackCoef).ToString("F0");
                     // This keeps days with no holiday type. Column 370 takes the rest of the same
                     // set, so 310 plus 370 covers what 418 sums. Column 390 uses the same filter
                     // as this one.
                     break;
                  }
               // This filter is the same as output 268's, so the two columns always hold the same
               // value on a row.
               case 278:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                      .Where(n => n.InfoID == -6400 || n.InfoID == -6405 || n.InfoID == -6410 || n.InfoID == -6415 || n.InfoID == -6420 || n.InfoID == -6425 || n.InfoID == -6430 || n.InfoID == -6435 || n.InfoID == -6440)
                                                      .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Bands 1 to 4 of the nine-ID set. An occurrence whose SpecialTimeID is outside 1
               // to 4 counts in 278 but in none of 280 to 286, so the four bands can add up to
               // less than 278.
               case 280:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => n.SpecialTimeID == 1)
                                                       .Where(n => n.InfoID == -6400 || n.InfoID == -6405 || n.InfoID == -6410 || n.InfoID == -6415 || n.InfoID == -6420 || n.InfoID == -6425 || n.InfoID == -6430 || n.InfoID == -6435 || n.InfoID == -6440)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 282:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => n.SpecialTimeID == 2)
                                                       .Where(n => n.InfoID == -6400 || n.InfoID == -6405 || n.InfoID == -6410 || n.InfoID == -6415 || n.InfoID == -6420 || n.InfoID == -6425 || n.InfoID == -6430 || n.InfoID == -6435 || n.InfoID == -6440)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 284:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => n.SpecialTimeID == 3)
                                                       .Where(n => n.InfoID == -6400 || n.InfoID == -6405 || n.InfoID == -6410 || n.InfoID == -6415 || n.InfoID == -6420 || n.InfoID == -6425 || n.InfoID == -6430 || n.InfoID == -6435 || n.InfoID == -6440)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 286:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => n.SpecialTimeID == 4)
                                                       .Where(n => n.InfoID == -6400 || n.InfoID == -6405 || n.InfoID == -6410 || n.InfoID == -6415 || n.InfoID == -6420 || n.InfoID == -6425 || n.InfoID == -6430 || n.InfoID == -6435 || n.InfoID == -6440)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Example: 60 minutes on -6550 and 30 on -6580, both at coefficient 1, give "60"
               // here, "30" in 302 and "0" in 304.
               case 300:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.InfoID == -6550 || n.InfoID == -6575)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 302:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                           .Where(n => n.InfoID == -6555 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6580)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // -6560 and -6585 close the split. -6561, -6562 and -6563 belong to output 302, not
               // here.
               case 304:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                           .Where(n => n.InfoID == -6560 || n.InfoID == -6585)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     // Any non-null holiday type counts here, whatever its value.
                     break;
                  }
               // Outputs 312 to 318 add the SpecialTimeID test to this same null-holiday filter. A
               // null-holiday occurrence in some other band counts here only.
               case 310:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => n.IsHolidayTypeIDNull())
                                                       .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 312:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => n.IsHolidayTypeIDNull() && n.SpecialTimeID == 1)
                                                       .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Unlike the type-1 and type-2 flags, this any-holiday flag does not look at -6565.
               case 314:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => n.IsHolidayTypeIDNull() && n.SpecialTimeID == 2)
                                                       .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 316:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => n.IsHolidayTypeIDNull() && n.SpecialTimeID == 3)
                                                       .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 318:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => n.IsHolidayTypeIDNull() && n.SpecialTimeID == 4)
                                                       .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Only -6565 on days with no holiday type. The same ID adds to 416 but not to 418.
               case 328:
                  {
                     // This is a 0/1 flag, not a sum. Any stops at the first match, and the value
                     // is an int, not a string. -6565 is in this flag's set but in none of the
                     // sums 330 to 338, so the flag can be 1 while 330 shows "0".
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 2)
                                                       .Any(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6565 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585) ? 1 : 0;
                     break;
                  }
               // This is the weighted sum behind the type-2 flag above, without -6565. Outputs 332
               // to 338 split it by band.
               case 330:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 2)
                                                       .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 332:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 1 && !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 2)
                                                        .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 334:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 2 && !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 2)
                                                        .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 336:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 3 && !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 2)
                                                        .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 338:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 4 && !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 2)
                                                        .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // The same flag shape as output 328, for holiday types above 2, with -6565 counted.
               case 348:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID > 2)
                                                       .Any(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6565 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585) ? 1 : 0;
                     break;
                  }
               // Holiday types from 3 up. The ID test sits in the same Where, after the null
               // guard, so the typed accessor is never read on DBNull.
               case 350:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID > 2 && (n.InfoID == -6550 ||
                                                            n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585))
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // -6080 also belongs to the set in 450, so its duration shows up in both columns.
               case 352:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 1 && !n.IsHolidayTypeIDNull() && n.HolidayTypeID > 2 && (n.InfoID == -6550 ||
                                                            n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585))
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 354:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 2 && !n.IsHolidayTypeIDNull() && n.HolidayTypeID > 2 && (n.InfoID == -6550 ||
                                                            n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585))
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 356:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 3 && !n.IsHolidayTypeIDNull() && n.HolidayTypeID > 2 && (n.InfoID == -6550 ||
                                                            n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585))
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 358:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 4 && !n.IsHolidayTypeIDNull() && n.HolidayTypeID > 2 && (n.InfoID == -6550 ||
                                                            n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585))
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Example: 40 on a null-holiday -6550 and 20 on a type-3 -6555 give "20" here, "40"
               // in 310 and "60" in 418.
               case 370:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => !n.IsHolidayTypeIDNull())
                                                       .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Bands of the any-holiday total above, with the same guard order: band, null test,
               // then the ID list.
               case 372:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 1 && !n.IsHolidayTypeIDNull() && (n.InfoID == -6550 ||
                                                            n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585))
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 374:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 2 && !n.IsHolidayTypeIDNull() && (n.InfoID == -6550 ||
                                                            n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585))
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 376:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 3 && !n.IsHolidayTypeIDNull() && (n.InfoID == -6550 ||
                                                            n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585))
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 378:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 4 && !n.IsHolidayTypeIDNull() && (n.InfoID == -6550 ||
                                                            n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585))
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // This is the flag counterpart of output 370. It is 1 when any holiday-typed
               // occurrence falls in the nine-ID set, whatever the type value.
               case 388:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                .Where(n => !n.IsHolidayTypeIDNull())
                                                .Any(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585) ? 1 : 0;
                     break;
                  }
               case 390:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.IsHolidayTypeIDNull())
                                                        .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Bands with no holiday filter. Each of 392 to 398 covers its band across both the
               // null-holiday and the holiday-typed occurrences.
               case 392:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 1)
                                                        .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 394:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 2)
                                                        .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 396:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 3)
                                                        .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 398:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 4)
                                                        .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // A wide total of 24 IDs mixing the -60xx, -65xx and -655x groups. It includes
               // -6565, -6575, -6580 and -6585, but not -6525, -6055 or -6511.
               case 401:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => n.InfoID == -6050 || n.InfoID == -6060 || n.InfoID == -6061 || n.InfoID == -6065 || n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6530 || n.InfoID == -6531 || n.InfoID == -6532 || n.InfoID == -6534 || n.InfoID == -6535 || n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6565 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // This column reads only ID 300. Bands 602 to 608 also take -199700, so together
               // they can exceed this value.
               case 402:
                  {
                     // Eleven IDs: the six -655x members, -6565, and -6050, -6055, -6060 and
                     // -6061. It has none of -6575, -6580 or -6585, and no -65xx IDs below -6550.
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6565 || n.InfoID == -6050 || n.InfoID == -6055 || n.InfoID == -6060 || n.InfoID == -6061)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // 25 IDs: the set of output 401 without -6575, -6580 and -6585, plus -6511, -6528,
               // -6533 and -6536. So neither column's value bounds the other.
               case 404:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                          .Where(n => n.InfoID == -6050 || n.InfoID == -6060 || n.InfoID == -6061 || n.InfoID == -6065 || n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6511 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6528 || n.InfoID == -6530 || n.InfoID == -6531 || n.InfoID == -6532 || n.InfoID == -6533 || n.InfoID == -6534 || n.InfoID == -6535 || n.InfoID == -6536 || n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6565)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Example: -6565 rows of 30 with no holiday type and 20 with holiday type 2 give
               // "30" here, while output 416 gains 50.
               case 412:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                           .Where(n => n.IsHolidayTypeIDNull() && n.InfoID == -6565)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // This is the nine-ID set plus -6565, so this value minus output 418's equals the
               // weighted -6565 total for the day.
               case 416:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6565 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // This nine-ID set is the base that the holiday and band columns from 310 through
               // 398 and 434 through 447 narrow further.
               case 418:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Holiday type 1 of the nine-ID set. Outputs 436 to 439 split it by band, with case
               // numbers that step by one.
               case 434:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 1)
                                                       .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 436:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 1 && n.SpecialTimeID == 1)
                                                        .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 437:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 1 && n.SpecialTimeID == 2)
                                                       .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 438:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 1 && n.SpecialTimeID == 3)
                                                       .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 439:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 1 && n.SpecialTimeID == 4)
                                                        .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Unlike its neighbours, this writes an int count of matching occurrences, not a
               // weighted duration, so Length and Coefficient play no part. Three matching rows
               // give 3, whatever their lengths.
               case 440:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => !n.IsHolidayTypeIDNull() && (n.HolidayTypeID == 1 || n.HolidayTypeID == 2))
                                                        .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                        .Count();
                     break;
                  }
               // The weighted sum over the same rows output 440 counts. Example: three rows of 10
               // × 1 give "30" here and 3 there.
               case 442:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => !n.IsHolidayTypeIDNull() && (n.HolidayTypeID == 1 || n.HolidayTypeID == 2))
                                                       .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 444:
                  {
                     // "!= 3" keeps holiday types 1, 2 and any type above 3, unlike the "> 2"
                     // columns that take 3 and up.
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => !n.IsHolidayTypeIDNull() && (n.HolidayTypeID == 1 || n.HolidayTypeID == 2) && n.SpecialTimeID == 1)
                                                        .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 445:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => !n.IsHolidayTypeIDNull() && (n.HolidayTypeID == 1 || n.HolidayTypeID == 2) && n.SpecialTimeID == 2)
                                                        .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 446:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => !n.IsHolidayTypeIDNull() && (n.HolidayTypeID == 1 || n.HolidayTypeID == 2) && n.SpecialTimeID == 3)
                                                        .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 447:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => !n.IsHolidayTypeIDNull() && (n.HolidayTypeID == 1 || n.HolidayTypeID == 2) && n.SpecialTimeID == 4)
                                                        .Where(n => n.InfoID == -6550 || n.InfoID == -6555 || n.InfoID == -6560 || n.InfoID == -6561 || n.InfoID == -6562 || n.InfoID == -6563 || n.InfoID == -6575 || n.InfoID == -6580 || n.InfoID == -6585)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // -6561 alone. It is also inside output 302's set and the nine-ID set, so its
               // duration shows in all three.
               case 448:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                           .Where(n => n.InfoID == -6561)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Eleven IDs from -6050 to -6090. Outputs 452, 456, 460 and 464 take bands 1 to 4
               // of this set, with case numbers that step by four.
               case 450:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                     .Where(n => n.InfoID == -6050 || n.InfoID == -6070 || n.InfoID == -6080 || n.InfoID == -6081 || n.InfoID == -6082 || n.InfoID == -6085 || n.InfoID == -6090 || n.InfoID == -6055 || n.InfoID == -6060 || n.InfoID == -6061 || n.InfoID == -6065)
                                                      .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 452:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 1)
                                                        .Where(n => n.InfoID == -6050 || n.InfoID == -6070 || n.InfoID == -6080 || n.InfoID == -6081 || n.InfoID == -6082 || n.InfoID == -6085 || n.InfoID == -6090 || n.InfoID == -6055 || n.InfoID == -6060 || n.InfoID == -6061 || n.InfoID == -6065)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 456:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 2)
                                                        .Where(n => n.InfoID == -6050 || n.InfoID == -6070 || n.InfoID == -6080 || n.InfoID == -6081 || n.InfoID == -6082 || n.InfoID == -6085 || n.InfoID == -6090 || n.InfoID == -6055 || n.InfoID == -6060 || n.InfoID == -6061 || n.InfoID == -6065)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 460:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 3)
                                                        .Where(n => n.InfoID == -6050 || n.InfoID == -6070 || n.InfoID == -6080 || n.InfoID == -6081 || n.InfoID == -6082 || n.InfoID == -6085 || n.InfoID == -6090 || n.InfoID == -6055 || n.InfoID == -6060 || n.InfoID == -6061 || n.InfoID == -6065)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 464:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                        .Where(n => n.SpecialTimeID == 4)
                                                        .Where(n => n.InfoID == -6050 || n.InfoID == -6070 || n.InfoID == -6080 || n.InfoID == -6081 || n.InfoID == -6082 || n.InfoID == -6085 || n.InfoID == -6090 || n.InfoID == -6055 || n.InfoID == -6060 || n.InfoID == -6061 || n.InfoID == -6065)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // -6070 alone, a member of output 450's set, so this value never exceeds 450's on
               // the same row.
               case 468:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => n.InfoID == -6070)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Three IDs. Outputs 470 and 472 report -6450 and -6455 alone, and -6460 has no
               // column of its own, so it is the difference.
               case 469:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => n.InfoID == -6450 || n.InfoID == -6455 || n.InfoID == -6460)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 470:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => n.InfoID == -6450)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 472:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => n.InfoID == -6455)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // -6075 appears in no other column of this switch.
               case 474:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => n.InfoID == -6075 || n.InfoID == -6080)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // 1 only on a day passed as status 5 whose daily DayStatusID is 10. Outputs 556 and
               // 560 test 50 and 60 the same way. Example: status 5 with daily status 50 gives 0
               // here and 1 in 556.
               case 552:
                  {
                     r[reportDetailRow.ColumnName] = (dayStatusID == 5 && oprStatusID == 10) ? 1 : 0;
                     break;
                  }

               // -6511 is also in output 404's set, so its duration shows in both columns.
               case 554:
                  {
                     // Holiday type 2 only, with bands 1 to 4 in the next four columns.
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => n.InfoID == -6140 || n.InfoID == -6145 || n.InfoID == -6511)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }

               case 556:
                  {
                     r[reportDetailRow.ColumnName] = (dayStatusID == 5 && oprStatusID == 50) ? 1 : 0;
                     break;
                  }
               // Output 562 reports -6155 alone, so this value minus 562's is the -6157 total.
               case 558:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => n.InfoID == -6155 || n.InfoID == -6157)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 560:
                  {
                     r[reportDetailRow.ColumnName] = (dayStatusID == 5 && oprStatusID == 60) ? 1 : 0;
                     break;
                  }
               case 562:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => n.InfoID == -6155)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Types 1 and 2 together, with bands 1 to 4 after it.
               case 570:
                  {
                     // -6160 alone, with no holiday or band filter.
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => n.InfoID == -6160)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Outputs 574, 576 and 578 always write the string "0". A WithoutZeroValue mark on
               // one of them never keeps a row by itself.
               case 574:
                  {
                     r[reportDetailRow.ColumnName] = "0";
                     break;
                  }
               case 576:
                  {
                     r[reportDetailRow.ColumnName] = "0";
                     break;
                  }
               case 578:
                  {
                     r[reportDetailRow.ColumnName] = "0";
                     break;
                  }
               // -6170 here and -6175 in the next case each get one column, with no holiday or
               // band filter.
               case 580:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                           .Where(n => n.InfoID == -6170)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 582:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                           .Where(n => n.InfoID == -6175)
                                                           .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // The only positive InfoID among the fixed cases. With no band or holiday filter,
               // it adds every 300 occurrence of the day.
               case 600:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                           .Where(n => n.InfoID == 300)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // In 602 to 608 the band test covers both IDs. In 652 to 658 it binds only to
               // -99700.
               case 602:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => n.SpecialTimeID == 1 && (n.InfoID == -199700 || n.InfoID == 300))
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 604:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => n.SpecialTimeID == 2 && (n.InfoID == -199700 || n.InfoID == 300))
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 606:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => n.SpecialTimeID == 3 && (n.InfoID == -199700 || n.InfoID == 300))
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 608:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => n.SpecialTimeID == 4 && (n.InfoID == -199700 || n.InfoID == 300))
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // -99700 equals 300 minus 100000, the same offset the default branch uses between a
               // law ID and its second info ID. This column takes it only when there is no holiday
               // type, and 612 to 618 add bands.
               case 610:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => n.IsHolidayTypeIDNull() && -99700 == n.InfoID)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 612:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => n.IsHolidayTypeIDNull() && n.SpecialTimeID == 1 && -99700 == n.InfoID)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 614:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => n.IsHolidayTypeIDNull() && n.SpecialTimeID == 2 && -99700 == n.InfoID)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 616:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => n.IsHolidayTypeIDNull() && n.SpecialTimeID == 3 && -99700 == n.InfoID)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 618:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => n.IsHolidayTypeIDNull() && n.SpecialTimeID == 4 && -99700 == n.InfoID)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Type-2 -99700 occurrences also count in outputs 640 and 693, so those totals
               // include this one.
               case 620:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 2 && -99700 == n.InfoID)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 622:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 2 && n.SpecialTimeID == 1 && -99700 == n.InfoID)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 624:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 2 && n.SpecialTimeID == 2 && -99700 == n.InfoID)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 626:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 2 && n.SpecialTimeID == 3 && -99700 == n.InfoID)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 628:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 2 && n.SpecialTimeID == 4 && -99700 == n.InfoID)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }

               // Unlike 632 to 638, this total does not test -99700. It matches InfoID against
               // each hourly mission ID minus 100000, using the list built before the loop. With
               // missions 37 and 41 it takes -99963 and -99959. An empty mission list gives "0".
               // So its value need not equal the sum of 632 to 638.
               case 630:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID > 2
                                                               && hourlyMissions.Any(m => (-100000 + m) == n.InfoID))
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Bands of -99700 with holiday types above 2. These read the fixed ID, not the
               // hourly mission list of output 630.
               case 632:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID > 2 && n.SpecialTimeID == 1 && -99700 == n.InfoID)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 634:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID > 2 && n.SpecialTimeID == 2 && -99700 == n.InfoID)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 636:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID > 2 && n.SpecialTimeID == 3 && -99700 == n.InfoID)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 638:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID > 2 && n.SpecialTimeID == 4 && -99700 == n.InfoID)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Any holiday type of -99700. Outputs 642 to 648 band it. Together with 610 it
               // splits every -99700 occurrence by whether its holiday type is null.
               case 640:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => !n.IsHolidayTypeIDNull() && -99700 == n.InfoID)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }

               case 642:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                .Where(n => !n.IsHolidayTypeIDNull() && n.SpecialTimeID == 1 && -99700 == n.InfoID)
                                                .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 644:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                .Where(n => !n.IsHolidayTypeIDNull() && n.SpecialTimeID == 2 && -99700 == n.InfoID)
                                                .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 646:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => !n.IsHolidayTypeIDNull() && n.SpecialTimeID == 3 && -99700 == n.InfoID)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 648:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => !n.IsHolidayTypeIDNull() && n.SpecialTimeID == 4 && -99700 == n.InfoID)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Adds -99700, -199700 and 300 with no holiday or band filter, so it is at least
               // output 600's value.
               case 650:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => -99700 == n.InfoID || -199700 == n.InfoID || n.InfoID == 300)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // The band test binds only to -99700, because the && sits inside the parentheses.
               // -199700 and 300 occurrences pass in every band. Example: one 300 occurrence of 60
               // in band 3 adds 60 to each of 652, 654, 656 and 658, so the four can add up to
               // more than 650.
               case 652:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => (n.SpecialTimeID == 1 && -99700 == n.InfoID) || -199700 == n.InfoID || n.InfoID == 300)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }

               case 654:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => (n.SpecialTimeID == 2 && -99700 == n.InfoID) || -199700 == n.InfoID || n.InfoID == 300)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 656:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => (n.SpecialTimeID == 3 && -99700 == n.InfoID) || -199700 == n.InfoID || n.InfoID == 300)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }

               case 658:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => (n.SpecialTimeID == 4 && -99700 == n.InfoID) || -199700 == n.InfoID || n.InfoID == 300)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // 1 only on a status-6 day whose daily DayStatusID is 320.
               case 660:
                  {
                     r[reportDetailRow.ColumnName] = (dayStatusID == 6 && oprStatusID == 320) ? 1 : 0;
                     break;
                  }
               // AddUserRows passes daily.DayStatus as dayStatusID, so the DayStatus test here
               // matches the dayStatusID test the other flags use.
               case 662:
                  {
                     // The flag is 1 only when the daily record marks the day as middle and its
                     // DayStatus is 6.
                     r[reportDetailRow.ColumnName] = (daily.IsMiddle && daily.DayStatus == 6) ? 1 : 0;
                     break;
                  }
               // Like output 650, but -99700 counts only with no holiday type. -199700 and 300
               // count whatever their holiday type.
               case 670:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => (n.IsHolidayTypeIDNull() && -99700 == n.InfoID) || -199700 == n.InfoID || n.InfoID == 300)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // The same grouping as output 652. Only the -99700 part sees the holiday and band
               // tests, so -199700 and 300 repeat in each of 672 to 678.
               case 672:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                          .Where(n => (n.IsHolidayTypeIDNull() && n.SpecialTimeID == 1 && -99700 == n.InfoID) || -199700 == n.InfoID || n.InfoID == 300)
                                                          .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 674:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                          .Where(n => (n.IsHolidayTypeIDNull() && n.SpecialTimeID == 2 && -99700 == n.InfoID) || -199700 == n.InfoID || n.InfoID == 300)
                                                          .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 676:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => (n.IsHolidayTypeIDNull() && n.SpecialTimeID == 3 && -99700 == n.InfoID) || -199700 == n.InfoID || n.InfoID == 300)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 678:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                          .Where(n => (n.IsHolidayTypeIDNull() && n.SpecialTimeID == 4 && -99700 == n.InfoID) || -199700 == n.InfoID || n.InfoID == 300)
                                                          .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }

               // Holiday type 1 of -99700, banded by outputs 689 to 692.
               case 688:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 1 && -99700 == n.InfoID)
                                                .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 689:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                     .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 1 && n.SpecialTimeID == 1 && -99700 == n.InfoID)
                                                     .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }


               case 690:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                     .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 1 && n.SpecialTimeID == 2 && -99700 == n.InfoID)
                                                     .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }

               case 691:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                     .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 1 && n.SpecialTimeID == 3 && -99700 == n.InfoID)
                                                     .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }


               case 692:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                     .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 1 && n.SpecialTimeID == 4 && -99700 == n.InfoID)
                                                     .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }

               // Types 1 and 2 both pass here, so this total includes what outputs 688 and 620
               // report on the same row.
               case 693:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID != 3 && -99700 == n.InfoID)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 694:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID != 3 && n.SpecialTimeID == 1 && -99700 == n.InfoID)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 695:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID != 3 && n.SpecialTimeID == 2 && -99700 == n.InfoID)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 696:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID != 3 && n.SpecialTimeID == 3 && -99700 == n.InfoID)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 697:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID != 3 && n.SpecialTimeID == 4 && -99700 == n.InfoID)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }

               // Six IDs, -6500 to -6525. -6525 appears only in this group. On any row this equals
               // output 802 plus 832, since every occurrence either has a holiday type or not.
               case 800:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                           .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                                        .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }

               // No holiday type. Outputs 804 to 810 band it.
               case 802:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => n.IsHolidayTypeIDNull())
                                                       .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }

               case 804:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => n.IsHolidayTypeIDNull() && n.SpecialTimeID == 1)
                                                       .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }

               case 806:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                       .Where(n => n.IsHolidayTypeIDNull() && n.SpecialTimeID == 2)
                                                       .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 808:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                              .Where(n => n.IsHolidayTypeIDNull() && n.SpecialTimeID == 3)
                                              .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                              .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 810:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                               .Where(n => n.IsHolidayTypeIDNull() && n.SpecialTimeID == 4)
                                               .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                               .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }

               // Holiday type 2, with bands in 814 to 820. Output 822 then does the same for type
               // 3, with bands 824 to 830.
               case 812:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                   .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 2)
                                                   .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 814:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                             .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 2 && n.SpecialTimeID == 1)
                                             .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                             .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 816:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                             .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 2 && n.SpecialTimeID == 2)
                                             .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                             .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 818:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                             .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 2 && n.SpecialTimeID == 3)
                                             .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                             .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 820:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                             .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 2 && n.SpecialTimeID == 4)
                                             .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                             .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Exactly type 3. Types above 3 fall under neither this nor output 812, only under
               // 832 and 852.
               case 822:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                             .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 3)
                                             .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                             .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 824:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                              .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 3 && n.SpecialTimeID == 1)
                                              .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                              .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 826:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                              .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 3 && n.SpecialTimeID == 2)
                                              .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                              .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 828:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                              .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 3 && n.SpecialTimeID == 3)
                                              .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                              .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 830:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                              .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 3 && n.SpecialTimeID == 4)
                                              .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                              .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Any holiday type. Output 852 uses the same filter, and 854 to 860 match 834 to
               // 840, so each pair shows equal values.
               case 832:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                              .Where(n => !n.IsHolidayTypeIDNull())
                                              .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                              .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 834:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                              .Where(n => !n.IsHolidayTypeIDNull() && n.SpecialTimeID == 1)
                                              .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                              .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 836:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                              .Where(n => !n.IsHolidayTypeIDNull() && n.SpecialTimeID == 2)
                                              .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                              .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 838:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                              .Where(n => !n.IsHolidayTypeIDNull() && n.SpecialTimeID == 3)
                                              .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                              .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 840:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                              .Where(n => !n.IsHolidayTypeIDNull() && n.SpecialTimeID == 4)
                                              .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                              .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Holiday types above 2 are left out here, though outputs 832 and 852 include them.
               case 842:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                .Where(n => !n.IsHolidayTypeIDNull() && (n.HolidayTypeID == 1 || n.HolidayTypeID == 2))
                                                .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                                .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 844:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                 .Where(n => !n.IsHolidayTypeIDNull() && (n.HolidayTypeID == 1 || n.HolidayTypeID == 2) && n.SpecialTimeID == 1)
                                                 .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                                 .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 846:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                 .Where(n => !n.IsHolidayTypeIDNull() && (n.HolidayTypeID == 1 || n.HolidayTypeID == 2) && n.SpecialTimeID == 2)
                                                 .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                                 .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 848:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                 .Where(n => !n.IsHolidayTypeIDNull() && (n.HolidayTypeID == 1 || n.HolidayTypeID == 2) && n.SpecialTimeID == 3)
                                                 .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                                 .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 850:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                .Where(n => !n.IsHolidayTypeIDNull() && (n.HolidayTypeID == 1 || n.HolidayTypeID == 2) && n.SpecialTimeID == 4)
                                                .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                                .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Same filter as output 832, so this column repeats its value.
               case 852:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                 .Where(n => !n.IsHolidayTypeIDNull())
                                                 .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                                 .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 854:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                .Where(n => !n.IsHolidayTypeIDNull() && n.SpecialTimeID == 1)
                                                .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                                .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 856:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                .Where(n => !n.IsHolidayTypeIDNull() && n.SpecialTimeID == 2)
                                                .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                                .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 858:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                .Where(n => !n.IsHolidayTypeIDNull() && n.SpecialTimeID == 3)
                                                .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                                .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               case 860:
                  {
                     r[reportDetailRow.ColumnName] = dailyOccureds
                                                .Where(n => !n.IsHolidayTypeIDNull() && n.SpecialTimeID == 4)
                                                .Where(n => n.InfoID == -6500 || n.InfoID == -6505 || n.InfoID == -6510 || n.InfoID == -6515 || n.InfoID == -6520 || n.InfoID == -6525)
                                                .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                     break;
                  }
               // Every OutputID with no case above, positive or negative, comes here. The column
               // is written only if the law derived from it passes one of the LawUtility checks
               // below.
               default:
                  {
                     {
                        #region Others
                        if (!reportDetailRow.IsOutputIDNull())
                        {
                           // The law ID comes from the whole OutputID. The last digit, kept in f,
                           // separately picks which slice of that law's occurrences fills the
                           // column.
                           var lawID = Minolin.Time.General.GlobalClass.GetLawID(reportDetailRow.OutputID);
                           // C# remainder keeps the sign of the dividend, so f is the last digit
                           // of OutputID with its sign flipped. A negative OutputID such as -12345
                           // gives -12345 % 10 = -5 and f = 5. A positive OutputID gives f between
                           // 0 and -9, which matches none of the hourly-mission cases below and
                           // always fails the f == 1 test in the vacation branch.
                           var f = -(reportDetailRow.OutputID % 10);
                           // The branches are tried in this order and only the first match runs. A
                           // law ID that passes more than one check is treated as an hourly
                           // mission before a daily mission, and as either before a vacation.
                           if (lawUtility.IsOtherHourlyMission(lawID))
                           {
                              // Each digit of f picks a holiday slice of the same law. 1 is the
                              // raw law ID, 2 no holiday type, 3 type 2, 4 type 3, 5 type 1, 6
                              // types below 3, 7 any holiday type, and 8 the raw ID plus the
                              // offset ID together. Any other f writes nothing.
                              switch (f)
                              {
                                 case 1:
                                    {
                                       // Raw law ID, with no holiday or band filter.
                                       r[reportDetailRow.ColumnName] = dailyOccureds
                                                                       .Where(n => n.InfoID == lawID)
                                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                                       break;
                                    }
                                 case 2:
                                    {
                                       // Occurrences for this law can be stored under two info
                                       // IDs: the law ID itself and the law ID minus 100000. For
                                       // example, law ID 37 is also looked up as -99963. Cases 2
                                       // to 7 read only the offset form.
                                       r[reportDetailRow.ColumnName] = dailyOccureds
                                                                       .Where(n => n.IsHolidayTypeIDNull() && n.InfoID == (-100000 + lawID))
                                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                                       break;
                                    }
                                 case 3:
                                    {
                                       // Holiday type 2 only, offset ID form.
                                       r[reportDetailRow.ColumnName] = dailyOccureds
                                                                       .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 2 && n.InfoID == (-100000 + lawID))
                                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                                       break;
                                    }
                                 case 4:
                                    {
                                       // Holiday type 3 only, offset ID form.
                                       r[reportDetailRow.ColumnName] = dailyOccureds
                                                                       .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 3 && n.InfoID == (-100000 + lawID))
                                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                                       break;
                                    }
                                 case 5:
                                    {
                                       // Holiday type 1 only, offset ID form.
                                       r[reportDetailRow.ColumnName] = dailyOccureds
                                                                       .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID == 1 && n.InfoID == (-100000 + lawID))
                                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                                       break;
                                    }
                                 case 6:
                                    {
                                       // "< 3" keeps holiday types 1 and 2, plus any type below 1
                                       // if one is ever stored. Days with no holiday type are
                                       // already excluded by the null test.
                                       r[reportDetailRow.ColumnName] = dailyOccureds
                                                                       .Where(n => !n.IsHolidayTypeIDNull() && n.HolidayTypeID < 3 && n.InfoID == (-100000 + lawID))
                                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                                       break;
                                    }

                                 case 7:
                                    {
                                       // Any non-null holiday type, offset ID form.
                                       r[reportDetailRow.ColumnName] = dailyOccureds
                                                                       .Where(n => !n.IsHolidayTypeIDNull() && n.InfoID == (-100000 + lawID))
                                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                                       break;
                                    }
                                 case 8:
                                    {
                                       // This is the only slice that adds both the raw and the
                                       // offset info ID, so it can be larger than case 1 and case
                                       // 7 taken alone.
                                       r[reportDetailRow.ColumnName] = dailyOccureds
                                                                       .Where(n => n.InfoID == (-100000 + lawID) || n.InfoID == lawID)
                                                                       .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                                       break;
                                    }
                              }
                           }
                           else if (lawUtility.IsOtherDailyMision(lawID))
                           {
                              // On a day whose status is 6, the daily record's own status holds
                              // the specific law ID. The flag is 1 only when it equals this
                              // column's law, which keeps each daily-mission law in its own
                              // column.
                              r[reportDetailRow.ColumnName] = (dayStatusID == 6 && oprStatusID == lawID) ? 1 : 0;
                           }
                           else if (lawUtility.IsOtherHourlyVacation(lawID) || lawUtility.IsOtherDailyVacation(lawID))
                           {
                              // For vacations a last digit of 1 gives the weighted duration. Any
                              // other digit, including every positive OutputID, gives a 0/1 flag
                              // for a status-5 day booked under this law.
                              if (f == 1)
                              {
                                 // Example: rows of 480 × 1 and 240 × 1 under this law give "720".
                                 // Only the raw law ID is read here, not the offset form.
                                 r[reportDetailRow.ColumnName] = dailyOccureds
                                                                   .Where(n => n.InfoID == lawID)
                                                                   .Sum(n => (n.Length * n.Coefficient)).ToString("F0");
                              }
                              else
                              {
                                 // This works like the daily-mission flag, but it pairs with day
                                 // status 5 instead of 6.
                                 r[reportDetailRow.ColumnName] = (dayStatusID == 5 && oprStatusID == lawID) ? 1 : 0;
                              }
                           }
                        }
                        #endregion
                        // A law that passes none of the four LawUtility checks leaves the column
                        // as it was, which may be DBNull on a fresh row.
                        break;
                     }
                  }
            }
         }

         // This write comes after every profile column is filled. So if a profile column is itself
         // named DayStatusID, it is overwritten here outside export. In that mode the row's table
         // must have a DayStatusID column, or the indexer throws ArgumentException. Export rows
         // never touch it.
         if (!isExport)
         {
            // The stored value is the byte passed in, which fits the byte column CreateDataTable
            // added for screen output.
            r["DayStatusID"] = dayStatusID;
         }
         #endregion
      }

   }
}
