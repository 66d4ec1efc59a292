namespace Minolin.Time.Silverlight.General
{
    /// <summary>
    /// ShiftInfo.ShiftMode: a weekly pattern (0) has one row per weekday; any other mode is a
    /// periodical cycle of Length days.
    /// </summary>
    public static class ShiftMode
    {
        public const byte Weekly = 0;
    }
}
