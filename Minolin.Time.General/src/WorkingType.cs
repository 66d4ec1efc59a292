/*
 * Labels kinds of worked or absent time as int values, numbered from zero in the order they are
 * declared.
 */
namespace Minolin.Time.General
{
    public enum WorkingType
    {
        /// <summary>
        /// None is zero, so an unset field of this type reads as None.
        /// </summary>
        None,
        Work,
        FirstLack,
        MidLack,
        LastLack,
        FirstOver,
        MidOver,
        LastOver,
        NightWork,
        HolidayWork,
        DailyMission,
        HourlyMission,
        DailyVacation,
        HourlyVacation,
        UsedRightfulVacation,
        RemainedRightfulVacation,
        MedicalVacation,
        NoSalaryVacation,
        Vacation,
        Mission,
        Neutral,
        NoProblem,
        Invalid
    }
}
