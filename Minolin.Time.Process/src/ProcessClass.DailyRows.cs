/*
 * Turns each calendar day's occurred items into rows of a daily occurred items table. For each
 * applied piece of an occurred item it picks a subject code and a coefficient, and writes the
 * pieces back to back from the item's start. InitiateFirstDay writes the opening balances for the
 * day before employment inside one transaction and clears the shared year, month and week caches
 * first. GetRank orders request types and subtypes by number. The small sequence helpers sum
 * durations, take a leading run of matches and group adjacent elements by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using Minolin.Time.Process.ProcessDataSetTableAdapters;
using static Minolin.Time.Framework.Result;
using Solmevel;
using Minolin.Time.Log;

namespace Minolin.Time.Process
{
    public static partial class ProcessClass
    {
        /// <summary>
        /// Each applied piece passes through up to five stages in order: Duty, MissionIn, Over,
        /// MissionOut or Lack with Duty, and a last chain of Extra, Mandatory, Lack, NoProblem and
        /// Vacation. Each stage that sets a nonzero subject code inserts one row, so a single piece
        /// can yield several rows. Unknown subject laws in the Duty and MissionIn stages are logged
        /// and the piece is skipped. Unknown subject laws in the Extra and Lack branches throw, and
        /// rows already inserted in this call are not undone here.
        /// </summary>
        public static void InsertDailyOccuredItems(int userID, CalendarDayItem cday, LawUtility lawUtility, Settings settings, DailyOccuredItemsTableAdapter dailyOccuredItemAdapter)
        {
            // Declared outside the loops but reset to 0 and 1 for each piece and after each
            // insert, so no stage inherits another stage's code or coefficient.
            int subjectCode;
            float coef;
            foreach (OccuredItem occuredItem in cday.OccuredItems)
            {
                // Computed once per occurred item and passed to every insert. It also picks
                // coefficients in the Over and MissionOut stages, where null means an ordinary
                // day.
                byte? holidayType;
                // Under MatchShiftItemStart the holiday type comes from the day item that owns the
                // occurred item's shift, which can differ from cday; otherwise the calendar day's
                // own type is used.
                if (settings.DailyProcessType == DailyProcessType.MatchShiftItemStart || settings.DailyProcessType == DailyProcessType.MatchShiftItemStart)
                {
                    holidayType = occuredItem.ShiftItem.DayItem.HolidayTypeID;
                }
                else
                {
                    holidayType = cday.HolidayTypeID;
                }
                // Each piece's row starts where the previous piece ended; the start is advanced at
                // the bottom of the inner loop.
                DateTime itemStart = occuredItem.Start;
                // The occurred item enumerates its applied pieces, and each piece carries its own
                // result type, subject law, request code and processed duration.
                foreach (OccuredItem.AppliedOccuredItem item in occuredItem)
                {
                    subjectCode = 0;
                    coef = 1;
                    float extraMission = 0;
                    float extraDuty = 0;

                    // For any LawID other than 400, the shift's law profile holds the extra duty
                    // and extra mission factors three and four entries after LawID. For example,
                    // LawID 10 reads Detail[13] and Detail[14]. For 400 both factors stay 0.
                    if (item.OccuredItem.SpecialTime.LawID != 400)
                    {
                        extraDuty = (float)item.OccuredItem.ShiftItem.LawProfile.Detail[item.OccuredItem.SpecialTime.LawID + 3];
                        extraMission = (float)item.OccuredItem.ShiftItem.LawProfile.Detail[item.OccuredItem.SpecialTime.LawID + 4];
                    }

                    // Stage 1 covers duty. Every branch either sets a nonzero code or skips the
                    // piece, so coef is back to 1 after this stage.
                    if (Contains(item.ProcessResultType, ProcessResultType.Duty))
                    {
                        // The coefficient becomes 1 plus the extra mission factor; with
                        // extraMission 0.25 the duty row gets 1.25.
                        coef += extraMission;
                        if (item.SubjectLaw == 232)
                        {
                            subjectCode = -6075;

                        }
                        else if (item.SubjectLaw == 233)
                        {
                            subjectCode = -6080;

                        }
                        else if (item.RequestCode == -10006)
                        {
                            // mission
                            subjectCode = -6085;

                        }
                        else if (item.RequestCode == -10007)
                        {
                            // workshop
                            subjectCode = -6090;

                        }
                        else if (item.SubjectLaw == 18)
                        {
                            // Other hourly missions
                            subjectCode = -6060;
                        }
                        else if (item.SubjectLaw == 328)
                        {
                            // Other hourly missions in offsite
                            subjectCode = -6061;
                        }
                        else if (item.SubjectLaw == 611)
                        {
                            // Friday Duty
                            subjectCode = -6065;
                        }
                        else if (item.SubjectLaw == 200)
                        {
                            // Weekend Duty
                            subjectCode = -6070;
                        }
                        else if (!item.SubjectLaw.HasValue || item.SubjectLaw == 5 || item.SubjectLaw == 310)
                        {
                            subjectCode = -6050;
                        }
                        else
                        {
                            // An unlisted subject law is only logged at Debug level. The continue
                            // skips every later stage and also the itemStart advance, so no row is
                            // written for this piece.
                            Framework.Result.Logger.AddLog(string.Format("Unprediceted State 1 with userid {0} day {1} and subject law {2} and request code {3}", userID, item.OccuredItem.Start, item.SubjectLaw, item.RequestCode), LoggingLevel.Debug);
                            continue;
                        }
                    }
                    if (subjectCode != 0)
                    {
                        // Minutes are truncated by the int cast, so 90.7 processed minutes is
                        // stored as 90. The reset that follows gives the next stage a clean code 0
                        // and coef 1.
                        dailyOccuredItemAdapter.InsertData(subjectCode, occuredItem.SpecialTime.ID, itemStart, (int)item.ProcessedValue.TotalMinutes, coef, userID, holidayType);
                        subjectCode = 0;
                        coef = 1;
                    }
                    // Stage 2 covers incoming missions. RequestCode.Value throws
                    // InvalidOperationException when the piece has no request code.
                    if (Contains(item.ProcessResultType, ProcessResultType.MissionIn))
                    {
                        if (lawUtility.IsNormalHourlyMission(item.RequestCode.Value))
                        {
                            coef = 1;
                        }
                        else if (lawUtility.IsOtherHourlyMission(item.RequestCode.Value))
                        {
                            // Item1 of the per-request hourly mission tuple is the incoming
                            // coefficient. Items 2 to 4 are used for outgoing missions in stage 4.
                            coef = cday.LawProfile.HourlyMissionsCoef[item.RequestCode.Value].Item1;
                        }
                        else if (lawUtility.IsDailyMission(item.RequestCode.Value))
                        {
                            coef = 1;
                        }
                        else
                        {
                            Framework.Result.Logger.AddLog(string.Format("Unprediceted State 2 with userid {0} day {1} and subject law {2} and request code {3}", userID, item.OccuredItem.Start, item.SubjectLaw, item.RequestCode), LoggingLevel.Debug);
                            // As in stage 1, an unrecognised mission kind is logged and the whole
                            // piece is skipped.
                            continue;
                        }

                        // The code is chosen by a separate check from the coefficient. If the
                        // request is neither daily nor hourly, the code stays 0 and no row is
                        // written here.
                        if (lawUtility.IsDailyMission(item.RequestCode.Value))
                        {
                            subjectCode = -6200;

                        }
                        else if (lawUtility.IsHourlyMission(item.RequestCode.Value))
                        {
                            // Subject law 301 offsets the request code by MissionInBaseCode. Any
                            // other subject law uses the request code itself as the subject code.
                            if (item.SubjectLaw == 301)
                            {
                                // out site missions
                                subjectCode = MissionInBaseCode + item.RequestCode.Value;
                            }
                            else
                            {
                                // in site missions
                                subjectCode = item.RequestCode.Value;
                            }
                        }
                    }
                    if (subjectCode != 0)
                    {
                        dailyOccuredItemAdapter.InsertData(subjectCode, occuredItem.SpecialTime.ID, itemStart, (int)item.ProcessedValue.TotalMinutes, coef, userID, holidayType);
                        subjectCode = 0;
                        coef = 1;
                    }
                    // Stage 3 covers overtime. The First and Last combinations are tested before
                    // the plain Over check, and the first matching else-if branch wins.
                    if (Contains(item.ProcessResultType, ProcessResultType.Over | ProcessResultType.First))
                    {
                        // The first-part coefficient is extraDuty plus Detail[111]. For example,
                        // 0.2 + 1.4 gives 1.6.
                        coef = extraDuty + (float)cday.LawProfile.Detail[111];
                        if (item.SubjectLaw == 302)
                        {
                            subjectCode = -6575;
                            // For subject law 302 a positive Detail[304] replaces the whole
                            // coefficient, so extraDuty is dropped here. This differs from the
                            // plain Over branch, which adds it back.
                            if ((float)cday.LawProfile.Detail[304] > 0)
                            {
                                coef = (float)cday.LawProfile.Detail[304];
                            }
                        }
                        else
                        {
                            subjectCode = -6550;
                        }
                    }
                    else if (Contains(item.ProcessResultType, ProcessResultType.Over | ProcessResultType.Last))
                    {
                        coef = extraDuty + (float)cday.LawProfile.Detail[121];
                        if (item.SubjectLaw == 302)
                        {
                            subjectCode = -6585;
                            if ((float)cday.LawProfile.Detail[304] > 0)
                            {
                                coef = (float)cday.LawProfile.Detail[304];
                            }
                        }
                        else
                        {
                            subjectCode = -6560;
                        }
                    }
                    else if (Contains(item.ProcessResultType, ProcessResultType.Over))
                    {
                        // Here the Detail[304] override is still followed by the extraDuty
                        // addition below. For example, Detail[304] 1.5 with extraDuty 0.2 gives
                        // 1.7.
                        if (item.SubjectLaw == 302 && (float)cday.LawProfile.Detail[304] > 0)
                        {
                            coef = (float)cday.LawProfile.Detail[304];
                        }
                        else
                        {
                            // A holiday type of 1 reads Detail[361], 2 reads Detail[351], and any
                            // other non-null value reads Detail[371]. A null holiday type reads
                            // Detail[131].
                            if (holidayType.HasValue)
                            {
                                if (holidayType.Value == 1)
                                {
                                    // Rasmi Elavazaman
                                    coef = (float)cday.LawProfile.Detail[361];
                                }
                                else if (holidayType.Value == 2)
                                {
                                    // Jome Elavazaman
                                    coef = (float)cday.LawProfile.Detail[351];
                                }
                                else
                                {
                                    // Rasmi va Jom Elavazaman
                                    coef = (float)cday.LawProfile.Detail[371];
                                }
                            }
                            else
                            {
                                // Natavan Elavazaman
                                coef = (float)cday.LawProfile.Detail[131];
                            }
                        }

                        // Applied to whichever base coefficient was chosen above, including the
                        // 302 override.
                        coef += extraDuty;
                        // The code depends only on the subject law; laws not listed fall back to
                        // -6555 instead of throwing.
                        if (item.SubjectLaw == 17)
                        {
                            subjectCode = -6561;
                        }
                        else if (item.SubjectLaw == 327)
                        {
                            subjectCode = -6562; // offsite mission over time
                        }
                        else if (item.SubjectLaw == 302)
                        {
                            subjectCode = -6580;
                        }
                        else if (item.SubjectLaw == 52)
                        {
                            subjectCode = -6563; // other hourly over time
                        }
                        else
                        {
                            subjectCode = -6555;
                        }
                    }

                    if (subjectCode != 0)
                    {
                        dailyOccuredItemAdapter.InsertData(subjectCode, occuredItem.SpecialTime.ID, itemStart, (int)item.ProcessedValue.TotalMinutes, coef, userID, holidayType);
                        subjectCode = 0;
                        coef = 1;
                    }

                    // Stage 4 covers outgoing missions. Mandatory extra work is excluded here and
                    // handled by the Extra branch in stage 5.
                    if (Contains(item.ProcessResultType, ProcessResultType.MissionOut) && item.ExtraWorkType != ExtraWorkType.Mandatory)
                    {
                        if (lawUtility.IsNormalHourlyMission(item.RequestCode.Value))
                        {
                            // Mamoriat Bedone Jaygozin mission coef
                            if (holidayType.HasValue)
                            {
                                // Holiday types 1 and 2 (and 0, since the test is less than 3)
                                // read Detail[306], while 3 and above read Detail[307]. Null reads
                                // Detail[305].
                                if (holidayType.Value < 3)
                                {
                                    // Rasmi ya Jome
                                    coef = (float)cday.LawProfile.Detail[306];
                                }
                                else
                                {
                                    coef = (float)cday.LawProfile.Detail[307];
                                }
                            }
                            else
                            {
                                coef = (float)cday.LawProfile.Detail[305];
                            }
                        }
                        else
                        {
                            // The same holiday split as the normal hourly case, taken from the
                            // request's tuple: Item3 for types below 3, Item4 for others, and
                            // Item2 for ordinary days.
                            Tuple<float, float, float, float> hourlyCoef = cday.LawProfile.HourlyMissionsCoef[item.RequestCode.Value];
                            if (holidayType.HasValue)
                            {
                                if (holidayType.Value < 3)
                                {
                                    // Rasmi ya Jome
                                    coef = (float)hourlyCoef.Item3;
                                }
                                else
                                {
                                    coef = (float)hourlyCoef.Item4;
                                }
                            }
                            else
                            {
                                coef = (float)hourlyCoef.Item2;
                            }
                        }
                        // The outgoing code is the request code offset by MissionOutBaseCode, the
                        // counterpart of the incoming offset in stage 2.
                        subjectCode = ProcessClass.MissionOutBaseCode + item.RequestCode.Value;

                    }
                    else if (Contains(item.ProcessResultType, ProcessResultType.Lack) && item.ExtraWorkType == ExtraWorkType.Duty)
                    {
                        // Current Date
                        subjectCode = -6500;
                    }
                    if (subjectCode != 0)
                    {
                        dailyOccuredItemAdapter.InsertData(subjectCode, occuredItem.SpecialTime.ID, itemStart, (int)item.ProcessedValue.TotalMinutes, coef, userID, holidayType);
                        subjectCode = 0;
                        coef = 1;
                    }
                    // Stage 5 covers the remaining kinds. None of its branches except Mandatory,
                    // MandatoryLack and the Lack variants set coef, so those rows keep coef 1 from
                    // the last reset. An ExtraWorkType other than Duty, Over, Off or Mandatory
                    // leaves code 0, so no row is written.
                    if (Contains(item.ProcessResultType, ProcessResultType.Extra))
                    {
                        if (item.ExtraWorkType == ExtraWorkType.Duty)
                        {
                            // With no subject law, a parturition or other daily vacation request
                            // maps to -6510, the same code as subject law 16.
                            if (!item.SubjectLaw.HasValue && item.RequestCode.HasValue &&
                                (lawUtility.IsParturtionVacation(item.RequestCode.Value) ||
                                lawUtility.IsOtherDailyVacation(item.RequestCode.Value)))
                            {
                                // next date
                                subjectCode = -6510;
                            }
                            else
                            {
                                if (item.SubjectLaw == 292)
                                {
                                    // HospitalEquiDutyCode
                                    subjectCode = -6505;
                                }
                                else if (item.SubjectLaw == 16)
                                {
                                    // Formal Holiday Duty
                                    subjectCode = -6510;
                                }
                                else if (item.SubjectLaw == 31)
                                {
                                    // Official Holiday Duty
                                    subjectCode = -6515;
                                }
                                else if (item.SubjectLaw == 33)
                                {
                                    // NationalDuty
                                    subjectCode = -6511;
                                }
                                else if (item.SubjectLaw == 326)
                                {
                                    // OffSiteDuty
                                    subjectCode = -6520;
                                }
                                else
                                {
                                    // Throwing aborts processing of every remaining piece and
                                    // occurred item for this day.
                                    throw new InvalidOperationException(string.Format("Unprediceted State 3 with day {0} and subject law {1} and request code {2}", item.OccuredItem.Start, item.SubjectLaw, item.RequestCode));
                                }
                            }

                        }

                        else if (item.ExtraWorkType == ExtraWorkType.Over)
                        {
                            // Overtime extra work is coded by subject law. For law 100 the First
                            // or Last part decides the code.
                            if (item.SubjectLaw == 617)
                            {
                                subjectCode = -6528;
                            }
                            else if (item.SubjectLaw == 150)
                            {
                                // Friday Movazaf
                                subjectCode = -6531;
                            }
                            else if (item.SubjectLaw == 152)
                            {
                                // Weekend Movazaf
                                subjectCode = -6532;
                            }
                            else if (item.SubjectLaw == 100)
                            {
                                // Normal Movazaf
                                if (Contains(item.ProcessResultType, ProcessResultType.First))
                                {
                                    // These two codes are shared with subject laws 150 and 152
                                    // above.
                                    subjectCode = -6531;
                                }
                                else if (Contains(item.ProcessResultType, ProcessResultType.Last))
                                {
                                    subjectCode = -6532;
                                }
                                else
                                {
                                    subjectCode = -6533;
                                }
                            }
                            else if (item.SubjectLaw == 326)
                            {
                                // OffSiteOver
                                subjectCode = -6536;
                            }

                            else if (!item.SubjectLaw.HasValue)
                            {
                                // no subject law
                                subjectCode = -6535;
                            }
                            else
                            {
                                // Any subject law other than the six handled here stops the whole
                                // method.
                                throw new InvalidOperationException(string.Format("Unprediceted State 4 with day {0} and subject law {1} and request code {2}", item.OccuredItem.Start, item.SubjectLaw, item.RequestCode));
                            }
                        }
                        else if (item.ExtraWorkType == ExtraWorkType.Off)
                        {
                            // Off and Mandatory extra work get fixed codes whatever the subject
                            // law.
                            subjectCode = -6525;
                        }
                        else if (item.ExtraWorkType == ExtraWorkType.Mandatory)
                        {
                            subjectCode = -6534;
                        }

                    }
                    else if (Contains(item.ProcessResultType, ProcessResultType.Mandatory))
                    {
                        // Mandatory rows take Detail[141] as the coefficient.
                        coef = (float)cday.LawProfile.Detail[141];
                        subjectCode = -6565;
                    }
                    else if (item.ProcessResultType == ProcessResultType.MandatoryLack)
                    {
                        // The result type must equal MandatoryLack exactly, not merely contain it.
                        coef = (float)cday.LawProfile.Detail[142];
                        subjectCode = -6440;
                    }
                    else if (Contains(item.ProcessResultType, ProcessResultType.First | ProcessResultType.Lack) && item.ExtraWorkType != ExtraWorkType.Duty)
                    {
                        // The Lack branches exclude Duty extra work because stage 4 already wrote
                        // -6500 for Lack with Duty.
                        if (item.SubjectLaw == 209 || item.SubjectLaw == 218)
                        {
                            // mamuriyat ezafe karit ham loghezi alud
                            subjectCode = -6400;
                        }
                        else if (item.SubjectLaw == 222 || item.SubjectLaw == 231)
                        {
                            // Mamuriyat ezafe karegar alud
                            subjectCode = -6405;
                        }
                        else if (item.SubjectLaw == 237)
                        {
                            // Mamuriyat ezafe pirokhamsi alud
                            subjectCode = -6410;
                        }
                        else
                        {
                            throw new InvalidOperationException(string.Format("Unprediceted State 5 with day {0} and subject law {1} and request code {2}", item.OccuredItem.Start, item.SubjectLaw, item.RequestCode));
                        }
                        // The subject law itself indexes the profile. For example, law 222 gives
                        // extraMission + Detail[222]. SubjectLaw.Value is set here, because any
                        // unlisted or null law has already thrown.
                        coef = extraMission + (float)cday.LawProfile.Detail[item.SubjectLaw.Value];


                    }
                    else if (Contains(item.ProcessResultType, ProcessResultType.Last | ProcessResultType.Lack) && item.ExtraWorkType != ExtraWorkType.Duty)
                    {
                        if (item.SubjectLaw == 252 || item.SubjectLaw == 261)
                        {
                            // mamuriyat ezafe karit ham loghezi alud
                            subjectCode = -6420;
                        }
                        else if (item.SubjectLaw == 267 || item.SubjectLaw == 276)
                        {
                            // Mamuriyat ezafe karegar alud
                            subjectCode = -6425;
                        }
                        else if (item.SubjectLaw == 280)
                        {
                            // Mamuriyat ezafe pirokhamsi alud
                            subjectCode = -6430;
                        }
                        else
                        {
                            throw new InvalidOperationException(string.Format("Unprediceted State 6 with day {0} and subject law {1} and request code {2}", item.OccuredItem.Start, item.SubjectLaw, item.RequestCode));
                        }
                        // As in the First branch, e.g. law 280 reads Detail[280]; only the five
                        // listed laws reach this line.
                        coef = extraMission + (float)cday.LawProfile.Detail[item.SubjectLaw.Value];

                    }
                    else if (Contains(item.ProcessResultType, ProcessResultType.Lack) && item.ExtraWorkType != ExtraWorkType.Duty)
                    {
                        // Plain lack always takes Detail[291], and only subject law 299 changes
                        // the code.
                        coef = (float)cday.LawProfile.Detail[291];
                        if (item.SubjectLaw == 299)
                        {
                            subjectCode = -6435;
                        }
                        else
                        {
                            subjectCode = -6415;

                        }
                    }
                    else if (Contains(item.ProcessResultType, ProcessResultType.NoProblem))
                    {
                        // Only subject law 213 is told apart; every other law, including none,
                        // maps to -6455.
                        if (item.SubjectLaw == 213)
                        {
                            // mortakabin mamoriyat dorost shode
                            subjectCode = -6450;
                        }
                        else
                        {
                            // mamoriyat shodeh
                            subjectCode = -6455;
                        }
                    }
                    else if (Contains(item.ProcessResultType, ProcessResultType.Vacation))
                    {
                        // Vacation rows keep coef 1. If the request matches none of these checks,
                        // the code stays 0 and nothing is written.
                        if (lawUtility.IsRightfulHourlyVacation(item.RequestCode.Value))
                        {
                            if (item.SubjectLaw == 49)
                            {
                                subjectCode = -6145;
                            }
                            else
                            {
                                subjectCode = -6140;
                            }
                        }
                        else if (lawUtility.IsOtherHourlyVacation(item.RequestCode.Value))
                        {
                            // For other hourly and other daily vacations the request code itself
                            // becomes the subject code, as with in-site hourly missions.
                            subjectCode = item.RequestCode.Value;
                        }
                        else if (lawUtility.IsNoSalaryHourlyVacation(item.RequestCode.Value))
                        {
                            subjectCode = -6155;
                        }
                        else if (lawUtility.IsNoSalaryDailyVacation(item.RequestCode.Value))
                        {
                            subjectCode = -6157;
                        }
                        else if (lawUtility.IsMissionRestVacation(item.RequestCode.Value))
                        {
                            subjectCode = -6160;
                        }
                        else if (lawUtility.IsLactatingVacation(item.RequestCode.Value))
                        {
                            subjectCode = -6165;
                        }
                        else if (lawUtility.IsRightfulDailyVacation(item.RequestCode.Value))
                        {
                            subjectCode = -6300;
                        }
                        else if (lawUtility.IsParturtionVacation(item.RequestCode.Value))
                        {
                            subjectCode = -6320;
                        }
                        else if (lawUtility.IsOtherDailyVacation(item.RequestCode.Value))
                        {
                            subjectCode = item.RequestCode.Value;
                        }
                    }

                    if (subjectCode != 0)
                    {
                        // Errors from this last insert are passed on to the caller, as from the
                        // earlier inserts.
                        dailyOccuredItemAdapter.InsertData(subjectCode, occuredItem.SpecialTime.ID, itemStart, (int)item.ProcessedValue.TotalMinutes, coef, userID, holidayType);
                        subjectCode = 0;
                        coef = 1;
                    }
                    // Reached only when the piece was not skipped. For example, a piece starting
                    // at 08:00 with 30 minutes moves the next piece's start to 08:30.
                    itemStart += item.ProcessedValue;
                }
            }
        }

        /// <summary>
        /// Adds the selected durations in order; an empty sequence gives TimeSpan.Zero, and a total
        /// beyond TimeSpan's range throws OverflowException.
        /// </summary>
        public static TimeSpan Sum<T>(this IEnumerable<T> enumerable, Func<T, TimeSpan> selector)
        {
            var sum = TimeSpan.Zero;
            foreach (var t in enumerable)
            {
                sum += selector(t);
            }
            return sum;
        }

        /// <summary>
        /// Lazily yields the leading run of elements that match and stops at the first that does
        /// not. For example, [2, 4, 5, 6] with an even test yields 2 and 4 only.
        /// </summary>
        public static IEnumerable<T> SameAs<T>(this IEnumerable<T> enumerable, Func<T, bool> selector)
        {
            foreach (var t in enumerable)
            {
                if (selector(t))
                {
                    yield return t;
                }
                else
                {
                    yield break;
                }
            }

        }


        /// <summary>
        /// Groups only adjacent elements with equal keys, keeping their order, so a key that comes
        /// back later starts a new group. For example, keys A, A, B, A give groups A(2), B(1),
        /// A(1). An empty source yields nothing.
        /// </summary>
        public static IEnumerable<IGrouping<S, T>> GroupOrder<T, S>(this IEnumerable<T> enumerable, Func<T, S> selector)
        {
            var r = default(S);
            List<T> list = new List<T>();
            var enumerator = enumerable.GetEnumerator();
            // The first element only sets the key, because there is no earlier key to compare
            // against.
            bool isFirst = true;
            while (enumerator.MoveNext())
            {
                if (isFirst)
                {
                    r = selector(enumerator.Current);

                }
                else
                {
                    var rr = selector(enumerator.Current);
                    // Keys are compared with object.Equals, so null keys compare equal to each
                    // other.
                    if (!object.Equals(r, rr))
                    {
                        // A fresh list is started after yielding, so a group already handed out is
                        // never changed later.
                        yield return new Group<S, T>(r, list);
                        list = new List<T>();
                        r = rr;
                    }
                }
                isFirst = false;
                list.Add(enumerator.Current);

            }
            // Emits the final run, which the loop never closes; the count check keeps an empty
            // source from yielding an empty group.
            if (list.Count > 0)
            {
                yield return new Group<S, T>(r, list);
            }
        }

        /// <summary>
        /// Reads index Count - 1, so an empty list makes the indexer throw.
        /// </summary>
        public static T Last<T>(IList<T> list)
        {
            return list[list.Count - 1];
        }

        public static TimeSpan GetSpentRightfulVacation(int userID, DateTime date)
        {
            return TimeSpan.Zero;
        }
        /// <summary>
        /// Builds the state of the day before employment from law limits minus the amounts already
        /// spent, then replaces the user's daily rows with that single opening row. When no
        /// transaction is passed, it opens one and commits it here. Otherwise the caller's
        /// transaction is used and the caller must commit.
        /// </summary>
        public static void InitiateFirstDay(int userID, TimeSpan spentRightfulVacation, TimeSpan savedVacation, short spentMedicalVacation, TimeSpan spentAgreedOver, TimeSpan spentNormalOver, TimeSpan spentWeekendOver, TimeSpan spentOfficialOver, short spentDailyMission, short spentMiddleVacationCount, SqlTransaction tr = null)
        {
            // The lock serialises callers because the year, month and week caches cleared below
            // are static and shared.
            lock (InitiateProcessSync)
            {
                CalendarDayItem.YearInfoes.Value.Clear();
                CalendarDayItem.MonthInfoes.Value.Clear();
                CalendarDayItem.WeekInfoes.Value.Clear();
                UserDailyInfoTableAdapter userDailyInfoAdapter = new UserDailyInfoTableAdapter();
                SqlConnection connection = null;
                // Only this branch sets connection, and that non-null connection later decides
                // whether this method commits.
                if (tr == null)
                {
                    connection = userDailyInfoAdapter.Connection;
                    connection.Open();
                    tr = connection.BeginTransaction();
                }
                else
                {
                    userDailyInfoAdapter.Connection = tr.Connection;
                }
                userDailyInfoAdapter.Transaction = tr;

                Settings settings = new Settings(userID);

                var empDate = ProcessUtility.GetEmploymentDate(userID, tr);
                // The opening record is dated one day before the employment date, so processing
                // can start on the employment date itself.
                CalendarDayItem firstCDayItem = new CalendarDayItem(empDate.AddDays(-1.0), userID, settings);

                var laws = settings.GetCurrentLaws(empDate);

                firstCDayItem.StateCode = -1;
                if ((bool)laws[38])
                {
                    // The per-month allowance in laws[2] is multiplied by the months left. For
                    // example, 150 minutes with RelativeMonth 4 gives 150 × 8 = 1200 minutes.
                    firstCDayItem.RemainingVacationToYearEnd = new TimeSpan(0, (int)((TimeSpan)laws[2]).TotalMinutes * (12 - firstCDayItem.MonthInfo.RelativeMonth), 0);
                }
                // Allowance earned so far minus what was already spent. With the same numbers, 4 ×
                // 150 = 600 minutes minus spentRightfulVacation.
                firstCDayItem.RemainingRightfulVacation = new TimeSpan(0, (int)(firstCDayItem.MonthInfo.RelativeMonth * ((TimeSpan)laws[2]).TotalMinutes), 0) - spentRightfulVacation;
                // Saved vacation covers a deficit. For example, rightful -1500, to-year-end 1200
                // and saved 600 give 300, so saved becomes 300 and rightful becomes 0. A total of
                // 0 or less moves the whole shortfall into rightful and clears saved.
                // RemainingVacationToYearEnd is not changed either way.
                if (firstCDayItem.RemainingRightfulVacation + firstCDayItem.RemainingVacationToYearEnd < TimeSpan.Zero && savedVacation > TimeSpan.Zero)
                {
                    var remaining = firstCDayItem.RemainingRightfulVacation + firstCDayItem.RemainingVacationToYearEnd + savedVacation;
                    if (remaining > TimeSpan.Zero)
                    {
                        savedVacation = remaining;
                        firstCDayItem.RemainingRightfulVacation = TimeSpan.Zero;
                    }
                    else
                    {
                        firstCDayItem.RemainingRightfulVacation = remaining;
                        savedVacation = TimeSpan.Zero;
                    }
                }
                // Saved vacation is stored on the year only when the opening day is not the first
                // day of its year; the yearly and monthly rows below follow the same rule.
                if (firstCDayItem.RelativeDayOfYear != 1)
                {
                    firstCDayItem.YearInfo.SavedVacation = savedVacation;
                }
                firstCDayItem.RemainingMedicalVacation = (short)((int)laws[51] - spentMedicalVacation);
                // These over limits in laws are whole hours, so 20 becomes 20:00 before the spent
                // amount is subtracted.
                firstCDayItem.RemainingAgreedOver = new TimeSpan((int)laws[374], 0, 0) - spentAgreedOver;
                firstCDayItem.RemainingNormalOver = new TimeSpan((int)laws[103], 0, 0) - spentNormalOver;
                firstCDayItem.RemainingWeekendOver = new TimeSpan((int)laws[364], 0, 0) - spentWeekendOver;
                firstCDayItem.RemainingOfficialOver = new TimeSpan((int)laws[354], 0, 0) - spentOfficialOver;
                firstCDayItem.RemainingDailyMission = (short)((int)laws[322] - spentDailyMission);
                firstCDayItem.RemainingMiddleVacationCount = (short)((int)laws[21] - spentMiddleVacationCount);

                // Every adapter is bound to the same connection and transaction, so the delete and
                // all inserts and updates commit or stay uncommitted together.
                var monthlyAdapter = new UserMonthlyInfoTableAdapter();
                var yearlyAdapter = new UserYearlyInfoTableAdapter();
                var binaryUserDailyInfoAdapter = new UserDailyInfoTableAdapter();
                var dailyOccuredItemAdapter = new DailyOccuredItemsTableAdapter();
                {
                    dailyOccuredItemAdapter.Connection = tr.Connection;
                    monthlyAdapter.Connection = tr.Connection;
                    yearlyAdapter.Connection = tr.Connection;
                    binaryUserDailyInfoAdapter.Connection = tr.Connection;
                    binaryUserDailyInfoAdapter.Transaction = tr;
                    dailyOccuredItemAdapter.Transaction = tr;
                    monthlyAdapter.Transaction = tr;
                    yearlyAdapter.Transaction = tr;

                    // Existing daily rows for the user are removed first, so the row inserted
                    // below becomes the only daily record.
                    userDailyInfoAdapter.DeleteDailyInfo(userID);
                    if (firstCDayItem.RelativeDayOfYear != 1)
                    {
                        var yearInfos = CalendarDayItem.YearInfoes.Value;
                        var yearInfo = firstCDayItem.YearInfo;

                        // An existence count of 0 inserts the year row; otherwise the saved
                        // vacation minutes are updated in place.
                        if (yearlyAdapter.IsYearExists(userID, (short)yearInfo.Year).Value == 0)
                        {
                            yearlyAdapter.InsertData(userID, (short)yearInfo.Year, (int)yearInfo.SavedVacation.TotalMinutes);
                        }
                        else
                        {
                            yearlyAdapter.UpdateData((int)yearInfo.SavedVacation.TotalMinutes, userID, (short)yearInfo.Year);
                        }

                        MonthInfo monthInfo = firstCDayItem.MonthInfo;
                        if (monthlyAdapter.IsMonthExists(userID, monthInfo.Month, (short)yearInfo.Year).Value == 0)
                        {
                            // The opening month row is written, or reset, with all its totals at
                            // zero.
                            monthlyAdapter.InsertData(userID, monthInfo.Month, (short)yearInfo.Year, 0, 0, 0, 0, 0, 0.0, 0.0);
                        }
                        else
                        {
                            monthlyAdapter.UpdateData(0, 0, 0, 0, 0, userID, monthInfo.Month, (short)yearInfo.Year, 0, 0);
                        }
                    }
                    // Durations are stored as whole minutes through int casts (SpentSavedVacation
                    // as short), so fractions of a minute are dropped.
                    binaryUserDailyInfoAdapter.InsertData(
                        firstCDayItem.ProcessedStart,
                        firstCDayItem.MonthInfo.Month,
                        (short)firstCDayItem.YearInfo.Year,
                        firstCDayItem.WeekInfo.Week,
                        userID,
                        true,
                        (byte)firstCDayItem.Status,
                        firstCDayItem.StateCode,
                        (int)firstCDayItem.TotalRightfulVacation.TotalMinutes,
                        (int)firstCDayItem.IncompleteTrafficLack.TotalMinutes,
                        firstCDayItem.IncompleteTrafficLackCoef,
                        firstCDayItem.IsMiddle,
                        (int)firstCDayItem.RemainingRightfulVacation.TotalMinutes,
                        firstCDayItem.RemainingMiddleVacationCount,
                        (short)firstCDayItem.SpentSavedVacation.TotalMinutes,
                        (int)firstCDayItem.TotalSpentSavedVacation.TotalMinutes,
                        (int)firstCDayItem.RemainingVacationToYearEnd.TotalMinutes,
                        (int)firstCDayItem.AbsenceEquiDeduction.TotalMinutes,
                        firstCDayItem.RemainingMedicalVacation,
                        (int)firstCDayItem.RemainingNormalOver.TotalMinutes,
                        (int)firstCDayItem.RemainingOfficialOver.TotalMinutes,
                        (int)firstCDayItem.RemainingAgreedOver.TotalMinutes,
                        firstCDayItem.RemainingDailyMission,
                        (int)firstCDayItem.DailySpentIncentiveVacation.TotalMinutes,
                        (int)firstCDayItem.RemainingIncentiveVacation.TotalMinutes,
                        (int)firstCDayItem.CumulativeMonthlyLack.TotalMinutes,
                        (int)firstCDayItem.RemainingMonthHourlyMission.TotalMinutes,
                        (int)firstCDayItem.RemainingWeekendOver.TotalMinutes);
                    // Commits only the transaction this method began.
                    if (connection != null)
                    {
                        tr.Commit();
                    }
                }
            }
        }
        /// <summary>
        /// Maps a request type and subtype to a number from 0 to 13. Anything unmatched returns 0,
        /// the same value as a rightful hourly vacation. Within each type the first matching
        /// predicate decides, so the order of checks matters if predicates overlap.
        /// </summary>
        private static int GetRank(RequestType requestType, int requestSubTypeID, LawUtility utility)
        {
            int rank = 0;
            if (requestType == RequestType.Over && requestSubTypeID == 100)
            {
                rank = 12;
            }
            else if (requestType == RequestType.Group)
            {
                // The group subtypes -10006 and -10007 share rank 13, and are the same request
                // codes mapped to -6085 and -6090 in the Duty stage.
                if (requestSubTypeID == -10006)
                {
                    rank = 13;
                }
                else if (requestSubTypeID == -10007)
                {
                    rank = 13;
                }
            }
            else if (requestType == RequestType.Mission)
            {
                // Daily missions rank one above hourly missions.
                if (utility.IsDailyMission(requestSubTypeID))
                {
                    rank = 11;
                }
                else if (utility.IsHourlyMission(requestSubTypeID))
                {
                    rank = 10;
                }
            }
            else if (requestType == RequestType.Vacation)
            {
                // Vacation ranks run from 0 to 9 and are not in the order of these checks; for
                // example, other daily vacation is 9 while medical daily is 2.
                if (utility.IsRightfulDailyVacation(requestSubTypeID))
                {
                    rank = 1;
                }
                else if (utility.IsRightfulHourlyVacation(requestSubTypeID))
                {
                    rank = 0;
                }
                else if (utility.IsOtherDailyVacation(requestSubTypeID))
                {
                    rank = 9;
                }
                else if (utility.IsOtherHourlyVacation(requestSubTypeID))
                {
                    rank = 8;
                }
                else if (utility.IsMedicalDailyVacation(requestSubTypeID))
                {
                    rank = 2;
                }
                else if (utility.IsNoSalaryHourlyVacation(requestSubTypeID))
                {
                    rank = 3;
                }
                else if (utility.IsNoSalaryDailyVacation(requestSubTypeID))
                {
                    rank = 4;
                }
                else if (utility.IsMissionRestVacation(requestSubTypeID))
                {
                    rank = 7;
                }
                else if (utility.IsParturtionVacation(requestSubTypeID))
                {
                    rank = 5;
                }
                else if (utility.IsLactatingVacation(requestSubTypeID))
                {
                    rank = 6;
                }
            }
            return rank;
        }
    }
}
