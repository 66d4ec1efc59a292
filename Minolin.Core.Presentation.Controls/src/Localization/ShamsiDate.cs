/*
 * Wraps an inner Solmevel ShamsiDate and exposes its parts plus conversion to and from DateTime.
 * The struct only changes by replacing the inner value, as the Day setter does.
 */
using System;

namespace Minolin.Core.Localization;

/// <summary>
/// A Shamsi (Solar Hijri) date; the calendar arithmetic is Solmevel.Localization.ShamsiDate's.
/// </summary>
public struct ShamsiDate
{
    private Solmevel.Localization.ShamsiDate prvDate;

    private ShamsiDate(Solmevel.Localization.ShamsiDate date) => prvDate = date;

    public ShamsiDate(byte day, byte month, ushort year) : this(new Solmevel.Localization.ShamsiDate(day, month, year)) { }

    public ushort Year => prvDate.Year;

    public byte Month => prvDate.Month;

    public byte Day
    {
        get => prvDate.Day;
        // Builds a fresh inner date from the new day with the current month and year, which stay
        // as they were.
        set => prvDate = new Solmevel.Localization.ShamsiDate(value, Month, Year);
    }

    public string MonthName => Solmevel.Localization.ShamsiDate.GetMonthName(Month);

    /// <summary>
    /// The day of the Persian week, 0 being Saturday.
    /// </summary>
    public int DayOfWeek => prvDate.DayOfWeek;

    public static ShamsiDate Today => new(Solmevel.Localization.ShamsiDate.Today);

    public static ShamsiDate FromGregorian(DateTime date) => new(Solmevel.Localization.ShamsiDate.FromGregorian(date));

    public static byte DaysInMonth(int month, int year) => Solmevel.Localization.ShamsiDate.DaysInMonth(month, year);

    public static bool TryParse(string text, out ShamsiDate date)
    {
        var parsed = Solmevel.Localization.ShamsiDate.TryParse(text, out var value);
        // date is filled even when parsing fails, so only the return value tells whether it holds
        // a parsed date.
        date = new(value);
        return parsed;
    }

    public DateTime ToDateTime() => prvDate.ToDateTime();

    /// <summary>
    /// Goes through DateTime, so crossing a month or year uses Gregorian arithmetic; adding 1 to a
    /// month's last day gives the next month's first day.
    /// </summary>
    public ShamsiDate AddDays(int days) => FromGregorian(ToDateTime().AddDays(days));

    public override string ToString() => prvDate.ToString();
}
