/*
 * Checks Validator, a set of static predicates over object values. They cover numeric, date and
 * time parsing, open and closed ranges, and overlap of date ranges. They also check mail, postal
 * and phone formats, kana, and Shift_JIS widths and byte lengths. The plain forms (Region, IsIn,
 * IsOverlap, IsLargerThan, IsSmallerThan) exclude their bounds, while the Equal forms include
 * them.
 */
using System;
using System.Globalization;
using Taldario.Core;
using Xunit;

namespace Taldario.Tests
{
    public class ValidatorTests
    {
        [Fact]
        public void NumericChecksParseTheTextOfTheValue()
        {
            // A value may be text or a boxed number, and null and DBNull are rejected. 256 is past
            // byte's range and -1 is negative for UInt16.
            Assert.True(Validator.IsInt32("12"));
            Assert.True(Validator.IsInt32(12));
            Assert.False(Validator.IsInt32(null));
            Assert.False(Validator.IsInt32(DBNull.Value));
            Assert.False(Validator.IsByte("256"));
            Assert.False(Validator.IsUInt16("-1"));
            Assert.True(Validator.IsInt64("9223372036854775807"));
            Assert.True(Validator.IsGuid(Guid.NewGuid()));
            Assert.False(Validator.IsGuid(null));
            // The exact format must match in full, so the dashes in "2026-12-18" fail against
            // "yyyyMMdd".
            Assert.True(Validator.IsDateTimeExact("20261218", "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None));
            Assert.False(Validator.IsDateTimeExact("2026-12-18", "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None));
            // The arguments limit integer and fraction digits separately: "123.456" has three
            // fraction digits and "1234" has four integer digits, so both fail 3 and 2.
            Assert.True(Validator.IsDecimalFormat("123.45", 3, 2));
            Assert.False(Validator.IsDecimalFormat("123.456", 3, 2));
            Assert.False(Validator.IsDecimalFormat("1234", 3, 2));
            Assert.True(Validator.IsTimeSpan("01:30:00"));
            Assert.False(Validator.IsTimeSpan("1 hour"));
        }

        [Fact]
        public void RegionExcludesAndRegionEqualIncludesItsBounds()
        {
            // Region(value, min, max) rejects both 1 and 10 for the range 1 to 10. RegionEqual
            // accepts them, but 10.5 is still above the maximum.
            Assert.True(Validator.Region(5, 1, 10));
            Assert.False(Validator.Region(10, 1, 10));
            Assert.False(Validator.Region(1, 1, 10));
            Assert.True(Validator.RegionEqual(10, 1, 10));
            Assert.True(Validator.RegionEqual(1, 1, 10));
            Assert.False(Validator.RegionEqual(10.5, 1, 10));
            Assert.True(Validator.IsLargerEqual(3, 3));
            Assert.False(Validator.IsLargerThan(3, 3));
            Assert.True(Validator.IsSmallerEqual(3, 3));
            Assert.False(Validator.IsSmallerThan(3, 3));
        }

        [Fact]
        public void OverlapOfTwoRanges()
        {
            var day = new DateTime(2026, 12, 1);

            // Ranges are days 0–5 against 3–8, 1–2 inside 0–8, then 0–5 against 5–8. The last pair
            // only touch at day 5, so IsOverlap is false. Equal or nested ranges, and ranges
            // sharing one end, still overlap.
            Assert.True(Validator.IsOverlap(day, day.AddDays(5), day.AddDays(3), day.AddDays(8)));
            Assert.True(Validator.IsOverlap(day.AddDays(1), day.AddDays(2), day, day.AddDays(8)));
            Assert.False(Validator.IsOverlap(day, day.AddDays(5), day.AddDays(5), day.AddDays(8)));
            Assert.True(Validator.IsOverlap(day, day.AddDays(5), day, day.AddDays(5)));
            Assert.True(Validator.IsOverlap(day, day.AddDays(5), day, day.AddDays(3)));
            Assert.True(Validator.IsOverlap(day.AddDays(2), day.AddDays(5), day, day.AddDays(5)));
            // IsOverlapEqual counts touching at day 5 as overlap, but 0–4 against 5–8 leaves a gap
            // and fails.
            Assert.True(Validator.IsOverlapEqual(day, day.AddDays(5), day.AddDays(5), day.AddDays(8)));
            Assert.False(Validator.IsOverlapEqual(day, day.AddDays(4), day.AddDays(5), day.AddDays(8)));
            // IsIn excludes the range start while IsInEqual includes it.
            Assert.True(Validator.IsIn(day.AddDays(1), day, day.AddDays(2)));
            Assert.False(Validator.IsIn(day, day, day.AddDays(2)));
            Assert.True(Validator.IsInEqual(day, day, day.AddDays(2)));
        }

        [Fact]
        public void OverlapOfAnInvertedRangeThrowsArgumentException()
        {
            var day = new DateTime(2026, 12, 1);

            // A range whose start is after its end throws ArgumentException, whether it is the
            // first pair or the second.
            Assert.Throws<ArgumentException>(() => Validator.IsOverlap(day.AddDays(5), day, day, day.AddDays(8)));
            Assert.Throws<ArgumentException>(() => Validator.IsOverlapEqual(day, day.AddDays(5), day.AddDays(8), day));
        }

        [Fact]
        public void MailZipAndPhoneFormats()
        {
            // A domain without a dot and a space in the local part are both rejected.
            Assert.True(Validator.IsMailAddress("taro.yamada@example.co.jp"));
            Assert.False(Validator.IsMailAddress("taro@localhost"));
            Assert.False(Validator.IsMailAddress("taro yamada@example.com"));
            // Postal codes are 3 digits, an optional hyphen and 4 digits. A 2-digit first group, a
            // letter or only 6 digits fail.
            Assert.True(Validator.IsZipCode("123-4567"));
            Assert.True(Validator.IsZipCode("1234567"));
            Assert.False(Validator.IsZipCode("12-34567"));
            Assert.False(Validator.IsZipCode("123-456a"));
            Assert.False(Validator.IsZipCode("123456"));
            // Hyphenated digits pass, but a letter fails and so do 16 digits.
            Assert.True(Validator.IsTelephoneNumber("03-1234-5678"));
            Assert.False(Validator.IsTelephoneNumber("03-1234-567a"));
            Assert.False(Validator.IsTelephoneNumber("0123456789012345"));
            // A leading sign is allowed but a decimal point is not. IsAlphanumericCharacter's
            // second argument caps the length: six characters fit 6 but not 5, and a hyphen fails.
            Assert.True(Validator.IsNumber("-42"));
            Assert.False(Validator.IsNumber("4.2"));
            Assert.True(Validator.IsAlphanumericCharacter("abc123", 6));
            Assert.False(Validator.IsAlphanumericCharacter("abc123", 5));
            Assert.False(Validator.IsAlphanumericCharacter("abc-123"));
        }

        [Fact]
        public void KanaChecks()
        {
            // Full-width katakana passes and hiragana fails. Half-width katakana includes small ｬ
            // and ｯ, the long mark ｰ and ｦ, while full-width katakana fails that check.
            Assert.True(Validator.IsKatakana("カタカナ"));
            Assert.False(Validator.IsKatakana("ひらがな"));
            Assert.True(Validator.IsHanKakuKatakana("ｶﾀｶﾅ"));
            Assert.True(Validator.IsHanKakuKatakana("ｷｬｯﾁｰｦ"));
            Assert.False(Validator.IsHanKakuKatakana("カタカナ"));
        }

        [Fact]
        public void ShiftJisChecks()
        {
            // IsZenkaku needs every character to be full-width, so one ASCII letter fails it.
            // IsHankaku accepts half-width katakana alongside ASCII but rejects あ.
            Assert.True(Validator.IsZenkaku("全角カナ"));
            Assert.False(Validator.IsZenkaku("全角a"));
            Assert.True(Validator.IsHankaku("abcｱ"));
            Assert.False(Validator.IsHankaku("aあ"));
            Assert.False(Validator.IsConvertToShiftJIS("漢字とabc"));
            Assert.True(Validator.IsConvertToShiftJIS("한글"));
            Assert.True(Validator.IsConvertToShiftJIS("a\U0001F600"));
            // "あい" is 4 bytes and fits a limit of 4, while "あいa" is 5 and fails. CheckByteLength
            // takes a minimum and maximum: 4 lies in 4 to 4 but not in 1 to 3. Passing code page
            // 932 explicitly gives the same result, and CheckCharCount counts characters, so "あい"
            // counts 2.
            Assert.True(Validator.IsValidSizeShiftJIS("あい", 4));
            Assert.False(Validator.IsValidSizeShiftJIS("あいa", 4));
            Assert.True(Validator.CheckByteLength("あい", 4, 4));
            Assert.False(Validator.CheckByteLength("あい", 1, 3));
            Assert.True(Validator.CheckByteLength("あい", 4, 4, 932));
            Assert.True(Validator.CheckCharCount("あい", 2, 2));
        }
    }
}
