/*
 * Static yes/no checks on input values. They cover parse tests that try a .NET type's TryParse on
 * the value's text, numeric and date range comparisons, and overlap tests on two date ranges.
 * There are also pattern checks that use the nested RegexList expressions, and byte and character
 * length checks measured in Shift-JIS or a named encoding. No method keeps state: each result
 * depends only on its arguments, the current culture for parsing, and the shared read-only
 * regexes. The overlap checks throw ArgumentException on a reversed range. The string-based checks
 * call members on their argument directly, so a null argument raises an exception rather than
 * giving false.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
namespace Taldario.Core
{
    /// <summary>
    /// 入力検証クラス
    /// </summary>
    public class Validator
    {

        /// <summary>
        /// Guidで正常に型変換可能であるかを判定する
        /// </summary>
        /// <param name="value">判定したい値</param>
        /// <returns>判定結果</returns>
        public static bool IsGuid(object value)
        {
            // The Guid constructor throws on text it cannot read, and the catch turns any such
            // exception into false.
            bool result = false;

            try
            {
                new Guid(Cast.ToStringOrEmpty(value));
                result = true;
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// SByteで正常に型変換可能であるかを判定する
        /// </summary>
        public static bool IsSByte(object value)
        {
            sbyte work = 0;
            // TryParse uses the current culture's integer rules, which accept surrounding
            // whitespace and a leading sign, and fails outside -128..127. For example, " -5 " is
            // true and "128" is false.
            return sbyte.TryParse(Cast.ToStringOrEmpty(value), out work);
        }

        /// <summary>
        /// Int16で正常に型変換可能であるかを判定する
        /// </summary>
        public static bool IsInt16(object value)
        {
            short work = 0;
            // Same pattern with the Int16 range, so "40000" is false.
            return short.TryParse(Cast.ToStringOrEmpty(value), out work);
        }

        /// <summary>
        /// Int32で正常に型変換可能であるかを判定する
        /// </summary>
        public static bool IsInt32(object value)
        {
            int work = 0;
            return int.TryParse(Cast.ToStringOrEmpty(value), out work);
        }

        /// <summary>
        /// Int64で正常に型変換可能であるかを判定する
        /// </summary>
        public static bool IsInt64(object value)
        {
            long work = 0;
            // A value past the long range, such as "9223372036854775808", makes TryParse return
            // false instead of throwing.
            return long.TryParse(Cast.ToStringOrEmpty(value), out work);
        }

        /// <summary>
        /// Byteで正常に型変換可能であるかを判定する
        /// </summary>
        public static bool IsByte(object value)
        {
            byte work = 0;
            // Unsigned, with a range of 0..255: "255" is true, while "-1" and "256" are false.
            return byte.TryParse(Cast.ToStringOrEmpty(value), out work);
        }

        /// <summary>
        /// UShortで正常に型変換可能であるかを判定する
        /// </summary>
        public static bool IsUInt16(object value)
        {
            ushort work = 0;
            return ushort.TryParse(Cast.ToStringOrEmpty(value), out work);
        }

        /// <summary>
        /// UInt32で正常に型変換可能であるかを判定する
        /// </summary>
        public static bool IsUInt32(object value)
        {
            uint work = 0;
            return uint.TryParse(Cast.ToStringOrEmpty(value), out work);
        }

        /// <summary>
        /// UInt64で正常に型変換可能であるかを判定する
        /// </summary>
        public static bool IsUInt64(object value)
        {
            ulong work = 0;
            return ulong.TryParse(Cast.ToStringOrEmpty(value), out work);
        }

        /// <summary>
        /// Floatで正常に型変換可能であるかを判定する
        /// </summary>
        public static bool IsSingle(object value)
        {
            float work = 0;
            // Accepts a decimal point, an exponent and thousands separators as the current culture
            // defines them, so "1.5e3" passes where '.' is the decimal separator.
            return float.TryParse(Cast.ToStringOrEmpty(value), out work);
        }

        /// <summary>
        /// Double型で正常に型変換可能であるかを判定する
        /// </summary>
        public static bool IsDouble(object value)
        {
            double work = 0;
            return double.TryParse(Cast.ToStringOrEmpty(value), out work);
        }

        /// <summary>
        /// Decimalで正常に型変換可能であるかを判定する
        /// </summary>
        public static bool IsDecimal(object value)
        {
            decimal work = new decimal(0);
            // decimal.TryParse uses NumberStyles.Number, which accepts thousands separators but
            // not an exponent, so "1e3" is false.
            return decimal.TryParse(Cast.ToStringOrEmpty(value), out work);
        }

        /// <summary>
        /// DateTimeで正常に型変換可能であるかを判定する
        /// </summary>
        public static bool IsDateTime(object value)
        {
            DateTime work = DateTime.Now;
            // DateTime.Now is only a placeholder for the out argument and TryParse overwrites it.
            // The parse follows the current culture, so the same day-and-month text can be read
            // differently under different cultures.
            return DateTime.TryParse(Cast.ToStringOrEmpty(value), out work);
        }

        /// <summary>
        /// DateTimeで正常に型変換可能であるかを判定する
        /// </summary>
        public static bool IsDateTimeExact(object value, string format, IFormatProvider formatProvider, DateTimeStyles dateTimeStyle)
        {
            DateTime work = DateTime.Now;
            // The text must match the format exactly under the given provider and style; no other
            // format is tried.
            return DateTime.TryParseExact(Cast.ToStringOrEmpty(value), format, formatProvider, dateTimeStyle, out work);
        }

        /// <summary>
        /// DateTimeで正常に型変換可能であるかを判定する
        /// </summary>
        public static bool IsDateTimeExact(object value, string[] format, IFormatProvider formatProvider, DateTimeStyles dateTimeStyle)
        {
            DateTime work = DateTime.Now;
            // Succeeds if the text matches any one of the formats in the array.
            return DateTime.TryParseExact(Cast.ToStringOrEmpty(value), format, formatProvider, dateTimeStyle, out work);
        }

        /// <summary>
        /// Booleanで正常に型変換可能であるかを判定する
        /// </summary>
        public static bool IsBoolean(object value)
        {
            bool work = false;
            // Only "True" or "False", in any letter case and with optional surrounding whitespace,
            // succeed; "1" and "yes" fail.
            return bool.TryParse(Cast.ToStringOrEmpty(value), out work);
        }

        /// <summary>
        /// 大小判定動作
        /// </summary>
        /// <param name="value">判定したい値</param>
        /// <param name="minValue">最小値</param>
        /// <param name="maxValue">最大値</param>
        /// <remarks>最大値と最小値は範囲に含まない</remarks>
        public static bool Region(double value, double minValue, double maxValue)
        {
            bool ret = false;
            // Both bounds are excluded. With min 0 and max 10, the values 0 and 10 are false and
            // 0.5 is true. A NaN in any argument makes the result false.
            if (value > minValue && value < maxValue)
            {
                ret = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// 大小判定動作
        /// </summary>
        /// <param name="value">判定したい値</param>
        /// <param name="minValue">最小値</param>
        /// <param name="maxValue">最大値</param>
        /// <remarks>最大値と最小値を範囲に含む</remarks>
        public static bool RegionEqual(double value, double minValue, double maxValue)
        {
            bool ret = false;
            // Max(value, min) equals value exactly when value ≥ min, and Min(value, max) equals
            // value when value ≤ max, which gives an inclusive range. For example, 10 with bounds
            // 0 and 10 is true. A NaN value fails both equalities.
            if (System.Math.Max(value, minValue) == value
                && System.Math.Min(value, maxValue) == value)
            {
                ret = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// 大小判定動作
        /// </summary>
        /// <param name="value">判定したい値</param>
        /// <param name="minValue">最小値</param>
        /// <remarks>条件値と等しい値を含まない</remarks>
        public static bool IsLargerThan(double value, double minValue)
        {
            bool ret = false;
            // Strict, so equal values give false, as in IsLargerThan(5, 5).
            if (value > minValue)
            {
                ret = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// 大小判定動作
        /// </summary>
        /// <param name="value">判定したい値</param>
        /// <param name="minValue">最小値</param>
        /// <remarks>条件値と等しい値を含む</remarks>
        public static bool IsLargerEqual(double value, double minValue)
        {
            bool ret = false;
            // True when value ≥ minValue, so IsLargerEqual(5, 5) is true; a NaN on either side
            // gives false.
            if (System.Math.Max(value, minValue) == value || value == minValue)
            {
                ret = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// 大小判定動作
        /// </summary>
        /// <param name="value">判定したい値</param>
        /// <param name="maxValue">最大値</param>
        /// <remarks>条件値と等しい値を含まない</remarks>
        public static bool IsSmallerThan(double value, double maxValue)
        {
            bool ret = false;
            // Strict, so IsSmallerThan(5, 5) is false.
            if (value < maxValue)
            {
                ret = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// 大小判定動作
        /// </summary>
        /// <param name="value">判定したい値</param>
        /// <param name="maxValue">最大値</param>
        /// <remarks>条件値と等しい値を含む</remarks>
        public static bool IsSmallerEqual(double value, double maxValue)
        {
            bool ret = false;
            // True when value ≤ maxValue, using the same Min comparison; equal values count.
            if ( System.Math.Min(value,maxValue) == value || value == maxValue)
            {
                ret = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// 範囲内判定動作
        /// </summary>
        /// <param name="dateTime">判定したい日時</param>
        /// <param name="start">開始日時</param>
        /// <param name="end">終了日時</param>
        /// <remarks>開始日時・終了日時を含まない判定</remarks>
        public static bool IsIn(DateTime dateTime, DateTime start, DateTime end)
        {
            bool result = false;
            // Both ends are excluded, so a moment equal to start or end is outside. A range whose
            // start is after its end contains nothing.
            if (start < dateTime && dateTime < end)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// 範囲内判定動作
        /// </summary>
        /// <param name="dateTime">判定したい日時</param>
        /// <param name="start">開始日時</param>
        /// <param name="end">終了日時</param>
        /// <remarks>開始日時・終了日時を含む判定</remarks>
        public static bool IsInEqual(DateTime dateTime, DateTime start, DateTime end)
        {
            bool result = false;
            // Both ends are included; when start equals end, only that exact moment is inside.
            if (start <= dateTime && dateTime <= end)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// 重複判定
        /// </summary>
        /// <param name="start1">日時範囲1開始日時</param>
        /// <param name="end1">日時範囲1終了日時</param>
        /// <param name="start2">日時範囲2開始日時</param>
        /// <param name="end2">日時範囲2終了日時</param>
        public static bool IsOverlap(DateTime start1, DateTime end1, DateTime start2, DateTime end2)
        {
            bool result = false;

            // A range whose start is after its end is rejected; a range whose start equals its end
            // is allowed.
            if (start1 > end1 || start2 > end2)
            {
                throw new ArgumentException();
            }

            // The four branches cover these shapes: range 1 starts first and ends inside range 2;
            // range 2 lies within range 1; range 1 lies within range 2; range 2 starts first and
            // ends inside range 1. Shared endpoints do not count, so 9:00–10:00 and 10:00–11:00
            // give false, while two identical ranges give true. Every branch needs a strict
            // inequality within each range, so a range whose start equals its end never overlaps
            // here.
            if ((start1 < start2 && start2 < end1 && end1 < end2))
            {
                result = true;
            }
            else if ((start1 <= start2 && start2 < end2 && end2 <= end1))
            {
                result = true;
            }
            else if ((start2 <= start1 && start1 < end1 && end1 <= end2))
            {
                result = true;
            }
            else if ((start2 < start1 && start1 < end2 && end2 < end1))
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// 重複判定
        /// </summary>
        /// <param name="start1">日時範囲1開始日時</param>
        /// <param name="end1">日時範囲1終了日時</param>
        /// <param name="start2">日時範囲2開始日時</param>
        /// <param name="end2">日時範囲2終了日時</param>
        public static bool IsOverlapEqual(DateTime start1, DateTime end1, DateTime start2, DateTime end2)
        {
            bool result = false;

            if (start1 > end1 || start2 > end2)
            {
                throw new ArgumentException();
            }

            // The same four shapes with every comparison inclusive. Touching ranges such as
            // 9:00–10:00 and 10:00–11:00 give true. A zero-length range counts when its moment
            // lies inside the other range or on its edge.
            if ((start1 <= start2 && start2 <= end1 && end1 <= end2))
            {
                result = true;
            }
            else if ((start1 <= start2 && start2 <= end2 && end2 <= end1))
            {
                result = true;
            }
            else if ((start2 <= start1 && start1 <= end1 && end1 <= end2))
            {
                result = true;
            }
            else if ((start2 <= start1 && start1 <= end2 && end2 <= end1))
            {
                result = true;
            }
            return result;
        }


        /// <summary>
        /// メールアドレス形式チェック
        /// </summary>
        /// <param name="targetText">検査する文字列</param>
        /// <returns>メールアドレスとして取扱える文字列ならtrue、それ以外はfalse</returns>
        public static bool IsMailAddress(string targetText)
        {

            bool result = false;
            Match m = RegexList.MailAddress.Match(targetText);
            if (m.Success && (m.Value.Length == targetText.Length))
            {
                result = true;

            }

            return result;
        }

        /// <summary>
        /// 数値
        /// </summary>
        /// <param name="targetText">検査する文字列</param>
        /// <returns>数値のみならtrue</returns>
        public static bool IsNumber(string targetText)
        {

            // Needs one or more digits with an optional leading + or -. "+12" is true, and "1.5"
            // and "" are false.
            return RegexList.Number.IsMatch(targetText);

        }

        /// <summary>
        /// 半角英数記号チェック
        /// </summary>
        /// <param name="targetText">検査する文字列</param>
        /// <returns>条件どおりならtrue、エラーが有ったらfalse</returns>
        public static bool IsByteWidth(string targetText)
        {
            // Empty text matches because of the *. The allowed characters are ASCII letters,
            // digits, @ and the punctuation from ! through /, so a space or ':' fails.
            return RegexList.ByteWidth.IsMatch(targetText);
        }

        /// <summary>
        /// 半角数字チェック
        /// </summary>
        /// <param name="targetText">検査する文字列</param>
        /// <returns>半角数字のみならtrue</returns>
        public static bool IsNormalWidthFigure(string targetText)
        {
            // Empty text is also true here. Only 0–9 count, so full-width digits fail.
            return RegexList.ByteWidthFigure.IsMatch(targetText);
        }

        /// <summary>
        /// 半角英数チェック
        /// </summary>
        /// <param name="targetText">検査する文字列</param>
        /// <returns>半角英数のみならtrue</returns>
        public static bool IsAlphanumericCharacter(string targetText)
        {
            // Only ASCII letters and digits are allowed, and empty text is true.
            return RegexList.AlphanumericCharacter.IsMatch(targetText);
        }
        /// <summary>
        /// Shift-Jisへの変換チェック
        /// </summary>
        /// <param name="inStr">検査する文字列</param>
        /// <returns>検査に引っかかったらtrue、引っかかなかったらfalse</returns>
        /// <remarks>変換不可能な特殊文字がないかどうかを検査する</remarks>
        public static bool IsConvertToShiftJIS(string inStr)
        {
            //変換前エンコーディング
            Encoding srcEncoding = Encoding.Unicode;

            //変換後エンコーディング 
            Encoding destEncoding = Encoding.GetEncoding("shift-jis");

            //文字列の一文字ごとチェックする
            StringInfo stringArg = new StringInfo(inStr);
            // Walks text elements rather than chars, so a base letter with a combining mark, or a
            // surrogate pair, is tested as one unit.
            for (int i = 0; i < stringArg.LengthInTextElements; i++)
            {
                // A surrogate pair ends the scan at once with true. Otherwise the element is
                // encoded from UTF-16 to Shift-JIS and decoded back, and any difference shows that
                // Shift-JIS could not represent it.
                string strChk = stringArg.SubstringByTextElements(i, 1);

                //サロゲートペア文字をチェック
                if (IsSurrogate(strChk))
                    return true;

                //バイト配列を取得
                Byte[] srcChkBytes = srcEncoding.GetBytes(strChk.ToCharArray());
                //バイト配列を変換
                Byte[] destChkBytes =
                    Encoding.Convert(srcEncoding, destEncoding, srcChkBytes);
                //もとの文字(strChk)と文字コード変換した文字列が
                //等しいかチェック
                if (strChk != destEncoding.GetString(destChkBytes))
                {
                    return true;
                }
            }
            // False only when every element converts back unchanged, which includes empty input.
            return false;
        }

        /// <summary>
        /// サロゲートペアチェック（サロゲートペア文字を含むならTrue)
        /// </summary>
        /// <param name="inStr">検査する文字列</param>
        /// <returns>サロゲートペアの文字があるかどうか</returns>
        public static bool IsSurrogate(string inStr)
        {
            //戻値 サロゲートペア文字が存在するかどうか
            char[] chkStr = inStr.ToCharArray();

            //受取った文字列（１文字）をサロゲートペアかどうチェック
            for (int i = 0; i < chkStr.GetLength(0); i++)
            {
                // Either half of a pair counts, so even a lone surrogate char makes this true.
                if (char.IsSurrogate(chkStr[i]))
                    return true;//サロゲート文字がある場合

            }
            return false;
        }

        /// <summary>
        /// 全角カナ文字チェック
        /// </summary>
        /// <param name="str">検査する文字列</param>
        /// <returns>全角カナ文字だけかどうかの bool</returns>
        public static bool IsKatakana(string str)
        {
            // \p{IsKatakana} is the Unicode Katakana block, which covers full-width katakana and
            // the long-vowel mark. Half-width katakana lie in another block and fail, and empty
            // text is true.
            return RegexList.Kana.IsMatch(str);
        }

        /// <summary>
        /// 半角カナ判定
        /// </summary>
        /// <param name="str">検査する文字列</param>
        /// <returns>半角カナ文字だけかどうか</returns>
        public static bool IsHanKakuKatakana(string str)
        {
            // Needs at least one char. The allowed set is a space, the half-width katakana run
            // from ｦ to ﾝ, and the two half-width voicing marks.
            return RegexList.ByteWidthKana.IsMatch(str);
        }

        /// <summary>
        /// 全角チェック
        /// </summary>
        /// <param name="strTarget">調査する文字列</param>
        public static bool IsZenkaku(string strTarget)
        {
            // In Shift-JIS a full-width character takes two bytes, while ASCII and half-width
            // katakana take one. The byte count equals twice the length only when every character
            // is two-byte; for example, "アイ" gives 4 == 2*2. Empty text gives 0 == 0, so it is
            // true for both this and IsHankaku.
            int byteCount = Encoding.GetEncoding("shift-jis").GetByteCount(strTarget);
            return (byteCount == (strTarget.Length * 2));
        }

        /// <summary>
        /// 半角チェック
        /// </summary>
        /// <param name="strTarget">調査する文字列</param>
        public static bool IsHankaku(string strTarget)
        {
            // True only when every character takes one byte. Mixed text such as "Aア" (3 bytes,
            // length 2) fails both this and IsZenkaku.
            int byteCount = Encoding.GetEncoding("shift-jis").GetByteCount(strTarget);
            return (byteCount == strTarget.Length);
        }

        /// <summary>
        /// 郵便番号チェック
        /// </summary>
        /// <param name="strTarget">調査する文字列</param>
        /// <returns>半角数字とハイフンのみの文字列かどうかの IsValid</returns>
        public static bool IsZipCode(string strTarget)
        {
            // Splitting on '-' gives one part for "1234567" and two for "123-4567"; text with more
            // hyphens gives three or more parts and falls through to false.
            string[] zipCodeParts = strTarget.Split(new char[] { '-' });
            if (zipCodeParts.Length == 1)
            {
                if (RegexList.ByteWidthFigure.IsMatch(zipCodeParts[0]))
                {
                    if (zipCodeParts[0].Length == 7)
                    {

                        return true;
                    }
                }
            }
            else if (zipCodeParts.Length == 2)
            {
                // Both parts must be digits only, with lengths 3 and 4, so "12-34567" fails even
                // though it has seven digits.
                if (RegexList.ByteWidthFigure.IsMatch(zipCodeParts[0]))
                {
                    if (RegexList.ByteWidthFigure.IsMatch(zipCodeParts[1]))
                    {
                        if (zipCodeParts[0].Length == 3)
                        {
                            if (zipCodeParts[1].Length == 4)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 電話番号チェック
        /// </summary>
        /// <param name="strTarget">調査する文字列</param>
        /// <returns>半角数字の文字列かどうかの IsValid</returns>
        public static bool IsTelephoneNumber(string strTarget)
        {
            //最大桁カウント数
            int maxLength = 15;

            //文字列の「-」を「""」に変換する
            string withoutHyphens = strTarget.Replace("-", "");

            //文字列の文字数が
            //半角数字のみかどうかにより解析
            bool isValid = withoutHyphens.Length > 0 && RegexList.ByteWidthFigure.IsMatch(withoutHyphens);

            //規定数より大きければ ret = false
            if (isValid && (strTarget.Length > maxLength))
            {
                // The 15-character limit counts the original text with its hyphens; for example,
                // "03-1234-5678" is 12 characters and passes. Text made only of hyphens has
                // already failed, because nothing is left once they are removed.
                isValid = false;
            }
            return isValid;
        }
        /// <summary>
        /// 半角英数チェック
        /// </summary>
        /// <param name="strTarget">調査する文字列</param>
        /// <param name="MaxSize">最大文字数(-1のときは最大文字数を検査しない)</param>
        /// <returns>チェック結果が bool になって帰って来る</returns>
        public static bool IsAlphanumericCharacter(string strTarget, int MaxSize)
        {
            bool isValid = RegexList.AlphanumericCharacter.IsMatch(strTarget);

            //最大長入力値判定
            if (isValid == true)
            {
                // A MaxSize of -1 turns off the length limit; any other value caps the char count,
                // so MaxSize 0 admits only empty text.
                if ((MaxSize != -1) && (strTarget.Length > MaxSize))
                {
                    isValid = false;
                }
            }
            return isValid;
        }
        /// <summary>
        /// ShiftJISで規定byte内に収まるかの最大チェック
        /// </summary>
        /// <param name="strTarget">調査する文字列</param>
        /// <param name="intSize">最大サイズ（Byte）</param>
        /// <returns>最大チェック結果を bool にして返して来る</returns>
        public static bool IsValidSizeShiftJIS(string strTarget, int intSize)
        {
            Encoding enc = Encoding.GetEncoding("Shift-Jis");
            int iLen = enc.GetByteCount(strTarget);
            // Counts encoded bytes, not chars: "アイ" is 4 bytes, so it fits an intSize of 4 but not
            // 3.
            if (iLen <= intSize)
            {
                //ＯＫ
                return true;
            }
            else
            {
                //最大バイト数オーバー！
                return false;
            }
        }
        /// <summary>
        /// 年月 チェック
        /// </summary>
        /// <param name="iYear">年</param>
        /// <param name="iMonth">月</param>
        /// <param name="iDay">日</param>
        /// <returns>正常日付かどうかの IsValid</returns>

        public static bool IsDate(int iYear, int iMonth, int iDay)
        {
            // intYearをDateTimeの制限に合わせる
            if ((DateTime.MinValue.Year <= iYear) &&
                 (iYear <= DateTime.MaxValue.Year))
            {
                // 日付の制限をチェック
                if ((DateTime.MinValue.Day <= iDay) &&
                     (iDay <= DateTime.MaxValue.Day))
                {
                    // 正常な月をチェック
                    if ((DateTime.MinValue.Month <= iMonth) &&
                        iMonth <= DateTime.MaxValue.Month)
                    {

                        // ２月と30日の場合複数条件なのでswitchで分ける。
                        // (２月が30日が取れるかどうかで２条件になるため)

                        switch (iMonth)
                        {
                            // At this point the year is 1–9999, the month 1–12 and the day 1–31,
                            // as bounded by DateTime.MinValue and MaxValue. Month 2 allows day 29
                            // only in a leap year, and day 30 always fails.
                            case 2:
                                if (DateTime.IsLeapYear(iYear) == true)
                                {
                                    if (iDay <= 29)
                                    {
                                        return true;
                                    }
                                }
                                else
                                {
                                    if (iDay <= 28)
                                    {
                                        return true;
                                    }
                                }
                                break;

                            // Months with 30 days, where day 31 falls through to false.
                            case 4:
                            case 6:
                            case 9:
                            case 11:
                                // 30日存在チェック
                                if (iDay <= 30)
                                {
                                    return true;
                                }
                                break;

                            // The 31-day months need no further test because the outer check has
                            // already limited the day to 1–31.
                            default:
                                // １、３、５、７、８、１０、１２月はDateTimeでチェック可能
                                if (DateTime.MinValue.Day <= iDay &&
                                    iDay <= DateTime.MaxValue.Day)
                                {
                                    return true;
                                }
                                break;

                        }
                        return false;
                    }

                    return false;
                }
                return false;

            }

            return false;

        }

        /// <summary>
        /// 日付データチェック（DateTime用）
        /// </summary>
        /// <param name="dtTgtDate">調査する日付</param>
        /// <returns>正常日付かどうかの IsValid</returns>

        public static bool IsDate(DateTime dtTgtDate)
        {
            // A DateTime always holds a real date with a year of 1–9999, so every input passes.
            return Validator.IsDate(dtTgtDate.Year, dtTgtDate.Month, dtTgtDate.Day);
        }


        /// <summary>
        /// 指定書式のデータ型に変換が可能？
        /// </summary>
        /// <param name="o">入力値</param>
        /// <param name="integ">整数値の最大長</param>
        /// <param name="dec">小数部の最大長</param>
        /// <returns>型変換可能かどうか</returns>
        public static bool IsDecimalFormat(object o, int integ, int dec)
        {
            string str = o.ToString();
            try
            {
                // Splits at the first '.', treating everything before it as the integer part and
                // everything after it as the fraction. For example, "123.45" with integ 3 and dec
                // 2 is true, while "123.456" is false. Only lengths decide, so a sign, a separator
                // or a letter counts as a character too; "-12.5" has an integer part of length 3.
                int start = str.IndexOf(".");
                string intg, decm;
                if (start == -1) { intg = str; decm = ""; }
                else
                {
                    intg = str.Substring(0, start);
                    decm = str.Substring(start + 1);
                }
                if (intg.Length <= integ && decm.Length <= dec) { return true; }
                else { return false; }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// TimeSpanで型変換可能であるかを確認する
        /// </summary>
        /// <param name="o">判定したい値</param>
        public static bool IsTimeSpan(object o)
        {
            TimeSpan work = TimeSpan.Zero;
            // A boxed TimeSpan is accepted directly; any other value is tried as text with
            // TimeSpan.TryParse, for example "01:30:00".
            return o is TimeSpan || TimeSpan.TryParse(Cast.ToStringOrEmpty(o), out work);
        }

        #region [CheckByte_CheckCharCount] 文字数・バイト数のチェックルーチン

        /// <summary>
        /// バイトチェック(文字コードを指定)
        /// </summary>
        /// <param name="value">検査対象</param>
        /// <param name="inMiniLength">最小バイト数</param>
        /// <param name="inMaxLength">最大バイト数</param>
        /// <param name="inEncodingName">文字コード</param>
        public static bool CheckByteLength(object value, int inMiniLength, int inMaxLength,
                                        string inEncodingName)
        {
            bool isSuccess = false;


            //テキストのバイト数を取得する※まずはUnicodeに直ぐして長さをはかって上げる
            byte[] srcChkBytes = Encoding.Unicode.GetBytes(value.ToString());
            Encoding destEncoding;

            byte[] destChkBytes;

            //文字コードを変換し文字コード別にバイト数を取得する
            destEncoding = Encoding.GetEncoding(inEncodingName);
            // Encoding.Convert re-encodes the UTF-16 bytes into the target encoding, and the
            // length of that array is the byte count checked below. For example, "あい" is 4 bytes
            // in Shift-JIS, so a minimum of 1 and a maximum of 3 give false. An unknown encoding
            // name makes GetEncoding throw.
            destChkBytes = Encoding.Convert(Encoding.Unicode, destEncoding, srcChkBytes);

            //バイト数が指定範囲内であれば成功
            if (destChkBytes.Length >= inMiniLength && destChkBytes.Length <= inMaxLength)
            {
                isSuccess = true;
            }
            else
            {
                isSuccess = false;
            }

            return isSuccess;
        }
        /// <summary>
        /// バイトチェック(文字コードを指定)
        /// </summary>
        /// <param name="value">検査対象</param>
        /// <param name="inMiniLength">最小バイト数</param>
        /// <param name="inMaxLength">最大バイト数</param>
        /// <param name="inEncodingNo">文字コード</param>
        public static bool CheckByteLength(object value, int inMiniLength, int inMaxLength,
                                        int inEncodingNo)
        {
            bool isSuccess = false;


            //テキストのバイト数を取得する※まずはUnicodeに直ぐして長さをはかって上げる
            byte[] srcChkBytes = Encoding.Unicode.GetBytes(value.ToString());
            Encoding destEncoding;




            byte[] destChkBytes;

            //文字コードを変換し文字コード別にバイト数を取得する
            destEncoding = Encoding.GetEncoding(inEncodingNo);
            // The same check, with the encoding chosen by code page number.
            destChkBytes = Encoding.Convert(Encoding.Unicode, destEncoding, srcChkBytes);

            //バイト数が指定範囲内であれば成功
            if (destChkBytes.Length >= inMiniLength && destChkBytes.Length <= inMaxLength)
            {
                isSuccess = true;
            }
            else
            {
                isSuccess = false;
            }

            return isSuccess;
        }

        /// <summary>
        /// バイトチェック(文字コードを固定)
        /// </summary>
        /// <param name="value">検査対象</param>
        /// <param name="inMiniLength">最小バイト数</param>
        /// <param name="inMaxLength">最大バイト数</param>
        public static bool CheckByteLength(object value, int inMiniLength, int inMaxLength)
        {
            // Uses Shift-JIS as the encoding.
            return CheckByteLength(value, inMiniLength, inMaxLength, "Shift-jis");
        }


        /// <summary>
        /// 文字数をチェックする
        /// </summary>
        /// <param name="value">対象値</param>
        /// <param name="inMiniLength">最小文字数</param>
        /// <param name="inMaxLength">最大文字数</param>
        public static bool CheckCharCount(object value, int inMiniLength, int inMaxLength)
        {
            // Length counts UTF-16 code units, so a character outside the Basic Multilingual Plane
            // counts as 2.
            bool isSuccess = false;

            //文字数が指定範囲内であれば成功
            if (value.ToString().Length >= inMiniLength && value.ToString().Length <= inMaxLength)
            {
                isSuccess = true;
            }
            else
            {
                isSuccess = false;
            }

            return isSuccess;
        }
        #endregion

        /// <summary>
        /// 検査に用いる正規表現
        /// </summary>
        private class RegexList
        {
            /// <summary>
            /// Has no anchors, so it can match inside longer text; IsMailAddress compares lengths
            /// to require a whole-string match.
            /// </summary>
            public static readonly Regex MailAddress = new Regex("[\\w.-]+\\@([\\w-]+\\.)+\\w+");

            public static readonly Regex Number = new Regex("^[\\+\\-]?\\d+$", RegexOptions.Singleline);

            public static readonly Regex ByteWidth = new Regex("^([A-Z]|[a-z]|[0-9]|[!-/]|[@])*$", RegexOptions.Singleline);

            public static readonly Regex ByteWidthFigure = new Regex("^([0-9])*$", RegexOptions.Singleline);

            public static readonly Regex AlphanumericCharacter = new Regex("^([A-Z]|[a-z]|[0-9])*$", RegexOptions.Singleline);

            public static readonly Regex Kana = new Regex("^\\p{IsKatakana}*$");

            /// <summary>
            /// Unlike the other patterns, which use *, this one uses +, so empty text fails.
            /// </summary>
            public static readonly Regex ByteWidthKana = new Regex("^[ ｦ-ﾝﾞﾟ]+$");
        }
    }
}
