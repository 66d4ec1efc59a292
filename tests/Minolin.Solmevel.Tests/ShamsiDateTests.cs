/*
 * Tests for ShamsiDate: conversion both ways across leap years, the leap-year rule, date checks,
 * and parsing, formatting and comparison. ShamsiDate constructors take day, month, year in that
 * order.
 */
using System;
using System.Globalization;
using Solmevel.Localization;
using Xunit;

namespace Minolin.Solmevel.Tests
{
    public class ShamsiDateTests
    {
        [Theory]
        [InlineData(2024, 3, 19, 1402, 12, 29)]
        [InlineData(2024, 3, 20, 1403, 1, 1)]
        [InlineData(2025, 3, 20, 1403, 12, 30)]
        [InlineData(2025, 3, 21, 1404, 1, 1)]
        [InlineData(2021, 3, 20, 1399, 12, 30)]
        [InlineData(2026, 12, 13, 1405, 9, 22)]
        public void ConvertsBothWaysAroundLeapYears(int gy, int gm, int gd, int sy, int sm, int sd)
        {
            var gregorian = new DateTime(gy, gm, gd);
            // FromGregorian ignores the time of day. ToDateTime returns midnight, so the result
            // equals the plain date. For example, 20 March 2025 is 30/12/1403 because 1403 is
            // leap.
            var shamsi = ShamsiDate.FromGregorian(gregorian.AddHours(15));
            Assert.Equal(new ShamsiDate((byte)sd, (byte)sm, (ushort)sy), shamsi);
            Assert.Equal(gregorian, shamsi.ToDateTime());
        }

        [Fact]
        public void EveryDayFollowsThePreviousOneThroughLeapYears()
        {
            // The walk covers 366 × 12 = 4392 days from 1 January 2016. Each day must be one
            // Shamsi day after the last, rolling over at DaysInMonth and after month 12.
            var day = new DateTime(2016, 1, 1);
            var previous = ShamsiDate.FromGregorian(day);
            for (int i = 0; i < 366 * 12; i++)
            {
                day = day.AddDays(1);
                var current = ShamsiDate.FromGregorian(day);
                Assert.Equal(day, current.ToDateTime());
                if (previous.Day < ShamsiDate.DaysInMonth(previous.Month, previous.Year))
                    Assert.Equal(new ShamsiDate((byte)(previous.Day + 1), previous.Month, previous.Year), current);
                else if (previous.Month < 12)
                    Assert.Equal(new ShamsiDate(1, (byte)(previous.Month + 1), previous.Year), current);
                else
                    Assert.Equal(new ShamsiDate(1, 1, (ushort)(previous.Year + 1)), current);
                previous = current;
            }
        }

        [Fact]
        public void LeapYearsFollowTheCycle()
        {
            // 1399 and 1403 are leap years, so month 12 has 30 days. 1402 and 1404 are not.
            Assert.True(ShamsiDate.IsLeapYear(1399));
            Assert.True(ShamsiDate.IsLeapYear(1403));
            Assert.False(ShamsiDate.IsLeapYear(1402));
            Assert.False(ShamsiDate.IsLeapYear(1404));
            Assert.True(ShamsiDate.CheckDate(30, 12, 1403));
            Assert.False(ShamsiDate.CheckDate(30, 12, 1402));
            // The constructor throws on a date CheckDate rejects.
            Assert.Throws<ArgumentException>(() => new ShamsiDate(30, 12, 1402));
        }

        [Fact]
        public void ParsesAndFormats()
        {
            ShamsiDate parsed;
            // The text is refused because 30/12 does not exist in 1402. The next line shows that
            // day-first order is also accepted.
            Assert.False(ShamsiDate.TryParse("1402/12/30", out parsed));
            Assert.True(ShamsiDate.TryParse("30/12/1403", out parsed));
            // Parse accepts "-" as a separator. ToString defaults to yyyy/MM/dd, and "yy" gives
            // the last two digits, "03".
            Assert.Equal(ShamsiDate.Parse("1403-12-30"), parsed);
            Assert.Equal("1403/12/30", parsed.ToString());
            Assert.Equal("03/12/30", parsed.ToString("yy/MM/dd", new ShamsiDateFormatter()));
            // The formatter converts a DateTime to Shamsi, keeping its time: 20 March 2025 14:05
            // is 1403/12/30 14:05.
            Assert.Equal("1403/12/30 14:05", string.Format(new ShamsiDateFormatter(), "{0:yyyy/MM/dd HH:mm}", new DateTime(2025, 3, 20, 14, 5, 0)));
            Assert.True(ShamsiDate.Parse("1404/1/1") > parsed);
        }
    }
}
