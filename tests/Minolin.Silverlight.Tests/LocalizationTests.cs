/*
 * These tests cover Persian number words from LetterdNumber and its formatter, the Shamsi calendar
 * type ShamsiDate, and Time arithmetic. ShamsiDate is checked for conversion to and from DateTime,
 * leap years and month lengths, parsing, adding days and pattern formatting. The ShamsiDate
 * constructor takes day, month and year in that order, and it throws on a day that does not exist,
 * while CheckDate and TryParse report the same case as false.
 */
using System;
using Solmevel.Silverlight.Localization;
using Xunit;

namespace Minolin.Silverlight.Tests
{
    public class LetterdNumberTests
    {
        [Theory]
        [InlineData(1234, LetteredNumberFormat.Normal, "یک هزار و دویست و سی و چهار")]
        [InlineData(-5, LetteredNumberFormat.Normal, "منفی پنج")]
        [InlineData(300, LetteredNumberFormat.Sequential, "سیصدمین")]
        [InlineData(21000, LetteredNumberFormat.DateSequetial, "بیست و یک هزارم")]
        [InlineData(20001, LetteredNumberFormat.DateSequetial, "بیست هزار و یکم")]
        [InlineData(3000000, LetteredNumberFormat.DateSequetial, "سه میلیونم")]
        public void Generate_WritesPersianWords(int number, LetteredNumberFormat format, string expected)
        {
            // The DateSequetial cases show the ordinal ending going on the last spoken word: the
            // thousand word for 21000, the word for one in 20001 and the million word for 3000000.
            Assert.Equal(expected, LetterdNumber.Generate(number, format));
        }

        [Fact]
        public void Generate_18Digits_KeepsTheLastNine()
        {
            // 100000000000000001 has eighteen digits; the upper nine, 100000000, are written
            // followed by the billion unit, and the lower nine, 1, are joined after it.
            Assert.Equal("یکصد میلیون میلیارد و یک", LetterdNumber.Generate(100000000000000001L));
        }

        [Fact]
        public void Generate_MoreThan18Digits_ThrowsOverflow()
        {
            // ulong.MaxValue has twenty digits, more than the eighteen that can be written, so
            // Generate throws OverflowException.
            Assert.Throws<OverflowException>(() => LetterdNumber.Generate(ulong.MaxValue));
        }

        [Fact]
        public void Formatter_SequentialPattern_GivesOrdinal()
        {
            // The format text "Sequential" in the placeholder picks the ordinal form when the
            // formatter is used as the provider.
            Assert.Equal("دومین", String.Format(new LetteredNumberFormatter(), "{0:Sequential}", 2));
        }
    }

    public class ShamsiDateTests
    {
        [Fact]
        public void Converts_Between_Calendars()
        {
            ShamsiDate date = ShamsiDate.FromGregorian(new DateTime(2024, 3, 20));
            // ToString gives the year, then the month and day padded to two digits, separated by
            // slashes.
            Assert.Equal("1403/01/01", date.ToString());
            Assert.Equal(new DateTime(2024, 3, 20), date.ToDateTime());
            // The constructor takes day, month and year in that order, so this is 1 Farvardin
            // 1404.
            Assert.Equal(new DateTime(2025, 3, 21), new ShamsiDate(1, 1, 1404).ToDateTime());
        }

        [Fact]
        public void LeapYears_Decide_LastMonthLength()
        {
            Assert.True(ShamsiDate.IsLeapYear(1403));
            Assert.False(ShamsiDate.IsLeapYear(1404));
            // The 33-year cycle has one five-year gap: 1408, not 1407, follows 1403.
            Assert.False(ShamsiDate.IsLeapYear(1407));
            Assert.True(ShamsiDate.IsLeapYear(1408));
            Assert.Equal(30, ShamsiDate.DaysInMonth(12, 1403));
            Assert.Equal(29, ShamsiDate.DaysInMonth(12, 1404));
            // The change from 31-day to 30-day months falls between months 6 and 7.
            Assert.Equal(31, ShamsiDate.DaysInMonth(6, 1404));
            Assert.Equal(30, ShamsiDate.DaysInMonth(7, 1404));
            // CheckDate returns false rather than throwing, both for a day past the month's end
            // and for a month above 12.
            Assert.False(ShamsiDate.CheckDate(30, 12, 1404));
            Assert.False(ShamsiDate.CheckDate(1, 13, 1404));
            // Month 7 has 30 days, so day 31 makes the constructor throw.
            Assert.Throws<ArgumentOutOfRangeException>(() => new ShamsiDate(31, 7, 1403));
        }

        [Fact]
        public void Parse_Accepts_Only_Real_Dates()
        {
            Assert.Equal(new ShamsiDate(30, 12, 1403), ShamsiDate.Parse("1403/12/30"));
            // Parse accepts a dash as well as a slash as the separator, and month and day parts
            // without padding.
            Assert.Equal(new ShamsiDate(5, 2, 1390), ShamsiDate.Parse("1390-2-5"));
            ShamsiDate result;
            // TryParse fails on a date that does not exist and on text without a day part.
            Assert.False(ShamsiDate.TryParse("1404/12/30", out result));
            Assert.False(ShamsiDate.TryParse("1404/12", out result));
            Assert.Throws<FormatException>(() => ShamsiDate.Parse("today"));
        }

        [Fact]
        public void Time_Plus_A_Negative_Span_Goes_Back()
        {
            // 10:00:10 minus 280 seconds, which is 4 minutes 40 seconds, gives 09:55:30.
            Assert.Equal(new Solmevel.Silverlight.Time(9, 55, 30), new Solmevel.Silverlight.Time(10, 0, 10) + TimeSpan.FromSeconds(-280));
            // Going back 5 minutes from 00:03 wraps past midnight to 23:58 of the previous day
            // rather than failing.
            Assert.Equal(new Solmevel.Silverlight.Time(23, 58, 0), new Solmevel.Silverlight.Time(0, 3, 0) + TimeSpan.FromMinutes(-5));
        }

        [Fact]
        public void AddingDays_CrossesTheYear()
        {
            // Adding an integer adds days; 29 Esfand is the last day of 1402, so the next day is 1
            // Farvardin 1403.
            Assert.Equal(new ShamsiDate(1, 1, 1403), new ShamsiDate(29, 12, 1402) + 1);
            // Going back one day from 1 Farvardin 1404 lands on 30 Esfand, because 1403 is a leap
            // year.
            Assert.Equal(new ShamsiDate(30, 12, 1403), new ShamsiDate(1, 1, 1404) + -1);
        }

        [Fact]
        public void Formatter_Patterns()
        {
            var formatter = new ShamsiDateFormatter();
            var date = new ShamsiDate(1, 1, 1393);
            // Single-letter patterns give unpadded parts, and w gives the name of the weekday.
            Assert.Equal("1393/1/1 - جمعه", date.ToString("y/m/d - w", formatter));
            // With a null provider the doubled letters still apply: a two-digit year and
            // zero-padded month and day.
            Assert.Equal("93/01/01", date.ToString("yy/mm/dd", null));
            // Given a DateTime, the formatter converts it first: 21 March 2014 is 1 Farvardin
            // 1393.
            Assert.Equal("13930101", String.Format(formatter, "{0:yyyymmdd}", new DateTime(2014, 3, 21)));
            // A pattern that is not a date pattern, applied to a number, falls back to ordinary
            // numeric formatting.
            Assert.Equal("12.50", String.Format(formatter, "{0:0.00}", 12.5));
        }
    }
}
