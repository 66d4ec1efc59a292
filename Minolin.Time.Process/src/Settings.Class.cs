/*
 * Divides dates into work periods of the Shamsi calendar, where months and the year begin on a
 * configured day, and loads a user's law settings. Static helpers find the month, week or year
 * containing a date along with its start and end, using only the start day and month passed in.
 * The instance methods call those helpers with the WorkYearStartDay and WorkYearStartMonth that
 * the constructor reads from the database for one user, and add 1-based relative day and month
 * numbers. Law values arrive as strings with a control type, and Parse turns them into boxed
 * values keyed by law ID; the table adapters are created once in the constructor and reused by
 * every query.
 */
using Solmevel.Localization;
using static Minolin.Time.Framework.Result;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Minolin.Time.Process
{
    public class Settings
    {
        /// <summary>
        /// currentMonth is relative to year like 1 for 21Farvardin
        /// </summary>
        public static byte GetRelativeMonth(byte workYearStartDay, byte workYearStartMonth, byte absoluteMonth)
        {
            int relativeMonth;
            if (workYearStartDay > 15)
            {
                relativeMonth = absoluteMonth - workYearStartMonth;
            }
            else
            {
                relativeMonth = absoluteMonth - workYearStartMonth + 1;
            }
            if (relativeMonth <= 0)
                relativeMonth += 12;
            return (byte)relativeMonth;
        }

        /// <summary>
        /// Returns the month label and the bounds of the period containing date. For example, with
        /// start day 21, Shamsi 1402/05/10 falls before the 21st, so the period runs from
        /// 1402/04/21 to 1402/05/21. Shamsi 1402/05/25 falls in the period from 1402/05/21 to
        /// 1402/06/21.
        /// </summary>
        public static byte GetCurrentMonth(byte workYearStartDay, DateTime date, out DateTime start, out DateTime end)
        {

            var current = ShamsiDate.FromGregorian(date);
            ShamsiDate shamsiStart, shamsiEnd;
            var result = current.Month;
            if (current.Day < workYearStartDay)
            {
                // If the start day does not exist in this month, the day before it is used as the
                // period end.
                if (ShamsiDate.CheckDate(workYearStartDay, current.Month, current.Year))
                {
                    current.Day = workYearStartDay;
                }
                else
                {
                    current.Day = (byte)(workYearStartDay - 1);
                }
                shamsiEnd = current;
                result--;
                // Reaching month 0 means the period began in month 12 of the previous year; if the
                // start day is not valid there, the start falls back to day 1 of the current month
                // instead.
                if (result == 0)
                {
                    if (ShamsiDate.CheckDate(workYearStartDay,12, (UInt16)(current.Year - 1)))
                    {
                        current.Year--;
                        current.Month = 12;
                        current.Day = workYearStartDay;
                    }
                    else
                    {
                        current.Day = 1;
                    }
                }
                else
                {
                    current.Day = workYearStartDay;
                    current.Month = result;
                }
                shamsiStart = current;

            }
            else
            {
                current.Day = workYearStartDay;
                shamsiStart = current;
                // Month 13 wraps to month 1 of the next year.
                result++;
                if (result == 13)
                {
                    current.Year++;
                    current.Month = 1;
                }
                else
                {
                    current.Month = result;
                }
                shamsiEnd = current;
            }
            // A start day above 15 labels the period by its end month, otherwise by its start
            // month; this matches GetRelativeMonth. The examples above return 5 and 6.
            if (workYearStartDay > 15)
                result = shamsiEnd.Month;
            else result = shamsiStart.Month;
            start = shamsiStart.ToDateTime();
            end = shamsiEnd.ToDateTime();
            return result;
        }

        /// <summary>
        /// Builds the bounds of a period from its label and uses the same labelling rule as the
        /// overload above. For start days above 15, label 1 starts in month 12 of the previous
        /// year. For lower start days, label 12 ends in month 1 of the next year.
        /// </summary>
        public static void GetCurrentMonth(byte workYearStartDay, UInt16 year, byte absoluteMonth, out DateTime start, out DateTime end)
        {
            if (workYearStartDay > 15)
            {
                if (absoluteMonth == 1)
                    start = new ShamsiDate(workYearStartDay, 12, (UInt16)(year - 1)).ToDateTime();
                else
                    start = new ShamsiDate(workYearStartDay, (byte)(absoluteMonth - 1), year).ToDateTime();
                end = new ShamsiDate(workYearStartDay, absoluteMonth, year).ToDateTime();
            }
            else
            {
                if (absoluteMonth == 12)
                    end = new ShamsiDate(workYearStartDay, 1, (UInt16)(year + 1)).ToDateTime();
                else
                    end = new ShamsiDate(workYearStartDay, (byte)(absoluteMonth + 1), year).ToDateTime();
                start = new ShamsiDate(workYearStartDay, absoluteMonth, year).ToDateTime();
            }

        }

        /// <summary>
        /// Weeks are counted from the first day of the Shamsi year; with a beginning DayOfWeek of
        /// 3, days of year 1 to 4 fall in week 1.
        /// </summary>
        public static byte GetCurrentWeek(DateTime date, out DateTime start, out DateTime end)
        {
            byte week;
            var current = ShamsiDate.FromGregorian(date);

            ShamsiDate beginning = new ShamsiDate(1, 1, current.Year);

            if (current.DayOfYear <= 7 - beginning.DayOfWeek)
            {
                week = 1;
                // Week 1 starts on the year's first day, even if that is mid-week.
                start = beginning.ToDateTime();
            }
            else
            {
                // Integer division. For example, day of year 20 with a beginning day of week of 3
                // gives 22 / 7 + 1, which is week 4.
                week = (byte)((current.DayOfYear + beginning.DayOfWeek - 1) / 7 + 1);
                start = current.ToDateTime().AddDays(-current.DayOfWeek);
            }
            // The end is 7 - DayOfWeek days after the date, computed the same way in both
            // branches.
            end = current.ToDateTime().AddDays(7 - current.DayOfWeek);
            return week;
        }

        /// <summary>
        /// Moves the year only in the boundary month: with start day 21, 1402/12/25 counts as 1403.
        /// With start day 10, 1402/01/05 counts as 1401. Every other date keeps its Shamsi year.
        /// </summary>
        public static ushort GetCurrentYear(byte workYearStartDay, DateTime date)
        {
            ushort currentYear;

            var current = ShamsiDate.FromGregorian(date);

            if (workYearStartDay > 15)
            {
                if (current.Month == 12)
                {
                    if (current.Day >= workYearStartDay)
                    {
                        currentYear = (ushort)(current.Year + 1);
                    }
                    else
                    {
                        currentYear = current.Year;
                    }
                }
                else currentYear = current.Year;
            }
            else
            {
                if (current.Month == 1)
                {
                    if (current.Day >= workYearStartDay)
                    {
                        currentYear = current.Year;
                    }
                    else
                    {
                        currentYear = (ushort)(current.Year - 1);
                    }
                }
                else currentYear = current.Year;
            }
            return currentYear;
        }

        /// <summary>
        /// For start months below 6, the returned year is the one in which the period begins.
        /// Otherwise it is the one in which the period ends. For example, start day 1 and month 7
        /// put 1402/08/10 in the period from 1402/07/01 to 1403/07/01 and return 1403.
        /// </summary>
        public static ushort GetCurrentRelativeYear(byte workYearStartDay, byte workYearStartMonth, DateTime date, out DateTime start, out DateTime end)
        {
            ShamsiDate shamsiStart, shamsiEnd;
            var shamsi = ShamsiDate.FromGregorian(date);
            ushort startYear = shamsi.Year;

            byte shamsiMonth = shamsi.Month, shamsiDay = shamsi.Day;
            if (workYearStartMonth < 6)
            {
                if (shamsiMonth < workYearStartMonth || shamsiMonth == workYearStartMonth && shamsiDay < workYearStartDay)
                    startYear--;
                shamsiStart = new ShamsiDate(workYearStartDay, workYearStartMonth, startYear);
                shamsiEnd = new ShamsiDate(workYearStartDay, workYearStartMonth, (ushort)(startYear + 1));
            }
            else
            {
                if (shamsiMonth > workYearStartMonth || shamsiMonth == workYearStartMonth && shamsiDay >= workYearStartDay)
                    startYear++;
                shamsiStart = new ShamsiDate(workYearStartDay, workYearStartMonth, (ushort)(startYear - 1));
                shamsiEnd = new ShamsiDate(workYearStartDay, workYearStartMonth, startYear);
            }
            end = shamsiEnd.ToDateTime();
            start = shamsiStart.ToDateTime();
            return startYear;
        }

        public byte GetCurrentMonth(DateTime date, out DateTime start, out DateTime end, out byte relativeDay, out byte relativeMonth)
        {
            var result = Settings.GetCurrentMonth(this.WorkYearStartDay, date, out start, out end);
            // Counts from 1 on the period's first day; any fraction of a day is truncated by the
            // cast.
            relativeDay = (byte)((date - start).TotalDays + 1);
            // Converts the label into the month's position in the work year, as in
            // GetRelativeMonth.
            relativeMonth = GetRelativeMonth(this.WorkYearStartDay, this.WorkYearStartMonth, result);
            return result;
        }

        public ushort GetCurrentYear(DateTime date, out DateTime start, out DateTime end, out ushort relativeDayOfYear)
        {
            // Uses GetCurrentRelativeYear, so the year follows the configured start month as well
            // as the start day.
            var result = Settings.GetCurrentRelativeYear(this.WorkYearStartDay, this.WorkYearStartMonth, date, out start, out end);
            relativeDayOfYear = (ushort)((date - start).TotalDays + 1);
            return result;
        }

        /// <summary>
        /// Control types 1 and 3 use the current culture's parser rules only where those apply,
        /// while types 2 and 6 parse with en-US rules. Types 5, 7 and any other value return null,
        /// and a string that fails to parse throws.
        /// </summary>
        public ValueType Parse(string value, byte type, LawEntity law = null)
        {
            switch (type)
            {
                // boolean
                case 1:
                    return bool.Parse(value);
                // double
                case 2:
                    return float.Parse(value, new CultureInfo("en-US"));
                // int32
                case 3:
                    return int.Parse(value);
                // time
                case 4:
                    return TimeSpan.Parse(value);
                //Double Time
                case 6:
                    return TimeSpan.Parse(value, new CultureInfo("en-US"));
                default:
                    return null;
            }
        }



        /// <summary>
        /// Each nullable query result is read with .Value, which throws InvalidOperationException
        /// when the database returns null.
        /// </summary>
        public Settings(int userID)
        {

            this.prvCommon = new ProcessDataSetTableAdapters.CommonQueries();
            this.prvLastLawProfileDetailTableAdapter = new ProcessDataSetTableAdapters.LastLawProfileDetailTableAdapter();
            this.WorkYearStartDay = prvCommon.GetWorkYearStartDay(userID).Value;
            this.WorkYearStartMonth = prvCommon.GetWorkYearStartMonth(userID).Value;
            this.IsDualTrafficDetectionAllowed = bool.Parse(prvCommon.IsDualTerraficDetectionAllowed());
            this.MaxDualTrafficDuration = int.Parse(prvCommon.MaxDualTerraficDurtion());

            this.prvLawProfileAdapter = new ProcessDataSetTableAdapters.LastLawProfileDetailTableAdapter();
            this.BodyStatusID = prvCommon.GetBodyStatusID(userID).Value;
            // ClearBeforeFill makes each fill replace the table's rows instead of appending to
            // them.
            prvLawProfileAdapter.ClearBeforeFill = true;
            this.prvWorkGroupProfileAdapter = new ProcessDataSetTableAdapters.UserWorkGroupProfileTableAdapter();
            prvWorkGroupProfileAdapter.ClearBeforeFill = true;

            this.prvWorkGroupProfileTable = new ProcessDataSet.UserWorkGroupProfileDataTable();
            this.prvLawProfileTable = new ProcessDataSet.LastLawProfileDetailDataTable();
            this.DailyProcessType = (DailyProcessType)byte.Parse(prvCommon.DailyProcessType());
            prvUserId = userID;
        }

        public bool IsDualTrafficDetectionAllowed { get; private set; }
        public int MaxDualTrafficDuration { get; private set; }

        public byte WorkYearStartDay { get; private set; }

        public byte WorkYearStartMonth { get; private set; }

        public byte BodyStatusID { get; private set; }

        public DailyProcessType DailyProcessType { get; private set; }

        /// <summary>
        /// Returns null when the user has no work group on that date; two laws with the same LawID
        /// would make ToDictionary throw.
        /// </summary>
        public Dictionary<int, ValueType> GetCurrentLaws(DateTime date)
        {
            int? workGroupID = prvCommon.GetWorkGroupID(date, prvUserId);
            if (workGroupID.HasValue)
            {
                var laws = prvLastLawProfileDetailTableAdapter.GetLawProfileByDate(workGroupID.Value, date, prvUserId);
                return laws.ToDictionary(n => n.LawID, n => Parse(n.Value, n.ControlTypeID));

            }
            else return null;

        }

        public Dictionary<int, ValueType> GetCurrentMonthLaws(DateTime date)
        {

            DateTime start, end;
            var employmentDate = ProcessUtility.GetEmploymentDate(prvUserId, null);
            // Dates before employment are moved forward to the employment date.
            if (employmentDate > date)
                date = employmentDate;

            var currentPerMonth = Settings.GetCurrentMonth(WorkYearStartDay, date, out start, out end);
            // The laws are read at the later of the month start and the date. For example, a date
            // of the 25th in a month starting on the 21st queries the 25th.
            if (date > start) start = date;
           
            try
            {

                var monthLawProfileByUserID = this.prvLawProfileAdapter.GetUserProfileByDate(start, prvUserId);
                int workGroupID = prvWorkGroupProfileAdapter.GetWorkGroupByDate(start, prvUserId).Value;
                var monthLawProfileByPeriodID = this.prvLawProfileAdapter.GetLawProfileByDate(workGroupID, start, prvUserId);

                // A user-specific value overrides the work group value of the same law.
                var lPeriods = monthLawProfileByPeriodID.GroupJoin(monthLawProfileByUserID, n => n.LawID, l => l.LawID, (k, j) => new
                {
                    k.LawID,
                    k.ControlTypeID,
                    Value = j.Count() == 0 ? k.Value : j.First().Value
                });

                var lpps = lPeriods.ToDictionary(n => n.LawID, n => Parse(n.Value, n.ControlTypeID));

                return lpps;
            }
            catch (Exception e)
            {
                // Any failure, including a missing work group, is logged and ends with null
                // instead of an exception.
                Logger.AddLog("GetCurrentMonthLaws", e);
            }
            return null;

        }

        private int prvUserId;

        private ProcessDataSetTableAdapters.LastLawProfileDetailTableAdapter prvLawProfileAdapter;
        private ProcessDataSetTableAdapters.UserWorkGroupProfileTableAdapter prvWorkGroupProfileAdapter;

        private ProcessDataSet.LastLawProfileDetailDataTable prvLawProfileTable;
        private ProcessDataSet.UserWorkGroupProfileDataTable prvWorkGroupProfileTable;

        private ProcessDataSetTableAdapters.CommonQueries prvCommon;
        private ProcessDataSetTableAdapters.LastLawProfileDetailTableAdapter prvLastLawProfileDetailTableAdapter;

        public int UserID
        {
            get { return prvUserId; }
        }
    }


}
