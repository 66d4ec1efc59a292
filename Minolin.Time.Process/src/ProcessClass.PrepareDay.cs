/*
 * Classifies one calendar day's applied time items against the day's law profile and a set of
 * running balances that the caller threads through by reference. The day's status picks the
 * branch. Normal days settle hourly vacation against the rightful balance. Absence and suspend
 * days get a fixed share of the mandatory day as their deduction. Vacation days may be rewritten
 * when a balance cannot cover them, after which PrepareDay calls itself on the rewritten day and
 * returns. Normal, holiday and vacation days then cap overtime against the remaining overtime
 * balance and a per-day limit, and because the balances are consumed in place, the order in which
 * days are passed decides which days get capped.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Minolin.Time.Process
{
    public static partial class ProcessClass
    {
        /// <summary>
        /// The five ref arguments are balances shared across calls and decremented here, so each
        /// call leaves them reduced by what this day used. remainingMedicalVacation counts whole
        /// days, while the others are durations.
        /// </summary>
        public static void PrepareDay(CalendarDayItem cday, LawUtility lawUtility, ref TimeSpan remainingVacation,ref short remainingMedicalVacation,ref TimeSpan totalSpentSavedVacation,ref TimeSpan remainingIncentiveVacation, ref TimeSpan remainingOver)
        {
            // Despite its name, this is the per-day overtime limit. A day with no holiday type
            // uses DailyOverLimit, Friday and Thursday holidays use their own limits, and any
            // other holiday type uses LooseOverLimit. It is read afresh on every call, including
            // the recursive ones.
            TimeSpan vacationLimit;
            if (cday.HolidayTypeID == null)
                vacationLimit = (TimeSpan)cday.LawProfile.Detail[(int)LawProperty.DailyOverLimit];
            else if (cday.HolidayTypeID == (byte)HolidayType.Friday)
                vacationLimit = (TimeSpan)cday.LawProfile.Detail[(int)LawProperty.FridayOnlyOverLimit];
            else if (cday.HolidayTypeID == (byte)HolidayType.Thursday)
                vacationLimit = (TimeSpan)cday.LawProfile.Detail[(int)LawProperty.ThursdayOverLimit];
            else
                vacationLimit = (TimeSpan)cday.LawProfile.Detail[(int)LawProperty.LooseOverLimit];

            // Collects time that is treated as absence on this day and is only turned into a
            // deduction at the end. It stays zero on holiday, absence and suspend days, so the
            // final block never overwrites the deduction those days set.
            TimeSpan equiAbsence = TimeSpan.Zero;

            switch (cday.Status)
            {
                case DayStatus.Normal:
                    // The flattened list is a snapshot taken before the loop, so items that are
                    // added to the groups while the loop runs are not visited in this pass.
                    var occuredItems = cday.OccuredItems.SelectMany(n => n).ToList();
                    foreach (var occurd in occuredItems)
                    {
                        //اضافه
                        if (occurd.ProcessResultType.Contains(ProcessResultType.Vacation) && occurd.ExtraWorkType != ExtraWorkType.Mandatory)
                        {
                            // RequestCode.Value throws when the code is null, so any non-mandatory
                            // vacation item that reaches this point must carry a request code.
                            if (lawUtility.IsRightfulHourlyVacation(occurd.RequestCode.Value))
                            {
                                // In AllRedeemable mode the call draws on the rightful, incentive
                                // and saved balances. The returned amount is the part of this item
                                // that gets retagged below, and zero leaves the item untouched.
                                var frvac = SubtractRightfulVacation(occurd.ProcessedValue, cday, Subtract.AllRedeemable, ref remainingVacation,
                                    ref remainingIncentiveVacation, ref totalSpentSavedVacation);
                                if (frvac > TimeSpan.Zero)
                                {
                                    // Items with subject 33 are turned back into duty and add
                                    // nothing to equiAbsence. All other items become vacation with
                                    // request code 61 and subject 5, and the retagged time counts
                                    // as absence.
                                    if (occurd.SubjectLaw == 33)
                                    {
                                        // When the returned amount covers the whole processed
                                        // value, the item is retagged in place. Otherwise Split
                                        // receives just that amount together with the new tags.
                                        if (frvac == occurd.ProcessedValue)
                                        {
                                            occurd.ProcessResultType = ProcessResultType.Duty;
                                            occurd.ExtraWorkType = ExtraWorkType.None;
                                            occurd.RequestCode = 0;
                                            occurd.SubjectLaw = 5;
                                        }
                                        else
                                            occurd.Split(frvac, ProcessResultType.Duty, ExtraWorkType.None, 0, null);
                                    }
                                    else
                                    {

                                        if (frvac == occurd.ProcessedValue)
                                        {
                                            occurd.ProcessResultType = ProcessResultType.Vacation;
                                            occurd.ExtraWorkType = ExtraWorkType.None;
                                            occurd.RequestCode = 61;
                                            occurd.SubjectLaw = 5;
                                        }
                                        else
                                        {
                                            occurd.Split(frvac, ProcessResultType.Vacation, ExtraWorkType.None, 61, 5);
                                        }
                                        // For example, a 90-minute item of which 30 minutes is
                                        // returned adds 30 minutes here, not 90.
                                        equiAbsence += frvac;
                                    }
                                }
                            }
                            else if (lawUtility.IsNoSalaryHourlyVacation(occurd.RequestCode.Value))
                            {
                                // For no-salary hourly vacation the entire processed value counts
                                // towards the absence deduction, and no balance is touched.
                                equiAbsence += occurd.ProcessedValue;
                            }

                        }


                        // For example, with remainingOver at 10h, a day limit of 2h and an over
                        // item of 3h, allowed is 2h. The item exceeds it, so remainingOver drops
                        // to 8h, the limit drops to 0 and Split receives the 1h excess as Extra.
                        // Any later over item that day then finds a zero limit and is moved to
                        // Extra whole.
                        if (occurd.ProcessResultType.Contains(ProcessResultType.Over))
                        {
                            // The subtractions below never push the limit under zero, because
                            // allowed never exceeds it and the else branch only runs when the item
                            // fits within allowed. A negative value can therefore only come from
                            // the profile itself.
                            if (vacationLimit < TimeSpan.Zero)
                                throw new InvalidOperationException("Uncontrolled Process. (Daily Over)");
                            // Either the day allows no overtime or the running balance is used up,
                            // so the whole item is moved to Extra with subject 100 and nothing is
                            // subtracted.
                            if (vacationLimit == TimeSpan.Zero || remainingOver <= TimeSpan.Zero) //عدم احتساب اضافه کاری در روزهای تعطیل رسمی
                            {
                                occurd.ProcessResultType = ProcessResultType.Extra;
                                occurd.ExtraWorkType = ExtraWorkType.Over;
                                occurd.SubjectLaw = 100;
                            }
                            else
                            {
                                // allowed is the smaller of the running balance and what is left
                                // of the day's limit.
                                var allowed = remainingOver;
                                if (allowed > vacationLimit) allowed = vacationLimit; //اگر تعطیل جغه باشد در صورت داشتن سقف ماهیانه قانونی و بیش از نوع تعطیل آن رعایت گردد
                                if (occurd.ProcessedValue > allowed)
                                {
                                    remainingOver -= allowed;

                                    vacationLimit -= allowed;
                                    // Only the excess is split off. A MissionOut flag on the
                                    // source item is kept on the Extra part.
                                    occurd.Split(occurd.ProcessedValue - allowed, occurd.ProcessResultType.Contains(ProcessResultType.MissionOut) ? ProcessResultType.Extra | ProcessResultType.MissionOut : ProcessResultType.Extra, ExtraWorkType.Over, occurd.RequestCode, 100);
                                }
                                else
                                {
                                    // The whole item fits, so it stays Over and both the balance
                                    // and the day limit shrink by its full value.
                                    remainingOver = (remainingOver - occurd.ProcessedValue);
                                    vacationLimit = (vacationLimit - occurd.ProcessedValue);
                                }
                            }
                        }
                    }
                    break;
                case DayStatus.Holiday:
                    // Holiday days apply only the overtime cap. Hourly vacation is not settled
                    // against any balance here.
                    var occuredItems2 = cday.OccuredItems.SelectMany(n => n).ToList();
                    foreach (var occurd in occuredItems2)
                    {
                        //اضافه
                        if (occurd.ProcessResultType.Contains(ProcessResultType.Over))
                        {
                            // This is the same invariant as on normal days: only a negative
                            // profile limit can trigger it.
                            if (vacationLimit < TimeSpan.Zero)
                                throw new InvalidOperationException("Uncontrolled Process. (Daily Over)");
                            if (vacationLimit == TimeSpan.Zero || remainingOver <= TimeSpan.Zero) //عدم احتساب اضافه کاری در روزهای تعطیل رسمی
                            {
                                occurd.ProcessResultType = ProcessResultType.Extra;
                                occurd.ExtraWorkType = ExtraWorkType.Over;
                                occurd.SubjectLaw = 100;
                            }
                            else
                            {
                                var allowed = remainingOver;
                                if (allowed > vacationLimit) allowed = vacationLimit; //اگر تعطیل جغه باشد در صورت داشتن سقف ماهیانه قانونی و بیش از نوع تعطیل آن رعایت گردد
                                if (occurd.ProcessedValue > allowed)
                                {
                                    remainingOver -= allowed;

                                    vacationLimit -= allowed;
                                    occurd.Split(occurd.ProcessedValue - allowed, occurd.ProcessResultType.Contains(ProcessResultType.MissionOut) ? ProcessResultType.Extra | ProcessResultType.MissionOut : ProcessResultType.Extra, ExtraWorkType.Over, occurd.RequestCode, 100);
                                }
                                else
                                {
                                    remainingOver = (remainingOver - occurd.ProcessedValue);
                                    vacationLimit = vacationLimit - occurd.ProcessedValue;
                                }
                            }
                        }
                    }
                    break;
                case DayStatus.Absence:
                case DayStatus.Suspend:
                    // For example, a MandatoryDay of 440 minutes in a 30-day month gives 440 / 30
                    // = 14.67, which rounds to a 15-minute deduction. When the flag is off, the
                    // deduction is reset to zero.
                    if ((bool)cday.LawProfile.Detail[(int)LawProperty.IsAbsenceDeducted])
                        cday.AbsenceEquiDeduction = new TimeSpan(0, (int)Math.Round(((TimeSpan)cday.LawProfile.Detail[(int)LawProperty.MandatoryDay]).TotalMinutes / cday.MonthInfo.Days), 0);
                    else
                        cday.AbsenceEquiDeduction = TimeSpan.Zero;
                    break;
                case DayStatus.Vacation:
                    if (lawUtility.IsRightfulDailyVacation(cday.StateCode))
                    {
                        // A rightful vacation day with a zero total skips the balance check and
                        // goes straight to the overtime cap below.
                        if (cday.TotalRightfulVacation > TimeSpan.Zero)
                        {

                            // IfAllRedeemed mode is used here instead of the hourly AllRedeemable
                            // mode. A positive result means the day is rewritten as state 60,
                            // while zero leaves it as rightful vacation and falls through to the
                            // cap.
                            var frvac = SubtractRightfulVacation(cday.TotalRightfulVacation, cday, Subtract.IfAllRedeemed, ref remainingVacation,
                                ref remainingIncentiveVacation, ref totalSpentSavedVacation);
                            if (frvac > TimeSpan.Zero)
                            {
                                cday.StateCode = 60;
                                cday.TotalRightfulVacation = TimeSpan.Zero;
                                // Only the first enabled mode in this chain applies, so the order
                                // of the flag checks matters.
                                if ((bool)cday.LawProfile.Detail[(int)LawProperty.EnableUncompletedVacation])
                                {
                                    // MakeEffective only touches items whose current subject is
                                    // 16, moving them to subject 5 and restoring the duty and
                                    // mission tags.
                                    cday.OccuredItems.SelectMany(n => n).MakeEffective(10, 16, 5);
                                }
                                else if ((bool)cday.LawProfile.Detail[(int)LawProperty.UncompletedVacationEffective])
                                {
                                    // In this mode only subject-16 items that carry the Duty
                                    // extra-work type revert to plain duty with no subject.
                                    foreach (var item in cday.OccuredItems.SelectMany(n => n).Where(n => n.SubjectLaw == 16))
                                    {
                                        if (item.ExtraWorkType == ExtraWorkType.Duty)
                                        {
                                            item.ProcessResultType = ProcessResultType.Duty;
                                            item.ExtraWorkType = ExtraWorkType.None;
                                            item.SubjectLaw = null;
                                        }
                                    }
                                }
                                else if ((bool)cday.LawProfile.Detail[(int)LawProperty.PartialVacationMode])
                                {
                                    cday.OccuredItems.SelectMany(n => n).MakeEffective(10, 31, 5);
                                }

                                // Request codes are aligned with the day's new state 60, so the
                                // recursive pass sees items and day state that agree.
                                foreach (var item in cday.OccuredItems.SelectMany(n => n).Where(n => n.RequestCode.HasValue && lawUtility.IsRightfulDailyVacation(n.RequestCode.Value))) //مرخصی استحقاقی به مرخصی تولیدی تبدیل می شود
                                    item.RequestCode = 60;
                                //recalc day
                                PrepareDay(cday,lawUtility, ref remainingVacation,ref remainingMedicalVacation,ref totalSpentSavedVacation,ref remainingIncentiveVacation,ref remainingOver);
                                // Returning straight after the recursive call keeps this outer
                                // call from running the overtime cap and the final deduction a
                                // second time for the same day.
                                return;


                            }
                        }

                    }
                    else if (lawUtility.IsMedicalDailyVacation(cday.StateCode))
                    {
                        // Each medical day consumes one unit. While units remain, the day stays
                        // medical and only the overtime cap runs.
                        if (remainingMedicalVacation > 0)
                            remainingMedicalVacation -= 1;
                        else
                        {
                            // With the flag on, the day is converted to state 10. Subject-52 items
                            // become duty, and medical request codes are set to 10.
                            if ((bool)cday.LawProfile.Detail[(int)LawProperty.EnableMedicalCompulotary])
                            {
                                //regulate day
                                //make uncompleted medical vaac ineffective
                                cday.StateCode = 10;
                                foreach (var item in cday.OccuredItems.SelectMany(n => n))
                                {
                                    if (item.SubjectLaw == 52)
                                    {
                                        item.ProcessResultType = ProcessResultType.Duty;
                                        item.SubjectLaw = null;
                                        item.ExtraWorkType = ExtraWorkType.None;
                                    }
                                    else if (item.RequestCode.HasValue && lawUtility.IsMedicalDailyVacation((int)item.RequestCode)) //مرخصی تولیدی و پزشکی به مرخصی استحقاقی تبدیل میشوند
                                        item.RequestCode = 10;
                                }
                                // With the flag on, the rightful total is the profile's standard
                                // vacation. Otherwise it is the summed End minus Start of the
                                // outer occured items whose work item is Duty or Mandatory, not
                                // the processed values of the applied items.
                                if ((bool)cday.LawProfile.Detail[(int)LawProperty.IsMedicalVacationRightful])
                                {
                                    cday.TotalRightfulVacation = (TimeSpan)cday.LawProfile.Detail[(int)LawProperty.StandardVacation];
                                }
                                else
                                    cday.TotalRightfulVacation = cday.OccuredItems.Where(
                                        n => n.WorkItem.WorkTypeID == WorkType.Duty
                                             || n.WorkItem.WorkTypeID == WorkType.Mandatory)
                                        .Sum(n => n.End - n.Start);

                                // StateCode is 10 at this point, so MakeIneffectiveVacation stamps
                                // 10 as the request code on the lack and vacation items it
                                // converts.
                                if ((bool)cday.LawProfile.Detail[(int)LawProperty.EnableUncompletedVacation])
                                    cday.OccuredItems.SelectMany(n => n)
                                        .MakeIneffectiveVacation(cday.StateCode,16);
                                else if ((bool)cday.LawProfile.Detail[(int)LawProperty.UncompletedVacationEffective])
                                {
                                    foreach (var item in cday.OccuredItems.SelectMany(n => n))
                                    {
                                        // The match is an exact equality, so items whose result
                                        // type combines Duty with other flags are not converted.
                                        if (item.ProcessResultType == ProcessResultType.Duty)
                                        {
                                            item.ProcessResultType = ProcessResultType.Over;
                                            item.ExtraWorkType = ExtraWorkType.Duty;
                                            item.SubjectLaw = 17;
                                        }
                                    }
                                }
                                else if ((bool)cday.LawProfile.Detail[(int)LawProperty.PartialVacationMode])
                                {
                                    // For example, with 3h of duty worked and a limit of 4h, the
                                    // day becomes a normal day, and its request-10 items become
                                    // vacation with code 30 and subject 18. With 5h worked, the
                                    // items are made ineffective under subject 31 instead.
                                    var workDuration = cday.OccuredItems.SelectMany(n => n).Where(n => n.ProcessResultType == ProcessResultType.Duty).Sum(n => n.ProcessedValue);
                                    if (workDuration > TimeSpan.Zero)
                                    {
                                        var partialVacationHourLimit = (TimeSpan)cday.LawProfile.Detail[(int)LawProperty.PartialVacationHourLimit];
                                        if (workDuration > partialVacationHourLimit)
                                        {
                                            cday.OccuredItems.SelectMany(n => n)
                                            .MakeIneffectiveVacation(cday.StateCode,31);

                                        }
                                        else
                                        {
                                            // Changing the status sends the recursive call through
                                            // the Normal branch, where the request-30 items are
                                            // checked as hourly vacation.
                                            cday.Status = DayStatus.Normal;
                                            cday.StateCode = 0;
                                            cday.TotalRightfulVacation = TimeSpan.Zero;
                                            foreach (var item in cday.OccuredItems.SelectMany(n => n).Where(n => n.RequestCode == 10))
                                            {
                                                item.ProcessResultType = ProcessResultType.Vacation;
                                                item.RequestCode = 30;
                                                item.SubjectLaw = 18;
                                            }
                                        }
                                    }
                                }
                                //recalc day
                                PrepareDay(cday, lawUtility, ref remainingVacation, ref remainingMedicalVacation, ref totalSpentSavedVacation, ref remainingIncentiveVacation, ref remainingOver);
                                // The recursive pass does the overtime capping and the deduction,
                                // so this call must stop here.
                                return;


                            }
                            else
                            {
                                //make medical vaac permanent
                                cday.StateCode = 60; //کسر مرخصی استحقاقی

                                // Without the compulsory flag, subject-52 items still revert to
                                // duty, but medical request codes become 60 to match the day state
                                // before the day is reprocessed.
                                foreach (var item in cday.OccuredItems.SelectMany(n => n))
                                {
                                    if (item.SubjectLaw == 52)
                                    {
                                        item.ProcessResultType = ProcessResultType.Duty;
                                        item.SubjectLaw = null;
                                        item.ExtraWorkType = ExtraWorkType.None;
                                    }
                                    else if (item.RequestCode.HasValue && lawUtility.IsMedicalDailyVacation((int)item.RequestCode))
                                        item.RequestCode = 60;
                                }
                                PrepareDay(cday, lawUtility, ref remainingVacation, ref remainingMedicalVacation, ref totalSpentSavedVacation, ref remainingIncentiveVacation, ref remainingOver);
                                return;

                            }
                        }
                    }
                    else if(lawUtility.IsNoSalaryDailyVacation(cday.StateCode))
                    {
                        // The absence time here is the sum of the processed values of the items
                        // whose request code is a no-salary daily type. It is converted to a
                        // deduction at the end of the method.
                        equiAbsence = cday.OccuredItems.SelectMany(n => n).Where(n => n.RequestCode.HasValue && lawUtility.IsNoSalaryDailyVacation(n.RequestCode.Value)).Sum(n => n.ProcessedValue);
                    }
                    // Overtime capping runs for every vacation-day outcome that was not already
                    // handed to a nested call.
                    var occuredItems3 = cday.OccuredItems.SelectMany(n => n).ToList();
                    foreach (var occurd in occuredItems3)
                    {
                        //اضافه
                        if (occurd.ProcessResultType.Contains(ProcessResultType.Over))
                        {
                            // This is the same per-day limit check and split logic as in the
                            // Normal and Holiday branches.
                            if (vacationLimit < TimeSpan.Zero)
                                throw new InvalidOperationException("Uncontrolled Process. (Daily Over)");
                            if (vacationLimit == TimeSpan.Zero || remainingOver <= TimeSpan.Zero)  //عدم احتساب اضافه کاری در روزهای تعطیل رسمی
                            {
                                occurd.ProcessResultType = ProcessResultType.Extra;
                                occurd.ExtraWorkType = ExtraWorkType.Over;
                                occurd.SubjectLaw = 100;
                            }
                            else
                            {
                                var allowed = remainingOver;
                                if (allowed > vacationLimit) allowed = vacationLimit;
                                if (occurd.ProcessedValue > allowed)
                                {
                                    remainingOver -= allowed;

                                    vacationLimit -= allowed;
                                    occurd.Split(occurd.ProcessedValue - allowed, occurd.ProcessResultType.Contains(ProcessResultType.MissionOut) ? ProcessResultType.Extra | ProcessResultType.MissionOut : ProcessResultType.Extra, ExtraWorkType.Over, occurd.RequestCode, 100);
                                }
                                else
                                {
                                    remainingOver = (remainingOver - occurd.ProcessedValue);
                                    vacationLimit = (vacationLimit - occurd.ProcessedValue);
                                }
                            }
                        }
                    }
                    break;
            }
            // The deduction scales absent minutes by MandatoryDay over MonthlyHour, spread across
            // the month's days. For example, 120 absent minutes with MandatoryDay 600, MonthlyHour
            // 60 and 30 days gives 120 × 600 / (60 × 30) = 40 minutes.
            if (equiAbsence > TimeSpan.Zero)
            {
                cday.AbsenceEquiDeduction = new TimeSpan(0, (int)Math.Round(equiAbsence.TotalMinutes * ((TimeSpan)cday.LawProfile.Detail[(int)LawProperty.MandatoryDay]).TotalMinutes / (((TimeSpan)cday.LawProfile.Detail[(int)LawProperty.MonthlyHour]).TotalMinutes * cday.MonthInfo.Days)), 0);
            }
        }

        /// <summary>
        /// Retags items with an exact result type of Lack, Duty, MissionIn or Vacation. Lack items
        /// lose their request code, Vacation items keep theirs, and Duty and MissionIn items move
        /// to Extra. Items with any other or combined result type are left unchanged.
        /// </summary>
        private static void MakeIneffectiveAbsence(this IEnumerable<OccuredItem.AppliedOccuredItem> items, int? subjectLaw)
        {
            foreach (var app in items)
            {
                if (app.ProcessResultType == ProcessResultType.Lack)
                {
                    app.ProcessResultType = ProcessResultType.None;
                    app.ExtraWorkType = ExtraWorkType.None;
                    app.RequestCode = null;
                    app.SubjectLaw = subjectLaw;
                }
                else if (app.ProcessResultType == ProcessResultType.Duty)
                {
                    app.ProcessResultType = ProcessResultType.Extra;
                    app.ExtraWorkType = ExtraWorkType.Duty;
                    app.SubjectLaw = subjectLaw;
                }
                else if (app.ProcessResultType == ProcessResultType.MissionIn)
                {
                    app.ProcessResultType = ProcessResultType.Extra;
                    app.ExtraWorkType = ExtraWorkType.Mission;
                    app.SubjectLaw = subjectLaw;
                }
                else if(app.ProcessResultType == ProcessResultType.Vacation)
                {
                    app.ProcessResultType = ProcessResultType.None;
                    app.ExtraWorkType = ExtraWorkType.None;
                    app.SubjectLaw = subjectLaw;
                }
            }
        }
        /// <summary>
        /// This is the vacation counterpart of MakeIneffectiveAbsence. Lack items become vacation
        /// under the given request code, and duty and mission-in items move to Extra with matching
        /// extra-work types. Existing vacation items only get new codes.
        /// </summary>
        private static void MakeIneffectiveVacation(this IEnumerable<OccuredItem.AppliedOccuredItem> items, int? requestCode, int? subjectLaw)
        {
            foreach (var app in items)
            {
                if (app.ProcessResultType == ProcessResultType.Lack)
                {
                    app.ProcessResultType = ProcessResultType.Vacation;
                    app.ExtraWorkType = ExtraWorkType.None;
                    app.RequestCode = requestCode;
                    app.SubjectLaw = subjectLaw;
                }
                else if (app.ProcessResultType == ProcessResultType.Duty)
                {
                    app.ProcessResultType = ProcessResultType.Extra;
                    app.ExtraWorkType = ExtraWorkType.Duty;
                    app.SubjectLaw = subjectLaw;
                }
                else if (app.ProcessResultType == ProcessResultType.MandatoryLack && (bool)app.OccuredItem.DayItem.LawProfile.Detail[(int)LawProperty.EnableMandatoryVacationDeduction])
                {
                    // The flag is read from the profile of each item's own day, so MandatoryLack
                    // items stay unchanged when that profile disables the deduction.
                    app.ProcessResultType = ProcessResultType.Vacation;
                    app.ExtraWorkType = ExtraWorkType.Mandatory;
                    app.SubjectLaw = subjectLaw;
                    app.RequestCode = requestCode;
                }
                else if (app.ProcessResultType == ProcessResultType.MissionIn)
                {
                    app.ProcessResultType = ProcessResultType.Extra;
                    app.ExtraWorkType = ExtraWorkType.Mission;
                    app.SubjectLaw = subjectLaw;
                }
                else if(app.ProcessResultType == ProcessResultType.Vacation)
                {
                    // Existing vacation keeps its result type and is only re-stamped with the new
                    // request and subject.
                    app.ExtraWorkType = ExtraWorkType.None;
                    app.RequestCode = requestCode;
                    app.SubjectLaw = subjectLaw;
                }
            }
        }

        /// <summary>
        /// Mostly reverses the ineffective conversions. Extra items with the Duty or Mission
        /// extra-work type go back to Duty or MissionIn, and vacation items keep their type but
        /// take the new subject.
        /// </summary>
        public static void MakeEffective(this IEnumerable<OccuredItem.AppliedOccuredItem> items, int requestCode,int? preSubjectLaw, int? newSubjectLaw)
        {
            // Only items whose subject equals preSubjectLaw are touched, and a null preSubjectLaw
            // matches only items whose subject is also null.
            foreach (var app in items.Where(n=> n.SubjectLaw == preSubjectLaw))
            {
                // Only vacation items whose request code already equals requestCode change
                // subject. A vacation item with a different code falls through to the extra-work
                // checks below.
                if (app.ProcessResultType == ProcessResultType.Vacation && app.RequestCode == requestCode)
                {
                    app.RequestCode = requestCode;
                    app.SubjectLaw = newSubjectLaw;
                }
                else if (app.ExtraWorkType == ExtraWorkType.Duty)
                {
                    // Duty extra-work items return to plain duty under the new subject.
                    app.ProcessResultType = ProcessResultType.Duty;
                    app.ExtraWorkType = ExtraWorkType.None;
                    app.SubjectLaw = newSubjectLaw;
                }
                else if (app.ExtraWorkType == ExtraWorkType.Mission)
                {
                    // Mission extra-work items return to MissionIn under the new subject.
                    app.ProcessResultType = ProcessResultType.MissionIn;
                    app.ExtraWorkType = ExtraWorkType.None;
                    app.SubjectLaw = newSubjectLaw;
                }
            }       
        }
    }
}
