/*
 * Checks TransactSqlValidator, which tells whether text fits a SQL Server column type. Most
 * assertions pair a value at the edge of a type's range with one just past it, or with text of the
 * wrong form.
 */
using System;
using Taldario.Core;
using Xunit;

namespace Taldario.Tests
{
    public class TransactSqlValidatorTests
    {
        [Fact]
        public void IntegerTypesAcceptTheirRangeOnly()
        {
            // tinyint is unsigned 0 to 255, so -1 and 256 both fail. For smallint, -32768 is the
            // lowest value and 32768 is one past the highest. An integer type rejects a fraction
            // such as 1.5.
            Assert.True(TransactSqlValidator.IsSqlByte("255"));
            Assert.False(TransactSqlValidator.IsSqlByte("256"));
            Assert.False(TransactSqlValidator.IsSqlByte("-1"));
            Assert.True(TransactSqlValidator.IsSqlInt16("-32768"));
            Assert.False(TransactSqlValidator.IsSqlInt16("32768"));
            Assert.True(TransactSqlValidator.IsSqlInt32("2147483647"));
            Assert.False(TransactSqlValidator.IsSqlInt32("2147483648"));
            Assert.False(TransactSqlValidator.IsSqlInt32("1.5"));
            // One above bigint's minimum passes; twenty nines exceed its range.
            Assert.True(TransactSqlValidator.IsSqlInt64("-9223372036854775807"));
            Assert.False(TransactSqlValidator.IsSqlInt64("99999999999999999999"));
            // Decimal holds at most 38 digits: 38 digits pass and 39 fail.
            Assert.True(TransactSqlValidator.IsSqlDecimal("12345678901234567890123456789012345678"));
            Assert.False(TransactSqlValidator.IsSqlDecimal("123456789012345678901234567890123456789"));
        }

        [Fact]
        public void FloatingAndDecimalTypesAcceptAFraction()
        {
            // Exponent notation is accepted; real tops out near 3.4E+38, so 1E+39 fails.
            Assert.True(TransactSqlValidator.IsSqlSingle("-1.5"));
            Assert.True(TransactSqlValidator.IsSqlSingle("2.5E+10"));
            Assert.False(TransactSqlValidator.IsSqlSingle("1E+39"));
            Assert.True(TransactSqlValidator.IsSqlDouble("3.14"));
            Assert.True(TransactSqlValidator.IsSqlDecimal("-123.45"));
        }

        [Fact]
        public void OtherTypesAcceptWhatTheyCanParse()
        {
            // datetime starts in 1753, so a date in 1700 fails. Only "true" and "false" count as
            // booleans, not "yes". IsSqlGuid accepts a Guid object as well as text. Money's
            // maximum 922337203685477.5807 passes, and the next whole number fails.
            Assert.True(TransactSqlValidator.IsSqlDateTime("2026-12-18"));
            Assert.False(TransactSqlValidator.IsSqlDateTime("1700-01-01"));
            Assert.True(TransactSqlValidator.IsSqlBoolean("true"));
            Assert.False(TransactSqlValidator.IsSqlBoolean("yes"));
            Assert.True(TransactSqlValidator.IsSqlGuid(Guid.NewGuid()));
            Assert.False(TransactSqlValidator.IsSqlGuid("not a guid"));
            Assert.True(TransactSqlValidator.IsSqlMoney("922337203685477.5807"));
            Assert.False(TransactSqlValidator.IsSqlMoney("922337203685478"));
            Assert.False(TransactSqlValidator.IsSqlMoney("money"));
        }
    }
}
