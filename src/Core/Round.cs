/*
 * Rounds decimal values to a given number of places after the decimal point, in three modes: half
 * away from zero, away from zero, and toward zero. Each core method strips the sign, scales the
 * magnitude by a power of ten, applies Floor or Ceiling, scales back and reapplies the sign, so
 * negative inputs mirror positive ones. The nullable overloads only handle null and then delegate
 * to the matching decimal overload. They come in two forms: one returns null and the other returns
 * a caller-supplied default.
 */
using System;

namespace Taldario.Core
{
    /// <summary>
    /// 数値を丸めるメソッドを提供します
    /// </summary>
    public static class Round
    {
        #region RoundOff
        /// <summary>
        /// 数値を四捨五入する
        /// </summary>
        /// <param name="roundValue">数値</param>
        /// <param name="digits">桁数（小数点からの桁数）</param>
        /// <returns></returns>
        public static decimal RoundOff(decimal roundValue, int digits)
        {
            var sign = 0;
            var absoluteValue = decimal.Zero;
            var scaledValue = decimal.Zero;
            var roundedValue = decimal.Zero;

            var result = decimal.Zero;            

            // Rounding the absolute value and restoring the sign afterwards makes halves round
            // away from zero for negatives too, rather than toward positive infinity as Floor(x +
            // 0.5) alone would.
            sign = Math.Sign(roundValue);
            absoluteValue = Math.Abs(roundValue);
            // The factor is computed as a double and cast to decimal. A negative digits rounds to
            // tens, hundreds and so on (1234.5 with -1 gives 1230). A factor or product beyond
            // decimal's range throws OverflowException.
            scaledValue = absoluteValue * (decimal) Math.Pow(10.0, digits);
            // Worked example: 2.345 with 2 digits scales to 234.5, adding 0.5 and flooring gives
            // 235, and scaling back gives 2.35; -2.345 yields -2.35.
            roundedValue = Math.Floor(scaledValue + 0.5m);
            roundedValue /= (decimal) Math.Pow(10.0, digits);
            // A zero input has sign 0, so the result is 0 whatever the scaling produced.
            result = roundedValue * sign;

            return result;
        }
        #endregion

        #region RoundUp
        /// <summary>
        /// 数値を切り上げする
        /// </summary>
        /// <param name="roundValue">数値</param>
        /// <param name="digits">桁数（小数点からの桁数）</param>
        /// <returns></returns>
        public static decimal RoundUp(decimal roundValue, int digits)
        {
            var sign = 0;
            var absoluteValue = decimal.Zero;
            var scaledValue = decimal.Zero;
            var roundedValue = decimal.Zero;

            var result = decimal.Zero;

            sign = Math.Sign(roundValue);
            absoluteValue = Math.Abs(roundValue);
            scaledValue = absoluteValue * (decimal) Math.Pow(10.0, digits) ;
            // Ceiling of the magnitude rounds away from zero: -1.231 with 2 digits becomes 123.1,
            // then 124, then -1.24.
            roundedValue = Math.Ceiling(scaledValue);
            roundedValue /= (decimal) Math.Pow(10.0, digits);
            result = roundedValue * sign;

            return result;
        }
        #endregion

        #region RoundDown
        /// <summary>
        /// 数値を切り下げする
        /// </summary>
        /// <param name="roundValue">数値</param>
        /// <param name="digits">桁数（小数点からの桁数）</param>
        /// <returns></returns>
        public static decimal RoundDown(decimal roundValue, int digits)
        {
            var sign = 0;
            var absoluteValue = decimal.Zero;
            var scaledValue = decimal.Zero;
            var roundedValue = decimal.Zero;

            var result = decimal.Zero;

            sign = Math.Sign(roundValue);
            absoluteValue = Math.Abs(roundValue);
            scaledValue = absoluteValue * (decimal) Math.Pow(10.0, digits);
            // Floor of the magnitude truncates toward zero: -1.239 with 2 digits becomes 123.9,
            // then 123, then -1.23.
            roundedValue = Math.Floor(scaledValue);
            roundedValue /= (decimal) Math.Pow(10.0, digits);
            result = roundedValue * sign;

            return result;
        }
        #endregion

        #region RoundOff(with nullable)
        /// <summary>
        /// null許容型の数値を四捨五入する
        /// </summary>
        /// <param name="roundValue">数値</param>
        /// <param name="digits">桁数（小数点からの桁数）</param>
        /// <returns></returns>
        public static decimal? RoundOff(decimal? roundValue, int digits)
        {
            // Null is passed through rather than treated as zero.
            if (roundValue == null) return null;

            return RoundOff(roundValue.Value, digits);
        }

        /// <summary>
        /// null許容型の数値を四捨五入する
        /// </summary>
        /// <param name="roundValue">数値</param>
        /// <param name="digits">桁数（小数点からの桁数）</param>
        /// <param name="defaultValue">数値がnullの場合のデフォルト値</param>
        /// <returns></returns>
        public static decimal RoundOff(decimal? roundValue, int digits, decimal defaultValue)
        {
            // The default is returned as given and is not rounded to digits.
            if (roundValue == null) return defaultValue;

            return RoundOff(roundValue.Value, digits);
        }
        #endregion

        #region RoundUp(with nullable)
        /// <summary>
        /// null許容型の数値を切り上げする
        /// </summary>
        /// <param name="roundValue">数値</param>
        /// <param name="digits">桁数（小数点からの桁数）</param>
        /// <returns></returns>
        public static decimal? RoundUp(decimal? roundValue, int digits)
        {
            if (roundValue == null) return null;
            
            return RoundUp(roundValue.Value, digits);
        }

        /// <summary>
        /// null許容型の数値を切り上げする
        /// </summary>
        /// <param name="roundValue">数値</param>
        /// <param name="digits">桁数（小数点からの桁数）</param>
        /// <param name="defaultValue">数値がnullの場合のデフォルト値</param>
        /// <returns></returns>
        public static decimal RoundUp(decimal? roundValue, int digits, decimal defaultValue)
        {
            // Here a null yields defaultValue, while the two-argument overload above yields null.
            if (roundValue == null) return defaultValue;

            return RoundUp(roundValue.Value, digits);
        }
        #endregion

        #region RoundDown(with nullable)
        /// <summary>
        /// null許容型の数値を切り下げする
        /// </summary>
        /// <param name="roundValue">数値</param>
        /// <param name="digits">桁数（小数点からの桁数）</param>
        /// <returns></returns>
        public static decimal? RoundDown(decimal? roundValue, int digits)
        {
            if (roundValue == null) return null;

            return RoundDown(roundValue.Value, digits);
        }

        /// <summary>
        /// null許容型の数値を切り下げする
        /// </summary>
        /// <param name="roundValue">数値</param>
        /// <param name="digits">桁数（小数点からの桁数）</param>
        /// <param name="defaultValue">数値がnullの場合のデフォルト値</param>
        /// <returns></returns>
        public static decimal RoundDown(decimal? roundValue, int digits, decimal defaultValue)
        {
            // Same null handling as the other default overloads; only a non-null value is rounded.
            if (roundValue == null) return defaultValue;

            return RoundDown(roundValue.Value, digits);
        }
        #endregion
    }
}
