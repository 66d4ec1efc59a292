/*
 * Holds the in-memory results of processing a user's time data: shifts with their work items and
 * traffics, work group and calendar intervals, and one entry per calendar day. When a
 * CalendarDayItem is built with Settings, it looks up YearInfo, MonthInfo and WeekInfo objects in
 * per-thread caches, or creates them there, so days of the same period share one object. The day
 * that creates a MonthInfo marks itself, and assigning its LawProfile afterwards copies law values
 * into that month. The cache keys hold no user, so a MonthInfo loaded for one user is reused for
 * any later day of the same period on the same thread until Reset clears that thread's caches.
 */
using Solmevel;
using static Minolin.Time.Framework.Result;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Minolin.Time.Process
{
    public class ProcessedShiftItem
    {
        /// <summary>
        /// Not initialized here, unlike OccuredItems, so it stays null until a caller assigns a
        /// list.
        /// </summary>
        public List<ProcessedWorkItem> WorkItems;

        public readonly List<OccuredItem> OccuredItems = new List<OccuredItem>();

        /// <summary>
        /// This index and the three below start at -1, a value no list position can have.
        /// </summary>
        public int FirstMandatoryIndex = -1;

        public int LastMandatoryIndex = -1;

        public int FirstDutyIndex = -1;

        public int LastDutyIndex = -1;

        /// <summary>
        /// Work and non-work shifts have laws
        /// </summary>
        public LawProfile LawProfile;

        /// <summary>
        /// Processed work and non-work shifts have ids
        /// </summary>
        public int? ShiftItemID;

        /// <summary>
        /// Start-time after processing (traffic detection, etc)
        /// </summary>
        public DateTime ProcessedStart;
        /// <summary>
        /// End-time after processing (traffic detection, etc)
        /// </summary>
        public DateTime ProcessedEnd;

        /// <summary>
        /// Traffics recognized from raw traffics causing this shift to be created
        /// </summary>
        public List<Traffic> Traffics;

        /// <summary>
        /// The shift has had its service delay calculated in the past
        /// </summary>
        public bool HasAppliedServiceDelay;

        public bool HasValidTraffics;

        public bool IsAbsence;

        public byte ShiftTypeID;

        public CalendarDayItem DayItem;

        public bool? IsTemporary;

        public RequestType DailyRequestTypeID;

        public int DailyRequestSubTypeID;

    }

    public class SpecialTimeEntity
    {
        public byte ID;

        public int LawID;

        public TimeSpan Start, End;

    }
    public class Traffic
    {
        /// <summary>
        /// Date part of punch time
        /// </summary>
        public DateTime TrafficDate;

        /// <summary>
        /// Traffic - Traffic Type ID
        /// </summary>
        public TrafficType TrafficTypeID;

        /// <summary>
        /// Traffic - Traffic Type Code
        /// </summary>
        public short TrafficTypeCode;

        /// <summary>
        /// Traffic - Traffic ID
        /// </summary>
        public long TrafficID;

    }
    public class ProcessedWorkItem
    {
        public readonly List<OccuredItem> OccuredItems = new List<OccuredItem>();

        public WorkType? WorkTypeID;

        public DateTime ProcessedStart;

        public DateTime ProcessedEnd;

        public int? FirstValue;

    }

    public class ProcessedWorkGroup : ProcessedIntervalItem
    {
        public int? WorkGroupID;

        public bool IsTemporary;

        public byte ShiftTypeID;

    }

    public class ProcessedCalendar : ProcessedIntervalItem
    {

        public int? CalendarID;

    }
    public class CalendarDayItem : ProcessedIntervalItem
    {
        /// <summary>
        /// acts as a central point
        /// </summary>
        public static ThreadLocal<Dictionary<Multi<UInt16, byte>, MonthInfo>> MonthInfoes = new ThreadLocal<Dictionary<Multi<UInt16, byte>, MonthInfo>>(() => new Dictionary<Multi<UInt16, byte>, MonthInfo>());

        /// <summary>
        /// Work years keyed by the year number that Settings.GetCurrentYear returns; ThreadLocal
        /// gives each thread its own dictionary, so threads never see each other's entries.
        /// </summary>
        public static ThreadLocal<Dictionary<UInt16, YearInfo>> YearInfoes = new ThreadLocal<Dictionary<UInt16, YearInfo>>(() => new Dictionary<UInt16, YearInfo>());

        /// <summary>
        /// Keyed by work year plus the week number of the Shamsi calendar year, so both parts of
        /// the key must match for a WeekInfo to be shared.
        /// </summary>
        public static ThreadLocal<Dictionary<Multi<UInt16, byte>, WeekInfo>> WeekInfoes = new ThreadLocal<Dictionary<Multi<UInt16, byte>, WeekInfo>>(() => new Dictionary<Multi<UInt16, byte>, WeekInfo>());

        private LawProfile _prvLawProfile;

        public readonly List<OccuredItem> OccuredItems = new List<OccuredItem>();

        /// <summary>
        /// True only on the day whose constructor created the MonthInfo; the LawProfile setter
        /// relies on it to write month values exactly once per cached month.
        /// </summary>
        private bool prvFirstDayOfMonth = false;

        public byte? HolidayTypeID;

        public DayStatus Status = DayStatus.Normal;

        public TimeSpan TotalRightfulVacation;

        public bool IsMiddle;

        public TimeSpan AbsenceLack;

        public TimeSpan IncompleteTrafficLack;

        public float IncompleteTrafficLackCoef;

        /// <summary>
        /// MonthInfo, WeekInfo and RelativeDay are filled only when a userID is given; without
        /// settings, YearInfo and RelativeDayOfYear are also left at their defaults.
        /// </summary>
        public readonly MonthInfo MonthInfo;

        public readonly YearInfo YearInfo;

        public readonly WeekInfo WeekInfo;

        public readonly byte RelativeDay;

        public readonly ushort RelativeDayOfYear;

        /// <summary>
        /// Clears only the calling thread's caches; other threads keep theirs.
        /// </summary>
        public static void Reset()
        {
            MonthInfoes.Value.Clear();
            YearInfoes.Value.Clear();
            WeekInfoes.Value.Clear();
        }
        /// <summary>
        /// The day spans from start to exactly one day later; the period objects are found or
        /// created in the order year, month, week, and the month and week keys use the year already
        /// chosen.
        /// </summary>
        public CalendarDayItem(DateTime start, int? userID, Settings settings)
        {
            this.ProcessedStart = start;
            this.ProcessedEnd = start.AddDays(1);
            if (settings != null)
            {
                DateTime end;
                DateTime periodStart;
                // RelativeDayOfYear is filled through the out parameter, counting from 1 at the
                // work year's start.
                ushort year = settings.GetCurrentYear(start, out periodStart, out end, out RelativeDayOfYear);
                if (YearInfoes.Value.ContainsKey(year))
                {
                    this.YearInfo = YearInfoes.Value[year];
                }
                else
                {
                    this.YearInfo = new YearInfo(year, periodStart, end);
                    YearInfoes.Value.Add(year, this.YearInfo);
                }
                if (userID.HasValue)
                {
                    byte relativeMonth;
                    // periodStart and end are reused here and now hold the month bounds rather
                    // than the year bounds.
                    var currentMonth = settings.GetCurrentMonth(start, out periodStart, out end, out RelativeDay, out relativeMonth);
                    // The key pairs the work year with the month label from GetCurrentMonth, not
                    // with the year of the month's own start date.
                    Multi<UInt16, byte> yearMonth = Multi.Create(this.YearInfo.Year, currentMonth);
                    if (MonthInfoes.Value.ContainsKey(yearMonth))
                    {
                        this.MonthInfo = MonthInfoes.Value[yearMonth];
                    }
                    else
                    {

                        // Creating a MonthInfo runs its database totals for this user, so this
                        // happens once per year and month key per thread.
                        this.MonthInfo = new MonthInfo(yearMonth.Item2, relativeMonth, periodStart, end, userID.Value, this);
                        MonthInfoes.Value.Add(yearMonth, this.MonthInfo);
                        this.prvFirstDayOfMonth = true;
                    }
                    // GetCurrentWeek overwrites periodStart and end again; only the week number is
                    // kept.
                    Multi<UInt16, byte> yearWeek = Multi.Create(this.YearInfo.Year, Settings.GetCurrentWeek(start, out periodStart, out end));
                    if (WeekInfoes.Value.ContainsKey(yearWeek))
                    {
                        this.WeekInfo = WeekInfoes.Value[yearWeek];
                    }
                    else
                    {
                        this.WeekInfo = new WeekInfo(yearWeek.Item2);
                        WeekInfoes.Value.Add(yearWeek, this.WeekInfo);
                    }
                }
            }
        }

        public LawProfile LawProfile
        {
            get
            {
                return _prvLawProfile;
            }
            set
            {
                _prvLawProfile = value;
                // Only the creating day pushes values; setting LawProfile on any later day of the
                // month leaves the MonthInfo untouched.
                if (prvFirstDayOfMonth)
                {
                    this.MonthInfo.PunitiveLackCoef = (float)value.Detail[205];
                    this.MonthInfo.IncentiveOverCoef = (float)value.Detail[104];
                    // ForgivenLack is overwritten only when the law at key 200 is true; otherwise
                    // it keeps whatever value it already had.
                    if ((bool)value.Detail[200])
                    {
                        this.MonthInfo.ForgivenLack = (TimeSpan)value.Detail[201];
                    }
                }
            }
        }

        public int StateCode { get; set; }
        public TimeSpan RemainingRightfulVacation;
        public TimeSpan RemainingVacationToYearEnd;
        public TimeSpan DailySpentIncentiveVacation;
        public TimeSpan RemainingIncentiveVacation;
        public short RemainingMedicalVacation;
        public TimeSpan RemainingNormalOver;
        public TimeSpan RemainingWeekendOver;
        public TimeSpan RemainingOfficialOver;
        public TimeSpan RemainingAgreedOver;
        public short RemainingMiddleVacationCount;
        public short RemainingDailyMission;
        public TimeSpan AbsenceEquiDeduction;
        public TimeSpan SpentSavedVacation;
        public TimeSpan TotalSpentSavedVacation;
        public TimeSpan CumulativeMonthlyLack;
        public TimeSpan RemainingMonthHourlyMission;
    }

    /// <summary>
    /// Carries only the week number; days of the same week share one instance through the
    /// WeekInfoes cache.
    /// </summary>
    public class WeekInfo
    {
        public readonly byte Week;

        public WeekInfo(byte week)
        {
            this.Week = week;
        }
    }

    public class MonthInfo
    {
        /// <summary>
        /// Each MonthInfo creates its own adapter, used only while the constructor loads totals.
        /// </summary>
        private readonly ProcessDataSetTableAdapters.RequestTableAdapter RequestAdapter = new ProcessDataSetTableAdapters.RequestTableAdapter();
        public readonly TimeSpan TotalIncentiveVacation;

        public readonly TimeSpan TotalPunitiveLack;

        /// <summary>
        /// The coef of lack, each day
        /// </summary>
        public float PunitiveLackCoef;

        public readonly TimeSpan TotalIncentiveOver;

        public float IncentiveOverCoef;

        /// <summary>
        /// Total vacation spent, as currently redeemed by the user's manual request
        /// </summary>
        public readonly TimeSpan TotalRedeemedVacation;
        /// <summary>
        /// Holds the creating day after construction; no other day is added in this code.
        /// </summary>
        public readonly List<CalendarDayItem> CalendarDays = new List<CalendarDayItem>();

        /// <summary>
        /// The final result after adding incentive vacation, redeem and incentive over requests
        /// </summary>
        public TimeSpan RedeemmableVacation;

        /// <summary>
        /// The lack after all deduction
        /// </summary>
        public TimeSpan TotalLack;

        public TimeSpan ForgivenLack;

        public readonly byte Month;
        public readonly byte RelativeMonth;

        public readonly byte Days;

        public readonly DateTime Start;
        public readonly DateTime End;

        /// <summary>
        /// Loads the month's totals once; each total is the adapter's value converted to int and
        /// used as minutes, with three totals summing two request types.
        /// </summary>
        public MonthInfo(byte month, byte relativeMonth, DateTime start, DateTime end, int userID, CalendarDayItem calendarDay)
        {
            this.CalendarDays.Add(calendarDay);
            this.TotalIncentiveVacation = new TimeSpan(0, Convert.ToInt32(RequestAdapter.GetTotalValue(userID, -10010, start)), 0);
            this.TotalIncentiveOver = new TimeSpan(0, Convert.ToInt32(RequestAdapter.GetTotalValue(userID, -10004, start)) + Convert.ToInt32(RequestAdapter.GetTotalValue(userID, -10008, start)), 0);
            this.TotalPunitiveLack = new TimeSpan(0, Convert.ToInt32(RequestAdapter.GetTotalValue(userID, -10009, start)) + Convert.ToInt32(RequestAdapter.GetTotalValue(userID, -10005, start)), 0);
            this.TotalRedeemedVacation = new TimeSpan(0, Convert.ToInt32(RequestAdapter.GetTotalValue(userID, -10011, start)), 0);
            this.Month = month;
            this.RelativeMonth = relativeMonth;
            this.Start = start;
            this.End = end;
            // Whole days between start and end, truncated by the cast; a month period from the
            // 21st of one month to the 21st of the next with 31 days between them gives 31.
            this.Days = (byte)(end - start).TotalDays;
        }

    }

    public class YearInfo
    {
        public TimeSpan prvSavedVacation;

        public TimeSpan SavedVacation;
        public readonly ushort Year;

        public readonly ushort Days;
        public readonly DateTime Start;

        public YearInfo(ushort year, DateTime start, DateTime end)
        {
            this.Year = year;
            this.Start = start;
            // Truncated day count of the period; for example, 365 whole days between start and end
            // give 365.
            this.Days = (ushort)(end - start).TotalDays;
        }

    }
}
