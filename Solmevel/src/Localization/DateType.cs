namespace Solmevel.Localization
{
    /// <summary>
    /// The calendar a date is shown and entered in.
    /// </summary>
    public enum DateType
    {
        Jalali,
        Gregorian
    }
}
