/*
 * Converts loosely typed values, such as database cell values, into strings, ints and dictionary
 * lookups, and falls back to an empty string or a caller-given default instead of failing. null
 * and DBNull are treated alike as missing.
 */
using System;
using System.Collections.Generic;

namespace Taldario.Core
{
    /// <summary>
    /// 値の型変換を提供します
    /// </summary>
    public static class Cast
    {
        /// <summary>
        /// 文字列に変換する。null と DBNull は空文字にする。
        /// </summary>
        public static string ToStringOrEmpty(object value)
        {
            if (value == null || value is DBNull)
            {
                return "";
            }

            return value.ToString();
        }

        /// <summary>
        /// Int32 に変換する。変換できない場合は既定値を返す。
        /// </summary>
        public static int ToInt32(object value, int defaultValue)
        {
            if (value == null || value is DBNull)
            {
                return defaultValue;
            }

            // Any exception from Convert.ToInt32 yields defaultValue. For example, "12" gives 12,
            // while "abc" or 3000000000L gives the default, and 2.5 rounds to the even value 2.
            try
            {
                return Convert.ToInt32(value);
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// キーの値を取得する。キーが存在しない場合は既定値を返す。
        /// </summary>
        public static V GetValue<K, V>(IDictionary<K, V> dictionary, K key, V defaultValue) where V : class
        {
            V value = null;
            // A key that is present with a null value returns null, not defaultValue.
            if (dictionary.TryGetValue(key, out value))
            {
                return value;
            }

            return defaultValue;
        }

        /// <summary>
        /// キーの値を取得する。キーが存在しない場合は既定値を返す。
        /// </summary>
        public static V? GetValue<K, V>(IDictionary<K, V?> dictionary, K key, V? defaultValue) where V : struct
        {
            // This nullable overload exists because the class constraint above excludes structs; a
            // stored null is likewise returned as null.
            V? value = null;
            if (dictionary.TryGetValue(key, out value))
            {
                return value;
            }

            return defaultValue;
        }
    }
}
