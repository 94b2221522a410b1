/*
 * Checks whether a value's text fits a SQL Server type, using the System.Data.SqlTypes parsers and
 * ranges. Most numeric checks first filter the text with a regex that limits sign, digit count and
 * form. They then either compare a wider parsed value with the type's MinValue and MaxValue, or
 * try the type's own Parse. The date, boolean, guid and money checks only try Parse and turn any
 * exception into false. In the regex-first checks value.ToString() runs outside any try, so a null
 * value throws; in the try-only checks a null value gives false.
 */
using System.Data.SqlTypes;
using System.Text.RegularExpressions;

namespace Taldario.Core
{
    public class TransactSqlValidator
    {
        /// <summary>
        /// SQLServerのTransactSQLの型で正規化可能か判定する
        /// </summary>
        public static bool IsSqlString(object value)
        {
            // Any value, null included, is accepted without being examined.
            return true;
        }
        /// <summary>
        /// SQLServerのTransactSQLの型で正規化可能か判定する
        /// </summary>
        public static bool IsSqlByte(object value)
        {
            bool result = false;
            SqlInt64 sqlLongItem = new SqlInt64(0);
            // The regex allows an optional minus and one to three digits, and the long value is
            // then compared with SqlByte's 0–255 range. For example, "255" is true; "256" and "-1"
            // pass the regex but fail the range; "1000" fails the regex.
            Regex rx = new Regex("^[-]?[\\d]{1,3}$");

            if (rx.IsMatch(value.ToString()))
            {
                sqlLongItem = new SqlInt64(long.Parse(value.ToString()));
                if (sqlLongItem >= SqlByte.MinValue && sqlLongItem <= SqlByte.MaxValue)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// SQLServerのTransactSQLの型で正規化可能か判定する
        /// </summary>
        public static bool IsSqlInt16(object value)
        {
            bool result = false;

            SqlInt64 sqlLongItem = new SqlInt64(0);
            // Five digits cover 32767, so "40000" passes the regex and is rejected only by the
            // range check.
            Regex rx = new Regex("^[-]?[\\d]{1,5}$");

            if (rx.IsMatch(value.ToString()))
            {
                sqlLongItem = new SqlInt64(long.Parse(value.ToString()));
                if (sqlLongItem >= SqlInt16.MinValue && sqlLongItem <= SqlInt16.MaxValue)
                {
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// SQLServerのTransactSQLの型で正規化可能か判定する
        /// </summary>
        public static bool IsSqlInt32(object value)
        {
            bool result = false;

            SqlInt64 sqlLongItem = new SqlInt64(0);
            // Ten digits cover 2147483647. The text is parsed as long because a ten-digit value
            // such as "9999999999" overflows int but fits long.
            Regex rx = new Regex("^[-]?[\\d]{1,10}$");

            if (rx.IsMatch(value.ToString()))
            {
                sqlLongItem = new SqlInt64(long.Parse(value.ToString()));
                if (sqlLongItem >= SqlInt32.MinValue && sqlLongItem <= SqlInt32.MaxValue)
                {
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// SQLServerのTransactSQLの型で正規化可能か判定する
        /// </summary>
        public static bool IsSqlInt64(object value)
        {
            bool result = false;

            SqlDecimal sqlDecimalItem = new SqlDecimal(0);
            // Twenty digits can exceed long, as "9223372036854775808" does, so the text is parsed
            // as SqlDecimal, which can hold it, before the comparison with SqlInt64's range.
            Regex rx = new Regex("^[-]?[\\d]{1,20}$");

            if (rx.IsMatch(value.ToString()))
            {
                sqlDecimalItem = SqlDecimal.Parse(value.ToString());
                if (sqlDecimalItem >= SqlInt64.MinValue && sqlDecimalItem <= SqlInt64.MaxValue)
                {
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// SQLServerのTransactSQLの型で正規化可能か判定する
        /// </summary>
        public static bool IsSqlSingle(object value)
        {
            bool result = false;

            SqlDouble sqlDoubleItem = new SqlDouble(0);
            // Allows up to 38 integer digits, an optional fraction and a two-digit exponent. The
            // double is then checked against SqlSingle's range, so "1e39" passes the regex but
            // gives false.
            Regex rx = new Regex("^[-]?[\\d]{1,38}([.][\\d]+)?([eE][-+]?[\\d]{1,2})?$");

            if (rx.IsMatch(value.ToString()))
            {
                sqlDoubleItem = new SqlDouble(double.Parse(value.ToString()));
                if (sqlDoubleItem >= SqlSingle.MinValue && sqlDoubleItem <= SqlSingle.MaxValue)
                {
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// SQLServerのTransactSQLの型で正規化可能か判定する
        /// </summary>
        public static bool IsSqlDouble(object value)
        {
            bool result = false;

            // A three-digit exponent lets text such as "1e400" through the regex. Whether it fits
            // a double is left to SqlDouble.Parse, and any exception it raises is caught as false.
            Regex rx = new Regex("^[-]?[\\d]{1,38}([.][\\d]+)?([eE][-+]?[\\d]{1,3})?$");

            if (rx.IsMatch(value.ToString()))
            {
                try
                {
                    SqlDouble.Parse(value.ToString());
                    result = true;
                }
                catch
                {
                    result = false;
                }
            }

            return result;
        }
        /// <summary>
        /// SQLServerのTransactSQLの型で正規化可能か判定する
        /// </summary>
        public static bool IsSqlDecimal(object value)
        {
            bool result = false;

            // The regex allows up to 38 digits on each side of the point, more than SqlDecimal's
            // 38-digit total precision. The parse decides the rest, and any exception it raises
            // becomes false.
            Regex rx = new Regex("^[-]?[\\d]{1,38}([.][\\d]{1,38})?$");

            if (rx.IsMatch(value.ToString()))
            {
                try
                {
                    SqlDecimal.Parse(value.ToString());
                    result = true;
                }
                catch
                {
                    result = false;
                }
            }

            return result;
        }
        /// <summary>
        /// SQLServerのTransactSQLの型で正規化可能か判定する
        /// </summary>
        public static bool IsSqlDateTime(object value)
        {
            bool result = false;
            // Text that DateTime can read but that lies outside SqlDateTime's narrower range
            // throws here and gives false. Because ToString runs inside the try, a null value also
            // gives false.
            try
            {
                SqlDateTime.Parse(value.ToString());
                result = true;
            }
            catch
            {
                result = false;
            }

            return result;
        }
        /// <summary>
        /// SQLServerのTransactSQLの型で正規化可能か判定する
        /// </summary>
        public static bool IsSqlBoolean(object value)
        {
            bool result = false;
            try
            {
                // Any text that SqlBoolean.Parse rejects throws and becomes false.
                SqlBoolean.Parse(value.ToString());
                result = true;
            }
            catch
            {
                result = false;
            }

            return result;
        }
        /// <summary>
        /// SQLServerのTransactSQLの型で正規化可能か判定する
        /// </summary>
        public static bool IsSqlGuid(object value)
        {
            bool result = false;
            try
            {
                // Accepts the text forms that Guid itself reads; anything else throws and becomes
                // false.
                SqlGuid.Parse(value.ToString());
                result = true;
            }
            catch
            {
                result = false;
            }

            return result;
        }
        /// <summary>
        /// SQLServerのTransactSQLの型で正規化可能か判定する
        /// </summary>
        public static bool IsSqlMoney(object value)
        {
            bool result = false;
            try
            {
                // Parse fails both on unreadable text and on amounts outside the money range;
                // either failure becomes false.
                SqlMoney.Parse(value.ToString());
                result = true;
            }
            catch
            {
                result = false;
            }

            return result;
        }
    }
}
