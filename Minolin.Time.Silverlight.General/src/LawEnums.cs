namespace Minolin.Time.Silverlight.General
{
    /// <summary>
    /// Law.ControlTypeID: the editor of a law's value, numbered as GlobalClass.Parse reads the
    /// values (1 bool, 2 decimal, 3 integer).
    /// </summary>
    public enum LawControlType : byte
    {
        CheckBox = 1,
        TextBox = 2,
        TextBoxWithUnit = 3
    }

    /// <summary>
    /// Law.LawTypeID of the leave and mission laws (GlobalClass.GetLawVacations/GetLawMissions).
    /// </summary>
    public enum LawFilter : byte
    {
        LeaveLaws = 1,
        MissionLaws = 2
    }

    /// <summary>
    /// Law.UnitTypeID: minutes 1 and hours 2 are the hourly units and day 3 the daily one
    /// (LawUtility); month 5 follows week 4 in the duration units below the time intervals.
    /// </summary>
    public enum UnitType : byte
    {
        Day = 3,
        Month = 5
    }
}
