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
            var flag = 0;
            var temp = decimal.Zero;
            var temp2 = decimal.Zero;
            var temp3 = decimal.Zero;

            var result = decimal.Zero;            

            flag = Math.Sign(roundValue);
            temp = Math.Abs(roundValue);
            temp2 = temp * (decimal) Math.Pow(10.0, digits);
            temp3 = Math.Floor(temp2 + 0.5m);
            temp3 /= (decimal) Math.Pow(10.0, digits);
            result = temp3 * flag;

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
            var flag = 0;
            var temp = decimal.Zero;
            var temp2 = decimal.Zero;
            var temp3 = decimal.Zero;

            var result = decimal.Zero;

            flag = Math.Sign(roundValue);
            temp = Math.Abs(roundValue);
            temp2 = temp * (decimal) Math.Pow(10.0, digits) ;
            temp3 = Math.Ceiling(temp2);
            temp3 /= (decimal) Math.Pow(10.0, digits);
            result = temp3 * flag;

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
            var flag = 0;
            var temp = decimal.Zero;
            var temp2 = decimal.Zero;
            var temp3 = decimal.Zero;

            var result = decimal.Zero;

            flag = Math.Sign(roundValue);
            temp = Math.Abs(roundValue);
            temp2 = temp * (decimal) Math.Pow(10.0, digits);
            temp3 = Math.Floor(temp2);
            temp3 /= (decimal) Math.Pow(10.0, digits);
            result = temp3 * flag;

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
            if (roundValue == null) return defaultValue;

            return RoundDown(roundValue.Value, digits);
        }
        #endregion
    }
}
