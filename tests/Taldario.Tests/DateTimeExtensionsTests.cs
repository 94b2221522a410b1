/*
 * Checks the calendar helpers on DateTime against one fixed moment, a Friday morning in December
 * 2026. They cover weekday lookups within a month, packing a date into integers, and formatting
 * with a DateFormat and a TimeFormat. Every expected value is traced from the single Day field, so
 * changing it changes every assertion.
 */
using System;
using Taldario.Core;
using Taldario.Extensions;
using Xunit;

namespace Taldario.Tests
{
    public class DateTimeExtensionsTests
    {
        private static readonly DateTime Day = new DateTime(2026, 12, 18, 9, 5, 30);

        [Fact]
        public void FirstAndLastWeekdayOfAMonth()
        {
            // December 2026 begins on a Tuesday, so the first Tuesday is the 1st and the first
            // Monday is the 7th; the weekday overloads return dates at midnight.
            Assert.Equal(new DateTime(2026, 12, 1), Day.FirstDayOfMonth(DayOfWeek.Tuesday));
            Assert.Equal(new DateTime(2026, 12, 7), Day.FirstDayOfMonth(DayOfWeek.Monday));
            Assert.Equal(new DateTime(2026, 12, 31), Day.LastDayOfMonth(DayOfWeek.Thursday));
            Assert.Equal(new DateTime(2026, 12, 28), Day.LastDayOfMonth(DayOfWeek.Monday));
            // With no weekday argument the time of day, 09:05:30, is kept.
            Assert.Equal(new DateTime(2026, 12, 1, 9, 5, 30), Day.FirstDayOfMonth());
            // 2028 is a leap year, so February ends on the 29th.
            Assert.Equal(new DateTime(2028, 2, 29), DateTimeExtensions.LastDayOfMonth(2028, 2));
            // Day is itself a Friday, so NextDay moves to the Friday a week later instead of
            // returning Day; the next Monday is three days on.
            Assert.Equal(Day.AddDays(7), Day.NextDay(DayOfWeek.Friday));
            Assert.Equal(Day.AddDays(3), Day.NextDay(DayOfWeek.Monday));
        }

        [Fact]
        public void NthWeekdayOfAMonthOrNullWhenMissing()
        {
            // The Tuesdays fall on the 1st, 8th, 15th, 22nd and 29th, so the fifth is the 29th;
            // the Mondays are the 7th, 14th, 21st and 28th, so there is no fifth one and null
            // comes back.
            Assert.Equal(new DateTime(2026, 12, 29), DateTimeExtensions.DayOfWeekOfMonth(2026, 12, 5, DayOfWeek.Tuesday));
            Assert.Equal(new DateTime(2026, 12, 14), DateTimeExtensions.DayOfWeekOfMonth(2026, 12, 2, DayOfWeek.Monday));
            Assert.Null(DateTimeExtensions.DayOfWeekOfMonth(2026, 12, 5, DayOfWeek.Monday));
        }

        [Fact]
        public void NumbersPackTheDate()
        {
            // The year times 100 plus the month: 2026 and 12 give 202612, and the day is appended
            // the same way.
            Assert.Equal(202612, Day.ToYearMonth());
            Assert.Equal(20261218, Day.ToYearMonthDay());
            Assert.Equal(1218, Day.ToMonthDay());
        }

        [Fact]
        public void ToStringWithADateFormatAndSeparator()
        {
            Assert.Equal("18-12-2026", Day.ToString(DateFormat.ddMMyyyy, "-"));
            // The DateFormat name sets the order of the parts and the separator joins them; a null
            // nullable gives an empty string.
            Assert.Equal("2026.18.12", ((DateTime?)Day).ToString(DateFormat.yyyyddMM, "."));
            Assert.Equal("", ((DateTime?)null).ToString(DateFormat.yyyyMMdd, "-"));
            Assert.Equal("12-2026-18 09.05", Day.ToString(DateFormat.MMyyyydd, "-", false, TimeFormat.hhmm, "."));
            Assert.Equal("18-2026-12 09.05.30", new DateTimeOffset(Day).ToString(DateFormat.ddyyyyMM, "-", false, TimeFormat.hhmmdd, "."));
            // Five hours on prints as 14, so hours use a 24-hour clock, and hhmmdd adds the
            // seconds.
            Assert.Equal("2026-12-18 14.05", Day.AddHours(5).ToString(DateFormat.yyyyMMdd, "-", false, TimeFormat.hhmm, "."));
            Assert.Equal("2026-12-18 14.05.30", new DateTimeOffset(Day.AddHours(5)).ToString(DateFormat.yyyyMMdd, "-", false, TimeFormat.hhmmdd, "."));
            // The parts come back in the format's own order, day first for ddMMyyyy.
            Assert.Equal(new[] { 18, 12, 2026 }, DateFormat.ddMMyyyy.SortYearMonthDay(2026, 12, 18));
            // The year is dropped but the day-before-month order of yyyyddMM is kept.
            Assert.Equal("dd/MM", DateFormat.yyyyddMM.ToMMdd());
        }

        [Fact]
        public void BraceSeparatorThrowsArgumentException()
        {
            Assert.Throws<ArgumentException>(() => Day.ToString(DateFormat.yyyyMMdd, "{"));
        }
    }
}
